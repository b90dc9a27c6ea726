/*
 * Parses an APPLY clause of the form APPLY, an optional DML expression sequence, TO OPERATOR and
 * an operator spec, by recursive descent. ApplyToOperator reads the sequence through
 * DmlExprSequence and DmlExpression, and reads the spec through OperatorSpec. OperatorSpec chooses
 * between FilterStandaloneSpecification and ConsumerOperatorSpec, and the consumer form may carry
 * an InstantCount. Each method allocates its own cursor from the fragment it is given and hands
 * each child rule a fragment made at the current position. A child's result is kept only if it
 * passes the failure test, after which the cursor is synced and committed; otherwise it is rolled
 * back. Optional parts are tried present first and, if anything after them fails, tried again
 * absent from a saved point, with bits in a flags word recording which retries have been used.
 */
using Zenletia.Matchine.Runtime;
using System;
using System.Collections.Generic;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Script.Ast;
using Token = Zenletia.Parsers.Coco.Token;
using Keyword = Miberia.T12Data.Script.Ast.Keyword;

namespace Miberia.T12Data.Script.Parser
{
	public partial class TdsParser : BaseParser<TdsSource>, IScriptParser
	{

		/// <summary>
		/// Matches APPLY, an optional DML expression sequence, TO, OPERATOR and an operator spec,
		/// in that order. The whole tail is tried first with the sequence in place. If the sequence
		/// or the tail fails, the parse restarts just after APPLY with no sequence, so "APPLY TO
		/// OPERATOR (...)" is also accepted. If neither attempt completes, the method resets the
		/// cursor and returns null.
		/// </summary>
		protected TdsTptApplyToOperator ApplyToOperator(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			// Bit 1 records that the retry without a sequence has been used, so the loop below
			// makes at most two attempts.
			uint flags = 0u;
			int rootIndex = 0;
			Token applyToken = null;
			TdsTptDmlExprSequence sequence = null;
			TdsTptDmlExprSequence savedSequence = null;
			Token toToken = null;
			Token operatorToken = null;
			Choice<TdsTptOperatorSpecification, TdsTptConsumerOperatorSpec> operatorSpec = default(Choice<TdsTptOperatorSpecification, TdsTptConsumerOperatorSpec>);
			// Starts true only when allocation fails; otherwise it becomes true once APPLY has
			// matched, which is what lets the retry loop run.
			bool reachedOptional = !s.MλAlloc(ref cursor);
			// Set only when the sequence parsed, so a failed sequence makes the first pass skip
			// straight to the retry.
			bool parseTail = false;
			Fragment<Token> fragment;
			if (!reachedOptional)
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					bool matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<Matcher.RObjectType>(Tokens._APPLY, this, default(Matcher.RObjectType));
					if (!matched)
					{
						MλFailed(cursor.c.Value);
					}
					else
					{
						MλMatched(cursor.c.Value);
						applyToken = cursor.c.Value;
						// This first save is the point the retry restores to, just after APPLY;
						// the second save below is the one the sequence attempt commits or rolls
						// back.
						cursor.c.Save();
						flags &= ~1u;
						// Keeps the pre-attempt value so the retry can put it back.
						savedSequence = sequence;
						cursor.c.Save();
						fragment = cursor.c.CreateFragment();
						TdsTptDmlExprSequence result = DmlExprSequence(in fragment);
						if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(result))
						{
							cursor.c.Rollback();
						}
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							sequence = result;
							parseTail = true;
						}
						reachedOptional = true;
					}
				}
			}

			if (reachedOptional)
			{
				while (true)
				{
					if (parseTail && cursor.c.MoveNext())
					{
						bool matchedTo = cursor.c.Value is not null && cursor.c.Value.MλMatch<Matcher.RObjectType>(Tokens._TO_, this, default(Matcher.RObjectType));
						if (!matchedTo)
						{
							MλFailed(cursor.c.Value);
						}
						else
						{
							MλMatched(cursor.c.Value);
							toToken = cursor.c.Value;
							if (cursor.c.MoveNext())
							{
								bool matchedOperator = cursor.c.Value is not null && cursor.c.Value.MλMatch<Matcher.RObjectType>(Tokens._OPERATOR, this, default(Matcher.RObjectType));
								if (!matchedOperator)
								{
									MλFailed(cursor.c.Value);
								}
								else
								{
									MλMatched(cursor.c.Value);
									operatorToken = cursor.c.Value;
									cursor.c.Save();
									fragment = cursor.c.CreateFragment();
									Choice<TdsTptOperatorSpecification, TdsTptConsumerOperatorSpec> spec = OperatorSpec(in fragment);
									if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(spec))
									{
										cursor.c.Rollback();
									}
									else
									{
										cursor.c.Sync();
										cursor.c.Commit();
										operatorSpec = spec;
										// The node is built only if one side of the choice holds a
										// value; the default choice that OperatorSpec returns on
										// failure has neither.
										if (operatorSpec.Value1 != null || operatorSpec.Value2 != null)
										{
											// In these methods, SyncParent comes just before every
											// successful return and Reset(rootIndex) just before
											// every failing one.
											cursor.c.SyncParent();
											return CreateTptApplyToOperator(applyToken, sequence, toToken, operatorToken, operatorSpec);
										}
									}
								}
							}
						}
					}

					// Second attempt: go back to just after APPLY, drop the sequence and look for
					// TO at that position.
					if ((flags & 1u) == 0u)
					{
						flags |= 1u;
						cursor.c.Restore();
						sequence = savedSequence;
						parseTail = true;
						continue;
					}
					// Both attempts failed, so the cursor is rolled back before the reset below.
					cursor.c.Rollback();
					break;
				}
			}

			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Ordered choice: the standalone form is tried first and the consumer form only if it
		/// fails, so input that both accept is always built as the standalone form. Each
		/// alternative allocates a fresh cursor from the same input fragment, so the second starts
		/// where the first did. When both fail, a default choice is returned, and ApplyToOperator
		/// treats it as no match.
		/// </summary>
		protected Choice<TdsTptOperatorSpecification, TdsTptConsumerOperatorSpec> OperatorSpec(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Fragment<Token> fragment;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				TdsTptOperatorSpecification specification = FilterStandaloneSpecification(in fragment);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(specification))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return specification;
				}
			}
			// Undoes the first alternative before the second is tried.
			cursor.c.Reset(rootIndex);

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				TdsTptConsumerOperatorSpec consumerSpec = ConsumerOperatorSpec(in fragment);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(consumerSpec))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return consumerSpec;
				}
			}
			cursor.c.Reset(rootIndex);
			return default(Choice<TdsTptOperatorSpecification, TdsTptConsumerOperatorSpec>);
		}

		/// <summary>
		/// Matches '(', a producer operator name, an optional attribute declaration list and ')'. A
		/// missing '(' or name fails at once. Only the attribute list is optional: it is tried
		/// present first and then absent, with bit 1 guarding the retry as in ApplyToOperator.
		/// </summary>
		protected TdsTptOperatorSpecification FilterStandaloneSpecification(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			uint flags = 0u;
			int rootIndex = 0;
			Token openToken = null;
			TdsTptProducerOperatorName operatorName = null;
			TdsTptAttributeAssignmentList attributes = null;
			Token closeToken = null;
			TdsTptAttributeAssignmentList savedAttributes = attributes;
			bool reachedOptional = !s.MλAlloc(ref cursor);
			bool parseClose = false;
			Fragment<Token> fragment;
			if (!reachedOptional)
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					bool matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<Matcher.RObjectType>(Tokens._LPAR, this, default(Matcher.RObjectType));
					if (!matched)
					{
						MλFailed(cursor.c.Value);
					}
					else
					{
						MλMatched(cursor.c.Value);
						openToken = cursor.c.Value;
						// Restore point just after the name, used by the retry without attributes.
						cursor.c.Save();
						fragment = cursor.c.CreateFragment();
						TdsTptProducerOperatorName name = ProducerOperatorName(in fragment);
						if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(name))
						{
							cursor.c.Rollback();
						}
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							operatorName = name;
							cursor.c.Save();
							flags &= ~1u;
							savedAttributes = attributes;
							cursor.c.Save();
							fragment = cursor.c.CreateFragment();
							TdsTptAttributeAssignmentList list = AttrDeclarationList(in fragment);
							if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(list))
							{
								cursor.c.Rollback();
							}
							else
							{
								cursor.c.Sync();
								cursor.c.Commit();
								attributes = list;
								parseClose = true;
							}
							// Reaching this line requires both '(' and the name; a failed name
							// leaves this false, so the method skips to the reset.
							reachedOptional = true;
						}
					}
				}
			}

			if (reachedOptional)
			{
				while (true)
				{
					if (parseClose && cursor.c.MoveNext())
					{
						bool matchedClose = cursor.c.Value is not null && cursor.c.Value.MλMatch<Matcher.RObjectType>(Tokens._RPAR, this, default(Matcher.RObjectType));
						if (!matchedClose)
						{
							MλFailed(cursor.c.Value);
						}
						else
						{
							MλMatched(cursor.c.Value);
							closeToken = cursor.c.Value;
							cursor.c.SyncParent();
							return CreateTptOperatorSpecification(openToken, operatorName, attributes, closeToken);
						}
					}

					// Retries from just after the name with no attribute list, expecting ')'
					// there.
					if ((flags & 1u) == 0u)
					{
						flags |= 1u;
						cursor.c.Restore();
						attributes = savedAttributes;
						parseClose = true;
						continue;
					}
					cursor.c.Rollback();
					break;
				}
			}

			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Matches '(', a producer operator name, an optional bracketed instance count, an optional
		/// attribute declaration list and ')'. Both optional parts use the same save-and-retry
		/// scheme, with bit 2 guarding the count and bit 1 the attributes. The combinations are
		/// tried in this order: count and attributes, count only, attributes only, neither. The
		/// first combination followed by ')' wins.
		/// </summary>
		protected TdsTptConsumerOperatorSpec ConsumerOperatorSpec(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			uint flags = 0u;
			int rootIndex = 0;
			Token openToken = null;
			TdsTptProducerOperatorName operatorName = null;
			TdsTptBracketCount instanceCount = null;
			TdsTptAttributeAssignmentList attributes = null;
			Token closeToken = null;
			TdsTptAttributeAssignmentList savedAttributes = attributes;
			TdsTptBracketCount savedInstanceCount = instanceCount;
			// Kept apart from reachedOptional because retryAttributes below starts from it.
			bool allocated = s.MλAlloc(ref cursor);
			bool reachedOptional = !allocated;
			bool parseAttributes = false;
			Fragment<Token> fragment;
			if (allocated)
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					bool matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<Matcher.RObjectType>(Tokens._LPAR, this, default(Matcher.RObjectType));
					if (!matched)
					{
						MλFailed(cursor.c.Value);
					}
					else
					{
						MλMatched(cursor.c.Value);
						openToken = cursor.c.Value;
						cursor.c.Save();
						fragment = cursor.c.CreateFragment();
						TdsTptProducerOperatorName name = ProducerOperatorName(in fragment);
						if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(name))
						{
							cursor.c.Rollback();
						}
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							operatorName = name;
							// Restore point just after the name, used when the count is dropped.
							cursor.c.Save();
							flags &= ~2u;
							savedInstanceCount = instanceCount;
							cursor.c.Save();
							fragment = cursor.c.CreateFragment();
							TdsTptBracketCount count = InstantCount(in fragment);
							if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(count))
							{
								cursor.c.Rollback();
							}
							else
							{
								cursor.c.Sync();
								cursor.c.Commit();
								instanceCount = count;
								parseAttributes = true;
							}
							// Set even when the count failed; parseAttributes then stays false, so
							// the first pass goes straight to the retry without a count.
							reachedOptional = true;
						}
					}
				}
			}

			if (reachedOptional)
			{
				bool retryAttributes = !allocated;
				while (true)
				{
					// Reset on each pass, so ')' is tried only after an attribute attempt or its
					// no-attribute retry.
					bool parseClose = false;
					if (parseAttributes)
					{
						cursor.c.Save();
						// Clearing bit 1 gives the no-count pass its own attribute retry. Example:
						// for "(name)", the count fails on ')' and the first pass ends. Bit 2 then
						// drops the count. If the attribute list does not match ')', the bit 1
						// retry matches ')' and the node is built with neither part.
						flags &= ~1u;
						savedAttributes = attributes;
						cursor.c.Save();
						fragment = cursor.c.CreateFragment();
						TdsTptAttributeAssignmentList list = AttrDeclarationList(in fragment);
						if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(list))
						{
							cursor.c.Rollback();
						}
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							attributes = list;
							parseClose = true;
						}
						retryAttributes = true;
					}

					if (retryAttributes)
					{
						while (true)
						{
							if (parseClose && cursor.c.MoveNext())
							{
								bool matchedClose = cursor.c.Value is not null && cursor.c.Value.MλMatch<Matcher.RObjectType>(Tokens._RPAR, this, default(Matcher.RObjectType));
								if (!matchedClose)
								{
									MλFailed(cursor.c.Value);
								}
								else
								{
									MλMatched(cursor.c.Value);
									closeToken = cursor.c.Value;
									cursor.c.SyncParent();
									return CreateTptConsumerOperatorSpec(openToken, operatorName, instanceCount, attributes, closeToken);
								}
							}

							if ((flags & 1u) == 0u)
							{
								flags |= 1u;
								cursor.c.Restore();
								attributes = savedAttributes;
								parseClose = true;
								continue;
							}
							cursor.c.Rollback();
							break;
						}
					}

					// Drops the count: restores to just after the name and runs the attribute
					// attempt again with no count.
					if ((flags & 2u) == 0u)
					{
						flags |= 2u;
						cursor.c.Restore();
						instanceCount = savedInstanceCount;
						parseAttributes = true;
						retryAttributes = false;
						continue;
					}
					// All combinations failed.
					cursor.c.Rollback();
					break;
				}
			}

			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Matches '[', a literal or single access, and ']'. All three are required and there is no
		/// retry, so any mismatch resets the cursor and returns null.
		/// </summary>
		protected TdsTptBracketCount InstantCount(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Token openToken = null;
			Choice<TdsLiteralExpr, TdsSingleAccess> value = default(Choice<TdsLiteralExpr, TdsSingleAccess>);
			Token closeToken = null;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					bool matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<Matcher.RObjectType>(Tokens._LBRACK, this, default(Matcher.RObjectType));
					if (!matched)
					{
						MλFailed(cursor.c.Value);
					}
					else
					{
						MλMatched(cursor.c.Value);
						openToken = cursor.c.Value;
						cursor.c.Save();
						Fragment<Token> fragment = cursor.c.CreateFragment();
						Choice<TdsLiteralExpr, TdsSingleAccess> choice = LiteralOrSingleAccess(in fragment);
						if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(choice))
						{
							cursor.c.Rollback();
						}
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							value = choice;
							if (cursor.c.MoveNext())
							{
								bool matchedClose = cursor.c.Value is not null && cursor.c.Value.MλMatch<Matcher.RObjectType>(Tokens._RBRACK, this, default(Matcher.RObjectType));
								if (!matchedClose)
								{
									MλFailed(cursor.c.Value);
								}
								else
								{
									MλMatched(cursor.c.Value);
									closeToken = cursor.c.Value;
									cursor.c.SyncParent();
									return CreateTptInstantCount(openToken, value, closeToken);
								}
							}
						}
					}
				}
			}
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Reads comma-separated DmlExpression items through the shared Seq helper, passing 1 and
		/// int.MaxValue as the item bounds along with DmlExpressionRecovery and the factory. The
		/// collected items and the separator tokens become the sequence node.
		/// </summary>
		protected TdsTptDmlExprSequence DmlExprSequence(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			IList<TdsTptDmlExpression> list = null;
			IList<Token> separators = null;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				Fragment<Token> fragment = cursor.c.CreateFragment();
				// Success needs both the Seq result and the filled list to pass the failure test;
				// otherwise the cursor is rolled back and null is returned.
				if (!FailTest.Nullable.MatcherOps.MλIsFail<bool>(Seq<TdsTptDmlExpression, TdsParser, TdsTptDmlExpression>(this, ref fragment, (parser, element) => parser.DmlExpression(in element), Tokens._COMMA, DmlExpressionRecovery, TdsTptDmlExpression.Factory, ref list, ref separators, false, 1, int.MaxValue)))
				{
					cursor.c.Sync();
					if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(list))
					{
						cursor.c.Commit();
						cursor.c.SyncParent();
						return CreateTptDmlExprSequence(list, separators);
					}
				}
				cursor.c.Rollback();
			}
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Ordered choice among the NULL keyword, a DML group and a CASE DML expression, tried in
		/// that order with a fresh cursor and a reset between alternatives. The first match is
		/// wrapped in a DML expression node, and null is returned when none matches.
		/// </summary>
		protected TdsTptDmlExpression DmlExpression(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Token token = null;
			Fragment<Token> fragment;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					bool matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<Matcher.RObjectType>(Tokens._NULL, this, default(Matcher.RObjectType));
					if (!matched)
					{
						MλFailed(cursor.c.Value);
					}
					else
					{
						MλMatched(cursor.c.Value);
						token = cursor.c.Value;
						cursor.c.SyncParent();
						// Turns the matched NULL token into a keyword node before wrapping it.
						return CreateTptDmlExpression(ToKeyword(token, Keyword.Null));
					}
				}
			}
			cursor.c.Reset(rootIndex);

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				TdsTptDmlGroup group = DmlGroup(in fragment);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(group))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return CreateTptDmlExpression(group);
				}
			}
			cursor.c.Reset(rootIndex);

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				TdsTptCaseDmlExpr caseExpr = CaseDmlExpr(in fragment);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(caseExpr))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return CreateTptDmlExpression(caseExpr);
				}
			}
			cursor.c.Reset(rootIndex);
			return null;
		}
	}
}
