/*
 * Parses several SQL expression forms from token fragments: the moving functions MAVG, MDIFF, MSUM
 * and MLINREG, the USER value, SUBSTR and SUBSTRING with their FROM, FOR or comma separators, and
 * a cast argument following an expression. Each rule allocates a cursor over its fragment and
 * tests tokens in turn. Nested rules such as Expression, OrderDirection or SubstrFunctionSeparator
 * get a child fragment from CreateFragment, and their result is kept only when FailOps does not
 * flag it as a failure. Save sets backtrack points that later Commit, Rollback or Restore calls
 * close in nested order, and a local tried bit mask records which alternatives have been
 * attempted. A matching rule calls SyncParent before building its node; a failing one resets the
 * cursor to its root index and returns null.
 */
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.Parser;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
namespace Miberia.T12Data.Sql.Parser
{
	public partial class TdParser: SqlParser
	{
		/// <summary>
		/// <para>moving_function: 
		/// ( MAVG | MDIFF | MSUM | MLINREG ) "(" expr "," expr "," order_direction ( "," order_direction )* ")" ;</para>
		/// <para>Synthetized arguments: None.</para>
		/// <para>Inherited arguments: None.</para>
		/// </summary>
		protected virtual Miberia.AnsiSql.AST.SqlExpr MovingFunction(in Fragment<Token> s) {
			// Tries the keyword alternatives in grammar order, MAVG first and then MDIFF, MSUM and
			// MLINREG, and runs the same argument body for whichever one matches; bits 1, 2 and 4
			// of tried mark MDIFF, MSUM and MLINREG as attempted.
			var cursor = default(CursorForFragment<Token>);
			var tried = 0U;
			var rootIndex = 0;
			var fragment = default(Fragment<Token>);
			var functionName = default(Token);
			var leftParen = default(Token);
			var firstArgument = default(Miberia.AnsiSql.AST.SqlExpr);
			var firstComma = default(Token);
			var secondArgument = default(Miberia.AnsiSql.AST.SqlExpr);
			var secondComma = default(Token);
			// Holds the first order direction plus each repeated one, while commas holds only the
			// commas of the repetition, so n directions come with n-1 commas; firstComma and
			// secondComma are kept separately. For MAVG(x, 3, ASC, DESC), directions is [ASC,
			// DESC] and commas holds the single comma before DESC.
			var directions = default(System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlOrderDirection>);
			var comma = default(Token);
			var commas = default(System.Collections.Generic.IList<Token>);
			var rightParen = default(Token);
			// Snapshot of list lengths and the last comma taken before each repetition, used to
			// undo a half-read ", direction" pair.
			var saved = default((int Commas, int Directions, Token Comma));
			var parseBody = false;
			if (s.MλAlloc(ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				// An empty fragment has no function-name token, so the rule fails at once.
				if (!cursor.c.MoveNext()) {
					cursor.c.Reset(rootIndex);
					return null;
				}
				// Marks the name position; the Restore after a failed body pairs with it, so the
				// next keyword test reads the same token again.
				cursor.c.Save();
				tried &= ~4U;
				tried &= ~2U;
				tried &= ~1U;
				// Only MAVG is tested here; the other three keywords are tested inside the loop
				// after this one fails.
				if ((cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._MAVG, this))) {
					MλMatched(cursor.c.Value);
					parseBody = true;
				}
				else {
					MλFailed(cursor.c.Value);
				}
			}
			else {
				cursor.c.Restore();
			}
			// Each pass parses the body if a keyword just matched, then tests the next untried
			// keyword; a match restarts the pass with parseBody set.
			while (true) {
				if (parseBody) {
					parseBody = false;
					// Whichever keyword matched becomes the function name passed to
					// CreateMovingFunction.
					functionName = cursor.c.Value;
					if (cursor.c.MoveNext()) {
						if ((cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this))) {
							MλMatched(cursor.c.Value);
							leftParen = cursor.c.Value;
							cursor.c.Save();
							fragment = cursor.c.CreateFragment();
							// The first argument is a full expression parsed on a child fragment;
							// on success Sync and Commit keep its tokens, on failure Rollback
							// drops the Save above.
							var firstResult = Expression(ref fragment);
							if (FailOps.MλIsFail(firstResult)) {
								cursor.c.Rollback();
							}
							else {
								cursor.c.Sync();
								cursor.c.Commit();
								firstArgument = firstResult;
								if (cursor.c.MoveNext()) {
									if ((cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._COMMA, this))) {
										MλMatched(cursor.c.Value);
										firstComma = cursor.c.Value;
										cursor.c.Save();
										fragment = cursor.c.CreateFragment();
										var secondResult = Expression(ref fragment);
										if (FailOps.MλIsFail(secondResult)) {
											cursor.c.Rollback();
										}
										else {
											cursor.c.Sync();
											cursor.c.Commit();
											secondArgument = secondResult;
											if (cursor.c.MoveNext()) {
												if ((cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._COMMA, this))) {
													MλMatched(cursor.c.Value);
													secondComma = cursor.c.Value;
													cursor.c.Save();
													fragment = cursor.c.CreateFragment();
													// The first order direction follows the second comma
													// and is required.
													var direction = OrderDirection(ref fragment);
													if (FailOps.MλIsFail(direction)) {
														cursor.c.Rollback();
													}
													else {
														cursor.c.Sync();
														cursor.c.Commit();
														// directions starts null until the first binding is
														// added, which is why the snapshots below use
														// null-conditional counts.
														MatcherOps.AddBinding<Miberia.AnsiSql.AST.SqlOrderDirection, Miberia.AnsiSql.AST.SqlOrderDirection>(ref directions, direction);
														var endOfInput = false;
														// Reads zero or more ", order_direction" pairs until
														// the tokens run out, a non-comma token appears, or
														// a direction fails to parse.
														while (true) {
															// Every iteration opens a point here; a completed
															// iteration commits it, and the one that stops is
															// undone by the Rollback after the loop.
															cursor.c.Save();
															// Running out of tokens leaves nothing half-read, so
															// the list truncation below is skipped.
															if (!cursor.c.MoveNext()) {
																endOfInput = true;
																break;
															}
															// Taken before the comma is consumed, so a failure
															// later in this iteration can return to exactly this
															// state.
															saved = (commas?.Count ?? 0, directions?.Count ?? 0, comma);
															if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._COMMA, this))) {
																MλFailed(cursor.c.Value);
																break;
															}
															MλMatched(cursor.c.Value);
															comma = cursor.c.Value;
															cursor.c.Save();
															fragment = cursor.c.CreateFragment();
															// A comma followed by something other than a
															// direction ends the repetition; the comma is then
															// discarded by the rollback and the truncation.
															var nextDirection = OrderDirection(ref fragment);
															if (FailOps.MλIsFail(nextDirection)) {
																cursor.c.Rollback();
																break;
															}
															cursor.c.Sync();
															cursor.c.Commit();
															MatcherOps.AddBinding<Miberia.AnsiSql.AST.SqlOrderDirection, Miberia.AnsiSql.AST.SqlOrderDirection>(ref directions, nextDirection);
															if (FailOps.MλIsFail(comma)) {
																break;
															}
															// The comma is added only after its direction
															// parsed, keeping commas one shorter than
															// directions.
															MatcherOps.AddBinding<Token, Token>(ref commas, comma);
															cursor.c.Commit();
														}
														// Cuts both lists back to the snapshot lengths and
														// restores comma, so a partial last iteration leaves
														// no extra entries.
														if (!endOfInput) {
															MatcherOps.SetLength<Token>(commas, saved.Commas);
															MatcherOps.SetLength<Miberia.AnsiSql.AST.SqlOrderDirection>(directions, saved.Directions);
															comma = saved.Comma;
														}
														cursor.c.Rollback();
														// After the directions only a closing parenthesis
														// completes the call; any other token fails the body
														// and leads to the next keyword.
														if (cursor.c.MoveNext()) {
															if ((cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this))) {
																MλMatched(cursor.c.Value);
																rightParen = cursor.c.Value;
																// Passes this cursor's progress up to the caller's
																// fragment before the node is built.
																cursor.c.SyncParent();
																return CreateMovingFunction(functionName, leftParen, firstArgument, firstComma, secondArgument, secondComma, directions, commas, rightParen);
															}
															MλFailed(cursor.c.Value);
														}
													}
												}
												else {
													MλFailed(cursor.c.Value);
												}
											}
										}
									}
									else {
										MλFailed(cursor.c.Value);
									}
								}
							}
						}
						else {
							MλFailed(cursor.c.Value);
						}
					}
					// Returns to the saved name position so the keyword tests below read the same
					// token after a failed body.
					cursor.c.Restore();
				}
				// Each keyword is tested at most once; its bit is set before the test so a failed
				// body cannot retry it.
				if (((tried & 1U) == 0U)) {
					tried |= 1U;
					if ((cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._MDIFF, this))) {
						MλMatched(cursor.c.Value);
						parseBody = true;
						continue;
					}
					MλFailed(cursor.c.Value);
				}
				if (((tried & 2U) == 0U)) {
					tried |= 2U;
					if ((cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._MSUM, this))) {
						MλMatched(cursor.c.Value);
						parseBody = true;
						continue;
					}
					MλFailed(cursor.c.Value);
				}
				if (((tried & 4U) == 0U)) {
					tried |= 4U;
					if ((cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._MLINREG, this))) {
						MλMatched(cursor.c.Value);
						parseBody = true;
						continue;
					}
					MλFailed(cursor.c.Value);
				}
				// Reached when every keyword has been tried without a complete match.
				break;
			}
			// Drops the name-position Save and resets to the root, so the caller can try another
			// rule on the same tokens.
			cursor.c.Rollback();
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// <para>user_value_function: USER ;</para>
		/// <para>Synthetized arguments: None.</para>
		/// <para>Inherited arguments: None.</para>
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdUserValueFunction UserValueFunction(in Fragment<Token> s) {
			// Matches a single USER token; a missing or different token resets the cursor and
			// returns null.
			var cursor = default(CursorForFragment<Token>);
			var rootIndex = 0;
			var user = default(Token);
			if (s.MλAlloc(ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext()) {
					if ((cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._USER, this))) {
						MλMatched(cursor.c.Value);
						user = cursor.c.Value;
						// Passes the consumed token up to the caller before creating the node.
						cursor.c.SyncParent();
						return CreateUserValueFunction(user);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// <para>character_substr_function: 
		/// ( SUBSTR | SUBSTRING ) "(" expr substr_function_separator expr ( substr_function_separator expr )? ")" ;</para>
		/// <para>Synthetized arguments: None.</para>
		/// <para>Inherited arguments: None.</para>
		/// </summary>
		protected virtual Miberia.T12Data.Sql.Ast.TdCharacterSubstrFunctionExpr CharacterSubstrFunction(in Fragment<Token> s) {
			// Tries SUBSTR and then SUBSTRING, marked by bit 2 of tried, with the same body; bit 1
			// controls a second pass that retries the closing parenthesis without the optional
			// length group.
			var cursor = default(CursorForFragment<Token>);
			var tried = 0U;
			var rootIndex = 0;
			var fragment = default(Fragment<Token>);
			var functionName = default(Token);
			var leftParen = default(Token);
			var source = default(Miberia.AnsiSql.AST.SqlExpr);
			var firstSeparator = default(Miberia.T12Data.Sql.Ast.TdSubstrFunctionSeparator);
			var start = default(Miberia.AnsiSql.AST.SqlExpr);
			var secondSeparator = default(Miberia.T12Data.Sql.Ast.TdSubstrFunctionSeparator);
			var length = default(Miberia.AnsiSql.AST.SqlExpr);
			var rightParen = default(Token);
			var saved = default((Miberia.AnsiSql.AST.SqlExpr Length, Miberia.T12Data.Sql.Ast.TdSubstrFunctionSeparator Separator));
			var parseBody = false;
			// Set once the required part through the start expression has parsed, enabling the
			// closing-parenthesis attempts below.
			var retryClosing = false;
			if (s.MλAlloc(ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				if (!cursor.c.MoveNext()) {
					cursor.c.Reset(rootIndex);
					return null;
				}
				cursor.c.Save();
				tried &= ~2U;
				// SUBSTR is tested before the loop; SUBSTRING is tested inside it after a failed
				// SUBSTR body.
				if ((cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._SUBSTR, this))) {
					MλMatched(cursor.c.Value);
					parseBody = true;
				}
				else {
					MλFailed(cursor.c.Value);
				}
			}
			else {
				retryClosing = true;
			}
			while (true) {
				if (parseBody || retryClosing) {
					var tryClosing = false;
					if (parseBody) {
						functionName = cursor.c.Value;
						if (cursor.c.MoveNext()) {
							if ((cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this))) {
								MλMatched(cursor.c.Value);
								leftParen = cursor.c.Value;
								cursor.c.Save();
								fragment = cursor.c.CreateFragment();
								// The source string is a full expression parsed on its own child
								// fragment.
								var sourceResult = Expression(ref fragment);
								if (FailOps.MλIsFail(sourceResult)) {
									cursor.c.Rollback();
								}
								else {
									cursor.c.Sync();
									cursor.c.Commit();
									source = sourceResult;
									cursor.c.Save();
									fragment = cursor.c.CreateFragment();
									// The first separator may be FROM, FOR, a comma, or a keyword
									// followed by a comma.
									var firstSeparatorResult = SubstrFunctionSeparator(in fragment);
									if (FailOps.MλIsFail(firstSeparatorResult)) {
										cursor.c.Rollback();
									}
									else {
										cursor.c.Sync();
										cursor.c.Commit();
										firstSeparator = firstSeparatorResult;
										cursor.c.Save();
										fragment = cursor.c.CreateFragment();
										var startResult = Expression(ref fragment);
										if (FailOps.MλIsFail(startResult)) {
											cursor.c.Rollback();
										}
										else {
											cursor.c.Sync();
											cursor.c.Commit();
											start = startResult;
											// Marks the position after the start expression, which
											// the retry without the optional group returns to;
											// clearing bit 1 allows that one retry.
											cursor.c.Save();
											tried &= ~1U;
											// Remembers the length and second separator before the
											// optional group, so the retry can restore them to
											// their earlier values.
											saved = (length, secondSeparator);
											cursor.c.Save();
											fragment = cursor.c.CreateFragment();
											var secondSeparatorResult = SubstrFunctionSeparator(in fragment);
											// A missing second separator leaves tryClosing false,
											// so the first closing attempt is skipped and the
											// retry without the group follows.
											if (FailOps.MλIsFail(secondSeparatorResult)) {
												cursor.c.Rollback();
											}
											else {
												cursor.c.Sync();
												cursor.c.Commit();
												secondSeparator = secondSeparatorResult;
												cursor.c.Save();
												fragment = cursor.c.CreateFragment();
												var lengthResult = Expression(ref fragment);
												if (FailOps.MλIsFail(lengthResult)) {
													cursor.c.Rollback();
												}
												else {
													cursor.c.Sync();
													cursor.c.Commit();
													length = lengthResult;
													// Only a complete "separator expr" group allows
													// closing right after the length.
													tryClosing = true;
												}
											}
											// Set even when the optional group failed, because the
											// call can still close right after the start
											// expression.
											retryClosing = true;
										}
									}
								}
							}
							else {
								MλFailed(cursor.c.Value);
							}
						}
					}
					if (retryClosing) {
						// The first attempt closes after the optional group, the second after the
						// start expression. For SUBSTR(name, 2) the second separator fails on ")",
						// and the retry restores, clears length and secondSeparator, and then
						// matches the parenthesis.
						while (true) {
							if (tryClosing && cursor.c.MoveNext()) {
								if ((cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this))) {
									MλMatched(cursor.c.Value);
									rightParen = cursor.c.Value;
									cursor.c.SyncParent();
									return CreateCharacterSubstrFunction(functionName, leftParen, source, firstSeparator, start, secondSeparator, length, rightParen);
								}
								MλFailed(cursor.c.Value);
							}
							// Bit 1 set means the retry without the group has already failed, so
							// the body fails.
							if (((tried & 1U) != 0U)) {
								break;
							}
							tried |= 1U;
							// Returns to the Save taken after the start expression, discarding any
							// tokens the optional group consumed.
							cursor.c.Restore();
							length = saved.Length;
							secondSeparator = saved.Separator;
							tryClosing = true;
						}
						// Closes the Save taken after the start expression once both closing
						// attempts have failed.
						cursor.c.Rollback();
					}
					// Returns to the name position and clears both flags before SUBSTRING is
					// tried.
					cursor.c.Restore();
					parseBody = false;
					retryClosing = false;
				}
				if (((tried & 2U) == 0U)) {
					tried |= 2U;
					// SUBSTRING is compared against the same name token that failed as SUBSTR.
					if ((cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._SUBSTRING, this))) {
						MλMatched(cursor.c.Value);
						parseBody = true;
						continue;
					}
					MλFailed(cursor.c.Value);
				}
				break;
			}
			cursor.c.Rollback();
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// <para>substr_function_separator: 
		/// substr_function_separator_keyword? ","? ;  (at least one of them)</para>
		/// <para>Synthetized arguments: None.</para>
		/// <para>Inherited arguments: None.</para>
		/// </summary>
		protected virtual Miberia.T12Data.Sql.Ast.TdSubstrFunctionSeparator SubstrFunctionSeparator(in Fragment<Token> s) {
			// Tries four combinations in order: keyword with comma, keyword alone, comma alone,
			// and neither; the last is rejected because at least one part is required. For "FROM
			// 2" the comma test fails on "2" and the keyword alone is accepted; for ", 2" the
			// keyword fails and the comma alone is accepted; for "2" the result is null.
			var cursor = default(CursorForFragment<Token>);
			var tried = 0U;
			var sliceStart = 0;
			var rootIndex = 0;
			var fragment = default(Fragment<Token>);
			var keywordResult = default(Miberia.T12Data.Sql.Ast.TdSubstrFunctionSeparatorKeyword);
			var keyword = default(Miberia.T12Data.Sql.Ast.TdSubstrFunctionSeparatorKeyword);
			var slice = default(Slice<Token>);
			var comma = default(Token);
			// Values to restore when the comma or the keyword is dropped on a retry; both start as
			// null.
			var savedComma = comma;
			var savedKeyword = keyword;
			var parseComma = false;
			var retryComma = false;
			if (s.MλAlloc(ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				// Outer point that the keyword-absent pass restores to, so that pass rereads the
				// token the keyword rule looked at.
				cursor.c.Save();
				tried &= ~2U;
				savedKeyword = keyword;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				keywordResult = SubstrFunctionSeparatorKeyword(in fragment);
				// A failed keyword leaves parseComma false, so the loop skips straight to the pass
				// without a keyword.
				if (FailOps.MλIsFail(keywordResult)) {
					cursor.c.Rollback();
				}
				else {
					cursor.c.Sync();
					cursor.c.Commit();
					keyword = keywordResult;
					parseComma = true;
				}
			}
			else {
				retryComma = true;
			}
			while (true) {
				if (parseComma || retryComma) {
					var checkSlice = false;
					if (parseComma) {
						// The slice of consumed tokens starts just past the cursor's current root
						// index.
						sliceStart = cursor.c.RootIndex + 1;
						cursor.c.Save();
						// With no tokens left no comma can follow, so bit 1 is set to skip the
						// comma-absent retry and the current parts are checked once.
						if (!cursor.c.MoveNext()) {
							tried |= 1U;
							checkSlice = true;
						}
						else {
							tried &= ~1U;
							savedComma = comma;
							if ((cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._COMMA, this))) {
								MλMatched(cursor.c.Value);
								comma = cursor.c.Value;
								checkSlice = true;
							}
							else {
								MλFailed(cursor.c.Value);
							}
						}
					}
					while (true) {
						if (checkSlice) {
							cursor.c.CreateSlice(sliceStart, ref slice);
							// Enforces the at-least-one rule: the node is built only when a
							// keyword or a comma was read.
							if (keyword != null || comma != null) {
								cursor.c.SyncParent();
								return CreateSubstrFunctionSeparator(keyword, comma);
							}
						}
						// Bit 1 set means the comma-absent variant was already checked, so this
						// keyword choice fails.
						if (((tried & 1U) != 0U)) {
							break;
						}
						// Drops the tested token and restores the comma to its earlier value
						// before checking the same keyword without a comma.
						cursor.c.Restore();
						tried |= 1U;
						comma = savedComma;
						checkSlice = true;
					}
					cursor.c.Rollback();
					parseComma = false;
					retryComma = false;
				}
				// Bit 2 set means the pass without a keyword has also failed, so the whole
				// separator fails.
				if (((tried & 2U) != 0U)) {
					break;
				}
				tried |= 2U;
				cursor.c.Restore();
				// Clears the keyword so the next pass accepts only a comma.
				keyword = savedKeyword;
				parseComma = true;
			}
			cursor.c.Rollback();
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// <para>substr_function_separator_keyword: 
		/// (
		///   "FROM"
		///	  | "FOR"
		/// )</para>
		/// <para>Synthetized arguments: None.</para>
		/// <para>Inherited arguments: None.</para>
		/// </summary>
		protected virtual Miberia.T12Data.Sql.Ast.TdSubstrFunctionSeparatorKeyword SubstrFunctionSeparatorKeyword(in Fragment<Token> s) {
			// Matches FROM or FOR against the first token of the fragment; both tests read the
			// same token, and matched records which succeeded.
			var cursor = default(CursorForFragment<Token>);
			var tried = 0U;
			var rootIndex = 0;
			var keyword = default(Token);
			var matched = false;
			if (s.MλAlloc(ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				if (!cursor.c.MoveNext()) {
					cursor.c.Reset(rootIndex);
					// An empty fragment cannot hold a keyword.
					return null;
				}
				cursor.c.Save();
				tried &= ~1U;
				if ((cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._FROM_, this))) {
					MλMatched(cursor.c.Value);
					matched = true;
				}
				else {
					MλFailed(cursor.c.Value);
				}
			}
			else {
				cursor.c.Restore();
			}
			// FOR is tried only when FROM failed.
			if (!matched && ((tried & 1U) == 0U)) {
				tried |= 1U;
				if ((cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._FOR, this))) {
					MλMatched(cursor.c.Value);
					matched = true;
				}
				else {
					MλFailed(cursor.c.Value);
				}
			}
			if (matched) {
				// The matched token itself, whether FROM or FOR, is stored in the node.
				keyword = cursor.c.Value;
				cursor.c.SyncParent();
				return CreateSubstrFunctionSeparatorKeyword(keyword);
			}
			cursor.c.Rollback();
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// <para>post_expression: 
		/// (
		///   cast_argument
		///	| the inherited post_expression
		/// )</para>
		/// <para>Synthetized arguments: None.</para>
		/// <para>Inherited arguments: None.</para>
		/// </summary>
		protected override Miberia.AnsiSql.AST.SqlExpr PostExpression(Miberia.AnsiSql.AST.SqlExpr expr, in Fragment<Token> s) {
			// Tries a cast argument first and, if none parses, defers to the inherited
			// post-expression rules on the same fragment.
			var cursor = default(CursorForFragment<Token>);
			var rootIndex = 0;
			var castResult = default(Miberia.T12Data.Sql.Ast.TdCastArgument);
			var castArgument = default(Miberia.T12Data.Sql.Ast.TdCastArgument);
			if (s.MλAlloc(ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				castResult = CastArgument(in fragment);
				if (FailOps.MλIsFail(castResult)) {
					cursor.c.Rollback();
				}
				else {
					cursor.c.Sync();
					cursor.c.Commit();
					castArgument = castResult;
					cursor.c.SyncParent();
					// Wraps the incoming expression with the parsed cast argument, so the cast
					// applies to the expression already read.
					return CreateTdCast(expr, castArgument);
				}
			}
			// Undoes anything the failed cast attempt consumed before the base rules read the
			// fragment.
			cursor.c.Reset(rootIndex);
			return base.PostExpression(expr, in s);
		}
	}
}
