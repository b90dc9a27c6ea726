/*
 * Recursive-descent rules for several Python statements: nonlocal, return, yield, blocks, assert
 * with its comma-introduced message, and with statements in parenthesized or comma form. Each rule
 * allocates a cursor over its input fragment, records the root index, and passes child rules a
 * fragment created at the current position. A child's result is kept after Sync and Commit, or
 * discarded with Rollback. Optional parts get an extra Save so that Restore can return to the
 * point before them, and each failure path calls Reset(root) before returning null. The two public
 * methods, ParseBlock and ParseCommaExpr, also require that no tokens remain after the parse.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Snowflake.SnowConvert.Python.AST;
using static Snowflake.SnowConvert.Python.Parser.Tokens;
using AnyFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using BindingOps = Zenletia.Matchine.Runtime.MatcherOps;


namespace Snowflake.SnowConvert.Python.Parser
{
	public partial class PythonParser : BaseParser<PySource>
	{
		/// <summary>
		/// Matches the nonlocal keyword, then one or more names separated by commas, and builds the
		/// node from the keyword, the name list and the comma list. It returns null if the keyword
		/// or the first name is missing, and a dangling comma is left unconsumed.
		/// </summary>
		private PyNonLocalStat NonLocalStat(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			var root = 0;
			Token keyword = null;
			PyName firstName = null;
			IList<PyName> names = null;
			IList<Token> commas = null;
			PyName nextName = null;
			(int nameCount, int commaCount) counts = default;
			if (s.MλAlloc(ref cursor))
			{
				root = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					var isNonLocal = cursor.c.Value?.MλMatch<RObjectType>(_NONLOCAL, this, default(RObjectType)) ?? false;
					if (!isNonLocal)
					{
						this.MλFailed(cursor.c.Value);
					}
					else
					{
						this.MλMatched(cursor.c.Value);
						keyword = cursor.c.Value;
						cursor.c.Save();
						Fragment<Token> fragment = cursor.c.CreateFragment();
						firstName = Name(in fragment);
						if (AnyFail.MλIsFail(firstName))
						{
							cursor.c.Rollback();
						}
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							BindingOps.AddBinding<PyName, PyName>(ref names, firstName);
							var atEnd = false;
							while (true)
							{
								cursor.c.Save();
								if (!cursor.c.MoveNext())
								{
									atEnd = true;
									break;
								}
								// Takes a snapshot of both list lengths before this iteration
								// binds a comma, so that an iteration that binds a comma and then
								// fails on the name can be undone. For "nonlocal a, b, 1" the
								// third pass snapshots (2, 1), binds a second comma and fails on
								// 1, and SetLength then cuts commas back to one.
								counts = (names == null ? 0 : names.Count, commas == null ? 0 : commas.Count);
								var isComma = cursor.c.Value?.MλMatch<RObjectType>(_COMMA, this, default(RObjectType)) ?? false;
								if (!isComma)
								{
									this.MλFailed(cursor.c.Value);
									break;
								}
								this.MλMatched(cursor.c.Value);
								BindingOps.AddBinding<Token, Token>(ref commas, cursor.c.Value);
								cursor.c.Save();
								fragment = cursor.c.CreateFragment();
								nextName = Name(in fragment);
								if (AnyFail.MλIsFail(nextName))
								{
									cursor.c.Rollback();
									break;
								}
								cursor.c.Sync();
								cursor.c.Commit();
								BindingOps.AddBinding<PyName, PyName>(ref names, nextName);
								// This second Commit closes the checkpoint opened at the top of
								// the iteration; the Commit above closed the one taken before the
								// name.
								cursor.c.Commit();
							}
							// Truncation is skipped when the input simply ran out, because nothing
							// was bound in that last iteration.
							if (!atEnd)
							{
								BindingOps.SetLength(names, counts.nameCount);
								BindingOps.SetLength(commas, counts.commaCount);
							}
							// Undoes the cursor movement of the iteration that ended the loop,
							// leaving the position just after the last name that was bound.
							cursor.c.Rollback();
							cursor.c.SyncParent();
							return CreateNonLocal(keyword, names, commas);
						}
					}
				}
			}
			cursor.c.Reset(root);
			return null;
		}
		/// <summary>
		/// Matches return and an optional star-expression value. When the value is absent or cannot
		/// be parsed, the node is built from the keyword with a null value.
		/// </summary>
		private PyReturn Return(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			var root = 0;
			Token keyword = null;
			PyStarExprs parsedValue = null;
			PyStarExprs value = null;
			PyStarExprs savedValue = value;
			if (s.MλAlloc(ref cursor))
			{
				root = cursor.c.RootIndex;
				if (!cursor.c.MoveNext())
				{
					cursor.c.Reset(root);
					return null;
				}
				var isReturn = cursor.c.Value?.MλMatch<RObjectType>(_RETURN, this, default(RObjectType)) ?? false;
				if (!isReturn)
				{
					this.MλFailed(cursor.c.Value);
					cursor.c.Reset(root);
					return null;
				}
				this.MλMatched(cursor.c.Value);
				keyword = cursor.c.Value;
				// Checkpoint before the optional value; the Restore below returns here when no
				// value is taken.
				cursor.c.Save();
				savedValue = value;
				// A value is tried only when MatchIfSameLine does not report failure; otherwise
				// the statement is built without a value.
				if (!NullableFail.MλIsFail<bool>(MatchIfSameLine(ref cursor.c)))
				{
					cursor.c.Save();
					Fragment<Token> fragment = cursor.c.CreateFragment();
					parsedValue = StarExprs(in fragment);
					if (AnyFail.MλIsFail(parsedValue))
					{
						cursor.c.Rollback();
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						value = parsedValue;
						cursor.c.SyncParent();
						return CreateReturn(keyword, value);
					}
				}
			}
			// Reached when the value is absent, but also when allocation failed and keyword is
			// still null. Only the first case builds a node; the second returns null.
			if (keyword == null)
			{
				cursor.c.Reset(root);
				return null;
			}
			// Restore goes back to the checkpoint after the keyword and value goes back to its
			// saved null, so a bare "return" still yields a node.
			cursor.c.Restore();
			value = savedValue;
			cursor.c.SyncParent();
			return CreateReturn(keyword, value);
		}
		/// <summary>
		/// Wraps the expression parsed by YieldExpr in a statement node, returning null when
		/// YieldExpr fails.
		/// </summary>
		private PyYieldStat YieldStat(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			var root = 0;
			PyYieldExpr parsedExpr = null;
			PyYieldExpr expr = null;
			if (s.MλAlloc(ref cursor))
			{
				root = cursor.c.RootIndex;
				cursor.c.Save();
				Fragment<Token> fragment = cursor.c.CreateFragment();
				parsedExpr = YieldExpr(in fragment);
				if (AnyFail.MλIsFail(parsedExpr))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					expr = parsedExpr;
					cursor.c.SyncParent();
					return CreateYieldStat(expr);
				}
			}
			cursor.c.Reset(root);
			return null;
		}

		/// <summary>
		/// Parses a whole token sequence as one Block and succeeds only if MoveNext then finds no
		/// further token; trailing tokens make it return null even when the block itself parsed.
		/// </summary>
		public PyBlock ParseBlock(IEnumerable<Token> s)
		{
			var cursor = default(CursorForEnum<Token>);
			var root = 0;
			PyBlock parsedBlock = null;
			PyBlock block = null;
			if (AllocOps.MλAlloc(s, ref cursor))
			{
				root = cursor.c.RootIndex;
				cursor.c.Save();
				Fragment<Token> fragment = cursor.c.CreateFragment();
				parsedBlock = Block(in fragment);
				if (AnyFail.MλIsFail(parsedBlock))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					block = parsedBlock;
					if (!cursor.c.MoveNext())
					{
						cursor.c.SyncParent();
						return block;
					}
				}
			}
			cursor.c.Reset(root);
			return null;
		}

		/// <summary>
		/// Parses an indent, zero or more statements, then a dedent, as checked by
		/// TrackIndentation. With zero statements the list stays null and CreateBlock receives
		/// null. If the dedent is missing after the statements, the whole block fails.
		/// </summary>
		private PyBlock Block(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			var root = 0;
			PyStat statement = null;
			IList<PyStat> statements = null;
			var count = 0;
			if (s.MλAlloc(ref cursor))
			{
				root = cursor.c.RootIndex;
				if (!NullableFail.MλIsFail<int>(TrackIndentation(ref cursor.c, IndentationMode.Indent)))
				{
					count = statements == null ? 0 : statements.Count;
					while (true)
					{
						cursor.c.Save();
						Fragment<Token> fragment = cursor.c.CreateFragment();
						// Statements are parsed until Stat fails; that failed attempt is rolled
						// back, so the dedent check starts right after the last statement.
						statement = Stat(in fragment);
						if (AnyFail.MλIsFail(statement))
						{
							cursor.c.Rollback();
							break;
						}
						cursor.c.Sync();
						cursor.c.Commit();
						BindingOps.AddBinding<PyStat, PyStat>(ref statements, statement);
						count = statements == null ? 0 : statements.Count;
					}
					BindingOps.SetLength(statements, count);
					if (!NullableFail.MλIsFail<int>(TrackIndentation(ref cursor.c, IndentationMode.Dedent)))
					{
						cursor.c.SyncParent();
						return CreateBlock(statements);
					}
				}
			}
			cursor.c.Reset(root);
			return null;
		}
		/// <summary>
		/// Matches assert, a required condition parsed by Expr, and an optional message parsed by
		/// CommaExpr as a comma plus an expression. If no message can be parsed, the node gets a
		/// null message and the cursor returns to just after the condition.
		/// </summary>
		private PyAssertStat AssertStat(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			var root = 0;
			Token keyword = null;
			PyExpr parsedCondition = null;
			PyExpr condition = null;
			PyCommaExpr parsedMessage = null;
			PyCommaExpr message = null;
			PyCommaExpr savedMessage = message;
			if (s.MλAlloc(ref cursor))
			{
				root = cursor.c.RootIndex;
				if (!cursor.c.MoveNext())
				{
					cursor.c.Reset(root);
					return null;
				}
				var isAssert = cursor.c.Value?.MλMatch<RObjectType>(_ASSERT, this, default(RObjectType)) ?? false;
				if (!isAssert)
				{
					this.MλFailed(cursor.c.Value);
					cursor.c.Reset(root);
					return null;
				}
				this.MλMatched(cursor.c.Value);
				keyword = cursor.c.Value;
				cursor.c.Save();
				Fragment<Token> fragment = cursor.c.CreateFragment();
				parsedCondition = Expr(in fragment);
				if (AnyFail.MλIsFail(parsedCondition))
				{
					cursor.c.Rollback();
					cursor.c.Reset(root);
					return null;
				}
				cursor.c.Sync();
				cursor.c.Commit();
				condition = parsedCondition;
				// Outer checkpoint for the optional message, used by Restore; the second Save is
				// the checkpoint for the CommaExpr attempt itself.
				cursor.c.Save();
				savedMessage = message;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				parsedMessage = CommaExpr(in fragment);
				if (AnyFail.MλIsFail(parsedMessage))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					message = parsedMessage;
					cursor.c.SyncParent();
					return CreateAssertStat(keyword, condition, message);
				}
			}
			// Also reached when allocation failed, with keyword and condition still null. Null
			// is returned in that case.
			if (keyword == null)
			{
				cursor.c.Reset(root);
				return null;
			}
			cursor.c.Restore();
			message = savedMessage;
			cursor.c.SyncParent();
			return CreateAssertStat(keyword, condition, message);
		}

		/// <summary>
		/// Parses a token sequence as a CommaExpr; like ParseBlock, it returns null if any token is
		/// left after the expression.
		/// </summary>
		public PyCommaExpr ParseCommaExpr(IEnumerable<Token> s)
		{
			var cursor = default(CursorForEnum<Token>);
			var root = 0;
			PyCommaExpr parsedExpr = null;
			PyCommaExpr expr = null;
			if (AllocOps.MλAlloc(s, ref cursor))
			{
				root = cursor.c.RootIndex;
				cursor.c.Save();
				Fragment<Token> fragment = cursor.c.CreateFragment();
				parsedExpr = CommaExpr(in fragment);
				if (AnyFail.MλIsFail(parsedExpr))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					expr = parsedExpr;
					if (!cursor.c.MoveNext())
					{
						cursor.c.SyncParent();
						return expr;
					}
				}
			}
			cursor.c.Reset(root);
			return null;
		}

		/// <summary>
		/// Parses a comma, an optional backslash token, then an expression. The backslash branch is
		/// tried first. If no backslash is found, or the expression after it fails, the cursor is
		/// restored to just after the comma and the expression is tried once more with backSlash
		/// null. For ", \ x" the first attempt succeeds with the backslash; for ", x" BackSlash
		/// fails, parseExpr stays false, and the loop goes straight to the retry.
		/// </summary>
		private PyCommaExpr CommaExpr(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			var root = 0;
			PyComma parsedComma = null;
			PyComma comma = null;
			Token parsedBackSlash = null;
			Token backSlash = null;
			PyExpr parsedExpr = null;
			PyExpr expr = null;
			Token savedBackSlash = backSlash;
			// Set once the no-backslash alternative has been tried, so a second Expr failure ends
			// the rule.
			var retriedWithoutBackSlash = false;
			var parseExpr = false;
			Fragment<Token> fragment;
			if (s.MλAlloc(ref cursor))
			{
				root = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				parsedComma = Comma(in fragment);
				if (AnyFail.MλIsFail(parsedComma))
				{
					cursor.c.Rollback();
					cursor.c.Reset(root);
					return null;
				}
				cursor.c.Sync();
				cursor.c.Commit();
				comma = parsedComma;
				// Checkpoint before the optional backslash; the Restore in the loop returns here.
				cursor.c.Save();
				savedBackSlash = backSlash;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				parsedBackSlash = BackSlash(in fragment);
				if (AnyFail.MλIsFail(parsedBackSlash))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					backSlash = parsedBackSlash;
					parseExpr = true;
				}
			}
			while (true)
			{
				if (!parseExpr)
				{
					if (retriedWithoutBackSlash)
					{
						cursor.c.Rollback();
						cursor.c.Reset(root);
						return null;
					}
					retriedWithoutBackSlash = true;
					cursor.c.Restore();
					backSlash = savedBackSlash;
				}
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				parsedExpr = Expr(in fragment);
				if (!AnyFail.MλIsFail(parsedExpr))
				{
					cursor.c.Sync();
					cursor.c.Commit();
					expr = parsedExpr;
					cursor.c.SyncParent();
					return CreateCommaExpr(comma, backSlash, expr);
				}
				// Drops the failed Expr attempt. Clearing parseExpr sends the next pass into the
				// no-backslash retry, or to failure if that retry was already made.
				cursor.c.Rollback();
				parseExpr = false;
			}
		}
		/// <summary>
		/// Tries the parenthesized with form first and the comma form only if that fails, resetting
		/// to root between them. The first alternative that succeeds is returned.
		/// </summary>
		private PyWith With(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			var root = 0;
			PyWithPar parsedWithPar = null;
			PyWithPar withPar = null;
			Fragment<Token> fragment;
			if (s.MλAlloc(ref cursor))
			{
				root = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				parsedWithPar = WithPar(in fragment);
				if (AnyFail.MλIsFail(parsedWithPar))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					withPar = parsedWithPar;
					cursor.c.SyncParent();
					return withPar;
				}
			}
			cursor.c.Reset(root);
			// The same input fragment is allocated again, so the comma form starts from where the
			// parenthesized attempt began.
			PyWithComma parsedWithComma = null;
			PyWithComma withComma = null;
			if (s.MλAlloc(ref cursor))
			{
				root = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				parsedWithComma = WithComma(in fragment);
				if (AnyFail.MλIsFail(parsedWithComma))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					withComma = parsedWithComma;
					cursor.c.SyncParent();
					return withComma;
				}
			}
			cursor.c.Reset(root);
			return null;
		}
		/// <summary>
		/// Parses an optional async part, with, a left parenthesis, one or more comma-separated
		/// with-items, an optional trailing comma, a right parenthesis, a colon and a block. The
		/// two optional parts are handled by backtracking. Bit 1 of retryFlags marks that the form
		/// without a trailing comma has been tried, and bit 2 marks that the form without async has
		/// been tried; a failure after both is final.
		/// </summary>
		private PyWithPar WithPar(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			var retryFlags = 0u;
			var root = 0;
			PyAsync parsedAsync = null;
			PyAsync asyncPart = null;
			Token withKeyword = null;
			Token leftPar = null;
			PyWithItem firstItem = null;
			IList<PyWithItem> items = null;
			IList<Token> commas = null;
			PyWithItem nextItem = null;
			Token trailingComma = null;
			Token rightPar = null;
			Token colon = null;
			PyBlock parsedBlock = null;
			PyBlock block = null;
			Token savedTrailingComma = trailingComma;
			// Item and comma counts captured before each comma is bound, used like the counts
			// tuple in NonLocalStat to drop a comma bound in a failed iteration.
			WithCommaCounts<int, int> counts = null;
			PyAsync savedAsync = asyncPart;
			Fragment<Token> fragment;
			var allocated = s.MλAlloc(ref cursor);
			var parseWith = false;
			// Starts true only when allocation failed; otherwise it is set after the item list, to
			// say the trailing-comma check did not land on a comma.
			var atTrailingFallback = !allocated;
			if (allocated)
			{
				root = cursor.c.RootIndex;
				// Outer checkpoint before the optional async part; the retry at the bottom of the
				// loop restores to it.
				cursor.c.Save();
				savedAsync = asyncPart;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				parsedAsync = Async(in fragment);
				if (AnyFail.MλIsFail(parsedAsync))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					asyncPart = parsedAsync;
					// Without async, parseWith stays false, so the first pass skips straight to
					// the retry that sets bit 2 and parses from the saved start with no async.
					parseWith = true;
				}
			}
			while (true)
			{
				// Set when the trailing-comma step is settled and the right parenthesis should be
				// tried next.
				var atRightPar = false;
				if (parseWith && cursor.c.MoveNext())
				{
					var isWith = cursor.c.Value?.MλMatch<RObjectType>(_WITH, this, default(RObjectType)) ?? false;
					if (!isWith)
					{
						this.MλFailed(cursor.c.Value);
					}
					else
					{
						this.MλMatched(cursor.c.Value);
						withKeyword = cursor.c.Value;
						if (cursor.c.MoveNext())
						{
							var isLeftPar = cursor.c.Value?.MλMatch<RObjectType>(_LPAR, this, default(RObjectType)) ?? false;
							if (!isLeftPar)
							{
								this.MλFailed(cursor.c.Value);
							}
							else
							{
								this.MλMatched(cursor.c.Value);
								leftPar = cursor.c.Value;
								cursor.c.Save();
								fragment = cursor.c.CreateFragment();
								firstItem = WithItem(in fragment);
								if (AnyFail.MλIsFail(firstItem))
								{
									cursor.c.Rollback();
								}
								else
								{
									cursor.c.Sync();
									cursor.c.Commit();
									BindingOps.AddBinding<PyWithItem, PyWithItem>(ref items, firstItem);
									var atEnd = false;
									while (true)
									{
										cursor.c.Save();
										if (!cursor.c.MoveNext())
										{
											atEnd = true;
											break;
										}
										counts = new WithCommaCounts<int, int>(items == null ? 0 : items.Count, commas == null ? 0 : commas.Count);
										var isComma = cursor.c.Value?.MλMatch<RObjectType>(_COMMA, this, default(RObjectType)) ?? false;
										if (!isComma)
										{
											this.MλFailed(cursor.c.Value);
											break;
										}
										this.MλMatched(cursor.c.Value);
										BindingOps.AddBinding<Token, Token>(ref commas, cursor.c.Value);
										cursor.c.Save();
										fragment = cursor.c.CreateFragment();
										nextItem = WithItem(in fragment);
										if (AnyFail.MλIsFail(nextItem))
										{
											cursor.c.Rollback();
											break;
										}
										cursor.c.Sync();
										cursor.c.Commit();
										BindingOps.AddBinding<PyWithItem, PyWithItem>(ref items, nextItem);
										cursor.c.Commit();
									}
									if (!atEnd)
									{
										BindingOps.SetLength(items, counts.withItems);
										BindingOps.SetLength(commas, counts.commas);
									}
									cursor.c.Rollback();
									// Checkpoint before the optional trailing comma; the Restore
									// in the inner loop comes back here to try the form without
									// it.
									cursor.c.Save();
									if (!cursor.c.MoveNext())
									{
										// With no token left after the items, bit 1 is set at
										// once, so the inner loop makes one attempt, whose
										// MoveNext fails, and then rolls back instead of retrying.
										retryFlags |= 1u;
										atRightPar = true;
									}
									else
									{
										retryFlags &= ~1u;
										savedTrailingComma = trailingComma;
										var isTrailingComma = cursor.c.Value?.MλMatch<RObjectType>(_COMMA, this, default(RObjectType)) ?? false;
										if (!isTrailingComma)
										{
											this.MλFailed(cursor.c.Value);
										}
										else
										{
											this.MλMatched(cursor.c.Value);
											trailingComma = cursor.c.Value;
											atRightPar = true;
										}
									}
									// A token that is not a comma leaves atRightPar false, so the
									// inner loop first restores to the checkpoint and retries with
									// no trailing comma.
									atTrailingFallback = !atRightPar;
								}
							}
						}
					}
				}
				if (atRightPar || atTrailingFallback)
				{
					while (true)
					{
						// For "with (a, b,): ..." the first pass matched the trailing comma, so
						// ")" is tried right after it. If ")", the colon or the block fails, bit 1
						// is still clear, and the loop restores to before the comma and tries
						// again with trailingComma reset.
						if (atRightPar && cursor.c.MoveNext())
						{
							var isRightPar = cursor.c.Value?.MλMatch<RObjectType>(_RPAR, this, default(RObjectType)) ?? false;
							if (!isRightPar)
							{
								this.MλFailed(cursor.c.Value);
							}
							else
							{
								this.MλMatched(cursor.c.Value);
								rightPar = cursor.c.Value;
								if (cursor.c.MoveNext())
								{
									var isColon = cursor.c.Value?.MλMatch<RObjectType>(_COLON, this, default(RObjectType)) ?? false;
									if (!isColon)
									{
										this.MλFailed(cursor.c.Value);
									}
									else
									{
										this.MλMatched(cursor.c.Value);
										colon = cursor.c.Value;
										cursor.c.Save();
										fragment = cursor.c.CreateFragment();
										parsedBlock = Block(in fragment);
										if (AnyFail.MλIsFail(parsedBlock))
										{
											cursor.c.Rollback();
										}
										else
										{
											cursor.c.Sync();
											cursor.c.Commit();
											block = parsedBlock;
											cursor.c.SyncParent();
											return CreateWithPar(asyncPart, withKeyword, leftPar, items, commas, trailingComma, rightPar, colon, block);
										}
									}
								}
							}
						}
						// Bit 1 set means the no-trailing-comma form was already tried, so the
						// checkpoint is dropped and control moves on to the async retry.
						if ((retryFlags & 1u) != 0u)
						{
							cursor.c.Rollback();
							break;
						}
						cursor.c.Restore();
						retryFlags |= 1u;
						trailingComma = savedTrailingComma;
						atRightPar = true;
					}
				}
				// A second failure of the whole sequence, after the no-async retry, ends the rule
				// with null.
				if ((retryFlags & 2u) != 0u)
				{
					cursor.c.Rollback();
					cursor.c.Reset(root);
					return null;
				}
				// On the first failure, restore to before the optional async, clear it, and run
				// the whole sequence again from the with keyword.
				retryFlags |= 2u;
				cursor.c.Restore();
				asyncPart = savedAsync;
				parseWith = true;
				atTrailingFallback = false;
			}
		}
	}
}
