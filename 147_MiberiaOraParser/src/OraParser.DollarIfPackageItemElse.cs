/*
 * Parses the else branch of a conditional block: a DOLLAR_ELSE token followed by zero or more
 * package items. The items are parsed by DeclarationPackageItem with the caller's isPackageBody
 * flag.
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
		protected virtual OraDollarIfPackageItemElse DollarIfPackageItemElse(in Fragment<Token> s, bool isPackageBody)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Token dollarElse = null;
			IList<ISqlDeclarationItem> items = null;
			int itemCount = 0;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._DOLLAR_ELSE, this, default(RObjectType)))
					{
						this.MλMatched(c.c.Value);
						dollarElse = c.c.Value;
						// Items are read until the first one fails. That failure is rolled back so
						// the enclosing block can look for DOLLAR_END at that point.
						itemCount = items == null ? 0 : items.Count;
						while (true)
						{
							c.c.Save();
							Fragment<Token> fragment = c.c.CreateFragment();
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
						// Once DOLLAR_ELSE matches, the branch succeeds even with no items.
						c.c.SyncParent();
						return CreateDollarIfPackageItemElse(dollarElse, items);
					}
					else
					{
						this.MλFailed(c.c.Value);
					}
				}
			}
			// This is reached when there is no token or it is not DOLLAR_ELSE, and it returns null
			// without consuming input.
			c.c.Reset(rootIndex);
			return null;
		}
	}
}
