/*
 * Matches DB2-specific syntax tree nodes against structural patterns. Each nested matcher first
 * tests whether a compound node has one particular node type, then hands each of that node's
 * properties to a sub-matcher supplied through its constructor. Match produces one combined result
 * and stops at the first property that fails. MultiMatchCompound lazily yields every way the
 * properties can match, passing the running result through nested loops so that later properties
 * see what earlier ones bound. Optional properties follow one rule everywhere: a present value
 * with a specified sub-matcher is matched, both absent succeed unchanged, and any other pairing
 * fails; GenerateMatchinePattern writes the same structure out as text.
 */
#pragma warning disable
namespace Miberia.DB2.Sql.Ast.AMG
{
    using Zenletia.Common.Tools.Matching;
    using System.Diagnostics.CodeAnalysis;
    
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class Db2PaddedMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Yields each result under which a Db2Padded node's optional Not value agrees with
            /// NotPropMatcher, and yields nothing for any other node type. Because this is an
            /// iterator, no matching happens until the caller starts enumerating.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // curr holds the running result: it starts as currBs and is replaced by each
                // alternative just before that alternative is yielded.
                IMatchResult curr = currBs;
                // A node of another type ends the enumeration at once, without consulting the
                // property matcher.
                if ((compound is Db2Padded))
                {
                    Db2Padded cast = ((Db2Padded)(compound));
                    System.Collections.Generic.IEnumerable<IMatchResult> seq;
                    // When both the Not value and its sub-matcher are present, the atom is matched
                    // starting from curr, so bindings from earlier matching carry forward.
                    if (cast.Not.HasValue && this.NotPropMatcher.Specified)
                    {
                        seq = this.NotPropMatcher.Matcher.MultiMatchAtom(((Zenletia.Common.AST.Atom)(cast.Not.Value)), curr, ctxt);
                    }
                    else
                    {
                        // Control reaches here only when the two are not both present, so this
                        // test is true exactly when one side is present without the other. An
                        // example is a Not value on the node with no matcher specified for it.
                        // That pairing produces no results at all.
                        if (cast.Not.HasValue || this.NotPropMatcher.Specified)
                        {
                            yield break;
                        }
                        // When both are absent the property imposes nothing, and the incoming
                        // result passes through as the single alternative.
                        seq = MatchResult.SingleElementSequence(curr);
                    }
                    // Each alternative from the property is yielded as it is; with only one
                    // property there is nothing further to combine.
                    foreach (var _ in seq)
                    {
                        curr = _;
                        yield return curr;
                    }
                    yield break;
                }
                else
                {
                    yield break;
                }
            }
            
            /// <summary>
            /// Writes this matcher as text. With a sub-pattern P for Not, the output is (Db2Padded
            /// _: ((@`_.Not` :P))). The extra parentheses follow the same layout as the
            /// multi-property matchers, which join their property groups with &amp;.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2Padded _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Not` :");
                this.NotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches Db2PageSplit nodes by their single required SymmetricHighLow value.
        /// </summary>
        public class Db2PageSplitMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the node's SymmetricHighLow value, which is always matched through
            /// the atom entry points and never as a compound.
            /// </summary>
            private IMatcher SymmetricHighLowPropMatcher;
            
            /// <summary>
            /// Stores the property matcher. There is no optional wrapper, so the property must
            /// always satisfy this matcher.
            /// </summary>
            public Db2PageSplitMatcher(IMatcher SymmetricHighLowPropMatcher)
            {
                this.SymmetricHighLowPropMatcher = SymmetricHighLowPropMatcher;
            }
            
            /// <summary>
            /// Starts from a successful empty result and folds the property result in with Combine.
            /// A failing property result is returned as it is rather than replaced by
            /// MatchResult.Fail, so whatever it carries reaches the caller.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult rslt;
                if ((compound is Db2PageSplit))
                {
                    IMatchResult trslt;
                    Db2PageSplit cast = ((Db2PageSplit)(compound));
                    rslt = new MatchResult(true);
                    // The property is cast to Atom so that the sub-matcher's atom entry point is
                    // the one used.
                    trslt = this.SymmetricHighLowPropMatcher.MatchAtom(((Zenletia.Common.AST.Atom)(cast.SymmetricHighLow)));
                    if ((trslt.Success == false))
                    {
                        return trslt;
                    }
                    rslt = rslt.Combine(trslt);
                }
                else
                {
                    // A node of the wrong type fails without the sub-matcher being called.
                    rslt = MatchResult.Fail;
                }
                return rslt;
            }
            
            /// <summary>
            /// Yields one result for each way the sub-matcher accepts SymmetricHighLow, starting
            /// from currBs. If the sub-matcher yields no results, this method yields none either.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult curr = currBs;
                if ((compound is Db2PageSplit))
                {
                    Db2PageSplit cast = ((Db2PageSplit)(compound));
                    foreach (var _ in this.SymmetricHighLowPropMatcher.MultiMatchAtom(((Zenletia.Common.AST.Atom)(cast.SymmetricHighLow)), curr, ctxt))
                    {
                        curr = _;
                        yield return curr;
                    }
                    yield break;
                }
                else
                {
                    yield break;
                }
            }
            
            /// <summary>
            /// For a sub-pattern S the output is (Db2PageSplit _: ((@`_.SymmetricHighLow` :S))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2PageSplit _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SymmetricHighLow` :");
                this.SymmetricHighLowPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches Db2PartitionByIndexElement nodes on three properties in a fixed order: the
        /// required IntegerValue compound, the optional Value compound and the Options sequence.
        /// </summary>
        public class Db2PartitionByIndexElementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the required IntegerValue, which is matched as a compound.
            /// </summary>
            private IMatcher IntegerValuePropMatcher;
            
            /// <summary>
            /// Optional sub-matcher. Its Specified flag is compared with whether the node carries a
            /// Value, and its Matcher is used only when both are present.
            /// </summary>
            private OptionMatcher ValuePropMatcher;
            
            /// <summary>
            /// Matches the Options list as a sequence, starting at position 0 in both Match and
            /// MultiMatchCompound.
            /// </summary>
            private ISeqMatcher<IDb2PartitionByIndexElementOption> OptionsPropMatcher;
            
            public Db2PartitionByIndexElementMatcher(IMatcher IntegerValuePropMatcher, OptionMatcher ValuePropMatcher, ISeqMatcher<IDb2PartitionByIndexElementOption> OptionsPropMatcher)
            {
                this.IntegerValuePropMatcher = IntegerValuePropMatcher;
                this.ValuePropMatcher = ValuePropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }
            
            /// <summary>
            /// Checks the properties in order and returns at the first failure, so once an earlier
            /// property fails the later ones are never evaluated. On success the result is the
            /// Combine of all three, applied in the order IntegerValue, Value, Options.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult rslt;
                if ((compound is Db2PartitionByIndexElement))
                {
                    IMatchResult trslt;
                    Db2PartitionByIndexElement cast = ((Db2PartitionByIndexElement)(compound));
                    rslt = new MatchResult(true);
                    trslt = this.IntegerValuePropMatcher.MatchCompound(((Zenletia.Common.AST.ICompound)(cast.IntegerValue)));
                    if ((trslt.Success == false))
                    {
                        return trslt;
                    }
                    rslt = rslt.Combine(trslt);
                    // When a Value is present and a matcher is specified, the stored compound is
                    // matched.
                    if (cast.Value.HasValue && this.ValuePropMatcher.Specified)
                    {
                        trslt = this.ValuePropMatcher.Matcher.MatchCompound(((Zenletia.Common.AST.ICompound)(cast.Value.Value)));
                    }
                    else
                    {
                        // Both absent counts as success with nothing to add: a node with no Value,
                        // checked by a matcher built without one, passes this step. A Value with
                        // no matcher, or a matcher with no Value, fails the whole match.
                        if ((cast.Value.HasValue == false) && (this.ValuePropMatcher.Specified == false))
                        {
                            trslt = new MatchResult(true);
                        }
                        else
                        {
                            trslt = MatchResult.Fail;
                        }
                    }
                    if ((trslt.Success == false))
                    {
                        return trslt;
                    }
                    rslt = rslt.Combine(trslt);
                    // Sequence matching starts at index 0; how much of the list must be consumed
                    // is left to the sequence matcher.
                    trslt = this.OptionsPropMatcher.Match(0, ((Zenletia.Common.AST.ISequence<IDb2PartitionByIndexElementOption>)(cast.Options)));
                    if ((trslt.Success == false))
                    {
                        return trslt;
                    }
                    rslt = rslt.Combine(trslt);
                }
                else
                {
                    rslt = MatchResult.Fail;
                }
                return rslt;
            }
            
            /// <summary>
            /// Enumerates every combination of alternatives through nested loops: for each
            /// IntegerValue result, each Value result built on it, then each Options result built
            /// on that one. For example, 2 IntegerValue results, 1 Value result for each and 3
            /// Options results for each yield 2 × 1 × 3 = 6 results, in that nesting order.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult curr = currBs;
                if ((compound is Db2PartitionByIndexElement))
                {
                    Db2PartitionByIndexElement cast = ((Db2PartitionByIndexElement)(compound));
                    foreach (var _ in this.IntegerValuePropMatcher.MultiMatchCompound(((Zenletia.Common.AST.ICompound)(cast.IntegerValue)), curr, ctxt))
                    {
                        curr = _;
                        System.Collections.Generic.IEnumerable<IMatchResult> seq;
                        // The Value alternatives are worked out separately for each IntegerValue
                        // result, because each call starts from the current value of curr.
                        if (cast.Value.HasValue && this.ValuePropMatcher.Specified)
                        {
                            seq = this.ValuePropMatcher.Matcher.MultiMatchCompound(((Zenletia.Common.AST.ICompound)(cast.Value.Value)), curr, ctxt);
                        }
                        else
                        {
                            if ((cast.Value.HasValue == false) && (this.ValuePropMatcher.Specified == false))
                            {
                                seq = MatchResult.SingleElementSequence(curr);
                            }
                            else
                            {
                                // A mismatch between Value and its matcher leaves the outer loop.
                                // The mismatch depends only on the node and the matcher, so it
                                // already happens on the first IntegerValue result; nothing has
                                // been yielded yet and nothing will be.
                                break;
                            }
                        }
                        foreach (var valueResult in seq)
                        {
                            // curr is reset from each Value alternative before Options are
                            // matched, so a binding from a previous Options branch does not carry
                            // into the next branch.
                            curr = valueResult;
                            foreach (var optionsResult in this.OptionsPropMatcher.MultiMatch(0, ((Zenletia.Common.AST.ISequence<IDb2PartitionByIndexElementOption>)(cast.Options)), curr, ctxt))
                            {
                                curr = optionsResult;
                                yield return curr;
                            }
                        }
                    }
                    yield break;
                }
                else
                {
                    yield break;
                }
            }
            
            /// <summary>
            /// Property groups are joined with &amp;. With sub-patterns A, B and C the output is
            /// (Db2PartitionByIndexElement _: ((@`_.IntegerValue` :A)&amp;(@`_.Value`
            /// :B)&amp;(@`_.Options` :C))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2PartitionByIndexElement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.IntegerValue` :");
                this.IntegerValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                this.ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                this.OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches Db2PartitionByIndexOption nodes on an optional Range atom followed by the
        /// Elements sequence.
        /// </summary>
        public class Db2PartitionByIndexOptionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Optional sub-matcher for Range, which is matched as an atom when both the value and
            /// the matcher are present.
            /// </summary>
            private OptionMatcher RangePropMatcher;
            
            /// <summary>
            /// Matches the Elements list of Db2PartitionByIndexElement nodes as a sequence,
            /// starting at position 0.
            /// </summary>
            private ISeqMatcher<Db2PartitionByIndexElement> ElementsPropMatcher;
            
            public Db2PartitionByIndexOptionMatcher(OptionMatcher RangePropMatcher, ISeqMatcher<Db2PartitionByIndexElement> ElementsPropMatcher)
            {
                this.RangePropMatcher = RangePropMatcher;
                this.ElementsPropMatcher = ElementsPropMatcher;
            }
            
            /// <summary>
            /// Range is checked before Elements, and the first failing step is returned at once. On
            /// success the two step results are combined in that order.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult rslt;
                if ((compound is Db2PartitionByIndexOption))
                {
                    IMatchResult trslt;
                    Db2PartitionByIndexOption cast = ((Db2PartitionByIndexOption)(compound));
                    rslt = new MatchResult(true);
                    // Range is matched only when the node has one and a sub-matcher was specified
                    // for it.
                    if (cast.Range.HasValue && this.RangePropMatcher.Specified)
                    {
                        trslt = this.RangePropMatcher.Matcher.MatchAtom(((Zenletia.Common.AST.Atom)(cast.Range.Value)));
                    }
                    else
                    {
                        // If neither side has a Range the step succeeds without adding anything;
                        // if only one side has one, the node fails.
                        if ((cast.Range.HasValue == false) && (this.RangePropMatcher.Specified == false))
                        {
                            trslt = new MatchResult(true);
                        }
                        else
                        {
                            trslt = MatchResult.Fail;
                        }
                    }
                    if ((trslt.Success == false))
                    {
                        return trslt;
                    }
                    rslt = rslt.Combine(trslt);
                    // Elements is reached only when the Range step has succeeded.
                    trslt = this.ElementsPropMatcher.Match(0, ((Zenletia.Common.AST.ISequence<Db2PartitionByIndexElement>)(cast.Elements)));
                    if ((trslt.Success == false))
                    {
                        return trslt;
                    }
                    rslt = rslt.Combine(trslt);
                }
                else
                {
                    rslt = MatchResult.Fail;
                }
                return rslt;
            }
            
            /// <summary>
            /// The optional Range rule is checked once, before any looping, because it does not
            /// depend on earlier results; a mismatch ends the enumeration before anything is
            /// yielded. Each Range alternative then becomes the starting point for the Elements
            /// sequence matcher.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult curr = currBs;
                if ((compound is Db2PartitionByIndexOption))
                {
                    Db2PartitionByIndexOption cast = ((Db2PartitionByIndexOption)(compound));
                    System.Collections.Generic.IEnumerable<IMatchResult> seq;
                    if (cast.Range.HasValue && this.RangePropMatcher.Specified)
                    {
                        seq = this.RangePropMatcher.Matcher.MultiMatchAtom(((Zenletia.Common.AST.Atom)(cast.Range.Value)), curr, ctxt);
                    }
                    else
                    {
                        if ((cast.Range.HasValue == false) && (this.RangePropMatcher.Specified == false))
                        {
                            seq = MatchResult.SingleElementSequence(curr);
                        }
                        else
                        {
                            yield break;
                        }
                    }
                    foreach (var _ in seq)
                    {
                        curr = _;
                        // For each Range alternative, every way the Elements sequence can match
                        // from index 0 is yielded. So 2 Range alternatives with 2 Elements results
                        // each give 4 results.
                        foreach (var elementsResult in this.ElementsPropMatcher.MultiMatch(0, ((Zenletia.Common.AST.ISequence<Db2PartitionByIndexElement>)(cast.Elements)), curr, ctxt))
                        {
                            curr = elementsResult;
                            yield return curr;
                        }
                    }
                    yield break;
                }
                else
                {
                    yield break;
                }
            }
            
            /// <summary>
            /// With sub-patterns R and E the output is (Db2PartitionByIndexOption _: ((@`_.Range`
            /// :R)&amp;(@`_.Elements` :E))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2PartitionByIndexOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Range` :");
                this.RangePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Elements` :");
                this.ElementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches Db2Partitioned nodes on the optional Not atom alone, using the same
        /// present/absent rule as the padded matcher.
        /// </summary>
        public class Db2PartitionedMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Optional sub-matcher for Not. Whether it is specified must agree with whether the
            /// node carries a Not value.
            /// </summary>
            private OptionMatcher NotPropMatcher;
            
            public Db2PartitionedMatcher(OptionMatcher NotPropMatcher)
            {
                this.NotPropMatcher = NotPropMatcher;
            }
            
            /// <summary>
            /// The type test comes first; then the single optional property decides the match, and
            /// on success its result is combined into a fresh successful result.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult rslt;
                if ((compound is Db2Partitioned))
                {
                    IMatchResult trslt;
                    Db2Partitioned cast = ((Db2Partitioned)(compound));
                    rslt = new MatchResult(true);
                    if (cast.Not.HasValue && this.NotPropMatcher.Specified)
                    {
                        trslt = this.NotPropMatcher.Matcher.MatchAtom(((Zenletia.Common.AST.Atom)(cast.Not.Value)));
                    }
                    else
                    {
                        // Both absent: success with nothing to add. A Not value without a matcher,
                        // or a matcher without a value, fails.
                        if ((cast.Not.HasValue == false) && (this.NotPropMatcher.Specified == false))
                        {
                            trslt = new MatchResult(true);
                        }
                        else
                        {
                            trslt = MatchResult.Fail;
                        }
                    }
                    if ((trslt.Success == false))
                    {
                        return trslt;
                    }
                    rslt = rslt.Combine(trslt);
                }
                else
                {
                    rslt = MatchResult.Fail;
                }
                return rslt;
            }
            
            /// <summary>
            /// Yields nothing for another node type or for a present/absent mismatch. Otherwise it
            /// yields each alternative from the Not matcher, or the incoming result once when both
            /// are absent.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult curr = currBs;
                if ((compound is Db2Partitioned))
                {
                    Db2Partitioned cast = ((Db2Partitioned)(compound));
                    System.Collections.Generic.IEnumerable<IMatchResult> seq;
                    if (cast.Not.HasValue && this.NotPropMatcher.Specified)
                    {
                        seq = this.NotPropMatcher.Matcher.MultiMatchAtom(((Zenletia.Common.AST.Atom)(cast.Not.Value)), curr, ctxt);
                    }
                    else
                    {
                        if ((cast.Not.HasValue == false) && (this.NotPropMatcher.Specified == false))
                        {
                            seq = MatchResult.SingleElementSequence(curr);
                        }
                        else
                        {
                            yield break;
                        }
                    }
                    foreach (var _ in seq)
                    {
                        curr = _;
                        yield return curr;
                    }
                    yield break;
                }
                else
                {
                    yield break;
                }
            }
            
            /// <summary>
            /// For a sub-pattern N the output is (Db2Partitioned _: ((@`_.Not` :N))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2Partitioned _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Not` :");
                this.NotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches Db2PiecesizeInteger nodes on a required IntegerValue compound followed by a
        /// required SizeKind atom.
        /// </summary>
        public class Db2PiecesizeIntegerMatcher : BaseTypeMatcher
        {
            private IMatcher IntegerValuePropMatcher;
            
            private IMatcher SizeKindPropMatcher;
            
            public Db2PiecesizeIntegerMatcher(IMatcher IntegerValuePropMatcher, IMatcher SizeKindPropMatcher)
            {
                this.IntegerValuePropMatcher = IntegerValuePropMatcher;
                this.SizeKindPropMatcher = SizeKindPropMatcher;
            }
            
            /// <summary>
            /// Checks IntegerValue and then SizeKind, returning the first failing result unchanged.
            /// On success both results are combined, in that order.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult rslt;
                if ((compound is Db2PiecesizeInteger))
                {
                    IMatchResult trslt;
                    Db2PiecesizeInteger cast = ((Db2PiecesizeInteger)(compound));
                    rslt = new MatchResult(true);
                    trslt = this.IntegerValuePropMatcher.MatchCompound(((Zenletia.Common.AST.ICompound)(cast.IntegerValue)));
                    if ((trslt.Success == false))
                    {
                        return trslt;
                    }
                    rslt = rslt.Combine(trslt);
                    // SizeKind is matched only after IntegerValue has succeeded, and it is matched
                    // as an atom.
                    trslt = this.SizeKindPropMatcher.MatchAtom(((Zenletia.Common.AST.Atom)(cast.SizeKind)));
                    if ((trslt.Success == false))
                    {
                        return trslt;
                    }
                    rslt = rslt.Combine(trslt);
                }
                else
                {
                    rslt = MatchResult.Fail;
                }
                return rslt;
            }
            
            /// <summary>
            /// For each IntegerValue alternative, every SizeKind alternative is tried from that
            /// point, so the results are the pairwise combinations in that nesting order. If either
            /// sub-matcher yields nothing, the whole enumeration is empty.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult curr = currBs;
                if ((compound is Db2PiecesizeInteger))
                {
                    Db2PiecesizeInteger cast = ((Db2PiecesizeInteger)(compound));
                    foreach (var _ in this.IntegerValuePropMatcher.MultiMatchCompound(((Zenletia.Common.AST.ICompound)(cast.IntegerValue)), curr, ctxt))
                    {
                        curr = _;
                        foreach (var sizeKindResult in this.SizeKindPropMatcher.MultiMatchAtom(((Zenletia.Common.AST.Atom)(cast.SizeKind)), curr, ctxt))
                        {
                            curr = sizeKindResult;
                            yield return curr;
                        }
                    }
                    yield break;
                }
                else
                {
                    yield break;
                }
            }
            
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2PiecesizeInteger _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.IntegerValue` :");
                this.IntegerValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SizeKind` :");
                this.SizeKindPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches Db2Priqty nodes by their single required IntegerValue compound.
        /// </summary>
        public class Db2PriqtyMatcher : BaseTypeMatcher
        {
            private IMatcher IntegerValuePropMatcher;
            
            public Db2PriqtyMatcher(IMatcher IntegerValuePropMatcher)
            {
                this.IntegerValuePropMatcher = IntegerValuePropMatcher;
            }
            
            /// <summary>
            /// Succeeds only when the node is a Db2Priqty and IntegerValue matches; a failing
            /// property result is returned as it is.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult rslt;
                if ((compound is Db2Priqty))
                {
                    IMatchResult trslt;
                    Db2Priqty cast = ((Db2Priqty)(compound));
                    rslt = new MatchResult(true);
                    trslt = this.IntegerValuePropMatcher.MatchCompound(((Zenletia.Common.AST.ICompound)(cast.IntegerValue)));
                    if ((trslt.Success == false))
                    {
                        return trslt;
                    }
                    rslt = rslt.Combine(trslt);
                }
                else
                {
                    rslt = MatchResult.Fail;
                }
                return rslt;
            }
            
            /// <summary>
            /// Yields each IntegerValue alternative as it is, starting from currBs; a node of
            /// another type yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult curr = currBs;
                if ((compound is Db2Priqty))
                {
                    Db2Priqty cast = ((Db2Priqty)(compound));
                    foreach (var _ in this.IntegerValuePropMatcher.MultiMatchCompound(((Zenletia.Common.AST.ICompound)(cast.IntegerValue)), curr, ctxt))
                    {
                        curr = _;
                        yield return curr;
                    }
                    yield break;
                }
                else
                {
                    yield break;
                }
            }
            
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2Priqty _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.IntegerValue` :");
                this.IntegerValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Has no property sub-matchers: the node type alone decides the match.
        /// </summary>
        public class Db2RandomOptionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Any Db2RandomOption node succeeds with a fresh successful result, and nothing else
            /// is combined into it.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult rslt;
                if ((compound is Db2RandomOption))
                {
                    Db2RandomOption cast = ((Db2RandomOption)(compound));
                    rslt = new MatchResult(true);
                }
                else
                {
                    rslt = MatchResult.Fail;
                }
                return rslt;
            }
            
            /// <summary>
            /// For a matching node the incoming result is yielded exactly once, adding no
            /// alternatives and no bindings; any other node yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult curr = currBs;
                if ((compound is Db2RandomOption))
                {
                    Db2RandomOption cast = ((Db2RandomOption)(compound));
                    yield return curr;
                    yield break;
                }
                else
                {
                    yield break;
                }
            }
            
            /// <summary>
            /// With no properties the pattern is just (Db2RandomOption _), with no colon and no
            /// property groups.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2RandomOption _");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches Db2ReverseScans nodes by their single required AllowDisallow value.
        /// </summary>
        public class Db2ReverseScansMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for AllowDisallow, which is always matched through the atom entry
            /// points.
            /// </summary>
            private IMatcher AllowDisallowPropMatcher;
            
            public Db2ReverseScansMatcher(IMatcher AllowDisallowPropMatcher)
            {
                this.AllowDisallowPropMatcher = AllowDisallowPropMatcher;
            }
            
            /// <summary>
            /// The type test is followed by the single property match; a failing property result is
            /// returned unchanged instead of MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult rslt;
                if ((compound is Db2ReverseScans))
                {
                    IMatchResult trslt;
                    Db2ReverseScans cast = ((Db2ReverseScans)(compound));
                    rslt = new MatchResult(true);
                    trslt = this.AllowDisallowPropMatcher.MatchAtom(((Zenletia.Common.AST.Atom)(cast.AllowDisallow)));
                    if ((trslt.Success == false))
                    {
                        return trslt;
                    }
                    rslt = rslt.Combine(trslt);
                }
                else
                {
                    rslt = MatchResult.Fail;
                }
                return rslt;
            }
            
            /// <summary>
            /// Each accepted AllowDisallow alternative, starting from currBs, is yielded directly.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult curr = currBs;
                if ((compound is Db2ReverseScans))
                {
                    Db2ReverseScans cast = ((Db2ReverseScans)(compound));
                    foreach (var _ in this.AllowDisallowPropMatcher.MultiMatchAtom(((Zenletia.Common.AST.Atom)(cast.AllowDisallow)), curr, ctxt))
                    {
                        curr = _;
                        yield return curr;
                    }
                    yield break;
                }
                else
                {
                    yield break;
                }
            }
            
            /// <summary>
            /// For a sub-pattern A the output is (Db2ReverseScans _: ((@`_.AllowDisallow` :A))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2ReverseScans _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AllowDisallow` :");
                this.AllowDisallowPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches Db2Secqty nodes by their single required IntegerValue compound, in the same way
        /// as the Db2Priqty matcher.
        /// </summary>
        public class Db2SecqtyMatcher : BaseTypeMatcher
        {
            private IMatcher IntegerValuePropMatcher;
            
            public Db2SecqtyMatcher(IMatcher IntegerValuePropMatcher)
            {
                this.IntegerValuePropMatcher = IntegerValuePropMatcher;
            }
            
            /// <summary>
            /// The node must be a Db2Secqty and its IntegerValue must match; otherwise the failing
            /// result is returned.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult rslt;
                if ((compound is Db2Secqty))
                {
                    IMatchResult trslt;
                    Db2Secqty cast = ((Db2Secqty)(compound));
                    rslt = new MatchResult(true);
                    trslt = this.IntegerValuePropMatcher.MatchCompound(((Zenletia.Common.AST.ICompound)(cast.IntegerValue)));
                    if ((trslt.Success == false))
                    {
                        return trslt;
                    }
                    rslt = rslt.Combine(trslt);
                }
                else
                {
                    rslt = MatchResult.Fail;
                }
                return rslt;
            }
            
            /// <summary>
            /// Yields each IntegerValue alternative, starting from currBs, for a Db2Secqty node,
            /// and nothing for any other node.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult curr = currBs;
                if ((compound is Db2Secqty))
                {
                    Db2Secqty cast = ((Db2Secqty)(compound));
                    foreach (var _ in this.IntegerValuePropMatcher.MultiMatchCompound(((Zenletia.Common.AST.ICompound)(cast.IntegerValue)), curr, ctxt))
                    {
                        curr = _;
                        yield return curr;
                    }
                    yield break;
                }
                else
                {
                    yield break;
                }
            }
            
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2Secqty _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.IntegerValue` :");
                this.IntegerValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches Db2SpecificationOnly nodes on their type alone, with no property sub-matchers.
        /// </summary>
        public class Db2SpecificationOnlyMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Returns a fresh successful result for a Db2SpecificationOnly node and
            /// MatchResult.Fail for any other node.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult rslt;
                if ((compound is Db2SpecificationOnly))
                {
                    Db2SpecificationOnly cast = ((Db2SpecificationOnly)(compound));
                    rslt = new MatchResult(true);
                }
                else
                {
                    rslt = MatchResult.Fail;
                }
                return rslt;
            }
            
            /// <summary>
            /// Yields the incoming result once for a matching node, leaving it unchanged, and
            /// yields nothing for any other node.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult curr = currBs;
                if ((compound is Db2SpecificationOnly))
                {
                    Db2SpecificationOnly cast = ((Db2SpecificationOnly)(compound));
                    yield return curr;
                    yield break;
                }
                else
                {
                    yield break;
                }
            }
            
            /// <summary>
            /// Without properties the pattern is just (Db2SpecificationOnly _).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2SpecificationOnly _");
                builder.Append(")");
            }
        }
        
        public partial class Db2UsingSpecificationMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the node's required Value, which is matched as a compound rather
            /// than an atom.
            /// </summary>
            private IMatcher ValuePropMatcher;
            
            public Db2UsingSpecificationMatcher(IMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
            }
            
            /// <summary>
            /// Succeeds only for a Db2UsingSpecification node whose Value matches. A failing Value
            /// result is returned as it is, and a success is combined into a fresh successful
            /// result.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult rslt;
                if ((compound is Db2UsingSpecification))
                {
                    IMatchResult trslt;
                    Db2UsingSpecification cast = ((Db2UsingSpecification)(compound));
                    rslt = new MatchResult(true);
                    trslt = this.ValuePropMatcher.MatchCompound(((Zenletia.Common.AST.ICompound)(cast.Value)));
                    if ((trslt.Success == false))
                    {
                        return trslt;
                    }
                    rslt = rslt.Combine(trslt);
                }
                else
                {
                    rslt = MatchResult.Fail;
                }
                return rslt;
            }
        }
    }
}
