/*
 * Flags the target table of each FORALL statement that has a Save value in the shared
 * ErrorTableNamesRegistry supplied by composition. Only INSERT, UPDATE and MERGE statements with a
 * nonempty target name count. Nothing is flagged when the context has no symbol resolver or the
 * name does not resolve to an IDdlSymbol.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraForAllSaveExceptionsPreProcess : BaseSearchAstDelegate<OraPlForAllStatement, OraPreprocessContext>
    {
        private readonly ErrorTableNamesRegistry errorTableRegistry;

        [ImportingConstructor]
        public OraForAllSaveExceptionsPreProcess(ErrorTableNamesRegistry errorTableRegistry)
        {
            this.errorTableRegistry = errorTableRegistry;
        }

        protected override void Visit(OraPlForAllStatement node, OraPreprocessContext ctx)
        {
            if (!node.Save.HasValue || !TryGetSupportedTarget(node.DmlStatement, out var targetName))
            {
                return;
            }

            var symbol = ctx.SymbolResolver?.GetSymbol<IDdlSymbol>(targetName);
            if (symbol != null)
            {
                errorTableRegistry.FlagBaseTable(symbol, targetName);
            }
        }

        private static bool TryGetSupportedTarget(ISqlStatement statement, out string targetName)
        {
            if (statement is not ISqlDml dml)
            {
                targetName = string.Empty;
                return false;
            }

            // An INSERT's target is read from its Body, while other DML statements are passed
            // whole to the helper.
            ICompound compound = dml switch
            {
                SqlInsertStatement insert => insert.Body,
                _ => dml
            };
            targetName = OraLoggingErrorsHelper.GetDmlTargetTableName(compound) ?? string.Empty;
            // Any other ISqlDml still gets targetName set but returns false, so only these three
            // statement kinds are flagged.
            return !string.IsNullOrEmpty(targetName)
                   && dml is SqlInsertStatement or SqlUpdateStatement or SqlMergeStatement;
        }
    }
}
