/*
 * Holds matchers for several Spark SQL AST node types, each of which checks a node against a
 * pattern built from one sub-matcher per property. Every matcher first tests the node's runtime
 * type, then checks its properties in a fixed order. Match returns one combined result and stops
 * at the first failing property. MultiMatchCompound lazily yields every combination of property
 * results, passing each partial result on to the next property's matcher. GenerateMatchinePattern
 * writes the same structure as text. A property held in an OptionMatcher may be absent: it matches
 * only when the node's value and the matcher's Specified flag are both present or both absent.
 */
namespace Miberia.Spark.Sql.Ast.AMG
{
    using System.Collections.Generic;
    using System.Text;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;

    /// <summary>
    /// Provides method to Match Spark code.
    /// </summary>
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class SparkCreateDatabaseSchemaMatcher
        {
            /// <summary>
            /// Yields every way the node's DatabaseSchema, IfNotExists, Name and Options can match
            /// in turn, starting from currBs. A node of any other type yields an empty sequence,
            /// not a failure result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Each nested loop overwrites this with its own current result before going
                // deeper. When an outer loop advances, it resets the value, so one branch's deeper
                // results do not reach a sibling branch.
                var accumulatedResult = currBs;
                if (compound is SparkCreateDatabaseSchema c)
                {
                    // DatabaseSchema is an atom, so MultiMatchAtom is used. Each of its results
                    // becomes the starting point for the optional IfNotExists check.
                    foreach (var res in this.DatabaseSchemaPropMatcher.MultiMatchAtom(c.DatabaseSchema, accumulatedResult, ctxt))
                    {
                        accumulatedResult = res;
                        IEnumerable<IMatchResult>
                        res1;
                        // Handles the four optional-property cases. With a value and a specified
                        // matcher, the inner matcher runs on the unwrapped value. With no value
                        // and no matcher, the current result passes through as a one-element
                        // sequence. In the other two cases, break leaves the DatabaseSchema loop,
                        // and since nothing follows that loop the whole sequence ends. For
                        // example, a node without IF NOT EXISTS checked against a pattern that
                        // requires it yields nothing more.
                        if (c.IfNotExists.HasValue && this.IfNotExistsPropMatcher.Specified)
                            res1 = this.IfNotExistsPropMatcher.Matcher.MultiMatchCompound(c.IfNotExists.Value, accumulatedResult, ctxt);
                        else if (!c.IfNotExists.HasValue && !this.IfNotExistsPropMatcher.Specified)
                            // ignored for absent independent proppers
                            res1 = MatchResult.SingleElementSequence(accumulatedResult);
       else
                            break;
                        // When the optional-property case is decided, res1 holds either the inner
                        // matcher's results or the single pass-through result, so the loop body
                        // runs the same way in both.
                        foreach (var res2 in res1)
                        {
                            accumulatedResult = res2;
                            foreach (var res3 in this.NamePropMatcher.MultiMatchCompound(c.Name, accumulatedResult, ctxt))
                            {
                                accumulatedResult = res3;
                                // Options is the last property, so each result reached here is a
                                // complete match of the node. The number of results is the product
                                // of the alternatives found at each level along each branch.
                                foreach (var res4 in this.OptionsPropMatcher.MultiMatch(0, c.Options, accumulatedResult, ctxt))
                                {
                                    accumulatedResult = res4;
                                    // Yielding lazily lets a caller stop after the first full
                                    // match without working through the remaining combinations.
                                    yield return accumulatedResult;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes this matcher as pattern text of the form (SparkCreateDatabaseSchema _:
            /// ((@`_.DatabaseSchema` :…)&amp;(@`_.IfNotExists` :…)&amp;(@`_.Name`
            /// :…)&amp;(@`_.Options` :…))), where each … is the text the sub-matcher writes. The
            /// properties appear in the same order as in MultiMatchCompound.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Opens two parentheses: one for the whole typed pattern and one for the group of
                // property patterns joined by &.
                builder.Append("(SparkCreateDatabaseSchema _: (");
                builder.Append("(@`_.DatabaseSchema` :");
                this.DatabaseSchemaPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")&(@`_.IfNotExists` :");
                this.IfNotExistsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")&(@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")&(@`_.Options` :");
                this.OptionsPropMatcher.GenerateMatchinePattern(builder);
                // Closes the last property's parenthesis, the group, and the outer pattern,
                // balancing the opening parentheses.
                builder.Append(")))");
            }
        }

        /// <summary>
        /// Matches a SparkTableCloneClause by an optional CloneType atom and a required SourceTable
        /// compound.
        /// </summary>
        public class SparkTableCloneClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Wraps the CloneType matcher together with a Specified flag. The flag tells whether
            /// the pattern expects a clone type at all.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher CloneTypePropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher SourceTablePropMatcher;

            /// <summary>
            /// Stores the two property matchers. Their order here matches the order in which both
            /// match methods check the properties.
            /// </summary>
            public SparkTableCloneClauseMatcher(OptionMatcher CloneTypePropMatcher, IMatcher SourceTablePropMatcher)
            {
                this.CloneTypePropMatcher = CloneTypePropMatcher;
                this.SourceTablePropMatcher = SourceTablePropMatcher;
            }

            /// <summary>
            /// Returns a single combined result. If the node has another type, the result is
            /// MatchResult.Fail. If a property fails, that property's own failing result is
            /// returned as is, not MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult r;
                // The type test both rejects other node kinds and gives typed access to CloneType
                // and SourceTable.
                if (compound is SparkTableCloneClause c)
                {
                    // Starts from a successful empty result, so a node whose properties all pass
                    // ends with the combination of their results.
                    r = new MatchResult(true);
                    IMatchResult rOption;
                    // A present value needs a specified matcher and an absent value needs an
                    // unspecified one. For example, a clause with no clone type checked against a
                    // pattern naming one gives MatchResult.Fail.
                    if (c.CloneType.HasValue && this.CloneTypePropMatcher.Specified)
                        rOption = this.CloneTypePropMatcher.Matcher.MatchAtom(c.CloneType.Value);
                    else if (!c.CloneType.HasValue && !this.CloneTypePropMatcher.Specified)
                        // ignored for absent independent proppers
                        rOption = new MatchResult(true);
                    else
                        rOption = MatchResult.Fail;
                    // Returns early, so SourceTable is never matched once CloneType has failed.
                    if (!rOption.Success)
                        return rOption;
                    // Folds the option's result into r before the next property, so the final r
                    // holds the results of every property checked.
                    r = r.Combine(rOption);
                    // SourceTable is a compound, so MatchCompound is used rather than MatchAtom.
                    var r0 = this.SourceTablePropMatcher.MatchCompound(c.SourceTable);
                    if (!r0.Success)
                        return r0;
                    r = r.Combine(r0);
                }
                else
                    r = MatchResult.Fail;
                // Reached only when every property succeeded or when the type test failed.
                return r;
            }

            /// <summary>
            /// Enumerates CloneType results and, for each one, all SourceTable results that can
            /// extend it. A node of another type, or a mismatch between CloneType's presence and
            /// the matcher's Specified flag, yields an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // currBs is the result built so far by enclosing matchers. Every yielded value
                // extends it and does not start afresh.
                var accumulatedResult = currBs;
                if (compound is SparkTableCloneClause c)
                {
                    IEnumerable<IMatchResult> r0;
                    // Uses the same presence rule as Match, but a mismatch ends the sequence with
                    // yield break instead of producing a failure value.
                    if (c.CloneType.HasValue && this.CloneTypePropMatcher.Specified)
                        r0 = this.CloneTypePropMatcher.Matcher.MultiMatchAtom(c.CloneType.Value, accumulatedResult, ctxt);
                    else if (!c.CloneType.HasValue && !this.CloneTypePropMatcher.Specified)
                        // ignored for absent independent proppers
                        r0 = MatchResult.SingleElementSequence(accumulatedResult);
       else
                        yield break;
                    // Iterates the one pass-through result or the inner matcher's results the same
                    // way.
                    foreach (var res0 in r0)
                    {
                        accumulatedResult = res0;
                        // SourceTable is matched against the result carried in from CloneType, so
                        // its matcher sees what CloneType contributed.
                        foreach (var res1 in this.SourceTablePropMatcher.MultiMatchCompound(c.SourceTable, accumulatedResult, ctxt))
                        {
                            accumulatedResult = res1;
                            yield return accumulatedResult;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes (SparkTableCloneClause _: ((@`_.CloneType` :…)&amp;(@`_.SourceTable` :…))),
            /// with each sub-pattern written in place by its matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(SparkTableCloneClause _: (");
                builder.Append("(@`_.CloneType` :");
                this.CloneTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")&(@`_.SourceTable` :");
                this.SourceTablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")))");
            }
        }

        /// <summary>
        /// Matches a SparkTableContentsSourceOption by its single Value property.
        /// </summary>
        public class SparkTableContentsSourceOptionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Value is matched as a compound in both Match and MultiMatchCompound.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher;

            public SparkTableContentsSourceOptionMatcher(IMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
            }

            /// <summary>
            /// With one property, the result is either Fail for a node of another type, the Value
            /// matcher's failing result, or a success combined with that result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult r;
                if (compound is SparkTableContentsSourceOption c)
                {
                    r = new MatchResult(true);
                    // On failure, the property's own result is returned, so the caller sees that
                    // result rather than a generic failure.
                    var r0 = this.ValuePropMatcher.MatchCompound(c.Value);
                    if (!r0.Success)
                        return r0;
                    r = r.Combine(r0);
                }
                else
                    r = MatchResult.Fail;
                return r;
            }

            /// <summary>
            /// Yields exactly the Value matcher's results, one for each, starting from currBs. A
            /// node of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var accumulatedResult = currBs;
                if (compound is SparkTableContentsSourceOption c)
                {
                    // Each result is stored and then yielded unchanged. The results this method
                    // yields are exactly those the Value matcher produces.
                    foreach (var res0 in this.ValuePropMatcher.MultiMatchCompound(c.Value, accumulatedResult, ctxt))
                    {
                        accumulatedResult = res0;
                        yield return accumulatedResult;
                    }
                }
            }

            /// <summary>
            /// Writes (SparkTableContentsSourceOption _: ((@`_.Value` :…))). The group parentheses
            /// are kept even with a single property.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(SparkTableContentsSourceOption _: (");
                builder.Append("(@`_.Value` :");
                this.ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")))");
            }
        }

        /// <summary>
        /// Matches a SparkDataSourceOptions node by its Using and Options properties, both required
        /// compounds.
        /// </summary>
        public class SparkDataSourceOptionsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Checked first. A failure here means Options is never matched in Match.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher UsingPropMatcher;
            /// <summary>
            /// Checked second, against the result Using produced in MultiMatchCompound.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher OptionsPropMatcher;

            public SparkDataSourceOptionsMatcher(IMatcher UsingPropMatcher, IMatcher OptionsPropMatcher)
            {
                this.UsingPropMatcher = UsingPropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }

            /// <summary>
            /// Short-circuits on Using, then on Options, combining each success into r.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult r;
                if (compound is SparkDataSourceOptions c)
                {
                    r = new MatchResult(true);
                    var r0 = this.UsingPropMatcher.MatchCompound(c.Using);
                    if (!r0.Success)
                        return r0;
                    r = r.Combine(r0);
                    // Reached only after Using succeeded. For example, a node whose Using matches
                    // but whose Options does not returns the Options failure.
                    var r1 = this.OptionsPropMatcher.MatchCompound(c.Options);
                    if (!r1.Success)
                        return r1;
                    r = r.Combine(r1);
                }
                else
                    r = MatchResult.Fail;
                return r;
            }

            /// <summary>
            /// Nested loops yield every pairing of a Using result with the Options results that
            /// extend it. If Using gives 2 results and each has 3 Options results, 6 results are
            /// yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var accumulatedResult = currBs;
                if (compound is SparkDataSourceOptions c)
                {
                    // Each Using result is the starting point for the Options matcher. If Using
                    // yields nothing, Options is never tried.
                    foreach (var res0 in this.UsingPropMatcher.MultiMatchCompound(c.Using, accumulatedResult, ctxt))
                    {
                        accumulatedResult = res0;
                        foreach (var res1 in this.OptionsPropMatcher.MultiMatchCompound(c.Options, accumulatedResult, ctxt))
                        {
                            accumulatedResult = res1;
                            yield return accumulatedResult;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes (SparkDataSourceOptions _: ((@`_.Using` :…)&amp;(@`_.Options` :…))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(SparkDataSourceOptions _: (");
                builder.Append("(@`_.Using` :");
                this.UsingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")&(@`_.Options` :");
                this.OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")))");
            }
        }

        /// <summary>
        /// Matches a SparkDescribeTable node by six properties in a fixed order: the keyword atom,
        /// optional Table and Extended atoms, the required Name, and optional PartitionClause and
        /// ColName compounds.
        /// </summary>
        public class SparkDescribeTableMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// A required atom. It is checked first in every method and must succeed before any
            /// optional property is considered.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher DescOrDescribeKeywordPropMatcher;
            /// <summary>
            /// Table and Extended are optional atoms, so their inner matchers are called with
            /// MatchAtom or MultiMatchAtom on the unwrapped value.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher TablePropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher ExtendedPropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher PartitionClausePropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher ColNamePropMatcher;

            /// <summary>
            /// The parameter order matches the order of checking, the order of the nested loops,
            /// and the order of the written pattern.
            /// </summary>
            public SparkDescribeTableMatcher(IMatcher DescOrDescribeKeywordPropMatcher, OptionMatcher TablePropMatcher, OptionMatcher ExtendedPropMatcher, IMatcher NamePropMatcher, OptionMatcher PartitionClausePropMatcher, OptionMatcher ColNamePropMatcher)
            {
                this.DescOrDescribeKeywordPropMatcher = DescOrDescribeKeywordPropMatcher;
                this.TablePropMatcher = TablePropMatcher;
                this.ExtendedPropMatcher = ExtendedPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.PartitionClausePropMatcher = PartitionClausePropMatcher;
                this.ColNamePropMatcher = ColNamePropMatcher;
            }

            /// <summary>
            /// Applies the presence rule separately to each of the four optional properties. Any
            /// single mismatch or failing property stops matching at once and returns that result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult r;
                if (compound is SparkDescribeTable c)
                {
                    // Starts from success, so the final r combines the keyword, Name and any
                    // optional results that were checked.
                    r = new MatchResult(true);
                    var r0 = this.DescOrDescribeKeywordPropMatcher.MatchAtom(c.DescOrDescribeKeyword);
                    if (!r0.Success)
                        return r0;
                    r = r.Combine(r0);
                    IMatchResult rOption;
                    // Table and Extended are decided independently. A node with Table but without
                    // Extended matches only a pattern with TablePropMatcher specified and
                    // ExtendedPropMatcher not specified.
                    if (c.Table.HasValue && this.TablePropMatcher.Specified)
                        rOption = this.TablePropMatcher.Matcher.MatchAtom(c.Table.Value);
                    else if (!c.Table.HasValue && !this.TablePropMatcher.Specified)
                        // ignored for absent independent proppers
                        rOption = new MatchResult(true);
                    else
                        rOption = MatchResult.Fail;
                    // Returns before Extended, Name and the later properties are examined.
                    if (!rOption.Success)
                        return rOption;
                    r = r.Combine(rOption);
                    IMatchResult rOption0;
                    if (c.Extended.HasValue && this.ExtendedPropMatcher.Specified)
                        rOption0 = this.ExtendedPropMatcher.Matcher.MatchAtom(c.Extended.Value);
                    else if (!c.Extended.HasValue && !this.ExtendedPropMatcher.Specified)
                        // ignored for absent independent proppers
                        rOption0 = new MatchResult(true);
                    else
                        rOption0 = MatchResult.Fail;
                    if (!rOption0.Success)
                        return rOption0;
                    r = r.Combine(rOption0);
                    // Name is required, so it is matched without a presence check.
                    var r2 = this.NamePropMatcher.MatchCompound(c.Name);
                    if (!r2.Success)
                        return r2;
                    r = r.Combine(r2);
                    IMatchResult rOption1;
                    // PartitionClause and ColName hold compounds, so their inner matchers use
                    // MatchCompound on the unwrapped value.
                    if (c.PartitionClause.HasValue && this.PartitionClausePropMatcher.Specified)
                        rOption1 = this.PartitionClausePropMatcher.Matcher.MatchCompound(c.PartitionClause.Value);
                    else if (!c.PartitionClause.HasValue && !this.PartitionClausePropMatcher.Specified)
                        // ignored for absent independent proppers
                        rOption1 = new MatchResult(true);
                    else
                        rOption1 = MatchResult.Fail;
                    if (!rOption1.Success)
                        return rOption1;
                    r = r.Combine(rOption1);
                    IMatchResult rOption2;
                    // The last optional property. If it passes, r holds all six properties'
                    // contributions.
                    if (c.ColName.HasValue && this.ColNamePropMatcher.Specified)
                        rOption2 = this.ColNamePropMatcher.Matcher.MatchCompound(c.ColName.Value);
                    else if (!c.ColName.HasValue && !this.ColNamePropMatcher.Specified)
                        // ignored for absent independent proppers
                        rOption2 = new MatchResult(true);
                    else
                        rOption2 = MatchResult.Fail;
                    if (!rOption2.Success)
                        return rOption2;
                    r = r.Combine(rOption2);
                }
                else
                    r = MatchResult.Fail;
                return r;
            }

            /// <summary>
            /// Six nested levels, one per property, yield every combination of results consistent
            /// with currBs. A node of another type yields nothing, and a presence mismatch at any
            /// optional level ends the whole sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var accumulatedResult = currBs;
                if (compound is SparkDescribeTable c)
                {
                    // The keyword atom's results form the outermost loop. Each is the base for all
                    // deeper properties.
                    foreach (var res0 in this.DescOrDescribeKeywordPropMatcher.MultiMatchAtom(c.DescOrDescribeKeyword, accumulatedResult, ctxt))
                    {
                        accumulatedResult = res0;
                        IEnumerable<IMatchResult> res1;
                        // A Table mismatch uses break, which leaves the keyword loop. Nothing
                        // follows that loop, so the sequence ends just as with the yield break
                        // used at deeper levels.
                        if (c.Table.HasValue && this.TablePropMatcher.Specified)
                            res1 = this.TablePropMatcher.Matcher.MultiMatchAtom(c.Table.Value, accumulatedResult, ctxt);
                        else if (!c.Table.HasValue && !this.TablePropMatcher.Specified)
                            // ignored for absent independent proppers
                            res1 = MatchResult.SingleElementSequence(accumulatedResult);
       else
                            break;
                        foreach (var res2 in res1)
                        {
                            accumulatedResult = res2;
                            IEnumerable<IMatchResult>
                            res3;
                            // Here yield break ends the whole method, including the outer Table
                            // and keyword loops. Later alternatives of those loops are not tried
                            // once the Extended presence check fails.
                            if (c.Extended.HasValue && this.ExtendedPropMatcher.Specified)
                                res3 = this.ExtendedPropMatcher.Matcher.MultiMatchAtom(c.Extended.Value, accumulatedResult, ctxt);
                            else if (!c.Extended.HasValue && !this.ExtendedPropMatcher.Specified)
                                // ignored for absent independent proppers
                                res3 = MatchResult.SingleElementSequence(accumulatedResult);
           else
                                yield break;
                            foreach (var res4 in res3)
                            {
                                accumulatedResult = res4;
                                // Name is matched once per combination of keyword, Table and
                                // Extended results, against the result those levels built.
                                foreach (var res5 in this.NamePropMatcher.MultiMatchCompound(c.Name, accumulatedResult, ctxt))
                                {
                                    accumulatedResult = res5;
                                    IEnumerable<IMatchResult>
                                    res6;
                                    // Presence is decided by the node and the matcher, not by the
                                    // carried result, so a mismatch here would occur on every
                                    // branch alike.
                                    if (c.PartitionClause.HasValue && this.PartitionClausePropMatcher.Specified)
                                        res6 = this.PartitionClausePropMatcher.Matcher.MultiMatchCompound(c.PartitionClause.Value, accumulatedResult, ctxt);
                                    else if (!c.PartitionClause.HasValue && !this.PartitionClausePropMatcher.Specified)
                                        // ignored for absent independent proppers
                                        res6 = MatchResult.SingleElementSequence(accumulatedResult);
               else
                                        yield break;
                                    foreach (var res7 in res6)
                                    {
                                        accumulatedResult = res7;
                                        IEnumerable<IMatchResult>
                                        res8;
                                        // The innermost optional check. Its pass-through case
                                        // yields the result built from the first five properties.
                                        if (c.ColName.HasValue && this.ColNamePropMatcher.Specified)
                                            res8 = this.ColNamePropMatcher.Matcher.MultiMatchCompound(c.ColName.Value, accumulatedResult, ctxt);
                                        else if (!c.ColName.HasValue && !this.ColNamePropMatcher.Specified)
                                            // ignored for absent independent proppers
                                            res8 = MatchResult.SingleElementSequence(accumulatedResult);
                   else
                                            yield break;
                                        foreach (var res9 in res8)
                                        {
                                            accumulatedResult = res9;
                                            // Each yielded value is a full match of all six
                                            // properties along one branch of choices.
                                            yield return accumulatedResult;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes (SparkDescribeTable _: ((@`_.DescOrDescribeKeyword` :…)&amp;(@`_.Table`
            /// :…)&amp;(@`_.Extended` :…)&amp;(@`_.Name` :…)&amp;(@`_.PartitionClause`
            /// :…)&amp;(@`_.ColName` :…))), with each optional property's own text written by its
            /// OptionMatcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(SparkDescribeTable _: (");
                builder.Append("(@`_.DescOrDescribeKeyword` :");
                this.DescOrDescribeKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")&(@`_.Table` :");
                this.TablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")&(@`_.Extended` :");
                this.ExtendedPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")&(@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")&(@`_.PartitionClause` :");
                this.PartitionClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")&(@`_.ColName` :");
                this.ColNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")))");
            }
        }

        /// <summary>
        /// Matches a SparkBinaryArgumentExpr by its Label and ArgumentValue properties, both
        /// compounds.
        /// </summary>
        public class SparkBinaryArgumentExprMatcher : BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher LabelPropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher ArgumentValuePropMatcher;

            public SparkBinaryArgumentExprMatcher(IMatcher LabelPropMatcher, IMatcher ArgumentValuePropMatcher)
            {
                this.LabelPropMatcher = LabelPropMatcher;
                this.ArgumentValuePropMatcher = ArgumentValuePropMatcher;
            }

            /// <summary>
            /// Checks Label and then ArgumentValue. The first failure is returned as is, and
            /// otherwise both results are combined into r.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult r;
                if (compound is SparkBinaryArgumentExpr c)
                {
                    r = new MatchResult(true);
                    var r0 = this.LabelPropMatcher.MatchCompound(c.Label);
                    if (!r0.Success)
                        return r0;
                    r = r.Combine(r0);
                    var r1 = this.ArgumentValuePropMatcher.MatchCompound(c.ArgumentValue);
                    if (!r1.Success)
                        return r1;
                    r = r.Combine(r1);
                }
                else
                    r = MatchResult.Fail;
                return r;
            }

            /// <summary>
            /// Yields each ArgumentValue result that extends a Label result, so Label's
            /// contribution is visible to the ArgumentValue matcher.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var accumulatedResult = currBs;
                if (compound is SparkBinaryArgumentExpr c)
                {
                    foreach (var res0 in this.LabelPropMatcher.MultiMatchCompound(c.Label, accumulatedResult, ctxt))
                    {
                        accumulatedResult = res0;
                        foreach (var res1 in this.ArgumentValuePropMatcher.MultiMatchCompound(c.ArgumentValue, accumulatedResult, ctxt))
                        {
                            accumulatedResult = res1;
                            yield return accumulatedResult;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes (SparkBinaryArgumentExpr _: ((@`_.Label` :…)&amp;(@`_.ArgumentValue` :…))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(SparkBinaryArgumentExpr _: (");
                builder.Append("(@`_.Label` :");
                this.LabelPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")&(@`_.ArgumentValue` :");
                this.ArgumentValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")))");
            }
        }

        /// <summary>
        /// Matches a SparkBinaryExpr by its left compound, an operator atom and its right compound,
        /// in source order.
        /// </summary>
        public class SparkBinaryExprMatcher : BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher LeftExprPropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher OperatorPropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher RightExprPropMatcher;

            public SparkBinaryExprMatcher(IMatcher LeftExprPropMatcher, IMatcher OperatorPropMatcher, IMatcher RightExprPropMatcher)
            {
                this.LeftExprPropMatcher = LeftExprPropMatcher;
                this.OperatorPropMatcher = OperatorPropMatcher;
                this.RightExprPropMatcher = RightExprPropMatcher;
            }

            /// <summary>
            /// Checks left, operator, then right. A mismatched operator is reported before the
            /// right side is looked at.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult r;
                if (compound is SparkBinaryExpr c)
                {
                    r = new MatchResult(true);
                    var r0 = this.LeftExprPropMatcher.MatchCompound(c.LeftExpr);
                    if (!r0.Success)
                        return r0;
                    r = r.Combine(r0);
                    // Operator is an atom, so it uses MatchAtom, while both sides are compounds.
                    var r1 = this.OperatorPropMatcher.MatchAtom(c.Operator);
                    if (!r1.Success)
                        return r1;
                    r = r.Combine(r1);
                    var r2 = this.RightExprPropMatcher.MatchCompound(c.RightExpr);
                    if (!r2.Success)
                        return r2;
                    r = r.Combine(r2);
                }
                else
                    r = MatchResult.Fail;
                return r;
            }

            /// <summary>
            /// Threads the result through left, operator and right. With 2 left results, 1 operator
            /// result and 3 right results per input, 6 results are yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var accumulatedResult = currBs;
                if (compound is SparkBinaryExpr c)
                {
                    foreach (var res0 in this.LeftExprPropMatcher.MultiMatchCompound(c.LeftExpr, accumulatedResult, ctxt))
                    {
                        accumulatedResult = res0;
                        // The operator matcher runs once for every left-side result, each time
                        // starting from that result.
                        foreach (var res1 in this.OperatorPropMatcher.MultiMatchAtom(c.Operator, accumulatedResult, ctxt))
                        {
                            accumulatedResult = res1;
                            foreach (var res2 in this.RightExprPropMatcher.MultiMatchCompound(c.RightExpr, accumulatedResult, ctxt))
                            {
                                accumulatedResult = res2;
                                yield return accumulatedResult;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes (SparkBinaryExpr _: ((@`_.LeftExpr` :…)&amp;(@`_.Operator`
            /// :…)&amp;(@`_.RightExpr` :…))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(SparkBinaryExpr _: (");
                builder.Append("(@`_.LeftExpr` :");
                this.LeftExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")&(@`_.Operator` :");
                this.OperatorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")&(@`_.RightExpr` :");
                this.RightExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")))");
            }
        }

        public partial class SparkIntervalUnitValueMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sign is optional. Its OptionMatcher carries the Specified flag used by the presence
            /// rule.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher SignPropMatcher;
            /// <summary>
            /// The required Value property's matcher.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher;
            /// <summary>
            /// The required Unit property's matcher.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher UnitPropMatcher;
        }
    }
}
