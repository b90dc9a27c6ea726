/*
 * Tracks per-notebook state while JSON notebooks are processed. JsonDocumentReplacer resets the
 * cell counter on entry and on exit, stores the document's normalized notebook language, and for
 * DBC archives converts the document to Jupyter form when the conversion manager is active.
 * JsonMemberReplacer raises the counter each time it enters a member whose key is "command", so
 * cells are numbered in visiting order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Snowflake.SnowConvert.Databricks.AST;
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using System;
using System.ComponentModel.Composition;
using Configuration = Snowflake.SnowConvert.SparkCommon.Contracts.Configuration;

using SmaContext = Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Databricks
{
    /*
    * JsonDocument replacer
    */
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    [Export("SnowparkConnect", typeof(IExtensibleAstDelegate))]
    public class JsonDocumentReplacer : JsonReplacerBase<JsonDocument, JsonDocument>
    {
        public override bool ShouldTransform(JsonDocument node, SmaContext.IPySclReplacerContext ctx) => true;

        public override bool Transform(JsonDocument node, SmaContext.IPySclReplacerContext ctx, JsonDocument originalNode, out JsonDocument result)
        {
            // Resetting here and again in ExitNode keeps one document's count from carrying into
            // the next.
            ctx.CurrentNotebookCellId = 0;
            ctx.NotebookLanguage = SparkCommon.Assessment.Utils.NotebookLanguageUtils
                .ExtractNotebookLanguage(node, ctx.NotebookType);
            // The extracted language is overwritten by its normalized form, so the raw value is
            // never kept in ctx.
            ctx.NotebookLanguage =
                SparkCommon.Assessment.Utils.NotebookLanguageUtils.NormalizeLanguageForVNext(
                    ctx.NotebookLanguage);
            // Both conditions must hold. Any other notebook type, or an inactive flag, returns the
            // document unchanged.
            var shouldTransformToJupyter =
                ctx.NotebookType is SparkCommon.Contracts.Enums.NotebookType.DbcArchive
                && Configuration.EnableJupyterConversionManager.IsActive;

            result = shouldTransformToJupyter ? DbxToJupyterHelper.ConvertToJupyterIfNotJupyterExtension(node, ctx) : node;
            return true;
        }

        protected override void ExitNode(JsonDocument node, SmaContext.IPySclReplacerContext ctx)
        {
            // The reset happens before the base hook runs.
            ctx.CurrentNotebookCellId = 0;
            base.ExitNode(node, ctx);
        }
    }


    /*
    * JsonMember replacer
    */
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    [Export("SnowparkConnect", typeof(IExtensibleAstDelegate))]
    public class JsonMemberReplacer : JsonReplacerBase<JsonMember, JsonMember>
    {
        protected override void EnterNode(JsonMember node, SmaContext.IPySclReplacerContext ctx)
        {
            // Compares the raw key text, quotes included, so only the exact key matches. For
            // example, "command" counts but "Command" does not.
            if(node.String.Text.Equals("\"command\""))
            {
                // The counter is raised before base.EnterNode runs.
                ctx.CurrentNotebookCellId++;
            }
            base.EnterNode(node, ctx);
        }

        /// <summary>
        /// Every member is taken, but Transform returns it unchanged; this replacer exists for the
        /// counting in EnterNode.
        /// </summary>
        public override bool ShouldTransform(JsonMember node, SmaContext.IPySclReplacerContext ctx) => true;

        public override bool Transform(JsonMember node, SmaContext.IPySclReplacerContext ctx, JsonMember originalNode, out JsonMember result)
        {
            result = node;
            return true;
        }
    }
}
