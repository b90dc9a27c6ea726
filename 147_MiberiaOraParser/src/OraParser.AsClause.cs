/*
 * Parses an optional column or table alias by trying a fixed series of token patterns over a
 * fragment, each from a fresh cursor, and returning at the first one that matches. AsClause first
 * turns away sequences that start another construct ('pivot xml', 'pivot (', 'bulk collect',
 * 'overlaps (') by returning null. It then accepts the keyword 'as' itself as the alias name when
 * it is followed by 'bulk collect', a comma or a token that ends the item. Last, it tries an
 * optional 'as' followed by AsNameValue. AsNameValue repeats the 'bulk collect' check, lets a
 * second 'as' serve as the name only after a first one, and otherwise delegates to Name. A pattern
 * that fails resets the cursor to its recorded root index before the next one is tried.
 */
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using System.Runtime.CompilerServices;
using Zenletia.Matchine.Runtime;                   
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.Ora.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using RuntimeOps = Zenletia.Matchine.Runtime.MatcherOps;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Ora.Parser
{
    public partial class OraParser	: SqlParser
	{
        /// <summary>
        /// Returns null both when one of the rejecting patterns matches and when nothing matches,
        /// so the result alone does not tell these apart; only the 'as' patterns and the final name
        /// pattern build a clause.
        /// </summary>
        protected override SqlAsClause AsClause(in Fragment<Token>  s)
        {
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int r = 0;

			// 'pivot' ( 'xml' | '(' )
			{
				Token tkNEXT = null;
				bool found = false;
				// tryLPAR starts true, so if MλAlloc fails the '(' check still runs against a null
				// tkNEXT and fails; once a cursor exists, it is turned back on only when 'pivot'
				// is followed by something other than 'xml'.
				bool tryLPAR = true;

				if (s.MλAlloc(ref c))
				{
					r = c.c.RootIndex;
					tryLPAR = false;

					if (c.c.MoveNext())
					{
						bool isPivot = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._PIVOT, this, default(RObjectType));
						if (!isPivot)
						{
							MλFailed( c.c.Value );
						}
						else
						{
							MλMatched( c.c.Value );

							// The token after 'pivot' is fetched once at offset 1 and reused by
							// the '(' check below, so 'pivot xml' and 'pivot (' share one
							// look-ahead.
							if (RuntimeOps.GetRelativeItem(ref c.c, 1, ref tkNEXT))
							{
								bool isXml = tkNEXT is not null && tkNEXT.MλMatch<RObjectType>(AnsiTokens._XML, this, default(RObjectType));
								if (!isXml)
								{
									MλFailed( tkNEXT );
									tryLPAR = true;
								}
								else
								{
									MλMatched( tkNEXT );
									found = true;
								}
							}
						}
					}
				}

				if (tryLPAR)
				{
					bool isLpar = tkNEXT is not null && tkNEXT.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default(RObjectType));
					if (!isLpar)
					{
						MλFailed( tkNEXT );
					}
					else
					{
						MλMatched( tkNEXT );
						found = true;
					}
				}

				if (found)
				{
					c.c.SyncParent();
					// A match yields null, the same as the no-match result at the end, so these
					// tokens are not taken as an alias.
					return null;
				}
				c.c.Reset(r);
			}
			
			// 'bulk' 'collect'
			{
				bool found = false;

				if (s.MλAlloc(ref c))
				{
					r = c.c.RootIndex;

					if (c.c.MoveNext())
					{
						// _BULK is looked up in Tokens rather than the AnsiTokens alias used for
						// the other keywords.
						bool isBulk = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._BULK, this, default(RObjectType));
						if (!isBulk)
						{
							MλFailed( c.c.Value );
						}
						else
						{
							MλMatched( c.c.Value );

							if (c.c.MoveNext())
							{
								bool isCollect = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._COLLECT, this, default(RObjectType));
								if (!isCollect)
								{
									MλFailed( c.c.Value );
								}
								else
								{
									MλMatched( c.c.Value );
									found = true;
								}
							}
						}
					}
				}

				if (found)
				{
					c.c.SyncParent();
					return null;
				}
				c.c.Reset(r);
			}

			// 'overlaps' '('
			{
				Token tkLPAR = null;
				bool found = false;

				if (s.MλAlloc(ref c))
				{
					r = c.c.RootIndex;

					if (c.c.MoveNext())
					{
						bool isOverlaps = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._OVERLAPS, this, default(RObjectType));
						if (!isOverlaps)
						{
							MλFailed( c.c.Value );
						}
						else
						{
							MλMatched( c.c.Value );

							if (RuntimeOps.GetRelativeItem(ref c.c, 1, ref tkLPAR))
							{
								bool isLpar = tkLPAR is not null && tkLPAR.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default(RObjectType));
								if (!isLpar)
								{
									MλFailed( tkLPAR );
								}
								else
								{
									MλMatched( tkLPAR );
									found = true;
								}
							}
						}
					}
				}

				if (found)
				{
					c.c.SyncParent();
					return null;
				}
				c.c.Reset(r);
			}
			
			// 'as' 'bulk' 'collect'
			{
				Token tkAS = null;
				Token tkBULK = null, tkCOLLECT = null;
				bool found = false;

				if (s.MλAlloc(ref c))
				{
					r = c.c.RootIndex;

					if (c.c.MoveNext())
					{
						bool isAs = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._AS, this, default(RObjectType));
						if (!isAs)
						{
							MλFailed( c.c.Value );
						}
						else
						{
							MλMatched(c.c.Value);
							tkAS = c.c.Value;
							// Look-ahead offsets are counted from the 'as' token: 1 for 'bulk' and
							// 2 for 'collect'.
							if (RuntimeOps.GetRelativeItem(ref c.c, 1, ref tkBULK))
							{
								bool isBulk = tkBULK is not null && tkBULK.MλMatch<RObjectType>(Tokens._BULK, this, default(RObjectType));
								if (!isBulk)
								{
									MλFailed( tkBULK );
								}
								else
								{
									MλMatched( tkBULK );

									if (RuntimeOps.GetRelativeItem(ref c.c, 2, ref tkCOLLECT))
									{
										bool isCollect = tkCOLLECT is not null && tkCOLLECT.MλMatch<RObjectType>(AnsiTokens._COLLECT, this, default(RObjectType));
										if (!isCollect)
										{
											MλFailed( tkCOLLECT );
										}
										else
										{
											MλMatched( tkCOLLECT );
											found = true;
										}
									}
								}
							}
						}
					}
				}

				if (found)
				{
					c.c.SyncParent();
					// The alias name is built from the 'as' token and no 'as' keyword is passed,
					// so the tokens as, bulk, collect give an alias named 'as'. Because this
					// pattern comes before the general name pattern, that pattern never sees this
					// sequence.
					return CreateAsClause(null, CreateSimpleName(tkAS));
				}
				c.c.Reset(r);
			}

			// 'as' followed by ',' or a token that ends the item
			{
				Token tkAS = null;
				Token tkNEXT = null;
				bool found = false;
				// As with tryLPAR, this starts true so a failed MλAlloc runs the follower checks
				// against a null tkNEXT. Once a cursor exists, it is set again only when 'as' is
				// followed by something other than a comma.
				bool tryFollowers = true;

				if (s.MλAlloc(ref c))
				{
					r = c.c.RootIndex;
					tryFollowers = false;

					if ( c.c.MoveNext())
					{
						bool isAs = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._AS, this, default(RObjectType));
						if (!isAs) 
						{
							MλFailed( c.c.Value );
						}
						else
						{
							MλMatched( c.c.Value );
							tkAS = c.c.Value;

							if (RuntimeOps.GetRelativeItem(ref c.c, 1, ref tkNEXT))
							{
								bool isComma = tkNEXT is not null && tkNEXT.MλMatch<RObjectType>(AnsiTokens._COMMA, this, default(RObjectType));
								if (!isComma)
								{
									MλFailed( tkNEXT );
									tryFollowers = true;
								}
								else
								{
									MλMatched( tkNEXT );
									found = true;
								}
							}								
						}
					}
				}

				if (tryFollowers)
				{
					// Tokens that end the item. A match means 'as' stands alone and is itself used
					// as the alias name.
					var followers = new[]
					{
						AnsiTokens._FROM_,
						AnsiTokens._INTO,
						AnsiTokens._WHERE,
						AnsiTokens._GROUP,
						AnsiTokens._ORDER,
						AnsiTokens._HAVING,
						AnsiTokens._UNION,
						AnsiTokens._INTERSECT,
						AnsiTokens._EXCEPT,
						AnsiTokens._MINUSSET,
						AnsiTokens._SCOLON,
						AnsiTokens._RPAR
					};

					// The loop stops at the first match, and each follower that does not match is
					// reported through MλFailed first. For 'as )', the comma and the eleven
					// followers before _RPAR all fail before the match.
					foreach (var follower in followers)
					{
						bool isFollower = tkNEXT is not null && tkNEXT.MλMatch<RObjectType>(follower, this, default(RObjectType));
						if (isFollower)
						{
							MλMatched( tkNEXT );
							found = true;
							break;
						}
						MλFailed( tkNEXT );
					}
				}

				if (found)
				{
					c.c.SyncParent();
					return CreateAsClause(null, CreateSimpleName(tkAS));								
				}
				c.c.Reset(r);
			}
			
			// [ 'as' ] AsNameValue
			{
				Token tkAs = null;
				// tkAsBefore keeps the null value that tkAs is set back to for the pass without
				// 'as'.
				Token tkAsBefore = tkAs;
				SqlName ssnName = null;
				bool withoutAs = false;
				bool tryName = false;

				if (s.MλAlloc(ref c))
				{
					r = c.c.RootIndex;
					// This Save marks the position before any 'as' is read, and the Restore in the
					// loop returns to it.
					c.c.Save();

					// With no token left, only the pass without 'as' is run.
					if (!c.c.MoveNext())
					{
						withoutAs = true;
						tryName = true;
					}
					else
					{
						withoutAs = false;
						tkAsBefore = tkAs;

						bool isAs = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._AS, this, default(RObjectType));
						if (!isAs)
						{
							MλFailed( c.c.Value );
						}
						else
						{
							MλMatched(c.c.Value);
							tkAs = c.c.Value;
							tryName = true;
						}
					}
				}

				// There are at most two passes: first with 'as' consumed, then, if that fails or
				// no 'as' was read, from the saved start with tkAs cleared. For the single token
				// 't', the first pass is skipped because 't' is not 'as', and the second calls
				// AsNameValue(null, ...), which reaches Name.
				while (true)
				{
					if (tryName)
					{
						// Each attempt gets its own Save, which is paired with Rollback on failure
						// or Commit on success.
						c.c.Save();
						var ss = c.c.CreateFragment();
						ssnName = AsNameValue(tkAs, in ss);
						if (FailOps.MλIsFail(ssnName))
						{
							c.c.Rollback();
						}
						else
						{
							// On success the sub-fragment position is synced, committed and passed
							// to the parent before the clause is built with tkAs, which is null on
							// the second pass.
							c.c.Sync();
							c.c.Commit();
							c.c.SyncParent();
							return CreateAsClause(tkAs, ssnName);
						}
					}

					if (withoutAs)
					{
						break;
					}

					c.c.Restore();
					withoutAs = true;
					tkAs = tkAsBefore;
					tryName = true;
				}

				c.c.Rollback();
				c.c.Reset(r);
			}
			return null;
        }

        /// <summary>
        /// Parses the alias name after an optional 'as'; tkas is that 'as' token, or null when
        /// there was none.
        /// </summary>
        protected virtual SqlName AsNameValue(Token tkas, in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int r = 0;

			// 'bulk' 'collect'
			{
				Token tkCOLLECT = null;
				bool found = false;

				if (s.MλAlloc(ref c))
				{
					r = c.c.RootIndex;

					if (c.c.MoveNext())
					{
						bool isBulk = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._BULK, this, default(RObjectType));
						if (!isBulk)
						{
							MλFailed( c.c.Value );
						}
						else
						{
							MλMatched( c.c.Value );

							if (RuntimeOps.GetRelativeItem(ref c.c, 1, ref tkCOLLECT))
							{
								bool isCollect = tkCOLLECT is not null && tkCOLLECT.MλMatch<RObjectType>(AnsiTokens._COLLECT, this, default(RObjectType));
								if (!isCollect)
								{
									MλFailed( tkCOLLECT );
								}
								else
								{
									MλMatched( tkCOLLECT );
									found = true;
								}
							}
						}
					}
				}

				if (found)
				{
					c.c.SyncParent();
					// 'bulk collect' yields null here as well, the same as the no-match result at
					// the end.
					return null;
				}
				c.c.Reset(r);
			}

			// 'as' used as a name after a preceding 'as'
			{
				Token tkAS = null;
				bool found = false;

				if (s.MλAlloc(ref c))
				{
					r = c.c.RootIndex;

					if (c.c.MoveNext())
					{
						bool isAs = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._AS, this, default(RObjectType));
						if (!isAs)
						{
							MλFailed( c.c.Value );
						}
						else
						{
							MλMatched(c.c.Value);
							tkAS = c.c.Value;
							// A second 'as' is accepted as the name only after an earlier 'as', so
							// 'as as' names the alias 'as'. With no earlier 'as', the cursor is
							// reset and Name is tried instead.
							if (tkas is not null)
							{
								found = true;
							}
						}
					}
				}

				if (found)
				{
					c.c.SyncParent();
					return CreateSimpleName(tkAS);
				}
				c.c.Reset(r);
			}

			// Name
			{
				SqlName snn = null;

				if (s.MλAlloc(ref c))
				{
					r = c.c.RootIndex;

					c.c.Save();
					var ss = c.c.CreateFragment();
					// Name works on its own fragment of the cursor; a failed result is rolled back
					// and the method falls through to the final null.
					snn = this.Name(ref ss);
					if (FailOps.MλIsFail(snn))
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						c.c.SyncParent();
						return snn;
					}
				}

				c.c.Reset(r);
			}
			return null;
		}
	}
}
