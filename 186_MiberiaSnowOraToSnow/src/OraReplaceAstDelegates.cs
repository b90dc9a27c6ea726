/*
 * Replaces an Oracle sequence CURRVAL/NEXTVAL expression with a host parameter reference to its
 * capture variable when the current item supplies one. IsApplicable finds the variable name and
 * hands it to NewNode through the local context.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Snow.Common;
using PriorityLevel = Miberia.Snow.Common.PriorityLevel;
using Zenletia.Common.Tools;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Replaces the Oracle Sequence currval capture markers during Ora->Snow transformation.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraSeqCurrvalCaptureReplacer
        : OraSingleReplaceAstDelegate<OraSeqCurrvalNextvalExpr, SqlExpr, OraToSnowContext, OraSeqCurrvalCaptureLocalContext>
    {
        /// <summary>
        /// The sequence currval capture replacer has to run before OraSequenceExprReplacer.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override bool IsApplicable(
            OraSeqCurrvalNextvalExpr node, OraToSnowContext context, out OraSeqCurrvalCaptureLocalContext localCtx)
        {
            // The out value must be set before the early return; default means no local context.
            localCtx = default;
            // The lookup is made per item instance; null means no capture variable, so this
            // expression is left for other replacers.
            var captureVariableName = node.GetSequenceCurrvalCaptureVariable(context.ItemInstance);
            if (captureVariableName is null)
                return false;

            localCtx = new OraSeqCurrvalCaptureLocalContext { VariableName = captureVariableName };
            return true;
        }

        /// <summary>
        /// For a capture variable named v, the result is the host parameter form of the single name
        /// v.
        /// </summary>
        protected override SqlExpr NewNode(
            OraSeqCurrvalNextvalExpr node, OraToSnowContext ctx, ref OraSeqCurrvalCaptureLocalContext localCtx)
            => Sql.HostParameterName(Sql.SingleNameExpr(localCtx.VariableName));
    }

}
