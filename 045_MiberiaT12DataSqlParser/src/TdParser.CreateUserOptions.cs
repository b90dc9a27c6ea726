/*
 * Parses user option clauses from a token stream by ordered choice. CreateUserFirstOption and
 * CreateUserLastOption each try a fixed list of sub-parsers and return the first result that does
 * not fail, and CreateUserLastOptions gathers comma-separated CreateUserLastOption results into
 * one node. Every attempt follows the same cursor protocol: allocate a cursor over the incoming
 * fragment, record its RootIndex, Save, and parse. On success the code calls Sync, Commit and
 * SyncParent before returning; on failure it calls Rollback and then Reset to the recorded start,
 * so the next alternative begins at the same token. Startup and Collation match keywords directly
 * with MλMatch, report each token through MλMatched or MλFailed, and build their nodes with
 * Create* factory methods.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using AnyMatch = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableMatch = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.T12Data.Sql.Parser
{ 
	public partial class TdParser : SqlParser
	{
		/// <summary>
		/// Ordered choice over eleven option parsers, from Startup through DefaultJournalTable. The
		/// first parser that does not fail wins, so input that two parsers could both accept always
		/// goes to the earlier one. Reordering the blocks below changes which node is produced.
		/// </summary>
		protected TdOption CreateUserFirstOption(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int start = 0;
			Fragment<Token> fragment;

			// Each attempt allocates a fresh cursor from s. If allocation fails, the attempt is
			// skipped and only the Reset after the block runs.
			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				// Save marks the point that Rollback returns to if the sub-parser consumes some
				// tokens and then fails.
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				TdStartup startup = Startup(in fragment);
				if (AnyMatch.MλIsFail(startup))
				{
					cursor.c.Rollback();
				}
				else
				{
					// Success path: Sync, Commit and then SyncParent run in this order before the
					// node is handed back.
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return startup;
				}
			}
			// Reset to the recorded RootIndex so DatabaseTemporary is tried on exactly the tokens
			// Startup saw. Every later block repeats this step.
			cursor.c.Reset(start);

			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				TdDatabaseTemporary databaseTemporary = DatabaseTemporary(in fragment);
				if (AnyMatch.MλIsFail(databaseTemporary))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return databaseTemporary;
				}
			}
			cursor.c.Reset(start);

			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				TdSpool spool = Spool(in fragment);
				if (AnyMatch.MλIsFail(spool))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return spool;
				}
			}
			cursor.c.Reset(start);

			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				TdDefaultDatabase defaultDatabase = DefaultDatabase(in fragment);
				if (AnyMatch.MλIsFail(defaultDatabase))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return defaultDatabase;
				}
			}
			cursor.c.Reset(start);

			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				TdCollation collation = Collation(in fragment);
				if (AnyMatch.MλIsFail(collation))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return collation;
				}
			}
			cursor.c.Reset(start);

			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				TdAccount account = Account(in fragment);
				if (AnyMatch.MλIsFail(account))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return account;
				}
			}
			cursor.c.Reset(start);

			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				TdDefaultMap defaultMap = DefaultMap(in fragment);
				if (AnyMatch.MλIsFail(defaultMap))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return defaultMap;
				}
			}
			cursor.c.Reset(start);

			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				TdFallbackOption fallbackOption = FallbackOption(in fragment);
				if (AnyMatch.MλIsFail(fallbackOption))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return fallbackOption;
				}
			}
			cursor.c.Reset(start);

			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				TdJournal journal = Journal(in fragment);
				if (AnyMatch.MλIsFail(journal))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return journal;
				}
			}
			cursor.c.Reset(start);

			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				TdAfterJournal afterJournal = AfterJournal(in fragment);
				if (AnyMatch.MλIsFail(afterJournal))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return afterJournal;
				}
			}
			cursor.c.Reset(start);

			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				TdDefaultJournalTable defaultJournalTable = DefaultJournalTable(in fragment);
				if (AnyMatch.MλIsFail(defaultJournalTable))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return defaultJournalTable;
				}
			}
			cursor.c.Reset(start);

			// Null signals that none of the eleven alternatives matched at this position.
			return null;
		}

		/// <summary>
		/// Matches the sequence STARTUP, '=', literal expression. It builds a TdStartup from the
		/// two keyword tokens and the parsed literal. Any missing or mismatched piece resets the
		/// cursor and yields null.
		/// </summary>
		TdStartup Startup(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int start = 0;
			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					Token value = cursor.c.Value;
					// A null token or a token that is not STARTUP fails this parser. MλFailed
					// receives the token that was actually seen.
					if (value is null || !value.MλMatch<RObjectType>(Tokens._STARTUP, this, default(RObjectType)))
					{
						this.MλFailed(cursor.c.Value);
					}
					else
					{
						this.MλMatched(cursor.c.Value);
						// The keyword token itself is kept so CreateStartup receives the concrete
						// token, not just the fact that it matched.
						Token startupToken = cursor.c.Value;
						if (cursor.c.MoveNext())
						{
							value = cursor.c.Value;
							if (value is null || !value.MλMatch<RObjectType>(AnsiTokens._EQ, this, default(RObjectType)))
							{
								this.MλFailed(cursor.c.Value);
							}
							else
							{
								this.MλMatched(cursor.c.Value);
								Token equalsToken = cursor.c.Value;
								// Save is called only after both keywords have matched, so a
								// failed literal rolls back to just after '='. The Reset below
								// then rewinds to the start.
								cursor.c.Save();
								Fragment<Token> literalFragment = cursor.c.CreateFragment();
								// LiteralExpression takes its fragment by ref, unlike the option
								// parsers, which take theirs as in parameters.
								SqlExpr literal = LiteralExpression(ref literalFragment);
								if (AnyMatch.MλIsFail(literal))
								{
									cursor.c.Rollback();
								}
								else
								{
									cursor.c.Sync();
									cursor.c.Commit();
									cursor.c.SyncParent();
									return CreateStartup(startupToken, equalsToken, literal);
								}
							}
						}
					}
				}
			}
			cursor.c.Reset(start);
			return null;
		}

		/// <summary>
		/// Matches COLLATION '=' followed by a single name token. ASCII is tried first, then
		/// CHARSET_COLL, EBCDIC, HOST, JIS_COLL and MULTINATIONAL, in that order. The result is a
		/// TdCollation built from the three tokens.
		/// </summary>
		TdCollation Collation(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			// A bitmask over the five entries of alternatives; bit n set means alternatives[n] has
			// already been tested.
			uint tried = 0u;
			int start = 0;
			Token collationToken = null, equalsToken = null, valueToken = null;
			Token value;
			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				// Each MoveNext failure rewinds to start and returns null, so a truncated
				// COLLATION clause consumes nothing.
				if (!cursor.c.MoveNext())
				{
					cursor.c.Reset(start);
					return null;
				}
				value = cursor.c.Value;
				if (value is null || !value.MλMatch<RObjectType>(AnsiTokens._COLLATION, this, default(RObjectType)))
				{
					this.MλFailed(cursor.c.Value);
					cursor.c.Reset(start);
					return null;
				}
				this.MλMatched(cursor.c.Value);
				collationToken = cursor.c.Value;
				if (!cursor.c.MoveNext())
				{
					cursor.c.Reset(start);
					return null;
				}
				value = cursor.c.Value;
				if (value is null || !value.MλMatch<RObjectType>(AnsiTokens._EQ, this, default(RObjectType)))
				{
					this.MλFailed(cursor.c.Value);
					cursor.c.Reset(start);
					return null;
				}
				this.MλMatched(cursor.c.Value);
				equalsToken = cursor.c.Value;
				// This steps onto the token after '='. That one token is the candidate name for
				// ASCII and for every alternative in the loop.
				if (!cursor.c.MoveNext())
				{
					cursor.c.Reset(start);
					return null;
				}
				// Save marks the name position so the Rollback at the end can return here. The
				// clears that follow reset bits 0 to 4, making every table entry eligible. Since
				// tried starts at zero, the clears leave it unchanged here.
				cursor.c.Save();
				tried &= ~16u;
				tried &= ~8u;
				tried &= ~4u;
				tried &= ~2u;
				tried &= ~1u;

				value = cursor.c.Value;
				// ASCII is tested outside the table. A match returns at once with SyncParent and
				// skips the loop.
				if (!(value is null) && value.MλMatch<RObjectType>(AnsiTokens._ASCII, this, default(RObjectType)))
				{
					this.MλMatched(cursor.c.Value);
					valueToken = cursor.c.Value;
					cursor.c.SyncParent();
					return CreateCollation(collationToken, equalsToken, valueToken);
				}
				this.MλFailed(cursor.c.Value);
			}
			else
			{
				cursor.c.Restore();
			}

			// Order matters: the bit index of each entry is its position in this array.
			int[] alternatives =
			{
				Tokens._CHARSET_COLL,
				Tokens._EBCDIC,
				Tokens._HOST,
				Tokens._JIS_COLL,
				Tokens._MULTINATIONAL
			};
			for (int bit = 0; bit < alternatives.Length; bit++)
			{
				// Example: bit 2 gives flag 4, which selects alternatives[2], HOST. The bit is set
				// before the test, so HOST is checked once in this pass.
				uint flag = 1u << bit;
				if ((tried & flag) == 0u)
				{
					tried |= flag;
					value = cursor.c.Value;
					if (!(value is null) && value.MλMatch<RObjectType>(alternatives[bit], this, default(RObjectType)))
					{
						this.MλMatched(cursor.c.Value);
						valueToken = cursor.c.Value;
						// Only SyncParent runs here, because the name was matched directly on this
						// cursor with no child fragment to commit.
						cursor.c.SyncParent();
						return CreateCollation(collationToken, equalsToken, valueToken);
					}
					this.MλFailed(cursor.c.Value);
				}
			}
			// All six names failed. The cursor goes back to the Save point and then to start, so
			// the caller's next alternative sees COLLATION again.
			cursor.c.Rollback();
			cursor.c.Reset(start);
			return null;
		}

		/// <summary>
		/// Parses zero or more CreateUserLastOption items separated by commas. It wraps them,
		/// together with the separator tokens, in a TdCreateUserLastOptions node.
		/// </summary>
		protected TdCreateUserLastOptions CreateUserLastOptions(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int start = 0;
			IList<TdOption> options = null;
			IList<Token> commas = null;
			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				cursor.c.Save();
				Fragment<Token> listFragment = cursor.c.CreateFragment();
				// Seq fills options and commas by ref. It calls CreateUserLastOption on each
				// element fragment and treats AnsiTokens._COMMA as the separator. Its nullable
				// bool result is tested with NullableMatch.MλIsFail, and only a non-failing result
				// builds the node.
				if (!NullableMatch.MλIsFail<bool>(base.Seq<TdOption, TdParser>(this, ref listFragment,
					new SequenceElementParser<TdOption, TdParser>((TdParser p, Fragment<Token> element) => p.CreateUserLastOption(in element)),
					AnsiTokens._COMMA, ref options, ref commas, false, 0, int.MaxValue)))
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					// The commas are passed along with the options, so the node keeps every
					// separator token as well as the parsed items.
					return CreateCreateUserLastOptions(options, commas);
				}
				// If the list fails, rollback returns to the Save point and the Reset below
				// rewinds to start before null is returned.
				cursor.c.Rollback();
			}
			cursor.c.Reset(start);
			return null;
		}

		/// <summary>
		/// Ordered choice over nine alternatives: TimeZone, Dateform, DefaultCharacterSet,
		/// DefaultRole, Profile, Transform, the DBA keyword, Constraint and ExportWidth. The first
		/// one that does not fail is returned; otherwise the result is null.
		/// </summary>
		protected TdOption CreateUserLastOption(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int start = 0;
			Fragment<Token> fragment;

			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				TdTimeZone timeZone = TimeZone(in fragment);
				if (AnyMatch.MλIsFail(timeZone))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return timeZone;
				}
			}
			// Rewinding here lets Dateform start from the same token TimeZone was given. Every
			// block below depends on the same step.
			cursor.c.Reset(start);

			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				TdDateform dateform = Dateform(in fragment);
				if (AnyMatch.MλIsFail(dateform))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return dateform;
				}
			}
			cursor.c.Reset(start);

			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				TdDefaultCharacterSet defaultCharacterSet = DefaultCharacterSet(in fragment);
				if (AnyMatch.MλIsFail(defaultCharacterSet))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return defaultCharacterSet;
				}
			}
			cursor.c.Reset(start);

			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				TdDefaultRole defaultRole = DefaultRole(in fragment);
				if (AnyMatch.MλIsFail(defaultRole))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return defaultRole;
				}
			}
			cursor.c.Reset(start);

			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				TdProfile profile = Profile(in fragment);
				if (AnyMatch.MλIsFail(profile))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return profile;
				}
			}
			cursor.c.Reset(start);

			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				TdTransform transform = Transform(in fragment);
				if (AnyMatch.MλIsFail(transform))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return transform;
				}
			}
			cursor.c.Reset(start);

			// DBA is a single keyword, so it is matched directly on the cursor without Save or a
			// child fragment. On success only SyncParent runs, and CreateDbaOption wraps the
			// token.
			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					Token value = cursor.c.Value;
					if (value is null || !value.MλMatch<RObjectType>(Tokens._DBA, this, default(RObjectType)))
					{
						this.MλFailed(cursor.c.Value);
					}
					else
					{
						this.MλMatched(cursor.c.Value);
						Token dbaToken = cursor.c.Value;
						cursor.c.SyncParent();
						return CreateDbaOption(dbaToken);
					}
				}
			}
			// After a DBA mismatch, this rewind lets Constraint see the token that failed as DBA.
			cursor.c.Reset(start);

			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				TdConstraint constraint = Constraint(in fragment);
				if (AnyMatch.MλIsFail(constraint))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return constraint;
				}
			}
			cursor.c.Reset(start);

			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				TdExportWidth exportWidth = ExportWidth(in fragment);
				if (AnyMatch.MλIsFail(exportWidth))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return exportWidth;
				}
			}
			cursor.c.Reset(start);

			// Null means none of the nine alternatives matched. When used inside Seq, a null here
			// ends or fails the list according to Seq's own rules.
			return null;
		}
	}
}
