/*
 * Shortcut mode values; Default, equal to zero, is the only one defined.
 */
namespace HwordAppModule
{
    public enum HwordShortCutMode
    {
        Default = 0,
    }
}
