/*
 * Holds per-level target settings and picks which target type to spawn by a weighted random choice
 * over the probability array.
 */
using UnityEngine;

public class TargetProperties {
	public float appearanceProbability;
	public int[] hitRequirements;
	public string targetType;

	public TargetProperties(string targetType, float appearanceProbability)
	{
		this.targetType = targetType;
		this.appearanceProbability = appearanceProbability;
	}
}

public class CannonLevel : MonoBehaviour {
	
	public static int ACHIEVEMENT_GRADATIONS = 3;
	public int[] scoringRequirements = new int[ACHIEVEMENT_GRADATIONS];	
	public int roundTime = 120; // in seconds

	// Targets that are going to be spawned
	public float probabilitiesSum;
	public float[] probalilitiesArray = new float[TargetType.ALL_TYPES.Length];
	
	// Use this for initialization
	void Start () {
	}
	
	public void LevelStarted(){
	}
	
	public void LevelOver() {
	}
	
	/// <summary>
	/// Scales Random.value by probabilitiesSum and walks a running total. For example, with weights
	/// 0.2, 0.5 and 0.3, a sum of 1 and a draw of 0.6, the draw passes 0.2 and then falls under
	/// 0.7, giving index 1.
	/// </summary>
	public string TargetToBeSpawned() {
		float randomRatio = Random.value * probabilitiesSum;
		float thresholdSum = 0;
		
		for (int i=0; i < probalilitiesArray.Length; i++) {
			thresholdSum += probalilitiesArray[i];
			if (randomRatio < thresholdSum)
				return TargetType.GetTypeByIndex(i);
		}
		/* this point is almost unreachable */
		return null;
	}
}
