/*
 * Update takes another IUpdateable as its source; what is read from that source is left to each
 * implementation.
 */
namespace ZusiFahrpultLib
{
    public interface IUpdateable
    {
        void Update(IUpdateable source);
    }
}
