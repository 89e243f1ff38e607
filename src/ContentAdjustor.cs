/*
 * Scales this object once in Awake so that content designed for standard_width by standard_height
 * fits the current screen, by comparing the screen and design aspect ratios.
 */
using UnityEngine;

public class ContentAdjustor : MonoBehaviour
{
	private float device_width;
	private float device_height;
	
	public bool Horizontal = false;
	public bool Vertical = false;
	public bool Both = true;
	
	public float standard_width = 854;
	public float standard_height = 480;

	void Awake () 
	{
		device_width = Screen.width;
		device_height = Screen.height;
		SetCameraSize ();
	} 

	void SetCameraSize () 
	{
		//原缩放比例
		float device_rate = device_width / device_height;
		float standard_rate = standard_width / standard_height;
		//竖屏模式的需要这样调整
		if (Both) 
		{
			// For a portrait design both ratios become height over width, so the longer side is
			// the one compared.
			if(standard_width < standard_height)
			{
				device_rate = device_height / device_width;
				standard_rate = standard_height / standard_width;
			}
			// Shrinks only screens narrower than the design. Example: 800x600 gives 1.333 against
			// 1.779, so rate is 1.335 and scale is 0.9/1.335, about 0.674. The return skips the
			// Horizontal step.
			if (device_rate < standard_rate) 
			{
				float rate = standard_rate / device_rate;
				transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f) * (1.0f / rate) * 0.9f;
				return;
			}
		} 
		if (Horizontal) 
		{
			float rate_a = device_height / standard_height;
			float rate_b = device_width / standard_width;
			float rate = standard_rate / device_rate;
			
			// Uses the smaller of the height and width ratios, divided by the aspect quotient.
			if( rate_a < rate_b )
			{
				transform.localScale = transform.localScale * rate_a * 1.0f / rate;
			}
			else
			{
				transform.localScale = transform.localScale * rate_b * 1.0f / rate;
			}
		}
	}
}
