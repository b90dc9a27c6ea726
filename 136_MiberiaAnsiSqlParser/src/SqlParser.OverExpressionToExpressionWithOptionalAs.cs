/*
 * Recursive-descent rules of the SQL parser for OVER clauses, CAST specifications with their
 * operands and targets, NULL and empty array or multiset values, CASE WHEN/ELSE options, and
 * comma-separated expression lists. Each rule receives a fragment of the token stream, allocates a
 * cursor over it and records its start index, reads tokens with MoveNext and checks their kind
 * against Tokens entries, and calls sub-rules on fragments created at the cursor. Around every
 * sub-rule call the cursor is saved, then rolled back on failure or synced and committed on
 * success, so a failed branch gives back the tokens it read. On success a rule calls SyncParent
 * and returns a node from a Create method; on failure it resets to its start index and returns
 * null, which callers test with MλIsFail.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;

namespace Miberia.AnsiSql.Parser {

public partial class SqlParser : BaseParser<AST.SqlSource>, ISqlParser
{
/// <summary>
/// Matches the OVER keyword followed by a window name or specification; if OVER is absent or the
/// sub-rule fails, control falls to the reset at the end and null is returned, so the caller can
/// try another alternative.
/// </summary>
protected virtual AST.SqlOverExpression OverExpression(in Fragment<Token> s) {
	var b = new CursorForFragment<Token>();
	var matchIndex = 0;
	Token _OVER_15_1 = null;
	AST.SqlExpr mOverExpressionExpr_3_14 = null;
	AST.SqlExpr _1_ = null;
	if (s.MλAlloc(ref b)) { matchIndex = b.c.RootIndex;
		if (b.c.MoveNext()) {
			// Every token test reports to MλMatched or MλFailed, so both the accepted token and
			// the one that stopped a branch are recorded.
			if (b.c.Value != null && b.c.Value.MλMatch<RObjectType>(Tokens._OVER, this, default)) { MλMatched(b.c.Value); _OVER_15_1 = b.c.Value; 
				// Marks the position just after OVER; if OverExpressionExpr fails, Rollback
				// returns the cursor here and the method falls through to the reset.
				b.c.Save();
				var mOverExpressionExpr_3_14_s = b.c.CreateFragment();
				mOverExpressionExpr_3_14 = OverExpressionExpr(in mOverExpressionExpr_3_14_s);
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(mOverExpressionExpr_3_14)) { b.c.Rollback(); }
				else {
					b.c.Sync(); b.c.Commit();
					_1_ = mOverExpressionExpr_3_14;
					// Only success paths call SyncParent; every failing path ends at the Reset
					// below instead.
					b.c.SyncParent();
					return CreateOverExpression(_OVER_15_1, _1_);
				}
			} else { MλFailed(b.c.Value); }
		}
	}
	b.c.Reset(matchIndex);
	return null;
}


/// <summary>
/// Accepts exactly one window name or specification and returns it unchanged as an expression,
/// without building a node of its own.
/// </summary>
protected virtual AST.SqlExpr OverExpressionExpr(in Fragment<Token> s) {
	var b = new CursorForFragment<Token>();
	var matchIndex = 0;
	AST.SqlWindowNameOrSpecification mWindowNameOrSpec_0_10 = null;
	AST.SqlWindowNameOrSpecification result = null;
	if (s.MλAlloc(ref b)) { matchIndex = b.c.RootIndex;
		b.c.Save();
		var mWindowNameOrSpec_0_10_s = b.c.CreateFragment();
		mWindowNameOrSpec_0_10 = WindowNameOrSpec(in mWindowNameOrSpec_0_10_s);
		if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(mWindowNameOrSpec_0_10)) { b.c.Rollback(); }
		else {
			b.c.Sync(); b.c.Commit();
			result = mWindowNameOrSpec_0_10;
			b.c.SyncParent();
			return result;
		}
	}
	b.c.Reset(matchIndex);
	return null;
}


/// <summary>
/// Matches CAST ( operand AS target ) piece by piece; each nested level consumes one more piece,
/// and any wrong or missing token or failed sub-rule drops through all levels to the single reset
/// at the end.
/// </summary>
protected virtual AST.SqlExpr CastSpecification(in Fragment<Token> s) {
	var b = new CursorForFragment<Token>();
	var matchIndex = 0;
	Token _CAST_25_3 = null;
	Token _LPAR_37_1 = null;
	AST.SqlCastOperand mCastOperand_26_2 = null;
	AST.SqlCastOperand _1_xop = null;
	Token _AS_28_1 = null;
	AST.SqlCastTarget mCastTarget_30_3 = null;
	AST.SqlCastTarget _3_target = null;
	Token _RPAR_31_1 = null;
	if (s.MλAlloc(ref b)) { matchIndex = b.c.RootIndex;
		if (b.c.MoveNext()) {
			if (b.c.Value != null && b.c.Value.MλMatch<RObjectType>(Tokens._CAST, this, default)) { MλMatched(b.c.Value); _CAST_25_3 = b.c.Value; 
				if (b.c.MoveNext()) {
					if (b.c.Value != null && b.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default)) { MλMatched(b.c.Value); _LPAR_37_1 = b.c.Value; 
						b.c.Save();
						var mCastOperand_26_2_s = b.c.CreateFragment();
						// The operand fragment starts right after the left parenthesis; the
						// operand rule decides how far it reaches, and the AS test continues from
						// where it stopped.
						mCastOperand_26_2 = CastOperand(in mCastOperand_26_2_s);
						if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(mCastOperand_26_2)) { b.c.Rollback(); }
						else {
							b.c.Sync(); b.c.Commit();
							_1_xop = mCastOperand_26_2;
							if (b.c.MoveNext()) {
								if (b.c.Value != null && b.c.Value.MλMatch<RObjectType>(Tokens._AS, this, default)) { MλMatched(b.c.Value); _AS_28_1 = b.c.Value; 
									b.c.Save();
									var mCastTarget_30_3_s = b.c.CreateFragment();
									mCastTarget_30_3 = CastTarget(in mCastTarget_30_3_s);
									if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(mCastTarget_30_3)) { b.c.Rollback(); }
									else {
										b.c.Sync(); b.c.Commit();
										_3_target = mCastTarget_30_3;
										if (b.c.MoveNext()) {
											if (b.c.Value != null && b.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default)) { MλMatched(b.c.Value); _RPAR_31_1 = b.c.Value; 
												b.c.SyncParent();
												return CreateCastSpecification(_CAST_25_3, _LPAR_37_1, _1_xop, _AS_28_1, _3_target, _RPAR_31_1);
											} else { MλFailed(b.c.Value); }
										}
									}
								} else { MλFailed(b.c.Value); }
							}
						}
					} else { MλFailed(b.c.Value); }
				}
			} else { MλFailed(b.c.Value); }
		}
	}
	b.c.Reset(matchIndex);
	return null;
}


/// <summary>
/// Matches an optional Expression followed by an optional implicitly typed value, and succeeds only
/// if at least one of the two was found. Bit 2 of matchDo records that the Expression has been
/// dropped and bit 1 that the second part has; the loops try expression plus value, expression
/// alone, value alone, and fail when both are gone.
/// </summary>
protected virtual AST.SqlCastOperand CastOperand(in Fragment<Token> s) {
	var b = new CursorForFragment<Token>();
	uint matchDo = default(uint);
	int matchLength = 0;
	var matchIndex = 0;
	AST.SqlExpr mExpression_41_2 = null;
	AST.SqlExpr _2_value = null;
	Slice<Token> slice = default;
	AST.SqlImplicitlyTypedValueSpecification mImplicitlyTypedValueSpecification_49_2 = default;
	AST.SqlImplicitlyTypedValueSpecification _3_implValue = default;
	// Copies of the bindings taken before each part is attempted, put back when that part is
	// dropped while backtracking.
	var mImplicitlyTypedValueSpecification_49_2_2_if_1 = _3_implValue;
	var _1_value = _2_value;
	var matchNext = false;
	var allocated = s.MλAlloc(ref b);
	if (allocated) { matchIndex = b.c.RootIndex;
		// This outer Save is the point the outer loop restores to when the Expression is dropped;
		// the inner Save below is consumed by the Commit or Rollback around the Expression call.
		b.c.Save();
		matchDo &=~(uint)2;
		_1_value = _2_value;
		b.c.Save();
		var mExpression_41_2_s = b.c.CreateFragment();
		mExpression_41_2 = Expression(in mExpression_41_2_s);
		if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(mExpression_41_2)) { b.c.Rollback(); }
		else {
			b.c.Sync(); b.c.Commit();
			_2_value = mExpression_41_2;
			matchNext = true;
		}
	}
	// If the Expression failed there is nothing to extend, so the first pass skips straight to
	// dropping it.
	var backtrack = allocated && !matchNext;
	// Example: when Expression matches but the next tokens are no implicitly typed value, the
	// second part fails, the inner loop sets bit 1, restores and returns
	// CreateCastOperand(expression, null) before the outer loop ever drops the Expression.
	while (true) {
		if (!backtrack) {
			var matched = false;
			if (matchNext) {
				matchLength = b.c.RootIndex + 1;
				b.c.Save();
				matchDo &=~(uint)1;
				mImplicitlyTypedValueSpecification_49_2_2_if_1 = _3_implValue;
				b.c.Save();
				var mImplicitlyTypedValueSpecification_49_2_s = b.c.CreateFragment();
				mImplicitlyTypedValueSpecification_49_2 = ImplicitlyTypedValueSpecification(in mImplicitlyTypedValueSpecification_49_2_s);
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(mImplicitlyTypedValueSpecification_49_2)) { b.c.Rollback(); }
				else {
					b.c.Sync(); b.c.Commit();
					_3_implValue = mImplicitlyTypedValueSpecification_49_2;
					matched = true;
				}
			}
			while (true) {
				if (matched) {
					b.c.CreateSlice(matchLength, ref slice);
					// Dropping both parts leaves both bindings null, so this test is what makes an
					// empty operand fail.
					if ((_2_value != null) || (_3_implValue != null)) {
						b.c.SyncParent();
						return CreateCastOperand(_2_value, _3_implValue);
					}
				}
				// On the second pass the second part is already dropped, so the inner loop ends;
				// otherwise it drops that part by restoring the cursor and its binding, then
				// retries with matched set.
				if ((matchDo&1) != 0) break;
				matchDo |=1;
				b.c.Restore(); _3_implValue = mImplicitlyTypedValueSpecification_49_2_2_if_1;
				matched = true;
			}
			// Pops the Save made before the second part.
			b.c.Rollback();
		}
		// Bit 2 set means the Expression was already dropped, so every combination has been tried.
		if ((matchDo&2) != 0) break;
		matchDo |=2;
		// Rewinds to the outer Save and clears the Expression binding, then loops to try the
		// second part from the operand's first token.
		b.c.Restore(); _2_value = _1_value;
		matchNext = true;
		backtrack = false;
	}
	b.c.Rollback();
	b.c.Reset(matchIndex);
	return null;
}


/// <summary>
/// Tries a data type first and a name only after that fails, so input that parses as a type always
/// becomes a type target; a domain-name target is built only after the cursor is reset to the
/// start.
/// </summary>
protected virtual AST.SqlCastTarget CastTarget(in Fragment<Token> s) {
	var b = new CursorForFragment<Token>();
	var matchIndex = 0;
	AST.SqlDataType mType_52_0 = null;
	AST.SqlDataType result = null;
	Fragment<Token> _0_0_s;
	if (s.MλAlloc(ref b)) { matchIndex = b.c.RootIndex;
		b.c.Save();
		_0_0_s = b.c.CreateFragment();
		mType_52_0 = Type(in _0_0_s);
		if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(mType_52_0)) { b.c.Rollback(); }
		else {
			b.c.Sync(); b.c.Commit();
			result = mType_52_0;
			b.c.SyncParent();
			return CreateCastTargetType(result);
		}
	}
	// Puts the cursor back at the start index before the fragment is allocated again for the name
	// alternative.
	b.c.Reset(matchIndex);
	AST.SqlName mName_54_0 = null;
	AST.SqlName result0 = null;
	Fragment<Token> _0_0_s0;
	if (s.MλAlloc(ref b)) { matchIndex = b.c.RootIndex;
		b.c.Save();
		_0_0_s0 = b.c.CreateFragment();
		mName_54_0 = Name(in _0_0_s0);
		if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(mName_54_0)) { b.c.Rollback(); }
		else {
			b.c.Sync(); b.c.Commit();
			result0 = mName_54_0;
			b.c.SyncParent();
			return CreateCastTargetDomainName(result0);
		}
	}
	b.c.Reset(matchIndex);
	return null;
}


/// <summary>
/// Same optional-pair scheme as CastOperand: an optional NULL token followed by an optional empty
/// specification, tried as both, NULL alone, empty specification alone, and failing when neither is
/// present.
/// </summary>
protected virtual AST.SqlImplicitlyTypedValueSpecification ImplicitlyTypedValueSpecification(in Fragment<Token> s) {
	var b = new CursorForFragment<Token>();
	uint matchDo = default(uint);
	int matchLength = 0;
	var matchIndex = 0;
	Token _2_nullValue = null;
	Slice<Token> slice = default;
	AST.SqlEmptySpecification mEmptySpecification_60_2 = null;
	AST.SqlEmptySpecification _3_emptyValue = default;
	var mEmptySpecification_60_2_2_if_1 = _3_emptyValue;
	var _1_nullValue = _2_nullValue;
	var matchNext = false;
	var allocated = s.MλAlloc(ref b);
	if (allocated) { matchIndex = b.c.RootIndex;
		b.c.Save();
		// With no token left, the NULL option is marked as already dropped (bit 2), so the outer
		// loop stops after the single pass that tries the empty specification alone.
		if (!b.c.MoveNext()) { matchDo |=2;
			matchNext = true;
		}
		else {
			matchDo &=~(uint)2;
			_1_nullValue = _2_nullValue;
			// A token that is not NULL is reported as failed and leaves matchNext false, so the
			// first pass goes straight to trying without NULL.
			if (b.c.Value != null && b.c.Value.MλMatch<RObjectType>(Tokens._NULL, this, default)) { MλMatched(b.c.Value); _2_nullValue = b.c.Value; 
				matchNext = true;
			} else { MλFailed(b.c.Value); }
		}
	}
	var backtrack = allocated && !matchNext;
	while (true) {
		if (!backtrack) {
			var matched = false;
			if (matchNext) {
				matchLength = b.c.RootIndex + 1;
				b.c.Save();
				matchDo &=~(uint)1;
				mEmptySpecification_60_2_2_if_1 = _3_emptyValue;
				b.c.Save();
				var mEmptySpecification_60_2_s = b.c.CreateFragment();
				mEmptySpecification_60_2 = EmptySpecification(in mEmptySpecification_60_2_s);
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(mEmptySpecification_60_2)) { b.c.Rollback(); }
				else {
					b.c.Sync(); b.c.Commit();
					_3_emptyValue = mEmptySpecification_60_2;
					matched = true;
				}
			}
			while (true) {
				if (matched) {
					b.c.CreateSlice(matchLength, ref slice);
					if ((_2_nullValue != null) || (_3_emptyValue != null)) {
						b.c.SyncParent();
						return CreateImplicitlyTypedValueSpecification(_2_nullValue, _3_emptyValue);
					}
				}
				if ((matchDo&1) != 0) break;
				matchDo |=1;
				b.c.Restore(); _3_emptyValue = mEmptySpecification_60_2_2_if_1;
				matched = true;
			}
			b.c.Rollback();
		}
		if ((matchDo&2) != 0) break;
		matchDo |=2;
		// Rewinds to before the token read for NULL and clears its binding, so EmptySpecification
		// is tried from the first token.
		b.c.Restore(); _2_nullValue = _1_nullValue;
		matchNext = true;
		backtrack = false;
	}
	b.c.Rollback();
	b.c.Reset(matchIndex);
	return null;
}


/// <summary>
/// Optional EmptyArray followed by optional EmptyMultiset, using the same matchDo bits and restore
/// points as CastOperand; at least one must match, and when both do the node receives both.
/// </summary>
protected virtual AST.SqlEmptySpecification EmptySpecification(in Fragment<Token> s) {
	var b = new CursorForFragment<Token>();
	uint matchDo = default(uint);
	int matchLength = 0;
	var matchIndex = 0;
	AST.SqlEmptyArray mEmptyArray_61_2 = null;
	AST.SqlEmptyArray _2_emptyArray = null;
	Slice<Token> slice = default;
	AST.SqlEmptyMultiset mEmptyMultiset_62_2 = default;
	AST.SqlEmptyMultiset _3_emptyMultiset = default;
	var mEmptyMultiset_62_2_2_if_1 = _3_emptyMultiset;
	var _1_emptyArray = _2_emptyArray;
	var matchNext = false;
	var allocated = s.MλAlloc(ref b);
	if (allocated) { matchIndex = b.c.RootIndex;
		b.c.Save();
		matchDo &=~(uint)2;
		_1_emptyArray = _2_emptyArray;
		b.c.Save();
		var mEmptyArray_61_2_s = b.c.CreateFragment();
		mEmptyArray_61_2 = EmptyArray(in mEmptyArray_61_2_s);
		if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(mEmptyArray_61_2)) { b.c.Rollback(); }
		else {
			b.c.Sync(); b.c.Commit();
			_2_emptyArray = mEmptyArray_61_2;
			matchNext = true;
		}
	}
	var backtrack = allocated && !matchNext;
	while (true) {
		if (!backtrack) {
			var matched = false;
			if (matchNext) {
				matchLength = b.c.RootIndex + 1;
				b.c.Save();
				matchDo &=~(uint)1;
				mEmptyMultiset_62_2_2_if_1 = _3_emptyMultiset;
				b.c.Save();
				var mEmptyMultiset_62_2_s = b.c.CreateFragment();
				mEmptyMultiset_62_2 = EmptyMultiset(in mEmptyMultiset_62_2_s);
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(mEmptyMultiset_62_2)) { b.c.Rollback(); }
				else {
					b.c.Sync(); b.c.Commit();
					_3_emptyMultiset = mEmptyMultiset_62_2;
					matched = true;
				}
			}
			while (true) {
				if (matched) {
					b.c.CreateSlice(matchLength, ref slice);
					if ((_2_emptyArray != null) || (_3_emptyMultiset != null)) {
						b.c.SyncParent();
						return CreateEmptySpecification(_2_emptyArray, _3_emptyMultiset);
					}
				}
				if ((matchDo&1) != 0) break;
				matchDo |=1;
				b.c.Restore(); _3_emptyMultiset = mEmptyMultiset_62_2_2_if_1;
				matched = true;
			}
			b.c.Rollback();
		}
		if ((matchDo&2) != 0) break;
		matchDo |=2;
		b.c.Restore(); _2_emptyArray = _1_emptyArray;
		matchNext = true;
		backtrack = false;
	}
	b.c.Rollback();
	b.c.Reset(matchIndex);
	return null;
}

/// <summary>
/// Either WHEN expression THEN expression, built by CreateCaseWhen, or, after resetting to the
/// start, ELSE expression, built by CreateCaseElse. A WHEN whose THEN part fails also falls through
/// to the ELSE attempt, which then fails on the WHEN token.
/// </summary>
protected virtual AST.SqlCaseOption CaseOption(in Fragment<Token> s) {
	var b = new CursorForFragment<Token>();
	var matchIndex = 0;
	Token _WHEN_90_3 = null;
	AST.SqlExpr mExpression_91_2 = null;
	AST.SqlExpr _2_when = null;
	Token _THEN_93_3 = null;
	AST.SqlExpr mExpression_94_3 = null;
	AST.SqlExpr _5_then = null;
	Token _ELSE_99_1 = null;
	AST.SqlExpr mExpression_100_2 = null;
	AST.SqlExpr _8_anElse = null;
	Fragment<Token> _1_1_s;
	Fragment<Token> _6_1_s;
	if (s.MλAlloc(ref b)) { matchIndex = b.c.RootIndex;
		if (b.c.MoveNext()) {
			if (b.c.Value != null && b.c.Value.MλMatch<RObjectType>(Tokens._WHEN, this, default)) { MλMatched(b.c.Value); _WHEN_90_3 = b.c.Value; 
				b.c.Save();
				_1_1_s = b.c.CreateFragment();
				mExpression_91_2 = Expression(in _1_1_s);
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(mExpression_91_2)) { b.c.Rollback(); }
				else {
					b.c.Sync(); b.c.Commit();
					_2_when = mExpression_91_2;
					if (b.c.MoveNext()) {
						if (b.c.Value != null && b.c.Value.MλMatch<RObjectType>(Tokens._THEN, this, default)) { MλMatched(b.c.Value); _THEN_93_3 = b.c.Value; 
							b.c.Save();
							_6_1_s = b.c.CreateFragment();
							mExpression_94_3 = Expression(in _6_1_s);
							if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(mExpression_94_3)) { b.c.Rollback(); }
							else {
								b.c.Sync(); b.c.Commit();
								_5_then = mExpression_94_3;
								b.c.SyncParent();
								return CreateCaseWhen(_WHEN_90_3, _2_when, _THEN_93_3, _5_then);
							}
						} else { MλFailed(b.c.Value); }
					}
				}
			} else { MλFailed(b.c.Value); }
		}
	}
	b.c.Reset(matchIndex);
	if (s.MλAlloc(ref b)) { matchIndex = b.c.RootIndex;
		if (b.c.MoveNext()) {
			if (b.c.Value != null && b.c.Value.MλMatch<RObjectType>(Tokens._ELSE, this, default)) { MλMatched(b.c.Value); _ELSE_99_1 = b.c.Value; 
				b.c.Save();
				// The fragment variable from the WHEN branch is reused here; it is reassigned
				// before the call.
				_1_1_s = b.c.CreateFragment();
				mExpression_100_2 = Expression(in _1_1_s);
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(mExpression_100_2)) { b.c.Rollback(); }
				else {
					b.c.Sync(); b.c.Commit();
					_8_anElse = mExpression_100_2;
					b.c.SyncParent();
					return CreateCaseElse(_ELSE_99_1, _8_anElse);
				}
			} else { MλFailed(b.c.Value); }
		}
	}
	b.c.Reset(matchIndex);
	return null;
}


/// <summary>
/// Parses one item, then any number of comma-plus-item pairs, returning true with items in listExpr
/// and commas in commas, or null with both outs null when the first item fails. Items and commas
/// stay paired, n items with n-1 commas. For example, for a AS x, b, c ) it binds three items and
/// two commas, stops at the right parenthesis and leaves it unread.
/// </summary>
protected virtual bool? ExpressionWithOptionalAsClauseList(in Fragment<Token> s, out IList<AST.SqlExpr> listExpr, out IList<Token> commas) { commas = null;listExpr = null;
	var b = new CursorForFragment<Token>();
	var matchIndex = 0;
	AST.SqlExpr mExpressionWithOptionalAsClause_137_1 = null;
	AST.SqlExpr _1_head = null;
	Token _5_comma = default;
	AST.SqlExpr mExpressionWithOptionalAsClause_157_2 = null;
	AST.SqlExpr _7_tail = default;
	(int commas, int listExpr, Token comma) _2_state = default;
	if (s.MλAlloc(ref b)) { matchIndex = b.c.RootIndex;
		b.c.Save();
		var mExpressionWithOptionalAsClause_137_1_s = b.c.CreateFragment();
		mExpressionWithOptionalAsClause_137_1 = ExpressionWithOptionalAsClause(in mExpressionWithOptionalAsClause_137_1_s, false);
		if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(mExpressionWithOptionalAsClause_137_1)) { b.c.Rollback(); }
		else {
			b.c.Sync(); b.c.Commit();
			_1_head = mExpressionWithOptionalAsClause_137_1;
			MatcherOps.AddBinding(ref listExpr, _1_head);
			var endOfInput = false;
			while (true) {
				// Each pass saves before reading the comma, so the Rollback after the loop
				// un-reads whatever the last unfinished pass consumed.
				b.c.Save();
				if (!b.c.MoveNext()) {
					endOfInput = true;
					break;
				}
				// Counts are read as zero while a list is still null; commas starts null and stays
				// so until the first pair completes.
				_2_state = (commas?.Count ?? 0, listExpr?.Count ?? 0, _5_comma);
				if (!(b.c.Value != null && b.c.Value.MλMatch<RObjectType>(Tokens._COMMA, this, default))) { MλFailed(b.c.Value);
					break;
				}
				MλMatched(b.c.Value);
				_5_comma = b.c.Value;
				b.c.Save();
				var mExpressionWithOptionalAsClause_157_2_s = b.c.CreateFragment();
				mExpressionWithOptionalAsClause_157_2 = ExpressionWithOptionalAsClause(in mExpressionWithOptionalAsClause_157_2_s, false);
				// A comma with no item after it, such as a trailing comma, ends the loop; that
				// comma is never bound and the rollback below leaves it for the caller.
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(mExpressionWithOptionalAsClause_157_2)) { b.c.Rollback();
					break;
				}
				b.c.Sync(); b.c.Commit();
				_7_tail = mExpressionWithOptionalAsClause_157_2;
				// The item is bound before its comma; if the comma test below breaks, the trim to
				// the snapshot removes this item again so the counts stay paired.
				MatcherOps.AddBinding(ref listExpr, _7_tail);
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_5_comma)) break;
				MatcherOps.AddBinding(ref commas, _5_comma);
				// Commits this pass's Save, so a completed comma-item pair stays consumed.
				b.c.Commit();
			}
			// When the loop stops on a missing comma, a failed item or the comma test, the lists
			// are cut back to the last snapshot; at end of input no snapshot is taken for the
			// final pass and nothing partial was bound.
			if (!endOfInput) {
				MatcherOps.SetLength(commas, _2_state.commas);
				MatcherOps.SetLength(listExpr, _2_state.listExpr);
				_5_comma = _2_state.comma;
			}
			// Pops the last pass's Save, rewinding to just after the last complete item; the
			// method still returns true.
			b.c.Rollback();
			b.c.SyncParent();
			return true;
		}
	}
	b.c.Reset(matchIndex);
	return null;
}

}
}
