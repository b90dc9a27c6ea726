/*
 * Registers a replacer under the "LiteralSql" export that never rewrites a Python block. Its only
 * effect is in the BeforeChildren hook, where it passes the block's statements to
 * PyVarSqlHelper.MarkVarSqlScenarios with the flag false. PyProgramScopeReplacer makes the same
 * call with true for program-level statements.
 */
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Snowflake.SnowConvert.Databricks.AST;
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.SqlLiterals;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;
using Zenletia.Common.Tools.Composition;
using System.Data.SqlTypes;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.Python.SymbolTable;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Jupyter.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Contracts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Assessment;

using SmaContext = Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.SqlLiterals
{
    /*
    * PyBlock replacer
    */
   [Export("LiteralSql", typeof(IExtensibleAstDelegate))]
    public class PyBlockReplacer : PyReplacerBase<PyBlock, PyBlock>
    {
        /// <summary>
        /// Accepts every block, so Transform runs for all of them.
        /// </summary>
        public override bool ShouldTransform(PyBlock node, SmaContext.IPySclReplacerContext ctx) => true;

        public override bool Transform(PyBlock node, SmaContext.IPySclReplacerContext ctx, PyBlock originalNode, out PyBlock result)
        {
            // The block is handed back exactly as it came in.
            result = node;

            // Returns false, unlike the other replacers here, which return true even when they
            // hand back the same node.
            return false;
        }

        protected override void BeforeChildren(PyBlock node, SmaContext.IPySclReplacerContext ctx)
        {
            // The marking covers only this block's own statement list. The false flag is what
            // separates this call from the program-level one.
            PyVarSqlHelper.MarkVarSqlScenarios(node.Stats, ctx, false);
        }

    }
}
