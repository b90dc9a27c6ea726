/*
 * Matchers test PgTableOrQueryFactor, PgInsertValuesDefaultValues, PgLockMode, PgLockTable and
 * several property-less node types against a pattern built from per-property sub-matchers. Each
 * matcher first checks the node's runtime type and then visits its properties in a fixed order.
 * Match stops at the first failing property and otherwise folds the successes together with
 * Combine. MultiMatchCompound lazily enumerates every way the properties can match, passing the
 * running result from one property into the next. An optional property matches only when the
 * node's value presence agrees with whether the pattern specified that property, and
 * GenerateMatchinePattern writes a textual form of the same pattern with each property's
 * sub-pattern nested inside.
 */
#define SPECIFIC_PROP_MATCHING
#define COMPOUND_MATCHING

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

namespace Miberia.Pg.Sql.Ast.AMG
{ 
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{ 
		public partial class PgTableOrQueryFactorMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Checks Only, TableOrQuery, Multiply and Options in that order; a node of any other
			/// type gets MatchResult.Fail before any property is looked at. On a failure the
			/// failing property's own result is returned, so later properties are never examined.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PgTableOrQueryFactor)
				{
					PgTableOrQueryFactor casted = (PgTableOrQueryFactor)compound;

					// Starts from a plain success so that each Combine below only adds what a
					// passing property contributes; if every property passes, this accumulated
					// value is the answer.
					IMatchResult res = new MatchResult(true); 
					{
						IMatchResult res_OnlyPropMatcher;
						// Only is optional, so there are three cases: both node value and pattern
						// present hands the value to the atom matcher, both absent counts as
						// success, and anything else fails. For example, Only set on the node
						// while the pattern leaves it unspecified gives MatchResult.Fail.
						if (casted.Only.HasValue && OnlyPropMatcher.Specified)
						{
							res_OnlyPropMatcher = OnlyPropMatcher.
							Matcher.MatchAtom(casted.Only.Value);

						}
						else if(!casted.Only.HasValue && !OnlyPropMatcher.Specified)
						{
							res_OnlyPropMatcher = new MatchResult(true);
						}
						else
						{
							res_OnlyPropMatcher = MatchResult.Fail;
						}
						
						// Returns the failing result itself rather than a fresh Fail, so the
						// caller sees exactly what the sub-matcher produced.
						if (!res_OnlyPropMatcher.Success) {
							return res_OnlyPropMatcher;
						}
						res = res.Combine(res_OnlyPropMatcher);
					}
					{
						// TableOrQuery has no HasValue test here and goes straight to its compound
						// matcher, unlike the optional Only and Multiply.
						IMatchResult res_TableOrQueryPropMatcher = TableOrQueryPropMatcher
						.MatchCompound(casted.TableOrQuery);
						
						if (!res_TableOrQueryPropMatcher.Success) {
							return res_TableOrQueryPropMatcher;
						}
						res = res.Combine(res_TableOrQueryPropMatcher);
					}
					{
						IMatchResult res_MultiplyPropMatcher;
						// Multiply follows the same presence rule as Only: both present delegates,
						// both absent succeeds, a mismatch fails.
						if (casted.Multiply.HasValue && MultiplyPropMatcher.Specified)
						{
							res_MultiplyPropMatcher = MultiplyPropMatcher.
							Matcher.MatchAtom(casted.Multiply.Value);

						}
						else if(!casted.Multiply.HasValue && !MultiplyPropMatcher.Specified)
						{
							res_MultiplyPropMatcher = new MatchResult(true);
						}
						else
						{
							res_MultiplyPropMatcher = MatchResult.Fail;
						}
						
						if (!res_MultiplyPropMatcher.Success) {
							return res_MultiplyPropMatcher;
						}
						res = res.Combine(res_MultiplyPropMatcher);
					}
					{
						// Options is matched as a sequence: the sequence matcher receives 0 and
						// the whole Options collection.
						IMatchResult res_OptionsPropMatcher = OptionsPropMatcher .Match(0, casted.Options);
						
						if (!res_OptionsPropMatcher.Success) {
							return res_OptionsPropMatcher;
						}
						res = res.Combine(res_OptionsPropMatcher);
					}
					return res;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Lazy backtracking form. Each yielded result is currBs extended by one consistent
			/// combination of property matches, produced by nested loops in the order Only,
			/// TableOrQuery, Multiply, Options. A node of another type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// current carries the state from one property to the next; each loop reassigns it
				// before going deeper, so the inner matcher continues from the choice made by the
				// outer loop.
				IMatchResult current=currBs;
				if (compound is PgTableOrQueryFactor)
				{
					PgTableOrQueryFactor casted = (PgTableOrQueryFactor)compound;
					
					IEnumerable<IMatchResult> onlyResults;
					if (casted.Only.HasValue && OnlyPropMatcher.Specified)
					{
						onlyResults = 
						OnlyPropMatcher.Matcher.MultiMatchAtom(casted.Only.Value, current, ctxt);

					}
					else if(!casted.Only.HasValue && !OnlyPropMatcher.Specified)
					{
						// When neither node nor pattern has Only, the incoming result passes
						// through unchanged as the single alternative.
						onlyResults = MatchResult.SingleElementSequence (current);
					}
					else
					{
						// A presence mismatch ends the whole enumeration with no results, which is
						// the multi-match counterpart of MatchResult.Fail.
						yield break;//fail
					}
					
					foreach (IMatchResult onlyResult in onlyResults)
					{
						current = onlyResult;
						// Each TableOrQuery alternative is searched for starting from the Only
						// result picked by the enclosing loop.
						foreach (IMatchResult tableOrQueryResult in
							TableOrQueryPropMatcher.MultiMatchCompound(casted.TableOrQuery, current, ctxt))
						{
							current = tableOrQueryResult;
							IEnumerable<IMatchResult> multiplyResults;
							if (casted.Multiply.HasValue && MultiplyPropMatcher.Specified)
							{
								multiplyResults = 
								MultiplyPropMatcher.Matcher.MultiMatchAtom(casted.Multiply.Value, current, ctxt);

							}
							else if(!casted.Multiply.HasValue && !MultiplyPropMatcher.Specified)
							{
								multiplyResults = MatchResult.SingleElementSequence (current);
							}
							else
							{
								// This check depends only on the node and the pattern, so a
								// mismatch is hit on the first pass through this loop, before
								// anything has been yielded, and the enumeration ends empty.
								yield break;//fail
							}
							
							foreach (IMatchResult multiplyResult in multiplyResults)
							{
								current = multiplyResult;
								// Innermost level: each Options alternative completes one full
								// combination. For example, with one result each for Only and
								// Multiply, 2 TableOrQuery alternatives times 3 Options
								// alternatives yield 6 results.
								foreach (IMatchResult optionsResult in OptionsPropMatcher.MultiMatch(0, casted.Options, current, ctxt))
								{
									current = optionsResult;
									yield return current;

								}
							}
						}
					}
				}
			}
			
			/// <summary>
			/// Writes a parenthesised type test that binds _, followed by the four property clauses
			/// joined with &amp;, in the same order Match checks them; each property matcher
			/// appends its own text in place.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PgTableOrQueryFactor _");
				builder.Append(": (");
				builder.Append( "("); 
				// Each property clause is the label text, a colon and then the sub-matcher's own
				// pattern, all wrapped in parentheses.
				builder.Append("@`_.Only` :");
				OnlyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append( ")" );
				builder.Append("&"); 
				builder.Append( "("); 
				builder.Append("@`_.TableOrQuery` :");
				TableOrQueryPropMatcher.GenerateMatchinePattern(builder);
				builder.Append( ")" );
				builder.Append("&"); 
				builder.Append( "("); 
				builder.Append("@`_.Multiply` :");
				MultiplyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append( ")" );
				builder.Append("&"); 
				builder.Append( "("); 
				builder.Append("@`_.Options` :");
				OptionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append( ")" );
				// Closes the property group opened by ": (" and then the outer type-test
				// parenthesis.
				builder.Append( ")");
				builder.Append( ")");
				
			}
		}
		/// <summary>
		/// Matches a PgInsertValuesDefaultValues node whose only checked property is the optional
		/// ColumnList.
		/// </summary>
		public class PgInsertValuesDefaultValuesMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Pairs the ColumnList sub-matcher with a Specified flag that tells whether the
			/// pattern expects a column list at all.
			/// </summary>
			private OptionMatcher ColumnListPropMatcher;
			public PgInsertValuesDefaultValuesMatcher
				(
				OptionMatcher ColumnListPropMatcher
				)
			{
				this.ColumnListPropMatcher=ColumnListPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PgInsertValuesDefaultValues)
				{
					PgInsertValuesDefaultValues casted = (PgInsertValuesDefaultValues)compound;

					IMatchResult res = new MatchResult(true); 
					{
						IMatchResult res_ColumnListPropMatcher;
						// ColumnList is matched as a compound, not an atom. A node without a
						// column list matches only a pattern that also leaves it unspecified.
						if (casted.ColumnList.HasValue && ColumnListPropMatcher.Specified)
						{
							res_ColumnListPropMatcher = ColumnListPropMatcher.
							Matcher.MatchCompound(casted.ColumnList.Value);

						}
						else if(!casted.ColumnList.HasValue && !ColumnListPropMatcher.Specified)
						{
							res_ColumnListPropMatcher = new MatchResult(true);
						}
						else
						{
							res_ColumnListPropMatcher = MatchResult.Fail;
						}
						
						if (!res_ColumnListPropMatcher.Success) {
							return res_ColumnListPropMatcher;
						}
						res = res.Combine(res_ColumnListPropMatcher);
					}
					return res;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Yields one result for each way the column list matches from currBs, or currBs itself
			/// when both node and pattern lack a column list; a presence mismatch or another node
			/// type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult current=currBs;
				if (compound is PgInsertValuesDefaultValues)
				{
					PgInsertValuesDefaultValues casted = (PgInsertValuesDefaultValues)compound;
					
					IEnumerable<IMatchResult> columnListResults;
					if (casted.ColumnList.HasValue && ColumnListPropMatcher.Specified)
					{
						columnListResults = 
						ColumnListPropMatcher.Matcher.MultiMatchCompound(casted.ColumnList.Value, current, ctxt);

					}
					else if(!casted.ColumnList.HasValue && !ColumnListPropMatcher.Specified)
					{
						columnListResults = MatchResult.SingleElementSequence (current);
					}
					else
					{
						yield break;//fail
					}
					
					foreach (IMatchResult columnListResult in columnListResults)
					{
						current = columnListResult;
						yield return current;
					}
				}
			}
			
			/// <summary>
			/// Produces, for example, (PgInsertValuesDefaultValues _: ((@`_.ColumnList` :X))),
			/// where X is whatever ColumnListPropMatcher appends.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PgInsertValuesDefaultValues _");
				builder.Append(": (");
				builder.Append( "("); 
				builder.Append("@`_.ColumnList` :");
				ColumnListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append( ")" );
				builder.Append( ")");
				builder.Append( ")");
				
			}
		}
		/// <summary>
		/// Matches any PgAccessExclusive node: the matcher checks no properties, so the type test
		/// alone decides.
		/// </summary>
		public class PgAccessExclusiveMatcher : BaseTypeMatcher
		{
			public PgAccessExclusiveMatcher()
			{
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PgAccessExclusive)
				{
					PgAccessExclusive casted = (PgAccessExclusive)compound;

					// The success adds nothing, so combining it in an enclosing matcher leaves
					// that matcher's result as it was.
					IMatchResult res = new MatchResult(true); 
					return res;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Yields currBs once and unchanged for a PgAccessExclusive, and nothing for any other
			/// type.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult current=currBs;
				if (compound is PgAccessExclusive)
				{
					PgAccessExclusive casted = (PgAccessExclusive)compound;
					
					yield return current;
				}
			}
			
			/// <summary>
			/// The pattern is only the type test, written as (PgAccessExclusive _).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PgAccessExclusive _");
				builder.Append( ")");
				
			}
		}
		/// <summary>
		/// Type-only matcher for PgAccessShare, with the same shape as the other property-less
		/// matchers here.
		/// </summary>
		public class PgAccessShareMatcher : BaseTypeMatcher
		{
			public PgAccessShareMatcher()
			{
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PgAccessShare)
				{
					PgAccessShare casted = (PgAccessShare)compound;

					IMatchResult res = new MatchResult(true); 
					return res;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// A matching type gives exactly one alternative, so this matcher never multiplies the
			/// combinations of an enclosing matcher.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult current=currBs;
				if (compound is PgAccessShare)
				{
					PgAccessShare casted = (PgAccessShare)compound;
					
					yield return current;
				}
			}
			
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PgAccessShare _");
				builder.Append( ")");
				
			}
		}
		/// <summary>
		/// Type-only matcher for PgExclusive; success or failure depends purely on the node's type.
		/// </summary>
		public class PgExclusiveMatcher : BaseTypeMatcher
		{
			public PgExclusiveMatcher()
			{
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PgExclusive)
				{
					PgExclusive casted = (PgExclusive)compound;

					IMatchResult res = new MatchResult(true); 
					return res;
				}
				return MatchResult.Fail;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult current=currBs;
				if (compound is PgExclusive)
				{
					PgExclusive casted = (PgExclusive)compound;
					
					yield return current;
				}
			}
			
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PgExclusive _");
				builder.Append( ")");
				
			}
		}
		/// <summary>
		/// Type-only matcher for PgRowExclusive; MultiMatchCompound passes currBs through once when
		/// the type fits.
		/// </summary>
		public class PgRowExclusiveMatcher : BaseTypeMatcher
		{
			public PgRowExclusiveMatcher()
			{
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PgRowExclusive)
				{
					PgRowExclusive casted = (PgRowExclusive)compound;

					IMatchResult res = new MatchResult(true); 
					return res;
				}
				return MatchResult.Fail;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult current=currBs;
				if (compound is PgRowExclusive)
				{
					PgRowExclusive casted = (PgRowExclusive)compound;
					
					yield return current;
				}
			}
			
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PgRowExclusive _");
				builder.Append( ")");
				
			}
		}
		/// <summary>
		/// Type-only matcher for PgRowShare; its pattern text is (PgRowShare _).
		/// </summary>
		public class PgRowShareMatcher : BaseTypeMatcher
		{
			public PgRowShareMatcher()
			{
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PgRowShare)
				{
					PgRowShare casted = (PgRowShare)compound;

					IMatchResult res = new MatchResult(true); 
					return res;
				}
				return MatchResult.Fail;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult current=currBs;
				if (compound is PgRowShare)
				{
					PgRowShare casted = (PgRowShare)compound;
					
					yield return current;
				}
			}
			
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PgRowShare _");
				builder.Append( ")");
				
			}
		}
		/// <summary>
		/// Type-only matcher for PgShare; a node of a different type fails or yields nothing.
		/// </summary>
		public class PgShareMatcher : BaseTypeMatcher
		{
			public PgShareMatcher()
			{
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PgShare)
				{
					PgShare casted = (PgShare)compound;

					IMatchResult res = new MatchResult(true); 
					return res;
				}
				return MatchResult.Fail;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult current=currBs;
				if (compound is PgShare)
				{
					PgShare casted = (PgShare)compound;
					
					yield return current;
				}
			}
			
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PgShare _");
				builder.Append( ")");
				
			}
		}
		/// <summary>
		/// Type-only matcher for PgShareRowExclusive, with no sub-matchers and no constructor
		/// arguments.
		/// </summary>
		public class PgShareRowExclusiveMatcher : BaseTypeMatcher
		{
			public PgShareRowExclusiveMatcher()
			{
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PgShareRowExclusive)
				{
					PgShareRowExclusive casted = (PgShareRowExclusive)compound;

					IMatchResult res = new MatchResult(true); 
					return res;
				}
				return MatchResult.Fail;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult current=currBs;
				if (compound is PgShareRowExclusive)
				{
					PgShareRowExclusive casted = (PgShareRowExclusive)compound;
					
					yield return current;
				}
			}
			
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PgShareRowExclusive _");
				builder.Append( ")");
				
			}
		}
		/// <summary>
		/// Type-only matcher for PgShareUpdateExclusive, matched solely on the node's type.
		/// </summary>
		public class PgShareUpdateExclusiveMatcher : BaseTypeMatcher
		{
			public PgShareUpdateExclusiveMatcher()
			{
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PgShareUpdateExclusive)
				{
					PgShareUpdateExclusive casted = (PgShareUpdateExclusive)compound;

					IMatchResult res = new MatchResult(true); 
					return res;
				}
				return MatchResult.Fail;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult current=currBs;
				if (compound is PgShareUpdateExclusive)
				{
					PgShareUpdateExclusive casted = (PgShareUpdateExclusive)compound;
					
					yield return current;
				}
			}
			
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PgShareUpdateExclusive _");
				builder.Append( ")");
				
			}
		}
		/// <summary>
		/// Matches a PgLockMode by handing its OptsMode compound to a single sub-matcher.
		/// </summary>
		public class PgLockModeMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// A plain IMatcher rather than an OptionMatcher, so OptsMode is always matched with no
			/// presence check.
			/// </summary>
			private IMatcher OptsModePropMatcher;
			public PgLockModeMatcher
				(
				IMatcher OptsModePropMatcher
				)
			{
				this.OptsModePropMatcher=OptsModePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PgLockMode)
				{
					PgLockMode casted = (PgLockMode)compound;

					IMatchResult res = new MatchResult(true); 
					{
						// The sub-matcher's result decides the outcome: a failure is returned as
						// is, a success is combined into the initial success.
						IMatchResult res_OptsModePropMatcher = OptsModePropMatcher
						.MatchCompound(casted.OptsMode);
						
						if (!res_OptsModePropMatcher.Success) {
							return res_OptsModePropMatcher;
						}
						res = res.Combine(res_OptsModePropMatcher);
					}
					return res;
				}
				return MatchResult.Fail;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult current=currBs;
				if (compound is PgLockMode)
				{
					PgLockMode casted = (PgLockMode)compound;
					
					// Yields one result per OptsMode alternative found from currBs; if the
					// sub-matcher yields none, this yields none.
					foreach (IMatchResult optsModeResult in
						OptsModePropMatcher.MultiMatchCompound(casted.OptsMode, current, ctxt))
					{
						current = optsModeResult;
						yield return current;
					}
				}
			}
			
			/// <summary>
			/// Emits (PgLockMode _: ((@`_.OptsMode` :X))) with X supplied by the sub-matcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PgLockMode _");
				builder.Append(": (");
				builder.Append( "("); 
				builder.Append("@`_.OptsMode` :");
				OptsModePropMatcher.GenerateMatchinePattern(builder);
				builder.Append( ")" );
				builder.Append( ")");
				builder.Append( ")");
				
			}
		}
		public partial class PgLockTableMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Table, Only, LockMode and Nowait each pair a matcher with a Specified flag, while
			/// TableName uses a sequence matcher over SqlName items.
			/// </summary>
			private OptionMatcher TablePropMatcher;
			private OptionMatcher OnlyPropMatcher;
			private ISeqMatcher<SqlName> TableNamePropMatcher;
			private OptionMatcher LockModePropMatcher;
			private OptionMatcher NowaitPropMatcher;
			public PgLockTableMatcher
				(
				OptionMatcher TablePropMatcher,
				OptionMatcher OnlyPropMatcher,
				ISeqMatcher<SqlName> TableNamePropMatcher,
				OptionMatcher LockModePropMatcher,
				OptionMatcher NowaitPropMatcher
				)
			{
				this.TablePropMatcher=TablePropMatcher;
				this.OnlyPropMatcher=OnlyPropMatcher;
				this.TableNamePropMatcher=TableNamePropMatcher;
				this.LockModePropMatcher=LockModePropMatcher;
				this.NowaitPropMatcher=NowaitPropMatcher;
			}
			/// <summary>
			/// Checks Table, Only, TableName, LockMode and Nowait in this order and returns the
			/// first failing property's result. LockMode goes through MatchCompound, while Table,
			/// Only and Nowait are matched as atoms.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PgLockTable)
				{
					PgLockTable casted = (PgLockTable)compound;

					IMatchResult res = new MatchResult(true); 
					{
						IMatchResult res_TablePropMatcher;
						// Table is optional: it is delegated only when both node and pattern have
						// it, succeeds when both lack it, and fails otherwise.
						if (casted.Table.HasValue && TablePropMatcher.Specified)
						{
							res_TablePropMatcher = TablePropMatcher.
							Matcher.MatchAtom(casted.Table.Value);

						}
						else if(!casted.Table.HasValue && !TablePropMatcher.Specified)
						{
							res_TablePropMatcher = new MatchResult(true);
						}
						else
						{
							res_TablePropMatcher = MatchResult.Fail;
						}
						
						if (!res_TablePropMatcher.Success) {
							return res_TablePropMatcher;
						}
						res = res.Combine(res_TablePropMatcher);
					}
					{
						IMatchResult res_OnlyPropMatcher;
						if (casted.Only.HasValue && OnlyPropMatcher.Specified)
						{
							res_OnlyPropMatcher = OnlyPropMatcher.
							Matcher.MatchAtom(casted.Only.Value);

						}
						else if(!casted.Only.HasValue && !OnlyPropMatcher.Specified)
						{
							res_OnlyPropMatcher = new MatchResult(true);
						}
						else
						{
							res_OnlyPropMatcher = MatchResult.Fail;
						}
						
						if (!res_OnlyPropMatcher.Success) {
							return res_OnlyPropMatcher;
						}
						res = res.Combine(res_OnlyPropMatcher);
					}
					{
						// TableName has no presence rule; its sequence matcher receives 0 and the
						// full name list.
						IMatchResult res_TableNamePropMatcher = TableNamePropMatcher
						.Match(0, casted.TableName);
						
						if (!res_TableNamePropMatcher.Success) {
							return res_TableNamePropMatcher;
						}
						res = res.Combine(res_TableNamePropMatcher);
					}
					{
						IMatchResult res_LockModePropMatcher;
						// LockMode is optional and matched as a compound, so a node with a lock
						// mode needs a pattern that specifies one.
						if (casted.LockMode.HasValue && LockModePropMatcher.Specified)
						{
							res_LockModePropMatcher = LockModePropMatcher.
							Matcher.MatchCompound(casted.LockMode.Value);

						}
						else if(!casted.LockMode.HasValue && !LockModePropMatcher.Specified)
						{
							res_LockModePropMatcher = new MatchResult(true);
						}
						else
						{
							res_LockModePropMatcher = MatchResult.Fail;
						}
						
						if (!res_LockModePropMatcher.Success) {
							return res_LockModePropMatcher;
						}
						res = res.Combine(res_LockModePropMatcher);
					}
					{
						IMatchResult res_NowaitPropMatcher;
						// Nowait is the last check; passing it returns the result accumulated over
						// all five properties.
						if (casted.Nowait.HasValue && NowaitPropMatcher.Specified)
						{
							res_NowaitPropMatcher = NowaitPropMatcher.
							Matcher.MatchAtom(casted.Nowait.Value);

						}
						else if(!casted.Nowait.HasValue && !NowaitPropMatcher.Specified)
						{
							res_NowaitPropMatcher = new MatchResult(true);
						}
						else
						{
							res_NowaitPropMatcher = MatchResult.Fail;
						}
						
						if (!res_NowaitPropMatcher.Success) {
							return res_NowaitPropMatcher;
						}
						res = res.Combine(res_NowaitPropMatcher);
					}
					return res;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Nests five enumerations in property order and yields one result per full
			/// combination. An optional property absent on both sides contributes a single
			/// pass-through alternative.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult current=currBs;
				if (compound is PgLockTable)
				{
					PgLockTable casted = (PgLockTable)compound;
					
					IEnumerable<IMatchResult> tableResults;
					if (casted.Table.HasValue && TablePropMatcher.Specified)
					{
						tableResults = 
						TablePropMatcher.Matcher.MultiMatchAtom(casted.Table.Value, current, ctxt);

					}
					else if(!casted.Table.HasValue && !TablePropMatcher.Specified)
					{
						tableResults = MatchResult.SingleElementSequence (current);
					}
					else
					{
						// A Table presence mismatch ends the enumeration before any result is
						// produced.
						yield break;//fail
					}
					
					foreach (IMatchResult tableResult in tableResults)
					{
						IEnumerable<IMatchResult> onlyResults;
						current = tableResult;
						if (casted.Only.HasValue && OnlyPropMatcher.Specified)
						{
							onlyResults = 
							OnlyPropMatcher.Matcher.MultiMatchAtom(casted.Only.Value, current, ctxt);

						}
						else if(!casted.Only.HasValue && !OnlyPropMatcher.Specified)
						{
							onlyResults = MatchResult.SingleElementSequence (current);
						}
						else
						{
							yield break;//fail
						}
						
						foreach (IMatchResult onlyResult in onlyResults)
						{
							// nowaitResults is declared here but assigned again for every LockMode
							// alternative before it is read.
							IEnumerable<IMatchResult> nowaitResults;
							current = onlyResult;
							foreach (IMatchResult tableNameResult in
								TableNamePropMatcher.MultiMatch(0, casted.TableName, current, ctxt))
							{
								current = tableNameResult;
								IEnumerable<IMatchResult> lockModeResults;
								if (casted.LockMode.HasValue && LockModePropMatcher.Specified)
								{
									lockModeResults = 
									LockModePropMatcher.Matcher.MultiMatchCompound(casted.LockMode.Value, current, ctxt);

								}
								else if(!casted.LockMode.HasValue && !LockModePropMatcher.Specified)
								{
									lockModeResults = MatchResult.SingleElementSequence (current);
								}
								else
								{
									// This depends only on the node and the pattern, so a LockMode
									// mismatch ends the enumeration on its first pass, before
									// anything is yielded.
									yield break;//fail
								}
								
								foreach (IMatchResult lockModeResult in lockModeResults)
								{
									current = lockModeResult;
									if (casted.Nowait.HasValue && NowaitPropMatcher.Specified)
									{
										nowaitResults = 
										NowaitPropMatcher.Matcher.MultiMatchAtom(casted.Nowait.Value, current, ctxt);

									}
									else if(!casted.Nowait.HasValue && !NowaitPropMatcher.Specified)
									{
										nowaitResults = MatchResult.SingleElementSequence (current);
									}
									else
									{
										yield break;//fail
									}
									
									foreach (IMatchResult nowaitResult in nowaitResults)
									{
										current = nowaitResult;
										// Each yield hands out the result after all five
										// properties have matched; when the caller resumes,
										// enumeration continues in the innermost loop that still
										// has alternatives.
										yield return current;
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
