#nullable disable
#pragma warning disable CS0162

using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;
using System.Collections.Immutable;
using System.IO.Abstractions;
using System;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Utils;
namespace Snowflake.SnowConvert.Scala.Parser
{
	/// <summary>
	/// Parser class.
	/// </summary>
	public partial class ScalaParser: BaseParser<SclSource>
	{
		/// <summary>
		/// Checks that there is no line break before the next token.
		/// </summary>
		/// <param name="cursor">The cursor for tokens.</param>
		/// <returns>A boolean when there is no line break.</returns>
		private bool? CheckNoNewLine(ref Cursor<Token> cursor)
		{
			var originalCursorIndex = cursor.RootIndex;
			if (originalCursorIndex >= 0)
			{
				var currentToken = cursor.Current;
				if (cursor.MoveNext())
				{
					var nextToken = cursor.Current;
					// Because the result can be the same cursor, reset original position.
					cursor.Reset(originalCursorIndex);
					// This only looks ahead, because the cursor is reset above. Fails (null) when
					// the next token starts on a later line. At end of input it passes.
					if (nextToken.line - currentToken.line > 0)
					{
						return null;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Checks that there is no line break before the next token.
		/// </summary>
		/// <param name="cursor">The cursor for tokens.</param>
		/// <param name="allowParamNewLine">When true allows new lines, otherwise disallow new lines.</param>
		/// <returns>A boolean when there is no line break.</returns>
		private bool? CheckNoNewLine(ref Cursor<Token> cursor, bool allowParamNewLine)
		{
			// When new lines are allowed the check always passes without touching the cursor.
			if (!allowParamNewLine)
			{
				var originalCursorIndex = cursor.RootIndex;
				if (originalCursorIndex >= 0)
				{
					var currentToken = cursor.Current;
					if (cursor.MoveNext())
					{
						var nextToken = cursor.Current;
						// Because the result can be the same cursor, reset original position.
						cursor.Reset(originalCursorIndex);
						if (nextToken.line - currentToken.line > 0)
						{
							return null;
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Made to skip only one line break.
		/// </summary>
		/// <param name="cursor">The cursor for the tokens.</param>
		/// <returns>True if it worked or !null if it didn't</returns>
		private bool? OptNl(ref Cursor<Token> cursor)
		{
			var originalCursorIndex = cursor.RootIndex;
			if (originalCursorIndex >= 0)
			{
				var currentToken = cursor.Current;
				if (cursor.MoveNext())
				{
					var nextToken = cursor.Current;
					// Because the result can be the same cursor, reset original position.
					cursor.Reset(originalCursorIndex);
					// A difference of 0 or 1 passes. Two or more lines report error 1001 at the
					// column just after the current token.
					int difference = nextToken.line - currentToken.line;
					if (difference > 1)
					{
						var message = ImmutableArray.Create(
							$"At most a single new line is expected, but {difference} were found."
						);
						var error = new ParseError(1001, currentToken.line, currentToken.col + currentToken.val.Length, message, null);
						AddError(ref error);
						return null;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// It does the same job as the Seq in BaseParser but while doing it it updates the 
		/// position of the cursor.
		/// </summary>
		/// <param name="oldCursor">The cursor that is going to be updated.</param>
		/// <param name="newCursor">The latest cursor from the fragment.</param>
		/// <returns>True</returns>
		private bool? UpdateCursor(ref Cursor<Token> oldCursor, ref Cursor<Token> newCursor)
		{
			// Commits a lookahead fragment by moving the caller's cursor to where the fragment
			// ended.
			oldCursor = newCursor;
			return true;
		}

		/// <summary>
		/// This method takes no tokens or one token kind as a parameter to verify if the 
		/// cursor needs to continue with the parsing or it needs to be stopped if the next
		/// token kind is the same as the one who asked to stop.
		/// </summary>
		/// <param name="cursor">The token cursor.</param>
		/// <param name="matchTokenKind">The token kind to match, or -1 if no restriction is needed.</param>
		/// <returns>True if the parsing may continue, null otherwise.</returns>
		private bool? StopIf(ref Cursor<Token> cursor, int matchTokenKind = -1)
		{
			// -1 means there is no stop token, so parsing always continues.
			if (matchTokenKind == -1)
			{
				return true;
			}
			else
			{
				int newRootIndex;
				var currentToken = GetCurrentToken(ref cursor, out newRootIndex);
				if (currentToken != null)
				{
					// The cursor is reset so the check never consumes the token it inspects.
					cursor.Reset(newRootIndex);
					if (matchTokenKind == currentToken.kind)
					{
						return null;
					}
					return true;
				}
				// A stop kind was given but there is no next token, so the check fails.
				return null;
			}
		}

		/// <summary>
		/// Checks that the current token matches the IDENT token and the token is not underscore.
		/// </summary>
		/// <param name="cursor">The token cursor.</param>
		/// <returns>The token if it matched IDENT and it's not an underscore, otherwise null.</returns>
		private Token IdentNoUnderscore(ref Cursor<Token> cursor)
		{
			int newRootIndex;
			var currentToken = GetCurrentToken(ref cursor, out newRootIndex);
			Token token = null;
			if (currentToken != null)
			{
				// On success the token stays consumed. An underscore is rejected and the cursor is
				// rolled back.
				if (currentToken.kind != Tokens._UNDERSCORE)
				{
					MλMatched(currentToken);
					return currentToken;
				}
				FailToken(ref cursor, currentToken, newRootIndex);
			}
			return token;
		}

		/// <summary>
		/// Checks if the parsing is true and resets the cursor to its original position, so the parsing doesn't
		/// advance in the stream.
		/// </summary>
		/// <param name="cursor">The parsing cursor.</param>
		/// <param name="condition">The parsing to do lookahead to.</param>
		/// <returns>A boolean whether the parsing matches the condition or not.</returns>
		private bool? IsTrue(ref Cursor<Token> cursor, bool condition = false)
		{
			int newRootIndex;
			var currentToken = GetCurrentToken(ref cursor, out newRootIndex);
			if (currentToken != null)
			{
				// This only looks ahead, because the cursor is restored. At end of input it fails
				// even when condition is true.
				cursor.Reset(newRootIndex);
				if (condition)
					return true;
			}
			return null;
		}

		/// <summary>
		/// Get the call function expression from the prefix expression of the postfix expression.
		/// </summary>
		/// <param name="cursor">The cursor of the parsing.</param>
		/// <returns>If found, the SclCallFunctionExpr, otherwise null.</returns>
		private SclCallFunctionExpr GetCallFunctionExpr(ref Cursor<Token> cursor, SclPostfixExpr expr)
		{
			int newRootIndex;
			var currentToken = GetCurrentToken(ref cursor, out newRootIndex);
			if (currentToken != null)
			{
				cursor.Reset(newRootIndex);
				// Only a tail call wrapped in a prefix expression yields a result. The cursor is
				// always left unmoved.
				if (((expr.InfixExpr as SclPrefixExpr)?.Expr as SclCallFunctionExpr)?.CallFunction is SclTailCallFunction tailCallFunction)
				{
					return CreateCallFunctionExpr(tailCallFunction, (IList<SclTailExpr>)null);
				}
			}
			return null;
		}

		/// <summary>
		/// Splits an assignment target into receiver and last member. For example, a.b.c = v gives
		/// receiver a.b, dot and id c, and a single name gives a plain id assignment. The cursor is
		/// only peeked and is left where it was.
		/// </summary>
		private SclIdAssignExpr1 GetIdAssignExpr1(ref Cursor<Token> cursor, SclPostfixExpr expr, Token assign, SclExpr expr2)
		{
			int newRootIndex;
			var currentToken = GetCurrentToken(ref cursor, out newRootIndex);
			if (currentToken != null)
			{
				cursor.Reset(newRootIndex);
			}

			if ((expr.InfixExpr as SclPrefixExpr)?.Expr is SclSimpleExpr root)
			{
				if (root.TailExpr.Any())
				{
					// The last tail element is dropped and becomes the assigned member. If that
					// element is not a dot-id, Dot and Id are null.
					var copyTailExprs = root.TailExpr.Take(root.TailExpr.Count - 1).ToArray();
					var newRoot = root.Copy(null, (Sequence<SclTailExpr>)copyTailExprs);
					var tailExpr = root.TailExpr.LastOrDefault() as SclTailExprDotId;
					return CreateIdAssignExpr1(newRoot, tailExpr?.Dot, tailExpr?.Id, assign, expr2);
				}
				if ((root?.SingleExpr as SclSingleExprPath)?.Path.Paths is { } paths && paths.Any())
				{
					var lastIndex = paths.Count - 1;
					var lastId = (paths.LastOrDefault() as SclPath1Id)?.Id;
					if (paths.Count > 1)
					{
						var copyPaths = paths.Take(lastIndex).ToArray();
						SclEmit.Instance.Path(null);
						var newPath = Sequence.Create<SclPath1, SclDot>(copyPaths);
						var exprId = (root?.SingleExpr as SclSingleExprPath)?.Copy(newPath);
						var newId = root?.Copy(exprId);
						// This is the separator before the last path element, which now goes
						// between the shortened path and the id.
						var dot = paths[lastIndex, false];
						return CreateIdAssignExpr1(newId, dot, lastId, assign, expr2);
					}
					return CreateIdAssignExpr1(lastId, assign, expr2);
				}
			}
			return null;
		}

		/// <summary>
		/// Checks if the parsing is true and resets the cursor to its original position, so the parsing doesn't
		/// advance in the stream.
		/// </summary>
		/// <param name="cursor">The parsing cursor.</param>
		/// <param name="condition">The parsing to do lookahead to.</param>
		/// <returns>A boolean whether the parsing matches the condition or not.</returns>
		private bool? ContinueIf(ref Cursor<Token> cursor, bool condition)
		{
			int newRootIndex;
			var currentToken = GetCurrentToken(ref cursor, out newRootIndex);
			if (currentToken != null)
			{
				// This is the same lookahead rule as IsTrue, except condition has no default and
				// must be given.
				cursor.Reset(newRootIndex);
				if (condition)
					return true;
			}
			return null;
		}

		/// <summary>
		/// Checks if the current token is an operator.
		/// </summary>
		/// <param name="cursor">The cursor for the parsing.</param>
		/// <returns>The token matched.</returns>
		private Token IsOperator(ref Cursor<Token> cursor)
		{
			int newRootIndex;
			var currentToken = GetCurrentToken(ref cursor, out newRootIndex);
			Token token = null;
			if (currentToken != null)
			{
				// Only these token kinds count as operators. The token is consumed on a match and
				// the cursor rolled back otherwise.
				switch (currentToken.kind)
				{
					case 1:
					case 58:
					case 59:
					case 60:
					case 62:
					case 63:
					case 64:
					case 65:
						MλMatched(currentToken);
						return currentToken;
					default:
						break;
				}
				FailToken(ref cursor, currentToken, newRootIndex);
			}
			return token;
		}

		/// <summary>
		/// Checks that the next token does not open a block.
		/// </summary>
		/// <param name="cursor">The cursor for the parsing.</param>
		/// <returns>True if is not a block statement</returns>
		private bool IsNotBlockStatementNext(ref Cursor<Token> cursor)
		{
			int newRootIndex;
			var currentToken = GetCurrentToken(ref cursor, out newRootIndex);
			// End of input counts as "not a block".
			if (currentToken == null)
			{
				return true;
			}
			cursor.Reset(newRootIndex);
			return !currentToken.val.ToString().Equals("{");
		}

		/// <summary>
		/// Null and empty are both treated as having no head.
		/// </summary>
		private bool HasHead(IList<SclTailExpr> head)
		{
			return head != null && head.Count > 0;
		}

		private bool CheckOperator(Token op)
		{
			return ApacheSparkIdentOperators.IsApacheSparkIdentOperator(op.val);
		}

		private bool? CheckIdentOperator(Token op)
		{
			if (CheckOperator(op))
			{
				return true;
			}
			return null;
		}

		/// <summary>
		/// This advances the cursor by one. pos is the index to Reset to for a lookahead, and null
		/// means there is no next token.
		/// </summary>
		private Token GetCurrentToken(ref Cursor<Token> cursor, out int pos)
		{
			pos = cursor.RootIndex;
			if (pos >= 0 && cursor.MoveNext())
			{
				return cursor.Current;
			}
			return null;
		}

		/// <summary>
		/// The failure is recorded before rewinding, so the failed token is still reported to the
		/// matcher.
		/// </summary>
		private void FailToken(ref Cursor<Token> cursor, Token tk, int pos)
		{
			MλFailed(tk);
			cursor.Reset(pos);
		}

		/// <summary>
		/// For the first two kinds listed, a preceding operator token such as a sign is merged with
		/// the literal into one token. The other accepted kinds are returned as they are and op is
		/// ignored. Any other kind gives null.
		/// </summary>
		private Token Literal(Token tk, Token op)
		{
			return tk.kind switch
			{
				2 or 3 => op == null ? tk : Token.Combine(op, tk, tk.kind),
				4 or 5 or 7 or 16 or 28 or 41 => tk,
				_ => null
			};
		}

		private SclPrecedence GetPrecedence(char op)
		{
			return op switch
			{
				'|' => SclPrecedence.Or,
				'^' => SclPrecedence.Xor,
				'&' => SclPrecedence.And,
				'=' or '!' => SclPrecedence.Equality,
				'<' or '>' => SclPrecedence.Relational,
				':' => SclPrecedence.Match,
				'+' or '-' => SclPrecedence.Additive,
				'*' or '/' or '%' => SclPrecedence.Multiplicative,
				_ => Char.IsLetter(op) ? SclPrecedence.Min : SclPrecedence.Max
			};
		}

		/// <summary>
		/// An operator is right-associative when its last character is ':'. With a terminator, the
		/// character before the final one is checked. For example "+:" gives false and "+" gives
		/// true. val must have at least 2 characters when hasTerminator is set, otherwise the index
		/// is out of range.
		/// </summary>
		private bool IsLeftAssociative(string val, bool hasTerminator)
		{
			var index = val.Length - (hasTerminator ? 2 : 1);
			return val[index] != ':';
		}

		/// <summary>
		/// Gets or sets which moment the parser would stop.
		/// </summary>
		private double TimeoutOccursAt { get; set; }

		/// <summary>
		/// The max parsing time per kilobyte of the file, default to continue forever.
		/// </summary>
		private TimeSpan Timeout { get; }

		/// <summary>
		/// Initializes the moment the parsing times out, based on the size of the file.
		/// </summary>
		private void InitializeTimeout()
		{
			// 0 is the sentinel for "no deadline" and CheckTimeout tests for it. A default Timeout
			// or a missing file name turns the limit off.
			if (Timeout == default || string.IsNullOrEmpty(Filename))
			{
				TimeoutOccursAt = 0;
				return;
			}
			var totalMilliseconds = CalculateTotalMilliseconds();
			// The deadline is an absolute Environment.TickCount64 value in milliseconds, so
			// CheckTimeout compares it directly with the current tick.
			TimeoutOccursAt = Environment.TickCount64 + totalMilliseconds;
		}

		/// <summary>
		/// Checks the timeout, and throws when it has passed.
		/// </summary>
		/// <param name="cursor">The token cursor used in parsing.</param>
		/// <exception cref="TimeoutException">Thrown when the remaining time is zero or below.</exception>
		private bool CheckTimeout(ref Cursor<Token> cursor)
		{
			// The deadline is disabled, either never initialized or cleared by ResetTimeout.
			if (TimeoutOccursAt == 0)
			{
				return true;
			}
			if (Environment.TickCount64 >= TimeoutOccursAt)
			{
				// The token that was about to be parsed is attached under CurrentTokenKey so the
				// caller can report where parsing stopped. It may be null at end of input. The
				// cursor is not restored because the exception ends parsing.
				var token = GetCurrentToken(ref cursor, out _);
				var exception = new TimeoutException("File parsing has timed out.")
				{
					Data =
					{
						{ CurrentTokenKey, token }
					}
				};
				throw exception;
			}
			return true;
		}

		/// <summary>
		/// Resets the time to zero, so the time doesn't increments anymore,
		/// because that would cause the timeout error on the next CheckTimeout.
		/// </summary>
		private void ResetTimeout()
		{
			// Setting the sentinel 0 makes every later CheckTimeout pass.
			TimeoutOccursAt = 0;
		}

		/// <summary>
		/// Budget = Timeout per started kilobyte. For example, 200 ms and 2.3 KB give ceil(2.3) = 3
		/// and so 600 ms. A zero-size file still gets one unit, so its deadline is not set to the
		/// current tick, which would fail the first check.
		/// </summary>
		private double CalculateTotalMilliseconds()
		{
			var sizeInKb = FilesHelper.GetFileSizeInKilobytes(Filename, FileSystem);
			var power = sizeInKb == 0 ? 1 : Math.Ceiling(sizeInKb);
			return Math.Round((Timeout.TotalMilliseconds * power));
		}
		private SclStableId ParseStableId(System.Collections.Generic.IEnumerable<Token> s)
		{
			CursorForEnum<Zenletia.Parsers.Coco.Token> c = default(CursorForEnum<Zenletia.Parsers.Coco.Token>);
			int offset = 0;
			SclStableId stableId = null;
			if (Zenletia.Matchine.Runtime.Matcher.AllocOps.MλAlloc(s, ref c))
			{
				offset = c.c.RootIndex;
				c.c.Save();
				Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = c.c.CreateFragment();
				stableId = StableId(fragment);
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SclStableId>(stableId))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					// A stable id is accepted only if it uses up every token. Trailing tokens make
					// the whole parse return null.
					if (!c.c.MoveNext())
					{
						c.c.SyncParent();
						return stableId;
					}
				}
			}
			c.c.Reset(offset);
			return null;
		}
		private SclStableId StableId(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int offset = 0;
			if (s.MλAlloc(ref c))
			{
				offset = c.c.RootIndex;
				c.c.Save();
				Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = c.c.CreateFragment();
				Snowflake.SnowConvert.Scala.AST.SclPath path = Path(fragment);
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Snowflake.SnowConvert.Scala.AST.SclPath>(path))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return path;
				}
			}
			c.c.Reset(offset);
			return null;
		}
		private Snowflake.SnowConvert.Scala.AST.SclPath Path(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int offset = 0;
			if (s.MλAlloc(ref c))
			{
				offset = c.c.RootIndex;
				c.c.Save();
				Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = c.c.CreateFragment();
				Snowflake.SnowConvert.Scala.AST.SclPath path = Path(fragment, -1);
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Snowflake.SnowConvert.Scala.AST.SclPath>(path))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return path;
				}
			}
			c.c.Reset(offset);
			return null;
		}
		private Snowflake.SnowConvert.Scala.AST.SclPath Path(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s, int stopTokenKind)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int offset = 0;
			IList<Snowflake.SnowConvert.Scala.AST.SclPath1> currentExpr = null;
			IList<Zenletia.Parsers.Coco.Token> dots = null;
			if (s.MλAlloc(ref c))
			{
				offset = c.c.RootIndex;
				c.c.Save();
				Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = c.c.CreateFragment();
				// There must be at least one Path1, with elements separated by dots and no upper
				// bound. stopTokenKind is passed to every element.
				if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(
					Seq<Snowflake.SnowConvert.Scala.AST.SclPath1, ScalaParser>(
						this,
						ref fragment,
						new BaseParser.SequenceElementParser<Snowflake.SnowConvert.Scala.AST.SclPath1, ScalaParser>(
							(parser, elementFragment) => parser.Path1(in elementFragment, stopTokenKind)
						),
						Tokens._DOT,
						ref currentExpr,
						ref dots,
						false,
						1,
						int.MaxValue
					)
				))
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return CreatePath(currentExpr, dots);
				}
				c.c.Rollback();
			}
			c.c.Reset(offset);
			return null;
		}
		private Snowflake.SnowConvert.Scala.AST.SclPath1 Path1(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s, int stopTokenKind)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int offset = 0;
			if (s.MλAlloc(ref c))
			{
				offset = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					// Alternatives are tried in a fixed order: super, then this, then a plain
					// identifier. Each one starts again from the saved offset.
					bool matchedSuper = c.c.Value != null
						&& c.c.Value.MλMatch(Tokens._SUPER, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
					if (!matchedSuper)
					{
						MλFailed(c.c.Value);
					}
					else
					{
						MλMatched(c.c.Value);
						Token superToken = c.c.Value;
						c.c.Save();
						Snowflake.SnowConvert.Scala.AST.SclClassQualifier classQualifier = null;
						bool qualifierSkipped = false;
						// The second Save is the point Restore returns to, so that super can be
						// retried without a class qualifier.
						c.c.Save();
						Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = c.c.CreateFragment();
						Snowflake.SnowConvert.Scala.AST.SclClassQualifier parsedQualifier = ClassQualifier(fragment);
						if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Snowflake.SnowConvert.Scala.AST.SclClassQualifier>(parsedQualifier))
						{
							c.c.Rollback();
							qualifierSkipped = true;
							c.c.Restore();
						}
						else
						{
							c.c.Sync();
							c.c.Commit();
							classQualifier = parsedQualifier;
						}
						// This loop runs at most twice. The first pass uses the parsed qualifier.
						// If no ".ident" follows, the second pass drops the qualifier and tries
						// "super.ident" directly.
						while (true)
						{
							if (c.c.MoveNext())
							{
								bool matchedDot = c.c.Value != null
									&& c.c.Value.MλMatch(Tokens._DOT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
								if (!matchedDot)
								{
									MλFailed(c.c.Value);
								}
								else
								{
									MλMatched(c.c.Value);
									Token dotToken = c.c.Value;
									c.c.Save();
									fragment = c.c.CreateFragment();
									Snowflake.SnowConvert.Scala.AST.SclIdent methodIdentifier = Ident(fragment);
									if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Snowflake.SnowConvert.Scala.AST.SclIdent>(methodIdentifier))
									{
										c.c.Rollback();
									}
									else
									{
										c.c.Sync();
										c.c.Commit();
										c.c.SyncParent();
										return CreatePath1SuperId(
											superToken,
											classQualifier,
											dotToken,
											methodIdentifier
										);
									}
								}
							}
							// Both the with-qualifier and the without-qualifier forms have failed,
							// so the super alternative is abandoned.
							if (qualifierSkipped)
							{
								c.c.Rollback();
								break;
							}
							qualifierSkipped = true;
							c.c.Restore();
							classQualifier = null;
						}
					}
				}
			}
			c.c.Reset(offset);

			if (s.MλAlloc(ref c))
			{
				offset = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					bool matchedThis = c.c.Value != null
						&& c.c.Value.MλMatch(Tokens._THIS, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
					if (!matchedThis)
					{
						MλFailed(c.c.Value);
					}
					else
					{
						MλMatched(c.c.Value);
						Token thisToken = c.c.Value;
						c.c.SyncParent();
						return CreatePath1This(thisToken);
					}
				}
			}
			c.c.Reset(offset);

			if (s.MλAlloc(ref c))
			{
				offset = c.c.RootIndex;
				c.c.Save();
				Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = c.c.CreateFragment();
				Snowflake.SnowConvert.Scala.AST.SclIdent identifier = Ident(fragment);
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Snowflake.SnowConvert.Scala.AST.SclIdent>(identifier))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					// When a stop kind is given, an identifier followed by that kind, or by end of
					// input, is rejected so the enclosing rule can use it.
					if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(StopIf(ref c.c, stopTokenKind)))
					{
						c.c.SyncParent();
						return CreatePath1Id(identifier);
					}
				}
			}
			c.c.Reset(offset);
			return null;
		}
		private Snowflake.SnowConvert.Scala.AST.SclIdent Ident(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int offset = 0;
			if (s.MλAlloc(ref c))
			{
				offset = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					bool matchedIdent = c.c.Value != null
						&& c.c.Value.MλMatch(Tokens._IDENT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
					if (!matchedIdent)
					{
						MλFailed(c.c.Value);
					}
					else
					{
						MλMatched(c.c.Value);
						Zenletia.Parsers.Coco.Token identToken = c.c.Value;
						c.c.SyncParent();
						return ToIdent(identToken);
					}
				}
			}
			c.c.Reset(offset);
			return null;
		}
	}
}
