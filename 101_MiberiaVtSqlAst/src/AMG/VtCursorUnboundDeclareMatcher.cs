/*
 * Matches a cursor declaration node against seven property matchers, in this order: Declare,
 * CursorName, Type, CursorProperties, For, SetQueryOrName and UpdatabilityClause. CursorName and
 * Type are required. The other five are optional and must be present on the node exactly when
 * their matcher is specified. Match walks the properties once and returns either the first failure
 * or a combined result, while MultiMatchCompound nests one enumeration per property so that each
 * step starts from the bindings produced by the step before. GenerateMatchinePattern prints the
 * same seven-part pattern as text.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Miberia.Vt.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        public class VtCursorUnboundDeclareMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Declare and For are matched with MatchAtom and MultiMatchAtom, so their matchers
            /// receive the property value as an atom rather than as a compound.
            /// </summary>
            private OptionMatcher DeclarePropMatcher;

            /// <summary>
            /// CursorName and Type are required matchers applied with MatchCompound; a failure of
            /// either ends Match with that failure.
            /// </summary>
            private IMatcher CursorNamePropMatcher;

            private IMatcher TypePropMatcher;

            /// <summary>
            /// Optional, like Declare, For, SetQueryOrName and UpdatabilityClause: Specified says
            /// whether the pattern expects the property at all.
            /// </summary>
            private OptionMatcher CursorPropertiesPropMatcher;

            private OptionMatcher ForPropMatcher;

            private OptionMatcher SetQueryOrNamePropMatcher;

            private OptionMatcher UpdatabilityClausePropMatcher;

            /// <summary>
            /// The arguments follow the order in which Match and MultiMatchCompound check the
            /// properties, which is also the order of the generated pattern.
            /// </summary>
            public VtCursorUnboundDeclareMatcher(OptionMatcher DeclarePropMatcher, IMatcher CursorNamePropMatcher, IMatcher TypePropMatcher, OptionMatcher CursorPropertiesPropMatcher, OptionMatcher ForPropMatcher, OptionMatcher SetQueryOrNamePropMatcher, OptionMatcher UpdatabilityClausePropMatcher)
            {
                this.DeclarePropMatcher = DeclarePropMatcher;
                this.CursorNamePropMatcher = CursorNamePropMatcher;
                this.TypePropMatcher = TypePropMatcher;
                this.CursorPropertiesPropMatcher = CursorPropertiesPropMatcher;
                this.ForPropMatcher = ForPropMatcher;
                this.SetQueryOrNamePropMatcher = SetQueryOrNamePropMatcher;
                this.UpdatabilityClausePropMatcher = UpdatabilityClausePropMatcher;
            }

            /// <summary>
            /// Checks the properties in order and stops at the first failure, so later sub-matchers
            /// never run once an earlier one fails. For example, a node without CursorProperties
            /// tested against a pattern that specifies them returns Fail before For is looked at.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult Bs;
                if (compound is VtCursorUnboundDeclare)
                {
                    IMatchResult res;
                    VtCursorUnboundDeclare a = (VtCursorUnboundDeclare)compound;

                    // Each successful property result is combined onto this initial success, which
                    // gives one result for the whole node.
                    Bs = new MatchResult(true);
                    // There are four cases. Declare present and specified runs the atom matcher,
                    // and absent and unspecified counts as success. Present but unspecified, or
                    // absent but specified, returns Fail at once. Each optional property below
                    // repeats this rule.
                    if (a.Declare.HasValue && DeclarePropMatcher.Specified)
                    {
                        res = DeclarePropMatcher.Matcher.MatchAtom(a.Declare.Value);
                    }
                    else if (!a.Declare.HasValue && !DeclarePropMatcher.Specified)
                    {
                        res = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    if (!res.Success)
                    {
                        return res;
                    }
                    Bs = Bs.Combine(res);
                    res = CursorNamePropMatcher.MatchCompound(a.CursorName);
                    if (!res.Success)
                    {
                        return res;
                    }
                    Bs = Bs.Combine(res);
                    // Type is matched only after CursorName has succeeded, and its result is
                    // combined after CursorName's.
                    res = TypePropMatcher.MatchCompound(a.Type);
                    if (!res.Success)
                    {
                        return res;
                    }
                    Bs = Bs.Combine(res);
                    // Unlike Declare and For, CursorProperties is matched as a compound.
                    if (a.CursorProperties.HasValue && CursorPropertiesPropMatcher.Specified)
                    {
                        res = CursorPropertiesPropMatcher.Matcher.MatchCompound(a.CursorProperties.Value);
                    }
                    else if (!a.CursorProperties.HasValue && !CursorPropertiesPropMatcher.Specified)
                    {
                        res = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    if (!res.Success)
                    {
                        return res;
                    }
                    Bs = Bs.Combine(res);
                    if (a.For.HasValue && ForPropMatcher.Specified)
                    {
                        res = ForPropMatcher.Matcher.MatchAtom(a.For.Value);
                    }
                    else if (!a.For.HasValue && !ForPropMatcher.Specified)
                    {
                        res = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    if (!res.Success)
                    {
                        return res;
                    }
                    Bs = Bs.Combine(res);
                    // SetQueryOrName is also matched as a compound, and its mismatch case returns
                    // Fail like the others.
                    if (a.SetQueryOrName.HasValue && SetQueryOrNamePropMatcher.Specified)
                    {
                        res = SetQueryOrNamePropMatcher.Matcher.MatchCompound(a.SetQueryOrName.Value);
                    }
                    else if (!a.SetQueryOrName.HasValue && !SetQueryOrNamePropMatcher.Specified)
                    {
                        res = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    if (!res.Success)
                    {
                        return res;
                    }
                    Bs = Bs.Combine(res);
                    // This is the last property, so after it Bs holds the combination of all seven
                    // results.
                    if (a.UpdatabilityClause.HasValue && UpdatabilityClausePropMatcher.Specified)
                    {
                        res = UpdatabilityClausePropMatcher.Matcher.MatchCompound(a.UpdatabilityClause.Value);
                    }
                    else if (!a.UpdatabilityClause.HasValue && !UpdatabilityClausePropMatcher.Specified)
                    {
                        res = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    if (!res.Success)
                    {
                        return res;
                    }
                    Bs = Bs.Combine(res);
                }
                else
                {
                    // A compound of any other node type never matches.
                    Bs = MatchResult.Fail;
                }
                return Bs;
            }

            /// <summary>
            /// Yields every combination of sub-results. With 2 CursorName results, 2 Type results
            /// and one result for every other property, 4 results come out. Each yielded result is
            /// the last one produced along its path, and every path starts from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currB = currBs;
                if (compound is VtCursorUnboundDeclare)
                {
                    VtCursorUnboundDeclare a = (VtCursorUnboundDeclare)compound;

                    IEnumerable<IMatchResult> b1;
                    // The optional-property check runs before any enumeration, and on a mismatch
                    // the iterator stops with no results.
                    if (a.Declare.HasValue && DeclarePropMatcher.Specified)
                    {
                        b1 = DeclarePropMatcher.Matcher.MultiMatchAtom(a.Declare.Value, currB, ctxt);
                    }
                    else if (!a.Declare.HasValue && !DeclarePropMatcher.Specified)
                    {
                        // SingleElementSequence passes the current bindings on unchanged, so an
                        // absent, unspecified property neither adds a branch nor removes one.
                        b1 = MatchResult.SingleElementSequence(currB);
                    }
                    else
                    {
                        yield break;
                    }
                    foreach (var b2 in b1)
                    {
                        currB = b2;
                        foreach (var b3 in CursorNamePropMatcher.MultiMatchCompound(a.CursorName, currB, ctxt))
                        {
                            currB = b3;
                            // Type is enumerated once per CursorName result, starting from that
                            // result's bindings.
                            foreach (var b4 in TypePropMatcher.MultiMatchCompound(a.Type, currB, ctxt))
                            {
                                currB = b4;
                                IEnumerable<IMatchResult> b5;
                                if (a.CursorProperties.HasValue && CursorPropertiesPropMatcher.Specified)
                                {
                                    b5 = CursorPropertiesPropMatcher.Matcher.MultiMatchCompound(a.CursorProperties.Value, currB, ctxt);
                                }
                                else if (!a.CursorProperties.HasValue && !CursorPropertiesPropMatcher.Specified)
                                {
                                    b5 = MatchResult.SingleElementSequence(currB);
                                }
                                else
                                {
                                    // This stops the whole enumeration, not just the current
                                    // branch. Since the check reads only the node and the matcher,
                                    // it would fail on every branch alike, and nothing has been
                                    // yielded before it.
                                    yield break;
                                }
                                foreach (var b6 in b5)
                                {
                                    currB = b6;
                                    IEnumerable<IMatchResult> b7;
                                    if (a.For.HasValue && ForPropMatcher.Specified)
                                    {
                                        b7 = ForPropMatcher.Matcher.MultiMatchAtom(a.For.Value, currB, ctxt);
                                    }
                                    else if (!a.For.HasValue && !ForPropMatcher.Specified)
                                    {
                                        b7 = MatchResult.SingleElementSequence(currB);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                    foreach (var b8 in b7)
                                    {
                                        currB = b8;
                                        IEnumerable<IMatchResult> b9;
                                        if (a.SetQueryOrName.HasValue && SetQueryOrNamePropMatcher.Specified)
                                        {
                                            b9 = SetQueryOrNamePropMatcher.Matcher.MultiMatchCompound(a.SetQueryOrName.Value, currB, ctxt);
                                        }
                                        else if (!a.SetQueryOrName.HasValue && !SetQueryOrNamePropMatcher.Specified)
                                        {
                                            b9 = MatchResult.SingleElementSequence(currB);
                                        }
                                        else
                                        {
                                            yield break;
                                        }
                                        foreach (var b10 in b9)
                                        {
                                            currB = b10;
                                            IEnumerable<IMatchResult> b11;
                                            if (a.UpdatabilityClause.HasValue && UpdatabilityClausePropMatcher.Specified)
                                            {
                                                b11 = UpdatabilityClausePropMatcher.Matcher.MultiMatchCompound(a.UpdatabilityClause.Value, currB, ctxt);
                                            }
                                            else if (!a.UpdatabilityClause.HasValue && !UpdatabilityClausePropMatcher.Specified)
                                            {
                                                b11 = MatchResult.SingleElementSequence(currB);
                                            }
                                            else
                                            {
                                                // The same check for UpdatabilityClause, the
                                                // innermost level; only this level yields results.
                                                yield break;
                                            }
                                            // Each innermost result is stored in currB and
                                            // yielded. The next outer iteration overwrites currB
                                            // with its own result before going deeper.
                                            foreach (var b in b11)
                                            {
                                                currB = b;
                                                yield return currB;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Produces "(VtCursorUnboundDeclare _: ((@`_.Declare` :D)&(@`_.CursorName`
                // :N)&...&(@`_.UpdatabilityClause` :U)))". There is one parenthesized
                // "@`_.Property` :" group per property, the groups are joined by "&", and each
                // sub-matcher writes its own pattern after the colon.
                builder.Append("(");
                builder.Append("VtCursorUnboundDeclare _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Declare` :");
                // Called whatever the value of Specified is; how an unspecified option prints is
                // left to the OptionMatcher.
                DeclarePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CursorName` :");
                CursorNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Type` :");
                TypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CursorProperties` :");
                CursorPropertiesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.For` :");
                ForPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SetQueryOrName` :");
                SetQueryOrNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.UpdatabilityClause` :");
                UpdatabilityClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }

    }
}
