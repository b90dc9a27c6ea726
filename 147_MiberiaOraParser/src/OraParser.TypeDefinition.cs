/*
 * Parses the body of a CREATE TYPE statement by trying each method's alternatives in order,
 * backtracking over a token fragment. Each method gets a cursor from its input fragment with
 * MλAlloc. Before calling a sub-rule it saves the cursor and passes the sub-rule a child fragment.
 * If the sub-rule succeeds, the method syncs, commits and calls SyncParent; if it fails, it rolls
 * back and resets to rootIndex before the next alternative. TypeDefinition chooses between a
 * subtype clause, an AS/IS OBJECT body and an AS/IS collection handled by TableOrArrayDefinition,
 * and the first two read their body through TypeDefinitionClause. When no alternative matches,
 * each method returns null.
 */
#nullable disable
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Parser;

public partial class OraParser : SqlParser
{
	/// <summary>
	/// Tries an invoker-rights clause first and an accessible-by clause second, and returns
	/// whichever parses first; null means neither matched and the cursor was reset to its starting
	/// token.
	/// </summary>
	protected virtual OraPlPropertyClause PlTypeProperty(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int rootIndex = 0;
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			// Saving before the child fragment is created lets Rollback undo whatever the sub-rule
			// consumed if it fails.
			cursor.c.Save();
			Fragment<Token> fragment = cursor.c.CreateFragment();
			OraPlInvokerRightsClause invokerRights = PlInvokerRightsClause(in fragment);
			if (!AnyTypeButStructMatch.MatcherOps.MλIsFail<OraPlInvokerRightsClause>(invokerRights))
			{
				cursor.c.Sync();
				cursor.c.Commit();
				OraPlInvokerRightsClause result = invokerRights;
				// SyncParent passes the advanced position back to the caller's fragment, so the
				// caller continues after the clause.
				cursor.c.SyncParent();
				return result;
			}
			cursor.c.Rollback();
		}
		// Resetting to rootIndex makes the second alternative start on the same token as the
		// first.
		cursor.c.Reset(rootIndex);
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			Fragment<Token> fragment = cursor.c.CreateFragment();
			OraPlAccessibleByClause accessibleBy = PlAccessibleByClause(in fragment);
			if (!AnyTypeButStructMatch.MatcherOps.MλIsFail<OraPlAccessibleByClause>(accessibleBy))
			{
				cursor.c.Sync();
				cursor.c.Commit();
				OraPlAccessibleByClause result2 = accessibleBy;
				cursor.c.SyncParent();
				return result2;
			}
			cursor.c.Rollback();
		}
		cursor.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Tries three forms in order: a subtype clause with a body, AS or IS followed by OBJECT and a
	/// body, and AS or IS followed by a table-or-array definition. For example, IS TABLE OF NUMBER
	/// fails the second form at OBJECT, is reset, and matches the third.
	/// </summary>
	protected override SqlCreateTypeDefinition TypeDefinition(in Fragment<Token> s)
	{
		// num holds one-shot flags shared by the alternatives: bit 0 marks that IS was already
		// tried in the OBJECT form and bit 1 does the same for the collection form, so each
		// keyword loop runs at most twice.
		uint num = 0u;
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int rootIndex = 0;
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			Fragment<Token> fragment = cursor.c.CreateFragment();
			SqlCreateTypeSubtypeClause subtypeClause = SubtypeClause(in fragment);
			if (AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlCreateTypeSubtypeClause>(subtypeClause))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				SqlCreateTypeSubtypeClause subtype = subtypeClause;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				// The subtype form needs both parts; if the body fails, Rollback undoes the body
				// and the Reset below discards the committed subtype as well.
				SqlCreateTypeDefinitionBody body = TypeDefinitionClause(in fragment);
				if (AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlCreateTypeDefinitionBody>(body))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					SqlCreateTypeDefinitionBody definition = body;
					cursor.c.SyncParent();
					return CreateTypeSubtypeDefinition(subtype, definition);
				}
			}
		}
		// Reset throws away any subtype tokens committed above, so the AS/IS forms start again
		// from the first token.
		cursor.c.Reset(rootIndex);
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				// The save point sits on the first token, so a failed AS path can be rewound and
				// the same token tested for IS.
				cursor.c.Save();
				num &= 0xFFFFFFFEu;
				bool keywordMatched;
				if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._AS, this, default(RObjectType)))
				{
					MλFailed(cursor.c.Value);
					keywordMatched = false;
				}
				else
				{
					MλMatched(cursor.c.Value);
					keywordMatched = true;
				}
				// Runs at most twice. Trace for IS OBJECT: AS fails and keywordMatched is false;
				// bit 0 is clear, so it is set, IS matches, and the second pass reads OBJECT and
				// the body. If that also fails, bit 0 is already set and the loop rolls back and
				// exits.
				while (true)
				{
					if (keywordMatched)
					{
						// asKeyword holds whichever of AS or IS matched, not only AS.
						Token asKeyword = cursor.c.Value;
						if (cursor.c.MoveNext())
						{
							if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._OBJECT, this, default(RObjectType)))
							{
								MλFailed(cursor.c.Value);
							}
							else
							{
								MλMatched(cursor.c.Value);
								Token objectKeyword = cursor.c.Value;
								cursor.c.Save();
								Fragment<Token> fragment = cursor.c.CreateFragment();
								SqlCreateTypeDefinitionBody body = TypeDefinitionClause(in fragment);
								if (!AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlCreateTypeDefinitionBody>(body))
								{
									cursor.c.Sync();
									cursor.c.Commit();
									SqlCreateTypeDefinitionBody definition = body;
									cursor.c.SyncParent();
									return CreateTypeObjectDefinition(asKeyword, objectKeyword, definition);
								}
								cursor.c.Rollback();
							}
						}
						// Rewinds to the first token after OBJECT or the body failed, so the IS
						// test below reads that token again.
						cursor.c.Restore();
					}
					if ((num & 1u) == 0)
					{
						num |= 1u;
						if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._IS, this, default(RObjectType)))
						{
							MλMatched(cursor.c.Value);
							keywordMatched = true;
							continue;
						}
						MλFailed(cursor.c.Value);
					}
					cursor.c.Rollback();
					break;
				}
			}
		}
		cursor.c.Reset(rootIndex);
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				cursor.c.Save();
				num &= 0xFFFFFFFDu;
				bool keywordMatched;
				if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._AS, this, default(RObjectType)))
				{
					MλFailed(cursor.c.Value);
					keywordMatched = false;
				}
				else
				{
					MλMatched(cursor.c.Value);
					keywordMatched = true;
				}
				while (true)
				{
					if (keywordMatched)
					{
						Token asKeyword = cursor.c.Value;
						// No OBJECT keyword is expected here: TableOrArrayDefinition starts
						// directly after AS or IS.
						cursor.c.Save();
						Fragment<Token> fragment = cursor.c.CreateFragment();
						OraCreateTypeArrayOrTableDefinition tableOrArray = TableOrArrayDefinition(in fragment);
						if (!AnyTypeButStructMatch.MatcherOps.MλIsFail<OraCreateTypeArrayOrTableDefinition>(tableOrArray))
						{
							cursor.c.Sync();
							cursor.c.Commit();
							OraCreateTypeArrayOrTableDefinition oraCreateTypeArrayOrTableDefinition = tableOrArray;
							cursor.c.SyncParent();
							return CreateTypeDefinition(asKeyword, oraCreateTypeArrayOrTableDefinition);
						}
						cursor.c.Rollback();
						// Rollback undoes the sub-rule's attempt and Restore rewinds to the
						// keyword token for the IS retry.
						cursor.c.Restore();
					}
					// Same one-retry scheme as the OBJECT form, but with bit 1, so the flag left
					// by that form does not block this one.
					if ((num & 2u) == 0)
					{
						num |= 2u;
						if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._IS, this, default(RObjectType)))
						{
							MλMatched(cursor.c.Value);
							keywordMatched = true;
							continue;
						}
						MλFailed(cursor.c.Value);
					}
					cursor.c.Rollback();
					break;
				}
			}
		}
		cursor.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Runs TypeElementList in its own cursor and returns its body, or null after resetting when
	/// the element list fails.
	/// </summary>
	protected override SqlCreateTypeDefinitionBody TypeDefinitionClause(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int rootIndex = 0;
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			Fragment<Token> fragment = cursor.c.CreateFragment();
			SqlCreateTypeDefinitionBody sqlCreateTypeDefinitionBody = TypeElementList(in fragment);
			if (!AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlCreateTypeDefinitionBody>(sqlCreateTypeDefinitionBody))
			{
				cursor.c.Sync();
				cursor.c.Commit();
				SqlCreateTypeDefinitionBody result = sqlCreateTypeDefinitionBody;
				cursor.c.SyncParent();
				return result;
			}
			cursor.c.Rollback();
		}
		cursor.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Parses TABLE OF type, or a form opened by TableOrArrayDefinitionStart followed by OF type.
	/// Both accept an optional opening parenthesis, an optional NOT NULL and an optional closing
	/// parenthesis. Bits 4 and 32 of num allow one retry of the data type without the parenthesis;
	/// bits 2, 16, 1 and 8 record a skipped NOT NULL or closing parenthesis.
	/// </summary>
	protected virtual OraCreateTypeArrayOrTableDefinition TableOrArrayDefinition(in Fragment<Token> s)
	{
		uint num = 0u;
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int rootIndex = 0;
		// Every token slot starts null, and any optional part left unmatched reaches the factory
		// as null.
		Token tableKeyword = null;
		Token ofKeyword = null;
		Token leftParen = null;
		SqlTypeAttribute dataType = null;
		Token notKeyword = null;
		Token nullKeyword = null;
		Token rightParen = null;
		bool headerMatched = false;
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._TABLE, this, default(RObjectType)))
				{
					MλFailed(cursor.c.Value);
				}
				else
				{
					MλMatched(cursor.c.Value);
					tableKeyword = cursor.c.Value;
					if (cursor.c.MoveNext())
					{
						if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._OF, this, default(RObjectType)))
						{
							MλFailed(cursor.c.Value);
						}
						else
						{
							MλMatched(cursor.c.Value);
							ofKeyword = cursor.c.Value;
							headerMatched = true;
						}
					}
				}
			}
		}
		// headerMatched is true only when both TABLE and OF matched.
		if (headerMatched)
		{
			Token savedLeftParen = leftParen;
			// parseDataType is cleared when the token after OF is not an opening parenthesis,
			// which sends the loop straight to the retry branch.
			bool parseDataType = true;
			bool dataTypeMatched = false;
			cursor.c.Save();
			if (!cursor.c.MoveNext())
			{
				// With no token after OF, bit 4 is set, so the loop makes one data-type attempt
				// and no retry.
				num |= 4u;
			}
			else
			{
				num &= 0xFFFFFFFBu;
				savedLeftParen = leftParen;
				if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default(RObjectType)))
				{
					MλFailed(cursor.c.Value);
					parseDataType = false;
				}
				else
				{
					MλMatched(cursor.c.Value);
					leftParen = cursor.c.Value;
				}
			}
			// Trace for TABLE OF NUMBER: the token is not a parenthesis, so the loop restores to
			// before it, sets bit 4 and retries, and PlDataTypeAttribute reads NUMBER. For TABLE
			// OF (NUMBER), the first pass parses NUMBER after the parenthesis. If that first pass
			// fails, the retry parses from the parenthesis itself with leftParen cleared.
			while (true)
			{
				if (parseDataType)
				{
					cursor.c.Save();
					Fragment<Token> fragment = cursor.c.CreateFragment();
					SqlTypeAttribute attribute = PlDataTypeAttribute(in fragment);
					if (!AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlTypeAttribute>(attribute))
					{
						cursor.c.Sync();
						cursor.c.Commit();
						dataType = attribute;
						dataTypeMatched = true;
						break;
					}
					cursor.c.Rollback();
				}
				if ((num & 4u) == 0)
				{
					cursor.c.Restore();
					num |= 4u;
					// Restore un-consumed the parenthesis, so leftParen goes back to its saved
					// value.
					leftParen = savedLeftParen;
					parseDataType = true;
					continue;
				}
				cursor.c.Rollback();
				break;
			}
			// The NOT NULL and closing-parenthesis steps never fail the rule; when one does not
			// match, it restores the cursor and its token slots.
			if (dataTypeMatched)
			{
				cursor.c.Save();
				if (!cursor.c.MoveNext())
				{
					num |= 2u;
				}
				else
				{
					num &= 0xFFFFFFFDu;
					Token savedNullKeyword = nullKeyword;
					Token savedNotKeyword = notKeyword;
					bool notNullMatched = false;
					if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._NOT, this, default(RObjectType)))
					{
						MλFailed(cursor.c.Value);
					}
					else
					{
						MλMatched(cursor.c.Value);
						notKeyword = cursor.c.Value;
						if (cursor.c.MoveNext())
						{
							if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._NULL, this, default(RObjectType)))
							{
								MλFailed(cursor.c.Value);
							}
							else
							{
								MλMatched(cursor.c.Value);
								nullKeyword = cursor.c.Value;
								notNullMatched = true;
							}
						}
					}
					// A NOT without a following NULL is undone completely, so notKeyword is set
					// only together with nullKeyword.
					if (!notNullMatched)
					{
						cursor.c.Restore();
						num |= 2u;
						nullKeyword = savedNullKeyword;
						notKeyword = savedNotKeyword;
					}
				}
				cursor.c.Save();
				if (!cursor.c.MoveNext())
				{
					num |= 1u;
				}
				else
				{
					num &= 0xFFFFFFFEu;
					Token savedRightParen = rightParen;
					if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default(RObjectType)))
					{
						MλFailed(cursor.c.Value);
						// Only a matching closing parenthesis is consumed; any other token is put
						// back for the caller.
						cursor.c.Restore();
						num |= 1u;
						rightParen = savedRightParen;
					}
					else
					{
						MλMatched(cursor.c.Value);
						rightParen = cursor.c.Value;
					}
				}
				// SyncParent hands the final position to the caller before the nested-table node
				// is built.
				cursor.c.SyncParent();
				return CreateNestedTableDefinition(tableKeyword, ofKeyword, leftParen, dataType, notKeyword, nullKeyword, rightParen);
			}
		}
		// Reached when TABLE OF did not match or no data type followed it; Reset restarts the
		// second form from the first token.
		cursor.c.Reset(rootIndex);
		Choice<SqlKeyword, OraCreateTypeVarrayStart> arrayStart = default(Choice<SqlKeyword, OraCreateTypeVarrayStart>);
		Token arrayOfKeyword = null;
		Token arrayLeftParen = null;
		SqlTypeAttribute arrayDataType = null;
		Token arrayNotKeyword = null;
		Token arrayNullKeyword = null;
		Token arrayRightParen = null;
		bool arrayHeaderMatched = false;
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			Fragment<Token> fragment = cursor.c.CreateFragment();
			// The start rule returns a two-way choice; only its second member is passed to
			// CreateArrayDefinition below.
			Choice<SqlKeyword, OraCreateTypeVarrayStart> start = TableOrArrayDefinitionStart(in fragment);
			if (AnyTypeButStructMatch.MatcherOps.MλIsFail<Choice<SqlKeyword, OraCreateTypeVarrayStart>>(start))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				arrayStart = start;
				if (cursor.c.MoveNext())
				{
					if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._OF, this, default(RObjectType)))
					{
						MλFailed(cursor.c.Value);
					}
					else
					{
						MλMatched(cursor.c.Value);
						arrayOfKeyword = cursor.c.Value;
						arrayHeaderMatched = true;
					}
				}
			}
		}
		// These steps mirror the TABLE OF form, using bits 32, 16 and 8 instead of 4, 2 and 1 so
		// the two forms keep separate flags in num.
		if (arrayHeaderMatched)
		{
			Token savedLeftParen = arrayLeftParen;
			bool parseDataType = true;
			bool dataTypeMatched = false;
			cursor.c.Save();
			if (!cursor.c.MoveNext())
			{
				num |= 32u;
			}
			else
			{
				num &= 0xFFFFFFDFu;
				savedLeftParen = arrayLeftParen;
				if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default(RObjectType)))
				{
					MλFailed(cursor.c.Value);
					parseDataType = false;
				}
				else
				{
					MλMatched(cursor.c.Value);
					arrayLeftParen = cursor.c.Value;
				}
			}
			while (true)
			{
				if (parseDataType)
				{
					cursor.c.Save();
					Fragment<Token> fragment = cursor.c.CreateFragment();
					SqlTypeAttribute attribute = PlDataTypeAttribute(in fragment);
					if (!AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlTypeAttribute>(attribute))
					{
						cursor.c.Sync();
						cursor.c.Commit();
						arrayDataType = attribute;
						dataTypeMatched = true;
						break;
					}
					cursor.c.Rollback();
				}
				if ((num & 32u) == 0)
				{
					cursor.c.Restore();
					num |= 32u;
					arrayLeftParen = savedLeftParen;
					parseDataType = true;
					continue;
				}
				cursor.c.Rollback();
				break;
			}
			if (dataTypeMatched)
			{
				cursor.c.Save();
				if (!cursor.c.MoveNext())
				{
					num |= 16u;
				}
				else
				{
					num &= 0xFFFFFFEFu;
					Token savedNullKeyword = arrayNullKeyword;
					Token savedNotKeyword = arrayNotKeyword;
					bool notNullMatched = false;
					if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._NOT, this, default(RObjectType)))
					{
						MλFailed(cursor.c.Value);
					}
					else
					{
						MλMatched(cursor.c.Value);
						arrayNotKeyword = cursor.c.Value;
						if (cursor.c.MoveNext())
						{
							if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._NULL, this, default(RObjectType)))
							{
								MλFailed(cursor.c.Value);
							}
							else
							{
								MλMatched(cursor.c.Value);
								arrayNullKeyword = cursor.c.Value;
								notNullMatched = true;
							}
						}
					}
					if (!notNullMatched)
					{
						cursor.c.Restore();
						num |= 16u;
						arrayNullKeyword = savedNullKeyword;
						arrayNotKeyword = savedNotKeyword;
					}
				}
				cursor.c.Save();
				if (!cursor.c.MoveNext())
				{
					num |= 8u;
				}
				else
				{
					num &= 0xFFFFFFF7u;
					Token savedRightParen = arrayRightParen;
					if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default(RObjectType)))
					{
						MλFailed(cursor.c.Value);
						cursor.c.Restore();
						num |= 8u;
						arrayRightParen = savedRightParen;
					}
					else
					{
						MλMatched(cursor.c.Value);
						arrayRightParen = cursor.c.Value;
					}
				}
				cursor.c.SyncParent();
				return CreateArrayDefinition(arrayStart.Value2, arrayOfKeyword, arrayLeftParen, arrayDataType, arrayNotKeyword, arrayNullKeyword, arrayRightParen);
			}
		}
		// Null tells TypeDefinition that neither form matched; it then tries IS in place of AS, or
		// gives up.
		cursor.c.Reset(rootIndex);
		return null;
	}
}
