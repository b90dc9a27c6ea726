/*
 * Matches Db2 SQL syntax-tree nodes (date and decimal format options, date-time expressions and
 * DELETE statements) against patterns built from child matchers for their properties. Each matcher
 * first checks the node's runtime type, then hands each property to its own matcher in a fixed
 * order and merges the results. Match gives one combined result and stops at the first property
 * that fails. MultiMatchCompound lazily lists every binding state, passing the state produced by
 * one property into the next one's matcher. GenerateMatchinePattern writes a text form of the same
 * pattern into a shared StringBuilder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor: BaseMatcherProcessor
	{
public partial class Db2DateFormatOptionMatcher: BaseTypeMatcher
{
  /// <summary>
  /// Writes "(Db2DateFormatOption _: ((@`_.Name` :" followed by the Name matcher's own pattern and
  /// three closing parentheses, so the Name matcher must already be set before this runs.
  /// </summary>
  public override void GenerateMatchinePattern(StringBuilder builder)
  {
    builder.Append("(");
    builder.Append("Db2DateFormatOption _");
    builder.Append(": (");
    builder.Append("(");
    builder.Append("@`_.Name` :");
    this.NamePropMatcher.GenerateMatchinePattern(builder);
    builder.Append(")");
    builder.Append(")");
    builder.Append(")");
	}

}

/// <summary>
/// Matches a Db2DateStyleOption node by passing its Name to a single child matcher; any other node
/// type fails.
/// </summary>
public class Db2DateStyleOptionMatcher: BaseTypeMatcher
{
  /// <summary>
  /// Set only by the constructor, and used by Match, MultiMatchCompound and
  /// GenerateMatchinePattern.
  /// </summary>
  private IMatcher NamePropMatcher;

  public Db2DateStyleOptionMatcher(IMatcher NamePropMatcher)
  {
    this.NamePropMatcher = NamePropMatcher;
  }

  /// <summary>
  /// The result is a success only if the node is a Db2DateStyleOption and the Name matcher accepts
  /// comp.Name as a compound.
  /// </summary>
  public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
  {
    if (compound is Db2DateStyleOption)
    {
      var comp = (Db2DateStyleOption)(compound);
      // Begins with an empty success so that Combine has something to merge the Name result into.
      IMatchResult result = new MatchResult(true);
      var matchResult = this.NamePropMatcher.MatchCompound(comp.Name);
      
      if(!matchResult.Success)
      {
        // The failing child result is returned as it is, not swapped for MatchResult.Fail, so
        // whatever it carries reaches the caller.
        return matchResult;
      }
      result = result.Combine(matchResult);
      
      return result;
    }
    else
    {
      // A node of the wrong type gives the shared Fail value in Match, but gives an empty sequence
      // in MultiMatchCompound.
      return MatchResult.Fail;
    }
  }

  /// <summary>
  /// Lazily yields one binding state for each way the Name matcher can match, each starting from
  /// currBs. A node of the wrong type yields nothing.
  /// </summary>
  public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
  {
    var insideBs = currBs;
    if (compound is Db2DateStyleOption)
    {
      var comp = (Db2DateStyleOption)(compound);
      
      // Only one property is involved, so every state from the Name matcher is passed on unchanged
      // and in the order the Name matcher gives them.
      foreach(var Name in this.NamePropMatcher.MultiMatchCompound(comp.Name, insideBs, ctxt))
      {
        insideBs = Name;
        
        
        yield return insideBs;
      }
    }
  }

  /// <summary>
  /// Produces the same bracket layout as the other single-property matchers here, with only the
  /// type name changed.
  /// </summary>
  public override void GenerateMatchinePattern(StringBuilder builder)
  {
    builder.Append("(");
    builder.Append("Db2DateStyleOption _");
    builder.Append(": (");
    builder.Append("(");
    builder.Append("@`_.Name` :");
    this.NamePropMatcher.GenerateMatchinePattern(builder);
    builder.Append(")");
    builder.Append(")");
    builder.Append(")");
	}

}

/// <summary>
/// Follows the same single-property scheme, matching the Name of a Db2DateTimeDelimOption node.
/// </summary>
public class Db2DateTimeDelimOptionMatcher: BaseTypeMatcher
{
  private IMatcher NamePropMatcher;

  public Db2DateTimeDelimOptionMatcher(IMatcher NamePropMatcher)
  {
    this.NamePropMatcher = NamePropMatcher;
  }

  public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
  {
    if (compound is Db2DateTimeDelimOption)
    {
      var comp = (Db2DateTimeDelimOption)(compound);
      IMatchResult result = new MatchResult(true);
      var matchResult = this.NamePropMatcher.MatchCompound(comp.Name);
      
      if(!matchResult.Success)
      {
        return matchResult;
      }
      result = result.Combine(matchResult);
      
      return result;
    }
    else
    {
      return MatchResult.Fail;
    }
  }

  public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
  {
    var insideBs = currBs;
    if (compound is Db2DateTimeDelimOption)
    {
      var comp = (Db2DateTimeDelimOption)(compound);
      
      foreach(var Name in this.NamePropMatcher.MultiMatchCompound(comp.Name, insideBs, ctxt))
      {
        insideBs = Name;
        
        
        yield return insideBs;
      }
    }
  }

  public override void GenerateMatchinePattern(StringBuilder builder)
  {
    builder.Append("(");
    builder.Append("Db2DateTimeDelimOption _");
    builder.Append(": (");
    builder.Append("(");
    builder.Append("@`_.Name` :");
    this.NamePropMatcher.GenerateMatchinePattern(builder);
    builder.Append(")");
    builder.Append(")");
    builder.Append(")");
	}

}

/// <summary>
/// Matches a Db2DateTimeExpression through its DateTime property, which is handed to the child
/// matcher as a compound.
/// </summary>
public class Db2DateTimeExpressionMatcher: BaseTypeMatcher
{
  private IMatcher DateTimePropMatcher;

  public Db2DateTimeExpressionMatcher(IMatcher DateTimePropMatcher)
  {
    this.DateTimePropMatcher = DateTimePropMatcher;
  }

  public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
  {
    if (compound is Db2DateTimeExpression)
    {
      var comp = (Db2DateTimeExpression)(compound);
      IMatchResult result = new MatchResult(true);
      var matchResult = this.DateTimePropMatcher.MatchCompound(comp.DateTime);
      
      if(!matchResult.Success)
      {
        return matchResult;
      }
      result = result.Combine(matchResult);
      
      return result;
    }
    else
    {
      return MatchResult.Fail;
    }
  }

  public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
  {
    var insideBs = currBs;
    if (compound is Db2DateTimeExpression)
    {
      var comp = (Db2DateTimeExpression)(compound);
      
      // Inside this loop the local named DateTime hides the System.DateTime type name, so any use
      // of that type in the loop body would need the full name.
      foreach(var DateTime in this.DateTimePropMatcher.MultiMatchCompound(comp.DateTime, insideBs, ctxt))
      {
        insideBs = DateTime;
        
        
        yield return insideBs;
      }
    }
  }

  public override void GenerateMatchinePattern(StringBuilder builder)
  {
    builder.Append("(");
    builder.Append("Db2DateTimeExpression _");
    builder.Append(": (");
    builder.Append("(");
    // The property path written here is _.DateTime, which matches the property read in Match.
    builder.Append("@`_.DateTime` :");
    this.DateTimePropMatcher.GenerateMatchinePattern(builder);
    builder.Append(")");
    builder.Append(")");
    builder.Append(")");
	}

}

/// <summary>
/// Same single-property scheme for Db2DecimalCharacterOption, matching on its Name.
/// </summary>
public class Db2DecimalCharacterOptionMatcher: BaseTypeMatcher
{
  private IMatcher NamePropMatcher;

  public Db2DecimalCharacterOptionMatcher(IMatcher NamePropMatcher)
  {
    this.NamePropMatcher = NamePropMatcher;
  }

  public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
  {
    if (compound is Db2DecimalCharacterOption)
    {
      var comp = (Db2DecimalCharacterOption)(compound);
      IMatchResult result = new MatchResult(true);
      var matchResult = this.NamePropMatcher.MatchCompound(comp.Name);
      
      if(!matchResult.Success)
      {
        return matchResult;
      }
      result = result.Combine(matchResult);
      
      return result;
    }
    else
    {
      return MatchResult.Fail;
    }
  }

  public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
  {
    var insideBs = currBs;
    if (compound is Db2DecimalCharacterOption)
    {
      var comp = (Db2DecimalCharacterOption)(compound);
      
      foreach(var Name in this.NamePropMatcher.MultiMatchCompound(comp.Name, insideBs, ctxt))
      {
        insideBs = Name;
        
        
        yield return insideBs;
      }
    }
  }

  public override void GenerateMatchinePattern(StringBuilder builder)
  {
    builder.Append("(");
    builder.Append("Db2DecimalCharacterOption _");
    builder.Append(": (");
    builder.Append("(");
    builder.Append("@`_.Name` :");
    this.NamePropMatcher.GenerateMatchinePattern(builder);
    builder.Append(")");
    builder.Append(")");
    builder.Append(")");
	}

}

/// <summary>
/// Same single-property scheme for Db2DecimalDelimOption, matching on its Name.
/// </summary>
public class Db2DecimalDelimOptionMatcher: BaseTypeMatcher
{
  private IMatcher NamePropMatcher;

  public Db2DecimalDelimOptionMatcher(IMatcher NamePropMatcher)
  {
    this.NamePropMatcher = NamePropMatcher;
  }

  public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
  {
    if (compound is Db2DecimalDelimOption)
    {
      var comp = (Db2DecimalDelimOption)(compound);
      IMatchResult result = new MatchResult(true);
      var matchResult = this.NamePropMatcher.MatchCompound(comp.Name);
      
      if(!matchResult.Success)
      {
        return matchResult;
      }
      result = result.Combine(matchResult);
      
      return result;
    }
    else
    {
      return MatchResult.Fail;
    }
  }

  public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
  {
    var insideBs = currBs;
    if (compound is Db2DecimalDelimOption)
    {
      var comp = (Db2DecimalDelimOption)(compound);
      
      foreach(var Name in this.NamePropMatcher.MultiMatchCompound(comp.Name, insideBs, ctxt))
      {
        insideBs = Name;
        
        
        yield return insideBs;
      }
    }
  }

  public override void GenerateMatchinePattern(StringBuilder builder)
  {
    builder.Append("(");
    builder.Append("Db2DecimalDelimOption _");
    builder.Append(": (");
    builder.Append("(");
    builder.Append("@`_.Name` :");
    this.NamePropMatcher.GenerateMatchinePattern(builder);
    builder.Append(")");
    builder.Append(")");
    builder.Append(")");
	}

}

/// <summary>
/// Matches a Db2DecPlusBlankOption through its Value property, which is matched as an atom and not
/// as a compound node.
/// </summary>
public class Db2DecPlusBlankOptionMatcher: BaseTypeMatcher
{
  private IMatcher ValuePropMatcher;

  public Db2DecPlusBlankOptionMatcher(IMatcher ValuePropMatcher)
  {
    this.ValuePropMatcher = ValuePropMatcher;
  }

  public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
  {
    if (compound is Db2DecPlusBlankOption)
    {
      var comp = (Db2DecPlusBlankOption)(compound);
      IMatchResult result = new MatchResult(true);
      // MatchAtom is used because Value is checked as a leaf value. Using MatchCompound here would
      // test the wrong kind of input.
      var matchResult = this.ValuePropMatcher.MatchAtom(comp.Value);
      
      if(!matchResult.Success)
      {
        return matchResult;
      }
      result = result.Combine(matchResult);
      
      return result;
    }
    else
    {
      return MatchResult.Fail;
    }
  }

  public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
  {
    var insideBs = currBs;
    if (compound is Db2DecPlusBlankOption)
    {
      var comp = (Db2DecPlusBlankOption)(compound);
      
      // The atom counterpart of the multi-match loop, which threads each state from matching Value
      // to the caller.
      foreach(var Value in this.ValuePropMatcher.MultiMatchAtom(comp.Value, insideBs, ctxt))
      {
        insideBs = Value;
        
        
        yield return insideBs;
      }
    }
  }

  public override void GenerateMatchinePattern(StringBuilder builder)
  {
    builder.Append("(");
    builder.Append("Db2DecPlusBlankOption _");
    builder.Append(": (");
    builder.Append("(");
    builder.Append("@`_.Value` :");
    this.ValuePropMatcher.GenerateMatchinePattern(builder);
    builder.Append(")");
    builder.Append(")");
    builder.Append(")");
	}

}

/// <summary>
/// Matches a Db2DeleteStatement against seven property matchers. Six of them are OptionMatcher
/// wrappers for properties that may be absent, and one is a sequence matcher for the list of update
/// options.
/// </summary>
public class Db2DeleteStatementMatcher: BaseTypeMatcher
{
  /// <summary>
  /// For each OptionMatcher, Specified says whether the pattern expects the property to be present,
  /// and Matcher is the inner matcher used when it is.
  /// </summary>
  private OptionMatcher FromClausePropMatcher;
  private OptionMatcher CorrelationClausePropMatcher;
  private OptionMatcher IncludeColumnsPropMatcher;
  private OptionMatcher AssignmentClausePropMatcher;
  private OptionMatcher WherePropMatcher;
  /// <summary>
  /// Matches the UpdateOptions sequence as a whole, starting at position 0.
  /// </summary>
  private ISeqMatcher<Miberia.AnsiSql.AST.SqlUpdateOption> UpdateOptionsPropMatcher;
  private OptionMatcher UsingPropMatcher;

  public Db2DeleteStatementMatcher(OptionMatcher FromClausePropMatcher, OptionMatcher CorrelationClausePropMatcher, OptionMatcher IncludeColumnsPropMatcher, OptionMatcher AssignmentClausePropMatcher, OptionMatcher WherePropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlUpdateOption> UpdateOptionsPropMatcher, OptionMatcher UsingPropMatcher)
  {
    this.FromClausePropMatcher = FromClausePropMatcher;
    this.CorrelationClausePropMatcher = CorrelationClausePropMatcher;
    this.IncludeColumnsPropMatcher = IncludeColumnsPropMatcher;
    this.AssignmentClausePropMatcher = AssignmentClausePropMatcher;
    this.WherePropMatcher = WherePropMatcher;
    this.UpdateOptionsPropMatcher = UpdateOptionsPropMatcher;
    this.UsingPropMatcher = UsingPropMatcher;
  }

  /// <summary>
  /// Properties are checked in this order: FromClause, CorrelationClause, IncludeColumns,
  /// AssignmentClause, Where, UpdateOptions, Using. The first failure is returned at once, and
  /// later properties are not looked at.
  /// </summary>
  public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
  {
    if (compound is Db2DeleteStatement)
    {
      var comp = (Db2DeleteStatement)(compound);
      IMatchResult result = new MatchResult(true);
      IMatchResult matchResult;
      // The three-way rule used for every optional property is this. If the value is present and
      // the pattern specifies it, the inner matcher decides. If both are absent, it succeeds with
      // nothing bound. If only one side has it, it fails. For example, a statement with no FROM
      // clause fails against a pattern that specifies one.
      if(comp.FromClause.HasValue && this.FromClausePropMatcher.Specified)
      {
        matchResult = this.FromClausePropMatcher.Matcher.MatchCompound(comp.FromClause.Value);
      }
      else if(!comp.FromClause.HasValue && !this.FromClausePropMatcher.Specified)
      {
        matchResult = new MatchResult(true);
      }
      else
      {
        matchResult = MatchResult.Fail;
      }
      if(!matchResult.Success)
      {
        return matchResult;
      }
      result = result.Combine(matchResult);
      
      if(comp.CorrelationClause.HasValue && this.CorrelationClausePropMatcher.Specified)
      {
        matchResult = this.CorrelationClausePropMatcher.Matcher.MatchCompound(comp.CorrelationClause.Value);
      }
      else if(!comp.CorrelationClause.HasValue && !this.CorrelationClausePropMatcher.Specified)
      {
        matchResult = new MatchResult(true);
      }
      else
      {
        matchResult = MatchResult.Fail;
      }
      if(!matchResult.Success)
      {
        return matchResult;
      }
      result = result.Combine(matchResult);
      
      if(comp.IncludeColumns.HasValue && this.IncludeColumnsPropMatcher.Specified)
      {
        matchResult = this.IncludeColumnsPropMatcher.Matcher.MatchCompound(comp.IncludeColumns.Value);
      }
      else if(!comp.IncludeColumns.HasValue && !this.IncludeColumnsPropMatcher.Specified)
      {
        matchResult = new MatchResult(true);
      }
      else
      {
        matchResult = MatchResult.Fail;
      }
      if(!matchResult.Success)
      {
        return matchResult;
      }
      result = result.Combine(matchResult);
      
      if(comp.AssignmentClause.HasValue && this.AssignmentClausePropMatcher.Specified)
      {
        matchResult = this.AssignmentClausePropMatcher.Matcher.MatchCompound(comp.AssignmentClause.Value);
      }
      else if(!comp.AssignmentClause.HasValue && !this.AssignmentClausePropMatcher.Specified)
      {
        matchResult = new MatchResult(true);
      }
      else
      {
        matchResult = MatchResult.Fail;
      }
      if(!matchResult.Success)
      {
        return matchResult;
      }
      result = result.Combine(matchResult);
      
      // Where is read through the SqlDelete base type. The same applies to Using below.
      var where = ((Miberia.AnsiSql.AST.SqlDelete)comp).Where;
      if(where.HasValue && this.WherePropMatcher.Specified)
      {
        matchResult = this.WherePropMatcher.Matcher.MatchCompound(where.Value);
      }
      else if(!where.HasValue && !this.WherePropMatcher.Specified)
      {
        matchResult = new MatchResult(true);
      }
      else
      {
        matchResult = MatchResult.Fail;
      }
      if(!matchResult.Success)
      {
        return matchResult;
      }
      result = result.Combine(matchResult);
      
      // The sequence matcher gets the whole UpdateOptions list with a start index of 0, so the
      // match covers the list from its first element.
      matchResult = this.UpdateOptionsPropMatcher.Match(0, comp.UpdateOptions);
      if(!matchResult.Success)
      {
        return matchResult;
      }
      result = result.Combine(matchResult);
      
      var usingClause = ((Miberia.AnsiSql.AST.SqlDelete)comp).Using;
      if(usingClause.HasValue && this.UsingPropMatcher.Specified)
      {
        matchResult = this.UsingPropMatcher.Matcher.MatchCompound(usingClause.Value);
      }
      else if(!usingClause.HasValue && !this.UsingPropMatcher.Specified)
      {
        matchResult = new MatchResult(true);
      }
      else
      {
        matchResult = MatchResult.Fail;
      }
      if(!matchResult.Success)
      {
        return matchResult;
      }
      result = result.Combine(matchResult);
      
      return result;
    }
    else
    {
      return MatchResult.Fail;
    }
  }

  /// <summary>
  /// Builds nested loops in the same property order as Match. Each level matches one property
  /// starting from the state the outer level produced, so every combination of alternatives is
  /// yielded, depth first.
  /// </summary>
  public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
  {
    var insideBs = currBs;
    if (compound is Db2DeleteStatement)
    {
      var comp = (Db2DeleteStatement)(compound);
      IEnumerable<IMatchResult> FromClause;
      if(comp.FromClause.HasValue && this.FromClausePropMatcher.Specified)
      {
        FromClause = this.FromClausePropMatcher.Matcher.MultiMatchCompound(comp.FromClause.Value, insideBs, ctxt);
      }
      else if(!comp.FromClause.HasValue && !this.FromClausePropMatcher.Specified)
      {
        // An absent property that the pattern leaves out adds no alternatives. It passes the
        // current state on as a single element, so the nested loops keep running.
        FromClause = MatchResult.SingleElementSequence(insideBs);
      }
      else
      {
        // A present/absent mismatch here ends the whole enumeration, so nothing is yielded for
        // this node.
        yield break;
      }
      
      foreach(var FromClauseItem in FromClause)
      {
        insideBs = FromClauseItem;
        IEnumerable<IMatchResult> CorrelationClause;
        if(comp.CorrelationClause.HasValue && this.CorrelationClausePropMatcher.Specified)
        {
          CorrelationClause = this.CorrelationClausePropMatcher.Matcher.MultiMatchCompound(comp.CorrelationClause.Value, insideBs, ctxt);
        }
        else if(!comp.CorrelationClause.HasValue && !this.CorrelationClausePropMatcher.Specified)
        {
          CorrelationClause = MatchResult.SingleElementSequence(insideBs);
        }
        else
        {
          // This break leaves the FromClause loop. No code follows that loop, so it ends the
          // enumeration, the same as yield break.
          break;
        }
        
        foreach(var CorrelationClauseItem in CorrelationClause)
        {
          insideBs = CorrelationClauseItem;
          IEnumerable<IMatchResult> IncludeColumns;
          if(comp.IncludeColumns.HasValue && this.IncludeColumnsPropMatcher.Specified)
          {
            IncludeColumns = this.IncludeColumnsPropMatcher.Matcher.MultiMatchCompound(comp.IncludeColumns.Value, insideBs, ctxt);
          }
          else if(!comp.IncludeColumns.HasValue && !this.IncludeColumnsPropMatcher.Specified)
          {
            IncludeColumns = MatchResult.SingleElementSequence(insideBs);
          }
          else
          {
            yield break;
          }
          
          foreach(var IncludeColumnsItem in IncludeColumns)
          {
            insideBs = IncludeColumnsItem;
            IEnumerable<IMatchResult> AssignmentClause;
            if(comp.AssignmentClause.HasValue && this.AssignmentClausePropMatcher.Specified)
            {
              AssignmentClause = this.AssignmentClausePropMatcher.Matcher.MultiMatchCompound(comp.AssignmentClause.Value, insideBs, ctxt);
            }
            else if(!comp.AssignmentClause.HasValue && !this.AssignmentClausePropMatcher.Specified)
            {
              AssignmentClause = MatchResult.SingleElementSequence(insideBs);
            }
            else
            {
              yield break;
            }
            
            foreach(var AssignmentClauseItem in AssignmentClause)
            {
              insideBs = AssignmentClauseItem;
              IEnumerable<IMatchResult> Where;
              // This reads comp.Where directly, where Match reads it through the SqlDelete cast.
              var whereClause = comp.Where;
              if(whereClause.HasValue && this.WherePropMatcher.Specified)
              {
                Where = this.WherePropMatcher.Matcher.MultiMatchCompound(whereClause.Value, insideBs, ctxt);
              }
              else if(!whereClause.HasValue && !this.WherePropMatcher.Specified)
              {
                Where = MatchResult.SingleElementSequence(insideBs);
              }
              else
              {
                yield break;
              }
              
              foreach(var WhereItem in Where)
              {
                insideBs = WhereItem;
                
                // Each state the sequence matcher yields for UpdateOptions becomes the starting
                // state for matching Using.
                foreach(var UpdateOptionsItem in this.UpdateOptionsPropMatcher.MultiMatch(0, comp.UpdateOptions, insideBs, ctxt))
                {
                  insideBs = UpdateOptionsItem;
                  IEnumerable<IMatchResult> Using;
                  // Using is read again for each UpdateOptions state, inside the loop, rather than
                  // once before the loops.
                  var usingClause = ((Miberia.AnsiSql.AST.SqlDelete)comp).Using;
                  if(usingClause.HasValue && this.UsingPropMatcher.Specified)
                  {
                    Using = this.UsingPropMatcher.Matcher.MultiMatchCompound(usingClause.Value, insideBs, ctxt);
                  }
                  else if(!usingClause.HasValue && !this.UsingPropMatcher.Specified)
                  {
                    Using = MatchResult.SingleElementSequence(insideBs);
                  }
                  else
                  {
                    // A mismatch at this depth also ends the enumeration, even if earlier
                    // alternatives could still be tried.
                    yield break;
                  }
                  
                  foreach(var UsingItem in Using)
                  {
                    insideBs = UsingItem;
                    
                    
                    // Only states that made it through all seven properties are yielded, so each
                    // yielded state contains the bindings from every level.
                    yield return insideBs;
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
  /// Writes the seven property patterns in the same order as Match, each in the form "(@`_.Prop`
  /// :&lt;child&gt;)", joined by "&amp;" and wrapped as "(Db2DeleteStatement _: (...))".
  /// </summary>
  public override void GenerateMatchinePattern(StringBuilder builder)
  {
    builder.Append("(");
    builder.Append("Db2DeleteStatement _");
    builder.Append(": (");
    builder.Append("(");
    builder.Append("@`_.FromClause` :");
    this.FromClausePropMatcher.GenerateMatchinePattern(builder);
    builder.Append(")");
    // "&" separates the property clauses, so a pattern with n properties has n-1 separators, which
    // here is six.
    builder.Append("&");
    builder.Append("(");
    builder.Append("@`_.CorrelationClause` :");
    this.CorrelationClausePropMatcher.GenerateMatchinePattern(builder);
    builder.Append(")");
    builder.Append("&");
    builder.Append("(");
    builder.Append("@`_.IncludeColumns` :");
    this.IncludeColumnsPropMatcher.GenerateMatchinePattern(builder);
    builder.Append(")");
    builder.Append("&");
    builder.Append("(");
    builder.Append("@`_.AssignmentClause` :");
    this.AssignmentClausePropMatcher.GenerateMatchinePattern(builder);
    builder.Append(")");
    builder.Append("&");
    builder.Append("(");
    builder.Append("@`_.Where` :");
    this.WherePropMatcher.GenerateMatchinePattern(builder);
    builder.Append(")");
    builder.Append("&");
    builder.Append("(");
    builder.Append("@`_.UpdateOptions` :");
    // The sequence matcher writes its own pattern text here, the same way the OptionMatcher
    // wrappers do above.
    this.UpdateOptionsPropMatcher.GenerateMatchinePattern(builder);
    builder.Append(")");
    builder.Append("&");
    builder.Append("(");
    builder.Append("@`_.Using` :");
    this.UsingPropMatcher.GenerateMatchinePattern(builder);
    builder.Append(")");
    builder.Append(")");
    builder.Append(")");
	}

}

public partial class Db2DelimiterOptionMatcher: BaseTypeMatcher
{
  /// <summary>
  /// Holds the matcher for the Name property, and is set only through the constructor below.
  /// </summary>
  private IMatcher NamePropMatcher;

  /// <summary>
  /// Stores the supplied Name matcher as given.
  /// </summary>
  public Db2DelimiterOptionMatcher(IMatcher NamePropMatcher)
  {
    this.NamePropMatcher = NamePropMatcher;
  }
}
	}
}
