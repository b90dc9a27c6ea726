/*
 * Matchers that test Db2 syntax-tree nodes against a pattern, one nested BaseTypeMatcher subclass
 * per node type, each holding sub-matchers for that node's properties passed in through its
 * constructor. Match gives a single verdict: it checks the node's runtime type, matches the
 * properties in declaration order, folds each success into a running result with Combine, and
 * returns the first failing result as it is. MultiMatchCompound is a lazy iterator that threads
 * the incoming result through nested loops, one per property, so it yields one result for each
 * combination the sub-matchers produce and nothing when the type or an optional property does not
 * fit. Nullable properties go through an OptionMatcher, whose Specified flag must agree with
 * whether the node carries a value. GenerateMatchinePattern writes the same structure as text,
 * binding each property as @`_.Name` and joining the property parts with &.
 */
using System.Collections.Generic;
using System.Text;

using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;


namespace Miberia.DB2.Sql.Ast.AMG
{
    #region :: Summary ::
    /// <summary>
    /// Matchers for the Db2 syntax tree types.
    /// </summary>
    #endregion
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        #region :: Db2WaitForOutcomeMatcher ::
        #region :: Summary ::
        /// <summary>
        /// Class Db2WaitForOutcomeMatcher.
        /// </summary>
        #endregion
        #region :: Code ::
        public partial class Db2WaitForOutcomeMatcher : BaseTypeMatcher
        {



            /// <summary>
            /// Db2WaitForOutcome has no properties to check here, so a node of that type matches
            /// exactly once and any other node yields nothing. Because this is an iterator, the
            /// type test only runs when the caller starts enumerating.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is Db2WaitForOutcome)
                {
                    Db2WaitForOutcome comp = (Db2WaitForOutcome)compound;
                    // The incoming result is passed through untouched, since there is nothing in
                    // this node to add to it.
                    yield return result;
                }
            }

            /// <summary>
            /// With no property parts, the pattern is just the type and the wildcard binding,
            /// giving "(Db2WaitForOutcome _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2WaitForOutcome _");
                builder.Append(")");
            }
            #endregion
        }
        #endregion


        #region :: Db2WaitTimeSecMatcher ::
        #region :: Summary ::
        /// <summary>
        /// Class Db2WaitTimeSecMatcher.
        /// </summary>
        #endregion
        #region :: Code ::
        public class Db2WaitTimeSecMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Sub-matcher for the TimeSec child node, set once by the constructor; TimeSec is
            /// matched as a compound, not as an atom.
            /// </summary>
            private IMatcher TimeSecPropMatcher;

            public Db2WaitTimeSecMatcher(IMatcher TimeSecPropMatcher)
            {
                this.TimeSecPropMatcher = TimeSecPropMatcher;
            }

            /// <summary>
            /// Single-result match: the node must be a Db2WaitTimeSec and its TimeSec child must
            /// satisfy the sub-matcher. A node of any other type fails at once without the
            /// sub-matcher being called.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2WaitTimeSec)
                {
                    Db2WaitTimeSec comp = (Db2WaitTimeSec)compound;
                    // Start from a plain success so that Combine has something to merge the
                    // property result into.
                    IMatchResult result = new MatchResult(true);
                    IMatchResult matchingResult;
                    matchingResult = TimeSecPropMatcher.MatchCompound(comp.TimeSec);
                    // On failure the sub-matcher's own result is returned rather than the running
                    // one, so nothing gathered for this node survives a failed match.
                    if (!matchingResult.Success) return matchingResult;
                    // Combine folds the property's result into the running result, which is what
                    // the caller finally receives.
                    result = result.Combine(matchingResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Backtracking match: each result the TimeSec sub-matcher yields, starting from
            /// currBs, is passed on as one full match of this node. If the sub-matcher yields three
            /// results, this yields three; if it yields none, this yields none.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is Db2WaitTimeSec)
                {
                    Db2WaitTimeSec comp = (Db2WaitTimeSec)compound;
                    // The current result is handed in as the starting state, so whatever the
                    // sub-matcher adds extends what the caller had already matched.
                    foreach (IMatchResult r0 in TimeSecPropMatcher.MultiMatchCompound(comp.TimeSec, result, ctxt))
                    {
                        result = r0;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Writes the node's pattern with its single property part; for a sub-pattern P the
            /// text is "(Db2WaitTimeSec _: ((@`_.TimeSec` :P)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2WaitTimeSec _");
                builder.Append(": (");
                builder.Append("(");
                // The sub-matcher's pattern is appended directly after the colon, with no space
                // between them.
                builder.Append("@`_.TimeSec` :");
                TimeSecPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        #endregion


        #region :: Db2WithEmptyTableMatcher ::
        #region :: Summary ::
        /// <summary>
        /// Class Db2WithEmptyTableMatcher.
        /// </summary>
        #endregion
        #region :: Code ::
        public class Db2WithEmptyTableMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// The node has no properties to check, so there is no state to set up.
            /// </summary>
            public Db2WithEmptyTableMatcher()
            {
            }

            /// <summary>
            /// Only the runtime type decides the outcome: any Db2WithEmptyTable gives a fresh
            /// success and anything else gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2WithEmptyTable)
                {
                    Db2WithEmptyTable comp = (Db2WithEmptyTable)compound;
                    IMatchResult result = new MatchResult(true);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Yields the incoming result once for a Db2WithEmptyTable and nothing for any other
            /// node, so it neither adds to nor branches the match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is Db2WithEmptyTable)
                {
                    Db2WithEmptyTable comp = (Db2WithEmptyTable)compound;
                    yield return result;
                }
            }

            /// <summary>
            /// With no property parts, the pattern text is "(Db2WithEmptyTable _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2WithEmptyTable _");
                builder.Append(")");
            }
            #endregion
        }
        #endregion


        #region :: Db2WithIsolationLevelMatcher ::
        #region :: Summary ::
        /// <summary>
        /// Class Db2WithIsolationLevelMatcher.
        /// </summary>
        #endregion
        #region :: Code ::
        public class Db2WithIsolationLevelMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Sub-matcher for the Keyword property, which is matched as an atom through MatchAtom
            /// and MultiMatchAtom rather than as a child node.
            /// </summary>
            private IMatcher KeywordPropMatcher;

            public Db2WithIsolationLevelMatcher(IMatcher KeywordPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }

            /// <summary>
            /// Matches only a Db2WithIsolationLevel whose Keyword atom passes the sub-matcher; a
            /// type mismatch fails without calling it.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2WithIsolationLevel)
                {
                    Db2WithIsolationLevel comp = (Db2WithIsolationLevel)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult matchingResult;
                    matchingResult = KeywordPropMatcher.MatchAtom(comp.Keyword);
                    // A failed keyword check returns that failing result directly, dropping the
                    // initial success.
                    if (!matchingResult.Success) return matchingResult;
                    result = result.Combine(matchingResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Each keyword result the sub-matcher yields from currBs becomes one match of the
            /// whole node, so the node branches exactly as much as its keyword does.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is Db2WithIsolationLevel)
                {
                    Db2WithIsolationLevel comp = (Db2WithIsolationLevel)compound;
                    foreach (IMatchResult r0 in KeywordPropMatcher.MultiMatchAtom(comp.Keyword, result, ctxt))
                    {
                        result = r0;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// For a keyword sub-pattern K the text is "(Db2WithIsolationLevel _: ((@`_.Keyword`
            /// :K)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2WithIsolationLevel _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        #endregion


        #region :: Db2WithReturnMatcher ::
        #region :: Summary ::
        /// <summary>
        /// Class Db2WithReturnMatcher.
        /// </summary>
        #endregion
        #region :: Code ::
        public class Db2WithReturnMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// OptionMatcher for the nullable To atom: Specified says whether the pattern expects a
            /// value, and Matcher checks that value when both sides have one.
            /// </summary>
            private OptionMatcher ToPropMatcher;

            private OptionMatcher CallerClientPropMatcher;

            /// <summary>
            /// Both properties are optional, so both arrive wrapped as OptionMatcher instead of a
            /// plain IMatcher.
            /// </summary>
            public Db2WithReturnMatcher(OptionMatcher ToPropMatcher, OptionMatcher CallerClientPropMatcher)
            {
                this.ToPropMatcher = ToPropMatcher;
                this.CallerClientPropMatcher = CallerClientPropMatcher;
            }

            /// <summary>
            /// Checks To and then CallerClient, and stops at the first one that fails. Each
            /// optional property succeeds in two cases: the node has a value and the pattern
            /// specifies a matcher for it, or neither has one.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2WithReturn)
                {
                    Db2WithReturn comp = (Db2WithReturn)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult matchingResult;
                    // Three-way rule for an optional atom: value present and specified runs the
                    // inner matcher; absent and unspecified is an empty success; a mismatch in
                    // either direction fails. For example, a node with To set against an
                    // OptionMatcher whose Specified is false gives MatchResult.Fail.
                    if (comp.To.HasValue && ToPropMatcher.Specified) { matchingResult = ToPropMatcher.Matcher.MatchAtom(comp.To.Value); }
                    else if (!comp.To.HasValue && !ToPropMatcher.Specified) { matchingResult = new MatchResult(true); }
                    else matchingResult = MatchResult.Fail;

                    // If To fails, CallerClient is never looked at.
                    if (!matchingResult.Success) return matchingResult;
                    result = result.Combine(matchingResult);
                    // Same three-way rule for CallerClient, judged on its own regardless of how To
                    // was matched.
                    if (comp.CallerClient.HasValue && CallerClientPropMatcher.Specified) { matchingResult = CallerClientPropMatcher.Matcher.MatchAtom(comp.CallerClient.Value); }
                    else if (!comp.CallerClient.HasValue && !CallerClientPropMatcher.Specified) { matchingResult = new MatchResult(true); }
                    else matchingResult = MatchResult.Fail;

                    if (!matchingResult.Success) return matchingResult;
                    result = result.Combine(matchingResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Nested backtracking over the two optional properties: for each result of To, every
            /// result of CallerClient is tried, so the yields are the cross product. With To giving
            /// 2 results and CallerClient absent on both sides, this yields 2.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is Db2WithReturn)
                {
                    Db2WithReturn comp = (Db2WithReturn)compound;
                    IEnumerable<IMatchResult> enum0_;
                    // When To is absent on both sides, SingleElementSequence wraps the current
                    // result so the loop below runs exactly once with it unchanged.
                    if (comp.To.HasValue && ToPropMatcher.Specified) { enum0_ = ToPropMatcher.Matcher.MultiMatchAtom(comp.To.Value, result, ctxt); }
                    else if (!comp.To.HasValue && !ToPropMatcher.Specified) { enum0_ = MatchResult.SingleElementSequence(result); }
                    else yield break;

                    // Each pass starts from a result for To and hands it on as the starting state
                    // for CallerClient.
                    foreach (IMatchResult r0 in enum0_)
                    {
                        // Resetting result from r0 here also drops whatever the inner loop stored
                        // into it on the previous pass, so each To result begins clean.
                        result = r0;
                        IEnumerable<IMatchResult> enum1_;
                        // The mismatch test depends only on the node and the OptionMatcher, not on
                        // r0, so if it fails it does so on the first pass, before anything has
                        // been yielded, and the yield break ends the whole sequence.
                        if (comp.CallerClient.HasValue && CallerClientPropMatcher.Specified) { enum1_ = CallerClientPropMatcher.Matcher.MultiMatchAtom(comp.CallerClient.Value, result, ctxt); }
                        else if (!comp.CallerClient.HasValue && !CallerClientPropMatcher.Specified) { enum1_ = MatchResult.SingleElementSequence(result); }
                        else yield break;

                        // Each CallerClient result is one complete match of the node and goes
                        // straight to the caller.
                        foreach (IMatchResult r1 in enum1_)
                        {
                            result = r1;
                            yield return result;
                        }
                    }
                }
            }

            /// <summary>
            /// For sub-patterns A and B the text is "(Db2WithReturn _: ((@`_.To`
            /// :A)&amp;(@`_.CallerClient` :B)))"; each OptionMatcher writes its own pattern in
            /// place.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2WithReturn _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.To` :");
                ToPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The & separator joins the property parts in the same order in which Match checks
                // them.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CallerClient` :");
                CallerClientPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        #endregion


        #region :: Db2XmlPassingClauseExprMatcher ::
        #region :: Summary ::
        /// <summary>
        /// Class Db2XmlPassingClauseExprMatcher.
        /// </summary>
        #endregion
        #region :: Code ::
        public class Db2XmlPassingClauseExprMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Sub-matcher for the required Expression child node, which is checked before the
            /// optional ByRef.
            /// </summary>
            private IMatcher ExpressionPropMatcher;

            private OptionMatcher ByRefPropMatcher;

            /// <summary>
            /// Expression is mandatory and takes a plain IMatcher, while ByRef is nullable and
            /// takes an OptionMatcher.
            /// </summary>
            public Db2XmlPassingClauseExprMatcher(IMatcher ExpressionPropMatcher, OptionMatcher ByRefPropMatcher)
            {
                this.ExpressionPropMatcher = ExpressionPropMatcher;
                this.ByRefPropMatcher = ByRefPropMatcher;
            }

            /// <summary>
            /// Matches Expression first, then applies the optional-value rule to ByRef, and returns
            /// the first failing result if either does not fit.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2XmlPassingClauseExpr)
                {
                    Db2XmlPassingClauseExpr comp = (Db2XmlPassingClauseExpr)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult matchingResult;
                    // Expression is matched as a compound node; a failure here means ByRef is
                    // never examined.
                    matchingResult = ExpressionPropMatcher.MatchCompound(comp.Expression);
                    if (!matchingResult.Success) return matchingResult;
                    result = result.Combine(matchingResult);
                    // ByRef is optional but matched as a compound through MatchCompound on its
                    // value, unlike the atom options of Db2WithReturn.
                    if (comp.ByRef.HasValue && ByRefPropMatcher.Specified) { matchingResult = ByRefPropMatcher.Matcher.MatchCompound(comp.ByRef.Value); }
                    else if (!comp.ByRef.HasValue && !ByRefPropMatcher.Specified) { matchingResult = new MatchResult(true); }
                    else matchingResult = MatchResult.Fail;

                    if (!matchingResult.Success) return matchingResult;
                    result = result.Combine(matchingResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// For each Expression result, every ByRef result is yielded in turn. If Expression
            /// gives 2 results and ByRef gives 3 for each, the node yields 6.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is Db2XmlPassingClauseExpr)
                {
                    Db2XmlPassingClauseExpr comp = (Db2XmlPassingClauseExpr)compound;
                    // The incoming currBs is the starting state for Expression, and each of its
                    // results becomes the starting state for ByRef.
                    foreach (IMatchResult r0 in ExpressionPropMatcher.MultiMatchCompound(comp.Expression, result, ctxt))
                    {
                        result = r0;
                        IEnumerable<IMatchResult> enum0_;
                        // A ByRef mismatch does not depend on the Expression result, so it stops
                        // the sequence on the first pass, before any result has been yielded.
                        if (comp.ByRef.HasValue && ByRefPropMatcher.Specified) { enum0_ = ByRefPropMatcher.Matcher.MultiMatchCompound(comp.ByRef.Value, result, ctxt); }
                        else if (!comp.ByRef.HasValue && !ByRefPropMatcher.Specified) { enum0_ = MatchResult.SingleElementSequence(result); }
                        else yield break;

                        foreach (IMatchResult r1 in enum0_)
                        {
                            result = r1;
                            yield return result;
                        }
                    }
                }
            }

            /// <summary>
            /// For sub-patterns E and R the text is "(Db2XmlPassingClauseExpr _: ((@`_.Expression`
            /// :E)&amp;(@`_.ByRef` :R)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2XmlPassingClauseExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expression` :");
                ExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ByRef` :");
                ByRefPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        #endregion


        #region :: Db2XmlRegularColumnDefinitionMatcher ::
        #region :: Summary ::
        /// <summary>
        /// Class Db2XmlRegularColumnDefinitionMatcher.
        /// </summary>
        #endregion
        #region :: Code ::
        public class Db2XmlRegularColumnDefinitionMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Sub-matcher for the required ColumnDefinition child, the first of the three
            /// properties to be checked.
            /// </summary>
            private IMatcher ColumnDefinitionPropMatcher;

            private OptionMatcher ByRefPropMatcher;

            /// <summary>
            /// Sequence matcher for the Element list of SqlXmlRegularColumnDefinitionOption items;
            /// it is called with 0 as its first argument in both Match and MultiMatch.
            /// </summary>
            private ISeqMatcher<SqlXmlRegularColumnDefinitionOption> ElementPropMatcher;

            /// <summary>
            /// Takes one matcher for each property: a required child, an optional child and a
            /// sequence.
            /// </summary>
            public Db2XmlRegularColumnDefinitionMatcher(IMatcher ColumnDefinitionPropMatcher, OptionMatcher ByRefPropMatcher, ISeqMatcher<SqlXmlRegularColumnDefinitionOption> ElementPropMatcher)
            {
                this.ColumnDefinitionPropMatcher = ColumnDefinitionPropMatcher;
                this.ByRefPropMatcher = ByRefPropMatcher;
                this.ElementPropMatcher = ElementPropMatcher;
            }

            /// <summary>
            /// Checks ColumnDefinition, then ByRef under the optional-value rule, then the Element
            /// sequence, returning the first failure as it stands.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2XmlRegularColumnDefinition)
                {
                    Db2XmlRegularColumnDefinition comp = (Db2XmlRegularColumnDefinition)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult matchingResult;
                    matchingResult = ColumnDefinitionPropMatcher.MatchCompound(comp.ColumnDefinition);
                    if (!matchingResult.Success) return matchingResult;
                    result = result.Combine(matchingResult);
                    if (comp.ByRef.HasValue && ByRefPropMatcher.Specified) { matchingResult = ByRefPropMatcher.Matcher.MatchCompound(comp.ByRef.Value); }
                    else if (!comp.ByRef.HasValue && !ByRefPropMatcher.Specified) { matchingResult = new MatchResult(true); }
                    else matchingResult = MatchResult.Fail;

                    if (!matchingResult.Success) return matchingResult;
                    result = result.Combine(matchingResult);
                    // The Element list goes to the sequence matcher as a whole rather than item by
                    // item.
                    matchingResult = ElementPropMatcher.Match(0, comp.Element);
                    if (!matchingResult.Success) return matchingResult;
                    result = result.Combine(matchingResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Three nested loops, ColumnDefinition then ByRef then Element, thread the result
            /// inward, so each innermost Element result is one full match of the node.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is Db2XmlRegularColumnDefinition)
                {
                    Db2XmlRegularColumnDefinition comp = (Db2XmlRegularColumnDefinition)compound;
                    foreach (IMatchResult r0 in ColumnDefinitionPropMatcher.MultiMatchCompound(comp.ColumnDefinition, result, ctxt))
                    {
                        result = r0;
                        IEnumerable<IMatchResult> enum0_;
                        if (comp.ByRef.HasValue && ByRefPropMatcher.Specified) { enum0_ = ByRefPropMatcher.Matcher.MultiMatchCompound(comp.ByRef.Value, result, ctxt); }
                        else if (!comp.ByRef.HasValue && !ByRefPropMatcher.Specified) { enum0_ = MatchResult.SingleElementSequence(result); }
                        else yield break;

                        foreach (IMatchResult r1 in enum0_)
                        {
                            result = r1;
                            // The sequence matcher may yield several results for one list, and
                            // each one leaves this method as its own match.
                            foreach (IMatchResult r2 in ElementPropMatcher.MultiMatch(0, comp.Element, result, ctxt))
                            {
                                result = r2;
                                yield return result;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Produces "(Db2XmlRegularColumnDefinition _: ((@`_.ColumnDefinition`
            /// :C)&amp;(@`_.ByRef` :R)&amp;(@`_.Element` :S)))" for sub-patterns C, R and S.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2XmlRegularColumnDefinition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnDefinition` :");
                ColumnDefinitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ByRef` :");
                ByRefPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Element` :");
                ElementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        #endregion


        #region :: Db2AccordingToClauseMatcher ::
        #region :: Summary ::
        /// <summary>
        /// Class Db2AccordingToClauseMatcher.
        /// </summary>
        #endregion
        #region :: Code ::
        public class Db2AccordingToClauseMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// OptionMatcher for the nullable In atom; Lpar and Rpar below follow the same
            /// optional-value rule.
            /// </summary>
            private OptionMatcher InPropMatcher;

            private OptionMatcher LparPropMatcher;

            private ISeqMatcher<Db2XmlSchemaElement> ElementsPropMatcher;

            private OptionMatcher RparPropMatcher;

            /// <summary>
            /// Three optional atoms and one sequence; the constructor stores them in the same order
            /// in which the matching methods walk them.
            /// </summary>
            public Db2AccordingToClauseMatcher(OptionMatcher InPropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<Db2XmlSchemaElement> ElementsPropMatcher, OptionMatcher RparPropMatcher)
            {
                this.InPropMatcher = InPropMatcher;
                this.LparPropMatcher = LparPropMatcher;
                this.ElementsPropMatcher = ElementsPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }

            /// <summary>
            /// Walks In, Lpar, Elements and Rpar in order. The three optional atoms each need their
            /// presence on the node to agree with Specified, and Elements must pass the sequence
            /// matcher.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2AccordingToClause)
                {
                    Db2AccordingToClause comp = (Db2AccordingToClause)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult matchingResult;
                    // For example, if In is absent on the node but InPropMatcher is specified, the
                    // else branch sets MatchResult.Fail and the method returns it at once.
                    if (comp.In.HasValue && InPropMatcher.Specified) { matchingResult = InPropMatcher.Matcher.MatchAtom(comp.In.Value); }
                    else if (!comp.In.HasValue && !InPropMatcher.Specified) { matchingResult = new MatchResult(true); }
                    else matchingResult = MatchResult.Fail;

                    if (!matchingResult.Success) return matchingResult;
                    result = result.Combine(matchingResult);
                    if (comp.Lpar.HasValue && LparPropMatcher.Specified) { matchingResult = LparPropMatcher.Matcher.MatchAtom(comp.Lpar.Value); }
                    else if (!comp.Lpar.HasValue && !LparPropMatcher.Specified) { matchingResult = new MatchResult(true); }
                    else matchingResult = MatchResult.Fail;

                    if (!matchingResult.Success) return matchingResult;
                    result = result.Combine(matchingResult);
                    // The Elements list is matched through the sequence matcher with 0 as its
                    // first argument, between the two parenthesis checks.
                    matchingResult = ElementsPropMatcher.Match(0, comp.Elements);
                    if (!matchingResult.Success) return matchingResult;
                    result = result.Combine(matchingResult);
                    if (comp.Rpar.HasValue && RparPropMatcher.Specified) { matchingResult = RparPropMatcher.Matcher.MatchAtom(comp.Rpar.Value); }
                    else if (!comp.Rpar.HasValue && !RparPropMatcher.Specified) { matchingResult = new MatchResult(true); }
                    else matchingResult = MatchResult.Fail;

                    if (!matchingResult.Success) return matchingResult;
                    result = result.Combine(matchingResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Four nested levels, one per property, give the cross product of their results. With
            /// In, Lpar and Rpar each yielding 1 and Elements yielding 3, the node yields 3
            /// results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is Db2AccordingToClause)
                {
                    Db2AccordingToClause comp = (Db2AccordingToClause)compound;
                    IEnumerable<IMatchResult> enum0_;
                    // An absent, unspecified In still runs the loop once through
                    // SingleElementSequence, so the later properties are checked against the
                    // unchanged currBs.
                    if (comp.In.HasValue && InPropMatcher.Specified) { enum0_ = InPropMatcher.Matcher.MultiMatchAtom(comp.In.Value, result, ctxt); }
                    else if (!comp.In.HasValue && !InPropMatcher.Specified) { enum0_ = MatchResult.SingleElementSequence(result); }
                    else yield break;

                    foreach (IMatchResult r0 in enum0_)
                    {
                        result = r0;
                        IEnumerable<IMatchResult> enum1_;
                        if (comp.Lpar.HasValue && LparPropMatcher.Specified) { enum1_ = LparPropMatcher.Matcher.MultiMatchAtom(comp.Lpar.Value, result, ctxt); }
                        else if (!comp.Lpar.HasValue && !LparPropMatcher.Specified) { enum1_ = MatchResult.SingleElementSequence(result); }
                        else yield break;

                        foreach (IMatchResult r1 in enum1_)
                        {
                            result = r1;
                            // Each result of the element sequence becomes the starting state for
                            // the Rpar check.
                            foreach (IMatchResult r2 in ElementsPropMatcher.MultiMatch(0, comp.Elements, result, ctxt))
                            {
                                result = r2;
                                IEnumerable<IMatchResult> enum2_;
                                // An Rpar mismatch depends only on the node and the matcher, so it
                                // stops everything on the first pass before any yield; it cannot
                                // cut off results that were already produced.
                                if (comp.Rpar.HasValue && RparPropMatcher.Specified) { enum2_ = RparPropMatcher.Matcher.MultiMatchAtom(comp.Rpar.Value, result, ctxt); }
                                else if (!comp.Rpar.HasValue && !RparPropMatcher.Specified) { enum2_ = MatchResult.SingleElementSequence(result); }
                                else yield break;

                                // Only at this innermost level is a result complete, because all
                                // four properties have by now been matched.
                                foreach (IMatchResult r3 in enum2_)
                                {
                                    result = r3;
                                    yield return result;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Produces "(Db2AccordingToClause _: ((@`_.In` :I)&amp;(@`_.Lpar`
            /// :L)&amp;(@`_.Elements` :E)&amp;(@`_.Rpar` :R)))", one &amp;-joined part per property
            /// in match order.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2AccordingToClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.In` :");
                InPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Elements` :");
                ElementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        #endregion


        #region :: Db2ArrayFullSelectMatcher ::
        #region :: Summary ::
        /// <summary>
        /// Class Db2ArrayFullSelectMatcher.
        /// </summary>
        #endregion
        #region :: Code ::
        public partial class Db2ArrayFullSelectMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Sub-matcher for the required FullSelect child node, the only property checked in
            /// this class.
            /// </summary>
            private IMatcher FullSelectPropMatcher;

            public Db2ArrayFullSelectMatcher(IMatcher FullSelectPropMatcher)
            {
                this.FullSelectPropMatcher = FullSelectPropMatcher;
            }

            /// <summary>
            /// Succeeds only for a Db2ArrayFullSelect whose FullSelect passes the sub-matcher; when
            /// the child fails, that failing result is returned directly.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2ArrayFullSelect)
                {
                    Db2ArrayFullSelect comp = (Db2ArrayFullSelect)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult matchingResult;
                    matchingResult = FullSelectPropMatcher.MatchCompound(comp.FullSelect);
                    if (!matchingResult.Success) return matchingResult;
                    result = result.Combine(matchingResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Passes each result the FullSelect sub-matcher yields straight through as one match
            /// of this node; a node of any other type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is Db2ArrayFullSelect)
                {
                    Db2ArrayFullSelect comp = (Db2ArrayFullSelect)compound;
                    // The caller's currBs is the starting state for the child, so the child's
                    // results extend what was already matched.
                    foreach (IMatchResult r0 in FullSelectPropMatcher.MultiMatchCompound(comp.FullSelect, result, ctxt))
                    {
                        result = r0;
                        yield return result;
                    }
                }
            }

            #endregion
        }
        #endregion

    }
}
