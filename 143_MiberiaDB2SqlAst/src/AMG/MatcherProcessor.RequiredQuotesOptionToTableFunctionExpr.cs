/*
 * Matches Db2 SQL syntax-tree nodes against structural patterns. Each nested matcher first checks
 * the node's runtime type. It then hands each property of the node, always in the same fixed
 * order, to a sub-matcher passed to its constructor. Match returns a single result and stops at
 * the first property that fails. MultiMatchCompound lazily lists every binding set that extends
 * the incoming currBs, feeding each property's bindings into the next property's match.
 * GenerateMatchinePattern writes the same structure as text. Optional properties go through an
 * OptionMatcher, and for those the node and the pattern must agree on whether a value is present.
 */
namespace Miberia.DB2.Sql.Ast.AMG
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Text;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class Db2RequiredQuotesOptionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// No null check is made on the argument, so a null matcher only fails later, when one
            /// of the members below calls it.
            /// </summary>
            public Db2RequiredQuotesOptionMatcher(IMatcher ModePropMatcher)
            {
                this.ModePropMatcher = ModePropMatcher;
            }

            /// <summary>
            /// A node of any other type, including null because `is` is false for null, gets
            /// MatchResult.Fail; otherwise only the Mode atom decides the outcome.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2RequiredQuotesOption)
                {
                    var _compound = (Db2RequiredQuotesOption)compound;
                    // The match starts from a success result, and each property result is folded
                    // into it with Combine, so bindings from every property end up in one result.
                    var __matchresult = new MatchResult(true);
                    var ___matchresult = ModePropMatcher.MatchAtom(_compound.Mode);
                    // A failing sub-result is returned as it is rather than replaced by
                    // MatchResult.Fail, so whatever it carries reaches the caller.
                    if (!___matchresult.Success) return ___matchresult;
                    __matchresult = __matchresult.Combine(___matchresult);
                    return __matchresult;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// This is the backtracking form of Match. It yields one result for each way the Mode
            /// matcher accepts the node, each built on currBs. A node of another type yields an
            /// empty sequence instead of a failure value.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is Db2RequiredQuotesOption)
                {
                    var _compound = (Db2RequiredQuotesOption)compound;
                    foreach (var _bs in ModePropMatcher.MultiMatchAtom(_compound.Mode, bs, ctxt))
                    {
                        // bs always holds the latest binding so a following property match would
                        // extend it; with a single property this just passes each result through.
                        bs = _bs;
                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// Writes the type, the binder `_` and the Mode sub-pattern in nested parentheses. If
            /// the Mode matcher writes M, the output is (Db2RequiredQuotesOption _: ((@`_.Mode`
            /// :M))). Sub-matchers append into the same builder, so patterns nest to any depth.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2RequiredQuotesOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Mode`");
                builder.Append(" :");
                ModePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public class Db2RequireMatchingIndexesMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// The node has no properties to check, so no sub-matchers are taken.
            /// </summary>
            public Db2RequireMatchingIndexesMatcher()
            {
            }

            /// <summary>
            /// Succeeds for every Db2RequireMatchingIndexes instance; nothing inside the node is
            /// inspected and no bindings are added.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2RequireMatchingIndexes)
                {
                    var _compound = (Db2RequireMatchingIndexes)compound;
                    var __matchresult = new MatchResult(true);
                    return __matchresult;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields currBs unchanged exactly once for a node of the right type and nothing for
            /// any other node.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is Db2RequireMatchingIndexes)
                {
                    var _compound = (Db2RequireMatchingIndexes)compound;
                    yield return bs;
                }
            }

            /// <summary>
            /// With no properties the pattern has no `: (...)` section, only the type and binder:
            /// (Db2RequireMatchingIndexes _).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2RequireMatchingIndexes _");
                builder.Append(")");
            }
        }

        public class Db2SecuredWithSecurityMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Applied to the SecurityLabelName property as a nested node, through MatchCompound
            /// and MultiMatchCompound rather than the atom calls.
            /// </summary>
            private IMatcher SecurityLabelNamePropMatcher;

            public Db2SecuredWithSecurityMatcher(IMatcher SecurityLabelNamePropMatcher)
            {
                this.SecurityLabelNamePropMatcher = SecurityLabelNamePropMatcher;
            }

            /// <summary>
            /// Same single-property shape as the Mode matcher above, except that SecurityLabelName
            /// is matched as a compound, so its sub-matcher may recurse into a whole subtree.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2SecuredWithSecurity)
                {
                    var _compound = (Db2SecuredWithSecurity)compound;
                    var __matchresult = new MatchResult(true);
                    var ___matchresult = SecurityLabelNamePropMatcher.MatchCompound(_compound.SecurityLabelName);
                    if (!___matchresult.Success) return ___matchresult;
                    __matchresult = __matchresult.Combine(___matchresult);
                    return __matchresult;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Results stay lazy: each SecurityLabelName binding is yielded as soon as it is
            /// produced, so a caller that needs only the first one never makes the sub-matcher
            /// search further.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is Db2SecuredWithSecurity)
                {
                    var _compound = (Db2SecuredWithSecurity)compound;
                    foreach (var _bs in SecurityLabelNamePropMatcher.MultiMatchCompound(_compound.SecurityLabelName, bs, ctxt))
                    {
                        bs = _bs;
                        yield return bs;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2SecuredWithSecurity _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SecurityLabelName`");
                builder.Append(" :");
                SecurityLabelNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public class Db2SkipLockedMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// An OptionMatcher carries Specified, which says whether the pattern expects a value,
            /// and Matcher, which is read only when both the node and the pattern have one.
            /// </summary>
            private OptionMatcher DataPropMatcher;

            public Db2SkipLockedMatcher(OptionMatcher DataPropMatcher)
            {
                this.DataPropMatcher = DataPropMatcher;
            }

            /// <summary>
            /// For nodes of another type, including null, this returns MatchResult.Fail at the end.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2SkipLocked)
                {
                    var _compound = (Db2SkipLocked)compound;
                    var __matchresult = new MatchResult(true);
                    IMatchResult ___matchresult;
                    // Presence has to agree on both sides. If Data is present and the pattern is
                    // specified, the inner matcher decides. If both are absent, the match
                    // succeeds. For example, a node with no Data checked against a specified
                    // pattern fails without Matcher ever being called.
                    if (_compound.Data.HasValue && DataPropMatcher.Specified)
                    {
                        ___matchresult = DataPropMatcher.Matcher.MatchAtom(_compound.Data.Value);
                    }
                    else if (!_compound.Data.HasValue && !DataPropMatcher.Specified)
                    {
                        ___matchresult = new MatchResult(true);
                    }
                    else
                    {
                        ___matchresult = MatchResult.Fail;
                    }

                    if (!___matchresult.Success) return ___matchresult;
                    __matchresult = __matchresult.Combine(___matchresult);
                    return __matchresult;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Follows the same three-way presence rule as Match, but yields binding sets instead
            /// of returning one result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is Db2SkipLocked)
                {
                    var _compound = (Db2SkipLocked)compound;
                    IEnumerable<IMatchResult> ___matchresults;
                    if (_compound.Data.HasValue && DataPropMatcher.Specified)
                    {
                        ___matchresults = DataPropMatcher.Matcher.MultiMatchAtom(_compound.Data.Value, bs, ctxt);
                    }
                    else if (!_compound.Data.HasValue && !DataPropMatcher.Specified)
                    {
                        // When both sides are absent the property adds nothing, so the incoming bs
                        // is passed on once, unchanged.
                        ___matchresults = MatchResult.SingleElementSequence(bs);
                    }
                    else
                    {
                        // A presence mismatch ends the sequence with no results; this is the
                        // multi-match counterpart of MatchResult.Fail.
                        yield break;
                    }

                    foreach (var _bs in ___matchresults)
                    {
                        bs = _bs;
                        yield return bs;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2SkipLocked _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Data`");
                builder.Append(" :");
                // The OptionMatcher writes its own sub-pattern, so whether it shows a value or an
                // absence is decided there, not here.
                DataPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public class Db2SkipRowsOptionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Applied to the Keyword property through the atom calls, MatchAtom and
            /// MultiMatchAtom.
            /// </summary>
            private IMatcher KeywordPropMatcher;

            public Db2SkipRowsOptionMatcher(IMatcher KeywordPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }

            /// <summary>
            /// Keyword is compared as an atom; the first failing result is returned unchanged, and
            /// any other node type gets MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2SkipRowsOption)
                {
                    var _compound = (Db2SkipRowsOption)compound;
                    var __matchresult = new MatchResult(true);
                    var ___matchresult = KeywordPropMatcher.MatchAtom(_compound.Keyword);
                    if (!___matchresult.Success) return ___matchresult;
                    __matchresult = __matchresult.Combine(___matchresult);
                    return __matchresult;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields one binding set for each way the Keyword matcher accepts the atom, each one
            /// extending currBs; a node of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is Db2SkipRowsOption)
                {
                    var _compound = (Db2SkipRowsOption)compound;
                    foreach (var _bs in KeywordPropMatcher.MultiMatchAtom(_compound.Keyword, bs, ctxt))
                    {
                        bs = _bs;
                        yield return bs;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2SkipRowsOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword`");
                builder.Append(" :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public class Db2SocketBufSizeOptionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Applied to the Literal property as a nested node, through MatchCompound and
            /// MultiMatchCompound.
            /// </summary>
            private IMatcher LiteralPropMatcher;

            public Db2SocketBufSizeOptionMatcher(IMatcher LiteralPropMatcher)
            {
                this.LiteralPropMatcher = LiteralPropMatcher;
            }

            /// <summary>
            /// Success depends only on the Literal subtree matching; a failure from the sub-matcher
            /// is passed up as it is.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2SocketBufSizeOption)
                {
                    var _compound = (Db2SocketBufSizeOption)compound;
                    var __matchresult = new MatchResult(true);
                    var ___matchresult = LiteralPropMatcher.MatchCompound(_compound.Literal);
                    if (!___matchresult.Success) return ___matchresult;
                    __matchresult = __matchresult.Combine(___matchresult);
                    return __matchresult;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Each binding set from the Literal matcher is yielded lazily in turn; a node of
            /// another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is Db2SocketBufSizeOption)
                {
                    var _compound = (Db2SocketBufSizeOption)compound;
                    foreach (var _bs in LiteralPropMatcher.MultiMatchCompound(_compound.Literal, bs, ctxt))
                    {
                        bs = _bs;
                        yield return bs;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2SocketBufSizeOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Literal`");
                builder.Append(" :");
                LiteralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Checks four properties in the fixed order Value, StringConst, SqlCode, IntegerConstant,
        /// and uses that order in Match, in MultiMatchCompound and in the generated pattern. Value
        /// and SqlCode are optional, StringConst is a nested node, and IntegerConstant is a
        /// sequence of SqlExpr.
        /// </summary>
        public class Db2SpecificContinueValueMatcher : BaseTypeMatcher
        {
            private OptionMatcher ValuePropMatcher;
            private IMatcher StringConstPropMatcher;
            private OptionMatcher SqlCodePropMatcher;
            /// <summary>
            /// This is a sequence matcher over the SqlExpr items of IntegerConstant. It is called
            /// through Match and MultiMatch, with an extra leading argument, rather than through
            /// MatchCompound.
            /// </summary>
            private ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> IntegerConstantPropMatcher;

            public Db2SpecificContinueValueMatcher(OptionMatcher ValuePropMatcher, IMatcher StringConstPropMatcher, OptionMatcher SqlCodePropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> IntegerConstantPropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
                this.StringConstPropMatcher = StringConstPropMatcher;
                this.SqlCodePropMatcher = SqlCodePropMatcher;
                this.IntegerConstantPropMatcher = IntegerConstantPropMatcher;
            }

            /// <summary>
            /// Properties are tested in order and the first failure is returned, so later ones are
            /// skipped. For example, if StringConst does not match, SqlCode and IntegerConstant are
            /// never examined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2SpecificContinueValue)
                {
                    var _compound = (Db2SpecificContinueValue)compound;
                    var __matchresult = new MatchResult(true);
                    IMatchResult ___matchresult;
                    // Value follows the optional-property rule. A match happens only when the node
                    // has a value and the pattern specifies one, or when neither does. A value on
                    // just one side fails.
                    if (_compound.Value.HasValue && ValuePropMatcher.Specified)
                    {
                        ___matchresult = ValuePropMatcher.Matcher.MatchAtom(_compound.Value.Value);
                    }
                    else if (!_compound.Value.HasValue && !ValuePropMatcher.Specified)
                    {
                        ___matchresult = new MatchResult(true);
                    }
                    else
                    {
                        ___matchresult = MatchResult.Fail;
                    }

                    if (!___matchresult.Success) return ___matchresult;
                    __matchresult = __matchresult.Combine(___matchresult);
                    // StringConst is required, so its sub-matcher always runs once Value has
                    // passed.
                    ___matchresult = StringConstPropMatcher.MatchCompound(_compound.StringConst);
                    if (!___matchresult.Success) return ___matchresult;
                    __matchresult = __matchresult.Combine(___matchresult);
                    // SqlCode follows the same presence rule as Value, and its result is combined
                    // only after StringConst has succeeded.
                    if (_compound.SqlCode.HasValue && SqlCodePropMatcher.Specified)
                    {
                        ___matchresult = SqlCodePropMatcher.Matcher.MatchAtom(_compound.SqlCode.Value);
                    }
                    else if (!_compound.SqlCode.HasValue && !SqlCodePropMatcher.Specified)
                    {
                        ___matchresult = new MatchResult(true);
                    }
                    else
                    {
                        ___matchresult = MatchResult.Fail;
                    }

                    if (!___matchresult.Success) return ___matchresult;
                    __matchresult = __matchresult.Combine(___matchresult);
                    // The sequence matcher is called with 0 as its first argument, before the
                    // IntegerConstant list.
                    ___matchresult = IntegerConstantPropMatcher.Match(0, _compound.IntegerConstant);
                    if (!___matchresult.Success) return ___matchresult;
                    __matchresult = __matchresult.Combine(___matchresult);
                    return __matchresult;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// The nested loops make a depth-first search. Each binding from one property seeds the
            /// match of the next, and only bindings that pass all four are yielded. If Value yields
            /// 2 bindings and StringConst yields 3 for each, up to 6 partial bindings reach the
            /// SqlCode step.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is Db2SpecificContinueValue)
                {
                    var _compound = (Db2SpecificContinueValue)compound;
                    IEnumerable<IMatchResult> ___matchresults;
                    if (_compound.Value.HasValue && ValuePropMatcher.Specified)
                    {
                        ___matchresults = ValuePropMatcher.Matcher.MultiMatchAtom(_compound.Value.Value, bs, ctxt);
                    }
                    else if (!_compound.Value.HasValue && !ValuePropMatcher.Specified)
                    {
                        ___matchresults = MatchResult.SingleElementSequence(bs);
                    }
                    else
                    {
                        // A Value presence mismatch yields nothing, and none of the later
                        // properties are tried.
                        yield break;
                    }

                    foreach (var _bs in ___matchresults)
                    {
                        bs = _bs;
                        // StringConst matching starts again from each Value binding, so bindings
                        // made for Value can limit what StringConst accepts.
                        foreach (var __bs in StringConstPropMatcher.MultiMatchCompound(_compound.StringConst, bs, ctxt))
                        {
                            bs = __bs;
                            IEnumerable<IMatchResult> ____matchresults;
                            if (_compound.SqlCode.HasValue && SqlCodePropMatcher.Specified)
                            {
                                ____matchresults = SqlCodePropMatcher.Matcher.MultiMatchAtom(_compound.SqlCode.Value, bs, ctxt);
                            }
                            else if (!_compound.SqlCode.HasValue && !SqlCodePropMatcher.Specified)
                            {
                                ____matchresults = MatchResult.SingleElementSequence(bs);
                            }
                            else
                            {
                                // This yield break ends the whole iterator, not just the current
                                // branch. The presence test reads only the node and the matcher,
                                // never bs, so it gives the same answer on every pass. On the
                                // first pass nothing has been yielded yet, so the outcome is
                                // simply no results.
                                yield break;
                            }

                            foreach (var ___bs in ____matchresults)
                            {
                                bs = ___bs;
                                // The IntegerConstant sequence is matched last, once for each
                                // surviving binding. Every binding it produces is a complete match
                                // and is yielded at once.
                                foreach (var ____bs in IntegerConstantPropMatcher.MultiMatch(0, _compound.IntegerConstant, bs, ctxt))
                                {
                                    bs = ____bs;
                                    yield return bs;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Each property's sub-pattern goes in its own parentheses, and they are joined with
            /// &amp; in the same order Match checks them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2SpecificContinueValue _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value`");
                builder.Append(" :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.StringConst`");
                builder.Append(" :");
                StringConstPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SqlCode`");
                builder.Append(" :");
                SqlCodePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IntegerConstant`");
                builder.Append(" :");
                IntegerConstantPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public class Db2StatMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Applied to the Stat property as a nested node.
            /// </summary>
            private IMatcher StatPropMatcher;
            /// <summary>
            /// OptionMatcher for the optional Semicolon property; its presence has to agree with
            /// the node's.
            /// </summary>
            private OptionMatcher SemicolonPropMatcher;

            public Db2StatMatcher(IMatcher StatPropMatcher, OptionMatcher SemicolonPropMatcher)
            {
                this.StatPropMatcher = StatPropMatcher;
                this.SemicolonPropMatcher = SemicolonPropMatcher;
            }

            /// <summary>
            /// The required Stat subtree is checked first. Semicolon is tested only if Stat
            /// matches, so a failing Stat result is returned without Semicolon being looked at.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2Stat)
                {
                    var _compound = (Db2Stat)compound;
                    var __matchresult = new MatchResult(true);
                    var ___matchresult = StatPropMatcher.MatchCompound(_compound.Stat);
                    if (!___matchresult.Success) return ___matchresult;
                    __matchresult = __matchresult.Combine(___matchresult);
                    IMatchResult ____matchresult;
                    // Presence rule: node and pattern must both have a Semicolon, in which case
                    // the inner matcher decides, or both lack one; a one-sided Semicolon fails.
                    if (_compound.Semicolon.HasValue && SemicolonPropMatcher.Specified)
                    {
                        ____matchresult = SemicolonPropMatcher.Matcher.MatchAtom(_compound.Semicolon.Value);
                    }
                    else if (!_compound.Semicolon.HasValue && !SemicolonPropMatcher.Specified)
                    {
                        ____matchresult = new MatchResult(true);
                    }
                    else
                    {
                        ____matchresult = MatchResult.Fail;
                    }

                    if (!____matchresult.Success) return ____matchresult;
                    __matchresult = __matchresult.Combine(____matchresult);
                    return __matchresult;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// The Semicolon check runs once for each Stat binding. If the Stat matcher yields
            /// nothing, Semicolon is never examined and the sequence is empty.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is Db2Stat)
                {
                    var _compound = (Db2Stat)compound;
                    foreach (var _bs in StatPropMatcher.MultiMatchCompound(_compound.Stat, bs, ctxt))
                    {
                        bs = _bs;
                        IEnumerable<IMatchResult> ___matchresults;
                        if (_compound.Semicolon.HasValue && SemicolonPropMatcher.Specified)
                        {
                            ___matchresults = SemicolonPropMatcher.Matcher.MultiMatchAtom(_compound.Semicolon.Value, bs, ctxt);
                        }
                        else if (!_compound.Semicolon.HasValue && !SemicolonPropMatcher.Specified)
                        {
                            ___matchresults = MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
                            // A Semicolon presence mismatch ends the whole enumeration. It can
                            // happen only after the first Stat binding arrives, before anything
                            // has been yielded, so the result is no matches.
                            yield break;
                        }

                        foreach (var __bs in ___matchresults)
                        {
                            bs = __bs;
                            yield return bs;
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2Stat _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Stat`");
                builder.Append(" :");
                StatPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Semicolon`");
                builder.Append(" :");
                SemicolonPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public class Db2StatementInformationMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Applied to the VariableName property as a nested node.
            /// </summary>
            private IMatcher VariableNamePropMatcher;
            /// <summary>
            /// Applied to the Keyword property as an atom.
            /// </summary>
            private IMatcher KeywordPropMatcher;

            public Db2StatementInformationMatcher(IMatcher VariableNamePropMatcher, IMatcher KeywordPropMatcher)
            {
                this.VariableNamePropMatcher = VariableNamePropMatcher;
                this.KeywordPropMatcher = KeywordPropMatcher;
            }

            /// <summary>
            /// VariableName is checked before Keyword, and the first failure is returned unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2StatementInformation)
                {
                    var _compound = (Db2StatementInformation)compound;
                    var __matchresult = new MatchResult(true);
                    var ___matchresult = VariableNamePropMatcher.MatchCompound(_compound.VariableName);
                    if (!___matchresult.Success) return ___matchresult;
                    __matchresult = __matchresult.Combine(___matchresult);
                    ___matchresult = KeywordPropMatcher.MatchAtom(_compound.Keyword);
                    if (!___matchresult.Success) return ___matchresult;
                    __matchresult = __matchresult.Combine(___matchresult);
                    return __matchresult;
                }

                return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is Db2StatementInformation)
                {
                    var _compound = (Db2StatementInformation)compound;
                    // Keyword matching runs once for each VariableName binding, so each yielded
                    // result is a binding set that both sub-matchers accepted in turn.
                    foreach (var _bs in VariableNamePropMatcher.MultiMatchCompound(_compound.VariableName, bs, ctxt))
                    {
                        bs = _bs;
                        foreach (var __bs in KeywordPropMatcher.MultiMatchAtom(_compound.Keyword, bs, ctxt))
                        {
                            bs = __bs;
                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// The two property sub-patterns are joined with &amp; in the order VariableName, then
            /// Keyword, the same order Match uses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2StatementInformation _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.VariableName`");
                builder.Append(" :");
                VariableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Keyword`");
                builder.Append(" :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public class Db2StrictNumericOptionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Applied to the Mode property as an atom.
            /// </summary>
            private IMatcher ModePropMatcher;

            public Db2StrictNumericOptionMatcher(IMatcher ModePropMatcher)
            {
                this.ModePropMatcher = ModePropMatcher;
            }

            /// <summary>
            /// Same single-atom shape as the Db2RequiredQuotesOption matcher: the type test first,
            /// then the Mode atom, with the first failure returned as it is.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2StrictNumericOption)
                {
                    var _compound = (Db2StrictNumericOption)compound;
                    var __matchresult = new MatchResult(true);
                    var ___matchresult = ModePropMatcher.MatchAtom(_compound.Mode);
                    if (!___matchresult.Success) return ___matchresult;
                    __matchresult = __matchresult.Combine(___matchresult);
                    return __matchresult;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields each binding set the Mode matcher produces from currBs; a node of another
            /// type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is Db2StrictNumericOption)
                {
                    var _compound = (Db2StrictNumericOption)compound;
                    foreach (var _bs in ModePropMatcher.MultiMatchAtom(_compound.Mode, bs, ctxt))
                    {
                        bs = _bs;
                        yield return bs;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2StrictNumericOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Mode`");
                builder.Append(" :");
                ModePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class Db2TableFunctionExprMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// A plain IMatcher, the type used above for properties that hold a single node or
            /// atom.
            /// </summary>
            private IMatcher FunctionNamePropMatcher;
            /// <summary>
            /// An ISeqMatcher over SqlExpr, the same type Db2SpecificContinueValueMatcher uses for
            /// its IntegerConstant list.
            /// </summary>
            private ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ExprPropMatcher;
        }
    }
}
