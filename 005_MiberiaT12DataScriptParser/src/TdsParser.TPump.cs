/*
 * Parses statements of the TPump part of a script by backtracking descent over a token fragment,
 * returning an AST node from a Create method or a null or default value when nothing matches. Each
 * rule allocates a cursor on its fragment, tries its alternatives in order, and after a failed
 * alternative resets to the root index it recorded, so the next alternative starts at the same
 * token. A sub-rule is called on a fragment made from the cursor between Save and either Rollback
 * on failure or Sync plus Commit on success, and SyncParent runs before each successful return.
 * TPNotifyMode calls TPExitOrTPMsg, which calls TPText; TPRunWithIgnore calls TPIgnore. Bits in a
 * local options word record which keyword or optional branch has been tried, so the goto loops
 * that retry them end.
 */
namespace Miberia.T12Data.Script.Parser
{
	using global::SnowFlake.Common.Script.Ast;
	using global::Zenletia.Matchine.Runtime;
	using global::Zenletia.Matchine.Runtime.Matcher;
	using global::Zenletia.Matchine.Runtime.Collections;
	using global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
	
	#pragma warning disable 0108
	public partial class TdsParser
	{
		/// <summary>
		/// Parses either the lone keyword OFF, returned through ToKeyword, or a level keyword (LOW,
		/// MEDIUM, HIGH or ULTRA) followed by a required TPExitOrTPMsg, returned through
		/// CreateTPNotifyMode. OFF is tried first, and the default Choice is returned on no match.
		/// </summary>
		protected global::Zenletia.Common.AST.Choice<global::Miberia.T12Data.Script.Ast.TdsKeyword, global::Miberia.T12Data.Script.Ast.TdsTPumpNotifyMode> TPNotifyMode(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor;
			cursor = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
			// Bit 0 marks MEDIUM as tried, bit 1 HIGH and bit 2 ULTRA; LOW needs no bit because it
			// is tested only once, straight after the first MoveNext.
			uint options = 0;
			// Position recorded when the cursor is allocated; each failed alternative resets to it
			// so the next one starts on the same token.
			int rootIndex = 0;
			global::Zenletia.Parsers.Coco.Token offToken = null;

			// Alternative .1
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;

				// An empty fragment gives no token, so this alternative is skipped and the cursor
				// is reset.
				if (cursor.c.MoveNext())
				{
					// Matching 'OFF' : terminal
					if ((cursor.c.Value != null) && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.T12Data.Script.Parser.Tokens._OFF, this, new global::Zenletia.Matchine.Runtime.Matcher.RObjectType()))
					{
						// Success
						this.MλMatched(cursor.c.Value);
						offToken = cursor.c.Value;

						cursor.c.SyncParent();
						// OFF alone is the whole result, so nothing after it is read.
						return (global::Zenletia.Common.AST.Choice<global::Miberia.T12Data.Script.Ast.TdsKeyword, global::Miberia.T12Data.Script.Ast.TdsTPumpNotifyMode>)this.ToKeyword(offToken);
					}
					else
					{
						// Failure
						this.MλFailed(cursor.c.Value);
					}
				}
			}
			// Reached when OFF did not match; returns to the first token before trying the level
			// form.
			cursor.c.Reset(rootIndex);

			// Alternative .2
			global::Zenletia.Parsers.Coco.Token levelToken = null;
			global::Zenletia.Common.AST.Choice<global::Miberia.T12Data.Script.Ast.TdsTPumpExit, global::Miberia.T12Data.Script.Ast.TdsTPumpMsg> exitOrMsg = default(global::Zenletia.Common.AST.Choice<global::Miberia.T12Data.Script.Ast.TdsTPumpExit, global::Miberia.T12Data.Script.Ast.TdsTPumpMsg>);
			global::Zenletia.Common.AST.Choice<global::Miberia.T12Data.Script.Ast.TdsTPumpExit, global::Miberia.T12Data.Script.Ast.TdsTPumpMsg> matchedExitOrMsg = default(global::Zenletia.Common.AST.Choice<global::Miberia.T12Data.Script.Ast.TdsTPumpExit, global::Miberia.T12Data.Script.Ast.TdsTPumpMsg>);
			Fragment<global::Zenletia.Parsers.Coco.Token> fragment;

			if (!s.MλAlloc(ref cursor))
			{
				goto RestoreLevel;
			}
			rootIndex = cursor.c.RootIndex;

			if (!cursor.c.MoveNext())
			{
				// An empty fragment has no level token, so the rule resets and returns the
				// default.
				goto ResetLevel;
			}
			// Marks the level token position so RestoreLevel can return to it and test the next
			// level keyword after a failed TPExitOrTPMsg.
			cursor.c.Save();

			// Option (0,1)
			options &= ~(1U << 2);

			// Bits 2, 1 and 0 are all cleared before the level loop, so MEDIUM, HIGH and ULTRA
			// each get one test in this pass.
			options &= ~(1U << 1);

			options &= ~(1U << 0);

			// Matching 'LOW' : terminal
			if (!((cursor.c.Value != null) && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.T12Data.Script.Parser.Tokens._LOW, this, new global::Zenletia.Matchine.Runtime.Matcher.RObjectType())))
			{
				// Failure
				this.MλFailed(cursor.c.Value);
				// LOW failed; TryNextLevel tests the same token against the remaining level
				// keywords.
				goto TryNextLevel;
			}
			// Success
			this.MλMatched(cursor.c.Value);

// Every successful level keyword jumps here, so levelToken holds whichever one matched.
LevelMatched:
			levelToken = cursor.c.Value;

			// Second Save so a failed TPExitOrTPMsg can be rolled back without losing the level
			// token position.
			cursor.c.Save();

			// Matching TPExitOrTPMsg : ScssNonTerminal
			fragment = cursor.c.CreateFragment();
			// The sub-rule starts after the level token and its result is required; a failure
			// sends control on to the next level keyword.
			exitOrMsg = this.TPExitOrTPMsg(fragment);
			if (exitOrMsg.MλIsFail())
			{
				// For example, LOW followed by a token that begins neither the MSG nor the exit
				// form rolls back here, restores to the LOW token, fails MEDIUM, HIGH and ULTRA
				// against it and returns the default.
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				// Kept in matchedExitOrMsg for CreateTPNotifyMode.
				matchedExitOrMsg = exitOrMsg;
				goto NotifyModeMatched;
			}

RestoreLevel:
			cursor.c.Restore();

// Each bit is set before its keyword test, so a jump back to LevelMatched that fails again cannot
// retry the same keyword; once all three are set control falls to the rollback.
TryNextLevel:
			if ((options & (1U << 0)) == 0)
			{
				options |= (1U << 0);

				// Matching 'MEDIUM' : terminal
				if ((cursor.c.Value != null) && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.T12Data.Script.Parser.Tokens._MEDIUM, this, new global::Zenletia.Matchine.Runtime.Matcher.RObjectType()))
				{
					// Success
					this.MλMatched(cursor.c.Value);
					goto LevelMatched;
				}
				// Failure
				this.MλFailed(cursor.c.Value);
			}

			if ((options & (1U << 1)) == 0)
			{
				options |= (1U << 1);

				// Matching 'HIGH' : terminal
				if ((cursor.c.Value != null) && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.T12Data.Script.Parser.Tokens._HIGH, this, new global::Zenletia.Matchine.Runtime.Matcher.RObjectType()))
				{
					// Success
					this.MλMatched(cursor.c.Value);
					goto LevelMatched;
				}
				// Failure
				this.MλFailed(cursor.c.Value);
			}

			if ((options & (1U << 2)) == 0)
			{
				options |= (1U << 2);

				// Matching 'ULTRA' : terminal
				if ((cursor.c.Value != null) && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.T12Data.Script.Parser.Tokens._ULTRA, this, new global::Zenletia.Matchine.Runtime.Matcher.RObjectType()))
				{
					// Success
					this.MλMatched(cursor.c.Value);
					goto LevelMatched;
				}
				// Failure
				this.MλFailed(cursor.c.Value);
			}

			// No level keyword led to a full match: undo the Save taken on the first token and
			// reset to the root.
			cursor.c.Rollback();

ResetLevel:
			cursor.c.Reset(rootIndex);
			return default(global::Zenletia.Common.AST.Choice<global::Miberia.T12Data.Script.Ast.TdsKeyword, global::Miberia.T12Data.Script.Ast.TdsTPumpNotifyMode>);

NotifyModeMatched:
			cursor.c.SyncParent();
			// Reached only after both a level keyword and TPExitOrTPMsg matched.
			return (global::Zenletia.Common.AST.Choice<global::Miberia.T12Data.Script.Ast.TdsKeyword, global::Miberia.T12Data.Script.Ast.TdsTPumpNotifyMode>)this.CreateTPNotifyMode(levelToken, matchedExitOrMsg);
		}

		/// <summary>
		/// Parses MSG followed by a literal, built by CreateTPMsg, or an exit keyword (EXIT,
		/// EXITEON or EXIT64) followed by IDENT and an optional TPText, built by CreateTPExit. The
		/// MSG form is tried first and the default Choice is returned on no match.
		/// </summary>
		protected global::Zenletia.Common.AST.Choice<global::Miberia.T12Data.Script.Ast.TdsTPumpExit, global::Miberia.T12Data.Script.Ast.TdsTPumpMsg> TPExitOrTPMsg(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor;
			cursor = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
			// Bit 1 marks EXITEON as tried, bit 2 EXIT64, and bit 0 guards the single pass that
			// accepts the exit form without TPText.
			uint options = 0;
			int rootIndex = 0;
			global::Zenletia.Parsers.Coco.Token msgToken = null;
			global::Miberia.T12Data.Script.Ast.TdsLiteralExpr literal = null;
			global::Miberia.T12Data.Script.Ast.TdsLiteralExpr matchedLiteral = null;
			Fragment<global::Zenletia.Parsers.Coco.Token> fragment;

			// Alternative .3
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;

				if (cursor.c.MoveNext())
				{
					// Matching 'MSG' : terminal
					if ((cursor.c.Value != null) && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.T12Data.Script.Parser.Tokens._MSG, this, new global::Zenletia.Matchine.Runtime.Matcher.RObjectType()))
					{
						// Success
						this.MλMatched(cursor.c.Value);
						msgToken = cursor.c.Value;

						cursor.c.Save();

						fragment = cursor.c.CreateFragment();
						// The literal must follow MSG directly; if LiteralExpr fails the MSG
						// alternative is dropped and the exit form is tried from the first token.
						literal = this.LiteralExpr(fragment);
						if (literal.MλIsFail())
						{
							cursor.c.Rollback();
						}
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							matchedLiteral = literal;

							cursor.c.SyncParent();
							return (global::Zenletia.Common.AST.Choice<global::Miberia.T12Data.Script.Ast.TdsTPumpExit, global::Miberia.T12Data.Script.Ast.TdsTPumpMsg>)this.CreateTPMsg(msgToken, matchedLiteral);
						}
					}
					else
					{
						// Failure
						this.MλFailed(cursor.c.Value);
					}
				}
			}
			// Returns to the first token for the exit alternative.
			cursor.c.Reset(rootIndex);

			// Alternative .4
			global::Zenletia.Parsers.Coco.Token exitToken = null;
			global::Zenletia.Parsers.Coco.Token identToken = null;
			global::Miberia.T12Data.Script.Ast.TdsTPumpText text = null;
			global::Miberia.T12Data.Script.Ast.TdsTPumpText matchedText = null;
			// savedText is null here, so skipping the optional text leaves matchedText null for
			// CreateTPExit.
			global::Miberia.T12Data.Script.Ast.TdsTPumpText savedText = matchedText;

			if (!s.MλAlloc(ref cursor))
			{
				goto TryWithoutText;
			}
			rootIndex = cursor.c.RootIndex;

			if (!cursor.c.MoveNext())
			{
				// An empty fragment has no exit keyword, so the rule resets and returns the
				// default.
				goto ResetExit;
			}
			// Position of the exit keyword, restored by RestoreExit before EXITEON and EXIT64 are
			// tested on the same token.
			cursor.c.Save();

			// Option (1,2)
			options &= ~(1U << 2);

			options &= ~(1U << 1);

			// Matching 'EXIT' : terminal
			if (!((cursor.c.Value != null) && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.T12Data.Script.Parser.Tokens._EXIT, this, new global::Zenletia.Matchine.Runtime.Matcher.RObjectType())))
			{
				// Failure
				this.MλFailed(cursor.c.Value);
				// EXIT failed; TryNextExit tests the same token against EXITEON and EXIT64.
				goto TryNextExit;
			}
			// Success
			this.MλMatched(cursor.c.Value);

// Entered from any of the three exit keywords; IDENT must follow directly.
ExitMatched:
			exitToken = cursor.c.Value;

			if (!cursor.c.MoveNext())
			{
				goto RestoreExit;
			}

			// Matching 'IDENT' : terminal
			if (!((cursor.c.Value != null) && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.T12Data.Script.Parser.Tokens._IDENT, this, new global::Zenletia.Matchine.Runtime.Matcher.RObjectType())))
			{
				// Failure
				this.MλFailed(cursor.c.Value);
				// A missing IDENT restores to the exit keyword token and tests the untried exit
				// keywords on it; for example, EXIT followed by a literal ends by testing EXIT
				// against EXITEON and EXIT64 and returning the default.
				goto RestoreExit;
			}
			// Success
			this.MλMatched(cursor.c.Value);
			identToken = cursor.c.Value;

			cursor.c.Save();

			// Guard option
			options &= ~(1U << 0);

			// The guard bit is cleared on every pass through IDENT, so whichever exit keyword
			// matched gets one chance to finish without TPText.
			savedText = matchedText;
			cursor.c.Save();

			fragment = cursor.c.CreateFragment();
			// TPText is tried first; only if it fails does TryWithoutText accept the exit form
			// without it.
			text = this.TPText(fragment);
			if (text.MλIsFail())
			{
				// Drops any tokens TPText read, then control falls into TryWithoutText.
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				matchedText = text;
				goto ExitMatchedWhole;
			}

// With the guard bit still clear, Restore returns to the position saved after IDENT and the exit
// form is accepted with savedText; for example, EXIT, a name and then a token other than TEXT
// yields an exit node with null text.
TryWithoutText:
			if ((options & (1U << 0)) == 0)
			{
				options |= (1U << 0);

				cursor.c.Restore();
				matchedText = savedText;
				goto ExitMatchedWhole;
			}

			cursor.c.Rollback();

RestoreExit:
			cursor.c.Restore();

// Same pattern as the level keywords: each bit is set before its test so the jumps back to
// ExitMatched cannot loop.
TryNextExit:
			if ((options & (1U << 1)) == 0)
			{
				options |= (1U << 1);

				// Matching 'EXITEON' : terminal
				if ((cursor.c.Value != null) && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.T12Data.Script.Parser.Tokens._EXITEON, this, new global::Zenletia.Matchine.Runtime.Matcher.RObjectType()))
				{
					// Success
					this.MλMatched(cursor.c.Value);
					goto ExitMatched;
				}
				// Failure
				this.MλFailed(cursor.c.Value);
			}

			if ((options & (1U << 2)) == 0)
			{
				options |= (1U << 2);

				// Matching 'EXIT64' : terminal
				if ((cursor.c.Value != null) && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.T12Data.Script.Parser.Tokens._EXIT64, this, new global::Zenletia.Matchine.Runtime.Matcher.RObjectType()))
				{
					// Success
					this.MλMatched(cursor.c.Value);
					goto ExitMatched;
				}
				// Failure
				this.MλFailed(cursor.c.Value);
			}

			// No exit keyword led to a match: undo the Save on the first token and reset to the
			// root.
			cursor.c.Rollback();

ResetExit:
			cursor.c.Reset(rootIndex);
			return default(global::Zenletia.Common.AST.Choice<global::Miberia.T12Data.Script.Ast.TdsTPumpExit, global::Miberia.T12Data.Script.Ast.TdsTPumpMsg>);

ExitMatchedWhole:
			cursor.c.SyncParent();
			// matchedText is null when TPText was skipped.
			return (global::Zenletia.Common.AST.Choice<global::Miberia.T12Data.Script.Ast.TdsTPumpExit, global::Miberia.T12Data.Script.Ast.TdsTPumpMsg>)this.CreateTPExit(exitToken, identToken, matchedText);
		}

		/// <summary>
		/// Parses TEXT followed by a required literal into CreateTPText; returns null when either
		/// part is missing.
		/// </summary>
		protected global::Miberia.T12Data.Script.Ast.TdsTPumpText TPText(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
		{
			// Alternative .6
			CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor;
			cursor = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
			int rootIndex = 0;
			global::Zenletia.Parsers.Coco.Token textToken = null;
			global::Miberia.T12Data.Script.Ast.TdsLiteralExpr literal = null;
			global::Miberia.T12Data.Script.Ast.TdsLiteralExpr matchedLiteral = null;

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;

				if (cursor.c.MoveNext())
				{
					// Matching 'TEXT' : terminal
					if ((cursor.c.Value != null) && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.T12Data.Script.Parser.Tokens._TEXT, this, new global::Zenletia.Matchine.Runtime.Matcher.RObjectType()))
					{
						// Success
						this.MλMatched(cursor.c.Value);
						textToken = cursor.c.Value;

						cursor.c.Save();

						Fragment<global::Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
						literal = this.LiteralExpr(fragment);
						if (literal.MλIsFail())
						{
							cursor.c.Rollback();
						}
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							matchedLiteral = literal;

							cursor.c.SyncParent();
							return this.CreateTPText(textToken, matchedLiteral);
						}
					}
					else
					{
						// Failure
						this.MλFailed(cursor.c.Value);
					}
				}
			}
			// Every failure path comes here to put the cursor back at the root index before
			// returning null.
			cursor.c.Reset(rootIndex);

			return null;
		}

		/// <summary>
		/// Reads no token itself: passes the fragment and the caller's point token to
		/// CommonLogOffStatement, wraps a match with CreateTPLogOff, and returns null when that
		/// statement does not match.
		/// </summary>
		protected global::Miberia.T12Data.Script.Ast.TdsTPumpLogOff TPLogOff(in Fragment<global::Zenletia.Parsers.Coco.Token> s, /* attribute */ global::Zenletia.Parsers.Coco.Token point)
		{
			// Alternative .7
			CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor;
			cursor = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
			int rootIndex = 0;
			global::Miberia.T12Data.Script.Ast.TdsCommonLogOff logOff = null;
			global::Miberia.T12Data.Script.Ast.TdsCommonLogOff matchedLogOff = null;

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				// Saved before any MoveNext, so the sub-rule starts on the fragment's first token.
				cursor.c.Save();

				Fragment<global::Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
				logOff = this.CommonLogOffStatement(fragment, point);
				if (logOff.MλIsFail())
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					matchedLogOff = logOff;

					cursor.c.SyncParent();
					return this.CreateTPLogOff(matchedLogOff);
				}
			}
			cursor.c.Reset(rootIndex);

			return null;
		}

		/// <summary>
		/// Parses RUN FILE followed by a FilePath and an optional TPIgnore, and builds the node
		/// with CreateRunWithIgnore together with the point token the caller supplies. RUN, FILE
		/// and the path are all required.
		/// </summary>
		protected global::Miberia.T12Data.Script.Ast.TdsRunWithIgnore TPRunWithIgnore(in Fragment<global::Zenletia.Parsers.Coco.Token> s, /* attribute */ global::Zenletia.Parsers.Coco.Token point)
		{
			// Alternative .8
			CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor;
			cursor = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
			// Bit 0 guards the single retry that accepts the statement without TPIgnore.
			uint options = 0;
			int rootIndex = 0;
			global::Zenletia.Parsers.Coco.Token runToken = null;
			global::Zenletia.Parsers.Coco.Token fileToken = null;
			global::Miberia.T12Data.Script.Ast.TdsPath filePath = null;
			global::Miberia.T12Data.Script.Ast.TdsPath matchedPath = null;
			global::Miberia.T12Data.Script.Ast.TdsIgnore ignore = null;
			global::Miberia.T12Data.Script.Ast.TdsIgnore matchedIgnore = null;
			// savedIgnore starts null, so dropping the ignore clause passes null to
			// CreateRunWithIgnore.
			global::Miberia.T12Data.Script.Ast.TdsIgnore savedIgnore = matchedIgnore;
			Fragment<global::Zenletia.Parsers.Coco.Token> fragment;

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;

				if (!cursor.c.MoveNext())
				{
					// Failure
					goto ResetRun;
				}

				// Matching 'RUN' : terminal
				if (!((cursor.c.Value != null) && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.T12Data.Script.Parser.Tokens._RUN, this, new global::Zenletia.Matchine.Runtime.Matcher.RObjectType())))
				{
					// Failure
					this.MλFailed(cursor.c.Value);
					goto ResetRun;
				}
				// Success
				this.MλMatched(cursor.c.Value);
				runToken = cursor.c.Value;

				if (!cursor.c.MoveNext())
				{
					// Failure
					goto ResetRun;
				}

				// Matching 'FILE' : terminal
				if (!((cursor.c.Value != null) && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.T12Data.Script.Parser.Tokens._FILE, this, new global::Zenletia.Matchine.Runtime.Matcher.RObjectType())))
				{
					// Failure
					this.MλFailed(cursor.c.Value);
					goto ResetRun;
				}
				// Success
				this.MλMatched(cursor.c.Value);
				fileToken = cursor.c.Value;

				cursor.c.Save();

				fragment = cursor.c.CreateFragment();
				// Both true arguments are passed to FilePath as given; a failed path ends the rule
				// because the path is not optional.
				filePath = this.FilePath(fragment, true, true);
				if (filePath.MλIsFail())
				{
					cursor.c.Rollback();

					// Failure
					goto ResetRun;
				}
				cursor.c.Sync();
				cursor.c.Commit();
				matchedPath = filePath;
				// The position after the committed path is saved so the statement can still end
				// here when the optional clause is absent.
				cursor.c.Save();

				// Option (-1,8)
				options &= ~(1U << 0);

				savedIgnore = matchedIgnore;
				cursor.c.Save();

				fragment = cursor.c.CreateFragment();
				// TPIgnore is tried once; on failure control leaves the block and the guard below
				// accepts the statement without it, so RUN FILE with a path and no .IGNORE. gives
				// a null ignore.
				ignore = this.TPIgnore(fragment);
				if (ignore.MλIsFail())
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					matchedIgnore = ignore;
					goto RunMatched;
				}
			}

			// First arrival with the guard clear: Restore returns to the position after the path
			// and the statement is built with savedIgnore.
			if ((options & (1U << 0)) == 0)
			{
				options |= (1U << 0);

				cursor.c.Restore();
				matchedIgnore = savedIgnore;
				goto RunMatched;
			}

			cursor.c.Rollback();

ResetRun:
			cursor.c.Reset(rootIndex);
			return null;

RunMatched:
			cursor.c.SyncParent();
			return this.CreateRunWithIgnore(point, runToken, fileToken, matchedPath, matchedIgnore);
		}

		/// <summary>
		/// Parses .IGNORE. in four forms tried in order: THRU and an end literal; a start literal,
		/// THRU and an end literal; a start literal and a bare THRU; and a start literal alone. The
		/// first builds a plain Thru node and the others pair the start literal with a Thru node or
		/// null through CreateThruWithCharposOne; null is returned when none match.
		/// </summary>
		protected global::Miberia.T12Data.Script.Ast.TdsIgnore TPIgnore(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor;
			cursor = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
			// rootIndex is reassigned at the start of each alternative and each block resets to it
			// on failure, so every alternative begins at the .IGNORE. token.
			int rootIndex = 0;
			Fragment<global::Zenletia.Parsers.Coco.Token> fragment;

			{
				// Alternative .9
				global::Zenletia.Parsers.Coco.Token ignoreToken = null;
				global::Zenletia.Parsers.Coco.Token thruToken = null;
				global::Miberia.T12Data.Script.Ast.TdsLiteralExpr literal = null;
				global::Miberia.T12Data.Script.Ast.TdsLiteralExpr matchedLiteral = null;

				if (s.MλAlloc(ref cursor))
				{
					rootIndex = cursor.c.RootIndex;

					if (cursor.c.MoveNext())
					{
						// Matching '.IGNORE.' : terminal
						if ((cursor.c.Value != null) && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.T12Data.Script.Parser.Tokens._IGNORE_, this, new global::Zenletia.Matchine.Runtime.Matcher.RObjectType()))
						{
							// Success
							this.MλMatched(cursor.c.Value);
							ignoreToken = cursor.c.Value;

							if (cursor.c.MoveNext())
							{
								// Matching 'THRU' : terminal
								if ((cursor.c.Value != null) && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.T12Data.Script.Parser.Tokens._THRU, this, new global::Zenletia.Matchine.Runtime.Matcher.RObjectType()))
								{
									// Success
									this.MλMatched(cursor.c.Value);
									thruToken = cursor.c.Value;

									cursor.c.Save();

									fragment = cursor.c.CreateFragment();
									// No form has THRU directly after .IGNORE. without an end
									// literal, so .IGNORE. followed only by THRU makes the whole
									// rule return null.
									literal = this.LiteralExpr(fragment);
									if (literal.MλIsFail())
									{
										cursor.c.Rollback();
									}
									else
									{
										cursor.c.Sync();
										cursor.c.Commit();
										matchedLiteral = literal;

										cursor.c.SyncParent();
										return this.CreateIgnore(ignoreToken, (global::Zenletia.Common.AST.Choice<global::Miberia.T12Data.Script.Ast.TdsThruWithCharposOne, global::Miberia.T12Data.Script.Ast.TdsThru>)this.CreateThru(thruToken, matchedLiteral));
									}
								}
								else
								{
									// Failure
									this.MλFailed(cursor.c.Value);
								}
							}
						}
						else
						{
							// Failure
							this.MλFailed(cursor.c.Value);
						}
					}
				}
				cursor.c.Reset(rootIndex);
			}
			{
				// Alternative .10
				global::Zenletia.Parsers.Coco.Token ignoreToken = null;
				// Longer forms come first: for .IGNORE. 5 THRU 10 this form reads all four tokens,
				// while the third form would stop after THRU and the fourth after 5, leaving the
				// rest unparsed.
				global::Miberia.T12Data.Script.Ast.TdsLiteralExpr charpos = null;
				global::Miberia.T12Data.Script.Ast.TdsLiteralExpr matchedCharpos = null;
				global::Zenletia.Parsers.Coco.Token thruToken = null;
				global::Miberia.T12Data.Script.Ast.TdsLiteralExpr literal = null;
				global::Miberia.T12Data.Script.Ast.TdsLiteralExpr matchedLiteral = null;

				if (s.MλAlloc(ref cursor))
				{
					rootIndex = cursor.c.RootIndex;

					if (cursor.c.MoveNext())
					{
						// Matching '.IGNORE.' : terminal
						if ((cursor.c.Value != null) && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.T12Data.Script.Parser.Tokens._IGNORE_, this, new global::Zenletia.Matchine.Runtime.Matcher.RObjectType()))
						{
							// Success
							this.MλMatched(cursor.c.Value);
							ignoreToken = cursor.c.Value;

							cursor.c.Save();

							fragment = cursor.c.CreateFragment();
							charpos = this.LiteralExpr(fragment);
							if (charpos.MλIsFail())
							{
								cursor.c.Rollback();
							}
							else
							{
								cursor.c.Sync();
								cursor.c.Commit();
								matchedCharpos = charpos;

								// THRU must follow the start literal here; otherwise the block
								// resets and the later forms start again from .IGNORE.
								if (cursor.c.MoveNext())
								{
									// Matching 'THRU' : terminal
									if ((cursor.c.Value != null) && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.T12Data.Script.Parser.Tokens._THRU, this, new global::Zenletia.Matchine.Runtime.Matcher.RObjectType()))
									{
										// Success
										this.MλMatched(cursor.c.Value);
										thruToken = cursor.c.Value;

										cursor.c.Save();

										fragment = cursor.c.CreateFragment();
										literal = this.LiteralExpr(fragment);
										if (literal.MλIsFail())
										{
											// An end literal that fails to parse drops this form;
											// the third form then accepts the same tokens up to
											// THRU.
											cursor.c.Rollback();
										}
										else
										{
											cursor.c.Sync();
											cursor.c.Commit();
											matchedLiteral = literal;

											cursor.c.SyncParent();
											return this.CreateIgnore(ignoreToken, (global::Zenletia.Common.AST.Choice<global::Miberia.T12Data.Script.Ast.TdsThruWithCharposOne, global::Miberia.T12Data.Script.Ast.TdsThru>)this.CreateThruWithCharposOne(matchedCharpos, this.CreateThru(thruToken, matchedLiteral)));
										}
									}
									else
									{
										// Failure
										this.MλFailed(cursor.c.Value);
									}
								}
							}
						}
						else
						{
							// Failure
							this.MλFailed(cursor.c.Value);
						}
					}
				}
				cursor.c.Reset(rootIndex);
			}
			{
				// Alternative .11
				global::Zenletia.Parsers.Coco.Token ignoreToken = null;
				global::Miberia.T12Data.Script.Ast.TdsLiteralExpr charpos = null;
				global::Miberia.T12Data.Script.Ast.TdsLiteralExpr matchedCharpos = null;
				global::Zenletia.Parsers.Coco.Token thruToken = null;

				if (s.MλAlloc(ref cursor))
				{
					rootIndex = cursor.c.RootIndex;

					if (cursor.c.MoveNext())
					{
						// Matching '.IGNORE.' : terminal
						if ((cursor.c.Value != null) && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.T12Data.Script.Parser.Tokens._IGNORE_, this, new global::Zenletia.Matchine.Runtime.Matcher.RObjectType()))
						{
							// Success
							this.MλMatched(cursor.c.Value);
							ignoreToken = cursor.c.Value;

							cursor.c.Save();

							fragment = cursor.c.CreateFragment();
							charpos = this.LiteralExpr(fragment);
							if (charpos.MλIsFail())
							{
								cursor.c.Rollback();
							}
							else
							{
								cursor.c.Sync();
								cursor.c.Commit();
								matchedCharpos = charpos;

								if (cursor.c.MoveNext())
								{
									// Matching 'THRU' : terminal
									if ((cursor.c.Value != null) && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.T12Data.Script.Parser.Tokens._THRU, this, new global::Zenletia.Matchine.Runtime.Matcher.RObjectType()))
									{
										// Success
										this.MλMatched(cursor.c.Value);
										thruToken = cursor.c.Value;

										cursor.c.SyncParent();
										// The bare THRU form passes a null literal to CreateThru,
										// so the Thru node carries no end value.
										return this.CreateIgnore(ignoreToken, (global::Zenletia.Common.AST.Choice<global::Miberia.T12Data.Script.Ast.TdsThruWithCharposOne, global::Miberia.T12Data.Script.Ast.TdsThru>)this.CreateThruWithCharposOne(matchedCharpos, this.CreateThru(thruToken, null)));
									}
									else
									{
										// Failure
										this.MλFailed(cursor.c.Value);
									}
								}
							}
						}
						else
						{
							// Failure
							this.MλFailed(cursor.c.Value);
						}
					}
				}
				cursor.c.Reset(rootIndex);
			}
			{
				// Alternative .12
				global::Zenletia.Parsers.Coco.Token ignoreToken = null;
				global::Miberia.T12Data.Script.Ast.TdsLiteralExpr charpos = null;
				global::Miberia.T12Data.Script.Ast.TdsLiteralExpr matchedCharpos = null;

				if (s.MλAlloc(ref cursor))
				{
					rootIndex = cursor.c.RootIndex;

					if (cursor.c.MoveNext())
					{
						// Matching '.IGNORE.' : terminal
						if ((cursor.c.Value != null) && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.T12Data.Script.Parser.Tokens._IGNORE_, this, new global::Zenletia.Matchine.Runtime.Matcher.RObjectType()))
						{
							// Success
							this.MλMatched(cursor.c.Value);
							ignoreToken = cursor.c.Value;

							cursor.c.Save();

							fragment = cursor.c.CreateFragment();
							charpos = this.LiteralExpr(fragment);
							if (charpos.MλIsFail())
							{
								cursor.c.Rollback();
							}
							else
							{
								cursor.c.Sync();
								cursor.c.Commit();
								matchedCharpos = charpos;

								cursor.c.SyncParent();
								// Only the start literal is given; the Thru part is null.
								return this.CreateIgnore(ignoreToken, (global::Zenletia.Common.AST.Choice<global::Miberia.T12Data.Script.Ast.TdsThruWithCharposOne, global::Miberia.T12Data.Script.Ast.TdsThru>)this.CreateThruWithCharposOne(matchedCharpos, null));
							}
						}
						else
						{
							// Failure
							this.MλFailed(cursor.c.Value);
						}
					}
				}
				cursor.c.Reset(rootIndex);
			}
			// None of the four forms matched.
			return null;
		}

	}
	#pragma warning restore 0108
}
