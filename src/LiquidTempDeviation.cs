using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Deviation whose DoAction pushes the warm or the cold liquid reading outside its optimal band,
/// depending on VehicleTemperature.IsWarm, and then shows both readings as Image fill fractions.
/// Until then both readings hold values drawn inside the optimal band, and the images are not
/// updated before DoAction runs.
/// </summary>
public class LiquidTempDeviation : Deviation
{
    [SerializeField] private float minOptimalValue = 35, maxOptimalValue = 65, minWrongValue = 10, maxWrongValue = 90;

    private float valueWarm;
    private float valueCold;

    private bool isVehicleWarm;

    [SerializeField] private Image liquidLevelWarm;
    [SerializeField] private Image liquidLevelCold;

    private void Start()
    {
        valueWarm = Random.Range(minOptimalValue, maxOptimalValue);
        valueCold = Random.Range(minOptimalValue, maxOptimalValue);
    }

    private float GetRandomValue()
    {
        float val = 0;
        // Draws from 10 to 90 until the value falls outside the open interval 35 to 65: 50 is
        // redrawn, 20 is kept, and exactly 35 or 65 is accepted as wrong.
        do
        {
            val = Random.Range(minWrongValue, maxWrongValue);
        } while (minOptimalValue < val && val < maxOptimalValue);
        return val;
    }

    public override void DoAction()
    {
        // The reading that the engine's state shows, warm or cold, is the one changed.
        isVehicleWarm = FindObjectOfType<VehicleTemperature>().IsWarm;
        if (isVehicleWarm)
        {
            valueWarm = GetRandomValue();
        }
        else
        {
            valueCold = GetRandomValue();
        }

        // Readings on a 0 to 100 scale map to a fill of 0 to 1, so 90 fills the bar to 0.9.
        liquidLevelWarm.fillAmount = valueWarm / 100;
        liquidLevelCold.fillAmount = valueCold / 100;
    }
}
