/*
 * Rewrites each Greenplum ALTER EXTERNAL TABLE statement as a list of separate terminated
 * statements, one for each alter action. ReplaceTopLevel calls TransformAlterActions. That method
 * builds a plain ALTER TABLE for every action except OWNER TO. An OWNER TO action instead stays an
 * ALTER EXTERNAL TABLE that is commented out, marked not supported and counted as out-of-scope
 * code. The fields firstValidAlter and hasAlterTable pass state from TransformAlterActions back to
 * ReplaceTopLevel. ReplaceTopLevel uses them to put one deprecated-external-table warning above
 * the first plain ALTER TABLE, then resets both fields before the next statement.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using Miberia.GP.Script.Ast;
using Miberia.GP.Sql.Ast;
using System.Collections.Generic;
using System.Linq;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using AnsiAst = Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST;
using SnowFlake.Common;
using AssessmentStatus = Miberia.Assessment.AssessmentMode.Model.AssessmentStatus;
using Zenletia.Common.Tools.PrettyPrinter;
using System.Collections.Immutable;
using Miberia.Snow.Assessment;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Issues;
using Miberia.Snow.Common.Replacers.Renaming;

namespace Miberia.Snow.GPToSnow
{
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    public class GPAlterExternalTableReplacer : TopLevelUnitMultiReplaceAstDelegate<GPsStatWithTermination, GPsStat, GPToSnowContext>
    {
        /// <summary>
        /// Index in the emitted list of the first action turned into a plain ALTER TABLE. Each
        /// action yields exactly one statement, so the action index equals the list index: actions
        /// [OWNER TO, ADD COLUMN] give 1.
        /// </summary>
        private int firstValidAlter;
        /// <summary>
        /// Becomes true once any non-OWNER action of the current statement has been rebuilt, and
        /// tells ReplaceTopLevel whether a warning is needed.
        /// </summary>
        private bool hasAlterTable;
        GPsEmit gp = GPsEmit.Instance;

        /// <summary>
        /// Imported with AllowDefault, so MEF leaves it null when nothing exports the contract.
        /// </summary>
        private readonly IOutOfScopeCodeUnitCalculator outOfScopeCodeUnitCalculator;

        [ImportingConstructor]
        public GPAlterExternalTableReplacer(
            [Import(AllowDefault = true)] IAssessmentConfigurationProvider configurationProvider,
            [Import("Unit", AllowDefault = true)] ISqlCodeUnitStateHandler codeUnitStateHandler,
            [Import("RenamingData", AllowDefault = true)] RenamingDataObject renamingData,
            [Import(AllowDefault = true)] IOutOfScopeCodeUnitCalculator outOfScopeCodeUnitCalculator)
            : base(configurationProvider, codeUnitStateHandler, renamingData)
        {
            this.outOfScopeCodeUnitCalculator = outOfScopeCodeUnitCalculator;
        }

        protected override ICompound GetTopLevelNode(GPsStatWithTermination node, GPToSnowContext ctx) =>
            node.Stat;

        /// <summary>
        /// Only statements whose inner statement is a GPAlterExternalTable are handled.
        /// </summary>
        protected override bool IsApplicable(GPsStatWithTermination node, GPToSnowContext context)
        {
            return node.Stat is GPAlterExternalTable;
        }

        protected override void EnterNodeExt(GPsStatWithTermination node, GPToSnowContext ctx)
        {
            // The whole statement is rebuilt in ReplaceTopLevel, so the visitor does not descend
            // into its nested nodes.
            ctx.Visitor.SkipChildren();
        }

        protected override bool ReplaceTopLevel(GPsStatWithTermination node, GPToSnowContext ctx, out GPsStat[]? result)
        {
            var sqlNodeToReplace = (GPAlterExternalTable)node.Stat;
            List<GPsStat> listEmit = TransformAlterActions(sqlNodeToReplace, ctx);
            if(hasAlterTable)
            {
                // Only one warning is added for each source statement, above the first plain ALTER
                // TABLE; OWNER TO statements carry their own warning.
                EwiProcessor.AddEwiDecoration(listEmit[firstValidAlter], ctx, Issues.IssueName.DeprecatedExternalTable, CommentPos.Before);
                // The replacer instance keeps these fields between statements. Resetting them
                // stops a later statement that has only OWNER TO actions from getting a warning at
                // a stale index.
                firstValidAlter = 0;
                hasAlterTable = false;
            }

            // Marks the source node as transformed for assessment before the replacement list is
            // returned.
            ctx.OriginalNode.MarkTransformation(ctx);

            result = [.. listEmit];
            return true;
        }

        private List<GPsStat> TransformAlterActions(GPAlterExternalTable alterExternalTable, GPToSnowContext ctx) 
        {
            List<GPsStat> listEmit = new();
            // The table name is wrapped once in a one-element comma sequence and reused by every
            // statement emitted below.
            var tableName = Sequence.Create<SqlName, SqlComma>(alterExternalTable.TableName);
            var alterActions = alterExternalTable.AlterTableAction;
            for (int cont = 0; cont < alterActions.Count; cont++)
            {
                var action = alterActions[cont];
                // OWNER TO cannot be expressed as a plain ALTER TABLE, so it is kept and commented
                // out instead.
                if (action is PgAlterTableOwnerTo)
                {
                    var alterTable = CreateNewAlterExternalOwnerTo((PgAlterTableOwnerTo)action, tableName, ctx);
                    var statement = gp.StatWithTermination(alterTable);
                    listEmit.Add(statement);
                }
                else
                {
                    var alterTable = CreateNewAlterTable(action, tableName);
                    var statement = gp.StatWithTermination(alterTable);
                    listEmit.Add(statement);
                    // Only the first qualifying action records its index; later ones leave
                    // firstValidAlter unchanged.
                    if (!hasAlterTable)
                    {
                        firstValidAlter = cont;
                    }
                    hasAlterTable = true;
                }
            }
            return listEmit;
        }



        /// <summary>
        /// Wraps the single action in a comma sequence and builds an ALTER TABLE with default
        /// comments.
        /// </summary>
        private SqlAlterTableStatement CreateNewAlterTable(SqlAlterTableAction node, Sequence<SqlName, SqlComma> tableName)
        {
            var alterAction = Sequence.Create<SqlAlterTableAction, SqlComma>(node);
            Comments comments = default;
            return Sql.AlterTableStatement(tableName, alterAction, comments);
        }

        /// <summary>
        /// Builds a one-action ALTER EXTERNAL TABLE from the first table name, adds an owner
        /// warning, comments the statement out, marks the action not supported and registers the
        /// statement's lines as out of scope.
        /// </summary>
        private GPAlterExternalTable CreateNewAlterExternalOwnerTo(SqlAlterTableAction node, Sequence<SqlName, SqlComma> tableName, GPToSnowContext ctx)
        {
            var alterAction = Sequence.Create<SqlAlterTableAction, SqlComma>(node);
            var alterTable = GPEmit.Instance.AlterExternalTable(tableName.FirstOrDefault(), alterAction);
            EwiProcessor.AddEwiDecoration(alterTable, ctx, Issues.IssueName.CommentedOutOwner, CommentPos.Before, "ALTER EXTERNAL TABLE OWNER");
            // Commenting out keeps the statement visible in the output while leaving it inactive.
            PrettyPrinter.CommentOut(ctx.ItemInstance, alterTable);
            node.MarkTransformation(ctx, AssessmentStatus.NotSupported);
            outOfScopeCodeUnitCalculator.AddOutOfScopeLinesOfCode(alterTable, ctx.LocatorToken);
            return alterTable;
        }
    }
}
