/*
 * Matches PostgreSQL AST nodes for USING index methods, CREATE USER, view WITH parameters, cursor
 * DECLARE and cursor OPEN against patterns built from per-property sub-matchers passed in at
 * construction. Each nested matcher first checks the node's runtime type and then hands each
 * property to its sub-matcher in a fixed order. Match returns one combined result and stops at the
 * first failing property. MultiMatchCompound lazily lists every binding set, feeding the bindings
 * from each property into the next property's matcher. Optional properties go through an
 * OptionMatcher and succeed only when node presence and pattern specification agree, while
 * GenerateMatchinePattern writes the equivalent textual pattern.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Miberia.Pg.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Matches a PgUsingIndexMethod node by its single IndexMethod property; a node of any
        /// other type fails.
        /// </summary>
        public class PgUsingIndexMethodMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for IndexMethod. It is a plain IMatcher rather than an OptionMatcher, so
            /// it is always applied and the property is treated as required.
            /// </summary>
            IMatcher IndexMethodPropMatcher;

            public PgUsingIndexMethodMatcher(IMatcher IndexMethodPropMatcher)
            {
                this.IndexMethodPropMatcher = IndexMethodPropMatcher;
            }

            /// <summary>
            /// Starts from a successful MatchResult and combines it with the IndexMethod result. A
            /// failing sub-result is returned as it is, so the caller sees the sub-matcher's own
            /// failure instead of the generic MatchResult.Fail, which is kept for a wrong node
            /// type.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgUsingIndexMethod)
                {
                    var __c = (PgUsingIndexMethod)compound;
                    var __r = new MatchResult(true);

                    {
                        var __mr = IndexMethodPropMatcher.MatchCompound(__c.IndexMethod);
                        if (!__mr.Success) return __mr;
                        // Combine merges the sub-result into the running result, so what the
                        // property matcher produced is carried into the returned value.
                        __r = __r.Combine(__mr);
                    }

                    return __r;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields every binding set the IndexMethod matcher produces when started from currBs.
            /// The enumeration is lazy, so nothing is matched until the caller iterates. A node of
            /// another type gives an empty sequence rather than a failure result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult __bs = currBs;
                if (compound is PgUsingIndexMethod)
                {
                    var __c = (PgUsingIndexMethod)compound;
                    foreach (var __bs_1 in (IndexMethodPropMatcher.MultiMatchCompound(__c.IndexMethod, __bs, ctxt)))
                    {
                        // __bs is overwritten with each candidate, so the value yielded is the
                        // extended binding set and not the incoming currBs.
                        __bs = __bs_1;
                        yield return __bs;
                    }
                    yield break;
                }
                yield break;
            }

          /// <summary>
          /// Emits the type name, the binder "_" and the property path, with the sub-matcher's own
          /// text inlined. With sub-pattern P the output is "(PgUsingIndexMethod _:
          /// ((@`_.IndexMethod` :P)))".
          /// </summary>
          public override void GenerateMatchinePattern(StringBuilder builder)
          {
              builder.Append("(");
              builder.Append("PgUsingIndexMethod _");
              builder.Append(": (");
              builder.Append("(");
              builder.Append("@`_.IndexMethod` :");IndexMethodPropMatcher.GenerateMatchinePattern(builder);
              builder.Append(")");
              builder.Append(")");
              builder.Append(")");
          }
        }

        /// <summary>
        /// Matches a PgCreateUser node on a required Name and an optional WithRoleOption.
        /// </summary>
        public class PgCreateUserMatcher : BaseTypeMatcher
        {
            IMatcher NamePropMatcher;
            /// <summary>
            /// Wraps the WithRoleOption sub-matcher. Its Specified flag says whether the pattern
            /// constrains this property, and its Matcher is called only when the node also has a
            /// value.
            /// </summary>
            OptionMatcher WithRoleOptionPropMatcher; 

            public PgCreateUserMatcher(IMatcher NamePropMatcher, OptionMatcher WithRoleOptionPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.WithRoleOptionPropMatcher = WithRoleOptionPropMatcher;
            }

            /// <summary>
            /// Checks Name first and WithRoleOption second. A failing Name result is returned
            /// immediately, so the option is not looked at then.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgCreateUser)
                {
                    var __c = (PgCreateUser)compound;
                    var __r = new MatchResult(true);

                    {
                        var __mr = NamePropMatcher.MatchCompound(__c.Name);
                        if (!__mr.Success) return __mr;
                        __r = __r.Combine(__mr);
                    }

                    // Presence rule for optional properties: value present and matcher specified
                    // means the value is matched; both absent means the step passes without
                    // changing the result; one present without the other means MatchResult.Fail.
                    // For example, a node with no WithRoleOption fails against a matcher whose
                    // Specified is true, even though Name matched.
                    if (__c.WithRoleOption.HasValue && WithRoleOptionPropMatcher.Specified)
                    {
                        var __mr = WithRoleOptionPropMatcher.Matcher.MatchCompound(__c.WithRoleOption.Value);
                        if (!__mr.Success) return __mr;
                        __r = __r.Combine(__mr);
                    }
                    else if ((!__c.WithRoleOption.HasValue) && (!WithRoleOptionPropMatcher.Specified))
                    {}
                    else return MatchResult.Fail;

                    return __r;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// For each binding set from Name, either extends it through the WithRoleOption matcher
            /// or passes it through unchanged when the option is absent on both sides. When only
            /// one side has the option, that Name binding yields nothing but the loop goes on. A
            /// node of another type skips the block, so the sequence is empty.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult __bs = currBs;
                if (compound is PgCreateUser)
                {
                    var __c = (PgCreateUser)compound;
                    foreach (var __bs_1 in (NamePropMatcher.MultiMatchCompound(__c.Name, __bs, ctxt)))
                    {
                        __bs = __bs_1;
                        // This test does not depend on the bindings, so a presence mismatch makes
                        // every Name binding yield nothing and the whole sequence comes out empty,
                        // matching the Fail of Match.
                        if (__c.WithRoleOption.HasValue && WithRoleOptionPropMatcher.Specified)
                        {
                            // The current Name bindings are passed in as the starting set, so the
                            // option matcher can check or add to variables already bound by Name.
                            foreach (var __bs_2 in (WithRoleOptionPropMatcher.Matcher.MultiMatchCompound(__c.WithRoleOption.Value, __bs, ctxt)))
                            {
                                __bs = __bs_2;
                                yield return __bs;
                            }
                        }
                        else if ((!__c.WithRoleOption.HasValue) && (!WithRoleOptionPropMatcher.Specified))
                        {
                            yield return __bs;
                        }
                    }
                    yield break;
                }
            }

          /// <summary>
          /// Property clauses are joined with "&amp;". With sub-patterns N and W this writes
          /// "(PgCreateUser _: ((@`_.Name` :N)&amp;(@`_.WithRoleOption` :W)))". The OptionMatcher
          /// writes its own text whether or not it is specified.
          /// </summary>
          public override void GenerateMatchinePattern(StringBuilder builder)
          {
              builder.Append("(");
              builder.Append("PgCreateUser _");
              builder.Append(": (");
              builder.Append("(");
              builder.Append("@`_.Name` :");NamePropMatcher.GenerateMatchinePattern(builder);
              builder.Append(")");
              builder.Append("&");
              builder.Append("(");
              builder.Append("@`_.WithRoleOption` :");WithRoleOptionPropMatcher.GenerateMatchinePattern(builder);
              builder.Append(")");
              builder.Append(")");
              builder.Append(")");
          }
        }

        /// <summary>
        /// Matches a PgWithViewParameters node by its required ArgumentList property.
        /// </summary>
        public class PgWithViewParametersMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Applied to ArgumentList in every successful type match; there is no optional
            /// handling for this property.
            /// </summary>
            IMatcher ArgumentListPropMatcher;

            public PgWithViewParametersMatcher(IMatcher ArgumentListPropMatcher)
            {
                this.ArgumentListPropMatcher = ArgumentListPropMatcher;
            }

            /// <summary>
            /// Same single-property scheme as PgUsingIndexMethodMatcher: a type test, one
            /// sub-match, and a failing sub-result returned as it is.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgWithViewParameters)
                {
                    var __c = (PgWithViewParameters)compound;
                    var __r = new MatchResult(true);

                    {
                        var __mr = ArgumentListPropMatcher.MatchCompound(__c.ArgumentList);
                        if (!__mr.Success) return __mr;
                        __r = __r.Combine(__mr);
                    }

                    return __r;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields every binding set the ArgumentList matcher gives from currBs, each one
            /// becoming the yielded value. Another node type gives an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult __bs = currBs;
                if (compound is PgWithViewParameters)
                {
                    var __c = (PgWithViewParameters)compound;
                    foreach (var __bs_1 in (ArgumentListPropMatcher.MultiMatchCompound(__c.ArgumentList, __bs, ctxt)))
                    {
                        __bs = __bs_1;
                        yield return __bs;
                    }
                    yield break;
                }
                yield break;
            }

          /// <summary>
          /// With sub-pattern A this writes "(PgWithViewParameters _: ((@`_.ArgumentList` :A)))".
          /// </summary>
          public override void GenerateMatchinePattern(StringBuilder builder)
          {
              builder.Append("(");
              builder.Append("PgWithViewParameters _");
              builder.Append(": (");
              builder.Append("(");
              builder.Append("@`_.ArgumentList` :");ArgumentListPropMatcher.GenerateMatchinePattern(builder);
              builder.Append(")");
              builder.Append(")");
              builder.Append(")");
          }
        }

        /// <summary>
        /// Matches a PgCursorDeclare node across eight properties. CursorName is required and the
        /// other seven are optional, each with the presence rule used for WithRoleOption.
        /// </summary>
        public class PgCursorDeclareMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Declare, For and Is are matched through the atom entry points, MatchAtom and
            /// MultiMatchAtom. CursorProperties, Arguments, SetQueryOrName and UpdatabilityClause
            /// use the compound ones.
            /// </summary>
            OptionMatcher DeclarePropMatcher;
            IMatcher CursorNamePropMatcher;
            OptionMatcher CursorPropertiesPropMatcher;
            OptionMatcher ArgumentsPropMatcher;
            OptionMatcher ForPropMatcher;
            OptionMatcher IsPropMatcher;
            OptionMatcher SetQueryOrNamePropMatcher;
            OptionMatcher UpdatabilityClausePropMatcher;

            /// <summary>
            /// The parameters follow the property order that Match, MultiMatchCompound and
            /// GenerateMatchinePattern all use. Keep that order when adding a property so the three
            /// stay in step.
            /// </summary>
            public PgCursorDeclareMatcher(OptionMatcher DeclarePropMatcher, IMatcher CursorNamePropMatcher, OptionMatcher CursorPropertiesPropMatcher, OptionMatcher ArgumentsPropMatcher, OptionMatcher ForPropMatcher, OptionMatcher IsPropMatcher, OptionMatcher SetQueryOrNamePropMatcher, OptionMatcher UpdatabilityClausePropMatcher)
            {
                this.DeclarePropMatcher = DeclarePropMatcher;
                this.CursorNamePropMatcher = CursorNamePropMatcher;
                this.CursorPropertiesPropMatcher = CursorPropertiesPropMatcher;
                this.ArgumentsPropMatcher = ArgumentsPropMatcher;
                this.ForPropMatcher = ForPropMatcher;
                this.IsPropMatcher = IsPropMatcher;
                this.SetQueryOrNamePropMatcher = SetQueryOrNamePropMatcher;
                this.UpdatabilityClausePropMatcher = UpdatabilityClausePropMatcher;
            }

            /// <summary>
            /// Goes through Declare, CursorName, CursorProperties, Arguments, For, Is,
            /// SetQueryOrName and UpdatabilityClause in that order. It returns at the first
            /// failure, whether that is a sub-match failure or a presence mismatch, so later
            /// properties are not checked after an earlier one fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgCursorDeclare)
                {
                    var __c = (PgCursorDeclare)compound;
                    var __r = new MatchResult(true);

                    // Declare present in the node with the matcher specified is matched. Both
                    // absent is skipped. For example, a node that has Declare against an
                    // unspecified Declare matcher returns Fail before CursorName is tried.
                    if (__c.Declare.HasValue && DeclarePropMatcher.Specified)
                    {
                        // Declare holds an atom rather than a compound, so the atom entry point is
                        // used.
                        var __mr = DeclarePropMatcher.Matcher.MatchAtom(__c.Declare.Value);
                        if (!__mr.Success) return __mr;
                        __r = __r.Combine(__mr);
                    }
                    else if ((!__c.Declare.HasValue) && (!DeclarePropMatcher.Specified))
                    {}
                    else return MatchResult.Fail;

                    {
                        // CursorName has no HasValue check and is always passed to its matcher.
                        var __mr = CursorNamePropMatcher.MatchCompound(__c.CursorName);
                        if (!__mr.Success) return __mr;
                        __r = __r.Combine(__mr);
                    }

                    if (__c.CursorProperties.HasValue && CursorPropertiesPropMatcher.Specified)
                    {
                        var __mr = CursorPropertiesPropMatcher.Matcher.MatchCompound(__c.CursorProperties.Value);
                        if (!__mr.Success) return __mr;
                        __r = __r.Combine(__mr);
                    }
                    else if ((!__c.CursorProperties.HasValue) && (!CursorPropertiesPropMatcher.Specified))
                    {}
                    else return MatchResult.Fail;

                    if (__c.Arguments.HasValue && ArgumentsPropMatcher.Specified)
                    {
                        var __mr = ArgumentsPropMatcher.Matcher.MatchCompound(__c.Arguments.Value);
                        if (!__mr.Success) return __mr;
                        __r = __r.Combine(__mr);
                    }
                    else if ((!__c.Arguments.HasValue) && (!ArgumentsPropMatcher.Specified))
                    {}
                    else return MatchResult.Fail;

                    if (__c.For.HasValue && ForPropMatcher.Specified)
                    {
                        // For is an atom like Declare. The presence rule is the same as for the
                        // compound-valued options.
                        var __mr = ForPropMatcher.Matcher.MatchAtom(__c.For.Value);
                        if (!__mr.Success) return __mr;
                        __r = __r.Combine(__mr);
                    }
                    else if ((!__c.For.HasValue) && (!ForPropMatcher.Specified))
                    {}
                    else return MatchResult.Fail;

                    if (__c.Is.HasValue && IsPropMatcher.Specified)
                    {
                        // Is is also matched as an atom.
                        var __mr = IsPropMatcher.Matcher.MatchAtom(__c.Is.Value);
                        if (!__mr.Success) return __mr;
                        __r = __r.Combine(__mr);
                    }
                    else if ((!__c.Is.HasValue) && (!IsPropMatcher.Specified))
                    {}
                    else return MatchResult.Fail;

                    if (__c.SetQueryOrName.HasValue && SetQueryOrNamePropMatcher.Specified)
                    {
                        var __mr = SetQueryOrNamePropMatcher.Matcher.MatchCompound(__c.SetQueryOrName.Value);
                        if (!__mr.Success) return __mr;
                        __r = __r.Combine(__mr);
                    }
                    else if ((!__c.SetQueryOrName.HasValue) && (!SetQueryOrNamePropMatcher.Specified))
                    {}
                    else return MatchResult.Fail;

                    if (__c.UpdatabilityClause.HasValue && UpdatabilityClausePropMatcher.Specified)
                    {
                        var __mr = UpdatabilityClausePropMatcher.Matcher.MatchCompound(__c.UpdatabilityClause.Value);
                        if (!__mr.Success) return __mr;
                        __r = __r.Combine(__mr);
                    }
                    else if ((!__c.UpdatabilityClause.HasValue) && (!UpdatabilityClausePropMatcher.Specified))
                    {}
                    else return MatchResult.Fail;

                    // Reached only when all eight steps passed. It holds the combination of every
                    // matched property's result.
                    return __r;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Builds a chain of eight nested loops, one per property, in the same order as Match.
            /// Each level yields binding sets that extend those of the level above. At each
            /// optional level a sequence is chosen first, then iterated, so every level has the
            /// same shape whether or not the property is present.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult __bs = currBs;
                if (compound is PgCursorDeclare)
                {
                    var __c = (PgCursorDeclare)compound;
                    IEnumerable<IMatchResult> __seq_1;
                    // A presence mismatch hits yield break, which ends the whole enumeration. The
                    // test depends only on the node and the matcher, so the first time it is
                    // reached nothing has been yielded, and the result is an empty sequence.
                    if (__c.Declare.HasValue && DeclarePropMatcher.Specified)
                    {
                        __seq_1 = DeclarePropMatcher.Matcher.MultiMatchAtom(__c.Declare.Value, __bs, ctxt);
                    }
                    else if ((!__c.Declare.HasValue) && (!DeclarePropMatcher.Specified))
                    {
                        // When the property is absent on both sides, the current bindings are
                        // wrapped in a one-element sequence so the next loop runs exactly once
                        // with them unchanged.
                        __seq_1 = MatchResult.SingleElementSequence(__bs);
                    }
                    else yield break;

                    foreach (var __bs_1 in __seq_1)
                    {
                        __bs = __bs_1;
                        // CursorName is required, so its matcher's sequence is iterated directly
                        // without choosing between branches.
                        foreach (var __bs_2 in (CursorNamePropMatcher.MultiMatchCompound(__c.CursorName, __bs, ctxt)))
                        {
                            __bs = __bs_2;
                            IEnumerable<IMatchResult> __seq_3;
                            if (__c.CursorProperties.HasValue && CursorPropertiesPropMatcher.Specified)
                            {
                                __seq_3 = CursorPropertiesPropMatcher.Matcher.MultiMatchCompound(__c.CursorProperties.Value, __bs, ctxt);
                            }
                            else if ((!__c.CursorProperties.HasValue) && (!CursorPropertiesPropMatcher.Specified))
                            {
                                __seq_3 = MatchResult.SingleElementSequence(__bs);
                            }
                            else yield break;

                            // Each level uses the innermost __bs as its starting bindings.
                            // Reassigning __bs before the next level keeps later properties seeing
                            // earlier bindings.
                            foreach (var __bs_3 in __seq_3)
                            {
                                __bs = __bs_3;
                                IEnumerable<IMatchResult> __seq_4;
                                if (__c.Arguments.HasValue && ArgumentsPropMatcher.Specified)
                                {
                                    __seq_4 = ArgumentsPropMatcher.Matcher.MultiMatchCompound(__c.Arguments.Value, __bs, ctxt);
                                }
                                else if ((!__c.Arguments.HasValue) && (!ArgumentsPropMatcher.Specified))
                                {
                                    __seq_4 = MatchResult.SingleElementSequence(__bs);
                                }
                                else yield break;

                                foreach (var __bs_4 in __seq_4)
                                {
                                    __bs = __bs_4;
                                    IEnumerable<IMatchResult> __seq_5;
                                    if (__c.For.HasValue && ForPropMatcher.Specified)
                                    {
                                        // For uses MultiMatchAtom, the atom counterpart used in
                                        // Match.
                                        __seq_5 = ForPropMatcher.Matcher.MultiMatchAtom(__c.For.Value, __bs, ctxt);
                                    }
                                    else if ((!__c.For.HasValue) && (!ForPropMatcher.Specified))
                                    {
                                        __seq_5 = MatchResult.SingleElementSequence(__bs);
                                    }
                                    else yield break;

                                    foreach (var __bs_5 in __seq_5)
                                    {
                                        __bs = __bs_5;
                                        IEnumerable<IMatchResult> __seq_6;
                                        if (__c.Is.HasValue && IsPropMatcher.Specified)
                                        {
                                            // Is, like Declare and For, is enumerated through
                                            // MultiMatchAtom.
                                            __seq_6 = IsPropMatcher.Matcher.MultiMatchAtom(__c.Is.Value, __bs, ctxt);
                                        }
                                        else if ((!__c.Is.HasValue) && (!IsPropMatcher.Specified))
                                        {
                                            __seq_6 = MatchResult.SingleElementSequence(__bs);
                                        }
                                        else yield break;

                                        foreach (var __bs_6 in __seq_6)
                                        {
                                            __bs = __bs_6;
                                            IEnumerable<IMatchResult> __seq_7;
                                            if (__c.SetQueryOrName.HasValue && SetQueryOrNamePropMatcher.Specified)
                                            {
                                                __seq_7 = SetQueryOrNamePropMatcher.Matcher.MultiMatchCompound(__c.SetQueryOrName.Value, __bs, ctxt);
                                            }
                                            else if ((!__c.SetQueryOrName.HasValue) && (!SetQueryOrNamePropMatcher.Specified))
                                            {
                                                __seq_7 = MatchResult.SingleElementSequence(__bs);
                                            }
                                            else yield break;

                                            foreach (var __bs_7 in __seq_7)
                                            {
                                                __bs = __bs_7;
                                                IEnumerable<IMatchResult> __seq_8;
                                                if (__c.UpdatabilityClause.HasValue && UpdatabilityClausePropMatcher.Specified)
                                                {
                                                    __seq_8 = UpdatabilityClausePropMatcher.Matcher.MultiMatchCompound(__c.UpdatabilityClause.Value, __bs, ctxt);
                                                }
                                                else if ((!__c.UpdatabilityClause.HasValue) && (!UpdatabilityClausePropMatcher.Specified))
                                                {
                                                    __seq_8 = MatchResult.SingleElementSequence(__bs);
                                                }
                                                else yield break;

                                                // Only here are results yielded, one for each full
                                                // path through the eight levels. The count is the
                                                // product of the alternatives at each level. For
                                                // example, two CursorName bindings and three
                                                // SetQueryOrName bindings, with every other level
                                                // giving one, yield six binding sets.
                                                foreach (var __bs_8 in __seq_8)
                                                {
                                                    __bs = __bs_8;
                                                    yield return __bs;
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
            }

          /// <summary>
          /// Writes the eight property clauses in constructor order, joined by "&amp;" inside
          /// "(PgCursorDeclare _: (...))". Each clause has the form "(@`_.Prop` :pattern)", and
          /// each OptionMatcher writes its own text.
          /// </summary>
          public override void GenerateMatchinePattern(StringBuilder builder)
          {
              builder.Append("(");
              builder.Append("PgCursorDeclare _");
              builder.Append(": (");
              builder.Append("(");
              builder.Append("@`_.Declare` :");DeclarePropMatcher.GenerateMatchinePattern(builder);
              builder.Append(")");
              builder.Append("&");
              builder.Append("(");
              builder.Append("@`_.CursorName` :");CursorNamePropMatcher.GenerateMatchinePattern(builder);
              builder.Append(")");
              builder.Append("&");
              builder.Append("(");
              builder.Append("@`_.CursorProperties` :");CursorPropertiesPropMatcher.GenerateMatchinePattern(builder);
              builder.Append(")");
              builder.Append("&");
              builder.Append("(");
              builder.Append("@`_.Arguments` :");ArgumentsPropMatcher.GenerateMatchinePattern(builder);
              builder.Append(")");
              builder.Append("&");
              builder.Append("(");
              builder.Append("@`_.For` :");ForPropMatcher.GenerateMatchinePattern(builder);
              builder.Append(")");
              builder.Append("&");
              builder.Append("(");
              builder.Append("@`_.Is` :");IsPropMatcher.GenerateMatchinePattern(builder);
              builder.Append(")");
              builder.Append("&");
              builder.Append("(");
              builder.Append("@`_.SetQueryOrName` :");SetQueryOrNamePropMatcher.GenerateMatchinePattern(builder);
              builder.Append(")");
              builder.Append("&");
              builder.Append("(");
              builder.Append("@`_.UpdatabilityClause` :");UpdatabilityClausePropMatcher.GenerateMatchinePattern(builder);
              builder.Append(")");
              builder.Append(")");
              builder.Append(")");
          }
        }

        public partial class PgCursorOpenMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// CursorName and ForQueryOrExecute are required plain matchers. Scrollability and
            /// Using are optional and follow the same presence rule as the other OptionMatcher
            /// properties.
            /// </summary>
            IMatcher CursorNamePropMatcher;
            OptionMatcher ScrollabilityPropMatcher;
            IMatcher ForQueryOrExecutePropMatcher;
            OptionMatcher UsingPropMatcher; 

            /// <summary>
            /// The argument order matches the property order used by Match, MultiMatchCompound and
            /// GenerateMatchinePattern.
            /// </summary>
            public PgCursorOpenMatcher(IMatcher CursorNamePropMatcher, OptionMatcher ScrollabilityPropMatcher, IMatcher ForQueryOrExecutePropMatcher, OptionMatcher UsingPropMatcher)
            {
                this.CursorNamePropMatcher = CursorNamePropMatcher;
                this.ScrollabilityPropMatcher = ScrollabilityPropMatcher;
                this.ForQueryOrExecutePropMatcher = ForQueryOrExecutePropMatcher;
                this.UsingPropMatcher = UsingPropMatcher;
            }

            /// <summary>
            /// Checks CursorName, Scrollability, ForQueryOrExecute and Using in that order,
            /// returning the first failure. A Scrollability presence mismatch therefore returns
            /// Fail before ForQueryOrExecute is evaluated.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgCursorOpen)
                {
                    var __c = (PgCursorOpen)compound;
                    var __r = new MatchResult(true);

                    {
                        var __mr = CursorNamePropMatcher.MatchCompound(__c.CursorName);
                        if (!__mr.Success) return __mr;
                        __r = __r.Combine(__mr);
                    }

                    // Scrollability is matched only when the node has it and the matcher is
                    // specified. Both absent leaves the result unchanged, and any other
                    // combination fails.
                    if (__c.Scrollability.HasValue && ScrollabilityPropMatcher.Specified)
                    {
                        var __mr = ScrollabilityPropMatcher.Matcher.MatchCompound(__c.Scrollability.Value);
                        if (!__mr.Success) return __mr;
                        __r = __r.Combine(__mr);
                    }
                    else if ((!__c.Scrollability.HasValue) && (!ScrollabilityPropMatcher.Specified))
                    {}
                    else return MatchResult.Fail;

                    {
                        // ForQueryOrExecute is required and always matched once the earlier steps
                        // succeed.
                        var __mr = ForQueryOrExecutePropMatcher.MatchCompound(__c.ForQueryOrExecute);
                        if (!__mr.Success) return __mr;
                        __r = __r.Combine(__mr);
                    }

                    // Using follows the same presence rule. It is checked last, so it only decides
                    // the outcome once the other three steps have passed.
                    if (__c.Using.HasValue && UsingPropMatcher.Specified)
                    {
                        var __mr = UsingPropMatcher.Matcher.MatchCompound(__c.Using.Value);
                        if (!__mr.Success) return __mr;
                        __r = __r.Combine(__mr);
                    }
                    else if ((!__c.Using.HasValue) && (!UsingPropMatcher.Specified))
                    {}
                    else return MatchResult.Fail;

                    return __r;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Nests the property matchers as plain loops without the sequence-choosing style of
            /// PgCursorDeclareMatcher, so ForQueryOrExecute and Using appear twice, once for each
            /// Scrollability branch. Presence mismatches do not break out. They just yield nothing
            /// for the current bindings, which gives the same empty result because the tests do not
            /// depend on bindings.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult __bs = currBs;
                if (compound is PgCursorOpen)
                {
                    var __c = (PgCursorOpen)compound;
                    foreach (var __bs_1 in (CursorNamePropMatcher.MultiMatchCompound(__c.CursorName, __bs, ctxt)))
                    {
                        __bs = __bs_1;
                        // Branch taken when Scrollability is present and specified. Its bindings
                        // feed the ForQueryOrExecute loop below, so every result extends all of
                        // them.
                        if (__c.Scrollability.HasValue && ScrollabilityPropMatcher.Specified)
                        {
                            foreach (var __bs_2 in (ScrollabilityPropMatcher.Matcher.MultiMatchCompound(__c.Scrollability.Value, __bs, ctxt)))
                            {
                                __bs = __bs_2;
                                foreach (var __bs_3 in (ForQueryOrExecutePropMatcher.MultiMatchCompound(__c.ForQueryOrExecute, __bs, ctxt)))
                                {
                                    __bs = __bs_3;
                                    // A Using mismatch here skips this ForQueryOrExecute binding.
                                    // The loop moves to the next one, which will also mismatch, so
                                    // this branch yields nothing overall.
                                    if (__c.Using.HasValue && UsingPropMatcher.Specified)
                                    {
                                        foreach (var __bs_4 in (UsingPropMatcher.Matcher.MultiMatchCompound(__c.Using.Value, __bs, ctxt)))
                                        {
                                            __bs = __bs_4;
                                            // Each yielded set carries bindings from CursorName,
                                            // Scrollability, ForQueryOrExecute and Using, in that
                                            // order.
                                            yield return __bs;
                                        }
                                    }
                                    else if ((!__c.Using.HasValue) && (!UsingPropMatcher.Specified))
                                    {
                                        // Using absent on both sides means the bindings reached
                                        // after ForQueryOrExecute are yielded unchanged.
                                        yield return __bs;
                                    }
                                }
                            }
                        }
                        else if ((!__c.Scrollability.HasValue) && (!ScrollabilityPropMatcher.Specified))
                        {
                            // Scrollability absent on both sides gives this duplicate path, which
                            // starts ForQueryOrExecute directly from the CursorName bindings. If
                            // only one side has Scrollability, neither branch runs and that name
                            // binding yields nothing.
                            foreach (var __bs_2 in (ForQueryOrExecutePropMatcher.MultiMatchCompound(__c.ForQueryOrExecute, __bs, ctxt)))
                            {
                                __bs = __bs_2;
                                if (__c.Using.HasValue && UsingPropMatcher.Specified)
                                {
                                    // Same Using step as in the Scrollability branch, started here
                                    // from the ForQueryOrExecute bindings alone.
                                    foreach (var __bs_3 in (UsingPropMatcher.Matcher.MultiMatchCompound(__c.Using.Value, __bs, ctxt)))
                                    {
                                        __bs = __bs_3;
                                        yield return __bs;
                                    }
                                }
                                else if ((!__c.Using.HasValue) && (!UsingPropMatcher.Specified))
                                {
                                    yield return __bs;
                                }
                            }
                        }
                    }
                    yield break;
                }
            }

          /// <summary>
          /// With sub-patterns C, S, Q and U this writes "(PgCursorOpen _: ((@`_.CursorName`
          /// :C)&amp;(@`_.Scrollability` :S)&amp;(@`_.ForQueryOrExecute` :Q)&amp;(@`_.Using`
          /// :U)))".
          /// </summary>
          public override void GenerateMatchinePattern(StringBuilder builder)
          {
              builder.Append("(");
              builder.Append("PgCursorOpen _");
              builder.Append(": (");
              builder.Append("(");
              builder.Append("@`_.CursorName` :");CursorNamePropMatcher.GenerateMatchinePattern(builder);
              builder.Append(")");
              builder.Append("&");
              builder.Append("(");
              builder.Append("@`_.Scrollability` :");ScrollabilityPropMatcher.GenerateMatchinePattern(builder);
              builder.Append(")");
              builder.Append("&");
              builder.Append("(");
              builder.Append("@`_.ForQueryOrExecute` :");ForQueryOrExecutePropMatcher.GenerateMatchinePattern(builder);
              builder.Append(")");
              builder.Append("&");
              builder.Append("(");
              builder.Append("@`_.Using` :");UsingPropMatcher.GenerateMatchinePattern(builder);
              builder.Append(")");
              builder.Append(")");
              builder.Append(")");
          }
        }
    }

}
