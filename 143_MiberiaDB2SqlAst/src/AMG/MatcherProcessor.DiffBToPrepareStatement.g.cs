namespace Miberia.DB2.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
        : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
#pragma warning disable CS0109
        public partial class Db2DiffBMatcher
            : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Enumerates every way this node can match, threading bindings left to right: each
            /// Left result seeds the Alias step, and each Alias result seeds the Right step. A
            /// binding is yielded only after all three parts have matched, so the number of results
            /// is the product of the alternatives at each step. An input that is not a Db2DiffB
            /// yields an empty sequence rather than failing outright.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                // prevBs is overwritten inside each loop. Every inner call receives the result of
                // the step just before it, never the original currBs, so bindings made for Left
                // are visible when matching Alias and Right.
                var prevBs = currBs;
                if (compound is Db2DiffB c)
                {
                    var tree_Left = c.Left;
                    // Only the presence of the optional Alias is read here. Its value is unwrapped
                    // later, and only on the branch that has checked both the node and the
                    // matcher.
                    var tree_pres_Alias = c.Alias.HasValue;
                    var tree_Right = c.Right;
                    foreach (var r1 in LeftPropMatcher.MultiMatchCompound(tree_Left, prevBs, ctxt))
                    {
                        prevBs = r1;
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> r2_multi;
                        // The optional Alias must agree in both directions. It is matched only
                        // when the node has an alias and the matcher specifies one. Both sides
                        // being absent counts as a match, and any mismatch means no result at all.
                        if (tree_pres_Alias == true && AliasPropMatcher.Specified)
                        {
                            r2_multi = AliasPropMatcher.Matcher.MultiMatchAtom(c.Alias.Value, prevBs, ctxt);
                        }
                        else if (tree_pres_Alias == false && AliasPropMatcher.Specified == false)
                        {
                            // With no alias on either side the step consumes nothing, so the
                            // current binding passes through unchanged as a one-element sequence.
                            // This keeps the nested loops uniform.
                            r2_multi = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(prevBs);
                        }
                        else
                        {
                            // An alias mismatch does not depend on which Left result was produced,
                            // so ending the whole enumeration here loses no valid results. This
                            // applies even to results from later Left alternatives.
                            yield break;
                        }
                        foreach (var r2 in r2_multi)
                        {
                            prevBs = r2;
                            foreach (var r3 in RightPropMatcher.MultiMatchCompound(tree_Right, prevBs, ctxt))
                            {
                                prevBs = r3;
                                yield return prevBs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the textual pattern as "(Db2DiffB _: ((@`_.Left` :...)&amp;(@`_.Alias`
            /// :...)&amp;(@`_.Right` :...)))". The parts appear in the same order that
            /// MultiMatchCompound binds them. The closing parentheses must stay balanced with the
            /// opening "(" and ": (".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2DiffB _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    builder.Append("@`_.Left` :");
                    LeftPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append("&");
                {
                    builder.Append("(");
                    builder.Append("@`_.Alias` :");
                    AliasPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append("&");
                {
                    builder.Append("(");
                    builder.Append("@`_.Right` :");
                    RightPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a Db2GtEqB node by its Left operand, its optional Alias, and its Right operand.
        /// The three sub-matchers are applied in that fixed order.
        /// </summary>
        public class Db2GtEqBMatcher
            : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher;
            Zenletia.Common.Tools.Matching.OptionMatcher AliasPropMatcher;
            Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher;

            /// <summary>
            /// The sub-matchers are stored as given. Match and MultiMatchCompound dereference them
            /// without any null check, so every argument is expected to be non-null.
            /// </summary>
            public Db2GtEqBMatcher(Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher AliasPropMatcher, Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.AliasPropMatcher = AliasPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }

            /// <summary>
            /// Single-shot match. It returns the first failing sub-result unchanged, so a caller
            /// sees the failure of the part that stopped the match. On success it returns all part
            /// results combined, starting from an empty success. A node of any other type fails.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is Db2GtEqB c)
                {
                    var tree_Left = c.Left;
                    var tree_pres_Alias = c.Alias.HasValue;
                    var tree_Right = c.Right;
                    // Combining starts from a plain success so that the result is well-formed even
                    // before any part has contributed.
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult r;
                    r = LeftPropMatcher.MatchCompound(tree_Left);
                    if (r.Success == false)
                    {
                        return r;
                    }
                    result = result.Combine(r);
                    // The optional Alias must be present on both the node and the matcher, or
                    // absent on both. An alias on only one side fails the whole match, even though
                    // Left has already matched.
                    if (tree_pres_Alias == true && AliasPropMatcher.Specified)
                    {
                        r = AliasPropMatcher.Matcher.MatchAtom(c.Alias.Value);
                    }
                    else if (tree_pres_Alias == false && AliasPropMatcher.Specified == false)
                    {
                        // Both sides lack an alias, so this step adds an empty success to the
                        // combined result.
                        r = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        r = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (r.Success == false)
                    {
                        return r;
                    }
                    result = result.Combine(r);
                    r = RightPropMatcher.MatchCompound(tree_Right);
                    if (r.Success == false)
                    {
                        return r;
                    }
                    result = result.Combine(r);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Same left, alias, right threading as the single-shot Match, but it yields every
            /// combination of alternatives. Each step receives the binding produced by the previous
            /// one. A non-Db2GtEqB input yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var prevBs = currBs;
                if (compound is Db2GtEqB c)
                {
                    var tree_Left = c.Left;
                    var tree_pres_Alias = c.Alias.HasValue;
                    var tree_Right = c.Right;
                    foreach (var r1 in LeftPropMatcher.MultiMatchCompound(tree_Left, prevBs, ctxt))
                    {
                        prevBs = r1;
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> r2_multi;
                        if (tree_pres_Alias == true && AliasPropMatcher.Specified)
                        {
                            r2_multi = AliasPropMatcher.Matcher.MultiMatchAtom(c.Alias.Value, prevBs, ctxt);
                        }
                        else if (tree_pres_Alias == false && AliasPropMatcher.Specified == false)
                        {
                            r2_multi = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(prevBs);
                        }
                        else
                        {
                            // The alias mismatch is the same for every Left alternative, so
                            // stopping the iterator here drops no valid result.
                            yield break;
                        }
                        foreach (var r2 in r2_multi)
                        {
                            prevBs = r2;
                            foreach (var r3 in RightPropMatcher.MultiMatchCompound(tree_Right, prevBs, ctxt))
                            {
                                prevBs = r3;
                                yield return prevBs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Emits "(Db2GtEqB _: (...&amp;...&amp;...))" with the Left, Alias and Right parts in
            /// binding order. Each part is wrapped in its own parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2GtEqB _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    builder.Append("@`_.Left` :");
                    LeftPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append("&");
                {
                    builder.Append("(");
                    builder.Append("@`_.Alias` :");
                    AliasPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append("&");
                {
                    builder.Append("(");
                    builder.Append("@`_.Right` :");
                    RightPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a Db2GtEqC node. The shape is the same as the Db2GtEqB matcher; only the node
        /// type that is tested and printed differs.
        /// </summary>
        public class Db2GtEqCMatcher
            : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher;
            Zenletia.Common.Tools.Matching.OptionMatcher AliasPropMatcher;
            Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher;

            public Db2GtEqCMatcher(Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher AliasPropMatcher, Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.AliasPropMatcher = AliasPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }

            /// <summary>
            /// Returns the first failing part's result as is. A missing or unexpected alias fails
            /// the match. A node of another type also fails.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is Db2GtEqC c)
                {
                    var tree_Left = c.Left;
                    var tree_pres_Alias = c.Alias.HasValue;
                    var tree_Right = c.Right;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult r;
                    r = LeftPropMatcher.MatchCompound(tree_Left);
                    if (r.Success == false)
                    {
                        return r;
                    }
                    result = result.Combine(r);
                    // Alias presence must agree between the node and the matcher. Mismatched
                    // presence is a failure, not a skipped check.
                    if (tree_pres_Alias == true && AliasPropMatcher.Specified)
                    {
                        r = AliasPropMatcher.Matcher.MatchAtom(c.Alias.Value);
                    }
                    else if (tree_pres_Alias == false && AliasPropMatcher.Specified == false)
                    {
                        r = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        r = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (r.Success == false)
                    {
                        return r;
                    }
                    result = result.Combine(r);
                    r = RightPropMatcher.MatchCompound(tree_Right);
                    if (r.Success == false)
                    {
                        return r;
                    }
                    result = result.Combine(r);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Yields every Left, Alias, Right binding combination in nested order. The binding
            /// produced by each step feeds the next step.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var prevBs = currBs;
                if (compound is Db2GtEqC c)
                {
                    var tree_Left = c.Left;
                    var tree_pres_Alias = c.Alias.HasValue;
                    var tree_Right = c.Right;
                    foreach (var r1 in LeftPropMatcher.MultiMatchCompound(tree_Left, prevBs, ctxt))
                    {
                        prevBs = r1;
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> r2_multi;
                        if (tree_pres_Alias == true && AliasPropMatcher.Specified)
                        {
                            r2_multi = AliasPropMatcher.Matcher.MultiMatchAtom(c.Alias.Value, prevBs, ctxt);
                        }
                        else if (tree_pres_Alias == false && AliasPropMatcher.Specified == false)
                        {
                            r2_multi = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(prevBs);
                        }
                        else
                        {
                            // An alias mismatch is independent of the Left result, so ending the
                            // enumeration here loses nothing.
                            yield break;
                        }
                        foreach (var r2 in r2_multi)
                        {
                            prevBs = r2;
                            foreach (var r3 in RightPropMatcher.MultiMatchCompound(tree_Right, prevBs, ctxt))
                            {
                                prevBs = r3;
                                yield return prevBs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// The printed pattern names Db2GtEqC. Its parts must follow the order in which they
            /// are matched.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2GtEqC _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    builder.Append("@`_.Left` :");
                    LeftPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append("&");
                {
                    builder.Append("(");
                    builder.Append("@`_.Alias` :");
                    AliasPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append("&");
                {
                    builder.Append("(");
                    builder.Append("@`_.Right` :");
                    RightPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a Db2LtEqB node by its Left operand, its optional Alias, and its Right operand,
        /// in that order.
        /// </summary>
        public class Db2LtEqBMatcher
            : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher;
            Zenletia.Common.Tools.Matching.OptionMatcher AliasPropMatcher;
            Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher;

            public Db2LtEqBMatcher(Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher AliasPropMatcher, Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.AliasPropMatcher = AliasPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }

            /// <summary>
            /// Short-circuits on the first failing part and returns that part's result. An input
            /// that is not a Db2LtEqB fails.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is Db2LtEqB c)
                {
                    var tree_Left = c.Left;
                    var tree_pres_Alias = c.Alias.HasValue;
                    var tree_Right = c.Right;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult r;
                    r = LeftPropMatcher.MatchCompound(tree_Left);
                    if (r.Success == false)
                    {
                        return r;
                    }
                    result = result.Combine(r);
                    // The optional Alias matches only when the node and the matcher agree on
                    // whether it is present.
                    if (tree_pres_Alias == true && AliasPropMatcher.Specified)
                    {
                        r = AliasPropMatcher.Matcher.MatchAtom(c.Alias.Value);
                    }
                    else if (tree_pres_Alias == false && AliasPropMatcher.Specified == false)
                    {
                        r = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        r = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (r.Success == false)
                    {
                        return r;
                    }
                    result = result.Combine(r);
                    r = RightPropMatcher.MatchCompound(tree_Right);
                    if (r.Success == false)
                    {
                        return r;
                    }
                    result = result.Combine(r);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Enumerates all binding combinations. Each call receives the binding just produced by
            /// the previous step.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var prevBs = currBs;
                if (compound is Db2LtEqB c)
                {
                    var tree_Left = c.Left;
                    var tree_pres_Alias = c.Alias.HasValue;
                    var tree_Right = c.Right;
                    foreach (var r1 in LeftPropMatcher.MultiMatchCompound(tree_Left, prevBs, ctxt))
                    {
                        prevBs = r1;
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> r2_multi;
                        if (tree_pres_Alias == true && AliasPropMatcher.Specified)
                        {
                            r2_multi = AliasPropMatcher.Matcher.MultiMatchAtom(c.Alias.Value, prevBs, ctxt);
                        }
                        else if (tree_pres_Alias == false && AliasPropMatcher.Specified == false)
                        {
                            r2_multi = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(prevBs);
                        }
                        else
                        {
                            // A mismatch in alias presence rules out every result, so iteration
                            // ends immediately.
                            yield break;
                        }
                        foreach (var r2 in r2_multi)
                        {
                            prevBs = r2;
                            foreach (var r3 in RightPropMatcher.MultiMatchCompound(tree_Right, prevBs, ctxt))
                            {
                                prevBs = r3;
                                yield return prevBs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Prints the Db2LtEqB pattern with its parts joined by "&amp;" in matching order.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2LtEqB _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    builder.Append("@`_.Left` :");
                    LeftPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append("&");
                {
                    builder.Append("(");
                    builder.Append("@`_.Alias` :");
                    AliasPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append("&");
                {
                    builder.Append("(");
                    builder.Append("@`_.Right` :");
                    RightPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a Db2LtEqC node. Its structure matches the other comparison matchers: Left,
        /// optional Alias, then Right.
        /// </summary>
        public class Db2LtEqCMatcher
            : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher;
            Zenletia.Common.Tools.Matching.OptionMatcher AliasPropMatcher;
            Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher;

            public Db2LtEqCMatcher(Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher AliasPropMatcher, Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.AliasPropMatcher = AliasPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }

            /// <summary>
            /// The first failing part's result is returned directly. A node of another type fails.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is Db2LtEqC c)
                {
                    var tree_Left = c.Left;
                    var tree_pres_Alias = c.Alias.HasValue;
                    var tree_Right = c.Right;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult r;
                    r = LeftPropMatcher.MatchCompound(tree_Left);
                    if (r.Success == false)
                    {
                        return r;
                    }
                    result = result.Combine(r);
                    // Alias presence must agree on both sides. An alias on only the node or only
                    // the matcher is a failure.
                    if (tree_pres_Alias == true && AliasPropMatcher.Specified)
                    {
                        r = AliasPropMatcher.Matcher.MatchAtom(c.Alias.Value);
                    }
                    else if (tree_pres_Alias == false && AliasPropMatcher.Specified == false)
                    {
                        r = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        r = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (r.Success == false)
                    {
                        return r;
                    }
                    result = result.Combine(r);
                    r = RightPropMatcher.MatchCompound(tree_Right);
                    if (r.Success == false)
                    {
                        return r;
                    }
                    result = result.Combine(r);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Yields each Left, Alias, Right combination, threading bindings from step to step.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var prevBs = currBs;
                if (compound is Db2LtEqC c)
                {
                    var tree_Left = c.Left;
                    var tree_pres_Alias = c.Alias.HasValue;
                    var tree_Right = c.Right;
                    foreach (var r1 in LeftPropMatcher.MultiMatchCompound(tree_Left, prevBs, ctxt))
                    {
                        prevBs = r1;
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> r2_multi;
                        if (tree_pres_Alias == true && AliasPropMatcher.Specified)
                        {
                            r2_multi = AliasPropMatcher.Matcher.MultiMatchAtom(c.Alias.Value, prevBs, ctxt);
                        }
                        else if (tree_pres_Alias == false && AliasPropMatcher.Specified == false)
                        {
                            r2_multi = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(prevBs);
                        }
                        else
                        {
                            // Nothing can match once alias presence disagrees, so the iterator
                            // stops here.
                            yield break;
                        }
                        foreach (var r2 in r2_multi)
                        {
                            prevBs = r2;
                            foreach (var r3 in RightPropMatcher.MultiMatchCompound(tree_Right, prevBs, ctxt))
                            {
                                prevBs = r3;
                                yield return prevBs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Prints the Db2LtEqC pattern with its parts in the order they are bound.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2LtEqC _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    builder.Append("@`_.Left` :");
                    LeftPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append("&");
                {
                    builder.Append("(");
                    builder.Append("@`_.Alias` :");
                    AliasPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append("&");
                {
                    builder.Append("(");
                    builder.Append("@`_.Right` :");
                    RightPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a Db2PrepareInputClause by its single required Into part.
        /// </summary>
        public class Db2PrepareInputClauseMatcher
            : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            Zenletia.Common.Tools.Matching.IMatcher IntoPropMatcher;

            public Db2PrepareInputClauseMatcher(Zenletia.Common.Tools.Matching.IMatcher IntoPropMatcher)
            {
                this.IntoPropMatcher = IntoPropMatcher;
            }

            /// <summary>
            /// Succeeds only if Into matches, and returns Into's own failure otherwise. Any other
            /// node type fails.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is Db2PrepareInputClause c)
                {
                    var tree_Into = c.Into;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult r;
                    r = IntoPropMatcher.MatchCompound(tree_Into);
                    if (r.Success == false)
                    {
                        return r;
                    }
                    result = result.Combine(r);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Passes through every binding that the Into matcher produces, starting from currBs. A
            /// non-matching node type yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var currBs_ = currBs;
                if (compound is Db2PrepareInputClause c)
                {
                    var tree_Into = c.Into;
                    foreach (var r in IntoPropMatcher.MultiMatchCompound(tree_Into, currBs_, ctxt))
                    {
                        currBs_ = r;
                        yield return currBs_;
                    }
                }
            }

            /// <summary>
            /// Emits "(Db2PrepareInputClause _: ((@`_.Into` :...)))". There is no "&amp;" because
            /// the clause has only one part.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2PrepareInputClause _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    builder.Append("@`_.Into` :");
                    IntoPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a Db2PrepareOutputClause by its optional Output value followed by its required
        /// Into part.
        /// </summary>
        public class Db2PrepareOutputClauseMatcher
            : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            Zenletia.Common.Tools.Matching.OptionMatcher OutputPropMatcher;
            Zenletia.Common.Tools.Matching.IMatcher IntoPropMatcher;

            public Db2PrepareOutputClauseMatcher(Zenletia.Common.Tools.Matching.OptionMatcher OutputPropMatcher, Zenletia.Common.Tools.Matching.IMatcher IntoPropMatcher)
            {
                this.OutputPropMatcher = OutputPropMatcher;
                this.IntoPropMatcher = IntoPropMatcher;
            }

            /// <summary>
            /// Output is checked first. Its presence must agree between the node and the matcher.
            /// The first failure is returned unchanged.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is Db2PrepareOutputClause c)
                {
                    var tree_pres_Output = c.Output.HasValue;
                    var tree_Into = c.Into;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult r;
                    // Output is matched as an atom. It is matched only when both the node and the
                    // matcher have it; both absent is an empty success.
                    if (tree_pres_Output == true && OutputPropMatcher.Specified)
                    {
                        r = OutputPropMatcher.Matcher.MatchAtom(c.Output.Value);
                    }
                    else if (tree_pres_Output == false && OutputPropMatcher.Specified == false)
                    {
                        r = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        r = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (r.Success == false)
                    {
                        return r;
                    }
                    result = result.Combine(r);
                    r = IntoPropMatcher.MatchCompound(tree_Into);
                    if (r.Success == false)
                    {
                        return r;
                    }
                    result = result.Combine(r);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Output bindings feed the Into matcher, and every combination is yielded. A mismatch
            /// in Output presence yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var currBs_ = currBs;
                if (compound is Db2PrepareOutputClause c)
                {
                    var tree_pres_Output = c.Output.HasValue;
                    var tree_Into = c.Into;
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> r1_multi;
                    if (tree_pres_Output == true && OutputPropMatcher.Specified)
                    {
                        r1_multi = OutputPropMatcher.Matcher.MultiMatchAtom(c.Output.Value, currBs_, ctxt);
                    }
                    else if (tree_pres_Output == false && OutputPropMatcher.Specified == false)
                    {
                        r1_multi = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currBs_);
                    }
                    else
                    {
                        // No Into match has been attempted yet, so stopping here discards nothing.
                        yield break;
                    }
                    foreach (var r1 in r1_multi)
                    {
                        currBs_ = r1;
                        foreach (var r2 in IntoPropMatcher.MultiMatchCompound(tree_Into, currBs_, ctxt))
                        {
                            currBs_ = r2;
                            yield return currBs_;
                        }
                    }
                }
            }

            /// <summary>
            /// Prints Output before Into, which is the same order the matching uses.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2PrepareOutputClause _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    builder.Append("@`_.Output` :");
                    OutputPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append("&");
                {
                    builder.Append("(");
                    builder.Append("@`_.Into` :");
                    IntoPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class Db2PrepareStatementMatcher
            : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Only StatementName is required. Output, Input, From and StatementVariable are
            /// optional, and their presence must agree with the node when matched.
            /// </summary>
            Zenletia.Common.Tools.Matching.IMatcher StatementNamePropMatcher;
            Zenletia.Common.Tools.Matching.OptionMatcher OutputPropMatcher;
            Zenletia.Common.Tools.Matching.OptionMatcher InputPropMatcher;
            Zenletia.Common.Tools.Matching.OptionMatcher FromPropMatcher;
            Zenletia.Common.Tools.Matching.OptionMatcher StatementVariablePropMatcher;

            /// <summary>
            /// Stores the five sub-matchers exactly as passed. Arguments are positional, so their
            /// order must match the parameter list.
            /// </summary>
            public Db2PrepareStatementMatcher(Zenletia.Common.Tools.Matching.IMatcher StatementNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OutputPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher InputPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher FromPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher StatementVariablePropMatcher)
            {
                this.StatementNamePropMatcher = StatementNamePropMatcher;
                this.OutputPropMatcher = OutputPropMatcher;
                this.InputPropMatcher = InputPropMatcher;
                this.FromPropMatcher = FromPropMatcher;
                this.StatementVariablePropMatcher = StatementVariablePropMatcher;
            }
        }
#pragma warning restore CS0109
    }
}
