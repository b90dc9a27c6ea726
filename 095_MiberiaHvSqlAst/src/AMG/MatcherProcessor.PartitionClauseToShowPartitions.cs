/*
 * Defines matchers, nested in MatcherProcessor, that each check whether an ICompound node has one
 * node type and whether its properties satisfy child matchers given to the constructor. Match
 * returns a single result: it starts from a success, combines the child results in property order,
 * and returns the first failing child result unchanged, or MatchResult.Fail for a node of another
 * type. MultiMatchCompound instead enumerates every way the node can match, passing the running
 * result through nested loops so each property's matcher extends the result the previous one
 * produced. Optional properties pass through an OptionMatcher, which matches only when the node's
 * value and the matcher's Specified flag are both present or both absent. GenerateMatchinePattern
 * writes a textual pattern by recursing into the child matchers.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Hv.Sql.Ast.AMG {
  public abstract partial class MatcherProcessor : BaseMatcherProcessor {
    #region Public Types
    public partial class HvPartitionClauseMatcher : BaseTypeMatcher {
      #region Public Methods

      /// <summary>
      /// Lazily enumerates each combination of an Expr match and an IfNotExists match, starting
      /// from currBs. A node of another type yields an empty sequence rather than a failure result,
      /// so callers see "no alternatives" instead of Fail.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, 
        IMatchResult currBs,
        IMatchContext ctxt
      ) {
        // bs carries the running result; each nested loop overwrites it with the alternative it is
        // currently extending.
        IMatchResult bs = currBs;
        if (compound is HvPartitionClause) {
          HvPartitionClause c = (HvPartitionClause)compound;
          // The Expr sequence matcher is called with 0 as its first argument, and each of its
          // alternatives becomes the starting point for the IfNotExists match.
          foreach (IMatchResult mbs in ExprPropMatcher
           .MultiMatch(0, c.Expr, bs, ctxt)) {

            bs = mbs;

            System.Collections.Generic.IEnumerable<IMatchResult> mbsIfNotExists;
            // The optional IfNotExists is matched only when the node has a value and the
            // OptionMatcher is Specified; the value is unwrapped with .Value before delegating.
            if (c.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified) {
              mbsIfNotExists = IfNotExistsPropMatcher.Matcher
               .MultiMatchCompound(c.IfNotExists.Value, bs, ctxt);
            } else if (!c.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified) {
              // Both absent counts as a match that adds nothing, so the current Expr alternative
              // is passed through as a one-element sequence.
              mbsIfNotExists = MatchResult.SingleElementSequence(bs);
            } else {
              // Presence mismatch, e.g. the node has IfNotExists but the matcher is not Specified.
              // This check does not depend on the Expr alternative, so every later alternative
              // would fail too; break ends the whole enumeration with no further results.
              break;
            }
            // Each IfNotExists alternative already includes the Expr result it was built from, so
            // yielding it returns the full combined match.
            foreach (IMatchResult mbsIfNotExists1 in mbsIfNotExists) {

              bs = mbsIfNotExists1;
              yield return bs;
            }
          }
        }
      }

      #endregion
      #region Machinery
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
        builder.Append("(");
        builder.Append("HvPartitionClause _");
        builder.Append(": (");

        builder.Append("(");
        builder.Append("@`_.Expr` :");
        ExprPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        // "&" joins property sub-patterns, so every listed property must match.
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.IfNotExists` :");
        IfNotExistsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        // Closes the property group opened by ": (" and then the outer group opened first.
        builder.Append(")");
        builder.Append(")");
      }
      #endregion
    }
    #endregion
  }
  public abstract partial class MatcherProcessor : BaseMatcherProcessor {
    #region Public Types
    public partial class HvRecordReaderWriterClassMatcher : BaseTypeMatcher {
      #region Constructor and Properties
      /// <summary>
      /// Child matchers for the node's two atom properties, set once by the constructor and used by
      /// Match, MultiMatchCompound and the pattern writer.
      /// </summary>
      private IMatcher ReaderWriterPropMatcher;
      private IMatcher ClassNamePropMatcher;
      public HvRecordReaderWriterClassMatcher(IMatcher ReaderWriterPropMatcher, IMatcher ClassNamePropMatcher) {
        this.ReaderWriterPropMatcher = ReaderWriterPropMatcher;
        this.ClassNamePropMatcher = ClassNamePropMatcher;
      }
      #endregion
      #region Public Methods
      /// <summary>
      /// Matches ReaderWriter first, then ClassName, and returns as soon as one fails, so ClassName
      /// is never tried when ReaderWriter fails.
      /// </summary>
      public override IMatchResult Match(ICompound compound) {
        IMatchResult bs;
        if (compound is HvRecordReaderWriterClass) {
          HvRecordReaderWriterClass c = (HvRecordReaderWriterClass)compound;
          // Starts from an empty success so the property results can be combined onto it one at a
          // time.
          bs = new MatchResult(true);
          IMatchResult mbs;
          mbs = ReaderWriterPropMatcher.MatchAtom(c.ReaderWriter);
          // The child's failure result is returned as it is, not wrapped or combined.
          if (!mbs.Success) {
            return mbs;
          }
          // Combining keeps what ReaderWriter contributed before ClassName's result is added.
          bs = (bs.Combine(mbs));
          mbs = ClassNamePropMatcher.MatchAtom(c.ClassName);
          if (!mbs.Success) {
            return mbs;
          }
          bs = (bs.Combine(mbs));
        }
        else {
          // A node of the wrong type fails without consulting any child matcher.
          bs = MatchResult.Fail;
        }
        return bs;
      }

      /// <summary>
      /// Nested enumeration: for each ReaderWriter alternative built on currBs, every ClassName
      /// alternative built on that alternative is yielded. If ReaderWriter offers 2 results and
      /// ClassName 3 for each, 6 results come out.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, 
        IMatchResult currBs,
        IMatchContext ctxt
      ) {
        IMatchResult bs = currBs;
        if (compound is HvRecordReaderWriterClass) {
          HvRecordReaderWriterClass c = (HvRecordReaderWriterClass)compound;
          foreach (IMatchResult mbs in ReaderWriterPropMatcher
           .MultiMatchAtom(c.ReaderWriter, bs, ctxt)) {

            bs = mbs;
            // ClassName is matched against bs as the outer loop just set it, so its results extend
            // the current ReaderWriter alternative and not currBs.
            foreach (IMatchResult mbs1 in ClassNamePropMatcher
             .MultiMatchAtom(c.ClassName, bs, ctxt)) {

              bs = mbs1;
              yield return bs;
            }
          }
        }
      }

      #endregion
      #region Machinery
      /// <summary>
      /// Produces "(HvRecordReaderWriterClass _: ((@`_.ReaderWriter` :R)&amp;(@`_.ClassName`
      /// :C)))", with R and C written by the child matchers.
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
        builder.Append("(");
        builder.Append("HvRecordReaderWriterClass _");
        builder.Append(": (");

        builder.Append("(");
        builder.Append("@`_.ReaderWriter` :");
        ReaderWriterPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.ClassName` :");
        ClassNamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
      #endregion
    }
    #endregion
  }
  public abstract partial class MatcherProcessor : BaseMatcherProcessor {
    #region Public Types
    public partial class HvRoutineBodyExprMatcher : BaseTypeMatcher {
      #region Constructor and Properties
      /// <summary>
      /// Matcher for the node's Expr property; Expr is a compound, so MatchCompound and
      /// MultiMatchCompound are used on it.
      /// </summary>
      private IMatcher ExprPropMatcher;
      public HvRoutineBodyExprMatcher(IMatcher ExprPropMatcher) {
        this.ExprPropMatcher = ExprPropMatcher;
      }
      #endregion
      #region Public Methods
      /// <summary>
      /// With a single property, the result is the Expr result combined onto an empty success, or
      /// that result unchanged if it failed.
      /// </summary>
      public override IMatchResult Match(ICompound compound) {
        IMatchResult bs;
        if (compound is HvRoutineBodyExpr) {
          HvRoutineBodyExpr c = (HvRoutineBodyExpr)compound;
          bs = new MatchResult(true);
          IMatchResult mbs;
          mbs = ExprPropMatcher.MatchCompound(c.Expr);
          if (!mbs.Success) {
            return mbs;
          }
          bs = (bs.Combine(mbs));
        }
        else {
          bs = MatchResult.Fail;
        }
        return bs;
      }

      /// <summary>
      /// Passes each Expr alternative through directly; no other property needs to extend it.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, 
        IMatchResult currBs,
        IMatchContext ctxt
      ) {
        IMatchResult bs = currBs;
        if (compound is HvRoutineBodyExpr) {
          HvRoutineBodyExpr c = (HvRoutineBodyExpr)compound;
          foreach (IMatchResult mbs in ExprPropMatcher
           .MultiMatchCompound(c.Expr, bs, ctxt)) {

            bs = mbs;
            yield return bs;
          }
        }
      }

      #endregion
      #region Machinery
      /// <summary>
      /// Writes "(HvRoutineBodyExpr _: ((@`_.Expr` :E)))"; with one property there is no "&amp;".
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
        builder.Append("(");
        builder.Append("HvRoutineBodyExpr _");
        builder.Append(": (");

        builder.Append("(");
        builder.Append("@`_.Expr` :");
        ExprPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
      #endregion
    }
    #endregion
  }
  public abstract partial class MatcherProcessor : BaseMatcherProcessor {
    #region Public Types
    public partial class HvRoutineBodyStartIsMatcher : BaseTypeMatcher {
      #region Constructor and Properties
      /// <summary>
      /// No child matchers: this node type is matched by its type alone.
      /// </summary>
      public HvRoutineBodyStartIsMatcher() {
      }
      #endregion
      #region Public Methods
      /// <summary>
      /// Any HvRoutineBodyStartIs succeeds, because the node has no properties to check here.
      /// </summary>
      public override IMatchResult Match(ICompound compound) {
        IMatchResult bs;
        if (compound is HvRoutineBodyStartIs) {
          HvRoutineBodyStartIs c = (HvRoutineBodyStartIs)compound;
          bs = new MatchResult(true);
        }
        else {
          bs = MatchResult.Fail;
        }
        return bs;
      }

      /// <summary>
      /// Yields currBs once, unchanged, for a matching node, and nothing for any other type.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, 
        IMatchResult currBs,
        IMatchContext ctxt
      ) {
        IMatchResult bs = currBs;
        if (compound is HvRoutineBodyStartIs) {
          HvRoutineBodyStartIs c = (HvRoutineBodyStartIs)compound;
          yield return bs;
        }
      }

      #endregion
      #region Machinery
      /// <summary>
      /// The pattern is just the type with its binder, "(HvRoutineBodyStartIs _)", since there are
      /// no property sub-patterns.
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
        builder.Append("(");
        builder.Append("HvRoutineBodyStartIs _");
        builder.Append(")");
      }
      #endregion
    }
    #endregion
  }
  public abstract partial class MatcherProcessor : BaseMatcherProcessor {
    #region Public Types
    public partial class HvRoutineBodyStatMatcher : BaseTypeMatcher {
      #region Constructor and Properties
      /// <summary>
      /// Matcher for the node's Statement, a compound property.
      /// </summary>
      private IMatcher StatementPropMatcher;
      public HvRoutineBodyStatMatcher(IMatcher StatementPropMatcher) {
        this.StatementPropMatcher = StatementPropMatcher;
      }
      #endregion
      #region Public Methods
      /// <summary>
      /// Same shape as the Expr matcher: the Statement result is combined onto a success, or
      /// returned unchanged if it failed.
      /// </summary>
      public override IMatchResult Match(ICompound compound) {
        IMatchResult bs;
        if (compound is HvRoutineBodyStat) {
          HvRoutineBodyStat c = (HvRoutineBodyStat)compound;
          bs = new MatchResult(true);
          IMatchResult mbs;
          mbs = StatementPropMatcher.MatchCompound(c.Statement);
          if (!mbs.Success) {
            return mbs;
          }
          bs = (bs.Combine(mbs));
        }
        else {
          bs = MatchResult.Fail;
        }
        return bs;
      }

      /// <summary>
      /// Each Statement alternative built on currBs is yielded as it is.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, 
        IMatchResult currBs,
        IMatchContext ctxt
      ) {
        IMatchResult bs = currBs;
        if (compound is HvRoutineBodyStat) {
          HvRoutineBodyStat c = (HvRoutineBodyStat)compound;
          foreach (IMatchResult mbs in StatementPropMatcher
           .MultiMatchCompound(c.Statement, bs, ctxt)) {

            bs = mbs;
            yield return bs;
          }
        }
      }

      #endregion
      #region Machinery
      /// <summary>
      /// Writes "(HvRoutineBodyStat _: ((@`_.Statement` :S)))".
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
        builder.Append("(");
        builder.Append("HvRoutineBodyStat _");
        builder.Append(": (");

        builder.Append("(");
        builder.Append("@`_.Statement` :");
        StatementPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
      #endregion
    }
    #endregion
  }
  public abstract partial class MatcherProcessor : BaseMatcherProcessor {
    #region Public Types
    public partial class HvSelectClusterByMatcher : BaseTypeMatcher {
      #region Constructor and Properties
      /// <summary>
      /// Sequence matcher over the ordered column values of the CLUSTER BY node.
      /// </summary>
      private ISeqMatcher<global::Miberia.AnsiSql.AST.SqlOrderByValue> ColumnsPropMatcher;
      public HvSelectClusterByMatcher(ISeqMatcher<global::Miberia.AnsiSql.AST.SqlOrderByValue> ColumnsPropMatcher) {
        this.ColumnsPropMatcher = ColumnsPropMatcher;
      }
      #endregion
      #region Public Methods
      /// <summary>
      /// The whole Columns sequence is handed to the sequence matcher in one call, with 0 as its
      /// first argument.
      /// </summary>
      public override IMatchResult Match(ICompound compound) {
        IMatchResult bs;
        if (compound is HvSelectClusterBy) {
          HvSelectClusterBy c = (HvSelectClusterBy)compound;
          bs = new MatchResult(true);
          IMatchResult mbs;
          mbs = ColumnsPropMatcher.Match(0, c.Columns);
          if (!mbs.Success) {
            return mbs;
          }
          bs = (bs.Combine(mbs));
        }
        else {
          bs = MatchResult.Fail;
        }
        return bs;
      }

      /// <summary>
      /// Each alternative the sequence matcher produces for Columns, starting from currBs, is
      /// yielded in turn.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, 
        IMatchResult currBs,
        IMatchContext ctxt
      ) {
        IMatchResult bs = currBs;
        if (compound is HvSelectClusterBy) {
          HvSelectClusterBy c = (HvSelectClusterBy)compound;
          foreach (IMatchResult mbs in ColumnsPropMatcher
           .MultiMatch(0, c.Columns, bs, ctxt)) {

            bs = mbs;
            yield return bs;
          }
        }
      }

      #endregion
      #region Machinery
      /// <summary>
      /// Writes "(HvSelectClusterBy _: ((@`_.Columns` :L)))", where L is the sequence matcher's own
      /// pattern text.
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
        builder.Append("(");
        builder.Append("HvSelectClusterBy _");
        builder.Append(": (");

        builder.Append("(");
        builder.Append("@`_.Columns` :");
        ColumnsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
      #endregion
    }
    #endregion
  }
  public abstract partial class MatcherProcessor : BaseMatcherProcessor {
    #region Public Types
    public partial class HvSetUnsetSerdePropertiesMatcher : BaseTypeMatcher {
      #region Constructor and Properties
      /// <summary>
      /// SetUnset is matched as an atom and Properties as a compound, so the two fields are used
      /// through different match calls.
      /// </summary>
      private IMatcher SetUnsetPropMatcher;
      private IMatcher PropertiesPropMatcher;
      public HvSetUnsetSerdePropertiesMatcher(IMatcher SetUnsetPropMatcher, IMatcher PropertiesPropMatcher) {
        this.SetUnsetPropMatcher = SetUnsetPropMatcher;
        this.PropertiesPropMatcher = PropertiesPropMatcher;
      }
      #endregion
      #region Public Methods
      /// <summary>
      /// Checks SetUnset before Properties; a SetUnset failure returns without touching Properties.
      /// </summary>
      public override IMatchResult Match(ICompound compound) {
        IMatchResult bs;
        if (compound is HvSetUnsetSerdeProperties) {
          HvSetUnsetSerdeProperties c = (HvSetUnsetSerdeProperties)compound;
          bs = new MatchResult(true);
          IMatchResult mbs;
          mbs = SetUnsetPropMatcher.MatchAtom(c.SetUnset);
          if (!mbs.Success) {
            return mbs;
          }
          bs = (bs.Combine(mbs));
          // Properties is a compound, so MatchCompound is used here instead of MatchAtom.
          mbs = PropertiesPropMatcher.MatchCompound(c.Properties);
          if (!mbs.Success) {
            return mbs;
          }
          bs = (bs.Combine(mbs));
        }
        else {
          bs = MatchResult.Fail;
        }
        return bs;
      }

      /// <summary>
      /// Every Properties alternative is built on the SetUnset alternative currently in bs, giving
      /// the cross product of the two.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, 
        IMatchResult currBs,
        IMatchContext ctxt
      ) {
        IMatchResult bs = currBs;
        if (compound is HvSetUnsetSerdeProperties) {
          HvSetUnsetSerdeProperties c = (HvSetUnsetSerdeProperties)compound;
          foreach (IMatchResult mbs in SetUnsetPropMatcher
           .MultiMatchAtom(c.SetUnset, bs, ctxt)) {

            bs = mbs;
            foreach (IMatchResult mbs1 in PropertiesPropMatcher
             .MultiMatchCompound(c.Properties, bs, ctxt)) {

              bs = mbs1;
              yield return bs;
            }
          }
        }
      }

      #endregion
      #region Machinery
      /// <summary>
      /// Writes "(HvSetUnsetSerdeProperties _: ((@`_.SetUnset` :S)&amp;(@`_.Properties` :P)))".
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
        builder.Append("(");
        builder.Append("HvSetUnsetSerdeProperties _");
        builder.Append(": (");

        builder.Append("(");
        builder.Append("@`_.SetUnset` :");
        SetUnsetPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Properties` :");
        PropertiesPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
      #endregion
    }
    #endregion
  }
  public abstract partial class MatcherProcessor : BaseMatcherProcessor {
    #region Public Types
    public partial class HvSetUnsetLocationMatcher : BaseTypeMatcher {
      #region Constructor and Properties
      /// <summary>
      /// SetUnset is an atom property and LocationExpr a compound property, so they are matched
      /// with MatchAtom and MatchCompound.
      /// </summary>
      private IMatcher SetUnsetPropMatcher;
      private IMatcher LocationExprPropMatcher;
      public HvSetUnsetLocationMatcher(IMatcher SetUnsetPropMatcher, IMatcher LocationExprPropMatcher) {
        this.SetUnsetPropMatcher = SetUnsetPropMatcher;
        this.LocationExprPropMatcher = LocationExprPropMatcher;
      }
      #endregion
      #region Public Methods
      /// <summary>
      /// Follows the same order as the other two-property matchers: SetUnset, then LocationExpr,
      /// stopping at the first failure.
      /// </summary>
      public override IMatchResult Match(ICompound compound) {
        IMatchResult bs;
        if (compound is HvSetUnsetLocation) {
          HvSetUnsetLocation c = (HvSetUnsetLocation)compound;
          bs = new MatchResult(true);
          IMatchResult mbs;
          mbs = SetUnsetPropMatcher.MatchAtom(c.SetUnset);
          if (!mbs.Success) {
            return mbs;
          }
          bs = (bs.Combine(mbs));
          mbs = LocationExprPropMatcher.MatchCompound(c.LocationExpr);
          if (!mbs.Success) {
            return mbs;
          }
          bs = (bs.Combine(mbs));
        }
        else {
          bs = MatchResult.Fail;
        }
        return bs;
      }

      /// <summary>
      /// Yields each LocationExpr alternative extending each SetUnset alternative, in nested order.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, 
        IMatchResult currBs,
        IMatchContext ctxt
      ) {
        IMatchResult bs = currBs;
        if (compound is HvSetUnsetLocation) {
          HvSetUnsetLocation c = (HvSetUnsetLocation)compound;
          foreach (IMatchResult mbs in SetUnsetPropMatcher
           .MultiMatchAtom(c.SetUnset, bs, ctxt)) {

            bs = mbs;
            foreach (IMatchResult mbs1 in LocationExprPropMatcher
             .MultiMatchCompound(c.LocationExpr, bs, ctxt)) {

              bs = mbs1;
              yield return bs;
            }
          }
        }
      }

      #endregion
      #region Machinery
      /// <summary>
      /// Writes "(HvSetUnsetLocation _: ((@`_.SetUnset` :S)&amp;(@`_.LocationExpr` :L)))".
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
        builder.Append("(");
        builder.Append("HvSetUnsetLocation _");
        builder.Append(": (");

        builder.Append("(");
        builder.Append("@`_.SetUnset` :");
        SetUnsetPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.LocationExpr` :");
        LocationExprPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
      #endregion
    }
    #endregion
  }
  public abstract partial class MatcherProcessor : BaseMatcherProcessor {
    #region Public Types
    public partial class HvSetStatementMatcher : BaseTypeMatcher {
      #region Constructor and Properties
      /// <summary>
      /// Sequence matcher applied to the statement's list of HvSetItem values.
      /// </summary>
      private ISeqMatcher<HvSetItem> ValuePropMatcher;
      public HvSetStatementMatcher(ISeqMatcher<HvSetItem> ValuePropMatcher) {
        this.ValuePropMatcher = ValuePropMatcher;
      }
      #endregion
      #region Public Methods
      /// <summary>
      /// Matches the whole Value sequence in one call; its failure is returned unchanged.
      /// </summary>
      public override IMatchResult Match(ICompound compound) {
        IMatchResult bs;
        if (compound is HvSetStatement) {
          HvSetStatement c = (HvSetStatement)compound;
          bs = new MatchResult(true);
          IMatchResult mbs;
          mbs = ValuePropMatcher.Match(0, c.Value);
          if (!mbs.Success) {
            return mbs;
          }
          bs = (bs.Combine(mbs));
        }
        else {
          bs = MatchResult.Fail;
        }
        return bs;
      }

      /// <summary>
      /// Each alternative the sequence matcher yields for Value, built on currBs, is passed
      /// through.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, 
        IMatchResult currBs,
        IMatchContext ctxt
      ) {
        IMatchResult bs = currBs;
        if (compound is HvSetStatement) {
          HvSetStatement c = (HvSetStatement)compound;
          foreach (IMatchResult mbs in ValuePropMatcher
           .MultiMatch(0, c.Value, bs, ctxt)) {

            bs = mbs;
            yield return bs;
          }
        }
      }

      #endregion
      #region Machinery
      /// <summary>
      /// Writes "(HvSetStatement _: ((@`_.Value` :V)))".
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
        builder.Append("(");
        builder.Append("HvSetStatement _");
        builder.Append(": (");

        builder.Append("(");
        builder.Append("@`_.Value` :");
        ValuePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
      #endregion
    }
    #endregion
  }
  public abstract partial class MatcherProcessor : BaseMatcherProcessor {
    #region Public Types
    public partial class HvShowPartitionsMatcher : BaseTypeMatcher {
      #region Constructor and Properties
      private IMatcher NamePropMatcher;
      /// <summary>
      /// The four clause matchers are OptionMatchers because the matching node properties are
      /// optional; each one's Specified flag says whether the clause must be present.
      /// </summary>
      private OptionMatcher PartitionClausePropMatcher;
      private OptionMatcher WhereClausePropMatcher;
      private OptionMatcher OrderByPropMatcher;
      private OptionMatcher LimitClausePropMatcher;
      public HvShowPartitionsMatcher(IMatcher NamePropMatcher, OptionMatcher PartitionClausePropMatcher, OptionMatcher WhereClausePropMatcher, OptionMatcher OrderByPropMatcher, OptionMatcher LimitClausePropMatcher) {
        this.NamePropMatcher = NamePropMatcher;
        this.PartitionClausePropMatcher = PartitionClausePropMatcher;
        this.WhereClausePropMatcher = WhereClausePropMatcher;
        this.OrderByPropMatcher = OrderByPropMatcher;
        this.LimitClausePropMatcher = LimitClausePropMatcher;
      }
      #endregion
      #region Public Methods
      /// <summary>
      /// Checks Name, then PartitionClause, WhereClause, OrderBy and LimitClause in that order,
      /// combining each success and returning at the first failure. For example, a node with no
      /// WhereClause fails at that step when WhereClausePropMatcher is Specified, and OrderBy and
      /// LimitClause are never looked at.
      /// </summary>
      public override IMatchResult Match(ICompound compound) {
        IMatchResult bs;
        if (compound is HvShowPartitions) {
          HvShowPartitions c = (HvShowPartitions)compound;
          bs = new MatchResult(true);
          IMatchResult mbs;
          // Name is required, so it is matched directly with no presence check.
          mbs = NamePropMatcher.MatchCompound(c.Name);
          if (!mbs.Success) {
            return mbs;
          }
          bs = (bs.Combine(mbs));
          // A present clause is matched only when the matcher is Specified, and .Value unwraps it
          // for the inner matcher.
          if (c.PartitionClause.HasValue && PartitionClausePropMatcher.Specified) {
            mbs = PartitionClausePropMatcher.Matcher.MatchCompound(c.PartitionClause.Value);
          } else if (!c.PartitionClause.HasValue && !PartitionClausePropMatcher.Specified) {
            mbs = new MatchResult(true);
          } else {
            // Present without Specified, or Specified without present, fails at once.
            mbs = MatchResult.Fail;
          }
          if (!mbs.Success) {
            return mbs;
          }
          bs = (bs.Combine(mbs));
          // Same presence rule as PartitionClause, applied to WhereClause.
          if (c.WhereClause.HasValue && WhereClausePropMatcher.Specified) {
            mbs = WhereClausePropMatcher.Matcher.MatchCompound(c.WhereClause.Value);
          } else if (!c.WhereClause.HasValue && !WhereClausePropMatcher.Specified) {
            mbs = new MatchResult(true);
          } else {
            mbs = MatchResult.Fail;
          }
          if (!mbs.Success) {
            return mbs;
          }
          bs = (bs.Combine(mbs));
          // Same presence rule applied to OrderBy.
          if (c.OrderBy.HasValue && OrderByPropMatcher.Specified) {
            mbs = OrderByPropMatcher.Matcher.MatchCompound(c.OrderBy.Value);
          } else if (!c.OrderBy.HasValue && !OrderByPropMatcher.Specified) {
            mbs = new MatchResult(true);
          } else {
            mbs = MatchResult.Fail;
          }
          if (!mbs.Success) {
            return mbs;
          }
          bs = (bs.Combine(mbs));
          // LimitClause is checked last; when it passes, bs holds the combination of all five
          // property results.
          if (c.LimitClause.HasValue && LimitClausePropMatcher.Specified) {
            mbs = LimitClausePropMatcher.Matcher.MatchCompound(c.LimitClause.Value);
          } else if (!c.LimitClause.HasValue && !LimitClausePropMatcher.Specified) {
            mbs = new MatchResult(true);
          } else {
            mbs = MatchResult.Fail;
          }
          if (!mbs.Success) {
            return mbs;
          }
          bs = (bs.Combine(mbs));
        }
        else {
          bs = MatchResult.Fail;
        }
        // Returns the combined success, or Fail for a node of another type; any failing step has
        // already returned its own result.
        return bs;
      }
      #endregion
    }
    #endregion
  }
}
