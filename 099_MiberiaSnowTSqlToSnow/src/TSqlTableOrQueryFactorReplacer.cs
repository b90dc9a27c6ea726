/*
 * Rewrites a table-or-query factor that names a common table expression of SELECT INTO, UPDATE or
 * DELETE kind, unless an enclosing WITH is marked as a DELETE join source. Names are looked up
 * through the symbol resolver with TSql symbol keys. The factor becomes a table-function call
 * built by the SELECT INTO transformer or the same reference with an explicit alias, depending on
 * the CTE's kind and on whether the first element is a select.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.TSqlToSnow.Select;
using Zenletia.Common.Tools;
using Miberia.Snow.Common;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// SqlTableOrQueryFactor replacer.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlTableOrQueryFactorReplacer : TSqlSingleReplaceAstDelegate<SqlTableOrQueryFactor, SqlTableFactor, TSqlToSnowContext>
{
    protected override bool IsApplicable(SqlTableOrQueryFactor node, TSqlToSnowContext context)
    {
        return IsInWithQuery(node, context) && !IsInWithDeleteJoinSource(context);
    }

    protected override SqlTableFactor NewNode(SqlTableOrQueryFactor node, TSqlToSnowContext ctx)
    {
        SqlTableFactor replacement;
        // The factor's own correlation name is reused when it has one; otherwise the alias is
        // built from the referenced table or query itself.
        var alias = node.HasOptionType<SqlAsCorrelationName>()
             ? Sql.AsCorrelationName(true, node.GetOption<SqlAsCorrelationName>().CorrelationName.Value)
             : Sql.AsCorrelationName(true, node.TableOrQuery);

        var isFirstElementSelect = ctx.IsFirstElementSelect;


        // This repeats the lookup from IsInWithQuery; IsApplicable has already ensured the symbol
        // is a CTE of one of the three handled kinds.
        var tableKey = TSqlSymbolKeyFactory.Instance.CreateKey(node.TableOrQuery.GetName(NameFormat.Follow));

        var symbol = ctx.SymbolResolver.GetSymbol(tableKey);

        var isSelectIntoHeader = false;

        // Trace: a SelectInto CTE with IsFirstElementSelect false gives the table-function call;
        // an Update or Delete CTE, or any CTE when the first element is a select, keeps the table
        // reference.
        if (symbol is not ICommonTableExpressionSymbol {QueryKind: WithQueryKind.Update or WithQueryKind.Delete} &&
            !isFirstElementSelect)
        {
            isSelectIntoHeader = true;
        }

        if (isSelectIntoHeader)
        {
            replacement =
                TSqlSelectIntoTransformer.Instance.EmitTableFunctionCall(alias);
        }
        else
        {
            // The reference stays as written, now carrying the alias as a table factor option.
            replacement = Sql.TableOrQueryFactor(node.TableOrQuery, TableFactorOptionEmitter.CreateSequence(alias));
        }

        return replacement;
    }

    private bool IsInWithQuery(SqlTableOrQueryFactor originalNode, TSqlToSnowContext ctx)
    {
        var key = TSqlSymbolKeyFactory.Instance.CreateKey(originalNode.TableOrQuery.GetName(NameFormat.Follow));
        var symbol = ctx.SymbolResolver.GetSymbol(key);
        return symbol is ICommonTableExpressionSymbol cte && IsNotSelect(cte.QueryKind);
    }

    /// <summary>
    /// Determines whether the factor is inside a WITH common table expression marked as a DELETE join source.
    /// </summary>
    private static bool IsInWithDeleteJoinSource(TSqlToSnowContext ctx)
    {
        // Only the nearest SqlWithCte among the parents is checked; with no such ancestor the
        // factor is not excluded.
        var deleteAncestor = ctx.GetParents().FirstOfType<SqlWithCte>(ctx);
        return deleteAncestor is not null
            && deleteAncestor.IsWithDeleteJoinSource(ctx.ItemInstance);
    }

    /// <summary>
    /// True only for SelectInto, Delete and Update; a null kind or any other kind gives false.
    /// </summary>
    private bool IsNotSelect(WithQueryKind? kind)
    {
        return kind is WithQueryKind.SelectInto or WithQueryKind.Delete or WithQueryKind.Update;
    }
}
