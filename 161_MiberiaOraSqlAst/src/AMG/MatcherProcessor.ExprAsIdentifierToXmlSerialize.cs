/*
 * Matchers that test nodes of the Oracle SQL tree (expression-with-alias,
 * returning-sequence-by-ref, XML element, XML namespaces, XML passing and XML
 * processing-instruction nodes) against a pattern made of one sub-matcher per node property. Each
 * matcher is built with its sub-matchers and offers three entry points: Match gives one combined
 * result, MultiMatchCompound lazily yields every way the properties can match in turn, and
 * GenerateMatchinePattern writes the pattern back out as text. Required properties use a plain
 * IMatcher or a sequence matcher, while optional properties use an OptionMatcher whose Specified
 * flag must agree with whether the node's value is present. In both matching methods the
 * properties are tried in declaration order, and the first failure ends the attempt.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using System.Linq;
using System.Text;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        /// <summary>
        /// Matches an OraExprAsIdentifier by its required Expression compound and its optional Aas
        /// compound.
        /// </summary>
        public class OraExprAsIdentifierMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the required Expression property, which is always tried first.
            /// </summary>
            IMatcher ExpressionPropMatcher;
            /// <summary>
            /// Option wrapper for Aas; when Specified is set its Matcher is applied to the node's
            /// Aas value, otherwise it demands that Aas is absent.
            /// </summary>
            OptionMatcher AasPropMatcher;
            public OraExprAsIdentifierMatcher(IMatcher ExpressionPropMatcher, OptionMatcher AasPropMatcher)
            {
                this.ExpressionPropMatcher = ExpressionPropMatcher;
                this.AasPropMatcher = AasPropMatcher;
            }
            /// <summary>
            /// Returns MatchResult.Fail for any compound that is not an OraExprAsIdentifier;
            /// otherwise it folds each property's result into a running result, starting from a
            /// successful one.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraExprAsIdentifier)
                {
                    OraExprAsIdentifier thisNode = (OraExprAsIdentifier)compound;
                    
                    IMatchResult result = new MatchResult(true);
                    IMatchResult sr;
                    
                    sr = ExpressionPropMatcher.MatchCompound(thisNode.Expression);
                    if (!sr.Success)
                    {
                        // The failing sub-result is returned as it is, so the caller sees the
                        // failure from the first property that did not match and Aas is never
                        // tried.
                        return sr;
                    }
                    
                    result = result.Combine(sr);
                     // Both present: the pattern's own matcher decides the outcome for the Aas
                     // value.
                     if(thisNode.Aas.HasValue && AasPropMatcher.Specified)
                     {
                         sr = AasPropMatcher.Matcher.MatchCompound(thisNode.Aas.Value);
                     }
                     else if(!thisNode.Aas.HasValue ==  !AasPropMatcher.Specified )
                     {
                         sr = new MatchResult(true);
                     }
                     else
                     {
                         // Exactly one side is present (an Aas value with no pattern, or a pattern
                         // with no value), so the node cannot match.
                         sr = MatchResult.Fail;
                     }
                 if (!sr.Success)
                 {
                     return sr;
                 }
                 result = result.Combine(sr);
                    return result;
                }
                
                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Backtracking form: for each way Expression can match, it tries Aas from that state
            /// and yields every combined state; an empty sequence means no match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // current carries the binding state from one property to the next; each yielded
                // result becomes the starting state for the property after it.
                IMatchResult current = currBs;
                
                if (compound is OraExprAsIdentifier)
                {
                    OraExprAsIdentifier thisNode = (OraExprAsIdentifier)compound;
                    
                    // Results are produced lazily, so each Expression alternative is only computed
                    // when the caller asks for the next result.
                    foreach (IMatchResult mr in ExpressionPropMatcher.MultiMatchCompound(thisNode.Expression, current, ctxt))
                    {
                        current = mr;
                        
                        IEnumerable<IMatchResult> next_mr;
                        if (thisNode.Aas.HasValue && AasPropMatcher.Specified)
                        {
                            next_mr = AasPropMatcher.Matcher.MultiMatchCompound(thisNode.Aas.Value, current, ctxt);
                        }
                        else if (!thisNode.Aas.HasValue && !AasPropMatcher.Specified)
                        {
                            // When both sides are absent, the state from Expression passes through
                            // unchanged as the one result for Aas.
                            next_mr = MatchResult.SingleElementSequence(current);
                        }
                        else
                        {
                            // An option mismatch does not depend on which Expression alternative
                            // was chosen, so leaving the loop ends the whole enumeration with no
                            // results.
                            break;
                        }
                            
                        foreach (IMatchResult m in next_mr)
                        {
                            current = m;
                            yield return current;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes the pattern as text; with sub-patterns E and A it produces
            /// "(OraExprAsIdentifier _: ((@`_.Expression` :E)&amp;(@`_.Aas` :A)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraExprAsIdentifier _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expression` :");
                // The sub-matcher appends its own pattern in place, so the surrounding parentheses
                // and the "&" separator must be written in exactly this order.
                ExpressionPropMatcher.GenerateMatchinePattern(builder);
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
        /// <summary>
        /// Matches an OraReturningSequenceByRef whose three properties, Returning, Lpar and Rpar,
        /// are all optional atoms.
        /// </summary>
        public class OraReturningSequenceByRefMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Each of these three option wrappers must agree with the node on whether its value is
            /// present; when both are present the wrapped Matcher tests the atom.
            /// </summary>
            OptionMatcher ReturningPropMatcher;
            OptionMatcher LparPropMatcher;
            OptionMatcher RparPropMatcher;
            public OraReturningSequenceByRefMatcher(OptionMatcher ReturningPropMatcher, OptionMatcher LparPropMatcher, OptionMatcher RparPropMatcher)
            {
                this.ReturningPropMatcher = ReturningPropMatcher;
                this.LparPropMatcher = LparPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }
            /// <summary>
            /// Checks Returning, Lpar and Rpar in that order with the same presence rule; for
            /// example, a node with Returning present but a pattern whose Returning is not
            /// Specified fails at once, before Lpar is looked at.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraReturningSequenceByRef)
                {
                    OraReturningSequenceByRef thisNode = (OraReturningSequenceByRef)compound;
                    
                    IMatchResult result = new MatchResult(true);
                    IMatchResult sr;
                    
                     if(thisNode.Returning.HasValue && ReturningPropMatcher.Specified)
                     {
                         // These properties are atoms, not sub-trees, so MatchAtom is used instead
                         // of MatchCompound.
                         sr = ReturningPropMatcher.Matcher.MatchAtom(thisNode.Returning.Value);
                     }
                     else if(!thisNode.Returning.HasValue ==  !ReturningPropMatcher.Specified )
                     {
                         sr = new MatchResult(true);
                     }
                     else
                     {
                         sr = MatchResult.Fail;
                     }
                 if (!sr.Success)
                 {
                     return sr;
                 }
                 result = result.Combine(sr);
                     // Lpar follows the same rule, starting from the running result that already
                     // includes Returning.
                     if(thisNode.Lpar.HasValue && LparPropMatcher.Specified)
                     {
                         sr = LparPropMatcher.Matcher.MatchAtom(thisNode.Lpar.Value);
                     }
                     else if(!thisNode.Lpar.HasValue ==  !LparPropMatcher.Specified )
                     {
                         sr = new MatchResult(true);
                     }
                     else
                     {
                         sr = MatchResult.Fail;
                     }
                 if (!sr.Success)
                 {
                     return sr;
                 }
                 result = result.Combine(sr);
                     // Rpar is the last property; if it passes, the result holding all three is
                     // returned.
                     if(thisNode.Rpar.HasValue && RparPropMatcher.Specified)
                     {
                         sr = RparPropMatcher.Matcher.MatchAtom(thisNode.Rpar.Value);
                     }
                     else if(!thisNode.Rpar.HasValue ==  !RparPropMatcher.Specified )
                     {
                         sr = new MatchResult(true);
                     }
                     else
                     {
                         sr = MatchResult.Fail;
                     }
                 if (!sr.Success)
                 {
                     return sr;
                 }
                 result = result.Combine(sr);
                    return result;
                }
                
                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Nests one loop per property: each Returning alternative leads to every Lpar
            /// alternative, which leads to every Rpar alternative, and each full combination is
            /// yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult current = currBs;
                
                if (compound is OraReturningSequenceByRef)
                {
                    OraReturningSequenceByRef thisNode = (OraReturningSequenceByRef)compound;
                    
                    IEnumerable<IMatchResult> mr_per_returning;
                    // Presence for Returning is checked before any loop starts, so a mismatch here
                    // produces an empty sequence at once.
                    if (thisNode.Returning.HasValue && ReturningPropMatcher.Specified)
                    {
                        mr_per_returning = ReturningPropMatcher.Matcher.MultiMatchAtom(thisNode.Returning.Value, current, ctxt);
                    }
                    else if (!thisNode.Returning.HasValue && !ReturningPropMatcher.Specified)
                    {
                        // Both absent: the incoming state is passed on as the single Returning
                        // result.
                        mr_per_returning = MatchResult.SingleElementSequence(current);
                    }
                    else
                    {
                        yield break;
                    }
                        
                    foreach (IMatchResult returning in mr_per_returning)
                    {
                        current = returning;
                        
                        IEnumerable<IMatchResult> mr_per_lpar;
                        if (thisNode.Lpar.HasValue && LparPropMatcher.Specified)
                        {
                            mr_per_lpar = LparPropMatcher.Matcher.MultiMatchAtom(thisNode.Lpar.Value, current, ctxt);
                        }
                        else if (!thisNode.Lpar.HasValue && !LparPropMatcher.Specified)
                        {
                            mr_per_lpar = MatchResult.SingleElementSequence(current);
                        }
                        else
                        {
                            // Leaving the Returning loop on an Lpar mismatch ends the method,
                            // since the outcome is the same for every Returning alternative.
                            break;
                        }
                            
                        foreach (IMatchResult lpar in mr_per_lpar)
                        {
                            current = lpar;
                            
                            IEnumerable<IMatchResult> mr_per_rpar;
                            if (thisNode.Rpar.HasValue && RparPropMatcher.Specified)
                            {
                                // Every Rpar alternative starts from the state left by the current
                                // Lpar alternative, so bindings from earlier properties carry
                                // forward.
                                mr_per_rpar = RparPropMatcher.Matcher.MultiMatchAtom(thisNode.Rpar.Value, current, ctxt);
                            }
                            else if (!thisNode.Rpar.HasValue && !RparPropMatcher.Specified)
                            {
                                mr_per_rpar = MatchResult.SingleElementSequence(current);
                            }
                            else
                            {
                                // An Rpar presence mismatch ends the whole enumeration, not just
                                // this Lpar branch.
                                yield break;
                            }
                                
                            foreach (IMatchResult rpar in mr_per_rpar)
                            {
                                current = rpar;
                                // Each combination is yielded as soon as it is found; a caller
                                // that stops early leaves the remaining alternatives unexplored.
                                yield return current;
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes "(OraReturningSequenceByRef _: ((@`_.Returning` :R)&amp;(@`_.Lpar`
            /// :L)&amp;(@`_.Rpar` :P)))", where R, L and P are the option wrappers' own patterns.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraReturningSequenceByRef _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Returning` :");
                ReturningPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
       }
        /// <summary>
        /// Matches an OraXmlElement by its NameForm atom, its ElementName compound, an optional
        /// Comma atom and a sequence of SqlExpr contents.
        /// </summary>
        public class OraXmlElementMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// NameForm is an atom and is matched with MatchAtom; ElementName is a compound and
            /// uses MatchCompound.
            /// </summary>
            IMatcher NameFormPropMatcher;
            IMatcher ElementNamePropMatcher;
            OptionMatcher CommaPropMatcher;
            /// <summary>
            /// Sequence matcher over the element's SqlExpr contents, given 0 as its starting
            /// argument in both matching paths.
            /// </summary>
            ISeqMatcher<SqlExpr> ContentsPropMatcher;
            public OraXmlElementMatcher(IMatcher NameFormPropMatcher, IMatcher ElementNamePropMatcher, OptionMatcher CommaPropMatcher, ISeqMatcher<SqlExpr> ContentsPropMatcher)
            {
                this.NameFormPropMatcher = NameFormPropMatcher;
                this.ElementNamePropMatcher = ElementNamePropMatcher;
                this.CommaPropMatcher = CommaPropMatcher;
                this.ContentsPropMatcher = ContentsPropMatcher;
            }
            /// <summary>
            /// Tries NameForm, then ElementName, then Comma, then Contents; the first failure is
            /// returned at once, so later properties are only tested when every earlier one passed.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraXmlElement)
                {
                    OraXmlElement thisNode = (OraXmlElement)compound;
                    
                    IMatchResult result = new MatchResult(true);
                    IMatchResult sr;
                    
                    sr = NameFormPropMatcher.MatchAtom(thisNode.NameForm);
                    if (!sr.Success)
                    {
                        return sr;
                    }
                    
                    result = result.Combine(sr);
                    sr = ElementNamePropMatcher.MatchCompound(thisNode.ElementName);
                    if (!sr.Success)
                    {
                        return sr;
                    }
                    
                    result = result.Combine(sr);
                     if(thisNode.Comma.HasValue && CommaPropMatcher.Specified)
                     {
                         sr = CommaPropMatcher.Matcher.MatchAtom(thisNode.Comma.Value);
                     }
                     else if(!thisNode.Comma.HasValue ==  !CommaPropMatcher.Specified )
                     {
                         sr = new MatchResult(true);
                     }
                     else
                     {
                         sr = MatchResult.Fail;
                     }
                 if (!sr.Success)
                 {
                     return sr;
                 }
                 result = result.Combine(sr);
                    
                    // Contents is checked last, so a node whose comma presence does not fit the
                    // pattern fails without its contents ever being examined.
                    sr = ContentsPropMatcher.Match(0, thisNode.Contents);
                    if (!sr.Success)
                    {
                        return sr;
                    }
                    
                    result = result.Combine(sr);
                    return result;
                }
                
                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Four nested levels: NameForm alternatives, then ElementName, then Comma, then
            /// Contents, with each level starting from the state chosen at the level above.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult current = currBs;
                
                if (compound is OraXmlElement)
                {
                    OraXmlElement thisNode = (OraXmlElement)compound;
                    
                    foreach (IMatchResult mr in NameFormPropMatcher.MultiMatchAtom(thisNode.NameForm, current, ctxt))
                    {
                        current = mr;
                        // ElementName is matched again for each NameForm alternative, because each
                        // alternative can leave a different binding state in current.
                        foreach (IMatchResult mr2 in ElementNamePropMatcher.MultiMatchCompound(thisNode.ElementName, current, ctxt))
                        {
                            current = mr2;
                            
                            IEnumerable<IMatchResult> mr_per_comma;
                            if (thisNode.Comma.HasValue && CommaPropMatcher.Specified)
                            {
                                mr_per_comma = CommaPropMatcher.Matcher.MultiMatchAtom(thisNode.Comma.Value, current, ctxt);
                            }
                            else if (!thisNode.Comma.HasValue && !CommaPropMatcher.Specified)
                            {
                                mr_per_comma = MatchResult.SingleElementSequence(current);
                            }
                            else
                            {
                                // A Comma presence mismatch ends the whole enumeration, even from
                                // inside the outer loops.
                                yield break;
                            }
                                
                            foreach (IMatchResult comma in mr_per_comma)
                            {
                                current = comma;
                                
                                // The contents sequence matcher can itself yield several results,
                                // for instance one per way of splitting the list, and each is
                                // passed up to the caller.
                                foreach (IMatchResult contents in ContentsPropMatcher.MultiMatch(0, thisNode.Contents, current, ctxt))
                                {
                                    current = contents;
                                    yield return current;
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes the four property patterns joined by "&amp;" inside "(OraXmlElement _:
            /// (...))", in the same order used for matching.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraXmlElement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NameForm` :");
                NameFormPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ElementName` :");
                ElementNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Comma` :");
                CommaPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Contents` :");
                ContentsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
       }
        /// <summary>
        /// Matches an OraXMLNamespacesClause by its single NamespacesSequence property.
        /// </summary>
        public class OraXMLNamespacesClauseMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher over the clause's SqlXmlNamespacesValue items.
            /// </summary>
            ISeqMatcher<SqlXmlNamespacesValue> NamespacesSequencePropMatcher;
            public OraXMLNamespacesClauseMatcher(ISeqMatcher<SqlXmlNamespacesValue> NamespacesSequencePropMatcher)
            {
                this.NamespacesSequencePropMatcher = NamespacesSequencePropMatcher;
            }
            /// <summary>
            /// With only one property, the result is the sequence match folded into an initial
            /// success, or that match's failure returned as it is.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraXMLNamespacesClause)
                {
                    OraXMLNamespacesClause thisNode = (OraXMLNamespacesClause)compound;
                    
                    IMatchResult result = new MatchResult(true);
                    IMatchResult sr;
                    
                    sr = NamespacesSequencePropMatcher.Match(0, thisNode.NamespacesSequence);
                    if (!sr.Success)
                    {
                        return sr;
                    }
                    
                    result = result.Combine(sr);
                    return result;
                }
                
                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Yields each result of the sequence matcher in turn; if that matcher yields nothing,
            /// neither does this method.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult current = currBs;
                
                if (compound is OraXMLNamespacesClause)
                {
                    OraXMLNamespacesClause thisNode = (OraXMLNamespacesClause)compound;
                    
                    foreach (IMatchResult mr in NamespacesSequencePropMatcher.MultiMatch(0, thisNode.NamespacesSequence, current, ctxt))
                    {
                        current = mr;
                        yield return current;
                    }
                }
            }
            
            /// <summary>
            /// Produces "(OraXMLNamespacesClause _: ((@`_.NamespacesSequence` :S)))", where S is
            /// the sequence matcher's own pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraXMLNamespacesClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NamespacesSequence` :");
                NamespacesSequencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
       }
        /// <summary>
        /// Matches an OraXMLPassingClause with optional By and Value atoms followed by a sequence
        /// of OraExprAsIdentifier items.
        /// </summary>
        public class OraXMLPassingClauseMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Option wrappers for the By and Value atoms; each must agree with the node on whether
            /// the value is present.
            /// </summary>
            OptionMatcher ByPropMatcher;
            OptionMatcher ValuePropMatcher;
            /// <summary>
            /// Sequence matcher over the passing expressions; its items are the nodes that
            /// OraExprAsIdentifierMatcher handles when it is used as their item matcher.
            /// </summary>
            ISeqMatcher<OraExprAsIdentifier> ExpressionsSequencePropMatcher;
            public OraXMLPassingClauseMatcher(OptionMatcher ByPropMatcher, OptionMatcher ValuePropMatcher, ISeqMatcher<OraExprAsIdentifier> ExpressionsSequencePropMatcher)
            {
                this.ByPropMatcher = ByPropMatcher;
                this.ValuePropMatcher = ValuePropMatcher;
                this.ExpressionsSequencePropMatcher = ExpressionsSequencePropMatcher;
            }
            /// <summary>
            /// Tests By, then Value, then the expression sequence, each folded into the running
            /// result; the first failure is returned unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraXMLPassingClause)
                {
                    OraXMLPassingClause thisNode = (OraXMLPassingClause)compound;
                    
                    IMatchResult result = new MatchResult(true);
                    IMatchResult sr;
                    
                     if(thisNode.By.HasValue && ByPropMatcher.Specified)
                     {
                         sr = ByPropMatcher.Matcher.MatchAtom(thisNode.By.Value);
                     }
                     else if(!thisNode.By.HasValue ==  !ByPropMatcher.Specified )
                     {
                         sr = new MatchResult(true);
                     }
                     else
                     {
                         sr = MatchResult.Fail;
                     }
                 if (!sr.Success)
                 {
                     return sr;
                 }
                 result = result.Combine(sr);
                     if(thisNode.Value.HasValue && ValuePropMatcher.Specified)
                     {
                         sr = ValuePropMatcher.Matcher.MatchAtom(thisNode.Value.Value);
                     }
                     else if(!thisNode.Value.HasValue ==  !ValuePropMatcher.Specified )
                     {
                         sr = new MatchResult(true);
                     }
                     else
                     {
                         sr = MatchResult.Fail;
                     }
                 if (!sr.Success)
                 {
                     return sr;
                 }
                 result = result.Combine(sr);
                    
                    // The expression sequence is only examined after both option checks have
                    // passed.
                    sr = ExpressionsSequencePropMatcher.Match(0, thisNode.ExpressionsSequence);
                    if (!sr.Success)
                    {
                        return sr;
                    }
                    
                    result = result.Combine(sr);
                    return result;
                }
                
                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Nests By, Value and the expression sequence; a node with By present against a
            /// pattern without By yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult current = currBs;
                
                if (compound is OraXMLPassingClause)
                {
                    OraXMLPassingClause thisNode = (OraXMLPassingClause)compound;
                    
                    IEnumerable<IMatchResult> mr_per_by;
                    if (thisNode.By.HasValue && ByPropMatcher.Specified)
                    {
                        mr_per_by = ByPropMatcher.Matcher.MultiMatchAtom(thisNode.By.Value, current, ctxt);
                    }
                    else if (!thisNode.By.HasValue && !ByPropMatcher.Specified)
                    {
                        mr_per_by = MatchResult.SingleElementSequence(current);
                    }
                    else
                    {
                        // A By mismatch stops before any loop starts, so no alternative is
                        // produced.
                        yield break;
                    }
                        
                    foreach (IMatchResult by in mr_per_by)
                    {
                        current = by;
                        
                        IEnumerable<IMatchResult> mr_per_value;
                        if (thisNode.Value.HasValue && ValuePropMatcher.Specified)
                        {
                            mr_per_value = ValuePropMatcher.Matcher.MultiMatchAtom(thisNode.Value.Value, current, ctxt);
                        }
                        else if (!thisNode.Value.HasValue && !ValuePropMatcher.Specified)
                        {
                            mr_per_value = MatchResult.SingleElementSequence(current);
                        }
                        else
                        {
                            // A Value mismatch leaves the By loop and so ends the method; no later
                            // By alternative can change it.
                            break;
                        }
                            
                        foreach (IMatchResult value in mr_per_value)
                        {
                            current = value;
                            
                            // Each Value alternative feeds its state into the sequence matcher,
                            // whose results are yielded one by one.
                            foreach (IMatchResult mr in ExpressionsSequencePropMatcher.MultiMatch(0, thisNode.ExpressionsSequence, current, ctxt))
                            {
                                current = mr;
                                yield return current;
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes "(OraXMLPassingClause _: ((@`_.By` :B)&amp;(@`_.Value`
            /// :V)&amp;(@`_.ExpressionsSequence` :S)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraXMLPassingClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.By` :");
                ByPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ExpressionsSequence` :");
                ExpressionsSequencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
       }
        /// <summary>
        /// Matches an OraXmlPi by its required Target compound and optional Comma atom and
        /// ValueExpr compound.
        /// </summary>
        public class OraXmlPiMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            IMatcher TargetPropMatcher;
            OptionMatcher CommaPropMatcher;
            /// <summary>
            /// ValueExpr is an optional compound, so when both sides are present it is matched with
            /// MatchCompound, unlike the Comma atom.
            /// </summary>
            OptionMatcher ValueExprPropMatcher;
            public OraXmlPiMatcher(IMatcher TargetPropMatcher, OptionMatcher CommaPropMatcher, OptionMatcher ValueExprPropMatcher)
            {
                this.TargetPropMatcher = TargetPropMatcher;
                this.CommaPropMatcher = CommaPropMatcher;
                this.ValueExprPropMatcher = ValueExprPropMatcher;
            }
            /// <summary>
            /// Target is tested first and must succeed; then Comma and ValueExpr must each agree
            /// with the pattern on presence and, when both sides are present, match.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraXmlPi)
                {
                    OraXmlPi thisNode = (OraXmlPi)compound;
                    
                    IMatchResult result = new MatchResult(true);
                    IMatchResult sr;
                    
                    sr = TargetPropMatcher.MatchCompound(thisNode.Target);
                    if (!sr.Success)
                    {
                        return sr;
                    }
                    
                    result = result.Combine(sr);
                     if(thisNode.Comma.HasValue && CommaPropMatcher.Specified)
                     {
                         sr = CommaPropMatcher.Matcher.MatchAtom(thisNode.Comma.Value);
                     }
                     else if(!thisNode.Comma.HasValue ==  !CommaPropMatcher.Specified )
                     {
                         sr = new MatchResult(true);
                     }
                     else
                     {
                         sr = MatchResult.Fail;
                     }
                 if (!sr.Success)
                 {
                     return sr;
                 }
                 result = result.Combine(sr);
                     if(thisNode.ValueExpr.HasValue && ValueExprPropMatcher.Specified)
                     {
                         sr = ValueExprPropMatcher.Matcher.MatchCompound(thisNode.ValueExpr.Value);
                     }
                     else if(!thisNode.ValueExpr.HasValue ==  !ValueExprPropMatcher.Specified )
                     {
                         sr = new MatchResult(true);
                     }
                     else
                     {
                         sr = MatchResult.Fail;
                     }
                 if (!sr.Success)
                 {
                     return sr;
                 }
                 result = result.Combine(sr);
                    return result;
                }
                
                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Nests Target, Comma and ValueExpr alternatives, yielding one combined state for each
            /// path that reaches the end.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult current = currBs;
                
                if (compound is OraXmlPi)
                {
                    OraXmlPi thisNode = (OraXmlPi)compound;
                    
                    foreach (IMatchResult mr in TargetPropMatcher.MultiMatchCompound(thisNode.Target, current, ctxt))
                    {
                        current = mr;
                        
                        IEnumerable<IMatchResult> mr_per_comma;
                        if (thisNode.Comma.HasValue && CommaPropMatcher.Specified)
                        {
                            mr_per_comma = CommaPropMatcher.Matcher.MultiMatchAtom(thisNode.Comma.Value, current, ctxt);
                        }
                        else if (!thisNode.Comma.HasValue && !CommaPropMatcher.Specified)
                        {
                            mr_per_comma = MatchResult.SingleElementSequence(current);
                        }
                        else
                        {
                            // A Comma mismatch leaves the Target loop, so the enumeration ends
                            // with no further results.
                            break;
                        }
                            
                        foreach (IMatchResult comma in mr_per_comma)
                        {
                            current = comma;
                            
                            IEnumerable<IMatchResult> mr_per_valueexpr;
                            if (thisNode.ValueExpr.HasValue && ValueExprPropMatcher.Specified)
                            {
                                mr_per_valueexpr = ValueExprPropMatcher.Matcher.MultiMatchCompound(thisNode.ValueExpr.Value, current, ctxt);
                            }
                            else if (!thisNode.ValueExpr.HasValue && !ValueExprPropMatcher.Specified)
                            {
                                mr_per_valueexpr = MatchResult.SingleElementSequence(current);
                            }
                            else
                            {
                                // A ValueExpr mismatch ends the enumeration from inside both
                                // loops.
                                yield break;
                            }
                                
                            foreach (IMatchResult valueexpr in mr_per_valueexpr)
                            {
                                current = valueexpr;
                                yield return current;
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes "(OraXmlPi _: ((@`_.Target` :T)&amp;(@`_.Comma` :C)&amp;(@`_.ValueExpr`
            /// :V)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraXmlPi _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Target` :");
                TargetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Comma` :");
                CommaPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ValueExpr` :");
                ValueExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
       }
        public partial class OraXmlSerializeMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Plain sub-matchers for the DocumentContent and ValueExpr properties of an
            /// XML-serialize node.
            /// </summary>
            IMatcher DocumentContentPropMatcher;
            IMatcher ValueExprPropMatcher;
            /// <summary>
            /// Option wrappers for the AsType and Indent properties, which may be present or absent
            /// on a node.
            /// </summary>
            OptionMatcher AsTypePropMatcher;
            OptionMatcher IndentPropMatcher;
        }
    }
}
