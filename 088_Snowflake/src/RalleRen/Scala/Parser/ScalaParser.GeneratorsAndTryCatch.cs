/*
 * Parses the trailing parts of a Scala generator (an optionally semicolon-led guard, or a
 * semicolon, a pattern, '=' and an expression) and the parts of a try expression with its optional
 * catch and finally. Each rule returns an AST node, or null on failure. Each rule allocates a
 * fragment cursor, records its root index, and calls sub-rules on child fragments made after a
 * Save. A failed sub-rule is followed by Rollback, a success by Sync and Commit, and a finished
 * rule calls SyncParent before building its node through a Create helper. Every failure path
 * resets to the recorded root index and returns null. GeneratorPattern1 alone also takes the
 * caller's Cursor by ref and keeps it in step with the fragment cursor.
 */
using System;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Zenletia.Matchine.Runtime.Matcher;
using static Snowflake.SnowConvert.Scala.AST.KeywordExt;

namespace Snowflake.SnowConvert.Scala.Parser
{
	public partial class ScalaParser : BaseParser<Snowflake.SnowConvert.Scala.AST.SclSource>
	{
		/// <summary>
		/// Tries two alternatives in order, a guard form and then a semicolon-pattern-assignment
		/// form, and returns the first that matches; the result is typed as the common base of
		/// both. When neither matches, the cursor is reset and null returned. The shared cursor is
		/// passed on only to the second alternative.
		/// </summary>
		private Snowflake.SnowConvert.Scala.AST.SclGeneratorClause GeneratorClause(
			in Fragment<Token> s,
			ref Cursor<Token> cursor)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			// Root index recorded by MλAlloc, so each alternative and the final failure can Reset
			// to the same starting point.
			int mZero = 0;

			Snowflake.SnowConvert.Scala.AST.SclGeneratorGuard mThree_P = null;

			Snowflake.SnowConvert.Scala.AST.SclGeneratorGuard mThree2_P = null;
			// If no fragment cursor can be allocated, this alternative is skipped and control
			// falls through to the Reset below.
			if (s.MλAlloc(ref c))
			{
				mZero = c.c.RootIndex;
				c.c.Save();
				var fragment = c.c.CreateFragment();
				mThree_P = GeneratorGuard(in fragment);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(mThree_P))
					c.c.Rollback();
				else
				{
					c.c.Sync();
					c.c.Commit();
					mThree2_P = mThree_P;
					c.c.SyncParent();
					return mThree2_P;
				}
			}

			// Resetting before the second alternative makes it start from the same root as the
			// first, not from where the failed guard attempt stopped.
			c.c.Reset(mZero);

			Snowflake.SnowConvert.Scala.AST.SclGeneratorPattern1 mFour_P = null;

			Snowflake.SnowConvert.Scala.AST.SclGeneratorPattern1 mFour2_P = null;
			if (s.MλAlloc(ref c))
			{
				mZero = c.c.RootIndex;
				c.c.Save();
				var fragment = c.c.CreateFragment();
				mFour_P = GeneratorPattern1(in fragment, ref cursor);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(mFour_P))
					c.c.Rollback();

				else
				{
					c.c.Sync();
					c.c.Commit();
					mFour2_P = mFour_P;
					c.c.SyncParent();
					return mFour2_P;
				}
			}

			c.c.Reset(mZero);
			return null;
		}

		/// <summary>
		/// Matches an optional Semi followed by a Guard. It parses with the semicolon first and, if
		/// that fails, once more without it. For tokens "; if x" the first pass takes Semi then
		/// Guard. For "if x" Semi fails, so the first pass skips Guard, and the retry parses Guard
		/// alone.
		/// </summary>
		private Snowflake.SnowConvert.Scala.AST.SclGeneratorGuard GeneratorGuard(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			// Bit 0 marks that the retry without the semicolon has already run; it is what ends
			// the loop after at most two Guard attempts.
			uint mZero = 0;
			int mNaught = 0;

			Snowflake.SnowConvert.Scala.AST.SclSemi mTwo = null;

			Snowflake.SnowConvert.Scala.AST.SclSemi mTwo2 = null;

			Snowflake.SnowConvert.Scala.AST.SclGuard mThree_P = null;

			Snowflake.SnowConvert.Scala.AST.SclGuard mThree2_P = null;

			// Snapshot of the empty Semi result, put back into mTwo2 on retry so a semicolon
			// consumed in the first pass is not reported in the node.
			Snowflake.SnowConvert.Scala.AST.SclSemi mTwo3 = mTwo2;

			bool tryGuard = false;

			if (s.MλAlloc(ref c))
			{
				mNaught = c.c.RootIndex;
				// Outer Save covering the optional semicolon; the Restore in the loop returns to
				// this point, and the final Rollback discards it when both attempts fail.
				c.c.Save();
				mZero = mZero & 0xfffffffe;
				mTwo3 = mTwo2;
				// Inner Save for Semi itself, rolled back alone when no semicolon is present so
				// the outer save point stays in place.
				c.c.Save();
				var semiFragment = c.c.CreateFragment();
				mTwo = Semi(in semiFragment);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(mTwo))
					c.c.Rollback();
				else
				{
					c.c.Sync();
					c.c.Commit();
					mTwo2 = mTwo;
					// Guard is only worth trying on the first pass when a semicolon was actually
					// consumed; otherwise the pass goes straight to the retry.
					tryGuard = true;
				}
			}

			while (true)
			{
				if (tryGuard)
				{
					c.c.Save();
					var guardFragment = c.c.CreateFragment();
					mThree_P = Guard(in guardFragment);
					if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(mThree_P))
					{
						c.c.Sync();
						c.c.Commit();
						mThree2_P = mThree_P;
						c.c.SyncParent();
						return CreateGeneratorGuard(mTwo2, mThree2_P);
					}

					c.c.Rollback();
				}

				// Second failure: the bit is already set, so the loop ends and the rule fails.
				if ((mZero & 0x1) != 0)
					break;

				// Set the bit before retrying so the next Guard failure breaks out instead of
				// looping forever.
				mZero = mZero | 0x1;
				c.c.Restore();
				mTwo2 = mTwo3;
				tryGuard = true;
			}

			c.c.Rollback();
			c.c.Reset(mNaught);
			return null;
		}

		/// <summary>
		/// Expects Semi, Pattern1, an '=' token and an Expr, in that order, and fails on the first
		/// missing part. Semi is read through the caller's shared cursor rather than the fragment,
		/// so UpdateCursor links the two cursors before Pattern1 and again after Expr; a failing
		/// UpdateCursor abandons the rule.
		/// </summary>
		private Snowflake.SnowConvert.Scala.AST.SclGeneratorPattern1 GeneratorPattern1(
			in Fragment<Token> s,
			ref Cursor<Token> cursor)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int mZero = 0;

			Snowflake.SnowConvert.Scala.AST.SclSemi mFour_P = null;

			Snowflake.SnowConvert.Scala.AST.SclSemi mFour2_P = null;

			Snowflake.SnowConvert.Scala.AST.SclPattern1 mFour3_P = null;

			Snowflake.SnowConvert.Scala.AST.SclExpr mTwo = null;

			Snowflake.SnowConvert.Scala.AST.SclPattern1 mFour_iP = null;

			Zenletia.Parsers.Coco.Token mThree_i = null;

			Snowflake.SnowConvert.Scala.AST.SclExpr mTwo_i = null;
			if (s.MλAlloc(ref c))
			{
				mZero = c.c.RootIndex;
				// Semi takes the shared cursor and a null second argument, unlike the
				// fragment-based Semi call in GeneratorGuard.
				mFour_P = Semi(ref cursor, null);
				if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(mFour_P))
				{
					mFour2_P = mFour_P;
					if (!FailTest.Nullable.MatcherOps.MλIsFail(UpdateCursor(ref c.c, ref cursor)))
					{
						c.c.Save();
						var patternFragment = c.c.CreateFragment();
						mFour3_P = Pattern1(in patternFragment);
						if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(mFour3_P))
							c.c.Rollback();

						else
						{
							c.c.Sync();
							c.c.Commit();
							mFour_iP = mFour3_P;
							// If no token follows the pattern, MoveNext is false and the rule
							// falls through to the Reset, with nothing reported to MλFailed.
							if (c.c.MoveNext())
							{
								if (c.c.Value != null
									&& c.c.Value.MλMatch(Tokens._ASSIGN, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
								{
									this.MλMatched(c.c.Value);
									mThree_i = c.c.Value;
									c.c.Save();
									var exprFragment = c.c.CreateFragment();
									mTwo = Expr(in exprFragment);
									if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(mTwo))
										c.c.Rollback();
									else
									{
										c.c.Sync();
										c.c.Commit();
										mTwo_i = mTwo;
										// Only after Expr has committed is the shared cursor
										// brought back in step, so a failure earlier in the rule
										// leaves it as the first UpdateCursor left it.
										if (!FailTest.Nullable.MatcherOps.MλIsFail(UpdateCursor(ref cursor, ref c.c)))
										{
											c.c.SyncParent();
											return CreateGeneratorPattern1(mFour2_P, mFour_iP, mThree_i, mTwo_i);
										}
									}
								}

								else
									this.MλFailed(c.c.Value);
							}
						}
					}
				}
			}

			c.c.Reset(mZero);
			return null;
		}

		/// <summary>
		/// Requires the try keyword and a try clause; catch and finally are each optional and left
		/// null when absent. For "try x finally y" the result has a null catch clause and a finally
		/// clause holding y.
		/// </summary>
		private Snowflake.SnowConvert.Scala.AST.SclTryExpr1 TryExpr1(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int mNaught = 0;
			Zenletia.Parsers.Coco.Token mThree = null;

			Snowflake.SnowConvert.Scala.AST.SclTryClause mFive = null;

			Snowflake.SnowConvert.Scala.AST.SclTryClause mFive2 = null;

			Snowflake.SnowConvert.Scala.AST.SclCatchClause mSeven = null;

			Snowflake.SnowConvert.Scala.AST.SclCatchClause mSeven2 = null;

			Snowflake.SnowConvert.Scala.AST.SclFinallyClause mNine = null;

			Snowflake.SnowConvert.Scala.AST.SclFinallyClause mNine2 = null;

			Snowflake.SnowConvert.Scala.AST.SclFinallyClause mNine3 = mNine2;

			Snowflake.SnowConvert.Scala.AST.SclCatchClause mSeven3 = mSeven2;

			// Set only when both the TRY token and the try clause matched; without it the rule
			// resets and fails before looking for catch or finally.
			bool tryMatched = false;

			if (!s.MλAlloc(ref c))
			{
				return null;
			}

			mNaught = c.c.RootIndex;
			if (c.c.MoveNext())
			{
				if (c.c.Value != null
					&& c.c.Value.MλMatch(Tokens._TRY, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
				{
					this.MλMatched(c.c.Value);
					mThree = c.c.Value;
					// Beyond the token kind, the token text must equal the text of Keyword.Try; a
					// TRY token with different text fails here without a MλFailed call.
					if (!FailTest.Nullable.MatcherOps.MλIsFail(IsTrue(ref c.c, mThree.val == global::Snowflake.SnowConvert.Scala.AST.KeywordExt.ToText(global::Snowflake.SnowConvert.Scala.AST.Keyword.Try))))
					{
						c.c.Save();
						var tryFragment = c.c.CreateFragment();
						mFive = TryClause(in tryFragment);
						if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(mFive))
							c.c.Rollback();
						else
						{
							c.c.Sync();
							c.c.Commit();
							mFive2 = mFive;
							tryMatched = true;
						}
					}
				}

				else
					this.MλFailed(c.c.Value);
			}

			if (!tryMatched)
			{
				c.c.Reset(mNaught);
				return null;
			}

			// Two save points: the outer one (here) lets a missing catch clause be skipped as if
			// nothing was read, and the inner one is what the sub-rule's own Rollback uses.
			c.c.Save();
			mSeven3 = mSeven2;
			c.c.Save();
			var catchFragment = c.c.CreateFragment();
			mSeven = CatchClause(in catchFragment);
			if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(mSeven))
			{
				c.c.Rollback();
				c.c.Restore();
				// A failed catch clause falls back to the null snapshot, so the result carries no
				// partial catch node.
				mSeven2 = mSeven3;
			}

			else
			{
				c.c.Sync();
				c.c.Commit();
				mSeven2 = mSeven;
			}

			// Same optional pattern as catch: a missing finally leaves mNine2 null and the parse
			// position where catch, or the try clause, ended.
			c.c.Save();
			mNine3 = mNine2;
			c.c.Save();
			var finallyFragment = c.c.CreateFragment();
			mNine = FinallyClause(in finallyFragment);
			if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(mNine))
			{
				c.c.Rollback();
				c.c.Restore();
				mNine2 = mNine3;
			}

			else
			{
				c.c.Sync();
				c.c.Commit();
				mNine2 = mNine;
			}

			c.c.SyncParent();
			return CreateTryExpr1(mThree, mFive2, mSeven2, mNine2);
		}

		/// <summary>
		/// Tries a braced block first and then a plain expression; the first success returns, so
		/// input that fits both yields the block form.
		/// </summary>
		private Snowflake.SnowConvert.Scala.AST.SclTryClause TryClause(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int mZero = 0;

			Snowflake.SnowConvert.Scala.AST.SclTryClauseBlock mFive = null;

			Snowflake.SnowConvert.Scala.AST.SclTryClauseBlock mFive2 = null;
			if (s.MλAlloc(ref c))
			{
				mZero = c.c.RootIndex;
				c.c.Save();
				var fragment = c.c.CreateFragment();
				mFive = TryClauseBlock(in fragment);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(mFive))
					c.c.Rollback();

				else
				{
					c.c.Sync();
					c.c.Commit();
					mFive2 = mFive;
					c.c.SyncParent();
					return mFive2;
				}
			}

			// Resetting here lets the expression alternative start again from the root after a
			// failed block attempt.
			c.c.Reset(mZero);

			Snowflake.SnowConvert.Scala.AST.SclTryClauseExpr mSix = null;

			Snowflake.SnowConvert.Scala.AST.SclTryClauseExpr mSix2 = null;
			if (s.MλAlloc(ref c))
			{
				mZero = c.c.RootIndex;
				c.c.Save();
				var fragment = c.c.CreateFragment();
				mSix = TryClauseExpr(in fragment);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(mSix))
					c.c.Rollback();

				else
				{
					c.c.Sync();
					c.c.Commit();
					mSix2 = mSix;
					c.c.SyncParent();
					return mSix2;
				}
			}

			c.c.Reset(mZero);
			return null;
		}

		/// <summary>
		/// Matches '{', Block, '}' and keeps both brace tokens, so the node records the braces as
		/// well as the block.
		/// </summary>
		private Snowflake.SnowConvert.Scala.AST.SclTryClauseBlock TryClauseBlock(
			in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int mZero = 0;
			Zenletia.Parsers.Coco.Token mThree = null;

			Snowflake.SnowConvert.Scala.AST.SclBlock mFour = null;

			Snowflake.SnowConvert.Scala.AST.SclBlock mFour2 = null;
			Zenletia.Parsers.Coco.Token mFive = null;
			if (s.MλAlloc(ref c))
			{
				mZero = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (c.c.Value != null
						&& c.c.Value.MλMatch(Tokens._LBRACE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
					{
						this.MλMatched(c.c.Value);
						mThree = c.c.Value;
						c.c.Save();
						var fragment = c.c.CreateFragment();
						mFour = Block(in fragment);
						if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(mFour))
							c.c.Rollback();

						else
						{
							c.c.Sync();
							c.c.Commit();
							mFour2 = mFour;
							if (c.c.MoveNext())
							{
								if (c.c.Value != null
									&& c.c.Value.MλMatch(Tokens._RBRACE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
								{
									this.MλMatched(c.c.Value);
									mFive = c.c.Value;
									c.c.SyncParent();
									return CreateTryClauseBlock(mThree, mFour2, mFive);
								}

								// A token other than '}' after the block is reported through
								// MλFailed and the rule fails after resetting.
								this.MλFailed(c.c.Value);
							}
						}
					}

					else
						this.MλFailed(c.c.Value);
				}
			}

			c.c.Reset(mZero);
			return null;
		}

		/// <summary>
		/// Wraps a single Expr in a try-clause node; any Expr failure returns null after resetting.
		/// </summary>
		private Snowflake.SnowConvert.Scala.AST.SclTryClauseExpr TryClauseExpr(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int mZero = 0;

			Snowflake.SnowConvert.Scala.AST.SclExpr mThree = null;

			Snowflake.SnowConvert.Scala.AST.SclExpr mThree2_R = null;
			if (s.MλAlloc(ref c))
			{
				mZero = c.c.RootIndex;
				c.c.Save();
				var fragment = c.c.CreateFragment();
				mThree = Expr(in fragment);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(mThree))
					c.c.Rollback();

				else
				{
					c.c.Sync();
					c.c.Commit();
					mThree2_R = mThree;
					c.c.SyncParent();
					return CreateTryClauseExpr(mThree2_R);
				}
			}

			c.c.Reset(mZero);
			return null;
		}

		/// <summary>
		/// Matches 'catch', '{', one or more case clauses and '}', failing on the first token out
		/// of place. An empty "catch {}" fails, because CaseClauses needs at least one clause.
		/// </summary>
		private Snowflake.SnowConvert.Scala.AST.SclCatchClause CatchClause(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int mZero = 0;
			Zenletia.Parsers.Coco.Token mThree = null;
			Zenletia.Parsers.Coco.Token mFour = null;

			Snowflake.SnowConvert.Scala.AST.SclCaseClauses mFive = null;

			Snowflake.SnowConvert.Scala.AST.SclCaseClauses mFive2 = null;
			Zenletia.Parsers.Coco.Token mSix = null;
			if (s.MλAlloc(ref c))
			{
				mZero = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (c.c.Value != null
						&& c.c.Value.MλMatch(Tokens._CATCH, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
					{
						this.MλMatched(c.c.Value);
						mThree = c.c.Value;
						if (c.c.MoveNext())
						{
							if (c.c.Value != null
								&& c.c.Value.MλMatch(Tokens._LBRACE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
							{
								this.MλMatched(c.c.Value);
								mFour = c.c.Value;
								c.c.Save();
								var fragment = c.c.CreateFragment();
								mFive = CaseClauses(in fragment);
								if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(mFive))
									c.c.Rollback();

								else
								{
									c.c.Sync();
									c.c.Commit();
									mFive2 = mFive;
									if (c.c.MoveNext())
									{
										if (c.c.Value != null
											&& c.c.Value.MλMatch(Tokens._RBRACE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
										{
											this.MλMatched(c.c.Value);
											mSix = c.c.Value;
											c.c.SyncParent();
											return CreateCatchClause(mThree, mFour, mFive2, mSix);
										}

										this.MλFailed(c.c.Value);
									}
								}
							}

							else
								this.MλFailed(c.c.Value);
						}
					}

					else
						this.MλFailed(c.c.Value);
				}
			}

			c.c.Reset(mZero);
			return null;
		}

		/// <summary>
		/// Matches 'finally' followed by an Expr; a finally keyword with no parsable expression
		/// fails the whole rule.
		/// </summary>
		private Snowflake.SnowConvert.Scala.AST.SclFinallyClause FinallyClause(
			in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int mZero = 0;
			Zenletia.Parsers.Coco.Token mThree = null;

			Snowflake.SnowConvert.Scala.AST.SclExpr mFour = null;

			Snowflake.SnowConvert.Scala.AST.SclExpr mFive = null;
			if (s.MλAlloc(ref c))
			{
				mZero = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (c.c.Value != null
						&& c.c.Value.MλMatch(Tokens._FINALLY, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
					{
						this.MλMatched(c.c.Value);
						mThree = c.c.Value;
						c.c.Save();
						var fragment = c.c.CreateFragment();
						mFour = Expr(in fragment);
						if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(mFour))
							c.c.Rollback();

						else
						{
							c.c.Sync();
							c.c.Commit();
							mFive = mFour;
							c.c.SyncParent();
							return CreateFinallyClause(mThree, mFive);
						}
					}

					else
						this.MλFailed(c.c.Value);
				}
			}

			c.c.Reset(mZero);
			return null;
		}

		/// <summary>
		/// Collects CaseClause matches until one fails, and needs at least one. For three clauses
		/// followed by '}', the loop adds three entries, the fourth attempt rolls back and breaks,
		/// and the node holds a sequence of three.
		/// </summary>
		private Snowflake.SnowConvert.Scala.AST.SclCaseClauses CaseClauses(
			in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			// Bit 0 records that at least one clause matched; it stays clear when the first
			// attempt fails, so the rule returns null.
			uint mZero = 0;
			int mNaught = 0;

			Snowflake.SnowConvert.Scala.AST.SclCaseClause mThree = null;

			System.Collections.Generic.IList<global::Snowflake.SnowConvert.Scala.AST.SclCaseClause> mThree_l = null;

			int mThree_Length = 0;
			if (s.MλAlloc(ref c))
			{
				mNaught = c.c.RootIndex;
				mZero = mZero & 0xfffffffe;
				// mThree_l is still null here, so this starts at zero; it is updated after each
				// added clause.
				mThree_Length = ((mThree_l == null) ? 0 : (mThree_l.Count));
				while (true)
				{
					c.c.Save();
					var fragment = c.c.CreateFragment();
					mThree = CaseClause(in fragment);
					if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(mThree))
					{
						c.c.Rollback();
						break;
					}

					c.c.Sync();
					c.c.Commit();
					// AddBinding takes the list by ref, so the first call can create it from null.
					MatcherOps.AddBinding<Snowflake.SnowConvert.Scala.AST.SclCaseClause, Snowflake.SnowConvert.Scala.AST.SclCaseClause>(ref mThree_l, mThree);
					mZero = mZero | 0x1;
					mThree_Length = ((mThree_l == null)
						? 0
						: (mThree_l.Count));
				}

				if ((mZero & 0x1) != 0)
				{
					// SetLength is given the count taken after the last successful add, so the
					// list passed to ToSeq holds the committed clauses.
					MatcherOps.SetLength<Snowflake.SnowConvert.Scala.AST.SclCaseClause>(mThree_l, mThree_Length);
					c.c.SyncParent();
					return CreateCaseClauses(SequenceExt.ToSeq(mThree_l));
				}
			}

			c.c.Reset(mNaught);
			return null;
		}
	}
}
