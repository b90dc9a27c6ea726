/*
 * Extends the Hive parser with Spark rules for dotted names, select-body options, lateral views
 * and type-alias keywords. Each method allocates a cursor over its input fragment and reports each
 * token test through Accept to MλMatched or MλFailed. On failure, each method resets the cursor to
 * the root index it started from, so the caller can try another rule. Alternatives are tried in a
 * fixed order, and a uint bit mask p records which ones were already tried so a retry skips them.
 * In SelectBodyOption and TypeAliasKeyword the Spark alternatives come first and the base HvParser
 * rule is the fallback.
 */
using System.Collections.Generic;
using System;
using Miberia.Spark.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Hv.Sql.Ast;
using Miberia.Hv.Sql.Parser;
using ParserTokens = global::Zenletia.Parsers.Coco;
using ObjectFail = global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using NullableFail = global::Zenletia.Matchine.Runtime.FailTest.Nullable;
using FragmentAux = global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token>;
using CursorAux = global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>;
using Parsers = global::Zenletia.Matchine.Runtime.Collections;
using MatchOps = global::Zenletia.Matchine.Runtime.MatcherOps;
using RObjectType = global::Zenletia.Matchine.Runtime.Matcher.RObjectType;
namespace Miberia.Spark.Sql.Parser {

public partial class SparkParser : HvParser {
	
	/// <summary>
	/// Parses a name followed by any number of dot-name pairs, appending name tokens to names and
	/// dot tokens to dots. Returns true once the first name is taken, and null when the fragment
	/// cannot be allocated, is empty, or starts with no acceptable name. A token whose kind is in
	/// forbidden is rejected as a name. A dot with no acceptable name after it is dropped from both
	/// lists.
	/// </summary>
	protected override bool? NameSeq(in Parsers.Fragment<ParserTokens.Token> s, out IList<ParserTokens.Token> names, out IList<ParserTokens.Token> dots, HashSet<int> forbidden) {
		names = default;
		dots = default;
		CursorAux c = default;
		uint p = 0;
		int t = 0;
		ParserTokens.Token dot = default;
		(int dots, int names) mark = default;
		ParserTokens.Token previousDot = dot;
		int nameCount = default;

		// Reports the current token as matched or failed and passes the result through, so every
		// token test below is recorded.
		bool Accept(bool matched) {
			if (matched) {
				MλMatched(c.c.Value);
			} else {
				MλFailed(c.c.Value);
			}
			return matched;
		}

		// Tries seven name token kinds besides plain IDENT against the current token, in the order
		// below, skipping any whose bit is already set. Alternative k uses bit shift+k, so with
		// shift 7 the first uses 0x80 and the last 0x2000. Each bit is set before its test, so
		// repeated calls walk through the remaining kinds and return false once all seven are
		// used.
		bool NextAlternative(ref uint bits, int shift) {
			if ((bits & (0x1u << shift)) == 0) {
				bits |= 0x1u << shift;
				if (Accept(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._BTICKIDENT, this, default))) {
					return true;
				}
			}
			if ((bits & (0x2u << shift)) == 0) {
				bits |= 0x2u << shift;
				if (Accept(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._CONCATIDENT, this, default))) {
					return true;
				}
			}
			if ((bits & (0x4u << shift)) == 0) {
				bits |= 0x4u << shift;
				if (Accept(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._QUOTEDIDENTIFIER, this, default))) {
					return true;
				}
			}
			if ((bits & (0x8u << shift)) == 0) {
				bits |= 0x8u << shift;
				if (Accept(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._QUOTEDMULTILINEIDENTIFIER, this, default))) {
					return true;
				}
			}
			if ((bits & (0x10u << shift)) == 0) {
				bits |= 0x10u << shift;
				if (Accept(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._NAMEREPLACEMENT, this, default))) {
					return true;
				}
			}
			if ((bits & (0x20u << shift)) == 0) {
				bits |= 0x20u << shift;
				if (Accept(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DOLLARIDENT, this, default))) {
					return true;
				}
			}
			if ((bits & (0x40u << shift)) == 0) {
				bits |= 0x40u << shift;
				if (Accept(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._SPARKIDENT, this, default))) {
					return true;
				}
			}
			return false;
		}

		bool matched;
		if (!(s.MλAlloc(ref c))) {
			return default(bool?);
		} else {
			t = c.c.RootIndex;
			// Length of names on entry; each failure path truncates names back to it.
			nameCount = names is not null ? names.Count : 0;
			if (!(c.c.MoveNext())) {
				MatchOps.SetLength<ParserTokens.Token>(names, nameCount);
				c.c.Reset(t);
				return default(bool?);
			}
			// Clears bits 7 to 13, the group NextAlternative uses for the first name, before the
			// plain IDENT test.
			p &= 0xffffdfff; p &= 0xffffefff; p &= 0xfffff7ff; p &= 0xfffffbff; p &= 0xfffffdff; p &= 0xfffffeff; p &= 0xffffff7f;
			matched = Accept(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._IDENT, this, default));
		}
		// Repeats while the token is not yet a name or its kind is forbidden; each pass uses up
		// one more alternative, and the method fails when none is left.
		while (!matched || (forbidden is not null && forbidden.Contains(c.c.Value.kind))) {
			if (!NextAlternative(ref p, 7)) {
				MatchOps.SetLength<ParserTokens.Token>(names, nameCount);
				c.c.Reset(t);
				return default(bool?);
			}
			// NextAlternative returned true, so the token matched; the loop condition still
			// rechecks forbidden.
			matched = true;
		}
		MatchOps.AddBinding<ParserTokens.Token, ParserTokens.Token>(ref names, c.c.Value);
		c.c.Save();
		// Each pass tries one dot followed by a name; the loop ends at end of input, at a token
		// that is not a dot, or at a dot with no acceptable name.
		while (true) {
			c.c.Save();
			if (!(c.c.MoveNext())) {
				break;
			}
			previousDot = dot;
			if (Accept(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DOT, this, default))) {
				dot = c.c.Value;
				mark = (dots is not null ? dots.Count : 0, names is not null ? names.Count : 0);
				bool named = false;
				if (c.c.MoveNext()) {
					// Clears bits 0 to 6 so each dot gets a fresh run through the alternatives
					// with shift 0.
					p &= 0xffffffbf; p &= 0xffffffdf; p &= 0xffffffef; p &= 0xfffffff7; p &= 0xfffffffb; p &= 0xfffffffd; p &= 0xfffffffe;
					bool hit = Accept(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._IDENT, this, default));
					while (true) {
						// The name is taken only if its kind is not forbidden; the name and its
						// dot are then appended together and the position is committed.
						if (hit && (forbidden is null || !forbidden.Contains(c.c.Value.kind))) {
							MatchOps.AddBinding<ParserTokens.Token, ParserTokens.Token>(ref names, c.c.Value);
							if (!ObjectFail.MatcherOps.MλIsFail<ParserTokens.Token>(dot)) {
								MatchOps.AddBinding<ParserTokens.Token, ParserTokens.Token>(ref dots, dot);
								c.c.Save();
								c.c.Commit();
								named = true;
								break;
							}
						}
						if (!NextAlternative(ref p, 0)) {
							break;
						}
						hit = true;
					}
				}
				// A complete dot-name pair was taken, so look for another dot.
				if (named) {
					continue;
				}
				// Truncates both lists to their lengths before this dot, so the unpaired dot
				// leaves nothing behind.
				MatchOps.SetLength<ParserTokens.Token>(dots, mark.dots);
				MatchOps.SetLength<ParserTokens.Token>(names, mark.names);
			}
			// Puts back the last accepted dot, since this pass added no pair.
			dot = previousDot;
			break;
		}
		// Every path out of the loop reaches here, so once the first name is taken the result is
		// true whatever follows it.
		c.c.Rollback();
		c.c.SyncParent();
		return true;
	}
	
	/// <summary>
	/// Optionally matches <i>SelectBodyOption</i>.
	/// </summary>
	protected override SqlSelectBodyClause SelectBodyOption(in Parsers.Fragment<ParserTokens.Token> s) {
		CursorAux c = default;
		int p = default;
		SparkSelectExceptClause exceptClause = default, exceptResult = default;
		FragmentAux @Frg;
		// A Spark except clause is tried first; if it matches, the sub-cursor is synced and
		// committed and the clause is returned at once.
		if (s.MλAlloc(ref c)) {
			p = c.c.RootIndex;
			c.c.Save();
			@Frg = c.c.CreateFragment();
			exceptClause = SelectExceptClause(in @Frg);
			if (ObjectFail.MatcherOps.MλIsFail<SparkSelectExceptClause>(exceptClause)) {
				c.c.Rollback();
			} else {
				c.c.Sync();
				c.c.Commit();
				exceptResult = exceptClause;
				c.c.SyncParent();
				return exceptResult;
			}
		}
		// Resets to the start so the lateral view attempt sees the same tokens.
		c.c.Reset(p);
		HvLateralView lateralView = default, lateralResult = default;
		if (s.MλAlloc(ref c)) {
			p = c.c.RootIndex;
			c.c.Save();
			@Frg = c.c.CreateFragment();
			lateralView = LateralView(in @Frg);
			if (ObjectFail.MatcherOps.MλIsFail<HvLateralView>(lateralView)) {
				c.c.Rollback();
			} else {
				c.c.Sync();
				c.c.Commit();
				lateralResult = lateralView;
				c.c.SyncParent();
				return lateralResult;
			}
		}
		c.c.Reset(p);
		// Neither Spark option matched, so the Hive base rule gets the original fragment.
		return base.SelectBodyOption(in s);
	}
	
	/// <summary>
	/// Optionally matches <i>LateralView</i>.
	/// </summary>
	protected override HvLateralView LateralView(in Parsers.Fragment<ParserTokens.Token> s) {
		// Bit 0x1 guards one retry of the AS clauses without the optional name, and bit 0x2 guards
		// one retry of the body without the optional OUTER. A set bit means that retry is already
		// used.
		uint p = default;
		int t = default;
		ParserTokens.Token lateral = default, view = default, outer = default;
		CursorAux c = default;
		SqlExpr parsedExpr = default, expr = default;
		SqlName parsedName = default, name = default;
		IList<SqlAsClause> asClauses = default;
		IList<ParserTokens.Token> commas = default;
		// Values to put back when an optional name or OUTER is backed out.
		SqlName previousName = name;
		ParserTokens.Token previousOuter = outer;
		FragmentAux fragment = default;

		bool Accept(bool matched) {
			if (matched) {
				MλMatched(c.c.Value);
			} else {
				MλFailed(c.c.Value);
			}
			return matched;
		}

		// Parses one or more comma-separated AS clauses into asClauses and commas, using Seq with
		// minimum 1 and maximum int.MaxValue. Suppose Name matched but the clauses then fail: bit
		// 0x1 is still clear, so the cursor is restored, name returns to previousName, and the
		// clauses are parsed again. A second failure returns false.
		bool ParseAsClauses(bool atClauses) {
			while (true) {
				if (atClauses) {
					c.c.Save();
					fragment = c.c.CreateFragment();
					if (!NullableFail.MatcherOps.MλIsFail<bool>(base.Seq<SqlAsClause, SparkParser>(this, ref fragment, (SparkParser parser, Parsers.Fragment<ParserTokens.Token> f) => parser.AsClause(in f), Miberia.AnsiSql.Parser.Tokens._COMMA, ref asClauses, ref commas, false, 1, int.MaxValue))) {
						c.c.Sync();
						c.c.Commit();
						return true;
					}
					c.c.Rollback();
				}
				if ((p & 0x1) == 0) {
					p |= 0x1;
					c.c.Restore();
					name = previousName;
					atClauses = true;
					continue;
				}
				c.c.Rollback();
				return false;
			}
		}

		// Parses an expression, then an optional name, then the AS clauses. When called with
		// false, or when any step fails, it restores the cursor once, sets outer back to its
		// earlier value and parses again, which makes OUTER optional.
		bool ParseBody(bool atExpression) {
			while (true) {
				if (atExpression) {
					c.c.Save();
					fragment = c.c.CreateFragment();
					parsedExpr = Expression(in fragment);
					if (ObjectFail.MatcherOps.MλIsFail<SqlExpr>(parsedExpr)) {
						c.c.Rollback();
					} else {
						c.c.Sync();
						c.c.Commit();
						expr = parsedExpr;
						c.c.Save();
						// Clears bit 0x1 so the name can be backed out once for this expression.
						p &= 0xfffffffe;
						previousName = name;
						c.c.Save();
						fragment = c.c.CreateFragment();
						parsedName = Name(in fragment);
						bool named = !ObjectFail.MatcherOps.MλIsFail<SqlName>(parsedName);
						if (named) {
							c.c.Sync();
							c.c.Commit();
							name = parsedName;
						} else {
							c.c.Rollback();
						}
						if (ParseAsClauses(named)) {
							return true;
						}
					}
				}
				if ((p & 0x2) == 0) {
					c.c.Restore();
					p |= 0x2;
					outer = previousOuter;
					atExpression = true;
					continue;
				}
				c.c.Rollback();
				return false;
			}
		}

		// Builds the node from the captured tokens and parts; outer and name stay default when
		// they were not present.
		HvLateralView Complete() {
			c.c.SyncParent();
			return CreateLateralView(lateral, view, outer, expr, name, asClauses, commas);
		}

		// Returns the cursor to the start of the fragment and yields default, the failure value
		// for callers.
		HvLateralView Mismatch() {
			c.c.Reset(t);
			return default(HvLateralView);
		}

		if (!(s.MλAlloc(ref c))) {
			return ParseAsClauses(false) || ParseBody(false) ? Complete() : Mismatch();
		}
		t = c.c.RootIndex;
		// LATERAL and VIEW are required in this order; if either is missing, the whole rule fails.
		if (!(c.c.MoveNext()) || !Accept(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LATERAL, this, default))) {
			return Mismatch();
		}
		lateral = c.c.Value;
		if (!(c.c.MoveNext()) || !Accept(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._VIEW, this, default))) {
			return Mismatch();
		}
		view = c.c.Value;
		c.c.Save();
		bool startAtExpression = true;
		// Nothing follows VIEW, so bit 0x2 is set and the OUTER retry is never used.
		if (!(c.c.MoveNext())) {
			p |= 0x2;
		} else {
			// A token follows, so bit 0x2 is cleared and the body may be retried once without
			// OUTER.
			p &= 0xfffffffd;
			previousOuter = outer;
			if (Accept(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._OUTER, this, default))) {
				outer = c.c.Value;
			} else {
				// No OUTER here, so ParseBody starts in its retry branch, which restores the
				// cursor before parsing the expression.
				startAtExpression = false;
			}
		}
		return ParseBody(startAtExpression) ? Complete() : Mismatch();
	}
	
	/// <summary>
	/// Optionally matches <i>TypeAliasKeyword</i>.
	/// </summary>
	protected override SqlTypeAliasKeywordBase TypeAliasKeyword(in Parsers.Fragment<ParserTokens.Token> s) {
		CursorAux c = default;
		uint p = default;
		int t = default;
		ParserTokens.Token keyword = default;

		bool Accept(bool matched) {
			if (matched) {
				MλMatched(c.c.Value);
			} else {
				MλFailed(c.c.Value);
			}
			return matched;
		}

		bool matched = false;
		if (!(s.MλAlloc(ref c))) {
			c.c.Restore();
		} else {
			t = c.c.RootIndex;
			// The fragment is empty, so nothing is tested and the Hive rule decides.
			if (!(c.c.MoveNext())) {
				c.c.Reset(t);
				return base.TypeAliasKeyword(in s);
			}
			c.c.Save();
			// Clears bits 0 to 4, one for each keyword tried after BYTE.
			p &= 0xffffffef; p &= 0xfffffff7; p &= 0xfffffffb; p &= 0xfffffffd; p &= 0xfffffffe;
			matched = Accept(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._BYTE, this, default));
		}
		// The same token is tested against DATE, LONG, SHORT, STRING and TIMESTAMP in turn; each
		// bit marks its keyword as tried, and the first hit stops the chain.
		if (!matched && (p & 0x1) == 0) {
			p |= 0x1;
			matched = Accept(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DATE, this, default));
		}
		if (!matched && (p & 0x2) == 0) {
			p |= 0x2;
			matched = Accept(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LONG, this, default));
		}
		if (!matched && (p & 0x4) == 0) {
			p |= 0x4;
			matched = Accept(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._SHORT, this, default));
		}
		if (!matched && (p & 0x8) == 0) {
			p |= 0x8;
			matched = Accept(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._STRING, this, default));
		}
		if (!matched && (p & 0x10) == 0) {
			p |= 0x10;
			matched = Accept(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TIMESTAMP, this, default));
		}
		// The matched keyword token is turned into a type alias node.
		if (matched) {
			keyword = c.c.Value;
			c.c.SyncParent();
			return ToSqlTypeAlias(keyword);
		}
		// No Spark keyword matched, so the cursor is returned to the start and the Hive rule
		// decides.
		c.c.Rollback();
		c.c.Reset(t);
		return base.TypeAliasKeyword(in s);
	}
}
}
