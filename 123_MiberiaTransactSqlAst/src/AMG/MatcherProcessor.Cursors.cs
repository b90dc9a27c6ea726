// -------------------------------------------------- //
// _____ _ _ _
//|_   _(_) |_ ___
//  | | | | __/ _ \
//  | | | | || __/
//  |_| |_|\__\___|
//
//  Machine generated! Do not change this file.
// -------------------------------------------------- //
namespace Miberia.Transact.Sql.Ast.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using System.Text;
    using System.Collections.Generic;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        public partial class TSqlCursorForwardScrollMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Enumerates every way a TSqlCursorForwardScroll node can satisfy this matcher,
            /// starting from the bindings in currBs. Forward_Only is tried first and each of its
            /// results seeds the Scroll match, so results come out lazily and depth-first. A node
            /// of any other type, or null, yields an empty sequence because the is test fails.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is TSqlCursorForwardScroll)
                {
                    var c = (TSqlCursorForwardScroll)compound;
                    IEnumerable<IMatchResult> _1227;
                    // An optional property matches only when the node and the sub-matcher agree on
                    // presence. If both are present the call goes to the sub-matcher, if both are
                    // absent bs passes on unchanged, and if only one is present the sequence ends
                    // with no results. For example, a node with Forward_Only set against a matcher
                    // whose Forward_OnlyPropMatcher is not Specified yields nothing.
                    if(c.Forward_Only.HasValue && Forward_OnlyPropMatcher.Specified){
                        // MultiMatchAtom is used because Forward_Only holds a plain value rather
                        // than a child node. It may return zero, one or several extended results,
                        // and each of them is tried in turn below.
                        _1227 = Forward_OnlyPropMatcher.Matcher.MultiMatchAtom(c.Forward_Only.Value, bs, ctxt);
                    }
                    else if(!c.Forward_Only.HasValue && !Forward_OnlyPropMatcher.Specified){
                        _1227 = bs.SingleElementSequence();
                    }
                    else
                    yield break;
                    // Each bs1 is a full set of bindings after Forward_Only, and Scroll is matched
                    // against it. If Forward_Only gives 2 results and Scroll accepts each of them
                    // once, 2 results are yielded in that order.
                    foreach (var bs1 in _1227)
                    {
                        IEnumerable<IMatchResult> _1250;
                        bs = bs1;
                        // The presence test depends only on c and the matcher, so it has the same
                        // outcome for every bs1. On a mismatch, break leaves the outer loop, and
                        // because nothing follows it the sequence ends empty, just as the yield
                        // break above does.
                        if(c.Scroll.HasValue && ScrollPropMatcher.Specified){
                            _1250 = ScrollPropMatcher.Matcher.MultiMatchAtom(c.Scroll.Value, bs, ctxt);
                        }
                        else if(!c.Scroll.HasValue && !ScrollPropMatcher.Specified){
                            _1250 = bs.SingleElementSequence();
                        }
                        else
                        break;
                        foreach (var bs2 in _1250)
                        {
                            // bs is overwritten at each nesting level. This causes no harm because
                            // each level reads bs only right after assigning it and before its own
                            // nested call.
                            bs = bs2;
                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the textual pattern, with each property's sub-pattern written in place by its
            /// own matcher. With sub-patterns A and B the output is (TSqlCursorForwardScroll _:
            /// ((@`_.Forward_Only` :A)&amp;(@`_.Scroll` :B))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlCursorForwardScroll _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Forward_Only` :");
                Forward_OnlyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Scroll` :");
                ScrollPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }

        /// <summary>
        /// Matches a node by its runtime type alone. TSqlCursorGlobal has no property that this
        /// matcher checks, so the matcher holds no sub-matchers and its constructor takes no
        /// arguments.
        /// </summary>
        public class TSqlCursorGlobalMatcher : BaseTypeMatcher
        {

            #pragma warning disable CS0169

            #pragma warning restore CS0169

            public TSqlCursorGlobalMatcher()
            {
            }

            /// <summary>
            /// Returns a new successful MatchResult with no bindings added when the node is a
            /// TSqlCursorGlobal, including a subclass, since the test uses is. Any other node, or
            /// null, gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult _1217;
                if (compound is TSqlCursorGlobal)
                {
                    var c = (TSqlCursorGlobal)compound;
                    _1217 = new MatchResult(true);
                }
                else
                {
                    _1217 = MatchResult.Fail;
                }
                return _1217;
            }

            /// <summary>
            /// Yields currBs unchanged exactly once when the type matches and yields nothing
            /// otherwise, so a caller chaining several matchers sees the bindings pass straight
            /// through.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is TSqlCursorGlobal)
                {
                    var c = (TSqlCursorGlobal)compound;
                    yield return bs;
                }
                else
                {
                    yield break;
                }
            }

            /// <summary>
            /// The output is always (TSqlCursorGlobal _), with no property clause after the type
            /// name.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlCursorGlobal _");
                builder.Append(")");
            }

        }

        /// <summary>
        /// Follows the same type-only shape as TSqlCursorGlobalMatcher, but tests for
        /// TSqlCursorLocal.
        /// </summary>
        public class TSqlCursorLocalMatcher : BaseTypeMatcher
        {

            #pragma warning disable CS0169

            #pragma warning restore CS0169

            public TSqlCursorLocalMatcher()
            {
            }

            /// <summary>
            /// Succeeds with no bindings only for a TSqlCursorLocal node and returns
            /// MatchResult.Fail for anything else, including null.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult _1232;
                if (compound is TSqlCursorLocal)
                {
                    var c = (TSqlCursorLocal)compound;
                    _1232 = new MatchResult(true);
                }
                else
                {
                    _1232 = MatchResult.Fail;
                }
                return _1232;
            }

            /// <summary>
            /// Yields the incoming bindings once on a type match and yields nothing otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is TSqlCursorLocal)
                {
                    var c = (TSqlCursorLocal)compound;
                    yield return bs;
                }
                else
                {
                    yield break;
                }
            }

            /// <summary>
            /// The output is always (TSqlCursorLocal _).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlCursorLocal _");
                builder.Append(")");
            }

        }

        /// <summary>
        /// A type-only matcher for TSqlCursorOptimistic nodes that holds no sub-matchers.
        /// </summary>
        public class TSqlCursorOptimisticMatcher : BaseTypeMatcher
        {

            #pragma warning disable CS0169

            #pragma warning restore CS0169

            public TSqlCursorOptimisticMatcher()
            {
            }

            /// <summary>
            /// Gives a bare success for a TSqlCursorOptimistic node and MatchResult.Fail for any
            /// other node or null.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult _1247;
                if (compound is TSqlCursorOptimistic)
                {
                    var c = (TSqlCursorOptimistic)compound;
                    _1247 = new MatchResult(true);
                }
                else
                {
                    _1247 = MatchResult.Fail;
                }
                return _1247;
            }

            /// <summary>
            /// Passes currBs through once on a type match and yields nothing otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is TSqlCursorOptimistic)
                {
                    var c = (TSqlCursorOptimistic)compound;
                    yield return bs;
                }
                else
                {
                    yield break;
                }
            }

            /// <summary>
            /// The output is always (TSqlCursorOptimistic _).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlCursorOptimistic _");
                builder.Append(")");
            }

        }

        /// <summary>
        /// A type-only matcher for TSqlCursorReadOnly nodes that holds no sub-matchers.
        /// </summary>
        public class TSqlCursorReadOnlyMatcher : BaseTypeMatcher
        {

            #pragma warning disable CS0169

            #pragma warning restore CS0169

            public TSqlCursorReadOnlyMatcher()
            {
            }

            /// <summary>
            /// Gives a bare success for a TSqlCursorReadOnly node and MatchResult.Fail for any
            /// other node or null.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult _1205;
                if (compound is TSqlCursorReadOnly)
                {
                    var c = (TSqlCursorReadOnly)compound;
                    _1205 = new MatchResult(true);
                }
                else
                {
                    _1205 = MatchResult.Fail;
                }
                return _1205;
            }

            /// <summary>
            /// Passes currBs through once on a type match and yields nothing otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is TSqlCursorReadOnly)
                {
                    var c = (TSqlCursorReadOnly)compound;
                    yield return bs;
                }
                else
                {
                    yield break;
                }
            }

            /// <summary>
            /// The output is always (TSqlCursorReadOnly _).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlCursorReadOnly _");
                builder.Append(")");
            }

        }

        /// <summary>
        /// A type-only matcher for TSqlCursorScroll nodes. It differs from
        /// TSqlCursorForwardScrollMatcher, which also checks the Forward_Only and Scroll
        /// properties.
        /// </summary>
        public class TSqlCursorScrollMatcher : BaseTypeMatcher
        {

            #pragma warning disable CS0169

            #pragma warning restore CS0169

            public TSqlCursorScrollMatcher()
            {
            }

            /// <summary>
            /// Gives a bare success for a TSqlCursorScroll node and MatchResult.Fail for any other
            /// node or null.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult _1236;
                if (compound is TSqlCursorScroll)
                {
                    var c = (TSqlCursorScroll)compound;
                    _1236 = new MatchResult(true);
                }
                else
                {
                    _1236 = MatchResult.Fail;
                }
                return _1236;
            }

            /// <summary>
            /// Passes currBs through once on a type match and yields nothing otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is TSqlCursorScroll)
                {
                    var c = (TSqlCursorScroll)compound;
                    yield return bs;
                }
                else
                {
                    yield break;
                }
            }

            /// <summary>
            /// The output is always (TSqlCursorScroll _).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlCursorScroll _");
                builder.Append(")");
            }

        }

        /// <summary>
        /// Matches a TSqlSetCursor node by checking four properties in a fixed order: CursorName,
        /// CursorProperties, the two-way choice Expr and the optional UpdatabilityClause. Each
        /// property is checked through the sub-matcher passed to the constructor.
        /// </summary>
        public class TSqlSetCursorMatcher : BaseTypeMatcher
        {

            #pragma warning disable CS0169

            private IMatcher CursorNamePropMatcher;
            private IMatcher CursorPropertiesPropMatcher;
            /// <summary>
            /// The ChoiceMatcher carries the Kind it expects together with one Matcher for Expr.
            /// The OptionMatcher carries Specified together with the inner Matcher used when the
            /// clause is present.
            /// </summary>
            private ChoiceMatcher ExprPropMatcher;
            private OptionMatcher UpdatabilityClausePropMatcher;

            #pragma warning restore CS0169

            /// <summary>
            /// The constructor only stores the four sub-matchers. Together they fix which
            /// TSqlSetCursor shapes this matcher accepts.
            /// </summary>
            public TSqlSetCursorMatcher(IMatcher CursorNamePropMatcher, IMatcher CursorPropertiesPropMatcher, ChoiceMatcher ExprPropMatcher, OptionMatcher UpdatabilityClausePropMatcher)
            {
                this.CursorNamePropMatcher = CursorNamePropMatcher;
                this.CursorPropertiesPropMatcher = CursorPropertiesPropMatcher;
                this.ExprPropMatcher = ExprPropMatcher;
                this.UpdatabilityClausePropMatcher = UpdatabilityClausePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult _1207;
                if (compound is TSqlSetCursor)
                {
                    var c = (TSqlSetCursor)compound;
                    IMatchResult bsLocal;
                    // bs starts as an empty success and takes in each property's result through
                    // Combine, in the order the properties are checked.
                    IMatchResult bs = new MatchResult(true);

                    bsLocal = CursorNamePropMatcher.MatchCompound(c.CursorName);
                    // The first failing property ends the match and its own failure result is
                    // returned, so the later properties are never examined.
                    if (!bsLocal.Success)
                        return bsLocal;
                    bs = bs.Combine(bsLocal);

                    bsLocal = CursorPropertiesPropMatcher.MatchCompound(c.CursorProperties);
                    if (!bsLocal.Success)
                        return bsLocal;
                    bs = bs.Combine(bsLocal);

                    // Expr is a choice between two alternatives, identified by Kind 1 or 2. The
                    // node's Kind must equal the Kind the ChoiceMatcher was built for, and the
                    // sub-matcher then runs on Value1 or Value2 to match. For example, Kind 2 on
                    // both sides matches c.Expr.Value2, while a Kind mismatch, or a Kind other
                    // than 1 or 2, fails.
                    if(c.Expr.Kind == ExprPropMatcher.Kind){
                        if (c.Expr.Kind == 1)
                            bsLocal = ExprPropMatcher.Matcher.MatchCompound(c.Expr.Value1);
                        else if (c.Expr.Kind == 2)
                            bsLocal = ExprPropMatcher.Matcher.MatchCompound(c.Expr.Value2);
                        else
                            bsLocal = MatchResult.Fail;
                    }else{
                        bsLocal = MatchResult.Fail;
                    }
                    if (!bsLocal.Success)
                        return bsLocal;
                    bs = bs.Combine(bsLocal);

                    // UpdatabilityClause is an optional node, so the present case uses
                    // MatchCompound. Presence must agree between node and matcher, just as in the
                    // other optional checks.
                    if(c.UpdatabilityClause.HasValue && UpdatabilityClausePropMatcher.Specified){
                        bsLocal = UpdatabilityClausePropMatcher.Matcher.MatchCompound(c.UpdatabilityClause.Value);
                    }
                    else if(!c.UpdatabilityClause.HasValue && !UpdatabilityClausePropMatcher.Specified){
                        bsLocal = new MatchResult(true);
                    }
                    else
                        bsLocal = MatchResult.Fail;
                    if (!bsLocal.Success)
                        return bsLocal;
                    bs = bs.Combine(bsLocal);

                    // This point is reached only when all four property checks have succeeded.
                    _1207 = bs;
                }
                else
                {
                    _1207 = MatchResult.Fail;
                }
                return _1207;
            }

            /// <summary>
            /// The lazy backtracking form of Match. Each CursorName result seeds CursorProperties,
            /// each of those seeds Expr, and each Expr result seeds UpdatabilityClause, and every
            /// complete chain is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is TSqlSetCursor)
                {
                    var c = (TSqlSetCursor)compound;
                    foreach (var bs1 in CursorNamePropMatcher.MultiMatchCompound(c.CursorName, bs, ctxt))
                    {
                        bs = bs1;
                        foreach (var bs2 in CursorPropertiesPropMatcher.MultiMatchCompound(c.CursorProperties, bs, ctxt))
                        {
                            bs = bs2;
                            IEnumerable<IMatchResult> _1207;
                            // The Kind test depends only on the node and the matcher, yet it sits
                            // inside the first two loops. As a result, the CursorName and
                            // CursorProperties sub-matchers have already produced their first
                            // results before a mismatch ends the whole sequence with yield break.
                            if(c.Expr.Kind == ExprPropMatcher.Kind){
                                if (c.Expr.Kind == 1)
                                    _1207 = ExprPropMatcher.Matcher.MultiMatchCompound(c.Expr.Value1, bs, ctxt);
                                else if (c.Expr.Kind == 2)
                                    _1207 = ExprPropMatcher.Matcher.MultiMatchCompound(c.Expr.Value2, bs, ctxt);
                                else
                                yield break;
                            }else{
                            yield break;
                            }
                            foreach (var bs3 in _1207)
                            {
                                IEnumerable<IMatchResult> _1232;
                                bs = bs3;
                                // On a presence mismatch the code uses yield break rather than
                                // skipping ahead, so no further result is produced for any earlier
                                // binding either.
                                if(c.UpdatabilityClause.HasValue && UpdatabilityClausePropMatcher.Specified){
                                    _1232 = UpdatabilityClausePropMatcher.Matcher.MultiMatchCompound(c.UpdatabilityClause.Value, bs, ctxt);
                                }
                                else if(!c.UpdatabilityClause.HasValue && !UpdatabilityClausePropMatcher.Specified){
                                    _1232 = bs.SingleElementSequence();
                                }
                                else
                                yield break;
                                foreach (var bs4 in _1232)
                                {
                                    bs = bs4;
                                    yield return bs;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes four property clauses joined by &amp;, in the same order the match methods
            /// check them. Each clause is labelled with its property path, such as @`_.CursorName`.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlSetCursor _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CursorName` :");
                CursorNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CursorProperties` :");
                CursorPropertiesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.UpdatabilityClause` :");
                UpdatabilityClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }

        /// <summary>
        /// Matches a TSqlClose node on two properties: an optional Global value and a required
        /// Value node.
        /// </summary>
        public class TSqlCloseMatcher : BaseTypeMatcher
        {

            #pragma warning disable CS0169

            private OptionMatcher GlobalPropMatcher;
            private IMatcher ValuePropMatcher;

            #pragma warning restore CS0169

            /// <summary>
            /// The constructor stores the sub-matchers, which fix the accepted shape.
            /// GlobalPropMatcher's Specified flag decides whether a Global value must be present or
            /// absent.
            /// </summary>
            public TSqlCloseMatcher(OptionMatcher GlobalPropMatcher, IMatcher ValuePropMatcher)
            {
                this.GlobalPropMatcher = GlobalPropMatcher;
                this.ValuePropMatcher = ValuePropMatcher;
            }

            /// <summary>
            /// Checks Global and then Value. It returns the first failing result directly, or the
            /// combined bindings when both checks pass.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult _1246;
                if (compound is TSqlClose)
                {
                    var c = (TSqlClose)compound;
                    IMatchResult bsLocal;
                    IMatchResult bs = new MatchResult(true);

                    // Global is a plain value, so the present case uses MatchAtom. A value that is
                    // present but not specified, or specified but absent, fails right away without
                    // looking at Value.
                    if(c.Global.HasValue && GlobalPropMatcher.Specified){
                        bsLocal = GlobalPropMatcher.Matcher.MatchAtom(c.Global.Value);
                    }
                    else if(!c.Global.HasValue && !GlobalPropMatcher.Specified){
                        bsLocal = new MatchResult(true);
                    }
                    else
                        bsLocal = MatchResult.Fail;
                    if (!bsLocal.Success)
                        return bsLocal;
                    bs = bs.Combine(bsLocal);

                    // Value has no presence check. It is always handed to
                    // ValuePropMatcher.MatchCompound.
                    bsLocal = ValuePropMatcher.MatchCompound(c.Value);
                    if (!bsLocal.Success)
                        return bsLocal;
                    bs = bs.Combine(bsLocal);

                    _1246 = bs;
                }
                else
                {
                    _1246 = MatchResult.Fail;
                }
                return _1246;
            }

            /// <summary>
            /// Enumerates Global results and, for each one, the Value results that extend it. It
            /// yields every combined binding, or nothing when the type or Global presence does not
            /// match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is TSqlClose)
                {
                    var c = (TSqlClose)compound;
                    IEnumerable<IMatchResult> _1225;
                    // The presence rule is the same as in Match, except that a mismatch ends the
                    // enumeration instead of returning Fail.
                    if(c.Global.HasValue && GlobalPropMatcher.Specified){
                        _1225 = GlobalPropMatcher.Matcher.MultiMatchAtom(c.Global.Value, bs, ctxt);
                    }
                    else if(!c.Global.HasValue && !GlobalPropMatcher.Specified){
                        _1225 = bs.SingleElementSequence();
                    }
                    else
                    yield break;
                    // Each Global result is a separate starting point for matching Value, so
                    // several Global results can each lead to their own Value results.
                    foreach (var bs1 in _1225)
                    {
                        bs = bs1;
                        foreach (var bs2 in ValuePropMatcher.MultiMatchCompound(c.Value, bs, ctxt))
                        {
                            bs = bs2;
                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// With sub-patterns G and V the output is (TSqlClose _: ((@`_.Global`
            /// :G)&amp;(@`_.Value` :V))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlClose _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Global` :");
                GlobalPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }

        /// <summary>
        /// Matches a TSqlDeallocate node on an optional Global value and a required CursorName
        /// node. It mirrors TSqlCloseMatcher, with CursorName in place of Value.
        /// </summary>
        public class TSqlDeallocateMatcher : BaseTypeMatcher
        {

            #pragma warning disable CS0169

            private OptionMatcher GlobalPropMatcher;
            private IMatcher CursorNamePropMatcher;

            #pragma warning restore CS0169

            /// <summary>
            /// The constructor only stores the sub-matchers. GlobalPropMatcher.Specified decides
            /// whether Global must be present.
            /// </summary>
            public TSqlDeallocateMatcher(OptionMatcher GlobalPropMatcher, IMatcher CursorNamePropMatcher)
            {
                this.GlobalPropMatcher = GlobalPropMatcher;
                this.CursorNamePropMatcher = CursorNamePropMatcher;
            }

            /// <summary>
            /// Checks Global and then CursorName. Either failure result is returned as it stands,
            /// and otherwise the two results are combined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult _1262;
                if (compound is TSqlDeallocate)
                {
                    var c = (TSqlDeallocate)compound;
                    IMatchResult bsLocal;
                    IMatchResult bs = new MatchResult(true);

                    // Global is atomic, so MatchAtom is used when both the value and the matcher
                    // are present, while both absent counts as success. A mixed case fails before
                    // CursorName is checked.
                    if(c.Global.HasValue && GlobalPropMatcher.Specified){
                        bsLocal = GlobalPropMatcher.Matcher.MatchAtom(c.Global.Value);
                    }
                    else if(!c.Global.HasValue && !GlobalPropMatcher.Specified){
                        bsLocal = new MatchResult(true);
                    }
                    else
                        bsLocal = MatchResult.Fail;
                    if (!bsLocal.Success)
                        return bsLocal;
                    bs = bs.Combine(bsLocal);

                    // CursorName is required and is always passed to MatchCompound.
                    bsLocal = CursorNamePropMatcher.MatchCompound(c.CursorName);
                    if (!bsLocal.Success)
                        return bsLocal;
                    bs = bs.Combine(bsLocal);

                    _1262 = bs;
                }
                else
                {
                    _1262 = MatchResult.Fail;
                }
                return _1262;
            }

            /// <summary>
            /// Lazy form of the Global-then-CursorName check that yields every binding extended
            /// through both properties.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is TSqlDeallocate)
                {
                    var c = (TSqlDeallocate)compound;
                    IEnumerable<IMatchResult> _1254;
                    // The same four-case presence rule as in Match applies, but a mismatch makes
                    // the sequence empty.
                    if(c.Global.HasValue && GlobalPropMatcher.Specified){
                        _1254 = GlobalPropMatcher.Matcher.MultiMatchAtom(c.Global.Value, bs, ctxt);
                    }
                    else if(!c.Global.HasValue && !GlobalPropMatcher.Specified){
                        _1254 = bs.SingleElementSequence();
                    }
                    else
                    yield break;
                    // Each Global result seeds the CursorName enumeration, and every CursorName
                    // result is yielded at once.
                    foreach (var bs1 in _1254)
                    {
                        bs = bs1;
                        foreach (var bs2 in CursorNamePropMatcher.MultiMatchCompound(c.CursorName, bs, ctxt))
                        {
                            bs = bs2;
                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// With sub-patterns G and N the output is (TSqlDeallocate _: ((@`_.Global`
            /// :G)&amp;(@`_.CursorName` :N))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlDeallocate _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Global` :");
                GlobalPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CursorName` :");
                CursorNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }

        public partial class TSqlFetchStatementMatcher : BaseTypeMatcher
        {

            #pragma warning disable CS0169

            /// <summary>
            /// Three of the four properties are optional and use an OptionMatcher, whose Specified
            /// flag must agree with the node's HasValue. FetchTarget is required and uses a plain
            /// IMatcher.
            /// </summary>
            private OptionMatcher OrientationFromPropMatcher;
            private OptionMatcher GlobalPropMatcher;
            private IMatcher FetchTargetPropMatcher;
            private OptionMatcher ActionPropMatcher;

            #pragma warning restore CS0169

            /// <summary>
            /// The constructor stores the sub-matchers in the same order they are checked:
            /// OrientationFrom, Global, FetchTarget, Action.
            /// </summary>
            public TSqlFetchStatementMatcher(OptionMatcher OrientationFromPropMatcher, OptionMatcher GlobalPropMatcher, IMatcher FetchTargetPropMatcher, OptionMatcher ActionPropMatcher)
            {
                this.OrientationFromPropMatcher = OrientationFromPropMatcher;
                this.GlobalPropMatcher = GlobalPropMatcher;
                this.FetchTargetPropMatcher = FetchTargetPropMatcher;
                this.ActionPropMatcher = ActionPropMatcher;
            }

            /// <summary>
            /// Checks the four properties in order and stops at the first failure, returning that
            /// failure result. When all four pass it returns the bindings combined from every
            /// check.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult _1222;
                if (compound is TSqlFetchStatement)
                {
                    var c = (TSqlFetchStatement)compound;
                    IMatchResult bsLocal;
                    IMatchResult bs = new MatchResult(true);

                    // OrientationFrom is an optional node, so it is matched with MatchCompound
                    // only when both the node and the matcher have it. For example, an
                    // OrientationFrom present on the node against an unspecified matcher fails
                    // before Global is looked at.
                    if(c.OrientationFrom.HasValue && OrientationFromPropMatcher.Specified){
                        bsLocal = OrientationFromPropMatcher.Matcher.MatchCompound(c.OrientationFrom.Value);
                    }
                    else if(!c.OrientationFrom.HasValue && !OrientationFromPropMatcher.Specified){
                        bsLocal = new MatchResult(true);
                    }
                    else
                        bsLocal = MatchResult.Fail;
                    if (!bsLocal.Success)
                        return bsLocal;
                    bs = bs.Combine(bsLocal);

                    // Global is an optional plain value, so it uses MatchAtom rather than
                    // MatchCompound. Otherwise it follows the same presence rule as
                    // OrientationFrom.
                    if(c.Global.HasValue && GlobalPropMatcher.Specified){
                        bsLocal = GlobalPropMatcher.Matcher.MatchAtom(c.Global.Value);
                    }
                    else if(!c.Global.HasValue && !GlobalPropMatcher.Specified){
                        bsLocal = new MatchResult(true);
                    }
                    else
                        bsLocal = MatchResult.Fail;
                    if (!bsLocal.Success)
                        return bsLocal;
                    bs = bs.Combine(bsLocal);

                    // FetchTarget has no presence check and always goes to its matcher.
                    bsLocal = FetchTargetPropMatcher.MatchCompound(c.FetchTarget);
                    if (!bsLocal.Success)
                        return bsLocal;
                    bs = bs.Combine(bsLocal);

                    // Action is an optional node and is checked last. If node and matcher disagree
                    // on its presence, the whole match fails even when every earlier property
                    // matched.
                    if(c.Action.HasValue && ActionPropMatcher.Specified){
                        bsLocal = ActionPropMatcher.Matcher.MatchCompound(c.Action.Value);
                    }
                    else if(!c.Action.HasValue && !ActionPropMatcher.Specified){
                        bsLocal = new MatchResult(true);
                    }
                    else
                        bsLocal = MatchResult.Fail;
                    if (!bsLocal.Success)
                        return bsLocal;
                    bs = bs.Combine(bsLocal);

                    // The result is the bindings combined from all four checks, reached only when
                    // none of them failed.
                    _1222 = bs;
                }
                else
                {
                    _1222 = MatchResult.Fail;
                }
                return _1222;
            }

        }

    }

}
