using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    /// <summary>
    /// Flags the target table of an error-logging clause (<c>LOGGING ERRORS</c>) through <see cref="ErrorTableNamesRegistry.FlagBaseTable"/> when the symbol resolver finds it; otherwise records the target table name on the clause so it can be resolved later.
    /// <para>See <see cref="TdLoggingErrorsHelper"/> for how the target table is found from the enclosing statements.</para>
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TdLoggingErrorsPreProcess : BaseSearchAstDelegate<TdLoggingErrors, T12PreProcessContext>
    {
        private readonly ErrorTableNamesRegistry errorTableRegistry;

        [ImportingConstructor]
        public TdLoggingErrorsPreProcess(ErrorTableNamesRegistry errorTableRegistry)
        {
            this.errorTableRegistry = errorTableRegistry;
        }

        /// <summary>
        /// Runs just after the base DDL pre-processing, so tables declared by it can already be
        /// resolved here.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.BaseDdlPreProcessPriority + 1;

        protected override void Visit(TdLoggingErrors node, T12PreProcessContext ctx)
        {
            // The target table is taken from the enclosing DML statement, looking at the parent and the other ancestors.
            var tableName = TdLoggingErrorsHelper.GetDmlTargetTableName(ctx.Parent, ctx.GetParents());
            // No enclosing DML target means there is nothing to flag or remember.
            if (tableName == null)
            {
                return;
            }

            if (ctx.SymbolResolver?.GetSymbol<IDdlSymbol>(tableName) is { } table)
            {
                // The registry receives both the resolved symbol and the name as written in the
                // statement.
                errorTableRegistry.FlagBaseTable(table, tableName);
            }
            else
            {
                // The table can't be resolved yet; keep its name on the clause for a later pass.
                Decorations.SetErrorLoggingClauseTargetTableName(node, ctx.ItemInstance, tableName);
            }
        }
    }
}
