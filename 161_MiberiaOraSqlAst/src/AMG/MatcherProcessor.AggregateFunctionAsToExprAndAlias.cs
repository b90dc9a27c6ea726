/*
 * Pattern matchers for several Oracle SQL AST node types. Each matcher first checks the node's
 * runtime type, then hands each property to a child matcher supplied through its constructor.
 * Match gives a single yes/no result: it starts from a success, combines in each property's result
 * in declaration order, and returns the first failing result unchanged. MultiMatchCompound instead
 * threads a binding state through nested lazy enumerations, so every combination of alternatives
 * the child matchers produce is yielded, each built on the previous property's result.
 * GenerateMatchinePattern writes a textual form of the same pattern, joining property sub-patterns
 * with '&'. Optional properties match only when node and pattern agree on presence, and choice
 * properties only when their kind numbers agree.
 */
namespace Miberia.Ora.Sql.Ast.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using Miberia.AnsiSql.AST;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Text;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        #region OraTrueBehavior Matcher
        public partial class OraTrueBehaviorMatcher : BaseTypeMatcher<OraTrueBehavior>
        {
            /// <summary>
            /// Writes "(OraTrueBehavior _)", a pattern with no property constraints, since this
            /// matcher holds no child matchers to describe.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraTrueBehavior _");
                builder.Append(")");
            }
        }
        #endregion OraTrueBehavior Matcher

        #region OraAggregateFunctionAs Matcher
        /// <summary>
        /// Matches an OraAggregateFunctionAs node by its two-way choice property Function and its
        /// optional property Aas; both must succeed, and Function is checked first.
        /// </summary>
        public class OraAggregateFunctionAsMatcher : BaseTypeMatcher<OraAggregateFunctionAs>
        {
            /// <summary>
            /// Choice matcher whose Kind must equal the node's Function.Kind; its single inner
            /// Matcher is applied to whichever alternative that kind selects.
            /// </summary>
            ChoiceMatcher FunctionPropMatcher;
            /// <summary>
            /// Optional matcher: Specified says whether the pattern expects Aas to be present, and
            /// Matcher checks the value when both the node and the pattern have one.
            /// </summary>
            OptionMatcher AasPropMatcher;
            
            public OraAggregateFunctionAsMatcher(ChoiceMatcher FunctionPropMatcher, OptionMatcher AasPropMatcher)
            {
                this.FunctionPropMatcher = FunctionPropMatcher;
                this.AasPropMatcher = AasPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is OraAggregateFunctionAs))
                {
                    return MatchResult.Fail;
                }
                OraAggregateFunctionAs c = ((OraAggregateFunctionAs)(compound));
                // Kinds are compared before anything is matched, so a pattern built for
                // alternative 1 fails at once on a node holding alternative 2, without calling the
                // inner matcher.
                if (c.Function.Kind != FunctionPropMatcher.Kind)
                {
                    return MatchResult.Fail;
                }
                IMatchResult res;
                IMatchResult rb;
                // Kind 1 reads Value1 and kind 2 reads Value2; any other kind fails even when the
                // pattern's kind agrees, because only these two alternatives are handled.
                if ((c.Function.Kind == 1))
                {
                    res = FunctionPropMatcher.Matcher.MatchCompound(c.Function.Value1);
                }
                else if ((c.Function.Kind == 2))
                {
                    res = FunctionPropMatcher.Matcher.MatchCompound(c.Function.Value2);
                }
                else
                {
                    return MatchResult.Fail;
                }
                // A failed inner result is handed back as it is rather than replaced by
                // MatchResult.Fail, so the caller sees the child's own failure result.
                if ((!res.Success))
                {
                    return res;
                }
                // r starts as a plain success so that Combine can merge each property's result
                // into it in turn.
                IMatchResult r = new MatchResult(true);
                r = r.Combine(res);
                // Presence must agree. If the node has an alias and the pattern specifies one, the
                // alias is matched; if both omit it, the result is an empty success. For example,
                // a node with an alias against a pattern that left Aas unspecified reaches the
                // else branch and fails.
                if ((c.Aas.HasValue && AasPropMatcher.Specified))
                {
                    rb = AasPropMatcher.Matcher.MatchCompound(c.Aas.Value);
                }
                else if ((!c.Aas.HasValue && !AasPropMatcher.Specified))
                {
                    rb = new MatchResult(true);
                }
                else
                {
                    return MatchResult.Fail;
                }
                if ((!rb.Success))
                {
                    return rb;
                }
                r = r.Combine(rb);
                return r;
            }

            /// <summary>
            /// Yields every way the node can match, starting from the bindings in currBs; nothing
            /// is yielded when the type or the Function kind differs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (!(compound is OraAggregateFunctionAs))
                {
                    yield break;
                }
                OraAggregateFunctionAs c = ((OraAggregateFunctionAs)(compound));
                if (c.Function.Kind != FunctionPropMatcher.Kind)
                {
                    yield break;
                }
                // rb carries the bindings forward: it starts as the caller's state and is replaced
                // by each result of the previous stage before the next stage runs.
                IMatchResult rb = currBs;
                IEnumerable<IMatchResult> temp0__0;
                if ((c.Function.Kind == 1))
                {
                    temp0__0 = FunctionPropMatcher.Matcher.MultiMatchCompound(c.Function.Value1, rb, ctxt);
                }
                else if ((c.Function.Kind == 2))
                {
                    temp0__0 = FunctionPropMatcher.Matcher.MultiMatchCompound(c.Function.Value2, rb, ctxt);
                }
                else
                {
                    yield break;
                }
                // For each alternative produced for Function, the Aas stage runs from that
                // alternative's bindings. With 2 Function results and 3 Aas results for each, up
                // to 6 results come out.
                foreach (IMatchResult b0__0 in temp0__0)
                {
                    IEnumerable<IMatchResult> temp1__0;
                    rb = b0__0;
                    if ((c.Aas.HasValue && AasPropMatcher.Specified))
                    {
                        temp1__0 = AasPropMatcher.Matcher.MultiMatchCompound(c.Aas.Value, rb, ctxt);
                    }
                    else if ((!c.Aas.HasValue && !AasPropMatcher.Specified))
                    {
                        // When both sides omit Aas, the current bindings pass through as a
                        // one-element sequence, so the Function result is still yielded.
                        temp1__0 = MatchResult.SingleElementSequence(rb);
                    }
                    else
                    {
                        // Leaving the loop on a presence mismatch ends the iterator, so no results
                        // follow. The presence test does not depend on the Function result, so
                        // every iteration would fail the same way.
                        break;
                    }
                    foreach (IMatchResult b1__0 in temp1__0)
                    {
                        rb = b1__0;
                        yield return rb;
                    }
                }
            }
            
            /// <summary>
            /// Produces text of the form "(OraAggregateFunctionAs _: ((@`_.Function`
            /// :F)&amp;(@`_.Aas` :A)))", where F and A are the text written by the two child
            /// matchers, in the same order Match checks the properties.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraAggregateFunctionAs _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Function` :");
                FunctionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Aas` :");
                AasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion OraAggregateFunctionAs Matcher

        #region OraAnyKeywordAst Matcher
        /// <summary>
        /// Matches any OraAnyKeywordAst node by type alone; it holds no child matchers and adds no
        /// bindings.
        /// </summary>
        public class OraAnyKeywordAstMatcher : BaseTypeMatcher<OraAnyKeywordAst>
        {
            public OraAnyKeywordAstMatcher()
            {
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if ((compound is OraAnyKeywordAst))
                {
                    OraAnyKeywordAst c = ((OraAnyKeywordAst)(compound));
                    // The cast value is not used; success depends only on the runtime type.
                    IMatchResult r = new MatchResult(true);
                    return r;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if ((compound is OraAnyKeywordAst))
                {
                    OraAnyKeywordAst c = ((OraAnyKeywordAst)(compound));
                    // The caller's bindings are yielded once, unchanged, so this matcher neither
                    // narrows nor extends the state it receives.
                    IMatchResult rb = currBs;
                    yield return rb;
                }
                else
                {
                    yield break;
                }
            }
            
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraAnyKeywordAst _");
                builder.Append(")");
            }
        }
        #endregion OraAnyKeywordAst Matcher

        #region OraAnyKeywordSequence Matcher
        /// <summary>
        /// Matches an OraAnyKeywordSequence by handing its AnySequence list to a sequence matcher.
        /// </summary>
        public class OraAnyKeywordSequenceMatcher : BaseTypeMatcher<OraAnyKeywordSequence>
        {
            /// <summary>
            /// Sequence matcher for the list of OraAnyKeywordAst items; both Match and
            /// MultiMatchCompound start it at position 0, so the pattern is applied from the first
            /// element.
            /// </summary>
            ISeqMatcher<OraAnyKeywordAst> AnySequencePropMatcher;
            
            public OraAnyKeywordSequenceMatcher(ISeqMatcher<OraAnyKeywordAst> AnySequencePropMatcher)
            {
                this.AnySequencePropMatcher = AnySequencePropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if ((compound is OraAnyKeywordSequence))
                {
                    OraAnyKeywordSequence c = ((OraAnyKeywordSequence)(compound));
                    IMatchResult r = new MatchResult(true);
                    // Matching starts at index 0 of AnySequence; whether the whole list must be
                    // consumed is decided by the sequence matcher, not here.
                    IMatchResult rb = AnySequencePropMatcher.Match(0, c.AnySequence);
                    if ((!rb.Success))
                    {
                        return rb;
                    }
                    r = r.Combine(rb);
                    return r;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// When the type does not match, the iterator simply ends without an explicit yield
            /// break, giving the same empty sequence as the single-property matchers.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if ((compound is OraAnyKeywordSequence))
                {
                    OraAnyKeywordSequence c = ((OraAnyKeywordSequence)(compound));
                    IMatchResult rb = currBs;
                    // Each result the sequence matcher yields for the list is passed straight
                    // through, built on the caller's bindings.
                    foreach (IMatchResult b0__0 in AnySequencePropMatcher.MultiMatch(0, c.AnySequence, rb, ctxt))
                    {
                        rb = b0__0;
                        yield return rb;
                    }
                }
            }
            
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraAnyKeywordSequence _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AnySequence` :");
                AnySequencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion OraAnyKeywordSequence Matcher

        #region OraAsOfFlashback Matcher
        /// <summary>
        /// Matches an OraAsOfFlashback node by its ScnOrTimestamp atom and its Expression compound,
        /// in that order.
        /// </summary>
        public class OraAsOfFlashbackMatcher : BaseTypeMatcher<OraAsOfFlashback>
        {
            /// <summary>
            /// ScnOrTimestamp is matched as an atom through MatchAtom, while Expression is matched
            /// as a compound node through MatchCompound.
            /// </summary>
            IMatcher ScnOrTimestampPropMatcher;
            IMatcher ExpressionPropMatcher;
            
            public OraAsOfFlashbackMatcher(IMatcher ScnOrTimestampPropMatcher, IMatcher ExpressionPropMatcher)
            {
                this.ScnOrTimestampPropMatcher = ScnOrTimestampPropMatcher;
                this.ExpressionPropMatcher = ExpressionPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if ((compound is OraAsOfFlashback))
                {
                    OraAsOfFlashback c = ((OraAsOfFlashback)(compound));
                    IMatchResult r = new MatchResult(true);
                    // ScnOrTimestamp is checked first; if it fails, Expression is never matched
                    // and the failing result is returned.
                    IMatchResult rb = ScnOrTimestampPropMatcher.MatchAtom(c.ScnOrTimestamp);
                    if ((!rb.Success))
                    {
                        return rb;
                    }
                    r = r.Combine(rb);
                    rb = ExpressionPropMatcher.MatchCompound(c.Expression);
                    if ((!rb.Success))
                    {
                        return rb;
                    }
                    r = r.Combine(rb);
                    return r;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if ((compound is OraAsOfFlashback))
                {
                    OraAsOfFlashback c = ((OraAsOfFlashback)(compound));
                    IMatchResult rb = currBs;
                    // Nested loops form the product of alternatives: each ScnOrTimestamp result
                    // seeds the Expression matching, and only pairs where both stages produce a
                    // result are yielded.
                    foreach (IMatchResult b0__0 in ScnOrTimestampPropMatcher.MultiMatchAtom(c.ScnOrTimestamp, rb, ctxt))
                    {
                        rb = b0__0;
                        foreach (IMatchResult b1__0 in ExpressionPropMatcher.MultiMatchCompound(c.Expression, rb, ctxt))
                        {
                            rb = b1__0;
                            yield return rb;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Produces "(OraAsOfFlashback _: ((@`_.ScnOrTimestamp` :S)&amp;(@`_.Expression`
            /// :E)))", with S and E written by the two child matchers.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraAsOfFlashback _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ScnOrTimestamp` :");
                ScnOrTimestampPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Expression` :");
                ExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion OraAsOfFlashback Matcher

        #region OraContainersClause Matcher
        /// <summary>
        /// Matches an OraContainersClause by its Name node and its Options list of
        /// ISqlTableFactorOption items.
        /// </summary>
        public class OraContainersClauseMatcher : BaseTypeMatcher<OraContainersClause>
        {
            IMatcher NamePropMatcher;
            /// <summary>
            /// Sequence matcher applied to the Options list starting from index 0.
            /// </summary>
            ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher;
            
            public OraContainersClauseMatcher(IMatcher NamePropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if ((compound is OraContainersClause))
                {
                    OraContainersClause c = ((OraContainersClause)(compound));
                    IMatchResult r = new MatchResult(true);
                    // Name is matched before Options; a failing Name stops the match and its own
                    // result is returned.
                    IMatchResult rb = NamePropMatcher.MatchCompound(c.Name);
                    if ((!rb.Success))
                    {
                        return rb;
                    }
                    r = r.Combine(rb);
                    rb = OptionsPropMatcher.Match(0, c.Options);
                    if ((!rb.Success))
                    {
                        return rb;
                    }
                    r = r.Combine(rb);
                    return r;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if ((compound is OraContainersClause))
                {
                    OraContainersClause c = ((OraContainersClause)(compound));
                    IMatchResult rb = currBs;
                    // Each Name result's bindings are handed to the Options sequence matcher as
                    // its starting state, so one outer result can lead to several, one, or no
                    // final results.
                    foreach (IMatchResult b0__0 in NamePropMatcher.MultiMatchCompound(c.Name, rb, ctxt))
                    {
                        rb = b0__0;
                        foreach (IMatchResult b1__0 in OptionsPropMatcher.MultiMatch(0, c.Options, rb, ctxt))
                        {
                            rb = b1__0;
                            yield return rb;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Produces "(OraContainersClause _: ((@`_.Name` :N)&amp;(@`_.Options` :O)))", with N
            /// and O written by the child matchers.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraContainersClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion OraContainersClause Matcher

        #region OraCrossJoin Matcher
        /// <summary>
        /// Matches an OraCrossJoin by four optional properties: the atoms Natural, Natural2 and
        /// Inner, and the compound TableReference2. Each must agree in presence with the pattern
        /// and then match.
        /// </summary>
        public class OraCrossJoinMatcher : BaseTypeMatcher<OraCrossJoin>
        {
            /// <summary>
            /// Each OptionMatcher pairs a Specified flag, which is the pattern's expectation of
            /// presence, with a Matcher used only when both the node and the pattern have a value.
            /// </summary>
            OptionMatcher NaturalPropMatcher;
            OptionMatcher Natural2PropMatcher;
            OptionMatcher InnerPropMatcher;
            OptionMatcher TableReference2PropMatcher;
            
            public OraCrossJoinMatcher(OptionMatcher NaturalPropMatcher, OptionMatcher Natural2PropMatcher, OptionMatcher InnerPropMatcher, OptionMatcher TableReference2PropMatcher)
            {
                this.NaturalPropMatcher = NaturalPropMatcher;
                this.Natural2PropMatcher = Natural2PropMatcher;
                this.InnerPropMatcher = InnerPropMatcher;
                this.TableReference2PropMatcher = TableReference2PropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if ((compound is OraCrossJoin))
                {
                    OraCrossJoin c = ((OraCrossJoin)(compound));
                    IMatchResult r = new MatchResult(true);
                    IMatchResult rb;
                    // For Natural, both present runs the atom matcher, both absent gives an empty
                    // success, and any mismatch fails. The same three-way rule repeats for each
                    // later property.
                    if ((c.Natural.HasValue && NaturalPropMatcher.Specified))
                    {
                        rb = NaturalPropMatcher.Matcher.MatchAtom(c.Natural.Value);
                    }
                    else if ((!c.Natural.HasValue && !NaturalPropMatcher.Specified))
                    {
                        rb = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    if ((!rb.Success))
                    {
                        return rb;
                    }
                    r = r.Combine(rb);
                    if ((c.Natural2.HasValue && Natural2PropMatcher.Specified))
                    {
                        rb = Natural2PropMatcher.Matcher.MatchAtom(c.Natural2.Value);
                    }
                    else if ((!c.Natural2.HasValue && !Natural2PropMatcher.Specified))
                    {
                        rb = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    if ((!rb.Success))
                    {
                        return rb;
                    }
                    r = r.Combine(rb);
                    if ((c.Inner.HasValue && InnerPropMatcher.Specified))
                    {
                        rb = InnerPropMatcher.Matcher.MatchAtom(c.Inner.Value);
                    }
                    else if ((!c.Inner.HasValue && !InnerPropMatcher.Specified))
                    {
                        rb = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    if ((!rb.Success))
                    {
                        return rb;
                    }
                    r = r.Combine(rb);
                    // TableReference2 is read through the node's SqlJoinElement view and, unlike
                    // the three atoms, is matched as a compound node.
                    Option<SqlTableReference> tableReference2 = ((SqlJoinElement)c).TableReference2;
                    if ((tableReference2.HasValue && TableReference2PropMatcher.Specified))
                    {
                        rb = TableReference2PropMatcher.Matcher.MatchCompound(tableReference2.Value);
                    }
                    else if ((!tableReference2.HasValue && !TableReference2PropMatcher.Specified))
                    {
                        rb = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    if ((!rb.Success))
                    {
                        return rb;
                    }
                    r = r.Combine(rb);
                    return r;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Four nested stages, one per property, run in the same order as Match. Each stage
            /// starts from the bindings of the enclosing stage, and only results that pass all four
            /// are yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if ((compound is OraCrossJoin))
                {
                    OraCrossJoin c = ((OraCrossJoin)(compound));
                    IMatchResult rb = currBs;
                    IEnumerable<IMatchResult> temp0__0;
                    if ((c.Natural.HasValue && NaturalPropMatcher.Specified))
                    {
                        temp0__0 = NaturalPropMatcher.Matcher.MultiMatchAtom(c.Natural.Value, rb, ctxt);
                    }
                    else if ((!c.Natural.HasValue && !NaturalPropMatcher.Specified))
                    {
                        // A property absent on both sides passes the current bindings through as
                        // one result, so the next stage still runs.
                        temp0__0 = MatchResult.SingleElementSequence(rb);
                    }
                    else
                    {
                        yield break;
                    }
                    foreach (IMatchResult b0__0 in temp0__0)
                    {
                        rb = b0__0;
                        IEnumerable<IMatchResult> temp1__0;
                        if ((c.Natural2.HasValue && Natural2PropMatcher.Specified))
                        {
                            temp1__0 = Natural2PropMatcher.Matcher.MultiMatchAtom(c.Natural2.Value, rb, ctxt);
                        }
                        else if ((!c.Natural2.HasValue && !Natural2PropMatcher.Specified))
                        {
                            temp1__0 = MatchResult.SingleElementSequence(rb);
                        }
                        else
                        {
                            // This break leaves the outermost loop, which ends the iterator, so it
                            // has the same effect as the yield break used by the other stages.
                            break;
                        }
                        foreach (IMatchResult b1__0 in temp1__0)
                        {
                            rb = b1__0;
                            IEnumerable<IMatchResult> temp2__0;
                            if ((c.Inner.HasValue && InnerPropMatcher.Specified))
                            {
                                temp2__0 = InnerPropMatcher.Matcher.MultiMatchAtom(c.Inner.Value, rb, ctxt);
                            }
                            else if ((!c.Inner.HasValue && !InnerPropMatcher.Specified))
                            {
                                temp2__0 = MatchResult.SingleElementSequence(rb);
                            }
                            else
                            {
                                // A presence mismatch on Inner or TableReference2 ends the whole
                                // enumeration, including alternatives still pending from earlier
                                // stages; these checks do not depend on the bindings, so no later
                                // alternative could pass them.
                                yield break;
                            }
                            foreach (IMatchResult b2__0 in temp2__0)
                            {
                                IEnumerable<IMatchResult> temp4__0;
                                rb = b2__0;
                                Option<SqlTableReference> tableReference2 = ((SqlJoinElement)c).TableReference2;
                                if ((tableReference2.HasValue && TableReference2PropMatcher.Specified))
                                {
                                    temp4__0 = TableReference2PropMatcher.Matcher.MultiMatchCompound(tableReference2.Value, rb, ctxt);
                                }
                                else if ((!tableReference2.HasValue && !TableReference2PropMatcher.Specified))
                                {
                                    temp4__0 = MatchResult.SingleElementSequence(rb);
                                }
                                else
                                {
                                    yield break;
                                }
                                foreach (IMatchResult b4__0 in temp4__0)
                                {
                                    rb = b4__0;
                                    yield return rb;
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Produces "(OraCrossJoin _: ((@`_.Natural` :a)&amp;(@`_.Natural2` :b)&amp;(@`_.Inner`
            /// :c)&amp;(@`_.TableReference2` :d)))", with each part written by its OptionMatcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraCrossJoin _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Natural` :");
                NaturalPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Natural2` :");
                Natural2PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Inner` :");
                InnerPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TableReference2` :");
                TableReference2PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion OraCrossJoin Matcher

        #region OraExprAliasSequence Matcher
        /// <summary>
        /// Matches an OraExprAliasSequence by running a sequence matcher over its ExprAliasSeq list
        /// of OraExprAndAlias items, starting from index 0.
        /// </summary>
        public class OraExprAliasSequenceMatcher : BaseTypeMatcher<OraExprAliasSequence>
        {
            ISeqMatcher<OraExprAndAlias> ExprAliasSeqPropMatcher;
            
            public OraExprAliasSequenceMatcher(ISeqMatcher<OraExprAndAlias> ExprAliasSeqPropMatcher)
            {
                this.ExprAliasSeqPropMatcher = ExprAliasSeqPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if ((compound is OraExprAliasSequence))
                {
                    OraExprAliasSequence c = ((OraExprAliasSequence)(compound));
                    IMatchResult r = new MatchResult(true);
                    IMatchResult rb = ExprAliasSeqPropMatcher.Match(0, c.ExprAliasSeq);
                    if ((!rb.Success))
                    {
                        return rb;
                    }
                    r = r.Combine(rb);
                    return r;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if ((compound is OraExprAliasSequence))
                {
                    OraExprAliasSequence c = ((OraExprAliasSequence)(compound));
                    IMatchResult rb = currBs;
                    // Every result of the sequence matcher is yielded in turn; a node of another
                    // type yields nothing.
                    foreach (IMatchResult b0__0 in ExprAliasSeqPropMatcher.MultiMatch(0, c.ExprAliasSeq, rb, ctxt))
                    {
                        rb = b0__0;
                        yield return rb;
                    }
                }
            }
            
            /// <summary>
            /// Produces "(OraExprAliasSequence _: ((@`_.ExprAliasSeq` :X)))", with X written by the
            /// sequence matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraExprAliasSequence _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ExprAliasSeq` :");
                ExprAliasSeqPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion OraExprAliasSequence Matcher

        #region OraExprAndAlias Matcher
        public partial class OraExprAndAliasMatcher : BaseTypeMatcher<OraExprAndAlias>
        {
            /// <summary>
            /// The Kind of ExpressionPropMatcher picks which of the two Expression alternatives the
            /// pattern expects; AliasPropMatcher follows the same presence rule as the other
            /// optional properties.
            /// </summary>
            ChoiceMatcher ExpressionPropMatcher;
            OptionMatcher AliasPropMatcher;
            
            public OraExprAndAliasMatcher(ChoiceMatcher ExpressionPropMatcher, OptionMatcher AliasPropMatcher)
            {
                this.ExpressionPropMatcher = ExpressionPropMatcher;
                this.AliasPropMatcher = AliasPropMatcher;
            }
            
            /// <summary>
            /// Follows the same scheme as OraAggregateFunctionAsMatcher.Match. The Expression kind
            /// must equal the pattern's kind, kind 1 or 2 then selects Value1 or Value2, and
            /// finally Alias must agree in presence and is matched when both sides have it.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if ((compound is OraExprAndAlias))
                {
                    OraExprAndAlias c = ((OraExprAndAlias)(compound));
                    IMatchResult r = new MatchResult(true);
                    IMatchResult rb;
                    // For example, a node with Expression.Kind 2 against a pattern with Kind 2
                    // goes on to match Value2, while a node with kind 1 against a pattern with
                    // kind 2 fails here without calling the inner matcher.
                    if (c.Expression.Kind != ExpressionPropMatcher.Kind)
                    {
                        return MatchResult.Fail;
                    }
                    if ((c.Expression.Kind == 1))
                    {
                        rb = ExpressionPropMatcher.Matcher.MatchCompound(c.Expression.Value1);
                    }
                    else if ((c.Expression.Kind == 2))
                    {
                        rb = ExpressionPropMatcher.Matcher.MatchCompound(c.Expression.Value2);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    if ((!rb.Success))
                    {
                        return rb;
                    }
                    r = r.Combine(rb);
                    if ((c.Alias.HasValue && AliasPropMatcher.Specified))
                    {
                        rb = AliasPropMatcher.Matcher.MatchCompound(c.Alias.Value);
                    }
                    else if ((!c.Alias.HasValue && !AliasPropMatcher.Specified))
                    {
                        rb = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    // The first failing result is returned as it is. On success, r holds the
                    // Expression result combined with the Alias result, or with an empty success
                    // when both sides lack an alias.
                    if ((!rb.Success))
                    {
                        return rb;
                    }
                    r = r.Combine(rb);
                    return r;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
        }
        #endregion OraExprAndAlias Matcher
    }
}
