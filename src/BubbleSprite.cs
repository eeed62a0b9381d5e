/*
 * MonoBehaviour whose Start and Update are empty, so it adds no behavior.
 */
using UnityEngine;

public class BubbleSprite : MonoBehaviour
{

	void Start()
	{

	}

	void Update()
	{
	}
}
