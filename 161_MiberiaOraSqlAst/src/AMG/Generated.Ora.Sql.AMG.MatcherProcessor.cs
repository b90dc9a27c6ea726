/*
 * Matches syntax-tree nodes against structural patterns. Each nested matcher class handles one
 * node type and holds sub-matchers for that node's properties, which it receives through its
 * constructor. Match tests a node once: it checks the runtime type, then tests each property in
 * declared order, stops at the first property that fails, and otherwise folds every property
 * result into one value with Combine. MultiMatchCompound follows the same rules lazily, but it
 * enumerates every way the node can match and threads the binding state from one property into the
 * next. GenerateMatchinePattern writes the text of the pattern that a matcher tree stands for,
 * nesting each sub-matcher's text inside its parent's.
 */
namespace Miberia.Ora.Sql.Ast.AMG
{
    using System.Linq;
    using System.Text;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Generic;
    using Zenletia.Common.Tools.Matching;
    using Zenletia.Common.AST;
    
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraEtOutputFilesMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// Succeeds only when the node is an OraEtOutputFiles whose FileOption choice has the
            /// same Kind as FileOptionPropMatcher and that alternative matches. Value1 is tested as
            /// an atom and Value2 as a compound. Any other node type gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult _localBs;
                if ((compound is OraEtOutputFiles)) {
                    IMatchResult r;
                    OraEtOutputFiles _compound = ((OraEtOutputFiles)(compound));
                    // Starts from an empty successful result so that Combine can fold in each
                    // property result. With a single property, the returned value is that
                    // property's result combined into this one.
                    _localBs = new MatchResult(true);
                    // A Kind mismatch fails before any sub-matcher runs. For example, a node
                    // holding Value2 never reaches a matcher whose Kind is Value1.
                    if ((_compound.FileOption.Kind == this.FileOptionPropMatcher.Kind)) {
                        if ((_compound.FileOption.Kind == ChoiceKind.Value1)) {
                            r = this.FileOptionPropMatcher.Matcher.MatchAtom(_compound.FileOption.Value1);
                        }
                        else {
                            if ((_compound.FileOption.Kind == ChoiceKind.Value2)) {
                                r = this.FileOptionPropMatcher.Matcher.MatchCompound(_compound.FileOption.Value2);
                            }
                            else {
                                // Reached only for a Kind that equals the matcher's Kind but is
                                // neither Value1 nor Value2. Such a choice carries no value that
                                // can be matched, so it fails.
                                r = MatchResult.Fail;
                            }
                        }
                    }
                    else {
                        r = MatchResult.Fail;
                    }
                    // The failing result itself is returned rather than a fresh Fail, so the
                    // caller receives exactly the object the sub-matcher produced.
                    if ((r.Success == false)) {
                        return r;
                    }
                    _localBs = _localBs.Combine(r);
                }
                else {
                    _localBs = MatchResult.Fail;
                }
                return _localBs;
            }
            
            /// <summary>
            /// Lazily yields each binding state under which the node matches, starting from currBs.
            /// Each state comes from the FileOption sub-matcher, which is given currBs and ctxt to
            /// extend. A wrong node type or a Kind mismatch yields an empty sequence, which callers
            /// read as no match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if ((compound is OraEtOutputFiles)) {
                    OraEtOutputFiles _compound = ((OraEtOutputFiles)(compound));
                    if ((_compound.FileOption.Kind == this.FileOptionPropMatcher.Kind)) {
                        IEnumerable<IMatchResult> r;
                        if ((_compound.FileOption.Kind == ChoiceKind.Value1)) {
                            r = this.FileOptionPropMatcher.Matcher.MultiMatchAtom(_compound.FileOption.Value1, bs, ctxt);
                        }
                        else {
                            // Only Value1 and Value2 carry a value, so any other Kind ends the
                            // sequence without results.
                            if ((_compound.FileOption.Kind != ChoiceKind.Value2)) {
                                yield break;
                            }
                            r = this.FileOptionPropMatcher.Matcher.MultiMatchCompound(_compound.FileOption.Value2, bs, ctxt);
                        }
                        foreach (IMatchResult fileOptionResult in r) {
                            // bs is updated before each yield, so the value handed out is the
                            // sub-matcher's extended state. If the option matches in several ways,
                            // the caller receives one result for each.
                            bs = fileOptionResult;
                            yield return bs;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Appends this matcher's textual form: the node type, a binder named _, and a group
            /// binding _.FileOption to the sub-matcher's own pattern. With a sub-pattern P, the
            /// text is (OraEtOutputFiles _: ((@`_.FileOption` :P))). Parentheses are appended in
            /// balanced pairs so the result can nest inside a parent pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraEtOutputFiles _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.FileOption` :");
                this.FileOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches an OraEtOutputFilesOption node by its Keyword atom and by its two optional
        /// compound properties, Directory and FileName.
        /// </summary>
        public class OraEtOutputFilesOptionMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// Always consulted, because Keyword is matched as an atom with no presence check.
            /// </summary>
            private IMatcher KeywordPropMatcher;
            
            /// <summary>
            /// Specified tells whether the pattern expects a Directory. The node's presence of a
            /// Directory must agree with it for a match, and only then does the inner Matcher run.
            /// </summary>
            private OptionMatcher DirectoryPropMatcher;
            
            /// <summary>
            /// Follows the same presence rule as DirectoryPropMatcher, applied to FileName.
            /// </summary>
            private OptionMatcher FileNamePropMatcher;
            
            public OraEtOutputFilesOptionMatcher(IMatcher KeywordPropMatcher, OptionMatcher DirectoryPropMatcher, OptionMatcher FileNamePropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.DirectoryPropMatcher = DirectoryPropMatcher;
                this.FileNamePropMatcher = FileNamePropMatcher;
            }
            
            /// <summary>
            /// Checks Keyword, then Directory, then FileName. It returns at the first failing
            /// property, so later sub-matchers are not run.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult _localBs;
                if ((compound is OraEtOutputFilesOption)) {
                    IMatchResult r;
                    OraEtOutputFilesOption _compound = ((OraEtOutputFilesOption)(compound));
                    _localBs = new MatchResult(true);
                    r = this.KeywordPropMatcher.MatchAtom(_compound.Keyword);
                    if ((r.Success == false)) {
                        return r;
                    }
                    _localBs = _localBs.Combine(r);
                    // Presence rule for an optional property: if both the node value and the
                    // pattern are present, the sub-matcher decides; if both are absent, the
                    // property succeeds; if only one is present, it fails. For example, a node
                    // with a Directory fails here against a matcher whose
                    // DirectoryPropMatcher.Specified is false.
                    if ((_compound.Directory.HasValue && this.DirectoryPropMatcher.Specified)) {
                        r = this.DirectoryPropMatcher.Matcher.MatchCompound(_compound.Directory.Value);
                    }
                    else {
                        // Both absent counts as a match, so an empty successful result is combined
                        // in and nothing is bound for Directory.
                        if ((_compound.Directory.HasValue == false && this.DirectoryPropMatcher.Specified == false)) {
                            r = new MatchResult(true);
                        }
                        else {
                            r = MatchResult.Fail;
                        }
                    }
                    if ((r.Success == false)) {
                        return r;
                    }
                    _localBs = _localBs.Combine(r);
                    // Applies the same presence rule as Directory, this time to FileName, after
                    // Keyword and Directory have already succeeded.
                    if ((_compound.FileName.HasValue && this.FileNamePropMatcher.Specified)) {
                        r = this.FileNamePropMatcher.Matcher.MatchCompound(_compound.FileName.Value);
                    }
                    else {
                        if ((_compound.FileName.HasValue == false && this.FileNamePropMatcher.Specified == false)) {
                            r = new MatchResult(true);
                        }
                        else {
                            r = MatchResult.Fail;
                        }
                    }
                    if ((r.Success == false)) {
                        return r;
                    }
                    _localBs = _localBs.Combine(r);
                }
                else {
                    _localBs = MatchResult.Fail;
                }
                return _localBs;
            }
            
            /// <summary>
            /// The nested enumeration yields the cross product of alternatives: for each Keyword
            /// binding, every Directory binding built on it, and for each of those, every FileName
            /// binding. With two Keyword results, one Directory result and three FileName results,
            /// six states are yielded in that order.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if ((compound is OraEtOutputFilesOption)) {
                    OraEtOutputFilesOption _compound = ((OraEtOutputFilesOption)(compound));
                    foreach (IMatchResult keywordResult in this.KeywordPropMatcher.MultiMatchAtom(_compound.Keyword, bs, ctxt)) {
                        // Each inner level starts from the state produced by the level above. This
                        // makes bindings made while matching Keyword visible when Directory and
                        // FileName are matched.
                        bs = keywordResult;
                        IEnumerable<IMatchResult> r;
                        if ((_compound.Directory.HasValue && this.DirectoryPropMatcher.Specified)) {
                            r = this.DirectoryPropMatcher.Matcher.MultiMatchCompound(_compound.Directory.Value, bs, ctxt);
                        }
                        else {
                            if ((_compound.Directory.HasValue == false && this.DirectoryPropMatcher.Specified == false)) {
                                // When both are absent, the current state passes through unchanged
                                // as a one-element sequence, so the loop below runs exactly once.
                                r = MatchResult.SingleElementSequence(bs);
                            }
                            else {
                                // yield break ends the whole enumeration, not only this Keyword
                                // branch. The presence test depends only on the node and the
                                // matcher, so every other Keyword branch would reach the same
                                // mismatch.
                                yield break;
                            }
                        }
                        foreach (IMatchResult directoryResult in r) {
                            bs = directoryResult;
                            IEnumerable<IMatchResult> r0;
                            if ((_compound.FileName.HasValue && this.FileNamePropMatcher.Specified)) {
                                r0 = this.FileNamePropMatcher.Matcher.MultiMatchCompound(_compound.FileName.Value, bs, ctxt);
                            }
                            else {
                                if ((_compound.FileName.HasValue == false && this.FileNamePropMatcher.Specified == false)) {
                                    r0 = MatchResult.SingleElementSequence(bs);
                                }
                                else {
                                    // As at the Directory level, this ends the entire sequence,
                                    // and no partial state is yielded for a FileName mismatch.
                                    yield break;
                                }
                            }
                            foreach (IMatchResult fileNameResult in r0) {
                                bs = fileNameResult;
                                yield return bs;
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Joins the three property groups with &amp; in declared order. For sub-patterns K, D
            /// and F, the text is (OraEtOutputFilesOption _: ((@`_.Keyword` :K)&amp;(@`_.Directory`
            /// :D)&amp;(@`_.FileName` :F))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraEtOutputFilesOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Directory` :");
                this.DirectoryPropMatcher.GenerateMatchinePattern(builder);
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
        /// Matches an OraEtOutputFilesSequence by handing its OutputFilesOptions list to a single
        /// sequence matcher.
        /// </summary>
        public class OraEtOutputFilesSequenceMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// The sequence matcher decides how list elements line up with the pattern. This class
            /// supplies only the list and the start index.
            /// </summary>
            private ISeqMatcher<Miberia.Ora.Sql.Ast.OraEtOutputFiles> OutputFilesOptionsPropMatcher;
            
            public OraEtOutputFilesSequenceMatcher(ISeqMatcher<Miberia.Ora.Sql.Ast.OraEtOutputFiles> OutputFilesOptionsPropMatcher)
            {
                this.OutputFilesOptionsPropMatcher = OutputFilesOptionsPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult _localBs;
                if ((compound is OraEtOutputFilesSequence)) {
                    IMatchResult r;
                    OraEtOutputFilesSequence _compound = ((OraEtOutputFilesSequence)(compound));
                    _localBs = new MatchResult(true);
                    // Matching begins at index 0, so the sequence pattern is applied from the
                    // first element of OutputFilesOptions.
                    r = this.OutputFilesOptionsPropMatcher.Match(0, _compound.OutputFilesOptions);
                    if ((r.Success == false)) {
                        return r;
                    }
                    _localBs = _localBs.Combine(r);
                }
                else {
                    _localBs = MatchResult.Fail;
                }
                return _localBs;
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if ((compound is OraEtOutputFilesSequence)) {
                    OraEtOutputFilesSequence _compound = ((OraEtOutputFilesSequence)(compound));
                    // Each result from the sequence matcher is passed on as it arrives. Their
                    // order and count are whatever MultiMatch produces, and an empty sequence from
                    // it means the node does not match.
                    foreach (IMatchResult optionsResult in this.OutputFilesOptionsPropMatcher.MultiMatch(0, _compound.OutputFilesOptions, bs, ctxt)) {
                        bs = optionsResult;
                        yield return bs;
                    }
                }
            }
            
            /// <summary>
            /// Writes (OraEtOutputFilesSequence _: ((@`_.OutputFilesOptions` :S))), where S is the
            /// text written by the sequence matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraEtOutputFilesSequence _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OutputFilesOptions` :");
                this.OutputFilesOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches an OraNameColon by its Name choice. Unlike FileOption, both alternatives of Name
        /// are compounds, so both go through MatchCompound.
        /// </summary>
        public class OraNameColonMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// Kind selects which alternative of Name the pattern accepts, and Matcher is the
            /// sub-matcher applied to that alternative.
            /// </summary>
            private ChoiceMatcher NamePropMatcher;
            
            public OraNameColonMatcher(ChoiceMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult _localBs;
                if ((compound is OraNameColon)) {
                    IMatchResult r;
                    OraNameColon _compound = ((OraNameColon)(compound));
                    _localBs = new MatchResult(true);
                    // This Kind test guards the branches below: Value1 or Value2 is read only when
                    // the node and the pattern agree on which one is set.
                    if ((_compound.Name.Kind == this.NamePropMatcher.Kind)) {
                        if ((_compound.Name.Kind == ChoiceKind.Value1)) {
                            r = this.NamePropMatcher.Matcher.MatchCompound(_compound.Name.Value1);
                        }
                        else {
                            if ((_compound.Name.Kind == ChoiceKind.Value2)) {
                                r = this.NamePropMatcher.Matcher.MatchCompound(_compound.Name.Value2);
                            }
                            else {
                                r = MatchResult.Fail;
                            }
                        }
                    }
                    else {
                        r = MatchResult.Fail;
                    }
                    if ((r.Success == false)) {
                        return r;
                    }
                    _localBs = _localBs.Combine(r);
                }
                else {
                    _localBs = MatchResult.Fail;
                }
                return _localBs;
            }
            
            /// <summary>
            /// Yields nothing for a wrong node type or a Kind mismatch. Otherwise it forwards every
            /// state that the chosen alternative's sub-matcher derives from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if ((compound is OraNameColon)) {
                    OraNameColon _compound = ((OraNameColon)(compound));
                    if ((_compound.Name.Kind == this.NamePropMatcher.Kind)) {
                        IEnumerable<IMatchResult> r;
                        if ((_compound.Name.Kind == ChoiceKind.Value1)) {
                            r = this.NamePropMatcher.Matcher.MultiMatchCompound(_compound.Name.Value1, bs, ctxt);
                        }
                        else {
                            // A Kind that is neither Value1 nor Value2 ends the sequence empty.
                            if ((_compound.Name.Kind != ChoiceKind.Value2)) {
                                yield break;
                            }
                            r = this.NamePropMatcher.Matcher.MultiMatchCompound(_compound.Name.Value2, bs, ctxt);
                        }
                        foreach (IMatchResult nameResult in r) {
                            bs = nameResult;
                            yield return bs;
                        }
                    }
                }
            }
            
            /// <summary>
            /// With a sub-pattern N, writes (OraNameColon _: ((@`_.Name` :N))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraNameColon _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches an OraRecordSpecAllFiles by its optional Ignore property, which is matched as an
        /// atom when present.
        /// </summary>
        public class OraRecordSpecAllFilesMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// Specified must equal whether the node has an Ignore value. If both sides are
            /// present, the inner atom matcher decides; if both are absent, the property succeeds.
            /// </summary>
            private OptionMatcher IgnorePropMatcher;
            
            public OraRecordSpecAllFilesMatcher(OptionMatcher IgnorePropMatcher)
            {
                this.IgnorePropMatcher = IgnorePropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult _localBs;
                if ((compound is OraRecordSpecAllFiles)) {
                    IMatchResult r;
                    OraRecordSpecAllFiles _compound = ((OraRecordSpecAllFiles)(compound));
                    _localBs = new MatchResult(true);
                    // Example: a node without Ignore succeeds against a matcher with Specified
                    // false, and no sub-matcher is called. A node with Ignore fails against that
                    // same matcher.
                    if ((_compound.Ignore.HasValue && this.IgnorePropMatcher.Specified)) {
                        r = this.IgnorePropMatcher.Matcher.MatchAtom(_compound.Ignore.Value);
                    }
                    else {
                        if ((_compound.Ignore.HasValue == false && this.IgnorePropMatcher.Specified == false)) {
                            r = new MatchResult(true);
                        }
                        else {
                            r = MatchResult.Fail;
                        }
                    }
                    if ((r.Success == false)) {
                        return r;
                    }
                    _localBs = _localBs.Combine(r);
                }
                else {
                    _localBs = MatchResult.Fail;
                }
                return _localBs;
            }
            
            /// <summary>
            /// Yields the Ignore sub-matcher's states when both sides are present, passes currBs
            /// through once when both are absent, and yields nothing otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if ((compound is OraRecordSpecAllFiles)) {
                    OraRecordSpecAllFiles _compound = ((OraRecordSpecAllFiles)(compound));
                    IEnumerable<IMatchResult> r;
                    if ((_compound.Ignore.HasValue && this.IgnorePropMatcher.Specified)) {
                        r = this.IgnorePropMatcher.Matcher.MultiMatchAtom(_compound.Ignore.Value, bs, ctxt);
                    }
                    else {
                        // This test is reached only when the two sides are not both present. If
                        // either side is present here, exactly one is, and that mismatch produces
                        // an empty sequence.
                        if ((_compound.Ignore.HasValue || this.IgnorePropMatcher.Specified)) {
                            yield break;
                        }
                        // When both are absent, the incoming state is the single result,
                        // unchanged.
                        r = MatchResult.SingleElementSequence(bs);
                    }
                    foreach (IMatchResult ignoreResult in r) {
                        bs = ignoreResult;
                        yield return bs;
                    }
                }
            }
            
            /// <summary>
            /// With a sub-pattern I, writes (OraRecordSpecAllFiles _: ((@`_.Ignore` :I))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraRecordSpecAllFiles _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Ignore` :");
                this.IgnorePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches an OraRecordSpecByteorder by its single Keyword atom. The node matches exactly
        /// when the keyword matcher accepts that atom.
        /// </summary>
        public class OraRecordSpecByteorderMatcher : BaseTypeMatcher
        {
            
            private IMatcher KeywordPropMatcher;
            
            public OraRecordSpecByteorderMatcher(IMatcher KeywordPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult _localBs;
                if ((compound is OraRecordSpecByteorder)) {
                    IMatchResult r;
                    OraRecordSpecByteorder _compound = ((OraRecordSpecByteorder)(compound));
                    _localBs = new MatchResult(true);
                    // No presence check is made on Keyword; it is always passed to the atom
                    // matcher.
                    r = this.KeywordPropMatcher.MatchAtom(_compound.Keyword);
                    if ((r.Success == false)) {
                        return r;
                    }
                    _localBs = _localBs.Combine(r);
                }
                else {
                    _localBs = MatchResult.Fail;
                }
                return _localBs;
            }
            
            /// <summary>
            /// Forwards each state from the keyword matcher's MultiMatchAtom, one for each way the
            /// atom matches given currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if ((compound is OraRecordSpecByteorder)) {
                    OraRecordSpecByteorder _compound = ((OraRecordSpecByteorder)(compound));
                    foreach (IMatchResult keywordResult in this.KeywordPropMatcher.MultiMatchAtom(_compound.Keyword, bs, ctxt)) {
                        bs = keywordResult;
                        yield return bs;
                    }
                }
            }
            
            /// <summary>
            /// With a sub-pattern K, writes (OraRecordSpecByteorder _: ((@`_.Keyword` :K))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraRecordSpecByteorder _");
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
        /// Matches an OraRecordSpecCredential by its Value choice, and both alternatives of that
        /// choice are matched as compounds.
        /// </summary>
        public class OraRecordSpecCredentialMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// Kind fixes which alternative of Value the pattern accepts. Matcher is then applied
            /// to that alternative as a compound.
            /// </summary>
            private ChoiceMatcher ValuePropMatcher;
            
            public OraRecordSpecCredentialMatcher(ChoiceMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult _localBs;
                if ((compound is OraRecordSpecCredential)) {
                    IMatchResult r;
                    OraRecordSpecCredential _compound = ((OraRecordSpecCredential)(compound));
                    _localBs = new MatchResult(true);
                    // Value1 or Value2 is tried only when its Kind equals the pattern's Kind. A
                    // Kind mismatch fails the node outright, without calling the sub-matcher.
                    if ((_compound.Value.Kind == this.ValuePropMatcher.Kind)) {
                        if ((_compound.Value.Kind == ChoiceKind.Value1)) {
                            r = this.ValuePropMatcher.Matcher.MatchCompound(_compound.Value.Value1);
                        }
                        else {
                            if ((_compound.Value.Kind == ChoiceKind.Value2)) {
                                r = this.ValuePropMatcher.Matcher.MatchCompound(_compound.Value.Value2);
                            }
                            else {
                                r = MatchResult.Fail;
                            }
                        }
                    }
                    else {
                        r = MatchResult.Fail;
                    }
                    if ((r.Success == false)) {
                        return r;
                    }
                    _localBs = _localBs.Combine(r);
                }
                else {
                    _localBs = MatchResult.Fail;
                }
                return _localBs;
            }
            
            /// <summary>
            /// Forwards the states produced for the chosen alternative from currBs. A wrong node
            /// type or a Kind mismatch yields no results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if ((compound is OraRecordSpecCredential)) {
                    OraRecordSpecCredential _compound = ((OraRecordSpecCredential)(compound));
                    if ((_compound.Value.Kind == this.ValuePropMatcher.Kind)) {
                        IEnumerable<IMatchResult> r;
                        if ((_compound.Value.Kind == ChoiceKind.Value1)) {
                            r = this.ValuePropMatcher.Matcher.MultiMatchCompound(_compound.Value.Value1, bs, ctxt);
                        }
                        else {
                            // A Kind outside Value1 and Value2 yields no results.
                            if ((_compound.Value.Kind != ChoiceKind.Value2)) {
                                yield break;
                            }
                            r = this.ValuePropMatcher.Matcher.MultiMatchCompound(_compound.Value.Value2, bs, ctxt);
                        }
                        foreach (IMatchResult valueResult in r) {
                            bs = valueResult;
                            yield return bs;
                        }
                    }
                }
            }
            
            /// <summary>
            /// With a sub-pattern V, writes (OraRecordSpecCredential _: ((@`_.Value` :V))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraRecordSpecCredential _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                this.ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches an OraRecordSpecDataIs by its Keyword atom only. Its result is the keyword
        /// matcher's result combined into an initial success.
        /// </summary>
        public class OraRecordSpecDataIsMatcher : BaseTypeMatcher
        {
            
            private IMatcher KeywordPropMatcher;
            
            public OraRecordSpecDataIsMatcher(IMatcher KeywordPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult _localBs;
                if ((compound is OraRecordSpecDataIs)) {
                    IMatchResult r;
                    OraRecordSpecDataIs _compound = ((OraRecordSpecDataIs)(compound));
                    _localBs = new MatchResult(true);
                    // A failing keyword result is returned as is; a success is folded into
                    // _localBs.
                    r = this.KeywordPropMatcher.MatchAtom(_compound.Keyword);
                    if ((r.Success == false)) {
                        return r;
                    }
                    _localBs = _localBs.Combine(r);
                }
                else {
                    _localBs = MatchResult.Fail;
                }
                return _localBs;
            }
            
            /// <summary>
            /// Yields one state for each way the keyword matcher accepts the atom from currBs, and
            /// nothing for any other node type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if ((compound is OraRecordSpecDataIs)) {
                    OraRecordSpecDataIs _compound = ((OraRecordSpecDataIs)(compound));
                    foreach (IMatchResult keywordResult in this.KeywordPropMatcher.MultiMatchAtom(_compound.Keyword, bs, ctxt)) {
                        bs = keywordResult;
                        yield return bs;
                    }
                }
            }
            
            /// <summary>
            /// With a sub-pattern K, writes (OraRecordSpecDataIs _: ((@`_.Keyword` :K))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraRecordSpecDataIs _");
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
        /// Matches an OraRecordSpecDNFSDisableDirectory by its Keyword atom, following the same
        /// rules as the other keyword-only matchers here.
        /// </summary>
        public class OraRecordSpecDNFSDisableDirectoryMatcher : BaseTypeMatcher
        {
            
            private IMatcher KeywordPropMatcher;
            
            public OraRecordSpecDNFSDisableDirectoryMatcher(IMatcher KeywordPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult _localBs;
                if ((compound is OraRecordSpecDNFSDisableDirectory)) {
                    IMatchResult r;
                    OraRecordSpecDNFSDisableDirectory _compound = ((OraRecordSpecDNFSDisableDirectory)(compound));
                    _localBs = new MatchResult(true);
                    // The keyword atom is the only property, so this result alone decides the
                    // match.
                    r = this.KeywordPropMatcher.MatchAtom(_compound.Keyword);
                    if ((r.Success == false)) {
                        return r;
                    }
                    _localBs = _localBs.Combine(r);
                }
                else {
                    _localBs = MatchResult.Fail;
                }
                return _localBs;
            }
            
            /// <summary>
            /// Forwards each state from MultiMatchAtom on Keyword, and yields nothing for any other
            /// node type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if ((compound is OraRecordSpecDNFSDisableDirectory)) {
                    OraRecordSpecDNFSDisableDirectory _compound = ((OraRecordSpecDNFSDisableDirectory)(compound));
                    foreach (IMatchResult keywordResult in this.KeywordPropMatcher.MultiMatchAtom(_compound.Keyword, bs, ctxt)) {
                        bs = keywordResult;
                        yield return bs;
                    }
                }
            }
            
            /// <summary>
            /// With a sub-pattern K, writes (OraRecordSpecDNFSDisableDirectory _: ((@`_.Keyword`
            /// :K))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraRecordSpecDNFSDisableDirectory _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        public partial class OraRecordSpecFieldNamesMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// Kind and Matcher pick and match one alternative of the node's Value choice. Value1
            /// is matched as an atom and Value2 as a compound.
            /// </summary>
            private ChoiceMatcher ValuePropMatcher;
            
            public OraRecordSpecFieldNamesMatcher(ChoiceMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
            }
            
            /// <summary>
            /// Follows the same choice rule as FileOption in OraEtOutputFilesMatcher: Kind must
            /// agree, Value1 goes to MatchAtom and Value2 to MatchCompound. Any other Kind or node
            /// type fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult _localBs;
                if ((compound is OraRecordSpecFieldNames)) {
                    IMatchResult r;
                    OraRecordSpecFieldNames _compound = ((OraRecordSpecFieldNames)(compound));
                    _localBs = new MatchResult(true);
                    // A node whose Value holds Value2 fails against a matcher whose Kind is
                    // Value1, even if its Matcher would accept the compound.
                    if ((_compound.Value.Kind == this.ValuePropMatcher.Kind)) {
                        if ((_compound.Value.Kind == ChoiceKind.Value1)) {
                            r = this.ValuePropMatcher.Matcher.MatchAtom(_compound.Value.Value1);
                        }
                        else {
                            if ((_compound.Value.Kind == ChoiceKind.Value2)) {
                                r = this.ValuePropMatcher.Matcher.MatchCompound(_compound.Value.Value2);
                            }
                            else {
                                r = MatchResult.Fail;
                            }
                        }
                    }
                    else {
                        r = MatchResult.Fail;
                    }
                    // Returns the sub-matcher's failing result directly. On success, that result
                    // is folded into the initial successful result and returned below.
                    if ((r.Success == false)) {
                        return r;
                    }
                    _localBs = _localBs.Combine(r);
                }
                else {
                    _localBs = MatchResult.Fail;
                }
                return _localBs;
            }
        }
    }
}
