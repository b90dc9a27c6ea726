/*
 * Matches a DtsxSqlTaskData node against a pattern made of six optional-property matchers and two
 * sequence matchers for its parameter and result bindings. Both matching methods check properties
 * in the same fixed order: Connection, TimeOut, SqlStatementSource, SqlStmtSourceType,
 * IsStoredProc, ResultSetType, then ParameterBinding and ResultBinding. Match returns one combined
 * result and stops at the first failure. MultiMatchCompound yields every combination of
 * alternatives, passing each partial result on to the next matcher. GenerateMatchinePattern writes
 * the same structure as text, with one parenthesized clause per property joined by "&".
 */
using System.Collections.Immutable;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.Dtsx.AST.AMG;

namespace Snowflake.SnowConvert.Dtsx.AST.AMG {
  public abstract partial class MatcherProcessor: BaseMatcherProcessor
  {
    
    /// <summary>
    /// Holds one matcher per property of DtsxSqlTaskData and applies them to a node of exactly that
    /// type; any other compound fails or yields nothing.
    /// </summary>
    public class DtsxSqlTaskDataMatcher: BaseTypeMatcher
    {
      
      /// <summary>
      /// Each OptionMatcher pairs a Specified flag with an inner Matcher, which is used only when
      /// both the flag is set and the node's property has a value.
      /// </summary>
      private OptionMatcher ConnectionPropMatcher;
      private OptionMatcher TimeOutPropMatcher;
      private OptionMatcher SqlStatementSourcePropMatcher;
      private OptionMatcher SqlStmtSourceTypePropMatcher;
      private OptionMatcher IsStoredProcPropMatcher;
      private OptionMatcher ResultSetTypePropMatcher;
      /// <summary>
      /// Binding lists are matched by sequence matchers that take a start index and the whole list,
      /// rather than by an option matcher.
      /// </summary>
      private ISeqMatcher<DtsxParameterBinding> ParameterBindingPropMatcher;
      private ISeqMatcher<DtsxResultBinding> ResultBindingPropMatcher;
      
      public
        DtsxSqlTaskDataMatcher(OptionMatcher ConnectionPropMatcher, OptionMatcher TimeOutPropMatcher, OptionMatcher
        SqlStatementSourcePropMatcher, OptionMatcher SqlStmtSourceTypePropMatcher, OptionMatcher
        IsStoredProcPropMatcher, OptionMatcher ResultSetTypePropMatcher, ISeqMatcher<DtsxParameterBinding>
        ParameterBindingPropMatcher, ISeqMatcher<DtsxResultBinding> ResultBindingPropMatcher)
      {
        // Matchers are stored as given without checks, so every field must be non-null before
        // Match, MultiMatchCompound or GenerateMatchinePattern is called.
        this.ConnectionPropMatcher = ConnectionPropMatcher;
        this.TimeOutPropMatcher = TimeOutPropMatcher;
        this.SqlStatementSourcePropMatcher = SqlStatementSourcePropMatcher;
        this.SqlStmtSourceTypePropMatcher = SqlStmtSourceTypePropMatcher;
        this.IsStoredProcPropMatcher = IsStoredProcPropMatcher;
        this.ResultSetTypePropMatcher = ResultSetTypePropMatcher;
        this.ParameterBindingPropMatcher = ParameterBindingPropMatcher;
        this.ResultBindingPropMatcher = ResultBindingPropMatcher;
      }
      
      /// <summary>
      /// Runs the property checks in order, combines every success into bs and returns the first
      /// failing result unchanged.
      /// </summary>
      public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound
        compound)
      {Zenletia.Common.Tools.Matching.IMatchResult bs;
        // Any compound of another type fails outright without touching the matchers.
        if((compound is DtsxSqlTaskData))
        { Zenletia.Common.Tools.Matching.IMatchResult tmp;
          DtsxSqlTaskData term = (DtsxSqlTaskData)compound;
          
          // Starts from an empty success so the first Combine has something to extend.
          bs = new MatchResult(true);
          
          // Presence must agree: a value with a specified matcher runs the inner matcher, neither
          // side present succeeds, and a value without a matcher (or a matcher without a value)
          // fails.
          if((term.Connection.HasValue && ConnectionPropMatcher.Specified))
          {
            tmp = ConnectionPropMatcher.Matcher.MatchCompound(term.Connection.Value);
                  } else
          { if((!term.Connection.HasValue && !ConnectionPropMatcher.Specified))
            { tmp = new MatchResult(true);
            }
            else
            { tmp = MatchResult.Fail;
            }
            }
          // Returns the failing tmp itself, so results already gathered in bs for earlier
          // properties are dropped.
          if(!tmp.Success)
          { return tmp;
          }
          // Accumulates this property's result so the final bs carries everything matched so far.
          bs = bs.Combine(tmp);
          // Same presence rule as Connection; each optional property below repeats it.
          if((term.TimeOut.HasValue && TimeOutPropMatcher.Specified))
          {
            tmp = TimeOutPropMatcher.Matcher.MatchCompound(term.TimeOut.Value);
                  } else
          { if((!term.TimeOut.HasValue && !TimeOutPropMatcher.Specified))
            { tmp = new MatchResult(true);
            }
            else
            { tmp = MatchResult.Fail;
            }
            }
          if(!tmp.Success)
          { return tmp;
          }
          bs = bs.Combine(tmp);
          if((term.SqlStatementSource.HasValue && SqlStatementSourcePropMatcher.Specified))
          {
            tmp = SqlStatementSourcePropMatcher.Matcher.MatchCompound(term.SqlStatementSource.Value);
                  } else
          { if((!term.SqlStatementSource.HasValue && !SqlStatementSourcePropMatcher.Specified))
            { tmp = new MatchResult(true);
            }
            else
            { tmp = MatchResult.Fail;
            }
            }
          if(!tmp.Success)
          { return tmp;
          }
          bs = bs.Combine(tmp);
          if((term.SqlStmtSourceType.HasValue && SqlStmtSourceTypePropMatcher.Specified))
          {
            tmp = SqlStmtSourceTypePropMatcher.Matcher.MatchCompound(term.SqlStmtSourceType.Value);
                  } else
          { if((!term.SqlStmtSourceType.HasValue && !SqlStmtSourceTypePropMatcher.Specified))
            { tmp = new MatchResult(true);
            }
            else
            { tmp = MatchResult.Fail;
            }
            }
          if(!tmp.Success)
          { return tmp;
          }
          bs = bs.Combine(tmp);
          if((term.IsStoredProc.HasValue && IsStoredProcPropMatcher.Specified))
          {
            tmp = IsStoredProcPropMatcher.Matcher.MatchCompound(term.IsStoredProc.Value);
                  } else
          { if((!term.IsStoredProc.HasValue && !IsStoredProcPropMatcher.Specified))
            { tmp = new MatchResult(true);
            }
            else
            { tmp = MatchResult.Fail;
            }
            }
          if(!tmp.Success)
          { return tmp;
          }
          bs = bs.Combine(tmp);
          if((term.ResultSetType.HasValue && ResultSetTypePropMatcher.Specified))
          {
            tmp = ResultSetTypePropMatcher.Matcher.MatchCompound(term.ResultSetType.Value);
                  } else
          { if((!term.ResultSetType.HasValue && !ResultSetTypePropMatcher.Specified))
            { tmp = new MatchResult(true);
            }
            else
            { tmp = MatchResult.Fail;
            }
            }
          if(!tmp.Success)
          { return tmp;
          }
          bs = bs.Combine(tmp);
          // Binding lists are passed without a HasValue test; the sequence matcher starts at index
          // 0 and decides how to treat the list.
          tmp = ParameterBindingPropMatcher.Match(0, term.ParameterBinding);
          
          if(!tmp.Success)
          { return tmp;
          }
          bs = bs.Combine(tmp);
          // ResultBinding is checked last, so it runs only after every earlier property has
          // matched.
          tmp = ResultBindingPropMatcher.Match(0, term.ResultBinding);
          
          if(!tmp.Success)
          { return tmp;
          }
          bs = bs.Combine(tmp);
                  } else
        { bs = MatchResult.Fail;
        }
        // Holds either the combined success of all eight checks or Fail for a non-matching type.
        return bs;
        }
      
      /// <summary>
      /// Lazy iterator that yields one result per way the whole node can match, starting from
      /// currBs and threading each partial result into the next property's matcher.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult
        currBs, IMatchContext ctxt)
      {IMatchResult lastBs = currBs;
        
        // A compound of another type produces an empty sequence rather than a failed result.
        if((compound is DtsxSqlTaskData))
        { DtsxSqlTaskData term = (DtsxSqlTaskData)compound;
          
          IEnumerable<IMatchResult> spB, spA;
          // The presence rule matches Match, but a mismatch ends enumeration with yield break
          // instead of returning Fail.
          if((term.Connection.HasValue && ConnectionPropMatcher.Specified))
          {
            spA = ConnectionPropMatcher.Matcher.MultiMatchCompound(term.Connection.Value, lastBs, ctxt);
                  } else
          { if((!term.Connection.HasValue && !ConnectionPropMatcher.Specified))
            { spA = MatchResult.SingleElementSequence(lastBs);
            }
            else
            { yield break;
            }
            }
          // Each alternative for Connection is extended separately through the remaining
          // properties, so alternatives multiply: two for Connection and one for every other
          // property gives two results.
          foreach(IMatchResult u in spA)
          {
            // lastBs is reassigned before each nested matcher runs, so the matcher extends this
            // alternative rather than an earlier one.
            lastBs = u;
            // The presence check does not depend on u, so a mismatch here, or at any deeper level,
            // ends the whole enumeration on its first pass before anything is yielded.
            if((term.TimeOut.HasValue && TimeOutPropMatcher.Specified))
            {
              spB = TimeOutPropMatcher.Matcher.MultiMatchCompound(term.TimeOut.Value, lastBs, ctxt);
                          } else
            { if((!term.TimeOut.HasValue && !TimeOutPropMatcher.Specified))
              { spB = MatchResult.SingleElementSequence(lastBs);
              }
              else
              { yield break;
              }
              }
            foreach(IMatchResult v in spB)
            { IEnumerable<IMatchResult> spD, spC;
              lastBs = v;
              // Same pattern continues: the presence test, then a loop over the alternatives it
              // returns.
              if((term.SqlStatementSource.HasValue && SqlStatementSourcePropMatcher.Specified))
              {
                spC = SqlStatementSourcePropMatcher.Matcher.MultiMatchCompound(term.SqlStatementSource.Value, lastBs, ctxt);
                              } else
              { if((!term.SqlStatementSource.HasValue && !SqlStatementSourcePropMatcher.Specified))
                { spC = MatchResult.SingleElementSequence(lastBs);
                }
                else
                { yield break;
                }
                }
              foreach(IMatchResult w in spC)
              { IEnumerable<IMatchResult> spF, spE;
                lastBs = w;
                if((term.SqlStmtSourceType.HasValue && SqlStmtSourceTypePropMatcher.Specified))
                {
                  spE = SqlStmtSourceTypePropMatcher.Matcher.MultiMatchCompound(term.SqlStmtSourceType.Value, lastBs, ctxt);
                                } else
                { if((!term.SqlStmtSourceType.HasValue && !SqlStmtSourceTypePropMatcher.Specified))
                  { spE = MatchResult.SingleElementSequence(lastBs);
                  }
                  else
                  { yield break;
                  }
                  }
                foreach(IMatchResult x in spE)
                { lastBs = x;
                  if((term.IsStoredProc.HasValue && IsStoredProcPropMatcher.Specified))
                  {
                    spF = IsStoredProcPropMatcher.Matcher.MultiMatchCompound(term.IsStoredProc.Value, lastBs, ctxt);
                                      } else
                  { if((!term.IsStoredProc.HasValue && !IsStoredProcPropMatcher.Specified))
                    { spF = MatchResult.SingleElementSequence(lastBs);
                    }
                    else
                    { yield break;
                    }
                    }
                  foreach(IMatchResult z in spF)
                  { IEnumerable<IMatchResult> spI, spH;
                    lastBs = z;
                    if((term.ResultSetType.HasValue && ResultSetTypePropMatcher.Specified))
                    {
                      spH = ResultSetTypePropMatcher.Matcher.MultiMatchCompound(term.ResultSetType.Value, lastBs, ctxt);
                                        } else
                    { if((!term.ResultSetType.HasValue && !ResultSetTypePropMatcher.Specified))
                      { spH = MatchResult.SingleElementSequence(lastBs);
                      }
                      else
                      { yield break;
                      }
                      }
                    foreach(IMatchResult aa in spH)
                    { lastBs = aa;
                      // Sequence matchers take the running result and context and may yield
                      // several ways to match the binding list from index 0.
                      foreach(IMatchResult ab in ParameterBindingPropMatcher.MultiMatch(0, term.ParameterBinding, lastBs, ctxt))
                      { lastBs = ab;
                        // ResultBinding is matched innermost, so every result yielded has passed
                        // all eight property matchers.
                        foreach(IMatchResult ba in ResultBindingPropMatcher.MultiMatch(0, term.ResultBinding, lastBs, ctxt))
                        { lastBs = ba;
                          // Each yielded value is a complete match that includes the bindings from
                          // every level above it.
                          yield return lastBs;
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
      /// Emits a textual pattern of the form "(DtsxSqlTaskData _: ((@`_.Connection`
      /// :…)&amp;(@`_.TimeOut` :…)&amp;…))", with each property's matcher writing its own text in
      /// place of the dots.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      { builder.Append("(");
        builder.Append("DtsxSqlTaskData _");
        builder.Append(": (");
        builder.Append("(");
        // The `_.Connection` label refers to the "_" variable introduced in the header just above;
        // each property clause uses the same form.
        builder.Append("@`_.Connection` :");
        // Delegates to the option matcher so it can describe itself, whether or not it is
        // specified.
        ConnectionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.TimeOut` :");
        TimeOutPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.SqlStatementSource` :");
        SqlStatementSourcePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.SqlStmtSourceType` :");
        SqlStmtSourceTypePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.IsStoredProc` :");
        IsStoredProcPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.ResultSetType` :");
        ResultSetTypePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.ParameterBinding` :");
        // Sequence matchers append their own pattern text in the same way as the option matchers.
        ParameterBindingPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.ResultBinding` :");
        ResultBindingPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        // The two closing parentheses balance the "(" opening the header and the "(" opening the
        // property list.
        builder.Append(")");
        builder.Append(")");
      }
    }
  }
}
