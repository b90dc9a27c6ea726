/*
 * Builds Snowflake SQL syntax-tree pieces that element translators share: table and CTE
 * references, simple SELECTs, CTE wrappers, column lists and marker comments. Each helper builds
 * nodes through the singleton SqlEmit factory exposed as Sql. Table names go through
 * ParseTableName, and column names through EtlNameUtilities.SanitizeIdentifier.
 * DataConvertToSnowflakeTranslator uses them in order: it references the upstream CTE, builds
 * column expressions, wraps them with CreateSimpleSelect, then names the result with CreateCte.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;

public abstract class BaseSnowflakeElementTranslator
{
    /// <summary>
    /// CreateInlineComment puts this marker into each generated comment.
    /// </summary>
    public const string SnowflakeScriptIdentifier = "[SNOWCONVERT-SF-SCRIPT-POC]";
    public abstract string TypeNameToApplyTo { get; }

    protected static SqlEmit Sql
    {
        get { return SqlEmit.Instance; }
    }

    protected static SfEmit Sf
    {
        get { return SfEmit.Instance; }
    }

    protected static SqlTableFactor CreateTableReference(string tableName, string alias = null)
    {
        // When an alias is given, it becomes an AS correlation name. A null alias produces a bare
        // table reference.
        var options = alias != null
            ? new ISqlTableFactorOption[] { Sql.AsCorrelationName(true, Sql.SimpleName(alias)) }
            : Array.Empty<ISqlTableFactorOption>();

        var qualifiedName = CreateQualifiedTableName(tableName);
        return Sql.TableOrQueryFactor(qualifiedName, options);
    }

    protected static SqlName CreateQualifiedTableName(string tableName)
    {
        // A null schema means the input had no dot-separated qualifier.
        var (schema, table) = ParseTableName(tableName);

        if (schema != null)
        {
            return Sql.DotName(Sql.SimpleName(schema), Sql.SimpleName(table));
        }
        return Sql.SimpleName(table);
    }

    /// <summary>
    /// tableName must not be null, because Replace is called on it directly.
    /// </summary>
    private static (string schema, string table) ParseTableName(string tableName)
    {
        // SSIS uses [Database].[Schema].[Table] or [Schema].[Table] or just [Table]
        // Remove brackets and database reference
        string normalized = tableName.Replace("[", "").Replace("]", "").Replace("\"", "");

        // RemoveEmptyEntries drops empty segments. For example, "[Db].[dbo].[Orders]" becomes
        // "Db.dbo.Orders", which splits into three parts.
        var parts = normalized.Split('.', StringSplitOptions.RemoveEmptyEntries);

        // Only the last two parts are kept, so in the example above "dbo" is the schema, "Orders"
        // is the table and "Db" is discarded.
        if (parts.Length >= 2)
        {
            // Has schema - skip database if present
            string schema = EtlNameUtilities.SanitizeIdentifier(parts[parts.Length - 2]);
            string table = EtlNameUtilities.SanitizeIdentifier(parts[parts.Length - 1]);
            return (schema, table);
        }
        else
        {
            // The whole normalized string is sanitized here, not the single split part.
            return (null, EtlNameUtilities.SanitizeIdentifier(normalized));
        }
    }

    protected static SqlTableFactor CreateCteReference(string cteName, string alias = null)
    {
        var options = alias != null
            ? new ISqlTableFactorOption[] { Sql.AsCorrelationName(true, Sql.SimpleName(alias)) }
            : Array.Empty<ISqlTableFactorOption>();
        // Unlike table names, CTE names are used exactly as given, with no bracket stripping, dot
        // parsing or sanitizing.
        return Sql.TableOrQueryFactor(Sql.SimpleName(cteName), options);
    }

    protected static SqlSelect CreateSimpleSelect(
        IEnumerable<SqlExpr> columns,
        SqlTableFactor fromSource
    )
    {
        // The SELECT always has exactly one FROM source.
        var fromClause = Sql.FromClause(true, [fromSource]);
        // Calling ToArray enumerates the columns once, so lazy sequences from the column helpers
        // are evaluated at this point.
        var selectBody = Sql.SelectBody(
            null,
            columns.ToArray(),
            [fromClause]
        );

        return Sql.Select(selectBody);
    }

    protected static SqlCommonTableExpression CreateCte(string cteName, SqlSelect selectStatement)
    {
        return Sql.CommonTableExpression(
            Sql.SimpleName(cteName),
            selectStatement,
            recursive: null,
            withColumnNameList: null,
            aas: true
        );
    }

    public static IEnumerable<SqlExpr> CreateColumnExpressions(IEnumerable<Column> columns)
    {
        // The Select is deferred: names are sanitized only when the result is enumerated.
        return columns
            .Select(col =>
                Sql.SingleNameExpr(
                    Sql.IdentMultipleLines(EtlNameUtilities.SanitizeIdentifier(col.Name))
                )
            );
    }

    /// <summary>
    /// Creates column expressions with proper aliasing for output, 
    /// preserving the original SSIS table column reference format.
    /// Columns are qualified with sourceAlias when one is given.
    /// </summary>
    protected static IEnumerable<SqlExpr> CreateColumnExpressionsWithAlias(IEnumerable<Column> columns, string sourceAlias = null)
    {
        return columns
            .Select(col =>
            {
                var unqualifiedName = EtlNameUtilities.SanitizeIdentifier(col.Name);
                
                // Qualify the column with the source alias when one is given
                SqlExpr expr;
                // With an alias "src", the column Amount becomes src.Amount. Without one, it stays
                // an unqualified name.
                if (sourceAlias != null)
                {
                    expr = Sql.QualifiedNameExpr(
                        Sql.SingleNameExpr(sourceAlias),
                        Sql.SingleNameExpr(unqualifiedName)
                    );
                }
                else
                {
                    expr = Sql.SingleNameExpr(unqualifiedName);
                }
                
                // Check if we need aliasing using TableColumnReference (SSIS pattern)
                // This preserves the original format: [Table].[Column].[Member]
                if (!string.IsNullOrEmpty(col.TableColumnReference) && col.TableColumnReference != col.Name)
                {
                    // Use the TableColumnReference directly as safe SQL identifier
                    string aliasName = EtlNameUtilities.SanitizeIdentifier(col.TableColumnReference);
                    // An alias is added only when TableColumnReference is non-empty and differs
                    // from Name, using an exact comparison of the raw, unsanitized strings. For
                    // example, Name "Amount" with reference "Sales.Amount" gets AS plus the
                    // sanitized reference.
                    return Sql.ExprAlias(expr,
                        Sql.AsClause(Sql.SimpleName(aliasName), true)
                    );
                }
                
                // No alias needed - return direct column reference
                return expr;
            });
    }

    protected static string CreateInlineComment(
        string transformationType,
        string transformationName
    )
    {
        return $"/* {SnowflakeScriptIdentifier} {transformationType}: {transformationName} */";
    }
}
