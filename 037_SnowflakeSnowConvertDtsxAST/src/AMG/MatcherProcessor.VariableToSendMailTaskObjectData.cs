// ReSharper disable CheckNamespace
namespace Snowflake.SnowConvert.Dtsx.AST.AMG;

#pragma warning disable

public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
{
  //----------------------------------------------------------------------------
  // Concrete matchers for syntactic descriptions.
  //----------------------------------------------------------------------------
  
  public partial class DtsxVariableMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
  {
    /// <summary>
    /// Stores one matcher per DtsxVariable property. CreationName and Namespace take a plain
    /// IMatcher and are applied with no presence check. The nine OptionMatcher arguments pair with
    /// nullable node properties and are consulted through the presence rule in Match and
    /// MultiMatchCompound. VariableValue takes a sequence matcher over DtsxVariableValue items. No
    /// argument is checked here, so a null matcher fails only later, when Match, MultiMatchCompound
    /// or GenerateMatchinePattern dereferences it.
    /// </summary>
    public DtsxVariableMatcher(Zenletia.Common.Tools.Matching.IMatcher CreationNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher NamespacePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DataTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ExpressionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher EvaluateAsExpressionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ReadOnlyPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher RaiseChangedEventPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IncludeInDebugDumpPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DTSIDPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ObjectNamePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<DtsxVariableValue> VariableValuePropMatcher)
    {
      this.CreationNamePropMatcher = CreationNamePropMatcher;
      this.NamespacePropMatcher = NamespacePropMatcher;
      this.DataTypePropMatcher = DataTypePropMatcher;
      this.ExpressionPropMatcher = ExpressionPropMatcher;
      this.EvaluateAsExpressionPropMatcher = EvaluateAsExpressionPropMatcher;
      this.ReadOnlyPropMatcher = ReadOnlyPropMatcher;
      this.RaiseChangedEventPropMatcher = RaiseChangedEventPropMatcher;
      this.IncludeInDebugDumpPropMatcher = IncludeInDebugDumpPropMatcher;
      this.DescriptionPropMatcher = DescriptionPropMatcher;
      this.DTSIDPropMatcher = DTSIDPropMatcher;
      this.ObjectNamePropMatcher = ObjectNamePropMatcher;
      this.VariableValuePropMatcher = VariableValuePropMatcher;
    }
  
    
    /// <summary>
    /// Single-answer match. It succeeds only if compound is a DtsxVariable and every property
    /// matcher accepts its property. The properties are tested in a fixed order: CreationName,
    /// Namespace, DataType, Expression, EvaluateAsExpression, ReadOnly, RaiseChangedEvent,
    /// IncludeInDebugDump, Description, DTSID, ObjectName, then VariableValue. The first failing
    /// property stops the walk and its own result is returned, so properties after it are never
    /// examined. On full success the returned value is the Combine of all twelve successful
    /// results.
    /// </summary>
    public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
      if(compound is DtsxVariable)
      {
        // The cast cannot fail because of the type test just above; __node_compound gives typed
        // access to the twelve properties.
        var __node_compound = (DtsxVariable) compound;
        // Starts from a successful result so that each property's successful result can be folded
        // in with Combine; a node whose matchers all succeed returns this accumulated value.
        var result = new Zenletia.Common.Tools.Matching.MatchResult(true);
        // Holds each property's result in turn. It is reused for every step, so only the latest
        // property's result is tested before being folded in.
        Zenletia.Common.Tools.Matching.IMatchResult cltmp1;
        // CreationName is required on the matcher side: its result is taken as is, with no
        // HasValue or Specified test.
        cltmp1 = CreationNamePropMatcher.MatchCompound(__node_compound.CreationName);
        if(!cltmp1.Success) {
          // Returns the property matcher's own failing result rather than MatchResult.Fail, so
          // whatever that failure carries reaches the caller unchanged.
          return cltmp1;
        } else { result = result.Combine(cltmp1); }
        // Namespace is also required and is matched only after CreationName has succeeded.
        cltmp1 = NamespacePropMatcher.MatchCompound(__node_compound.Namespace);
        if(!cltmp1.Success) {
          return cltmp1;
        } else { result = result.Combine(cltmp1); }
        // Presence rule for optional properties: if the node has a value and the OptionMatcher is
        // Specified, the inner Matcher decides; if neither side has one, the property matches
        // without calling any matcher; any other combination fails. For example, a variable with
        // no DataType matched against a pattern that specifies one takes the else branch and fails
        // at once, so Expression and later properties are never checked. A variable that has a
        // DataType also fails against a pattern that leaves it unspecified, so an unspecified
        // option means the property must be absent, not that any value is accepted.
        if(__node_compound.DataType.HasValue && DataTypePropMatcher.Specified) {
          cltmp1 = DataTypePropMatcher.Matcher.MatchCompound(__node_compound.DataType.Value);
        } else if(!__node_compound.DataType.HasValue && !DataTypePropMatcher.Specified) {
          // Both sides absent counts as a match, and no sub-matcher is called.
          cltmp1 = new Zenletia.Common.Tools.Matching.MatchResult(true);
        } else {
          cltmp1 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        if(!cltmp1.Success) {
          return cltmp1;
        } else { result = result.Combine(cltmp1); }
        // Expression uses the same three-way presence rule as DataType.
        if(__node_compound.Expression.HasValue && ExpressionPropMatcher.Specified) {
          cltmp1 = ExpressionPropMatcher.Matcher.MatchCompound(__node_compound.Expression.Value);
        } else if(!__node_compound.Expression.HasValue && !ExpressionPropMatcher.Specified) {
          cltmp1 = new Zenletia.Common.Tools.Matching.MatchResult(true);
        } else {
          cltmp1 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        if(!cltmp1.Success) {
          return cltmp1;
        } else { result = result.Combine(cltmp1); }
        // EvaluateAsExpression, ReadOnly, RaiseChangedEvent, IncludeInDebugDump, Description and
        // DTSID all follow the same presence rule; each runs only if every property before it
        // succeeded.
        if(__node_compound.EvaluateAsExpression.HasValue && EvaluateAsExpressionPropMatcher.Specified) {
          cltmp1 = EvaluateAsExpressionPropMatcher.Matcher.MatchCompound(__node_compound.EvaluateAsExpression.Value);
        } else if(!__node_compound.EvaluateAsExpression.HasValue && !EvaluateAsExpressionPropMatcher.Specified) {
          cltmp1 = new Zenletia.Common.Tools.Matching.MatchResult(true);
        } else {
          cltmp1 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        if(!cltmp1.Success) {
          return cltmp1;
        } else { result = result.Combine(cltmp1); }
        if(__node_compound.ReadOnly.HasValue && ReadOnlyPropMatcher.Specified) {
          cltmp1 = ReadOnlyPropMatcher.Matcher.MatchCompound(__node_compound.ReadOnly.Value);
        } else if(!__node_compound.ReadOnly.HasValue && !ReadOnlyPropMatcher.Specified) {
          cltmp1 = new Zenletia.Common.Tools.Matching.MatchResult(true);
        } else {
          cltmp1 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        if(!cltmp1.Success) {
          return cltmp1;
        } else { result = result.Combine(cltmp1); }
        if(__node_compound.RaiseChangedEvent.HasValue && RaiseChangedEventPropMatcher.Specified) {
          cltmp1 = RaiseChangedEventPropMatcher.Matcher.MatchCompound(__node_compound.RaiseChangedEvent.Value);
        } else if(!__node_compound.RaiseChangedEvent.HasValue && !RaiseChangedEventPropMatcher.Specified) {
          cltmp1 = new Zenletia.Common.Tools.Matching.MatchResult(true);
        } else {
          cltmp1 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        if(!cltmp1.Success) {
          return cltmp1;
        } else { result = result.Combine(cltmp1); }
        if(__node_compound.IncludeInDebugDump.HasValue && IncludeInDebugDumpPropMatcher.Specified) {
          cltmp1 = IncludeInDebugDumpPropMatcher.Matcher.MatchCompound(__node_compound.IncludeInDebugDump.Value);
        } else if(!__node_compound.IncludeInDebugDump.HasValue && !IncludeInDebugDumpPropMatcher.Specified) {
          cltmp1 = new Zenletia.Common.Tools.Matching.MatchResult(true);
        } else {
          cltmp1 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        if(!cltmp1.Success) {
          return cltmp1;
        } else { result = result.Combine(cltmp1); }
        if(__node_compound.Description.HasValue && DescriptionPropMatcher.Specified) {
          cltmp1 = DescriptionPropMatcher.Matcher.MatchCompound(__node_compound.Description.Value);
        } else if(!__node_compound.Description.HasValue && !DescriptionPropMatcher.Specified) {
          cltmp1 = new Zenletia.Common.Tools.Matching.MatchResult(true);
        } else {
          cltmp1 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        if(!cltmp1.Success) {
          return cltmp1;
        } else { result = result.Combine(cltmp1); }
        if(__node_compound.DTSID.HasValue && DTSIDPropMatcher.Specified) {
          cltmp1 = DTSIDPropMatcher.Matcher.MatchCompound(__node_compound.DTSID.Value);
        } else if(!__node_compound.DTSID.HasValue && !DTSIDPropMatcher.Specified) {
          cltmp1 = new Zenletia.Common.Tools.Matching.MatchResult(true);
        } else {
          cltmp1 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        if(!cltmp1.Success) {
          return cltmp1;
        } else { result = result.Combine(cltmp1); }
        // ObjectName is the last optional property; after it only the VariableValue sequence
        // remains.
        if(__node_compound.ObjectName.HasValue && ObjectNamePropMatcher.Specified) {
          cltmp1 = ObjectNamePropMatcher.Matcher.MatchCompound(__node_compound.ObjectName.Value);
        } else if(!__node_compound.ObjectName.HasValue && !ObjectNamePropMatcher.Specified) {
          cltmp1 = new Zenletia.Common.Tools.Matching.MatchResult(true);
        } else {
          cltmp1 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        if(!cltmp1.Success) {
          return cltmp1;
        } else { result = result.Combine(cltmp1); }
        // VariableValue is matched through the ISeqMatcher starting at position 0 rather than
        // through MatchCompound. It has no presence test, so whatever the node holds is handed to
        // the sequence matcher as is.
        cltmp1 = VariableValuePropMatcher.Match(0, __node_compound.VariableValue);
        if(!cltmp1.Success) {
          return cltmp1;
        } else { result = result.Combine(cltmp1); }
        // Reached only when all twelve checks succeeded; result then holds the combination of
        // every property's result.
        return result;
      }
      else
      {
        // Any other compound type fails, and so does null, because a null reference never passes
        // the is-test.
        return Zenletia.Common.Tools.Matching.MatchResult.Fail;
      }
    }

    /// <summary>
    /// Backtracking variant: lazily yields every way the properties can match together, threading
    /// results from one property matcher into the next. Each nested foreach takes one result of a
    /// property matcher, stores it in currentResult and passes it as the starting result of the
    /// next property's matcher. A yielded result has therefore passed through all twelve matchers,
    /// in the same order as Match. The number of yields is the product of the alternatives at each
    /// level: two CreationName results, each with three Namespace results and one result everywhere
    /// else, give six. Nothing is yielded for a non-DtsxVariable, including null.
    /// </summary>
    public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(
      Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
    {
      // currentResult is reassigned at the top of each loop body from that loop's element. When an
      // outer loop moves to its next alternative, the deeper matchers therefore restart from that
      // alternative, not from results left over from a previous branch.
      var currentResult = currBs;
      if(compound is DtsxVariable)
      {
        var __node_compound = (DtsxVariable) compound;
        // CreationName and, at the next level, Namespace are required, so their results are
        // enumerated directly with no presence test.
        foreach (var cltmp1 in CreationNamePropMatcher.MultiMatchCompound(__node_compound.CreationName, currentResult, ctxt))
        {
          currentResult = cltmp1;
          foreach (var cltmp2 in NamespacePropMatcher.MultiMatchCompound(__node_compound.Namespace, currentResult, ctxt))
          {
            currentResult = cltmp2;
            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> cltmp3;
            if(__node_compound.DataType.HasValue && DataTypePropMatcher.Specified) {
              cltmp3 = DataTypePropMatcher.Matcher.MultiMatchCompound(__node_compound.DataType.Value, currentResult, ctxt);
            } else if(!__node_compound.DataType.HasValue && !DataTypePropMatcher.Specified) {
              // Both absent: the current result passes through unchanged as a one-element
              // sequence, so the loop below still runs exactly once for this branch.
              cltmp3 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currentResult);
            } else {
              // yield break ends the whole iterator, not just this branch. The presence test
              // depends only on the node and the matcher, never on currentResult, so it gives the
              // same answer on every pass. The first pass reaches it before anything has been
              // yielded, so a presence mismatch at this level yields an empty sequence.
              yield break;
            }
            foreach (var cltmp4 in cltmp3)
            {
              currentResult = cltmp4;
              System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> cltmp5;
              if(__node_compound.Expression.HasValue && ExpressionPropMatcher.Specified) {
                cltmp5 = ExpressionPropMatcher.Matcher.MultiMatchCompound(__node_compound.Expression.Value, currentResult, ctxt);
              } else if(!__node_compound.Expression.HasValue && !ExpressionPropMatcher.Specified) {
                cltmp5 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currentResult);
              } else {
                yield break;
              }
              foreach (var cltmp6 in cltmp5)
              {
                currentResult = cltmp6;
                System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> cltmp7;
                if(__node_compound.EvaluateAsExpression.HasValue && EvaluateAsExpressionPropMatcher.Specified) {
                  cltmp7 = EvaluateAsExpressionPropMatcher.Matcher.MultiMatchCompound(__node_compound.EvaluateAsExpression.Value, currentResult, ctxt);
                } else if(!__node_compound.EvaluateAsExpression.HasValue && !EvaluateAsExpressionPropMatcher.Specified) {
                  cltmp7 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currentResult);
                } else {
                  yield break;
                }
                foreach (var cltmp8 in cltmp7)
                {
                  currentResult = cltmp8;
                  System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> cltmp9;
                  if(__node_compound.ReadOnly.HasValue && ReadOnlyPropMatcher.Specified) {
                    cltmp9 = ReadOnlyPropMatcher.Matcher.MultiMatchCompound(__node_compound.ReadOnly.Value, currentResult, ctxt);
                  } else if(!__node_compound.ReadOnly.HasValue && !ReadOnlyPropMatcher.Specified) {
                    cltmp9 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currentResult);
                  } else {
                    yield break;
                  }
                  foreach (var cltmp10 in cltmp9)
                  {
                    currentResult = cltmp10;
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> cltmp11;
                    if(__node_compound.RaiseChangedEvent.HasValue && RaiseChangedEventPropMatcher.Specified) {
                      cltmp11 = RaiseChangedEventPropMatcher.Matcher.MultiMatchCompound(__node_compound.RaiseChangedEvent.Value, currentResult, ctxt);
                    } else if(!__node_compound.RaiseChangedEvent.HasValue && !RaiseChangedEventPropMatcher.Specified) {
                      cltmp11 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currentResult);
                    } else {
                      yield break;
                    }
                    foreach (var cltmp12 in cltmp11)
                    {
                      currentResult = cltmp12;
                      System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> cltmp13;
                      if(__node_compound.IncludeInDebugDump.HasValue && IncludeInDebugDumpPropMatcher.Specified) {
                        cltmp13 = IncludeInDebugDumpPropMatcher.Matcher.MultiMatchCompound(__node_compound.IncludeInDebugDump.Value, currentResult, ctxt);
                      } else if(!__node_compound.IncludeInDebugDump.HasValue && !IncludeInDebugDumpPropMatcher.Specified) {
                        cltmp13 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currentResult);
                      } else {
                        yield break;
                      }
                      foreach (var cltmp14 in cltmp13)
                      {
                        currentResult = cltmp14;
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> cltmp15;
                        if(__node_compound.Description.HasValue && DescriptionPropMatcher.Specified) {
                          cltmp15 = DescriptionPropMatcher.Matcher.MultiMatchCompound(__node_compound.Description.Value, currentResult, ctxt);
                        } else if(!__node_compound.Description.HasValue && !DescriptionPropMatcher.Specified) {
                          cltmp15 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currentResult);
                        } else {
                          yield break;
                        }
                        foreach (var cltmp16 in cltmp15)
                        {
                          currentResult = cltmp16;
                          System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> cltmp17;
                          if(__node_compound.DTSID.HasValue && DTSIDPropMatcher.Specified) {
                            cltmp17 = DTSIDPropMatcher.Matcher.MultiMatchCompound(__node_compound.DTSID.Value, currentResult, ctxt);
                          } else if(!__node_compound.DTSID.HasValue && !DTSIDPropMatcher.Specified) {
                            cltmp17 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currentResult);
                          } else {
                            yield break;
                          }
                          foreach (var cltmp18 in cltmp17)
                          {
                            currentResult = cltmp18;
                            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> cltmp19;
                            if(__node_compound.ObjectName.HasValue && ObjectNamePropMatcher.Specified) {
                              cltmp19 = ObjectNamePropMatcher.Matcher.MultiMatchCompound(__node_compound.ObjectName.Value, currentResult, ctxt);
                            } else if(!__node_compound.ObjectName.HasValue && !ObjectNamePropMatcher.Specified) {
                              cltmp19 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currentResult);
                            } else {
                              // Same presence rule as the levels above; as there, this exit can
                              // only happen on the first pass, before the first yield.
                              yield break;
                            }
                            foreach (var cltmp20 in cltmp19)
                            {
                              currentResult = cltmp20;
                              // Innermost level: VariableValue is matched as a sequence from
                              // position 0, and each of its results is a complete match of the
                              // whole variable.
                              foreach (var cltmp21 in VariableValuePropMatcher.MultiMatch(0, __node_compound.VariableValue, currentResult, ctxt))
                              {
                                currentResult = cltmp21;
                                // Because the iterator is lazy, a caller that stops after the
                                // first result never runs the remaining alternatives of any level.
                                yield return currentResult;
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
          }
        }
      }
    }

    /// <summary>
    /// Writes a text pattern for this matcher: the type name with the placeholder _, then one
    /// bracketed clause per property of the form (@`_.Name` :&lt;sub-pattern&gt;). The clauses are
    /// joined by '&amp;' in the same order Match uses. The output begins "(DtsxVariable _:
    /// ((@`_.CreationName` :" followed by the CreationName matcher's own text. The two closing
    /// parentheses at the end balance the "(" and ": (" written first.
    /// </summary>
    public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
      builder.Append("(");
      builder.Append("DtsxVariable _");
      builder.Append(": (");
      {
        // Each clause is bracketed so that a sub-pattern's own text stays grouped apart from the
        // '&' separators between clauses.
        builder.Append("(");
        builder.Append("@`_.CreationName` :");
        CreationNamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
      }
      // The separators sit only between clauses, giving eleven '&' for twelve clauses.
      builder.Append("&");
      {
        builder.Append("(");
        builder.Append("@`_.Namespace` :");
        NamespacePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
      }
      builder.Append("&");
      {
        builder.Append("(");
        builder.Append("@`_.DataType` :");
        // An OptionMatcher renders itself, so this clause is written whether or not the DataType
        // option is Specified.
        DataTypePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
      }
      builder.Append("&");
      {
        builder.Append("(");
        builder.Append("@`_.Expression` :");
        ExpressionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
      }
      builder.Append("&");
      {
        builder.Append("(");
        builder.Append("@`_.EvaluateAsExpression` :");
        EvaluateAsExpressionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
      }
      builder.Append("&");
      {
        builder.Append("(");
        builder.Append("@`_.ReadOnly` :");
        ReadOnlyPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
      }
      builder.Append("&");
      {
        builder.Append("(");
        builder.Append("@`_.RaiseChangedEvent` :");
        RaiseChangedEventPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
      }
      builder.Append("&");
      {
        builder.Append("(");
        builder.Append("@`_.IncludeInDebugDump` :");
        IncludeInDebugDumpPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
      }
      builder.Append("&");
      {
        builder.Append("(");
        builder.Append("@`_.Description` :");
        DescriptionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
      }
      builder.Append("&");
      {
        builder.Append("(");
        builder.Append("@`_.DTSID` :");
        DTSIDPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
      }
      builder.Append("&");
      {
        builder.Append("(");
        builder.Append("@`_.ObjectName` :");
        ObjectNamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
      }
      builder.Append("&");
      {
        builder.Append("(");
        // The VariableValue sequence matcher renders its own pattern here, in the last of the
        // twelve clauses.
        builder.Append("@`_.VariableValue` :");
        VariableValuePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
      }
      // Closes the clause list opened by ": (".
      builder.Append(")");
      // Closes the outer "(" written before the type name.
      builder.Append(")");
    }
  }
  
  /// <summary>
  /// Matches a DtsxVariableValue node in the same way DtsxVariableMatcher matches a variable, over
  /// four properties. DataType and ExpressionType are optional and follow the presence rule.
  /// ValueType and TextContents are required and go straight to their matchers.
  /// </summary>
  public class DtsxVariableValueMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
  {
    /// <summary>
    /// Consulted only through Specified and Matcher; a node with no DataType matches only when this
    /// option is not Specified.
    /// </summary>
    private Zenletia.Common.Tools.Matching.OptionMatcher DataTypePropMatcher;
    /// <summary>
    /// Applied to ValueType with no presence check.
    /// </summary>
    private Zenletia.Common.Tools.Matching.IMatcher ValueTypePropMatcher;
    private Zenletia.Common.Tools.Matching.OptionMatcher ExpressionTypePropMatcher;
    private Zenletia.Common.Tools.Matching.IMatcher TextContentsPropMatcher;
    
    /// <summary>
    /// Stores the four property matchers without checks; the argument order is also the order in
    /// which Match and MultiMatchCompound test them.
    /// </summary>
    public DtsxVariableValueMatcher(Zenletia.Common.Tools.Matching.OptionMatcher DataTypePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ValueTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ExpressionTypePropMatcher, Zenletia.Common.Tools.Matching.IMatcher TextContentsPropMatcher)
    {
      this.DataTypePropMatcher = DataTypePropMatcher;
      this.ValueTypePropMatcher = ValueTypePropMatcher;
      this.ExpressionTypePropMatcher = ExpressionTypePropMatcher;
      this.TextContentsPropMatcher = TextContentsPropMatcher;
    }
  
    
    /// <summary>
    /// Tests DataType, ValueType, ExpressionType and TextContents in that order and returns the
    /// first failing result unchanged; on success it returns all four results combined. Anything
    /// other than a DtsxVariableValue, including null, fails.
    /// </summary>
    public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
      if(compound is DtsxVariableValue)
      {
        var __node_compound = (DtsxVariableValue) compound;
        var result = new Zenletia.Common.Tools.Matching.MatchResult(true);
        Zenletia.Common.Tools.Matching.IMatchResult cltmp1;
        // Example: a value with DataType set, matched against a pattern whose DataType option is
        // unspecified, reaches the else branch and fails before ValueType is matched.
        if(__node_compound.DataType.HasValue && DataTypePropMatcher.Specified) {
          cltmp1 = DataTypePropMatcher.Matcher.MatchCompound(__node_compound.DataType.Value);
        } else if(!__node_compound.DataType.HasValue && !DataTypePropMatcher.Specified) {
          cltmp1 = new Zenletia.Common.Tools.Matching.MatchResult(true);
        } else {
          cltmp1 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        if(!cltmp1.Success) {
          return cltmp1;
        } else { result = result.Combine(cltmp1); }
        // ValueType, and TextContents below, have no HasValue test; their matchers receive the
        // property value directly.
        cltmp1 = ValueTypePropMatcher.MatchCompound(__node_compound.ValueType);
        if(!cltmp1.Success) {
          return cltmp1;
        } else { result = result.Combine(cltmp1); }
        if(__node_compound.ExpressionType.HasValue && ExpressionTypePropMatcher.Specified) {
          cltmp1 = ExpressionTypePropMatcher.Matcher.MatchCompound(__node_compound.ExpressionType.Value);
        } else if(!__node_compound.ExpressionType.HasValue && !ExpressionTypePropMatcher.Specified) {
          cltmp1 = new Zenletia.Common.Tools.Matching.MatchResult(true);
        } else {
          cltmp1 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        if(!cltmp1.Success) {
          return cltmp1;
        } else { result = result.Combine(cltmp1); }
        // Last check, reached only when the first three properties matched.
        cltmp1 = TextContentsPropMatcher.MatchCompound(__node_compound.TextContents);
        if(!cltmp1.Success) {
          return cltmp1;
        } else { result = result.Combine(cltmp1); }
        return result;
      }
      else
      {
        return Zenletia.Common.Tools.Matching.MatchResult.Fail;
      }
    }

    /// <summary>
    /// Lazily enumerates every combined match of the four properties, with each level seeded by the
    /// result produced by the level above; it yields nothing for any other node type, including
    /// null.
    /// </summary>
    public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(
      Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
    {
      var currentResult = currBs;
      if(compound is DtsxVariableValue)
      {
        var __node_compound = (DtsxVariableValue) compound;
        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> cltmp1;
        if(__node_compound.DataType.HasValue && DataTypePropMatcher.Specified) {
          cltmp1 = DataTypePropMatcher.Matcher.MultiMatchCompound(__node_compound.DataType.Value, currentResult, ctxt);
        } else if(!__node_compound.DataType.HasValue && !DataTypePropMatcher.Specified) {
          cltmp1 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currentResult);
        } else {
          // Reached on the first pass before any yield, so a DataType presence mismatch gives an
          // empty sequence.
          yield break;
        }
        foreach (var cltmp2 in cltmp1)
        {
          currentResult = cltmp2;
          foreach (var cltmp3 in ValueTypePropMatcher.MultiMatchCompound(__node_compound.ValueType, currentResult, ctxt))
          {
            currentResult = cltmp3;
            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> cltmp4;
            if(__node_compound.ExpressionType.HasValue && ExpressionTypePropMatcher.Specified) {
              cltmp4 = ExpressionTypePropMatcher.Matcher.MultiMatchCompound(__node_compound.ExpressionType.Value, currentResult, ctxt);
            } else if(!__node_compound.ExpressionType.HasValue && !ExpressionTypePropMatcher.Specified) {
              cltmp4 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currentResult);
            } else {
              // As for DataType, the presence test does not depend on currentResult, so this exit
              // happens on the first pass, before anything is yielded.
              yield break;
            }
            foreach (var cltmp5 in cltmp4)
            {
              currentResult = cltmp5;
              // TextContents is the last level, and each of its results is a complete match of the
              // value node.
              foreach (var cltmp6 in TextContentsPropMatcher.MultiMatchCompound(__node_compound.TextContents, currentResult, ctxt))
              {
                currentResult = cltmp6;
                yield return currentResult;
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Writes "(DtsxVariableValue _: (" followed by four clauses of the form (@`_.Name`
    /// :&lt;sub-pattern&gt;), joined by '&amp;' in the order DataType, ValueType, ExpressionType,
    /// TextContents, then two closing parentheses.
    /// </summary>
    public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
      builder.Append("(");
      builder.Append("DtsxVariableValue _");
      builder.Append(": (");
      {
        builder.Append("(");
        builder.Append("@`_.DataType` :");
        DataTypePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
      }
      builder.Append("&");
      {
        builder.Append("(");
        builder.Append("@`_.ValueType` :");
        ValueTypePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
      }
      builder.Append("&");
      {
        builder.Append("(");
        builder.Append("@`_.ExpressionType` :");
        ExpressionTypePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
      }
      builder.Append("&");
      {
        builder.Append("(");
        builder.Append("@`_.TextContents` :");
        TextContentsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
      }
      builder.Append(")");
      builder.Append(")");
    }
  }

  public partial class DtsxSendMailTaskObjectDataMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
  {
    /// <summary>
    /// ToLine is the only property held as a plain IMatcher. The other ten are OptionMatcher, which
    /// records whether the pattern specifies the property and, if so, holds the matcher for it.
    /// </summary>
    private Zenletia.Common.Tools.Matching.IMatcher ToLinePropMatcher;
    private Zenletia.Common.Tools.Matching.OptionMatcher FromLinePropMatcher;
    private Zenletia.Common.Tools.Matching.OptionMatcher CCLinePropMatcher;
    private Zenletia.Common.Tools.Matching.OptionMatcher BCCLinePropMatcher;
    private Zenletia.Common.Tools.Matching.OptionMatcher SubjectPropMatcher;
    private Zenletia.Common.Tools.Matching.OptionMatcher MessageSourcePropMatcher;
    private Zenletia.Common.Tools.Matching.OptionMatcher MessageSourceTypePropMatcher;
    private Zenletia.Common.Tools.Matching.OptionMatcher PriorityPropMatcher;
    private Zenletia.Common.Tools.Matching.OptionMatcher FileAttachmentsPropMatcher;
    private Zenletia.Common.Tools.Matching.OptionMatcher SmtpConnectionPropMatcher;
    private Zenletia.Common.Tools.Matching.OptionMatcher BodyFormatPropMatcher;

    /// <summary>
    /// Stores the eleven property matchers as given, without null checks.
    /// </summary>
    public DtsxSendMailTaskObjectDataMatcher(Zenletia.Common.Tools.Matching.IMatcher ToLinePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher FromLinePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher CCLinePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher BCCLinePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher SubjectPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher MessageSourcePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher MessageSourceTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PriorityPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher FileAttachmentsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher SmtpConnectionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher BodyFormatPropMatcher)
    {
      this.ToLinePropMatcher = ToLinePropMatcher;
      this.FromLinePropMatcher = FromLinePropMatcher;
      this.CCLinePropMatcher = CCLinePropMatcher;
      this.BCCLinePropMatcher = BCCLinePropMatcher;
      this.SubjectPropMatcher = SubjectPropMatcher;
      this.MessageSourcePropMatcher = MessageSourcePropMatcher;
      this.MessageSourceTypePropMatcher = MessageSourceTypePropMatcher;
      this.PriorityPropMatcher = PriorityPropMatcher;
      this.FileAttachmentsPropMatcher = FileAttachmentsPropMatcher;
      this.SmtpConnectionPropMatcher = SmtpConnectionPropMatcher;
      this.BodyFormatPropMatcher = BodyFormatPropMatcher;
    }
  }
}
