/*
 * Adds T-SQL grammar rules on top of the ANSI SQL parser, each written as an ordered choice. A
 * rule binds a cursor to its input with MλAlloc, keeps the start index, and tries its alternatives
 * in turn. It returns the first alternative that does not fail, resetting to the start index
 * before trying the next. Each sub-rule gets a fragment made at the cursor: on failure the cursor
 * is rolled back, and on success it is synced and committed, with SyncParent usually run before
 * the result is built. Statements go from Statement or LanguageStatement through LabeledStat and
 * StatementWithTermination, and labels rest on LabelNameColon and SimpleName. Every rule but
 * LiteralExpression returns null when all its alternatives fail.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Zenletia.Parsers.Coco; // Token
using Zenletia.Common.Tools.Parser; // FollowSet, RecoverySetup

using Zenletia.Matchine.Runtime; // CursorForEnum, CursorForFragment
using Zenletia.Matchine.Runtime.Collections; // Fragment
using Zenletia.Matchine.Runtime.Matcher; // MλAlloc
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch; // MλIsFail

using Miberia.AnsiSql.Parser; // SqlParser
using Miberia.AnsiSql.AST; // ISqlStatement, SqlName, SqlDataType
using Miberia.Transact.Sql.Ast; // TSqlStat, TSqlXmlType


namespace Miberia.Transact.Parser
{
	#pragma warning disable 0219
	#pragma warning disable 1591

	public partial class TSqlParser : SqlParser
	{

		/// <summary>
		/// Entry over a plain token sequence, with three choices in order: the statement rule with
		/// false as its second argument, then a labeled statement, then TryRecover. So input that
		/// neither rule accepts can still give a TSqlStat when recovery succeeds.
		/// </summary>
		protected virtual ISqlTopLevelStatement Statement(IEnumerable<Token> s)
		{
			CursorForEnum<Token> c__48;
			
			c__48 = default(CursorForEnum<Token>);
			int K__9829 = 0;
			ISqlTopLevelStatement r__47 = null;
			ISqlTopLevelStatement R = null;
			// Each alternative binds the same cursor to s again, and K__9829 keeps its root index
			// so a failed attempt can go back to where this rule began.
			if (Matcher.AllocOps.MλAlloc(s, ref c__48)) {
				K__9829 = c__48.c.RootIndex;
				c__48.c.Save();
				var r__44 = this;
				var t__2557 = c__48.c.CreateFragment();
				r__47 = r__44.Statement(in t__2557, false);
				if (r__47.MλIsFail()) {
					c__48.c.Rollback();
				} else {
					c__48.c.Sync();
					c__48.c.Commit();
					R = r__47;
					goto L__583;
				}
			}
			// Reached when the alternative fails or s cannot be allocated; the reset lets the next
			// alternative start from the same first token.
			c__48.c.Reset(K__9829);
			goto L__3531;
			L__583:;
			c__48.c.SyncParent();
			return R;
			
			#pragma warning disable 0164
			L__3531:;
			
			SqlBaseLabeledStat t__45 = null;
			SqlBaseLabeledStat T = null;
			if (Matcher.AllocOps.MλAlloc(s, ref c__48)) {
				K__9829 = c__48.c.RootIndex;
				c__48.c.Save();
				var s__46 = this;
				var u__2558 = c__48.c.CreateFragment();
				t__45 = s__46.LabeledStat(in u__2558);
				if (t__45.MλIsFail()) {
					c__48.c.Rollback();
				} else {
					c__48.c.Sync();
					c__48.c.Commit();
					T = t__45;
					goto L__584;
				}
			}
			c__48.c.Reset(K__9829);
			goto L__3532;
			L__584:;
			c__48.c.SyncParent();
			return T;
			
			#pragma warning disable 0164
			L__3532:;
			
			TSqlStat v__49 = null;
			TSqlStat U = null;
			if (Matcher.AllocOps.MλAlloc(s, ref c__48)) {
				K__9829 = c__48.c.RootIndex;
				c__48.c.Save();
				var u__52 = c__48.c.CreateFragment();
				// Last resort: TryRecover gets the recovery set and the TSqlStat factory, so a
				// success here is always a TSqlStat node.
				v__49 = this.TryRecover(in u__52, StatementRecovery, TSqlStat.Factory);
				if (v__49.MλIsFail()) {
					c__48.c.Rollback();
				} else {
					c__48.c.Sync();
					c__48.c.Commit();
					U = v__49;
					goto L__585;
				}
			}
			c__48.c.Reset(K__9829);
			goto L__3533;
			L__585:;
			c__48.c.SyncParent();
			return U;
			
			#pragma warning disable 0164
			L__3533:;
			
			// All three alternatives failed, and null is this rule's failure result.
			return null;
		}

		/// <summary>
		/// The XML type is tried before the inherited ANSI types, and a user-defined type comes
		/// last, so a type the base rule accepts never reaches UserDefinedType.
		/// </summary>
		protected override SqlDataType Type(in Fragment<Token> s)
		{
			CursorForFragment<Token> c__1872;
			
			c__1872 = default(CursorForFragment<Token>);
			int K__9824 = 0;
			TSqlXmlType r__1871 = null;
			TSqlXmlType R = null;
			if (s.MλAlloc(ref c__1872)) {
				K__9824 = c__1872.c.RootIndex;
				c__1872.c.Save();
				var r__53 = this;
				var t__2559 = c__1872.c.CreateFragment();
				r__1871 = r__53.XmlDataType(in t__2559);
				if (r__1871.MλIsFail()) {
					c__1872.c.Rollback();
				} else {
					c__1872.c.Sync();
					c__1872.c.Commit();
					R = r__1871;
					goto L__1859;
				}
			}
			c__1872.c.Reset(K__9824);
			goto L__3534;
			L__1859:;
			c__1872.c.SyncParent();
			return R;
			
			#pragma warning disable 0164
			L__3534:;
			
			SqlDataType s__1873 = null;
			SqlDataType S = null;
			if (s.MλAlloc(ref c__1872)) {
				K__9824 = c__1872.c.RootIndex;
				// MoveNext only checks that the fragment is not empty; base.Type then gets the
				// whole fragment s, not a fragment made at the cursor.
				if (c__1872.c.MoveNext()) {
					s__1873 = base.Type(in s);
					if (!s__1873.MλIsFail()) {
						S = s__1873;
						goto L__1860;
					}
				}
			}
			c__1872.c.Reset(K__9824);
			goto L__3535;
			L__1860:;
			// The base rule took the whole fragment and has recorded its end on it; a SyncParent here
			// would put the end back to the first token.
			return S;
			
			#pragma warning disable 0164
			L__3535:;
			
			SqlUserDefinedType u__1874 = null;
			SqlUserDefinedType T = null;
			if (s.MλAlloc(ref c__1872)) {
				K__9824 = c__1872.c.RootIndex;
				c__1872.c.Save();
				var t__54 = this;
				var v__2560 = c__1872.c.CreateFragment();
				u__1874 = t__54.UserDefinedType(in v__2560);
				if (u__1874.MλIsFail()) {
					c__1872.c.Rollback();
				} else {
					c__1872.c.Sync();
					c__1872.c.Commit();
					T = u__1874;
					goto L__1861;
				}
			}
			c__1872.c.Reset(K__9824);
			goto L__3536;
			L__1861:;
			c__1872.c.SyncParent();
			return T;
			
			#pragma warning disable 0164
			L__3536:;
			
			return null;
		}

		/// <summary>
		/// Parses a name with DataTypes passed to Name and wraps it with CreateUserDefinedType; the
		/// factory runs only after the name alternative succeeded, so R is set by then.
		/// </summary>
		protected override SqlUserDefinedType UserDefinedType(in Fragment<Token> s)
		{
			CursorForFragment<Token> c__54;
			
			c__54 = default(CursorForFragment<Token>);
			int K__9820 = 0;
			SqlName r__56 = null;
			SqlName R = null;
			if (s.MλAlloc(ref c__54)) {
				K__9820 = c__54.c.RootIndex;
				c__54.c.Save();
				var s__57 = this;
				var t__2561 = c__54.c.CreateFragment();
				r__56 = s__57.Name(in t__2561, DataTypes);
				if (r__56.MλIsFail()) {
					c__54.c.Rollback();
				} else {
					c__54.c.Sync();
					c__54.c.Commit();
					R = r__56;
					goto L__586;
				}
			}
			c__54.c.Reset(K__9820);
			goto L__3537;
			L__586:;
			c__54.c.SyncParent();
			return this.CreateUserDefinedType(R);
			
			#pragma warning disable 0164
			L__3537:;
			
			return null;
		}

		/// <summary>
		/// A labeled statement is tried first, so input opening with a name and a colon becomes a
		/// label with the statements after it. Otherwise one statement with an optional semicolon
		/// is parsed, and the caller's follow set is passed on.
		/// </summary>
		protected override ISqlStatement LanguageStatement(in Fragment<Token> s, FollowSet follow)
		{
			CursorForFragment<Token> c__55;
			
			c__55 = default(CursorForFragment<Token>);
			int K__9817 = 0;
			SqlBaseLabeledStat r__58 = null;
			SqlBaseLabeledStat R = null;
			if (s.MλAlloc(ref c__55)) {
				K__9817 = c__55.c.RootIndex;
				c__55.c.Save();
				var s__60 = this;
				var t__2562 = c__55.c.CreateFragment();
				r__58 = s__60.LabeledStat(in t__2562);
				if (r__58.MλIsFail()) {
					c__55.c.Rollback();
				} else {
					c__55.c.Sync();
					c__55.c.Commit();
					R = r__58;
					goto L__587;
				}
			}
			c__55.c.Reset(K__9817);
			goto L__3538;
			L__587:;
			c__55.c.SyncParent();
			return R;
			
			#pragma warning disable 0164
			L__3538:;
			
			ISqlStatement s__59 = null;
			ISqlStatement S = null;
			if (s.MλAlloc(ref c__55)) {
				K__9817 = c__55.c.RootIndex;
				c__55.c.Save();
				var u__2563 = c__55.c.CreateFragment();
				s__59 = StatementWithTermination(in u__2563, follow);
				if (s__59.MλIsFail()) {
					c__55.c.Rollback();
				} else {
					c__55.c.Sync();
					c__55.c.Commit();
					S = s__59;
					goto L__588;
				}
			}
			c__55.c.Reset(K__9817);
			goto L__3539;
			L__588:;
			c__55.c.SyncParent();
			return S;
			
			#pragma warning disable 0164
			L__3539:;
			
			return null;
		}

		/// <summary>
		/// Parses a label, then zero or more terminated statements collected into s__64, and stops
		/// at the first statement that fails. For example, a label, a colon, and two
		/// semicolon-ended statements give one label holding both statements.
		/// </summary>
		protected override SqlBaseLabeledStat LabeledStat(in Fragment<Token> s)
		{
			CursorForFragment<Token> c__56;
			
			c__56 = default(CursorForFragment<Token>);
			int K__9815 = 0;
			SqlLabelNameColon r__67 = null;
			SqlLabelNameColon R = null;
			IList<ISqlStatement> s__64 = null;
			ISqlStatement t__68 = null;
			int u__65 = 0;
			if (s.MλAlloc(ref c__56)) {
				K__9815 = c__56.c.RootIndex;
				c__56.c.Save();
				var v__66 = this;
				var w__2564 = c__56.c.CreateFragment();
				r__67 = v__66.LabelNameColon(in w__2564);
				if (r__67.MλIsFail()) {
					c__56.c.Rollback();
				} else {
					c__56.c.Sync();
					c__56.c.Commit();
					R = r__67;
					// u__65 tracks the list length after the last accepted statement; the null
					// check covers a label with nothing added yet.
					u__65 = s__64 == null ? 0 : s__64.Count;
					for (;;) {
						c__56.c.Save();
						var v__2565 = c__56.c.CreateFragment();
						// LabeledStat has no follow parameter, so the fixed StatementFollow set is
						// passed to each statement.
						t__68 = StatementWithTermination(in v__2565, StatementFollow);
						if (t__68.MλIsFail()) {
							// The rollback puts the cursor back before the failed attempt, so
							// those tokens stay for the caller.
							c__56.c.Rollback();
							break;
						}
						c__56.c.Sync();
						c__56.c.Commit();
						Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref s__64, t__68);
						u__65 = s__64 == null ? 0 : s__64.Count;
					}
					// Trims the list to u__65, the count after the last successful statement.
					Zenletia.Matchine.Runtime.MatcherOps.SetLength(s__64, u__65);
					goto L__589;
				}
			}
			c__56.c.Reset(K__9815);
			goto L__3540;
			L__589:;
			c__56.c.SyncParent();
			// s__64 is still null when no statement follows the label, and it is passed to
			// CreateLabeledMultiStat that way.
			return this.CreateLabeledMultiStat(R, s__64);
			
			#pragma warning disable 0164
			L__3540:;
			
			return null;
		}

		/// <summary>
		/// A label definition is a SimpleName directly followed by a colon token, and both the name
		/// and the colon token go to CreateLabelNameColon. A name followed by any other token, or
		/// by nothing, makes the rule fail and reset.
		/// </summary>
		protected override SqlLabelNameColon LabelNameColon(in Fragment<Token> s)
		{
			CursorForFragment<Token> c__57;
			
			c__57 = default(CursorForFragment<Token>);
			int K__9813 = 0;
			SqlName r__71 = null;
			SqlName R = null;
			Token s__69 = null;
			if (s.MλAlloc(ref c__57)) {
				K__9813 = c__57.c.RootIndex;
				c__57.c.Save();
				var t__72 = this;
				var v__2566 = c__57.c.CreateFragment();
				r__71 = t__72.SimpleName(in v__2566);
				if (r__71.MλIsFail()) {
					c__57.c.Rollback();
				} else {
					c__57.c.Sync();
					c__57.c.Commit();
					R = r__71;
					// If the name ends the fragment, MoveNext fails and the rule fails as it would
					// for a missing colon.
					if (c__57.c.MoveNext()) {
						if (c__57.c.Value is null || !c__57.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._COLON, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
							this.MλFailed(c__57.c.Value);
						} else {
							this.MλMatched(c__57.c.Value);
							s__69 = c__57.c.Value;
							goto L__590;
						}
					}
				}
			}
			c__57.c.Reset(K__9813);
			goto L__3541;
			L__590:;
			c__57.c.SyncParent();
			return this.CreateLabelNameColon(R, s__69);
			
			#pragma warning disable 0164
			L__3541:;
			
			return null;
		}

		/// <summary>
		/// An identifier followed by a colon is matched first and yields null, the same value as a
		/// total failure, so input shaped like a label never reaches the base rule. Any other input
		/// goes to base.FlowInterruptionAction over the whole fragment.
		/// </summary>
		protected override SqlFlowInterruptionAction FlowInterruptionAction(in Fragment<Token> s)
		{
			CursorForFragment<Token> c__58;
			
			c__58 = default(CursorForFragment<Token>);
			int K__9810 = 0;
			if (s.MλAlloc(ref c__58)) {
				K__9810 = c__58.c.RootIndex;
				if (c__58.c.MoveNext()) {
					if (c__58.c.Value is null || !c__58.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._IDENT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
						this.MλFailed(c__58.c.Value);
					} else {
						this.MλMatched(c__58.c.Value);
						if (c__58.c.MoveNext()) {
							if (c__58.c.Value is null || !c__58.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._COLON, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
								this.MλFailed(c__58.c.Value);
							} else {
								this.MλMatched(c__58.c.Value);
								goto L__591;
							}
						}
					}
				}
			}
			c__58.c.Reset(K__9810);
			goto L__3542;
			L__591:;
			c__58.c.SyncParent();
			return null;
			
			#pragma warning disable 0164
			L__3542:;
			
			SqlFlowInterruptionAction r__73 = null;
			SqlFlowInterruptionAction R = null;
			if (s.MλAlloc(ref c__58)) {
				K__9810 = c__58.c.RootIndex;
				if (c__58.c.MoveNext()) {
					// The base rule is given all of s, not a fragment at the cursor; MoveNext only
					// checked that s has a token.
					r__73 = base.FlowInterruptionAction(in s);
					if (!r__73.MλIsFail()) {
						R = r__73;
						goto L__592;
					}
				}
			}
			c__58.c.Reset(K__9810);
			goto L__3543;
			L__592:;
			// The base rule took the whole fragment and has recorded its end on it; a SyncParent here
			// would put the end back to the first token.
			return R;
			
			#pragma warning disable 0164
			L__3543:;
			
			return null;
		}

		/// <summary>
		/// Accepts a name as one identifier token, or a bracketed name whose tokens are gathered in
		/// s__78 and merged by GetBracketToken.
		/// </summary>
		protected virtual SqlName SimpleName(in Fragment<Token> s)
		{
			CursorForFragment<Token> c__59;
			
			c__59 = default(CursorForFragment<Token>);
			uint B__9806 = 0u;
			int K__9833 = 0;
			Token r__74 = null;
			if (s.MλAlloc(ref c__59)) {
				K__9833 = c__59.c.RootIndex;
				if (c__59.c.MoveNext()) {
					if (c__59.c.Value is null || !c__59.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._IDENT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
						this.MλFailed(c__59.c.Value);
					} else {
						this.MλMatched(c__59.c.Value);
						r__74 = c__59.c.Value;
						goto L__593;
					}
				}
			}
			c__59.c.Reset(K__9833);
			goto L__3544;
			L__593:;
			c__59.c.SyncParent();
			return this.CreateSimpleName(r__74);
			
			#pragma warning disable 0164
			L__3544:;
			
			// The bracketed form is one or more opening brackets, at least one body token, then
			// one or more closing brackets. For example, the tokens '[', 'my', 'col', ']' are all
			// collected in that order. Bit 2 of B__9806 records that the body took a token, and
			// bit 1 that a closing bracket was taken.
			IList<Token> s__78 = null;
			int t__80 = 0;
			int u__83 = 0;
			int v__79 = 0;
			if (!s.MλAlloc(ref c__59)) {
				goto L__594;
			}
			K__9833 = c__59.c.RootIndex;
			if (!c__59.c.MoveNext()) {
				goto L__594;
			}
			if (c__59.c.Value is null || !c__59.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._LBRACK, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
				this.MλFailed(c__59.c.Value);
				goto L__594;
			}
			this.MλMatched(c__59.c.Value);
			Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref s__78, c__59.c.Value);
			// Extra opening brackets are taken greedily; at the first other token the list is
			// trimmed and the cursor rolled back, so the body loop sees that token again.
			for (;;) {
				c__59.c.Save();
				if (!c__59.c.MoveNext()) {
					goto L__595;
				}
				u__83 = s__78 == null ? 0 : s__78.Count;
				if (c__59.c.Value is null || !c__59.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._LBRACK, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
					this.MλFailed(c__59.c.Value);
					break;
				}
				this.MλMatched(c__59.c.Value);
				Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref s__78, c__59.c.Value);
				c__59.c.Commit();
			}
			Zenletia.Matchine.Runtime.MatcherOps.SetLength(s__78, u__83);
			L__595:;
			c__59.c.Rollback();
			B__9806 &= ~2u;
			// Body loop: every token is kept except a plain closing bracket, which ends the body;
			// an escaped closing bracket token is kept as body text.
			for (;;) {
				c__59.c.Save();
				if (!c__59.c.MoveNext()) {
					goto L__598;
				}
				v__79 = s__78 == null ? 0 : s__78.Count;
				if (c__59.c.Value.kind != Tokens._ESCAPEDRBRACKET) {
					if (c__59.c.Value.kind == Miberia.AnsiSql.Parser.Tokens._RBRACK) {
						break;
					}
				}
				Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref s__78, c__59.c.Value);
				B__9806 |= 2u;
				c__59.c.Commit();
			}
			c__59.c.Rollback();
			Zenletia.Matchine.Runtime.MatcherOps.SetLength(s__78, v__79);
			// Empty brackets, an opening bracket directly followed by a closing one, fail here
			// because bit 2 was never set.
			if ((B__9806 & 2u) == 0u) {
				goto L__594;
			}
			L__596:;
			B__9806 &= ~1u;
			// Takes every closing bracket in a row; at least one is needed for the name to
			// succeed.
			for (;;) {
				c__59.c.Save();
				if (!c__59.c.MoveNext()) {
					goto L__597;
				}
				t__80 = s__78 == null ? 0 : s__78.Count;
				if (c__59.c.Value is null || !c__59.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._RBRACK, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
					this.MλFailed(c__59.c.Value);
					break;
				}
				this.MλMatched(c__59.c.Value);
				Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref s__78, c__59.c.Value);
				B__9806 |= 1u;
				c__59.c.Commit();
			}
			c__59.c.Rollback();
			Zenletia.Matchine.Runtime.MatcherOps.SetLength(s__78, t__80);
			if ((B__9806 & 1u) != 0u) {
				goto L__599;
			}
			L__594:;
			c__59.c.Reset(K__9833);
			goto L__3545;
			// Running out of tokens inside the closing-bracket loop still succeeds if one closing
			// bracket was already taken.
			L__597:;
			c__59.c.Rollback();
			if ((B__9806 & 1u) == 0u) {
				goto L__594;
			}
			goto L__599;
			// Running out of tokens in the body jumps to the closing-bracket loop, which then
			// finds no token and fails, so an unclosed name is rejected.
			L__598:;
			c__59.c.Rollback();
			if ((B__9806 & 2u) == 0u) {
				goto L__594;
			}
			goto L__596;
			L__599:;
			c__59.c.SyncParent();
			return this.CreateSimpleName(this.GetBracketToken(s__78));
			
			#pragma warning disable 0164
			L__3545:;
			
			return null;
		}

		/// <summary>
		/// Accepts either a lone semicolon, built as an empty statement, or a statement followed by
		/// an optional semicolon. CreateLanguageStatement gets the semicolon token, or null when
		/// there is none.
		/// </summary>
		protected Miberia.AnsiSql.AST.ISqlStatement StatementWithTermination(in Fragment<Token> s, FollowSet follow)
		{
			CursorForFragment<Token> c__60;
			
			c__60 = default(CursorForFragment<Token>);
			uint B__9803 = 0u;
			int K__9804 = 0;
			Token r__87 = null;
			if (s.MλAlloc(ref c__60)) {
				K__9804 = c__60.c.RootIndex;
				if (c__60.c.MoveNext()) {
					if (c__60.c.Value is null || !c__60.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._SCOLON, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
						this.MλFailed(c__60.c.Value);
					} else {
						this.MλMatched(c__60.c.Value);
						r__87 = c__60.c.Value;
						goto L__600;
					}
				}
			}
			c__60.c.Reset(K__9804);
			goto L__3546;
			L__600:;
			c__60.c.SyncParent();
			return this.CreateEmptyStat(r__87);
			
			#pragma warning disable 0164
			L__3546:;
			
			ISqlStatement s__84 = null;
			ISqlStatement t__89 = null;
			Token u__85 = null;
			// v__88 keeps the semicolon value from before the check, so it can be put back when no
			// semicolon follows.
			Token v__88 = u__85;
			if (s.MλAlloc(ref c__60)) {
				K__9804 = c__60.c.RootIndex;
				c__60.c.Save();
				var w__90 = c__60.c.CreateFragment();
				s__84 = this.Statement(in w__90, follow);
				if (s__84.MλIsFail()) {
					c__60.c.Rollback();
					goto L__601;
				}
				c__60.c.Sync();
				c__60.c.Commit();
				t__89 = s__84;
				c__60.c.Save();
				// No token follows the statement: bit 1 marks this, and the statement is returned
				// with no semicolon.
				if (!c__60.c.MoveNext()) {
					B__9803 |= 1u;
					goto L__602;
				}
				B__9803 &= ~1u;
				v__88 = u__85;
				if (c__60.c.Value is null || !c__60.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._SCOLON, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
					this.MλFailed(c__60.c.Value);
				} else {
					this.MλMatched(c__60.c.Value);
					u__85 = c__60.c.Value;
					goto L__602;
				}
			}
			// The next token is not a semicolon: Restore goes back to the position saved before
			// it, and the statement succeeds without a terminator, leaving that token for the
			// caller.
			if ((B__9803 & 1u) == 0u) {
				c__60.c.Restore();
				B__9803 |= 1u;
				u__85 = v__88;
				goto L__602;
			}
			c__60.c.Rollback();
			L__601:;
			c__60.c.Reset(K__9804);
			goto L__3547;
			L__602:;
			c__60.c.SyncParent();
			return this.CreateLanguageStatement(t__89, u__85);
			
			#pragma warning disable 0164
			L__3547:;
			
			return null;
		}

		/// <summary>
		/// Money literals are tried before the inherited literal forms; if that fails, the cursor
		/// has been reset and the base rule parses s from its start.
		/// </summary>
		protected override SqlExpr LiteralExpression(in Fragment<Token> s)
		{
			CursorForFragment<Token> c__61;
			
			c__61 = default(CursorForFragment<Token>);
			int K__9801 = 0;
			SqlExpr r__91 = null;
			SqlExpr R = null;
			if (s.MλAlloc(ref c__61)) {
				K__9801 = c__61.c.RootIndex;
				c__61.c.Save();
				var s__92 = this;
				var t__2567 = c__61.c.CreateFragment();
				r__91 = s__92.MoneyLiteralExpression(in t__2567);
				if (r__91.MλIsFail()) {
					c__61.c.Rollback();
				} else {
					c__61.c.Sync();
					c__61.c.Commit();
					R = r__91;
					goto L__603;
				}
			}
			c__61.c.Reset(K__9801);
			goto L__3548;
			L__603:;
			c__61.c.SyncParent();
			return R;
			
			#pragma warning disable 0164
			L__3548:;
			
			return base.LiteralExpression(in s);
		}
		#pragma warning restore 0219
		#pragma warning restore 1591
		
	}
	
} // namespace Miberia.Transact.Parser
