/*
 * Parsing rules for T-SQL constructs, part of the TSqlParser class: a BEGIN that opens a plain
 * block, body statements with error recovery, SET @variable assignments with plain or compound
 * operators, and the OR ALTER start option. Each rule allocates a cursor over its token fragment
 * and records the cursor's root index. A successful rule calls SyncParent and returns a token or
 * node. A failed rule calls Reset back to that index and returns null, so a caller can try another
 * rule from the same position. Sub-rules run on a fragment from CreateFragment, between Save and
 * either Rollback (on failure) or Sync plus Commit (on success).
 */
using Miberia.Transact.Sql.Ast;
using Zenletia.Parsers.Coco;
using Matchine = Zenletia.Matchine.Runtime;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Zenletia.Matchine.Runtime.Matcher;

namespace Miberia.Transact.Parser {
	public partial class TSqlParser : SqlParser {

		/// <summary>
		/// Returns a token only when the first token is BEGIN and the token one position ahead is
		/// none of TRAN, TRANSACTION, DISTRIBUTED, DIALOG, CONVERSATION, TRY or CATCH. So "BEGIN
		/// SELECT ..." is accepted, while "BEGIN TRY" resets the cursor and returns null.
		/// </summary>
		protected Token BlockBegin(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = new();
			var mλj36 = 0U;
			int mλl35 = 0;
			Token localtran33 = null;
			Token mλb34 = null;
			if (s.MλAlloc(ref cursor))
				{
					// Every exit through mλIn38 resets the cursor to this index, so a rejected
					// BEGIN does not move the caller's position.
					mλl35 = cursor.c.RootIndex;
					if (cursor.c.MoveNext())
						{
							if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._BEGIN,this)))
								{
									MλFailed(cursor.c.Value);
								}
							else
								{
									MλMatched(cursor.c.Value);
									// GetRelativeItem reads the following token into localtran33
									// for the keyword checks.
									if (cursor.c.GetRelativeItem(1, ref localtran33))
										{
											// These clears give a clean mask. Each alternative at
											// mλIn41 sets its own bit before testing, so each
											// keyword is tried once, in the written order.
											mλj36 = mλj36 & ~(1U << 6);
											mλj36 = mλj36 & ~(1U << 5);
											mλj36 = mλj36 & ~(1U << 4);
											mλj36 = mλj36 & ~(1U << 3);
											mλj36 = mλj36 & ~(1U << 2);
											mλj36 = mλj36 & ~(1U << 1);
											mλj36 = mλj36 & ~(1U << 0);
											if (!(localtran33 != null && localtran33.MλMatch<RObjectType>(Tokens._TRAN,this)))
												{
													MλFailed(localtran33);
													goto mλIn41;
												}
											MλMatched(localtran33);
										}
								}
						}
				}
            // Reached when BEGIN is missing, when there is no following token, or when a following
            // keyword matched. All of these reset and return null.
            mλIn38:;
			  cursor.c.Reset(mλl35);
			goto mλOut37;
		mλIn41:;
			if ((mλj36 & (1 << 0)) == 0)
				{
					mλj36 |= 1 << 0;
					if (localtran33 != null && localtran33.MλMatch<RObjectType>(Tokens._TRANSACTION, this))
						{
							MλMatched(localtran33);
							goto mλIn38;
						}
					MλFailed(localtran33);
				}
			if ((mλj36 & (1 << 1)) == 0)
				{
					mλj36 |= 1 << 1;
					if (localtran33 != null && localtran33.MλMatch<RObjectType>(Tokens._DISTRIBUTED, this))
						{
							MλMatched(localtran33);
							goto mλIn38;
						}
					MλFailed(localtran33);
				}
			if ((mλj36 & (1 << 2)) == 0)
				{
					mλj36 |= 1 << 2;
					if (localtran33 != null && localtran33.MλMatch<RObjectType>(Tokens._DIALOG, this))
						{
							MλMatched(localtran33);
							goto mλIn38;
						}
					MλFailed(localtran33);
				}
			if ((mλj36 & (1 << 3)) == 0)
				{
					mλj36 |= 1 << 3;
					if (localtran33 != null && localtran33.MλMatch<RObjectType>(Tokens._CONVERSATION, this))
						{
							MλMatched(localtran33);
							goto mλIn38;
						}
					MλFailed(localtran33);
				}
			if ((mλj36 & (1 << 4)) == 0)
				{
					mλj36 |= 1 << 4;
					if (localtran33 != null && localtran33.MλMatch<RObjectType>(Tokens._TRY, this))
						{
							MλMatched(localtran33);
							goto mλIn38;
						}
					MλFailed(localtran33);
				}
			if ((mλj36 & (1 << 5)) == 0)
				{
					mλj36 |= 1 << 5;
					if (localtran33 != null && localtran33.MλMatch<RObjectType>(Tokens._CATCH, this))
						{
							MλMatched(localtran33);
							goto mλIn38;
						}
					MλFailed(localtran33);
				}
			// Reached only after every keyword alternative has failed. The current cursor value is
			// returned as the result.
			mλb34 = cursor.c.Value;
			cursor.c.SyncParent();
			return mλb34;
		mλOut37:;
			return null;

		}
		/// <summary>
		/// Tries LanguageStatement first. If that fails, the cursor is reset, and TryRecover with
		/// BodyStatementRecovery builds a SqlStatementWithTermination from the original fragment.
		/// Null is returned only when both routes fail.
		/// </summary>
		protected virtual ISqlStatement BodyStatement(in Fragment<Token> s, FollowSet follow)
		{
			CursorForFragment<Token> cursor = new();
			var mλj77 = 0;ISqlStatement mλl76 = null;
			ISqlStatement localfollow75 = null;
			if (s.MλAlloc(ref cursor))
				{
					mλj77 = cursor.c.RootIndex;
					cursor.c.Save();
					mλl76 = LanguageStatement(cursor.c.CreateFragment(),follow);
						if (mλl76.MλIsFail())
							{
								cursor.c.Rollback();
							}
						else
							{
								cursor.c.Sync();
								cursor.c.Commit();
								localfollow75 = mλl76;
								goto mλOut78;
							}
				}
			  // Without this reset, recovery would start from wherever the failed
			  // LanguageStatement attempt left the cursor.
			  cursor.c.Reset(mλj77);
			goto mλOut79;
		mλOut78:;
			cursor.c.SyncParent();
			return localfollow75;
		mλOut79:;
			SqlStatementWithTermination localst72 = null;
			// Recovery takes the original fragment s, not the cursor, so it sees the tokens from
			// the rule's start.
			SqlStatementWithTermination mλb71 = null;localst72 = base.TryRecover<SqlStatementWithTermination>(s, BodyStatementRecovery, SqlStatementWithTermination.Factory);
			if (!localst72.MλIsFail())
				{
					mλb71 = localst72;
					return mλb71;
				}
			return null;

		}
		/// <summary>
		/// Parses SET followed by an AtName, then an optional operator-and-expression pair. If SET
		/// or the name is missing, the cursor resets and null is returned. If the pair is
		/// incomplete, the statement is still built with null operator and expression.
		/// </summary>
		protected TSqlSetLocalVariableStatement SetLocalVariableStatement(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = new();
			var mλj92 = 0U;
			int mλl91 = 0;
			Token mλj85 = null;
			SqlName localn82 = null;
			SqlName localudtName80 = null;
			Token localop81 = null;
			Token localop87 = null;
			SqlExpr mλj86 = null;
			SqlExpr locals83 = null;
			TUPLE<SqlExpr,Token> mλj88 = null;
			if (s.MλAlloc(ref cursor))
				{
					mλl91 = cursor.c.RootIndex;
					if (!cursor.c.MoveNext())
						goto mλOut89;
					if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._SET,this)))
						{
							MλFailed(cursor.c.Value);
							goto mλOut89;
						}
					MλMatched(cursor.c.Value);
					mλj85 = cursor.c.Value;
					cursor.c.Save();
					// The name is required. A failure here rolls back and jumps to mλOut89, so
					// null is returned.
					localudtName80 = AtName(cursor.c.CreateFragment());
						if (localudtName80.MλIsFail())
							{
								cursor.c.Rollback();
								goto mλOut89;
							}
						else
							{
								cursor.c.Sync();
								cursor.c.Commit();
								localn82 = localudtName80;
							}
					cursor.c.Save();
					mλj92 = mλj92 & ~(1U << 0);
					// Snapshots locals83 and localop87 while both are still null. The fallback
					// restores them from this snapshot.
					mλj88 = new TUPLE<SqlExpr,Token>(locals83, localop87);
					cursor.c.Save();
					localop81 = SetLocalVariableOperator(cursor.c.CreateFragment());
						if (localop81.MλIsFail())
							{
								cursor.c.Rollback();
							}
						else
							{
								cursor.c.Sync();
								cursor.c.Commit();
								localop87 = localop81;
								cursor.c.Save();
								mλj86 = SetLocalVariableStatementExpr(cursor.c.CreateFragment());
									if (mλj86.MλIsFail())
										{
											cursor.c.Rollback();
										}
									else
										{
											cursor.c.Sync();
											cursor.c.Commit();
											locals83 = mλj86;
										goto mλOut84;
										}
							}
				}
			// Taken when the operator or the expression fails. For "SET @x =" with no valid
			// expression, localop87 already holds "=". Restoring the snapshot sets it back to
			// null, and Restore returns the cursor to the save made after the name.
			if ((mλj92 & (1 << 0)) == 0)
				{
					mλj92 |= 1 << 0;
					cursor.c.Restore();
					locals83 = mλj88.exprOrUdtName;
					localop87 = mλj88.op;
				goto mλOut84;
				}
            cursor.c.Rollback();
          mλOut89:;
			  cursor.c.Reset(mλl91);
		goto mλOut94;
		mλOut84:;
			cursor.c.SyncParent();
			// Builds the node from the SET token, the name, and the operator and expression
			// (either matched or both null).
			return this.CreateSetLocalVariableStatement(mλj85, localn82, localop87, locals83);
		mλOut94:;
			return null;

		}
		/// <summary>
		/// Thin wrapper around Expression, so the SET rule gets one sub-rule with its own save and
		/// reset.
		/// </summary>
		protected SqlExpr SetLocalVariableStatementExpr(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = new();
			var mλj104 = 0;SqlExpr mλl103 = null;
			SqlExpr localexpr102 = null;
			if (s.MλAlloc(ref cursor))
				{
					mλj104 = cursor.c.RootIndex;
					cursor.c.Save();
					mλl103 = Expression(cursor.c.CreateFragment());
						if (mλl103.MλIsFail())
							{
								cursor.c.Rollback();
							}
						else
							{
								cursor.c.Sync();
								cursor.c.Commit();
								localexpr102 = mλl103;
								goto mλOut105;
							}
				}
			  cursor.c.Reset(mλj104);
			goto mλOut106;
		mλOut105:;
			cursor.c.SyncParent();
			return localexpr102;
		mλOut106:;
			return null;

		}
		/// <summary>
		/// Ordered alternatives: a single EQ token first, then CompoundAssignmentOperatorSelector.
		/// Returns the operator token or null.
		/// </summary>
		protected Token SetLocalVariableOperator(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = new();
			var mλj114 = 0;Token mλj110 = null;
			Token mλj111 = null;
			Token mλb116 = null;
			if (s.MλAlloc(ref cursor))
				{
					mλj114 = cursor.c.RootIndex;
					if (cursor.c.MoveNext())
						{
							if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._EQ,this)))
								{
									MλFailed(cursor.c.Value);
								}
							else
								{
									MλMatched(cursor.c.Value);
									mλj110 = cursor.c.Value;
									goto mλOut112;
								}
						}
				}
			  cursor.c.Reset(mλj114);
			goto mλOut108;
		mλOut112:;
			cursor.c.SyncParent();
			return mλj110;
		mλOut108:;
			// The second alternative allocates the cursor again from the same fragment, after the
			// reset, so it starts at the same token as the first.
			if (s.MλAlloc(ref cursor))
				{
					mλj114 = cursor.c.RootIndex;
					cursor.c.Save();
					mλj111 = CompoundAssignmentOperatorSelector(cursor.c.CreateFragment());
						if (mλj111.MλIsFail())
							{
								cursor.c.Rollback();
							}
						else
							{
								cursor.c.Sync();
								cursor.c.Commit();
								mλb116 = mλj111;
								goto mλOut117;
							}
				}
			  cursor.c.Reset(mλj114);
			goto mλOut115;
		mλOut117:;
			cursor.c.SyncParent();
			return mλb116;
		mλOut115:;
			return null;

		}
		/// <summary>
		/// Reads one token and accepts it if it is any of nine assignment operators: ADDASSGN, EQ,
		/// or the bitwise AND, XOR, OR, divide, modulus, multiply and subtract assignment tokens.
		/// Returns that token, or null after rollback and reset.
		/// </summary>
		protected Token CompoundAssignmentOperatorSelector(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = new();
			var mλj121 = 0U;
			int mλl120 = 0;
			Token result119 = null;
			if (!s.MλAlloc(ref cursor))
				goto mλOut123;
			mλl120 = cursor.c.RootIndex;
			if (!cursor.c.MoveNext())
				goto mλOut122;
			cursor.c.Save();
			mλj121 = mλj121 & ~(1U << 7);
			mλj121 = mλj121 & ~(1U << 6);
			mλj121 = mλj121 & ~(1U << 5);
			mλj121 = mλj121 & ~(1U << 4);
			mλj121 = mλj121 & ~(1U << 3);
			mλj121 = mλj121 & ~(1U << 2);
			mλj121 = mλj121 & ~(1U << 1);
			mλj121 = mλj121 & ~(1U << 0);
			// ADDASSGN is checked inline. The remaining operators, including a plain EQ, are tried
			// in the bit-guarded sequence at mλIn127.
			if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._ADDASSGN,this)))
				{
					MλFailed(cursor.c.Value);
					goto mλIn127;
				}
			MλMatched(cursor.c.Value);
		mλIn131:;
			result119 = cursor.c.Value;
			goto mλOut119;
		mλIn127:;
			if ((mλj121 & (1 << 0)) == 0)
				{
					mλj121 |= 1 << 0;
					if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._EQ, this))
						{
							MλMatched(cursor.c.Value);
							goto mλIn131;
						}
					MλFailed(cursor.c.Value);
				}
			if ((mλj121 & (1 << 1)) == 0)
				{
					mλj121 |= 1 << 1;
					if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._BITWISEANDASSGN, this))
						{
							MλMatched(cursor.c.Value);
							goto mλIn131;
						}
					MλFailed(cursor.c.Value);
				}
			if ((mλj121 & (1 << 2)) == 0)
				{
					mλj121 |= 1 << 2;
					if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._BITWISEEXCLUSIVEORASSGN, this))
						{
							MλMatched(cursor.c.Value);
							goto mλIn131;
						}
					MλFailed(cursor.c.Value);
				}
			if ((mλj121 & (1 << 3)) == 0)
				{
					mλj121 |= 1 << 3;
					if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._BITWISEORASSGN, this))
						{
							MλMatched(cursor.c.Value);
							goto mλIn131;
						}
					MλFailed(cursor.c.Value);
				}
			if ((mλj121 & (1 << 4)) == 0)
				{
					mλj121 |= 1 << 4;
					if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._DIVIDEASSGN, this))
						{
							MλMatched(cursor.c.Value);
							goto mλIn131;
						}
					MλFailed(cursor.c.Value);
				}
			if ((mλj121 & (1 << 5)) == 0)
				{
					mλj121 |= 1 << 5;
					if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._MODULUSASSGN, this))
						{
							MλMatched(cursor.c.Value);
							goto mλIn131;
						}
					MλFailed(cursor.c.Value);
				}
			if ((mλj121 & (1 << 6)) == 0)
				{
					mλj121 |= 1 << 6;
					if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._MULTIPLYASSGN, this))
						{
							MλMatched(cursor.c.Value);
							goto mλIn131;
						}
					MλFailed(cursor.c.Value);
				}
			if ((mλj121 & (1 << 7)) == 0)
				{
					mλj121 |= 1 << 7;
					if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._SUBTRACTASSGN, this))
						{
							MλMatched(cursor.c.Value);
							goto mλIn131;
						}
					MλFailed(cursor.c.Value);
				}
			// Reached when the token matched none of the operators. Rollback pairs with the Save
			// made after MoveNext, then the cursor resets to the root index.
			cursor.c.Rollback();
          mλOut122:;
			  cursor.c.Reset(mλl120);
		goto mλOut123;
		mλOut119:;
			cursor.c.SyncParent();
			return result119;
		mλOut123:;
			return null;

		}
		/// <summary>
		/// OR ALTER takes precedence. Only when OrAlter fails is the cursor reset and the base
		/// class's start options tried on the same fragment.
		/// </summary>
		protected override SqlStartOption StartOption(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = new();
			var mλj133 = 0;TSqlOrAlter mλl132 = null;
			TSqlOrAlter localm131 = null;
			if (s.MλAlloc(ref cursor))
				{
					mλj133 = cursor.c.RootIndex;
					cursor.c.Save();
					mλl132 = this.OrAlter(cursor.c.CreateFragment());
						if (mλl132.MλIsFail())
							{
								cursor.c.Rollback();
							}
						else
							{
								cursor.c.Sync();
								cursor.c.Commit();
								localm131 = mλl132;
								goto mλOut134;
							}
				}
			  cursor.c.Reset(mλj133);
			goto mλOut135;
		mλOut134:;
			cursor.c.SyncParent();
			return localm131;
		mλOut135:;
			// The base rule receives the original fragment s, so it starts from the rule's first
			// token.
			return base.StartOption(s);
		}
		/// <summary>
		/// Matches the two consecutive tokens OR and ALTER. If either is missing, the cursor resets
		/// to its start and null is returned.
		/// </summary>
		protected virtual TSqlOrAlter OrAlter(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = new();
			var mλj149 = 0;Token localo146 = null;
			Token localalt147 = null;
			if (s.MλAlloc(ref cursor))
				{
					mλj149 = cursor.c.RootIndex;
					if (cursor.c.MoveNext())
						{
							if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._OR,this)))
								{
									MλFailed(cursor.c.Value);
								}
							else
								{
									MλMatched(cursor.c.Value);
									localo146 = cursor.c.Value;
									if (cursor.c.MoveNext())
										{
											if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._ALTER,this)))
												{
													MλFailed(cursor.c.Value);
												}
											else
												{
													MλMatched(cursor.c.Value);
													localalt147 = cursor.c.Value;
												goto mλOut150;
												}
										}
								}
						}
				}
			  cursor.c.Reset(mλj149);
			goto mλOut145;
		mλOut150:;
			cursor.c.SyncParent();
			// Both matched tokens are passed to CreateOrAlter to build the node.
			return this.CreateOrAlter(localo146, localalt147);
		mλOut145:;
			return null;

		}
	}
}
