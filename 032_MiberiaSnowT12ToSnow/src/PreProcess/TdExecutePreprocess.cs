/*
 * Passes a visited EXECUTE node, along with the pre-process context, to an imported helper that
 * marks it as a dynamic SQL usage; the class holds no state of its own besides that helper.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;

using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TdExecutePreprocess : BaseSearchAstDelegate<SqlExecute, T12PreProcessContext>
    {
        private readonly ITdDynamicSqlUsagesHelper TdDynamicSqlUsagesHelper;

        /// <summary>
        /// With AllowDefault, composition still succeeds when no helper is exported, and the field
        /// then holds null.
        /// </summary>
        [ImportingConstructor]
        public TdExecutePreprocess([Import(AllowDefault = true)] ITdDynamicSqlUsagesHelper tdDynamicSqlUsagesHelper)
        {
            TdDynamicSqlUsagesHelper = tdDynamicSqlUsagesHelper;
        }

        /// <summary>
        /// The node and context go to the helper unchanged.
        /// </summary>
        protected override void Visit(SqlExecute node, T12PreProcessContext ctx)
        {
            //Mark Is Dynamic Sql Usage
            TdDynamicSqlUsagesHelper.MarkDynamicSqlUsage(node, ctx);
        }
    }
}
