using UnityEngine;

/// <summary>
/// A fault that can be put into the scene; DoAction makes it appear.
/// </summary>
public abstract class Deviation : MonoBehaviour
{
    [SerializeField] private DeviationSO deviationSO;

    public DeviationSO DeviationSO => deviationSO;

    public abstract void DoAction();
}
