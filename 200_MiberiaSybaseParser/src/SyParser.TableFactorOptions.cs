/*
 * Sybase-specific grammar rules for the SQL parser: a FIRST clause, CREATE/DECLARE TABLE heads,
 * REFERENCING table-version factors with NONE or OLD/FINAL correlation names, FORCE INDEX hints
 * and CONTAINS options on table factors. Each rule takes a token fragment, allocates a cursor on
 * it, matches keywords and calls sub-rules, then on success syncs the cursor to its parent and
 * builds a node through a Create method. On failure a rule resets the cursor to its starting index
 * and returns null, except TableFactorOption, which hands the fragment to the base parser.
 * Optional parts are handled by backtracking, where a bit in pc records that an element has
 * already been retried as absent, so each is skipped at most once per pass.
 */
using System;
using System.Collections.Generic;
using Zenletia.Parsers;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using static Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using static Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.Parser;
using Tok = Zenletia.Parsers.Coco.Token;
using Miberia.Sybase.Sql.Ast;
using SqlParser = Miberia.Transact.Parser.TSqlParser;

namespace Miberia.Sybase.Parser
{
	public partial class SyParser : SqlParser
	{

		/// <summary>
		/// Matches exactly one FIRST token; anything else, including an empty fragment, resets the
		/// cursor and yields null.
		/// </summary>
		protected virtual SyFirstClause FirstClause(in Fragment<Tok> s)
		{
			var c = new CursorForFragment<Tok>();
			var alt = 0;
			Tok _FIRST = null;
			if(!s.MλAlloc(ref c)) goto failAlt;
			alt = c.RootIndex;
			if(!c.MoveNext()) goto failAlt;
			if(!(c.Value is object && c.Value.MλMatch<RObjectType>(Tokens._FIRST, this, default))) { MλFailed(c.Value); goto failAlt;}
			MλMatched(c.Value);
			_FIRST = c.Value;
			c.SyncParent();
			return CreateFirstClause(_FIRST);
			failAlt:
			c.Reset(alt);
			return null;
		}

		/// <summary>
		/// Parses CREATE [OrReplace] [TableScope] TABLE [IfNotExists], or the same with DECLARE in
		/// place of CREATE; the leading keyword is stored as the create token either way, and
		/// skipped optionals reach the node as their defaults.
		/// </summary>
		protected override ISqlCreateTableStart TableStart(in Fragment<Tok> s)
		{
			var c = new CursorForFragment<Tok>();
			// Retry flags: 0x1 means IfNotExists was skipped, 0x2 TableScope, 0x4 OrReplace, and
			// 0x8 means DECLARE was already tried. A set bit makes the matching failAlt label fall
			// through to the earlier one instead of retrying.
			var pc = 0x00000000U;
			var alt = 0;
			Tok _CREATE = null;
			SqlOrReplace orReplace=default(SqlOrReplace);
			SqlOrReplace orReplaceResult=default(SqlOrReplace);
			SqlTableScope tableScope=default(SqlTableScope);
			SqlTableScope tableScopeResult=default(SqlTableScope);
			Tok _TABLE = null;
			SqlIfNotExists ifNotExists=default(SqlIfNotExists);
			SqlIfNotExists ifNotExistsResult=default(SqlIfNotExists);
			// Snapshots of each optional result, restored when that optional is retried as absent.
			SqlIfNotExists savedIfNotExists=ifNotExistsResult;
			SqlTableScope savedTableScope=tableScopeResult;
			SqlOrReplace savedOrReplace=orReplaceResult;
			if(!s.MλAlloc(ref c)) goto failAlt;
			alt = c.RootIndex;
			if(!c.MoveNext()) goto failAlt;
			c.Save();
			// Each element clears its own bit before trying, so an element re-entered after an
			// earlier backtrack gets a fresh retry.
			pc &= 0x00000000FFFFFFF7U;
			if(!(c.Value is object && c.Value.MλMatch<RObjectType>(Tokens._CREATE, this, default))) { MλFailed(c.Value); goto failAlt1;}
			MλMatched(c.Value);
			// Reached either after CREATE or by the DECLARE jump from failAlt1; both paths store
			// the current token as _CREATE.
			loopbody:
			_CREATE = c.Value;
			// The outer save is the point the Restore in failAlt2 goes back to when OrReplace is
			// treated as absent; the inner save brackets the sub-rule call itself.
			c.Save();
			pc &= 0x00000000FFFFFFFBU;
			savedOrReplace=orReplaceResult;
			c.Save();
			orReplace=OrReplace(c.CreateFragment());
			if((orReplace).MλIsFail()) { c.Rollback(); goto failAlt2;}
			c.Sync(); c.Commit();
			orReplaceResult=orReplace;
			failMaybe0:
			c.Save();
			pc &= 0x00000000FFFFFFFDU;
			savedTableScope=tableScopeResult;
			c.Save();
			tableScope=TableScope(c.CreateFragment());
			if((tableScope).MλIsFail()) { c.Rollback(); goto failAlt3;}
			c.Sync(); c.Commit();
			tableScopeResult=tableScope;
			failMaybe1:
			if(!c.MoveNext()) goto failAlt3;
			if(!(c.Value is object && c.Value.MλMatch<RObjectType>(Tokens._TABLE, this, default))) { MλFailed(c.Value); goto failAlt3;}
			MλMatched(c.Value);
			_TABLE = c.Value;
			c.Save();
			pc &= 0x00000000FFFFFFFEU;
			savedIfNotExists=ifNotExistsResult;
			c.Save();
			ifNotExists=IfNotExists(c.CreateFragment());
			if((ifNotExists).MλIsFail()) { c.Rollback(); goto failAlt4;}
			c.Sync(); c.Commit();
			ifNotExistsResult=ifNotExists;
			failMaybe2:
			c.SyncParent();
			return CreateCreateTableStart(_CREATE, orReplaceResult, tableScopeResult, _TABLE, ifNotExistsResult);
			// Example: for CREATE TABLE t each optional fails once, and failAlt2, failAlt3 and
			// failAlt4 each set their bit, restore and jump past their optional, so the node is
			// built with default OrReplace, TableScope and IfNotExists.
			failAlt4:
			if((pc & 0x00000001U) == 0x00000000U) 
			{
				pc |= 0x00000001U;
				c.Restore();
				ifNotExistsResult=savedIfNotExists;
				goto failMaybe2;
			}
			c.Rollback();
			// Reached when TABLE is missing: first retry with TableScope treated as absent; once
			// that bit is set, fall back to retrying OrReplace as absent, which re-enters
			// TableScope with its bit cleared.
			failAlt3:
			if((pc & 0x00000002U) == 0x00000000U) 
			{
				pc |= 0x00000002U;
				c.Restore();
				tableScopeResult=savedTableScope;
				goto failMaybe1;
			}
			c.Rollback();
			failAlt2:
			if((pc & 0x00000004U) == 0x00000000U) 
			{
				pc |= 0x00000004U;
				c.Restore();
				orReplaceResult=savedOrReplace;
				goto failMaybe0;
			}
			c.Rollback();
			c.Restore();
			// Reached when the first token is not CREATE or all retries after CREATE are used up:
			// the current token is checked against DECLARE once, and a second arrival or a
			// non-DECLARE token ends in failure.
			failAlt1:
			if((pc & 0x00000008U) == 0x00000000U) 
			{
				pc |= 0x00000008U;
				if((c.Value is object && c.Value.MλMatch<RObjectType>(Tokens._DECLARE, this, default)))
				{
					MλMatched(c.Value);
					goto loopbody;
				}
				MλFailed(c.Value);
			}
			c.Rollback();
			failAlt:
			c.Reset(alt);
			return null;
		}

		/// <summary>
		/// Requires a DML table source followed by REFERENCING ( version-name ); no part is
		/// optional, so a source without the REFERENCING suffix makes this rule return null.
		/// </summary>
		protected override TSqlDmlTableFactor DmlTableFactor(in Fragment<Tok> s)
		{
			var c = new CursorForFragment<Tok>();
			var alt = 0;
			TSqlDmlTableFactorSource tableFactorSource=default(TSqlDmlTableFactorSource);
			TSqlDmlTableFactorSource tableFactorSourceResult=default(TSqlDmlTableFactorSource);
			Tok _REFERENCING = null;
			Tok _LPAR = null;
			SyTableVersionName tableVersionName=default(SyTableVersionName);
			SyTableVersionName tableVersionNameResult=default(SyTableVersionName);
			Tok _RPAR = null;
			if(!s.MλAlloc(ref c)) goto failAlt;
			alt = c.RootIndex;
			c.Save();
			tableFactorSource=DmlTableFactorSource(c.CreateFragment());
			if((tableFactorSource).MλIsFail()) { c.Rollback(); goto failAlt1;}
			c.Sync(); c.Commit();
			tableFactorSourceResult=tableFactorSource;
			if(!c.MoveNext()) goto failAlt;
			if(!(c.Value is object && c.Value.MλMatch<RObjectType>(Tokens._REFERENCING, this, default))) { MλFailed(c.Value); goto failAlt;}
			MλMatched(c.Value);
			_REFERENCING = c.Value;
			if(!c.MoveNext()) goto failAlt;
			if(!(c.Value is object && c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default))) { MλFailed(c.Value); goto failAlt;}
			MλMatched(c.Value);
			_LPAR = c.Value;
			c.Save();
			tableVersionName=TableVersionName(c.CreateFragment());
			if((tableVersionName).MλIsFail()) { c.Rollback(); goto failAlt2;}
			c.Sync(); c.Commit();
			tableVersionNameResult=tableVersionName;
			if(!c.MoveNext()) goto failAlt2;
			if(!(c.Value is object && c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default))) { MλFailed(c.Value); goto failAlt2;}
			MλMatched(c.Value);
			_RPAR = c.Value;
			c.SyncParent();
			return CreateDmlTableFactor(tableFactorSourceResult, _REFERENCING, _LPAR, tableVersionNameResult, _RPAR);
			failAlt2:
			failAlt1:
			failAlt:
			c.Reset(alt);
			return null;
		}

		/// <summary>
		/// Alternatives in order: the NONE keyword, then an OLD/FINAL name list. Each gets its own
		/// cursor from the same fragment, so a failed first alternative leaves no consumed tokens
		/// for the second.
		/// </summary>
		protected virtual SyTableVersionName TableVersionName(in Fragment<Tok> s)
		{
			{
				var c = new CursorForFragment<Tok>();
				var alt = 0;
				Tok _NONE = null;
				if(!s.MλAlloc(ref c)) goto failAlt;
				alt = c.RootIndex;
				if(!c.MoveNext()) goto failAlt;
				if(!(c.Value is object && c.Value.MλMatch<RObjectType>(Tokens._NONE, this, default))) { MλFailed(c.Value); goto failAlt;}
				MλMatched(c.Value);
				_NONE = c.Value;
				c.SyncParent();
				return CreateNoneTableVersionName(_NONE);
				failAlt:
				c.Reset(alt);
			}
			{
				var c = new CursorForFragment<Tok>();
				var alt = 0;
				SyOldFinalTableVersionName oldFinal=default(SyOldFinalTableVersionName);
				SyOldFinalTableVersionName oldFinalResult=default(SyOldFinalTableVersionName);
				if(!s.MλAlloc(ref c)) goto failAlt;
				alt = c.RootIndex;
				c.Save();
				oldFinal=OldFinalTableVersionName(c.CreateFragment());
				if((oldFinal).MλIsFail()) { c.Rollback(); goto failAlt1;}
				c.Sync(); c.Commit();
				oldFinalResult=oldFinal;
				c.SyncParent();
				return oldFinalResult;
				failAlt1:
				failAlt:
				c.Reset(alt);
			}
			return null;
		}

		/// <summary>
		/// Parses [OLD correlation-name] [FINAL correlation-name] in that order and accepts the
		/// result only if at least one keyword-and-name pair was found.
		/// </summary>
		protected virtual SyOldFinalTableVersionName OldFinalTableVersionName(in Fragment<Tok> s)
		{
			var c = new CursorForFragment<Tok>();
			// Bit 0x2 marks the OLD pair as skipped and 0x1 the FINAL pair; when the fragment is
			// exhausted before OLD, the 0x2 bit is set directly.
			var pc = 0x00000000U;
			int sliceStart=0;
			int alt=0;
			Tok _OLD = null;
			SqlAsCorrelationName oldCorrelationName=default(SqlAsCorrelationName);
			SqlAsCorrelationName oldCorrelationNameResult=default(SqlAsCorrelationName);
			var slice = default(Slice<Tok>);
			Tok _FINAL = null;
			SqlAsCorrelationName finalCorrelationName=default(SqlAsCorrelationName);
			SqlAsCorrelationName finalCorrelationNameResult=default(SqlAsCorrelationName);
			(SqlAsCorrelationName asCorrelationName2, Tok final) finalBackup=default;
			(SqlAsCorrelationName asCorrelationName, Tok old) oldBackup=default;
			if(!s.MλAlloc(ref c)) goto failAlt2;
			alt = c.RootIndex;
			c.Save();
			if(!c.MoveNext()) { pc |= 0x00000002U; goto failMaybe0; }
			pc &= 0x00000000FFFFFFFDU;
			// Backups keep the keyword and its name together, so skipping a pair clears both,
			// which the presence check before the node is built depends on.
			oldBackup=(oldCorrelationNameResult, _OLD);
			if(!(c.Value is object && c.Value.MλMatch<RObjectType>(Tokens._OLD, this, default))) { MλFailed(c.Value); goto failAlt1;}
			MλMatched(c.Value);
			_OLD = c.Value;
			c.Save();
			oldCorrelationName=AsCorrelationName(c.CreateFragment());
			if((oldCorrelationName).MλIsFail()) { c.Rollback(); goto failAlt1;}
			c.Sync(); c.Commit();
			oldCorrelationNameResult=oldCorrelationName;
			failMaybe0:
			sliceStart = c.RootIndex+1;
			c.Save();
			if(!c.MoveNext()) { pc |= 0x00000001U; goto failMaybe1; }
			pc &= 0x00000000FFFFFFFEU;
			finalBackup=(finalCorrelationNameResult, _FINAL);
			if(!(c.Value is object && c.Value.MλMatch<RObjectType>(Tokens._FINAL, this, default))) { MλFailed(c.Value); goto failAlt2;}
			MλMatched(c.Value);
			_FINAL = c.Value;
			c.Save();
			finalCorrelationName=AsCorrelationName(c.CreateFragment());
			if((finalCorrelationName).MλIsFail()) { c.Rollback(); goto failAlt2;}
			c.Sync(); c.Commit();
			finalCorrelationNameResult=finalCorrelationName;
			failMaybe1:
			c.CreateSlice(sliceStart, ref slice);
			// Example: for FINAL f, OLD fails, failAlt1 skips it, FINAL and f match, so only the
			// second pair is non-null and the node is built. With neither keyword both bits end
			// set, failAlt2 and failAlt1 fall through, and the rule returns null.
			if(!((_OLD != null && oldCorrelationNameResult != null) || (_FINAL != null && finalCorrelationNameResult != null))) goto failAlt2;
			{
			c.SyncParent();
			return CreateOldFinalTableVersionName(_OLD, oldCorrelationNameResult, _FINAL, finalCorrelationNameResult);
			}
			// Example: for OLD o FINAL with no valid name after FINAL, the first arrival here
			// drops the FINAL pair and rechecks at failMaybe1, returning a node with only the OLD
			// pair.
			failAlt2:
			if((pc & 0x00000001U) == 0x00000000U) 
			{
				pc |= 0x00000001U;
				c.Restore();
				finalCorrelationNameResult=finalBackup.asCorrelationName2;
				_FINAL=finalBackup.final;
				goto failMaybe1;
			}
			c.Rollback();
			failAlt1:
			if((pc & 0x00000002U) == 0x00000000U) 
			{
				pc |= 0x00000002U;
				c.Restore();
				oldCorrelationNameResult=oldBackup.asCorrelationName;
				_OLD=oldBackup.old;
				goto failMaybe0;
			}
			c.Rollback();
			c.Reset(alt);
			return null;
		}

		/// <summary>
		/// FORCE INDEX ( name ), with all four parts required; any mismatch resets the cursor and
		/// yields null.
		/// </summary>
		protected virtual SyForceIndex ForceIndex(in Fragment<Tok> s)
		{
			var c = new CursorForFragment<Tok>();
			var alt = 0;
			Tok _FORCE = null;
			Tok _INDEX = null;
			Tok _LPAR = null;
			SqlName indexName=default(SqlName);
			SqlName indexNameResult=default(SqlName);
			Tok _RPAR = null;
			if(!s.MλAlloc(ref c)) goto failAlt;
			alt = c.RootIndex;
			if(!c.MoveNext()) goto failAlt;
			if(!(c.Value is object && c.Value.MλMatch<RObjectType>(Tokens._FORCE, this, default))) { MλFailed(c.Value); goto failAlt;}
			MλMatched(c.Value);
			_FORCE = c.Value;
			if(!c.MoveNext()) goto failAlt;
			if(!(c.Value is object && c.Value.MλMatch<RObjectType>(Tokens._INDEX, this, default))) { MλFailed(c.Value); goto failAlt;}
			MλMatched(c.Value);
			_INDEX = c.Value;
			if(!c.MoveNext()) goto failAlt;
			if(!(c.Value is object && c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default))) { MλFailed(c.Value); goto failAlt;}
			MλMatched(c.Value);
			_LPAR = c.Value;
			c.Save();
			indexName=Name(c.CreateFragment());
			if((indexName).MλIsFail()) { c.Rollback(); goto failAlt1;}
			c.Sync(); c.Commit();
			indexNameResult=indexName;
			if(!c.MoveNext()) goto failAlt1;
			if(!(c.Value is object && c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default))) { MλFailed(c.Value); goto failAlt1;}
			MλMatched(c.Value);
			_RPAR = c.Value;
			c.SyncParent();
			return CreateForceIndex(_FORCE, _INDEX, _LPAR, indexNameResult, _RPAR);
			failAlt1:
			failAlt:
			c.Reset(alt);
			return null;
		}

		/// <summary>
		/// Tries CONTAINS first, then FORCE INDEX, each on a fresh cursor; only when both fail does
		/// the base parser see the fragment, so these options take precedence. The options list is
		/// only passed on to the base.
		/// </summary>
		protected override ISqlTableFactorOption TableFactorOption(in Fragment<Tok> s, IList<ISqlTableFactorOption> options)
		{
			{
				var c = new CursorForFragment<Tok>();
				var alt = 0;
				SyContainsExpression containsExpression=default(SyContainsExpression);
				SyContainsExpression containsExpressionResult=default(SyContainsExpression);
				if(!s.MλAlloc(ref c)) goto failAlt;
				alt = c.RootIndex;
				c.Save();
				containsExpression=ContainsExpression(c.CreateFragment());
				if((containsExpression).MλIsFail()) { c.Rollback(); goto failAlt1;}
				c.Sync(); c.Commit();
				containsExpressionResult=containsExpression;
				c.SyncParent();
				return containsExpressionResult;
				failAlt1:
				failAlt:
				c.Reset(alt);
			}
			{
				var c = new CursorForFragment<Tok>();
				var alt = 0;
				SyForceIndex forceIndex=default(SyForceIndex);
				SyForceIndex forceIndexResult=default(SyForceIndex);
				if(!s.MλAlloc(ref c)) goto failAlt;
				alt = c.RootIndex;
				c.Save();
				forceIndex=ForceIndex(c.CreateFragment());
				if((forceIndex).MλIsFail()) { c.Rollback(); goto failAlt2;}
				c.Sync(); c.Commit();
				forceIndexResult=forceIndex;
				c.SyncParent();
				return forceIndexResult;
				failAlt2:
				failAlt:
				c.Reset(alt);
			}
			return base.TableFactorOption(in s, options);
		}

		/// <summary>
		/// CONTAINS ( expr, expr, ... ) with at least one expression; Seq fills both the expression
		/// list and the comma list, which go to the node as they are.
		/// </summary>
		protected virtual SyContainsExpression ContainsExpression(in Fragment<Tok> s)
		{
			var c = new CursorForFragment<Tok>();
			var alt = 0;
			Tok _CONTAINS = null;
			Tok _LPAR = null;
			IList<SqlExpr> expressions=null;
			IList<Tok> commas=null;
			Tok _RPAR = null;
			if(!s.MλAlloc(ref c)) goto failAlt;
			alt = c.RootIndex;
			if(!c.MoveNext()) goto failAlt;
			if(!(c.Value is object && c.Value.MλMatch<RObjectType>(Tokens._CONTAINS, this, default))) { MλFailed(c.Value); goto failAlt;}
			MλMatched(c.Value);
			_CONTAINS = c.Value;
			if(!c.MoveNext()) goto failAlt;
			if(!(c.Value is object && c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default))) { MλFailed(c.Value); goto failAlt;}
			MλMatched(c.Value);
			_LPAR = c.Value;
			c.Save();
			// Seq is asked for one to int.MaxValue comma-separated expressions; a failed list
			// rolls back the save just above before the cursor is reset.
			if(Seq(this, c.CreateFragment(), (p, s2) => p.Expression(ref s2), Tokens._COMMA, ref expressions, ref commas, false, 1, int.MaxValue).MλIsFail()) { goto failAlt1;}
			c.Sync(); c.Commit();
			if(!c.MoveNext()) goto failAlt;
			if(!(c.Value is object && c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default))) { MλFailed(c.Value); goto failAlt;}
			MλMatched(c.Value);
			_RPAR = c.Value;
			c.SyncParent();
			return CreateContainsExpression(_CONTAINS, _LPAR, expressions, commas, _RPAR);
			failAlt1:
			c.Rollback();
			failAlt:
			c.Reset(alt);
			return null;
		}

	}
}
