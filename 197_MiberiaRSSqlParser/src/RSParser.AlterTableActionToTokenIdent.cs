/*
 * Adds dialect-specific ALTER TABLE actions and identifier reading to the inherited Postgres-style
 * parser. AlterTableAction tries a fixed list of alternatives, each on its own cursor over the
 * input fragment. It returns the first result that does not fail and otherwise hands the input to
 * the base parser. AlterRowLevelSecurity, one of those alternatives, chains two required sub-rules
 * with two optional ones, the last being ForDataShares. TokenIdent reads an identifier either as
 * '[' identifier followed by one or more ']' or bare, and rejects token kinds listed in a
 * forbidden set. The rules share one cursor pattern: Save before a trial, Commit or Rollback after
 * it, SyncParent on success, and Reset to the root index before the next attempt or a null return.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.Sql.Parser;
using Miberia.RS.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;

namespace Miberia.RS.Sql.Parser
{
	public partial class RSParser : PgParser
	{
		/// <summary>
		/// Alternatives are tried in the order written, and the first non-failing one wins. If two
		/// alternatives could accept the same input, the earlier one produces the node, so
		/// reordering them changes the parse.
		/// </summary>
		protected override SqlAlterTableAction AlterTableAction(in Fragment<Token> s)
		{
			var c = default(CursorForFragment<Token>);
			var root = 0;
			Fragment<Token> fragment;

			// Each attempt allocates a fresh cursor from s. If allocation fails, the attempt is
			// skipped and only the reset after it runs.
			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				// Save marks the position so a failed sub-rule can be rolled back. On success,
				// Sync, Commit and SyncParent run in that order to carry the consumed tokens up to
				// the caller's cursor before returning.
				c.c.Save();
				fragment = c.c.CreateFragment();
				var distKey = AlterDistKey(in fragment);
				if (!FailOps.MλIsFail(distKey))
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return distKey;
				}
				c.c.Rollback();
			}
			// Resetting to the root index recorded by this attempt rewinds to the start of s, so
			// the next alternative sees the same tokens.
			c.c.Reset(root);

			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				var diststyle = AlterDiststyle(in fragment);
				if (!FailOps.MλIsFail(diststyle))
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return diststyle;
				}
				c.c.Rollback();
			}
			c.c.Reset(root);

			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				var sortkey = AlterSortkey(in fragment);
				if (!FailOps.MλIsFail(sortkey))
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return sortkey;
				}
				c.c.Rollback();
			}
			c.c.Reset(root);

			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				var encodeAuto = AlterEncodeAuto(in fragment);
				if (!FailOps.MλIsFail(encodeAuto))
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return encodeAuto;
				}
				c.c.Rollback();
			}
			c.c.Reset(root);

			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				var setLocation = AlterSetLocation(in fragment);
				if (!FailOps.MλIsFail(setLocation))
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return setLocation;
				}
				c.c.Rollback();
			}
			c.c.Reset(root);

			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				var setFileFormat = AlterSetFileFormat(in fragment);
				if (!FailOps.MλIsFail(setFileFormat))
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return setFileFormat;
				}
				c.c.Rollback();
			}
			c.c.Reset(root);

			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				var setTableProperties = AlterSetTableProperties(in fragment);
				if (!FailOps.MλIsFail(setTableProperties))
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return setTableProperties;
				}
				c.c.Rollback();
			}
			c.c.Reset(root);

			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				var partitionSetLocation = AlterPartitionSetLocation(in fragment);
				if (!FailOps.MλIsFail(partitionSetLocation))
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return partitionSetLocation;
				}
				c.c.Rollback();
			}
			c.c.Reset(root);

			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				var addPartition = AlterAddPartition(in fragment);
				if (!FailOps.MλIsFail(addPartition))
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return addPartition;
				}
				c.c.Rollback();
			}
			c.c.Reset(root);

			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				var dropPartition = AlterDropPartition(in fragment);
				if (!FailOps.MλIsFail(dropPartition))
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return dropPartition;
				}
				c.c.Rollback();
			}
			c.c.Reset(root);

			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				var rowLevelSecurity = AlterRowLevelSecurity(in fragment);
				if (!FailOps.MλIsFail(rowLevelSecurity))
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return rowLevelSecurity;
				}
				c.c.Rollback();
			}
			c.c.Reset(root);

			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				var masking = AlterMaskingForDatashares(in fragment);
				if (!FailOps.MλIsFail(masking))
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return masking;
				}
				c.c.Rollback();
			}
			c.c.Reset(root);

			// Reached only when none of the dialect-specific actions matched; the inherited
			// actions then parse the untouched input.
			return base.AlterTableAction(in s);
		}

		// ForDataShares := FOR DATASHARES
		protected virtual RSForDataShares ForDataShares(in Fragment<Token> s)
		{
			var c = default(CursorForFragment<Token>);
			var root = 0;
			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				// FOR and DATASHARES must be read back to back. Matching FOR alone, or running out
				// of input after it, still ends in the reset and null below.
				if (c.c.MoveNext())
				{
					if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._FOR, this, default))
					{
						MλMatched(c.c.Value);
						var forToken = c.c.Value;
						if (c.c.MoveNext())
						{
							if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._DATASHARES, this, default))
							{
								MλMatched(c.c.Value);
								var datasharesToken = c.c.Value;
								// The caller's cursor is advanced only after both tokens matched,
								// so a partial match never moves it.
								c.c.SyncParent();
								return CreateForDataShares(forToken, datasharesToken);
							}
							MλFailed(c.c.Value);
						}
					}
					else
						MλFailed(c.c.Value);
				}
			}
			// Every failure path ends here: rewinding to the root leaves the caller's position as
			// it was.
			c.c.Reset(root);
			return null;
		}

		// AlterRowLevelSecurity := RowLevelSecurity OnOffKeyword [ ConjunctionType ] [ ForDataShares ]
		protected virtual RSAlterRowLevelSecurity AlterRowLevelSecurity(in Fragment<Token> s)
		{
			var c = default(CursorForFragment<Token>);
			var root = 0;
			PgRowLevelSecurity rowLevelSecurity = null;
			SqlOnOffKeyword onOff = null;
			RSConjunctionType conjunction = null;
			RSForDataShares forDataShares = null;

			// Without a cursor nothing can be read, so the rule fails at once with null.
			if (!s.MλAlloc(ref c))
			{
				c.c.Restore();
				c.c.Reset(root);
				return null;
			}

			root = c.c.RootIndex;

			// RowLevelSecurity and OnOffKeyword are required. If either fails, the whole rule is
			// reset to its root and returns null, discarding the part already committed.
			c.c.Save();
			var fragment = c.c.CreateFragment();
			var securityResult = RowLevelSecurity(in fragment);
			if (FailOps.MλIsFail(securityResult))
			{
				c.c.Rollback();
				c.c.Reset(root);
				return null;
			}
			c.c.Sync();
			c.c.Commit();
			rowLevelSecurity = securityResult;

			c.c.Save();
			fragment = c.c.CreateFragment();
			var onOffResult = OnOffKeyword(in fragment);
			if (FailOps.MλIsFail(onOffResult))
			{
				c.c.Rollback();
				c.c.Reset(root);
				return null;
			}
			c.c.Sync();
			c.c.Commit();
			onOff = onOffResult;

			// ConjunctionType is optional and is wrapped in two Saves. On failure the inner mark
			// is rolled back and the outer one restored, so the cursor stays right after
			// OnOffKeyword and conjunction stays null. On success the match is committed. For
			// example, if FOR DATASHARES follows the ON/OFF keyword directly, ConjunctionType
			// fails and ForDataShares starts at FOR.
			c.c.Save();
			c.c.Save();
			fragment = c.c.CreateFragment();
			var conjunctionResult = ConjunctionType(in fragment);
			if (FailOps.MλIsFail(conjunctionResult))
			{
				c.c.Rollback();
				c.c.Restore();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				conjunction = conjunctionResult;
			}

			// ForDataShares is handled the same optional way, so it can be absent whether or not a
			// conjunction was found.
			c.c.Save();
			c.c.Save();
			fragment = c.c.CreateFragment();
			var forDataSharesResult = ForDataShares(in fragment);
			if (FailOps.MλIsFail(forDataSharesResult))
			{
				c.c.Rollback();
				c.c.Restore();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				forDataShares = forDataSharesResult;
			}

			c.c.SyncParent();
			// Absent optional parts reach the node as null.
			return CreateAlterRowLevelSecurity(rowLevelSecurity, onOff, conjunction, forDataShares);
		}

		/// <summary>
		/// Tries the bracketed form first: '[' then an identifier then ']' tokens, returned as one
		/// token built by GetBracketToken from all bound tokens. It then tries a bare identifier,
		/// returned as the token itself. Both stages test the same six identifier kinds in the same
		/// order and skip any whose kind is in forbidden; a null forbidden set allows every kind.
		/// Returns null with the cursor reset when neither form matches.
		/// </summary>
		protected override Token TokenIdent(in Fragment<Token> s, HashSet<int> forbidden)
		{
			var c = default(CursorForFragment<Token>);
			var root = 0;
			// bindings collects the tokens of the bracketed form in input order; length remembers
			// how many were kept before a trial read.
			IList<Token> bindings = null;
			var length = 0;

			// Checks the current token's kind, so it must be called while Value is the identifier
			// candidate.
			bool IsAllowed() => forbidden is null || !forbidden.Contains(c.c.Value.kind);

			// Binds the current identifier, then consumes consecutive ']' tokens, committing each
			// one. It returns true only if at least one was consumed. For "[ x ] ] y", bindings
			// end as '[', x, ']', ']'. Reading y ends the loop, rolls the cursor back to before y,
			// and returns true. If input ends right after x, it returns false.
			bool MatchClosingBrackets()
			{
				if (!IsAllowed())
					return false;
				MatcherOps.AddBinding(ref bindings, c.c.Value);
				var closed = false;
				while (true)
				{
					c.c.Save();
					if (!c.c.MoveNext())
					{
						c.c.Rollback();
						return closed;
					}
					// length is taken before the next token is tested, and SetLength trims
					// bindings back to it after the failed read, so only consumed tokens remain
					// bound.
					length = bindings is null ? 0 : bindings.Count;
					if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiTokens._RBRACK, this, default))
					{
						MλFailed(c.c.Value);
						break;
					}
					MλMatched(c.c.Value);
					MatcherOps.AddBinding(ref bindings, c.c.Value);
					closed = true;
					c.c.Commit();
				}
				c.c.Rollback();
				MatcherOps.SetLength(bindings, length);
				return closed;
			}

			// Set once '[' and the token after it have been read, or when allocation fails. It
			// gates trying the other identifier kinds on that same token.
			var bracketStage = false;
			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._LBRACK, this, default))
					{
						MλMatched(c.c.Value);
						MatcherOps.AddBinding(ref bindings, c.c.Value);
						if (c.c.MoveNext())
						{
							// Paired with the Rollback at the end of the bracket stage. Each kind
							// that matches but lacks closing brackets calls Restore, so the next
							// kind is tested on the same token.
							c.c.Save();
							bracketStage = true;
							if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._NUMBERSIGNIDENT, this, default))
							{
								MλMatched(c.c.Value);
								if (MatchClosingBrackets())
								{
									c.c.SyncParent();
									return GetBracketToken(bindings);
								}
								c.c.Restore();
							}
							else
								MλFailed(c.c.Value);
						}
					}
					else
						MλFailed(c.c.Value);
				}
			}
			else
			{
				bracketStage = true;
				c.c.Restore();
			}

			if (bracketStage)
			{
				if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._IDENT, this, default))
				{
					MλMatched(c.c.Value);
					if (MatchClosingBrackets())
					{
						c.c.SyncParent();
						return GetBracketToken(bindings);
					}
					c.c.Restore();
				}
				else
					MλFailed(c.c.Value);

				if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._QUOTEDIDENTIFIER, this, default))
				{
					MλMatched(c.c.Value);
					if (MatchClosingBrackets())
					{
						c.c.SyncParent();
						return GetBracketToken(bindings);
					}
					c.c.Restore();
				}
				else
					MλFailed(c.c.Value);

				if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._QUOTEDMULTILINEIDENTIFIER, this, default))
				{
					MλMatched(c.c.Value);
					if (MatchClosingBrackets())
					{
						c.c.SyncParent();
						return GetBracketToken(bindings);
					}
					c.c.Restore();
				}
				else
					MλFailed(c.c.Value);

				if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._DOLLARIDENT, this, default))
				{
					MλMatched(c.c.Value);
					if (MatchClosingBrackets())
					{
						c.c.SyncParent();
						return GetBracketToken(bindings);
					}
					c.c.Restore();
				}
				else
					MλFailed(c.c.Value);

				if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._DOLLARBRACEIDENTIFIER, this, default))
				{
					MλMatched(c.c.Value);
					if (MatchClosingBrackets())
					{
						c.c.SyncParent();
						return GetBracketToken(bindings);
					}
					c.c.Restore();
				}
				else
					MλFailed(c.c.Value);

				c.c.Rollback();
			}
			// The plain stage starts again from the beginning of s on a fresh cursor, so a failed
			// bracketed attempt leaves nothing consumed.
			c.c.Reset(root);

			var plainStage = false;
			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					c.c.Save();
					plainStage = true;
					if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._NUMBERSIGNIDENT, this, default))
					{
						MλMatched(c.c.Value);
						// A matched but forbidden identifier does not end the search; the cursor
						// is restored and the remaining kinds are tested on the same token.
						if (IsAllowed())
						{
							var token = c.c.Value;
							c.c.SyncParent();
							return token;
						}
						c.c.Restore();
					}
					else
						MλFailed(c.c.Value);
				}
			}
			else
			{
				plainStage = true;
				c.c.Restore();
			}

			if (plainStage)
			{
				if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._IDENT, this, default))
				{
					MλMatched(c.c.Value);
					if (IsAllowed())
					{
						var token = c.c.Value;
						c.c.SyncParent();
						return token;
					}
					c.c.Restore();
				}
				else
					MλFailed(c.c.Value);

				if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._QUOTEDIDENTIFIER, this, default))
				{
					MλMatched(c.c.Value);
					if (IsAllowed())
					{
						var token = c.c.Value;
						c.c.SyncParent();
						return token;
					}
					c.c.Restore();
				}
				else
					MλFailed(c.c.Value);

				if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._QUOTEDMULTILINEIDENTIFIER, this, default))
				{
					MλMatched(c.c.Value);
					if (IsAllowed())
					{
						var token = c.c.Value;
						c.c.SyncParent();
						return token;
					}
					c.c.Restore();
				}
				else
					MλFailed(c.c.Value);

				if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._DOLLARIDENT, this, default))
				{
					MλMatched(c.c.Value);
					if (IsAllowed())
					{
						var token = c.c.Value;
						c.c.SyncParent();
						return token;
					}
					c.c.Restore();
				}
				else
					MλFailed(c.c.Value);

				if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._DOLLARBRACEIDENTIFIER, this, default))
				{
					MλMatched(c.c.Value);
					if (IsAllowed())
					{
						var token = c.c.Value;
						c.c.SyncParent();
						return token;
					}
					c.c.Restore();
				}
				else
					MλFailed(c.c.Value);

				// Undoes the Save taken after the first token was read, before the final reset to
				// the root.
				c.c.Rollback();
			}
			c.c.Reset(root);

			// Neither the bracketed nor the bare form matched an allowed identifier.
			return null;
		}
	}
}
