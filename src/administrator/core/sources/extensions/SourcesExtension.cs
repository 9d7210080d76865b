namespace BRARALOR.administrator.core.sources.extensions
{
    /// <summary>
    /// Holds the namespace that core_ContactHandler imports; nothing is in it yet.
    /// </summary>
    internal static class SourcesExtension
    {
    }
}
