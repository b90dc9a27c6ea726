/*
 * Handles the Python program node for the "LiteralSql" export. It opens one scope in ctx for each
 * name that NamesHelper.GetScopedPackageNames returns for the current package, in enumeration
 * order. Before children are visited, it marks variable-held SQL across the program's top-level
 * statements, using the same call as PyBlockReplacer but with the flag true.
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
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations;

using SmaContext = Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.SqlLiterals
{
    /*
    * PyProgram scope replacer
    */
    [Export("LiteralSql", typeof(IExtensibleAstDelegate))]
    public class PyProgramScopeReplacer : PyReplacerScopeBase<PyProgram, PyProgram>
    {
        protected override void OnBeforeChildren(PyProgram node, SmaContext.IPySclReplacerContext ctx)
        {
            // The true flag separates this program-level pass from the block-level call, which
            // passes false.
            PyVarSqlHelper.MarkVarSqlScenarios(node.Stats, ctx, true);
        }

        protected override void OpenScope(PyProgram node, SmaContext.IPySclReplacerContext ctx)
        {
            // If the package name yields no scoped names, no scope is opened.
            foreach (var scopeName in NamesHelper.GetScopedPackageNames(ctx.PythonCurrentPackageName))
            {
                ctx.OpenScope(scopeName);
            }
        }
    }
}
