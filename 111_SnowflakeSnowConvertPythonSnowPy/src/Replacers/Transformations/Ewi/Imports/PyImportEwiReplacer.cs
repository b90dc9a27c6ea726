/*
 * Handles import statements whose pyspark symbols carry an EWI code in their conversion status.
 * ShouldTransform selects such imports. Transform then asks ShouldCommentLine whether the whole
 * statement is commented out, which yields a null result. Otherwise it attaches issue comment
 * lines above the statement and runs the matching import mapping rule on it. Both paths end by
 * flushing the issue comments of the statement that holds the original node. The mapping rules and
 * the maps they share are created on first use and kept in fields for later calls on the same
 * instance.
 */
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.Python.Tools.PrettyPrinter;
using Snowflake.SnowConvert.PythonSnow.Common;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Mappings.Imports;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using static Snowflake.SnowConvert.Python.Tools.PrettyPrinter.PyPrettyPrinter;
using static Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils.ApiPackagesUtils;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Ewi.Imports
{
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    public class PyImportEwiReplacer : PyReplacerBase<PyImport, PySmallStat>
    {

        /// <summary>
        /// Shared by both mapping rules; filled once by CreateImportMappingRules.
        /// </summary>
        private IMappings ruleMappings;

        /// <summary>
        /// Mapping rule for PyImportName nodes, created lazily.
        /// </summary>
        private PyImportNameMapping importNameMappingRule;

        /// <summary>
        /// Mapping rule for PyImportFromDotName nodes, created lazily.
        /// </summary>
        private PyImportFromDotNameMapping importFromDotNameMappingRule;


        public override int Priority => 20;

        /// <summary>
        /// True when at least one resolved symbol targets pyspark and its conversion status has a
        /// non-blank EWICode; for a star import the symbols come from the package name only,
        /// through GetSymbols below.
        /// </summary>
        public override bool ShouldTransform(PyImport node, IPySclReplacerContext ctx)
        {
            return GetSymbols(node, ctx)
                .Where(symbol => symbol.IsTargetApiPackage("pyspark"))
                .Select(sparkSymbol => ctx.GetConversionStatusItem(sparkSymbol))
                .Any(itemInfo => !string.IsNullOrWhiteSpace(itemInfo.EWICode));
        }

        public override bool Transform(
            PyImport node,
            IPySclReplacerContext ctx,
            PyImport originalNode,
            out PySmallStat result)
        {
            if(ShouldCommentLine(node, ctx))
            {
                // The lines returned here are not kept on this path; result is null.
                GetEwiMessagesAndCommentedNodeCode(node, ctx);
                result = null;
            }
            else
            {
                // Must run before ApplyMapping, which reads the rule fields filled here.
                CreateImportMappingRules(ctx);
                // Only from-imports get their printed code added under the EWI messages; a plain
                // import gets the messages alone.
                bool commentLine = node is PyImportFrom;
                var ewiComments = GetEwiMessagesAndCommentedNodeCode(node, ctx, commentLine, true);
                CommentUtils.AddCommentsToNode(CommentUtils.CommentLocation.PreviousStatement, node, ewiComments);

                // PyImportFromDotName is tested before PyImportName; any other import kind is
                // returned unchanged.
                if(node is PyImportFromDotName pyImportFromDotName)
                {
                    result = ApplyMapping(importFromDotNameMappingRule, pyImportFromDotName, ctx);
                }
                else if(node is PyImportName pyImportName)
                {
                    result = ApplyMapping(importNameMappingRule, pyImportName, ctx);
                }
                else
                {
                    result = node;
                }
            }

            // The statement is looked up from originalNode, not the rewritten node, so the flush
            // targets the statement as it was found.
            var statement = ctx.GetCurrentStatement(originalNode);
            ctx.IssueManager.FlushIssueComments(statement);
            return true;
        }

        protected override IPySymbol[] GetSymbols<T>(T node, IPySclReplacerContext ctx)
        {
            switch (node)
            {
                // Case for asterisk (*) imports
                case PyImportFromDotName importFromDotName when importFromDotName.ImportFromTargets is PyImportFromAsStar:
                    // This only returns the package
                    return ctx.PySymbolResolver.GetSymbols(importFromDotName.DottedName);

                default:
                    return ctx.PySymbolResolver.GetSymbols(node);
            }
        }

        /// <summary>
        /// True only for "from x import *" shapes.
        /// </summary>
        private static bool IsAsteriskImport(PyImport node)
        {
            return node is PyImportFromDotName pyImportFromDotName && pyImportFromDotName.ImportFromTargets is PyImportFromAsStar;
        }

        /// <summary>
        /// Precondition: the node is a PyImportFromDotName, which ShouldCommentLine checks through
        /// IsAsteriskImport first; any other node makes the cast give null. The status is looked up
        /// by the dotted package name, and Unsupported, PartiallySupported or MissingMapping each
        /// return true.
        /// </summary>
        private static bool ShouldCommentAsteriskImport(PyImport node, IPySclReplacerContext ctx)
        {
            var asteriskImport = (node as PyImportFromDotName).DottedName.GetName();
            var conversionStatus = ctx.ConversionStatusData.GetConversionStatusItem(asteriskImport);

            var isUnsupportedByUSI = conversionStatus.Status.Equals(MappingStatusKind.Unsupported);
            var isPartiallySupportedByUSI = conversionStatus.Status.Equals(MappingStatusKind.PartiallySupported);
            var isNotRecognized = conversionStatus.Status.Equals(MappingStatusKind.Unsupported);
            var isMissingMapping = conversionStatus.Status.Equals(MappingStatusKind.MissingMapping);
            return isUnsupportedByUSI | isPartiallySupportedByUSI | isNotRecognized | isMissingMapping;
        }

        /// <summary>
        /// Each ??= assigns only while the field is null, so repeated calls keep the first maps and
        /// rules.
        /// </summary>
        private void CreateImportMappingRules(IPySclReplacerContext ctx)
        {
            ruleMappings ??= ctx.MappingDictionaries.GetAllMaps();

            importNameMappingRule ??= new PyImportNameMapping()
            {
                RuleMappings = ruleMappings
            };
            importFromDotNameMappingRule ??= new PyImportFromDotNameMapping()
            {
                RuleMappings = ruleMappings
            };
        }

        /// <summary>
        /// Returns the node unchanged when the rule declines it; otherwise the rule's matching
        /// mappings are applied and whatever node Transform writes out is returned, whatever its
        /// return value.
        /// </summary>
        private PyImport ApplyMapping<TNode>(PyImportBaseMapping<TNode> importMappingRule, TNode node, IPySclReplacerContext ctx)
            where TNode : PyImport
        {
            if (importMappingRule.ShouldTransform(node, ctx))
            {
                var mappingRules = importMappingRule.GetMatchingMappingsPublic(node, ctx);
                importMappingRule.Transform(mappingRules, node, ctx, out PyImport updatedNode);
                return updatedNode;
            }

            return node;
        }

        /// <summary>
        /// Star imports are decided by their package status alone. Other imports are commented only
        /// when every resolved symbol passes ShouldCommentSymbol, so one symbol that fails gives
        /// false. An import that resolves to no symbols gives true.
        /// </summary>
        private bool ShouldCommentLine(PyImport node, IPySclReplacerContext ctx)
        {
            if (IsAsteriskImport(node))
            {
                return ShouldCommentAsteriskImport(node, ctx);
            }

            var importSymbols = ctx.PySymbolResolver.GetSymbols(node);
            foreach (var symbol in importSymbols)
            {
                if (!ShouldCommentSymbol(ctx, symbol))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Prints the node and splits it into lines. Lines starting with "#" are taken as original
        /// code, with the "#" removed; other non-empty lines are the node's code. The result order
        /// is original lines, EWI messages, then code lines. Example: printed "#import a\nimport b"
        /// gives ["import a", &lt;messages&gt;, "import b"] with the defaults. With avoidOriginals,
        /// the "#" lines are dropped entirely.
        /// </summary>
        private string[] GetEwiMessagesAndCommentedNodeCode(
            PyImport node,
            IPySclReplacerContext ctx,
            bool commentNodeCode = true,
            bool avoidOriginals = false)
        {
            string[] ewiMessages = GetEwiMessagesFromNodeSymbols(node, ctx);
            string nodeString = Print(node);
            // Empty lines are filtered out before Substring(0, 1) is read, so that call never sees
            // an empty string.
            string[] nodeStringLines = nodeString
                .Replace("\r", string.Empty)
                .Split('\n')
                .Where(line => !string.IsNullOrEmpty(line) && line.Substring(0, 1) != "#")
                .ToArray();

            string[] commentedNodeCode;
            if (avoidOriginals)
            {
                if (commentNodeCode)
                {
                    commentedNodeCode = ewiMessages.Concat(nodeStringLines).ToArray();
                }
                else
                {
                    commentedNodeCode = ewiMessages.ToArray();
                }
            }
            else
            {
                string[] originalPyCode = nodeString
                .Replace("\r", string.Empty)
                .Split('\n')
                .Where(line => !string.IsNullOrEmpty(line) && line.Substring(0, 1) == "#")
                .Select(line => line.Substring(1, line.Length - 1))
                .ToArray();

                if (commentNodeCode)
                {
                    commentedNodeCode = originalPyCode.Concat(ewiMessages).Concat(nodeStringLines).ToArray();
                }
                else
                {
                    commentedNodeCode = originalPyCode.Concat(ewiMessages).ToArray();
                }
            }

            return commentedNodeCode;
        }

        /// <summary>
        /// Pretty-prints one import node into a string with spaced options; force is passed on as
        /// forcePrettying, and the callers here leave it false.
        /// </summary>
        private string Print(PyImport node, bool force = false)
        {
            var target = new StringWriter();
            PrettyPrinterOptions options = PrettyPrinterOptions.Spaced(forcePrettying: force);
            Instance.Print(node, target, options);
            target.Close();
            return target.ToString();
        }
    }
}
