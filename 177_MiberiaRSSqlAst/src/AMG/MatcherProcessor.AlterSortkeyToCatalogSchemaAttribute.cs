/*
 * Matchers that test syntax-tree nodes of the RSAlterSortkey, RSConjunctionType, RSForDataShares,
 * RSCopyColumnList, RSCopyFormat, RSCopyFromLocation and RSCopyOption types against sub-matchers,
 * one per node property, mostly handed in through each matcher's constructor. Each Match first
 * checks the node's runtime type, then matches the properties in declared order, folding successes
 * into one result and returning the first failing result. MultiMatchCompound does the same lazily
 * with nested loops: it threads a binding state (currB) from one property to the next and yields
 * every combination of alternative results. GenerateMatchinePattern writes a text pattern that
 * lists the same properties in the same order, joined by "&". Optional properties match only when
 * the node's presence agrees with the option matcher's Specified flag, and choice properties match
 * only when the kinds agree.
 */
namespace Miberia.RS.Sql.Ast.AMG
{
    using Zenletia.Common.Tools.Matching;
    using Miberia.AnsiSql.AST;
    using System.Collections.Generic;

    // Auto-generated AST Matchers
    public abstract partial class MatcherProcessor:  Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        public partial class RSAlterSortkeyMatcher: BaseTypeMatcher
        {
            /// <summary>
            /// Single-result match for an RSAlterSortkey node, covering its optional Compound_
            /// property and its two-way Value property.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                // A node of any other type fails at once, before any property matcher runs.
                if (!(compound is RSAlterSortkey))
                    return MatchResult.Fail;
                var _compound = (RSAlterSortkey)compound;
                // Starts as a success and is combined with each property's result in turn, so the
                // returned value carries what every property match contributed.
                var Candidate = new MatchResult(true);
                IMatchResult Result;

                // Match the property RSAlterSortkey::Compound_
                if (_compound.Compound_.HasValue && Compound_PropMatcher.Specified)
                    Result = Compound_PropMatcher.Matcher.MatchAtom(_compound.Compound_.Value);
                else if (!_compound.Compound_.HasValue && !Compound_PropMatcher.Specified)
                    Result = new MatchResult(true);
                else
                    Result = MatchResult.Fail;
                // Returns the failing sub-result itself rather than Candidate, so the caller sees
                // the property's own failure; Value is then never examined.
                if (!Result.Success) return Result;
                // Only a successful Compound_ result, or the plain success used when both sides
                // are absent, reaches Candidate.
                Candidate = Candidate.Combine(Result);

                // Match the property RSAlterSortkey::Value
                if (_compound.Value.Kind == ValuePropMatcher.Kind)
                {
                    // The node's Value holds an atom in Value1 when Kind is 1 and a compound in
                    // Value2 when Kind is 2; any other kind fails even when it equals the
                    // matcher's kind. For example, a node of Kind 2 checked by a matcher of Kind 1
                    // fails at the outer else.
                    if (_compound.Value.Kind == 1)
                        Result = ValuePropMatcher.Matcher.MatchAtom(_compound.Value.Value1);
                    else if (_compound.Value.Kind == 2)
                        Result = ValuePropMatcher.Matcher.MatchCompound(_compound.Value.Value2);
                    else Result = MatchResult.Fail;
                }
                else Result = MatchResult.Fail;

                // A Value failure is returned as is, discarding what Compound_ had already
                // combined into Candidate.
                if (!Result.Success) return Result;
                Candidate = Candidate.Combine(Result);

                // Reached only when both properties succeeded.
                return Candidate;
            }

            /// <summary>
            /// Lazy counterpart of Match that yields every way of matching both properties, each
            /// starting from the state passed in as currBs. Nothing runs until the caller
            /// enumerates the result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Working copy of the incoming state, reassigned as each property adds its
                // bindings.
                Zenletia.Common.Tools.Matching.IMatchResult currB = currBs;
                // Wrong node types give an empty sequence instead of a failure value.
                if (!(compound is RSAlterSortkey))
                    yield break;
                var _compound = (RSAlterSortkey)compound;
                // Holds the Compound_ alternatives; when Compound_ is absent on both sides this is
                // one element, the unchanged state.
                IEnumerable<IMatchResult> Candidates;
                
                //Match the property RSAlterSortkey::Compound_
                if (_compound.Compound_.HasValue && Compound_PropMatcher.Specified)
                    Candidates = Compound_PropMatcher.Matcher.MultiMatchAtom(_compound.Compound_.Value, currB, ctxt);
                else if (!_compound.Compound_.HasValue && !Compound_PropMatcher.Specified)
                    Candidates = MatchResult.SingleElementSequence(currB);
                else
                    yield break;
                // Every Compound_ alternative becomes the starting state for matching Value, so
                // results multiply: 2 Compound_ candidates with 3 Value candidates each yield up
                // to 6 results.
                foreach (Zenletia.Common.Tools.Matching.IMatchResult Candidate_Compound_ in Candidates)
                {
                    // Value matching must build on this candidate's bindings, not on the original
                    // currBs.
                    currB = Candidate_Compound_;

                    //Match the property RSAlterSortkey::Value
                    if (_compound.Value.Kind == ValuePropMatcher.Kind)
                    {
                        // Filled from the atom or the compound alternative, following the same
                        // Kind rule that Match uses.
                        IEnumerable<IMatchResult> Candidates1;
                        // A kind other than 1 or 2 takes the else branch, whose break leaves the
                        // outer loop and so ends the enumeration.
                        if (_compound.Value.Kind == 1)
                            Candidates1 = ValuePropMatcher.Matcher.MultiMatchAtom(_compound.Value.Value1, currB, ctxt);
                        else if (_compound.Value.Kind == 2)
                            Candidates1 = ValuePropMatcher.Matcher.MultiMatchCompound(_compound.Value.Value2, currB, ctxt);
                        else break;
                        // Each Value alternative already includes the Compound_ bindings it was
                        // built on.
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult Candidate_Value in Candidates1)
                        {
                            currB = Candidate_Value;
                            // Each yielded state is a complete match of both properties.
                            yield return currB;
                        }
                    }
                    else break;
                }
            }
            /// <summary>
            /// Appends "(RSAlterSortkey _: ((@`_.Compound_` :" then the Compound_ sub-pattern, then
            /// ")&amp;(@`_.Value` :" then the Value sub-pattern, then ")))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // Opens the whole clause; it is closed by the final append of the method.
                builder.Append("(");
                builder.Append("RSAlterSortkey _");
                builder.Append(": (");

                //RSAlterSortkey::Compound_
                builder.Append("(");
                // Labels the sub-pattern that follows with the property path on the bound node _.
                builder.Append("@`_.Compound_` :");
                // The sub-matcher appends its own text straight into the same builder.
                Compound_PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The "&" goes between property clauses only, so no "&" follows the last one.
                builder.Append("&");

                //RSAlterSortkey::Value
                builder.Append("(");
                builder.Append("@`_.Value` :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the property group opened by ": (".
                builder.Append(")");
                // Closes the outer parenthesis from the method's first append.
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an RSConjunctionType node by its single AndOrKeyword atom.
        /// </summary>
        public class RSConjunctionTypeMatcher: BaseTypeMatcher
        {
            /// <summary>
            /// Matcher applied to the AndOrKeyword atom; it is always run because the property is
            /// not optional.
            /// </summary>
            private IMatcher/* <Atom>*/ AndOrKeywordPropMatcher;

            /// <summary>
            /// Stores the sub-matcher; every later call relies on it.
            /// </summary>
            public RSConjunctionTypeMatcher(IMatcher AndOrKeywordPropMatcher)
            {
                this.AndOrKeywordPropMatcher = AndOrKeywordPropMatcher;
            }

            /// <summary>
            /// Type check plus one atom match, combined into a fresh success.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                // Non-RSConjunctionType nodes fail without calling the sub-matcher.
                if (!(compound is RSConjunctionType))
                    return MatchResult.Fail;
                var _compound = (RSConjunctionType)compound;
                var Candidate = new MatchResult(true);
                IMatchResult Result;

                // Match the property RSConjunctionType::AndOrKeyword
                Result = AndOrKeywordPropMatcher.MatchAtom(_compound.AndOrKeyword);
                // A failed keyword match is returned directly.
                if (!Result.Success) return Result;
                Candidate = Candidate.Combine(Result);

                // Carries whatever the keyword match contributed.
                return Candidate;
            }

            /// <summary>
            /// Yields one state for each way AndOrKeyword matches, starting from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currB = currBs;
                // Wrong type gives an empty sequence.
                if (!(compound is RSConjunctionType))
                    yield break;
                var _compound = (RSConjunctionType)compound;

                // Match the property RSConjunctionType::AndOrKeyword
                foreach (var Candidate_AndOrKeyword in AndOrKeywordPropMatcher.MultiMatchAtom(_compound.AndOrKeyword, currB, ctxt))
                {
                    // Each alternative from the sub-matcher is passed on as is; there are no
                    // further properties to extend it.
                    currB = Candidate_AndOrKeyword;
                    yield return currB;
                }
            }
            /// <summary>
            /// Appends "(RSConjunctionType _: ((@`_.AndOrKeyword` :" then the keyword sub-pattern,
            /// then ")))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("RSConjunctionType _");
                builder.Append(": (");

                //RSConjunctionType::AndOrKeyword
                builder.Append("(");
                // The property clause is the only one, so no "&" is written.
                builder.Append("@`_.AndOrKeyword` :");
                AndOrKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the property group.
                builder.Append(")");
                // Closes the outer clause.
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches RSForDataShares nodes, which have no properties to test, so the type check alone
        /// decides the result.
        /// </summary>
        public class RSForDataSharesMatcher: BaseTypeMatcher
        {

            /// <summary>
            /// No sub-matchers are needed, so nothing is stored.
            /// </summary>
            public RSForDataSharesMatcher()
            {
            }

            /// <summary>
            /// Succeeds for any RSForDataShares node and fails for every other node type.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (!(compound is RSForDataShares))
                    return MatchResult.Fail;
                // The cast result is not used further because there are no properties.
                var _compound = (RSForDataShares)compound;
                var Candidate = new MatchResult(true);
                // A fresh success with nothing combined into it.
                return Candidate;
            }

            /// <summary>
            /// Yields the incoming state once for a matching type and nothing otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currB = currBs;
                if (!(compound is RSForDataShares))
                    yield break;
                // Cast kept, but no property is read from it.
                var _compound = (RSForDataShares)compound;
                // The state passes through unchanged, since no bindings are added.
                yield return currB;
                
            }
            /// <summary>
            /// Writes only "(RSForDataShares _)", without the ": (" property group the other
            /// matchers use.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("RSForDataShares _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an RSCopyColumnList node by handing its Columns sequence of SqlName items to a
        /// sequence matcher.
        /// </summary>
        public class RSCopyColumnListMatcher: BaseTypeMatcher
        {
            /// <summary>
            /// A sequence matcher, not a single-item matcher, because Columns is a list.
            /// </summary>
            private ISeqMatcher<SqlName> ColumnsPropMatcher;

            /// <summary>
            /// Stores the sequence matcher used by all three methods.
            /// </summary>
            public RSCopyColumnListMatcher(ISeqMatcher<SqlName> ColumnsPropMatcher)
            {
                this.ColumnsPropMatcher = ColumnsPropMatcher;
            }

            /// <summary>
            /// Type check followed by one sequence match over Columns.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                // Non-RSCopyColumnList nodes fail at once.
                if (!(compound is RSCopyColumnList))
                    return MatchResult.Fail;
                var _compound = (RSCopyColumnList)compound;
                var Candidate = new MatchResult(true);
                IMatchResult Result;

                // Match the property RSCopyColumnList::Columns
                Result = ColumnsPropMatcher.Match(0, _compound.Columns);
                    // A failing sequence result is returned unchanged.
                    if (!Result.Success) return Result;
                    Candidate = Candidate.Combine(Result);

                // Success carries the combined sequence result.
                return Candidate;
            }

            /// <summary>
            /// Yields one state for each way the sequence matcher can match Columns from the
            /// current state.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currB = currBs;
                // Wrong type gives an empty sequence.
                if (!(compound is RSCopyColumnList))
                    yield break;
                var _compound = (RSCopyColumnList)compound;

                // Match the property RSCopyColumnList::Columns
                foreach (var Candidate_Columns in ColumnsPropMatcher.MultiMatch(0, _compound.Columns,currB, ctxt))
                {
                    // Each sequence alternative is a finished match, since Columns is the only
                    // property.
                    currB = Candidate_Columns;
                    yield return currB;
                }
            }
            /// <summary>
            /// Appends "(RSCopyColumnList _: ((@`_.Columns` :" then the sequence sub-pattern, then
            /// ")))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("RSCopyColumnList _");
                builder.Append(": (");

                //RSCopyColumnList::Columns
                builder.Append("(");
                builder.Append("@`_.Columns` :");
                // The sequence matcher writes its own pattern syntax into the builder.
                ColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches RSCopyFormat nodes on four properties in order: optional Format atom, optional
        /// Aas atom, required FormatType compound and optional Argument atom.
        /// </summary>
        public class RSCopyFormatMatcher: BaseTypeMatcher
        {
            /// <summary>
            /// Each OptionMatcher supplies a Specified flag that must agree with the node
            /// property's HasValue, and a Matcher used only when both are set.
            /// </summary>
            private OptionMatcher/* <Atom>*/ FormatPropMatcher;
            private OptionMatcher/* <Atom>*/ AasPropMatcher;
            /// <summary>
            /// Required compound property, so it is matched on every call without a presence check.
            /// </summary>
            private IMatcher/* <RSCopyFormato>*/ FormatTypePropMatcher;
            private OptionMatcher/* <Atom>*/ ArgumentPropMatcher;

            /// <summary>
            /// The argument order sets the property order that matching and pattern text follow.
            /// </summary>
            public RSCopyFormatMatcher(OptionMatcher FormatPropMatcher, OptionMatcher AasPropMatcher, IMatcher FormatTypePropMatcher, OptionMatcher ArgumentPropMatcher)
            {
                this.FormatPropMatcher = FormatPropMatcher;
                this.AasPropMatcher = AasPropMatcher;
                this.FormatTypePropMatcher = FormatTypePropMatcher;
                this.ArgumentPropMatcher = ArgumentPropMatcher;
            }

            /// <summary>
            /// Tests the properties one at a time and returns the first failing result; a later
            /// property is never examined once an earlier one fails.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                // Non-RSCopyFormat nodes fail at once.
                if (!(compound is RSCopyFormat))
                    return MatchResult.Fail;
                var _compound = (RSCopyFormat)compound;
                // Starts as a success and collects each property's result.
                var Candidate = new MatchResult(true);
                IMatchResult Result;

                // Match the property RSCopyFormat::Format
                if (_compound.Format.HasValue && FormatPropMatcher.Specified)
                    Result = FormatPropMatcher.Matcher.MatchAtom(_compound.Format.Value);
                else if (!_compound.Format.HasValue && !FormatPropMatcher.Specified)
                    Result = new MatchResult(true);
                else
                    Result = MatchResult.Fail;
                // Format fails when only one of node value and pattern is present, for example a
                // node with a Format value checked by an unspecified option matcher.
                if (!Result.Success) return Result;
                Candidate = Candidate.Combine(Result);

                // Match the property RSCopyFormat::Aas
                if (_compound.Aas.HasValue && AasPropMatcher.Specified)
                    Result = AasPropMatcher.Matcher.MatchAtom(_compound.Aas.Value);
                else if (!_compound.Aas.HasValue && !AasPropMatcher.Specified)
                    Result = new MatchResult(true);
                else
                    Result = MatchResult.Fail;
                // Same presence rule as Format, applied to Aas.
                if (!Result.Success) return Result;
                Candidate = Candidate.Combine(Result);

                // Match the property RSCopyFormat::FormatType
                Result = FormatTypePropMatcher.MatchCompound(_compound.FormatType);
                // FormatType is always matched as a compound.
                if (!Result.Success) return Result;
                Candidate = Candidate.Combine(Result);

                // Match the property RSCopyFormat::Argument
                if (_compound.Argument.HasValue && ArgumentPropMatcher.Specified)
                    Result = ArgumentPropMatcher.Matcher.MatchAtom(_compound.Argument.Value);
                else if (!_compound.Argument.HasValue && !ArgumentPropMatcher.Specified)
                    Result = new MatchResult(true);
                else
                    Result = MatchResult.Fail;
                // Argument is the last check; passing it means all four properties matched.
                if (!Result.Success) return Result;
                Candidate = Candidate.Combine(Result);

                // Holds the combination of all four property results.
                return Candidate;
            }

            /// <summary>
            /// Nested enumeration over Format, Aas, FormatType and Argument, each level starting
            /// from the state yielded by the level above.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currB = currBs;
                // Wrong type gives an empty sequence.
                if (!(compound is RSCopyFormat))
                    yield break;
                var _compound = (RSCopyFormat)compound;
                // Reused for the Format, Aas and Argument alternatives in turn.
                IEnumerable<IMatchResult> Candidates;
                
                //Match the property RSCopyFormat::Format
                if (_compound.Format.HasValue && FormatPropMatcher.Specified)
                    Candidates = FormatPropMatcher.Matcher.MultiMatchAtom(_compound.Format.Value, currB, ctxt);
                else if (!_compound.Format.HasValue && !FormatPropMatcher.Specified)
                    Candidates = MatchResult.SingleElementSequence(currB);
                else
                    yield break;
                // foreach evaluates Candidates once, so assigning Candidates again inside the loop
                // does not change the Format alternatives being walked.
                foreach (Zenletia.Common.Tools.Matching.IMatchResult Candidate_Format in Candidates)
                {
                    // Aas matching starts from this Format alternative's bindings.
                    currB = Candidate_Format;
                    
                    //Match the property RSCopyFormat::Aas
                    if (_compound.Aas.HasValue && AasPropMatcher.Specified)
                        Candidates = AasPropMatcher.Matcher.MultiMatchAtom(_compound.Aas.Value, currB, ctxt);
                    else if (!_compound.Aas.HasValue && !AasPropMatcher.Specified)
                        Candidates = MatchResult.SingleElementSequence(currB);
                    else
                        break;
                    // Loops over the Aas alternatives captured just above; assigning Candidates
                    // later for Argument leaves this loop unaffected.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult Candidate_Aas in Candidates)
                    {
                        // FormatType must see the bindings from both Format and Aas.
                        currB = Candidate_Aas;

                        //Match the property RSCopyFormat::FormatType
                        foreach (var Candidate_FormatType in FormatTypePropMatcher.MultiMatchCompound(_compound.FormatType, currB, ctxt))
                        {
                            // Argument alternatives are computed fresh for each FormatType
                            // alternative, because currB differs on each pass.
                            currB = Candidate_FormatType;
                        
                            //Match the property RSCopyFormat::Argument
                            if (_compound.Argument.HasValue && ArgumentPropMatcher.Specified)
                                Candidates = ArgumentPropMatcher.Matcher.MultiMatchAtom(_compound.Argument.Value, currB, ctxt);
                            else if (!_compound.Argument.HasValue && !ArgumentPropMatcher.Specified)
                                Candidates = MatchResult.SingleElementSequence(currB);
                            else
                                yield break;
                            // The innermost loop, so each yield is one full combination of the
                            // four properties.
                            foreach (Zenletia.Common.Tools.Matching.IMatchResult Candidate_Argument in Candidates)
                            {
                                currB = Candidate_Argument;
                                // A complete match state covering Format, Aas, FormatType and
                                // Argument.
                                yield return currB;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Appends "(RSCopyFormat _: (" and four "(@`_.Prop` :sub)" clauses for Format, Aas,
            /// FormatType and Argument joined by "&amp;", then "))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("RSCopyFormat _");
                builder.Append(": (");

                //RSCopyFormat::Format
                builder.Append("(");
                builder.Append("@`_.Format` :");
                FormatPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Separator between the Format and Aas clauses.
                builder.Append("&");

                //RSCopyFormat::Aas
                builder.Append("(");
                builder.Append("@`_.Aas` :");
                AasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Separator between the Aas and FormatType clauses.
                builder.Append("&");

                //RSCopyFormat::FormatType
                builder.Append("(");
                builder.Append("@`_.FormatType` :");
                FormatTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Separator before the last clause.
                builder.Append("&");

                //RSCopyFormat::Argument
                builder.Append("(");
                builder.Append("@`_.Argument` :");
                ArgumentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the property group.
                builder.Append(")");
                // Closes the outer clause.
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches RSCopyFromLocation nodes: a required TargetName compound, an optional Columns
        /// compound, a two-way Location choice and a CopyOptions sequence of IRSCopyOption items.
        /// </summary>
        public class RSCopyFromLocationMatcher : BaseTypeMatcher
        {
            private IMatcher/* <TableName>*/ TargetNamePropMatcher;
            /// <summary>
            /// Option matcher for Columns; when present on both sides, the value is matched as a
            /// compound.
            /// </summary>
            private OptionMatcher/* <RSCopyColumnList>*/ ColumnsPropMatcher;
            /// <summary>
            /// Its Kind must equal the node's Location kind before the inner Matcher is used.
            /// </summary>
            private ChoiceMatcher LocationPropMatcher;
            /// <summary>
            /// Sequence matcher over the CopyOptions list.
            /// </summary>
            private ISeqMatcher<IRSCopyOption> CopyOptionsPropMatcher;

            /// <summary>
            /// The four sub-matchers are stored as given and used in the order TargetName, Columns,
            /// Location, CopyOptions.
            /// </summary>
            public RSCopyFromLocationMatcher(IMatcher TargetNamePropMatcher, OptionMatcher ColumnsPropMatcher, ChoiceMatcher LocationPropMatcher, ISeqMatcher<IRSCopyOption> CopyOptionsPropMatcher)
            {
                this.TargetNamePropMatcher = TargetNamePropMatcher;
                this.ColumnsPropMatcher = ColumnsPropMatcher;
                this.LocationPropMatcher = LocationPropMatcher;
                this.CopyOptionsPropMatcher = CopyOptionsPropMatcher;
            }

            /// <summary>
            /// Stops at the first failing property and returns that failure.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                // Non-RSCopyFromLocation nodes fail at once.
                if (!(compound is RSCopyFromLocation))
                    return MatchResult.Fail;
                var _compound = (RSCopyFromLocation)compound;
                var Candidate = new MatchResult(true);
                IMatchResult Result;

                // Match the property RSCopyFromLocation::TargetName
                Result = TargetNamePropMatcher.MatchCompound(_compound.TargetName);
                    // A TargetName failure ends the match before Columns is checked.
                    if (!Result.Success) return Result;
                    Candidate = Candidate.Combine(Result);

                // Match the property RSCopyFromLocation::Columns
                if (_compound.Columns.HasValue && ColumnsPropMatcher.Specified)
                    Result = ColumnsPropMatcher.Matcher.MatchCompound(_compound.Columns.Value);
                else if (!_compound.Columns.HasValue && !ColumnsPropMatcher.Specified)
                    Result = new MatchResult(true);
                else
                    Result = MatchResult.Fail;
                // Columns fails when only one side has it, for example a node without Columns
                // checked by a specified option matcher.
                if (!Result.Success) return Result;
                Candidate = Candidate.Combine(Result);

                // Match the property RSCopyFromLocation::Location
                if (_compound.Location.Kind == LocationPropMatcher.Kind)
                {
                    // Kind 1 is matched as an atom from Value1 and Kind 2 as a compound from
                    // Value2; other kinds fail.
                    if (_compound.Location.Kind == 1)
                        Result = LocationPropMatcher.Matcher.MatchAtom(_compound.Location.Value1);
                    else if (_compound.Location.Kind == 2)
                        Result = LocationPropMatcher.Matcher.MatchCompound(_compound.Location.Value2);
                    else Result = MatchResult.Fail;
                }
                else Result = MatchResult.Fail;

                // A kind mismatch or a failed alternative match stops here.
                if (!Result.Success) return Result;
                Candidate = Candidate.Combine(Result);

                // Match the property RSCopyFromLocation::CopyOptions
                Result = CopyOptionsPropMatcher.Match(0, _compound.CopyOptions);
                    // CopyOptions is the last property; its result decides whether the match
                    // succeeds.
                    if (!Result.Success) return Result;
                    Candidate = Candidate.Combine(Result);

                // Combined result of all four properties.
                return Candidate;
            }

            /// <summary>
            /// Nested enumeration; each level extends the state yielded by the level above, and the
            /// innermost level yields finished matches.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currB = currBs;
                // Wrong type gives an empty sequence.
                if (!(compound is RSCopyFromLocation))
                    yield break;
                var _compound = (RSCopyFromLocation)compound;

                // Match the property RSCopyFromLocation::TargetName
                foreach (var Candidate_TargetName in TargetNamePropMatcher.MultiMatchCompound(_compound.TargetName,currB, ctxt))
                {
                    // Columns matching builds on this TargetName alternative.
                    currB = Candidate_TargetName;
                    IEnumerable<IMatchResult> Candidates;

                    //Match the property RSCopyFromLocation::Columns
                    if (_compound.Columns.HasValue && ColumnsPropMatcher.Specified)
                        Candidates = ColumnsPropMatcher.Matcher.MultiMatchCompound(_compound.Columns.Value, currB, ctxt);
                    else if (!_compound.Columns.HasValue && !ColumnsPropMatcher.Specified)
                        Candidates = MatchResult.SingleElementSequence(currB);
                    else
                        break;
                    // Each Columns alternative leads to its own Location and CopyOptions matches.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult Candidate_Columns in Candidates)
                    {
                        IEnumerable<IMatchResult> Candidates1;
                        currB = Candidate_Columns;
                        // The kind test reads only the node and the matcher, so it gives the same
                        // answer on every pass; when it fails, yield break ends the whole
                        // enumeration.
                        if (_compound.Location.Kind == LocationPropMatcher.Kind)
                        {
                            if (_compound.Location.Kind == 1)
                                Candidates1 = LocationPropMatcher.Matcher.MultiMatchAtom(_compound.Location.Value1, currB, ctxt);
                            else if (_compound.Location.Kind == 2)
                                Candidates1 = LocationPropMatcher.Matcher.MultiMatchCompound(_compound.Location.Value2, currB, ctxt);
                            else yield break;
                        }
                        else yield break;
                        // Location alternatives are computed from the Columns-extended state.
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult Candidate_Location in Candidates1)
                        {
                            // CopyOptions must see the bindings from all earlier properties.
                            currB = Candidate_Location;

                            //Match the property RSCopyFromLocation::CopyOptions
                            foreach (var Candidate_CopyOptions in CopyOptionsPropMatcher.MultiMatch(0, _compound.CopyOptions,currB, ctxt))
                            {
                                // One full combination of the four properties.
                                currB = Candidate_CopyOptions;
                                yield return currB;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Appends "(RSCopyFromLocation _: (" and the clauses for TargetName, Columns, Location
            /// and CopyOptions joined by "&amp;", then "))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("RSCopyFromLocation _");
                builder.Append(": (");

                //RSCopyFromLocation::TargetName
                builder.Append("(");
                builder.Append("@`_.TargetName` :");
                TargetNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");

                //RSCopyFromLocation::Columns
                builder.Append("(");
                builder.Append("@`_.Columns` :");
                ColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");

                //RSCopyFromLocation::Location
                builder.Append("(");
                builder.Append("@`_.Location` :");
                // The choice matcher writes its own sub-pattern.
                LocationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");

                //RSCopyFromLocation::CopyOptions
                builder.Append("(");
                builder.Append("@`_.CopyOptions` :");
                // The sequence matcher writes the pattern for the options list.
                CopyOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                // Closes the outer clause.
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches RSCopyOption nodes: a required Name compound, then an optional Aas atom and an
        /// optional Value.
        /// </summary>
        public class RSCopyOptionMatcher: BaseTypeMatcher
        {
            /// <summary>
            /// Applied to Name on every match.
            /// </summary>
            private IMatcher/* <OptionKeyword>*/ NamePropMatcher;
            private OptionMatcher/* <Atom>*/ AasPropMatcher;
            /// <summary>
            /// Value is matched with MatchAtom when it is present on both sides.
            /// </summary>
            private OptionMatcher/* <Literal>*/ ValuePropMatcher;

            /// <summary>
            /// Stores the three sub-matchers in property order.
            /// </summary>
            public RSCopyOptionMatcher(IMatcher NamePropMatcher, OptionMatcher AasPropMatcher, OptionMatcher ValuePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.AasPropMatcher = AasPropMatcher;
                this.ValuePropMatcher = ValuePropMatcher;
            }

            /// <summary>
            /// Checks Name, then Aas, then Value, and returns the first failing result.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                // Non-RSCopyOption nodes fail at once.
                if (!(compound is RSCopyOption))
                    return MatchResult.Fail;
                var _compound = (RSCopyOption)compound;
                var Candidate = new MatchResult(true);
                IMatchResult Result;

                // Match the property RSCopyOption::Name
                Result = NamePropMatcher.MatchCompound(_compound.Name);
                    // A failing Name ends the match before either optional property is looked at.
                    if (!Result.Success) return Result;
                    Candidate = Candidate.Combine(Result);

                // Match the property RSCopyOption::Aas
                if (_compound.Aas.HasValue && AasPropMatcher.Specified)
                    Result = AasPropMatcher.Matcher.MatchAtom(_compound.Aas.Value);
                else if (!_compound.Aas.HasValue && !AasPropMatcher.Specified)
                    Result = new MatchResult(true);
                else
                    Result = MatchResult.Fail;
                // Aas fails when only one of node value and option matcher is present.
                if (!Result.Success) return Result;
                Candidate = Candidate.Combine(Result);

                // Match the property RSCopyOption::Value
                if (_compound.Value.HasValue && ValuePropMatcher.Specified)
                    Result = ValuePropMatcher.Matcher.MatchAtom(_compound.Value.Value);
                else if (!_compound.Value.HasValue && !ValuePropMatcher.Specified)
                    Result = new MatchResult(true);
                else
                    Result = MatchResult.Fail;
                // Same presence rule, applied to Value.
                if (!Result.Success) return Result;
                Candidate = Candidate.Combine(Result);

                // Success combines all three property results.
                return Candidate;
            }

            /// <summary>
            /// Yields every combination of Name, Aas and Value alternatives, each built on the one
            /// before it.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currB = currBs;
                // Wrong type gives an empty sequence.
                if (!(compound is RSCopyOption))
                    yield break;
                var _compound = (RSCopyOption)compound;

                // Match the property RSCopyOption::Name
                foreach (var Candidate_Name in NamePropMatcher.MultiMatchCompound(_compound.Name,currB, ctxt))
                {
                    // Aas matching starts from this Name alternative's bindings.
                    currB = Candidate_Name;
                    IEnumerable<IMatchResult> Candidates;

                    //Match the property RSCopyOption::Aas
                    if (_compound.Aas.HasValue && AasPropMatcher.Specified)
                        Candidates = AasPropMatcher.Matcher.MultiMatchAtom(_compound.Aas.Value, currB, ctxt);
                    else if (!_compound.Aas.HasValue && !AasPropMatcher.Specified)
                        Candidates = MatchResult.SingleElementSequence(currB);
                    else
                        break;
                    // Each Aas alternative is extended by its own Value matches.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult Candidate_Aas in Candidates)
                    {
                        // Kept apart from Candidates so that the Aas loop's sequence is not
                        // replaced.
                        IEnumerable<IMatchResult> Candidates1;
                        currB = Candidate_Aas;

                        //Match the property RSCopyOption::Value
                        if (_compound.Value.HasValue && ValuePropMatcher.Specified)
                            Candidates1 = ValuePropMatcher.Matcher.MultiMatchAtom(_compound.Value.Value, currB, ctxt);
                        else if (!_compound.Value.HasValue && !ValuePropMatcher.Specified)
                            Candidates1 = MatchResult.SingleElementSequence(currB);
                        else
                            yield break;
                        // Innermost loop; each element is a complete match of the node.
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult Candidate_Value in Candidates1)
                        {
                            currB = Candidate_Value;
                            // A finished state covering Name, Aas and Value.
                            yield return currB;
                        }
                    }
                }
            }
            /// <summary>
            /// Appends "(RSCopyOption _: (" and three clauses for Name, Aas and Value joined by
            /// "&amp;", then "))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("RSCopyOption _");
                builder.Append(": (");

                //RSCopyOption::Name
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Separator between the Name and Aas clauses.
                builder.Append("&");

                //RSCopyOption::Aas
                builder.Append("(");
                builder.Append("@`_.Aas` :");
                AasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Separator before the last clause.
                builder.Append("&");

                //RSCopyOption::Value
                builder.Append("(");
                builder.Append("@`_.Value` :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                // Closes the outer clause.
                builder.Append(")");
            }
        }

        public partial class RSCatalogSchemaAttributeMatcher: BaseTypeMatcher
        {
            /// <summary>
            /// Option matcher for the No property, following the same Specified and HasValue
            /// pairing as the other optional properties in these matchers.
            /// </summary>
            private OptionMatcher/* <Ignore>*/ NoPropMatcher;
            /// <summary>
            /// Option matcher for the optional SchemaName property.
            /// </summary>
            private OptionMatcher/* <SchemaName>*/ SchemaNamePropMatcher;
        }
    }
}
