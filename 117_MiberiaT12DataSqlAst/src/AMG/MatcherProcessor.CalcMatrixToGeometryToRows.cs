/*
 * Matches SQL syntax-tree nodes of several Td* types against sub-matchers for their properties and
 * writes each matcher out as pattern text. Each nested matcher first checks the runtime type of
 * the ICompound, then passes the node's properties, in a fixed order, to the sub-matchers given to
 * its constructor. Match stops at the first failing property or returns all property results
 * combined. MultiMatchCompound lazily yields every way the properties can match, handing each
 * partial result to the next property's matcher so later properties see earlier bindings. Nullable
 * properties go through an OptionMatcher, and GenerateMatchinePattern writes the same property
 * structure by recursing into each sub-matcher.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;


namespace Miberia.T12Data.Sql.Ast.AMG
{
  public abstract partial class MatcherProcessor: Zenletia.Common.Tools.Matching.BaseMatcherProcessor
  {
    public partial class TdCalcMatrixMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
      /// <summary>
      /// Writes the TdCalcMatrix pattern: the type name bound to _, then one parenthesised
      /// @`_.Prop` : clause per property, joined by &amp;, in the order SysfnlibDot, OnOption,
      /// HashBy, LocalOrder, UsingPhase, CalcType, Output, NullHandling, AsClause. Each sub-matcher
      /// appends its own text into the same builder between the clause prefix and its closing
      /// parenthesis, so the calls must stay in this order for the text to nest correctly.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdCalcMatrix _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.SysfnlibDot` :");
        SysfnlibDotPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.OnOption` :");
        OnOptionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.HashBy` :");
        HashByPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.LocalOrder` :");
        LocalOrderPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.UsingPhase` :");
        UsingPhasePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.CalcType` :");
        CalcTypePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Output` :");
        OutputPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.NullHandling` :");
        NullHandlingPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.AsClause` :");
        AsClausePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        // The first parenthesis closes the group opened by ": (", the second closes the one opened
        // at the start; without either the pattern text is left unbalanced.
        builder.Append(")");
        builder.Append(")");
      }
    }
    
    /// <summary>
    /// Matches TdCalcType nodes on their single QuotedString property, delegating all value checks
    /// to the injected sub-matcher.
    /// </summary>
    public class TdCalcTypeMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
      /// <summary>
      /// Sub-matcher for QuotedString, assigned once in the constructor and used by Match,
      /// MultiMatchCompound and GenerateMatchinePattern alike.
      /// </summary>
      private Zenletia.Common.Tools.Matching.IMatcher QuotedStringPropMatcher;
      
      public TdCalcTypeMatcher(Zenletia.Common.Tools.Matching.IMatcher QuotedStringPropMatcher)
      {
        this.QuotedStringPropMatcher = QuotedStringPropMatcher;
      }
      
      /// <summary>
      /// Gives a single result: Fail for any node that is not a TdCalcType, otherwise the
      /// QuotedString sub-matcher's outcome combined onto an empty success.
      /// </summary>
      public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
      {
        if ((compound is TdCalcType))
        {
          TdCalcType l = ((TdCalcType)(compound));
          // Starting from an empty successful result lets each property result be folded in with
          // Combine, the same way the matchers with several properties build up their result.
          Zenletia.Common.Tools.Matching.IMatchResult res = new Zenletia.Common.Tools.Matching.MatchResult(true);
          Zenletia.Common.Tools.Matching.IMatchResult r;
          // QuotedString is passed to MatchAtom rather than MatchCompound, as the property is a
          // plain value handed straight to the sub-matcher.
          r = this.QuotedStringPropMatcher.MatchAtom(l.QuotedString);
          // A failed property result is returned as it is instead of MatchResult.Fail, so the
          // caller gets that property's own failure result.
          if ((r.Success == false))
          {
            return r;
          }
          res = res.Combine(r);
          return res;
        }
        else
        {
          // A node of another type fails at once, and the sub-matcher is never consulted.
          return Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
      }
      
      /// <summary>
      /// Yields, lazily, each result the QuotedString sub-matcher produces when started from
      /// currBs; a node of another type gives an empty sequence rather than a failure result, so
      /// callers test for "no results" instead of Success.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
      {
        Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
        if ((compound is TdCalcType))
        {
          TdCalcType l = ((TdCalcType)(compound));
          foreach (Zenletia.Common.Tools.Matching.IMatchResult _res in this.QuotedStringPropMatcher.MultiMatchAtom(l.QuotedString, res, ctxt))
          {
            // res holds the latest binding; here it only forwards each sub-result, but in the
            // matchers with several properties the same variable carries bindings from one
            // property into the next.
            res = _res;
            yield return res;
          }
        }
      }
      
      /// <summary>
      /// For a sub-pattern P this writes "(TdCalcType _: ((@`_.QuotedString` :P)))": the type test,
      /// then one property clause.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdCalcType _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.QuotedString` :");
        QuotedStringPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    
    /// <summary>
    /// Matches TdCharacterFunction nodes by handing their Arguments list of SqlExpr to a sequence
    /// matcher.
    /// </summary>
    public class TdCharacterFunctionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
      /// <summary>
      /// A sequence matcher rather than an IMatcher because Arguments is a list; its Match and
      /// MultiMatch calls take a start index as well as the list.
      /// </summary>
      private Zenletia.Common.Tools.Matching.ISeqMatcher<SqlExpr> ArgumentsPropMatcher;
      
      public TdCharacterFunctionMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SqlExpr> ArgumentsPropMatcher)
      {
        this.ArgumentsPropMatcher = ArgumentsPropMatcher;
      }
      
      public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
      {
        if ((compound is TdCharacterFunction))
        {
          TdCharacterFunction l = ((TdCharacterFunction)(compound));
          Zenletia.Common.Tools.Matching.IMatchResult res = new Zenletia.Common.Tools.Matching.MatchResult(true);
          Zenletia.Common.Tools.Matching.IMatchResult r;
          // Index 0 makes the sequence matcher examine Arguments from its first element; its
          // result, success or failure, decides the whole match, since this is the only property.
          r = this.ArgumentsPropMatcher.Match(0, l.Arguments);
          if ((r.Success == false))
          {
            return r;
          }
          res = res.Combine(r);
          return res;
        }
        else
        {
          return Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
      }
      
      public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
      {
        Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
        if ((compound is TdCharacterFunction))
        {
          TdCharacterFunction l = ((TdCharacterFunction)(compound));
          // Every result the sequence matcher finds for the list from index 0, starting with
          // currBs's bindings, is passed on unchanged and in the order produced.
          foreach (Zenletia.Common.Tools.Matching.IMatchResult _res in this.ArgumentsPropMatcher.MultiMatch(0, l.Arguments, res, ctxt))
          {
            res = _res;
            yield return res;
          }
        }
      }
      
      /// <summary>
      /// Writes "(TdCharacterFunction _: ((@`_.Arguments` :S)))" where S is whatever the sequence
      /// matcher appends for the argument list.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdCharacterFunction _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Arguments` :");
        ArgumentsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    
    /// <summary>
    /// Matches TdColumnNameDataType nodes on a required ColumnName and the optional DataType and
    /// CharacterSet, checked in that order.
    /// </summary>
    public class TdColumnNameDataTypeMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
      private Zenletia.Common.Tools.Matching.IMatcher ColumnNamePropMatcher;
      
      /// <summary>
      /// An OptionMatcher pairs a Specified flag with an inner Matcher; DataType and CharacterSet
      /// use it because the node exposes them as nullable values with HasValue.
      /// </summary>
      private Zenletia.Common.Tools.Matching.OptionMatcher DataTypePropMatcher;
      
      private Zenletia.Common.Tools.Matching.OptionMatcher CharacterSetPropMatcher;
      
      public TdColumnNameDataTypeMatcher(Zenletia.Common.Tools.Matching.IMatcher ColumnNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DataTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher CharacterSetPropMatcher)
      {
        this.ColumnNamePropMatcher = ColumnNamePropMatcher;
        this.DataTypePropMatcher = DataTypePropMatcher;
        this.CharacterSetPropMatcher = CharacterSetPropMatcher;
      }
      
      public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
      {
        if ((compound is TdColumnNameDataType))
        {
          TdColumnNameDataType l = ((TdColumnNameDataType)(compound));
          Zenletia.Common.Tools.Matching.IMatchResult res = new Zenletia.Common.Tools.Matching.MatchResult(true);
          Zenletia.Common.Tools.Matching.IMatchResult r;
          // ColumnName is required: it goes straight to its matcher, and a failure there returns
          // before either optional property is looked at.
          r = this.ColumnNamePropMatcher.MatchCompound(l.ColumnName);
          if ((r.Success == false))
          {
            return r;
          }
          res = res.Combine(r);
          // Optional-property rule: node value present and pattern Specified delegates to the
          // inner Matcher with the unwrapped Value; both absent succeeds with no bindings; one
          // without the other fails. For example, a column with no DataType against a pattern that
          // specifies one fails here.
          if (((l.DataType.HasValue == true) 
                      && (this.DataTypePropMatcher.Specified == true)))
          {
            r = this.DataTypePropMatcher.Matcher.MatchCompound(l.DataType.Value);
          }
          else
          {
            if (((l.DataType.HasValue == false) 
                        && (this.DataTypePropMatcher.Specified == false)))
            {
              r = new Zenletia.Common.Tools.Matching.MatchResult(true);
            }
            else
            {
              r = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
          }
          if ((r.Success == false))
          {
            return r;
          }
          res = res.Combine(r);
          // CharacterSet follows the same presence rule as DataType, checked independently, so
          // both optional properties must agree with the pattern for the node to match.
          if (((l.CharacterSet.HasValue == true) 
                      && (this.CharacterSetPropMatcher.Specified == true)))
          {
            r = this.CharacterSetPropMatcher.Matcher.MatchCompound(l.CharacterSet.Value);
          }
          else
          {
            if (((l.CharacterSet.HasValue == false) 
                        && (this.CharacterSetPropMatcher.Specified == false)))
            {
              r = new Zenletia.Common.Tools.Matching.MatchResult(true);
            }
            else
            {
              r = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
          }
          if ((r.Success == false))
          {
            return r;
          }
          res = res.Combine(r);
          return res;
        }
        else
        {
          return Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
      }
      
      /// <summary>
      /// The nested loops form a cross product: for each ColumnName result, every DataType result
      /// started from it, then every CharacterSet result started from that one, so each yielded
      /// result carries bindings of all three properties.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
      {
        Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
        if ((compound is TdColumnNameDataType))
        {
          TdColumnNameDataType l = ((TdColumnNameDataType)(compound));
          foreach (Zenletia.Common.Tools.Matching.IMatchResult _res in this.ColumnNamePropMatcher.MultiMatchCompound(l.ColumnName, res, ctxt))
          {
            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> _res2;
            res = _res;
            if (((l.DataType.HasValue == true) 
                        && (this.DataTypePropMatcher.Specified == true)))
            {
              _res2 = this.DataTypePropMatcher.Matcher.MultiMatchCompound(l.DataType.Value, res, ctxt);
            }
            else
            {
              if (((l.DataType.HasValue == false) 
                          && (this.DataTypePropMatcher.Specified == false)))
              {
                // SingleElementSequence passes res through unchanged, so when the option is absent
                // on both sides the inner loop still runs once and matching carries on to
                // CharacterSet.
                _res2 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(res);
              }
              else
              {
                // break leaves the ColumnName loop and, as nothing follows it, ends the sequence
                // empty; the condition depends only on the node and the pattern, not on res, so it
                // already holds on the first pass before anything is yielded.
                break;
              }
            }
            foreach (Zenletia.Common.Tools.Matching.IMatchResult _res3 in _res2)
            {
              System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> _res4;
              res = _res3;
              if (((l.CharacterSet.HasValue == true) 
                          && (this.CharacterSetPropMatcher.Specified == true)))
              {
                _res4 = this.CharacterSetPropMatcher.Matcher.MultiMatchCompound(l.CharacterSet.Value, res, ctxt);
              }
              else
              {
                if (((l.CharacterSet.HasValue == false) 
                            && (this.CharacterSetPropMatcher.Specified == false)))
                {
                  _res4 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(res);
                }
                else
                {
                  // yield break ends the whole enumeration; a CharacterSet mismatch does not
                  // depend on res, so it is reached on the very first combination and the sequence
                  // is empty.
                  yield break;
                }
              }
              foreach (Zenletia.Common.Tools.Matching.IMatchResult _res5 in _res4)
              {
                // res is reassigned at each level so the next deeper matcher starts from the
                // current choice's bindings; when control returns to an outer loop, that loop's
                // next item overwrites it.
                res = _res5;
                yield return res;
              }
            }
          }
        }
      }
      
      /// <summary>
      /// The DataType and CharacterSet clauses are written by the OptionMatcher itself, so how an
      /// unspecified option appears in the text is left to that class.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdColumnNameDataType _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.ColumnName` :");
        ColumnNamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.DataType` :");
        DataTypePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.CharacterSet` :");
        CharacterSetPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    
    /// <summary>
    /// Matches TdColumnNameDataTypeList nodes by passing their Columns list, whose elements are
    /// TdColumnNameDataType, to one sequence matcher.
    /// </summary>
    public class TdColumnNameDataTypeListMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
      private Zenletia.Common.Tools.Matching.ISeqMatcher<TdColumnNameDataType> ColumnsPropMatcher;
      
      public TdColumnNameDataTypeListMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<TdColumnNameDataType> ColumnsPropMatcher)
      {
        this.ColumnsPropMatcher = ColumnsPropMatcher;
      }
      
      public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
      {
        if ((compound is TdColumnNameDataTypeList))
        {
          TdColumnNameDataTypeList l = ((TdColumnNameDataTypeList)(compound));
          Zenletia.Common.Tools.Matching.IMatchResult res = new Zenletia.Common.Tools.Matching.MatchResult(true);
          Zenletia.Common.Tools.Matching.IMatchResult r;
          // Columns is examined from index 0; the sequence matcher alone decides success, and its
          // failure result is passed back unchanged.
          r = this.ColumnsPropMatcher.Match(0, l.Columns);
          if ((r.Success == false))
          {
            return r;
          }
          res = res.Combine(r);
          return res;
        }
        else
        {
          return Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
      }
      
      public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
      {
        Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
        if ((compound is TdColumnNameDataTypeList))
        {
          TdColumnNameDataTypeList l = ((TdColumnNameDataTypeList)(compound));
          // Each arrangement the sequence matcher finds for Columns, starting from currBs, becomes
          // one yielded result.
          foreach (Zenletia.Common.Tools.Matching.IMatchResult _res in this.ColumnsPropMatcher.MultiMatch(0, l.Columns, res, ctxt))
          {
            res = _res;
            yield return res;
          }
        }
      }
      
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdColumnNameDataTypeList _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Columns` :");
        ColumnsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    
    /// <summary>
    /// Matches TdCSumFunction nodes on a required Value followed by the SortExpression list.
    /// </summary>
    public class TdCSumFunctionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
      private Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher;
      
      /// <summary>
      /// SortExpression holds SqlOrderDirection entries, so it gets a sequence matcher started at
      /// index 0 rather than a single-node matcher.
      /// </summary>
      private Zenletia.Common.Tools.Matching.ISeqMatcher<SqlOrderDirection> SortExpressionPropMatcher;
      
      public TdCSumFunctionMatcher(Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SqlOrderDirection> SortExpressionPropMatcher)
      {
        this.ValuePropMatcher = ValuePropMatcher;
        this.SortExpressionPropMatcher = SortExpressionPropMatcher;
      }
      
      public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
      {
        if ((compound is TdCSumFunction))
        {
          TdCSumFunction l = ((TdCSumFunction)(compound));
          Zenletia.Common.Tools.Matching.IMatchResult res = new Zenletia.Common.Tools.Matching.MatchResult(true);
          Zenletia.Common.Tools.Matching.IMatchResult r;
          // Value is checked first; if it fails, the result returns before SortExpression is
          // examined.
          r = this.ValuePropMatcher.MatchCompound(l.Value);
          if ((r.Success == false))
          {
            return r;
          }
          res = res.Combine(r);
          // The sort list is matched from its first entry, and its result is combined with Value's
          // so the final result holds bindings of both.
          r = this.SortExpressionPropMatcher.Match(0, l.SortExpression);
          if ((r.Success == false))
          {
            return r;
          }
          res = res.Combine(r);
          return res;
        }
        else
        {
          return Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
      }
      
      public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
      {
        Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
        if ((compound is TdCSumFunction))
        {
          TdCSumFunction l = ((TdCSumFunction)(compound));
          foreach (Zenletia.Common.Tools.Matching.IMatchResult _res in this.ValuePropMatcher.MultiMatchCompound(l.Value, res, ctxt))
          {
            res = _res;
            // For each Value binding, all SortExpression fits from that binding are enumerated;
            // with 2 Value results and 3 list results per start, up to 6 results come out, grouped
            // by Value result.
            foreach (Zenletia.Common.Tools.Matching.IMatchResult _res2 in this.SortExpressionPropMatcher.MultiMatch(0, l.SortExpression, res, ctxt))
            {
              res = _res2;
              yield return res;
            }
          }
        }
      }
      
      /// <summary>
      /// Clauses appear as Value then SortExpression, joined by &amp;, matching the order in which
      /// Match checks them.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdCSumFunction _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Value` :");
        ValuePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.SortExpression` :");
        SortExpressionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    
    /// <summary>
    /// Matches TdFirstLastValueFunction nodes on required Name and Expression and an optional
    /// NullTreatment, in that order.
    /// </summary>
    public class TdFirstLastValueFunctionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
      private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
      
      private Zenletia.Common.Tools.Matching.IMatcher ExpressionPropMatcher;
      
      /// <summary>
      /// NullTreatment is nullable on the node, so its matcher is an OptionMatcher whose Specified
      /// flag must agree with whether the node has a value.
      /// </summary>
      private Zenletia.Common.Tools.Matching.OptionMatcher NullTreatmentPropMatcher;
      
      public TdFirstLastValueFunctionMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ExpressionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher NullTreatmentPropMatcher)
      {
        this.NamePropMatcher = NamePropMatcher;
        this.ExpressionPropMatcher = ExpressionPropMatcher;
        this.NullTreatmentPropMatcher = NullTreatmentPropMatcher;
      }
      
      public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
      {
        if ((compound is TdFirstLastValueFunction))
        {
          TdFirstLastValueFunction l = ((TdFirstLastValueFunction)(compound));
          Zenletia.Common.Tools.Matching.IMatchResult res = new Zenletia.Common.Tools.Matching.MatchResult(true);
          Zenletia.Common.Tools.Matching.IMatchResult r;
          // Name fails fast: Expression and NullTreatment are not examined once it fails.
          r = this.NamePropMatcher.MatchCompound(l.Name);
          if ((r.Success == false))
          {
            return r;
          }
          res = res.Combine(r);
          r = this.ExpressionPropMatcher.MatchCompound(l.Expression);
          if ((r.Success == false))
          {
            return r;
          }
          res = res.Combine(r);
          // Both present delegates to the inner matcher on NullTreatment.Value; both absent is a
          // plain success; a node with a NullTreatment against an unspecified pattern, or the
          // reverse, fails.
          if (((l.NullTreatment.HasValue == true) 
                      && (this.NullTreatmentPropMatcher.Specified == true)))
          {
            r = this.NullTreatmentPropMatcher.Matcher.MatchCompound(l.NullTreatment.Value);
          }
          else
          {
            if (((l.NullTreatment.HasValue == false) 
                        && (this.NullTreatmentPropMatcher.Specified == false)))
            {
              r = new Zenletia.Common.Tools.Matching.MatchResult(true);
            }
            else
            {
              r = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
          }
          if ((r.Success == false))
          {
            return r;
          }
          res = res.Combine(r);
          return res;
        }
        else
        {
          return Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
      }
      
      public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
      {
        Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
        if ((compound is TdFirstLastValueFunction))
        {
          TdFirstLastValueFunction l = ((TdFirstLastValueFunction)(compound));
          // Name, Expression and NullTreatment are nested in that order, each started from the
          // bindings of the one before, so a yielded result holds one choice for each property.
          foreach (Zenletia.Common.Tools.Matching.IMatchResult _res in this.NamePropMatcher.MultiMatchCompound(l.Name, res, ctxt))
          {
            res = _res;
            foreach (Zenletia.Common.Tools.Matching.IMatchResult _res2 in this.ExpressionPropMatcher.MultiMatchCompound(l.Expression, res, ctxt))
            {
              System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> _res3;
              res = _res2;
              if (((l.NullTreatment.HasValue == true) 
                          && (this.NullTreatmentPropMatcher.Specified == true)))
              {
                _res3 = this.NullTreatmentPropMatcher.Matcher.MultiMatchCompound(l.NullTreatment.Value, res, ctxt);
              }
              else
              {
                if (((l.NullTreatment.HasValue == false) 
                            && (this.NullTreatmentPropMatcher.Specified == false)))
                {
                  // With no NullTreatment on either side the current binding goes through
                  // unchanged as a one-element sequence.
                  _res3 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(res);
                }
                else
                {
                  // The mismatch depends only on the node and the pattern, so it is hit on the
                  // first Name/Expression pair and the sequence ends with nothing yielded.
                  yield break;
                }
              }
              foreach (Zenletia.Common.Tools.Matching.IMatchResult _res4 in _res3)
              {
                res = _res4;
                yield return res;
              }
            }
          }
        }
      }
      
      /// <summary>
      /// The NullTreatment clause comes last, after Name and Expression, joined by &amp;.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdFirstLastValueFunction _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Name` :");
        NamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Expression` :");
        ExpressionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.NullTreatment` :");
        NullTreatmentPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    
    /// <summary>
    /// Matches TdGeneralSetFunction nodes on ComputationalOperation, an optional SetQuantifier and
    /// ValueExpression, checked in that order.
    /// </summary>
    public class TdGeneralSetFunctionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
      private Zenletia.Common.Tools.Matching.IMatcher ComputationalOperationPropMatcher;
      
      private Zenletia.Common.Tools.Matching.OptionMatcher SetQuantifierPropMatcher;
      
      private Zenletia.Common.Tools.Matching.IMatcher ValueExpressionPropMatcher;
      
      public TdGeneralSetFunctionMatcher(Zenletia.Common.Tools.Matching.IMatcher ComputationalOperationPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher SetQuantifierPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ValueExpressionPropMatcher)
      {
        this.ComputationalOperationPropMatcher = ComputationalOperationPropMatcher;
        this.SetQuantifierPropMatcher = SetQuantifierPropMatcher;
        this.ValueExpressionPropMatcher = ValueExpressionPropMatcher;
      }
      
      public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
      {
        if ((compound is TdGeneralSetFunction))
        {
          TdGeneralSetFunction l = ((TdGeneralSetFunction)(compound));
          Zenletia.Common.Tools.Matching.IMatchResult res = new Zenletia.Common.Tools.Matching.MatchResult(true);
          Zenletia.Common.Tools.Matching.IMatchResult r;
          // ComputationalOperation goes to MatchAtom, like QuotedString in TdCalcTypeMatcher,
          // while ValueExpression below goes to MatchCompound.
          r = this.ComputationalOperationPropMatcher.MatchAtom(l.ComputationalOperation);
          if ((r.Success == false))
          {
            return r;
          }
          res = res.Combine(r);
          // The optional SetQuantifier sits between the two required properties, so a presence
          // mismatch returns Fail before ValueExpression is looked at.
          if (((l.SetQuantifier.HasValue == true) 
                      && (this.SetQuantifierPropMatcher.Specified == true)))
          {
            r = this.SetQuantifierPropMatcher.Matcher.MatchCompound(l.SetQuantifier.Value);
          }
          else
          {
            if (((l.SetQuantifier.HasValue == false) 
                        && (this.SetQuantifierPropMatcher.Specified == false)))
            {
              r = new Zenletia.Common.Tools.Matching.MatchResult(true);
            }
            else
            {
              r = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
          }
          if ((r.Success == false))
          {
            return r;
          }
          res = res.Combine(r);
          // ValueExpression is checked last; only when all three checks pass is the combined
          // result returned.
          r = this.ValueExpressionPropMatcher.MatchCompound(l.ValueExpression);
          if ((r.Success == false))
          {
            return r;
          }
          res = res.Combine(r);
          return res;
        }
        else
        {
          return Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
      }
      
      public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
      {
        Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
        if ((compound is TdGeneralSetFunction))
        {
          TdGeneralSetFunction l = ((TdGeneralSetFunction)(compound));
          // Operation results feed SetQuantifier results, which feed ValueExpression results, so
          // each yielded result carries bindings from all three levels.
          foreach (Zenletia.Common.Tools.Matching.IMatchResult _res in this.ComputationalOperationPropMatcher.MultiMatchAtom(l.ComputationalOperation, res, ctxt))
          {
            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> _res2;
            res = _res;
            if (((l.SetQuantifier.HasValue == true) 
                        && (this.SetQuantifierPropMatcher.Specified == true)))
            {
              _res2 = this.SetQuantifierPropMatcher.Matcher.MultiMatchCompound(l.SetQuantifier.Value, res, ctxt);
            }
            else
            {
              if (((l.SetQuantifier.HasValue == false) 
                          && (this.SetQuantifierPropMatcher.Specified == false)))
              {
                // When SetQuantifier is absent on both sides, the loop below runs once with res
                // unchanged.
                _res2 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(res);
              }
              else
              {
                // break leaves the operation loop and ends the sequence with nothing yielded,
                // since the mismatch does not depend on res and holds from the first pass.
                break;
              }
            }
            foreach (Zenletia.Common.Tools.Matching.IMatchResult _res3 in _res2)
            {
              res = _res3;
              foreach (Zenletia.Common.Tools.Matching.IMatchResult _res4 in this.ValueExpressionPropMatcher.MultiMatchCompound(l.ValueExpression, res, ctxt))
              {
                res = _res4;
                yield return res;
              }
            }
          }
        }
      }
      
      /// <summary>
      /// The three clauses are written in the same order Match checks them: ComputationalOperation,
      /// SetQuantifier, ValueExpression.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdGeneralSetFunction _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.ComputationalOperation` :");
        ComputationalOperationPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.SetQuantifier` :");
        SetQuantifierPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.ValueExpression` :");
        ValueExpressionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    
    public partial class TdGeometryToRowsMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
      /// <summary>
      /// OnExpression, UsingNameValues and ColumnNameList are held as OptionMatcher, each with a
      /// Specified flag; AsClause takes a plain IMatcher instead.
      /// </summary>
      private Zenletia.Common.Tools.Matching.OptionMatcher OnExpressionPropMatcher;
      
      private Zenletia.Common.Tools.Matching.OptionMatcher UsingNameValuesPropMatcher;
      
      private Zenletia.Common.Tools.Matching.IMatcher AsClausePropMatcher;
      
      private Zenletia.Common.Tools.Matching.OptionMatcher ColumnNameListPropMatcher;
      
      /// <summary>
      /// Stores the four property sub-matchers; the arguments are bound by position, so swapping
      /// two OptionMatcher arguments still compiles but attaches each matcher to the wrong
      /// property.
      /// </summary>
      public TdGeometryToRowsMatcher(Zenletia.Common.Tools.Matching.OptionMatcher OnExpressionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher UsingNameValuesPropMatcher, Zenletia.Common.Tools.Matching.IMatcher AsClausePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ColumnNameListPropMatcher)
      {
        this.OnExpressionPropMatcher = OnExpressionPropMatcher;
        this.UsingNameValuesPropMatcher = UsingNameValuesPropMatcher;
        this.AsClausePropMatcher = AsClausePropMatcher;
        this.ColumnNameListPropMatcher = ColumnNameListPropMatcher;
      }
    }
  }
}
