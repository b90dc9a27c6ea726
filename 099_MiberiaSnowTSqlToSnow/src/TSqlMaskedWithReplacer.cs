/*
 * Replaces an ADD or DROP MASKED option in ALTER COLUMN with a Snowflake SET MASKING POLICY
 * action. It applies only when the context holds a non-empty MaskingSignature, which becomes the
 * policy name, and attaches a masked-policy EWI behind the new node.
 */
using System;
using System.ComponentModel.Composition;
using Miberia.Transact.Sql.Ast;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlMaskedWithReplacer : TSqlSingleReplaceAstDelegate<TSqlAlterColumnAddDropColumnMaskedOption, SqlAlterColumnAction, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => (PriorityLevel)100;

        protected override bool IsApplicable(TSqlAlterColumnAddDropColumnMaskedOption node, TSqlToSnowContext ctx)
        {
            return !string.IsNullOrEmpty(ctx.MaskingSignature);
        }

        protected override SqlAlterColumnAction NewNode(TSqlAlterColumnAddDropColumnMaskedOption node, TSqlToSnowContext ctx)
        {
            var policyName = ctx.MaskingSignature;
            // No second argument is passed to SetMaskingPolicy.
            var result = Sf.SetMaskingPolicy(GetPolicyName(policyName), null);
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.MaskedPolicyUsage, Zenletia.Common.AST.CommentPos.Behind);

            return result;
        }

        /// <summary>
        /// Each separator token becomes an underscore and the result is wrapped in double quotes,
        /// so a signature "a&lt;sc-masking-separator&gt;b" yields the name "a_b" in quotes.
        /// </summary>
        protected SqlName GetPolicyName(string policyName) => Sql.SimpleName($"\"{policyName.Replace("<sc-masking-separator>", "_")}\"");

    }
}
