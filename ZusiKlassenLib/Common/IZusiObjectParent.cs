namespace ZusiKlassenLib.Common
{
    /// <summary>
    /// What a ZusiObject belongs to: a document or another ZusiObject.
    /// </summary>
    public interface IZusiObjectParent
    {
    }
}
