/*
 * Matches a SfCreateProcedure node against one property matcher per field, in a fixed order:
 * procedure start, qualified name, parameter list, returns clause, routine characteristics,
 * comment clause, caller-or-owner and routine body. Match gives a single combined result and stops
 * at the first field that fails. MultiMatchCompound nests one enumeration per field and threads
 * the running result from each level into the next, so it yields every combination of
 * alternatives. GenerateMatchinePattern writes a text pattern that lists the same fields, in the
 * same order, joined by "&".
 */
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

#nullable disable

namespace Miberia.SnowFlake.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class SfCreateProcedureMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Builds one result by combining each field's sub-result into an initially successful
            /// MatchResult. Any node that is not a SfCreateProcedure fails at once.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SfCreateProcedure theSfCreateProcedure)
                {
                    var result = new MatchResult(true);
                    var subMatchResult = this.ProcedureStartPropMatcher.MatchCompound(theSfCreateProcedure.ProcedureStart);
                    // The failing sub-result itself is returned, not the partial combination, so
                    // later fields are never examined once one fails.
                    if (!subMatchResult.Success)
                        return subMatchResult;
                    result = result.Combine(subMatchResult);
                    subMatchResult = this.SchemaQualifiedRoutineNamePropMatcher.MatchCompound(theSfCreateProcedure.SchemaQualifiedRoutineName);
                    if (!subMatchResult.Success)
                        return subMatchResult;
                    result = result.Combine(subMatchResult);
                    // Optional fields follow a presence rule: a value present with a specified
                    // matcher is matched, and a value absent with an unspecified matcher succeeds.
                    // Any other pairing fails. For example, a procedure with no parameter list
                    // fails when the pattern specifies one, and a procedure with a parameter list
                    // fails when the pattern leaves it unspecified.
                    if (theSfCreateProcedure.ParameterList.HasValue && this.ParameterListPropMatcher.Specified)
                        subMatchResult = this.ParameterListPropMatcher.Matcher.MatchCompound(theSfCreateProcedure.ParameterList.Value);
                    else if (!theSfCreateProcedure.ParameterList.HasValue && !this.ParameterListPropMatcher.Specified)
                        subMatchResult = new MatchResult(true);
                    else
                        subMatchResult = MatchResult.Fail;
                    if (!subMatchResult.Success)
                        return subMatchResult;
                    result = result.Combine(subMatchResult);
                    subMatchResult = this.ReturnsClausePropMatcher.MatchCompound(theSfCreateProcedure.ReturnsClause);
                    if (!subMatchResult.Success)
                        return subMatchResult;
                    result = result.Combine(subMatchResult);
                    // Routine characteristics go through Match with 0 as the first argument, not
                    // through MatchCompound like the single-node fields.
                    subMatchResult = this.RoutineCharacteristicsPropMatcher.Match(0, theSfCreateProcedure.RoutineCharacteristics);
                    if (!subMatchResult.Success)
                        return subMatchResult;
                    result = result.Combine(subMatchResult);
                    // The comment clause uses the same presence rule as the parameter list.
                    if (theSfCreateProcedure.CommentClause.HasValue && this.CommentClausePropMatcher.Specified)
                        subMatchResult = this.CommentClausePropMatcher.Matcher.MatchCompound(theSfCreateProcedure.CommentClause.Value);
                    else if (!theSfCreateProcedure.CommentClause.HasValue && !this.CommentClausePropMatcher.Specified)
                        subMatchResult = new MatchResult(true);
                    else
                        subMatchResult = MatchResult.Fail;
                    if (!subMatchResult.Success)
                        return subMatchResult;
                    result = result.Combine(subMatchResult);
                    // The caller-or-owner option uses the same presence rule as the other optional
                    // fields.
                    if (theSfCreateProcedure.CallerOrOwner.HasValue && this.CallerOrOwnerPropMatcher.Specified)
                        subMatchResult = this.CallerOrOwnerPropMatcher.Matcher.MatchCompound(theSfCreateProcedure.CallerOrOwner.Value);
                    else if (!theSfCreateProcedure.CallerOrOwner.HasValue && !this.CallerOrOwnerPropMatcher.Specified)
                        subMatchResult = new MatchResult(true);
                    else
                        subMatchResult = MatchResult.Fail;
                    if (!subMatchResult.Success)
                        return subMatchResult;
                    result = result.Combine(subMatchResult);
                    subMatchResult = this.RoutineBodyPropMatcher.MatchCompound(theSfCreateProcedure.RoutineBody);
                    if (!subMatchResult.Success)
                        return subMatchResult;
                    result = result.Combine(subMatchResult);
                    // Reached only when all eight fields succeeded, so the result holds every
                    // field's combined contribution.
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Enumerates all ways the node can match, starting from the result built so far
            /// (currBs). A non-SfCreateProcedure node yields an empty sequence instead of a failure
            /// value.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // mr is reassigned at each level, so each inner matcher receives the result
                // produced by the enclosing one. For example, if the procedure start yields two
                // results and every other field yields one, two results come out, each built on a
                // different start result.
                var mr = currBs;
                if (compound is SfCreateProcedure theSfCreateProcedure)
                {
                    foreach (var mr0 in this.ProcedureStartPropMatcher.MultiMatchCompound(theSfCreateProcedure.ProcedureStart, mr, ctxt))
                    {
                        mr = mr0;
                        foreach (var mr1 in this.SchemaQualifiedRoutineNamePropMatcher.MultiMatchCompound(theSfCreateProcedure.SchemaQualifiedRoutineName, mr, ctxt))
                        {
                            mr = mr1;
                            IEnumerable<IMatchResult> sr2;
                            // A presence mismatch ends the whole enumeration, not just this
                            // branch. The check depends only on the node and the matcher's
                            // configuration, never on mr, so it would fail the same way on every
                            // outer alternative.
                            if (theSfCreateProcedure.ParameterList.HasValue && this.ParameterListPropMatcher.Specified)
                                sr2 = this.ParameterListPropMatcher.Matcher.MultiMatchCompound(theSfCreateProcedure.ParameterList.Value, mr, ctxt);
                            else if (!theSfCreateProcedure.ParameterList.HasValue && !this.ParameterListPropMatcher.Specified)
                                sr2 = MatchResult.SingleElementSequence(mr);
                            else
                                yield break;
                            // If a field's matcher yields nothing for one incoming result, that
                            // branch contributes no output and the outer loop moves on to its next
                            // alternative.
                            foreach (var mr2 in sr2)
                            {
                                mr = mr2;
                                foreach (var mr3 in this.ReturnsClausePropMatcher.MultiMatchCompound(theSfCreateProcedure.ReturnsClause, mr, ctxt))
                                {
                                    mr = mr3;
                                    foreach (var mr4 in this.RoutineCharacteristicsPropMatcher.MultiMatch(0, theSfCreateProcedure.RoutineCharacteristics, mr, ctxt))
                                    {
                                        mr = mr4;
                                        IEnumerable<IMatchResult> sr5;
                                        // The comment clause applies the same presence rule, with
                                        // yield break on a mismatch.
                                        if (theSfCreateProcedure.CommentClause.HasValue && this.CommentClausePropMatcher.Specified)
                                            sr5 = this.CommentClausePropMatcher.Matcher.MultiMatchCompound(theSfCreateProcedure.CommentClause.Value, mr, ctxt);
                                        else if (!theSfCreateProcedure.CommentClause.HasValue && !this.CommentClausePropMatcher.Specified)
                                            sr5 = MatchResult.SingleElementSequence(mr);
                                        else
                                            yield break;
                                        foreach (var mr5 in sr5)
                                        {
                                            mr = mr5;
                                            IEnumerable<IMatchResult> sr6;
                                            // The caller-or-owner option applies the same presence
                                            // rule, with yield break on a mismatch.
                                            if (theSfCreateProcedure.CallerOrOwner.HasValue && this.CallerOrOwnerPropMatcher.Specified)
                                                sr6 = this.CallerOrOwnerPropMatcher.Matcher.MultiMatchCompound(theSfCreateProcedure.CallerOrOwner.Value, mr, ctxt);
                                            else if (!theSfCreateProcedure.CallerOrOwner.HasValue && !this.CallerOrOwnerPropMatcher.Specified)
                                                sr6 = MatchResult.SingleElementSequence(mr);
                                            else
                                                yield break;
                                            foreach (var mr6 in sr6)
                                            {
                                                mr = mr6;
                                                foreach (var mr7 in this.RoutineBodyPropMatcher.MultiMatchCompound(theSfCreateProcedure.RoutineBody, mr, ctxt))
                                                {
                                                    mr = mr7;
                                                    // Each value yielded here is one complete match of
                                                    // all eight fields.
                                                    yield return mr;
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
            /// Writes "(SfCreateProcedure _: (" followed by one "(@`_.Field` :sub-pattern)" group
            /// per field joined by "&amp;". Each group's sub-pattern comes from that field's own
            /// matcher, including the optional ones.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfCreateProcedure _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ProcedureStart` :");
                this.ProcedureStartPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SchemaQualifiedRoutineName` :");
                this.SchemaQualifiedRoutineNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ParameterList` :");
                this.ParameterListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ReturnsClause` :");
                this.ReturnsClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RoutineCharacteristics` :");
                this.RoutineCharacteristicsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CommentClause` :");
                this.CommentClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CallerOrOwner` :");
                this.CallerOrOwnerPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RoutineBody` :");
                this.RoutineBodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two parentheses close the ": (" opened after the type name and the outer
                // "(" that began the pattern.
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
