using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Script.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.T12ToPython
{
    /// <summary>
    /// Exported through MEF; the importing constructor receives the EWI processor and the label
    /// handler from the container.
    /// </summary>
    [Export]
    public sealed class LabelStatementTransformer
    {
        private readonly IEwiProcessor ewiProcessor;
        private readonly ILabelHandler labelHandler;

        [ImportingConstructor]
        public LabelStatementTransformer(IEwiProcessor ewiProcessor, ILabelHandler labelHandler)
        {
            this.ewiProcessor = ewiProcessor;
            this.labelHandler = labelHandler;
        }

        private bool IsLastLabel
        { get; set; }

        public LabelValue CreateLabelValue(TdsLabel labelNode, IEnumerable<ITdsScriptStatement> labelStats)
        {
            return new LabelValue(labelNode, new List<ITdsScriptStatement>(labelStats));
        }

        /// <summary>
        /// Represents the statements that should be landed in the label definition.
        /// </summary>
        /// <param name="node">Statement that represents the main node</param>
        /// <param name="ctx">T12ToPythonContext</param>
        /// <param name="statsToInsertInTryBuilder">Statements for the try block builder personalized</param>
        /// <param name="localCtx">Declared statements that may be used with labels in certain cases.</param>
        /// <returns>The new subset of statements that should land in the label definition</returns>
        public IEnumerable<ITdsScriptStatement> ProcessStatsAndSetTargets(TdsUnit node, List<Miberia.Python.AST.PyFuncDef2.Builder> labelsDefinitions, T12ToPythonContext ctx, SequenceBuilder<Miberia.Python.AST.PyStat> statsToInsertInTryBuilder, ref SourceContextStruct localCtx)
        {
            // newStats receives the statements before the first label; they are emitted into the
            // try block ahead of the first label's call, which runs when they fall through to it.
            var labelData = this.labelHandler.GetLabelsWithStats(node.Stats.OfType<ITdsScriptStatement>(), out var newStats);

            //Set the target labels to the initial code and unreacheable code.
            foreach (var stat in newStats)
            {
                stat.SetTarget(statsToInsertInTryBuilder, ctx);
            }

            // With no labels, only the statements outside labels are targeted and no label
            // functions are created.
            if (labelData != null && labelData.Any())
            {
                //Add Reference to continue execution
                labelData[0].LabelNode.SetTarget(statsToInsertInTryBuilder, ctx);
                // Duplicate detection runs on the upper-cased label names before any function is
                // built, because CreateFunctionFromLabel looks up the renamed names through
                // ctx.RepeatedLabelUtils.
                FindRepeatedLabels(ctx, labelData.Select(element => TdsDotCommandSection.NameOf(element.LabelNode).ToUpper()).ToList());
                CreateFunctionsForLabels(node, labelData, labelsDefinitions, ctx, ref localCtx);

            }

            return newStats;

        }

        public void AddFinalStatementsForFunctions(ref SourceContextStruct localCtx)
        {
            // BuilderStatsFunction and FinalStat are filled in pairs by CreateFunctionFromLabel,
            // so index i in each list belongs to the same label body. Both lists are cleared
            // afterwards so the calls are not appended a second time.
            for (int i = 0; i < localCtx.BuilderStatsFunction.Count; i++)
            {
                localCtx.BuilderStatsFunction[i].Add(localCtx.FinalStat[i]);
            }
            localCtx.BuilderStatsFunction.Clear();
            localCtx.FinalStat.Clear();
        }
        /// <summary>
        /// Defines and replac the function names for repeated labels
        /// </summary>
        /// <param name="ctx">T12ToPythonContext</param>
        /// <param name="labelsData">List of the labels</param>
        private void FindRepeatedLabels(T12ToPythonContext ctx, List<string> labelsData)
        {
            int labelsCount = labelsData.Count;
            // For labels [A, B, A, A], the first pass renames index 2 to MSC_A_1 and index 3 to
            // MSC_A_2. Once renamed, those entries no longer match "A", so later passes leave them
            // alone.
            for (int i = 0; i < labelsCount - 1; i++)
            {
                int repeatedLabelIndex = 1;
                string label = labelsData[i].ToString();

                for (int j = i + 1; j < labelsCount; j++)
                {
                    // IndexOf starts at j, so it can return an index beyond j. A later j then
                    // finds that entry already renamed or finds the next copy, which is why each
                    // duplicate is renamed only once.
                    int index = labelsData.IndexOf(label, j);

                    if (index >= 0)
                    {
                        string newName = $"MSC_{labelsData[index]}_{repeatedLabelIndex}";
                        repeatedLabelIndex++;
                        ctx.RepeatedLabelUtils.InsertLabel(labelsData[index], newName);
                        labelsData[index] = newName;
                    }
                }
            }
            // ClearModifiedLabels runs after all renames are registered; this does not stop
            // ContainsLabel or GetNameForLabel from being used later in ValidateFunctionName.
            ctx.RepeatedLabelUtils.ClearModifiedLabels();
        }

        /// <summary>
        /// Creates the functions that represent all the labels.
        /// </summary>
        /// <param name="node">Main node present in the unit</param>
        /// <param name="labelData">Information of the label or labels to be transformed</param>
        /// <param name="labelsFunction">List of current functions for all the labels</param>
        /// <param name="ctx">T12ToPythonContext</param>
        /// <param name="localCtx">Declared statements that may be used with labels in certain cases.</param>
        private void CreateFunctionsForLabels(TdsUnit node, IList<LabelValue> labelInfo, List<Miberia.Python.AST.PyFuncDef2.Builder> labelsDef, T12ToPythonContext ctx, ref SourceContextStruct localCtx)
        {
            var finalLabelIndex = labelInfo.Count - 1;
            // next always equals i + 1; on the last label it passes finalLabelIndex, so no
            // following function is chained.
            for (int i = 0, next = 1; i <= finalLabelIndex; i++, next++)
            {
                var nextNameFunction = next <= finalLabelIndex ? TdsDotCommandSection.NameOf(labelInfo[next].LabelNode).ToUpper() : string.Empty;
                // Set before each call so that an empty last label gets a quit call rather than no
                // body at all.
                IsLastLabel = i == finalLabelIndex;
                CreateFunctionFromLabel(node, labelInfo[i], ctx, labelsDef, ref nextNameFunction, ref localCtx);
            }
        }
        /// <summary>
        /// Creates a function starting from the segments of code that compose the label.
        /// </summary>
        /// <param name="labelInfo">Information of the label to be transformed</param>
        /// <param name="target">List of current functions for all the labels</param>
        /// <param name="nextNameFunction">Name of the function that should be executed right after the current is finalized</param>
        /// <param name="ctx">T12ToPythonContext</param>
        /// <param name="localCtx">Declared statements that may be used with labels in certain cases.</param>
        private void CreateFunctionFromLabel(TdsUnit node, LabelValue labelInfo, T12ToPythonContext ctx, List<Miberia.Python.AST.PyFuncDef2.Builder> target, ref string nextNameFunction, ref SourceContextStruct localCtx)
        {
            //Copy comments
            var comments = CommentUtils.CopyNodeComments(labelInfo.LabelNode, ctx.EmbeddedCommentsBehavior);
            var labelName = TdsDotCommandSection.NameOf(labelInfo.LabelNode).ToUpper();

            //Create function declaration
            var funValue = new Miberia.Python.AST.PyFuncDef2.Builder().AddOriginalComments<Miberia.Python.AST.PyFuncDef2.Builder, Miberia.Python.AST.PyFuncDef2>(comments, Miberia.Python.AST.PyLanguageServices.Instance);
            target.Add(funValue);

            // Both names go through the duplicate mapping, so a renamed label and the call that
            // chains to it use the same MSC_ name.
            ValidateFunctionName(node, ref nextNameFunction,ref labelName, ctx, funValue);
            funValue.Name = labelName;
            var body = funValue.GetBodyBuilder();

            var bodyStats = body.StatsBuilder;
            const string SnowConvertModuleQuitFunction = "quit_application";
            bool insertNextNameFunction = true;

            if (labelInfo.LabelStats.Any())
            {
                foreach (ITdsScriptStatement statement in labelInfo.LabelStats)
                {
                    statement.SetTarget(bodyStats, PyDefaults.DefaultStatement, ctx);
                    //Validates if the next statement is goto in order to validate the reference to the call of the newt function.
                    if (statement is TdsStatementSColon statementSColon && statementSColon.Statement is TdsGoto gotostm)
                    {
                        // Only the last goto in the label decides this, because each goto
                        // overwrites the flag.
                        insertNextNameFunction = ShouldAddReference(gotostm, nextNameFunction);
                    }

                }
            }
            else if (IsLastLabel)
            {
                // An empty body on the final label would leave nothing to run, so the helper
                // module's quit_application is called instead.
                bodyStats.Add(Utilities.CreateFunctionCall(ctx.SnowConvertHelperModuleName, SnowConvertModuleQuitFunction));
            }


            //will add the current include if exist and is necessary
            if (!string.IsNullOrEmpty(nextNameFunction) & (insertNextNameFunction))
            {
                localCtx.BuilderStatsFunction.Add(bodyStats);
                localCtx.FinalStat.Add(Utilities.CreateFunctionCall(null, nextNameFunction));
            }

            // Resets the caller's copy through ref; the next loop iteration computes the name
            // again anyway.
            nextNameFunction = string.Empty;
        }

        private void ValidateFunctionName(TdsUnit node, ref string nextNameFunction, ref string currentFunctionName, T12ToPythonContext ctx, Miberia.Python.AST.PyFuncDef2.Builder builder)
        {
            if (ctx.RepeatedLabelUtils.ContainsLabel(currentFunctionName))
            {
                //Get the new name of the method following the duplicate labels
                var newFunctionName = ctx.RepeatedLabelUtils.GetNameForLabel(currentFunctionName);
                currentFunctionName = newFunctionName;

            }

            if (ctx.RepeatedLabelUtils.ContainsLabel(nextNameFunction))
            {
                nextNameFunction = ctx.RepeatedLabelUtils.GetNextLabelName(nextNameFunction);
            }
        }
        private bool ShouldAddReference(TdsGoto gotoNode, string nextNameFunction)
        {
            var gotoName = TdsDotCommandSection.NameOf(gotoNode);
            // A goto with no resolvable name does not suppress the chained call.
            if (gotoName is null)
            {
                return true;
            }
            // The comparison is case-insensitive only on the goto side; nextNameFunction was
            // upper-cased, or mapped, by the caller.
            return !gotoName.ToUpper().Equals(nextNameFunction);
        }
    }
}
