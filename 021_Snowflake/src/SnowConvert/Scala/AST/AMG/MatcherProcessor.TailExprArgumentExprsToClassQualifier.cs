/*
 * Structural matchers for several syntax-tree node kinds (tail expressions, interpolation pieces,
 * path segments and class qualifiers). Each matcher first checks a node's runtime type, then hands
 * each of the node's properties to a sub-matcher supplied to its constructor. A matcher offers up
 * to three entry points. Match gives one combined result, checking properties in declaration order
 * and stopping at the first failure. MultiMatchCompound lazily enumerates every way the properties
 * can match, threading the bindings found for one property into the search for the next.
 * GenerateMatchinePattern writes a textual pattern with the same structure. A node of the wrong
 * type makes Match return MatchResult.Fail and makes MultiMatchCompound yield nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
namespace Snowflake.SnowConvert.Scala.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class SclTailExprArgumentExprsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Yields one result per way ArgumentsPropMatcher can match the node's Arguments, each
            /// built on the bindings already in currBs. Because this is an iterator, no matching
            /// runs until the caller enumerates, and a node of any other type produces an empty
            /// sequence rather than a failure result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // matcherCombiner holds the bindings accumulated so far and starts as the caller's
                // currBs; every property search below is seeded from it.
                var matcherCombiner = currBs;
                if (compound is SclTailExprArgumentExprs _SclTailExprArgumentExprs)
                {
                    foreach (var res in ArgumentsPropMatcher.MultiMatchCompound(
                    _SclTailExprArgumentExprs.Arguments, matcherCombiner, ctxt))
                    {
                        // Each alternative already contains currBs, since currBs was passed in as
                        // the seed, so it can be yielded without a further Combine.
                        matcherCombiner = res;
                        yield return matcherCombiner;
                    }
                }
            }

            /// <summary>
            /// Writes (SclTailExprArgumentExprs _: ((@`_.Arguments` :P))), where P is whatever
            /// ArgumentsPropMatcher appends. Three parentheses are opened before P and three are
            /// closed after it, so the nested text stays balanced as long as P is.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclTailExprArgumentExprs _");
                builder.Append(": (");
                builder.Append("(");
                // Labels the nested pattern with the property path _.Arguments, where _ is the
                // name the header gives the matched node.
                builder.Append("@`_.Arguments` :");
                ArgumentsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an SclTailExprDotId by its NewLine sequence of SclPunctuator and its Id atom,
        /// always checking them in that order.
        /// </summary>
        public class SclTailExprDotIdMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher for the NewLine list; every call here starts it at index 0, so the
            /// whole list is considered.
            /// </summary>
            private ISeqMatcher<SclPunctuator> NewLinePropMatcher;
            /// <summary>
            /// Id is an atom, so this matcher is used through MatchAtom and MultiMatchAtom, never
            /// through the compound entry points.
            /// </summary>
            private IMatcher IdPropMatcher;
            public SclTailExprDotIdMatcher(ISeqMatcher<SclPunctuator> NewLinePropMatcher, IMatcher IdPropMatcher)
            {
                this.NewLinePropMatcher = NewLinePropMatcher;
                this.IdPropMatcher = IdPropMatcher;
            }
            /// <summary>
            /// NewLine is checked before Id. The first failing property's own result is returned
            /// unchanged, so Id is never examined when NewLine fails. In that case the caller
            /// receives the sub-matcher's failure object rather than MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclTailExprDotId _SclTailExprDotId)
                {
                    // An empty success is the starting value that Combine accumulates into. With
                    // both properties succeeding, the result is this success combined with
                    // NewLine's result and then with Id's.
                    var res = new MatchResult(true);
                    // Index 0 asks the sequence matcher to match NewLine from its first element.
                    var resProp = NewLinePropMatcher.Match(0, _SclTailExprDotId.NewLine);
                    if (!resProp.Success)
                    {
                        return resProp;
                    }
                    res = res.Combine(resProp);
                    resProp = IdPropMatcher.MatchAtom(_SclTailExprDotId.Id);
                    if (!resProp.Success)
                    {
                        return resProp;
                    }
                    return res.Combine(resProp);
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// The nested loops enumerate a cross product: for each way NewLine matches, every way
            /// Id matches on top of those bindings. If NewLine has 2 alternatives and Id has 3 for
            /// each of them, 6 results are yielded, each carrying both properties' bindings.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var matcherCombiner = currBs;
                if (compound is SclTailExprDotId _SclTailExprDotId)
                {
                    foreach (var resNewLine in NewLinePropMatcher.MultiMatch(0, _SclTailExprDotId.NewLine, matcherCombiner, ctxt))
                    {
                        // Seeding the Id search with this NewLine alternative means Id's matches
                        // extend these bindings, not currBs alone.
                        matcherCombiner = resNewLine;
                        foreach (var resId in IdPropMatcher.MultiMatchAtom(_SclTailExprDotId.Id, matcherCombiner, ctxt))
                        {
                            // Reassigning matcherCombiner does not disturb the Id enumeration in
                            // progress, because its arguments were fixed when MultiMatchAtom was
                            // called. The next outer iteration resets matcherCombiner from
                            // resNewLine anyway.
                            matcherCombiner = resId;
                            yield return matcherCombiner;
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclTailExprDotId _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NewLine` :");
                NewLinePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The & joins the two property patterns, mirroring Match, which needs both
                // properties to succeed.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Id` :");
                IdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an SclTailExprTypeArgs by its single TypeArgs property. TypeArgs is itself a
        /// compound node, so it goes through the compound entry points.
        /// </summary>
        public class SclTailExprTypeArgsMatcher : BaseTypeMatcher
        {
            private IMatcher TypeArgsPropMatcher;
            public SclTailExprTypeArgsMatcher(IMatcher TypeArgsPropMatcher)
            {
                this.TypeArgsPropMatcher = TypeArgsPropMatcher;
            }
            /// <summary>
            /// Succeeds only for an SclTailExprTypeArgs whose TypeArgs is accepted by
            /// TypeArgsPropMatcher. If TypeArgs fails, that failing result is handed back as is.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclTailExprTypeArgs _SclTailExprTypeArgs)
                {
                    var res = new MatchResult(true);
                    var resProp = TypeArgsPropMatcher.MatchCompound(_SclTailExprTypeArgs.TypeArgs);
                    if (!resProp.Success)
                    {
                        return resProp;
                    }
                    return res.Combine(resProp);
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Yields one result per alternative that TypeArgsPropMatcher finds for TypeArgs, each
            /// extending currBs, and yields none for any other node type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var matcherCombiner = currBs;
                if (compound is SclTailExprTypeArgs _SclTailExprTypeArgs)
                {
                    foreach (var res in TypeArgsPropMatcher.MultiMatchCompound(
                    _SclTailExprTypeArgs.TypeArgs, matcherCombiner, ctxt))
                    {
                        matcherCombiner = res;
                        yield return matcherCombiner;
                    }
                }
            }

            /// <summary>
            /// Writes (SclTailExprTypeArgs _: ((@`_.TypeArgs` :T))), with T supplied by the
            /// TypeArgs sub-matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclTailExprTypeArgs _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TypeArgs` :");
                TypeArgsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// SclTailExprUnderscore has no properties to check, so the type test alone decides the
        /// match and the constructor takes nothing.
        /// </summary>
        public class SclTailExprUnderscoreMatcher : BaseTypeMatcher
        {
            public SclTailExprUnderscoreMatcher()
            {
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclTailExprUnderscore _SclTailExprUnderscore)
                {
                    // A bare success with nothing combined into it, since there are no property
                    // bindings to add.
                    var res = new MatchResult(true);
                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// For a matching node, yields currBs unchanged exactly once, so the caller's bindings
            /// pass through without additions.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var matcherCombiner = currBs;
                if (compound is SclTailExprUnderscore _SclTailExprUnderscore)
                {
                    yield return matcherCombiner;
                }
            }

            /// <summary>
            /// With no properties, the pattern is only the typed header (SclTailExprUnderscore _),
            /// without the ': (...)' part the other matchers add.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclTailExprUnderscore _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an SclInterpolatedBlock by its Block property, which is a compound and is
        /// matched recursively by BlockPropMatcher.
        /// </summary>
        public class SclInterpolatedBlockMatcher : BaseTypeMatcher
        {
            private IMatcher BlockPropMatcher;
            public SclInterpolatedBlockMatcher(IMatcher BlockPropMatcher)
            {
                this.BlockPropMatcher = BlockPropMatcher;
            }
            /// <summary>
            /// Type test first, then Block through MatchCompound. A Block failure is returned
            /// directly, so the outcome is exactly Block's outcome for a node of the right type.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclInterpolatedBlock _SclInterpolatedBlock)
                {
                    var res = new MatchResult(true);
                    var resProp = BlockPropMatcher.MatchCompound(_SclInterpolatedBlock.Block);
                    if (!resProp.Success)
                    {
                        return resProp;
                    }
                    return res.Combine(resProp);
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Each alternative BlockPropMatcher finds for Block is yielded in turn, already merged
            /// with currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var matcherCombiner = currBs;
                if (compound is SclInterpolatedBlock _SclInterpolatedBlock)
                {
                    foreach (var res in BlockPropMatcher.MultiMatchCompound(
                    _SclInterpolatedBlock.Block, matcherCombiner, ctxt))
                    {
                        matcherCombiner = res;
                        yield return matcherCombiner;
                    }
                }
            }

            /// <summary>
            /// Writes (SclInterpolatedBlock _: ((@`_.Block` :B))), where B is the Block
            /// sub-matcher's pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclInterpolatedBlock _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Block` :");
                BlockPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an SclInterpolatedId by two atoms, IPStringText first and Id second; both use
        /// the atom entry points.
        /// </summary>
        public class SclInterpolatedIdMatcher : BaseTypeMatcher
        {
            private IMatcher IPStringTextPropMatcher;
            private IMatcher IdPropMatcher;
            public SclInterpolatedIdMatcher(IMatcher IPStringTextPropMatcher, IMatcher IdPropMatcher)
            {
                this.IPStringTextPropMatcher = IPStringTextPropMatcher;
                this.IdPropMatcher = IdPropMatcher;
            }
            /// <summary>
            /// Stops at IPStringText if it fails and returns that result. Otherwise Id's result
            /// decides, and the two are combined on success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclInterpolatedId _SclInterpolatedId)
                {
                    var res = new MatchResult(true);
                    var resProp = IPStringTextPropMatcher.MatchAtom(_SclInterpolatedId.IPStringText);
                    if (!resProp.Success)
                    {
                        return resProp;
                    }
                    res = res.Combine(resProp);
                    resProp = IdPropMatcher.MatchAtom(_SclInterpolatedId.Id);
                    if (!resProp.Success)
                    {
                        return resProp;
                    }
                    return res.Combine(resProp);
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Cross product of IPStringText alternatives and the Id alternatives found on top of
            /// each one. With one IPStringText match and two Id matches, two results are yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var matcherCombiner = currBs;
                if (compound is SclInterpolatedId _SclInterpolatedId)
                {
                    foreach (var resIPStringText in IPStringTextPropMatcher.MultiMatchAtom(_SclInterpolatedId.IPStringText, matcherCombiner, ctxt))
                    {
                        matcherCombiner = resIPStringText;
                        foreach (var resId in IdPropMatcher.MultiMatchAtom(_SclInterpolatedId.Id, matcherCombiner, ctxt))
                        {
                            matcherCombiner = resId;
                            yield return matcherCombiner;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes (SclInterpolatedId _: ((@`_.IPStringText` :S)&amp;(@`_.Id` :I))), keeping the
            /// same property order as Match.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclInterpolatedId _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.IPStringText` :");
                IPStringTextPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Id` :");
                IdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an SclInterpolatedString by its LiteralValue atom alone.
        /// </summary>
        public class SclInterpolatedStringMatcher : BaseTypeMatcher
        {
            private IMatcher LiteralValuePropMatcher;
            public SclInterpolatedStringMatcher(IMatcher LiteralValuePropMatcher)
            {
                this.LiteralValuePropMatcher = LiteralValuePropMatcher;
            }
            /// <summary>
            /// For a node of the right type, the result is LiteralValue's result, combined into a
            /// fresh success when it passes.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclInterpolatedString _SclInterpolatedString)
                {
                    var res = new MatchResult(true);
                    var resProp = LiteralValuePropMatcher.MatchAtom(_SclInterpolatedString.LiteralValue);
                    if (!resProp.Success)
                    {
                        return resProp;
                    }
                    return res.Combine(resProp);
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// One yielded result per LiteralValue alternative, each extending currBs; other node
            /// types yield nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var matcherCombiner = currBs;
                if (compound is SclInterpolatedString _SclInterpolatedString)
                {
                    foreach (var res in LiteralValuePropMatcher.MultiMatchAtom(_SclInterpolatedString.LiteralValue, matcherCombiner, ctxt))
                    {
                        matcherCombiner = res;
                        yield return matcherCombiner;
                    }
                }
            }

            /// <summary>
            /// Writes (SclInterpolatedString _: ((@`_.LiteralValue` :L))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclInterpolatedString _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LiteralValue` :");
                LiteralValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an SclInterpolation by its IPString atom and then its InterpolationItems
        /// sequence of SclInterpolationItem.
        /// </summary>
        public class SclInterpolationMatcher : BaseTypeMatcher
        {
            private IMatcher IPStringPropMatcher;
            /// <summary>
            /// Sequence matcher for InterpolationItems, always applied from index 0.
            /// </summary>
            private ISeqMatcher<SclInterpolationItem> InterpolationItemsPropMatcher;
            public SclInterpolationMatcher(IMatcher IPStringPropMatcher, ISeqMatcher<SclInterpolationItem> InterpolationItemsPropMatcher)
            {
                this.IPStringPropMatcher = IPStringPropMatcher;
                this.InterpolationItemsPropMatcher = InterpolationItemsPropMatcher;
            }
            /// <summary>
            /// IPString is checked first as an atom, then the items list as a sequence. Either
            /// failure is returned as soon as it occurs, so the items are never inspected when
            /// IPString does not match.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclInterpolation _SclInterpolation)
                {
                    var res = new MatchResult(true);
                    var resProp = IPStringPropMatcher.MatchAtom(_SclInterpolation.IPString);
                    if (!resProp.Success)
                    {
                        return resProp;
                    }
                    res = res.Combine(resProp);
                    // The items list is matched from its first element; control only gets here
                    // after IPString has succeeded.
                    resProp = InterpolationItemsPropMatcher.Match(0, _SclInterpolation.InterpolationItems);
                    if (!resProp.Success)
                    {
                        return resProp;
                    }
                    return res.Combine(resProp);
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// For each IPString alternative, every way the item sequence matches on top of it is
            /// yielded. Results therefore come grouped by IPString alternative, in the order the
            /// sub-matchers produce them.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var matcherCombiner = currBs;
                if (compound is SclInterpolation _SclInterpolation)
                {
                    foreach (var resIPString in IPStringPropMatcher.MultiMatchAtom(_SclInterpolation.IPString, matcherCombiner, ctxt))
                    {
                        matcherCombiner = resIPString;
                        // Seeded with the IPString bindings, so the item sequence's matches can
                        // build on what IPString bound.
                        foreach (var resInterpolationItems in InterpolationItemsPropMatcher.MultiMatch(0, _SclInterpolation.InterpolationItems, matcherCombiner, ctxt))
                        {
                            matcherCombiner = resInterpolationItems;
                            yield return matcherCombiner;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes (SclInterpolation _: ((@`_.IPString` :S)&amp;(@`_.InterpolationItems` :Q))),
            /// where Q is the sequence matcher's pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclInterpolation _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.IPString` :");
                IPStringPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.InterpolationItems` :");
                InterpolationItemsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an SclPath1Id by its Id atom alone.
        /// </summary>
        public class SclPath1IdMatcher : BaseTypeMatcher
        {
            private IMatcher IdPropMatcher;
            public SclPath1IdMatcher(IMatcher IdPropMatcher)
            {
                this.IdPropMatcher = IdPropMatcher;
            }
            /// <summary>
            /// Success for an SclPath1Id only when IdPropMatcher accepts its Id; the failing Id
            /// result is passed back otherwise.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclPath1Id _SclPath1Id)
                {
                    var res = new MatchResult(true);
                    var resProp = IdPropMatcher.MatchAtom(_SclPath1Id.Id);
                    if (!resProp.Success)
                    {
                        return resProp;
                    }
                    return res.Combine(resProp);
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Yields each Id alternative merged with currBs, and nothing for other node types.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var matcherCombiner = currBs;
                if (compound is SclPath1Id _SclPath1Id)
                {
                    foreach (var res in IdPropMatcher.MultiMatchAtom(_SclPath1Id.Id, matcherCombiner, ctxt))
                    {
                        matcherCombiner = res;
                        yield return matcherCombiner;
                    }
                }
            }

            /// <summary>
            /// Writes (SclPath1Id _: ((@`_.Id` :I))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclPath1Id _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Id` :");
                IdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an SclPath1SuperId whose ClassQualifier is optional, then its Id atom.
        /// OptionMatcher.Specified says whether a pattern for the qualifier was given at all.
        /// </summary>
        public class SclPath1SuperIdMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Wraps the qualifier's matcher. When Specified is set, Matcher is used on the node's
            /// qualifier value.
            /// </summary>
            private OptionMatcher ClassQualifierPropMatcher;
            private IMatcher IdPropMatcher;
            public SclPath1SuperIdMatcher(OptionMatcher ClassQualifierPropMatcher, IMatcher IdPropMatcher)
            {
                this.ClassQualifierPropMatcher = ClassQualifierPropMatcher;
                this.IdPropMatcher = IdPropMatcher;
            }
            /// <summary>
            /// The qualifier step has three outcomes: both sides present, both absent, or present
            /// on one side only. Only the last fails outright. A passing qualifier step is then
            /// followed by the Id check, as in the other matchers.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclPath1SuperId _SclPath1SuperId)
                {
                    var res = new MatchResult(true);
                    IMatchResult resProp;
                    // Both the node's qualifier and the qualifier pattern are present, so the
                    // decision is delegated to the wrapped matcher.
                    if (_SclPath1SuperId.ClassQualifier.HasValue && ClassQualifierPropMatcher.Specified)
                    {
                        // Value is cast to ICompound because MatchCompound takes a compound.
                        resProp = ClassQualifierPropMatcher.Matcher.MatchCompound(
                        (ICompound)_SclPath1SuperId.ClassQualifier.Value);
                    }
                    else if (!_SclPath1SuperId.ClassQualifier.HasValue && !ClassQualifierPropMatcher.Specified)
                    {
                        // No qualifier on the node and none asked for counts as a match that binds
                        // nothing.
                        resProp = new MatchResult(true);
                    }
                    else
                    {
                        // A qualifier on only one side fails. A node written with a qualifier
                        // checked against a matcher given none fails, and so does the reverse.
                        resProp = MatchResult.Fail;
                    }
                    if (!resProp.Success)
                    {
                        return resProp;
                    }
                    res = res.Combine(resProp);
                    resProp = IdPropMatcher.MatchAtom(_SclPath1SuperId.Id);
                    if (!resProp.Success)
                    {
                        return resProp;
                    }
                    return res.Combine(resProp);
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Follows the same three-way rule as Match, but yields alternatives lazily. The
            /// qualifier step produces a sequence that the Id loop then extends.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var matcherCombiner = currBs;
                if (compound is SclPath1SuperId _SclPath1SuperId)
                {
                    // Holds the qualifier step's alternatives; the Id loop below runs once per
                    // element.
                    IEnumerable<IMatchResult> matcherCombinerTmp;
                    if (_SclPath1SuperId.ClassQualifier.HasValue && ClassQualifierPropMatcher.Specified)
                    {
                        // Both present: the qualifier's own alternatives, seeded with currBs,
                        // drive the outer loop.
                        matcherCombinerTmp = 
                        ClassQualifierPropMatcher.Matcher.MultiMatchCompound(
                        _SclPath1SuperId.ClassQualifier.Value, matcherCombiner, ctxt);
                    }
                    else if (_SclPath1SuperId.ClassQualifier.HasValue || ClassQualifierPropMatcher.Specified)
                    {
                        // Reached only when exactly one of the two qualifiers is present, since
                        // the both-present case was taken above. The iterator ends with no
                        // results, which matches Match's failure.
                        yield break;
                    }
                    else
                    {
                        // Both absent: a one-element sequence carrying currBs unchanged lets the
                        // Id loop below run exactly once.
                        matcherCombinerTmp = MatchResult.SingleElementSequence(matcherCombiner);
                    }
                    // Each qualifier alternative becomes the seed for the Id search, so yielded
                    // results carry bindings from both steps.
                    foreach (var resClassQualifier in matcherCombinerTmp)
                    {
                        matcherCombiner = resClassQualifier;
                        foreach (var resId in IdPropMatcher.MultiMatchAtom(_SclPath1SuperId.Id, matcherCombiner, ctxt))
                        {
                            matcherCombiner = resId;
                            yield return matcherCombiner;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes (SclPath1SuperId _: ((@`_.ClassQualifier` :C)&amp;(@`_.Id` :I))), where C is
            /// written by the OptionMatcher itself.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclPath1SuperId _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ClassQualifier` :");
                ClassQualifierPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Id` :");
                IdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// SclPath1This has no properties, so a type test is all that is needed.
        /// </summary>
        public class SclPath1ThisMatcher : BaseTypeMatcher
        {
            public SclPath1ThisMatcher()
            {
            }
            /// <summary>
            /// Any SclPath1This matches with an empty success; every other node fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclPath1This _SclPath1This)
                {
                    var res = new MatchResult(true);
                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Yields currBs once, unchanged, for an SclPath1This, and nothing otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var matcherCombiner = currBs;
                if (compound is SclPath1This _SclPath1This)
                {
                    yield return matcherCombiner;
                }
            }

            /// <summary>
            /// Writes only the header (SclPath1This _), since there are no properties to constrain.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclPath1This _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an SclPath by its Paths sequence of SclPath1 segments, handing the whole list to
        /// a sequence matcher.
        /// </summary>
        public class SclPathMatcher : BaseTypeMatcher
        {
            private ISeqMatcher<SclPath1> PathsPropMatcher;
            public SclPathMatcher(ISeqMatcher<SclPath1> PathsPropMatcher)
            {
                this.PathsPropMatcher = PathsPropMatcher;
            }
            /// <summary>
            /// The Paths list is matched from index 0. The sequence matcher's result is returned
            /// unchanged when it fails, or combined into a fresh success when it passes.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclPath _SclPath)
                {
                    var res = new MatchResult(true);
                    var resProp = PathsPropMatcher.Match(0, _SclPath.Paths);
                    if (!resProp.Success)
                    {
                        return resProp;
                    }
                    return res.Combine(resProp);
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Yields every way PathsPropMatcher can match the segment list from its start, each
            /// extending currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var matcherCombiner = currBs;
                if (compound is SclPath _SclPath)
                {
                    foreach (var res in PathsPropMatcher.MultiMatch(0, _SclPath.Paths, matcherCombiner, ctxt))
                    {
                        matcherCombiner = res;
                        yield return matcherCombiner;
                    }
                }
            }

            /// <summary>
            /// Writes (SclPath _: ((@`_.Paths` :Q))), with Q the sequence matcher's pattern for the
            /// segments.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclPath _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Paths` :");
                PathsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class SclClassQualifierMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the qualifier's Id atom.
            /// </summary>
            private IMatcher IdPropMatcher;
            public SclClassQualifierMatcher(IMatcher IdPropMatcher)
            {
                this.IdPropMatcher = IdPropMatcher;
            }
            /// <summary>
            /// Succeeds when the node is an SclClassQualifier whose Id atom IdPropMatcher accepts.
            /// The Id failure is returned as is otherwise.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclClassQualifier _SclClassQualifier)
                {
                    var res = new MatchResult(true);
                    var resProp = IdPropMatcher.MatchAtom(_SclClassQualifier.Id);
                    if (!resProp.Success)
                    {
                        return resProp;
                    }
                    return res.Combine(resProp);
                }
                else
                {
                    // Any other node type fails outright, before any property is checked.
                    return MatchResult.Fail;
                }
            }
        }
    }
} // Snowflake.SnowConvert.Scala.AST.AMG
