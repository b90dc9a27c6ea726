/*
 * Rewrites every top-level statement sequence. It first drops import statements that
 * ShouldBeRemoved flags, but only when some descendant compound of the sequence is flagged. Unless
 * the context says extension imports were already added, it then inserts two extension imports
 * after the leading imports. In notebooks the context flag is set after the first sequence, so
 * later sequences skip the insertion. Outside notebooks this code never sets the flag, so each
 * sequence gets the imports.
 */
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using static Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Issues.SclIssueReplacerUtils;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Imports
{
    [Export("Spark->Snowpark", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class SclTopStatSeqImportReplacer : SclReplacer<SclTopStatSeq, SclTopStatSeq>
    {
        private const string ImportStableId = "com.snowflake.snowpark_extensions";
        private const string ImportIdExtensions = "Extensions";
        private const string ImportIdFunctions = "functions";
        private const string Underscore = "_";
        private const string Dot = ".";

        public override int Priority => 1;

        /// <summary>
        /// Every sequence is transformed, because the import insertion does not depend on the
        /// node's content.
        /// </summary>
        protected override bool ShouldTransform(SclTopStatSeq node, IPySclReplacerContext context) => true;

        protected override bool Transform(SclTopStatSeq node, IPySclReplacerContext context, SclTopStatSeq originalNode, out SclTopStatSeq result)
        {
            // The cleanup runs only when a flagged compound exists somewhere below the node, and
            // it removes only top-level import statements whose import is flagged.
            List<SclTopStat> topStatsToTransform = node.DescendentCompounds().Any(ShouldBeRemoved)
                ? CleanStatements(node.TopStats)
                : node.TopStats.ToList();

            if (!context.ExtensionImportsWereAdded)
            {
                SclTopStatImport extensionsImport = GetNewImport(GetExtensionsImportId());
                SclTopStatImport functionsImport = GetNewImport(GetFunctionsImportId());

                // Each insert lands at the first non-import position, so the two calls keep this
                // order. For example, `[import A, val x]` becomes `[import A, ext, val x]` and
                // then `[import A, ext, func, val x]`.
                InsertImport(ref topStatsToTransform, extensionsImport);
                InsertImport(ref topStatsToTransform, functionsImport);
            }

            result = node.Copy(SclReplacerUtils.TopStatToSeq(topStatsToTransform));

            if (context.IsNotebook)
            {
                // The flag is set only after this sequence has received the imports, so the first
                // notebook sequence still gets them.
                context.ExtensionImportsWereAdded = true;
            }

            return true;
        }

        private SclTopStatImport GetNewImport(string importId) => SclReplacerUtils.CreateTopStatImport(SclReplacerUtils.CreateImport(ImportStableId, importId));

        private void InsertImport(ref List<SclTopStat> topStats, SclTopStatImport topStatImport)
        {
            // When the list holds only imports, or is empty, no index is found and the import is
            // appended at the end.
            int existingImportIndex = topStats.FindIndex(x => x is not SclTopStatImport);

            int importIndex = existingImportIndex != -1 ? existingImportIndex : topStats.Count;

            topStats.Insert(importIndex, topStatImport);
        }

        private List<SclTopStat> CleanStatements(Sequence<SclTopStat, SclSemi> topStats)
        {
            return topStats.Where(stat => stat is not SclTopStatImport import
                    || !ShouldBeRemoved(import.Import)).ToList();
        }

        /// <summary>
        /// Yields the import id `Extensions._` under the stable id.
        /// </summary>
        private string GetExtensionsImportId() => $"{ImportIdExtensions}{Dot}{Underscore}";

        /// <summary>
        /// Yields `Extensions.functions._` under the same stable id.
        /// </summary>
        private string GetFunctionsImportId() => $"{ImportIdExtensions}{Dot}{ImportIdFunctions}{Dot}{Underscore}";
    }
}
