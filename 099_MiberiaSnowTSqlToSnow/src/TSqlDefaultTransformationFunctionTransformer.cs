/*
 * Gives the shared default-transformation transformer its T-SQL parts. The placeholder is a NULL
 * literal that keeps the original comments, and a node counts as functionally equivalent when the
 * configuration marks it as supported for the SQL target.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates.Transformers;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Default transformer for T-SQL functions that emits a NULL literal placeholder.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlDefaultTransformationFunctionTransformer : BaseDefaultTransformationTransformer<TSqlFunctionToSqlContext>
{
    public override PriorityLevel SCPriority => (PriorityLevel)(-1000);

    /// <summary>
    /// The comments, keyed by position, are attached again to the NULL literal, so the source
    /// comments stay in place of the removed function.
    /// </summary>
    protected override ICompound CreateDefaultPlaceholderNode(
        System.Collections.Generic.Dictionary<CommentPos, System.Collections.Generic.List<IComment>> comments)
        => Miberia.AnsiSql.AST.SqlEmit.Instance.LiteralExpr(SqlLiteral.Null).AddOriginalComments(comments);

    /// <summary>
    /// The answer comes only from the configuration's supported-node lookup for the SQL target
    /// language; the context plays no part in it.
    /// </summary>
    protected override bool NodeIsFunctionalEquivalent(Zenletia.Common.AST.Compound node, TSqlFunctionToSqlContext ctx)
        => ConfigurationProvider.Configuration.IsNodeSupported(node, Constants.TargetLanguages.SQL);
}
