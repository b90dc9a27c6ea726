/*
 * Matches syntax-tree nodes for external table format clauses against patterns, with one matcher
 * class per node type and one sub-matcher per node property. Each matcher checks the node's
 * runtime type first. Match then tests the properties in a fixed order and stops at the first
 * failure. MultiMatchCompound passes a running result through nested enumerations of each
 * property's alternatives and yields every complete combination. GenerateMatchinePattern writes a
 * textual pattern made of the type name and each property's sub-pattern. Nullable properties go
 * through OptionMatcher, where a value present on only one side of node and pattern counts as a
 * mismatch, and the sub-matchers are set only in the constructors.
 */
namespace Miberia.GP.Sql.Ast.AMG
{
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Generic;
    using System.Linq;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using Miberia.AnsiSql.AST;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class GPFormatFillMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// GPFormatFill has no properties to test, so a node of that type yields the incoming
            /// result unchanged exactly once. Any other node yields an empty sequence, which is how
            /// the multi-match form reports no match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs; 
                if (compound is GPFormatFill)
                {
                    var c = (GPFormatFill)compound;
                    yield return bs;
                }
            }

            /// <summary>
            /// With no properties, the pattern is only the type name and its placeholder:
            /// "(GPFormatFill _)".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("GPFormatFill _");
                }
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a node by its NotNull and ColumnsNames properties, each delegated to a compound
        /// sub-matcher passed to the constructor.
        /// </summary>
        public class GPFormatForceNotNullMatcher : BaseTypeMatcher
        {
            IMatcher NotNullPropMatcher;
            IMatcher ColumnsNamesPropMatcher;
            public GPFormatForceNotNullMatcher(IMatcher NotNullPropMatcher, IMatcher ColumnsNamesPropMatcher)
            {
                this.NotNullPropMatcher = NotNullPropMatcher;
                this.ColumnsNamesPropMatcher = ColumnsNamesPropMatcher;
            }

            /// <summary>
            /// Starts from a success result and folds in NotNull, then ColumnsNames, with Combine.
            /// When a property fails, that property's own failing result is returned at once, so
            /// ColumnsNames is never tested after NotNull has failed. A node of another type gives
            /// MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult bs;
                if (compound is GPFormatForceNotNull)
                {
                    var c = (GPFormatForceNotNull)compound;
                    { 
                        IMatchResult cs;
                        bs = new MatchResult(true);
                        cs = NotNullPropMatcher.MatchCompound(c.NotNull);
                        if (!cs.Success) return cs;
                        bs = bs.Combine(cs);
                        cs = ColumnsNamesPropMatcher.MatchCompound(c.ColumnsNames);
                        if (!cs.Success) return cs;
                        bs = bs.Combine(cs);
                    }
                }
                else
                {
                    bs = MatchResult.Fail;
                }

                return bs;
            }
            /// <summary>
            /// Backtracking search: every ColumnsNames match reachable from each NotNull
            /// alternative is yielded. For example, two NotNull results with three ColumnsNames
            /// results each give six yielded results. A node of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs; 
                if (compound is GPFormatForceNotNull)
                {
                    var c = (GPFormatForceNotNull)compound;
                    { 
                        // bs is reset to the current NotNull alternative at the top of each pass,
                        // so a value left from the inner loop never carries into the next
                        // alternative.
                        foreach (var mr2 in NotNullPropMatcher.MultiMatchCompound(c.NotNull, bs, ctxt))
                        {
                            bs = mr2;
                            // The ColumnsNames enumeration is created from the bs just set from
                            // mr2, so each result builds on that NotNull alternative and not on an
                            // earlier ColumnsNames result.
                            foreach (var mr3 in ColumnsNamesPropMatcher.MultiMatchCompound(c.ColumnsNames, bs, ctxt))
                            {
                                bs = mr3;
                                yield return bs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// With sub-patterns A and B the output is "(GPFormatForceNotNull _: ((@`_.NotNull`
            /// :A)&amp;(@`_.ColumnsNames` :B)))". Properties are joined by &amp; in the same order
            /// that Match tests them.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("GPFormatForceNotNull _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        builder.Append("@`_.NotNull` :");
                        NotNullPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                        builder.Append("&");
                        builder.Append("(");
                        builder.Append("@`_.ColumnsNames` :");
                        ColumnsNamesPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    }
                    builder.Append(")");
                }
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a node by its single NamesOrExpr property through one compound sub-matcher.
        /// </summary>
        public class GPFormatForceQuoteMatcher : BaseTypeMatcher
        {
            IMatcher NamesOrExprPropMatcher;
            public GPFormatForceQuoteMatcher(IMatcher NamesOrExprPropMatcher)
            {
                this.NamesOrExprPropMatcher = NamesOrExprPropMatcher;
            }

            /// <summary>
            /// Succeeds only when the node has this type and NamesOrExpr matches. A failing
            /// sub-result is returned as it is rather than being replaced by MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult bs;
                if (compound is GPFormatForceQuote)
                {
                    var c = (GPFormatForceQuote)compound;
                    { 
                        IMatchResult cs;
                        bs = new MatchResult(true);
                        cs = NamesOrExprPropMatcher.MatchCompound(c.NamesOrExpr);
                        if (!cs.Success) return cs;
                        bs = bs.Combine(cs);
                    }
                }
                else
                {
                    bs = MatchResult.Fail;
                }

                return bs;
            }
            /// <summary>
            /// Yields one result for each way NamesOrExpr can match, each built on currBs. An empty
            /// sequence means the type or the property did not match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs; 
                if (compound is GPFormatForceQuote)
                {
                    var c = (GPFormatForceQuote)compound;
                    { 
                        foreach (var mr2 in NamesOrExprPropMatcher.MultiMatchCompound(c.NamesOrExpr, bs, ctxt))
                        {
                            bs = mr2;
                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// For sub-pattern P this writes "(GPFormatForceQuote _: ((@`_.NamesOrExpr` :P)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("GPFormatForceQuote _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        builder.Append("@`_.NamesOrExpr` :");
                        NamesOrExprPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    }
                    builder.Append(")");
                }
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a node by its Expression property alone, using a compound sub-matcher.
        /// </summary>
        public class GPFormatFormatterMatcher : BaseTypeMatcher
        {
            IMatcher ExpressionPropMatcher;
            public GPFormatFormatterMatcher(IMatcher ExpressionPropMatcher)
            {
                this.ExpressionPropMatcher = ExpressionPropMatcher;
            }

            /// <summary>
            /// Same shape as the other single-property matchers: the type check, then Expression
            /// combined into a starting success, or the failing sub-result returned.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult bs;
                if (compound is GPFormatFormatter)
                {
                    var c = (GPFormatFormatter)compound;
                    { 
                        IMatchResult cs;
                        bs = new MatchResult(true);
                        cs = ExpressionPropMatcher.MatchCompound(c.Expression);
                        if (!cs.Success) return cs;
                        bs = bs.Combine(cs);
                    }
                }
                else
                {
                    bs = MatchResult.Fail;
                }

                return bs;
            }
            /// <summary>
            /// Each Expression alternative found from currBs is yielded in turn. Nothing is yielded
            /// for another node type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs; 
                if (compound is GPFormatFormatter)
                {
                    var c = (GPFormatFormatter)compound;
                    { 
                        foreach (var mr3 in ExpressionPropMatcher.MultiMatchCompound(c.Expression, bs, ctxt))
                        {
                            bs = mr3;
                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// For sub-pattern E the output is "(GPFormatFormatter _: ((@`_.Expression` :E)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("GPFormatFormatter _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        builder.Append("@`_.Expression` :");
                        ExpressionPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    }
                    builder.Append(")");
                }
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a node type that has no properties, so the constructor takes no sub-matchers.
        /// </summary>
        public class GPFormatHeaderMatcher : BaseTypeMatcher
        {
            public GPFormatHeaderMatcher()
            {
            }

            /// <summary>
            /// A type check only: a fresh success result for a GPFormatHeader and MatchResult.Fail
            /// for anything else.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult bs;
                if (compound is GPFormatHeader)
                {
                    var c = (GPFormatHeader)compound;
                    bs = new MatchResult(true);
                }
                else
                {
                    bs = MatchResult.Fail;
                }

                return bs;
            }
            /// <summary>
            /// Yields currBs once, unchanged, for a GPFormatHeader, and nothing otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs; 
                if (compound is GPFormatHeader)
                {
                    var c = (GPFormatHeader)compound;
                    yield return bs;
                }
            }

            /// <summary>
            /// Writes "(GPFormatHeader _)" with no property section.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("GPFormatHeader _");
                }
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a node by its Names property through one compound sub-matcher.
        /// </summary>
        public class GPFormatNamesMatcher : BaseTypeMatcher
        {
            IMatcher NamesPropMatcher;
            public GPFormatNamesMatcher(IMatcher NamesPropMatcher)
            {
                this.NamesPropMatcher = NamesPropMatcher;
            }

            /// <summary>
            /// The type check, then Names. The Names failure result is returned directly, and a
            /// wrong type gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult bs;
                if (compound is GPFormatNames)
                {
                    var c = (GPFormatNames)compound;
                    { 
                        IMatchResult cs;
                        bs = new MatchResult(true);
                        cs = NamesPropMatcher.MatchCompound(c.Names);
                        if (!cs.Success) return cs;
                        bs = bs.Combine(cs);
                    }
                }
                else
                {
                    bs = MatchResult.Fail;
                }

                return bs;
            }
            /// <summary>
            /// One result is yielded for each Names alternative, each built on currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs; 
                if (compound is GPFormatNames)
                {
                    var c = (GPFormatNames)compound;
                    { 
                        foreach (var mr1 in NamesPropMatcher.MultiMatchCompound(c.Names, bs, ctxt))
                        {
                            bs = mr1;
                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// For sub-pattern N the output is "(GPFormatNames _: ((@`_.Names` :N)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("GPFormatNames _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        builder.Append("@`_.Names` :");
                        NamesPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    }
                    builder.Append(")");
                }
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a node whose List property is a sequence of GPExternalTableFormatOption
        /// elements. It uses a sequence matcher instead of a single-node matcher.
        /// </summary>
        public class GPFormatOptionsListMatcher : BaseTypeMatcher
        {
            ISeqMatcher<GPExternalTableFormatOption> ListPropMatcher;
            public GPFormatOptionsListMatcher(ISeqMatcher<GPExternalTableFormatOption> ListPropMatcher)
            {
                this.ListPropMatcher = ListPropMatcher;
            }

            /// <summary>
            /// Calls the sequence matcher with 0 and the node's List. The node succeeds only if
            /// that call does, and a failing call's result is returned unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult bs;
                if (compound is GPFormatOptionsList)
                {
                    var c = (GPFormatOptionsList)compound;
                    { 
                        IMatchResult cs;
                        bs = new MatchResult(true);
                        cs = ListPropMatcher.Match(0, c.List);
                        if (!cs.Success) return cs;
                        bs = bs.Combine(cs);
                    }
                }
                else
                {
                    bs = MatchResult.Fail;
                }

                return bs;
            }
            /// <summary>
            /// Yields each result the sequence matcher produces for the List, called with 0, currBs
            /// and the context. Nothing is yielded for another node type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs; 
                if (compound is GPFormatOptionsList)
                {
                    var c = (GPFormatOptionsList)compound;
                    { 
                        foreach (var mr4 in ListPropMatcher.MultiMatch(0, c.List, bs, ctxt))
                        {
                            bs = mr4;
                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// The sequence matcher supplies the sub-pattern for the List, giving
            /// "(GPFormatOptionsList _: ((@`_.List` :S)))" for sub-pattern S.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("GPFormatOptionsList _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        builder.Append("@`_.List` :");
                        ListPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    }
                    builder.Append(")");
                }
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a node with three properties: KeywordOptions as an atom, the nullable Aas
        /// through an OptionMatcher, and Literal as a compound.
        /// </summary>
        public class GPFormatOptionsWithLiteralMatcher : BaseTypeMatcher
        {
            IMatcher KeywordOptionsPropMatcher;
            /// <summary>
            /// Specified says whether the pattern expects Aas to have a value. Matcher is consulted
            /// only when both the pattern and the node have one.
            /// </summary>
            OptionMatcher AasPropMatcher;
            IMatcher LiteralPropMatcher;
            public GPFormatOptionsWithLiteralMatcher(IMatcher KeywordOptionsPropMatcher, OptionMatcher AasPropMatcher, IMatcher LiteralPropMatcher)
            {
                this.KeywordOptionsPropMatcher = KeywordOptionsPropMatcher;
                this.AasPropMatcher = AasPropMatcher;
                this.LiteralPropMatcher = LiteralPropMatcher;
            }

            /// <summary>
            /// The properties are checked in the order KeywordOptions, Aas, Literal. The first
            /// failing check ends the match and its result is returned.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult bs;
                if (compound is GPFormatOptionsWithLiteral)
                {
                    var c = (GPFormatOptionsWithLiteral)compound;
                    { 
                        IMatchResult cs;
                        bs = new MatchResult(true);
                        cs = KeywordOptionsPropMatcher.MatchAtom(c.KeywordOptions);
                        if (!cs.Success) return cs;
                        bs = bs.Combine(cs);
                        // Four presence cases. If both sides have Aas, the inner matcher runs on
                        // the unwrapped value. If neither has it, the check succeeds. If only one
                        // has it, the check fails. For example, a node with no Aas against a
                        // pattern that specifies Aas fails here, before Literal is looked at.
                        if (c.Aas.HasValue && AasPropMatcher.Specified)
                        {
                            cs = AasPropMatcher.Matcher.MatchAtom(c.Aas.Value);
                        }
                        else if (!c.Aas.HasValue && !AasPropMatcher.Specified)
                        {
                            cs = new MatchResult(true);
                        }
                        else
                        {
                            cs = MatchResult.Fail;
                        }
                        if (!cs.Success) return cs;
                        bs = bs.Combine(cs);
                        // Literal is reached only after KeywordOptions and Aas have both succeeded
                        // and been combined into bs.
                        cs = LiteralPropMatcher.MatchCompound(c.Literal);
                        if (!cs.Success) return cs;
                        bs = bs.Combine(cs);
                    }
                }
                else
                {
                    bs = MatchResult.Fail;
                }

                return bs;
            }
            /// <summary>
            /// Enumerates KeywordOptions alternatives, then Aas alternatives for each, then Literal
            /// alternatives for each of those, yielding every complete combination.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs; 
                if (compound is GPFormatOptionsWithLiteral)
                {
                    var c = (GPFormatOptionsWithLiteral)compound;
                    { 
                        foreach (var mr1 in KeywordOptionsPropMatcher.MultiMatchAtom(c.KeywordOptions, bs, ctxt))
                        {
                            IEnumerable<IMatchResult> resultEnumerable;
                            bs = mr1;
                            // The presence test does not depend on mr1. When Aas is on only one
                            // side, the break leaves the KeywordOptions loop on its first pass, so
                            // the whole enumeration yields nothing.
                            if (c.Aas.HasValue && AasPropMatcher.Specified)
                            {
                                resultEnumerable = AasPropMatcher.Matcher.MultiMatchAtom(c.Aas.Value, bs, ctxt);
                            }
                            else if (!c.Aas.HasValue && !AasPropMatcher.Specified)
                            {
                                // When Aas is absent on both sides it adds exactly one result, the
                                // current bs, so the Literal loop still runs once for this keyword
                                // alternative.
                                resultEnumerable = MatchResult.SingleElementSequence(bs);
                            }
                            else break;
                            foreach (var mr3 in resultEnumerable)
                            {
                                bs = mr3;
                                // Each Literal enumeration starts from the bs set from mr3, so its
                                // results build on that Aas alternative.
                                foreach (var mr5 in LiteralPropMatcher.MultiMatchCompound(c.Literal, bs, ctxt))
                                {
                                    bs = mr5;
                                    yield return bs;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// The Aas section comes from the OptionMatcher's own pattern writer. The three
            /// sections are joined with &amp; in the order Match tests them.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("GPFormatOptionsWithLiteral _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        builder.Append("@`_.KeywordOptions` :");
                        KeywordOptionsPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                        builder.Append("&");
                        builder.Append("(");
                        builder.Append("@`_.Aas` :");
                        AasPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                        builder.Append("&");
                        builder.Append("(");
                        builder.Append("@`_.Literal` :");
                        LiteralPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    }
                    builder.Append(")");
                }
                builder.Append(")");
            }
        }

        public partial class GPCreateExternalTableStartMatcher : BaseTypeMatcher 
        {
            /// <summary>
            /// Each of the node's five nullable properties has its own OptionMatcher, whose
            /// Specified flag must agree with whether the node has a value.
            /// </summary>
            OptionMatcher OrReplacePropMatcher;
            OptionMatcher ReadableWritablePropMatcher;
            OptionMatcher WebPropMatcher;
            OptionMatcher TableScopePropMatcher;
            OptionMatcher IfNotExistsPropMatcher;
            public GPCreateExternalTableStartMatcher(OptionMatcher OrReplacePropMatcher, OptionMatcher ReadableWritablePropMatcher, OptionMatcher WebPropMatcher, OptionMatcher TableScopePropMatcher, OptionMatcher IfNotExistsPropMatcher)
            {
                this.OrReplacePropMatcher = OrReplacePropMatcher;
                this.ReadableWritablePropMatcher = ReadableWritablePropMatcher;
                this.WebPropMatcher = WebPropMatcher;
                this.TableScopePropMatcher = TableScopePropMatcher;
                this.IfNotExistsPropMatcher = IfNotExistsPropMatcher;
            }

            /// <summary>
            /// Tests OrReplace, ReadableWritable, Web, TableScope and IfNotExists in that order,
            /// each with the same presence rule. A success result is folded through Combine, and
            /// the first failing property's result is returned.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult bs; 
                if (compound is GPCreateExternalTableStart)
                {
                    var c = (GPCreateExternalTableStart)compound;
                    { 
                        IMatchResult cs;
                        bs = new MatchResult(true);
                        // For example, a node written without OrReplace passes this step only if
                        // the pattern's OrReplacePropMatcher is not Specified. A node with
                        // OrReplace passes only if the inner compound matcher accepts the value.
                        if (c.OrReplace.HasValue && OrReplacePropMatcher.Specified)
                        {
                            cs = OrReplacePropMatcher.Matcher.MatchCompound(c.OrReplace.Value);
                        }
                        else if (!c.OrReplace.HasValue && !OrReplacePropMatcher.Specified)
                        {
                            cs = new MatchResult(true);
                        }
                        else
                        {
                            cs = MatchResult.Fail;
                        }
                        if (!cs.Success) return cs;
                        bs = bs.Combine(cs);
                        // ReadableWritable and Web are matched with MatchAtom, while OrReplace,
                        // TableScope and IfNotExists go through MatchCompound.
                        if (c.ReadableWritable.HasValue && ReadableWritablePropMatcher.Specified)
                        {
                            cs = ReadableWritablePropMatcher.Matcher.MatchAtom(c.ReadableWritable.Value);
                        }
                        else if (!c.ReadableWritable.HasValue && !ReadableWritablePropMatcher.Specified)
                        {
                            cs = new MatchResult(true);
                        }
                        else
                        {
                            cs = MatchResult.Fail;
                        }
                        if (!cs.Success) return cs;
                        bs = bs.Combine(cs);
                        // Web follows the same presence rule: a value on both sides is matched,
                        // absence on both sides succeeds, and any other case fails.
                        if (c.Web.HasValue && WebPropMatcher.Specified)
                        {
                            cs = WebPropMatcher.Matcher.MatchAtom(c.Web.Value);
                        }
                        else if (!c.Web.HasValue && !WebPropMatcher.Specified)
                        {
                            cs = new MatchResult(true);
                        }
                        else
                        {
                            cs = MatchResult.Fail;
                        }
                        if (!cs.Success) return cs;
                        bs = bs.Combine(cs);
                        // TableScope's unwrapped value goes to a compound matcher when both sides
                        // have it.
                        if (c.TableScope.HasValue && TableScopePropMatcher.Specified)
                        {
                            cs = TableScopePropMatcher.Matcher.MatchCompound(c.TableScope.Value);
                        }
                        else if (!c.TableScope.HasValue && !TableScopePropMatcher.Specified)
                        {
                            cs = new MatchResult(true);
                        }
                        else
                        {
                            cs = MatchResult.Fail;
                        }
                        if (!cs.Success) return cs;
                        bs = bs.Combine(cs);
                        // IfNotExists is checked last. The result returned below has passed all
                        // five presence checks only if this one also succeeds.
                        if (c.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified)
                        {
                            cs = IfNotExistsPropMatcher.Matcher.MatchCompound(c.IfNotExists.Value);
                        }
                        else if (!c.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified)
                        {
                            cs = new MatchResult(true);
                        }
                        else
                        {
                            cs = MatchResult.Fail;
                        }
                        if (!cs.Success) return cs;
                        bs = bs.Combine(cs);
                    }
                }
                else
                {
                    bs = MatchResult.Fail;
                }

                return bs;
            }
        }
    }
}
