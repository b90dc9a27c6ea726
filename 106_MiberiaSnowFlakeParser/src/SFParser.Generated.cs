/*
 * Extends the ANSI SQL parser with more statement forms: ALTER SESSION SET and UNSET lists, ALTER
 * or MODIFY column changes that include SET MASKING POLICY, and DROP COLUMN and DROP CONSTRAINT
 * clauses. Each rule takes a token fragment, gets a cursor through MλAlloc, and walks tokens with
 * MoveNext. Keywords are tested with MλMatch, and each test is reported through MλMatched or
 * MλFailed. A sub-rule runs on a child fragment made after Save; the rule then calls Sync and
 * Commit on success or Rollback on failure, and calls SyncParent before returning a node. On
 * failure a rule resets to its root index and either returns null or, for the two alter-column
 * overrides, defers to the SqlParser base rule.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.SnowFlake.Sql.Ast;
using FailTest = Zenletia.Matchine.Runtime.FailTest;

#nullable disable
namespace Miberia.SnowFlake.Parser;

public partial class SfParser : SqlParser
{
	/// <summary>
	/// Tries two alternatives, each starting from the first token: SET followed by one or more
	/// comma-separated parameter assignments, then UNSET followed by one or more comma-separated
	/// names. The comma tokens are collected in a second list and passed to the factory with the
	/// items. Returns null when neither alternative fits.
	/// </summary>
	private SfAlterSessionSetOrUnset AlterSessionSetOrUnset(in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default(CursorForFragment<Token>);
		int rootIndex = 0;
		Fragment<Token> fragment;
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			if (c.c.MoveNext())
			{
				if (((object)c.c.Value == null) ? false : c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SET, this, default(RObjectType)))
				{
					MλMatched(c.c.Value);
					Token value = c.c.Value;
					c.c.Save();
					fragment = c.c.CreateFragment();
					IList<SfAlterSessionSetParameter> list = null;
					IList<Token> list2 = null;
					// Seq parses items with the delegate, separated by _COMMA, into list and
					// list2. The bounds 1 and int.MaxValue require at least one item, so a bare
					// SET fails here and rolls back.
					if (!FailTest.Nullable.MatcherOps.MλIsFail(Seq(this, ref fragment, new BaseParser.SequenceElementParser<SfAlterSessionSetParameter, SfParser>(delegate(SfParser p, Fragment<Token> s2)
					{
						return p.AlterSessionSetParameter(in s2);
					}), Miberia.AnsiSql.Parser.Tokens._COMMA, ref list, ref list2, false, 1, int.MaxValue)))
					{
						c.c.Sync();
						c.c.Commit();
						c.c.SyncParent();
						return CreateSfAlterSessionSet(value, list, list2);
					}
					c.c.Rollback();
				}
				else
				{
					MλFailed(c.c.Value);
				}
			}
		}
		// Reset to the root index undoes the SET attempt. MλAlloc is called again so that the
		// UNSET alternative starts from the same first token.
		c.c.Reset(rootIndex);
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			if (c.c.MoveNext())
			{
				if (((object)c.c.Value == null) ? false : c.c.Value.MλMatch(Tokens._UNSET, this, default(RObjectType)))
				{
					MλMatched(c.c.Value);
					Token value2 = c.c.Value;
					c.c.Save();
					fragment = c.c.CreateFragment();
					IList<SqlName> list3 = null;
					IList<Token> list4 = null;
					if (!FailTest.Nullable.MatcherOps.MλIsFail(Seq(this, ref fragment, new BaseParser.SequenceElementParser<SqlName, SfParser>((SfParser p, Fragment<Token> s2) => p.Name(in s2)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref list3, ref list4, false, 1, int.MaxValue)))
					{
						c.c.Sync();
						c.c.Commit();
						c.c.SyncParent();
						return CreateSfAlterSessionUnset(value2, list3, list4);
					}
					c.c.Rollback();
				}
				else
				{
					MλFailed(c.c.Value);
				}
			}
		}
		c.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Parses one assignment of the form Name = Expression; for x = 1 this gives the name x, the =
	/// token and the expression 1. The name is committed before = is checked, but any later failure
	/// still ends in Reset to the root index, so a partial match consumes nothing.
	/// </summary>
	private SfAlterSessionSetParameter AlterSessionSetParameter(in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default(CursorForFragment<Token>);
		int rootIndex = 0;
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			c.c.Save();
			SqlName sqlName = Name(c.c.CreateFragment());
			if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlName))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				SqlName name = sqlName;
				if (c.c.MoveNext())
				{
					if (((object)c.c.Value == null) ? false : c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType)))
					{
						MλMatched(c.c.Value);
						Token eqToken = c.c.Value;
						c.c.Save();
						SqlExpr sqlExpr = Expression(c.c.CreateFragment());
						if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlExpr))
						{
							c.c.Rollback();
						}
						else
						{
							c.c.Sync();
							c.c.Commit();
							SqlExpr expression = sqlExpr;
							c.c.SyncParent();
							return CreateSfAlterSessionSetParameter(name, eqToken, expression);
						}
					}
					else
					{
						MλFailed(c.c.Value);
					}
				}
			}
		}
		c.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Adds the form (ALTER | MODIFY) [COLUMN] name action ahead of the base rule, and falls back
	/// to base.AlterColumnDefinition when that form does not fit. Bits in num record which
	/// alternatives have been used: bit 1 means the try without COLUMN is spent, and bit 2 means
	/// MODIFY has been tested.
	/// </summary>
	protected override SqlAlterColumnDefinition AlterColumnDefinition(in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default(CursorForFragment<Token>);
		uint num = 0u;
		int rootIndex = 0;
		Token token = null;
		Token token2 = null;
		SqlName sqlName = null;
		SqlName colName = null;
		SqlAlterColumnAction sqlAlterColumnAction = null;
		Token savedToken2 = token2;
		bool keywordMatched = false;
		bool allocated = s.MλAlloc(ref c);
		if (allocated)
		{
			rootIndex = c.c.RootIndex;
			if (!c.c.MoveNext())
			{
				c.c.Reset(rootIndex);
				return base.AlterColumnDefinition(in s);
			}
			// This save marks the first token. After a failed ALTER branch, Restore returns here
			// so that MODIFY can be tested on the same token.
			c.c.Save();
			num &= 0xFFFFFFFDu;
			if (((object)c.c.Value == null) ? false : c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ALTER, this, default(RObjectType)))
			{
				MλMatched(c.c.Value);
				keywordMatched = true;
			}
			else
			{
				MλFailed(c.c.Value);
			}
		}
		bool retryName = !allocated;
		while (true)
		{
			if (keywordMatched || retryName)
			{
				bool parseName = false;
				if (keywordMatched)
				{
					token = c.c.Value;
					c.c.Save();
					// When the keyword is the last token, bit 1 is set at once, so the name parse
					// below is the only attempt made for this keyword.
					if (!c.c.MoveNext())
					{
						num |= 1u;
						parseName = true;
					}
					else
					{
						num &= 0xFFFFFFFEu;
						// savedToken2 holds the COLUMN slot from before this test, so the retry
						// without COLUMN can put it back.
						savedToken2 = token2;
						if (((object)c.c.Value == null) ? false : c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._COLUMN, this, default(RObjectType)))
						{
							MλMatched(c.c.Value);
							token2 = c.c.Value;
							parseName = true;
						}
						else
						{
							MλFailed(c.c.Value);
						}
					}
				}
				while (true)
				{
					if (parseName)
					{
						c.c.Save();
						sqlName = Name(c.c.CreateFragment());
						if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlName))
						{
							c.c.Rollback();
						}
						else
						{
							c.c.Sync();
							c.c.Commit();
							colName = sqlName;
							c.c.Save();
							sqlAlterColumnAction = AlterColumnAction(c.c.CreateFragment());
							if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlAlterColumnAction))
							{
								c.c.Rollback();
							}
							else
							{
								c.c.Sync();
								c.c.Commit();
								SqlAlterColumnAction action = sqlAlterColumnAction;
								c.c.SyncParent();
								return CreateAlterColumnDefinition(token, token2, colName, action);
							}
						}
					}
					// If the name or the action failed and bit 1 is still clear, Restore returns
					// to the token after the keyword, and the name is tried again with COLUMN
					// treated as absent. For example, in MODIFY c SET MASKING POLICY p, c is not
					// COLUMN, so parseName is false and this retry parses c as the name with
					// token2 null.
					if ((num & 1u) == 0)
					{
						c.c.Restore();
						num |= 1u;
						token2 = savedToken2;
						parseName = true;
						continue;
					}
					break;
				}
				// Both COLUMN options failed for this keyword. Rollback drops the save made after
				// the keyword, and Restore goes back to the first token.
				c.c.Rollback();
				c.c.Restore();
			}
			keywordMatched = false;
			retryName = false;
			// MODIFY is tested only once on that first token, guarded by bit 2. A match runs the
			// loop again with MODIFY as the keyword.
			if ((num & 2u) == 0)
			{
				num |= 2u;
				if (((object)c.c.Value == null) ? false : c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._MODIFY, this, default(RObjectType)))
				{
					MλMatched(c.c.Value);
					keywordMatched = true;
					continue;
				}
				MλFailed(c.c.Value);
			}
			c.c.Rollback();
			c.c.Reset(rootIndex);
			return base.AlterColumnDefinition(in s);
		}
	}

	/// <summary>
	/// Tries the SET MASKING POLICY action first. If it fails, the rule resets and defers to
	/// base.AlterColumnAction, so the inherited actions stay reachable.
	/// </summary>
	protected override SqlAlterColumnAction AlterColumnAction(in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default(CursorForFragment<Token>);
		int rootIndex = 0;
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			c.c.Save();
			SfSetMaskingPolicy sfSetMaskingPolicy = SetMaskingPolicy(c.c.CreateFragment());
			if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sfSetMaskingPolicy))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				SfSetMaskingPolicy action = sfSetMaskingPolicy;
				c.c.SyncParent();
				return action;
			}
		}
		c.c.Reset(rootIndex);
		return base.AlterColumnAction(in s);
	}

	/// <summary>
	/// Matches SET MASKING POLICY name with an optional USING clause, keeping the three keyword
	/// tokens and the name for the factory. Any failure before the name is complete resets the
	/// cursor and returns null.
	/// </summary>
	private SfSetMaskingPolicy SetMaskingPolicy(in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default(CursorForFragment<Token>);
		int rootIndex = 0;
		Token token = null;
		Token token2 = null;
		Token token3 = null;
		SqlName sqlName = null;
		SqlName name = null;
		SqlUsing sqlUsing = null;
		SqlUsing sqlUsing2 = null;
		SqlUsing sqlUsing3 = sqlUsing2;
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			bool usingFailed = false;
			if (c.c.MoveNext())
			{
				if (((object)c.c.Value == null) ? false : c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SET, this, default(RObjectType)))
				{
					MλMatched(c.c.Value);
					token = c.c.Value;
					if (c.c.MoveNext())
					{
						if (((object)c.c.Value == null) ? false : c.c.Value.MλMatch(Tokens._MASKING, this, default(RObjectType)))
						{
							MλMatched(c.c.Value);
							token2 = c.c.Value;
							if (c.c.MoveNext())
							{
								if (((object)c.c.Value == null) ? false : c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._POLICY, this, default(RObjectType)))
								{
									MλMatched(c.c.Value);
									token3 = c.c.Value;
									c.c.Save();
									sqlName = Name(c.c.CreateFragment());
									if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlName))
									{
										c.c.Rollback();
									}
									else
									{
										c.c.Sync();
										c.c.Commit();
										name = sqlName;
										// Two saves surround the optional USING clause. The inner
										// save is rolled back if Using fails, and the outer save
										// is restored so the cursor sits just after the policy
										// name.
										c.c.Save();
										sqlUsing3 = sqlUsing2;
										c.c.Save();
										sqlUsing = Using(c.c.CreateFragment());
										if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlUsing))
										{
											c.c.Rollback();
											usingFailed = true;
										}
										else
										{
											c.c.Sync();
											c.c.Commit();
											sqlUsing2 = sqlUsing;
											c.c.SyncParent();
											return CreateSfSetMaskingPolicy(token, token2, token3, name, sqlUsing2);
										}
									}
								}
								else
								{
									MλFailed(c.c.Value);
								}
							}
						}
						else
						{
							MλFailed(c.c.Value);
						}
					}
				}
				else
				{
					MλFailed(c.c.Value);
				}
			}
			// usingFailed is set only after everything up to the name has matched, so any other
			// failure ends here with nothing consumed.
			if (!usingFailed)
			{
				c.c.Reset(rootIndex);
				return null;
			}
		}
		// The USING clause did not parse. Restoring the outer save and the earlier null value
		// builds a node without USING, as for SET MASKING POLICY p on its own.
		c.c.Restore();
		sqlUsing2 = sqlUsing3;
		c.c.SyncParent();
		return CreateSfSetMaskingPolicy(token, token2, token3, name, sqlUsing2);
	}

	/// <summary>
	/// Parses an optional COLUMN keyword, an optional IfNotExists clause, a column name and an
	/// optional DropBehavior. Bit 4 in num marks the try without COLUMN as spent, and bit 2 does
	/// the same for the try without IfNotExists. Unlike AlterColumnDefinition, a failure here
	/// returns null rather than calling the base rule.
	/// </summary>
	protected override SqlDropColumnDefinition DropColumnDefinition(in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default(CursorForFragment<Token>);
		uint num = 0u;
		int rootIndex = 0;
		Token token = null;
		SqlIfNotExists sqlIfNotExists = null;
		SqlIfNotExists ifNotExists = null;
		SqlName sqlName = null;
		SqlName colName = null;
		SqlDropBehavior sqlDropBehavior = null;
		SqlDropBehavior sqlDropBehavior2 = null;
		SqlDropBehavior sqlDropBehavior3 = sqlDropBehavior2;
		SqlIfNotExists sqlIfNotExists2 = ifNotExists;
		Token token2 = token;
		if (!s.MλAlloc(ref c))
		{
			c.c.Restore();
			sqlDropBehavior2 = sqlDropBehavior3;
			c.c.SyncParent();
			return CreateDropColumnDefinition(token, ifNotExists, colName, sqlDropBehavior2);
		}
		rootIndex = c.c.RootIndex;
		c.c.Save();
		bool columnDone;
		if (!c.c.MoveNext())
		{
			num |= 4u;
			columnDone = true;
		}
		else
		{
			num &= 0xFFFFFFFBu;
			token2 = token;
			if (((object)c.c.Value == null) ? false : c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._COLUMN, this, default(RObjectType)))
			{
				MλMatched(c.c.Value);
				token = c.c.Value;
				columnDone = true;
			}
			else
			{
				MλFailed(c.c.Value);
				columnDone = false;
			}
		}
		while (true)
		{
			if (columnDone)
			{
				c.c.Save();
				num &= 0xFFFFFFFDu;
				sqlIfNotExists2 = ifNotExists;
				c.c.Save();
				// IfNotExists is parsed between two saves. The inner save is rolled back if it
				// fails, and the outer save lets the name retry start again from the same point.
				sqlIfNotExists = IfNotExists(c.c.CreateFragment());
				bool parseName;
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlIfNotExists))
				{
					c.c.Rollback();
					parseName = false;
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					ifNotExists = sqlIfNotExists;
					parseName = true;
				}
				while (true)
				{
					if (parseName)
					{
						c.c.Save();
						sqlName = Name(c.c.CreateFragment());
						if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlName))
						{
							c.c.Rollback();
						}
						else
						{
							c.c.Sync();
							c.c.Commit();
							colName = sqlName;
							c.c.Save();
							sqlDropBehavior3 = sqlDropBehavior2;
							c.c.Save();
							sqlDropBehavior = DropBehavior(c.c.CreateFragment());
							// DropBehavior is optional. On failure the inner save is rolled back,
							// the outer save is restored and the earlier null is kept, so COLUMN c
							// still produces a node with no drop behavior.
							if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlDropBehavior))
							{
								c.c.Rollback();
								c.c.Restore();
								sqlDropBehavior2 = sqlDropBehavior3;
							}
							else
							{
								c.c.Sync();
								c.c.Commit();
								sqlDropBehavior2 = sqlDropBehavior;
							}
							c.c.SyncParent();
							return CreateDropColumnDefinition(token, ifNotExists, colName, sqlDropBehavior2);
						}
					}
					// If the name failed, whether or not IfNotExists matched, the name is tried
					// once more from the outer save with ifNotExists cleared. For COLUMN c,
					// IfNotExists fails, parseName is false, and this retry parses c as the name.
					if ((num & 2u) == 0)
					{
						num |= 2u;
						c.c.Restore();
						ifNotExists = sqlIfNotExists2;
						parseName = true;
						continue;
					}
					c.c.Rollback();
					break;
				}
			}
			// Once both IfNotExists options have failed, the whole sequence is retried one time
			// from the first token with COLUMN treated as absent, so that c alone can parse as the
			// column name.
			if ((num & 4u) == 0)
			{
				c.c.Restore();
				num |= 4u;
				token = token2;
				columnDone = true;
				continue;
			}
			c.c.Rollback();
			c.c.Reset(rootIndex);
			return null;
		}
	}

	/// <summary>
	/// Matches CONSTRAINT name followed by an optional DropBehavior. If CONSTRAINT or the name is
	/// missing, it resets and returns null, with no fallback to the base rule. If DropBehavior
	/// fails, the restore at the end builds the node with a null behavior.
	/// </summary>
	protected override SqlDropTableConstraintDefinition DropTableConstraintDefinition(in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default(CursorForFragment<Token>);
		int rootIndex = 0;
		Token token = null;
		SqlName sqlName = null;
		SqlName constraintName = null;
		SqlDropBehavior sqlDropBehavior = null;
		SqlDropBehavior sqlDropBehavior2 = null;
		SqlDropBehavior sqlDropBehavior3 = sqlDropBehavior;
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			bool dropBehaviorFailed = false;
			if (c.c.MoveNext())
			{
				if (((object)c.c.Value == null) ? false : c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CONSTRAINT, this, default(RObjectType)))
				{
					MλMatched(c.c.Value);
					token = c.c.Value;
					c.c.Save();
					sqlName = Name(c.c.CreateFragment());
					if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlName))
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						constraintName = sqlName;
						c.c.Save();
						sqlDropBehavior3 = sqlDropBehavior;
						c.c.Save();
						sqlDropBehavior2 = DropBehavior(c.c.CreateFragment());
						if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlDropBehavior2))
						{
							c.c.Rollback();
							dropBehaviorFailed = true;
						}
						else
						{
							c.c.Sync();
							c.c.Commit();
							sqlDropBehavior = sqlDropBehavior2;
							c.c.SyncParent();
							return CreateDropTableConstraintDefinition(token, constraintName, sqlDropBehavior);
						}
					}
				}
				else
				{
					MλFailed(c.c.Value);
				}
			}
			if (!dropBehaviorFailed)
			{
				c.c.Reset(rootIndex);
				return null;
			}
		}
		c.c.Restore();
		sqlDropBehavior = sqlDropBehavior3;
		c.c.SyncParent();
		return CreateDropTableConstraintDefinition(token, constraintName, sqlDropBehavior);
	}
}
