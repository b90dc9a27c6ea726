/*
 * Turns a parsed script unit into a Python program module. Transform fills the program slot with a
 * version comment, import lines, a module-level `con = None`, a `main` function, any label
 * functions and a `__main__` guard. `main` first calls configure_log and log_on, then runs the
 * converted statements, and ends with quit_application. Where the child statements are sent
 * depends on the file language: BTEQ goes through the label transformer, TPT goes to the program
 * slot, and every other language goes to `main`'s body. EnterNode opens a replacer scope around
 * the children and AfterChildren closes it, after running the BTEQ final statements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.T12Data.Script.Ast;
using Miberia.Python.AST;
using Miberia.Snow.T12ToSnow;
using Miberia.Snow.Common;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.T12ToPython
{
    /// <summary>
    /// Registered with composition under the "Script-&gt;Python" contract as an extensible AST
    /// delegate for TdsUnit nodes.
    /// </summary>
    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsUnitTransformer : TdBaseTransformAstDelegate<TdsUnit, T12ToPythonContext, SourceContextStruct>
    {
        /// <summary>
        /// Header text stating the version of the SnowConvert Python Helpers
        /// </summary>
        internal const string HelpersVersion = "*** Generated code is based on the SnowConvert Python Helpers version {0} ***";

        /// <summary>
        /// Dotted module name used as one name in every import line built by CreateModules and
        /// InsertExecFileImport.
        /// </summary>
        private const string ModuleName = "snowconvert.helpers";

        const string Script = "SCRIPT";

        readonly LabelStatementTransformer LabelStatementTransformer;

        protected ISqlCodeUnitStateHandler CodeUnitStateHandler => codeUnitStateHandler;
        readonly ISqlCodeUnitStateHandler codeUnitStateHandler;

        readonly Dictionary<string, TopLevelType> scriptsTopLevelTypes = new Dictionary<string, TopLevelType>(StringComparer.OrdinalIgnoreCase){
            { "BTEQ", TopLevelType.Bteq },
            { "FLOAD", TopLevelType.FLoad },
            { "MLOAD", TopLevelType.MLoad },
            { "TPUMP", TopLevelType.Tpump },
            { "TPT", TopLevelType.Tpt },
        };

        /// <summary>
        /// Composition builds the instance through this constructor. Both imports allow defaults,
        /// so composition succeeds even when no export matches. The state handler comes from the
        /// contract named "Unit".
        /// </summary>
        [ImportingConstructor]
        public TdsUnitTransformer([Import(AllowDefault = true)]LabelStatementTransformer labelStatementTransformer,
            [Import(@"Unit", AllowDefault = true)] ISqlCodeUnitStateHandler codeUnitStateHandler)
        {
            this.LabelStatementTransformer = labelStatementTransformer;
            this.codeUnitStateHandler = codeUnitStateHandler;
        }

        protected override void EnterNode(TdsUnit node, T12ToPythonContext ctx, ref SourceContextStruct localCtx)
        {
            // The unit is registered before its scope opens, and the scope stays open until
            // AfterChildren, so the whole child walk happens inside it.
            CodeUnitStateHandler.AddCodeUnit(node, ctx.T12ToSnowReplacerContext);
            ctx.T12ToSnowReplacerContext.TryOpenScope(node);
        }

        protected override void AfterChildren(TdsUnit node, T12ToPythonContext ctx, ref SourceContextStruct localCtx)
        {
            // BTEQ label final statements are added before the base call and before the scope
            // closes.
            ActionsToDoAfterChildren(ctx, ref localCtx);
            base.AfterChildren(node, ctx, ref localCtx);
            ctx.T12ToSnowReplacerContext.TryCloseScope(node);
        }

        protected override bool IsApplicable(TdsUnit delegator, T12ToPythonContext context, out SourceContextStruct localCtx)
        {

            // Each unit gets a fresh struct with empty lists, which the label transformer fills
            // through the ref parameter. Returning true means every TdsUnit is handled here.
            localCtx = new SourceContextStruct();
            localCtx.BuilderStatsFunction = new List<SequenceBuilder<PyStat>>();
            localCtx.FinalStat = new List<PyStat>();

            return true;
        }

        protected override void Transform(TdsUnit node, IBuilderSlot target, T12ToPythonContext ctx, ref SourceContextStruct localCtx)
        {
            //main
            PyFuncDef2.Builder funcMain = new PyFuncDef2.Builder { Name = "main" };
            // Puts a shell-variable issue comment above the `def main` when the unit's text
            // matches the shell-variable pattern.
            AddShellVariablesEwi(funcMain, node, ctx);
            var builderFuncList = new List<PyFuncDef2.Builder>();
            // configure_log and log_on go into this list first, so they come before any converted
            // statement sent to main's body.
            var mainBodyStats = funcMain.GetBodyBuilder().StatsBuilder;

            //CreateStatsfunction
            InsertInMainfunction(ctx, mainBodyStats);
            //create stat quit application
            var quitTranformation = Utilities.CreateFunctionCall(ctx.SnowConvertHelperModuleName, "quit_application");

            //program
            var programSlot = ((IBuilderSlot<PyProgram>)target).GetBuilder(PyProgram.Factory).StatsBuilder;

            // Directs the child statements to main, to label functions, or nowhere yet (TPT),
            // according to the file language.
            TransformationForBteq(node, ctx, builderFuncList, mainBodyStats, programSlot, ref localCtx);

            // Stored on the context for the later handling of drop statements on these tables.
            ctx.DropTablesNamesToComment = GetTablesNamesToComment(node);

            // On build starting, it appends quit_application after the last statement unless it is already there
            funcMain.OnBuildStarted = (BaseBuilder build) =>
            {
                // This callback runs when main's builder starts building, after children have
                // added their statements. That is why the quit check can't be done right here.
                var index = (build as PyFuncDef2.Builder).GetBodyBuilder().StatsBuilder.Count;
                var bodyBuilder = (build as PyFuncDef2.Builder).GetBodyBuilder().StatsBuilder;

                if (bodyBuilder is null) return;

                // A last statement counts as a quit only if it is an expression statement whose
                // first trailer is a member access named quit_application, ignoring case. For
                // example, `helpers.quit_application()` counts and no second call is added, while
                // anything else gets the call appended.
                var lastStatment = (bodyBuilder[index - 1] as PyExprStat)?.Expr as PyExprAtomExpr;

                var lastIsQuit = lastStatment?.Trailers.Trailers.FirstOrDefault() is PyMemberAccessExpr member &&
                    string.Equals(member.Member.Text, "quit_application", StringComparison.OrdinalIgnoreCase);

                if (!lastIsQuit)
                {
                    bodyBuilder.Add(quitTranformation);
                }
            };
            // main is added as a builder, so its body can still grow and its OnBuildStarted check
            // runs later.
            InsertSourceStatements(programSlot, funcMain, builderFuncList);
            // For TPT, statements target the program slot itself, so job definitions sit at module
            // level while main only instantiates jobs and runs their steps. They are handed on after
            // the imports and con are in the slot: a job class is inserted at its place among them.
            SetTargetForTpt(node, ctx, programSlot, mainBodyStats);
            // Runs last, after the imports, con and main are already in the program slot, so label
            // inserts see the finished slot.
            CollectInformation(node, ctx, programSlot);
        }

        private void ActionsToDoAfterChildren(T12ToPythonContext ctx, ref SourceContextStruct localCtx)
        {
            if (ctx.CurrentFileLanguage == FileExtensions.BTEQ)
            {
                LabelStatementTransformer.AddFinalStatementsForFunctions(ref localCtx);
            }
        }

        private void AddTableNameToList(TdsTableName tdsTableName, List<string> list)
        {
            // Qualifies the name when a database is given. For example, database "stage" and table
            // "errs" give "stage.errs", while "errs" alone stays "errs".
            list.Add(tdsTableName.DBName.HasValue ? $"{tdsTableName.DBName.Value.DBName.Text}.{tdsTableName.TableName.Text}" : $"{tdsTableName.TableName.Text}");
        }

        private void CollectInformation(TdsUnit node, T12ToPythonContext ctx, SequenceBuilder<PyStat> sourceStatements)
        {
            switch (ctx.CurrentFileLanguage)
            {
                case FileExtensions.MultiLoad:
                case FileExtensions.FastLoad:
                    // Relations are filled first so the two following calls, which get the same
                    // context, can see them.
                    CollectLabelLayoutRelations(node.Stats, ctx);
                    LayoutStatementTransformer.Instance.ObtainLayoutPattern(node.Stats, ctx);
                    TdsDmlLabelStatementTransformer.Instance.TransformLabelsWithInsert(node.Stats, sourceStatements, ctx);
                    break;
            }
        }

        private void CollectLabelLayoutRelations(Sequence<IScriptStat> statements, T12ToPythonContext context)
        {
            foreach (var stat in statements)
            {
                if (stat is TdsStatementSColon statementSColon)
                {
                    // Both the MultiLoad and the TPump import forms carry a common import part.
                    // Other statements give null and are skipped.
                    TdsCommonImport commonImport = (statementSColon.Statement as TdsMLImport)?.CommonImport
                        ?? (statementSColon.Statement as TdsTPImport)?.CommonImport;

                    if (commonImport is not null)
                    {
                        // The first layout-name part of the import is taken as the layout for all
                        // its APPLY labels.
                        var layoutName = (TdsCommonImportLayoutName)commonImport.Parts.FirstOrDefault(x => x is TdsCommonImportLayoutName);
                        foreach (var apply in commonImport.ApplyNode)
                        {
                            // Indexer assignment means a label applied again in a later import
                            // maps to that later layout instead of adding a duplicate.
                            context.PatternTransformationState
                                .LabelLayoutRelations[apply.Label.Text] = layoutName.LayoutName.Text;
                        }
                    }
                }
            }
        }

        private PyStat CreateCommentsForHelpersVersion()
        {
            // Fills the {0} slot of the header text with the fixed helper version.
            return Utilities.CreateComments(string.Format(HelpersVersion, "3.0.0"));
        }

        private PyStat CreateCon()
        {
            // Emits `con = None`, which InsertSourceStatements places after the imports and before
            // main.
            var left = Py.SingleAccess(Py.Name("con"));
            var simpleLiteral = PyEmit.Instance.ExprAtomExpr(PyEmit.Instance.SimpleLiteralExpr(PyLiteral.None));
            var assignment = PyEmit.Instance.Assignment2(left, simpleLiteral);
            return assignment;
        }

        private PyStat CreateConfigureLog(string helperName)
        {
            return Utilities.CreateFunctionCall(helperName, "configure_log");
        }

        private PyImportFromDotName CreateFromModuleImport(string module, string submodule)
        {
            // Builds `from <module> import <submodule>`. For example, (ModuleName, "Export") gives
            // the line noted in CreateModules.
            var importAsName = Py.ImportFromAsNames(Sequence.Create<PyImportFromAsName, PyComma>(
                        Py.ImportFromAsName(Py.Name(submodule))));
            return PyEmit.Instance.ImportFromDotName(Py.ImportFromAsNameSeq(importAsName),
                                                     dottedName: Py.DottedName(Sequence.Create<PyName, PyDot>(Py.Name(module))));
        }

        private PyImportName CreateImportModule(string singleAccess, string memberAccess = null)
        {
            // memberAccess is added before singleAccess, so CreateImportModule("b", "a") gives
            // `import a.b`, and a null memberAccess gives just `import b`.
            var path = new List<PyName>();
            if (memberAccess != null) path.Add(Py.Name(memberAccess));
            path.Add(Py.Name(singleAccess));
            var dottedName = Py.DottedName(Sequence.Create<PyName, PyDot>(path));
            return PyEmit.Instance.ImportName(Sequence.Create<PyDottedAsName, PyComma>(Py.DottedAsName(dottedName)));
        }

        private PyStat CreateLogOn(string helperName)
        {
            // The call comes back as an expression statement. Its expression is reused as the
            // right side, giving `con = <helper>.log_on()`.
            PyStat functionCall = Utilities.CreateFunctionCall(helperName, "log_on");
            var left = Py.SingleAccess(Py.Name("con"));
            var assignment = PyEmit.Instance.Assignment2(left, ((PyExprStat)functionCall).Expr);
            return assignment;
        }

        private PyStat CreateMainIf()
        {
            // Builds `if __name__ == "__main__": main()`. A null helper name yields a bare call to
            // main.
            return PyEmit.Instance.If2(PyEmit.Instance.Eq(PyEmit.Instance.SingleAccess("__name__"), PyEmit.Instance.SimpleLiteralExpr("__main__")),
                                  PyEmit.Instance.Block(Utilities.CreateFunctionCall(null, "main")), null);
        }

        private PyStat[] CreateModules()
        {
            PyImportName mOs = CreateImportModule("os");//import os
            PyImportName mSys = CreateImportModule("sys");//import sys
            PyImportName helpersModule = CreateImportModule(ModuleName);//import snowconvert.helpers
            var importExport = CreateFromModuleImport(ModuleName, "Export");//from snowconvert.helpers import Export
            var importExec = CreateFromModuleImport(ModuleName, "exec");//from snowconvert.helpers import exec
            var importBeginLoading = CreateFromModuleImport(ModuleName, "BeginLoading");//from snowconvert.helpers import BeginLoading
            var importMessageOut = CreateFromModuleImport(ModuleName, "MessageOut");//from snowconvert.helpers import MessageOut
            // The array order becomes the order of the import lines in the output.
            return new PyStat[] { mOs, mSys, helpersModule, importExport, importExec, importBeginLoading, importMessageOut };
        }

        /// <summary>
        /// Returns the table names that need to be commented out in case of dropping tables, and commenting 
        /// drop table when it's not declared. These tables are: MLOAD work tables and error tables, FLOAD error tables and TPUMP error tables
        /// </summary>
        private List<string> GetTablesNamesToComment(TdsUnit node)
        {
            var result = new List<string>();
            // The searcher walks the whole unit and runs the matching spec for each of the four
            // node kinds. Every table found is appended, and duplicates are kept.
            var searcher = new Searcher<SearchState>()
            {
                Spec = Spec.New<TdsMLWorkTables, SearchState>((sa, state) =>
                {
                    foreach (var item in sa.TablesName)
                    {
                        AddTableNameToList(item, result);
                    }
                })
                | Spec.New<TdsMLErrorTables, SearchState>((sa, state) =>
                {
                    foreach (var item in sa.TablesNames)
                    {
                        // Error tables come in pairs, and both names of each pair are added.
                        AddTableNameToList(item.TableName01, result);
                        AddTableNameToList(item.TableName02, result);
                    }
                })
                | Spec.New<TdsFLBeginLoading, SearchState>((sa, state) =>
                {
                    AddTableNameToList(sa.ErrorTableName01, result);
                    AddTableNameToList(sa.ErrorTableName02, result);
                })
                | Spec.New<TdsTPumpErrorTable, SearchState>((sa, state) =>
                {
                    AddTableNameToList(sa.TableName, result);
                })
            };
            searcher.Execute(node);

            return result;
        }

        private void InsertInMainfunction(T12ToPythonContext ctx, SequenceBuilder<PyStat> statsToInsertInMainFunction)
        {
            // configure_log is added before log_on, so logging is set up before the connection is
            // opened.
            var configureLog = CreateConfigureLog(ctx.SnowConvertHelperModuleName);
            var logOn = CreateLogOn(ctx.SnowConvertHelperModuleName);
            statsToInsertInMainFunction.Add(configureLog);
            statsToInsertInMainFunction.Add(logOn);
        }

        private void InsertSourceStatements(SequenceBuilder<PyStat> sourceStatements, PyFuncDef2.Builder mainfunc, List<PyFuncDef2.Builder> labelsdefinitions)
        {
            var comments = CreateCommentsForHelpersVersion();
            // The version comment goes to index 0 so it stays above anything already placed in the
            // program slot; everything after it is appended in order: imports, con, main, label
            // functions, then the __main__ guard.
            sourceStatements.Insert(0, comments);
            var modules = CreateModules();
            var con = CreateCon();
            sourceStatements.AddRange(modules);
            sourceStatements.Add(con);
            sourceStatements.AddWithBuilder(mainfunc);
            // Label functions follow main in the order the label transformer produced them, ahead
            // of the guard.
            labelsdefinitions.ForEach(item => sourceStatements.AddWithBuilder(item));
            sourceStatements.Add(CreateMainIf());
        }

        private void SetTargetForTpt(TdsUnit node, T12ToPythonContext ctx, SequenceBuilder<PyStat> programSlot, SequenceBuilder<PyStat> mainfunc)
        {
            if (ctx.CurrentFileLanguage != FileExtensions.TPT)
            {
                return;
            }
            // TPT statements are only now directed to the program slot, after
            // InsertSourceStatements has filled it.
            node.Stats.SetTarget(programSlot, ctx);
            InsertTptStatementsInMain(node, mainfunc);
        }

        private void InsertTptStatementsInMain(TdsUnit node, SequenceBuilder<PyStat> mainfunc)
        {
            foreach (var item in node.Stats.OfType<TdsStatementSColon>())
            {
                if (item.Statement is TdsTptDefineJob tptDefineJob)
                {
                    // For a job named LOADJOB, main gets `_LOADJOB = LOADJOB()`, then
                    // `_LOADJOB.step1()` for each step in source order.
                    var namejob = tptDefineJob.JobName.Value.Name.Text;
                    var funcName = $@"_{namejob}";
                    var assigment = Py.Assignment2(Py.SingleAccess(Py.Name(funcName)),
                        Py.ExprAtomExpr(Py.SingleAccess(Py.Name(namejob)), Py.ArgumentList()));

                    mainfunc.Add(assigment);
                    // The step form is checked first. The APPLY form gives a single
                    // `_LOADJOB.apply()` call, and a job with neither gets only the instantiation.
                    if (tptDefineJob.ApplyOrStepSequence.HasValue2)
                    {
                        foreach (var step in tptDefineJob.ApplyOrStepSequence.Value2.Steps)
                        {
                            var stepName = step.StepName.Name.Text;
                            var functioncall = Utilities.CreateFunctionCall(funcName, stepName,
                                                Py.ArgumentList());
                            mainfunc.Add(functioncall);
                        }
                    }
                    else if (tptDefineJob.ApplyOrStepSequence.HasValue1)
                    {
                        var apply = Utilities.CreateFunctionCall(funcName, "apply", Py.ArgumentList());
                        mainfunc.Add(apply);
                    }
                }
            }
        }

        private void TransformationForBteq(TdsUnit node, T12ToPythonContext ctx, List<PyFuncDef2.Builder> labelsdefinition, SequenceBuilder<PyStat> statsToInsertInMainFunction, SequenceBuilder<PyStat> sourceStatements, ref SourceContextStruct localCtx)
        {
            if (ctx.CurrentFileLanguage == FileExtensions.BTEQ)
            {
                // The label transformer splits the statements between main's body and the label
                // function list, and it uses localCtx for final statements.
                LabelStatementTransformer.ProcessStatsAndSetTargets(node, labelsdefinition, ctx, statsToInsertInMainFunction, ref localCtx);
                InsertExecFileImport(node.Stats, sourceStatements);
            }
            else if (ctx.CurrentFileLanguage != FileExtensions.TPT)
            {
                // Non-BTEQ, non-TPT units send every statement into main after log_on. TPT is left
                // to SetTargetForTpt.
                node.Stats.SetTarget(statsToInsertInMainFunction, ctx);
            }
        }

        private void InsertExecFileImport(Sequence<IScriptStat> stats, SequenceBuilder<PyStat> sourceStatements)
        {
            // Only top-level statements are checked, and a single EXECUTE FILE is enough to add
            // one import.
            if (stats.FirstOrDefault(x => x is TdsStatementSColon semicolon
                                        && semicolon.Statement is TdsExecuteFile) is not null)
            {
                // Appended before InsertSourceStatements runs, so this import sits right after the
                // version comment.
                sourceStatements.Add(CreateFromModuleImport(ModuleName, "exec_file"));
            }
        }

        private void AddShellVariablesEwi(PyFuncDef2.Builder builder, TdsUnit node, T12ToPythonContext ctx)
        {
            // The unit is printed back to text and matched as a whole. With no match, main gets no
            // issue comment.
            if (!CommonUtils.TdShellVariablesRegex.IsMatch(NodePrinter.PrettyPrint(node)))
                return;

            var comment = EwiProcessor.ProcessEWI(node, ctx, Miberia.Snow.Issues.IssueName.SHELLVARIABLE_530);
            builder.AddCommentsAbove(PyLanguageServices.Instance, comment);
        }
    }
}
