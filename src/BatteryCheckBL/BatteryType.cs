namespace BatteryCheckBL
{
    /// <summary>
    /// The two battery slots that the battery check page charts.
    /// </summary>
    public enum BatteryType
    {
        Internal,
        External
    }
}
