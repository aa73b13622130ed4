// Stand-in for the Kino camera image effects: a renderer's part, so each is a plain behaviour
// with nothing of its own that CameraShake turns on and off.
using UnityEngine;

namespace Kino
{
	public class AnalogGlitch : MonoBehaviour
	{
	}

	public class DigitalGlitch : MonoBehaviour
	{
	}
}
