/*
 * A MonoBehaviour whose Start and Update hooks are empty, so it adds no behavior.
 */
using UnityEngine;

public class Gold : MonoBehaviour
{
	private void Start()
	{

	}

	private void Update()
	{

	}
}
