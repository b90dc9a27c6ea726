/*
 * Replaces a Databricks implicit-imports element with a Jupyter Python cell whose statements
 * depend on the execution mode. In Conversion mode the original statements are dropped in favour
 * of an sfutils import followed by session setup nodes from SessionBuilderHelper. In any other
 * mode the original statements are kept and a spark assignment from the Snowpark Connect emit
 * utilities is appended. In Conversion mode the notebook cell counter, which JsonMemberReplacer
 * raises on each "command" member, is also lowered by one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Runtime.InteropServices;
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Snowflake.SnowConvert.Databricks.AST;
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.SqlLiterals;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.Jupyter.AST;
using Snowflake.SnowConvert.Python.SymbolTable;

using SmaContext = Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Databricks
{
    /*
    * PythonImplicitImportsElement replacer
    */
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    [Export("SnowparkConnect", typeof(IExtensibleAstDelegate))]
    public class DbxPythonImplicitImportReplacer : JsonReplacerBase<DbxPythonImplicitImportsElement, JupyterStringPythonElement>
    {
        public override bool Transform(DbxPythonImplicitImportsElement node, SmaContext.IPySclReplacerContext ctx, DbxPythonImplicitImportsElement originalNode, out JupyterStringPythonElement result)
        {
            // The choice depends only on ctx.ExecutionMode, not on which export invoked the
            // replacer.
            var statements = IsConversionMode(ctx)
                ? GenerateSnowparkApiStatements(node)
                : GenerateSnowparkConnectStatements(node);

            //NOTE: From this moment on, the last cell id will be incremented every time a new cell is processed
            if (IsConversionMode(ctx))
            {
                // Lowered once per implicit-imports element, and only in Conversion mode.
                ctx.CurrentNotebookCellId--;
            }

            // The new statement list goes into a copy of the element's program, and that copy is
            // what gets wrapped as a Jupyter Python element.
            var newProgram = node.Program.Copy(statements, null);
            result = Jupyter.StringPythonElement(newProgram);
            return true;
        }

        private static bool IsConversionMode(SmaContext.IPySclReplacerContext ctx)
            => ctx.ExecutionMode is Miberia.Common.Contracts.CodeProcessor.ExecutionMode.Conversion;

        //   When the Databricks implicit import represents a Snowpark API usage,
        //   prepend:
        //
        //      import sfutils
        //
        //   followed by the session setup statements.
        private List<PyStat> GenerateSnowparkApiStatements(DbxPythonImplicitImportsElement node)
        {
            // The import is created first so that it occupies index 0, ahead of the setup
            // statements.
            var sfutilsImportStat = EmitSfUtilsImportStat();

            var sessionSetupNodes = Utils.SessionBuilderHelper.AddingSetupSessionNodes(node);

            // One slot for the import plus one per setup node. For example, 3 setup nodes give a
            // list of 4.
            var sessionBuilderStatementsCount = 1 + sessionSetupNodes.Count;

            var statements = new List<PyStat>(sessionBuilderStatementsCount);

            // SetCount makes the list report the full length with null entries, so the span can be
            // written by index. Since the count matches exactly, every slot is filled below.
            CollectionsMarshal.SetCount(statements, sessionBuilderStatementsCount);
            // The span stays valid only while the list is not resized, and nothing adds to the
            // list before it is returned.
            var statementSpan = CollectionsMarshal.AsSpan(statements);
            var spanIndex = 0;
            statementSpan[spanIndex] = sfutilsImportStat;
            spanIndex++;

            // Setup nodes keep their order, starting at index 1.
            foreach (var sessionSetupNode in sessionSetupNodes)
            {
                statementSpan[spanIndex] = sessionSetupNode;
                spanIndex++;
            }

            return statements;
        }

        //   When the Databricks implicit import represents a Snowpark Connect usage,
        //   keep the original statements and append the spark session assignment:
        //
        //      spark = <spark session initialization>
        private List<PyStat> GenerateSnowparkConnectStatements(DbxPythonImplicitImportsElement node)
        {
            // Original statements are reused as they are, not copied.
            var originalStatements = node.Program.Stats;

            // Holds the original statements plus one slot for the spark assignment. For example, 2
            // statements give 3, and the assignment lands at index 2.
            var sessionBuilderStatementsCount = 1 + originalStatements.Count;

            var statements = new List<PyStat>(sessionBuilderStatementsCount);

            // Uses the same presized-list technique as the Snowpark API path.
            CollectionsMarshal.SetCount(statements, sessionBuilderStatementsCount);
            var statementSpan = CollectionsMarshal.AsSpan(statements);
            var spanIndex = 0;

            foreach (var originalStatement in originalStatements)
            {
                statementSpan[spanIndex] = originalStatement;
                spanIndex++;
            }

            // After the loop, spanIndex equals the original count, which is the last slot.
            statementSpan[spanIndex] = EmitSnowparkConnectSparkSessionStatement();

            return statements;
        }

        private PySimpleStat EmitSfUtilsImportStat()
        {
            // Produces the statement import sfutils.
            return Py.SimpleStat(Py.ImportName_Name("sfutils"));
        }
        private PySimpleStat EmitSnowparkConnectSparkSessionStatement()
        {
            var connectClientAssignValue =
                Snowflake.SnowConvert.PythonSnow.PythonToSnow.SnowparkConnect.Replacers
                    .SnowparkConnectEmitUtils.EmitInitSparkSessionStarExprExpr();

            // Binds the Snowpark Connect session expression to a variable named spark.
            var sparkAssign = Utils.SessionBuilderHelper.CreateAssignStar("spark", connectClientAssignValue);

            return Py.SimpleStat(sparkAssign);
        }
    }
}
