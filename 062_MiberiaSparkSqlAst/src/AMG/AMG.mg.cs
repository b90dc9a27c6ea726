/*
 * Matches Spark SQL syntax-tree nodes against patterns, one matcher class per node type, and
 * writes each pattern back out as text. Each matcher holds one sub-matcher per node property, all
 * supplied at construction. Match checks the node's runtime type, then tests the properties in
 * declaration order, stops at the first failure and folds the successes together with Combine.
 * MultiMatchCompound does the same lazily with bindings: it nests one loop per property, passes
 * each partial binding set into the next property's matcher, and yields every complete
 * combination. Optional properties go through an OptionMatcher, which matches only when presence
 * in the node agrees with whether the pattern part is Specified.
 */
using System.Text;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Spark.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class SparkRowFilterStatementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Takes no incoming bindings and returns a single result: the first failing property
            /// result as it stands, or the combination of all three property results when every one
            /// succeeds.
            /// </summary>
            public override IMatchResult
            Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is SparkRowFilterStatement)
                {
                    IMatchResult comRes;
                        var casted = ((SparkRowFilterStatement)compound);
                        // Seed value for the Combine chain; each successful property result is
                        // folded into it, so a match with no bindings still comes back as a
                        // success.
                        result = new MatchResult(true);
                        comRes = RowFilterPropMatcher.MatchCompound(casted.RowFilter);
                        // Returns the failing result itself rather than MatchResult.Fail, and
                        // drops whatever earlier properties had combined; the later properties are
                        // never tried.
                        if (!comRes.Success)
                        {
                            return comRes;
                        }
                        result = result.Combine(comRes);
                        comRes = FunctionNamePropMatcher.MatchCompound(casted.FunctionName);
                        if (!comRes.Success)
                        {
                            return comRes;
                        }
                        result = result.Combine(comRes);
                        // ColumnName is a sequence, so it goes through a sequence matcher started
                        // with 0 as the first argument, the same value the multi-match path
                        // passes.
                        comRes = ColumnNamePropMatcher.Match(0, casted.ColumnName);
                        if (!comRes.Success)
                        {
                            return comRes;
                        }
                        result = result.Combine(comRes);
                }
                else
                {
                    // A node of any other type fails outright, with no property tested.
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Lazy backtracking version of Match. The loops nest in the same property order as
            /// Match, and each inner matcher starts from the bindings produced by the result
            /// enclosing it. Example: if RowFilter yields 2 binding sets, FunctionName 1 for each,
            /// and ColumnName 3 for each, the caller sees 2 × 1 × 3 = 6 results. If any level
            /// yields nothing, that branch contributes nothing, and a node of the wrong type
            /// produces an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult>
            MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBindings = currBs;
                if(compound is SparkRowFilterStatement)
                {
                    var casted = ((SparkRowFilterStatement)compound);
                    foreach(IMatchResult res in RowFilterPropMatcher.MultiMatchCompound(casted.RowFilter, currBindings, ctxt))
                    {currBindings = res;
                        foreach(IMatchResult res2 in FunctionNamePropMatcher.MultiMatchCompound(casted.FunctionName, currBindings, ctxt))
                        {currBindings = res2;
                            foreach(IMatchResult res3 in ColumnNamePropMatcher.MultiMatch(0, casted.ColumnName, currBindings, ctxt))
                            {currBindings = res3;
                                // Only a binding set that has passed through all three property
                                // levels is handed to the caller.
                                yield return currBindings;
                            }
                        }
                    }
                }
                yield break;
            }
            /// <summary>
            /// Writes the pattern as text in the form "(Type _: ((@`_.Prop` :sub)&amp;(@`_.Prop2`
            /// :sub2)))", with one parenthesised, labelled clause per property, joined by "&amp;".
            /// Each property's matcher writes its own sub-pattern in place, so nesting in the
            /// output follows nesting in the matcher tree.
            /// </summary>
            public override void
            GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                // The "_" names the matched node, and every property label below refers to it as
                // "_.Name".
                builder.Append("SparkRowFilterStatement _"); builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.RowFilter` :"); RowFilterPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // "&" separates property clauses, so every property has to match, the same rule
                // Match applies.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FunctionName` :"); FunctionNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumnName` :"); ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a set statement by its single Value property, a sequence of set items checked
        /// through a sequence matcher.
        /// </summary>
        public class SparkSetStatementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher for the Value items; it is set once in the constructor and never
            /// replaced.
            /// </summary>
            ISeqMatcher<SparkSetItem> ValuePropMatcher;
            public SparkSetStatementMatcher(ISeqMatcher<SparkSetItem> ValuePropMatcher)
            {

                this.ValuePropMatcher = ValuePropMatcher;
            }
            public override IMatchResult
            Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is SparkSetStatement)
                {
                    IMatchResult comRes;
                        var casted = ((SparkSetStatement)compound);
                        result = new MatchResult(true);
                        // The result of the single sequence match decides the outcome; on success
                        // it is combined into the seed.
                        comRes = ValuePropMatcher.Match(0, casted.Value);
                        if (!comRes.Success)
                        {
                            return comRes;
                        }
                        result = result.Combine(comRes);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Yields one result per binding set the sequence matcher produces for Value, starting
            /// from the caller's bindings; a node of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult>
            MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBindings = currBs;
                if(compound is SparkSetStatement)
                {
                    var casted = ((SparkSetStatement)compound);
                    foreach(IMatchResult res in ValuePropMatcher.MultiMatch(0, casted.Value, currBindings, ctxt))
                    {currBindings = res;
                        yield return currBindings;
                    }
                }
                yield break;
            }
            /// <summary>
            /// Example output with sub-pattern S: "(SparkSetStatement _: ((@`_.Value` :S)))".
            /// </summary>
            public override void
            GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SparkSetStatement _"); builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :"); ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a statement wrapper made of a required inner statement and an optional semicolon
        /// token.
        /// </summary>
        public class SparkStatMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the inner statement, which is matched as a compound node.
            /// </summary>
            IMatcher StatPropMatcher;
            /// <summary>
            /// Optional-part matcher for the semicolon. Specified tells whether the pattern expects
            /// a semicolon, and Matcher is used only when it does.
            /// </summary>
            OptionMatcher SemicolonPropMatcher;
            public SparkStatMatcher(IMatcher StatPropMatcher, OptionMatcher SemicolonPropMatcher)
            {

                this.StatPropMatcher = StatPropMatcher;

                this.SemicolonPropMatcher = SemicolonPropMatcher;
            }
            public override IMatchResult
            Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is SparkStat)
                {
                    IMatchResult comRes;
                        var casted = ((SparkStat)compound);
                        result = new MatchResult(true);
                        // The inner statement is tried first; if it fails, the semicolon is never
                        // examined.
                        comRes = StatPropMatcher.MatchCompound(casted.Stat);
                        if (!comRes.Success)
                        {
                            return comRes;
                        }
                        result = result.Combine(comRes);
                        // Four cases: node has a semicolon and the pattern specifies one, so the
                        // inner matcher checks it as an atom; neither has one, which succeeds with
                        // nothing bound; node has one and the pattern does not, or the reverse,
                        // both of which fail. Example: a statement ending in ";" against a pattern
                        // with no semicolon part gives MatchResult.Fail.
                        if(casted.Semicolon.HasValue && SemicolonPropMatcher.Specified)
                        {
                            comRes = SemicolonPropMatcher.Matcher.MatchAtom(casted.Semicolon.Value);
                        }
                        else { 
                            if(!casted.Semicolon.HasValue && !SemicolonPropMatcher.Specified)
                            {
                                // Both sides absent counts as a success and adds no bindings.
                                comRes = new MatchResult(true);
                            }
                            else
                            {
                                comRes = MatchResult.Fail;
                            }
                        }
                        if (!comRes.Success)
                        {
                            return comRes;
                        }
                        result = result.Combine(comRes);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Pairs each binding set from the inner statement with the semicolon's results. The
            /// outcome is empty whenever the inner statement yields nothing or the semicolon's
            /// presence disagrees with the pattern.
            /// </summary>
            public override IEnumerable<IMatchResult>
            MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBindings = currBs;
                if(compound is SparkStat)
                {
                    var casted = ((SparkStat)compound);
                    foreach(IMatchResult res in StatPropMatcher.MultiMatchCompound(casted.Stat, currBindings, ctxt))
                    {currBindings = res;
                        IEnumerable<IMatchResult> semicolonResults;
                        if(casted.Semicolon.HasValue && SemicolonPropMatcher.Specified)
                        {
                            // Passing currBindings here lets bindings made by the inner statement
                            // constrain the semicolon match.
                            semicolonResults = SemicolonPropMatcher.Matcher.MultiMatchAtom(casted.Semicolon.Value, currBindings, ctxt);
                        }
                        else {
                            if(!casted.Semicolon.HasValue && !SemicolonPropMatcher.Specified)
                            {
                                // With no semicolon on either side, the current bindings pass
                                // through unchanged as a one-element sequence, so the loop below
                                // still yields once.
                                semicolonResults = MatchResult.SingleElementSequence(currBindings);
                            }
                            else
                            {
                                // Leaves the outer loop and ends the sequence. The mismatch
                                // depends only on the node and the pattern, not on bindings, so it
                                // already shows up on the first inner-statement result, before
                                // anything has been yielded, and the result is empty.
                                break;
                            }
                        }
                        // Every semicolon result becomes one output binding set for this
                        // inner-statement result.
                        foreach(IMatchResult res2 in semicolonResults)
                        { currBindings = res2;
                            yield return currBindings;
                        }
                    }
                }
                yield break;
            }
            /// <summary>
            /// The semicolon clause is written by the OptionMatcher itself, so the pattern text
            /// reflects whether that part is specified.
            /// </summary>
            public override void
            GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SparkStat _"); builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Stat` :"); StatPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Semicolon` :"); SemicolonPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a transform-function expression with seven properties in a fixed order: name,
        /// argument list, optional first row format, optional record writer, using command,
        /// optional second row format and optional record reader.
        /// </summary>
        public class SparkTransformFunctionExprMatcher : BaseTypeMatcher
        {
            IMatcher NamePropMatcher;
            IMatcher ArgumentListPropMatcher;
            /// <summary>
            /// Four of the seven sub-matchers are OptionMatchers; each pairs with the property of
            /// the same name that may be absent from the node.
            /// </summary>
            OptionMatcher FirstRowFormatPropMatcher;
            OptionMatcher RecordWriterPropMatcher;
            IMatcher UsingCommandPropMatcher;
            OptionMatcher SecondRowFormatPropMatcher;
            OptionMatcher RecordReaderPropMatcher;
            public SparkTransformFunctionExprMatcher(IMatcher NamePropMatcher, IMatcher ArgumentListPropMatcher, OptionMatcher FirstRowFormatPropMatcher, OptionMatcher RecordWriterPropMatcher, IMatcher UsingCommandPropMatcher, OptionMatcher SecondRowFormatPropMatcher, OptionMatcher RecordReaderPropMatcher)
            {

                this.NamePropMatcher = NamePropMatcher;

                this.ArgumentListPropMatcher = ArgumentListPropMatcher;

                this.FirstRowFormatPropMatcher = FirstRowFormatPropMatcher;

                this.RecordWriterPropMatcher = RecordWriterPropMatcher;

                this.UsingCommandPropMatcher = UsingCommandPropMatcher;

                this.SecondRowFormatPropMatcher = SecondRowFormatPropMatcher;

                this.RecordReaderPropMatcher = RecordReaderPropMatcher;
            }
            /// <summary>
            /// Checks the seven properties in order and returns the first failing result. Each of
            /// the four optional properties follows the same presence rule: both present means the
            /// inner matcher decides, both absent succeeds, and any disagreement fails.
            /// </summary>
            public override IMatchResult
            Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is SparkTransformFunctionExpr)
                {
                    IMatchResult comRes;
                        var casted = ((SparkTransformFunctionExpr)compound);
                        result = new MatchResult(true);
                        comRes = NamePropMatcher.MatchCompound(casted.Name);
                        if (!comRes.Success)
                        {
                            return comRes;
                        }
                        result = result.Combine(comRes);
                        comRes = ArgumentListPropMatcher.MatchCompound(casted.ArgumentList);
                        if (!comRes.Success)
                        {
                            return comRes;
                        }
                        result = result.Combine(comRes);
                        // First optional property. A node that has a first row format fails
                        // against a pattern that leaves it unspecified, and the reverse fails too.
                        if(casted.FirstRowFormat.HasValue && FirstRowFormatPropMatcher.Specified)
                        {
                            comRes = FirstRowFormatPropMatcher.Matcher.MatchCompound(casted.FirstRowFormat.Value);
                        }
                        else { 
                            if(!casted.FirstRowFormat.HasValue && !FirstRowFormatPropMatcher.Specified)
                            {
                                comRes = new MatchResult(true);
                            }
                            else
                            {
                                comRes = MatchResult.Fail;
                            }
                        }
                        if (!comRes.Success)
                        {
                            return comRes;
                        }
                        result = result.Combine(comRes);
                        // The record writer check is reached only after the name, argument list
                        // and first row format have succeeded.
                        if(casted.RecordWriter.HasValue && RecordWriterPropMatcher.Specified)
                        {
                            comRes = RecordWriterPropMatcher.Matcher.MatchCompound(casted.RecordWriter.Value);
                        }
                        else { 
                            if(!casted.RecordWriter.HasValue && !RecordWriterPropMatcher.Specified)
                            {
                                comRes = new MatchResult(true);
                            }
                            else
                            {
                                comRes = MatchResult.Fail;
                            }
                        }
                        if (!comRes.Success)
                        {
                            return comRes;
                        }
                        result = result.Combine(comRes);
                        // The using command is required and is matched directly, with no presence
                        // check.
                        comRes = UsingCommandPropMatcher.MatchCompound(casted.UsingCommand);
                        if (!comRes.Success)
                        {
                            return comRes;
                        }
                        result = result.Combine(comRes);
                        // The second row format is matched separately from the first, so a pattern
                        // can constrain one and not the other.
                        if(casted.SecondRowFormat.HasValue && SecondRowFormatPropMatcher.Specified)
                        {
                            comRes = SecondRowFormatPropMatcher.Matcher.MatchCompound(casted.SecondRowFormat.Value);
                        }
                        else { 
                            if(!casted.SecondRowFormat.HasValue && !SecondRowFormatPropMatcher.Specified)
                            {
                                comRes = new MatchResult(true);
                            }
                            else
                            {
                                comRes = MatchResult.Fail;
                            }
                        }
                        if (!comRes.Success)
                        {
                            return comRes;
                        }
                        result = result.Combine(comRes);
                        // Last property; on success the combined result from all seven properties
                        // is returned.
                        if(casted.RecordReader.HasValue && RecordReaderPropMatcher.Specified)
                        {
                            comRes = RecordReaderPropMatcher.Matcher.MatchCompound(casted.RecordReader.Value);
                        }
                        else { 
                            if(!casted.RecordReader.HasValue && !RecordReaderPropMatcher.Specified)
                            {
                                comRes = new MatchResult(true);
                            }
                            else
                            {
                                comRes = MatchResult.Fail;
                            }
                        }
                        if (!comRes.Success)
                        {
                            return comRes;
                        }
                        result = result.Combine(comRes);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Seven nested levels, one per property in the same order as Match. Each level starts
            /// from the bindings of the level around it, and only binding sets that reach the
            /// innermost loop are yielded. The number of results is the product of the counts at
            /// each level, and one empty level empties its branch.
            /// </summary>
            public override IEnumerable<IMatchResult>
            MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBindings = currBs;
                if(compound is SparkTransformFunctionExpr)
                {
                    var casted = ((SparkTransformFunctionExpr)compound);
                    foreach(IMatchResult res in NamePropMatcher.MultiMatchCompound(casted.Name, currBindings, ctxt))
                    {currBindings = res;
                        foreach(IMatchResult res2 in ArgumentListPropMatcher.MultiMatchCompound(casted.ArgumentList, currBindings, ctxt))
                        {currBindings = res2;
                            IEnumerable<IMatchResult> firstRowFormatResults;
                            if(casted.FirstRowFormat.HasValue && FirstRowFormatPropMatcher.Specified)
                            {
                                firstRowFormatResults = FirstRowFormatPropMatcher.Matcher.MultiMatchCompound(casted.FirstRowFormat.Value, currBindings, ctxt);
                            }
                            else {
                                if(!casted.FirstRowFormat.HasValue && !FirstRowFormatPropMatcher.Specified)
                                {
                                    // An optional property absent on both sides adds a
                                    // pass-through level: one element carrying the current
                                    // bindings, so the nesting continues unchanged.
                                    firstRowFormatResults = MatchResult.SingleElementSequence(currBindings);
                                }
                                else
                                {
                                    // Ends the whole sequence. The presence mismatch does not
                                    // depend on bindings, so it is hit on the first pass, before
                                    // any result has been yielded, and the caller receives
                                    // nothing. The same reasoning holds for the three checks
                                    // below.
                                    yield break;
                                }
                            }
                            foreach(IMatchResult res3 in firstRowFormatResults)
                            {currBindings = res3;
                                IEnumerable<IMatchResult> recordWriterResults;
                                if(casted.RecordWriter.HasValue && RecordWriterPropMatcher.Specified)
                                {
                                    recordWriterResults = RecordWriterPropMatcher.Matcher.MultiMatchCompound(casted.RecordWriter.Value, currBindings, ctxt);
                                }
                                else {
                                    if(!casted.RecordWriter.HasValue && !RecordWriterPropMatcher.Specified)
                                    {
                                        recordWriterResults = MatchResult.SingleElementSequence(currBindings);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                }
                                foreach(IMatchResult res4 in recordWriterResults)
                                {currBindings = res4;
                                    // The required using command gets a matcher call at every
                                    // record-writer result, with that result's bindings.
                                    foreach(IMatchResult res5 in UsingCommandPropMatcher.MultiMatchCompound(casted.UsingCommand, currBindings, ctxt))
                                    {currBindings = res5;
                                        IEnumerable<IMatchResult> secondRowFormatResults;
                                        if(casted.SecondRowFormat.HasValue && SecondRowFormatPropMatcher.Specified)
                                        {
                                            secondRowFormatResults = SecondRowFormatPropMatcher.Matcher.MultiMatchCompound(casted.SecondRowFormat.Value, currBindings, ctxt);
                                        }
                                        else {
                                            if(!casted.SecondRowFormat.HasValue && !SecondRowFormatPropMatcher.Specified)
                                            {
                                                secondRowFormatResults = MatchResult.SingleElementSequence(currBindings);
                                            }
                                            else
                                            {
                                                yield break;
                                            }
                                        }
                                        foreach(IMatchResult res6 in secondRowFormatResults)
                                        {currBindings = res6;
                                            IEnumerable<IMatchResult> recordReaderResults;
                                            if(casted.RecordReader.HasValue && RecordReaderPropMatcher.Specified)
                                            {
                                                recordReaderResults = RecordReaderPropMatcher.Matcher.MultiMatchCompound(casted.RecordReader.Value, currBindings, ctxt);
                                            }
                                            else {
                                                if(!casted.RecordReader.HasValue && !RecordReaderPropMatcher.Specified)
                                                {
                                                    recordReaderResults = MatchResult.SingleElementSequence(currBindings);
                                                }
                                                else
                                                {
                                                    yield break;
                                                }
                                            }
                                            // Innermost level: each record reader result is a
                                            // complete binding set across all seven properties.
                                            foreach(IMatchResult res7 in recordReaderResults)
                                            {currBindings = res7;
                                                yield return currBindings;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                yield break;
            }
            /// <summary>
            /// Writes seven labelled clauses joined by "&amp;". Optional properties are written by
            /// their OptionMatcher, required ones by their plain matcher.
            /// </summary>
            public override void
            GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SparkTransformFunctionExpr _"); builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :"); NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ArgumentList` :"); ArgumentListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FirstRowFormat` :"); FirstRowFormatPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RecordWriter` :"); RecordWriterPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.UsingCommand` :"); UsingCommandPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SecondRowFormat` :"); SecondRowFormatPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RecordReader` :"); RecordReaderPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a using node by its single data-source property, which is treated as a compound
        /// node.
        /// </summary>
        public class SparkUsingMatcher : BaseTypeMatcher
        {
            IMatcher DataSourcePropMatcher;
            public SparkUsingMatcher(IMatcher DataSourcePropMatcher)
            {

                this.DataSourcePropMatcher = DataSourcePropMatcher;
            }
            public override IMatchResult
            Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is SparkUsing)
                {
                    IMatchResult comRes;
                        var casted = ((SparkUsing)compound);
                        result = new MatchResult(true);
                        // Success or failure depends entirely on the data-source matcher.
                        comRes = DataSourcePropMatcher.MatchCompound(casted.DataSource);
                        if (!comRes.Success)
                        {
                            return comRes;
                        }
                        result = result.Combine(comRes);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Yields each binding set the data-source matcher produces from the caller's bindings;
            /// a node of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult>
            MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBindings = currBs;
                if(compound is SparkUsing)
                {
                    var casted = ((SparkUsing)compound);
                    foreach(IMatchResult res in DataSourcePropMatcher.MultiMatchCompound(casted.DataSource, currBindings, ctxt))
                    {currBindings = res;
                        yield return currBindings;
                    }
                }
                yield break;
            }
            /// <summary>
            /// Example output with sub-pattern D: "(SparkUsing _: ((@`_.DataSource` :D)))".
            /// </summary>
            public override void
            GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SparkUsing _"); builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DataSource` :"); DataSourcePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a column list node; its ColumnNames sequence of names is checked by a sequence
        /// matcher.
        /// </summary>
        public class SparkUsingColumnsMatcher : BaseTypeMatcher
        {
            ISeqMatcher<SqlName> ColumnNamesPropMatcher;
            public SparkUsingColumnsMatcher(ISeqMatcher<SqlName> ColumnNamesPropMatcher)
            {

                this.ColumnNamesPropMatcher = ColumnNamesPropMatcher;
            }
            public override IMatchResult
            Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is SparkUsingColumns)
                {
                    IMatchResult comRes;
                        var casted = ((SparkUsingColumns)compound);
                        result = new MatchResult(true);
                        // Same call shape as the other sequence properties in this file: 0 as the
                        // first argument, then the node's list.
                        comRes = ColumnNamesPropMatcher.Match(0, casted.ColumnNames);
                        if (!comRes.Success)
                        {
                            return comRes;
                        }
                        result = result.Combine(comRes);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// One output per binding set the sequence matcher yields; the caller's bindings are
            /// the starting point.
            /// </summary>
            public override IEnumerable<IMatchResult>
            MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBindings = currBs;
                if(compound is SparkUsingColumns)
                {
                    var casted = ((SparkUsingColumns)compound);
                    foreach(IMatchResult res in ColumnNamesPropMatcher.MultiMatch(0, casted.ColumnNames, currBindings, ctxt))
                    {currBindings = res;
                        yield return currBindings;
                    }
                }
                yield break;
            }
            public override void
            GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SparkUsingColumns _"); builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnNames` :"); ColumnNamesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a command-or-script node: a required path matched as an atom, followed by
        /// optional column aliases.
        /// </summary>
        public class SparkUsingCommandOrScriptMatcher : BaseTypeMatcher
        {
            IMatcher CommandOrScriptPathPropMatcher;
            OptionMatcher AsColumnsPropMatcher;
            public SparkUsingCommandOrScriptMatcher(IMatcher CommandOrScriptPathPropMatcher, OptionMatcher AsColumnsPropMatcher)
            {

                this.CommandOrScriptPathPropMatcher = CommandOrScriptPathPropMatcher;

                this.AsColumnsPropMatcher = AsColumnsPropMatcher;
            }
            public override IMatchResult
            Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is SparkUsingCommandOrScript)
                {
                    IMatchResult comRes;
                        var casted = ((SparkUsingCommandOrScript)compound);
                        result = new MatchResult(true);
                        // The path is matched with MatchAtom, not MatchCompound, so its matcher
                        // has to accept an atom value rather than a sub-tree.
                        comRes = CommandOrScriptPathPropMatcher.MatchAtom(casted.CommandOrScriptPath);
                        if (!comRes.Success)
                        {
                            return comRes;
                        }
                        result = result.Combine(comRes);
                        // Same four-way presence rule as the semicolon in the statement matcher:
                        // aliases present on only one side, node or pattern, make the match fail.
                        if(casted.AsColumns.HasValue && AsColumnsPropMatcher.Specified)
                        {
                            comRes = AsColumnsPropMatcher.Matcher.MatchCompound(casted.AsColumns.Value);
                        }
                        else { 
                            if(!casted.AsColumns.HasValue && !AsColumnsPropMatcher.Specified)
                            {
                                comRes = new MatchResult(true);
                            }
                            else
                            {
                                comRes = MatchResult.Fail;
                            }
                        }
                        if (!comRes.Success)
                        {
                            return comRes;
                        }
                        result = result.Combine(comRes);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            public override IEnumerable<IMatchResult>
            MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBindings = currBs;
                if(compound is SparkUsingCommandOrScript)
                {
                    var casted = ((SparkUsingCommandOrScript)compound);
                    // Each binding set from the path match is then carried into the alias match.
                    foreach(IMatchResult res in CommandOrScriptPathPropMatcher.MultiMatchAtom(casted.CommandOrScriptPath, currBindings, ctxt))
                    {currBindings = res;
                        IEnumerable<IMatchResult> asColumnsResults;
                        if(casted.AsColumns.HasValue && AsColumnsPropMatcher.Specified)
                        {
                            asColumnsResults = AsColumnsPropMatcher.Matcher.MultiMatchCompound(casted.AsColumns.Value, currBindings, ctxt);
                        }
                        else {
                            if(!casted.AsColumns.HasValue && !AsColumnsPropMatcher.Specified)
                            {
                                asColumnsResults = MatchResult.SingleElementSequence(currBindings);
                            }
                            else
                            {
                                // Ends the sequence with nothing yielded. The alias presence
                                // mismatch is fixed by the node and the pattern, so it already
                                // fails on the first path result.
                                break;
                            }
                        }
                        foreach(IMatchResult res2 in asColumnsResults)
                        { currBindings = res2;
                            yield return currBindings;
                        }
                    }
                }
                yield break;
            }
            public override void
            GenerateMatchinePattern(StringBuilder builder)
            {
                // Output has two clauses, path and aliases, joined by "&".
                builder.Append("(");
                builder.Append("SparkUsingCommandOrScript _"); builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CommandOrScriptPath` :"); CommandOrScriptPathPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AsColumns` :"); AsColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
