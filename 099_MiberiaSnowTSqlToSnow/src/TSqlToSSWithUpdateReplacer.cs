/*
 * Converts a WITH ... UPDATE into a compound statement. It applies when migrating to Snow
 * scripting and the optional helper, imported under the "Replacer" contract, accepts the inner
 * statement. When the update does not write to a CTE, the helper transforms it. Otherwise the CTE
 * target rewriter tries to build a flag-insert replacement from the node and its source WITH.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.TSqlToSnow.Utils.WithQuery;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlToSSWithUpdateReplacer : TopLevelUnitReplaceAstDelegate<SqlWithCte, SqlCompound, TSqlToSnowContext>
    {
        internal readonly IWithUpdateHelper WithUpdateHelper;
        private readonly IWithUpdateCteTargetRewriter cteTargetRewriter;

        public override PriorityLevel SCPriority => PriorityLevel.LowPriority;

        [ImportingConstructor]
        public TSqlToSSWithUpdateReplacer(
            [Import("Replacer", AllowDefault = true)] IWithUpdateHelper withUpdateHelper,
            IWithUpdateCteTargetRewriter cteTargetRewriter)
        {
            WithUpdateHelper = withUpdateHelper;
            this.cteTargetRewriter = cteTargetRewriter;
        }

        protected override bool IsApplicable(SqlWithCte node, TSqlToSnowContext context)
        {
            return context.ShouldMigrateToSnowScript && WithUpdateHelper?.IsAppplicable(node.Statement) == true;
        }

        protected override bool ReplaceTopLevel(SqlWithCte node, TSqlToSnowContext ctx, out SqlCompound result)
        {
            if (!cteTargetRewriter.WritesCte(node))
            {
                result = WithUpdateHelper.Transform(node);
                return true;
            }

            // The source WITH is fetched from the context together with this node before the
            // rewriter is asked to build or flag.
            var flagInsert = cteTargetRewriter.BuildOrFlag(node, WithMergeReplacer.SourceWith(ctx, node), ctx);
            if (flagInsert is not null)
            {
                result = flagInsert;
                return true;
            }

            // When no flag insert is built, the WITH node itself becomes the result, still
            // reporting success, so the statement stays as written.
            result = node;
            return true;
        }
    }
}
