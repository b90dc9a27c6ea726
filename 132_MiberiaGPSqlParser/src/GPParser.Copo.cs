/*
 * Recursive-descent rules for a PARTITION BY clause and its trailing partition options. Each rule
 * reads tokens from a fragment through a cursor and returns an AST node built by a Create factory,
 * or null when it does not match. PartitionBy reads two keywords, a partition kind, a
 * parenthesized comma list of elements, and then any number of options. PartitionOption tries four
 * alternatives in a fixed order and takes the first that parses. Every rule records its cursor's
 * root index at entry and Resets to it on failure, and every success path calls SyncParent before
 * building its node. ChainedPartitionSpec and PartitionElementWithSubpartitionSpec call each
 * other, so partition specs can nest to any depth.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers;
using Zenletia.Parsers.Coco;
using System.Collections.Generic;
using Tokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.GP.Sql.Parser
{
	public partial class GPParser
	{
		/// <summary>
		/// Matches PARTITION BY kind ( element, element, ... ) followed by zero or more partition
		/// options. The kind comes from ListOrRangeOrHashKeyword and each element comes from
		/// DeclareElement.
		/// </summary>
		protected override Miberia.Pg.Sql.Ast.PgPartitionBy PartitionBy(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			
			// Root index at entry; the shared failure path Resets the cursor to it, so a failed
			// clause leaves the caller's position as it was.
			var t_485000_ = 0;
			Token v = null;
			Token an = null;
			// ao holds the raw sub-rule result and ap is set only once that result succeeded; ap
			// is what reaches the factory.
			Miberia.Pg.Sql.Ast.PgRangeOrListOrHashKeyword ao = null;
			Miberia.Pg.Sql.Ast.PgRangeOrListOrHashKeyword ap = null;
			Token aq = null;
			IList<Miberia.AnsiSql.AST.ISqlPartitionByElement> ar = null;
			IList<Token> @as = null;
			Token at = null;
			Miberia.GP.Sql.Ast.IGPPartitionOption au = null;
			// av collects the accepted options and stays null when none match. aw tracks its
			// length for the trim after the loop.
			IList<Miberia.GP.Sql.Ast.IGPPartitionOption> av = null;
			int aw = 0;
			// If the fragment yields no cursor, control reaches the failure labels and the method
			// returns null.
			if (s.MλAlloc(ref c)){
				t_485000_ = c.c.RootIndex;
				// Each MoveNext that finds no further token skips the remaining nested blocks and
				// lands on throw_485000_, so running out of input at any point is a mismatch.
				if (c.c.MoveNext()) {
					bool unused___cond_565000_;
					// A null token counts as a mismatch and is still reported through MλFailed.
					if (c.c.Value == null) {
						var unused___common_0 = Miberia.AnsiSql.Parser.Tokens._PARTITION;
					    unused___cond_565000_ = false;
					}
					else
					    if (c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._PARTITION, this, default)) {
						unused___cond_565000_ = true;
					} else {
						unused___cond_565000_ = false;
					}
					
					
					if (!unused___cond_565000_) {
						this.MλFailed(c.c.Value);
						goto throw_485000_;
					}
					
					// Each accepted keyword is reported through MλMatched, and the token is kept
					// for the factory.
					this.MλMatched(c.c.Value);
					v = c.c.Value;
					if (c.c.MoveNext()) {
						bool unused___cond_585000_;
						if (c.c.Value == null) {
							var unused___common_1 = Miberia.AnsiSql.Parser.Tokens._BY;
						    unused___cond_585000_ = false;
						}
						else
						    if (c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._BY, this, default)) {
							unused___cond_585000_ = true;
						} else {
							unused___cond_585000_ = false;
						}
						
						
						if (!unused___cond_585000_) {
							this.MλFailed(c.c.Value);
							goto throw_485000_;
						}
						
						this.MλMatched(c.c.Value);
						an = c.c.Value;
						// Save marks the position after BY so the kind sub-rule can be undone. The
						// fragment handed to that sub-rule starts at this mark.
						c.c.Save();
						Fragment<Token> unused_630000__common;
						
						unused_630000__common = c.c.CreateFragment();
						ao = (ListOrRangeOrHashKeyword(ref unused_630000__common));
						// When the kind fails, Rollback returns to the mark and the else branch is
						// skipped, so control falls out to throw_485000_ and the whole clause
						// fails.
						if (ao.MλIsFail()) {
							c.c.Rollback();
						}
						else
						{
							// Sync and then Commit keep the tokens the sub-rule read and drop the
							// mark, so the next MoveNext reads the token that follows the kind.
							c.c.Sync();
							c.c.Commit();
							ap = ao;
							if (c.c.MoveNext()) {
								bool unused___cond_625000_;
								if (c.c.Value == null) {
									var unused___common_2 = Miberia.AnsiSql.Parser.Tokens._LPAR;
								    unused___cond_625000_ = false;
								}
								else
								    if (c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default)) {
									unused___cond_625000_ = true;
								} else {
									unused___cond_625000_ = false;
								}
								
								
								if (!unused___cond_625000_) {
									this.MλFailed(c.c.Value);
									goto throw_485000_;
								}
								
								this.MλMatched(c.c.Value);
								aq = c.c.Value;
								c.c.Save();
								unused_630000__common = c.c.CreateFragment();
								// The element list goes through the base Seq helper:
								// DeclareElement parses each item and COMMA is the separator.
								// Items are collected into ar and separator tokens into @as.
								if (base.Seq<Miberia.AnsiSql.AST.ISqlPartitionByElement, Miberia.GP.Sql.Parser.GPParser>(this, ref unused_630000__common, (p, s2) =>
								{
									return p.DeclareElement(ref s2);
								}, Miberia.AnsiSql.Parser.Tokens._COMMA, ref ar, ref @as, false, 1, int.MaxValue).MλIsFail()) {
									// A failed list jumps to igoto_630000_, which Rolls back the
									// Save made just before the list and then joins the common
									// failure path.
									goto igoto_630000_;
								}
								
								c.c.Sync();
								c.c.Commit();
								if (c.c.MoveNext()) {
									bool unused___cond_655000_;
									if (c.c.Value == null) {
										var unused___common_3 = Miberia.AnsiSql.Parser.Tokens._RPAR;
									    unused___cond_655000_ = false;
									}
									else
									    if (c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default)) {
										unused___cond_655000_ = true;
									} else {
										unused___cond_655000_ = false;
									}
									
									
									if (!unused___cond_655000_) {
										this.MλFailed(c.c.Value);
										goto throw_485000_;
									}
									
									this.MλMatched(c.c.Value);
									at = c.c.Value;
									// aw starts at the current option count, which is 0 here
									// because av is still null.
									var unused_665000_metro_ = av == null ? 0 : av.Count;
									aw = (unused_665000_metro_);
									// Each pass makes its own Save. A failed option Rolls back to
									// it and ends the loop, so the clause still succeeds with the
									// options found so far, including none.
									for(;;) {
										c.c.Save();
										Fragment<Token> unused_670000__common;
										
										unused_670000__common = c.c.CreateFragment();
										au = (PartitionOption(in unused_670000__common));
										if (au.MλIsFail()) {
											c.c.Rollback();
											goto breakLabel668000;
										}
										
										
										c.c.Sync();
										c.c.Commit();
										// AddBinding appends au to av, which is null until the
										// first option. For example, after two options av.Count is
										// 2 and aw is 2.
										Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref av, au);
										var unused_665000_metro_2 = av == null ? 0 : av.Count;
										aw = (unused_665000_metro_2);
									}
									breakLabel668000 : ;
									
									// SetLength trims av to aw entries. When no option matched, av
									// is passed as null with aw 0.
									Zenletia.Matchine.Runtime.MatcherOps.SetLength(av, aw);
									
									goto parsed_485000_;
								}
							}
						}
					}
				}
			}
			
			throw_485000_ : ;
			// Reset returns the cursor to the entry root index before null is returned.
			c.c.Reset(t_485000_);
			goto failed_485000_;
			igoto_630000_ : ;
			c.c.Rollback();
			goto throw_485000_;
			parsed_485000_ : ;
			// Every success path calls SyncParent before the node is built.
			c.c.SyncParent();
			// The factory gets both keywords, the kind, both parentheses, the items with their
			// separator tokens, and the options list, which may be null.
			return (CreatePartitionBy(v, an, ap, aq, ar, @as, at, av));
			failed_485000_ : ;
			return null;
		}
		
		/// <summary>
		/// Ordered choice among SubpartitionBy, SubpartitionTemplate, ParenthesizedPartitionSpec
		/// and ChainedPartitionSpec; the first success is returned, and null comes back only when
		/// all four fail. The first two rules both begin with SUBPARTITION and the last two both
		/// begin with LPAR. So input that parses as a single parenthesized spec never reaches the
		/// chained rule.
		/// </summary>
		protected virtual Miberia.GP.Sql.Ast.IGPPartitionOption PartitionOption(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			var f_718000_ = 0;
			Miberia.GP.Sql.Ast.GPSubpartitionBy t = null;
			Miberia.GP.Sql.Ast.GPSubpartitionBy v = null;
			Fragment<Token> aw;
			// Each alternative allocates the cursor again from the same input fragment s. A failed
			// alternative Resets to its own entry index, so every attempt starts from the same
			// tokens.
			if (s.MλAlloc(ref c)){
				f_718000_ = c.c.RootIndex;
				c.c.Save();
				aw = c.c.CreateFragment();
				t = SubpartitionBy(in aw);
				// A failure here reaches throw_718000_, whose Reset and goto lead into the next
				// alternative instead of returning.
				if (t.MλIsFail()) {
					c.c.Rollback();
					goto throw_718000_;
				}
				
				
				c.c.Sync();
				c.c.Commit();
				v = t;
				
				goto parsed_718000_;
			}
			
			throw_718000_ : ;
			c.c.Reset(f_718000_);
			goto failed_718000_;
			parsed_718000_ : ;
			c.c.SyncParent();
			return (v);
			failed_718000_ : ;
			// Second alternative, tried only after SubpartitionBy failed; it has the same Save,
			// Rollback or Commit shape.
			var f_718801_ = 0;
			Miberia.GP.Sql.Ast.GPSubpartitionTemplate aw_718252 = null;
			Miberia.GP.Sql.Ast.GPSubpartitionTemplate ax = null;
			if (s.MλAlloc(ref c)){
				f_718801_ = c.c.RootIndex;
				c.c.Save();
				aw = c.c.CreateFragment();
				aw_718252 = SubpartitionTemplate(in aw);
				if (aw_718252.MλIsFail()) {
					c.c.Rollback();
					goto throw_718801_;
				}
				
				
				c.c.Sync();
				c.c.Commit();
				ax = aw_718252;
				
				goto parsed_718801_;
			}
			
			throw_718801_ : ;
			c.c.Reset(f_718801_);
			goto failed_718801_;
			parsed_718801_ : ;
			c.c.SyncParent();
			return (ax);
			failed_718801_ : ;
			// Third alternative: a single spec in parentheses.
			var f_718801_2 = 0;
			Miberia.GP.Sql.Ast.GPParenthesizedPartitionSpec aw_718386 = null;
			Miberia.GP.Sql.Ast.GPParenthesizedPartitionSpec ax2 = null;
			if (s.MλAlloc(ref c)){
				f_718801_2 = c.c.RootIndex;
				c.c.Save();
				aw = c.c.CreateFragment();
				aw_718386 = ParenthesizedPartitionSpec(in aw);
				if (aw_718386.MλIsFail()) {
					c.c.Rollback();
					goto throw_718801_2;
				}
				
				
				c.c.Sync();
				c.c.Commit();
				ax2 = aw_718386;
				
				goto parsed_718801_2;
			}
			
			throw_718801_2 : ;
			c.c.Reset(f_718801_2);
			goto failed_718801_2;
			parsed_718801_2 : ;
			c.c.SyncParent();
			return (ax2);
			failed_718801_2 : ;
			// Last alternative: a parenthesized list of elements, each of which may carry its own
			// nested list.
			var f_718801_3 = 0;
			Miberia.GP.Sql.Ast.GPChainedPartitionSpec aw_718555 = null;
			Miberia.GP.Sql.Ast.GPChainedPartitionSpec ax3 = null;
			if (s.MλAlloc(ref c)){
				f_718801_3 = c.c.RootIndex;
				c.c.Save();
				aw = c.c.CreateFragment();
				aw_718555 = ChainedPartitionSpec(in aw);
				if (aw_718555.MλIsFail()) {
					c.c.Rollback();
					goto throw_718801_3;
				}
				
				
				c.c.Sync();
				c.c.Commit();
				ax3 = aw_718555;
				
				goto parsed_718801_3;
			}
			
			throw_718801_3 : ;
			c.c.Reset(f_718801_3);
			goto failed_718801_3;
			parsed_718801_3 : ;
			c.c.SyncParent();
			return (ax3);
			failed_718801_3 : ;
			// Reached only when all four alternatives failed.
			return null;
		}
		
		/// <summary>
		/// Matches SUBPARTITION TEMPLATE ( spec ), with the inner spec parsed by
		/// PartitionOrSubpartitionSpec.
		/// </summary>
		protected virtual Miberia.GP.Sql.Ast.GPSubpartitionTemplate SubpartitionTemplate(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			
			var t_830000_ = 0;
			Token v = null;
			Token an = null;
			Token ao = null;
			Miberia.GP.Sql.Ast.GPPartitionOrSubpartitionSpec ap = null;
			Miberia.GP.Sql.Ast.GPPartitionOrSubpartitionSpec aq = null;
			Token ar = null;
			if (s.MλAlloc(ref c)){
				t_830000_ = c.c.RootIndex;
				if (c.c.MoveNext()) {
					bool unused___cond_846000_;
					if (c.c.Value == null) {
						// Tokens is an alias for Miberia.AnsiSql.Parser.Tokens, so this is the
						// same token class used by the fully qualified names below.
						var unused___common_4 = Tokens._SUBPARTITION;
					    unused___cond_846000_ = false;
					}
					else
					    if (c.c.Value.MλMatch<RObjectType>(Tokens._SUBPARTITION, this, default)) {
						unused___cond_846000_ = true;
					} else {
						unused___cond_846000_ = false;
					}
					
					
					if (!unused___cond_846000_) {
						this.MλFailed(c.c.Value);
						goto throw_830000_;
					}
					
					this.MλMatched(c.c.Value);
					v = c.c.Value;
					if (c.c.MoveNext()) {
						bool unused___cond_866000_;
						if (c.c.Value == null) {
							var unused___common_5 = Miberia.AnsiSql.Parser.Tokens._TEMPLATE;
						    unused___cond_866000_ = false;
						}
						else
						    if (c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TEMPLATE, this, default)) {
							unused___cond_866000_ = true;
						} else {
							unused___cond_866000_ = false;
						}
						
						
						if (!unused___cond_866000_) {
							this.MλFailed(c.c.Value);
							goto throw_830000_;
						}
						
						this.MλMatched(c.c.Value);
						an = c.c.Value;
						if (c.c.MoveNext()) {
							bool unused___cond_886000_;
							if (c.c.Value == null) {
								var unused___common_6 = Miberia.AnsiSql.Parser.Tokens._LPAR;
							    unused___cond_886000_ = false;
							}
							else
							    if (c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default)) {
								unused___cond_886000_ = true;
							} else {
								unused___cond_886000_ = false;
							}
							
							
							if (!unused___cond_886000_) {
								this.MλFailed(c.c.Value);
								goto throw_830000_;
							}
							
							this.MλMatched(c.c.Value);
							ao = c.c.Value;
							c.c.Save();
							Fragment<Token> unused_941000__common;
							
							unused_941000__common = c.c.CreateFragment();
							ap = (PartitionOrSubpartitionSpec(in unused_941000__common));
							// If the inner spec fails, the mark is rolled back and control falls
							// out of the nested blocks to throw_830000_.
							if (ap.MλIsFail()) {
								c.c.Rollback();
							}
							else
							{
								c.c.Sync();
								c.c.Commit();
								aq = ap;
								if (c.c.MoveNext()) {
									bool unused___cond_936000_;
									if (c.c.Value == null) {
										var unused___common_7 = Miberia.AnsiSql.Parser.Tokens._RPAR;
									    unused___cond_936000_ = false;
									}
									else
									    if (c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default)) {
										unused___cond_936000_ = true;
									} else {
										unused___cond_936000_ = false;
									}
									
									
									if (!unused___cond_936000_) {
										this.MλFailed(c.c.Value);
										goto throw_830000_;
									}
									
									this.MλMatched(c.c.Value);
									ar = c.c.Value;
									goto parsed_830000_;
								}
							}
						}
					}
				}
			}
			
			throw_830000_ : ;
			c.c.Reset(t_830000_);
			goto failed_830000_;
			parsed_830000_ : ;
			c.c.SyncParent();
			// aq is passed rather than ap, because aq is set only after the inner spec succeeded.
			return (CreateSubpartitionTemplate(v, an, ao, aq, ar));
			failed_830000_ : ;
			return null;
		}
		
		/// <summary>
		/// Matches SUBPARTITION BY kind ( name ). Unlike PartitionBy, the parentheses hold one Name
		/// rather than a comma list, and no options follow.
		/// </summary>
		protected virtual Miberia.GP.Sql.Ast.GPSubpartitionBy SubpartitionBy(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			
			var t_957000_ = 0;
			Token v = null;
			Token an = null;
			Miberia.Pg.Sql.Ast.PgRangeOrListOrHashKeyword ao = null;
			Miberia.Pg.Sql.Ast.PgRangeOrListOrHashKeyword ap = null;
			Token aq = null;
			Miberia.AnsiSql.AST.SqlName ar = null;
			Miberia.AnsiSql.AST.SqlName @as = null;
			Token at = null;
			if (s.MλAlloc(ref c)){
				t_957000_ = c.c.RootIndex;
				if (c.c.MoveNext()) {
					bool unused___cond_973000_;
					if (c.c.Value == null) {
						var unused___common_8 = Tokens._SUBPARTITION;
					    unused___cond_973000_ = false;
					}
					else
					    if (c.c.Value.MλMatch<RObjectType>(Tokens._SUBPARTITION, this, default)) {
						unused___cond_973000_ = true;
					} else {
						unused___cond_973000_ = false;
					}
					
					
					if (!unused___cond_973000_) {
						this.MλFailed(c.c.Value);
						goto throw_957000_;
					}
					
					this.MλMatched(c.c.Value);
					v = c.c.Value;
					if (c.c.MoveNext()) {
						bool unused___cond_993000_;
						if (c.c.Value == null) {
							var unused___common_9 = Miberia.AnsiSql.Parser.Tokens._BY;
						    unused___cond_993000_ = false;
						}
						else
						    if (c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._BY, this, default)) {
							unused___cond_993000_ = true;
						} else {
							unused___cond_993000_ = false;
						}
						
						
						if (!unused___cond_993000_) {
							this.MλFailed(c.c.Value);
							goto throw_957000_;
						}
						
						this.MλMatched(c.c.Value);
						an = c.c.Value;
						// First of two Save marks in this rule; each one is resolved by its own
						// Rollback, or by Sync and Commit, before the next token is read.
						c.c.Save();
						Fragment<Token> unused_1061000__common;
						
						unused_1061000__common = c.c.CreateFragment();
						ao = (ListOrRangeOrHashKeyword(ref unused_1061000__common));
						if (ao.MλIsFail()) {
							c.c.Rollback();
						}
						else
						{
							c.c.Sync();
							c.c.Commit();
							ap = ao;
							if (c.c.MoveNext()) {
								bool unused___cond_1031000_;
								if (c.c.Value == null) {
									var unused___common_10 = Miberia.AnsiSql.Parser.Tokens._LPAR;
								    unused___cond_1031000_ = false;
								}
								else
								    if (c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default)) {
									unused___cond_1031000_ = true;
								} else {
									unused___cond_1031000_ = false;
								}
								
								
								if (!unused___cond_1031000_) {
									this.MλFailed(c.c.Value);
									goto throw_957000_;
								}
								
								this.MλMatched(c.c.Value);
								aq = c.c.Value;
								c.c.Save();
								unused_1061000__common = c.c.CreateFragment();
								// The column is a single Name, so a comma here leaves the next
								// MoveNext seeing COMMA instead of RPAR, and the rule fails.
								ar = (Name(ref unused_1061000__common));
								// A failed Name rolls back to the mark after LPAR and then falls
								// through to throw_957000_.
								if (ar.MλIsFail()) {
									c.c.Rollback();
								}
								else
								{
									c.c.Sync();
									c.c.Commit();
									@as = ar;
									if (c.c.MoveNext()) {
										bool unused___cond_1056000_;
										if (c.c.Value == null) {
											var unused___common_11 = Miberia.AnsiSql.Parser.Tokens._RPAR;
										    unused___cond_1056000_ = false;
										}
										else
										    if (c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default)) {
											unused___cond_1056000_ = true;
										} else {
											unused___cond_1056000_ = false;
										}
										
										
										if (!unused___cond_1056000_) {
											this.MλFailed(c.c.Value);
											goto throw_957000_;
										}
										
										this.MλMatched(c.c.Value);
										at = c.c.Value;
										goto parsed_957000_;
									}
								}
							}
						}
					}
				}
			}
			
			throw_957000_ : ;
			c.c.Reset(t_957000_);
			goto failed_957000_;
			parsed_957000_ : ;
			c.c.SyncParent();
			// The factory gets the two keywords, the kind, both parentheses and the name, using
			// the copies set only after each sub-rule succeeded.
			return (CreateSubpartitionBy(v, an, ap, aq, @as, at));
			failed_957000_ : ;
			return null;
		}
		
		/// <summary>
		/// Matches ( spec ) with exactly one PartitionOrSubpartitionSpec inside.
		/// ChainedPartitionSpec also begins with LPAR, and PartitionOption tries it only after this
		/// rule fails.
		/// </summary>
		protected virtual Miberia.GP.Sql.Ast.GPParenthesizedPartitionSpec ParenthesizedPartitionSpec(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			
			var t_1102000_ = 0;
			Token v = null;
			Miberia.GP.Sql.Ast.GPPartitionOrSubpartitionSpec an = null;
			Miberia.GP.Sql.Ast.GPPartitionOrSubpartitionSpec ao = null;
			Token ap = null;
			if (s.MλAlloc(ref c)){
				t_1102000_ = c.c.RootIndex;
				if (c.c.MoveNext()) {
					bool unused___cond_1118000_;
					if (c.c.Value == null) {
						var unused___common_12 = Miberia.AnsiSql.Parser.Tokens._LPAR;
					    unused___cond_1118000_ = false;
					}
					else
					    if (c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default)) {
						unused___cond_1118000_ = true;
					} else {
						unused___cond_1118000_ = false;
					}
					
					
					if (!unused___cond_1118000_) {
						this.MλFailed(c.c.Value);
						goto throw_1102000_;
					}
					
					this.MλMatched(c.c.Value);
					v = c.c.Value;
					c.c.Save();
					Fragment<Token> unused_1140000__common;
					
					unused_1140000__common = c.c.CreateFragment();
					// The spec is parsed from a fresh fragment starting just after LPAR. On
					// failure the mark is rolled back and the rule falls through to its failure
					// path.
					an = (PartitionOrSubpartitionSpec(in unused_1140000__common));
					if (an.MλIsFail()) {
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						ao = an;
						if (c.c.MoveNext()) {
							bool unused___cond_1135000_;
							if (c.c.Value == null) {
								var unused___common_13 = Miberia.AnsiSql.Parser.Tokens._RPAR;
							    unused___cond_1135000_ = false;
							}
							else
							    if (c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default)) {
								unused___cond_1135000_ = true;
							} else {
								unused___cond_1135000_ = false;
							}
							
							
							if (!unused___cond_1135000_) {
								this.MλFailed(c.c.Value);
								goto throw_1102000_;
							}
							
							this.MλMatched(c.c.Value);
							ap = c.c.Value;
							goto parsed_1102000_;
						}
					}
				}
			}
			
			throw_1102000_ : ;
			c.c.Reset(t_1102000_);
			goto failed_1102000_;
			parsed_1102000_ : ;
			c.c.SyncParent();
			// The factory gets the opening token, the spec and the closing token.
			return (CreateParenthesizedPartitionSpec(v, ao, ap));
			failed_1102000_ : ;
			return null;
		}
		
		/// <summary>
		/// Matches ( e1, e2, ... ), where each element is parsed by
		/// PartitionElementWithSubpartitionSpec. Because that rule may end with another
		/// ChainedPartitionSpec, nested parenthesized levels are handled by recursion.
		/// </summary>
		protected virtual Miberia.GP.Sql.Ast.GPChainedPartitionSpec ChainedPartitionSpec(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			
			var t_1165000_ = 0;
			Token v = null;
			IList<Miberia.GP.Sql.Ast.GPPartitionElementWithSubpartitionSpec> an = null;
			IList<Token> ao = null;
			Token ap = null;
			if (s.MλAlloc(ref c)){
				t_1165000_ = c.c.RootIndex;
				if (c.c.MoveNext()) {
					bool unused___cond_1181000_;
					if (c.c.Value == null) {
						var unused___common_14 = Miberia.AnsiSql.Parser.Tokens._LPAR;
					    unused___cond_1181000_ = false;
					}
					else
					    if (c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default)) {
						unused___cond_1181000_ = true;
					} else {
						unused___cond_1181000_ = false;
					}
					
					
					if (!unused___cond_1181000_) {
						this.MλFailed(c.c.Value);
						goto throw_1165000_;
					}
					
					this.MλMatched(c.c.Value);
					v = c.c.Value;
					c.c.Save();
					Fragment<Token> unused_1203000__common;
					
					unused_1203000__common = c.c.CreateFragment();
					// Seq parses the elements with COMMA as the separator, collecting the elements
					// into an and the commas into ao.
					if (base.Seq<Miberia.GP.Sql.Ast.GPPartitionElementWithSubpartitionSpec, Miberia.GP.Sql.Parser.GPParser>(this, ref unused_1203000__common, (p, s2) =>
					{
						return p.PartitionElementWithSubpartitionSpec(in s2);
					}, Miberia.AnsiSql.Parser.Tokens._COMMA, ref an, ref ao, false, 1, int.MaxValue).MλIsFail()) {
						// A failed list goes to igoto_1203000_, which rolls back the Save made
						// before the list and then fails the whole rule.
						goto igoto_1203000_;
					}
					
					c.c.Sync();
					c.c.Commit();
					if (c.c.MoveNext()) {
						bool unused___cond_1228000_;
						if (c.c.Value == null) {
							var unused___common_15 = Miberia.AnsiSql.Parser.Tokens._RPAR;
						    unused___cond_1228000_ = false;
						}
						else
						    if (c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default)) {
							unused___cond_1228000_ = true;
						} else {
							unused___cond_1228000_ = false;
						}
						
						
						if (!unused___cond_1228000_) {
							this.MλFailed(c.c.Value);
							goto throw_1165000_;
						}
						
						this.MλMatched(c.c.Value);
						ap = c.c.Value;
						goto parsed_1165000_;
					}
				}
			}
			
			throw_1165000_ : ;
			c.c.Reset(t_1165000_);
			goto failed_1165000_;
			igoto_1203000_ : ;
			c.c.Rollback();
			goto throw_1165000_;
			parsed_1165000_ : ;
			c.c.SyncParent();
			// The factory gets the opening parenthesis, the elements with their separators, and
			// the closing parenthesis.
			return (CreateChainedPartitionSpec(v, an, ao, ap));
			failed_1165000_ : ;
			return null;
		}
		
		/// <summary>
		/// A PartitionElement followed by an optional nested ChainedPartitionSpec. The second value
		/// passed to the factory is null when no nested spec follows.
		/// </summary>
		protected virtual Miberia.GP.Sql.Ast.GPPartitionElementWithSubpartitionSpec PartitionElementWithSubpartitionSpec(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			
			var t_1287000_ = 0;
            // Bit 1 of this flag guards the fallback taken when the optional part is absent, so
            // that fallback runs at most once.
            uint unused_flag_1287000 = 0u;
			Miberia.GP.Sql.Ast.GPPartitionElement v = null;
			Miberia.GP.Sql.Ast.GPPartitionElement an = null;
			Miberia.GP.Sql.Ast.GPChainedPartitionSpec ao = null;
			Miberia.GP.Sql.Ast.GPChainedPartitionSpec ap = null;
			Miberia.GP.Sql.Ast.GPChainedPartitionSpec aq = null;
			if (s.MλAlloc(ref c)){
				t_1287000_ = c.c.RootIndex;
				c.c.Save();
				Fragment<Token> unused_1324000__common;
				
				unused_1324000__common = c.c.CreateFragment();
				v = (PartitionElement(in unused_1324000__common));
				// A failed element goes straight to throw_1287000_ and skips the optional-part
				// fallback, so the rule fails.
				if (v.MλIsFail()) {
					c.c.Rollback();
					goto throw_1287000_;
				}
				
				
				c.c.Sync();
				c.c.Commit();
				an = v;
				// This Save marks the point after the element; the fallback Restores to it when no
				// nested spec follows.
				c.c.Save();
				unused_flag_1287000 &= ~1u;
				// ap keeps aq's value before the attempt, which is null here, and the fallback
				// puts that value back.
				ap = aq;
				// A second Save gives the nested attempt its own mark, which Rollback drops on
				// failure and Commit drops on success.
				c.c.Save();
				unused_1324000__common = c.c.CreateFragment();
				// The nested call makes the two rules mutually recursive. Each level consumes at
				// least one LPAR before recursing again.
				ao = (ChainedPartitionSpec(in unused_1324000__common));
				if (ao.MλIsFail()) {
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					aq = ao;
					goto parsed_1287000_;
				}
			}
			// Reached when the nested spec fails. The flag bit is still clear, so this block sets
			// it, Restores to just after the element, resets aq from ap, and succeeds with the
			// element alone. For example, when an element is followed by a comma,
			// ChainedPartitionSpec fails at the comma, and the comma is left for the enclosing
			// Seq.
			if ((unused_flag_1287000 &  1u) == 0u) {
				unused_flag_1287000 |=  1u;
				c.c.Restore();
				aq = ap;
				goto parsed_1287000_;
			}
			
			
			c.c.Rollback();
			throw_1287000_ : ;
			// Reset returns the cursor to the entry root index before null is returned.
			c.c.Reset(t_1287000_);
			goto failed_1287000_;
			parsed_1287000_ : ;
			c.c.SyncParent();
			// aq is the nested spec when one was parsed, and null otherwise.
			return (CreatePartitionElementWithSubpartitionSpec(an, aq));
			failed_1287000_ : ;
			return null;
		}
	}
}
