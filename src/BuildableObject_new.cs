/*
 * Has the same prefab, limit and count fields as BuildableObject, but no constructor defaults.
 */
using UnityEngine;

public class BuildableObject_new : MonoBehaviour {
	public GameObject Object;
    public int NormalAmountLimit;
    public int HardcoreAmountLimit;
    public int CurrentAmount;
}
