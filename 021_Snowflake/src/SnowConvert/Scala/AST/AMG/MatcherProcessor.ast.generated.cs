/*
 * Type-specific matchers for Scala pattern-syntax AST nodes, each nested in MatcherProcessor and
 * extending BaseTypeMatcher. Each matcher first checks the runtime type of the compound it
 * receives. It then hands each child property to the property matcher it holds, in a fixed order.
 * Match returns the first failing child result, or a success combined from all children.
 * MultiMatchCompound threads a running result through nested enumerations and yields one result
 * per combination of child alternatives, while GenerateMatchinePattern writes a textual pattern
 * naming the class and each property. Optional children go through an OptionMatcher, which
 * succeeds only when the node's presence of the value agrees with whether the matcher was
 * specified.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Scala.AST.AMG {
  public abstract partial class MatcherProcessor : BaseMatcherProcessor
  {
    public partial class SclIdSimplePatternMatcher: BaseTypeMatcher
    {
      /// <summary>
      /// Succeeds only for an SclIdSimplePattern instance. Any other compound, including null (an
      /// is test is false for null), gets MatchResult.Fail without touching the child matchers.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        if(compound is SclIdSimplePattern)
        {
          SclIdSimplePattern concreteCompound = (SclIdSimplePattern) compound;
          // Starts from an empty success so that each child's outcome can be folded in with
          // Combine. A node with no children would return this value as is.
          IMatchResult result = new MatchResult(true);
          IMatchResult nestedResult;

          // Id is matched before SimplePattern. On failure the child's own failing result is
          // returned rather than MatchResult.Fail, so whatever it carries reaches the caller, and
          // SimplePattern is never examined.
          nestedResult = IdPropMatcher.MatchAtom(concreteCompound.Id);          
          if(!nestedResult.Success)
          {
            return nestedResult;
          }
          result = result.Combine(nestedResult);

          nestedResult = SimplePatternPropMatcher.MatchCompound(concreteCompound.SimplePattern);          
          if(!nestedResult.Success)
          {
            return nestedResult;
          }
          result = result.Combine(nestedResult);
          
          return result;
        }
        return MatchResult.Fail;
      }

      /// <summary>
      /// Enumerates every way the node can match, starting from the bindings in currBs. A
      /// non-matching type yields an empty sequence rather than a failed result.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult result = currBs;
        if(compound is SclIdSimplePattern)
        {
          SclIdSimplePattern concreteCompound = (SclIdSimplePattern) compound;

          // Each Id alternative seeds the SimplePattern enumeration. If the Id matcher yields two
          // results and the SimplePattern matcher yields three for each, six results come out. The
          // sequence argument is evaluated once when the loop starts, so reassigning result later
          // does not change it.
          foreach (var nestedResult1 in IdPropMatcher.MultiMatchAtom(concreteCompound.Id, result, ctxt))
          {
            result = nestedResult1;
            
            foreach (var nestedResult2 in SimplePatternPropMatcher.MultiMatchCompound(concreteCompound.SimplePattern, result, ctxt))
            {
              result = nestedResult2;

              // Yielding lazily means a caller that stops after the first result never drives the
              // remaining alternatives.
              yield return result;
            }
          }
        }
      }        

      /// <summary>
      /// Writes this node's pattern text. If the Id matcher writes A and the SimplePattern matcher
      /// writes B, the output is (SclIdSimplePattern _: ((@`_.Id` :A)&amp;(@`_.SimplePattern`
      /// :B))).
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");          
        //class
        builder.Append("SclIdSimplePattern");
        builder.Append(" _");

        builder.Append(": (");
        //Id
        builder.Append("(");
        builder.Append("@`_.Id` :"); IdPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        // The & joins property clauses and is written only between them, so the last clause has
        // none after it.
        builder.Append("&");

        //SimplePattern
        builder.Append("(");
        builder.Append("@`_.SimplePattern` :"); SimplePatternPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");

        // This closer and the next balance the ': (' and the leading '(' written at the start;
        // dropping either leaves the pattern unbalanced.
        builder.Append(")");

        builder.Append(")");
      }
    }
    
    public partial class SclPattern3Matcher: BaseTypeMatcher
    {
      /// <summary>
      /// Matches the SimplePatternSeq list, whose elements are typed as SclIdSimplePattern.
      /// </summary>
      ISeqMatcher<SclIdSimplePattern> SimplePatternSeqPropMatcher;
      /// <summary>
      /// Matches the single leading SimplePattern child.
      /// </summary>
      IMatcher SimplePatternPropMatcher;
      /// <summary>
      /// Stores both child matchers; they are applied in the order given here, SimplePattern first
      /// and then the sequence.
      /// </summary>
      public SclPattern3Matcher(IMatcher SimplePatternPropMatcher , ISeqMatcher<SclIdSimplePattern> SimplePatternSeqPropMatcher)
      {
        this.SimplePatternPropMatcher = SimplePatternPropMatcher;
        this.SimplePatternSeqPropMatcher = SimplePatternSeqPropMatcher;
      }
      public override IMatchResult Match(ICompound compound)
      {
        if(compound is SclPattern3)
        {
          SclPattern3 concreteCompound = (SclPattern3) compound;
          IMatchResult result = new MatchResult(true);
          IMatchResult nestedResult;

          // Only when SimplePattern succeeds is the sequence matched at all.
          nestedResult = SimplePatternPropMatcher.MatchCompound(concreteCompound.SimplePattern);          
          if(!nestedResult.Success)
          {
            return nestedResult;
          }
          result = result.Combine(nestedResult);

          // The sequence matcher is started at index 0 of the list.
          nestedResult = SimplePatternSeqPropMatcher.Match(0, concreteCompound.SimplePatternSeq);          
          if(!nestedResult.Success)
          {
            return nestedResult;
          }
          result = result.Combine(nestedResult);
          
          return result;
        }
        return MatchResult.Fail;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult result = currBs;
        if(compound is SclPattern3)
        {
          SclPattern3 concreteCompound = (SclPattern3) compound;

          foreach (var nestedResult1 in SimplePatternPropMatcher.MultiMatchCompound(concreteCompound.SimplePattern, result, ctxt))
          {
            result = nestedResult1;
            
            // Each SimplePattern result seeds a sequence enumeration from index 0. If the sequence
            // yields nothing for one seed, that seed contributes no results and the loop moves on
            // to the next SimplePattern alternative.
            foreach (var nestedResult2 in SimplePatternSeqPropMatcher.MultiMatch(0, concreteCompound.SimplePatternSeq, result, ctxt))
            {
              result = nestedResult2;

              yield return result;
            }
          }
        }
      }        

      /// <summary>
      /// With P for SimplePattern and S for the sequence, the output is (SclPattern3 _:
      /// ((@`_.SimplePattern` :P)&amp;(@`_.SimplePatternSeq` :S))).
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");          
        //class
        builder.Append("SclPattern3");
        builder.Append(" _");

        builder.Append(": (");
        //SimplePattern
        builder.Append("(");
        builder.Append("@`_.SimplePattern` :"); SimplePatternPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");

        //SimplePatternSeq
        builder.Append("(");
        builder.Append("@`_.SimplePatternSeq` :"); SimplePatternSeqPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");

        builder.Append(")");

        builder.Append(")");
      }
    }
    
    public partial class SclPatternsPatternMatcher: BaseTypeMatcher
    {
      /// <summary>
      /// Wraps the matcher for the optional CommaPatterns child; its Specified flag says whether
      /// the pattern expects that child to be present.
      /// </summary>
      OptionMatcher CommaPatternsPropMatcher;
      IMatcher PatternPropMatcher;
      public SclPatternsPatternMatcher(IMatcher PatternPropMatcher , OptionMatcher CommaPatternsPropMatcher)
      {
        this.PatternPropMatcher = PatternPropMatcher;
        this.CommaPatternsPropMatcher = CommaPatternsPropMatcher;
      }
      public override IMatchResult Match(ICompound compound)
      {
        if(compound is SclPatternsPattern)
        {
          SclPatternsPattern concreteCompound = (SclPatternsPattern) compound;
          IMatchResult result = new MatchResult(true);
          IMatchResult nestedResult;

          // Pattern is checked first; a failure here returns before the option is looked at.
          nestedResult = PatternPropMatcher.MatchCompound(concreteCompound.Pattern);          
          if(!nestedResult.Success)
          {
            return nestedResult;
          }
          result = result.Combine(nestedResult);

          
          // The option has three cases. Present and specified delegates to the wrapped Matcher.
          // Absent and not specified counts as success. Any mismatch, present but unspecified or
          // absent but specified, fails.
          if(concreteCompound.CommaPatterns.HasValue && CommaPatternsPropMatcher.Specified) {
            nestedResult = CommaPatternsPropMatcher.Matcher.MatchCompound(concreteCompound.CommaPatterns.Value);
          }
          else if(!concreteCompound.CommaPatterns.HasValue && !CommaPatternsPropMatcher.Specified) {
            nestedResult = new MatchResult(true);
          }
          else {
            // A mismatch returns MatchResult.Fail itself, because there is no child result to pass
            // on.
            nestedResult = MatchResult.Fail;
          }          
          if(!nestedResult.Success)
          {
            return nestedResult;
          }
          result = result.Combine(nestedResult);
          
          return result;
        }
        return MatchResult.Fail;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult result = currBs;
        if(compound is SclPatternsPattern)
        {
          SclPatternsPattern concreteCompound = (SclPatternsPattern) compound;

          foreach (var nestedResult1 in PatternPropMatcher.MultiMatchCompound(concreteCompound.Pattern, result, ctxt))
          {
            result = nestedResult1;

            // option2Sequence is chosen anew for each Pattern alternative and is seeded with that
            // alternative's result.
            IEnumerable<IMatchResult> option2Sequence;
            if(concreteCompound.CommaPatterns.HasValue && CommaPatternsPropMatcher.Specified) {
              option2Sequence = CommaPatternsPropMatcher.Matcher.MultiMatchCompound(concreteCompound.CommaPatterns.Value, result, ctxt);
            }
            else if(!concreteCompound.CommaPatterns.HasValue && !CommaPatternsPropMatcher.Specified) {
              // With the option absent on both sides, the current result passes through unchanged
              // as a one-element sequence, so the loop below still yields it.
              option2Sequence = MatchResult.SingleElementSequence(result);
            }
            else {
              // yield break ends the whole enumeration, not just this iteration. The presence
              // mismatch does not depend on the Pattern result, so every later alternative would
              // fail the same way and nothing is lost.
              yield break;
            }
            
            foreach (var nestedResult2 in option2Sequence)
            {
              result = nestedResult2;

              yield return result;
            }
          }
        }
      }        

      /// <summary>
      /// With P for Pattern and C for the option matcher's text, the output is (SclPatternsPattern
      /// _: ((@`_.Pattern` :P)&amp;(@`_.CommaPatterns` :C))).
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");          
        //class
        builder.Append("SclPatternsPattern");
        builder.Append(" _");

        builder.Append(": (");
        //Pattern
        builder.Append("(");
        builder.Append("@`_.Pattern` :"); PatternPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");

        //CommaPatterns
        builder.Append("(");
        // Called unconditionally, so the clause appears even when the option matcher is not
        // specified; what it writes in that case is left to OptionMatcher.
        builder.Append("@`_.CommaPatterns` :"); CommaPatternsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");

        builder.Append(")");

        builder.Append(")");
      }
    }
    
    public partial class SclPatternsWildcardMatcher: BaseTypeMatcher
    {
      /// <summary>
      /// The node has no child properties, so matching is purely a type test: every
      /// SclPatternsWildcard succeeds.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        if(compound is SclPatternsWildcard)
        {
          SclPatternsWildcard concreteCompound = (SclPatternsWildcard) compound;
          IMatchResult result = new MatchResult(true);
          IMatchResult nestedResult;
          
          return result;
        }
        return MatchResult.Fail;
      }

      /// <summary>
      /// Yields currBs unchanged exactly once for a wildcard and nothing for any other type, so it
      /// adds no bindings of its own.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult result = currBs;
        if(compound is SclPatternsWildcard)
        {
          SclPatternsWildcard concreteCompound = (SclPatternsWildcard) compound;

          yield return result;
        }
      }        

      /// <summary>
      /// With no properties the ': (...)' section is left out entirely, giving just
      /// (SclPatternsWildcard _).
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");          
        //class
        builder.Append("SclPatternsWildcard");
        builder.Append(" _");

        builder.Append(")");
      }
    }
    
    public partial class SclCommaPatternsMatcher: BaseTypeMatcher
    {
      /// <summary>
      /// The only child matcher, applied to the Patterns property.
      /// </summary>
      IMatcher PatternsPropMatcher;
      public SclCommaPatternsMatcher(IMatcher PatternsPropMatcher)
      {
        this.PatternsPropMatcher = PatternsPropMatcher;
      }
      public override IMatchResult Match(ICompound compound)
      {
        if(compound is SclCommaPatterns)
        {
          SclCommaPatterns concreteCompound = (SclCommaPatterns) compound;
          IMatchResult result = new MatchResult(true);
          IMatchResult nestedResult;

          // With one child, the node succeeds or fails exactly as Patterns does, combined onto a
          // fresh success.
          nestedResult = PatternsPropMatcher.MatchCompound(concreteCompound.Patterns);          
          if(!nestedResult.Success)
          {
            return nestedResult;
          }
          result = result.Combine(nestedResult);
          
          return result;
        }
        return MatchResult.Fail;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult result = currBs;
        if(compound is SclCommaPatterns)
        {
          SclCommaPatterns concreteCompound = (SclCommaPatterns) compound;

          // Passes every Patterns alternative straight through, one yield per alternative, in the
          // child matcher's order.
          foreach (var nestedResult1 in PatternsPropMatcher.MultiMatchCompound(concreteCompound.Patterns, result, ctxt))
          {
            result = nestedResult1;

            yield return result;
          }
        }
      }        

      /// <summary>
      /// With P for Patterns, the output is (SclCommaPatterns _: ((@`_.Patterns` :P))).
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");          
        //class
        builder.Append("SclCommaPatterns");
        builder.Append(" _");

        builder.Append(": (");
        //Patterns
        builder.Append("(");
        builder.Append("@`_.Patterns` :"); PatternsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");

        builder.Append(")");

        builder.Append(")");
      }
    }
    
    public partial class SclIdAtMatcher: BaseTypeMatcher
    {
      /// <summary>
      /// Matches the Id property, which is handed over as an atom rather than a compound.
      /// </summary>
      IMatcher IdPropMatcher;
      public SclIdAtMatcher(IMatcher IdPropMatcher)
      {
        this.IdPropMatcher = IdPropMatcher;
      }
      public override IMatchResult Match(ICompound compound)
      {
        if(compound is SclIdAt)
        {
          SclIdAt concreteCompound = (SclIdAt) compound;
          IMatchResult result = new MatchResult(true);
          IMatchResult nestedResult;

          // Uses MatchAtom rather than MatchCompound, the same way SclIdSimplePatternMatcher
          // treats its Id.
          nestedResult = IdPropMatcher.MatchAtom(concreteCompound.Id);          
          if(!nestedResult.Success)
          {
            return nestedResult;
          }
          result = result.Combine(nestedResult);
          
          return result;
        }
        return MatchResult.Fail;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult result = currBs;
        if(compound is SclIdAt)
        {
          SclIdAt concreteCompound = (SclIdAt) compound;

          // MultiMatchAtom pairs with the MatchAtom call above; results come out in the order the
          // Id matcher produces them.
          foreach (var nestedResult1 in IdPropMatcher.MultiMatchAtom(concreteCompound.Id, result, ctxt))
          {
            result = nestedResult1;

            yield return result;
          }
        }
      }        

      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");          
        //class
        builder.Append("SclIdAt");
        builder.Append(" _");

        builder.Append(": (");
        //Id
        builder.Append("(");
        builder.Append("@`_.Id` :"); IdPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");

        builder.Append(")");

        builder.Append(")");
      }
    }
    
    public partial class SclPatternMatcher: BaseTypeMatcher
    {
      /// <summary>
      /// Matches the PatternSeq list, whose elements are typed as SclPattern1.
      /// </summary>
      ISeqMatcher<SclPattern1> PatternSeqPropMatcher;
      public SclPatternMatcher(ISeqMatcher<SclPattern1> PatternSeqPropMatcher)
      {
        this.PatternSeqPropMatcher = PatternSeqPropMatcher;
      }
      public override IMatchResult Match(ICompound compound)
      {
        if(compound is SclPattern)
        {
          SclPattern concreteCompound = (SclPattern) compound;
          IMatchResult result = new MatchResult(true);
          IMatchResult nestedResult;

          // The node matches exactly when the sequence matcher accepts PatternSeq starting from
          // index 0.
          nestedResult = PatternSeqPropMatcher.Match(0, concreteCompound.PatternSeq);          
          if(!nestedResult.Success)
          {
            return nestedResult;
          }
          result = result.Combine(nestedResult);
          
          return result;
        }
        return MatchResult.Fail;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult result = currBs;
        if(compound is SclPattern)
        {
          SclPattern concreteCompound = (SclPattern) compound;

          // Each distinct way the sequence matcher can cover PatternSeq becomes one yielded
          // result.
          foreach (var nestedResult1 in PatternSeqPropMatcher.MultiMatch(0, concreteCompound.PatternSeq, result, ctxt))
          {
            result = nestedResult1;

            yield return result;
          }
        }
      }        

      /// <summary>
      /// With S for the sequence matcher's text, the output is (SclPattern _: ((@`_.PatternSeq`
      /// :S))).
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");          
        //class
        builder.Append("SclPattern");
        builder.Append(" _");

        builder.Append(": (");
        //PatternSeq
        builder.Append("(");
        builder.Append("@`_.PatternSeq` :"); PatternSeqPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");

        builder.Append(")");

        builder.Append(")");
      }
    }
    
    public partial class SclPatternsCommaMatcher: BaseTypeMatcher
    {
      /// <summary>
      /// Same shape as SclCommaPatternsMatcher but for SclPatternsComma nodes; the type test stops
      /// either matcher from accepting the other's nodes.
      /// </summary>
      IMatcher PatternsPropMatcher;
      public SclPatternsCommaMatcher(IMatcher PatternsPropMatcher)
      {
        this.PatternsPropMatcher = PatternsPropMatcher;
      }
      public override IMatchResult Match(ICompound compound)
      {
        if(compound is SclPatternsComma)
        {
          SclPatternsComma concreteCompound = (SclPatternsComma) compound;
          IMatchResult result = new MatchResult(true);
          IMatchResult nestedResult;

          // The single Patterns child decides the outcome; its failing result is returned as is.
          nestedResult = PatternsPropMatcher.MatchCompound(concreteCompound.Patterns);          
          if(!nestedResult.Success)
          {
            return nestedResult;
          }
          result = result.Combine(nestedResult);
          
          return result;
        }
        return MatchResult.Fail;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult result = currBs;
        if(compound is SclPatternsComma)
        {
          SclPatternsComma concreteCompound = (SclPatternsComma) compound;

          // One yield per Patterns alternative, each seeded with currBs.
          foreach (var nestedResult1 in PatternsPropMatcher.MultiMatchCompound(concreteCompound.Patterns, result, ctxt))
          {
            result = nestedResult1;

            yield return result;
          }
        }
      }        

      /// <summary>
      /// The class name written is SclPatternsComma, so the pattern text names this node type and
      /// not SclCommaPatterns.
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");          
        //class
        builder.Append("SclPatternsComma");
        builder.Append(" _");

        builder.Append(": (");
        //Patterns
        builder.Append("(");
        builder.Append("@`_.Patterns` :"); PatternsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");

        builder.Append(")");

        builder.Append(")");
      }
    }
    
    public partial class SclSimplePatternLiteralMatcher: BaseTypeMatcher
    {
      /// <summary>
      /// Matcher for the Literal child, which is matched as a compound.
      /// </summary>
      IMatcher LiteralPropMatcher;
      public SclSimplePatternLiteralMatcher(IMatcher LiteralPropMatcher)
      {
        this.LiteralPropMatcher = LiteralPropMatcher;
      }
      public override IMatchResult Match(ICompound compound)
      {
        if(compound is SclSimplePatternLiteral)
        {
          SclSimplePatternLiteral concreteCompound = (SclSimplePatternLiteral) compound;
          IMatchResult result = new MatchResult(true);
          IMatchResult nestedResult;

          // The node's result is exactly the Literal result combined onto a fresh success.
          nestedResult = LiteralPropMatcher.MatchCompound(concreteCompound.Literal);          
          if(!nestedResult.Success)
          {
            return nestedResult;
          }
          result = result.Combine(nestedResult);
          
          return result;
        }
        return MatchResult.Fail;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult result = currBs;
        if(compound is SclSimplePatternLiteral)
        {
          SclSimplePatternLiteral concreteCompound = (SclSimplePatternLiteral) compound;

          // Every Literal alternative is passed through unchanged.
          foreach (var nestedResult1 in LiteralPropMatcher.MultiMatchCompound(concreteCompound.Literal, result, ctxt))
          {
            result = nestedResult1;

            yield return result;
          }
        }
      }        

      /// <summary>
      /// With L for the literal matcher's text, the output is (SclSimplePatternLiteral _:
      /// ((@`_.Literal` :L))).
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");          
        //class
        builder.Append("SclSimplePatternLiteral");
        builder.Append(" _");

        builder.Append(": (");
        //Literal
        builder.Append("(");
        builder.Append("@`_.Literal` :"); LiteralPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");

        builder.Append(")");

        builder.Append(")");
      }
    }
    
    public partial class SclSimplePatternPatternsMatcher: BaseTypeMatcher
    {
      /// <summary>
      /// The node's only child is optional, so this OptionMatcher alone decides the match.
      /// </summary>
      OptionMatcher PatternsPropMatcher;
      public SclSimplePatternPatternsMatcher(OptionMatcher PatternsPropMatcher)
      {
        this.PatternsPropMatcher = PatternsPropMatcher;
      }
      public override IMatchResult Match(ICompound compound)
      {
        if(compound is SclSimplePatternPatterns)
        {
          SclSimplePatternPatterns concreteCompound = (SclSimplePatternPatterns) compound;
          IMatchResult result = new MatchResult(true);
          IMatchResult nestedResult;

          // The node succeeds either through the wrapped matcher on a present Patterns, or by both
          // sides agreeing it is absent. An absent Patterns checked against a specified matcher
          // fails.
          if(concreteCompound.Patterns.HasValue && PatternsPropMatcher.Specified) {
            nestedResult = PatternsPropMatcher.Matcher.MatchCompound(concreteCompound.Patterns.Value);
          }
          else if(!concreteCompound.Patterns.HasValue && !PatternsPropMatcher.Specified) {
            nestedResult = new MatchResult(true);
          }
          else {
            nestedResult = MatchResult.Fail;
          }          
          if(!nestedResult.Success)
          {
            return nestedResult;
          }
          result = result.Combine(nestedResult);
          
          return result;
        }
        return MatchResult.Fail;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult result = currBs;
        if(compound is SclSimplePatternPatterns)
        {
          SclSimplePatternPatterns concreteCompound = (SclSimplePatternPatterns) compound;

          // There is no outer loop here, so the option sequence is seeded directly with currBs.
          IEnumerable<IMatchResult> option1Sequence;
          if(concreteCompound.Patterns.HasValue && PatternsPropMatcher.Specified) {
            option1Sequence = PatternsPropMatcher.Matcher.MultiMatchCompound(concreteCompound.Patterns.Value, result, ctxt);
          }
          else if(!concreteCompound.Patterns.HasValue && !PatternsPropMatcher.Specified) {
            option1Sequence = MatchResult.SingleElementSequence(result);
          }
          else {
            // A presence mismatch yields nothing at all for this node.
            yield break;
          }
          
          foreach (var nestedResult1 in option1Sequence)
          {
            result = nestedResult1;

            yield return result;
          }
        }
      }        

      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");          
        //class
        builder.Append("SclSimplePatternPatterns");
        builder.Append(" _");

        builder.Append(": (");
        //Patterns
        builder.Append("(");
        // Written even when the option matcher is unspecified, so the Patterns clause is always
        // present in the text.
        builder.Append("@`_.Patterns` :"); PatternsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");

        builder.Append(")");

        builder.Append(")");
      }
    }
    
    public partial class SclSimplePatternStableIdMatcher: BaseTypeMatcher
    {
      /// <summary>
      /// Matcher for the StableId child, matched as a compound.
      /// </summary>
      IMatcher StableIdPropMatcher;
      public SclSimplePatternStableIdMatcher(IMatcher StableIdPropMatcher)
      {
        this.StableIdPropMatcher = StableIdPropMatcher;
      }
      public override IMatchResult Match(ICompound compound)
      {
        if(compound is SclSimplePatternStableId)
        {
          SclSimplePatternStableId concreteCompound = (SclSimplePatternStableId) compound;
          IMatchResult result = new MatchResult(true);
          IMatchResult nestedResult;

          // The single StableId child decides the outcome.
          nestedResult = StableIdPropMatcher.MatchCompound(concreteCompound.StableId);          
          if(!nestedResult.Success)
          {
            return nestedResult;
          }
          result = result.Combine(nestedResult);
          
          return result;
        }
        return MatchResult.Fail;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult result = currBs;
        if(compound is SclSimplePatternStableId)
        {
          SclSimplePatternStableId concreteCompound = (SclSimplePatternStableId) compound;

          // Each StableId alternative is yielded as is.
          foreach (var nestedResult1 in StableIdPropMatcher.MultiMatchCompound(concreteCompound.StableId, result, ctxt))
          {
            result = nestedResult1;

            yield return result;
          }
        }
      }        

      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");          
        //class
        builder.Append("SclSimplePatternStableId");
        builder.Append(" _");

        builder.Append(": (");
        //StableId
        builder.Append("(");
        builder.Append("@`_.StableId` :"); StableIdPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");

        builder.Append(")");

        builder.Append(")");
      }
    }
    
    public partial class SclSimplePatternStableIdPatternsMatcher: BaseTypeMatcher
    {
      IMatcher StableIdPropMatcher;
      OptionMatcher PatternsPropMatcher;
      /// <summary>
      /// Stores the required StableId matcher and the OptionMatcher for the optional Patterns
      /// child.
      /// </summary>
      public SclSimplePatternStableIdPatternsMatcher(IMatcher StableIdPropMatcher , OptionMatcher PatternsPropMatcher)
      {
        this.StableIdPropMatcher = StableIdPropMatcher;
        this.PatternsPropMatcher = PatternsPropMatcher;
      }
      /// <summary>
      /// Checks StableId first, then the optional Patterns child under the same three-way presence
      /// rule, returning the first failure it meets.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        if(compound is SclSimplePatternStableIdPatterns)
        {
          SclSimplePatternStableIdPatterns concreteCompound = (SclSimplePatternStableIdPatterns) compound;
          IMatchResult result = new MatchResult(true);
          IMatchResult nestedResult;

          nestedResult = StableIdPropMatcher.MatchCompound(concreteCompound.StableId);          
          if(!nestedResult.Success)
          {
            return nestedResult;
          }
          result = result.Combine(nestedResult);

          
          // Reached only when StableId matched. A node with Patterns present, checked against an
          // unspecified option matcher, still fails here even though StableId succeeded.
          if(concreteCompound.Patterns.HasValue && PatternsPropMatcher.Specified) {
            nestedResult = PatternsPropMatcher.Matcher.MatchCompound(concreteCompound.Patterns.Value);
          }
          else if(!concreteCompound.Patterns.HasValue && !PatternsPropMatcher.Specified) {
            nestedResult = new MatchResult(true);
          }
          else {
            nestedResult = MatchResult.Fail;
          }          
          if(!nestedResult.Success)
          {
            return nestedResult;
          }
          // The result carries what both children contributed, StableId first.
          result = result.Combine(nestedResult);
          
          return result;
        }
        return MatchResult.Fail;
      }
    }
  }
}
