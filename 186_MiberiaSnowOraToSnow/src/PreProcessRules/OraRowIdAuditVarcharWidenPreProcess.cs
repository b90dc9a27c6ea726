/*
 * Finds INSERT statements that take their rows from a SELECT with an explicit column list, and
 * looks for selected columns of the form ROWIDTOCHAR applied to a rowid expression. For each such
 * column, the single source table is flagged as a base table in the shared registry. The target
 * column at the same position is flagged for varchar widening, together with the target and source
 * table symbols. Columns are paired purely by index, so the statement is ignored unless both lists
 * have the same length. Nothing happens when rowid conversion is disabled.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.OraToSnow;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraRowIdAuditVarcharWidenPreProcess : BaseSearchAstDelegate<SqlInsertStatement, OraPreprocessContext>
{
    private readonly OraConversionService conversionService;
    private readonly RowIdLocatorTablesRegistry rowIdLocatorTablesRegistry;

    [ImportingConstructor]
    public OraRowIdAuditVarcharWidenPreProcess(
        OraConversionService conversionService,
        RowIdLocatorTablesRegistry rowIdLocatorTablesRegistry)
    {
        this.conversionService = conversionService;
        this.rowIdLocatorTablesRegistry = rowIdLocatorTablesRegistry;
    }

    protected override void Visit(SqlInsertStatement node, OraPreprocessContext ctx)
    {
        if (!this.conversionService.EnableRowIdConversion)
        {
            return;
        }
        // Only INSERT INTO bodies are handled; any other insert body shape leaves the statement
        // untouched.
        if (!(node.Body is SqlInsertIntoBody insertIntoBody))
        {
            return;
        }

        SqlInsertionTarget insertionTarget = insertIntoBody.InsertionTarget;
        // Requires an explicit column list and a plain SELECT as the row source; without a column
        // list there is no target name to pair with each select item.
        if (!insertIntoBody.InsertBody.HasValue ||
            !(insertIntoBody.InsertBody.Value is SqlInsertValuesSubQuery valuesSubQuery) ||
            !valuesSubQuery.ColumnList.HasValue ||
            !(valuesSubQuery.QueryExpression is SqlSelect select))
        {
            return;
        }

        SqlInsertColumnList columnList = valuesSubQuery.ColumnList.Value;
        // Index i is used on both lists below, so counts must match: three target columns against
        // two select items would otherwise read past the end of the select list.
        if (columnList.ColumnList.Count != select.SelectBody.Columns.Count ||
            !TryGetTargetTableName(insertionTarget, out var targetTableName))
        {
            return;
        }

        // If no source table name comes back, nothing is flagged for this statement.
        var sourceTableName = OraRowIdTransformationUtils.GetSingleTableName(select.SelectBody.FromClause);
        if (sourceTableName is null)
        {
            return;
        }

        // With no symbol resolver both symbols are null, and they are passed to the registry as
        // they are.
        var sourceTable = ctx.SymbolResolver?.GetSymbol<ITableSymbol>(sourceTableName);
        var targetTable = ctx.SymbolResolver?.GetSymbol<ITableSymbol>(targetTableName);
        for (int i = 0; i < columnList.ColumnList.Count; i++)
        {
            if (!IsRowIdToChar(select.SelectBody.Columns[i]))
            {
                continue;
            }

            // A target entry that is not a name gives no column name to flag, so that position is
            // skipped.
            if (!(columnList.ColumnList[i] is ISqlName targetColumnName))
            {
                continue;
            }

            // The source table is flagged again for every matching column, so one statement can
            // flag the same table several times.
            this.rowIdLocatorTablesRegistry.FlagBaseTable(sourceTable);
            this.rowIdLocatorTablesRegistry.FlagAuditVarcharWiden(
                targetTable,
                targetColumnName.GetName(),
                sourceTable);
        }
    }

    /// <summary>
    /// Unwraps at most one alias, then requires a ROWIDTOCHAR call (any letter case) with exactly
    /// one argument whose expression, after unwrapping a single inner expression, is a rowid
    /// expression; for example ROWIDTOCHAR(ROWID) AS r gives true and a call with two arguments
    /// gives false.
    /// </summary>
    private static bool IsRowIdToChar(SqlExpr columnList)
    {
        var inner = columnList;
        if (columnList is SqlExprAliasBase aliasBase)
        {
            inner = aliasBase.Expr;
        }

        if (!(inner is SqlFunctionExpr functionExpr) ||
            !string.Equals(functionExpr.GetFunctionName(), "ROWIDTOCHAR", System.StringComparison.OrdinalIgnoreCase) ||
            functionExpr.ArgumentList.Arguments.Count != 1)
        {
            return false;
        }

        var arg = functionExpr.GetArgumentAt(0);
        var expr = arg?.GetExpression();
        return expr is not null && OraRowIdTransformationUtils.IsRowIdExpr(
            expr.GetSingleInnerExpr() ?? expr);
    }

    /// <summary>
    /// Accepts a plain target name or a table expression that is a single table reference; any
    /// other target yields null and false.
    /// </summary>
    private static bool TryGetTargetTableName(SqlInsertionTarget insertionTarget, out SqlName tableName)
    {
        switch (insertionTarget)
        {
            case SqlInsertionTargetName targetName:
                tableName = targetName.InsertionTarget;
                break;
            case OraInsertionTargetTableExpression tableExpression
                when tableExpression.TableExpression is ISqlSingleTableReference singleTableReference:
                tableName = singleTableReference.GetBaseTableName();
                break;
            default:
                tableName = null!;
                break;
        }

        return tableName is not null;
    }
}
