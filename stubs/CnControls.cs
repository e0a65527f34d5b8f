// Stand-in for the on-screen joystick plug-in (CnControls): there is no touch screen here, so an
// axis reads what the host's stick set for it, 0 otherwise.
using System.Collections.Generic;

namespace CnControls
{
	public static class CnInputManager
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();
		public static float GetAxis (string axisName) => axes.TryGetValue (axisName, out float v) ? v : 0;
	}
}
