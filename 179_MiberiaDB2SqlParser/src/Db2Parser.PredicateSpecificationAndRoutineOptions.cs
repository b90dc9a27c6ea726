/*
 * Parses a handful of DB2-specific clauses and routine options into AST nodes: SEARCH BY [EXACT]
 * INDEX EXTENSION, PREDICATES WHEN, COMMIT ON RETURN, INHERIT SPECIAL REGISTERS, [NO] EXTERNAL
 * ACTION, plus DB2 overrides of ReturnValue and TableTypeOptions. Every rule follows one pattern:
 * MλAlloc opens a cursor on the given fragment, and each token is checked in turn after MoveNext.
 * Sub-rules run inside Save, then either Rollback on failure or Sync and Commit on success.
 * SyncParent runs just before the Create… call that builds the node. On failure a rule calls
 * Reset(rootIndex) and returns null. Optional leading keywords and keyword choices are retried
 * inside a loop, with bit flags recording which alternatives have already been tried.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;

using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;

using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.DB2.Sql.Parser
{
	public partial class Db2Parser : SqlParser
	{
		#region Grammar methods

		/// <summary>
		/// <para>IndexExploitation</para>
		/// </summary>
		protected virtual Db2IndexExploitation IndexExploitation(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			// Bit 1 means the optional EXACT part is settled. Once it is set, the retry at the
			// bottom of the loop cannot run again, so the loop body runs at most twice.
			uint flags = 0;
			int rootIndex = 0;
			Token searchToken = null;
			Token byToken = null;
			Token exactToken = null;
			Token indexToken = null;
			Token extensionToken = null;
			SqlName nameResult = null;
			SqlName name = null;
			Db2ExploitationRule rule = null;
			IList<Db2ExploitationRule> rules = null;
			int count = 0;
			// Holds exactToken as it was before the optional EXACT attempt, so the retry can drop
			// an EXACT match that led nowhere.
			Token savedExactToken = exactToken;
			bool recover = true;
			bool atIndex = false;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				// recover is set again only after SEARCH BY matches. A mismatch in those two
				// keywords skips the loop and goes straight to Reset and null.
				recover = false;
				// __TOKEN<_SEARCH>
				if (cursor.c.MoveNext())
				{
					if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._SEARCH, this, default(RObjectType))))
						this.MλFailed(cursor.c.Value);
					else
					{
						this.MλMatched(cursor.c.Value);
						searchToken = cursor.c.Value;
						// __TOKEN<_BY>
						if (cursor.c.MoveNext())
						{
							if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._BY, this, default(RObjectType))))
								this.MλFailed(cursor.c.Value);
							else
							{
								this.MλMatched(cursor.c.Value);
								byToken = cursor.c.Value;

								// This Save marks the position right after BY. Both the EXACT
								// attempt and the retry without EXACT start from here.
								cursor.c.Save();
								recover = true;

								{ // ( ... )?
									// When no token follows BY, the optional part counts as absent
									// and bit 1 is set. The INDEX step then runs, and its MoveNext
									// has nothing to read.
									if (!cursor.c.MoveNext())
									{
										flags |= 1;
										atIndex = true;
									}
									else
									{
										flags = flags & (~1u);
										savedExactToken = exactToken;
										// __TOKEN<_EXACT>
										if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._EXACT, this, default(RObjectType))))
											this.MλFailed(cursor.c.Value);
										else
										{
											this.MλMatched(cursor.c.Value);
											exactToken = cursor.c.Value;
											atIndex = true;
										}
									}
								}
							}
						}
					}
				}
			}

			while (recover)
			{
				// atIndex is false only when the token after BY was not EXACT. The INDEX step is
				// then skipped and control falls through to the retry.
				if (atIndex)
				{
					// __TOKEN<_INDEX>
					if (cursor.c.MoveNext())
					{
						if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._INDEX, this, default(RObjectType))))
							this.MλFailed(cursor.c.Value);
						else
						{
							this.MλMatched(cursor.c.Value);
							indexToken = cursor.c.Value;

							// __TOKEN<_EXTENSION>
							if (cursor.c.MoveNext())
							{
								if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._EXTENSION, this, default(RObjectType))))
									this.MλFailed(cursor.c.Value);
								else
								{
									this.MλMatched(cursor.c.Value);
									extensionToken = cursor.c.Value;

									// Save before Name so that a failed name rolls back only its
									// own attempt.
									cursor.c.Save();
									{ // Name
										Fragment<Token> fragment = cursor.c.CreateFragment();
										nameResult = this.Name(fragment);
										if (FailOps.MλIsFail(nameResult))
										{
											cursor.c.Rollback();
										}
										else
										{
											cursor.c.Sync();
											cursor.c.Commit();
											name = nameResult;
											// Records the list size before the repetition.
											// SetLength uses it after the loop.
											count = rules == null ? (0) : (rules.Count);

											{ // ( ... )*
												// Each ExploitationRule attempt gets its own Save.
												// The first failure rolls back only that attempt and
												// ends the repetition, so zero rules is accepted and
												// rules stays null.
												while (true)
												{
													cursor.c.Save();
													// ExploitationRule
													fragment = cursor.c.CreateFragment();
													rule = this.ExploitationRule(fragment);
													if (FailOps.MλIsFail(rule))
													{
														cursor.c.Rollback();
														break;
													}
													cursor.c.Sync();
													cursor.c.Commit();
													MatcherOps.AddBinding(ref rules, rule);
													count = rules == null ? (0) : (rules.Count);
												}
												// Trims rules to count, the size after the last rule
												// that parsed.
												MatcherOps.SetLength(rules, count);
											}

											// SyncParent runs before the node is built, passing
											// the consumed position to the caller's fragment.
											cursor.c.SyncParent();
											return CreateIndexExploitation(searchToken, byToken, exactToken, indexToken, extensionToken, name, rules);
										}
									}
								}
							}
						}
					}
				}

				// Test if we can recover
				if ((flags & 1) == 0)
				{
					// Example: SEARCH BY INDEX EXTENSION x. The token after BY is INDEX, so the
					// EXACT test fails. The cursor goes back to the Save after BY, bit 1 is set,
					// and INDEX matches on this second pass. If EXACT did match but a later step
					// failed, exactToken is put back to its saved value so the retry has no EXACT.
					cursor.c.Restore();
					flags |= 1;
					exactToken = savedExactToken;
					atIndex = true;
					continue;
				}
				// Rollback
				cursor.c.Rollback();
				// Reached when the pass without EXACT has failed too. Rollback undoes the Save
				// taken after BY.
				break;
			}

			// Every failure path ends here. The cursor is reset to the fragment's root and null is
			// the failure result.
			cursor.c.Reset(rootIndex);
			return null;
		} // IndexExploitation


		/// <summary>
		/// <para>PredicateSpecification</para>
		/// </summary>
		protected virtual Db2PredicateSpecification PredicateSpecification(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			// Bits 1, 2, 4, 8 and 16 record that GT, GTEQ, LT, LTEQ and DIF have been tried. Each
			// alternative is therefore tested at most once, in that order, after EQ.
			uint flags = 0;
			int rootIndex = 0;
			Token predicatesToken = null;
			Token whenToken = null;
			Token operatorToken = null;
			Choice<SqlLiteralExpr, Db2ExpressionAs> valueResult = default(Choice<SqlLiteralExpr, Db2ExpressionAs>);
			Choice<SqlLiteralExpr, Db2ExpressionAs> value = default(Choice<SqlLiteralExpr, Db2ExpressionAs>);
			Db2DataFilterOptions option = null;
			IList<Db2DataFilterOptions> options = null;
			int count = 0;
			bool tryOperators = true;
			bool atValue = false;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				// tryOperators becomes true again only when a token follows PREDICATES WHEN.
				// Otherwise the operator loop is skipped and the method returns null.
				tryOperators = false;
				// __TOKEN<_PREDICATES>
				if (cursor.c.MoveNext())
				{
					if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._PREDICATES, this, default(RObjectType))))
						this.MλFailed(cursor.c.Value);
					else
					{
						this.MλMatched(cursor.c.Value);
						predicatesToken = cursor.c.Value;

						// __TOKEN<_WHEN>
						if (cursor.c.MoveNext())
						{
							if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._WHEN, this, default(RObjectType))))
								this.MλFailed(cursor.c.Value);
							else
							{
								this.MλMatched(cursor.c.Value);
								whenToken = cursor.c.Value;

								if (cursor.c.MoveNext())
								{ // ( ... | ... )
									// Save at the operator token. EQ and every later alternative
									// are checked against this same current token, with no
									// MoveNext between them.
									cursor.c.Save();
									flags = flags & (~16u);
									flags = flags & (~8u);
									flags = flags & (~4u);
									flags = flags & (~2u);
									flags = flags & (~1u);
									tryOperators = true;
									{ // __TOKEN<_EQ>
										if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._EQ, this, default(RObjectType))))
											this.MλFailed(cursor.c.Value);
										else
										{
											this.MλMatched(cursor.c.Value);
											// atValue tells the loop that an operator has matched
											// and the value should be parsed next.
											atValue = true;
										}
									}
								}
							}
						}
					}
				}
			}
			else
			{
				cursor.c.Restore();
			}

			while (tryOperators)
			{
				if (atValue)
				{
					// Captures whichever comparison token matched. It is read from the current
					// position before the value sub-rule moves on.
					operatorToken = cursor.c.Value;

					cursor.c.Save();
					{ // LiteralOrExpressionAs
						Fragment<Token> fragment = cursor.c.CreateFragment();
						// The value is either a literal or an expression-with-AS form, held in a
						// Choice of the two node types.
						valueResult = this.LiteralOrExpressionAs(fragment);
						if (FailOps.MλIsFail(valueResult))
						{
							cursor.c.Rollback();
						}
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							value = valueResult;
							count = options == null ? (0) : (options.Count);

							{ // ( ... )*
								// DataFilterOptions repeat zero or more times. Each try is saved,
								// and the first failure is rolled back and stops the loop.
								while (true)
								{
									cursor.c.Save();
									// DataFilterOptions
									fragment = cursor.c.CreateFragment();
									option = this.DataFilterOptions(fragment);
									if (FailOps.MλIsFail(option))
									{
										cursor.c.Rollback();
										break;
									}
									cursor.c.Sync();
									cursor.c.Commit();
									MatcherOps.AddBinding(ref options, option);
									count = options == null ? (0) : (options.Count);
								}
								MatcherOps.SetLength(options, count);
							}

							cursor.c.SyncParent();
							return CreatePredicateSpecification(predicatesToken, whenToken, operatorToken, value, options);
						}
					}
					// The value failed, so the cursor returns to the saved operator position. The
					// remaining operator tests then look at the same token.
					cursor.c.Restore();
				}

				// Test if we can recover
				if ((flags & 1) == 0)
				{
					// Example: for >= the EQ test fails and atValue stays false. Bit 1 is set and
					// GT fails, then bit 2 is set and GTEQ matches. The loop continues, the >=
					// token becomes operatorToken, and the value is parsed after it.
					flags |= 1;
					{ // __TOKEN<_GT>
						if (cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._GT, this, default(RObjectType)))
						{
							this.MλMatched(cursor.c.Value);
							atValue = true;
							continue;
						}
						this.MλFailed(cursor.c.Value);
					}
				}
				if ((flags & 2) == 0)
				{
					flags |= 2;
					{ // __TOKEN<_GTEQ>
						if (cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._GTEQ, this, default(RObjectType)))
						{
							this.MλMatched(cursor.c.Value);
							atValue = true;
							continue;
						}
						this.MλFailed(cursor.c.Value);
					}
				}
				if ((flags & 4) == 0)
				{
					flags |= 4;
					{ // __TOKEN<_LT>
						if (cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._LT, this, default(RObjectType)))
						{
							this.MλMatched(cursor.c.Value);
							atValue = true;
							continue;
						}
						this.MλFailed(cursor.c.Value);
					}
				}
				if ((flags & 8) == 0)
				{
					flags |= 8;
					{ // __TOKEN<_LTEQ>
						if (cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._LTEQ, this, default(RObjectType)))
						{
							this.MλMatched(cursor.c.Value);
							atValue = true;
							continue;
						}
						this.MλFailed(cursor.c.Value);
					}
				}
				if ((flags & 16) == 0)
				{
					flags |= 16;
					{ // __TOKEN<_DIF>
						if (cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._DIF, this, default(RObjectType)))
						{
							this.MλMatched(cursor.c.Value);
							atValue = true;
							continue;
						}
						this.MλFailed(cursor.c.Value);
					}
				}
				// Rollback
				cursor.c.Rollback();
				// No operator is left to try, so the Save at the operator token is rolled back.
				break;
			}

			// Shared failure exit: reset to the root index and return null.
			cursor.c.Reset(rootIndex);
			return null;
		} // PredicateSpecification


		#endregion

		#region Grammar overrides

		/// <summary>
		/// Tries a DB2 Query first and returns it as the return value. Only if Query fails is the
		/// cursor reset and the base grammar's ReturnValue tried on the same fragment.
		/// </summary>
		protected override ISqlReturnValue ReturnValue(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			ISqlQuery queryResult = null;
			ISqlQuery query = null;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				{ // Query
					Fragment<Token> fragment = cursor.c.CreateFragment();
					queryResult = this.Query(fragment);
					if (FailOps.MλIsFail(queryResult))
					{
						cursor.c.Rollback();
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						query = queryResult;

						cursor.c.SyncParent();
						// The explicit cast throws InvalidCastException at run time if the parsed
						// query object does not implement ISqlReturnValue.
						return (ISqlReturnValue)query;
					}
				}
			}
			// Reset drops the failed Query attempt's position before base.ReturnValue is handed
			// the same fragment.
			cursor.c.Reset(rootIndex);

			return base.ReturnValue(s);
		} // ReturnValue


		/// <summary>
		/// <para>CommitOnReturn</para>
		/// </summary>
		protected virtual Db2CommitOnReturn CommitOnReturn(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			// Bit 1 records that the NO alternative has been tested, so it is tried once.
			uint flags = 0;
			int rootIndex = 0;
			Token commitToken = null;
			Token onToken = null;
			Token returnToken = null;
			Token valueToken = null;
			// tryNo is true only when a token follows COMMIT ON RETURN. Without that token the
			// method goes straight to Reset and null.
			bool tryNo = true;
			bool matched = false;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				tryNo = false;
				// __TOKEN<_COMMIT>
				if (cursor.c.MoveNext())
				{
					if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._COMMIT, this, default(RObjectType))))
						this.MλFailed(cursor.c.Value);
					else
					{
						this.MλMatched(cursor.c.Value);
						commitToken = cursor.c.Value;

						// __TOKEN<_ON>
						if (cursor.c.MoveNext())
						{
							if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._ON, this, default(RObjectType))))
								this.MλFailed(cursor.c.Value);
							else
							{
								this.MλMatched(cursor.c.Value);
								onToken = cursor.c.Value;

								// __TOKEN<_RETURN>
								if (cursor.c.MoveNext())
								{
									if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._RETURN, this, default(RObjectType))))
										this.MλFailed(cursor.c.Value);
									else
									{
										this.MλMatched(cursor.c.Value);
										returnToken = cursor.c.Value;

										if (cursor.c.MoveNext())
										{ // ( ... | ... )
											// Save before the YES | NO choice, so a mismatch on
											// both can be rolled back.
											cursor.c.Save();
											flags = flags & (~1u);
											tryNo = true;
											{ // __TOKEN<_YES>
												if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._YES, this, default(RObjectType))))
													this.MλFailed(cursor.c.Value);
												else
												{
													this.MλMatched(cursor.c.Value);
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
			}
			else
			{
				cursor.c.Restore();
			}

			// NO is checked against the same token that failed as YES. There is no MoveNext
			// between the two tests.
			if (tryNo && !matched)
			{
				// Test if we can recover
				if ((flags & 1) == 0)
				{
					flags |= 1;
					{ // __TOKEN<_NO>
						if (cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._NO, this, default(RObjectType)))
						{
							this.MλMatched(cursor.c.Value);
							matched = true;
						}
						else
							this.MλFailed(cursor.c.Value);
					}
				}
				// Neither YES nor NO matched, so the Save before the choice is rolled back.
				if (!matched)
				{
					// Rollback
					cursor.c.Rollback();
				}
			}

			if (matched)
			{
				// valueToken is the current token, whichever of YES or NO matched. Example: for
				// COMMIT ON RETURN NO the YES test fails, the NO test matches, and the NO token is
				// passed on.
				valueToken = cursor.c.Value;

				cursor.c.SyncParent();
				return CreateCommitOnReturn(commitToken, onToken, returnToken, valueToken);
			}

			// Failure exit for a mismatch anywhere in COMMIT ON RETURN or in the YES/NO choice.
			cursor.c.Reset(rootIndex);
			return null;
		} // CommitOnReturn


		/// <summary>
		/// <para>InheritSpecial</para>
		/// </summary>
		protected virtual Db2InheritSpecial InheritSpecial(in Fragment<Token> s)
		{
			// A strict three-keyword sequence, INHERIT SPECIAL REGISTERS, with no optional part
			// and no retry. Any mismatch or missing token falls through to Reset and null.
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Token inheritToken = null;
			Token specialToken = null;
			Token registersToken = null;

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				// __TOKEN<_INHERIT>
				if (cursor.c.MoveNext())
				{
					if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._INHERIT, this, default(RObjectType))))
						this.MλFailed(cursor.c.Value);
					else
					{
						this.MλMatched(cursor.c.Value);
						inheritToken = cursor.c.Value;

						// __TOKEN<_SPECIAL>
						if (cursor.c.MoveNext())
						{
							if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._SPECIAL, this, default(RObjectType))))
								this.MλFailed(cursor.c.Value);
							else
							{
								this.MλMatched(cursor.c.Value);
								specialToken = cursor.c.Value;

								// __TOKEN<_REGISTERS>
								if (cursor.c.MoveNext())
								{
									if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._REGISTERS, this, default(RObjectType))))
										this.MλFailed(cursor.c.Value);
									else
									{
										this.MλMatched(cursor.c.Value);
										registersToken = cursor.c.Value;

										// All three keywords matched, so the position is synced to
										// the parent before the node is built.
										cursor.c.SyncParent();
										return CreateInheritSpecial(inheritToken, specialToken, registersToken);
									}
								}
							}
						}
					}
				}
			}
			cursor.c.Reset(rootIndex);

			return null;
		} // InheritSpecial


		/// <summary>
		/// <para>ExternalAction</para>
		/// </summary>
		protected virtual Db2ExternalAction ExternalAction(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			// Bit 1 means the optional NO is settled. Once it is set, the retry that drops NO
			// cannot run again.
			uint flags = 0;
			int rootIndex = 0;
			Token noToken = null;
			Token externalToken = null;
			Token actionToken = null;
			// Keeps noToken as it was before the NO attempt, so the retry without NO can clear a
			// NO match.
			Token savedNoToken = noToken;
			bool atExternal = false;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				// Save at the fragment's start. The pass without NO restores to here and reads
				// EXTERNAL from the first token.
				cursor.c.Save();

				{ // ( ... )?
					// An empty fragment counts as having no NO. The EXTERNAL step then runs, and
					// its MoveNext has nothing to read.
					if (!cursor.c.MoveNext())
					{
						flags |= 1;
						atExternal = true;
					}
					else
					{
						flags = flags & (~1u);
						savedNoToken = noToken;

						// __TOKEN<_NO>
						if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._NO, this, default(RObjectType))))
							this.MλFailed(cursor.c.Value);
						else
						{
							this.MλMatched(cursor.c.Value);
							noToken = cursor.c.Value;
							atExternal = true;
						}
					}
				}
			}

			// Runs at most twice: once as matched, and once after backing out of the optional NO.
			while (true)
			{
				// atExternal is false only when the first token was not NO. The EXTERNAL step is
				// skipped and control goes to the retry.
				if (atExternal)
				{
					// __TOKEN<_EXTERNAL>
					if (cursor.c.MoveNext())
					{
						if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._EXTERNAL, this, default(RObjectType))))
							this.MλFailed(cursor.c.Value);
						else
						{
							this.MλMatched(cursor.c.Value);
							externalToken = cursor.c.Value;

							// __TOKEN<_ACTION>
							if (cursor.c.MoveNext())
							{
								if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._ACTION, this, default(RObjectType))))
									this.MλFailed(cursor.c.Value);
								else
								{
									this.MλMatched(cursor.c.Value);
									actionToken = cursor.c.Value;

									cursor.c.SyncParent();
									return CreateExternalAction(noToken, externalToken, actionToken);
								}
							}
						}
					}
				}

				// Test if we can recover
				if ((flags & 1) == 0)
				{
					// Example: EXTERNAL ACTION. The first token is not NO, so the cursor returns
					// to the start and bit 1 is set. EXTERNAL ACTION then matches on the second
					// pass, and noToken stays null in the built node.
					cursor.c.Restore();
					flags |= 1;
					noToken = savedNoToken;
					atExternal = true;
					continue;
				}
				// Rollback
				cursor.c.Rollback();
				// The pass without NO failed as well, so the start-of-fragment Save is rolled back
				// before returning null.
				break;
			}

			cursor.c.Reset(rootIndex);
			return null;
		} // ExternalAction


		/// <summary>
		/// Tries the alternatives in a fixed order: AnchoredDataType, then ElementOf, then Name,
		/// then the base grammar. The first one that succeeds wins, so input that more than one of
		/// them could parse is taken by the earliest.
		/// </summary>
		protected override SqlTableTypeOptions TableTypeOptions(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Db2AnchoredDataType anchoredResult = null;
			Db2AnchoredDataType anchored = null;
			Fragment<Token> fragment;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				{ // AnchoredDataType
					fragment = cursor.c.CreateFragment();
					anchoredResult = this.AnchoredDataType(fragment);
					if (FailOps.MλIsFail(anchoredResult))
					{
						cursor.c.Rollback();
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						anchored = anchoredResult;

						cursor.c.SyncParent();
						return CreateTableTypeAnchored(anchored);
					}
				}
			}
			// Reset after a failed alternative, before the next one allocates a fresh cursor on
			// the same fragment s.
			cursor.c.Reset(rootIndex);


			Db2ElementOf elementOfResult = null;
			Db2ElementOf elementOf = null;
			// Each alternative calls MλAlloc on s again, so it starts from the fragment's
			// beginning rather than from where the previous attempt stopped.
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				{ // ElementOf
					fragment = cursor.c.CreateFragment();
					elementOfResult = this.ElementOf(fragment);
					if (FailOps.MλIsFail(elementOfResult))
					{
						cursor.c.Rollback();
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						elementOf = elementOfResult;

						cursor.c.SyncParent();
						return CreateTableTypeElementOf(elementOf);
					}
				}
			}
			cursor.c.Reset(rootIndex);


			SqlName nameResult = null;
			SqlName name = null;
			// Name is the last DB2-specific alternative, tried only after both AnchoredDataType
			// and ElementOf have failed.
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				{ // Name
					fragment = cursor.c.CreateFragment();
					nameResult = this.Name(fragment);
					if (FailOps.MλIsFail(nameResult))
					{
						cursor.c.Rollback();
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						name = nameResult;

						cursor.c.SyncParent();
						return CreateTableTypeName(name);
					}
				}
			}
			cursor.c.Reset(rootIndex);

			// None of the three DB2 forms matched, so the base SQL grammar's TableTypeOptions gets
			// the fragment.
			return base.TableTypeOptions(s);
		} // TableTypeOptions


		#endregion
	}
}
