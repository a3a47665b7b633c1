using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Picks a random number of distinct deviations and makes them appear.
/// </summary>
public class DeviationPicker : MonoBehaviour
{
    [SerializeField] private int minDeviations = 1;
    [SerializeField] private int maxDeviations = 2;

    public List<Deviation> GetDeviationObjects(List<Deviation> deviations)
    {
        int count = Mathf.Min(Random.Range(minDeviations, maxDeviations + 1), deviations.Count);
        List<Deviation> pool = new List<Deviation>(deviations);
        List<Deviation> picked = new List<Deviation>();

        for (int i = 0; i < count; i++)
        {
            Deviation deviation = pool[Random.Range(0, pool.Count)];
            pool.Remove(deviation);
            deviation.DoAction();
            picked.Add(deviation);
        }

        return picked;
    }
}
