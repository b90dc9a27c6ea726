/*
 * Parses the entries and modifier clauses of a JSON object constructor in a SQL grammar: ON NULL
 * handling, WITH/WITHOUT UNIQUE KEYS, a returning type with TYPENAME, wildcard entries, and
 * key/value entries with an optional FORMAT JSON suffix. Each rule takes a token fragment,
 * allocates a cursor from it, and returns a node from a matching Create* factory, or null when the
 * input does not match. The rules share one backtracking protocol: Save before a sub-rule,
 * Rollback when it fails, Sync and Commit when it succeeds, SyncParent just before returning a
 * node, and Reset to the root index before returning null. RegularEntryWithFormatClause calls
 * RegularEntry, which tries KeyValueRegularEntry before ExprColonExprRegularEntry.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using FailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.Ora.Parser
{

public partial class OraParser: SqlParser
{
	/**
	 * ::= ( :ABSENT: | :NULL: ) :ON: :NULL:
	 */
	protected virtual OraJsonOnNullClause JsonOnNullClause(in Fragment<Token> s)
	{
		var c = default(CursorForFragment<Token>);
		int rule0 = 0;
		var tt = null as Token;
		var o = null as Token;
		var on = null as Token;

		// Runs after the ABSENT or NULL keyword has matched. It stores that keyword in tt, then
		// requires ON and NULL in that order, storing them in o and on. It returns false if the
		// tokens run out or either keyword is missing.
		bool MatchOnNull()
		{
			tt = c.c.Value;
			if (!c.c.MoveNext()) {
				return false;
			}
			if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(SqlTokens._ON, this, default(RObjectType))) {
				this.MλFailed(c.c.Value);
				return false;
			}
			this.MλMatched(c.c.Value);
			o = c.c.Value;
			if (!c.c.MoveNext()) {
				return false;
			}
			if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(SqlTokens._NULL, this, default(RObjectType))) {
				this.MλFailed(c.c.Value);
				return false;
			}
			this.MλMatched(c.c.Value);
			on = c.c.Value;
			return true;
		}

		bool allocated = s.MλAlloc(ref c);
		bool matched = false;
		// The NULL branch rewinds only when the ABSENT branch consumed tokens and then failed. If
		// ABSENT never matched, the cursor still sits on the first token, so NULL is tested
		// against that same token.
		bool restore = !allocated;
		if (allocated) {
			rule0 = c.c.RootIndex;
			// An empty fragment fails before any Save, so this path only resets and does not roll
			// back.
			if (!c.c.MoveNext()) {
				c.c.Reset(rule0);
				return null;
			}
			c.c.Save();
			if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._ABSENT, this, default(RObjectType))) {
				this.MλMatched(c.c.Value);
				matched = MatchOnNull();
				restore = !matched;
			} else {
				this.MλFailed(c.c.Value);
			}
		}
		if (!matched) {
			if (restore) {
				c.c.Restore();
			}
			if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._NULL, this, default(RObjectType))) {
				this.MλMatched(c.c.Value);
				matched = MatchOnNull();
				if (!matched) {
					// This undoes the Save taken before the first keyword. The failure path below
					// then rolls back and resets.
					c.c.Restore();
				}
			} else {
				this.MλFailed(c.c.Value);
			}
		}
		if (!matched) {
			c.c.Rollback();
			c.c.Reset(rule0);
			return null;
		}
		c.c.SyncParent();
		return CreateJsonOnNullClause(tt, o, on);
	}

	/**
	 * ::= type :WITH: :TYPENAME:
	 */
	protected virtual OraJsonValueReturnType JsonObjectReturnVarcharWithTypename(in Fragment<Token> s)
	{
		var c = default(CursorForFragment<Token>);
		int rule0 = 0;
		var varchar2 = null as SqlDataType;
		var with = null as Token;
		var o = null as Token;
		// Parsing is strictly sequential: the data type, then WITH, then TYPENAME. Any miss falls
		// through to the single Reset, so the rule returns either the complete node or null.
		if (s.MλAlloc(ref c)) {
			rule0 = c.c.RootIndex;
			c.c.Save();
			var fragment = c.c.CreateFragment();
			var dataType = this.Type(ref fragment);
			if (FailTest.MλIsFail(dataType)) {
				c.c.Rollback();
			} else {
				c.c.Sync();
				c.c.Commit();
				varchar2 = dataType;
				if (c.c.MoveNext()) {
					if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._WITH, this, default(RObjectType))) {
						this.MλMatched(c.c.Value);
						with = c.c.Value;
						if (c.c.MoveNext()) {
							// TYPENAME is taken from the unqualified Tokens class, not the
							// SqlTokens alias used for the other keywords.
							if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._TYPENAME, this, default(RObjectType))) {
								this.MλMatched(c.c.Value);
								o = c.c.Value;
								c.c.SyncParent();
								return CreateJsonObjectReturnVarcharWithTypename(varchar2, with, o);
							} else {
								this.MλFailed(c.c.Value);
							}
						}
					} else {
						this.MλFailed(c.c.Value);
					}
				}
			}
		}
		c.c.Reset(rule0);
		return null;
	}

	/**
	 * ::= qualifiedasterisk
	 */
	protected virtual OraWildCardEntry WildCardEntry(in Fragment<Token> s)
	{
		var c = default(CursorForFragment<Token>);
		int rule0 = 0;
		var qa = null as SqlQualifiedAsterisk;
		if (s.MλAlloc(ref c)) {
			rule0 = c.c.RootIndex;
			c.c.Save();
			var fragment = c.c.CreateFragment();
			var asterisk = this.QualifiedAsterisk(ref fragment);
			if (FailTest.MλIsFail(asterisk)) {
				c.c.Rollback();
			} else {
				c.c.Sync();
				c.c.Commit();
				qa = asterisk;
				c.c.SyncParent();
				return CreateWildCardEntry(qa);
			}
		}
		c.c.Reset(rule0);
		return null;
	}

	/**
	 * ::= [ :KEY: ] expression ( :VALUE: | :IS: ) expression
	 *   | [ :KEY: ] valueexpressionprimary :IS: expression
	 */
	protected virtual OraKeyValueRegularEntry KeyValueRegularEntry(in Fragment<Token> s)
	{
		var c = default(CursorForFragment<Token>);
		// These bits mark retries that have already been used. Bit 2 means the first alternative
		// was tried without KEY. Bit 1 means IS was already tried at the operator position. Bit 4
		// means the second alternative was tried without KEY. Setting a bit stops that retry from
		// repeating.
		uint i = 0U;
		int rule0 = 0;
		var fragment = default(Fragment<Token>);
		var key = null as Token;
		var expr = null as SqlExpr;
		var value = null as Token;
		var valueExpr = null as SqlExpr;
		var keyBackup = key;
		bool allocated = s.MλAlloc(ref c);
		bool parseExpression = false;
		// This is true only when allocation failed. It makes the first loop pass go straight to
		// the IS check.
		bool resumeAtOperator = !allocated;
		if (allocated) {
			rule0 = c.c.RootIndex;
			c.c.Save();
			if (!c.c.MoveNext()) {
				// With no tokens there is nothing to try KEY on, so the retry without KEY is
				// marked as used and the expression is attempted directly.
				i |= 2U;
				parseExpression = true;
			} else {
				i &= ~2U;
				keyBackup = key;
				if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._KEY, this, default(RObjectType))) {
					this.MλMatched(c.c.Value);
					key = c.c.Value;
					parseExpression = true;
				} else {
					// When KEY does not match, parseExpression stays false. The loop then skips
					// straight to the bit-2 retry, which restores the cursor and parses the
					// expression without KEY.
					this.MλFailed(c.c.Value);
				}
			}
		}
		while (true) {
			bool parseValue = false;
			bool restore = resumeAtOperator;
			bool tryIs = resumeAtOperator;
			resumeAtOperator = false;
			if (parseExpression) {
				c.c.Save();
				fragment = c.c.CreateFragment();
				var first = this.Expression(ref fragment);
				if (FailTest.MλIsFail(first)) {
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					expr = first;
					if (c.c.MoveNext()) {
						c.c.Save();
						// Clears bit 1 on each pass that reaches the operator, so the retry
						// without KEY can test IS again. For "a IS b", VALUE fails on IS, tryIs is
						// set, and IS then matches with b as the value expression.
						i &= ~1U;
						if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._VALUE, this, default(RObjectType))) {
							this.MλMatched(c.c.Value);
							parseValue = true;
						} else {
							this.MλFailed(c.c.Value);
							tryIs = true;
						}
					}
				}
			}
			while (parseValue || tryIs) {
				if (parseValue) {
					// The current token is the VALUE or IS keyword that just matched. It is passed
					// to the factory as the operator.
					value = c.c.Value;
					c.c.Save();
					fragment = c.c.CreateFragment();
					var second = this.Expression(ref fragment);
					if (!FailTest.MλIsFail(second)) {
						c.c.Sync();
						c.c.Commit();
						valueExpr = second;
						c.c.SyncParent();
						return CreateKeyValueRegularEntry(key, expr, value, valueExpr);
					}
					c.c.Rollback();
					// If the value expression after VALUE fails, the cursor goes back to the
					// operator token so IS can be checked there. Since that token was VALUE, the
					// check fails and this pass ends.
					restore = true;
				}
				if (restore) {
					c.c.Restore();
				}
				parseValue = false;
				restore = false;
				tryIs = false;
				if ((i & 1U) == 0U) {
					i |= 1U;
					if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._IS, this, default(RObjectType))) {
						this.MλMatched(c.c.Value);
						parseValue = true;
						continue;
					}
					this.MλFailed(c.c.Value);
				}
				c.c.Rollback();
			}
			// If the attempt with KEY failed, the cursor is restored and the whole alternative is
			// reparsed with key cleared. This lets a leading KEY token be read as part of the
			// first expression instead.
			if ((i & 2U) == 0U) {
				c.c.Restore();
				i |= 2U;
				key = keyBackup;
				parseExpression = true;
				continue;
			}
			c.c.Rollback();
			c.c.Reset(rule0);
			break;
		}

		// The second alternative starts again from the original fragment. It accepts an optional
		// KEY, a value-expression primary, IS, and then an expression, and it builds the same node
		// type as the first alternative.
		var keyword = null as Token;
		var primary = null as SqlExpr;
		var isToken = null as Token;
		var isExpr = null as SqlExpr;
		var keywordBackup = keyword;
		bool parsePrimary = false;
		if (s.MλAlloc(ref c)) {
			rule0 = c.c.RootIndex;
			c.c.Save();
			if (!c.c.MoveNext()) {
				i |= 4U;
				parsePrimary = true;
			} else {
				i &= ~4U;
				keywordBackup = keyword;
				if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._KEY, this, default(RObjectType))) {
					this.MλMatched(c.c.Value);
					keyword = c.c.Value;
					parsePrimary = true;
				} else {
					this.MλFailed(c.c.Value);
				}
			}
		}
		while (true) {
			if (parsePrimary) {
				c.c.Save();
				fragment = c.c.CreateFragment();
				var candidate = this.ValueExpressionPrimary(ref fragment);
				if (FailTest.MλIsFail(candidate)) {
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					primary = candidate;
					if (c.c.MoveNext()) {
						if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._IS, this, default(RObjectType))) {
							this.MλMatched(c.c.Value);
							isToken = c.c.Value;
							c.c.Save();
							fragment = c.c.CreateFragment();
							var rhs = this.Expression(ref fragment);
							if (!FailTest.MλIsFail(rhs)) {
								c.c.Sync();
								c.c.Commit();
								isExpr = rhs;
								c.c.SyncParent();
								return CreateKeyValueRegularEntry(keyword, primary, isToken, isExpr);
							}
							c.c.Rollback();
						} else {
							this.MλFailed(c.c.Value);
						}
					}
				}
			}
			// This is the same retry without KEY as the first alternative, but tracked with bit 4.
			// When both attempts fail, the rule returns null.
			if ((i & 4U) == 0U) {
				c.c.Restore();
				i |= 4U;
				keyword = keywordBackup;
				parsePrimary = true;
				continue;
			}
			c.c.Rollback();
			c.c.Reset(rule0);
			return null;
		}
	}

	/**
	 * ::= expression [ :COLON: expression ]
	 */
	protected virtual OraExprColonExprRegularEntry ExprColonExprRegularEntry(in Fragment<Token> s)
	{
		var c = default(CursorForFragment<Token>);
		int rule0 = 0;
		var expr = null as SqlExpr;
		var cl = null as Token;
		var expr2 = null as SqlExpr;
		// expr3 is a snapshot of the optional part taken before trying COLON. Both of its fields
		// are still null at that point. A non-null snapshot also shows that a token followed the
		// first expression.
		var expr3 = null as dc<SqlExpr, Token>;
		bool matched = false;
		if (s.MλAlloc(ref c)) {
			rule0 = c.c.RootIndex;
			c.c.Save();
			var fragment = c.c.CreateFragment();
			var first = this.Expression(ref fragment);
			if (FailTest.MλIsFail(first)) {
				c.c.Rollback();
				c.c.Reset(rule0);
				return null;
			}
			c.c.Sync();
			c.c.Commit();
			expr = first;
			c.c.Save();
			// When no token follows the first expression, the optional part is simply absent, and
			// the rule succeeds with cl and expr2 left null.
			if (!c.c.MoveNext()) {
				matched = true;
			} else {
				expr3 = new dc<SqlExpr, Token>(expr2, cl);
				if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._COLON, this, default(RObjectType))) {
					this.MλMatched(c.c.Value);
					cl = c.c.Value;
					c.c.Save();
					fragment = c.c.CreateFragment();
					var second = this.Expression(ref fragment);
					if (FailTest.MλIsFail(second)) {
						c.c.Rollback();
					} else {
						c.c.Sync();
						c.c.Commit();
						expr2 = second;
						matched = true;
					}
				} else {
					this.MλFailed(c.c.Value);
				}
			}
		}
		// If COLON or the second expression failed, the cursor is restored to the point just after
		// the first expression. cl and expr2 are reset from the snapshot, so "a , x" yields an
		// entry holding only a. Null is returned only when no snapshot was taken.
		if (!matched) {
			if (expr3 is null) {
				c.c.Reset(rule0);
				return null;
			}
			c.c.Restore();
			expr2 = expr3.expr2;
			cl = expr3.cl;
		}
		c.c.SyncParent();
		return CreateExprColonExprRegularEntry(expr, cl, expr2);
	}

	/**
	 * ::= ( :WITH: | :WITHOUT: ) :UNIQUE: :KEYS:
	 */
	protected virtual OraJsonObjectWithUniqueKeysClause JsonObjectWithUniqueKeysClause(in Fragment<Token> s)
	{
		var c = default(CursorForFragment<Token>);
		int rule0 = 0;
		var nullClause = null as Token;
		var unique = null as Token;
		var keys = null as Token;

		bool MatchUniqueKeys()
		{
			// Runs after WITH or WITHOUT has matched. It keeps that keyword, then requires UNIQUE
			// and KEYS in that order.
			nullClause = c.c.Value;
			if (!c.c.MoveNext()) {
				return false;
			}
			if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(SqlTokens._UNIQUE, this, default(RObjectType))) {
				this.MλFailed(c.c.Value);
				return false;
			}
			this.MλMatched(c.c.Value);
			unique = c.c.Value;
			if (!c.c.MoveNext()) {
				return false;
			}
			if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(SqlTokens._KEYS, this, default(RObjectType))) {
				this.MλFailed(c.c.Value);
				return false;
			}
			this.MλMatched(c.c.Value);
			keys = c.c.Value;
			return true;
		}

		bool allocated = s.MλAlloc(ref c);
		bool matched = false;
		// This follows the same two-branch pattern as JsonOnNullClause. A failed WITH branch
		// rewinds before WITHOUT is tested, while an unmatched WITH leaves the cursor on the same
		// token.
		bool restore = !allocated;
		if (allocated) {
			rule0 = c.c.RootIndex;
			if (!c.c.MoveNext()) {
				c.c.Reset(rule0);
				return null;
			}
			c.c.Save();
			if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._WITH, this, default(RObjectType))) {
				this.MλMatched(c.c.Value);
				matched = MatchUniqueKeys();
				restore = !matched;
			} else {
				this.MλFailed(c.c.Value);
			}
		}
		if (!matched) {
			if (restore) {
				c.c.Restore();
			}
			if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._WITHOUT, this, default(RObjectType))) {
				this.MλMatched(c.c.Value);
				matched = MatchUniqueKeys();
				if (!matched) {
					c.c.Restore();
				}
			} else {
				this.MλFailed(c.c.Value);
			}
		}
		if (!matched) {
			c.c.Rollback();
			c.c.Reset(rule0);
			return null;
		}
		c.c.SyncParent();
		return CreateJsonObjectWithUniqueKeysClause(nullClause, unique, keys);
	}

	/**
	 * ::= keyvalueregularentry | exprcolonexprregularentry
	 */
	protected virtual IOraRegularEntry RegularEntry(in Fragment<Token> s)
	{
		var c = default(CursorForFragment<Token>);
		int rule0 = 0;
		var fragment = default(Fragment<Token>);
		var kre = null as OraKeyValueRegularEntry;
		if (s.MλAlloc(ref c)) {
			rule0 = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			var keyValue = this.KeyValueRegularEntry(in fragment);
			if (FailTest.MλIsFail(keyValue)) {
				c.c.Rollback();
			} else {
				c.c.Sync();
				c.c.Commit();
				kre = keyValue;
				c.c.SyncParent();
				return kre;
			}
		}
		// The first attempt's cursor is reset, and a new cursor is allocated from the same
		// fragment, so the second alternative starts at the same tokens.
		c.c.Reset(rule0);

		var ecre = null as OraExprColonExprRegularEntry;
		if (s.MλAlloc(ref c)) {
			rule0 = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			var exprColonExpr = this.ExprColonExprRegularEntry(in fragment);
			if (FailTest.MλIsFail(exprColonExpr)) {
				c.c.Rollback();
			} else {
				c.c.Sync();
				c.c.Commit();
				ecre = exprColonExpr;
				c.c.SyncParent();
				return ecre;
			}
		}
		c.c.Reset(rule0);
		return null;
	}

	/**
	 * ::= regularentry [ :FORMAT: :JSON: ]
	 */
	protected virtual OraRegularEntryWithFormatClause RegularEntryWithFormatClause(in Fragment<Token> s)
	{
		var c = default(CursorForFragment<Token>);
		int rule0 = 0;
		var regularEntry = null as IOraRegularEntry;
		var json = null as Token;
		var format = null as Token;
		// sp snapshots format and json, both null, before FORMAT is tried. If FORMAT JSON is
		// incomplete, the code restores to the point just after the entry and returns it without a
		// format clause.
		var sp = null as de<Token, Token>;
		bool matched = false;
		if (s.MλAlloc(ref c)) {
			rule0 = c.c.RootIndex;
			c.c.Save();
			var fragment = c.c.CreateFragment();
			var entry = this.RegularEntry(in fragment);
			if (FailTest.MλIsFail(entry)) {
				c.c.Rollback();
				c.c.Reset(rule0);
				return null;
			}
			c.c.Sync();
			c.c.Commit();
			regularEntry = entry;
			c.c.Save();
			// An entry at the end of the fragment succeeds with format and json left null.
			if (!c.c.MoveNext()) {
				matched = true;
			} else {
				sp = new de<Token, Token>(json, format);
				if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._FORMAT, this, default(RObjectType))) {
					this.MλMatched(c.c.Value);
					format = c.c.Value;
					if (c.c.MoveNext()) {
						if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._JSON, this, default(RObjectType))) {
							this.MλMatched(c.c.Value);
							json = c.c.Value;
							matched = true;
						} else {
							this.MλFailed(c.c.Value);
						}
					}
				} else {
					this.MλFailed(c.c.Value);
				}
			}
		}
		if (!matched) {
			if (sp is null) {
				c.c.Reset(rule0);
				return null;
			}
			c.c.Restore();
			json = sp.json;
			format = sp.format;
		}
		c.c.SyncParent();
		return CreateRegularEntryWithFormatClause(regularEntry, format, json);
	}
}}
