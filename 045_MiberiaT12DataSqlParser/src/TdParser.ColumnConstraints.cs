/*
 * Parses column-level clauses for this SQL dialect: null and not-null markers, WITH SCHEMA,
 * VALIDTIME or TRANSACTIONTIME, column constraints and column definition options. Each rule
 * allocates a cursor over its input fragment and steps through tokens, reporting each token test
 * through MλMatched or MλFailed. A nested rule runs on a fragment taken right after Save. If it
 * fails, Rollback undoes it; if it succeeds, Sync then Commit keep its progress. A rule that
 * succeeds calls SyncParent and returns a node from a Create method. When every alternative fails,
 * the rule calls Reset(rootIndex) and returns null, except that ColumnConstraint and
 * ColumnDefinitionOption hand the whole input to the base rule.
 */
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
namespace Miberia.T12Data.Sql.Parser {
	public partial class TdParser
	: global::Miberia.AnsiSql.Parser.SqlParser
	{
		/// <summary>
		/// Tries three shapes in order, each ending in NULL: a circumflex then NULL, NOT then NULL,
		/// and a bare NULL read again from the saved start with a null prefix.
		/// </summary>
		protected virtual global::Miberia.T12Data.Sql.Ast.TdNotNullAttribute NotNull(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			global::Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
			cursor = default(global::Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			// Bit 1 is set once the NOT alternative has been tried. Bit 2 is set once the bare
			// NULL alternative from the saved start has been entered, so a failure after that ends
			// the rule.
			uint flags = 0u;
			int rootIndex = 0;
			global::Zenletia.Parsers.Coco.Token prefix = null;
			global::Zenletia.Parsers.Coco.Token nullToken = null;
			// Holds the prefix as it was at the saved start, so a retry can drop a circumflex or
			// NOT picked up by an earlier alternative.
			global::Zenletia.Parsers.Coco.Token savedPrefix = prefix;
			bool checkNull = false;
			// Tells the loop whether to return to the saved start before the next alternative. It
			// is false only when the first token was not a circumflex, so the NOT test can look at
			// that same token without reading it again.
			bool restore = true;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				// Marks the position before the first token, which every later alternative
				// restarts from.
				cursor.c.Save();
				// On empty input only the bare NULL alternative is left. It fails on MoveNext,
				// takes the Rollback branch and returns null.
				if (!cursor.c.MoveNext())
				{
					cursor.c.Restore();
					flags |= 2u;
					checkNull = true;
				}
				else
				{
					flags &= ~2u;
					savedPrefix = prefix;
					flags &= ~1u;
					bool isCircumflex = cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._CIRCUMFLEX, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
					if (!isCircumflex)
					{
						MλFailed(cursor.c.Value);
						restore = false;
					}
					else
					{
						MλMatched(cursor.c.Value);
						prefix = cursor.c.Value;
						checkNull = true;
					}
				}
			}
			// Worked example for "NOT NULL": the circumflex test fails and leaves restore false,
			// bit 1 is set, NOT matches and becomes the prefix, and MoveNext then reads NULL,
			// giving CreateNotNull(NOT, NULL). For a lone "NULL", the circumflex and NOT tests
			// both fail, bit 2 is set, the cursor is restored, and NULL matches with a null
			// prefix.
			while (true)
			{
				if (checkNull)
				{
					if (cursor.c.MoveNext())
					{
						bool isNull = cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._NULL, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
						if (!isNull)
						{
							MλFailed(cursor.c.Value);
						}
						else
						{
							MλMatched(cursor.c.Value);
							nullToken = cursor.c.Value;
							cursor.c.SyncParent();
							return CreateNotNull(prefix, nullToken);
						}
					}
					// A failed or missing NULL forces a return to the saved start before the next
					// alternative.
					restore = true;
				}
				if (restore)
				{
					// The bare NULL alternative has already failed, so no alternative is left.
					if ((flags & 2u) != 0u)
					{
						cursor.c.Rollback();
						break;
					}
					cursor.c.Restore();
				}
				checkNull = true;
				if ((flags & 1u) == 0u)
				{
					flags |= 1u;
					// This test reads the cursor's current Value without calling MoveNext, so it
					// checks whatever token the cursor holds at this point.
					bool isNot = cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._NOT, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
					if (isNot)
					{
						MλMatched(cursor.c.Value);
						prefix = cursor.c.Value;
						continue;
					}
					MλFailed(cursor.c.Value);
				}
				if ((flags & 2u) == 0u)
				{
					flags |= 2u;
					cursor.c.Restore();
					// Clears any prefix set by a failed alternative, so a bare NULL is built with
					// the saved (null) prefix.
					prefix = savedPrefix;
					continue;
				}
				cursor.c.Rollback();
				break;
			}
			// Leaves the caller's fragment at its starting index when nothing matched.
			cursor.c.Reset(rootIndex);
			return null;
		}
		/// <summary>
		/// Matches the fixed sequence WITH, SCHEMA, then a Name. A failure at any step drops
		/// through to Reset and returns null.
		/// </summary>
		protected virtual global::Miberia.T12Data.Sql.Ast.TdWithSchemaAttribute WithSchemaAttribute(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			global::Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
			cursor = default(global::Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int rootIndex = 0;
			global::Zenletia.Parsers.Coco.Token withToken = null;
			global::Zenletia.Parsers.Coco.Token schemaToken = null;
			global::Miberia.AnsiSql.AST.SqlName name = null;
			global::Miberia.AnsiSql.AST.SqlName schemaName = null;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					bool isWith = cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._WITH, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
					if (!isWith)
					{
						MλFailed(cursor.c.Value);
					}
					else
					{
						MλMatched(cursor.c.Value);
						withToken = cursor.c.Value;
						if (cursor.c.MoveNext())
						{
							bool isSchema = cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._SCHEMA, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
							if (!isSchema)
							{
								MλFailed(cursor.c.Value);
							}
							else
							{
								MλMatched(cursor.c.Value);
								schemaToken = cursor.c.Value;
								// Save lets a failed Name parse be undone with Rollback. A
								// successful parse is kept by Sync then Commit.
								cursor.c.Save();
								global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
								name = Name(ref fragment);
								if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlName>(name))
								{
									cursor.c.Rollback();
								}
								else
								{
									cursor.c.Sync();
									cursor.c.Commit();
									schemaName = name;
									cursor.c.SyncParent();
									return CreateWithSchemaAttribute(withToken, schemaToken, schemaName);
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
		/// Requires a full NotNull match followed by a comma. For example, "NOT NULL ," builds a
		/// node, while "NOT NULL )" fails at the comma and resets, so the caller sees nothing
		/// consumed. Because NotNull also accepts a bare NULL, "NULL ," matches too.
		/// </summary>
		protected virtual global::Miberia.T12Data.Sql.Ast.TdConstraintNotNull ConstraintNotNull(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			global::Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
			cursor = default(global::Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int rootIndex = 0;
			global::Miberia.T12Data.Sql.Ast.TdNotNullAttribute notNullResult = null;
			global::Miberia.T12Data.Sql.Ast.TdNotNullAttribute notNull = null;
			global::Zenletia.Parsers.Coco.Token comma = null;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
				notNullResult = NotNull(in fragment);
				if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.T12Data.Sql.Ast.TdNotNullAttribute>(notNullResult))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					notNull = notNullResult;
					// The comma test runs only after the NotNull progress has been committed. A
					// missing comma still falls through to Reset(rootIndex), which discards that
					// progress.
					if (cursor.c.MoveNext())
					{
						bool isComma = cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._COMMA, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
						if (!isComma)
						{
							MλFailed(cursor.c.Value);
						}
						else
						{
							MλMatched(cursor.c.Value);
							comma = cursor.c.Value;
							cursor.c.SyncParent();
							return CreateConstraintNotNull(notNull, comma);
						}
					}
				}
			}
			cursor.c.Reset(rootIndex);
			return null;
		}
		/// <summary>
		/// Two single-token alternatives, tried in order, that build different nodes.
		/// </summary>
		protected virtual global::Miberia.T12Data.Sql.Ast.TdValidOrTransactionTime ValidOrTransactionTime(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			global::Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
			cursor = default(global::Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int rootIndex = 0;
			global::Zenletia.Parsers.Coco.Token validTime = null;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					bool isValidTime = cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._VALIDTIME, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
					if (!isValidTime)
					{
						MλFailed(cursor.c.Value);
					}
					else
					{
						MλMatched(cursor.c.Value);
						validTime = cursor.c.Value;
						cursor.c.SyncParent();
						return CreateValidTime(validTime);
					}
				}
			}
			// Reset, and the fresh allocation from s, make the second alternative start at the
			// same first token as the first one.
			cursor.c.Reset(rootIndex);
			global::Zenletia.Parsers.Coco.Token transactionTime = null;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					bool isTransactionTime = cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._TRANSACTIONTIME, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
					if (!isTransactionTime)
					{
						MλFailed(cursor.c.Value);
					}
					else
					{
						MλMatched(cursor.c.Value);
						transactionTime = cursor.c.Value;
						cursor.c.SyncParent();
						return CreateTransactionTime(transactionTime);
					}
				}
			}
			cursor.c.Reset(rootIndex);
			return null;
		}
		/// <summary>
		/// Tries the dialect's T12ColumnConstraint twice: first with a parsed
		/// ConstraintNameDefinition, then with the name definition cleared and the cursor back at
		/// the start. If both attempts fail, the whole input goes to the base ANSI rule.
		/// </summary>
		protected override global::Miberia.AnsiSql.AST.SqlColumnConstraint ColumnConstraint(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			global::Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
			cursor = default(global::Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			uint flags = 0u;
			int rootIndex = 0;
			global::Miberia.AnsiSql.AST.SqlConstraintNameDefinition cndef = null;
			global::Miberia.AnsiSql.AST.SqlConstraintNameDefinition nameDefinition = null;
			global::Miberia.AnsiSql.AST.SqlColumnConstraint constraint = null;
			global::Miberia.AnsiSql.AST.SqlColumnConstraint result = null;
			global::Miberia.AnsiSql.AST.SqlConstraintNameDefinition savedNameDefinition = nameDefinition;
			global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> fragment;
			bool tryConstraint = false;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				// This outer Save is the restart point for the attempt without a name definition.
				cursor.c.Save();
				flags &= ~1u;
				savedNameDefinition = nameDefinition;
				// This inner Save wraps only the optional name definition, so its Rollback does
				// not touch the outer restart point.
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				cndef = ConstraintNameDefinition(ref fragment);
				if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlConstraintNameDefinition>(cndef))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					nameDefinition = cndef;
					tryConstraint = true;
				}
			}
			while (true)
			{
				if (tryConstraint)
				{
					cursor.c.Save();
					fragment = cursor.c.CreateFragment();
					constraint = T12ColumnConstraint(nameDefinition, in fragment);
					if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlColumnConstraint>(constraint))
					{
						cursor.c.Rollback();
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						result = constraint;
						cursor.c.SyncParent();
						return result;
					}
				}
				// Runs once: it restores to the outer save point and clears the name definition
				// before the second T12ColumnConstraint attempt.
				if ((flags & 1u) == 0u)
				{
					flags |= 1u;
					cursor.c.Restore();
					nameDefinition = savedNameDefinition;
					tryConstraint = true;
					continue;
				}
				// Both attempts failed. Rollback and Reset return the cursor to where it started
				// before the base rule runs on the original fragment.
				cursor.c.Rollback();
				cursor.c.Reset(rootIndex);
				break;
			}
			return base.ColumnConstraint(in s);
		}
		/// <summary>
		/// Uses the same state machine as NotNull (circumflex then NULL, NOT then NULL, then bare
		/// NULL), but builds the node with the caller's constraint name definition. This override
		/// returns null on failure instead of calling the base rule.
		/// </summary>
		protected override global::Miberia.AnsiSql.AST.SqlNullColumnConstraint NullColumnConstraint(global::Miberia.AnsiSql.AST.SqlConstraintNameDefinition cndef, in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			global::Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
			cursor = default(global::Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			uint flags = 0u;
			int rootIndex = 0;
			global::Zenletia.Parsers.Coco.Token prefix = null;
			global::Zenletia.Parsers.Coco.Token nullToken = null;
			global::Zenletia.Parsers.Coco.Token savedPrefix = prefix;
			bool checkNull = false;
			bool restore = true;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				// Empty input leaves only the bare NULL alternative. That alternative fails when
				// it tries to read NULL and returns null.
				if (!cursor.c.MoveNext())
				{
					cursor.c.Restore();
					flags |= 2u;
					checkNull = true;
				}
				else
				{
					flags &= ~2u;
					savedPrefix = prefix;
					flags &= ~1u;
					bool isCircumflex = cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._CIRCUMFLEX, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
					// Keeps the token just read, so the NOT test in the loop checks it without
					// rereading.
					if (!isCircumflex)
					{
						MλFailed(cursor.c.Value);
						restore = false;
					}
					else
					{
						MλMatched(cursor.c.Value);
						prefix = cursor.c.Value;
						checkNull = true;
					}
				}
			}
			// Worked example for "^ NULL": the circumflex matches and becomes the prefix, MoveNext
			// reads NULL, and the result is CreateNullColumnConstraint(cndef, ^, NULL).
			while (true)
			{
				if (checkNull)
				{
					if (cursor.c.MoveNext())
					{
						bool isNull = cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._NULL, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
						if (!isNull)
						{
							MλFailed(cursor.c.Value);
						}
						else
						{
							MλMatched(cursor.c.Value);
							nullToken = cursor.c.Value;
							cursor.c.SyncParent();
							return CreateNullColumnConstraint(cndef, prefix, nullToken);
						}
					}
					// A failed or missing NULL forces a return to the saved start before the next
					// alternative is tried.
					restore = true;
				}
				if (restore)
				{
					// The bare NULL alternative has already failed, so the rule gives up.
					if ((flags & 2u) != 0u)
					{
						cursor.c.Rollback();
						break;
					}
					cursor.c.Restore();
				}
				checkNull = true;
				if ((flags & 1u) == 0u)
				{
					flags |= 1u;
					// Checks the current token without advancing.
					bool isNot = cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._NOT, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
					if (isNot)
					{
						MλMatched(cursor.c.Value);
						prefix = cursor.c.Value;
						continue;
					}
					MλFailed(cursor.c.Value);
				}
				if ((flags & 2u) == 0u)
				{
					flags |= 2u;
					cursor.c.Restore();
					// Drops any prefix picked up by an earlier alternative.
					prefix = savedPrefix;
					continue;
				}
				cursor.c.Rollback();
				break;
			}
			cursor.c.Reset(rootIndex);
			return null;
		}
		/// <summary>
		/// Tries a DataTypeAttribute first, then AS followed by a Name. If neither matches, the
		/// input goes to the base ANSI option rule.
		/// </summary>
		protected override global::Miberia.AnsiSql.AST.ISqlColumnDefinitionOption ColumnDefinitionOption(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			global::Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
			cursor = default(global::Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int rootIndex = 0;
			global::Miberia.T12Data.Sql.Ast.TdDataTypeAttribute dataTypeResult = null;
			global::Miberia.T12Data.Sql.Ast.TdDataTypeAttribute dataTypeAttribute = null;
			global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> fragment;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				dataTypeResult = DataTypeAttribute(in fragment);
				if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.T12Data.Sql.Ast.TdDataTypeAttribute>(dataTypeResult))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					dataTypeAttribute = dataTypeResult;
					cursor.c.SyncParent();
					return dataTypeAttribute;
				}
			}
			// Returns the fragment to its starting index so the AS alternative reads from the same
			// first token.
			cursor.c.Reset(rootIndex);
			global::Zenletia.Parsers.Coco.Token asToken = null;
			global::Miberia.AnsiSql.AST.SqlName nameResult = null;
			global::Miberia.AnsiSql.AST.SqlName name = null;
			global::Miberia.T12Data.Sql.Ast.TdAsClause asClauseResult = null;
			global::Miberia.T12Data.Sql.Ast.TdAsClause asClause = null;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					bool isAs = cursor.c.Value is not null && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._AS, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
					if (!isAs)
					{
						MλFailed(cursor.c.Value);
					}
					else
					{
						MλMatched(cursor.c.Value);
						asToken = cursor.c.Value;
						cursor.c.Save();
						fragment = cursor.c.CreateFragment();
						nameResult = Name(ref fragment);
						if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlName>(nameResult))
						{
							cursor.c.Rollback();
						}
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							name = nameResult;
							// The factory result is itself tested with MλIsFail. If it reports
							// failure, the committed AS and Name tokens are discarded by the Reset
							// below before the base rule runs.
							asClauseResult = CreateAsClause(asToken, name, null);
							if (!global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.T12Data.Sql.Ast.TdAsClause>(asClauseResult))
							{
								asClause = asClauseResult;
								cursor.c.SyncParent();
								return asClause;
							}
						}
					}
				}
			}
			// Both dialect alternatives failed, so the base rule gets the original fragment.
			cursor.c.Reset(rootIndex);
			return base.ColumnDefinitionOption(in s);
		}
	}
}
