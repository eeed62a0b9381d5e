using UnityEngine;

/// <summary>
/// Base class for objects that a Trigger switches on and off. Activate and DeActivate hand over
/// to the subclass through childEventStart and childEventStop.
/// </summary>
public class TriggerTarget : MonoBehaviour
{
	protected GameObject thisGameObject;
	
	void Start()
	{
		thisGameObject = gameObject;
		initValues();
	}
	
	protected virtual void initValues()
	{
	}
	
	protected virtual void childEventStart()
	{
	}
	
	protected virtual void childEventStop()
	{
	}
	
	internal virtual void Activate()
	{
		childEventStart();
	}
	
	internal void DeActivate()
	{
		childEventStop();
	}
}
