/*
 * Recognizes several keyword-led clauses from a token stream: ALLOW or DISALLOW followed by
 * ANYSCHEMA, an alias AS a parenthesized expression, ADD MEASURES with a parenthesized comma list,
 * the two filter-clause forms, FILTER FACT with a parenthesized comma list, and HIERARCHIES
 * followed by a column-name list. Each production gets a cursor from its fragment `s` with MλAlloc
 * and records the starting RootIndex. It then checks tokens in order and hands nested productions
 * a fresh fragment from CreateFragment. On success it calls SyncParent and passes the captured
 * tokens and nodes to the matching Create factory; on any failure it calls Reset with the recorded
 * index and returns null. AddCalcsClause repeats CalcMeasClause, and FilterClauses repeats
 * FilterClause.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;

namespace Miberia.Ora.Parser {
	public partial class OraParser : global::Miberia.AnsiSql.Parser.SqlParser {

#region Productions

	/// <summary>
	/// Production: 'AllowDisallowAnySchema'.
	/// </summary>
	/// <returns>The corresponding object if the matching operation succeed; otherwise <see langword="null"/>.</returns>
	/// <remarks>
	/// Code generated using the pattern:
	/// <code>
	/// ('ALLOW' | 'DISALLOW')>allow 'ANYSCHEMA'>any
	/// </code>
	/// </remarks>
	protected virtual global::Miberia.Ora.Sql.Ast.OraAllowDisallowAnySchema AllowDisallowAnySchema(in  Fragment<global::Zenletia.Parsers.Coco.Token> s) {
		CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
		// Bit 0 of u0 records whether the DISALLOW alternative has been tried. It is cleared
		// before the loop and set on the first pass that reaches the DISALLOW test, so the loop
		// runs at most twice.
		uint u0 = 0U;

		int C_0 = 0;
		global::Zenletia.Parsers.Coco.Token any = null;
		global::Zenletia.Parsers.Coco.Token allow = null;
		// Stays true unless the ALLOW test fails. In that case the cursor has not moved past the
		// first token, so there is nothing to restore and DISALLOW is tested against the same
		// current value.
		bool restore = true;
		bool matchedFirst = false;

		if (s.MλAlloc(ref c)) {
			C_0 = c.c.RootIndex;

			// With no first token, it resets and returns before any Save is made, so there is
			// nothing to roll back.
			if (!c.c.MoveNext()) {
				c.c.Reset(C_0);
				return null;
			}
			c.c.Save();
			u0 &= ~0x00000001U;
			if((c.c.Value == null) || !(c.c.Value.MλMatch<RObjectType>(Tokens._ALLOW, this, default(RObjectType)))) {
				this.MλFailed(c.c.Value);
				restore = false;
			}
			else {
				// MATCHED( Tokens._ALLOW);
				this.MλMatched(c.c.Value);
				// Tells the loop that a leading keyword is already the current token, so the loop
				// goes straight on to look for ANYSCHEMA.
				matchedFirst = true;
			}
		}

		// Open '('ALLOW' | 'DISALLOW') 'ANYSCHEMA''
		while (true) {
			if (matchedFirst) {
				// Whichever leading keyword matched, ALLOW or DISALLOW, is the token passed as the
				// first factory argument.
				allow = c.c.Value;

				if (c.c.MoveNext()) {
					if((c.c.Value == null) || !(c.c.Value.MλMatch<RObjectType>(Tokens._ANYSCHEMA, this, default(RObjectType)))) {
						this.MλFailed(c.c.Value);
					}
					else {
						// MATCHED( Tokens._ANYSCHEMA);
						this.MλMatched(c.c.Value);

						any = c.c.Value;
						c.c.SyncParent();  return CreateAllowDisallowAnySchema(allow,any);
					}
				}
				// ANYSCHEMA was missing or the input ended after the keyword. The cursor has
				// advanced, so it must be restored before DISALLOW can be tried.
				restore = true;
			}
			if (restore) {
				c.c.Restore();
			}
			if ((u0 & 0x00000001U) == 0U) {
				u0 |= 0x00000001U;

				if((c.c.Value != null) && (c.c.Value.MλMatch<RObjectType>(Tokens._DISALLOW, this, default(RObjectType)))) {
					// MATCHED( Tokens._DISALLOW);
					this.MλMatched(c.c.Value);

					matchedFirst = true;
					// Re-enters the loop with matchedFirst set. By then bit 0 is set, so a later
					// failure falls through to the break instead of trying DISALLOW again.
					continue;
				}
				this.MλFailed(c.c.Value);
			}
			break;
		}

		// Close '('ALLOW' | 'DISALLOW') 'ANYSCHEMA''
		c.c.Rollback();
		// Returns the cursor to the recorded start index, so a failed match leaves the caller
		// positioned where it began.
		c.c.Reset(C_0);
		return null;
}

	/// <summary>
	/// Production: 'CalcMeasClause'.
	/// </summary>
	/// <returns>The corresponding object if the matching operation succeed; otherwise <see langword="null"/>.</returns>
	/// <remarks>
	/// Code generated using the pattern:
	/// <code>
	/// Name>alias 'AS' '(' Expression>expression ')'
	/// </code>
	/// </remarks>
	protected virtual global::Miberia.Ora.Sql.Ast.OraCalcMeasClause CalcMeasClause(in  Fragment<global::Zenletia.Parsers.Coco.Token> s) {
		CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);

		int C_0 = 0;
		global::Miberia.AnsiSql.AST.SqlName alias = null;
		global::Miberia.AnsiSql.AST.SqlName _0 = null;
		global::Zenletia.Parsers.Coco.Token _AS = null;
		global::Zenletia.Parsers.Coco.Token _LPAR = null;
		global::Miberia.AnsiSql.AST.SqlExpr expression = null;
		global::Miberia.AnsiSql.AST.SqlExpr _1 = null;
		global::Zenletia.Parsers.Coco.Token _RPAR = null;

		do {
			if (!s.MλAlloc(ref c)) break;
			C_0 = c.c.RootIndex;

			// Single-Line '^terminal' & '>'
			c.c.Save();
			{
				Fragment<global::Zenletia.Parsers.Coco.Token> s2;
				s2 = c.c.CreateFragment();
				_0 =  this.Name(in  s2);
			}
			if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( _0)) {
				c.c.Rollback();
				break;
			}

			// MATCHED( {W1:Name});
			c.c.Sync();
			c.c.Commit();
			alias = _0;

			// A false MoveNext means the tokens ran out before AS, which counts as a failed match.
			if (!c.c.MoveNext()) break;
			if((c.c.Value == null) || !(c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._AS, this, default(RObjectType)))) {
				this.MλFailed(c.c.Value);
				break;
			}

			// MATCHED( Tokens._AS);
			this.MλMatched(c.c.Value);

			_AS = c.c.Value;

			if (!c.c.MoveNext()) break;
			if((c.c.Value == null) || !(c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)))) {
				this.MλFailed(c.c.Value);
				break;
			}

			// MATCHED( Tokens._LPAR);
			this.MλMatched(c.c.Value);

			_LPAR = c.c.Value;

			// Single-Line '^terminal' & '>'
			c.c.Save();
			{
				Fragment<global::Zenletia.Parsers.Coco.Token> s2;
				s2 = c.c.CreateFragment();
				_1 =  this.Expression(in  s2);
			}
			if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( _1)) {
				c.c.Rollback();
				break;
			}

			// MATCHED( {W1:Expression});
			c.c.Sync();
			c.c.Commit();
			expression = _1;

			if (!c.c.MoveNext()) break;
			if((c.c.Value == null) || !(c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)))) {
				this.MλFailed(c.c.Value);
				break;
			}

			// MATCHED( Tokens._RPAR);
			this.MλMatched(c.c.Value);

			_RPAR = c.c.Value;

			// For "growth AS (a - b)" the factory receives alias growth, the AS and '(' tokens,
			// the expression a - b and the ')' token.
			c.c.SyncParent();  return CreateCalcMeasClause(alias,_AS,_LPAR,expression,_RPAR);
		} while (false);

		c.c.Reset(C_0);
		return null;
}

	/// <summary>
	/// Production: 'AddCalcsClause'.
	/// </summary>
	/// <returns>The corresponding object if the matching operation succeed; otherwise <see langword="null"/>.</returns>
	/// <remarks>
	/// Code generated using the pattern:
	/// <code>
	/// 'ADD' 'MEASURES' '(' CalcMeasClause>calcs ('\u002C' CalcMeasClause>calcs)* ')'
	/// </code>
	/// </remarks>
	protected virtual global::Miberia.Ora.Sql.Ast.OraAddCalcsClause AddCalcsClause(in  Fragment<global::Zenletia.Parsers.Coco.Token> s) {
		CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);

		int C_0 = 0;
		global::Zenletia.Parsers.Coco.Token _ADD = null;
		global::Zenletia.Parsers.Coco.Token _MEASURES = null;
		global::Zenletia.Parsers.Coco.Token _LPAR = null;
		global::Miberia.Ora.Sql.Ast.OraCalcMeasClause _0 = null;
		IList<global::Miberia.Ora.Sql.Ast.OraCalcMeasClause> calcs = null;
		global::Zenletia.Parsers.Coco.Token _COMMA = null;
		global::Miberia.Ora.Sql.Ast.OraCalcMeasClause _1 = null;
		IList<global::Zenletia.Parsers.Coco.Token> _comma = null;
		global::Zenletia.Parsers.Coco.Token _RPAR = null;

		do {
			if (!s.MλAlloc(ref c)) break;
			C_0 = c.c.RootIndex;

			// Segment: ''ADD' 'MEASURES' '(' CalcMeasClause>calcs ('\u002C' CalcMeasClause>calcs)* ')''

			if (!c.c.MoveNext()) break;
			if((c.c.Value == null) || !(c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ADD, this, default(RObjectType)))) {
				this.MλFailed(c.c.Value);
				break;
			}

			// MATCHED( Tokens._ADD);
			this.MλMatched(c.c.Value);

			_ADD = c.c.Value;

			if (!c.c.MoveNext()) break;
			if((c.c.Value == null) || !(c.c.Value.MλMatch<RObjectType>(Tokens._MEASURES, this, default(RObjectType)))) {
				this.MλFailed(c.c.Value);
				break;
			}

			// MATCHED( Tokens._MEASURES);
			this.MλMatched(c.c.Value);

			_MEASURES = c.c.Value;

			if (!c.c.MoveNext()) break;
			if((c.c.Value == null) || !(c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)))) {
				this.MλFailed(c.c.Value);
				break;
			}

			// MATCHED( Tokens._LPAR);
			this.MλMatched(c.c.Value);

			_LPAR = c.c.Value;

			// Single-Line '^terminal' & '>'
			c.c.Save();
			{
				Fragment<global::Zenletia.Parsers.Coco.Token> s2;
				s2 = c.c.CreateFragment();
				_0 =  this.CalcMeasClause(in  s2);
			}
			if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( _0)) {
				c.c.Rollback();
				break;
			}

			// MATCHED( {W1:CalcMeasClause});
			c.c.Sync();
			c.c.Commit();
			// The first clause is added before the loop, so calcs holds at least one entry
			// whenever the production succeeds. AddBinding takes the list by reference, starting
			// from null.
			global::Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref calcs, _0);

			// Line '((',' CalcMeasClause>calcs))*'
			bool endOfInput = false;
			(int commas, int calcs, global::Zenletia.Parsers.Coco.Token comma) _while = default;
			// Each pass tries one comma followed by one CalcMeasClause. The pass stops at the
			// first token that is not a comma, at a comma not followed by a valid clause, or at
			// the end of input.
			while (true) {
				c.c.Save();
				if (!c.c.MoveNext()) {
					endOfInput = true;
					break;
				}

				// Snapshots the list lengths and the last comma before the attempt. If the pass
				// breaks, the bindings can be cut back to their state after the last completed
				// pair.
				_while = (((_comma == null) ? 0 : _comma.Count), ((calcs == null) ? 0 : calcs.Count), _COMMA);
				if((c.c.Value == null) || !(c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._COMMA, this, default(RObjectType)))) {
					this.MλFailed(c.c.Value);
					break;
				}

				// MATCHED( Tokens._COMMA);
				this.MλMatched(c.c.Value);

				_COMMA = c.c.Value;

				// Single-Line '^terminal' & '>'
				c.c.Save();
				{
					Fragment<global::Zenletia.Parsers.Coco.Token> s2;
					s2 = c.c.CreateFragment();
					_1 =  this.CalcMeasClause(in  s2);
				}
				if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( _1)) {
					c.c.Rollback();
					break;
				}

				// MATCHED( {W1:CalcMeasClause});
				c.c.Sync();
				c.c.Commit();
				global::Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref calcs, _1);

				if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( _COMMA )) {
					break;
				}

				// MATCHED( Tokens._COMMA);
				global::Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref _comma, _COMMA );
				// A completed comma-and-clause pair is committed here. Only then are both bindings
				// kept for the next pass.
				c.c.Commit();
			}

			// Truncation is skipped when input ended. An end reached on the first pass would leave
			// the default snapshot of zero lengths, and truncating to it would drop the required
			// first clause.
			if (!endOfInput) {
				global::Zenletia.Matchine.Runtime.MatcherOps.SetLength(_comma, _while.commas);
				global::Zenletia.Matchine.Runtime.MatcherOps.SetLength(calcs, _while.calcs);
				_COMMA = _while.comma;
			}

			// Discards the Save from the pass that stopped the loop, so MoveNext reads the
			// stopping token again, which must be ')'. For "( a AS (x), b AS (y) )", the second
			// pass stops at ')' with two calcs and one comma.
			c.c.Rollback();
			if (!c.c.MoveNext()) break;
			if((c.c.Value == null) || !(c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)))) {
				this.MλFailed(c.c.Value);
				break;
			}

			// MATCHED( Tokens._RPAR);
			this.MλMatched(c.c.Value);

			_RPAR = c.c.Value;

			// _comma is null when only one clause was given, because AddBinding is never reached
			// for commas in that case.
			c.c.SyncParent();  return CreateAddCalcsClause(_ADD,_MEASURES,_LPAR,calcs,_comma,_RPAR);
		} while (false);

		c.c.Reset(C_0);
		return null;
}

	/// <summary>
	/// Production: 'FilterClause'.
	/// </summary>
	/// <returns>The corresponding object if the matching operation succeed; otherwise <see langword="null"/>.</returns>
	/// <remarks>
	/// Code generated using the pattern:
	/// <code>
	/// 'MEASURES' 'TO' Expression> m | Name 'TO' Expression> h
	/// </code>
	/// </remarks>
	protected virtual global::Miberia.Ora.Sql.Ast.OraFilterClause FilterClause(in  Fragment<global::Zenletia.Parsers.Coco.Token> s) {
		CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);

		int C_0 = 0;
		global::Zenletia.Parsers.Coco.Token _MEASURES = null;
		global::Zenletia.Parsers.Coco.Token _TO__ = null;
		global::Miberia.AnsiSql.AST.SqlExpr _0 = null;
		global::Miberia.AnsiSql.AST.SqlExpr m = null;
		global::Miberia.AnsiSql.AST.SqlName _1 = null;
		global::Miberia.AnsiSql.AST.SqlName _2 = null;
		global::Zenletia.Parsers.Coco.Token _TO__2 = null;
		global::Miberia.AnsiSql.AST.SqlExpr _3 = null;
		global::Miberia.AnsiSql.AST.SqlExpr h = null;

		do {
			if (!s.MλAlloc(ref c)) break;
			C_0 = c.c.RootIndex;

			// Segment: ''MEASURES' 'TO' Expression> m'

			if (!c.c.MoveNext()) break;
			if((c.c.Value == null) || !(c.c.Value.MλMatch<RObjectType>(Tokens._MEASURES, this, default(RObjectType)))) {
				this.MλFailed(c.c.Value);
				break;
			}

			// MATCHED( Tokens._MEASURES);
			this.MλMatched(c.c.Value);

			_MEASURES = c.c.Value;

			if (!c.c.MoveNext()) break;
			if((c.c.Value == null) || !(c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TO_, this, default(RObjectType)))) {
				this.MλFailed(c.c.Value);
				break;
			}

			// MATCHED( Tokens._TO_);
			this.MλMatched(c.c.Value);

			_TO__ = c.c.Value;

			// Single-Line '^terminal' & '>'
			c.c.Save();
			{
				Fragment<global::Zenletia.Parsers.Coco.Token> s2;
				s2 = c.c.CreateFragment();
				_0 =  this.Expression(in  s2);
			}
			if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( _0)) {
				c.c.Rollback();
				break;
			}

			// MATCHED( {W1:Expression});
			c.c.Sync();
			c.c.Commit();
			m = _0;

			// This branch builds the node with the measures factory. The Name branch below uses a
			// different factory, so callers can tell the two forms apart by which Create method
			// ran.
			c.c.SyncParent();  return CreateFilterClauseMeasures(_MEASURES,_TO__,m);
		} while (false);

		// Rewinds to the first token so the second alternative parses from the start, even if
		// MEASURES and TO were already consumed.
		c.c.Reset(C_0);

		do {
			// A new cursor is allocated from the same fragment, and its start index is recorded
			// again for the final reset.
			if (!s.MλAlloc(ref c)) break;
			C_0 = c.c.RootIndex;

			// Segment: 'Name 'TO' Expression> h'
			c.c.Save();
			{
				Fragment<global::Zenletia.Parsers.Coco.Token> s2;
				s2 = c.c.CreateFragment();
				_1 =  this.Name(in  s2);
			}
			if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( _1)) {
				c.c.Rollback();
				break;
			}

			// MATCHED( {W1:Name});
			c.c.Sync();
			c.c.Commit();
			// Only the committed Name result is passed on. _1 is kept separate so a failed Name
			// call never reaches the factory.
			_2 = _1;

			if (!c.c.MoveNext()) break;
			if((c.c.Value == null) || !(c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TO_, this, default(RObjectType)))) {
				this.MλFailed(c.c.Value);
				break;
			}

			// MATCHED( Tokens._TO_);
			this.MλMatched(c.c.Value);

			_TO__2 = c.c.Value;

			// Single-Line '^terminal' & '>'
			c.c.Save();
			{
				Fragment<global::Zenletia.Parsers.Coco.Token> s2;
				s2 = c.c.CreateFragment();
				_3 =  this.Expression(in  s2);
			}
			if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( _3)) {
				c.c.Rollback();
				break;
			}

			// MATCHED( {W1:Expression});
			c.c.Sync();
			c.c.Commit();
			h = _3;

			// For "hier1 TO expr" the factory receives the name hier1, the TO token and the parsed
			// expression.
			c.c.SyncParent();  return CreateFilterClauseHierAlias(_2,_TO__2,h);
		} while (false);

		// Both alternatives failed, so the cursor is rewound and null tells the caller that no
		// filter clause starts here.
		c.c.Reset(C_0);
		return null;
}

	/// <summary>
	/// Production: 'FilterClauses'.
	/// </summary>
	/// <returns>The corresponding object if the matching operation succeed; otherwise <see langword="null"/>.</returns>
	/// <remarks>
	/// Code generated using the pattern:
	/// <code>
	/// 'FILTER' 'FACT' '(' FilterClause>fc ('\u002C' FilterClause>fc)* ')'
	/// </code>
	/// </remarks>
	protected virtual global::Miberia.Ora.Sql.Ast.OraFilterClauses FilterClauses(in  Fragment<global::Zenletia.Parsers.Coco.Token> s) {
		CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);

		int C_0 = 0;
		global::Zenletia.Parsers.Coco.Token _FILTER = null;
		global::Zenletia.Parsers.Coco.Token _FACT = null;
		global::Zenletia.Parsers.Coco.Token _LPAR = null;
		global::Miberia.Ora.Sql.Ast.OraFilterClause _0 = null;
		IList<global::Miberia.Ora.Sql.Ast.OraFilterClause> fc = null;
		global::Zenletia.Parsers.Coco.Token _COMMA = null;
		global::Miberia.Ora.Sql.Ast.OraFilterClause _1 = null;
		IList<global::Zenletia.Parsers.Coco.Token> _comma = null;
		global::Zenletia.Parsers.Coco.Token _RPAR = null;

		do {
			if (!s.MλAlloc(ref c)) break;
			C_0 = c.c.RootIndex;

			// Segment: ''FILTER' 'FACT' '(' FilterClause>fc ('\u002C' FilterClause>fc)* ')''

			if (!c.c.MoveNext()) break;
			if((c.c.Value == null) || !(c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._FILTER, this, default(RObjectType)))) {
				this.MλFailed(c.c.Value);
				break;
			}

			// MATCHED( Tokens._FILTER);
			this.MλMatched(c.c.Value);

			_FILTER = c.c.Value;

			if (!c.c.MoveNext()) break;
			if((c.c.Value == null) || !(c.c.Value.MλMatch<RObjectType>(Tokens._FACT, this, default(RObjectType)))) {
				this.MλFailed(c.c.Value);
				break;
			}

			// MATCHED( Tokens._FACT);
			this.MλMatched(c.c.Value);

			_FACT = c.c.Value;

			if (!c.c.MoveNext()) break;
			if((c.c.Value == null) || !(c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)))) {
				this.MλFailed(c.c.Value);
				break;
			}

			// MATCHED( Tokens._LPAR);
			this.MλMatched(c.c.Value);

			_LPAR = c.c.Value;

			// Single-Line '^terminal' & '>'
			c.c.Save();
			{
				Fragment<global::Zenletia.Parsers.Coco.Token> s2;
				s2 = c.c.CreateFragment();
				_0 =  this.FilterClause(in  s2);
			}
			if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( _0)) {
				c.c.Rollback();
				break;
			}

			// MATCHED( {W1:FilterClause});
			c.c.Sync();
			c.c.Commit();
			// As in AddCalcsClause, the first FilterClause is required, and the loop only adds
			// further comma-separated ones.
			global::Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref fc, _0);

			// Line '((',' FilterClause>fc))*'
			bool endOfInput = false;
			(int commas, int fc, global::Zenletia.Parsers.Coco.Token comma) _while = default;
			while (true) {
				c.c.Save();
				if (!c.c.MoveNext()) {
					endOfInput = true;
					break;
				}

				// The snapshot records fc and comma counts plus the last comma. For example, after
				// "a TO x, b TO y" it holds two and one when the third pass starts.
				_while = (((_comma == null) ? 0 : _comma.Count), ((fc == null) ? 0 : fc.Count), _COMMA);
				if((c.c.Value == null) || !(c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._COMMA, this, default(RObjectType)))) {
					this.MλFailed(c.c.Value);
					break;
				}

				// MATCHED( Tokens._COMMA);
				this.MλMatched(c.c.Value);

				_COMMA = c.c.Value;

				// Single-Line '^terminal' & '>'
				c.c.Save();
				{
					Fragment<global::Zenletia.Parsers.Coco.Token> s2;
					s2 = c.c.CreateFragment();
					_1 =  this.FilterClause(in  s2);
				}
				if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( _1)) {
					c.c.Rollback();
					break;
				}

				// MATCHED( {W1:FilterClause});
				c.c.Sync();
				c.c.Commit();
				global::Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref fc, _1);

				if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( _COMMA )) {
					break;
				}

				// MATCHED( Tokens._COMMA);
				global::Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref _comma, _COMMA );
				c.c.Commit();
			}

			// As in AddCalcsClause, a loop that stopped at the end of input keeps its lists whole,
			// because its snapshot may be the default or one pass out of date.
			if (!endOfInput) {
				global::Zenletia.Matchine.Runtime.MatcherOps.SetLength(_comma, _while.commas);
				global::Zenletia.Matchine.Runtime.MatcherOps.SetLength(fc, _while.fc);
				_COMMA = _while.comma;
			}

			// Drops the stopped pass so the token that was not a comma is read again as the
			// required ')'.
			c.c.Rollback();
			if (!c.c.MoveNext()) break;
			if((c.c.Value == null) || !(c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)))) {
				this.MλFailed(c.c.Value);
				break;
			}

			// MATCHED( Tokens._RPAR);
			this.MλMatched(c.c.Value);

			_RPAR = c.c.Value;

			// fc always has one or more entries here, and _comma has one fewer entry than fc, or
			// is null when there is a single clause.
			c.c.SyncParent();  return CreateFilterClauses(_FILTER,_FACT,_LPAR,fc,_comma,_RPAR);
		} while (false);

		c.c.Reset(C_0);
		return null;
}

	/// <summary>
	/// Production: 'HierarchiesClause'.
	/// </summary>
	/// <returns>The corresponding object if the matching operation succeed; otherwise <see langword="null"/>.</returns>
	/// <remarks>
	/// Code generated using the pattern:
	/// <code>
	/// 'HIERARCHIES' ColumnNameList>hiers
	/// </code>
	/// </remarks>
	protected virtual global::Miberia.Ora.Sql.Ast.OraHierarchiesClause HierarchiesClause(in  Fragment<global::Zenletia.Parsers.Coco.Token> s) {
		CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);

		int C_0 = 0;
		global::Zenletia.Parsers.Coco.Token _HIERARCHIES = null;
		global::Miberia.AnsiSql.AST.SqlColumnNameList _0 = null;
		global::Miberia.AnsiSql.AST.SqlColumnNameList hiers = null;

		do {
			if (!s.MλAlloc(ref c)) break;
			C_0 = c.c.RootIndex;

			// Segment: ''HIERARCHIES' ColumnNameList>hiers'

			if (!c.c.MoveNext()) break;
			if((c.c.Value == null) || !(c.c.Value.MλMatch<RObjectType>(Tokens._HIERARCHIES, this, default(RObjectType)))) {
				this.MλFailed(c.c.Value);
				break;
			}

			// MATCHED( Tokens._HIERARCHIES);
			this.MλMatched(c.c.Value);

			_HIERARCHIES = c.c.Value;

			// Single-Line '^terminal' & '>'
			c.c.Save();
			{
				Fragment<global::Zenletia.Parsers.Coco.Token> s2;
				s2 = c.c.CreateFragment();
				// The column-name list is parsed from its own fragment. Anything after it is left
				// for the caller to read.
				_0 =  this.ColumnNameList(in  s2);
			}
			if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( _0)) {
				c.c.Rollback();
				break;
			}

			// MATCHED( {W1:ColumnNameList});
			c.c.Sync();
			c.c.Commit();
			hiers = _0;

			// The node holds the HIERARCHIES token and the parsed list. A failure at either step
			// resets to the recorded start and returns null.
			c.c.SyncParent();  return CreateHierarchiesClause(_HIERARCHIES,hiers);
		} while (false);

		c.c.Reset(C_0);
		return null;
}
#endregion

	}

}
