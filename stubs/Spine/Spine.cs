// A small working stand-in for the Spine runtime, written from the game's callers.
// The art is missing, so the skeleton data is blank: animations are known only by name and
// length (AnimationLengths, which a host may fill; an unknown one has length 0). Nothing is drawn
// and mixes are kept but not blended: Apply just records on the Skeleton which animation it shows.
using System.Collections.Generic;

namespace Spine
{
	public class SkeletonData
	{
		public Dictionary<string, float> AnimationLengths = new Dictionary<string, float>();

		public float GetLength (string name)
		{
			float length;
			AnimationLengths.TryGetValue(name, out length);
			return length;
		}
	}

	public class Bone
	{
		public float rotation;
	}

	public class Skeleton
	{
		public SkeletonData Data;
		public bool FlipX;
		// the animation last applied, and its time within it
		public string Animation;
		public float Time;
		Dictionary<string, Bone> bones = new Dictionary<string, Bone>();

		public Skeleton (SkeletonData data)
		{
			Data = data;
		}

		// The data is blank, so a bone is made the first time it is asked for.
		public Bone FindBone (string name)
		{
			Bone bone;
			if (!bones.TryGetValue(name, out bone))
			{
				bone = new Bone();
				bones[name] = bone;
			}
			return bone;
		}
	}

	public class AnimationStateData
	{
		public SkeletonData SkeletonData;
		// mix seconds by "from>to"
		public Dictionary<string, float> Mixes = new Dictionary<string, float>();

		public AnimationStateData (SkeletonData skeletonData)
		{
			SkeletonData = skeletonData;
		}

		public void SetMix (string fromName, string toName, float duration)
		{
			Mixes[fromName + ">" + toName] = duration;
		}
	}

	public class AnimationState
	{
		public AnimationStateData Data;
		string current;
		bool loop;
		float time;
		Queue<KeyValuePair<string, bool>> queue = new Queue<KeyValuePair<string, bool>>();

		public AnimationState (AnimationStateData data)
		{
			Data = data;
		}

		public void SetAnimation (string name, bool loop)
		{
			queue.Clear();
			current = name;
			this.loop = loop;
			time = 0;
		}

		// Follows the one playing once it has ended; starts at once if nothing plays.
		public void AddAnimation (string name, bool loop)
		{
			if (current == null)
				SetAnimation(name, loop);
			else
				queue.Enqueue(new KeyValuePair<string, bool>(name, loop));
		}

		public void Update (float delta)
		{
			time += delta;
			while (current != null && !loop && queue.Count > 0 && time >= Length())
			{
				float rest = time - Length();
				KeyValuePair<string, bool> next = queue.Dequeue();
				current = next.Key;
				loop = next.Value;
				time = rest;
			}
		}

		public void Apply (Skeleton skeleton)
		{
			if (current == null)
				return;
			float length = Length();
			skeleton.Animation = current;
			skeleton.Time = loop ? (length > 0 ? time % length : 0) : System.Math.Min(time, length);
		}

		float Length ()
		{
			return Data.SkeletonData.GetLength(current);
		}
	}
}
