using UnityEngine;

/// <summary>
/// Pulses between scaleMin and scaleMax while the pointer is over it, then eases back to the
/// original scale once it leaves.
/// </summary>
public class HoverButton : MonoBehaviour 
{
	// Minimum and maximum scale amount, with 1 being the original size
	public float scaleMin = 0.5f;
	public float scaleMax = 2.0f;
	
	
	// How fast it zooms between scales
	public float scaleSpeed = 1.1f;
	
	
	// The different states the object can be in when scaling occurs
	// 0 - normal
	// 1 - zooming in
	// 2 - shrinking from zoom in state
	// 3 - re-sizing back to normal
	private int state = 0;

	// Used as a variable set at 1 by default that will scale the size of the object
	private float scaleFactor;
	
	
	// Used to save the original scale of the object to use in changing the size.
	private Vector3 originalScale;
	
	
	// Use this for initialization
	void Start () 
	{
		// Get and save the original scale of the object
		originalScale = transform.localScale;
		
		// Set the scale factor at 1
		scaleFactor = 1f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Check which and what state the button is in
		switch(state)
		{
			// state 0 is waiting for the Drag Over event to be fired
			case 0:
			// Idle: the scale is left as it is until OnDragOver starts growing.
			break;
			
			// state 1 is the drag over event being fired and continues growing until the max scale is reached
			case 1:
				
				// While scaleFactor is less than max scale factor
				if(scaleFactor < scaleMax)
				{
					
					// Set new scaleFactor amount, Time.deltaTime is needed to have the same speed across all computers
					scaleFactor += Time.deltaTime * scaleSpeed;
					
					
					// Set the new scale
					transform.localScale = originalScale * scaleFactor;
				}
				else
				{
					
					// Max scaleFactor has been reached so move on to state 2 which is shrinking from max size.
					state  = 2;
				}
			// Growth keeps going until it passes scaleMax, so one frame can overshoot it slightly;
			// at speed 1.1 going from 1 to 2 takes about 0.9 seconds.
			break;
			
			// state 2 is shrinking from the cursor over state 1
			case 2:
				
				// While scaleFactor is larger than minimum
				if(scaleFactor > scaleMin)
				{
					
					// Set new scaleFactor amount, Time.deltaTime is needed to have the same speed across all computers
					scaleFactor -= Time.deltaTime * scaleSpeed;
					
					// Set the new scale
					transform.localScale = originalScale * scaleFactor;
				}
				else
				{
					
					// Min scaleFactor has been reached so move back to state 1 which is growing up to the maximum size again.
					state  = 1;
				}
			// States 1 and 2 alternate for as long as the pointer stays over, giving a steady
			// pulse between the two limits.
			break;
			
			// state 3 is shrinking back to the original size after the cursor has left
			case 3:
				
				// While scaleFactor is larger than 1 which is the original size
				if(scaleFactor > 1)
				{
					
					// Set new scaleFactor amount, Time.deltaTime is needed to have the same speed across all computers
					scaleFactor -= Time.deltaTime * scaleSpeed;
					
					// Set the new scale
					transform.localScale = originalScale * scaleFactor;
				}
				else
				{
					
					// Cursor is no longer over the object so scale back to the original size and reset to state 0
					state = 0;
					
					// Set the scale back to the original scale
					transform.localScale = originalScale;
					
					
					// Make sure the scale factor is back to 1 which is the original scale
					scaleFactor = 1f;
				}
			// The final snap to originalScale undoes any undershoot below 1 from the last step of
			// shrinking.
			break;
		}
	}
	
	
	/// <summary>
	/// Dragging over again partway through state 3 restarts growth from the current factor, not
	/// from 1.
	/// </summary>
	void OnDragOver()
	{
		
		// Move into state 1 which will start growing the object
		state = 1;
	}
	
	/// <summary>
	/// Leaving while below 1, for example at 0.6 in state 2, ends state 3 on the next frame with an
	/// instant snap to full size.
	/// </summary>
	void OnDragOut()
	{
		
		// Move into state 3 which will handle scaling back to the original size
		state = 3;
	}
}
