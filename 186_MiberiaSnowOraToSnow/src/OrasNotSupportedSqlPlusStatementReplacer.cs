/*
 * Marks SQL*Plus commands that have no Snowflake counterpart by adding a SqlPlusStatementSpoil EWI
 * above them. The statement itself is left unchanged. A node qualifies only if its exact runtime
 * type is a key in the friendly-name table. Its children are skipped. The replacement returns the
 * same node, decorated with that type's friendly name as the EWI argument.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Script.Ast;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OrasNotSupportedSqlPlusStatementReplacer :
        TopLevelUnitReplaceAstDelegate<OrasStat, OrasStat, OraToSnowContext>
    {
        public override PriorityLevel SCPriority => 
            PriorityLevel.VeryLow;

        /// <summary>
        /// The keys are Type objects stored as object. Each value is the readable label inserted
        /// into the EWI text for that statement kind.
        /// </summary>
        private readonly Dictionary<object, string> statementFriendlyName =  
            new Dictionary<object, string>
            {
                { typeof(OrasStart), "START STATEMENT" },
                { typeof(OrasPrompt), "PROMPT STATEMENT" },
                { typeof(OrasWheneverError), "WHENEVER ERROR STATEMENT" },
                { typeof(OrasDefine), "DEFINE STATEMENT" },
                { typeof(OrasColumn), "COLUMN STATEMENT" },
                { typeof(OrasShow), "SHOW STATEMENT" },
                { typeof(OrasSet), "SET STATEMENT" },
                { typeof(OrasHost), "HOST STATEMENT" },
                { typeof(OrasClear), "CLEAR STATEMENT" },
                { typeof(OrasRemark), "REMARK STATEMENT" },
                { typeof(OrasAccept), "ACCEPT STATEMENT" },
                { typeof(OrasAppend), "APPEND STATEMENT" },
                { typeof(OrasArchiveLog), "ARCHIVE LOG STATEMENT" },
                { typeof(OrasAttribute), "ATTRIBUTE STATEMENT" },
                { typeof(OrasBtitle), "BTITLE STATEMENT" },
                { typeof(OrasBreak), "BREAK STATEMENT" },
                { typeof(OrasChange), "CHANGE STATEMENT" },
                { typeof(OrasCompute), "COMPUTE STATEMENT" }
            };

        protected override bool IsApplicable(OrasStat node, OraToSnowContext context)
        {
            string wasteOutput;
            // Lookup uses the exact runtime type, so a subclass of a listed type does not qualify.
            // The found value is discarded here and read again in ReplaceTopLevel.
            return statementFriendlyName.TryGetValue(node.GetType(), out wasteOutput);
        }

        protected override void BeforeChildren(OrasStat node, OraToSnowContext ctx)
        {
            // Children are skipped before the base hook runs, so no nested node of an unsupported
            // statement is rewritten.
            ctx.Visitor.SkipChildren();
            base.BeforeChildren(node, ctx);
        }

        protected override bool ReplaceTopLevel(OrasStat node, OraToSnowContext ctx, out OrasStat result)
        {
            // The node is kept as is. The indexer cannot miss because IsApplicable has already
            // checked the same key.
            result = node;
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.SqlPlusStatementSpoil, CommentPos.Above, 
                statementFriendlyName[node.GetType()]);
            return true;
        }
    }
}
