using Snowflake.SnowConvert.Dsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
///   Resolves the DataStage project identifier from a single-job <see cref="DsxSource"/> header.
///   The project is identified by a hash held as the <c>ToolInstanceID</c> attribute of the
///   <c>&lt;Header&gt;</c> element in its leading <c>&lt;Unit&gt;</c> wrapper — see
///   <c>src/Snowflake.SnowConvert.Dsx.Parser/dsx-format-reference.md</c>
///   §"Single-job (Stage-Y0) form" for the canonical reference.
/// </summary>
public static class DsxProjectIdResolver
{
    /// <summary>
    ///   Sentinel returned by <see cref="Resolve"/> when the header lacks
    ///   <c>ToolInstanceID</c>: callers that don't know their project can
    ///   still interpolate the result without producing invalid Snowflake
    ///   identifiers.
    /// </summary>
    public const string NoProjectPlaceholder = "NO_PROJECT";

    /// <summary>
    ///   Project identifier for the supplied source — the <c>ToolInstanceID</c>
    ///   attribute of the <c>&lt;Header&gt;</c> element inside the source's
    ///   leading <c>&lt;Unit&gt;</c> wrapper.
    /// </summary>
    /// <remarks>
    ///   Single-job inputs are expected to carry the <c>&lt;Unit&gt;</c>
    ///   wrapper; if the unit or header is missing the method returns
    ///   <see cref="NoProjectPlaceholder"/>.
    /// </remarks>
    public static string Resolve(DsxSource source)
    {
        // Each null-conditional step covers a source without a Unit, a Unit without a Header, and
        // a Header without the attribute. Only the first Header element is consulted.
        string? attributeFromHeader = source.Unit
            ?.TopLevelElements.OfType<DsxHeader>()
            .FirstOrDefault()
            ?.Property("ToolInstanceID");
        // An empty attribute is treated the same as a missing one, because an empty identifier
        // would produce an invalid Snowflake name.
        if (!string.IsNullOrEmpty(attributeFromHeader))
        {
            return attributeFromHeader;
        }

        // Every source without a usable attribute resolves to this same value, so those projects
        // share one identifier.
        return NoProjectPlaceholder;
    }
}
