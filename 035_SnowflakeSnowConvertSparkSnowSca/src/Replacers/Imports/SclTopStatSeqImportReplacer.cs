/*
 * Runs on every top-level statement sequence, since ShouldTransform always returns true. It first
 * checks whether any descendant compound is flagged for removal. If one is, it drops the import
 * statements whose import is flagged. Unless the context records that the extension imports were
 * already added, it inserts com.snowflake.snowpark_extensions.Extensions._ and then
 * Extensions.functions._ right after the leading block of imports. The flag is set only for
 * notebooks, so later cells of the same notebook do not repeat the imports, while non-notebook
 * inputs get them in every sequence.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacers.Issues;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacers.Imports
{
    [Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
    public class SclTopStatSeqImportReplacer : SclReplacer<SclTopStatSeq, SclTopStatSeq>
    {
        private const string ImportStableId = "com.snowflake.snowpark_extensions";
        private const string ImportIdExtensions = "Extensions";
        private const string ImportIdFunctions = "functions";
        private const string Underscore = "_";
        private const string Dot = ".";

        /// <inheritdoc/>
        public override int Priority => 1;

        /// <inheritdoc/>
        protected override bool ShouldTransform(SclTopStatSeq node, PySclReplacerContext context)
        {
            return true;
        }

        /// <inheritdoc/>
        protected override bool Transform(SclTopStatSeq node, PySclReplacerContext context, SclTopStatSeq originalNode, out SclTopStatSeq result)
        {
            // This scan over all descendants decides whether the import list needs filtering at
            // all.
            var setsMakesInvalid = node.DescendentCompounds(includeSelf: false).Any(SclIssueReplacerUtils.ShouldBeRemoved);
            // Either branch yields a new List, so the insertions below do not touch node.TopStats.
            var topStats = setsMakesInvalid ? CleanStatements(node.TopStats) : node.TopStats.ToList();
            if (!context.ExtensionImportsWereAdded)
            {
                var extensionsImport = GetNewImport(GetExtensionsImportId());
                var functionsImport = GetNewImport(GetFunctionsImportId());
                // Order matters here. With [importA, stmt], extensions is inserted at index 1,
                // then the next lookup finds stmt at index 2, so the result is [importA,
                // extensions, functions, stmt].
                InsertImport(ref topStats, extensionsImport);
                InsertImport(ref topStats, functionsImport);
            }
            result = node.Copy(SclReplacerUtils.TopStatToSeq(topStats));
            // The flag is set after the copy, so this call still inserts the imports and only
            // later calls skip them.
            if (context.IsNotebook)
                context.ExtensionImportsWereAdded = true;
            return true;
        }

        private SclTopStatImport GetNewImport(string importId)
        {
            return SclReplacerUtils.CreateTopStatImport(SclReplacerUtils.CreateImport(ImportStableId, importId));
        }

        private void InsertImport(ref List<SclTopStat> topStats, SclTopStatImport topStatImport)
        {
            // Despite its name, this holds the index of the first non-import statement. For
            // [importA, stmt, importB] it is 1, so imports placed after other statements are
            // ignored.
            var lastImportIndex = topStats.FindIndex(x => x is not SclTopStatImport);
            // An empty list or an all-import list gives -1, and the new import is then appended at
            // the end.
            var insertionIndex = lastImportIndex == -1 ? topStats.Count : lastImportIndex;
            topStats.Insert(insertionIndex, topStatImport);
        }

        private List<SclTopStat> CleanStatements(Sequence<SclTopStat, SclSemi> topStats)
        {
            // Non-import statements are always kept, and an import is dropped only when its own
            // import node is flagged.
            return topStats.Where(stat => stat is not SclTopStatImport topStatImport || !SclIssueReplacerUtils.ShouldBeRemoved(topStatImport.Import)).ToList();
        }

        private string GetExtensionsImportId()
        {
            // This produces Extensions._ under the snowpark_extensions stable id.
            return ImportIdExtensions + Dot + Underscore;
        }

        private string GetFunctionsImportId()
        {
            // This produces Extensions.functions._ under the same stable id.
            return ImportIdExtensions + Dot + ImportIdFunctions + Dot + Underscore;
        }
    }
}
