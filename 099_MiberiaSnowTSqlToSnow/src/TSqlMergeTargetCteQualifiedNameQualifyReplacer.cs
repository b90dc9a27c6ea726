/*
 * Requalifies a two-part column name during a MERGE to UPDATE-JOIN conversion. It acts only while
 * the context carries a merge target qualify alias. It matches when the left part equals the merge
 * target CTE name or its FROM alias, and then swaps that qualifier for the transformed qualify
 * alias. The right-hand column part is kept.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils.WithQuery;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Rewrites <c>driving.Col</c> where the qualifier names the merge target CTE or its FROM alias
/// inside a MERGE→UPDATE-JOIN conversion, qualifying the column with the merge target alias instead.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlMergeTargetCteQualifiedNameQualifyReplacer
    : TSqlSingleReplaceAstDelegate<TSqlQualifiedNameExpr, SqlExpr, TSqlToSnowContext>
{
    private readonly TSqlToSnowNameTransformer nameTransformer;

    [ImportingConstructor]
    public TSqlMergeTargetCteQualifiedNameQualifyReplacer(TSqlToSnowNameTransformer nameTransformer)
    {
        this.nameTransformer = nameTransformer;
    }

    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(TSqlQualifiedNameExpr node, TSqlToSnowContext context)
    {
        // A null or empty alias means no MERGE conversion is in progress, so qualified names
        // elsewhere are left alone.
        if (string.IsNullOrEmpty(context.MergeTargetQualifyAlias)) return false;
        var leftName = node.Left.GetName(NameFormat.Default);
        // Either match triggers the rewrite. For example, with CTE name src and FROM alias s, both
        // src.Col and s.Col qualify.
        return MergeTargetCteScope.QualifiersEqual(leftName, context.MergeTargetCteName)
               || MergeTargetCteScope.QualifiersEqual(leftName, context.MergeTargetFromAlias);
    }

    protected override SqlExpr NewNode(TSqlQualifiedNameExpr node, TSqlToSnowContext ctx)
    {
        // The alias goes through the name transformer so the qualifier follows the target naming
        // rules. For example, s.Col with alias T becomes the transformed T followed by .Col.
        var qualifier = nameTransformer.TransformNameString(ctx.MergeTargetQualifyAlias);
        return Sql.QualifiedNameExpr(Sql.SingleNameExpr(qualifier), node.Right);
    }
}
