/*
 * Recognises parts of a script token stream by backtracking. Each method opens a cursor over the
 * token fragment it is given and tries one or more token sequences in order. On success it passes
 * the matched tokens and sub-results to a Create… or To… factory; on failure it resets the cursor
 * and returns null or a default value. Sub-rules run on fragments created from the parent cursor,
 * and Save, Sync, Commit and Rollback bracket each attempt so a failed sub-parse leaves the parent
 * where it was. MLoadUnit drives the whole sequence through repeated MLoadStatementSColon calls,
 * and in several rules a δinflags bit makes the retry without an optional leading POINT happen at
 * most once.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;

namespace Miberia.T12Data.Script.Parser {
	public partial class TdsParser : BaseParser<Miberia.T12Data.Script.Ast.TdsSource>, SnowFlake.Common.Script.Ast.IScriptParser
	{
		#region Generated protected methods

		/// <summary>
		/// Tries a literal expression first and falls back to a single identifier token only when
		/// LiteralExpr fails. A literal result is cast into the Choice, an IDENT or
		/// NUMBERBRACEIDENTIFIER token goes through ToIdent, and no match yields the default
		/// Choice.
		/// </summary>
		protected Zenletia.Common.AST.Choice<Miberia.T12Data.Script.Ast.TdsIdent,Miberia.T12Data.Script.Ast.TdsLiteralExpr> LiteralOrIdent(in Fragment<Token> s) {
			CursorForFragment<Token> __ms;
			__ms = default(CursorForFragment<Token>);var γ0 = (default(global::Zenletia.Common.AST.Choice<global::Miberia.T12Data.Script.Ast.TdsIdent, global::Miberia.T12Data.Script.Ast.TdsLiteralExpr>));
			uint δinflags = 0;
			int γsave0 = 0;

			global::Miberia.T12Data.Script.Ast.TdsLiteralExpr l = null;
			global::Miberia.T12Data.Script.Ast.TdsLiteralExpr γ1 = null;
			Fragment<Token> γ2;

			// First alternative: LiteralExpr runs on its own fragment of the cursor and is
			// committed only on success, so a failed literal attempt consumes no tokens before the
			// identifier alternative starts.
			if (s.MλAlloc(ref __ms)) {
				γsave0 = __ms.c.RootIndex;
				__ms.c.Save();
				γ2 = __ms.c.CreateFragment();
				l = LiteralExpr(in γ2);
				if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(l)) {
					__ms.c.Rollback();
				} else {
					__ms.c.Sync();
					__ms.c.Commit();
					γ1 = l;
					goto γL0;
				}
				;
			}
			// Reached when the literal alternative fails; it resets the cursor to where the method
			// started, so the identifier alternative reads the same first token.
			__ms.c.Reset(γsave0);
			goto γL1;
γL0: ;
			__ms.c.SyncParent();
#line default
			return γ0 = (global::Zenletia.Common.AST.Choice<global::Miberia.T12Data.Script.Ast.TdsIdent, global::Miberia.T12Data.Script.Ast.TdsLiteralExpr>)(γ1);
γL1: ;

			Token γ3 = null;

			if (!s.MλAlloc(ref __ms)) {
				goto γL3;
			}
			γsave0 = __ms.c.RootIndex;
			if (!__ms.c.MoveNext()) {
				goto γL2;
			}
			__ms.c.Save();
			// Clears the bit tested at γL4, so the NUMBERBRACEIDENTIFIER check there runs at most
			// once.
			δinflags &= 4294967294;

			// Example: an IDENT token matches here and is returned through ToIdent. A
			// NUMBERBRACEIDENTIFIER token fails here, is checked again at γL4 against the same
			// cursor value, and jumps back to γL5 to be taken.
			if (__ms.c.Value == null || !__ms.c.Value.MλMatch(global::Miberia.T12Data.Script.Parser.Tokens._IDENT,
                this, default(RObjectType))) {
				MλFailed(__ms.c.Value);
				goto γL4;
			}
			MλMatched(__ms.c.Value);
γL5: ;
			γ3 = __ms.c.Value;
			goto γL6;
γL4: ;
			if ((δinflags & 1) == 0) {
				δinflags |= 1;

				if (__ms.c.Value == null || !__ms.c.Value.MλMatch(global::Miberia.T12Data.Script.Parser.Tokens._NUMBERBRACEIDENTIFIER,
                    this, default(RObjectType))) {
					MλFailed(__ms.c.Value);
				} else {
					MλMatched(__ms.c.Value);
					goto γL5;
				}
			}
			__ms.c.Rollback();
γL2: ;
			__ms.c.Reset(γsave0);
			goto γL7;
γL3: ;
			__ms.c.Restore();
			goto γL4;
γL6: ;
			__ms.c.SyncParent();
#line default
			return ToIdent(γ3);
γL7: ;
#line default
			// Neither a literal nor either identifier token kind matched.
			return default(global::Zenletia.Common.AST.Choice<global::Miberia.T12Data.Script.Ast.TdsIdent, global::Miberia.T12Data.Script.Ast.TdsLiteralExpr>);

		}

		/// <summary>
		/// Matches a DATEFORM keyword followed by exactly one INTEGERDATE or ANSIDATE token and
		/// passes both tokens to CreateFLDateForm; any other sequence resets the cursor and returns
		/// null.
		/// </summary>
		protected Miberia.T12Data.Script.Ast.TdsFLDateForm FLDateForm(in Fragment<Token> s) {
			CursorForFragment<Token> __ms;
			__ms = default(CursorForFragment<Token>);var γ0 = (default(global::Miberia.T12Data.Script.Ast.TdsFLDateForm));
			uint δinflags = 0;
			int γsave0 = 0;

			global::Zenletia.Parsers.Coco.Token p = null;
			global::Zenletia.Parsers.Coco.Token γ1 = null;

			if (!s.MλAlloc(ref __ms)) {
				goto γL3;
			}
			γsave0 = __ms.c.RootIndex;
			if (!__ms.c.MoveNext()) {
				goto γL2;
			}
			if (__ms.c.Value == null || !__ms.c.Value.MλMatch(global::Miberia.T12Data.Script.Parser.Tokens._DATEFORM,
                this, default(RObjectType))) {
				MλFailed(__ms.c.Value);
				goto γL2;
			}
			MλMatched(__ms.c.Value);
			p = __ms.c.Value;
			if (!__ms.c.MoveNext()) {
				goto γL2;
			}
			__ms.c.Save();
			δinflags &= 4294967294;

			// INTEGERDATE is tried first. On a mismatch the same token is checked against ANSIDATE
			// at γL1, and flag bit 1 keeps that check to a single run.
			if (__ms.c.Value == null || !__ms.c.Value.MλMatch(global::Miberia.T12Data.Script.Parser.Tokens._INTEGERDATE,
                this, default(RObjectType))) {
				MλFailed(__ms.c.Value);
				goto γL1;
			}
			MλMatched(__ms.c.Value);
γL4: ;
			γ1 = __ms.c.Value;
			goto γL5;
γL1: ;
			if ((δinflags & 1) == 0) {
				δinflags |= 1;

				if (__ms.c.Value == null || !__ms.c.Value.MλMatch(global::Miberia.T12Data.Script.Parser.Tokens._ANSIDATE,
                    this, default(RObjectType))) {
					MλFailed(__ms.c.Value);
				} else {
					MλMatched(__ms.c.Value);
					goto γL4;
				}
			}
			// Both date kinds failed, so the value token is given back before the whole rule is
			// reset.
			__ms.c.Rollback();
γL2: ;
			__ms.c.Reset(γsave0);
			goto γL6;
γL3: ;
			__ms.c.Restore();
			goto γL1;
γL5: ;
			__ms.c.SyncParent();
#line default
			return γ0 = CreateFLDateForm(p, γ1);
γL6: ;
#line default
			return null;

		}

		/// <summary>
		/// Parses an optional POINT, then EXPORT, OUTFILE, a file path and zero or more export
		/// options, and builds the node with CreateExportOutfile. The POINT is tried first, and any
		/// later failure lands on γL1, which restores the cursor and retries the whole sequence
		/// once without it. For example, with EXPORT OUTFILE path FORMAT TEXT, the POINT test fails
		/// on EXPORT, and the retry then succeeds with op null.
		/// </summary>
		protected virtual Miberia.T12Data.Script.Ast.TdsExport FEExportStatement(in Fragment<Token> s) {
			CursorForFragment<Token> __ms;
			__ms = default(CursorForFragment<Token>);var γ0 = (default(global::Miberia.T12Data.Script.Ast.TdsExport));
			uint δinflags = 0;
			int γsave0 = 0;

			global::Zenletia.Parsers.Coco.Token op = null;
			global::Zenletia.Parsers.Coco.Token tk = null;
			global::Zenletia.Parsers.Coco.Token m1 = null;

			global::Miberia.T12Data.Script.Ast.TdsPath fn = null;
			global::Miberia.T12Data.Script.Ast.TdsPath γ1 = null;

			#line 392
			global::Miberia.T12Data.Script.Ast.TdsFEExportOption exop = null;
			System.Collections.Generic.IList<global::Miberia.T12Data.Script.Ast.TdsFEExportOption> esop = null;
			int γ3 = 0;
			// Holds op's value from before the POINT attempt, which is null here, so the no-dot
			// retry can put it back.
			global::Zenletia.Parsers.Coco.Token γ5 = op;

			if (!s.MλAlloc(ref __ms)) {
				goto γL1;
			}
			γsave0 = __ms.c.RootIndex;
			__ms.c.Save();

			// No token is left for the optional dot, so the dot is marked as already skipped and
			// the sequence continues without consuming a token.
			if (!__ms.c.MoveNext()) {
				δinflags |= 1;
			} else {
				δinflags &= 4294967294;
				γ5 = op;

				if (__ms.c.Value == null || !__ms.c.Value.MλMatch(global::Miberia.T12Data.Script.Parser.Tokens._POINT,
                    this, default(RObjectType))) {
					MλFailed(__ms.c.Value);
					goto γL1;
				}
				MλMatched(__ms.c.Value);
				op = __ms.c.Value;
			}
γL2: ;

			if (!__ms.c.MoveNext()) {
				goto γL1;
			}

			if (__ms.c.Value == null || !__ms.c.Value.MλMatch(global::Miberia.T12Data.Script.Parser.Tokens._EXPORT,
                this, default(RObjectType))) {
				MλFailed(__ms.c.Value);
				goto γL1;
			}
			MλMatched(__ms.c.Value);
			tk = __ms.c.Value;
			if (!__ms.c.MoveNext()) {
				goto γL1;
			}

			if (__ms.c.Value == null || !__ms.c.Value.MλMatch(global::Miberia.T12Data.Script.Parser.Tokens._OUTFILE,
                this, default(RObjectType))) {
				MλFailed(__ms.c.Value);
				goto γL1;
			}
			MλMatched(__ms.c.Value);
			m1 = __ms.c.Value;

			__ms.c.Save();
			global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> γ4;
			γ4 = __ms.c.CreateFragment();
			// FilePath runs on its own fragment with two true arguments; a failed path rolls back
			// and takes the same γL1 retry as a token mismatch.
			fn = FilePath(in γ4, true, true);
			if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(fn)) {
				__ms.c.Rollback();
			} else {
				__ms.c.Sync();
				__ms.c.Commit();
				γ1 = fn;
				// Records the option count before the loop. esop stays null until the first option
				// binds, so the count starts at 0.
				γ3 = esop == null ? 0 : esop.Count;
				// Greedy loop: each ExportOption gets a fresh fragment, and the first failure
				// rolls that attempt back and ends the loop, so options are read only while they
				// follow one another directly.
				while (true) {
					__ms.c.Save();
#line default
					Fragment<Token> ms;
					ms = __ms.c.CreateFragment();
					exop = ExportOption(ms);
#line default
					if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(exop)) {
						__ms.c.Rollback();
						break;
					}
					__ms.c.Sync();
					__ms.c.Commit();
					Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref esop, exop);
					γ3 = esop == null ? 0 : esop.Count;
				}
				// Trims the list to the count recorded after the last successful option; when no
				// option matched, esop is still null and is passed on as null.
				Zenletia.Matchine.Runtime.MatcherOps.SetLength(esop, γ3);
				goto γL3;
			}
γL1: ;
			// Bit 1 set means the no-dot retry has already run, or no dot could be read, so a
			// second failure abandons the rule and returns null.
			if ((δinflags & 1) == 0) {
				__ms.c.Restore();
				δinflags |= 1;
				op = γ5;
				goto γL2;
			} else {
				__ms.c.Rollback();
				__ms.c.Reset(γsave0);
				goto γL5;
			}
γL3: ;
			__ms.c.SyncParent();
#line default
			return γ0 = CreateExportOutfile(op, tk, m1, γ1, esop);
γL5: ;
#line default
			return null;
		}

		/// <summary>
		/// Tries two alternatives in order. FORMAT followed by FASTLOAD, BINARY, TEXT or UNFORMAT
		/// gives CreateExportFormatOption; otherwise MODE RECORD gives CreateExportModeOption.
		/// Anything else returns null, which ends the option loop in FEExportStatement.
		/// </summary>
		private global::Miberia.T12Data.Script.Ast.TdsFEExportOption ExportOption(in Fragment<Token> s) {
			CursorForFragment<Token> __ms;
			__ms = default(CursorForFragment<Token>);var γ0 = (default(global::Miberia.T12Data.Script.Ast.TdsFEExportOption));
			uint δinflags = 0;
			int γsave0 = 0;

			global::Zenletia.Parsers.Coco.Token tk1 = null;
			global::Zenletia.Parsers.Coco.Token pm = null;
			global::Zenletia.Parsers.Coco.Token γ1 = null;

			global::Zenletia.Parsers.Coco.Token tk = null;

			if (!s.MλAlloc(ref __ms)) {
				goto γL3;
			}
			γsave0 = __ms.c.RootIndex;
			if (!__ms.c.MoveNext()) {
				goto γL2;
			}
			if (__ms.c.Value == null || !__ms.c.Value.MλMatch(global::Miberia.T12Data.Script.Parser.Tokens._FORMAT,
                this, default(RObjectType))) {
				MλFailed(__ms.c.Value);
				goto γL2;
			}
			MλMatched(__ms.c.Value);
			tk1 = __ms.c.Value;
			if (!__ms.c.MoveNext()) {
				goto γL2;
			}
			__ms.c.Save();
			// Clears the three bits that mark the fallback keywords BINARY, TEXT and UNFORMAT as
			// tried, so each is checked at most once against the token after FORMAT.
			δinflags &= 4294967291;
			δinflags &= 4294967293;
			δinflags &= 4294967294;

			if (__ms.c.Value == null || !__ms.c.Value.MλMatch(global::Miberia.T12Data.Script.Parser.Tokens._FASTLOAD,
                this, default(RObjectType))) {
				MλFailed(__ms.c.Value);
				goto γL1;
			}
			MλMatched(__ms.c.Value);
γL4: ;
			γ1 = __ms.c.Value;
			goto γL5;
// Fallbacks are checked in the order BINARY, TEXT, UNFORMAT against the same token. For example,
// FORMAT TEXT fails FASTLOAD and BINARY, matches under bit 2, and jumps to γL4 to keep the token.
γL1: ;
			if ((δinflags & 1) == 0) {
				δinflags |= 1;

				if (__ms.c.Value == null || !__ms.c.Value.MλMatch(global::Miberia.T12Data.Script.Parser.Tokens._BINARY,
                    this, default(RObjectType))) {
					MλFailed(__ms.c.Value);
				} else {
					MλMatched(__ms.c.Value);
					goto γL4;
				}
			}

			if ((δinflags & 2) == 0) {
				δinflags |= 2;

				if (__ms.c.Value == null || !__ms.c.Value.MλMatch(global::Miberia.T12Data.Script.Parser.Tokens._TEXT,
                    this, default(RObjectType))) {
					MλFailed(__ms.c.Value);
				} else {
					MλMatched(__ms.c.Value);
					goto γL4;
				}
			}

			if ((δinflags & 4) == 0) {
				δinflags |= 4;

				if (__ms.c.Value == null || !__ms.c.Value.MλMatch(global::Miberia.T12Data.Script.Parser.Tokens._UNFORMAT,
                    this, default(RObjectType))) {
					MλFailed(__ms.c.Value);
				} else {
					MλMatched(__ms.c.Value);
					goto γL4;
				}
			}
			// No format keyword matched, so the FORMAT alternative is abandoned and the cursor
			// reset before MODE RECORD is tried.
			__ms.c.Rollback();
γL2: ;
			__ms.c.Reset(γsave0);
			goto γL6;
γL3: ;
			__ms.c.Restore();
			goto γL1;
γL5: ;
			__ms.c.SyncParent();
#line default
			return γ0 = CreateExportFormatOption(tk1, γ1);
γL6: ;
#line default
			// Second alternative: MODE then RECORD, read from a fresh cursor over the same
			// fragment; both tokens are required.
			if (s.MλAlloc(ref __ms)) {
				γsave0 = __ms.c.RootIndex;
				if (__ms.c.MoveNext()) {
					if (__ms.c.Value == null || !__ms.c.Value.MλMatch(global::Miberia.T12Data.Script.Parser.Tokens._MODE,
                        this, default(RObjectType))) {
						MλFailed(__ms.c.Value);
					} else {
						MλMatched(__ms.c.Value);
						pm = __ms.c.Value;
						if (__ms.c.MoveNext()) {
							if (__ms.c.Value == null || !__ms.c.Value.MλMatch(global::Miberia.T12Data.Script.Parser.Tokens._RECORD,
                                this, default(RObjectType))) {
								MλFailed(__ms.c.Value);
							} else {
								MλMatched(__ms.c.Value);
								tk = __ms.c.Value;
								goto γL7;
							}
						}
					}
				}
			}
			__ms.c.Reset(γsave0);
			goto γL8;
γL7: ;
			__ms.c.SyncParent();
#line default
			return γ0 = CreateExportModeOption(pm, tk);
γL8: ;
#line default
#line default
			return null;
		}

		/// <summary>
		/// Parses statements one after another until MLoadStatementSColon fails or yields null. The
		/// unit is created only when at least one statement was read and no token remains after the
		/// last one, so empty input, or trailing tokens that no statement accepts, returns null.
		/// </summary>
		private Miberia.T12Data.Script.Ast.TdsUnit MLoadUnit(System.Collections.Generic.IEnumerable<Token> s) {
			Zenletia.Matchine.Runtime.CursorForEnum<Zenletia.Parsers.Coco.Token> __ms;
			__ms = default(Zenletia.Matchine.Runtime.CursorForEnum<Zenletia.Parsers.Coco.Token>);var γ0 = (default(global::Miberia.T12Data.Script.Ast.TdsUnit));
			uint δinflags = 0;
			int γsave0 = 0;

			global::Miberia.T12Data.Script.Ast.ITdsScriptStatement st = null;
			System.Collections.Generic.IList<global::SnowFlake.Common.Script.Ast.IScriptStat> l90 = null;
			int γ1 = 0;

			if (AllocOps.MλAlloc(s, ref __ms)) {
				γsave0 = __ms.c.RootIndex;
				// Bit 1 records that at least one statement was added; without it the unit fails
				// even though the loop ended normally.
				δinflags &= 4294967294;
				γ1 = l90 == null ? 0 : l90.Count;

				while (true) {
					__ms.c.Save();
					global::Zenletia.Matchine.Runtime.Collections.Fragment<Token> mss;mss = __ms.c.CreateFragment();
					st = MLoadStatementSColon(in mss);
					if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(st)) {
						__ms.c.Rollback();
						break;
					}
					__ms.c.Sync();
					__ms.c.Commit();
					global::SnowFlake.Common.Script.Ast.IScriptStat ϕ;
					ϕ = st;
					// A null statement stops the loop just as a failed parse does, and it is not
					// added to the list.
					if (ϕ == null) {
						break;
					}
					Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref l90, ϕ);
					δinflags |= 1;
					γ1 = l90 == null ? 0 : l90.Count;
				}

				if ((δinflags & 1) != 0) {
					Zenletia.Matchine.Runtime.MatcherOps.SetLength(l90, γ1);

					// The input must end exactly here; a leftover token means the statements did
					// not cover it, so the rule resets and returns null.
					if (!__ms.c.MoveNext()) {
						__ms.c.SyncParent();
						goto γL0;
					}
				}
			}
			__ms.c.Reset(γsave0);
			goto γL1;
γL0: ;
#line default
			return γ0 = CreateMLoadUnit(l90);
γL1: ;
#line default
			return null;

		}

		/// <summary>
		/// Parses an optional POINT, a statement from MLoadStatement (which receives the POINT
		/// token or null) and an optional SEMICOLON, and returns CreateStatementSColon. If no
		/// statement parses with or without the dot, a lone SEMICOLON becomes an empty statement
		/// through CreateEmptyStat; otherwise null is returned.
		/// </summary>
		protected Miberia.T12Data.Script.Ast.ITdsScriptStatement MLoadStatementSColon(in Fragment<Token> s) {
			CursorForFragment<Token> __ms;
			__ms = default(CursorForFragment<Token>);var γ0 = (default(global::Miberia.T12Data.Script.Ast.ITdsScriptStatement));
			uint δinflags = 0;
			int γsave0 = 0;

			global::Zenletia.Parsers.Coco.Token point = null;
			global::SnowFlake.Common.Script.Ast.IScriptTopLevelElement stmt = null;
			global::SnowFlake.Common.Script.Ast.IScriptTopLevelElement l90 = null;
			global::Zenletia.Parsers.Coco.Token γ1 = null;

			global::Zenletia.Parsers.Coco.Token γ2 = null;
			global::Zenletia.Parsers.Coco.Token γ3 = null;

			if (!s.MλAlloc(ref __ms)) {
				goto γL2;
			}
			γsave0 = __ms.c.RootIndex;
			__ms.c.Save();

			if (!__ms.c.MoveNext()) {
				δinflags |= 2;
			} else {
				δinflags &= 4294967293;
				γ3 = point;

				if (__ms.c.Value == null || !__ms.c.Value.MλMatch(global::Miberia.T12Data.Script.Parser.Tokens._POINT,
                    this, default(RObjectType))) {
					MλFailed(__ms.c.Value);
					goto γL3;
				}
				MλMatched(__ms.c.Value);
				point = __ms.c.Value;
			}
// Both passes start here: first with the dot matched, then, after a statement failure, again from
// the start with point restored to null.
γL4: ;
			__ms.c.Save();
			global::Zenletia.Matchine.Runtime.Collections.Fragment<Token> msss;	msss = __ms.c.CreateFragment();
			stmt = MLoadStatement(in msss, point);
			if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(stmt)) {
				__ms.c.Rollback();
				goto γL3;
			}
			__ms.c.Sync();
			__ms.c.Commit();
			l90 = stmt;
			__ms.c.Save();

			// End of input right after the statement is accepted: bit 1 is set, so the statement
			// is returned without a semicolon.
			if (!__ms.c.MoveNext()) {
				δinflags |= 1;
				goto γL5;
			}
			δinflags &= 4294967294;
			γ2 = γ1;

			// A token other than SEMICOLON is not an error. Control falls to γL2, which restores
			// the cursor to before that token and succeeds with γ1 put back to null, so the next
			// statement starts at that token.
			if (__ms.c.Value == null || !__ms.c.Value.MλMatch(global::Miberia.T12Data.Script.Parser.Tokens._SEMICOLON,
                this, default(RObjectType))) {
				MλFailed(__ms.c.Value);
			} else {
				MλMatched(__ms.c.Value);
				γ1 = __ms.c.Value;
				goto γL5;
			}
γL2: ;
			if ((δinflags & 1) == 0) {
				__ms.c.Restore();
				δinflags |= 1;
				γ1 = γ2;
				goto γL5;
			} else {
				__ms.c.Rollback();
				goto γL3;
			}
γL3: ;
			// Bit 2 set means the no-dot pass has also failed, so the rule moves on to the
			// empty-statement alternative.
			if ((δinflags & 2) == 0) {
				__ms.c.Restore();
				δinflags |= 2;
				point = γ3;
				goto γL4;
			} else {
				__ms.c.Rollback();
				__ms.c.Reset(γsave0);
				goto γL6;
			}
γL5: ;
			__ms.c.SyncParent();
#line default
			return γ0 = CreateStatementSColon(l90, γ1);
γL6: ;

			Token γ4 = null;

#line default
			// Last alternative: a single SEMICOLON that MLoadStatement did not accept yields an
			// empty statement carrying that token.
			if (s.MλAlloc(ref __ms)) {
				γsave0 = __ms.c.RootIndex;
				if (__ms.c.MoveNext()) {
					if (__ms.c.Value == null || !__ms.c.Value.MλMatch(global::Miberia.T12Data.Script.Parser.Tokens._SEMICOLON,
                        this, default(RObjectType))) {
						MλFailed(__ms.c.Value);
					} else {
						MλMatched(__ms.c.Value);
						γ4 = __ms.c.Value;
						goto γL7;
					}
				}
			}
			__ms.c.Reset(γsave0);
			goto γL8;
γL7: ;
			__ms.c.SyncParent();
#line default
			return γ0 = CreateEmptyStat(null, γ4);
γL8: ;
#line default
			return null;

		}

		/// <summary>
		/// Matches an optional POINT followed by ELSE or ENDIF and returns only the keyword token,
		/// or null when neither follows.
		/// </summary>
		protected Zenletia.Parsers.Coco.Token IfInternalCommand(in Fragment<Token> s, Zenletia.Parsers.Coco.Token point) {
			CursorForFragment<Token> __ms;
			__ms = default(CursorForFragment<Token>);var γ0 = (default(global::Zenletia.Parsers.Coco.Token));
			uint δinflags = 0;
			int γsave0 = 0;

			global::Zenletia.Parsers.Coco.Token dot = null;
			global::Zenletia.Parsers.Coco.Token γ1 = null;
			global::Zenletia.Parsers.Coco.Token γ2 = null;

			if (!s.MλAlloc(ref __ms)) {
				goto γL8;
			}
			γsave0 = __ms.c.RootIndex;
			__ms.c.Save();

			if (!__ms.c.MoveNext()) {
				δinflags |= 2;
			} else {
				δinflags &= 4294967293;
				γ2 = dot;

				if (__ms.c.Value == null || !__ms.c.Value.MλMatch(global::Miberia.T12Data.Script.Parser.Tokens._POINT,
                    this, default(RObjectType))) {
					MλFailed(__ms.c.Value);
					goto γL4;
				}
				MλMatched(__ms.c.Value);
				dot = __ms.c.Value;
			}
γL5: ;
			if (!__ms.c.MoveNext()) {
				goto γL4;
			}
			__ms.c.Save();
			δinflags &= 4294967294;

			// ELSE is tried first, then ENDIF once against the same token under flag bit 1. If
			// both fail, control falls to γL4, which retries once without the dot as the other
			// rules do.
			if (__ms.c.Value == null || !__ms.c.Value.MλMatch(global::Miberia.T12Data.Script.Parser.Tokens._ELSE,
                this, default(RObjectType))) {
				MλFailed(__ms.c.Value);
				goto γL2;
			}
			MλMatched(__ms.c.Value);
γL6: ;
			γ1 = __ms.c.Value;
			goto γL3;
γL2: ;
			if ((δinflags & 1) == 0) {
				δinflags |= 1;

				if (__ms.c.Value == null || !__ms.c.Value.MλMatch(global::Miberia.T12Data.Script.Parser.Tokens._ENDIF,
                    this, default(RObjectType))) {
					MλFailed(__ms.c.Value);
				} else {
					MλMatched(__ms.c.Value);
					goto γL6;
				}
			}
			__ms.c.Rollback();
γL4: ;
			if ((δinflags & 2) == 0) {
				__ms.c.Restore();
				δinflags |= 2;
				dot = γ2;
				goto γL5;
			} else {
				__ms.c.Rollback();
				__ms.c.Reset(γsave0);
				goto γL7;
			}
γL8: ;
			__ms.c.Restore();
			goto γL2;
γL3: ;
			__ms.c.SyncParent();
#line default
			// The matched dot, if any, is not part of the result; only the ELSE or ENDIF token is
			// returned.
			return γ1;
γL7: ;
#line default
			return null;

		}

		#endregion
	}

#pragma warning restore 219, 162
}
