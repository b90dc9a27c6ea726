/*
 * Matches parsed Spark SQL DDL nodes against patterns made of one sub-matcher per property:
 * dropping a constraint, foreign key, partition, primary key or row filter, and adding partitions.
 * Each matcher first checks the node's runtime type, then checks its properties in a fixed order.
 * Match returns one combined result and stops at the first property that fails. MultiMatchCompound
 * threads a binding set through nested loops, one sub-matcher per property, and yields every full
 * set of bindings. GenerateMatchinePattern writes the same properties, in the same order, as
 * pattern text. Optional properties follow one rule everywhere: value and matcher both present
 * delegates, both absent passes, and any mismatch fails.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.ComponentModel.Design;
using Miberia.AnsiSql.AST;
using Miberia.Hv.Sql.Ast;

namespace Miberia.Spark.Sql.Ast.AMG
{
    #region Mather
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

		public partial class SparkDropConstraintMatcher : BaseTypeMatcher
		{
		/// <summary>
		/// Checks IfExist, then Name, then CascadeOrRestrict, each starting from the bindings the
		/// previous step produced, so one input can yield several results. A node of any other type
		/// gives an empty sequence rather than a failure result.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			// finalB always holds the newest binding set; every loop level overwrites it before
			// handing it to the next sub-matcher.
			IMatchResult finalB = currBs;
			if (compound is SparkDropConstraint)
			{
				SparkDropConstraint c = (SparkDropConstraint)compound;
				IEnumerable<IMatchResult> multipleMatchList;
				// The optional rule: a present IfExist needs a specified matcher, and an absent
				// one needs an unspecified matcher. For example, IfExist present with the pattern
				// leaving it unspecified takes the else branch and produces no results at all.
				if (c.IfExist.HasValue && IfExistPropMatcher.Specified)
				{
					multipleMatchList = IfExistPropMatcher.Matcher.MultiMatchCompound(c.IfExist.Value, finalB, ctxt);
				}
				else if (!(c.IfExist.HasValue || IfExistPropMatcher.Specified))
				{
					// With both sides absent there is nothing to test, so the incoming bindings
					// pass through unchanged as the only candidate.
					multipleMatchList = MatchResult.SingleElementSequence(finalB);
				}
				else
				{
					// yield break ends the whole enumeration, not just this branch, so the caller
					// sees an empty sequence.
					yield break;	// fail
				}
				foreach (IMatchResult b1 in multipleMatchList)
				{
					finalB = b1;
					foreach (IMatchResult b2 in NamePropMatcher.MultiMatchCompound(c.Name, finalB, ctxt))
					{
						finalB = b2;
						// The optional rule is rechecked for each b2 because the CascadeOrRestrict
						// matcher must start from the bindings Name produced.
						// Present-versus-specified depends only on the node and the matcher, so a
						// mismatch already stops the sequence on the first b2, before anything is
						// yielded.
						if (c.CascadeOrRestrict.HasValue && CascadeOrRestrictPropMatcher.Specified)
						{
							// Reassigning multipleMatchList does not disturb the outer foreach,
							// which already holds its own enumerator over the earlier sequence.
							// CascadeOrRestrict is matched as an atom, while IfExist is matched as
							// a compound.
							multipleMatchList = CascadeOrRestrictPropMatcher.Matcher.MultiMatchAtom(c.CascadeOrRestrict.Value, finalB, ctxt);
						}
						else if (!(c.CascadeOrRestrict.HasValue || CascadeOrRestrictPropMatcher.Specified))
						{
							multipleMatchList = MatchResult.SingleElementSequence(finalB);
						}
						else
						{
							yield break;	// fail
						}
						foreach (IMatchResult b3 in multipleMatchList)
						{
							finalB = b3;
							yield return finalB;
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes "(SparkDropConstraint _: ((@`_.IfExist` :P1)&amp;(@`_.Name`
		/// :P2)&amp;(@`_.CascadeOrRestrict` :P3)))". Here P1, P2 and P3 are whatever each
		/// sub-matcher appends, and their order matches the order of the matching steps.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("SparkDropConstraint _");
			builder.Append(
				": (");
			builder.Append("(");
			builder.Append("@`_.IfExist` :");
			IfExistPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Name` :");
			NamePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.CascadeOrRestrict` :");
			CascadeOrRestrictPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			// The first closing parenthesis ends the group of properties joined by "&"; the second
			// ends the group opened at the start.
			builder.Append(")");
			builder.Append(")");
		}
		}

		/// <summary>
		/// Matches SparkDropForeignKey nodes on an optional IfExist and a required Columns
		/// property.
		/// </summary>
		public class SparkDropForeignKeyMatcher : BaseTypeMatcher
		{
		/// <summary>
		/// OptionMatcher carries both a Specified flag and the inner Matcher used when a value is
		/// present.
		/// </summary>
		private OptionMatcher IfExistPropMatcher;
		private IMatcher ColumnsPropMatcher;

		public SparkDropForeignKeyMatcher(OptionMatcher IfExistPropMatcher, IMatcher ColumnsPropMatcher)
			:base()
		{
			this.IfExistPropMatcher = IfExistPropMatcher;
			this.ColumnsPropMatcher = ColumnsPropMatcher;
		}


		/// <summary>
		/// Starts from a successful result and folds each property's result into it with Combine.
		/// On the first failing property it returns that property's result itself, not a fresh
		/// Fail.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			if (compound is SparkDropForeignKey)
			{
				SparkDropForeignKey c = (SparkDropForeignKey)compound;
				// This empty success is the starting value, so the first Combine always has a left
				// operand.
				result = new MatchResult(true);
				IMatchResult thisResult;
				if (c.IfExist.HasValue && IfExistPropMatcher.Specified)
				{
					thisResult = IfExistPropMatcher.Matcher.MatchCompound(c.IfExist.Value);
				}
				else if (!(c.IfExist.HasValue || IfExistPropMatcher.Specified))
				{
					thisResult = new MatchResult(true);
				}
				else
				{
					// Reached when exactly one of value and matcher is present.
					thisResult = MatchResult.Fail;
				}
				if (!(thisResult.Success))
				{
					return thisResult;
				}
				result = result.Combine(thisResult);
				// Columns is not optional, so it is passed straight to its matcher with no
				// presence check.
				thisResult = ColumnsPropMatcher.MatchCompound(c.Columns);
				if (!(thisResult.Success))
				{
					return thisResult;
				}
				result = result.Combine(thisResult);
			}
			else
			{
				// Any other node type fails immediately without looking at properties.
				result = MatchResult.Fail;
			}
			return result;
		}


		/// <summary>
		/// Two nested levels: each IfExist outcome feeds the Columns matcher, and every Columns
		/// outcome is yielded as a complete binding set.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult finalB = currBs;
			if (compound is SparkDropForeignKey)
			{
				SparkDropForeignKey c = (SparkDropForeignKey)compound;
				IEnumerable<IMatchResult> multipleMatchList;
				if (c.IfExist.HasValue && IfExistPropMatcher.Specified)
				{
					multipleMatchList = IfExistPropMatcher.Matcher.MultiMatchCompound(c.IfExist.Value, finalB, ctxt);
				}
				else if (!(c.IfExist.HasValue || IfExistPropMatcher.Specified))
				{
					multipleMatchList = MatchResult.SingleElementSequence(finalB);
				}
				else
				{
					yield break;	// fail
				}
				foreach (IMatchResult b1 in multipleMatchList)
				{
					finalB = b1;
					foreach (IMatchResult b2 in ColumnsPropMatcher.MultiMatchCompound(c.Columns, finalB, ctxt))
					{
						finalB = b2;
						yield return finalB;
					}
				}
			}
		}

		/// <summary>
		/// Produces "(SparkDropForeignKey _: ((@`_.IfExist` :P1)&amp;(@`_.Columns` :P2)))", with
		/// the properties in the same order the matching methods test them.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("SparkDropForeignKey _");
			builder.Append(
				": (");
			builder.Append("(");
			builder.Append("@`_.IfExist` :");
			IfExistPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Columns` :");
			ColumnsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
		}

		/// <summary>
		/// Matches SparkDropPartition nodes on an optional IfExist, a sequence of partition
		/// clauses, and an optional Purge.
		/// </summary>
		public class SparkDropPartitionMatcher : BaseTypeMatcher
		{
		private OptionMatcher IfExistPropMatcher;
		/// <summary>
		/// A sequence matcher: it matches the clause list starting at a given index and can report
		/// several ways to match.
		/// </summary>
		private ISeqMatcher<HvPartitionClause> PartitionClausesPropMatcher;
		private OptionMatcher PurgePropMatcher;

		public SparkDropPartitionMatcher(OptionMatcher IfExistPropMatcher, ISeqMatcher<HvPartitionClause> PartitionClausesPropMatcher, OptionMatcher PurgePropMatcher)
			:base()
		{
			this.IfExistPropMatcher = IfExistPropMatcher;
			this.PartitionClausesPropMatcher = PartitionClausesPropMatcher;
			this.PurgePropMatcher = PurgePropMatcher;
		}


		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			if (compound is SparkDropPartition)
			{
				SparkDropPartition c = (SparkDropPartition)compound;
				result = new MatchResult(true);
				IMatchResult thisResult;
				if (c.IfExist.HasValue && IfExistPropMatcher.Specified)
				{
					thisResult = IfExistPropMatcher.Matcher.MatchCompound(c.IfExist.Value);
				}
				else if (!(c.IfExist.HasValue || IfExistPropMatcher.Specified))
				{
					thisResult = new MatchResult(true);
				}
				else
				{
					thisResult = MatchResult.Fail;
				}
				if (!(thisResult.Success))
				{
					return thisResult;
				}
				result = result.Combine(thisResult);
				// Index 0 makes the sequence matcher start at the first partition clause.
				thisResult = PartitionClausesPropMatcher.Match(0, c.PartitionClauses);
				if (!(thisResult.Success))
				{
					return thisResult;
				}
				result = result.Combine(thisResult);
				if (c.Purge.HasValue && PurgePropMatcher.Specified)
				{
					// Purge is matched as an atom, like CascadeOrRestrict elsewhere, whereas
					// IfExist goes through MatchCompound.
					thisResult = PurgePropMatcher.Matcher.MatchAtom(c.Purge.Value);
				}
				else if (!(c.Purge.HasValue || PurgePropMatcher.Specified))
				{
					thisResult = new MatchResult(true);
				}
				else
				{
					thisResult = MatchResult.Fail;
				}
				if (!(thisResult.Success))
				{
					return thisResult;
				}
				result = result.Combine(thisResult);
			}
			else
			{
				result = MatchResult.Fail;
			}
			return result;
		}


		/// <summary>
		/// Three levels, IfExist then PartitionClauses then Purge. If the sequence matcher finds
		/// two ways to match the clauses, and Purge passes for both, two binding sets are yielded.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult finalB = currBs;
			if (compound is SparkDropPartition)
			{
				SparkDropPartition c = (SparkDropPartition)compound;
				IEnumerable<IMatchResult> multipleMatchList;
				if (c.IfExist.HasValue && IfExistPropMatcher.Specified)
				{
					multipleMatchList = IfExistPropMatcher.Matcher.MultiMatchCompound(c.IfExist.Value, finalB, ctxt);
				}
				else if (!(c.IfExist.HasValue || IfExistPropMatcher.Specified))
				{
					multipleMatchList = MatchResult.SingleElementSequence(finalB);
				}
				else
				{
					yield break;	// fail
				}
				foreach (IMatchResult b1 in multipleMatchList)
				{
					finalB = b1;
					// Each way of matching the clause list is a separate b2, and Purge is then
					// checked against that way's bindings.
					foreach (IMatchResult b2 in PartitionClausesPropMatcher.MultiMatch(0, c.PartitionClauses, finalB, ctxt))
					{
						finalB = b2;
						if (c.Purge.HasValue && PurgePropMatcher.Specified)
						{
							multipleMatchList = PurgePropMatcher.Matcher.MultiMatchAtom(c.Purge.Value, finalB, ctxt);
						}
						else if (!(c.Purge.HasValue || PurgePropMatcher.Specified))
						{
							multipleMatchList = MatchResult.SingleElementSequence(finalB);
						}
						else
						{
							// A Purge mismatch is the same for every b2, so this exit happens on
							// the first b2, before any yield.
							yield break;	// fail
						}
						foreach (IMatchResult b3 in multipleMatchList)
						{
							finalB = b3;
							yield return finalB;
						}
					}
				}
			}
		}

		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("SparkDropPartition _");
			builder.Append(
				": (");
			builder.Append("(");
			builder.Append("@`_.IfExist` :");
			IfExistPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.PartitionClauses` :");
			PartitionClausesPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Purge` :");
			PurgePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
		}

		/// <summary>
		/// Matches SparkDropPrimaryKey nodes on two optional properties, IfExist and
		/// CascadeOrRestrict, with no required property.
		/// </summary>
		public class SparkDropPrimaryKeyMatcher : BaseTypeMatcher
		{
		private OptionMatcher IfExistPropMatcher;
		private OptionMatcher CascadeOrRestrictPropMatcher;

		public SparkDropPrimaryKeyMatcher(OptionMatcher IfExistPropMatcher, OptionMatcher CascadeOrRestrictPropMatcher)
			:base()
		{
			this.IfExistPropMatcher = IfExistPropMatcher;
			this.CascadeOrRestrictPropMatcher = CascadeOrRestrictPropMatcher;
		}


		/// <summary>
		/// If both properties are absent and both matchers are unspecified, the result is just the
		/// initial success combined with two more successes.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			if (compound is SparkDropPrimaryKey)
			{
				SparkDropPrimaryKey c = (SparkDropPrimaryKey)compound;
				result = new MatchResult(true);
				IMatchResult thisResult;
				if (c.IfExist.HasValue && IfExistPropMatcher.Specified)
				{
					thisResult = IfExistPropMatcher.Matcher.MatchCompound(c.IfExist.Value);
				}
				else if (!(c.IfExist.HasValue || IfExistPropMatcher.Specified))
				{
					thisResult = new MatchResult(true);
				}
				else
				{
					thisResult = MatchResult.Fail;
				}
				if (!(thisResult.Success))
				{
					return thisResult;
				}
				result = result.Combine(thisResult);
				if (c.CascadeOrRestrict.HasValue && CascadeOrRestrictPropMatcher.Specified)
				{
					thisResult = CascadeOrRestrictPropMatcher.Matcher.MatchAtom(c.CascadeOrRestrict.Value);
				}
				else if (!(c.CascadeOrRestrict.HasValue || CascadeOrRestrictPropMatcher.Specified))
				{
					thisResult = new MatchResult(true);
				}
				else
				{
					thisResult = MatchResult.Fail;
				}
				if (!(thisResult.Success))
				{
					return thisResult;
				}
				result = result.Combine(thisResult);
			}
			else
			{
				result = MatchResult.Fail;
			}
			return result;
		}


		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult finalB = currBs;
			if (compound is SparkDropPrimaryKey)
			{
				SparkDropPrimaryKey c = (SparkDropPrimaryKey)compound;
				IEnumerable<IMatchResult> multipleMatchList;
				if (c.IfExist.HasValue && IfExistPropMatcher.Specified)
				{
					multipleMatchList = IfExistPropMatcher.Matcher.MultiMatchCompound(c.IfExist.Value, finalB, ctxt);
				}
				else if (!(c.IfExist.HasValue || IfExistPropMatcher.Specified))
				{
					multipleMatchList = MatchResult.SingleElementSequence(finalB);
				}
				else
				{
					yield break;	// fail
				}
				foreach (IMatchResult b1 in multipleMatchList)
				{
					finalB = b1;
					// Checked inside the loop so the CascadeOrRestrict matcher starts from each
					// IfExist outcome's bindings.
					if (c.CascadeOrRestrict.HasValue && CascadeOrRestrictPropMatcher.Specified)
					{
						multipleMatchList = CascadeOrRestrictPropMatcher.Matcher.MultiMatchAtom(c.CascadeOrRestrict.Value, finalB, ctxt);
					}
					else if (!(c.CascadeOrRestrict.HasValue || CascadeOrRestrictPropMatcher.Specified))
					{
						multipleMatchList = MatchResult.SingleElementSequence(finalB);
					}
					else
					{
						yield break;	// fail
					}
					foreach (IMatchResult b2 in multipleMatchList)
					{
						finalB = b2;
						yield return finalB;
					}
				}
			}
		}

		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("SparkDropPrimaryKey _");
			builder.Append(
				": (");
			builder.Append("(");
			builder.Append("@`_.IfExist` :");
			IfExistPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.CascadeOrRestrict` :");
			CascadeOrRestrictPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
		}

		/// <summary>
		/// Matches SparkDropRowFilter nodes, checking the required RowFilter before the optional
		/// IfExist; this order differs from the other matchers but agrees with the generated
		/// pattern.
		/// </summary>
		public class SparkDropRowFilterMatcher : BaseTypeMatcher
		{
		private IMatcher RowFilterPropMatcher;
		private OptionMatcher IfExistPropMatcher;

		public SparkDropRowFilterMatcher(IMatcher RowFilterPropMatcher, OptionMatcher IfExistPropMatcher)
			:base()
		{
			this.RowFilterPropMatcher = RowFilterPropMatcher;
			this.IfExistPropMatcher = IfExistPropMatcher;
		}


		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			if (compound is SparkDropRowFilter)
			{
				SparkDropRowFilter c = (SparkDropRowFilter)compound;
				result = new MatchResult(true);
				IMatchResult thisResult;
				// RowFilter is required and is delegated directly; a failure here returns before
				// IfExist is looked at.
				thisResult = RowFilterPropMatcher.MatchCompound(c.RowFilter);
				if (!(thisResult.Success))
				{
					return thisResult;
				}
				result = result.Combine(thisResult);
				if (c.IfExist.HasValue && IfExistPropMatcher.Specified)
				{
					thisResult = IfExistPropMatcher.Matcher.MatchCompound(c.IfExist.Value);
				}
				else if (!(c.IfExist.HasValue || IfExistPropMatcher.Specified))
				{
					thisResult = new MatchResult(true);
				}
				else
				{
					thisResult = MatchResult.Fail;
				}
				if (!(thisResult.Success))
				{
					return thisResult;
				}
				result = result.Combine(thisResult);
			}
			else
			{
				result = MatchResult.Fail;
			}
			return result;
		}


		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult finalB = currBs;
			if (compound is SparkDropRowFilter)
			{
				SparkDropRowFilter c = (SparkDropRowFilter)compound;
				// The IfExist check sits inside this loop, so when RowFilter yields no bindings
				// the optional rule is never evaluated and the result is empty anyway.
				foreach (IMatchResult b1 in RowFilterPropMatcher.MultiMatchCompound(c.RowFilter, finalB, ctxt))
				{
					finalB = b1;
					IEnumerable<IMatchResult> multipleMatchList;
					if (c.IfExist.HasValue && IfExistPropMatcher.Specified)
					{
						multipleMatchList = IfExistPropMatcher.Matcher.MultiMatchCompound(c.IfExist.Value, finalB, ctxt);
					}
					else if (!(c.IfExist.HasValue || IfExistPropMatcher.Specified))
					{
						multipleMatchList = MatchResult.SingleElementSequence(finalB);
					}
					else
					{
						// Stops the whole sequence on the first RowFilter outcome, since an
						// IfExist mismatch does not depend on the bindings.
						yield break;	// fail
					}
					foreach (IMatchResult b2 in multipleMatchList)
					{
						finalB = b2;
						yield return finalB;
					}
				}
			}
		}

		/// <summary>
		/// Produces "(SparkDropRowFilter _: ((@`_.RowFilter` :P1)&amp;(@`_.IfExist` :P2)))".
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("SparkDropRowFilter _");
			builder.Append(
				": (");
			builder.Append("(");
			builder.Append("@`_.RowFilter` :");
			RowFilterPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.IfExist` :");
			IfExistPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
		}

		/// <summary>
		/// Matches SparkAddPartition nodes on an optional IfExists (spelled with an s here) and a
		/// sequence of partition locations.
		/// </summary>
		public class SparkAddPartitionMatcher : BaseTypeMatcher
		{
		private OptionMatcher IfExistsPropMatcher;
		private ISeqMatcher<SparkPartitionLocation> PartitionLocationsPropMatcher;

		public SparkAddPartitionMatcher(OptionMatcher IfExistsPropMatcher, ISeqMatcher<SparkPartitionLocation> PartitionLocationsPropMatcher)
			:base()
		{
			this.IfExistsPropMatcher = IfExistsPropMatcher;
			this.PartitionLocationsPropMatcher = PartitionLocationsPropMatcher;
		}


		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			if (compound is SparkAddPartition)
			{
				SparkAddPartition c = (SparkAddPartition)compound;
				result = new MatchResult(true);
				IMatchResult thisResult;
				if (c.IfExists.HasValue && IfExistsPropMatcher.Specified)
				{
					thisResult = IfExistsPropMatcher.Matcher.MatchCompound(c.IfExists.Value);
				}
				else if (!(c.IfExists.HasValue || IfExistsPropMatcher.Specified))
				{
					thisResult = new MatchResult(true);
				}
				else
				{
					thisResult = MatchResult.Fail;
				}
				if (!(thisResult.Success))
				{
					return thisResult;
				}
				result = result.Combine(thisResult);
				// The sequence matcher receives the whole list, starting at index 0; how it treats
				// an empty list is up to that matcher.
				thisResult = PartitionLocationsPropMatcher.Match(0, c.PartitionLocations);
				if (!(thisResult.Success))
				{
					return thisResult;
				}
				result = result.Combine(thisResult);
			}
			else
			{
				result = MatchResult.Fail;
			}
			return result;
		}


		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult finalB = currBs;
			if (compound is SparkAddPartition)
			{
				SparkAddPartition c = (SparkAddPartition)compound;
				IEnumerable<IMatchResult> multipleMatchList;
				if (c.IfExists.HasValue && IfExistsPropMatcher.Specified)
				{
					multipleMatchList = IfExistsPropMatcher.Matcher.MultiMatchCompound(c.IfExists.Value, finalB, ctxt);
				}
				else if (!(c.IfExists.HasValue || IfExistsPropMatcher.Specified))
				{
					multipleMatchList = MatchResult.SingleElementSequence(finalB);
				}
				else
				{
					yield break;	// fail
				}
				foreach (IMatchResult b1 in multipleMatchList)
				{
					finalB = b1;
					// Each way the location sequence can match from the IfExists bindings is
					// yielded on its own.
					foreach (IMatchResult b2 in PartitionLocationsPropMatcher.MultiMatch(0, c.PartitionLocations, finalB, ctxt))
					{
						finalB = b2;
						yield return finalB;
					}
				}
			}
		}

		/// <summary>
		/// Produces "(SparkAddPartition _: ((@`_.IfExists` :P1)&amp;(@`_.PartitionLocations`
		/// :P2)))".
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("SparkAddPartition _");
			builder.Append(
				": (");
			builder.Append("(");
			builder.Append("@`_.IfExists` :");
			IfExistsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.PartitionLocations` :");
			PartitionLocationsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
		}

		public partial class SparkDropColumnDefinitionMatcher : BaseTypeMatcher
		{
		/// <summary>
		/// Three optional properties, Column, IfExists and DropBehavior, each with its own
		/// OptionMatcher, plus a sequence matcher over SqlName for ColumnName.
		/// </summary>
		private OptionMatcher ColumnPropMatcher;
		private OptionMatcher IfExistsPropMatcher;
		private ISeqMatcher<SqlName> ColumnNamePropMatcher;
		private OptionMatcher DropBehaviorPropMatcher;

		/// <summary>
		/// Stores the four sub-matchers as given; the constructor does no checks of its own.
		/// </summary>
		public SparkDropColumnDefinitionMatcher(OptionMatcher ColumnPropMatcher, OptionMatcher IfExistsPropMatcher, ISeqMatcher<SqlName> ColumnNamePropMatcher, OptionMatcher DropBehaviorPropMatcher)
			:base()
		{
			this.ColumnPropMatcher = ColumnPropMatcher;
			this.IfExistsPropMatcher = IfExistsPropMatcher;
			this.ColumnNamePropMatcher = ColumnNamePropMatcher;
			this.DropBehaviorPropMatcher = DropBehaviorPropMatcher;
		}

		}
    }
    #endregion
}
