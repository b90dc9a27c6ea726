using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Models.Enums;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;

// Classifies the SQL of an OLE DB command as UPDATE, DELETE or a stored procedure call, and
// extracts the target table, the SET columns and the columns compared with parameters in the WHERE clause.
// When the SQL does not parse, a leading "EXEC[UTE] <procedure>" is still recognized.
public class OleDbCommandSqlAnalyzer
{
    internal const string ParamPrefix = "__SC_OLEDB_PARAM_";
    internal const string ParamSuffix = "__";
    private readonly IEtlSqlProcessor sqlProcessor;

    public OleDbCommandSqlAnalyzer(IEtlSqlProcessor sqlProcessor)
    {
        this.sqlProcessor = sqlProcessor;
    }

    public OleDbCommandAnalysisResult Analyze(string sql)
    {
        if (string.IsNullOrWhiteSpace(sql))
        {
            return OleDbCommandAnalysisResult.Empty;
        }

        var processedSql = ReplaceParameterMarkers(sql);
        var parsed = sqlProcessor.ParseSqlQuery(processedSql, "oledb_command.sql");
        var result = AnalyzeParsed(parsed);

        if (result.CommandType != OleDbCommandType.Unknown)
        {
            return result;
        }

        // The parser rejects some procedure calls (for example "EXEC sp ? OUTPUT"), so the
        // procedure name is recognized from the original text instead.
        var fallback = new OleDbCommandAnalysisResultBuilder();
        // The original SQL is matched here rather than processedSql, so the procedure name is read
        // from text without the replaced markers.
        ApplyExecFallback(sql, fallback);
        if (fallback.CommandType == OleDbCommandType.Unknown)
        {
            // When neither the parse nor the fallback recognizes the command, the parsed result is
            // returned, which may still carry fields without a command type.
            return result;
        }

        return fallback.Build();
    }

    public static OleDbCommandAnalysisResult AnalyzeParsed(AstSource? parsed)
    {
        if (parsed is null)
        {
            return OleDbCommandAnalysisResult.Empty;
        }

        var result = new OleDbCommandAnalysisResultBuilder();

        new Searcher()
        {
            // Each matching node overwrites CommandType, so when several statements appear, the
            // last one visited wins; table, SET and WHERE lists from all of them accumulate in the
            // same builder.
            Spec = Spec.New((SqlDelete deleteNode) =>
                {
                    result.CommandType = OleDbCommandType.Delete;
                    ExtractDeleteInfo(deleteNode, result);
                })
                | Spec.New((SqlUpdateStatement updateNode) =>
                {
                    result.CommandType = OleDbCommandType.Update;
                    ExtractUpdateInfo(updateNode, result);
                })
                // "EXEC[UTE] <proc>" sends a stored procedure name as the SQL command. Anything
                // that is not a direct procedure call (a variable or "EXEC sp_executesql ...")
                // is ignored.
                | Spec.New((TSqlExecuteBody executeBody) =>
                {
                    var procedureName = TryGetProcedureName(executeBody);
                    if (procedureName is null)
                    {
                        return;
                    }

                    result.CommandType = OleDbCommandType.Execute;
                    result.ProcedureName = procedureName;
                })
        }.Execute(parsed.Root);

        return result.Build();
    }

    public static Dictionary<int, string> MapParametersToColumns(
        string sql,
        IReadOnlyList<string> inputColumnNames)
    {
        var mapping = new Dictionary<int, string>();
        if (string.IsNullOrWhiteSpace(sql) || inputColumnNames.Count == 0)
        {
            return mapping;
        }

        // The pipeline inputs are mapped to the query parameters by position (in order).
        var position = 0;
        foreach (var columnName in inputColumnNames)
        {
            mapping[position] = columnName;
            position++;
        }

        return mapping;
    }

    // Replaces each anonymous "?" marker with an indexed parameter (__SC_OLEDB_PARAM_N__) so the
    // SQL parses and every marker can be traced back to its position.
    internal static string ReplaceParameterMarkers(string sql)
    {
        // Markers are numbered from 0 in text order, so "UPDATE T SET A = ? WHERE B = ?" becomes
        // "... A = __SC_OLEDB_PARAM_0__ WHERE B = __SC_OLEDB_PARAM_1__". Every '?' is replaced,
        // including one inside a string literal or comment, which shifts the numbering of later
        // markers.
        var paramIndex = 0;
        // The extra 50 characters only presize the buffer; each replaced marker adds 18 or more
        // characters, so a longer result simply grows the builder.
        var builder = new StringBuilder(sql.Length + 50);

        foreach (var character in sql)
        {
            if (character == '?')
            {
                builder.Append(ParamPrefix);
                builder.Append(paramIndex++);
                builder.Append(ParamSuffix);
            }
            else
            {
                builder.Append(character);
            }
        }

        return builder.ToString();
    }

    private static void ExtractDeleteInfo(SqlDelete deleteNode, OleDbCommandAnalysisResultBuilder result)
    {
        if (deleteNode.GetTableName() is SqlName tableName)
        {
            ExtractTableAndSchema(tableName, result);
        }

        if (deleteNode.Where is { HasValue: true, Value.Condition: { } condition })
        {
            ExtractWhereColumns(condition, result);
        }
    }

    private static void ExtractUpdateInfo(SqlUpdateStatement updateNode, OleDbCommandAnalysisResultBuilder result)
    {
        if (updateNode.TargetTable.First is SqlUpdateTargetName target)
        {
            var updatedTable = UpdatedTable(updateNode);
            ExtractTableAndSchema(updatedTable ?? target.NameTarget, result);
            // TargetName is set twice: ExtractTableAndSchema stores the resolved target (or the
            // written one when nothing resolves), then this line replaces it with the table resolved
            // through a FROM alias, or null when the resolved source has no name.
            result.TargetName = updatedTable?.GetName();
        }

        foreach (var element in GetSetAssignments(updateNode))
        {
            var (columnName, valueExpression, columnAssignment) = element;
            result.SetAssignments.Add((columnName, valueExpression, columnAssignment));
            result.SetColumns.Add(columnName);

            // A SET value that is exactly one replaced marker is a plain parameter; any other
            // right-hand side (a literal, a column or a computation) marks the column as
            // expression-set.
            if (valueExpression is not null && !TryGetParameterIndex(valueExpression, out _))
            {
                result.ExpressionSetColumns.Add(columnName);
            }
        }

        if (updateNode.UpdateOptions.FirstOrDefault(x => x is SqlUpdateWhereOption)
                is SqlUpdateWhereOption { WhereClause.Condition: { } condition })
        {
            ExtractWhereColumns(condition, result);
        }
    }

    // 'UPDATE <alias|table> SET ... FROM <table> <alias> WHERE ...' — when there is a FROM clause and
    // the target is an unqualified name, T-SQL resolves that name through the FROM clause.
    internal static SqlName? UpdatedTable(SqlUpdateStatement updateNode)
    {
        if (updateNode.TargetTable.First is not SqlUpdateTargetName target)
        {
            return null;
        }

        if (updateNode.UpdateOptions.FirstOrDefault(option => option is SqlUpdateFromOption)
                is not SqlUpdateFromOption { FromClause.Tables: { } fromTables })
        {
            return target.NameTarget;
        }

        // Only a one-part name can be an alias; "dbo.T" is taken as the table itself even when a
        // FROM clause exists.
        var nameParts = NameParts(target.NameTarget);
        if (nameParts.Length != 1)
        {
            return target.NameTarget;
        }

        foreach (var element in fromTables)
        {
            // The first FROM element with a matching correlation name wins; later elements are not
            // examined.
            if (TryFindAliasedSource(element, nameParts[0], out var resolved))
            {
                return resolved;
            }
        }

        // The target refers to itself (no alias), or the FROM clause could not be resolved.
        return target.NameTarget;
    }

    internal static IReadOnlyList<(string Column, SqlExpr? Value, ISqlColumnAssignment? Assignment)> GetSetAssignments(
        SqlUpdateStatement updateNode)
    {
        var result = new List<(string Column, SqlExpr? Value, ISqlColumnAssignment? Assignment)>();

        foreach (var element in updateNode.SetClause.SetClauseList)
        {
            string? columnName = null;
            SqlExpr? valueExpression = null;
            ISqlColumnAssignment? assignment = null;

            switch (element)
            {
                // "C = value" (which includes "T.C = value", the multi-table UPDATE form).
                case TSqlUpdateSetExprElement { Name: { } name } assignmentElement:
                    columnName = CleanIdentifier(name.GetName() ?? string.Empty);
                    if (assignmentElement.AssignmentOperator.Kind == Miberia.Transact.Sql.Ast.Operator.Assignment)
                    {
                        valueExpression = assignmentElement.Expr;
                    }
                    else
                    {
                        // Compound assignments such as "C += value" cannot be captured as a query
                        // parameter right-hand side.
                        assignment = assignmentElement;
                    }

                    break;

                // The "row value expression" form: "row_value_expr = value".
                case SqlUpdateSetExprElement { Expr: SqlEql { Left: { } left, Right: { } right } }:
                    columnName = GetCleanColumnName(left);
                    valueExpression = right;
                    break;
            }

            if (!string.IsNullOrEmpty(columnName))
            {
                result.Add((columnName, valueExpression, assignment));
            }
        }

        return result;
    }

    internal static bool TryGetParameterIndex(SqlExpr expr, out int index)
    {
        index = -1;

        if (expr is not SqlExprName)
        {
            return false;
        }

        return TryParseParameterIndex(GetExpressionName(expr), out index);
    }

    internal static bool TryParseParameterIndex(string? name, out int index)
    {
        index = -1;

        if (name is null)
        {
            return false;
        }

        var cleanName = CleanIdentifier(name);

        // A name of exactly "__SC_OLEDB_PARAM___" has no digits between prefix and suffix, so the
        // length check rejects it before the substring is taken.
        if (cleanName.Length <= ParamPrefix.Length + ParamSuffix.Length
            || !cleanName.StartsWith(ParamPrefix, StringComparison.OrdinalIgnoreCase)
            || !cleanName.EndsWith(ParamSuffix, StringComparison.Ordinal))
        {
            return false;
        }

        // NumberStyles.None accepts digits only, so a sign, spaces or a decimal point in the index
        // fail the parse and the method returns false with index set to 0.
        return int.TryParse(
            cleanName.Substring(ParamPrefix.Length, cleanName.Length - ParamPrefix.Length - ParamSuffix.Length),
            NumberStyles.None,
            CultureInfo.InvariantCulture,
            out index);
    }

    private static void ExtractTableAndSchema(SqlName name, OleDbCommandAnalysisResultBuilder result)
    {
        var parts = NameParts(name);
        if (parts.Length == 0)
        {
            return;
        }

        result.TargetName = name.GetName();
        // For "[db].[dbo].[T]" the parts are db, dbo and T, so the table is T and the schema is
        // dbo; the database part is ignored.
        result.TableName = parts[^1];

        if (parts.Length > 1)
        {
            result.SchemaName = parts[^2];
        }
    }

    // Searches the FROM clause for the row source whose correlation name matches 'UPDATE <alias>'.
    private static bool TryFindAliasedSource(SqlFromElement element, string alias, out SqlName? table)
    {
        table = null;

        switch (element)
        {
            // A joined element ("UPDATE ... FROM T1 AS a JOIN T2 b ..."): both sides are searched.
            case SqlJoinedTable joined:
                if (TryFindAliasedSource(joined.TableReference, alias, out table))
                {
                    return true;
                }

                return joined.Join.TableReference2.HasValue
                       && TryFindAliasedSource(joined.Join.TableReference2.Value, alias, out table);

            case SqlParenthesizedJoinedTable { Element: { } inner }:
                return TryFindAliasedSource(inner, alias, out table);

            case SqlTableFactor factor:
                // "UPDATE X ... FROM T AS X" ('UPDATE X' refers to the table T)
                var correlation = factor.GetOption<SqlAsCorrelationName>();
                var correlationName = correlation?.CorrelationName.Value;

                var isImpliciUseOfaliase = correlationName is not null;
                if (isImpliciUseOfaliase)
                {
                    var nameMatchedEntry = string.Equals(
                        CleanIdentifier(correlationName!.GetName() ?? string.Empty),
                        alias,
                        StringComparison.OrdinalIgnoreCase);
                    if (nameMatchedEntry)
                    {
                        // A matching alias on a factor that is not a table-or-query factor yields
                        // true with a null table, which makes UpdatedTable return null.
                        table = (factor as SqlTableOrQueryFactor)?.TableOrQuery;
                        return true;
                    }
                }

                break;
        }

        return false;
    }

    internal static string? JoinSchemaTable(string? schema, string? table)
    {
        if (string.IsNullOrWhiteSpace(table))
        {
            return null;
        }

        return string.IsNullOrWhiteSpace(schema) ? table : $"{schema}.{table}";
    }

    // Splits a (possibly quoted) name such as [dbo].[Table] or "ORDER" into its identifier parts.
    internal static string[] NameParts(ISqlName name)
    {
        var text = name.GetName();
        if (string.IsNullOrEmpty(text))
        {
            return Array.Empty<string>();
        }

        return SsisNameUtilities.SplitQualifiedName(text)
            .Select(part => CleanIdentifier(part))
            .Where(part => !string.IsNullOrEmpty(part))
            .ToArray();
    }

    private static void ExtractWhereColumns(SqlExpr condition, OleDbCommandAnalysisResultBuilder result)
    {
        new Searcher()
        {
            Spec = Spec.New((SqlEql eql) =>
                {
                    var leftName = GetExpressionName(eql.Left);
                    var rightName = GetExpressionName(eql.Right);

                    // Accept both directions: "column = ?" and "? = column".
                    if (rightName is not null && rightName.StartsWith(ParamPrefix, StringComparison.Ordinal))
                    {
                        var columnName = leftName is not null ? CleanIdentifier(leftName) : null;
                        // Duplicate filter columns are dropped case-insensitively, keeping the
                        // first spelling, so "Id = ? AND ID = ?" yields one entry.
                        if (!string.IsNullOrEmpty(columnName) && !result.WhereColumns.Contains(columnName, StringComparer.OrdinalIgnoreCase))
                        {
                            result.WhereColumns.Add(columnName!);
                        }
                    }
                    else if (leftName is not null && leftName.StartsWith(ParamPrefix, StringComparison.Ordinal))
                    {
                        var columnName = rightName is not null ? CleanIdentifier(rightName) : null;
                        if (!string.IsNullOrEmpty(columnName) && !result.WhereColumns.Contains(columnName, StringComparer.OrdinalIgnoreCase))
                        {
                            result.WhereColumns.Add(columnName!);
                        }
                    }
                })
                | Spec.New((SqlOr _) =>
                {
                    result.WhereHasOr = true;
                })
        }.Execute(condition);
    }

    // The textual form of a name expression (plain, bracketed or quoted), or null.
    private static string? GetExpressionName(SqlExpr expr)
        => NameManipulationUtils.GetExpressionName(expr)?.Trim();

    private static string? GetCleanColumnName(SqlExpr expr)
    {
        var name = GetExpressionName(expr);
        return name is null ? null : CleanIdentifier(name);
    }

    internal static string CleanIdentifier(string identifier)
    {
        // The outer Trim removes whitespace first so bracket and quote characters at the ends are
        // reached; inner characters such as the dot in "[a].[b]" stay.
        return identifier.Trim().Trim('[', ']', '"', '`', ' ');
    }

    // Returns the stored procedure named by the "EXEC[UTE] <proc>" form, or null when the body is
    // not a direct procedure invocation.
    private static string? TryGetProcedureName(TSqlExecuteBody executeBody)
    {
        // "EXEC sp_executesql @stmt, ..." runs whatever SQL is passed as its first argument, so it
        // is left unclassified.
        if (executeBody is TSqlExecuteSpExecSqlBody)
        {
            return null;
        }

        return NormalizeProcedureName(executeBody.ModuleName.Name.GetName());
    }

    private static void ApplyExecFallback(string? sql, OleDbCommandAnalysisResultBuilder result)
    {
        var match = ExecProcedureRegex.Match(sql!);
        if (!match.Success)
        {
            return;
        }

        var procedureName = NormalizeProcedureName(match.Groups["proc"].Value);
        if (procedureName is null)
        {
            return;
        }

        result.CommandType = OleDbCommandType.Execute;
        result.ProcedureName = procedureName;
    }

    // Rejects names that are not a real stored procedure call (variables and sp_executesql) and
    // removes brackets, quotes and stray spaces around the '.' separators; a part with a space
    // inside is double-quoted, so the CALL names it as a valid Snowflake identifier.
    private static string? NormalizeProcedureName(string? name)
    {
        // A name starting with '@' is a variable holding the procedure name, which cannot be
        // resolved from the text.
        if (string.IsNullOrWhiteSpace(name) || name!.TrimStart().StartsWith('@'))
        {
            return null;
        }

        var cleanName = string.Join(
            ".",
            CleanIdentifier(name)
                .Split('.')
                .Select(part => CleanIdentifier(part))
                .Select(part => part.Contains(' ') ? $"\"{part}\"" : part));

        if (cleanName.Length == 0)
        {
            return null;
        }

        // "EXEC sp_executesql ..." runs dynamic SQL rather than a stored procedure.
        var nameParts = cleanName.Split('.');
        // Split always returns at least one element, so the last part exists even for a name
        // without dots.
        string? lastPart = nameParts[nameParts.Length - 1];
        if (lastPart.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }

        return cleanName;
    }

    // "EXEC[UTE] proc args..." with an optionally schema-qualified procedure name. Variables
    // ("EXEC @x ...") and "EXEC(...)" are not matched.
    private static readonly Regex ExecProcedureRegex = new(
        @"^\s*(?:EXEC|EXECUTE)\s+(?!@|\()(?<proc>(?:\[[^\]]+\]|\w+)(?:\s*\.\s*(?:\[[^\]]+\]|\w+))?)",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);

    private class OleDbCommandAnalysisResultBuilder
    {
        public OleDbCommandType CommandType { get; set; } = OleDbCommandType.Unknown;
        public string? TableName { get; set; }
        public string? SchemaName { get; set; }
        public string? TargetName { get; set; }
        public List<string> WhereColumns { get; } = new();
        public List<string> SetColumns { get; } = new();
        public List<string> ExpressionSetColumns { get; } = new();
        public List<(string Column, SqlExpr? Value, ISqlColumnAssignment? Assignment)> SetAssignments { get; } = new();
        public bool WhereHasOr { get; set; }
        public string? ProcedureName { get; set; }

        public OleDbCommandAnalysisResult Build()
        {
            return new OleDbCommandAnalysisResult(
                CommandType,
                TableName,
                SchemaName,
                WhereColumns,
                SetColumns,
                ExpressionSetColumns,
                ProcedureName)
            {
                WhereHasOr = WhereHasOr,
                TargetName = TargetName,
                SetAssignments = SetAssignments
            };
        }
    }
}
