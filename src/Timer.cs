using UnityEngine;
using UnityEngine.Events;

public class Timer : MonoBehaviour {

	public float Interval;
	private float interval;


	public UnityEvent TimeElapsed;

	// Use this for initialization
	void Start () {
		this.interval = this.Interval;
	}
	
	// Update is called once per frame
	void Update () {
		this.interval-=Time.deltaTime;
		// Fires once, because disabling stops Update after the first expiry.
		if(this.interval <= 0){
			this.TimeElapsed.Invoke();
			enabled = false;
		}
	}
}
