/*
 * Pairs a prefab with per-mode amount limits and a placed count; the constructor sets both limits
 * to -1 and the count to 0.
 */
using UnityEngine;

public class BuildableObject : MonoBehaviour
{
	public GameObject Object;
    public int NormalAmountLimit;
    public int HardcoreAmountLimit;
    public int CurrentAmount;

    public BuildableObject(){
        CurrentAmount = 0;
	NormalAmountLimit = -1;
	HardcoreAmountLimit = -1;
    }
}
