/*
 * Lets one trigger act on many things: TriggerMe activates each target in ActivateTriggerTargets
 * and, if ShouldShowMessage is set, sends MyGameMessage and Image to the shared GUI controller.
 * UnTriggerMe deactivates the other list. DestroyObjects only deactivates its objects recursively,
 * and EnableObjects reactivates its own list.
 */
using UnityEngine;

public class Trigger : MonoBehaviour 
{
	
	public TriggerTarget[] ActivateTriggerTargets;
	public TriggerTarget[] DeactivateTriggerTargets;
	public GameObject[] ObjectsToDestroy;
	public GameObject[] ObjectsToEnable;
	public bool ShouldShowMessage;
	public GameMessage MyGameMessage;
	public string Image; // the string name of the image to be attested to the game message (image must be in sprite editor before initialization)
	
    
	public bool OneShot = true;
	protected bool hasFired;
	
	public void TriggerMe()
	{
		// An unassigned array is skipped and an empty one loops zero times, but a null entry
		// inside would throw.
		if (ActivateTriggerTargets != null)
		{
			for (int i = 0; i <= ActivateTriggerTargets.Length - 1; i++)
			{
				ActivateTriggerTargets[i].Activate();	
			}
		}
		
		if (ShouldShowMessage)
		{
			SpawnController.ThisSpawnController.GuiControllerObject.ShowMessage(MyGameMessage, Image);
		}
	}
	
	public void UnTriggerMe()
	{
		if (DeactivateTriggerTargets != null)
		{
			for (int i = 0; i <= DeactivateTriggerTargets.Length - 1; i++)
			{
				DeactivateTriggerTargets[i].DeActivate();	
			}
		}
	}
	
	internal void DestroyObjects()
	{
		if (ObjectsToDestroy != null)
		{
			for (int i = 0; i <= ObjectsToDestroy.Length - 1; i++)
			{
				ObjectsToDestroy[i].SetActiveRecursively(false);
			}
		}
	}
	
	internal void EnableObjects()
	{
		if (ObjectsToEnable != null)
		{
			for (int i = 0; i <= ObjectsToEnable.Length - 1; i++)
			{
				ObjectsToEnable[i].SetActiveRecursively(true);
			}
		}
	}
}
