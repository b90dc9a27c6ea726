using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.Functions
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraJsonObjectEntryReplacer : OraSingleReplaceAstDelegate<OraRegularEntryWithFormatClause, ISqlJsonObjectEntry, OraToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.OverrideAll;

        /// <summary>
        /// Entries inside JSON_OBJECTAGG are left to OraJsonObjectAggReplacer, which reads the key
        /// and value itself; rewriting them here would change the node type that converter expects.
        /// </summary>
        protected override bool IsApplicable(OraRegularEntryWithFormatClause node, OraToSnowContext context)
        {
            // Skip if parent is OraJsonObjectAggFunction — that converter handles its own entries
            return !(context.Parent is OraJsonObjectAggFunction);
        }

        /// <summary>
        /// Priority is Override so this rule is chosen before any general entry rule for the same
        /// node type.
        /// </summary>
        protected override ISqlJsonObjectEntry NewNode(OraRegularEntryWithFormatClause node, OraToSnowContext ctx)
        {
            // Snowflake's OBJECT_CONSTRUCT takes plain key/value expression pairs —
            // there is no per-entry FORMAT_* modifier. Drop the format clause and emit
            // a regular "key: value" entry that Snowflake accepts directly.
            return Sf.ObjectConstructEntry(node.RegularEntry.GetKey(), node.RegularEntry.GetValue());
        }
    }
}
