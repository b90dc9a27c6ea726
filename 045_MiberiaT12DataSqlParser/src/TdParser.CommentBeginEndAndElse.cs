/*
 * Parses several T12Data SQL constructs: an object reference made of an optional kind keyword and
 * a name, BEGIN REQUEST … END REQUEST blocks, ^/NOT expressions, and the ELSEIF and ELSE branches
 * of procedural code. Each rule allocates a cursor over its input fragment, remembers the root
 * index, and walks tokens using Save, Rollback, Commit and Restore checkpoints. A sub-rule gets a
 * fragment created at the cursor, and Sync then moves the cursor past whatever that sub-rule
 * consumed. On success a rule calls SyncParent and returns a node from a Create… factory. On
 * failure it resets the cursor to root and returns null, or defers to the base parser.
 */
using global :: System.Collections.Generic;
using global :: Zenletia.Common.Tools.Parser;
using global :: Zenletia.Matchine.Runtime;
using global :: Zenletia.Matchine.Runtime.Collections;
using global :: Zenletia.Parsers.Coco;
using global :: Miberia.AnsiSql.AST;
using global :: Miberia.AnsiSql.Parser;
using global :: Miberia.T12Data.Sql.Ast;
using FailOps = global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using RObjectType = global::Zenletia.Matchine.Runtime.Matcher.RObjectType;

namespace Miberia.T12Data.Sql.Parser
{
	public partial class TdParser : SqlParser
	{
		
		/// <summary>
		/// Tries three alternatives in order, and the first that succeeds wins. The first is one of
		/// ten T12Data-specific kind keywords plus a name, giving CreateTdObjectName. The second is
		/// VIEW, TYPE, TABLE, PROCEDURE or COLUMN plus a name, giving CreateCommentOnObjectName.
		/// The third is a bare name, giving CreateCommentOnObjectNameOnly. If none of these match,
		/// the inherited rule is used.
		/// </summary>
		protected override ISqlCommentType CommentObject(in Fragment<Token> s) {
			CursorForFragment<Token> cursor = default;
			int root = 0;
			Token kind = null;
			SqlName name = null;

			// Parses a Name starting at the cursor and stores it in result only on success; a
			// failed parse rolls back to the checkpoint saved here and leaves result untouched.
			bool TryName(ref CursorForFragment<Token> current, ref SqlName result) {
				current.c.Save();
				Fragment<Token> fragment = current.c.CreateFragment();
				SqlName parsed = this.Name(ref fragment);
				if (FailOps.MλIsFail<SqlName>(parsed)) {
					current.c.Rollback();
					return false;
				}
				// Sync advances the cursor over the tokens Name consumed, and Commit drops the
				// checkpoint, so the caller continues after the name.
				current.c.Sync();
				current.c.Commit();
				result = parsed;
				return true;
			}

			// matched is computed by the caller against the current token. A miss is reported
			// through MλFailed and the cursor does not move. A hit records the keyword token in
			// kindToken and then requires a name after it.
			bool TryKind(ref CursorForFragment<Token> current, bool matched, ref Token kindToken, ref SqlName result) {
				if (!matched) {
					this.MλFailed(current.c.Value);
					return false;
				}
				this.MλMatched(current.c.Value);
				kindToken = current.c.Value;
				if (TryName(ref current, ref result)) {
					return true;
				}
				// The keyword matched but no name followed, so the cursor goes back to the outer
				// checkpoint and the next keyword test sees the same token again.
				current.c.Restore();
				return false;
			}

			bool allocated = s.MλAlloc(ref cursor);
			if (allocated) {
				root = cursor.c.RootIndex;
			}
			// MoveNext loads the first token into Value; with an empty fragment the whole keyword
			// group is skipped.
			if (!allocated || cursor.c.MoveNext()) {
				bool found = false;
				if (allocated) {
					cursor.c.Save();
					found = TryKind(ref cursor, cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._FUNCTION, this, default(RObjectType)), ref kind, ref name);
				} else {
					cursor.c.Restore();
				}
				// The || chain stops at the first keyword that is both matched and followed by a
				// name. For `ROLE r1`, the tests for FUNCTION, MACRO, MAP, METHOD and PROFILE
				// miss, ROLE hits, and r1 is parsed, so kind is the ROLE token and name is r1.
				found = found
					|| TryKind(ref cursor, cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._MACRO, this, default(RObjectType)), ref kind, ref name)
					|| TryKind(ref cursor, cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._MAP, this, default(RObjectType)), ref kind, ref name)
					|| TryKind(ref cursor, cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._METHOD, this, default(RObjectType)), ref kind, ref name)
					|| TryKind(ref cursor, cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._PROFILE, this, default(RObjectType)), ref kind, ref name)
					|| TryKind(ref cursor, cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ROLE, this, default(RObjectType)), ref kind, ref name)
					|| TryKind(ref cursor, cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TRIGGER, this, default(RObjectType)), ref kind, ref name)
					|| TryKind(ref cursor, cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DATABASE, this, default(RObjectType)), ref kind, ref name)
					|| TryKind(ref cursor, cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._FILE, this, default(RObjectType)), ref kind, ref name)
					|| TryKind(ref cursor, cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._USER, this, default(RObjectType)), ref kind, ref name);
				if (found) {
					// SyncParent passes the consumed span back to the fragment the caller
					// supplied.
					cursor.c.SyncParent();
					return CreateTdObjectName(kind, name);
				}
				cursor.c.Rollback();
			}
			// Returns the cursor to its root so the next group starts from a fresh allocation at
			// the same input position.
			cursor.c.Reset(root);

			allocated = s.MλAlloc(ref cursor);
			if (allocated) {
				root = cursor.c.RootIndex;
			}
			if (!allocated || cursor.c.MoveNext()) {
				bool found = false;
				if (allocated) {
					cursor.c.Save();
					found = TryKind(ref cursor, cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._VIEW, this, default(RObjectType)), ref kind, ref name);
				} else {
					cursor.c.Restore();
				}
				found = found
					|| TryKind(ref cursor, cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TYPE, this, default(RObjectType)), ref kind, ref name)
					|| TryKind(ref cursor, cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default(RObjectType)), ref kind, ref name)
					|| TryKind(ref cursor, cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._PROCEDURE, this, default(RObjectType)), ref kind, ref name)
					|| TryKind(ref cursor, cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._COLUMN, this, default(RObjectType)), ref kind, ref name);
				if (found) {
					cursor.c.SyncParent();
					return CreateCommentOnObjectName(kind, name);
				}
				cursor.c.Rollback();
			}
			cursor.c.Reset(root);

			// The keyword-free form is tried only after both keyword groups have failed, so a kind
			// keyword followed by a name is always read as a kind and not as the start of a bare
			// name.
			if (s.MλAlloc(ref cursor)) {
				root = cursor.c.RootIndex;
				if (TryName(ref cursor, ref name)) {
					cursor.c.SyncParent();
					return CreateCommentOnObjectNameOnly(name);
				}
			}
			cursor.c.Reset(root);
			return base.CommentObject(in s);
		}
		/// <summary>
		/// Matches BEGIN REQUEST, then one or more statements, then END REQUEST, and returns null
		/// on any mismatch. All four keyword tokens and the statement list are passed to
		/// CreateBeginEndRequest.
		/// </summary>
		protected virtual TdBeginEndRequest BeginEndRequest(in Fragment<Token> s) {
			CursorForFragment<Token> cursor = default;
			int root = 0;
			Token begin = null;
			Token request = null;
			Token end = null;
			Token endRequest = null;
			IList<ISqlStatement> statements = null;
			if (s.MλAlloc(ref cursor)) {
				root = cursor.c.RootIndex;
				if (cursor.c.MoveNext()) {
					bool matched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._BEGIN, this, default(RObjectType));
					if (!matched) {
						this.MλFailed(cursor.c.Value);
					} else {
						this.MλMatched(cursor.c.Value);
						begin = cursor.c.Value;
						if (cursor.c.MoveNext()) {
							matched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._REQUEST, this, default(RObjectType));
							if (!matched) {
								this.MλFailed(cursor.c.Value);
							} else {
								this.MλMatched(cursor.c.Value);
								request = cursor.c.Value;
								bool any = false;
								// count tracks how many statements have been bound so far, and
								// SetLength later uses it to fix the list length.
								int count = statements == null ? 0 : statements.Count;
								// Statements are parsed greedily. Each attempt is checkpointed,
								// and the first failure rolls back and ends the loop, leaving the
								// cursor just after the last statement that parsed.
								while (true) {
									cursor.c.Save();
									Fragment<Token> fragment = cursor.c.CreateFragment();
									ISqlStatement statement = LanguageStatement(in fragment);
									if (FailOps.MλIsFail<ISqlStatement>(statement)) {
										cursor.c.Rollback();
										break;
									}
									cursor.c.Sync();
									cursor.c.Commit();
									MatcherOps.AddBinding<ISqlStatement, ISqlStatement>(ref statements, statement);
									any = true;
									count = statements == null ? 0 : statements.Count;
								}
								// Without at least one statement the block is rejected, even if
								// END REQUEST follows.
								if (any) {
									MatcherOps.SetLength<ISqlStatement>(statements, count);
									if (cursor.c.MoveNext()) {
										matched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._END_, this, default(RObjectType));
										if (!matched) {
											this.MλFailed(cursor.c.Value);
										} else {
											this.MλMatched(cursor.c.Value);
											end = cursor.c.Value;
											if (cursor.c.MoveNext()) {
												matched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._REQUEST, this, default(RObjectType));
												if (!matched) {
													this.MλFailed(cursor.c.Value);
												} else {
													this.MλMatched(cursor.c.Value);
													endRequest = cursor.c.Value;
													cursor.c.SyncParent();
													return CreateBeginEndRequest(begin, request, statements, end, endRequest);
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
			// Every failure path ends here, so the caller's cursor is left at root.
			cursor.c.Reset(root);
			return null;
		}
		/// <summary>
		/// Matches ^ or NOT followed by an operand and builds CreateNotExpression. notToken keeps
		/// whichever operator was written, so both spellings produce the same node type.
		/// </summary>
		protected override SqlExpr NotExpression(in Fragment<Token> s) {
			CursorForFragment<Token> cursor = default;
			int root = 0;
			Token notToken = null;
			SqlExpr operand = null;

			bool TryOperand(ref CursorForFragment<Token> current, bool matched, ref Token op, ref SqlExpr result) {
				if (!matched) {
					this.MλFailed(current.c.Value);
					return false;
				}
				this.MλMatched(current.c.Value);
				op = current.c.Value;
				current.c.Save();
				Fragment<Token> fragment = current.c.CreateFragment();
				// The operand starts as a unary expression that may carry a T12Data cast.
				// PredicateValues then receives that unary as its left side, and the expression it
				// returns becomes the operand of the NOT node.
				SqlExpr unary = UnaryExpressionWithTdCast(in fragment);
				if (FailOps.MλIsFail<SqlExpr>(unary)) {
					current.c.Rollback();
				} else {
					current.c.Sync();
					current.c.Commit();
					current.c.Save();
					fragment = current.c.CreateFragment();
					SqlExpr predicate = this.PredicateValues(unary, ref fragment);
					if (FailOps.MλIsFail<SqlExpr>(predicate)) {
						current.c.Rollback();
					} else {
						current.c.Sync();
						current.c.Commit();
						result = predicate;
						return true;
					}
				}
				// Either the unary or the predicate step failed, so the cursor goes back to the
				// outer checkpoint and NOT can still be tried on the same token.
				current.c.Restore();
				return false;
			}

			bool allocated = s.MλAlloc(ref cursor);
			if (allocated) {
				root = cursor.c.RootIndex;
			}
			if (!allocated || cursor.c.MoveNext()) {
				bool found = false;
				if (allocated) {
					cursor.c.Save();
					// ^ is tested first, and NOT is tried only when ^ did not both match and yield
					// an operand.
					found = TryOperand(ref cursor, cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._CIRCUMFLEX, this, default(RObjectType)), ref notToken, ref operand);
				} else {
					cursor.c.Restore();
				}
				found = found
					|| TryOperand(ref cursor, cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._NOT, this, default(RObjectType)), ref notToken, ref operand);
				if (found) {
					cursor.c.SyncParent();
					return CreateNotExpression(notToken, operand);
				}
				cursor.c.Rollback();
			}
			cursor.c.Reset(root);
			return null;
		}
		/// <summary>
		/// Matches an ELSEIF opener from ElseIfStart, a condition Expression, THEN, and a body. The
		/// start node, condition, THEN token and statements are passed to CreateElseIf.
		/// </summary>
		protected override SqlElseIf ElseIf(in Fragment<Token> s) {
			CursorForFragment<Token> cursor = default;
			int root = 0;
			Token thenToken = null;
			IList<ISqlStatement> statements = null;
			if (s.MλAlloc(ref cursor)) {
				root = cursor.c.RootIndex;
				cursor.c.Save();
				Fragment<Token> fragment = cursor.c.CreateFragment();
				ISqlElseIfStart start = this.ElseIfStart(ref fragment);
				if (FailOps.MλIsFail<ISqlElseIfStart>(start)) {
					cursor.c.Rollback();
				} else {
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.Save();
					fragment = cursor.c.CreateFragment();
					SqlExpr condition = this.Expression(ref fragment);
					if (FailOps.MλIsFail<SqlExpr>(condition)) {
						cursor.c.Rollback();
					} else {
						cursor.c.Sync();
						cursor.c.Commit();
						if (cursor.c.MoveNext()) {
							bool matched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._THEN, this, default(RObjectType));
							if (!matched) {
								this.MλFailed(cursor.c.Value);
							} else {
								this.MλMatched(cursor.c.Value);
								thenToken = cursor.c.Value;
								// Unlike Else and BeginEndRequest, the body may be empty. In that
								// case statements stays null and is passed to CreateElseIf as
								// null.
								int count = statements == null ? 0 : statements.Count;
								while (true) {
									cursor.c.Save();
									fragment = cursor.c.CreateFragment();
									// Each body statement is parsed with the IfBodyFollow set. The
									// loop stops at the first statement that fails, rolling back
									// to just before it.
									ISqlStatement statement = this.LanguageStatement(ref fragment, Miberia.AnsiSql.Parser.SqlParser.IfBodyFollow);
									if (FailOps.MλIsFail<ISqlStatement>(statement)) {
										cursor.c.Rollback();
										break;
									}
									cursor.c.Sync();
									cursor.c.Commit();
									MatcherOps.AddBinding<ISqlStatement, ISqlStatement>(ref statements, statement);
									count = statements == null ? 0 : statements.Count;
								}
								MatcherOps.SetLength<ISqlStatement>(statements, count);
								cursor.c.SyncParent();
								return CreateElseIf(start, condition, thenToken, statements);
							}
						}
					}
				}
			}
			cursor.c.Reset(root);
			return null;
		}
		/// <summary>
		/// Matches ELSE followed by at least one statement. Body statements are parsed with the
		/// EndIfFollow set, and an ELSE with no body yields null.
		/// </summary>
		protected override SqlElse Else(in Fragment<Token> s) {
			CursorForFragment<Token> cursor = default;
			int root = 0;
			Token elseToken = null;
			IList<ISqlStatement> statements = null;
			if (s.MλAlloc(ref cursor)) {
				root = cursor.c.RootIndex;
				if (cursor.c.MoveNext()) {
					bool matched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ELSE, this, default(RObjectType));
					if (!matched) {
						this.MλFailed(cursor.c.Value);
					} else {
						this.MλMatched(cursor.c.Value);
						elseToken = cursor.c.Value;
						bool any = false;
						int count = statements == null ? 0 : statements.Count;
						while (true) {
							cursor.c.Save();
							Fragment<Token> fragment = cursor.c.CreateFragment();
							ISqlStatement statement = this.LanguageStatement(ref fragment, Miberia.AnsiSql.Parser.SqlParser.EndIfFollow);
							if (FailOps.MλIsFail<ISqlStatement>(statement)) {
								cursor.c.Rollback();
								break;
							}
							cursor.c.Sync();
							cursor.c.Commit();
							MatcherOps.AddBinding<ISqlStatement, ISqlStatement>(ref statements, statement);
							any = true;
							count = statements == null ? 0 : statements.Count;
						}
						// If the first statement after ELSE fails, any stays false and the whole
						// rule fails, with the cursor reset to root below.
						if (any) {
							MatcherOps.SetLength<ISqlStatement>(statements, count);
							cursor.c.SyncParent();
							return CreateElse(elseToken, statements);
						}
					}
				}
			}
			cursor.c.Reset(root);
			return null;
		}
	}

}
