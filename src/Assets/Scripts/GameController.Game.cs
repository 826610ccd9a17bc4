using UnityEngine;

public partial class GameController : MonoBehaviour
{
	// a named object anywhere under root
	public static GameObject GetChild(GameObject root, string name)
	{
		foreach (Transform child in root.transform)
		{
			if (child.name == name)
				return child.gameObject;
			GameObject found = GetChild(child.gameObject, name);
			if (found != null)
				return found;
		}
		return null;
	}

	// a level object instantiated into DynamicObject; returns its index
	public static int InsertDynamic(GameObject model, Vector3 position, Quaternion rotation, bool active)
	{
		DynamicObject[NbDynamicObject] = (GameObject)Instantiate(model, position, rotation);
		DynamicObject[NbDynamicObject].SetActiveRecursively(active);
		return NbDynamicObject++;
	}

	// scores are weighed by the difficulty: easy half, normal as is, hard one and a half
	public static int CompenseScore(int score)
	{
		return score * (DataOption.DifficultyLevel + 1) / 2;
	}

	public static void Add_Score_Compensed(int score)
	{
		Heros_Score += CompenseScore(score);
	}

	public static void Init_Debut_Game(bool continueGame)
	{
	}

	void free_game()
	{
	}
}
