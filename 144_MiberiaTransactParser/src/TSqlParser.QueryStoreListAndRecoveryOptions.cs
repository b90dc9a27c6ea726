/*
 * Recognises the QUERY_STORE, recovery and REMOTE_DATA_ARCHIVE database options with backtracking
 * rules over a token cursor, each returning a node built by a Create or To factory, or null on
 * failure. QueryStoreOption reads the QUERY_STORE keyword and delegates to
 * QueryStoreOptionElement, which tries the On, Off, List and Clear rules in that order, and
 * QueryStoreOn may in turn call QueryStoreList. Every rule allocates a cursor from the incoming
 * fragment and records its RootIndex so it can Reset there on failure. For each sub-rule it calls
 * Save and CreateFragment, then Rollback if the sub-rule fails, or Sync and Commit if it succeeds.
 * A successful rule calls SyncParent before building its result, and optional parts use a bit in
 * valid plus a Restore to the saved position.
 */
using Miberia.AnsiSql.Parser;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Zenletia.Common.AST;
using AstMod = Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using RefFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using System.Collections.Generic;
using Miberia.Transact.Sql.Ast;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;

namespace Miberia.Transact.Parser
{
    public partial class TSqlParser : SqlParser
    {
		#region Grammar
		
		
		/// <summary>
		/// Matches "(" then one or more QueryStoreOptionListElement results separated by commas,
		/// then ")". For example, "( a , b )" gives hs two elements, with the parenthesis tokens in
		/// left and right. Any missing or wrong token resets the cursor to where the rule began and
		/// returns null.
		/// </summary>
		protected virtual TSqlQueryStoreList QueryStoreList(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int UnlabelledRestore = 0;
			Token left = null;
			IList<ITSqlQueryStoreOptionList> hs = null; IList<Token> hs__dm = null;
			Token right = null;
			if (s.MλAlloc(ref c))
			{
				UnlabelledRestore = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default(RObjectType)))
					{
						MλFailed(c.c.Value);
					}
					else
					{
						MλMatched(c.c.Value);
						left = c.c.Value;
						c.c.Save();
						var f = c.c.CreateFragment();
						// Seq is given a minimum of 1 and a maximum of int.MaxValue, so
						// parentheses with no element inside fail here. It fills both hs and
						// hs__dm.
						if (NullableFail.MλIsFail<bool>(Seq<ITSqlQueryStoreOptionList, TSqlParser>(this, ref f, (p, s2) => p.QueryStoreOptionListElement(in s2), AnsiTokens._COMMA, ref hs, ref hs__dm, false, 1, int.MaxValue)))
						{
							goto Fail__1;
						}
						else
						{
							c.c.Sync();
						}
						c.c.Commit();
						if (c.c.MoveNext())
						{
							if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default(RObjectType)))
							{
								MλFailed(c.c.Value);
							}
							else
							{
								MλMatched(c.c.Value);
								right = c.c.Value;
								goto Success;
							}
						}
					}
				}
			}
			// Reached by falling out of the nested ifs when MoveNext runs out of tokens or a
			// parenthesis does not match.
			Fail:
			c.c.Reset(UnlabelledRestore);
			goto Failure;
			// Sequence failures come here first so the pending Save is rolled back before the
			// cursor is reset to its start.
			Fail__1:
			c.c.Rollback();
			goto Fail;
			Failure:
			return null;
			Success:
			c.c.SyncParent();
			// Both lists filled by Seq go to the factory together with the two parenthesis tokens.
			return CreateQueryStoreList(/*0*/left, /*1*/hs, /*2*/hs__dm, /*3*/right);
		}
		
		/// <summary>
		/// Matches "=" then ON, then an optional QueryStoreList. "= ON ( ... )" keeps the list,
		/// while "= ON" alone still succeeds with the list left at its default null.
		/// </summary>
		protected virtual TSqlQueryStoreOn QueryStoreOn(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			uint valid = 0;
			int UnlabelledRestore = 0;
			TSqlQueryStoreList try____938__what_1 = default(TSqlQueryStoreList), try____938__what_1_tempBackUp = default(TSqlQueryStoreList);
			Token l____int_eq = default(Token), p____int_on = default(Token);
			TSqlQueryStoreList hs__2____686 = default(TSqlQueryStoreList);
			if (s.MλAlloc(ref c))
			{
				UnlabelledRestore = c.c.RootIndex;
				if (!c.c.MoveNext()) goto Fail;
				if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiTokens._EQ, this, default(RObjectType)))
				{
					MλFailed(c.c.Value);
					goto Fail;
				}
				else
				{
					MλMatched(c.c.Value);
					l____int_eq = c.c.Value;
				}
				if (!c.c.MoveNext()) goto Fail;
				if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiTokens._ON, this, default(RObjectType)))
				{
					MλFailed(c.c.Value);
					goto Fail;
				}
				else
				{
					MλMatched(c.c.Value);
					p____int_on = c.c.Value;
				}
				// This outer Save marks the point just after ON, which Restore returns to if the
				// list is absent. Clearing bit 0 of valid marks that fallback as not yet used.
				c.c.Save();
				valid &= 4294967294;
				// The backup holds the list variable's prior value, put back when the optional
				// list is skipped.
				try____938__what_1_tempBackUp = try____938__what_1;
				c.c.Save();
				var f = c.c.CreateFragment();
				hs__2____686 = QueryStoreList(in f);
				if (RefFail.MλIsFail(hs__2____686))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					try____938__what_1 = hs__2____686;
					goto Success;
				}
			}
			// Reached when the list fails. Bit 0 is still clear, so it is set, the cursor goes
			// back to just after ON, and the rule succeeds without a list. Failures on "=" or ON
			// jump past this block straight to Fail.
			if ((valid & 1) == 0)
			{
				valid |= 1;
				c.c.Restore();
				try____938__what_1 = try____938__what_1_tempBackUp;
				goto Success;
			}
			c.c.Rollback();
			Fail:
			c.c.Reset(UnlabelledRestore);
			goto Failure;
			Failure:
			return null;
			Success:
			c.c.SyncParent();
			return CreateQueryStoreOn(/*0*/l____int_eq, /*1*/p____int_on, /*2*/try____938__what_1);
		}
		
		/// <summary>
		/// Matches CLEAR with an optional ALL. "CLEAR ALL" returns both tokens, while "CLEAR x"
		/// returns CLEAR with a null right and leaves x unread.
		/// </summary>
		protected virtual TSqlQueryStoreClear QueryStoreClear(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			uint valid = 0;
			int UnlabelledRestore = 0;
			Token left____int_clear = default(Token);
			Token right____int_all = default(Token), tempBackUp__right____int_all = default(Token);
			if (s.MλAlloc(ref c))
			{
				UnlabelledRestore = c.c.RootIndex;
				// Nothing has been saved yet at this point, so a missing CLEAR goes to Fail__1,
				// which only resets.
				if (!c.c.MoveNext()) goto Fail__1;
				if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._CLEAR, this, default(RObjectType)))
				{
					MλFailed(c.c.Value);
					goto Fail__1;
				}
				else
				{
					MλMatched(c.c.Value);
					left____int_clear = c.c.Value;
				}
				c.c.Save();
				// Running out of tokens right after CLEAR still counts as a match, with bit 0 set
				// and right left null.
				if (!c.c.MoveNext())
				{
					valid |= 1;
					goto Success;
				}
				else
				{
					valid &= 4294967294;
					tempBackUp__right____int_all = right____int_all;
				}
				// If the token after CLEAR is not ALL, control drops out of the block to the
				// fallback below. That fallback restores the cursor to just after CLEAR and keeps
				// the backed-up null for right.
				if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiTokens._ALL, this, default(RObjectType)))
				{
					MλFailed(c.c.Value);
				}
				else
				{
					MλMatched(c.c.Value);
					right____int_all = c.c.Value;
					goto Success;
				}
			}
			if ((valid & 1) == 0)
			{
				c.c.Restore();
				valid |= 1;
				right____int_all = tempBackUp__right____int_all;
				goto Success;
			}
			else goto Fail;
			Fail:
			c.c.Rollback();
			Fail__1:
			c.c.Reset(UnlabelledRestore);
			goto Failure;
			Failure:
			return null;
			Success:
			c.c.SyncParent();
			return CreateQueryStoreClear(/*0*/left____int_clear, /*1*/right____int_all);
		}
		
		/// <summary>
		/// Ordered choice among QueryStoreOn, QueryStoreOff, QueryStoreList and QueryStoreClear.
		/// Each attempt allocates a fresh cursor from s, and the first result that is not a failure
		/// is returned, so earlier alternatives win when several could match. Returns null when all
		/// four fail.
		/// </summary>
		protected virtual ITSqlQueryStoreOption QueryStoreOptionElement(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int UnlabelledRestore = 0;
			if (s.MλAlloc(ref c))
			{
				UnlabelledRestore = c.c.RootIndex;
				c.c.Save();
				var f = c.c.CreateFragment();
				var active__938_1 = QueryStoreOn(in f);
				if (RefFail.MλIsFail(active__938_1))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return active__938_1;
				}
			}
			// Rewinding here makes the next alternative start from the same token as the one that
			// just failed.
			c.c.Reset(UnlabelledRestore);
			if (s.MλAlloc(ref c))
			{
				UnlabelledRestore = c.c.RootIndex;
				c.c.Save();
				var f = c.c.CreateFragment();
				var active__938_2 = QueryStoreOff(in f);
				if (RefFail.MλIsFail(active__938_2))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return active__938_2;
				}
			}
			c.c.Reset(UnlabelledRestore);
			if (s.MλAlloc(ref c))
			{
				UnlabelledRestore = c.c.RootIndex;
				c.c.Save();
				var f = c.c.CreateFragment();
				var active__938_3 = QueryStoreList(in f);
				if (RefFail.MλIsFail(active__938_3))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return active__938_3;
				}
			}
			c.c.Reset(UnlabelledRestore);
			if (s.MλAlloc(ref c))
			{
				UnlabelledRestore = c.c.RootIndex;
				c.c.Save();
				var f = c.c.CreateFragment();
				var active__938_4 = QueryStoreClear(in f);
				if (RefFail.MλIsFail(active__938_4))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return active__938_4;
				}
			}
			c.c.Reset(UnlabelledRestore);
			return null;
		}
		
		/// <summary>
		/// Matches QUERY_STORE followed by any alternative of QueryStoreOptionElement, such as
		/// "QUERY_STORE CLEAR ALL" or "QUERY_STORE = ON". If either part fails, the cursor is reset
		/// and the rule returns null.
		/// </summary>
		protected virtual TSqlQueryStoreOption QueryStoreOption(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int UnlabelledRestore = 0;
			Token left____int_query_store = default(Token);
			ITSqlQueryStoreOption right_1 = default(ITSqlQueryStoreOption);
			ITSqlQueryStoreOption right_2 = default(ITSqlQueryStoreOption);
			if (s.MλAlloc(ref c))
			{
				UnlabelledRestore = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._QUERY_STORE, this, default(RObjectType)))
					{
						MλFailed(c.c.Value);
					}
					else
					{
						MλMatched(c.c.Value);
						left____int_query_store = c.c.Value;
						c.c.Save();
						var f = c.c.CreateFragment();
						right_1 = QueryStoreOptionElement(in f);
						if (RefFail.MλIsFail(right_1))
						{
							c.c.Rollback();
						}
						else
						{
							c.c.Sync();
							c.c.Commit();
							right_2 = right_1;
							goto Success;
						}
					}
				}
			}
			c.c.Reset(UnlabelledRestore);
			return null;
			Success:
			c.c.SyncParent();
			return CreateQueryStoreOption(/*0*/left____int_query_store, /*1*/right_2);
		}
		
		/// <summary>
		/// Matches exactly one token out of FULL, BULK_LOGGED, SIMPLE, CHECKSUM,
		/// TORN_PAGE_DETECTION and NONE. They are tried in that order against the same current
		/// token, with no MoveNext between tries.
		/// </summary>
		protected virtual TSqlSetRecoveryOptionKeyword SetRecoveryOptionKeyword(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			uint valid = 0;
			int UnlabelledRestore = 0;
			Token __FULL__BULK_LOGGED__SIMPLE__CHECKSUM__TORN_PAGE_DETECTION__NONE = default(Token);
			if (!s.MλAlloc(ref c)) goto Alloc;
			UnlabelledRestore = c.c.RootIndex;
			if (!c.c.MoveNext()) goto Fail__2;
			c.c.Save();
			// These masks clear bits 16, 8, 4, 2 and 1 of valid. Each bit guards one alternative
			// after FULL, so that alternative is tried at most once as control passes through
			// Fail.
			valid &= 4294967279;
			valid &= 4294967287;
			valid &= 4294967291;
			valid &= 4294967293;
			valid &= 4294967294;
			if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiTokens._FULL, this, default(RObjectType)))
			{
				MλFailed(c.c.Value);
				goto Fail;
			}
			MλMatched(c.c.Value);
			// All six matches share this label, which stores the current cursor value as the
			// matched token.
			Success:
			__FULL__BULK_LOGGED__SIMPLE__CHECKSUM__TORN_PAGE_DETECTION__NONE = c.c.Value;
			goto Success__1;
			// Trace for SIMPLE: FULL fails and jumps here, then BULK_LOGGED under bit 1 fails,
			// then SIMPLE under bit 2 matches and jumps to Success.
			Fail:
			if ((valid & 1) == 0)
			{
				valid |= 1;
				if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._BULK_LOGGED, this, default(RObjectType)))
				{
					MλFailed(c.c.Value);
				}
				else
				{
					MλMatched(c.c.Value);
					goto Success;
				}
			}
			if ((valid & 2) == 0)
			{
				valid |= 2;
				if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiTokens._SIMPLE, this, default(RObjectType)))
				{
					MλFailed(c.c.Value);
				}
				else
				{
					MλMatched(c.c.Value);
					goto Success;
				}
			}
			if ((valid & 4) == 0)
			{
				valid |= 4;
				if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._CHECKSUM, this, default(RObjectType)))
				{
					MλFailed(c.c.Value);
				}
				else
				{
					MλMatched(c.c.Value);
					goto Success;
				}
			}
			if ((valid & 8) == 0)
			{
				valid |= 8;
				if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._TORN_PAGE_DETECTION, this, default(RObjectType)))
				{
					MλFailed(c.c.Value);
				}
				else
				{
					MλMatched(c.c.Value);
					goto Success;
				}
			}
			if ((valid & 16) == 0)
			{
				valid |= 16;
				if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiTokens._NONE, this, default(RObjectType)))
				{
					MλFailed(c.c.Value);
				}
				else
				{
					MλMatched(c.c.Value);
					goto Success;
				}
			}
			// All six alternatives rejected the token, so the Save is undone and the cursor
			// rewound.
			c.c.Rollback();
			Fail__2:
			c.c.Reset(UnlabelledRestore);
			goto Failure;
			Alloc:
			c.c.Restore();
			goto Fail;
			Failure:
			return null;
			Success__1:
			c.c.SyncParent();
			// The matched token is converted by ToSetRecoveryOptionKeyword rather than by a Create
			// factory.
			return ToSetRecoveryOptionKeyword(/*0*/__FULL__BULK_LOGGED__SIMPLE__CHECKSUM__TORN_PAGE_DETECTION__NONE);
		}
		
		/// <summary>
		/// Matches a Name that ValidateNameWithList accepts against ListRecoveryOption, followed by
		/// a SetRecoveryOptionKeyword. Both must succeed for a node to be built.
		/// </summary>
		protected virtual TSqlRecoveryOption RecoveryOption(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int UnlabelledRestore = 0;
			SqlName Left = default(SqlName), n = default(SqlName);
			TSqlSetRecoveryOptionKeyword right = default(TSqlSetRecoveryOptionKeyword), tmp = default(TSqlSetRecoveryOptionKeyword);
			if (s.MλAlloc(ref c))
			{
				UnlabelledRestore = c.c.RootIndex;
				c.c.Save();
				var f = c.c.CreateFragment();
				Left = Name(ref f);
				if (RefFail.MλIsFail(Left))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					n = Left;
					// A name that parses but is rejected by the list falls through to Reset. That
					// also undoes the committed Name, so the rule returns null with the cursor
					// back at its start.
					if (ValidateNameWithList(n, ListRecoveryOption))
					{
						c.c.Save();
						f = c.c.CreateFragment();
						tmp = SetRecoveryOptionKeyword(in f);
						if (RefFail.MλIsFail(tmp))
						{
							c.c.Rollback();
						}
						else
						{
							c.c.Sync();
							c.c.Commit();
							right = tmp;
							goto Success;
						}
					}
				}
			}
			c.c.Reset(UnlabelledRestore);
			return null;
			Success:
			c.c.SyncParent();
			return CreateRecoveryOption(/*0*/n, /*1*/right);
		}
		
		/// <summary>
		/// Matches REMOTE_DATA_ARCHIVE, "=", a required OnOffKeyword and then an optional
		/// RemoteDataArchiveServer.
		/// </summary>
		protected virtual TSqlRemoteDataArchiveOption RemoteDataArchiveOption(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			uint valid = 0;
			int UnlabelledRestore = 0;
			Token left____int_remote_data_archive = default(Token), l____int_eq = default(Token);
			AstMod.SqlOnOffKeyword right = default(AstMod.SqlOnOffKeyword), onOff = default(AstMod.SqlOnOffKeyword);
			TSqlRemoteDataArchiveServer server = default(TSqlRemoteDataArchiveServer);
			TSqlRemoteDataArchiveServer try____975__right_1 = default(TSqlRemoteDataArchiveServer), try____975__right_1_tempBackUp = default(TSqlRemoteDataArchiveServer);
			if (s.MλAlloc(ref c))
			{
				UnlabelledRestore = c.c.RootIndex;
				if (!c.c.MoveNext()) goto Fail;
				if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._REMOTE_DATA_ARCHIVE, this, default(RObjectType)))
				{
					MλFailed(c.c.Value);
					goto Fail;
				}
				else
				{
					MλMatched(c.c.Value);
					left____int_remote_data_archive = c.c.Value;
				}
				if (!c.c.MoveNext()) goto Fail;
				if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiTokens._EQ, this, default(RObjectType)))
				{
					MλFailed(c.c.Value);
					goto Fail;
				}
				else
				{
					MλMatched(c.c.Value);
					l____int_eq = c.c.Value;
				}
				c.c.Save();
				var f = c.c.CreateFragment();
				onOff = OnOffKeyword(ref f);
				// A failed on/off value fails the whole rule, since unlike the server part it has
				// no fallback.
				if (RefFail.MλIsFail(onOff))
				{
					c.c.Rollback();
					goto Fail;
				}
				c.c.Sync();
				c.c.Commit();
				right = onOff;
				// The outer Save plus the cleared bit 0 set up the same optional-part fallback as
				// in QueryStoreOn, anchored just after the on/off value.
				c.c.Save();
				valid &= 4294967294;
				try____975__right_1_tempBackUp = try____975__right_1;
				c.c.Save();
				f = c.c.CreateFragment();
				server = RemoteDataArchiveServer(in f);
				if (RefFail.MλIsFail(server))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					try____975__right_1 = server;
					goto Success;
				}
			}
			// When the server part fails, bit 0 is still clear. The cursor is restored to just
			// after the on/off value, and the rule succeeds with the server left null.
			if ((valid & 1) == 0)
			{
				valid |= 1;
				c.c.Restore();
				try____975__right_1 = try____975__right_1_tempBackUp;
				goto Success;
			}
			c.c.Rollback();
			Fail:
			c.c.Reset(UnlabelledRestore);
			goto Failure;
			Failure:
			return null;
			Success:
			c.c.SyncParent();
			return CreateRemoteDataArchiveOption(/*0*/left____int_remote_data_archive, /*1*/l____int_eq, /*2*/right, /*3*/try____975__right_1);
		}
		#endregion
	}
}
