/*
 * Rewrites calls that resolve to PySpark's concat_ws. ShouldTransform matches the call's resolved
 * symbol, not its written name. Transform renames the call and registers a matching import only
 * when the written name is exactly concat_ws. It always attaches an alias-case issue to the
 * original node.
 */
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using System;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers
{
    public static class ConcatWsReplacer
    {
        private const string ConcatWsName = "concat_ws";
        private const string ConcatWsFullname = "pyspark.sql.functions.concat_ws";
        private const string SnowparkName = "_concat_ws_ignore_nulls";
        private const string SnowparkModuleName = "snowflake.snowpark.functions";

        public static bool ShouldTransform(PyFuncCall node, IPySclReplacerContext ctx)
        {
            // An unresolved call gives a null symbol, so the null-conditional makes Equals return
            // false rather than throw.
            var funcCallSymbol = FuncCallHelper.GetFuncCallSymbol(node, ctx);
            return ConcatWsFullname.Equals(funcCallSymbol?.FullName);
        }

        public static PyFuncCall Transform(PyFuncCall node, IPySclReplacerContext ctx, PyFuncCall originalNode)
        {
            // A call written under another name passes through unrenamed but still gets the issue
            // below.
            bool shouldTransformName = node.Name.GetName().Equals(ConcatWsName);
            if (shouldTransformName)
            {
                // The import is added together with the rename, so the new name resolves in the
                // converted file.
                ctx.PackageNamesToImport
                    .Add(new SparkCommon.Assessment.SmaContext.PackageImportStructure(
                    new List<PackageImportStructureNameAlias>() { new PackageImportStructureNameAlias(SnowparkName) }, SnowparkModuleName));
            }
            var outputNode = shouldTransformName ? node.Copy(name: SnowparkName) : node;

            var ewiIssue = ctx.EwiCatalog.GetIssue(SmaIssues.Python.ConcatWsAliasUpperCaseWrapDoubleQuotes);
            FuncCallHelper.AddEwiMessage(originalNode, ctx, ewiIssue);
            return outputNode;
        }
    }
}
