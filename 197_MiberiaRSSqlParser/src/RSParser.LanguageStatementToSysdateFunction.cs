/*
 * Adds Redshift-specific statement, type and expression rules on top of the inherited parser
 * grammar. Each rule is written as ordered backtracking alternatives over a token fragment. Every
 * alternative calls MλAlloc for a cursor, records RootIndex, calls Save, hands a child fragment to
 * a sub-rule and tests the result with MλIsFail. On failure it calls Rollback and then Reset to
 * the recorded index before the next alternative. On success it calls Sync, Commit and SyncParent
 * and returns. Overrides fall back to the base rule when no local alternative matches, so the
 * local forms take precedence over inherited ones.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.Sql.Parser;
using Miberia.RS.Sql.Ast;

namespace Miberia.RS.Sql.Parser
{
	// Provides a parser of RedShift code
	public partial class RSParser: PgParser
	{
		/// <summary>
		/// Tries three alternatives in order: a SetClauseQuery followed by Semicolon, then a
		/// labeled statement, then the follow-set Statement overload followed by Semicolon. Because
		/// SetClauseQuery is tried first, input it accepts never reaches the general Statement
		/// path. If every alternative fails, the result is null rather than a base call.
		/// </summary>
		protected override ISqlStatement LanguageStatement(in Fragment<Token> s, FollowSet follow)
		{
			CursorForFragment<Token> cursor = default;
			// start keeps the RootIndex captured at the beginning of the current attempt, so Reset
			// can return there; it stays 0 when MλAlloc returns false.
			int start = 0;
			Fragment<Token> fragment;
			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				ISqlTopLevelStatement query = SetClauseQuery(ref fragment);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(query))
				{
					cursor.c.Rollback();
				}
				else
				{
					// The query is committed and a fresh Save opens the semicolon step, so a
					// Rollback there is paired with this second Save rather than the one taken
					// before the query.
					cursor.c.Sync();
					cursor.c.Commit();

					cursor.c.Save();
					fragment = cursor.c.CreateFragment();
					// The query is cast to ISqlStatement so Semicolon can wrap it together with
					// its terminator, if one is present.
					RSStat terminated = Semicolon(in fragment, (ISqlStatement)query);
					if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(terminated))
					{
						cursor.c.Rollback();
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						cursor.c.SyncParent();
						return terminated;
					}
				}
			}
			// Reached when either step fails or MλAlloc returns false; Reset(start) makes the
			// labeled-statement alternative begin from the same index as this one.
			cursor.c.Reset(start);

			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				// A labeled statement is returned as is, with no Semicolon step after it.
				SqlBaseLabeledStat labeled = LabeledStat(ref fragment);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(labeled))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return labeled;
				}
			}
			cursor.c.Reset(start);

			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				// The follow set is passed on only in this alternative.
				ISqlStatement statement = Statement(ref fragment, follow);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(statement))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();

					cursor.c.Save();
					fragment = cursor.c.CreateFragment();
					RSStat terminated = Semicolon(in fragment, statement);
					if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(terminated))
					{
						cursor.c.Rollback();
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						cursor.c.SyncParent();
						return terminated;
					}
				}
			}
			cursor.c.Reset(start);
			return null;
		}
		/// <summary>
		/// Always builds its result through CreateLanguageStatement, and the semicolon is optional.
		/// At the end of the fragment (MoveNext false), found is set and semicolon stays null. A
		/// _SCOLON token is matched and kept. Any other token is reported through MλFailed, found
		/// stays false and Restore is called. For example, a trailing ";" passes that token to
		/// CreateLanguageStatement, while an identifier in that position passes null.
		/// </summary>
		private RSStat Semicolon(in Fragment<Token> s, ISqlStatement stat)
		{
			CursorForFragment<Token> cursor = default;
			Token semicolon = null;
			bool found = false;
			if (s.MλAlloc(ref cursor))
			{
				cursor.c.Save();
				if (!cursor.c.MoveNext())
				{
					found = true;
				}
				else if (ReferenceEquals(cursor.c.Value, null) ? false : cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SCOLON, this, default(RObjectType)))
				{
					this.MλMatched(cursor.c.Value);
					semicolon = cursor.c.Value;
					found = true;
				}
				else
				{
					this.MλFailed(cursor.c.Value);
				}
			}
			if (!found)
			{
				// Also taken when MλAlloc returns false.
				cursor.c.Restore();
			}
			cursor.c.SyncParent();
			return CreateLanguageStatement(stat, semicolon);
		}
		/// <summary>
		/// Tries ResetClause before SetClause. If neither matches, it resets to the recorded index
		/// and delegates to the inherited rule with the same fragment and follow set.
		/// </summary>
		protected override ISqlStatement Statement(in Fragment<Token> s, FollowSet follow)
		{
			CursorForFragment<Token> cursor = default;
			int start = 0;
			Fragment<Token> fragment;
			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				PgSetClause reset = ResetClause(ref fragment);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(reset))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return reset;
				}
			}
			cursor.c.Reset(start);

			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				PgSetClause set = SetClause(ref fragment);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(set))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return set;
				}
			}
			cursor.c.Reset(start);
			return base.Statement(in s, follow);
		}
		/// <summary>
		/// Alternatives in order: AssignStat (only when the first token is an identifier), SHOW
		/// followed by ShowStatement, Unload, CancelCommand, ResetClause, SetClause, and finally
		/// the inherited rule. isNested is used only in that final base call.
		/// </summary>
		protected override ISqlTopLevelStatement Statement(in Fragment<Token> s, bool isNested)
		{
			// First() peeks at the leading token before any cursor is allocated, so AssignStat is
			// attempted only for input that begins with an _IDENT token.
			Token first = s.First();
			CursorForFragment<Token> cursor = default;
			int start = 0;
			Fragment<Token> fragment;
			if (ReferenceEquals(first, null) ? false : first.MλMatch(Miberia.AnsiSql.Parser.Tokens._IDENT, this, default(RObjectType)))
			{
				this.MλMatched(first);
				if (s.MλAlloc(ref cursor))
				{
					start = cursor.c.RootIndex;
					cursor.c.Save();
					fragment = cursor.c.CreateFragment();
					PgAssignStat assign = AssignStat(ref fragment);
					if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(assign))
					{
						cursor.c.Rollback();
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						cursor.c.SyncParent();
						return assign;
					}
				}
				// Reset is needed only inside this branch, because the else branch allocates no
				// cursor and just reports the mismatch through MλFailed.
				cursor.c.Reset(start);
			}
			else
			{
				this.MλFailed(first);
			}

			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				// SHOW is consumed by MoveNext before Save. The fragment given to ShowStatement
				// therefore starts after SHOW, and the keyword token itself is passed as an
				// argument.
				if (cursor.c.MoveNext())
				{
					if (ReferenceEquals(cursor.c.Value, null) ? false : cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SHOW, this, default(RObjectType)))
					{
						this.MλMatched(cursor.c.Value);
						Token show = cursor.c.Value;
						cursor.c.Save();
						fragment = cursor.c.CreateFragment();
						ISqlTopLevelStatement showStatement = ShowStatement(show, in fragment);
						if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(showStatement))
						{
							cursor.c.Rollback();
						}
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							cursor.c.SyncParent();
							return showStatement;
						}
					}
					else
					{
						this.MλFailed(cursor.c.Value);
					}
				}
			}
			// Reached when the fragment is empty, the token is not SHOW, or ShowStatement fails.
			cursor.c.Reset(start);

			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				RSUnload unload = Unload(in fragment);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(unload))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return unload;
				}
			}
			cursor.c.Reset(start);

			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				RSCancelCommand cancel = CancelCommand(in fragment);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(cancel))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return cancel;
				}
			}
			cursor.c.Reset(start);

			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				PgSetClause reset = ResetClause(ref fragment);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(reset))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return reset;
				}
			}
			cursor.c.Reset(start);

			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				PgSetClause set = SetClause(ref fragment);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(set))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return set;
				}
			}
			cursor.c.Reset(start);
			// Reset(start) precedes the fallback so the inherited rule sees the fragment from the
			// same index as the first local alternative.
			return base.Statement(in s, isNested);
		}
		/// <summary>
		/// Wraps a single alternative, ShowProcedure, and returns null when it fails. Because
		/// ShowProcedure is virtual, derived parsers can change what follows SHOW.
		/// </summary>
		private ISqlTopLevelStatement ShowStatement(Token show, in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default;
			int start = 0;
			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				cursor.c.Save();
				Fragment<Token> fragment = cursor.c.CreateFragment();
				ISqlTopLevelStatement procedure = ShowProcedure(show, in fragment);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(procedure))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return procedure;
				}
			}
			cursor.c.Reset(start);
			return null;
		}
		/// <summary>
		/// Expects a _PROCEDURE token, then Name, then ParameterList, each in its own Save/Commit
		/// step. CreateShowProcedure receives the SHOW and PROCEDURE tokens with the parsed name
		/// and parameters. A failure at any step ends in Reset(start) and a null result.
		/// </summary>
		protected virtual ISqlTopLevelStatement ShowProcedure(Token show, in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default;
			int start = 0;
			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (ReferenceEquals(cursor.c.Value, null) ? false : cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PROCEDURE, this, default(RObjectType)))
					{
						this.MλMatched(cursor.c.Value);
						Token procedure = cursor.c.Value;
						cursor.c.Save();
						Fragment<Token> fragment = cursor.c.CreateFragment();
						SqlName name = Name(ref fragment);
						if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(name))
						{
							cursor.c.Rollback();
						}
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();

							cursor.c.Save();
							fragment = cursor.c.CreateFragment();
							SqlParameterList parameters = ParameterList(ref fragment);
							if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parameters))
							{
								cursor.c.Rollback();
							}
							else
							{
								cursor.c.Sync();
								cursor.c.Commit();
								cursor.c.SyncParent();
								return CreateShowProcedure(show, procedure, name, parameters);
							}
						}
					}
					else
					{
						this.MλFailed(cursor.c.Value);
					}
				}
			}
			cursor.c.Reset(start);
			return null;
		}
		/// <summary>
		/// Accepts one token and checks it in order against _SUPER, _HLLSKETCH and the AnsiSql
		/// _STRING; the matched token is converted by ToSqlTypeAlias. At the end of the fragment,
		/// or for any other token, it resets and defers to the inherited TypeAliasKeyword.
		/// </summary>
		protected override SqlTypeAliasKeywordBase TypeAliasKeyword(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default;
			int start = 0;
			bool matched = false;
			if (!s.MλAlloc(ref cursor))
			{
				cursor.c.Restore();
			}
			else
			{
				start = cursor.c.RootIndex;
				if (!cursor.c.MoveNext())
				{
					cursor.c.Reset(start);
					return base.TypeAliasKeyword(in s);
				}
				cursor.c.Save();
				if (ReferenceEquals(cursor.c.Value, null) ? false : cursor.c.Value.MλMatch(Tokens._SUPER, this, default(RObjectType)))
				{
					this.MλMatched(cursor.c.Value);
					matched = true;
				}
				else
				{
					this.MλFailed(cursor.c.Value);
				}
			}
			if (!matched)
			{
				// Checked only when SUPER did not match, and against the same current token, since
				// MoveNext is not called again.
				if (ReferenceEquals(cursor.c.Value, null) ? false : cursor.c.Value.MλMatch(Tokens._HLLSKETCH, this, default(RObjectType)))
				{
					this.MλMatched(cursor.c.Value);
				}
				else
				{
					this.MλFailed(cursor.c.Value);
					if (ReferenceEquals(cursor.c.Value, null) ? false : cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._STRING, this, default(RObjectType)))
					{
						this.MλMatched(cursor.c.Value);
					}
					else
					{
						this.MλFailed(cursor.c.Value);
						// Rollback and Reset(start) both run before the inherited rule is tried on
						// the original fragment.
						cursor.c.Rollback();
						cursor.c.Reset(start);
						return base.TypeAliasKeyword(in s);
					}
				}
			}
			// keyword is whichever of the three accepted tokens matched.
			Token keyword = cursor.c.Value;
			cursor.c.SyncParent();
			return ToSqlTypeAlias(keyword);
		}
		/// <summary>
		/// Tries ArrayType, then StructType, then the inherited Type, so array and struct forms
		/// take precedence over the base data types.
		/// </summary>
		protected override SqlDataType Type(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default;
			int start = 0;
			Fragment<Token> fragment;
			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				SqlArrayType array = ArrayType(ref fragment);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(array))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return array;
				}
			}
			cursor.c.Reset(start);

			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				SqlStructType structType = StructType(ref fragment);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(structType))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return structType;
				}
			}
			cursor.c.Reset(start);
			return base.Type(in s);
		}
		/// <summary>
		/// Consumes exactly one _SYSDATE token and builds the expression through
		/// CreateSysdateFunction. For an empty fragment or any other token, it calls Reset(start)
		/// and returns null, leaving the caller free to try other expression forms.
		/// </summary>
		protected virtual SqlExpr SysdateFunction(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default;
			int start = 0;
			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (ReferenceEquals(cursor.c.Value, null) ? false : cursor.c.Value.MλMatch(Tokens._SYSDATE, this, default(RObjectType)))
					{
						this.MλMatched(cursor.c.Value);
						Token sysdate = cursor.c.Value;
						cursor.c.SyncParent();
						return CreateSysdateFunction(sysdate);
					}
					else
					{
						this.MλFailed(cursor.c.Value);
					}
				}
			}
			cursor.c.Reset(start);
			return null;
		}
	}
}
