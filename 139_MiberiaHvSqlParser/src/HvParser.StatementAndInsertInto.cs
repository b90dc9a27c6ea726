/*
 * Extends the inherited SQL parser with more grammar rules. Each rule takes a token fragment,
 * allocates a cursor on it and matches tokens or calls sub-rules on child fragments. A rule
 * returns an AST node built by a Create* factory, or resets the cursor to its start index and
 * returns null. Statement and SelectBodyOption try their own alternatives in a fixed order and
 * fall back to the base rule. InsertIntoBody runs a step-driven loop that backtracks over its
 * optional TABLE keyword and partition clause and over the OVERWRITE/INTO choice.
 */
using System;
using System.Collections.Generic;

using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Common.Tools.Parser;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Hv.Sql.Ast;

#pragma warning disable 0162
#pragma warning disable 1591
#pragma warning disable 0219

namespace Miberia.Hv.Sql.Parser
{
	public partial class HvParser : AnsiSql.Parser.SqlParser
	{
		/// <summary>
		/// PartitionClause = PARTITION "(" Expression { "," Expression } ")" [ IfNotExists ].
		/// </summary>
		protected virtual HvPartitionClause PartitionClause(  in Fragment<Token> s )
		{
			// Parses PARTITION ( expr, expr, … ) with an optional IF NOT EXISTS after it. Any
			// failure before the closing parenthesis resets to the start index and returns null.
			CursorForFragment<Token> c;
			int __P_c_Index = 0;
			Token __P_c_PARTITION=null;
			Token __P_c_LPAR=null;
			IList<SqlExpr> __P_c_Specification=null;
			IList<Token> __P_c_Unrecognized=null;
			Token __P_c_RPAR=null;
			// The IF NOT EXISTS result keeps its prior value (null) in __pOpt_if_not_exists. It is
			// put back when the optional part does not match, so the node then gets null there.
			SqlIfNotExists __LD_opt_if_not_exists=null, __P_c_Not=null;
			SqlIfNotExists __pOpt_if_not_exists=__P_c_Not;

			if ( s.Alloc( out c ))
			{
				// Saved so every failure path can reset the cursor to where this rule began.
				__P_c_Index = c.RootIndex;
				if ( !c.MoveNext() ) { c.Reset( __P_c_Index ); return null; }

				if (!(c.Value != null &&  c.Value.MλMatch( AnsiSql.Parser.Tokens._PARTITION, this, default( Matcher.RObjectType ) ))) { Failed( c.Value ); c.Reset( __P_c_Index ); return null; }
				Matched( c.Value ); __P_c_PARTITION = c.Value;
				if ( !c.MoveNext() ) { c.Reset( __P_c_Index ); return null; }

				if (!(c.Value != null &&  c.Value.MλMatch( AnsiSql.Parser.Tokens._LPAR, this, default( Matcher.RObjectType ) ))) { Failed( c.Value ); c.Reset( __P_c_Index ); return null; }
				Matched( c.Value ); __P_c_LPAR = c.Value;

				c.Save();
				Fragment<Token> __f = c.CreateFragment();
				// Parses one or more comma-separated expressions, with at least 1 and at most
				// Int32.MaxValue items. The items go into __P_c_Specification, and tokens skipped
				// by ColumnsValuesRecovery go into __P_c_Unrecognized. If the list fails, the
				// child fragment is rolled back and the whole clause fails.
				if ( Seq<SqlExpr, HvParser, SqlArgument>( this, ref __f, ( p, s2 ) => p.Expression( ref s2 ), AnsiSql.Parser.Tokens._COMMA, ColumnsValuesRecovery, SqlArgument.Factory, ref __P_c_Specification, ref __P_c_Unrecognized, false, 1, Int32.MaxValue ).IsFail() )
				{ c.Rollback(); c.Reset( __P_c_Index ); return null; }
				// Sync pulls the list's consumed tokens into this cursor before MoveNext reads the
				// token after the list, which must be ")".
				c.Sync(); c.Commit();
				if ( !c.MoveNext() ) { c.Reset( __P_c_Index ); return null; }

				if (!(c.Value != null &&  c.Value.MλMatch( AnsiSql.Parser.Tokens._RPAR, this, default( Matcher.RObjectType ) ))) { Failed( c.Value ); c.Reset( __P_c_Index ); return null; }
				Matched( c.Value ); __P_c_RPAR = c.Value;

				// Optional IF NOT EXISTS
				c.Save();
				__pOpt_if_not_exists = __P_c_Not;
				c.Save();
				__f = c.CreateFragment();
				// IfNotExists runs on its own child fragment, so a miss consumes nothing. On
				// success the clause is built at once with the IF NOT EXISTS node.
				__LD_opt_if_not_exists = IfNotExists( ref __f );
				if ( !__LD_opt_if_not_exists.IsFail() )
				{
					c.Sync(); c.Commit();
					__P_c_Not = __LD_opt_if_not_exists;
					c.SyncParent();
					return CreatePartitionClause ( __P_c_PARTITION, __P_c_LPAR, __P_c_Specification, __P_c_Unrecognized, __P_c_RPAR, __P_c_Not );
				}
				c.Rollback();
			}
			else
			{ c.Reset( __P_c_Index ); return null; }
			// Reached only when IF NOT EXISTS did not match. The cursor goes back to just after
			// ")" and the clause is built without that part.
			c.Restore();
			__P_c_Not = __pOpt_if_not_exists;
			c.SyncParent();
			return CreatePartitionClause ( __P_c_PARTITION, __P_c_LPAR, __P_c_Specification, __P_c_Unrecognized, __P_c_RPAR, __P_c_Not );
		}


		#region InsertIntoBody
		/// <summary>
		/// InsertIntoBody = ( OVERWRITE | INTO ) [ TABLE ] InsertionTarget [ PartitionClause ] InsertIntoValues.
		/// </summary>
		protected override SqlInsertIntoBody InsertIntoBody(  in Fragment<Token> s )
		{
			// Step codes for the loop below. Failure has no case label and ends in the default
			// branch.
			const int ModeMatched = 0;
			const int TargetClause = 1;
			const int ValuesClause = 2;
			const int RetryWithoutPartition = 3;
			const int RetryWithoutTable = 4;
			const int RetryWithInto = 5;
			const int Failure = 6;

			CursorForFragment<Token> c;
			// Flag bits: 1 means the partition clause has already been dropped once, 2 means
			// parsing without TABLE is already tried or no token followed the mode, and 4 means
			// INTO has already been tried as the mode.
			uint __LDFlag=0;
			int __P_c_Index = 0;
			Token __P_c_Mode=null;
			Token __P_c_Table=null;
			SqlInsertionTarget __LD_Target=null, __P_c_Target=null;
			HvPartitionClause __LD_PartitionClause=null, __P_c_Partitions=null;
			SqlInsertIntoValues __LD_Values=null, __P_c_Values=null;
			HvPartitionClause __pOpt_PartitionClause=__P_c_Partitions;
			Token __pOpt_TABLE=__P_c_Table;
			Fragment<Token> __f;
			int __step;

			if ( !s.Alloc( out c ))
			{
				// With no cursor available, the parse goes straight to Failure.
				__step = Failure;
			}
			else
			{
				__P_c_Index = c.RootIndex;
				if ( !c.MoveNext() )
				{
					__step = Failure;
				}
				else
				{
					c.Save();
					// OVERWRITE is tested first. Otherwise the same current token is checked again
					// for INTO in RetryWithInto.
					if ( c.Value != null &&  c.Value.MλMatch( AnsiSql.Parser.Tokens._OVERWRITE, this, default( Matcher.RObjectType ) ))
					{ Matched( c.Value ); __step = ModeMatched; }
					else
					{ Failed( c.Value ); __step = RetryWithInto; }
				}
			}

			while ( true )
			{
				switch ( __step )
				{
					// Records OVERWRITE or INTO as the mode, then tries the optional TABLE keyword
					// after a save point.
					case ModeMatched:
						__P_c_Mode = c.Value;
						c.Save();
						if ( !c.MoveNext() )
						{
							// No token after the mode: bit 2 is set so that a later target failure
							// does not retry without TABLE and goes on to RetryWithInto.
							__LDFlag |= 2;
						}
						else
						{
							__LDFlag &= ~2u;
							__pOpt_TABLE = __P_c_Table;
							// A token other than TABLE is not an error. RetryWithoutTable restores
							// to before that token and parses the target from there.
							if (!(c.Value != null &&  c.Value.MλMatch( AnsiSql.Parser.Tokens._TABLE, this, default( Matcher.RObjectType ) )))
							{ Failed( c.Value ); __step = RetryWithoutTable; break; }
							Matched( c.Value );
							__P_c_Table = c.Value;
						}
						__step = TargetClause;
						break;

					// Parses the insertion target. If it fails, the parse retries with TABLE
					// treated as absent, so in "INTO TABLE …" the TABLE token is then handed to
					// InsertionTarget.
					case TargetClause:
						c.Save();
						__f = c.CreateFragment();
						__LD_Target = this.InsertionTarget( ref __f );
						if ( __LD_Target.IsFail() )
						{ c.Rollback(); __step = RetryWithoutTable; break; }
						c.Sync(); c.Commit();
						__P_c_Target = __LD_Target;

						// Optional partition clause
						c.Save();
						// Clearing bit 1 gives a fresh chance to retry without the partition
						// clause for this target.
						__LDFlag &= ~1u;
						__pOpt_PartitionClause = __P_c_Partitions;
						c.Save();
						__f = c.CreateFragment();
						__LD_PartitionClause = this.PartitionClause( in __f );
						// A missing or malformed partition clause is handled in
						// RetryWithoutPartition, which goes on to the values with no partition.
						if ( __LD_PartitionClause.IsFail() )
						{ c.Rollback(); __step = RetryWithoutPartition; break; }
						c.Sync(); c.Commit();
						__P_c_Partitions = __LD_PartitionClause;
						__step = ValuesClause;
						break;

					// Parses the inserted values. This is the only way out of the loop with a
					// built node.
					case ValuesClause:
						c.Save();
						__f = c.CreateFragment();
						__LD_Values = this.InsertIntoValues( ref __f );
						if ( !__LD_Values.IsFail() )
						{
							c.Sync(); c.Commit();
							__P_c_Values = __LD_Values;
							c.SyncParent();
							return CreateInsertIntoBody( __P_c_Mode, __P_c_Table, __P_c_Target, __P_c_Partitions, __P_c_Values );
						}
						// A values failure first retries without the partition clause. Example: in
						// "INTO t PARTITION (p) x", the values fail at x, the cursor is restored
						// to before PARTITION, and the values are tried from PARTITION. If that
						// fails too, the retry steps fall back to RetryWithoutTable.
						c.Rollback();
						__step = RetryWithoutPartition;
						break;

					// The first visit drops the partition clause (restoring its prior value, null)
					// and retries the values. The second visit gives up on this target and backs
					// off to the TABLE choice.
					case RetryWithoutPartition:
						if ( (__LDFlag & 1) == 0 )
						{
							__LDFlag |= 1;
							c.Restore();
							__P_c_Partitions = __pOpt_PartitionClause;
							__step = ValuesClause;
							break;
						}
						c.Rollback();
						__step = RetryWithoutTable;
						break;

					// The first visit restores to the save point after the mode and retries the
					// target without TABLE. Once that is used up, the parse backs off to the mode
					// choice.
					case RetryWithoutTable:
						if ( (__LDFlag & 2) == 0 )
						{
							c.Restore();
							__LDFlag |= 2;
							__P_c_Table = __pOpt_TABLE;
							__step = TargetClause;
							break;
						}
						c.Rollback();
						c.Restore();
						__step = RetryWithInto;
						break;

					// INTO is tried at most once, on the token that failed as OVERWRITE. If it has
					// already been tried or does not match, the whole body fails.
					case RetryWithInto:
						if ( (__LDFlag & 4) == 0 )
						{
							__LDFlag |= 4;
							if ( c.Value != null &&  c.Value.MλMatch( AnsiSql.Parser.Tokens._INTO, this, default( Matcher.RObjectType ) ))
							{ Matched( c.Value ); __step = ModeMatched; break; }
							Failed( c.Value );
						}
						c.Rollback();
						__step = Failure;
						break;

					// Failure and any unknown step reset to the start index and return null.
					default:
						c.Reset( __P_c_Index );
						return null;
				}
			}
		}
		#endregion


		/// <summary>
		/// Statement = InsertFromClause
		/// 	| LoadData
		/// 	| UseDatabase
		/// 	| SetStatement
		/// 	| AnalyzeTable
		/// 	| Refresh
		/// 	| InvalidateMetadata
		/// 	| ShowPartitions
		/// 	| Describe
		/// 	| ComputeStats
		/// 	| base Statement.
		/// </summary>
		protected override ISqlTopLevelStatement Statement(  in Fragment<Token> s, bool isNested )
		{
			CursorForFragment<Token> c;
			int __P_c_Index = 0;
			Fragment<Token> __f;

			// Each alternative allocates a new cursor from s, so each starts at the same position.
			// The first one that parses wins, so InsertFromClause is tried before the others.
			HvInsertFromClause __P_c_Insert=null;
			if ( s.Alloc( out c ))
			{
				__P_c_Index = c.RootIndex;
				c.Save();
				__f = c.CreateFragment();
				__P_c_Insert = this.InsertFromClause( in __f );
				if ( __P_c_Insert.IsFail() )
				{ c.Rollback(); }
				else
				{ c.Sync(); c.Commit(); c.SyncParent(); return __P_c_Insert; }
			}
			c.Reset( __P_c_Index );

			HvLoadData __P_c_LoadData=null;
			if ( s.Alloc( out c ))
			{
				__P_c_Index = c.RootIndex;
				c.Save();
				__f = c.CreateFragment();
				__P_c_LoadData = this.LoadData( in __f );
				if ( __P_c_LoadData.IsFail() )
				{ c.Rollback(); }
				else
				{ c.Sync(); c.Commit(); c.SyncParent(); return __P_c_LoadData; }
			}
			c.Reset( __P_c_Index );

			HvUseDatabase __P_c_Use=null;
			if ( s.Alloc( out c ))
			{
				__P_c_Index = c.RootIndex;
				c.Save();
				__f = c.CreateFragment();
				__P_c_Use = this.UseDatabase( in __f );
				if ( __P_c_Use.IsFail() )
				{ c.Rollback(); }
				else
				{ c.Sync(); c.Commit(); c.SyncParent(); return __P_c_Use; }
			}
			c.Reset( __P_c_Index );

			HvSetStatement __P_c_Set=null;
			if ( s.Alloc( out c ))
			{
				__P_c_Index = c.RootIndex;
				c.Save();
				__f = c.CreateFragment();
				__P_c_Set = this.SetStatement( in __f );
				if ( __P_c_Set.IsFail() )
				{ c.Rollback(); }
				else
				{ c.Sync(); c.Commit(); c.SyncParent(); return __P_c_Set; }
			}
			c.Reset( __P_c_Index );

			HvAnalyzeTable __P_c_Analyze=null;
			if ( s.Alloc( out c ))
			{
				__P_c_Index = c.RootIndex;
				c.Save();
				__f = c.CreateFragment();
				__P_c_Analyze = this.AnalyzeTable( in __f );
				if ( __P_c_Analyze.IsFail() )
				{ c.Rollback(); }
				else
				{ c.Sync(); c.Commit(); c.SyncParent(); return __P_c_Analyze; }
			}
			c.Reset( __P_c_Index );

			HvRefresh __P_c_Refresh=null;
			if ( s.Alloc( out c ))
			{
				__P_c_Index = c.RootIndex;
				c.Save();
				__f = c.CreateFragment();
				__P_c_Refresh = this.Refresh( in __f );
				if ( __P_c_Refresh.IsFail() )
				{ c.Rollback(); }
				else
				{ c.Sync(); c.Commit(); c.SyncParent(); return __P_c_Refresh; }
			}
			c.Reset( __P_c_Index );

			HvInvalidateMetadata __P_c_Invalidate=null;
			if ( s.Alloc( out c ))
			{
				__P_c_Index = c.RootIndex;
				c.Save();
				__f = c.CreateFragment();
				__P_c_Invalidate = this.InvalidateMetadata( in __f );
				if ( __P_c_Invalidate.IsFail() )
				{ c.Rollback(); }
				else
				{ c.Sync(); c.Commit(); c.SyncParent(); return __P_c_Invalidate; }
			}
			c.Reset( __P_c_Index );

			HvShowPartitions __P_c_ShowPartitions=null;
			if ( s.Alloc( out c ))
			{
				__P_c_Index = c.RootIndex;
				c.Save();
				__f = c.CreateFragment();
				__P_c_ShowPartitions = this.ShowPartitions( in __f );
				if ( __P_c_ShowPartitions.IsFail() )
				{ c.Rollback(); }
				else
				{ c.Sync(); c.Commit(); c.SyncParent(); return __P_c_ShowPartitions; }
			}
			c.Reset( __P_c_Index );

			HvDescribe __P_c_Describe=null;
			if ( s.Alloc( out c ))
			{
				__P_c_Index = c.RootIndex;
				c.Save();
				__f = c.CreateFragment();
				__P_c_Describe = this.Describe( in __f );
				if ( __P_c_Describe.IsFail() )
				{ c.Rollback(); }
				else
				{ c.Sync(); c.Commit(); c.SyncParent(); return __P_c_Describe; }
			}
			c.Reset( __P_c_Index );

			HvComputeStats __P_c_ComputeStats=null;
			if ( s.Alloc( out c ))
			{
				__P_c_Index = c.RootIndex;
				c.Save();
				__f = c.CreateFragment();
				__P_c_ComputeStats = this.ComputeStats( in __f );
				if ( __P_c_ComputeStats.IsFail() )
				{ c.Rollback(); }
				else
				{ c.Sync(); c.Commit(); c.SyncParent(); return __P_c_ComputeStats; }
			}
			c.Reset( __P_c_Index );

			// Used only when none of the rules above parsed. isNested is used only by the base
			// rule.
			return base.Statement( in s, isNested );
		}

		#region UseDatabase
		/// <summary>
		/// UseDatabase = USE Name.
		/// </summary>
		protected virtual HvUseDatabase UseDatabase(  in Fragment<Token> s )
		{
			// Parses USE followed by a name. If the keyword is missing or the name fails, it
			// resets and returns null.
			CursorForFragment<Token> c;
			int __P_c_Index = 0;
			Token __P_c_Use=null;
			SqlName __P_c_Name=null;

			if ( s.Alloc( out c ))
			{
				__P_c_Index = c.RootIndex;
				if ( c.MoveNext() )
				{
					if (!(c.Value != null &&  c.Value.MλMatch( AnsiSql.Parser.Tokens._USE, this, default( Matcher.RObjectType ) )))
					{
						Failed( c.Value );
					}
					else
					{
						Matched( c.Value ); __P_c_Use = c.Value;
						c.Save();
						Fragment<Token> __f = c.CreateFragment();
						__P_c_Name = this.Name( ref __f );
						if ( __P_c_Name.IsFail() )
						{ c.Rollback(); }
						else
						{
							c.Sync(); c.Commit();
							c.SyncParent();
							return CreateUseDatabase( __P_c_Use, __P_c_Name );
						}
					}
				}
			}
			c.Reset( __P_c_Index );
			return null;
		}
		#endregion


		#region InsertFromClause
		/// <summary>
		/// InsertFromClause = From { InsertStatement } .
		/// </summary>
		protected virtual HvInsertFromClause InsertFromClause(  in Fragment<Token> s )
		{
			// Parses a FROM clause followed by any number of insert statements. Zero insert
			// statements still succeeds once FROM has parsed.
			CursorForFragment<Token> c;
			int __P_c_Index = 0;
			SqlFromClause __P_c_From=null;
			SqlInsertStatement __P_c_InsertStatement=null;
			IList<SqlInsertStatement> __P_c_InsertStatements=null;
			int i = 0;

			if ( s.Alloc( out c ))
			{
				__P_c_Index = c.RootIndex;
				c.Save();
				Fragment<Token> __f = c.CreateFragment();
				__P_c_From = this.From( ref __f );
				if ( __P_c_From.IsFail() )
				{
					c.Rollback();
				}
				else
				{
					c.Sync(); c.Commit();
					// i holds the list length after each accepted statement. It stays 0 while the
					// list is null.
					i = __P_c_InsertStatements!=null?__P_c_InsertStatements.Count:0;

					while(true)
					{
						c.Save();
						__f = c.CreateFragment();
						__P_c_InsertStatement = this.InsertStatement( ref __f );
						if ( __P_c_InsertStatement.IsFail() )
						{ c.Rollback(); break; }
						c.Sync(); c.Commit();
						// The list is changed only here. If no insert statement followed FROM,
						// CreateInsertFromClause gets null for the list.
						Zenletia.Matchine.Runtime.MatcherOps.AddBinding<SqlInsertStatement, SqlInsertStatement>( ref __P_c_InsertStatements, __P_c_InsertStatement );
						i = __P_c_InsertStatements!=null?__P_c_InsertStatements.Count:0;
					}
					Zenletia.Matchine.Runtime.MatcherOps.SetLength<SqlInsertStatement>( __P_c_InsertStatements, i );

					c.SyncParent();
					return CreateInsertFromClause( __P_c_From, __P_c_InsertStatements );
				}
			}
			c.Reset( __P_c_Index );
			return null;
		}
		#endregion


		/// <summary>
		/// ExpressionPrefix = "!" | base ExpressionPrefix.
		/// </summary>
		protected override bool? ExpressionPrefix( in Fragment<Token> s, out Token oper )
		{
			// oper is assigned first because it is an out parameter and the base call assigns it
			// again on the fallback path.
			oper=null;
			CursorForFragment<Token> c;
			int __P_c_Index = 0;

			if ( s.Alloc( out c ))
			{
				__P_c_Index = c.RootIndex;
				if ( c.MoveNext() )
				{
					// Only a single "!" token is taken here. Anything else goes to the base prefix
					// rule on the original fragment.
					if (!(c.Value != null &&  c.Value.MλMatch( AnsiSql.Parser.Tokens._EXCLAMATIONMARK, this, default( Matcher.RObjectType ) )))
					{
						Failed( c.Value );
					}
					else
					{
						Matched( c.Value ); oper = c.Value;
						c.SyncParent();
						return true;
					}
				}
			}
			c.Reset( __P_c_Index );
			return base.ExpressionPrefix( in s, out oper );
		}


		/// <summary>
		/// Used by SELECT statements
		/// SelectBodyOption = LateralView
		/// 	| SelectClusterBy
		/// 	| DistributeBy
		/// 	| SortBy
		/// 	| base SelectBodyOption.
		/// </summary>
		protected override SqlSelectBodyClause SelectBodyOption(  in Fragment<Token> s )
		{
			// Tries LATERAL VIEW, CLUSTER BY, DISTRIBUTE BY and SORT BY in that order. Each starts
			// from the same position, and the first match is returned.
			CursorForFragment<Token> c;
			int __P_c_Index = 0;
			Fragment<Token> __f;

			HvLateralView __P_c_LateralView=null;
			if ( s.Alloc( out c ))
			{
				__P_c_Index = c.RootIndex;
				c.Save();
				__f = c.CreateFragment();
				__P_c_LateralView = this.LateralView( in __f );
				if ( __P_c_LateralView.IsFail() )
				{ c.Rollback(); }
				else
				{ c.Sync(); c.Commit(); c.SyncParent(); return __P_c_LateralView; }
			}
			c.Reset( __P_c_Index );

			HvSelectClusterBy __P_c_Cluster=null;
			if ( s.Alloc( out c ))
			{
				__P_c_Index = c.RootIndex;
				c.Save();
				__f = c.CreateFragment();
				__P_c_Cluster = this.SelectClusterBy( in __f );
				if ( __P_c_Cluster.IsFail() )
				{ c.Rollback(); }
				else
				{ c.Sync(); c.Commit(); c.SyncParent(); return __P_c_Cluster; }
			}
			c.Reset( __P_c_Index );

			HvDistributeBy __P_c_Distribute=null;
			if ( s.Alloc( out c ))
			{
				__P_c_Index = c.RootIndex;
				c.Save();
				__f = c.CreateFragment();
				__P_c_Distribute = this.DistributeBy( in __f );
				if ( __P_c_Distribute.IsFail() )
				{ c.Rollback(); }
				else
				{ c.Sync(); c.Commit(); c.SyncParent(); return __P_c_Distribute; }
			}
			c.Reset( __P_c_Index );

			HvSortBy __P_c_Sort=null;
			if ( s.Alloc( out c ))
			{
				__P_c_Index = c.RootIndex;
				c.Save();
				__f = c.CreateFragment();
				__P_c_Sort = this.SortBy( in __f );
				if ( __P_c_Sort.IsFail() )
				{ c.Rollback(); }
				else
				{ c.Sync(); c.Commit(); c.SyncParent(); return __P_c_Sort; }
			}
			c.Reset( __P_c_Index );

			// Used only when none of the four clauses above parsed at this position.
			return base.SelectBodyOption( in s );
		}
	} // HvParser
} // Miberia.Hv.Sql.Parser
