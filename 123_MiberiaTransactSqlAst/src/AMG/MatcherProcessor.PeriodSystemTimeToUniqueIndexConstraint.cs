/*
 * Matches T-SQL syntax-tree nodes for system-time periods, table element lists and unique
 * constraints against patterns built from one matcher per property. Each type matcher first checks
 * the node's runtime type and then tests the properties in a fixed order. Match stops at the first
 * property that fails and otherwise folds every sub-result into one result. MultiMatchCompound
 * nests the property matchers so that every combination of their alternatives is yielded, and each
 * deeper matcher receives the result built so far. Optional properties go through OptionMatcher
 * wrappers, and GenerateMatchinePattern writes the same structure as text, in the same property
 * order.
 */
namespace Miberia.Transact.Sql.Ast.AMG
{
    using Zenletia.Common.Tools.Matching;
    using System.Collections.Generic;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        public partial class TSqlPeriodSystemTimeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Returns a single result. A node of any other type fails at once; otherwise the start
            /// column is tested before the end column, and the end column is never tested when the
            /// start column fails.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is TSqlPeriodSystemTime)
                {
                    IMatchResult mr;
                    TSqlPeriodSystemTime c = (TSqlPeriodSystemTime)compound;
                    // The accumulator starts as a plain success, so a node whose two property
                    // matchers both succeed returns that success combined with both sub-results in
                    // order.
                    var bs = new MatchResult(true);
                    mr = this.SystemStartTimeColumnPropMatcher.MatchCompound(c.SystemStartTimeColumn);
                    // The sub-matcher's own failing result is handed back as it is rather than
                    // MatchResult.Fail, so the caller sees whatever that failure carries.
                    if (!mr.Success) return mr;
                    bs = bs.Combine(mr);
                    mr = this.SystemEndTimeColumnPropMatcher.MatchCompound(c.SystemEndTimeColumn);
                    if (!mr.Success) return mr;
                    bs = bs.Combine(mr);
                    return bs;
                }
                // Reached only when the runtime type test fails; the properties are never
                // inspected.
                return MatchResult.Fail;
            }

            /// <summary>
            /// A lazy, backtracking version of Match that yields every way the node can match,
            /// given the result accumulated so far in currBs. For a node of another type the
            /// sequence is empty rather than a failure value. Nothing runs until the caller
            /// enumerates.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult current = currBs;
                if (compound is TSqlPeriodSystemTime)
                {
                    TSqlPeriodSystemTime c = (TSqlPeriodSystemTime)compound;
                    // Each alternative for the start column becomes the running state that is
                    // passed to the end-column matcher. For example, 2 start alternatives with 3
                    // end alternatives each give 6 yielded results.
                    foreach (var startResult in this.SystemStartTimeColumnPropMatcher.MultiMatchCompound(c.SystemStartTimeColumn, current, ctxt))
                    {
                        // Reassigned on every outer iteration, so a new start alternative does not
                        // carry over the state that the previous branch's end matcher left in
                        // current.
                        current = startResult;
                        foreach (var endResult in this.SystemEndTimeColumnPropMatcher.MultiMatchCompound(c.SystemEndTimeColumn, current, ctxt))
                        {
                            current = endResult;
                            // Each yielded result already includes the outer start result, because
                            // the end matcher received it as its starting state.
                            yield return current;
                        }
                    }
                }
            }

            /// <summary>
            /// Appends text of the form "(TSqlPeriodSystemTime _: ((@`_.SystemStartTimeColumn`
            /// :&lt;start&gt;)&amp;(@`_.SystemEndTimeColumn` :&lt;end&gt;)))", where each
            /// placeholder is whatever the property matcher appends.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlPeriodSystemTime _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SystemStartTimeColumn` :");
                this.SystemStartTimeColumnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // "&" joins the two property clauses, in the same order that Match and
                // MultiMatchCompound test them.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SystemEndTimeColumn` :");
                this.SystemEndTimeColumnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TSqlTableElementList by running one sequence matcher over its TableElements
        /// list and then one over its TableConstraints list. Both lists must match for the node to
        /// match.
        /// </summary>
        public class TSqlTableElementListMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher for the TableElements list; its results come first in every
            /// combined result.
            /// </summary>
            private ISeqMatcher<Miberia.AnsiSql.AST.ISqlTableElement> TableElementsPropMatcher;
            /// <summary>
            /// Sequence matcher for the TableConstraints list, which holds the same element type as
            /// TableElements.
            /// </summary>
            private ISeqMatcher<Miberia.AnsiSql.AST.ISqlTableElement> TableConstraintsPropMatcher;
            public TSqlTableElementListMatcher(ISeqMatcher<Miberia.AnsiSql.AST.ISqlTableElement> TableElementsPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.ISqlTableElement> TableConstraintsPropMatcher)
            {
                this.TableElementsPropMatcher = TableElementsPropMatcher;
                this.TableConstraintsPropMatcher = TableConstraintsPropMatcher;
            }
            /// <summary>
            /// Both lists are handed to their sequence matchers with 0 as the first argument. A
            /// failure in TableElements returns before TableConstraints is looked at.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is TSqlTableElementList)
                {
                    IMatchResult mr;
                    TSqlTableElementList c = (TSqlTableElementList)compound;
                    var bs = new MatchResult(true);
                    mr = this.TableElementsPropMatcher.Match(0, c.TableElements);
                    if (!mr.Success) return mr;
                    bs = bs.Combine(mr);
                    mr = this.TableConstraintsPropMatcher.Match(0, c.TableConstraints);
                    if (!mr.Success) return mr;
                    bs = bs.Combine(mr);
                    return bs;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Each TableElements alternative becomes the starting state for TableConstraints, so
            /// the results are the cross product of the two lists' alternatives, in nested order
            /// with elements outermost.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult current = currBs;
                if (compound is TSqlTableElementList)
                {
                    TSqlTableElementList c = (TSqlTableElementList)compound;
                    foreach (var elementsResult in this.TableElementsPropMatcher.MultiMatch(0, c.TableElements, current, ctxt))
                    {
                        current = elementsResult;
                        foreach (var constraintsResult in this.TableConstraintsPropMatcher.MultiMatch(0, c.TableConstraints, current, ctxt))
                        {
                            current = constraintsResult;
                            yield return current;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(TSqlTableElementList _: ((@`_.TableElements` :…)&amp;(@`_.TableConstraints`
            /// :…)))" with each sequence matcher's own pattern text in place of the dots.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlTableElementList _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TableElements` :");
                this.TableElementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TableConstraints` :");
                this.TableConstraintsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TSqlUniqueConstraintDefinition across eight properties. Unique and ColumnList
        /// are always matched; the other six are optional, and each is handled by an OptionMatcher
        /// under one shared presence rule.
        /// </summary>
        public class TSqlUniqueConstraintDefinitionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the mandatory Unique property, the first one tested.
            /// </summary>
            private IMatcher UniquePropMatcher;
            /// <summary>
            /// Optional-property wrapper: Specified says whether the pattern expects a Keyword, and
            /// Matcher is used only when both the pattern and the node have one.
            /// </summary>
            private OptionMatcher KeywordPropMatcher;
            private OptionMatcher LparPropMatcher;
            /// <summary>
            /// Sequence matcher for the column names; it runs even when the list has no entries.
            /// </summary>
            private ISeqMatcher<Miberia.AnsiSql.AST.SqlColumnNameElement> ColumnListPropMatcher;
            private OptionMatcher OverlapsSpecificationPropMatcher;
            private OptionMatcher RparPropMatcher;
            private OptionMatcher UniqueColumnConstraintWithPropMatcher;
            private OptionMatcher OnPartitionOrExprPropMatcher;
            public TSqlUniqueConstraintDefinitionMatcher(IMatcher UniquePropMatcher, OptionMatcher KeywordPropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlColumnNameElement> ColumnListPropMatcher, OptionMatcher OverlapsSpecificationPropMatcher, OptionMatcher RparPropMatcher, OptionMatcher UniqueColumnConstraintWithPropMatcher, OptionMatcher OnPartitionOrExprPropMatcher)
            {
                this.UniquePropMatcher = UniquePropMatcher;
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.LparPropMatcher = LparPropMatcher;
                this.ColumnListPropMatcher = ColumnListPropMatcher;
                this.OverlapsSpecificationPropMatcher = OverlapsSpecificationPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
                this.UniqueColumnConstraintWithPropMatcher = UniqueColumnConstraintWithPropMatcher;
                this.OnPartitionOrExprPropMatcher = OnPartitionOrExprPropMatcher;
            }
            /// <summary>
            /// Properties are tested in declaration order, and the first failure ends the method.
            /// For each optional property, a node value with a Specified pattern runs the inner
            /// matcher. Absent on both sides is a success with nothing added. Any mismatch in
            /// presence fails.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is TSqlUniqueConstraintDefinition)
                {
                    IMatchResult mr;
                    TSqlUniqueConstraintDefinition c = (TSqlUniqueConstraintDefinition)compound;
                    var bs = new MatchResult(true);
                    // Unique is not wrapped in an option, so it is matched unconditionally with
                    // MatchCompound.
                    mr = this.UniquePropMatcher.MatchCompound(c.Unique);
                    if (!mr.Success) return mr;
                    bs = bs.Combine(mr);
                    // Presence must agree. If the node has a Keyword but the pattern leaves it
                    // unspecified, neither of the first two branches applies and the match fails.
                    if ((c.Keyword.HasValue) && (this.KeywordPropMatcher.Specified))
                    {
                        mr = this.KeywordPropMatcher.Matcher.MatchCompound(c.Keyword.Value);
                    }
                    else if ((!(c.Keyword.HasValue)) && (!(this.KeywordPropMatcher.Specified)))
                    {
                        // A bare success, so combining it into bs adds nothing for the missing
                        // Keyword.
                        mr = new MatchResult(true);
                    }
                    else
                    {
                        // Presence mismatch in either direction, for example a pattern that
                        // requires a Keyword against a node without one.
                        mr = MatchResult.Fail;
                    }
                    if (!mr.Success) return mr;
                    bs = bs.Combine(mr);
                    if ((c.Lpar.HasValue) && (this.LparPropMatcher.Specified))
                    {
                        // Lpar and Rpar are matched with MatchAtom, not MatchCompound, unlike the
                        // other optional properties.
                        mr = this.LparPropMatcher.Matcher.MatchAtom(c.Lpar.Value);
                    }
                    else if ((!(c.Lpar.HasValue)) && (!(this.LparPropMatcher.Specified)))
                    {
                        mr = new MatchResult(true);
                    }
                    else
                    {
                        mr = MatchResult.Fail;
                    }
                    if (!mr.Success) return mr;
                    bs = bs.Combine(mr);
                    // The column list sits between the two optional parentheses and is matched
                    // whether or not they are present.
                    mr = this.ColumnListPropMatcher.Match(0, c.ColumnList);
                    if (!mr.Success) return mr;
                    bs = bs.Combine(mr);
                    if ((c.OverlapsSpecification.HasValue) && (this.OverlapsSpecificationPropMatcher.Specified))
                    {
                        mr = this.OverlapsSpecificationPropMatcher.Matcher.MatchCompound(c.OverlapsSpecification.Value);
                    }
                    else if ((!(c.OverlapsSpecification.HasValue)) && (!(this.OverlapsSpecificationPropMatcher.Specified)))
                    {
                        mr = new MatchResult(true);
                    }
                    else
                    {
                        mr = MatchResult.Fail;
                    }
                    if (!mr.Success) return mr;
                    bs = bs.Combine(mr);
                    if ((c.Rpar.HasValue) && (this.RparPropMatcher.Specified))
                    {
                        mr = this.RparPropMatcher.Matcher.MatchAtom(c.Rpar.Value);
                    }
                    else if ((!(c.Rpar.HasValue)) && (!(this.RparPropMatcher.Specified)))
                    {
                        mr = new MatchResult(true);
                    }
                    else
                    {
                        mr = MatchResult.Fail;
                    }
                    if (!mr.Success) return mr;
                    bs = bs.Combine(mr);
                    if ((c.UniqueColumnConstraintWith.HasValue) && (this.UniqueColumnConstraintWithPropMatcher.Specified))
                    {
                        mr = this.UniqueColumnConstraintWithPropMatcher.Matcher.MatchCompound(c.UniqueColumnConstraintWith.Value);
                    }
                    else if ((!(c.UniqueColumnConstraintWith.HasValue)) && (!(this.UniqueColumnConstraintWithPropMatcher.Specified)))
                    {
                        mr = new MatchResult(true);
                    }
                    else
                    {
                        mr = MatchResult.Fail;
                    }
                    if (!mr.Success) return mr;
                    bs = bs.Combine(mr);
                    if ((c.OnPartitionOrExpr.HasValue) && (this.OnPartitionOrExprPropMatcher.Specified))
                    {
                        mr = this.OnPartitionOrExprPropMatcher.Matcher.MatchCompound(c.OnPartitionOrExpr.Value);
                    }
                    else if ((!(c.OnPartitionOrExpr.HasValue)) && (!(this.OnPartitionOrExprPropMatcher.Specified)))
                    {
                        mr = new MatchResult(true);
                    }
                    else
                    {
                        mr = MatchResult.Fail;
                    }
                    if (!mr.Success) return mr;
                    bs = bs.Combine(mr);
                    // Reached only when all eight checks succeeded, so bs holds every sub-result
                    // in property order.
                    return bs;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Nests one loop per property in the same order as Match. The innermost loop yields
            /// one result for each combination of alternatives that survives all eight properties.
            /// An optional property absent on both sides contributes a one-element sequence holding
            /// the current state unchanged.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult current = currBs;
                if (compound is TSqlUniqueConstraintDefinition)
                {
                    TSqlUniqueConstraintDefinition c = (TSqlUniqueConstraintDefinition)compound;
                    // Each Unique alternative starts a new branch. All later properties are
                    // re-matched from that state, so their results depend on which alternative was
                    // chosen here.
                    foreach (var uniqueResult in this.UniquePropMatcher.MultiMatchCompound(c.Unique, current, ctxt))
                    {
                        IEnumerable<IMatchResult> keywordResults;
                        current = uniqueResult;
                        if ((c.Keyword.HasValue) && (this.KeywordPropMatcher.Specified))
                        {
                            keywordResults = this.KeywordPropMatcher.Matcher.MultiMatchCompound(c.Keyword.Value, current, ctxt);
                        }
                        else if ((!(c.Keyword.HasValue)) && (!(this.KeywordPropMatcher.Specified)))
                        {
                            // Wrapping the unchanged state in a one-element sequence lets the loop
                            // below run once, so absence on both sides does not cut the branch.
                            keywordResults = MatchResult.SingleElementSequence(current);
                        }
                        else
                        {
                            // The presence test depends only on the node and the pattern, never on
                            // the result so far. On the first pass a mismatch therefore leaves the
                            // outer loop before anything is yielded, and the sequence ends empty.
                            break;
                        }
                        foreach (var keywordResult in keywordResults)
                        {
                            IEnumerable<IMatchResult> lparResults;
                            current = keywordResult;
                            if ((c.Lpar.HasValue) && (this.LparPropMatcher.Specified))
                            {
                                lparResults = this.LparPropMatcher.Matcher.MultiMatchAtom(c.Lpar.Value, current, ctxt);
                            }
                            else if ((!(c.Lpar.HasValue)) && (!(this.LparPropMatcher.Specified)))
                            {
                                lparResults = MatchResult.SingleElementSequence(current);
                            }
                            else
                            {
                                // A presence mismatch here ends the whole enumeration, not only
                                // this branch, before any result has been yielded.
                                yield break;
                            }
                            foreach (var lparResult in lparResults)
                            {
                                IEnumerable<IMatchResult> overlapsResults;
                                IEnumerable<IMatchResult> rparResults;
                                current = lparResult;
                                // The column-list alternatives are enumerated inside each Lpar
                                // result. The checks after this point therefore run once per
                                // column-list alternative, not once overall.
                                foreach (var columnListResult in this.ColumnListPropMatcher.MultiMatch(0, c.ColumnList, current, ctxt))
                                {
                                    IEnumerable<IMatchResult> withResults;
                                    current = columnListResult;
                                    // overlapsResults is declared outside this loop but is
                                    // reassigned on every pass before it is read, so no sequence
                                    // from an earlier column-list alternative is reused.
                                    if ((c.OverlapsSpecification.HasValue) && (this.OverlapsSpecificationPropMatcher.Specified))
                                    {
                                        overlapsResults = this.OverlapsSpecificationPropMatcher.Matcher.MultiMatchCompound(c.OverlapsSpecification.Value, current, ctxt);
                                    }
                                    else if ((!(c.OverlapsSpecification.HasValue)) && (!(this.OverlapsSpecificationPropMatcher.Specified)))
                                    {
                                        overlapsResults = MatchResult.SingleElementSequence(current);
                                    }
                                    else
                                    {
                                        // As with Lpar, this presence check gives the same answer
                                        // on every pass, so stopping the sequence loses no results
                                        // that a later branch could have produced.
                                        yield break;
                                    }
                                    foreach (var overlapsResult in overlapsResults)
                                    {
                                        IEnumerable<IMatchResult> onPartitionResults;
                                        current = overlapsResult;
                                        if ((c.Rpar.HasValue) && (this.RparPropMatcher.Specified))
                                        {
                                            // rparResults is likewise declared higher up and
                                            // reassigned for each overlaps result before its loop
                                            // runs.
                                            rparResults = this.RparPropMatcher.Matcher.MultiMatchAtom(c.Rpar.Value, current, ctxt);
                                        }
                                        else if ((!(c.Rpar.HasValue)) && (!(this.RparPropMatcher.Specified)))
                                        {
                                            rparResults = MatchResult.SingleElementSequence(current);
                                        }
                                        else
                                        {
                                            yield break;
                                        }
                                        foreach (var rparResult in rparResults)
                                        {
                                            current = rparResult;
                                            if ((c.UniqueColumnConstraintWith.HasValue) && (this.UniqueColumnConstraintWithPropMatcher.Specified))
                                            {
                                                withResults = this.UniqueColumnConstraintWithPropMatcher.Matcher.MultiMatchCompound(c.UniqueColumnConstraintWith.Value, current, ctxt);
                                            }
                                            else if ((!(c.UniqueColumnConstraintWith.HasValue)) && (!(this.UniqueColumnConstraintWithPropMatcher.Specified)))
                                            {
                                                withResults = MatchResult.SingleElementSequence(current);
                                            }
                                            else
                                            {
                                                yield break;
                                            }
                                            foreach (var withResult in withResults)
                                            {
                                                current = withResult;
                                                // OnPartitionOrExpr is the last property, so each of
                                                // its results is a complete match of the node.
                                                if ((c.OnPartitionOrExpr.HasValue) && (this.OnPartitionOrExprPropMatcher.Specified))
                                                {
                                                    onPartitionResults = this.OnPartitionOrExprPropMatcher.Matcher.MultiMatchCompound(c.OnPartitionOrExpr.Value, current, ctxt);
                                                }
                                                else if ((!(c.OnPartitionOrExpr.HasValue)) && (!(this.OnPartitionOrExprPropMatcher.Specified)))
                                                {
                                                    onPartitionResults = MatchResult.SingleElementSequence(current);
                                                }
                                                else
                                                {
                                                    yield break;
                                                }
                                                foreach (var onPartitionResult in onPartitionResults)
                                                {
                                                    current = onPartitionResult;
                                                    // current here holds the chain of all eight property
                                                    // results for this branch, built up step by step
                                                    // through the nested loops.
                                                    yield return current;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(TSqlUniqueConstraintDefinition _: (" followed by eight "(@`_.Name` :…)"
            /// clauses joined by "&amp;", then closes both parentheses. Optional properties write
            /// whatever their OptionMatcher appends, whether or not they are specified.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlUniqueConstraintDefinition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Unique` :");
                this.UniquePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Each "&" separates one property clause from the next; the clause order matches
                // the order in which Match tests the properties.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                this.LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumnList` :");
                this.ColumnListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OverlapsSpecification` :");
                this.OverlapsSpecificationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                this.RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.UniqueColumnConstraintWith` :");
                this.UniqueColumnConstraintWithPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OnPartitionOrExpr` :");
                this.OnPartitionOrExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class TSqlUniqueIndexConstraintDefinitionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the mandatory Unique property of a TSqlUniqueIndexConstraintDefinition,
            /// the first one tested.
            /// </summary>
            private IMatcher UniquePropMatcher;
            private OptionMatcher LparPropMatcher;
            private ISeqMatcher<Miberia.AnsiSql.AST.SqlColumnNameElement> ColumnListPropMatcher;
            private OptionMatcher OverlapsSpecificationPropMatcher;
            private OptionMatcher RparPropMatcher;
            /// <summary>
            /// BucketClause is a plain matcher, not an OptionMatcher, so it is always matched and
            /// has no presence check.
            /// </summary>
            private IMatcher BucketClausePropMatcher;
            public TSqlUniqueIndexConstraintDefinitionMatcher(IMatcher UniquePropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlColumnNameElement> ColumnListPropMatcher, OptionMatcher OverlapsSpecificationPropMatcher, OptionMatcher RparPropMatcher, IMatcher BucketClausePropMatcher)
            {
                this.UniquePropMatcher = UniquePropMatcher;
                this.LparPropMatcher = LparPropMatcher;
                this.ColumnListPropMatcher = ColumnListPropMatcher;
                this.OverlapsSpecificationPropMatcher = OverlapsSpecificationPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
                this.BucketClausePropMatcher = BucketClausePropMatcher;
            }
            /// <summary>
            /// Tests Unique, Lpar, ColumnList, OverlapsSpecification, Rpar and BucketClause in that
            /// order. The optional ones follow the same presence rule as the unique constraint
            /// matcher above, and the first failure is returned as it is.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is TSqlUniqueIndexConstraintDefinition)
                {
                    IMatchResult mr;
                    TSqlUniqueIndexConstraintDefinition c = (TSqlUniqueIndexConstraintDefinition)compound;
                    var bs = new MatchResult(true);
                    mr = this.UniquePropMatcher.MatchCompound(c.Unique);
                    if (!mr.Success) return mr;
                    bs = bs.Combine(mr);
                    if ((c.Lpar.HasValue) && (this.LparPropMatcher.Specified))
                    {
                        // Like the other parenthesis properties, Lpar is matched as an atom; a
                        // node with Lpar against a pattern without it falls through to Fail.
                        mr = this.LparPropMatcher.Matcher.MatchAtom(c.Lpar.Value);
                    }
                    else if ((!(c.Lpar.HasValue)) && (!(this.LparPropMatcher.Specified)))
                    {
                        mr = new MatchResult(true);
                    }
                    else
                    {
                        mr = MatchResult.Fail;
                    }
                    if (!mr.Success) return mr;
                    bs = bs.Combine(mr);
                    // The column list is matched whether or not the surrounding parentheses are
                    // present.
                    mr = this.ColumnListPropMatcher.Match(0, c.ColumnList);
                    if (!mr.Success) return mr;
                    bs = bs.Combine(mr);
                    if ((c.OverlapsSpecification.HasValue) && (this.OverlapsSpecificationPropMatcher.Specified))
                    {
                        mr = this.OverlapsSpecificationPropMatcher.Matcher.MatchCompound(c.OverlapsSpecification.Value);
                    }
                    else if ((!(c.OverlapsSpecification.HasValue)) && (!(this.OverlapsSpecificationPropMatcher.Specified)))
                    {
                        mr = new MatchResult(true);
                    }
                    else
                    {
                        mr = MatchResult.Fail;
                    }
                    if (!mr.Success) return mr;
                    bs = bs.Combine(mr);
                    if ((c.Rpar.HasValue) && (this.RparPropMatcher.Specified))
                    {
                        mr = this.RparPropMatcher.Matcher.MatchAtom(c.Rpar.Value);
                    }
                    else if ((!(c.Rpar.HasValue)) && (!(this.RparPropMatcher.Specified)))
                    {
                        mr = new MatchResult(true);
                    }
                    else
                    {
                        mr = MatchResult.Fail;
                    }
                    if (!mr.Success) return mr;
                    bs = bs.Combine(mr);
                    // Runs only after every earlier property has succeeded, and it is called even
                    // when the other checks added nothing to bs.
                    mr = this.BucketClausePropMatcher.MatchCompound(c.BucketClause);
                    if (!mr.Success) return mr;
                    bs = bs.Combine(mr);
                    // Holds Unique, the optional parentheses, the column list, the overlaps
                    // specification and the bucket clause results, combined in that order.
                    return bs;
                }
                // A node of any other type fails here without any of its properties being
                // examined.
                return MatchResult.Fail;
            }
        }
    }
}
