/*
 * Spins this object about Z over a set time. DoSpin records the current Z angle, the duration and
 * the total turn. Each frame, Update samples the curve at the elapsed fraction and scales it by
 * maxAngle. Once the timer passes the duration, it sets the angle to the start plus maxAngle and
 * stops.
 */
using UnityEngine;

public class SpinScript : MonoBehaviour {

    public AnimationCurve ac;
    bool spinning;
    float time;
    float timer;
    float startAngle;
    float maxAngle;

	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	    if(spinning)
        {
            // timer/time runs from 0 to about 1. For example, with t = 2 and m = 720, a curve
            // value of 0.5 at one second turns the object 360 degrees past its start.
            float angle = ac.Evaluate(timer/time) * maxAngle;
            transform.eulerAngles = new Vector3(0,0,angle + startAngle);
            timer += Time.deltaTime;
            if(timer > time)
            {
                transform.eulerAngles = new Vector3(0,0,maxAngle + startAngle);
                spinning = false;
            }
        }
	}

    public void DoSpin(float t, float m)
    {
        spinning = true;
        time = t;
        maxAngle = m;
        timer = 0;
        startAngle = transform.eulerAngles.z;
    }

    public bool isSpinning()
    {
        return spinning;
    }
}
