/*
 * Rewrites a cursor attribute reference on a named cursor into a reference to a counter variable,
 * but only when the unqualified cursor name matches a frame in the context's cursor FOR loop
 * frames. The applicability check and the rewrite both use the same frame lookup, so a node with
 * no matching frame is left as it is. The counter name is stored on the shared frame, so every
 * reference to the same loop cursor resolves to one variable.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSCursorForLoopRowCountReplacer :
        OraToSSSingleReplaceAstDelegate<OraPlNamedCursorPercentNumeric, SqlExpr, OraToSnowContext>
    {
        private const string CounterSuffix = "_rowcount";

        public override PriorityLevel SCPriority => PriorityLevel.Normal;

        protected override object[] GetSelectionKeys()
        {
            return new object[] { "OraPlNamedCursorPercentNumeric" };
        }

        protected override bool CustomIsApplicable(OraPlNamedCursorPercentNumeric node, OraToSnowContext context)
        {
            return FindFrame(node, context) != null;
        }

        protected override SqlExpr NewNode(OraPlNamedCursorPercentNumeric node, OraToSnowContext ctx)
        {
            var frame = FindFrame(node, ctx);
            if (frame == null)
            {
                return node;
            }

            // The name is allocated only on the first matching reference and then reused from the
            // frame. For cursor c1 the requested name is sc_c1_rowcount, and the allocator's
            // returned name is what gets stored.
            frame.CounterName ??= ctx.AllocateCursorForLoopVariableName($"sc_{frame.CursorName}{CounterSuffix}");
            return Sql.HostParameterName(Sql.SingleNameExpr(frame.CounterName));
        }

        private static OraCursorForLoopFrame? FindFrame(OraPlNamedCursorPercentNumeric node, OraToSnowContext ctx)
        {
            // Qualified cursor names never match a frame.
            if (NameManipulationUtils.IsQualifiedName(node.NamedCursor))
            {
                return null;
            }

            var cursorName = node.NamedCursor.GetName(NameFormat.NoEscape);
            // Names are compared with the Snowflake identifier comparer, and the first matching
            // frame in the context's list is used.
            return ctx.CursorForLoopFrames.FirstOrDefault(frame =>
                SnowflakeIdentifierComparer.Instance.Equals(frame.CursorName, cursorName));
        }
    }
}
