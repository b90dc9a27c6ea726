/*
 * Wraps a DataStage BASIC expression parser and translator behind two Translate overloads, one for
 * raw text and one for an already parsed tree. Both build case-insensitive lookups from the
 * current columns (name to data type, with extra identifiers added as VARCHAR, and name to
 * column), pack them into a translation context, and return the SQL only on a successful outcome.
 * Exceptions raised while building the lookups, parsing or translating are caught and replaced by
 * the caller's onFailure result.
 */
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.Ds.DsBasicExpr.AST;
using Snowflake.Ds.DsBasicExpr.Parser;
using Snowflake.SnowConvert.EtlToDbt.DataStage.ExpressionProcessing;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Translator;

/// <summary>
/// Translates DataStage BASIC expressions into SQL expressions for dbt models. Any failure
/// is handed to the caller's failure callback.
/// </summary>
public sealed class DsxExpressionTranslation
{
    /// <summary>
    /// Used only by the text overload; the tree overload skips parsing.
    /// </summary>
    private readonly DsBasicExprParser parser;
    private readonly DsBasicExpressionToDbtSqlTranslator translator;

    /// <summary>
    /// Default wiring creates a fresh parser and translator; the second constructor lets callers
    /// supply their own.
    /// </summary>
    public DsxExpressionTranslation()
        : this(new DsBasicExprParser(), new DsBasicExpressionToDbtSqlTranslator())
    {
    }

    public DsxExpressionTranslation(DsBasicExprParser parser, DsBasicExpressionToDbtSqlTranslator translator)
    {
        this.parser = parser;
        this.translator = translator;
    }

    /// <summary>
    /// Parses and translates an expression given as text. A blank expression, a parse error
    /// or a failed translation returns <paramref name="onFailure"/> applied to the text.
    /// </summary>
    public SqlExpr Translate(string expression, IEnumerable<Column> currentColumns, Dictionary<string, string> idsToQualify, Column targetColumn, Func<SqlCompound, IssueName, object[], SqlCompound> addEwi, Func<string, SqlExpr> onFailure, Func<string, bool>? isJobParameterDeclared = null)
    {
        if (string.IsNullOrWhiteSpace(expression))
        {
            // Empty or whitespace text never reaches the parser; onFailure gets the original
            // string, which may be null.
            return onFailure(expression);
        }

        try
        {
            var identifierTypes = BuildIdentifierTypes(currentColumns, idsToQualify);
            var identifierColumns = BuildIdentifierColumns(currentColumns);
            var source = parser.ParseExpr(expression);
            // Both overloads pass the same three nulls and false flag; only this one supplies
            // targetColumn.
            var context = new DsxBasicExpressionTranslationContext(identifierTypes, addEwi, null, null, null, targetColumn, isJobParameterDeclared, false, identifierColumns);

            // Any outcome other than DsBasicTranslationSuccess counts as failure, with no
            // distinction between kinds.
            if (translator.TranslateOutcome(source, context) is DsBasicTranslationSuccess success)
            {
                return success.Expression;
            }

            return onFailure(expression);
        }
        catch (Exception)
        {
            // Catches every exception, including parse errors, so the caller sees only the
            // onFailure value.
            return onFailure(expression);
        }
    }

    /// <summary>
    /// Translates an already parsed expression tree. A failed translation returns
    /// <paramref name="onFailure"/> applied to <paramref name="failureText"/>.
    /// </summary>
    public SqlExpr Translate(DsBasicExprExpression expression, IEnumerable<Column> currentColumns, Dictionary<string, string> idsToQualify, Func<SqlCompound, IssueName, object[], SqlCompound> addEwi, Func<string, SqlExpr> onFailure, string failureText, Func<string, bool>? isJobParameterDeclared = null)
    {
        try
        {
            var identifierTypes = BuildIdentifierTypes(currentColumns, idsToQualify);
            var identifierColumns = BuildIdentifierColumns(currentColumns);
            var context = new DsxBasicExpressionTranslationContext(identifierTypes, addEwi, null, null, null, null, isJobParameterDeclared, false, identifierColumns);

            if (translator.TranslateOutcome(expression, context) is DsBasicTranslationSuccess success)
            {
                return success.Expression;
            }

            // No source text exists here, so the caller-provided failureText is handed to
            // onFailure instead.
            return onFailure(failureText);
        }
        catch (Exception)
        {
            return onFailure(failureText);
        }
    }

    /// <summary>
    /// Columns with null or empty names are skipped, a missing type defaults to VARCHAR, and a
    /// later column with the same name overwrites an earlier one. Keys of idsToQualify are added as
    /// VARCHAR only when no column already named them, and their values are ignored. Example:
    /// columns (Id, INT) and (name, no type) plus key ID give {Id: INT, name: VARCHAR}.
    /// </summary>
    private static Dictionary<string, string> BuildIdentifierTypes(IEnumerable<Column>? currentColumns, Dictionary<string, string>? idsToQualify)
    {
        var map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        if (currentColumns is not null)
        {
            foreach (var c in currentColumns)
            {
                if (string.IsNullOrEmpty(c.Name))
                {
                    continue;
                }

                var dt = c.DataType;
                if (string.IsNullOrEmpty(dt))
                {
                    dt = "VARCHAR";
                }

                map[c.Name] = dt;
            }
        }

        if (idsToQualify is not null)
        {
            foreach (var kv in idsToQualify)
            {
                if (!map.ContainsKey(kv.Key))
                {
                    map[kv.Key] = "VARCHAR";
                }
            }
        }

        return map;
    }

    /// <summary>
    /// Follows the same name filter and last-wins rule as BuildIdentifierTypes, but keeps the whole
    /// Column, looked up ignoring case.
    /// </summary>
    private static Dictionary<string, Column> BuildIdentifierColumns(IEnumerable<Column>? currentColumns)
    {
        var map = new Dictionary<string, Column>(StringComparer.OrdinalIgnoreCase);
        if (currentColumns is not null)
        {
            foreach (var column in currentColumns)
            {
                if (!string.IsNullOrEmpty(column.Name))
                {
                    map[column.Name] = column;
                }
            }
        }

        return map;
    }
}
