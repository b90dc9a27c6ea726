/*
 * Parses the SQL exception-handling grammar. It covers a handler section introduced by EXCEPTION
 * or DECLARE, an optional EXIT/CONTINUE/UNDO HANDLER action, an optional FOR, and one or more WHEN
 * ... THEN handlers, plus SQLSTATE [VALUE] conditions. Each method allocates a cursor over its
 * fragment, reads tokens with MoveNext and MλMatch, and brackets every optional piece or sub-rule
 * call with Save, then Rollback on failure or Sync and Commit on success. Optional keywords are
 * tried present first, then Restore retries without them. On success a method calls SyncParent and
 * a Create* factory; on failure it calls Reset(rootIndex) and returns null.
 */
using System.Collections.Generic;

using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime;
using BindingOps = Zenletia.Matchine.Runtime.MatcherOps;
using FailCheck = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailCheck = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.AnsiSql.Parser

{
	public partial class SqlParser: BaseParser<SqlSource>, ISqlParser
	{
		/// <summary>
		/// Parses EXCEPTION, an optional action handler, an optional FOR and at least one
		/// ExceptionHandler. Alternatives run in this order: handler and FOR, handler only, FOR
		/// only, neither; the first that yields handlers wins. For EXCEPTION WHEN SQLEXCEPTION THEN
		/// stmt, ContinueOrExitHandler fails on WHEN and FOR fails on WHEN, so the retry without
		/// FOR parses one handler and actionHandler and forToken stay null.
		/// </summary>
		protected virtual SqlExceptionHandlerSection ExceptionHandlerSection(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Token exceptionToken = null;
			ISqlExceptionActionHandler handler = null;
			ISqlExceptionActionHandler actionHandler = null;
			Token forToken = null;
			SqlExceptionHandler exceptionHandler = null;
			IList<SqlExceptionHandler> handlers = null;
			int handlerCount = 0;
			// Values put back when a retry drops FOR or the action handler; both start out null.
			Token savedForToken = forToken;
			ISqlExceptionActionHandler savedActionHandler = actionHandler;
			Fragment<Token> fragment;
			bool attempt = true;
			bool startAtForRetry = false;
			bool parsed = false;

			if (!s.MλAlloc(ref cursor))
			{
				startAtForRetry = true;
			}
			else
			{
				rootIndex = cursor.c.RootIndex;
				// Stays false unless EXCEPTION matches, so any other first token or an empty
				// fragment falls through to Reset and null.
				attempt = false;
				if (cursor.c.MoveNext())
				{
					if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._EXCEPTION, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						exceptionToken = cursor.c.Value;
						attempt = true;
					}
					else
					{
						MλFailed(cursor.c.Value);
					}
				}
			}

			if (attempt)
			{
				// handlerReady is false when the action handler failed, which sends control
				// straight to the pass without it; omitHandler marks that second pass.
				bool handlerReady = true;
				bool omitHandler = false;
				if (!startAtForRetry)
				{
					// The outer Save is the point the later Restore returns to for the pass
					// without the action handler; the inner Save is the one rolled back or
					// committed around ContinueOrExitHandler.
					cursor.c.Save();
					savedActionHandler = actionHandler;
					cursor.c.Save();
					fragment = cursor.c.CreateFragment();
					handler = ContinueOrExitHandler(in fragment);
					if (FailCheck.MλIsFail(handler))
					{
						cursor.c.Rollback();
						handlerReady = false;
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						actionHandler = handler;
					}
				}

				// Runs at most two passes: with the action handler, then without it.
				while (true)
				{
					if (handlerReady)
					{
						bool omitFor = false;
						bool forMatched = false;
						if (!startAtForRetry)
						{
							// Save before FOR so the FOR-less retry can Restore to this position.
							cursor.c.Save();
							forMatched = true;
							if (!cursor.c.MoveNext())
							{
								// At end of input forMatched stays true and omitFor is set, so
								// handlers are tried once and no FOR-less retry follows.
								omitFor = true;
							}
							else
							{
								savedForToken = forToken;
								if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._FOR, this, default(RObjectType)))
								{
									MλMatched(cursor.c.Value);
									forToken = cursor.c.Value;
								}
								else
								{
									MλFailed(cursor.c.Value);
									forMatched = false;
								}
							}
						}
						startAtForRetry = false;

						while (true)
						{
							if (forMatched)
							{
								bool anyHandler = false;
								handlerCount = handlers == null ? 0 : handlers.Count;
								// Collects handlers until ExceptionHandler fails; the failed
								// attempt is rolled back, leaving the cursor after the last good
								// handler.
								while (true)
								{
									cursor.c.Save();
									fragment = cursor.c.CreateFragment();
									exceptionHandler = ExceptionHandler(in fragment);
									if (FailCheck.MλIsFail(exceptionHandler))
									{
										cursor.c.Rollback();
										break;
									}
									cursor.c.Sync();
									cursor.c.Commit();
									// handlers is passed by ref because it starts null.
									BindingOps.AddBinding<SqlExceptionHandler, SqlExceptionHandler>(ref handlers, exceptionHandler);
									anyHandler = true;
									handlerCount = handlers == null ? 0 : handlers.Count;
								}
								// An empty handler list means this alternative failed and the next
								// one is tried.
								if (anyHandler)
								{
									// Sets handlers to the count recorded after the last
									// successful append.
									BindingOps.SetLength(handlers, handlerCount);
									parsed = true;
									break;
								}
							}
							// Already the FOR-less try: drop the FOR save point and leave this
							// level.
							if (omitFor)
							{
								cursor.c.Rollback();
								break;
							}
							// Return to before FOR and retry the handler list with forToken back
							// at its saved value.
							cursor.c.Restore();
							omitFor = true;
							forToken = savedForToken;
							forMatched = true;
						}
						if (parsed)
							break;
					}
					// Both action-handler passes failed, so the section fails.
					if (omitHandler)
					{
						cursor.c.Rollback();
						break;
					}
					// Go back before the action handler, reset it to its saved value, and rerun
					// the FOR and handler steps without it.
					omitHandler = true;
					cursor.c.Restore();
					actionHandler = savedActionHandler;
					handlerReady = true;
				}
			}

			if (parsed)
			{
				cursor.c.SyncParent();
				return CreateExceptionHandlerSection(exceptionToken, actionHandler, forToken, handlers);
			}
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Matches EXIT, CONTINUE or UNDO followed by HANDLER. The first token is saved after being
		/// read, so every keyword is tested against that same token; when a keyword matches but
		/// HANDLER does not follow, Restore returns to it and the next keyword is tried. For UNDO X
		/// all three are tried, the last fails on X, and null is returned.
		/// </summary>
		protected virtual ISqlExceptionActionHandler ContinueOrExitHandler(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Token actionToken = null;
			Token handlerToken = null;
			bool keywordMatched = false;
			bool searching = true;
			bool triedContinue = false;
			bool triedUndo = false;
			bool parsed = false;

			if (!s.MλAlloc(ref cursor))
			{
				cursor.c.Restore();
			}
			else
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					// Save after reading the first token; both Restore and the final Rollback
					// refer to this point.
					cursor.c.Save();
					if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._EXIT, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						keywordMatched = true;
					}
					else
					{
						MλFailed(cursor.c.Value);
					}
				}
				else
				{
					// Empty fragment: nothing is searched and the method returns null.
					searching = false;
				}
			}

			if (searching)
			{
				while (true)
				{
					if (keywordMatched)
					{
						// Value is still the matched keyword here, so it becomes actionToken.
						actionToken = cursor.c.Value;
						if (cursor.c.MoveNext())
						{
							if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._HANDLER, this, default(RObjectType)))
							{
								MλMatched(cursor.c.Value);
								handlerToken = cursor.c.Value;
								parsed = true;
								break;
							}
							MλFailed(cursor.c.Value);
						}
						// HANDLER missing: step back to the keyword token so CONTINUE and UNDO can
						// be tested against it.
						cursor.c.Restore();
						keywordMatched = false;
					}
					if (!triedContinue)
					{
						triedContinue = true;
						if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._CONTINUE, this, default(RObjectType)))
						{
							MλMatched(cursor.c.Value);
							keywordMatched = true;
							continue;
						}
						MλFailed(cursor.c.Value);
					}
					if (!triedUndo)
					{
						triedUndo = true;
						if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._UNDO, this, default(RObjectType)))
						{
							MλMatched(cursor.c.Value);
							keywordMatched = true;
							continue;
						}
						MλFailed(cursor.c.Value);
					}
					// No keyword followed by HANDLER matched.
					cursor.c.Rollback();
					break;
				}
			}

			if (parsed)
			{
				cursor.c.SyncParent();
				return CreateContinueOrExitHandler(actionToken, handlerToken);
			}
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Parses WHEN, a comma-separated ExceptionCondition list, THEN and one LanguageStatement.
		/// WHEN and THEN are each tried present and then omitted, but the statement is parsed only
		/// when both tokens are set. An omitted keyword is reset to its saved null, so only the
		/// full WHEN ... THEN form yields a handler. WHEN NOT FOUND THEN stmt gives conditions [NOT
		/// FOUND] and statements [stmt].
		/// </summary>
		protected virtual SqlExceptionHandler ExceptionHandler(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int sliceBegin = 0;
			int rootIndex = 0;
			Token whenToken = null;
			IList<SqlExceptionCondition> conditions = null;
			IList<Token> commas = null;
			Slice<Token> slice = default(Slice<Token>);
			Token thenToken = null;
			ISqlStatement statement = null;
			IList<ISqlStatement> statements = null;
			Token savedThenToken = thenToken;
			Token savedWhenToken = whenToken;
			Fragment<Token> fragment;
			bool omitWhen = false;
			bool whenMatched = true;
			bool startAtThenRetry = false;
			bool parsed = false;

			if (!s.MλAlloc(ref cursor))
			{
				startAtThenRetry = true;
			}
			else
			{
				rootIndex = cursor.c.RootIndex;
				// Save before WHEN; the WHEN-less retry restores to here.
				cursor.c.Save();
				if (!cursor.c.MoveNext())
				{
					omitWhen = true;
				}
				else
				{
					savedWhenToken = whenToken;
					if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._WHEN, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						whenToken = cursor.c.Value;
					}
					else
					{
						MλFailed(cursor.c.Value);
						whenMatched = false;
					}
				}
			}

			while (true)
			{
				if (whenMatched)
				{
					bool conditionsParsed = false;
					bool omitThen = false;
					bool thenMatched = false;
					if (startAtThenRetry)
					{
						conditionsParsed = true;
					}
					else
					{
						cursor.c.Save();
						fragment = cursor.c.CreateFragment();
						// Seq reads ExceptionCondition items separated by COMMA into conditions
						// and the separators into commas; if it fails, conditionsParsed stays
						// false and control moves to the WHEN retry.
						if (NullableFailCheck.MλIsFail(Seq<SqlExceptionCondition, SqlParser>(this, ref fragment, (p, f) => p.ExceptionCondition(in f), Tokens._COMMA, ref conditions, ref commas, false, 1, int.MaxValue)))
						{
							cursor.c.Rollback();
						}
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							sliceBegin = cursor.c.RootIndex + 1;
							// Save before THEN so the THEN-less retry can restore here.
							cursor.c.Save();
							conditionsParsed = true;
							thenMatched = true;
							if (!cursor.c.MoveNext())
							{
								// Input ended after the conditions; no THEN-less retry is made.
								omitThen = true;
							}
							else
							{
								savedThenToken = thenToken;
								if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._THEN, this, default(RObjectType)))
								{
									MλMatched(cursor.c.Value);
									thenToken = cursor.c.Value;
								}
								else
								{
									MλFailed(cursor.c.Value);
									thenMatched = false;
								}
							}
						}
					}
					startAtThenRetry = false;

					if (conditionsParsed)
					{
						while (true)
						{
							if (thenMatched)
							{
								cursor.c.CreateSlice(sliceBegin, ref slice);
								// Both keywords are required before a statement is attempted.
								if (whenToken != null && thenToken != null)
								{
									cursor.c.Save();
									fragment = cursor.c.CreateFragment();
									// One statement ends the handler; a following WHEN is picked
									// up by the caller's next ExceptionHandler call.
									statement = LanguageStatement(in fragment, default(FollowSet));
									if (FailCheck.MλIsFail(statement))
									{
										cursor.c.Rollback();
									}
									else
									{
										cursor.c.Sync();
										cursor.c.Commit();
										BindingOps.AddBinding<ISqlStatement, ISqlStatement>(ref statements, statement);
										parsed = true;
										break;
									}
								}
							}
							if (omitThen)
							{
								cursor.c.Rollback();
								break;
							}
							// Retry without THEN; thenToken goes back to its saved null.
							cursor.c.Restore();
							omitThen = true;
							thenToken = savedThenToken;
							thenMatched = true;
						}
						if (parsed)
							break;
					}
				}
				if (omitWhen)
				{
					cursor.c.Rollback();
					break;
				}
				// Retry without WHEN; whenToken goes back to its saved null.
				cursor.c.Restore();
				omitWhen = true;
				whenToken = savedWhenToken;
				whenMatched = true;
			}

			if (parsed)
			{
				cursor.c.SyncParent();
				return CreateExceptionHandler(whenToken, conditions, commas, thenToken, statements);
			}
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Tries three alternatives in order, each on a fresh cursor from s after Reset. The first
		/// is a single OTHERS, SQLEXCEPTION or SQLWARNING keyword; the second is NOT followed by
		/// FOUND; the third is an ErrorCondition followed by any number of OrException parts. For A
		/// OR B OR C the third yields firstCondition A and orExceptions [OR B, OR C].
		/// </summary>
		protected virtual SqlExceptionCondition ExceptionCondition(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Token conditionToken = null;
			Fragment<Token> fragment;
			bool keywordMatched = false;
			bool searching = true;

			if (!s.MλAlloc(ref cursor))
			{
				cursor.c.Restore();
			}
			else
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					// Save after reading the token so Rollback can undo it when none of the three
					// keywords match.
					cursor.c.Save();
					if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._OTHERS, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						keywordMatched = true;
					}
					else
					{
						MλFailed(cursor.c.Value);
					}
				}
				else
				{
					searching = false;
				}
			}

			if (searching && !keywordMatched)
			{
				// No MoveNext: SQLEXCEPTION and SQLWARNING are tested against the same token as
				// OTHERS.
				if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._SQLEXCEPTION, this, default(RObjectType)))
				{
					MλMatched(cursor.c.Value);
					keywordMatched = true;
				}
				else
				{
					MλFailed(cursor.c.Value);
					if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._SQLWARNING, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						keywordMatched = true;
					}
					else
					{
						MλFailed(cursor.c.Value);
						cursor.c.Rollback();
					}
				}
			}

			if (keywordMatched)
			{
				// Value is the matched keyword, which is the whole condition.
				conditionToken = cursor.c.Value;
				cursor.c.SyncParent();
				return CreateConditionValue(conditionToken);
			}
			// Rewind to the fragment start before trying NOT FOUND.
			cursor.c.Reset(rootIndex);

			Token notToken = null;
			Token foundToken = null;
			// NOT must be followed by FOUND; NOT alone, or NOT at the end, falls through to the
			// reset below.
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._NOT, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						notToken = cursor.c.Value;
						if (cursor.c.MoveNext())
						{
							if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._FOUND, this, default(RObjectType)))
							{
								MλMatched(cursor.c.Value);
								foundToken = cursor.c.Value;
								cursor.c.SyncParent();
								return CreateExceptionNotFound(notToken, foundToken);
							}
							MλFailed(cursor.c.Value);
						}
					}
					else
					{
						MλFailed(cursor.c.Value);
					}
				}
			}
			cursor.c.Reset(rootIndex);

			ISqlExceptionValue errorCondition = null;
			ISqlExceptionValue firstCondition = null;
			SqlOrException orException = null;
			IList<SqlOrException> orExceptions = null;
			int orCount = 0;
			// Last alternative: an ErrorCondition, optionally chained with OR.
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				errorCondition = ErrorCondition(in fragment);
				if (FailCheck.MλIsFail(errorCondition))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					firstCondition = errorCondition;
					orCount = orExceptions == null ? 0 : orExceptions.Count;
					// Zero OR parts still succeed; the loop ends at the first OrException failure.
					while (true)
					{
						cursor.c.Save();
						fragment = cursor.c.CreateFragment();
						orException = OrException(in fragment);
						if (FailCheck.MλIsFail(orException))
						{
							cursor.c.Rollback();
							break;
						}
						cursor.c.Sync();
						cursor.c.Commit();
						BindingOps.AddBinding<SqlOrException, SqlOrException>(ref orExceptions, orException);
						orCount = orExceptions == null ? 0 : orExceptions.Count;
					}
					// Sets orExceptions to the count recorded after the last append.
					BindingOps.SetLength(orExceptions, orCount);
					cursor.c.SyncParent();
					return CreateExceptionOrSequence(firstCondition, orExceptions);
				}
			}
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Matches OR followed by an ErrorCondition. When OR is present but no condition follows,
		/// the inner Save is rolled back and the cursor reset, so the caller's loop stops before
		/// that OR.
		/// </summary>
		protected virtual SqlOrException OrException(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Token orToken = null;
			ISqlExceptionValue errorCondition = null;
			ISqlExceptionValue condition = null;
			Fragment<Token> fragment;

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._OR, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						orToken = cursor.c.Value;
						cursor.c.Save();
						fragment = cursor.c.CreateFragment();
						errorCondition = ErrorCondition(in fragment);
						if (FailCheck.MλIsFail(errorCondition))
						{
							cursor.c.Rollback();
						}
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							condition = errorCondition;
							cursor.c.SyncParent();
							return CreateOrException(orToken, condition);
						}
					}
					else
					{
						MλFailed(cursor.c.Value);
					}
				}
			}
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Parses DECLARE, a required action handler, an optional FOR and at least one
		/// ExceptionHandler. If ContinueOrExitHandler fails, attempt stays false and null is
		/// returned. FOR is tried present first, then omitted. The DECLARE token fills the first
		/// slot of the built section.
		/// </summary>
		protected virtual SqlExceptionHandlerSection DeclareExceptionHandler(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Token declareToken = null;
			ISqlExceptionActionHandler handler = null;
			ISqlExceptionActionHandler actionHandler = null;
			Token forToken = null;
			SqlExceptionHandler exceptionHandler = null;
			IList<SqlExceptionHandler> handlers = null;
			int handlerCount = 0;
			Token savedForToken = forToken;
			Fragment<Token> fragment;
			bool attempt = false;
			bool omitFor = false;
			bool forMatched = true;
			bool parsed = false;

			if (!s.MλAlloc(ref cursor))
			{
				attempt = true;
				forMatched = false;
			}
			else
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._DECLARE, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						declareToken = cursor.c.Value;
						// The action handler is not optional here: its failure leaves attempt
						// false.
						cursor.c.Save();
						fragment = cursor.c.CreateFragment();
						handler = ContinueOrExitHandler(in fragment);
						if (FailCheck.MλIsFail(handler))
						{
							cursor.c.Rollback();
						}
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							actionHandler = handler;
							// Save before FOR so the FOR-less retry can restore here.
							cursor.c.Save();
							if (!cursor.c.MoveNext())
							{
								omitFor = true;
							}
							else
							{
								savedForToken = forToken;
								if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._FOR, this, default(RObjectType)))
								{
									MλMatched(cursor.c.Value);
									forToken = cursor.c.Value;
								}
								else
								{
									MλFailed(cursor.c.Value);
									forMatched = false;
								}
							}
							// Set only after DECLARE and the action handler both matched.
							attempt = true;
						}
					}
					else
					{
						MλFailed(cursor.c.Value);
					}
				}
			}

			if (attempt)
			{
				while (true)
				{
					if (forMatched)
					{
						bool anyHandler = false;
						handlerCount = handlers == null ? 0 : handlers.Count;
						while (true)
						{
							cursor.c.Save();
							fragment = cursor.c.CreateFragment();
							exceptionHandler = ExceptionHandler(in fragment);
							if (FailCheck.MλIsFail(exceptionHandler))
							{
								cursor.c.Rollback();
								break;
							}
							cursor.c.Sync();
							cursor.c.Commit();
							BindingOps.AddBinding<SqlExceptionHandler, SqlExceptionHandler>(ref handlers, exceptionHandler);
							anyHandler = true;
							handlerCount = handlers == null ? 0 : handlers.Count;
						}
						// At least one handler is needed for success.
						if (anyHandler)
						{
							BindingOps.SetLength(handlers, handlerCount);
							parsed = true;
							break;
						}
					}
					// Already the FOR-less try, so the declaration fails.
					if (omitFor)
					{
						cursor.c.Rollback();
						break;
					}
					// Retry the handler list without FOR, restoring forToken to its saved null.
					cursor.c.Restore();
					omitFor = true;
					forToken = savedForToken;
					forMatched = true;
				}
			}

			if (parsed)
			{
				cursor.c.SyncParent();
				return CreateExceptionHandlerSection(declareToken, actionHandler, forToken, handlers);
			}
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Parses SQLSTATE, an optional VALUE and an Expression. With VALUE present, Expression is
		/// tried after it; if that fails, Restore goes back before VALUE and tries again with
		/// valueToken reset. For SQLSTATE x the VALUE test fails on x, so the loop restores at once
		/// and parses x as the expression with valueToken null.
		/// </summary>
		protected virtual SqlErrorStateCondition ErrorStateCondition(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Token sqlStateToken = null;
			Token valueToken = null;
			SqlExpr expression = null;
			SqlExpr value = null;
			Token savedValueToken = valueToken;
			Fragment<Token> fragment;
			bool attempt = false;
			bool omitValue = false;
			bool valueMatched = true;
			bool parsed = false;

			if (!s.MλAlloc(ref cursor))
			{
				attempt = true;
				valueMatched = false;
			}
			else
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._SQLSTATE, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						sqlStateToken = cursor.c.Value;
						// Save before VALUE; the retry without VALUE restores here.
						cursor.c.Save();
						if (!cursor.c.MoveNext())
						{
							// Input ended after SQLSTATE: one Expression attempt is made, then no
							// retry.
							omitValue = true;
						}
						else
						{
							savedValueToken = valueToken;
							if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._VALUE, this, default(RObjectType)))
							{
								MλMatched(cursor.c.Value);
								valueToken = cursor.c.Value;
							}
							else
							{
								MλFailed(cursor.c.Value);
								valueMatched = false;
							}
						}
						// Set only when SQLSTATE matched; any other first token returns null.
						attempt = true;
					}
					else
					{
						MλFailed(cursor.c.Value);
					}
				}
			}

			if (attempt)
			{
				while (true)
				{
					if (valueMatched)
					{
						cursor.c.Save();
						fragment = cursor.c.CreateFragment();
						expression = Expression(in fragment);
						if (FailCheck.MλIsFail(expression))
						{
							cursor.c.Rollback();
						}
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							value = expression;
							parsed = true;
							break;
						}
					}
					// Already tried without VALUE, so the condition fails.
					if (omitValue)
					{
						cursor.c.Rollback();
						break;
					}
					// Go back before the VALUE position and parse the expression from there.
					cursor.c.Restore();
					omitValue = true;
					valueToken = savedValueToken;
					valueMatched = true;
				}
			}

			if (parsed)
			{
				cursor.c.SyncParent();
				return CreateErrorStateCondition(sqlStateToken, valueToken, value);
			}
			cursor.c.Reset(rootIndex);
			return null;
		}
	}
}
