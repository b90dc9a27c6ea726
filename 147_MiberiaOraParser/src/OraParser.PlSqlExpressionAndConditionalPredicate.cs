/*
 * Parses Oracle-specific and PL/SQL expression forms from a token fragment by trying alternatives
 * in a fixed order. OraExpression and PlSqlExpression are ordered-choice dispatchers: each attempt
 * runs a sub-rule on a fresh cursor, the first success is returned, and null means nothing
 * matched. PlGeneralizedInvocationTarget and PlConditionalPredicate are leaf rules that match
 * fixed keyword and punctuation sequences token by token. Every method follows the same cursor
 * protocol. It calls Save before a tentative step, Rollback or Restore when that step fails, Sync,
 * Commit and SyncParent when it succeeds, and Reset to the root index before the next alternative
 * or before returning null.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Parsers.Coco;
using Miberia.Ora.Sql.Ast;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.Ora.Parser;

public partial class OraParser : SqlParser
{
	/// <summary>
	/// Tries nine alternatives in order: cursor expression, ROWNUM, sequence CURRVAL/NEXTVAL,
	/// lead/lag, AV window, rank, share-of, QDR and AV hierarchy. It returns the first one that
	/// parses. Because the first match wins, reordering these blocks changes which node is produced
	/// when two rules accept the same tokens.
	/// </summary>
	protected virtual SqlExpr? OraExpression(in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default(CursorForFragment<Token>);
		// rootIndex is only overwritten when MλAlloc succeeds, so a Reset after a failed
		// allocation uses the last recorded value, or 0 if none was recorded.
		int rootIndex = 0;
		Fragment<Token> fragment;
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			c.c.Save();
			// The sub-rule works on a child fragment created at the saved position. This cursor
			// only changes through the Rollback or Sync/Commit steps below.
			fragment = c.c.CreateFragment();
			OraCursorExpression? cursorExpression = CursorExpression(in fragment);
			// Rollback returns the cursor to the Save point, so tokens consumed by the failed
			// sub-rule are not kept.
			if (MatcherOps.MλIsFail(cursorExpression))
			{
				c.c.Rollback();
			}
			else
			{
				// On success the calls run as Sync, Commit, then SyncParent, as in every branch in
				// this file. Keep this order when adding alternatives.
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return cursorExpression;
			}
		}
		// Resetting to the root index makes the next alternative start from the same token as the
		// previous one.
		c.c.Reset(rootIndex);
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			OraRowNumExpr? rowNumExpr = RowNumExpr(in fragment);
			if (MatcherOps.MλIsFail(rowNumExpr))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return rowNumExpr;
			}
		}
		c.c.Reset(rootIndex);
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			OraSeqCurrvalNextvalExpr? seqExpr = SeqCurrvalNextvalExpr(in fragment);
			if (MatcherOps.MλIsFail(seqExpr))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return seqExpr;
			}
		}
		c.c.Reset(rootIndex);
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			OraLeadLagExpression? leadLagExpression = LeadLagExpression(in fragment);
			if (MatcherOps.MλIsFail(leadLagExpression))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return leadLagExpression;
			}
		}
		c.c.Reset(rootIndex);
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			OraAvWindowExpression? avWindowExpression = AvWindowExpression(in fragment);
			if (MatcherOps.MλIsFail(avWindowExpression))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return avWindowExpression;
			}
		}
		c.c.Reset(rootIndex);
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			OraRankExpression? rankExpression = RankExpression(in fragment);
			if (MatcherOps.MλIsFail(rankExpression))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return rankExpression;
			}
		}
		c.c.Reset(rootIndex);
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			OraShareOfExpression? shareOfExpression = ShareOfExpression(in fragment);
			if (MatcherOps.MλIsFail(shareOfExpression))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return shareOfExpression;
			}
		}
		c.c.Reset(rootIndex);
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			OraQdrExpression? qdrExpression = QdrExpression(in fragment);
			if (MatcherOps.MλIsFail(qdrExpression))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return qdrExpression;
			}
		}
		c.c.Reset(rootIndex);
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			OraAvHierExpression? avHierExpression = AvHierExpression(in fragment);
			if (MatcherOps.MλIsFail(avHierExpression))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return avHierExpression;
			}
		}
		// No alternative matched. Reset undoes the last attempt, and null tells the caller that
		// this rule did not apply.
		c.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Same ordered-choice pattern over nine PL/SQL forms. The conditional predicate (INSERTING,
	/// DELETING or UPDATING) is tried first, and the generalized invocation target last. An earlier
	/// rule that accepts a prefix of the input hides every later rule for that input.
	/// </summary>
	protected virtual SqlExpr? PlSqlExpression(in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default(CursorForFragment<Token>);
		int rootIndex = 0;
		Fragment<Token> fragment;
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			OraPlConditionalPredicate? conditionalPredicate = PlConditionalPredicate(in fragment);
			if (MatcherOps.MλIsFail(conditionalPredicate))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return conditionalPredicate;
			}
		}
		c.c.Reset(rootIndex);
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			OraPlSqlPercentBoolean? percentBoolean = PlSqlPercentBoolean(in fragment);
			if (MatcherOps.MλIsFail(percentBoolean))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return percentBoolean;
			}
		}
		c.c.Reset(rootIndex);
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			OraPlSqlPercentNumeric? percentNumeric = PlSqlPercentNumeric(in fragment);
			if (MatcherOps.MλIsFail(percentNumeric))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return percentNumeric;
			}
		}
		c.c.Reset(rootIndex);
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			OraPlSqlBulkExceptions? bulkExceptions = PlSqlBulkExceptions(in fragment);
			if (MatcherOps.MλIsFail(bulkExceptions))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return bulkExceptions;
			}
		}
		c.c.Reset(rootIndex);
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			OraPlNamedCursorPercentBoolean? namedCursorBoolean = PlNamedCursorPercentBoolean(in fragment);
			if (MatcherOps.MλIsFail(namedCursorBoolean))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return namedCursorBoolean;
			}
		}
		c.c.Reset(rootIndex);
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			OraPlPlaceHolderExpr? placeHolderExpr = PlPlaceHolderExpr(in fragment);
			if (MatcherOps.MλIsFail(placeHolderExpr))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return placeHolderExpr;
			}
		}
		c.c.Reset(rootIndex);
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			OraPlCollectionNumericSubExpr? collectionNumericSubExpr = PlCollectionNumericSubExpr(in fragment);
			if (MatcherOps.MλIsFail(collectionNumericSubExpr))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return collectionNumericSubExpr;
			}
		}
		c.c.Reset(rootIndex);
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			OraPlNamedCursorPercentNumeric? namedCursorNumeric = PlNamedCursorPercentNumeric(in fragment);
			if (MatcherOps.MλIsFail(namedCursorNumeric))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return namedCursorNumeric;
			}
		}
		c.c.Reset(rootIndex);
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			OraGeneralizedInvocationTarget? invocationTarget = PlGeneralizedInvocationTarget(in fragment);
			if (MatcherOps.MλIsFail(invocationTarget))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return invocationTarget;
			}
		}
		// Every PL/SQL alternative failed, so the cursor is reset and null is returned.
		c.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Matches exactly the sequence "( SELF AS name )". Each token is read with MoveNext, tested,
	/// and reported through MλMatched or MλFailed. A mismatch or missing token at any step falls
	/// through to the Reset and null at the end.
	/// </summary>
	protected virtual OraGeneralizedInvocationTarget? PlGeneralizedInvocationTarget(in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default(CursorForFragment<Token>);
		int rootIndex = 0;
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			if (c.c.MoveNext())
			{
				// The null check on Value comes before MλMatch, so a missing token counts as a
				// mismatch.
				if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._LPAR, this, default(RObjectType))))
				{
					MλFailed(c.c.Value);
				}
				else
				{
					MλMatched(c.c.Value);
					Token? lpar = c.c.Value;
					if (c.c.MoveNext())
					{
						if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._SELF, this, default(RObjectType))))
						{
							MλFailed(c.c.Value);
						}
						else
						{
							MλMatched(c.c.Value);
							Token? self = c.c.Value;
							if (c.c.MoveNext())
							{
								if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._AS, this, default(RObjectType))))
								{
									MλFailed(c.c.Value);
								}
								else
								{
									MλMatched(c.c.Value);
									Token? asToken = c.c.Value;
									// Save happens just after AS. A failed Name parse rolls back
									// to that point and then falls through to the final Reset.
									c.c.Save();
									Fragment<Token> fragment = c.c.CreateFragment();
									// Unlike the other sub-rules here, Name receives its fragment
									// by ref.
									Miberia.AnsiSql.AST.SqlName? name = Name(ref fragment);
									if (MatcherOps.MλIsFail(name))
									{
										c.c.Rollback();
									}
									else
									{
										c.c.Sync();
										c.c.Commit();
										if (c.c.MoveNext())
										{
											if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._RPAR, this, default(RObjectType))))
											{
												MλFailed(c.c.Value);
											}
											else
											{
												MλMatched(c.c.Value);
												Token? rpar = c.c.Value;
												// SyncParent runs only after the closing parenthesis
												// matches. The node is then built from all five
												// captured pieces.
												c.c.SyncParent();
												return CreateGeneralizedInvocationTarget(lpar, self, asToken, name, rpar);
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		c.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Matches INSERTING, DELETING, or UPDATING followed by an optional "( 'string' )".
	/// </summary>
	protected virtual OraPlConditionalPredicate? PlConditionalPredicate(in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default(CursorForFragment<Token>);
		int rootIndex = 0;
		// allocated and moved are kept because the DELETING test reuses the same cursor and
		// current token as the INSERTING test, without another MoveNext.
		bool allocated = s.MλAlloc(ref c);
		bool moved = false;
		if (allocated)
		{
			rootIndex = c.c.RootIndex;
			moved = c.c.MoveNext();
			if (moved)
			{
				// Save marks the position after the first token. The DELETING branch rolls back to
				// it on failure before the cursor is reset.
				c.c.Save();
				if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._INSERTING, this, default(RObjectType)))
				{
					MλMatched(c.c.Value);
					Token? inserting = c.c.Value;
					c.c.SyncParent();
					// INSERTING and DELETING have no parenthesised part, so the last three
					// arguments are null.
					return CreateOraPlConditionalPredicate(inserting, null, null, null);
				}
				MλFailed(c.c.Value);
			}
		}
		if (allocated && moved)
		{
			// This tests the token already read for INSERTING. For the input "DELETING", the
			// INSERTING test fails and this check succeeds on the same token.
			if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._DELETING, this, default(RObjectType)))
			{
				MλMatched(c.c.Value);
				Token? deleting = c.c.Value;
				c.c.SyncParent();
				return CreateOraPlConditionalPredicate(deleting, null, null, null);
			}
			MλFailed(c.c.Value);
			c.c.Rollback();
		}
		c.c.Reset(rootIndex);
		// UPDATING is tried on a freshly allocated cursor after the Reset, not on the cursor state
		// used above.
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			if (c.c.MoveNext())
			{
				if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._UPDATING, this, default(RObjectType)))
				{
					MλMatched(c.c.Value);
					Token? updating = c.c.Value;
					// Save after UPDATING lets an incomplete parenthesised part be undone with
					// Restore, so UPDATING alone still matches. For "UPDATING x", LPAR fails on x,
					// Restore runs, and only UPDATING is kept.
					c.c.Save();
					Token? lpar = null;
					Token? literal = null;
					Token? rpar = null;
					// If no token follows UPDATING, the optional part is skipped and lpar, literal
					// and rpar stay null.
					if (c.c.MoveNext())
					{
						bool matched = false;
						if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._LPAR, this, default(RObjectType))))
						{
							MλFailed(c.c.Value);
						}
						else
						{
							MλMatched(c.c.Value);
							lpar = c.c.Value;
							if (c.c.MoveNext())
							{
								if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._STRINGCON, this, default(RObjectType))))
								{
									MλFailed(c.c.Value);
								}
								else
								{
									MλMatched(c.c.Value);
									literal = c.c.Value;
									if (c.c.MoveNext())
									{
										if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._RPAR, this, default(RObjectType))))
										{
											MλFailed(c.c.Value);
										}
										else
										{
											MλMatched(c.c.Value);
											rpar = c.c.Value;
											matched = true;
										}
									}
								}
							}
						}
						// A partial match such as "UPDATING ( 'SAL'" with no closing parenthesis
						// clears all three tokens. The node therefore holds either the full "(
						// literal )" group or none of it.
						if (!matched)
						{
							c.c.Restore();
							rpar = null;
							literal = null;
							lpar = null;
						}
					}
					c.c.SyncParent();
					// For "UPDATING ( 'SAL' )", the node receives UPDATING, the parenthesis, the
					// string literal and the closing parenthesis.
					return CreateOraPlConditionalPredicate(updating, lpar, literal, rpar);
				}
				MλFailed(c.c.Value);
			}
		}
		// None of the three keywords matched, so the cursor is reset and null is returned.
		c.c.Reset(rootIndex);
		return null;
	}
}
