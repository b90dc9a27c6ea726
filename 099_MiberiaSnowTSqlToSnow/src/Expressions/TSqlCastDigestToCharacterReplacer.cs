/*
 * Flags, without rewriting, a CAST to a character type whose operand carries digest bytes, for
 * both the T-SQL and Sy translations. IsApplicable only reads the target and operand, and NewNode
 * attaches a warning and hands back the node it was given.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow.Expressions
{
    /// <summary>
    /// Warns when a T-SQL character CAST wraps a Snowflake digest BINARY value.
    /// The CAST is left in place.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlCastDigestToCharacterReplacer : TSqlSingleReplaceAstDelegate<Miberia.AnsiSql.AST.SqlCastSpecification, Miberia.AnsiSql.AST.SqlCastSpecification, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override bool IsApplicable(Miberia.AnsiSql.AST.SqlCastSpecification node, TSqlToSnowContext context)
        {
            // The && chain short-circuits, so Value1 is read only after HasValue1 is confirmed
            // true.
            return node.Target is Miberia.AnsiSql.AST.SqlCastTargetType target
                && TSqlHashBytesCharacterCast.IsCharacterTarget(target.TypeTarget)
                && node.CastOperand.Operand.HasValue1
                && TSqlHashBytesCharacterCast.WrapsDigestBytes(node.CastOperand.Operand.Value1);
        }

        protected override Miberia.AnsiSql.AST.SqlCastSpecification NewNode(
            Miberia.AnsiSql.AST.SqlCastSpecification node,
            TSqlToSnowContext ctx)
        {
            // The warning is placed above the node and is labelled "CAST".
            EwiProcessor.AddEwiDecoration(node, ctx,
                IssueName.HashBytesCharacterWrapperUnknown,
                Zenletia.Common.AST.CommentPos.Above,
                "CAST");
            // Returning the same node leaves the CAST unchanged in the output.
            return node;
        }
    }
}
