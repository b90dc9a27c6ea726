/*
 * Holds matchers that test one SQL syntax-tree node against a pattern: each first checks the
 * node's runtime type, then checks its properties with sub-matchers passed to its constructor.
 * Match returns one result, starting from a fresh success and folding in each property result with
 * Combine; it stops at the first property that fails and returns that failure. MultiMatchCompound
 * is the search form: it takes the caller's binding state currBs, runs the property sub-matchers
 * one after another in declaration order, and yields every resulting state. Optional properties
 * use an OptionMatcher, whose Specified flag must agree with whether the property has a value.
 * GenerateMatchinePattern writes the same pattern as text, with one @`_.Prop` group per checked
 * property.
 */
#nullable disable

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Design;

namespace Miberia.AnsiSql.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Matches a SqlSensitiveCursor node on its type alone; nothing inside the node is checked,
        /// so there are no sub-matchers.
        /// </summary>
        public class SqlSensitiveCursorMatcher : BaseTypeMatcher
        {
            public SqlSensitiveCursorMatcher() { }
            #region IMatchable Members
            /// <summary>
            /// A SqlSensitiveCursor gives a new success with no bindings. Any other node gives
            /// MatchResult.Fail, and so does null, because an is-test is false for null.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlSensitiveCursor)
                {
                    SqlSensitiveCursor qcompound = (SqlSensitiveCursor)(object)compound;
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// A type hit yields currBs once and unchanged; a miss yields an empty sequence. ctxt
            /// is not read.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult r = currBs;
                if (compound is SqlSensitiveCursor)
                {
                    SqlSensitiveCursor qcompound = (SqlSensitiveCursor)(object)compound;
                    yield return r;
                }
                else
                {
                    yield break;
                }
            }
            #endregion
            #region IMatchinable Members
            /// <summary>
            /// Writes "(SqlSensitiveCursor _)". The underscore stands for the node itself, and no
            /// property constraints follow it.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlSensitiveCursor _");
                builder.Append(")");
            }
            #endregion
        }
        /// <summary>
        /// Leaf matcher with the same shape as SqlSensitiveCursorMatcher, but its type test is for
        /// SqlInsensitiveCursor.
        /// </summary>
        public class SqlInsensitiveCursorMatcher : BaseTypeMatcher
        {
            public SqlInsensitiveCursorMatcher() { }
            #region IMatchable Members
            /// <summary>
            /// The type test alone decides the result; a success adds no bindings.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlInsensitiveCursor)
                {
                    SqlInsensitiveCursor qcompound = (SqlInsensitiveCursor)(object)compound;
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Passes the caller's state through once on a type hit and yields nothing otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult r = currBs;
                if (compound is SqlInsensitiveCursor)
                {
                    SqlInsensitiveCursor qcompound = (SqlInsensitiveCursor)(object)compound;
                    yield return r;
                }
                else
                {
                    yield break;
                }
            }
            #endregion
            #region IMatchinable Members
            /// <summary>
            /// Emits "(SqlInsensitiveCursor _)" with no property groups.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlInsensitiveCursor _");
                builder.Append(")");
            }
            #endregion
        }
        /// <summary>
        /// Leaf matcher for SqlAsensitiveCursor nodes; like the other two cursor matchers above, it
        /// checks the type only.
        /// </summary>
        public class SqlAsensitiveCursorMatcher : BaseTypeMatcher
        {
            public SqlAsensitiveCursorMatcher() { }
            #region IMatchable Members
            /// <summary>
            /// Success or MatchResult.Fail depends only on whether the node is a
            /// SqlAsensitiveCursor.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlAsensitiveCursor)
                {
                    SqlAsensitiveCursor qcompound = (SqlAsensitiveCursor)(object)compound;
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Yields currBs unchanged once when the type fits; otherwise the sequence is empty.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult r = currBs;
                if (compound is SqlAsensitiveCursor)
                {
                    SqlAsensitiveCursor qcompound = (SqlAsensitiveCursor)(object)compound;
                    yield return r;
                }
                else
                {
                    yield break;
                }
            }
            #endregion
            #region IMatchinable Members
            /// <summary>
            /// Emits "(SqlAsensitiveCursor _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAsensitiveCursor _");
                builder.Append(")");
            }
            #endregion
        }
        /// <summary>
        /// Matches SqlCursorSetQueryOrName, whose Expr property holds one of two alternatives,
        /// chosen by its Kind. The ChoiceMatcher states which alternative is required and which
        /// matcher checks it.
        /// </summary>
        public class SqlCursorSetQueryOrNameMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The Kind of this choice matcher must equal the node's Expr.Kind before its Matcher
            /// is run on the value for that kind.
            /// </summary>
            private ChoiceMatcher ExprPropMatcher;
            public SqlCursorSetQueryOrNameMatcher(ChoiceMatcher ExprPropMatcher) { this.ExprPropMatcher = ExprPropMatcher; }
            #region IMatchable Members
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlCursorSetQueryOrName)
                {
                    SqlCursorSetQueryOrName qcompound = (SqlCursorSetQueryOrName)(object)compound;
                    result = new MatchResult(true);
                    IMatchResult r;
                    // Both kinds must agree first. Kind 1 then selects Value1 and kind 2 selects
                    // Value2. For any other kind value the result is Fail, even when both sides
                    // agree.
                    if (qcompound.Expr.Kind == ExprPropMatcher.Kind)
                        if ((int)qcompound.Expr.Kind == 1)
                            r = ExprPropMatcher.Matcher.MatchCompound(qcompound.Expr.Value1);
                        else if ((int)qcompound.Expr.Kind == 2)
                            r = ExprPropMatcher.Matcher.MatchCompound(qcompound.Expr.Value2);
                        else
                            r = MatchResult.Fail;
                    else
                        r = MatchResult.Fail;
                    // Returns the sub-matcher's own failing result rather than MatchResult.Fail,
                    // so the caller gets whatever that result carries.
                    if (!r.Success)
                        return r;
                    // Adds the Expr result to the success created for the type match.
                    result = result.Combine(r);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Yields each state that the Expr sub-matcher produces from currBs. A type miss, a
            /// kind mismatch or an unhandled kind yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult r = currBs;
                if (compound is SqlCursorSetQueryOrName)
                {
                    SqlCursorSetQueryOrName qcompound = (SqlCursorSetQueryOrName)(object)compound;
                    if (qcompound.Expr.Kind == ExprPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> rs;
                        // Example: if Expr.Kind is 2 on both the node and the choice, Value2 is
                        // searched with r and ctxt. If both are 3, the method ends through yield
                        // break with no results.
                        if ((int)qcompound.Expr.Kind == 1)
                            rs = (ExprPropMatcher.Matcher.MultiMatchCompound(qcompound.Expr.Value1, r, ctxt));
                        else if ((int)qcompound.Expr.Kind == 2)
                            rs = (ExprPropMatcher.Matcher.MultiMatchCompound(qcompound.Expr.Value2, r, ctxt));
                        else
                            yield break;
                        // Each state from the sub-matcher is passed straight out; r is reassigned
                        // only to carry it to the yield.
                        foreach (IMatchResult newr in rs)
                        {
                            r = newr;
                            yield return r;
                        }
                    }
                }
            }
            #endregion
            #region IMatchinable Members
            /// <summary>
            /// Produces "(SqlCursorSetQueryOrName _: ((@`_.Expr` :" followed by the choice's own
            /// pattern and ")))". The three closing parentheses close the property group, the
            /// constraint list and the node group.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlCursorSetQueryOrName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        /// <summary>
        /// Matches SqlOpenStatement by its required CursorName and its optional Using clause.
        /// </summary>
        public class SqlOpenStatementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Run on CursorName in both matching paths; the property's value is handed over as it
            /// is.
            /// </summary>
            private IMatcher CursorNamePropMatcher;
            /// <summary>
            /// Decides whether Using must be present and, when Specified, what its value must
            /// match.
            /// </summary>
            private OptionMatcher UsingPropMatcher;
            public SqlOpenStatementMatcher(IMatcher CursorNamePropMatcher, OptionMatcher UsingPropMatcher) { this.CursorNamePropMatcher = CursorNamePropMatcher; this.UsingPropMatcher = UsingPropMatcher; }
            #region IMatchable Members
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlOpenStatement)
                {
                    SqlOpenStatement qcompound = (SqlOpenStatement)(object)compound;
                    result = new MatchResult(true);
                    // CursorName is checked first; if it fails, the method returns before Using is
                    // looked at.
                    IMatchResult r = CursorNamePropMatcher.MatchCompound(qcompound.CursorName);
                    if (!r.Success)
                        return r;
                    result = result.Combine(r);
                    // Presence must agree. If Using has a value and the option is Specified, the
                    // inner matcher runs on Using.Value. If both are absent, the result is a plain
                    // success. If only one side has it, the result is Fail; for example, a
                    // statement without Using tested against a pattern that specifies one fails.
                    if (qcompound.Using.HasValue && UsingPropMatcher.Specified)
                        r = UsingPropMatcher.Matcher.MatchCompound(qcompound.Using.Value);
                    else if (!qcompound.Using.HasValue && !UsingPropMatcher.Specified)
                        r = new MatchResult(true);
                    else
                        r = MatchResult.Fail;
                    // A Using failure returns the failing result at once, and the CursorName
                    // bindings already combined are dropped with it.
                    if (!r.Success)
                        return r;
                    // Both property results are now folded in, so the returned success holds the
                    // bindings of both.
                    result = result.Combine(r);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Backtracking form: for each way CursorName can match from currBs, it tries Using
            /// from that state and yields every state that results. CursorName is the outer loop,
            /// so its alternatives decide the order of the output.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult r = currBs;
                if (compound is SqlOpenStatement)
                {
                    SqlOpenStatement qcompound = (SqlOpenStatement)(object)compound;
                    foreach (IMatchResult newr in CursorNamePropMatcher.MultiMatchCompound(qcompound.CursorName, r, ctxt))
                    {
                        r = newr;
                        IEnumerable<IMatchResult> rs;
                        // The presence test does not use newr, so if it fails for the first
                        // CursorName state it fails for all of them. break ends the outer loop and
                        // nothing is yielded.
                        if (qcompound.Using.HasValue && UsingPropMatcher.Specified)
                            rs = (UsingPropMatcher.Matcher.MultiMatchCompound(qcompound.Using.Value, r, ctxt));
                        else if (!qcompound.Using.HasValue && !UsingPropMatcher.Specified)
                            rs = (MatchResult.SingleElementSequence(r));
                        else
                            break;
                        // Both branches feed this loop. When Using is absent on both sides, the
                        // current state, wrapped by MatchResult.SingleElementSequence, is what
                        // gets yielded.
                        foreach (IMatchResult subnewr in rs)
                        {
                            r = subnewr;
                            yield return r;
                        }
                    }
                }
            }
            #endregion
            #region IMatchinable Members
            /// <summary>
            /// Example output: "(SqlOpenStatement _: ((@`_.CursorName` :" plus the cursor pattern,
            /// ")&amp;(@`_.Using` :" plus the option pattern, ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlOpenStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CursorName` :");
                CursorNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The "&" joins the two property groups, so the pattern text requires both of
                // them, just as the matching code checks both.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Using` :");
                UsingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        /// <summary>
        /// Matches SqlActionKeywordValue. Keyword is matched as an atom, not a compound node, and
        /// NameList is optional.
        /// </summary>
        public class SqlActionKeywordValueMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Used through MatchAtom and MultiMatchAtom because Keyword is held as an atom value.
            /// </summary>
            private IMatcher KeywordPropMatcher;
            private OptionMatcher NameListPropMatcher;
            public SqlActionKeywordValueMatcher(IMatcher KeywordPropMatcher, OptionMatcher NameListPropMatcher) { this.KeywordPropMatcher = KeywordPropMatcher; this.NameListPropMatcher = NameListPropMatcher; }
            #region IMatchable Members
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlActionKeywordValue)
                {
                    SqlActionKeywordValue qcompound = (SqlActionKeywordValue)(object)compound;
                    result = new MatchResult(true);
                    // Keyword is checked first; if it fails, NameList is never examined.
                    IMatchResult r = KeywordPropMatcher.MatchAtom(qcompound.Keyword);
                    if (!r.Success)
                        return r;
                    result = result.Combine(r);
                    // Uses the same presence rule as Using in SqlOpenStatementMatcher:
                    // NameList.Value is matched only when it exists and the option is Specified.
                    // Absence on both sides succeeds, and any other mix fails.
                    if (qcompound.NameList.HasValue && NameListPropMatcher.Specified)
                        r = NameListPropMatcher.Matcher.MatchCompound(qcompound.NameList.Value);
                    else if (!qcompound.NameList.HasValue && !NameListPropMatcher.Specified)
                        r = new MatchResult(true);
                    else
                        r = MatchResult.Fail;
                    if (!r.Success)
                        return r;
                    // Folds the NameList outcome, whether a real match or a plain success from
                    // both sides being absent, into the running result.
                    result = result.Combine(r);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Searches Keyword from currBs and continues each resulting state through NameList,
            /// yielding every combined state.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult r = currBs;
                if (compound is SqlActionKeywordValue)
                {
                    SqlActionKeywordValue qcompound = (SqlActionKeywordValue)(object)compound;
                    foreach (IMatchResult newr in KeywordPropMatcher.MultiMatchAtom(qcompound.Keyword, r, ctxt))
                    {
                        r = newr;
                        IEnumerable<IMatchResult> rs;
                        // As in SqlOpenStatementMatcher, a presence mismatch does not depend on
                        // the Keyword state, so break ends the search with no output.
                        if (qcompound.NameList.HasValue && NameListPropMatcher.Specified)
                            rs = (NameListPropMatcher.Matcher.MultiMatchCompound(qcompound.NameList.Value, r, ctxt));
                        else if (!qcompound.NameList.HasValue && !NameListPropMatcher.Specified)
                            rs = (MatchResult.SingleElementSequence(r));
                        else
                            break;
                        // Yields every NameList state, or the single current state when NameList
                        // is absent on both sides.
                        foreach (IMatchResult subnewr in rs)
                        {
                            r = subnewr;
                            yield return r;
                        }
                    }
                }
            }
            #endregion
            #region IMatchinable Members
            /// <summary>
            /// Writes the Keyword and NameList groups joined by "&amp;" inside
            /// "(SqlActionKeywordValue _: (...))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlActionKeywordValue _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NameList` :");
                NameListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        /// <summary>
        /// Matches SqlActionPrivileges, whose Action property is a list of ISqlAction items checked
        /// by a sequence matcher.
        /// </summary>
        public class SqlActionPrivilegesMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// A sequence matcher over the Action list, as opposed to a matcher for a single node.
            /// </summary>
            private ISeqMatcher<ISqlAction> ActionPropMatcher;
            public SqlActionPrivilegesMatcher(ISeqMatcher<ISqlAction> ActionPropMatcher) { this.ActionPropMatcher = ActionPropMatcher; }
            #region IMatchable Members
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlActionPrivileges)
                {
                    SqlActionPrivileges qcompound = (SqlActionPrivileges)(object)compound;
                    result = new MatchResult(true);
                    // Index 0 starts the sequence matcher at the first element of Action.
                    IMatchResult r = ActionPropMatcher.Match(0, qcompound.Action);
                    if (!r.Success)
                        return r;
                    // The success combined here holds only the bindings from the Action sequence.
                    result = result.Combine(r);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult r = currBs;
                if (compound is SqlActionPrivileges)
                {
                    SqlActionPrivileges qcompound = (SqlActionPrivileges)(object)compound;
                    // Yields, in turn, every state the sequence matcher gives for Action, starting
                    // at index 0 from currBs.
                    foreach (IMatchResult newr in ActionPropMatcher.MultiMatch(0, qcompound.Action, r, ctxt))
                    {
                        r = newr;
                        yield return r;
                    }
                }
            }
            #endregion
            #region IMatchinable Members
            /// <summary>
            /// Produces "(SqlActionPrivileges _: ((@`_.Action` :" plus the sequence pattern and
            /// ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlActionPrivileges _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Action` :");
                ActionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        /// <summary>
        /// Matches SqlActionSelectMethodList, whose MethodList holds SqlRoutineDesignator items
        /// checked as a sequence.
        /// </summary>
        public class SqlActionSelectMethodListMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// A sequence matcher for the SqlRoutineDesignator items in MethodList.
            /// </summary>
            private ISeqMatcher<SqlRoutineDesignator> MethodListPropMatcher;
            public SqlActionSelectMethodListMatcher(ISeqMatcher<SqlRoutineDesignator> MethodListPropMatcher) { this.MethodListPropMatcher = MethodListPropMatcher; }
            #region IMatchable Members
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlActionSelectMethodList)
                {
                    SqlActionSelectMethodList qcompound = (SqlActionSelectMethodList)(object)compound;
                    result = new MatchResult(true);
                    // Matching begins at position 0 of MethodList; a failure is passed back
                    // unchanged.
                    IMatchResult r = MethodListPropMatcher.Match(0, qcompound.MethodList);
                    if (!r.Success)
                        return r;
                    result = result.Combine(r);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult r = currBs;
                if (compound is SqlActionSelectMethodList)
                {
                    SqlActionSelectMethodList qcompound = (SqlActionSelectMethodList)(object)compound;
                    // Every state the sequence search yields for MethodList is passed on; a type
                    // miss yields none.
                    foreach (IMatchResult newr in MethodListPropMatcher.MultiMatch(0, qcompound.MethodList, r, ctxt))
                    {
                        r = newr;
                        yield return r;
                    }
                }
            }
            #endregion
            #region IMatchinable Members
            /// <summary>
            /// Wraps the MethodList sequence pattern in "(SqlActionSelectMethodList _:
            /// ((@`_.MethodList` :" and ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlActionSelectMethodList _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.MethodList` :");
                MethodListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        /// <summary>
        /// Leaf matcher for SqlAdminOptionFor; only the node type is tested.
        /// </summary>
        public class SqlAdminOptionForMatcher : BaseTypeMatcher
        {
            public SqlAdminOptionForMatcher() { }
            #region IMatchable Members
            /// <summary>
            /// A SqlAdminOptionFor gives a new success, and any other node gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlAdminOptionFor)
                {
                    SqlAdminOptionFor qcompound = (SqlAdminOptionFor)(object)compound;
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Yields the incoming state once when the type fits and nothing otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult r = currBs;
                if (compound is SqlAdminOptionFor)
                {
                    SqlAdminOptionFor qcompound = (SqlAdminOptionFor)(object)compound;
                    yield return r;
                }
                else
                {
                    yield break;
                }
            }
            #endregion
            #region IMatchinable Members
            /// <summary>
            /// Emits "(SqlAdminOptionFor _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAdminOptionFor _");
                builder.Append(")");
            }
            #endregion
        }
        /// <summary>
        /// Matches SqlAllPrivileges, which has one optional atom property, Privileges.
        /// </summary>
        public class SqlAllPrivilegesMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// States whether Privileges must be present and, when Specified, which atom it must
            /// match.
            /// </summary>
            private OptionMatcher PrivilegesPropMatcher;
            public SqlAllPrivilegesMatcher(OptionMatcher PrivilegesPropMatcher) { this.PrivilegesPropMatcher = PrivilegesPropMatcher; }
            #region IMatchable Members
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlAllPrivileges)
                {
                    SqlAllPrivileges qcompound = (SqlAllPrivileges)(object)compound;
                    result = new MatchResult(true);
                    IMatchResult r;
                    // Privileges is matched as an atom when it is present and the option is
                    // Specified. Example: a node without Privileges checked against an unspecified
                    // option succeeds and adds nothing.
                    if (qcompound.Privileges.HasValue && PrivilegesPropMatcher.Specified)
                        r = PrivilegesPropMatcher.Matcher.MatchAtom(qcompound.Privileges.Value);
                    else if (!qcompound.Privileges.HasValue && !PrivilegesPropMatcher.Specified)
                        r = new MatchResult(true);
                    else
                        r = MatchResult.Fail;
                    // A presence mismatch or atom failure returns that result at once.
                    if (!r.Success)
                        return r;
                    result = result.Combine(r);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// With only one property there is no outer loop, so a presence mismatch ends the
            /// sequence through yield break.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult r = currBs;
                if (compound is SqlAllPrivileges)
                {
                    SqlAllPrivileges qcompound = (SqlAllPrivileges)(object)compound;
                    IEnumerable<IMatchResult> rs;
                    if (qcompound.Privileges.HasValue && PrivilegesPropMatcher.Specified)
                        rs = (PrivilegesPropMatcher.Matcher.MultiMatchAtom(qcompound.Privileges.Value, r, ctxt));
                    else if (!qcompound.Privileges.HasValue && !PrivilegesPropMatcher.Specified)
                        rs = (MatchResult.SingleElementSequence(r));
                    else
                        yield break;
                    // Passes on every atom-match state, or just the wrapped current state when
                    // Privileges is absent on both sides.
                    foreach (IMatchResult newr in rs)
                    {
                        r = newr;
                        yield return r;
                    }
                }
            }
            #endregion
            #region IMatchinable Members
            /// <summary>
            /// Writes "(SqlAllPrivileges _: ((@`_.Privileges` :" plus the option's pattern and
            /// ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAllPrivileges _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Privileges` :");
                PrivilegesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        /// <summary>
        /// Matches SqlAllSchemaPrivileges by its single required compound property, Object.
        /// </summary>
        public class SqlAllSchemaPrivilegesMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Run on the Object property in both Match and MultiMatchCompound.
            /// </summary>
            private IMatcher ObjectPropMatcher;
            public SqlAllSchemaPrivilegesMatcher(IMatcher ObjectPropMatcher) { this.ObjectPropMatcher = ObjectPropMatcher; }
            #region IMatchable Members
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlAllSchemaPrivileges)
                {
                    SqlAllSchemaPrivileges qcompound = (SqlAllSchemaPrivileges)(object)compound;
                    result = new MatchResult(true);
                    // The Object sub-match decides the outcome; a failure is returned as it is.
                    IMatchResult r = ObjectPropMatcher.MatchCompound(qcompound.Object);
                    if (!r.Success)
                        return r;
                    result = result.Combine(r);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult r = currBs;
                if (compound is SqlAllSchemaPrivileges)
                {
                    SqlAllSchemaPrivileges qcompound = (SqlAllSchemaPrivileges)(object)compound;
                    // Each state the Object matcher yields from currBs is passed on in the order
                    // produced.
                    foreach (IMatchResult newr in ObjectPropMatcher.MultiMatchCompound(qcompound.Object, r, ctxt))
                    {
                        r = newr;
                        yield return r;
                    }
                }
            }
            #endregion
            #region IMatchinable Members
            /// <summary>
            /// Emits "(SqlAllSchemaPrivileges _: ((@`_.Object` :" followed by the Object pattern
            /// and ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAllSchemaPrivileges _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Object` :");
                ObjectPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        /// <summary>
        /// Matches SqlCharacterSetPrivileges by its single required compound property,
        /// CharacterSet.
        /// </summary>
        public class SqlCharacterSetPrivilegesMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Applied to the CharacterSet property in every matching path of this class.
            /// </summary>
            private IMatcher CharacterSetPropMatcher;
            public SqlCharacterSetPrivilegesMatcher(IMatcher CharacterSetPropMatcher) { this.CharacterSetPropMatcher = CharacterSetPropMatcher; }
            #region IMatchable Members
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlCharacterSetPrivileges)
                {
                    SqlCharacterSetPrivileges qcompound = (SqlCharacterSetPrivileges)(object)compound;
                    result = new MatchResult(true);
                    // A failing CharacterSet match is returned directly; a success is combined
                    // into the type-level result.
                    IMatchResult r = CharacterSetPropMatcher.MatchCompound(qcompound.CharacterSet);
                    if (!r.Success)
                        return r;
                    result = result.Combine(r);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult r = currBs;
                if (compound is SqlCharacterSetPrivileges)
                {
                    SqlCharacterSetPrivileges qcompound = (SqlCharacterSetPrivileges)(object)compound;
                    // Yields every state from the CharacterSet search and nothing on a type miss.
                    foreach (IMatchResult newr in CharacterSetPropMatcher.MultiMatchCompound(qcompound.CharacterSet, r, ctxt))
                    {
                        r = newr;
                        yield return r;
                    }
                }
            }
            #endregion
            #region IMatchinable Members
            /// <summary>
            /// Writes the CharacterSet group inside "(SqlCharacterSetPrivileges _: (...))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlCharacterSetPrivileges _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CharacterSet` :");
                CharacterSetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        public partial class SqlDataTypeListMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// A sequence matcher over SqlDataType elements, set only by the constructor below.
            /// </summary>
            private ISeqMatcher<SqlDataType> DataTypeListPropMatcher;
            /// <summary>
            /// Takes the sequence matcher for SqlDataType elements and stores it in
            /// DataTypeListPropMatcher.
            /// </summary>
            public SqlDataTypeListMatcher(ISeqMatcher<SqlDataType> DataTypeListPropMatcher) { this.DataTypeListPropMatcher = DataTypeListPropMatcher; }
        }
    }
}
