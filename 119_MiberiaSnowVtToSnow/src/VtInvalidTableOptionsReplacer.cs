/*
 * Translation rule that removes some Vertica CREATE TABLE options instead of translating them.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.Assessment;
using Miberia.Vt.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.VtToSnow
{
    [Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
    public class VtInvalidTableOptionsReplacer : BaseRemoveNodeReplacer<ISqlCreateTableOption, VtToSnowContext>
    {
        protected override bool IsApplicable(ISqlCreateTableOption node, VtToSnowContext context)
        {
            // Only VtKsafeOption, VtSegmentationSpecOption and VtPartitionClauseOption nodes are
            // removed; this rule leaves any other table option alone.
            return node is VtKsafeOption || node is VtSegmentationSpecOption || node is VtPartitionClauseOption;
        }
    }
}
