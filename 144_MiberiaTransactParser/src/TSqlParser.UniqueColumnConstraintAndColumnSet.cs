/*
 * Parses a UNIQUE column constraint, the WITH options that can follow it, and a name followed by
 * XML COLUMN_SET FOR ALL_SPARSE_COLUMNS, as part of the TSqlParser partial class. The methods
 * share one pattern: allocate a cursor over the incoming fragment and remember its root index. For
 * each sub-rule they Save, parse a child fragment, then Rollback on failure or Sync and Commit on
 * success. A matched rule calls SyncParent and usually builds its node through a Create method; a
 * failed one calls Reset to the root and returns null. UniqueColumnConstraint reaches the WITH
 * parsing through UniqueColumnConstraintWith, which tries WithFillFactor before WithIndexOption.
 */
namespace Miberia.Transact.Parser
{
	using System.Collections.Generic;
	using Zenletia.Common.Tools.Parser;
	using Zenletia.Matchine.Runtime;
	using Zenletia.Matchine.Runtime.Collections;
	using Zenletia.Matchine.Runtime.Matcher;
	using Zenletia.Parsers.Coco;
	using Miberia.AnsiSql.AST;
	using Miberia.Transact.Sql.Ast;
	using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
	using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
	using NullableFailOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
	
	public partial class TSqlParser : Miberia.AnsiSql.Parser.SqlParser
	{
		/// <summary>
		/// Tries four alternatives in order, each on a fresh allocation of s. The first is UNIQUE
		/// plus a clustered or nonclustered keyword followed by '('. The second is UNIQUE with
		/// optional clustered keyword, WITH option and ON partition, then a required column list.
		/// The third is UNIQUE followed by '('. The fourth has the same optional parts as the
		/// second but no column list. The first and third call SyncParent and return null when they
		/// see the '('; the second and fourth build the node with CreateUniqueColumnConstraint.
		/// </summary>
		protected override SqlColumnConstraint UniqueColumnConstraint(SqlConstraintNameDefinition cndef, in Fragment<Token> s)
		{
			// The steps form a state machine for the two backtracking loops: a Try step parses one
			// optional element and moves forward, a Skip step rewinds past an element and retries
			// the rest without it, and GiveUp ends the loop.
			const int TryWith = 0;
			const int TryOnPartition = 1;
			const int TryColumns = 2;
			const int SkipOnPartition = 3;
			const int SkipWith = 4;
			const int SkipClustered = 5;
			const int GiveUp = 6;
			
			CursorForFragment<Token> c = default;
			
			// Bit flags for optional elements already dropped: 1, 2 and 4 mark ON partition, WITH
			// and the clustered keyword in the second alternative, 8, 16 and 32 the same in the
			// fourth. A Try step clears its bit, and a Skip step that finds its bit already set
			// backs out to the element before it instead.
			uint skipped = 0u;
			
			// Root index of the current allocation, passed to Reset so each alternative starts
			// from the same token.
			int root = 0;
			
			Fragment<Token> f;
			
			Token next = null;
			
			// First alternative: UNIQUE, then a clustered or nonclustered keyword, then a '('
			// checked by lookahead.
			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				
				c.c.Save();
				
				f = c.c.CreateFragment();
				
				SqlUniqueSpecification unique = UniqueSpecification(ref f);
				
				if (FailOps.MλIsFail(unique))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					
					c.c.Commit();
					
					c.c.Save();
					
					f = c.c.CreateFragment();
					
					TSqlClusteredNonClusteredKeyword keyword = ClusteredNonClusteredKeyword(in f);
					
					if (FailOps.MλIsFail(keyword))
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						
						c.c.Commit();
						
						// Reads the token one position ahead of the cursor; if there is none,
						// control falls through to the rewind below and the next alternative runs.
						if (MatcherOps.GetRelativeItem<Token>(ref c.c, 1, ref next))
						{
							if (!(next != null && next.MλMatch(AnsiTokens._LPAR, this, default(RObjectType))))
							{
								this.MλFailed(next);
							}
							else
							{
								this.MλMatched(next);
								
								c.c.SyncParent();
								
								// A '(' here ends the method with null after SyncParent, so none
								// of the later alternatives are tried.
								return null;
							}
						}
					}
				}
			}
			
			c.c.Reset(root);
			
			SqlUniqueSpecification uniqueSpec = null;
			
			TSqlClusteredNonClusteredKeyword clustered = null;
			
			TSqlUniqueColumnConstraintWith constraintWith = null;
			
			TSqlOnPartitionOrExpr onPartition = null;
			
			// These hold the value an element had before its latest attempt, so a Skip step can
			// put the variable back when it drops that element; since everything starts null,
			// dropping an element leaves it null.
			TSqlOnPartitionOrExpr savedOnPartition = onPartition;
			
			TSqlUniqueColumnConstraintWith savedWith = constraintWith;
			
			TSqlClusteredNonClusteredKeyword savedClustered = clustered;
			
			int step;
			
			// When the fragment cannot be allocated, the step is set to GiveUp, so the loop ends
			// without parsing anything.
			if (!s.MλAlloc(ref c))
			{
				step = GiveUp;
			}
			else
			{
				root = c.c.RootIndex;
				
				c.c.Save();
				
				f = c.c.CreateFragment();
				
				SqlUniqueSpecification candidate = UniqueSpecification(ref f);
				
				if (FailOps.MλIsFail(candidate))
				{
					c.c.Rollback();
					
					step = GiveUp;
				}
				else
				{
					c.c.Sync();
					
					c.c.Commit();
					
					uniqueSpec = candidate;
					
					// Outer save point before the optional clustered keyword; the inner Save below
					// guards only the keyword parse, while this one stays for SkipClustered to
					// Restore to or Rollback.
					c.c.Save();
					
					skipped &= ~4u;
					
					savedClustered = clustered;
					
					c.c.Save();
					
					f = c.c.CreateFragment();
					
					TSqlClusteredNonClusteredKeyword keyword = ClusteredNonClusteredKeyword(in f);
					
					if (FailOps.MλIsFail(keyword))
					{
						c.c.Rollback();
						
						step = SkipClustered;
					}
					else
					{
						c.c.Sync();
						
						c.c.Commit();
						
						clustered = keyword;
						
						step = TryWith;
					}
				}
			}
			
			// Example for UNIQUE followed directly by a column list: the clustered keyword fails,
			// so SkipClustered sets bit 4 and goes to TryWith; WITH fails, SkipWith sets bit 2 and
			// goes to TryOnPartition; ON fails, SkipOnPartition sets bit 1 and goes to TryColumns,
			// which succeeds and returns. If the column list is missing too, all three bits end up
			// set and the loop reaches GiveUp.
			while (step != GiveUp)
			{
				switch (step)
				{
					case TryWith:
					{
						// The outer Save marks where WITH begins so SkipWith can return here; the
						// inner Save below wraps only the parse attempt.
						c.c.Save();
						
						skipped &= ~2u;
						
						savedWith = constraintWith;
						
						c.c.Save();
						
						f = c.c.CreateFragment();
						
						TSqlUniqueColumnConstraintWith option = UniqueColumnConstraintWith(in f);
						
						if (FailOps.MλIsFail(option))
						{
							c.c.Rollback();
							
							step = SkipWith;
						}
						else
						{
							c.c.Sync();
							
							c.c.Commit();
							
							constraintWith = option;
							
							step = TryOnPartition;
						}
						
						break;
					}
					case TryOnPartition:
					{
						c.c.Save();
						
						skipped &= ~1u;
						
						savedOnPartition = onPartition;
						
						c.c.Save();
						
						f = c.c.CreateFragment();
						
						TSqlOnPartitionOrExpr partition = OnPartitionOrExpr(in f);
						
						if (FailOps.MλIsFail(partition))
						{
							c.c.Rollback();
							
							step = SkipOnPartition;
						}
						else
						{
							c.c.Sync();
							
							c.c.Commit();
							
							onPartition = partition;
							
							step = TryColumns;
						}
						
						break;
					}
					// The column list is required in this alternative, so a failure here does not
					// end the loop but sends it to SkipOnPartition to retry with fewer optional
					// elements.
					case TryColumns:
					{
						c.c.Save();
						
						f = c.c.CreateFragment();
						
						SqlColumnNameList columns = ColumnNameList(ref f);
						
						if (FailOps.MλIsFail(columns))
						{
							c.c.Rollback();
							
							step = SkipOnPartition;
						}
						else
						{
							c.c.Sync();
							
							c.c.Commit();
							
							c.c.SyncParent();
							
							return CreateUniqueColumnConstraint(cndef, uniqueSpec, clustered, constraintWith, onPartition, columns);
						}
						
						break;
					}
					// Restore rewinds to the outer save point taken before ON partition, and the
					// else branch later discards that point with Rollback before moving back to
					// the WITH step.
					case SkipOnPartition:
					{
						if ((skipped & 1u) == 0u)
						{
							skipped |= 1u;
							
							c.c.Restore();
							
							onPartition = savedOnPartition;
							
							step = TryColumns;
						}
						else
						{
							c.c.Rollback();
							
							step = SkipWith;
						}
						
						break;
					}
					// Dropping WITH returns to TryOnPartition, which clears bit 1, so ON partition
					// gets a fresh try after the shorter prefix.
					case SkipWith:
					{
						if ((skipped & 2u) == 0u)
						{
							skipped |= 2u;
							
							c.c.Restore();
							
							constraintWith = savedWith;
							
							step = TryOnPartition;
						}
						else
						{
							c.c.Rollback();
							
							step = SkipClustered;
						}
						
						break;
					}
					// On the first visit the clustered keyword is dropped and TryWith clears bit 2
					// for a new search; a second visit, with bit 4 set, ends the loop.
					case SkipClustered:
					{
						if ((skipped & 4u) == 0u)
						{
							skipped |= 4u;
							
							c.c.Restore();
							
							clustered = savedClustered;
							
							step = TryWith;
						}
						else
						{
							c.c.Rollback();
							
							step = GiveUp;
						}
						
						break;
					}
				}
			}
			
			// Third alternative: UNIQUE immediately followed by '(' returns null after SyncParent,
			// as the first alternative does after the clustered keyword.
			c.c.Reset(root);
			
			Token following = null;
			
			if (s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				
				c.c.Save();
				
				f = c.c.CreateFragment();
				
				SqlUniqueSpecification unique = UniqueSpecification(ref f);
				
				if (FailOps.MλIsFail(unique))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					
					c.c.Commit();
					
					if (MatcherOps.GetRelativeItem<Token>(ref c.c, 1, ref following))
					{
						if (!(following != null && following.MλMatch(AnsiTokens._LPAR, this, default(RObjectType))))
						{
							this.MλFailed(following);
						}
						else
						{
							this.MλMatched(following);
							
							c.c.SyncParent();
							
							return null;
						}
					}
				}
			}
			
			// Fourth alternative: the element variables and their saved copies are cleared, since
			// the second alternative's loop may have left parsed values in them.
			c.c.Reset(root);
			
			uniqueSpec = null;
			
			clustered = null;
			
			constraintWith = null;
			
			onPartition = null;
			
			savedOnPartition = onPartition;
			
			savedWith = constraintWith;
			
			savedClustered = clustered;
			
			if (!s.MλAlloc(ref c))
			{
				step = GiveUp;
			}
			else
			{
				root = c.c.RootIndex;
				
				c.c.Save();
				
				f = c.c.CreateFragment();
				
				SqlUniqueSpecification candidate = UniqueSpecification(ref f);
				
				if (FailOps.MλIsFail(candidate))
				{
					c.c.Rollback();
					
					step = GiveUp;
				}
				else
				{
					c.c.Sync();
					
					c.c.Commit();
					
					uniqueSpec = candidate;
					
					c.c.Save();
					
					// Uses bit 32 instead of 4 because skipped still holds the bits the second
					// alternative set.
					skipped &= ~32u;
					
					savedClustered = clustered;
					
					c.c.Save();
					
					f = c.c.CreateFragment();
					
					TSqlClusteredNonClusteredKeyword keyword = ClusteredNonClusteredKeyword(in f);
					
					if (FailOps.MλIsFail(keyword))
					{
						c.c.Rollback();
						
						step = SkipClustered;
					}
					else
					{
						c.c.Sync();
						
						c.c.Commit();
						
						clustered = keyword;
						
						step = TryWith;
					}
				}
			}
			
			// This loop has no required tail: once UNIQUE matches, every path reaches
			// TryOnPartition, which returns whether ON partition parses or not, so GiveUp here
			// comes only from a failed allocation or UNIQUE above.
			while (step != GiveUp)
			{
				switch (step)
				{
					case TryWith:
					{
						c.c.Save();
						
						skipped &= ~16u;
						
						savedWith = constraintWith;
						
						c.c.Save();
						
						f = c.c.CreateFragment();
						
						TSqlUniqueColumnConstraintWith option = UniqueColumnConstraintWith(in f);
						
						if (FailOps.MλIsFail(option))
						{
							c.c.Rollback();
							
							step = SkipWith;
						}
						else
						{
							c.c.Sync();
							
							c.c.Commit();
							
							constraintWith = option;
							
							step = TryOnPartition;
						}
						
						break;
					}
					case TryOnPartition:
					{
						c.c.Save();
						
						skipped &= ~8u;
						
						savedOnPartition = onPartition;
						
						c.c.Save();
						
						f = c.c.CreateFragment();
						
						TSqlOnPartitionOrExpr partition = OnPartitionOrExpr(in f);
						
						if (FailOps.MλIsFail(partition))
						{
							c.c.Rollback();
							
							step = SkipOnPartition;
						}
						else
						{
							c.c.Sync();
							
							c.c.Commit();
							
							onPartition = partition;
							
							c.c.SyncParent();
							
							// Passes null for the column list, which this alternative has no
							// syntax for.
							return CreateUniqueColumnConstraint(cndef, uniqueSpec, clustered, constraintWith, onPartition, null);
						}
						
						break;
					}
					// TryOnPartition has just cleared bit 8, so this branch restores to the point
					// before ON and returns the constraint without it.
					case SkipOnPartition:
					{
						if ((skipped & 8u) == 0u)
						{
							skipped |= 8u;
							
							c.c.Restore();
							
							onPartition = savedOnPartition;
							
							c.c.SyncParent();
							
							return CreateUniqueColumnConstraint(cndef, uniqueSpec, clustered, constraintWith, onPartition, null);
						}
						
						c.c.Rollback();
						
						step = SkipWith;
						
						break;
					}
					case SkipWith:
					{
						if ((skipped & 16u) == 0u)
						{
							skipped |= 16u;
							
							c.c.Restore();
							
							constraintWith = savedWith;
							
							step = TryOnPartition;
						}
						else
						{
							c.c.Rollback();
							
							step = SkipClustered;
						}
						
						break;
					}
					case SkipClustered:
					{
						if ((skipped & 32u) == 0u)
						{
							skipped |= 32u;
							
							c.c.Restore();
							
							clustered = savedClustered;
							
							step = TryWith;
						}
						else
						{
							c.c.Rollback();
							
							step = GiveUp;
						}
						
						break;
					}
				}
			}
			
			// Reached only when allocation or UNIQUE failed in the last alternative; null reports
			// no match to the caller.
			c.c.Reset(root);
			
			return null;
		}
		
		/// <summary>
		/// Returns either the WithFillFactor node or the WithIndexOption node, both typed as
		/// TSqlUniqueColumnConstraintWith; the fill-factor form is tried first, each on a fresh
		/// allocation, so when both could match the fill-factor form wins, and null means neither
		/// matched.
		/// </summary>
		protected virtual TSqlUniqueColumnConstraintWith UniqueColumnConstraintWith(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			
			int i = 0;
			
			Fragment<Token> f;
			
			if (s.MλAlloc(ref c))
			{
				i = c.c.RootIndex;
				
				c.c.Save();
				
				f = c.c.CreateFragment();
				
				TSqlWithFillFactor fillFactor = WithFillFactor(in f);
				
				if (FailOps.MλIsFail(fillFactor))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					
					c.c.Commit();
					
					c.c.SyncParent();
					
					return fillFactor;
				}
			}
			
			// Rewinds to the root so WithIndexOption starts at the same token WithFillFactor did.
			c.c.Reset(i);
			
			if (s.MλAlloc(ref c))
			{
				i = c.c.RootIndex;
				
				c.c.Save();
				
				f = c.c.CreateFragment();
				
				TSqlWithIndexOption indexOption = WithIndexOption(in f);
				
				if (FailOps.MλIsFail(indexOption))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					
					c.c.Commit();
					
					c.c.SyncParent();
					
					return indexOption;
				}
			}
			
			c.c.Reset(i);
			
			return null;
		}
		
		/// <summary>
		/// Matches the WITH token directly with MoveNext, then parses FillFactor in a child
		/// fragment; the WITH token is kept so CreateTSqlWithFillFactor receives both. A token
		/// other than WITH, or a FillFactor that fails, ends in Reset and null.
		/// </summary>
		protected virtual TSqlWithFillFactor WithFillFactor(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			
			int i = 0;
			
			Token W278 = null;
			
			if (s.MλAlloc(ref c))
			{
				i = c.c.RootIndex;
				
				if (c.c.MoveNext())
				{
					if (!(c.c.Value != null && c.c.Value.MλMatch(AnsiTokens._WITH, this, default(RObjectType))))
					{
						this.MλFailed(c.c.Value);
					}
					else
					{
						this.MλMatched(c.c.Value);
						
						W278 = c.c.Value;
						
						c.c.Save();
						
						var f1278 = c.c.CreateFragment();
						
						TSqlFillFactor FF279 = FillFactor(in f1278);
						
						if (FailOps.MλIsFail(FF279))
						{
							c.c.Rollback();
						}
						else
						{
							c.c.Sync();
							
							c.c.Commit();
							
							c.c.SyncParent();
							
							return CreateTSqlWithFillFactor(W278, FF279);
						}
					}
				}
			}
			
			c.c.Reset(i);
			
			return null;
		}
		
		/// <summary>
		/// Matches WITH, '(', a comma-separated run of IndexOption items, and ')', in that order;
		/// any mismatch falls through to Reset and null.
		/// </summary>
		protected virtual TSqlWithIndexOption WithIndexOption(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			
			int i = 0;
			
			Token W280 = null;
			
			Token L281 = null;
			
			IList<TSqlIndexOption> lis_282_5 = null;
			
			IList<Token> lis_282_6 = null;
			
			if (s.MλAlloc(ref c))
			{
				i = c.c.RootIndex;
				
				if (c.c.MoveNext())
				{
					if (!(c.c.Value != null && c.c.Value.MλMatch(AnsiTokens._WITH, this, default(RObjectType))))
					{
						this.MλFailed(c.c.Value);
					}
					else
					{
						this.MλMatched(c.c.Value);
						
						W280 = c.c.Value;
						
						if (c.c.MoveNext())
						{
							if (!(c.c.Value != null && c.c.Value.MλMatch(AnsiTokens._LPAR, this, default(RObjectType))))
							{
								this.MλFailed(c.c.Value);
							}
							else
							{
								this.MλMatched(c.c.Value);
								
								L281 = c.c.Value;
								
								c.c.Save();
								
								var f1280 = c.c.CreateFragment();
								
								// Seq fills the two lists passed by reference, one typed for
								// option nodes and one for tokens, and CreateWithIndexOption
								// receives both along with the WITH and parenthesis tokens.
								bool? options = base.Seq<TSqlIndexOption, TSqlParser>(
									this,
									ref f1280,
									new BaseParser.SequenceElementParser<TSqlIndexOption, TSqlParser>((parser, fragment) => parser.IndexOption(in fragment)),
									AnsiTokens._COMMA,
									ref lis_282_5,
									ref lis_282_6,
									false,
									1,
									int.MaxValue);
								
								if (NullableFailOps.MλIsFail(options))
								{
									c.c.Rollback();
								}
								else
								{
									c.c.Sync();
									
									c.c.Commit();
									
									// The closing parenthesis is read only after the sequence is
									// committed, so the cursor sits just past the last option.
									if (c.c.MoveNext())
									{
										if (!(c.c.Value != null && c.c.Value.MλMatch(AnsiTokens._RPAR, this, default(RObjectType))))
										{
											this.MλFailed(c.c.Value);
										}
										else
										{
											this.MλMatched(c.c.Value);
											
											Token R283 = c.c.Value;
											
											c.c.SyncParent();
											
											return CreateWithIndexOption(W280, L281, lis_282_5, lis_282_6, R283);
										}
									}
								}
							}
						}
					}
				}
			}
			
			c.c.Reset(i);
			
			return null;
		}
		
		/// <summary>
		/// Matches a name followed by the tokens XML, COLUMN_SET, FOR and ALL_SPARSE_COLUMNS in
		/// that order; each is passed to CreateColumnSetDefinition, and any mismatch rewinds to the
		/// root and returns null.
		/// </summary>
		protected virtual TSqlColumnSetDefinition ColumnSetDefinition(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			
			int i = 0;
			
			SqlName i284_0 = null;
			
			Token X285 = null;
			
			Token C286 = null;
			
			Token F287 = null;
			
			if (s.MλAlloc(ref c))
			{
				i = c.c.RootIndex;
				
				c.c.Save();
				
				var f1284 = c.c.CreateFragment();
				
				// The name is parsed in its own child fragment, so a failure rolls back before any
				// token is checked.
				i284_0 = Name(ref f1284);
				
				if (FailOps.MλIsFail(i284_0))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					
					c.c.Commit();
					
					if (c.c.MoveNext())
					{
						if (!(c.c.Value != null && c.c.Value.MλMatch(AnsiTokens._XML, this, default(RObjectType))))
						{
							this.MλFailed(c.c.Value);
						}
						else
						{
							this.MλMatched(c.c.Value);
							
							X285 = c.c.Value;
							
							if (c.c.MoveNext())
							{
								// COLUMN_SET and ALL_SPARSE_COLUMNS come from this parser's Tokens
								// class, while XML and FOR come from the ANSI token set.
								if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._COLUMN_SET, this, default(RObjectType))))
								{
									this.MλFailed(c.c.Value);
								}
								else
								{
									this.MλMatched(c.c.Value);
									
									C286 = c.c.Value;
									
									if (c.c.MoveNext())
									{
										if (!(c.c.Value != null && c.c.Value.MλMatch(AnsiTokens._FOR, this, default(RObjectType))))
										{
											this.MλFailed(c.c.Value);
										}
										else
										{
											this.MλMatched(c.c.Value);
											
											F287 = c.c.Value;
											
											if (c.c.MoveNext())
											{
												if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._ALL_SPARSE_COLUMNS, this, default(RObjectType))))
												{
													this.MλFailed(c.c.Value);
												}
												else
												{
													this.MλMatched(c.c.Value);
													
													Token ASC288 = c.c.Value;
													
													c.c.SyncParent();
													
													return CreateColumnSetDefinition(i284_0, X285, C286, F287, ASC288);
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			
			c.c.Reset(i);
			
			return null;
		}
	}
}
