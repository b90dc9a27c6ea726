/*
 * Matchers that test SQL syntax-tree nodes for a unique constraint definition, trigger creation,
 * trigger action times and triggered actions against patterns built from per-property
 * sub-matchers. Each matcher first checks the runtime type of the compound, then runs its
 * sub-matchers over the node's properties in a fixed order and merges their results with Combine.
 * Match gives one result and stops at the first failing property. MultiMatchCompound lazily
 * enumerates every consistent combination of sub-match results, passing the running binding state
 * from each property to the next. GenerateMatchinePattern writes the same structure as pattern
 * text. Optional properties use OptionMatcher, whose Specified flag must agree with whether the
 * node has the value.
 */
using System.Linq;
using System.Text;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST.AMG {
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor { 

        #region Complex Matchers

        /// <summary>
        /// Matches a SqlUniqueConstraintDefinition through five properties, always in the order
        /// Unique, Lpar, ColumnList, OverlapsSpecification, Rpar. All three methods use this same
        /// order.
        /// </summary>
        public class SqlUniqueConstraintDefinitionMatcher : BaseTypeMatcher {
        	private IMatcher UniquePropMatcher;
        	/// <summary>
        	/// Option matchers hold a Specified flag and, when it is set, a Matcher for the value.
        	/// Lpar, OverlapsSpecification and Rpar are optional on the node, so each one is paired
        	/// with one of these.
        	/// </summary>
        	private OptionMatcher LparPropMatcher;
        	/// <summary>
        	/// Sequence matcher applied to the whole column list, always starting at index 0.
        	/// </summary>
        	private ISeqMatcher<SqlColumnNameElement> ColumnListPropMatcher;
        	private OptionMatcher OverlapsSpecificationPropMatcher;
        	private OptionMatcher RparPropMatcher;

            /// <summary>
            /// Stores the sub-matchers as given, with no null checks. A null argument only shows up
            /// later, when a method dereferences it.
            /// </summary>
            public SqlUniqueConstraintDefinitionMatcher(IMatcher UniquePropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<SqlColumnNameElement> ColumnListPropMatcher, OptionMatcher OverlapsSpecificationPropMatcher, OptionMatcher RparPropMatcher) {
                this.UniquePropMatcher = UniquePropMatcher;
                this.LparPropMatcher = LparPropMatcher;
                this.ColumnListPropMatcher = ColumnListPropMatcher;
                this.OverlapsSpecificationPropMatcher = OverlapsSpecificationPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }

            /// <summary>
            /// Starts from a success and combines each property's result into it. On the first
            /// failing property it returns that sub-result itself, not MatchResult.Fail, so the
            /// caller sees the sub-matcher's own failure and later properties are not examined.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                // The is test is false for null and for every other node type, so either one gives
                // MatchResult.Fail.
                if (compound is SqlUniqueConstraintDefinition) {
                    var typedCompound = (SqlUniqueConstraintDefinition) compound;
                    result = new MatchResult(true);
                    IMatchResult tmpResult;
                    // Unique is a compound, so it is matched with MatchCompound. Failing here
                    // skips all four remaining properties.
                    tmpResult = this.UniquePropMatcher.MatchCompound(typedCompound.Unique);
                    if (!tmpResult.Success)
                        return tmpResult;
                    result = result.Combine(tmpResult);
                    // Optional-property rule with four cases. If the node has Lpar and the pattern
                    // specifies it, the decision goes to the atom matcher. If both lack it, the
                    // result is a plain success. If only one side has it, the result is Fail.
                    // Example: a node written without parentheses checked against a pattern that
                    // specifies Lpar returns Fail here.
                    if (typedCompound.Lpar.HasValue && this.LparPropMatcher.Specified)
                        tmpResult = this.LparPropMatcher.Matcher.MatchAtom(typedCompound.Lpar.Value);
                    else if (!typedCompound.Lpar.HasValue && !this.LparPropMatcher.Specified)
                        tmpResult = new MatchResult(true);
                    else tmpResult = MatchResult.Fail;
                    if (!tmpResult.Success)
                        return tmpResult;
                    result = result.Combine(tmpResult);
                    // Index 0 makes the sequence matcher consider the column list from its first
                    // element.
                    tmpResult = this.ColumnListPropMatcher.Match(0, typedCompound.ColumnList);
                    if (!tmpResult.Success)
                        return tmpResult;
                    result = result.Combine(tmpResult);
                    // OverlapsSpecification holds a compound, so it goes through MatchCompound.
                    // Lpar and Rpar are atoms and use MatchAtom.
                    if (typedCompound.OverlapsSpecification.HasValue && this.OverlapsSpecificationPropMatcher.Specified)
                        tmpResult = this.OverlapsSpecificationPropMatcher.Matcher.MatchCompound(typedCompound.OverlapsSpecification.Value);
                    else if (!typedCompound.OverlapsSpecification.HasValue && !this.OverlapsSpecificationPropMatcher.Specified)
                        tmpResult = new MatchResult(true);
                    else tmpResult = MatchResult.Fail;
                    if (!tmpResult.Success)
                        return tmpResult;
                    result = result.Combine(tmpResult);
                    if (typedCompound.Rpar.HasValue && this.RparPropMatcher.Specified)
                        tmpResult = this.RparPropMatcher.Matcher.MatchAtom(typedCompound.Rpar.Value);
                    else if (!typedCompound.Rpar.HasValue && !this.RparPropMatcher.Specified)
                        tmpResult = new MatchResult(true);
                    else tmpResult = MatchResult.Fail;
                    if (!tmpResult.Success)
                        return tmpResult;
                    result = result.Combine(tmpResult);
                }
                else result = MatchResult.Fail;
                return result;
            }

            /// <summary>
            /// Lazy backtracking search. currBs is the binding state so far. Each nested loop takes
            /// the state produced by the level above and feeds it to the next property's
            /// sub-matcher, so every yielded value is one consistent path through all five
            /// properties. A node of the wrong type gives an empty sequence, not a failed result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var result = currBs;
                if (compound is SqlUniqueConstraintDefinition) {
                    var typedCompound = (SqlUniqueConstraintDefinition) compound;
                    // Each alternative way Unique can match starts its own branch. The later
                    // levels are enumerated in full for one candidate before the next candidate is
                    // tried.
                    foreach (var midRes in this.UniquePropMatcher.MultiMatchCompound(typedCompound.Unique, result, ctxt)) {
                        // result is reset to the current candidate before descending. The inner
                        // calls read result when they start, so without this they would extend a
                        // stale state.
                        result = midRes;
                        IEnumerable<IMatchResult> ListPropMatchResults;
                        // Same four-case presence rule as in Match. When the pattern and node
                        // agree, the atom matcher may itself yield several candidate states.
                        if (typedCompound.Lpar.HasValue && this.LparPropMatcher.Specified)
                            ListPropMatchResults = this.LparPropMatcher.Matcher.MultiMatchAtom(typedCompound.Lpar.Value, result, ctxt);
                        else if (!typedCompound.Lpar.HasValue && !this.LparPropMatcher.Specified)
                            ListPropMatchResults = MatchResult.SingleElementSequence(result);
                        else break;
                        foreach (var midRes1 in ListPropMatchResults) {
                            result = midRes1;
                            // Each way the column sequence can match from index 0 extends the
                            // state separately, which gives more branches to explore below.
                            foreach (var midRes2 in this.ColumnListPropMatcher.MultiMatch(0, typedCompound.ColumnList, result, ctxt)) {
                                result = midRes2;
                                IEnumerable<IMatchResult> ListPropMatchResults1;
                                if (typedCompound.OverlapsSpecification.HasValue && this.OverlapsSpecificationPropMatcher.Specified)
                                    ListPropMatchResults1 = this.OverlapsSpecificationPropMatcher.Matcher.MultiMatchCompound(typedCompound.OverlapsSpecification.Value, result, ctxt);
                                else if (!typedCompound.OverlapsSpecification.HasValue && !this.OverlapsSpecificationPropMatcher.Specified)
                                    ListPropMatchResults1 = MatchResult.SingleElementSequence(result);
                                else yield break;
                                foreach (var midRes3 in ListPropMatchResults1) {
                                    result = midRes3;
                                    IEnumerable<IMatchResult> ListPropMatchResults2;
                                    if (typedCompound.Rpar.HasValue && this.RparPropMatcher.Specified)
                                        ListPropMatchResults2 = this.RparPropMatcher.Matcher.MultiMatchAtom(typedCompound.Rpar.Value, result, ctxt);
                                    else if (!typedCompound.Rpar.HasValue && !this.RparPropMatcher.Specified)
                                        ListPropMatchResults2 = MatchResult.SingleElementSequence(result);
                                    else yield break;
                                    foreach (var midRes4 in ListPropMatchResults2) {
                                        result = midRes4;
                                        // Only a state that has passed all five properties reaches
                                        // the caller.
                                        yield return result;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(SqlUniqueConstraintDefinition _: (" followed by one parenthesised clause
            /// per property, each shaped as "(@`_.Name` :" plus the sub-matcher's own text plus
            /// ")", joined with "&amp;". The same property order is used as in Match. Example
            /// start: "(SqlUniqueConstraintDefinition _: ((@`_.Unique` :...)&amp;(@`_.Lpar`
            /// :...)&amp;...".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
        		builder.Append("(");
        		builder.Append("SqlUniqueConstraintDefinition _");
        		builder.Append(": (");
        		builder.Append("(");
        		// The @`_.Property` prefix names which property of the node bound as _ the clause
        		// that follows applies to.
        		builder.Append("@`_.Unique` :");
        		this.UniquePropMatcher.GenerateMatchinePattern(builder);
        		builder.Append(")");
        		builder.Append("&");
        		builder.Append("(");
        		builder.Append("@`_.Lpar` :");
        		// The option matcher writes its own text, presumably also covering the case where
        		// the property is not specified.
        		this.LparPropMatcher.GenerateMatchinePattern(builder);
        		builder.Append(")");
        		builder.Append("&");
        		builder.Append("(");
        		builder.Append("@`_.ColumnList` :");
        		this.ColumnListPropMatcher.GenerateMatchinePattern(builder);
        		builder.Append(")");
        		builder.Append("&");
        		builder.Append("(");
        		builder.Append("@`_.OverlapsSpecification` :");
        		this.OverlapsSpecificationPropMatcher.GenerateMatchinePattern(builder);
        		builder.Append(")");
        		builder.Append("&");
        		builder.Append("(");
        		builder.Append("@`_.Rpar` :");
        		this.RparPropMatcher.GenerateMatchinePattern(builder);
        		builder.Append(")");
        		// The first ")" closes the group opened by ": (" and the second closes the outer
        		// "(" opened at the start.
        		builder.Append(")");
        		builder.Append(")");
        	}

            
        }

        #endregion
        /// <summary>
        /// Matches only by node type. SqlAfterActionTime has no properties to check, so a type hit
        /// is an unconditional success.
        /// </summary>
        public class SqlAfterActionTimeMatcher : BaseTypeMatcher {
            public SqlAfterActionTimeMatcher() {}

            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if (compound is SqlAfterActionTime) {
                    // The cast value is not used further, because there is no property to descend
                    // into.
                    var typedCompound = (SqlAfterActionTime) compound;
                    result = new MatchResult(true);
                }
                else result = MatchResult.Fail;
                return result;
            }

            /// <summary>
            /// Yields the incoming state exactly once, adding no bindings, when the type matches.
            /// Otherwise it yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var result = currBs;
                if (compound is SqlAfterActionTime) {
                    var typedCompound = (SqlAfterActionTime) compound;
                    yield return result;
                }
            }

            /// <summary>
            /// Produces "(SqlAfterActionTime _)" with no ": (...)" property group, because there
            /// are no sub-matchers.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
        		builder.Append("(");
        		builder.Append("SqlAfterActionTime _");
        		builder.Append(")");
        	}
        }


        /// <summary>
        /// Same type-only shape as SqlAfterActionTimeMatcher, but it accepts SqlBeforeActionTime
        /// nodes.
        /// </summary>
        public class SqlBeforeActionTimeMatcher : BaseTypeMatcher {
            public SqlBeforeActionTimeMatcher() {}

            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if (compound is SqlBeforeActionTime) {
                    var typedCompound = (SqlBeforeActionTime) compound;
                    result = new MatchResult(true);
                }
                else result = MatchResult.Fail;
                return result;
            }

            /// <summary>
            /// One pass-through result for a matching type and an empty sequence otherwise, so
            /// alternatives matching other action times drop out during enumeration.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var result = currBs;
                if (compound is SqlBeforeActionTime) {
                    var typedCompound = (SqlBeforeActionTime) compound;
                    yield return result;
                }
            }

            /// <summary>
            /// Produces "(SqlBeforeActionTime _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
        		builder.Append("(");
        		builder.Append("SqlBeforeActionTime _");
        		builder.Append(")");
        	}
        }


        /// <summary>
        /// Type-only matcher for SqlInsteadOfActionTime nodes, the third of the action-time
        /// variants here.
        /// </summary>
        public class SqlInsteadOfActionTimeMatcher : BaseTypeMatcher {
            public SqlInsteadOfActionTimeMatcher() {}

            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if (compound is SqlInsteadOfActionTime) {
                    var typedCompound = (SqlInsteadOfActionTime) compound;
                    result = new MatchResult(true);
                }
                else result = MatchResult.Fail;
                return result;
            }

            /// <summary>
            /// Pass-through of currBs on a type hit. Any other node yields no results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var result = currBs;
                if (compound is SqlInsteadOfActionTime) {
                    var typedCompound = (SqlInsteadOfActionTime) compound;
                    yield return result;
                }
            }

            /// <summary>
            /// Produces "(SqlInsteadOfActionTime _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
        		builder.Append("(");
        		builder.Append("SqlInsteadOfActionTime _");
        		builder.Append(")");
        	}
        }

        /// <summary>
        /// Matches a SqlBeginAtomicTriggeredStatement through its only property, the list of
        /// terminated statements, using a sequence matcher.
        /// </summary>
        public class SqlBeginAtomicTriggeredStatementMatcher : BaseTypeMatcher {
            private ISeqMatcher<SqlStatementWithTermination> ProcedureStatementsPropMatcher;

            public SqlBeginAtomicTriggeredStatementMatcher(ISeqMatcher<SqlStatementWithTermination> ProcedureStatementsPropMatcher) {
                this.ProcedureStatementsPropMatcher = ProcedureStatementsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if (compound is SqlBeginAtomicTriggeredStatement) {
                    var typedCompound = (SqlBeginAtomicTriggeredStatement) compound;
                    result = new MatchResult(true);
                    IMatchResult tmpResult;
                    // The statement list is matched from position 0. A failure is returned as the
                    // sequence matcher produced it.
                    tmpResult = this.ProcedureStatementsPropMatcher.Match(0, typedCompound.ProcedureStatements);
                    if (!tmpResult.Success)
                        return tmpResult;
                    // Combining one successful sub-result into the initial success gives the final
                    // result.
                    result = result.Combine(tmpResult);
                }
                else result = MatchResult.Fail;
                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var result = currBs;
                if (compound is SqlBeginAtomicTriggeredStatement) {
                    var typedCompound = (SqlBeginAtomicTriggeredStatement) compound;
                    // Each alternative match of the statement sequence becomes one yielded state.
                    // Zero alternatives means the node does not match.
                    foreach (var midRes in this.ProcedureStatementsPropMatcher.MultiMatch(0, typedCompound.ProcedureStatements, result, ctxt)) {
                        result = midRes;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Produces "(SqlBeginAtomicTriggeredStatement _: ((@`_.ProcedureStatements` :" plus
            /// the sequence text plus ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
        		builder.Append("(");
        		builder.Append("SqlBeginAtomicTriggeredStatement _");
        		builder.Append(": (");
        		builder.Append("(");
        		builder.Append("@`_.ProcedureStatements` :");
        		this.ProcedureStatementsPropMatcher.GenerateMatchinePattern(builder);
        		builder.Append(")");
        		builder.Append(")");
        		builder.Append(")");
        	}
        }


        /// <summary>
        /// Matches a SqlCreateTrigger through TriggerStart, a compound, and then Body, a sequence
        /// of ISqlTriggerClause elements.
        /// </summary>
        public class SqlCreateTriggerMatcher : BaseTypeMatcher {
            private IMatcher TriggerStartPropMatcher;
            private ISeqMatcher<ISqlTriggerClause> BodyPropMatcher;

            public SqlCreateTriggerMatcher(IMatcher TriggerStartPropMatcher, ISeqMatcher<ISqlTriggerClause> BodyPropMatcher) {
                this.TriggerStartPropMatcher = TriggerStartPropMatcher;
                this.BodyPropMatcher = BodyPropMatcher;
            }

            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if (compound is SqlCreateTrigger) {
                    var typedCompound = (SqlCreateTrigger) compound;
                    result = new MatchResult(true);
                    IMatchResult tmpResult;
                    // TriggerStart is checked first. If it fails, its failure is returned and Body
                    // is not examined.
                    tmpResult = this.TriggerStartPropMatcher.MatchCompound(typedCompound.TriggerStart);
                    if (!tmpResult.Success)
                        return tmpResult;
                    result = result.Combine(tmpResult);
                    // Body is matched as a whole sequence from index 0, and a failure there is
                    // returned unchanged.
                    tmpResult = this.BodyPropMatcher.Match(0, typedCompound.Body);
                    if (!tmpResult.Success)
                        return tmpResult;
                    result = result.Combine(tmpResult);
                }
                else result = MatchResult.Fail;
                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var result = currBs;
                if (compound is SqlCreateTrigger) {
                    var typedCompound = (SqlCreateTrigger) compound;
                    // Nested loops form a cross product. Example: 2 TriggerStart candidates, each
                    // admitting 3 Body matches, give up to 6 results. All Body results for the
                    // first candidate come before any for the second.
                    foreach (var midRes in this.TriggerStartPropMatcher.MultiMatchCompound(typedCompound.TriggerStart, result, ctxt)) {
                        result = midRes;
                        // Body matching starts from the state already extended by the current
                        // TriggerStart candidate, so bindings made in TriggerStart constrain the
                        // Body.
                        foreach (var midRes1 in this.BodyPropMatcher.MultiMatch(0, typedCompound.Body, result, ctxt)) {
                            result = midRes1;
                            yield return result;
                        }
                    }
                }
            }

            /// <summary>
            /// Produces two property clauses, TriggerStart and then Body, joined by "&amp;" inside
            /// the ": (...)" group.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
        		builder.Append("(");
        		builder.Append("SqlCreateTrigger _");
        		builder.Append(": (");
        		builder.Append("(");
        		builder.Append("@`_.TriggerStart` :");
        		this.TriggerStartPropMatcher.GenerateMatchinePattern(builder);
        		builder.Append(")");
        		builder.Append("&");
        		builder.Append("(");
        		builder.Append("@`_.Body` :");
        		this.BodyPropMatcher.GenerateMatchinePattern(builder);
        		builder.Append(")");
        		builder.Append(")");
        		builder.Append(")");
        	}
        }


        /// <summary>
        /// Matches a SqlCreateTriggerStart through its Name property, which is matched as a
        /// compound.
        /// </summary>
        public class SqlCreateTriggerStartMatcher : BaseTypeMatcher {
            private IMatcher NamePropMatcher;

            public SqlCreateTriggerStartMatcher(IMatcher NamePropMatcher) {
                this.NamePropMatcher = NamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if (compound is SqlCreateTriggerStart) {
                    var typedCompound = (SqlCreateTriggerStart) compound;
                    result = new MatchResult(true);
                    IMatchResult tmpResult;
                    // The node's result is the Name result combined into a success, or the Name
                    // failure returned directly.
                    tmpResult = this.NamePropMatcher.MatchCompound(typedCompound.Name);
                    if (!tmpResult.Success)
                        return tmpResult;
                    result = result.Combine(tmpResult);
                }
                else result = MatchResult.Fail;
                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var result = currBs;
                if (compound is SqlCreateTriggerStart) {
                    var typedCompound = (SqlCreateTriggerStart) compound;
                    // Passes through every state the Name matcher yields. With no Name
                    // alternative, nothing is yielded.
                    foreach (var midRes in this.NamePropMatcher.MultiMatchCompound(typedCompound.Name, result, ctxt)) {
                        result = midRes;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Produces "(SqlCreateTriggerStart _: ((@`_.Name` :" plus the Name matcher's text plus
            /// ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
        		builder.Append("(");
        		builder.Append("SqlCreateTriggerStart _");
        		builder.Append(": (");
        		builder.Append("(");
        		builder.Append("@`_.Name` :");
        		this.NamePropMatcher.GenerateMatchinePattern(builder);
        		builder.Append(")");
        		builder.Append(")");
        		builder.Append(")");
        	}
        }


        /// <summary>
        /// Matches a SqlForEachTriggeredAction through its RowOrStatement property.
        /// </summary>
        public class SqlForEachTriggeredActionMatcher : BaseTypeMatcher {
            private IMatcher RowOrStatementPropMatcher;

            public SqlForEachTriggeredActionMatcher(IMatcher RowOrStatementPropMatcher) {
                this.RowOrStatementPropMatcher = RowOrStatementPropMatcher;
            }

            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if (compound is SqlForEachTriggeredAction) {
                    var typedCompound = (SqlForEachTriggeredAction) compound;
                    result = new MatchResult(true);
                    IMatchResult tmpResult;
                    // RowOrStatement is an atom, so it goes through MatchAtom rather than
                    // MatchCompound. Using the wrong call would test it as the wrong kind of
                    // value.
                    tmpResult = this.RowOrStatementPropMatcher.MatchAtom(typedCompound.RowOrStatement);
                    if (!tmpResult.Success)
                        return tmpResult;
                    result = result.Combine(tmpResult);
                }
                else result = MatchResult.Fail;
                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var result = currBs;
                if (compound is SqlForEachTriggeredAction) {
                    var typedCompound = (SqlForEachTriggeredAction) compound;
                    // The atom matcher's alternatives are yielded one by one, each extending the
                    // incoming state.
                    foreach (var midRes in this.RowOrStatementPropMatcher.MultiMatchAtom(typedCompound.RowOrStatement, result, ctxt)) {
                        result = midRes;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Produces a single @`_.RowOrStatement` clause inside the node's property group.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
        		builder.Append("(");
        		builder.Append("SqlForEachTriggeredAction _");
        		builder.Append(": (");
        		builder.Append("(");
        		builder.Append("@`_.RowOrStatement` :");
        		this.RowOrStatementPropMatcher.GenerateMatchinePattern(builder);
        		builder.Append(")");
        		builder.Append(")");
        		builder.Append(")");
        	}
        }


        /// <summary>
        /// Matches a SqlProcedureTriggeredStatement through its Procedure property, which is
        /// matched as a compound.
        /// </summary>
        public class SqlProcedureTriggeredStatementMatcher : BaseTypeMatcher {
            private IMatcher ProcedurePropMatcher;

            public SqlProcedureTriggeredStatementMatcher(IMatcher ProcedurePropMatcher) {
                this.ProcedurePropMatcher = ProcedurePropMatcher;
            }

            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if (compound is SqlProcedureTriggeredStatement) {
                    var typedCompound = (SqlProcedureTriggeredStatement) compound;
                    result = new MatchResult(true);
                    IMatchResult tmpResult;
                    // A Procedure failure is returned unchanged. Otherwise it is combined into the
                    // initial success.
                    tmpResult = this.ProcedurePropMatcher.MatchCompound(typedCompound.Procedure);
                    if (!tmpResult.Success)
                        return tmpResult;
                    result = result.Combine(tmpResult);
                }
                else result = MatchResult.Fail;
                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var result = currBs;
                if (compound is SqlProcedureTriggeredStatement) {
                    var typedCompound = (SqlProcedureTriggeredStatement) compound;
                    // One yielded state per way Procedure can match, starting from currBs.
                    foreach (var midRes in this.ProcedurePropMatcher.MultiMatchCompound(typedCompound.Procedure, result, ctxt)) {
                        result = midRes;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Produces "(SqlProcedureTriggeredStatement _: ((@`_.Procedure` :" plus the
            /// sub-pattern plus ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
        		builder.Append("(");
        		builder.Append("SqlProcedureTriggeredStatement _");
        		builder.Append(": (");
        		builder.Append("(");
        		builder.Append("@`_.Procedure` :");
        		this.ProcedurePropMatcher.GenerateMatchinePattern(builder);
        		builder.Append(")");
        		builder.Append(")");
        		builder.Append(")");
        	}
        }

        public partial class SqlTriggeredActionMatcher : BaseTypeMatcher {
            /// <summary>
            /// ForEach and WhenClause are optional on the node and are paired with option matchers.
            /// TriggeredStatement is always present and uses a plain matcher.
            /// </summary>
            private OptionMatcher ForEachPropMatcher;
            private OptionMatcher WhenClausePropMatcher;
            private IMatcher TriggeredStatementPropMatcher;

            /// <summary>
            /// Stores the three sub-matchers without validation. They are read in the order
            /// ForEach, WhenClause, TriggeredStatement.
            /// </summary>
            public SqlTriggeredActionMatcher(OptionMatcher ForEachPropMatcher, OptionMatcher WhenClausePropMatcher, IMatcher TriggeredStatementPropMatcher) {
                this.ForEachPropMatcher = ForEachPropMatcher;
                this.WhenClausePropMatcher = WhenClausePropMatcher;
                this.TriggeredStatementPropMatcher = TriggeredStatementPropMatcher;
            }

            /// <summary>
            /// Checks ForEach, then WhenClause, then TriggeredStatement, stopping at the first
            /// failure. Example: a trigger action without a WHEN clause, checked against a pattern
            /// that specifies WhenClause, gets Fail from the else branch, and TriggeredStatement is
            /// not matched.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if (compound is SqlTriggeredAction) {
                    var typedCompound = (SqlTriggeredAction) compound;
                    result = new MatchResult(true);
                    IMatchResult tmpResult;
                    // Both optional values here are compounds, so when node and pattern agree the
                    // check uses MatchCompound. A presence mismatch in either direction fails.
                    if (typedCompound.ForEach.HasValue && this.ForEachPropMatcher.Specified)
                        tmpResult = this.ForEachPropMatcher.Matcher.MatchCompound(typedCompound.ForEach.Value);
                    else if (!typedCompound.ForEach.HasValue && !this.ForEachPropMatcher.Specified)
                        tmpResult = new MatchResult(true);
                    else tmpResult = MatchResult.Fail;
                    if (!tmpResult.Success)
                        return tmpResult;
                    result = result.Combine(tmpResult);
                    // Same four-case rule as for ForEach. Both being absent counts as a success
                    // and adds nothing to the result.
                    if (typedCompound.WhenClause.HasValue && this.WhenClausePropMatcher.Specified)
                        tmpResult = this.WhenClausePropMatcher.Matcher.MatchCompound(typedCompound.WhenClause.Value);
                    else if (!typedCompound.WhenClause.HasValue && !this.WhenClausePropMatcher.Specified)
                        tmpResult = new MatchResult(true);
                    else tmpResult = MatchResult.Fail;
                    if (!tmpResult.Success)
                        return tmpResult;
                    result = result.Combine(tmpResult);
                    // TriggeredStatement has no presence check because it is not optional, so its
                    // sub-matcher always receives the node's value.
                    tmpResult = this.TriggeredStatementPropMatcher.MatchCompound(typedCompound.TriggeredStatement);
                    if (!tmpResult.Success)
                        return tmpResult;
                    result = result.Combine(tmpResult);
                }
                else result = MatchResult.Fail;
                // A non-SqlTriggeredAction compound, or null, reaches here as MatchResult.Fail.
                return result;
            }
        }
    }
}
