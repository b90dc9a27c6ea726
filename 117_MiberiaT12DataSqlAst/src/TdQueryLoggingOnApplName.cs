/*
 * Defines a syntax-tree node with four children in fixed order: the On keyword inherited from
 * TdQueryLoggingOn, an ApplName keyword, an assignment operator, and a value that is either an
 * expression sequence or a single literal expression. The internal constructors validate every
 * member before the base constructor runs. The protected constructors skip that check and are also
 * what the serializer and error paths use. Copy, Replace and the Builder all create new nodes
 * through TdEmit.Instance, so a node is never changed in place. GetSlot, SlotCount and the
 * serializer all walk the children in the same order.
 */
using System.CodeDom;

namespace Miberia.T12Data.Sql.Ast
{
  using System;
  using System.Linq;
  using System.Diagnostics.CodeAnalysis;
  using Zenletia.Common.Tools;
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;

  // compile-time only
  using Zenletia.Common;
  using Miberia.AnsiSql.AST;


  // While it is technically possible to instantiate the NodeBase class directly,
  // it is NOT recommended; for example:
  //
  //    var node = new NodeBase(children); // Probably wrong! Probably hard to maintain!
  //
  // Instead, please use the generated subclasses from either the Emit class,
  // or the node's Factory or Builder; for example:
  //
  //    var node = NodeBase.Builder().Build(children); // Use child node for established language constructs
  //
  //        OR
  //
  //    var node = Emit.NodeBase(children); // Use child node for established language constructs
  //
  public class TdQueryLoggingOnApplName : TdQueryLoggingOn
  {
    /// <summary>
    /// Second child, between the inherited On keyword and Assign; it is slot 1 and the second value
    /// the serializer writes.
    /// </summary>
    public readonly TdKeyword ApplName;

    public readonly SqlOperator Assign;

    /// <summary>
    /// Fourth child. It holds either an expression sequence or one literal. Copy treats a choice
    /// whose Kind is 0 as "nothing supplied".
    /// </summary>
    public readonly Choice<TdExpressionSequence, SqlLiteralExpr> ApplicationNames;

    public const string NodeName = "QueryLoggingOnApplName";

    private static NodeFactory factory;

    /// <summary>
    /// Returned by Serializer.Key so serialized data can be matched back to this node type.
    /// </summary>
    private const long uniqueKey = 639276723623805916L;

    /// <summary>
    /// Validating entry point: MemberValidation runs inside the constructor initializer, so a null
    /// member throws before the base constructor sees it. It only returns true or throws, so the ":
    /// null" branch is never taken.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdQueryLoggingOnApplName(SqlKeyword on, TdKeyword applName, SqlOperator assign, Choice<TdExpressionSequence, SqlLiteralExpr> applicationNames)
        : this(MemberValidation(on, applName, assign, applicationNames) ? on : null, applName, assign, applicationNames, 0)
    {
    }

    /// <summary>
    /// Reports only the first missing member, checked in child order. For example, with both
    /// applName and assign null the exception names "ApplName".
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword on, TdKeyword applName, SqlOperator assign, Choice<TdExpressionSequence, SqlLiteralExpr> applicationNames)
    {
      var isMissing = on == null ? "On"
                        : applName == null ? "ApplName"
                        : assign == null ? "Assign"
                        : applicationNames.Value == null ? "ApplicationNames"
                        : null;

      if (isMissing != null)
      {
        throw new ArgumentNullException(isMissing, "TdQueryLoggingOnApplName must not contain null members.");
      }

      return true;
    }

    /// <summary>
    /// Unvalidated constructor; the extra int only separates this overload from the internal one
    /// with the same child parameters. Serializer.CreateObject uses it, so deserialized nodes skip
    /// MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdQueryLoggingOnApplName(SqlKeyword on, TdKeyword applName, SqlOperator assign, Choice<TdExpressionSequence, SqlLiteralExpr> applicationNames, int __filler)
        : base(on, 0)
    {

      this.ApplName = applName;
      this.Assign = assign;

      this.ApplicationNames = applicationNames;
    }

    /// <summary>
    /// Same validation trick as the first constructor, then attaches source-location information
    /// through the base constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdQueryLoggingOnApplName(SqlKeyword on, TdKeyword applName, SqlOperator assign, Choice<TdExpressionSequence, SqlLiteralExpr> applicationNames, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(on, applName, assign, applicationNames) ? on : null, applName, assign, applicationNames)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdQueryLoggingOnApplName(ref LocationInfo locationInfo, SqlKeyword on, TdKeyword applName, SqlOperator assign, Choice<TdExpressionSequence, SqlLiteralExpr> applicationNames) : base(ref locationInfo, on)
    {

      this.ApplName = applName;
      this.Assign = assign;

      this.ApplicationNames = applicationNames;
    }

    /// <summary>
    /// Sets only the base error state, so ApplName and Assign stay null and ApplicationNames stays
    /// default.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdQueryLoggingOnApplName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    // special constructor only for errors
    [ExcludeFromCodeCoverage]
    protected internal TdQueryLoggingOnApplName(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    // special constructor only for errors
    [ExcludeFromCodeCoverage]
    protected internal TdQueryLoggingOnApplName(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    // special constructor for Not Supported
    [ExcludeFromCodeCoverage]
    protected TdQueryLoggingOnApplName(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        // Must match Builder.TypeId, which returns the same constant.
        return TdConstants.QueryLoggingOnApplName;
      }
    }

    /// <summary>
    /// Slot order 0 to 3 is On, ApplName, Assign, ApplicationNames, matching SlotCount and the
    /// serializer's write order. Any other index throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0:
          return slot.Fill(this.On);

        case 1:
          return slot.Fill(this.ApplName);

        case 2:
          return slot.Fill(this.Assign);

        case 3:
          // The choice fills the slot itself, with whichever alternative it holds.
          return this.ApplicationNames.Fill(ref slot);

        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
        return 4;
      }
    }

    // Node Factory (Can be used for simple node instantiation, but
    // not as replacements for Emit.Compound)

    [ExcludeFromCodeCoverage]
    public new static Factory<TdQueryLoggingOnApplName, Builder> Factory
    {
      get
      {
        // Created on first access and cached in the static field for later calls.
        return factory ?? (factory = new NodeFactory());
      }
    }


    [ExcludeFromCodeCoverage]
    protected override TdQueryLoggingOn CopyQueryLoggingOn(ICopyTrackerTokenSource trackerTokenSource)
    {
      ICopyTrackerTokenSource tokenSource = trackerTokenSource;
      // Passing a default choice (Kind 0) makes Copy keep this node's own ApplicationNames, so the
      // result has the same four children.
      return Copy(default(Choice<TdExpressionSequence, SqlLiteralExpr>), tokenSource);
    }
    [ExcludeFromCodeCoverage]
    public new TdQueryLoggingOnApplName Copy(Choice<TdExpressionSequence, SqlLiteralExpr> applicationNames = default, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // On, ApplName and Assign always come from this node. Only the names can be replaced, and
      // only by a choice with nonzero Kind; Copy() alone duplicates the node.
      var result = TdEmit.Instance.CreateQueryLoggingOnApplName(this.On, this.ApplName, this.Assign, applicationNames.Kind == 0 ? this.ApplicationNames : applicationNames);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Each child is passed through ctx.Apply before a new node is emitted, so replacements
      // anywhere below reach the rebuilt node.
      return TdEmit.Instance.CreateQueryLoggingOnApplName(ctx.Apply(this.On), ctx.Apply(this.ApplName), ctx.Apply(this.Assign), ctx.Apply(this.ApplicationNames));
    }

    // Node node Factory

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdQueryLoggingOnApplName, Builder>
    {
      /// <summary>
      /// Error nodes go to the special error constructors, which set no child fields.
      /// </summary>
      protected override TdQueryLoggingOnApplName CreateErrorNode(ref LocationInfo location)
      {
        return new TdQueryLoggingOnApplName(ref location);
      }

      protected override TdQueryLoggingOnApplName CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TdQueryLoggingOnApplName(text);
      }

      public override Builder CreateBuilder(TdQueryLoggingOnApplName node)
      {
        return new Builder(node);
      }
    }

    // Node Serializer

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TdQueryLoggingOnApplName>
    {
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }
      /// <summary>
      /// Write order must stay On, ApplName, Assign, ApplicationNames, because CreateObject reads
      /// positionally in the same order.
      /// </summary>
      protected override void WriteChildren(TdQueryLoggingOnApplName node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        ctx.Write<SqlKeyword>(node.On);
        ctx.Write<TdKeyword>(node.ApplName);
        ctx.Write<SqlOperator>(node.Assign);
        node.ApplicationNames.Serialize(ctx);
      }

      protected override TdQueryLoggingOnApplName CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // Three casts and a choice read rebuild the children, then the filler constructor creates
        // the node without null validation.
        return new TdQueryLoggingOnApplName((SqlKeyword)ctx.Read(), (TdKeyword)ctx.Read(), (SqlOperator)ctx.Read(), Choice<TdExpressionSequence, SqlLiteralExpr>.Read(ctx), 0);
      }
    }

    // Node Builder

    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<TdQueryLoggingOnApplName>
    {
  
      /// <summary>
      /// Plain value used at build time unless a sub-builder has been created.
      /// </summary>
      private Choice<TdExpressionSequence, SqlLiteralExpr> applicationNames;
      /// <summary>
      /// Created lazily by ApplicationNamesBuilder. When present, BuildImpl takes its result over
      /// the plain field.
      /// </summary>
      private ChoiceBuilder<TdExpressionSequence, SqlLiteralExpr> applicationNamesBuilder;

      public Builder(TdQueryLoggingOnApplName origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          this.applicationNames = origin.ApplicationNames;
        }
      }

      public override int TypeId
      {
        get
        {
          return TdConstants.QueryLoggingOnApplName;
        }
      }

      public ChoiceBuilder<TdExpressionSequence, SqlLiteralExpr> ApplicationNamesBuilder
      {
        get
        {
          // Starts from the current applicationNames value; later calls return the same builder
          // until the setter discards it.
          return applicationNamesBuilder ?? (applicationNamesBuilder = base.CreateChoiceBuilder(applicationNames));
        }
      }

      public Choice<TdExpressionSequence, SqlLiteralExpr> ApplicationNames
      {
        get
        {
          return applicationNames;
        }
        set
        {
          // A null Value is rejected only when building from scratch. With an origin, a Kind-0
          // choice makes Copy fall back to the origin's names.
          if (this.Origin == null && value.Value == null)
          {
            throw new ArgumentNullException("value", "ApplicationNames value can't be null.");
          }

          this.applicationNames = value;

          this.SetModified();
          // Dropping the sub-builder makes the value just set win at build time instead of stale
          // builder contents.
          applicationNamesBuilder = null;
        }      
      }

      protected override TdQueryLoggingOnApplName BuildImpl()
      {
        if (this.Origin != null)
        {
          // Keeps the origin's On, ApplName and Assign. A sub-builder's result is also stored back
          // into applicationNames before copying.
          return ((TdQueryLoggingOnApplName)this.Origin).Copy(this.applicationNamesBuilder != null ? this.applicationNames = applicationNamesBuilder.Build() : this.applicationNames, this.CopyTrackerToken);
        }

        try
        {
          // Without an origin, only the names and comments are passed; TdEmit supplies the other
          // children.
          return TdEmit.Instance.QueryLoggingOnApplName(this.applicationNamesBuilder != null ? this.applicationNames = applicationNamesBuilder.Build() : this.applicationNames, this.Comments);
        }
        catch (ArgumentNullException e)
        {
          // Turns the null-argument failure into the builder's missing-member exception.
          throw this.GetMissingMemberException(e);
        }
      }
    }
  }
}
