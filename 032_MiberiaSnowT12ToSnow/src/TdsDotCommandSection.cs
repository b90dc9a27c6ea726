using Zenletia.Common.AST;
using Miberia.T12Data.Script.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Structural accessors shared by the label/section helpers in this namespace.
/// </summary>
public static class TdsDotCommandSection
{
    /// <summary>
    /// Name of a <c>.LABEL name</c> definition.
    /// </summary>
    public static string? NameOf(TdsLabel node)
        => node.LabelName.Value?.Text;

    /// <summary>
    /// Name of a <c>.GOTO name</c> jump. Uses the jump's own label name and
    /// falls back to the name of its nested label.
    /// </summary>
    public static string? NameOf(TdsGoto node)
    {
        // An explicit label name wins even when its value is null, so the nested label is only
        // consulted when no name is present.
        if (node.LabelName.HasValue)
        {
            return node.LabelName.Value?.Text;
        }

        return node.Label.HasValue
            ? NameOf(node.Label.Value)
            : null;
    }
}
