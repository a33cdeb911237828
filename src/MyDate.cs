/*
 * Holds one integer, read and written without checks through RotationSpeed.
 */
using UnityEngine;

public class MyDate
{
	private int rotationSpeed;

	public MyDate()
	{

	}

    public int RotationSpeed
    {
        get
        {
            return rotationSpeed;
        }

        set
        {
            rotationSpeed = value;
        }
    }
}
