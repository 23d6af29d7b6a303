// A plain stand-in for the engine's sample car assets (the AI car's control and its waypoint
// tracker): only the members src/ uses. The car itself is not driven here.
using UnityEngine;

public class CarAIControl : MonoBehaviour
{
	private bool driving;

	public void SetDriving (bool value) {
		driving = value;
	}

	public bool GetDriving () {
		return driving;
	}
}

public class WaypointProgressTracker : MonoBehaviour
{
	public int progressNum;

	// Back to the first waypoint.
	public void Reset () {
		progressNum = 0;
	}
}
