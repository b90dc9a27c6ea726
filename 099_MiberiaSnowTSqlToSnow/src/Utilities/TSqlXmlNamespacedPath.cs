namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// An absolute path over a Transact-SQL literal handed to an XQuery function together with a
/// `NAMESPACES` clause: a run of element steps, each its namespace uri, local name and
/// optionally its position, and an optional terminal attribute selection. <see cref="UsesProlog"/>
/// records whether any name resolved through a namespace binding.
/// </summary>
public sealed record TSqlXmlNamespacedPath(
    List<TSqlXmlNamespacedPath.Step> Steps,
    string? AttributeName,
    bool UsesProlog)
{
    /// <summary>
    /// One element of the path, with its zero-based position or <see cref="AnyInstance"/>.
    /// </summary>
    public sealed record Step(string Uri, string LocalName, int Instance)
    {
        /// <summary>
        /// The instance designator for a step carrying no position: every candidate at that depth.
        /// </summary>
        public const int AnyInstance = -1;
    }
}
