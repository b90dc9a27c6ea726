using Zenletia.Common.AST;
using System.Collections.Concurrent;
using Miberia.Assessment.AssessmentMode.Categorizers;

namespace Miberia.Assessment.AssessmentMode.Model
{
    /// <summary>
    /// Runtime aggregate that accumulates snapshots of file-level summaries.
    /// </summary>
    public class GeneralSummary
    {
        /// <summary>
        /// Line Information Dictionary
        /// </summary>
        private readonly ConcurrentDictionary<AssessmentStatus, LineInfo> linesInfo;

        /// <summary>
        /// Constructor
        /// </summary>
        public GeneralSummary()
        {
            // The dictionary must exist before Initialize fills it with one LineInfo per status.
            linesInfo = new ConcurrentDictionary<AssessmentStatus, LineInfo>();
            Initialize();
        }

        /// <summary>
        /// Total characters
        /// </summary>
        public int TotalCharacters { get; internal set; }

        /// <summary>
        /// Total Commented Character Size
        /// </summary>
        public int TotalCommentedCharSize { get; internal set; }

        /// <summary>
        /// Total Commented Lines
        /// </summary>
        public int TotalCommentedLines { get; internal set; }

        /// <summary>
        /// Total Commented Node Count
        /// </summary>
        public int TotalCommentedNodeCount { get; internal set; }

        /// <summary>
        /// Total lines
        /// </summary>
        public int TotalLines { get; internal set; }

        /// <summary>
        /// Total Non Blank Lines
        /// </summary>
        public int TotalNonBlankLines { get; internal set; }

        /// <summary>
        /// Total occurrences
        /// </summary>
        public int TotalOccurrrences { get; internal set; }

        /// <summary>
        /// TotalParsingErrors Count
        /// </summary>
        public int TotalParsingErrorsCount { get; internal set; }

        /// <summary>
        /// Total Parsing Errors Size
        /// </summary>
        public int TotalParsingErrorsSize { get; internal set; }

        /// <summary>
        /// Merges file-level summary information
        /// </summary>
        /// <param name="fileSummary">The file-level summary to merge.</param>
        public void Merge(Summary fileSummary)
        {
            // A null source makes the other overload take the parsing error count straight from
            // the summary.
            Merge(fileSummary, null!);
        }

        /// <summary>
        /// Merges file-level summary information using the source to attribute unknown parsing errors to scope.
        /// </summary>
        /// <param name="fileSummary">The file-level summary to merge.</param>
        /// <param name="source">The source whose root defines the scope for parsing error attribution.</param>
        public void Merge(Summary fileSummary, IAstSource source)
        {
            if (fileSummary == null) return;

            var errorCategory = fileSummary.GetCategory(Summary.ErrorCategoryIndex);
            var commentCategory = fileSummary.GetCategory(Summary.CommentCategoryIndex);

            // With a source, errors are counted within the root's scope instead of using the
            // summary's error category count.
            var parsingErrorCount = source == null ? (int)errorCategory.Count : SourceParsingErrorCounter.CountInScope(source.Root, source);
            // The error size is the average error size times the counted errors. For example, size
            // 200 over 4 errors with 2 in scope gives 100.
            var parsingErrorSize = (int)(errorCategory.Count == 0 ? 0 : (uint)((int)errorCategory.Size * parsingErrorCount) / errorCategory.Count);

            TotalCharacters += (int)fileSummary.Size;
            TotalOccurrrences += (int)fileSummary.NodeCount;
            TotalParsingErrorsCount += parsingErrorCount;
            TotalParsingErrorsSize += parsingErrorSize;
            TotalCommentedCharSize += (int)commentCategory.Size;
            TotalCommentedNodeCount += (int)commentCategory.Count;
            TotalLines += (int)fileSummary.TotalLines;
            TotalNonBlankLines += (int)fileSummary.NonBlankLines;
            // Commented lines come from the comment category's line info, not from the node count
            // above.
            TotalCommentedLines += (int)fileSummary.GetLineInfo(Summary.CommentCategoryIndex).Count;

            // The indexer read works only because Initialize created an entry for every status in
            // this list.
            foreach (AssessmentStatus status in AssessmentStatusExtensions.AssessmentStatusesWithPrecedence)
            {
                linesInfo[status].Add(fileSummary.GetLineInfo((short)status));
            }
        }

        /// <summary>
        /// Clears all data
        /// </summary>
        public void Clear()
        {
            TotalCharacters = 0;
            TotalOccurrrences = 0;
            TotalParsingErrorsCount = 0;
            TotalParsingErrorsSize = 0;
            TotalCommentedCharSize = 0;
            TotalCommentedNodeCount = 0;
            TotalLines = 0;
            TotalNonBlankLines = 0;
            TotalCommentedLines = 0;
            linesInfo.Clear();
            // Re-initializing after Clear keeps GetLineInfo and Merge from missing keys.
            Initialize();
        }

        #region Utilities

        /// <summary>
        /// Returns the info of the line for a specific state
        /// </summary>
        internal LineInfo GetLineInfo(int state)
        {
            // A state outside the precedence list has no entry, and the indexer throws.
            return linesInfo[(AssessmentStatus)state];
        }

        /// <summary>
        /// Initializes Data Structures
        /// </summary>
        private void Initialize()
        {
            foreach (AssessmentStatus status in AssessmentStatusExtensions.AssessmentStatusesWithPrecedence)
            {
                linesInfo[status] = new LineInfo();
            }
        }

        #endregion
    }
}
