using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.BQToSnow;

/// <summary>
/// Flags window-function calls that apply an OVER postfix and reference a named window
/// (`expr OVER w`), which is unsupported in this flow. The OVER clause is commented out
/// and annotated with an issue.
/// </summary>
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQNamedWindowOverPostFunctionReplacer :
    BaseCommentOutEwiReplacer<SqlOverExpression, BQToSnowContext>
{
    protected override bool IsApplicable(SqlOverExpression node, BQToSnowContext context)
    {
        // Matches a bare window name, or an inline specification that builds on an existing window
        // name.
        return node.Expr is SqlWindowNameOrSpecification windowNameOrSpec &&
               (windowNameOrSpec.NameOrSpec.HasValue1 || windowNameOrSpec.NameOrSpec.Value2.ExistingWindowName.HasValue);
    }

    /// <summary>
    /// Applicable OVER clauses are commented out and carry this issue.
    /// </summary>
    protected override IssueName IssueToApply(SqlOverExpression node, BQToSnowContext ctx) =>
        IssueName.UnsupportedPostOverScope;
}
