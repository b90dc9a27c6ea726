/*
 * Runs on each division node inside an INSERT ... VALUES. When the operands are integer typed or
 * spelled as integer literals, it sets the context flag that marks the owning insert as holding
 * queries, unless that insert holds a default value.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    /// <summary>
    /// Flags an INSERT ... VALUES that holds an integer division, because T-SQL truncates
    /// integer / integer while SnowFlake divides as float
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlInsertValuesIntegerDivisionPreprocess : BaseSearchAstDelegate<SqlDiv, TSqlPreProcessContext>
    {
        /// <summary>
        /// One static mapping table is shared by every visit and is passed to the integer-typed
        /// check.
        /// </summary>
        private static readonly TSqlMappings Mappings = new();

        protected override void EnterNodeLogic(SqlDiv node, TSqlPreProcessContext ctx)
        {
            // The cheap flag tests come before the symbol lookup, so once one division has flagged
            // the insert, the remaining divisions skip the lookup.
            if (ctx == null
                || !ctx.IsInsideInsertIntoValues
                || ctx.IsInsertIntoValuesWithQueries
                || !IsTruncatedDivision(node, ctx))
            {
                return;
            }

            var owner = ctx.GetParents().FirstOfType<TSqlInsertIntoValues>(ctx);
            if (owner != null && !TSqlDateCastShape.HoldsDefaultValue(owner))
            {
                ctx.IsInsertIntoValuesWithQueries = true;
            }
        }

        /// <summary>
        /// True when IsIntegerTypedDivision, resolving names through the context's symbol resolver,
        /// reports an integer division. Otherwise it is true when the operands are integer
        /// literals, such as 7 / 2, which T-SQL evaluates to 3.
        /// </summary>
        private static bool IsTruncatedDivision(SqlDiv node, TSqlPreProcessContext ctx)
            => TSqlIntegerDivisionUtils.IsIntegerTypedDivision(
                   node,
                   key => ctx.SymbolResolver.GetSymbol(key),
                   Mappings)
               || TSqlIntegerDivisionUtils.DividesIntegerSpelledLiterals(node);
    }
}
