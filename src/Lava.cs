/*
 * An EnemyObject whose value setup and player push both do nothing.
 */
using UnityEngine;

public class Lava : EnemyObject {
	protected override void initValues () {}
	protected override void pushPlayer() {}
}
