/*
 * Same members as the Data enum, but a separate type, so converting between them needs a cast.
 */
namespace ZusiZugvorbereiter.Types
{
    public enum ZusiConfigurationMode
    {
        LocalHost,

        AutoDetect,

        Manual
    }
}
