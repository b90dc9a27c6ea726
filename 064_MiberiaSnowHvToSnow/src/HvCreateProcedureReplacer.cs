/*
 * Keeps each CREATE PROCEDURE statement as it is and flags it when procedure conversion is not
 * supported. The injected inline-procedure fallback decides whether that applies and supplies the
 * reasons. The replacer is exported for the Spark, Hv and Dbx to Snow pipelines.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;

namespace Miberia.Snow.HvToSnow
{
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    public class HvCreateProcedureReplacer : BaseTopLevelReplaceAstDelegate<SqlCreateProcedure, SqlCreateProcedure, HvToSnowContext>
    {
        private readonly Common.InlineProcedures.IInlineProcedureDialectFallback inlineProcedureDialectFallback;

        /// <summary>
        /// MEF composition supplies the fallback through this constructor.
        /// </summary>
        [ImportingConstructor]
        public HvCreateProcedureReplacer(
            Common.InlineProcedures.IInlineProcedureDialectFallback inlineProcedureDialectFallback)
        {
            this.inlineProcedureDialectFallback = inlineProcedureDialectFallback;
        }

        protected override bool ReplaceTopLevel(SqlCreateProcedure node, HvToSnowContext ctx, out SqlCreateProcedure result)
        {
            // The original node is returned, so the statement itself is not rewritten. At most an
            // issue decoration is added to it.
            result = node;

            var fallback = inlineProcedureDialectFallback.BuildUnsupportedProcedureConversionFallback();
            if (fallback is not null)
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.UnsupportedProcedureConversion, CommentPos.Right, fallback.GetReasonListText());

            // True is returned whether or not a decoration was added.
            return true;
        }
    }
}
