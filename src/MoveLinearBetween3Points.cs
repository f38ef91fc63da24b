/*
 * Moves the object around a closed triangle, start to middle to end and back to start, once per
 * timeToMove seconds. It holds still while the Castle-tagged object's Process reports IsShowDown.
 */
using UnityEngine;

public class MoveLinearBetween3Points : MonoBehaviour 
{ 
    public Vector3 startPoint; 
    public Vector3 middlePoint; 
    public Vector3 endPoint; 
    public int timeToMove; 
    private float elapsedTime;
    private Process process;
      
    void Start()
    {
        process = GameObject.FindGameObjectWithTag("Castle").GetComponent<Process>();
    }
	
    void Update() 
    {   
        if(!process.IsShowDown())
        {
            // Global time modulo the period: with timeToMove 6 at time 8 this gives 2, just past
            // 1.98, so the object is on the second leg.
            elapsedTime = Time.time % timeToMove; 
            if(elapsedTime < timeToMove*0.33f)
                transform.position = GetLinear(startPoint, middlePoint, elapsedTime, timeToMove*0.33f);
            else if (elapsedTime < timeToMove*0.66f)
                transform.position = GetLinear(middlePoint, endPoint, elapsedTime-(timeToMove*0.33f), timeToMove*0.33f);
            else
                transform.position = GetLinear(endPoint, startPoint, elapsedTime-(timeToMove*0.66f), timeToMove*0.33f);
        }
    } 


	private Vector3 GetLinear(Vector3 start, Vector3 end, float aktuell, float duration)
	{
		// Clamps overshoot to end.
		if(aktuell >= duration) return end;
		return start + ((end - start) / duration) * aktuell;
	}
} 
