/*
 * Matchers that test whether a SQL AST node is a given DROP statement type and whether each of its
 * properties satisfies a sub-matcher supplied to the constructor. Each type matcher has three
 * entry points. Match gives one result: it starts from success, combines property results with
 * Combine, and stops at the first failure. MultiMatchCompound lazily enumerates every way the
 * properties can match, passing the result so far through nested loops in a fixed property order.
 * GenerateMatchinePattern writes a text pattern made of the node type and its property
 * sub-patterns joined by '&'.
 */
#nullable disable
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Text;

namespace Miberia.AnsiSql.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class SqlDropFunctionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Writes the SqlDropFunction pattern as two bracketed property clauses joined by
            /// '&amp;', IfExists first and FunctionNames second; with sub-patterns A and B the
            /// output is (SqlDropFunction _: ((@`_.IfExists` :A)&amp;(@`_.FunctionNames` :B))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDropFunction _");
                builder.Append(": (");
                // Each sub-matcher appends its own text straight into the same builder, so the
                // brackets written around those calls must stay balanced or the whole pattern text
                // is malformed.
                builder.Append("("); builder.Append("@`_.IfExists` :"); IfExistsPropMatcher.GenerateMatchinePattern(builder); builder.Append(")"); builder.Append("&"); builder.Append("("); builder.Append("@`_.FunctionNames` :"); FunctionNamesPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches SqlDropIndex nodes on a single property, the IndexNames sequence, which is
        /// handed to the sequence matcher given to the constructor.
        /// </summary>
        public class SqlDropIndexMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher for IndexNames, always started at position 0 of the node's list.
            /// </summary>
            ISeqMatcher<SqlIndexOnObject> IndexNamesPropMatcher;

            public SqlDropIndexMatcher(ISeqMatcher<SqlIndexOnObject> IndexNamesPropMatcher)
            {
                this.IndexNamesPropMatcher = IndexNamesPropMatcher;
            }
            /// <summary>
            /// Returns MatchResult.Fail for any node that is not a SqlDropIndex. Otherwise it
            /// combines an initial success with the IndexNames result. If that result failed, it is
            /// returned as it is, so the caller sees the sub-matcher's own failing result and not
            /// MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult rslt;
                if (compound is SqlDropIndex)
                {
                    IMatchResult cmpRslt;
                    SqlDropIndex tobj = (SqlDropIndex)compound;
                    // Seeding with a success gives Combine a starting value, so the final result
                    // is the property results folded onto it.
                    rslt = new MatchResult(true);
                    cmpRslt = IndexNamesPropMatcher.Match(0, tobj.IndexNames);
                    // Returning here keeps a failed sub-result out of Combine and ends the match
                    // at once.
                    if (!cmpRslt.Success) { return cmpRslt; }
                    rslt = rslt.Combine(cmpRslt);
                }
                else
                {
                    rslt = MatchResult.Fail;
                }

                return rslt;
            }
            /// <summary>
            /// Lazily yields one result per way IndexNames can match, each built on currBs. A node
            /// of another type yields nothing rather than a failure, so callers must read an empty
            /// sequence as no match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult mr = currBs;
                if (compound is SqlDropIndex)
                {
                    SqlDropIndex tobj = (SqlDropIndex)compound;
                    // Each result from the sequence matcher is passed straight through; no later
                    // property narrows it.
                    foreach (IMatchResult i in IndexNamesPropMatcher.MultiMatch(0, tobj.IndexNames, mr, ctxt)) { mr = i; yield return mr; }
                }
            }

            /// <summary>
            /// With sub-pattern A the output is (SqlDropIndex _: ((@`_.IndexNames` :A))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDropIndex _");
                builder.Append(": (");
                builder.Append("("); builder.Append("@`_.IndexNames` :"); IndexNamesPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches SqlDropMaterializedView nodes on three properties in a fixed order: optional
        /// IfExists, then the ViewNames and Options sequences.
        /// </summary>
        public class SqlDropMaterializedViewMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Its Specified flag says whether the pattern expects IfExists to be present, and its
            /// Matcher is consulted only when both the flag and the node value are present.
            /// </summary>
            OptionMatcher IfExistsPropMatcher;
            ISeqMatcher<SqlName> ViewNamesPropMatcher;
            ISeqMatcher<ISqlDropMaterializedViewOption> OptionsPropMatcher;

            public SqlDropMaterializedViewMatcher(OptionMatcher IfExistsPropMatcher, ISeqMatcher<SqlName> ViewNamesPropMatcher, ISeqMatcher<ISqlDropMaterializedViewOption> OptionsPropMatcher)
            {
                this.IfExistsPropMatcher = IfExistsPropMatcher;
                this.ViewNamesPropMatcher = ViewNamesPropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }
            /// <summary>
            /// Checks IfExists, ViewNames and Options in that order and returns the first failing
            /// sub-result. A node of any other type gets MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult rslt;
                if (compound is SqlDropMaterializedView)
                {
                    IMatchResult cmpRslt;
                    SqlDropMaterializedView tobj = (SqlDropMaterializedView)compound;
                    rslt = new MatchResult(true);
                    // Performing property match for IfExists which is optional.
                    if (tobj.IfExists.HasValue && IfExistsPropMatcher.Specified) { cmpRslt = IfExistsPropMatcher.Matcher.MatchCompound(tobj.IfExists.Value); }
                    else if (!tobj.IfExists.HasValue && !IfExistsPropMatcher.Specified) { cmpRslt = new MatchResult(true); }
                    else { cmpRslt = MatchResult.Fail; }
                    // A presence mismatch arrives here as MatchResult.Fail. For example, a node
                    // with no IfExists value checked against a Specified matcher fails before
                    // ViewNames is looked at; two absent sides count as success.
                    if (!cmpRslt.Success) { return cmpRslt; }
                    rslt = rslt.Combine(cmpRslt);
                    // Performing property match for ViewNames which is a Sequence.
                    cmpRslt = ViewNamesPropMatcher.Match(0, tobj.ViewNames);
                    // Failing on ViewNames skips the Options check entirely.
                    if (!cmpRslt.Success) { return cmpRslt; }
                    rslt = rslt.Combine(cmpRslt);
                    // Performing property match for Options which is a Sequence.
                    cmpRslt = OptionsPropMatcher.Match(0, tobj.Options);
                    if (!cmpRslt.Success) { return cmpRslt; }
                    // When every property succeeds, rslt holds the initial success combined with
                    // all three sub-results.
                    rslt = rslt.Combine(cmpRslt);
                }
                else
                {
                    rslt = MatchResult.Fail;
                }

                return rslt;
            }
            /// <summary>
            /// Yields the cross product of property matches. Each IfExists result feeds ViewNames,
            /// and each ViewNames result feeds Options. If IfExists gives 1 result, ViewNames gives
            /// 2 per input and Options gives 3 per input, up to 6 results are yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult mr = currBs;
                if (compound is SqlDropMaterializedView)
                {
                    SqlDropMaterializedView tobj = (SqlDropMaterializedView)compound;
                    {
                        // Holds the IfExists alternatives. When both sides are absent it is currBs
                        // wrapped as one element, so the nested loops still run exactly once at
                        // this level.
                        IEnumerable<IMatchResult> mrSeq;

                        // Performing multi property match for IfExists which is optional.
                        if (tobj.IfExists.HasValue && IfExistsPropMatcher.Specified) { mrSeq = IfExistsPropMatcher.Matcher.MultiMatchCompound(tobj.IfExists.Value, mr, ctxt); }
                        else if (!tobj.IfExists.HasValue && !IfExistsPropMatcher.Specified) { mrSeq = MatchResult.SingleElementSequence(mr); }
                        else { yield break; }
                        // A presence mismatch ends the method through the yield break above,
                        // before any sequence property is tried, leaving the enumeration empty.
                        foreach (IMatchResult cmpMr in mrSeq)
                        {
                            // mr is a shared local overwritten at each level; every inner matcher
                            // receives it right after it is set, so each branch starts from its
                            // own parent result.
                            mr = cmpMr;
                            // Performing multi property match for ViewNames which is a Sequence.
                            foreach (IMatchResult cmpMr2 in ViewNamesPropMatcher.MultiMatch(0, tobj.ViewNames, mr, ctxt))
                            {
                                mr = cmpMr2;
                                // Performing multi property match for Options which is a Sequence.
                                foreach (IMatchResult cmpMr3 in OptionsPropMatcher.MultiMatch(0, tobj.Options, mr, ctxt))
                                {
                                    // Only a result that has passed all three properties reaches
                                    // the caller.
                                    mr = cmpMr3;
                                    yield return mr;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// With sub-patterns A, B and C the output is (SqlDropMaterializedView _:
            /// ((@`_.IfExists` :A)&amp;(@`_.ViewNames` :B)&amp;(@`_.Options` :C))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDropMaterializedView _");
                builder.Append(": (");
                builder.Append("("); builder.Append("@`_.IfExists` :"); IfExistsPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append("&");
                builder.Append("("); builder.Append("@`_.ViewNames` :"); ViewNamesPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append("&");
                builder.Append("("); builder.Append("@`_.Options` :"); OptionsPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches SqlDropProcedure nodes: ProcedureStart through a plain matcher, then optional
        /// IfExists, then the ProcedureNames sequence.
        /// </summary>
        public class SqlDropProcedureMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Mandatory sub-matcher applied to ProcedureStart as it is; unlike the optional
            /// properties, no presence check comes first.
            /// </summary>
            IMatcher ProcedureStartPropMatcher;
            OptionMatcher IfExistsPropMatcher;
            ISeqMatcher<SqlName> ProcedureNamesPropMatcher;

            public SqlDropProcedureMatcher(IMatcher ProcedureStartPropMatcher, OptionMatcher IfExistsPropMatcher, ISeqMatcher<SqlName> ProcedureNamesPropMatcher)
            {
                this.ProcedureStartPropMatcher = ProcedureStartPropMatcher;
                this.IfExistsPropMatcher = IfExistsPropMatcher;
                this.ProcedureNamesPropMatcher = ProcedureNamesPropMatcher;
            }
            /// <summary>
            /// Checks ProcedureStart, IfExists and ProcedureNames in that order and returns the
            /// first failing sub-result unchanged.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult rslt;
                if (compound is SqlDropProcedure)
                {
                    IMatchResult cmpRslt;
                    SqlDropProcedure tobj = (SqlDropProcedure)compound;
                    rslt = new MatchResult(true);
                    // Performing property match for ProcedureStart which is mandatory.
                    cmpRslt = ProcedureStartPropMatcher.MatchCompound(tobj.ProcedureStart);
                    // ProcedureStart is checked first, so its failure is reported before IfExists
                    // presence is even compared.
                    if (!cmpRslt.Success) { return cmpRslt; }
                    rslt = rslt.Combine(cmpRslt);
                    // Performing property match for IfExists which is optional.
                    if (tobj.IfExists.HasValue && IfExistsPropMatcher.Specified) { cmpRslt = IfExistsPropMatcher.Matcher.MatchCompound(tobj.IfExists.Value); }
                    else if (!tobj.IfExists.HasValue && !IfExistsPropMatcher.Specified) { cmpRslt = new MatchResult(true); }
                    else { cmpRslt = MatchResult.Fail; }
                    // A node with IfExists set but a matcher not Specified fails here, even when
                    // ProcedureStart matched.
                    if (!cmpRslt.Success) { return cmpRslt; }
                    rslt = rslt.Combine(cmpRslt);
                    // Performing property match for ProcedureNames which is a Sequence.
                    cmpRslt = ProcedureNamesPropMatcher.Match(0, tobj.ProcedureNames);
                    if (!cmpRslt.Success) { return cmpRslt; }
                    rslt = rslt.Combine(cmpRslt);
                }
                else
                {
                    rslt = MatchResult.Fail;
                }

                return rslt;
            }
            /// <summary>
            /// The outermost loop runs over the ProcedureStart matches, and all later properties
            /// are matched once for each of them.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult mr = currBs;
                if (compound is SqlDropProcedure)
                {
                    SqlDropProcedure tobj = (SqlDropProcedure)compound;
                    // Performing multi property match for ProcedureStart which is mandatory.
                    foreach (IMatchResult cmpMr in ProcedureStartPropMatcher.MultiMatchCompound(tobj.ProcedureStart, mr, ctxt))
                    {
                        // Each ProcedureStart result becomes the starting state for the IfExists
                        // step below.
                        mr = cmpMr;
                        {
                            IEnumerable<IMatchResult> mrSeq;

                            // Performing multi property match for IfExists which is optional.
                            if (tobj.IfExists.HasValue && IfExistsPropMatcher.Specified) { mrSeq = IfExistsPropMatcher.Matcher.MultiMatchCompound(tobj.IfExists.Value, mr, ctxt); }
                            else if (!tobj.IfExists.HasValue && !IfExistsPropMatcher.Specified) { mrSeq = MatchResult.SingleElementSequence(mr); }
                            else { break; }
                            // On an IfExists presence mismatch, the break above leaves the
                            // ProcedureStart loop, which ends the method. Presence does not depend
                            // on ProcedureStart, so this happens on the first ProcedureStart
                            // result and nothing is yielded.
                            foreach (IMatchResult cmpMr2 in mrSeq)
                            {
                                mr = cmpMr2;
                                // Performing multi property match for ProcedureNames which is a Sequence.
                                foreach (IMatchResult cmpMr3 in ProcedureNamesPropMatcher.MultiMatch(0, tobj.ProcedureNames, mr, ctxt))
                                {
                                    mr = cmpMr3;
                                    // Each yielded result has passed ProcedureStart, IfExists and
                                    // ProcedureNames along one branch of the nested loops.
                                    yield return mr;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// With sub-patterns A, B and C the output is (SqlDropProcedure _:
            /// ((@`_.ProcedureStart` :A)&amp;(@`_.IfExists` :B)&amp;(@`_.ProcedureNames` :C))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDropProcedure _");
                builder.Append(": (");
                builder.Append("("); builder.Append("@`_.ProcedureStart` :"); ProcedureStartPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append("&");
                builder.Append("("); builder.Append("@`_.IfExists` :"); IfExistsPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append("&");
                builder.Append("("); builder.Append("@`_.ProcedureNames` :"); ProcedureNamesPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches any SqlDropProcedureStart node by type alone; it has no property sub-matchers
        /// and the constructor takes no arguments.
        /// </summary>
        public class SqlDropProcedureStartMatcher : BaseTypeMatcher
        {

            public SqlDropProcedureStartMatcher()
            {
            }
            /// <summary>
            /// Succeeds for every SqlDropProcedureStart and fails for any other node; no property
            /// is inspected.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult rslt;
                if (compound is SqlDropProcedureStart)
                {
                    SqlDropProcedureStart tobj = (SqlDropProcedureStart)compound;
                    rslt = new MatchResult(true);
                }
                else
                {
                    rslt = MatchResult.Fail;
                }

                return rslt;
            }
            /// <summary>
            /// Yields currBs unchanged exactly once for a SqlDropProcedureStart, so the type test
            /// adds nothing to the match state; any other node yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult mr = currBs;
                if (compound is SqlDropProcedureStart)
                {
                    SqlDropProcedureStart tobj = (SqlDropProcedureStart)compound;
                    yield return mr;
                }
            }

            /// <summary>
            /// Writes only the type clause, giving (SqlDropProcedureStart _) with no ': ' property
            /// section, since there are no sub-matchers.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDropProcedureStart _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches SqlDropSequenceStatement nodes: optional IfExists, then the SequenceNames
        /// sequence, then optional DropBehavior.
        /// </summary>
        public class SqlDropSequenceStatementMatcher : BaseTypeMatcher
        {
            OptionMatcher IfExistsPropMatcher;
            ISeqMatcher<SqlName> SequenceNamesPropMatcher;
            /// <summary>
            /// DropBehavior follows the same presence rule as IfExists: the node value and the
            /// Specified flag must both be present or both be absent.
            /// </summary>
            OptionMatcher DropBehaviorPropMatcher;

            public SqlDropSequenceStatementMatcher(OptionMatcher IfExistsPropMatcher, ISeqMatcher<SqlName> SequenceNamesPropMatcher, OptionMatcher DropBehaviorPropMatcher)
            {
                this.IfExistsPropMatcher = IfExistsPropMatcher;
                this.SequenceNamesPropMatcher = SequenceNamesPropMatcher;
                this.DropBehaviorPropMatcher = DropBehaviorPropMatcher;
            }
            /// <summary>
            /// Checks IfExists, SequenceNames and DropBehavior in order and returns the first
            /// failing sub-result. For example, a node with both optionals absent, checked against
            /// matchers that are not Specified, succeeds exactly when SequenceNames matches.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult rslt;
                if (compound is SqlDropSequenceStatement)
                {
                    IMatchResult cmpRslt;
                    SqlDropSequenceStatement tobj = (SqlDropSequenceStatement)compound;
                    rslt = new MatchResult(true);
                    // Performing property match for IfExists which is optional.
                    if (tobj.IfExists.HasValue && IfExistsPropMatcher.Specified) { cmpRslt = IfExistsPropMatcher.Matcher.MatchCompound(tobj.IfExists.Value); }
                    else if (!tobj.IfExists.HasValue && !IfExistsPropMatcher.Specified) { cmpRslt = new MatchResult(true); }
                    else { cmpRslt = MatchResult.Fail; }
                    if (!cmpRslt.Success) { return cmpRslt; }
                    // IfExists succeeded, by delegation or because both sides are absent, so its
                    // result joins rslt before the sequence check.
                    rslt = rslt.Combine(cmpRslt);
                    // Performing property match for SequenceNames which is a Sequence.
                    cmpRslt = SequenceNamesPropMatcher.Match(0, tobj.SequenceNames);
                    if (!cmpRslt.Success) { return cmpRslt; }
                    rslt = rslt.Combine(cmpRslt);
                    // Performing property match for DropBehavior which is optional.
                    if (tobj.DropBehavior.HasValue && DropBehaviorPropMatcher.Specified) { cmpRslt = DropBehaviorPropMatcher.Matcher.MatchCompound(tobj.DropBehavior.Value); }
                    else if (!tobj.DropBehavior.HasValue && !DropBehaviorPropMatcher.Specified) { cmpRslt = new MatchResult(true); }
                    else { cmpRslt = MatchResult.Fail; }
                    // DropBehavior is checked last, so a mismatch here discards the SequenceNames
                    // success already combined into rslt and returns the failure.
                    if (!cmpRslt.Success) { return cmpRslt; }
                    rslt = rslt.Combine(cmpRslt);
                }
                else
                {
                    rslt = MatchResult.Fail;
                }

                return rslt;
            }
            /// <summary>
            /// Three nested levels: IfExists, then SequenceNames, then DropBehavior. The
            /// DropBehavior step runs once per SequenceNames result, inside the loops.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult mr = currBs;
                if (compound is SqlDropSequenceStatement)
                {
                    SqlDropSequenceStatement tobj = (SqlDropSequenceStatement)compound;
                    {
                        IEnumerable<IMatchResult> mrSeq;

                        // Performing multi property match for IfExists which is optional.
                        if (tobj.IfExists.HasValue && IfExistsPropMatcher.Specified) { mrSeq = IfExistsPropMatcher.Matcher.MultiMatchCompound(tobj.IfExists.Value, mr, ctxt); }
                        else if (!tobj.IfExists.HasValue && !IfExistsPropMatcher.Specified) { mrSeq = MatchResult.SingleElementSequence(mr); }
                        else { yield break; }
                        // Reached only when IfExists presence agrees; otherwise the yield break
                        // above has already ended the enumeration with no results.
                        foreach (IMatchResult cmpMr in mrSeq)
                        {
                            mr = cmpMr;
                            // Performing multi property match for SequenceNames which is a Sequence.
                            foreach (IMatchResult cmpMr2 in SequenceNamesPropMatcher.MultiMatch(0, tobj.SequenceNames, mr, ctxt))
                            {
                                mr = cmpMr2;
                                {
                                    // Set afresh for each SequenceNames result, because the
                                    // DropBehavior matcher takes that result as its starting
                                    // state.
                                    IEnumerable<IMatchResult> mrSeq2;

                                    // Performing multi property match for DropBehavior which is optional.
                                    if (tobj.DropBehavior.HasValue && DropBehaviorPropMatcher.Specified) { mrSeq2 = DropBehaviorPropMatcher.Matcher.MultiMatchCompound(tobj.DropBehavior.Value, mr, ctxt); }
                                    else if (!tobj.DropBehavior.HasValue && !DropBehaviorPropMatcher.Specified) { mrSeq2 = MatchResult.SingleElementSequence(mr); }
                                    else { yield break; }
                                    // DropBehavior presence does not depend on earlier results, so
                                    // a mismatch is met at the first SequenceNames result, before
                                    // anything is yielded. The yield break above then leaves the
                                    // whole sequence empty.
                                    foreach (IMatchResult cmpMr3 in mrSeq2)
                                    {
                                        mr = cmpMr3;
                                        // Only results that have passed all three properties reach
                                        // the caller.
                                        yield return mr;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// With sub-patterns A, B and C the output is (SqlDropSequenceStatement _:
            /// ((@`_.IfExists` :A)&amp;(@`_.SequenceNames` :B)&amp;(@`_.DropBehavior` :C))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDropSequenceStatement _");
                builder.Append(": (");
                builder.Append("("); builder.Append("@`_.IfExists` :"); IfExistsPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append("&");
                builder.Append("("); builder.Append("@`_.SequenceNames` :"); SequenceNamesPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append("&");
                builder.Append("("); builder.Append("@`_.DropBehavior` :"); DropBehaviorPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches SqlDropTableStatement nodes on optional IfNotExists, then the TableNames and
        /// Options sequences. Its control flow matches the materialized view matcher's.
        /// </summary>
        public class SqlDropTableStatementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The same presence rule as the other optional properties, applied to the node's
            /// IfNotExists value.
            /// </summary>
            OptionMatcher IfNotExistsPropMatcher;
            ISeqMatcher<SqlName> TableNamesPropMatcher;
            ISeqMatcher<ISqlDropTableOption> OptionsPropMatcher;

            public SqlDropTableStatementMatcher(OptionMatcher IfNotExistsPropMatcher, ISeqMatcher<SqlName> TableNamesPropMatcher, ISeqMatcher<ISqlDropTableOption> OptionsPropMatcher)
            {
                this.IfNotExistsPropMatcher = IfNotExistsPropMatcher;
                this.TableNamesPropMatcher = TableNamesPropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }
            /// <summary>
            /// Checks IfNotExists, TableNames and Options in that order and returns the first
            /// failing sub-result. A node of any other type gets MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult rslt;
                if (compound is SqlDropTableStatement)
                {
                    IMatchResult cmpRslt;
                    SqlDropTableStatement tobj = (SqlDropTableStatement)compound;
                    rslt = new MatchResult(true);
                    // Performing property match for IfNotExists which is optional.
                    if (tobj.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified) { cmpRslt = IfNotExistsPropMatcher.Matcher.MatchCompound(tobj.IfNotExists.Value); }
                    else if (!tobj.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified) { cmpRslt = new MatchResult(true); }
                    else { cmpRslt = MatchResult.Fail; }
                    // A node lacking IfNotExists succeeds here only if the matcher is not
                    // Specified either.
                    if (!cmpRslt.Success) { return cmpRslt; }
                    rslt = rslt.Combine(cmpRslt);
                    // Performing property match for TableNames which is a Sequence.
                    cmpRslt = TableNamesPropMatcher.Match(0, tobj.TableNames);
                    if (!cmpRslt.Success) { return cmpRslt; }
                    rslt = rslt.Combine(cmpRslt);
                    // Performing property match for Options which is a Sequence.
                    cmpRslt = OptionsPropMatcher.Match(0, tobj.Options);
                    if (!cmpRslt.Success) { return cmpRslt; }
                    rslt = rslt.Combine(cmpRslt);
                }
                else
                {
                    rslt = MatchResult.Fail;
                }

                return rslt;
            }
            /// <summary>
            /// Yields every combination of IfNotExists, TableNames and Options matches, each inner
            /// matcher starting from its parent level's result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult mr = currBs;
                if (compound is SqlDropTableStatement)
                {
                    SqlDropTableStatement tobj = (SqlDropTableStatement)compound;
                    {
                        IEnumerable<IMatchResult> mrSeq;

                        // Performing multi property match for IfNotExists which is optional.
                        if (tobj.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified) { mrSeq = IfNotExistsPropMatcher.Matcher.MultiMatchCompound(tobj.IfNotExists.Value, mr, ctxt); }
                        else if (!tobj.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified) { mrSeq = MatchResult.SingleElementSequence(mr); }
                        else { yield break; }
                        // A presence mismatch has already left through the yield break above, so
                        // this loop runs only when IfNotExists presence agrees.
                        foreach (IMatchResult cmpMr in mrSeq)
                        {
                            mr = cmpMr;
                            // Performing multi property match for TableNames which is a Sequence.
                            foreach (IMatchResult cmpMr2 in TableNamesPropMatcher.MultiMatch(0, tobj.TableNames, mr, ctxt))
                            {
                                mr = cmpMr2;
                                // Performing multi property match for Options which is a Sequence.
                                foreach (IMatchResult cmpMr3 in OptionsPropMatcher.MultiMatch(0, tobj.Options, mr, ctxt))
                                {
                                    mr = cmpMr3;
                                    // Only a result that has passed all three properties is
                                    // yielded.
                                    yield return mr;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// With sub-patterns A, B and C the output is (SqlDropTableStatement _:
            /// ((@`_.IfNotExists` :A)&amp;(@`_.TableNames` :B)&amp;(@`_.Options` :C))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDropTableStatement _");
                builder.Append(": (");
                builder.Append("("); builder.Append("@`_.IfNotExists` :"); IfNotExistsPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append("&");
                builder.Append("("); builder.Append("@`_.TableNames` :"); TableNamesPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append("&");
                builder.Append("("); builder.Append("@`_.Options` :"); OptionsPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches SqlDropTrigger nodes on one property, the TriggerNames sequence.
        /// </summary>
        public class SqlDropTriggerMatcher : BaseTypeMatcher
        {
            ISeqMatcher<SqlName> TriggerNamesPropMatcher;

            public SqlDropTriggerMatcher(ISeqMatcher<SqlName> TriggerNamesPropMatcher)
            {
                this.TriggerNamesPropMatcher = TriggerNamesPropMatcher;
            }
            /// <summary>
            /// Fails for any other node type. Otherwise it returns the initial success combined
            /// with the TriggerNames result, or that result itself if it failed.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult rslt;
                if (compound is SqlDropTrigger)
                {
                    IMatchResult cmpRslt;
                    SqlDropTrigger tobj = (SqlDropTrigger)compound;
                    rslt = new MatchResult(true);
                    // Performing property match for TriggerNames which is a Sequence.
                    cmpRslt = TriggerNamesPropMatcher.Match(0, tobj.TriggerNames);
                    if (!cmpRslt.Success) { return cmpRslt; }
                    rslt = rslt.Combine(cmpRslt);
                }
                else
                {
                    rslt = MatchResult.Fail;
                }

                return rslt;
            }
            /// <summary>
            /// Passes on each TriggerNames match built on currBs; a node of another type yields an
            /// empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult mr = currBs;
                if (compound is SqlDropTrigger)
                {
                    SqlDropTrigger tobj = (SqlDropTrigger)compound;
                    // Performing multi property match for TriggerNames which is a Sequence.
                    foreach (IMatchResult cmpMr in TriggerNamesPropMatcher.MultiMatch(0, tobj.TriggerNames, mr, ctxt))
                    {
                        mr = cmpMr;
                        yield return mr;
                    }
                }
            }

            /// <summary>
            /// With sub-pattern A the output is (SqlDropTrigger _: ((@`_.TriggerNames` :A))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDropTrigger _");
                builder.Append(": (");
                builder.Append("("); builder.Append("@`_.TriggerNames` :"); TriggerNamesPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class SqlDropViewStatementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// These sub-matchers have the same shapes as the sequence statement matcher's:
            /// optional IfExists, the ViewNames sequence and optional DropBehavior.
            /// </summary>
            OptionMatcher IfExistsPropMatcher;
            ISeqMatcher<SqlName> ViewNamesPropMatcher;
            OptionMatcher DropBehaviorPropMatcher;

            /// <summary>
            /// Stores the three sub-matchers as passed, with no null checks, so a null argument
            /// only surfaces when a member that uses it runs.
            /// </summary>
            public SqlDropViewStatementMatcher(OptionMatcher IfExistsPropMatcher, ISeqMatcher<SqlName> ViewNamesPropMatcher, OptionMatcher DropBehaviorPropMatcher)
            {
                this.IfExistsPropMatcher = IfExistsPropMatcher;
                this.ViewNamesPropMatcher = ViewNamesPropMatcher;
                this.DropBehaviorPropMatcher = DropBehaviorPropMatcher;
            }
        }
    }
}
