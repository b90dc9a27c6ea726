/*
 * Defines the Spark DataFrameReader and DataFrameWriter method names used to recognise read and
 * write chains, plus a base class for Scala replacers that rebuild such a chain. The shared state
 * is an options dictionary, keyed by option name, that CaptionOptionInformation fills from
 * tail-call arguments. A second input is a list pairing each tail call with an optional comment.
 * GetNewTail keeps the calls that have no comment, then appends a format call and
 * subclass-specific calls built from the options. AddComments joins the comments of the dropped
 * calls and hangs them below the last remaining call, or below the head expression when no call
 * remains.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacer.Specifics
{
    /// <summary>
    /// Constants used in reader and writer operations, like csv or read
    /// </summary>
    internal static class SclReaderWriterConstants
    {
         public const string AppendConstant = "Append";
        public const string BucketByConstant = "bucketBy";
        public const string CsvConstant = "csv";
        public const string DataFrameWriterPackageConstant = "org.apache.spark.sql.DataFrameWriter";
        public const string DataFrameReaderPackageConstant = "org.apache.spark.sql.DataFrameReader";
        public const string DbTableConstant = "dbtable";
        public const string FormatConstant = "format";
        public const string InsertIntoConstant = "insertInto";
        public const string JdbcConstant = "jdbc";
        public const string JsonConstant = "json";
        public const string LoadConstant = "load";
        public const string ModeConstant = "mode";
        public const string OptionConstant = "option";
        public const string OptionsConstant = "options";
        public const string OrcConstant = "orc";
        public const string PartitionByConstant = "partitionBy";
        public const string ParquetConstant = "parquet";
        public const string ReadConstant = "read";
        public const string SaveConstant = "save";
        public const string SaveModeConstant = "SaveMode";
        public const string SaveAsTableConstant = "saveAsTable";
        public const string SortByConstant = "sortBy";
        public const string SqlConstant = "sql";
        public const string TableConstant = "Table";
        public const string TextConstant = "text";
        public const string TextFileConstant = "textFile";
        public const string QueryConstant = "query";
        public const string ReaderFullName = "org.apache.spark.sql.SparkSession.read()";
        public const string WriterFullName = "org.apache.spark.sql.DataFrame.write()";
        /// <summary>
        /// The comparison ignores case, so "CSV" and "csv" both match; text, textFile and jdbc are
        /// left out, unlike the full-name sets below.
        /// </summary>
        public static readonly HashSet<string> ReaderSupportedFormatValues = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase)
        {
            CsvConstant,
            JsonConstant,
            ParquetConstant,
            OrcConstant,
        };

        /// <summary>
        /// Joins package and method into full names, for example
        /// "org.apache.spark.sql.DataFrameReader.csv".
        /// </summary>
        public const string DotConstant = ".";

        /// <summary>
        /// A list with the full names for all Reader and Writer methods for specifying Save Format.
        /// </summary>
        public static readonly ImmutableHashSet<string> ReaderWriterFormatFunctions = ImmutableHashSet.Create(
            string.Join(DotConstant, DataFrameReaderPackageConstant, CsvConstant),
            string.Join(DotConstant, DataFrameReaderPackageConstant, JsonConstant),
            string.Join(DotConstant, DataFrameReaderPackageConstant, LoadConstant),
            string.Join(DotConstant, DataFrameReaderPackageConstant, ParquetConstant),
            string.Join(DotConstant, DataFrameReaderPackageConstant, OrcConstant),
            string.Join(DotConstant, DataFrameReaderPackageConstant, TextConstant),
            string.Join(DotConstant, DataFrameReaderPackageConstant, TextFileConstant),
            string.Join(DotConstant, DataFrameReaderPackageConstant, JdbcConstant));

        /// <summary>
        /// Constants based on the util for TailCallFunctions
        /// </summary>
        public static readonly ImmutableHashSet<string> WriterFormatFunctions = ImmutableHashSet.Create(
            $"{DataFrameWriterPackageConstant}[T]{DotConstant}{CsvConstant}",
            $"{DataFrameWriterPackageConstant}[T]{DotConstant}{JsonConstant}",
            $"{DataFrameWriterPackageConstant}[T]{DotConstant}{ParquetConstant}",
            $"{DataFrameWriterPackageConstant}[T]{DotConstant}{OrcConstant}",
            $"{DataFrameWriterPackageConstant}[T]{DotConstant}{TextConstant}",
            $"{DataFrameWriterPackageConstant}[T]{DotConstant}{JdbcConstant}");

        /// <summary>
        /// Writer names carry "[T]" after the package and reader names do not, e.g.
        /// "org.apache.spark.sql.DataFrameWriter[T].save".
        /// </summary>
        internal static readonly ImmutableHashSet<string> ReaderWriterFunctions = ImmutableHashSet.Create(
            string.Join(DotConstant, DataFrameReaderPackageConstant, LoadConstant),
            $"{DataFrameWriterPackageConstant}[T]{DotConstant}{SaveConstant}");

        /// <summary>
        /// 8 reader names plus 6 writer names plus 2 generic names, where reader load appears
        /// twice, gives 15 distinct entries.
        /// </summary>
        internal static readonly ImmutableHashSet<string> ReaderWriterFunctionsFull = ImmutableHashSet.CreateRange(WriterFormatFunctions.Union(ReaderWriterFormatFunctions).Union(ReaderWriterFunctions));
    }

    public abstract class SclReaderWriterReplacer : SclReplacer<SclSimpleExpr, SclSimpleExpr>
    {
        /// <summary>
        /// Receives the tail built so far and the collected options, and returns the tail to use.
        /// </summary>
        protected abstract List<SclTailExpr> AddExtraTailBasedOnOption(List<SclTailExpr> tail, Dictionary<string, SclExpr[]> options);

        /// <summary>
        /// AddFormatTail needs an entry under this key as well as one under "format" before it adds
        /// a format call.
        /// </summary>
        protected abstract string GetFormatArgumentKey();

        /// <summary>
        /// Only one of the ref arguments is replaced: the tail when it has elements, otherwise the
        /// head expression.
        /// </summary>
        protected void AddComments(List<(StringBuilder, SclTailExpr)> commentTailTupleList, ref List<SclTailExpr> tail,
            ref SclSingleExpr singleExpr)
        {
            var comments = GetComments(commentTailTupleList);

            if (tail.Any())
            {
                tail = AddCommentsToTail(tail, comments);
            }
            else
            {
                // With no tail calls left, the comments go on the head expression; it is returned
                // unchanged when the comment text is empty.
                singleExpr = AddCommentsToSingleExpr(singleExpr, comments);
            }
        }

        /// <summary>
        /// The head must be an SclSingleExprPath whose path is an SclStableId; otherwise a cast
        /// yields null and reading Paths throws. Every segment whose name equals name (exact,
        /// case-sensitive) is removed.
        /// </summary>
        protected List<SclPath1> FilterName(SclSingleExpr singleExpr, string name)
        {
            return ((singleExpr as SclSingleExprPath).Path as SclStableId)
                .Paths.Where(x => !x.GetName().Equals(name)).ToList();
        }

        protected List<SclTailExpr> AddExtraTail(List<SclTailExpr> tail, Dictionary<string, SclExpr[]> options,
            string optionKey, string ident)
        {
            // When the option was not captured, the tail is returned unchanged.
            if (!options.TryGetValue(optionKey, out var value))
            {
                return tail;
            }

            // Index 1 is the second stored argument: for option(k, v) CaptionOptionInformation
            // stores [k, v], so v is used. An array with fewer than two entries throws
            // IndexOutOfRangeException.
            var realValue = value[1];

            tail.Add(SclReplacerUtils.CreateTailCallFunction(ident, SclReplacerUtils.SclParArgumentExprs(realValue), true));

            // The passed list itself is changed and returned.
            return tail;
        }

        private List<SclTailExpr> AddCommentsToTail(List<SclTailExpr> tail, StringBuilder comments)
        {
            // The last call is swapped for a copy that carries the comments, so it stays at the
            // end of the chain.
            var lastTail = tail.Last();
            var newLastTail = SclReplacerUtils.InsertCommentsBelow(lastTail, comments);
            tail.Remove(lastTail);
            tail.Add(newLastTail);
            return tail;
        }

        private StringBuilder GetComments(List<(StringBuilder, SclTailExpr)> commentTailTupleList)
        {
            var text = new StringBuilder();
            foreach (var tuple in commentTailTupleList)
            {
                var comment = tuple.Item1;
                // A null entry belongs to a call that is kept, so it adds no text.
                if (comment is null)
                {
                    continue;
                }

                // A line break goes only between entries: "A", null, "B" gives "A" newline "B",
                // with no leading or trailing break.
                if (text.Length != 0)
                {
                    text.AppendLine();
                }

                text.Append(comment.ToString());
            }

            return text;
        }

        private SclSingleExpr AddCommentsToSingleExpr(SclSingleExpr singleExpr, StringBuilder comments)
        {
            var newSingleExpr = singleExpr;
            // With no comment text the original node is returned as is.
            if (comments.Length > 0)
            {
                newSingleExpr = CommentUtils.AddBlockCommentToNodeBelow(singleExpr, comments.ToString()) as SclSingleExpr;
            }

            return newSingleExpr;
        }

        /// <summary>
        /// A null comment keeps its call in the chain; a non-null comment drops the call, and
        /// GetComments emits that comment instead.
        /// </summary>
        protected List<SclTailExpr> GetNewTail(List<(StringBuilder, SclTailExpr)> commentTailTupleList,
            Dictionary<string, SclExpr[]> options)
        {
            var newTail = new List<SclTailExpr>();
            foreach (var tuple in commentTailTupleList)
            {
                var comment = tuple.Item1;
                var tailExpr = tuple.Item2;
                if (comment is null)
                {
                    newTail.Add(tailExpr);
                }
            }

            // Order of the result: kept calls first, then the format call, then the subclass's
            // extra calls.
            newTail = AddFormatTail(newTail, options);
            newTail = AddExtraTailBasedOnOption(newTail, options);
            return newTail;
        }

        protected void CaptionOptionInformation(SclTailExpr tail, Dictionary<string, SclExpr[]> options, string key = null)
        {
            // Only function-call tails hold arguments; any other tail leaves options unchanged.
            if (tail is not SclTailCallFunction tailCallFunction)
            {
                return;
            }

            // Only the first argument list is inspected.
            var argumentExprs = tailCallFunction.Arguments.FirstOrDefault();
            CaptionOptionInformation(argumentExprs, options, key);
        }

        protected void CaptionOptionInformation(SclArgumentExprs arguments, Dictionary<string, SclExpr[]> options, string key = null)
        {
            var parArgument = SclReplacerUtils.ToParArgumentExpr(arguments);

            // Arguments that are not a parenthesised list record nothing.
            if (parArgument is null)
            {
                return;
            }

            // Without an explicit key, the name comes from GetSingleArgument; assigning through
            // the indexer means a later call with the same key overwrites an earlier one.
            var formatKey = key == null ? SclReplacerUtils.GetSingleArgument(parArgument) : key;
            options[formatKey] = parArgument.Exprs.Value.Exprs.ToArray();
        }

        private List<SclTailExpr> AddFormatTail(List<SclTailExpr> tail, Dictionary<string, SclExpr[]> options)
        {
            var formatFound = options.TryGetValue(SclReaderWriterConstants.FormatConstant, out var formatValue);
            var formatArgumentFound = options.TryGetValue(GetFormatArgumentKey(), out var formatArgument);

            // Both entries are needed; if either is missing the tail is left unchanged.
            if (!formatFound || !formatArgumentFound)
            {
                return tail;
            }

            // The call's name is derived from the first expression recorded under "format", and
            // its sole argument is the first expression recorded under the subclass key.
            var formatArgumentIdent = SclReplacerUtils.GetIdentFromExpr(formatValue.FirstOrDefault());
            var formatArgumentValue = formatArgument.FirstOrDefault();
            tail.Add(SclReplacerUtils.CreateTailCallFunction(formatArgumentIdent, SclReplacerUtils.SclParArgumentExprs(formatArgumentValue), true));
            return tail;
        }
    }
}
