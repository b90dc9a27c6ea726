using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Miberia.Snow.Issues;

namespace Snowflake.SnowConvert.EtlToDbt.Models;

/// <summary>
/// CarriedUpdateStrategy and ErrorOutputRefId default to null. IssuesToAdd and RedirectColumns
/// default to empty arrays.
/// </summary>
public class ExpressionTransformation : Transformation
{
    public UpdateStrategyTransformation CarriedUpdateStrategy { get; set; }
    public string ErrorOutputRefId { get; set; }

    public IReadOnlyList<(IssueName Issue, object[] Args)> IssuesToAdd { get; set; } =
        Array.Empty<(IssueName, object[])>();

    /// <summary>
    /// Output columns that must be routed to the error path under whole-row disposition
    /// because <see cref="ErrorOutputRefId"/> is wired and at least one derived column
    /// declares Redirect on error or truncation.
    /// </summary>
    public IReadOnlyList<DerivedColumnRedirect> RedirectColumns { get; set; } =
        Array.Empty<DerivedColumnRedirect>();

    /// <summary>
    /// The split happens only when an error edge is wired and the derived-column rules call for it.
    /// </summary>
    public bool HasSplitErrorOutput =>
        ErrorOutputRefId != null && DerivedColumnDispositionRules.ShouldSplit(RedirectColumns);

    /// <summary>
    /// The split error output takes precedence, and the base resolution handles every other edge.
    /// </summary>
    public override string ResolveReference(DagEdge<Transformation> edge) =>
        ResolveSplitErrorOutput(edge, HasSplitErrorOutput, ErrorOutputRefId)
        ?? base.ResolveReference(edge);
}
