/*
 * Nested matchers, one per SQL syntax-tree node type, test whether a compound node has the right
 * type and whether its properties satisfy per-property sub-matchers, and can also write the
 * pattern they stand for as text. Every matcher has the same three-part shape:
 * GenerateMatchinePattern appends the type name and one '&'-joined clause per property to a shared
 * StringBuilder; Match checks properties in declaration order, stops at the first failure and
 * folds the successes together with Combine; MultiMatchCompound threads an incoming result through
 * nested loops over each property matcher's alternatives and lazily yields every complete
 * combination. Optional properties go through OptionMatcher, whose Specified flag must agree with
 * whether the node holds a value. Sequence properties are matched through ISeqMatcher with 0 as
 * the first argument.
 */
using System.Collections.Generic;

namespace Miberia.AnsiSql.AST.AMG
{
	#pragma warning disable S1066 // Disable Sonar error S1066: Mergeable if statements should be combined
	public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor 
	{
        public partial class SqlSequenceGeneratorDefinitionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
			/// <summary>
			/// Writes the pattern text recursively, since sub-matchers append into the same builder
			/// and the order of the Append calls is the order of the text. With sub-patterns A, B,
			/// C and D the output is "(SqlSequenceGeneratorDefinition _: ((@`_.StartOption`
			/// :A)&amp;(@`_.IfNotExists` :B)&amp;(@`_.SequenceGeneratorName` :C)&amp;(@`_.Options`
			/// :D)))".
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("SqlSequenceGeneratorDefinition _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.StartOption` :");
				this.StartOptionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.IfNotExists` :");
				this.IfNotExistsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.SequenceGeneratorName` :");
				this.SequenceGeneratorNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Options` :");
				this.OptionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// The first ')' closes the property group opened by ": (" and the second closes
				// the parenthesis opened at the very start, so the pattern stays balanced.
				builder.Append(")");
				builder.Append(")");
			}

            /// <summary>
            /// Returns Fail when the node has another type. Otherwise it checks StartOption,
            /// IfNotExists, SequenceGeneratorName and Options in that order, and returns the first
            /// unsuccessful sub-result unchanged, so the caller sees the failing property's own
            /// result rather than the shared Fail value.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult  Match(Zenletia.Common.AST.ICompound compound)
            {
				if (compound is SqlSequenceGeneratorDefinition node)
                {
                    // res starts as a fresh success and accumulates each property's result through
                    // Combine, while prv holds only the latest property result.
                    Zenletia.Common.Tools.Matching.IMatchResult res = new Zenletia.Common.Tools.Matching.MatchResult(true), prv;
                    // An option matches only when presence agrees with the matcher. A present
                    // value with a specified matcher is handed to the inner matcher, and an absent
                    // value with an unspecified matcher counts as success. Either mismatch fails
                    // the whole node at once: a node with no StartOption, checked against a
                    // specified StartOption matcher, returns Fail without looking at the other
                    // three properties.
                    if (node.StartOption.HasValue && this.StartOptionPropMatcher.Specified)
                        prv = this.StartOptionPropMatcher.Matcher.MatchCompound(node.StartOption.Value);
                    else if (!node.StartOption.HasValue && !this.StartOptionPropMatcher.Specified)
                        prv = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    else
                        return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    // The failure check runs before Combine, so a failed result is never merged
                    // into res.
                    if (!prv.Success) return prv;
                    res = res.Combine(prv);
                    if (node.IfNotExists.HasValue && this.IfNotExistsPropMatcher.Specified)
                        prv = this.IfNotExistsPropMatcher.Matcher.MatchCompound(node.IfNotExists.Value);
                    else if (!node.IfNotExists.HasValue && !this.IfNotExistsPropMatcher.Specified)
                        prv = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    else
                        return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!prv.Success) return prv;
                    res = res.Combine(prv);
                    // SequenceGeneratorName is not wrapped in an option, so its matcher is called
                    // directly on the node's value.
                    prv = this.SequenceGeneratorNamePropMatcher.MatchCompound(node.SequenceGeneratorName);
                    if (!prv.Success) return prv;
                    res = res.Combine(prv);
                    // Options is matched as a list, with 0 passed as the first argument together
                    // with the node's Options collection.
                    prv = this.OptionsPropMatcher.Match(0, node.Options);
                    if (!prv.Success) return prv;
                    res = res.Combine(prv);
                    // Reached only when all four properties succeeded; res is the Combine of their
                    // results in property order.
                    return res;
                }
				else
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				
            }

	        /// <summary>
	        /// Backtracking form of the match, written as an iterator: it yields nothing for
	        /// another node type, and otherwise yields one result for each way all four properties
	        /// can match together. currBs carries what enclosing matchers have built so far, and
	        /// each property matcher receives the current res and extends it, so later properties
	        /// see what earlier ones produced. No work happens until the caller enumerates the
	        /// sequence.
	        /// </summary>
	        public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
	            Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
	            if (compound is SqlSequenceGeneratorDefinition node) {
	                IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> variants;
	                // Presence rules are the same as in Match. An agreeing absent option
	                // contributes a one-element sequence holding res unchanged, so the loop below
	                // still runs once; a mismatch ends the sequence with no results.
	                if (node.StartOption.HasValue && this.StartOptionPropMatcher.Specified)
	                    variants = this.StartOptionPropMatcher.Matcher.MultiMatchCompound(node.StartOption.Value, res, ctxt);
	                else if (!node.StartOption.HasValue && !this.StartOptionPropMatcher.Specified)
	                    variants = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(res);
	                else
	                    yield break;
	                // Each StartOption alternative seeds the remaining properties. res is
	                // overwritten for every alternative, so each yielded value descends from the
	                // alternative currently being iterated.
	                foreach (var bs_5 in variants) {
	                    res = bs_5;
	                    IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> variants_2;
	                    // This check reads only the node and the matcher, not bs_5. On a mismatch
	                    // the break therefore fires on the first pass, before anything is yielded,
	                    // and control falls to the final yield break with an empty sequence, which
	                    // is the same outcome as the StartOption mismatch above.
	                    if (node.IfNotExists.HasValue && this.IfNotExistsPropMatcher.Specified)
	                        variants_2 = this.IfNotExistsPropMatcher.Matcher.MultiMatchCompound(node.IfNotExists.Value, res, ctxt);
	                    else if (!node.IfNotExists.HasValue && !this.IfNotExistsPropMatcher.Specified)
	                        variants_2 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(res);
	                    else
	                        break;
	                    // The nested loops form a cross product. If StartOption yields 2
	                    // alternatives and the other matchers yield 1 each, 2 results come out. If
	                    // any inner matcher yields none for an alternative, that alternative
	                    // produces nothing.
	                    foreach (var bs_3_3 in variants_2) {
	                        res = bs_3_3;
	                        foreach (var bs_2_2 in this.SequenceGeneratorNamePropMatcher.MultiMatchCompound(node.SequenceGeneratorName, res, ctxt)) {
	                            res = bs_2_2;
	                            // Innermost loop: each Options alternative completes a match of
	                            // all four properties and is handed to the caller as soon as it is
	                            // found.
	                            foreach (var bs_1_1 in this.OptionsPropMatcher.MultiMatch(0, node.Options, res, ctxt)) {
	                                res = bs_1_1;
	                                yield return res;
	                            }
	                        }
	                    }
	                }
	            }

	            // Ends the sequence, both for a node of another type and after every alternative
	            // has been exhausted.
	            yield break;
	        }
        }
        /// <summary>
        /// Matcher for SqlDummyDdlStart. It checks no properties, so the match depends on the node
        /// type alone.
        /// </summary>
        public class SqlDummyDdlStartMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            public SqlDummyDdlStartMatcher() {
            }

            /// <summary>
            /// Writes "(SqlDummyDdlStart _)" with no property clause, because there are no
            /// sub-matchers to include.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlDummyDdlStart _");
                builder.Append(")");
            }

            /// <summary>
            /// Any SqlDummyDdlStart matches with a fresh success result, and nothing from the node
            /// is recorded in it.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult  Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is SqlDummyDdlStart dummyDdlStart)
                    return new Zenletia.Common.Tools.Matching.MatchResult(true);
				else
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }

	        /// <summary>
	        /// For a SqlDummyDdlStart this yields currBs unchanged exactly once, so the enclosing
	        /// match continues with the bindings it already had. Any other type yields nothing.
	        /// </summary>
	        public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
	            Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
	            if (compound is SqlDummyDdlStart _)
		            yield return res;
	            else
		            yield break;
	        }
        }
        public class SqlDeleteStatementMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            /// <summary>
            /// Option matchers for the three properties; each one's Specified flag must agree with
            /// whether the node holds that value, or the match fails.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher FromClausePropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher WherePropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher UsingPropMatcher;
        
            /// <summary>
            /// Stores the three option matchers as given. The parameter order is also the order in
            /// which the properties are checked and written into the pattern.
            /// </summary>
            public SqlDeleteStatementMatcher(Zenletia.Common.Tools.Matching.OptionMatcher FromClausePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher WherePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher UsingPropMatcher) {
                this.FromClausePropMatcher = FromClausePropMatcher;
                this.WherePropMatcher = WherePropMatcher;
                this.UsingPropMatcher = UsingPropMatcher;
            }

            /// <summary>
            /// Uses the same layout as the other matchers: "(SqlDeleteStatement _:
            /// ((@`_.FromClause` :...)&amp;(@`_.Where` :...)&amp;(@`_.Using` :...)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlDeleteStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.FromClause` :");
                this.FromClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Where` :");
                this.WherePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Using` :");
                this.UsingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

            /// <summary>
            /// Every property is optional, so the result depends on presence agreement and on the
            /// inner matches. For example, with FromClause present and a specified matcher that
            /// succeeds, Where absent and its matcher unspecified (success), and Using absent but
            /// its matcher specified, the third check returns Fail.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult  Match(Zenletia.Common.AST.ICompound compound)
            {
				if (compound is SqlDeleteStatement node)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult res = new Zenletia.Common.Tools.Matching.MatchResult(true), prv;
                    if (node.FromClause.HasValue && this.FromClausePropMatcher.Specified)
                        prv = this.FromClausePropMatcher.Matcher.MatchCompound(node.FromClause.Value);
                    else if (!node.FromClause.HasValue && !this.FromClausePropMatcher.Specified)
                        prv = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    else
                        return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!prv.Success) return prv;
                    res = res.Combine(prv);
                    if (node.Where.HasValue && this.WherePropMatcher.Specified)
                        prv = this.WherePropMatcher.Matcher.MatchCompound(node.Where.Value);
                    else if (!node.Where.HasValue && !this.WherePropMatcher.Specified)
                        prv = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    else
                        return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!prv.Success) return prv;
                    res = res.Combine(prv);
                    // Using is checked last, so a failure here discards the FromClause and Where
                    // results that were already combined.
                    if (node.Using.HasValue && this.UsingPropMatcher.Specified)
                        prv = this.UsingPropMatcher.Matcher.MatchCompound(node.Using.Value);
                    else if (!node.Using.HasValue && !this.UsingPropMatcher.Specified)
                        prv = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    else
                        return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!prv.Success) return prv;
                    res = res.Combine(prv);
                    // All three options agreed and matched; res combines them in the order
                    // FromClause, Where, Using.
                    return res;
                }
				else
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				
            }

	        /// <summary>
	        /// Uses three nested option loops. Each absent-and-unspecified option passes res
	        /// through as a single alternative, so a delete statement with no options, checked
	        /// against three unspecified matchers, yields currBs exactly once.
	        /// </summary>
	        public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
	            Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
	            if (compound is SqlDeleteStatement node) {
	                IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> variants;
	                if (node.FromClause.HasValue && this.FromClausePropMatcher.Specified)
	                    variants = this.FromClausePropMatcher.Matcher.MultiMatchCompound(node.FromClause.Value, res, ctxt);
	                else if (!node.FromClause.HasValue && !this.FromClausePropMatcher.Specified)
	                    variants = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(res);
	                else
	                    yield break;
	                foreach (var bs_8 in variants) {
	                    res = bs_8;
	                    IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> variants_3;
	                    // As in the sequence-generator matcher, this check does not depend on
	                    // bs_8. A mismatch breaks out on the first alternative, before any yield,
	                    // and the sequence ends empty.
	                    if (node.Where.HasValue && this.WherePropMatcher.Specified)
	                        variants_3 = this.WherePropMatcher.Matcher.MultiMatchCompound(node.Where.Value, res, ctxt);
	                    else if (!node.Where.HasValue && !this.WherePropMatcher.Specified)
	                        variants_3 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(res);
	                    else
	                        break;
	                    foreach (var bs_5_3 in variants_3) {
	                        res = bs_5_3;
	                        IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> variants_2;
	                        // A mismatch here uses yield break and ends the sequence directly.
	                        // Because the check is also independent of the loop variables, it too
	                        // fires before any result is yielded.
	                        if (node.Using.HasValue && this.UsingPropMatcher.Specified)
	                            variants_2 = this.UsingPropMatcher.Matcher.MultiMatchCompound(node.Using.Value, res, ctxt);
	                        else if (!node.Using.HasValue && !this.UsingPropMatcher.Specified)
	                            variants_2 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(res);
	                        else
	                            yield break;
	                        // Each Using alternative completes a match of all three properties and
	                        // is yielded to the caller.
	                        foreach (var bs_3_2 in variants_2) {
	                            res = bs_3_2;
	                            yield return res;
	                        }
	                    }
	                }
	            }

	            yield break;
	        }
        }
        /// <summary>
        /// Matches SqlConditionInformation by two properties, ConditionNumber and Item, each
        /// through a plain IMatcher rather than an OptionMatcher.
        /// </summary>
        public class SqlConditionInformationMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            /// <summary>
            /// Matchers for the two properties; both are called directly on the node's values,
            /// without any presence check.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher ConditionNumberPropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher ItemPropMatcher;
        
            public SqlConditionInformationMatcher(Zenletia.Common.Tools.Matching.IMatcher ConditionNumberPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ItemPropMatcher) {
                this.ConditionNumberPropMatcher = ConditionNumberPropMatcher;
                this.ItemPropMatcher = ItemPropMatcher;
            }

            /// <summary>
            /// Writes "(SqlConditionInformation _: ((@`_.ConditionNumber` :...)&amp;(@`_.Item`
            /// :...)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlConditionInformation _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ConditionNumber` :");
                this.ConditionNumberPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Item` :");
                this.ItemPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

            /// <summary>
            /// ConditionNumber is checked first, and a failure there returns its own result without
            /// looking at Item.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult  Match(Zenletia.Common.AST.ICompound compound)
            {
				if (compound is SqlConditionInformation node)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult res = new Zenletia.Common.Tools.Matching.MatchResult(true), prv;
                    prv = this.ConditionNumberPropMatcher.MatchCompound(node.ConditionNumber);
                    if (!prv.Success) return prv;
                    res = res.Combine(prv);
                    prv = this.ItemPropMatcher.MatchCompound(node.Item);
                    if (!prv.Success) return prv;
                    res = res.Combine(prv);
                    return res;
                }
				else
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				
            }

	        /// <summary>
	        /// Forms the cross product of ConditionNumber and Item alternatives: Item is matched
	        /// once per ConditionNumber alternative, starting from that alternative's result.
	        /// </summary>
	        public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
	            Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
	            if (compound is SqlConditionInformation node) {
	                foreach (var bs_2 in this.ConditionNumberPropMatcher.MultiMatchCompound(node.ConditionNumber, res, ctxt)) {
	                    res = bs_2;
	                    foreach (var bs_1 in this.ItemPropMatcher.MultiMatchCompound(node.Item, res, ctxt)) {
	                        res = bs_1;
	                        yield return res;
	                    }
	                }
	            }

	            yield break;
	        }
        }
        /// <summary>
        /// Single-property matcher for SqlConditionName. Its result is the ConditionName sub-match
        /// combined onto a fresh success.
        /// </summary>
        public class SqlConditionNameMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            private Zenletia.Common.Tools.Matching.IMatcher ConditionNamePropMatcher;
        
            public SqlConditionNameMatcher(Zenletia.Common.Tools.Matching.IMatcher ConditionNamePropMatcher) {
                this.ConditionNamePropMatcher = ConditionNamePropMatcher;
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlConditionName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ConditionName` :");
                this.ConditionNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

            public override Zenletia.Common.Tools.Matching.IMatchResult  Match(Zenletia.Common.AST.ICompound compound)
            {
				if (compound is SqlConditionName node)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult res = new Zenletia.Common.Tools.Matching.MatchResult(true), prv;
                    prv = this.ConditionNamePropMatcher.MatchCompound(node.ConditionName);
                    if (!prv.Success) return prv;
                    res = res.Combine(prv);
                    return res;
                }
				else
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				
            }

	        /// <summary>
	        /// Yields exactly the alternatives of the ConditionName matcher, each built on currBs.
	        /// A node of another type yields nothing.
	        /// </summary>
	        public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
	            Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
	            if (compound is SqlConditionName node) {
	                foreach (var bs_1 in this.ConditionNamePropMatcher.MultiMatchCompound(node.ConditionName, res, ctxt)) {
	                    res = bs_1;
	                    yield return res;
	                }
	            }

	            yield break;
	        }
        }
        /// <summary>
        /// Single-property matcher for SqlConditionSqlState that checks only StateCode.
        /// </summary>
        public class SqlConditionSqlStateMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            private Zenletia.Common.Tools.Matching.IMatcher StateCodePropMatcher;
        
            public SqlConditionSqlStateMatcher(Zenletia.Common.Tools.Matching.IMatcher StateCodePropMatcher) {
                this.StateCodePropMatcher = StateCodePropMatcher;
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlConditionSqlState _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StateCode` :");
                this.StateCodePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

            public override Zenletia.Common.Tools.Matching.IMatchResult  Match(Zenletia.Common.AST.ICompound compound)
            {
				if (compound is SqlConditionSqlState node)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult res = new Zenletia.Common.Tools.Matching.MatchResult(true), prv;
                    prv = this.StateCodePropMatcher.MatchCompound(node.StateCode);
                    if (!prv.Success) return prv;
                    res = res.Combine(prv);
                    return res;
                }
				else
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				
            }

	        /// <summary>
	        /// Yields one result per StateCode alternative, each extending currBs; any other node
	        /// type gives an empty sequence.
	        /// </summary>
	        public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
	            Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
	            if (compound is SqlConditionSqlState node) {
	                foreach (var bs_1 in this.StateCodePropMatcher.MultiMatchCompound(node.StateCode, res, ctxt)) {
	                    res = bs_1;
	                    yield return res;
	                }
	            }

	            yield break;
	        }
        }
        /// <summary>
        /// Matches SqlGetDiagnosticsException by ConditionNumber and then InformationItem, with the
        /// same structure as SqlConditionInformationMatcher.
        /// </summary>
        public class SqlGetDiagnosticsExceptionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            private Zenletia.Common.Tools.Matching.IMatcher ConditionNumberPropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher InformationItemPropMatcher;
        
            public SqlGetDiagnosticsExceptionMatcher(Zenletia.Common.Tools.Matching.IMatcher ConditionNumberPropMatcher, Zenletia.Common.Tools.Matching.IMatcher InformationItemPropMatcher) {
                this.ConditionNumberPropMatcher = ConditionNumberPropMatcher;
                this.InformationItemPropMatcher = InformationItemPropMatcher;
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlGetDiagnosticsException _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ConditionNumber` :");
                this.ConditionNumberPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.InformationItem` :");
                this.InformationItemPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

            /// <summary>
            /// Returns the ConditionNumber result unchanged if it fails; otherwise InformationItem
            /// is checked and both results are combined in that order.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult  Match(Zenletia.Common.AST.ICompound compound)
            {
				if (compound is SqlGetDiagnosticsException node)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult res = new Zenletia.Common.Tools.Matching.MatchResult(true), prv;
                    prv = this.ConditionNumberPropMatcher.MatchCompound(node.ConditionNumber);
                    if (!prv.Success) return prv;
                    res = res.Combine(prv);
                    prv = this.InformationItemPropMatcher.MatchCompound(node.InformationItem);
                    if (!prv.Success) return prv;
                    res = res.Combine(prv);
                    return res;
                }
				else
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				
            }

	        /// <summary>
	        /// Forms the cross product of ConditionNumber and InformationItem alternatives,
	        /// threading res from the outer loop into the inner one.
	        /// </summary>
	        public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
	            Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
	            if (compound is SqlGetDiagnosticsException node) {
	                foreach (var bs_2 in this.ConditionNumberPropMatcher.MultiMatchCompound(node.ConditionNumber, res, ctxt)) {
	                    res = bs_2;
	                    foreach (var bs_1 in this.InformationItemPropMatcher.MultiMatchCompound(node.InformationItem, res, ctxt)) {
	                        res = bs_1;
	                        yield return res;
	                    }
	                }
	            }

	            yield break;
	        }
        }
        /// <summary>
        /// Matches SqlGetDiagnosticsStatement by an optional Current value and a list of
        /// SqlDiagnosticsInformation items.
        /// </summary>
        public class SqlGetDiagnosticsStatementMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            private Zenletia.Common.Tools.Matching.OptionMatcher CurrentPropMatcher;
            /// <summary>
            /// Typed list matcher for the DiagnosticsInformation property, called with 0 and the
            /// node's list.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ISeqMatcher<SqlDiagnosticsInformation> DiagnosticsInformationPropMatcher;
        
            public SqlGetDiagnosticsStatementMatcher(Zenletia.Common.Tools.Matching.OptionMatcher CurrentPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SqlDiagnosticsInformation> DiagnosticsInformationPropMatcher) {
                this.CurrentPropMatcher = CurrentPropMatcher;
                this.DiagnosticsInformationPropMatcher = DiagnosticsInformationPropMatcher;
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlGetDiagnosticsStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Current` :");
                this.CurrentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DiagnosticsInformation` :");
                this.DiagnosticsInformationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

            public override Zenletia.Common.Tools.Matching.IMatchResult  Match(Zenletia.Common.AST.ICompound compound)
            {
				if (compound is SqlGetDiagnosticsStatement node)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult res = new Zenletia.Common.Tools.Matching.MatchResult(true), prv;
                    // Current is matched with MatchAtom instead of MatchCompound, so the option's
                    // inner matcher treats the value as an atom. The presence rule is the same as
                    // for the other options.
                    if (node.Current.HasValue && this.CurrentPropMatcher.Specified)
                        prv = this.CurrentPropMatcher.Matcher.MatchAtom(node.Current.Value);
                    else if (!node.Current.HasValue && !this.CurrentPropMatcher.Specified)
                        prv = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    else
                        return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!prv.Success) return prv;
                    res = res.Combine(prv);
                    // Reached only when Current agreed and matched; the DiagnosticsInformation
                    // list is then matched as a whole.
                    prv = this.DiagnosticsInformationPropMatcher.Match(0, node.DiagnosticsInformation);
                    if (!prv.Success) return prv;
                    res = res.Combine(prv);
                    return res;
                }
				else
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				
            }

	        /// <summary>
	        /// Each Current alternative, or the single pass-through when Current is absent and
	        /// unspecified, seeds the DiagnosticsInformation list match. A presence mismatch yields
	        /// nothing.
	        /// </summary>
	        public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
	            Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
	            if (compound is SqlGetDiagnosticsStatement node) {
	                IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> variants;
	                // MultiMatchAtom mirrors the atom call in Match, so both forms treat Current
	                // the same way.
	                if (node.Current.HasValue && this.CurrentPropMatcher.Specified)
	                    variants = this.CurrentPropMatcher.Matcher.MultiMatchAtom(node.Current.Value, res, ctxt);
	                else if (!node.Current.HasValue && !this.CurrentPropMatcher.Specified)
	                    variants = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(res);
	                else
	                    yield break;
	                foreach (var bs_2 in variants) {
	                    res = bs_2;
	                    foreach (var bs_1 in this.DiagnosticsInformationPropMatcher.MultiMatch(0, node.DiagnosticsInformation, res, ctxt)) {
	                        res = bs_1;
	                        yield return res;
	                    }
	                }
	            }

	            yield break;
	        }
        }
        public partial class SqlInformationItemMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            /// <summary>
            /// Sub-matchers for the Left, Equals and Right properties, assigned once by the
            /// constructor below.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher EqualsPropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher;
        
            public SqlInformationItemMatcher(Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher, Zenletia.Common.Tools.Matching.IMatcher EqualsPropMatcher, Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher) {
                this.LeftPropMatcher = LeftPropMatcher;
                this.EqualsPropMatcher = EqualsPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
        }
#pragma warning restore S1066 // Disable Sonar error S1066: Mergeable if statements should be combined
	}
}
