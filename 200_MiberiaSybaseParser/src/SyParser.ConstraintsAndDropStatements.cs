/*
 * Extends a T-SQL parser with Sybase grammar rules: the CURRENT [UTC] TIMESTAMP, LAST USER and
 * CURRENT REMOTE USER expressions, an IQ UNIQUE (n) table constraint, an IN DBSPACE constraint
 * characteristic, extra statement forms, DROP VARIABLE and a MESSAGE statement. Each rule
 * allocates a cursor over its token fragment, matches tokens in order and reports each token to
 * MλMatched or MλFailed. On success it calls SyncParent and a Create factory; on failure it resets
 * to the root index and returns null or defers to the base rule. Sub-rules run on a fresh fragment
 * between Save and either Sync/Commit on success or Rollback on failure.
 */
using System.Collections.Generic;

using N = Miberia.AnsiSql.AST;
using Z = Miberia.AnsiSql.Parser;
using TP = Miberia.Transact.Parser;
using Miberia.AnsiSql.Parser;

using Miberia.Transact.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using T = Miberia.Sybase.Sql.Ast;
using Miberia.Sybase.Sql.Ast;
using Fail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.Sybase.Parser {
	public partial class SyParser: TSqlParser {
		#region protected virtual Miberia.AnsiSql.AST.SqlExpr CurrentTimestamp(in Collections.Fragment<Zenletia.Parsers.Coco.Token>)

		/// <summary>
		/// UTC is optional, so the match is tried at most twice: first CURRENT UTC TIMESTAMP, then
		/// CURRENT TIMESTAMP from the position saved after CURRENT. For "CURRENT TIMESTAMP", the
		/// token after CURRENT is not UTC, so proceed becomes false; the loop skips matching,
		/// restores to after CURRENT and clears proceed's veto; the second pass then matches
		/// TIMESTAMP and builds the node with utc null.
		/// </summary>
		protected virtual N.SqlExpr CurrentTimestamp(in Fragment<Zenletia.Parsers.Coco.Token> s) {
			//
			// _CURRENT _UTC? _TIMESTAMP
			//
			var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int root = 0;
			Zenletia.Parsers.Coco.Token current = null;
			Zenletia.Parsers.Coco.Token utc = null;
			// Set once the UTC-less attempt is under way, or when no token follows CURRENT; the
			// loop stops after any pass where it is already true.
			bool withoutUtcTried = false;
			bool proceed = s.MλAlloc(ref c);
			if (proceed) {
				root = c.c.RootIndex;
				if (!c.c.MoveNext()) {
					c.c.Reset(root);
					return null;
				}
				if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Z.Tokens._CURRENT, this, default(RObjectType)))) {
					this.MλFailed(c.c.Value);
					c.c.Reset(root);
					return null;
				}
				this.MλMatched(c.c.Value);
				current = c.c.Value;
				// Position just after CURRENT, which Restore returns to for the attempt without
				// UTC.
				c.c.Save();
				if (!c.c.MoveNext()) {
					// No token after CURRENT: the single pass below fails its MoveNext and the
					// loop exits.
					withoutUtcTried = true;
				} else if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._UTC, this, default(RObjectType))) {
					this.MλMatched(c.c.Value);
					utc = c.c.Value;
				} else {
					this.MλFailed(c.c.Value);
					proceed = false;
				}
			}
			while (true) {
				if (proceed && c.c.MoveNext()) {
					if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Z.Tokens._TIMESTAMP, this, default(RObjectType))) {
						this.MλMatched(c.c.Value);
						var timestamp = c.c.Value;
						c.c.SyncParent();
						return CreateCurrentTimestamp(current, utc, timestamp);
					}
					this.MλFailed(c.c.Value);
				}
				if (withoutUtcTried)
					break;
				// Rewinds to just after CURRENT and drops the UTC token, so a token consumed by
				// the first attempt never ends up in the node.
				c.c.Restore();
				withoutUtcTried = true;
				utc = null;
				proceed = true;
			}
			// Both attempts failed: the cursor goes back to where it started and null tells the
			// caller no match was found.
			c.c.Rollback();
			c.c.Reset(root);
			return null;
		}
		#endregion
		#region protected virtual Miberia.AnsiSql.AST.SqlExpr LastUser(in Collections.Fragment<Zenletia.Parsers.Coco.Token>)

		/// <summary>
		/// Matches exactly LAST then USER. A mismatched token is reported through MλFailed, but
		/// running out of tokens falls straight to the reset without a failure report.
		/// </summary>
		protected virtual N.SqlExpr LastUser(in Fragment<Zenletia.Parsers.Coco.Token> s) {
			//
			// _LAST _USER
			//
			var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int root = 0;
			if (s.MλAlloc(ref c)) {
				root = c.c.RootIndex;
				if (c.c.MoveNext()) {
					if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Z.Tokens._LAST, this, default(RObjectType))) {
						this.MλMatched(c.c.Value);
						var last = c.c.Value;
						if (c.c.MoveNext()) {
							if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Z.Tokens._USER, this, default(RObjectType))) {
								this.MλMatched(c.c.Value);
								var user = c.c.Value;
								c.c.SyncParent();
								return CreateLastUser(last, user);
							}
							this.MλFailed(c.c.Value);
						}
					} else {
						this.MλFailed(c.c.Value);
					}
				}
			}
			c.c.Reset(root);
			return null;
		}
		#endregion
		#region protected virtual Miberia.AnsiSql.AST.SqlExpr CurrentRemoteUser(in Collections.Fragment<Zenletia.Parsers.Coco.Token>)

		/// <summary>
		/// Same shape as LastUser with three tokens. REMOTE comes from the Transact token set while
		/// CURRENT and USER come from the ANSI set.
		/// </summary>
		protected virtual N.SqlExpr CurrentRemoteUser(in Fragment<Zenletia.Parsers.Coco.Token> s) {
			//
			// _CURRENT _REMOTE _USER
			//
			var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int root = 0;
			if (s.MλAlloc(ref c)) {
				root = c.c.RootIndex;
				if (c.c.MoveNext()) {
					if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Z.Tokens._CURRENT, this, default(RObjectType))) {
						this.MλMatched(c.c.Value);
						var current = c.c.Value;
						if (c.c.MoveNext()) {
							if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(TP.Tokens._REMOTE, this, default(RObjectType))) {
								this.MλMatched(c.c.Value);
								var remote = c.c.Value;
								if (c.c.MoveNext()) {
									if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Z.Tokens._USER, this, default(RObjectType))) {
										this.MλMatched(c.c.Value);
										var user = c.c.Value;
										c.c.SyncParent();
										return CreateCurrentRemoteUser(current, remote, user);
									}
									this.MλFailed(c.c.Value);
								}
							} else {
								this.MλFailed(c.c.Value);
							}
						}
					} else {
						this.MλFailed(c.c.Value);
					}
				}
			}
			c.c.Reset(root);
			return null;
		}
		#endregion

		/// <summary>
		/// The Sybase IN DBSPACE form is tried first. Only if it fails is the cursor rolled back
		/// and reset, so the base rule sees the original fragment from its first token.
		/// </summary>
		protected override N.ISqlConstraintCharacteristics ConstraintCharacteristics(in Fragment<Zenletia.Parsers.Coco.Token> s) {
			var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int root = 0;
			if (s.MλAlloc(ref c)) {
				root = c.c.RootIndex;
				c.c.Save();
				var fragment = c.c.CreateFragment();
				var r = this.InDbSpace(in fragment);
				if (Fail.MλIsFail<T.SyInDbSpace>(r)) {
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return r;
				}
			}
			c.c.Reset(root);
			return base.ConstraintCharacteristics(in s);
		}

		/// <summary>
		/// IQ UNIQUE is tried before any base table constraint. On failure the cursor is reset to
		/// root before delegating.
		/// </summary>
		protected override N.SqlTableConstraint TableConstraint(in Fragment<Zenletia.Parsers.Coco.Token> s) {
			var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int root = 0;
			if (s.MλAlloc(ref c)) {
				root = c.c.RootIndex;
				c.c.Save();
				var fragment = c.c.CreateFragment();
				var r = this.IQUniqueConstraint(in fragment);
				if (Fail.MλIsFail<T.SyIqUniqueConstraint>(r)) {
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return r;
				}
			}
			c.c.Reset(root);
			return base.TableConstraint(in s);
		}

		#region protected virtual Miberia.Sybase.Sql.Ast.SyIqUniqueConstraint IQUniqueConstraint(in Collections.Fragment<Zenletia.Parsers.Coco.Token>)

		/// <summary>
		/// The size inside the parentheses is parsed by SignedNumericLiteral on its own fragment.
		/// Sync and Commit advance this cursor past the literal so the next MoveNext reads the
		/// closing parenthesis. For "IQ UNIQUE ( 100 )", size is the literal 100, and all four
		/// tokens are kept for the node. A failed literal rolls back and ends in null.
		/// </summary>
		protected virtual T.SyIqUniqueConstraint IQUniqueConstraint(in Fragment<Zenletia.Parsers.Coco.Token> s) {
			//
			// _IQ _UNIQUE _LPAR SignedNumericLiteral _RPAR
			//
			var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int root = 0;
			if (s.MλAlloc(ref c)) {
				root = c.c.RootIndex;
				if (c.c.MoveNext()) {
					if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._IQ, this, default(RObjectType))) {
						this.MλMatched(c.c.Value);
						var iq = c.c.Value;
						if (c.c.MoveNext()) {
							if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Z.Tokens._UNIQUE, this, default(RObjectType))) {
								this.MλMatched(c.c.Value);
								var unique = c.c.Value;
								if (c.c.MoveNext()) {
									if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Z.Tokens._LPAR, this, default(RObjectType))) {
										this.MλMatched(c.c.Value);
										var left = c.c.Value;
										c.c.Save();
										var fragment = c.c.CreateFragment();
										var size = this.SignedNumericLiteral(in fragment);
										if (Fail.MλIsFail<N.SqlSignedNumericLiteral>(size)) {
											c.c.Rollback();
										} else {
											c.c.Sync();
											c.c.Commit();
											if (c.c.MoveNext()) {
												if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Z.Tokens._RPAR, this, default(RObjectType))) {
													this.MλMatched(c.c.Value);
													var right = c.c.Value;
													c.c.SyncParent();
													return CreateIQUniqueConstraint(iq, unique, left, size, right);
												}
												this.MλFailed(c.c.Value);
											}
										}
									} else {
										this.MλFailed(c.c.Value);
									}
								}
							} else {
								this.MλFailed(c.c.Value);
							}
						}
					} else {
						this.MλFailed(c.c.Value);
					}
				}
			}
			c.c.Reset(root);
			return null;
		}
		#endregion

		/// <summary>
		/// Pure delegation; no Sybase-specific default options are added here.
		/// </summary>
		protected override N.SqlDefaultOptionExpression DefaultOptionExpression(in Fragment<Zenletia.Parsers.Coco.Token> s) {
			return base.DefaultOptionExpression(in s);
		}

		/// <summary>
		/// Alternatives are tried in a fixed order: CreateVariable, Loop, While, ForStat, Repeat,
		/// CommentOnStatement, then the base statements. The first success wins, so an earlier rule
		/// that accepts the input shadows every later one. Each attempt reallocates from s and
		/// resets to root on failure, so every alternative starts at the same token. isNested is
		/// only passed on to the base rule.
		/// </summary>
		protected override N.ISqlTopLevelStatement Statement(in Fragment<Zenletia.Parsers.Coco.Token> s, bool isNested) {
			var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int root = 0;
			Fragment<Zenletia.Parsers.Coco.Token> fragment;

			if (s.MλAlloc(ref c)) {
				root = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				var r = this.CreateVariable(in fragment);
				if (Fail.MλIsFail<T.SyCreateVariable>(r)) {
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return r;
				}
			}
			// Back to the statement start before the next alternative is tried.
			c.c.Reset(root);

			if (s.MλAlloc(ref c)) {
				root = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				var z = this.Loop(in fragment);
				if (Fail.MλIsFail<N.SqlLoop>(z)) {
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return z;
				}
			}
			c.c.Reset(root);

			if (s.MλAlloc(ref c)) {
				root = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				var t = this.While(in fragment);
				if (Fail.MλIsFail<N.SqlWhile>(t)) {
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return t;
				}
			}
			c.c.Reset(root);

			if (s.MλAlloc(ref c)) {
				root = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				var u = this.ForStat(in fragment);
				if (Fail.MλIsFail<N.SqlForStatement>(u)) {
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return u;
				}
			}
			c.c.Reset(root);

			if (s.MλAlloc(ref c)) {
				root = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				var v = this.Repeat(in fragment);
				if (Fail.MλIsFail<N.SqlRepeat>(v)) {
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return v;
				}
			}
			c.c.Reset(root);

			if (s.MλAlloc(ref c)) {
				root = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				var w = this.CommentOnStatement(in fragment);
				if (Fail.MλIsFail<N.SqlCommentOn>(w)) {
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return w;
				}
			}
			c.c.Reset(root);

			// None of the Sybase statement forms matched; the base grammar gets the untouched
			// fragment.
			return base.Statement(in s, isNested);
		}

		/// <summary>
		/// The DROP token has already been consumed by the caller and is passed in. DROP VARIABLE
		/// is tried before any base DROP form.
		/// </summary>
		protected override N.SqlDataDefinitionLanguage DropStatement(Zenletia.Parsers.Coco.Token drop, in Fragment<Zenletia.Parsers.Coco.Token> s) {
			var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int root = 0;
			if (s.MλAlloc(ref c)) {
				root = c.c.RootIndex;
				c.c.Save();
				var fragment = c.c.CreateFragment();
				var r = this.DropVariable(drop, in fragment);
				if (Fail.MλIsFail<SyDropVariable>(r)) {
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return r;
				}
			}
			c.c.Reset(root);
			return base.DropStatement(drop, in s);
		}

		#region protected virtual Miberia.Sybase.Sql.Ast.SyDropVariable DropVariable(Zenletia.Parsers.Coco.Token, in Collections.Fragment<Zenletia.Parsers.Coco.Token>)

		/// <summary>
		/// VARIABLE must be followed by at least one name (Seq minimum 1, maximum int.MaxValue),
		/// with names separated by commas. For "VARIABLE a, b", names holds a and b, and delim
		/// receives the comma tokens collected by Seq. The DROP token from the caller is stored in
		/// the node alongside these.
		/// </summary>
		protected virtual SyDropVariable DropVariable(Zenletia.Parsers.Coco.Token drop, in Fragment<Zenletia.Parsers.Coco.Token> s) {
			//
			// _VARIABLE Name (_COMMA Name)*
			//
			var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int root = 0;
			// Both lists stay null until Seq fills them through the ref arguments.
			IList<N.SqlName> names = null;
			IList<Zenletia.Parsers.Coco.Token> delim = null;
			if (s.MλAlloc(ref c)) {
				root = c.c.RootIndex;
				if (c.c.MoveNext()) {
					if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._VARIABLE, this, default(RObjectType))) {
						this.MλMatched(c.c.Value);
						var variable = c.c.Value;
						c.c.Save();
						var fragment = c.c.CreateFragment();
						if (!NullableFail.MλIsFail<bool>(base.Seq<N.SqlName, SyParser>(this, in fragment,
								new Zenletia.Common.Tools.Parser.BaseParser.SequenceElementParser<N.SqlName, SyParser>((p, s2) => p.Name(in s2)),
								Z.Tokens._COMMA, ref names, ref delim, false, 1, int.MaxValue))) {
							c.c.Sync();
							c.c.Commit();
							c.c.SyncParent();
							return CreateSyDropVariable(drop, variable, names, delim);
						}
						// The name list failed, so VARIABLE alone is not accepted: the cursor is
						// rolled back, reset to root, and null is returned.
						c.c.Rollback();
					} else {
						this.MλFailed(c.c.Value);
					}
				}
			}
			c.c.Reset(root);
			return null;
		}
		#endregion
		/// <summary>
		/// MESSAGE followed by one or more comma-separated expressions is required. A missing
		/// token, a wrong first token or a failed expression list resets the cursor and defers to
		/// base.PrintMessage with the original fragment. MessageType and MessageDestination are
		/// optional: their failure leaves the field null without failing the statement.
		/// </summary>
		protected override N.ISqlTopLevelStatement PrintMessage(in Fragment<Zenletia.Parsers.Coco.Token> s) {
			//
			// _MESSAGE Expression (_COMMA Expression)* (MessageType)? (MessageDestination)?
			//
			var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int root = 0;
			Zenletia.Parsers.Coco.Token message = null;
			IList<N.SqlExpr> expressions = null;
			IList<Zenletia.Parsers.Coco.Token> delim = null;
			T.SyMessageClientType clientType = null;
			T.SyMessageDestination messageDestination = null;
			if (s.MλAlloc(ref c)) {
				root = c.c.RootIndex;
				if (!c.c.MoveNext()) {
					c.c.Reset(root);
					return base.PrintMessage(in s);
				}
				if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(TP.Tokens._MESSAGE, this, default(RObjectType)))) {
					this.MλFailed(c.c.Value);
					c.c.Reset(root);
					return base.PrintMessage(in s);
				}
				this.MλMatched(c.c.Value);
				message = c.c.Value;
				c.c.Save();
				var fragment = c.c.CreateFragment();
				if (NullableFail.MλIsFail<bool>(base.Seq<N.SqlExpr, SyParser>(this, in fragment,
						new Zenletia.Common.Tools.Parser.BaseParser.SequenceElementParser<N.SqlExpr, SyParser>((p, s2) => p.Expression(in s2)),
						Z.Tokens._COMMA, ref expressions, ref delim, false, 1, int.MaxValue))) {
					c.c.Rollback();
					c.c.Reset(root);
					return base.PrintMessage(in s);
				}
				c.c.Sync();
				c.c.Commit();

				// Two Saves are taken so that a failed MessageType can be undone with both
				// Rollback and Restore. This leaves the cursor just after the expression list, so
				// MessageDestination can still be tried from there.
				c.c.Save();
				c.c.Save();
				fragment = c.c.CreateFragment();
				var parsedClientType = this.MessageType(in fragment);
				if (Fail.MλIsFail<T.SyMessageClientType>(parsedClientType)) {
					c.c.Rollback();
					c.c.Restore();
					clientType = null;
				} else {
					c.c.Sync();
					c.c.Commit();
					clientType = parsedClientType;
				}

				// MessageDestination is tried only after MessageType, so a destination written
				// before the type is not picked up here.
				c.c.Save();
				c.c.Save();
				fragment = c.c.CreateFragment();
				var parsedDestination = this.MessageDestination(in fragment);
				if (Fail.MλIsFail<T.SyMessageDestination>(parsedDestination)) {
					c.c.Rollback();
					c.c.Restore();
					messageDestination = null;
				} else {
					c.c.Sync();
					c.c.Commit();
					messageDestination = parsedDestination;
				}
			} else {
				// The cursor could not be allocated, so the base rule handles the fragment.
				return base.PrintMessage(in s);
			}
			// This point is reached only after MESSAGE and its expressions matched. clientType and
			// messageDestination may each still be null.
			c.c.SyncParent();
			return CreateMessageStatement(message, expressions, delim, clientType, messageDestination);
		}
	}
}
