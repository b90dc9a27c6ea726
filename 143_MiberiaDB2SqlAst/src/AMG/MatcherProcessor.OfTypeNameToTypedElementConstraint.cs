/*
 * Matchers that test DB2 SQL syntax-tree nodes against a pattern, with one nested matcher class
 * per node type, each holding child matchers for that node's properties. Match checks the node's
 * runtime type, then runs the child matchers over the properties in a fixed order, combining each
 * successful sub-result and returning the first failing one. MultiMatchCompound does the same
 * lazily as nested loops, threading the current match result through each property so that every
 * combination of child results is yielded. GenerateMatchinePattern writes the textual form of the
 * same pattern, one parenthesized clause per property joined by ampersands.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.DB2.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
		# region Db2OfTypeName Matcher
		public partial class Db2OfTypeNameMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Yields one result per combination of UserDefinedTypeName and TypedTableOption
			/// results, each extending currBs; a compound that is not a Db2OfTypeName yields
			/// nothing. For example, two type-name results with one option result each give two
			/// yielded results.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currMatch = currBs;
				if (compound is Db2OfTypeName)
				{
					var casted = ((Db2OfTypeName)compound);
							// The type name has no presence check, so it is matched
							// unconditionally, and each of its results becomes the starting point
							// for matching the option.
							var possibilities_UserDefinedTypeName = UserDefinedTypeNamePropMatcher.MultiMatchCompound(casted.UserDefinedTypeName, currMatch, ctxt);
							foreach(var UserDefinedTypeNameMatch in possibilities_UserDefinedTypeName)
							{
								currMatch = UserDefinedTypeNameMatch;
								System.Collections.Generic.IEnumerable<IMatchResult> possibilities_TypedTableOption;
				// TypedTableOption is optional: a present value is matched only when the pattern
				// specifies it, and an absent value passes unchanged only when the pattern leaves
				// it unspecified.
				if(casted.TypedTableOption != default && this.TypedTableOptionPropMatcher.Specified)
				{
					possibilities_TypedTableOption = this.TypedTableOptionPropMatcher.Matcher.MultiMatchCompound(casted.TypedTableOption.Value, currMatch, ctxt);
				}
				else if(casted.TypedTableOption == default && !this.TypedTableOptionPropMatcher.Specified)
				{
					possibilities_TypedTableOption = MatchResult.SingleElementSequence(currMatch);
				}
				else
				{
					// The condition depends only on the node and the pattern, not on the loop
					// variable, so this break fires on the first pass and the whole sequence comes
					// out empty.
					yield break;
				}

								foreach(var TypedTableOptionMatch in possibilities_TypedTableOption)
								{
									currMatch = TypedTableOptionMatch;
									// Only this innermost loop yields, so each result carries the
									// bindings from both properties.
									yield return currMatch;
								}
							}
				}
			}
			/// <summary>
			/// Writes "(Db2OfTypeName _: ((@`_.UserDefinedTypeName` :X)&amp;(@`_.TypedTableOption`
			/// :Y)))", where X and Y are written into the same builder by the property matchers, so
			/// the nesting of the text follows the nesting of the node.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2OfTypeName _");
				builder.Append(": (");
						builder.Append("(");
						builder.Append("@`_.UserDefinedTypeName` :");
						this.UserDefinedTypeNamePropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
						builder.Append("&");
						builder.Append("(");
						builder.Append("@`_.TypedTableOption` :");
						this.TypedTableOptionPropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
						builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion
		#region Db2OIDColumnDefinition Matcher
		/// <summary>
		/// Matches a Db2OIDColumnDefinition whose parentheses and UNCHECKED keyword are optional
		/// atoms and whose ColumnName is a required compound.
		/// </summary>
		public class Db2OIDColumnDefinitionMatcher : BaseTypeMatcher
		{
			OptionMatcher LparPropMatcher;
			OptionMatcher UNCHECKEDPropMatcher;
			OptionMatcher RparPropMatcher;
			IMatcher ColumnNamePropMatcher;
			/// <summary>
			/// Parameters arrive in the order Lpar, ColumnName, UNCHECKED, Rpar, which differs from
			/// the field declaration order; each is assigned by name, so the differing order has no
			/// effect.
			/// </summary>
			public Db2OIDColumnDefinitionMatcher(OptionMatcher LparPropMatcher, IMatcher ColumnNamePropMatcher, OptionMatcher UNCHECKEDPropMatcher, OptionMatcher RparPropMatcher)
			{
				this.LparPropMatcher = LparPropMatcher;
				this.UNCHECKEDPropMatcher = UNCHECKEDPropMatcher;
				this.RparPropMatcher = RparPropMatcher;
				this.ColumnNamePropMatcher = ColumnNamePropMatcher;
			}
			/// <summary>
			/// Checks properties in the order Lpar, ColumnName, UNCHECKED, Rpar and stops at the
			/// first failure, returning that failing sub-result rather than the partly combined
			/// retVal.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult retVal;
				if(compound is Db2OIDColumnDefinition)
				{
					var casted = ((Db2OIDColumnDefinition)compound);
					retVal = new MatchResult(true);
					IMatchResult subMatch;
				// An optional atom passes when both the node and the pattern have it and the inner
				// matcher accepts it, or when both lack it; a parenthesis present on only one side
				// fails the match.
				if(casted.Lpar != default && this.LparPropMatcher.Specified)
				{
					subMatch = LparPropMatcher.Matcher.MatchAtom(casted.Lpar.Value);
				}
				else if(casted.Lpar == default && !this.LparPropMatcher.Specified)
				{
					subMatch = new MatchResult(true);
				}
				else
				{
					subMatch = MatchResult.Fail;
				}
			
				if(!subMatch.Success)
					return subMatch;
				retVal = retVal.Combine(subMatch);
						// ColumnName has no presence check and goes through MatchCompound, so the
						// child matcher receives it whatever its value.
						subMatch = this.ColumnNamePropMatcher.MatchCompound(casted.ColumnName);
						if(!subMatch.Success)
							return subMatch;
						retVal = retVal.Combine(subMatch);
						// Same presence rule as Lpar: an UNCHECKED keyword on only one side of the
						// node and the pattern fails the match.
						if(casted.UNCHECKED != default && this.UNCHECKEDPropMatcher.Specified)
						{
							subMatch = UNCHECKEDPropMatcher.Matcher.MatchAtom(casted.UNCHECKED.Value);
						}
						else if(casted.UNCHECKED == default && !this.UNCHECKEDPropMatcher.Specified)
						{
							subMatch = new MatchResult(true);
						}
						else
						{
							subMatch = MatchResult.Fail;
						}
					
						if(!subMatch.Success)
							return subMatch;
						retVal = retVal.Combine(subMatch);
						// Rpar follows the same rule; once all four checks pass, retVal holds the
						// combination of every sub-result in check order.
						if(casted.Rpar != default && this.RparPropMatcher.Specified)
						{
							subMatch = RparPropMatcher.Matcher.MatchAtom(casted.Rpar.Value);
						}
						else if(casted.Rpar == default && !this.RparPropMatcher.Specified)
						{
							subMatch = new MatchResult(true);
						}
						else
						{
							subMatch = MatchResult.Fail;
						}
					
						if(!subMatch.Success)
							return subMatch;
						retVal = retVal.Combine(subMatch);
				}
				else
				{
					// A compound of any other type fails without any child matcher being
					// consulted.
					retVal = MatchResult.Fail;
				}
				return retVal;
			}
			/// <summary>
			/// Nests one loop per property in the same order as Match, each reassigning currMatch
			/// to the outer loop's result before calling the next child matcher, so every branch
			/// extends its own path. With two Lpar results, three ColumnName results for each, and
			/// single results after that, six results are yielded.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currMatch = currBs;
				if (compound is Db2OIDColumnDefinition)
				{
					var casted = ((Db2OIDColumnDefinition)compound);
					IEnumerable<IMatchResult> possibilities;
					// For an optional property, an absent and unspecified value passes currMatch
					// through as a one-element sequence, while a mismatch between presence and
					// specification yields nothing.
					if(casted.Lpar != default && this.LparPropMatcher.Specified)
					{
						possibilities = this.LparPropMatcher.Matcher.MultiMatchAtom(casted.Lpar.Value, currMatch, ctxt);
					}
					else if(casted.Lpar == default && !this.LparPropMatcher.Specified)
					{
						possibilities = MatchResult.SingleElementSequence(currMatch);
					}
					else
					{
						yield break;
					}
				
					foreach(var nextResult1 in possibilities)
					{
						currMatch = nextResult1;
						// Called with the currMatch of the current Lpar branch, so ColumnName's
						// bindings build on that branch.
						var possibilities_ColumnName = ColumnNamePropMatcher.MultiMatchCompound(casted.ColumnName, currMatch, ctxt);
						foreach(var ColumnNameMatch in possibilities_ColumnName)
						{
							currMatch = ColumnNameMatch;
							IEnumerable<IMatchResult> possibilities_UNCHECKED;
				if(casted.UNCHECKED != default && this.UNCHECKEDPropMatcher.Specified)
				{
					possibilities_UNCHECKED = this.UNCHECKEDPropMatcher.Matcher.MultiMatchAtom(casted.UNCHECKED.Value, currMatch, ctxt);
				}
				else if(casted.UNCHECKED == default && !this.UNCHECKEDPropMatcher.Specified)
				{
					possibilities_UNCHECKED = MatchResult.SingleElementSequence(currMatch);
				}
				else
				{
					// These conditions depend only on the node and the pattern, so the break ends
					// the enumeration on its first pass, before any result is yielded.
					yield break;
				}

							foreach(var UNCHECKEDMatch in possibilities_UNCHECKED)
							{
								currMatch = UNCHECKEDMatch;
								IEnumerable<IMatchResult> possibilities_Rpar;
				if(casted.Rpar != default && this.RparPropMatcher.Specified)
				{
					possibilities_Rpar = this.RparPropMatcher.Matcher.MultiMatchAtom(casted.Rpar.Value, currMatch, ctxt);
				}
				else if(casted.Rpar == default && !this.RparPropMatcher.Specified)
				{
					possibilities_Rpar = MatchResult.SingleElementSequence(currMatch);
				}
				else
				{
					yield break;
				}

								foreach(var RparMatch in possibilities_Rpar)
								{
									currMatch = RparMatch;
									// Only the innermost loop yields, so each result has passed
									// all four properties.
									yield return currMatch;
								}
							}
						}
					}
				}
			}
			/// <summary>
			/// Emits four clauses joined by "&amp;" in the same order Match checks them, delegating
			/// each clause body to the property's matcher.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2OIDColumnDefinition _");
				builder.Append(": (");
						builder.Append("(");
						builder.Append("@`_.Lpar` :");
						this.LparPropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
						builder.Append("&");
						builder.Append("(");
						builder.Append("@`_.ColumnName` :");
						this.ColumnNamePropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
						builder.Append("&");
						builder.Append("(");
						builder.Append("@`_.UNCHECKED` :");
						this.UNCHECKEDPropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
						builder.Append("&");
						builder.Append("(");
						builder.Append("@`_.Rpar` :");
						this.RparPropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
						builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion
		#region Db2PeriodDefinition Matcher
		/// <summary>
		/// Matches a Db2PeriodDefinition by its atomic TimeDefinition and its compound
		/// BeginEndColumnNames, both required.
		/// </summary>
		public class Db2PeriodDefinitionMatcher : BaseTypeMatcher
		{
			IMatcher TimeDefinitionPropMatcher;
			IMatcher BeginEndColumnNamesPropMatcher;
			public Db2PeriodDefinitionMatcher(IMatcher TimeDefinitionPropMatcher, IMatcher BeginEndColumnNamesPropMatcher)
			{
				this.TimeDefinitionPropMatcher = TimeDefinitionPropMatcher;
				this.BeginEndColumnNamesPropMatcher = BeginEndColumnNamesPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult retVal;
				if(compound is Db2PeriodDefinition)
				{
					var casted = ((Db2PeriodDefinition)compound);
					retVal = new MatchResult(true);
					// TimeDefinition is matched as an atom before the column names, and a failure
					// here returns at once without consulting the column-name matcher.
					IMatchResult subMatch = TimeDefinitionPropMatcher.MatchAtom(casted.TimeDefinition);
					if(!subMatch.Success)
						return subMatch;
					retVal = retVal.Combine(subMatch);
					subMatch = this.BeginEndColumnNamesPropMatcher.MatchCompound(casted.BeginEndColumnNames);
					if(!subMatch.Success)
						return subMatch;
					retVal = retVal.Combine(subMatch);
				}
				else
				{
					retVal = MatchResult.Fail;
				}
				return retVal;
			}
			/// <summary>
			/// Yields every pairing of TimeDefinition and BeginEndColumnNames results, each
			/// column-name match starting from the time result it follows; a node of another type
			/// yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currMatch = currBs;
				if (compound is Db2PeriodDefinition)
				{
					var casted = ((Db2PeriodDefinition)compound);
					var possibilities_TimeDefinition = TimeDefinitionPropMatcher.MultiMatchAtom(casted.TimeDefinition, currMatch, ctxt);
					foreach(var TimeDefinitionMatch in possibilities_TimeDefinition)
					{
						currMatch = TimeDefinitionMatch;
						var possibilities_BeginEndColumnNames = BeginEndColumnNamesPropMatcher.MultiMatchCompound(casted.BeginEndColumnNames, currMatch, ctxt);
						foreach(var BeginEndColumnNamesMatch in possibilities_BeginEndColumnNames)
						{
							currMatch = BeginEndColumnNamesMatch;
							yield return currMatch;
						}
					}
				}
			}
			/// <summary>
			/// Writes "(Db2PeriodDefinition _: ((@`_.TimeDefinition`
			/// :X)&amp;(@`_.BeginEndColumnNames` :Y)))" with X and Y from the child matchers.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2PeriodDefinition _");
				builder.Append(": (");
						builder.Append("(");
						builder.Append("@`_.TimeDefinition` :");
						this.TimeDefinitionPropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
						builder.Append("&");
						builder.Append("(");
						builder.Append("@`_.BeginEndColumnNames` :");
						this.BeginEndColumnNamesPropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
						builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion
		#region Db2RefreshableTable Matcher
		/// <summary>
		/// Matches a Db2RefreshableTable through a sequence matcher over its Options list.
		/// </summary>
		public class Db2RefreshableTableMatcher : BaseTypeMatcher
		{
			ISeqMatcher<Db2RefreshableTableOption> OptionsPropMatcher;
			public Db2RefreshableTableMatcher(ISeqMatcher<Db2RefreshableTableOption> OptionsPropMatcher)
			{
				this.OptionsPropMatcher = OptionsPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult retVal;
				if(compound is Db2RefreshableTable)
				{
					var casted = ((Db2RefreshableTable)compound);
					retVal = new MatchResult(true);
					// The sequence matcher starts at index 0, so the pattern is matched against
					// the list from its first element.
					IMatchResult subMatch = this.OptionsPropMatcher.Match(0, casted.Options);
					if(!subMatch.Success)
						return subMatch;
					retVal = retVal.Combine(subMatch);
				}
				else
				{
					retVal = MatchResult.Fail;
				}
				return retVal;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currMatch = currBs;
				if (compound is Db2RefreshableTable)
				{
					var casted = ((Db2RefreshableTable)compound);
					// MultiMatch from index 0 returns a sequence of alignments of the options with
					// the pattern; each is yielded as it comes.
					foreach(var OptionsMatch in this.OptionsPropMatcher.MultiMatch(0, casted.Options, currMatch, ctxt))
					{
						currMatch = OptionsMatch;
						yield return currMatch;
					}
				}
			}
			/// <summary>
			/// Writes a single Options clause; the sequence matcher supplies the text describing
			/// the list pattern.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2RefreshableTable _");
				builder.Append(": (");
						builder.Append("(");
						builder.Append("@`_.Options` :");
						this.OptionsPropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
						builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion
		#region Db2RefreshableTableMaintainedBy Matcher
		/// <summary>
		/// Matches a Db2RefreshableTableMaintainedBy by its single compound MaintainedBy property.
		/// </summary>
		public class Db2RefreshableTableMaintainedByMatcher : BaseTypeMatcher
		{
			IMatcher MaintainedByPropMatcher;
			public Db2RefreshableTableMaintainedByMatcher(IMatcher MaintainedByPropMatcher)
			{
				this.MaintainedByPropMatcher = MaintainedByPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult retVal;
				if(compound is Db2RefreshableTableMaintainedBy)
				{
					var casted = ((Db2RefreshableTableMaintainedBy)compound);
					retVal = new MatchResult(true);
					// With only one property, a successful result is the initial true result
					// combined with this one sub-result.
					IMatchResult subMatch = this.MaintainedByPropMatcher.MatchCompound(casted.MaintainedBy);
					if(!subMatch.Success)
						return subMatch;
					retVal = retVal.Combine(subMatch);
				}
				else
				{
					retVal = MatchResult.Fail;
				}
				return retVal;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currMatch = currBs;
				if (compound is Db2RefreshableTableMaintainedBy)
				{
					var casted = ((Db2RefreshableTableMaintainedBy)compound);
					// Each child result is yielded directly, so this matcher yields exactly as
					// many results as the child matcher does.
					var possibilities_MaintainedBy = this.MaintainedByPropMatcher.MultiMatchCompound(casted.MaintainedBy, currMatch, ctxt);
					foreach(var MaintainedByMatch in possibilities_MaintainedBy)
					{
						currMatch = MaintainedByMatch;
						yield return currMatch;
					}
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2RefreshableTableMaintainedBy _");
				builder.Append(": (");
						builder.Append("(");
						builder.Append("@`_.MaintainedBy` :");
						this.MaintainedByPropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
						builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion
		#region Db2RefreshableTableOptimization Matcher
		/// <summary>
		/// Matches a Db2RefreshableTableOptimization by its single compound Optimization property.
		/// </summary>
		public class Db2RefreshableTableOptimizationMatcher : BaseTypeMatcher
		{
			IMatcher OptimizationPropMatcher;
			public Db2RefreshableTableOptimizationMatcher(IMatcher OptimizationPropMatcher)
			{
				this.OptimizationPropMatcher = OptimizationPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult retVal;
				if(compound is Db2RefreshableTableOptimization)
				{
					var casted = ((Db2RefreshableTableOptimization)compound);
					retVal = new MatchResult(true);
					// A failing sub-result is returned as is, so the caller sees the child's
					// failure rather than a fresh one.
					IMatchResult subMatch = this.OptimizationPropMatcher.MatchCompound(casted.Optimization);
					if(!subMatch.Success)
						return subMatch;
					retVal = retVal.Combine(subMatch);
				}
				else
				{
					retVal = MatchResult.Fail;
				}
				return retVal;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currMatch = currBs;
				if (compound is Db2RefreshableTableOptimization)
				{
					var casted = ((Db2RefreshableTableOptimization)compound);
					// Results pass through one to one, each starting from currBs.
					var possibilities_Optimization = this.OptimizationPropMatcher.MultiMatchCompound(casted.Optimization, currMatch, ctxt);
					foreach(var OptimizationMatch in possibilities_Optimization)
					{
						currMatch = OptimizationMatch;
						yield return currMatch;
					}
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2RefreshableTableOptimization _");
				builder.Append(": (");
						builder.Append("(");
						builder.Append("@`_.Optimization` :");
						this.OptimizationPropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
						builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion
		#region Db2RefreshDeferredImmediate Matcher
		/// <summary>
		/// Matches a Db2RefreshDeferredImmediate by its Keyword, which is an atom rather than a
		/// compound.
		/// </summary>
		public class Db2RefreshDeferredImmediateMatcher : BaseTypeMatcher
		{
			IMatcher KeywordPropMatcher;
			public Db2RefreshDeferredImmediateMatcher(IMatcher KeywordPropMatcher)
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult retVal;
				if(compound is Db2RefreshDeferredImmediate)
				{
					var casted = ((Db2RefreshDeferredImmediate)compound);
					retVal = new MatchResult(true);
					// The keyword goes through MatchAtom, so the child matcher compares an atomic
					// value, not a subtree.
					IMatchResult subMatch = KeywordPropMatcher.MatchAtom(casted.Keyword);
					if(!subMatch.Success)
						return subMatch;
					retVal = retVal.Combine(subMatch);
				}
				else
				{
					retVal = MatchResult.Fail;
				}
				return retVal;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currMatch = currBs;
				if (compound is Db2RefreshDeferredImmediate)
				{
					var casted = ((Db2RefreshDeferredImmediate)compound);
					// MultiMatchAtom is given currMatch so any binding of the keyword extends the
					// incoming result.
					var possibilities_Keyword = KeywordPropMatcher.MultiMatchAtom(casted.Keyword, currMatch, ctxt);
					foreach(var KeywordMatch in possibilities_Keyword)
					{
						currMatch = KeywordMatch;
						yield return currMatch;
					}
				}
			}
			/// <summary>
			/// Writes "(Db2RefreshDeferredImmediate _: ((@`_.Keyword` :X)))" with X from the
			/// keyword matcher.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2RefreshDeferredImmediate _");
				builder.Append(": (");
						builder.Append("(");
						builder.Append("@`_.Keyword` :");
						this.KeywordPropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
						builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion
		#region Db2StagingTableDefinition Matcher
		/// <summary>
		/// Matches a Db2StagingTableDefinition whose ColumnNameList is optional and whose
		/// TableName2 is required.
		/// </summary>
		public class Db2StagingTableDefinitionMatcher : BaseTypeMatcher
		{
			OptionMatcher ColumnNameListPropMatcher;
			IMatcher TableName2PropMatcher;
			public Db2StagingTableDefinitionMatcher(OptionMatcher ColumnNameListPropMatcher, IMatcher TableName2PropMatcher)
			{
				this.ColumnNameListPropMatcher = ColumnNameListPropMatcher;
				this.TableName2PropMatcher = TableName2PropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult retVal;
				if(compound is Db2StagingTableDefinition)
				{
					var casted = ((Db2StagingTableDefinition)compound);
					retVal = new MatchResult(true);
					IMatchResult subMatch;
				// The optional list passes only when node and pattern agree on its presence; when
				// both have it, the list value is matched as a compound.
				if(casted.ColumnNameList != default && this.ColumnNameListPropMatcher.Specified)
				{
					subMatch = ColumnNameListPropMatcher.Matcher.MatchCompound(casted.ColumnNameList.Value);
				}
				else if(casted.ColumnNameList == default && !this.ColumnNameListPropMatcher.Specified)
				{
					subMatch = new MatchResult(true);
				}
				else
				{
					subMatch = MatchResult.Fail;
				}
			
				if(!subMatch.Success)
					return subMatch;
				retVal = retVal.Combine(subMatch);
						// Reached only after the list check succeeded, so TableName2's result is
						// combined after the list's.
						subMatch = this.TableName2PropMatcher.MatchCompound(casted.TableName2);
						if(!subMatch.Success)
							return subMatch;
						retVal = retVal.Combine(subMatch);
				}
				else
				{
					retVal = MatchResult.Fail;
				}
				return retVal;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currMatch = currBs;
				if (compound is Db2StagingTableDefinition)
				{
					var casted = ((Db2StagingTableDefinition)compound);
					IEnumerable<IMatchResult> possibilities;
					// A list present on only one side of the node and the pattern ends the
					// enumeration with no results.
					if(casted.ColumnNameList != default && this.ColumnNameListPropMatcher.Specified)
					{
						possibilities = this.ColumnNameListPropMatcher.Matcher.MultiMatchCompound(casted.ColumnNameList.Value, currMatch, ctxt);
					}
					else if(casted.ColumnNameList == default && !this.ColumnNameListPropMatcher.Specified)
					{
						possibilities = MatchResult.SingleElementSequence(currMatch);
					}
					else
					{
						yield break;
					}
				
					foreach(var nextResult1 in possibilities)
					{
						currMatch = nextResult1;
						// Each list result seeds its own TableName2 matching, so results multiply:
						// two list results with two table results each yield four.
						var possibilities_TableName2 = TableName2PropMatcher.MultiMatchCompound(casted.TableName2, currMatch, ctxt);
						foreach(var TableName2Match in possibilities_TableName2)
						{
							currMatch = TableName2Match;
							yield return currMatch;
						}
					}
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2StagingTableDefinition _");
				builder.Append(": (");
						builder.Append("(");
						builder.Append("@`_.ColumnNameList` :");
						this.ColumnNameListPropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
						builder.Append("&");
						builder.Append("(");
						builder.Append("@`_.TableName2` :");
						this.TableName2PropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
						builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion
		#region Db2Summary Matcher
		/// <summary>
		/// Matches Db2Summary, which has no properties to check.
		/// </summary>
		public class Db2SummaryMatcher : BaseTypeMatcher
		{
			public Db2SummaryMatcher()
			{
			}
			/// <summary>
			/// Any Db2Summary matches with a plain true result, and any other compound fails.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult retVal;
				if(compound is Db2Summary)
				{
					var casted = ((Db2Summary)compound);
					retVal = new MatchResult(true);
				}
				else
				{
					retVal = MatchResult.Fail;
				}
				return retVal;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currMatch = currBs;
				if (compound is Db2Summary)
				{
					var casted = ((Db2Summary)compound);
					// Yields currBs unchanged, adding no bindings, and exactly once.
					yield return currMatch;
				}
			}
			/// <summary>
			/// The pattern is just "(Db2Summary _)", with no property clause.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2Summary _");
				builder.Append(")");
			}
		}
		#endregion
		#region Db2TypedElementConstraint Matcher
		public partial class Db2TypedElementConstraintMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Optional parentheses around the required Constraint, following the same
			/// OptionMatcher convention as the other matchers.
			/// </summary>
			OptionMatcher LparPropMatcher;
			IMatcher ConstraintPropMatcher;
			OptionMatcher RparPropMatcher;
			/// <summary>
			/// Stores the three property matchers by name.
			/// </summary>
			public Db2TypedElementConstraintMatcher(OptionMatcher LparPropMatcher, IMatcher ConstraintPropMatcher, OptionMatcher RparPropMatcher)
			{
				this.LparPropMatcher = LparPropMatcher;
				this.ConstraintPropMatcher = ConstraintPropMatcher;
				this.RparPropMatcher = RparPropMatcher;
			}
		}
		#endregion
	}
}
