/*
 * Animates a pair of child spikes that snap together at a center point and retract to their
 * starting positions in an endless loop. Start records the starting positions and either closes at
 * once or lets Update wait timerStartDelay seconds first. After that, the lower tooth's iTween
 * oncomplete alternates CloseTeeth and OpenTeeth.
 */
using UnityEngine;

public class SpikeTeeth : MonoBehaviour
{
	/// <summary>
	/// closeDelay is applied before opening, and openDelay before closing.
	/// </summary>
	public float closeDelay;
	public float openDelay;
	
	public float timerStartDelay;
	GameObject spikeUp;
	GameObject spikeDown;
	Vector3 center;
	
	public Vector3 centerOffset = Vector3.zero;
	public float closeDuration = 0.5f;
	
	public float openDuration = 1.0f;
	
	Vector3 initPosTeethUp;
	Vector3 initPosTeethDown;
	bool start = true;
	float timerDelay;
	
	// Use this for initialization
	void Start()
	{
		// Both children must exist, because .gameObject is read directly from the FindChild
		// result.
		spikeUp = transform.FindChild("SpikeTeethUp").gameObject;
		spikeDown = transform.FindChild("SpikeTeethDown").gameObject;
		
		initPosTeethUp = spikeUp.transform.position;
		initPosTeethDown = spikeDown.transform.position;
		
		if(timerStartDelay > 0)
			start = false;
		else
			CloseTeeth();
	}
	
	// Update is called once per frame
	void Update()
	{	
		if(!start)
		{
			timerDelay += Time.deltaTime;
			if(timerDelay >= timerStartDelay)
			{
				CloseTeeth();
				// Setting start means this countdown runs only once.
				start = true;
				timerDelay = 0;
			}
		}
	}
	
	void CloseTeeth()
	{
		if(spikeUp)
		{
			center = transform.position + centerOffset;
			// Each tooth stops half the upper tooth's Y scale from the center. For example, a
			// center y of 3 and a scale y of 2 put the upper tooth at 4 and the lower at 2.
			center = new Vector3(center.x, center.y + spikeUp.transform.localScale.y/2,center.z);
			iTween.MoveTo(spikeUp, iTween.Hash("position", center, 
													"time", closeDuration,
													"easetype", iTween.EaseType.easeInExpo,
													"delay", openDelay));
		}
		
		if(spikeDown)
		{
			center = transform.position + centerOffset;
			center = new Vector3(center.x, center.y - spikeUp.transform.localScale.y/2,center.z);
			// Only the lower tooth's tween carries the callback, so it paces the loop.
			iTween.MoveTo(spikeDown, iTween.Hash("position", center, 
													"time", closeDuration,
													"easetype", iTween.EaseType.easeInExpo,
													"delay", openDelay,
													"onComplete", "OpenTeeth",
													"onCompleteTarget", gameObject));
		}
	}
	
	void OpenTeeth()
	{
		if(spikeUp)
		{
			iTween.MoveTo(spikeUp, iTween.Hash("position", initPosTeethUp, 
													"time", openDuration,
													"easetype", iTween.EaseType.easeInExpo,
													"delay", closeDelay));
		}
		
		if(spikeDown)
		{
			iTween.MoveTo(spikeDown, iTween.Hash("position", initPosTeethDown, 
													"time", openDuration,
													"easetype", iTween.EaseType.easeInExpo,
													"delay", closeDelay,
													"onComplete", "CloseTeeth",
													"onCompleteTarget", gameObject));
		}
	
	}
}
