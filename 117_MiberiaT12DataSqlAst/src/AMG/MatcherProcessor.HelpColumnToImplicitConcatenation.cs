/*
 * Type-specific matchers that check whether an AST compound is a given node type and whether its
 * properties satisfy nested property matchers. Each class offers up to three operations. Match
 * returns one combined result and stops at the first property that fails. MultiMatchCompound
 * lazily enumerates every way the properties can match: it passes the incoming result currBs
 * through the property matchers in declaration order, and each result from one property becomes
 * the starting result for the next. GenerateMatchinePattern writes a parenthesized textual pattern
 * that names the node type and joins one `@`_.Prop` :` clause per property with `&`. Optional
 * properties match only when whether a value is present agrees with whether the matcher is
 * Specified; choice properties match only when their Kind values agree.
 */
using System.Collections.Generic;
using System.Text;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class TdHelpColumnMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Enumerates matches for a TdHelpColumn node. Columns is matched as a sequence from
            /// position 0, and From is matched as an optional property against each Columns result.
            /// Any compound of another type produces an empty sequence, because nothing is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // res carries the result threaded through the property matchers. It starts as the
                // caller's currBs and is replaced by each result produced along the way.
                IMatchResult res = currBs;
                if (compound is TdHelpColumn)
                {
                    TdHelpColumn typed_compound = ((TdHelpColumn)compound);
                    // Every result of the Columns sequence match is a separate branch. The From
                    // check below runs once per branch, so the output is the cross product of
                    // Columns and From results.
                    foreach (IMatchResult r1 in ColumnsPropMatcher.MultiMatch(0, typed_compound.Columns, res, ctxt))
                    {
                        // Resetting res to r1 on every outer iteration keeps a result from an
                        // earlier inner loop from leaking into the next Columns branch.
                        res = r1;
                        IEnumerable<IMatchResult> results2;
                        // A present From value with a Specified matcher is delegated, and the
                        // Columns result is passed on as the starting state. For example, if
                        // Columns yields 2 results and From yields 1 for each, 2 results come out
                        // in total.
                        if (typed_compound.From.HasValue && FromPropMatcher.Specified)
                        {
                            results2 = FromPropMatcher.Matcher.MultiMatchCompound(typed_compound.From.Value, res, ctxt);
                        }
                        else if (!typed_compound.From.HasValue && !FromPropMatcher.Specified)
                        {
                            // An absent From with no matcher specified counts as a match that adds
                            // nothing. The Columns result is passed through unchanged as a
                            // one-element sequence.
                            results2 = MatchResult.SingleElementSequence(res);
                        }
                        else
                        {
                            // A present From with no matcher, or the reverse, cannot match. The
                            // condition depends only on the node and the matcher, not on res, so
                            // leaving the loop on the first Columns branch loses no result that a
                            // later branch could have produced.
                            break;
                        }

                        // Each From result is yielded as a complete match. Because the method is
                        // an iterator, consumers pull results one at a time and can stop early.
                        foreach (IMatchResult r2 in results2)
                        {
                            res = r2;
                            yield return res;
                        }

                    }

                }

            }

            /// <summary>
            /// Appends this matcher's pattern text: the node type, then a Columns clause and a From
            /// clause joined by `&amp;`. The sub-matchers write their own pattern text in place, so
            /// with sub-patterns C and F the output is "(TdHelpColumn _: ((@`_.Columns`
            /// :C)&amp;(@`_.From` :F)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdHelpColumn _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Columns` :");
                ColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.From` :");
                FromPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdHelpConstraint node whose Name satisfies one nested matcher. It has the same
        /// single-property shape as the other Name-based matchers in this file.
        /// </summary>
        public class TdHelpConstraintMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher applied to the node's Name. It is set once in the constructor and never
            /// reassigned.
            /// </summary>
            private IMatcher NamePropMatcher;
            public TdHelpConstraintMatcher(IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }

            /// <summary>
            /// Starts from a successful result and folds in the Name result with Combine. If the
            /// compound is not a TdHelpConstraint, MatchResult.Fail is returned.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is TdHelpConstraint)
                {
                    TdHelpConstraint typed_compound = ((TdHelpConstraint)compound);
                    res = new MatchResult(true);
                    IMatchResult sr;
                    sr = NamePropMatcher.MatchCompound(typed_compound.Name);
                    // The failing sub-result itself is returned rather than MatchResult.Fail, so
                    // the caller sees whatever the Name matcher reported.
                    if (!sr.Success)
                        return sr;
                    res = res.Combine(sr);
                }

                else
                    res = MatchResult.Fail;
                return res;
            }

            /// <summary>
            /// Yields one result for each way the Name matcher matches, starting from currBs. If
            /// the compound is of another type, the sequence is empty.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult res = currBs;
                if (compound is TdHelpConstraint)
                {
                    TdHelpConstraint typed_compound = ((TdHelpConstraint)compound);
                    // The Name matcher receives the incoming result and the context, so its
                    // results already include the caller's earlier state. Each of them is
                    // forwarded unchanged.
                    foreach (IMatchResult r1 in NamePropMatcher.MultiMatchCompound(typed_compound.Name, res, ctxt))
                    {
                        res = r1;
                        yield return res;
                    }

                }

            }

            /// <summary>
            /// Writes "(TdHelpConstraint _: ((@`_.Name` :N)))", where N is the text written by the
            /// Name matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdHelpConstraint _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdHelpErrorTable node by its Name property, using the same single-property
        /// scheme as the constraint matcher.
        /// </summary>
        public class TdHelpErrorTableMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;
            public TdHelpErrorTableMatcher(IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }

            /// <summary>
            /// Returns the Name matcher's failing result directly. Otherwise it returns a success
            /// combined with that result, and it fails for any other node type.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is TdHelpErrorTable)
                {
                    TdHelpErrorTable typed_compound = ((TdHelpErrorTable)compound);
                    res = new MatchResult(true);
                    IMatchResult sr;
                    sr = NamePropMatcher.MatchCompound(typed_compound.Name);
                    if (!sr.Success)
                        return sr;
                    res = res.Combine(sr);
                }

                else
                    res = MatchResult.Fail;
                return res;
            }

            /// <summary>
            /// Forwards each Name match result, started from currBs. A node of another type yields
            /// nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult res = currBs;
                if (compound is TdHelpErrorTable)
                {
                    TdHelpErrorTable typed_compound = ((TdHelpErrorTable)compound);
                    foreach (IMatchResult r1 in NamePropMatcher.MultiMatchCompound(typed_compound.Name, res, ctxt))
                    {
                        res = r1;
                        yield return res;
                    }

                }

            }

            /// <summary>
            /// Pattern text has the form "(TdHelpErrorTable _: ((@`_.Name` :N)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdHelpErrorTable _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdHelpHashIndex node by its Name property alone.
        /// </summary>
        public class TdHelpHashIndexMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;
            public TdHelpHashIndexMatcher(IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }

            /// <summary>
            /// Single-result match: type check, then the Name sub-match. A failing sub-result is
            /// returned as is, and a success is combined into a fresh successful result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is TdHelpHashIndex)
                {
                    TdHelpHashIndex typed_compound = ((TdHelpHashIndex)compound);
                    res = new MatchResult(true);
                    IMatchResult sr;
                    sr = NamePropMatcher.MatchCompound(typed_compound.Name);
                    if (!sr.Success)
                        return sr;
                    res = res.Combine(sr);
                }

                else
                    res = MatchResult.Fail;
                return res;
            }

            /// <summary>
            /// Lazily forwards every Name match started from currBs. There is no output for other
            /// node types.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult res = currBs;
                if (compound is TdHelpHashIndex)
                {
                    TdHelpHashIndex typed_compound = ((TdHelpHashIndex)compound);
                    foreach (IMatchResult r1 in NamePropMatcher.MultiMatchCompound(typed_compound.Name, res, ctxt))
                    {
                        res = r1;
                        yield return res;
                    }

                }

            }

            /// <summary>
            /// Pattern text is "(TdHelpHashIndex _: ((@`_.Name` :N)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdHelpHashIndex _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdHelpIndex node whose three optional properties, Temporary, Name and Column,
        /// each go through an OptionMatcher. A property matches only when having a value agrees
        /// with the matcher being Specified.
        /// </summary>
        public class TdHelpIndexMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Each OptionMatcher records whether a sub-pattern was given for its property and, if
            /// so, which Matcher applies to the value. All three are fixed at construction.
            /// </summary>
            private OptionMatcher TemporaryPropMatcher;
            private OptionMatcher NamePropMatcher;
            private OptionMatcher ColumnPropMatcher;
            public TdHelpIndexMatcher(OptionMatcher TemporaryPropMatcher, OptionMatcher NamePropMatcher, OptionMatcher ColumnPropMatcher)
            {
                this.TemporaryPropMatcher = TemporaryPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.ColumnPropMatcher = ColumnPropMatcher;
            }

            /// <summary>
            /// Checks Temporary, Name and Column in that order and returns at the first failure.
            /// For example, with Temporary absent and not specified, but Name present and its
            /// matcher not specified, the Temporary step succeeds, the Name step yields
            /// MatchResult.Fail, and Column is never checked.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is TdHelpIndex)
                {
                    TdHelpIndex typed_compound = ((TdHelpIndex)compound);
                    res = new MatchResult(true);
                    IMatchResult sr;
                    // A present value with a Specified matcher is matched against the unwrapped
                    // value.
                    if (typed_compound.Temporary.HasValue && TemporaryPropMatcher.Specified)
                    {
                        sr = TemporaryPropMatcher.Matcher.MatchCompound(typed_compound.Temporary.Value);
                    }
                    else if (!typed_compound.Temporary.HasValue && !TemporaryPropMatcher.Specified)
                    {
                        // Absent value and unspecified matcher: the property is treated as matched
                        // and contributes an empty success.
                        sr = new MatchResult(true);
                    }
                    else
                        sr = MatchResult.Fail;
                    // This early return also covers the mismatched case from the else branch,
                    // since MatchResult.Fail is not a success.
                    if (!sr.Success)
                        return sr;
                    res = res.Combine(sr);
                    // The Name step repeats the same three-way rule as Temporary.
                    if (typed_compound.Name.HasValue && NamePropMatcher.Specified)
                    {
                        sr = NamePropMatcher.Matcher.MatchCompound(typed_compound.Name.Value);
                    }
                    else if (!typed_compound.Name.HasValue && !NamePropMatcher.Specified)
                    {
                        sr = new MatchResult(true);
                    }
                    else
                        sr = MatchResult.Fail;
                    if (!sr.Success)
                        return sr;
                    res = res.Combine(sr);
                    // The Column step repeats the same three-way rule as Temporary.
                    if (typed_compound.Column.HasValue && ColumnPropMatcher.Specified)
                    {
                        sr = ColumnPropMatcher.Matcher.MatchCompound(typed_compound.Column.Value);
                    }
                    else if (!typed_compound.Column.HasValue && !ColumnPropMatcher.Specified)
                    {
                        sr = new MatchResult(true);
                    }
                    else
                        sr = MatchResult.Fail;
                    if (!sr.Success)
                        return sr;
                    res = res.Combine(sr);
                }

                else
                    res = MatchResult.Fail;
                return res;
            }

            /// <summary>
            /// Enumerates matches as three nested levels, Temporary, then Name, then Column, and
            /// threads res through each level. If Temporary gives 2 results, Name gives 3 for each,
            /// and Column gives 1 for each, 6 results are yielded in total.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult res = currBs;
                if (compound is TdHelpIndex)
                {
                    TdHelpIndex typed_compound = ((TdHelpIndex)compound);
                    IEnumerable<IMatchResult> results1;
                    // The Temporary level starts from currBs. A Specified matcher with a value
                    // delegates, and an absent, unspecified pair passes currBs through as one
                    // result.
                    if (typed_compound.Temporary.HasValue && TemporaryPropMatcher.Specified)
                    {
                        results1 = TemporaryPropMatcher.Matcher.MultiMatchCompound(typed_compound.Temporary.Value, res, ctxt);
                    }
                    else if (!typed_compound.Temporary.HasValue && !TemporaryPropMatcher.Specified)
                    {
                        results1 = MatchResult.SingleElementSequence(res);
                    }
                    else
                    {
                        // A mismatch between value presence and Specified on Temporary means no
                        // match can exist, so the whole sequence ends empty.
                        yield break;
                    }

                    foreach (IMatchResult r1 in results1)
                    {
                        // res is reset to each Temporary result before the Name level runs, so
                        // every Name match starts from its own Temporary branch.
                        res = r1;
                        IEnumerable<IMatchResult> results2;
                        if (typed_compound.Name.HasValue && NamePropMatcher.Specified)
                        {
                            results2 = NamePropMatcher.Matcher.MultiMatchCompound(typed_compound.Name.Value, res, ctxt);
                        }
                        else if (!typed_compound.Name.HasValue && !NamePropMatcher.Specified)
                        {
                            results2 = MatchResult.SingleElementSequence(res);
                        }
                        else
                        {
                            // A Name mismatch depends only on the node and the matcher, so it
                            // fails on the first Temporary branch. Leaving the outer loop at that
                            // point ends the enumeration without losing any result.
                            break;
                        }

                        foreach (IMatchResult r2 in results2)
                        {
                            // res is reset to each Name result before the Column level runs.
                            res = r2;
                            IEnumerable<IMatchResult> results3;
                            if (typed_compound.Column.HasValue && ColumnPropMatcher.Specified)
                            {
                                results3 = ColumnPropMatcher.Matcher.MultiMatchCompound(typed_compound.Column.Value, res, ctxt);
                            }
                            else if (!typed_compound.Column.HasValue && !ColumnPropMatcher.Specified)
                            {
                                results3 = MatchResult.SingleElementSequence(res);
                            }
                            else
                            {
                                // A Column mismatch likewise does not depend on res, so ending the
                                // iterator here drops no valid result.
                                yield break;
                            }

                            // Only results that passed all three levels are yielded.
                            foreach (IMatchResult r3 in results3)
                            {
                                res = r3;
                                yield return res;
                            }

                        }

                    }

                }

            }

            /// <summary>
            /// Writes the node type followed by three clauses joined by `&amp;`, in the order
            /// Temporary, Name, Column, which is the same order the matching methods use. Each
            /// OptionMatcher writes its own text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdHelpIndex _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Temporary` :");
                TemporaryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Column` :");
                ColumnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdHelpJoinIndex node through one Name matcher.
        /// </summary>
        public class TdHelpJoinIndexMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;
            public TdHelpJoinIndexMatcher(IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }

            /// <summary>
            /// Returns the Name matcher's failing result unchanged, or a success combined with it.
            /// Any other node type fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is TdHelpJoinIndex)
                {
                    TdHelpJoinIndex typed_compound = ((TdHelpJoinIndex)compound);
                    res = new MatchResult(true);
                    IMatchResult sr;
                    sr = NamePropMatcher.MatchCompound(typed_compound.Name);
                    if (!sr.Success)
                        return sr;
                    res = res.Combine(sr);
                }

                else
                    res = MatchResult.Fail;
                return res;
            }

            /// <summary>
            /// Forwards each result of the Name matcher, started from currBs. Nothing is yielded
            /// for other node types.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult res = currBs;
                if (compound is TdHelpJoinIndex)
                {
                    TdHelpJoinIndex typed_compound = ((TdHelpJoinIndex)compound);
                    foreach (IMatchResult r1 in NamePropMatcher.MultiMatchCompound(typed_compound.Name, res, ctxt))
                    {
                        res = r1;
                        yield return res;
                    }

                }

            }

            /// <summary>
            /// Pattern text is "(TdHelpJoinIndex _: ((@`_.Name` :N)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdHelpJoinIndex _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdHelpMacro node by its MacroName property. The pattern text labels the clause
        /// `_.MacroName` rather than `_.Name`.
        /// </summary>
        public class TdHelpMacroMatcher : BaseTypeMatcher
        {
            private IMatcher MacroNamePropMatcher;
            public TdHelpMacroMatcher(IMatcher MacroNamePropMatcher)
            {
                this.MacroNamePropMatcher = MacroNamePropMatcher;
            }

            /// <summary>
            /// Same single-property scheme: a type check, then the MacroName sub-match, returning
            /// its failure directly or combining its success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is TdHelpMacro)
                {
                    TdHelpMacro typed_compound = ((TdHelpMacro)compound);
                    res = new MatchResult(true);
                    IMatchResult sr;
                    sr = MacroNamePropMatcher.MatchCompound(typed_compound.MacroName);
                    if (!sr.Success)
                        return sr;
                    res = res.Combine(sr);
                }

                else
                    res = MatchResult.Fail;
                return res;
            }

            /// <summary>
            /// Yields every MacroName match started from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult res = currBs;
                if (compound is TdHelpMacro)
                {
                    TdHelpMacro typed_compound = ((TdHelpMacro)compound);
                    foreach (IMatchResult r1 in MacroNamePropMatcher.MultiMatchCompound(typed_compound.MacroName, res, ctxt))
                    {
                        res = r1;
                        yield return res;
                    }

                }

            }

            /// <summary>
            /// Pattern text is "(TdHelpMacro _: ((@`_.MacroName` :M)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdHelpMacro _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.MacroName` :");
                MacroNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdHelpSession node, which has no property matchers, so only the node type
        /// decides the outcome.
        /// </summary>
        public class TdHelpSessionMatcher : BaseTypeMatcher
        {
            public TdHelpSessionMatcher()
            {
            }

            /// <summary>
            /// Success depends only on the type test. No sub-results are combined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is TdHelpSession)
                {
                    TdHelpSession typed_compound = ((TdHelpSession)compound);
                    res = new MatchResult(true);
                }

                else
                    res = MatchResult.Fail;
                return res;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult res = currBs;
                if (compound is TdHelpSession)
                {
                    TdHelpSession typed_compound = ((TdHelpSession)compound);
                    // A matching node yields exactly one result, the unchanged currBs, because
                    // there are no properties to add to it.
                    yield return res;
                }

                else
                {
                    // Any other node type gives an empty sequence.
                    yield break;
                }

            }

            /// <summary>
            /// With no properties, the pattern is just "(TdHelpSession _)" and has no `:` clause
            /// section.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdHelpSession _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdHelpTable node by its Name property.
        /// </summary>
        public class TdHelpTableMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;
            public TdHelpTableMatcher(IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }

            /// <summary>
            /// Returns the failing Name result directly, or a success combined with it. Nodes of
            /// other types get MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is TdHelpTable)
                {
                    TdHelpTable typed_compound = ((TdHelpTable)compound);
                    res = new MatchResult(true);
                    IMatchResult sr;
                    sr = NamePropMatcher.MatchCompound(typed_compound.Name);
                    if (!sr.Success)
                        return sr;
                    res = res.Combine(sr);
                }

                else
                    res = MatchResult.Fail;
                return res;
            }

            /// <summary>
            /// Forwards each Name match result started from currBs. Other node types yield nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult res = currBs;
                if (compound is TdHelpTable)
                {
                    TdHelpTable typed_compound = ((TdHelpTable)compound);
                    foreach (IMatchResult r1 in NamePropMatcher.MultiMatchCompound(typed_compound.Name, res, ctxt))
                    {
                        res = r1;
                        yield return res;
                    }

                }

            }

            /// <summary>
            /// Pattern text is "(TdHelpTable _: ((@`_.Name` :N)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdHelpTable _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdHelpVolatileTable node by its Name property.
        /// </summary>
        public class TdHelpVolatileTableMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;
            public TdHelpVolatileTableMatcher(IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }

            /// <summary>
            /// Type check followed by the Name sub-match. A failure returns that sub-result, and a
            /// success is combined into a fresh successful result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is TdHelpVolatileTable)
                {
                    TdHelpVolatileTable typed_compound = ((TdHelpVolatileTable)compound);
                    res = new MatchResult(true);
                    IMatchResult sr;
                    sr = NamePropMatcher.MatchCompound(typed_compound.Name);
                    if (!sr.Success)
                        return sr;
                    res = res.Combine(sr);
                }

                else
                    res = MatchResult.Fail;
                return res;
            }

            /// <summary>
            /// Lazily forwards every Name match, started from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult res = currBs;
                if (compound is TdHelpVolatileTable)
                {
                    TdHelpVolatileTable typed_compound = ((TdHelpVolatileTable)compound);
                    foreach (IMatchResult r1 in NamePropMatcher.MultiMatchCompound(typed_compound.Name, res, ctxt))
                    {
                        res = r1;
                        yield return res;
                    }

                }

            }

            /// <summary>
            /// Pattern text is "(TdHelpVolatileTable _: ((@`_.Name` :N)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdHelpVolatileTable _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdIdentOrNotNamed node whose Value holds one of two alternatives, selected by
        /// Kind 1 or 2. The ChoiceMatcher carries the Kind it expects and one Matcher for that
        /// alternative.
        /// </summary>
        public class TdIdentOrNotNamedMatcher : BaseTypeMatcher
        {
            private ChoiceMatcher ValuePropMatcher;
            public TdIdentOrNotNamedMatcher(ChoiceMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
            }

            /// <summary>
            /// The node matches only when Value.Kind equals the matcher's Kind. The same Matcher is
            /// then applied to Value1 for Kind 1 or to Value2 for Kind 2. For example, a node with
            /// Kind 2 and a matcher with Kind 2 matches Value2, while a matcher with Kind 1 fails
            /// at once.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is TdIdentOrNotNamed)
                {
                    TdIdentOrNotNamed typed_compound = ((TdIdentOrNotNamed)compound);
                    res = new MatchResult(true);
                    IMatchResult sr;
                    if (typed_compound.Value.Kind == ValuePropMatcher.Kind)
                    {
                        // Kind values other than 1 and 2 fall through to MatchResult.Fail even
                        // when both Kinds agree.
                        if (typed_compound.Value.Kind == 1)
                        {
                            sr = ValuePropMatcher.Matcher.MatchCompound(typed_compound.Value.Value1);
                        }
                        else if (typed_compound.Value.Kind == 2)
                        {
                            sr = ValuePropMatcher.Matcher.MatchCompound(typed_compound.Value.Value2);
                        }
                        else
                            sr = MatchResult.Fail;
                    }
                    else
                        sr = MatchResult.Fail;
                    if (!sr.Success)
                        return sr;
                    res = res.Combine(sr);
                }

                else
                    res = MatchResult.Fail;
                return res;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult res = currBs;
                if (compound is TdIdentOrNotNamed)
                {
                    TdIdentOrNotNamed typed_compound = ((TdIdentOrNotNamed)compound);
                    // When the Kinds differ, nothing is yielded, because no alternative can match.
                    if (typed_compound.Value.Kind == ValuePropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> results1;
                        if (typed_compound.Value.Kind == 1)
                        {
                            // Only the alternative chosen by Kind is handed to the matcher,
                            // together with currBs and the context.
                            results1 = ValuePropMatcher.Matcher.MultiMatchCompound(typed_compound.Value.Value1, res, ctxt);
                        }
                        else if (typed_compound.Value.Kind == 2)
                        {
                            results1 = ValuePropMatcher.Matcher.MultiMatchCompound(typed_compound.Value.Value2, res, ctxt);
                        }
                        else
                        {
                            // An agreed Kind outside 1 and 2 ends the enumeration with no results.
                            yield break;
                        }

                        foreach (IMatchResult r1 in results1)
                        {
                            res = r1;
                            yield return res;
                        }

                    }

                }

            }

            /// <summary>
            /// Writes one `_.Value` clause. The ChoiceMatcher writes its own text for the expected
            /// alternative.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdIdentOrNotNamed _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class TdImplicitConcatenationMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher applied to the node's Values list of SqlExpr elements. It is set
            /// once in the constructor.
            /// </summary>
            private ISeqMatcher<SqlExpr> ValuesPropMatcher;
            public TdImplicitConcatenationMatcher(ISeqMatcher<SqlExpr> ValuesPropMatcher)
            {
                this.ValuesPropMatcher = ValuesPropMatcher;
            }

            /// <summary>
            /// Succeeds only for a TdImplicitConcatenation whose Values satisfy the sequence
            /// matcher. A failing sequence result is returned unchanged, and other node types get
            /// MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is TdImplicitConcatenation)
                {
                    TdImplicitConcatenation typed_compound = ((TdImplicitConcatenation)compound);
                    res = new MatchResult(true);
                    IMatchResult sr;
                    // The sequence match starts at position 0 of Values, which is the same
                    // starting index the Columns sequence match in this file uses.
                    sr = ValuesPropMatcher.Match(0, typed_compound.Values);
                    if (!sr.Success)
                        return sr;
                    res = res.Combine(sr);
                }

                else
                    res = MatchResult.Fail;
                return res;
            }
        }
    }
}
