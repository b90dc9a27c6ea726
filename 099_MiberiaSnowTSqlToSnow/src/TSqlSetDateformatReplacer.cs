using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.DateLiterals;
using Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Translates a <c>SET DATEFORMAT</c> statement with a known date order into
    /// <c>ALTER SESSION SET DATE_INPUT_FORMAT = '&lt;format&gt;'</c>, marked with an EWI.
    ///
    /// <para>When the statement is scoped to an admitted procedure, the context is flagged so
    /// that the procedure's date input format is handled by the procedure.</para>
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlSetDateformatReplacer :
        BaseTopLevelReplaceAstDelegate<TSqlSetDateformatStatement, SqlStat, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.C;

        protected override bool IsApplicable(TSqlSetDateformatStatement node, TSqlToSnowContext context)
        {
            // Only date orders the lookup knows are replaced; any other value is left as the
            // original statement.
            return HasKnownDateOrder(node);
        }

        private static bool HasKnownDateOrder(TSqlSetDateformatStatement node)
        {
            TSqlDateformatSession format;
            string resetFormat;

            return TSqlDateformatOrderLookup.TryGet(
                node.DateformatValue.GetName(),
                out format,
                out resetFormat);
        }

        protected override SqlStat NewNode(TSqlSetDateformatStatement node, TSqlToSnowContext ctx)
        {
            // This flag is set before the lookup, but IsScopedToProcedure itself requires a known
            // order, so it is never set for an unknown one.
            if (IsScopedToProcedure(node, ctx))
            {
                ctx.ProcedureScopesDateInputFormat = true;
            }

            string resetFormat;

            TSqlDateformatSession format;

            // The IsApplicable check already guarantees success; if the lookup fails anyway, the
            // node is returned unchanged.
            if (!TSqlDateformatOrderLookup.TryGet(node.DateformatValue.GetName(), out format, out resetFormat))
            {
                return node;
            }

            // Only resetFormat is used to build the statement; format serves only to satisfy the
            // out parameter.
            var parameter = Sf.AlterSessionSetParameter(
                Sql.SimpleName("DATE_INPUT_FORMAT"),
                Sql.LiteralExpr(resetFormat));

            var result = Sf.AlterSession(Sf.AlterSessionSet(Sequence.Create<SfAlterSessionSetParameter, SqlComma>(parameter)));

            // The EWI is always attached, because a session input format cannot represent every
            // stored date format without loss.
            EwiProcessor.AddEwiDecoration(
                result,
                ctx,
                IssueName.DateformatNotLosslessForStoredFormat);

            return result;
        }

        /// <summary>
        /// True when the statement is neither inside dynamic SQL nor embedded in a procedural
        /// block, the procedure session scope is admitted and the date order is known.
        /// </summary>
        public static bool IsScopedToProcedure(TSqlSetDateformatStatement node, TSqlToSnowContext context)
        {
            // All four conditions must hold; dynamic SQL and embedded blocks are excluded even
            // when the session scope is admitted.
            return !context.IsInsideDynamicSqlBlock
                && !context.IsEmbeddedInProceduralBlock
                && TSqlProcedureSessionScope.IsAdmitted(context)
                && HasKnownDateOrder(node);
        }
    }
}
