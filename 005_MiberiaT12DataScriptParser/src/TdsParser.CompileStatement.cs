/*
 * Parses a COMPILE statement by walking a token cursor through the grammar above with labelled
 * jumps. A required COMPILE keyword comes first, then one of FILE, DD or DDNAME, an optional
 * equals sign, a path parsed by FilePath, an optional WITH and an optional SPL or NOSPL. Before
 * each optional or alternative element the cursor position is saved. On a mismatch the code
 * restores it and jumps back to retry without that element or with the next alternative. Success
 * builds the node through CreateCompile, while failure resets the cursor to its starting token and
 * returns null.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Common.Text;
using SnowFlake.Common.Script.Ast;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.Script.Parser;

namespace Miberia.T12Data.Script.Parser
{
	using Miberia.T12Data.Sql.Parser;

	/*
CompileStatement := COMPILE (FILE | DD | DDNAME) '='? FilePath 'WITH'? (SPL | NOSPL)?.
*/
	public partial class TdsParser
	{
		private ITdsScriptTopLevelStatement CompileStatement(in Fragment<global::Zenletia.Parsers.Coco.Token> s, global::Zenletia.Parsers.Coco.Token point)
		{
			CursorForFragment<global::Zenletia.Parsers.Coco.Token> r = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
			// Bit flags record which branches have already been tried: 32 and 16 for DDNAME and
			// DD, 8 for skipping the equals sign, 4 for skipping WITH, 2 for skipping the option
			// and 1 for NOSPL. A set bit stops that branch from being retried.
			uint MλInitCheck = 0u;
			int anchor = 0;
			global::Zenletia.Parsers.Coco.Token COMPILE = null;
			global::Zenletia.Parsers.Coco.Token File = null;
			global::Zenletia.Parsers.Coco.Token @eq = null;
			TdsPath path_1 = null;
			TdsPath path = null;
			global::Zenletia.Parsers.Coco.Token WITH = null;
			global::Zenletia.Parsers.Coco.Token splOption = null;
			global::Zenletia.Parsers.Coco.Token savedSplOption = splOption;
			global::Zenletia.Parsers.Coco.Token savedWith = WITH;
			global::Zenletia.Parsers.Coco.Token savedEq = @eq;
			Fragment<global::Zenletia.Parsers.Coco.Token> fragment;
			if (!s.MλAlloc(ref r))
			{
				goto MλTransition_11;
			}
			// Every failure path reaches MλTransition_8, which uses this to reset the cursor to
			// the statement's first token.
			anchor = r.c.RootIndex;
			if (!r.c.MoveNext())
			{
				goto MλTransition_8;
			}
			if (!(r.c.Value?.MλMatch(Tokens._COMPILE, this) == true))
			{
				MλFailed(r.c.Value);
				goto MλTransition_8;
			}
			MλMatched(r.c.Value);
			COMPILE = r.c.Value;
			if (!r.c.MoveNext())
			{
				goto MλTransition_8;
			}
			r.c.Save();
			// Both keyword alternatives are made available again each time this choice point is
			// entered.
			MλInitCheck &= ~32u;
			MλInitCheck &= ~16u;
			if (!(r.c.Value?.MλMatch(Tokens._FILE, this) == true))
			{
				MλFailed(r.c.Value);
				goto MλTransition_7;
			}
			MλMatched(r.c.Value);
			MλTransition_0:
			File = r.c.Value;
			r.c.Save();
			// With no token after the keyword, the equals sign is marked as skipped, so a later
			// path failure will not loop back to retry without it.
			if (!r.c.MoveNext())
			{
				MλInitCheck |= 8u;
			}
			else
			{
				MλInitCheck &= ~8u;
				savedEq = @eq;
				if (!(r.c.Value?.MλMatch(Tokens._EQ, this) == true))
				{
					MλFailed(r.c.Value);
					goto MλTransition_6;
				}
				MλMatched(r.c.Value);
				@eq = r.c.Value;
			}
			MλTransition_1:
			r.c.Save();
			fragment = r.c.CreateFragment();
			// If the path fails after an equals sign was consumed, MλTransition_6 retries from the
			// sign's token as if it were absent.
			path_1 = this.FilePath(in fragment, true, false);
			if (path_1.MλIsFail())
			{
				r.c.Rollback();
				goto MλTransition_6;
			}
			r.c.Sync();
			r.c.Commit();
			path = path_1;
			r.c.Save();
			if (!r.c.MoveNext())
			{
				MλInitCheck |= 4u;
			}
			else
			{
				MλInitCheck &= ~4u;
				savedWith = WITH;
				if (!(r.c.Value?.MλMatch(Tokens._WITH, this) == true))
				{
					MλFailed(r.c.Value);
					goto MλTransition_5;
				}
				MλMatched(r.c.Value);
				WITH = r.c.Value;
			}
			MλTransition_2:
			r.c.Save();
			if (!r.c.MoveNext())
			{
				// Running out of tokens here still counts as success, and the statement ends with
				// no option.
				r.c.Restore();
				MλInitCheck |= 2u;
				goto MλTransition_10;
			}
			MλInitCheck &= ~2u;
			savedSplOption = splOption;
			MλInitCheck &= ~1u;
			if (!(r.c.Value?.MλMatch(Tokens._SPL, this) == true))
			{
				MλFailed(r.c.Value);
				goto MλTransition_4;
			}
			MλMatched(r.c.Value);
			MλTransition_3:
			splOption = r.c.Value;
			goto MλTransition_10;
			MλTransition_4:
			if ((MλInitCheck & 1u) == 0u)
			{
				MλInitCheck |= 1u;
				if (r.c.Value?.MλMatch(Tokens._NOSPL, this) == true)
				{
					MλMatched(r.c.Value);
					goto MλTransition_3;
				}
				MλFailed(r.c.Value);
			}
			// If neither option matches, the token is restored and the statement succeeds without
			// it, which leaves that token for the caller.
			if ((MλInitCheck & 2u) == 0u)
			{
				MλInitCheck |= 2u;
				r.c.Restore();
				splOption = savedSplOption;
				goto MλTransition_10;
			}
			r.c.Rollback();
			MλTransition_5:
			if ((MλInitCheck & 4u) == 0u)
			{
				r.c.Restore();
				MλInitCheck |= 4u;
				WITH = savedWith;
				goto MλTransition_2;
			}
			r.c.Rollback();
			MλTransition_6:
			if ((MλInitCheck & 8u) == 0u)
			{
				r.c.Restore();
				MλInitCheck |= 8u;
				@eq = savedEq;
				goto MλTransition_1;
			}
			// Both path attempts failed, so the cursor returns to the keyword token for the DD and
			// DDNAME checks.
			r.c.Rollback();
			r.c.Restore();
			MλTransition_7:
			if ((MλInitCheck & 16u) == 0u)
			{
				MλInitCheck |= 16u;
				if (r.c.Value?.MλMatch(Tokens._DD, this) == true)
				{
					MλMatched(r.c.Value);
					goto MλTransition_0;
				}
				MλFailed(r.c.Value);
			}
			if ((MλInitCheck & 32u) == 0u)
			{
				MλInitCheck |= 32u;
				if (r.c.Value?.MλMatch(Tokens._DDNAME, this) == true)
				{
					MλMatched(r.c.Value);
					goto MλTransition_0;
				}
				MλFailed(r.c.Value);
			}
			r.c.Rollback();
			MλTransition_8:
			r.c.Reset(anchor);
			goto MλTransition_11;
			MλTransition_10:
			r.c.SyncParent();
			// Each optional token that is still null here, such as @eq or WITH, marks a part that
			// was absent from the input.
			return CreateCompile(point, COMPILE, File, @eq, path, WITH, splOption);
			MλTransition_11:
			/*failure handler*/
			return null;
		} // end inline CompileStatement
	}
}
