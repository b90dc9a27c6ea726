/*
 * Parses one elsif branch of a conditional block: a DOLLAR_ELSIF token, a condition Expression, a
 * DOLLAR_THEN token and zero or more package items. The caller DollarIfPackageItem calls this
 * repeatedly until it returns null. Items go through DeclarationPackageItem with the same
 * isPackageBody flag, so nested blocks are allowed.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using BindingOps = Zenletia.Matchine.Runtime.MatcherOps;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Ora.Parser
{
	public partial class OraParser : SqlParser
	{
		protected virtual OraDollarIfPackageItemElsif DollarIfPackageItemElsif(in Fragment<Token> s, bool isPackageBody)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Token dollarElsif = null;
			SqlExpr condition = null;
			Token dollarThen = null;
			IList<ISqlDeclarationItem> items = null;
			int itemCount = 0;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._DOLLAR_ELSIF, this, default(RObjectType)))
					{
						this.MλMatched(c.c.Value);
						dollarElsif = c.c.Value;
						c.c.Save();
						Fragment<Token> fragment = c.c.CreateFragment();
						// The condition is required; when Expression fails, the branch fails and
						// falls through to the reset below.
						SqlExpr expression = this.Expression(ref fragment);
						if (FailOps.MλIsFail(expression))
						{
							c.c.Rollback();
						}
						else
						{
							c.c.Sync();
							c.c.Commit();
							condition = expression;
							if (c.c.MoveNext())
							{
								if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._DOLLAR_THEN, this, default(RObjectType)))
								{
									this.MλMatched(c.c.Value);
									dollarThen = c.c.Value;
									// Items are read until the first failure, which is rolled back
									// so the next branch, the else or the end token can start
									// there.
									itemCount = items == null ? 0 : items.Count;
									while (true)
									{
										c.c.Save();
										fragment = c.c.CreateFragment();
										ISqlDeclarationItem item = this.DeclarationPackageItem(in fragment, isPackageBody);
										if (FailOps.MλIsFail(item))
										{
											c.c.Rollback();
											break;
										}
										c.c.Sync();
										c.c.Commit();
										BindingOps.AddBinding(ref items, item);
										itemCount = items == null ? 0 : items.Count;
									}
									BindingOps.SetLength(items, itemCount);
									// Once DOLLAR_THEN matches, the branch succeeds even with no
									// items.
									c.c.SyncParent();
									return CreateDollarIfPackageItemElsif(dollarElsif, condition, dollarThen, items);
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
			// Any missing required part resets the cursor and returns null, which ends the
			// caller's elsif loop.
			c.c.Reset(rootIndex);
			return null;
		}
	}
}
