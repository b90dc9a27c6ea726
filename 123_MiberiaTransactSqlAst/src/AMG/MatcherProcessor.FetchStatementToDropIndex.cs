/*
 * Matchers that test T-SQL syntax tree nodes for FETCH, OPEN, DBCC and its WITH clause, DROP
 * ASSEMBLY, DROP DATABASE and DROP INDEX against a set of per-property sub-matchers. A type
 * matcher first checks the node's runtime type, then visits its properties in a fixed order. An
 * optional property is paired with an OptionMatcher whose Specified flag must agree with whether
 * the node has a value. Match builds one combined result and stops at the first failing property;
 * MultiMatchCompound threads a running result through nested loops and yields every complete
 * combination; GenerateMatchinePattern writes the same checks as pattern text.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;


namespace Miberia.Transact.Sql.Ast.AMG
{

    //////////////////////////////////////////////////////////////////////
    // DECLARACION DEL MACHEADOR DE ARBOLES
    //////////////////////////////////////////////////////////////////////
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        public partial class TSqlFetchStatementMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Starts from currBs and visits OrientationFrom, Global, FetchTarget and Action in
            /// that order, each stage feeding every result it produces into the next. A result is
            /// yielded only once all four stages accept it. A node that is not a TSqlFetchStatement
            /// produces an empty sequence rather than a failure result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // back is reassigned at each nesting level before the next sub-matcher is called,
                // so every branch extends the exact result that reached it.
                IMatchResult back = currBs;
                if (compound is TSqlFetchStatement)
                {
                    TSqlFetchStatement n = (TSqlFetchStatement)compound;
                    IEnumerable<IMatchResult> res1;
                    // Presence rule: the node has a value and the pattern specifies one, so
                    // delegate to the inner matcher; neither has one, so pass the state through
                    // unchanged as a one-element sequence; any other combination ends the
                    // enumeration. Example: the node has no OrientationFrom but the pattern
                    // specifies one, so nothing is yielded.
                    if (n.OrientationFrom.HasValue && OrientationFromPropMatcher.Specified)
                        res1 = OrientationFromPropMatcher.Matcher.MultiMatchCompound(n.OrientationFrom.Value, back, ctxt);
                    else if (!n.OrientationFrom.HasValue && !OrientationFromPropMatcher.Specified)
                        res1 = MatchResult.SingleElementSequence(back);
                    else
						yield break;
                    // Each m1 is one way OrientationFrom matched; the remaining properties are
                    // tried separately for every such way.
                    foreach (var m1 in res1)
                    {
                        IEnumerable<IMatchResult> res2;
                        back = m1;
                        // Global goes through MultiMatchAtom, not MultiMatchCompound, so its value
                        // is matched as an atom. The presence test depends only on the node and
                        // the matcher, not on m1. A mismatch therefore hits yield break on the
                        // first iteration, before anything has been yielded.
                        if (n.Global.HasValue && GlobalPropMatcher.Specified)
                            res2 = GlobalPropMatcher.Matcher.MultiMatchAtom(n.Global.Value, back, ctxt);
                        else if (!n.Global.HasValue && !GlobalPropMatcher.Specified)
                            res2 = MatchResult.SingleElementSequence(back);
                        else
						    yield break;
                        foreach (var m2 in res2)
                        {
                            IEnumerable<IMatchResult> res3;
                            back = m2;
                            // FetchTarget has no presence check and must always match through its
                            // own matcher. If this matcher yields nothing for a branch, that
                            // branch is dropped.
                            foreach (var m3 in FetchTargetPropMatcher.MultiMatchCompound(n.FetchTarget, back, ctxt))
                            {
                                back = m3;
                                // This sits inside the FetchTarget loop, so the Action presence
                                // test runs again for every m3. It always gives the same outcome,
                                // because it does not depend on m3.
                                if (n.Action.HasValue && ActionPropMatcher.Specified)
                                    res3 = ActionPropMatcher.Matcher.MultiMatchCompound(n.Action.Value, back, ctxt);
                                else if (!n.Action.HasValue && !ActionPropMatcher.Specified)
                                    res3 = MatchResult.SingleElementSequence(back);
                                else
						            yield break;
                                foreach (var m4 in res3)
                                {
                                    back = m4;
                                    // back now carries the bindings from all four properties, and
                                    // each such combination is handed to the caller as it is
                                    // found.
                                    yield return back;
                                }
                            }
                        }
                    }
                }
            }


            /// <summary>
            /// Emits the pattern as text in the same property order used by matching. The result
            /// has the shape "(TSqlFetchStatement _: ((@`_.OrientationFrom` :A)&amp;(@`_.Global`
            /// :B)&amp;(@`_.FetchTarget` :C)&amp;(@`_.Action` :D)))", where A to D are the
            /// sub-matchers' own output.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                // The type name is followed by `_`, which the property clauses below refer to as
                // `_.Name`.
                builder.Append("TSqlFetchStatement _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    builder.Append("@`_.OrientationFrom` :");
                    OrientationFromPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                // Property clauses are joined with &, so the pattern reads as a conjunction of all
                // property tests.
                builder.Append("&");
                {
                    builder.Append("(");
                    builder.Append("@`_.Global` :");
                    GlobalPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append("&");
                {
                    builder.Append("(");
                    builder.Append("@`_.FetchTarget` :");
                    FetchTargetPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append("&");
                {
                    builder.Append("(");
                    builder.Append("@`_.Action` :");
                    ActionPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                // The first parenthesis closes the property group opened by ": (" and the second
                // closes the outer group opened at the start.
                builder.Append(")");
                builder.Append(")");
            }

        }

        /// <summary>
        /// Matches a TSqlOpen node on three properties in this order: Global as an optional atom,
        /// CursorName as a required compound, and Using as an optional compound.
        /// </summary>
        public class TSqlOpenMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Specified must agree with whether the node's Global has a value; the inner Matcher
            /// is used only when both are present.
            /// </summary>
            private OptionMatcher GlobalPropMatcher;

            /// <summary>
            /// Plain IMatcher, because CursorName is always matched, with no presence test.
            /// </summary>
            private IMatcher CursorNamePropMatcher;

            private OptionMatcher UsingPropMatcher;


            /// <summary>
            /// Stores the sub-matchers as given, with no checks; a null one surfaces as a
            /// NullReferenceException the first time a TSqlOpen node is matched.
            /// </summary>
            public TSqlOpenMatcher(OptionMatcher GlobalPropMatcher, IMatcher CursorNamePropMatcher, OptionMatcher UsingPropMatcher)
            {
                this.GlobalPropMatcher = GlobalPropMatcher;
                this.CursorNamePropMatcher = CursorNamePropMatcher;
                this.UsingPropMatcher = UsingPropMatcher;
            }

            /// <summary>
            /// Returns a single result. A success seed is combined with each property's result in
            /// turn, and the first failing sub-result is returned as is, so later properties are
            /// never evaluated. A node of any other type yields MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult back;
                if (compound is TSqlOpen)
                {
                    TSqlOpen n = (TSqlOpen)compound;
                    // The seed gives Combine a successful starting value, so a node whose optional
                    // properties are absent still ends in success.
                    back = new MatchResult(true);
                    IMatchResult subBack;
                    // Example: Global absent on the node and not specified in the pattern gives a
                    // fresh success. Absent on the node but specified gives MatchResult.Fail, and
                    // the method returns it at once.
                    if (n.Global.HasValue && GlobalPropMatcher.Specified)
                        subBack = GlobalPropMatcher.Matcher.MatchAtom(n.Global.Value);
                    else if (!n.Global.HasValue && !GlobalPropMatcher.Specified)
                        subBack = new MatchResult(true);
                    else subBack = MatchResult.Fail;
                    // The sub-matcher's own failing result is returned rather than
                    // MatchResult.Fail, so whatever it carries reaches the caller.
                    if (!subBack.Success)
                        return subBack;
                    back = back.Combine(subBack);
                    // CursorName is matched unconditionally; a failure here stops before Using is
                    // examined.
                    subBack = CursorNamePropMatcher.MatchCompound(n.CursorName);
                    if (!subBack.Success)
                        return subBack;
                    back = back.Combine(subBack);
                    // Using follows the same presence rule as Global, but through MatchCompound.
                    if (n.Using.HasValue && UsingPropMatcher.Specified)
                        subBack = UsingPropMatcher.Matcher.MatchCompound(n.Using.Value);
                    else if (!n.Using.HasValue && !UsingPropMatcher.Specified)
                        subBack = new MatchResult(true);
                    else subBack = MatchResult.Fail;
                    if (!subBack.Success)
                        return subBack;
                    back = back.Combine(subBack);
                }
                else
                    back = MatchResult.Fail;
                // back is either the combination of all three successes or MatchResult.Fail for a
                // non-TSqlOpen node.
                return back;
            }

            /// <summary>
            /// This is the enumerating counterpart of Match, with the same order and presence
            /// rules. It yields one result per combination of Global, CursorName and Using matches
            /// that extends currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult back = currBs;
                if (compound is TSqlOpen)
                {
                    TSqlOpen n = (TSqlOpen)compound;
                    IEnumerable<IMatchResult> res1;
                    // A presence mismatch on Global ends the enumeration before any result is
                    // produced.
                    if (n.Global.HasValue && GlobalPropMatcher.Specified)
                        res1 = GlobalPropMatcher.Matcher.MultiMatchAtom(n.Global.Value, back, ctxt);
                    else if (!n.Global.HasValue && !GlobalPropMatcher.Specified)
                        res1 = MatchResult.SingleElementSequence(back);
                    else
						yield break;
                    foreach (var m1 in res1)
                    {
                        IEnumerable<IMatchResult> res2;
                        back = m1;
                        // The CursorName matcher receives the state from the Global stage, so its
                        // bindings build on that branch.
                        foreach (var m2 in CursorNamePropMatcher.MultiMatchCompound(n.CursorName, back, ctxt))
                        {
                            back = m2;
                            // This check does not depend on m2, so a Using mismatch stops
                            // everything on the first CursorName result, before anything has been
                            // yielded.
                            if (n.Using.HasValue && UsingPropMatcher.Specified)
                                res2 = UsingPropMatcher.Matcher.MultiMatchCompound(n.Using.Value, back, ctxt);
                            else if (!n.Using.HasValue && !UsingPropMatcher.Specified)
                                res2 = MatchResult.SingleElementSequence(back);
                            else
						        yield break;
                            foreach (var m3 in res2)
                            {
                                back = m3;
                                // Each full combination is yielded as soon as it is found, so the
                                // caller can stop early without the remaining branches being
                                // explored.
                                yield return back;
                            }
                        }
                    }
                }
            }


            /// <summary>
            /// Writes "(TSqlOpen _: (...))" with the Global, CursorName and Using clauses joined by
            /// &amp;, in matching order.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlOpen _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    builder.Append("@`_.Global` :");
                    GlobalPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append("&");
                {
                    builder.Append("(");
                    builder.Append("@`_.CursorName` :");
                    CursorNamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append("&");
                {
                    builder.Append("(");
                    builder.Append("@`_.Using` :");
                    UsingPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }

        }

        /// <summary>
        /// Matches a TSqlDbccStatement on CommandName (required), then CommandArgumentList and
        /// WithClause (both optional), in that order.
        /// </summary>
        public class TSqlDbccStatementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Always applied to CommandName, with no presence check.
            /// </summary>
            private IMatcher CommandNamePropMatcher;

            /// <summary>
            /// Specified must agree with whether the node carries an argument list.
            /// </summary>
            private OptionMatcher CommandArgumentListPropMatcher;

            /// <summary>
            /// Specified must agree with whether the node carries a WITH clause.
            /// </summary>
            private OptionMatcher WithClausePropMatcher;


            public TSqlDbccStatementMatcher(IMatcher CommandNamePropMatcher, OptionMatcher CommandArgumentListPropMatcher, OptionMatcher WithClausePropMatcher)
            {
                this.CommandNamePropMatcher = CommandNamePropMatcher;
                this.CommandArgumentListPropMatcher = CommandArgumentListPropMatcher;
                this.WithClausePropMatcher = WithClausePropMatcher;
            }

            /// <summary>
            /// CommandName is checked first, so a wrong command name fails before either optional
            /// part is looked at. Each success is folded into back, and the first failure is
            /// returned directly.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult back;
                if (compound is TSqlDbccStatement)
                {
                    TSqlDbccStatement n = (TSqlDbccStatement)compound;
                    back = new MatchResult(true);
                    IMatchResult subBack;
                    subBack = CommandNamePropMatcher.MatchCompound(n.CommandName);
                    if (!subBack.Success)
                        return subBack;
                    back = back.Combine(subBack);
                    // Presence rule for the argument list: both present means delegate, both
                    // absent means succeed, otherwise fail.
                    if (n.CommandArgumentList.HasValue && CommandArgumentListPropMatcher.Specified)
                        subBack = CommandArgumentListPropMatcher.Matcher.MatchCompound(n.CommandArgumentList.Value);
                    else if (!n.CommandArgumentList.HasValue && !CommandArgumentListPropMatcher.Specified)
                        subBack = new MatchResult(true);
                    else subBack = MatchResult.Fail;
                    if (!subBack.Success)
                        return subBack;
                    back = back.Combine(subBack);
                    // The WITH clause is handled the same way. Its inner matcher may be a
                    // TSqlDbccWithClauseMatcher, which accepts only TSqlDbccWithClause nodes.
                    if (n.WithClause.HasValue && WithClausePropMatcher.Specified)
                        subBack = WithClausePropMatcher.Matcher.MatchCompound(n.WithClause.Value);
                    else if (!n.WithClause.HasValue && !WithClausePropMatcher.Specified)
                        subBack = new MatchResult(true);
                    else subBack = MatchResult.Fail;
                    if (!subBack.Success)
                        return subBack;
                    back = back.Combine(subBack);
                }
                else
                    back = MatchResult.Fail;
                return back;
            }

            /// <summary>
            /// No presence test comes before CommandName, so the outer loop runs directly over its
            /// results. If it yields none, the method yields none.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult back = currBs;
                if (compound is TSqlDbccStatement)
                {
                    TSqlDbccStatement n = (TSqlDbccStatement)compound;
                    foreach (var m1 in CommandNamePropMatcher.MultiMatchCompound(n.CommandName, back, ctxt))
                    {
                        IEnumerable<IMatchResult> res2;
                        back = m1;
                        // A mismatch here triggers yield break inside the loop, but it does so on
                        // the first m1, since the test ignores m1.
                        if (n.CommandArgumentList.HasValue && CommandArgumentListPropMatcher.Specified)
                            res2 = CommandArgumentListPropMatcher.Matcher.MultiMatchCompound(n.CommandArgumentList.Value, back, ctxt);
                        else if (!n.CommandArgumentList.HasValue && !CommandArgumentListPropMatcher.Specified)
                            res2 = MatchResult.SingleElementSequence(back);
                        else
						    yield break;
                        foreach (var m2 in res2)
                        {
                            IEnumerable<IMatchResult> res3;
                            back = m2;
                            // The WITH clause stage runs once per argument-list result, and each
                            // of its results is yielded.
                            if (n.WithClause.HasValue && WithClausePropMatcher.Specified)
                                res3 = WithClausePropMatcher.Matcher.MultiMatchCompound(n.WithClause.Value, back, ctxt);
                            else if (!n.WithClause.HasValue && !WithClausePropMatcher.Specified)
                                res3 = MatchResult.SingleElementSequence(back);
                            else
						        yield break;
                            foreach (var m3 in res3)
                            {
                                back = m3;
                                yield return back;
                            }
                        }
                    }
                }
            }


            /// <summary>
            /// Writes "(TSqlDbccStatement _: (...))" with the CommandName, CommandArgumentList and
            /// WithClause clauses joined by &amp;.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlDbccStatement _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    builder.Append("@`_.CommandName` :");
                    CommandNamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append("&");
                {
                    builder.Append("(");
                    builder.Append("@`_.CommandArgumentList` :");
                    CommandArgumentListPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append("&");
                {
                    builder.Append("(");
                    builder.Append("@`_.WithClause` :");
                    WithClausePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }

        }

        /// <summary>
        /// Matches a TSqlDbccWithClause node through its one property, the WithElements sequence of
        /// SqlName values.
        /// </summary>
        public class TSqlDbccWithClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// A sequence matcher, so it is handed the whole WithElements collection and a start
            /// index rather than a single node.
            /// </summary>
            private ISeqMatcher<SqlName> WithElementsPropMatcher;


            public TSqlDbccWithClauseMatcher(ISeqMatcher<SqlName> WithElementsPropMatcher)
            {
                this.WithElementsPropMatcher = WithElementsPropMatcher;
            }

            /// <summary>
            /// Succeeds only when the node is a TSqlDbccWithClause and the sequence matcher accepts
            /// WithElements starting at index 0. Otherwise it returns MatchResult.Fail or the
            /// failing sub-result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult back;
                if (compound is TSqlDbccWithClause)
                {
                    TSqlDbccWithClause n = (TSqlDbccWithClause)compound;
                    back = new MatchResult(true);
                    IMatchResult subBack;
                    // Index 0 makes the sequence matcher consider the list from its first element.
                    subBack = WithElementsPropMatcher.Match(0, n.WithElements);
                    if (!subBack.Success)
                        return subBack;
                    back = back.Combine(subBack);
                }
                else
                    back = MatchResult.Fail;
                return back;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult back = currBs;
                if (compound is TSqlDbccWithClause)
                {
                    TSqlDbccWithClause n = (TSqlDbccWithClause)compound;
                    // Each way the sequence matcher can match WithElements from index 0 is yielded
                    // on top of currBs. A sequence pattern may match one list in several ways, so
                    // more than one result can come out.
                    foreach (var m1 in WithElementsPropMatcher.MultiMatch(0, n.WithElements, back, ctxt))
                    {
                        back = m1;
                        yield return back;
                    }
                }
            }


            /// <summary>
            /// Writes "(TSqlDbccWithClause _: ((@`_.WithElements` :...)))", with the sequence
            /// matcher filling in its own pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlDbccWithClause _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    builder.Append("@`_.WithElements` :");
                    WithElementsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }

        }

        /// <summary>
        /// Matches a TSqlDropAssembly on IfExists (optional), AssemblyNames (sequence) and
        /// WithNoDependents (optional), in that order.
        /// </summary>
        public class TSqlDropAssemblyMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Specified must agree with whether the node's IfExists has a value.
            /// </summary>
            private OptionMatcher IfExistsPropMatcher;

            /// <summary>
            /// Applied from index 0 of the node's AssemblyNames list.
            /// </summary>
            private ISeqMatcher<SqlName> AssemblyNamesPropMatcher;

            /// <summary>
            /// Specified must agree with whether the node's WithNoDependents has a value.
            /// </summary>
            private OptionMatcher WithNoDependentsPropMatcher;


            public TSqlDropAssemblyMatcher(OptionMatcher IfExistsPropMatcher, ISeqMatcher<SqlName> AssemblyNamesPropMatcher, OptionMatcher WithNoDependentsPropMatcher)
            {
                this.IfExistsPropMatcher = IfExistsPropMatcher;
                this.AssemblyNamesPropMatcher = AssemblyNamesPropMatcher;
                this.WithNoDependentsPropMatcher = WithNoDependentsPropMatcher;
            }

            /// <summary>
            /// Checks IfExists, then the names, then WithNoDependents, combining each success into
            /// back. The first failing step's result is returned.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult back;
                if (compound is TSqlDropAssembly)
                {
                    TSqlDropAssembly n = (TSqlDropAssembly)compound;
                    back = new MatchResult(true);
                    IMatchResult subBack;
                    // Example: the node has IfExists and the pattern specifies it, so the inner
                    // matcher decides. The node has it but the pattern does not, so the match
                    // fails.
                    if (n.IfExists.HasValue && IfExistsPropMatcher.Specified)
                        subBack = IfExistsPropMatcher.Matcher.MatchCompound(n.IfExists.Value);
                    else if (!n.IfExists.HasValue && !IfExistsPropMatcher.Specified)
                        subBack = new MatchResult(true);
                    else subBack = MatchResult.Fail;
                    if (!subBack.Success)
                        return subBack;
                    back = back.Combine(subBack);
                    // The whole AssemblyNames list is given to the sequence matcher, which decides
                    // how its elements line up with the pattern.
                    subBack = AssemblyNamesPropMatcher.Match(0, n.AssemblyNames);
                    if (!subBack.Success)
                        return subBack;
                    back = back.Combine(subBack);
                    // This is reached only when IfExists and the names have both succeeded.
                    if (n.WithNoDependents.HasValue && WithNoDependentsPropMatcher.Specified)
                        subBack = WithNoDependentsPropMatcher.Matcher.MatchCompound(n.WithNoDependents.Value);
                    else if (!n.WithNoDependents.HasValue && !WithNoDependentsPropMatcher.Specified)
                        subBack = new MatchResult(true);
                    else subBack = MatchResult.Fail;
                    if (!subBack.Success)
                        return subBack;
                    back = back.Combine(subBack);
                }
                else
                    back = MatchResult.Fail;
                return back;
            }

            /// <summary>
            /// Enumerates matches in the order IfExists, AssemblyNames, WithNoDependents, each
            /// stage extending the result passed down from the one before.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult back = currBs;
                if (compound is TSqlDropAssembly)
                {
                    TSqlDropAssembly n = (TSqlDropAssembly)compound;
                    IEnumerable<IMatchResult> res1;
                    if (n.IfExists.HasValue && IfExistsPropMatcher.Specified)
                        res1 = IfExistsPropMatcher.Matcher.MultiMatchCompound(n.IfExists.Value, back, ctxt);
                    else if (!n.IfExists.HasValue && !IfExistsPropMatcher.Specified)
                        res1 = MatchResult.SingleElementSequence(back);
                    else
						yield break;
                    foreach (var m1 in res1)
                    {
                        IEnumerable<IMatchResult> res2;
                        back = m1;
                        // The sequence matcher can produce several results for one list, and each
                        // is tried against WithNoDependents separately.
                        foreach (var m2 in AssemblyNamesPropMatcher.MultiMatch(0, n.AssemblyNames, back, ctxt))
                        {
                            back = m2;
                            // The presence test ignores m2, so a mismatch ends the enumeration on
                            // the first m2, before any yield.
                            if (n.WithNoDependents.HasValue && WithNoDependentsPropMatcher.Specified)
                                res2 = WithNoDependentsPropMatcher.Matcher.MultiMatchCompound(n.WithNoDependents.Value, back, ctxt);
                            else if (!n.WithNoDependents.HasValue && !WithNoDependentsPropMatcher.Specified)
                                res2 = MatchResult.SingleElementSequence(back);
                            else
						        yield break;
                            foreach (var m3 in res2)
                            {
                                back = m3;
                                yield return back;
                            }
                        }
                    }
                }
            }


            /// <summary>
            /// Writes "(TSqlDropAssembly _: (...))" with the IfExists, AssemblyNames and
            /// WithNoDependents clauses joined by &amp;.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlDropAssembly _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    builder.Append("@`_.IfExists` :");
                    IfExistsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append("&");
                {
                    builder.Append("(");
                    builder.Append("@`_.AssemblyNames` :");
                    AssemblyNamesPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append("&");
                {
                    builder.Append("(");
                    builder.Append("@`_.WithNoDependents` :");
                    WithNoDependentsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }

        }

        /// <summary>
        /// Matches a TSqlDropDatabase on an optional IfExists followed by the DatabaseNames
        /// sequence.
        /// </summary>
        public class TSqlDropDatabaseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Specified must agree with whether the node's IfExists has a value.
            /// </summary>
            private OptionMatcher IfExistsPropMatcher;

            /// <summary>
            /// Matched from index 0 of DatabaseNames.
            /// </summary>
            private ISeqMatcher<SqlName> DatabaseNamesPropMatcher;


            public TSqlDropDatabaseMatcher(OptionMatcher IfExistsPropMatcher, ISeqMatcher<SqlName> DatabaseNamesPropMatcher)
            {
                this.IfExistsPropMatcher = IfExistsPropMatcher;
                this.DatabaseNamesPropMatcher = DatabaseNamesPropMatcher;
            }

            /// <summary>
            /// IfExists is checked before the names. A presence mismatch therefore returns
            /// MatchResult.Fail without the sequence matcher ever running.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult back;
                if (compound is TSqlDropDatabase)
                {
                    TSqlDropDatabase n = (TSqlDropDatabase)compound;
                    back = new MatchResult(true);
                    IMatchResult subBack;
                    if (n.IfExists.HasValue && IfExistsPropMatcher.Specified)
                        subBack = IfExistsPropMatcher.Matcher.MatchCompound(n.IfExists.Value);
                    else if (!n.IfExists.HasValue && !IfExistsPropMatcher.Specified)
                        subBack = new MatchResult(true);
                    else subBack = MatchResult.Fail;
                    if (!subBack.Success)
                        return subBack;
                    back = back.Combine(subBack);
                    // The names stage runs only after IfExists succeeds, and its result is
                    // combined into back.
                    subBack = DatabaseNamesPropMatcher.Match(0, n.DatabaseNames);
                    if (!subBack.Success)
                        return subBack;
                    back = back.Combine(subBack);
                }
                else
                    back = MatchResult.Fail;
                return back;
            }

            /// <summary>
            /// Yields one result for every pairing of an IfExists result with a DatabaseNames
            /// sequence match, each extending currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult back = currBs;
                if (compound is TSqlDropDatabase)
                {
                    TSqlDropDatabase n = (TSqlDropDatabase)compound;
                    IEnumerable<IMatchResult> res1;
                    if (n.IfExists.HasValue && IfExistsPropMatcher.Specified)
                        res1 = IfExistsPropMatcher.Matcher.MultiMatchCompound(n.IfExists.Value, back, ctxt);
                    else if (!n.IfExists.HasValue && !IfExistsPropMatcher.Specified)
                        res1 = MatchResult.SingleElementSequence(back);
                    else
						yield break;
                    foreach (var m1 in res1)
                    {
                        back = m1;
                        // Each m1 becomes the starting state for the sequence match, so the
                        // bindings accumulate across both properties.
                        foreach (var m2 in DatabaseNamesPropMatcher.MultiMatch(0, n.DatabaseNames, back, ctxt))
                        {
                            back = m2;
                            yield return back;
                        }
                    }
                }
            }


            /// <summary>
            /// Writes "(TSqlDropDatabase _: ((@`_.IfExists` :...)&amp;(@`_.DatabaseNames` :...)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlDropDatabase _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    builder.Append("@`_.IfExists` :");
                    IfExistsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append("&");
                {
                    builder.Append("(");
                    builder.Append("@`_.DatabaseNames` :");
                    DatabaseNamesPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }

        }

        public partial class TSqlDropIndexMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Specified must agree with whether a drop-index node carries IfExists.
            /// </summary>
            private OptionMatcher IfExistsPropMatcher;

            /// <summary>
            /// A sequence matcher over SqlIndexOnObject elements, one element per index being
            /// dropped.
            /// </summary>
            private ISeqMatcher<SqlIndexOnObject> IndexNamesPropMatcher;

        
            /// <summary>
            /// Stores both sub-matchers as given, with no null checks.
            /// </summary>
            public TSqlDropIndexMatcher(OptionMatcher IfExistsPropMatcher, ISeqMatcher<SqlIndexOnObject> IndexNamesPropMatcher)
            {
                this.IfExistsPropMatcher = IfExistsPropMatcher;
                this.IndexNamesPropMatcher = IndexNamesPropMatcher;
            }
        }
    }
}
