using UnityEngine;

public class tiltScr : MonoBehaviour
{
	
	public  float speed;
	private float ROTATE_AMOUNT = 3f; 
	// Use this for initialization
	void Start ()
	{
		
	}
	/// <summary>
	/// Maps tilt to a rotation step: below 0.05 gives 0, then rises linearly, e.g. 0.125 gives 0.5.
	/// Tilting left gives a positive value. It is not clamped, so values above 0.2 give more than
	/// 1.
	/// </summary>
	float GetTiltValue()
	{
		float min = 0.05f;
		float max = 0.2f;
		float accelX = Mathf.Abs(Input.acceleration.x);
		
		if (accelX < min)
			return 0.0f;
		
		float tilt = (accelX - min) / (max - min);

		if (Input.acceleration.x < 0.0f)
			return tilt;
		
		return -tilt;
	}

	// Update is called once per frame
	void Update ()
	{
		if (GameManager.Instance.fg == true) {

            float  tiltvalue = GetTiltValue();
            Vector3 temp = transform.eulerAngles;
            // eulerAngles.z is reported from 0 to 360; the limits are signed, so a z above 180 is z - 360.
            float z = temp.z > 180 ? temp.z - 360 : temp.z;
            if (z <= 0 && z >= -107)

                transform.eulerAngles = new Vector3(temp.x, temp.y, temp.z + tiltvalue/ ROTATE_AMOUNT);

            else
                transform.eulerAngles = temp;
        }
        
		
	}
}
