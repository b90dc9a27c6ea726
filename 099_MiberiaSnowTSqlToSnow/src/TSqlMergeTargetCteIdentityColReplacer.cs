using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Inside MERGE-to-UPDATE-JOIN conversions, while a merge target qualify alias is set,
/// handles bare column references (those not part of a qualified name) ahead of other
/// identity column replacements.
/// </summary>
[Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TSqlMergeTargetCteIdentityColReplacer : TSqlIdentityColReplacer
{
    [ImportingConstructor]
    public TSqlMergeTargetCteIdentityColReplacer(TSqlToSnowNameTransformer nameTransformer)
        : base(nameTransformer)
    {
    }

    /// <summary>
    /// ExtremeHigh runs this before the base identity column replacer, so bare columns in a merge
    /// conversion get the merge target handling first.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.ExtremeHigh;

    protected override bool IsApplicable(TSqlSingleNameExpr node, TSqlToSnowContext context)
    {
        // An empty alias means no MERGE conversion is in progress, so only the base replacer
        // applies.
        if (string.IsNullOrEmpty(context.MergeTargetQualifyAlias))
            return false;

        var parent = context.Parent;
        // Names that are part of a qualified name are left to the qualified-name replacer, which
        // rewrites their qualifier.
        if (parent is TSqlQualifiedNameExpr or SqlQualifiedNameExpr)
            return false;

        return base.IsApplicable(node, context);
    }
}
