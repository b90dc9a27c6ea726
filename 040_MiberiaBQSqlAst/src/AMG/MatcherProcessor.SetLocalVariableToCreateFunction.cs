/*
 * Matches BQ SQL syntax-tree nodes against patterns built from nested matchers, with one type
 * matcher per node kind holding sub-matchers for the properties it checks. A type matcher first
 * tests the node's runtime type, then hands its properties, in a fixed order, to their
 * sub-matchers. Match returns one combined result and stops at the first failing property.
 * MultiMatchCompound lazily yields the binding states reachable by threading the current state
 * through the properties as nested loops. GenerateMatchinePattern writes the same structure as
 * pattern text, and an optional property passes only when the presence of its value agrees with
 * its OptionMatcher's Specified flag.
 */
namespace Miberia.BQ.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
{
    public partial class BQSetLocalVariableMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        /// <summary>
        /// Enumerates the binding states under which Lpar, VariableName, Rpar and AssignExpression
        /// all match, in that order, with each property's matcher receiving the state produced by
        /// the one before, so result counts multiply. For example, two Lpar results, one
        /// VariableName result for each, Rpar absent with its matcher unspecified, and one
        /// AssignExpression result give two yielded states. A node of any other type yields
        /// nothing, and because this is an iterator, none of it runs until the caller enumerates.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            // curr_bs is the state fed to the next property's matcher. It is overwritten at the
            // top of every loop, so each new outer element restarts from its own state and not
            // from whatever the inner loops last stored.
            Zenletia.Common.Tools.Matching.IMatchResult curr_bs = currBs;
            // The type test guards the cast below; with no else branch, other nodes end the
            // iterator with an empty sequence.
            if (compound is Miberia.BQ.Sql.Ast.BQSetLocalVariable)
            {
                Miberia.BQ.Sql.Ast.BQSetLocalVariable c = (Miberia.BQ.Sql.Ast.BQSetLocalVariable)compound;
                System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> matchResultList0;
                // Optional-property rule: a present value with a specified matcher delegates to
                // that matcher, and an absent value with an unspecified matcher passes the
                // incoming state through unchanged. Either mismatch (a value with no matcher, or a
                // matcher with no value) ends the enumeration.
                if (c.Lpar.HasValue && (LparPropMatcher.Specified))
                {
                    // Lpar is matched as an atom through MultiMatchAtom, not as a compound node.
                    matchResultList0 = LparPropMatcher.Matcher.MultiMatchAtom(c.Lpar.Value, curr_bs, ctxt);
                }
                else if ((!c.Lpar.HasValue && !(LparPropMatcher.Specified)))
                {
                    // A one-element sequence runs the loop below exactly once with the untouched
                    // state, so a property that both sides omit adds no branching.
                    matchResultList0 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(curr_bs);
                }
                else
                {
                    // No state has been yielded at this point, so the node simply fails to match.
                    yield break;
                }
                // Each Lpar result opens an independent branch of the search.
                foreach (Zenletia.Common.Tools.Matching.IMatchResult matchResultList0_elem in matchResultList0)
                {
                    curr_bs = matchResultList0_elem;
                    // VariableName is required and goes straight to its matcher, whose enumerable
                    // is created once per Lpar branch. The state reference is passed by value, so
                    // later reassignments of curr_bs do not change the input this enumerable
                    // already received.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult matchResultList1_elem in VariableNamePropMatcher.MultiMatch(0, c.VariableName, curr_bs, ctxt))
                    {
                        curr_bs = matchResultList1_elem;
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> matchResultList2;
                        // The same three-way rule, now applied to Rpar inside each VariableName
                        // branch.
                        if (c.Rpar.HasValue && (RparPropMatcher.Specified))
                        {
                            matchResultList2 = RparPropMatcher.Matcher.MultiMatchAtom(c.Rpar.Value, curr_bs, ctxt);
                        }
                        else if ((!c.Rpar.HasValue && !(RparPropMatcher.Specified)))
                        {
                            matchResultList2 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(curr_bs);
                        }
                        else
                        {
                            // This check first runs before any yield, and its outcome depends only
                            // on the node and the matcher, so a mismatch here always leaves the
                            // whole result empty.
                            yield break;
                        }
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult matchResultList2_elem in matchResultList2)
                        {
                            curr_bs = matchResultList2_elem;
                            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> matchResultList3;
                            // AssignExpression is a compound node, so its matcher can recurse into
                            // a whole sub-tree and may yield several states.
                            if (c.AssignExpression.HasValue && (AssignExpressionPropMatcher.Specified))
                            {
                                matchResultList3 = AssignExpressionPropMatcher.Matcher.MultiMatchCompound(c.AssignExpression.Value, curr_bs, ctxt);
                            }
                            else if ((!c.AssignExpression.HasValue && !(AssignExpressionPropMatcher.Specified)))
                            {
                                matchResultList3 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(curr_bs);
                            }
                            else
                            {
                                // As with Rpar, the outcome is fixed per node and matcher and is
                                // first reached before any yield, so stopping loses no results.
                                yield break;
                            }
                            foreach (Zenletia.Common.Tools.Matching.IMatchResult matchResultList3_elem in matchResultList3)
                            {
                                curr_bs = matchResultList3_elem;
                                // Every fully matched path yields its final state, and a caller
                                // that stops enumerating early skips the remaining branches.
                                yield return curr_bs;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes "(BQSetLocalVariable _: ((@`_.Lpar` :L)&amp;(@`_.VariableName` :V)&amp;(@`_.Rpar`
        /// :R)&amp;(@`_.AssignExpression` :A)))", where each sub-matcher writes its own text in the
        /// place of L, V, R and A.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("BQSetLocalVariable _");
            builder.Append(": (");
            builder.Append("(");
            // Each property clause is its own parenthesised "@`_.Name` :" prefix followed by the
            // sub-matcher's text, and clauses are separated by "&".
            builder.Append("@`_.Lpar` :");
            LparPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.VariableName` :");
            VariableNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Rpar` :");
            RparPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.AssignExpression` :");
            AssignExpressionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            // These two close the ": (" group and the leading "("; adding or removing a clause
            // must keep its own pair and the "&" separators balanced.
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches purely by node type: it has no property matchers, so any BQSpecificLanguage node
    /// succeeds and the incoming state passes through unchanged.
    /// </summary>
    public class BQSpecificLanguageMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        public BQSpecificLanguageMatcher()
        {
        }

        /// <summary>
        /// Returns a new success result for the right type and the shared Fail for anything else,
        /// with no properties to inspect.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult ret;
            if (compound is Miberia.BQ.Sql.Ast.BQSpecificLanguage)
            {
                ret = new Zenletia.Common.Tools.Matching.MatchResult(true);
            }
            else
            {
                ret = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            return ret;
        }

        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult curr_bs = currBs;
            if (compound is Miberia.BQ.Sql.Ast.BQSpecificLanguage)
            {
                // Exactly one state, the incoming one, because there is nothing to bind.
                yield return curr_bs;
            }
            else
            {
                yield break;
            }
        }

        /// <summary>
        /// Produces the fixed text "(BQSpecificLanguage _)".
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("BQSpecificLanguage _");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a BQStat node through its single required Stat property, which is matched as a
    /// compound node.
    /// </summary>
    public class BQStatMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        private Zenletia.Common.Tools.Matching.IMatcher StatPropMatcher;

        public BQStatMatcher(Zenletia.Common.Tools.Matching.IMatcher StatPropMatcher)
        {
            this.StatPropMatcher = StatPropMatcher;
        }

        /// <summary>
        /// Starts from a success result, matches Stat, and returns either Stat's own failing result
        /// or the combination of the two.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult ret;
            if (compound is Miberia.BQ.Sql.Ast.BQStat)
            {
                Miberia.BQ.Sql.Ast.BQStat c = (Miberia.BQ.Sql.Ast.BQStat)compound;
                ret = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult comp_m0;
                comp_m0 = StatPropMatcher.MatchCompound(c.Stat);
                if (!comp_m0.Success)
                {
                    // The property's own failing result is returned, not the shared Fail value.
                    return comp_m0;
                }
                ret = ret.Combine(comp_m0);
            }
            else
            {
                ret = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            return ret;
        }

        /// <summary>
        /// Yields exactly the states the Stat matcher yields, in its order. There is no else
        /// branch, so a node of another type yields none.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult curr_bs = currBs;
            if (compound is Miberia.BQ.Sql.Ast.BQStat)
            {
                Miberia.BQ.Sql.Ast.BQStat c = (Miberia.BQ.Sql.Ast.BQStat)compound;
                foreach (Zenletia.Common.Tools.Matching.IMatchResult comp_m0 in StatPropMatcher.MultiMatchCompound(c.Stat, curr_bs, ctxt))
                {
                    curr_bs = comp_m0;
                    yield return curr_bs;
                }
            }
        }

        /// <summary>
        /// Produces "(BQStat _: ((@`_.Stat` :S)))", with the Stat matcher's text in the place of S.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("BQStat _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Stat` :");
            StatPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches BQSystemVariableName with a required Name atom, an optional Dot atom and an optional
    /// Right compound, checked in that order.
    /// </summary>
    public class BQSystemVariableNameMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
        /// <summary>
        /// Dot and Right are OptionMatchers because the node's Dot and Right may be absent; Name
        /// uses a plain matcher and is always checked.
        /// </summary>
        private Zenletia.Common.Tools.Matching.OptionMatcher DotPropMatcher;
        private Zenletia.Common.Tools.Matching.OptionMatcher RightPropMatcher;

        public BQSystemVariableNameMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DotPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher RightPropMatcher)
        {
            this.NamePropMatcher = NamePropMatcher;
            this.DotPropMatcher = DotPropMatcher;
            this.RightPropMatcher = RightPropMatcher;
        }

        /// <summary>
        /// Fails fast in property order. For example, a node that has a Dot while DotPropMatcher is
        /// unspecified returns Fail after Name has already matched, and Right is never examined.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult ret;
            if (compound is Miberia.BQ.Sql.Ast.BQSystemVariableName)
            {
                Miberia.BQ.Sql.Ast.BQSystemVariableName c = (Miberia.BQ.Sql.Ast.BQSystemVariableName)compound;
                ret = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult comp_m0;
                // Name is matched as an atom, unlike Right, which is matched as a compound.
                comp_m0 = NamePropMatcher.MatchAtom(c.Name);
                if (!comp_m0.Success)
                {
                    return comp_m0;
                }
                ret = ret.Combine(comp_m0);
                // The single-result form of the optional rule: a mismatch becomes Fail here
                // instead of ending an iterator.
                if (c.Dot.HasValue && (DotPropMatcher.Specified))
                {
                    comp_m0 = DotPropMatcher.Matcher.MatchAtom(c.Dot.Value);
                }
                else if ((!c.Dot.HasValue && !(DotPropMatcher.Specified)))
                {
                    // A bare success result lets the shared success check and Combine below run
                    // the same way whether or not Dot was matched.
                    comp_m0 = new Zenletia.Common.Tools.Matching.MatchResult(true);
                }
                else
                {
                    comp_m0 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                // One failure check serves all three branches, so a Fail from a presence mismatch
                // is returned here.
                if (!comp_m0.Success)
                {
                    return comp_m0;
                }
                ret = ret.Combine(comp_m0);
                if (c.Right.HasValue && (RightPropMatcher.Specified))
                {
                    comp_m0 = RightPropMatcher.Matcher.MatchCompound(c.Right.Value);
                }
                else if ((!c.Right.HasValue && !(RightPropMatcher.Specified)))
                {
                    comp_m0 = new Zenletia.Common.Tools.Matching.MatchResult(true);
                }
                else
                {
                    comp_m0 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                if (!comp_m0.Success)
                {
                    return comp_m0;
                }
                ret = ret.Combine(comp_m0);
            }
            else
            {
                ret = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            return ret;
        }

        /// <summary>
        /// Threads the state through Name, then Dot, then Right, and yields one state for each
        /// complete path.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult curr_bs = currBs;
            if (compound is Miberia.BQ.Sql.Ast.BQSystemVariableName)
            {
                Miberia.BQ.Sql.Ast.BQSystemVariableName c = (Miberia.BQ.Sql.Ast.BQSystemVariableName)compound;
                foreach (Zenletia.Common.Tools.Matching.IMatchResult matchResultList0_elem in NamePropMatcher.MultiMatchAtom(c.Name, curr_bs, ctxt))
                {
                    curr_bs = matchResultList0_elem;
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> matchResultList1;
                    if (c.Dot.HasValue && (DotPropMatcher.Specified))
                    {
                        matchResultList1 = DotPropMatcher.Matcher.MultiMatchAtom(c.Dot.Value, curr_bs, ctxt);
                    }
                    else if ((!c.Dot.HasValue && !(DotPropMatcher.Specified)))
                    {
                        matchResultList1 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(curr_bs);
                    }
                    else
                    {
                        // Leaving the Name loop ends the iterator because nothing follows it, so
                        // this has the same effect as yield break. The Dot outcome is fixed per
                        // node and matcher and is first reached before any yield, so the result is
                        // empty.
                        break;
                    }
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult matchResultList1_elem in matchResultList1)
                    {
                        curr_bs = matchResultList1_elem;
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> matchResultList2;
                        if (c.Right.HasValue && (RightPropMatcher.Specified))
                        {
                            matchResultList2 = RightPropMatcher.Matcher.MultiMatchCompound(c.Right.Value, curr_bs, ctxt);
                        }
                        else if ((!c.Right.HasValue && !(RightPropMatcher.Specified)))
                        {
                            matchResultList2 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(curr_bs);
                        }
                        else
                        {
                            // As with Dot, a Right mismatch is decided before anything is yielded,
                            // so the node yields no states.
                            yield break;
                        }
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult matchResultList2_elem in matchResultList2)
                        {
                            curr_bs = matchResultList2_elem;
                            yield return curr_bs;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Produces "(BQSystemVariableName _: ((@`_.Name` :N)&amp;(@`_.Dot` :D)&amp;(@`_.Right`
        /// :R)))", with each sub-matcher's text in the place of N, D and R.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("BQSystemVariableName _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Name` :");
            NamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Dot` :");
            DotPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Right` :");
            RightPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a parameter declaration whose ParameterMode and Name are optional compounds and
    /// whose ColumnType is a required compound.
    /// </summary>
    public class BQAggregateParameterDeclarationMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        private Zenletia.Common.Tools.Matching.OptionMatcher ParameterModePropMatcher;
        private Zenletia.Common.Tools.Matching.OptionMatcher NamePropMatcher;
        private Zenletia.Common.Tools.Matching.IMatcher ColumnTypePropMatcher;

        public BQAggregateParameterDeclarationMatcher(Zenletia.Common.Tools.Matching.OptionMatcher ParameterModePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ColumnTypePropMatcher)
        {
            this.ParameterModePropMatcher = ParameterModePropMatcher;
            this.NamePropMatcher = NamePropMatcher;
            this.ColumnTypePropMatcher = ColumnTypePropMatcher;
        }

        /// <summary>
        /// For example, with ParameterMode absent and its matcher unspecified, that step is a bare
        /// success; a present Name with a specified matcher is delegated; and if ColumnType then
        /// fails, ColumnType's result is returned.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult ret;
            if (compound is Miberia.BQ.Sql.Ast.BQAggregateParameterDeclaration)
            {
                Miberia.BQ.Sql.Ast.BQAggregateParameterDeclaration c = (Miberia.BQ.Sql.Ast.BQAggregateParameterDeclaration)compound;
                ret = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult comp_m0;
                if (c.ParameterMode.HasValue && (ParameterModePropMatcher.Specified))
                {
                    comp_m0 = ParameterModePropMatcher.Matcher.MatchCompound(c.ParameterMode.Value);
                }
                else if ((!c.ParameterMode.HasValue && !(ParameterModePropMatcher.Specified)))
                {
                    comp_m0 = new Zenletia.Common.Tools.Matching.MatchResult(true);
                }
                else
                {
                    comp_m0 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                if (!comp_m0.Success)
                {
                    return comp_m0;
                }
                ret = ret.Combine(comp_m0);
                if (c.Name.HasValue && (NamePropMatcher.Specified))
                {
                    comp_m0 = NamePropMatcher.Matcher.MatchCompound(c.Name.Value);
                }
                else if ((!c.Name.HasValue && !(NamePropMatcher.Specified)))
                {
                    comp_m0 = new Zenletia.Common.Tools.Matching.MatchResult(true);
                }
                else
                {
                    comp_m0 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                if (!comp_m0.Success)
                {
                    return comp_m0;
                }
                ret = ret.Combine(comp_m0);
                // ColumnType has no presence check and is always handed to its matcher.
                comp_m0 = ColumnTypePropMatcher.MatchCompound(c.ColumnType);
                if (!comp_m0.Success)
                {
                    return comp_m0;
                }
                ret = ret.Combine(comp_m0);
            }
            else
            {
                ret = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            return ret;
        }

        /// <summary>
        /// Nests ParameterMode, Name and ColumnType in that order, so the number of yielded states
        /// is the sum, over every ParameterMode and Name branch, of the ColumnType results.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult curr_bs = currBs;
            if (compound is Miberia.BQ.Sql.Ast.BQAggregateParameterDeclaration)
            {
                Miberia.BQ.Sql.Ast.BQAggregateParameterDeclaration c = (Miberia.BQ.Sql.Ast.BQAggregateParameterDeclaration)compound;
                System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> matchResultList0;
                if (c.ParameterMode.HasValue && (ParameterModePropMatcher.Specified))
                {
                    matchResultList0 = ParameterModePropMatcher.Matcher.MultiMatchCompound(c.ParameterMode.Value, curr_bs, ctxt);
                }
                else if ((!c.ParameterMode.HasValue && !(ParameterModePropMatcher.Specified)))
                {
                    matchResultList0 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(curr_bs);
                }
                else
                {
                    // The ParameterMode rule runs before any loop, so a mismatch ends the iterator
                    // with nothing yielded.
                    yield break;
                }
                foreach (Zenletia.Common.Tools.Matching.IMatchResult matchResultList0_elem in matchResultList0)
                {
                    curr_bs = matchResultList0_elem;
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> matchResultList1;
                    if (c.Name.HasValue && (NamePropMatcher.Specified))
                    {
                        matchResultList1 = NamePropMatcher.Matcher.MultiMatchCompound(c.Name.Value, curr_bs, ctxt);
                    }
                    else if ((!c.Name.HasValue && !(NamePropMatcher.Specified)))
                    {
                        matchResultList1 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(curr_bs);
                    }
                    else
                    {
                        // Breaking out of the ParameterMode loop ends the iterator, since nothing
                        // follows it. Name's outcome is fixed and is first reached before any
                        // yield, so a mismatch leaves the result empty.
                        break;
                    }
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult matchResultList1_elem in matchResultList1)
                    {
                        curr_bs = matchResultList1_elem;
                        // ColumnType is enumerated afresh in each Name branch, starting from that
                        // branch's state.
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult matchResultList2_elem in ColumnTypePropMatcher.MultiMatchCompound(c.ColumnType, curr_bs, ctxt))
                        {
                            curr_bs = matchResultList2_elem;
                            yield return curr_bs;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Produces "(BQAggregateParameterDeclaration _: ((@`_.ParameterMode` :P)&amp;(@`_.Name`
        /// :N)&amp;(@`_.ColumnType` :C)))", with each sub-matcher's text in the place of P, N and
        /// C.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("BQAggregateParameterDeclaration _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.ParameterMode` :");
            ParameterModePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Name` :");
            NamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.ColumnType` :");
            ColumnTypePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches purely by node type, like the BQSpecificLanguage matcher; the incoming state passes
    /// through unchanged.
    /// </summary>
    public class BQAggregateStartOptionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        public BQAggregateStartOptionMatcher()
        {
        }

        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult ret;
            // The node has no property matchers, so the type test alone decides the result.
            if (compound is Miberia.BQ.Sql.Ast.BQAggregateStartOption)
            {
                ret = new Zenletia.Common.Tools.Matching.MatchResult(true);
            }
            else
            {
                ret = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            return ret;
        }

        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult curr_bs = currBs;
            if (compound is Miberia.BQ.Sql.Ast.BQAggregateStartOption)
            {
                // Exactly one state is yielded, and it is the one that came in.
                yield return curr_bs;
            }
            else
            {
                yield break;
            }
        }

        /// <summary>
        /// Produces the fixed text "(BQAggregateStartOption _)".
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("BQAggregateStartOption _");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a BQConnectionClause node through its single required Path property, which is
    /// matched as a compound node.
    /// </summary>
    public class BQConnectionClauseMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        private Zenletia.Common.Tools.Matching.IMatcher PathPropMatcher;

        public BQConnectionClauseMatcher(Zenletia.Common.Tools.Matching.IMatcher PathPropMatcher)
        {
            this.PathPropMatcher = PathPropMatcher;
        }

        /// <summary>
        /// Returns Path's own failing result unchanged, or the success result combined with it.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult ret;
            if (compound is Miberia.BQ.Sql.Ast.BQConnectionClause)
            {
                Miberia.BQ.Sql.Ast.BQConnectionClause c = (Miberia.BQ.Sql.Ast.BQConnectionClause)compound;
                ret = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult comp_m0;
                comp_m0 = PathPropMatcher.MatchCompound(c.Path);
                if (!comp_m0.Success)
                {
                    return comp_m0;
                }
                ret = ret.Combine(comp_m0);
            }
            else
            {
                ret = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            return ret;
        }

        /// <summary>
        /// Passes through exactly the states the Path matcher yields; a node of another type yields
        /// none.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult curr_bs = currBs;
            if (compound is Miberia.BQ.Sql.Ast.BQConnectionClause)
            {
                Miberia.BQ.Sql.Ast.BQConnectionClause c = (Miberia.BQ.Sql.Ast.BQConnectionClause)compound;
                foreach (Zenletia.Common.Tools.Matching.IMatchResult comp_m0 in PathPropMatcher.MultiMatchCompound(c.Path, curr_bs, ctxt))
                {
                    curr_bs = comp_m0;
                    yield return curr_bs;
                }
            }
        }

        /// <summary>
        /// Produces "(BQConnectionClause _: ((@`_.Path` :P)))", with the Path matcher's text in the
        /// place of P.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("BQConnectionClause _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Path` :");
            PathPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    public partial class BQCreateFunctionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        /// <summary>
        /// FunctionStart and SchemaQualifiedRoutineName use plain matchers, so the property is
        /// always handed to them.
        /// </summary>
        private Zenletia.Common.Tools.Matching.IMatcher FunctionStartPropMatcher;
        private Zenletia.Common.Tools.Matching.IMatcher SchemaQualifiedRoutineNamePropMatcher;
        /// <summary>
        /// OptionMatchers pair a Specified flag with an inner matcher for properties whose value
        /// may be absent.
        /// </summary>
        private Zenletia.Common.Tools.Matching.OptionMatcher ParameterListPropMatcher;
        private Zenletia.Common.Tools.Matching.OptionMatcher ReturnsClausePropMatcher;
        /// <summary>
        /// Sequence matcher over the Specs list, whose elements are ISqlRoutineCharacteristic.
        /// </summary>
        private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.ISqlRoutineCharacteristic> SpecsPropMatcher;
        private Zenletia.Common.Tools.Matching.OptionMatcher DispathClausePropMatcher;
        private Zenletia.Common.Tools.Matching.OptionMatcher BodyPropMatcher;
        /// <summary>
        /// Sequence matcher over the Options list, which has the same element type as Specs.
        /// </summary>
        private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.ISqlRoutineCharacteristic> OptionsPropMatcher;

        /// <summary>
        /// Only stores the eight matchers. The parameter type decides how each property is treated:
        /// IMatcher for a property that is always present, OptionMatcher for one that may be
        /// absent, and ISeqMatcher for lists of routine characteristics.
        /// </summary>
        public BQCreateFunctionMatcher(Zenletia.Common.Tools.Matching.IMatcher FunctionStartPropMatcher, Zenletia.Common.Tools.Matching.IMatcher SchemaQualifiedRoutineNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ParameterListPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ReturnsClausePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.ISqlRoutineCharacteristic> SpecsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DispathClausePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher BodyPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.ISqlRoutineCharacteristic> OptionsPropMatcher)
        {
            this.FunctionStartPropMatcher = FunctionStartPropMatcher;
            this.SchemaQualifiedRoutineNamePropMatcher = SchemaQualifiedRoutineNamePropMatcher;
            this.ParameterListPropMatcher = ParameterListPropMatcher;
            this.ReturnsClausePropMatcher = ReturnsClausePropMatcher;
            this.SpecsPropMatcher = SpecsPropMatcher;
            this.DispathClausePropMatcher = DispathClausePropMatcher;
            this.BodyPropMatcher = BodyPropMatcher;
            this.OptionsPropMatcher = OptionsPropMatcher;
        }
    }
}
