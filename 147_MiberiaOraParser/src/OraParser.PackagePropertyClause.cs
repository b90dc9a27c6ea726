/*
 * Parses one package property clause by trying three alternatives in order: PlInvokerRightsClause,
 * then PlAccessibleByClause, then PlDefaultCollationClause. The first one that parses is returned,
 * and null means none matched.
 */
using Zenletia.Common.AST;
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
		protected virtual IOraPropertyClause PackagePropertyClause(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Fragment<Token> fragment;

			// Each alternative gets a fresh cursor from the same input fragment, so a failed
			// attempt consumes nothing.
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				OraPlInvokerRightsClause invokerRights = this.PlInvokerRightsClause(in fragment);
				if (FailOps.MλIsFail(invokerRights))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return invokerRights;
				}
			}
			// The cursor is reset to the root index before the next alternative, so each attempt
			// starts at the same token.
			c.c.Reset(rootIndex);

			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				OraPlAccessibleByClause accessibleBy = this.PlAccessibleByClause(in fragment);
				if (FailOps.MλIsFail(accessibleBy))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return accessibleBy;
				}
			}
			c.c.Reset(rootIndex);

			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				OraPlDefaultCollationClause defaultCollation = this.PlDefaultCollationClause(in fragment);
				if (FailOps.MλIsFail(defaultCollation))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return defaultCollation;
				}
			}
			c.c.Reset(rootIndex);

			// None of the three clauses matched.
			return null;
		}
	}
}
