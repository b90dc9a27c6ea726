/*
 * Expands a terminated script statement into several terminated statements. IsApplicable requires
 * the statement to be a MERGE with REMOVE DUPLICATES. NewNodes expands it only when the statement
 * is a PgDelete, which the MERGE-to-DELETE rewrite produces. The injected helper then supplies the
 * replacement statements, and each is wrapped with its own termination. If the statement is not a
 * delete, or the helper is missing, the result holds the node alone.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.RS.Script.Ast;
using Miberia.Snow.Common;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.RSToSnow
{
    /// <summary>
    /// Replaces a statement holding a <c>MERGE ... REMOVE DUPLICATES</c>, once it has been rewritten
    /// into a DELETE, with the statements of its replacement, each with its own termination.
    /// </summary>
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSMergeRemoveDuplicatesDependenciesReplacer : MultiReplaceAstDelegate<IScriptStatWithTermination, IScriptStatWithTermination, RSToSnowContext>
    {
        /// <summary>
        /// Imported with AllowDefault, so it is null when no export exists; NewNodes checks for
        /// that before use.
        /// </summary>
        private readonly MergeRemoveDuplicatesTransformationHelper MergeTransformationHelper;

        [ImportingConstructor]
        public RSMergeRemoveDuplicatesDependenciesReplacer(
            [Import(AllowDefault = true)] MergeRemoveDuplicatesTransformationHelper mergeTransformationHelper)
        {
            this.MergeTransformationHelper = mergeTransformationHelper;
        }

        protected override bool IsApplicable(IScriptStatWithTermination node, RSToSnowContext context)
        {
            return node.GetStat() is SqlMergeStatement merge &&
                MergeRemoveDuplicatesTransformationHelper.IsRemoveDuplicatesMerge(merge);
        }

        protected override IScriptStatWithTermination[] NewNodes(IScriptStatWithTermination node, RSToSnowContext ctx)
        {
            // A MERGE not yet turned into a delete is left as the single result, so the statement
            // is never dropped.
            if (node.GetStat() is not PgDelete deleteStatement)
                return new[] { node };

            if (this.MergeTransformationHelper == null)
                return new[] { node };

            // Every statement from GetReplacement is wrapped with its termination flag set to
            // true, giving one terminated statement per replacement.
            return this.MergeTransformationHelper
                .GetReplacement(deleteStatement)
                .Select(stat => RSsEmit.Instance.StatWithTermination(stat, true))
                .ToArray();
        }
    }
}
