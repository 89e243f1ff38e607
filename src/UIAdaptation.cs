/*
 * Scales this object once in Awake from the ratio of screen size to design size. The first enabled
 * mode of Vertical, Horizontal or Both applies, and each returns.
 */
using UnityEngine;

public class UIAdaptation : MonoBehaviour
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
	
	void Start () 
	{
	}

	void Update () 
	{
		
	}

	void SetCameraSize () 
	{
		float rate_a = device_height / standard_height;
		float rate_b = device_width / standard_width;
		float device_rate = device_width / device_height;
		float standard_rate = standard_width / standard_height;
		
		if(standard_width < standard_height)
		{
			device_rate = device_height / device_width;
			standard_rate = standard_height / standard_width;
		}
		
		//竖屏模式的需要这样调整
		if (Vertical) 
		{
			// Vertical follows height alone. Example: a 960-pixel-high screen against 480 doubles
			// the scale.
			transform.localScale = transform.localScale * rate_a;
			return ;
		}

		// Horizontal multiplies the scale by the width ratio rate_b, so 1708 wide against 854
		// gives 2.
		if (Horizontal) 
		{
			float rate = standard_rate / device_rate;
			if( rate > 1.0f && rate_b > 1.0f )
			{
				rate = 1.0f / rate;
			}
			transform.localScale = transform.localScale * rate_b;
			return;
		}

		// Applies only when the screen is narrower than the design, so wider screens keep their
		// scale. Example: 800x600 gives rate_a 1.25, rate_b 0.937 and rate 1.335, for a scale of
		// about 0.702. In the scene named "leve" the quotient is inverted, so it enlarges instead.
		if (Both && device_rate < standard_rate) 
		{
			float rate = standard_rate / device_rate;
			if(Application.loadedLevelName == "leve")
			{
				rate = 1.0f / rate;
			}
			if( rate_a < rate_b )
			{
				transform.localScale = transform.localScale * rate_a * 1.0f / rate;
			}
			else
			{
				transform.localScale = transform.localScale * rate_b * 1.0f / rate;
			}
			return;
		} 
	}
}
