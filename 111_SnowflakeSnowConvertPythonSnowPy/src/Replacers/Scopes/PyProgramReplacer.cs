/*
 * Adds program-level statements in three checked steps. When the builder-config call is found, a
 * json import and read-config statements are added. When a session is created, a tagging statement
 * is added. Finally, imports for every name in ctx.PackageNamesToImport are added. Each step
 * copies node with a new statement list, and the next check reads that updated list.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.SymbolTable;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Scopes
{
    /// <summary>
    /// Transform programs
    /// </summary>
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    public class PyProgramReplacer : PyReplacerScopeBase<PyProgram, PyProgram>
    {
        private const string JsonPackage = "json";

        public override bool Transform(PyProgram node, IPySclReplacerContext ctx, PyProgram originalNode, out PyProgram result)
        {
            if (SessionBuilderHelper.HasSparkConf(node.Stats, ctx, "_SpecialErrorPackage.Session.builder.configs.getOrCreate"))
            {
                node = node.Copy(SessionBuilderHelper.CreateNewImport(node.Stats, JsonPackage).ToList());
                // Runs on the list that already holds the json import.
                node = node.Copy(SessionBuilderHelper.InsertReadConfigParameterStats(node.Stats.ToList(), ctx).ToList());
            }

            if (SessionBuilderHelper.HasSparkSession(node.Stats, ctx))
            {
                node = node.Copy(SessionBuilderHelper.InsertNewTaggingStat(node.Stats, ctx).ToList());
            }
            if (ctx.PackageNamesToImport.Any())
            { 
                // These imports are concatenated ahead of every statement, including those
                // inserted above, so they open the program.
                var stats = PyReplacerUtils.CreateImportStatements(ctx.PackageNamesToImport).Concat(node.Stats);
                node = node.Copy(stats.ToList());
            }
            result = node; 
            return true;
        }
    }
}
