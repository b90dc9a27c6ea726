/*
 * Builds structural matchers for several script syntax-tree node types inside the partial
 * MatcherProcessor, and each matcher gets one sub-matcher per node property through its
 * constructor. Six of the classes have a Match method that checks the node's runtime type and then
 * tests each property in a fixed order, returning the first failing result or all the successes
 * combined. Their MultiMatchCompound does the same work lazily as nested loops: it passes a
 * running result and a context through each property's matcher and yields every combination that
 * survives. GenerateMatchinePattern writes a textual pattern that lists the same properties in the
 * same order, and each sub-matcher writes its own part. Optional properties use one rule
 * throughout: a present value needs a Specified option matcher, and an absent value needs an
 * unspecified one.
 */
namespace Miberia.T12Data.Script.Ast.AMG
{

    //----------- Matcher processors -----------

    public abstract partial class MatcherProcessor<Result> : Zenletia.Common.Tools.Matching.BaseMatcherProcessor<Result>
    {

        /// <summary>
        /// Matcher class for the type TdsAutoKeyRetrieve.
        /// </summary>
        public class TdsAutoKeyRetrieveMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher<TdsAutoKeyRetrieve>
        {
            /// <summary>
            /// Option matcher for the node's optional Point. When Specified, its inner Matcher is
            /// applied to the Point value. When not Specified, the node passes this step only if it
            /// has no Point at all.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher<Miberia.T12Data.Script.Ast.TdsPoint> PointPropMatcher;
            /// <summary>
            /// Option matcher for the optional Set value, used by the same presence rule as Point
            /// and matched as an atom.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher<SnowFlake.Common.Script.Ast.TdsSetCompound> SetPropMatcher;
            /// <summary>
            /// Option matcher for the optional AutoKeyRetrieveParameter clause. It is checked last
            /// in both matching methods and matched as an atom.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher<Miberia.T12Data.Script.Ast.TdsAutoKeyRetrieveParameterClause> AutoKeyRetrieveParameterPropMatcher;

            /// <summary>
            /// Stores the three property matchers as given. Match reads Specified on each of them
            /// whenever the node has the right type, so none of them may be null.
            /// </summary>
            public TdsAutoKeyRetrieveMatcher (Zenletia.Common.Tools.Matching.OptionMatcher<Miberia.T12Data.Script.Ast.TdsPoint> PointPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher<SnowFlake.Common.Script.Ast.TdsSetCompound> SetPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher<Miberia.T12Data.Script.Ast.TdsAutoKeyRetrieveParameterClause> AutoKeyRetrieveParameterPropMatcher)
            {
                this.PointPropMatcher = PointPropMatcher;
                this.SetPropMatcher = SetPropMatcher;
                this.AutoKeyRetrieveParameterPropMatcher = AutoKeyRetrieveParameterPropMatcher;
            }

            /// <summary>
            /// Tests Point, then Set, then AutoKeyRetrieveParameter, starting from a successful
            /// MatchResult and combining in each step's result. Example: a node with a Point but no
            /// Set, checked by a matcher whose Point and Set options are both Specified, passes the
            /// Point step through MatchAtom and then fails at Set, so Fail is returned and the
            /// parameter clause is never examined.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match (Zenletia.Common.AST.ICompound compound)
            {
                // Any other node type, and null (for which the is test is false), gives Fail
                // without touching the sub-matchers.
                if (compound is TdsAutoKeyRetrieve)
                {
                    TdsAutoKeyRetrieve _ = (TdsAutoKeyRetrieve) compound;
                    Zenletia.Common.Tools.Matching.IMatchResult bs = new Zenletia.Common.Tools.Matching.MatchResult (true);
                    Zenletia.Common.Tools.Matching.IMatchResult bs2;
                    // Presence rule: value present and matcher Specified delegates to the inner
                    // matcher, value absent and matcher unspecified succeeds, and either mismatch
                    // (present but unspecified, or absent but Specified) fails.
                    if (_.Point.HasValue && PointPropMatcher.Specified)
                        bs2 = PointPropMatcher.Matcher.MatchAtom (_.Point.Value);
                    else if (!_.Point.HasValue && !PointPropMatcher.Specified)
                        bs2 = new Zenletia.Common.Tools.Matching.MatchResult (true);
                    else
                        bs2 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    // The failing result itself is returned rather than combined into bs, so the
                    // caller sees what that property's matcher produced and later properties are
                    // skipped.
                    if (!bs2.Success) return bs2;
                    // Only successful step results reach Combine, so bs carries every property's
                    // contribution in property order.
                    bs = bs.Combine (bs2);
                    if (_.Set.HasValue && SetPropMatcher.Specified)
                        bs2 = SetPropMatcher.Matcher.MatchAtom (_.Set.Value);
                    else if (!_.Set.HasValue && !SetPropMatcher.Specified)
                        bs2 = new Zenletia.Common.Tools.Matching.MatchResult (true);
                    else
                        bs2 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    // A Set failure stops the match here, so AutoKeyRetrieveParameter is evaluated
                    // only when Point and Set both passed.
                    if (!bs2.Success) return bs2;
                    bs = bs.Combine (bs2);
                    if (_.AutoKeyRetrieveParameter.HasValue && AutoKeyRetrieveParameterPropMatcher.Specified)
                        bs2 = AutoKeyRetrieveParameterPropMatcher.Matcher.MatchAtom (_.AutoKeyRetrieveParameter.Value);
                    else if (!_.AutoKeyRetrieveParameter.HasValue && !AutoKeyRetrieveParameterPropMatcher.Specified)
                        bs2 = new Zenletia.Common.Tools.Matching.MatchResult (true);
                    else
                        bs2 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    // This is the last property check, so a success here means the combined bs
                    // below holds all three properties.
                    if (!bs2.Success) return bs2;
                    bs = bs.Combine (bs2);
                    return bs;
                }
                else
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }

            /// <summary>
            /// Iterator that yields every result from matching the three properties in sequence,
            /// starting from currBs. Nothing runs until the caller enumerates it. The number of
            /// results is the product of the per-property counts: if Point gives 2 results and Set
            /// and the parameter each give 1 per input, 2 results come out.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound (Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs,
                Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                {
                    // bs is shared by all loop levels. Each level assigns it from its own loop
                    // variable before passing it on, so every inner matcher starts from the result
                    // of the enclosing level.
                    Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
                    // A node of another type yields nothing, so the caller gets an empty sequence
                    // rather than a Fail result.
                    if (compound is TdsAutoKeyRetrieve)
                    {
                        TdsAutoKeyRetrieve _ = (TdsAutoKeyRetrieve) compound;
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bsi1;
                        // An absent, unspecified property passes bs through unchanged as a
                        // one-element sequence, so the nesting below stays uniform.
                        if (_.Point.HasValue && PointPropMatcher.Specified)
                            bsi1 = PointPropMatcher.Matcher.MultiMatchAtom (_.Point.Value, bs, ctxt);
                        else if (!_.Point.HasValue && !PointPropMatcher.Specified)
                            bsi1 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence (bs);
                        else
                            yield break;
                        // Each Point result opens its own branch. Set and the parameter clause are
                        // matched again for every branch.
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult bs1 in bsi1)
                        {
                            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bsi2;
                            // This reset is needed because the inner loop overwrote bs during the
                            // previous branch. Without it, the next Set match would start from a
                            // stale result.
                            bs = bs1;
                            // The condition depends only on the node and the matcher, not on bs1.
                            // A mismatch is therefore found on the first pass, before anything is
                            // yielded, and leaving this loop ends the sequence empty.
                            if (_.Set.HasValue && SetPropMatcher.Specified)
                                bsi2 = SetPropMatcher.Matcher.MultiMatchAtom (_.Set.Value, bs, ctxt);
                            else if (!_.Set.HasValue && !SetPropMatcher.Specified)
                                bsi2 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence (bs);
                            else
                                break;
                            foreach (Zenletia.Common.Tools.Matching.IMatchResult bs2 in bsi2)
                            {
                                System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bsi3;
                                bs = bs2;
                                // As with Set, a presence mismatch here is first reached before
                                // any yield, so the sequence ends empty.
                                if (_.AutoKeyRetrieveParameter.HasValue && AutoKeyRetrieveParameterPropMatcher.Specified)
                                    bsi3 = AutoKeyRetrieveParameterPropMatcher.Matcher.MultiMatchAtom (_.AutoKeyRetrieveParameter.Value, bs, ctxt);
                                else if (!_.AutoKeyRetrieveParameter.HasValue && !AutoKeyRetrieveParameterPropMatcher.Specified)
                                    bsi3 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence (bs);
                                else
                                    yield break;
                                foreach (Zenletia.Common.Tools.Matching.IMatchResult bs3 in bsi3)
                                {
                                    bs = bs3;
                                    // Each yielded value is one complete combination covering all
                                    // three properties. The caller may stop enumerating early and
                                    // skip the remaining branches.
                                    yield return bs;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(TdsAutoKeyRetrieve _: ((@`_.Point` :P)&amp;(@`_.Set`
            /// :S)&amp;(@`_.AutoKeyRetrieveParameter` :A)))", where P, S and A are whatever the
            /// three option matchers append. The opening "(" and ": (" are balanced by the two
            /// closing appends at the end.
            /// </summary>
            public override void GenerateMatchinePattern (System.Text.StringBuilder builder)
            {
                builder.Append ("(");
                builder.Append ("TdsAutoKeyRetrieve _");
                builder.Append (": (");
                builder.Append ("(");
                // Each property section names its accessor on the bound variable _, and the
                // sub-matcher text follows directly after the colon.
                builder.Append ("@`_.Point` :");
                PointPropMatcher.GenerateMatchinePattern (builder);
                builder.Append (")");
                // "&" joins the property sections, in the same order that Match tests them.
                builder.Append ("&");
                builder.Append ("(");
                builder.Append ("@`_.Set` :");
                SetPropMatcher.GenerateMatchinePattern (builder);
                builder.Append (")");
                builder.Append ("&");
                builder.Append ("(");
                builder.Append ("@`_.AutoKeyRetrieveParameter` :");
                AutoKeyRetrieveParameterPropMatcher.GenerateMatchinePattern (builder);
                builder.Append (")");
                // Closes the "(" that ": (" opened. The next append closes the outermost
                // parenthesis.
                builder.Append (")");
                builder.Append (")");
            }
        }
        /// <summary>
        /// Matcher class for the type TdsBteqUnit.
        /// </summary>
        public class TdsBteqUnitMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher<Miberia.T12Data.Script.Ast.TdsBteqUnit>
        {
            /// <summary>
            /// Sequence matcher applied to the node's whole Stats collection. Stats is always
            /// matched, since there is no optional wrapper.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ISeqMatcher<SnowFlake.Common.Script.Ast.IScriptStat> StatsPropMatcher;

            /// <summary>
            /// Stores the sequence matcher, which must be non-null because both matching methods
            /// call it unconditionally for a TdsBteqUnit.
            /// </summary>
            public TdsBteqUnitMatcher (Zenletia.Common.Tools.Matching.ISeqMatcher<SnowFlake.Common.Script.Ast.IScriptStat> StatsPropMatcher)
            {
                this.StatsPropMatcher = StatsPropMatcher;
            }

            /// <summary>
            /// Passes 0 as the first argument to the sequence matcher along with the full Stats
            /// list. A failure is returned as is, and a success is combined into a fresh successful
            /// result.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match (Zenletia.Common.AST.ICompound compound)
            {
                if (compound is TdsBteqUnit)
                {
                    Miberia.T12Data.Script.Ast.TdsBteqUnit _ = (Miberia.T12Data.Script.Ast.TdsBteqUnit) compound;
                    Zenletia.Common.Tools.Matching.IMatchResult bs = new Zenletia.Common.Tools.Matching.MatchResult (true);
                    Zenletia.Common.Tools.Matching.IMatchResult bs2;
                    bs2 = StatsPropMatcher.Match (0, _.Stats);
                    if (!bs2.Success) return bs2;
                    bs = bs.Combine (bs2);
                    return bs;
                }
                else
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }

            /// <summary>
            /// Yields one result for each result the sequence matcher's MultiMatch produces from
            /// currBs. A non-TdsBteqUnit node yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound (Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs,
                Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                {
                    Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
                    if (compound is TdsBteqUnit)
                    {
                        Miberia.T12Data.Script.Ast.TdsBteqUnit _ = (Miberia.T12Data.Script.Ast.TdsBteqUnit) compound;
                        // MultiMatch gets the same 0 and the whole Stats list as Match, plus the
                        // running result and context.
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult bs1 in StatsPropMatcher.MultiMatch (0, _.Stats, bs, ctxt))
                        {
                            bs = bs1;
                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(TdsBteqUnit _: ((@`_.Stats` :X)))", where X is the sequence matcher's own
            /// pattern text.
            /// </summary>
            public override void GenerateMatchinePattern (System.Text.StringBuilder builder)
            {
                builder.Append ("(");
                builder.Append ("TdsBteqUnit _");
                builder.Append (": (");
                builder.Append ("(");
                builder.Append ("@`_.Stats` :");
                StatsPropMatcher.GenerateMatchinePattern (builder);
                builder.Append (")");
                builder.Append (")");
                builder.Append (")");
            }
        }
        /// <summary>
        /// Matcher class for the type TdsBTLogOn.
        /// </summary>
        public class TdsBTLogOnMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher<Miberia.T12Data.Script.Ast.TdsBTLogOn>
        {
            /// <summary>
            /// Plain matcher for the required LogOn child. There is no presence check, so LogOn is
            /// handed to it on every match of a TdsBTLogOn.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher LogOnPropMatcher;

            /// <summary>
            /// Stores the LogOn matcher. It must be non-null, because both matching methods call it
            /// for every TdsBTLogOn node.
            /// </summary>
            public TdsBTLogOnMatcher (Zenletia.Common.Tools.Matching.IMatcher LogOnPropMatcher)
            {
                this.LogOnPropMatcher = LogOnPropMatcher;
            }

            public override Zenletia.Common.Tools.Matching.IMatchResult Match (Zenletia.Common.AST.ICompound compound)
            {
                if (compound is TdsBTLogOn)
                {
                    Miberia.T12Data.Script.Ast.TdsBTLogOn _ = (Miberia.T12Data.Script.Ast.TdsBTLogOn) compound;
                    Zenletia.Common.Tools.Matching.IMatchResult bs = new Zenletia.Common.Tools.Matching.MatchResult (true);
                    Zenletia.Common.Tools.Matching.IMatchResult bs2;
                    // LogOn goes through MatchCompound, which treats it as a compound child rather
                    // than an atom.
                    bs2 = LogOnPropMatcher.MatchCompound (_.LogOn);
                    if (!bs2.Success) return bs2;
                    bs = bs.Combine (bs2);
                    return bs;
                }
                else
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }

            /// <summary>
            /// Lazily forwards every result of matching LogOn from currBs. A node of another type
            /// yields an empty sequence.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound (Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs,
                Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                {
                    Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
                    if (compound is TdsBTLogOn)
                    {
                        Miberia.T12Data.Script.Ast.TdsBTLogOn _ = (Miberia.T12Data.Script.Ast.TdsBTLogOn) compound;
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult bs1 in LogOnPropMatcher.MultiMatchCompound (_.LogOn, bs, ctxt))
                        {
                            bs = bs1;
                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(TdsBTLogOn _: ((@`_.LogOn` :X)))", where X is the LogOn matcher's pattern
            /// text.
            /// </summary>
            public override void GenerateMatchinePattern (System.Text.StringBuilder builder)
            {
                builder.Append ("(");
                builder.Append ("TdsBTLogOn _");
                builder.Append (": (");
                builder.Append ("(");
                builder.Append ("@`_.LogOn` :");
                LogOnPropMatcher.GenerateMatchinePattern (builder);
                builder.Append (")");
                builder.Append (")");
                builder.Append (")");
            }
        }
        /// <summary>
        /// Matcher class for the type TdsCompile.
        /// </summary>
        public class TdsCompileMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher<TdsCompile>
        {
            /// <summary>
            /// Option matcher for the optional Point, matched as an atom under the presence rule.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher<Miberia.T12Data.Script.Ast.TdsPoint> PointPropMatcher;
            /// <summary>
            /// Option matcher for the optional Equals value, matched as an atom and checked after
            /// Point.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher<SnowFlake.Common.Script.Ast.TdsEqualsCompound> EqualsPropMatcher;
            /// <summary>
            /// Plain matcher for FileName. FileName is required, so it is matched with no presence
            /// check.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher FileNamePropMatcher;
            /// <summary>
            /// Option matcher for the optional With clause. It is matched as a compound and checked
            /// last.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher<Miberia.T12Data.Script.Ast.TdsCompileWith> WithPropMatcher;

            /// <summary>
            /// Stores the four property matchers. All four must be non-null, because a TdsCompile
            /// match reaches every one of them unless an earlier property fails.
            /// </summary>
            public TdsCompileMatcher (Zenletia.Common.Tools.Matching.OptionMatcher<Miberia.T12Data.Script.Ast.TdsPoint> PointPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher<SnowFlake.Common.Script.Ast.TdsEqualsCompound> EqualsPropMatcher, Zenletia.Common.Tools.Matching.IMatcher FileNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher<Miberia.T12Data.Script.Ast.TdsCompileWith> WithPropMatcher)
            {
                this.PointPropMatcher = PointPropMatcher;
                this.EqualsPropMatcher = EqualsPropMatcher;
                this.FileNamePropMatcher = FileNamePropMatcher;
                this.WithPropMatcher = WithPropMatcher;
            }

            /// <summary>
            /// Checks Point, Equals, FileName and With in that order, returning the first failing
            /// result. Example: a node with only FileName, against a matcher whose three options
            /// are all unspecified, passes Point and Equals as empty successes and then depends
            /// solely on FileName and the With check.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match (Zenletia.Common.AST.ICompound compound)
            {
                if (compound is TdsCompile)
                {
                    TdsCompile _ = (TdsCompile) compound;
                    Zenletia.Common.Tools.Matching.IMatchResult bs = new Zenletia.Common.Tools.Matching.MatchResult (true);
                    Zenletia.Common.Tools.Matching.IMatchResult bs2;
                    if (_.Point.HasValue && PointPropMatcher.Specified)
                        bs2 = PointPropMatcher.Matcher.MatchAtom (_.Point.Value);
                    else if (!_.Point.HasValue && !PointPropMatcher.Specified)
                        bs2 = new Zenletia.Common.Tools.Matching.MatchResult (true);
                    else
                        bs2 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!bs2.Success) return bs2;
                    bs = bs.Combine (bs2);
                    if (_.Equals.HasValue && EqualsPropMatcher.Specified)
                        bs2 = EqualsPropMatcher.Matcher.MatchAtom (_.Equals.Value);
                    else if (!_.Equals.HasValue && !EqualsPropMatcher.Specified)
                        bs2 = new Zenletia.Common.Tools.Matching.MatchResult (true);
                    else
                        bs2 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!bs2.Success) return bs2;
                    bs = bs.Combine (bs2);
                    // FileName has no presence branch. Its matcher's result alone decides this
                    // step.
                    bs2 = FileNamePropMatcher.MatchCompound (_.FileName);
                    if (!bs2.Success) return bs2;
                    bs = bs.Combine (bs2);
                    // With is a compound child, so the inner matcher's MatchCompound is used here
                    // instead of MatchAtom.
                    if (_.With.HasValue && WithPropMatcher.Specified)
                        bs2 = WithPropMatcher.Matcher.MatchCompound (_.With.Value);
                    else if (!_.With.HasValue && !WithPropMatcher.Specified)
                        bs2 = new Zenletia.Common.Tools.Matching.MatchResult (true);
                    else
                        bs2 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!bs2.Success) return bs2;
                    bs = bs.Combine (bs2);
                    return bs;
                }
                else
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }

            /// <summary>
            /// Four nested levels in property order (Point, Equals, FileName, With), each started
            /// from the result of the level above, and a result is yielded only after all four have
            /// succeeded.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound (Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs,
                Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                {
                    Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
                    if (compound is TdsCompile)
                    {
                        // bsi3 is declared at this level but assigned inside the FileName loop,
                        // once for each FileName result.
                        TdsCompile _ = (TdsCompile) compound;
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bsi1;
                        if (_.Point.HasValue && PointPropMatcher.Specified)
                            bsi1 = PointPropMatcher.Matcher.MultiMatchAtom (_.Point.Value, bs, ctxt);
                        else if (!_.Point.HasValue && !PointPropMatcher.Specified)
                            bsi1 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence (bs);
                        else
                            yield break;
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult bs1 in bsi1)
                        {
                            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bsi2;
                            bs = bs1;
                            if (_.Equals.HasValue && EqualsPropMatcher.Specified)
                                bsi2 = EqualsPropMatcher.Matcher.MultiMatchAtom (_.Equals.Value, bs, ctxt);
                            else if (!_.Equals.HasValue && !EqualsPropMatcher.Specified)
                                bsi2 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence (bs);
                            else
                                break;
                            foreach (Zenletia.Common.Tools.Matching.IMatchResult bs2 in bsi2)
                            {
                                System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bsi3;
                                bs = bs2;
                                // FileName is enumerated directly, with no presence check. Every
                                // result it gives becomes the start for matching With.
                                foreach (Zenletia.Common.Tools.Matching.IMatchResult bs3 in FileNamePropMatcher.MultiMatchCompound (_.FileName, bs, ctxt))
                                {
                                    bs = bs3;
                                    // Re-evaluated for each FileName result. The presence test
                                    // gives the same outcome each time, and a mismatch is first
                                    // reached before any yield.
                                    if (_.With.HasValue && WithPropMatcher.Specified)
                                        bsi3 = WithPropMatcher.Matcher.MultiMatchCompound (_.With.Value, bs, ctxt);
                                    else if (!_.With.HasValue && !WithPropMatcher.Specified)
                                        bsi3 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence (bs);
                                    else
                                        yield break;
                                    foreach (Zenletia.Common.Tools.Matching.IMatchResult bs4 in bsi3)
                                    {
                                        bs = bs4;
                                        // One complete combination of all four property results.
                                        yield return bs;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(TdsCompile _: ((@`_.Point` :P)&amp;(@`_.Equals` :E)&amp;(@`_.FileName`
            /// :F)&amp;(@`_.With` :W)))", where each letter is that sub-matcher's own text.
            /// </summary>
            public override void GenerateMatchinePattern (System.Text.StringBuilder builder)
            {
                builder.Append ("(");
                builder.Append ("TdsCompile _");
                builder.Append (": (");
                builder.Append ("(");
                builder.Append ("@`_.Point` :");
                PointPropMatcher.GenerateMatchinePattern (builder);
                builder.Append (")");
                builder.Append ("&");
                builder.Append ("(");
                builder.Append ("@`_.Equals` :");
                EqualsPropMatcher.GenerateMatchinePattern (builder);
                builder.Append (")");
                builder.Append ("&");
                builder.Append ("(");
                builder.Append ("@`_.FileName` :");
                FileNamePropMatcher.GenerateMatchinePattern (builder);
                builder.Append (")");
                builder.Append ("&");
                builder.Append ("(");
                builder.Append ("@`_.With` :");
                WithPropMatcher.GenerateMatchinePattern (builder);
                builder.Append (")");
                builder.Append (")");
                builder.Append (")");
            }
        }
        /// <summary>
        /// Matcher class for the type TdsDecimalDigits.
        /// </summary>
        public class TdsDecimalDigitsMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher<TdsDecimalDigits>
        {
            /// <summary>
            /// Option matcher for the optional Point, matched as an atom.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher<Miberia.T12Data.Script.Ast.TdsPoint> PointPropMatcher;
            /// <summary>
            /// Option matcher for the optional Set value, matched as an atom after Point.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher<SnowFlake.Common.Script.Ast.TdsSetCompound> SetPropMatcher;
            /// <summary>
            /// Option matcher for the optional DecimalDigitsParameter. Unlike Point and Set, it is
            /// matched as a compound.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher<SnowFlake.Common.Script.Ast.TdsNumberParameterCompoundCommaDigits> DecimalDigitsParameterPropMatcher;

            /// <summary>
            /// Stores the three option matchers. Each must be non-null, since the presence test
            /// reads Specified whenever the node has the right type.
            /// </summary>
            public TdsDecimalDigitsMatcher (Zenletia.Common.Tools.Matching.OptionMatcher<Miberia.T12Data.Script.Ast.TdsPoint> PointPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher<SnowFlake.Common.Script.Ast.TdsSetCompound> SetPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher<SnowFlake.Common.Script.Ast.TdsNumberParameterCompoundCommaDigits> DecimalDigitsParameterPropMatcher)
            {
                this.PointPropMatcher = PointPropMatcher;
                this.SetPropMatcher = SetPropMatcher;
                this.DecimalDigitsParameterPropMatcher = DecimalDigitsParameterPropMatcher;
            }

            /// <summary>
            /// Same three-step scheme as the auto-key-retrieve matcher: Point, then Set, then the
            /// parameter, with the first failure returned unchanged.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match (Zenletia.Common.AST.ICompound compound)
            {
                if (compound is TdsDecimalDigits)
                {
                    TdsDecimalDigits _ = (TdsDecimalDigits) compound;
                    Zenletia.Common.Tools.Matching.IMatchResult bs = new Zenletia.Common.Tools.Matching.MatchResult (true);
                    Zenletia.Common.Tools.Matching.IMatchResult bs2;
                    if (_.Point.HasValue && PointPropMatcher.Specified)
                        bs2 = PointPropMatcher.Matcher.MatchAtom (_.Point.Value);
                    else if (!_.Point.HasValue && !PointPropMatcher.Specified)
                        bs2 = new Zenletia.Common.Tools.Matching.MatchResult (true);
                    else
                        bs2 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!bs2.Success) return bs2;
                    bs = bs.Combine (bs2);
                    if (_.Set.HasValue && SetPropMatcher.Specified)
                        bs2 = SetPropMatcher.Matcher.MatchAtom (_.Set.Value);
                    else if (!_.Set.HasValue && !SetPropMatcher.Specified)
                        bs2 = new Zenletia.Common.Tools.Matching.MatchResult (true);
                    else
                        bs2 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!bs2.Success) return bs2;
                    bs = bs.Combine (bs2);
                    // The parameter is a compound child, so MatchCompound is used. A present value
                    // with an unspecified matcher fails, as does an absent value with a Specified
                    // one.
                    if (_.DecimalDigitsParameter.HasValue && DecimalDigitsParameterPropMatcher.Specified)
                        bs2 = DecimalDigitsParameterPropMatcher.Matcher.MatchCompound (_.DecimalDigitsParameter.Value);
                    else if (!_.DecimalDigitsParameter.HasValue && !DecimalDigitsParameterPropMatcher.Specified)
                        bs2 = new Zenletia.Common.Tools.Matching.MatchResult (true);
                    else
                        bs2 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!bs2.Success) return bs2;
                    bs = bs.Combine (bs2);
                    return bs;
                }
                else
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }

            /// <summary>
            /// Three nested levels (Point, Set, parameter) that thread the running result and yield
            /// each full combination. A node of another type yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound (Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs,
                Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                {
                    Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
                    if (compound is TdsDecimalDigits)
                    {
                        TdsDecimalDigits _ = (TdsDecimalDigits) compound;
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bsi1;
                        if (_.Point.HasValue && PointPropMatcher.Specified)
                            bsi1 = PointPropMatcher.Matcher.MultiMatchAtom (_.Point.Value, bs, ctxt);
                        else if (!_.Point.HasValue && !PointPropMatcher.Specified)
                            bsi1 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence (bs);
                        else
                            yield break;
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult bs1 in bsi1)
                        {
                            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bsi2;
                            bs = bs1;
                            if (_.Set.HasValue && SetPropMatcher.Specified)
                                bsi2 = SetPropMatcher.Matcher.MultiMatchAtom (_.Set.Value, bs, ctxt);
                            else if (!_.Set.HasValue && !SetPropMatcher.Specified)
                                bsi2 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence (bs);
                            else
                                break;
                            foreach (Zenletia.Common.Tools.Matching.IMatchResult bs2 in bsi2)
                            {
                                System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bsi3;
                                bs = bs2;
                                // The parameter uses MultiMatchCompound, matching the
                                // MatchCompound choice in Match.
                                if (_.DecimalDigitsParameter.HasValue && DecimalDigitsParameterPropMatcher.Specified)
                                    bsi3 = DecimalDigitsParameterPropMatcher.Matcher.MultiMatchCompound (_.DecimalDigitsParameter.Value, bs, ctxt);
                                else if (!_.DecimalDigitsParameter.HasValue && !DecimalDigitsParameterPropMatcher.Specified)
                                    bsi3 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence (bs);
                                else
                                    yield break;
                                foreach (Zenletia.Common.Tools.Matching.IMatchResult bs3 in bsi3)
                                {
                                    bs = bs3;
                                    yield return bs;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(TdsDecimalDigits _: ((@`_.Point` :P)&amp;(@`_.Set`
            /// :S)&amp;(@`_.DecimalDigitsParameter` :D)))".
            /// </summary>
            public override void GenerateMatchinePattern (System.Text.StringBuilder builder)
            {
                builder.Append ("(");
                builder.Append ("TdsDecimalDigits _");
                builder.Append (": (");
                builder.Append ("(");
                builder.Append ("@`_.Point` :");
                PointPropMatcher.GenerateMatchinePattern (builder);
                builder.Append (")");
                builder.Append ("&");
                builder.Append ("(");
                builder.Append ("@`_.Set` :");
                SetPropMatcher.GenerateMatchinePattern (builder);
                builder.Append (")");
                builder.Append ("&");
                builder.Append ("(");
                builder.Append ("@`_.DecimalDigitsParameter` :");
                DecimalDigitsParameterPropMatcher.GenerateMatchinePattern (builder);
                builder.Append (")");
                builder.Append (")");
                builder.Append (")");
            }
        }
        /// <summary>
        /// Matcher class for the type TdsDefaults.
        /// </summary>
        public class TdsDefaultsMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher<Miberia.T12Data.Script.Ast.TdsDefaults>
        {
            /// <summary>
            /// Option matcher for the optional Point, matched as an atom.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher<Miberia.T12Data.Script.Ast.TdsPoint> PointPropMatcher;
            /// <summary>
            /// Option matcher for the optional Set value, matched as an atom after Point.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher<SnowFlake.Common.Script.Ast.TdsSetCompound> SetPropMatcher;

            /// <summary>
            /// Stores both option matchers. Neither may be null, because the presence test reads
            /// Specified on each one.
            /// </summary>
            public TdsDefaultsMatcher (Zenletia.Common.Tools.Matching.OptionMatcher<Miberia.T12Data.Script.Ast.TdsPoint> PointPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher<SnowFlake.Common.Script.Ast.TdsSetCompound> SetPropMatcher)
            {
                this.PointPropMatcher = PointPropMatcher;
                this.SetPropMatcher = SetPropMatcher;
            }

            /// <summary>
            /// Two-step version of the scheme: Point, then Set. With both options unspecified, this
            /// succeeds only for a node that has neither value.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match (Zenletia.Common.AST.ICompound compound)
            {
                if (compound is TdsDefaults)
                {
                    Miberia.T12Data.Script.Ast.TdsDefaults _ = (Miberia.T12Data.Script.Ast.TdsDefaults) compound;
                    Zenletia.Common.Tools.Matching.IMatchResult bs = new Zenletia.Common.Tools.Matching.MatchResult (true);
                    Zenletia.Common.Tools.Matching.IMatchResult bs2;
                    if (_.Point.HasValue && PointPropMatcher.Specified)
                        bs2 = PointPropMatcher.Matcher.MatchAtom (_.Point.Value);
                    else if (!_.Point.HasValue && !PointPropMatcher.Specified)
                        bs2 = new Zenletia.Common.Tools.Matching.MatchResult (true);
                    else
                        bs2 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!bs2.Success) return bs2;
                    bs = bs.Combine (bs2);
                    if (_.Set.HasValue && SetPropMatcher.Specified)
                        bs2 = SetPropMatcher.Matcher.MatchAtom (_.Set.Value);
                    else if (!_.Set.HasValue && !SetPropMatcher.Specified)
                        bs2 = new Zenletia.Common.Tools.Matching.MatchResult (true);
                    else
                        bs2 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!bs2.Success) return bs2;
                    bs = bs.Combine (bs2);
                    return bs;
                }
                else
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }

            /// <summary>
            /// Two nested levels. The result count is the product of the Point and Set result
            /// counts, and a node of another type yields an empty sequence.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound (Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs,
                Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                {
                    Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
                    if (compound is TdsDefaults)
                    {
                        Miberia.T12Data.Script.Ast.TdsDefaults _ = (Miberia.T12Data.Script.Ast.TdsDefaults) compound;
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bsi1;
                        if (_.Point.HasValue && PointPropMatcher.Specified)
                            bsi1 = PointPropMatcher.Matcher.MultiMatchAtom (_.Point.Value, bs, ctxt);
                        else if (!_.Point.HasValue && !PointPropMatcher.Specified)
                            bsi1 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence (bs);
                        else
                            yield break;
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult bs1 in bsi1)
                        {
                            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bsi2;
                            bs = bs1;
                            if (_.Set.HasValue && SetPropMatcher.Specified)
                                bsi2 = SetPropMatcher.Matcher.MultiMatchAtom (_.Set.Value, bs, ctxt);
                            else if (!_.Set.HasValue && !SetPropMatcher.Specified)
                                bsi2 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence (bs);
                            else
                                break;
                            foreach (Zenletia.Common.Tools.Matching.IMatchResult bs2 in bsi2)
                            {
                                bs = bs2;
                                yield return bs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(TdsDefaults _: ((@`_.Point` :P)&amp;(@`_.Set` :S)))".
            /// </summary>
            public override void GenerateMatchinePattern (System.Text.StringBuilder builder)
            {
                builder.Append ("(");
                builder.Append ("TdsDefaults _");
                builder.Append (": (");
                builder.Append ("(");
                builder.Append ("@`_.Point` :");
                PointPropMatcher.GenerateMatchinePattern (builder);
                builder.Append (")");
                builder.Append ("&");
                builder.Append ("(");
                builder.Append ("@`_.Set` :");
                SetPropMatcher.GenerateMatchinePattern (builder);
                builder.Append (")");
                builder.Append (")");
                builder.Append (")");
            }
        }
        /// <summary>
        /// Matcher class for the type TdsDeferCols.
        /// </summary>
        public partial class TdsDeferColsMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher<TdsDeferCols>
        {
            /// <summary>
            /// Option matcher for the optional Equals value of a TdsDeferCols node.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher<SnowFlake.Common.Script.Ast.TdsEqualsCompound> EqualsPropMatcher;
            /// <summary>
            /// Plain matcher for the N property, with no presence wrapper.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher NPropMatcher;

            /// <summary>
            /// Stores the Equals option matcher and the N matcher exactly as passed.
            /// </summary>
            public TdsDeferColsMatcher (Zenletia.Common.Tools.Matching.OptionMatcher<SnowFlake.Common.Script.Ast.TdsEqualsCompound> EqualsPropMatcher, Zenletia.Common.Tools.Matching.IMatcher NPropMatcher)
            {
                this.EqualsPropMatcher = EqualsPropMatcher;
                this.NPropMatcher = NPropMatcher;
            }

        }

    }
}
