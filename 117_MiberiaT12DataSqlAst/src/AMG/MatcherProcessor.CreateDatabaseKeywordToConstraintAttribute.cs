/*
 * Provides structural matchers for several Td node types, each nested in MatcherProcessor and
 * derived from BaseTypeMatcher. Every matcher first tests the runtime type of the node. It then
 * checks the node's properties one at a time, in declaration order, with child matchers passed to
 * its constructor. Match gives a single verdict: it stops at the first property that fails and
 * otherwise folds each success into one result with Combine. MultiMatchCompound threads the
 * incoming result through nested loops so every combination of child results is yielded, while
 * GenerateMatchinePattern writes the same structure as text by appending the type name and letting
 * each child write its own part.
 */
#pragma warning disable warnings

namespace Miberia.T12Data.Sql.Ast.AMG
{
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;


using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
            public partial class TdCreateDatabaseKeywordMatcher : BaseTypeMatcher
            {
                /// <summary>
                /// Emits only the type test, so the text is exactly "(TdCreateDatabaseKeyword _)".
                /// No ": (...)" property block follows the underscore, unlike the patterns of the
                /// other matchers in this file.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("TdCreateDatabaseKeyword _");
                    builder.Append(")");
                }
            }
            /// <summary>
            /// Matches a TdDataBaseName node whose Name property satisfies the child matcher given
            /// at construction. The same shape is repeated for TdDropDatabase and TdHelpDatabase
            /// below, differing only in the node type tested and the type name written to the
            /// pattern.
            /// </summary>
            public class TdDataBaseNameMatcher : BaseTypeMatcher
            {
                /// <summary>
                /// Child matcher for the Name property, set once by the constructor and shared by
                /// Match, MultiMatchCompound and GenerateMatchinePattern.
                /// </summary>
                IMatcher NamePropMatcher;
                public TdDataBaseNameMatcher(IMatcher NamePropMatcher)
                {
                    this.NamePropMatcher = NamePropMatcher;
                }
                /// <summary>
                /// Returns MatchResult.Fail when the node is not a TdDataBaseName, including when
                /// compound is null, because the is test is false for null. Otherwise the result
                /// depends only on how the Name matcher judges Name.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult _match_result;
                    if (compound is TdDataBaseName)
                    {
                        IMatchResult _BaseIndividualMatchResult_;
                        TdDataBaseName _compound_cast = (TdDataBaseName)compound;
                        // A fresh successful result is the neutral starting value that each
                        // property result is combined into, so a node whose properties all pass
                        // ends up successful.
                        _match_result = new MatchResult(true);
                        _BaseIndividualMatchResult_ = NamePropMatcher.MatchCompound(_compound_cast.Name);
                        // On failure the child's own result is returned unchanged rather than
                        // MatchResult.Fail, so the caller sees exactly what the Name matcher
                        // reported.
                        if (!_BaseIndividualMatchResult_.Success)
                        {
                            return _BaseIndividualMatchResult_;
                        }
                        // Combine merges the Name success into the seed, and the merged value is
                        // what the caller receives.
                        _match_result = _match_result.Combine(_BaseIndividualMatchResult_);
                    }
                    else
                    {
                        _match_result = MatchResult.Fail;
                    }
                    return _match_result;
                }
                /// <summary>
                /// Iterator method, so nothing runs until the caller enumerates it. For a
                /// TdDataBaseName it hands currBs to the Name matcher and yields every result that
                /// matcher produces; two ways of matching Name give two yielded results. Any other
                /// node type, or null, yields an empty sequence.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult _currBT_ = currBs;
                    if (compound is TdDataBaseName)
                    {
                        TdDataBaseName _compound_cast = (TdDataBaseName)compound;
                        // Each child result is yielded as it is; currBs only serves as the
                        // starting state handed to the child and is not combined again here.
                        foreach (IMatchResult _tmp_ in NamePropMatcher.MultiMatchCompound(_compound_cast.Name, _currBT_, ctxt))
                        {
                            _currBT_ = _tmp_;
                            yield return _currBT_;
                        }
                    }
                }
                /// <summary>
                /// Builds the textual form of this matcher. If the Name child writes N, the output
                /// is "(TdDataBaseName _: ((@`_.Name` :N)))": an outer group, the type followed by
                /// an underscore, then one parenthesised clause per property.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("TdDataBaseName _");
                    builder.Append(": (");
                    builder.Append("(");
                    // The property path appears in backticks after @, then a colon, and the
                    // child's pattern text is written straight into the same builder right after
                    // it.
                    builder.Append("@`_.Name` :");
                    NamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
            /// <summary>
            /// Same structure as TdDataBaseNameMatcher, applied to TdDropDatabase nodes and their
            /// Name property.
            /// </summary>
            public class TdDropDatabaseMatcher : BaseTypeMatcher
            {
                IMatcher NamePropMatcher;
                public TdDropDatabaseMatcher(IMatcher NamePropMatcher)
                {
                    this.NamePropMatcher = NamePropMatcher;
                }
                /// <summary>
                /// Fails outright for anything that is not a TdDropDatabase, null included;
                /// otherwise the verdict comes only from NamePropMatcher on Name.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult _match_result;
                    if (compound is TdDropDatabase)
                    {
                        IMatchResult _BaseIndividualMatchResult_;
                        TdDropDatabase _compound_cast = (TdDropDatabase)compound;
                        _match_result = new MatchResult(true);
                        _BaseIndividualMatchResult_ = NamePropMatcher.MatchCompound(_compound_cast.Name);
                        if (!_BaseIndividualMatchResult_.Success)
                        {
                            return _BaseIndividualMatchResult_;
                        }
                        _match_result = _match_result.Combine(_BaseIndividualMatchResult_);
                    }
                    else
                    {
                        _match_result = MatchResult.Fail;
                    }
                    return _match_result;
                }
                /// <summary>
                /// Yields one result for each way the child matches Name, each built from currBs by
                /// the child; a different node type produces no results.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult _currBT_ = currBs;
                    if (compound is TdDropDatabase)
                    {
                        TdDropDatabase _compound_cast = (TdDropDatabase)compound;
                        foreach (IMatchResult _tmp_ in NamePropMatcher.MultiMatchCompound(_compound_cast.Name, _currBT_, ctxt))
                        {
                            _currBT_ = _tmp_;
                            yield return _currBT_;
                        }
                    }
                }
                /// <summary>
                /// Writes "(TdDropDatabase _: ((@`_.Name` :N)))", where N is the Name child's text.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("TdDropDatabase _");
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
            /// Matcher for TdHelpDatabase. Its logic is the same as the other Name-only matchers in
            /// this file apart from the type test and the type name written to the pattern.
            /// </summary>
            public class TdHelpDatabaseMatcher : BaseTypeMatcher
            {
                IMatcher NamePropMatcher;
                public TdHelpDatabaseMatcher(IMatcher NamePropMatcher)
                {
                    this.NamePropMatcher = NamePropMatcher;
                }
                /// <summary>
                /// Type test first, then Name; a failing Name result is returned unchanged, and a
                /// passing one is combined into a fresh success.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult _match_result;
                    if (compound is TdHelpDatabase)
                    {
                        IMatchResult _BaseIndividualMatchResult_;
                        TdHelpDatabase _compound_cast = (TdHelpDatabase)compound;
                        _match_result = new MatchResult(true);
                        _BaseIndividualMatchResult_ = NamePropMatcher.MatchCompound(_compound_cast.Name);
                        if (!_BaseIndividualMatchResult_.Success)
                        {
                            return _BaseIndividualMatchResult_;
                        }
                        _match_result = _match_result.Combine(_BaseIndividualMatchResult_);
                    }
                    else
                    {
                        _match_result = MatchResult.Fail;
                    }
                    return _match_result;
                }
                /// <summary>
                /// Yields each Name result seeded from currBs for a TdHelpDatabase node, and an
                /// empty sequence otherwise.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult _currBT_ = currBs;
                    if (compound is TdHelpDatabase)
                    {
                        TdHelpDatabase _compound_cast = (TdHelpDatabase)compound;
                        foreach (IMatchResult _tmp_ in NamePropMatcher.MultiMatchCompound(_compound_cast.Name, _currBT_, ctxt))
                        {
                            _currBT_ = _tmp_;
                            yield return _currBT_;
                        }
                    }
                }
                /// <summary>
                /// Writes "(TdHelpDatabase _: ((@`_.Name` :N)))".
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("TdHelpDatabase _");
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
            /// Matches a TdModifyDatabase node. Name is checked with a single-node matcher and
            /// ModifyOptions with a sequence matcher over TdOption items, and both must succeed.
            /// </summary>
            public class TdModifyDatabaseMatcher : BaseTypeMatcher
            {
                IMatcher NamePropMatcher;
                /// <summary>
                /// Sequence matcher for the ModifyOptions collection. Unlike the single-node
                /// matchers, it is called with a starting position as well as the list.
                /// </summary>
                ISeqMatcher<TdOption> ModifyOptionsPropMatcher;
                public TdModifyDatabaseMatcher(IMatcher NamePropMatcher, ISeqMatcher<TdOption> ModifyOptionsPropMatcher)
                {
                    this.NamePropMatcher = NamePropMatcher;
                    this.ModifyOptionsPropMatcher = ModifyOptionsPropMatcher;
                }
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult _match_result;
                    if (compound is TdModifyDatabase)
                    {
                        IMatchResult _BaseIndividualMatchResult_;
                        TdModifyDatabase _compound_cast = (TdModifyDatabase)compound;
                        _match_result = new MatchResult(true);
                        // Name is checked before ModifyOptions. If Name fails, the options are
                        // never examined and the Name failure is returned.
                        _BaseIndividualMatchResult_ = NamePropMatcher.MatchCompound(_compound_cast.Name);
                        if (!_BaseIndividualMatchResult_.Success)
                        {
                            return _BaseIndividualMatchResult_;
                        }
                        _match_result = _match_result.Combine(_BaseIndividualMatchResult_);
                        // Runs the sequence matcher over ModifyOptions from index 0. Its result is
                        // combined only if it succeeds, so a successful return carries both
                        // property results in declaration order.
                        _BaseIndividualMatchResult_ = ModifyOptionsPropMatcher.Match(0, _compound_cast.ModifyOptions);
                        if (!_BaseIndividualMatchResult_.Success)
                        {
                            return _BaseIndividualMatchResult_;
                        }
                        _match_result = _match_result.Combine(_BaseIndividualMatchResult_);
                    }
                    else
                    {
                        _match_result = MatchResult.Fail;
                    }
                    return _match_result;
                }
                /// <summary>
                /// The nested loops form a cross product: every Name result becomes the starting
                /// state for matching ModifyOptions, and every options result reached that way is
                /// yielded. With two Name results and three option results for each, six results
                /// come out, grouped by Name result.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult _currBT_ = currBs;
                    if (compound is TdModifyDatabase)
                    {
                        TdModifyDatabase _compound_cast = (TdModifyDatabase)compound;
                        foreach (IMatchResult _tmp_ in NamePropMatcher.MultiMatchCompound(_compound_cast.Name, _currBT_, ctxt))
                        {
                            // Assigning _tmp_ here is what threads the Name result into the
                            // options match; the options matcher receives the state as it stands
                            // after Name.
                            _currBT_ = _tmp_;
                            foreach (IMatchResult _tmp2_ in ModifyOptionsPropMatcher.MultiMatch(0, _compound_cast.ModifyOptions, _currBT_, ctxt))
                            {
                                _currBT_ = _tmp2_;
                                yield return _currBT_;
                            }
                        }
                    }
                }
                /// <summary>
                /// Two property clauses joined by &amp;. With children writing N and M, the output
                /// is "(TdModifyDatabase _: ((@`_.Name` :N)&amp;(@`_.ModifyOptions` :M)))".
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("TdModifyDatabase _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Name` :");
                    NamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    // The & is written only between clauses, never before the first or after the
                    // last.
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.ModifyOptions` :");
                    ModifyOptionsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
            /// <summary>
            /// Matches a TdOverrideOnError node by its optional Not value through an OptionMatcher.
            /// The OptionMatcher holds whether the pattern expects the value and, if so, the
            /// matcher to apply to it.
            /// </summary>
            public class TdOverrideOnErrorMatcher : BaseTypeMatcher
            {
                /// <summary>
                /// Specified says whether the pattern requires Not to have a value; Matcher is
                /// consulted only when both the node and the pattern have one.
                /// </summary>
                OptionMatcher NotPropMatcher;
                public TdOverrideOnErrorMatcher(OptionMatcher NotPropMatcher)
                {
                    this.NotPropMatcher = NotPropMatcher;
                }
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult _match_result;
                    if (compound is TdOverrideOnError)
                    {
                        IMatchResult _BaseIndividualMatchResult_;
                        TdOverrideOnError _compound_cast = (TdOverrideOnError)compound;
                        _match_result = new MatchResult(true);
                        // Four cases decide the outcome. Value present and pattern specified
                        // delegates to the atom matcher; value absent and pattern unspecified
                        // succeeds without further checks; present but unspecified, or absent but
                        // specified, fails. A node whose Not has no value therefore matches only a
                        // pattern whose Specified is false.
                        if (_compound_cast.Not.HasValue && NotPropMatcher.Specified)
                        {
                            // Not holds an atomic value, so MatchAtom is used instead of
                            // MatchCompound.
                            _BaseIndividualMatchResult_ = NotPropMatcher.Matcher.MatchAtom(_compound_cast.Not.Value);
                        }
                        else if (!_compound_cast.Not.HasValue && !NotPropMatcher.Specified)
                        {
                            _BaseIndividualMatchResult_ = new MatchResult(true);
                        }
                        else
                        {
                            _BaseIndividualMatchResult_ = MatchResult.Fail;
                        }
                        // Whichever of the three branches ran, a failure returns immediately and a
                        // success is combined into the seed.
                        if (!_BaseIndividualMatchResult_.Success)
                        {
                            return _BaseIndividualMatchResult_;
                        }
                        _match_result = _match_result.Combine(_BaseIndividualMatchResult_);
                    }
                    else
                    {
                        _match_result = MatchResult.Fail;
                    }
                    return _match_result;
                }
                /// <summary>
                /// Same four-case decision as Match, producing a sequence instead. It yields the
                /// atom matcher's results when both sides have a value, currBs once when both lack
                /// it, and nothing on a presence mismatch.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult _currBT_ = currBs;
                    if (compound is TdOverrideOnError)
                    {
                        TdOverrideOnError _compound_cast = (TdOverrideOnError)compound;
                        IEnumerable<IMatchResult> _tmpList2_;
                        if (_compound_cast.Not.HasValue && NotPropMatcher.Specified)
                        {
                            _tmpList2_ = NotPropMatcher.Matcher.MultiMatchAtom(_compound_cast.Not.Value, _currBT_, ctxt);
                        }
                        else if (!_compound_cast.Not.HasValue && !NotPropMatcher.Specified)
                        {
                            // SingleElementSequence wraps the incoming state, so the loop below
                            // treats the absent-and-unspecified case like any other source of
                            // results.
                            _tmpList2_ = MatchResult.SingleElementSequence(_currBT_);
                        }
                        else
                        {
                            // Ends the iterator without yielding. The caller sees an empty
                            // sequence, the multi-match counterpart of MatchResult.Fail.
                            yield break;
                        }
                        foreach (IMatchResult _tmp_ in _tmpList2_)
                        {
                            _currBT_ = _tmp_;
                            yield return _currBT_;
                        }
                    }
                }
                /// <summary>
                /// Writes "(TdOverrideOnError _: ((@`_.Not` :P)))", where P is whatever the
                /// OptionMatcher writes for its state.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("TdOverrideOnError _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Not` :");
                    NotPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
            /// <summary>
            /// Matches a TdSkew node: Expression through a compound matcher, then the optional
            /// Percent value through an OptionMatcher with the same presence rules as
            /// TdOverrideOnErrorMatcher.
            /// </summary>
            public class TdSkewMatcher : BaseTypeMatcher
            {
                IMatcher ExpressionPropMatcher;
                OptionMatcher PercentPropMatcher;
                public TdSkewMatcher(IMatcher ExpressionPropMatcher, OptionMatcher PercentPropMatcher)
                {
                    this.ExpressionPropMatcher = ExpressionPropMatcher;
                    this.PercentPropMatcher = PercentPropMatcher;
                }
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult _match_result;
                    if (compound is TdSkew)
                    {
                        IMatchResult _BaseIndividualMatchResult_;
                        TdSkew _compound_cast = (TdSkew)compound;
                        _match_result = new MatchResult(true);
                        // Expression is checked first, and a failure there returns before Percent
                        // is looked at.
                        _BaseIndividualMatchResult_ = ExpressionPropMatcher.MatchCompound(_compound_cast.Expression);
                        if (!_BaseIndividualMatchResult_.Success)
                        {
                            return _BaseIndividualMatchResult_;
                        }
                        _match_result = _match_result.Combine(_BaseIndividualMatchResult_);
                        // Percent is compared by presence first. Its value goes through MatchAtom
                        // only when both the node and the pattern have one.
                        if (_compound_cast.Percent.HasValue && PercentPropMatcher.Specified)
                        {
                            _BaseIndividualMatchResult_ = PercentPropMatcher.Matcher.MatchAtom(_compound_cast.Percent.Value);
                        }
                        else if (!_compound_cast.Percent.HasValue && !PercentPropMatcher.Specified)
                        {
                            _BaseIndividualMatchResult_ = new MatchResult(true);
                        }
                        else
                        {
                            _BaseIndividualMatchResult_ = MatchResult.Fail;
                        }
                        if (!_BaseIndividualMatchResult_.Success)
                        {
                            return _BaseIndividualMatchResult_;
                        }
                        _match_result = _match_result.Combine(_BaseIndividualMatchResult_);
                    }
                    else
                    {
                        _match_result = MatchResult.Fail;
                    }
                    return _match_result;
                }
                /// <summary>
                /// Each Expression result seeds the Percent step, and each Percent result is
                /// yielded. The presence check on Percent depends only on the node and the pattern,
                /// not on the Expression result, so a mismatch is hit on the first pass.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult _currBT_ = currBs;
                    if (compound is TdSkew)
                    {
                        TdSkew _compound_cast = (TdSkew)compound;
                        foreach (IMatchResult _tmp_ in ExpressionPropMatcher.MultiMatchCompound(_compound_cast.Expression, _currBT_, ctxt))
                        {
                            IEnumerable<IMatchResult> _tmpList2_;
                            _currBT_ = _tmp_;
                            if (_compound_cast.Percent.HasValue && PercentPropMatcher.Specified)
                            {
                                _tmpList2_ = PercentPropMatcher.Matcher.MultiMatchAtom(_compound_cast.Percent.Value, _currBT_, ctxt);
                            }
                            else if (!_compound_cast.Percent.HasValue && !PercentPropMatcher.Specified)
                            {
                                _tmpList2_ = MatchResult.SingleElementSequence(_currBT_);
                            }
                            else
                            {
                                // Leaving the loop here means nothing is yielded for this node,
                                // because the same mismatch would recur for every Expression
                                // result.
                                break;
                            }
                            foreach (IMatchResult _tmp2_ in _tmpList2_)
                            {
                                _currBT_ = _tmp2_;
                                yield return _currBT_;
                            }
                        }
                    }
                }
                /// <summary>
                /// Two clauses joined by &amp;, Expression then Percent: "(TdSkew _:
                /// ((@`_.Expression` :E)&amp;(@`_.Percent` :P)))".
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("TdSkew _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Expression` :");
                    ExpressionPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Percent` :");
                    PercentPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
            /// <summary>
            /// Matches a TdStorageOption node on three properties in order: Expression with a
            /// compound matcher, the optional atomic Bytes, and the optional Skew.
            /// </summary>
            public class TdStorageOptionMatcher : BaseTypeMatcher
            {
                IMatcher ExpressionPropMatcher;
                OptionMatcher BytesPropMatcher;
                /// <summary>
                /// Skew is held as an OptionMatcher like Bytes, but its inner Matcher is called
                /// with MatchCompound and MultiMatchCompound rather than the atom methods.
                /// </summary>
                OptionMatcher SkewPropMatcher;
                public TdStorageOptionMatcher(IMatcher ExpressionPropMatcher, OptionMatcher BytesPropMatcher, OptionMatcher SkewPropMatcher)
                {
                    this.ExpressionPropMatcher = ExpressionPropMatcher;
                    this.BytesPropMatcher = BytesPropMatcher;
                    this.SkewPropMatcher = SkewPropMatcher;
                }
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult _match_result;
                    if (compound is TdStorageOption)
                    {
                        IMatchResult _BaseIndividualMatchResult_;
                        TdStorageOption _compound_cast = (TdStorageOption)compound;
                        _match_result = new MatchResult(true);
                        _BaseIndividualMatchResult_ = ExpressionPropMatcher.MatchCompound(_compound_cast.Expression);
                        if (!_BaseIndividualMatchResult_.Success)
                        {
                            return _BaseIndividualMatchResult_;
                        }
                        _match_result = _match_result.Combine(_BaseIndividualMatchResult_);
                        // Bytes follows the same presence rules as the other optional properties:
                        // both present delegates, both absent succeeds, and any other combination
                        // fails.
                        if (_compound_cast.Bytes.HasValue && BytesPropMatcher.Specified)
                        {
                            _BaseIndividualMatchResult_ = BytesPropMatcher.Matcher.MatchAtom(_compound_cast.Bytes.Value);
                        }
                        else if (!_compound_cast.Bytes.HasValue && !BytesPropMatcher.Specified)
                        {
                            _BaseIndividualMatchResult_ = new MatchResult(true);
                        }
                        else
                        {
                            _BaseIndividualMatchResult_ = MatchResult.Fail;
                        }
                        if (!_BaseIndividualMatchResult_.Success)
                        {
                            return _BaseIndividualMatchResult_;
                        }
                        _match_result = _match_result.Combine(_BaseIndividualMatchResult_);
                        // Skew is reached only when Expression and Bytes both succeeded. Its Value
                        // is passed to MatchCompound, so the child treats it as a node.
                        if (_compound_cast.Skew.HasValue && SkewPropMatcher.Specified)
                        {
                            _BaseIndividualMatchResult_ = SkewPropMatcher.Matcher.MatchCompound(_compound_cast.Skew.Value);
                        }
                        else if (!_compound_cast.Skew.HasValue && !SkewPropMatcher.Specified)
                        {
                            _BaseIndividualMatchResult_ = new MatchResult(true);
                        }
                        else
                        {
                            _BaseIndividualMatchResult_ = MatchResult.Fail;
                        }
                        if (!_BaseIndividualMatchResult_.Success)
                        {
                            return _BaseIndividualMatchResult_;
                        }
                        // On success the result has absorbed three property results, Expression,
                        // Bytes and Skew, in that order.
                        _match_result = _match_result.Combine(_BaseIndividualMatchResult_);
                    }
                    else
                    {
                        _match_result = MatchResult.Fail;
                    }
                    return _match_result;
                }
                /// <summary>
                /// Three levels of nesting: each Expression result seeds the Bytes step, each Bytes
                /// result seeds the Skew step, and each Skew result is yielded. With one Expression
                /// result, two Bytes results and one Skew result per Bytes result, two results come
                /// out.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult _currBT_ = currBs;
                    if (compound is TdStorageOption)
                    {
                        TdStorageOption _compound_cast = (TdStorageOption)compound;
                        foreach (IMatchResult _tmp_ in ExpressionPropMatcher.MultiMatchCompound(_compound_cast.Expression, _currBT_, ctxt))
                        {
                            IEnumerable<IMatchResult> _tmpList2_;
                            _currBT_ = _tmp_;
                            if (_compound_cast.Bytes.HasValue && BytesPropMatcher.Specified)
                            {
                                _tmpList2_ = BytesPropMatcher.Matcher.MultiMatchAtom(_compound_cast.Bytes.Value, _currBT_, ctxt);
                            }
                            else if (!_compound_cast.Bytes.HasValue && !BytesPropMatcher.Specified)
                            {
                                _tmpList2_ = MatchResult.SingleElementSequence(_currBT_);
                            }
                            else
                            {
                                // A Bytes presence mismatch leaves the outer loop, so the sequence
                                // ends without yielding anything.
                                break;
                            }
                            foreach (IMatchResult _tmp2_ in _tmpList2_)
                            {
                                IEnumerable<IMatchResult> _tmpList5_;
                                _currBT_ = _tmp2_;
                                if (_compound_cast.Skew.HasValue && SkewPropMatcher.Specified)
                                {
                                    _tmpList5_ = SkewPropMatcher.Matcher.MultiMatchCompound(_compound_cast.Skew.Value, _currBT_, ctxt);
                                }
                                else if (!_compound_cast.Skew.HasValue && !SkewPropMatcher.Specified)
                                {
                                    _tmpList5_ = MatchResult.SingleElementSequence(_currBT_);
                                }
                                else
                                {
                                    // A Skew presence mismatch ends the whole iterator at once,
                                    // and no further Bytes or Expression results are tried.
                                    yield break;
                                }
                                foreach (IMatchResult _tmp3_ in _tmpList5_)
                                {
                                    _currBT_ = _tmp3_;
                                    yield return _currBT_;
                                }
                            }
                        }
                    }
                }
                /// <summary>
                /// Three clauses joined by &amp;: "(TdStorageOption _: ((@`_.Expression`
                /// :E)&amp;(@`_.Bytes` :B)&amp;(@`_.Skew` :S)))".
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("TdStorageOption _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Expression` :");
                    ExpressionPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Bytes` :");
                    BytesPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Skew` :");
                    SkewPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
            /// <summary>
            /// Matches any TdAutoColumnAttribute by type alone. The constructor takes no child
            /// matchers and the node's properties are not examined.
            /// </summary>
            public class TdAutoColumnAttributeMatcher : BaseTypeMatcher
            {
                public TdAutoColumnAttributeMatcher()
                {
                }
                /// <summary>
                /// Returns a plain successful result for a TdAutoColumnAttribute, and
                /// MatchResult.Fail for anything else, including null.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult _match_result;
                    if (compound is TdAutoColumnAttribute)
                    {
                        TdAutoColumnAttribute _compound_cast = (TdAutoColumnAttribute)compound;
                        _match_result = new MatchResult(true);
                    }
                    else
                    {
                        _match_result = MatchResult.Fail;
                    }
                    return _match_result;
                }
                /// <summary>
                /// Yields currBs exactly once for a matching node and nothing otherwise, so the
                /// caller's state passes through unchanged.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult _currBT_ = currBs;
                    if (compound is TdAutoColumnAttribute)
                    {
                        TdAutoColumnAttribute _compound_cast = (TdAutoColumnAttribute)compound;
                        yield return _currBT_;
                    }
                }
                /// <summary>
                /// Writes "(TdAutoColumnAttribute _)", the bare type test with no property block.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("TdAutoColumnAttribute _");
                    builder.Append(")");
                }
            }
            /// <summary>
            /// Matches a TdCaseSpecificAttribute by its CaseSpecificPhrase property, using one
            /// child matcher in the same single-property shape as the Name matchers above.
            /// </summary>
            public class TdCaseSpecificAttributeMatcher : BaseTypeMatcher
            {
                IMatcher CaseSpecificPhrasePropMatcher;
                public TdCaseSpecificAttributeMatcher(IMatcher CaseSpecificPhrasePropMatcher)
                {
                    this.CaseSpecificPhrasePropMatcher = CaseSpecificPhrasePropMatcher;
                }
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult _match_result;
                    if (compound is TdCaseSpecificAttribute)
                    {
                        IMatchResult _BaseIndividualMatchResult_;
                        TdCaseSpecificAttribute _compound_cast = (TdCaseSpecificAttribute)compound;
                        _match_result = new MatchResult(true);
                        // The child's failing result is returned as it is; a success is combined
                        // into the seed created just above.
                        _BaseIndividualMatchResult_ = CaseSpecificPhrasePropMatcher.MatchCompound(_compound_cast.CaseSpecificPhrase);
                        if (!_BaseIndividualMatchResult_.Success)
                        {
                            return _BaseIndividualMatchResult_;
                        }
                        _match_result = _match_result.Combine(_BaseIndividualMatchResult_);
                    }
                    else
                    {
                        _match_result = MatchResult.Fail;
                    }
                    return _match_result;
                }
                /// <summary>
                /// Yields every CaseSpecificPhrase result the child produces from currBs; a node of
                /// any other type yields nothing.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult _currBT_ = currBs;
                    if (compound is TdCaseSpecificAttribute)
                    {
                        TdCaseSpecificAttribute _compound_cast = (TdCaseSpecificAttribute)compound;
                        foreach (IMatchResult _tmp_ in CaseSpecificPhrasePropMatcher.MultiMatchCompound(_compound_cast.CaseSpecificPhrase, _currBT_, ctxt))
                        {
                            _currBT_ = _tmp_;
                            yield return _currBT_;
                        }
                    }
                }
                /// <summary>
                /// Writes "(TdCaseSpecificAttribute _: ((@`_.CaseSpecificPhrase` :C)))", where C is
                /// the child's text.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("TdCaseSpecificAttribute _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.CaseSpecificPhrase` :");
                    CaseSpecificPhrasePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
            /// <summary>
            /// Matches a TdCharacterSetDataTypeAttribute by its CharacterSetPhrase property. A null
            /// or differently typed node fails in Match and yields nothing in MultiMatchCompound.
            /// </summary>
            public class TdCharacterSetDataTypeAttributeMatcher : BaseTypeMatcher
            {
                IMatcher CharacterSetPhrasePropMatcher;
                public TdCharacterSetDataTypeAttributeMatcher(IMatcher CharacterSetPhrasePropMatcher)
                {
                    this.CharacterSetPhrasePropMatcher = CharacterSetPhrasePropMatcher;
                }
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult _match_result;
                    if (compound is TdCharacterSetDataTypeAttribute)
                    {
                        IMatchResult _BaseIndividualMatchResult_;
                        TdCharacterSetDataTypeAttribute _compound_cast = (TdCharacterSetDataTypeAttribute)compound;
                        _match_result = new MatchResult(true);
                        // The phrase is checked with MatchCompound; only a success reaches
                        // Combine.
                        _BaseIndividualMatchResult_ = CharacterSetPhrasePropMatcher.MatchCompound(_compound_cast.CharacterSetPhrase);
                        if (!_BaseIndividualMatchResult_.Success)
                        {
                            return _BaseIndividualMatchResult_;
                        }
                        _match_result = _match_result.Combine(_BaseIndividualMatchResult_);
                    }
                    else
                    {
                        _match_result = MatchResult.Fail;
                    }
                    return _match_result;
                }
                /// <summary>
                /// One level of iteration: each result of the CharacterSetPhrase child, seeded from
                /// currBs, is yielded in order.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult _currBT_ = currBs;
                    if (compound is TdCharacterSetDataTypeAttribute)
                    {
                        TdCharacterSetDataTypeAttribute _compound_cast = (TdCharacterSetDataTypeAttribute)compound;
                        foreach (IMatchResult _tmp_ in CharacterSetPhrasePropMatcher.MultiMatchCompound(_compound_cast.CharacterSetPhrase, _currBT_, ctxt))
                        {
                            _currBT_ = _tmp_;
                            yield return _currBT_;
                        }
                    }
                }
                /// <summary>
                /// Writes "(TdCharacterSetDataTypeAttribute _: ((@`_.CharacterSetPhrase` :C)))".
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("TdCharacterSetDataTypeAttribute _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.CharacterSetPhrase` :");
                    CharacterSetPhrasePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
            public partial class TdConstraintAttributeMatcher : BaseTypeMatcher
            {
                /// <summary>
                /// Sequence matcher applied to the ColumnNames list of SqlName items.
                /// </summary>
                ISeqMatcher<SqlName> ColumnNamesPropMatcher;
                public TdConstraintAttributeMatcher(ISeqMatcher<SqlName> ColumnNamesPropMatcher)
                {
                    this.ColumnNamesPropMatcher = ColumnNamesPropMatcher;
                }
                /// <summary>
                /// Succeeds only for a TdConstraintAttribute whose ColumnNames, matched from
                /// position 0, satisfy the sequence matcher. The sequence matcher's failure is
                /// returned as it is, and any other node type gives MatchResult.Fail.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult _match_result;
                    if (compound is TdConstraintAttribute)
                    {
                        IMatchResult _BaseIndividualMatchResult_;
                        TdConstraintAttribute _compound_cast = (TdConstraintAttribute)compound;
                        _match_result = new MatchResult(true);
                        _BaseIndividualMatchResult_ = ColumnNamesPropMatcher.Match(0, _compound_cast.ColumnNames);
                        if (!_BaseIndividualMatchResult_.Success)
                        {
                            return _BaseIndividualMatchResult_;
                        }
                        _match_result = _match_result.Combine(_BaseIndividualMatchResult_);
                    }
                    else
                    {
                        _match_result = MatchResult.Fail;
                    }
                    return _match_result;
                }
            }
}

}
#pragma warning restore warnings
