/*
 * Parses a T-SQL table index clause and the table options of a table definition from a token
 * fragment, using a cursor that supports save, rollback, restore and commit points. TableIndex
 * requires INDEX and a name, then tries each optional part in a fixed order. When a part fails,
 * the cursor is restored so the next part starts where the last success ended, and all parts are
 * finally passed to CreateTableIndex. TableOption is an ordered choice over sixteen option rules:
 * it returns the first one that succeeds and rewinds to the same start between attempts.
 * TableOptionMemoryOptiomized matches two literal tokens and hands them to an overload that builds
 * the node.
 */
using System;
using System.Collections.Generic;

using Zenletia.Matchine.Runtime;
using Zenletia.Common.Tools.Parser;

namespace Miberia.Transact.Parser
{
	public partial class TSqlParser : Miberia.AnsiSql.Parser.SqlParser
	{

		/// <summary>
		/// Returns null only when the cursor cannot be allocated or when INDEX or Name fail to
		/// match. Otherwise it always returns the CreateTableIndex result, with null for every
		/// optional part that did not match. For example, "INDEX ix1 UNIQUE WITH ..." yields the
		/// UNIQUE token, a null clustered keyword, and null LPAR, ci, commas and RPAR, because
		/// group 4 fails on WITH and is restored before group 5 runs.
		/// </summary>
		protected virtual Miberia.Transact.Sql.Ast.TSqlTableIndex TableIndex(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) 
		{
			// INDEX Name [UNIQUE] [ClusteredNonClusteredKeyword] [COLUMNSTORE] [LPAR IndexColumnItem -COMMA IndexColumnItem RPAR] [WithIndexOption] [OnPartitionOrExpr] [FileStreamOn]

			// inline: declaring variables
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			// Reused for every sub-rule call and recreated from the cursor just before each call,
			// so each sub-rule sees the tokens starting at the current position.
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
			// Root index at entry; every failure of a required element resets the cursor to it, so
			// the caller sees no tokens consumed.
			int start = 0;
			bool test;
			
			// Elements:
			Zenletia.Parsers.Coco.Token INDEX = null;
			Miberia.AnsiSql.AST.SqlName Name = null;
			// Name holds the raw sub-rule result, which may be a fail marker. validName is
			// assigned only after the fail test passes, so only a real node reaches
			// CreateTableIndex. The other valid* variables follow the same split.
			Miberia.AnsiSql.AST.SqlName validName = null;
			Zenletia.Parsers.Coco.Token UNIQUE = null;
			Miberia.Transact.Sql.Ast.TSqlClusteredNonClusteredKeyword ClusteredNonClusteredKeyword = null;
			Miberia.Transact.Sql.Ast.TSqlClusteredNonClusteredKeyword validClusteredNonClusteredKeyword = null;
			Zenletia.Parsers.Coco.Token COLUMNSTORE = null;
			Zenletia.Parsers.Coco.Token LPAR = null;
			IList<Miberia.AnsiSql.AST.SqlColumnNameElement> ci = null;
			IList<Zenletia.Parsers.Coco.Token> commas = null;
			Zenletia.Parsers.Coco.Token RPAR = null;
			Miberia.Transact.Sql.Ast.TSqlWithIndexOption WithIndexOption = null;
			Miberia.Transact.Sql.Ast.TSqlWithIndexOption validWithIndexOption = null;
			Miberia.Transact.Sql.Ast.TSqlOnPartitionOrExpr OnPartitionOrExpr = null;
			Miberia.Transact.Sql.Ast.TSqlOnPartitionOrExpr validOnPartitionOrExpr = null;
			Miberia.Transact.Sql.Ast.TSqlFileStreamOn FileStreamOn = null;
			Miberia.Transact.Sql.Ast.TSqlFileStreamOn validFileStreamOn = null;
			// The fallbacks hold the previous valid value for groups 7, 6 and 5. Each group
			// refreshes its fallback at its start, so a failed attempt restores the earlier value,
			// which here is always null.
			Miberia.Transact.Sql.Ast.TSqlFileStreamOn fallback1 = validFileStreamOn;
			Miberia.Transact.Sql.Ast.TSqlOnPartitionOrExpr fallback2 = validOnPartitionOrExpr;
			Miberia.Transact.Sql.Ast.TSqlWithIndexOption fallback3 = validWithIndexOption;

			// Snapshot of the four column-list variables. Group 4 rebuilds it right before its
			// attempt and copies it back when the list does not fully match, so a half-parsed list
			// leaves no partial values behind.
			var rule_column_name = new 
			{
				rpar = RPAR,
				commas = commas,
				ci = ci,
				lpar=LPAR
			};

			// The matched_* locals keep the value an optional element had before its attempt, so a
			// mismatch can put it back.
			var matched_UNIQUE = UNIQUE;
			var matched_ClusteredNonClusteredKeyword = validClusteredNonClusteredKeyword;
			var matched_COLUMNSTORE = COLUMNSTORE;

			// When the cursor cannot be allocated, null is returned so callers see that no index
			// clause is present and no tokens were consumed.
			if(!s.MλAlloc(ref c))
			{
				c.c.Restore();
				validFileStreamOn = fallback1;
				c.c.SyncParent();
				return null;
			}

			// MATCHING LITERAL OPTION (REQUIRED): INDEX
			start = c.c.RootIndex; //save the index at the beginning
			// INDEX is required, so running out of tokens here resets to start and returns null.
			if(!c.c.MoveNext())
			{
				c.c.Reset(start);
				return null;
			}

			// A null token counts as a match only if the expected token constant is itself null.
			// The same check is repeated for every literal below.
			if(c.c.Value is null)
			{
				test = Miberia.AnsiSql.Parser.Tokens._INDEX == null;
			}
			else
			{
				test = (c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._INDEX, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)));
			}

			// A mismatch is reported through MλFailed before rewinding. MλMatched is called on
			// success, so every literal attempt reports exactly one of the two.
			if(!test)
			{
				MλFailed(c.c.Value);
				c.c.Reset(start);
				return null;
			}
			MλMatched(c.c.Value);
			INDEX = c.c.Value;

			// ASK: Rule call: Name ...
			c.c.Save();
			fragment = c.c.CreateFragment();
			Name = this.Name(ref fragment);
			// Failure is detected with MλIsFail on the returned value rather than by a null check.
			if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlName>(Name))
			{
				c.c.Rollback();
				c.c.Reset(start);
				return null;
			}
			c.c.Sync();
			c.c.Commit();
			validName = Name;

			// [GROUP 1] BEGIN: [UNIQUE]
			c.c.Save();
			if(c.c.MoveNext())
			{
				matched_UNIQUE = UNIQUE;
				if(c.c.Value is null)
				{
					test = Miberia.AnsiSql.Parser.Tokens._UNIQUE == null;
				}
				else
				{
					test = (c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._UNIQUE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)));
				}

				if(!test)
				{
					MλFailed(c.c.Value);
					c.c.Restore();
					UNIQUE = matched_UNIQUE;
				}
				else
				{
					MλMatched(c.c.Value);
					UNIQUE = c.c.Value;
				}
			}
			// [GROUP 1] END

			// [GROUP 2] BEGIN: [ClusteredNonClusteredKeyword]
			c.c.Save();
			matched_ClusteredNonClusteredKeyword = validClusteredNonClusteredKeyword;
			c.c.Save();
			fragment = c.c.CreateFragment();
			ClusteredNonClusteredKeyword = this.ClusteredNonClusteredKeyword(in fragment);
			if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Transact.Sql.Ast.TSqlClusteredNonClusteredKeyword>(ClusteredNonClusteredKeyword))
			{
				c.c.Rollback();
				c.c.Restore();
				validClusteredNonClusteredKeyword = matched_ClusteredNonClusteredKeyword;
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				validClusteredNonClusteredKeyword = ClusteredNonClusteredKeyword;
			}
			// [GROUP 2] END

			// [GROUP 3] BEGIN: [COLUMNSTORE]
			c.c.Save();
			// COLUMNSTORE is matched against the unqualified Tokens class, unlike INDEX, UNIQUE
			// and the punctuation, which come from Miberia.AnsiSql.Parser.Tokens.
			if(c.c.MoveNext())
			{
				matched_COLUMNSTORE = COLUMNSTORE;
				if(c.c.Value is null)
				{
					test = Tokens._COLUMNSTORE == null;
				}
				else
				{
					test = (c.c.Value.MλMatch(Tokens._COLUMNSTORE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)));
				}

				if(!test)
				{
					MλFailed(c.c.Value);
					c.c.Restore();
					COLUMNSTORE = matched_COLUMNSTORE;
				}
				else
				{
					MλMatched(c.c.Value);
					COLUMNSTORE = c.c.Value;
				}
			}
			// [GROUP 3] END

			// [GROUP 4] BEGIN: [LPAR IndexColumnItem -COMMA IndexColumnItem RPAR]
			c.c.Save();
			if(c.c.MoveNext())
			{
				rule_column_name = new 
				{
					rpar = RPAR,
					commas = commas,
					ci = ci,
					lpar=LPAR
				};
				// Every partial failure inside the group only leaves parsed false. The single
				// check at the end then performs the restore and the variable reset.
				bool parsed = false;

				if(c.c.Value is null)
				{
					test = Miberia.AnsiSql.Parser.Tokens._LPAR == null;
				}
				else
				{
					test = (c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)));
				}

				if(!test)
				{
					MλFailed(c.c.Value);
				}
				else
				{
					MλMatched(c.c.Value);
					LPAR = c.c.Value;
					c.c.Save();
					fragment = c.c.CreateFragment();
					// Seq parses IndexColumnItem elements separated by COMMA into ci and commas,
					// requiring at least 1 item with no practical upper bound. The lambda adapts
					// IndexColumnItem, which takes its fragment by ref, to the
					// SequenceElementParser delegate.
					if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(
						Seq<Miberia.AnsiSql.AST.SqlColumnNameElement, TSqlParser>(this, ref fragment, new SequenceElementParser<Miberia.AnsiSql.AST.SqlColumnNameElement, TSqlParser>((TSqlParser p, Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s2) => {return p.IndexColumnItem(ref s2);}), Miberia.AnsiSql.Parser.Tokens._COMMA, ref ci, ref commas, false, 1, int.MaxValue))
					){
						// A failed list only rolls back its own save point. The group's outer
						// Restore happens later because parsed is still false.
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						// RPAR must be the very next token after the last column item. Anything
						// else, or the end of input, leaves parsed false.
						if(c.c.MoveNext())
						{
							if(c.c.Value is null)
							{
								test = Miberia.AnsiSql.Parser.Tokens._RPAR == null;
							}
							else
							{
								test = (c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)));
							}

							if(!test)
							{
								MλFailed(c.c.Value);
							}
							else
							{
								MλMatched(c.c.Value);
								RPAR = c.c.Value;
								parsed = true;
							}
						}
					}
				}

				if(!parsed)
				{
					c.c.Restore();
					RPAR = rule_column_name.rpar;
					commas = rule_column_name.commas;
					ci = rule_column_name.ci;
					LPAR = rule_column_name.lpar;
				}
			}
			// [GROUP 4] END

			// [GROUP 5] BEGIN: [WithIndexOption]
			c.c.Save();
			fallback3 = validWithIndexOption;
			c.c.Save();
			fragment = c.c.CreateFragment();
			WithIndexOption = this.WithIndexOption(in fragment);
			if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Transact.Sql.Ast.TSqlWithIndexOption>(WithIndexOption))
			{
				c.c.Rollback();
				c.c.Restore();
				validWithIndexOption = fallback3;
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				validWithIndexOption = WithIndexOption;
			}
			// [GROUP 5] END

			// [GROUP 6] BEGIN: [OnPartitionOrExpr]
			c.c.Save();
			fallback2 = validOnPartitionOrExpr;
			c.c.Save();
			fragment = c.c.CreateFragment();
			OnPartitionOrExpr = this.OnPartitionOrExpr(in fragment);
			if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Transact.Sql.Ast.TSqlOnPartitionOrExpr>(OnPartitionOrExpr))
			{
				c.c.Rollback();
				c.c.Restore();
				validOnPartitionOrExpr = fallback2;
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				validOnPartitionOrExpr = OnPartitionOrExpr;
			}
			// [GROUP 6] END

			// [GROUP 7] BEGIN: [FileStreamOn]
			c.c.Save();
			fallback1 = validFileStreamOn;
			c.c.Save();
			fragment = c.c.CreateFragment();
			FileStreamOn = this.FileStreamOn(in fragment);
			if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Transact.Sql.Ast.TSqlFileStreamOn>(FileStreamOn))
			{
				c.c.Rollback();
				c.c.Restore();
				validFileStreamOn = fallback1;
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				validFileStreamOn = FileStreamOn;
			}
			// [GROUP 7] END

			c.c.SyncParent();
			// UNIQUE and COLUMNSTORE are passed as raw tokens, or null when absent. The sub-rule
			// results go through their valid* variables, so no fail marker is passed on.
			return CreateTableIndex(INDEX, validName, UNIQUE, validClusteredNonClusteredKeyword, COLUMNSTORE, LPAR, ci, commas, RPAR, validWithIndexOption, validOnPartitionOrExpr, validFileStreamOn);
		}

		/// <summary>
		/// This is an ordered choice: the first alternative whose sub-rule does not return a fail
		/// marker wins and is returned, and null means none matched. Order matters whenever two
		/// option rules could accept the same leading tokens, because the later one is never tried.
		/// </summary>
		protected virtual Miberia.Transact.Sql.Ast.TSqlTableOption TableOption(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) 
		{
			
			// inline: declaring variables
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int start = 0;

			// Each alternative allocates a new cursor from s, so every alternative starts at the
			// same position in the fragment. Rollback undoes the failed sub-rule's consumption.
			if(s.MλAlloc(ref c)) //1st alternative
			{
				start = c.c.RootIndex;
				c.c.Save();
				// ASK: Rule call: ExternalTableDataSourceOption ...
				Miberia.Transact.Sql.Ast.TSqlTableOptionDataSource thisValue = ExternalTableDataSourceOption(c.c.CreateFragment());
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Transact.Sql.Ast.TSqlTableOptionDataSource>(thisValue))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return thisValue;
				}
			}
			// Rewinds to the root index recorded by the failed alternative before the next one is
			// tried.
			c.c.Reset(start);

			if(s.MλAlloc(ref c)) //2nd alternative
			{
				start = c.c.RootIndex;
				c.c.Save();
				// ASK: Rule call: ExternalTableLocationOption ...
				Miberia.Transact.Sql.Ast.TSqlTableOptionExternalLocation thisValue = ExternalTableLocationOption(c.c.CreateFragment());
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Transact.Sql.Ast.TSqlTableOptionExternalLocation>(thisValue))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return thisValue;
				}
			}
			c.c.Reset(start);

			if(s.MλAlloc(ref c)) //3rd alternative
			{
				start = c.c.RootIndex;
				c.c.Save();
				// ASK: Rule call: ExternalTableFileFormatOption ...
				Miberia.Transact.Sql.Ast.TSqlTableOptionFileFormat thisValue = ExternalTableFileFormatOption(c.c.CreateFragment());
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Transact.Sql.Ast.TSqlTableOptionFileFormat>(thisValue))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return thisValue;
				}
			}
			c.c.Reset(start);

			if(s.MλAlloc(ref c)) //4th alternative
			{
				start = c.c.RootIndex;
				c.c.Save();
				// ASK: Rule call: ExternalTableRejectTypeOption ...
				Miberia.Transact.Sql.Ast.TSqlTableOptionRejectType thisValue = ExternalTableRejectTypeOption(c.c.CreateFragment());
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Transact.Sql.Ast.TSqlTableOptionRejectType>(thisValue))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return thisValue;
				}
			}
			c.c.Reset(start);

			if(s.MλAlloc(ref c)) //5th alternative
			{
				start = c.c.RootIndex;
				c.c.Save();
				// ASK: Rule call: ExternalTableRejectValueOption ...
				Miberia.Transact.Sql.Ast.TSqlTableOptionRejectValue thisValue = ExternalTableRejectValueOption(c.c.CreateFragment());
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Transact.Sql.Ast.TSqlTableOptionRejectValue>(thisValue))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return thisValue;
				}
			}
			c.c.Reset(start);

			if(s.MλAlloc(ref c)) //6th alternative
			{
				start = c.c.RootIndex;
				c.c.Save();
				// ASK: Rule call: TableOptionDataCompression ...
				Miberia.Transact.Sql.Ast.TSqlTableOptionDataCompression thisValue = TableOptionDataCompression(c.c.CreateFragment());
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Transact.Sql.Ast.TSqlTableOptionDataCompression>(thisValue))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return thisValue;
				}
			}
			c.c.Reset(start);

			if(s.MλAlloc(ref c)) //7th alternative
			{
				start = c.c.RootIndex;
				c.c.Save();
				// ASK: Rule call: TableOptionDataDeletion ...
				Miberia.Transact.Sql.Ast.TSqlTableOptionDataDeletion thisValue = TableOptionDataDeletion(c.c.CreateFragment());
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Transact.Sql.Ast.TSqlTableOptionDataDeletion>(thisValue))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return thisValue;
				}
			}
			c.c.Reset(start);

			if(s.MλAlloc(ref c)) //8th alternative
			{
				start = c.c.RootIndex;
				c.c.Save();
				// ASK: Rule call: TableOptionRemote ...
				Miberia.Transact.Sql.Ast.TSqlTableOptionRemote thisValue = TableOptionRemote(c.c.CreateFragment());
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Transact.Sql.Ast.TSqlTableOptionRemote>(thisValue))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return thisValue;
				}
			}
			c.c.Reset(start);

			if(s.MλAlloc(ref c)) //9th alternative
			{
				start = c.c.RootIndex;
				c.c.Save();
				// ASK: Rule call: TableOptionSystemVersioning ...
				Miberia.Transact.Sql.Ast.TSqlTableOptionSystemVersioning thisValue = TableOptionSystemVersioning(c.c.CreateFragment());
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Transact.Sql.Ast.TSqlTableOptionSystemVersioning>(thisValue))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return thisValue;
				}
			}
			c.c.Reset(start);

			if(s.MλAlloc(ref c)) //10th alternative
			{
				start = c.c.RootIndex;
				c.c.Save();
				// ASK: Rule call: TableOptionHeap ...
				Miberia.Transact.Sql.Ast.TSqlTableOptionHeap thisValue = TableOptionHeap(c.c.CreateFragment());
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Transact.Sql.Ast.TSqlTableOptionHeap>(thisValue))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return thisValue;
				}
			}
			c.c.Reset(start);

			if(s.MλAlloc(ref c)) //11th alternative
			{
				start = c.c.RootIndex;
				c.c.Save();
				// ASK: Rule call: TableOptionClusteredIndex ...
				Miberia.Transact.Sql.Ast.TSqlTableOptionClusteredIndex thisValue = TableOptionClusteredIndex(c.c.CreateFragment());
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Transact.Sql.Ast.TSqlTableOptionClusteredIndex>(thisValue))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return thisValue;
				}
			}
			c.c.Reset(start);

			if(s.MλAlloc(ref c)) //12th alternative
			{
				start = c.c.RootIndex;
				c.c.Save();
				// ASK: Rule call: DistributionOption ...
				Miberia.Transact.Sql.Ast.TSqlTableOptionDistribution thisValue = DistributionOption(c.c.CreateFragment());
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Transact.Sql.Ast.TSqlTableOptionDistribution>(thisValue))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return thisValue;
				}
			}
			c.c.Reset(start);

			if(s.MλAlloc(ref c)) //13th alternative
			{
				start = c.c.RootIndex;
				c.c.Save();
				// ASK: Rule call: TableOptionPartition ...
				Miberia.Transact.Sql.Ast.TSqlTableOptionPartition thisValue = TableOptionPartition(c.c.CreateFragment());
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Transact.Sql.Ast.TSqlTableOptionPartition>(thisValue))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return thisValue;
				}
			}
			c.c.Reset(start);

			if(s.MλAlloc(ref c)) //14th alternative
			{
				start = c.c.RootIndex;
				c.c.Save();
				// ASK: Rule call: TableOptionFileTable ...
				Miberia.Transact.Sql.Ast.TSqlTableOptionFileTable thisValue = TableOptionFileTable(c.c.CreateFragment());
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Transact.Sql.Ast.TSqlTableOptionFileTable>(thisValue))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return thisValue;
				}
			}
			c.c.Reset(start);

			// This alternative uses the rule defined below, which matches MEMORY_OPTIMIZED and EQ
			// itself before delegating.
			if(s.MλAlloc(ref c)) //15th alternative
			{
				start = c.c.RootIndex;
				c.c.Save();
				// ASK: Rule call: TableOptionMemoryOptiomized ...
				Miberia.Transact.Sql.Ast.TSqlTableOptionMemoryOptimized thisValue = TableOptionMemoryOptiomized(c.c.CreateFragment());
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Transact.Sql.Ast.TSqlTableOptionMemoryOptimized>(thisValue))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return thisValue;
				}
			}
			c.c.Reset(start);

			// The last alternative is typed as the base TSqlTableOption rather than a specific
			// subclass.
			if(s.MλAlloc(ref c)) //16th alternative
			{
				start = c.c.RootIndex;
				c.c.Save();
				// ASK: Rule call: TableOptionLockEscalation ...
				Miberia.Transact.Sql.Ast.TSqlTableOption thisValue = TableOptionLockEscalation(c.c.CreateFragment());
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Transact.Sql.Ast.TSqlTableOption>(thisValue))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return thisValue;
				}
			}
			c.c.Reset(start);

			// Reached only after all sixteen alternatives fail or cannot allocate a cursor, with
			// the cursor reset after each one.
			return null;
		}


		/// <summary>
		/// Matches MEMORY_OPTIMIZED followed by EQ. It then passes both tokens and a fragment
		/// starting after EQ to the three-argument overload of the same name, and returns that
		/// overload's result. A mismatch at any of these steps falls through to the reset and a
		/// null return.
		/// </summary>
		protected virtual Miberia.Transact.Sql.Ast.TSqlTableOptionMemoryOptimized TableOptionMemoryOptiomized(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) 
		{
			
			// inline: declaring variables
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int start = 0;
			
			// Elements:
			Zenletia.Parsers.Coco.Token MEMORY_OPTIMIZED = null;
			// Stays null unless EQ matches. It is only used when the overload call is reached.
			Zenletia.Parsers.Coco.Token EQ = null;
			// MEMORY_OPTIMIZED EQ TableOptionMemoryOptiomized

			if(s.MλAlloc(ref c))
			{
				// Sequence
				start = c.c.RootIndex;
				if(c.c.MoveNext()) 
				{
					// MATCHING LITERAL OPTION (GROUP 0)
					bool test;
					if(c.c.Value is null)
					{
						test = Tokens._MEMORY_OPTIMIZED == null;
					}
					else
					{
						test = (c.c.Value.MλMatch(Tokens._MEMORY_OPTIMIZED, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)));
					}

					if(!test)
					{
						MλFailed(c.c.Value);
					}
					else
					{
						MλMatched(c.c.Value);
						MEMORY_OPTIMIZED = c.c.Value;

						// EQ must directly follow MEMORY_OPTIMIZED; an exhausted fragment at this
						// point is a failure.
						if(c.c.MoveNext()) 
						{
							// MATCHING LITERAL OPTION (GROUP 1)
							if(c.c.Value is null)
							{
								test = Miberia.AnsiSql.Parser.Tokens._EQ == null;
							}
							else
							{
								test = (c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)));
							}

							if(!test)
							{
								MλFailed(c.c.Value);
							}
							else
							{
								MλMatched(c.c.Value);
								EQ = c.c.Value;
								// The save point lets Rollback undo whatever the overload consumed
								// if it returns a fail marker.
								c.c.Save();

								// ASK: Rule call: TableOptionMemoryOptiomized ...
								Miberia.Transact.Sql.Ast.TSqlTableOptionMemoryOptimized thisValue = TableOptionMemoryOptiomized(MEMORY_OPTIMIZED, EQ, c.c.CreateFragment());
								if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Transact.Sql.Ast.TSqlTableOptionMemoryOptimized>(thisValue))
								{
									c.c.Rollback();
								}
								else
								{
									c.c.Sync();
									c.c.Commit();
									c.c.SyncParent();
									return thisValue;
								}
							}
						}
					}
				}
			}

			// Every failure path reaches this point. Resetting to start means a failed attempt
			// consumes no tokens, which TableOption relies on when it moves on to its 16th
			// alternative.
			c.c.Reset(start);
			return null;
	   }
	   
	} // end class
}//end namespace
