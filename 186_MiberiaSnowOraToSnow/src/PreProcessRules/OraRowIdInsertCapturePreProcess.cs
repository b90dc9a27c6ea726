/*
 * Handles INSERT ... VALUES statements that return exactly one rowid expression into one named
 * local variable. The registry records that variable together with the insert target table's
 * symbol, as the UPDATE and DELETE RETURNING rule does. The variable name is stored as a
 * decoration on the INSERT statement. Any failed condition, or disabled rowid conversion, leaves
 * the statement untouched.
 */
using System.ComponentModel.Composition;
using System.Linq;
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
public class OraRowIdInsertCapturePreProcess : BaseSearchAstDelegate<SqlInsertStatement, OraPreprocessContext>
{
    private readonly OraConversionService conversionService;
    private readonly RowIdLocatorTablesRegistry rowIdLocatorTablesRegistry;

    [ImportingConstructor]
    public OraRowIdInsertCapturePreProcess(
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
        // Only INSERT INTO bodies are handled.
        if (!(node.Body is SqlInsertIntoBody insertIntoBody))
        {
            return;
        }

        SqlInsertionTarget insertionTarget = insertIntoBody.InsertionTarget;
        // Only a VALUES constructor carrying a RETURNING clause qualifies; an INSERT fed by a
        // query is skipped.
        if (!insertIntoBody.InsertBody.HasValue ||
            !(insertIntoBody.InsertBody.Value is OraInsertValuesConstructor valuesConstructor) ||
            !valuesConstructor.ReturningClause.HasValue)
        {
            return;
        }

        var returningClause = valuesConstructor.ReturningClause.Value;
        // RETURNING ROWID INTO v_rid passes these checks, while RETURNING ROWID, col INTO a, b
        // fails the single-expression test, and a BULK COLLECT target is also rejected.
        if (returningClause.ExprSequence.Count != 1 ||
            !OraRowIdTransformationUtils.IsRowIdExpr(returningClause.ExprSequence.First) ||
            returningClause.RetuningIntoClause is OraPlBulkCollectIntoClause ||
            returningClause.RetuningIntoClause.Arguments.Count != 1 ||
            !(returningClause.RetuningIntoClause.Arguments.First is SqlArgument insertOutputArgument) ||
            !(insertOutputArgument.Expr is SqlSingleNameExpr insertOutputExpr) ||
            !TryGetTargetTableName(insertionTarget, out var insertSourceTableName))
        {
            return;
        }

        // The output must resolve as a local variable; otherwise nothing is recorded.
        var outputSymbol = ctx.SymbolResolver?.GetSymbol<ILocalVariableSymbol>(insertOutputExpr);
        if (outputSymbol is null)
        {
            return;
        }

        // The table looked up is the insert target and may be null; it is passed to the registry
        // unchanged.
        var insertTableSymbol = ctx.SymbolResolver?.GetSymbol<ITableSymbol>(insertSourceTableName);
        this.rowIdLocatorTablesRegistry.FlagRowIdInsertCapture(outputSymbol, insertTableSymbol);
        // The decoration is attached to the INSERT statement itself.
        OraDecorations.SetRowIdInsertCaptureVariable(node, ctx.ItemInstance, insertOutputExpr.GetName());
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
            case OraInsertionTargetTableExpression tableExpression when tableExpression.TableExpression is ISqlSingleTableReference singleTableReference:
                tableName = singleTableReference.GetBaseTableName();
                break;
            default:
                tableName = null!;
                break;
        }

        return tableName is not null;
    }
}
