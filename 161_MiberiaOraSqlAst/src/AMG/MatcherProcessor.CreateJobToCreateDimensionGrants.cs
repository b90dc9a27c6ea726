/*
 * Nested matchers that check whether an AST node is one particular grant node type and, for most
 * types, whether its optional Any value satisfies a configured atom matcher. Each matcher has
 * three entry points: Match gives one pass or fail result, MultiMatchCompound lazily yields every
 * state the node can extend from a given starting state, and GenerateMatchinePattern writes the
 * same constraint as pattern text. Matchers built around an OptionMatcher apply a strict presence
 * rule: Any must be present exactly when the option is specified, so an unspecified option matches
 * only nodes without Any. Matchers with no constructor arguments accept any node of their type.
 */
namespace Miberia.Ora.Sql.Ast.AMG;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.Ora.Sql.Ast;
using System.Collections.Generic;
using System.Text;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
  /// <summary>
  /// Matches OraCreateJobGrant nodes; the one option supplied at construction decides whether Any
  /// must be present and, if it is, what its value must satisfy.
  /// </summary>
  public class 
  OraCreateJobGrantMatcher
  : BaseTypeMatcher
  {
    /// <summary>
    /// Option for the Any property: Specified says whether Any is expected at all, and Matcher
    /// checks the value when it is. The constructor sets it and all three entry points read it.
    /// </summary>
    OptionMatcher
    AnyPropMatcher;
    
    public
    OraCreateJobGrantMatcher(

            OptionMatcher AnyPropMatcher)
    {
      this.AnyPropMatcher = AnyPropMatcher;
    }

    

    /// <summary>
    /// Returns MatchResult.Fail for any other node type. For the right type it starts from a
    /// success result and folds in the outcome of the Any check, so what the atom matcher returned
    /// is carried into the result.
    /// </summary>
    public override
    Zenletia.Common.Tools.Matching.IMatchResult
    Match(
        Zenletia.Common.AST.ICompound compound
        )
    {
      if (compound is OraCreateJobGrant)
      {
        IMatchResult success;
        var node = ((OraCreateJobGrant)compound);
        success = new MatchResult(true);

        /// any [any]
        IMatchResult Any;
        // Presence table: a value with a specified option goes to the atom matcher; no value and
        // no option passes; a value without an option, or an option without a value, fails.
        if 
          (node.Any.HasValue
          &&
            AnyPropMatcher.Specified
          )
        {
          Any =
            AnyPropMatcher.Matcher.
            MatchAtom(node.Any.Value);
        } else if 
          (!node.Any.HasValue
          &&
            !AnyPropMatcher.Specified
          )
        {
          // Neither side has Any, so there is nothing to compare and the check passes.
          Any =
            new MatchResult(true);
        } else {
          // Presence disagrees, for example the node has Any but the option is not specified; an
          // unspecified option does not act as a wildcard here.
          Any =
            MatchResult.Fail;
        }
        // A failing Any check is returned as it is rather than replaced by MatchResult.Fail, so
        // the caller gets the atom matcher's own failure result.
        if (!Any.Success)
        {
          return Any;
        }
        // Combine merges the Any result into the starting success, so the atom matcher's output is
        // kept in the returned result.
        success = success.Combine(Any);
        return success;
      }
      return MatchResult.Fail;
    }
    
    
    /// <summary>
    /// Lazy iterator that runs only when enumerated. Starting from currBs, it yields one result for
    /// each way the Any property can be matched. A node of another type, or a presence mismatch,
    /// gives an empty sequence rather than a failure value.
    /// </summary>
    public override
    IEnumerable<IMatchResult>
    MultiMatchCompound(
        ICompound compound
        , IMatchResult currBs
        , IMatchContext ctxt)
    {
      var next_currBs = currBs;

      if (compound is OraCreateJobGrant)
      {
        var node = ((OraCreateJobGrant)compound);

        /// any [any]
        IEnumerable<IMatchResult> AnyMulti;
        if 
          (node.Any.HasValue
          &&
            AnyPropMatcher.Specified
          )
        {
          // The atom matcher receives the incoming state and the context, so it can extend currBs
          // and may yield several alternatives, each of which is passed on.
          AnyMulti =
            AnyPropMatcher.Matcher.
            MultiMatchAtom(node.Any.Value, next_currBs, ctxt);
        } else if 
          (!node.Any.HasValue
          &&
            !AnyPropMatcher.Specified
          )
        {
          // With Any absent on both sides the node adds nothing, so the incoming state is yielded
          // once, unchanged.
          AnyMulti =
            MatchResult.SingleElementSequence(next_currBs);
        } else {
          // Ends the sequence with no elements, which is how this method reports that the node
          // cannot match.
          yield break;
        }
        // Each alternative is yielded as soon as it is produced, so if the caller stops
        // enumerating, the atom matcher is not asked for further alternatives.
        foreach (var _any in AnyMulti)
        {
          next_currBs = _any;
          yield return next_currBs;
        }
      }
    }
    
    
        
    /// <summary>
    /// Writes the matcher as pattern text, binding the node to _ and its Any property to the
    /// option's own pattern. With X as the option's text the output is (OraCreateJobGrant _:
    /// ((@`_.Any` :X))): three opening and three closing parentheses, which must stay balanced if
    /// the layout changes.
    /// </summary>
    public override
    void
      GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");
      builder.Append("OraCreateJobGrant _");
      
      builder.Append(": (");
      builder.Append("(");
        builder.Append ( "@`_.Any` :");
        // The option appends its own pattern in place, so its text sits between the Any label and
        // the closing parentheses.
        AnyPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
        builder.Append(")");
    }
  }
  /// <summary>
  /// Matches OraCreateExternalJobGrant nodes by type alone; it holds no option, so none of the
  /// node's properties are examined.
  /// </summary>
  public class 
  OraCreateExternalJobGrantMatcher
  : BaseTypeMatcher
  {
    
    public
    OraCreateExternalJobGrantMatcher()
    {
    }

    

    /// <summary>
    /// Succeeds for any OraCreateExternalJobGrant node and fails for every other node type.
    /// </summary>
    public override
    Zenletia.Common.Tools.Matching.IMatchResult
    Match(
        Zenletia.Common.AST.ICompound compound
        )
    {
      if (compound is OraCreateExternalJobGrant)
      {
        IMatchResult success;
        var node = ((OraCreateExternalJobGrant)compound);
        success = new MatchResult(true);

        return success;
      }
      return MatchResult.Fail;
    }
    
    
    /// <summary>
    /// For the right node type it yields the incoming state exactly once, since there is nothing to
    /// bind; for any other type it yields nothing.
    /// </summary>
    public override
    IEnumerable<IMatchResult>
    MultiMatchCompound(
        ICompound compound
        , IMatchResult currBs
        , IMatchContext ctxt)
    {
      var next_currBs = currBs;

      if (compound is OraCreateExternalJobGrant)
      {
        var node = ((OraCreateExternalJobGrant)compound);

        yield return next_currBs;
      }
    }
    
    
        
    /// <summary>
    /// Emits the bare type pattern (OraCreateExternalJobGrant _) with no property clause.
    /// </summary>
    public override
    void
      GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");
      builder.Append("OraCreateExternalJobGrant _");
      
      builder.Append(")");
    }
  }
  /// <summary>
  /// Applies the same Any-based matching as the job grant matcher to OraCreateOperatorGrant nodes.
  /// </summary>
  public class 
  OraCreateOperatorGrantMatcher
  : BaseTypeMatcher
  {
    OptionMatcher
    AnyPropMatcher;
    
    public
    OraCreateOperatorGrantMatcher(

            OptionMatcher AnyPropMatcher)
    {
      this.AnyPropMatcher = AnyPropMatcher;
    }

    

    /// <summary>
    /// Example: a node with Any present and a specified option returns the atom match result; the
    /// same node checked with an unspecified option returns MatchResult.Fail.
    /// </summary>
    public override
    Zenletia.Common.Tools.Matching.IMatchResult
    Match(
        Zenletia.Common.AST.ICompound compound
        )
    {
      if (compound is OraCreateOperatorGrant)
      {
        IMatchResult success;
        var node = ((OraCreateOperatorGrant)compound);
        success = new MatchResult(true);

        /// any [any]
        IMatchResult Any;
        if 
          (node.Any.HasValue
          &&
            AnyPropMatcher.Specified
          )
        {
          Any =
            AnyPropMatcher.Matcher.
            MatchAtom(node.Any.Value);
        } else if 
          (!node.Any.HasValue
          &&
            !AnyPropMatcher.Specified
          )
        {
          Any =
            new MatchResult(true);
        } else {
          Any =
            MatchResult.Fail;
        }
        if (!Any.Success)
        {
          return Any;
        }
        success = success.Combine(Any);
        return success;
      }
      return MatchResult.Fail;
    }
    
    
    /// <summary>
    /// Enumerating the returned sequence twice runs the atom matcher again, because nothing is
    /// cached between enumerations.
    /// </summary>
    public override
    IEnumerable<IMatchResult>
    MultiMatchCompound(
        ICompound compound
        , IMatchResult currBs
        , IMatchContext ctxt)
    {
      var next_currBs = currBs;

      if (compound is OraCreateOperatorGrant)
      {
        var node = ((OraCreateOperatorGrant)compound);

        /// any [any]
        IEnumerable<IMatchResult> AnyMulti;
        if 
          (node.Any.HasValue
          &&
            AnyPropMatcher.Specified
          )
        {
          AnyMulti =
            AnyPropMatcher.Matcher.
            MultiMatchAtom(node.Any.Value, next_currBs, ctxt);
        } else if 
          (!node.Any.HasValue
          &&
            !AnyPropMatcher.Specified
          )
        {
          AnyMulti =
            MatchResult.SingleElementSequence(next_currBs);
        } else {
          yield break;
        }
        foreach (var _any in AnyMulti)
        {
          next_currBs = _any;
          yield return next_currBs;
        }
      }
    }
    
    
        
    /// <summary>
    /// Produces (OraCreateOperatorGrant _: ((@`_.Any` :X))), where X is the option's pattern.
    /// </summary>
    public override
    void
      GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");
      builder.Append("OraCreateOperatorGrant _");
      
      builder.Append(": (");
      builder.Append("(");
        builder.Append ( "@`_.Any` :");
        AnyPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
        builder.Append(")");
    }
  }
  /// <summary>
  /// Matches OraCreateIndexTypeGrant nodes under the same presence rule for Any.
  /// </summary>
  public class 
  OraCreateIndexTypeGrantMatcher
  : BaseTypeMatcher
  {
    OptionMatcher
    AnyPropMatcher;
    
    public
    OraCreateIndexTypeGrantMatcher(

            OptionMatcher AnyPropMatcher)
    {
      this.AnyPropMatcher = AnyPropMatcher;
    }

    

    public override
    Zenletia.Common.Tools.Matching.IMatchResult
    Match(
        Zenletia.Common.AST.ICompound compound
        )
    {
      // The type test comes first, so the option is never consulted for nodes of other types.
      if (compound is OraCreateIndexTypeGrant)
      {
        IMatchResult success;
        var node = ((OraCreateIndexTypeGrant)compound);
        success = new MatchResult(true);

        /// any [any]
        IMatchResult Any;
        if 
          (node.Any.HasValue
          &&
            AnyPropMatcher.Specified
          )
        {
          Any =
            AnyPropMatcher.Matcher.
            MatchAtom(node.Any.Value);
        } else if 
          (!node.Any.HasValue
          &&
            !AnyPropMatcher.Specified
          )
        {
          Any =
            new MatchResult(true);
        } else {
          Any =
            MatchResult.Fail;
        }
        if (!Any.Success)
        {
          return Any;
        }
        success = success.Combine(Any);
        return success;
      }
      return MatchResult.Fail;
    }
    
    
    public override
    IEnumerable<IMatchResult>
    MultiMatchCompound(
        ICompound compound
        , IMatchResult currBs
        , IMatchContext ctxt)
    {
      var next_currBs = currBs;

      // For another node type the iterator ends without yielding, so the caller gets no
      // continuation states.
      if (compound is OraCreateIndexTypeGrant)
      {
        var node = ((OraCreateIndexTypeGrant)compound);

        /// any [any]
        IEnumerable<IMatchResult> AnyMulti;
        if 
          (node.Any.HasValue
          &&
            AnyPropMatcher.Specified
          )
        {
          AnyMulti =
            AnyPropMatcher.Matcher.
            MultiMatchAtom(node.Any.Value, next_currBs, ctxt);
        } else if 
          (!node.Any.HasValue
          &&
            !AnyPropMatcher.Specified
          )
        {
          AnyMulti =
            MatchResult.SingleElementSequence(next_currBs);
        } else {
          yield break;
        }
        foreach (var _any in AnyMulti)
        {
          next_currBs = _any;
          yield return next_currBs;
        }
      }
    }
    
    
        
    /// <summary>
    /// Same layout as the other Any-based matchers; only the type name differs.
    /// </summary>
    public override
    void
      GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");
      builder.Append("OraCreateIndexTypeGrant _");
      
      builder.Append(": (");
      builder.Append("(");
        builder.Append ( "@`_.Any` :");
        AnyPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
        builder.Append(")");
    }
  }
  /// <summary>
  /// Matches OraCreateMaterializedViewGrant nodes; the option passed in decides whether Any must be
  /// present and how its value is checked.
  /// </summary>
  public class 
  OraCreateMaterializedViewGrantMatcher
  : BaseTypeMatcher
  {
    OptionMatcher
    AnyPropMatcher;
    
    public
    OraCreateMaterializedViewGrantMatcher(

            OptionMatcher AnyPropMatcher)
    {
      this.AnyPropMatcher = AnyPropMatcher;
    }

    

    public override
    Zenletia.Common.Tools.Matching.IMatchResult
    Match(
        Zenletia.Common.AST.ICompound compound
        )
    {
      // A node without Any passes only when the option is unspecified; in that case the result is
      // the plain success combined with a second success.
      if (compound is OraCreateMaterializedViewGrant)
      {
        IMatchResult success;
        var node = ((OraCreateMaterializedViewGrant)compound);
        success = new MatchResult(true);

        /// any [any]
        IMatchResult Any;
        if 
          (node.Any.HasValue
          &&
            AnyPropMatcher.Specified
          )
        {
          Any =
            AnyPropMatcher.Matcher.
            MatchAtom(node.Any.Value);
        } else if 
          (!node.Any.HasValue
          &&
            !AnyPropMatcher.Specified
          )
        {
          Any =
            new MatchResult(true);
        } else {
          Any =
            MatchResult.Fail;
        }
        if (!Any.Success)
        {
          return Any;
        }
        success = success.Combine(Any);
        return success;
      }
      return MatchResult.Fail;
    }
    
    
    public override
    IEnumerable<IMatchResult>
    MultiMatchCompound(
        ICompound compound
        , IMatchResult currBs
        , IMatchContext ctxt)
    {
      var next_currBs = currBs;

      if (compound is OraCreateMaterializedViewGrant)
      {
        var node = ((OraCreateMaterializedViewGrant)compound);

        /// any [any]
        IEnumerable<IMatchResult> AnyMulti;
        if 
          (node.Any.HasValue
          &&
            AnyPropMatcher.Specified
          )
        {
          // Every alternative the atom matcher yields for the Any value becomes its own result, so
          // one node can continue a match in several ways.
          AnyMulti =
            AnyPropMatcher.Matcher.
            MultiMatchAtom(node.Any.Value, next_currBs, ctxt);
        } else if 
          (!node.Any.HasValue
          &&
            !AnyPropMatcher.Specified
          )
        {
          AnyMulti =
            MatchResult.SingleElementSequence(next_currBs);
        } else {
          yield break;
        }
        foreach (var _any in AnyMulti)
        {
          next_currBs = _any;
          yield return next_currBs;
        }
      }
    }
    
    
        
    /// <summary>
    /// Pattern for OraCreateMaterializedViewGrant, with the option's text placed after the Any
    /// label.
    /// </summary>
    public override
    void
      GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");
      builder.Append("OraCreateMaterializedViewGrant _");
      
      builder.Append(": (");
      builder.Append("(");
        builder.Append ( "@`_.Any` :");
        AnyPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
        builder.Append(")");
    }
  }
  /// <summary>
  /// Matches OraCreateMiningModelGrant nodes, applying the option to the Any property.
  /// </summary>
  public class 
  OraCreateMiningModelGrantMatcher
  : BaseTypeMatcher
  {
    OptionMatcher
    AnyPropMatcher;
    
    public
    OraCreateMiningModelGrantMatcher(

            OptionMatcher AnyPropMatcher)
    {
      this.AnyPropMatcher = AnyPropMatcher;
    }

    

    public override
    Zenletia.Common.Tools.Matching.IMatchResult
    Match(
        Zenletia.Common.AST.ICompound compound
        )
    {
      // If Any is present and the option is specified, the outcome is exactly what MatchAtom
      // returns for the value, whether that is success or failure.
      if (compound is OraCreateMiningModelGrant)
      {
        IMatchResult success;
        var node = ((OraCreateMiningModelGrant)compound);
        success = new MatchResult(true);

        /// any [any]
        IMatchResult Any;
        if 
          (node.Any.HasValue
          &&
            AnyPropMatcher.Specified
          )
        {
          Any =
            AnyPropMatcher.Matcher.
            MatchAtom(node.Any.Value);
        } else if 
          (!node.Any.HasValue
          &&
            !AnyPropMatcher.Specified
          )
        {
          Any =
            new MatchResult(true);
        } else {
          Any =
            MatchResult.Fail;
        }
        if (!Any.Success)
        {
          return Any;
        }
        success = success.Combine(Any);
        return success;
      }
      return MatchResult.Fail;
    }
    
    
    public override
    IEnumerable<IMatchResult>
    MultiMatchCompound(
        ICompound compound
        , IMatchResult currBs
        , IMatchContext ctxt)
    {
      var next_currBs = currBs;

      if (compound is OraCreateMiningModelGrant)
      {
        var node = ((OraCreateMiningModelGrant)compound);

        /// any [any]
        IEnumerable<IMatchResult> AnyMulti;
        if 
          (node.Any.HasValue
          &&
            AnyPropMatcher.Specified
          )
        {
          AnyMulti =
            AnyPropMatcher.Matcher.
            MultiMatchAtom(node.Any.Value, next_currBs, ctxt);
        } else if 
          (!node.Any.HasValue
          &&
            !AnyPropMatcher.Specified
          )
        {
          // Both sides agree that Any is absent, so the starting state passes through as a
          // one-element sequence.
          AnyMulti =
            MatchResult.SingleElementSequence(next_currBs);
        } else {
          yield break;
        }
        foreach (var _any in AnyMulti)
        {
          next_currBs = _any;
          yield return next_currBs;
        }
      }
    }
    
    
        
    /// <summary>
    /// Writes (OraCreateMiningModelGrant _: ((@`_.Any` :X))), with X from the option.
    /// </summary>
    public override
    void
      GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");
      builder.Append("OraCreateMiningModelGrant _");
      
      builder.Append(": (");
      builder.Append("(");
        builder.Append ( "@`_.Any` :");
        AnyPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
        builder.Append(")");
    }
  }
  /// <summary>
  /// Matches OraCreateLockdownProfileGrant nodes by type only; there is no option, so the node's
  /// contents never affect the outcome.
  /// </summary>
  public class 
  OraCreateLockdownProfileGrantMatcher
  : BaseTypeMatcher
  {
    
    public
    OraCreateLockdownProfileGrantMatcher()
    {
    }

    

    public override
    Zenletia.Common.Tools.Matching.IMatchResult
    Match(
        Zenletia.Common.AST.ICompound compound
        )
    {
      // Any OraCreateLockdownProfileGrant node gives a fresh success result; any other node gives
      // MatchResult.Fail.
      if (compound is OraCreateLockdownProfileGrant)
      {
        IMatchResult success;
        var node = ((OraCreateLockdownProfileGrant)compound);
        success = new MatchResult(true);

        return success;
      }
      return MatchResult.Fail;
    }
    
    
    public override
    IEnumerable<IMatchResult>
    MultiMatchCompound(
        ICompound compound
        , IMatchResult currBs
        , IMatchContext ctxt)
    {
      var next_currBs = currBs;

      // Exactly one result, the unchanged incoming state, for a node of this type; an empty
      // sequence otherwise.
      if (compound is OraCreateLockdownProfileGrant)
      {
        var node = ((OraCreateLockdownProfileGrant)compound);

        yield return next_currBs;
      }
    }
    
    
        
    public override
    void
      GenerateMatchinePattern(StringBuilder builder)
    {
      // Emits (OraCreateLockdownProfileGrant _) with no property clause.
      builder.Append("(");
      builder.Append("OraCreateLockdownProfileGrant _");
      
      builder.Append(")");
    }
  }
  /// <summary>
  /// Matches OraCreateOutlineGrant nodes by type only, with no option and no property checks.
  /// </summary>
  public class 
  OraCreateOutlineGrantMatcher
  : BaseTypeMatcher
  {
    
    public
    OraCreateOutlineGrantMatcher()
    {
    }

    

    public override
    Zenletia.Common.Tools.Matching.IMatchResult
    Match(
        Zenletia.Common.AST.ICompound compound
        )
    {
      // The cast result is not read further; only the type test decides the outcome.
      if (compound is OraCreateOutlineGrant)
      {
        IMatchResult success;
        var node = ((OraCreateOutlineGrant)compound);
        success = new MatchResult(true);

        return success;
      }
      return MatchResult.Fail;
    }
    
    
    public override
    IEnumerable<IMatchResult>
    MultiMatchCompound(
        ICompound compound
        , IMatchResult currBs
        , IMatchContext ctxt)
    {
      var next_currBs = currBs;

      // Passes the incoming state through once for a matching node, since nothing is bound.
      if (compound is OraCreateOutlineGrant)
      {
        var node = ((OraCreateOutlineGrant)compound);

        yield return next_currBs;
      }
    }
    
    
        
    public override
    void
      GenerateMatchinePattern(StringBuilder builder)
    {
      // Bare type pattern (OraCreateOutlineGrant _).
      builder.Append("(");
      builder.Append("OraCreateOutlineGrant _");
      
      builder.Append(")");
    }
  }
  /// <summary>
  /// Matches OraCreateMeasureFolderGrant nodes, checking the Any property through the option
  /// supplied at construction.
  /// </summary>
  public class 
  OraCreateMeasureFolderGrantMatcher
  : BaseTypeMatcher
  {
    OptionMatcher
    AnyPropMatcher;
    
    public
    OraCreateMeasureFolderGrantMatcher(

            OptionMatcher AnyPropMatcher)
    {
      this.AnyPropMatcher = AnyPropMatcher;
    }

    

    public override
    Zenletia.Common.Tools.Matching.IMatchResult
    Match(
        Zenletia.Common.AST.ICompound compound
        )
    {
      // Nodes of other types fail at once; for this type the result depends entirely on the Any
      // presence table below.
      if (compound is OraCreateMeasureFolderGrant)
      {
        IMatchResult success;
        var node = ((OraCreateMeasureFolderGrant)compound);
        success = new MatchResult(true);

        /// any [any]
        IMatchResult Any;
        if 
          (node.Any.HasValue
          &&
            AnyPropMatcher.Specified
          )
        {
          Any =
            AnyPropMatcher.Matcher.
            MatchAtom(node.Any.Value);
        } else if 
          (!node.Any.HasValue
          &&
            !AnyPropMatcher.Specified
          )
        {
          Any =
            new MatchResult(true);
        } else {
          Any =
            MatchResult.Fail;
        }
        if (!Any.Success)
        {
          return Any;
        }
        success = success.Combine(Any);
        return success;
      }
      return MatchResult.Fail;
    }
    
    
    public override
    IEnumerable<IMatchResult>
    MultiMatchCompound(
        ICompound compound
        , IMatchResult currBs
        , IMatchContext ctxt)
    {
      var next_currBs = currBs;

      if (compound is OraCreateMeasureFolderGrant)
      {
        var node = ((OraCreateMeasureFolderGrant)compound);

        /// any [any]
        IEnumerable<IMatchResult> AnyMulti;
        if 
          (node.Any.HasValue
          &&
            AnyPropMatcher.Specified
          )
        {
          // Alternatives come straight from the atom matcher's multi-match for the Any value, each
          // built on the incoming state.
          AnyMulti =
            AnyPropMatcher.Matcher.
            MultiMatchAtom(node.Any.Value, next_currBs, ctxt);
        } else if 
          (!node.Any.HasValue
          &&
            !AnyPropMatcher.Specified
          )
        {
          AnyMulti =
            MatchResult.SingleElementSequence(next_currBs);
        } else {
          // Presence mismatch: no results are yielded, so enumeration finishes empty.
          yield break;
        }
        foreach (var _any in AnyMulti)
        {
          next_currBs = _any;
          yield return next_currBs;
        }
      }
    }
    
    
        
    public override
    void
      GenerateMatchinePattern(StringBuilder builder)
    {
      // Output is (OraCreateMeasureFolderGrant _: ((@`_.Any` :X))).
      builder.Append("(");
      builder.Append("OraCreateMeasureFolderGrant _");
      
      builder.Append(": (");
      builder.Append("(");
        builder.Append ( "@`_.Any` :");
        AnyPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
        builder.Append(")");
    }
  }
  public partial class 
  OraCreatePluggableDatabaseGrantMatcher
  : BaseTypeMatcher
  {
    
    /// <summary>
    /// Takes no arguments and stores nothing.
    /// </summary>
    public
    OraCreatePluggableDatabaseGrantMatcher()
    {
    }
  }
  /// <summary>
  /// Matches OraCreateLibraryGrant nodes under the same presence rule for Any as the other
  /// option-based matchers.
  /// </summary>
  public class 
  OraCreateLibraryGrantMatcher
  : BaseTypeMatcher
  {
    OptionMatcher
    AnyPropMatcher;
    
    public
    OraCreateLibraryGrantMatcher(

            OptionMatcher AnyPropMatcher)
    {
      this.AnyPropMatcher = AnyPropMatcher;
    }

    

    public override
    Zenletia.Common.Tools.Matching.IMatchResult
    Match(
        Zenletia.Common.AST.ICompound compound
        )
    {
      // Success requires the right type and agreement between Any's presence and the option; when
      // both are present, the atom matcher must also succeed.
      if (compound is OraCreateLibraryGrant)
      {
        IMatchResult success;
        var node = ((OraCreateLibraryGrant)compound);
        success = new MatchResult(true);

        /// any [any]
        IMatchResult Any;
        if 
          (node.Any.HasValue
          &&
            AnyPropMatcher.Specified
          )
        {
          Any =
            AnyPropMatcher.Matcher.
            MatchAtom(node.Any.Value);
        } else if 
          (!node.Any.HasValue
          &&
            !AnyPropMatcher.Specified
          )
        {
          Any =
            new MatchResult(true);
        } else {
          Any =
            MatchResult.Fail;
        }
        if (!Any.Success)
        {
          return Any;
        }
        success = success.Combine(Any);
        return success;
      }
      return MatchResult.Fail;
    }
    
    
    public override
    IEnumerable<IMatchResult>
    MultiMatchCompound(
        ICompound compound
        , IMatchResult currBs
        , IMatchContext ctxt)
    {
      var next_currBs = currBs;

      if (compound is OraCreateLibraryGrant)
      {
        var node = ((OraCreateLibraryGrant)compound);

        /// any [any]
        IEnumerable<IMatchResult> AnyMulti;
        if 
          (node.Any.HasValue
          &&
            AnyPropMatcher.Specified
          )
        {
          AnyMulti =
            AnyPropMatcher.Matcher.
            MultiMatchAtom(node.Any.Value, next_currBs, ctxt);
        } else if 
          (!node.Any.HasValue
          &&
            !AnyPropMatcher.Specified
          )
        {
          AnyMulti =
            MatchResult.SingleElementSequence(next_currBs);
        } else {
          // Any present on only one side ends the sequence empty; this is the multi-match
          // counterpart of returning MatchResult.Fail in Match.
          yield break;
        }
        foreach (var _any in AnyMulti)
        {
          next_currBs = _any;
          yield return next_currBs;
        }
      }
    }
    
    
        
    public override
    void
      GenerateMatchinePattern(StringBuilder builder)
    {
      // Writes (OraCreateLibraryGrant _: ((@`_.Any` :X))), where X is the option's pattern.
      builder.Append("(");
      builder.Append("OraCreateLibraryGrant _");
      
      builder.Append(": (");
      builder.Append("(");
        builder.Append ( "@`_.Any` :");
        AnyPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
        builder.Append(")");
    }
  }
  /// <summary>
  /// Matches OraCreateHierarchyGrant nodes, checking Any through the option supplied at
  /// construction.
  /// </summary>
  public class 
  OraCreateHierarchyGrantMatcher
  : BaseTypeMatcher
  {
    OptionMatcher
    AnyPropMatcher;
    
    public
    OraCreateHierarchyGrantMatcher(

            OptionMatcher AnyPropMatcher)
    {
      this.AnyPropMatcher = AnyPropMatcher;
    }

    

    public override
    Zenletia.Common.Tools.Matching.IMatchResult
    Match(
        Zenletia.Common.AST.ICompound compound
        )
    {
      if (compound is OraCreateHierarchyGrant)
      {
        IMatchResult success;
        var node = ((OraCreateHierarchyGrant)compound);
        success = new MatchResult(true);

        /// any [any]
        IMatchResult Any;
        // The same two conditions are tested in both branches, so exactly one of the three
        // assignments runs for any node of this type.
        if 
          (node.Any.HasValue
          &&
            AnyPropMatcher.Specified
          )
        {
          Any =
            AnyPropMatcher.Matcher.
            MatchAtom(node.Any.Value);
        } else if 
          (!node.Any.HasValue
          &&
            !AnyPropMatcher.Specified
          )
        {
          Any =
            new MatchResult(true);
        } else {
          Any =
            MatchResult.Fail;
        }
        if (!Any.Success)
        {
          return Any;
        }
        success = success.Combine(Any);
        return success;
      }
      return MatchResult.Fail;
    }
    
    
    public override
    IEnumerable<IMatchResult>
    MultiMatchCompound(
        ICompound compound
        , IMatchResult currBs
        , IMatchContext ctxt)
    {
      var next_currBs = currBs;

      if (compound is OraCreateHierarchyGrant)
      {
        // Like the other option-based matchers, this method does not check its input against the
        // single-result Match, so a caller can use either entry point independently.
        var node = ((OraCreateHierarchyGrant)compound);

        /// any [any]
        IEnumerable<IMatchResult> AnyMulti;
        if 
          (node.Any.HasValue
          &&
            AnyPropMatcher.Specified
          )
        {
          AnyMulti =
            AnyPropMatcher.Matcher.
            MultiMatchAtom(node.Any.Value, next_currBs, ctxt);
        } else if 
          (!node.Any.HasValue
          &&
            !AnyPropMatcher.Specified
          )
        {
          AnyMulti =
            MatchResult.SingleElementSequence(next_currBs);
        } else {
          yield break;
        }
        foreach (var _any in AnyMulti)
        {
          next_currBs = _any;
          yield return next_currBs;
        }
      }
    }
    
    
        
    public override
    void
      GenerateMatchinePattern(StringBuilder builder)
    {
      // Output is (OraCreateHierarchyGrant _: ((@`_.Any` :X))).
      builder.Append("(");
      builder.Append("OraCreateHierarchyGrant _");
      
      builder.Append(": (");
      builder.Append("(");
        builder.Append ( "@`_.Any` :");
        AnyPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
        builder.Append(")");
    }
  }
  public partial class 
  OraCreateDimensionGrantMatcher
  : BaseTypeMatcher
  {
        
    /// <summary>
    /// Writes (OraCreateDimensionGrant _: ((@`_.Any` :X))), in the same layout as the other
    /// Any-based matchers, with X produced by this matcher's AnyPropMatcher.
    /// </summary>
    public override
    void
      GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");
      builder.Append("OraCreateDimensionGrant _");
      
      builder.Append(": (");
      builder.Append("(");
        builder.Append ( "@`_.Any` :");
        AnyPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
        builder.Append(")");
    }
  }
}
