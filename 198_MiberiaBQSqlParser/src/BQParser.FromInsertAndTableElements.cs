/*
 * Parsing rules for a recursive-descent SQL parser that extend SqlParser. They cover ELSEIF
 * branches, FROM clauses, INSERT INTO bodies, insertion targets, column options, table content
 * sources and parenthesized table element lists. Each rule allocates a cursor over its token
 * fragment and wraps every sub-rule attempt in Save. A success is kept with Sync and Commit, and a
 * failure is undone with Rollback. A successful rule calls SyncParent and builds its node through
 * a Create method. A failed rule resets the cursor to the recorded root index, then returns null
 * or defers to the base SqlParser rule.
 */
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.Collections;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Miberia.BQ.Sql.Ast;
using Zenletia.Common.Tools.Parser;
using Zenletia.Common.AST;

namespace Miberia.BQ.Sql.Parser;

public partial class BQParser : SqlParser
{
	/// <summary>
	/// Requires, in order, ElseIfStart, an Expression and a THEN token, then any number of
	/// statements. A failure before the statements resets the cursor and yields null.
	/// </summary>
	protected override SqlElseIf ElseIf(in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default;
		var mλ1i0 = 0;
		if (s.MλAlloc(ref c))
		{
			mλ1i0 = c.c.RootIndex;
			c.c.Save();
			var mλ81_ = this;
			var mλ2s_ = c.c.CreateFragment();
			var p = mλ81_.ElseIfStart(mλ2s_);
			if (p.MλIsFail())
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				var x = p;
				c.c.Save();
				var mλ82_ = this;
				var mλ3s_ = c.c.CreateFragment();
				var p0 = mλ82_.Expression(mλ3s_);
				if (p0.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					var xs = p0;
					if (c.c.MoveNext())
					{
						if ((c.c.Value == null ? false : c.c.Value.MλMatch<RObjectType>(Tokens._THEN, this, default(RObjectType))))
						{
							this.MλMatched(c.c.Value);
							var curToken = c.c.Value;
							// The statement list stays null until the first statement parses, so
							// an ELSEIF branch with no statements passes a null list to
							// CreateElseIf.
							IList<ISqlStatement>? ss = null;
							var mλ84_ = ss == null ? 0 : ss.Count;
							while (true)
							{
								c.c.Save();
								var mλ85_ = this;
								var mλ4s_ = c.c.CreateFragment();
								// A statement that fails to parse is rolled back and ends the
								// loop. It does not fail the branch.
								var p1 = mλ85_.LanguageStatement(mλ4s_, SqlParser.SemicolonFollow);
								if (p1.MλIsFail())
								{
									c.c.Rollback();
									break;
								}
								c.c.Sync();
								c.c.Commit();
								var x1 = p1;
								Zenletia.Matchine.Runtime.MatcherOps.AddBinding<ISqlStatement, ISqlStatement>(ref ss, x1);
								mλ84_ = ss == null ? 0 : ss.Count;
							}
							// Receives the count recorded after the last statement that was added.
							Zenletia.Matchine.Runtime.MatcherOps.SetLength<ISqlStatement>(ss, mλ84_);
							c.c.SyncParent();
							return CreateElseIf(x, xs, curToken, ss);
						}
						else
						{
							this.MλFailed(c.c.Value);
						}
					}
				}
			}
		}
		c.c.Reset(mλ1i0);
		return null;
	}

	protected override SqlFromClause From(in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default;
		// Bit 0 marks that the attempt without the leading FROM token has been made, or that there
		// was no first token to test.
		uint mλ89_ = 0;
		var mλ1i0 = 0;
		Token? curToken = null;
		IList<SqlFromElement>? ss = null;
		IList<Token>? seps = null;
		Token? mλ88_ = curToken;
		var mλ1b0 = false;
		if (s.MλAlloc(ref c))
		{
			mλ1i0 = c.c.RootIndex;
			c.c.Save();
			if (c.c.MoveNext())
			{
				// 4294967294U has every bit set except bit 0, so this clears only that bit.
				mλ89_ &= 4294967294U;
				mλ88_ = curToken;
				// Only a matching FROM enables the first attempt. Otherwise mλ1b0 stays false and
				// the loop goes straight to the retry without the keyword.
				if ((c.c.Value == null ? false : c.c.Value.MλMatch<RObjectType>(Tokens._FROM_, this, default(RObjectType))))
				{
					this.MλMatched(c.c.Value);
					curToken = c.c.Value;
					mλ1b0 = true;
				}
				else
				{
					this.MλFailed(c.c.Value);
				}
			}
			else
			{
				mλ89_ |= 1;
				mλ1b0 = true;
			}
		}
		while (true)
		{
			if (mλ1b0)
			{
				c.c.Save();
				var mλ2s_ = c.c.CreateFragment();
				// Parses one or more FromElement entries separated by commas. The element nodes go
				// into ss and the comma tokens into seps. For "FROM a, b", ss holds a and b, seps
				// holds one comma, and curToken is the FROM token.
				if (!base.Seq<SqlFromElement, BQParser>(this, mλ2s_, (p, s2) => p.FromElement(s2), Tokens._COMMA, ref ss, ref seps, false, 1, Int32.MaxValue).MλIsFail())
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return CreateFrom(curToken, ss, seps);
				}
				c.c.Rollback();
			}
			if ((mλ89_ & 1) != 0)
			{
				break;
			}
			// Returns the cursor to the saved start and retries with curToken reset to null. For
			// input "a, b" without FROM, the first element is therefore read from the first token.
			c.c.Restore();
			mλ89_ |= 1;
			curToken = mλ88_;
			mλ1b0 = true;
		}
		c.c.Rollback();
		c.c.Reset(mλ1i0);
		return null;
	}

	/// <summary>
	/// Tries a PivotUnpivotClause right after the already parsed reference tr and wraps tr with it.
	/// Without one, the base rule handles what follows tr.
	/// </summary>
	protected override SqlTableReference AfterTableReference(SqlTableReference tr, in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default;
		var mλ1i0 = 0;
		if (s.MλAlloc(ref c))
		{
			mλ1i0 = c.c.RootIndex;
			c.c.Save();
			var mλ81_ = this;
			var mλ2s_ = c.c.CreateFragment();
			var p = mλ81_.PivotUnpivotClause(mλ2s_);
			if (p.MλIsFail())
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				var x = p;
				c.c.SyncParent();
				return CreatePivotUnpivotTableReference(tr, @x);
			}
		}
		c.c.Reset(mλ1i0);
		return base.AfterTableReference(tr, s);
	}

	/// <summary>
	/// Uses the same optional-keyword pattern as From, here with INTO. If INTO matched but the rest
	/// fails, the loop retries once from the start with curToken null.
	/// </summary>
	protected override SqlInsertIntoBody InsertIntoBody(in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default;
		uint mλ89_ = 0;
		var mλ1i0 = 0;
		Token? curToken = null;
		Token? mλ88_ = curToken;
		var mλ1b0 = false;
		if (s.MλAlloc(ref c))
		{
			mλ1i0 = c.c.RootIndex;
			c.c.Save();
			if (c.c.MoveNext())
			{
				mλ89_ &= 4294967294U;
				mλ88_ = curToken;
				if ((c.c.Value == null ? false : c.c.Value.MλMatch<RObjectType>(Tokens._INTO, this, default(RObjectType))))
				{
					this.MλMatched(c.c.Value);
					curToken = c.c.Value;
					mλ1b0 = true;
				}
				else
				{
					this.MλFailed(c.c.Value);
				}
			}
			else
			{
				mλ89_ |= 1;
				mλ1b0 = true;
			}
		}
		while (true)
		{
			if (mλ1b0)
			{
				c.c.Save();
				var mλ81_ = this;
				var mλ2s_ = c.c.CreateFragment();
				var p = mλ81_.InsertionTarget(mλ2s_);
				if (p.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					var x = p;
					c.c.Save();
					var mλ82_ = this;
					var mλ3s_ = c.c.CreateFragment();
					// The values part is required. If it fails after a successful target, this
					// pass yields nothing and the loop either retries or stops.
					var p0 = mλ82_.InsertIntoValues(mλ3s_);
					if (p0.MλIsFail())
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						var v = p0;
						c.c.SyncParent();
						return CreateInsertIntoBody(curToken, x, v);
					}
				}
			}
			if ((mλ89_ & 1) != 0)
			{
				break;
			}
			c.c.Restore();
			mλ89_ |= 1;
			curToken = mλ88_;
			mλ1b0 = true;
		}
		c.c.Rollback();
		c.c.Reset(mλ1i0);
		return null;
	}

	/// <summary>
	/// Builds the insertion target from a single Name parse and returns null when that parse fails.
	/// </summary>
	protected override SqlInsertionTargetName InsertionTargetName(in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default;
		var mλ1i0 = 0;
		if (s.MλAlloc(ref c))
		{
			mλ1i0 = c.c.RootIndex;
			c.c.Save();
			var mλ81_ = this;
			var mλ2s_ = c.c.CreateFragment();
			var p = mλ81_.Name(mλ2s_, true);
			if (p.MλIsFail())
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				var x = p;
				c.c.SyncParent();
				return CreateInsertionTargetName(x);
			}
		}
		c.c.Reset(mλ1i0);
		return null;
	}

	/// <summary>
	/// Tries NameOption first. Only if it fails does the base rule parse the column name options
	/// from the same starting position.
	/// </summary>
	protected override SqlName ColumnNameOptions(in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default;
		var mλ1i0 = 0;
		if (s.MλAlloc(ref c))
		{
			mλ1i0 = c.c.RootIndex;
			c.c.Save();
			var mλ81_ = this;
			var mλ2s_ = c.c.CreateFragment();
			var p = mλ81_.NameOption(mλ2s_);
			if (p.MλIsFail())
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				var x = p;
				c.c.SyncParent();
				return @x;
			}
		}
		c.c.Reset(mλ1i0);
		return base.ColumnNameOptions(in s);
	}

	/// <summary>
	/// Both parts are required: a Name immediately followed by BQPropertiesOptions. A bare name
	/// fails here, so ColumnNameOptions falls back to the base rule for it.
	/// </summary>
	protected virtual SqlName NameOption(in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default;
		var mλ1i0 = 0;
		if (s.MλAlloc(ref c))
		{
			mλ1i0 = c.c.RootIndex;
			c.c.Save();
			var mλ81_ = this;
			var mλ2s_ = c.c.CreateFragment();
			var p = mλ81_.Name(mλ2s_);
			if (p.MλIsFail())
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				var x = p;
				c.c.Save();
				var mλ82_ = this;
				var mλ3s_ = c.c.CreateFragment();
				var p0 = mλ82_.BQPropertiesOptions(mλ3s_);
				if (p0.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					var xs = p0;
					c.c.SyncParent();
					return CreateNameOption(x, @xs);
				}
			}
		}
		c.c.Reset(mλ1i0);
		return null;
	}

	/// <summary>
	/// Tries the alternatives in a fixed order: BQPropertiesOptions, then EnforcedKeyword, then the
	/// base rule. The first one that succeeds wins, and each one restarts from the same position
	/// after Reset.
	/// </summary>
	protected override ISqlColumnDefinitionOption ColumnDefinitionOption(in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default;
		var mλ1i0 = 0;
		if (s.MλAlloc(ref c))
		{
			mλ1i0 = c.c.RootIndex;
			c.c.Save();
			var mλ81_ = this;
			var mλ2s_ = c.c.CreateFragment();
			var p = mλ81_.BQPropertiesOptions(mλ2s_);
			if (p.MλIsFail())
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				var x = p;
				c.c.SyncParent();
				return @x;
			}
		}
		c.c.Reset(mλ1i0);
		if (s.MλAlloc(ref c))
		{
			mλ1i0 = c.c.RootIndex;
			c.c.Save();
			var mλ83_ = this;
			var mλ5s_ = c.c.CreateFragment();
			var p0 = mλ83_.EnforcedKeyword(mλ5s_);
			if (p0.MλIsFail())
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				var xs = p0;
				c.c.SyncParent();
				return @xs;
			}
		}
		c.c.Reset(mλ1i0);
		return base.ColumnDefinitionOption(in s);
	}

	/// <summary>
	/// Tries CopyClause, then CloneClause, then the base rule, resetting the cursor between
	/// attempts.
	/// </summary>
	protected override ISqlTableContentsSource TableContentsSource(in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default;
		var mλ1i0 = 0;
		if (s.MλAlloc(ref c))
		{
			mλ1i0 = c.c.RootIndex;
			c.c.Save();
			var mλ81_ = this;
			var mλ2s_ = c.c.CreateFragment();
			var p = mλ81_.CopyClause(mλ2s_);
			if (p.MλIsFail())
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				var x = p;
				c.c.SyncParent();
				return @x;
			}
		}
		c.c.Reset(mλ1i0);
		if (s.MλAlloc(ref c))
		{
			mλ1i0 = c.c.RootIndex;
			c.c.Save();
			var mλ83_ = this;
			var mλ5s_ = c.c.CreateFragment();
			var p0 = mλ83_.CloneClause(mλ5s_);
			if (p0.MλIsFail())
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				var xs = p0;
				c.c.SyncParent();
				return @xs;
			}
		}
		c.c.Reset(mλ1i0);
		return base.TableContentsSource(in s);
	}

	/// <summary>
	/// Expects "(" then one or more comma-separated table elements, then ")". No Save precedes the
	/// "(" check, so a mismatch is undone by the final Reset to the root index.
	/// </summary>
	protected override SqlTableElementList? TableElementList(in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default;
		var mλ1i0 = 0;
		if (s.MλAlloc(ref c))
		{
			mλ1i0 = c.c.RootIndex;
			if (c.c.MoveNext())
			{
				if ((c.c.Value == null ? false : c.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default(RObjectType))))
				{
					this.MλMatched(c.c.Value);
					var p = c.c.Value;
					c.c.Save();
					var mλ2s_ = c.c.CreateFragment();
					IList<ISqlTableElement>? x = null;
					IList<Token>? cs = null;
					// Each element is parsed through FirstTableElement. ColumnDefinitionRecovery
					// and SqlColumnDefinition.Factory are passed along for elements that do not
					// parse. x collects the elements and cs the comma tokens.
					var mλ1b0 = base.Seq<ISqlTableElement, BQParser, SqlColumnDefinition>(this, mλ2s_, (p0, s2) => p0.FirstTableElement(s2), Tokens._COMMA, SqlParser.ColumnDefinitionRecovery, SqlColumnDefinition.Factory, ref x, ref cs, true, 1, Int32.MaxValue).MλIsFail();
					if (!mλ1b0)
					{
						c.c.Sync();
						// A successful Seq call is not enough: the collected list itself is
						// checked after Sync, and either kind of failure rolls the list back.
						mλ1b0 = x.MλIsFail();
					}
					if (mλ1b0)
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Commit();
						if (c.c.MoveNext())
						{
							if ((c.c.Value == null ? false : c.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default(RObjectType))))
							{
								this.MλMatched(c.c.Value);
								var p0 = c.c.Value;
								c.c.SyncParent();
								// Passes the opening parenthesis, the elements, the separating
								// commas and the closing parenthesis to the factory.
								return CreateSqlTableElementList(p, x, cs, p0);
							}
							else
							{
								this.MλFailed(c.c.Value);
							}
						}
					}
				}
				else
				{
					this.MλFailed(c.c.Value);
				}
			}
		}
		c.c.Reset(mλ1i0);
		return null;
	}
}
