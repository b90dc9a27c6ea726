/*
 * Models an ENABLE/DISABLE TRIGGER statement as an immutable syntax node. It extends the shared
 * enable/disable-trigger node with an ON clause, giving four ordered child slots: Actions,
 * Trigger, Triggers and OnClause. The internal constructors validate their input and reject a null
 * member before the base is initialised, while the serializer uses an unchecked overload. Copy and
 * Replace rebuild nodes through TSqlEmit. The nested Builder holds editable member values and,
 * when built, either copies its origin node or emits a fresh one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;


namespace Miberia.Transact.Sql.Ast
{
  public class TSqlEnableDisableTriggerStatement : TSqlEnableDisableTrigger, ISqlStatement
  {
    public const string NodeName = "EnableDisableTriggerStatement";

    /// <summary>
    /// This is the extra child added by this subtype; it is slot 3 in GetSlot and the last value
    /// the serializer writes and reads.
    /// </summary>
    [After("Triggers")]
    public readonly SqlBaseTriggerOnClause OnClause;

    /// <summary>
    /// MemberValidation runs inside the argument list of the chained constructor, so a null member
    /// throws before any base constructor runs; it either returns true or throws, so the
    /// conditional always passes actions through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlEnableDisableTriggerStatement(
      SqlEnableDisableKeyword actions,
      SqlKeyword trigger,
      Choice<SqlKeyword, TSqlNameSequence> triggers,
      SqlBaseTriggerOnClause onClause
    ) : this(
      MemberValidation(actions, trigger, triggers, onClause) ? actions : null,
      trigger,
      triggers,
      onClause,
      0
    ) {}

    [ExcludeFromCodeCoverage]
    static private bool MemberValidation(
      SqlEnableDisableKeyword actions,
      SqlKeyword trigger,
      Choice<SqlKeyword, TSqlNameSequence> triggers,
      SqlBaseTriggerOnClause onClause
    )
    {
      // The checks run in a fixed order and only the first null is reported: with both Actions and
      // Triggers missing, paramName ends as "Actions". Triggers counts as missing when the
      // choice's Value is null.
      string paramName = null;
      if (actions == null) paramName = "Actions";
      else
      if (trigger == null) paramName = "Trigger";
      else
      if (triggers.Value == null) paramName = "Triggers";
      else
      if (onClause == null) paramName = "OnClause";

      if (paramName != null)
        throw new ArgumentNullException(paramName, nameof(TSqlEnableDisableTriggerStatement) + " must not contain null members.");

      return true;
    }

    /// <summary>
    /// The trailing int only separates this unchecked overload from the validating one; the
    /// serializer's CreateObject uses it to rebuild nodes without running MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlEnableDisableTriggerStatement(
      SqlEnableDisableKeyword actions,
      SqlKeyword trigger,
      Choice<SqlKeyword, TSqlNameSequence> triggers,
      SqlBaseTriggerOnClause onClause,
      int __filler
    ) : base(actions, trigger, triggers, 0)
    {
      OnClause = onClause;
    }

    /// <summary>
    /// This runs the same validation as the first constructor, but also hands the source location
    /// to the base so the node keeps its position.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlEnableDisableTriggerStatement(
      SqlEnableDisableKeyword actions,
      SqlKeyword trigger,
      Choice<SqlKeyword, TSqlNameSequence> triggers,
      SqlBaseTriggerOnClause onClause,
      ref LocationInfo locationInfo
    ) : this(
      ref locationInfo,
      MemberValidation(actions, trigger, triggers, onClause) ? actions : null,
      trigger,
      triggers,
      onClause
    ) {}

    [ExcludeFromCodeCoverage]
    protected TSqlEnableDisableTriggerStatement(
      ref LocationInfo locationInfo,
      SqlEnableDisableKeyword actions,
      SqlKeyword trigger,
      Choice<SqlKeyword, TSqlNameSequence> triggers,
      SqlBaseTriggerOnClause onClause
    ) : base(ref locationInfo, actions, trigger, triggers)
    {
      OnClause = onClause;
    }

    /// <summary>
    /// These error-node constructors carry only a location or raw text and never assign OnClause;
    /// NodeFactory uses the location-only and text forms.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlEnableDisableTriggerStatement(
      ref LocationInfo locationInfo, bool isError
    ) : base(ref locationInfo, isError) {}

    [ExcludeFromCodeCoverage]
    protected internal TSqlEnableDisableTriggerStatement(Sequence<PlainAtom> text)
      : base(text) {}

    [ExcludeFromCodeCoverage]
    protected internal TSqlEnableDisableTriggerStatement(
      ref LocationInfo locationInfo
    ) : base(ref locationInfo, true) {}

    [ExcludeFromCodeCoverage]
    protected TSqlEnableDisableTriggerStatement(PlainAtom node) : base(node) {}

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get {return TSqlConstants.EnableDisableTriggerStatement;}
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // The slot order must match the serializer's write order and SlotCount; an index outside 0
      // to 3 throws ArgumentException.
      switch (index)
      {
        case  0: return slot.Fill(Actions);
        case  1: return slot.Fill(Trigger);
        // Triggers is a choice between a keyword and a name sequence, so it fills the slot itself
        // rather than going through slot.Fill.
        case  2: return Triggers.Fill(ref slot);
        case  3: return slot.Fill(OnClause);
      }
      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get {return 4;}
    }

    [ExcludeFromCodeCoverage]
    public static Factory<TSqlEnableDisableTriggerStatement, Builder> Factory
    {
      // The factory is created on first access and reused by later calls.
      get {return factory ??= new NodeFactory();}
    }
    static NodeFactory factory;

    /// <summary>
    /// This is the base-class copy path; passing null for onClause makes Copy keep this node's
    /// OnClause.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override TSqlEnableDisableTrigger CopyEnableDisableTrigger(
      SqlEnableDisableKeyword actions,
      Choice<SqlKeyword, TSqlNameSequence> triggers,
      ICopyTrackerTokenSource trackerTokenSource
    )
    {
      return Copy(actions, triggers, null, trackerTokenSource);
    }

    [ExcludeFromCodeCoverage]
    public TSqlEnableDisableTriggerStatement Copy(
      SqlEnableDisableKeyword actions = null,
      Choice<SqlKeyword, TSqlNameSequence> triggers = default,
      SqlBaseTriggerOnClause onClause = null,
      ICopyTrackerTokenSource trackerTokenSource = null
    )
    {
      // Any argument left at its default keeps this node's value: the object cast makes the
      // actions test a plain reference null check, an Undefined choice keeps Triggers, and a null
      // onClause keeps OnClause. Trigger cannot be replaced through Copy.
      var result = TSqlEmit.Instance.CreateEnableDisableTriggerStatement(
        (object)actions == null ? Actions : actions,
        Trigger,
        triggers.Kind == ChoiceKind.Undefined ? Triggers : triggers,
        onClause ?? OnClause);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Each member passes through the replacer context in slot order and a fresh node is emitted;
      // the readonly fields of this node are not changed.
      return TSqlEmit.Instance.CreateEnableDisableTriggerStatement(
        ctx.Apply(Actions),
        ctx.Apply(Trigger),
        ctx.Apply<SqlKeyword, TSqlNameSequence>(Triggers),
        ctx.Apply(OnClause)
      );
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlEnableDisableTriggerStatement, Builder>
    {
      protected override TSqlEnableDisableTriggerStatement CreateErrorNode(ref LocationInfo location)
      {
        return new TSqlEnableDisableTriggerStatement(ref location);
      }

      protected override TSqlEnableDisableTriggerStatement CreateErrorNode(
        Sequence<PlainAtom> text)
      {
        return new TSqlEnableDisableTriggerStatement(text);
      }

      public override Builder CreateBuilder(TSqlEnableDisableTriggerStatement node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlEnableDisableTriggerStatement>
    {
      public override long Key
      {
        get {return uniqueKey;}
      }

      protected override void WriteChildren(
        TSqlEnableDisableTriggerStatement node, SerializerContext ctx)
      {
        // The write order Actions, Trigger, Triggers, OnClause must stay identical to the order
        // CreateObject reads in, because values are read back by position.
        ctx.Write(node.Actions);
        ctx.Write(node.Trigger);
        node.Triggers.Serialize(ctx);
        ctx.Write(node.OnClause);
      }

      protected override TSqlEnableDisableTriggerStatement CreateObject(
        SerializerContext ctx)
      {
        return new TSqlEnableDisableTriggerStatement(
          (SqlEnableDisableKeyword)ctx.Read(),
          (SqlKeyword)ctx.Read(),
          Choice<SqlKeyword, TSqlNameSequence>.Read(ctx),
          (SqlBaseTriggerOnClause)ctx.Read(),
          0
        );
      }
    }

    /// <summary>
    /// This value is returned as the serializer's Key for this node type.
    /// </summary>
    private const long uniqueKey = 639276723842427242;

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlEnableDisableTriggerStatement>
    {
      /// <summary>
      /// With an origin, the builder starts from the node's Actions, Triggers and OnClause. Trigger
      /// is not held here, so a build from an origin keeps the origin's Trigger through Copy.
      /// </summary>
      public Builder(TSqlEnableDisableTriggerStatement origin = null)
        : base(origin)
      {
        if (origin == null) return;
        actions = origin.Actions;
        triggers = origin.Triggers;
        onClause.Value = origin.OnClause;
      }

      public override int TypeId
      {
        get {return TSqlConstants.EnableDisableTriggerStatement;}
      }

      private SqlEnableDisableKeyword actions;

      public SqlEnableDisableKeyword Actions
      {
        get {return actions;}
        set
        {
          // Null is refused only when there is no origin; with an origin, a null actions reaches
          // Copy and means "keep the origin's Actions".
          if (Origin == null && value == null)
            throw new ArgumentNullException(nameof(value), "Actions value can't be null.");
          actions = value;
          SetModified();
        }
      }

      Zenletia.Common.AST.Choice<SqlKeyword, TSqlNameSequence> triggers;
      ChoiceBuilder<SqlKeyword, TSqlNameSequence> triggersBuilder;

      public ChoiceBuilder<SqlKeyword, TSqlNameSequence> TriggersBuilder
      {
        // The builder is created on first use from the current triggers value; once it exists,
        // BuildImpl builds it and stores the result back into triggers.
        get {return triggersBuilder ??= CreateChoiceBuilder(this.triggers);}
      }

      public Zenletia.Common.AST.Choice<SqlKeyword, TSqlNameSequence> Triggers
      {
        get {return triggers;}
        set
        {
          if (Origin == null && value.Value == null)
            throw new ArgumentNullException(nameof(value), "Triggers value can't be null.");
          triggers = value;
          SetModified();
          // Dropping the builder lets this assigned value take effect; otherwise BuildImpl would
          // overwrite it with the builder's older content.
          triggersBuilder = null;
        }
      }

      BaseBuilder.Member<SqlBaseTriggerOnClause> onClause;

      public SqlBaseTriggerOnClause OnClause
      {
        get {return onClause.Value;}
        set
        {
          // Unlike Actions and Triggers, a null OnClause is refused even when an origin exists.
          onClause.SetValue(
            value ?? throw new ArgumentNullException(nameof(value), "OnClause value can't be null."),
            this
          );
        }
      }

      public TBuilder GetOnClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlBaseTriggerOnClause
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlBaseTriggerOnClause, TNode, TBuilder>(factory, ref onClause);
      }

      public void SetOnClauseBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlBaseTriggerOnClause
      {
        onClause.SetBuilder(builder, this);
      }

      /// <summary>
      /// The proxy receives a ref to the onClause field through the lambda, so it reads and writes
      /// the builder's own member storage.
      /// </summary>
      public MemberProxy<SqlBaseTriggerOnClause> GetOnClauseSlot()
      {
        return CreateMemberProxy<Builder, SqlBaseTriggerOnClause>(
          this, builder => ref builder.onClause);
      }

      protected override TSqlEnableDisableTriggerStatement BuildImpl()
      {
        var origin = Origin;
        // With an origin, the node is produced through Copy, so unchanged members, including
        // Trigger, come from the origin.
        if (origin != null)
          return origin.Copy(
            actions,
            (triggersBuilder != null) ? triggers = triggersBuilder.Build() : triggers,
            onClause.GetValue(),
            CopyTrackerToken);
        // Without an origin, a null member surfaces from TSqlEmit as ArgumentNullException and is
        // rethrown as the builder's missing-member exception.
        try
        {
          return TSqlEmit.Instance.EnableDisableTriggerStatement(
            actions,
            (triggersBuilder != null) ? triggers = triggersBuilder.Build() : triggers,
            onClause.GetValue(),
            Comments);
        }
        catch (ArgumentNullException ex)
        {
          throw GetMissingMemberException(ex);
        }
      }
    }
  }
}
