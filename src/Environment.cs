/*
 * Data asset pairing an environment name with editor-assigned GameObject arrays for each obstacle,
 * pickup and terrain category.
 */
using UnityEngine;

public class Environment : ScriptableObject
{
	public string envName;
	public GameObject[] rock,trunk,banana,coin,magnet,ramp,invincibility,ark,shark,spikedFencing,speedUp,slowDown,yodel,web,rope,platform,terrain;
	public GameObject[] spike, liana,rotatingTrunk;
}
