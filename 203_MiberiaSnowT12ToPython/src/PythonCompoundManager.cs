/*
 * Decides, per top-level script node, whether the Python output should drop it or emit it only as
 * a comment, and produces the comment form. A static table pairs exact node types with an action
 * that is applied either always or only when a validator returns true. HasToBeCommentedOut and
 * HasToBeRemoved each look up the entry for the node's runtime type and their own action, then
 * defer to ActionShouldBeApplied. The drop-table and FastLoad-insert validators read the current
 * file language and table names held in the shared T12ToPythonContext. CommentOut builds the
 * commented-out text from an EWI message followed by the printed original node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow;
using Miberia.Python.AST;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;
using Microsoft.Extensions.Logging;
using SnowFlake.Common.Script.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.T12ToPython
{
    /// <summary>
    /// Implements utility methods that detect whether or not a compound (node) has to
    /// be commented out or removed
    /// </summary>
    [Export]
    public class PythonCompoundManager : ISnowCompoundManager<IScriptTopLevelElement, T12ToPythonContext>
    {
        /// <summary>
        /// Supplies the EWI message text that CommentOut places above the printed node.
        /// </summary>
        private readonly IEwiProcessor ewiProcessor ;

        /// <summary>
        /// MEF calls this constructor and injects the EWI processor when it composes the exported
        /// manager.
        /// </summary>
        [ImportingConstructor]
        public PythonCompoundManager(IEwiProcessor ewiProcessor) {
            this.ewiProcessor = ewiProcessor;
        }

        /// <summary>
        /// Checks if the compound is a drop error table
        /// </summary>
        /// <param name="compound">The Compound to validate</param>
        /// <param name="ct">Context</param>
        public static bool IsDropErrorTable(ICompound compound, ISearchState ct)
        {
            // Any other statement kind, or a context of another type, is never treated as a
            // removable drop.
            if (compound is not ISqlStatement statement || ct is not T12ToPythonContext context)
            {
                return false;
            }

            FileExtensions currentFileExtension = context.CurrentFileLanguage;

            // Drops in BTEQ files are always kept, even when their table name is in the list.
            if (currentFileExtension == FileExtensions.BTEQ)
            {
                return false;
            }

            // For the generic SQL drop, only the first listed table name is checked, so a drop of
            // several tables matches only on its first one.
            return statement is TdDropTable tdDropStatement
                ? context.DropTablesNamesToComment.Contains(tdDropStatement.Name.GetName(NameFormat.Printable))
                : statement is SqlDropTableStatement dropStatement && context.DropTablesNamesToComment.Contains(dropStatement.TableNames.First.GetName(NameFormat.Printable));
        }

        /// <summary>
        /// Checks if the compound is a instert a fastLoad node
        /// </summary>
        /// <param name="comp">The compund to validate</param>
        /// <param name="ct">Context</param>
        public static bool IsFastLoadInsert(ICompound comp, ISearchState ct)
        {
            // Matches only a statement wrapper whose inner statement is an insert, and only while
            // the current file is FastLoad.
            return comp is TdsStatementSColon statementSC && ct is T12ToPythonContext context
                ? context.CurrentFileLanguage == FileExtensions.FastLoad && statementSC.Statement is SqlInsertStatement
                : false;
        }

        public void CommentOut(ICompound node, IBuilderSlot target, T12ToPythonContext ctx, IssueName reason)
        {
            // The comment text is the EWI message for the given reason, a newline, then the node
            // pretty-printed, so the original code stays visible under its warning.
            var comments = Utilities.CreateComments(this.ewiProcessor.ProcessEWI(node, ctx, reason, string.Empty) + "\n" + NodePrinter.PrettyPrint(node));
            TargetUtils.Add<PyStat>(target, comments);
        }

        /// <summary>
        /// Each node type and action pair appears at most once, so the first match found by the
        /// lookup is the only one. Conditional entries carry a validator; the Always entries need
        /// none.
        /// </summary>
        private static HashSet<CompoundToConvert> CompoundsToConvert { get; } =
            [
                new(typeof(TdDropTable), ConversionAction.Remove,  ConversionActionFrequence.Conditional,  IssueName.NotSet, (ICompound c, ISearchState ctx) => IsDropErrorTable(c, ctx)),
                new(typeof(SqlDropTableStatement),  ConversionAction.Remove,  ConversionActionFrequence.Conditional, IssueName.NotSet,(ICompound c, ISearchState ctx) => IsDropErrorTable(c, ctx)),
                new(typeof(SqlInsertStatement), ConversionAction.Remove, ConversionActionFrequence.Conditional, IssueName.NotSet, (comp, ctx) => IsFastLoadInsert(comp, ctx)),
                new(typeof(TdCreateErrorTable), ConversionAction.Comment,  ConversionActionFrequence.Always),
                new(typeof(TdCreateIndex), ConversionAction.Remove,  ConversionActionFrequence.Always),
                new(typeof(SqlCreateIndex), ConversionAction.Remove,  ConversionActionFrequence.Always)
            ];

        public bool HasToBeCommentedOut(IScriptTopLevelElement compound, T12ToPythonContext context, out IssueName reason)
        {
            var node = compound;
            var type = node?.GetType();
            // Lookup compares exact runtime types, so a subclass of a listed type gets no entry. A
            // null node gives a null type, matches nothing and yields false.
            var conversionInformation = GetCompoundConversionInformation(type, ConversionAction.Comment);
            var hasToBeCommented = ActionShouldBeApplied(conversionInformation, node, context);

            // The reason comes from the matched entry, and it is NotSet whenever the node is not
            // commented.
            reason = hasToBeCommented ? conversionInformation.CommentReason : IssueName.NotSet;
            return hasToBeCommented;
        }

        public bool HasToBeRemoved(IScriptTopLevelElement compound, T12ToPythonContext ctx)
        {
            var node = compound;
            var type = node?.GetType();
            // Uses the same table as commenting, but only entries marked Remove, e.g. a
            // TdCreateIndex always matches while a TdDropTable matches only if IsDropErrorTable
            // holds.
            var conversionInformation = GetCompoundConversionInformation(type, ConversionAction.Remove);
            return ActionShouldBeApplied(conversionInformation, compound, ctx);
        }

        private bool ActionShouldBeApplied(CompoundToConvert conversionInformation, ICompound query, T12ToPythonContext context)
        {
            // No entry for this type and action means the node is left as it is.
            if (conversionInformation == null)
            {
                return false;
            }

            // Non-conditional entries always apply; a conditional entry applies only if it has a
            // validator and that validator returns true, so a missing validator counts as false.
            return conversionInformation.ActionFrequence != ConversionActionFrequence.Conditional || (conversionInformation.ConditionalValidator != null && conversionInformation.ConditionalValidator(query, context));
        }

        /// <summary>
        /// Linear search over the table; returns null when no entry has this exact type and action.
        /// </summary>
        private CompoundToConvert GetCompoundConversionInformation(global::System.Type compoundType, ConversionAction action)
            => CompoundsToConvert.FirstOrDefault(x => x.NodeType == compoundType && x.ActionToApply == action);
    }
}
