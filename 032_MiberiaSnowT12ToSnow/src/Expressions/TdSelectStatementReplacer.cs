/*
 * Each select goes through one of four branches that build a first result. That result may then be
 * replaced by a WITH query, and a row-count difference is moved above the statement. The native
 * period normalize check runs before the branches, and its outcome both adds an issue and later
 * chooses the native rewrite. Decoration checks read the original node from the context when there
 * is one, while the rewrites build from the current node. The WITH step tries EXPAND ON, then
 * native normalize, then generic normalize, and takes the first that applies.
 */
namespace Miberia.Snow.T12ToSnow.Expressions;

using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;

/// <summary>
/// Rewrites Teradata select statements for Snowflake. A <see cref="TdSelectConsume"/> ("select+consume")
/// gets a <c>LIMIT</c> clause, TOP selects and catalog probes are rewritten, and selects with
/// EXPAND ON or NORMALIZE become WITH queries.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdSelectStatementReplacer : TdBaseTopLevelQueryAstDelegate<SqlSelect, SqlQuery>
{
    internal readonly IExpandOnHelper ExpandOnHelper;
    internal readonly ISelectWithNormalizeHelper NormalizeHelper;
    private readonly INativePeriodNormalizeHelper nativePeriodNormalizeHelper;
    private readonly SelectTopUtils selectTopUtils;

    /// <summary>
    /// Composition supplies all four helpers; the EXPAND ON and NORMALIZE imports are marked
    /// AllowDefault.
    /// </summary>
    [ImportingConstructor]
    public TdSelectStatementReplacer(
        SelectTopUtils selectTopUtils,
        [Import(AllowDefault = true)] IExpandOnHelper expandOnHelper,
        [Import(AllowDefault = true)] ISelectWithNormalizeHelper normalizeHelper,
        INativePeriodNormalizeHelper nativePeriodNormalizeHelper)
    {
        this.selectTopUtils = selectTopUtils;
        this.ExpandOnHelper = expandOnHelper;
        this.NormalizeHelper = normalizeHelper;
        this.nativePeriodNormalizeHelper = nativePeriodNormalizeHelper;
    }
    
    protected override bool ReplaceTopLevel(SqlSelect node, T12ToSnowReplacerContext ctx, out SqlQuery result)
    {
        var sourceNode = node;
        
        // Prefer the original node when the context holds one
        if (ctx.OriginalNode is SqlSelect origSelect)
        {
            // Decoration checks such as TOP and reset-when read sourceNode, while the rewrite
            // builds from node.
            sourceNode = origSelect;
        }

        // The flag is kept so that the WITH step can reuse it without asking CanTransform again.
        var convertsNativePeriodNormalize = nativePeriodNormalizeHelper.CanTransform(node, sourceNode, ctx);
        if (!convertsNativePeriodNormalize)
        {
            // The issue is added only when the native rewrite cannot be used.
            AddNativePeriodNormalizeIssue(node, sourceNode, ctx);
        }
        
        // Check if it's select+consume and handle it
        if (node is TdSelectConsume consumeNode)
        {
            result = ConvertSelectAndConsume(consumeNode, ctx);
        }
        else if (TdDecorations.IsTriggersVEnabledProbe(node, ctx.ItemInstance)
            && string.IsNullOrEmpty(TdDecorations.GetTriggersVEnabledProbeIntoName(node, ctx.ItemInstance)))
        {
            // A trigger probe with no INTO name becomes a literal select that returns no rows; a
            // probe with an INTO name falls through to the later branches.
            result = TdTriggersVEnabledProbePattern.CreateLiteralNoRowSelect(node, ctx);
        }
        else if (Decorations.IsSelectWithTop(sourceNode, ctx.ItemInstance))
        {
            // TOP is detected on sourceNode but applied to node, and the helper writes straight
            // into result.
            selectTopUtils.Replace(node, ctx, out result);
        }
        else
        {
            // Any other select is rebuilt from its select body.
            result = Sql.Select(node.SelectBody);
        }
        // This runs after every branch, so an EXPAND ON or normalize rewrite replaces whatever the
        // branch built.
        result = TransformSelectToWithQueryIfApplicable(node, ctx, result, convertsNativePeriodNormalize);
        // This works on the final result, and because the method always returns true, every select
        // counts as replaced.
        TdStatsVTableLevelRowCountReplacer.MoveDifferenceAboveStatement(result, node.SelectBody, ctx);
        return true;
    }
    
    /// <summary>
    /// Handles statements that combine SELECT and CONSUME.
    /// </summary>
    private SqlSelect ConvertSelectAndConsume(TdSelectConsume node, T12ToSnowReplacerContext ctx)
    {
        // With no body or no count there is nothing to limit, so the select is rebuilt with no
        // LIMIT and no issue.
        if (node.SelectBody == null || node.One == null)
            return Sql.Select(node.SelectBody);

        // Existing clauses are copied in order and LIMIT is appended after them.
        var selectClauses = new SequenceBuilder<SqlSelectBodyClause>();
        foreach (var clause in node.SelectBody.SelectBodyClauses)
        {
            selectClauses.Add(clause);
        }
        selectClauses.Add(Sf.Limit(node.One));  
        
        // ORDER BY, offset and fetch-first are carried over, and GetValueOrDefault supplies
        // defaults when they are absent.
        var newSelect = Sql.Select(Sf.SelectBody(node.SelectBody.StartOptions, node.SelectBody.Columns, selectClauses.Build()), node.OrderBy.GetValueOrDefault(), node.ResultOffset.GetValueOrDefault(), node.FetchFirstClause.GetValueOrDefault());
        // Every select+consume that gets a LIMIT is also marked with the SelectConsume issue.
        EwiProcessor.AddEwiDecoration(newSelect, ctx, Issues.IssueName.SelectConsume);

        return newSelect;
    }

    /// <summary>
    /// The helper builds one CTE from the EXPAND ON clause, and the select, minus that clause,
    /// becomes the body of the WITH query.
    /// </summary>
    private SqlWithCte ReplaceExpandOn(SqlSelect node, TdExpandOn expandOn, T12ToSnowReplacerContext ctx)
    {
        var expandOnCte = ExpandOnHelper.BuildCte(node, expandOn, ctx);
        var withElements = new System.Collections.Generic.List<SqlWithElement> { expandOnCte };
        return Sql.WithCte(RemoveExpandOnClause(node), cTEs: withElements.ToSeq<SqlWithElement, SqlComma>());
    }

    private SqlSelect RemoveExpandOnClause(SqlSelect select)
    {
        // Every clause except TdExpandOn is kept in its order; start options and columns are
        // reused unchanged.
        var clausesWithoutExpandOn = select.SelectBody.SelectBodyClauses
            .Where(clause => clause is not TdExpandOn)
            .ToList();
        
        var newSelectBody = Sql.SelectBody(select.SelectBody.StartOptions, select.SelectBody.Columns, clausesWithoutExpandOn.ToSeq());
        return Sql.Select(newSelectBody);
    }

    private void AddNativePeriodNormalizeIssue(SqlSelect node, SqlSelect sourceNode, T12ToSnowReplacerContext ctx)
    {
        // No issue is added when the period data type is not used or
        // PeriodDataTypeShouldBeSplitted is set.
        if (!ctx.UsePeriodDatatype || ctx.PeriodDataTypeShouldBeSplitted)
            return;

        // Only the first TdNormalizeSetQuantifier among the start options counts; a null body or
        // no such option adds no issue.
        var normalizeSetQuantifier = node.SelectBody?.StartOptions.OfType<TdNormalizeSetQuantifier>().FirstOrDefault();
        if (normalizeSetQuantifier == null)
            return;

        // NORMALIZE without ON OVERLAPS, whose source body has a reset-when decoration, gets the
        // search-condition issue instead of the generic one.
        if (!normalizeSetQuantifier.OnOverlaps.HasValue
            && sourceNode.SelectBody != null
            && Decorations.GetDecorationSelectHasResetWhenCondition(sourceNode.SelectBody, ctx.ItemInstance) != null)
        {
            EwiProcessor.AddEwiDecoration(normalizeSetQuantifier, normalizeSetQuantifier, ctx,
                Issues.IssueName.NmParameterTransformSearchCond);
            return;
        }

        // Otherwise the generic failure issue is added, naming the quantifier's node type.
        EwiProcessor.AddEwiDecoration(normalizeSetQuantifier, normalizeSetQuantifier, ctx,
            Issues.IssueName.NmParameterTransformFailWithContext, default,
            NamingUtils.GetNodeTypeName(normalizeSetQuantifier, false));
    }

    private SqlQuery TransformSelectToWithQueryIfApplicable(
        SqlSelect node,
        T12ToSnowReplacerContext ctx,
        SqlQuery result,
        bool convertsNativePeriodNormalize)
    {
        // EXPAND ON takes precedence over both normalize paths, but only when the select has no
        // reset-when clause.
        if (ExpandOnHelper.TryGetExpandOnClause(node, out var expandOn) &&
            expandOn is not null &&
            !ctx.SelectHasResetWhenClause)
        {
            return ReplaceExpandOn(node, expandOn, ctx);
        }

        // The native path relies on the flag computed before the branches.
        if (convertsNativePeriodNormalize)
        {
            return nativePeriodNormalizeHelper.Transform(node, ctx);
        }

        // The generic normalize rewrite also requires no reset-when clause, and it reports issues
        // through ctx.EwiProcessor.
        if (NormalizeHelper.IsSelectWithNormalize(node, ctx) && !ctx.SelectHasResetWhenClause)
        {
            return NormalizeHelper.TransformSelectWithNormalizeToWithQuery(node, ctx, ctx.EwiProcessor);
        }

        // When no WITH rewrite applies, the branch result passes through unchanged.
        return result;
    }
}
