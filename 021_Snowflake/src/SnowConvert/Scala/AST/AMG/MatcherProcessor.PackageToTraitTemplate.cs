/*
 * Pattern matchers for several syntax-tree node types; each matcher holds one sub-matcher per
 * property of its node. Match checks the node's runtime type and runs the property matchers in
 * declaration order. It returns the first failing result unchanged, or else folds every success
 * into a result that starts as a successful MatchResult, using Combine. MultiMatchCompound
 * enumerates every way the properties can match, nesting one foreach per property and passing each
 * property's bindings into the next. Optional properties share one rule: a present value needs a
 * specified OptionMatcher, an absent value needs an unspecified one, and any mismatch fails.
 * GenerateMatchinePattern appends a textual pattern made of the type name and each property's own
 * pattern.
 */
namespace Snowflake.SnowConvert.Scala.AST.AMG
{
    using System.Collections.Generic;
    using System.Text;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        public partial class SclPackageMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Yields one binding set for each combination of Id and NewLine matches. For example,
            /// if the Id matcher yields two binding sets and NewLine yields one for each, two
            /// results come out. A node that is not an SclPackage yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Starts from the caller's bindings; each nested matcher receives the bindings
                // produced by the level above it.
                var bindings = currBs;
                var c = compound as SclPackage;
                // The as-cast plus null check filters out other node types, so such a node, or a
                // null, yields an empty sequence rather than throwing.
                if (c != null)
                {
                    // Id is matched as a compound here, while SclTraitDefMatcher matches its Id as
                    // an atom.
                    foreach (var x in IdPropMatcher.MultiMatchCompound(c.Id, bindings, ctxt))
                    {
                        bindings = x;
                        IEnumerable<IMatchResult> seq;
                        // NewLine is optional: a present value is matched as an atom only when the
                        // pattern also specifies a NewLine matcher.
                        if(c.NewLine.HasValue && NewLinePropMatcher.Specified)
                        {
                            seq = NewLinePropMatcher.Matcher.MultiMatchAtom(c.NewLine.Value, bindings, ctxt);
                        }
                        else if(!c.NewLine.HasValue && !NewLinePropMatcher.Specified)
                        {
                            // A value that is absent on both sides matches trivially, so the
                            // current bindings pass through unchanged as a single result.
                            seq = MatchResult.SingleElementSequence(bindings);
                        }
                        else
                        {
                            // A mismatch depends only on the node and the matcher, not on the
                            // bindings, so every later Id candidate would fail the same way;
                            // leaving the loop ends the whole enumeration.
                            break;
                        }
                        // Each NewLine result extends the bindings of the current Id candidate and
                        // is yielded as a complete match.
                        foreach(var y in seq)
                        {
                            bindings = y;
                            yield return bindings;
                        }
                    }
                }
                // Reached after all combinations are exhausted, or at once for a node of another
                // type.
                yield break;
            }
            
            /// <summary>
            /// Emits "(SclPackage _: ((@`_.Id` : ...)&amp;(@`_.NewLine` : ...)))", with each ...
            /// filled in by the property matcher's own GenerateMatchinePattern, so a pattern for
            /// nested nodes comes out nested.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclPackage _");
                builder.Append(": (");
                builder.Append("(");
                // Each property section starts with a label naming the property, followed by the
                // pattern text of that property's matcher.
                builder.Append("@`_.Id` :");
                IdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Property sections are joined with "&"; a type with a single property, as in the
                // next matcher, has no separator.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NewLine` :");
                NewLinePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an SclPackageObject by delegating entirely to the matcher for its single
        /// ObjectDef property.
        /// </summary>
        public class SclPackageObjectMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Supplied through the constructor and never replaced afterwards.
            /// </summary>
            private IMatcher ObjectDefPropMatcher;

            public SclPackageObjectMatcher(IMatcher ObjectDefPropMatcher)
            {
                this.ObjectDefPropMatcher = ObjectDefPropMatcher;
            }

            /// <summary>
            /// Single-shot match: the result is Fail for any other node type, the ObjectDef failure
            /// itself if that fails, and otherwise a success combined with the ObjectDef bindings.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is SclPackageObject c)
                {
                    var result = new MatchResult(true);
                    // ObjectDef is matched as a compound node.
                    var propMatchResult = ObjectDefPropMatcher.MatchCompound(c.ObjectDef);
                    if (!propMatchResult.Success)
                    {
                        // The property's failing result is returned as it is rather than replaced
                        // with MatchResult.Fail, so whatever it carries reaches the caller.
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                    return result;
                }
                else
                    return MatchResult.Fail;
            }

            /// <summary>
            /// Yields exactly the binding sets that the ObjectDef matcher yields for this node, or
            /// nothing when the node is not an SclPackageObject.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bindings = currBs;
                var c = compound as SclPackageObject;
                if (c != null)
                {
                    // There is only one property, so no nesting is needed; each ObjectDef
                    // alternative is a full match.
                    foreach (var x in ObjectDefPropMatcher.MultiMatchCompound(c.ObjectDef, bindings, ctxt))
                    {
                        bindings = x;
                        yield return bindings;
                    }
                }
                yield break;
            }
            
            /// <summary>
            /// Emits "(SclPackageObject _: ((@`_.ObjectDef` : ...)))" around the ObjectDef
            /// matcher's pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclPackageObject _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ObjectDef` :");
                ObjectDefPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an SclPackaging node through two required properties, QualId and TopStatSeq, in
        /// that order.
        /// </summary>
        public class SclPackagingMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Both property matchers are required (plain IMatcher), so unlike the OptionMatcher
            /// fields there is no presence check.
            /// </summary>
            private IMatcher QualIdPropMatcher;
            private IMatcher TopStatSeqPropMatcher;

            public SclPackagingMatcher(IMatcher QualIdPropMatcher, IMatcher TopStatSeqPropMatcher)
            {
                this.QualIdPropMatcher = QualIdPropMatcher;
                this.TopStatSeqPropMatcher = TopStatSeqPropMatcher;
            }

            /// <summary>
            /// QualId is checked before TopStatSeq; if QualId fails, TopStatSeq is never evaluated.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is SclPackaging c)
                {
                    var result = new MatchResult(true);
                    // QualId and TopStatSeq are both matched as compound nodes.
                    var propMatchResult = QualIdPropMatcher.MatchCompound(c.QualId);
                    if (!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                    // The same variable is reused for the second property; its result is checked
                    // and combined just like the first.
                    propMatchResult = TopStatSeqPropMatcher.MatchCompound(c.TopStatSeq);
                    if (!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                    return result;
                }
                else
                    return MatchResult.Fail;
            }

            /// <summary>
            /// Yields the product of the alternatives: for every QualId binding set, every
            /// TopStatSeq binding set built on it. With 2 QualId and 3 TopStatSeq alternatives per
            /// candidate, six results are yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bindings = currBs;
                var c = compound as SclPackaging;
                if (c != null)
                {
                    // Outer loop over QualId alternatives; TopStatSeq is matched again for each of
                    // them because its matching may depend on what QualId bound.
                    foreach (var x in QualIdPropMatcher.MultiMatchCompound(c.QualId, bindings, ctxt))
                    {
                        bindings = x;
                        // The bindings argument is evaluated when the call is made, so reassigning
                        // bindings inside this loop does not affect the sequence being enumerated.
                        foreach (var x2 in TopStatSeqPropMatcher.MultiMatchCompound(c.TopStatSeq, bindings, ctxt))
                        {
                            bindings = x2;
                            yield return bindings;
                        }
                    }
                }
                yield break;
            }
            
            /// <summary>
            /// Emits "(SclPackaging _: ((@`_.QualId` : ...)&amp;(@`_.TopStatSeq` : ...)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclPackaging _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.QualId` :");
                QualIdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Separates the QualId section from the TopStatSeq section.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TopStatSeq` :");
                TopStatSeqPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an SclPatDef through a sequence of Pattern2 items, an optional ColonType and a
        /// required Expr, checked in that order.
        /// </summary>
        public class SclPatDefMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// A sequence matcher, used for list-valued properties; it is called with 0 and the
            /// whole Pattern2 list.
            /// </summary>
            private ISeqMatcher<SclPattern2> Pattern2PropMatcher;
            /// <summary>
            /// Wraps an optional inner matcher; Specified tells whether the pattern expects a
            /// ColonType at all, and Matcher is used only when it does.
            /// </summary>
            private OptionMatcher ColonTypePropMatcher;
            private IMatcher ExprPropMatcher;

            public SclPatDefMatcher(ISeqMatcher<SclPattern2> Pattern2PropMatcher, OptionMatcher ColonTypePropMatcher, IMatcher ExprPropMatcher)
            {
                this.Pattern2PropMatcher = Pattern2PropMatcher;
                this.ColonTypePropMatcher = ColonTypePropMatcher;
                this.ExprPropMatcher = ExprPropMatcher;
            }

            /// <summary>
            /// Stops at the first failure among Pattern2, ColonType and Expr and returns that
            /// failure; otherwise it returns all three results combined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is SclPatDef c)
                {
                    var result = new MatchResult(true);
                    // Sequence properties go through ISeqMatcher.Match with 0 and the list, not
                    // through MatchCompound.
                    var propMatchResult = Pattern2PropMatcher.Match(0, c.Pattern2);
                    if (!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                    // ColonType present and expected: match its value as a compound node.
                    if(c.ColonType.HasValue && ColonTypePropMatcher.Specified)
                    {
                        propMatchResult = ColonTypePropMatcher.Matcher.MatchCompound(c.ColonType.Value);
                    }
                    else if(!c.ColonType.HasValue && !ColonTypePropMatcher.Specified)
                    {
                        // ColonType absent and not expected counts as success with no new
                        // bindings, so the Combine below leaves the result's bindings as they
                        // were.
                        propMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        // One side has a ColonType and the other does not; for example, a
                        // definition with no type annotation fails against a pattern that
                        // specifies one.
                        propMatchResult = MatchResult.Fail;
                    }
                    if (!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                    propMatchResult = ExprPropMatcher.MatchCompound(c.Expr);
                    if (!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                    return result;
                }
                else
                    return MatchResult.Fail;
            }

            /// <summary>
            /// Yields every combination of Pattern2, ColonType and Expr matches, nested three
            /// levels deep in that order.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bindings = currBs;
                var c = compound as SclPatDef;
                if (c != null)
                {
                    // Sequence properties use MultiMatch with 0, which may yield several binding
                    // sets for one list.
                    foreach (var x in Pattern2PropMatcher.MultiMatch(0, c.Pattern2, bindings, ctxt))
                    {
                        bindings = x;
                        
                        IEnumerable<IMatchResult> seq;
                        // Same presence rule as in Match, applied once for each Pattern2
                        // candidate.
                        if(c.ColonType.HasValue && ColonTypePropMatcher.Specified)
                        {
                            seq = ColonTypePropMatcher.Matcher.MultiMatchCompound(c.ColonType.Value, bindings, ctxt);
                        }
                        else if(!c.ColonType.HasValue && !ColonTypePropMatcher.Specified)
                        {
                            // Wraps the unchanged bindings in a one-element sequence so the loop
                            // below handles present and absent ColonType the same way.
                            seq = MatchResult.SingleElementSequence(bindings);
                        }
                        else
                        {
                            // Leaving the Pattern2 loop ends the enumeration; the mismatch would
                            // recur for every candidate, because it does not depend on bindings.
                            break;
                        }
                        foreach(var seqResult1 in seq)
                        {
                            bindings = seqResult1;
                            // Expr is matched last, once for each ColonType result, and each of
                            // its results is yielded as a complete match.
                            foreach (var x2 in ExprPropMatcher.MultiMatchCompound(c.Expr, bindings, ctxt))
                            {
                                bindings = x2;
                                yield return bindings;
                            }
                        }
                    }
                }
                yield break;
            }
            
            /// <summary>
            /// Emits the three property sections joined by "&amp;"; the ColonType section comes
            /// from the OptionMatcher's own GenerateMatchinePattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclPatDef _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Pattern2` :");
                Pattern2PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColonType` :");
                ColonTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an SclSelfInvocation through the sequence matcher for its ArgumentExprs list.
        /// </summary>
        public class SclSelfInvocationMatcher : BaseTypeMatcher
        {
            private ISeqMatcher<SclArgumentExprs> ArgumentExprsPropMatcher;

            public SclSelfInvocationMatcher(ISeqMatcher<SclArgumentExprs> ArgumentExprsPropMatcher)
            {
                this.ArgumentExprsPropMatcher = ArgumentExprsPropMatcher;
            }

            /// <summary>
            /// Succeeds only for an SclSelfInvocation whose ArgumentExprs list matches; the list
            /// matcher's failure is returned unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is SclSelfInvocation c)
                {
                    var result = new MatchResult(true);
                    // ArgumentExprs is a list, so it goes through the sequence matcher's Match
                    // with 0.
                    var propMatchResult = ArgumentExprsPropMatcher.Match(0, c.ArgumentExprs);
                    if (!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                    return result;
                }
                else
                    return MatchResult.Fail;
            }

            /// <summary>
            /// Passes through every binding set that the sequence matcher yields for ArgumentExprs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bindings = currBs;
                var c = compound as SclSelfInvocation;
                if (c != null)
                {
                    foreach (var x in ArgumentExprsPropMatcher.MultiMatch(0, c.ArgumentExprs, bindings, ctxt))
                    {
                        bindings = x;
                        yield return bindings;
                    }
                }
                yield break;
            }
            
            /// <summary>
            /// Emits "(SclSelfInvocation _: ((@`_.ArgumentExprs` : ...)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclSelfInvocation _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ArgumentExprs` :");
                ArgumentExprsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an SclTopStatSeq by matching its TopStats list; this is the kind of node that
        /// SclPackagingMatcher reaches through TopStatSeq.
        /// </summary>
        public class SclTopStatSeqMatcher : BaseTypeMatcher
        {
            private ISeqMatcher<SclTopStat> TopStatsPropMatcher;

            public SclTopStatSeqMatcher(ISeqMatcher<SclTopStat> TopStatsPropMatcher)
            {
                this.TopStatsPropMatcher = TopStatsPropMatcher;
            }

            /// <summary>
            /// Fails for any other node type; otherwise the result is whatever the TopStats
            /// sequence match gives, combined onto a success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is SclTopStatSeq c)
                {
                    var result = new MatchResult(true);
                    var propMatchResult = TopStatsPropMatcher.Match(0, c.TopStats);
                    if (!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                    return result;
                }
                else
                    return MatchResult.Fail;
            }

            /// <summary>
            /// Yields each alternative from the sequence matcher for TopStats, extending the
            /// caller's bindings.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bindings = currBs;
                var c = compound as SclTopStatSeq;
                if (c != null)
                {
                    foreach (var x in TopStatsPropMatcher.MultiMatch(0, c.TopStats, bindings, ctxt))
                    {
                        bindings = x;
                        yield return bindings;
                    }
                }
                yield break;
            }
            
            /// <summary>
            /// Emits "(SclTopStatSeq _: ((@`_.TopStats` : ...)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclTopStatSeq _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TopStats` :");
                TopStatsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an SclTraitDef through a required Id and two optional properties,
        /// TypeParamClause and TraitTemplateOpt.
        /// </summary>
        public class SclTraitDefMatcher : BaseTypeMatcher
        {
            private IMatcher IdPropMatcher;
            /// <summary>
            /// Both optional properties follow the present-with-specified or
            /// absent-with-unspecified rule.
            /// </summary>
            private OptionMatcher TypeParamClausePropMatcher;
            private OptionMatcher TraitTemplateOptPropMatcher;

            public SclTraitDefMatcher(IMatcher IdPropMatcher, OptionMatcher TypeParamClausePropMatcher, OptionMatcher TraitTemplateOptPropMatcher)
            {
                this.IdPropMatcher = IdPropMatcher;
                this.TypeParamClausePropMatcher = TypeParamClausePropMatcher;
                this.TraitTemplateOptPropMatcher = TraitTemplateOptPropMatcher;
            }

            /// <summary>
            /// Id, TypeParamClause and TraitTemplateOpt are checked in that order, and the first
            /// failure is returned at once.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is SclTraitDef c)
                {
                    var result = new MatchResult(true);
                    // Id is matched as an atom here, not as a compound.
                    var propMatchResult = IdPropMatcher.MatchAtom(c.Id);
                    if (!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                    // TypeParamClause present and expected: match it as a compound; absent and not
                    // expected: success; any other combination fails.
                    if(c.TypeParamClause.HasValue && TypeParamClausePropMatcher.Specified)
                    {
                        propMatchResult = TypeParamClausePropMatcher.Matcher.MatchCompound(c.TypeParamClause.Value);
                    }
                    else if(!c.TypeParamClause.HasValue && !TypeParamClausePropMatcher.Specified)
                    {
                        propMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        propMatchResult = MatchResult.Fail;
                    }
                    if (!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                    // TraitTemplateOpt follows the same three-way rule; when present its value is
                    // matched as a compound node, which SclTraitTemplateMatcher can handle.
                    if(c.TraitTemplateOpt.HasValue && TraitTemplateOptPropMatcher.Specified)
                    {
                        propMatchResult = TraitTemplateOptPropMatcher.Matcher.MatchCompound(c.TraitTemplateOpt.Value);
                    }
                    else if(!c.TraitTemplateOpt.HasValue && !TraitTemplateOptPropMatcher.Specified)
                    {
                        propMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        propMatchResult = MatchResult.Fail;
                    }
                    if (!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                    return result;
                }
                else
                    return MatchResult.Fail;
            }

            /// <summary>
            /// Three nested levels: Id alternatives, then TypeParamClause, then TraitTemplateOpt,
            /// each yielding complete binding sets.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bindings = currBs;
                var c = compound as SclTraitDef;
                if (c != null)
                {
                    // Id alternatives come from MultiMatchAtom, matching how Match handles Id.
                    foreach (var x in IdPropMatcher.MultiMatchAtom(c.Id, bindings, ctxt))
                    {
                        bindings = x;
                        
                        IEnumerable<IMatchResult> seq;
                        if(c.TypeParamClause.HasValue && TypeParamClausePropMatcher.Specified)
                        {
                            seq = TypeParamClausePropMatcher.Matcher.MultiMatchCompound(c.TypeParamClause.Value, bindings, ctxt);
                        }
                        else if(!c.TypeParamClause.HasValue && !TypeParamClausePropMatcher.Specified)
                        {
                            seq = MatchResult.SingleElementSequence(bindings);
                        }
                        else
                        {
                            // Ends enumeration on a TypeParamClause mismatch; every Id candidate
                            // would reach the same branch.
                            break;
                        }
                        foreach(var seqResult1 in seq)
                        {
                            bindings = seqResult1;
                            
                            IEnumerable<IMatchResult> seq1;
                            if(c.TraitTemplateOpt.HasValue && TraitTemplateOptPropMatcher.Specified)
                            {
                                seq1 = TraitTemplateOptPropMatcher.Matcher.MultiMatchCompound(c.TraitTemplateOpt.Value, bindings, ctxt);
                            }
                            else if(!c.TraitTemplateOpt.HasValue && !TraitTemplateOptPropMatcher.Specified)
                            {
                                seq1 = MatchResult.SingleElementSequence(bindings);
                            }
                            else
                            {
                                // Ends the whole iterator at once; this has the same effect as
                                // break above, because the mismatch does not depend on bindings.
                                yield break;
                            }
                            foreach(var seqResult2 in seq1)
                            {
                                bindings = seqResult2;
                                yield return bindings;
                            }
                        }
                    }
                }
                yield break;
            }
            
            /// <summary>
            /// Emits "(SclTraitDef _: ((@`_.Id` : ...)&amp;(@`_.TypeParamClause` :
            /// ...)&amp;(@`_.TraitTemplateOpt` : ...)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclTraitDef _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Id` :");
                IdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TypeParamClause` :");
                TypeParamClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TraitTemplateOpt` :");
                TraitTemplateOptPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an SclTraitParents node through the sequence matcher for its AnnotTypes list.
        /// </summary>
        public class SclTraitParentsMatcher : BaseTypeMatcher
        {
            private ISeqMatcher<SclAnnotType> AnnotTypesPropMatcher;

            public SclTraitParentsMatcher(ISeqMatcher<SclAnnotType> AnnotTypesPropMatcher)
            {
                this.AnnotTypesPropMatcher = AnnotTypesPropMatcher;
            }

            /// <summary>
            /// Fails for other node types; otherwise returns the AnnotTypes sequence failure, or a
            /// success combined with the sequence result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is SclTraitParents c)
                {
                    var result = new MatchResult(true);
                    var propMatchResult = AnnotTypesPropMatcher.Match(0, c.AnnotTypes);
                    if (!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                    return result;
                }
                else
                    return MatchResult.Fail;
            }

            /// <summary>
            /// Passes through each binding set the AnnotTypes sequence matcher yields.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bindings = currBs;
                var c = compound as SclTraitParents;
                if (c != null)
                {
                    foreach (var x in AnnotTypesPropMatcher.MultiMatch(0, c.AnnotTypes, bindings, ctxt))
                    {
                        bindings = x;
                        yield return bindings;
                    }
                }
                yield break;
            }
            
            /// <summary>
            /// Emits "(SclTraitParents _: ((@`_.AnnotTypes` : ...)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclTraitParents _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AnnotTypes` :");
                AnnotTypesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class SclTraitTemplateMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// EarlyDefs and TemplateBody are optional, while TraitParents is required, which
            /// mirrors the order in which they are checked.
            /// </summary>
            private OptionMatcher EarlyDefsPropMatcher;
            private IMatcher TraitParentsPropMatcher;
            private OptionMatcher TemplateBodyPropMatcher;

            public SclTraitTemplateMatcher(OptionMatcher EarlyDefsPropMatcher, IMatcher TraitParentsPropMatcher, OptionMatcher TemplateBodyPropMatcher)
            {
                this.EarlyDefsPropMatcher = EarlyDefsPropMatcher;
                this.TraitParentsPropMatcher = TraitParentsPropMatcher;
                this.TemplateBodyPropMatcher = TemplateBodyPropMatcher;
            }

            /// <summary>
            /// The first property is optional, so no property result exists yet; propMatchResult is
            /// declared without a value and set by the presence rule.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is SclTraitTemplate c)
                {
                    var result = new MatchResult(true);
                    IMatchResult propMatchResult;
                    // EarlyDefs present and expected: match it as a compound; both absent:
                    // success; mismatch: Fail, returned below.
                    if(c.EarlyDefs.HasValue && EarlyDefsPropMatcher.Specified)
                    {
                        propMatchResult = EarlyDefsPropMatcher.Matcher.MatchCompound(c.EarlyDefs.Value);
                    }
                    else if(!c.EarlyDefs.HasValue && !EarlyDefsPropMatcher.Specified)
                    {
                        propMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        propMatchResult = MatchResult.Fail;
                    }
                    if (!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                    // TraitParents is required and matched as a compound, between the two optional
                    // properties.
                    propMatchResult = TraitParentsPropMatcher.MatchCompound(c.TraitParents);
                    if (!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                    if(c.TemplateBody.HasValue && TemplateBodyPropMatcher.Specified)
                    {
                        propMatchResult = TemplateBodyPropMatcher.Matcher.MatchCompound(c.TemplateBody.Value);
                    }
                    else if(!c.TemplateBody.HasValue && !TemplateBodyPropMatcher.Specified)
                    {
                        propMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        propMatchResult = MatchResult.Fail;
                    }
                    if (!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                    return result;
                }
                else
                    return MatchResult.Fail;
            }

            /// <summary>
            /// Enumerates EarlyDefs, then TraitParents, then TemplateBody. Unlike the other
            /// matchers, the optional property is resolved first, so a mismatch there ends
            /// enumeration before any loop starts.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bindings = currBs;
                var c = compound as SclTraitTemplate;
                if (c != null)
                {
                    IEnumerable<IMatchResult> seq;
                    // The presence check uses the caller's bindings directly, since no property
                    // has been matched yet.
                    if(c.EarlyDefs.HasValue && EarlyDefsPropMatcher.Specified)
                    {
                        seq = EarlyDefsPropMatcher.Matcher.MultiMatchCompound(c.EarlyDefs.Value, bindings, ctxt);
                    }
                    else if(!c.EarlyDefs.HasValue && !EarlyDefsPropMatcher.Specified)
                    {
                        seq = MatchResult.SingleElementSequence(bindings);
                    }
                    else
                    {
                        // An EarlyDefs mismatch means this node can never match, so nothing is
                        // yielded.
                        yield break;
                    }
                    foreach(var seqResult1 in seq)
                    {
                        bindings = seqResult1;
                        
                        // For each EarlyDefs alternative, every TraitParents alternative is tried
                        // with the bindings built so far.
                        foreach (var x in TraitParentsPropMatcher.MultiMatchCompound(c.TraitParents, bindings, ctxt))
                        {
                            bindings = x;
                            
                            IEnumerable<IMatchResult> seq1;
                            if(c.TemplateBody.HasValue && TemplateBodyPropMatcher.Specified)
                            {
                                seq1 = TemplateBodyPropMatcher.Matcher.MultiMatchCompound(c.TemplateBody.Value, bindings, ctxt);
                            }
                            else if(!c.TemplateBody.HasValue && !TemplateBodyPropMatcher.Specified)
                            {
                                seq1 = MatchResult.SingleElementSequence(bindings);
                            }
                            else
                            {
                                // A TemplateBody mismatch ends the whole enumeration, because it
                                // would repeat for every other EarlyDefs or TraitParents
                                // candidate.
                                yield break;
                            }
                            foreach(var seqResult2 in seq1)
                            {
                                bindings = seqResult2;
                                yield return bindings;
                            }
                        }
                    }
                }
                yield break;
            }
        }

    }
}
