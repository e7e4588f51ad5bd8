namespace ZusiKlassenLib.Fahrplan
{
    /// <summary>
    /// Train type as the simulator sends it in Status Zugverband.
    /// </summary>
    public enum TrainType
    {
        Freight                 = 0,
        Passenger               = 1
    }
}
