/*
 * Rewrites a T-SQL INSERT ... VALUES statement that returns INSERTED columns through an OUTPUT
 * clause into two Snowflake statements: an INSERT ... SELECT of the same values, then a SELECT ...
 * INTO that reads the inserted columns back into bound variables. TryConvert parses the original
 * text and checks that the numeric result bindings and the marker-ordered parameter bindings line
 * up with the output columns and ? markers. It then picks one of two read-back forms. When a
 * VALUES item is bound to System::ExecutionInstanceGUID, the read-back filters on that column;
 * otherwise a single output column is read with MAX. Every ? marker becomes a :name reference
 * built from its binding's sanitized constant reference, and a failed check returns false with the
 * original statement as the only output.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.SSIS;

/// <summary>
/// Exported through MEF under its interface, with the SQL processor supplied by the importing
/// constructor.
/// </summary>
[Export(typeof(IInsertOutputToSelectConverter))]
public class InsertOutputToSelectConverter : IInsertOutputToSelectConverter
{
    /// <summary>
    /// Parses the original statement text; only TryParseInsertWithOutput uses it.
    /// </summary>
    private readonly IEtlSqlProcessor sqlProcessor;
    /// <summary>
    /// Shared emitters: Sql builds the statement nodes, and Sf.Stat wraps each finished statement
    /// for output.
    /// </summary>
    private static SqlEmit Sql => SqlEmit.Instance;
    private static SfEmit Sf => SfEmit.Instance;

    [ImportingConstructor]
    public InsertOutputToSelectConverter(IEtlSqlProcessor sqlProcessor)
    {
        this.sqlProcessor = sqlProcessor;
    }

    public bool TryConvert(
        string originalSql,
        ISqlStatement statement,
        IReadOnlyList<EtlResultBindingReference> resultBindings,
        IReadOnlyList<EtlParameterBindingReference> parameterBindings,
        out IEnumerable<ISqlStatement> convertedStatements
    )
    {
        // Set before any check so that every false return still hands back the original statement
        // unchanged.
        convertedStatements = [statement];
        if (!TryParseInsertWithOutput(originalSql, out var parseResult))
        {
            return false;
        }

        if (parseResult.OutputColumns.Count == 0)
        {
            return false;
        }

        // Result names act as output ordinals: only names that parse as integers are kept, sorted
        // numerically so that "10" follows "2". For example, names "1" and "0" give the order 0,
        // 1, and output column i is later written into the i-th binding.
        var orderedResultBindings = resultBindings
            .Where(b => int.TryParse(b.ResultName, out _))
            .OrderBy(b => int.Parse(b.ResultName, System.Globalization.CultureInfo.InvariantCulture))
            .ToList();
        // Every output column needs exactly one ordinal binding, so a non-numeric name that leaves
        // a column unbound causes rejection here.
        if (orderedResultBindings.Count != parseResult.OutputColumns.Count)
        {
            return false;
        }

        var orderedParameterBindings = SsisParameterMarkerResolver.ByMarkerPosition(parameterBindings);
        // Rejected when there are more ? markers than ordered bindings, when any ordered slot is
        // null, or when the resolver reports an ordinal without a matching marker.
        if (parseResult.MarkerCount > orderedParameterBindings.Count ||
            orderedParameterBindings.Any(binding => binding is null) ||
            SsisParameterMarkerResolver.HasOrdinalWithoutMarker(parameterBindings, parseResult.MarkerCount))
        {
            return false;
        }

        // From here on the bindings are in marker order, so the n-th ? in the statement maps to
        // index n.
        parameterBindings = orderedParameterBindings.OfType<EtlParameterBindingReference>().ToList();

        // Only a single-row VALUES list of markers and literals keeps each value on its own column.
        if (parseResult.SimpleValues == null)
        {
            return false;
        }

        // The key search pairs insert columns with a per-column binding list, so literal items
        // can't shift later markers onto the wrong column.
        var uniqueKey = FindUniqueKeyColumn(
            parseResult.InsertColumns,
            BindingsByColumn(parseResult.SimpleValues, parameterBindings)
        );
        if (uniqueKey == null)
        {
            // Case: No unique key. If 1 output -> use SELECT MAX
            if (parseResult.OutputColumns.Count != 1 ||
                orderedResultBindings.Count != 1 ||
                parseResult.SimpleValues == null)
            {
                return false;
            }

            // MAX reads the largest value in the whole table, which matches the new row only when
            // that row holds the column's largest value, as with an increasing identity.
            convertedStatements = BuildInsertAndMaxSelect(parseResult, orderedResultBindings[0], parameterBindings);
            return true;
        }

        // The keyed read-back selects every output column from the row whose key column equals the
        // same variable that was just inserted.
        convertedStatements = BuildInsertAndSelectStatements(
            parseResult,
            orderedResultBindings,
            parameterBindings,
            uniqueKey.Value
        );
        return true;
    }

    /// <summary>
    /// Collects the target table, the insert column list, the INSERTED output columns, the simple
    /// VALUES items and the ? marker count. Returns false for blank text, parse errors, a missing
    /// table, column list or output column, or any DELETED reference.
    /// </summary>
    private bool TryParseInsertWithOutput(string sql, out InsertOutputParseResult result)
    {
        result = default;
        if (string.IsNullOrWhiteSpace(sql))
        {
            return false;
        }

        // "embedded.sql" is only the source name handed to the parser.
        var source = sqlProcessor.ParseSqlQuery(sql, "embedded.sql");
        if (source == null || source.Errors.Count > 0)
        {
            return false;
        }

        string tableName = null;
        var insertColumns = new List<string>();
        var outputColumns = new List<string>();
        bool hasDeletedColumns = false;
        IReadOnlyList<SqlExpr> simpleValues = null;

        // The Spec callback runs for each INSERT statement the searcher visits and writes into the
        // locals above, so their values come from the traversal rather than from a return value.
        var searcher = new Searcher();
        searcher.Spec = Spec.New<SqlInsertStatement>(insertStmt =>
        {
            // Only T-SQL insert bodies are inspected; any other body leaves the locals unset,
            // which fails the checks after the search.
            if (insertStmt.Body is not TSqlInsertBodyStatement body)
            {
                return;
            }

            if (body.IntoBody is TSqlInsertIntoBodyStatement intoBodyStatement)
            {
                if (intoBodyStatement.InsertionTarget is SqlInsertionTargetName target)
                {
                    // Kept as simple qualified text such as dbo.Orders; ParseTableNameString
                    // splits it again when emitting.
                    tableName = target.InsertionTarget.GetName(NameFormat.SimpleQualified);
                }

                if (intoBodyStatement.ColumnList.HasValue)
                {
                    foreach (var col in intoBodyStatement.ColumnList.Value.Expr)
                    {
                        var name = NameManipulationUtils.GetExpressionName(col, NameFormat.SimpleQualified);
                        if (!string.IsNullOrEmpty(name))
                        {
                            // Brackets and double quotes are stripped so names re-emit without
                            // delimiters, e.g. [Id] becomes Id.
                            insertColumns.Add(name.Trim('[', ']', '"'));
                        }
                    }
                }

                // An OUTPUT clause may sit on the INTO body or on the insert body; both are
                // scanned and feed the same output list.
                if (intoBodyStatement.OutputClause.HasValue)
                {
                    foreach (var column in intoBodyStatement.OutputClause.Value.ColumnList)
                    {
                        hasDeletedColumns |= HasDeletedColumns(column, outputColumns);
                    }
                }

                // Only the VALUES form sets simpleValues; any other insert source leaves it null,
                // which TryConvert rejects.
                if (intoBodyStatement.InsertBody.HasValue &&
                    intoBodyStatement.InsertBody.Value is TSqlInsertIntoValues values)
                {
                    simpleValues = TryReadSimpleValues(values);
                }
            }

            if (body.OutputClause.HasValue)
            {
                foreach (var column in body.OutputClause.Value.ColumnList)
                {
                    hasDeletedColumns |= HasDeletedColumns(column, outputColumns);
                }
            }
        });

        searcher.Execute(source.Root);

        // A column list is required because the rebuilt INSERT and the key lookup pair columns
        // with VALUES items by position.
        if (string.IsNullOrEmpty(tableName) ||
            insertColumns.Count == 0 ||
            outputColumns.Count == 0 ||
            hasDeletedColumns)
        {
            return false;
        }

        // Markers are counted over the whole parsed root, so a ? anywhere in the statement counts,
        // not only those in VALUES.
        var markerPositions = SsisParameterMarkerResolver.MarkerPositionsByOffset(
            source.Root,
            source.GetLocatorToken()
        );

        result = new InsertOutputParseResult(
            tableName,
            insertColumns,
            outputColumns,
            simpleValues,
            markerPositions.Count
        );
        return true;
    }

    /// <summary>
    /// Returns the items of a single-row VALUES list when each item is a ? marker, a literal or an
    /// N literal, else null. For example, VALUES (?, 'a', N'b') yields three items, while VALUES
    /// (?, GETDATE()) or a two-row list yields null.
    /// </summary>
    private static IReadOnlyList<SqlExpr> TryReadSimpleValues(TSqlInsertIntoValues values)
    {
        if (values.RowList == null || values.RowList.Count != 1)
        {
            return null;
        }

        if (values.RowList.FirstOrDefault() is not SqlParenthesizedExpr parenthesized ||
            parenthesized.Expr == null ||
            parenthesized.Expr.Count == 0)
        {
            return null;
        }

        var parts = new List<SqlExpr>();
        foreach (var expr in parenthesized.Expr)
        {
            if (expr is SqlDynamicParameterSpecification ||
                expr is SqlLiteralExpr ||
                expr is SqlNLiteralExpr)
            {
                parts.Add(expr);
            }
            else
            {
                // Not a simple expression structure we can easily traverse
                return null;
            }
        }

        return parts;
    }

    /// <summary>
    /// Adds the column of an INSERTED.x item to outputColumns and returns true only for a DELETED.x
    /// item; items with any other name or no name are ignored. The prefix check ignores case, so
    /// inserted.[Id] adds Id.
    /// </summary>
    private static bool HasDeletedColumns(SqlExpr column, List<string> outputColumns)
    {
        bool hasDeletedColumns = false;
        var name = NameManipulationUtils.GetExpressionName(column, NameFormat.SimpleQualified);
        if (string.IsNullOrEmpty(name))
        {
            return false;
        }

        if (name.StartsWith("INSERTED.", StringComparison.OrdinalIgnoreCase))
        {
            var col = name.Substring("INSERTED.".Length).Trim('[', ']', '"');
            outputColumns.Add(col);
        }
        else if (name.StartsWith("DELETED.", StringComparison.OrdinalIgnoreCase))
        {
            hasDeletedColumns = true;
        }

        return hasDeletedColumns;
    }

    /// <summary>
    /// Returns the first insert column whose VALUES item is bound to System::ExecutionInstanceGUID,
    /// with the sanitized parameter name that the INSERT uses for it. Here parameterBindings is the
    /// per-column list from BindingsByColumn, so a null entry is a literal and is skipped. Example:
    /// columns (Id, RunId) with bindings [A, B], where B references the GUID, give (RunId,
    /// sanitized B).
    /// </summary>
    private static (string InsertColumn, string ParameterName)? FindUniqueKeyColumn(
        IReadOnlyList<string> insertColumns,
        IReadOnlyList<EtlParameterBindingReference> parameterBindings
    )
    {
        // System.ExecutionInstanceGUID is used as the unique identifier.
        for (int i = 0; i < insertColumns.Count && i < parameterBindings.Count; i++)
        {
            var variable = parameterBindings[i]?.ReferencedVariable;
            if (variable != null &&
                variable.Namespace.Equals("System", StringComparison.OrdinalIgnoreCase) &&
                variable.Name.Equals("ExecutionInstanceGUID", StringComparison.OrdinalIgnoreCase))
            {
                return (insertColumns[i], SsisNameUtilities.SanitizeName(variable.ConstantReference));
            }
        }

        return null;
    }

    /// <summary>
    /// Maps each VALUES item to the binding of its marker, or null when the item is a literal.
    /// </summary>
    private static IReadOnlyList<EtlParameterBindingReference> BindingsByColumn(
        IReadOnlyList<SqlExpr> simpleValues,
        IReadOnlyList<EtlParameterBindingReference> parameterBindings
    )
    {
        // markerIndex advances only on markers: VALUES (?, 'x', ?) with bindings [A, B] gives [A,
        // null, B]. A marker past the last binding also maps to null.
        var result = new List<EtlParameterBindingReference>();
        int markerIndex = 0;
        foreach (var expr in simpleValues)
        {
            result.Add(expr is SqlDynamicParameterSpecification && markerIndex < parameterBindings.Count
                ? parameterBindings[markerIndex++]
                : null);
        }

        return result;
    }

    /// <summary>
    /// Lazily yields the INSERT and then the keyed SELECT INTO; the order matters because the
    /// select reads the row the insert just wrote.
    /// </summary>
    private IEnumerable<ISqlStatement> BuildInsertAndSelectStatements(
        InsertOutputParseResult parseResult,
        IReadOnlyList<EtlResultBindingReference> indexBindings,
        IReadOnlyList<EtlParameterBindingReference> parameterBindings,
        (string InsertColumn, string ParameterName) uniqueKey
    )
    {
        yield return BuildInsertStatement(parseResult, parameterBindings, parseResult.SimpleValues);
        yield return BuildSelectIntoStatement(
            parseResult.TableName,
            parseResult.OutputColumns,
            indexBindings,
            uniqueKey
        );
    }

    /// <summary>
    /// Same two-step shape, with the MAX read-back bound to the single result binding.
    /// </summary>
    private IEnumerable<ISqlStatement> BuildInsertAndMaxSelect(
        InsertOutputParseResult parseResult,
        EtlResultBindingReference binding,
        IReadOnlyList<EtlParameterBindingReference> parameterBindings
    )
    {
        yield return BuildInsertStatement(parseResult, parameterBindings, parseResult.SimpleValues);
        yield return BuildSelectMaxIntoStatement(
            parseResult.TableName,
            parseResult.OutputColumns[0],
            binding
        );
    }

    /// <summary>
    /// Emits INSERT INTO table (cols) SELECT values, with a select list in place of VALUES. Markers
    /// become :name references in marker order, and literals are copied as parsed.
    /// </summary>
    private ISqlStatement BuildInsertStatement(
        InsertOutputParseResult parseResult,
        IReadOnlyList<EtlParameterBindingReference> parameterBindings,
        IReadOnlyList<SqlExpr> simpleValues
    )
    {
        var insertCols = parseResult.InsertColumns.Select(c => (SqlExpr)Sql.SingleNameExpr((SqlIdent)c)).ToArray();
        var insertColumnList = Sql.InsertColumnList(Sequence.Create<SqlExpr, SqlComma>(insertCols));

        var values = new List<SqlExpr>();
        if (simpleValues != null && simpleValues.Count == parseResult.InsertColumns.Count)
        {
            int markerIndex = 0;
            foreach (var expr in simpleValues)
            {
                if (expr is SqlDynamicParameterSpecification)
                {
                    values.Add(BindingOrNull(parameterBindings, markerIndex));
                    markerIndex++;
                }
                else
                {
                    values.Add(expr);
                }
            }
        }
        else
        {
            // Fallback when the item count differs from the column count: column i gets binding i,
            // and NULL past the last binding.
            for (int i = 0; i < parseResult.InsertColumns.Count; i++)
            {
                values.Add(BindingOrNull(parameterBindings, i));
            }
        }

        var insertTarget = Sql.InsertionTargetName(ParseTableNameString(parseResult.TableName));
        var selectBody = Sql.SelectBody(
            null,
            Sequence.Create<SqlExpr, SqlComma>(values.ToArray()),
            Sequence.Create<SqlSelectBodyClause>()
        );
        var selectStatement = Sql.Select(selectBody);
        var insertValues = Sql.InsertValuesSubQuery(selectStatement, insertColumnList);
        var insertIntoBody = Sql.InsertIntoBody(insertTarget, true, insertValues);

        // Convert InsertBodyStatement (Insert...Into) to InsertStatement
        var insertStatement = Sql.InsertStatement(Sql.InsertStartKeyword(), insertIntoBody);
        return Sf.Stat(insertStatement, true);
    }

    /// <summary>
    /// Out-of-range indexes emit NULL instead of throwing, so a column without a binding is
    /// inserted as NULL.
    /// </summary>
    private SqlExpr BindingOrNull(IReadOnlyList<EtlParameterBindingReference> parameterBindings, int index)
    {
        if (index < 0 || index >= parameterBindings.Count)
        {
            return Sql.SingleNameExpr("NULL");
        }

        var paramName = SsisNameUtilities.SanitizeName(parameterBindings[index].ReferencedVariable.ConstantReference);
        // The colon prefix gives the :name form used for every variable reference this converter
        // emits, e.g. a sanitized name P1 becomes :P1.
        return Sql.SingleNameExpr((SqlIdent)(":" + paramName));
    }

    /// <summary>
    /// Builds SELECT MAX(col) INTO :var FROM table for the single-output case.
    /// </summary>
    private ISqlStatement BuildSelectMaxIntoStatement(
        string tableNameStr,
        string outputColumn,
        EtlResultBindingReference binding
    )
    {
        var tableName = ParseTableNameString(tableNameStr);
        var functionExpr = Sql.FunctionExpr(
            Sql.SingleNameExpr((SqlIdent)"MAX"),
            Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(new SqlArgumentBase[]
            {
                Sql.Argument(Sql.SingleNameExpr((SqlIdent)outputColumn))
            }))
        );

        var intoClause = Sql.Into(Sequence.Create<SqlArgumentBase, SqlComma>(new SqlArgumentBase[]
        {
            Sql.Argument(Sql.SingleNameExpr((SqlIdent)(":" + SsisNameUtilities.SanitizeName(binding.ReferencedVariable.ConstantReference))))
        }));

        var fromClause = Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(new SqlFromElement[]
        {
            Sql.TableOrQueryFactor(tableName, null)
        }));

        var selectBody = Sql.SelectBody(
            null,
            Sequence.Create<SqlExpr, SqlComma>(new SqlExpr[] { functionExpr }),
            Sequence.Create(
                intoClause,
                (SqlSelectBodyClause)fromClause
            )
        );

        var selectStatement = Sql.Select(selectBody);
        return Sf.Stat(selectStatement, true);
    }

    /// <summary>
    /// Builds SELECT out1, out2 INTO :v1, :v2 FROM table WHERE key = :param LIMIT 1. The i-th
    /// output column lands in the i-th ordinal binding, so both lists must have equal length, which
    /// TryConvert checks.
    /// </summary>
    private ISqlStatement BuildSelectIntoStatement(
        string tableNameStr,
        IReadOnlyList<string> outputColumns,
        IReadOnlyList<EtlResultBindingReference> indexBindings,
        (string InsertColumn, string ParameterName) uniqueKey
    )
    {
        var tableName = ParseTableNameString(tableNameStr);
        var selectExprs = outputColumns.Select(col => (SqlExpr)Sql.SingleNameExpr((SqlIdent)col)).ToArray();

        var intoArguments = indexBindings.Select(b =>
        {
            var paramName = SsisNameUtilities.SanitizeName(b.ReferencedVariable.ConstantReference);
            return (SqlArgumentBase)Sql.Argument(Sql.SingleNameExpr((SqlIdent)(":" + paramName)));
        }).ToArray();

        var fromClause = Sql.FromClause(
            true,
            Sequence.Create<SqlFromElement, SqlComma>(new SqlFromElement[] { Sql.TableOrQueryFactor(tableName, null) })
        );
        var whereClause = Sql.WhereClause(
            Sql.Eql(Sql.SingleNameExpr((SqlIdent)uniqueKey.InsertColumn), Sql.SingleNameExpr((SqlIdent)(":" + uniqueKey.ParameterName)))
        );
        // LIMIT 1 keeps the INTO to one row even when several rows carry the same key value, such
        // as rows inserted in one execution.
        var limitClause = Sql.LimitClause(Sql.LiteralExpr((SqlLiteral)1));

        var intoClause = Sql.Into(Sequence.Create<SqlArgumentBase, SqlComma>(intoArguments));
        var selectBody = Sql.SelectBody(
            null,
            Sequence.Create<SqlExpr, SqlComma>(selectExprs),
            Sequence.Create(
                intoClause,
                fromClause,
                whereClause,
                (SqlSelectBodyClause)limitClause
            )
        );

        var selectStatement = Sql.Select(selectBody);
        return Sf.Stat(selectStatement, true);
    }

    /// <summary>
    /// Rebuilds a one- to three-part name after stripping delimiters and spaces from each part,
    /// e.g. [dbo].[Orders] becomes dbo.Orders. Any other part count, including four, emits the
    /// whole trimmed string as one identifier.
    /// </summary>
    private static SqlName ParseTableNameString(string tableNameStr)
    {
        var parts = SsisNameUtilities.SplitQualifiedName(tableNameStr)
            .Select(p => SsisNameUtilities.CleanIdentifierDelimiters(p).Trim(' '))
            .Where(p => !string.IsNullOrEmpty(p))
            .ToArray();

        return parts.Length switch
        {
            1 => Sql.SimpleName((SqlIdent)parts[0]),
            2 => Sql.DotName(Sql.SimpleName((SqlIdent)parts[0]), Sql.SimpleName((SqlIdent)parts[1])),
            3 => Sql.DotName(
                    Sql.DotName(Sql.SimpleName((SqlIdent)parts[0]), Sql.SimpleName((SqlIdent)parts[1])),
                    Sql.SimpleName((SqlIdent)parts[2])
                ),
            _ => Sql.SimpleName((SqlIdent)tableNameStr.Trim('[', ']', '"', ' ')),
        };
    }

    /// <summary>
    /// Holds the values gathered by TryParseInsertWithOutput; SimpleValues is null unless VALUES is
    /// a single row of markers and literals, and MarkerCount counts every ? marker in the
    /// statement.
    /// </summary>
    private readonly record struct InsertOutputParseResult(
        string TableName,
        IReadOnlyList<string> InsertColumns,
        IReadOnlyList<string> OutputColumns,
        IReadOnlyList<SqlExpr> SimpleValues,
        int MarkerCount)
    {
        public string TableName { get; init; } = TableName;
        public IReadOnlyList<string> InsertColumns { get; init; } = InsertColumns;
        public IReadOnlyList<string> OutputColumns { get; init; } = OutputColumns;
        public IReadOnlyList<SqlExpr> SimpleValues { get; init; } = SimpleValues;
        public int MarkerCount { get; init; } = MarkerCount;
    }
}
