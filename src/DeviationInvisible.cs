/// <summary>
/// Deviation whose fault another script shows by reading isOk.
/// </summary>
public class DeviationInvisible : Deviation
{
    public bool isOk = true;

    public override void DoAction()
    {
        isOk = false;
    }
}
