/*
 * Rewrites an Oracle SQL*Plus SPOOL statement into one or more terminated Snowflake script
 * statements, each spool carrying a SqlPlusStatementSpoil EWI. A replace or append option emits a
 * system delete command on the file before the spool. An OFF or OUT option turns into SPOOL OFF,
 * and any other option spools to the file name. Each new statement is wrapped with a null
 * termination, and the original node is marked as migrated for assessment.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Ora.Script.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Common.Replacers.Renaming;
using Miberia.Snow.Issues;
using SnowFlake.Common.Script.Ast;
using Miberia.SnowFlake.Script.Ast;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using static Miberia.Snow.Common.BaseReplaceAstDelegate<
                                Miberia.Ora.Script.Ast.OrasStatWithTermination,
                                Miberia.Ora.Script.Ast.OrasStatWithTermination,
                                Miberia.Snow.OraToSnow.OraToSnowContext>;


namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OrasSpoolReplacer :
        TopLevelUnitMultiReplaceAstDelegate<OrasStatWithTermination, OrasStatWithTermination, OraToSnowContext>
    {
        /// <summary>
        /// Used as the first text argument of the generated system command, in front of the file
        /// name.
        /// </summary>
        private const string SystemDeleteOption = "del";
        // Ahead of 187's SqlStatWithTerminationReplacer (Medium, every terminated statement, exported first): it rewraps
        // a SPOOL without ';' as a Snowflake terminated statement, which this replacer's node type no longer matches.
        public override PriorityLevel SCPriority => PriorityLevel.High;


        /// <summary>
        /// All three imports allow defaults, so null may reach the base constructor when no export
        /// is found.
        /// </summary>
        [ImportingConstructor]
        public OrasSpoolReplacer(
                        [Import(AllowDefault = true)] IAssessmentConfigurationProvider configurationProvider,
                        [Import("Unit", AllowDefault = true)] ISqlCodeUnitStateHandler codeUnitStateHandler,
                        [Import("RenamingData", AllowDefault = true)] RenamingDataObject renamingData)
            : base(configurationProvider, codeUnitStateHandler, renamingData)
        {
        }

        /// <summary>
        /// Applies only when the terminated statement wraps a SPOOL command.
        /// </summary>
        protected override bool IsApplicable(OrasStatWithTermination node, OraToSnowContext context)
        {
            return node.Stat is OrasSpool;
        }

        protected override void BeforeChildren(OrasStatWithTermination node, OraToSnowContext ctx)
        {
            ctx.Visitor.SkipChildren();
            base.BeforeChildren(node, ctx);
        }

        /// <summary>
        /// The inner SPOOL, not its termination wrapper, is given to the base as the top-level
        /// node.
        /// </summary>
        protected override ICompound GetTopLevelNode(OrasStatWithTermination node, OraToSnowContext ctx)
        {
            return node.Stat;
        }

        /// <summary>
        /// For example, a SPOOL with file out.log and option REPLACE yields a system "del out.log"
        /// statement followed by a spool to out.log, while SPOOL OFF yields a single SPOOL OFF.
        /// </summary>
        protected override bool ReplaceTopLevel(OrasStatWithTermination node, OraToSnowContext ctx, out OrasStatWithTermination[] result)
        {
            var newStatements = new List<IScriptTopLevelElement>();

            if (node.Stat is OrasSpool spoolCommand)
            {
                // The helper returns a new list. Without a SPOOL the list stays empty and the
                // result is an empty array.
                newStatements = GetNewSpoolStatements(spoolCommand);

                foreach (var newStatement in newStatements)
                {
                    // Only spool statements get the EWI; a preceding system command does not.
                    if (newStatement is SfsSpool sfsSpool)
                    {
                        EwiProcessor.AddEwiDecoration(sfsSpool, ctx, IssueName.SqlPlusStatementSpoil, CommentPos.Above,
                            "SPOOL STATEMENT");
                    }
                }
            }

            // A null termination is passed for each wrapper.
            result = newStatements.ConvertAll(statement => Ora.Script.Ast.OrasEmit.Instance.StatWithTermination(statement, null))
                .ToArray();
            ctx.OriginalNode.MarkTransformation(ctx, AssessmentStatus.Migrated, false);
            return true;
        }

        private static List<IScriptTopLevelElement> GetNewSpoolStatements(OrasSpool spoolCommand)
        {
            var result = new List<IScriptTopLevelElement>();

            // A missing file name becomes an empty string, which then goes into the delete command
            // and the spool identifier.
            var fileName = spoolCommand.FileName.Value?.Name.Text ?? string.Empty;

            // REP, REPLACE, APP and APPEND all put the delete command before the spool.
            if (IsReplaceOption(spoolCommand.SpoolOption.Value))
            {
                result.Add(CreateSystemCommand(fileName));
            }

            // With OFF or OUT the file name is ignored; any other option, including none, spools
            // to the file name.
            var spoolStatement = 
                IsOffOrOutOption(spoolCommand.SpoolOption.Value)
                    ? Sfs.Spool(Sfs.Keyword(Miberia.SnowFlake.Script.Ast.Keyword.Off))
                    : Sfs.Spool(Sfs.Ident(fileName));
            result.Add(spoolStatement);

            return result;
        }

        private static bool IsReplaceOption(OrasSpoolKeyword spoolOption)
        {
            // An option that is not an OrasKeyword gives a null Kind, so the pattern fails and no
            // delete is emitted.
            return (spoolOption as OrasKeyword)?.Kind is Ora.Script.Ast.Keyword.Rep or Ora.Script.Ast.Keyword.Replace
                or Ora.Script.Ast.Keyword.App or Ora.Script.Ast.Keyword.Append;
        }

        private static bool IsOffOrOutOption(OrasSpoolKeyword spoolOption)
        {
            return (spoolOption as OrasKeyword)?.Kind is Ora.Script.Ast.Keyword.Off or Ora.Script.Ast.Keyword.Out;
        }

        private static SfsSystem CreateSystemCommand(string fileName)
        {
            // The argument order is the delete option followed by the file name.
            List<SfsTextArgument> arguments = new List<SfsTextArgument>
            {
                Sfs.TextArgument(SystemDeleteOption),
                Sfs.TextArgument(fileName)
            };
            return Sfs.System(arguments);
        }
    }
}
