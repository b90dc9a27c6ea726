/*
 * Matchers for several Db2 SQL syntax-tree node types, each nested in MatcherProcessor and built
 * on BaseTypeMatcher. Each matcher first tests that a compound is its own node type. It then
 * checks the node's properties, in a fixed order, against per-property matchers that it holds as
 * fields. Match returns one result: it stops at the first failing property, or otherwise combines
 * every property's success. MultiMatchCompound lazily yields every result reachable by feeding
 * each property matcher the result produced by the one before it. An optional property passes only
 * when the node's value presence agrees with whether its OptionMatcher is Specified, and
 * GenerateMatchinePattern writes a textual form of the whole pattern into a StringBuilder.
 */
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;

namespace Miberia.DB2.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        #region MatcherClass Db2LfInStringOptionMatcher
        public partial class Db2LfInStringOptionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Yields one result for each way the Mode property matches, starting from currBs. As
            /// an iterator it does no work until enumerated. A compound of any other type gives an
            /// empty sequence rather than a failed result, so callers must treat "no results" as
            /// the failure case.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // access carries the running result. It starts as currBs and is replaced by each
                // result the property matcher yields, so anything checked after it would start
                // from that newer result.
                var access = currBs;
                if (compound is Db2LfInStringOption)
                {
                    var nd = (Db2LfInStringOption)compound;
                    // Mode is the only property checked here, so each result from its matcher is
                    // yielded as is. If that matcher yields nothing for the given access, the
                    // whole sequence is empty.
                    foreach (var e in this.ModePropMatcher.MultiMatchAtom(nd.Mode, access, ctxt))
                    {
                        access = e;
                        yield return access;
                    }
                }
            }
            /// <summary>
            /// Appends the pattern text for this node type and its Mode property, and lets
            /// ModePropMatcher write the property's own part inside the parentheses written here.
            /// For example, if ModePropMatcher appends X, the builder receives
            /// "(Db2LfInStringOption _: ((@`_.Mode` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                {
                    // The underscore after the type name is the same one the property label below
                    // refers to as `_.Mode`, so both must change together.
                    builder.Append("Db2LfInStringOption _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Mode` :");
                    this.ModePropMatcher.GenerateMatchinePattern(builder);
                    // This parenthesis and the next one close, in turn, the one opened before the
                    // property label and the one in ": ("; the outermost is closed after the
                    // block, keeping the three balanced.
                    builder.Append(")");
                    builder.Append(")");
                }
                builder.Append(")");
            }
        }
        #endregion

        #region MatcherClass Db2LockRequestClauseMatcher
        /// <summary>
        /// Matches Db2LockRequestClause nodes on their single Keyword property, which is matched as
        /// an atom (MatchAtom, MultiMatchAtom) rather than as a compound.
        /// </summary>
        public class Db2LockRequestClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Set only by the constructor. Match, MultiMatchCompound and GenerateMatchinePattern
            /// all call it, so it must be non-null before any of them runs.
            /// </summary>
            private IMatcher KeywordPropMatcher;

            public Db2LockRequestClauseMatcher(IMatcher KeywordPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }
            /// <summary>
            /// Returns MatchResult.Fail for a compound of another type. Otherwise it starts from a
            /// successful result and combines in the Keyword result, but if the Keyword result
            /// fails, it returns that result itself unchanged.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult result;
                if (compound is Db2LockRequestClause)
                {
                    // The starting success gives Combine something to merge into, so a node whose
                    // checked properties all succeed ends as the combination of their results.
                    result = new MatchResult(true);
                    {
                        var node = (Db2LockRequestClause)compound;
                        IMatchResult evaluationResult = KeywordPropMatcher.MatchAtom(node.Keyword);
                        // The early return hands back the property's own failing result, not
                        // MatchResult.Fail, so whatever that result carries reaches the caller.
                        if (!evaluationResult.Success)
                            return evaluationResult;
                        result = result.Combine(evaluationResult);
                    }
                }
                else
                {
                    // A node of any other type fails at once, and the Keyword matcher is never
                    // called.
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Threads currBs through MultiMatchAtom on Keyword, yielding each result. Match takes
            /// no prior result or context, so only this method builds on results from earlier
            /// matching.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var access = currBs;
                if (compound is Db2LockRequestClause)
                {
                    var nd = (Db2LockRequestClause)compound;
                    // ctxt is passed through untouched, and each yielded result replaces access
                    // before being returned to the caller.
                    foreach (var e in this.KeywordPropMatcher.MultiMatchAtom(nd.Keyword, access, ctxt))
                    {
                        access = e;
                        yield return access;
                    }
                }
            }
            /// <summary>
            /// Writes the pattern for this node and its Keyword; if KeywordPropMatcher appends K,
            /// the output is "(Db2LockRequestClause _: ((@`_.Keyword` :K)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("Db2LockRequestClause _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Keyword` :");
                    this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                }
                builder.Append(")");
            }
        }
        #endregion

        #region MatcherClass Db2MaxErrorsOptionMatcher
        /// <summary>
        /// Matches Db2MaxErrorsOption nodes on their Keyword atom. It has the same shape as
        /// Db2LockRequestClauseMatcher, but the type test comes first, so a node of that other type
        /// fails here even with an equal Keyword.
        /// </summary>
        public class Db2MaxErrorsOptionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Receives its matcher only through the constructor and never replaces it afterwards.
            /// </summary>
            private IMatcher KeywordPropMatcher;

            public Db2MaxErrorsOptionMatcher(IMatcher KeywordPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }
            /// <summary>
            /// A wrong node type gives MatchResult.Fail; a right one yields either the Keyword's
            /// failing result or the success combined with it.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult result;
                if (compound is Db2MaxErrorsOption)
                {
                    result = new MatchResult(true);
                    {
                        var node = (Db2MaxErrorsOption)compound;
                        // The Keyword is matched as an atom, so KeywordPropMatcher must support
                        // MatchAtom.
                        IMatchResult evaluationResult = KeywordPropMatcher.MatchAtom(node.Keyword);
                        if (!evaluationResult.Success)
                            return evaluationResult;
                        result = result.Combine(evaluationResult);
                    }
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Lazily yields one result per way Keyword matches from currBs; a node of another type
            /// produces an empty sequence.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var access = currBs;
                if (compound is Db2MaxErrorsOption)
                {
                    var nd = (Db2MaxErrorsOption)compound;
                    foreach (var e in this.KeywordPropMatcher.MultiMatchAtom(nd.Keyword, access, ctxt))
                    {
                        access = e;
                        yield return access;
                    }
                }
            }
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                {
                    // Only the type name differs from the other keyword patterns, so the generated
                    // text tells these node types apart.
                    builder.Append("Db2MaxErrorsOption _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Keyword` :");
                    this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                }
                builder.Append(")");
            }
        }
        #endregion

        #region MatcherClass Db2MaxRowsOptionMatcher
        /// <summary>
        /// Matches Db2MaxRowsOption nodes on their Keyword atom, following the same steps as
        /// Db2MaxErrorsOptionMatcher but accepting only this node type.
        /// </summary>
        public class Db2MaxRowsOptionMatcher : BaseTypeMatcher
        {
            private IMatcher KeywordPropMatcher;

            public Db2MaxRowsOptionMatcher(IMatcher KeywordPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }
            /// <summary>
            /// The type is tested before any property, so the Keyword matcher runs only for
            /// Db2MaxRowsOption nodes.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult result;
                if (compound is Db2MaxRowsOption)
                {
                    result = new MatchResult(true);
                    {
                        var node = (Db2MaxRowsOption)compound;
                        IMatchResult evaluationResult = KeywordPropMatcher.MatchAtom(node.Keyword);
                        // A failing Keyword ends the method with that result; Combine is reached
                        // only on success.
                        if (!evaluationResult.Success)
                            return evaluationResult;
                        result = result.Combine(evaluationResult);
                    }
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Each Keyword result from MultiMatchAtom becomes the new access and is yielded in
            /// turn.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var access = currBs;
                if (compound is Db2MaxRowsOption)
                {
                    var nd = (Db2MaxRowsOption)compound;
                    foreach (var e in this.KeywordPropMatcher.MultiMatchAtom(nd.Keyword, access, ctxt))
                    {
                        access = e;
                        yield return access;
                    }
                }
            }
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                {
                    // The type name written here must match the node type tested in Match and
                    // MultiMatchCompound for the pattern to describe this matcher.
                    builder.Append("Db2MaxRowsOption _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Keyword` :");
                    this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                }
                builder.Append(")");
            }
        }
        #endregion

        #region MatcherClass Db2MergeDeleteSpecificationMatcher
        /// <summary>
        /// Matches Db2MergeDeleteSpecification nodes on an optional PeriodClause, using an
        /// OptionMatcher whose Specified flag says whether the pattern expects a clause at all.
        /// </summary>
        public class Db2MergeDeleteSpecificationMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// When Specified is false, its Matcher is not consulted. The node then passes only if
            /// it has no PeriodClause.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher PeriodClausePropMatcher;

            public Db2MergeDeleteSpecificationMatcher(Zenletia.Common.Tools.Matching.OptionMatcher PeriodClausePropMatcher)
            {
                this.PeriodClausePropMatcher = PeriodClausePropMatcher;
            }
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult result;
                if (compound is Db2MergeDeleteSpecification)
                {
                    result = new MatchResult(true);
                    {
                        var node = (Db2MergeDeleteSpecification)compound;
                        IMatchResult evaluationResult;
                        // Three cases decide the result. If the node has a clause and the pattern
                        // expects one, the inner matcher decides; if neither has one, the result
                        // is a success. If only one side has it, the result fails: a node with a
                        // period clause checked against an unspecified option fails.
                        if (node.PeriodClause.HasValue && this.PeriodClausePropMatcher.Specified)
                        {
                            // The clause value is cast to Db2ForPeriodClause before MatchCompound.
                            // The cast throws if the stored value is of another type.
                            evaluationResult = this.PeriodClausePropMatcher.Matcher.MatchCompound((Db2ForPeriodClause)node.PeriodClause.Value);
                        }
                        else if ((!node.PeriodClause.HasValue && !this.PeriodClausePropMatcher.Specified))
                        {
                            // Absence on both sides counts as a match and adds a plain success to
                            // the combination.
                            evaluationResult = new MatchResult(true);
                        }
                        else
                        {
                            evaluationResult = MatchResult.Fail;
                        }
                        if (!evaluationResult.Success)
                            return evaluationResult;
                        result = result.Combine(evaluationResult);
                    }
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Gives the sequence form of the same three cases: delegate to the inner matcher, pass
            /// the current result through once, or produce nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var access = currBs;
                if (compound is Db2MergeDeleteSpecification)
                {
                    var nd = (Db2MergeDeleteSpecification)compound;
                    System.Collections.Generic.IEnumerable<IMatchResult> enumerable;
                    if (nd.PeriodClause.HasValue && this.PeriodClausePropMatcher.Specified)
                    {
                        // The clause value goes to MultiMatchCompound without the cast that Match
                        // applies.
                        enumerable = (this.PeriodClausePropMatcher.Matcher.MultiMatchCompound(nd.PeriodClause.Value, access, ctxt));
                    }
                    else if ((!nd.PeriodClause.HasValue && !this.PeriodClausePropMatcher.Specified))
                    {
                        // Wrapping access with SingleElementSequence lets the absent-on-both-sides
                        // case flow through the same foreach as the delegated case.
                        enumerable = (MatchResult.SingleElementSequence(access));
                    }
                    else
                    {
                        // yield break ends the iterator before anything is yielded, so a presence
                        // mismatch gives an empty sequence.
                        yield break;
                    }
                    foreach (var e0 in enumerable)
                    {
                        access = e0;
                        yield return access;
                    }
                }
            }
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("Db2MergeDeleteSpecification _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.PeriodClause` :");
                    // The OptionMatcher itself, not its inner Matcher, is asked to write the
                    // property's part of the pattern.
                    this.PeriodClausePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                }
                builder.Append(")");
            }
        }
        #endregion

        #region MatcherClass Db2MergeSignalStatementMatcher
        /// <summary>
        /// Matches Db2MergeSignalStatement nodes on SignalStat. That property is a compound, so the
        /// nested matcher is called through MatchCompound and MultiMatchCompound and can descend
        /// into that subtree.
        /// </summary>
        public class Db2MergeSignalStatementMatcher : BaseTypeMatcher
        {
            private IMatcher SignalStatPropMatcher;

            public Db2MergeSignalStatementMatcher(IMatcher SignalStatPropMatcher)
            {
                this.SignalStatPropMatcher = SignalStatPropMatcher;
            }
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult result;
                if (compound is Db2MergeSignalStatement)
                {
                    result = new MatchResult(true);
                    {
                        var node = (Db2MergeSignalStatement)compound;
                        // Whatever SignalStatPropMatcher returns for the nested statement decides
                        // this match: a failure is returned as is, and a success is combined.
                        IMatchResult evaluationResult = SignalStatPropMatcher.MatchCompound(node.SignalStat);
                        if (!evaluationResult.Success)
                            return evaluationResult;
                        result = result.Combine(evaluationResult);
                    }
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var access = currBs;
                if (compound is Db2MergeSignalStatement)
                {
                    var nd = (Db2MergeSignalStatement)compound;
                    // Every result the nested statement matcher yields from the current access is
                    // yielded here unchanged.
                    foreach (var e in this.SignalStatPropMatcher.MultiMatchCompound(nd.SignalStat, access, ctxt))
                    {
                        access = e;
                        yield return access;
                    }
                }
            }
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("Db2MergeSignalStatement _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.SignalStat` :");
                    this.SignalStatPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                }
                builder.Append(")");
            }
        }
        #endregion

        #region MatcherClass Db2MergeStatementMatcher
        public partial class Db2MergeStatementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Four properties are optional and held as OptionMatchers: Into, AsCorrelationName,
            /// ElseIgnore and IsolationLevel. Target, MergeUsing and SearchCondition are required
            /// and matched as compounds, and MergeOperation goes through a sequence matcher.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher IntoPropMatcher;
            private IMatcher TargetPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher AsCorrelationNamePropMatcher;
            private IMatcher MergeUsingPropMatcher;
            private IMatcher SearchConditionPropMatcher;
            /// <summary>
            /// MergeOperation holds a list of ISqlMergeMatchOperation elements, so it needs an
            /// ISeqMatcher rather than a single-node matcher.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.ISqlMergeMatchOperation> MergeOperationPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher ElseIgnorePropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher IsolationLevelPropMatcher;

            /// <summary>
            /// Stores each argument as given without validation; every one is used by Match and
            /// MultiMatchCompound, so none may be null.
            /// </summary>
            public Db2MergeStatementMatcher(Zenletia.Common.Tools.Matching.OptionMatcher IntoPropMatcher, IMatcher TargetPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher AsCorrelationNamePropMatcher, IMatcher MergeUsingPropMatcher, IMatcher SearchConditionPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.ISqlMergeMatchOperation> MergeOperationPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ElseIgnorePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IsolationLevelPropMatcher)
            {
                this.IntoPropMatcher = IntoPropMatcher;
                this.TargetPropMatcher = TargetPropMatcher;
                this.AsCorrelationNamePropMatcher = AsCorrelationNamePropMatcher;
                this.MergeUsingPropMatcher = MergeUsingPropMatcher;
                this.SearchConditionPropMatcher = SearchConditionPropMatcher;
                this.MergeOperationPropMatcher = MergeOperationPropMatcher;
                this.ElseIgnorePropMatcher = ElseIgnorePropMatcher;
                this.IsolationLevelPropMatcher = IsolationLevelPropMatcher;
            }
            /// <summary>
            /// Checks eight properties in this order: Into, Target, AsCorrelationName, MergeUsing,
            /// SearchCondition, MergeOperation, ElseIgnore, IsolationLevel. It returns the first
            /// failing result, so if Target fails, the matchers from MergeUsing onward are never
            /// called. If all eight pass, the result combines their eight results.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult result;
                if (compound is Db2MergeStatement)
                {
                    result = new MatchResult(true);
                    {
                        var node = (Db2MergeStatement)compound;
                        IMatchResult evaluationResult;
                        // Into is a keyword. On the present-and-specified path it is cast to
                        // SqlKeyword and matched as an atom, unlike the other optional properties,
                        // which are matched as compounds.
                        if (node.Into.HasValue && this.IntoPropMatcher.Specified)
                        {
                            evaluationResult = this.IntoPropMatcher.Matcher.MatchAtom((Miberia.AnsiSql.AST.SqlKeyword)node.Into.Value);
                        }
                        else if ((!node.Into.HasValue && !this.IntoPropMatcher.Specified))
                        {
                            evaluationResult = new MatchResult(true);
                        }
                        else
                        {
                            evaluationResult = MatchResult.Fail;
                        }
                        // Stopping here keeps the later, possibly costlier property matchers from
                        // running once the node can no longer match.
                        if (!evaluationResult.Success)
                            return evaluationResult;
                        result = result.Combine(evaluationResult);
                        // Target is required, so it is matched directly with no presence check.
                        evaluationResult = this.TargetPropMatcher.MatchCompound(node.Target);
                        if (!evaluationResult.Success)
                            return evaluationResult;
                        result = result.Combine(evaluationResult);
                        // Same three-way presence rule as Into: both present delegates, both
                        // absent succeeds, a mismatch fails.
                        if (node.AsCorrelationName.HasValue && this.AsCorrelationNamePropMatcher.Specified)
                        {
                            evaluationResult = this.AsCorrelationNamePropMatcher.Matcher.MatchCompound(node.AsCorrelationName.Value);
                        }
                        else if ((!node.AsCorrelationName.HasValue && !this.AsCorrelationNamePropMatcher.Specified))
                        {
                            evaluationResult = new MatchResult(true);
                        }
                        else
                        {
                            evaluationResult = MatchResult.Fail;
                        }
                        if (!evaluationResult.Success)
                            return evaluationResult;
                        result = result.Combine(evaluationResult);
                        // MergeUsing and SearchCondition are both required, and each one is
                        // matched only after every earlier property has succeeded.
                        evaluationResult = this.MergeUsingPropMatcher.MatchCompound(node.MergeUsing);
                        if (!evaluationResult.Success)
                            return evaluationResult;
                        result = result.Combine(evaluationResult);
                        evaluationResult = this.SearchConditionPropMatcher.MatchCompound(node.SearchCondition);
                        if (!evaluationResult.Success)
                            return evaluationResult;
                        result = result.Combine(evaluationResult);
                        // The whole MergeOperation list is handed to the sequence matcher, with 0
                        // as its first argument.
                        evaluationResult = this.MergeOperationPropMatcher.Match(0, node.MergeOperation);
                        if (!evaluationResult.Success)
                            return evaluationResult;
                        result = result.Combine(evaluationResult);
                        // ElseIgnore follows the same presence rule; a node that has it, checked
                        // against an unspecified option, fails here.
                        if (node.ElseIgnore.HasValue && this.ElseIgnorePropMatcher.Specified)
                        {
                            evaluationResult = this.ElseIgnorePropMatcher.Matcher.MatchCompound(node.ElseIgnore.Value);
                        }
                        else if ((!node.ElseIgnore.HasValue && !this.ElseIgnorePropMatcher.Specified))
                        {
                            evaluationResult = new MatchResult(true);
                        }
                        else
                        {
                            evaluationResult = MatchResult.Fail;
                        }
                        if (!evaluationResult.Success)
                            return evaluationResult;
                        result = result.Combine(evaluationResult);
                        // IsolationLevel is the last property checked; passing it leaves result
                        // holding the combination of all eight.
                        if (node.IsolationLevel.HasValue && this.IsolationLevelPropMatcher.Specified)
                        {
                            evaluationResult = this.IsolationLevelPropMatcher.Matcher.MatchCompound(node.IsolationLevel.Value);
                        }
                        else if ((!node.IsolationLevel.HasValue && !this.IsolationLevelPropMatcher.Specified))
                        {
                            evaluationResult = new MatchResult(true);
                        }
                        else
                        {
                            evaluationResult = MatchResult.Fail;
                        }
                        if (!evaluationResult.Success)
                            return evaluationResult;
                        result = result.Combine(evaluationResult);
                    }
                }
                else
                {
                    // Any other compound type fails before any property matcher runs.
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Enumerates every combined way all eight properties can match, as nested loops in the
            /// same order as Match. Each level starts from the result its parent level yielded, and
            /// only the innermost level yields. For example, Target might yield 2 results and, for
            /// each one, MergeOperation might yield 3, while every other level yields one; the
            /// caller then sees 6 results.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var access = currBs;
                if (compound is Db2MergeStatement)
                {
                    var nd = (Db2MergeStatement)compound;
                    System.Collections.Generic.IEnumerable<IMatchResult> enumerable;
                    // The Into check runs before any loop, so a mismatch ends the sequence at
                    // once, with no results.
                    if (nd.Into.HasValue && this.IntoPropMatcher.Specified)
                    {
                        enumerable = (this.IntoPropMatcher.Matcher.MultiMatchAtom(nd.Into.Value, access, ctxt));
                    }
                    else if ((!nd.Into.HasValue && !this.IntoPropMatcher.Specified))
                    {
                        enumerable = (MatchResult.SingleElementSequence(access));
                    }
                    else
                    {
                        yield break;
                    }
                    foreach (var e0 in enumerable)
                    {
                        // access is reassigned at each level before descending. The inner matchers
                        // thus receive this level's result, and when this loop advances, access
                        // restarts from the new element rather than from what inner loops left
                        // behind.
                        access = e0;
                        foreach (var e1 in this.TargetPropMatcher.MultiMatchCompound(nd.Target, access, ctxt))
                        {
                            access = e1;
                            System.Collections.Generic.IEnumerable<IMatchResult> enumerable1;
                            // This presence check depends only on the node and the matcher, not on
                            // access, so it gives the same answer on every Target iteration. The
                            // yield break below, which ends the whole enumeration, is therefore
                            // reached on the first pass, before anything has been yielded.
                            if (nd.AsCorrelationName.HasValue && this.AsCorrelationNamePropMatcher.Specified)
                            {
                                enumerable1 = (this.AsCorrelationNamePropMatcher.Matcher.MultiMatchCompound(nd.AsCorrelationName.Value, access, ctxt));
                            }
                            else if ((!nd.AsCorrelationName.HasValue && !this.AsCorrelationNamePropMatcher.Specified))
                            {
                                enumerable1 = (MatchResult.SingleElementSequence(access));
                            }
                            else
                            {
                                yield break;
                            }
                            foreach (var e2 in enumerable1)
                            {
                                access = e2;
                                // MergeUsing and SearchCondition are required, so they nest
                                // directly with no presence branch, each starting from the access
                                // set just above it.
                                foreach (var e3 in this.MergeUsingPropMatcher.MultiMatchCompound(nd.MergeUsing, access, ctxt))
                                {
                                    access = e3;
                                    foreach (var e4 in this.SearchConditionPropMatcher.MultiMatchCompound(nd.SearchCondition, access, ctxt))
                                    {
                                        access = e4;
                                        // Each way the operation list matches from the current
                                        // access becomes its own branch for the remaining
                                        // properties.
                                        foreach (var e5 in this.MergeOperationPropMatcher.MultiMatch(0, nd.MergeOperation, access, ctxt))
                                        {
                                            access = e5;
                                            System.Collections.Generic.IEnumerable<IMatchResult> enumerable2;
                                            // As with AsCorrelationName, the outcome does not
                                            // depend on access. A mismatch is found before any
                                            // result reaches the caller and leaves the sequence
                                            // empty.
                                            if (nd.ElseIgnore.HasValue && this.ElseIgnorePropMatcher.Specified)
                                            {
                                                enumerable2 = (this.ElseIgnorePropMatcher.Matcher.MultiMatchCompound(nd.ElseIgnore.Value, access, ctxt));
                                            }
                                            else if ((!nd.ElseIgnore.HasValue && !this.ElseIgnorePropMatcher.Specified))
                                            {
                                                enumerable2 = (MatchResult.SingleElementSequence(access));
                                            }
                                            else
                                            {
                                                yield break;
                                            }
                                            foreach (var e6 in enumerable2)
                                            {
                                                access = e6;
                                                System.Collections.Generic.IEnumerable<IMatchResult> enumerable3;
                                                // IsolationLevel is checked last, inside every
                                                // branch, so its matcher may run once for every
                                                // combination produced by the levels above.
                                                if (nd.IsolationLevel.HasValue && this.IsolationLevelPropMatcher.Specified)
                                                {
                                                    enumerable3 = (this.IsolationLevelPropMatcher.Matcher.MultiMatchCompound(nd.IsolationLevel.Value, access, ctxt));
                                                }
                                                else if ((!nd.IsolationLevel.HasValue && !this.IsolationLevelPropMatcher.Specified))
                                                {
                                                    enumerable3 = (MatchResult.SingleElementSequence(access));
                                                }
                                                else
                                                {
                                                    yield break;
                                                }
                                                foreach (var e7 in enumerable3)
                                                {
                                                    access = e7;
                                                    // Only complete results, in which all eight
                                                    // properties matched in sequence, reach the caller.
                                                    yield return access;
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
        #endregion
    }
}
