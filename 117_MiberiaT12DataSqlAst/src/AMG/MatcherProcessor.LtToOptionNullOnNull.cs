/*
 * Structural matchers for comparison, concatenation, intersect and JSON-style option AST nodes,
 * each nested in MatcherProcessor and built from child matchers passed to its constructor. Every
 * matcher first checks the node's runtime type, then matches the node's parts in a fixed order
 * (Left, then Not where present, then Alias, then Right). Match returns one combined result and
 * stops at the first failing part. MultiMatchCompound lazily yields every combination, feeding the
 * result of each stage into the next as its starting result. GenerateMatchinePattern writes a
 * textual pattern that lists the same parts in the same order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Sql.Ast.AMG{
/// <summary>
/// Matcher processor
/// </summary>
  public abstract partial class MatcherProcessor
	: BaseMatcherProcessor
  {

    public partial class TdLtMatcher
		: BaseTypeMatcher
    {
      
     /// <summary>
     /// Enumerates lazily every way a TdLt node can match. Each result from the left matcher
     /// becomes the starting result for the alias step, and each of those becomes the starting
     /// result for the right matcher. The output is therefore a cross product: if the left side
     /// yields 2 results and the right side yields 3 for each, 6 results are yielded.
     /// </summary>
     public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
          
          IMatchResult bs = currBs;
          
          // A compound of any other type yields an empty sequence, with no exception.
          if ( compound is TdLt) { 
			TdLt c = (TdLt)compound;
			
			foreach (IMatchResult s in LeftPropMatcher.MultiMatchCompound(c.Left, bs, ctxt))
			{
			System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> o;
				bs = s;
				// The alias matches only when both the node and the pattern agree on its presence.
				// If both have it, the inner atom matcher decides. If neither has it, the current
				// result passes through once unchanged. Any mismatch between node and pattern ends
				// the match.
				if (c.Alias.HasValue && AliasPropMatcher.Specified) {
					o = AliasPropMatcher.Matcher.MultiMatchAtom(c.Alias.Value, bs, ctxt);
				} else if (!c.Alias.HasValue && !AliasPropMatcher.Specified) {
					o = MatchResult.SingleElementSequence(bs);
				} else {
					// Leaving the loop over left results means nothing more is yielded, because no
					// code follows the loop. A presence mismatch therefore gives an empty
					// sequence, even if later left results exist.
					break;
				}
				
				foreach (IMatchResult r in o)
				{
					bs = r;
					
					// Each right-side result already includes the bindings made for Left and
					// Alias, because bs was threaded through the earlier stages.
					foreach (IMatchResult d in RightPropMatcher.MultiMatchCompound(c.Right, bs, ctxt))
						{
							bs = d;
							yield return bs;
						}
				}
			}
          }
        }
		/// <summary>
		/// Build the machine pattern
		/// </summary>
		/// <param name="builder">Builder to append all the machine pattern</param>
     public override void GenerateMatchinePattern(StringBuilder builder)
        {
		  // Produces "(TdLt _: ((@`_.Left` :L)&(@`_.Alias` :A)&(@`_.Right` :R)))", where L, A and
		  // R are the patterns appended by the child matchers.
		  builder.Append("(");
		  builder.Append("TdLt _");
		  builder.Append(": (");
		  builder.Append("(");
		  builder.Append("@`_.Left` :");
		  this.LeftPropMatcher.GenerateMatchinePattern(builder);
		  builder.Append(")");
		  builder.Append("&");
		  builder.Append("(");
		  builder.Append("@`_.Alias` :");
		  this.AliasPropMatcher.GenerateMatchinePattern(builder);
		  builder.Append(")");
		  builder.Append("&");
		  builder.Append("(");
		  builder.Append("@`_.Right` :");
		  this.RightPropMatcher.GenerateMatchinePattern(builder);
		  builder.Append(")");
		  builder.Append(")");
		  builder.Append(")");
		}
    }


    /// <summary>
    /// Matches TdLtEq nodes part by part, using child matchers fixed at construction; TdLtMatcher
    /// in this class follows the same algorithm.
    /// </summary>
    public class TdLtEqMatcher
		: BaseTypeMatcher
    {
	  
     /// <summary>
     /// Child matchers for the node's Left, optional Alias and Right parts. They are assigned once
     /// in the constructor and never replaced.
     /// </summary>
     private IMatcher LeftPropMatcher;
     private OptionMatcher AliasPropMatcher;
     private IMatcher RightPropMatcher;
     public TdLtEqMatcher(
         IMatcher LeftPropMatcher,
         OptionMatcher AliasPropMatcher,
         IMatcher RightPropMatcher
         ): base()
		{
		  this.LeftPropMatcher = LeftPropMatcher;
		  this.AliasPropMatcher = AliasPropMatcher;
		  this.RightPropMatcher = RightPropMatcher;
        }
      
     /// <summary>
     /// Single-result match: it starts from an empty successful result and combines the result of
     /// each part in turn. A type mismatch gives MatchResult.Fail.
     /// </summary>
     public override IMatchResult Match(ICompound compound)
		{
		  
		  if ( compound is TdLtEq ) { 
			TdLtEq c = (TdLtEq)compound;
			
          IMatchResult bs = new MatchResult(true);
          
          // Left is checked first, so a failing left side returns before Alias or Right are
          // examined.
          IMatchResult aux = LeftPropMatcher.MatchCompound(c.Left);
          if (!aux.Success) return aux;
          bs = bs.Combine(aux);
          
		// Example: if the node has no alias but the pattern specifies one, the third branch gives
		// Fail. If neither has an alias, a fresh successful result is combined in and adds
		// nothing.
		if (c.Alias.HasValue && AliasPropMatcher.Specified) {
			aux = AliasPropMatcher.Matcher.MatchAtom(c.Alias.Value);
		} else if (!c.Alias.HasValue && !AliasPropMatcher.Specified) {
			aux = new MatchResult(true);
		} else {
			aux = MatchResult.Fail;
		}
		// The failing part's own result is returned, not the generic Fail, so the caller sees the
		// child matcher's failure.
		if (!aux.Success) return aux;
		bs = bs.Combine(aux);


          // Right is matched last; its result is combined only when every earlier part succeeded.
          aux = RightPropMatcher.MatchCompound(c.Right);
          if (!aux.Success) return aux;
          bs = bs.Combine(aux);
          return bs;
		  } else {
			return MatchResult.Fail;
		  }
		}
      /// <summary>
      /// Multi-result version of Match: nested loops produce every combination of Left, Alias and
      /// Right results, starting from currBs.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
          
          IMatchResult bs = currBs;
          
          if ( compound is TdLtEq) { 
			TdLtEq c = (TdLtEq)compound;
			
			foreach (IMatchResult s in LeftPropMatcher.MultiMatchCompound(c.Left, bs, ctxt))
			{
			System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> o;
				bs = s;
				// Same presence rule as Match, but the inner matcher may supply several alias
				// results, each of which branches the right-side search.
				if (c.Alias.HasValue && AliasPropMatcher.Specified) {
					o = AliasPropMatcher.Matcher.MultiMatchAtom(c.Alias.Value, bs, ctxt);
				} else if (!c.Alias.HasValue && !AliasPropMatcher.Specified) {
					o = MatchResult.SingleElementSequence(bs);
				} else {
					// A presence mismatch exits the loop over left results, so the sequence ends
					// empty.
					break;
				}
				
				foreach (IMatchResult r in o)
				{
					bs = r;
					
					foreach (IMatchResult d in RightPropMatcher.MultiMatchCompound(c.Right, bs, ctxt))
						{
							bs = d;
							yield return bs;
						}
				}
			}
          }
        }
		/// <summary>
		/// Build the machine pattern
		/// </summary>
		/// <param name="builder">Builder to append all the machine pattern</param>
     public override void GenerateMatchinePattern(StringBuilder builder)
        {
		  // Emits the TdLtEq pattern; the part order must stay in step with Match and
		  // MultiMatchCompound.
		  builder.Append("(");
		  builder.Append("TdLtEq _");
		  builder.Append(": (");
		  builder.Append("(");
		  builder.Append("@`_.Left` :");
		  this.LeftPropMatcher.GenerateMatchinePattern(builder);
		  builder.Append(")");
		  builder.Append("&");
		  builder.Append("(");
		  builder.Append("@`_.Alias` :");
		  this.AliasPropMatcher.GenerateMatchinePattern(builder);
		  builder.Append(")");
		  builder.Append("&");
		  builder.Append("(");
		  builder.Append("@`_.Right` :");
		  this.RightPropMatcher.GenerateMatchinePattern(builder);
		  builder.Append(")");
		  builder.Append(")");
		  builder.Append(")");
		}
    }


    /// <summary>
    /// Matcher for TdNe nodes, with the same Left, Alias and Right structure and alias presence
    /// rule as the TdLtEq matcher.
    /// </summary>
    public class TdNeMatcher
		: BaseTypeMatcher
    {
	  
     private IMatcher LeftPropMatcher;
     private OptionMatcher AliasPropMatcher;
     private IMatcher RightPropMatcher;
     public TdNeMatcher(
         IMatcher LeftPropMatcher,
         OptionMatcher AliasPropMatcher,
         IMatcher RightPropMatcher
         ): base()
		{
		  this.LeftPropMatcher = LeftPropMatcher;
		  this.AliasPropMatcher = AliasPropMatcher;
		  this.RightPropMatcher = RightPropMatcher;
        }
      
     /// <summary>
     /// Returns the first failing part's result, or the combined result of Left, Alias and Right.
     /// </summary>
     public override IMatchResult Match(ICompound compound)
		{
		  
		  if ( compound is TdNe ) { 
			TdNe c = (TdNe)compound;
			
          IMatchResult bs = new MatchResult(true);
          
          IMatchResult aux = LeftPropMatcher.MatchCompound(c.Left);
          if (!aux.Success) return aux;
          bs = bs.Combine(aux);
          
		// The alias branch succeeds only when node and pattern agree on whether an alias exists.
		if (c.Alias.HasValue && AliasPropMatcher.Specified) {
			aux = AliasPropMatcher.Matcher.MatchAtom(c.Alias.Value);
		} else if (!c.Alias.HasValue && !AliasPropMatcher.Specified) {
			aux = new MatchResult(true);
		} else {
			aux = MatchResult.Fail;
		}
		if (!aux.Success) return aux;
		bs = bs.Combine(aux);


          aux = RightPropMatcher.MatchCompound(c.Right);
          if (!aux.Success) return aux;
          bs = bs.Combine(aux);
          return bs;
		  } else {
			return MatchResult.Fail;
		  }
		}
      /// <summary>
      /// Lazily yields each Left, then Alias, then Right combination. Each stage receives the
      /// previous stage's result as its starting point.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
          
          IMatchResult bs = currBs;
          
          if ( compound is TdNe) { 
			TdNe c = (TdNe)compound;
			
			foreach (IMatchResult s in LeftPropMatcher.MultiMatchCompound(c.Left, bs, ctxt))
			{
			System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> o;
				bs = s;
				if (c.Alias.HasValue && AliasPropMatcher.Specified) {
					o = AliasPropMatcher.Matcher.MultiMatchAtom(c.Alias.Value, bs, ctxt);
				} else if (!c.Alias.HasValue && !AliasPropMatcher.Specified) {
					o = MatchResult.SingleElementSequence(bs);
				} else {
					// Leaves the left loop when alias presence differs; nothing follows the loop,
					// so enumeration ends.
					break;
				}
				
				foreach (IMatchResult r in o)
				{
					bs = r;
					
					foreach (IMatchResult d in RightPropMatcher.MultiMatchCompound(c.Right, bs, ctxt))
						{
							bs = d;
							yield return bs;
						}
				}
			}
          }
        }
		/// <summary>
		/// Build the machine pattern
		/// </summary>
		/// <param name="builder">Builder to append all the machine pattern</param>
     public override void GenerateMatchinePattern(StringBuilder builder)
        {
		  // Output has the form "(TdNe _: ((@`_.Left` :L)&(@`_.Alias` :A)&(@`_.Right` :R)))".
		  builder.Append("(");
		  builder.Append("TdNe _");
		  builder.Append(": (");
		  builder.Append("(");
		  builder.Append("@`_.Left` :");
		  this.LeftPropMatcher.GenerateMatchinePattern(builder);
		  builder.Append(")");
		  builder.Append("&");
		  builder.Append("(");
		  builder.Append("@`_.Alias` :");
		  this.AliasPropMatcher.GenerateMatchinePattern(builder);
		  builder.Append(")");
		  builder.Append("&");
		  builder.Append("(");
		  builder.Append("@`_.Right` :");
		  this.RightPropMatcher.GenerateMatchinePattern(builder);
		  builder.Append(")");
		  builder.Append(")");
		  builder.Append(")");
		}
    }


    /// <summary>
    /// Matcher for TdNotEq nodes. It adds a two-way choice part, Not, checked between Left and
    /// Alias.
    /// </summary>
    public class TdNotEqMatcher
		: BaseTypeMatcher
    {
	  
     private IMatcher LeftPropMatcher;
     /// <summary>
     /// Choice matcher whose Kind selects which alternative of the node's Not part is expected, and
     /// whose inner matcher tests that alternative's value.
     /// </summary>
     private ChoiceMatcher NotPropMatcher;
     private OptionMatcher AliasPropMatcher;
     private IMatcher RightPropMatcher;
     public TdNotEqMatcher(
         IMatcher LeftPropMatcher,
         ChoiceMatcher NotPropMatcher,
         OptionMatcher AliasPropMatcher,
         IMatcher RightPropMatcher
         ): base()
		{
		  this.LeftPropMatcher = LeftPropMatcher;
		  this.NotPropMatcher = NotPropMatcher;
		  this.AliasPropMatcher = AliasPropMatcher;
		  this.RightPropMatcher = RightPropMatcher;
        }
      
     /// <summary>
     /// Parts are checked in the order Left, Not, Alias, Right; the first failure is returned as
     /// is.
     /// </summary>
     public override IMatchResult Match(ICompound compound)
		{
		  
		  if ( compound is TdNotEq ) { 
			TdNotEq c = (TdNotEq)compound;
			
          IMatchResult bs = new MatchResult(true);
          
          IMatchResult aux = LeftPropMatcher.MatchCompound(c.Left);
          if (!aux.Success) return aux;
          bs = bs.Combine(aux);
          
		// The node's choice kind must equal the matcher's kind. For example, a node holding Value2
		// against a matcher of kind Value1 fails without calling the inner matcher.
		if (c.Not.Kind==this.NotPropMatcher.Kind) {
			// Only the alternative named by the kind is read and matched as an atom.
			if (c.Not.Kind == ChoiceKind.Value1) {
				aux = NotPropMatcher.Matcher.MatchAtom(c.Not.Value1);
			} else if (c.Not.Kind == ChoiceKind.Value2) {
				aux = NotPropMatcher.Matcher.MatchAtom(c.Not.Value2);
			} else {
				// A matching kind that is neither Value1 nor Value2 also fails.
				aux = MatchResult.Fail;
			}
		} else {
			aux = MatchResult.Fail;
		}
		if (!aux.Success) return aux;
		bs = bs.Combine(aux);


		if (c.Alias.HasValue && AliasPropMatcher.Specified) {
			aux = AliasPropMatcher.Matcher.MatchAtom(c.Alias.Value);
		} else if (!c.Alias.HasValue && !AliasPropMatcher.Specified) {
			aux = new MatchResult(true);
		} else {
			aux = MatchResult.Fail;
		}
		if (!aux.Success) return aux;
		bs = bs.Combine(aux);


          aux = RightPropMatcher.MatchCompound(c.Right);
          if (!aux.Success) return aux;
          bs = bs.Combine(aux);
          return bs;
		  } else {
			return MatchResult.Fail;
		  }
		}
      /// <summary>
      /// Lazily yields every combination across four stages: Left, then Not, then Alias, then
      /// Right, each fed the previous stage's result.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
          
          IMatchResult bs = currBs;
          
          if ( compound is TdNotEq) { 
			TdNotEq c = (TdNotEq)compound;
			
			foreach (IMatchResult s in LeftPropMatcher.MultiMatchCompound(c.Left, bs, ctxt))
			{
			System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> o;
				bs = s;

				// The same kind check as in Match. Here the inner matcher returns a sequence, so
				// one Not value can branch into several results.
				if (c.Not.Kind==this.NotPropMatcher.Kind) {
					if (c.Not.Kind == ChoiceKind.Value1) {
						o = NotPropMatcher.Matcher.MultiMatchAtom(c.Not.Value1, bs, ctxt);
					} else if (c.Not.Kind == ChoiceKind.Value2) {
						o = NotPropMatcher.Matcher.MultiMatchAtom(c.Not.Value2, bs, ctxt);
					} else {
						// Leaving the left loop on a kind mismatch ends the sequence with no
						// results.
						break;
					}
				} else {
					break;
				}
				

				foreach (IMatchResult t in o)
			{
			System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> k;
					bs = t;
					// Alias presence is checked again for each Not result; both present defers to
					// the inner matcher, and both absent passes the result through once.
					if (c.Alias.HasValue && AliasPropMatcher.Specified) {
						k = AliasPropMatcher.Matcher.MultiMatchAtom(c.Alias.Value, bs, ctxt);
					} else if (!c.Alias.HasValue && !AliasPropMatcher.Specified) {
						k = MatchResult.SingleElementSequence(bs);
					} else {
						// An alias presence mismatch ends the whole enumeration at once.
						yield break;
					}
					
					foreach (IMatchResult r in k)
					{
						bs = r;
						
						// Each yielded result carries the bindings gathered from Left, Not and
						// Alias before Right was matched.
						foreach (IMatchResult d in RightPropMatcher.MultiMatchCompound(c.Right, bs, ctxt))
						{
							bs = d;
							yield return bs;
						}
					}
				}
			}
          }
        }
		/// <summary>
		/// Build the machine pattern
		/// </summary>
		/// <param name="builder">Builder to append all the machine pattern</param>
     public override void GenerateMatchinePattern(StringBuilder builder)
        {
		  // Writes the Not pattern between Left and Alias, mirroring the order in which the parts
		  // are matched.
		  builder.Append("(");
		  builder.Append("TdNotEq _");
		  builder.Append(": (");
		  builder.Append("(");
		  builder.Append("@`_.Left` :");
		  this.LeftPropMatcher.GenerateMatchinePattern(builder);
		  builder.Append(")");
		  builder.Append("&");
		  builder.Append("(");
		  builder.Append("@`_.Not` :");
		  this.NotPropMatcher.GenerateMatchinePattern(builder);
		  builder.Append(")");
		  builder.Append("&");
		  builder.Append("(");
		  builder.Append("@`_.Alias` :");
		  this.AliasPropMatcher.GenerateMatchinePattern(builder);
		  builder.Append(")");
		  builder.Append("&");
		  builder.Append("(");
		  builder.Append("@`_.Right` :");
		  this.RightPropMatcher.GenerateMatchinePattern(builder);
		  builder.Append(")");
		  builder.Append(")");
		  builder.Append(")");
		}
    }


    /// <summary>
    /// Matcher for TdConcatenation nodes, which have only Left and Right parts, with no alias or
    /// choice.
    /// </summary>
    public class TdConcatenationMatcher
		: BaseTypeMatcher
    {
	  
     private IMatcher LeftPropMatcher;
     private IMatcher RightPropMatcher;
     public TdConcatenationMatcher(
         IMatcher LeftPropMatcher,
         IMatcher RightPropMatcher
         ): base()
		{
		  this.LeftPropMatcher = LeftPropMatcher;
		  this.RightPropMatcher = RightPropMatcher;
        }
      
     /// <summary>
     /// Succeeds only when the node is a TdConcatenation and both sides match; the result of the
     /// first failing side is returned unchanged.
     /// </summary>
     public override IMatchResult Match(ICompound compound)
		{
		  
		  if ( compound is TdConcatenation ) { 
			TdConcatenation c = (TdConcatenation)compound;
			
          IMatchResult bs = new MatchResult(true);
          
          IMatchResult aux = LeftPropMatcher.MatchCompound(c.Left);
          if (!aux.Success) return aux;
          bs = bs.Combine(aux);
          
          aux = RightPropMatcher.MatchCompound(c.Right);
          if (!aux.Success) return aux;
          bs = bs.Combine(aux);
          return bs;
		  } else {
			return MatchResult.Fail;
		  }
		}
      public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
          
          IMatchResult bs = currBs;
          
          if ( compound is TdConcatenation) { 
			TdConcatenation c = (TdConcatenation)compound;
			
			// For each left result, every right result is yielded, so the count of results is the
			// product of the two sides.
			foreach (IMatchResult s in LeftPropMatcher.MultiMatchCompound(c.Left, bs, ctxt))
			{
				bs = s;
					
					foreach (IMatchResult d in RightPropMatcher.MultiMatchCompound(c.Right, bs, ctxt))
					{
						bs = d;
						yield return bs;
					}
			}
          }
        }
		/// <summary>
		/// Build the machine pattern
		/// </summary>
		/// <param name="builder">Builder to append all the machine pattern</param>
     public override void GenerateMatchinePattern(StringBuilder builder)
        {
		  // Traced output: "(TdConcatenation _: ((@`_.Left` :L)&(@`_.Right` :R)))", with L and R
		  // supplied by the child matchers.
		  builder.Append("(");
		  builder.Append("TdConcatenation _");
		  builder.Append(": (");
		  builder.Append("(");
		  builder.Append("@`_.Left` :");
		  this.LeftPropMatcher.GenerateMatchinePattern(builder);
		  builder.Append(")");
		  builder.Append("&");
		  builder.Append("(");
		  builder.Append("@`_.Right` :");
		  this.RightPropMatcher.GenerateMatchinePattern(builder);
		  builder.Append(")");
		  builder.Append(")");
		  builder.Append(")");
		}
    }


    /// <summary>
    /// Matcher for TdPIntersectExpr nodes, with the same two-part Left and Right structure as the
    /// concatenation matcher.
    /// </summary>
    public class TdPIntersectExprMatcher
		: BaseTypeMatcher
    {
	  
     private IMatcher LeftPropMatcher;
     private IMatcher RightPropMatcher;
     public TdPIntersectExprMatcher(
         IMatcher LeftPropMatcher,
         IMatcher RightPropMatcher
         ): base()
		{
		  this.LeftPropMatcher = LeftPropMatcher;
		  this.RightPropMatcher = RightPropMatcher;
        }
      
     /// <summary>
     /// Combines the left and right results, or returns whichever side fails first; left is tried
     /// first.
     /// </summary>
     public override IMatchResult Match(ICompound compound)
		{
		  
		  if ( compound is TdPIntersectExpr ) { 
			TdPIntersectExpr c = (TdPIntersectExpr)compound;
			
          IMatchResult bs = new MatchResult(true);
          
          IMatchResult aux = LeftPropMatcher.MatchCompound(c.Left);
          if (!aux.Success) return aux;
          bs = bs.Combine(aux);
          
          aux = RightPropMatcher.MatchCompound(c.Right);
          if (!aux.Success) return aux;
          bs = bs.Combine(aux);
          return bs;
		  } else {
			return MatchResult.Fail;
		  }
		}
      public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
          
          IMatchResult bs = currBs;
          
          if ( compound is TdPIntersectExpr) { 
			TdPIntersectExpr c = (TdPIntersectExpr)compound;
			
			// Nested loops pass each left result on as the starting result for the right matcher
			// and yield each right result.
			foreach (IMatchResult s in LeftPropMatcher.MultiMatchCompound(c.Left, bs, ctxt))
			{
				bs = s;
					
					foreach (IMatchResult d in RightPropMatcher.MultiMatchCompound(c.Right, bs, ctxt))
					{
						bs = d;
						yield return bs;
					}
			}
          }
        }
		/// <summary>
		/// Build the machine pattern
		/// </summary>
		/// <param name="builder">Builder to append all the machine pattern</param>
     public override void GenerateMatchinePattern(StringBuilder builder)
        {
		  // Emits "(TdPIntersectExpr _: ((@`_.Left` :L)&(@`_.Right` :R)))".
		  builder.Append("(");
		  builder.Append("TdPIntersectExpr _");
		  builder.Append(": (");
		  builder.Append("(");
		  builder.Append("@`_.Left` :");
		  this.LeftPropMatcher.GenerateMatchinePattern(builder);
		  builder.Append(")");
		  builder.Append("&");
		  builder.Append("(");
		  builder.Append("@`_.Right` :");
		  this.RightPropMatcher.GenerateMatchinePattern(builder);
		  builder.Append(")");
		  builder.Append(")");
		  builder.Append(")");
		}
    }


    /// <summary>
    /// Matcher for TdOptionAbsentOnNull nodes, which have no parts to compare, so only the node
    /// type decides.
    /// </summary>
    public class TdOptionAbsentOnNullMatcher
		: BaseTypeMatcher
    {
	  
     public TdOptionAbsentOnNullMatcher(
         ): base()
		{
        }
      
     /// <summary>
     /// Any TdOptionAbsentOnNull succeeds with an empty result; any other compound gives Fail.
     /// </summary>
     public override IMatchResult Match(ICompound compound)
		{
		  
		  if ( compound is TdOptionAbsentOnNull ) { 
			TdOptionAbsentOnNull c = (TdOptionAbsentOnNull)compound;
			
          IMatchResult bs = new MatchResult(true);
          
          return bs;
		  } else {
			return MatchResult.Fail;
		  }
		}
      /// <summary>
      /// Yields currBs once, unchanged, for a matching type, and nothing otherwise. This adds no
      /// bindings and no branching.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
          
          IMatchResult bs = currBs;
          
          if ( compound is TdOptionAbsentOnNull) { 
			TdOptionAbsentOnNull c = (TdOptionAbsentOnNull)compound;
			
					yield return bs;
          }
        }
		/// <summary>
		/// Build the machine pattern
		/// </summary>
		/// <param name="builder">Builder to append all the machine pattern</param>
     public override void GenerateMatchinePattern(StringBuilder builder)
        {
		  // The pattern is just the type name and placeholder: "(TdOptionAbsentOnNull _)".
		  builder.Append("(");
		  builder.Append("TdOptionAbsentOnNull _");
		  builder.Append(")");
		}
    }


    /// <summary>
    /// Type-only matcher for TdOptionEmptyOnNull nodes, with no child matchers.
    /// </summary>
    public class TdOptionEmptyOnNullMatcher
		: BaseTypeMatcher
    {
	  
     public TdOptionEmptyOnNullMatcher(
         ): base()
		{
        }
      
     /// <summary>
     /// Success depends solely on the runtime type of the compound.
     /// </summary>
     public override IMatchResult Match(ICompound compound)
		{
		  
		  if ( compound is TdOptionEmptyOnNull ) { 
			TdOptionEmptyOnNull c = (TdOptionEmptyOnNull)compound;
			
          IMatchResult bs = new MatchResult(true);
          
          return bs;
		  } else {
			return MatchResult.Fail;
		  }
		}
      /// <summary>
      /// Passes the incoming result through once when the type matches; yields nothing otherwise.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
          
          IMatchResult bs = currBs;
          
          if ( compound is TdOptionEmptyOnNull) { 
			TdOptionEmptyOnNull c = (TdOptionEmptyOnNull)compound;
			
					yield return bs;
          }
        }
		/// <summary>
		/// Build the machine pattern
		/// </summary>
		/// <param name="builder">Builder to append all the machine pattern</param>
     public override void GenerateMatchinePattern(StringBuilder builder)
        {
		  // Emits "(TdOptionEmptyOnNull _)", with no property sub-patterns.
		  builder.Append("(");
		  builder.Append("TdOptionEmptyOnNull _");
		  builder.Append(")");
		}
    }


    /// <summary>
    /// Type-only matcher for TdOptionNilOnNoContent nodes.
    /// </summary>
    public class TdOptionNilOnNoContentMatcher
		: BaseTypeMatcher
    {
	  
     public TdOptionNilOnNoContentMatcher(
         ): base()
		{
        }
      
     /// <summary>
     /// Returns an empty successful result for this node type and Fail for anything else.
     /// </summary>
     public override IMatchResult Match(ICompound compound)
		{
		  
		  if ( compound is TdOptionNilOnNoContent ) { 
			TdOptionNilOnNoContent c = (TdOptionNilOnNoContent)compound;
			
          IMatchResult bs = new MatchResult(true);
          
          return bs;
		  } else {
			return MatchResult.Fail;
		  }
		}
      /// <summary>
      /// Yields currBs unchanged exactly once for a matching node.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
          
          IMatchResult bs = currBs;
          
          if ( compound is TdOptionNilOnNoContent) { 
			TdOptionNilOnNoContent c = (TdOptionNilOnNoContent)compound;
			
					yield return bs;
          }
        }
		/// <summary>
		/// Build the machine pattern
		/// </summary>
		/// <param name="builder">Builder to append all the machine pattern</param>
     public override void GenerateMatchinePattern(StringBuilder builder)
        {
		  // Emits "(TdOptionNilOnNoContent _)".
		  builder.Append("(");
		  builder.Append("TdOptionNilOnNoContent _");
		  builder.Append(")");
		}
    }


    /// <summary>
    /// Type-only matcher for TdOptionNilOnNull nodes.
    /// </summary>
    public class TdOptionNilOnNullMatcher
		: BaseTypeMatcher
    {
	  
     public TdOptionNilOnNullMatcher(
         ): base()
		{
        }
      
     /// <summary>
     /// Succeeds with an empty result only for TdOptionNilOnNull compounds.
     /// </summary>
     public override IMatchResult Match(ICompound compound)
		{
		  
		  if ( compound is TdOptionNilOnNull ) { 
			TdOptionNilOnNull c = (TdOptionNilOnNull)compound;
			
          IMatchResult bs = new MatchResult(true);
          
          return bs;
		  } else {
			return MatchResult.Fail;
		  }
		}
      /// <summary>
      /// Yields the incoming result once when the type matches, otherwise an empty sequence.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
          
          IMatchResult bs = currBs;
          
          if ( compound is TdOptionNilOnNull) { 
			TdOptionNilOnNull c = (TdOptionNilOnNull)compound;
			
					yield return bs;
          }
        }
		/// <summary>
		/// Build the machine pattern
		/// </summary>
		/// <param name="builder">Builder to append all the machine pattern</param>
     public override void GenerateMatchinePattern(StringBuilder builder)
        {
		  // Emits "(TdOptionNilOnNull _)".
		  builder.Append("(");
		  builder.Append("TdOptionNilOnNull _");
		  builder.Append(")");
		}
    }


    public partial class TdOptionNullOnNullMatcher
		: BaseTypeMatcher
    {
	  
     /// <summary>
     /// Takes no child matchers, since the matched node type has no parts to compare.
     /// </summary>
     public TdOptionNullOnNullMatcher(
         ): base()
		{
        }
      
     /// <summary>
     /// Succeeds with an empty result for any TdOptionNullOnNull compound and returns Fail for
     /// every other type.
     /// </summary>
     public override IMatchResult Match(ICompound compound)
		{
		  
		  if ( compound is TdOptionNullOnNull ) { 
			TdOptionNullOnNull c = (TdOptionNullOnNull)compound;
			
          IMatchResult bs = new MatchResult(true);
          
          return bs;
		  } else {
			return MatchResult.Fail;
		  }
		}
    }



  }
}
