/*
 * Structural matchers for several T-SQL syntax-tree node types, each nested in MatcherProcessor
 * and built from one sub-matcher per node property. Match checks the runtime node type, then tests
 * the properties in declaration order. It returns the first failing sub-result, or folds every
 * success together with Combine. MultiMatchCompound is a lazy generator that passes a binding
 * result through nested loops, one per property, and yields each combination that every property
 * accepts. GenerateMatchinePattern writes the same structure as text: a type name followed by an
 * ampersand-joined list of property patterns. For optional properties, OptionMatcher requires that
 * the value's presence on the node agree with whether a sub-matcher was specified.
 */
#pragma warning disable

using Zenletia.Common.AST;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Text;
using System.Collections;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        public partial class TSqlChangeTableFunctionCallMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Writes the pattern for a change-table function call node. With X and Y as the
            /// sub-patterns of Arguments and Options, the output is (TSqlChangeTableFunctionCall _:
            /// ((@`_.Arguments` :X)&amp;(@`_.Options` :Y))), where the node is bound to _ and each
            /// property is addressed through it.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlChangeTableFunctionCall _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Arguments` :");
                this.ArgumentsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The ampersand joins the property groups so that all of them must hold at once.
                // In this method it appears only between the two groups, not after the last one.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                this.OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two closers balance the ': (' written after the type name and the
                // outermost '('. Dropping either one leaves the pattern text unbalanced.
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a node that carries a table name, a sequence of column names and a sequence of
        /// expressions, using one sub-matcher per property supplied at construction.
        /// </summary>
        public class TSqlChangeTableVersionArgumentsMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Applied to the TableName property through MatchCompound, so TableName is treated as
            /// a compound node rather than an atom.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher TableNamePropMatcher;
            /// <summary>
            /// Sequence matchers for Columns and Values. Both are run from index 0 of their list.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlName> ColumnsPropMatcher;
            private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ValuesPropMatcher;
            /// <summary>
            /// Stores the three sub-matchers as given, without null checks. A null argument
            /// therefore shows up only later, when a match method dereferences it.
            /// </summary>
            public TSqlChangeTableVersionArgumentsMatcher(Zenletia.Common.Tools.Matching.IMatcher TableNamePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlName> ColumnsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ValuesPropMatcher)
            {
                this.TableNamePropMatcher = TableNamePropMatcher;
                this.ColumnsPropMatcher = ColumnsPropMatcher;
                this.ValuesPropMatcher = ValuesPropMatcher;
            }
            /// <summary>
            /// Returns MatchResult.Fail when the node is of another type. Otherwise it starts from
            /// a successful result and tests TableName, Columns and Values in that order. The first
            /// failing sub-result is returned as is, so later properties are not tested and the
            /// successes gathered so far are discarded.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult __ret;
                // A null compound fails this is-test, so it takes the else branch and produces
                // MatchResult.Fail instead of throwing.
                if(compound is TSqlChangeTableVersionArguments)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult mr;
                    TSqlChangeTableVersionArguments other = (TSqlChangeTableVersionArguments)compound;
                    // The seed value. Each passing property is merged into it with Combine, so
                    // when all three pass, the result is this seed combined with the three
                    // sub-results in order.
                    __ret = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    mr = this.TableNamePropMatcher.MatchCompound(other.TableName);
                    if(!mr.Success)
                    {
                        return mr;
                    }
                    __ret = __ret.Combine(mr);
                    // Sequence matchers take a start index; 0 makes the match begin at the first
                    // element of Columns.
                    mr = this.ColumnsPropMatcher.Match(0, other.Columns);
                    if(!mr.Success)
                    {
                        return mr;
                    }
                    __ret = __ret.Combine(mr);
                    mr = this.ValuesPropMatcher.Match(0, other.Values);
                    if(!mr.Success)
                    {
                        return mr;
                    }
                    __ret = __ret.Combine(mr);
                }
                else
                {
                    __ret = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return __ret;
            }
            /// <summary>
            /// Lazily enumerates every way the three properties can match together, starting from
            /// the bindings in currBs. Each loop level feeds its current result into the next
            /// property matcher, so a result yielded at the innermost level carries the bindings of
            /// all three properties. A node of another type, a null node, or any property with no
            /// results yields nothing.
            /// </summary>
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult b = currBs;
                if(compound is TSqlChangeTableVersionArguments)
                {
                    TSqlChangeTableVersionArguments other = (TSqlChangeTableVersionArguments)compound;
                    foreach(Zenletia.Common.Tools.Matching.IMatchResult r0 in this.TableNamePropMatcher.MultiMatchCompound(other.TableName, b, ctxt))
                    {
                        // b is reassigned at every level before the next matcher is called. This
                        // way each inner enumeration starts from its own outer result, not from a
                        // result left over by an earlier inner pass.
                        b = r0;
                        foreach(Zenletia.Common.Tools.Matching.IMatchResult r1 in this.ColumnsPropMatcher.MultiMatch(0, other.Columns, b, ctxt))
                        {
                            b = r1;
                            foreach(Zenletia.Common.Tools.Matching.IMatchResult r2 in this.ValuesPropMatcher.MultiMatch(0, other.Values, b, ctxt))
                            {
                                b = r2;
                                // Results come out depth-first. For one TableName result, every
                                // Columns result and each of its Values results are exhausted
                                // before the next TableName result is taken.
                                yield return b;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Uses the same layout as the other pattern writers, with three groups:
            /// (TSqlChangeTableVersionArguments _: ((@`_.TableName` :X)&amp;(@`_.Columns`
            /// :Y)&amp;(@`_.Values` :Z))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlChangeTableVersionArguments _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TableName` :");
                this.TableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Columns` :");
                this.ColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Values` :");
                this.ValuesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a check-constraint node whose three properties are all optional. Each property
        /// is paired with an OptionMatcher that records whether a sub-matcher was given for it.
        /// </summary>
        public class TSqlCheckConstraintDefinitionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Each OptionMatcher exposes Specified and, when Specified is set, the Matcher that is
            /// applied to the property's Value.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher NotforReplicationPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher SearchConditionPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher EnableNoValidatePropMatcher;
            public TSqlCheckConstraintDefinitionMatcher(Zenletia.Common.Tools.Matching.OptionMatcher NotforReplicationPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher SearchConditionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher EnableNoValidatePropMatcher)
            {
                this.NotforReplicationPropMatcher = NotforReplicationPropMatcher;
                this.SearchConditionPropMatcher = SearchConditionPropMatcher;
                this.EnableNoValidatePropMatcher = EnableNoValidatePropMatcher;
            }
            /// <summary>
            /// Each optional property follows a three-way rule. If the value is present and the
            /// matcher is specified, the sub-matcher decides. If the value is absent and the
            /// matcher is unspecified, the property counts as success. Any mismatch fails. For
            /// example, a node with SearchCondition set, checked by a matcher whose SearchCondition
            /// option is unspecified, fails at the second property even though the first passed.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult __ret;
                if(compound is TSqlCheckConstraintDefinition)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult mr;
                    TSqlCheckConstraintDefinition other = (TSqlCheckConstraintDefinition)compound;
                    __ret = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    if(other.NotforReplication.HasValue && this.NotforReplicationPropMatcher.Specified)
                    {
                        mr = this.NotforReplicationPropMatcher.Matcher.MatchCompound(other.NotforReplication.Value);
                    }
                    else if(!other.NotforReplication.HasValue && !this.NotforReplicationPropMatcher.Specified)
                    {
                        // Absent on both sides is exact agreement, so a plain success is merged
                        // and contributes no bindings of its own.
                        mr = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        // Presence disagrees: either the node has a value but no sub-matcher was
                        // specified, or a sub-matcher was specified but the node has no value.
                        mr = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if(!mr.Success)
                    {
                        return mr;
                    }
                    __ret = __ret.Combine(mr);
                    if(other.SearchCondition.HasValue && this.SearchConditionPropMatcher.Specified)
                    {
                        mr = this.SearchConditionPropMatcher.Matcher.MatchCompound(other.SearchCondition.Value);
                    }
                    else if(!other.SearchCondition.HasValue && !this.SearchConditionPropMatcher.Specified)
                    {
                        mr = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        mr = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if(!mr.Success)
                    {
                        return mr;
                    }
                    __ret = __ret.Combine(mr);
                    if(other.EnableNoValidate.HasValue && this.EnableNoValidatePropMatcher.Specified)
                    {
                        mr = this.EnableNoValidatePropMatcher.Matcher.MatchCompound(other.EnableNoValidate.Value);
                    }
                    else if(!other.EnableNoValidate.HasValue && !this.EnableNoValidatePropMatcher.Specified)
                    {
                        mr = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        mr = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if(!mr.Success)
                    {
                        return mr;
                    }
                    __ret = __ret.Combine(mr);
                }
                else
                {
                    __ret = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return __ret;
            }
            /// <summary>
            /// A lazy form of the same three-way rule. For each property it builds a sequence of
            /// results: the sub-matcher's results when both sides are present, the current result
            /// alone when both are absent, and nothing when they disagree.
            /// </summary>
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult b = currBs;
                // A null or differently typed node fails this test, and the method then ends
                // without yielding.
                if(compound is TSqlCheckConstraintDefinition)
                {
                    TSqlCheckConstraintDefinition other = (TSqlCheckConstraintDefinition)compound;
                    IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> b0;
                    if(other.NotforReplication.HasValue && this.NotforReplicationPropMatcher.Specified)
                    {
                        b0 = this.NotforReplicationPropMatcher.Matcher.MultiMatchCompound(other.NotforReplication.Value, b, ctxt);
                    }
                    else if(!other.NotforReplication.HasValue && !this.NotforReplicationPropMatcher.Specified)
                    {
                        // Wrapping b in a one-element sequence lets an absent property pass
                        // straight through the loop below with its bindings unchanged.
                        b0 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(b);
                    }
                    else
                    {
                        // A presence mismatch on the first property ends the sequence before
                        // anything is yielded.
                        yield break;
                    }
                    foreach(Zenletia.Common.Tools.Matching.IMatchResult r0 in b0)
                    {
                        b = r0;
                        IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> b1;
                        if(other.SearchCondition.HasValue && this.SearchConditionPropMatcher.Specified)
                        {
                            b1 = this.SearchConditionPropMatcher.Matcher.MultiMatchCompound(other.SearchCondition.Value, b, ctxt);
                        }
                        else if(!other.SearchCondition.HasValue && !this.SearchConditionPropMatcher.Specified)
                        {
                            b1 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(b);
                        }
                        else
                        {
                            // This mismatch test does not depend on r0, so it is reached on the
                            // first iteration. The break leaves the loop over the first property's
                            // results, and since nothing follows that loop, the sequence ends with
                            // no results.
                            break;
                        }
                        foreach(Zenletia.Common.Tools.Matching.IMatchResult r1 in b1)
                        {
                            b = r1;
                            IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> b2;
                            if(other.EnableNoValidate.HasValue && this.EnableNoValidatePropMatcher.Specified)
                            {
                                b2 = this.EnableNoValidatePropMatcher.Matcher.MultiMatchCompound(other.EnableNoValidate.Value, b, ctxt);
                            }
                            else if(!other.EnableNoValidate.HasValue && !this.EnableNoValidatePropMatcher.Specified)
                            {
                                b2 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(b);
                            }
                            else
                            {
                                // A mismatch on the third property ends the whole sequence at
                                // once. It is checked on the first pass through the second loop,
                                // before any result has been yielded.
                                yield break;
                            }
                            foreach(Zenletia.Common.Tools.Matching.IMatchResult r2 in b2)
                            {
                                b = r2;
                                yield return b;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Each optional property's text is produced by its OptionMatcher, so the way an
            /// unspecified property appears in the pattern is decided by that call rather than by
            /// this method.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlCheckConstraintDefinition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NotforReplication` :");
                this.NotforReplicationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SearchCondition` :");
                this.SearchConditionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.EnableNoValidate` :");
                this.EnableNoValidatePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a node whose only property, NoValidate, is tested as an atom rather than as a
        /// compound.
        /// </summary>
        public class TSqlCheckEnableNoValidateMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher NoValidatePropMatcher;
            public TSqlCheckEnableNoValidateMatcher(Zenletia.Common.Tools.Matching.IMatcher NoValidatePropMatcher)
            {
                this.NoValidatePropMatcher = NoValidatePropMatcher;
            }
            /// <summary>
            /// Uses MatchAtom because NoValidate is handled as an atomic value. A node of another
            /// type gives MatchResult.Fail, and a failing atom result is returned unchanged.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult __ret;
                if(compound is TSqlCheckEnableNoValidate)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult mr;
                    TSqlCheckEnableNoValidate other = (TSqlCheckEnableNoValidate)compound;
                    __ret = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    mr = this.NoValidatePropMatcher.MatchAtom(other.NoValidate);
                    if(!mr.Success)
                    {
                        return mr;
                    }
                    __ret = __ret.Combine(mr);
                }
                else
                {
                    __ret = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return __ret;
            }
            /// <summary>
            /// Yields one result for each way the NoValidate matcher accepts the atom, starting
            /// from the bindings in currBs. It yields nothing for a node of another type.
            /// </summary>
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult b = currBs;
                if(compound is TSqlCheckEnableNoValidate)
                {
                    TSqlCheckEnableNoValidate other = (TSqlCheckEnableNoValidate)compound;
                    foreach(Zenletia.Common.Tools.Matching.IMatchResult r0 in this.NoValidatePropMatcher.MultiMatchAtom(other.NoValidate, b, ctxt))
                    {
                        b = r0;
                        yield return b;
                    }
                }
            }
            /// <summary>
            /// Produces (TSqlCheckEnableNoValidate _: ((@`_.NoValidate` :X))) with no ampersand,
            /// because there is a single property group.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlCheckEnableNoValidate _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NoValidate` :");
                this.NoValidatePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a checkpoint statement by its optional Duration property alone.
        /// </summary>
        public class TSqlCheckpointStatMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.OptionMatcher DurationPropMatcher;
            public TSqlCheckpointStatMatcher(Zenletia.Common.Tools.Matching.OptionMatcher DurationPropMatcher)
            {
                this.DurationPropMatcher = DurationPropMatcher;
            }
            /// <summary>
            /// If Duration is absent and DurationPropMatcher is unspecified, the match succeeds
            /// without calling any sub-matcher. If Duration is present and the matcher is
            /// specified, MatchCompound is applied to the value. Either one-sided case fails.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult __ret;
                if(compound is TSqlCheckpointStat)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult mr;
                    TSqlCheckpointStat other = (TSqlCheckpointStat)compound;
                    __ret = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    if(other.Duration.HasValue && this.DurationPropMatcher.Specified)
                    {
                        mr = this.DurationPropMatcher.Matcher.MatchCompound(other.Duration.Value);
                    }
                    else if(!other.Duration.HasValue && !this.DurationPropMatcher.Specified)
                    {
                        mr = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        mr = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if(!mr.Success)
                    {
                        return mr;
                    }
                    __ret = __ret.Combine(mr);
                }
                else
                {
                    __ret = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return __ret;
            }
            /// <summary>
            /// Yields the Duration matcher's results when both sides are present, or just currBs
            /// when Duration is absent on both sides. It yields nothing on a presence mismatch or
            /// for a node of another type.
            /// </summary>
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult b = currBs;
                if(compound is TSqlCheckpointStat)
                {
                    TSqlCheckpointStat other = (TSqlCheckpointStat)compound;
                    IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> b0;
                    if(other.Duration.HasValue && this.DurationPropMatcher.Specified)
                    {
                        b0 = this.DurationPropMatcher.Matcher.MultiMatchCompound(other.Duration.Value, b, ctxt);
                    }
                    else if(!other.Duration.HasValue && !this.DurationPropMatcher.Specified)
                    {
                        b0 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(b);
                    }
                    else
                    {
                        yield break;
                    }
                    foreach(Zenletia.Common.Tools.Matching.IMatchResult r0 in b0)
                    {
                        b = r0;
                        yield return b;
                    }
                }
            }
            /// <summary>
            /// Traced through the appends with X as the Duration sub-pattern: '(' then
            /// 'TSqlCheckpointStat _' then ': (' then '(' then '@`_.Duration` :' then X then three
            /// closers, giving (TSqlCheckpointStat _: ((@`_.Duration` :X))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlCheckpointStat _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Duration` :");
                this.DurationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a node by its single Keyword property, which is tested as an atom.
        /// </summary>
        public class TSqlClusteredNonClusteredKeywordMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher;
            public TSqlClusteredNonClusteredKeywordMatcher(Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }
            /// <summary>
            /// Has the same shape as the NoValidate matcher: a type test, then MatchAtom on
            /// Keyword, with a failing sub-result returned unchanged.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult __ret;
                if(compound is TSqlClusteredNonClusteredKeyword)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult mr;
                    TSqlClusteredNonClusteredKeyword other = (TSqlClusteredNonClusteredKeyword)compound;
                    __ret = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    mr = this.KeywordPropMatcher.MatchAtom(other.Keyword);
                    if(!mr.Success)
                    {
                        return mr;
                    }
                    __ret = __ret.Combine(mr);
                }
                else
                {
                    __ret = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return __ret;
            }
            /// <summary>
            /// Passes currBs to the Keyword matcher and yields each of its results again; the local
            /// b only names the current result.
            /// </summary>
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult b = currBs;
                if(compound is TSqlClusteredNonClusteredKeyword)
                {
                    TSqlClusteredNonClusteredKeyword other = (TSqlClusteredNonClusteredKeyword)compound;
                    foreach(Zenletia.Common.Tools.Matching.IMatchResult r0 in this.KeywordPropMatcher.MultiMatchAtom(other.Keyword, b, ctxt))
                    {
                        b = r0;
                        yield return b;
                    }
                }
            }
            /// <summary>
            /// Writes (TSqlClusteredNonClusteredKeyword _: ((@`_.Keyword` :X))), where X is
            /// whatever the Keyword matcher appends.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlClusteredNonClusteredKeyword _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a node through its ColumnName and DataType compounds and a sequence of
        /// ISqlColumnDefinitionOption values.
        /// </summary>
        public class TSqlColumnDefinitionTableHintMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher ColumnNamePropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher;
            private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.ISqlColumnDefinitionOption> OptionsPropMatcher;
            public TSqlColumnDefinitionTableHintMatcher(Zenletia.Common.Tools.Matching.IMatcher ColumnNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.ISqlColumnDefinitionOption> OptionsPropMatcher)
            {
                this.ColumnNamePropMatcher = ColumnNamePropMatcher;
                this.DataTypePropMatcher = DataTypePropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }
            /// <summary>
            /// Tests ColumnName, then DataType, then Options from index 0, and stops at the first
            /// failure. Reordering these steps changes which sub-result a failing match reports and
            /// which sub-matchers are run at all.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult __ret;
                if(compound is TSqlColumnDefinitionTableHint)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult mr;
                    TSqlColumnDefinitionTableHint other = (TSqlColumnDefinitionTableHint)compound;
                    __ret = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    mr = this.ColumnNamePropMatcher.MatchCompound(other.ColumnName);
                    if(!mr.Success)
                    {
                        return mr;
                    }
                    __ret = __ret.Combine(mr);
                    mr = this.DataTypePropMatcher.MatchCompound(other.DataType);
                    if(!mr.Success)
                    {
                        return mr;
                    }
                    __ret = __ret.Combine(mr);
                    mr = this.OptionsPropMatcher.Match(0, other.Options);
                    if(!mr.Success)
                    {
                        return mr;
                    }
                    __ret = __ret.Combine(mr);
                }
                else
                {
                    __ret = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return __ret;
            }
            /// <summary>
            /// Three nested loops mirror the three properties. If ColumnName or DataType produces
            /// no results for the current bindings, the Options matcher is never called on that
            /// path.
            /// </summary>
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult b = currBs;
                if(compound is TSqlColumnDefinitionTableHint)
                {
                    TSqlColumnDefinitionTableHint other = (TSqlColumnDefinitionTableHint)compound;
                    foreach(Zenletia.Common.Tools.Matching.IMatchResult r0 in this.ColumnNamePropMatcher.MultiMatchCompound(other.ColumnName, b, ctxt))
                    {
                        b = r0;
                        foreach(Zenletia.Common.Tools.Matching.IMatchResult r1 in this.DataTypePropMatcher.MultiMatchCompound(other.DataType, b, ctxt))
                        {
                            b = r1;
                            foreach(Zenletia.Common.Tools.Matching.IMatchResult r2 in this.OptionsPropMatcher.MultiMatch(0, other.Options, b, ctxt))
                            {
                                b = r2;
                                yield return b;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Gives (TSqlColumnDefinitionTableHint _: ((@`_.ColumnName` :X)&amp;(@`_.DataType`
            /// :Y)&amp;(@`_.Options` :Z))), with the groups in the same order that Match tests
            /// them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlColumnDefinitionTableHint _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnName` :");
                this.ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DataType` :");
                this.DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                this.OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        public partial class TSqlColumnJsonPathHintMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Column name and column type are required compound properties, matched directly with
            /// no presence check.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher ColumnNamePropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher ColumnTypePropMatcher;
            /// <summary>
            /// Path is an optional compound, while Aas and Json are optional atoms. Each
            /// OptionMatcher records whether a sub-matcher was given.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher PathPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher AasPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher JsonPropMatcher;
            /// <summary>
            /// Stores the five sub-matchers as given, with no null checks.
            /// </summary>
            public TSqlColumnJsonPathHintMatcher(Zenletia.Common.Tools.Matching.IMatcher ColumnNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ColumnTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PathPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher AasPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher JsonPropMatcher)
            {
                this.ColumnNamePropMatcher = ColumnNamePropMatcher;
                this.ColumnTypePropMatcher = ColumnTypePropMatcher;
                this.PathPropMatcher = PathPropMatcher;
                this.AasPropMatcher = AasPropMatcher;
                this.JsonPropMatcher = JsonPropMatcher;
            }
            /// <summary>
            /// Checks five properties in order. ColumnName and ColumnType must match outright, then
            /// Path, Aas and Json follow the present/specified agreement rule. For example, a node
            /// whose name and type match, with no Path, checked by a matcher built with Path
            /// unspecified, passes the third step with a plain success and moves on to Aas.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult __ret;
                if(compound is TSqlColumnJsonPathHint)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult mr;
                    TSqlColumnJsonPathHint other = (TSqlColumnJsonPathHint)compound;
                    __ret = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    mr = this.ColumnNamePropMatcher.MatchCompound(other.ColumnName);
                    if(!mr.Success)
                    {
                        return mr;
                    }
                    __ret = __ret.Combine(mr);
                    mr = this.ColumnTypePropMatcher.MatchCompound(other.ColumnType);
                    if(!mr.Success)
                    {
                        return mr;
                    }
                    __ret = __ret.Combine(mr);
                    // Path is unwrapped through Value and matched as a compound only when both the
                    // node and the matcher have it.
                    if(other.Path.HasValue && this.PathPropMatcher.Specified)
                    {
                        mr = this.PathPropMatcher.Matcher.MatchCompound(other.Path.Value);
                    }
                    else if(!other.Path.HasValue && !this.PathPropMatcher.Specified)
                    {
                        mr = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        mr = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if(!mr.Success)
                    {
                        return mr;
                    }
                    __ret = __ret.Combine(mr);
                    if(other.Aas.HasValue && this.AasPropMatcher.Specified)
                    {
                        // Aas and Json use MatchAtom on the unwrapped value, unlike Path, which
                        // uses MatchCompound.
                        mr = this.AasPropMatcher.Matcher.MatchAtom(other.Aas.Value);
                    }
                    else if(!other.Aas.HasValue && !this.AasPropMatcher.Specified)
                    {
                        mr = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        mr = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if(!mr.Success)
                    {
                        return mr;
                    }
                    __ret = __ret.Combine(mr);
                    if(other.Json.HasValue && this.JsonPropMatcher.Specified)
                    {
                        // Json is checked last, so a Json mismatch is reported only after all four
                        // earlier properties have passed.
                        mr = this.JsonPropMatcher.Matcher.MatchAtom(other.Json.Value);
                    }
                    else if(!other.Json.HasValue && !this.JsonPropMatcher.Specified)
                    {
                        mr = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        mr = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if(!mr.Success)
                    {
                        return mr;
                    }
                    // Reached only when all five properties have passed, so the returned result
                    // has every sub-result merged into it.
                    __ret = __ret.Combine(mr);
                }
                else
                {
                    // A null compound or a node of another type lands here without any property
                    // being tested.
                    __ret = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return __ret;
            }
        }
    }
}
