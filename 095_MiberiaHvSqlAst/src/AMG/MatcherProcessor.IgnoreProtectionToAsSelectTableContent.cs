/*
 * Matches syntax-tree nodes for several statement shapes (partition drop, table properties, table
 * analysis with statistics and a ForClause, and an as-select table body) against patterns made of
 * per-property sub-matchers. Match gives one combined result by running the sub-matchers in
 * property order and stopping at the first failure. MultiMatchCompound lazily enumerates every way
 * the properties can match, passing the result so far from one property into the next so that
 * bindings build up along each branch. GenerateMatchinePattern writes a textual pattern with the
 * same nesting and property order. Optional properties follow one rule throughout: a present value
 * needs a specified OptionMatcher, an absent value needs an unspecified one, and any other pairing
 * fails.
 */
namespace Miberia.Hv.Sql.Ast.AMG;

using System.Linq;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.Assessment.AssessmentMode;
using Miberia.AnsiSql.AST;

public abstract partial class MatcherProcessor : BaseMatcherProcessor {
	#region HvDropPartitionMatcher
	public partial class HvDropPartitionMatcher : BaseTypeMatcher {
		/// <summary>
		/// Yields one result per way all four properties match, tested in the order IfExists,
		/// PartitionClauses, IgnoreProtection, Purge; each stage starts from the result of the
		/// stage before it. A node of another type yields nothing. Example: if the partition
		/// clauses can match two ways and every other stage one way, two results are yielded.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			var bs = currBs;
			if (compound is HvDropPartition) {
				var c = (HvDropPartition)compound;
				IEnumerable<IMatchResult> s0;
				// Optional rule: present value with a specified matcher delegates to the inner
				// matcher; both absent passes the current result through as a one-element
				// sequence; any other pairing ends the enumeration with no results.
				if (c.IfExists.HasValue && this.IfExistsPropMatcher.Specified) s0 = this.IfExistsPropMatcher.Matcher.MultiMatchCompound(c.IfExists.Value, bs, ctxt);
				else if (!c.IfExists.HasValue && !this.IfExistsPropMatcher.Specified) s0 = MatchResult.SingleElementSequence(bs);
				else yield break;
				foreach (var r0 in s0) {
					bs = r0;
					// The sequence matcher starts at element 0 of the clause list and may yield
					// several results, each of which is tried against the remaining properties.
					foreach (var r1 in this.PartitionClausesPropMatcher.MultiMatch(0, c.PartitionClauses, bs, ctxt)) {
						bs = r1;
						IEnumerable<IMatchResult> s1;
						// This presence check depends only on the node and the matcher, not on the
						// result so far, so it gives the same outcome on every pass of the outer
						// loops and is first reached before anything is yielded; ending the whole
						// enumeration here drops no result another branch could have produced.
						if (c.IgnoreProtection.HasValue && this.IgnoreProtectionPropMatcher.Specified) s1 = this.IgnoreProtectionPropMatcher.Matcher.MultiMatchCompound(c.IgnoreProtection.Value, bs, ctxt);
						else if (!c.IgnoreProtection.HasValue && !this.IgnoreProtectionPropMatcher.Specified) s1 = MatchResult.SingleElementSequence(bs);
						else yield break;
						foreach (var r2 in s1) {
							bs = r2;
							IEnumerable<IMatchResult> s2;
							// Purge is an atom, so it goes through MultiMatchAtom rather than
							// MultiMatchCompound; the presence rule is the same.
							if (c.Purge.HasValue && this.PurgePropMatcher.Specified) s2 = this.PurgePropMatcher.Matcher.MultiMatchAtom(c.Purge.Value, bs, ctxt);
							else if (!c.Purge.HasValue && !this.PurgePropMatcher.Specified) s2 = MatchResult.SingleElementSequence(bs);
							else yield break;
							foreach (var r3 in s2) {
								bs = r3;
								// bs now holds the result of all four stages for this branch; each
								// loop reassigns it at the top, so the next branch restarts from
								// its outer stage's result rather than from this one.
								yield return bs;
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Writes the node type, the placeholder _, and one group of the form @`_.Property` :
		/// followed by the sub-pattern per property, joined by &amp;, in the same order
		/// MultiMatchCompound tests them; each sub-matcher appends its own text in place.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append("(");
			builder.Append("HvDropPartition");
			builder.Append(" " + "_");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`" + "_.IfExists" + "` :");
			this.IfExistsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`" + "_.PartitionClauses" + "` :");
			this.PartitionClausesPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`" + "_.IgnoreProtection" + "` :");
			this.IgnoreProtectionPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`" + "_.Purge" + "` :");
			this.PurgePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	#endregion
	#region HvIgnoreProtectionMatcher
	/// <summary>
	/// The node type alone decides the match, since no property of the node is checked.
	/// </summary>
	public class HvIgnoreProtectionMatcher : BaseTypeMatcher {
		public HvIgnoreProtectionMatcher() { }
		/// <summary>
		/// Returns a fresh success with nothing combined into it, or Fail for any other node type.
		/// </summary>
		public override IMatchResult Match(ICompound compound) {
			if (compound is HvIgnoreProtection) {
				var c = (HvIgnoreProtection)compound;
				return new MatchResult(true);
			} else return MatchResult.Fail;
		}
		/// <summary>
		/// Yields the incoming result once, unchanged, for a matching node and nothing otherwise,
		/// so it adds no bindings to the branch.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			var bs = currBs;
			if (compound is HvIgnoreProtection) {
				var c = (HvIgnoreProtection)compound;
				yield return bs;
			}
		}
		/// <summary>
		/// Produces (HvIgnoreProtection _) with no property group, as there is nothing beyond the
		/// type to match.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append("(");
			builder.Append("HvIgnoreProtection");
			builder.Append(" " + "_");
			builder.Append(")");
		}
	}
	#endregion
	#region HvSetTablePropertiesMatcher
	/// <summary>
	/// Both properties are required, so plain IMatcher fields are used instead of OptionMatcher and
	/// no presence check is made.
	/// </summary>
	public class HvSetTablePropertiesMatcher : BaseTypeMatcher {
		private IMatcher SetUnsetKeywordPropMatcher;
		private IMatcher TablePropertiesPropMatcher;
		public HvSetTablePropertiesMatcher(IMatcher SetUnsetKeywordPropMatcher, IMatcher TablePropertiesPropMatcher) {
			this.SetUnsetKeywordPropMatcher = SetUnsetKeywordPropMatcher;
			this.TablePropertiesPropMatcher = TablePropertiesPropMatcher;
		}
		/// <summary>
		/// Runs the two sub-matchers in order and returns the first failing sub-result itself
		/// rather than Fail, so callers see the inner failure; on success both results are merged
		/// with Combine into the initial success.
		/// </summary>
		public override IMatchResult Match(ICompound compound) {
			if (compound is HvSetTableProperties) {
				var c = (HvSetTableProperties)compound;
				var r = new MatchResult(true);
				// SetUnsetKeyword is matched as an atom, TableProperties as a compound.
				var m1 = this.SetUnsetKeywordPropMatcher.MatchAtom(c.SetUnsetKeyword);
				if (!m1.Success) return m1;
				r = r.Combine(m1);
				var m2 = this.TablePropertiesPropMatcher.MatchCompound(c.TableProperties);
				if (!m2.Success) return m2;
				r = r.Combine(m2);
				return r;
			} else return MatchResult.Fail;
		}
		/// <summary>
		/// The nested loops yield the cross product of results: if the keyword matches one way and
		/// the properties match two ways from that result, two results come out, each carrying the
		/// keyword's result.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			var bs = currBs;
			if (compound is HvSetTableProperties) {
				var c = (HvSetTableProperties)compound;
				foreach (var r0 in this.SetUnsetKeywordPropMatcher.MultiMatchAtom(c.SetUnsetKeyword, bs, ctxt)) {
					bs = r0;
					foreach (var r1 in this.TablePropertiesPropMatcher.MultiMatchCompound(c.TableProperties, bs, ctxt)) {
						bs = r1;
						yield return bs;
					}
				}
			}
		}
		/// <summary>
		/// Example output with sub-patterns written as A and B: (HvSetTableProperties _:
		/// ((@`_.SetUnsetKeyword` :A)&amp;(@`_.TableProperties` :B))).
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append("(");
			builder.Append("HvSetTableProperties");
			builder.Append(" " + "_");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`" + "_.SetUnsetKeyword" + "` :");
			this.SetUnsetKeywordPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`" + "_.TableProperties" + "` :");
			this.TablePropertiesPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	#endregion
	#region HvAnalyzeTableMatcher
	/// <summary>
	/// Name and ComputeStatistics are required; only PartitionClause goes through an OptionMatcher.
	/// </summary>
	public class HvAnalyzeTableMatcher : BaseTypeMatcher {
		private IMatcher NamePropMatcher;
		private OptionMatcher PartitionClausePropMatcher;
		private IMatcher ComputeStatisticsPropMatcher;
		public HvAnalyzeTableMatcher(IMatcher NamePropMatcher, OptionMatcher PartitionClausePropMatcher, IMatcher ComputeStatisticsPropMatcher) {
			this.NamePropMatcher = NamePropMatcher;
			this.PartitionClausePropMatcher = PartitionClausePropMatcher;
			this.ComputeStatisticsPropMatcher = ComputeStatisticsPropMatcher;
		}
		/// <summary>
		/// Checks Name, then the optional partition clause, then ComputeStatistics, returning the
		/// first failing sub-result unchanged so later matchers are not run.
		/// </summary>
		public override IMatchResult Match(ICompound compound) {
			if (compound is HvAnalyzeTable) {
				var c = (HvAnalyzeTable)compound;
				var r = new MatchResult(true);
				var m1 = this.NamePropMatcher.MatchCompound(c.Name);
				if (!m1.Success) return m1;
				r = r.Combine(m1);
				IMatchResult m2;
				// Both absent counts as a success with no bindings; a presence mismatch in either
				// direction becomes Fail.
				if (c.PartitionClause.HasValue && this.PartitionClausePropMatcher.Specified) m2 = this.PartitionClausePropMatcher.Matcher.MatchCompound(c.PartitionClause.Value);
				else if (!c.PartitionClause.HasValue && !this.PartitionClausePropMatcher.Specified) m2 = new MatchResult(true);
				else m2 = MatchResult.Fail;
				if (!m2.Success) return m2;
				r = r.Combine(m2);
				var m3 = this.ComputeStatisticsPropMatcher.MatchCompound(c.ComputeStatistics);
				if (!m3.Success) return m3;
				r = r.Combine(m3);
				return r;
			} else return MatchResult.Fail;
		}
		/// <summary>
		/// Enumerates Name results, then partition results from each, then ComputeStatistics
		/// results from each of those, yielding every complete branch.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			var bs = currBs;
			if (compound is HvAnalyzeTable) {
				var c = (HvAnalyzeTable)compound;
				foreach (var r0 in this.NamePropMatcher.MultiMatchCompound(c.Name, bs, ctxt)) {
					bs = r0;
					IEnumerable<IMatchResult> s0;
					// A presence mismatch ends the whole enumeration; since the check depends only
					// on the node and matcher, every Name result would have failed it the same
					// way.
					if (c.PartitionClause.HasValue && this.PartitionClausePropMatcher.Specified) s0 = this.PartitionClausePropMatcher.Matcher.MultiMatchCompound(c.PartitionClause.Value, bs, ctxt);
					else if (!c.PartitionClause.HasValue && !this.PartitionClausePropMatcher.Specified) s0 = MatchResult.SingleElementSequence(bs);
					else yield break;
					foreach (var r1 in s0) {
						bs = r1;
						// Each partition result is extended by every ComputeStatistics match;
						// example: two Name results, one partition result each and three
						// statistics results each give six yields.
						foreach (var r2 in this.ComputeStatisticsPropMatcher.MultiMatchCompound(c.ComputeStatistics, bs, ctxt)) {
							bs = r2;
							yield return bs;
						}
					}
				}
			}
		}
		/// <summary>
		/// Same layout as the other patterns: Name, PartitionClause and ComputeStatistics groups
		/// joined by &amp;, inside the type and _ placeholder.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append("(");
			builder.Append("HvAnalyzeTable");
			builder.Append(" " + "_");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`" + "_.Name" + "` :");
			this.NamePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`" + "_.PartitionClause" + "` :");
			this.PartitionClausePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`" + "_.ComputeStatistics" + "` :");
			this.ComputeStatisticsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	#endregion
	#region HvComputeStatisticsMatcher
	/// <summary>
	/// The only property, ForClause, is optional, so a node without it matches only when this
	/// OptionMatcher is unspecified.
	/// </summary>
	public class HvComputeStatisticsMatcher : BaseTypeMatcher {
		private OptionMatcher ForClausePropMatcher;
		public HvComputeStatisticsMatcher(OptionMatcher ForClausePropMatcher) {
			this.ForClausePropMatcher = ForClausePropMatcher;
		}
		public override IMatchResult Match(ICompound compound) {
			if (compound is HvComputeStatistics) {
				var c = (HvComputeStatistics)compound;
				var r = new MatchResult(true);
				IMatchResult m1;
				// Present with specified delegates, both absent succeeds with no bindings, and any
				// other pairing fails.
				if (c.ForClause.HasValue && this.ForClausePropMatcher.Specified) m1 = this.ForClausePropMatcher.Matcher.MatchCompound(c.ForClause.Value);
				else if (!c.ForClause.HasValue && !this.ForClausePropMatcher.Specified) m1 = new MatchResult(true);
				else m1 = MatchResult.Fail;
				if (!m1.Success) return m1;
				r = r.Combine(m1);
				return r;
			} else return MatchResult.Fail;
		}
		/// <summary>
		/// Yields every result of the ForClause matcher, or the incoming result once when node and
		/// matcher both lack the clause.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			var bs = currBs;
			if (compound is HvComputeStatistics) {
				var c = (HvComputeStatistics)compound;
				IEnumerable<IMatchResult> s0;
				if (c.ForClause.HasValue && this.ForClausePropMatcher.Specified) s0 = this.ForClausePropMatcher.Matcher.MultiMatchCompound(c.ForClause.Value, bs, ctxt);
				else if (!c.ForClause.HasValue && !this.ForClausePropMatcher.Specified) s0 = MatchResult.SingleElementSequence(bs);
				else yield break;
				foreach (var r0 in s0) {
					bs = r0;
					yield return bs;
				}
			}
		}
		/// <summary>
		/// Writes one ForClause group, so there is no &amp; separator in the output.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append("(");
			builder.Append("HvComputeStatistics");
			builder.Append(" " + "_");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`" + "_.ForClause" + "` :");
			this.ForClausePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	#endregion
	#region HvForClauseMatcher
	/// <summary>
	/// Both properties are optional and checked independently under the presence rule; All is
	/// matched as an atom, ColumnNames as a compound.
	/// </summary>
	public class HvForClauseMatcher : BaseTypeMatcher {
		private OptionMatcher AllPropMatcher;
		private OptionMatcher ColumnNamesPropMatcher;
		public HvForClauseMatcher(OptionMatcher AllPropMatcher, OptionMatcher ColumnNamesPropMatcher) {
			this.AllPropMatcher = AllPropMatcher;
			this.ColumnNamesPropMatcher = ColumnNamesPropMatcher;
		}
		public override IMatchResult Match(ICompound compound) {
			if (compound is HvForClause) {
				var c = (HvForClause)compound;
				var r = new MatchResult(true);
				IMatchResult m1;
				// Example: a node with All present and ColumnNames absent matches only if
				// AllPropMatcher is specified and ColumnNamesPropMatcher is not.
				if (c.All.HasValue && this.AllPropMatcher.Specified) m1 = this.AllPropMatcher.Matcher.MatchAtom(c.All.Value);
				else if (!c.All.HasValue && !this.AllPropMatcher.Specified) m1 = new MatchResult(true);
				else m1 = MatchResult.Fail;
				if (!m1.Success) return m1;
				r = r.Combine(m1);
				IMatchResult m2;
				if (c.ColumnNames.HasValue && this.ColumnNamesPropMatcher.Specified) m2 = this.ColumnNamesPropMatcher.Matcher.MatchCompound(c.ColumnNames.Value);
				else if (!c.ColumnNames.HasValue && !this.ColumnNamesPropMatcher.Specified) m2 = new MatchResult(true);
				else m2 = MatchResult.Fail;
				if (!m2.Success) return m2;
				r = r.Combine(m2);
				return r;
			} else return MatchResult.Fail;
		}
		/// <summary>
		/// A presence mismatch on either property ends the enumeration; otherwise every All result
		/// is extended by every ColumnNames result.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			var bs = currBs;
			if (compound is HvForClause) {
				var c = (HvForClause)compound;
				IEnumerable<IMatchResult> s0;
				if (c.All.HasValue && this.AllPropMatcher.Specified) s0 = this.AllPropMatcher.Matcher.MultiMatchAtom(c.All.Value, bs, ctxt);
				else if (!c.All.HasValue && !this.AllPropMatcher.Specified) s0 = MatchResult.SingleElementSequence(bs);
				else yield break;
				foreach (var r0 in s0) {
					bs = r0;
					IEnumerable<IMatchResult> s1;
					if (c.ColumnNames.HasValue && this.ColumnNamesPropMatcher.Specified) s1 = this.ColumnNamesPropMatcher.Matcher.MultiMatchCompound(c.ColumnNames.Value, bs, ctxt);
					else if (!c.ColumnNames.HasValue && !this.ColumnNamesPropMatcher.Specified) s1 = MatchResult.SingleElementSequence(bs);
					else yield break;
					foreach (var r1 in s1) {
						bs = r1;
						yield return bs;
					}
				}
			}
		}
		/// <summary>
		/// Writes the All and ColumnNames groups joined by &amp;, matching the order used when
		/// matching.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append("(");
			builder.Append("HvForClause");
			builder.Append(" " + "_");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`" + "_.All" + "` :");
			this.AllPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`" + "_.ColumnNames" + "` :");
			this.ColumnNamesPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	#endregion
	#region HvAsSelectTableContentMatcher
	public partial class HvAsSelectTableContentMatcher : BaseTypeMatcher {
		/// <summary>
		/// Three of the five properties are optional; TableOptions is a sequence matcher over
		/// create-table options and TableSubquery is required.
		/// </summary>
		private OptionMatcher ColumnNameListPropMatcher;
		private ISeqMatcher<ISqlCreateTableOption> TableOptionsPropMatcher;
		private OptionMatcher AasPropMatcher;
		private IMatcher TableSubqueryPropMatcher;
		private OptionMatcher WithOrWithoutDataPropMatcher;
		public HvAsSelectTableContentMatcher(OptionMatcher ColumnNameListPropMatcher, ISeqMatcher<ISqlCreateTableOption> TableOptionsPropMatcher, OptionMatcher AasPropMatcher, IMatcher TableSubqueryPropMatcher, OptionMatcher WithOrWithoutDataPropMatcher) {
			this.ColumnNameListPropMatcher = ColumnNameListPropMatcher;
			this.TableOptionsPropMatcher = TableOptionsPropMatcher;
			this.AasPropMatcher = AasPropMatcher;
			this.TableSubqueryPropMatcher = TableSubqueryPropMatcher;
			this.WithOrWithoutDataPropMatcher = WithOrWithoutDataPropMatcher;
		}
		/// <summary>
		/// Checks the five properties in declaration order, ColumnNameList, TableOptions, Aas,
		/// TableSubquery, WithOrWithoutData, and returns the first failing sub-result, so once one
		/// fails the remaining matchers are not run.
		/// </summary>
		public override IMatchResult Match(ICompound compound) {
			if (compound is HvAsSelectTableContent) {
				var c = (HvAsSelectTableContent)compound;
				var r = new MatchResult(true);
				IMatchResult m1;
				// A present column list with a specified matcher is matched as a compound; both
				// absent succeeds; any other pairing fails.
				if (c.ColumnNameList.HasValue && this.ColumnNameListPropMatcher.Specified) m1 = this.ColumnNameListPropMatcher.Matcher.MatchCompound(c.ColumnNameList.Value);
				else if (!c.ColumnNameList.HasValue && !this.ColumnNameListPropMatcher.Specified) m1 = new MatchResult(true);
				else m1 = MatchResult.Fail;
				if (!m1.Success) return m1;
				r = r.Combine(m1);
				// The sequence matcher starts at element 0 of the table options list.
				var m2 = this.TableOptionsPropMatcher.Match(0, c.TableOptions);
				if (!m2.Success) return m2;
				r = r.Combine(m2);
				IMatchResult m3;
				// Aas is an atom, so it is matched with MatchAtom under the same presence rule.
				if (c.Aas.HasValue && this.AasPropMatcher.Specified) m3 = this.AasPropMatcher.Matcher.MatchAtom(c.Aas.Value);
				else if (!c.Aas.HasValue && !this.AasPropMatcher.Specified) m3 = new MatchResult(true);
				else m3 = MatchResult.Fail;
				if (!m3.Success) return m3;
				r = r.Combine(m3);
				// The subquery is required and matched unconditionally as a compound.
				var m4 = this.TableSubqueryPropMatcher.MatchCompound(c.TableSubquery);
				if (!m4.Success) return m4;
				r = r.Combine(m4);
				IMatchResult m5;
				// WithOrWithoutData is the last optional property; its result is combined last
				// before the merged success is returned.
				if (c.WithOrWithoutData.HasValue && this.WithOrWithoutDataPropMatcher.Specified) m5 = this.WithOrWithoutDataPropMatcher.Matcher.MatchCompound(c.WithOrWithoutData.Value);
				else if (!c.WithOrWithoutData.HasValue && !this.WithOrWithoutDataPropMatcher.Specified) m5 = new MatchResult(true);
				else m5 = MatchResult.Fail;
				if (!m5.Success) return m5;
				r = r.Combine(m5);
				return r;
			} else return MatchResult.Fail;
		}
	}
	#endregion
}
