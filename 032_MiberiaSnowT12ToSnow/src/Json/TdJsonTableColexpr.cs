/*
 * Turns a JSON_TABLE COLEXPR argument, a JSON string listing the columns, into a list of Snowflake
 * select expressions. Each entry is handled on its own. An entry with "ordinal" becomes a
 * ROW_NUMBER window over rowexpr.seq, combined with the literal 1. An entry with "jsonpath" and
 * "type" becomes a cast of a semi-structured field access. Any other entry queues an issue. Queued
 * issues are attached to the next column node that is built and then cleared, and the out list
 * hands the caller whatever is still pending.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.T12ToSnow.JsonTable;
using Miberia.Snow.Constants;

namespace Miberia.Snow.T12ToSnow.Json;

[Export]
internal class TdJsonTableColexpr
{
    private static SfEmit Sf => SfEmit.Instance;
    private static TdEmit Td => TdEmit.Instance;
    private static SqlEmit Sql => SqlEmit.Instance;
    /// <summary>
    /// Builds a new rowexpr.value expression each time it is read.
    /// </summary>
    private static SqlExprName FromRootColumnName => Sql.QualifiedNameExpr(Sql.SingleNameExpr(ROWEXPR), Sql.SingleNameExpr(VALUE));
    private const string VALUE = "value";
    private const string SEQUENCE = "seq";
    private const string ROWEXPR = "rowexpr";
    private const string ROWNUMBER = "ROW_NUMBER";
    private readonly IEwiProcessor ewiProcessor;

    [ImportingConstructor]
    public TdJsonTableColexpr(IEwiProcessor ewiProcessor)
    {
        this.ewiProcessor = ewiProcessor;
    }

    /// <summary>
    /// If the argument cannot be deserialized, an empty list and one issue carrying the argument
    /// text are returned. Otherwise the list has one entry per column entry, and an entry is null
    /// when its type or path was rejected.
    /// </summary>
    public List<SqlExpr> TransformColexprArgumentoToExpressionList(SqlExpr jsonColumn, string colexprArgument, T12ToSnowReplacerContext ctx, out List<Tuple<IssueName, string>> ewisToApply)
    {
        var columnsExpressionList = new List<SqlExpr>();
        var deserializedColexpr = TdToSnowTransformationUtilities.DeserializeJsonString(colexprArgument);
        ewisToApply = [];

        if (deserializedColexpr == null)
        {
            // Collapses all whitespace runs into single spaces, so the issue message stays on one
            // line.
            colexprArgument = Regex.Replace(colexprArgument, @"\s+", " ");
            ewisToApply.Add(new Tuple<IssueName, string>(IssueName.JsonTableUnsupportedColumns_165, colexprArgument));
            return columnsExpressionList;
        }

        foreach (var columnExpression in deserializedColexpr)
        {
            var snowNode = ProcessColumnExpression(jsonColumn, columnExpression, ctx, ewisToApply);
            columnsExpressionList.Add(snowNode);
        }

        return columnsExpressionList;
    }

    private SqlExpr? ProcessColumnExpression(SqlExpr jsonColumn, Dictionary<string, string> columnExpression, T12ToSnowReplacerContext ctx, List<Tuple<IssueName, string>> ewis)
    {
        SqlExpr? snowNode = null;

        // "ordinal" is checked first, so an entry that also has "jsonpath" still becomes the
        // ordinal column.
        if (columnExpression.ContainsKey("ordinal"))
        {
            snowNode = CreateOrdinalColumn();
        }
        else if (columnExpression.ContainsKey("jsonpath") &&
            columnExpression.ContainsKey("type"))
        {
            var columnPath = columnExpression["jsonpath"];
            var nodeType = ColexprTypeParser.Parse(columnExpression["type"]);

            snowNode = ProcessColumnPath(jsonColumn, columnPath, columnExpression.ContainsKey("fromRoot"), nodeType, ctx);
            if (snowNode == null)
            {
                // A rejected type or path returns null before any decoration, so pending issues
                // wait for a later column.
                return snowNode;
            }
            AddEwiDecorations(snowNode, ctx, ewis);
        }
        else
        {
            // The whole entry is serialized into the issue message, so the output shows which
            // column was dropped.
            ewis.Add(new Tuple<IssueName, string>(IssueName.JsonTableUnsupportedColumns_165, TdToSnowTransformationUtilities.SerializeDictionary(columnExpression)));
        }

        return snowNode;
    }

    private SqlExpr? ProcessColumnPath(SqlExpr jsonColumn, string columnPath, bool fromRoot, SqlDataType nodeType, T12ToSnowReplacerContext ctx)
    {
        if (nodeType == null)
        {
            // ColexprTypeParser returns null for a type text it cannot parse, and the column is
            // then skipped.
            return null;
        }
        nodeType = TdToSnowTransformationUtilities.ConvertDataType(nodeType, ctx);

        // With "fromRoot" present, the path is read from the JSON column itself; without it, from
        // rowexpr.value.
        var nodePath = fromRoot ? jsonColumn : FromRootColumnName;
        var columnExpression = CreateRowexprColumn(columnPath, nodeType, nodePath);

        return columnExpression;
    }

    private SqlExpr? CreateRowexprColumn(string jsonPath, SqlDataType columnType, SqlExpr nodePath)
    {
        // Paths that JsonTableFunctionUtils.ValidateJsonPath rejects yield no column.
        if(!JsonTableFunctionUtils.ValidateJsonPath(jsonPath, false))
        {
            return null;
        }
        // Drops the first two characters, then any trailing '[', '*', ']' or space characters.
        // "$.items[*]" becomes items, and "$.name" becomes name.
        jsonPath = jsonPath.Remove(0, 2).TrimEnd("[*] ".ToCharArray());

        var dot = Sf.SemiStructuredAccessExpression(nodePath, Sql.SimpleName(Sql.Ident(jsonPath)));

        // The field access is cast to the converted column type.
        var objectField = Sql.ExplicitCast(dot, columnType);
        return objectField;
    }

    private SqlExpr CreateOrdinalColumn()
    {
        var functionExpr = Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident(ROWNUMBER)), null!);

        var ordinalExpression = Sql.QualifiedNameExpr(Sql.SingleNameExpr(ROWEXPR), Sql.SingleNameExpr(SEQUENCE));

        var orderBy = Td.WindowOrderBy(new List<SqlOrderByValue> { Sql.OrderDirection(ordinalExpression, null!, null!) });

        // The window both partitions and orders by rowexpr.seq.
        var windowSpecification = Sql.WindowSpecification(null!, Sql.WindowPartitionClause(partitionReference: new Sequence<SqlExpr, SqlComma>(new List<SqlExpr> { ordinalExpression })), orderByClause: orderBy);

        SqlExpr windowFunction = Td.WindowUDF(functionExpr, Sql.WindowNameOrSpecification(windowSpecification));

        var minusOne = Sql.SignedNumericLiteral(1);

        return Sql.Minus(windowFunction, minusOne);
    }

    private void AddEwiDecorations(SqlExpr node, T12ToSnowReplacerContext ctx, List<Tuple<IssueName, string>> ewis)
    {
        // Every issue queued so far, including ones from earlier unsupported entries, is attached
        // as a leading comment on this node. The list is then cleared so no issue is attached
        // twice.
        foreach (var (ewi, message) in ewis)
        {
            ewiProcessor.AddEwiDecoration(node, ctx, ewi, CommentPos.Leading, message);
        }
        ewis.Clear();
    }
}
