/*
 * Extends the inherited CREATE TABLE option rule with BQ table options: default collation,
 * property options, partitioning, clustering, connections and partition columns, plus the
 * sub-rules these need. Every rule method follows one protocol: it allocates a cursor over the
 * fragment it is given with MλAlloc, remembers the root index, and tests tokens one at a time,
 * reporting each test through MλMatched or MλFailed. It hands each child fragment to a sub-rule
 * between Save and either Commit or Rollback. On success it calls SyncParent and builds the node
 * through a Create factory; on failure it resets the cursor to the root index and returns the
 * type's default, which callers detect with MλIsFail. Optional parts and alternatives are handled
 * by backtracking to saved positions, with bit flags in a local recording which fallback has
 * already been taken so each one is tried only once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using scg = global::System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.BQ.Sql.Ast;
namespace Miberia.BQ.Sql.Parser
{
	public partial class BQParser :Miberia.AnsiSql.Parser.SqlParser
{
	#region Methods

	//CreateTableOption ::= (RefBQ)<DefaultCollate> 
	//                     | (ValBQ)<BQPropertiesOptions> 
	//                     | (RefAnsi)<AsSubqueryClause> 
	//                     | (RefBQ)<PartitionBy> 
	//                     | (RefAnsi)<ClusterBy> 
	//                     | (RefBQ)<WithConnectionTableOption> 
	//                     | (RefBQ)<WithPartitionColumnsTableOption> 
	//                     | (ValBQ)<BQPropertiesOptions> 
	//                     | (RefAnsi)<SqlParser.CreateTableOptions>

	protected override Miberia.AnsiSql.AST.ISqlCreateTableOption CreateTableOptions(in Fragment<Token> s,bool enableRecovery)
	{
		// c is the one cursor for every alternative below; each alternative calls MλAlloc on it
		// again before trying its rule.
		CursorForFragment<Token>   c;
		   c=default(CursorForFragment<Token>);
		// l0 holds the cursor's root index so each failed alternative can reset to it; it stays 0
		// if allocation fails.
		int                l0=0;
		// There is one slot per alternative, and only the slot of the alternative that succeeds is
		// ever assigned.
		Miberia.BQ.Sql.Ast.BQDefaultCollate v0=default(Miberia.BQ.Sql.Ast.BQDefaultCollate);
		Miberia.BQ.Sql.Ast.BQOptions v1=default(Miberia.BQ.Sql.Ast.BQOptions);
		Miberia.AnsiSql.AST.SqlAsSubqueryClause v2=default(Miberia.AnsiSql.AST.SqlAsSubqueryClause);
		Miberia.BQ.Sql.Ast.BQPartitionBy v3=default(Miberia.BQ.Sql.Ast.BQPartitionBy);
		Miberia.AnsiSql.AST.SqlClusterBy v4=default(Miberia.AnsiSql.AST.SqlClusterBy);
		Miberia.BQ.Sql.Ast.BQWithConnectionTableOption v5=default(Miberia.BQ.Sql.Ast.BQWithConnectionTableOption);
		Miberia.BQ.Sql.Ast.BQWithPartitionColumnsTableOption v6=default(Miberia.BQ.Sql.Ast.BQWithPartitionColumnsTableOption);
		Miberia.BQ.Sql.Ast.BQOptions v7=default(Miberia.BQ.Sql.Ast.BQOptions);


			// Alternatives are tried in grammar order and the first success returns at once, so an
			// earlier rule that matches hides the later ones; reordering changes which option
			// wins. Each alternative saves the cursor and parses a child fragment, rolling back to
			// the save on failure.
			if(s.MλAlloc(ref c)) { l0=c.c.RootIndex; c.c.Save();
				{
					Fragment<Token> hc=c.c.CreateFragment();
					Miberia.BQ.Sql.Ast.BQDefaultCollate l1=default(Miberia.BQ.Sql.Ast.BQDefaultCollate);
					l1=this.DefaultCollate(in hc);
					// On success the child's position is synced and committed into this cursor,
					// then pushed to the parent fragment by SyncParent, so the caller resumes
					// after the option's tokens.
					if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(l1)){ c.c.Rollback(); } else { c.c.Sync(); c.c.Commit(); v0=l1; c.c.SyncParent();return v0; }
				}
			}
			// Resetting to the root index undoes any tokens the failed alternative consumed, so
			// the next one starts from the same place.
			c.c.Reset(l0);
			if(s.MλAlloc(ref c)) { l0=c.c.RootIndex; c.c.Save();
				{
					Fragment<Token> hc=c.c.CreateFragment();
					Miberia.BQ.Sql.Ast.BQOptions l1=default(Miberia.BQ.Sql.Ast.BQOptions);
					l1=BQPropertiesOptions(in hc);
					if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(l1)){ c.c.Rollback(); } else { c.c.Sync(); c.c.Commit(); v1=l1; c.c.SyncParent();return v1; }
				}
			}
			c.c.Reset(l0);
			if(s.MλAlloc(ref c)) { l0=c.c.RootIndex; c.c.Save();
				{
					Fragment<Token> hc=c.c.CreateFragment();
					Miberia.AnsiSql.AST.SqlAsSubqueryClause l1=default(Miberia.AnsiSql.AST.SqlAsSubqueryClause);
					// AsSubqueryClause and ClusterBy take the child fragment by ref, while the
					// other rules here take it by in.
					l1=this.AsSubqueryClause(ref hc);
					if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(l1)){ c.c.Rollback(); } else { c.c.Sync(); c.c.Commit(); v2=l1; c.c.SyncParent();return v2; }
				}
			}
			c.c.Reset(l0);
			if(s.MλAlloc(ref c)) { l0=c.c.RootIndex; c.c.Save();
				{
					Fragment<Token> hc=c.c.CreateFragment();
					Miberia.BQ.Sql.Ast.BQPartitionBy l1=default(Miberia.BQ.Sql.Ast.BQPartitionBy);
					l1=this.PartitionBy(in hc);
					if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(l1)){ c.c.Rollback(); } else { c.c.Sync(); c.c.Commit(); v3=l1; c.c.SyncParent();return v3; }
				}
			}
			c.c.Reset(l0);
			if(s.MλAlloc(ref c)) { l0=c.c.RootIndex; c.c.Save();
				{
					Fragment<Token> hc=c.c.CreateFragment();
					Miberia.AnsiSql.AST.SqlClusterBy l1=default(Miberia.AnsiSql.AST.SqlClusterBy);
					l1=this.ClusterBy(ref hc);
					if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(l1)){ c.c.Rollback(); } else { c.c.Sync(); c.c.Commit(); v4=l1; c.c.SyncParent();return v4; }
				}
			}
			c.c.Reset(l0);
			if(s.MλAlloc(ref c)) { l0=c.c.RootIndex; c.c.Save();
				{
					Fragment<Token> hc=c.c.CreateFragment();
					Miberia.BQ.Sql.Ast.BQWithConnectionTableOption l1=default(Miberia.BQ.Sql.Ast.BQWithConnectionTableOption);
					l1=this.WithConnectionTableOption(in hc);
					if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(l1)){ c.c.Rollback(); } else { c.c.Sync(); c.c.Commit(); v5=l1; c.c.SyncParent();return v5; }
				}
			}
			c.c.Reset(l0);
			if(s.MλAlloc(ref c)) { l0=c.c.RootIndex; c.c.Save();
				{
					Fragment<Token> hc=c.c.CreateFragment();
					Miberia.BQ.Sql.Ast.BQWithPartitionColumnsTableOption l1=default(Miberia.BQ.Sql.Ast.BQWithPartitionColumnsTableOption);
					l1=this.WithPartitionColumnsTableOption(in hc);
					if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(l1)){ c.c.Rollback(); } else { c.c.Sync(); c.c.Commit(); v6=l1; c.c.SyncParent();return v6; }
				}
			}
			c.c.Reset(l0);
			if(s.MλAlloc(ref c)) { l0=c.c.RootIndex; c.c.Save();
				{
					Fragment<Token> hc=c.c.CreateFragment();
					Miberia.BQ.Sql.Ast.BQOptions l1=default(Miberia.BQ.Sql.Ast.BQOptions);
					l1=BQPropertiesOptions(in hc);
					if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(l1)){ c.c.Rollback(); } else { c.c.Sync(); c.c.Commit(); v7=l1; c.c.SyncParent();return v7; }
				}
			}
			c.c.Reset(l0);
			// The inherited rule is tried only when every alternative above fails, and
			// enableRecovery is passed on only here.
			return base.CreateTableOptions(s,enableRecovery);
	}
	
	#endregion

	#region Methods

	//DefaultCollate ::= "DEFAULT" <CollateClause> 
	protected virtual Miberia.BQ.Sql.Ast.BQDefaultCollate DefaultCollate(in Fragment<Token> s)
	{
		CursorForFragment<Token>   c;
		   c=default(CursorForFragment<Token>);
		int                l0=0;
		Token v0=default(Token);
		Miberia.BQ.Sql.Ast.BQCollate v1=default(Miberia.BQ.Sql.Ast.BQCollate);


			// DEFAULT must be the first token, after which CollateClause parses the rest in a
			// child fragment; both the DEFAULT token and the collation go to CreateDefaultCollate.
			if(s.MλAlloc(ref c)) { l0=c.c.RootIndex;
				if(c.c.MoveNext()){ if(c.c.Value != null&&c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DEFAULT, this, default(RObjectType))){ this.MλMatched(c.c.Value); v0=c.c.Value; c.c.Save();
					{
						Fragment<Token> hc=c.c.CreateFragment();
						Miberia.BQ.Sql.Ast.BQCollate l1=default(Miberia.BQ.Sql.Ast.BQCollate);
						l1=this.CollateClause(in hc);
						if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(l1)){ c.c.Rollback(); } else { c.c.Sync(); c.c.Commit(); v1=l1; c.c.SyncParent();return CreateDefaultCollate(v0,v1); }
					}  }  else { this.MλFailed(c.c.Value); }
				}
			}
			// Control reaches this point on failed allocation, no token, a first token other than
			// DEFAULT, or a failed CollateClause.
			c.c.Reset(l0);
			return default(Miberia.BQ.Sql.Ast.BQDefaultCollate);
	}
	#endregion

	#region Methods

	//CollateClause ::= "COLLATE" ( "(" <LiteralExpression> % "," ")" | <LiteralExpression> )
	protected virtual Miberia.BQ.Sql.Ast.BQCollate CollateClause(in Fragment<Token> s)
	{
		CursorForFragment<Token>   c;
		   c=default(CursorForFragment<Token>);
		// l0 is a bit set: bit 2 marks that the bare-literal branch is active so a later failure
		// does not retry it, and bit 1 marks that the token after the literals has been handled so
		// that step is not retried.
		uint               l0=0u;
		int                l2=0;
		Token v0=default(Token);
		Token v1=default(Token);
		Miberia.AnsiSql.AST.SqlExpr v2=default(Miberia.AnsiSql.AST.SqlExpr);
		// v3 collects the literals and v6 the separating commas; both stay null until their first
		// AddBinding.
		System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlLiteralExpr> v3=default(System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlLiteralExpr>);
		Token v4=default(Token);
		Miberia.AnsiSql.AST.SqlExpr v5=default(Miberia.AnsiSql.AST.SqlExpr);
		System.Collections.Generic.IList<Token> v6=default(System.Collections.Generic.IList<Token>);
		Token v8=default(Token);
		// v9 and v10 back up v8 and v1 and are put back when a branch is abandoned.
		Token v9=v8;
		// l4 keeps the list lengths and the last comma from the start of each loop pass, through
		// its literals, commas and comma fields.
		b<int,int,Token> l4=default(b<int,int,Token>);
		Token v10=v1;
		Fragment<Token> hc;
		Miberia.AnsiSql.AST.SqlLiteralExpr l1;


			if(!s.MλAlloc(ref c)) return default(Miberia.BQ.Sql.Ast.BQCollate);
			l2=c.c.RootIndex;
			if(!c.c.MoveNext()) goto Lf0;
			if(c.c.Value != null&&c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._COLLATE, this, default(RObjectType))){ this.MλMatched(c.c.Value); v0=c.c.Value; }
			else { this.MλFailed(c.c.Value); goto Lf0; }
			c.c.Save();
			// With no token after COLLATE, bit 2 is set and control drops straight into the
			// literal step, which then fails with no retry.
			if(!c.c.MoveNext()){l0 |= 2u;}
			else{ 
				// If this token is not "(", Lcs0 returns to the position saved after COLLATE and
				// retries the literals without parentheses.
				l0 &=~2u; v10=v1; if(c.c.Value != null&&c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType))){ this.MλMatched(c.c.Value); v1=c.c.Value;    } 
				else { this.MλFailed(c.c.Value);goto Lcs0; }
			}
			// Ll0 is also the restart point of the bare-literal branch, which is entered with v1
			// set back to null.
			Ll0: c.c.Save();
			hc=c.c.CreateFragment();
			v2=this.LiteralExpression(ref hc);
			if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(v2)){ c.c.Rollback(); goto Lcs0; }
			c.c.Sync(); c.c.Commit();
			// LiteralExpression returns a general expression, so anything that is not a
			// SqlLiteralExpr fails this branch.
			l1=v2 as Miberia.AnsiSql.AST.SqlLiteralExpr;
			if(l1 == null) goto Lcs0;
			Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Miberia.AnsiSql.AST.SqlLiteralExpr,Miberia.AnsiSql.AST.SqlLiteralExpr>(ref v3, l1);
			while(true) { c.c.Save();
				if(!c.c.MoveNext())goto Lbrk0;
				// Example: after one literal and no commas, l4 holds 0 commas and 1 literal, so if
				// the next comma-literal pair fails part-way, the lists are cut back to those
				// lengths.
				l4=new b<int,int,Token>(v6==null?(0):v6.Count,v3==null?(0):v3.Count,v4);
				if(c.c.Value != null&&c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._COMMA, this, default(RObjectType))){ this.MλMatched(c.c.Value); v4=c.c.Value;    } 
				else { this.MλFailed(c.c.Value);break; }
				c.c.Save();
				hc=c.c.CreateFragment();
				v5=this.LiteralExpression(ref hc);
				if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(v5)){ c.c.Rollback();break; } c.c.Sync(); c.c.Commit();
				l1=v5 as Miberia.AnsiSql.AST.SqlLiteralExpr;
				if(l1 == null){break;}
				Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Miberia.AnsiSql.AST.SqlLiteralExpr,Miberia.AnsiSql.AST.SqlLiteralExpr>(ref v3, l1);
				if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(v4)){break;}
				Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Token,Token>(ref v6, v4); c.c.Commit();
			}
			// This runs after any break from the loop, cutting both lists back to the snapshot and
			// restoring the last kept comma. Running out of tokens jumps past it, because nothing
			// from that pass was bound.
			Zenletia.Matchine.Runtime.MatcherOps.SetLength<Token>(v6, l4.commas); Zenletia.Matchine.Runtime.MatcherOps.SetLength<Miberia.AnsiSql.AST.SqlLiteralExpr>(v3, l4.literals); v4=l4.comma;
			// Rollback drops the save of the unfinished pass, and the new save marks the spot just
			// after the last kept literal.
			Lbrk0:c.c.Rollback();c.c.Save();
			if(!c.c.MoveNext()){l0 |= 1u; goto Lp0;}
			l0 &=~1u; v9=v8;
			// Only the parenthesized branch needs a closing ")". If it is missing, bit 1 is set so
			// control falls through Lcf0 into Lcs0 and the bare-literal branch is tried.
			if(v1 != null) {
				if(c.c.Value != null&&c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType))){ this.MλMatched(c.c.Value); v8=c.c.Value;  goto Lp0;  } 
				this.MλFailed(c.c.Value); l0|=1u;
			}
			// In the bare branch bit 1 is still clear, so the token after the last literal is
			// restored rather than consumed and the clause succeeds with v8 null. Example: in
			// COLLATE 'x' followed by a comma, the comma is left for the caller.
			Lcf0:
			if((l0&1u)==0u){ c.c.Restore();l0|=1u; v8=v9; goto Lp0; }
			c.c.Rollback();
			// Example: COLLATE ('a', 'b') binds two literals and one comma, with v1 set to "(" and
			// v8 to ")"; a failure in that form lands here and restarts once at Ll0 without
			// parentheses.
			Lcs0:
			if((l0&2u)==0u){ c.c.Restore();l0|=2u; v1=v10; goto Ll0; }
			c.c.Rollback();
			// Control reaches this point when COLLATE is absent or both branches have failed; the
			// cursor returns to its root index.
			Lf0:
			c.c.Reset(l2);
			return default(Miberia.BQ.Sql.Ast.BQCollate);
			// In the bare branch v1 and v8 are both null, so the factory gets no parenthesis
			// tokens for that form.
			Lp0:
			c.c.SyncParent();return CreateBQCollate(v0,v1,v3,v6,v8);
	}
	#endregion
	
	#region Methods

	//WithConnectionTableOption ::= "WITH" "CONNECTION"  <Name> 
	protected virtual Miberia.BQ.Sql.Ast.BQWithConnectionTableOption WithConnectionTableOption(in Fragment<Token> s)
	{
		CursorForFragment<Token>   c;
		   c=default(CursorForFragment<Token>);
		int                l0=0;
		Token v0=default(Token);
		Token v1=default(Token);
		Miberia.AnsiSql.AST.SqlName v2=default(Miberia.AnsiSql.AST.SqlName);


			// WITH and CONNECTION must be the next two tokens, followed by a Name parsed in a
			// child fragment; any mismatch or a failed Name reaches the reset below.
			if(s.MλAlloc(ref c)) { l0=c.c.RootIndex;
				if(c.c.MoveNext()){ if(c.c.Value != null&&c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._WITH, this, default(RObjectType))){ this.MλMatched(c.c.Value); v0=c.c.Value;
					if(c.c.MoveNext()){ if(c.c.Value != null&&c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._CONNECTION, this, default(RObjectType))){ this.MλMatched(c.c.Value); v1=c.c.Value; c.c.Save();
						{
							Fragment<Token> hc=c.c.CreateFragment();
							Miberia.AnsiSql.AST.SqlName l1=default(Miberia.AnsiSql.AST.SqlName);
							l1=this.Name(ref hc);
							if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(l1)){ c.c.Rollback(); } else { c.c.Sync(); c.c.Commit(); v2=l1; c.c.SyncParent();return CreateWithConnectionTableOption(v0,v1,v2); }
						}  }  else { this.MλFailed(c.c.Value); }
					}
				  }  else { this.MλFailed(c.c.Value); }
				}
			}
			c.c.Reset(l0);
			return default(Miberia.BQ.Sql.Ast.BQWithConnectionTableOption);
	}
	#endregion
	
	#region Methods

	//WithPartitionColumnsTableOption ::= ( "WITH" "PARTITION" "COLUMNS" <ColumnDefinitionList> | "WITH" "PARTITION" "COLUMNS" )
	protected virtual Miberia.BQ.Sql.Ast.BQWithPartitionColumnsTableOption WithPartitionColumnsTableOption(in Fragment<Token> s)
	{
		CursorForFragment<Token>   c;
		   c=default(CursorForFragment<Token>);
		// Bit 1 of l0 records that the no-list fallback has been used, so it is taken at most
		// once.
		uint               l0=0u;
		int                l2=0;
		Token v0=default(Token);
		Token v1=default(Token);
		Token v2=default(Token);
		Miberia.BQ.Sql.Ast.BQColumnDefinitionList v3=default(Miberia.BQ.Sql.Ast.BQColumnDefinitionList);
		Miberia.BQ.Sql.Ast.BQColumnDefinitionList v4=default(Miberia.BQ.Sql.Ast.BQColumnDefinitionList);
		// v5 backs up v4 and is restored when the column list is dropped; both start null.
		Miberia.BQ.Sql.Ast.BQColumnDefinitionList v5=v4;


			if(!s.MλAlloc(ref c)) return default(Miberia.BQ.Sql.Ast.BQWithPartitionColumnsTableOption);
			{ 
				l2=c.c.RootIndex;
				// The three keywords are matched in order, and any missing token or mismatch jumps
				// to Lf0 and fails the whole rule.
				if(!c.c.MoveNext()) goto Lf0;
				if(c.c.Value != null&&c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._WITH, this, default(RObjectType))){ this.MλMatched(c.c.Value); v0=c.c.Value; }
				else { this.MλFailed(c.c.Value); goto Lf0; }
				if(!c.c.MoveNext()) goto Lf0;
				if(c.c.Value != null&&c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._PARTITION, this, default(RObjectType))){ this.MλMatched(c.c.Value); v1=c.c.Value; }
				else { this.MλFailed(c.c.Value); goto Lf0; }
				if(!c.c.MoveNext()) goto Lf0;
				if(c.c.Value != null&&c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._COLUMNS, this, default(RObjectType))){ this.MλMatched(c.c.Value); v2=c.c.Value; c.c.Save(); }
				else { this.MλFailed(c.c.Value); goto Lf0; }
				// Another save is pushed before the optional list, so the fallback has a position
				// just after COLUMNS to return to.
				l0 &=~1u; v5=v4; c.c.Save();
				{
					Fragment<Token> hc=c.c.CreateFragment();
					v3=this.ColumnDefinitionList(in hc);
					// When the list parses, it is committed and the option is built with it.
					if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(v3)){ c.c.Rollback(); } else { c.c.Sync(); c.c.Commit(); v4=v3; goto Lp0;}
				}
			}
			// This point is reached when ColumnDefinitionList fails. The fallback then returns
			// the option without a column list.
			if((l0&1u)==0u){l0|=1u; c.c.Restore(); v4=v5; goto Lp0;} 
			c.c.Rollback();
			// Control reaches this point only through a keyword mismatch or the end of input
			// before COLUMNS.
			Lf0:
			c.c.Reset(l2);
			return default(Miberia.BQ.Sql.Ast.BQWithPartitionColumnsTableOption);
			Lp0:
			c.c.SyncParent();return CreateWithPartitionColumnsTableOption(v0,v1,v2,v4);
	}
	#endregion
	
	#region Methods

	//ColumnDefinitionList ::= "(" <ColumnDefinition> % "," ")" 
	protected virtual Miberia.BQ.Sql.Ast.BQColumnDefinitionList ColumnDefinitionList(in Fragment<Token> s)
	{
		CursorForFragment<Token>   c;
		   c=default(CursorForFragment<Token>);
		int                l0=0;
		Token v0=default(Token);
		System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlColumnDefinition> v1=default(System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlColumnDefinition>);
		System.Collections.Generic.IList<Token> v2=default(System.Collections.Generic.IList<Token>);
		Token v3=default(Token);


			// After "(", base.Seq parses ColumnDefinition entries separated by commas, filling v1
			// with the definitions and v2 with the commas; the list must then be closed by ")".
			if(s.MλAlloc(ref c)) { l0=c.c.RootIndex;
				if(c.c.MoveNext()){ if(c.c.Value != null&&c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType))){ this.MλMatched(c.c.Value); v0=c.c.Value; c.c.Save();
					Fragment<Token> hc=c.c.CreateFragment();
					// The minimum count of 1 means an empty "()" fails, and the upper bound of
					// int.MaxValue puts no practical limit on the entries; each ColumnDefinition
					// call gets false for its flag.
					if(Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(base.Seq<Miberia.AnsiSql.AST.SqlColumnDefinition, Miberia.BQ.Sql.Parser.BQParser>(this,ref hc, new Zenletia.Common.Tools.Parser.BaseParser.SequenceElementParser<Miberia.AnsiSql.AST.SqlColumnDefinition, Miberia.BQ.Sql.Parser.BQParser>((Miberia.BQ.Sql.Parser.BQParser p, Fragment<Token> s1)=>p.ColumnDefinition(ref s1,false)), Miberia.AnsiSql.Parser.Tokens._COMMA,ref v1,ref v2,false,1,int.MaxValue))){ c.c.Rollback(); }  else { c.c.Sync(); c.c.Commit();
						if(c.c.MoveNext()){ if(c.c.Value != null&&c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType))){ this.MλMatched(c.c.Value); v3=c.c.Value; c.c.SyncParent();return CreateColumnDefinitionList(v0,v1,v2,v3);  } 
								else { this.MλFailed(c.c.Value); }
						}
					}
				  }  else { this.MλFailed(c.c.Value); } }
			}
			// Any failure, including a missing ")", resets to the root index, and
			// WithPartitionColumnsTableOption then falls back to the bare keywords.
			c.c.Reset(l0);
			return default(Miberia.BQ.Sql.Ast.BQColumnDefinitionList);
	}
	#endregion

	#region Methods

	//AsStructValue  ::= "AS" ("STRUCT" | "VALUE") 
	protected virtual Miberia.BQ.Sql.Ast.BQAsStructValue AsStructValue(in Fragment<Token> s)
	{
		CursorForFragment<Token>   c;
		   c=default(CursorForFragment<Token>);
		uint               l0=0u;
		int                l2=0;
		Token v0=default(Token);
		Token v1=default(Token);


			// When allocation fails, the match fails at once.
			if(!s.MλAlloc(ref c)) return default(Miberia.BQ.Sql.Ast.BQAsStructValue);
			l2=c.c.RootIndex;
			if(!c.c.MoveNext()) goto Lf0;
			if(c.c.Value != null&&c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._AS, this, default(RObjectType))){ this.MλMatched(c.c.Value); v0=c.c.Value; }
			else { this.MλFailed(c.c.Value); goto Lf0; }
			if(!c.c.MoveNext()) goto Lf0;
			// The save is made while the cursor sits on the token after AS, so both keyword tests
			// below look at that same token.
			c.c.Save();
			l0 &=~1u;
			if(c.c.Value != null&&c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._STRUCT, this, default(RObjectType))){ this.MλMatched(c.c.Value); goto Ls0; } 
			this.MλFailed(c.c.Value);
			// Bit 1 lets the VALUE test run only once; if it also fails, the save is rolled back
			// and the rule fails.
			Lalt0:
			if((l0&1u)==0u){l0|=1u; if(c.c.Value != null&&c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._VALUE, this, default(RObjectType))){ this.MλMatched(c.c.Value); goto Ls0;  } this.MλFailed(c.c.Value); }
			c.c.Rollback();
			Lf0:
			c.c.Reset(l2);
			return default(Miberia.BQ.Sql.Ast.BQAsStructValue);
			// The matched keyword is still the current token, so it is captured here for both
			// branches. Example: AS VALUE passes the AS and VALUE tokens to CreateAsStructValue.
			Ls0:v1=c.c.Value;
			c.c.SyncParent();return CreateAsStructValue(v0,v1);
	}
	#endregion
}
}
