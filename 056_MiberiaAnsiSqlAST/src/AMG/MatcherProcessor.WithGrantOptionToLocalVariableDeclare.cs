/*
 * Defines nested matcher classes, each testing whether an AST node is of one SQL node type and
 * whether its properties satisfy the sub-matchers passed to its constructor. Match gives one
 * result by checking the node type and then each property in a fixed order. Successful sub-results
 * are folded together with Combine, and it stops at the first failure. MultiMatchCompound does the
 * same work lazily but enumerates every alternative, nesting one loop per property and threading
 * the current result from one property matcher into the next. Optional properties go through an
 * OptionMatcher, whose Specified flag must agree with whether the node has the value.
 * GenerateMatchinePattern writes the textual pattern a matcher stands for, naming the node type
 * and each property in the same order Match uses.
 */
using System; // Exception
using System.Text; // StringBuilder
using System.Collections.Generic; // IEnumerable
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

// A Matcher Processor consists of a set of matchers, each one for one of
// the language constructs.

namespace Miberia.AnsiSql.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        // Class SqlWithGrantOptionMatcher -----------------------------------
        public partial class SqlWithGrantOptionMatcher
           : BaseTypeMatcher
        {

            /// <summary>
            /// Writes the type-only pattern "(SqlWithGrantOption _)" with no property clauses. Its
            /// parentheses must stay paired because a containing matcher can append this text
            /// inside its own pattern on the same builder.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlWithGrantOption _");
                builder.Append(")");
            }
        }



        // Class SqlWithHierarchyOptionMatcher -----------------------------------
        public class SqlWithHierarchyOptionMatcher
           : BaseTypeMatcher
        {

            /// <summary>
            /// Succeeds for any SqlWithHierarchyOption node, since no property is checked here; any
            /// other node type gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                if (compound is SqlWithHierarchyOption)
                {
                    SqlWithHierarchyOption c = (SqlWithHierarchyOption)compound;
                    return new MatchResult(true);

                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields currBs unchanged exactly once when the node is a SqlWithHierarchyOption, so a
            /// caller chaining matchers keeps the bindings gathered so far; for any other node the
            /// sequence is empty.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {

                IMatchResult lastBs = currBs;

                if (compound is SqlWithHierarchyOption)
                {
                    SqlWithHierarchyOption c = (SqlWithHierarchyOption)compound;
                    yield return lastBs;
                }

                yield break;
            }

            /// <summary>
            /// Same type-only pattern form, here "(SqlWithHierarchyOption _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlWithHierarchyOption _");
                builder.Append(")");
            }
        }



        // Class SqlDateTimeValueFunctionMatcher -----------------------------------
        public class SqlDateTimeValueFunctionMatcher
           : BaseTypeMatcher
        {
            /// <summary>
            /// Pattern for the Alias property, matched as a compound node; both Match and
            /// MultiMatchCompound consult it unconditionally, so Alias is treated as required.
            /// </summary>
            private IMatcher AliasPropMatcher;
            /// <summary>
            /// Pattern for the nullable Precision; Specified says whether the pattern expects a
            /// precision at all, and Matcher is used only when both it and the value are present.
            /// </summary>
            private OptionMatcher PrecisionPropMatcher;

            // Constructor.
            public SqlDateTimeValueFunctionMatcher(IMatcher AliasPropMatcher,
                OptionMatcher PrecisionPropMatcher)
            {
                this.AliasPropMatcher = AliasPropMatcher;
                this.PrecisionPropMatcher = PrecisionPropMatcher;
            }

            /// <summary>
            /// Checks Alias first, then Precision, and returns the first failing sub-result itself
            /// rather than MatchResult.Fail, so a caller sees the result from the property that
            /// broke the match.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                if (compound is SqlDateTimeValueFunction)
                {
                    SqlDateTimeValueFunction c = (SqlDateTimeValueFunction)compound;
                    // Starts from a fresh successful result into which each passing property
                    // result is combined in turn.
                    IMatchResult currBs = new MatchResult(true);

                    IMatchResult matcher = this.AliasPropMatcher.MatchCompound(
                            c.Alias);
                    if (!matcher.Success)
                        return matcher;
                    currBs = currBs.Combine(matcher);

                    // There are three cases. If both a precision and a precision pattern exist,
                    // the value is matched. If neither exists, that counts as success. If exactly
                    // one exists, the match fails. Example: a node with no precision against a
                    // pattern that specifies one lands in the third case and fails.
                    if (c.Precision.HasValue && this.PrecisionPropMatcher.Specified)
                        matcher = this.PrecisionPropMatcher.Matcher.MatchCompound(
                            c.Precision.Value);
                    else if (!c.Precision.HasValue && !this.PrecisionPropMatcher.Specified)
                        matcher = new MatchResult(true);
                    else
                        matcher = MatchResult.Fail;
                    if (!matcher.Success)
                        return matcher;
                    currBs = currBs.Combine(matcher);

                    return currBs;

                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Enumerates lazily every way the node can match. Each Alias result becomes the
            /// starting point for matching Precision, and every Precision result that follows from
            /// it is yielded. One Alias alternative with two Precision alternatives therefore gives
            /// two results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {

                IMatchResult lastBs = currBs;

                // A node of another type produces an empty sequence, because the method then falls
                // through without yielding anything.
                if (compound is SqlDateTimeValueFunction)
                {
                    SqlDateTimeValueFunction c = (SqlDateTimeValueFunction)compound;
                    foreach (IMatchResult r1 in this.AliasPropMatcher.MultiMatchCompound(
                            c.Alias, lastBs, ctxt))
                    {

                        IEnumerable<IMatchResult> matcher;

                        // The Precision call receives lastBs as it is at this moment; reassigning
                        // lastBs inside the inner loop does not alter the sequence already
                        // requested.
                        lastBs = r1;
                        // The break below leaves the whole Alias loop, not just this step. The
                        // presence test does not depend on r1, so it would fail the same way for
                        // every Alias alternative, and ending the sequence here loses no results.
                        if (c.Precision.HasValue && this.PrecisionPropMatcher.Specified)
                            matcher = this.PrecisionPropMatcher.Matcher.MultiMatchCompound(
                                c.Precision.Value, lastBs, ctxt);
                        else if (!c.Precision.HasValue && !this.PrecisionPropMatcher.Specified)
                            matcher = MatchResult.SingleElementSequence(lastBs);
                        else
                            break;
                        foreach (IMatchResult r2 in matcher)
                        {
                            lastBs = r2;

                            yield return lastBs;

                        }
                    }
                }
            }

            /// <summary>
            /// Builds "(SqlDateTimeValueFunction _: ((@`_.Alias` :A)&amp;(@`_.Precision` :P)))",
            /// where A and P are the text the two property matchers append. Property clauses are
            /// joined with &amp; in the same order Match checks them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDateTimeValueFunction _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Alias` :");
                this.AliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Precision` :");
                this.PrecisionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the ": (" group opened before the property clauses; the next append
                // closes the type clause.
                builder.Append(")");
                builder.Append(")");
            }
        }



        // Class SqlDateTimeValueOptionMatcher -----------------------------------
        public class SqlDateTimeValueOptionMatcher
           : BaseTypeMatcher
        {
            /// <summary>
            /// Pattern for the Alias property, which in this node is matched as an atom value
            /// rather than as a compound node.
            /// </summary>
            private IMatcher AliasPropMatcher;

            // Constructor.
            public SqlDateTimeValueOptionMatcher(IMatcher AliasPropMatcher)
            {
                this.AliasPropMatcher = AliasPropMatcher;
            }

            /// <summary>
            /// Single-property version of the same scheme: Alias must pass MatchAtom, and a failing
            /// result is returned as it is.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                if (compound is SqlDateTimeValueOption)
                {
                    SqlDateTimeValueOption c = (SqlDateTimeValueOption)compound;
                    IMatchResult currBs = new MatchResult(true);

                    IMatchResult matcher = this.AliasPropMatcher.MatchAtom(
                            c.Alias);
                    if (!matcher.Success)
                        return matcher;
                    currBs = currBs.Combine(matcher);

                    return currBs;

                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields, in order, each result the Alias matcher returns when started from currBs.
            /// There is no further property, so those results pass through untouched, and a node of
            /// another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {

                IMatchResult lastBs = currBs;

                if (compound is SqlDateTimeValueOption)
                {
                    SqlDateTimeValueOption c = (SqlDateTimeValueOption)compound;
                    foreach (IMatchResult r in this.AliasPropMatcher.MultiMatchAtom(
                            c.Alias, lastBs, ctxt))
                    {

                                lastBs = r;

                                yield return lastBs;

                    }
                }
            }

            /// <summary>
            /// Same layout with a single Alias clause, so no &amp; separator is written.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDateTimeValueOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Alias` :");
                this.AliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }



        // Class SqlAssignDefaultMatcher -----------------------------------
        public class SqlAssignDefaultMatcher
           : BaseTypeMatcher
        {

            /// <summary>
            /// Type test only: any SqlAssignDefault succeeds and anything else fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                if (compound is SqlAssignDefault)
                {
                    SqlAssignDefault c = (SqlAssignDefault)compound;
                    return new MatchResult(true);

                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Passes currBs through once for a SqlAssignDefault and yields nothing otherwise, the
            /// same shape as the hierarchy-option matcher.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {

                IMatchResult lastBs = currBs;

                if (compound is SqlAssignDefault)
                {
                    SqlAssignDefault c = (SqlAssignDefault)compound;
                    yield return lastBs;
                }

                yield break;
            }

            /// <summary>
            /// Type-only pattern "(SqlAssignDefault _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAssignDefault _");
                builder.Append(")");
            }
        }



        // Class SqlAssignEqualMatcher -----------------------------------
        public class SqlAssignEqualMatcher
           : BaseTypeMatcher
        {
            /// <summary>
            /// Pattern for the Assign property, matched as an atom.
            /// </summary>
            private IMatcher AssignPropMatcher;

            // Constructor.
            public SqlAssignEqualMatcher(IMatcher AssignPropMatcher)
            {
                this.AssignPropMatcher = AssignPropMatcher;
            }

            /// <summary>
            /// Matches Assign with MatchAtom. On failure that sub-result is returned directly;
            /// otherwise it is combined into a fresh success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                if (compound is SqlAssignEqual)
                {
                    SqlAssignEqual c = (SqlAssignEqual)compound;
                    IMatchResult currBs = new MatchResult(true);

                    IMatchResult matcher = this.AssignPropMatcher.MatchAtom(
                            c.Assign);
                    if (!matcher.Success)
                        return matcher;
                    currBs = currBs.Combine(matcher);

                    return currBs;

                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Each alternative the Assign matcher produces from currBs is yielded as it is, in the
            /// order that matcher gives them.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {

                IMatchResult lastBs = currBs;

                if (compound is SqlAssignEqual)
                {
                    SqlAssignEqual c = (SqlAssignEqual)compound;
                    foreach (IMatchResult r in this.AssignPropMatcher.MultiMatchAtom(
                            c.Assign, lastBs, ctxt))
                    {

                                lastBs = r;

                                yield return lastBs;

                    }
                }
            }

            /// <summary>
            /// Produces "(SqlAssignEqual _: ((@`_.Assign` :X)))" for an Assign pattern X.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAssignEqual _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Assign` :");
                this.AssignPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }



        // Class SqlDeclarationItemCommaListMatcher -----------------------------------
        public class SqlDeclarationItemCommaListMatcher
           : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher applied to the whole List property, typed to its
            /// ISqlDeclarationItem elements.
            /// </summary>
            private ISeqMatcher<ISqlDeclarationItem> ListPropMatcher;

            // Constructor.
            public SqlDeclarationItemCommaListMatcher(ISeqMatcher<ISqlDeclarationItem> ListPropMatcher)
            {
                this.ListPropMatcher = ListPropMatcher;
            }

            /// <summary>
            /// Hands the entire List to the sequence matcher with 0 as its first argument, and
            /// whatever that returns decides the match.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                if (compound is SqlDeclarationItemCommaList)
                {
                    SqlDeclarationItemCommaList c = (SqlDeclarationItemCommaList)compound;
                    IMatchResult currBs = new MatchResult(true);

                    IMatchResult matcher = this.ListPropMatcher.Match(0, c.List);
                    if (!matcher.Success)
                        return matcher;
                    currBs = currBs.Combine(matcher);

                    return currBs;

                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields every result the sequence matcher produces for the list, starting from currBs
            /// and passing the same 0 argument as Match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {

                IMatchResult lastBs = currBs;

                if (compound is SqlDeclarationItemCommaList)
                {
                    SqlDeclarationItemCommaList c = (SqlDeclarationItemCommaList)compound;
                    foreach (IMatchResult r in this.ListPropMatcher.MultiMatch(0, 
                            c.List, lastBs, ctxt))
                    {

                                lastBs = r;

                                yield return lastBs;

                    }
                }
            }

            /// <summary>
            /// Produces "(SqlDeclarationItemCommaList _: ((@`_.List` :L)))", with L written by the
            /// sequence matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDeclarationItemCommaList _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.List` :");
                this.ListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }



        // Class SqlDeclarationItemListMatcher -----------------------------------
        public class SqlDeclarationItemListMatcher
           : BaseTypeMatcher
        {
            /// <summary>
            /// Same as the comma-list matcher, except that its elements are
            /// SqlDeclarationItemWithSemiColon nodes.
            /// </summary>
            private ISeqMatcher<SqlDeclarationItemWithSemiColon> ListPropMatcher;

            // Constructor.
            public SqlDeclarationItemListMatcher(ISeqMatcher<SqlDeclarationItemWithSemiColon> ListPropMatcher)
            {
                this.ListPropMatcher = ListPropMatcher;
            }

            /// <summary>
            /// Same logic as the comma-list Match, applied to a SqlDeclarationItemList node.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                if (compound is SqlDeclarationItemList)
                {
                    SqlDeclarationItemList c = (SqlDeclarationItemList)compound;
                    IMatchResult currBs = new MatchResult(true);

                    IMatchResult matcher = this.ListPropMatcher.Match(0, c.List);
                    if (!matcher.Success)
                        return matcher;
                    currBs = currBs.Combine(matcher);

                    return currBs;

                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields each sequence-matcher result started from currBs; another node type gives an
            /// empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {

                IMatchResult lastBs = currBs;

                if (compound is SqlDeclarationItemList)
                {
                    SqlDeclarationItemList c = (SqlDeclarationItemList)compound;
                    foreach (IMatchResult r in this.ListPropMatcher.MultiMatch(0, 
                            c.List, lastBs, ctxt))
                    {

                                lastBs = r;

                                yield return lastBs;

                    }
                }
            }

            /// <summary>
            /// Pattern with a single List clause, built like the comma-list pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDeclarationItemList _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.List` :");
                this.ListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }



        // Class SqlDeclarationItemWithSemiColonMatcher -----------------------------------
        public class SqlDeclarationItemWithSemiColonMatcher
           : BaseTypeMatcher
        {
            /// <summary>
            /// Pattern for the wrapped Item node, matched as a compound.
            /// </summary>
            private IMatcher ItemPropMatcher;

            // Constructor.
            public SqlDeclarationItemWithSemiColonMatcher(IMatcher ItemPropMatcher)
            {
                this.ItemPropMatcher = ItemPropMatcher;
            }

            /// <summary>
            /// Success depends only on Item; this matcher adds a type check around it.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                if (compound is SqlDeclarationItemWithSemiColon)
                {
                    SqlDeclarationItemWithSemiColon c = (SqlDeclarationItemWithSemiColon)compound;
                    IMatchResult currBs = new MatchResult(true);

                    IMatchResult matcher = this.ItemPropMatcher.MatchCompound(
                            c.Item);
                    if (!matcher.Success)
                        return matcher;
                    currBs = currBs.Combine(matcher);

                    return currBs;

                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields every alternative the Item matcher returns from currBs, unchanged.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {

                IMatchResult lastBs = currBs;

                if (compound is SqlDeclarationItemWithSemiColon)
                {
                    SqlDeclarationItemWithSemiColon c = (SqlDeclarationItemWithSemiColon)compound;
                    foreach (IMatchResult r in this.ItemPropMatcher.MultiMatchCompound(
                            c.Item, lastBs, ctxt))
                    {

                                lastBs = r;

                                yield return lastBs;

                    }
                }
            }

            /// <summary>
            /// Produces "(SqlDeclarationItemWithSemiColon _: ((@`_.Item` :I)))" for an Item pattern
            /// I.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDeclarationItemWithSemiColon _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Item` :");
                this.ItemPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }



        // Class SqlDeclareStatementMatcher -----------------------------------
        public class SqlDeclareStatementMatcher
           : BaseTypeMatcher
        {
            /// <summary>
            /// Pattern for the optional Declare value, matched as an atom when both value and
            /// pattern are present.
            /// </summary>
            private OptionMatcher DeclarePropMatcher;
            /// <summary>
            /// Pattern for the optional Value node, matched as a compound under the same presence
            /// rule.
            /// </summary>
            private OptionMatcher ValuePropMatcher;

            // Constructor.
            public SqlDeclareStatementMatcher(OptionMatcher DeclarePropMatcher,
                OptionMatcher ValuePropMatcher)
            {
                this.DeclarePropMatcher = DeclarePropMatcher;
                this.ValuePropMatcher = ValuePropMatcher;
            }

            /// <summary>
            /// Checks Declare, then Value, with the three-case presence rule. It stops at the first
            /// failure, so Value is never inspected once Declare has failed.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                if (compound is SqlDeclareStatement)
                {
                    SqlDeclareStatement c = (SqlDeclareStatement)compound;
                    IMatchResult currBs = new MatchResult(true);

                    IMatchResult matcher;
                    // Example: Declare present but DeclarePropMatcher not specified gives
                    // MatchResult.Fail, which the following check returns at once.
                    if (c.Declare.HasValue && this.DeclarePropMatcher.Specified)
                        matcher = this.DeclarePropMatcher.Matcher.MatchAtom(
                            c.Declare.Value);
                    else if (!c.Declare.HasValue && !this.DeclarePropMatcher.Specified)
                        matcher = new MatchResult(true);
                    else
                        matcher = MatchResult.Fail;
                    if (!matcher.Success)
                        return matcher;
                    currBs = currBs.Combine(matcher);

                    if (c.Value.HasValue && this.ValuePropMatcher.Specified)
                        matcher = this.ValuePropMatcher.Matcher.MatchCompound(
                            c.Value.Value);
                    else if (!c.Value.HasValue && !this.ValuePropMatcher.Specified)
                        matcher = new MatchResult(true);
                    else
                        matcher = MatchResult.Fail;
                    if (!matcher.Success)
                        return matcher;
                    currBs = currBs.Combine(matcher);

                    return currBs;

                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Lazy counterpart of Match. A Declare presence mismatch ends the sequence before any
            /// loop runs. Otherwise each Declare alternative seeds the Value matching, and every
            /// Value alternative after it is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {

                IMatchResult lastBs = currBs;

                if (compound is SqlDeclareStatement)
                {
                    SqlDeclareStatement c = (SqlDeclareStatement)compound;
                    IEnumerable<IMatchResult> matcher;

                    if (c.Declare.HasValue && this.DeclarePropMatcher.Specified)
                        matcher = this.DeclarePropMatcher.Matcher.MultiMatchAtom(
                            c.Declare.Value, lastBs, ctxt);
                    else if (!c.Declare.HasValue && !this.DeclarePropMatcher.Specified)
                        matcher = MatchResult.SingleElementSequence(lastBs);
                    else
                        yield break;
                    // When Declare is absent on both sides, the single wrapped lastBs lets this
                    // loop run once, so Value is still checked.
                    foreach (IMatchResult r1 in matcher)
                    {
                        IEnumerable<IMatchResult> matcher2;

                        lastBs = r1;
                        // As with Precision above, a Value presence mismatch does not depend on
                        // r1. The break therefore ends the whole outer loop, and the sequence
                        // yields nothing more.
                        if (c.Value.HasValue && this.ValuePropMatcher.Specified)
                            matcher2 = this.ValuePropMatcher.Matcher.MultiMatchCompound(
                                c.Value.Value, lastBs, ctxt);
                        else if (!c.Value.HasValue && !this.ValuePropMatcher.Specified)
                            matcher2 = MatchResult.SingleElementSequence(lastBs);
                        else
                            break;

                        foreach (IMatchResult r2 in matcher2)
                        {
                            lastBs = r2;

                            yield return lastBs;

                        }
                    }
                }
            }

            /// <summary>
            /// Produces "(SqlDeclareStatement _: ((@`_.Declare` :D)&amp;(@`_.Value` :V)))", where D
            /// and V are whatever the two OptionMatchers write.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDeclareStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Declare` :");
                this.DeclarePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                this.ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }



        // Class SqlLocalVariableAssignExpressionMatcher -----------------------------------
        public class SqlLocalVariableAssignExpressionMatcher
           : BaseTypeMatcher
        {
            /// <summary>
            /// Pattern for the required Assignment property, matched as a compound node before
            /// Value.
            /// </summary>
            private IMatcher AssignmentPropMatcher;
            /// <summary>
            /// Pattern for the required Value property, matched as a compound node only after
            /// Assignment has passed.
            /// </summary>
            private IMatcher ValuePropMatcher;

            // Constructor.
            public SqlLocalVariableAssignExpressionMatcher(IMatcher AssignmentPropMatcher,
                IMatcher ValuePropMatcher)
            {
                this.AssignmentPropMatcher = AssignmentPropMatcher;
                this.ValuePropMatcher = ValuePropMatcher;
            }

            /// <summary>
            /// Casts each property to ICompound before handing it over. Value is matched only after
            /// Assignment succeeds, and both results are combined in that order.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                if (compound is SqlLocalVariableAssignExpression)
                {
                    SqlLocalVariableAssignExpression c = (SqlLocalVariableAssignExpression)compound;
                    IMatchResult currBs = new MatchResult(true);

                    IMatchResult matcher = this.AssignmentPropMatcher.MatchCompound(
                            (ICompound)c.Assignment);
                    if (!matcher.Success)
                        return matcher;
                    currBs = currBs.Combine(matcher);

                    matcher = this.ValuePropMatcher.MatchCompound(
                            (ICompound)c.Value);
                    if (!matcher.Success)
                        return matcher;
                    currBs = currBs.Combine(matcher);

                    return currBs;

                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Nested loops give every pairing: for each Assignment alternative, all Value
            /// alternatives started from it are yielded. Two Assignment and three Value
            /// alternatives therefore give six results, grouped by Assignment.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {

                IMatchResult lastBs = currBs;

                if (compound is SqlLocalVariableAssignExpression)
                {
                    SqlLocalVariableAssignExpression c = (SqlLocalVariableAssignExpression)compound;
                    foreach (IMatchResult r1 in this.AssignmentPropMatcher.MultiMatchCompound(
                            c.Assignment, lastBs, ctxt))
                    {

                        lastBs = r1;
                        foreach (IMatchResult r2 in this.ValuePropMatcher.MultiMatchCompound(
                                c.Value, lastBs, ctxt))
                        {

                            lastBs = r2;

                            yield return lastBs;

                        }
                    }
                }
            }

            /// <summary>
            /// Produces "(SqlLocalVariableAssignExpression _: ((@`_.Assignment` :A)&amp;(@`_.Value`
            /// :V)))", in the same order the properties are matched.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlLocalVariableAssignExpression _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Assignment` :");
                this.AssignmentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                this.ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }



        // Class SqlLocalVariableDeclareMatcher -----------------------------------
        public partial class SqlLocalVariableDeclareMatcher
           : BaseTypeMatcher
        {
            /// <summary>
            /// Required pattern for VariablesNames, matched as a compound node.
            /// </summary>
            private IMatcher VariablesNamesPropMatcher;
            /// <summary>
            /// Optional patterns for DataType and AssignExpression; each Specified flag must agree
            /// with whether the node has that value.
            /// </summary>
            private OptionMatcher DataTypePropMatcher;
            private OptionMatcher AssignExpressionPropMatcher;

            // Constructor.
            public SqlLocalVariableDeclareMatcher(IMatcher VariablesNamesPropMatcher,
                OptionMatcher DataTypePropMatcher, OptionMatcher AssignExpressionPropMatcher)
            {
                this.VariablesNamesPropMatcher = VariablesNamesPropMatcher;
                this.DataTypePropMatcher = DataTypePropMatcher;
                this.AssignExpressionPropMatcher = AssignExpressionPropMatcher;
            }

            /// <summary>
            /// Checks VariablesNames, then DataType, then AssignExpression, and returns the first
            /// failing sub-result. Only when all three pass is the combined result returned.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                if (compound is SqlLocalVariableDeclare)
                {
                    SqlLocalVariableDeclare c = (SqlLocalVariableDeclare)compound;
                    IMatchResult currBs = new MatchResult(true);

                    IMatchResult matcher = this.VariablesNamesPropMatcher.MatchCompound(
                            c.VariablesNames);
                    if (!matcher.Success)
                        return matcher;
                    currBs = currBs.Combine(matcher);

                    // Example: if the names match and DataType is absent while its pattern is
                    // unspecified, this step succeeds and matching moves on.
                    if (c.DataType.HasValue && this.DataTypePropMatcher.Specified)
                        matcher = this.DataTypePropMatcher.Matcher.MatchCompound(
                            c.DataType.Value);
                    else if (!c.DataType.HasValue && !this.DataTypePropMatcher.Specified)
                        matcher = new MatchResult(true);
                    else
                        matcher = MatchResult.Fail;
                    if (!matcher.Success)
                        return matcher;
                    currBs = currBs.Combine(matcher);

                    // Same rule for AssignExpression, so a declaration with an initializer only
                    // matches a pattern that specifies one, and one without only matches a pattern
                    // that does not.
                    if (c.AssignExpression.HasValue && this.AssignExpressionPropMatcher.Specified)
                        matcher = this.AssignExpressionPropMatcher.Matcher.MatchCompound(
                            c.AssignExpression.Value);
                    else if (!c.AssignExpression.HasValue && !this.AssignExpressionPropMatcher.Specified)
                        matcher = new MatchResult(true);
                    else
                        matcher = MatchResult.Fail;
                    if (!matcher.Success)
                        return matcher;
                    currBs = currBs.Combine(matcher);

                    return currBs;

                }

                return MatchResult.Fail;
            }
        }
    }
}
