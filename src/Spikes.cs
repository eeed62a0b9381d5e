using UnityEngine;

public class Spikes : EnemyObject{
	

	/// <summary>
	/// Empty overrides turn off the base setup and the player push for spikes.
	/// </summary>
	protected override void initValues () {}
	
	protected override void pushPlayer() {}
}
