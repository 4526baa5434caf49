/*
 * Names of main-screen UI elements; BtBuild is its sole member.
 */
namespace Common.Base
{
    public enum MainUiNames
    {
        BtBuild,
    }
}
