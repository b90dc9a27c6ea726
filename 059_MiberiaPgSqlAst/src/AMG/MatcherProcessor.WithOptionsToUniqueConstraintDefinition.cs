/*
 * Matches PostgreSQL table and constraint nodes against patterns built from per-property
 * sub-matchers, and writes those patterns out as text. Each matcher first tests the runtime type
 * of the compound, then visits that node's properties in a fixed order. Match gives a single
 * result: each property result is folded in with Combine, and the first failing one is returned
 * unchanged. MultiMatchCompound lazily lists every way the properties can match, and each binding
 * state produced for one property is the starting state for the next. An optional property passes
 * only when the pattern and the node agree on whether it is there.
 */
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast.AMG
{
    /// <summary>
    /// Base MatcherProcessor
    /// </summary>
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        #region PgUnloggedTableScope

        public partial class PgUnloggedTableScopeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Yields the incoming state unchanged, exactly once, when the compound is a
            /// PgUnloggedTableScope, because this matcher binds no properties; any other type gives
            /// an empty sequence, which callers receive as no match.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var cbs = currBs;
                if(compound is PgUnloggedTableScope)
                {
                    var exp = (PgUnloggedTableScope) compound;
                    yield return cbs;
                }
                else yield break;
            }

            /// <summary>
            /// Writes the pattern for a node with no property clauses: the type name and the
            /// wildcard name in one group, giving exactly (PgUnloggedTableScope _).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgUnloggedTableScope _");
                builder.Append(")");
            }
        }

        #endregion

        #region PgWithOptions

        /// <summary>
        /// Matches a PgWithOptions by its type alone; no property of the node is examined, so every
        /// instance matches the same way.
        /// </summary>
        public class PgWithOptionsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Takes no sub-matchers because no property of the node is tested.
            /// </summary>
            public PgWithOptionsMatcher()
            {
            }

            /// <summary>
            /// Returns a fresh successful result for a PgWithOptions and MatchResult.Fail for any
            /// other type, so this matcher adds no bindings of its own.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is PgWithOptions)
                {
                    var exp = (PgWithOptions) compound;
                    result = new MatchResult(true);
                }
                else result = MatchResult.Fail;

                return result;
            }

            /// <summary>
            /// Multi-match form of the same type test: one result carrying currBs forward for a
            /// PgWithOptions, and an empty sequence otherwise.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var cbs = currBs;
                if(compound is PgWithOptions)
                {
                    var exp = (PgWithOptions) compound;
                    yield return cbs;
                }
                else yield break;
            }

            /// <summary>
            /// Writes exactly (PgWithOptions _), with no property clause because no property is
            /// matched.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgWithOptions _");
                builder.Append(")");
            }
        }

        #endregion
        /// <summary>
        /// Matches a check table constraint through two optional properties, SearchCondition first
        /// and NoInherit second, each guarded by an OptionMatcher.
        /// </summary>
        public class PgCheckTableConstraintMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Specified records whether the pattern expects a search condition; its Matcher is
            /// consulted only when both the pattern and the node have one.
            /// </summary>
            private OptionMatcher SearchConditionPropMatcher;
            private OptionMatcher NoInheritPropMatcher;
            /// <summary>
            /// Stores the sub-matchers as given; nothing is evaluated until Match or
            /// MultiMatchCompound runs.
            /// </summary>
            public PgCheckTableConstraintMatcher(OptionMatcher SearchConditionPropMatcher, OptionMatcher NoInheritPropMatcher)
            {
                this.SearchConditionPropMatcher = SearchConditionPropMatcher;
                this.NoInheritPropMatcher = NoInheritPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is PgCheckTableConstraint)
                {
                    var exp = (PgCheckTableConstraint) compound;
                    // Starts from a plain success so that each property result can be folded in
                    // with Combine; a node where both options are unspecified and absent ends with
                    // only this result.
                    result = new MatchResult(true);


                    IMatchResult sbs;
                    // Three cases. If the pattern and the node both have a search condition, the
                    // sub-matcher decides. If neither has one, the check succeeds trivially. If
                    // they disagree, for example the pattern specifies a condition but the node
                    // has none, the match fails.
                    if(this.SearchConditionPropMatcher.Specified && exp.SearchCondition.HasValue)
                    {
                        sbs = this.SearchConditionPropMatcher.Matcher.MatchCompound(exp.SearchCondition.Value);
                    }
                    else if(!this.SearchConditionPropMatcher.Specified && exp.SearchCondition.HasValue == false)
                    {
                        sbs = new MatchResult(true);
                    }
                    else sbs = MatchResult.Fail;
                    // Returns the failing sub-result itself rather than MatchResult.Fail and skips
                    // the NoInherit check, so later properties are tried only after earlier ones
                    // succeed.
                    if(!sbs.Success) return sbs;

                    result = result.Combine(sbs);
                    // Applies the same present/absent agreement rule to NoInherit, once the search
                    // condition has already matched.
                    if(this.NoInheritPropMatcher.Specified && exp.NoInherit.HasValue)
                    {
                        sbs = this.NoInheritPropMatcher.Matcher.MatchCompound(exp.NoInherit.Value);
                    }
                    else if(!this.NoInheritPropMatcher.Specified && exp.NoInherit.HasValue == false)
                    {
                        sbs = new MatchResult(true);
                    }
                    else sbs = MatchResult.Fail;
                    if(!sbs.Success) return sbs;

                    result = result.Combine(sbs);
                }
                else result = MatchResult.Fail;

                // On success this holds the start value combined with both property results, in
                // visiting order.
                return result;
            }

            /// <summary>
            /// Runs lazily: nothing is evaluated until the caller iterates. Each yielded state
            /// carries the bindings of both properties, SearchCondition first and NoInherit second.
            /// A compound of another type gives an empty sequence.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                System.Collections.Generic.IEnumerable<IMatchResult> sbs3a;
                var cbs = currBs;
                if(compound is PgCheckTableConstraint)
                {
                    var exp = (PgCheckTableConstraint) compound;


                    System.Collections.Generic.IEnumerable<IMatchResult> sbs2a;
                    // The agreement test depends only on the node and this matcher, not on the
                    // binding state, so a disagreement ends the sequence before anything is
                    // yielded.
                    if(this.SearchConditionPropMatcher.Specified && exp.SearchCondition.HasValue)
                    {
                        sbs2a = this.SearchConditionPropMatcher.Matcher.MultiMatchCompound(exp.SearchCondition.Value, cbs, ctxt);
                    }
                    else if(!this.SearchConditionPropMatcher.Specified && exp.SearchCondition.HasValue == false)
                    {
                        // When the option is unspecified and absent, the current state is passed
                        // on as one alternative, so the loop below still runs once.
                        sbs2a = MatchResult.SingleElementSequence(cbs);
                    }
                    else yield break;
                    // Each search-condition alternative becomes the starting state for NoInherit.
                    // With 2 alternatives here and 1 for NoInherit on each, 2 states are yielded.
                    foreach(var sbs2 in sbs2a)
                    {
                        cbs = sbs2;

                        // The yield break here ends the whole enumeration, not just this pass. The
                        // condition is the same on every pass, so it fires on the first one, and
                        // no partial results are produced.
                        if(this.NoInheritPropMatcher.Specified && exp.NoInherit.HasValue)
                        {
                            sbs3a = this.NoInheritPropMatcher.Matcher.MultiMatchCompound(exp.NoInherit.Value, cbs, ctxt);
                        }
                        else if(!this.NoInheritPropMatcher.Specified && exp.NoInherit.HasValue == false)
                        {
                            sbs3a = MatchResult.SingleElementSequence(cbs);
                        }
                        else yield break;
                        foreach(var sbs3 in sbs3a)
                        {
                            cbs = sbs3;
                            // Only this innermost level yields, so every state has passed both
                            // property checks.
                            yield return cbs;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes the type with its wildcard name, followed by a parenthesised conjunction of
            /// property clauses. Each clause is a backtick-quoted property path after @, followed
            /// by the sub-matcher's own pattern, for example (PgCheckTableConstraint _:
            /// ((@`_.SearchCondition` :X)&amp;(@`_.NoInherit` :Y))), where X and Y are what the
            /// sub-matchers append.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgCheckTableConstraint _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.SearchCondition` :");
                this.SearchConditionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                // & joins the property clauses, and the clause order follows the order in which
                // Match visits the properties.
                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.NoInherit` :");
                this.NoInheritPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                // Closes the conjunction first, then the outer type group opened at the start.
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        
        /// <summary>
        /// Matches an exclude body through two required properties: ExcludeElement as a compound
        /// and Operator as an atom. There is no option handling, so the Operator check runs
        /// whenever ExcludeElement succeeds.
        /// </summary>
        public class PgExcludeBodyMatcher : BaseTypeMatcher
        {
            private IMatcher ExcludeElementPropMatcher;
            private IMatcher OperatorPropMatcher;
            public PgExcludeBodyMatcher(IMatcher ExcludeElementPropMatcher, IMatcher OperatorPropMatcher)
            {
                this.ExcludeElementPropMatcher = ExcludeElementPropMatcher;
                this.OperatorPropMatcher = OperatorPropMatcher;
            }

            /// <summary>
            /// Runs the two property matchers in order and returns the first failing result, or the
            /// combination of both.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is PgExcludeBody)
                {
                    var exp = (PgExcludeBody) compound;
                    result = new MatchResult(true);


                    IMatchResult sbs;
                    sbs = this.ExcludeElementPropMatcher.MatchCompound(exp.ExcludeElement);
                    if(!sbs.Success) return sbs;

                    result = result.Combine(sbs);

                    // Operator goes through the sub-matcher's atom entry point, while
                    // ExcludeElement above uses the compound one.
                    sbs = this.OperatorPropMatcher.MatchAtom(exp.Operator);
                    if(!sbs.Success) return sbs;

                    result = result.Combine(sbs);
                }
                else result = MatchResult.Fail;

                return result;
            }

            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var cbs = currBs;
                if(compound is PgExcludeBody)
                {
                    var exp = (PgExcludeBody) compound;


                    // The nested loops form a cross product. If ExcludeElement yields 2 states and
                    // Operator yields 3 for each, 6 states come out, each one extending the state
                    // before it.
                    foreach(var sbs2 in this.ExcludeElementPropMatcher.MultiMatchCompound(exp.ExcludeElement, cbs, ctxt))
                    {
                        cbs = sbs2;

                        foreach(var sbs3 in this.OperatorPropMatcher.MultiMatchAtom(exp.Operator, cbs, ctxt))
                        {
                            cbs = sbs3;
                            yield return cbs;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes the same layout as the other matchers, with the ExcludeElement clause first
            /// and the Operator clause second.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgExcludeBody _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.ExcludeElement` :");
                this.ExcludeElementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.Operator` :");
                this.OperatorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }
        }
        
        
        /// <summary>
        /// Matches an exclude constraint in the order UsingIndexMethod, ExcludeBody,
        /// IndexParameters, WherePredicate. The exclude bodies form a list matched by an
        /// ISeqMatcher, and the other three properties are optional.
        /// </summary>
        public class PgExcludeConstraintDefinitionMatcher : BaseTypeMatcher
        {
            private OptionMatcher UsingIndexMethodPropMatcher;
            /// <summary>
            /// A sequence matcher over the node's list of exclude bodies, not a matcher for a
            /// single node.
            /// </summary>
            private ISeqMatcher<PgExcludeBody> ExcludeBodyPropMatcher;
            private OptionMatcher IndexParametersPropMatcher;
            private OptionMatcher WherePredicatePropMatcher;
            public PgExcludeConstraintDefinitionMatcher(OptionMatcher UsingIndexMethodPropMatcher, ISeqMatcher<PgExcludeBody> ExcludeBodyPropMatcher, OptionMatcher IndexParametersPropMatcher, OptionMatcher WherePredicatePropMatcher)
            {
                this.UsingIndexMethodPropMatcher = UsingIndexMethodPropMatcher;
                this.ExcludeBodyPropMatcher = ExcludeBodyPropMatcher;
                this.IndexParametersPropMatcher = IndexParametersPropMatcher;
                this.WherePredicatePropMatcher = WherePredicatePropMatcher;
            }

            /// <summary>
            /// Checks the four properties in order and stops at the first failure, so a failing
            /// UsingIndexMethod check means ExcludeBody is never matched.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is PgExcludeConstraintDefinition)
                {
                    var exp = (PgExcludeConstraintDefinition) compound;
                    result = new MatchResult(true);


                    IMatchResult sbs;
                    if(this.UsingIndexMethodPropMatcher.Specified && exp.UsingIndexMethod.HasValue)
                    {
                        sbs = this.UsingIndexMethodPropMatcher.Matcher.MatchCompound(exp.UsingIndexMethod.Value);
                    }
                    else if(!this.UsingIndexMethodPropMatcher.Specified && exp.UsingIndexMethod.HasValue == false)
                    {
                        sbs = new MatchResult(true);
                    }
                    else sbs = MatchResult.Fail;
                    if(!sbs.Success) return sbs;

                    result = result.Combine(sbs);

                    // Matches the ExcludeBody list starting at index 0; whether the whole list has
                    // to be consumed is up to the sequence matcher.
                    sbs = this.ExcludeBodyPropMatcher.Match(0, exp.ExcludeBody);
                    if(!sbs.Success) return sbs;

                    result = result.Combine(sbs);
                    if(this.IndexParametersPropMatcher.Specified && exp.IndexParameters.HasValue)
                    {
                        sbs = this.IndexParametersPropMatcher.Matcher.MatchCompound(exp.IndexParameters.Value);
                    }
                    else if(!this.IndexParametersPropMatcher.Specified && exp.IndexParameters.HasValue == false)
                    {
                        sbs = new MatchResult(true);
                    }
                    else sbs = MatchResult.Fail;
                    if(!sbs.Success) return sbs;

                    result = result.Combine(sbs);
                    if(this.WherePredicatePropMatcher.Specified && exp.WherePredicate.HasValue)
                    {
                        sbs = this.WherePredicatePropMatcher.Matcher.MatchCompound(exp.WherePredicate.Value);
                    }
                    else if(!this.WherePredicatePropMatcher.Specified && exp.WherePredicate.HasValue == false)
                    {
                        sbs = new MatchResult(true);
                    }
                    else sbs = MatchResult.Fail;
                    if(!sbs.Success) return sbs;

                    result = result.Combine(sbs);
                }
                else result = MatchResult.Fail;

                return result;
            }

            /// <summary>
            /// Uses four nested levels, one per property, in Match order. Every yielded state has
            /// passed all four checks. A disagreement on any optional property ends the enumeration
            /// before anything has been yielded, because the test does not depend on the binding
            /// state.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                System.Collections.Generic.IEnumerable<IMatchResult> sbs3a;
                System.Collections.Generic.IEnumerable<IMatchResult> sbs4a;
                System.Collections.Generic.IEnumerable<IMatchResult> sbs5a;
                var cbs = currBs;
                if(compound is PgExcludeConstraintDefinition)
                {
                    var exp = (PgExcludeConstraintDefinition) compound;


                    if(this.UsingIndexMethodPropMatcher.Specified && exp.UsingIndexMethod.HasValue)
                    {
                        sbs3a = this.UsingIndexMethodPropMatcher.Matcher.MultiMatchCompound(exp.UsingIndexMethod.Value, cbs, ctxt);
                    }
                    else if(!this.UsingIndexMethodPropMatcher.Specified && exp.UsingIndexMethod.HasValue == false)
                    {
                        sbs3a = MatchResult.SingleElementSequence(cbs);
                    }
                    else yield break;
                    foreach(var sbs3 in sbs3a)
                    {
                        cbs = sbs3;

                        // Sequence alternatives start at index 0 and from the state left by
                        // UsingIndexMethod, so the bindings of both accumulate.
                        foreach(var sbs4 in this.ExcludeBodyPropMatcher.MultiMatch(0, exp.ExcludeBody, cbs, ctxt))
                        {
                            cbs = sbs4;
                            if(this.IndexParametersPropMatcher.Specified && exp.IndexParameters.HasValue)
                            {
                                sbs4a = this.IndexParametersPropMatcher.Matcher.MultiMatchCompound(exp.IndexParameters.Value, cbs, ctxt);
                            }
                            else if(!this.IndexParametersPropMatcher.Specified && exp.IndexParameters.HasValue == false)
                            {
                                sbs4a = MatchResult.SingleElementSequence(cbs);
                            }
                            else yield break;
                            foreach(var sbs5 in sbs4a)
                            {
                                cbs = sbs5;
                                if(this.WherePredicatePropMatcher.Specified && exp.WherePredicate.HasValue)
                                {
                                    sbs5a = this.WherePredicatePropMatcher.Matcher.MultiMatchCompound(exp.WherePredicate.Value, cbs, ctxt);
                                }
                                else if(!this.WherePredicatePropMatcher.Specified && exp.WherePredicate.HasValue == false)
                                {
                                    sbs5a = MatchResult.SingleElementSequence(cbs);
                                }
                                else yield break;
                                foreach(var sbs6 in sbs5a)
                                {
                                    cbs = sbs6;
                                    // Each yielded state reflects one chain of alternatives across
                                    // all four properties.
                                    yield return cbs;
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes four clauses joined by &amp;, in the same order that Match visits them.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgExcludeConstraintDefinition _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.UsingIndexMethod` :");
                this.UsingIndexMethodPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.ExcludeBody` :");
                this.ExcludeBodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.IndexParameters` :");
                this.IndexParametersPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.WherePredicate` :");
                this.WherePredicatePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }
        }
        
        
        /// <summary>
        /// Matches a unique constraint in six steps: the required Unique compound, an optional Lpar
        /// atom, the ColumnList sequence, an optional OverlapsSpecification, an optional Rpar atom
        /// and an optional IndexParameter.
        /// </summary>
        public class PgUniqueConstraintDefinitionMatcher : BaseTypeMatcher
        {
            private IMatcher UniquePropMatcher;
            private OptionMatcher LparPropMatcher;
            private ISeqMatcher<SqlColumnNameElement> ColumnListPropMatcher;
            private OptionMatcher OverlapsSpecificationPropMatcher;
            private OptionMatcher RparPropMatcher;
            private OptionMatcher IndexParameterPropMatcher;
            public PgUniqueConstraintDefinitionMatcher(IMatcher UniquePropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<SqlColumnNameElement> ColumnListPropMatcher, OptionMatcher OverlapsSpecificationPropMatcher, OptionMatcher RparPropMatcher, OptionMatcher IndexParameterPropMatcher)
            {
                this.UniquePropMatcher = UniquePropMatcher;
                this.LparPropMatcher = LparPropMatcher;
                this.ColumnListPropMatcher = ColumnListPropMatcher;
                this.OverlapsSpecificationPropMatcher = OverlapsSpecificationPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
                this.IndexParameterPropMatcher = IndexParameterPropMatcher;
            }

            /// <summary>
            /// Checks the six properties in order and returns the first failing sub-result, or the
            /// combination of all six on success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is PgUniqueConstraintDefinition)
                {
                    var exp = (PgUniqueConstraintDefinition) compound;
                    result = new MatchResult(true);


                    IMatchResult sbs;
                    // Unique is required, so its sub-matcher runs on every
                    // PgUniqueConstraintDefinition, and a failure here stops the match before Lpar
                    // is examined.
                    sbs = this.UniquePropMatcher.MatchCompound(exp.Unique);
                    if(!sbs.Success) return sbs;

                    result = result.Combine(sbs);
                    // Lpar and Rpar are atoms and go through MatchAtom. Each parenthesis is
                    // checked on its own with the present/absent agreement rule, so a pattern may
                    // specify one parenthesis and not the other.
                    if(this.LparPropMatcher.Specified && exp.Lpar.HasValue)
                    {
                        sbs = this.LparPropMatcher.Matcher.MatchAtom(exp.Lpar.Value);
                    }
                    else if(!this.LparPropMatcher.Specified && exp.Lpar.HasValue == false)
                    {
                        sbs = new MatchResult(true);
                    }
                    else sbs = MatchResult.Fail;
                    if(!sbs.Success) return sbs;

                    result = result.Combine(sbs);

                    // Column names are matched as a sequence starting at index 0, after Lpar and
                    // before OverlapsSpecification, following the visiting order.
                    sbs = this.ColumnListPropMatcher.Match(0, exp.ColumnList);
                    if(!sbs.Success) return sbs;

                    result = result.Combine(sbs);
                    if(this.OverlapsSpecificationPropMatcher.Specified && exp.OverlapsSpecification.HasValue)
                    {
                        sbs = this.OverlapsSpecificationPropMatcher.Matcher.MatchCompound(exp.OverlapsSpecification.Value);
                    }
                    else if(!this.OverlapsSpecificationPropMatcher.Specified && exp.OverlapsSpecification.HasValue == false)
                    {
                        sbs = new MatchResult(true);
                    }
                    else sbs = MatchResult.Fail;
                    if(!sbs.Success) return sbs;

                    result = result.Combine(sbs);
                    if(this.RparPropMatcher.Specified && exp.Rpar.HasValue)
                    {
                        sbs = this.RparPropMatcher.Matcher.MatchAtom(exp.Rpar.Value);
                    }
                    else if(!this.RparPropMatcher.Specified && exp.Rpar.HasValue == false)
                    {
                        sbs = new MatchResult(true);
                    }
                    else sbs = MatchResult.Fail;
                    if(!sbs.Success) return sbs;

                    result = result.Combine(sbs);
                    if(this.IndexParameterPropMatcher.Specified && exp.IndexParameter.HasValue)
                    {
                        sbs = this.IndexParameterPropMatcher.Matcher.MatchCompound(exp.IndexParameter.Value);
                    }
                    else if(!this.IndexParameterPropMatcher.Specified && exp.IndexParameter.HasValue == false)
                    {
                        sbs = new MatchResult(true);
                    }
                    else sbs = MatchResult.Fail;
                    if(!sbs.Success) return sbs;

                    result = result.Combine(sbs);
                }
                else result = MatchResult.Fail;

                return result;
            }

            /// <summary>
            /// Uses six nested enumerations in Match order. The number of results is the product of
            /// the alternatives at each level: 2 for Unique, 1 for Lpar, 3 for ColumnList and 1 for
            /// each remaining option gives 6.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                System.Collections.Generic.IEnumerable<IMatchResult> sbs2a;
                System.Collections.Generic.IEnumerable<IMatchResult> sbs4a;
                System.Collections.Generic.IEnumerable<IMatchResult> sbs5a;
                System.Collections.Generic.IEnumerable<IMatchResult> sbs6a;
                var cbs = currBs;
                if(compound is PgUniqueConstraintDefinition)
                {
                    var exp = (PgUniqueConstraintDefinition) compound;


                    // Each Unique alternative is the state that the remaining five properties
                    // extend.
                    foreach(var sbs2 in this.UniquePropMatcher.MultiMatchCompound(exp.Unique, cbs, ctxt))
                    {
                        cbs = sbs2;
                        // A disagreement here, or at any later optional property, ends the whole
                        // enumeration. The test does not read cbs, so it fails on the first pass,
                        // before any state has been yielded.
                        if(this.LparPropMatcher.Specified && exp.Lpar.HasValue)
                        {
                            sbs2a = this.LparPropMatcher.Matcher.MultiMatchAtom(exp.Lpar.Value, cbs, ctxt);
                        }
                        else if(!this.LparPropMatcher.Specified && exp.Lpar.HasValue == false)
                        {
                            sbs2a = MatchResult.SingleElementSequence(cbs);
                        }
                        else yield break;
                        foreach(var sbs3 in sbs2a)
                        {
                            cbs = sbs3;

                            // cbs is reassigned at every level and read by the level below, so
                            // each inner matcher sees only the bindings from its own chain of
                            // outer alternatives.
                            foreach(var sbs4 in this.ColumnListPropMatcher.MultiMatch(0, exp.ColumnList, cbs, ctxt))
                            {
                                cbs = sbs4;
                                if(this.OverlapsSpecificationPropMatcher.Specified && exp.OverlapsSpecification.HasValue)
                                {
                                    sbs4a = this.OverlapsSpecificationPropMatcher.Matcher.MultiMatchCompound(exp.OverlapsSpecification.Value, cbs, ctxt);
                                }
                                else if(!this.OverlapsSpecificationPropMatcher.Specified && exp.OverlapsSpecification.HasValue == false)
                                {
                                    sbs4a = MatchResult.SingleElementSequence(cbs);
                                }
                                else yield break;
                                foreach(var sbs5 in sbs4a)
                                {
                                    cbs = sbs5;
                                    // The closing parenthesis is matched as an atom after
                                    // OverlapsSpecification, following the order of the source
                                    // tokens.
                                    if(this.RparPropMatcher.Specified && exp.Rpar.HasValue)
                                    {
                                        sbs6a = this.RparPropMatcher.Matcher.MultiMatchAtom(exp.Rpar.Value, cbs, ctxt);
                                    }
                                    else if(!this.RparPropMatcher.Specified && exp.Rpar.HasValue == false)
                                    {
                                        sbs6a = MatchResult.SingleElementSequence(cbs);
                                    }
                                    else yield break;
                                    foreach(var sbs7 in sbs6a)
                                    {
                                        cbs = sbs7;
                                        if(this.IndexParameterPropMatcher.Specified && exp.IndexParameter.HasValue)
                                        {
                                            sbs5a = this.IndexParameterPropMatcher.Matcher.MultiMatchCompound(exp.IndexParameter.Value, cbs, ctxt);
                                        }
                                        else if(!this.IndexParameterPropMatcher.Specified && exp.IndexParameter.HasValue == false)
                                        {
                                            sbs5a = MatchResult.SingleElementSequence(cbs);
                                        }
                                        else yield break;
                                        foreach(var sbs8 in sbs5a)
                                        {
                                            cbs = sbs8;
                                            // Only the innermost level yields, so every result has
                                            // passed all six property checks.
                                            yield return cbs;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Uses the same layout as the other matchers, with six clauses joined by &amp; in
            /// Match order; each optional matcher writes its own text, whether or not it is
            /// specified.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgUniqueConstraintDefinition _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Unique` :");
                this.UniquePropMatcher.GenerateMatchinePattern(builder);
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
                builder.Append("@`_.IndexParameter` :");
                this.IndexParameterPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                // Closes the conjunction and then the outer type group.
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
