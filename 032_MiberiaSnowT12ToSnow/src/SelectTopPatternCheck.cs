using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Represents a check for validating SELECT TOP queries with specific patterns.
/// Used to determine if a SELECT query follows the supported TOP N PERCENT pattern
/// that can be transformed to SNOWFLAKE QUALIFY syntax.
/// </summary>
[Export(typeof(ISelectTopPatternCheck))]
public class SelectTopPatternCheck : ISelectTopPatternCheck
{
    /// <summary>
    /// Validates if a SELECT query matches the supported SELECT TOP N PERCENT pattern.
    /// </summary>
    /// <param name="select">The SQL SELECT statement to validate</param>
    /// <param name="collector">Output parameter containing validation details and extracted values</param>
    /// <returns>True if the query matches the supported pattern, false otherwise</returns>
    /// <remarks>
    /// A valid pattern requires:
    /// - An ORDER BY clause
    /// - A TOP n PERCENT specification
    /// </remarks>
    public bool ValidQuery(SqlSelect select,out SelectTopCollector collector)
    {
        // A fresh collector is always assigned so that callers receive a non-null result even when
        // validation fails.
        collector = new SelectTopCollector();

        // Without ORDER BY, taking the top N percent has no defined order, so the pattern is
        // rejected.
        if (select.SelectBody?.OrderByClause == null)
        {
            return false;
        }

        collector.OrderBy = select.SelectBody.OrderByClause;
        return AnalyzeSelect(select, collector);
    }

    private bool CheckTopPercentage(
        Sequence<ISqlSelectBodyStartOption> startOptions,
        SelectTopCollector collector)
    {
        var top = startOptions?.OfType<TdTopSetQuantifier>().FirstOrDefault();
        var withTies = startOptions?.OfType<SqlWithTies>().FirstOrDefault();

        // Only the PERCENT form is accepted; a plain TOP N is left to other handlers.
        if (top is not null && top.Percent.HasValue)
        {
            // The percentage must be a numeric literal because it is copied into the generated
            // arithmetic; expressions and parameters are rejected.
            if (top.Value is not TdTopSetValueLiteralExpr literalExpr)
            {
                return false;
            }

            if (literalExpr.Value is not SqlSignedNumericLiteral literal)
            {
                return false;
            }
            
            collector.Percentage = literal.Literal;
            // WITH TIES is recorded so the rewrite can use RANK in place of ROW_NUMBER.
            if (withTies is not null)
            {
                collector.HasTies = true;
            }
            return true;
        }

        return false;
    }

    /// <summary>
    /// Analyzes a SELECT statement to check for TOP N PERCENT patterns.
    /// </summary>
    /// <param name="select">The SELECT statement to analyze</param>
    /// <param name="collector">Collector object to store analysis results</param>
    /// <returns>True if the SELECT statement contains a valid TOP N PERCENT pattern</returns>
    public bool AnalyzeSelect(SqlSelect select, SelectTopCollector collector)
    {

        SqlSelectBody selectBody = select.SelectBody;
        // Only Teradata select bodies can carry a TdTopSetQuantifier, so every other body is
        // rejected.
        if (selectBody is TdSelectBody selectBodyTeradata)
        {
            return CheckSelectBody(selectBodyTeradata, collector);
        }
        else
        {
            return false;
        }
    }

    private bool CheckSelectBody(TdSelectBody body,SelectTopCollector collector)
    {
        Sequence<ISqlSelectBodyStartOption>? selectStart;
        Sequence<ISqlSelectBodyStartOption> selectStartNew;
        // Empty start options mean there is no TOP clause to inspect.
        if (body.StartOptions == null || body.StartOptions.Count == 0)
        {
            return false;
        }

        selectStart = body.StartOptions;
        if (selectStart != null)
        {
            selectStartNew = selectStart;
            return CheckTopPercentage(selectStartNew, collector);
        }

        return false;
    }
}
