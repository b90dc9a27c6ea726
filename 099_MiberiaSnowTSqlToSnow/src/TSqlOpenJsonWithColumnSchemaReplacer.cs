/*
 * Rewrites a T-SQL OPENJSON call that has a WITH column list into a derived table for the target
 * dialect. IsApplicable selects the call, and NewNode collects the JSON and path arguments and the
 * alias. CreateSubquery then turns each WITH column into a cast of JSON_EXTRACT_PATH_TEXT over
 * VALUE. As it does so, BuildColumnExprFromInformation adds one Name/Path entry per column to a
 * shared schema list. That list becomes a PARSE_JSON literal, passed last to the
 * OPENJSON_WITH_SCHEMA_UDF invocation, which is selected from through TABLE(FLATTEN(INPUT =>
 * ...)).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Exported under the "TSql-&gt;Snow" key, so each matching table-valued function call is replaced
/// by the single table factor that NewNode returns.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class
    TSqlOpenJsonWithColumnSchemaReplacer : SingleReplaceAstDelegate<SqlTableValuedFunctionCall, SqlTableFactor,
    TSqlToSnowContext>
{
    /// <summary>
    /// Keys matching this identifier pattern can stay bare in a JSON_EXTRACT_PATH_TEXT path, and
    /// ToPathKey bracket-quotes all others.
    /// </summary>
    private static readonly Regex PlainPathKey = new("^[A-Za-z_][A-Za-z0-9_]*$", RegexOptions.Compiled | RegexOptions.CultureInvariant);
    private const string OpenJson = "OPENJSON";
    private const string OpenJsonWithSchema = "OPENJSON_WITH_SCHEMA_UDF";
    private const string ValueColumn = "VALUE";

    protected override bool IsApplicable(SqlTableValuedFunctionCall node, TSqlToSnowContext context)
    {
        // The name match ignores case, and a WITH clause is required, so a plain OPENJSON call is
        // not matched here.
        return node.Name.GetName().Equals(OpenJson, StringComparison.OrdinalIgnoreCase) &&
               node.GetOption<TSqlWithTableHintClause>() != null;
    }

    protected override SqlTableFactor NewNode(SqlTableValuedFunctionCall node, TSqlToSnowContext ctx)
    {
        var args = node.ArgumentList.Arguments;
        // When the call does not have exactly two arguments, an empty string literal is passed as
        // the path, so the UDF gets JSON, path and schema.
        var secondArgument = args.Count == 2 ? args[1] : Sql.Argument(Sql.LiteralExpr(string.Empty));
        var openJsonArgs = new List<SqlArgumentBase>() { args.First, secondArgument };

        var tableHintClause = node.GetOption<TSqlWithTableHintClause>();
        var aliasClause = node.GetOption<SqlAsCorrelationName>();
        // The original alias is moved onto the derived table so the outer query keeps referring to
        // it, and options stays null when there is no alias.
        var options = aliasClause is null ? null :new List<ISqlTableFactorOption>{aliasClause};

        return CreateSubquery(tableHintClause, openJsonArgs, options, ctx);
    }

    private SqlDerivedTableFactor CreateSubquery(TSqlWithTableHintClause? tableHintClause,
        List<SqlArgumentBase> openJsonArgs,
        List<ISqlTableFactorOption>? options,
        TSqlToSnowContext ctx)
    {
        var extractedColumns = new List<SqlExpr>();
        var schemas = new List<string>();

        // The null-forgiving operator relies on IsApplicable having required the WITH clause.
        var commaSeparatedHints = tableHintClause!.TableHints as TSqlCommaSeparatedTableHints;

        // Names are read from ctx.OriginalNode and matched to the current hints by position.
        var sourceColumnNames = GetSourceColumnNames(ctx);
        foreach (var (tableHint, index) in commaSeparatedHints!.TableHints.Select((tableHint, index) => (tableHint, index)))
        {
            // This yields null when the original list is shorter, and the path selector then falls
            // back to the current column name.
            var sourceColumnName = sourceColumnNames.ElementAtOrDefault(index);

            // A hint of any other type adds neither a column nor a schema entry.
            switch (tableHint)
            {
                case TSqlColumnDefinitionTableHint columnDefinitionTableHint:
                    extractedColumns.Add(BuildColumnExprFromInformation(
                        columnDefinitionTableHint.ColumnName.GetName(NameFormat.Original),
                        sourceColumnName,
                        columnDefinitionTableHint.DataType,
                        ref schemas));
                    continue;
                case TSqlColumnJsonPathHint columnHint:
                    {
                        extractedColumns.Add(BuildColumnExprFromInformation(
                            ((ISqlName)columnHint.ColumnName).GetName(NameFormat.Original),
                            sourceColumnName,
                            columnHint.ColumnType,
                            ref schemas,
                            (columnHint.Path.Value as SqlLiteralExpr)?.Literal.Text));
                        continue;
                    }
            }
        }

        // For example, two columns give [{"Name":"Id", "Path":"$.id"},{"Name":"Nm", "Path":"Nm"}],
        // which is handed to PARSE_JSON as a string literal.
        var schemaLiteral = "[" + string.Join(',', schemas) + "]";
        var parseJsonFunctionExpr = Sql.FunctionExpr(Sql.SingleNameExpr("PARSE_JSON"),
            Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(Sql.LiteralExpr(schemaLiteral)) }));
        openJsonArgs.Add(Sql.Argument(parseJsonFunctionExpr));

        // When UdfManager is null, udfInvocation is null and is passed that way as the INPUT
        // argument.
        var udfInvocation = ctx.UdfManager?.GetUdfInvocation(OpenJsonWithSchema, Sql.ArgumentList(openJsonArgs), ctx);
        var flattenArgs = new List<SqlArgumentBase> { Sql.NamedArgument(Sql.SimpleName("INPUT"), udfInvocation) };
        var flattenFunctionExpr =
            Sql.FunctionExpr(Sql.SingleNameExpr("FLATTEN"), Sql.ArgumentList(flattenArgs));
        var flattenFunctionCall = Sql.TableValuedFunctionCall(Sql.SimpleName("TABLE"), Sql.ArgumentList(new List<SqlArgumentBase>() { Sql.Argument(flattenFunctionExpr) }), null);

        var fromElements = Sql.FromClause(true,
            new List<SqlFromElement>()
            {
                flattenFunctionCall
            });

        var selectBodyClauses = new List<SqlSelectBodyClause>() { fromElements };

        var selectBody = Sql.Select(Sql.SelectBody(null, extractedColumns, selectBodyClauses));

        return (Sql.DerivedTableFactor(Sql.SubQuery(selectBody, true, true), options));
    }

    private static List<string> GetSourceColumnNames(TSqlToSnowContext ctx)
    {
        // When the original node is not a call with comma-separated WITH hints, the list is empty
        // and every positional lookup returns null.
        if (ctx.OriginalNode is not SqlTableValuedFunctionCall { } originalNode
            || originalNode.GetOption<TSqlWithTableHintClause>()?.TableHints is not TSqlCommaSeparatedTableHints
                {
                    TableHints: var openJsonHints
                })
        {
            return [];
        }

        var sourceColumnNames = new List<string>();
        foreach (var openJsonHint in openJsonHints)
        {
            // An unrecognised hint still adds a null, which keeps positions aligned with the loop
            // in CreateSubquery.
            var output = openJsonHint switch
            {
                TSqlColumnDefinitionTableHint co => co.ColumnName.GetName(NameFormat.Original),
                TSqlColumnJsonPathHint h when h.ColumnName is ISqlName name => name.GetName(NameFormat.Original),
                _ => null
            };
            // For example, [Order Id] and "Order Id" both become Order Id.
            sourceColumnNames.Add(output?.Trim('[', ']', '"'));
        }

        return sourceColumnNames;
    }

    private SqlExpr BuildColumnExprFromInformation(
        string columnName,
        string? sourceColumnName,
        SqlDataType columnType,
        ref List<string> schemas,
        string? path = "")
    {
        // An explicit JSON path wins, and otherwise the original column name is used, then the
        // current one.
        var jsonSelectorPath = path;
        if (string.IsNullOrEmpty(jsonSelectorPath))
        {
            jsonSelectorPath = sourceColumnName ?? columnName;
        }

        // The key read from VALUE is the column name and not the path, which only goes into the
        // schema.
        var functionExpr = Sql.FunctionExpr(Sql.SingleNameExpr("JSON_EXTRACT_PATH_TEXT"),
            Sql.ArgumentList(
                new List<SqlArgumentBase>()
                {
                    Sql.Argument(Sql.SingleNameExpr(ValueColumn)),
                    Sql.Argument(Sql.LiteralExpr(ToPathKey(columnName.Trim('"'))))
                }));

        var castedExpr = Sql.CastSpecification(Sql.CastOperand(functionExpr),
            Sql.CastTargetType(columnType));

        // Entries are appended in the same order as the select-list columns are built.
        AddColumnSchemaJson(columnName, jsonSelectorPath, ref schemas);

        return Sql.ExprAlias(castedExpr, Sql.AsClause(Sql.SimpleName(columnName), true));
    }

    /// <summary>
    /// For example, Order_Id stays as it is, while Order Id becomes ["Order Id"].
    /// </summary>
    private static string ToPathKey(string key) =>
        PlainPathKey.IsMatch(key) ? key : $"[\"{key}\"]";

    /// <summary>
    /// Single quotes of a SQL literal path are stripped first, then double quotes, so '$.id' is
    /// stored as $.id.
    /// </summary>
    private void AddColumnSchemaJson(string columnName, string path, ref List<string> columnSchema) =>
        columnSchema.Add($"{{\"Name\":\"{columnName.Trim('"')}\", \"Path\":\"{path.Trim('\'').Trim('"')}\"}}");

}
