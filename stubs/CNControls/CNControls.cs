// Stand-in for the CN Controls touch-input plug-in: a joystick and a touchpad whose axes the host
// sets (SetAxis) in place of the player's touches, and the scripts read (GetAxis).
using System.Collections.Generic;
using UnityEngine;

public abstract class CNAbstractController : MonoBehaviour
{
	Dictionary<string, float> axes = new Dictionary<string, float>();

	public float GetAxis (string axisName)
	{
		float value;
		axes.TryGetValue(axisName, out value);
		return value;
	}

	public void SetAxis (string axisName, float value)
	{
		axes[axisName] = value;
	}
}

public class CNJoystick : CNAbstractController
{
}

public class CNTouchpad : CNAbstractController
{
}
