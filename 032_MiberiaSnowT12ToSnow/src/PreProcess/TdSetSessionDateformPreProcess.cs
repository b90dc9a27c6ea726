/*
 * Records on the context whether SET SESSION DATEFORM selects ANSIDATE. Nodes with any other value
 * are ignored. The static helper class does the case-insensitive text checks that both methods
 * use.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;


namespace Miberia.Snow.T12ToSnow.PreProcess
{
    [Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdSetSessionDateformPreProcess : BaseSearchAstDelegate<TdSetSessionDateform, T12PreProcessContext>
    {
        protected override bool IsApplicable(TdSetSessionDateform node, T12PreProcessContext ctx)
        {
            // Only ANSIDATE and INTEGERDATE are applicable. Any other value leaves the session
            // flag as it was.
            return TdSetSessionDateformValue.IsKnown(node);
        }

        protected override void EnterNodeLogic(TdSetSessionDateform node, T12PreProcessContext ctx)
        {
            // INTEGERDATE sets the flag to false and ANSIDATE sets it to true. A later DATEFORM
            // statement overwrites the earlier value.
            ctx.IsAnsiDateSession = TdSetSessionDateformValue.IsAnsiDate(node);
        }
    }

    public static class TdSetSessionDateformValue
    {
        public const string AnsiDateDisplayFormat = "YYYY-MM-DD";


        public static bool IsKnown(TdSetSessionDateform node)
        {
            return IsAnsiDate(node) || IsIntegerDate(node);
        }

        public static bool IsAnsiDate(TdSetSessionDateform node)
        {
            // Compares the raw token text ignoring case, so ansidate and AnsiDate both match.
            return node.DateformValue.Text.Equals("ANSIDATE", StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsIntegerDate(TdSetSessionDateform node)
        {
            return node.DateformValue.Text.Equals("INTEGERDATE", StringComparison.OrdinalIgnoreCase);
        }
    }
}
