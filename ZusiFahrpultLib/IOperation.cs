namespace ZusiFahrpultLib
{
    /// <summary>
    /// A cab operation received from Zusi: a keyboard command or a combined switch.
    /// </summary>
    public interface IOperation
    {
    }
}
