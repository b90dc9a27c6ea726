/*
 * Matches AST nodes such as OraReferencePartitioning, OraStoreIn and OraSystemPartitioning against
 * patterns built from smaller matchers, with one matcher class per node type nested in
 * MatcherProcessor. Property matchers arrive through the constructors and are kept in private
 * fields. The node type is tested first, and a wrong type never matches. Match checks properties
 * in declaration order and returns the first failure. MultiMatchCompound lazily enumerates
 * alternative results, and the result reached for one property becomes the starting result for the
 * next. GenerateMatchinePattern renders the same structure as pattern text.
 */
using Zenletia.Common.AST;
#pragma warning disable 109

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        public partial class OraReadOnlyClauseMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Lazily yields each alternative result for a read-only clause. As an iterator,
            /// nothing runs until the caller enumerates it. A node of any other type yields an
            /// empty sequence rather than a failure result.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult r = currBs;
                // The is test is false for a null compound too, so null also yields nothing.
                if (compound is global::Miberia.Ora.Sql.Ast.OraReadOnlyClause)
                {
                    var c = (global::Miberia.Ora.Sql.Ast.OraReadOnlyClause)compound;
                    // The keyword is matched with MultiMatchAtom rather than MultiMatchCompound.
                    // Every result produced for it, starting from currBs, is passed straight out,
                    // so zero results there means zero results here.
                    foreach (var bs in OnlyOrWriteKeywordPropMatcher.MultiMatchAtom(c.OnlyOrWriteKeyword, r, ctxt))
                    {
                        // Reassigning r does not change the enumeration already running, because
                        // MultiMatchAtom received the earlier value once as an argument.
                        r = bs;
                        yield return r;
                    }
                }
            }

            /// <summary>
            /// Writes the text form of this matcher around the keyword sub-pattern. If the
            /// sub-matcher writes K, the builder receives (OraReadOnlyClause _:
            /// ((@`_.OnlyOrWriteKeyword` :K))). Its three opening parentheses pair with the three
            /// closing Appends below.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraReadOnlyClause _");
                builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.OnlyOrWriteKeyword` :");
                        // The sub-matcher appends into the same builder, so its text lands between
                        // the property label and the closing parenthesis.
                        OnlyOrWriteKeywordPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }


        public partial class OraReferencePartitioningMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the ConstraintName property, consulted for every node of the right type,
            /// unlike the optional sequence below.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher ConstraintNamePropMatcher;
            /// <summary>
            /// Wrapper for the optional ReferencePartitioningDescSequence property. Specified tells
            /// whether the pattern expects the property to be present, and Matcher is the inner
            /// matcher used only when both sides have it.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher ReferencePartitioningDescSequencePropMatcher;

            // Constructor
            public OraReferencePartitioningMatcher(Zenletia.Common.Tools.Matching.IMatcher ConstraintNamePropMatcher, 
                                 Zenletia.Common.Tools.Matching.OptionMatcher ReferencePartitioningDescSequencePropMatcher)
            {
                // Both matchers are stored as given and are read later by Match,
                // MultiMatchCompound and GenerateMatchinePattern.
                this.ConstraintNamePropMatcher = ConstraintNamePropMatcher;
                this.ReferencePartitioningDescSequencePropMatcher = ReferencePartitioningDescSequencePropMatcher;
            }
            // Exact Matching Support
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                // Exact match. It starts from a successful result, folds in each property's result
                // with Combine, and stops at the first property that fails.
                Zenletia.Common.Tools.Matching.IMatchResult r;
                if (compound is global::Miberia.Ora.Sql.Ast.OraReferencePartitioning)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult partialResult;
                    var c = (global::Miberia.Ora.Sql.Ast.OraReferencePartitioning)compound;
                    // Seed result. A node whose properties all succeed returns this seed combined
                    // with each partial result in turn.
                    r = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Depth Matching
                    partialResult = ConstraintNamePropMatcher.MatchCompound(c.ConstraintName);
                    // On failure the partial result itself is returned instead of r, so anything
                    // combined before this point is dropped.
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    // Combine runs only after the success check, so r accumulates successful
                    // partial results only.
                    r = r.Combine(partialResult);
                    // Presence on the node and Specified on the pattern must agree. If both are
                    // present, the value goes to the inner matcher. If both are absent, the step
                    // succeeds without calling it. Either mismatch fails. For example, a node
                    // without a desc sequence checked against a pattern that specifies one lands
                    // in the final else and returns Fail.
                    if (c.ReferencePartitioningDescSequence.HasValue && ReferencePartitioningDescSequencePropMatcher.Specified)
                    {
                        partialResult = ReferencePartitioningDescSequencePropMatcher.Matcher.MatchCompound(c.ReferencePartitioningDescSequence.Value);
                    }
                    else if (!c.ReferencePartitioningDescSequence.HasValue && !ReferencePartitioningDescSequencePropMatcher.Specified)
                    {
                        // Nothing to compare on either side, so a fresh success is combined in.
                        partialResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        partialResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    r = r.Combine(partialResult);
                }
                else
                {
                    // Any compound that is not an OraReferencePartitioning fails outright,
                    // including null, for which the is test is false.
                    r = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return r;
            }
            /// <summary>
            /// Lazily enumerates combined results. For each alternative from the ConstraintName
            /// matcher, it enumerates the alternatives for the optional sequence. So two constraint
            /// results with three sequence results each yield six in total. A wrong node type
            /// yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var r = currBs;
                if (compound is global::Miberia.Ora.Sql.Ast.OraReferencePartitioning)
                {
                    var c = (global::Miberia.Ora.Sql.Ast.OraReferencePartitioning)compound;
                    // currBs enters as the starting result. Each bs0 then becomes the starting
                    // result for the sequence property.
                    foreach (var bs0 in ConstraintNamePropMatcher.MultiMatchCompound(c.ConstraintName, r, ctxt))
                    {
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bsSeq1;
                        r = bs0;
                        // Same presence rule as in Match. It is evaluated again for every bs0,
                        // although only the node and the pattern decide it.
                        if (c.ReferencePartitioningDescSequence.HasValue && ReferencePartitioningDescSequencePropMatcher.Specified)
                        {
                            bsSeq1 = ReferencePartitioningDescSequencePropMatcher.Matcher.MultiMatchCompound(c.ReferencePartitioningDescSequence.Value, r, ctxt);
                        }
                        else if (!c.ReferencePartitioningDescSequence.HasValue && !ReferencePartitioningDescSequencePropMatcher.Specified)
                        {
                            // Both sides absent: the current result is wrapped as the single
                            // alternative, so each bs0 is yielded as it is.
                            bsSeq1 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(r);
                        }
                        else 
                        {
                            // A mismatch leaves the outer loop. The condition does not depend on
                            // bs0, so it already fails on the first pass, after the ConstraintName
                            // matcher has produced one alternative. Nothing is ever yielded for
                            // such a node.
                            break;
                        }
                        // Every alternative of the inner sequence is yielded before the outer loop
                        // asks for its next bs0, which gives depth-first order.
                        foreach (var bs in bsSeq1)
                        {
                            // r only carries the value just yielded; bsSeq1 was already created
                            // with the earlier r.
                            r = bs;
                            yield return r;
                        }
                    }
                }
            }

            /// <summary>
            /// Renders the two property sub-patterns joined by &amp;. With sub-patterns A and B the
            /// text is (OraReferencePartitioning _: ((@`_.ConstraintName`
            /// :A)&amp;(@`_.ReferencePartitioningDescSequence` :B))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraReferencePartitioning _");
                builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.ConstraintName` :");
                        ConstraintNamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.ReferencePartitioningDescSequence` :");
                        // The OptionMatcher writes its own text here, whether or not its option is
                        // specified.
                        ReferencePartitioningDescSequencePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }


        public partial class OraReferencePartitioningDescMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Both properties of OraReferencePartitioningDesc are optional, so both matchers are
            /// OptionMatcher wrappers that follow the same presence rule.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher PartitionNamePropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher TablePartitionDescriptionPropMatcher;

            // Constructor
            public OraReferencePartitioningDescMatcher(Zenletia.Common.Tools.Matching.OptionMatcher PartitionNamePropMatcher, 
                                 Zenletia.Common.Tools.Matching.OptionMatcher TablePartitionDescriptionPropMatcher)
            {
                // Stored in constructor order. The match methods consult PartitionName first and
                // TablePartitionDescription second.
                this.PartitionNamePropMatcher = PartitionNamePropMatcher;
                this.TablePartitionDescriptionPropMatcher = TablePartitionDescriptionPropMatcher;
            }
            // Exact Matching Support
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                // Exact match over the two optional properties in order. If PartitionName fails,
                // the method returns before TablePartitionDescription is examined.
                Zenletia.Common.Tools.Matching.IMatchResult r;
                if (compound is global::Miberia.Ora.Sql.Ast.OraReferencePartitioningDesc)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult partialResult;
                    var c = (global::Miberia.Ora.Sql.Ast.OraReferencePartitioningDesc)compound;
                    r = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Depth Matching
                    if (c.PartitionName.HasValue && PartitionNamePropMatcher.Specified)
                    {
                        // Both sides present: the unwrapped value goes to the inner matcher, whose
                        // result decides this step.
                        partialResult = PartitionNamePropMatcher.Matcher.MatchCompound(c.PartitionName.Value);
                    }
                    else if (!c.PartitionName.HasValue && !PartitionNamePropMatcher.Specified)
                    {
                        partialResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        // Presence mismatch fails. A node with a partition name checked against a
                        // pattern that leaves it unspecified ends here, and so does the reverse
                        // case.
                        partialResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    r = r.Combine(partialResult);
                    // The second optional property is checked with the same four-way rule, only
                    // after PartitionName has succeeded.
                    if (c.TablePartitionDescription.HasValue && TablePartitionDescriptionPropMatcher.Specified)
                    {
                        partialResult = TablePartitionDescriptionPropMatcher.Matcher.MatchCompound(c.TablePartitionDescription.Value);
                    }
                    else if (!c.TablePartitionDescription.HasValue && !TablePartitionDescriptionPropMatcher.Specified)
                    {
                        partialResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        partialResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    // A failure here returns the failing partial result, so the success already
                    // combined from PartitionName is lost.
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    r = r.Combine(partialResult);
                }
                else
                {
                    // A wrong node type or a null compound fails without consulting either
                    // property matcher.
                    r = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return r;
            }
            /// <summary>
            /// Lazy enumeration over the two optional properties. The PartitionName presence check
            /// runs before any result is yielded.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var r = currBs;
                if (compound is global::Miberia.Ora.Sql.Ast.OraReferencePartitioningDesc)
                {
                    var c = (global::Miberia.Ora.Sql.Ast.OraReferencePartitioningDesc)compound;
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bsSeq0;
                    if (c.PartitionName.HasValue && PartitionNamePropMatcher.Specified)
                    {
                        bsSeq0 = PartitionNamePropMatcher.Matcher.MultiMatchCompound(c.PartitionName.Value, r, ctxt);
                    }
                    else if (!c.PartitionName.HasValue && !PartitionNamePropMatcher.Specified)
                    {
                        // PartitionName absent on both sides: currBs is wrapped as the sole
                        // alternative, so the loop below still runs once.
                        bsSeq0 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(r);
                    }
                    else 
                    {
                        // A PartitionName mismatch ends the iterator at once with an empty
                        // sequence, and no inner matcher is called.
                        yield break;
                    }
                    foreach (var bs0 in bsSeq0)
                    {
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bsSeq1;
                        // r is reset to the outer alternative on each pass, so the inner results
                        // of one bs0 do not become the start of the next.
                        r = bs0;
                        if (c.TablePartitionDescription.HasValue && TablePartitionDescriptionPropMatcher.Specified)
                        {
                            bsSeq1 = TablePartitionDescriptionPropMatcher.Matcher.MultiMatchCompound(c.TablePartitionDescription.Value, r, ctxt);
                        }
                        else if (!c.TablePartitionDescription.HasValue && !TablePartitionDescriptionPropMatcher.Specified)
                        {
                            bsSeq1 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(r);
                        }
                        else 
                        {
                            // A TablePartitionDescription mismatch leaves the loop. By then
                            // PartitionName's sequence has supplied one alternative, but nothing
                            // is yielded.
                            break;
                        }
                        // Inner alternatives are yielded in full before the next PartitionName
                        // alternative is requested.
                        foreach (var bs in bsSeq1)
                        {
                            r = bs;
                            yield return r;
                        }
                    }
                }
            }

            /// <summary>
            /// Same two-property layout as the OraReferencePartitioning pattern, with PartitionName
            /// and TablePartitionDescription joined by &amp;.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraReferencePartitioningDesc _");
                builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.PartitionName` :");
                        PartitionNamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.TablePartitionDescription` :");
                        TablePartitionDescriptionPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }


        public partial class OraReferencePartitioningDescSequenceMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher over OraReferencePartitioningDesc elements. It is handed the whole
            /// PartitioningDescSequence value and a leading 0 rather than one element at a time.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ISeqMatcher<OraReferencePartitioningDesc> PartitioningDescSequencePropMatcher;

            // Constructor
            public OraReferencePartitioningDescSequenceMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<OraReferencePartitioningDesc> PartitioningDescSequencePropMatcher)
            {
                this.PartitioningDescSequencePropMatcher = PartitioningDescSequencePropMatcher;
            }
            // Exact Matching Support
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                // Exact match passes the whole sequence to the sequence matcher. Its result is
                // returned as is on failure, or combined into the seed on success.
                Zenletia.Common.Tools.Matching.IMatchResult r;
                if (compound is global::Miberia.Ora.Sql.Ast.OraReferencePartitioningDescSequence)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult partialResult;
                    var c = (global::Miberia.Ora.Sql.Ast.OraReferencePartitioningDescSequence)compound;
                    r = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Depth Matching
                    partialResult = PartitioningDescSequencePropMatcher.Match(0, c.PartitioningDescSequence);
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    r = r.Combine(partialResult);
                }
                else
                {
                    r = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return r;
            }
            /// <summary>
            /// Yields every alternative the sequence matcher produces, each built from currBs. A
            /// wrong node type yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult r = currBs;
                if (compound is global::Miberia.Ora.Sql.Ast.OraReferencePartitioningDescSequence)
                {
                    var c = (global::Miberia.Ora.Sql.Ast.OraReferencePartitioningDescSequence)compound;
                    // The same leading 0 is passed here as in Match, so both paths give the
                    // sequence matcher the same arguments apart from the result and context.
                    foreach (var bs in PartitioningDescSequencePropMatcher.MultiMatch(0, c.PartitioningDescSequence, r, ctxt))
                    {
                        r = bs;
                        yield return r;
                    }
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraReferencePartitioningDescSequence _");
                builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.PartitioningDescSequence` :");
                        PartitioningDescSequencePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }


        public partial class OraStoreInMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the single Tablespaces property. This class is a type check around that
            /// one delegate.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher TablespacesPropMatcher;

            // Constructor
            public OraStoreInMatcher(Zenletia.Common.Tools.Matching.IMatcher TablespacesPropMatcher)
            {
                this.TablespacesPropMatcher = TablespacesPropMatcher;
            }
            // Exact Matching Support
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                // Tests the node type, then matches Tablespaces. The result is the seed combined
                // with that one partial result, or the failing partial result itself.
                Zenletia.Common.Tools.Matching.IMatchResult r;
                if (compound is global::Miberia.Ora.Sql.Ast.OraStoreIn)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult partialResult;
                    var c = (global::Miberia.Ora.Sql.Ast.OraStoreIn)compound;
                    r = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Depth Matching
                    partialResult = TablespacesPropMatcher.MatchCompound(c.Tablespaces);
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    r = r.Combine(partialResult);
                }
                else
                {
                    r = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return r;
            }
            /// <summary>
            /// Passes on, unchanged, each alternative the Tablespaces matcher yields for an
            /// OraStoreIn node.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult r = currBs;
                if (compound is global::Miberia.Ora.Sql.Ast.OraStoreIn)
                {
                    var c = (global::Miberia.Ora.Sql.Ast.OraStoreIn)compound;
                    foreach (var bs in TablespacesPropMatcher.MultiMatchCompound(c.Tablespaces, r, ctxt))
                    {
                        r = bs;
                        yield return r;
                    }
                }
            }

            /// <summary>
            /// If the Tablespaces matcher writes X, this appends (OraStoreIn _: ((@`_.Tablespaces`
            /// :X))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraStoreIn _");
                builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Tablespaces` :");
                        TablespacesPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }


        public partial class OraSystemPartitioningMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// ChoiceMatcher for a two-way property. Its Kind names the alternative the pattern
            /// expects, and its Matcher is applied to that alternative's value.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ChoiceMatcher IndividualHashPartitionsOrHashPartitionsByQuantityPropMatcher;

            // Constructor
            public OraSystemPartitioningMatcher(Zenletia.Common.Tools.Matching.ChoiceMatcher IndividualHashPartitionsOrHashPartitionsByQuantityPropMatcher)
            {
                this.IndividualHashPartitionsOrHashPartitionsByQuantityPropMatcher = IndividualHashPartitionsOrHashPartitionsByQuantityPropMatcher;
            }
            // Exact Matching Support
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                // Exact match on a choice property. The node's Kind must equal the pattern's Kind
                // before any value is examined.
                Zenletia.Common.Tools.Matching.IMatchResult r;
                if (compound is global::Miberia.Ora.Sql.Ast.OraSystemPartitioning)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult partialResult;
                    var c = (global::Miberia.Ora.Sql.Ast.OraSystemPartitioning)compound;
                    r = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Depth Matching
                    if (c.IndividualHashPartitionsOrHashPartitionsByQuantity.Kind == IndividualHashPartitionsOrHashPartitionsByQuantityPropMatcher.Kind)
                    {
                        // Kinds already agree, so the populated value is picked. Value1 and Value2
                        // both go to the same Matcher.
                        if (c.IndividualHashPartitionsOrHashPartitionsByQuantity.Kind == ChoiceKind.Value1)
                        {
                            // Value1 is read only when the kind says it is the populated
                            // alternative.
                            partialResult = IndividualHashPartitionsOrHashPartitionsByQuantityPropMatcher.Matcher.MatchCompound(c.IndividualHashPartitionsOrHashPartitionsByQuantity.Value1);
                        }
                        else if (c.IndividualHashPartitionsOrHashPartitionsByQuantity.Kind == ChoiceKind.Value2)
                        {
                            partialResult = IndividualHashPartitionsOrHashPartitionsByQuantityPropMatcher.Matcher.MatchCompound(c.IndividualHashPartitionsOrHashPartitionsByQuantity.Value2);
                        }
                        else
                        {
                            // Kinds that agree but are neither Value1 nor Value2 fail without
                            // reaching the inner matcher.
                            partialResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    else
                    {
                        // Kind disagreement fails: for example, a node holding Value2 against a
                        // pattern for Value1, with no inner matcher called.
                        partialResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    r = r.Combine(partialResult);
                }
                else
                {
                    r = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return r;
            }
            /// <summary>
            /// Lazy counterpart of Match. Differing kinds or a wrong node type produce an empty
            /// sequence instead of a failure result.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult r = currBs;
                if (compound is global::Miberia.Ora.Sql.Ast.OraSystemPartitioning)
                {
                    var c = (global::Miberia.Ora.Sql.Ast.OraSystemPartitioning)compound;
                    // A kind mismatch skips the whole block, so the iterator finishes without
                    // yielding.
                    if (c.IndividualHashPartitionsOrHashPartitionsByQuantity.Kind == IndividualHashPartitionsOrHashPartitionsByQuantityPropMatcher.Kind)
                    {
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bsSeq0;
                        if (c.IndividualHashPartitionsOrHashPartitionsByQuantity.Kind == ChoiceKind.Value1)
                        {
                            bsSeq0 = IndividualHashPartitionsOrHashPartitionsByQuantityPropMatcher.Matcher.MultiMatchCompound(c.IndividualHashPartitionsOrHashPartitionsByQuantity.Value1, r, ctxt);
                        }
                        else if (c.IndividualHashPartitionsOrHashPartitionsByQuantity.Kind == ChoiceKind.Value2)
                        {
                            bsSeq0 = IndividualHashPartitionsOrHashPartitionsByQuantityPropMatcher.Matcher.MultiMatchCompound(c.IndividualHashPartitionsOrHashPartitionsByQuantity.Value2, r, ctxt);
                        }
                        else
                        {
                            // An agreed kind that is neither alternative ends the iterator with no
                            // results.
                            yield break;
                        }
                        // Each alternative from the chosen value's matcher is yielded in order.
                        foreach (var bs in bsSeq0)
                        {
                            r = bs;
                            yield return r;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes (OraSystemPartitioning _:
            /// ((@`_.IndividualHashPartitionsOrHashPartitionsByQuantity` :C))), where C is the
            /// choice matcher's own text.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraSystemPartitioning _");
                builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.IndividualHashPartitionsOrHashPartitionsByQuantity` :");
                        IndividualHashPartitionsOrHashPartitionsByQuantityPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }


        public partial class OraTableOrIndexCompressionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// ChoiceMatcher for the TableOrIndexCompression property. Its Kind and Matcher drive
            /// both match methods.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ChoiceMatcher TableOrIndexCompressionPropMatcher;

            // Constructor
            public OraTableOrIndexCompressionMatcher(Zenletia.Common.Tools.Matching.ChoiceMatcher TableOrIndexCompressionPropMatcher)
            {
                this.TableOrIndexCompressionPropMatcher = TableOrIndexCompressionPropMatcher;
            }
            // Exact Matching Support
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                // Same kind-agreement rule as the system partitioning matcher.
                // TableOrIndexCompression.Kind must equal the pattern's Kind, and then only the
                // populated value is matched.
                Zenletia.Common.Tools.Matching.IMatchResult r;
                if (compound is global::Miberia.Ora.Sql.Ast.OraTableOrIndexCompression)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult partialResult;
                    var c = (global::Miberia.Ora.Sql.Ast.OraTableOrIndexCompression)compound;
                    r = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Depth Matching
                    if (c.TableOrIndexCompression.Kind == TableOrIndexCompressionPropMatcher.Kind)
                    {
                        if (c.TableOrIndexCompression.Kind == ChoiceKind.Value1)
                        {
                            partialResult = TableOrIndexCompressionPropMatcher.Matcher.MatchCompound(c.TableOrIndexCompression.Value1);
                        }
                        else if (c.TableOrIndexCompression.Kind == ChoiceKind.Value2)
                        {
                            partialResult = TableOrIndexCompressionPropMatcher.Matcher.MatchCompound(c.TableOrIndexCompression.Value2);
                        }
                        else
                        {
                            // Agreed kind that is neither Value1 nor Value2: fail.
                            partialResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    else
                    {
                        // The node and the pattern chose different alternatives, so the match
                        // fails before any value is looked at.
                        partialResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    r = r.Combine(partialResult);
                }
                else
                {
                    r = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return r;
            }
            /// <summary>
            /// Lazy form of the choice match. It yields nothing on a wrong node type or a kind
            /// mismatch.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult r = currBs;
                if (compound is global::Miberia.Ora.Sql.Ast.OraTableOrIndexCompression)
                {
                    var c = (global::Miberia.Ora.Sql.Ast.OraTableOrIndexCompression)compound;
                    if (c.TableOrIndexCompression.Kind == TableOrIndexCompressionPropMatcher.Kind)
                    {
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bsSeq0;
                        if (c.TableOrIndexCompression.Kind == ChoiceKind.Value1)
                        {
                            bsSeq0 = TableOrIndexCompressionPropMatcher.Matcher.MultiMatchCompound(c.TableOrIndexCompression.Value1, r, ctxt);
                        }
                        else if (c.TableOrIndexCompression.Kind == ChoiceKind.Value2)
                        {
                            bsSeq0 = TableOrIndexCompressionPropMatcher.Matcher.MultiMatchCompound(c.TableOrIndexCompression.Value2, r, ctxt);
                        }
                        else
                        {
                            // No yields happen for an agreed kind outside Value1 and Value2.
                            yield break;
                        }
                        foreach (var bs in bsSeq0)
                        {
                            r = bs;
                            yield return r;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the type label and one property group around the choice matcher's text, with
            /// no &amp; because there is only one property.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraTableOrIndexCompression _");
                builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.TableOrIndexCompression` :");
                        TableOrIndexCompressionPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }


        public partial class OraTableOrPrefixCompressionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// ChoiceMatcher for the TableOrPrefixCompression property. It follows the same
            /// Kind-then-value rule as the other choice matchers here.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ChoiceMatcher TableOrPrefixCompressionPropMatcher;

            // Constructor
            public OraTableOrPrefixCompressionMatcher(Zenletia.Common.Tools.Matching.ChoiceMatcher TableOrPrefixCompressionPropMatcher)
            {
                this.TableOrPrefixCompressionPropMatcher = TableOrPrefixCompressionPropMatcher;
            }
            // Exact Matching Support
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                // Exact match. The node type is checked, then the Kind, then the populated value,
                // and the first failure is returned as the result.
                Zenletia.Common.Tools.Matching.IMatchResult r;
                if (compound is global::Miberia.Ora.Sql.Ast.OraTableOrPrefixCompression)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult partialResult;
                    var c = (global::Miberia.Ora.Sql.Ast.OraTableOrPrefixCompression)compound;
                    r = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Depth Matching
                    if (c.TableOrPrefixCompression.Kind == TableOrPrefixCompressionPropMatcher.Kind)
                    {
                        if (c.TableOrPrefixCompression.Kind == ChoiceKind.Value1)
                        {
                            partialResult = TableOrPrefixCompressionPropMatcher.Matcher.MatchCompound(c.TableOrPrefixCompression.Value1);
                        }
                        else if (c.TableOrPrefixCompression.Kind == ChoiceKind.Value2)
                        {
                            partialResult = TableOrPrefixCompressionPropMatcher.Matcher.MatchCompound(c.TableOrPrefixCompression.Value2);
                        }
                        else
                        {
                            // Agreed kind that is neither Value1 nor Value2: fail.
                            partialResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    else
                    {
                        // Kind mismatch between node and pattern: fail without calling the inner
                        // matcher.
                        partialResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    r = r.Combine(partialResult);
                }
                else
                {
                    r = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return r;
            }
            /// <summary>
            /// Lazily yields the inner matcher's alternatives when node type and Kind both agree,
            /// and otherwise yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult r = currBs;
                if (compound is global::Miberia.Ora.Sql.Ast.OraTableOrPrefixCompression)
                {
                    var c = (global::Miberia.Ora.Sql.Ast.OraTableOrPrefixCompression)compound;
                    if (c.TableOrPrefixCompression.Kind == TableOrPrefixCompressionPropMatcher.Kind)
                    {
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bsSeq0;
                        if (c.TableOrPrefixCompression.Kind == ChoiceKind.Value1)
                        {
                            bsSeq0 = TableOrPrefixCompressionPropMatcher.Matcher.MultiMatchCompound(c.TableOrPrefixCompression.Value1, r, ctxt);
                        }
                        else if (c.TableOrPrefixCompression.Kind == ChoiceKind.Value2)
                        {
                            bsSeq0 = TableOrPrefixCompressionPropMatcher.Matcher.MultiMatchCompound(c.TableOrPrefixCompression.Value2, r, ctxt);
                        }
                        else
                        {
                            // An agreed kind outside the two alternatives ends the enumeration
                            // empty.
                            yield break;
                        }
                        foreach (var bs in bsSeq0)
                        {
                            r = bs;
                            yield return r;
                        }
                    }
                }
            }

            /// <summary>
            /// Single-property pattern text for OraTableOrPrefixCompression, with the choice
            /// matcher writing its own part inside.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraTableOrPrefixCompression _");
                builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.TableOrPrefixCompression` :");
                        TableOrPrefixCompressionPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }


        public partial class OraTablePartitionDescriptionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher over OraTablePartitionDescriptionItem elements. It is given the
            /// whole TablePartitionDescriptionSequence value.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ISeqMatcher<OraTablePartitionDescriptionItem> TablePartitionDescriptionSequencePropMatcher;

            // Constructor
            public OraTablePartitionDescriptionMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<OraTablePartitionDescriptionItem> TablePartitionDescriptionSequencePropMatcher)
            {
                this.TablePartitionDescriptionSequencePropMatcher = TablePartitionDescriptionSequencePropMatcher;
            }
            // Exact Matching Support
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                // Exact match passes the sequence, with a leading 0, to the sequence matcher. On
                // failure that result is returned as is; on success it is combined into the seed.
                Zenletia.Common.Tools.Matching.IMatchResult r;
                if (compound is global::Miberia.Ora.Sql.Ast.OraTablePartitionDescription)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult partialResult;
                    var c = (global::Miberia.Ora.Sql.Ast.OraTablePartitionDescription)compound;
                    r = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Depth Matching
                    partialResult = TablePartitionDescriptionSequencePropMatcher.Match(0, c.TablePartitionDescriptionSequence);
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    r = r.Combine(partialResult);
                }
                else
                {
                    r = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return r;
            }
            /// <summary>
            /// Yields each alternative the sequence matcher produces from currBs. A compound of any
            /// other type yields an empty sequence.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult r = currBs;
                if (compound is global::Miberia.Ora.Sql.Ast.OraTablePartitionDescription)
                {
                    var c = (global::Miberia.Ora.Sql.Ast.OraTablePartitionDescription)compound;
                    // Called with the same leading 0 as in Match, so exact and multiple matching
                    // see the sequence identically.
                    foreach (var bs in TablePartitionDescriptionSequencePropMatcher.MultiMatch(0, c.TablePartitionDescriptionSequence, r, ctxt))
                    {
                        r = bs;
                        yield return r;
                    }
                }
            }
        }
    }
}
