/*
 * Parses a group of SQL rules over a token fragment: a view's WITH CHECK OPTION clause, a
 * parenthesized column name list, DROP and ALTER statements, and the ALTER VIEW, ALTER TABLE and
 * ALTER TYPE forms. Each rule returns an AST node or null. Each rule allocates a cursor on its
 * fragment, keeps the root index, tests keyword tokens one at a time, and hands sub-fragments to
 * other rules between a Save and either Sync plus Commit or Rollback. Success paths call
 * SyncParent before a Create… or factory call, and failure paths call Reset with the kept index.
 * Alternatives are tried in order and the first success wins, while optional parts are retried
 * under bit flags in field.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.Collections.Immutable;
using AnyTypeFailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailTest = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using Tokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.AnsiSql.Parser
{
	/// <summary>
	/// Parser for SQL
	/// </summary>
	public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
	{

		/// <summary>
		/// Matches WITH, an optional CASCADED or LOCAL, then CHECK OPTION, and passes null for the
		/// optional token when it is absent. Bit 2 of field marks that the attempt without the
		/// optional token has started, and bit 1 marks that LOCAL has been tested. Each bit is only
		/// ever set, so the method makes at most three attempts. For "WITH CHECK OPTION", CASCADED
		/// and LOCAL both fail on CHECK, bit 2 is set, the cursor is restored, and CHECK then
		/// OPTION match with cascadedOrLocal null.
		/// </summary>
		protected virtual ISqlViewOption ViewWith(in Fragment<Token> s) {
			CursorForFragment<Token> c = default;
			uint field = 0;
			int parentIndex = 0;
			
			Token with = null;
			Token cascadedOrLocal = null;
			Token check = null;
			Token option = null;

			// Holds the empty value that cascadedOrLocal is reset to when the no-optional-token
			// attempt begins, which clears a CASCADED or LOCAL stored by an earlier attempt.
			Token cascadedOrLocalmax = cascadedOrLocal;

			
			// If the fragment cannot be allocated, there is nothing to match, so the rule
			// returns null.
			if (!s.MλAlloc(ref c)) goto end;
			parentIndex = c.c.RootIndex;
			
			// "with" _
			if (!c.c.MoveNext())
			{
				goto exit;
			}

			if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._WITH, this, default))
			{
				MλFailed(c.c.Value);
				goto exit;
			}

			MλMatched(c.c.Value);
			with = c.c.Value;
			// Marks the position just after WITH; each Restore below returns here so the next
			// alternative starts from the same token.
			c.c.Save();

			// Nothing follows WITH, so the rule goes straight to the no-optional-token attempt;
			// the CHECK test there fails too, and retry rolls back because bit 2 is set.
			if (!c.c.MoveNext())
			{
				c.c.Restore();
				field |= 2u;
				goto cascadedOrLocalCheck;
			}
			// A token exists, so both bits are cleared and the CASCADED, LOCAL and empty choices
			// are all still open.
			field &= ~2u;
			cascadedOrLocalmax = cascadedOrLocal;
			field &= ~1u;

			if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._CASCADED, this, default))
			{
				MλFailed(c.c.Value);
				// The cursor is not moved, so LOCAL is tested against the same token that failed
				// as CASCADED.
				goto matchedLocal;
			}

			MλMatched(c.c.Value);

			// Shared landing point for CASCADED and LOCAL: the current token becomes the optional
			// token.
			matchedCascaded:
				cascadedOrLocal = c.c.Value;

			// Also the entry for the no-optional-token attempt, where MoveNext reads CHECK from
			// the token right after WITH.
			cascadedOrLocalCheck:
				if (c.c.MoveNext())
				{
					// check_
					if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._CHECK, this, default))
					{
						MλFailed(c.c.Value);
					}
					else
					{
						MλMatched(c.c.Value);
						check = c.c.Value;
						if (c.c.MoveNext())
						{
							// option_
							if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._OPTION, this, default))
							{
								MλFailed(c.c.Value);
							}
							else
							{
								MλMatched(c.c.Value);
								option = c.c.Value;
								goto CreateWithOption;
							}
						}
					}
				}

			// Reached whenever CHECK or OPTION fails. With bit 2 set, every choice has been tried,
			// so the saved state is rolled back and the rule fails.
			retry:
				if ((field & 2u) != 0)
				{
					c.c.Rollback();
					goto exit;
				}
				c.c.Restore();

			matchedLocal:
				if ((field & 1u) == 0)
				{
					field |= 1u;
					// Bit 1 is set before the test, so a failing LOCAL is never tried a second
					// time.
					if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._LOCAL, this, default))
					{
						MλMatched(c.c.Value);
						goto matchedCascaded;
					}
					MλFailed(c.c.Value);
				}

				// The last choice: drop the optional token, return to just after WITH and test
				// CHECK OPTION again.
				if ((field & 2u) == 0)
				{
					field |= 2u;
					c.c.Restore();
					cascadedOrLocal = cascadedOrLocalmax;
					goto cascadedOrLocalCheck;
				}

				// Every choice has failed, so the saved state is rolled back before the reset at
				// exit.
				c.c.Rollback();

			exit:
				c.c.Reset(parentIndex);
				goto end;

			CreateWithOption:	
				c.c.SyncParent();
				// WITH, CHECK and OPTION always hold tokens here; cascadedOrLocal is null unless
				// CASCADED or LOCAL matched.
				return CreateViewWith(with, cascadedOrLocal, check, option);

			end:
			
			return null;

		}
		
		/// <summary>
		/// Matches "(", one or more ColumnNameOptions separated by commas, then ")". It passes the
		/// names, the separator tokens and both parentheses to CreateColumnNameList.
		/// </summary>
		protected virtual SqlColumnNameList ColumnNameList(in Fragment<Token> s) {
			CursorForFragment<Token> c = default;

			int parentIndex = 0;
			
			Token lpar = null;
			IList<SqlName> ColumnNameOptions = null;			
			IList<Token> separators = null;
			Token rpar = null;

			if (s.MλAlloc(ref c))
			{
				parentIndex = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default))
					{
						MλFailed(c.c.Value);
					}
					else
					{
						MλMatched(c.c.Value);
						lpar = c.c.Value;
						c.c.Save();
						Fragment<Token> f = c.c.CreateFragment();
						// The list needs at least 1 item and has no practical upper bound.
						// ColumnDefinitionRecovery and SqlSimpleName.Factory are passed for items
						// that fail to parse; the names fill ColumnNameOptions and the comma
						// tokens fill separators.
						if (NullableFailTest.MλIsFail<bool>(Seq<SqlName, SqlParser, SqlSimpleName>(this, ref f, (p, s2) => p.ColumnNameOptions(in s2), Tokens._COMMA, ColumnDefinitionRecovery, SqlSimpleName.Factory, ref ColumnNameOptions, ref separators, false, 1, int.MaxValue)))
						{
							// Only a failed list is rolled back; a missing ")" after a committed
							// list skips the rollback and goes straight to the reset at end.
							goto fail;
						}
						c.c.Sync();
						c.c.Commit();
					
						if (c.c.MoveNext())
						{
							if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default))
							{
								MλFailed(c.c.Value);
							}
							else
							{
								MλMatched(c.c.Value);
								rpar = c.c.Value;
								goto CreateColumnNameList;
							}
						}
					}
				}
			}

			end:
				c.c.Reset(parentIndex);
				goto exit;

			fail:
				c.c.Rollback();
				goto end;

			CreateColumnNameList:
				c.c.SyncParent();
				return CreateColumnNameList(lpar, ColumnNameOptions, separators, rpar);

			exit:
			
			return null;
		}
		
		/// <summary>
		/// A single-alternative rule that returns whatever Name parses from the fragment, or null
		/// when Name fails.
		/// </summary>
		protected virtual SqlName ColumnNameOptions(in Fragment<Token> s) {
			CursorForFragment<Token> c = default;

			int parentIndex = 0;
			SqlName SqlName = null;
			SqlName Uniontemp1 = null;
			SqlName Uniontemp0 = Uniontemp1;

			if (s.MλAlloc(ref c))
			{
				parentIndex = c.c.RootIndex;
				c.c.Save();
				{ Fragment<Token> f = c.c.CreateFragment();
				SqlName = Name(in f); }
				if (AnyTypeFailTest.MλIsFail(SqlName))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					Uniontemp0 = SqlName;
					goto Union1;
				}
			}

			c.c.Reset(parentIndex);
			goto exit;
		
			Union1:
				c.c.SyncParent();
				return Uniontemp0;

			exit:
			
			return null;
		}
		
		/// <summary>
		/// Tries DROP followed by DropStatement, then ALTER followed by AlterStatement. The matched
		/// keyword token is passed into the sub-rule, which parses only the tokens after it.
		/// </summary>
		protected virtual SqlDataDefinitionLanguage ManipulationQuery(in Fragment<Token> s) {
			CursorForFragment<Token> c = default;
			int parentIndex = 0;
			Token drop = null;
			SqlDataDefinitionLanguage DropStatement = null;
			SqlDataDefinitionLanguage Uniontemp1 = null;
			SqlDataDefinitionLanguage Uniontemp0 = Uniontemp1;

			if (s.MλAlloc(ref c))
			{
				parentIndex = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._DROP, this, default))
					{
						MλFailed(c.c.Value);
					}
					else
					{
						MλMatched(c.c.Value);
						drop = c.c.Value;
						c.c.Save();
						{ var temp = drop;
					var f = c.c.CreateFragment();
					DropStatement = this.DropStatement(temp, in f); }
					if (AnyTypeFailTest.MλIsFail(DropStatement))
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						Uniontemp0 = DropStatement;
						goto Union1;
					}
					}
				}
			}
		// The second alternative allocates a fresh cursor from the same fragment s, so ALTER is
		// tested on the same first token that failed as DROP.
		c.c.Reset(parentIndex);
		goto Union2;
		Union1:
		c.c.SyncParent();
		return Uniontemp0;
		Union2:
		Token alter = null;
		SqlAlterStatement AlterStatement = null;
		SqlAlterStatement Uniontemp4 = null;
		SqlAlterStatement Uniontemp3 = Uniontemp4;

		if (s.MλAlloc(ref c))
		{
			parentIndex = c.c.RootIndex;
			if (c.c.MoveNext())
			{
				if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._ALTER, this, default))
				{
					MλFailed(c.c.Value);
				}
				else
				{
					MλMatched(c.c.Value);
					alter = c.c.Value;
					c.c.Save();
					{ var temp = alter;
				var f = c.c.CreateFragment();
				AlterStatement = this.AlterStatement(temp, in f); }
				if (AnyTypeFailTest.MλIsFail(AlterStatement))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					Uniontemp3 = AlterStatement;
					goto Union3;
				}
				}
			}
		}
		c.c.Reset(parentIndex);
		// Both alternatives failed, so null is returned.
		goto exit;
		Union3:
			c.c.SyncParent();
			return Uniontemp3;

		exit:
		
		return null;
		}
		
		/// <summary>
		/// Called after ALTER has been consumed. It tries TABLE, VIEW, routine, sequence, TYPE and
		/// role forms in that order, each on a fresh cursor over the same fragment, and returns the
		/// first that succeeds.
		/// </summary>
		protected virtual SqlAlterStatement AlterStatement(Token alter, in Fragment<Token> s) {
			CursorForFragment<Token> c = default;
			int parentIndex = 0;
			SqlAlterTableStatement AlterTableStatement = null;
			SqlAlterTableStatement Uniontemp3 = null;
			SqlAlterTableStatement Uniontemp2 = Uniontemp3;

			if (s.MλAlloc(ref c))
			{
				parentIndex = c.c.RootIndex;
				c.c.Save();
				{ var temp0 = alter;
				var f = c.c.CreateFragment();
				AlterTableStatement = this.AlterTableStatement(temp0, in f); }
				if (AnyTypeFailTest.MλIsFail(AlterTableStatement))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					Uniontemp2 = AlterTableStatement;
					goto Union2;
				}
			}
		c.c.Reset(parentIndex);
		goto Union4;
		Union2:
		c.c.SyncParent();
		return Uniontemp2;
		Union4:
		SqlAlterViewStatement AlterViewStatement = null;
		SqlAlterViewStatement Uniontemp6 = null;
		SqlAlterViewStatement Uniontemp5 = Uniontemp6;

		if (s.MλAlloc(ref c))
		{
			parentIndex = c.c.RootIndex;
			c.c.Save();
			{ var temp0 = alter;
				var f = c.c.CreateFragment();
				AlterViewStatement = AlterView(temp0, in f); }
			if (AnyTypeFailTest.MλIsFail(AlterViewStatement))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				Uniontemp5 = AlterViewStatement;
				goto Union5;
			}
		}
		c.c.Reset(parentIndex);
		goto Union6;
		Union5:
		c.c.SyncParent();
		return Uniontemp5;
		Union6:
		SqlAlterRoutineStatement AlterRoutineStatement = null;
		SqlAlterRoutineStatement Uniontemp8 = null;
		SqlAlterRoutineStatement Uniontemp7 = Uniontemp8;

		if (s.MλAlloc(ref c))
		{
			parentIndex = c.c.RootIndex;
			c.c.Save();
			{ var temp0 = alter;
				var f = c.c.CreateFragment();
				AlterRoutineStatement = this.AlterRoutineStatement(temp0, in f); }
			if (AnyTypeFailTest.MλIsFail(AlterRoutineStatement))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				Uniontemp7 = AlterRoutineStatement;
				goto Union7;
			}
		}
		c.c.Reset(parentIndex);
		goto Union8;
		Union7:
		c.c.SyncParent();
		return Uniontemp7;
		Union8:
		SqlAlterSequenceStatement AlterSequenceStatement = null;
		SqlAlterSequenceStatement Uniontemp10 = null;
		SqlAlterSequenceStatement Uniontemp9 = Uniontemp10;

		if (s.MλAlloc(ref c))
		{
			parentIndex = c.c.RootIndex;
			c.c.Save();
			{ var temp0 = alter;
				var f = c.c.CreateFragment();
				AlterSequenceStatement = this.AlterSequenceStatement(temp0, in f); }
			if (AnyTypeFailTest.MλIsFail(AlterSequenceStatement))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				Uniontemp9 = AlterSequenceStatement;
				goto Union9;
			}
		}
		c.c.Reset(parentIndex);
		goto Union10;
		Union9:
		c.c.SyncParent();
		return Uniontemp9;
		Union10:
		SqlAlterTypeStatement AlterTypeStatement = null;
		SqlAlterTypeStatement Uniontemp12 = null;
		SqlAlterTypeStatement Uniontemp11 = Uniontemp12;

		if (s.MλAlloc(ref c))
		{
			parentIndex = c.c.RootIndex;
			c.c.Save();
			{ var temp0 = alter;
				var f = c.c.CreateFragment();
				AlterTypeStatement = this.AlterTypeStatement(temp0, in f); }
			if (AnyTypeFailTest.MλIsFail(AlterTypeStatement))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				Uniontemp11 = AlterTypeStatement;
				goto Union11;
			}
		}
		c.c.Reset(parentIndex);
		goto Union12;
		Union11:
		c.c.SyncParent();
		return Uniontemp11;
		Union12:
		SqlAlterRole AlterRoleStatement = null;
		SqlAlterRole Uniontemp14 = null;
		SqlAlterRole Uniontemp13 = Uniontemp14;

		if (s.MλAlloc(ref c))
		{
			parentIndex = c.c.RootIndex;
			c.c.Save();
			{ var temp0 = alter;
				var f = c.c.CreateFragment();
				AlterRoleStatement = this.AlterRoleStatement(temp0, in f); }
			if (AnyTypeFailTest.MλIsFail(AlterRoleStatement))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				Uniontemp13 = AlterRoleStatement;
				goto Union13;
			}
		}
		c.c.Reset(parentIndex);
		// If all six forms fail, control falls to recovery instead of returning null at once.
		goto Recovery;
		Union13:
		c.c.SyncParent();
		return Uniontemp13;
		Recovery:
		SqlAlterTableStatement recoveryTemp1 = null;
		// TryRecover gets the ALTER token, the whole fragment, AlterStatementRecovery and the
		// ALTER TABLE node factory, so a recovered result is typed as an ALTER TABLE statement.
		// Null is returned only when recovery also fails.
		recoveryTemp1 = TryRecover(alter, in s, AlterStatementRecovery, SqlAlterTableStatement.Factory);
		if (!AnyTypeFailTest.MλIsFail(recoveryTemp1))
		{
			return recoveryTemp1;
		}

		return null;
		}
		
		/// <summary>
		/// Matches VIEW, an optional IfNotExists, a Name and AlterViewOptions, and builds the node
		/// from the ALTER token passed in. Bit 1 of field records that the attempt without
		/// IfNotExists has started; each bit is only set, so the rule makes at most two attempts.
		/// </summary>
		protected virtual SqlAlterViewStatement AlterView(Token alter, in Fragment<Token> s) {
			CursorForFragment<Token> c = default;
			uint field = 0;
			int parentIndex = 0;
			
			Token view = null;
			SqlIfNotExists Uniontemp2 = null;
			SqlIfNotExists Uniontemp1 = null;
			SqlIfNotExists Uniontemp0 = Uniontemp1;			
			SqlIfNotExists t1__group_0 = Uniontemp0;
			SqlName Name = null;
			SqlName temp12 = null;
			ISqlAlterViewOption temp14 = null;
			ISqlAlterViewOption temp13 = null;


			// If allocation fails, there is nothing to match, so the rule returns null.
			if (!s.MλAlloc(ref c)) goto end;
			parentIndex = c.c.RootIndex;
			
			// "view" _
			if (!c.c.MoveNext())
			{
				goto exit;
			}

			if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._VIEW, this, default))
			{
				MλFailed(c.c.Value);
				goto exit;
			}

			MλMatched(c.c.Value);
			view = c.c.Value;
			// The first Save marks the point after VIEW for Restore on retry; the second brackets
			// the IfNotExists sub-parse alone.
			c.c.Save();

			field &= ~1u;
			// Keeps the empty value for the group, so the retry can clear an IfNotExists result
			// from the first attempt.
			t1__group_0 = Uniontemp0;
			c.c.Save();
			{ var f = c.c.CreateFragment();
			Uniontemp2 = IfNotExists(in f); }
			if (AnyTypeFailTest.MλIsFail(Uniontemp2))
			{
				// A failed IfNotExists is rolled back and retry goes straight to Name without it.
				c.c.Rollback();
				goto retry;
			}
			c.c.Sync();
			c.c.Commit();
			Uniontemp0 = Uniontemp2;

			// Reached directly after a matched IfNotExists, and from retry without one.
			Union1:
				c.c.Save();
				{ var f = c.c.CreateFragment();
				Name = this.Name(in f); }
				if (AnyTypeFailTest.MλIsFail(Name))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					temp12 = Name;
					c.c.Save();
					{ var f = c.c.CreateFragment();
				temp14 = AlterViewOptions(in f); }
					if (AnyTypeFailTest.MλIsFail(temp14))
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						temp13 = temp14;
						goto Union9;
					}
				}

			// Reached when IfNotExists, Name or AlterViewOptions fails. The first time, it
			// restores to after VIEW and tries again with no IfNotExists; the second time, the
			// rule fails.
			retry:
				if ((field & 1) == 0)
				{
					field |= 1u;					
					c.c.Restore();
					Uniontemp0 = t1__group_0;	
					goto Union1;
				}

				c.c.Rollback();				

			exit:
				c.c.Reset(parentIndex);
				goto end;

			Union9:

				c.c.SyncParent();
				// Uniontemp0 is null when the view was matched without IfNotExists.
				return CreateAlterView(alter, view, Uniontemp0, temp12, temp13);

			end:

			return null;
		}
		
		/// <summary>
		/// Matches TABLE, a Name, then as many AlterTableAction items as parse in a row, and needs
		/// at least one. Bit 1 of field records that one or more actions matched.
		/// </summary>
		protected virtual SqlAlterTableStatement AlterTableStatement(Token alter, in Fragment<Token> s) {
			CursorForFragment<Token> c = default;
			uint field = 0;
			int parentIndex = 0;
			Token table = null;
			SqlName t1 = null;
			SqlName Name = null;
			SqlAlterTableAction t2 = null;
			SqlAlterTableAction AlterTableAction = null;
			IList<SqlAlterTableAction> alter_table_inner_1 = null;
			int temp16 = 0;

			if (s.MλAlloc(ref c))
			{
				parentIndex = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._TABLE, this, default))
					{
						MλFailed(c.c.Value);
					}
					else
					{
						MλMatched(c.c.Value);
						table = c.c.Value;
						c.c.Save();
						{ var f = c.c.CreateFragment();
					Name = this.Name(in f); }
					if (AnyTypeFailTest.MλIsFail(Name))
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						t1 = Name;
						// Clears bit 1 of field; the constant equals ~1u.
						field &= 4294967294u;
						// temp16 tracks the list length after the last committed action; a null
						// list counts as 0.
						temp16 = alter_table_inner_1 == null ? 0 : alter_table_inner_1.Count;
						for (; ;)
						{
							// Each pass saves first, so a failing action rolls back only its own
							// tokens, and the loop stops with the actions already kept.
							c.c.Save();
							{ var f = c.c.CreateFragment();
								AlterTableAction = this.AlterTableAction(in f); }
							if (AnyTypeFailTest.MλIsFail(AlterTableAction))
							{
								c.c.Rollback();
								break;
							}
							else
							{
								c.c.Sync();
								c.c.Commit();
								t2 = AlterTableAction;
								// Appends the action to alter_table_inner_1, which starts as null.
								MatcherOps.AddBinding<SqlAlterTableAction, SqlAlterTableAction>(ref alter_table_inner_1, t2);
								field |= 1u;
								temp16 = alter_table_inner_1 == null ? 0 : alter_table_inner_1.Count;
								continue;
							}
						}
						// Zero actions leaves bit 1 clear, so control falls to the reset and null
						// is returned. Otherwise SetLength trims the list to the count recorded
						// after the last success.
						if ((field & 1) != 0)
						{
							MatcherOps.SetLength(alter_table_inner_1, temp16);
							goto Union2;
						}
					}
					}
				}
			}

				c.c.Reset(parentIndex);
				goto exit;

			Union2:

			c.c.SyncParent();
			return CreateAlterTableStatement(alter, table, t1, alter_table_inner_1);

				exit:

			return null;
		}
		
		/// <summary>
		/// Matches TYPE, a Name, then one or more AlterTypeAction items separated by commas, and
		/// passes the actions and the comma tokens separately to CreateAlterTypeStatement.
		/// </summary>
		protected virtual SqlAlterTypeStatement AlterTypeStatement(Token alter, in Fragment<Token> s) {
			CursorForFragment<Token> c = default;
			int parentIndex = 0;
			Token type = null;
			SqlName t1 = null;
			SqlName Name = null;
			IList<ISqlAlterStatementAction> t2__separated_0 = null;
			IList<Token> t2__separated_1 = null;
			
			if (s.MλAlloc(ref c))
			{
				parentIndex = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._TYPE, this, default))
					{
						MλFailed(c.c.Value);
					}
					else
					{
						MλMatched(c.c.Value);
						type = c.c.Value;
						c.c.Save();
						{ var f = c.c.CreateFragment();
					Name = this.Name(in f); }
					if (AnyTypeFailTest.MλIsFail(Name))
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						t1 = Name;
						c.c.Save();
						{ var f = c.c.CreateFragment();
						// The list must hold at least one action. On success the cursor is kept
						// and the rule goes to build the node; on failure the list is rolled back
						// and the rule falls through to the reset.
						if (!NullableFailTest.MλIsFail<bool>(Seq<ISqlAlterStatementAction, SqlParser>(this, ref f, (p, s2) => p.AlterTypeAction(in s2), Tokens._COMMA, ref t2__separated_0, ref t2__separated_1, false, 1, int.MaxValue))) { c.c.Sync(); c.c.Commit(); goto Union3; } else { c.c.Rollback(); } }
					}
					}
				}
			}

			c.c.Reset(parentIndex);
			goto exit;

			Union3:
			c.c.SyncParent();
			return CreateAlterTypeStatement(alter, type, t1, t2__separated_0, t2__separated_1);

			exit:
			
			return null;
		}
	}
}
