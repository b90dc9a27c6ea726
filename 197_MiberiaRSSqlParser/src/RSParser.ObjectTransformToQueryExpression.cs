/*
 * Extends the inherited PostgreSQL-style grammar with extra rules: an OBJECT_TRANSFORM(input KEEP
 * … SET …) expression, more value primaries, a WITH NO SCHEMA BINDING view option, TOP start
 * options, LIMIT/OFFSET select-body clauses and a query expression built from a bare query body.
 * Every rule follows one pattern. It opens a cursor over its input fragment and takes a checkpoint
 * with Save. It passes a child fragment to a sub-rule, then keeps the tokens with Sync and Commit,
 * or discards them with Rollback. On failure it resets to the start index. Overrides that find no
 * match of their own fall back to the base rule. Non-override rules return null instead.
 */
using System.Collections.Generic;

using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;

using Miberia.AnsiSql.AST;

using Miberia.RS.Sql.Ast;

using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Parser;


namespace Miberia.RS.Sql.Parser;
public partial class RSParser : PgParser
{
/// <summary>
/// Matches OBJECT_TRANSFORM, "(", an input expression, an optional KEEP list, an optional SET list
/// and ")". The two optional lists are found by backtracking. Bit 2 of skipped records that the
/// KEEP slot has been dropped, and bit 1 does the same for SET, so each slot is retried empty at
/// most once. For example, "OBJECT_TRANSFORM(x SET a, b)" first fails on KEEP. It is then retried
/// with KEEP skipped, and SET matches a and b before ")".
/// </summary>
protected virtual SqlExpr ObjectTransform(in Fragment<Zenletia.Parsers.Coco.Token> s){
	var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
	
	uint skipped = 0;
	int start = 0;
	global::Zenletia.Parsers.Coco.Token objectTransform = null;
	global::Zenletia.Parsers.Coco.Token leftParen = null;
	global::Miberia.AnsiSql.AST.SqlExpr input = null;
	global::Zenletia.Parsers.Coco.Token keep = null;
	IList<global::Miberia.AnsiSql.AST.SqlExpr> keepValues = null;
	IList<global::Zenletia.Parsers.Coco.Token> keepCommas = null;
	global::Zenletia.Parsers.Coco.Token set = null;
	IList<global::Miberia.AnsiSql.AST.SqlExpr> setValues = null;
	IList<global::Zenletia.Parsers.Coco.Token> setCommas = null;
	global::Zenletia.Parsers.Coco.Token rightParen = null;
	(IList<global::Zenletia.Parsers.Coco.Token> Commas, IList<global::Miberia.AnsiSql.AST.SqlExpr> Values, global::Zenletia.Parsers.Coco.Token Keyword) keepSnapshot = default;
	(IList<global::Zenletia.Parsers.Coco.Token> Commas, IList<global::Miberia.AnsiSql.AST.SqlExpr> Values, global::Zenletia.Parsers.Coco.Token Keyword) setSnapshot = default;
	
	if (!s.MλAlloc(ref cursor)) {
		cursor.c.Reset(start);
		return null;
	}
	// RootIndex is read only after a successful allocation, so every failure path before this
	// point resets to 0.
	start = cursor.c.RootIndex;
	if (!cursor.c.MoveNext()) {
		cursor.c.Reset(start);
		return null;
	}
	if (cursor.c.Value is null || !cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._OBJECT_TRANSFORM, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
		MλFailed(cursor.c.Value);
		cursor.c.Reset(start);
		return null;
	}
	MλMatched(cursor.c.Value);
	objectTransform = cursor.c.Value;
	if (!cursor.c.MoveNext()) {
		cursor.c.Reset(start);
		return null;
	}
	if (cursor.c.Value is null || !cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
		MλFailed(cursor.c.Value);
		cursor.c.Reset(start);
		return null;
	}
	MλMatched(cursor.c.Value);
	leftParen = cursor.c.Value;
	// The input expression is parsed in a child fragment and committed before any optional clause
	// is tried. Later backtracking therefore never has to parse it again.
	cursor.c.Save();
	var expressionFragment = cursor.c.CreateFragment();
	input = Expression(in expressionFragment);
	if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlExpr>(input)) {
		cursor.c.Rollback();
		cursor.c.Reset(start);
		return null;
	}
	cursor.c.Sync();
	cursor.c.Commit();
	
	bool skipKeep = false;
	while (true) {
		bool keepFailed = false;
		if (!skipKeep) {
			// This checkpoint is the point that Restore returns to when the KEEP attempt is
			// abandoned.
			cursor.c.Save();
			if (!cursor.c.MoveNext()) {
				// With no token left there is nothing to undo, so the slot is marked as already
				// skipped. This stops a second, identical pass without KEEP.
				skipped |= 2u;
			} else {
				skipped &= ~2u;
				// Captures the list fields before Seq can append to them, so that a failed KEEP
				// can hand back the earlier values. On the first pass these are all null.
				keepSnapshot = (keepCommas, keepValues, keep);
				if (cursor.c.Value is null || !cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._KEEP, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
					MλFailed(cursor.c.Value);
					keepFailed = true;
				} else {
					MλMatched(cursor.c.Value);
					keep = cursor.c.Value;
					cursor.c.Save();
					var keepFragment = cursor.c.CreateFragment();
					// A KEEP list needs at least one comma-separated expression. A KEEP keyword
					// with no expression after it marks this branch as failed.
					if (FailTest.Nullable.MatcherOps.MλIsFail<bool>(Seq<global::Miberia.AnsiSql.AST.SqlExpr, RSParser>(this, ref keepFragment, new global::Zenletia.Common.Tools.Parser.BaseParser.SequenceElementParser<global::Miberia.AnsiSql.AST.SqlExpr, RSParser>((parser, element) => parser.Expression(in element)), global::Miberia.AnsiSql.Parser.Tokens._COMMA, ref keepValues, ref keepCommas, false, 1, int.MaxValue))) {
						cursor.c.Rollback();
						keepFailed = true;
					} else {
						cursor.c.Sync();
						cursor.c.Commit();
					}
				}
			}
		}
		// A failed KEEP skips the SET and ")" steps entirely. Control goes straight to the KEEP
		// fallback below.
		if (!keepFailed) {
			bool setFailed = false;
			cursor.c.Save();
			if (!cursor.c.MoveNext()) {
				skipped |= 1u;
			} else {
				skipped &= ~1u;
				setSnapshot = (setCommas, setValues, set);
				if (cursor.c.Value is null || !cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._SET, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
					MλFailed(cursor.c.Value);
					setFailed = true;
				} else {
					MλMatched(cursor.c.Value);
					set = cursor.c.Value;
					cursor.c.Save();
					var setFragment = cursor.c.CreateFragment();
					// A SET list needs at least two expressions. "SET a" alone fails here, and the
					// SET slot is then retried empty.
					if (FailTest.Nullable.MatcherOps.MλIsFail<bool>(Seq<global::Miberia.AnsiSql.AST.SqlExpr, RSParser>(this, ref setFragment, new global::Zenletia.Common.Tools.Parser.BaseParser.SequenceElementParser<global::Miberia.AnsiSql.AST.SqlExpr, RSParser>((parser, element) => parser.Expression(in element)), global::Miberia.AnsiSql.Parser.Tokens._COMMA, ref setValues, ref setCommas, false, 2, int.MaxValue))) {
						cursor.c.Rollback();
						setFailed = true;
					} else {
						cursor.c.Sync();
						cursor.c.Commit();
					}
				}
			}
			// Tries ")" after the SET attempt. If that does not work, it retries once with SET
			// dropped and the SET fields restored. For "OBJECT_TRANSFORM(x KEEP a)", SET fails on
			// ")", the SET slot is skipped, and the next pass matches ")".
			while (true) {
				if (!setFailed && cursor.c.MoveNext()) {
					if (cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
						MλMatched(cursor.c.Value);
						rightParen = cursor.c.Value;
						cursor.c.SyncParent();
						return CreateObjectTransformFunction(objectTransform, leftParen, input, keep, keepValues, keepCommas, set, setValues, setCommas, rightParen);
					}
					MλFailed(cursor.c.Value);
				}
				// Bit 1 clear means SET has not yet been dropped. Restore rewinds to the
				// checkpoint taken before the SET attempt, so the same token can be tested as ")".
				if ((skipped & 1u) == 0u) {
					cursor.c.Restore();
					skipped |= 1u;
					setCommas = setSnapshot.Commas;
					setValues = setSnapshot.Values;
					set = setSnapshot.Keyword;
					setFailed = false;
					continue;
				}
				// Both the with-SET and without-SET variants have failed. The SET checkpoint is
				// discarded and control falls through to the KEEP fallback.
				cursor.c.Rollback();
				break;
			}
		}
		// Retries the whole SET stage with KEEP omitted and the KEEP fields restored. On that pass
		// bit 1 still holds its old value, but it is reset when the SET token is read again.
		if ((skipped & 2u) == 0u) {
			cursor.c.Restore();
			skipped |= 2u;
			keepCommas = keepSnapshot.Commas;
			keepValues = keepSnapshot.Values;
			keep = keepSnapshot.Keyword;
			skipKeep = true;
			continue;
		}
		cursor.c.Rollback();
		break;
	}
	// Every combination of optional clauses has failed, so the whole rule fails without consuming
	// input.
	cursor.c.Reset(start);
	return null;
}
/// <summary>
/// Ordered choice among the added primaries: object transform, sysdate, prior column, approximate
/// count and approximate percentile. The first alternative that matches wins, so moving an entry
/// changes which rule claims input that several could match. If all of them fail, the inherited
/// primary rule is used.
/// </summary>
protected override SqlExpr ValueExpressionPrimary(in Fragment<Zenletia.Parsers.Coco.Token> s){
	var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
	
	int start = 0;
	Fragment<Zenletia.Parsers.Coco.Token> fragment;
	if (s.MλAlloc(ref cursor)) {
		start = cursor.c.RootIndex;
		cursor.c.Save();
		fragment = cursor.c.CreateFragment();
		global::Miberia.AnsiSql.AST.SqlExpr objectTransform = ObjectTransform(in fragment);
		if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlExpr>(objectTransform)) {
			cursor.c.Rollback();
		} else {
			cursor.c.Sync();
			cursor.c.Commit();
			cursor.c.SyncParent();
			return objectTransform;
		}
	}
	// Each alternative starts again from the same start index, because a failed attempt may have
	// moved the cursor.
	cursor.c.Reset(start);
	if (s.MλAlloc(ref cursor)) {
		start = cursor.c.RootIndex;
		cursor.c.Save();
		fragment = cursor.c.CreateFragment();
		global::Miberia.AnsiSql.AST.SqlExpr sysdate = SysdateFunction(in fragment);
		if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlExpr>(sysdate)) {
			cursor.c.Rollback();
		} else {
			cursor.c.Sync();
			cursor.c.Commit();
			cursor.c.SyncParent();
			return sysdate;
		}
	}
	cursor.c.Reset(start);
	if (s.MλAlloc(ref cursor)) {
		start = cursor.c.RootIndex;
		cursor.c.Save();
		fragment = cursor.c.CreateFragment();
		global::Miberia.RS.Sql.Ast.RSPriorColumnExpr priorColumn = PriorColumnExpr(in fragment);
		if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.RS.Sql.Ast.RSPriorColumnExpr>(priorColumn)) {
			cursor.c.Rollback();
		} else {
			cursor.c.Sync();
			cursor.c.Commit();
			cursor.c.SyncParent();
			return priorColumn;
		}
	}
	cursor.c.Reset(start);
	if (s.MλAlloc(ref cursor)) {
		start = cursor.c.RootIndex;
		cursor.c.Save();
		fragment = cursor.c.CreateFragment();
		global::Miberia.AnsiSql.AST.SqlExpr approximateCount = ApproximateCountFunction(in fragment);
		if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlExpr>(approximateCount)) {
			cursor.c.Rollback();
		} else {
			cursor.c.Sync();
			cursor.c.Commit();
			cursor.c.SyncParent();
			return approximateCount;
		}
	}
	cursor.c.Reset(start);
	if (s.MλAlloc(ref cursor)) {
		start = cursor.c.RootIndex;
		cursor.c.Save();
		fragment = cursor.c.CreateFragment();
		global::Miberia.AnsiSql.AST.SqlExpr approximatePercentile = ApproximatePercentileDiscFunction(in fragment);
		if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlExpr>(approximatePercentile)) {
			cursor.c.Rollback();
		} else {
			cursor.c.Sync();
			cursor.c.Commit();
			cursor.c.SyncParent();
			return approximatePercentile;
		}
	}
	cursor.c.Reset(start);
	return base.ValueExpressionPrimary(in s);
}
/// <summary>
/// Accepts only the exact four-token sequence WITH NO SCHEMA BINDING. If any token is missing or
/// different, it resets and returns null without trying the inherited rule.
/// </summary>
protected override SqlViewOption ViewWith(in Fragment<Zenletia.Parsers.Coco.Token> s){
	var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
	
	int start = 0;
	global::Zenletia.Parsers.Coco.Token with = null;
	global::Zenletia.Parsers.Coco.Token no = null;
	global::Zenletia.Parsers.Coco.Token schema = null;
	global::Zenletia.Parsers.Coco.Token binding = null;
	if (s.MλAlloc(ref cursor)) {
		start = cursor.c.RootIndex;
		if (cursor.c.MoveNext()) {
			if (cursor.c.Value is null || !cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._WITH, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
				MλFailed(cursor.c.Value);
			} else {
				MλMatched(cursor.c.Value);
				with = cursor.c.Value;
				if (cursor.c.MoveNext()) {
					if (cursor.c.Value is null || !cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._NO, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
						MλFailed(cursor.c.Value);
					} else {
						MλMatched(cursor.c.Value);
						no = cursor.c.Value;
						if (cursor.c.MoveNext()) {
							if (cursor.c.Value is null || !cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._SCHEMA, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
								MλFailed(cursor.c.Value);
							} else {
								MλMatched(cursor.c.Value);
								schema = cursor.c.Value;
								if (cursor.c.MoveNext()) {
									if (cursor.c.Value is null || !cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._BINDING, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
										MλFailed(cursor.c.Value);
									} else {
										MλMatched(cursor.c.Value);
										binding = cursor.c.Value;
										// The parent fragment is synced only on full success.
										// Every partial match ends at the reset below.
										cursor.c.SyncParent();
										return CreateViewWith(with, no, schema, binding);
									}
								}
							}
						}
					}
				}
			}
		}
	}
	cursor.c.Reset(start);
	return null;
}
/// <summary>
/// Parses zero or more start options, a required select list and zero or more trailing clauses into
/// a dialect select body. If the select list does not match, the inherited rule is tried on the
/// same input instead.
/// </summary>
protected override SqlSelectBody SelectBody(in Fragment<Zenletia.Parsers.Coco.Token> s){
	var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
	
	int optionsStart = 0;
	int start = 0;
	global::Miberia.AnsiSql.AST.ISqlSelectBodyStartOption startOption = null;
	IList<global::Miberia.AnsiSql.AST.ISqlSelectBodyStartOption> startOptions = null;
	IList<global::Miberia.AnsiSql.AST.SqlExpr> selectItems = null;
	IList<global::Zenletia.Parsers.Coco.Token> selectItemCommas = null;
	var optionsSlice = default(Slice<Zenletia.Parsers.Coco.Token>);
	global::Miberia.AnsiSql.AST.SqlSelectBodyClause selectBodyOption = null;
	IList<global::Miberia.AnsiSql.AST.SqlSelectBodyClause> selectBodyOptions = null;
	int selectBodyOptionCount = 0;
	int startOptionCount = 0;
	if (s.MλAlloc(ref cursor)) {
		start = cursor.c.RootIndex;
		// The count taken before the loop is 0, because startOptions is still null at this point.
		startOptionCount = startOptions == null ? 0 : startOptions.Count;
		Fragment<Zenletia.Parsers.Coco.Token> fragment;
		// Each pass takes one start option, such as TOP. The loop ends on the first failure, and
		// that failed attempt is rolled back so it consumes nothing.
		while (true) {
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			startOption = SelectBodyStartOptions(in fragment);
			if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.ISqlSelectBodyStartOption>(startOption)) {
				cursor.c.Rollback();
				break;
			}
			cursor.c.Sync();
			cursor.c.Commit();
			MatcherOps.AddBinding(ref startOptions, startOption);
			startOptionCount = startOptions == null ? 0 : startOptions.Count;
		}
		// Trims the start-option list to the count recorded after the last successful item.
		MatcherOps.SetLength(startOptions, startOptionCount);
		cursor.c.Save();
		fragment = cursor.c.CreateFragment();
		bool listMatched = !FailTest.Nullable.MatcherOps.MλIsFail<bool>(SelectList(in fragment, out selectItems, out selectItemCommas));
		if (listMatched) {
			cursor.c.Sync();
			// A reported success still counts as a failure if the returned item list is the fail
			// value.
			listMatched = !FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<IList<global::Miberia.AnsiSql.AST.SqlExpr>>(selectItems);
		}
		if (!listMatched) {
			cursor.c.Rollback();
		} else {
			cursor.c.Commit();
			optionsStart = cursor.c.RootIndex + 1;
			selectBodyOptionCount = selectBodyOptions == null ? 0 : selectBodyOptions.Count;
			// Because SelectBodyOption matches one clause per call, this loop can gather LIMIT and
			// OFFSET in either order, and repeated clauses too, until no option matches.
			while (true) {
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				selectBodyOption = SelectBodyOption(in fragment);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlSelectBodyClause>(selectBodyOption)) {
					cursor.c.Rollback();
					break;
				}
				cursor.c.Sync();
				cursor.c.Commit();
				MatcherOps.AddBinding(ref selectBodyOptions, selectBodyOption);
				cursor.c.CreateSlice(optionsStart, ref optionsSlice);
				selectBodyOptionCount = selectBodyOptions == null ? 0 : selectBodyOptions.Count;
			}
			MatcherOps.SetLength(selectBodyOptions, selectBodyOptionCount);
			// When selectItems is null, the result is not built here, and the rule falls back to
			// the inherited select body.
			if (selectItems != null) {
				cursor.c.SyncParent();
				return CreateRSSelectBody(startOptions, selectItems, selectItemCommas, selectBodyOptions);
			}
		}
	}
	cursor.c.Reset(start);
	return base.SelectBody(in s);
}
/// <summary>
/// Tries the LIMIT/OFFSET clause rule first. If it fails, the inherited select-body clause rule
/// handles the same tokens.
/// </summary>
protected override SqlSelectBodyClause SelectBodyOption(in Fragment<Zenletia.Parsers.Coco.Token> s){
	var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
	
	int start = 0;
	if (s.MλAlloc(ref cursor)) {
		start = cursor.c.RootIndex;
		cursor.c.Save();
		var fragment = cursor.c.CreateFragment();
		global::Miberia.AnsiSql.AST.SqlSelectBodyClause offsetLimit = OffsetLimitClauses(in fragment);
		if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlSelectBodyClause>(offsetLimit)) {
			cursor.c.Rollback();
		} else {
			cursor.c.Sync();
			cursor.c.Commit();
			cursor.c.SyncParent();
			return offsetLimit;
		}
	}
	cursor.c.Reset(start);
	return base.SelectBodyOption(in s);
}
/// <summary>
/// A TOP clause is tried before the inherited start options, so the TOP clause wins wherever both
/// could match.
/// </summary>
protected override ISqlSelectBodyStartOption SelectBodyStartOptions(in Fragment<Zenletia.Parsers.Coco.Token> s){
	var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
	
	int start = 0;
	if (s.MλAlloc(ref cursor)) {
		start = cursor.c.RootIndex;
		cursor.c.Save();
		var fragment = cursor.c.CreateFragment();
		global::Miberia.RS.Sql.Ast.RSTopClause top = TopClause(in fragment);
		if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.RS.Sql.Ast.RSTopClause>(top)) {
			cursor.c.Rollback();
		} else {
			cursor.c.Sync();
			cursor.c.Commit();
			cursor.c.SyncParent();
			return top;
		}
	}
	cursor.c.Reset(start);
	return base.SelectBodyStartOptions(in s);
}
/// <summary>
/// Returns a single LIMIT clause or a single result-offset clause, with LIMIT tried first. It does
/// not fall back to an inherited rule, so input that is neither gives null.
/// </summary>
protected virtual SqlSelectBodyClause OffsetLimitClauses(in Fragment<Zenletia.Parsers.Coco.Token> s){
	var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
	
	int start = 0;
	Fragment<Zenletia.Parsers.Coco.Token> fragment;
	if (s.MλAlloc(ref cursor)) {
		start = cursor.c.RootIndex;
		cursor.c.Save();
		fragment = cursor.c.CreateFragment();
		global::Miberia.AnsiSql.AST.SqlLimitClause limit = LimitClause(in fragment);
		if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlLimitClause>(limit)) {
			cursor.c.Rollback();
		} else {
			cursor.c.Sync();
			cursor.c.Commit();
			cursor.c.SyncParent();
			return limit;
		}
	}
	cursor.c.Reset(start);
	if (s.MλAlloc(ref cursor)) {
		start = cursor.c.RootIndex;
		cursor.c.Save();
		fragment = cursor.c.CreateFragment();
		global::Miberia.AnsiSql.AST.SqlResultOffsetClause offset = ResultOffsetClause(in fragment);
		if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlResultOffsetClause>(offset)) {
			cursor.c.Rollback();
		} else {
			cursor.c.Sync();
			cursor.c.Commit();
			cursor.c.SyncParent();
			return offset;
		}
	}
	cursor.c.Reset(start);
	return null;
}
/// <summary>
/// Tries a bare query-expression body and returns it as the whole query. Only if that fails does
/// the inherited query-expression rule run on the same input.
/// </summary>
protected override ISqlQuery QueryExpression(in Fragment<Zenletia.Parsers.Coco.Token> s){
	var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
	
	int start = 0;
	if (s.MλAlloc(ref cursor)) {
		start = cursor.c.RootIndex;
		cursor.c.Save();
		var fragment = cursor.c.CreateFragment();
		global::Miberia.AnsiSql.AST.ISqlSetQuery body = QueryExpressionBody(in fragment);
		if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.ISqlSetQuery>(body)) {
			cursor.c.Rollback();
		} else {
			cursor.c.Sync();
			cursor.c.Commit();
			cursor.c.SyncParent();
			return body;
		}
	}
	cursor.c.Reset(start);
	return base.QueryExpression(in s);
}
}
