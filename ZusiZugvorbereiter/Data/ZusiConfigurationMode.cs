/*
 * Three Zusi configuration modes; an unset value defaults to LocalHost, which is 0.
 */
namespace ZusiZugvorbereiter.Data
{
    public enum ZusiConfigurationMode
    {
        LocalHost,
        AutoDetect,
        Manual
    }
}
