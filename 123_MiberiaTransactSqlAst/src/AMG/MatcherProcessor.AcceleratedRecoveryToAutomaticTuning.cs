/*
 * Matches parsed T-SQL syntax-tree nodes against patterns, one nested matcher class per node type,
 * each checking the node's properties through sub-matchers handed to it at construction. Match
 * gives one yes-or-no result, running the property checks in a fixed order, stopping at the first
 * failing one and combining the rest into a single result. MultiMatchCompound lazily enumerates
 * every way the properties can match, feeding each result from one property's matcher into the
 * next property's matcher as the incoming bindings. GenerateMatchinePattern writes a text form of
 * the pattern by wrapping each sub-matcher's own text. Optional properties go through an
 * OptionMatcher, and matching succeeds only when the node's value and the pattern's Specified flag
 * agree.
 */
using Zenletia.Common.Tools.Matching;
using System.Linq;
using Zenletia.Common.AST;
using System.Text;
using System.Collections.Generic;


namespace Miberia.Transact.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
    
        /// <summary>
        /// Matches a TSqlAcceleratedRecovery node on its required OnOff value and its optional
        /// PersistentVersion value.
        /// </summary>
        public class TSqlAcceleratedRecoveryMatcher : BaseTypeMatcher
        {
                
            /// <summary>
            /// Checks the required OnOff property, which is matched as an atom rather than as a
            /// compound node.
            /// </summary>
            private IMatcher OnOffPropMatcher;
            
            /// <summary>
            /// Wraps the check for the optional PersistentVersion; its Specified flag says whether
            /// the pattern expects the value to be present.
            /// </summary>
            private OptionMatcher PersistentVersionPropMatcher;
            
            public TSqlAcceleratedRecoveryMatcher(IMatcher OnOffPropMatcher, OptionMatcher PersistentVersionPropMatcher)
            {
                this.OnOffPropMatcher = OnOffPropMatcher;
                this.PersistentVersionPropMatcher = PersistentVersionPropMatcher;
            }
                        
            /// <summary>
            /// Returns a failed result for any other node type; otherwise checks OnOff first and
            /// PersistentVersion second, returning the first failing sub-result unchanged so the
            /// caller sees that sub-matcher's own failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // The type test comes before the cast below, so the cast cannot throw for a
                // compound of another type.
                if (!(compound is TSqlAcceleratedRecovery))
                {
                    return MatchResult.Fail;
                }
                
                TSqlAcceleratedRecovery localTSqlAcceleratedRecovery = ((TSqlAcceleratedRecovery)(compound));
                IMatchResult localResult;
                IMatchResult localResult2;
                // Seeds the running result with a success so each passing property result can be
                // folded in with Combine.
                localResult = new MatchResult(true);
                localResult2 = this.OnOffPropMatcher.MatchAtom(localTSqlAcceleratedRecovery.OnOff);
                // Returns early, so PersistentVersion is never looked at once OnOff has failed.
                if (!(localResult2.Success))
                {
                    return localResult2;
                }
                localResult = localResult.Combine(localResult2);
                // Only when the node has a value and the pattern asks for one is the inner matcher
                // run; the value is a compound node, so MatchCompound is used.
                if (((localTSqlAcceleratedRecovery.PersistentVersion.HasValue && this.PersistentVersionPropMatcher.Specified)))
                {
                    localResult2 = this.PersistentVersionPropMatcher.Matcher.MatchCompound(localTSqlAcceleratedRecovery.PersistentVersion.Value);
                }
                else
                {
                    // Both absent counts as a match, e.g. a node with no PersistentVersion against
                    // a pattern that leaves it unspecified.
                    if (((!(localTSqlAcceleratedRecovery.PersistentVersion.HasValue) 
                                && !(this.PersistentVersionPropMatcher.Specified))))
                    {
                        localResult2 = new MatchResult(true);
                    }
                    else
                    {
                        // Exactly one side present is a mismatch: a node carrying
                        // PersistentVersion against an unspecified pattern fails, and so does the
                        // reverse.
                        localResult2 = MatchResult.Fail;
                    }
                }
                if (!(localResult2.Success))
                {
                    return localResult2;
                }
                // The combined result holds the contributions of both property checks in the order
                // they were made.
                localResult = localResult.Combine(localResult2);
                return localResult;
            }
            
            /// <summary>
            /// Yields every combined result for the node: for each result of the OnOff matcher,
            /// each result of the PersistentVersion matcher is yielded, so 2 OnOff results with 3
            /// PersistentVersion results each give 6 results. Enumeration is lazy, so later results
            /// are computed only as the caller pulls them.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult localBs = currBs;
                // A compound of another type falls through and yields nothing, which the caller
                // sees as no match.
                if ((compound is TSqlAcceleratedRecovery))
                {
                    TSqlAcceleratedRecovery localTSqlAcceleratedRecovery = ((TSqlAcceleratedRecovery)(compound));
                    // Each OnOff result becomes the bindings passed to the PersistentVersion
                    // check, so that check runs on top of what OnOff bound.
                    foreach (IMatchResult localR1 in this.OnOffPropMatcher.MultiMatchAtom(localTSqlAcceleratedRecovery.OnOff, localBs, ctxt))
                    {
                        localBs = localR1;
                        IEnumerable<IMatchResult> localRs;
                        // The same presence table as in Match, applied to sequences: both present
                        // runs the inner matcher with the current bindings.
                        if ((localTSqlAcceleratedRecovery.PersistentVersion.HasValue && this.PersistentVersionPropMatcher.Specified))
                        {
                            localRs = this.PersistentVersionPropMatcher.Matcher.MultiMatchCompound(localTSqlAcceleratedRecovery.PersistentVersion.Value, localBs, ctxt);
                        }
                        else
                        {
                            if (((!(localTSqlAcceleratedRecovery.PersistentVersion.HasValue) 
                                        && !(this.PersistentVersionPropMatcher.Specified))))
                            {
                                // Both absent passes the current bindings on as the only result of
                                // this step.
                                localRs = MatchResult.SingleElementSequence(localBs);
                            }
                            else
                            {
                                // The mismatch depends only on the node and the pattern, not on
                                // the bindings, so ending the whole sequence on the first OnOff
                                // result loses no later match; if OnOff yields nothing this line
                                // is never reached and the result is empty anyway.
                                yield break;
                            }
                        }
                        // localRs was built with the value of localBs at the time of the call, so
                        // reassigning localBs in this loop does not change what the inner sequence
                        // sees.
                        foreach (IMatchResult localR2 in localRs)
                        {
                            localBs = localR2;
                            yield return localBs;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes the pattern text; with sub-patterns A and B the output is
            /// "(TSqlAcceleratedRecovery _: ((@`_.OnOff` :A)&amp;(@`_.PersistentVersion` :B)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlAcceleratedRecovery _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OnOff` :");
                this.OnOffPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The "&" joins the per-property clauses, one clause per property in the same
                // order as Match checks them.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PersistentVersion` :");
                // The OptionMatcher writes its own text for the optional property, whatever its
                // Specified state is.
                this.PersistentVersionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class TSqlAlterAssemblyDropFileMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// Checks the optional All value first and the FileNames sequence second, threading the
            /// bindings from the first into the second; a node of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult localBs = currBs;
                if ((compound is TSqlAlterAssemblyDropFile))
                {
                    TSqlAlterAssemblyDropFile localTSqlAlterAssemblyDropFile = ((TSqlAlterAssemblyDropFile)(compound));
                    IEnumerable<IMatchResult> localRs;
                    // All is matched as an atom, and only when the node has it and the pattern
                    // specifies it.
                    if (((localTSqlAlterAssemblyDropFile.All.HasValue && this.AllPropMatcher.Specified)))
                    {
                        localRs = this.AllPropMatcher.Matcher.MultiMatchAtom(localTSqlAlterAssemblyDropFile.All.Value, localBs, ctxt);
                    }
                    else
                    {
                        if (((!(localTSqlAlterAssemblyDropFile.All.HasValue) 
                                    && !(this.AllPropMatcher.Specified))))
                        {
                            // Neither side having All lets the bindings pass on unchanged into the
                            // FileNames step.
                            localRs = MatchResult.SingleElementSequence(localBs);
                        }
                        else
                        {
                            // A node and pattern that disagree on All end the enumeration before
                            // FileNames is ever checked.
                            yield break;
                        }
                    }
                    foreach (IMatchResult localR1 in localRs)
                    {
                        localBs = localR1;
                        IEnumerable<IMatchResult> localRs2;
                        // The FileNames list goes through the sequence matcher, which can yield
                        // several results for one list; each is yielded in turn.
                        localRs2 = this.FileNamesPropMatcher.MultiMatch(0, localTSqlAlterAssemblyDropFile.FileNames, localBs, ctxt);
                        foreach (IMatchResult localR2 in localRs2)
                        {
                            localBs = localR2;
                            yield return localBs;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes "(TSqlAlterAssemblyDropFile _: ((@`_.All` :A)&amp;(@`_.FileNames` :F)))" with
            /// A and F written by the two sub-matchers.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlAlterAssemblyDropFile _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.All` :");
                this.AllPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FileNames` :");
                this.FileNamesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TSqlAlterAssemblyFrom node on its single Source property.
        /// </summary>
        public class TSqlAlterAssemblyFromMatcher : BaseTypeMatcher
        {
                
            private IMatcher SourcePropMatcher;
            
            public TSqlAlterAssemblyFromMatcher(IMatcher SourcePropMatcher)
            {
                this.SourcePropMatcher = SourcePropMatcher;
            }
                        
            /// <summary>
            /// Source is a compound node, so the result is the sub-matcher's MatchCompound result
            /// folded into a success; a failed sub-result is returned as it is.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is TSqlAlterAssemblyFrom))
                {
                    return MatchResult.Fail;
                }
                
                TSqlAlterAssemblyFrom localTSqlAlterAssemblyFrom = ((TSqlAlterAssemblyFrom)(compound));
                IMatchResult localResult;
                IMatchResult localResult2;
                localResult = new MatchResult(true);
                localResult2 = this.SourcePropMatcher.MatchCompound(localTSqlAlterAssemblyFrom.Source);
                if (!(localResult2.Success))
                {
                    return localResult2;
                }
                localResult = localResult.Combine(localResult2);
                return localResult;
            }
            
            /// <summary>
            /// Yields one result per result of the Source matcher, with the incoming bindings
            /// passed straight to it.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult localBs = currBs;
                if ((compound is TSqlAlterAssemblyFrom))
                {
                    TSqlAlterAssemblyFrom localTSqlAlterAssemblyFrom = ((TSqlAlterAssemblyFrom)(compound));
                    foreach (IMatchResult localResult in this.SourcePropMatcher.MultiMatchCompound(localTSqlAlterAssemblyFrom.Source, localBs, ctxt))
                    {
                        localBs = localResult;
                        yield return localBs;
                    }
                }
            }
            
            /// <summary>
            /// Writes "(TSqlAlterAssemblyFrom _: ((@`_.Source` :S)))" with S written by the Source
            /// matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlAlterAssemblyFrom _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Source` :");
                this.SourcePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TSqlAlterAssemblyWith node by running its Options list through a sequence
        /// matcher of assembly options.
        /// </summary>
        public class TSqlAlterAssemblyWithMatcher : BaseTypeMatcher
        {
                
            /// <summary>
            /// Sequence matcher over the node's list of assembly options rather than a single
            /// value.
            /// </summary>
            private ISeqMatcher<ITSqlAssemblyOption> OptionsPropMatcher;
            
            public TSqlAlterAssemblyWithMatcher(ISeqMatcher<ITSqlAssemblyOption> OptionsPropMatcher)
            {
                this.OptionsPropMatcher = OptionsPropMatcher;
            }
                        
            /// <summary>
            /// Fails for any other node type; otherwise the whole Options list is handed to the
            /// sequence matcher and its failure, if any, is returned unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is TSqlAlterAssemblyWith))
                {
                    return MatchResult.Fail;
                }
                
                TSqlAlterAssemblyWith localTSqlAlterAssemblyWith = ((TSqlAlterAssemblyWith)(compound));
                IMatchResult localResult;
                IMatchResult localResult2;
                localResult = new MatchResult(true);
                localResult2 = this.OptionsPropMatcher.Match(0, localTSqlAlterAssemblyWith.Options);
                if (!(localResult2.Success))
                {
                    return localResult2;
                }
                localResult = localResult.Combine(localResult2);
                return localResult;
            }
            
            /// <summary>
            /// Yields each result of the sequence matcher over Options, so one list can match a
            /// pattern in more than one way.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult localBs = currBs;
                if ((compound is TSqlAlterAssemblyWith))
                {
                    TSqlAlterAssemblyWith localTSqlAlterAssemblyWith = ((TSqlAlterAssemblyWith)(compound));
                    foreach (IMatchResult localResult in this.OptionsPropMatcher.MultiMatch(0, localTSqlAlterAssemblyWith.Options, localBs, ctxt))
                    {
                        localBs = localResult;
                        yield return localBs;
                    }
                }
            }
            
            /// <summary>
            /// Writes "(TSqlAlterAssemblyWith _: ((@`_.Options` :O)))" with O written by the
            /// sequence matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlAlterAssemblyWith _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                this.OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TSqlAssemblyFile node on a required Source, an optional Aas and an optional
        /// FileName, checked in that order.
        /// </summary>
        public class TSqlAssemblyFileMatcher : BaseTypeMatcher
        {
                
            private IMatcher SourcePropMatcher;
            
            private OptionMatcher AasPropMatcher;
            
            private OptionMatcher FileNamePropMatcher;
            
            /// <summary>
            /// Each optional property gets its own OptionMatcher, so the pattern can require,
            /// forbid or constrain each one separately.
            /// </summary>
            public TSqlAssemblyFileMatcher(IMatcher SourcePropMatcher, OptionMatcher AasPropMatcher, OptionMatcher FileNamePropMatcher)
            {
                this.SourcePropMatcher = SourcePropMatcher;
                this.AasPropMatcher = AasPropMatcher;
                this.FileNamePropMatcher = FileNamePropMatcher;
            }
                        
            /// <summary>
            /// Runs Source, then Aas, then FileName; the first failing check ends the match and its
            /// result is returned, so a Source failure means neither optional property is examined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is TSqlAssemblyFile))
                {
                    return MatchResult.Fail;
                }
                
                TSqlAssemblyFile localTSqlAssemblyFile = ((TSqlAssemblyFile)(compound));
                IMatchResult localResult;
                IMatchResult localResult2;
                localResult = new MatchResult(true);
                localResult2 = this.SourcePropMatcher.MatchCompound(localTSqlAssemblyFile.Source);
                if (!(localResult2.Success))
                {
                    return localResult2;
                }
                localResult = localResult.Combine(localResult2);
                // Aas is matched as an atom, while FileName below is matched as a compound node.
                if (((localTSqlAssemblyFile.Aas.HasValue && this.AasPropMatcher.Specified)))
                {
                    localResult2 = this.AasPropMatcher.Matcher.MatchAtom(localTSqlAssemblyFile.Aas.Value);
                }
                else
                {
                    if (((!(localTSqlAssemblyFile.Aas.HasValue) 
                                && !(this.AasPropMatcher.Specified))))
                    {
                        // Neither the node nor the pattern having Aas counts as a pass for that
                        // property.
                        localResult2 = new MatchResult(true);
                    }
                    else
                    {
                        // A present Aas against an unspecified pattern, or the reverse, fails the
                        // whole match.
                        localResult2 = MatchResult.Fail;
                    }
                }
                if (!(localResult2.Success))
                {
                    return localResult2;
                }
                localResult = localResult.Combine(localResult2);
                // FileName follows the same presence table, e.g. a node without FileName against a
                // pattern that specifies one fails here.
                if (((localTSqlAssemblyFile.FileName.HasValue && this.FileNamePropMatcher.Specified)))
                {
                    localResult2 = this.FileNamePropMatcher.Matcher.MatchCompound(localTSqlAssemblyFile.FileName.Value);
                }
                else
                {
                    if (((!(localTSqlAssemblyFile.FileName.HasValue) 
                                && !(this.FileNamePropMatcher.Specified))))
                    {
                        localResult2 = new MatchResult(true);
                    }
                    else
                    {
                        localResult2 = MatchResult.Fail;
                    }
                }
                if (!(localResult2.Success))
                {
                    return localResult2;
                }
                // By this point all three property results have been combined into one.
                localResult = localResult.Combine(localResult2);
                return localResult;
            }
            
            /// <summary>
            /// Nests three levels of enumeration, Source then Aas then FileName, each level seeded
            /// with the bindings from the level above, so the result count is the product of the
            /// counts at each level.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult localBs = currBs;
                if ((compound is TSqlAssemblyFile))
                {
                    TSqlAssemblyFile localTSqlAssemblyFile = ((TSqlAssemblyFile)(compound));
                    foreach (IMatchResult localR0 in this.SourcePropMatcher.MultiMatchCompound(localTSqlAssemblyFile.Source, localBs, ctxt))
                    {
                        localBs = localR0;
                        IEnumerable<IMatchResult> localRs;
                        // Both present runs the Aas matcher with the bindings produced by the
                        // current Source result.
                        if (((localTSqlAssemblyFile.Aas.HasValue && this.AasPropMatcher.Specified)))
                        {
                            localRs = this.AasPropMatcher.Matcher.MultiMatchAtom(localTSqlAssemblyFile.Aas.Value, localBs, ctxt);
                        }
                        else
                        {
                            if (((!(localTSqlAssemblyFile.Aas.HasValue) 
                                        && !(this.AasPropMatcher.Specified))))
                            {
                                // Both absent turns the current bindings into the only result of
                                // the Aas step.
                                localRs = MatchResult.SingleElementSequence(localBs);
                            }
                            else
                            {
                                // A disagreement on Aas ends every remaining result, not just this
                                // Source branch, which is sound because it does not depend on the
                                // bindings.
                                yield break;
                            }
                        }
                        foreach (IMatchResult localR1 in localRs)
                        {
                            localBs = localR1;
                            IEnumerable<IMatchResult> localRs2;
                            // The FileName step runs once per Aas result, on top of that result's
                            // bindings.
                            if (((localTSqlAssemblyFile.FileName.HasValue && this.FileNamePropMatcher.Specified)))
                            {
                                localRs2 = this.FileNamePropMatcher.Matcher.MultiMatchCompound(localTSqlAssemblyFile.FileName.Value, localBs, ctxt);
                            }
                            else
                            {
                                if (((!(localTSqlAssemblyFile.FileName.HasValue) 
                                            && !(this.FileNamePropMatcher.Specified))))
                                {
                                    localRs2 = MatchResult.SingleElementSequence(localBs);
                                }
                                else
                                {
                                    // A disagreement on FileName likewise ends the whole sequence,
                                    // even if earlier results were already yielded to the caller.
                                    yield break;
                                }
                            }
                            // Only results that have passed all three steps reach the caller.
                            foreach (IMatchResult localR2 in localRs2)
                            {
                                localBs = localR2;
                                yield return localBs;
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes the three clauses joined by "&amp;", e.g. "(TSqlAssemblyFile _: ((@`_.Source`
            /// :S)&amp;(@`_.Aas` :A)&amp;(@`_.FileName` :F)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlAssemblyFile _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Source` :");
                this.SourcePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Aas` :");
                this.AasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FileName` :");
                this.FileNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TSqlAssemblyPermissionSetOption node on its Level property.
        /// </summary>
        public class TSqlAssemblyPermissionSetOptionMatcher : BaseTypeMatcher
        {
                
            private IMatcher LevelPropMatcher;
            
            public TSqlAssemblyPermissionSetOptionMatcher(IMatcher LevelPropMatcher)
            {
                this.LevelPropMatcher = LevelPropMatcher;
            }
                        
            /// <summary>
            /// Level is matched as a compound node; a failed sub-result is returned unchanged and a
            /// passing one is combined into a success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is TSqlAssemblyPermissionSetOption))
                {
                    return MatchResult.Fail;
                }
                
                TSqlAssemblyPermissionSetOption localTSqlAssemblyPermissionSetOption = ((TSqlAssemblyPermissionSetOption)(compound));
                IMatchResult localResult;
                IMatchResult localResult2;
                localResult = new MatchResult(true);
                localResult2 = this.LevelPropMatcher.MatchCompound(localTSqlAssemblyPermissionSetOption.Level);
                if (!(localResult2.Success))
                {
                    return localResult2;
                }
                localResult = localResult.Combine(localResult2);
                return localResult;
            }
            
            /// <summary>
            /// Yields each result of the Level matcher, seeded with the incoming bindings.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult localBs = currBs;
                if ((compound is TSqlAssemblyPermissionSetOption))
                {
                    TSqlAssemblyPermissionSetOption localTSqlAssemblyPermissionSetOption = ((TSqlAssemblyPermissionSetOption)(compound));
                    foreach (IMatchResult localResult in this.LevelPropMatcher.MultiMatchCompound(localTSqlAssemblyPermissionSetOption.Level, localBs, ctxt))
                    {
                        localBs = localResult;
                        yield return localBs;
                    }
                }
            }
            
            /// <summary>
            /// Writes "(TSqlAssemblyPermissionSetOption _: ((@`_.Level` :L)))" with L from the
            /// Level matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlAssemblyPermissionSetOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Level` :");
                this.LevelPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TSqlAssemblyUncheckedDataOption node, which has no properties to check, so
        /// only its type is tested.
        /// </summary>
        public class TSqlAssemblyUncheckedDataOptionMatcher : BaseTypeMatcher
        {
                        
            /// <summary>
            /// Any instance of the type matches, yielding a plain success with nothing from
            /// sub-matchers combined in.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is TSqlAssemblyUncheckedDataOption))
                {
                    return MatchResult.Fail;
                }
                
                TSqlAssemblyUncheckedDataOption localTSqlAssemblyUncheckedDataOption = ((TSqlAssemblyUncheckedDataOption)(compound));
                IMatchResult localResult;
                localResult = new MatchResult(true);
                return localResult;
            }
            
            /// <summary>
            /// Yields the incoming bindings exactly once for a node of this type and nothing for
            /// any other node.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult localBs = currBs;
                if ((compound is TSqlAssemblyUncheckedDataOption))
                {
                    TSqlAssemblyUncheckedDataOption localTSqlAssemblyUncheckedDataOption = ((TSqlAssemblyUncheckedDataOption)(compound));
                    yield return localBs;
                }
            }
            
            /// <summary>
            /// Writes just the type clause, "(TSqlAssemblyUncheckedDataOption _)", with no property
            /// clauses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlAssemblyUncheckedDataOption _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TSqlAssemblyVisibilityOption node on its OnOff value.
        /// </summary>
        public class TSqlAssemblyVisibilityOptionMatcher : BaseTypeMatcher
        {
                
            private IMatcher OnOffPropMatcher;
            
            public TSqlAssemblyVisibilityOptionMatcher(IMatcher OnOffPropMatcher)
            {
                this.OnOffPropMatcher = OnOffPropMatcher;
            }
                        
            /// <summary>
            /// OnOff is matched as an atom; a failing sub-result is returned as it is, a passing
            /// one is combined into a success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is TSqlAssemblyVisibilityOption))
                {
                    return MatchResult.Fail;
                }
                
                TSqlAssemblyVisibilityOption localTSqlAssemblyVisibilityOption = ((TSqlAssemblyVisibilityOption)(compound));
                IMatchResult localResult;
                IMatchResult localResult2;
                localResult = new MatchResult(true);
                localResult2 = this.OnOffPropMatcher.MatchAtom(localTSqlAssemblyVisibilityOption.OnOff);
                if (!(localResult2.Success))
                {
                    return localResult2;
                }
                localResult = localResult.Combine(localResult2);
                return localResult;
            }
            
            /// <summary>
            /// Yields each result of the OnOff matcher, starting from the incoming bindings.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult localBs = currBs;
                if ((compound is TSqlAssemblyVisibilityOption))
                {
                    TSqlAssemblyVisibilityOption localTSqlAssemblyVisibilityOption = ((TSqlAssemblyVisibilityOption)(compound));
                    foreach (IMatchResult localResult in this.OnOffPropMatcher.MultiMatchAtom(localTSqlAssemblyVisibilityOption.OnOff, localBs, ctxt))
                    {
                        localBs = localResult;
                        yield return localBs;
                    }
                }
            }
            
            /// <summary>
            /// Writes "(TSqlAssemblyVisibilityOption _: ((@`_.OnOff` :V)))" with V from the OnOff
            /// matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlAssemblyVisibilityOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OnOff` :");
                this.OnOffPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TSqlAutoCleanup node on its Keyword value.
        /// </summary>
        public class TSqlAutoCleanupMatcher : BaseTypeMatcher
        {
                
            private IMatcher KeywordPropMatcher;
            
            public TSqlAutoCleanupMatcher(IMatcher KeywordPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }
                        
            /// <summary>
            /// Keyword is matched as an atom; the node passes only if that sub-match succeeds.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is TSqlAutoCleanup))
                {
                    return MatchResult.Fail;
                }
                
                TSqlAutoCleanup localTSqlAutoCleanup = ((TSqlAutoCleanup)(compound));
                IMatchResult localResult;
                IMatchResult localResult2;
                localResult = new MatchResult(true);
                localResult2 = this.KeywordPropMatcher.MatchAtom(localTSqlAutoCleanup.Keyword);
                if (!(localResult2.Success))
                {
                    return localResult2;
                }
                localResult = localResult.Combine(localResult2);
                return localResult;
            }
            
            /// <summary>
            /// Yields every result of the Keyword matcher, so a pattern that can bind the keyword
            /// in several ways gives several results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult localBs = currBs;
                if ((compound is TSqlAutoCleanup))
                {
                    TSqlAutoCleanup localTSqlAutoCleanup = ((TSqlAutoCleanup)(compound));
                    foreach (IMatchResult localResult in this.KeywordPropMatcher.MultiMatchAtom(localTSqlAutoCleanup.Keyword, localBs, ctxt))
                    {
                        localBs = localResult;
                        yield return localBs;
                    }
                }
            }
            
            /// <summary>
            /// Writes "(TSqlAutoCleanup _: ((@`_.Keyword` :K)))" with K from the Keyword matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlAutoCleanup _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TSqlAutoCreateStatistics node on a required OnOff value and an optional
        /// Incremental value.
        /// </summary>
        public class TSqlAutoCreateStatisticsMatcher : BaseTypeMatcher
        {
                
            private IMatcher OnOffPropMatcher;
            
            private OptionMatcher IncrementalPropMatcher;
            
            public TSqlAutoCreateStatisticsMatcher(IMatcher OnOffPropMatcher, OptionMatcher IncrementalPropMatcher)
            {
                this.OnOffPropMatcher = OnOffPropMatcher;
                this.IncrementalPropMatcher = IncrementalPropMatcher;
            }
                        
            /// <summary>
            /// Checks OnOff, then Incremental, returning the first failing sub-result or the
            /// combined result of both checks.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is TSqlAutoCreateStatistics))
                {
                    return MatchResult.Fail;
                }
                
                TSqlAutoCreateStatistics localTSqlAutoCreateStatistics = ((TSqlAutoCreateStatistics)(compound));
                IMatchResult localResult;
                IMatchResult localResult2;
                localResult = new MatchResult(true);
                localResult2 = this.OnOffPropMatcher.MatchAtom(localTSqlAutoCreateStatistics.OnOff);
                if (!(localResult2.Success))
                {
                    return localResult2;
                }
                localResult = localResult.Combine(localResult2);
                // Incremental is a compound node, matched only when the node has it and the
                // pattern specifies it.
                if (((localTSqlAutoCreateStatistics.Incremental.HasValue && this.IncrementalPropMatcher.Specified)))
                {
                    localResult2 = this.IncrementalPropMatcher.Matcher.MatchCompound(localTSqlAutoCreateStatistics.Incremental.Value);
                }
                else
                {
                    // Neither side having Incremental counts as a pass; one side alone fails
                    // below.
                    if (((!(localTSqlAutoCreateStatistics.Incremental.HasValue) 
                                && !(this.IncrementalPropMatcher.Specified))))
                    {
                        localResult2 = new MatchResult(true);
                    }
                    else
                    {
                        localResult2 = MatchResult.Fail;
                    }
                }
                if (!(localResult2.Success))
                {
                    return localResult2;
                }
                localResult = localResult.Combine(localResult2);
                return localResult;
            }
            
            /// <summary>
            /// For each OnOff result, yields each Incremental result built on its bindings, e.g. 1
            /// OnOff result with 2 Incremental results gives 2 results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult localBs = currBs;
                if ((compound is TSqlAutoCreateStatistics))
                {
                    TSqlAutoCreateStatistics localTSqlAutoCreateStatistics = ((TSqlAutoCreateStatistics)(compound));
                    foreach (IMatchResult localR1 in this.OnOffPropMatcher.MultiMatchAtom(localTSqlAutoCreateStatistics.OnOff, localBs, ctxt))
                    {
                        localBs = localR1;
                        IEnumerable<IMatchResult> localRs;
                        if (((localTSqlAutoCreateStatistics.Incremental.HasValue && this.IncrementalPropMatcher.Specified)))
                        {
                            localRs = this.IncrementalPropMatcher.Matcher.MultiMatchCompound(localTSqlAutoCreateStatistics.Incremental.Value, localBs, ctxt);
                        }
                        else
                        {
                            if (((!(localTSqlAutoCreateStatistics.Incremental.HasValue) 
                                        && !(this.IncrementalPropMatcher.Specified))))
                            {
                                localRs = MatchResult.SingleElementSequence(localBs);
                            }
                            else
                            {
                                // A mismatch on Incremental ends the enumeration, including any
                                // OnOff results not yet tried.
                                yield break;
                            }
                        }
                        foreach (IMatchResult localR2 in localRs)
                        {
                            localBs = localR2;
                            yield return localBs;
                        }
                    }
                }
            }
            
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlAutoCreateStatistics _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OnOff` :");
                this.OnOffPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Incremental` :");
                this.IncrementalPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class TSqlAutomaticTuningMatcher : BaseTypeMatcher
        {
                
            /// <summary>
            /// Holds a ChoiceMatcher for the KeywordValue property; it is only stored here.
            /// </summary>
            private ChoiceMatcher KeywordValuePropMatcher;
            
            /// <summary>
            /// Stores the KeywordValue matcher given by the caller.
            /// </summary>
            public TSqlAutomaticTuningMatcher(ChoiceMatcher KeywordValuePropMatcher)
            {
                this.KeywordValuePropMatcher = KeywordValuePropMatcher;
            }
        }
    }
}
