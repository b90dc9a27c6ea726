/*
 * Matchers here each test whether an AST node has one SQL node type and whether its properties
 * satisfy the child matchers given at construction. Match checks the properties in a fixed order,
 * returns the first failing result unchanged, and otherwise folds each success into a running
 * result with Combine. MultiMatchCompound does the same lazily: it threads the incoming result
 * (currB) through one nested loop per property, so every combination of child results becomes one
 * yielded result. GenerateMatchinePattern writes a textual pattern of the node type and its
 * property patterns, using the same property order as matching.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.AST.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor {
		public partial class SqlPivotSingleColumnMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Writes "(SqlPivotSingleColumn _: ((@`_.Column` :", then the column matcher's own
			/// pattern, then three closing parens; if that matcher writes X, the builder receives
			/// "(SqlPivotSingleColumn _: ((@`_.Column` :X)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlPivotSingleColumn _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Column` :");
				ColumnPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches SqlPivotUnpivotTableReference nodes by applying one compound matcher to
		/// TableReference and another to PivotUnpivot; both must succeed.
		/// </summary>
		public class SqlPivotUnpivotTableReferenceMatcher : BaseTypeMatcher
		{
			private IMatcher TableReferencePropMatcher;
			private IMatcher PivotUnpivotPropMatcher;
			public SqlPivotUnpivotTableReferenceMatcher(IMatcher TableReferencePropMatcher,
			                                                IMatcher PivotUnpivotPropMatcher) :
				base()
			{
				this.TableReferencePropMatcher = TableReferencePropMatcher;
				this.PivotUnpivotPropMatcher = PivotUnpivotPropMatcher;
			}

			/// <summary>
			/// Any compound that is not a SqlPivotUnpivotTableReference gives MatchResult.Fail;
			/// otherwise the result starts as MatchResult(true) and each property's success is
			/// combined into it.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SqlPivotUnpivotTableReference)
				{
					SqlPivotUnpivotTableReference o = (SqlPivotUnpivotTableReference)compound;
					IMatchResult result = new MatchResult(true), aux;
					// TableReference is checked first; a failure here is returned as-is and
					// PivotUnpivot is never examined.
					aux =  TableReferencePropMatcher.MatchCompound(o.TableReference);
					if (!aux.Success){ return aux; }
					result = result.Combine(aux);
					aux =  PivotUnpivotPropMatcher.MatchCompound(o.PivotUnpivot);
					if (!aux.Success){ return aux; }
					result = result.Combine(aux);
					return result;
				}				
				return MatchResult.Fail; 
			}
			
			/// <summary>
			/// Yields one result per pair of child results: if the TableReference matcher yields 2
			/// results and the PivotUnpivot matcher yields 3 for each, 6 results come out. A node
			/// of another type yields an empty sequence.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currB = currBs;
				if (compound is SqlPivotUnpivotTableReference)
				{
					SqlPivotUnpivotTableReference o = (SqlPivotUnpivotTableReference)compound;
					// Each outer result becomes the starting result for the PivotUnpivot matcher,
					// so inner results extend the outer one rather than the original currBs.
					foreach (var aux in TableReferencePropMatcher.MultiMatchCompound(o.TableReference, currB, ctxt))
					{
						currB = aux;
						// The argument currB is read when the inner call is made, so reassigning
						// currB inside this loop does not change what the inner matcher is
						// extending; the next outer pass resets it to that pass's outer result.
						foreach (var aux1 in PivotUnpivotPropMatcher.MultiMatchCompound(o.PivotUnpivot, currB, ctxt))
						{
							currB = aux1;
							yield return currB;
						}
					}
				}
			}
			/// <summary>
			/// Joins the two property patterns with "&amp;" inside the outer parens, in the same
			/// order Match checks them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlPivotUnpivotTableReference _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.TableReference` :");
				TableReferencePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.PivotUnpivot` :");
				PivotUnpivotPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches SqlUnpivotOperation nodes through six property matchers: PivotUnpivot and For
		/// are required, IncludeExclude, AsDerivedTableName and DerivedColumnList are optional, and
		/// UnpivotedColumns is a two-way choice.
		/// </summary>
		public class SqlUnpivotOperationMatcher : BaseTypeMatcher
		{
			private IMatcher PivotUnpivotPropMatcher;
			private OptionMatcher IncludeExcludePropMatcher;
			private ChoiceMatcher UnpivotedColumnsPropMatcher;
			private IMatcher ForPropMatcher;
			private OptionMatcher AsDerivedTableNamePropMatcher;
			private OptionMatcher DerivedColumnListPropMatcher;
			public SqlUnpivotOperationMatcher(IMatcher PivotUnpivotPropMatcher,
			                                      OptionMatcher IncludeExcludePropMatcher,
			                                      ChoiceMatcher UnpivotedColumnsPropMatcher,
			                                      IMatcher ForPropMatcher,
			                                      OptionMatcher AsDerivedTableNamePropMatcher,
			                                      OptionMatcher DerivedColumnListPropMatcher) :
				base()
			{
				this.PivotUnpivotPropMatcher = PivotUnpivotPropMatcher;
				this.IncludeExcludePropMatcher = IncludeExcludePropMatcher;
				this.UnpivotedColumnsPropMatcher = UnpivotedColumnsPropMatcher;
				this.ForPropMatcher = ForPropMatcher;
				this.AsDerivedTableNamePropMatcher = AsDerivedTableNamePropMatcher;
				this.DerivedColumnListPropMatcher = DerivedColumnListPropMatcher;
			}

			/// <summary>
			/// Properties are checked in declaration order and the first failure stops the match,
			/// so later properties are not examined after an earlier one fails.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SqlUnpivotOperation)
				{
					SqlUnpivotOperation o = (SqlUnpivotOperation)compound;
					IMatchResult result = new MatchResult(true), aux;
					// PivotUnpivot is matched with MatchAtom, not MatchCompound, unlike every
					// other property here.
					aux =  PivotUnpivotPropMatcher.MatchAtom(o.PivotUnpivot);
					if (!aux.Success){ return aux; }
					result = result.Combine(aux);
					// Optional-property rule: if the node has a value and the matcher is
					// Specified, the inner matcher decides; if neither has one, the property
					// counts as a success; a mismatch (for example, a node with no IncludeExclude
					// against a Specified matcher) fails at once.
					if (o.IncludeExclude.HasValue && IncludeExcludePropMatcher.Specified)
					{
						aux = IncludeExcludePropMatcher.Matcher.MatchCompound(o.IncludeExclude.Value);
					}
					else if (!o.IncludeExclude.HasValue && !IncludeExcludePropMatcher.Specified)
					{
						aux = new MatchResult(true);
					}
					else
					{
						return MatchResult.Fail;
					}
					if (!aux.Success){ return aux; }
					result = result.Combine(aux);
					// Choice rule: the node's Kind must equal the matcher's Kind; Kind 1 is
					// matched against Value1, Kind 2 against Value2, and any other Kind fails even
					// when the two kinds agree.
					if (o.UnpivotedColumns.Kind == UnpivotedColumnsPropMatcher.Kind)
					{
						if ((int)o.UnpivotedColumns.Kind == 1)
						{
							aux = UnpivotedColumnsPropMatcher.Matcher.MatchCompound(o.UnpivotedColumns.Value1);
						}
						else if ((int)o.UnpivotedColumns.Kind == 2)
						{
							aux = UnpivotedColumnsPropMatcher.Matcher.MatchCompound(o.UnpivotedColumns.Value2);
						}
						else
						{
							aux = MatchResult.Fail;
						}
					}
					else
					{
						aux = MatchResult.Fail;
					}
					if (!aux.Success){ return aux; }
					result = result.Combine(aux);
					// For has no option or choice wrapper, so it is always matched.
					aux =  ForPropMatcher.MatchCompound(o.For);
					if (!aux.Success){ return aux; }
					result = result.Combine(aux);
					// Same optional-property rule as IncludeExclude, applied to
					// AsDerivedTableName.
					if (o.AsDerivedTableName.HasValue && AsDerivedTableNamePropMatcher.Specified)
					{
						aux = AsDerivedTableNamePropMatcher.Matcher.MatchCompound(o.AsDerivedTableName.Value);
					}
					else if (!o.AsDerivedTableName.HasValue && !AsDerivedTableNamePropMatcher.Specified)
					{
						aux = new MatchResult(true);
					}
					else
					{
						return MatchResult.Fail;
					}
					if (!aux.Success){ return aux; }
					result = result.Combine(aux);
					// Same optional-property rule, applied to DerivedColumnList; only after it
					// succeeds is the combined result returned.
					if (o.DerivedColumnList.HasValue && DerivedColumnListPropMatcher.Specified)
					{
						aux = DerivedColumnListPropMatcher.Matcher.MatchCompound(o.DerivedColumnList.Value);
					}
					else if (!o.DerivedColumnList.HasValue && !DerivedColumnListPropMatcher.Specified)
					{
						aux = new MatchResult(true);
					}
					else
					{
						return MatchResult.Fail;
					}
					if (!aux.Success){ return aux; }
					result = result.Combine(aux);
					return result;
				}				
				return MatchResult.Fail; 
			}
			
			/// <summary>
			/// Nests one loop per property in the same order as Match, each stage starting from the
			/// result produced by the stage before it; a result is yielded only at the innermost
			/// level, after all six properties have been matched.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currB = currBs;
				if (compound is SqlUnpivotOperation)
				{
					SqlUnpivotOperation o = (SqlUnpivotOperation)compound;
					// The PivotUnpivot stage uses MultiMatchAtom to match the same Match call
					// above.
					foreach (var aux in PivotUnpivotPropMatcher.MultiMatchAtom(o.PivotUnpivot, currB, ctxt))
					{
						currB = aux;
						IEnumerable<IMatchResult> aux1;
						// Each option or choice check depends only on the node and the matcher,
						// never on currB, so if it fails it fails the first time it runs, before
						// anything has been yielded; yield break therefore produces an empty
						// sequence.
						if (o.IncludeExclude.HasValue && IncludeExcludePropMatcher.Specified)
						{
							aux1 = IncludeExcludePropMatcher.Matcher.MultiMatchCompound(o.IncludeExclude.Value, currB, ctxt);
						}
						else if (!o.IncludeExclude.HasValue && !IncludeExcludePropMatcher.Specified)
						{
							// SingleElementSequence passes currB through unchanged as a single
							// branch, so an absent optional property neither multiplies nor drops
							// results.
							aux1 = MatchResult.SingleElementSequence(currB);
						}
						else
						{
							yield break;
						}
						foreach (var aux2 in aux1)
						{
							currB = aux2;
							IEnumerable<IMatchResult> aux3;
							// The choice here keeps the same Kind 1 or Kind 2 rule as Match, but
							// returns a sequence of results instead of one.
							if (o.UnpivotedColumns.Kind == UnpivotedColumnsPropMatcher.Kind)
							{
								if ((int)o.UnpivotedColumns.Kind == 1)
								{
									aux3 = UnpivotedColumnsPropMatcher.Matcher.MultiMatchCompound(o.UnpivotedColumns.Value1, currB, ctxt);
								}
								else if ((int)o.UnpivotedColumns.Kind == 2)
								{
									aux3 = UnpivotedColumnsPropMatcher.Matcher.MultiMatchCompound(o.UnpivotedColumns.Value2, currB, ctxt);
								}
								else
								{
									yield break;
								}
							}
							else
							{
								yield break;
							}
							foreach (var aux4 in aux3)
							{
								currB = aux4;
								// For is required, so its results feed the optional stages
								// directly with no presence check.
								foreach (var aux5 in ForPropMatcher.MultiMatchCompound(o.For, currB, ctxt))
								{
									currB = aux5;
									IEnumerable<IMatchResult> aux6;
									if (o.AsDerivedTableName.HasValue && AsDerivedTableNamePropMatcher.Specified)
									{
										aux6 = AsDerivedTableNamePropMatcher.Matcher.MultiMatchCompound(o.AsDerivedTableName.Value, currB, ctxt);
									}
									else if (!o.AsDerivedTableName.HasValue && !AsDerivedTableNamePropMatcher.Specified)
									{
										aux6 = MatchResult.SingleElementSequence(currB);
									}
									else
									{
										yield break;
									}
									foreach (var aux7 in aux6)
									{
										currB = aux7;
										IEnumerable<IMatchResult> aux8;
										if (o.DerivedColumnList.HasValue && DerivedColumnListPropMatcher.Specified)
										{
											aux8 = DerivedColumnListPropMatcher.Matcher.MultiMatchCompound(o.DerivedColumnList.Value, currB, ctxt);
										}
										else if (!o.DerivedColumnList.HasValue && !DerivedColumnListPropMatcher.Specified)
										{
											aux8 = MatchResult.SingleElementSequence(currB);
										}
										else
										{
											yield break;
										}
										foreach (var aux9 in aux8)
										{
											currB = aux9;
											yield return currB;
										}
									}
								}
							}
						}
					}
				}
			}
			/// <summary>
			/// Writes six "@`_.Name` :" sections joined by "&amp;"; option and choice matchers
			/// write their own patterns, including for properties the node may leave absent.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlUnpivotOperation _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.PivotUnpivot` :");
				PivotUnpivotPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.IncludeExclude` :");
				IncludeExcludePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.UnpivotedColumns` :");
				UnpivotedColumnsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.For` :");
				ForPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.AsDerivedTableName` :");
				AsDerivedTableNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DerivedColumnList` :");
				DerivedColumnListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches SqlWithAggregateFunctionList nodes by handing the AggrFunctionList property to a
		/// sequence matcher typed on SqlAliasedAggregateFunction.
		/// </summary>
		public class SqlWithAggregateFunctionListMatcher : BaseTypeMatcher
		{
			private ISeqMatcher<SqlAliasedAggregateFunction> AggrFunctionListPropMatcher;
			public SqlWithAggregateFunctionListMatcher(ISeqMatcher<SqlAliasedAggregateFunction> AggrFunctionListPropMatcher) :
				base()
			{
				this.AggrFunctionListPropMatcher = AggrFunctionListPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SqlWithAggregateFunctionList)
				{
					SqlWithAggregateFunctionList o = (SqlWithAggregateFunctionList)compound;
					IMatchResult result = new MatchResult(true), aux;
					// The list goes to the sequence matcher with 0 as its first argument, the same
					// value MultiMatch passes below; a failure is returned unchanged.
					aux =  AggrFunctionListPropMatcher.Match(0, o.AggrFunctionList);
					if (!aux.Success){ return aux; }
					result = result.Combine(aux);
					return result;
				}				
				return MatchResult.Fail; 
			}
			
			/// <summary>
			/// Yields each result of the sequence matcher unchanged, so the count of results equals
			/// what the sequence matcher produces.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currB = currBs;
				if (compound is SqlWithAggregateFunctionList)
				{
					SqlWithAggregateFunctionList o = (SqlWithAggregateFunctionList)compound;
					foreach (var aux in AggrFunctionListPropMatcher.MultiMatch(0, o.AggrFunctionList, currB, ctxt))
					{
						currB = aux;
						yield return currB;
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlWithAggregateFunctionList _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.AggrFunctionList` :");
				AggrFunctionListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches SqlPreserveCommitAction purely by type: the node has no properties to check.
		/// </summary>
		public class SqlPreserveCommitActionMatcher : BaseTypeMatcher
		{
			public SqlPreserveCommitActionMatcher() :
				base()
			{
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SqlPreserveCommitAction)
				{
					SqlPreserveCommitAction o = (SqlPreserveCommitAction)compound;
					IMatchResult result = new MatchResult(true);
					return result;
				}				
				return MatchResult.Fail; 
			}
			
			/// <summary>
			/// A matching node yields the incoming result exactly once, unchanged; any other node
			/// yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currB = currBs;
				if (compound is SqlPreserveCommitAction)
				{
					SqlPreserveCommitAction o = (SqlPreserveCommitAction)compound;
					yield return currB;
				}
			}
			/// <summary>
			/// With no properties, the pattern is just the type name and "_" in parens.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlPreserveCommitAction _");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches SqlPrimaryKey purely by type, like the other matchers here that have no
		/// properties.
		/// </summary>
		public class SqlPrimaryKeyMatcher : BaseTypeMatcher
		{
			public SqlPrimaryKeyMatcher() :
				base()
			{
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SqlPrimaryKey)
				{
					SqlPrimaryKey o = (SqlPrimaryKey)compound;
					IMatchResult result = new MatchResult(true);
					return result;
				}				
				return MatchResult.Fail; 
			}
			
			/// <summary>
			/// Passes currB through once for a SqlPrimaryKey and yields nothing for other nodes.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currB = currBs;
				if (compound is SqlPrimaryKey)
				{
					SqlPrimaryKey o = (SqlPrimaryKey)compound;
					yield return currB;
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlPrimaryKey _");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches SqlQualifiedAsterisk nodes whose single QualifiedAsterisk property is a two-way
		/// choice checked against one ChoiceMatcher.
		/// </summary>
		public class SqlQualifiedAsteriskMatcher : BaseTypeMatcher
		{
			private ChoiceMatcher QualifiedAsteriskPropMatcher;
			public SqlQualifiedAsteriskMatcher(ChoiceMatcher QualifiedAsteriskPropMatcher) :
				base()
			{
				this.QualifiedAsteriskPropMatcher = QualifiedAsteriskPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SqlQualifiedAsterisk)
				{
					SqlQualifiedAsterisk o = (SqlQualifiedAsterisk)compound;
					IMatchResult result = new MatchResult(true), aux;
					// Same choice rule as in SqlUnpivotOperationMatcher: the kinds must agree, and
					// only Kind 1 (Value1) or Kind 2 (Value2) can succeed.
					if (o.QualifiedAsterisk.Kind == QualifiedAsteriskPropMatcher.Kind)
					{
						if ((int)o.QualifiedAsterisk.Kind == 1)
						{
							aux = QualifiedAsteriskPropMatcher.Matcher.MatchCompound(o.QualifiedAsterisk.Value1);
						}
						else if ((int)o.QualifiedAsterisk.Kind == 2)
						{
							aux = QualifiedAsteriskPropMatcher.Matcher.MatchCompound(o.QualifiedAsterisk.Value2);
						}
						else
						{
							aux = MatchResult.Fail;
						}
					}
					else
					{
						aux = MatchResult.Fail;
					}
					if (!aux.Success){ return aux; }
					result = result.Combine(aux);
					return result;
				}				
				return MatchResult.Fail; 
			}
			
			/// <summary>
			/// A kind mismatch skips the whole body and yields nothing. When the kinds agree, Kind
			/// 1 uses Value1, Kind 2 uses Value2, and any other kind ends the sequence before any
			/// result is produced.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currB = currBs;
				if (compound is SqlQualifiedAsterisk)
				{
					SqlQualifiedAsterisk o = (SqlQualifiedAsterisk)compound;
					if (o.QualifiedAsterisk.Kind == QualifiedAsteriskPropMatcher.Kind)
					{
						IEnumerable<IMatchResult> aux;
						if ((int)o.QualifiedAsterisk.Kind == 1)
						{
							aux = QualifiedAsteriskPropMatcher.Matcher.MultiMatchCompound(o.QualifiedAsterisk.Value1, currB, ctxt);
						}
						else
						{
							if ((int)o.QualifiedAsterisk.Kind != 2){ yield break; }
							aux = QualifiedAsteriskPropMatcher.Matcher.MultiMatchCompound(o.QualifiedAsterisk.Value2, currB, ctxt);
						}
						foreach (var auxItem in aux)
						{
							currB = auxItem;
							yield return currB;
						}
					}
				}
			}
			/// <summary>
			/// Writes a pattern with one "@`_.QualifiedAsterisk` :" section holding the choice
			/// matcher's pattern.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlQualifiedAsterisk _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.QualifiedAsterisk` :");
				QualifiedAsteriskPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches SqlQualifiedExpression nodes by checking Owner and then Member, each with its
		/// own compound matcher.
		/// </summary>
		public class SqlQualifiedExpressionMatcher : BaseTypeMatcher
		{
			private IMatcher OwnerPropMatcher;
			private IMatcher MemberPropMatcher;
			public SqlQualifiedExpressionMatcher(IMatcher OwnerPropMatcher,
			                                         IMatcher MemberPropMatcher) :
				base()
			{
				this.OwnerPropMatcher = OwnerPropMatcher;
				this.MemberPropMatcher = MemberPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SqlQualifiedExpression)
				{
					SqlQualifiedExpression o = (SqlQualifiedExpression)compound;
					IMatchResult result = new MatchResult(true), aux;
					// Owner is checked first; if it fails, Member is not examined.
					aux =  OwnerPropMatcher.MatchCompound(o.Owner);
					if (!aux.Success){ return aux; }
					result = result.Combine(aux);
					aux =  MemberPropMatcher.MatchCompound(o.Member);
					if (!aux.Success){ return aux; }
					result = result.Combine(aux);
					return result;
				}				
				return MatchResult.Fail; 
			}
			
			/// <summary>
			/// Every Member result is built on one Owner result, so the output is the cross product
			/// of the two matchers' results, in Owner-major order.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currB = currBs;
				if (compound is SqlQualifiedExpression)
				{
					SqlQualifiedExpression o = (SqlQualifiedExpression)compound;
					foreach (var aux in OwnerPropMatcher.MultiMatchCompound(o.Owner, currB, ctxt))
					{
						currB = aux;
						foreach (var aux1 in MemberPropMatcher.MultiMatchCompound(o.Member, currB, ctxt))
						{
							currB = aux1;
							yield return currB;
						}
					}
				}
			}
			/// <summary>
			/// Writes the Owner pattern and the Member pattern joined by "&amp;", in matching
			/// order.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlQualifiedExpression _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Owner` :");
				OwnerPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Member` :");
				MemberPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches SqlRb nodes by type alone.
		/// </summary>
		public class SqlRbMatcher : BaseTypeMatcher
		{
			public SqlRbMatcher() :
				base()
			{
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SqlRb)
				{
					SqlRb o = (SqlRb)compound;
					IMatchResult result = new MatchResult(true);
					return result;
				}				
				return MatchResult.Fail; 
			}
			
			/// <summary>
			/// Passes currB through once for a SqlRb and yields nothing for other nodes.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currB = currBs;
				if (compound is SqlRb)
				{
					SqlRb o = (SqlRb)compound;
					yield return currB;
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlRb _");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches SqlRbt nodes by type alone.
		/// </summary>
		public class SqlRbtMatcher : BaseTypeMatcher
		{
			public SqlRbtMatcher() :
				base()
			{
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SqlRbt)
				{
					SqlRbt o = (SqlRbt)compound;
					IMatchResult result = new MatchResult(true);
					return result;
				}				
				return MatchResult.Fail; 
			}
			
			/// <summary>
			/// Passes currB through once for a SqlRbt and yields nothing for other nodes.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currB = currBs;
				if (compound is SqlRbt)
				{
					SqlRbt o = (SqlRbt)compound;
					yield return currB;
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlRbt _");
				builder.Append(")");
			}
		}

		public partial class SqlReadOnlyMatcher : BaseTypeMatcher
		{
			public SqlReadOnlyMatcher() :
				base()
			{
			}

			/// <summary>
			/// A SqlReadOnly node succeeds with a fresh MatchResult(true), with no properties
			/// checked; any other node gives MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SqlReadOnly)
				{
					SqlReadOnly o = (SqlReadOnly)compound;
					IMatchResult result = new MatchResult(true);
					return result;
				}				
				return MatchResult.Fail; 
			}
		}
	}
}
