/*
 * Recognises dialect-specific grammar pieces on top of the SqlParser base: LIKE-style operators,
 * ALTER SCHEMA statements and their actions, NOT VALID after a table constraint, operator classes,
 * and index element and CREATE INDEX options. Every rule allocates its own cursor on the fragment
 * it is given with MλAlloc, and returns either a built AST node or null after resetting to its
 * root index. A sub-rule is run on a child fragment from CreateFragment after a Save. A failure is
 * undone with Rollback; a success is kept with Sync and Commit, and SyncParent is called before a
 * result is returned. Choice rules try alternatives in a fixed order, and the two override rules
 * fall back to the base class last.
 */
namespace Miberia.Pg.Sql.Parser
{
	using Zenletia.Matchine.Runtime;
	using Zenletia.Matchine.Runtime.Matcher;
	using Zenletia.Matchine.Runtime.Collections;
	using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
	using Zenletia.Parsers.Coco;
	using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;

	using Miberia.Pg.Sql.Ast;
	using Miberia.AnsiSql.AST;
	using Miberia.AnsiSql.Parser;

	using AnsiSqlTokens = Miberia.AnsiSql.Parser.Tokens;

	public partial class PgParser : SqlParser
	{
		/// <summary>
		/// Reports each single-token test to MλMatched or MλFailed and passes the result through,
		/// so a test can sit inline in an if condition and still be reported.
		/// </summary>
		private bool ReportMatch(Token value, bool matched)
		{
			if (matched)
				this.MλMatched(value);
			else
				this.MλFailed(value);
			return matched;
		}

		/// <summary>
		/// Reads exactly one token and accepts it if it is any of four operator kinds, tested in
		/// the order LIKEOP, ILIKEOP, NOTLIKEOP, NOTILIKEOP; ToLikeOperator turns the token into
		/// the node. No token, or a token of another kind, yields null.
		/// </summary>
		protected virtual PgLikeOperator LikeOperator(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			bool allocated = s.MλAlloc(ref cursor);
			if (allocated)
			{
				rootIndex = cursor.c.RootIndex;
				if (!cursor.c.MoveNext())
				{
					cursor.c.Reset(rootIndex);
					return null;
				}
				cursor.c.Save();
			}
			else
			{
				cursor.c.Reset(rootIndex);
				return null;
			}

			bool matched = false;
			if (allocated)
				matched = this.ReportMatch(cursor.c.Value, !(cursor.c.Value is null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._LIKEOP, this, default(RObjectType)));
			// Each later test runs only if the earlier ones failed, and all of them test the same
			// token, so a non-matching token is reported as failed four times.
			if (!matched)
				matched = this.ReportMatch(cursor.c.Value, !(cursor.c.Value is null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._ILIKEOP, this, default(RObjectType)));
			if (!matched)
				matched = this.ReportMatch(cursor.c.Value, !(cursor.c.Value is null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._NOTLIKEOP, this, default(RObjectType)));
			if (!matched)
				matched = this.ReportMatch(cursor.c.Value, !(cursor.c.Value is null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._NOTILIKEOP, this, default(RObjectType)));

			if (!matched)
			{
				cursor.c.Rollback();
				cursor.c.Reset(rootIndex);
				return null;
			}

			Token token = cursor.c.Value;
			cursor.c.SyncParent();
			return this.ToLikeOperator(token);
		}

		/// <summary>
		/// The caller has already read the ALTER keyword and passes it in as tkalter; this reads
		/// SCHEMA, a name, then one action from AlterCommonAction. A missing part falls through to
		/// the shared reset, so no partial statement is built.
		/// </summary>
		protected virtual PgAlterSchemaStatement AlterSchemaStatement(Token tkalter, in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (this.ReportMatch(cursor.c.Value, !(cursor.c.Value is null) && cursor.c.Value.MλMatch<RObjectType>(AnsiSqlTokens._SCHEMA, this, default(RObjectType))))
					{
						Token schema = cursor.c.Value;
						cursor.c.Save();
						Fragment<Token> fragment = cursor.c.CreateFragment();
						SqlName schemaname = this.Name(in fragment);
						if (MatcherOps.MλIsFail(schemaname))
						{
							cursor.c.Rollback();
						}
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							cursor.c.Save();
							fragment = cursor.c.CreateFragment();
							ISqlAlterStatementAction action = this.AlterCommonAction(in fragment);
							if (MatcherOps.MλIsFail(action))
							{
								cursor.c.Rollback();
							}
							else
							{
								cursor.c.Sync();
								cursor.c.Commit();
								cursor.c.SyncParent();
								return this.CreateAlterSchemaStatement(tkalter, schema, schemaname, action);
							}
						}
					}
				}
			}
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Ordered choice between a rename action and an owner-to action. Each alternative
		/// allocates again from the same fragment s after a Reset, so both start at the same token;
		/// rename wins if both could match, and null means neither did.
		/// </summary>
		protected virtual ISqlAlterStatementAction AlterCommonAction(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Fragment<Token> fragment;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				SqlAlterTableRename rename = this.AlterTableRename(in fragment);
				if (MatcherOps.MλIsFail(rename))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return rename;
				}
			}
			cursor.c.Reset(rootIndex);

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				PgAlterTableOwnerTo ownerTo = this.AlterTableOwnerTo(in fragment);
				if (MatcherOps.MλIsFail(ownerTo))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return ownerTo;
				}
			}
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Requires a table constraint definition, then tries an optional NOT VALID; if the
		/// constraint fails, null is returned. Two Saves are taken before the optional part:
		/// Rollback pairs with the inner one when NotValid fails, and Restore pairs with the outer
		/// one at the end.
		/// </summary>
		protected override SqlAddColumnElement AddColumnTableConstraintDefinition(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int insertionPoint1 = 0;
			SqlTableConstraintDefinition def = null;
			PgNotValid optVaultNotValid = null;
			if (s.MλAlloc(ref c))
			{
				insertionPoint1 = c.c.RootIndex;
				c.c.Save();
				Fragment<Token> fragment = c.c.CreateFragment();
				SqlTableConstraintDefinition p1 = this.TableConstraintDefinition(in fragment);
				if (MatcherOps.MλIsFail(p1))
				{
					c.c.Rollback();
					c.c.Reset(insertionPoint1);
					return null;
				}
				c.c.Sync();
				c.c.Commit();
				def = p1;
				c.c.Save();
				c.c.Save();
				fragment = c.c.CreateFragment();
				PgNotValid p2 = this.NotValid(in fragment);
				if (!MatcherOps.MλIsFail(p2))
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return this.CreateAddColumnTableConstraint(def, p2);
				}
				c.c.Rollback();
			}
			// Reached when NotValid did not match or no cursor was allocated; optVaultNotValid is
			// never assigned, so the node gets null for it.
			c.c.Restore();
			c.c.SyncParent();
			return this.CreateAddColumnTableConstraint(def, optVaultNotValid);
		}

		/// <summary>
		/// Matches exactly two consecutive tokens, NOT then VALID, and builds the node from both;
		/// any other pair, or fewer than two tokens, gives null.
		/// </summary>
		protected virtual PgNotValid NotValid(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (this.ReportMatch(cursor.c.Value, !(cursor.c.Value is null) && cursor.c.Value.MλMatch<RObjectType>(AnsiSqlTokens._NOT, this, default(RObjectType))))
					{
						Token not = cursor.c.Value;
						if (cursor.c.MoveNext())
						{
							if (this.ReportMatch(cursor.c.Value, !(cursor.c.Value is null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._VALID, this, default(RObjectType))))
							{
								Token valid = cursor.c.Value;
								cursor.c.SyncParent();
								return this.CreateNotValid(not, valid);
							}
						}
					}
				}
			}
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// A required name followed by an optional argument list, using the same double Save as
		/// AddColumnTableConstraintDefinition; without an argument list, CreateOpClass receives
		/// null for it.
		/// </summary>
		protected virtual PgOpClass OpClass(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			SqlName name = null;
			SqlArgumentList optVaultArgumentList = null;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				Fragment<Token> fragment = cursor.c.CreateFragment();
				SqlName p1 = this.Name(in fragment);
				if (MatcherOps.MλIsFail(p1))
				{
					cursor.c.Rollback();
					cursor.c.Reset(rootIndex);
					return null;
				}
				cursor.c.Sync();
				cursor.c.Commit();
				name = p1;
				cursor.c.Save();
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				SqlArgumentList p2 = this.ArgumentList(in fragment);
				if (!MatcherOps.MλIsFail(p2))
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return this.CreateOpClass(name, p2);
				}
				cursor.c.Rollback();
			}
			cursor.c.Restore();
			cursor.c.SyncParent();
			return this.CreateOpClass(name, optVaultArgumentList);
		}

		/// <summary>
		/// Tries a collation, then NullsFirstLast, then an operator class, each from the start of
		/// s, and only then the base class options with the original fragment. The order decides
		/// which node an input becomes when several rules accept it.
		/// </summary>
		protected override ISqlIndexElementOption IndexElementOption(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Fragment<Token> fragment;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				SqlCollate collate = this.Collate(in fragment);
				if (MatcherOps.MλIsFail(collate))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return collate;
				}
			}
			cursor.c.Reset(rootIndex);

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				SqlNullsFirstLast nullsFirstLast = this.NullsFirstLast(in fragment);
				if (MatcherOps.MλIsFail(nullsFirstLast))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return nullsFirstLast;
				}
			}
			cursor.c.Reset(rootIndex);

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				PgOpClass opClass = this.OpClass(in fragment);
				if (MatcherOps.MλIsFail(opClass))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return opClass;
				}
			}
			cursor.c.Reset(rootIndex);
			return base.IndexElementOption(in s);
		}

		/// <summary>
		/// Tries five options in order: WithViewParameters, TableSpace, WhereClause,
		/// NullsDistinctOption, IncludeParameter. The first success is returned. If none matches, s
		/// goes to base.CreateIndexOption, so these options take precedence over any base option
		/// accepting the same tokens.
		/// </summary>
		protected override ISqlCreateIndexOption CreateIndexOption(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int insertionPoint1 = 0;
			Fragment<Token> s1;
			if (s.MλAlloc(ref c))
			{
				insertionPoint1 = c.c.RootIndex;
				c.c.Save();
				s1 = c.c.CreateFragment();
				PgWithViewParameters def = this.WithViewParameters(in s1);
				if (MatcherOps.MλIsFail(def))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return def;
				}
			}
			c.c.Reset(insertionPoint1);

			if (s.MλAlloc(ref c))
			{
				insertionPoint1 = c.c.RootIndex;
				c.c.Save();
				s1 = c.c.CreateFragment();
				PgTableSpace pgTableSpace = this.TableSpace(in s1);
				if (MatcherOps.MλIsFail(pgTableSpace))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return pgTableSpace;
				}
			}
			c.c.Reset(insertionPoint1);

			if (s.MλAlloc(ref c))
			{
				insertionPoint1 = c.c.RootIndex;
				c.c.Save();
				s1 = c.c.CreateFragment();
				SqlWhereClause sqlWhereClause = this.WhereClause(in s1);
				if (MatcherOps.MλIsFail(sqlWhereClause))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return sqlWhereClause;
				}
			}
			c.c.Reset(insertionPoint1);

			if (s.MλAlloc(ref c))
			{
				insertionPoint1 = c.c.RootIndex;
				c.c.Save();
				s1 = c.c.CreateFragment();
				PgNullsDistinctOption def1 = this.NullsDistinctOption(in s1);
				if (MatcherOps.MλIsFail(def1))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return def1;
				}
			}
			c.c.Reset(insertionPoint1);

			if (s.MλAlloc(ref c))
			{
				insertionPoint1 = c.c.RootIndex;
				c.c.Save();
				s1 = c.c.CreateFragment();
				PgIncludeParameter includeOpt = this.IncludeParameter(in s1);
				if (MatcherOps.MλIsFail(includeOpt))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return includeOpt;
				}
			}
			c.c.Reset(insertionPoint1);
			return base.CreateIndexOption(in s);
		}

		/// <summary>
		/// Accepts NULLS DISTINCT or NULLS NOT DISTINCT, with notToken null for the first form. A
		/// token after NULLS that is not NOT leaves tryDistinct false, so the loop's first pass
		/// goes straight to Restore and reads that token again as DISTINCT.
		/// </summary>
		protected virtual PgNullsDistinctOption NullsDistinctOption(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Token nulls = null;
			Token notToken = null;
			bool notSkipped = false;
			bool tryDistinct = false;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (!cursor.c.MoveNext())
				{
					cursor.c.Reset(rootIndex);
					return null;
				}
				if (!this.ReportMatch(cursor.c.Value, !(cursor.c.Value is null) && cursor.c.Value.MλMatch<RObjectType>(AnsiSqlTokens._NULLS, this, default(RObjectType))))
				{
					cursor.c.Reset(rootIndex);
					return null;
				}
				nulls = cursor.c.Value;
				cursor.c.Save();
				// With no token after NULLS, both flags are set, so the loop makes one pass, finds
				// nothing to read and breaks to the null return.
				if (!cursor.c.MoveNext())
				{
					notSkipped = true;
					tryDistinct = true;
				}
				else if (this.ReportMatch(cursor.c.Value, !(cursor.c.Value is null) && cursor.c.Value.MλMatch<RObjectType>(AnsiSqlTokens._NOT, this, default(RObjectType))))
				{
					notToken = cursor.c.Value;
					tryDistinct = true;
				}
			}

			// Runs at most twice: once following the NOT branch, then, after Restore, once with
			// NOT treated as absent. Example: for NULLS NOT UNIQUE the first pass fails on UNIQUE,
			// the second tests NOT as DISTINCT and fails, so null is returned; for NULLS DISTINCT
			// the second pass succeeds.
			while (true)
			{
				if (tryDistinct && cursor.c.MoveNext())
				{
					if (this.ReportMatch(cursor.c.Value, !(cursor.c.Value is null) && cursor.c.Value.MλMatch<RObjectType>(AnsiSqlTokens._DISTINCT, this, default(RObjectType))))
					{
						Token distinct = cursor.c.Value;
						cursor.c.SyncParent();
						return this.CreateNullsDistinctOption(nulls, notToken, distinct);
					}
				}
				if (notSkipped)
					break;
				cursor.c.Restore();
				notSkipped = true;
				// Clearing notToken stops a NOT matched on the first pass from ending up in a node
				// built on the second.
				notToken = null;
				tryDistinct = true;
			}

			cursor.c.Rollback();
			cursor.c.Reset(rootIndex);
			return null;
		}
	}
}
