using UnityEngine;

/// <summary>
/// Marks a jump's spawn point under a "Level{n}Spawn" parent; it holds no logic of its own.
/// </summary>
public class SpawnTag : MonoBehaviour {

}
