/*
 * Matches DB2 UPDATE syntax-tree nodes against patterns built from property sub-matchers, and
 * prints those patterns back as text. The nodes covered are the statement itself, its
 * query-target, named-target and ONLY-target forms, and its fetch and NOWAIT options. Each matcher
 * first checks the node's runtime type, then visits the node's properties in one fixed order,
 * handing each to the sub-matcher passed to its constructor. Match gives one combined result and
 * stops at the first failing property. MultiMatchCompound threads a running result through nested
 * enumerations and yields every way all properties can match together. Optional properties follow
 * one rule throughout: present with a specified matcher delegates, both absent succeeds, and any
 * other pairing fails.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;

namespace Miberia.DB2.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
    #region Db2UpdateQueryTargetNameMatcher    
    public partial class Db2UpdateQueryTargetNameMatcher : BaseTypeMatcher
    {
    
		/// <summary>
		/// Enumerates every way a Db2UpdateQueryTargetName can match, starting from currBs; any
		/// other node type yields nothing. Each result from the QueryTargetName matcher is fed into
		/// the correlation-name step. So a target-name matcher with two alternatives and a
		/// correlation matcher yielding one result for each produce two results.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			// Running result: each step reassigns it before starting the next step's enumeration,
			// so the later step is seeded with what the earlier steps produced.
			var temp_0001 = currBs;
			
			if (compound is Db2UpdateQueryTargetName)
			{
				/*sequence*/
		        var temp_Db2UpdateQueryTargetName	= ((Db2UpdateQueryTargetName)compound);
				// QueryTargetName is required, so its sub-matcher is called with no presence
				// check.
				foreach (IMatchResult r1 in  QueryTargetNamePropMatcher.MultiMatchCompound(temp_Db2UpdateQueryTargetName.QueryTargetName, temp_0001, ctxt)) 
				{
					temp_0001 = r1;
					// Optional correlation name: a present value with a specified matcher is
					// delegated, the absent/unspecified pair passes the current result on, and
					// either mismatched pair fails.
					if(temp_Db2UpdateQueryTargetName.AsCorrelationName.HasValue && AsCorrelationNamePropMatcher.Specified) {					
						foreach (IMatchResult r2 in AsCorrelationNamePropMatcher.Matcher.MultiMatchCompound(temp_Db2UpdateQueryTargetName.AsCorrelationName.Value, temp_0001, ctxt)) 
						{
							temp_0001 = r2;
							yield return temp_0001;
						}
					} else if (!temp_Db2UpdateQueryTargetName.AsCorrelationName.HasValue && !AsCorrelationNamePropMatcher.Specified) {
						// There is nothing to match on this side, so the result from the
						// target-name step is carried on through SingleElementSequence.
						foreach (IMatchResult r2 in  MatchResult.SingleElementSequence(temp_0001)) 
						{
							temp_0001 = r2;
							yield return temp_0001;
						}
					} else {
						// Ends the whole enumeration, not just this iteration. The mismatch does
						// not depend on r1, so no later r1 could succeed either.
						yield break;
					}					          
				}
			}
		}
		
		
		/// <summary>
		/// Appends the node type, the bound name _, and each property's sub-pattern joined with
		/// &amp;. With sub-patterns P and Q the output is (Db2UpdateQueryTargetName _:
		/// ((@`_.QueryTargetName` :P)&amp;(@`_.AsCorrelationName` :Q))).
		/// </summary>
		public override void GenerateMatchinePattern (StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("Db2UpdateQueryTargetName ");
			builder.Append("_");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.QueryTargetName` :");
			QueryTargetNamePropMatcher.GenerateMatchinePattern(builder);	
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.AsCorrelationName` :");
			AsCorrelationNamePropMatcher.GenerateMatchinePattern(builder);	
			builder.Append(")");									
			builder.Append(")");
			builder.Append(")");
			return;
		}
    }
    #endregion Db2UpdateQueryTargetNameMatcher
    
    #region Db2UpdateStatementMatcher    
    /// <summary>
    /// Matcher for a whole Db2UpdateStatement with five properties in the order UpdateStart,
    /// TargetTable, IncludeColumns, SetClause, UpdateOptions. Match, MultiMatchCompound and
    /// GenerateMatchinePattern all follow this same order.
    /// </summary>
    public class Db2UpdateStatementMatcher : BaseTypeMatcher
    {
    	
    	IMatcher UpdateStartPropMatcher;
    	/// <summary>
    	/// TargetTable and UpdateOptions are collections on the node, so they take sequence
    	/// matchers rather than a single-node matcher.
    	/// </summary>
    	ISeqMatcher<ISqlUpdateTarget>TargetTablePropMatcher;
    	/// <summary>
    	/// IncludeColumns is optional on the node, so its matcher also records whether a pattern
    	/// was specified for it at all.
    	/// </summary>
    	OptionMatcher IncludeColumnsPropMatcher;
    	IMatcher SetClausePropMatcher;
    	ISeqMatcher<SqlUpdateOption>UpdateOptionsPropMatcher;
    	
    /// <summary>
    /// Stores the five sub-matchers as given. Nothing is checked here, so a null one surfaces only
    /// when a later method calls it.
    /// </summary>
    public Db2UpdateStatementMatcher(IMatcher UpdateStartPropMatcher, ISeqMatcher<ISqlUpdateTarget>TargetTablePropMatcher, OptionMatcher IncludeColumnsPropMatcher, IMatcher SetClausePropMatcher, ISeqMatcher<SqlUpdateOption>UpdateOptionsPropMatcher)
    {    	
    	this.UpdateStartPropMatcher = UpdateStartPropMatcher;
    	this.TargetTablePropMatcher = TargetTablePropMatcher;
    	this.IncludeColumnsPropMatcher = IncludeColumnsPropMatcher;
    	this.SetClausePropMatcher = SetClausePropMatcher;
    	this.UpdateOptionsPropMatcher = UpdateOptionsPropMatcher;
    }
    
		/// <summary>
		/// Single-result match: each property result is checked and, if it failed, returned
		/// directly so the caller sees that property's own failure. Successes are folded into
		/// result with Combine. For example, if UpdateStart matches but TargetTable fails, the
		/// TargetTable result is returned and the other three properties are never examined.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is Db2UpdateStatement)
			{
				/*sequence*/
		        var temp_Db2UpdateStatement	= ((Db2UpdateStatement)compound);
				// Starts from a success built with new MatchResult(true) so every property result
				// has something to be combined into.
				var result = (new MatchResult(true));
				var match_UpdateStart = this.UpdateStartPropMatcher.MatchCompound(temp_Db2UpdateStatement.UpdateStart);
				if(!match_UpdateStart.Success) return match_UpdateStart;
				result = result.Combine(match_UpdateStart);
				// The sequence matcher receives 0 and the whole TargetTable collection through
				// Match, unlike the single-node MatchCompound used for UpdateStart.
				var match_TargetTable = this.TargetTablePropMatcher.Match(0, temp_Db2UpdateStatement.TargetTable);
				if(!match_TargetTable.Success) return match_TargetTable;
				result = result.Combine(match_TargetTable);
				IMatchResult match_IncludeColumns = null;
				// Present and specified delegates to the inner matcher, and absent and unspecified
				// succeeds. An IncludeColumns value with no specified pattern, or a specified
				// pattern with no value, fails.
				if (temp_Db2UpdateStatement.IncludeColumns.HasValue && IncludeColumnsPropMatcher.Specified) {
					match_IncludeColumns = IncludeColumnsPropMatcher.Matcher.MatchCompound(temp_Db2UpdateStatement.IncludeColumns.Value);
				} else if (!temp_Db2UpdateStatement.IncludeColumns.HasValue && !IncludeColumnsPropMatcher.Specified) {
					match_IncludeColumns = new MatchResult(true);
				} else {
					// This failure is returned by the check below, so SetClause and UpdateOptions
					// are skipped.
					match_IncludeColumns = MatchResult.Fail;            	
				}
				if(!match_IncludeColumns.Success) return match_IncludeColumns;
				result = result.Combine(match_IncludeColumns);
				var match_SetClause = this.SetClausePropMatcher.MatchCompound(temp_Db2UpdateStatement.SetClause);
				if(!match_SetClause.Success) return match_SetClause;
				result = result.Combine(match_SetClause);
				var match_UpdateOptions = this.UpdateOptionsPropMatcher.Match(0, temp_Db2UpdateStatement.UpdateOptions);
				if(!match_UpdateOptions.Success) return match_UpdateOptions;
				result = result.Combine(match_UpdateOptions);

				return result;
			}
			// A node of another type is not an error, just a failed match.
			return MatchResult.Fail;
		}
		/// <summary>
		/// Backtracking version of Match with one nested loop per property, each seeded with the
		/// previous step's result. The output is the product of every step's alternatives. With two
		/// UpdateStart results and one match per later step, two results are yielded. A step that
		/// yields nothing for a branch ends that branch.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			// Each loop level reassigns this before opening the next level, so values written by
			// deeper loops never reach a sibling branch.
			var temp_0001 = currBs;
			
			if (compound is Db2UpdateStatement)
			{
				/*sequence*/
		        var temp_Db2UpdateStatement	= ((Db2UpdateStatement)compound);
				// UpdateStart is required and opens the chain from currBs.
				foreach (IMatchResult r1 in  UpdateStartPropMatcher.MultiMatchCompound(temp_Db2UpdateStatement.UpdateStart, temp_0001, ctxt)) 
				{
					temp_0001 = r1;
					foreach (IMatchResult r2 in  TargetTablePropMatcher.MultiMatch(0, temp_Db2UpdateStatement.TargetTable, temp_0001, ctxt)) 
					{
						temp_0001 = r2;
						// The two IncludeColumns branches differ only in where r3 comes from. The
						// SetClause and UpdateOptions loops inside them are identical and must be
						// changed together.
						if(temp_Db2UpdateStatement.IncludeColumns.HasValue && IncludeColumnsPropMatcher.Specified) {					
							foreach (IMatchResult r3 in IncludeColumnsPropMatcher.Matcher.MultiMatchCompound(temp_Db2UpdateStatement.IncludeColumns.Value, temp_0001, ctxt)) 
							{
								temp_0001 = r3;
								foreach (IMatchResult r4 in  SetClausePropMatcher.MultiMatchCompound(temp_Db2UpdateStatement.SetClause, temp_0001, ctxt)) 
								{
									temp_0001 = r4;
									foreach (IMatchResult r5 in  UpdateOptionsPropMatcher.MultiMatch(0, temp_Db2UpdateStatement.UpdateOptions, temp_0001, ctxt)) 
									{
										temp_0001 = r5;
										yield return temp_0001;
									}          
								}          
							}              
						} else if (!temp_Db2UpdateStatement.IncludeColumns.HasValue && !IncludeColumnsPropMatcher.Specified) {
							foreach (IMatchResult r3 in  MatchResult.SingleElementSequence(temp_0001)) 
							{
								temp_0001 = r3;
								foreach (IMatchResult r4 in  SetClausePropMatcher.MultiMatchCompound(temp_Db2UpdateStatement.SetClause, temp_0001, ctxt)) 
								{
									temp_0001 = r4;
									foreach (IMatchResult r5 in  UpdateOptionsPropMatcher.MultiMatch(0, temp_Db2UpdateStatement.UpdateOptions, temp_0001, ctxt)) 
									{
										temp_0001 = r5;
										yield return temp_0001;
									}          
								}          
							}          
						} else {
							// The mismatch depends on neither r1 nor r2, so this is reached on the
							// first pair and the method yields nothing.
							yield break;
						}					          
					}          
				}              
			}
		}
		
		
		/// <summary>
		/// Writes (Db2UpdateStatement _: ((@`_.UpdateStart` :A)&amp;(@`_.TargetTable`
		/// :B)&amp;...)), one parenthesised, &amp;-joined part per property, in matching order.
		/// </summary>
		public override void GenerateMatchinePattern (StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("Db2UpdateStatement ");
			builder.Append("_");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.UpdateStart` :");
			UpdateStartPropMatcher.GenerateMatchinePattern(builder);	
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.TargetTable` :");
			TargetTablePropMatcher.GenerateMatchinePattern(builder);	
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.IncludeColumns` :");
			IncludeColumnsPropMatcher.GenerateMatchinePattern(builder);	
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.SetClause` :");
			SetClausePropMatcher.GenerateMatchinePattern(builder);	
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.UpdateOptions` :");
			UpdateOptionsPropMatcher.GenerateMatchinePattern(builder);	
			builder.Append(")");									
			builder.Append(")");
			builder.Append(")");
			return;
		}
    }
    #endregion Db2UpdateStatementMatcher
    
    #region Db2UpdateTargetNameMatcher    
    /// <summary>
    /// Matcher for Db2UpdateTargetName: a required NameTarget, then two optional properties,
    /// PeriodClause and AsCorrelationName, each with its own OptionMatcher.
    /// </summary>
    public class Db2UpdateTargetNameMatcher : BaseTypeMatcher
    {
    	
    	IMatcher NameTargetPropMatcher;
    	OptionMatcher PeriodClausePropMatcher;
    	OptionMatcher AsCorrelationNamePropMatcher;
    	
    public Db2UpdateTargetNameMatcher(IMatcher NameTargetPropMatcher, OptionMatcher PeriodClausePropMatcher, OptionMatcher AsCorrelationNamePropMatcher)
    {    	
    	this.NameTargetPropMatcher = NameTargetPropMatcher;
    	this.PeriodClausePropMatcher = PeriodClausePropMatcher;
    	this.AsCorrelationNamePropMatcher = AsCorrelationNamePropMatcher;
    }
    
		/// <summary>
		/// Same early-return sequence as the statement matcher: NameTarget, then PeriodClause, then
		/// AsCorrelationName. Each optional property needs its present/specified pairing to agree.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is Db2UpdateTargetName)
			{
				/*sequence*/
		        var temp_Db2UpdateTargetName	= ((Db2UpdateTargetName)compound);
				var result = (new MatchResult(true));
				var match_NameTarget = this.NameTargetPropMatcher.MatchCompound(temp_Db2UpdateTargetName.NameTarget);
				if(!match_NameTarget.Success) return match_NameTarget;
				result = result.Combine(match_NameTarget);
				IMatchResult match_PeriodClause = null;
				if (temp_Db2UpdateTargetName.PeriodClause.HasValue && PeriodClausePropMatcher.Specified) {
					match_PeriodClause = PeriodClausePropMatcher.Matcher.MatchCompound(temp_Db2UpdateTargetName.PeriodClause.Value);
				} else if (!temp_Db2UpdateTargetName.PeriodClause.HasValue && !PeriodClausePropMatcher.Specified) {
					match_PeriodClause = new MatchResult(true);
				} else {
					match_PeriodClause = MatchResult.Fail;            	
				}
				if(!match_PeriodClause.Success) return match_PeriodClause;
				result = result.Combine(match_PeriodClause);
				IMatchResult match_AsCorrelationName = null;
				// Here AsCorrelationName is read through the node cast to SqlUpdateTarget, while
				// MultiMatchCompound reads it directly from Db2UpdateTargetName.
				if (((SqlUpdateTarget)temp_Db2UpdateTargetName).AsCorrelationName.HasValue && AsCorrelationNamePropMatcher.Specified) {
					match_AsCorrelationName = AsCorrelationNamePropMatcher.Matcher.MatchCompound(((SqlUpdateTarget)temp_Db2UpdateTargetName).AsCorrelationName.Value);
				} else if (!((SqlUpdateTarget)temp_Db2UpdateTargetName).AsCorrelationName.HasValue && !AsCorrelationNamePropMatcher.Specified) {
					match_AsCorrelationName = new MatchResult(true);
				} else {
					match_AsCorrelationName = MatchResult.Fail;            	
				}
				if(!match_AsCorrelationName.Success) return match_AsCorrelationName;
				result = result.Combine(match_AsCorrelationName);

				return result;
			}
			return MatchResult.Fail;
		}
		/// <summary>
		/// Enumerates NameTarget results, then PeriodClause, then AsCorrelationName, yielding one
		/// result per complete path. The two optional properties give four present/absent cases.
		/// For example, a node with a period clause but no correlation name matches only when the
		/// period matcher is specified and the correlation matcher is not.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var temp_0001 = currBs;
			
			if (compound is Db2UpdateTargetName)
			{
				/*sequence*/
		        var temp_Db2UpdateTargetName	= ((Db2UpdateTargetName)compound);
				foreach (IMatchResult r1 in  NameTargetPropMatcher.MultiMatchCompound(temp_Db2UpdateTargetName.NameTarget, temp_0001, ctxt)) 
				{
					temp_0001 = r1;
					// A mismatch inside this branch, at the correlation-name step, also ends the
					// whole method rather than just this r2.
					if(temp_Db2UpdateTargetName.PeriodClause.HasValue && PeriodClausePropMatcher.Specified) {					
						foreach (IMatchResult r2 in PeriodClausePropMatcher.Matcher.MultiMatchCompound(temp_Db2UpdateTargetName.PeriodClause.Value, temp_0001, ctxt)) 
						{
							temp_0001 = r2;
							if(temp_Db2UpdateTargetName.AsCorrelationName.HasValue && AsCorrelationNamePropMatcher.Specified) {					
								foreach (IMatchResult r3 in AsCorrelationNamePropMatcher.Matcher.MultiMatchCompound(temp_Db2UpdateTargetName.AsCorrelationName.Value, temp_0001, ctxt)) 
								{
									temp_0001 = r3;
									yield return temp_0001;
								}
							} else if (!temp_Db2UpdateTargetName.AsCorrelationName.HasValue && !AsCorrelationNamePropMatcher.Specified) {
								foreach (IMatchResult r3 in  MatchResult.SingleElementSequence(temp_0001)) 
								{
									temp_0001 = r3;
									yield return temp_0001;
								}
							} else {
								yield break;
							}					          
						}              
					} else if (!temp_Db2UpdateTargetName.PeriodClause.HasValue && !PeriodClausePropMatcher.Specified) {
						// The absent-period branch repeats the correlation-name step line for
						// line, so a change to that step must be made in both branches.
						foreach (IMatchResult r2 in  MatchResult.SingleElementSequence(temp_0001)) 
						{
							temp_0001 = r2;
							if(temp_Db2UpdateTargetName.AsCorrelationName.HasValue && AsCorrelationNamePropMatcher.Specified) {					
								foreach (IMatchResult r3 in AsCorrelationNamePropMatcher.Matcher.MultiMatchCompound(temp_Db2UpdateTargetName.AsCorrelationName.Value, temp_0001, ctxt)) 
								{
									temp_0001 = r3;
									yield return temp_0001;
								}
							} else if (!temp_Db2UpdateTargetName.AsCorrelationName.HasValue && !AsCorrelationNamePropMatcher.Specified) {
								foreach (IMatchResult r3 in  MatchResult.SingleElementSequence(temp_0001)) 
								{
									temp_0001 = r3;
									yield return temp_0001;
								}
							} else {
								yield break;
							}					          
						}          
					} else {
						// A PeriodClause mismatch ends the enumeration before the correlation name
						// is examined.
						yield break;
					}					          
				}              
			}
		}
		
		
		public override void GenerateMatchinePattern (StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("Db2UpdateTargetName ");
			builder.Append("_");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.NameTarget` :");
			NameTargetPropMatcher.GenerateMatchinePattern(builder);	
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.PeriodClause` :");
			PeriodClausePropMatcher.GenerateMatchinePattern(builder);	
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.AsCorrelationName` :");
			AsCorrelationNamePropMatcher.GenerateMatchinePattern(builder);	
			builder.Append(")");									
			builder.Append(")");
			builder.Append(")");
			return;
		}
    }
    #endregion Db2UpdateTargetNameMatcher
    
    #region Db2UpdateTargetOnlyMatcher    
    /// <summary>
    /// Matcher for Db2UpdateTargetOnly: a required Name plus the optional correlation name, handled
    /// like the query-target matcher above.
    /// </summary>
    public class Db2UpdateTargetOnlyMatcher : BaseTypeMatcher
    {
    	
    	IMatcher NamePropMatcher;
    	OptionMatcher AsCorrelationNamePropMatcher;
    	
    public Db2UpdateTargetOnlyMatcher(IMatcher NamePropMatcher, OptionMatcher AsCorrelationNamePropMatcher)
    {    	
    	this.NamePropMatcher = NamePropMatcher;
    	this.AsCorrelationNamePropMatcher = AsCorrelationNamePropMatcher;
    }
    
		/// <summary>
		/// Returns the Name result itself if it fails. Otherwise it combines that result with the
		/// correlation-name outcome, where only agreeing present/specified pairs succeed.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is Db2UpdateTargetOnly)
			{
				/*sequence*/
		        var temp_Db2UpdateTargetOnly	= ((Db2UpdateTargetOnly)compound);
				var result = (new MatchResult(true));
				var match_Name = this.NamePropMatcher.MatchCompound(temp_Db2UpdateTargetOnly.Name);
				if(!match_Name.Success) return match_Name;
				result = result.Combine(match_Name);
				IMatchResult match_AsCorrelationName = null;
				if (temp_Db2UpdateTargetOnly.AsCorrelationName.HasValue && AsCorrelationNamePropMatcher.Specified) {
					match_AsCorrelationName = AsCorrelationNamePropMatcher.Matcher.MatchCompound(temp_Db2UpdateTargetOnly.AsCorrelationName.Value);
				} else if (!temp_Db2UpdateTargetOnly.AsCorrelationName.HasValue && !AsCorrelationNamePropMatcher.Specified) {
					match_AsCorrelationName = new MatchResult(true);
				} else {
					match_AsCorrelationName = MatchResult.Fail;            	
				}
				if(!match_AsCorrelationName.Success) return match_AsCorrelationName;
				result = result.Combine(match_AsCorrelationName);

				return result;
			}
			return MatchResult.Fail;
		}
		/// <summary>
		/// Yields results only when the correlation-name pairing agrees; each Name alternative may
		/// then be multiplied by the correlation matcher's alternatives.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var temp_0001 = currBs;
			
			if (compound is Db2UpdateTargetOnly)
			{
				/*sequence*/
		        var temp_Db2UpdateTargetOnly	= ((Db2UpdateTargetOnly)compound);
				foreach (IMatchResult r1 in  NamePropMatcher.MultiMatchCompound(temp_Db2UpdateTargetOnly.Name, temp_0001, ctxt)) 
				{
					temp_0001 = r1;
					if(temp_Db2UpdateTargetOnly.AsCorrelationName.HasValue && AsCorrelationNamePropMatcher.Specified) {					
						foreach (IMatchResult r2 in AsCorrelationNamePropMatcher.Matcher.MultiMatchCompound(temp_Db2UpdateTargetOnly.AsCorrelationName.Value, temp_0001, ctxt)) 
						{
							temp_0001 = r2;
							yield return temp_0001;
						}
					} else if (!temp_Db2UpdateTargetOnly.AsCorrelationName.HasValue && !AsCorrelationNamePropMatcher.Specified) {
						foreach (IMatchResult r2 in  MatchResult.SingleElementSequence(temp_0001)) 
						{
							temp_0001 = r2;
							yield return temp_0001;
						}
					} else {
						// Reached on a mismatch; it ends the method with no results.
						yield break;
					}					          
				}              
			}
		}
		
		
		/// <summary>
		/// Produces (Db2UpdateTargetOnly _: ((@`_.Name` :N)&amp;(@`_.AsCorrelationName` :C))) for
		/// sub-patterns N and C.
		/// </summary>
		public override void GenerateMatchinePattern (StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("Db2UpdateTargetOnly ");
			builder.Append("_");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Name` :");
			NamePropMatcher.GenerateMatchinePattern(builder);	
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.AsCorrelationName` :");
			AsCorrelationNamePropMatcher.GenerateMatchinePattern(builder);	
			builder.Append(")");									
			builder.Append(")");
			builder.Append(")");
			return;
		}
    }
    #endregion Db2UpdateTargetOnlyMatcher
    
    #region Db2UpdateFetchOptionMatcher    
    /// <summary>
    /// Matcher for Db2UpdateFetchOption. Its one property, FetchClause, is handed whole to a single
    /// sub-matcher.
    /// </summary>
    public class Db2UpdateFetchOptionMatcher : BaseTypeMatcher
    {
    	
    	IMatcher FetchClausePropMatcher;
    	
    public Db2UpdateFetchOptionMatcher(IMatcher FetchClausePropMatcher)
    {    	
    	this.FetchClausePropMatcher = FetchClausePropMatcher;
    }
    
		/// <summary>
		/// With one property, the outcome is either the FetchClause result combined into a fresh
		/// success or, if it failed, that result itself.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is Db2UpdateFetchOption)
			{
				/*sequence*/
		        var temp_Db2UpdateFetchOption	= ((Db2UpdateFetchOption)compound);
				var result = (new MatchResult(true));
				var match_FetchClause = this.FetchClausePropMatcher.MatchCompound(temp_Db2UpdateFetchOption.FetchClause);
				if(!match_FetchClause.Success) return match_FetchClause;
				result = result.Combine(match_FetchClause);

				return result;
			}
			return MatchResult.Fail;
		}
		/// <summary>
		/// Passes each FetchClause result straight through, so this yields as many results as the
		/// FetchClause matcher yields for this node.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var temp_0001 = currBs;
			
			if (compound is Db2UpdateFetchOption)
			{
				/*sequence*/
		        var temp_Db2UpdateFetchOption	= ((Db2UpdateFetchOption)compound);
				foreach (IMatchResult r1 in  FetchClausePropMatcher.MultiMatchCompound(temp_Db2UpdateFetchOption.FetchClause, temp_0001, ctxt)) 
				{
					temp_0001 = r1;
					yield return temp_0001;
				}              
			}
		}
		
		
		/// <summary>
		/// Output form: (Db2UpdateFetchOption _: ((@`_.FetchClause` :F))).
		/// </summary>
		public override void GenerateMatchinePattern (StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("Db2UpdateFetchOption ");
			builder.Append("_");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.FetchClause` :");
			FetchClausePropMatcher.GenerateMatchinePattern(builder);	
			builder.Append(")");									
			builder.Append(")");
			builder.Append(")");
			return;
		}
    }
    #endregion Db2UpdateFetchOptionMatcher
    
    #region Db2UpdateNoWaitOptionMatcher    
    public partial class Db2UpdateNoWaitOptionMatcher : BaseTypeMatcher
    {
    	
    	/// <summary>
    	/// Sub-matcher for the NoWait property, set once by the constructor below.
    	/// </summary>
    	IMatcher NoWaitPropMatcher;
    	
    public Db2UpdateNoWaitOptionMatcher(IMatcher NoWaitPropMatcher)
    {    	
    	this.NoWaitPropMatcher = NoWaitPropMatcher;
    }
    }
    #endregion Db2UpdateNoWaitOptionMatcher
    }
}
