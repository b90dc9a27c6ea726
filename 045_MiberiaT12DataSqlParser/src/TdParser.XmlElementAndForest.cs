/*
 * Recognizes the OPTION EMPTY ON NULL and OPTION ABSENT ON NULL token sequences, and the
 * XMLELEMENT and XMLFOREST call forms, in a token fragment. Each returns an AST node from the
 * matching Create method, or null when the tokens don't fit. Every method allocates a cursor over
 * the fragment and records its root index, so a failed attempt can Reset to it; on success it
 * calls SyncParent before building the node. XmlElement and XmlForest treat the parts after their
 * fixed prefix as optional stages. A loop tries these in order and, on failure, walks back stage
 * by stage, using Save/Restore/Rollback checkpoints and a tried bitmask to retry with one stage
 * skipped. Sub-parts are delegated to Name, XmlNamespacesDeclaration, XmlAttributes, Expression,
 * OptionOnNull, Returning and the base Seq helper.
 */
#pragma warning disable 162
#pragma warning disable 219
#pragma warning disable 414
using System;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Common.Tools.Parser;
using Zenletia.Common.Tools;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.Sql.Parser;
using ObjectFailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailTest = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.T12Data.Sql.Parser
{
	public partial class TdParser : SqlParser
	{
		/// <summary>
		/// Matches exactly four tokens in order: OPTION, EMPTY, ON, NULL. A mismatch or running out
		/// of tokens leaves matched false, so the cursor is reset and null is returned; otherwise
		/// the four tokens go to CreateOptionEmptyOnNull.
		/// </summary>
		protected virtual TdOptionEmptyOnNull OptionEmptyOnNull(in Fragment<Token> s)
		{
			var c = new CursorForFragment<Token>();
			int c0 = 0;
			Token tk0 = default(Token), tk1 = default(Token), tk2 = default(Token), tk3 = default(Token);
			bool matched = false;
			if (s.MλAlloc(ref c))
			{
				c0 = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					// A null token counts as a mismatch and is still passed to MλFailed.
					if (c.c.Value == null || !c.c.Value.MλMatch(SqlTokens._OPTION, this, default(RObjectType)))
					{
						MλFailed(c.c.Value);
					}
					else
					{
						MλMatched(c.c.Value);
						tk0 = c.c.Value;
						if (c.c.MoveNext())
						{
							if (c.c.Value == null || !c.c.Value.MλMatch(SqlTokens._EMPTY, this, default(RObjectType)))
							{
								MλFailed(c.c.Value);
							}
							else
							{
								MλMatched(c.c.Value);
								tk1 = c.c.Value;
								if (c.c.MoveNext())
								{
									if (c.c.Value == null || !c.c.Value.MλMatch(SqlTokens._ON, this, default(RObjectType)))
									{
										MλFailed(c.c.Value);
									}
									else
									{
										MλMatched(c.c.Value);
										tk2 = c.c.Value;
										if (c.c.MoveNext())
										{
											if (c.c.Value == null || !c.c.Value.MλMatch(SqlTokens._NULL, this, default(RObjectType)))
											{
												MλFailed(c.c.Value);
											}
											else
											{
												MλMatched(c.c.Value);
												tk3 = c.c.Value;
												matched = true;
											}
										}
									}
								}
							}
						}
					}
				}
			}
			if (!matched)
			{
				// Resetting to c0 undoes every MoveNext made here, so a null result leaves the
				// fragment unconsumed.
				c.c.Reset(c0);
				return null;
			}
			// SyncParent runs only after all four tokens matched.
			c.c.SyncParent();
			var result = CreateOptionEmptyOnNull(tk0, tk1, tk2, tk3);
			return result;
		}

		/// <summary>
		/// Same shape as OptionEmptyOnNull, but the second keyword must be ABSENT and the node
		/// comes from CreateOptionAbsentOnNull.
		/// </summary>
		protected virtual TdOptionAbsentOnNull OptionAbsentOnNull(in Fragment<Token> s)
		{
			var c = new CursorForFragment<Token>();
			int c0 = 0;
			Token tk0 = default(Token), tk1 = default(Token), tk2 = default(Token), tk3 = default(Token);
			bool matched = false;
			if (s.MλAlloc(ref c))
			{
				c0 = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (c.c.Value == null || !c.c.Value.MλMatch(SqlTokens._OPTION, this, default(RObjectType)))
					{
						MλFailed(c.c.Value);
					}
					else
					{
						MλMatched(c.c.Value);
						tk0 = c.c.Value;
						if (c.c.MoveNext())
						{
							if (c.c.Value == null || !c.c.Value.MλMatch(SqlTokens._ABSENT, this, default(RObjectType)))
							{
								MλFailed(c.c.Value);
							}
							else
							{
								MλMatched(c.c.Value);
								tk1 = c.c.Value;
								if (c.c.MoveNext())
								{
									if (c.c.Value == null || !c.c.Value.MλMatch(SqlTokens._ON, this, default(RObjectType)))
									{
										MλFailed(c.c.Value);
									}
									else
									{
										MλMatched(c.c.Value);
										tk2 = c.c.Value;
										if (c.c.MoveNext())
										{
											if (c.c.Value == null || !c.c.Value.MλMatch(SqlTokens._NULL, this, default(RObjectType)))
											{
												MλFailed(c.c.Value);
											}
											else
											{
												MλMatched(c.c.Value);
												tk3 = c.c.Value;
												matched = true;
											}
										}
									}
								}
							}
						}
					}
				}
			}
			if (!matched)
			{
				c.c.Reset(c0);
				return null;
			}
			c.c.SyncParent();
			var result = CreateOptionAbsentOnNull(tk0, tk1, tk2, tk3);
			return result;
		}

		/// <summary>
		/// Requires the prefix XMLELEMENT ( NAME name. Then come optional comma-led namespaces,
		/// attributes and value parts, an on-null option tried only right after a value, an
		/// optional returning clause, and a closing parenthesis. Parts that were skipped reach
		/// CreateXmlElement as null.
		/// </summary>
		protected virtual TdXmlElement XmlElement(in Fragment<Token> s)
		{
			// A loop block runs when stage is at or below its number, so assigning stage resumes
			// parsing from that part onward; StageRPar is above every block, so only the closing
			// parenthesis check runs.
			const int StageNamespaces = 0, StageAttributes = 1, StageValue = 2, StageOnNull = 3, StageReturning = 4, StageRPar = 5;
			CursorForFragment<Token>	c = new CursorForFragment<Token>();
			// Bits mark a stage already given up, so the next pass skips it: 1 returning, 2
			// on-null, 4 value, 8 attributes, 16 namespaces.
			uint tried = 0u;
			int c0 = 0;
			Token tk0 = null, tk1 = null, tk2 = null;
			SqlName n0 = null;
			Token tk4 = null, tk4_ = null;
			SqlXmlNamespacesDeclaration xnsd0 = null, xnsd1 = null, xnsd1_ = null;
			Token tk6 = null, tk6_ = null;
			TdXmlAttributes xa0 = null, xa1 = null, xa1_ = null;
			Token tk8 = null, tk8_ = null;
			SqlExpr xvalue0 = null, xvalue1 = null, xvalue1_ = null;
			TdOptionOnNull xoptonnull0 = null, xoptonnull1 = null;
			SqlReturning ret0 = null, ret1 = null;
			Token tk7 = null;

			// The underscore copies hold a stage's values from before its latest attempt, so
			// backtracking can revert them when the stage is skipped.
			SqlReturning ret0_ = ret1;
			TdOptionOnNull xoptonnull0_ = xoptonnull1;
			Fragment<Token> ci;
			// -1 means no failure in the current pass; otherwise it names the stage whose attempt
			// failed, which picks where the walk back starts.
			int failed = -1;
			int stage = StageNamespaces;

			if (!s.MλAlloc(ref c))
			{
				failed = StageReturning;
			}
			else
			{
				c0 = c.c.RootIndex;
				bool started = false;
				if (c.c.MoveNext())
				{
					if (c.c.Value == null || !c.c.Value.MλMatch(Tokens._XMLELEMENT, this, default(RObjectType)))
					{
						MλFailed(c.c.Value);
					}
					else
					{
						MλMatched(c.c.Value);
						tk0 = c.c.Value;
						if (c.c.MoveNext())
						{
							if (c.c.Value == null || !c.c.Value.MλMatch(SqlTokens._LPAR, this, default(RObjectType)))
							{
								MλFailed(c.c.Value);
							}
							else
							{
								MλMatched(c.c.Value);
								tk1 = c.c.Value;
								if (c.c.MoveNext())
								{
									if (c.c.Value == null || !c.c.Value.MλMatch(SqlTokens._NAME, this, default(RObjectType)))
									{
										MλFailed(c.c.Value);
									}
									else
									{
										MλMatched(c.c.Value);
										tk2 = c.c.Value;
										c.c.Save();
										ci = c.c.CreateFragment();
										n0 = this.Name(ref ci);
										if (ObjectFailTest.MλIsFail(n0))
										{
											c.c.Rollback();
										}
										else
										{
											c.c.Sync();
											c.c.Commit();
											started = true;
										}
									}
								}
							}
						}
					}
				}
				// Without the fixed prefix there is nothing to backtrack into, so the method gives
				// up at once.
				if (!started)
				{
					c.c.Reset(c0);
					return null;
				}
			}

			// Trace for XMLELEMENT ( NAME e , v ), with v neither a namespaces declaration nor
			// attributes. The namespaces try fails, bit 16 is set and parsing resumes at
			// attributes. That also fails, bit 8 is set and parsing resumes at value. Expression
			// takes v; if OptionOnNull then fails, bit 2 is set and parsing resumes at returning.
			// Returning fails on the parenthesis, bit 1 is set and stage becomes StageRPar. The
			// next pass matches RPAR and builds the node.
			while (true)
			{
				// Running out of tokens here sets bit 16 without setting failed, so later stages
				// still run.
				if (failed < 0 && stage <= StageNamespaces)
				{
					c.c.Save();
					if (!c.c.MoveNext())
					{
						tried |= 16u;
					}
					else
					{
						// Clearing bit 16 and copying the current values before the attempt lets
						// the namespaces branch of the walk back restore exactly this state.
						tried &= ~16u;
						xnsd1_ = xnsd1;
						tk4_ = tk4;
						if (c.c.Value == null || !c.c.Value.MλMatch(SqlTokens._COMMA, this, default(RObjectType)))
						{
							MλFailed(c.c.Value);
							failed = StageNamespaces;
						}
						else
						{
							MλMatched(c.c.Value);
							tk4 = c.c.Value;
							c.c.Save();
							ci = c.c.CreateFragment();
							xnsd0 = this.XmlNamespacesDeclaration(ref ci);
							if (ObjectFailTest.MλIsFail(xnsd0))
							{
								c.c.Rollback();
								failed = StageNamespaces;
							}
							else
							{
								c.c.Sync();
								c.c.Commit();
								xnsd1 = xnsd0;
							}
						}
					}
				}

				if (failed < 0 && stage <= StageAttributes)
				{
					c.c.Save();
					if (!c.c.MoveNext())
					{
						tried |= 8u;
					}
					else
					{
						tried &= ~8u;
						xa1_ = xa1;
						tk6_ = tk6;
						if (c.c.Value == null || !c.c.Value.MλMatch(SqlTokens._COMMA, this, default(RObjectType)))
						{
							MλFailed(c.c.Value);
							failed = StageAttributes;
						}
						else
						{
							MλMatched(c.c.Value);
							tk6 = c.c.Value;
							c.c.Save();
							ci = c.c.CreateFragment();
							xa0 = this.XmlAttributes(in ci);
							if (ObjectFailTest.MλIsFail(xa0))
							{
								c.c.Rollback();
								failed = StageAttributes;
							}
							else
							{
								c.c.Sync();
								c.c.Commit();
								xa1 = xa0;
							}
						}
					}
				}

				if (failed < 0 && stage <= StageValue)
				{
					c.c.Save();
					if (!c.c.MoveNext())
					{
						c.c.Restore();
						tried |= 4u;
					}
					else
					{
						tried &= ~4u;
						xvalue1_ = xvalue1;
						tk8_ = tk8;
						if (c.c.Value == null || !c.c.Value.MλMatch(SqlTokens._COMMA, this, default(RObjectType)))
						{
							MλFailed(c.c.Value);
							failed = StageValue;
						}
						else
						{
							MλMatched(c.c.Value);
							tk8 = c.c.Value;
							c.c.Save();
							ci = c.c.CreateFragment();
							// The value is any Expression after a comma; success stores it in
							// xvalue1 and goes straight on to try the on-null option on what
							// follows.
							xvalue0 = this.Expression(ref ci);
							if (ObjectFailTest.MλIsFail(xvalue0))
							{
								c.c.Rollback();
								failed = StageValue;
							}
							else
							{
								c.c.Sync();
								c.c.Commit();
								xvalue1 = xvalue0;
								c.c.Save();
								// The on-null option can only follow a value, never the attributes
								// directly; its failure sets StageOnNull, whose first retry skips
								// just the option.
								tried &= ~2u;
								xoptonnull0_ = xoptonnull1;
								c.c.Save();
								ci = c.c.CreateFragment();
								xoptonnull0 = this.OptionOnNull(in ci);
								if (ObjectFailTest.MλIsFail(xoptonnull0))
								{
									c.c.Rollback();
									failed = StageOnNull;
								}
								else
								{
									c.c.Sync();
									c.c.Commit();
									xoptonnull1 = xoptonnull0;
								}
							}
						}
					}
				}

				// Returning has no leading comma and is parsed on a child fragment; ret1 changes
				// only on success.
				if (failed < 0 && stage <= StageReturning)
				{
					c.c.Save();
					tried &= ~1u;
					ret0_ = ret1;
					c.c.Save();
					ci = c.c.CreateFragment();
					ret0 = this.Returning(in ci);
					if (ObjectFailTest.MλIsFail(ret0))
					{
						c.c.Rollback();
						failed = StageReturning;
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						ret1 = ret0;
					}
				}

				// Every path must end in RPAR; a missing or wrong token becomes a StageReturning
				// failure, so the walk back begins at the latest optional part.
				if (failed < 0)
				{
					if (c.c.MoveNext())
					{
						if (c.c.Value == null || !c.c.Value.MλMatch(SqlTokens._RPAR, this, default(RObjectType)))
						{
							MλFailed(c.c.Value);
						}
						else
						{
							MλMatched(c.c.Value);
							tk7 = c.c.Value;
							c.c.SyncParent();
							var result = CreateXmlElement(tk0, tk1, tk2, n0, tk4, xnsd1, tk6, xa1, tk8, xvalue1, xoptonnull1, ret1, tk7);
							return result;
						}
					}
					failed = StageReturning;
				}

				// Stage -1 means no resume point has been chosen yet. A failed stage whose tried
				// bit is clear sets the bit, restores its checkpoint, reverts its values and
				// resumes after it; otherwise it rolls back and hands the failure to an earlier
				// stage.
				stage = -1;
				if (failed == StageReturning)
				{
					if ((tried & 1u) == 0u)
					{
						tried |= 1u;
						c.c.Restore();
						ret1 = ret0_;
						stage = StageRPar;
					}
					else
					{
						// After returning has been skipped, the failure moves back: to attributes,
						// with an extra rollback, when bit 4 is set, and otherwise to the on-null
						// option.
						c.c.Rollback();
						if ((tried & 4u) != 0u)
						{
							c.c.Rollback();
							failed = StageAttributes;
						}
						else
						{
							c.c.Restore();
							failed = StageOnNull;
						}
					}
				}
				if (stage < 0 && failed == StageOnNull)
				{
					if ((tried & 2u) == 0u)
					{
						tried |= 2u;
						c.c.Restore();
						xoptonnull1 = xoptonnull0_;
						stage = StageReturning;
					}
					else
					{
						c.c.Rollback();
						failed = StageValue;
					}
				}
				if (stage < 0 && failed == StageValue)
				{
					if ((tried & 4u) == 0u)
					{
						tried |= 4u;
						c.c.Restore();
						xvalue1 = xvalue1_;
						tk8 = tk8_;
						stage = StageReturning;
					}
					else
					{
						c.c.Rollback();
						failed = StageAttributes;
					}
				}
				if (stage < 0 && failed == StageAttributes)
				{
					if ((tried & 8u) == 0u)
					{
						c.c.Restore();
						tried |= 8u;
						xa1 = xa1_;
						tk6 = tk6_;
						stage = StageValue;
					}
					else
					{
						c.c.Rollback();
						failed = StageNamespaces;
					}
				}
				if (stage < 0 && failed == StageNamespaces)
				{
					if ((tried & 16u) == 0u)
					{
						c.c.Restore();
						tried |= 16u;
						xnsd1 = xnsd1_;
						tk4 = tk4_;
						stage = StageAttributes;
					}
					else
					{
						c.c.Rollback();
					}
				}
				// No stage is left to skip, so the fragment goes back to its start and null is
				// returned.
				if (stage < 0)
				{
					c.c.Reset(c0);
					return null;
				}
				// Clearing the failure lets the next pass run from the chosen stage.
				failed = -1;
			}
		}

		/// <summary>
		/// Requires XMLFOREST (, then takes an optional namespaces declaration with a trailing
		/// comma, a required comma-separated item list, an optional on-null option, an optional
		/// returning clause, and a closing parenthesis.
		/// </summary>
		protected virtual TdXmlForest XmlForest(in Fragment<Token> s)
		{
			// Stage numbers work as in XmlElement; here the tried bits are 1 returning, 2 on-null
			// and 4 namespaces, and the item list has no bit because it is never skipped.
			const int StageNamespaces = 0, StageItems = 1, StageOnNull = 2, StageReturning = 3, StageRPar = 4;
			CursorForFragment<Token>	c = new CursorForFragment<Token>();
			uint tried = 0u;
			int c0 = 0;
			Token	tk0 = default(Token), tk1 = default(Token);
			SqlXmlNamespacesDeclaration n0 = default(SqlXmlNamespacesDeclaration), n1 = default(SqlXmlNamespacesDeclaration), n1_ = default(SqlXmlNamespacesDeclaration);
			Token	tk2 = default(Token);
			IList<SqlExpr> xexprs = null;
			IList<Token> commas = null;
			TdOptionOnNull xoptonnull0 = null, xoptonnull1 = null;
			SqlReturning ret0 = null, ret1 = null;
			Token	tk3 = default(Token), tk3_ = default(Token);

			SqlReturning ret0_ = ret1;
			TdOptionOnNull xoptonnull0_ = xoptonnull1;
			Fragment<Token> ci;
			int failed = -1;
			int stage = StageNamespaces;

			if (!s.MλAlloc(ref c))
			{
				failed = StageReturning;
			}
			else
			{
				c0 = c.c.RootIndex;
				bool started = false;
				if (c.c.MoveNext())
				{
					if (c.c.Value == null || !c.c.Value.MλMatch(Tokens._XMLFOREST, this, default(RObjectType)))
					{
						MλFailed(c.c.Value);
					}
					else
					{
						MλMatched(c.c.Value);
						tk0 = c.c.Value;
						if (c.c.MoveNext())
						{
							if (c.c.Value == null || !c.c.Value.MλMatch(SqlTokens._LPAR, this, default(RObjectType)))
							{
								MλFailed(c.c.Value);
							}
							else
							{
								MλMatched(c.c.Value);
								tk1 = c.c.Value;
								started = true;
							}
						}
					}
				}
				if (!started)
				{
					c.c.Reset(c0);
					return null;
				}
			}

			while (true)
			{
				// Here the declaration comes first and its comma follows it; a declaration without
				// a following comma counts as a namespaces failure, and backtracking reverts n1
				// and tk3.
				if (failed < 0 && stage <= StageNamespaces)
				{
					c.c.Save();
					tried &= ~4u;
					tk3_ = tk3;
					n1_ = n1;
					c.c.Save();
					ci = c.c.CreateFragment();
					n0 = this.XmlNamespacesDeclaration(ref ci);
					if (ObjectFailTest.MλIsFail(n0))
					{
						c.c.Rollback();
						failed = StageNamespaces;
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						n1 = n0;
						if (!c.c.MoveNext())
						{
							failed = StageNamespaces;
						}
						else if (c.c.Value == null || !c.c.Value.MλMatch(SqlTokens._COMMA, this, default(RObjectType)))
						{
							MλFailed(c.c.Value);
							failed = StageNamespaces;
						}
						else
						{
							MλMatched(c.c.Value);
							tk3 = c.c.Value;
						}
					}
				}

				if (failed < 0 && stage <= StageItems)
				{
					c.c.Save();
					ci = c.c.CreateFragment();
					// The items are a comma-separated sequence of expressions, each with an
					// optional AS clause, with bounds 1 and int.MaxValue.
					if (NullableFailTest.MλIsFail<bool>(base.Seq<SqlExpr, TdParser>(this, ref ci, new BaseParser.SequenceElementParser<SqlExpr, TdParser>((TdParser p, Fragment<Token> s2) => p.ExpressionWithOptionalAsClause(ref s2, false)), SqlTokens._COMMA, ref xexprs, ref commas, false, 1, int.MaxValue)))
					{
						// An item list failure goes to the namespaces branch. If the declaration
						// was not yet skipped, the items are retried right after the parenthesis;
						// otherwise the parse ends with null.
						c.c.Rollback();
						failed = StageNamespaces;
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						c.c.Save();
						// Clearing bit 2 before each attempt lets a later returning failure try
						// skipping the option once.
						tried &= ~2u;
						xoptonnull0_ = xoptonnull1;
						c.c.Save();
						ci = c.c.CreateFragment();
						xoptonnull0 = this.OptionOnNull(in ci);
						if (ObjectFailTest.MλIsFail(xoptonnull0))
						{
							c.c.Rollback();
							failed = StageOnNull;
						}
						else
						{
							c.c.Sync();
							c.c.Commit();
							xoptonnull1 = xoptonnull0;
						}
					}
				}

				if (failed < 0 && stage <= StageReturning)
				{
					c.c.Save();
					tried &= ~1u;
					ret0_ = ret1;
					c.c.Save();
					ci = c.c.CreateFragment();
					ret0 = this.Returning(in ci);
					if (ObjectFailTest.MλIsFail(ret0))
					{
						c.c.Rollback();
						failed = StageReturning;
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						ret1 = ret0;
					}
				}

				if (failed < 0)
				{
					if (c.c.MoveNext())
					{
						if (c.c.Value == null || !c.c.Value.MλMatch(SqlTokens._RPAR, this, default(RObjectType)))
						{
							MλFailed(c.c.Value);
						}
						else
						{
							MλMatched(c.c.Value);
							tk2 = c.c.Value;
							c.c.SyncParent();
							var result = CreateXmlForest(tk0, tk1, n1, tk3, xexprs, commas, xoptonnull1, ret1, tk2);
							return result;
						}
					}
					// A missing or wrong closing token is treated as a returning failure, which
					// starts the walk back.
					failed = StageReturning;
				}

				stage = -1;
				if (failed == StageReturning)
				{
					if ((tried & 1u) == 0u)
					{
						tried |= 1u;
						c.c.Restore();
						ret1 = ret0_;
						stage = StageRPar;
					}
					else
					{
						// With returning already skipped, the failure moves to the on-null option;
						// if that was skipped too, it falls to namespaces, the last part that can
						// be dropped.
						c.c.Rollback();
						failed = StageOnNull;
					}
				}
				if (stage < 0 && failed == StageOnNull)
				{
					if ((tried & 2u) == 0u)
					{
						tried |= 2u;
						c.c.Restore();
						xoptonnull1 = xoptonnull0_;
						stage = StageReturning;
					}
					else
					{
						c.c.Rollback();
						failed = StageNamespaces;
					}
				}
				if (stage < 0 && failed == StageNamespaces)
				{
					if ((tried & 4u) == 0u)
					{
						tried |= 4u;
						c.c.Restore();
						tk3 = tk3_;
						n1 = n1_;
						stage = StageItems;
					}
					else
					{
						c.c.Rollback();
					}
				}
				// Resetting to c0 undoes every token consumed since the start, so a null result
				// leaves the fragment unconsumed.
				if (stage < 0)
				{
					c.c.Reset(c0);
					return null;
				}
				failed = -1;
			}
		}
	}
}

#pragma warning restore 219
#pragma warning restore 162
#pragma warning restore 414
