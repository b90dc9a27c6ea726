using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow;
using Miberia.Snow.TSqlToSnow.Utils;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Override of the default transformation replacer for TSQL.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlDefaultTransformationReplacer : DefaultTransformationReplacer
{
    [ImportingConstructor]
    public TSqlDefaultTransformationReplacer(
        MissingDependenciesHelper missingDependenciesHelper,
        DefaultTransformationHelper defaultTransformationHelper)
        : base(missingDependenciesHelper, defaultTransformationHelper) { }

    // &, | and ^ are not functional equivalents, yet their operands are SQL to convert: TSqlBitwiseReplacer and
    // TSqlBitwiseXorReplacer build BITAND/BITOR/BITXOR from the converted operands (SET @f = @f & 4 gives BITAND(:F, 4)).
    protected override void BeforeChildren(Compound node, ToSnowContext ctx)
    {
        if (node is not (SqlLogicalAnd or SqlLogicalOr or Transact.Sql.Ast.TSqlBitwiseExclusiveOr))
            base.BeforeChildren(node, ctx);
    }

    protected override Compound NewNode(Compound node, ToSnowContext ctx)
    {
        // Base replacement runs first; the T-SQL rules below only decorate or wrap its result.
        var twistedNode = base.NewNode(node, ctx);
        // A null result, a non-T-SQL context or a node that is not a functional equivalent is
        // returned as the base produced it.
        if (twistedNode == null || ctx is not TSqlToSnowContext tsqlContext
            || !DefaultTransformationHelper.NodeIsFunctionalEquivalent(node, ctx.SourceLanguage))
        {
            return twistedNode;
        }

        // Checks use the node before replacement when the state records it, because the replaced
        // node may have lost the source shape.
        IAst originalNode = (ctx as ReplaceState)?.OriginalNode ?? node;

        // Qualified name reads are collated for trailing-space insensitive comparison.
        if (twistedNode is SqlExpr twistedExpr && originalNode is SqlQualifiedNameExprBase)
            return TSqlTrailingSpaceCollation.CollateComparedRead(twistedExpr, tsqlContext);

        // Uncollated text compared for equality with an empty string.
        if (TSqlUncollatedTextColumn.IsUncollatedEmptyStringEquality(originalNode, tsqlContext))
        {
            // The empty-string case trims the other operand and is also flagged, so that branch
            // excludes the general uncollated warning.
            twistedNode = TSqlUncollatedTextColumn.TrimNonEmptyOperand(twistedNode, tsqlContext);
            EwiProcessor.AddEwiDecoration(twistedNode, ctx, IssueName.UncollatedWhitespaceComparison);
        }
        // Other comparisons of uncollated text.
        else if (TSqlUncollatedTextColumn.IsUncollatedComparison(originalNode, tsqlContext))
        {
            EwiProcessor.AddEwiDecoration(twistedNode, ctx, IssueName.LossyStringEqualityComparison);
        }

        // LIKE with a literal character class pattern.
        if (originalNode is SqlLikeExpression likeExpr
            && TSqlLikeRegexRewriteGuard.HasLiteralCharacterClassPattern(likeExpr))
        {
            // The LIKE check is independent of the collation checks and can add a second warning.
            EwiProcessor.AddEwiDecoration(twistedNode, ctx, IssueName.UnsupportedLikeRegexWithTargetLanguage);
        }

        return twistedNode;
    }
}
