// Stand-in for hoMove, the path mover plugin, which can't be had here: it moves its object along
// its forward axis each frame until Stop(), with no path.
using UnityEngine;

public class hoMove : MonoBehaviour
{
	public float speed = 5;

	bool stopped;

	void Update()
	{
		if(!stopped)
		{
			transform.Translate(Vector3.forward * speed * Time.deltaTime);
		}
	}

	public void Stop()
	{
		stopped = true;
	}
}
