/*
 * Pattern matchers for Spark SQL syntax-tree nodes, nested inside MatcherProcessor. Each matcher
 * holds one sub-matcher per node property. It tests a node by type first, then property by
 * property in a fixed order. Match returns a single result: it stops at the first failing property
 * and otherwise folds the successes together with Combine. MultiMatchCompound instead enumerates
 * every way the properties can match, passing each result from one property's matcher into the
 * next as its starting result, so later properties build on what earlier ones produced.
 * GenerateMatchinePattern writes the same structure as text, one parenthesised clause per
 * property, joined by &.
 */
#pragma warning disable 109
namespace Snowflake.CodeModeling.Spark.Sql.AST.AMG {
    using Snowflake.CodeModeling.Spark.Sql.AST;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using System.Diagnostics.CodeAnalysis;
    
    
    public abstract partial class MatcherProcessor : BaseMatcherProcessor {

        #region [class] SparkDataSourceOptionsMatcher

        public partial class SparkDataSourceOptionsMatcher : BaseTypeMatcher {
            // The members and constructor as in 062's SparkDataSourceOptionsMatcher; the first commit holds only its methods here.
            private IMatcher UsingPropMatcher;
            /// <summary>
            /// Runs after UsingPropMatcher, once for each of its results, against the node's
            /// Options property.
            /// </summary>
            private IMatcher OptionsPropMatcher;
            public SparkDataSourceOptionsMatcher(IMatcher UsingPropMatcher, IMatcher OptionsPropMatcher)
            {
                this.UsingPropMatcher = UsingPropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }
            /// <summary>
            /// Yields nothing for a node that is not a SparkDataSourceOptions. Otherwise it matches
            /// Using starting from currBs. For each such result it yields every result of matching
            /// Options from that result, so the output is the nested product of the two sequences.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                if ((compound is SparkDataSourceOptions)) {
                    SparkDataSourceOptions tSparkDataSourceOptions0 = ((SparkDataSourceOptions)(compound));
                    foreach (IMatchResult tMatchResult0 in this.UsingPropMatcher.MultiMatchCompound(tSparkDataSourceOptions0.Using, currBs, ctxt)) {
                        foreach (IMatchResult tMatchResult1 in this.OptionsPropMatcher.MultiMatchCompound(tSparkDataSourceOptions0.Options, tMatchResult0, ctxt)) {
                            yield return tMatchResult1;
                        }
                    }
                }
            }
        }
        #endregion
        
        
        #region [class] SparkDescribeTableMatcher
        
        /// <summary>
        /// Matches a SparkDescribeTable node by six properties in this order:
        /// DescOrDescribeKeyword, Table, Extended, Name, PartitionClause, ColName. Table, Extended,
        /// PartitionClause and ColName may have no value on the node. Their matchers are
        /// OptionMatchers, so a pattern can require each one present or absent.
        /// </summary>
        public class SparkDescribeTableMatcher : BaseTypeMatcher {
            IMatcher DescOrDescribeKeywordPropMatcher;
            /// <summary>
            /// Specified tells whether the pattern expects the property at all. Matcher is used
            /// only when the node has a value and Specified is true.
            /// </summary>
            OptionMatcher TablePropMatcher;
            OptionMatcher ExtendedPropMatcher;
            IMatcher NamePropMatcher;
            OptionMatcher PartitionClausePropMatcher;
            OptionMatcher ColNamePropMatcher;
            public SparkDescribeTableMatcher(IMatcher DescOrDescribeKeywordPropMatcher,
                                             OptionMatcher TablePropMatcher,
                                             OptionMatcher ExtendedPropMatcher,
                                             IMatcher NamePropMatcher,
                                             OptionMatcher PartitionClausePropMatcher,
                                             OptionMatcher ColNamePropMatcher) {
                this.DescOrDescribeKeywordPropMatcher = DescOrDescribeKeywordPropMatcher;
                this.TablePropMatcher = TablePropMatcher;
                this.ExtendedPropMatcher = ExtendedPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.PartitionClausePropMatcher = PartitionClausePropMatcher;
                this.ColNamePropMatcher = ColNamePropMatcher;
            }
            /// <summary>
            /// When a property fails, the method returns that sub-matcher's own failing result
            /// rather than MatchResult.Fail, and later properties are not tested. A node of another
            /// type gets MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if ((compound is SparkDescribeTable)) {
                    SparkDescribeTable tSparkDescribeTable0 = ((SparkDescribeTable)(compound));
                    // Starts from an empty success so that each passing property can be folded in
                    // with Combine.
                    IMatchResult tRes = new MatchResult(true);
                    IMatchResult tValue = this.DescOrDescribeKeywordPropMatcher.MatchAtom(tSparkDescribeTable0.DescOrDescribeKeyword);
                    if (!(tValue.Success)) {
                        return tValue;
                    }
                    tRes = tRes.Combine(tValue);
                    // Optional-property rule: a present value with a specified matcher is matched,
                    // and an absent value with an unspecified matcher passes. Either mismatch
                    // fails. Example: if Table has no value but TablePropMatcher.Specified is
                    // true, the first test is false and so is the inner one, so tValue becomes
                    // MatchResult.Fail and the method returns it at the next check.
                    if ((tSparkDescribeTable0.Table.HasValue && this.TablePropMatcher.Specified)) {
                        tValue = this.TablePropMatcher.Matcher.MatchAtom(tSparkDescribeTable0.Table.Value);
                    }
                    else {
                        // Both sides agree there is nothing here, so there is nothing to bind and
                        // a plain success is combined.
                        if ((!(tSparkDescribeTable0.Table.HasValue) && !(this.TablePropMatcher.Specified))) {
                            tValue = new MatchResult(true);
                        }
                        else {
                            tValue = MatchResult.Fail;
                        }
                    }
                    if (!(tValue.Success)) {
                        return tValue;
                    }
                    tRes = tRes.Combine(tValue);
                    // Extended follows the same present/specified rule as Table, and is also an
                    // atom.
                    if ((tSparkDescribeTable0.Extended.HasValue && this.ExtendedPropMatcher.Specified)) {
                        tValue = this.ExtendedPropMatcher.Matcher.MatchAtom(tSparkDescribeTable0.Extended.Value);
                    }
                    else {
                        if ((!(tSparkDescribeTable0.Extended.HasValue) && !(this.ExtendedPropMatcher.Specified))) {
                            tValue = new MatchResult(true);
                        }
                        else {
                            tValue = MatchResult.Fail;
                        }
                    }
                    if (!(tValue.Success)) {
                        return tValue;
                    }
                    tRes = tRes.Combine(tValue);
                    // Name is required and is a compound, so it has no presence check and goes
                    // through MatchCompound.
                    tValue = this.NamePropMatcher.MatchCompound(tSparkDescribeTable0.Name);
                    if (!(tValue.Success)) {
                        return tValue;
                    }
                    tRes = tRes.Combine(tValue);
                    // PartitionClause and ColName are compounds, so their inner matchers use
                    // MatchCompound, while Table and Extended use MatchAtom.
                    if ((tSparkDescribeTable0.PartitionClause.HasValue && this.PartitionClausePropMatcher.Specified)) {
                        tValue = this.PartitionClausePropMatcher.Matcher.MatchCompound(tSparkDescribeTable0.PartitionClause.Value);
                    }
                    else {
                        if ((!(tSparkDescribeTable0.PartitionClause.HasValue) && !(this.PartitionClausePropMatcher.Specified))) {
                            tValue = new MatchResult(true);
                        }
                        else {
                            tValue = MatchResult.Fail;
                        }
                    }
                    if (!(tValue.Success)) {
                        return tValue;
                    }
                    tRes = tRes.Combine(tValue);
                    if ((tSparkDescribeTable0.ColName.HasValue && this.ColNamePropMatcher.Specified)) {
                        tValue = this.ColNamePropMatcher.Matcher.MatchCompound(tSparkDescribeTable0.ColName.Value);
                    }
                    else {
                        if ((!(tSparkDescribeTable0.ColName.HasValue) && !(this.ColNamePropMatcher.Specified))) {
                            tValue = new MatchResult(true);
                        }
                        else {
                            tValue = MatchResult.Fail;
                        }
                    }
                    if (!(tValue.Success)) {
                        return tValue;
                    }
                    tRes = tRes.Combine(tValue);
                    // Reached only when all six properties passed, so the result carries each
                    // property's contribution in order.
                    return tRes;
                }
                else {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// A lazy backtracking enumeration. Nested foreach loops seed each property's matcher
            /// with one candidate from the previous property, so every yielded result is a
            /// combination consistent across all six properties. Results come in depth-first order:
            /// DescOrDescribeKeyword varies slowest and ColName fastest.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                if ((compound is SparkDescribeTable)) {
                    SparkDescribeTable tSparkDescribeTable0 = ((SparkDescribeTable)(compound));
                    foreach (IMatchResult tMatchResult0 in this.DescOrDescribeKeywordPropMatcher.MultiMatchAtom(tSparkDescribeTable0.DescOrDescribeKeyword, currBs, ctxt)) {
                        System.Collections.Generic.IEnumerable<IMatchResult> tTableResults;
                        if ((tSparkDescribeTable0.Table.HasValue && this.TablePropMatcher.Specified)) {
                            tTableResults = this.TablePropMatcher.Matcher.MultiMatchAtom(tSparkDescribeTable0.Table.Value, tMatchResult0, ctxt);
                        }
                        else {
                            if ((!(tSparkDescribeTable0.Table.HasValue) && !(this.TablePropMatcher.Specified))) {
                                // When presence agrees on absence, the current result passes
                                // through unchanged as a one-element sequence. This keeps the
                                // following loop the same as when a matcher actually runs.
                                tTableResults = MatchResult.SingleElementSequence(tMatchResult0);
                            }
                            else {
                                // yield break ends the whole enumeration, not just this branch.
                                // The presence test does not depend on the current result, so it
                                // fails on the first candidate before anything has been yielded,
                                // and the caller simply sees an empty sequence.
                                yield break;
                            }
                        }
                        foreach (IMatchResult tMatchResult1 in tTableResults) {
                            System.Collections.Generic.IEnumerable<IMatchResult> tExtendedResults;
                            if ((tSparkDescribeTable0.Extended.HasValue && this.ExtendedPropMatcher.Specified)) {
                                tExtendedResults = this.ExtendedPropMatcher.Matcher.MultiMatchAtom(tSparkDescribeTable0.Extended.Value, tMatchResult1, ctxt);
                            }
                            else {
                                if ((!(tSparkDescribeTable0.Extended.HasValue) && !(this.ExtendedPropMatcher.Specified))) {
                                    tExtendedResults = MatchResult.SingleElementSequence(tMatchResult1);
                                }
                                else {
                                    // Same as for Table: this is reached inside the first
                                    // candidate of every enclosing loop, before the innermost loop
                                    // has yielded, so the outcome is an empty sequence.
                                    yield break;
                                }
                            }
                            foreach (IMatchResult tMatchResult2 in tExtendedResults) {
                                // Name is matched once per surviving Extended candidate, seeded
                                // with that candidate.
                                foreach (IMatchResult tMatchResult3 in this.NamePropMatcher.MultiMatchCompound(tSparkDescribeTable0.Name, tMatchResult2, ctxt)) {
                                    System.Collections.Generic.IEnumerable<IMatchResult> tPartitionClauseResults;
                                    if ((tSparkDescribeTable0.PartitionClause.HasValue && this.PartitionClausePropMatcher.Specified)) {
                                        tPartitionClauseResults = this.PartitionClausePropMatcher.Matcher.MultiMatchCompound(tSparkDescribeTable0.PartitionClause.Value, tMatchResult3, ctxt);
                                    }
                                    else {
                                        if ((!(tSparkDescribeTable0.PartitionClause.HasValue) && !(this.PartitionClausePropMatcher.Specified))) {
                                            tPartitionClauseResults = MatchResult.SingleElementSequence(tMatchResult3);
                                        }
                                        else {
                                            // Like the earlier optional checks, this ends the
                                            // sequence with nothing yielded when PartitionClause
                                            // presence disagrees with the pattern.
                                            yield break;
                                        }
                                    }
                                    foreach (IMatchResult tMatchResult4 in tPartitionClauseResults) {
                                        System.Collections.Generic.IEnumerable<IMatchResult> tColNameResults;
                                        if ((tSparkDescribeTable0.ColName.HasValue && this.ColNamePropMatcher.Specified)) {
                                            tColNameResults = this.ColNamePropMatcher.Matcher.MultiMatchCompound(tSparkDescribeTable0.ColName.Value, tMatchResult4, ctxt);
                                        }
                                        else {
                                            if ((!(tSparkDescribeTable0.ColName.HasValue) && !(this.ColNamePropMatcher.Specified))) {
                                                tColNameResults = MatchResult.SingleElementSequence(tMatchResult4);
                                            }
                                            else {
                                                yield break;
                                            }
                                        }
                                        // Only the innermost loop yields, so each output has
                                        // passed all six properties.
                                        foreach (IMatchResult tMatchResult5 in tColNameResults) {
                                            yield return tMatchResult5;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes the pattern text. If the sub-matchers write A to F, the output is
            /// (SparkDescribeTable _: ((@`_.DescOrDescribeKeyword` :A)&amp;(@`_.Table`
            /// :B)&amp;(@`_.Extended` :C)&amp;(@`_.Name` :D)&amp;(@`_.PartitionClause`
            /// :E)&amp;(@`_.ColName` :F))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("SparkDescribeTable _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DescOrDescribeKeyword` :");
                this.DescOrDescribeKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Table` :");
                // The optional properties delegate to OptionMatcher's own GenerateMatchinePattern.
                // Clauses appear in the same order in which Match and MultiMatchCompound test the
                // properties.
                this.TablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Extended` :");
                this.ExtendedPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PartitionClause` :");
                this.PartitionClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColName` :");
                this.ColNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The first closing parenthesis ends the property conjunction opened by ": (", and
                // the second ends the clause opened at the start.
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion
        
        
        #region [class] SparkBinaryArgumentExprMatcher
        
        /// <summary>
        /// Matches a SparkBinaryArgumentExpr by its Label and ArgumentValue. Both are required
        /// compounds, so neither has a presence check.
        /// </summary>
        public class SparkBinaryArgumentExprMatcher : BaseTypeMatcher {
            IMatcher LabelPropMatcher;
            IMatcher ArgumentValuePropMatcher;
            public SparkBinaryArgumentExprMatcher(IMatcher LabelPropMatcher,
                                                  IMatcher ArgumentValuePropMatcher) {
                this.LabelPropMatcher = LabelPropMatcher;
                this.ArgumentValuePropMatcher = ArgumentValuePropMatcher;
            }
            /// <summary>
            /// Label is tested first. If it fails, its result is returned without running the
            /// ArgumentValue matcher, and a node of another type gets MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if ((compound is SparkBinaryArgumentExpr)) {
                    SparkBinaryArgumentExpr tSparkBinaryArgumentExpr0 = ((SparkBinaryArgumentExpr)(compound));
                    IMatchResult tRes = new MatchResult(true);
                    IMatchResult tValue = this.LabelPropMatcher.MatchCompound(tSparkBinaryArgumentExpr0.Label);
                    if (!(tValue.Success)) {
                        return tValue;
                    }
                    tRes = tRes.Combine(tValue);
                    tValue = this.ArgumentValuePropMatcher.MatchCompound(tSparkBinaryArgumentExpr0.ArgumentValue);
                    if (!(tValue.Success)) {
                        return tValue;
                    }
                    tRes = tRes.Combine(tValue);
                    return tRes;
                }
                else {
                    return MatchResult.Fail;
                }
            }
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                // tRes0 is reassigned at each level before it is passed down. Each inner call
                // therefore starts from the result of its own enclosing loop, never from a value
                // left over from an earlier iteration.
                IMatchResult tRes0 = currBs;
                if ((compound is SparkBinaryArgumentExpr)) {
                    SparkBinaryArgumentExpr tSparkBinaryArgumentExpr0 = ((SparkBinaryArgumentExpr)(compound));
                    foreach (IMatchResult tMatchResult0 in this.LabelPropMatcher.MultiMatchCompound(tSparkBinaryArgumentExpr0.Label, tRes0, ctxt)) {
                        tRes0 = tMatchResult0;
                        foreach (IMatchResult tMatchResult1 in this.ArgumentValuePropMatcher.MultiMatchCompound(tSparkBinaryArgumentExpr0.ArgumentValue, tRes0, ctxt)) {
                            tRes0 = tMatchResult1;
                            // Yields one result per ArgumentValue match for each Label match. If
                            // either matcher yields nothing for this node, the whole sequence is
                            // empty.
                            yield return tRes0;
                        }
                    }
                }
            }
            /// <summary>
            /// Produces (SparkBinaryArgumentExpr _: ((@`_.Label` :L)&amp;(@`_.ArgumentValue` :V))),
            /// where L and V are the text written by the two sub-matchers.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("SparkBinaryArgumentExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Label` :");
                this.LabelPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ArgumentValue` :");
                this.ArgumentValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion
        
        
        #region [class] SparkBinaryExprMatcher
        
        public partial class SparkBinaryExprMatcher : BaseTypeMatcher {
            /// <summary>
            /// LeftExpr and RightExpr are compounds. Operator, tested between them, is an atom,
            /// matched with MatchAtom and MultiMatchAtom.
            /// </summary>
            IMatcher LeftExprPropMatcher;
            IMatcher OperatorPropMatcher;
            IMatcher RightExprPropMatcher;
            public SparkBinaryExprMatcher(IMatcher LeftExprPropMatcher,
                                          IMatcher OperatorPropMatcher,
                                          IMatcher RightExprPropMatcher) {
                this.LeftExprPropMatcher = LeftExprPropMatcher;
                this.OperatorPropMatcher = OperatorPropMatcher;
                this.RightExprPropMatcher = RightExprPropMatcher;
            }
            /// <summary>
            /// Checks LeftExpr, then Operator, then RightExpr, and returns the first failing result
            /// as it is. If all three pass, their results are combined in that order.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if ((compound is SparkBinaryExpr)) {
                    SparkBinaryExpr tSparkBinaryExpr0 = ((SparkBinaryExpr)(compound));
                    IMatchResult tRes = new MatchResult(true);
                    IMatchResult tValue = this.LeftExprPropMatcher.MatchCompound(tSparkBinaryExpr0.LeftExpr);
                    if (!(tValue.Success)) {
                        return tValue;
                    }
                    tRes = tRes.Combine(tValue);
                    tValue = this.OperatorPropMatcher.MatchAtom(tSparkBinaryExpr0.Operator);
                    if (!(tValue.Success)) {
                        return tValue;
                    }
                    tRes = tRes.Combine(tValue);
                    tValue = this.RightExprPropMatcher.MatchCompound(tSparkBinaryExpr0.RightExpr);
                    if (!(tValue.Success)) {
                        return tValue;
                    }
                    tRes = tRes.Combine(tValue);
                    return tRes;
                }
                else {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Three nested levels: each LeftExpr match is extended by every Operator match seeded
            /// with it, and each of those by every RightExpr match. Example: if the left matcher
            /// yields 2 results, and for each of them the operator matcher yields 1 and the right
            /// matcher yields 3, the method yields 2 × 1 × 3 = 6 results.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult tRes0 = currBs;
                if ((compound is SparkBinaryExpr)) {
                    SparkBinaryExpr tSparkBinaryExpr0 = ((SparkBinaryExpr)(compound));
                    foreach (IMatchResult tMatchResult0 in this.LeftExprPropMatcher.MultiMatchCompound(tSparkBinaryExpr0.LeftExpr, tRes0, ctxt)) {
                        tRes0 = tMatchResult0;
                        foreach (IMatchResult tMatchResult1 in this.OperatorPropMatcher.MultiMatchAtom(tSparkBinaryExpr0.Operator, tRes0, ctxt)) {
                            tRes0 = tMatchResult1;
                            foreach (IMatchResult tMatchResult2 in this.RightExprPropMatcher.MultiMatchCompound(tSparkBinaryExpr0.RightExpr, tRes0, ctxt)) {
                                // tRes0 is overwritten on entry to each loop body, so the yielded
                                // value is always the newest RightExpr candidate.
                                tRes0 = tMatchResult2;
                                yield return tRes0;
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
#pragma warning restore 109
