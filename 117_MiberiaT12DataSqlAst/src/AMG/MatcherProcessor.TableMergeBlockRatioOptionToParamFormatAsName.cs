/*
 * These matchers decide whether an AST node is of one particular Td type and, where the type has
 * properties, whether each property satisfies a sub-matcher passed to the constructor. Match gives
 * one result: it checks the runtime type, checks each property in declaration order, combines the
 * results, and returns the first failure it meets. MultiMatchCompound instead lazily yields every
 * binding state that fits. It nests the sub-matchers' sequences and threads the current state from
 * one property into the next. GenerateMatchinePattern appends a textual pattern for the type and
 * its property patterns to a shared StringBuilder.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
namespace Miberia.T12Data.Sql.Ast.AMG
{
  public abstract partial class MatcherProcessor : BaseMatcherProcessor
  {
    #region TdTableMergeBlockRatioOption matcher

    public partial class TdTableMergeBlockRatioOptionMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Builds the pattern from the four property matchers ModifierPropMatcher, AssignPropMatcher,
      /// PercentValuePropMatcher and PercentPropMatcher, so all four must be set before this runs.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append(@"TdTableMergeBlockRatioOption _");
        // For sub-patterns M, A, V and P the finished text reads (TdTableMergeBlockRatioOption _:
        // ((@`_.Modifier` :M)&(@`_.Assign` :A)&(@`_.PercentValue` :V)&(@`_.Percent` :P))). Each
        // property group is wrapped in its own parentheses and joined to the next with `&`.
        builder.Append(": (");
          builder.Append("(");
          // The label names the property path on the bound node `_`, and the sub-matcher writes
          // its own pattern directly after the colon.
          builder.Append(@"@`_.Modifier` :");
          ModifierPropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
          builder.Append(@"@`_.Assign` :");
          AssignPropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
          builder.Append(@"@`_.PercentValue` :");
          PercentValuePropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
          builder.Append(@"@`_.Percent` :");
          PercentPropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
        // The first parenthesis closes the property group opened with ": (" and the second closes
        // the outer group. Removing either would leave the pattern unbalanced.
        builder.Append(")");
        builder.Append(")");
      }
   
    }

    #endregion
    #region TdTableOptionNoModifier matcher

    /// <summary>
    /// The node type has no properties to check, so any instance of TdTableOptionNoModifier matches
    /// and no bindings are produced.
    /// </summary>
    public class TdTableOptionNoModifierMatcher : BaseTypeMatcher
    {
        public TdTableOptionNoModifierMatcher()
        {}

        /// <summary>
        /// Success depends only on the runtime type. A null or any other node type gives
        /// MatchResult.Fail.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is TdTableOptionNoModifier)
            {
                var l = (TdTableOptionNoModifier)compound;
                return new MatchResult(true);
            }

            return MatchResult.Fail;
        }

        /// <summary>
        /// Matches a TdTableOptionNoModifier object.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            // The incoming state is passed through unchanged, because there is no property that
            // could add bindings.
            IMatchResult bs = currBs;

            // For a node of another type the iterator ends without yielding. Here an empty
            // sequence is how a failed match is reported.
            if (compound is TdTableOptionNoModifier)
            {
              var l = (TdTableOptionNoModifier)compound;
              yield return bs;
            }
        }

      /// <summary>
      /// The pattern holds only the type name bound to `_`, with no ": (...)" property group,
      /// because there is nothing to constrain.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append(@"TdTableOptionNoModifier _");
        builder.Append(")");
      }
    }

    #endregion
    #region TdTableOptionDefaultModifier matcher

    /// <summary>
    /// Type-only matcher: any TdTableOptionDefaultModifier instance matches, and the result carries
    /// no bindings.
    /// </summary>
    public class TdTableOptionDefaultModifierMatcher : BaseTypeMatcher
    {
        public TdTableOptionDefaultModifierMatcher()
        {}

        /// <summary>
        /// The result depends only on whether the node is a TdTableOptionDefaultModifier. Anything
        /// else, null included, fails.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is TdTableOptionDefaultModifier)
            {
                var l = (TdTableOptionDefaultModifier)compound;
                return new MatchResult(true);
            }

            return MatchResult.Fail;
        }

        /// <summary>
        /// Matches a TdTableOptionDefaultModifier object.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            // The caller's state comes back exactly once on a type match and not at all otherwise.
            IMatchResult bs = currBs;

            if (compound is TdTableOptionDefaultModifier)
            {
              var l = (TdTableOptionDefaultModifier)compound;
              yield return bs;
            }
        }

      /// <summary>
      /// Writes "(TdTableOptionDefaultModifier _)" with no property group.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append(@"TdTableOptionDefaultModifier _");
        builder.Append(")");
      }
    }

    #endregion
    #region TdTableQueueOption matcher

    /// <summary>
    /// Type-only matcher for TdTableQueueOption. It takes no sub-matchers and adds no bindings.
    /// </summary>
    public class TdTableQueueOptionMatcher : BaseTypeMatcher
    {
        public TdTableQueueOptionMatcher()
        {}

        /// <summary>
        /// Succeeds for any TdTableQueueOption and fails for every other node or null.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is TdTableQueueOption)
            {
                var l = (TdTableQueueOption)compound;
                return new MatchResult(true);
            }

            return MatchResult.Fail;
        }

        /// <summary>
        /// Matches a TdTableQueueOption object.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            // Yields the current state once when the type fits, giving callers one way to
            // continue. On a type mismatch it yields nothing.
            IMatchResult bs = currBs;

            if (compound is TdTableQueueOption)
            {
              var l = (TdTableQueueOption)compound;
              yield return bs;
            }
        }

      /// <summary>
      /// The pattern is "(TdTableQueueOption _)", a bare type test.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append(@"TdTableQueueOption _");
        builder.Append(")");
      }
    }

    #endregion
    #region TdOrderColumnName matcher

    /// <summary>
    /// Matcher for TdOrderColumnName, a type with one required property. That property is always
    /// checked by the sub-matcher given to the constructor.
    /// </summary>
    public class TdOrderColumnNameMatcher : BaseTypeMatcher
    {
        public TdOrderColumnNameMatcher(IMatcher OrderColumnNamePropMatcher)
        {
          this.OrderColumnNamePropMatcher = OrderColumnNamePropMatcher;
        }

        /// <summary>
        /// The type test comes first, then the OrderColumnName check. A node of the right type
        /// still fails if its property fails.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is TdOrderColumnName)
            {
                var l = (TdOrderColumnName)compound;
                var res = new MatchResult(true);
                {
                  // A failing sub-result is returned as it is, so the caller sees the
                  // sub-matcher's own failure rather than a generic one.
                  var aux = OrderColumnNamePropMatcher.MatchCompound(l.OrderColumnName);
                  if(!aux.Success) return aux;
                  // Combine merges the sub-matcher's bindings into the result, which started as an
                  // empty success.
                  res = res.Combine(aux);
                }
                return res;
            }

            return MatchResult.Fail;
        }

        /// <summary>
        /// Matches a TdOrderColumnName object.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult bs = currBs;

            if (compound is TdOrderColumnName)
            {
              var l = (TdOrderColumnName)compound;
                // Each state the sub-matcher yields for OrderColumnName is passed on, so this
                // yields exactly as many states as the sub-matcher does, possibly none.
                foreach(var _1 in OrderColumnNamePropMatcher.MultiMatchCompound(l.OrderColumnName,bs,ctxt)){
                  bs = _1;
                  yield return bs;
                }
            }
        }

      /// <summary>
      /// Writes one labeled property group, for example "(TdOrderColumnName _:
      /// ((@`_.OrderColumnName` :X)))" for sub-pattern X.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append(@"TdOrderColumnName _");
        builder.Append(": (");
          builder.Append("(");
          builder.Append(@"@`_.OrderColumnName` :");
          OrderColumnNamePropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
      ///<summary>
      ///Matcher  for the OrderColumnName prperty.
      ///</summary>  
      private IMatcher OrderColumnNamePropMatcher;
    }

    #endregion
    #region TdOrdering matcher

    /// <summary>
    /// Matcher for TdOrdering, whose two properties are both optional. Each is paired with an
    /// OptionMatcher that says whether the pattern expects a value.
    /// </summary>
    public class TdOrderingMatcher : BaseTypeMatcher
    {
        public TdOrderingMatcher(OptionMatcher ValuesHashPropMatcher, OptionMatcher OrderColumnNamePropMatcher)
        {
          this.ValuesHashPropMatcher = ValuesHashPropMatcher;
          this.OrderColumnNamePropMatcher = OrderColumnNamePropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            if (compound is TdOrdering)
            {
                var l = (TdOrdering)compound;
                var res = new MatchResult(true);
                IMatchResult aux;
                // Presence must agree on both sides. If the value is present and the pattern is
                // specified, the inner matcher decides. If both are absent, the check succeeds
                // with no bindings. Any mix fails: for example, a node with no ValuesHash against
                // a pattern that specifies one.
                if(l.ValuesHash.HasValue && ValuesHashPropMatcher.Specified)
                {
                  aux=ValuesHashPropMatcher.Matcher.MatchCompound(l.ValuesHash.Value);
                }
                else if(!l.ValuesHash.HasValue && !ValuesHashPropMatcher.Specified)
                {
                  aux=new MatchResult(true);
                }
                else {
                  aux=MatchResult.Fail;
                }
                // Returning here skips the OrderColumnName check, so a ValuesHash failure is the
                // reported reason.
                if(!aux.Success) return aux;
                res = res.Combine(aux);
                // Same presence rule for OrderColumnName, applied only after ValuesHash has
                // succeeded.
                if(l.OrderColumnName.HasValue && OrderColumnNamePropMatcher.Specified)
                {
                  aux=OrderColumnNamePropMatcher.Matcher.MatchCompound(l.OrderColumnName.Value);
                }
                else if(!l.OrderColumnName.HasValue && !OrderColumnNamePropMatcher.Specified)
                {
                  aux=new MatchResult(true);
                }
                else {
                  aux=MatchResult.Fail;
                }
                if(!aux.Success) return aux;
                res = res.Combine(aux);
                return res;
            }

            return MatchResult.Fail;
        }

        /// <summary>
        /// Matches a TdOrdering object.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult bs = currBs;

            if (compound is TdOrdering)
            {
              var l = (TdOrdering)compound;
                System.Collections.Generic.IEnumerable<IMatchResult> _0;
                // The presence rule again, expressed as sequences: a mismatch ends the iterator
                // immediately, which yields nothing.
                if(l.ValuesHash.HasValue && ValuesHashPropMatcher.Specified)
                {
                  _0=ValuesHashPropMatcher.Matcher.MultiMatchCompound(l.ValuesHash.Value,bs,ctxt);
                }
                else if(!l.ValuesHash.HasValue && !ValuesHashPropMatcher.Specified)
                {
                  // A one-element sequence holding the current state lets the loop below run once,
                  // so the absent-and-unspecified case continues with unchanged bindings.
                  _0=MatchResult.SingleElementSequence(bs);
                }
                else {
                  yield break;
                }
                // Every state produced for ValuesHash is carried into the OrderColumnName step.
                // Results come out as nested combinations, with every inner alternative exhausted
                // before the next outer one.
                foreach(var _1 in _0) {
                  bs=_1;
                  System.Collections.Generic.IEnumerable<IMatchResult> _3;
                  // This condition depends only on the node and the matcher, not on the current
                  // state, so it has the same outcome on every pass of the loop.
                  if(l.OrderColumnName.HasValue && OrderColumnNamePropMatcher.Specified)
                  {
                    _3=OrderColumnNamePropMatcher.Matcher.MultiMatchCompound(l.OrderColumnName.Value,bs,ctxt);
                  }
                  else if(!l.OrderColumnName.HasValue && !OrderColumnNamePropMatcher.Specified)
                  {
                    _3=MatchResult.SingleElementSequence(bs);
                  }
                  else {
                    // On a presence mismatch the outer loop stops on its first pass. Nothing is
                    // yielded, although the ValuesHash sequence has already produced one element.
                    break;
                  }
                  foreach(var _4 in _3) {
                    // bs is overwritten here and reset from _1 on the next outer pass, so each
                    // combination starts from the state that the ValuesHash step produced.
                    bs=_4;
                    yield return bs;
                  }
                }
            }
        }

      /// <summary>
      /// Both property groups come from OptionMatcher.GenerateMatchinePattern, so that matcher
      /// decides how a specified or unspecified option appears in the text.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append(@"TdOrdering _");
        builder.Append(": (");
          builder.Append("(");
          builder.Append(@"@`_.ValuesHash` :");
          ValuesHashPropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
          builder.Append(@"@`_.OrderColumnName` :");
          OrderColumnNamePropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
      ///<summary>
      ///Matcher  for the ValuesHash property.
      ///</summary>  
      private OptionMatcher ValuesHashPropMatcher;
      ///<summary>
      ///Matcher  for the OrderColumnName property.
      ///</summary>  
      private OptionMatcher OrderColumnNamePropMatcher;
    }

    #endregion
    #region TdOrUnknown matcher

    /// <summary>
    /// Type-only matcher for TdOrUnknown. It has no constructor arguments and produces no bindings.
    /// </summary>
    public class TdOrUnknownMatcher : BaseTypeMatcher
    {
        public TdOrUnknownMatcher()
        {}

        /// <summary>
        /// Any TdOrUnknown succeeds. Every other node fails without further checks.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is TdOrUnknown)
            {
                var l = (TdOrUnknown)compound;
                return new MatchResult(true);
            }

            return MatchResult.Fail;
        }

        /// <summary>
        /// Matches a TdOrUnknown object.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            // One pass-through yield on a type match keeps the caller's bindings intact.
            IMatchResult bs = currBs;

            if (compound is TdOrUnknown)
            {
              var l = (TdOrUnknown)compound;
              yield return bs;
            }
        }

      /// <summary>
      /// The pattern is "(TdOrUnknown _)".
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append(@"TdOrUnknown _");
        builder.Append(")");
      }
    }

    #endregion
    #region TdCommaUnknown matcher

    /// <summary>
    /// Type-only matcher for TdCommaUnknown, built the same way as the other property-less matchers
    /// in this file.
    /// </summary>
    public class TdCommaUnknownMatcher : BaseTypeMatcher
    {
        public TdCommaUnknownMatcher()
        {}

        /// <summary>
        /// Matches purely on the runtime type TdCommaUnknown.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is TdCommaUnknown)
            {
                var l = (TdCommaUnknown)compound;
                return new MatchResult(true);
            }

            return MatchResult.Fail;
        }

        /// <summary>
        /// Matches a TdCommaUnknown object.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            // Yields the caller's state once for a TdCommaUnknown and nothing for other nodes.
            IMatchResult bs = currBs;

            if (compound is TdCommaUnknown)
            {
              var l = (TdCommaUnknown)compound;
              yield return bs;
            }
        }

      /// <summary>
      /// The pattern is "(TdCommaUnknown _)".
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append(@"TdCommaUnknown _");
        builder.Append(")");
      }
    }

    #endregion
    #region TdParameterDeclaration matcher

    /// <summary>
    /// Matcher for TdParameterDeclaration. It checks four properties in a fixed order: optional
    /// ParameterMode, optional Name, required ColumnType, and the ParameterAttribute sequence.
    /// </summary>
    public class TdParameterDeclarationMatcher : BaseTypeMatcher
    {
        public TdParameterDeclarationMatcher(OptionMatcher ParameterModePropMatcher, OptionMatcher NamePropMatcher, IMatcher ColumnTypePropMatcher, ISeqMatcher<TdProcedureParameterAttribute> ParameterAttributePropMatcher)
        {
          this.ParameterModePropMatcher = ParameterModePropMatcher;
          this.NamePropMatcher = NamePropMatcher;
          this.ColumnTypePropMatcher = ColumnTypePropMatcher;
          this.ParameterAttributePropMatcher = ParameterAttributePropMatcher;
        }

        /// <summary>
        /// The four checks run in constructor order, and the first one that fails ends the match.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is TdParameterDeclaration)
            {
                var l = (TdParameterDeclaration)compound;
                var res = new MatchResult(true);
                IMatchResult aux;
                if(l.ParameterMode.HasValue && ParameterModePropMatcher.Specified)
                {
                  aux=ParameterModePropMatcher.Matcher.MatchCompound(l.ParameterMode.Value);
                }
                else if(!l.ParameterMode.HasValue && !ParameterModePropMatcher.Specified)
                {
                  aux=new MatchResult(true);
                }
                else {
                  aux=MatchResult.Fail;
                }
                if(!aux.Success) return aux;
                res = res.Combine(aux);
                // In this method Name is read through a cast to SqlParameterDeclaration, under the
                // same presence rule as ParameterMode.
                if(((SqlParameterDeclaration)l).Name.HasValue && NamePropMatcher.Specified)
                {
                  aux=NamePropMatcher.Matcher.MatchCompound(((SqlParameterDeclaration)l).Name.Value);
                }
                else if(!((SqlParameterDeclaration)l).Name.HasValue && !NamePropMatcher.Specified)
                {
                  aux=new MatchResult(true);
                }
                else {
                  aux=MatchResult.Fail;
                }
                if(!aux.Success) return aux;
                res = res.Combine(aux);
                {
                  // ColumnType is required, so its sub-matcher runs with no presence test.
                  aux = ColumnTypePropMatcher.MatchCompound(l.ColumnType);
                  if(!aux.Success) return aux;
                  res = res.Combine(aux);
                }
                {
                  // The attribute collection goes to a sequence matcher, which starts at position
                  // 0 of the list.
                  aux=ParameterAttributePropMatcher.Match(0,l.ParameterAttribute);
                  if(!aux.Success) return aux;
                  res = res.Combine(aux);
                }
                return res;
            }

            return MatchResult.Fail;
        }

        /// <summary>
        /// Matches a TdParameterDeclaration object.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult bs = currBs;

            if (compound is TdParameterDeclaration)
            {
              var l = (TdParameterDeclaration)compound;
                System.Collections.Generic.IEnumerable<IMatchResult> _0;
                if(l.ParameterMode.HasValue && ParameterModePropMatcher.Specified)
                {
                  _0=ParameterModePropMatcher.Matcher.MultiMatchCompound(l.ParameterMode.Value,bs,ctxt);
                }
                else if(!l.ParameterMode.HasValue && !ParameterModePropMatcher.Specified)
                {
                  _0=MatchResult.SingleElementSequence(bs);
                }
                else {
                  // A ParameterMode presence mismatch ends the iterator before any other property
                  // is examined.
                  yield break;
                }
                foreach(var _1 in _0) {
                  bs=_1;
                  System.Collections.Generic.IEnumerable<IMatchResult> _3;
                  // Here Name is read from the node directly, not through the cast used in Match.
                  if(l.Name.HasValue && NamePropMatcher.Specified)
                  {
                    _3=NamePropMatcher.Matcher.MultiMatchCompound(l.Name.Value,bs,ctxt);
                  }
                  else if(!l.Name.HasValue && !NamePropMatcher.Specified)
                  {
                    _3=MatchResult.SingleElementSequence(bs);
                  }
                  else {
                    // The Name presence test does not depend on the current state, so breaking
                    // here ends the whole search with no results.
                    break;
                  }
                  foreach(var _4 in _3) {
                    bs=_4;
                    // The state produced by ParameterMode and Name feeds the ColumnType matcher,
                    // and each of its states feeds the attribute matcher. Only states that pass
                    // all four checks are yielded.
                    foreach(var _5 in ColumnTypePropMatcher.MultiMatchCompound(l.ColumnType,bs,ctxt)){
                      bs=_5;
                      foreach(var _6 in ParameterAttributePropMatcher.MultiMatch(0,l.ParameterAttribute,bs,ctxt)){
                        bs=_6;
                        yield return bs;
                      }
                    }
                  }
                }
            }
        }

      /// <summary>
      /// Writes four labeled groups joined by `&amp;`. The attribute group's text comes from the
      /// sequence matcher's own pattern generator.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append(@"TdParameterDeclaration _");
        builder.Append(": (");
          builder.Append("(");
          builder.Append(@"@`_.ParameterMode` :");
          ParameterModePropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
          builder.Append(@"@`_.Name` :");
          NamePropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
          builder.Append(@"@`_.ColumnType` :");
          ColumnTypePropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
          builder.Append(@"@`_.ParameterAttribute` :");
          ParameterAttributePropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
      ///<summary>
      ///Matcher  for the ParameterMode property.
      ///</summary>  
      private OptionMatcher ParameterModePropMatcher;
      ///<summary>
      ///Matcher  for the Name property.
      ///</summary>  
      private OptionMatcher NamePropMatcher;
      ///<summary>
      ///Matcher  for the ColumnType property.
      ///</summary>  
      private IMatcher ColumnTypePropMatcher;
      ///<summary>
      ///Matcher  for the ParameterAttribute property.
      ///</summary>  
      private ISeqMatcher<TdProcedureParameterAttribute> ParameterAttributePropMatcher;
    }

    #endregion
    #region TdParamFormatAsName matcher

    public partial class TdParamFormatAsNameMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Param is a choice between two alternatives and is handled by a ChoiceMatcher. The other
        /// four properties are optional and each has an OptionMatcher.
        /// </summary>
        public TdParamFormatAsNameMatcher(ChoiceMatcher ParamPropMatcher, OptionMatcher LparPropMatcher, OptionMatcher FormatPropMatcher, OptionMatcher RparPropMatcher, OptionMatcher AsClausePropMatcher)
        {
          this.ParamPropMatcher = ParamPropMatcher;
          this.LparPropMatcher = LparPropMatcher;
          this.FormatPropMatcher = FormatPropMatcher;
          this.RparPropMatcher = RparPropMatcher;
          this.AsClausePropMatcher = AsClausePropMatcher;
        }

        /// <summary>
        /// Five checks run in order: Param, Lpar, Format, Rpar, AsClause. The first failure is
        /// returned as it is.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is TdParamFormatAsName)
            {
                var l = (TdParamFormatAsName)compound;
                var res = new MatchResult(true);
                IMatchResult aux;
                // The node's alternative must equal the matcher's Kind. Kind 1 matches Value1 and
                // kind 2 matches Value2, both through the same inner matcher. For example, node
                // Kind 1 against matcher Kind 2 fails at once, and equal kinds outside 1 and 2
                // also fail.
                if(l.Param.Kind==ParamPropMatcher.Kind) {
                  switch(l.Param.Kind)
                  {
                    case 1 : { aux=ParamPropMatcher.Matcher.MatchCompound(l.Param.Value1); break;}
                    case 2 : { aux=ParamPropMatcher.Matcher.MatchCompound(l.Param.Value2); break;}
                    default: aux=MatchResult.Fail; break;
                  }
                }
                else { aux=MatchResult.Fail; }
                if(!aux.Success) return aux;
                res = res.Combine(aux);
                if(l.Lpar.HasValue && LparPropMatcher.Specified)
                {
                  // Lpar and Rpar hold atoms, so they go through MatchAtom, while Format and
                  // AsClause go through MatchCompound.
                  aux=LparPropMatcher.Matcher.MatchAtom(l.Lpar.Value);
                }
                else if(!l.Lpar.HasValue && !LparPropMatcher.Specified)
                {
                  aux=new MatchResult(true);
                }
                else {
                  aux=MatchResult.Fail;
                }
                if(!aux.Success) return aux;
                res = res.Combine(aux);
                if(l.Format.HasValue && FormatPropMatcher.Specified)
                {
                  aux=FormatPropMatcher.Matcher.MatchCompound(l.Format.Value);
                }
                else if(!l.Format.HasValue && !FormatPropMatcher.Specified)
                {
                  aux=new MatchResult(true);
                }
                else {
                  aux=MatchResult.Fail;
                }
                if(!aux.Success) return aux;
                res = res.Combine(aux);
                if(l.Rpar.HasValue && RparPropMatcher.Specified)
                {
                  aux=RparPropMatcher.Matcher.MatchAtom(l.Rpar.Value);
                }
                else if(!l.Rpar.HasValue && !RparPropMatcher.Specified)
                {
                  aux=new MatchResult(true);
                }
                else {
                  aux=MatchResult.Fail;
                }
                if(!aux.Success) return aux;
                res = res.Combine(aux);
                // AsClause is checked last. Reaching the return means all five checks passed, and
                // their bindings have all been combined into res.
                if(l.AsClause.HasValue && AsClausePropMatcher.Specified)
                {
                  aux=AsClausePropMatcher.Matcher.MatchCompound(l.AsClause.Value);
                }
                else if(!l.AsClause.HasValue && !AsClausePropMatcher.Specified)
                {
                  aux=new MatchResult(true);
                }
                else {
                  aux=MatchResult.Fail;
                }
                if(!aux.Success) return aux;
                res = res.Combine(aux);
                return res;
            }

            return MatchResult.Fail;
        }
      ///<summary>
      ///Matcher  for the Param property.
      ///</summary>  
      private ChoiceMatcher ParamPropMatcher;
      ///<summary>
      ///Matcher  for the Lpar property.
      ///</summary>  
      private OptionMatcher LparPropMatcher;
      ///<summary>
      ///Matcher  for the Format property.
      ///</summary>  
      private OptionMatcher FormatPropMatcher;
      ///<summary>
      ///Matcher  for the Rpar property.
      ///</summary>  
      private OptionMatcher RparPropMatcher;
      ///<summary>
      ///Matcher  for the AsClause property.
      ///</summary>  
      private OptionMatcher AsClausePropMatcher;
    }

    #endregion
  }
}
