/*
 * Parses several Oracle-specific SQL constructs as backtracking rules on the parser: a RETURNING
 * SEQUENCE BY REF clause, the TO_NUMBER/TO_DATE/TO_TIMESTAMP/TO_TIMESTAMP_TZ conversion calls with
 * their optional DEFAULT ... ON CONVERSION ERROR and format/NLS arguments, extra EXTRACT fields,
 * and an in-memory PRIORITY level. Each rule allocates a cursor over its input fragment, records
 * the root index, and matches tokens one at a time with MλMatch, reporting each outcome through
 * MλMatched or MλFailed. Nested rules run on a fragment created from the current cursor;
 * ToNumberDateTimestampFunction calls Expression, ToFunctionDefault and ToFunctionFormatNLSParam
 * this way. A per-call backtrack bit mask works with the cursor's Save, Restore and Rollback to
 * drive optional parts and alternatives. A rule that succeeds calls SyncParent and returns a node
 * from its Create factory; one that fails resets the cursor to the root index and returns null.
 */
using System;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Parsers.Coco;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia;

namespace Miberia.Ora.Parser {
	using System.Collections.Immutable;

	public partial class OraParser : SqlParser {
	#region normal rules
		/// <summary>
		/// Matches [RETURNING] [(] SEQUENCE [)] BY REF, with bits 0x4, 0x2 and 0x1 of backtrack
		/// standing for RETURNING, LPAR and RPAR. Each optional token is first tried as present.
		/// When something later fails, the innermost untried optional is retried as absent from its
		/// saved position, and control rolls back to the next outer one only after that. For input
		/// SEQUENCE BY REF, RETURNING and LPAR each mismatch SEQUENCE and are skipped, RPAR is
		/// skipped because no LPAR matched, and BY REF completes the rule.
		/// </summary>
		protected virtual OraReturningSequenceByRef ReturningSequenceByRef(
			in Fragment<Token> s
			) {
			CursorForFragment<Token> c;
			c = default;
			// One bit per optional part: a clear bit means the absent variant has not been tried
			// yet, and a set bit means both ways are used up or no token was left to try.
			uint backtrack = 0;
			int cursor_as_int = 0;
			Token returning_opt = null;
			Token lpar_opt = null;
			Token sequence = null;
			Token rpar_opt = null;
			Token by_opt = null;
			Token ref_opt = null;
			Token returning_opt_pre = null;
			Token lpar_opt_pre = null;
			Token rpar_opt_pre = null;
			if (!s.MλAlloc(ref c)) goto λIfFailRparOpt_1;
			cursor_as_int = c.c.RootIndex;
			//RETURNING
			c.c.Save();
			// When no token is left, the bit is set at once, so the failure path rolls back
			// instead of retrying from a position that cannot advance.
			if (!c.c.MoveNext()) backtrack |= 0x4; else {
				backtrack &= unchecked(~(uint)0x4);
				// The value before this attempt is kept so the failure path can put it back when
				// the token is retried as absent.
				returning_opt_pre = returning_opt;
				if (!(c.c.Value?.MλMatch(Tokens._RETURNING, this) ?? false)) {
					MλFailed(c.c.Value);
					goto λIfFailReturningOpt_1;
				}
				MλMatched(c.c.Value);
				returning_opt = c.c.Value;
				}
			λIfFailReturningOpt:;
			//LPAR
			c.c.Save();
			if (!c.c.MoveNext()) backtrack |= 0x2; else {
				// The bit is cleared on every entry, so after RETURNING is retried as absent, LPAR
				// again gets both its present and absent attempts.
				backtrack &= unchecked(~(uint)0x2);
				lpar_opt_pre = lpar_opt;
				if (!(c.c.Value?.MλMatch(Tokens._LPAR, this) ?? false)) {
					MλFailed(c.c.Value);
					goto λIfFailLparOpt_1;
				}
				MλMatched(c.c.Value);
				lpar_opt = c.c.Value;
				}
			λIfFailLparOpt:;
			//SEQUENCE
			if (!c.c.MoveNext()) goto λIfFailLparOpt_1;
			if (!(c.c.Value?.MλMatch(Tokens._SEQUENCE, this) ?? false)) {
				MλFailed(c.c.Value);
				goto λIfFailLparOpt_1;
			}
			MλMatched(c.c.Value);
			sequence = c.c.Value;
			//RPAR
			c.c.Save();
			if (!c.c.MoveNext()) backtrack |= 0x1; else {
				backtrack &= unchecked(~(uint)0x1);
				rpar_opt_pre = rpar_opt;
				// RPAR is only accepted when LPAR matched; otherwise this branch fails at once and
				// RPAR is treated as absent.
				if (lpar_opt is null) goto λIfFailRparOpt_1;
				if (!(c.c.Value?.MλMatch(Tokens._RPAR, this) ?? false)) {
					MλFailed(c.c.Value);
					goto λIfFailRparOpt_1;
				}
				MλMatched(c.c.Value);
				rpar_opt = c.c.Value;
				}
			λIfFailRparOpt:;
			// BY and REF must follow directly; any failure from here enters the chain at the RPAR
			// fallback, which is why λIfFailByOpt and λIfFailRparOpt_1 share one spot.
			if (!c.c.MoveNext()) goto λIfFailByOpt;
			//BY
			if (!(c.c.Value?.MλMatch(Tokens._BY, this) ?? false)) {
				MλFailed(c.c.Value);
				goto λIfFailByOpt;
			}
			MλMatched(c.c.Value);
			by_opt = c.c.Value;
			if (!c.c.MoveNext()) goto λIfFailByOpt;
			//REF
			if (!(c.c.Value?.MλMatch(Tokens._REF, this) ?? false)) {
				MλFailed(c.c.Value);
				goto λIfFailByOpt;
			}
			MλMatched(c.c.Value);
			ref_opt = c.c.Value;
			goto λSucceedByRef;
			λIfFailByOpt:;
			λIfFailRparOpt_1:;
			// Failure chain, innermost first: each block either restores the saved position, marks
			// its bit and jumps back to continue without its token, or, when that was already
			// tried, rolls back and passes the failure outward.
			if ((backtrack & 0x1) == 0) {
				c.c.Restore();
				backtrack |= 0x1;
				rpar_opt = rpar_opt_pre;
				goto λIfFailRparOpt;
			}
			c.c.Rollback();
			λIfFailLparOpt_1:;
			if ((backtrack & 0x2) == 0) {
				c.c.Restore();
				backtrack |= 0x2;
				lpar_opt = lpar_opt_pre;
				goto λIfFailLparOpt;
			}
			c.c.Rollback();
			λIfFailReturningOpt_1:;
			if ((backtrack & 0x4) == 0) {
				c.c.Restore();
				backtrack |= 0x4;
				returning_opt = returning_opt_pre;
				goto λIfFailReturningOpt;
			}
			c.c.Rollback();
			// All variants are exhausted, so the cursor returns to where the rule started and null
			// tells the caller the rule did not match.
			c.c.Reset(cursor_as_int);
			goto λTryNextRule;
			λSucceedByRef:;
			c.c.SyncParent();
			return CreateReturningSequenceByRef(returning_opt,
				lpar_opt,
				sequence,
				rpar_opt,
				by_opt,
				ref_opt
				);
			λTryNextRule:;
			return null;
		}

		/// <summary>
		/// Parses keyword ( expression [default clause] [format clause] ) for TO_NUMBER, TO_DATE,
		/// TO_TIMESTAMP or TO_TIMESTAMP_TZ, all sharing one path through λTryToNumber. Bits 0x4,
		/// 0x8 and 0x10 record which of TO_DATE, TO_TIMESTAMP and TO_TIMESTAMP_TZ have been tested,
		/// and bits 0x2 and 0x1 cover the optional default and format clauses. Despite its name,
		/// lpar_opt is required here.
		/// </summary>
		protected virtual SqlExpr ToNumberDateTimestampFunction(
			in Fragment<Token> s
			) {
			CursorForFragment<Token> c;
			c = default;
			uint backtrack = 0;
			int cursor_as_int = 0;
			Token to_funcs = null;
			Token lpar_opt = null;
			SqlExpr exp = null;
			SqlExpr exp_nls_opt = null;
			OraToFunctionDefault default_clause = null;
			OraToFunctionDefault default_clause_opt = null;
			OraToFunctionFormatNLSParam fmtnls_clause = null;
			OraToFunctionFormatNLSParam fmtnls_clause_opt = null;
			Token rpar_opt = null;
			OraToFunctionDefault default_clause_opt_pre = null;
			OraToFunctionFormatNLSParam fmtnls_clause_opt_pre = null;
			Fragment<Token> fragment;
			if (!s.MλAlloc(ref c)) goto λIfFailDateLessParamOpt_ExpOptFmtnlsRpar;
			cursor_as_int = c.c.RootIndex;
			// An empty fragment rejects at once; otherwise the keyword position is saved so the
			// remaining keywords can be tested against it after a later failure.
			if (!c.c.MoveNext()) goto λReject0;
			c.c.Save();
			backtrack &= unchecked(~(uint)0x8);
			backtrack &= unchecked(~(uint)0x10);
			backtrack &= unchecked(~(uint)0x4);
			//TO_NUMBER
			if (!(c.c.Value?.MλMatch(Tokens._TO_NUMBER, this) ?? false)) {
				MλFailed(c.c.Value);
				goto λIfFailConversion_ToNumberExpDefaultFmtNlsRpar;
				}
			MλMatched(c.c.Value);
			λTryToNumber_ToNumberExpDefaultFmtNlsRpar:;
			to_funcs = c.c.Value;
			// Any failure from LPAR through the expression reaches the Restore at
			// λIfFailExpNlsparamOn, which returns to the keyword so the remaining keywords can be
			// tried.
			if (!c.c.MoveNext()) goto λIfFailExpNlsparamOn_ToNumberExpDefaultFmtNlsRpar;
			if (!(c.c.Value?.MλMatch(Tokens._LPAR, this) ?? false)) {
				MλFailed(c.c.Value);
				goto λIfFailExpNlsparamOn_ToNumberExpDefaultFmtNlsRpar;
				}
			MλMatched(c.c.Value);
			lpar_opt = c.c.Value;
			c.c.Save();
			fragment = c.c.CreateFragment();
			// Sub-rule pattern: Save, parse on a fragment of the current cursor, then Sync and
			// Commit on success or Rollback on failure.
			exp = Expression(fragment);
			if (exp.MλIsFail()) {
				c.c.Rollback();
				goto λIfFailExpNlsparamOn_ToNumberExpDefaultFmtNlsRpar;
			}
			c.c.Sync();
			c.c.Commit();
			exp_nls_opt = exp;
			// The default clause is first tried as present; on failure, bit 0x2 sends control past
			// it to λIfFailToNumberExpDefaultOpt, with default_clause_opt put back to its prior
			// value.
			c.c.Save();
			backtrack &= unchecked(~(uint)0x2);
			default_clause_opt_pre = default_clause_opt;
			c.c.Save();
			fragment = c.c.CreateFragment();
			default_clause = ToFunctionDefault(fragment);
			if (default_clause.MλIsFail()) {
				c.c.Rollback();
				goto λIfFailDefaultClauseOpt_ToNumberExpDefaultFmtNlsRpar;
			}
			c.c.Sync();
			c.c.Commit();
			default_clause_opt = default_clause;
			λIfFailToNumberExpDefaultOpt_ToNumberExpDefaultFmtNlsRpar:;
			c.c.Save();
			// This bit is cleared on each pass, so the format clause gets both attempts again
			// after the default clause is retried as absent.
			backtrack &= unchecked(~(uint)0x1);
			fmtnls_clause_opt_pre = fmtnls_clause_opt;
			c.c.Save();
			fragment = c.c.CreateFragment();
			fmtnls_clause = ToFunctionFormatNLSParam(fragment);
			if (fmtnls_clause.MλIsFail()) {
				c.c.Rollback();
				goto λIfFailDateLessParamOpt_ExpOptFmtnlsRpar;
			}
			c.c.Sync();
			c.c.Commit();
			fmtnls_clause_opt = fmtnls_clause;
			λIfFailFmtnlsconstructParamOpt_Exp_fmtnlsconstructParamOptRpar:;
			// Worked case TO_DATE ( x , 'fmt' ): TO_NUMBER mismatches and TO_DATE matches via bit
			// 0x4. Then x parses, the default clause fails on the comma and is skipped, the format
			// clause takes , 'fmt', and this RPAR closes the call.
			if (!c.c.MoveNext()) goto λIfFailDateLessParamOpt_ExpOptFmtnlsRpar;
			//RPAR
			if (!(c.c.Value?.MλMatch(Tokens._RPAR, this) ?? false)) {
				MλFailed(c.c.Value);
				goto λIfFailDateLessParamOpt_ExpOptFmtnlsRpar;
				}
			MλMatched(c.c.Value);
			rpar_opt = c.c.Value;
			goto λSucceedConverExpFnTimezoneRpar;
			λIfFailDateLessParamOpt_ExpOptFmtnlsRpar:;
			// Fallback order: first drop the format clause and retry RPAR, then drop the default
			// clause and retry the format clause, then restore to the keyword.
			if ((backtrack & 0x1) == 0) {
				backtrack |= 0x1;
				c.c.Restore();
				fmtnls_clause_opt = fmtnls_clause_opt_pre;
				goto λIfFailFmtnlsconstructParamOpt_Exp_fmtnlsconstructParamOptRpar;
			}
			c.c.Rollback();
			λIfFailDefaultClauseOpt_ToNumberExpDefaultFmtNlsRpar:;
			if ((backtrack & 0x2) == 0) {
				backtrack |= 0x2;
				c.c.Restore();
				default_clause_opt = default_clause_opt_pre;
				goto λIfFailToNumberExpDefaultOpt_ToNumberExpDefaultFmtNlsRpar;
			}
			c.c.Rollback();
			λIfFailExpNlsparamOn_ToNumberExpDefaultFmtNlsRpar:;
			c.c.Restore();
			λIfFailConversion_ToNumberExpDefaultFmtNlsRpar:;
			// Each remaining keyword is tested once against the saved keyword token and, on a
			// match, rejoins the shared path at λTryToNumber.
			if ((backtrack & 0x4) == 0) {
				backtrack |= 0x4;
				if (!(c.c.Value?.MλMatch(Tokens._TO_DATE, this) ?? false)) {
					MλFailed(c.c.Value);
					goto λIfFailConversion_ToNumberExpDefaultFmtNlsRpar_1;
					}
				MλMatched(c.c.Value);
				goto λTryToNumber_ToNumberExpDefaultFmtNlsRpar;
			}
			λIfFailConversion_ToNumberExpDefaultFmtNlsRpar_1:;
			if ((backtrack & 0x8) == 0) {
				backtrack |= 0x8;
				if (!(c.c.Value?.MλMatch(Tokens._TO_TIMESTAMP, this) ?? false)) {
					MλFailed(c.c.Value);
					goto λIfFailConversion_ToNumberExpDefaultFmtNlsRpar_2;
					}
				MλMatched(c.c.Value);
				goto λTryToNumber_ToNumberExpDefaultFmtNlsRpar;
			}
			λIfFailConversion_ToNumberExpDefaultFmtNlsRpar_2:;
			if ((backtrack & 0x10) == 0) {
				backtrack |= 0x10;
				if (!(c.c.Value?.MλMatch(Tokens._TO_TIMESTAMP_TZ, this) ?? false)) {
					MλFailed(c.c.Value);
					goto λIfFailConversion_ToNumberExpDefaultFmtNlsRpar_3;
					}
				MλMatched(c.c.Value);
				goto λTryToNumber_ToNumberExpDefaultFmtNlsRpar;
			}
			λIfFailConversion_ToNumberExpDefaultFmtNlsRpar_3:;
			// No keyword variant is left, so the saved keyword position is discarded before the
			// reset.
			c.c.Rollback();
			λReject0:;
			c.c.Reset(cursor_as_int);
			goto λTryNextRule;
			λSucceedConverExpFnTimezoneRpar:;
			c.c.SyncParent();
			return CreateToNumberDateTimestampFunction(to_funcs,
				lpar_opt,
				exp_nls_opt,
				default_clause_opt,
				fmtnls_clause_opt,
				rpar_opt
				);
			λTryNextRule:;
			return null;
		}

		/// <summary>
		/// Matches the fixed sequence DEFAULT literal ON CONVERSION ERROR with no optional parts,
		/// so no backtrack mask is needed. Any mismatch or missing token resets to the start and
		/// returns null. literal_opt is required despite its name, and the node is built by
		/// CreateToNumberDefault.
		/// </summary>
		protected virtual OraToFunctionDefault ToFunctionDefault(
			in Fragment<Token> s
			) {
			CursorForFragment<Token> c;
			c = default;
			int cursor_as_int = 0;
			Token default_kw = null;
			SqlLiteral literal = null;
			SqlLiteral literal_opt = null;
			Token on_kw = null;
			Token conversion_kw = null;
			Token error_kw = null;
			if (!s.MλAlloc(ref c)) goto λReject0;
			cursor_as_int = c.c.RootIndex;
			//DEFAULT
			if (!c.c.MoveNext()) goto λReject0;
			if (!(c.c.Value?.MλMatch(Tokens._DEFAULT, this) ?? false)) {
				MλFailed(c.c.Value);
				goto λReject0;
				}
			MλMatched(c.c.Value);
			default_kw = c.c.Value;
			c.c.Save();
			var fragment = c.c.CreateFragment();
			// On literal failure the cursor is rolled back before the whole clause is rejected.
			literal = Literal(fragment);
			if (literal.MλIsFail()) {
				c.c.Rollback();
				goto λReject0;
				}
			c.c.Sync();
			c.c.Commit();
			literal_opt = literal;
			//ON
			if (!c.c.MoveNext()) goto λReject0;
			if (!(c.c.Value?.MλMatch(Tokens._ON, this) ?? false)) {
				MλFailed(c.c.Value);
				goto λReject0;
				}
			MλMatched(c.c.Value);
			on_kw = c.c.Value;
			//CONVERSION
			if (!c.c.MoveNext()) goto λReject0;
			if (!(c.c.Value?.MλMatch(Tokens._CONVERSION, this) ?? false)) {
				MλFailed(c.c.Value);
				goto λReject0;
				}
			MλMatched(c.c.Value);
			conversion_kw = c.c.Value;
			//ERROR
			if (!c.c.MoveNext()) goto λReject0;
			if (!(c.c.Value?.MλMatch(Tokens._ERROR, this) ?? false)) {
				MλFailed(c.c.Value);
				goto λReject0;
				}
			MλMatched(c.c.Value);
			error_kw = c.c.Value;
			goto λSucceedByRef;
			λReject0:;
			c.c.Reset(cursor_as_int);
			goto λTryNextRule;
			λSucceedByRef:;
			c.c.SyncParent();
			return CreateToNumberDefault(default_kw,
				literal_opt,
				on_kw,
				conversion_kw,
				error_kw
				);
			λTryNextRule:;
			return null;
		}

		/// <summary>
		/// Matches , format-expression [, nls-expression], with bit 0x1 marking the optional NLS
		/// part. Once the first comma and format expression match, the rule always succeeds: a
		/// missing token, a non-comma or a failed NLS expression only drops the NLS part. For ,
		/// 'fmt' ), the second token is ) rather than a comma, so the cursor restores to after
		/// 'fmt' and the rule returns with comma_opt and nls_opt null.
		/// </summary>
		protected virtual OraToFunctionFormatNLSParam ToFunctionFormatNLSParam(
			in Fragment<Token> s
			) {
			CursorForFragment<Token> c;
			c = default;
			uint backtrack = 0;
			int cursor_as_int = 0;
			Token comma = null;
			SqlExpr fmt_exp = null;
			SqlExpr fmt = null;
			Token comma_opt = null;
			SqlExpr nls_exp = null;
			SqlExpr nls_opt = null;
			Tuple<SqlExpr, Token> nls_comma_opt_pre = null;
			Fragment<Token> fragment;
			if (!s.MλAlloc(ref c)) goto λIfFailCommaOpt_FormatExpNlsparamOnExpRpar;
			cursor_as_int = c.c.RootIndex;
			//COMMA
			if (!c.c.MoveNext()) goto λReject0;
			if (!(c.c.Value?.MλMatch(Tokens._COMMA, this) ?? false)) {
				MλFailed(c.c.Value);
				goto λReject0;
				}
			MλMatched(c.c.Value);
			comma = c.c.Value;
			c.c.Save();
			fragment = c.c.CreateFragment();
			fmt_exp = Expression(fragment);
			if (fmt_exp.MλIsFail()) {
				c.c.Rollback();
				goto λReject0;
				}
			c.c.Sync();
			c.c.Commit();
			fmt = fmt_exp;
			c.c.Save();
			// With no token left after the format expression, the rule ends successfully with only
			// the format part.
			if (!c.c.MoveNext()) {
				backtrack |= 0x1;
				goto λSucceedFormatExpExpRpar;
			}
			backtrack &= unchecked(~(uint)0x1);
			// Holds the prior comma_opt and nls_opt as a pair, restored together when the NLS part
			// is abandoned.
			nls_comma_opt_pre = Tuple.Create(nls_opt, comma_opt);
			//COMMA
			if (!(c.c.Value?.MλMatch(Tokens._COMMA, this) ?? false)) {
				MλFailed(c.c.Value);
				goto λIfFailCommaOpt_FormatExpNlsparamOnExpRpar;
				}
			MλMatched(c.c.Value);
			comma_opt = c.c.Value;
			c.c.Save();
			fragment = c.c.CreateFragment();
			nls_exp = Expression(fragment);
			if (nls_exp.MλIsFail()) {
				c.c.Rollback();
				goto λIfFailCommaOpt_FormatExpNlsparamOnExpRpar;
				}
			c.c.Sync();
			c.c.Commit();
			nls_opt = nls_exp;
			goto λSucceedFormatExpExpRpar;
			λIfFailCommaOpt_FormatExpNlsparamOnExpRpar:;
			if ((backtrack & 0x1) == 0) {
				c.c.Restore();
				backtrack |= 0x1;
				nls_opt = nls_comma_opt_pre.Item1;
				comma_opt = nls_comma_opt_pre.Item2;
				goto λSucceedFormatExpExpRpar;
			}
			c.c.Rollback();
			λReject0:;
			c.c.Reset(cursor_as_int);
			goto λTryNextRule;
			λSucceedFormatExpExpRpar:;
			c.c.SyncParent();
			return CreateToFunctionFormatNLSParam(comma,
				fmt,
				comma_opt,
				nls_opt
				);
			λTryNextRule:;
			return null;
		}
	#endregion
	#region interface wrapper overrides
	/// <summary>
	/// Adds TIMEZONE_ABBR and TIMEZONE_REGION to the EXTRACT fields, and both build the same node
	/// through CreateExtractAbbrRegionFieldKeyword. If neither matches, the cursor is reset and
	/// control leaves the inner block for base.ExtractField on the same fragment s, so base fields
	/// are tried only after these two.
	/// </summary>
	protected override SqlExtractKeywordBase ExtractField(in Fragment<Token> s) {
			{
			CursorForFragment<Token> c;
			c = default;
			uint backtrack = 0;
			int cursor_as_int = 0;
			Token Field = null;
			if (!s.MλAlloc(ref c)) goto λRestoreExtractField;
			cursor_as_int = c.c.RootIndex;
			if (!c.c.MoveNext()) goto λReject0;
			c.c.Save();
			backtrack &= unchecked(~(uint)0x1);
			//TIMEZONE_ABBR
			if (!(c.c.Value?.MλMatch(Tokens._TIMEZONE_ABBR, this) ?? false)) {
				MλFailed(c.c.Value);
				goto λIfFailExtractField_ExtractTimeZoneAbbrRegionField;
				}
			MλMatched(c.c.Value);
			λTryExtractAbbrRegionField_ExtractTimeZoneAbbrRegionField:;
			Field = c.c.Value;
			goto λSucceedByRef;
			λIfFailExtractField_ExtractTimeZoneAbbrRegionField:;
			// Bit 0x1 lets TIMEZONE_REGION be tested once against the same token that failed
			// TIMEZONE_ABBR.
			if ((backtrack & 0x1) == 0) {
				backtrack |= 0x1;
				if (!(c.c.Value?.MλMatch(Tokens._TIMEZONE_REGION, this) ?? false)) {
					MλFailed(c.c.Value);
					goto λIfFailExtractField_ExtractTimeZoneAbbrRegionField_1;
					}
				MλMatched(c.c.Value);
				goto λTryExtractAbbrRegionField_ExtractTimeZoneAbbrRegionField;
			}
			λIfFailExtractField_ExtractTimeZoneAbbrRegionField_1:;
			c.c.Rollback();
			λReject0:;
			c.c.Reset(cursor_as_int);
			goto λTryNextRule;
			λRestoreExtractField:;
			c.c.Restore();
			goto λIfFailExtractField_ExtractTimeZoneAbbrRegionField;
			λSucceedByRef:;
			c.c.SyncParent();
			return CreateExtractAbbrRegionFieldKeyword(Field);
			λTryNextRule:;
			};
			// Reached only when neither time zone keyword matched.
			return base.ExtractField(s);
		}
	#endregion
	#region additional methods to add ora specific syntax
		/// <summary>
		/// Matches PRIORITY followed by exactly one of CRITICAL, HIGH, LOW, MEDIUM or NONE. The
		/// four fallback keywords use bits 0x1, 0x2, 0x4 and 0x8; each is tested once against the
		/// same token and, on a match, jumps back to the shared capture at λTryCritical. For
		/// PRIORITY LOW, CRITICAL and HIGH fail, LOW matches via bit 0x2, and rule_kw becomes LOW.
		/// </summary>
		protected virtual OraInmemoryPriority InmemoryPriority(
				in Fragment<Token> s
				) {
				CursorForFragment<Token> c;
				c = default;
				uint backtrack = 0;
				int cursor_as_int = 0;
				Token priority_kw = null;
				Token rule_kw = null;
				if(!s.MλAlloc(ref c)) goto λRestoreRule;
				cursor_as_int = c.c.RootIndex;
				//PRIORITY
				if(!c.c.MoveNext()) goto λReject0;
				if(!(c.c.Value?.MλMatch(Tokens._PRIORITY, this) ?? false)) {
					MλFailed(c.c.Value);
					goto λReject0;
					}
				MλMatched(c.c.Value);
				priority_kw = c.c.Value;
				// A PRIORITY with no following token is rejected outright.
				if(!c.c.MoveNext()) goto λReject0;
				c.c.Save();
				backtrack &= unchecked(~(uint)0x8);
				backtrack &= unchecked(~(uint)0x4);
				backtrack &= unchecked(~(uint)0x2);
				backtrack &= unchecked(~(uint)0x1);
				//CRITICAL
				if(!(c.c.Value?.MλMatch(Tokens._CRITICAL, this) ?? false)) {
					MλFailed(c.c.Value);
					goto λIfFailRule;
					}
				MλMatched(c.c.Value);
			λTryCritical_CriticalHighLowMediumNone:;
				rule_kw = c.c.Value;
				goto λSucceedByRef;
			λIfFailRule:;
				if((backtrack & 0x1) == 0) {
					backtrack |= 0x1;
					if(!(c.c.Value?.MλMatch(Tokens._HIGH, this) ?? false)) {
						MλFailed(c.c.Value);
						goto λIfFailRule_1;
						}
					MλMatched(c.c.Value);
					goto λTryCritical_CriticalHighLowMediumNone;
				}
			λIfFailRule_1:;
				if((backtrack & 0x2) == 0) {
					backtrack |= 0x2;
					if(!(c.c.Value?.MλMatch(Tokens._LOW, this) ?? false)) {
						MλFailed(c.c.Value);
						goto λIfFailRule_2;
						}
					MλMatched(c.c.Value);
					goto λTryCritical_CriticalHighLowMediumNone;
				}
			λIfFailRule_2:;
				if((backtrack & 0x4) == 0) {
					backtrack |= 0x4;
					if(!(c.c.Value?.MλMatch(Tokens._MEDIUM, this) ?? false)) {
						MλFailed(c.c.Value);
						goto λIfFailRule_3;
						}
					MλMatched(c.c.Value);
					goto λTryCritical_CriticalHighLowMediumNone;
				}
			λIfFailRule_3:;
				if((backtrack & 0x8) == 0) {
					backtrack |= 0x8;
					if(!(c.c.Value?.MλMatch(Tokens._NONE, this) ?? false)) {
						MλFailed(c.c.Value);
						goto λIfFailRule_4;
						}
					MλMatched(c.c.Value);
					goto λTryCritical_CriticalHighLowMediumNone;
				}
			λIfFailRule_4:;
				// No level keyword matched, so the saved position is discarded and the rule resets
				// to its start.
				c.c.Rollback();
			λReject0:;
				c.c.Reset(cursor_as_int);
				goto λTryNextRule;
			λRestoreRule:;
				c.c.Restore();
				goto λIfFailRule;
			λSucceedByRef:;
				c.c.SyncParent();
				return CreateInmemoryPriority(
									priority_kw,
									rule_kw
									);
			λTryNextRule:;
				return null;
			}
		#endregion
	}
}
