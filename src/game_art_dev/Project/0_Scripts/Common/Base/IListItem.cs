/*
 * Declares list items whose only member is a Dispose method.
 */
namespace Common.Base
{
    public interface IListItem
    {
        void Dispose();
    }
}
