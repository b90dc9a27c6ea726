/*
 * Parses Python binary expressions from `|` down to terms. The levels chain BitwiseOr → BitwiseXor
 * → BitwiseAnd → ShiftExpr → Sum → Term: each level parses its left operand with the next tighter
 * rule, then tries an operator followed by a right operand that it parses by calling itself.
 * Backtracking runs through labeled jumps and bits in `flags`, where each bit marks an alternative
 * that has already been tried. On success a rule calls SyncParent and builds its node through a
 * Create* helper. On failure it resets the cursor to the fragment's root index and returns null.
 * `openedGroup` is passed unchanged down to Term, and each one-argument overload passes false.
 */
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using P=Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using T=Zenletia.Parsers.Coco.Token;
using Snowflake.SnowConvert.Python.Parser;
namespace Snowflake.SnowConvert.Python.Parser{
    public partial class PythonParser:Zenletia.Common.Tools.Parser.BaseParser<PySource> {
		#region rules
		/// <summary>
		/// Matches `BitwiseXor [kind-54 token] | [kind-54 token] BitwiseOr` and builds the node
		/// with CreateBitwiseOr. Bit 2 marks that the optional token before `|` has been dropped,
		/// bit 1 the same after `|`, and bit 4 that the left-only fallback has been used.
		/// </summary>
		private P.PyFExpr BitwiseOr(in Fragment<Zenletia.Parsers.Coco.Token> s,bool openedGroup)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> c=default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			uint flags=0u;
			int _fi=default(int);
			P.PyFExpr leftResult=default(P.PyFExpr);
			P.PyFExpr left=default(P.PyFExpr);
			Zenletia.Parsers.Coco.Token leftNewLine=default(Zenletia.Parsers.Coco.Token);
			Zenletia.Parsers.Coco.Token op=default(Zenletia.Parsers.Coco.Token);
			Zenletia.Parsers.Coco.Token rightNewLine=default(Zenletia.Parsers.Coco.Token);
			P.PyFExpr rightResult=default(P.PyFExpr);
			P.PyFExpr right=default(P.PyFExpr);
			// These snapshots let a retry put the optional tokens back to their state before the
			// attempt.
			Zenletia.Parsers.Coco.Token savedRightNewLine=rightNewLine;
			Zenletia.Parsers.Coco.Token savedLeftNewLine=leftNewLine;
			SavedOperandPair<P.PyFExpr,Zenletia.Parsers.Coco.Token> savedOperand=null;
			// Jumps to _L5 only when the fragment yields no cursor.
			if (!s.MλAlloc(ref c))
				goto _L5;
			// Reset(_fi) on any failure path returns the cursor to this root index.
			_fi=c.c.RootIndex;
			c.c.Save();
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment=c.c.CreateFragment();
			leftResult=BitwiseXor(in fragment,openedGroup);
			if (MatcherOps.MλIsFail(leftResult))
			{
				c.c.Rollback();
				goto _L4;
			}
			c.c.Sync();
			c.c.Commit();
			left=leftResult;
			// 4294967291 is ~4, so this clears bit 4 and leaves the left-only fallback available.
			flags&=4294967291;
			// Holds the initial (default) right operand and operator, so that a failed tail can
			// leave the node with just `left`.
			savedOperand=new SavedOperandPair<P.PyFExpr,Zenletia.Parsers.Coco.Token>(right,op);
			c.c.Save();
			// With no next token, bit 2 is set so the later retry without the optional token is
			// skipped.
			if (!c.c.MoveNext())
				flags|=2;
			else
			{
				flags&=4294967293;
				savedLeftNewLine=leftNewLine;
				// The present case of the optional token is tried first; on a mismatch _L3 rewinds
				// and tries the absent case.
				if (!(c.c.Value != null?c.c.Value.MλMatch(54,this,default(Zenletia.Matchine.Runtime.Matcher.RObjectType)):false))
				{
					this.MλFailed(c.c.Value);
					goto _L3;
				}
				this.MλMatched(c.c.Value);
				leftNewLine=c.c.Value;
			}
			_L0:
			if (!c.c.MoveNext())
				goto _L3;
			// Reached after the optional token was either consumed or skipped; the `|` must come
			// next, or the attempt moves to the next alternative.
			bool matchedPipe=c.c.Value==null?false:c.c.Value.MλMatch(Tokens._PIPE,this,default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
			if (!matchedPipe)
			{
				this.MλFailed(c.c.Value);
				goto _L3;
			}
			this.MλMatched(c.c.Value);
			op=c.c.Value;
			c.c.Save();
			// Same present-then-absent handling for an optional kind-54 token after `|`, tracked
			// by bit 1.
			if (!c.c.MoveNext())
				flags|=1;
			else
			{
				flags&=4294967294;
				savedRightNewLine=rightNewLine;
				if (!(c.c.Value != null?c.c.Value.MλMatch(54,this,default(Zenletia.Matchine.Runtime.Matcher.RObjectType)):false))
				{
					this.MλFailed(c.c.Value);
					goto _L2;
				}
				this.MλMatched(c.c.Value);
				rightNewLine=c.c.Value;
			}
			_L1:
			c.c.Save();
			fragment=c.c.CreateFragment();
			// The right side recurses into BitwiseOr. For `a | b | c`, `left` is `a` and `right`
			// is the BitwiseOr node for `b | c`.
			rightResult=BitwiseOr(in fragment,openedGroup);
			if (MatcherOps.MλIsFail(rightResult))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				right=rightResult;
				goto _L6;
			}
			_L2:
			if ((flags&1)==0)
			{
				c.c.Restore();
				flags|=1;
				rightNewLine=savedRightNewLine;
				goto _L1;
			}
			c.c.Rollback();
			_L3:
			if ((flags&2)==0)
			{
				c.c.Restore();
				flags|=2;
				leftNewLine=savedLeftNewLine;
				goto _L0;
			}
			c.c.Rollback();
			// Every tail alternative failed, so op and right revert to the saved defaults and the
			// node is built from `left` and the restored newline tokens.
			if ((flags&4)==0)
			{
				flags|=4;
				right=savedOperand.expr2;
				op=savedOperand.tk;
				goto _L6;
			}
			_L4:
			c.c.Reset(_fi);
			goto _L7;
			_L5:
			if ((flags&4)!=0)
				goto _L4;
			goto _L2;
			_L6:
			c.c.SyncParent();
			return CreateBitwiseOr(left,leftNewLine,op,rightNewLine,right);
			_L7:
			return null;
		}
		#endregion rules
		private P.PyFExpr BitwiseXor(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			return BitwiseXor(in s,false);
		}
		/// <summary>
		/// Matches `BitwiseAnd [^ BitwiseXor]` and builds the node with CreateBitwiseXor. Bit 1
		/// marks that the left-only result has been chosen.
		/// </summary>
		private P.PyFExpr BitwiseXor(in Fragment<Zenletia.Parsers.Coco.Token> s,bool openedGroup)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> c=default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			uint flags=0u;
			int _fi=default(int);
			P.PyFExpr leftResult=default(P.PyFExpr);
			P.PyFExpr left=default(P.PyFExpr);
			Zenletia.Parsers.Coco.Token op=default(Zenletia.Parsers.Coco.Token);
			P.PyFExpr rightResult=default(P.PyFExpr);
			P.PyFExpr right=default(P.PyFExpr);
			SavedOperandPair<P.PyFExpr,Zenletia.Parsers.Coco.Token> savedOperand=null;
			if (s.MλAlloc(ref c))
			{
				_fi=c.c.RootIndex;
				c.c.Save();
				Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment=c.c.CreateFragment();
				leftResult=BitwiseAnd(in fragment,openedGroup);
				if (MatcherOps.MλIsFail(leftResult))
				{
					c.c.Rollback();
					goto _L0;
				}
				c.c.Sync();
				c.c.Commit();
				left=leftResult;
				c.c.Save();
				// No token after the left operand, so the node is built at once with op and right
				// at their defaults.
				if (!c.c.MoveNext())
				{
					flags|=1;
					goto _L1;
				}
				flags&=4294967294;
				// `op` may already hold `^` when the right operand fails, so this pair is used to
				// put both back to their defaults.
				savedOperand=new SavedOperandPair<P.PyFExpr,Zenletia.Parsers.Coco.Token>(right,op);
				bool matchedCircumflex=c.c.Value==null?false:c.c.Value.MλMatch(Tokens._CIRCUMFLEX,this,default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
				if (!matchedCircumflex)
				{
					this.MλFailed(c.c.Value);
				}
				else
				{
					this.MλMatched(c.c.Value);
					op=c.c.Value;
					c.c.Save();
					fragment=c.c.CreateFragment();
					// Recurses on the right, so `a ^ b ^ c` yields `left` = `a` and `right` = the
					// node for `b ^ c`.
					rightResult=BitwiseXor(in fragment,openedGroup);
					if (MatcherOps.MλIsFail(rightResult))
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						right=rightResult;
						goto _L1;
					}
				}
			}
			// The `^` tail did not parse: rewind, restore op and right from the saved pair, and
			// keep the left operand alone.
			if ((flags&1)==0)
			{
				c.c.Restore();
				flags|=1;
				right=savedOperand.expr2;
				op=savedOperand.tk;
				goto _L1;
			}
			c.c.Rollback();
			_L0:
			c.c.Reset(_fi);
			goto _L2;
			_L1:
			c.c.SyncParent();
			return CreateBitwiseXor(left,op,right);
			_L2:
			return null;
		}
		private P.PyFExpr BitwiseAnd(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			return BitwiseAnd(in s,false);
		}
		/// <summary>
		/// Matches `ShiftExpr [\\] &amp; BitwiseAnd` with an optional backslash token kept in
		/// `continuation`, and builds the node with CreateBitwiseAnd. Bit 1 marks that the
		/// backslash has been dropped, and bit 2 marks the left-only fallback.
		/// </summary>
		private P.PyFExpr BitwiseAnd(in Fragment<Zenletia.Parsers.Coco.Token> s,bool openedGroup)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> c=default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			uint flags=0u;
			int _fi=default(int);
			P.PyFExpr leftResult=default(P.PyFExpr);
			P.PyFExpr left=default(P.PyFExpr);
			Zenletia.Parsers.Coco.Token continuation=default(Zenletia.Parsers.Coco.Token);
			Zenletia.Parsers.Coco.Token op=default(Zenletia.Parsers.Coco.Token);
			P.PyFExpr rightResult=default(P.PyFExpr);
			P.PyFExpr right=default(P.PyFExpr);
			Zenletia.Parsers.Coco.Token savedContinuation=continuation;
			SavedOperandPair<P.PyFExpr,Zenletia.Parsers.Coco.Token> savedOperand=null;
			if (!s.MλAlloc(ref c))
				goto _L3;
			_fi=c.c.RootIndex;
			c.c.Save();
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment=c.c.CreateFragment();
			leftResult=ShiftExpr(in fragment,openedGroup);
			if (MatcherOps.MλIsFail(leftResult))
			{
				c.c.Rollback();
				goto _L2;
			}
			c.c.Sync();
			c.c.Commit();
			left=leftResult;
			// 4294967293 is ~2, which clears the fallback bit.
			flags&=4294967293;
			savedOperand=new SavedOperandPair<P.PyFExpr,Zenletia.Parsers.Coco.Token>(right,op);
			c.c.Save();
			// If there is no next token, bit 1 is set so the "without backslash" retry is skipped.
			if (!c.c.MoveNext())
				flags|=1;
			else
			{
				flags&=4294967294;
				savedContinuation=continuation;
				bool matchedBackslash=c.c.Value==null?false:c.c.Value.MλMatch(Tokens._BACKSLASH,this,default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
				if (!matchedBackslash)
				{
					this.MλFailed(c.c.Value);
					goto _L1;
				}
				this.MλMatched(c.c.Value);
				continuation=c.c.Value;
			}
			_L0:
			if (c.c.MoveNext())
			{
				bool matchedAmpersand=c.c.Value==null?false:c.c.Value.MλMatch(Tokens._AMPERSAND,this,default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
				if (!matchedAmpersand)
				{
					this.MλFailed(c.c.Value);
				}
				else
				{
					this.MλMatched(c.c.Value);
					op=c.c.Value;
					c.c.Save();
					fragment=c.c.CreateFragment();
					// Right-recursive, like the other binary levels in this file.
					rightResult=BitwiseAnd(in fragment,openedGroup);
					if (MatcherOps.MλIsFail(rightResult))
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						right=rightResult;
						goto _L4;
					}
				}
			}
			_L1:
			if ((flags&1)==0)
			{
				c.c.Restore();
				flags|=1;
				continuation=savedContinuation;
				goto _L0;
			}
			c.c.Rollback();
			// Neither form matched `&`, so the node keeps only `left`, with op and right reset
			// from the saved pair.
			if ((flags&2)==0)
			{
				flags|=2;
				right=savedOperand.expr2;
				op=savedOperand.tk;
				goto _L4;
			}
			_L2:
			c.c.Reset(_fi);
			goto _L5;
			_L3:
			if ((flags&2)!=0)
				goto _L2;
			goto _L1;
			_L4:
			c.c.SyncParent();
			return CreateBitwiseAnd(left,continuation,op,right);
			_L5:
			return null;
		}
		private P.PyFExpr ShiftExpr(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			return ShiftExpr(in s,false);
		}
		/// <summary>
		/// Matches `Sum (&lt;&lt; | &gt;&gt;) ShiftExpr` and builds the node with CreateShiftExpr.
		/// Bit 1 marks that `&gt;&gt;` has been tested, and bit 2 marks the left-only fallback.
		/// </summary>
		private P.PyFExpr ShiftExpr(in Fragment<Zenletia.Parsers.Coco.Token> s,bool openedGroup)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> c=default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			uint flags=0u;
			int _fi=default(int);
			P.PyFExpr leftResult=default(P.PyFExpr);
			P.PyFExpr left=default(P.PyFExpr);
			Zenletia.Parsers.Coco.Token op=default(Zenletia.Parsers.Coco.Token);
			P.PyFExpr rightResult=default(P.PyFExpr);
			P.PyFExpr right=default(P.PyFExpr);
			SavedOperandPair<P.PyFExpr,Zenletia.Parsers.Coco.Token> savedOperand=null;
			if (!s.MλAlloc(ref c))
				goto _L3;
			_fi=c.c.RootIndex;
			c.c.Save();
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment=c.c.CreateFragment();
			leftResult=Sum(in fragment,openedGroup);
			if (MatcherOps.MλIsFail(leftResult))
			{
				c.c.Rollback();
				goto _L2;
			}
			c.c.Sync();
			c.c.Commit();
			left=leftResult;
			c.c.Save();
			// End of input after the left operand: rewind the lookahead and build with `left`
			// only.
			if (!c.c.MoveNext())
			{
				c.c.Restore();
				flags|=2;
				goto _L4;
			}
			flags&=4294967293;
			savedOperand=new SavedOperandPair<P.PyFExpr,Zenletia.Parsers.Coco.Token>(right,op);
			flags&=4294967294;
			// `<<` is tested before `>>` on the same current token.
			bool matchedShiftLeft=c.c.Value==null?false:c.c.Value.MλMatch(Tokens._SHIFTL,this,default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
			if (!matchedShiftLeft)
			{
				this.MλFailed(c.c.Value);
				goto _L1;
			}
			this.MλMatched(c.c.Value);
			_L0:
			op=c.c.Value;
			c.c.Save();
			fragment=c.c.CreateFragment();
			// For `x >> 2`, `<<` fails on `>>`, the test at _L1 matches, and ShiftExpr then parses
			// `2` as `right`.
			rightResult=ShiftExpr(in fragment,openedGroup);
			if (MatcherOps.MλIsFail(rightResult))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				right=rightResult;
				goto _L4;
			}
			_L1:
			if ((flags&1)==0)
			{
				flags|=1;
				bool matchedShiftRight=c.c.Value==null?false:c.c.Value.MλMatch(Tokens._SHIFTR,this,default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
				if (matchedShiftRight)
				{
					this.MλMatched(c.c.Value);
					goto _L0;
				}
				this.MλFailed(c.c.Value);
			}
			// No shift tail parsed: rewind and fall back to `left` alone with the saved defaults.
			if ((flags&2)==0)
			{
				flags|=2;
				c.c.Restore();
				right=savedOperand.expr2;
				op=savedOperand.tk;
				goto _L4;
			}
			c.c.Rollback();
			_L2:
			c.c.Reset(_fi);
			goto _L5;
			_L3:
			if ((flags&2)==0)
			{
				c.c.Restore();
				goto _L1;
			}
			c.c.Rollback();
			goto _L2;
			_L4:
			c.c.SyncParent();
			return CreateShiftExpr(left,op,right);
			_L5:
			return null;
		}
		private P.PyFExpr Sum(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			return Sum(in s,false);
		}
		/// <summary>
		/// Matches `Term [kind-54 token] (+ | -) [kind-54 token] Sum` and builds the node with
		/// CreateSum. Bit 4 marks the optional token before the operator, bit 1 the one after it,
		/// bit 2 that `-` has been tested, and bit 8 the left-only fallback.
		/// </summary>
		private P.PyFExpr Sum(in Fragment<Zenletia.Parsers.Coco.Token> s,bool openedGroup)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> c=default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			uint flags=0u;
			int _fi=default(int);
			P.PyFExpr leftResult=default(P.PyFExpr);
			P.PyFExpr left=default(P.PyFExpr);
			Zenletia.Parsers.Coco.Token leftNewLine=default(Zenletia.Parsers.Coco.Token);
			Zenletia.Parsers.Coco.Token op=default(Zenletia.Parsers.Coco.Token);
			Zenletia.Parsers.Coco.Token rightNewLine=default(Zenletia.Parsers.Coco.Token);
			P.PyFExpr rightResult=default(P.PyFExpr);
			P.PyFExpr right=default(P.PyFExpr);
			Zenletia.Parsers.Coco.Token savedRightNewLine=rightNewLine;
			Zenletia.Parsers.Coco.Token savedLeftNewLine=leftNewLine;
			SavedOperandPair<P.PyFExpr,Zenletia.Parsers.Coco.Token> savedOperand=null;
			if (!s.MλAlloc(ref c))
				goto _L7;
			_fi=c.c.RootIndex;
			c.c.Save();
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment=c.c.CreateFragment();
			leftResult=Term(in fragment,openedGroup);
			if (MatcherOps.MλIsFail(leftResult))
			{
				c.c.Rollback();
				goto _L6;
			}
			c.c.Sync();
			c.c.Commit();
			left=leftResult;
			// 4294967287 is ~8, which clears the fallback bit.
			flags&=4294967287;
			savedOperand=new SavedOperandPair<P.PyFExpr,Zenletia.Parsers.Coco.Token>(right,op);
			c.c.Save();
			if (!c.c.MoveNext())
				flags|=4;
			else
			{
				flags&=4294967291;
				savedLeftNewLine=leftNewLine;
				// For `a + b`, `+` is not kind 54, so _L5 rewinds, sets bit 4 and moves on to `+`
				// with leftNewLine still at its default.
				if (!(c.c.Value != null?c.c.Value.MλMatch(54,this,default(Zenletia.Matchine.Runtime.Matcher.RObjectType)):false))
				{
					this.MλFailed(c.c.Value);
					goto _L5;
				}
				this.MλMatched(c.c.Value);
				leftNewLine=c.c.Value;
			}
			_L0:
			if (!c.c.MoveNext())
				goto _L5;
			// Saves the operator position so that `-` can be tested against the same token after
			// `+` fails.
			c.c.Save();
			// 4294967293 is ~2. Clearing it on each pass through _L0 lets `-` be tested again
			// after the retry without the left token.
			flags&=4294967293;
			bool matchedPlus=c.c.Value==null?false:c.c.Value.MλMatch(Tokens._PLUS,this,default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
			if (!matchedPlus)
			{
				this.MλFailed(c.c.Value);
				goto _L4;
			}
			this.MλMatched(c.c.Value);
			_L1:
			op=c.c.Value;
			c.c.Save();
			if (!c.c.MoveNext())
				flags|=1;
			else
			{
				flags&=4294967294;
				savedRightNewLine=rightNewLine;
				if (!(c.c.Value != null?c.c.Value.MλMatch(54,this,default(Zenletia.Matchine.Runtime.Matcher.RObjectType)):false))
				{
					this.MλFailed(c.c.Value);
					goto _L3;
				}
				this.MλMatched(c.c.Value);
				rightNewLine=c.c.Value;
			}
			_L2:
			c.c.Save();
			fragment=c.c.CreateFragment();
			// Right-recursive: in `a - b + c`, `left` is `a` and `right` is the Sum parsed from `b
			// + c`.
			rightResult=Sum(in fragment,openedGroup);
			if (MatcherOps.MλIsFail(rightResult))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				right=rightResult;
				goto _L8;
			}
			_L3:
			if ((flags&1)==0)
			{
				c.c.Restore();
				flags|=1;
				rightNewLine=savedRightNewLine;
				goto _L2;
			}
			// Both right-side choices failed, so the cursor is rewound to the operator token
			// before `-` is tested.
			c.c.Rollback();
			c.c.Restore();
			_L4:
			if ((flags&2)==0)
			{
				flags|=2;
				bool matchedMinus=c.c.Value==null?false:c.c.Value.MλMatch(Tokens._MINUS,this,default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
				if (matchedMinus)
				{
					this.MλMatched(c.c.Value);
					goto _L1;
				}
				this.MλFailed(c.c.Value);
			}
			c.c.Rollback();
			_L5:
			if ((flags&4)==0)
			{
				c.c.Restore();
				flags|=4;
				leftNewLine=savedLeftNewLine;
				goto _L0;
			}
			c.c.Rollback();
			// All alternatives are exhausted, so the node is built from `left` with op and right
			// reset from the saved pair.
			if ((flags&8)==0)
			{
				flags|=8;
				right=savedOperand.expr2;
				op=savedOperand.tk;
				goto _L8;
			}
			_L6:
			c.c.Reset(_fi);
			goto _L9;
			_L7:
			if ((flags&8)!=0)
				goto _L6;
			goto _L3;
			_L8:
			c.c.SyncParent();
			return CreateSum(left,leftNewLine,op,rightNewLine,right);
			_L9:
			return null;
		}
		private P.PyFExpr Term(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			return Term(in s,false);
		}
		/// <summary>
		/// Parses a Factor, asks ThereIsNewLine whether a newline follows, and hands both to
		/// RefactoredTerm, whose result is returned as the term. Any failed step resets the cursor
		/// and yields null.
		/// </summary>
		private P.PyFExpr Term(in Fragment<Zenletia.Parsers.Coco.Token> s,bool openedGroup)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> c=default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int _fi=default(int);
			P.PyFExpr factorResult=default(P.PyFExpr);
			P.PyFExpr factor=default(P.PyFExpr);
			bool newLineResult=default(bool);
			bool hasNewLine=default(bool);
			P.PyFExpr termResult=default(P.PyFExpr);
			P.PyFExpr term=default(P.PyFExpr);
			if (s.MλAlloc(ref c))
			{
				_fi=c.c.RootIndex;
				c.c.Save();
				Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment=c.c.CreateFragment();
				// Factor gets no `openedGroup`; only RefactoredTerm receives it.
				factorResult=Factor(in fragment);
				if (MatcherOps.MλIsFail(factorResult))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					factor=factorResult;
					// The cursor is passed by reference, so ThereIsNewLine works on the same
					// position that RefactoredTerm starts from.
					newLineResult=ThereIsNewLine(ref c.c);
					if (!MatcherOps.MλIsFail(newLineResult))
					{
						hasNewLine=newLineResult;
						c.c.Save();
						fragment=c.c.CreateFragment();
						// The parsed factor and the newline flag go in as arguments, and the
						// fragment covers only what follows the factor.
						termResult=RefactoredTerm(in fragment,factor,hasNewLine,openedGroup);
						if (MatcherOps.MλIsFail(termResult))
						{
							c.c.Rollback();
						}
						else
						{
							c.c.Sync();
							c.c.Commit();
							term=termResult;
							goto _L0;
						}
					}
				}
			}
			// Any failure returns the cursor to the root index recorded at the start.
			c.c.Reset(_fi);
			goto _L1;
			_L0:
			c.c.SyncParent();
			return term;
			_L1:
			return null;
		}
    }
}
