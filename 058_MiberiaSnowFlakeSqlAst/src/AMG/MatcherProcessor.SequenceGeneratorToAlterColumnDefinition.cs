/*
 * Structural matchers for several Snowflake SQL AST node types (sequence INCREMENT BY and START
 * WITH options, CLUSTER BY, ADD column, ADD constraint, ALTER column). Each matcher checks one
 * node against a child matcher for each of its members. Match gives one combined result and stops
 * at the first member that fails. MultiMatchCompound lazily yields every binding set that
 * satisfies all members, passing each partial binding from one member's matcher into the next, in
 * declaration order. GenerateMatchinePattern writes the textual form of the same pattern, with
 * each member clause joined by '&'.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
namespace Miberia.SnowFlake.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        #region Matching???Matcher implementations

        #region Sf???Matcher

        public partial class SfSequenceGeneratorIncrementByOptionMatcher : BaseTypeMatcher
        {
            #region MatchMethodImpl

            /// <summary>
            /// Enumerates every way this node can match, as a chain of nested enumerations over By,
            /// then Assign, then GeneratorIncrement. Each binding produced by an earlier member is
            /// fed as the starting binding of the next member's matcher. The result count is
            /// therefore a product: if By yields 2 bindings, Assign passes 1 through and
            /// GeneratorIncrement yields 3 for each, the caller receives 2*1*3 = 6 results. Because
            /// this is an iterator, nothing runs until the caller enumerates it.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // bs is reassigned at each nesting level to the binding currently being extended;
                // the value yielded is the innermost one.
                var bs = currBs;
                // A node of any other type produces an empty sequence rather than a failure
                // result.
                if (compound is SfSequenceGeneratorIncrementByOption c)
                {
                    IEnumerable<IMatchResult> def3;

                    // Optional-member rule: if the member is present and the pattern specifies it,
                    // the inner matcher decides. If both are absent, the incoming binding passes
                    // through unchanged as a single element. If only one side is present, the node
                    // cannot match and nothing is yielded.
                    if (c.By.HasValue && ByPropMatcher.Specified)
                        def3 = ByPropMatcher.Matcher.MultiMatchAtom(c.By.Value, bs, ctxt);
                    else if (!c.By.HasValue && !ByPropMatcher.Specified)
                        def3 = MatchResult.SingleElementSequence(bs);
                    else
                        yield break;
                    foreach (var midBs in def3)
                    {
                        IEnumerable<IMatchResult> def5;
                        bs = midBs;
                        // The Assign check depends only on the node and the pattern, not on midBs,
                        // so it reaches the same branch on every pass. The break ends the outer
                        // loop on its first pass, so the mismatch yields nothing, with the same
                        // effect as a yield break.
                        if (c.Assign.HasValue && AssignPropMatcher.Specified)
                            def5 = AssignPropMatcher.Matcher.MultiMatchAtom(c.Assign.Value, bs, ctxt);
                        else if (!c.Assign.HasValue && !AssignPropMatcher.Specified)
                            def5 = MatchResult.SingleElementSequence(bs);
                        else
                            break;
                        foreach (var midBs1 in def5)
                        {
                            bs = midBs1;

                            {
                                // tmpBs holds the binding reached after Assign, so that
                                // GeneratorIncrement starts from that binding even though bs is
                                // overwritten inside the loop.
                                var tmpBs = bs;

                                // GeneratorIncrement is a required member, so it always goes
                                // through its matcher with no presence check. It may yield zero,
                                // one or many bindings for each incoming one.
                                foreach (var midBs2 in GeneratorIncrementPropMatcher.MultiMatchCompound(c.GeneratorIncrement, tmpBs, ctxt))
                                {
                                    bs = midBs2;
                                    // Each complete binding is yielded as soon as it is found, so
                                    // a caller that stops early skips the remaining combinations.
                                    yield return
   bs;
                                }


                            }
                        }
                    }
                }
            }


            #endregion

            #region Pattern generation

            /// <summary>
            /// Emits "(SfSequenceGeneratorIncrementByOption _: (" followed by one "(@`_.Member` :"
            /// clause per member, each filled in by that member's matcher. The clauses are joined
            /// by '&amp;' and closed by two ')'. The member order matches the order used by
            /// MultiMatchCompound.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfSequenceGeneratorIncrementByOption _");
                builder.Append(": (");

                //Adding 'By'member matcher

                builder.Append("(");
                builder.Append("@`_.By` :");
                ByPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                // The '&' means the By clause and the following clauses must hold together, over
                // one shared set of bindings.
                builder.Append("&"); //Share the same substitution

                //Adding 'Assign'member matcher

                builder.Append("(");
                builder.Append("@`_.Assign` :");
                AssignPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&"); //Share the same substitution

                //Adding 'GeneratorIncrement'member matcher

                builder.Append("(");
                builder.Append("@`_.GeneratorIncrement` :");
                GeneratorIncrementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                // This final ')' closes the outer group opened before the type name. The previous
                // one closes the member list opened after ':'.
                builder.Append(")");
            }


            #endregion

        }



        /// <summary>
        /// Matches an SfSequenceGeneratorStartWithOption node through three member matchers:
        /// optional With, optional Assign and required GeneratorValue. It offers both single-result
        /// and all-results matching.
        /// </summary>
        public class SfSequenceGeneratorStartWithOptionMatcher : BaseTypeMatcher
        {
            #region Public fields

            #endregion

            #region Non-public fields

            /// <summary>
            /// With and Assign are optional on the node, so their matchers are OptionMatcher
            /// values. Specified tells whether the pattern expects the member, and Matcher is
            /// consulted only when both sides have it.
            /// </summary>
            OptionMatcher WithPropMatcher;
            OptionMatcher AssignPropMatcher;
            IMatcher GeneratorValuePropMatcher;

            #endregion

            #region Constructors
            /// <summary>
            /// The constructor only stores the three member matchers. Their order here fixes
            /// nothing; the matching order is set in the match methods.
            /// </summary>
            public SfSequenceGeneratorStartWithOptionMatcher(OptionMatcher WithPropMatcher, OptionMatcher AssignPropMatcher, IMatcher GeneratorValuePropMatcher)
            {
                this.WithPropMatcher = WithPropMatcher;
                this.AssignPropMatcher = AssignPropMatcher;
                this.GeneratorValuePropMatcher = GeneratorValuePropMatcher;
            }
            #endregion

            #region MatchMethodImpl

            /// <summary>
            /// Returns one combined result for the node. It starts from a success result and folds
            /// in the result of each member, in the order With, Assign, GeneratorValue, through
            /// Combine. At the first failing member, it returns that member's own failure result
            /// rather than the partial combination. A node of another type gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SfSequenceGeneratorStartWithOption c)
                {

                    // The starting value is an empty success, so Combine with each member result
                    // builds up the bindings.
                    result = new MatchResult(true);

                    IMatchResult localResult;

                    // This uses the same presence rule as the multi-match path, only with single
                    // results. Both present means the inner MatchAtom decides, both absent means
                    // an empty success, and a mismatch means MatchResult.Fail.
                    if (c.With.HasValue && WithPropMatcher.Specified)
                        localResult = WithPropMatcher.Matcher.MatchAtom(c.With.Value);
                    else if (!c.With.HasValue && !WithPropMatcher.Specified)
                        localResult = new MatchResult(true);
                    else
                        localResult = MatchResult.Fail;
                    // Failure short-circuits here: Assign and GeneratorValue are not evaluated
                    // once With fails.
                    if (localResult.Success)
                    {
                        result = result.Combine(localResult);

                        if (c.Assign.HasValue && AssignPropMatcher.Specified)
                            localResult = AssignPropMatcher.Matcher.MatchAtom(c.Assign.Value);
                        else if (!c.Assign.HasValue && !AssignPropMatcher.Specified)
                            localResult = new MatchResult(true);
                        else
                            localResult = MatchResult.Fail;
                        if (localResult.Success)
                        {
                            result = result.Combine(localResult);

                            // GeneratorValue is matched as a compound node, unlike the atom-valued
                            // With and Assign, and has no presence check.
                            localResult = GeneratorValuePropMatcher.MatchCompound(c.GeneratorValue);

                            if (localResult.Success)
                            {

                                result = result.Combine(localResult);
                            }
                            else
                                return localResult;
                        }
                        else
                            return localResult;
                    }
                    else
                        return localResult;
                }
                else
                    result = MatchResult.Fail;
                // The result is reached either with all three members combined or with
                // MatchResult.Fail for a wrong node type. Member failures returned earlier.
                return result;
            }

            /// <summary>
            /// This uses the same nested, lazy binding chain as the increment option matcher, over
            /// With, then Assign, then GeneratorValue. Each member's bindings seed the next
            /// member's matcher, and only bindings that survive all three are yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is SfSequenceGeneratorStartWithOption c)
                {
                    IEnumerable<IMatchResult> def3;

                    if (c.With.HasValue && WithPropMatcher.Specified)
                        def3 = WithPropMatcher.Matcher.MultiMatchAtom(c.With.Value, bs, ctxt);
                    else if (!c.With.HasValue && !WithPropMatcher.Specified)
                        def3 = MatchResult.SingleElementSequence(bs);
                    else
                        yield break;
                    foreach (var midBs in def3)
                    {
                        IEnumerable<IMatchResult> def5;
                        bs = midBs;
                        // As with Assign above, this check does not depend on the current binding.
                        // The break therefore fires on the first pass and ends the enumeration
                        // with no results.
                        if (c.Assign.HasValue && AssignPropMatcher.Specified)
                            def5 = AssignPropMatcher.Matcher.MultiMatchAtom(c.Assign.Value, bs, ctxt);
                        else if (!c.Assign.HasValue && !AssignPropMatcher.Specified)
                            def5 = MatchResult.SingleElementSequence(bs);
                        else
                            break;
                        foreach (var midBs1 in def5)
                        {
                            bs = midBs1;

                            {
                                var tmpBs = bs;

                                // tmpBs keeps GeneratorValue's starting binding fixed while bs is
                                // overwritten with each binding it yields.
                                foreach (var midBs2 in GeneratorValuePropMatcher.MultiMatchCompound(c.GeneratorValue, tmpBs, ctxt))
                                {
                                    bs = midBs2;
                                    yield return
   bs;
                                }


                            }
                        }
                    }
                }
            }


            #endregion

            #region Pattern generation

            /// <summary>
            /// Writes "(SfSequenceGeneratorStartWithOption _: (" followed by the With, Assign and
            /// GeneratorValue clauses joined by '&amp;', then "))". Each clause's body comes from
            /// that member's own matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfSequenceGeneratorStartWithOption _");
                builder.Append(": (");

                //Adding 'With'member matcher

                builder.Append("(");
                builder.Append("@`_.With` :");
                WithPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&"); //Share the same substitution

                //Adding 'Assign'member matcher

                builder.Append("(");
                builder.Append("@`_.Assign` :");
                AssignPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&"); //Share the same substitution

                //Adding 'GeneratorValue'member matcher

                builder.Append("(");
                builder.Append("@`_.GeneratorValue` :");
                GeneratorValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }


            #endregion

        }



        /// <summary>
        /// Matches an SfClusterBy node through four members in order. These are the required
        /// Cluster compound, an optional Lpar, a required sequence ElementList and an optional
        /// Rpar.
        /// </summary>
        public class SfClusterByMatcher : BaseTypeMatcher
        {
            #region Public fields

            #endregion

            #region Non-public fields

            IMatcher ClusterPropMatcher;
            OptionMatcher LparPropMatcher;
            /// <summary>
            /// ElementList is matched as a sequence of SqlExpr, so its matcher can bind
            /// variable-length spans of the list instead of a single node.
            /// </summary>
            ISeqMatcher<SqlExpr> ElementListPropMatcher;
            OptionMatcher RparPropMatcher;

            #endregion

            #region Constructors
            public SfClusterByMatcher(IMatcher ClusterPropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<SqlExpr> ElementListPropMatcher, OptionMatcher RparPropMatcher)
            {
                this.ClusterPropMatcher = ClusterPropMatcher;
                this.LparPropMatcher = LparPropMatcher;
                this.ElementListPropMatcher = ElementListPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }
            #endregion

            #region MatchMethodImpl

            /// <summary>
            /// Single-result matching works through Cluster, Lpar, ElementList and Rpar in turn,
            /// combining each success into result. It returns the first failing member's result as
            /// soon as one fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SfClusterBy c)
                {

                    result = new MatchResult(true);

                    IMatchResult localResult;

                    // Cluster is required and is checked first, so a failure here skips all the
                    // other members.
                    localResult = ClusterPropMatcher.MatchCompound(c.Cluster);

                    if (localResult.Success)
                    {
                        result = result.Combine(localResult);

                        if (c.Lpar.HasValue && LparPropMatcher.Specified)
                            localResult = LparPropMatcher.Matcher.MatchAtom(c.Lpar.Value);
                        else if (!c.Lpar.HasValue && !LparPropMatcher.Specified)
                            localResult = new MatchResult(true);
                        else
                            localResult = MatchResult.Fail;
                        if (localResult.Success)
                        {
                            result = result.Combine(localResult);

                            // The sequence matcher starts at index 0, so the pattern is applied
                            // from the first element of the list.
                            localResult = ElementListPropMatcher.Match(0, c.ElementList);

                            if (localResult.Success)
                            {
                                result = result.Combine(localResult);

                                // Rpar follows the same presence rule as Lpar. It is reached only
                                // after the element list has matched.
                                if (c.Rpar.HasValue && RparPropMatcher.Specified)
                                    localResult = RparPropMatcher.Matcher.MatchAtom(c.Rpar.Value);
                                else if (!c.Rpar.HasValue && !RparPropMatcher.Specified)
                                    localResult = new MatchResult(true);
                                else
                                    localResult = MatchResult.Fail;
                                if (localResult.Success)
                                {
                                    result = result.Combine(localResult);
                                }
                                else
                                    return localResult;
                            }
                            else
                                return localResult;
                        }
                        else
                            return localResult;
                    }
                    else
                        return localResult;
                }
                else
                    result = MatchResult.Fail;
                return result;
            }

            /// <summary>
            /// Yields every binding that satisfies Cluster, Lpar, ElementList and Rpar in that
            /// order. Each nested loop extends the binding produced by the loop around it. The
            /// element list can yield several bindings for one input, for example one for each way
            /// of splitting the list among pattern variables.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is SfClusterBy c)
                {

                    {
                        var tmpBs = bs;

                        foreach (var midBs2 in ClusterPropMatcher.MultiMatchCompound(c.Cluster, tmpBs, ctxt))
                        {


                            IEnumerable<IMatchResult> def9;
                            bs = midBs2;
                            // The Lpar presence check depends only on the node and the pattern.
                            // The break therefore stops the Cluster loop at its first binding, and
                            // nothing is yielded.
                            if (c.Lpar.HasValue && LparPropMatcher.Specified)
                                def9 = LparPropMatcher.Matcher.MultiMatchAtom(c.Lpar.Value, bs, ctxt);
                            else if (!c.Lpar.HasValue && !LparPropMatcher.Specified)
                                def9 = MatchResult.SingleElementSequence(bs);
                            else
                                break;

                            foreach (var midBs in def9)
                            {
                                IEnumerable<IMatchResult> def11;
                                bs = midBs;

                                // Each binding from the sequence matcher goes on to the Rpar
                                // check. Bindings that fail there produce no result.
                                foreach (var midBs3 in ElementListPropMatcher.MultiMatch(0, c.ElementList, bs, ctxt))
                                {
                                    bs = midBs3;

                                    // The Rpar check also does not vary between passes. Its yield
                                    // break ends the whole enumeration on the first binding that
                                    // reaches this point.
                                    if (c.Rpar.HasValue && RparPropMatcher.Specified)
                                        def11 = RparPropMatcher.Matcher.MultiMatchAtom(c.Rpar.Value, bs, ctxt);
                                    else if (!c.Rpar.HasValue && !RparPropMatcher.Specified)
                                        def11 = MatchResult.SingleElementSequence(bs);
                                    else
                                        yield break;

                                    // When Rpar is absent on both sides, def11 is just the current
                                    // binding, so every element-list binding is yielded unchanged.
                                    foreach (var midBs4 in def11)
                                    {
                                        bs = midBs4;
                                        yield return
bs;
                                    }




                                }
                            }
                        }


                    }

                }
            }


            #endregion

            #region Pattern generation

            /// <summary>
            /// Writes "(SfClusterBy _: (" followed by four '&amp;'-joined clauses for Cluster,
            /// Lpar, ElementList and Rpar, then "))". Each clause body comes from its member
            /// matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfClusterBy _");
                builder.Append(": (");

                //Adding 'Cluster'member matcher

                builder.Append("(");
                builder.Append("@`_.Cluster` :");
                ClusterPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&"); //Share the same substitution

                //Adding 'Lpar'member matcher

                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&"); //Share the same substitution

                //Adding 'ElementList'member matcher

                builder.Append("(");
                builder.Append("@`_.ElementList` :");
                ElementListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&"); //Share the same substitution

                //Adding 'Rpar'member matcher

                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }


            #endregion

        }



        /// <summary>
        /// Matches an SfAddColumnDefinition node through its single required ColumnDefinition
        /// member. The match succeeds exactly when that member's matcher does.
        /// </summary>
        public class SfAddColumnDefinitionMatcher : BaseTypeMatcher
        {
            #region Public fields
            #endregion

            #region Non-public fields

            IMatcher ColumnDefinitionPropMatcher;

            #endregion

            #region Constructors
            public SfAddColumnDefinitionMatcher(IMatcher ColumnDefinitionPropMatcher)
            {
                this.ColumnDefinitionPropMatcher = ColumnDefinitionPropMatcher;
            }
            #endregion

            #region MatchMethodImpl

            /// <summary>
            /// With only one member, the result is either success combined with the
            /// ColumnDefinition result, that member's own failure, or MatchResult.Fail for a node
            /// of another type.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SfAddColumnDefinition c)
                {

                    result = new MatchResult(true);

                    IMatchResult localResult;

                    localResult = ColumnDefinitionPropMatcher.MatchCompound(c.ColumnDefinition);

                    if (localResult.Success)
                    {

                        result = result.Combine(localResult);
                    }
                    else return localResult;
                }
                else
                    result = MatchResult.Fail;
                return result;
            }

            /// <summary>
            /// Forwards each binding that the ColumnDefinition matcher yields, starting from the
            /// caller's binding. The count of results equals the count of bindings that matcher
            /// yields.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is SfAddColumnDefinition c)
                {

                    {
                        var tmpBs = bs;

                        foreach (var midBs2 in ColumnDefinitionPropMatcher.MultiMatchCompound(c.ColumnDefinition, tmpBs, ctxt))
                        {
                            bs = midBs2;
                            yield return
    bs;
                        }


                    }

                }
            }


            #endregion

            #region Pattern generation

            /// <summary>
            /// With a single member there is no '&amp;', so the output is "(SfAddColumnDefinition
            /// _: ((@`_.ColumnDefinition` :" followed by the member pattern and ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfAddColumnDefinition _");
                builder.Append(": (");

                //Adding 'ColumnDefinition'member matcher

                builder.Append("(");
                builder.Append("@`_.ColumnDefinition` :");
                ColumnDefinitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }
            #endregion

        }



        /// <summary>
        /// Matches an SfAddOutOfLineConstraint node through its one required Constraint member,
        /// using the same scheme as the add-column matcher.
        /// </summary>
        public class SfAddOutOfLineConstraintMatcher : BaseTypeMatcher
        {
            #region Public fields
            #endregion

            #region Non-public fields

            IMatcher ConstraintPropMatcher;

            #endregion

            #region Constructors
            public SfAddOutOfLineConstraintMatcher(IMatcher ConstraintPropMatcher)
            {
                this.ConstraintPropMatcher = ConstraintPropMatcher;
            }
            #endregion

            #region MatchMethodImpl

            /// <summary>
            /// Returns the Constraint member's failure result when it fails. A wrong node type
            /// gives MatchResult.Fail, and success gives the combined result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SfAddOutOfLineConstraint c)
                {

                    result = new MatchResult(true);

                    IMatchResult localResult;

                    localResult = ConstraintPropMatcher.MatchCompound(c.Constraint);

                    if (localResult.Success)
                    {

                        result = result.Combine(localResult);
                    }
                    else return localResult;
                }
                else
                    result = MatchResult.Fail;
                return result;
            }

            /// <summary>
            /// Each binding from the Constraint matcher is yielded as it is produced. A wrong node
            /// type gives an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is SfAddOutOfLineConstraint c)
                {

                    {
                        var tmpBs = bs;

                        foreach (var midBs2 in ConstraintPropMatcher.MultiMatchCompound(c.Constraint, tmpBs, ctxt))
                        {
                            bs = midBs2;
                            yield return
    bs;
                        }


                    }

                }
            }


            #endregion

            #region Pattern generation

            /// <summary>
            /// Emits a single clause, "(@`_.Constraint` :" plus the member pattern, wrapped in the
            /// type header and the two closing parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfAddOutOfLineConstraint _");
                builder.Append(": (");

                //Adding 'Constraint'member matcher

                builder.Append("(");
                builder.Append("@`_.Constraint` :");
                ConstraintPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }
            #endregion

        }



        /// <summary>
        /// Matches an SfAlterColumnDefinition node through four members: required AlterModify,
        /// optional Lpar, the sequence ColumnDefinitionElements and optional Rpar. The control flow
        /// is the same as in the cluster-by matcher.
        /// </summary>
        public class SfAlterColumnDefinitionMatcher : BaseTypeMatcher
        {
            #region Public fields

            #endregion

            #region Non-public fields

            /// <summary>
            /// AlterModify is typed as a plain IMatcher but is matched as an atom, not a compound.
            /// </summary>
            IMatcher AlterModifyPropMatcher;
            OptionMatcher LparPropMatcher;
            ISeqMatcher<SfAlterColumnDefinitionElement> ColumnDefinitionElementsPropMatcher;
            OptionMatcher RparPropMatcher;

            #endregion

            #region Constructors
            public SfAlterColumnDefinitionMatcher(IMatcher AlterModifyPropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<SfAlterColumnDefinitionElement> ColumnDefinitionElementsPropMatcher, OptionMatcher RparPropMatcher)
            {
                this.AlterModifyPropMatcher = AlterModifyPropMatcher;
                this.LparPropMatcher = LparPropMatcher;
                this.ColumnDefinitionElementsPropMatcher = ColumnDefinitionElementsPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }
            #endregion

            #region MatchMethodImpl

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SfAlterColumnDefinition c)
                {

                    result = new MatchResult(true);

                    IMatchResult localResult;

                    // AlterModify goes through MatchAtom, while the cluster-by matcher's first
                    // member goes through MatchCompound. It is checked first, so its failure skips
                    // every later member.
                    localResult = AlterModifyPropMatcher.MatchAtom(c.AlterModify);

                    if (localResult.Success)
                    {
                        result = result.Combine(localResult);

                        if (c.Lpar.HasValue && LparPropMatcher.Specified)
                            localResult = LparPropMatcher.Matcher.MatchAtom(c.Lpar.Value);
                        else if (!c.Lpar.HasValue && !LparPropMatcher.Specified)
                            localResult = new MatchResult(true);
                        else
                            localResult = MatchResult.Fail;
                        if (localResult.Success)
                        {
                            result = result.Combine(localResult);

                            // The element sequence is matched from index 0, after AlterModify and
                            // Lpar have succeeded.
                            localResult = ColumnDefinitionElementsPropMatcher.Match(0, c.ColumnDefinitionElements);

                            if (localResult.Success)
                            {
                                result = result.Combine(localResult);

                                if (c.Rpar.HasValue && RparPropMatcher.Specified)
                                    localResult = RparPropMatcher.Matcher.MatchAtom(c.Rpar.Value);
                                else if (!c.Rpar.HasValue && !RparPropMatcher.Specified)
                                    localResult = new MatchResult(true);
                                else
                                    localResult = MatchResult.Fail;
                                if (localResult.Success)
                                {
                                    result = result.Combine(localResult);
                                }
                                else
                                    return localResult;
                            }
                            else
                                return localResult;
                        }
                        else
                            return localResult;
                    }
                    else
                        return localResult;
                }
                else
                    result = MatchResult.Fail;
                return result;
            }

            /// <summary>
            /// Yields every binding that satisfies AlterModify, Lpar, ColumnDefinitionElements and
            /// Rpar, in that order. Bindings are passed from each member's matcher into the next,
            /// and the sequence is evaluated lazily.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is SfAlterColumnDefinition c)
                {

                    {
                        var tmpBs = bs;

                        // Starts from tmpBs, the caller's binding. Every later loop extends the
                        // bindings this atom match yields.
                        foreach (var midBs2 in AlterModifyPropMatcher.MultiMatchAtom(c.AlterModify, tmpBs, ctxt))
                        {


                            IEnumerable<IMatchResult> def9;
                            bs = midBs2;
                            if (c.Lpar.HasValue && LparPropMatcher.Specified)
                                def9 = LparPropMatcher.Matcher.MultiMatchAtom(c.Lpar.Value, bs, ctxt);
                            else if (!c.Lpar.HasValue && !LparPropMatcher.Specified)
                                def9 = MatchResult.SingleElementSequence(bs);
                            else
                                break;

                            foreach (var midBs in def9)
                            {
                                IEnumerable<IMatchResult> def11;
                                bs = midBs;

                                // A binding from the element sequence reaches the caller only if
                                // the Rpar check that follows also accepts it.
                                foreach (var midBs3 in ColumnDefinitionElementsPropMatcher.MultiMatch(0, c.ColumnDefinitionElements, bs, ctxt))
                                {
                                    bs = midBs3;

                                    if (c.Rpar.HasValue && RparPropMatcher.Specified)
                                        def11 = RparPropMatcher.Matcher.MultiMatchAtom(c.Rpar.Value, bs, ctxt);
                                    else if (!c.Rpar.HasValue && !RparPropMatcher.Specified)
                                        def11 = MatchResult.SingleElementSequence(bs);
                                    else
                                        yield break;

                                    foreach (var midBs4 in def11)
                                    {
                                        bs = midBs4;
                                        yield return
bs;
                                    }




                                }
                            }
                        }


                    }

                }
            }


            #endregion

            #region Pattern generation

            /// <summary>
            /// Writes "(SfAlterColumnDefinition _: (" followed by '&amp;'-joined clauses for
            /// AlterModify, Lpar, ColumnDefinitionElements and Rpar, then "))". The clause order
            /// matches the order used for matching.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfAlterColumnDefinition _");
                builder.Append(": (");

                //Adding 'AlterModify'member matcher

                builder.Append("(");
                builder.Append("@`_.AlterModify` :");
                AlterModifyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&"); //Share the same substitution

                //Adding 'Lpar'member matcher

                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&"); //Share the same substitution

                //Adding 'ColumnDefinitionElements'member matcher

                builder.Append("(");
                builder.Append("@`_.ColumnDefinitionElements` :");
                ColumnDefinitionElementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&"); //Share the same substitution

                //Adding 'Rpar'member matcher

                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }


            #endregion

        }



        public partial class SfAlterColumnDefinitionElementMatcher : BaseTypeMatcher
        {
            #region Public fields


            #endregion

            #region Non-public fields

            /// <summary>
            /// Column is optional and so is held as an OptionMatcher. ColumnName and
            /// AlterColumnAction are plain matchers.
            /// </summary>
            OptionMatcher ColumnPropMatcher;
            IMatcher ColumnNamePropMatcher;
            IMatcher AlterColumnActionPropMatcher;
            #endregion

            #region Constructors

            /// <summary>
            /// Only stores the three member matchers. Their matching and pattern generation are
            /// defined in the other parts of this partial class.
            /// </summary>
            public SfAlterColumnDefinitionElementMatcher(OptionMatcher ColumnPropMatcher, IMatcher ColumnNamePropMatcher, IMatcher AlterColumnActionPropMatcher)
            {
                this.ColumnPropMatcher = ColumnPropMatcher;
                this.ColumnNamePropMatcher = ColumnNamePropMatcher;
                this.AlterColumnActionPropMatcher = AlterColumnActionPropMatcher;
            }
            #endregion

        }

        #endregion

        #endregion

    }
}
