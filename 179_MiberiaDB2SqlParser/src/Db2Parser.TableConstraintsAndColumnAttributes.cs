/*
 * Parses the DB2-specific parts of table definitions: table constraints, CHECK constraints with an
 * optional functional dependency, the SUMMARY table scope, GENERATED clauses, COLUMN ATTRIBUTES,
 * and the IDENTITY and DEFAULTS options of a LIKE clause. It does this by overriding or adding
 * rules on the ANSI SQL parser. Every rule gets a cursor from its input fragment with MλAlloc and
 * matches keyword tokens one by one with MλMatch. It hands each sub-rule a child fragment from
 * CreateFragment, then calls Sync and Commit when the sub-rule succeeds or Rollback when MλIsFail
 * reports failure. A successful rule calls SyncParent and builds its node with a Create factory; a
 * failing one calls Reset with its root index and returns null or passes the same fragment to the
 * base rule. Optional parts are tried first and then retried without, and bits in a local uint
 * record which retries have been spent.
 */
using global::Miberia.AnsiSql.AST;
using global::Miberia.DB2.Sql.Ast;
using global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using global::Zenletia.Matchine.Runtime.Collections;


namespace  Miberia.DB2.Sql.Parser
{
	public partial class Db2Parser : global::Miberia.AnsiSql.Parser.SqlParser
	{
		/// <summary>
		/// Matches CHECK ( [search condition] [functional dependency] ). It tries both optional
		/// parts first, then drops the dependency, then drops the search condition and attempts the
		/// dependency again. It returns null when CHECK or ( is missing, or when no combination is
		/// followed by ).
		/// </summary>
		protected override SqlCheckConstraintDefinition CheckConstraintDefinition(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
		{
			global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
			// Flag bits: value 1 is set once the attempt that drops the functional dependency has
			// been spent, and value 2 once the attempt that drops the search condition has been
			// spent. A set bit stops that retry from running again.
			uint num = 0U;
			int rootIndex = 0;
			global::Zenletia.Parsers.Coco.Token token = null;
			global::Zenletia.Parsers.Coco.Token token2 = null;
			SqlSearchCondition sqlSearchCondition = null;
			global::Miberia.DB2.Sql.Ast.Db2FunctionalDependency db2FunctionalDependency = null;
			global::Zenletia.Parsers.Coco.Token tOk = null;
			// rHS and rHS2 keep the values the dependency and the search condition had before each
			// was tried, so a retry that skips the part can put the value back; both are null
			// here.
			global::Miberia.DB2.Sql.Ast.Db2FunctionalDependency rHS = db2FunctionalDependency;
			SqlSearchCondition rHS2 = sqlSearchCondition;
			// 0: parse the functional dependency, 1: retry without it, 2: retry without the search condition
			int resumePoint;
			if (!s.MλAlloc(ref c))
			{
				resumePoint = 1;
			}
			else
			{
				rootIndex = c.c.RootIndex;
				if (!c.c.MoveNext())
				{
					c.c.Reset(rootIndex);
					return null;
				}
				// A null current token counts as no match, and MλFailed is reported for it just as
				// for a wrong keyword.
				bool matched = c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CHECK, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
				if (!matched)
				{
					MλFailed(c.c.Value);
					c.c.Reset(rootIndex);
					return null;
				}
				MλMatched(c.c.Value);
				token = c.c.Value;
				if (!c.c.MoveNext())
				{
					c.c.Reset(rootIndex);
					return null;
				}
				matched = c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
				if (!matched)
				{
					MλFailed(c.c.Value);
					c.c.Reset(rootIndex);
					return null;
				}
				MλMatched(c.c.Value);
				token2 = c.c.Value;
				// The outer Save pairs with the Restore in the retry without a search condition,
				// and clearing bit 2 makes that retry available. The inner Save brackets the
				// SearchCondition call and is closed by Rollback or Commit.
				c.c.Save();
				num &= 4294967293U;
				rHS2 = sqlSearchCondition;
				c.c.Save();
				global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s2 = c.c.CreateFragment();
				SqlSearchCondition sqlSearchCondition3 = SearchCondition(s2);
				// If the search condition fails, resumePoint 2 skips the dependency attempt and
				// goes straight to the retry that parses the dependency and ) without a search
				// condition.
				if (sqlSearchCondition3.MλIsFail())
				{
					c.c.Rollback();
					resumePoint = 2;
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					sqlSearchCondition = sqlSearchCondition3;
					resumePoint = 0;
				}
			}
			// Each pass makes one choice about the search condition. The first pass keeps whatever
			// SearchCondition produced; the second, entered once bit 2 is set, resets it to null
			// and retries the dependency and ) from just after (.
			while (true)
			{
				if (resumePoint != 2)
				{
					// tryClose means a ) may be looked for now. It becomes true after
					// FunctionalDependency succeeds or after a retry without it, and stays false
					// when the dependency just failed, so the inner loop goes directly to the
					// retry.
					bool tryClose = false;
					if (resumePoint == 0)
					{
						c.c.Save();
						num &= 4294967294U;
						rHS = db2FunctionalDependency;
						c.c.Save();
						global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> fragment = c.c.CreateFragment();
						global::Miberia.DB2.Sql.Ast.Db2FunctionalDependency db2FunctionalDependency3 = FunctionalDependency(fragment);
						if (db2FunctionalDependency3.MλIsFail())
						{
							c.c.Rollback();
						}
						else
						{
							c.c.Sync();
							c.c.Commit();
							db2FunctionalDependency = db2FunctionalDependency3;
							tryClose = true;
						}
					}
					// Example for CHECK ( a > 0 ): the search condition consumes a > 0 and
					// FunctionalDependency fails on ). Since bit 1 is clear, the position is
					// restored, the dependency is reset to null and ) then matches, giving a node
					// with a null dependency.
					while (true)
					{
						if (tryClose && c.c.MoveNext())
						{
							if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
							{
								MλMatched(c.c.Value);
								tOk = c.c.Value;
								c.c.SyncParent();
								return CreateCheckConstraintDefinition(token, token2, sqlSearchCondition, db2FunctionalDependency, tOk);
							}
							MλFailed(c.c.Value);
						}
						// Bit 1 is cleared each time resumePoint 0 starts a dependency attempt, so
						// the retry without the dependency is available once per search-condition
						// choice.
						if ((num & 1U) == 0U)
						{
							num |= 1U;
							c.c.Restore();
							db2FunctionalDependency = rHS;
							tryClose = true;
							continue;
						}
						// No ) followed under either dependency choice for this search condition,
						// so this level is closed and control falls through to the
						// search-condition retry.
						c.c.Rollback();
						break;
					}
				}
				if ((num & 2U) == 0U)
				{
					num |= 2U;
					c.c.Restore();
					sqlSearchCondition = rHS2;
					resumePoint = 0;
					continue;
				}
				// Every combination was tried without a closing ), so the rule fails and leaves
				// the cursor at its root index.
				c.c.Rollback();
				c.c.Reset(rootIndex);
				return null;
			}
		}
		
		/// <summary>
		/// Matches value DETERMINED BY value, with each value taken from FunctionalDependencyValue.
		/// Every step is required, and any failure falls through to the single Reset and null at
		/// the end, so no partial node is built.
		/// </summary>
		protected virtual Db2FunctionalDependency FunctionalDependency(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
		{
			global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
			int rootIndex = 0;
			global::Zenletia.Common.AST.Choice<SqlName, SqlColumnNameList> choice = default(global::Zenletia.Common.AST.Choice<SqlName, SqlColumnNameList>);
			global::Zenletia.Parsers.Coco.Token rHS = null;
			global::Zenletia.Parsers.Coco.Token rHS2 = null;
			global::Zenletia.Common.AST.Choice<SqlName, SqlColumnNameList> choice3 = default(global::Zenletia.Common.AST.Choice<SqlName, SqlColumnNameList>);
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				c.c.Save();
				global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> fragment = c.c.CreateFragment();
				global::Zenletia.Common.AST.Choice<SqlName, SqlColumnNameList> choice4 = FunctionalDependencyValue(fragment);
				if (choice4.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					choice = choice4;
					// A value is accepted only when HasValue1 or HasValue2 is set on its Choice;
					// the same test guards the right-hand value below.
					if ((choice.HasValue1 || choice.HasValue2) && c.c.MoveNext())
					{
						if (!(c.c.Value is not null && c.c.Value.MλMatch(Tokens._DETERMINED, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))))
						{
							MλFailed(c.c.Value);
						}
						else
						{
							MλMatched(c.c.Value);
							rHS = c.c.Value;
							if (c.c.MoveNext())
							{
								if (!(c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._BY, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))))
								{
									MλFailed(c.c.Value);
								}
								else
								{
									MλMatched(c.c.Value);
									rHS2 = c.c.Value;
									c.c.Save();
									global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> fragment2 = c.c.CreateFragment();
									global::Zenletia.Common.AST.Choice<SqlName, SqlColumnNameList> choice5 = FunctionalDependencyValue(fragment2);
									if (choice5.MλIsFail())
									{
										c.c.Rollback();
									}
									else
									{
										c.c.Sync();
										c.c.Commit();
										choice3 = choice5;
										if (choice3.HasValue1 || choice3.HasValue2)
										{
											c.c.SyncParent();
											return CreateFunctionalDependency(choice, rHS, rHS2, choice3);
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
		/// Ordered choice between a single Name and a ColumnNameList; the first that succeeds wins,
		/// so input that Name accepts never reaches ColumnNameList. Each result is returned as the
		/// matching side of the Choice. When neither matches, the cursor is reset and the default
		/// Choice is returned.
		/// </summary>
		protected virtual global::Zenletia.Common.AST.Choice<SqlName, SqlColumnNameList> FunctionalDependencyValue(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
		{
			global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
			int rootIndex = 0;
			SqlName sqlName = null;
			SqlName result = null;
			global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s2;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				c.c.Save();
				s2 = c.c.CreateFragment();
				SqlName sqlName2 = Name(s2);
				if (sqlName2.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					sqlName = sqlName2;
					result = sqlName;
					c.c.SyncParent();
					return result;
				}
			}
			// The reset makes ColumnNameList start from the same token that Name did.
			c.c.Reset(rootIndex);
			SqlColumnNameList sqlColumnNameList = null;
			SqlColumnNameList result2 = null;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				c.c.Save();
				s2 = c.c.CreateFragment();
				SqlColumnNameList sqlColumnNameList2 = ColumnNameList(s2);
				if (sqlColumnNameList2.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					sqlColumnNameList = sqlColumnNameList2;
					result2 = sqlColumnNameList;
					c.c.SyncParent();
					return result2;
				}
			}
			c.c.Reset(rootIndex);
			return default(global::Zenletia.Common.AST.Choice<SqlName, SqlColumnNameList>);
		}		
		/// <summary>
		/// Tries UniqueConstraintDefinition, then ReferentialConstraintDefinition, then
		/// CheckConstraintDefinition. Each attempt restarts from the root index after a Reset, and
		/// the first success is returned. Null means none matched, and no base rule is consulted
		/// here.
		/// </summary>
		protected override SqlTableConstraint TableConstraint(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
		{
			global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
			int rootIndex = 0;
			SqlTableConstraint sqlTableConstraint = null;
			SqlTableConstraint result = null;
			global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> fragment;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				SqlTableConstraint sqlTableConstraint2 = UniqueConstraintDefinition(fragment);
				if (sqlTableConstraint2.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					sqlTableConstraint = sqlTableConstraint2;
					result = sqlTableConstraint;
					c.c.SyncParent();
					return result;
				}
			}
			c.c.Reset(rootIndex);
			SqlReferentialConstraintDefinition sqlReferentialConstraintDefinition = null;
			SqlReferentialConstraintDefinition result2 = null;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				SqlReferentialConstraintDefinition sqlReferentialConstraintDefinition2 = ReferentialConstraintDefinition(fragment);
				if (sqlReferentialConstraintDefinition2.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					sqlReferentialConstraintDefinition = sqlReferentialConstraintDefinition2;
					result2 = sqlReferentialConstraintDefinition;
					c.c.SyncParent();
					return result2;
				}
			}
			c.c.Reset(rootIndex);
			SqlCheckConstraintDefinition sqlCheckConstraintDefinition = null;
			SqlCheckConstraintDefinition result3 = null;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				SqlCheckConstraintDefinition sqlCheckConstraintDefinition2 = CheckConstraintDefinition(fragment);
				if (sqlCheckConstraintDefinition2.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					sqlCheckConstraintDefinition = sqlCheckConstraintDefinition2;
					result3 = sqlCheckConstraintDefinition;
					c.c.SyncParent();
					return result3;
				}
			}
			c.c.Reset(rootIndex);
			return null;
		}
		
		/// <summary>
		/// Accepts the single keyword SUMMARY as a DB2 table scope. Any other token, or no token,
		/// resets the cursor and defers to base.TableScope with the same fragment, so the base
		/// parser's scopes remain available.
		/// </summary>
		protected override SqlTableScope TableScope(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
		{
			global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
			int rootIndex = 0;
			global::Zenletia.Parsers.Coco.Token token = null;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._SUMMARY, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
					{
						MλMatched(c.c.Value);
						token = c.c.Value;
						c.c.SyncParent();
						return CreateDb2TableScope(token);
					}
					MλFailed(c.c.Value);
				}
			}
			c.c.Reset(rootIndex);
			return base.TableScope(s);
		}
		
		/// <summary>
		/// Matches GENERATED [always-or-default] value. AlwaysOrDefault is tried first; if it
		/// fails, or GeneratedClauseValue fails after it, the position after GENERATED is restored.
		/// The value is then parsed without it, and null is passed for that part to
		/// CreateGeneratedClause.
		/// </summary>
		protected override SqlGeneratedClause GeneratedClause(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
		{
			global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
			uint num = 0U;
			int rootIndex = 0;
			global::Zenletia.Parsers.Coco.Token token = null;
			SqlAlwaysOrDefault sqlAlwaysOrDefault = null;
			SqlGeneratedClauseValue sqlGeneratedClauseValue = null;
			SqlGeneratedClauseValue result = null;
			SqlAlwaysOrDefault rHS = sqlAlwaysOrDefault;
			global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> fragment;
			bool parseValue = false;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				if (!c.c.MoveNext())
				{
					c.c.Reset(rootIndex);
					return null;
				}
				if (!(c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._GENERATED, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))))
				{
					MλFailed(c.c.Value);
					c.c.Reset(rootIndex);
					return null;
				}
				MλMatched(c.c.Value);
				token = c.c.Value;
				// The first Save pairs with the Restore in the retry without AlwaysOrDefault, and
				// clearing bit 1 makes that retry available. The second Save brackets the
				// AlwaysOrDefault call.
				c.c.Save();
				num &= 4294967294U;
				rHS = sqlAlwaysOrDefault;
				c.c.Save();
				fragment = c.c.CreateFragment();
				SqlAlwaysOrDefault sqlAlwaysOrDefault3 = AlwaysOrDefault(fragment);
				if (sqlAlwaysOrDefault3.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					sqlAlwaysOrDefault = sqlAlwaysOrDefault3;
					parseValue = true;
				}
			}
			while (true)
			{
				if (parseValue)
				{
					c.c.Save();
					fragment = c.c.CreateFragment();
					SqlGeneratedClauseValue sqlGeneratedClauseValue2 = GeneratedClauseValue(fragment);
					if (sqlGeneratedClauseValue2.MλIsFail())
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						sqlGeneratedClauseValue = sqlGeneratedClauseValue2;
						result = sqlGeneratedClauseValue;
						c.c.SyncParent();
						return CreateGeneratedClause(token, sqlAlwaysOrDefault, result);
					}
				}
				// Bit 1 allows exactly one retry without AlwaysOrDefault; a second failure of
				// GeneratedClauseValue rolls back, resets and returns null.
				if ((num & 1U) == 0U)
				{
					num |= 1U;
					c.c.Restore();
					sqlAlwaysOrDefault = rHS;
					parseValue = true;
					continue;
				}
				c.c.Rollback();
				c.c.Reset(rootIndex);
				return null;
			}
		}
		
		/// <summary>
		/// Requires COLUMN followed directly by ATTRIBUTES and builds the node from both tokens. A
		/// missing or different token at either step resets the cursor and returns null.
		/// LikeClauseOption calls it for the optional tail after IDENTITY.
		/// </summary>
		protected virtual Db2ColumnAttributes ColumnAttributes(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
		{
			global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
			int rootIndex = 0;
			global::Zenletia.Parsers.Coco.Token token = null;
			global::Zenletia.Parsers.Coco.Token token2 = null;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (!(c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._COLUMN, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))))
					{
						MλFailed(c.c.Value);
					}
					else
					{
						MλMatched(c.c.Value);
						token = c.c.Value;
						if (c.c.MoveNext())
						{
							if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ATTRIBUTES, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
							{
								MλMatched(c.c.Value);
								token2 = c.c.Value;
								c.c.SyncParent();
								return CreateColumnAttributes(token, token2);
							}
							MλFailed(c.c.Value);
						}
					}
				}
			}
			c.c.Reset(rootIndex);
			return null;
		}
		
		/// <summary>
		/// Tries two DB2 alternatives before the base rule: INCLUDING or EXCLUDING, then IDENTITY
		/// and optional COLUMN ATTRIBUTES; and INCLUDING or EXCLUDING, then optional COLUMN and
		/// DEFAULTS. Each alternative tests INCLUDING first and then EXCLUDING against the same
		/// token. If both alternatives fail, the cursor is reset and base.LikeClauseOption parses
		/// the fragment.
		/// </summary>
		protected override SqlTableLikeClauseOption LikeClauseOption(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
		{
			global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
			// Flag bits: value 2 marks the EXCLUDING attempt of the IDENTITY alternative as spent,
			// 4 the retry of DEFAULTS without COLUMN, and 8 the EXCLUDING attempt of the DEFAULTS
			// alternative.
			uint num = 0U;
			int rootIndex = 0;
			global::Zenletia.Parsers.Coco.Token tOk = null;
			global::Zenletia.Parsers.Coco.Token token = null;
			Db2ColumnAttributes db2ColumnAttributes = null;
			// c2 keeps the attribute value from before ColumnAttributes is tried, so a failed
			// attempt can put it back; it is null here.
			Db2ColumnAttributes c2 = db2ColumnAttributes;
			// When identityOption is true, CreateIdentityOption is called after this block instead
			// of trying the DEFAULTS alternative.
			bool identityOption = false;
			if (!s.MλAlloc(ref c))
			{
				c.c.Restore();
				db2ColumnAttributes = c2;
				identityOption = true;
			}
			else
			{
				rootIndex = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					c.c.Save();
					num &= 4294967293U;
					bool keywordMatched = c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._INCLUDING, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
					if (keywordMatched)
					{
						MλMatched(c.c.Value);
					}
					else
					{
						MλFailed(c.c.Value);
					}
					// Example for EXCLUDING IDENTITY: INCLUDING fails, so the first pass skips to
					// the bit-2 test. EXCLUDING then matches the same current token, and the next
					// pass consumes IDENTITY.
					while (true)
					{
						if (keywordMatched)
						{
							// tOk keeps whichever of INCLUDING or EXCLUDING matched and is passed
							// to CreateIdentityOption.
							tOk = c.c.Value;
							bool identityMatched = false;
							if (c.c.MoveNext())
							{
								identityMatched = c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._IDENTITY, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
								if (!identityMatched)
								{
									MλFailed(c.c.Value);
								}
							}
							if (identityMatched)
							{
								MλMatched(c.c.Value);
								token = c.c.Value;
								// COLUMN ATTRIBUTES is optional: if it fails, the attempt is
								// rolled back and the attribute value is restored to null, but the
								// identity option is still accepted.
								c.c.Save();
								c2 = db2ColumnAttributes;
								c.c.Save();
								global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> fragment = c.c.CreateFragment();
								Db2ColumnAttributes db2ColumnAttributes3 = ColumnAttributes(fragment);
								if (db2ColumnAttributes3.MλIsFail())
								{
									c.c.Rollback();
									c.c.Restore();
									db2ColumnAttributes = c2;
								}
								else
								{
									c.c.Sync();
									c.c.Commit();
									db2ColumnAttributes = db2ColumnAttributes3;
								}
								identityOption = true;
								break;
							}
							// IDENTITY did not follow, so the saved keyword position is restored
							// before EXCLUDING is tested.
							c.c.Restore();
						}
						if ((num & 2U) == 0U)
						{
							num |= 2U;
							keywordMatched = c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EXCLUDING, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
							if (keywordMatched)
							{
								MλMatched(c.c.Value);
								continue;
							}
							MλFailed(c.c.Value);
						}
						c.c.Rollback();
						break;
					}
				}
				// Only a failed IDENTITY alternative resets to the root index, so the DEFAULTS
				// alternative starts from the same token.
				if (!identityOption)
				{
					c.c.Reset(rootIndex);
				}
			}
			if (identityOption)
			{
				c.c.SyncParent();
				return CreateIdentityOption(tOk, token, db2ColumnAttributes);
			}
			global::Zenletia.Parsers.Coco.Token tOk2 = null;
			global::Zenletia.Parsers.Coco.Token token2 = null;
			global::Zenletia.Parsers.Coco.Token token3 = null;
			global::Zenletia.Parsers.Coco.Token c3 = token2;
			// runAlternative becomes false when no first token can be read; that skips the
			// DEFAULTS loop and goes directly to the base rule.
			bool runAlternative = true;
			bool optionKeywordMatched = false;
			bool inDefaults = false;
			bool checkDefaults = false;
			if (!s.MλAlloc(ref c))
			{
				inDefaults = true;
			}
			else
			{
				rootIndex = c.c.RootIndex;
				if (!c.c.MoveNext())
				{
					runAlternative = false;
				}
				else
				{
					c.c.Save();
					// Clearing bit 8 makes the EXCLUDING attempt available for this alternative.
					num &= 4294967287U;
					optionKeywordMatched = c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._INCLUDING, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
					if (optionKeywordMatched)
					{
						MλMatched(c.c.Value);
					}
					else
					{
						MλFailed(c.c.Value);
					}
				}
			}
			while (runAlternative)
			{
				if (optionKeywordMatched)
				{
					// tOk2 keeps the matched keyword, and the Save after it is the point that the
					// retry without COLUMN restores to.
					tOk2 = c.c.Value;
					c.c.Save();
					inDefaults = true;
					checkDefaults = true;
					// With no token after the keyword, bit 4 is set at once so no retry without
					// COLUMN is made. The DEFAULTS test then finds no token and this keyword
					// fails.
					if (!c.c.MoveNext())
					{
						num |= 4U;
					}
					else
					{
						num &= 4294967291U;
						// c3 holds token2 from before this attempt, so the retry without COLUMN
						// can put it back.
						c3 = token2;
						if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._COLUMN, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
						{
							MλMatched(c.c.Value);
							token2 = c.c.Value;
						}
						else
						{
							MλFailed(c.c.Value);
							checkDefaults = false;
						}
					}
				}
				if (inDefaults)
				{
					while (true)
					{
						// Example for INCLUDING DEFAULTS: COLUMN fails on DEFAULTS, so
						// checkDefaults is false. Bit 4 is clear, so the position after INCLUDING
						// is restored and token2 reset; DEFAULTS then matches, giving a node with
						// a null COLUMN token.
						if (checkDefaults && c.c.MoveNext())
						{
							if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DEFAULTS, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
							{
								MλMatched(c.c.Value);
								token3 = c.c.Value;
								c.c.SyncParent();
								return CreateDefaultsOption(tOk2, token2, token3);
							}
							MλFailed(c.c.Value);
						}
						if ((num & 4U) == 0U)
						{
							c.c.Restore();
							num |= 4U;
							token2 = c3;
							checkDefaults = true;
							continue;
						}
						// DEFAULTS followed neither with nor without COLUMN; the Restore returns
						// to the keyword so EXCLUDING can be tested against it.
						c.c.Rollback();
						c.c.Restore();
						break;
					}
				}
				// When INCLUDING did not match at all, inDefaults is false and control comes
				// straight here to try EXCLUDING on the same token.
				if ((num & 8U) == 0U)
				{
					num |= 8U;
					optionKeywordMatched = c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EXCLUDING, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
					if (optionKeywordMatched)
					{
						MλMatched(c.c.Value);
						continue;
					}
					MλFailed(c.c.Value);
				}
				c.c.Rollback();
				break;
			}
			// Neither DB2 alternative matched, so the cursor is reset and the base parser's rule
			// receives the same fragment s.
			c.c.Reset(rootIndex);
			return base.LikeClauseOption(s);
		}		
	}
}
