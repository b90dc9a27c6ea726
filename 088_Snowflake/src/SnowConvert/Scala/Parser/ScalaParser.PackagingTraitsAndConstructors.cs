/*
 * Recursive-descent parsing of several Scala grammar rules: function definitions with an
 * expression body, packagings, trait templates and parents, and constructor expressions built from
 * a self-invocation or a constructor block. Every rule method follows the same protocol. It
 * allocates a cursor over the incoming fragment and records its root index. It then hands each
 * sub-rule a fresh fragment taken at a saved checkpoint, syncing and committing when the sub-rule
 * returns a node and rolling back when it returns null. It ends with SyncParent and a Create
 * factory call on success, or Reset to the root index and null on failure. Optional elements are
 * retried through bit flags in m and labelled gotos.
 */
#pragma warning disable CS8073
#pragma warning disable CS0219
#pragma warning disable CS3001
#pragma warning disable CS3002
#pragma warning disable RS0016
#pragma warning disable CS8618
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Scala.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Tokens = Snowflake.SnowConvert.Scala.Parser.Tokens;
using OneOrManyTimes = Zenletia.Common.AST.Sequence;
using ExpandedRule = Zenletia.Common.AST.Sequence;
using CollapsedRule = Zenletia.Common.AST.Sequence;
using Sequence = Zenletia.Common.AST.Sequence;
using System.Reflection.Metadata;
using System.Reflection.Emit;
using Snowflake.SnowConvert.Scala.Parser;
namespace Snowflake.SnowConvert.Scala.Parser
{
    public partial class ScalaParser: BaseParser<SclSource>
    {
		/// <summary>
		/// Matches FunSig, an optional ColonType, "=", an optional "macro" and then Expr. Bit 1 of
		/// m records that the ColonType option has already been dropped and bit 0 that the "macro"
		/// option has, so each option gets at most one retry without it before the method gives up.
		/// </summary>
		SclFunDefExpr FunDefExpr(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = new();
			uint m = 0b000;
			int p = 0;
			
			SclFunSig f1p1__ = default;
			
			SclFunSig f1p1_ = default;
			
			SclColonType f1p2__ = default;
			
			SclColonType f1p2_ = default;
			
			Token f1p3__ = default;
			Token f1p4__ = default;
			SclExpr f1p5__ = default;
			
			SclExpr f1template____ = default;
			// Snapshots used to undo an optional binding on backtracking: f1p3___ restores the
			// macro token and f1p2____ restores the ColonType.
			Token f1p3___ = f1p4__;
			SclColonType f1p2____ = f1p2_;
			
			// FunSig ColonType "=" ["macro"] Expr
			if(!s.MλAlloc(ref c))
				goto l_2;
			p = c.RootIndex;
			c.Save();
			Fragment<Token> f1s1 = c.CreateFragment();
			// FunSig is mandatory, so its failure jumps past both retry labels straight to the
			// reset at l_4.
			if((f1p1__ = FunSig(in f1s1)) == null)
			{
				c.Rollback();
				goto l_4;
			}
			c.Sync();
			c.Commit();
			f1p1_ = f1p1__;
			c.Save();
			// A clear bit 1 means the attempt that includes ColonType is still current, so a later
			// failure at l_3 may retry once without it.
			m &= ~0b010u;
			f1p2____ = f1p2_;
			c.Save();
			f1s1 = c.CreateFragment();
			
			// ZeroOrOnce: ColonType
			if((f1p2__ = ColonType(in f1s1)) == null)
			{
				c.Rollback();
				goto l_3;
			}
			c.Sync();
			c.Commit();
			f1p2_ = f1p2__;
			l_0:
			
			// "="
			if(!c.MoveNext())
				goto l_3;
			// If "=" is missing, l_3 restores the cursor to just before ColonType and tries "="
			// there. For example, when ColonType failed outright, the first visit to l_3 skips it
			// and matches "=" directly after FunSig.
			if(c.Value?.Match(Tokens._ASSIGN,this)!=true)
			{
				Failed(c.Value);
				goto l_3;
			}
			Matched(c.Value);
			 f1p3__ = c.Value;
			c.Save();
			
			// ZeroOrOnce: "macro"
			if(!c.MoveNext())
				m |= 0b001;
			else
			{
				m &= ~0b001u;
				f1p3___ = f1p4__;
				if(c.Value?.Match(Tokens._MACRO,this)!=true)
				{
					Failed(c.Value);
					// Any token other than "macro" goes to l_2, which restores the cursor to just
					// after "=" and retries Expr without the macro option.
					goto l_2;
				}
				Matched(c.Value);
				 f1p4__ = c.Value;
			}
			l_1:
			c.Save();
			f1s1 = c.CreateFragment();
			// A null Expr falls through to l_2. With "= macro" followed by something that is not
			// an Expr, the retry restores to just after "=" and parses Expr starting at the
			// "macro" token, with f1p4__ reset to null.
			if((f1p5__ = Expr(in f1s1)) == null)
				c.Rollback();
			else
			{
				c.Sync();
				c.Commit();
				f1template____ = f1p5__;
				goto l_5;
			}
			l_2:
			if((m & 1u<<(0)) == 0) { c.Restore(); m |= 1u<<(0); f1p4__ = f1p3___; goto l_1; }
			c.Rollback();
			l_3:
			if((m & 1u<<(1)) == 0) { m |= 1u<<(1); c.Restore(); f1p2_ = f1p2____; goto l_0; }
			c.Rollback();
			l_4:
			c.Reset(p);
			goto l_6;
			l_5:
			c.SyncParent();
			// f1p2_ and f1p4__ are null when their options were skipped.
			return CreateFunDefExpr(f1p1_,f1p2_,f1p3__,f1p4__,f1template____);
			l_6:
			return null;
		}
		
		
		
		/// <summary>
		/// Matches "package" QualId "{" TopStatSeq "}" strictly in order, with no optional parts
		/// and no retries. A wrong token, running out of tokens, or a null sub-rule all reach the
		/// reset at l_0.
		/// </summary>
		SclPackaging Packaging(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = new();
			
			int p = 0;
			
			Token f1p1__ = default;
			
			SclQualId f1p2__ = default;
			
			SclQualId f1p2_ = default;
			
			Token f1p3__ = default;
			
			SclTopStatSeq f1p4__ = default;
			
			SclTopStatSeq f1p4_ = default;
			
			Token f1p5__ = default;
			if(s.MλAlloc(ref c))
			{
				p = c.RootIndex;
				if(c.MoveNext())
				{
					if(c.Value?.Match(Tokens._PACKAGE,this)!=true)
					{
						Failed(c.Value);
						goto l_0;
					}
					Matched(c.Value);
					 f1p1__ = c.Value;
					c.Save();
					Fragment<Token> f1s1 = c.CreateFragment();
					if((f1p2__ = QualId(in f1s1)) == null)
						c.Rollback();
					else
					{
						c.Sync();
						c.Commit();
						f1p2_ = f1p2__;
						if(c.MoveNext())
						{
							if(c.Value?.Match(Tokens._LBRACE,this)!=true)
							{
								Failed(c.Value);
								goto l_0;
							}
							Matched(c.Value);
							 f1p3__ = c.Value;
							c.Save();
							f1s1 = c.CreateFragment();
							if((f1p4__ = TopStatSeq(in f1s1)) == null)
								c.Rollback();
							else
							{
								c.Sync();
								c.Commit();
								f1p4_ = f1p4__;
								if(c.MoveNext())
								{
									if(c.Value?.Match(Tokens._RBRACE,this)!=true)
									{
										Failed(c.Value);
										goto l_0;
									}
									Matched(c.Value);
									 f1p5__ = c.Value;
									goto l_1;
								}
							}
						}
					}
				}
			}
			l_0:
			c.Reset(p);
			goto l_2;
			l_1:
			c.SyncParent();
			return CreatePackaging(f1p1__,f1p2_,f1p3__,f1p4_,f1p5__);
			l_2:
			return null;
		}
		
		
		
		/// <summary>
		/// Matches an optional EarlyDefs, then TraitParents, then an optional TemplateBody. Bit 1
		/// of m tracks the EarlyDefs retry and bit 0 the TemplateBody retry.
		/// </summary>
		SclTraitTemplate TraitTemplate(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = new();
			uint m = 0b000;
			int p = 0;
			
			SclEarlyDefs f1p1__ = default;
			
			SclEarlyDefs f1p1_ = default;
			
			SclTraitParents f1p2__ = default;
			
			SclTraitParents f1p2_ = default;
			
			SclTemplateBody f1p3__ = default;
			
			SclTemplateBody f1p3_ = default;
			
			SclEarlyDefs f1p1___ = f1p1_;
			SclTemplateBody f1p3___ = f1p3_;
			
			// [EarlyDefs] TraitParents [TemplateBody]
			if(!s.MλAlloc(ref c))
				goto l_1;
			p = c.RootIndex;
			c.Save();
			m &= ~0b010u;
			f1p1___ = f1p1_;
			c.Save();
			Fragment<Token> f1s1 = c.CreateFragment();
			
			// ZeroOrOnce: EarlyDefs
			if((f1p1__ = EarlyDefs(in f1s1)) == null)
			{
				c.Rollback();
				// When EarlyDefs is absent, l_2 sets bit 1, restores the cursor, clears f1p1_ and
				// tries TraitParents from the same position at l_0.
				goto l_2;
			}
			c.Sync();
			c.Commit();
			f1p1_ = f1p1__;
			l_0:
			c.Save();
			f1s1 = c.CreateFragment();
			
			if((f1p2__ = TraitParents(in f1s1)) == null)
			{
				c.Rollback();
				// If TraitParents fails after EarlyDefs matched, l_2 retries once without
				// EarlyDefs. A second failure resets and returns null.
				goto l_2;
			}
			c.Sync();
			c.Commit();
			f1p2_ = f1p2__;
			c.Save();
			m &= ~0b001u;
			f1p3___ = f1p3_;
			c.Save();
			f1s1 = c.CreateFragment();
			
			// ZeroOrOnce: TemplateBody
			if((f1p3__ = TemplateBody(in f1s1)) == null)
				c.Rollback();
			else
			{
				c.Sync();
				c.Commit();
				f1p3_ = f1p3__;
				goto l_3;
			}
			l_1:
			if((m & 1u<<(0)) == 0) { m |= 1u<<(0); c.Restore(); f1p3_ = f1p3___; goto l_3; }
			c.Rollback();
			l_2:
			if((m & 1u<<(1)) == 0) { m |= 1u<<(1); c.Restore(); f1p1_ = f1p1___; goto l_0; }
			c.Rollback();
			c.Reset(p);
			goto l_4;
			l_3:
			c.SyncParent();
			return CreateTraitTemplate(f1p1_,f1p2_,f1p3_);
			l_4:
			return null;
		}
		
		
		
		SclTraitParents TraitParents(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = new();
			
			int p = 0;
			
			IList<SclAnnotType> f1p2__ = default;
			
			IList<Token> f1p2___ = default;
			
			/* Seq */
			if(s.MλAlloc(ref c))
			{
				p = c.RootIndex;
				
				c.Save();
				Fragment<Token> f1s1 = c.CreateFragment();
				// Requires one or more AnnotType items separated by "with" tokens, with no upper
				// limit. For "A with B with C" this yields three AnnotType items, and the
				// separator tokens go into the second list.
				if(!Seq(in f1s1,1,int.MaxValue,AnnotType,Tokens._WITH,out f1p2__,out f1p2___))
					c.Rollback();
				else
				{
					c.Sync();
					c.Commit();
					c.SyncParent();
					return CreateTraitParents(f1p2__,f1p2___);
				}
			}
			c.Reset(p);
			goto l_0;
			l_0:
			return null;
		}
		
		
		
		/// <summary>
		/// Ordered choice: the self-invocation form is tried first, and the block form only if it
		/// returns null. The winning sub-node is returned as is, without further wrapping.
		/// </summary>
		SclConstrExpr ConstrExpr(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = new();
			
			int p = 0;
			
			SclConstrExprSelfInvocation f1p1__ = default;
			
			SclConstrExprConstrBlock f1p1__1 = default;
			
			SclConstrExprSelfInvocation f1template____ = default;
			
			SclConstrExprConstrBlock f1template_____ = default;
			if(s.MλAlloc(ref c))
			{
				p = c.RootIndex;
				c.Save();
				Fragment<Token> f1s1 = c.CreateFragment();
				if((f1p1__ = ConstrExprSelfInvocation(in f1s1)) == null)
					c.Rollback();
				else
				{
					c.Sync();
					c.Commit();
					f1template____ = f1p1__;
					c.SyncParent();
					return f1template____;
				}
			}
			// Rewinding here makes the second alternative start at the same token as the first.
			c.Reset(p);
			
			if(s.MλAlloc(ref c))
			{
				p = c.RootIndex;
				c.Save();
				Fragment<Token> f1s1 = c.CreateFragment();
				if((f1p1__1 = ConstrExprConstrBlock(in f1s1)) == null)
					c.Rollback();
				else
				{
					c.Sync();
					c.Commit();
					f1template_____ = f1p1__1;
					c.SyncParent();
					return f1template_____;
				}
			}
			c.Reset(p);
			goto l_0;
			l_0:
			return null;
		}
		
		
		
		/// <summary>
		/// Wraps a SelfInvocation in its own node type so ConstrExpr can return it as one of its
		/// alternatives.
		/// </summary>
		SclConstrExprSelfInvocation ConstrExprSelfInvocation(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = new();
			
			int p = 0;
			
			SclSelfInvocation f1p1__ = default;
			
			SclSelfInvocation f1template____ = default;
			if(s.MλAlloc(ref c))
			{
				p = c.RootIndex;
				c.Save();
				Fragment<Token> f1s1 = c.CreateFragment();
				if((f1p1__ = SelfInvocation(in f1s1)) == null)
					c.Rollback();
				else
				{
					c.Sync();
					c.Commit();
					f1template____ = f1p1__;
					c.SyncParent();
					return CreateConstrExprSelfInvocation(f1template____);
				}
			}
			c.Reset(p);
			goto l_0;
			l_0:
			return null;
		}
		
		
		
		/// <summary>
		/// Wraps a ConstrBlock the same way for the second ConstrExpr alternative.
		/// </summary>
		SclConstrExprConstrBlock ConstrExprConstrBlock(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = new();
			
			int p = 0;
			
			SclConstrBlock f1p1__ = default;
			
			SclConstrBlock f1template_____ = default;
			if(s.MλAlloc(ref c))
			{
				p = c.RootIndex;
				c.Save();
				Fragment<Token> f1s1 = c.CreateFragment();
				if((f1p1__ = ConstrBlock(in f1s1)) == null)
					c.Rollback();
				else
				{
					c.Sync();
					c.Commit();
					f1template_____ = f1p1__;
					c.SyncParent();
					return CreateConstrExprConstrBlock(f1template_____);
				}
			}
			c.Reset(p);
			goto l_0;
			l_0:
			return null;
		}
		
		
		
		/// <summary>
		/// Matches "this" followed by one or more ArgumentExprs, collecting each group into f1p2_.
		/// </summary>
		SclSelfInvocation SelfInvocation(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = new();
			uint m = 0b000;
			int p = 0;
			
			Token f1p1__ = default;
			
			SclArgumentExprs f1p2__ = default;
			
			IList<SclArgumentExprs> f1p2_ = default;
			
			int n1_ = f1p2_?.Count ?? 0;
			
			// "this" ArgumentExprs
			if(s.MλAlloc(ref c))
			{
				p = c.RootIndex;
				if(c.MoveNext())
				{
					if(c.Value?.Match(Tokens._THIS,this)!=true)
					{
						Failed(c.Value);
						goto l_0;
					}
					Matched(c.Value);
					 f1p1__ = c.Value;
					
					m &= ~0b001u;
					n1_ = f1p2_?.Count ?? 0;
					l_1:
					c.Save();
					Fragment<Token> f1s1 = c.CreateFragment();
					
					if((f1p2__ = ArgumentExprs(in f1s1)) == null)
					{
						c.Rollback();
						goto l_2;
					}
					c.Sync();
					c.Commit();
					MatcherOps.AddBinding(ref f1p2_,f1p2__);
					// Bit 0 records that at least one ArgumentExprs matched. Without it, leaving
					// the loop is a failure at l_0.
					m |= 1u<<(0); /* marks a match occurred */
					n1_ = f1p2_?.Count ?? 0;
					goto l_1;
					l_2:
					if((m & 1u<<(0)) != 0)
					{
						// Trims the list to the count recorded after the last successful group.
						// For "this(a)(b)", two groups are bound, the third attempt fails, n1_ is
						// 2 and the list keeps two entries.
						MatcherOps.SetLength(f1p2_,n1_);
						goto l_3;
					}
				}
			}
			l_0:
			c.Reset(p);
			goto l_4;
			l_3:
			c.SyncParent();
			return CreateSelfInvocation(f1p1__,f1p2_);
			l_4:
			return null;
		}
		
		
		
		/// <summary>
		/// Matches "{", a mandatory SelfInvocation, zero or more SemiBlockStat, then "}".
		/// </summary>
		SclConstrBlock ConstrBlock(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = new();
			
			int p = 0;
			
			Token f1p1__ = default;
			
			SclSelfInvocation f1p2__ = default;
			
			SclSelfInvocation f1p2_ = default;
			
			SclSemiBlockStat f1p3__ = default;
			
			IList<SclSemiBlockStat> f1p3_ = default;
			
			Token f1p4__ = default;
			
			int n1_ = f1p3_?.Count ?? 0;
			
			// "{" SelfInvocation ZeroOrMore>Sequence<SemiBlockStat> "}"
			if(s.MλAlloc(ref c))
			{
				p = c.RootIndex;
				if(c.MoveNext())
				{
					if(c.Value?.Match(Tokens._LBRACE,this)!=true)
					{
						Failed(c.Value);
						goto l_0;
					}
					Matched(c.Value);
					 f1p1__ = c.Value;
					c.Save();
					Fragment<Token> f1s1 = c.CreateFragment();
					if((f1p2__ = SelfInvocation(in f1s1)) == null)
						c.Rollback();
					else
					{
						c.Sync();
						c.Commit();
						f1p2_ = f1p2__;
						n1_ = f1p3_?.Count ?? 0;
						l_1:
						c.Save();
						f1s1 = c.CreateFragment();
						
						// Zero-or-more has no match flag, so leaving the loop always continues to
						// the "}" check.
						if((f1p3__ = SemiBlockStat(in f1s1)) == null)
						{
							c.Rollback();
							goto l_2;
						}
						c.Sync();
						c.Commit();
						MatcherOps.AddBinding(ref f1p3_,f1p3__);
						n1_ = f1p3_?.Count ?? 0;
						goto l_1;
						l_2:
						MatcherOps.SetLength(f1p3_,n1_);
						if(c.MoveNext())
						{
							// A missing or different closing token fails the whole block,
							// including the self-invocation already parsed.
							if(c.Value?.Match(Tokens._RBRACE,this)!=true)
							{
								Failed(c.Value);
								goto l_0;
							}
							Matched(c.Value);
							 f1p4__ = c.Value;
							
							c.SyncParent();
							return CreateConstrBlock(f1p1__,f1p2_,f1p3_,f1p4__);
						}
					}
				}
			}
			l_0:
			c.Reset(p);
			goto l_3;
			l_3:
			return null;
		}
		
		
		
		/// <summary>
		/// Requires a Semi followed by a BlockStat. If BlockStat returns null, the Semi is given
		/// back through Reset, so ConstrBlock's loop stops before that separator and moves on to
		/// the "}" check.
		/// </summary>
		SclSemiBlockStat SemiBlockStat(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = new();
			
			int p = 0;
			
			SclSemi f1p1__ = default;
			
			SclSemi f1p1_ = default;
			
			SclBlockStat f1p2__ = default;
			
			SclBlockStat f1p2_ = default;
			
			if(s.MλAlloc(ref c))
			{
				p = c.RootIndex;
				c.Save();
				Fragment<Token> f1s1 = c.CreateFragment();
				if((f1p1__ = Semi(in f1s1)) == null)
					c.Rollback();
				else
				{
					c.Sync();
					c.Commit();
					f1p1_ = f1p1__;
					c.Save();
					f1s1 = c.CreateFragment();
					if((f1p2__ = BlockStat(in f1s1)) == null)
						c.Rollback();
					else
					{
						c.Sync();
						c.Commit();
						f1p2_ = f1p2__;
						c.SyncParent();
						return CreateSemiBlockStat(f1p1_,f1p2_);
					}
				}
			}
			c.Reset(p);
			goto l_0;
			l_0:
			return null;
		}
		
    }
}
#pragma warning restore CS3002
#pragma warning restore RS0016
#pragma warning restore CS8618
