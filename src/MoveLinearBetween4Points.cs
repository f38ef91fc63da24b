using UnityEngine;

/// <summary>
/// Loops the object start → middle → middle2 → end → start, spending a quarter of timeToMove on
/// each leg, but only while the castle's Process is not in showdown.
/// </summary>
public class MoveLinearBetween4Points : MonoBehaviour 
{
	public Vector3 startPoint;				// Startpunkt
	public Vector3 middlePoint;				// Mittelpunkt 1
	public Vector3 middlePoint2;			// Mittelpunkt 2
	public Vector3 endPoint;				// Endpunkt
	public int timeToMove;

	float elapsedTime;						// Zeit für die noch benötigt wird
	Process process;

	void Start () 
	{
		// Needs an object tagged Castle that carries a Process, since Update calls it every frame.
		process = GameObject.FindGameObjectWithTag ("Castle").GetComponent<Process> ();
	}
	
	// ********************** UPDATE ****************************
	void Update () 
	{
		if (!process.IsShowDown ()) {
			// Loop über den Verlauf (simpler Operator)
			// Bsp.: time = 8,  timeToMove = 4s   -> elapsedtime = 0
			elapsedTime = Time.time % timeToMove;
			// With timeToMove = 4 and Time.time = 9.5, elapsedTime is 1.5, so this falls in the
			// second leg at 0.5 of its 1 s, halfway from middlePoint to middlePoint2.
			if (elapsedTime < timeToMove * 0.25f) {
				transform.position = GetLinear (startPoint, middlePoint, elapsedTime, timeToMove * 0.25f);
			} else if (elapsedTime < timeToMove * 0.5f) { 
				transform.position = GetLinear (middlePoint, middlePoint2, elapsedTime - timeToMove * 0.25f, timeToMove * 0.25f);
			} else if (elapsedTime < timeToMove * 0.75f) {
				transform.position = GetLinear (middlePoint2, endPoint, elapsedTime - timeToMove * 0.5f, timeToMove * 0.25f);
			} else {
				transform.position = GetLinear (endPoint, startPoint, elapsedTime - timeToMove * 0.75f, timeToMove * 0.25f);
			}
		}
	}
	

	// ********************** GET LINEAR ****************************
	// geht von start Position zur end Position in duration ... Sekunden
	Vector3 GetLinear(Vector3 start, Vector3 end, float aktuell, float duration) {
		// 1-dimensional: start + (end - start) * tempoFactor
		// in Beispiel: tempoFactor = aktuell / gesamtzeit
		// wir wollen aber die Bewegung in einer Gesamtzeit von duration machen, deshalb teilen wir durch gesamt Zeit und multiplizieren mit der akt. Zeit
		if (aktuell >= duration) {
			return end;			// Zeit ist um, also Pos. end übergeben
		}
		// Negative aktuell would extrapolate before start; e.g. start 0, end 10, duration 2,
		// aktuell 0.5 gives 2.5.
		return start + ((end - start) / duration) * aktuell;
	}
}
