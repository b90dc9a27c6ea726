/*
 * Parses T-SQL ALTER statements from a token fragment by recursive descent with backtracking.
 * AlterStatement tries the partition function, partition scheme, schema transfer and assembly
 * forms in that order, and returns the first that matches or null. Each rule allocates a cursor
 * over its fragment, matches keywords through MatchCurrentToken and hands sub-fragments to child
 * rules. On success it commits the cursor; on failure it rolls back or resets to the saved root.
 * The ALTER ASSEMBLY rule reads a name and then the optional FROM, WITH, DROP FILE and ADD FILE
 * clauses, in that fixed order. A chain of helpers passes a flag recording whether any clause was
 * found, so at least one clause must be present.
 */
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using System;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime;
using Zenletia.Common.Tools.Parser;
using System.Collections.Generic;
using Miberia.Transact.Sql.Ast;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
namespace Miberia.Transact.Parser
{
	public partial class TSqlParser: SqlParser
	{
		/// <summary>
		/// Tests one token against an expected token kind, and a null token counts as no match. The
		/// parser is told of each outcome through MλMatched or MλFailed, so every attempt is
		/// reported whether it matches or not.
		/// </summary>
		private bool MatchCurrentToken(Token current, int expected)
		{
			bool matched = current is not null && current.MλMatch(expected, this, default(RObjectType));
			if (matched)
			{
				this.MλMatched(current);
			}
			else
			{
				this.MλFailed(current);
			}
			return matched;
		}

		/// <summary>
		/// Ordered choice: the first alternative that parses wins, so this order decides which form
		/// is taken when more than one could match. If all four fail, the cursor is reset and null
		/// is returned.
		/// </summary>
		protected ISqlDdl AlterStatement(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int root = 0;
			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				c.c.Save();
				Fragment<Token> fragment = c.c.CreateFragment();
				TSqlAlterPartitionFunction partitionFunction = this.AlterPartitionFunction(in fragment);
				if (partitionFunction.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					// On success the child's consumed tokens are kept and the position is handed
					// on to the caller's fragment before the node is returned.
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return partitionFunction;
				}
			}
			// Puts the cursor back at the fragment start, so the next alternative begins from the
			// same token as the first.
			c.c.Reset(root);
			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				c.c.Save();
				Fragment<Token> fragment = c.c.CreateFragment();
				TSqlAlterPartitionScheme partitionScheme = this.AlterPartitionScheme(in fragment);
				if (partitionScheme.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return partitionScheme;
				}
			}
			c.c.Reset(root);
			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				c.c.Save();
				Fragment<Token> fragment = c.c.CreateFragment();
				TSqlAlterSchemaTransfer schemaTransfer = this.AlterSchemaTransfer(in fragment);
				if (schemaTransfer.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return schemaTransfer;
				}
			}
			c.c.Reset(root);
			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				c.c.Save();
				Fragment<Token> fragment = c.c.CreateFragment();
				TSqlAlterAssembly alterAssembly = this.AlterAssembly(in fragment);
				if (alterAssembly.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return alterAssembly;
				}
			}
			c.c.Reset(root);
			return null;
		}

		/// <summary>
		/// Matches ALTER ASSEMBLY and a name, then hands the rest to the clause chain, which fills
		/// the four clause variables by ref. For example, ALTER ASSEMBLY a WITH UNCHECKED DATA
		/// leaves from, dropFile and addFile null and sets with. ALTER ASSEMBLY a with no clause
		/// fails, so the cursor is reset and null is returned.
		/// </summary>
		protected virtual TSqlAlterAssembly AlterAssembly(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int root = 0;
			Token alterToken = null;
			Token assemblyToken = null;
			SqlName name = null;
			TSqlAlterAssemblyFrom from = null;
			TSqlAlterAssemblyWith with = null;
			TSqlAlterAssemblyDropFile dropFile = null;
			Slice<Token> slice = default(Slice<Token>);
			TSqlAlterAssemblyAddFile addFile = null;
			bool parsed = false;
			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				if (c.c.MoveNext() && MatchCurrentToken(c.c.Value, Miberia.AnsiSql.Parser.Tokens._ALTER))
				{
					alterToken = c.c.Value;
					if (c.c.MoveNext() && MatchCurrentToken(c.c.Value, Tokens._ASSEMBLY))
					{
						assemblyToken = c.c.Value;
						c.c.Save();
						Fragment<Token> fragment = c.c.CreateFragment();
						SqlName parsedName = this.Name(ref fragment);
						if (parsedName.MλIsFail())
						{
							c.c.Rollback();
						}
						else
						{
							c.c.Sync();
							c.c.Commit();
							name = parsedName;
							parsed = ParseOptionalAlterAssemblyFrom(ref c, ref from, ref with, ref dropFile, ref addFile, ref slice);
						}
					}
				}
			}
			else
			{
				c.c.Restore();
				c.c.CreateSlice(0, ref slice);
				c.c.Rollback();
				c.c.Restore();
				parsed = ParseOptionalAlterAssemblyAddFile(ref c, false, ref addFile, ref slice);
				if (!parsed)
				{
					c.c.Rollback();
					c.c.Restore();
					parsed = ParseOptionalAlterAssemblyDropFile(ref c, false, ref dropFile, ref addFile, ref slice);
				}
				if (!parsed)
				{
					c.c.Rollback();
					c.c.Restore();
					parsed = ParseOptionalAlterAssemblyWith(ref c, false, ref with, ref dropFile, ref addFile, ref slice);
				}
				if (!parsed)
				{
					c.c.Rollback();
				}
			}
			if (parsed)
			{
				c.c.SyncParent();
				return CreateAlterAssembly(alterToken, assemblyToken, name, from, with, dropFile, addFile);
			}
			c.c.Reset(root);
			return null;
		}

		/// <summary>
		/// First link of the clause chain. It tries FROM and, if that parses, continues to the WITH
		/// link with the flag set. If FROM is absent, or the rest fails after it, it goes back to
		/// the outer save point, puts back the earlier value and tries the WITH link without FROM.
		/// It returns false only when both paths fail.
		/// </summary>
		private bool ParseOptionalAlterAssemblyFrom(ref CursorForFragment<Token> c, ref TSqlAlterAssemblyFrom from, ref TSqlAlterAssemblyWith with, ref TSqlAlterAssemblyDropFile dropFile, ref TSqlAlterAssemblyAddFile addFile, ref Slice<Token> slice)
		{
			// The outer save point marks where this clause began; the inner Save below guards only
			// the clause's own fragment.
			c.c.Save();
			TSqlAlterAssemblyFrom previous = from;
			c.c.Save();
			Fragment<Token> fragment = c.c.CreateFragment();
			TSqlAlterAssemblyFrom parsed = this.AlterAssemblyFrom(in fragment);
			if (parsed.MλIsFail())
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				from = parsed;
				if (ParseOptionalAlterAssemblyWith(ref c, from is not null, ref with, ref dropFile, ref addFile, ref slice))
				{
					return true;
				}
			}
			// Fallback path: return to the outer save point and undo the FROM value, so the rest
			// is parsed as if FROM were absent.
			c.c.Restore();
			from = previous;
			if (ParseOptionalAlterAssemblyWith(ref c, from is not null, ref with, ref dropFile, ref addFile, ref slice))
			{
				return true;
			}
			// Both paths failed, so the outer save point is discarded before reporting false.
			c.c.Rollback();
			return false;
		}

		/// <summary>
		/// Same two-path pattern as the FROM link, for the WITH clause. anyEarlierClause says
		/// whether FROM was found, and it is OR-ed with whether WITH was found before being passed
		/// on.
		/// </summary>
		private bool ParseOptionalAlterAssemblyWith(ref CursorForFragment<Token> c, bool anyEarlierClause, ref TSqlAlterAssemblyWith with, ref TSqlAlterAssemblyDropFile dropFile, ref TSqlAlterAssemblyAddFile addFile, ref Slice<Token> slice)
		{
			c.c.Save();
			TSqlAlterAssemblyWith previous = with;
			c.c.Save();
			Fragment<Token> fragment = c.c.CreateFragment();
			TSqlAlterAssemblyWith parsed = this.AlterAssemblyWith(in fragment);
			if (parsed.MλIsFail())
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				with = parsed;
				if (ParseOptionalAlterAssemblyDropFile(ref c, anyEarlierClause || with is not null, ref dropFile, ref addFile, ref slice))
				{
					return true;
				}
			}
			c.c.Restore();
			with = previous;
			if (ParseOptionalAlterAssemblyDropFile(ref c, anyEarlierClause || with is not null, ref dropFile, ref addFile, ref slice))
			{
				return true;
			}
			c.c.Rollback();
			return false;
		}

		/// <summary>
		/// Same two-path pattern for the DROP FILE clause, passing on whether FROM, WITH or DROP
		/// FILE was found.
		/// </summary>
		private bool ParseOptionalAlterAssemblyDropFile(ref CursorForFragment<Token> c, bool anyEarlierClause, ref TSqlAlterAssemblyDropFile dropFile, ref TSqlAlterAssemblyAddFile addFile, ref Slice<Token> slice)
		{
			c.c.Save();
			TSqlAlterAssemblyDropFile previous = dropFile;
			c.c.Save();
			Fragment<Token> fragment = c.c.CreateFragment();
			TSqlAlterAssemblyDropFile parsed = this.AlterAssemblyDropFile(in fragment);
			if (parsed.MλIsFail())
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				dropFile = parsed;
				if (ParseOptionalAlterAssemblyAddFile(ref c, anyEarlierClause || dropFile is not null, ref addFile, ref slice))
				{
					return true;
				}
			}
			c.c.Restore();
			dropFile = previous;
			if (ParseOptionalAlterAssemblyAddFile(ref c, anyEarlierClause || dropFile is not null, ref addFile, ref slice))
			{
				return true;
			}
			c.c.Rollback();
			return false;
		}

		/// <summary>
		/// Last link, where the whole chain is accepted or refused. It succeeds only when ADD FILE
		/// was parsed here or anyEarlierClause is true. For ALTER ASSEMBLY a DROP FILE ALL, the
		/// flag arrives true and the chain succeeds without ADD FILE. With no clause at all, the
		/// flag is false, addFile stays null and false is returned.
		/// </summary>
		private bool ParseOptionalAlterAssemblyAddFile(ref CursorForFragment<Token> c, bool anyEarlierClause, ref TSqlAlterAssemblyAddFile addFile, ref Slice<Token> slice)
		{
			// The slice start is taken before the clause is tried, so both paths build the slice
			// from the same index, one past the current root.
			int sliceStart = c.c.RootIndex + 1;
			c.c.Save();
			TSqlAlterAssemblyAddFile previous = addFile;
			c.c.Save();
			Fragment<Token> fragment = c.c.CreateFragment();
			TSqlAlterAssemblyAddFile parsed = this.AlterAssemblyAddFile(in fragment);
			if (parsed.MλIsFail())
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				addFile = parsed;
				c.c.CreateSlice(sliceStart, ref slice);
				if (anyEarlierClause || addFile is not null)
				{
					return true;
				}
			}
			c.c.Restore();
			addFile = previous;
			c.c.CreateSlice(sliceStart, ref slice);
			if (anyEarlierClause || addFile is not null)
			{
				return true;
			}
			c.c.Rollback();
			return false;
		}

		/// <summary>
		/// Matches FROM followed by exactly one expression; the expression's shape is left entirely
		/// to Expression.
		/// </summary>
		protected virtual TSqlAlterAssemblyFrom AlterAssemblyFrom(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int root = 0;
			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				if (c.c.MoveNext() && MatchCurrentToken(c.c.Value, Miberia.AnsiSql.Parser.Tokens._FROM_))
				{
					Token fromToken = c.c.Value;
					c.c.Save();
					Fragment<Token> fragment = c.c.CreateFragment();
					SqlExpr expression = this.Expression(ref fragment);
					if (expression.MλIsFail())
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						c.c.SyncParent();
						return CreateAlterAssemblyFrom(fromToken, expression);
					}
				}
			}
			c.c.Reset(root);
			return null;
		}

		/// <summary>
		/// Matches WITH followed by assembly options separated by commas. The 1 and int.MaxValue
		/// bounds passed to Seq require at least one option. For example, WITH PERMISSION_SET =
		/// SAFE, UNCHECKED DATA gives two options and one comma.
		/// </summary>
		protected virtual TSqlAlterAssemblyWith AlterAssemblyWith(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int root = 0;
			IList<ITSqlAssemblyOption> options = null;
			IList<Token> commas = null;
			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				if (c.c.MoveNext() && MatchCurrentToken(c.c.Value, Miberia.AnsiSql.Parser.Tokens._WITH))
				{
					Token withToken = c.c.Value;
					c.c.Save();
					Fragment<Token> fragment = c.c.CreateFragment();
					if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(base.Seq<ITSqlAssemblyOption, TSqlParser>(this, ref fragment, (p, s2) => p.AssemblyOption(in s2), Miberia.AnsiSql.Parser.Tokens._COMMA, ref options, ref commas, false, 1, int.MaxValue)))
					{
						c.c.Sync();
						c.c.Commit();
						c.c.SyncParent();
						return CreateAlterAssemblyWith(withToken, options, commas);
					}
					// The option list failed after WITH matched, so the fragment save is undone
					// before the reset below.
					c.c.Rollback();
				}
			}
			c.c.Reset(root);
			return null;
		}

		/// <summary>
		/// Ordered choice among three option forms: PERMISSION_SET = name, VISIBILITY = ON or OFF,
		/// and UNCHECKED DATA. Each alternative starts from a fresh allocation after Reset(root).
		/// If none matches, null is returned.
		/// </summary>
		protected virtual ITSqlAssemblyOption AssemblyOption(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int root = 0;
			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				if (c.c.MoveNext() && MatchCurrentToken(c.c.Value, Tokens._PERMISSION_SET))
				{
					Token permissionSetToken = c.c.Value;
					if (c.c.MoveNext() && MatchCurrentToken(c.c.Value, Miberia.AnsiSql.Parser.Tokens._EQ))
					{
						Token equalsToken = c.c.Value;
						c.c.Save();
						Fragment<Token> fragment = c.c.CreateFragment();
						SqlName permissionSet = this.Name(ref fragment);
						if (permissionSet.MλIsFail())
						{
							c.c.Rollback();
						}
						else
						{
							c.c.Sync();
							c.c.Commit();
							c.c.SyncParent();
							return CreateAssemblyPermissionSetOption(permissionSetToken, equalsToken, permissionSet);
						}
					}
				}
			}
			c.c.Reset(root);
			Token visibilityToken = null;
			Token visibilityEqualsToken = null;
			bool visibilityMatched = false;
			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				if (c.c.MoveNext() && MatchCurrentToken(c.c.Value, Tokens._VISIBILITY))
				{
					visibilityToken = c.c.Value;
					if (c.c.MoveNext() && MatchCurrentToken(c.c.Value, Miberia.AnsiSql.Parser.Tokens._EQ))
					{
						visibilityEqualsToken = c.c.Value;
						if (c.c.MoveNext())
						{
							c.c.Save();
							// ON is tried before OFF on the same token, so a failed ON match is
							// reported to the parser before OFF is checked. The Save just above is
							// rolled back when neither matches.
							visibilityMatched = MatchCurrentToken(c.c.Value, Miberia.AnsiSql.Parser.Tokens._ON) || MatchCurrentToken(c.c.Value, Miberia.AnsiSql.Parser.Tokens._OFF);
							if (!visibilityMatched)
							{
								c.c.Rollback();
							}
						}
					}
				}
			}
			else
			{
				c.c.Restore();
				visibilityMatched = MatchCurrentToken(c.c.Value, Miberia.AnsiSql.Parser.Tokens._OFF);
				if (!visibilityMatched)
				{
					c.c.Rollback();
				}
			}
			if (visibilityMatched)
			{
				// The matched ON or OFF token is still the cursor's current value, and it becomes
				// the option's value.
				Token visibilityValue = c.c.Value;
				c.c.SyncParent();
				return CreateAssemblyVisibilityOption(visibilityToken, visibilityEqualsToken, visibilityValue);
			}
			c.c.Reset(root);
			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				if (c.c.MoveNext() && MatchCurrentToken(c.c.Value, Tokens._UNCHECKED))
				{
					Token uncheckedToken = c.c.Value;
					if (c.c.MoveNext() && MatchCurrentToken(c.c.Value, Miberia.AnsiSql.Parser.Tokens._DATA))
					{
						Token dataToken = c.c.Value;
						c.c.SyncParent();
						return CreateAssemblyUncheckedDataOption(uncheckedToken, dataToken);
					}
				}
			}
			c.c.Reset(root);
			return null;
		}

		/// <summary>
		/// Two alternatives. DROP FILE ALL is tried first. If it fails, the cursor is reset and
		/// DROP FILE is matched again, followed by one or more comma-separated file expressions.
		/// The node gets either the ALL token or the list and commas, with the other side passed as
		/// null.
		/// </summary>
		protected virtual TSqlAlterAssemblyDropFile AlterAssemblyDropFile(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int root = 0;
			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				if (c.c.MoveNext() && MatchCurrentToken(c.c.Value, Miberia.AnsiSql.Parser.Tokens._DROP))
				{
					Token dropToken = c.c.Value;
					if (c.c.MoveNext() && MatchCurrentToken(c.c.Value, Miberia.AnsiSql.Parser.Tokens._FILE))
					{
						Token fileToken = c.c.Value;
						if (c.c.MoveNext() && MatchCurrentToken(c.c.Value, Miberia.AnsiSql.Parser.Tokens._ALL))
						{
							Token allToken = c.c.Value;
							c.c.SyncParent();
							return CreateAlterAssemblyDropFile(dropToken, fileToken, allToken, null, null);
						}
					}
				}
			}
			c.c.Reset(root);
			IList<SqlExpr> files = null;
			IList<Token> commas = null;
			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				if (c.c.MoveNext() && MatchCurrentToken(c.c.Value, Miberia.AnsiSql.Parser.Tokens._DROP))
				{
					Token dropToken = c.c.Value;
					if (c.c.MoveNext() && MatchCurrentToken(c.c.Value, Miberia.AnsiSql.Parser.Tokens._FILE))
					{
						Token fileToken = c.c.Value;
						c.c.Save();
						Fragment<Token> fragment = c.c.CreateFragment();
						// Same Seq bounds as the WITH clause, so DROP FILE needs at least one
						// expression; DROP FILE with nothing after it fails here.
						if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(base.Seq<SqlExpr, TSqlParser>(this, ref fragment, (p, s2) => p.Expression(ref s2), Miberia.AnsiSql.Parser.Tokens._COMMA, ref files, ref commas, false, 1, int.MaxValue)))
						{
							c.c.Sync();
							c.c.Commit();
							c.c.SyncParent();
							return CreateAlterAssemblyDropFile(dropToken, fileToken, null, files, commas);
						}
						c.c.Rollback();
					}
				}
			}
			// Neither form matched, so the cursor returns to the fragment start and null is
			// returned.
			c.c.Reset(root);
			return null;
		}
	}
}
