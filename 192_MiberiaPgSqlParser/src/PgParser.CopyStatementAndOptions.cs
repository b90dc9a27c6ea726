/*
 * Parses COPY statements from a token fragment by recursive descent with backtracking, building
 * AST nodes through the Create methods. CopyStatement reads COPY, an optional BINARY, a target
 * from CopyTargetOrSource, and then one or more options from CopyOptions, which delegates to one
 * rule per option form. Each rule allocates its own cursor from the fragment it is given and hands
 * sub-rules a fragment cut from that cursor. A failed attempt is rolled back, and the rule resets
 * to the root index it recorded before returning null. A successful rule calls SyncParent before
 * returning. Alternatives are tried in a fixed order and the first success wins, so reordering
 * them changes what input parses.
 */
namespace Miberia.Pg.Sql.Parser
{
	using Zenletia.Common.AST;
	using Zenletia.Matchine.Runtime;
	using Zenletia.Matchine.Runtime.Collections;
	using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
	using Zenletia.Matchine.Runtime.Matcher;
	using Zenletia.Parsers.Coco;
	using Miberia.AnsiSql.AST;
	using Miberia.AnsiSql.Parser;
	using Miberia.Pg.Sql.Ast;
	using System.Collections.Generic;
	
	
	public partial class PgParser:SqlParser
	{
		/// <summary>
		/// Succeeds only when a target and at least one option follow COPY. Example: COPY BINARY t
		/// FROM 'f' matches COPY, then BINARY, then t as the target, then FROM 'f' as the only
		/// option, giving a statement whose binaryToken is set.
		/// </summary>
		protected virtual ISqlTopLevelStatement CopyStatement(in Fragment<Token> s)
		{
			global::Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int __RootIndex = 0;
			Token copyToken = null;
			Token binaryToken = null;
			IPgCopyTargetOrSource targetOrSource = null;
			IPgCopyTargetOrSource target = null;
			IPgCopyOption option = null;
			IList<IPgCopyOption> options = null;
			int optionCount = 0;
			// binaryToken is still null here and at the later copy, so the retry without BINARY
			// always runs with a null binary token.
			Token savedBinaryToken = binaryToken;
			// withoutBinaryTried marks that the pass without BINARY has started, which lets the
			// outer loop stop after it. tryTarget says whether the current pass should parse a
			// target at all.
			bool withoutBinaryTried;
			bool tryTarget;
		
			if (!s.MλAlloc(ref c))
			{
				return null;
			}
			__RootIndex = c.c.RootIndex;
			if (!c.c.MoveNext())
			{
				c.c.Reset(__RootIndex);
				return null;
			}
			// A null current token counts as no match.
			if (!(c.c.Value == null ? false : c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._COPY_, this, default(RObjectType))))
			{
				MλFailed(c.c.Value);
				c.c.Reset(__RootIndex);
				return null;
			}
			MλMatched(c.c.Value);
			copyToken = c.c.Value;
			// This checkpoint is just after COPY. The retry without BINARY restores here, so the
			// target is read from the token that followed COPY.
			c.c.Save();
			
			// With nothing after COPY there is no BINARY to drop, so a single pass still tries the
			// target on what remains and no retry follows.
			if (!c.c.MoveNext())
			{
				withoutBinaryTried = true;
				tryTarget = true;
			}
			else
			{
				withoutBinaryTried = false;
				savedBinaryToken = binaryToken;
				if (!(c.c.Value == null ? false : c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._BINARY, this, default(RObjectType))))
				{
					MλFailed(c.c.Value);
					// When the token is not BINARY, the first pass skips the target and goes
					// straight to the retry, which reads this same token as the start of the
					// target. Example: COPY t TO STDOUT fails the BINARY test on t, then the
					// second pass parses t as the target.
					tryTarget = false;
				}
				else
				{
					MλMatched(c.c.Value);
					binaryToken = c.c.Value;
					tryTarget = true;
				}
			}
			
			while (true)
			{
				// A pass also falls through to the retry when the target or the option list fails.
				// Input starting COPY BINARY is then re-read with the BINARY token taken as the
				// start of the target.
				if (tryTarget)
				{
					c.c.Save();
					
					targetOrSource = this.CopyTargetOrSource(c.c.CreateFragment());
					if (targetOrSource.MλIsFail<IPgCopyTargetOrSource>())
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						target = targetOrSource;
						
						bool hasOptions = false;
						// optionCount follows the list length after each successful option, and
						// SetLength below fixes the list at that count.
						optionCount = options == null ? 0 : options.Count;
						while (true)
						{
							c.c.Save();
							
							option = this.CopyOptions(c.c.CreateFragment());
							// Options are read greedily until one fails. The failed attempt is
							// rolled back, so the cursor stays after the last good option.
							if (option.MλIsFail<IPgCopyOption>())
							{
								c.c.Rollback();
								break;
							}
							c.c.Sync();
							c.c.Commit();
							
							// options starts null and is passed by reference, so this call is
							// where the list gets filled.
							global::Zenletia.Matchine.Runtime.MatcherOps.AddBinding<IPgCopyOption, IPgCopyOption>(ref options, option);
							
							hasOptions = true;
							optionCount = options == null ? 0 : options.Count;
						}
						// At least one option is required. A target with nothing after it fails
						// here and falls through to the retry or to overall failure.
						if (hasOptions)
						{
							global::Zenletia.Matchine.Runtime.MatcherOps.SetLength<IPgCopyOption>(options, optionCount);
							c.c.SyncParent();
							return CreateCopyStatement(copyToken, binaryToken, target, options);
						}
					}
				}
				if (withoutBinaryTried)
				{
					break;
				}
				c.c.Restore();
				withoutBinaryTried = true;
				binaryToken = savedBinaryToken;
				tryTarget = true;
			}
			// Both passes failed, so the checkpoint taken after COPY is rolled back and the cursor
			// is reset to the root index before null is returned.
			c.c.Rollback();
			c.c.Reset(__RootIndex);
			return null;
		}
		/// <summary>
		/// This is an ordered choice: a name with optional columns first, then a query form. Each
		/// attempt allocates a fresh cursor from s, so the second starts at the same token as the
		/// first.
		/// </summary>
		protected virtual IPgCopyTargetOrSource CopyTargetOrSource(in Fragment<Token> s)
		{
			global::Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int __RootIndex = 0;
			IPgCopyTargetOrSource aCopyColumnOption = null;
			if (s.MλAlloc(ref c))
			{
				__RootIndex = c.c.RootIndex;
				c.c.Save();
				
				aCopyColumnOption = this.CopyColumnOption(c.c.CreateFragment());
				if (aCopyColumnOption.MλIsFail<IPgCopyTargetOrSource>())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return aCopyColumnOption;
				}
			}
			c.c.Reset(__RootIndex);
			
			IPgCopyTargetOrSource aCopyQueryOption = null;
			if (s.MλAlloc(ref c))
			{
				__RootIndex = c.c.RootIndex;
				c.c.Save();
				
				aCopyQueryOption = this.CopyQueryOption(c.c.CreateFragment());
				if (aCopyQueryOption.MλIsFail<IPgCopyTargetOrSource>())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return aCopyQueryOption;
				}
			}
			c.c.Reset(__RootIndex);
			return null;
		}
		/// <summary>
		/// Tries nine option forms in a fixed order and returns the first that succeeds, or null if
		/// none does. Every alternative reallocates its cursor from s, so all start at the same
		/// token. CopyWithClauseOption, CopyWithDelimiter and CopyWithNull run before
		/// CopyWithOption, so a lone WITH is taken only when those fail.
		/// </summary>
		protected virtual IPgCopyOption CopyOptions(in Fragment<Token> s)
		{
			global::Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int __RootIndex = 0;
			
			IPgCopyOption aCopyBinaryOption = null;
			if (s.MλAlloc(ref c))
			{
				__RootIndex = c.c.RootIndex;
				c.c.Save();
				
				aCopyBinaryOption = this.CopyBinaryOption(c.c.CreateFragment());
				if (aCopyBinaryOption.MλIsFail<IPgCopyOption>())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return aCopyBinaryOption;
				}
			}
			c.c.Reset(__RootIndex);
			
			IPgCopyOption aCopyCsvClauseOption = null;
			if (s.MλAlloc(ref c))
			{
				__RootIndex = c.c.RootIndex;
				c.c.Save();
				
				aCopyCsvClauseOption = this.CopyCsvClauseOption(c.c.CreateFragment());
				if (aCopyCsvClauseOption.MλIsFail<IPgCopyOption>())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return aCopyCsvClauseOption;
				}
			}
			c.c.Reset(__RootIndex);
			
			IPgCopyOption aCopyDelimitersOption = null;
			if (s.MλAlloc(ref c))
			{
				__RootIndex = c.c.RootIndex;
				c.c.Save();
				
				aCopyDelimitersOption = this.CopyDelimitersOption(c.c.CreateFragment());
				if (aCopyDelimitersOption.MλIsFail<IPgCopyOption>())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return aCopyDelimitersOption;
				}
			}
			c.c.Reset(__RootIndex);
			
			IPgCopyOption aCopyFromOrToClauseOption = null;
			if (s.MλAlloc(ref c))
			{
				__RootIndex = c.c.RootIndex;
				c.c.Save();
				
				aCopyFromOrToClauseOption = this.CopyFromOrToClauseOption(c.c.CreateFragment());
				if (aCopyFromOrToClauseOption.MλIsFail<IPgCopyOption>())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return aCopyFromOrToClauseOption;
				}
			}
			c.c.Reset(__RootIndex);
			
			IPgCopyOption aCopyWithClauseOption = null;
			if (s.MλAlloc(ref c))
			{
				__RootIndex = c.c.RootIndex;
				c.c.Save();
				
				aCopyWithClauseOption = this.CopyWithClauseOption(c.c.CreateFragment());
				if (aCopyWithClauseOption.MλIsFail<IPgCopyOption>())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return aCopyWithClauseOption;
				}
			}
			c.c.Reset(__RootIndex);
			
			// CopyWithDelimiter and CopyWithNull return concrete node types, which are tested as
			// such and returned as options.
			PgCopyWithDelimiter aCopyWithDelimiter = null;
			if (s.MλAlloc(ref c))
			{
				__RootIndex = c.c.RootIndex;
				c.c.Save();
				
				aCopyWithDelimiter = this.CopyWithDelimiter(c.c.CreateFragment());
				if (aCopyWithDelimiter.MλIsFail<PgCopyWithDelimiter>())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return aCopyWithDelimiter;
				}
			}
			c.c.Reset(__RootIndex);
			
			PgCopyWithNull aCopyWithNull = null;
			if (s.MλAlloc(ref c))
			{
				__RootIndex = c.c.RootIndex;
				c.c.Save();
				
				aCopyWithNull = this.CopyWithNull(c.c.CreateFragment());
				if (aCopyWithNull.MλIsFail<PgCopyWithNull>())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return aCopyWithNull;
				}
			}
			c.c.Reset(__RootIndex);
			
			IPgCopyOption aCopyWithOption = null;
			if (s.MλAlloc(ref c))
			{
				__RootIndex = c.c.RootIndex;
				c.c.Save();
				
				aCopyWithOption = this.CopyWithOption(c.c.CreateFragment());
				if (aCopyWithOption.MλIsFail<IPgCopyOption>())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return aCopyWithOption;
				}
			}
			c.c.Reset(__RootIndex);
			
			IPgCopyOption aCopyWhereClauseOption = null;
			if (s.MλAlloc(ref c))
			{
				__RootIndex = c.c.RootIndex;
				c.c.Save();
				
				aCopyWhereClauseOption = this.CopyWhereClauseOption(c.c.CreateFragment());
				if (aCopyWhereClauseOption.MλIsFail<IPgCopyOption>())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return aCopyWhereClauseOption;
				}
			}
			c.c.Reset(__RootIndex);
			return null;
		}
		/// <summary>
		/// Reads a required name and an optional column list. Example: t (a, b) gives both, while t
		/// alone gives tableName t and a null columnList.
		/// </summary>
		protected virtual IPgCopyTargetOrSource CopyColumnOption(in Fragment<Token> s)
		{
			global::Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int __RootIndex = 0;
			SqlName aName = null;
			SqlName tableName = null;
			SqlColumnNameList columns = null;
			SqlColumnNameList columnList = null;
			SqlColumnNameList savedColumnList = columnList;
			
			if (!s.MλAlloc(ref c))
			{
				return null;
			}
			__RootIndex = c.c.RootIndex;
			c.c.Save();
			
			Fragment<Token> fragment = c.c.CreateFragment();
			aName = this.Name(ref fragment);
			if (aName.MλIsFail<SqlName>())
			{
				c.c.Rollback();
				c.c.Reset(__RootIndex);
				return null;
			}
			c.c.Sync();
			c.c.Commit();
			tableName = aName;
			
			// This outer checkpoint guards the optional column list. On failure, Restore returns
			// here, leaving the tokens after the name for the caller.
			c.c.Save();
			savedColumnList = columnList;
			
			c.c.Save();
			
			fragment = c.c.CreateFragment();
			columns = this.ColumnNameList(ref fragment);
			if (columns.MλIsFail<SqlColumnNameList>())
			{
				c.c.Rollback();
				c.c.Restore();
				// savedColumnList is still null, so a missing column list reaches
				// CreateCopyColumnOption as null.
				columnList = savedColumnList;
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				columnList = columns;
			}
			
			c.c.SyncParent();
			return this.CreateCopyColumnOption(tableName, columnList);
		}
		/// <summary>
		/// Reads FROM or TO followed by an expression or a COPY FROM option, and keeps the keyword
		/// token for the node. Example: TO STDOUT fails the FROM test, then matches TO and parses
		/// STDOUT as the operand.
		/// </summary>
		protected virtual IPgCopyOption CopyFromOrToClauseOption(in Fragment<Token> s)
		{
			global::Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int __RootIndex = 0;
			Token aToken = null;
			Choice<SqlExpr, IPgCopyFromOption> expressionOrCopyFromOption = default(Choice<SqlExpr, IPgCopyFromOption>);
			Choice<SqlExpr, IPgCopyFromOption> element = default(Choice<SqlExpr, IPgCopyFromOption>);
			bool toTried = false;
			bool keywordMatched;
		
			if (!s.MλAlloc(ref c))
			{
				return null;
			}
			__RootIndex = c.c.RootIndex;
			if (!c.c.MoveNext())
			{
				c.c.Reset(__RootIndex);
				return null;
			}
			// The checkpoint sits after the keyword token is read. Restore after a failed operand
			// therefore leaves that token current for the TO test.
			c.c.Save();
			
			if (!(c.c.Value == null ? false : c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._FROM_, this, default(RObjectType))))
			{
				MλFailed(c.c.Value);
				keywordMatched = false;
			}
			else
			{
				MλMatched(c.c.Value);
				keywordMatched = true;
			}
			
			while (true)
			{
				if (keywordMatched)
				{
					aToken = c.c.Value;
					
					c.c.Save();
					
					expressionOrCopyFromOption = this.GetExprOrFromOption(c.c.CreateFragment());
					if (expressionOrCopyFromOption.MλIsFail<Choice<SqlExpr, IPgCopyFromOption>>())
					{
						c.c.Rollback();
						c.c.Restore();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						element = expressionOrCopyFromOption;
						c.c.SyncParent();
						return this.CreateCopyFromOrToClauseOption(aToken, element);
					}
				}
				// toTried lets TO be tested only once. When FROM matched but its operand failed,
				// the TO test runs on the FROM token and fails, which ends the rule.
				if (toTried)
				{
					break;
				}
				toTried = true;
				if (!(c.c.Value == null ? false : c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._TO_, this, default(RObjectType))))
				{
					MλFailed(c.c.Value);
					break;
				}
				MλMatched(c.c.Value);
				keywordMatched = true;
			}
			c.c.Rollback();
			c.c.Reset(__RootIndex);
			return null;
		}
		/// <summary>
		/// Matches a single BINARY token as an option read after the target. This is separate from
		/// the BINARY that CopyStatement reads directly after COPY.
		/// </summary>
		protected virtual IPgCopyOption CopyBinaryOption(in Fragment<Token> s)
		{
			global::Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int __RootIndex = 0;
			Token element = null;
			
			if (!s.MλAlloc(ref c))
			{
				return null;
			}
			__RootIndex = c.c.RootIndex;
			
			if (c.c.MoveNext())
			{
				if (!(c.c.Value == null ? false : c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._BINARY, this, default(RObjectType))))
				{
					MλFailed(c.c.Value);
				}
				else
				{
					MλMatched(c.c.Value);
					element = c.c.Value;
					
					c.c.SyncParent();
					return this.CreateCopyBinaryOption(element);
				}
			}
			
			c.c.Reset(__RootIndex);
			return null;
		}
		/// <summary>
		/// Matches a lone WITH token. CopyOptions tries it after the longer WITH forms.
		/// </summary>
		protected virtual IPgCopyOption CopyWithOption(in Fragment<Token> s)
		{
			global::Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int __RootIndex = 0;
			Token element = null;
			
			if (!s.MλAlloc(ref c))
			{
				return null;
			}
			__RootIndex = c.c.RootIndex;
			
			if (c.c.MoveNext())
			{
				if (!(c.c.Value == null ? false : c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._WITH, this, default(RObjectType))))
				{
					MλFailed(c.c.Value);
				}
				else
				{
					MλMatched(c.c.Value);
					element = c.c.Value;
					
					c.c.SyncParent();
					return this.CreateCopyWithOption(element);
				}
			}
			
			c.c.Reset(__RootIndex);
			return null;
		}
		/// <summary>
		/// Reads CSV followed by zero or more CSV options. Unlike CopyStatement, no option is
		/// required, so a bare CSV yields a clause whose option list is still null.
		/// </summary>
		protected virtual IPgCopyOption CopyCsvClauseOption(in Fragment<Token> s)
		{
			global::Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int __RootIndex = 0;
			Token csvToken = null;
			IPgCopyCsvOption element = null;
			IList<IPgCopyCsvOption> option = null;
			int optionCount = 0;
			
			if (!s.MλAlloc(ref c))
			{
				return null;
			}
			__RootIndex = c.c.RootIndex;
			
			if (c.c.MoveNext())
			{
				if (!(c.c.Value == null ? false : c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._CSV, this, default(RObjectType))))
				{
					MλFailed(c.c.Value);
				}
				else
				{
					MλMatched(c.c.Value);
					csvToken = c.c.Value;
					
					optionCount = option == null ? 0 : option.Count;
					while (true)
					{
						c.c.Save();
						
						// CSV options are read greedily, and the first failure is rolled back to
						// end the list.
						element = this.CopyCsvOptions(c.c.CreateFragment());
						if (element.MλIsFail<IPgCopyCsvOption>())
						{
							c.c.Rollback();
							break;
						}
						c.c.Sync();
						c.c.Commit();
						
						global::Zenletia.Matchine.Runtime.MatcherOps.AddBinding<IPgCopyCsvOption, IPgCopyCsvOption>(ref option, element);
						
						optionCount = option == null ? 0 : option.Count;
					}
					global::Zenletia.Matchine.Runtime.MatcherOps.SetLength<IPgCopyCsvOption>(option, optionCount);
					
					c.c.SyncParent();
					return this.CreateCopyCsvClauseOption(csvToken, option);
				}
			}
			
			c.c.Reset(__RootIndex);
			return null;
		}
		/// <summary>
		/// Reads an optional USING, then DELIMITERS and an expression, with the same retry scheme
		/// as CopyStatement. Example: USING DELIMITERS ',' keeps the USING token. DELIMITERS ','
		/// fails the USING test, restores to before that token, then reads it as DELIMITERS, giving
		/// a null usingToken.
		/// </summary>
		protected virtual IPgCopyOption CopyDelimitersOption(in Fragment<Token> s)
		{
			global::Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int __RootIndex = 0;
			Token usingToken = null;
			Token delimitersToken = null;
			SqlExpr expression = null;
			SqlExpr delimiter = null;
			Token savedUsingToken = usingToken;
			bool withoutUsingTried;
			bool tryDelimiters;
		
			if (!s.MλAlloc(ref c))
			{
				return null;
			}
			__RootIndex = c.c.RootIndex;
			
			// This checkpoint comes before the optional USING token, so the retry re-reads that
			// token as DELIMITERS.
			c.c.Save();
			
			if (!c.c.MoveNext())
			{
				withoutUsingTried = true;
				tryDelimiters = true;
			}
			else
			{
				withoutUsingTried = false;
				savedUsingToken = usingToken;
				if (!(c.c.Value == null ? false : c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._USING, this, default(RObjectType))))
				{
					MλFailed(c.c.Value);
					tryDelimiters = false;
				}
				else
				{
					MλMatched(c.c.Value);
					usingToken = c.c.Value;
					tryDelimiters = true;
				}
			}
			
			while (true)
			{
				// MoveNext here steps past USING when it matched, and on the retry it re-reads the
				// restored token. Running out of tokens fails the pass.
				if (tryDelimiters && c.c.MoveNext())
				{
					if (!(c.c.Value == null ? false : c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._DELIMITERS, this, default(RObjectType))))
					{
						MλFailed(c.c.Value);
					}
					else
					{
						MλMatched(c.c.Value);
						delimitersToken = c.c.Value;
						
						c.c.Save();
						
						Fragment<Token> fragment = c.c.CreateFragment();
						expression = this.Expression(ref fragment);
						if (expression.MλIsFail<SqlExpr>())
						{
							c.c.Rollback();
						}
						else
						{
							c.c.Sync();
							c.c.Commit();
							delimiter = expression;
							
							c.c.SyncParent();
							return this.CreateCopyDelimitersOption(usingToken, delimitersToken, delimiter);
						}
					}
				}
				// A pass with USING that fails on DELIMITERS or the expression is retried once
				// without USING, where the USING token itself is tested as DELIMITERS.
				if (withoutUsingTried)
				{
					break;
				}
				c.c.Restore();
				withoutUsingTried = true;
				usingToken = savedUsingToken;
				tryDelimiters = true;
			}
			
			// Both passes failed, so the checkpoint is rolled back and the cursor reset before
			// null is returned.
			c.c.Rollback();
			c.c.Reset(__RootIndex);
			return null;
		}
	}
}
