/*
 * Type-specific AST matchers for a group of SQL node kinds, nested in MatcherProcessor. Each
 * matcher checks whether a compound node is its own node type. Where the node has properties, the
 * matcher passes the match result through the property matchers in declared order, so each later
 * property sees the bindings made by the earlier ones. Match gives one success or failure,
 * MultiMatchCompound lazily yields every way the node can match from a starting result, and
 * GenerateMatchinePattern writes the same matcher as pattern text. An optional property matches
 * only when its presence on the node agrees with whether its property matcher was specified.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    using System.Linq;
    using System.Diagnostics.CodeAnalysis;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class TdXmlValidateMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Enumerates every match of a TdXmlValidate node from the incoming result currBs. Each
            /// property matcher is called once for each result of the previous one, so the output
            /// is every combination of property matches, in order. Nothing is built eagerly: the
            /// results are produced as the caller iterates.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Holds the latest binding state. Each loop overwrites it before the next property
                // is tried, so an inner matcher always starts from the result of the enclosing
                // loop's current item.
                IMatchResult currBsLoc = currBs;
                // Any node of another type yields an empty sequence, not a failure result.
                if (compound is TdXmlValidate @TdXmlValidate)
                {
                    // The keyword is a two-way choice, so the node's alternative must be the same
                    // one the matcher was built for. A mismatch ends the enumeration with no
                    // results.
                    if (@TdXmlValidate.Keyword.Kind == this.KeywordPropMatcher.Kind)
                    {
                        // Only Kind 1 and Kind 2 have a value to match. Any other Kind ends the
                        // sequence before anything is yielded.
                        IEnumerable<IMatchResult> @E36;
                        if (@TdXmlValidate.Keyword.Kind == 1) @E36 = KeywordPropMatcher.Matcher.MultiMatchAtom(@TdXmlValidate.Keyword.Value1, currBsLoc, ctxt);
                        else if (@TdXmlValidate.Keyword.Kind == 2) @E36 = KeywordPropMatcher.Matcher.MultiMatchAtom(@TdXmlValidate.Keyword.Value2, currBsLoc, ctxt);
                        else yield break;
                        // Every result from the keyword match starts its own branch. The following
                        // nested loops backtrack through the remaining properties for each branch.
                        foreach (IMatchResult m44 in @E36)
                        {
                            currBsLoc = m44;
                            // XmlValueExpr is always matched, so an empty result from its matcher
                            // prunes only the current branch.
                            foreach (IMatchResult m45 in this.XmlValueExprPropMatcher.MultiMatchCompound(@TdXmlValidate.XmlValueExpr, currBsLoc, ctxt))
                            {
                                currBsLoc = m45;
                                // XmlValueExpr2 is matched from the state produced for
                                // XmlValueExpr. Bindings made there are therefore visible here.
                                foreach (IMatchResult m46 in this.XmlValueExpr2PropMatcher.MultiMatchCompound(@TdXmlValidate.XmlValueExpr2, currBsLoc, ctxt))
                                {
                                    currBsLoc = m46;
                                    IEnumerable<IMatchResult> @E38;
                                    // Three cases. A present value with a specified matcher is
                                    // matched. An absent value with an unspecified matcher passes
                                    // the current state through once. Any disagreement yields
                                    // nothing. For example, a node with no NamespaceValue against
                                    // a matcher that requires one ends the enumeration. The test
                                    // depends only on the node and the matcher, never on the
                                    // branch, so it fails on the first pass before any result is
                                    // yielded.
                                    if (@TdXmlValidate.NamespaceValue.HasValue && NamespaceValuePropMatcher.Specified) @E38 = NamespaceValuePropMatcher.Matcher.MultiMatchCompound(@TdXmlValidate.NamespaceValue.Value, currBsLoc, ctxt);
                                    else if (!@TdXmlValidate.NamespaceValue.HasValue && !NamespaceValuePropMatcher.Specified) @E38 = MatchResult.SingleElementSequence(currBsLoc);
                                    else yield break;
                                    // With the pass-through case this loop runs exactly once with
                                    // the unchanged state, so an absent optional property neither
                                    // adds nor removes branches.
                                    foreach (IMatchResult m47 in @E38)
                                    {
                                        currBsLoc = m47;
                                        IEnumerable<IMatchResult> @E40;
                                        // Element is an atom, so MultiMatchAtom is used rather
                                        // than MultiMatchCompound. The presence rule is the same
                                        // as for NamespaceValue.
                                        if (@TdXmlValidate.Element.HasValue && ElementPropMatcher.Specified) @E40 = ElementPropMatcher.Matcher.MultiMatchAtom(@TdXmlValidate.Element.Value, currBsLoc, ctxt);
                                        else if (!@TdXmlValidate.Element.HasValue && !ElementPropMatcher.Specified) @E40 = MatchResult.SingleElementSequence(currBsLoc);
                                        else yield break;
                                        foreach (IMatchResult m48 in @E40)
                                        {
                                            currBsLoc = m48;
                                            IEnumerable<IMatchResult> @E42;
                                            // XmlValidName follows the same optional rule, but it
                                            // is matched as a compound.
                                            if (@TdXmlValidate.XmlValidName.HasValue && XmlValidNamePropMatcher.Specified) @E42 = XmlValidNamePropMatcher.Matcher.MultiMatchCompound(@TdXmlValidate.XmlValidName.Value, currBsLoc, ctxt);
                                            else if (!@TdXmlValidate.XmlValidName.HasValue && !XmlValidNamePropMatcher.Specified) @E42 = MatchResult.SingleElementSequence(currBsLoc);
                                            else yield break;
                                            foreach (IMatchResult m49 in @E42)
                                            {
                                                currBsLoc = m49;
                                                // Reached only after all six properties have matched
                                                // in this branch. The final state carries every
                                                // binding collected on the way.
                                                yield return currBsLoc;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    } // end if Kind == Kind(ChoiceMatcher)
                }
            }

            /// <summary>
            /// Writes a parenthesised pattern made of the type name and `_`, followed by one group
            /// per property joined by `&amp;`. The groups follow the same order in which
            /// MultiMatchCompound matches the properties. The result has the shape `(TdXmlValidate
            /// _: ((@`_.Keyword` :P1)&amp;(@`_.XmlValueExpr` :P2)&amp;...))`, where each P is
            /// written by that property's matcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdXmlValidate _");
                
                // Opens the property list that follows the type part. It is closed by the
                // second-to-last Append.
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                        // The property matcher appends its own pattern directly into the shared
                        // builder. Nested patterns therefore appear inline, with no separator
                        // added here.
                        KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                // `&` joins property groups, so all of them must hold together.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.XmlValueExpr` :");
                        XmlValueExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.XmlValueExpr2` :");
                        XmlValueExpr2PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append("&");
                builder.Append("(");
                // NamespaceValue is written like any required property. The unspecified case is
                // left to NamespaceValuePropMatcher's own pattern text.
                builder.Append("@`_.NamespaceValue` :");
                        NamespaceValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Element` :");
                        ElementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.XmlValidName` :");
                        XmlValidNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The first `)` closes the property list opened after the type name, and the next
                // one closes the outer group opened at the start.
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches TdAbortSession nodes by type alone. It has no property matchers, so the
        /// constructor takes no arguments.
        /// </summary>
        public class TdAbortSessionMatcher : BaseTypeMatcher
        {
            
            public TdAbortSessionMatcher()
            {
            }
            
            /// <summary>
            /// Succeeds for any TdAbortSession, whatever it contains. Any other node returns the
            /// shared Fail result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdAbortSession @TdAbortSession)
                {
                    return new MatchResult(true);
                }
                else
                    return MatchResult.Fail;
            }
            
            /// <summary>
            /// Yields the incoming state once for a matching node, without adding bindings, and
            /// yields nothing otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBsLoc = currBs;
                if (compound is TdAbortSession @TdAbortSession)
                {
                    yield return currBsLoc;
                }
            }

            /// <summary>
            /// Writes only the type name and `_`, giving `(TdAbortSession _)`, because no
            /// properties are constrained.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdAbortSession _");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Type-only matcher for TdCheckpointGrant. Match and MultiMatchCompound accept any node of
        /// that type without checking its contents.
        /// </summary>
        public class TdCheckpointGrantMatcher : BaseTypeMatcher
        {
            
            public TdCheckpointGrantMatcher()
            {
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdCheckpointGrant @TdCheckpointGrant)
                {
                    return new MatchResult(true);
                }
                else
                    return MatchResult.Fail;
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBsLoc = currBs;
                if (compound is TdCheckpointGrant @TdCheckpointGrant)
                {
                    // The single yield passes currBs through unchanged, so this matcher never adds
                    // or removes bindings.
                    yield return currBsLoc;
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // Produces `(TdCheckpointGrant _)`.
                builder.Append("(");
                builder.Append("TdCheckpointGrant _");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Type-only matcher for TdConnectThrough, using the same test in all three methods.
        /// </summary>
        public class TdConnectThroughMatcher : BaseTypeMatcher
        {
            
            public TdConnectThroughMatcher()
            {
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdConnectThrough @TdConnectThrough)
                {
                    return new MatchResult(true);
                }
                else
                    return MatchResult.Fail;
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBsLoc = currBs;
                if (compound is TdConnectThrough @TdConnectThrough)
                {
                    // A non-TdConnectThrough node gives an empty sequence, which the caller reads
                    // as no match.
                    yield return currBsLoc;
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdConnectThrough _");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Type-only matcher for TdConstraintAssignment. Any node of that type matches.
        /// </summary>
        public class TdConstraintAssignmentMatcher : BaseTypeMatcher
        {
            
            public TdConstraintAssignmentMatcher()
            {
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdConstraintAssignment @TdConstraintAssignment)
                {
                    return new MatchResult(true);
                }
                else
                    return MatchResult.Fail;
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBsLoc = currBs;
                if (compound is TdConstraintAssignment @TdConstraintAssignment)
                {
                    // Passes the caller's state through once, with no property bindings.
                    yield return currBsLoc;
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdConstraintAssignment _");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Type-only matcher for TdConstraintDefinition.
        /// </summary>
        public class TdConstraintDefinitionMatcher : BaseTypeMatcher
        {
            
            public TdConstraintDefinitionMatcher()
            {
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdConstraintDefinition @TdConstraintDefinition)
                {
                    return new MatchResult(true);
                }
                else
                    return MatchResult.Fail;
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBsLoc = currBs;
                if (compound is TdConstraintDefinition @TdConstraintDefinition)
                {
                    // One result for a matching node and none otherwise. It never branches.
                    yield return currBsLoc;
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdConstraintDefinition _");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Type-only matcher for TdCreateDatabaseGrant.
        /// </summary>
        public class TdCreateDatabaseGrantMatcher : BaseTypeMatcher
        {
            
            public TdCreateDatabaseGrantMatcher()
            {
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdCreateDatabaseGrant @TdCreateDatabaseGrant)
                {
                    return new MatchResult(true);
                }
                else
                    return MatchResult.Fail;
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBsLoc = currBs;
                if (compound is TdCreateDatabaseGrant @TdCreateDatabaseGrant)
                {
                    // The match state is forwarded unchanged.
                    yield return currBsLoc;
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdCreateDatabaseGrant _");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Type-only matcher for TdCreateDatasetSchemaGrant.
        /// </summary>
        public class TdCreateDatasetSchemaGrantMatcher : BaseTypeMatcher
        {
            
            public TdCreateDatasetSchemaGrantMatcher()
            {
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdCreateDatasetSchemaGrant @TdCreateDatasetSchemaGrant)
                {
                    return new MatchResult(true);
                }
                else
                    return MatchResult.Fail;
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBsLoc = currBs;
                if (compound is TdCreateDatasetSchemaGrant @TdCreateDatasetSchemaGrant)
                {
                    // Forwards the state once when the node type matches.
                    yield return currBsLoc;
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdCreateDatasetSchemaGrant _");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches TdCreateGlopGrant nodes and checks the optional Set property against
        /// SetPropMatcher. The presence-agreement rule is the one TdXmlValidateMatcher uses.
        /// </summary>
        public class TdCreateGlopGrantMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Holds whether Set is required and, if it is, which atom matcher to apply to it. Both
            /// Match and MultiMatchCompound read it.
            /// </summary>
            OptionMatcher SetPropMatcher;
            
            /// <summary>
            /// The caller supplies the option matcher for Set. It is stored as given.
            /// </summary>
            public TdCreateGlopGrantMatcher(OptionMatcher SetPropMatcher)
            {
                this.SetPropMatcher = SetPropMatcher;
            }
            
            /// <summary>
            /// Starts from a success and folds in the Set result. A node of another type returns
            /// Fail at once.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdCreateGlopGrant @TdCreateGlopGrant)
                {
                    IMatchResult mRes = new MatchResult(true);
                    // For example, a node that has Set against a specified matcher uses MatchAtom
                    // on the value. No Set and no specified matcher gives a plain success. Set
                    // present with an unspecified matcher, or absent with a specified one, gives
                    // Fail.
                    var @E115 = (@TdCreateGlopGrant.Set.HasValue && SetPropMatcher.Specified) ? SetPropMatcher.Matcher.MatchAtom(@TdCreateGlopGrant.Set.Value) : (!@TdCreateGlopGrant.Set.HasValue && !SetPropMatcher.Specified) ? new MatchResult(true) : MatchResult.Fail;
                    // A failed property result is returned as it is, so the caller receives that
                    // failure rather than a combined one.
                    if (!@E115.Success) return @E115;
                    // Combining merges whatever the Set match produced into the overall result,
                    // which is then returned as the node's match.
                    mRes = mRes.Combine(@E115);
                    return mRes;
                }
                else
                    return MatchResult.Fail;
            }
            
            /// <summary>
            /// The lazy counterpart of Match. It yields one result for each way Set can match from
            /// currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBsLoc = currBs;
                if (compound is TdCreateGlopGrant @TdCreateGlopGrant)
                {
                    IEnumerable<IMatchResult> @E116;
                    // Set is an atom, so MultiMatchAtom is used. A presence disagreement yields
                    // nothing.
                    if (@TdCreateGlopGrant.Set.HasValue && SetPropMatcher.Specified) @E116 = SetPropMatcher.Matcher.MultiMatchAtom(@TdCreateGlopGrant.Set.Value, currBsLoc, ctxt);
                    else if (!@TdCreateGlopGrant.Set.HasValue && !SetPropMatcher.Specified) @E116 = MatchResult.SingleElementSequence(currBsLoc);
                    else yield break;
                    // In the absent-and-unspecified case this runs once with currBs, so the node
                    // matches without new bindings.
                    foreach (IMatchResult m179 in @E116)
                    {
                        currBsLoc = m179;
                        yield return currBsLoc;
                    }
                }
            }

            /// <summary>
            /// Produces `(TdCreateGlopGrant _: ((@`_.Set` :P)))`, where P is written by
            /// SetPropMatcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdCreateGlopGrant _");
                
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Set` :");
                        SetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Type-only matcher for TdCreateMacroGrant.
        /// </summary>
        public class TdCreateMacroGrantMatcher : BaseTypeMatcher
        {
            
            public TdCreateMacroGrantMatcher()
            {
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdCreateMacroGrant @TdCreateMacroGrant)
                {
                    return new MatchResult(true);
                }
                else
                    return MatchResult.Fail;
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBsLoc = currBs;
                if (compound is TdCreateMacroGrant @TdCreateMacroGrant)
                {
                    // Passes the state through once.
                    yield return currBsLoc;
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdCreateMacroGrant _");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Type-only matcher for TdCreateMapGrant.
        /// </summary>
        public class TdCreateMapGrantMatcher : BaseTypeMatcher
        {
            
            public TdCreateMapGrantMatcher()
            {
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdCreateMapGrant @TdCreateMapGrant)
                {
                    return new MatchResult(true);
                }
                else
                    return MatchResult.Fail;
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBsLoc = currBs;
                if (compound is TdCreateMapGrant @TdCreateMapGrant)
                {
                    yield return currBsLoc;
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdCreateMapGrant _");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Type-only matcher for TdCreateOwnerProcedureGrant.
        /// </summary>
        public class TdCreateOwnerProcedureGrantMatcher : BaseTypeMatcher
        {
            
            public TdCreateOwnerProcedureGrantMatcher()
            {
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdCreateOwnerProcedureGrant @TdCreateOwnerProcedureGrant)
                {
                    return new MatchResult(true);
                }
                else
                    return MatchResult.Fail;
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBsLoc = currBs;
                if (compound is TdCreateOwnerProcedureGrant @TdCreateOwnerProcedureGrant)
                {
                    yield return currBsLoc;
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdCreateOwnerProcedureGrant _");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Type-only matcher for TdCreateServerGrant.
        /// </summary>
        public class TdCreateServerGrantMatcher : BaseTypeMatcher
        {
            
            public TdCreateServerGrantMatcher()
            {
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdCreateServerGrant @TdCreateServerGrant)
                {
                    return new MatchResult(true);
                }
                else
                    return MatchResult.Fail;
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBsLoc = currBs;
                if (compound is TdCreateServerGrant @TdCreateServerGrant)
                {
                    yield return currBsLoc;
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdCreateServerGrant _");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Type-only matcher for TdCreateZoneGrant.
        /// </summary>
        public class TdCreateZoneGrantMatcher : BaseTypeMatcher
        {
            
            public TdCreateZoneGrantMatcher()
            {
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdCreateZoneGrant @TdCreateZoneGrant)
                {
                    return new MatchResult(true);
                }
                else
                    return MatchResult.Fail;
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBsLoc = currBs;
                if (compound is TdCreateZoneGrant @TdCreateZoneGrant)
                {
                    yield return currBsLoc;
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdCreateZoneGrant _");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Type-only matcher for TdDatabaseGrant.
        /// </summary>
        public class TdDatabaseGrantMatcher : BaseTypeMatcher
        {
            
            public TdDatabaseGrantMatcher()
            {
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdDatabaseGrant @TdDatabaseGrant)
                {
                    return new MatchResult(true);
                }
                else
                    return MatchResult.Fail;
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBsLoc = currBs;
                if (compound is TdDatabaseGrant @TdDatabaseGrant)
                {
                    yield return currBsLoc;
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdDatabaseGrant _");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Type-only matcher for TdDropDatabaseGrant.
        /// </summary>
        public class TdDropDatabaseGrantMatcher : BaseTypeMatcher
        {
            
            public TdDropDatabaseGrantMatcher()
            {
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdDropDatabaseGrant @TdDropDatabaseGrant)
                {
                    return new MatchResult(true);
                }
                else
                    return MatchResult.Fail;
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBsLoc = currBs;
                if (compound is TdDropDatabaseGrant @TdDropDatabaseGrant)
                {
                    yield return currBsLoc;
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdDropDatabaseGrant _");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Type-only matcher for TdDropDatasetSchemaGrant.
        /// </summary>
        public class TdDropDatasetSchemaGrantMatcher : BaseTypeMatcher
        {
            
            public TdDropDatasetSchemaGrantMatcher()
            {
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdDropDatasetSchemaGrant @TdDropDatasetSchemaGrant)
                {
                    return new MatchResult(true);
                }
                else
                    return MatchResult.Fail;
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBsLoc = currBs;
                if (compound is TdDropDatasetSchemaGrant @TdDropDatasetSchemaGrant)
                {
                    yield return currBsLoc;
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdDropDatasetSchemaGrant _");
                builder.Append(")");
            }
        }
        
        public partial class TdDropGlopGrantMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Option matcher for the Set property of TdDropGlopGrant. It is set only by the
            /// constructor.
            /// </summary>
            OptionMatcher SetPropMatcher;
            
            /// <summary>
            /// Stores the given option matcher, as TdCreateGlopGrantMatcher does.
            /// </summary>
            public TdDropGlopGrantMatcher(OptionMatcher SetPropMatcher)
            {
                this.SetPropMatcher = SetPropMatcher;
            }
        }
    } // end class
} // end namespace Miberia.T12Data.Sql.Ast.AMG
