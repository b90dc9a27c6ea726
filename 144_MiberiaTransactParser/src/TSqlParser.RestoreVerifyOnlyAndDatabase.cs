/*
 * Parses the bodies of T-SQL RESTORE VERIFYONLY and RESTORE DATABASE statements by recursive
 * descent with backtracking over a token fragment. Each rule allocates a cursor from its fragment
 * and wraps its sub-rule calls in Save, followed by either Rollback on failure or Sync plus Commit
 * on success. On success it calls SyncParent before building its node through a Create or To
 * helper. A rule signals failure by returning null or a default Choice, and callers test the
 * result with MλIsFail. Each optional part has its own bit in a local state word: the first
 * failure sets the bit, calls Restore and continues with a null value, so each fallback can run
 * only once. RestoreDatabase reads its file list through FileOrFilegroups and Filegroups, and both
 * statement forms end in a body that pairs a backup device with a WITH option list.
 */
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;



using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;

using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;

using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;


namespace Miberia.Transact.Parser
{
    public partial class TSqlParser : SqlParser
    {
        /// <summary>
        /// Parses a required backup device followed by an optional WITH list limited to VERIFYONLY
        /// options. Only a failed FromBackupDevice makes it return null; a missing or malformed
        /// WITH clause still succeeds and passes a null option to CreateRestoreBody.
        /// </summary>
        protected virtual TSqlRestoreBody RestoreVerifyOnlyBody(in Fragment<Token> s)
		{
			CursorForFragment<Token> i0_s0 = default;
			uint i0_state = 0;
			int i0_n = 0;
			TSqlFromBackupDevice i0_p = default;
			TSqlFromBackupDevice i0_r = default;
			TSqlWithRestoreOption i0_t = default;
			TSqlWithRestoreOption i0_v = default;
			// Value the option falls back to when the WITH clause fails; it is still the default
			// null at this point.
			TSqlWithRestoreOption i0_saveItem = i0_v;
			if (s.MλAlloc(out i0_s0))
			{
				i0_n = i0_s0.RootIndex;
				i0_s0.Save();
				{
					Fragment<Token> i1_s = i0_s0.CreateFragment();
					i0_p = this.FromBackupDevice(in i1_s);
				}
				// The device is mandatory, so a failure here skips the optional-part fallback and
				// returns null.
				if (i0_p.MλIsFail())
				{
					i0_s0.Rollback();
					goto Fail;
				}
				else
				{
					i0_s0.Sync();
					i0_s0.Commit();
					i0_r = (i0_p);
					i0_s0.Save();
					// Clearing bit 1 allows the fallback below to run once for this optional WITH
					// clause.
					i0_state &= ~1u;
					i0_saveItem = i0_v;
					i0_s0.Save();
					{
						Fragment<Token> i2_s = i0_s0.CreateFragment();
						i0_t = this.WithRestoreVerifyOnlyOption(in i2_s);
					}
					if (i0_t.MλIsFail())
					{
						i0_s0.Rollback();
					}
					else
					{
						i0_s0.Sync();
						i0_s0.Commit();
						i0_v = (i0_t);
						goto Success;
					}
				}
			}
			// Reached after the WITH clause fails. The first time, bit 1 is set, Restore is called
			// and the body succeeds without options; a second arrival with the bit already set
			// falls through to failure.
			if ((i0_state & 1u) == 0u)
			{
				i0_state |= 1;
				i0_s0.Restore();
				i0_v = i0_saveItem;
				goto Success;
			}
			i0_s0.Rollback();
			Fail:
			i0_s0.Reset(i0_n);
			goto None;
			Success:
			i0_s0.SyncParent();
			return CreateRestoreBody(i0_r, i0_v);
			None:
			return null;
		}
        /// <summary>
        /// Matches the WITH keyword followed by a Seq of VERIFYONLY options separated by _COMMA.
        /// The options are collected in i0_l and the tokens in i0_r, and both go with the WITH
        /// token to CreateWithRestoreOption.
        /// </summary>
        protected virtual TSqlWithRestoreOption WithRestoreVerifyOnlyOption(in Fragment<Token> s)
		{
			CursorForFragment<Token> i0_s0 = default;
			int i0_n = 0;
			Token i0_m = default;
			IList<TSqlRestoreOption> i0_l = default;
			IList<Token> i0_r = default;
			if (s.MλAlloc(out i0_s0))
			{
				i0_n = i0_s0.RootIndex;
				// An empty fragment has no token to match, so the method falls to Fail and returns
				// null.
				if (i0_s0.MoveNext())
				{
					if (!i0_s0.Value.MλMatch(Tokens._WITH, this))
					{
						this.MλFailed(i0_s0.Value);
						goto Fail;
					}
					else
					{
						this.MλMatched(i0_s0.Value);
					}
					i0_m = i0_s0.Value;
					i0_s0.Save();
					{
						Fragment<Token> i1_s = i0_s0.CreateFragment();
						// The lower bound of 1 means WITH with no option after it fails the whole
						// clause.
						if (!(this.Seq<TSqlRestoreOption, TSqlParser>(this, ref i1_s, (TSqlParser p, Fragment<Token> s2) =>
						{ return p.RestoreVerifyOnlyOption(in s2); }, Tokens._COMMA, ref i0_l, ref i0_r, false, 1, int.MaxValue)).MλIsFail())
						{
							i0_s0.Sync();
							i0_s0.Commit();
							goto Success;
						}
					}
					i0_s0.Rollback();
				}
			}
			Fail:
			i0_s0.Reset(i0_n);
			goto None;
			Success:
			i0_s0.SyncParent();
			return CreateWithRestoreOption(i0_m, i0_l, i0_r);
			None:
			return null;
		}
        /// <summary>
        /// Ordered choice over five option forms, each tried on a fresh cursor allocated from s
        /// after Reset has moved back to the root index. The first form that succeeds is returned
        /// at once, so later forms are not tried. If all five fail, the result is null.
        /// </summary>
        protected virtual TSqlRestoreOption RestoreVerifyOnlyOption(in Fragment<Token> s)
		{
			CursorForFragment<Token> i0_s0 = default;
			int i0_n = 0;
			TSqlFilePasswordRestoreOption i0_p = default;
			TSqlFilePasswordRestoreOption i0_r = default;
			if (s.MλAlloc(out i0_s0))
			{
				i0_n = i0_s0.RootIndex;
				i0_s0.Save();
				{
					Fragment<Token> i1_s = i0_s0.CreateFragment();
					i0_p = this.FilePasswordRestoreOption(in i1_s);
				}
				if (i0_p.MλIsFail())
				{
					i0_s0.Rollback();
				}
				else
				{
					i0_s0.Sync();
					i0_s0.Commit();
					i0_r = (i0_p);
					i0_s0.SyncParent();
					return i0_r;
				}
			}
			// Moving back to the root index discards whatever the failed form consumed, so the
			// next form starts at the same token.
			i0_s0.Reset(i0_n);
			TSqlMoveToSequence i1_p = default;
			TSqlMoveToSequence i1_r = default;
			if (s.MλAlloc(out i0_s0))
			{
				i0_n = i0_s0.RootIndex;
				i0_s0.Save();
				{
					Fragment<Token> i2_s = i0_s0.CreateFragment();
					i1_p = this.MoveToSequence(in i2_s);
				}
				if (i1_p.MλIsFail())
				{
					i0_s0.Rollback();
				}
				else
				{
					i0_s0.Sync();
					i0_s0.Commit();
					i1_r = (i1_p);
					i0_s0.SyncParent();
					return i1_r;
				}
			}
			i0_s0.Reset(i0_n);
			TSqlRestoreOptionStats i2_p = default;
			TSqlRestoreOptionStats i2_r = default;
			if (s.MλAlloc(out i0_s0))
			{
				i0_n = i0_s0.RootIndex;
				i0_s0.Save();
				{
					Fragment<Token> i3_s = i0_s0.CreateFragment();
					i2_p = this.RestoreOptionStats(in i3_s);
				}
				if (i2_p.MλIsFail())
				{
					i0_s0.Rollback();
				}
				else
				{
					i0_s0.Sync();
					i0_s0.Commit();
					i2_r = (i2_p);
					i0_s0.SyncParent();
					return i2_r;
				}
			}
			i0_s0.Reset(i0_n);
			// Because the first success wins, trying this form before the bare keyword form
			// decides which node is built when both could match.
			TSqlRestoreOptionKeywordEquals i3_p = default;
			TSqlRestoreOptionKeywordEquals i3_r = default;
			if (s.MλAlloc(out i0_s0))
			{
				i0_n = i0_s0.RootIndex;
				i0_s0.Save();
				{
					Fragment<Token> i4_s = i0_s0.CreateFragment();
					i3_p = this.RestoreOptionKeywordEquals(in i4_s);
				}
				if (i3_p.MλIsFail())
				{
					i0_s0.Rollback();
				}
				else
				{
					i0_s0.Sync();
					i0_s0.Commit();
					i3_r = (i3_p);
					i0_s0.SyncParent();
					return i3_r;
				}
			}
			i0_s0.Reset(i0_n);
			TSqlRestoreOptionKeyword i4_p = default;
			TSqlRestoreOptionKeyword i4_r = default;
			if (s.MλAlloc(out i0_s0))
			{
				i0_n = i0_s0.RootIndex;
				i0_s0.Save();
				{
					Fragment<Token> i5_s = i0_s0.CreateFragment();
					i4_p = this.RestoreOptionKeyword(in i5_s);
				}
				if (i4_p.MλIsFail())
				{
					i0_s0.Rollback();
				}
				else
				{
					i0_s0.Sync();
					i0_s0.Commit();
					i4_r = (i4_p);
					i0_s0.SyncParent();
					return i4_r;
				}
			}
			i0_s0.Reset(i0_n);
			return null;
		}
        /// <summary>
        /// Two alternatives, both starting with RESTORE DATABASE and a name. The first also needs a
        /// KeywordEqualsExpr and a comma list of file or filegroup items, and builds its node with
        /// CreateRestoreDatabasePages. If any of those steps fails, everything is reset and the
        /// second alternative reparses from the start, taking only the name and an optional body
        /// for CreateRestoreDatabase. In both alternatives the trailing RestoreDatabaseBody is
        /// optional.
        /// </summary>
        protected virtual TSqlRestoreDatabaseBase RestoreDatabase(in Fragment<Token> s)
		{
			CursorForFragment<Token> i0_s0 = default;
			uint i0_state = 0;
			int i0_n = 0;
			Token i0_m = default;
			Token i0_o = default;
			SqlName i0_q = default;
			SqlName i0_u = default;
			TSqlKeywordEqualsExpr i0_ab = default;
			TSqlKeywordEqualsExpr i0_ad = default;
			IList<TSqlFileOrFilegroups> i0_af = default;
			IList<Token> i0_ah = default;
			TSqlRestoreBody i0_aj = default;
			TSqlRestoreBody i0_ak = default;
			// Fallback for the first alternative's optional body. Bit 1 of i0_state guards it and
			// bit 2 guards the second alternative's body, so the two fallbacks never share a flag.
			TSqlRestoreBody i0_saveItem = i0_ak;
			if (s.MλAlloc(out i0_s0))
			{
				i0_n = i0_s0.RootIndex;
				if (!i0_s0.MoveNext())
				{
					goto Fail;
				}
				if (!i0_s0.Value.MλMatch(Tokens._RESTORE, this))
				{
					this.MλFailed(i0_s0.Value);
					goto Fail;
				}
				else
				{
					this.MλMatched(i0_s0.Value);
				}
				i0_m = i0_s0.Value;
				if (!i0_s0.MoveNext())
				{
					goto Fail;
				}
				if (!i0_s0.Value.MλMatch(Tokens._DATABASE, this))
				{
					this.MλFailed(i0_s0.Value);
					goto Fail;
				}
				else
				{
					this.MλMatched(i0_s0.Value);
				}
				i0_o = i0_s0.Value;
				i0_s0.Save();
				{
					Fragment<Token> i1_s = i0_s0.CreateFragment();
					i0_q = this.AtNameOrName(in i1_s);
				}
				if (i0_q.MλIsFail())
				{
					i0_s0.Rollback();
					goto Fail;
				}
				i0_s0.Sync();
				i0_s0.Commit();
				i0_u = i0_q;
				i0_s0.Save();
				{
					Fragment<Token> i2_s = i0_s0.CreateFragment();
					// A failure here abandons the first alternative, so input without this clause
					// can only match the second.
					i0_ab = this.KeywordEqualsExpr(in i2_s);
				}
				if (i0_ab.MλIsFail())
				{
					i0_s0.Rollback();
					goto Fail;
				}
				i0_s0.Sync();
				i0_s0.Commit();
				i0_ad = i0_ab;
				i0_s0.Save();
				{
					Fragment<Token> i3_s = i0_s0.CreateFragment();
					// The lower bound is 0, so no file or filegroup item is required after the
					// keyword-equals clause.
					if (!(this.Seq<TSqlFileOrFilegroups, TSqlParser>(this, ref i3_s, (TSqlParser p, Fragment<Token> s2) =>
					{ return p.FileOrFilegroups(in s2); }, Tokens._COMMA, ref i0_af, ref i0_ah, false, 0, int.MaxValue)).MλIsFail())
					{
						goto Success_Foreach;
					}
				}
				i0_s0.Rollback();
				goto Fail;
				Success_Foreach:
				i0_s0.Sync();
				i0_s0.Commit();
				i0_s0.Save();
				i0_state &= ~1u;
				i0_saveItem = i0_ak;
				i0_s0.Save();
				{
					Fragment<Token> i4_s = i0_s0.CreateFragment();
					i0_aj = this.RestoreDatabaseBody(in i4_s);
				}
				if (i0_aj.MλIsFail())
				{
					i0_s0.Rollback();
				}
				else
				{
					i0_s0.Sync();
					i0_s0.Commit();
					i0_ak = (i0_aj);
					goto Success;
				}
			}
			// Also reached when the body fails. The first time, bit 1 is set, the cursor is
			// restored and the statement is accepted with a null body.
			if ((i0_state & 1u) == 0u)
			{
				i0_state |= 1;
				i0_s0.Restore();
				i0_ak = i0_saveItem;
				goto Success;
			}
			i0_s0.Rollback();
			Fail:
			i0_s0.Reset(i0_n);
			// Reset moves back to the root index so the second alternative reads RESTORE again
			// from the first token.
			goto Alternative2;
			Success:
			i0_s0.SyncParent();
			return CreateRestoreDatabasePages(i0_m, i0_o, i0_u, i0_ad, i0_af, i0_ah, i0_ak);
			Alternative2:
			Token i5_qm = default;
			Token i5_on = default;
			SqlName i5_om = default;
			SqlName i5_ok = default;
			TSqlRestoreBody i5_oo = default;
			TSqlRestoreBody i5_op = default;
			TSqlRestoreBody i5_saveItem = i5_op;
			if (s.MλAlloc(out i0_s0))
			{
				i0_n = i0_s0.RootIndex;
				if (!i0_s0.MoveNext())
				{
					goto Fail0;
				}
				if (!i0_s0.Value.MλMatch(Tokens._RESTORE, this))
				{
					this.MλFailed(i0_s0.Value);
					goto Fail0;
				}
				else
				{
					this.MλMatched(i0_s0.Value);
				}
				i5_qm = i0_s0.Value;
				if (!i0_s0.MoveNext())
				{
					goto Fail0;
				}
				if (!i0_s0.Value.MλMatch(Tokens._DATABASE, this))
				{
					this.MλFailed(i0_s0.Value);
					goto Fail0;
				}
				else
				{
					this.MλMatched(i0_s0.Value);
				}
				i5_on = i0_s0.Value;
				i0_s0.Save();
				{
					Fragment<Token> i6_s = i0_s0.CreateFragment();
					i5_om = this.AtNameOrName(in i6_s);
				}
				if (i5_om.MλIsFail())
				{
					i0_s0.Rollback();
					goto Fail0;
				}
				i0_s0.Sync();
				i0_s0.Commit();
				i5_ok = i5_om;
				i0_s0.Save();
				i0_state &= ~2u;
				i5_saveItem = i5_op;
				i0_s0.Save();
				{
					Fragment<Token> i7_s = i0_s0.CreateFragment();
					i5_oo = this.RestoreDatabaseBody(in i7_s);
				}
				if (i5_oo.MλIsFail())
				{
					i0_s0.Rollback();
				}
				else
				{
					i0_s0.Sync();
					i0_s0.Commit();
					i5_op = (i5_oo);
					goto Success0;
				}
			}
			// Same single-use fallback as in the first alternative, using bit 2, so a missing body
			// still yields CreateRestoreDatabase with a null body.
			if ((i0_state & 2u) == 0u)
			{
				i0_state |= 2;
				i0_s0.Restore();
				i5_op = i5_saveItem;
				goto Success0;
			}
			i0_s0.Rollback();
			Fail0:
			i0_s0.Reset(i0_n);
			goto None;
			Success0:
			i0_s0.SyncParent();
			return CreateRestoreDatabase(i5_qm, i5_on, i5_ok, i5_op);
			None:
			return null;
		}
        /// <summary>
        /// Wraps one Filegroups result in a node through CreteFileOrFilegroups. Besides passing
        /// MλIsFail, the Choice must carry one of its two values; otherwise the rule fails and
        /// returns null.
        /// </summary>
        protected virtual TSqlFileOrFilegroups FileOrFilegroups(in Fragment<Token> s)
		{
			CursorForFragment<Token> i0_s0 = default;
			int i0_n = 0;
			Choice<TSqlRestoreDatabaseOptionKeyword, TSqlFileFilegroupOption> i0_l = default;
			Choice<TSqlRestoreDatabaseOptionKeyword, TSqlFileFilegroupOption> i0_p = default;
			if (s.MλAlloc(out i0_s0))
			{
				i0_n = i0_s0.RootIndex;
				i0_s0.Save();
				{
					Fragment<Token> i1_s = i0_s0.CreateFragment();
					i0_l = this.Filegroups(in i1_s);
				}
				if (i0_l.MλIsFail())
				{
					i0_s0.Rollback();
				}
				else
				{
					i0_s0.Sync();
					i0_s0.Commit();
					(i0_p) = (i0_l);
					if (!(i0_p.HasValue1 || i0_p.HasValue2))
					{
						goto Fail;
					}
					goto Success;
				}
			}
			Fail:
			i0_s0.Reset(i0_n);
			goto None;
			Success:
			i0_s0.SyncParent();
			return CreteFileOrFilegroups(i0_p);
			None:
			return null;
		}
        /// <summary>
        /// Returns either the lone READ_WRITE_FILEGROUPS keyword, converted by
        /// ToRestoreDatabaseOptionKeyword, or a FILE or FILEGROUP keyword followed by = and an
        /// expression, built by CreateFileOrFilegroupOption.
        /// </summary>
        protected virtual Choice<TSqlRestoreDatabaseOptionKeyword, TSqlFileFilegroupOption> Filegroups(in Fragment<Token> s)
		{
			CursorForFragment<Token> i0_s0 = default;
			uint i0_state = 0;
			int i0_n = 0;
			Token i0_m = default;
			if (s.MλAlloc(out i0_s0))
			{
				i0_n = i0_s0.RootIndex;
				if (i0_s0.MoveNext())
				{
					if (!i0_s0.Value.MλMatch(Tokens._READ_WRITE_FILEGROUPS, this))
					{
						this.MλFailed(i0_s0.Value);
					}
					else
					{
						this.MλMatched(i0_s0.Value);
						i0_m = i0_s0.Value;
						goto Success0;
					}
				}
			}
			// The single-keyword form failed, so reset and try the FILE/FILEGROUP form on a fresh
			// cursor.
			i0_s0.Reset(i0_n);
			goto None0;
			Success0:
			i0_s0.SyncParent();
			return ToRestoreDatabaseOptionKeyword(i0_m);
			None0:
			Token i1_n = default;
			Token i1_p = default;
			SqlExpr i1_r = default;
			SqlExpr i1_t = default;
			if (!s.MλAlloc(out i0_s0))
			{
				goto Restore1;
			}
			i0_n = i0_s0.RootIndex;
			if (!i0_s0.MoveNext())
			{
				goto Fail;
			}
			i0_s0.Save();
			i0_state &= ~1u;
			if (!i0_s0.Value.MλMatch(Tokens._FILE, this))
			{
				this.MλFailed(i0_s0.Value);
				goto Alternative1;
			}
			else
			{
				this.MλMatched(i0_s0.Value);
			}
			// Shared tail for FILE and FILEGROUP: the keyword token is kept in i1_n and must be
			// followed by = and an expression.
			Keyword1:
			i1_n = i0_s0.Value;
			if (i0_s0.MoveNext())
			{
				if (!i0_s0.Value.MλMatch(Tokens._EQ, this))
				{
					this.MλFailed(i0_s0.Value);
				}
				else
				{
					this.MλMatched(i0_s0.Value);
					i1_p = i0_s0.Value;
					i0_s0.Save();
					{
						Fragment<Token> i2_s = i0_s0.CreateFragment();
						i1_r = Expression(ref i2_s);
					}
					if (i1_r.MλIsFail())
					{
						i0_s0.Rollback();
					}
					else
					{
						i0_s0.Sync();
						i0_s0.Commit();
						i1_t = i1_r;
						goto Success;
					}
				}
			}
			// Reached when = or the expression is missing after the keyword; the cursor is
			// restored before the FILEGROUP check.
			Restore1:
			i0_s0.Restore();
			// Example: for FILEGROUP = x, FILE does not match and bit 1 is still clear. The same
			// token is tested against FILEGROUP, which matches, and control jumps back to Keyword1
			// to read = and the expression.
			Alternative1:
			if ((i0_state & 1u) == 0u)
			{
				i0_state |= 1;
				if (i0_s0.Value.MλMatch(Tokens._FILEGROUP, this))
				{
					this.MλMatched(i0_s0.Value);
					goto Keyword1;
				}
				this.MλFailed(i0_s0.Value);
			}
			i0_s0.Rollback();
			Fail:
			i0_s0.Reset(i0_n);
			goto None;
			Success:
			i0_s0.SyncParent();
			return CreateFileOrFilegroupOption(i1_n, i1_p, i1_t);
			None:
			return default;
		}
        /// <summary>
        /// Parses an optional backup device followed by an optional general WITH option list, and
        /// requires at least one of the two. Trace with neither present: FromBackupDevice fails,
        /// and the bit 2 fallback leaves r null and resumes at Success0. WithRestoreOption then
        /// fails, and the bit 1 fallback leaves w null and resumes at Success1. Both are null, so
        /// control enters Fail and Fail0 again with both bits set and returns null.
        /// </summary>
        protected virtual TSqlRestoreBody RestoreDatabaseBody(in Fragment<Token> s)
		{
			CursorForFragment<Token> i0_s0 = default;
			uint i0_state = 0;
			int i0_n = 0;
			int i0_spin = 0;
			TSqlFromBackupDevice i0_p = default;
			TSqlFromBackupDevice i0_r = default;
			Slice<Token> i0_u = default;
			TSqlWithRestoreOption i0_v = default;
			TSqlWithRestoreOption i0_w = default;
			TSqlWithRestoreOption i0_saveItem0 = i0_w;
			// Fallback values for the two optional parts; both stay the default null, guarded by
			// bits 1 and 2 of i0_state.
			TSqlFromBackupDevice i0_saveItem1 = i0_r;
			if (!s.MλAlloc(out i0_s0))
			{
				goto Fail;
			}
			i0_n = i0_s0.RootIndex;
			i0_s0.Save();
			i0_state &= ~2u;
			i0_saveItem1 = i0_r;
			i0_s0.Save();
			{
				Fragment<Token> i1_s = i0_s0.CreateFragment();
				i0_p = FromBackupDevice(in i1_s);
			}
			if (i0_p.MλIsFail())
			{
				i0_s0.Rollback();
				goto Fail0;
			}
			i0_s0.Sync();
			i0_s0.Commit();
			i0_r = (i0_p);
			// Also re-entered from the Fail0 fallback when no device was found.
			Success0:
			i0_spin = i0_s0.RootIndex + 1;
			i0_s0.Save();
			i0_state &= ~1u;
			i0_saveItem0 = i0_w;
			i0_s0.Save();
			{
				Fragment<Token> i2_s = i0_s0.CreateFragment();
				// Uses the general WithRestoreOption rule, not the VERIFYONLY subset that
				// RestoreVerifyOnlyBody uses.
				i0_v = WithRestoreOption(in i2_s);
			}
			if (i0_v.MλIsFail())
			{
				i0_s0.Rollback();
				goto Fail;
			}
			i0_s0.Sync();
			i0_s0.Commit();
			i0_w = (i0_v);
			Success1:
			i0_s0.CreateSlice(i0_spin, ref i0_u);
			// At least one part must be present. For input with only a WITH clause, r is null but
			// w is set, so the body still succeeds.
			if (i0_r != null || i0_w != null)
			{
				goto Success;
			}
			Fail:
			if ((i0_state & 1u) == 0u)
			{
				i0_state |= 1;
				i0_s0.Restore();
				i0_w = i0_saveItem0;
				goto Success1;
			}
			i0_s0.Rollback();
			Fail0:
			if ((i0_state & 2u) == 0u)
			{
				i0_state |= 2;
				i0_s0.Restore();
				i0_r = i0_saveItem1;
				goto Success0;
			}
			i0_s0.Rollback();
			i0_s0.Reset(i0_n);
			goto None;
			Success:
			i0_s0.SyncParent();
			return CreateRestoreBody(i0_r, i0_w);
			None:
			return null;
		}
    }
}
