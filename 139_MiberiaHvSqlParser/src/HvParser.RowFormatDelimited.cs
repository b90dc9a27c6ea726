/*
 * Parses the STORED AS/BY clause, the ROW FORMAT clause and its DELIMITED options into AST nodes,
 * as a set of rule methods on the parser. Each rule allocates a cursor over the token fragment it
 * receives and matches keywords with MλMatch. It hands sub-rules fragments created from that
 * cursor, rolling back a sub-rule that fails and syncing and committing one that succeeds.
 * RowFormat needs one RowFormatOption, which tries Delimited and then Serde. Delimited gathers any
 * number of DelimitedOption results, each tried as FIELDS, COLLECTION ITEMS, MAP KEYS, LINES and
 * DelimitedNull in that order. A failing rule resets its cursor to the root index it recorded and
 * returns the default of its result type, which callers test with MλIsFail.
 */
namespace Miberia.Hv.Sql.Parser
{
    using Miberia.Hv.Sql.Ast;
    using System.Collections.Generic;
    using System;
    using Zenletia.Parsers.Coco;    
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Common.AST;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.Matcher; 
    using AMMM = Zenletia.Matchine.Runtime.MatcherOps;
    using TMM = Zenletia.Matchine.Runtime.Matcher.RObjectType;
	using AFT = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
	
	
    public partial class HvParser : Miberia.AnsiSql.Parser.SqlParser
    {
		
		/// <summary>
		/// Matches STORED, then either AS or BY, then a required StoredOption, and builds the node
		/// from the STORED token, the AS or BY token and the option. AS is tried first. If AS does
		/// not match, or the option after it fails, control comes back to the same token to try BY.
		/// If neither path yields an option, the cursor is reset and the default is returned.
		/// </summary>
		protected virtual global::Miberia.Hv.Sql.Ast.HvStored Stored(in Fragment<Token> s)
		{
			#region Linear
			
			CursorForFragment<Token> c = default;
			// Bit 0x1 records that the BY alternative has already been tried, so the retry at
			// Label_Fail2 runs at most once and a second failure leaves the rule.
			UInt32 __FailedOP = 0x0;
			
			Int32 __CI0 = 0x0;
			Token T0 = default;
			Token T1 = default;
			HvStoredOption N2 = default; 
			HvStoredOption N3 = default; 
			N3 = default(HvStoredOption);
			if (!s.MλAlloc(ref c))
			{
				goto Label_Fail1;
			}
			__CI0 = c.RootIndex;
			if (!c.MoveNext())
			{
				goto Label_Fail1;
			}
						// A null token counts as a mismatch, so an exhausted fragment fails the
						// rule instead of throwing.
						if ((c.Value == null) 
			    		|| (!c.Value.MλMatch<TMM>(Tokens._STORED, this, default(TMM))))
			{				MλFailed(c.Value);
				goto Label_Fail1;
			}
			MλMatched(c.Value);
			T0 = c.Value;
			
			if (!c.MoveNext())
			{
				goto Label_Fail1;
			}
			
			// This save point is taken before AS is tested, so the BY retry can come back to it
			// after a failed StoredOption.
			c.Save();
			__FailedOP &= 0xFFFFFFFE;
			
						// A mismatch here jumps straight to the BY test without Restore, since
						// testing AS did not advance the cursor and BY is then checked against the
						// same token.
						if ((c.Value == null) 
			    		|| (!c.Value.MλMatch<TMM>(Miberia.AnsiSql.Parser.Tokens._AS, this, default(TMM))))
			{				MλFailed(c.Value);
				goto Label_Fail2;
			}
			MλMatched(c.Value);
			// Both the AS path and the BY path land here, so T1 holds whichever keyword matched.
			Label_L0:
			T1 = c.Value;
			
			c.Save();
			{
				N2 = 
			StoredOption(
			
			c.CreateFragment());
				if (AFT.MatcherOps.MλIsFail<global::Miberia.Hv.Sql.Ast.HvStoredOption>(N2)) 
				{
					c.Rollback();
				}
				else
				{					c.Sync(); 
					c.Commit();
					
					N3 = N2;
					goto Label_L3;
				}
			}
			// Reached only when StoredOption failed after a matched keyword; the cursor is
			// restored to the save point taken before that keyword.
			Label_Fail0: ;
			c.Restore(); 
			Label_Fail2: ;
			// On the first failure the bit is still clear, so BY gets one try; on a later failure
			// the bit is set and the rule gives up.
			if ((__FailedOP & 0x1) == 0)
			{
				__FailedOP |= 0x1;
				if ((c.Value != null) 
				    && (c.Value.MλMatch<TMM>(Miberia.AnsiSql.Parser.Tokens._BY, this, default(TMM)))) 
				{
					MλMatched(c.Value);
					goto Label_L0;
				}
				else
				{
					MλFailed(c.Value);
				}
			}
			// Drops the save point taken before the AS/BY test before the whole rule resets.
			c.Rollback();
			Label_Fail1: ;
			// Reset returns the cursor to the root index recorded at entry, so a failed rule
			// leaves the caller's position as it was.
			c.Reset(__CI0);
			goto Label_Epilog0;
			// On success, SyncParent runs before the node is built and returned.
			Label_L3:
			c.SyncParent();
			return CreateStored(
			T0, T1, N3);
			Label_Epilog0: ;
			return default(global::Miberia.Hv.Sql.Ast.HvStored);
			#endregion Linear
		}
		/// <summary>
		/// Matches ROW then FORMAT, then a required RowFormatOption. The node is built from both
		/// keyword tokens and that option. Missing tokens, a mismatch or a failed option all reset
		/// to the entry index and return the default.
		/// </summary>
		protected virtual global::Miberia.Hv.Sql.Ast.HvRowFormat RowFormat(in Fragment<Token> s)
		{
			#region Linear
			
			CursorForFragment<Token> c = default;
			
			Int32 __CI0 = 0x0;
			Token T0 = default;
			Token T1 = default;
			HvRowFormatOption N2 = default; 
			HvRowFormatOption N3 = default; 
			N3 = default(HvRowFormatOption);
			if (!s.MλAlloc(ref c))
			{
				goto Label_Fail0;
			}
			__CI0 = c.RootIndex;
			if (!c.MoveNext())
			{
				goto Label_Fail0;
			}
			
						if ((c.Value == null) 
			    		|| (!c.Value.MλMatch<TMM>(Miberia.AnsiSql.Parser.Tokens._ROW, this, default(TMM))))
			{				MλFailed(c.Value);
				goto Label_Fail0;
			}
			MλMatched(c.Value);
			T0 = c.Value;
			
			if (!c.MoveNext())
			{
				goto Label_Fail0;
			}
			
						if ((c.Value == null) 
			    		|| (!c.Value.MλMatch<TMM>(Miberia.AnsiSql.Parser.Tokens._FORMAT, this, default(TMM))))
			{				MλFailed(c.Value);
				goto Label_Fail0;
			}
			MλMatched(c.Value);
			T1 = c.Value;
			
			c.Save();
			{
				N2 = 
			RowFormatOption(
			
			c.CreateFragment());
				if (AFT.MatcherOps.MλIsFail<global::Miberia.Hv.Sql.Ast.HvRowFormatOption>(N2)) 
				{
					c.Rollback();
				}
				else
				{					c.Sync(); 
					c.Commit();
					
					N3 = N2;
					goto Label_L0;
				}
			}
			// Shared failure exit, reached from any keyword mismatch and from a failed
			// RowFormatOption.
			Label_Fail0: ;
			c.Reset(__CI0);
			goto Label_Epilog0;
			Label_L0:
			c.SyncParent();
			return CreateRowFormat(
			T0, T1, N3);
			Label_Epilog0: ;
			return default(global::Miberia.Hv.Sql.Ast.HvRowFormat);
			#endregion Linear
		}
		/// <summary>
		/// Ordered choice: the first alternative that parses is returned. Delimited is tried before
		/// Serde, so input that Delimited accepts never reaches Serde. Each alternative allocates a
		/// fresh cursor from the same fragment, so both start at the same token.
		/// </summary>
		protected virtual global::Miberia.Hv.Sql.Ast.HvRowFormatOption RowFormatOption(in Fragment<Token> s)
		{
			#region Linear
			
			CursorForFragment<Token> c = default;
			
			Int32 __CI0 = 0x0;
			HvRowFormatDelimited N0 = default; 
			HvRowFormatDelimited N1 = default; 
			N1 = default(HvRowFormatDelimited);
			// If allocation fails, the Delimited alternative is skipped and Serde is tried next.
			if (s.MλAlloc(ref c))
			{
				__CI0 = c.RootIndex;
				c.Save();
				{
					N0 = 
			Delimited(
			
			c.CreateFragment());
					if (AFT.MatcherOps.MλIsFail<global::Miberia.Hv.Sql.Ast.HvRowFormatDelimited>(N0)) 
					{
						c.Rollback();
					}
					else
					{						c.Sync(); 
						c.Commit();
						
						N1 = N0;
						goto Label_L0;
					}
				}
			}
			c.Reset(__CI0);
			goto Label_Fail0;
			Label_L0:
			c.SyncParent();
			return N1;
			// Serde alternative, reached only after Delimited failed.
			Label_Fail0: ;
			HvRowFormatSerde N2 = default; 
			HvRowFormatSerde N3 = default; 
			N3 = default(HvRowFormatSerde);
			if (s.MλAlloc(ref c))
			{
				__CI0 = c.RootIndex;
				c.Save();
				{
					N2 = 
			Serde(
			
			c.CreateFragment());
					if (AFT.MatcherOps.MλIsFail<global::Miberia.Hv.Sql.Ast.HvRowFormatSerde>(N2)) 
					{
						c.Rollback();
					}
					else
					{						c.Sync(); 
						c.Commit();
						
						N3 = N2;
						goto Label_L1;
					}
				}
			}
			c.Reset(__CI0);
			goto Label_Fail1;
			Label_L1:
			c.SyncParent();
			return N3;
			Label_Fail1: ;
			// Neither alternative matched; the default result signals failure to RowFormat.
			return default(global::Miberia.Hv.Sql.Ast.HvRowFormatOption);
			#endregion Linear
		}
		/// <summary>
		/// Matches DELIMITED followed by zero or more DelimitedOption entries. The rule succeeds
		/// even when no option follows the keyword. The options are passed to
		/// CreateRowFormatDemilited in the order they were parsed.
		/// </summary>
		protected virtual global::Miberia.Hv.Sql.Ast.HvRowFormatDelimited Delimited(in Fragment<Token> s)
		{
			#region Linear
			
			CursorForFragment<Token> c = default;
			
			Int32 __CI0 = 0x0;
			Token T0 = default;
			HvRowFormatDelimitedOption N1 = default; 
			// Declared as the default and only assigned through AddBinding, so with no options the
			// default value is what reaches CreateRowFormatDemilited.
			IList<HvRowFormatDelimitedOption> IList0 = default; 
			Int32 ListCount0 = 0;
			if (s.MλAlloc(ref c))
			{
				__CI0 = c.RootIndex;
				if (!c.MoveNext())
				{
					goto Label_Fail0;
				}
				
								if ((c.Value == null) 
				    		|| (!c.Value.MλMatch<TMM>(Tokens._DELIMITED, this, default(TMM))))
				{					MλFailed(c.Value);
					goto Label_Fail0;
				}
				MλMatched(c.Value);
				T0 = c.Value;
				
				// IList0 is still the default here, so this always starts the count at 0.
				ListCount0 = (IList0==null) 
					? 0 
					: IList0.Count;
				// Repeats until an option fails to parse; that failure is rolled back and ends the
				// loop without failing the rule. For example, with two FIELDS options and then a
				// token no option accepts, the loop adds two entries and stops on its third pass.
				for (;;)
				{
					c.Save();
					{
						N1 = 
			DelimitedOption(
			
			c.CreateFragment());
						if (AFT.MatcherOps.MλIsFail<global::Miberia.Hv.Sql.Ast.HvRowFormatDelimitedOption>(N1)) 
						{
							c.Rollback();
							break;
						}
						else
						{							c.Sync(); 
							c.Commit();
							// AddBinding takes the list by ref, and ListCount0 is reread from the
							// list after each add.
							AMMM.AddBinding(ref IList0, N1);
							ListCount0 = (IList0==null) 
								? 0 
								: IList0.Count;
						}
					}
				}
				// Sets the list length to the count taken after the last successful add.
				AMMM.SetLength(IList0, ListCount0);
				goto Label_L0;
			}
			Label_Fail0: ;
			c.Reset(__CI0);
			goto Label_Epilog0;
			Label_L0:
			c.SyncParent();
			return CreateRowFormatDemilited(
			T0, IList0);
			Label_Epilog0: ;
			return default(global::Miberia.Hv.Sql.Ast.HvRowFormatDelimited);
			#endregion Linear
		}
		/// <summary>
		/// Ordered choice among five option kinds: DelimitedFields, DelimitedCollection,
		/// DelimitedMapKeys, DelimitedLines and DelimitedNull. The first that parses is returned.
		/// Each alternative allocates its own cursor from the fragment and resets to its root index
		/// on failure, so every attempt starts at the same token.
		/// </summary>
		protected virtual global::Miberia.Hv.Sql.Ast.HvRowFormatDelimitedOption DelimitedOption(in Fragment<Token> s)
		{
			#region Linear
			
			CursorForFragment<Token> c = default;
			
			Int32 __CI0 = 0x0;
			HvDelimitedFields N0 = default; 
			HvDelimitedFields N1 = default; 
			N1 = default(HvDelimitedFields);
			if (s.MλAlloc(ref c))
			{
				__CI0 = c.RootIndex;
				c.Save();
				{
					N0 = 
			DelimitedFields(
			
			c.CreateFragment());
					if (AFT.MatcherOps.MλIsFail<global::Miberia.Hv.Sql.Ast.HvDelimitedFields>(N0)) 
					{
						c.Rollback();
					}
					else
					{						c.Sync(); 
						c.Commit();
						
						N1 = N0;
						goto Label_L0;
					}
				}
			}
			c.Reset(__CI0);
			goto Label_Fail0;
			Label_L0:
			c.SyncParent();
			return N1;
			// Second alternative, tried only after DelimitedFields failed.
			Label_Fail0: ;
			HvDelimitedCollection N2 = default; 
			HvDelimitedCollection N3 = default; 
			N3 = default(HvDelimitedCollection);
			if (s.MλAlloc(ref c))
			{
				__CI0 = c.RootIndex;
				c.Save();
				{
					N2 = 
			DelimitedCollection(
			
			c.CreateFragment());
					if (AFT.MatcherOps.MλIsFail<global::Miberia.Hv.Sql.Ast.HvDelimitedCollection>(N2)) 
					{
						c.Rollback();
					}
					else
					{						c.Sync(); 
						c.Commit();
						
						N3 = N2;
						goto Label_L1;
					}
				}
			}
			c.Reset(__CI0);
			goto Label_Fail1;
			Label_L1:
			c.SyncParent();
			return N3;
			Label_Fail1: ;
			HvDelimitedMapKeys N4 = default; 
			HvDelimitedMapKeys N5 = default; 
			N5 = default(HvDelimitedMapKeys);
			if (s.MλAlloc(ref c))
			{
				__CI0 = c.RootIndex;
				c.Save();
				{
					N4 = 
			DelimitedMapKeys(
			
			c.CreateFragment());
					if (AFT.MatcherOps.MλIsFail<global::Miberia.Hv.Sql.Ast.HvDelimitedMapKeys>(N4)) 
					{
						c.Rollback();
					}
					else
					{						c.Sync(); 
						c.Commit();
						
						N5 = N4;
						goto Label_L2;
					}
				}
			}
			c.Reset(__CI0);
			goto Label_Fail2;
			Label_L2:
			c.SyncParent();
			return N5;
			// Fourth alternative, LINES.
			Label_Fail2: ;
			HvDelimitedLines N6 = default; 
			HvDelimitedLines N7 = default; 
			N7 = default(HvDelimitedLines);
			if (s.MλAlloc(ref c))
			{
				__CI0 = c.RootIndex;
				c.Save();
				{
					N6 = 
			DelimitedLines(
			
			c.CreateFragment());
					if (AFT.MatcherOps.MλIsFail<global::Miberia.Hv.Sql.Ast.HvDelimitedLines>(N6)) 
					{
						c.Rollback();
					}
					else
					{						c.Sync(); 
						c.Commit();
						
						N7 = N6;
						goto Label_L3;
					}
				}
			}
			c.Reset(__CI0);
			goto Label_Fail3;
			Label_L3:
			c.SyncParent();
			return N7;
			// Last alternative, DelimitedNull.
			Label_Fail3: ;
			HvDelimitedNull N8 = default; 
			HvDelimitedNull N9 = default; 
			N9 = default(HvDelimitedNull);
			if (s.MλAlloc(ref c))
			{
				__CI0 = c.RootIndex;
				c.Save();
				{
					N8 = 
			DelimitedNull(
			
			c.CreateFragment());
					if (AFT.MatcherOps.MλIsFail<global::Miberia.Hv.Sql.Ast.HvDelimitedNull>(N8)) 
					{
						c.Rollback();
					}
					else
					{						c.Sync(); 
						c.Commit();
						
						N9 = N8;
						goto Label_L4;
					}
				}
			}
			c.Reset(__CI0);
			goto Label_Fail4;
			Label_L4:
			c.SyncParent();
			return N9;
			// No option kind matched. The default result makes the loop in Delimited stop.
			Label_Fail4: ;
			return default(global::Miberia.Hv.Sql.Ast.HvRowFormatDelimitedOption);
			#endregion Linear
		}
		/// <summary>
		/// Matches FIELDS, a required DelimitedOptionBody and an optional ESCAPED clause. The node
		/// is built from the FIELDS token, the body and the escape clause, or the default when the
		/// clause is absent. Only a missing FIELDS keyword or a failed body fails the rule.
		/// </summary>
		protected virtual global::Miberia.Hv.Sql.Ast.HvDelimitedFields DelimitedFields(in Fragment<Token> s)
		{
			#region Composite Peek
			
			
			
			
			CursorForFragment<Token> c = default;
			UInt32 __FailedOP = 0x0;
			Int32 __CI0 = 0x0;
			Token T0 = default;
			HvDelimitedOptionBody N1 = default; 
						HvDelimitedOptionBody N2 = default; 
			HvEscaped N3 = default; 
			HvEscaped N4 = default; 
			HvEscaped N6 = default; 
			// N6 stays at its default and serves as the value of the escape slot when Escaped does
			// not match.
			N4 = N6;
			if (s.MλAlloc(ref c))
			{
				__CI0 = c.RootIndex;
				if (!c.MoveNext())
				{
					goto Label_Fail1;
				}
							if ((c.Value == null) 
				    		|| (!c.Value.MλMatch<TMM>(Tokens._FIELDS, this, default(TMM))))
				{				MλFailed(c.Value);
					goto Label_Fail1;
				}
				MλMatched(c.Value);
				T0 = c.Value;
				
				// The body is required here: its failure rolls back and fails the whole rule,
				// unlike the Escaped step below.
				c.Save();
				{
					N1 = 
			DelimitedOptionBody(
			
			c.CreateFragment());
					if (AFT.MatcherOps.MλIsFail<global::Miberia.Hv.Sql.Ast.HvDelimitedOptionBody>(N1)) 
					{
						c.Rollback();
						goto Label_Fail1;
					}
					
									c.Sync(); 
					c.Commit();
					
					N2 = N1;
					
					// This save point is taken before Escaped is tried, so Restore can return the
					// cursor to just after the body.
					c.Save();
					__FailedOP &= 0xFFFFFFFE;
					
									N6 = N4;
					c.Save();
					{
						N3 = 
			Escaped(
			
			c.CreateFragment());
						// A failed Escaped is rolled back and falls through to the optional path
						// below rather than failing the rule.
						if (AFT.MatcherOps.MλIsFail<global::Miberia.Hv.Sql.Ast.HvEscaped>(N3)) 
						{
							c.Rollback();
						}
						else
						{						c.Sync(); 
							c.Commit();
							
							N4 = N3;
							goto Label_L0;
						}
					}
				}
			}
			else
			{
				goto Label_Fail1;
			}
			// Escaped did not match: set the bit, restore to just after the body, and succeed with
			// the default escape value.
			if ((__FailedOP & 0x1) == 0)
			{
				__FailedOP |= 0x1;
				c.Restore();
				N4 = N6;
				goto Label_L0;
			}
			c.Rollback();
			Label_Fail1: ;
			c.Reset(__CI0);
			goto Label_Epilog0;
			Label_L0:
			c.SyncParent();
			return CreateDelimitedFields(
			T0, N2, N4);
			Label_Epilog0: ;
			return default(global::Miberia.Hv.Sql.Ast.HvDelimitedFields);
			#endregion Composite Peek
		}
		/// <summary>
		/// Matches ESCAPED BY followed by a literal expression and builds the node from both
		/// keyword tokens and the literal.
		/// </summary>
		protected virtual global::Miberia.Hv.Sql.Ast.HvEscaped Escaped(in Fragment<Token> s)
		{
			#region Linear
			
			CursorForFragment<Token> c = default;
			
			Int32 __CI0 = 0x0;
			Token T0 = default;
			Token T1 = default;
			Miberia.AnsiSql.AST.SqlExpr N2 = default; 
			Miberia.AnsiSql.AST.SqlLiteralExpr N3 = default; 
			N3 = default(Miberia.AnsiSql.AST.SqlLiteralExpr);
			if (s.MλAlloc(ref c))
			{
				__CI0 = c.RootIndex;
				if (!c.MoveNext())
				{
					goto Label_Fail0;
				}
				
								if ((c.Value == null) 
				    		|| (!c.Value.MλMatch<TMM>(Tokens._ESCAPED, this, default(TMM))))
				{					MλFailed(c.Value);
					goto Label_Fail0;
				}
				MλMatched(c.Value);
				T0 = c.Value;
				
				if (!c.MoveNext())
				{
					goto Label_Fail0;
				}
				
								if ((c.Value == null) 
				    		|| (!c.Value.MλMatch<TMM>(Miberia.AnsiSql.Parser.Tokens._BY, this, default(TMM))))
				{					MλFailed(c.Value);
					goto Label_Fail0;
				}
				MλMatched(c.Value);
				T1 = c.Value;
				
				// LiteralExpression takes its fragment by ref, so the fragment is first stored in
				// a local.
				c.Save();
				{
					Fragment<Token> F0 = c.CreateFragment();
					N2 = 
			LiteralExpression(
			
			ref F0);
					// The result is typed as the general SqlExpr, so a successful parse must still
					// pass the type check below.
					if (AFT.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlExpr>(N2)) 
					{
						c.Rollback();
					}
					else
					{						c.Sync(); 
						c.Commit();
						
																												// If the parsed expression is not a SqlLiteralExpr,
																												// the cast yields null, control falls through to
																												// Label_Fail0 and the whole rule fails even though
																												// the parse was committed.
																												Miberia.AnsiSql.AST.SqlLiteralExpr CiE0
							= N2 
							as Miberia.AnsiSql.AST.SqlLiteralExpr;
						if (CiE0 != null) 
						{
							N3 = CiE0;
							goto Label_L0;
						}
					}
				}
			}
			// Shared failure exit for keyword mismatches, a failed expression parse and the cast
			// above.
			Label_Fail0: ;
			c.Reset(__CI0);
			goto Label_Epilog0;
			Label_L0:
			c.SyncParent();
			return CreateEscaped(
			T0, T1, N3);
			Label_Epilog0: ;
			return default(global::Miberia.Hv.Sql.Ast.HvEscaped);
			#endregion Linear
		}
		/// <summary>
		/// Matches COLLECTION ITEMS followed by a required DelimitedOptionBody. The node is built
		/// from both keyword tokens and the body.
		/// </summary>
		protected virtual global::Miberia.Hv.Sql.Ast.HvDelimitedCollection DelimitedCollection(in Fragment<Token> s)
		{
			#region Linear
			
			CursorForFragment<Token> c = default;
			
			Int32 __CI0 = 0x0;
			Token T0 = default;
			Token T1 = default;
			HvDelimitedOptionBody N2 = default; 
			HvDelimitedOptionBody N3 = default; 
			N3 = default(HvDelimitedOptionBody);
			if (s.MλAlloc(ref c))
			{
				__CI0 = c.RootIndex;
				if (!c.MoveNext())
				{
					goto Label_Fail0;
				}
				
								if ((c.Value == null) 
				    		|| (!c.Value.MλMatch<TMM>(Tokens._COLLECTION, this, default(TMM))))
				{					MλFailed(c.Value);
					goto Label_Fail0;
				}
				MλMatched(c.Value);
				T0 = c.Value;
				
				if (!c.MoveNext())
				{
					goto Label_Fail0;
				}
				
								if ((c.Value == null) 
				    		|| (!c.Value.MλMatch<TMM>(Tokens._ITEMS, this, default(TMM))))
				{					MλFailed(c.Value);
					goto Label_Fail0;
				}
				MλMatched(c.Value);
				T1 = c.Value;
				
				c.Save();
				{
					N2 = 
			DelimitedOptionBody(
			
			c.CreateFragment());
					if (AFT.MatcherOps.MλIsFail<global::Miberia.Hv.Sql.Ast.HvDelimitedOptionBody>(N2)) 
					{
						c.Rollback();
					}
					else
					{						c.Sync(); 
						c.Commit();
						
						N3 = N2;
						goto Label_L0;
					}
				}
			}
			Label_Fail0: ;
			c.Reset(__CI0);
			goto Label_Epilog0;
			Label_L0:
			c.SyncParent();
			return CreateDelimitedCollection(
			T0, T1, N3);
			Label_Epilog0: ;
			return default(global::Miberia.Hv.Sql.Ast.HvDelimitedCollection);
			#endregion Linear
		}
		/// <summary>
		/// Matches MAP KEYS followed by a required DelimitedOptionBody. The node is built from both
		/// keyword tokens and the body.
		/// </summary>
		protected virtual global::Miberia.Hv.Sql.Ast.HvDelimitedMapKeys DelimitedMapKeys(in Fragment<Token> s)
		{
			#region Linear
			
			CursorForFragment<Token> c = default;
			
			Int32 __CI0 = 0x0;
			Token T0 = default;
			Token T1 = default;
			HvDelimitedOptionBody N2 = default; 
			HvDelimitedOptionBody N3 = default; 
			N3 = default(HvDelimitedOptionBody);
			if (s.MλAlloc(ref c))
			{
				__CI0 = c.RootIndex;
				if (!c.MoveNext())
				{
					goto Label_Fail0;
				}
				
								if ((c.Value == null) 
				    		|| (!c.Value.MλMatch<TMM>(Miberia.AnsiSql.Parser.Tokens._MAP, this, default(TMM))))
				{					MλFailed(c.Value);
					goto Label_Fail0;
				}
				MλMatched(c.Value);
				T0 = c.Value;
				
				if (!c.MoveNext())
				{
					goto Label_Fail0;
				}
				
								if ((c.Value == null) 
				    		|| (!c.Value.MλMatch<TMM>(Miberia.AnsiSql.Parser.Tokens._KEYS, this, default(TMM))))
				{					MλFailed(c.Value);
					goto Label_Fail0;
				}
				MλMatched(c.Value);
				T1 = c.Value;
				
				c.Save();
				{
					N2 = 
			DelimitedOptionBody(
			
			c.CreateFragment());
					if (AFT.MatcherOps.MλIsFail<global::Miberia.Hv.Sql.Ast.HvDelimitedOptionBody>(N2)) 
					{
						c.Rollback();
					}
					else
					{						c.Sync(); 
						c.Commit();
						
						N3 = N2;
						goto Label_L0;
					}
				}
			}
			Label_Fail0: ;
			c.Reset(__CI0);
			goto Label_Epilog0;
			Label_L0:
			c.SyncParent();
			return CreateDelimitedMapKeys(
			T0, T1, N3);
			Label_Epilog0: ;
			return default(global::Miberia.Hv.Sql.Ast.HvDelimitedMapKeys);
			#endregion Linear
		}
		/// <summary>
		/// Matches LINES followed by a required DelimitedOptionBody. The node is built from the
		/// single LINES token and the body.
		/// </summary>
		protected virtual global::Miberia.Hv.Sql.Ast.HvDelimitedLines DelimitedLines(in Fragment<Token> s)
		{
			#region Linear
			
			CursorForFragment<Token> c = default;
			
			Int32 __CI0 = 0x0;
			Token T0 = default;
			HvDelimitedOptionBody N1 = default; 
			HvDelimitedOptionBody N2 = default; 
			N2 = default(HvDelimitedOptionBody);
			if (s.MλAlloc(ref c))
			{
				__CI0 = c.RootIndex;
				if (!c.MoveNext())
				{
					goto Label_Fail0;
				}
				
								if ((c.Value == null) 
				    		|| (!c.Value.MλMatch<TMM>(Tokens._LINES, this, default(TMM))))
				{					MλFailed(c.Value);
					goto Label_Fail0;
				}
				MλMatched(c.Value);
				T0 = c.Value;
				
				c.Save();
				{
					N1 = 
			DelimitedOptionBody(
			
			c.CreateFragment());
					if (AFT.MatcherOps.MλIsFail<global::Miberia.Hv.Sql.Ast.HvDelimitedOptionBody>(N1)) 
					{
						c.Rollback();
					}
					else
					{						c.Sync(); 
						c.Commit();
						
						N2 = N1;
						goto Label_L0;
					}
				}
			}
			Label_Fail0: ;
			c.Reset(__CI0);
			goto Label_Epilog0;
			Label_L0:
			c.SyncParent();
			return CreateDelimitedLines(
			T0, N2);
			Label_Epilog0: ;
			return default(global::Miberia.Hv.Sql.Ast.HvDelimitedLines);
			#endregion Linear
		}
	}
}
