/*
 * Extends the shared subquery-type pre-process with a JSON shredding check that runs after a
 * SELECT's children are visited. It looks for an enclosing table operator whose first ON-clause
 * expression is a subquery wrapping that same SELECT. If that subquery is decorated as a JSON
 * shred object or array, the operator's shape can be read, and the SELECT's last column is
 * VARCHAR, then the keys, return types and selection types are stored on the operator and the
 * subquery operator is marked valid. Column references are resolved with a T12-specific resolver.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Interfaces;
using Miberia.Snow.Common.PreProcess;
using Miberia.Snow.T12ToSnow.Json;
using Miberia.T12Data.SymbolTable;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    [Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdSubqueryTypePreProcess : BaseSubqueryTypePreProcess<T12PreProcessContext>
    {
        protected override void AfterChildren(SqlSelect node, T12PreProcessContext ctx)
        {
            base.AfterChildren(node, ctx);

            // Takes the first TdTableOperator among the ancestors; with none, it is null and the
            // whole check is skipped.
            TdTableOperator tableOperator = ctx.GetParents().FirstOfType<TdTableOperator>(ctx);
            // The conditions short-circuit, so the shape is read only once the decoration matches,
            // and the payload type is checked only after reading succeeded.
            if (tableOperator is not null
                && ctx.SymbolResolver is not null
                && tableOperator
                is { TableOperatorOnClauseSequence.First.OnExpression.Expression:
                    SqlSubQuery { QueryExpression: var subQueryNode } subQuery }
                && subQueryNode == node
                && Decorations.GetDecorationSubQueryType(subQuery, ctx.ItemInstance)
                    is SubQueryTypes.JsonShredObject or SubQueryTypes.JsonShredArray
                && TdJsonShredShape.TryRead(
                    tableOperator,
                    out var keys,
                    out var returnTypes,
                    out var selectionTypes)
                && TdJsonShredPayloadType.IsVarchar(
                    node.SelectBody.Columns.Last,
                    ctx.SymbolResolver))
            {
                TdDecorations.SetJsonShredColumns(
                    tableOperator,
                    ctx.ItemInstance,
                    keys,
                    returnTypes,
                    selectionTypes);
                subQuery.SetSubQueryOperatorValid(ctx.ItemInstance);
            }
        }

        /// <summary>
        /// Supplies the resolver the base class uses, built from the columns, the FROM elements and
        /// the context's symbol resolver.
        /// </summary>
        protected override ISelectColumnReferencesResolver GetSelectLocalScopeSolver(IEnumerable<SqlExpr> columnList, List<SqlFromElement> fromElementList, PreProcessContext ctx)
        {
            return new TdSelectColumnReferencesResolver(columnList, fromElementList, ctx.SymbolResolver);
        }
    }
}
