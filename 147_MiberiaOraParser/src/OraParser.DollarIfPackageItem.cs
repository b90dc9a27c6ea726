/*
 * Parses a conditional block: DOLLAR_IF, a condition Expression, DOLLAR_THEN, zero or more package
 * items, zero or more DollarIfPackageItemElsif branches, an optional DollarIfPackageItemElse, and
 * then DOLLAR_END. Each item is parsed by DeclarationPackageItem with the same isPackageBody flag,
 * so nested blocks follow the same body or specification rules. A missing header, or a missing
 * DOLLAR_END after both else choices, resets the cursor and returns null.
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
		protected virtual OraDollarIfPackageItem DollarIfPackageItem(in Fragment<Token> s, bool isPackageBody)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			bool elseSkipped = false;
			int rootIndex = 0;
			Token dollarIf = null;
			SqlExpr condition = null;
			Token dollarThen = null;
			IList<ISqlDeclarationItem> items = null;
			IList<OraDollarIfPackageItemElsif> elsifItems = null;
			OraDollarIfPackageItemElse elseItem = null;
			Token dollarEnd = null;
			// savedElseItem holds the value to put back if the parsed else branch must be dropped.
			OraDollarIfPackageItemElse savedElseItem = elseItem;
			int elsifCount = 0;
			int itemCount = 0;
			bool tryEnd = false;
			Fragment<Token> fragment;

			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				// All three header parts must match; without any one of them the method returns
				// null here.
				bool headerMatched = false;
				if (c.c.MoveNext())
				{
					if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._DOLLAR_IF, this, default(RObjectType)))
					{
						this.MλMatched(c.c.Value);
						dollarIf = c.c.Value;
						c.c.Save();
						fragment = c.c.CreateFragment();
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
									headerMatched = true;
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
				if (!headerMatched)
				{
					c.c.Reset(rootIndex);
					return null;
				}

				// Items are read until the first failure, so an empty list is accepted. That
				// failure is rolled back, which leaves the tokens for the elsif, else or end
				// parts.
				itemCount = items == null ? 0 : items.Count;
				while (true)
				{
					c.c.Save();
					fragment = c.c.CreateFragment();
					// The call recurses through DeclarationPackageItem, which may start another
					// DollarIf block.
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

				// Elsif branches are gathered the same way, zero or more in sequence.
				elsifCount = elsifItems == null ? 0 : elsifItems.Count;
				while (true)
				{
					c.c.Save();
					fragment = c.c.CreateFragment();
					OraDollarIfPackageItemElsif elsifItem = this.DollarIfPackageItemElsif(in fragment, isPackageBody);
					if (FailOps.MλIsFail(elsifItem))
					{
						c.c.Rollback();
						break;
					}
					c.c.Sync();
					c.c.Commit();
					BindingOps.AddBinding(ref elsifItems, elsifItem);
					elsifCount = elsifItems == null ? 0 : elsifItems.Count;
				}
				BindingOps.SetLength(elsifItems, elsifCount);

				c.c.Save();
				elseSkipped = false;
				savedElseItem = elseItem;
				c.c.Save();
				fragment = c.c.CreateFragment();
				OraDollarIfPackageItemElse parsedElse = this.DollarIfPackageItemElse(in fragment, isPackageBody);
				// When no else branch parses, tryEnd stays false, so the loop below first takes
				// the skip branch and then looks for DOLLAR_END.
				if (FailOps.MλIsFail(parsedElse))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					elseItem = parsedElse;
					tryEnd = true;
				}
			}

			while (true)
			{
				if (tryEnd && c.c.MoveNext())
				{
					if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._DOLLAR_END, this, default(RObjectType)))
					{
						this.MλMatched(c.c.Value);
						dollarEnd = c.c.Value;
						c.c.SyncParent();
						return CreateDollarIfPackageItem(dollarIf, condition, dollarThen, items, elsifItems, elseItem, dollarEnd);
					}
					this.MλFailed(c.c.Value);
				}
				// If DOLLAR_END does not follow the parsed else, this branch retries with the else
				// dropped, once only.
				if (!elseSkipped)
				{
					elseSkipped = true;
					c.c.Restore();
					elseItem = savedElseItem;
					tryEnd = true;
					continue;
				}
				c.c.Rollback();
				c.c.Reset(rootIndex);
				return null;
			}
		}
	}
}
