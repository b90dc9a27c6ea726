/*
 * Extends the base SQL parser with BigQuery-specific rules for LIKE with quantifiers, routine
 * bodies, primary value expressions and postfix operators. Each rule takes a token fragment,
 * allocates a cursor on it and tries its alternatives in a fixed order, and the first one that
 * succeeds wins. Each alternative follows the same cursor sequence: Save, run a sub-rule on a
 * child fragment, then Rollback on failure or Sync and Commit on success. Before returning a node
 * the rule calls SyncParent. After a failed alternative, Reset(root) returns the cursor to its
 * starting index so the next alternative starts from the same token.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.BQ.Sql.Ast;
using System.Collections.Generic;

namespace Miberia.BQ.Sql.Parser
{
	public partial class BQParser : SqlParser
	{
		/// <summary>
		/// Parses an optional NOT, then LIKE, an optional ALL, ANY_ or SOME quantifier, an operand
		/// built from UnaryExpression followed by AddExpression, and an optional escape. It returns
		/// null when no LIKE is found. If the cursor cannot be allocated, it returns a node holding
		/// only l, with every other part null.
		/// </summary>
		protected override SqlExpr LikeExpression(SqlExpr l, in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			Token notToken = null;
			Token likeToken = null;
			Token quantifierToken = null;
			SqlExpr operand = null;
			SqlEscapeSpecifier escape = null;
			if (!s.MλAlloc(ref c))
			{
				c.c.Restore();
				c.c.SyncParent();
				return CreateLikeQuantified(l, notToken, likeToken, quantifierToken, operand, escape);
			}
			int root = c.c.RootIndex;
			c.c.Save();
			// Stays false only while a NOT has been consumed; the outer loop therefore runs at
			// most twice.
			bool notSkipped = true;
			if (c.c.MoveNext())
			{
				if (c.c.Value != null && c.c.Value.MλMatch(Tokens._NOT, this, default(RObjectType)))
				{
					this.MλMatched(c.c.Value);
					notToken = c.c.Value;
					notSkipped = false;
				}
				else
				{
					this.MλFailed(c.c.Value);
					c.c.Restore();
				}
			}
			while (true)
			{
				if (c.c.MoveNext())
				{
					if (c.c.Value != null && c.c.Value.MλMatch(Tokens._LIKE, this, default(RObjectType)))
					{
						this.MλMatched(c.c.Value);
						likeToken = c.c.Value;
						c.c.Save();
						bool hasToken = c.c.MoveNext();
						if (!hasToken)
						{
							c.c.Restore();
						}
						Token previousQuantifier = quantifierToken;
						// Alternatives 0 to 2 try ALL, ANY_ and SOME against the token after LIKE,
						// and alternative 3 means there is no quantifier. With no following token,
						// the loop starts at 3. For example, in "LIKE SOME (...)" alternatives 0
						// and 1 fail the match, 2 binds SOME, and the operand is parsed after it.
						for (int alternative = hasToken ? 0 : 3; alternative < 4; alternative++)
						{
							if (alternative < 3)
							{
								var quantifier = alternative == 0 ? Tokens._ALL : alternative == 1 ? Tokens._ANY_ : Tokens._SOME;
								// A mismatch does not move the cursor, so the next quantifier is
								// compared against the same token.
								if (c.c.Value == null || !c.c.Value.MλMatch(quantifier, this, default(RObjectType)))
								{
									this.MλFailed(c.c.Value);
									continue;
								}
								this.MλMatched(c.c.Value);
								quantifierToken = c.c.Value;
							}
							else if (hasToken)
							{
								// Returns to the Save taken just after LIKE, so the token read as
								// a possible quantifier becomes the start of the operand instead.
								c.c.Restore();
								quantifierToken = previousQuantifier;
							}
							c.c.Save();
							// The operand is a unary expression extended by AddExpression. Both
							// must succeed before an escape is looked for.
							SqlExpr unary = UnaryExpression(c.c.CreateFragment());
							if (!unary.MλIsFail())
							{
								c.c.Sync();
								c.c.Commit();
								c.c.Save();
								SqlExpr added = AddExpression(unary, c.c.CreateFragment());
								if (!added.MλIsFail())
								{
									c.c.Sync();
									c.c.Commit();
									operand = added;
									// Two Saves: on a missing escape, Rollback drops the inner one
									// and Restore returns to the outer one. On success, Commit
									// consumes the inner one. Either way, a missing escape leaves
									// the LIKE valid.
									c.c.Save();
									c.c.Save();
									SqlEscapeSpecifier escapeSpecifier = EscapeSpecifier(c.c.CreateFragment());
									if (escapeSpecifier.MλIsFail())
									{
										c.c.Rollback();
										c.c.Restore();
										escape = null;
									}
									else
									{
										c.c.Sync();
										c.c.Commit();
										escape = escapeSpecifier;
									}
									c.c.SyncParent();
									return CreateLikeQuantified(l, notToken, likeToken, quantifierToken, operand, escape);
								}
							}
							c.c.Rollback();
							// Restores to the point just after LIKE so the next quantifier
							// alternative reads the same token again. Alternative 3 has no such
							// Save left to restore.
							if (alternative < 3)
							{
								c.c.Restore();
							}
						}
						c.c.Rollback();
					}
					else
					{
						this.MλFailed(c.c.Value);
					}
				}
				// A failure with no NOT consumed, or on the second pass, is final: the cursor is
				// reset to root and null tells the caller that no LIKE expression starts here.
				if (notSkipped)
				{
					c.c.Rollback();
					c.c.Reset(root);
					return null;
				}
				// A NOT was consumed but no LIKE followed it, so the NOT is undone and the loop
				// runs once more without it.
				c.c.Restore();
				notSkipped = true;
				notToken = null;
			}
		}

		/// <summary>
		/// Tries a parenthesized value expression first, then a general Expression. Either one is
		/// wrapped in a one-element binding list for CreateRoutineBodyExpr. If neither applies, the
		/// base routine-body rules are used.
		/// </summary>
		protected override SqlRoutineBodyOptions RoutineBodyOptions(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			int root = 0;
			IList<SqlExpr> parenthesizedBindings = null;
			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				c.c.Save();
				SqlExpr parenthesized = base.ParenthesizedValueExpression(c.c.CreateFragment());
				if (parenthesized.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					// A result that is not a failure but is null builds nothing and falls through
					// to the next alternative.
					if (parenthesized != null)
					{
						Zenletia.Matchine.Runtime.MatcherOps.AddBinding<SqlExpr, SqlExpr>(ref parenthesizedBindings, parenthesized);
						c.c.SyncParent();
						return CreateRoutineBodyExpr(parenthesizedBindings);
					}
				}
			}
			c.c.Reset(root);

			IList<SqlExpr> expressionBindings = null;
			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				c.c.Save();
				SqlExpr expression = Expression(c.c.CreateFragment());
				if (expression.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					if (expression != null)
					{
						Zenletia.Matchine.Runtime.MatcherOps.AddBinding<SqlExpr, SqlExpr>(ref expressionBindings, expression);
						c.c.SyncParent();
						return CreateRoutineBodyExpr(expressionBindings);
					}
				}
			}
			c.c.Reset(root);

			// Reached only when both expression forms failed or returned null.
			return base.RoutineBodyOptions(s);
		}

		/// <summary>
		/// The order decides which rule claims ambiguous input. The BigQuery forms (named
		/// parameter, array, struct, percent, collate, system variable) come before the base
		/// primary, and INTERVAL is tried only after the base primary fails. It returns null when
		/// every alternative fails.
		/// </summary>
		protected override SqlExpr ValueExpressionPrimary(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			int root = 0;

			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				c.c.Save();
				SqlExprName namedParameter = NamedParameter(c.c.CreateFragment());
				if (namedParameter.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return namedParameter;
				}
			}
			c.c.Reset(root);

			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				c.c.Save();
				BQArrayLiteralExpr arrayLiteral = ArrayLiteralExpr(c.c.CreateFragment());
				if (arrayLiteral.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return arrayLiteral;
				}
			}
			c.c.Reset(root);

			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				c.c.Save();
				SqlStructLiteralExpr structLiteral = StructLiteralExpr(c.c.CreateFragment());
				if (structLiteral.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return structLiteral;
				}
			}
			c.c.Reset(root);

			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				c.c.Save();
				BQPercent percent = PercentClause(c.c.CreateFragment());
				if (percent.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return percent;
				}
			}
			c.c.Reset(root);

			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				c.c.Save();
				BQCollateExpr collate = CollateExpr(c.c.CreateFragment());
				if (collate.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return collate;
				}
			}
			c.c.Reset(root);

			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				c.c.Save();
				SqlExprName systemVariable = SystemVariableName(c.c.CreateFragment());
				if (systemVariable.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return systemVariable;
				}
			}
			c.c.Reset(root);

			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				// Only checks that a token exists. The base rule receives the original fragment s,
				// not a child fragment, and its result is returned without Sync or SyncParent.
				if (c.c.MoveNext())
				{
					SqlExpr primary = base.ValueExpressionPrimary(s);
					if (!primary.MλIsFail())
					{
						return primary;
					}
				}
			}
			c.c.Reset(root);

			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				c.c.Save();
				BQIntervalExpr interval = IntervalExpr(c.c.CreateFragment());
				if (interval.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return interval;
				}
			}
			c.c.Reset(root);

			return null;
		}

		/// <summary>
		/// Tries the postfix forms in order on an already-parsed left operand: composite function,
		/// array access, OUT, COLLATE, call arguments, dot member access, explicit cast and
		/// qualified expression. It returns the first node built or null.
		/// </summary>
		protected override SqlExpr PostfixExpression(SqlExpr left, in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			int root = 0;

			SqlFunctionExpr function = left as SqlFunctionExpr;
			// A composite function can only follow a function call, so this alternative is skipped
			// for any other left operand.
			if (function != null)
			{
				if (s.MλAlloc(ref c))
				{
					root = c.c.RootIndex;
					c.c.Save();
					SqlCompositeFunction composite = CompositeFunction(c.c.CreateFragment(), function);
					if (composite.MλIsFail())
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						c.c.SyncParent();
						return composite;
					}
				}
				c.c.Reset(root);
			}

			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				c.c.Save();
				SqlExpr arrayAccess = ArrayAccess(left, c.c.CreateFragment());
				if (arrayAccess.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return arrayAccess;
				}
			}
			c.c.Reset(root);

			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				c.c.Save();
				SqlExprOut outExpr = OutExpr(left, c.c.CreateFragment());
				if (outExpr.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return outExpr;
				}
			}
			c.c.Reset(root);

			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				c.c.Save();
				SqlCollate collate = Collate(c.c.CreateFragment());
				if (collate.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					// The collation is parsed alone and then wrapped around left, unlike the
					// alternatives that receive left directly.
					return CreateExprCollate(left, collate);
				}
			}
			c.c.Reset(root);

			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				c.c.Save();
				SqlArgumentList argumentList = ArgumentList(c.c.CreateFragment());
				if (argumentList.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					// An argument list directly after left turns left into a function call.
					return CreateFunctionExpr(left, argumentList);
				}
			}
			c.c.Reset(root);

			Token dot = null;
			SqlName memberName = null;
			SqlArgumentList memberArguments = null;
			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (c.c.Value != null && c.c.Value.MλMatch(Tokens._DOT, this, default(RObjectType)))
					{
						this.MλMatched(c.c.Value);
						dot = c.c.Value;
						c.c.Save();
						SqlName name = Name(c.c.CreateFragment());
						if (name.MλIsFail())
						{
							c.c.Rollback();
						}
						else
						{
							c.c.Sync();
							c.c.Commit();
							memberName = name;
							c.c.Save();
							// Same double-Save pattern as the LIKE escape: a missing argument list
							// still yields a member access with null arguments, so "x.name" and
							// "x.name(...)" both produce a direct invocation.
							c.c.Save();
							SqlArgumentList arguments = ArgumentList(c.c.CreateFragment());
							if (arguments.MλIsFail())
							{
								c.c.Rollback();
								c.c.Restore();
								memberArguments = null;
							}
							else
							{
								c.c.Sync();
								c.c.Commit();
								memberArguments = arguments;
							}
							c.c.SyncParent();
							return CreateDirectInvocation(left, dot, memberName, memberArguments);
						}
					}
					else
					{
						this.MλFailed(c.c.Value);
					}
				}
				// A dot without a valid name, or a token that is not a dot, falls through to the
				// cast alternative.
				c.c.Reset(root);
			}
			else
			{
				// When the fragment cannot be allocated here, a direct invocation is built from
				// left with dot, name and arguments all still null.
				c.c.Restore();
				c.c.SyncParent();
				return CreateDirectInvocation(left, dot, memberName, memberArguments);
			}

			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				c.c.Save();
				SqlExpr cast = ExplicitCast(left, c.c.CreateFragment());
				if (cast.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return cast;
				}
			}
			c.c.Reset(root);

			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				c.c.Save();
				SqlExpr qualified = QualifiedExpression(left, c.c.CreateFragment());
				if (qualified.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return qualified;
				}
			}
			c.c.Reset(root);

			return null;
		}

		/// <summary>
		/// Accepts either a literal or an argument, trying the literal first so that input matching
		/// both becomes a literal node. It returns null if neither matches.
		/// </summary>
		protected SqlExpr NameExprSupportedValues(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			int root = 0;

			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				c.c.Save();
				SqlExpr literal = LiteralExpression(c.c.CreateFragment());
				if (literal.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return literal;
				}
			}
			c.c.Reset(root);

			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				c.c.Save();
				SqlArgumentBase argument = Argument(c.c.CreateFragment());
				if (argument.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return argument;
				}
			}
			c.c.Reset(root);

			return null;
		}
	}
}
