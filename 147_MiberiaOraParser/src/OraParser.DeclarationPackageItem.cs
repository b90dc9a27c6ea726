/*
 * Parses one item inside a package by trying three alternatives in order and returning the first
 * that succeeds, or null. A DollarIfPackageItem block comes first. Then comes an item read by
 * DeclarationItemWithSemiColon when isPackageBody is true, or by
 * DeclarationPackageItemWithSemiColon when it is false. The DollarIf parsers call back into this
 * method for their own items, so conditional blocks can nest.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Ora.Parser
{
	public partial class OraParser : SqlParser
	{
		protected virtual ISqlDeclarationItem DeclarationPackageItem(in Fragment<Token> s, bool isPackageBody)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Fragment<Token> fragment;

			// The DollarIf block is tried whatever isPackageBody is.
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				OraDollarIfPackageItem dollarIfItem = this.DollarIfPackageItem(in fragment, isPackageBody);
				if (FailOps.MλIsFail(dollarIfItem))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return dollarIfItem;
				}
			}
			// The cursor is reset to the starting root index before the next alternative is tried.
			c.c.Reset(rootIndex);

			// Only one of the two flag checks below can match, so body items and specification
			// items are parsed by different rules.
			if (!MatchOps.MλMatch(isPackageBody, true, this, default(RStructType)))
			{
				MatchOps.MλFailed(this, isPackageBody);
			}
			else
			{
				MatchOps.MλMatched(this, isPackageBody);
				if (s.MλAlloc(ref c))
				{
					rootIndex = c.c.RootIndex;
					c.c.Save();
					fragment = c.c.CreateFragment();
					SqlDeclarationItemWithSemiColon bodyItem = this.DeclarationItemWithSemiColon(ref fragment);
					if (FailOps.MλIsFail(bodyItem))
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						c.c.SyncParent();
						return bodyItem;
					}
				}
				c.c.Reset(rootIndex);
			}

			if (!MatchOps.MλMatch(isPackageBody, false, this, default(RStructType)))
			{
				MatchOps.MλFailed(this, isPackageBody);
			}
			else
			{
				MatchOps.MλMatched(this, isPackageBody);
				if (s.MλAlloc(ref c))
				{
					rootIndex = c.c.RootIndex;
					c.c.Save();
					fragment = c.c.CreateFragment();
					SqlDeclarationItemWithSemiColon specItem = this.DeclarationPackageItemWithSemiColon(in fragment);
					if (FailOps.MλIsFail(specItem))
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						c.c.SyncParent();
						return specItem;
					}
				}
				c.c.Reset(rootIndex);
			}

			// No alternative matched.
			return null;
		}
	}
}
