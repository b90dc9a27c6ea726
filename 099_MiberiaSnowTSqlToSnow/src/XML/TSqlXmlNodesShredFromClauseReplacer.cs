/*
 * Rewrites a FROM clause holding exactly one XML nodes shred into the tables the emitter builds,
 * followed by an optional WHERE clause carrying the shred's filters. Recognition and decorations
 * are read from the original FROM clause kept in the context. The emitted tables come from the
 * node being rewritten, matched to the original by position. Each element is tried first as a
 * namespaced shred at the end of an apply chain, then as a lowered shred, and anything else passes
 * through unchanged. When the filters are marked as deferred to WHERE, only the FROM clause is
 * returned and the WHERE clause replacer merges them.
 */
#region Usings Directives

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

using static Miberia.Snow.Common.BaseReplaceAstDelegate<Miberia.AnsiSql.AST.SqlFromClause, Miberia.AnsiSql.AST.SqlSelectBodyClause, Miberia.Snow.TSqlToSnow.TSqlToSnowContext>;

#endregion

namespace Miberia.Snow.TSqlToSnow.XML;

/// <summary>
/// Rewrites a FROM clause that holds exactly one lowered XML shred: the shred's
/// tables are replaced by the emitted ones, and its tag and instance index filters
/// are added as a trailing WHERE clause unless they are deferred to an existing one.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlXmlNodesShredFromClauseReplacer : TSqlMultiReplaceAstDelegate<SqlFromClause, SqlSelectBodyClause, TSqlToSnowContext>
{
    private readonly TSqlXmlNodesShredEmitter emitter;
    private readonly ITSqlProcedureVariableTransformationProvider variableProvider;
    private readonly TSqlXmlFunctionHandler xmlFunctionHandler;
    private readonly ITSqlToSnowCanonicalNameTransformer nameTransformer;

    [ImportingConstructor]
    public TSqlXmlNodesShredFromClauseReplacer(
        TSqlXmlNodesShredEmitter emitter,
        ITSqlProcedureVariableTransformationProvider variableProvider,
        TSqlXmlFunctionHandler xmlFunctionHandler,
        ITSqlToSnowCanonicalNameTransformer nameTransformer)
    {
        this.emitter = emitter;
        this.variableProvider = variableProvider;
        this.xmlFunctionHandler = xmlFunctionHandler;
        this.nameTransformer = nameTransformer;
    }

    public override PriorityLevel SCPriority => PriorityLevel.Level6;

    /// <summary>
    /// With zero shreds there is nothing to rewrite, and two or more are not handled here, since
    /// NewNodes builds filters for a single shred only.
    /// </summary>
    protected override bool IsApplicable(SqlFromClause node, TSqlToSnowContext context)
        => this.CountShreds(this.Source(node, context), context) == 1;

    protected override SqlSelectBodyClause[] NewNodes(SqlFromClause node, TSqlToSnowContext ctx)
    {
        var source = this.Source(node, ctx);
        var tables = new List<SqlFromElement>();
        // One set of names collected from the whole source clause is passed as the reserved set to
        // every recognition call.
        var reserved = this.emitter.CollectNames(source);
        TSqlXmlNodesShred informationSchemaShred = null;

        for (var index = 0; index < source.Tables.Count; index++)
        {
            var originalTable = source.Tables[index];
            var currentTable = originalTable;
            // The current clause may hold fewer tables than the original; past its end the
            // original element is reused as it stands.
            if (index < node.Tables.Count)
            {
                currentTable = node.Tables[index];
            }

            // Namespaced shreds are tried first, so an element matching both forms takes the
            // namespaced path and supplies no tag filters.
            var namespaced = this.TryBuildNamespacedShred(originalTable, currentTable, ctx);
            if (namespaced != null)
            {
                tables.AddRange(namespaced);
                continue;
            }

            var shred = this.RecognizeLowered(originalTable, reserved, ctx);
            if (shred == null)
            {
                tables.Add(currentTable);
                continue;
            }

            // When the current element is a join, its left input becomes the lower source for the
            // emitted tables; for a bare element it stays null.
            SqlTableReference lowerSource = null;
            if (currentTable is SqlJoinedTable join)
            {
                lowerSource = join.TableReference;
            }

            tables.AddRange(this.emitter.BuildTables(shred, lowerSource, this.BuildVariableReference(shred, originalTable, ctx)));
            // Only the first lowered shred supplies tag filters; the count check in IsApplicable
            // allows one shred in total.
            informationSchemaShred ??= shred;
        }

        var newNode = node.Copy(true, tables, ctx);
        // Filters deferred to the WHERE clause are merged there by the WHERE clause replacer, so
        // building them here as well would add them twice.
        if (TSqlXmlShredDecorations.HasXmlNodesFiltersInWhere(source, ctx.ItemInstance))
        {
            return
            [
                newNode
            ];
        }

        // With no predicate the FROM clause stands alone; otherwise a new WHERE clause follows it.
        var predicate = this.BuildWherePredicate(source, informationSchemaShred, ctx);
        return predicate == null
            ? [newNode]
            : [newNode, Sql.WhereClause(predicate)];
    }

    /// <summary>
    /// Starts from the shred's tag filter predicate and ANDs on an instance index filter, taken
    /// from the source clause's decoration only when the shred has no leaf instance filter of its
    /// own. With no lowered shred, as on the namespaced path, only the index filter can apply.
    /// Returns null when neither part exists.
    /// </summary>
    private SqlExpr BuildWherePredicate(
        SqlFromClause source,
        TSqlXmlNodesShred shred,
        TSqlToSnowContext ctx)
    {
        SqlExpr predicate = null;

        if (shred != null)
        {
            var linkedFilters = TSqlXmlNodesShredTagFilters.FromShred(shred);
            predicate = this.emitter.BuildTagFilterPredicate(linkedFilters);
        }

        if (shred?.LeafInstanceFilter == null
            && TSqlXmlShredDecorations.TryGetXmlNodesLeafInstanceFilter(source, ctx.ItemInstance, out var index))
        {
            var filter = BuildIndexFilter(index);
            predicate = TSqlXmlNodesShredEmitter.Conjoin(predicate, filter);
        }

        return predicate;
    }

    /// <summary>
    /// For instance index 3 the predicate compares f.value, cast to VARCHAR, with the literal 3.
    /// </summary>
    private static SqlExpr BuildIndexFilter(int instanceIndex)
    {
        SqlExpr filter = Sql.Eql(
            Sql.ExplicitCast(
                Sql.QualifiedNameExpr(
                    Sql.SingleNameExpr("f"),
                    Sql.SingleNameExpr("value")),
                Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar))),
            Sql.LiteralExpr(instanceIndex));
        return filter;
    }

    /// <summary>
    /// The emitter must both recognize the element and find it marked as lowered; if either check
    /// fails, the result is null.
    /// </summary>
    private TSqlXmlNodesShred RecognizeLowered(
        SqlFromElement element,
        ISet<string> reservedNames,
        TSqlToSnowContext ctx)
    {
        var shred = this.emitter.TryRecognize(element, reservedNames);
        if (shred == null || !this.emitter.IsLoweredShredElement(element, ctx.ItemInstance))
        {
            return null;
        }

        return shred;
    }

    /// <summary>
    /// Returns null when the shred has no variable. A decorated receiver parameter is canonicalized
    /// through the variable provider and wrapped in PARSE_XML. Otherwise the shred variable's
    /// reference is used, wrapped in PARSE_XML only when the receiver variable is decorated as
    /// text.
    /// </summary>
    private SqlExpr BuildVariableReference(
        TSqlXmlNodesShred shred,
        SqlFromElement originalElement,
        TSqlToSnowContext ctx)
    {
        if (shred.Variable == null)
        {
            return null;
        }

        var shredNode = this.emitter.GetShredNode(originalElement);
        if (shredNode != null
            && TSqlXmlShredDecorations.TryGetXmlNodesReceiverParameter(shredNode, ctx.ItemInstance, out var receiver))
        {
            var argument = TSqlEmit.Instance.AtNameExpr((SqlIdent)receiver);
            var canonical = this.variableProvider.TransformTSqlName(argument, ctx);
            var property = TSqlEmit.Instance.AtNameExpr((SqlIdent)canonical);
            return TSqlXmlNodeEmit.Function("PARSE_XML", property);
        }

        var expression = TSqlXmlNodesVariableReference.Build(shred.Variable.Name, ctx, this.variableProvider);
        if (shredNode != null
            && TSqlXmlShredDecorations.IsXmlShredReceiverVariableText(shredNode, ctx.ItemInstance))
        {
            return TSqlXmlNodeEmit.Function("PARSE_XML", expression);
        }

        return expression;
    }

    /// <summary>
    /// Returns null unless the innermost join of the element's apply chain is a namespaced shred,
    /// whose emitted table then replaces that apply. A one-join chain becomes two separate FROM
    /// elements, the host table and the shred table. For joins J0 then J1, with J1 the apply, the
    /// host is cross joined with the shred table and J0's join is reapplied on top; longer chains
    /// reapply the outer joins innermost first.
    /// </summary>
    private List<SqlFromElement> TryBuildNamespacedShred(
        SqlFromElement originalTable,
        SqlFromElement currentTable,
        TSqlToSnowContext ctx)
    {
        var joins = LeftJoinChain(originalTable);
        (TSqlXmlNamespacedFilterPath Path, SqlName Receiver, TSqlXmlNamespaceSelection Selection)? shred = null;
        if (joins.Count > 0)
        {
            shred = this.GetNamespacedShredPath(joins[^1], ctx);
        }
        if (shred is not { } found)
        {
            return null;
        }

        var (path, receiver, selection) = found;

        // Takes the current table's joins to the same depth; Current falls back to the original
        // joins when the rewritten chain differs in length.
        var inputs = LeftInputs(currentTable, joins.Count);
        SqlJoinedTable Current(int index) => CurrentAt(joins, inputs, index);
        // Rebuilds the receiver as a qualified name with each part in canonical case, left to
        // right; a name without parts falls back to its plain form.
        SqlExpr SpellReceiver(SqlName receiver)
        {
            SqlExprName spelled = null;
            foreach (var part in receiver.Names)
            {
                var name = Sql.SingleNameExpr((SqlIdent)this.nameTransformer.TransformNameStringWithCanonicalCase(part));
                spelled = spelled == null ? name : Sql.QualifiedNameExpr(spelled, name);
            }

            return spelled ?? receiver.ToNameExpr();
        }

        SqlExpr VariableArgument(string variableName)
            => TSqlXmlNodesVariableReference.Build((SqlIdent)variableName, ctx, this.variableProvider);

        var expression = this.xmlFunctionHandler.EmitNamespacedSelect(path, SpellReceiver(receiver), VariableArgument, selection, ctx);
        var shredTable = this.emitter.BuildNamespacedShredTable(expression);

        var carrier = Current(joins.Count - 1).TableReference;
        if (joins.Count == 1)
        {
            return [carrier, shredTable];
        }

        var table = Sql.JoinedTable(carrier, Sql.CrossJoin(shredTable));
        for (var index = joins.Count - 2; index >= 0; index--)
        {
            table = Sql.JoinedTable(table, Current(index).Join);
        }

        return [table];
    }

    /// <summary>
    /// Yields the parsed path, the receiver (the name left of the call's last part) and whether
    /// attributes or elements are read. Gives default unless the call is a dotted, lowered shred
    /// with namespace bindings and a literal first argument, and also when the path fails to parse.
    /// </summary>
    private (TSqlXmlNamespacedFilterPath Path, SqlName Receiver, TSqlXmlNamespaceSelection Selection)? GetNamespacedShredPath(
        SqlFromElement element,
        TSqlToSnowContext ctx)
    {
        if (this.emitter.GetShredNode(element) is not SqlTableValuedFunctionCall call
            || call.Name is not SqlDotName name
            || !TSqlXmlShredDecorations.IsLoweredXmlNodesShred(call, ctx.ItemInstance)
            || TSqlDecorations.GetXmlNamespaceBindings(call, ctx.ItemInstance) is not { } encoded
            || TSqlXmlFunctionHandler.TryGetLiteralArgument(call.ArgumentList.Arguments, 0) is not { } path)
        {
            return default;
        }

        var bindings = TSqlXmlNamespaceBindings.Decode(encoded);
        var parsed = TSqlXmlNamespacedFilterPathParser.Parse(path.Literal.Text, bindings);
        if (parsed == null)
        {
            return default;
        }

        return (
            parsed,
            name.Left,
            TSqlXmlShredDecorations.IsXmlNamespacedShredAttributeRead(call, ctx.ItemInstance)
                ? TSqlXmlNamespaceSelection.Attributes
                : TSqlXmlNamespaceSelection.Elements);
    }

    private SqlFromClause Source(SqlFromClause node, TSqlToSnowContext context)
        => context.OriginalNode as SqlFromClause ?? node;

    /// <summary>
    /// An element counts once if it is a lowered shred or its apply chain ends in a namespaced
    /// shred.
    /// </summary>
    private int CountShreds(SqlFromClause node, TSqlToSnowContext ctx)
    {
        var count = 0;
        var reserved = this.emitter.CollectNames(node);
        foreach (var element in node.Tables)
        {
            if (this.RecognizeLowered(element, reserved, ctx) == null)
            {
                var joins = LeftJoinChain(element);
                if (joins == null || joins.Count <= 0 || !this.GetNamespacedShredPath(joins[^1], ctx).HasValue)
                {
                    continue;
                }
            }

            count++;
        }

        return count;
    }

    // The joins from the element down to its first CROSS/OUTER APPLY, outermost first,
    // or the empty list when the chain holds no such apply.
    private static List<SqlJoinedTable> LeftJoinChain(SqlFromElement element)
    {
        var joins = new List<SqlJoinedTable>();
        SqlFromElement current = element;

        while (current is SqlJoinedTable join)
        {
            joins.Add(join);

            // The apply ends the chain, so it is always the last entry.
            if (join.Join is SqlCrossOuterApplyClause)
            {
                return joins;
            }

            current = join.TableReference;
        }

        // A chain without any apply yields an empty list, which callers treat as having no
        // namespaced shred.
        return [];
    }

    // The left inputs a chain reaches through, outermost first, down to the host table.
    private static List<SqlJoinedTable> LeftInputs(SqlFromElement element, int depth)
    {
        var inputs = new List<SqlJoinedTable>();
        SqlFromElement current = element;

        // Stops at the requested depth or where the chain stops being joins, so the list can be
        // shorter than depth.
        while (inputs.Count < depth && current is SqlJoinedTable join)
        {
            inputs.Add(join);
            current = join.TableReference;
        }

        return inputs;
    }

    // The current join at an index, or the original one when the current chain
    // does not have the original chain's length.
    private static SqlJoinedTable CurrentAt(
        List<SqlJoinedTable> originalJoins,
        List<SqlJoinedTable> currentJoins,
        int index)
        => currentJoins.Count == originalJoins.Count ? currentJoins[index] : originalJoins[index];
}
