/*
 * Parses a bitmap-join index clause, a deferred or immediate invalidation phrase, and
 * constraint-state lists from a token fragment into AST nodes, returning null when the input does
 * not match. The methods allocate a cursor over their input fragment and keep its root index as
 * start; on failure they call Reset(start), and on success they call SyncParent before building
 * the node. A sub-rule is tried by calling Save, creating a child fragment and calling the
 * sub-parser, then either Rollback on a fail result or Sync and Commit to keep the tokens it
 * consumed. ConstraintState repeats ConstraintStateItem, which tries its alternatives in a fixed
 * order and delegates to NotDeferrable, Initially and other sub-rules. Single keywords are tested
 * with MλMatch and reported through MλMatched or MλFailed.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using FailTest = Zenletia.Matchine.Runtime.FailTest;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;
namespace Miberia.Ora.Parser
{
	/// <summary>
	/// A Match Set implementation for grammar  'OraParser'.
	/// This class provides methods and algorithms for evaluating objects against a grammar.
	/// </summary>
	public partial class OraParser : Miberia.AnsiSql.Parser.SqlParser
	{
		/// <summary>
		/// Reads a table name, a parenthesised comma-separated list of index expressions, FROM, a
		/// comma-separated list of tables, a WHERE clause, an optional local partition clause and
		/// then any number of index attributes. A failure anywhere before the partition clause
		/// resets to start and returns null for the whole clause.
		/// </summary>
		protected virtual OraBitmapJoinIndexClause BitmapJoinIndexClause(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int start = 0;
			Fragment<Token> fragment;
			SqlName tableName = null;
			Token tableExprLeftParenthesis = null;
			IList<OraNameOrAliasWithIndexExpr> indexExpressions = null;
			IList<Token> commas = null;
			Token tableExprRightParenthesis = null;
			Token fromKeyWord = null;
			IList<OraNameWithAlias> indexTable = null;
			IList<Token> commas2 = null;
			SqlWhereClause whereClause = null;
			OraLocalPartitionedIndex indexPartionClause = null;
			IList<SqlClause> indexAttributes = null;
			bool hasPartitionClause = false;
			if (s.MλAlloc(ref c))
			{
				start = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				SqlName name = this.Name(ref fragment);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(name))
				{
					c.c.Rollback();
					c.c.Reset(start);
					return null;
				}
				c.c.Sync();
				c.c.Commit();
				tableName = name;
				// MoveNext returning false means there is no token left, so the method fails
				// without calling MλFailed.
				if (!c.c.MoveNext())
				{
					c.c.Reset(start);
					return null;
				}
				if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default))
				{
					this.MλFailed(c.c.Value);
					c.c.Reset(start);
					return null;
				}
				this.MλMatched(c.c.Value);
				tableExprLeftParenthesis = c.c.Value;
				c.c.Save();
				fragment = c.c.CreateFragment();
				// Seq fills indexExpressions with the items and commas with the separators through
				// its ref arguments. A fail result rolls back this attempt and aborts the whole
				// clause.
				if (FailTest.Nullable.MatcherOps.MλIsFail<bool>(base.Seq<OraNameOrAliasWithIndexExpr, OraParser>(
					this,
					ref fragment,
					(p, s2) => p.NameOrAliasWithIndexExpr(in s2),
					Miberia.AnsiSql.Parser.Tokens._COMMA,
					ref indexExpressions,
					ref commas,
					false,
					1,
					int.MaxValue)))
				{
					c.c.Rollback();
					c.c.Reset(start);
					return null;
				}
				c.c.Sync();
				c.c.Commit();
				if (!c.c.MoveNext())
				{
					c.c.Reset(start);
					return null;
				}
				if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default))
				{
					this.MλFailed(c.c.Value);
					c.c.Reset(start);
					return null;
				}
				this.MλMatched(c.c.Value);
				tableExprRightParenthesis = c.c.Value;
				if (!c.c.MoveNext())
				{
					c.c.Reset(start);
					return null;
				}
				if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._FROM_, this, default))
				{
					this.MλFailed(c.c.Value);
					c.c.Reset(start);
					return null;
				}
				this.MλMatched(c.c.Value);
				fromKeyWord = c.c.Value;
				c.c.Save();
				fragment = c.c.CreateFragment();
				if (FailTest.Nullable.MatcherOps.MλIsFail<bool>(base.Seq<OraNameWithAlias, OraParser>(
					this,
					ref fragment,
					(p, s3) => p.NameWithAlias(in s3),
					Miberia.AnsiSql.Parser.Tokens._COMMA,
					ref indexTable,
					ref commas2,
					false,
					1,
					int.MaxValue)))
				{
					c.c.Rollback();
					c.c.Reset(start);
					return null;
				}
				c.c.Sync();
				c.c.Commit();
				c.c.Save();
				fragment = c.c.CreateFragment();
				// Here the WHERE clause is required: a fail result aborts the whole clause, while
				// a missing partition clause below is simply skipped.
				SqlWhereClause where = this.WhereClause(ref fragment);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(where))
				{
					c.c.Rollback();
					c.c.Reset(start);
					return null;
				}
				c.c.Sync();
				c.c.Commit();
				whereClause = where;
				// Two marks are pushed. The inner one is consumed by the Rollback or the Commit of
				// the partition attempt. When no partition clause matched, Restore below returns
				// to the outer one, so attribute parsing starts right after the WHERE clause.
				c.c.Save();
				c.c.Save();
				fragment = c.c.CreateFragment();
				OraLocalPartitionedIndex partitionClause = this.LocalPartitionedIndex(in fragment);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(partitionClause))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					indexPartionClause = partitionClause;
					hasPartitionClause = true;
				}
			}
			if (!hasPartitionClause)
			{
				c.c.Restore();
			}
			// The list is still null at this point, so the count starts at 0. After each binding
			// it is read again from the list.
			int attributeCount = indexAttributes == null ? 0 : indexAttributes.Count;
			// Reads zero or more index attributes. The first failed attempt is rolled back and
			// ends the loop, so having no attributes is not an error.
			while (true)
			{
				c.c.Save();
				fragment = c.c.CreateFragment();
				SqlClause attribute = this.IndexAttributeItem(in fragment);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(attribute))
				{
					c.c.Rollback();
					break;
				}
				c.c.Sync();
				c.c.Commit();
				MatcherOps.AddBinding<SqlClause, SqlClause>(ref indexAttributes, attribute);
				attributeCount = indexAttributes == null ? 0 : indexAttributes.Count;
			}
			// SetLength is given the count taken after the last successful AddBinding.
			MatcherOps.SetLength<SqlClause>(indexAttributes, attributeCount);
			c.c.SyncParent();
			return CreateBitmapJoinIndexClause(
				tableName,
				tableExprLeftParenthesis,
				indexExpressions,
				commas,
				tableExprRightParenthesis,
				fromKeyWord,
				indexTable,
				commas2,
				whereClause,
				indexPartionClause,
				indexAttributes);
		}

		/// <summary>
		/// Accepts DEFERRED INVALIDATION or IMMEDIATE INVALIDATION and keeps both tokens. For
		/// example, with "IMMEDIATE INVALIDATION" the DEFERRED test fails, the loop tests IMMEDIATE
		/// on the same first token, and on its second pass it finds INVALIDATION and returns.
		/// </summary>
		protected virtual OraDeferredImmediateInvalidation DeferredInmediateInvalidation(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int start = 0;
			Token deferredOrImmediate = null;
			Token invalidation = null;
			bool matched = false;
			bool immediateTried = false;
			if (s.MλAlloc(ref c))
			{
				start = c.c.RootIndex;
				if (!c.c.MoveNext())
				{
					c.c.Reset(start);
					return null;
				}
				// Marks the first token so that the IMMEDIATE alternative can be tested on it
				// again after the DEFERRED path fails.
				c.c.Save();
				if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DEFERRED, this, default))
				{
					this.MλMatched(c.c.Value);
					matched = true;
				}
				else
				{
					this.MλFailed(c.c.Value);
				}
			}
			else
			{
				c.c.Restore();
			}
			// Runs at most twice. The first pass tries the DEFERRED path if it matched, and the
			// second pass tries the IMMEDIATE path. immediateTried stops it from looping again.
			while (true)
			{
				if (matched)
				{
					deferredOrImmediate = c.c.Value;
					if (c.c.MoveNext())
					{
						if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._INVALIDATION, this, default))
						{
							this.MλMatched(c.c.Value);
							invalidation = c.c.Value;
							c.c.SyncParent();
							return CreateDeferredInmediateInvalidation(deferredOrImmediate, invalidation);
						}
						this.MλFailed(c.c.Value);
					}
					// INVALIDATION was missing, so the cursor goes back to the first token before
					// IMMEDIATE is tried.
					c.c.Restore();
				}
				if (immediateTried)
				{
					break;
				}
				immediateTried = true;
				matched = false;
				// A failed keyword test does not move the cursor, so this test looks at the same
				// first token.
				if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._IMMEDIATE, this, default))
				{
					this.MλMatched(c.c.Value);
					matched = true;
				}
				else
				{
					this.MλFailed(c.c.Value);
				}
			}
			c.c.Rollback();
			c.c.Reset(start);
			return null;
		}

		/// <summary>
		/// Reads one or more constraint-state items in sequence until one fails. For example, "NOT
		/// DEFERRABLE INITIALLY IMMEDIATE RELY" gives three items: a NotDeferrable node, an
		/// Initially node and a rely node.
		/// </summary>
		protected virtual OraConstraintState ConstraintState(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			Slice<Token> segment = default(Slice<Token>);
			int start = 0;
			IList<OraConstraintStateItem> constraintStateItems = null;
			if (s.MλAlloc(ref c))
			{
				start = c.c.RootIndex;
				int sliceStart = c.c.RootIndex + 1;
				int itemCount = constraintStateItems == null ? 0 : constraintStateItems.Count;
				while (true)
				{
					c.c.Save();
					Fragment<Token> fragment = c.c.CreateFragment();
					OraConstraintStateItem item = this.ConstraintStateItem(in fragment);
					if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(item))
					{
						c.c.Rollback();
						break;
					}
					c.c.Sync();
					c.c.Commit();
					MatcherOps.AddBinding<OraConstraintStateItem, OraConstraintStateItem>(ref constraintStateItems, item);
					c.c.CreateSlice(sliceStart, ref segment);
					itemCount = constraintStateItems == null ? 0 : constraintStateItems.Count;
				}
				MatcherOps.SetLength<OraConstraintStateItem>(constraintStateItems, itemCount);
				// The list stays null only when the very first item fails. In that case the method
				// resets and returns null, so at least one item is required.
				if (constraintStateItems != null)
				{
					c.c.SyncParent();
					return CreateConstraintState(constraintStateItems);
				}
			}
			c.c.Reset(start);
			return null;
		}

		/// <summary>
		/// Tries seven alternatives in this order: NOT DEFERRABLE, INITIALLY, RELY or NORELY, a
		/// USING INDEX clause, ENABLE or DISABLE, VALIDATE or NOVALIDATE, and an exceptions clause.
		/// Each alternative allocates a new cursor from s, so each one starts at the same token,
		/// and the first one that matches is returned. The NotDeferrable and Initially results are
		/// returned as they are, while the others are wrapped in their own item types.
		/// </summary>
		protected virtual OraConstraintStateItem ConstraintStateItem(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int start = 0;
			Fragment<Token> fragment;
			bool allocated;
			bool matched;
			if (s.MλAlloc(ref c))
			{
				start = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				OraNotDeferrable notDeferrable = this.NotDeferrable(in fragment);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(notDeferrable))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return notDeferrable;
				}
			}
			c.c.Reset(start);

			if (s.MλAlloc(ref c))
			{
				start = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				OraInitially timeValid = this.Initially(in fragment);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(timeValid))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return timeValid;
				}
			}
			c.c.Reset(start);

			allocated = s.MλAlloc(ref c);
			if (allocated)
			{
				start = c.c.RootIndex;
			}
			// Reads one token and tests RELY, then NORELY, on that same token. A failed test does
			// not move the cursor. The matched token is converted by the base class's
			// CreateRelyOrNorelyKeyword.
			if (!allocated || c.c.MoveNext())
			{
				matched = false;
				if (allocated)
				{
					c.c.Save();
					if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RELY, this, default))
					{
						this.MλMatched(c.c.Value);
						matched = true;
					}
					else
					{
						this.MλFailed(c.c.Value);
					}
				}
				else
				{
					c.c.Restore();
				}
				if (!matched)
				{
					if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._NORELY, this, default))
					{
						this.MλMatched(c.c.Value);
						matched = true;
					}
					else
					{
						this.MλFailed(c.c.Value);
					}
				}
				if (matched)
				{
					Token relyKeyword = c.c.Value;
					c.c.SyncParent();
					return new OraConstraintStateRelyNoRely(base.CreateRelyOrNorelyKeyword(relyKeyword));
				}
				// Drops the mark set by Save before the cursor is reset for the next alternative.
				c.c.Rollback();
			}
			c.c.Reset(start);

			if (s.MλAlloc(ref c))
			{
				start = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				OraUsingIndexClause usingIndex = this.UsingIndexClause(in fragment);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(usingIndex))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return new OraConstraintStateUsingIndex(usingIndex);
				}
			}
			c.c.Reset(start);

			allocated = s.MλAlloc(ref c);
			if (allocated)
			{
				start = c.c.RootIndex;
			}
			// Follows the same one-token pattern as RELY or NORELY, here for ENABLE or DISABLE.
			if (!allocated || c.c.MoveNext())
			{
				matched = false;
				if (allocated)
				{
					c.c.Save();
					if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ENABLE, this, default))
					{
						this.MλMatched(c.c.Value);
						matched = true;
					}
					else
					{
						this.MλFailed(c.c.Value);
					}
				}
				else
				{
					c.c.Restore();
				}
				if (!matched)
				{
					if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DISABLE, this, default))
					{
						this.MλMatched(c.c.Value);
						matched = true;
					}
					else
					{
						this.MλFailed(c.c.Value);
					}
				}
				if (matched)
				{
					Token enableDisableKeyword = c.c.Value;
					c.c.SyncParent();
					return new OraConstraintStateEnableDisable(base.CreateEnableDisableKeyword(enableDisableKeyword));
				}
				c.c.Rollback();
			}
			c.c.Reset(start);

			allocated = s.MλAlloc(ref c);
			if (allocated)
			{
				start = c.c.RootIndex;
			}
			// Follows the same one-token pattern, here for VALIDATE or NOVALIDATE, converted by
			// ToValidateNoValidateKeyword.
			if (!allocated || c.c.MoveNext())
			{
				matched = false;
				if (allocated)
				{
					c.c.Save();
					if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._VALIDATE, this, default))
					{
						this.MλMatched(c.c.Value);
						matched = true;
					}
					else
					{
						this.MλFailed(c.c.Value);
					}
				}
				else
				{
					c.c.Restore();
				}
				if (!matched)
				{
					if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._NOVALIDATE, this, default))
					{
						this.MλMatched(c.c.Value);
						matched = true;
					}
					else
					{
						this.MλFailed(c.c.Value);
					}
				}
				if (matched)
				{
					Token validateKeyword = c.c.Value;
					c.c.SyncParent();
					return new OraConstraintStateValidateNoValidate(ToValidateNoValidateKeyword(validateKeyword));
				}
				c.c.Rollback();
			}
			c.c.Reset(start);

			// This is the last alternative. If it fails too, the method returns null with the
			// cursor reset to start.
			if (s.MλAlloc(ref c))
			{
				start = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				OraExceptionsClause exceptionsClause = this.ExceptionsClause(in fragment);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(exceptionsClause))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return new OraConstraintStateExceptionClause(exceptionsClause);
				}
			}
			c.c.Reset(start);
			return null;
		}

		/// <summary>
		/// Requires INITIALLY followed by IMMEDIATE or DEFERRED, and passes both tokens to
		/// CreateInitially. A missing second token, or any other keyword, gives null.
		/// </summary>
		protected virtual OraInitially Initially(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int start = 0;
			Token initially = null;
			Token immediateOrDeferred = null;
			bool matched = false;
			if (s.MλAlloc(ref c))
			{
				start = c.c.RootIndex;
				if (!c.c.MoveNext())
				{
					c.c.Reset(start);
					return null;
				}
				if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._INITIALLY, this, default))
				{
					this.MλFailed(c.c.Value);
					c.c.Reset(start);
					return null;
				}
				this.MλMatched(c.c.Value);
				initially = c.c.Value;
				if (!c.c.MoveNext())
				{
					c.c.Reset(start);
					return null;
				}
				c.c.Save();
				if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._IMMEDIATE, this, default))
				{
					this.MλMatched(c.c.Value);
					matched = true;
				}
				else
				{
					this.MλFailed(c.c.Value);
				}
			}
			else
			{
				c.c.Restore();
			}
			// DEFERRED is tested on the same token where IMMEDIATE just failed.
			if (!matched)
			{
				if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DEFERRED, this, default))
				{
					this.MλMatched(c.c.Value);
					matched = true;
				}
				else
				{
					this.MλFailed(c.c.Value);
				}
			}
			if (matched)
			{
				immediateOrDeferred = c.c.Value;
				c.c.SyncParent();
				return CreateInitially(initially, immediateOrDeferred);
			}
			c.c.Rollback();
			c.c.Reset(start);
			return null;
		}

		/// <summary>
		/// Accepts NOT DEFERRABLE or a bare DEFERRABLE. For the bare form notKeyword is left null.
		/// For example, with "DEFERRABLE" the NOT test fails, the loop restores to the mark,
		/// re-reads the first token, matches DEFERRABLE and returns.
		/// </summary>
		protected virtual OraNotDeferrable NotDeferrable(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int start = 0;
			Token notKeyword = null;
			Token deferrableKeyword = null;
			bool withoutNot = false;
			bool tryDeferrable = false;
			if (s.MλAlloc(ref c))
			{
				start = c.c.RootIndex;
				// Marks the position before the first token, so the bare-DEFERRABLE retry reads
				// the first token again.
				c.c.Save();
				if (!c.c.MoveNext())
				{
					withoutNot = true;
					tryDeferrable = true;
				}
				else if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._NOT, this, default))
				{
					this.MλMatched(c.c.Value);
					notKeyword = c.c.Value;
					tryDeferrable = true;
				}
				else
				{
					this.MλFailed(c.c.Value);
				}
			}
			// Runs at most twice. The first pass follows a matched NOT, and the second pass tests
			// DEFERRABLE without NOT. withoutNot ends the loop.
			while (true)
			{
				if (tryDeferrable && c.c.MoveNext())
				{
					if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DEFERRABLE, this, default))
					{
						this.MλMatched(c.c.Value);
						deferrableKeyword = c.c.Value;
						c.c.SyncParent();
						return CreateNotDeferrable(notKeyword, deferrableKeyword);
					}
					this.MλFailed(c.c.Value);
				}
				if (withoutNot)
				{
					break;
				}
				// Returns to the mark before the first token and clears notKeyword, so the node
				// built on the retry does not carry a NOT from the failed pass.
				c.c.Restore();
				withoutNot = true;
				notKeyword = null;
				tryDeferrable = true;
			}
			c.c.Rollback();
			c.c.Reset(start);
			return null;
		}
	}
}
