/*
 * Adds cursor-driven parse rules to the ANSI SQL parser for DROP TABLE FUNCTION, DROP TABLE and
 * DROP VIEW, and for parameters introduced by an `_ARROBA` token, each reading a token fragment
 * through a cursor. The DROP rules share one shape: match fixed keyword tokens, try an optional
 * IfNotExists clause under a saved cursor mark, then parse the required names. If the names fail,
 * the rule restores the mark and retries once without the clause, with a bit in a local
 * `alternatives` mask recording that the retry was taken. On success a rule calls SyncParent and
 * passes the matched tokens and nodes to a Create factory method. On failure the two overrides
 * defer to the base SqlParser rule with the original fragment, while the other two rules return
 * null.
 */
namespace Miberia.BQ.Sql.Parser
{

	using global::System;
	using global::System.Collections;
	using global::System.Collections.Generic;
	using global::Zenletia.Common.Tools.Parser;
	using global::Zenletia.Matchine.Runtime;
	using global::Zenletia.Matchine.Runtime.Collections;
	using global::Zenletia.Matchine.Runtime.Matcher;
	using global::Zenletia.Matchine.Runtime.FailTest;
	using global::Zenletia.Parsers.Coco;

	public partial class BQParser : Miberia.AnsiSql.Parser.SqlParser
	{
		/// <summary>
		/// Parses TABLE FUNCTION after an already consumed DROP token, then an optional IfNotExists
		/// clause, then exactly one Name, and returns null on any mismatch. Trace for TABLE
		/// FUNCTION f: both keywords match and IfNotExists fails and is rolled back, so parseName
		/// stays false. The loop's first pass sets bit 0 and restores, and the second pass parses f
		/// and returns.
		/// </summary>
		protected virtual Miberia.BQ.Sql.Ast.BQDropTableFunction DropTableFunction(Token drop, in Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s) {
			Token t = null;
			Token x = null;
			Miberia.AnsiSql.AST.SqlIfNotExists ifNotExists = null;
			Miberia.AnsiSql.AST.SqlIfNotExists ifNotExistsMatch = null;
			Miberia.AnsiSql.AST.SqlName name = null;
			// Value of ifNotExists before the optional clause; the retry path puts it back so a
			// clause matched on the first try is not kept.
			Miberia.AnsiSql.AST.SqlIfNotExists savedIfNotExists = ifNotExists;
			// Bit 0 records that the retry without IfNotExists has been taken; once it is set, a
			// further Name failure ends the rule.
			uint alternatives = 0u;
			CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor = default;
			int rootIndex = 0;
			bool parseName = false;
			global::Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s2;
			if (s.MλAlloc(ref cursor))
			{
				// Kept so every failure exit can reset the cursor to where this rule started,
				// leaving the tokens for whatever is tried next.
				rootIndex = cursor.c.RootIndex;
				if (!cursor.c.MoveNext())
				{
					cursor.c.Reset(rootIndex);
					return null;
				}

				// The current token must be TABLE; a null token, as at the end of the fragment,
				// counts as a mismatch.
				if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default(RObjectType)))
				{
					this.MλFailed(cursor.c.Value);
					cursor.c.Reset(rootIndex);
					return null;
				}

				this.MλMatched(cursor.c.Value);
				t = cursor.c.Value;
				if (!cursor.c.MoveNext())
				{
					cursor.c.Reset(rootIndex);
					return null;
				}

				if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._FUNCTION, this, default(RObjectType)))
				{
					this.MλFailed(cursor.c.Value);
					cursor.c.Reset(rootIndex);
					return null;
				}

				this.MλMatched(cursor.c.Value);
				x = cursor.c.Value;
				// Outer mark just past FUNCTION and before the optional clause; the retry path
				// returns here through Restore.
				cursor.c.Save();
				alternatives &= uint.MaxValue - 1u;
				savedIfNotExists = ifNotExists;
				// Inner mark for the IfNotExists attempt: Rollback discards it on failure, and
				// Sync plus Commit keep the consumed tokens on success.
				cursor.c.Save();
				s2 = cursor.c.CreateFragment();
				ifNotExistsMatch = IfNotExists(ref s2);
				if (AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlIfNotExists>(ifNotExistsMatch))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					ifNotExists = ifNotExistsMatch;
					// Only a matched clause sends the first loop pass straight to the name;
					// otherwise the first pass goes to the retry branch.
					parseName = true;
				}
			}

			// Runs at most twice: once after the optional clause and once after restoring past it.
			while (true)
			{
				if (parseName)
				{
					cursor.c.Save();
					s2 = cursor.c.CreateFragment();
					name = Name(ref s2);
					if (!AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlName>(name))
					{
						cursor.c.Sync();
						cursor.c.Commit();
						cursor.c.SyncParent();
						return CreateDropTableFunction(drop, t, x, ifNotExists, name);
					}

					cursor.c.Rollback();
				}

				// Name failed on the retry too, so both variants are exhausted; the mark is
				// dropped and the cursor reset to the start.
				if ((alternatives & 1u) != 0)
				{
					cursor.c.Rollback();
					cursor.c.Reset(rootIndex);
					return null;
				}

				alternatives |= 1u;
				cursor.c.Restore();
				// Discards any clause matched on the first pass so the retry builds the node
				// without it.
				ifNotExists = savedIfNotExists;
				parseName = true;
			}
		}

		/// <summary>
		/// Parses TABLE, an optional IfNotExists, a comma-separated list of at least one name, then
		/// zero or more DropTableOption items. On any failure it resets the cursor and falls back
		/// to base.DropTableStatement with the original fragment.
		/// </summary>
		protected override Miberia.AnsiSql.AST.SqlDropTableStatement DropTableStatement(Token drop, in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s) {
			Token x = null;
			Miberia.AnsiSql.AST.SqlIfNotExists ifNotExists = null;
			Miberia.AnsiSql.AST.SqlIfNotExists ifNotExistsMatch = null;
			IList<Miberia.AnsiSql.AST.SqlName> names = null;
			IList<Token> commas = null;
			Miberia.AnsiSql.AST.ISqlDropTableOption option = null;
			IList<Miberia.AnsiSql.AST.ISqlDropTableOption> options = null;
			int count = 0;
			Miberia.AnsiSql.AST.SqlIfNotExists savedIfNotExists = ifNotExists;
			uint alternatives = 0u;
			CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor = default;
			int rootIndex = 0;
			bool parseNames = false;
			global::Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s2;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (!cursor.c.MoveNext())
				{
					cursor.c.Reset(rootIndex);
					// Unlike DropTableFunction, a mismatch here defers to the base rule instead of
					// returning null.
					return base.DropTableStatement(drop, s);
				}

				if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default(RObjectType)))
				{
					this.MλFailed(cursor.c.Value);
					cursor.c.Reset(rootIndex);
					return base.DropTableStatement(drop, s);
				}

				this.MλMatched(cursor.c.Value);
				x = cursor.c.Value;
				cursor.c.Save();
				alternatives &= uint.MaxValue - 1u;
				savedIfNotExists = ifNotExists;
				cursor.c.Save();
				s2 = cursor.c.CreateFragment();
				ifNotExistsMatch = IfNotExists(ref s2);
				if (AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlIfNotExists>(ifNotExistsMatch))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					ifNotExists = ifNotExistsMatch;
					parseNames = true;
				}
			}

			while (true)
			{
				if (parseNames)
				{
					cursor.c.Save();
					s2 = cursor.c.CreateFragment();
					// Seq reads from 1 to int.MaxValue names separated by COMMA into names and
					// commas, parsing each with Name(in s3, true) and passing TablesNamesRecovery
					// along for recovery.
					if (!global::Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(base.Seq<Miberia.AnsiSql.AST.SqlName, Miberia.BQ.Sql.Parser.BQParser, Miberia.AnsiSql.AST.SqlSimpleName>(this, ref s2,
						new BaseParser.SequenceElementParser<Miberia.AnsiSql.AST.SqlName, Miberia.BQ.Sql.Parser.BQParser>((Miberia.BQ.Sql.Parser.BQParser p, global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s3) => p.Name(in s3, true)),
						Miberia.AnsiSql.Parser.Tokens._COMMA, global::Miberia.AnsiSql.Parser.SqlParser.TablesNamesRecovery, Miberia.AnsiSql.AST.SqlSimpleName.Factory, ref names, ref commas, false, 1, int.MaxValue)))
					{
						cursor.c.Sync();
						cursor.c.Commit();
						// count starts at the current option total, which is 0 while options is
						// null, and is refreshed after each added option.
						count = ((options == null) ? 0 : options.Count);
						// Greedy: parses options until one fails, and that failed attempt is
						// rolled back so its tokens stay unconsumed. With two options, count ends
						// at 2.
						while (true)
						{
							cursor.c.Save();
							s2 = cursor.c.CreateFragment();
							option = DropTableOption(ref s2);
							if (AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.ISqlDropTableOption>(option))
							{
								cursor.c.Rollback();
								break;
							}

							cursor.c.Sync();
							cursor.c.Commit();
							global::Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref options, option);
							count = ((options == null) ? 0 : options.Count);
						}

						// When no option matched, options is still null and count is 0 here.
						global::Zenletia.Matchine.Runtime.MatcherOps.SetLength<Miberia.AnsiSql.AST.ISqlDropTableOption>(options, count);
						cursor.c.SyncParent();
						return CreateDropTableStatement(drop, x, ifNotExists, names, commas, options);
					}

					cursor.c.Rollback();
				}

				// Names failed on the retry as well, so the cursor is reset and the whole fragment
				// goes to the base rule.
				if ((alternatives & 1u) != 0)
				{
					cursor.c.Rollback();
					cursor.c.Reset(rootIndex);
					return base.DropTableStatement(drop, s);
				}

				alternatives |= 1u;
				cursor.c.Restore();
				ifNotExists = savedIfNotExists;
				parseNames = true;
			}
		}

		/// <summary>
		/// Parses VIEW, an optional IfNotExists, one or more comma-separated names and an optional
		/// DropBehavior. Bit 1 of alternatives guards the IfNotExists retry and bit 0 guards the
		/// DropBehavior fallback. For VIEW v with no behavior, v parses, DropBehavior fails, and
		/// the fallback returns a statement with behavior null.
		/// </summary>
		protected override Miberia.AnsiSql.AST.SqlDropViewStatement DropViewStatement(Token drop, in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s) {
			Token x = null;
			Miberia.AnsiSql.AST.SqlIfNotExists ifNotExists = null;
			Miberia.AnsiSql.AST.SqlIfNotExists ifNotExistsMatch = null;
			IList<Miberia.AnsiSql.AST.SqlName> names = null;
			IList<Token> commas = null;
			Miberia.AnsiSql.AST.SqlDropBehavior behaviorMatch = null;
			Miberia.AnsiSql.AST.SqlDropBehavior behavior = null;
			Miberia.AnsiSql.AST.SqlDropBehavior savedBehavior = behavior;
			Miberia.AnsiSql.AST.SqlIfNotExists savedIfNotExists = ifNotExists;
			uint alternatives = 0u;
			CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor = default;
			int rootIndex = 0;
			bool parseNames = false;
			bool behaviorFailed = false;
			global::Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s2;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (!cursor.c.MoveNext())
				{
					cursor.c.Reset(rootIndex);
					return base.DropViewStatement(drop, s);
				}

				if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._VIEW, this, default(RObjectType)))
				{
					this.MλFailed(cursor.c.Value);
					cursor.c.Reset(rootIndex);
					return base.DropViewStatement(drop, s);
				}

				this.MλMatched(cursor.c.Value);
				x = cursor.c.Value;
				cursor.c.Save();
				// Clears the bit of value 2, which is the IfNotExists retry bit; bit 0 belongs to
				// DropBehavior.
				alternatives &= uint.MaxValue - 2u;
				savedIfNotExists = ifNotExists;
				cursor.c.Save();
				s2 = cursor.c.CreateFragment();
				ifNotExistsMatch = IfNotExists(ref s2);
				if (AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlIfNotExists>(ifNotExistsMatch))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					ifNotExists = ifNotExistsMatch;
					parseNames = true;
				}
			}
			else
			{
				behaviorFailed = true;
			}

			while (true)
			{
				if (parseNames)
				{
					cursor.c.Save();
					s2 = cursor.c.CreateFragment();
					if (!global::Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(base.Seq<Miberia.AnsiSql.AST.SqlName, Miberia.BQ.Sql.Parser.BQParser, Miberia.AnsiSql.AST.SqlSimpleName>(this, ref s2,
						new BaseParser.SequenceElementParser<Miberia.AnsiSql.AST.SqlName, Miberia.BQ.Sql.Parser.BQParser>((Miberia.BQ.Sql.Parser.BQParser p, global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s3) => p.Name(in s3, true)),
						Miberia.AnsiSql.Parser.Tokens._COMMA, global::Miberia.AnsiSql.Parser.SqlParser.ViewNamesRecovery, Miberia.AnsiSql.AST.SqlSimpleName.Factory, ref names, ref commas, false, 1, int.MaxValue)))
					{
						cursor.c.Sync();
						cursor.c.Commit();
						// Outer mark for the optional DropBehavior; the fallback restores to here
						// so a failed behavior consumes no tokens.
						cursor.c.Save();
						alternatives &= uint.MaxValue - 1u;
						savedBehavior = behavior;
						cursor.c.Save();
						s2 = cursor.c.CreateFragment();
						behaviorMatch = DropBehavior(ref s2);
						if (!AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlDropBehavior>(behaviorMatch))
						{
							cursor.c.Sync();
							cursor.c.Commit();
							behavior = behaviorMatch;
							cursor.c.SyncParent();
							return CreateDropViewStatement(drop, x, ifNotExists, names, commas, behavior);
						}

						cursor.c.Rollback();
						// Routes to the fallback below, which still returns a statement without a
						// behavior instead of failing the whole rule.
						behaviorFailed = true;
					}
					else
					{
						cursor.c.Rollback();
					}
				}

				if (behaviorFailed)
				{
					// On the first pass only, the rule restores past the failed behavior and
					// builds the statement from the names alone.
					if ((alternatives & 1u) == 0)
					{
						alternatives |= 1u;
						cursor.c.Restore();
						behavior = savedBehavior;
						cursor.c.SyncParent();
						return CreateDropViewStatement(drop, x, ifNotExists, names, commas, behavior);
					}

					cursor.c.Rollback();
					behaviorFailed = false;
				}

				// Bit 1 set means the names already failed both with and without IfNotExists.
				if ((alternatives & 2u) != 0)
				{
					cursor.c.Rollback();
					cursor.c.Reset(rootIndex);
					return base.DropViewStatement(drop, s);
				}

				alternatives |= 2u;
				cursor.c.Restore();
				ifNotExists = savedIfNotExists;
				parseNames = true;
			}
		}

		/// <summary>
		/// Parses an `_ARROBA` token followed by an IDENT or a BTICKIDENT token and builds the node
		/// from both. It returns null with the cursor reset when either part is missing.
		/// </summary>
		protected virtual Miberia.AnsiSql.AST.SqlExprName NamedParameter(in Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s) {
			Token t = null;
			Token x = null;
			uint alternatives = 0u;
			CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor = default;
			int rootIndex = 0;
			bool identMatched = false;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (!cursor.c.MoveNext())
				{
					cursor.c.Reset(rootIndex);
					return null;
				}

				if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ARROBA, this, default(RObjectType)))
				{
					this.MλFailed(cursor.c.Value);
					cursor.c.Reset(rootIndex);
					return null;
				}

				this.MλMatched(cursor.c.Value);
				t = cursor.c.Value;
				if (!cursor.c.MoveNext())
				{
					cursor.c.Reset(rootIndex);
					return null;
				}

				// Mark taken before testing the second token; the failure exit rolls it back.
				cursor.c.Save();
				alternatives &= uint.MaxValue - 1u;
				// The IDENT test does not advance the cursor, so the BTICKIDENT alternative below
				// checks the same token.
				if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._IDENT, this, default(RObjectType)))
				{
					this.MλMatched(cursor.c.Value);
					identMatched = true;
				}
				else
				{
					this.MλFailed(cursor.c.Value);
				}
			}
			else
			{
				cursor.c.Restore();
			}

			if (!identMatched)
			{
				bool backtickMatched = false;
				// Bit 0 makes sure the BTICKIDENT alternative is tried at most once.
				if ((alternatives & 1u) == 0)
				{
					alternatives |= 1u;
					if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._BTICKIDENT, this, default(RObjectType)))
					{
						this.MλMatched(cursor.c.Value);
						backtickMatched = true;
					}
					else
					{
						this.MλFailed(cursor.c.Value);
					}
				}

				if (!backtickMatched)
				{
					cursor.c.Rollback();
					cursor.c.Reset(rootIndex);
					return null;
				}
			}

			// The current token is whichever of IDENT or BTICKIDENT matched; it is passed to
			// CreateNamedParameter together with the `_ARROBA` token held in t.
			x = cursor.c.Value;
			cursor.c.SyncParent();
			return CreateNamedParameter(t, x);
		}
	}
}
