// Stand-in for the iTween plug-in: MoveTo alone, a straight move at even speed over the engine
// stand-in's frames.
using System.Collections;
using UnityEngine;

public class iTween {
	public static void MoveTo (GameObject target, Vector3 position, float time)
	{
		Engine.StartCoroutine (target, Move (target.transform, target.transform.position, position, time));
	}

	static IEnumerator Move (Transform moving, Vector3 from, Vector3 to, float time)
	{
		for (float done = 0; done < time; ) {
			yield return null;
			done += Time.deltaTime;
			float k = done < time ? done / time : 1;
			moving.position = new Vector3 (from.x + (to.x - from.x) * k, from.y + (to.y - from.y) * k, 0);
		}
	}
}
