/*
 * Parses a set of Oracle-specific SQL constructs: RATIO_TO_REPORT with an OVER clause, IS type
 * tests, the SYSDATE and UID keywords, integer ranges written as n:m, TRUNC calls, XMLNAMESPACES
 * lists, XMLTABLE options and PASSING clauses. Each method takes a token fragment, calls MλAlloc
 * to get a cursor, and matches tokens one at a time, reporting each through MλMatched or MλFailed.
 * Sub-rules are called between Save and either Rollback or Sync plus Commit, and MλIsFail decides
 * whether they failed. On success SyncParent is called and the matching Create factory builds the
 * node. On failure Reset(rootIndex) is called and null is returned, except in
 * XmlTableFunctionOptions, which hands over to the base parser instead.
 */
using System;
using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime;

using AST_Sql = Miberia.AnsiSql.AST;
using AST_Ora = Miberia.Ora.Sql.Ast;

using Token = Zenletia.Parsers.Coco.Token;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;
using ReferenceFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

using Miberia.AnsiSql.Parser;

namespace Miberia.Ora.Parser
{
	public partial class OraParser : SqlParser
	{
		/// <summary>
		/// Matches RATIO_TO_REPORT, then '(', an Expression, ')' and an OverAnalyticClause, in that
		/// order. Every part is required, so a failed OVER clause makes the whole call return null.
		/// A node is built only when all five parts are present, as in RATIO_TO_REPORT(sal) OVER
		/// (...).
		/// </summary>
		protected virtual AST_Sql.SqlExpr RatioToReportFunction(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Token ratioToken = null;
			Token leftParen = null;
			AST_Sql.SqlExpr expression = null;
			Token rightParen = null;
			AST_Ora.OraOverAnalyticClause overClause = null;
			// If MλAlloc fails, rootIndex stays 0 and control falls straight to the shared Reset
			// and null return.
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					ratioToken = c.c.Value;
					if (ratioToken is null || !ratioToken.MλMatch<RObjectType>(Tokens._RATIO_TO_REPORT, this, default(RObjectType)))
					{
						this.MλFailed(ratioToken);
					}
					else
					{
						this.MλMatched(ratioToken);
						if (c.c.MoveNext())
						{
							leftParen = c.c.Value;
							if (leftParen is null || !leftParen.MλMatch<RObjectType>(SqlTokens._LPAR, this, default(RObjectType)))
							{
								this.MλFailed(leftParen);
							}
							else
							{
								this.MλMatched(leftParen);
								// Save comes before the fragment is made so that a failed
								// Expression can be answered with Rollback and then the shared
								// failure exit.
								c.c.Save();
								Fragment<Token> fragment = c.c.CreateFragment();
								expression = Expression(ref fragment);
								if (ReferenceFail.MλIsFail<AST_Sql.SqlExpr>(expression))
								{
									c.c.Rollback();
								}
								else
								{
									// Sync and Commit run before MoveNext, so the ')' is read from
									// the token after the parsed expression.
									c.c.Sync();
									c.c.Commit();
									if (c.c.MoveNext())
									{
										rightParen = c.c.Value;
										if (rightParen is null || !rightParen.MλMatch<RObjectType>(SqlTokens._RPAR, this, default(RObjectType)))
										{
											this.MλFailed(rightParen);
										}
										else
										{
											this.MλMatched(rightParen);
											c.c.Save();
											fragment = c.c.CreateFragment();
											// The over clause is parsed from the token after ')'.
											// Its failure is treated exactly like a failed
											// Expression.
											overClause = OverAnalyticClause(in fragment);
											if (ReferenceFail.MλIsFail<AST_Ora.OraOverAnalyticClause>(overClause))
											{
												c.c.Rollback();
											}
											else
											{
												c.c.Sync();
												c.c.Commit();
												c.c.SyncParent();
												return CreateRatioToReportFunction(ratioToken, leftParen, expression, rightParen, overClause);
											}
										}
									}
								}
							}
						}
					}
				}
			}
			// Every failed match or sub-rule in this method ends here.
			c.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Parses an IS type test, but only when the left operand is a plain SqlExprName. The IS
		/// token must be followed by a Type.
		/// </summary>
		protected virtual AST_Sql.SqlExpr IsType(AST_Sql.SqlExpr left, in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Token isToken = null;
			AST_Sql.SqlDataType type = null;
			// Any other left operand returns null before MλAlloc is called, so Reset is not
			// reached on this path.
			if (!(left is AST_Sql.SqlExprName name))
				return null;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					isToken = c.c.Value;
					if (isToken is null || !isToken.MλMatch<RObjectType>(SqlTokens._IS, this, default(RObjectType)))
					{
						this.MλFailed(isToken);
					}
					else
					{
						this.MλMatched(isToken);
						c.c.Save();
						Fragment<Token> fragment = c.c.CreateFragment();
						type = Type(ref fragment);
						if (ReferenceFail.MλIsFail<AST_Sql.SqlDataType>(type))
						{
							c.c.Rollback();
						}
						else
						{
							c.c.Sync();
							c.c.Commit();
							// A user-defined type named EMPTY, compared case-insensitively, is not
							// taken as a type test, and the method falls through to Reset and
							// null. Built-in types are accepted, and so are user-defined names
							// such as EMPTY_T, because only the exact name is rejected.
							if (!(type is AST_Sql.SqlUserDefinedType) || !string.Equals(type.GetTypeName(), "EMPTY", StringComparison.OrdinalIgnoreCase))
							{
								c.c.SyncParent();
								return CreateIsTypeExpression(name, isToken, type);
							}
						}
					}
				}
			}
			c.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Succeeds on a single SYSDATE token with nothing after it. No parentheses or arguments
		/// are read.
		/// </summary>
		protected virtual AST_Sql.SqlExpr SysdateFunction(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Token sysdateToken = null;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					sysdateToken = c.c.Value;
					if (sysdateToken is null || !sysdateToken.MλMatch<RObjectType>(Tokens._SYSDATE, this, default(RObjectType)))
					{
						this.MλFailed(sysdateToken);
					}
					else
					{
						this.MλMatched(sysdateToken);
						c.c.SyncParent();
						return CreateSysdateFunction(sysdateToken);
					}
				}
			}
			c.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Same one-token pattern as SysdateFunction, but for UID.
		/// </summary>
		protected virtual AST_Sql.SqlExpr UidFunction(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Token uidToken = null;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					uidToken = c.c.Value;
					if (uidToken is null || !uidToken.MλMatch<RObjectType>(Tokens._UID, this, default(RObjectType)))
					{
						this.MλFailed(uidToken);
					}
					else
					{
						this.MλMatched(uidToken);
						c.c.SyncParent();
						return CreateUidFunction(uidToken);
					}
				}
			}
			c.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Matches exactly three tokens: integer constant, colon, integer constant. For 1:10, the
		/// tokens 1 and 10 become literals through CreateLiteral, and the colon token is kept
		/// between them in the node.
		/// </summary>
		protected virtual AST_Sql.SqlExpr RangeCondition(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Token lowerToken = null;
			Token colonToken = null;
			Token upperToken = null;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					lowerToken = c.c.Value;
					if (lowerToken is null || !lowerToken.MλMatch<RObjectType>(SqlTokens._INTCON, this, default(RObjectType)))
					{
						this.MλFailed(lowerToken);
					}
					else
					{
						this.MλMatched(lowerToken);
						if (c.c.MoveNext())
						{
							colonToken = c.c.Value;
							if (colonToken is null || !colonToken.MλMatch<RObjectType>(SqlTokens._COLON, this, default(RObjectType)))
							{
								this.MλFailed(colonToken);
							}
							else
							{
								this.MλMatched(colonToken);
								if (c.c.MoveNext())
								{
									upperToken = c.c.Value;
									if (upperToken is null || !upperToken.MλMatch<RObjectType>(SqlTokens._INTCON, this, default(RObjectType)))
									{
										this.MλFailed(upperToken);
									}
									else
									{
										this.MλMatched(upperToken);
										c.c.SyncParent();
										// CreateLiteral runs only after all three tokens have
										// matched, so no partial range node is ever created.
										return CreateRangeCondition(CreateLiteral(lowerToken), colonToken, CreateLiteral(upperToken));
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
		/// Matches TRUNC and then passes the remaining tokens to ArgumentList. Any parentheses are
		/// left for ArgumentList to handle, because this method matches none itself.
		/// </summary>
		protected virtual AST_Sql.SqlExpr TruncFunction(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Token truncToken = null;
			AST_Sql.SqlArgumentList arguments = null;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					truncToken = c.c.Value;
					if (truncToken is null || !truncToken.MλMatch<RObjectType>(Tokens._TRUNC, this, default(RObjectType)))
					{
						this.MλFailed(truncToken);
					}
					else
					{
						this.MλMatched(truncToken);
						c.c.Save();
						Fragment<Token> fragment = c.c.CreateFragment();
						arguments = ArgumentList(ref fragment);
						if (ReferenceFail.MλIsFail<AST_Sql.SqlArgumentList>(arguments))
						{
							c.c.Rollback();
						}
						else
						{
							c.c.Sync();
							c.c.Commit();
							c.c.SyncParent();
							return CreateTruncFunction(truncToken, arguments);
						}
					}
				}
			}
			c.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Matches XMLNAMESPACES '(' value-list ')', where the list holds XmlNamespacesValue items
		/// separated by commas.
		/// </summary>
		protected virtual AST_Ora.OraXMLNamespacesClause XMLNamespacesClause(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Token namespacesToken = null;
			Token leftParen = null;
			IList<AST_Sql.SqlXmlNamespacesValue> values = null;
			IList<Token> separators = null;
			Token rightParen = null;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					namespacesToken = c.c.Value;
					if (namespacesToken is null || !namespacesToken.MλMatch<RObjectType>(SqlTokens._XMLNAMESPACES, this, default(RObjectType)))
					{
						this.MλFailed(namespacesToken);
					}
					else
					{
						this.MλMatched(namespacesToken);
						if (c.c.MoveNext())
						{
							leftParen = c.c.Value;
							if (leftParen is null || !leftParen.MλMatch<RObjectType>(SqlTokens._LPAR, this, default(RObjectType)))
							{
								this.MλFailed(leftParen);
							}
							else
							{
								this.MλMatched(leftParen);
								c.c.Save();
								Fragment<Token> fragment = c.c.CreateFragment();
								// The bounds 1 and int.MaxValue mean at least one namespace value
								// is required, so XMLNAMESPACES() fails and ends with Rollback.
								// Seq fills values and separators through their ref arguments.
								if (NullableFail.MλIsFail<bool>(base.Seq<AST_Sql.SqlXmlNamespacesValue, OraParser>(this, ref fragment,
									new BaseParser.SequenceElementParser<AST_Sql.SqlXmlNamespacesValue, OraParser>((p, s2) => p.XmlNamespacesValue(ref s2)),
									SqlTokens._COMMA, ref values, ref separators, false, 1, int.MaxValue)))
								{
									c.c.Rollback();
								}
								else
								{
									c.c.Sync();
									c.c.Commit();
									if (c.c.MoveNext())
									{
										rightParen = c.c.Value;
										if (rightParen is null || !rightParen.MλMatch<RObjectType>(SqlTokens._RPAR, this, default(RObjectType)))
										{
											this.MλFailed(rightParen);
										}
										else
										{
											this.MλMatched(rightParen);
											c.c.SyncParent();
											return CreateXMLNamespacesClause(namespacesToken, leftParen, values, separators, rightParen);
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
		/// Tries the Oracle RETURNING SEQUENCE BY REF option first, reading from the same starting
		/// token as s.
		/// </summary>
		protected override AST_Sql.SqlXmlTableFunctionOptions XmlTableFunctionOptions(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int rootIndex = 0;
			AST_Ora.OraReturningSequenceByRef returningSequence = null;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				c.c.Save();
				Fragment<Token> fragment = c.c.CreateFragment();
				returningSequence = ReturningSequenceByRef(in fragment);
				if (ReferenceFail.MλIsFail<AST_Ora.OraReturningSequenceByRef>(returningSequence))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return returningSequence;
				}
			}
			// When the Oracle option fails, the cursor is reset and the base parser's result is
			// returned unchanged, whether or not it failed.
			c.c.Reset(rootIndex);
			return base.XmlTableFunctionOptions(in s);
		}

		/// <summary>
		/// Matches PASSING, an optional BY, an optional VALUE, and then one or more comma-separated
		/// ExprAsIdentifier items. Each optional keyword is tried first as present and then as
		/// absent, so the item list is attempted at most four times. For PASSING x, BY fails on x,
		/// so that pass is skipped; VALUE then fails on x, and the list is parsed starting at x.
		/// </summary>
		protected virtual AST_Ora.OraXMLPassingClause XMLPassingClause(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Token passingToken = null;
			Token byToken = null;
			Token valueToken = null;
			IList<AST_Ora.OraExprAsIdentifier> arguments = null;
			IList<Token> separators = null;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					passingToken = c.c.Value;
					if (passingToken is null || !passingToken.MλMatch<RObjectType>(SqlTokens._PASSING, this, default(RObjectType)))
					{
						this.MλFailed(passingToken);
					}
					else
					{
						this.MλMatched(passingToken);
						// The earlier BY value is kept so that a failed attempt can clear byToken
						// before the retry without BY. Otherwise the built clause could carry a BY
						// token that the final parse did not use.
						Token previousBy = byToken;
						bool byAbsent = false;
						bool byFailed = false;
						c.c.Save();
						// With no token after PASSING, byAbsent is set at once, so the loop makes
						// only the pass without BY.
						if (!c.c.MoveNext())
						{
							byAbsent = true;
						}
						else
						{
							Token byCandidate = c.c.Value;
							if (byCandidate is null || !byCandidate.MλMatch<RObjectType>(SqlTokens._BY, this, default(RObjectType)))
							{
								this.MλFailed(byCandidate);
								byFailed = true;
							}
							else
							{
								this.MλMatched(byCandidate);
								byToken = byCandidate;
							}
						}
						while (true)
						{
							// When BY did not match, this block is skipped on the first pass and
							// reached again only after the retry state is set below.
							if (!byFailed)
							{
								Token previousValue = valueToken;
								bool valueAbsent = false;
								bool valueFailed = false;
								c.c.Save();
								if (!c.c.MoveNext())
								{
									valueAbsent = true;
								}
								else
								{
									Token valueCandidate = c.c.Value;
									if (valueCandidate is null || !valueCandidate.MλMatch<RObjectType>(SqlTokens._VALUE, this, default(RObjectType)))
									{
										this.MλFailed(valueCandidate);
										valueFailed = true;
									}
									else
									{
										this.MλMatched(valueCandidate);
										valueToken = valueCandidate;
									}
								}
								while (true)
								{
									// A successful item list returns at once with whichever of
									// byToken and valueToken are set at that point. This is why
									// both are reset to their earlier values before each retry.
									if (!valueFailed)
									{
										c.c.Save();
										Fragment<Token> fragment = c.c.CreateFragment();
										if (!NullableFail.MλIsFail<bool>(base.Seq<AST_Ora.OraExprAsIdentifier, OraParser>(this, ref fragment,
											new BaseParser.SequenceElementParser<AST_Ora.OraExprAsIdentifier, OraParser>((p, s2) => p.ExprAsIdentifier(in s2)),
											SqlTokens._COMMA, ref arguments, ref separators, false, 1, int.MaxValue)))
										{
											c.c.Sync();
											c.c.Commit();
											c.c.SyncParent();
											return CreateXMLPassingClause(passingToken, byToken, valueToken, arguments, separators);
										}
										c.c.Rollback();
									}
									// The second failure of the item list, made without VALUE,
									// leaves the inner loop. The outer loop then either retries
									// without BY or gives up.
									if (valueAbsent)
									{
										c.c.Rollback();
										break;
									}
									// Restore and the reset flags make the next pass parse the
									// list without consuming VALUE. Because BY is dropped on its
									// own, a bare PASSING VALUE x is also accepted.
									c.c.Restore();
									valueAbsent = true;
									valueFailed = false;
									valueToken = previousValue;
								}
							}
							// After the pass without BY has failed as well, the outer loop ends
							// and the method returns null.
							if (byAbsent)
							{
								c.c.Rollback();
								break;
							}
							c.c.Restore();
							byAbsent = true;
							byFailed = false;
							byToken = previousBy;
						}
					}
				}
			}
			c.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Parses an Expression followed by an optional AS Name. The expression is required, and
		/// the alias needs the AS keyword, so for x a the identifier stays null.
		/// </summary>
		protected virtual AST_Ora.OraExprAsIdentifier ExprAsIdentifier(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int rootIndex = 0;
			AST_Sql.SqlExpr expression = null;
			Token asToken = null;
			AST_Sql.SqlName identifier = null;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				c.c.Save();
				Fragment<Token> fragment = c.c.CreateFragment();
				expression = Expression(ref fragment);
				if (ReferenceFail.MλIsFail<AST_Sql.SqlExpr>(expression))
				{
					c.c.Rollback();
					// Unlike the other rules here, a failed expression resets the cursor and
					// returns on the spot.
					c.c.Reset(rootIndex);
					return null;
				}
				c.c.Sync();
				c.c.Commit();
				c.c.Save();
				if (c.c.MoveNext())
				{
					AST_Sql.SqlName previousIdentifier = identifier;
					Token previousAs = asToken;
					bool named = false;
					Token asCandidate = c.c.Value;
					if (asCandidate is null || !asCandidate.MλMatch<RObjectType>(SqlTokens._AS, this, default(RObjectType)))
					{
						this.MλFailed(asCandidate);
					}
					else
					{
						this.MλMatched(asCandidate);
						asToken = asCandidate;
						c.c.Save();
						fragment = c.c.CreateFragment();
						AST_Sql.SqlName parsedName = Name(ref fragment);
						if (ReferenceFail.MλIsFail<AST_Sql.SqlName>(parsedName))
						{
							c.c.Rollback();
						}
						else
						{
							c.c.Sync();
							c.c.Commit();
							identifier = parsedName;
							named = true;
						}
					}
					// If AS is missing or Name fails, Restore is called and asToken and identifier
					// go back to their earlier null values, so the node holds only the expression.
					if (!named)
					{
						c.c.Restore();
						identifier = previousIdentifier;
						asToken = previousAs;
					}
				}
				// Reached whenever the expression parsed, including when no token follows it. A
				// node is therefore built whenever the expression succeeds.
				c.c.SyncParent();
				return CreateExprAsIdentifier(expression, asToken, identifier);
			}
			c.c.Reset(rootIndex);
			return null;
		}
	}
}
