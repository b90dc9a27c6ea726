/*
 * Lowers a SELECT that shreds XML through a nodes() rowset by decorating the existing AST rather
 * than replacing nodes. Visit first hides value() calls on collapsed node-table columns. It then
 * asks the injected emitter to recognize exactly one shred table in the FROM clause, and gathers
 * the select's own value()/query() readers and exist() attribute comparisons on the shredded
 * column. It stops if any other reference to that column remains, if a leaf instance filter meets
 * a WHERE clause, or if a receiver check fails. Only after that does it write decorations to the
 * shred node, the FROM clause and each matched call, keyed by ctx.ItemInstance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using SelveDor.Lineage;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.XML;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
/// Exported under the preprocess contract and visited for each TSqlSelectBody; the MEF-injected
/// emitter supplies reserved names, shred recognition and the shred node lookup used by Visit.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
[method: ImportingConstructor]
public class TSqlXmlNodesShredPreprocess(TSqlXmlNodesShredEmitter emitter)
    : BaseSearchAstDelegate<TSqlSelectBody, TSqlPreProcessContext>
{
    //looking for the exact identifier "int" only
    const string IntegerDeclaredType = "INT";

    /// <summary>
    /// Every early return leaves the select without shred decorations apart from the withdrawn
    /// value() calls; all checks, including the reference scan, finish before any other decoration
    /// is written.
    /// </summary>
    protected override void Visit(TSqlSelectBody node, TSqlPreProcessContext ctx)
    {
        var fromClause = node.FromClause;
        if (fromClause == null) return;
        // No nodes-rowset columns in the FROM clause means there is nothing for this rule to
        // lower.
        var nodesColumns = TSqlXmlNodesRowsetColumn.Collect(fromClause);
        if (nodesColumns.Count == 0) return;

        // Calls are gathered once through TSqlSelectOwnScope and reused for withdrawal, reader
        // matching and comparison matching.
        var ownCalls = TSqlSelectOwnScope.Compounds(node)
            .OfType<SqlFunctionExpr>().ToList();
        // This runs before recognition, so value() calls on nodes columns are hidden even when a
        // later check returns early.
        WithdrawNodesColumnValueCalls(ownCalls, nodesColumns, ctx);

        // The names already used in the FROM clause are passed to TryRecognize for each table.
        var reservedNames = emitter.CollectNames(fromClause);
        var candidates = fromClause.Tables
            .Select(table => (Table: table, Shred: emitter.TryRecognize(table, reservedNames)))
            .Where(candidate => candidate.Shred is not null)
            .ToList();
        // Zero or several recognized shreds are left untouched; for example, two recognized tables
        // give Count 2 and the method returns.
        if (candidates.Count != 1) return;
        var shred = candidates[0].Shred!;
        var shredElement = candidates[0].Table;
        // Readers are value() or query() calls whose receiver is the shred's column, matched by
        // column or correlation name.
        var readers = ownCalls.Where(call => ReadsShreddedColumn(call, shred)).ToList();
        // Only exist() calls that classify as Number or Character are kept; None drops the call
        // from the list.
        var attributeComparisons = ownCalls
            .Select(call => (Call: call, Comparison: GetAttributeComparison(call, shred, ctx)))
            .Where(candidate => candidate.Comparison != TSqlXmlShreddedAttributeComparison.None)
            .ToList();
        // Readers and comparisons count as claimed, and so does the shred table itself; any other
        // reference to the shredded column in the select stops the rewrite.
        if (HasUnclaimedReference(node, shredElement, shred,
            [.. readers, .. attributeComparisons.Select(candidate => candidate.Call)])) return;

        // A leaf instance filter can only be carried when the select has no WHERE clause.
        if (!CanCarryLeafInstanceFilter(node, shred)) return;

        var shredNode = emitter.GetShredNode(shredElement);
        if (shredNode == null) return;
        // False means a collapsed function's receiver has no initializing parameter; true with an
        // empty name means no parameter receiver applies.
        if (!TryGetReceiverParameter(shred, shredNode, ctx, out var receiverParameter)) return;
        var procedureTextReceiver = FindProcedureTextDeclaration(shred, ctx);
        // Either a function parameter receiver or a procedure text declaration selects the text
        // shredder path.
        var useTextShredder = receiverParameter.Length > 0 || procedureTextReceiver is not null;

        // Attribute comparisons are only lowered on the non-text path, so a select that needs both
        // is skipped.
        if (useTextShredder && attributeComparisons.Count > 0) return;
        //The text receiver is emitted inside migrated user procedures.
        if (shred.IsRelativePath && !useTextShredder) return;

        // From here on the select is committed, and the shred node is marked as lowered for this
        // item instance.
        TSqlXmlShredDecorations.SetLoweredXmlNodesShred(shredNode, ctx.ItemInstance);
        if (receiverParameter.Length > 0)
            TSqlXmlShredDecorations.SetXmlNodesReceiverParameter(
                shredNode, ctx.ItemInstance, receiverParameter);
        if (procedureTextReceiver is not null)
        {
            //Migrated user-scope BEGIN/END must preserve T-SQL's native XML receiver.
            TSqlDecorations.MarkXmlVariableAsRawText(procedureTextReceiver, ctx.ItemInstance);
            //The text declaration stays native: decorating its initializer rewrites
            //declarations elsewhere in the same BEGIN/END block.
            TSqlXmlShredDecorations.SetXmlShredReceiverVariableText(shredNode, ctx.ItemInstance);
        }
        // CanCarryLeafInstanceFilter has already ensured there is no WHERE clause whenever this
        // filter is set.
        if (shred.LeafInstanceFilter is int leafInstanceFilter)
            TSqlXmlShredDecorations.SetXmlNodesLeafInstanceFilter(
                fromClause, ctx.ItemInstance, leafInstanceFilter);
        // With a WHERE clause present, the shred's tag filters are recorded on the FROM clause.
        if (node.WhereClause != null)
            TSqlXmlShredDecorations.SetXmlNodesFiltersInWhere(
                fromClause, ctx.ItemInstance, TSqlXmlNodesShredTagFilters.FromShred(shred));

        foreach (var (attributeCall, comparison) in attributeComparisons)
        {
            // Each comparison gets the same leaf context path and leaf tag as the readers, plus
            // its Number or Character kind.
            TSqlXmlShredDecorations.SetXmlShreddedReceiver(
                attributeCall, ctx.ItemInstance, shred.LeafContextPath, shred.ShreddedLeafTag);
            TSqlXmlShredDecorations.SetXmlShreddedAttributeComparison(
                attributeCall, ctx.ItemInstance, comparison);
        }

        foreach (var read in readers)
        {
            // Readers point at the shred's leaf context path and leaf tag.
            TSqlXmlShredDecorations.SetXmlShreddedReceiver(
                read, ctx.ItemInstance, shred.LeafContextPath, shred.ShreddedLeafTag);
            // The call was already migrated to the shredder's field extraction;
            // its original SnowFlake compounds would re-translate every argument.
            read.Ignore(ctx.ItemInstance);
            // On the text path each reader is marked as a parsed-text read, and at most one of the
            // two more specific read kinds is added.
            if (useTextShredder)
            {
                TSqlXmlShredDecorations.SetXmlParsedTextShredReader(read, ctx.ItemInstance);
                // An INT read of context text node 0 is checked first, so it wins over the generic
                // typed context-item read.
                if (TryGetContextTextIntegerRead(read, out var textIndex))
                    TSqlXmlShredDecorations.SetXmlContextTextRead(
                        read, ctx.ItemInstance, textIndex);
                else if (IsTypedContextItemRead(read))
                    TSqlXmlShredDecorations.SetXmlParsedContextItemRead(
                        read, ctx.ItemInstance);
            }
        }
    }

    // A collapsed node-table column is table-side metadata. Its original value()
    // methods are redundant once the matched method call is rewritten, and
    // Snowflake rejects a compound call whose receiver is the table name.
    private static void WithdrawNodesColumnValueCalls(
        List<SqlFunctionExpr> ownCalls,
        List<TSqlXmlNodesRowsetColumn> nodesColumns,
        TSqlPreProcessContext ctx)
    {
        // Only calls written as column.value(...) whose left side names a collected nodes column
        // are hidden; query(), exist() and unqualified calls pass through.
        foreach (var call in ownCalls)
        {
            if (call.Name is not TSqlQualifiedNameExpr name
                || !name.Right.GetName(NameFormat.Undefined)
                    .Equals("value", StringComparison.OrdinalIgnoreCase)
                || !TSqlXmlNodesRowsetColumn.IsAnyColumn(name.Left, nodesColumns))
                continue;
            // Hides the method; Shred node migration revives whichever argument
            // nodes its deferred re-emission still reads.
            call.Ignore(ctx.ItemInstance);
        }
    }

    /// <summary>
    /// Classifies an exist() call on the shredded column whose path parses as an attribute
    /// comparison. A comparison with no variable is Character. A variable is typed through the
    /// symbol resolver: INT/BIGINT give Number, VARCHAR/NVARCHAR/sysname give Character, and
    /// anything else, or an unresolved symbol, gives None.
    /// </summary>
    private static TSqlXmlShreddedAttributeComparison GetAttributeComparison(
        SqlFunctionExpr call,
        TSqlXmlNodesShred shred,
        TSqlPreProcessContext ctx)
    {
        if (call.Name is not TSqlQualifiedNameExpr name
            || !name.Right.GetName(NameFormat.Undefined)
                .Equals("exist", StringComparison.OrdinalIgnoreCase)
            || !TSqlXmlShredReferenceScanner.IsShreddedColumn(
                name.Left, shred.ColumnName, shred.CorrelationName)
            || !TSqlXmlContextAttributeComparisonPath.TryParseFromCall(call, out var comparisonPath))
            return TSqlXmlShreddedAttributeComparison.None;

        // Inside any CREATE FUNCTION ancestor, no attribute comparison is lowered.
        if (ctx.GetParents().HasOfType<SqlCreateFunction>(ctx))
            return TSqlXmlShreddedAttributeComparison.None;

        var variableName = comparisonPath.VariableName;
        if (variableName is null)
            return TSqlXmlShreddedAttributeComparison.Character;

        var valueType = ctx.SymbolResolver.GetSymbol<Miberia.AnsiSql.SymbolTable.Interfaces.ISqlTypeSymbol>(
            variableName)?.Type;
        if (valueType is null)
            return TSqlXmlShreddedAttributeComparison.None;
        if (IsSysname(valueType))
            return TSqlXmlShreddedAttributeComparison.Character;

        return valueType.Value switch
        {
            SqlType.Int or SqlType.Bigint
                => TSqlXmlShreddedAttributeComparison.Number,
            SqlType.NVarchar or SqlType.Varchar
                => TSqlXmlShreddedAttributeComparison.Character,
            _ => TSqlXmlShreddedAttributeComparison.None,
        };
    }

    private static bool IsSysname(Miberia.AnsiSql.SymbolTable.SqlSymbolType type)
    {
        // sysname resolves as a user-defined type, so it is matched by comparing symbol keys built
        // from both names rather than by SqlType.
        return type.Value == SqlType.UserDefined
            && TSqlSymbolKeyFactory.Instance.CreateKey(type.Name)
                .Equals(TSqlSymbolKeyFactory.Instance
                    .CreateKey(TSqlPredefinedTypes.Sysname.Name));
    }

    private static bool IsTypedContextItemRead(SqlFunctionExpr call)
    {
        // Requires a two-argument value() call whose path and type arguments are both literals.
        if (call.Name is not TSqlQualifiedNameExpr name
            || !name.Right.GetName(NameFormat.Undefined)
                .Equals("value", StringComparison.OrdinalIgnoreCase)
            || call.ArgumentList.Arguments.Count != 2)
            return false;
        var path = TSqlXmlFunctionHandler.TryGetLiteralArgument(call.ArgumentList.Arguments, 0);
        var type = TSqlXmlFunctionHandler.TryGetLiteralArgument(call.ArgumentList.Arguments, 1);
        if (path is null || type is null)
            return false;
        // The path must parse to the context item with no attribute name; an attribute path or an
        // unparsable path returns false.
        var parsed = TSqlXmlPathParser.Parse(path.Literal.Text);
        return parsed != null
            && parsed.IsContextItem
            && parsed.AttributeName == null;
    }

    // Declared integer types only: LOB text must not be cast to a list index.
    private static bool TryGetContextTextIntegerRead(SqlFunctionExpr call, out int textIndex)
    {
        // Reset first so that every false return leaves textIndex at 0.
        textIndex = 0;
        if (call.Name is not TSqlQualifiedNameExpr name
            || !name.Right.GetName(NameFormat.Undefined)
                .Equals("value", StringComparison.OrdinalIgnoreCase)
            || call.ArgumentList.Arguments.Count != 2)
            return false;
        var path = TSqlXmlFunctionHandler.TryGetLiteralArgument(
            call.ArgumentList.Arguments, 0);
        var type = TSqlXmlFunctionHandler.TryGetLiteralArgument(
            call.ArgumentList.Arguments, 1);
        // The type literal is trimmed of spaces and then quotes, so "'int'" becomes "int" and
        // matches, while "'bigint'" becomes "bigint" and fails; the path must also parse as a
        // context text node with index 0.
        return path is not null
            && type is not null
            && type.Literal.Text.Trim().Trim('\'').Trim()
                .Equals(IntegerDeclaredType, StringComparison.OrdinalIgnoreCase)
            && TSqlXmlPathParser.TryParseContextTextNode(path.Literal.Text, out textIndex)
            && textIndex == 0;
    }

    // Only T-SQL supplies a fixed-length LOB receiver: SnowFlake's untyped
    // VARCHAR is unbounded and VARCHAR does not implicitly cast to VARBINARY.
    private static TSqlLocalVariableDeclare? FindProcedureTextDeclaration(
        TSqlXmlNodesShred shred,
        TSqlPreProcessContext ctx)
    {
        // A variable receiver is needed, and the code must be migrating to Snowflake Scripting.
        if (shred.Variable is not { } variableName || !ctx.ShouldMigrateToSnowScript)
            return null;
        var parents = ctx.GetParents();
        // A user procedure or function.
        var routineBody = parents.FirstOfType<SqlRoutineBody>(ctx);
        if (routineBody is null)
            return null;
        // Only a CREATE PROCEDURE ancestor is searched, so a routine body inside a function yields
        // null here.
        var createRoutine = parents.FirstOfType<SqlCreateProcedure>(ctx);
        return createRoutine is null
            ? null
            : TSqlXmlShredReceiverDeclarationScanner.FindParameterTextDeclaration(
                routineBody,
                createRoutine.StatementParameters,
                variableName.Name.Text,
                out _);
    }

    private static bool CanCarryLeafInstanceFilter(TSqlSelectBody node, TSqlXmlNodesShred shred)
    {
        return shred.LeafInstanceFilter is null
            || node.WhereClause == null;
    }

    // The native XPath receiver limits emission to a depth-1 function: the
    // shredder table lives in the function body, and nothing else withdraws
    // a native method call whose receiver has left its scope.
    private static bool TryGetReceiverParameter(
        TSqlXmlNodesShred shred,
        Zenletia.Common.AST.ICompound shredNode,
        TSqlPreProcessContext ctx,
        out string parameterName)
    {
        parameterName = string.Empty;
        // With no variable receiver there is nothing to resolve, so the check succeeds with an
        // empty name.
        if (shred.Variable is not { } receiver) return true;
        var parents = ctx.GetParents();
        var function = parents.FirstOfType<SqlCreateFunction>(ctx);
        // Outside a collapsed function the receiver needs no parameter, so the check succeeds with
        // an empty name.
        if (function == null || !TSqlXmlNodesShredLocalReceiver.IsCollapsedFunction(function))
            return true;
        // False here makes Visit return without decorating anything further.
        return TSqlXmlNodesShredLocalReceiver.TryGetInitializingParameter(
            function, receiver, shredNode, parents, out parameterName);
    }

    private bool ReadsShreddedColumn(SqlFunctionExpr call, TSqlXmlNodesShred shred)
    {
        // Only qualified value() or query() calls can be readers; exist() is handled by
        // GetAttributeComparison.
        if (call.Name is not TSqlQualifiedNameExpr qualifiedName
            || (!qualifiedName.Right.GetName(NameFormat.Undefined)
                    .Equals("value", StringComparison.OrdinalIgnoreCase)
                && !qualifiedName.Right.GetName(NameFormat.Undefined)
                    .Equals("query", StringComparison.OrdinalIgnoreCase)))
            return false;
        return TSqlXmlShredReferenceScanner.IsShreddedColumn(
            qualifiedName.Left,
            shred.ColumnName,
            shred.CorrelationName);
    }

    /// <summary>
    /// The shred table element is appended to the claimed compounds, so the column references
    /// inside it are not counted as unclaimed.
    /// </summary>
    private bool HasUnclaimedReference(
        TSqlSelectBody node,
        SqlFromElement shredElement,
        TSqlXmlNodesShred shred,
        List<SqlFunctionExpr> readers) =>
        TSqlXmlShredReferenceScanner.HasUnclaimedReference(
            node,
            readers.Cast<ICompound>().Append(shredElement),
            shred.ColumnName,
            shred.CorrelationName);
}
