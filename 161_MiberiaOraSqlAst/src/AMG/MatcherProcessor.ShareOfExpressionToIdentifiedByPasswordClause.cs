/*
 * Structural matchers for Oracle SQL syntax-tree nodes, one nested class per node type. Each class
 * first checks a compound's runtime type and then matches its properties against matchers supplied
 * at construction. Match makes one deterministic pass: properties are tried in declaration order,
 * the first failing result is returned as is, and successes are folded into an accumulator with
 * Combine. MultiMatchCompound is an iterator that threads the current bindings through each
 * property matcher in the same order, nesting one foreach per property so every combination of
 * alternatives is yielded. GenerateMatchinePattern writes the matching textual pattern by
 * recursing into each property matcher.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraWithInLevelParentAcrossMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Single-result match. Any other node type gives MatchResult.Fail. Otherwise the
            /// Clause choice decides the outcome: either its failing result is returned, or the
            /// success accumulator is combined with its result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraWithInLevelParentAcross)
                {
                    OraWithInLevelParentAcross cobj = (OraWithInLevelParentAcross)compound;

                    // The accumulator starts as a plain success so Combine has something to merge
                    // into. With a single property, the final result is this success merged with
                    // Clause's result.
                    IMatchResult b = new MatchResult(true);
                    IMatchResult temp;
                    // The node's Clause kind must equal the kind the choice matcher expects, and a
                    // mismatch fails without calling the inner matcher. Example: a node with
                    // Clause.Kind 2 checked against ClausePropMatcher.Kind 1 goes straight to
                    // Fail.
                    if (cobj.Clause.Kind == ClausePropMatcher.Kind)
                    {
                        // Kind 1 carries an atom in Value1 and is matched with MatchAtom; kind 2
                        // carries a compound in Value2 and is matched with MatchCompound. Any
                        // other kind value fails even when node and matcher agree on it.
                        if (cobj.Clause.Kind == 1)
                        {
                            temp = ClausePropMatcher.Matcher.MatchAtom(cobj.Clause.Value1);
                        }
                        else if (cobj.Clause.Kind == 2)
                        {
                            temp = ClausePropMatcher.Matcher.MatchCompound(cobj.Clause.Value2);
                        }
                        else
                        {
                            temp = MatchResult.Fail;
                        }
                    }
                    else
                    {
                        temp = MatchResult.Fail;
                    }
                    // On success, execution falls through to Combine. On failure, the inner result
                    // itself is returned rather than MatchResult.Fail, so whatever that result
                    // carries reaches the caller.
                    if (temp.Success) ;
                    else
                    {
                        return temp;
                    }
                    b = b.Combine( temp );
                    return b;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Enumerates every way the node can match, starting from the bindings already in
            /// currBs. It yields nothing for a different node type or a Clause kind mismatch, and
            /// otherwise passes each result of the inner multi-matcher straight through.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // b carries the bindings handed to the inner matcher; each yielded result replaces
                // it.
                IMatchResult b = currBs;
                                if (compound is OraWithInLevelParentAcross)
                {
                    OraWithInLevelParentAcross cobj = (OraWithInLevelParentAcross)compound;
                    if (cobj.Clause.Kind == ClausePropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> temp;
                        if (cobj.Clause.Kind == 1)
                        {
                            temp = ClausePropMatcher.Matcher.MultiMatchAtom(cobj.Clause.Value1, b, ctxt);
                        }
                        else if (cobj.Clause.Kind == 2)
                        {
                            temp = ClausePropMatcher.Matcher.MultiMatchCompound(cobj.Clause.Value2, b, ctxt);
                        }
                        else
                        {
                            // An unrecognised kind ends the sequence empty, which is the
                            // multi-match equivalent of returning Fail.
                            yield break;
                        }
                        {
                            // Results are produced lazily, so a caller that stops enumerating
                            // early leaves the remaining alternatives of the inner matcher
                            // unexplored.
                            foreach (IMatchResult temp1 in temp)
                            {
                                b = temp1;
                                yield return b;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// With inner pattern P the output is (OraWithInLevelParentAcross _: ((@`_.Clause`
            /// :P))). Three parentheses are opened before the property and three are closed after
            /// it, so the text stays balanced.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraWithInLevelParentAcross _");
                builder.Append(": (");
                builder.Append("(");
                    builder.Append("@`_.Clause` :");
                    ClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OraShareOfExpression only when both its CalMeasExpr and its ShareClause
        /// compounds match their own matchers, checked in that order.
        /// </summary>
        public class OraShareOfExpressionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Applied to the node's CalMeasExpr compound. Both property matchers here are called
            /// through their compound entry points only.
            /// </summary>
            private IMatcher CalMeasExprPropMatcher;
            private IMatcher ShareClausePropMatcher;
                        /// <summary>
                        /// The argument order fixes which matcher applies to which property: the
                        /// first goes to CalMeasExpr, the second to ShareClause.
                        /// </summary>
                        public OraShareOfExpressionMatcher(IMatcher CalMeasExprPropMatcher, IMatcher ShareClausePropMatcher)
            {
                this.CalMeasExprPropMatcher = CalMeasExprPropMatcher;
                this.ShareClausePropMatcher = ShareClausePropMatcher;
            }
            
            /// <summary>
            /// CalMeasExpr is checked before ShareClause. If CalMeasExpr fails, ShareClause is
            /// never examined and the CalMeasExpr failure is what the caller receives.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraShareOfExpression)
                {
                    OraShareOfExpression cobj = (OraShareOfExpression)compound;

                    IMatchResult b = new MatchResult(true);
                    IMatchResult temp;
                    temp = CalMeasExprPropMatcher.MatchCompound(cobj.CalMeasExpr);
                    if (temp.Success) ;
                    else
                    {
                        return temp;
                    }
                    // Combine merges the CalMeasExpr success into the accumulator before
                    // ShareClause is tried, so the final result reflects both properties.
                    b = b.Combine( temp );
                    temp = ShareClausePropMatcher.MatchCompound(cobj.ShareClause);
                    if (temp.Success) ;
                    else
                    {
                        return temp;
                    }
                    b = b.Combine( temp );
                    return b;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// For each result of matching CalMeasExpr, ShareClause is matched starting from that
            /// result, and every ShareClause result is yielded. Example: two CalMeasExpr results,
            /// each followed by three ShareClause results, give six yields. A step with no results
            /// cuts off that branch.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult b = currBs;
                                if (compound is OraShareOfExpression)
                {
                    OraShareOfExpression cobj = (OraShareOfExpression)compound;
                    {
                        foreach (IMatchResult temp in CalMeasExprPropMatcher.MultiMatchCompound(cobj.CalMeasExpr, b, ctxt))
                        {
                            // b is set to the outer result before the inner call, so ShareClause
                            // starts from the bindings CalMeasExpr produced rather than from the
                            // original currBs.
                            b = temp;
                            {
                                foreach (IMatchResult temp1 in ShareClausePropMatcher.MultiMatchCompound(cobj.ShareClause, b, ctxt))
                                {
                                    b = temp1;
                                    yield return b;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// The two property patterns are joined by &amp; inside the outer parentheses, for
            /// example (OraShareOfExpression _: ((@`_.CalMeasExpr` :A)&amp;(@`_.ShareClause` :B)))
            /// for inner patterns A and B.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraShareOfExpression _");
                builder.Append(": (");
                builder.Append("(");
                    builder.Append("@`_.CalMeasExpr` :");
                    CalMeasExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                    builder.Append("@`_.ShareClause` :");
                    ShareClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OraWithInLevelParentAncestor through its single WithValue choice property,
        /// using the same kind rules as the Clause choice above.
        /// </summary>
        public class OraWithInLevelParentAncestorMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Its Kind selects the expected alternative, where 1 means an atom and 2 means a
            /// compound, and its Matcher matches the selected value.
            /// </summary>
            private ChoiceMatcher WithValuePropMatcher;
                        public OraWithInLevelParentAncestorMatcher(ChoiceMatcher WithValuePropMatcher)
            {
                this.WithValuePropMatcher = WithValuePropMatcher;
            }
            
            /// <summary>
            /// Returns MatchResult.Fail for other node types. Otherwise it returns the WithValue
            /// result, combined with the initial success when that result succeeded.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraWithInLevelParentAncestor)
                {
                    OraWithInLevelParentAncestor cobj = (OraWithInLevelParentAncestor)compound;

                    IMatchResult b = new MatchResult(true);
                    IMatchResult temp;
                    // A node whose WithValue kind differs from the choice matcher's kind fails
                    // here without calling the inner matcher.
                    if (cobj.WithValue.Kind == WithValuePropMatcher.Kind)
                    {
                        if (cobj.WithValue.Kind == 1)
                        {
                            temp = WithValuePropMatcher.Matcher.MatchAtom(cobj.WithValue.Value1);
                        }
                        else if (cobj.WithValue.Kind == 2)
                        {
                            temp = WithValuePropMatcher.Matcher.MatchCompound(cobj.WithValue.Value2);
                        }
                        else
                        {
                            temp = MatchResult.Fail;
                        }
                    }
                    else
                    {
                        temp = MatchResult.Fail;
                    }
                    // A failing WithValue result is returned unchanged, and only a success reaches
                    // Combine.
                    if (temp.Success) ;
                    else
                    {
                        return temp;
                    }
                    b = b.Combine( temp );
                    return b;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Yields each result of multi-matching the WithValue alternative from currBs. The
            /// sequence is empty for a different node type, a kind mismatch or an unrecognised
            /// kind.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult b = currBs;
                                if (compound is OraWithInLevelParentAncestor)
                {
                    OraWithInLevelParentAncestor cobj = (OraWithInLevelParentAncestor)compound;
                    if (cobj.WithValue.Kind == WithValuePropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> temp;
                        if (cobj.WithValue.Kind == 1)
                        {
                            temp = WithValuePropMatcher.Matcher.MultiMatchAtom(cobj.WithValue.Value1, b, ctxt);
                        }
                        else if (cobj.WithValue.Kind == 2)
                        {
                            temp = WithValuePropMatcher.Matcher.MultiMatchCompound(cobj.WithValue.Value2, b, ctxt);
                        }
                        else
                        {
                            // Ends the enumeration before anything is yielded, so callers see no
                            // match at all.
                            yield break;
                        }
                        {
                            // Each inner result is passed on as is; this method adds no bindings
                            // of its own.
                            foreach (IMatchResult temp1 in temp)
                            {
                                b = temp1;
                                yield return b;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Emits (OraWithInLevelParentAncestor _: ((@`_.WithValue` :P)), with the choice
            /// matcher supplying P.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraWithInLevelParentAncestor _");
                builder.Append(": (");
                builder.Append("(");
                    builder.Append("@`_.WithValue` :");
                    WithValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OraExprList by handing its whole ExprList to a sequence matcher.
        /// </summary>
        public class OraExprListMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher over SqlExpr elements. It receives the list together with a leading
            /// 0 argument in both Match and MultiMatch.
            /// </summary>
            private ISeqMatcher<SqlExpr> ExprListPropMatcher;
                        public OraExprListMatcher(ISeqMatcher<SqlExpr> ExprListPropMatcher)
            {
                this.ExprListPropMatcher = ExprListPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraExprList)
                {
                    OraExprList cobj = (OraExprList)compound;

                    IMatchResult b = new MatchResult(true);
                    IMatchResult temp;
                    // The whole list is passed with 0, so whether an empty or partial list matches
                    // is decided entirely by the sequence matcher.
                    temp = ExprListPropMatcher.Match(0, cobj.ExprList);
                    if (temp.Success) ;
                    else
                    {
                        return temp;
                    }
                    b = b.Combine( temp );
                    return b;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Yields every result the sequence matcher produces for the list from currBs, and
            /// nothing when the node is not an OraExprList.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult b = currBs;
                                if (compound is OraExprList)
                {
                    OraExprList cobj = (OraExprList)compound;
                    {
                        // The same 0 argument as in Match keeps single and multi matching
                        // consistent over the list.
                        foreach (IMatchResult temp in ExprListPropMatcher.MultiMatch(0, cobj.ExprList, b, ctxt))
                        {
                            b = temp;
                            yield return b;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes (OraExprList _: ((@`_.ExprList` :S)), where S is the sequence matcher's own
            /// pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraExprList _");
                builder.Append(": (");
                builder.Append("(");
                    builder.Append("@`_.ExprList` :");
                    ExprListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OraForceString through its String property, which is treated as an atom
        /// rather than a compound.
        /// </summary>
        public class OraForceStringMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Called through MatchAtom and MultiMatchAtom, since String is an atom value.
            /// </summary>
            private IMatcher StringPropMatcher;
                        public OraForceStringMatcher(IMatcher StringPropMatcher)
            {
                this.StringPropMatcher = StringPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraForceString)
                {
                    OraForceString cobj = (OraForceString)compound;

                    IMatchResult b = new MatchResult(true);
                    IMatchResult temp;
                    // The only property check: its failure is returned directly, and its success
                    // is merged into the accumulator.
                    temp = StringPropMatcher.MatchAtom(cobj.String);
                    if (temp.Success) ;
                    else
                    {
                        return temp;
                    }
                    b = b.Combine( temp );
                    return b;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Passes through each atom multi-match result for String, starting from currBs. A node
            /// of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult b = currBs;
                                if (compound is OraForceString)
                {
                    OraForceString cobj = (OraForceString)compound;
                    {
                        foreach (IMatchResult temp in StringPropMatcher.MultiMatchAtom(cobj.String, b, ctxt))
                        {
                            b = temp;
                            yield return b;
                        }
                    }
                }
            }

            /// <summary>
            /// For an inner pattern P the text becomes (OraForceString _: ((@`_.String` :P))), with
            /// three opening and three closing parentheses around the property.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraForceString _");
                builder.Append(": (");
                builder.Append("(");
                    builder.Append("@`_.String` :");
                    StringPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OraForUpdateClause across five properties in a fixed order: LockStrength, Of,
        /// Expr, NameSequence and NowaitWaitSkipLocked. Of, Expr and NowaitWaitSkipLocked are
        /// optional.
        /// </summary>
        public class OraForUpdateClauseMatcher : BaseTypeMatcher
        {
            private IMatcher LockStrengthPropMatcher;
            /// <summary>
            /// Option matchers: Specified tells whether the pattern expects the property to be
            /// present, and Matcher is used only when the node and the pattern both have it.
            /// </summary>
            private OptionMatcher OfPropMatcher;
            private OptionMatcher ExprPropMatcher;
            /// <summary>
            /// Sequence matcher applied to the whole NameSequence list with a leading 0 argument.
            /// </summary>
            private ISeqMatcher<SqlName> NameSequencePropMatcher;
            private OptionMatcher NowaitWaitSkipLockedPropMatcher;
                        /// <summary>
                        /// Parameters are stored in property order, so a matcher swapped in the
                        /// argument list is applied to the wrong property.
                        /// </summary>
                        public OraForUpdateClauseMatcher(IMatcher LockStrengthPropMatcher, OptionMatcher OfPropMatcher, OptionMatcher ExprPropMatcher, ISeqMatcher<SqlName> NameSequencePropMatcher, OptionMatcher NowaitWaitSkipLockedPropMatcher)
            {
                this.LockStrengthPropMatcher = LockStrengthPropMatcher;
                this.OfPropMatcher = OfPropMatcher;
                this.ExprPropMatcher = ExprPropMatcher;
                this.NameSequencePropMatcher = NameSequencePropMatcher;
                this.NowaitWaitSkipLockedPropMatcher = NowaitWaitSkipLockedPropMatcher;
            }
            
            /// <summary>
            /// Checks each property in turn and stops at the first failure, returning that failure.
            /// Later properties are not evaluated once an earlier one fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraForUpdateClause)
                {
                    OraForUpdateClause cobj = (OraForUpdateClause)compound;

                    IMatchResult b = new MatchResult(true);
                    IMatchResult temp;
                    temp = LockStrengthPropMatcher.MatchCompound(cobj.LockStrength);
                    if (temp.Success) ;
                    else
                    {
                        return temp;
                    }
                    b = b.Combine( temp );
                    // Option rule: a value present together with a specified matcher is matched as
                    // an atom. Both absent succeeds. A value present with no matcher specified, or
                    // the reverse, fails. Example: Of has no value but OfPropMatcher.Specified is
                    // true, so the result is Fail.
                    if ((cobj.Of.HasValue) && (OfPropMatcher.Specified))
                    {
                        temp = OfPropMatcher.Matcher.MatchAtom(cobj.Of.Value);
                    }
                    else if ((!cobj.Of.HasValue) && (!OfPropMatcher.Specified))
                    {
                        // Both sides absent counts as a plain success that contributes nothing new
                        // to the accumulator.
                        temp = new MatchResult(true);
                    }
                    else
                    {
                        temp = MatchResult.Fail;
                    }
                    if (temp.Success) ;
                    else
                    {
                        return temp;
                    }
                    b = b.Combine( temp );
                    // Expr follows the same option rule as Of, but its value is a compound, so
                    // MatchCompound is used instead of MatchAtom.
                    if ((cobj.Expr.HasValue) && (ExprPropMatcher.Specified))
                    {
                        temp = ExprPropMatcher.Matcher.MatchCompound(cobj.Expr.Value);
                    }
                    else if ((!cobj.Expr.HasValue) && (!ExprPropMatcher.Specified))
                    {
                        temp = new MatchResult(true);
                    }
                    else
                    {
                        temp = MatchResult.Fail;
                    }
                    if (temp.Success) ;
                    else
                    {
                        return temp;
                    }
                    b = b.Combine( temp );
                    // NameSequence is not optional here; the list is always handed to the sequence
                    // matcher.
                    temp = NameSequencePropMatcher.Match(0, cobj.NameSequence);
                    if (temp.Success) ;
                    else
                    {
                        return temp;
                    }
                    b = b.Combine( temp );
                    // The last optional property also holds a compound; its presence must agree
                    // with the pattern exactly as for Of and Expr.
                    if ((cobj.NowaitWaitSkipLocked.HasValue) && (NowaitWaitSkipLockedPropMatcher.Specified))
                    {
                        temp = NowaitWaitSkipLockedPropMatcher.Matcher.MatchCompound(cobj.NowaitWaitSkipLocked.Value);
                    }
                    else if ((!cobj.NowaitWaitSkipLocked.HasValue) && (!NowaitWaitSkipLockedPropMatcher.Specified))
                    {
                        temp = new MatchResult(true);
                    }
                    else
                    {
                        temp = MatchResult.Fail;
                    }
                    if (temp.Success) ;
                    else
                    {
                        return temp;
                    }
                    b = b.Combine( temp );
                    return b;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Nests one enumeration per property, each starting from the bindings of the result
            /// enclosing it. Example: two LockStrength results, each followed by exactly one result
            /// for every later property, give two yields.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult b = currBs;
                                if (compound is OraForUpdateClause)
                {
                    OraForUpdateClause cobj = (OraForUpdateClause)compound;
                    {
                        foreach (IMatchResult temp in LockStrengthPropMatcher.MultiMatchCompound(cobj.LockStrength, b, ctxt))
                        {
                            b = temp;
                            {
                                IEnumerable<IMatchResult> temp1;
                                if ((cobj.Of.HasValue) && (OfPropMatcher.Specified))
                                {
                                    temp1 = OfPropMatcher.Matcher.MultiMatchAtom(cobj.Of.Value, b, ctxt);
                                }
                                else if ((!cobj.Of.HasValue) && (!OfPropMatcher.Specified))
                                {
                                    // When both sides lack Of, the current bindings pass through
                                    // as a one-element sequence, so the following nested loops
                                    // still run once for this branch.
                                    temp1 = MatchResult.SingleElementSequence(b);
                                }
                                else
                                {
                                    // The presence checks do not depend on b, so a mismatch is met
                                    // on the first LockStrength result, before anything is
                                    // yielded. The whole enumeration therefore ends empty.
                                    yield break;
                                }
                                {
                                    foreach (IMatchResult temp2 in temp1)
                                    {
                                        b = temp2;
                                        {
                                            IEnumerable<IMatchResult> temp3;
                                            if ((cobj.Expr.HasValue) && (ExprPropMatcher.Specified))
                                            {
                                                temp3 = ExprPropMatcher.Matcher.MultiMatchCompound(cobj.Expr.Value, b, ctxt);
                                            }
                                            else if ((!cobj.Expr.HasValue) && (!ExprPropMatcher.Specified))
                                            {
                                                // Absent Expr on both sides again passes b through
                                                // unchanged as a single element.
                                                temp3 = MatchResult.SingleElementSequence(b);
                                            }
                                            else
                                            {
                                                // An Expr presence mismatch also stops the
                                                // enumeration before any result is produced.
                                                yield break;
                                            }
                                            {
                                                foreach (IMatchResult temp4 in temp3)
                                                {
                                                    b = temp4;
                                                    {
                                                        // Every NameSequence alternative is explored from
                                                        // the bindings built up by the earlier properties.
                                                        foreach (IMatchResult temp5 in NameSequencePropMatcher.MultiMatch(0, cobj.NameSequence, b, ctxt))
                                                        {
                                                            b = temp5;
                                                            {
                                                                IEnumerable<IMatchResult> temp6;
                                                                if ((cobj.NowaitWaitSkipLocked.HasValue) && (NowaitWaitSkipLockedPropMatcher.Specified))
                                                                {
                                                                    temp6 = NowaitWaitSkipLockedPropMatcher.Matcher.MultiMatchCompound(cobj.NowaitWaitSkipLocked.Value, b, ctxt);
                                                                }
                                                                else if ((!cobj.NowaitWaitSkipLocked.HasValue) && (!NowaitWaitSkipLockedPropMatcher.Specified))
                                                                {
                                                                    // Absent on both sides, so the bindings accumulated
                                                                    // so far are yielded once without further matching.
                                                                    temp6 = MatchResult.SingleElementSequence(b);
                                                                }
                                                                else
                                                                {
                                                                    // A presence mismatch on the last option ends the
                                                                    // sequence before anything has been yielded, since
                                                                    // the earlier loops have not yet reached any yield.
                                                                    yield break;
                                                                }
                                                                {
                                                                    foreach (IMatchResult temp7 in temp6)
                                                                    {
                                                                        // Only results that made it through all five
                                                                        // property stages are yielded.
                                                                        b = temp7;
                                                                        yield return b;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes five property patterns joined by four &amp; signs inside the outer
            /// parentheses. The option matchers write their own patterns for Of, Expr and
            /// NowaitWaitSkipLocked.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraForUpdateClause _");
                builder.Append(": (");
                builder.Append("(");
                    builder.Append("@`_.LockStrength` :");
                    LockStrengthPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                    builder.Append("@`_.Of` :");
                    OfPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                    builder.Append("@`_.Expr` :");
                    ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                    builder.Append("@`_.NameSequence` :");
                    NameSequencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                    builder.Append("@`_.NowaitWaitSkipLocked` :");
                    NowaitWaitSkipLockedPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OraIdentifiedByClause through UserName and IdentifiedByPassword, which are
        /// required compounds, and DbLinkAuthentication, which is optional.
        /// </summary>
        public class OraIdentifiedByClauseMatcher : BaseTypeMatcher
        {
            private IMatcher UserNamePropMatcher;
            private IMatcher IdentifiedByPasswordPropMatcher;
            /// <summary>
            /// Option matcher: DbLinkAuthentication matches when the node and the pattern both have
            /// it or both lack it.
            /// </summary>
            private OptionMatcher DbLinkAuthenticationPropMatcher;
                        /// <summary>
                        /// Arguments are stored in property order: UserName, IdentifiedByPassword,
                        /// DbLinkAuthentication.
                        /// </summary>
                        public OraIdentifiedByClauseMatcher(IMatcher UserNamePropMatcher, IMatcher IdentifiedByPasswordPropMatcher, OptionMatcher DbLinkAuthenticationPropMatcher)
            {
                this.UserNamePropMatcher = UserNamePropMatcher;
                this.IdentifiedByPasswordPropMatcher = IdentifiedByPasswordPropMatcher;
                this.DbLinkAuthenticationPropMatcher = DbLinkAuthenticationPropMatcher;
            }
            
            /// <summary>
            /// Checks UserName, then IdentifiedByPassword, then the optional DbLinkAuthentication,
            /// returning the first failure it meets. All successes are merged into a single result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraIdentifiedByClause)
                {
                    OraIdentifiedByClause cobj = (OraIdentifiedByClause)compound;

                    IMatchResult b = new MatchResult(true);
                    IMatchResult temp;
                    temp = UserNamePropMatcher.MatchCompound(cobj.UserName);
                    if (temp.Success) ;
                    else
                    {
                        return temp;
                    }
                    b = b.Combine( temp );
                    // Reached only after UserName has succeeded; its own failure is returned
                    // directly.
                    temp = IdentifiedByPasswordPropMatcher.MatchCompound(cobj.IdentifiedByPassword);
                    if (temp.Success) ;
                    else
                    {
                        return temp;
                    }
                    b = b.Combine( temp );
                    // Example: the node has a DbLinkAuthentication value and the pattern specifies
                    // one, so the value is matched as a compound. If only one side has it, the
                    // result is Fail.
                    if ((cobj.DbLinkAuthentication.HasValue) && (DbLinkAuthenticationPropMatcher.Specified))
                    {
                        temp = DbLinkAuthenticationPropMatcher.Matcher.MatchCompound(cobj.DbLinkAuthentication.Value);
                    }
                    else if ((!cobj.DbLinkAuthentication.HasValue) && (!DbLinkAuthenticationPropMatcher.Specified))
                    {
                        temp = new MatchResult(true);
                    }
                    else
                    {
                        temp = MatchResult.Fail;
                    }
                    if (temp.Success) ;
                    else
                    {
                        return temp;
                    }
                    b = b.Combine( temp );
                    return b;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Enumerates UserName results, then IdentifiedByPassword results from each of them,
            /// then DbLinkAuthentication results, yielding every combination that gets through all
            /// three.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                                IMatchResult b = currBs;
                if (compound is OraIdentifiedByClause)
                {
                    OraIdentifiedByClause cobj = (OraIdentifiedByClause)compound;
                    {
                        foreach (IMatchResult temp in UserNamePropMatcher.MultiMatchCompound(cobj.UserName, b, ctxt))
                        {
                            b = temp;
                            {
                                // Starts from b as set by the current UserName result, so the
                                // bindings keep building up along each branch.
                                foreach (IMatchResult temp1 in IdentifiedByPasswordPropMatcher.MultiMatchCompound(cobj.IdentifiedByPassword, b, ctxt))
                                {
                                    b = temp1;
                                    {
                                        IEnumerable<IMatchResult> temp2;
                                        if ((cobj.DbLinkAuthentication.HasValue) && (DbLinkAuthenticationPropMatcher.Specified))
                                        {
                                            temp2 = DbLinkAuthenticationPropMatcher.Matcher.MultiMatchCompound(cobj.DbLinkAuthentication.Value, b, ctxt);
                                        }
                                        else if ((!cobj.DbLinkAuthentication.HasValue) && (!DbLinkAuthenticationPropMatcher.Specified))
                                        {
                                            // Both sides lack DbLinkAuthentication, so the
                                            // bindings so far are passed through as exactly one
                                            // result.
                                            temp2 = MatchResult.SingleElementSequence(b);
                                        }
                                        else
                                        {
                                            // The presence mismatch does not depend on the
                                            // bindings, so it is met on the first branch and the
                                            // sequence ends with no results.
                                            yield break;
                                        }
                                        {
                                            foreach (IMatchResult temp3 in temp2)
                                            {
                                                b = temp3;
                                                yield return b;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraIdentifiedByClause _");
                builder.Append(": (");
                builder.Append("(");
                    builder.Append("@`_.UserName` :");
                    UserNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                    builder.Append("@`_.IdentifiedByPassword` :");
                    IdentifiedByPasswordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                    builder.Append("@`_.DbLinkAuthentication` :");
                    DbLinkAuthenticationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class OraIdentifiedByPasswordClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Choice matcher for the Password property, whose Kind and Matcher select and match
            /// one alternative.
            /// </summary>
            private ChoiceMatcher PasswordPropMatcher;
                        /// <summary>
                        /// Stores the choice matcher for later use.
                        /// </summary>
                        public OraIdentifiedByPasswordClauseMatcher(ChoiceMatcher PasswordPropMatcher)
            {
                this.PasswordPropMatcher = PasswordPropMatcher;
            }
        }
    }
}
