namespace BRARALOR.administrator.common.extensions
{
    /// <summary>
    /// Holds the namespace that core_ContactHandler imports; nothing is in it yet.
    /// </summary>
    internal static class CommonExtension
    {
    }
}
