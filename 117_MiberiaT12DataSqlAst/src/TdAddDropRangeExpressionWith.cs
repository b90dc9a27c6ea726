/*
 * Models an alter-partitioning clause that holds either an add-range or a drop-range action, plus
 * an optional with-insert/delete part. Nodes keep their two children in readonly fields. Traversal
 * reads them through numbered slots, Replace rebuilds the node through a context, and the nested
 * Serializer writes and reads them. To change a node, the nested Builder either copies an origin
 * node with new children or has TdEmit create a fresh node.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Miberia.T12Data.Sql.Ast
{
  [ExcludeFromCodeCoverage]
  public class TdAddDropRangeExpressionWith: TdAlterPartitioning
  {
    /// <summary>
    /// Holds one of the two alternatives. The constructors routed through MemberValidation reject a
    /// choice whose Value is null, but the filler overload used by deserialization skips that
    /// check.
    /// </summary>
    public readonly Choice<TdAddRangeExpression,TdDropRangeExpression> Action;
    public readonly Option<TdWithInsertDelete> With;
    public const string NodeName = "AddDropRangeExpressionWith";
    static TdAddDropRangeExpressionWith.NodeFactory factory;
    /// <summary>
    /// The nested Serializer returns this as its Key.
    /// </summary>
    private const long uniqueKey = 639276723623384715L;

    #region Constructors
  
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Choice<TdAddRangeExpression,TdDropRangeExpression> action)
    {
      // The parameter name given is "Action". When building without an origin, the Builder catches
      // this ArgumentNullException and turns it into its missing-member error.
      if (action.Value == null) throw new System.ArgumentNullException("Action", "TdAddDropRangeExpressionWith must not contain null members.");

      return true;
    }

    [ExcludeFromCodeCoverage]
    internal TdAddDropRangeExpressionWith(Choice<TdAddRangeExpression,TdDropRangeExpression> action, Option<TdWithInsertDelete> with) : this(MemberValidation(action) ? action : default, with, 0) { }

    [ExcludeFromCodeCoverage]
    internal TdAddDropRangeExpressionWith(Choice<TdAddRangeExpression,TdDropRangeExpression> action, Option<TdWithInsertDelete> with, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(action) ? action : default, with) { }

    [ExcludeFromCodeCoverage]
    protected TdAddDropRangeExpressionWith(Choice<TdAddRangeExpression,TdDropRangeExpression> action, Option<TdWithInsertDelete> with, int __filler):
      base(0)

    {
      Action = action;
      With = with;
    }
    [ExcludeFromCodeCoverage]
    protected TdAddDropRangeExpressionWith(ref LocationInfo locationInfo, Choice<TdAddRangeExpression,TdDropRangeExpression> action, Option<TdWithInsertDelete> with)
      : base(ref locationInfo, false){
      Action = action;
      With = with;
    }

    /// <summary>
    /// The error-node constructors leave Action and With at their defaults.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdAddDropRangeExpressionWith(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TdAddDropRangeExpressionWith(Sequence<PlainAtom> text)
      : base(text){
    }

    [ExcludeFromCodeCoverage]
    protected internal TdAddDropRangeExpressionWith(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdAddDropRangeExpressionWith(PlainAtom node)
      : base(node) 
    { }

    #endregion

    #region Properties

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return TdConstants.AddDropRangeExpressionWith; }
    }
    #endregion

    #region Methods

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot 0 is Action and slot 1 is With, matching SlotCount of 2. Any other index throws.
      switch (index)
      {
      case 0: return Action.Fill(ref slot);
      case 1: return With.Fill(ref slot);
      }
      throw new System.ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 2; }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<TdAddDropRangeExpressionWith, Builder> Factory
    {
      // The lazy creation has no lock, so concurrent first calls may each create a NodeFactory,
      // and the last assignment wins.
      get { return TdAddDropRangeExpressionWith.factory ?? (TdAddDropRangeExpressionWith.factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    public TdAddDropRangeExpressionWith Copy(
      Choice<TdAddRangeExpression,TdDropRangeExpression> action = default(Choice<TdAddRangeExpression,TdDropRangeExpression>), 
      Option<TdWithInsertDelete>? with = null , 
      ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // An action of Kind Empty, which is what the default argument gives, keeps the current
      // Action. A null with keeps the current With, and otherwise the given option replaces it.
      var node = TdEmit.Instance.CreateAddDropRangeExpressionWith(
        action.Kind == ChoiceKind.Empty ? Action : action, 
         with != null ? with.Value : With);
      // Links the new node to this one through the optional token source.
      TrackCopy(node, trackerTokenSource);
      return node;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Each child is passed through the context before a new node is created, so the node is
      // rebuilt rather than changed in place.
      return TdEmit.Instance.CreateAddDropRangeExpressionWith(ctx.Apply(Action), ctx.Apply(With));
    }

    #endregion

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdAddDropRangeExpressionWith, Builder>
    {
      protected override TdAddDropRangeExpressionWith CreateErrorNode(ref LocationInfo location)
      {
        return new TdAddDropRangeExpressionWith(ref location);
      }

      protected override TdAddDropRangeExpressionWith CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TdAddDropRangeExpressionWith(text);
      }

      public override Builder CreateBuilder(TdAddDropRangeExpressionWith node)
      {
        return new Builder(node);
      }
    }

    #region WriteChildren
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TdAddDropRangeExpressionWith>
    {
      public override long Key
      {
        get { return TdAddDropRangeExpressionWith.uniqueKey; }
      }
      
      protected override void WriteChildren(TdAddDropRangeExpressionWith node, SerializerContext ctx)
      {
        // Action is written before With. CreateObject reads them back in that same order.
        node.Action.Serialize(ctx);
        node.With.Serialize(ctx);
      }
      
      protected override TdAddDropRangeExpressionWith CreateObject(SerializerContext ctx)
      {
        // Uses the filler constructor, so a deserialized Action is not checked for null.
        return new TdAddDropRangeExpressionWith(Choice<TdAddRangeExpression,TdDropRangeExpression>.Read(ctx), Option<TdWithInsertDelete>.Read(ctx), 0);
      }
    }
    #endregion
    
    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<TdAddDropRangeExpressionWith>
    {
      #region Members
      private Choice<TdAddRangeExpression,TdDropRangeExpression> action;
      private ChoiceBuilder<TdAddRangeExpression,TdDropRangeExpression> actionBuilder;
      private Member<TdWithInsertDelete> with;
      private static MemberAccessor<TdWithInsertDelete, Builder> withAccessor;
      #endregion

      #region Constructors
      /// <summary>
      /// Copies Action from the origin, but copies With only when the origin's option has a value.
      /// </summary>
      public Builder(TdAddDropRangeExpressionWith origin = null): base(origin)
      {
        if (origin != null)
        {
          action = origin.Action;
          if (origin.With.HasValue)
            with.Value = origin.With.Value;
        }
      }

      #endregion

      #region Properties
      public override int TypeId
      {
        get { return TdConstants.AddDropRangeExpressionWith; }
      }
      
      public ChoiceBuilder<TdAddRangeExpression,TdDropRangeExpression> ActionBuilder
      {
        // Created on first use from the current action. The Action setter clears it so that a
        // stale builder cannot override a newer value.
        get { return actionBuilder ?? (actionBuilder = CreateChoiceBuilder(action)); }
      }
      
      public Choice<TdAddRangeExpression,TdDropRangeExpression> Action
      {
        get { return action; }
        set
        {
          // A null action is rejected only when the builder has no origin.
          if (Origin == null && value.Value == null) throw new System.ArgumentNullException("value", "Action value can't be null.");
          this.action = value;
          SetModified();
          this.actionBuilder = null;
        }
      }

      public TdWithInsertDelete With
      {
        get { return with.Value; }
        set { this.with.SetValue(value, this);  }
      }

      public TBuilder GetWithBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode: TdWithInsertDelete
        where TBuilder: BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref this.with);
      }
      
      public void SetWithBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: TdWithInsertDelete
      {
        this.with.SetBuilder(builder, this);
      }
      
      public MemberProxy<TdWithInsertDelete> GetWithSlot()
      {
        return CreateMemberProxy(this, Builder.withAccessor ?? (Builder.withAccessor = new MemberAccessor<TdWithInsertDelete, Builder>(b => ref b.with)));
      }
      #endregion

      #region Methods
      protected override TdAddDropRangeExpressionWith BuildImpl()
      {
        // Nested builders win over stored values. When actionBuilder exists, its result is also
        // written back into action.
        if (Origin != null) 
          return Origin.Copy(actionBuilder != null ? action = actionBuilder.Build() : action,
                             Option.New(with.Builder?.Build() ?? with.Value), CopyTrackerToken);
      
        try { 
          // Without an origin the node is created from scratch, so a required member that is still
          // missing surfaces here as an ArgumentNullException.
          var res = TdEmit.Instance.AddDropRangeExpressionWith(actionBuilder != null ? action = actionBuilder.Build() : action, with.Builder?.Build() ?? with.Value);
          return res;
        }
        catch (System.ArgumentNullException ex)
        {
          // Wraps the ArgumentNullException in the builder's missing-member exception rather than
          // letting it escape as is.
          throw GetMissingMemberException(ex);
        }
      }
      #endregion
    }
  }
}
