/*
 * Defines an immutable syntax-tree node for an enable-or-disable trigger action with three
 * children: an enable/disable keyword, a trigger keyword, and a Choice that holds either a keyword
 * or a name sequence. Besides the tree plumbing (slots, copy, replace, factory, serializer,
 * builder), it reports the TRIGGER code-unit category and maps its Actions keyword to an Enable or
 * Disable element kind. The internal constructors check all three children before the unchecked
 * protected constructors assign them. Copy and the builder create new nodes through
 * TSqlEmit.Instance. Actions and Triggers can be substituted, while Copy reuses Trigger from the
 * source node.
 */
using SnowFlake.Common.Script.Ast;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using System;
using System.CodeDom.Compiler;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Miberia.Transact.Sql.Ast {
public class TSqlEnableDisableTrigger : SqlAlterTableAction, ISqlCodeUnit, IScriptTopLevelElement {
  public readonly SqlEnableDisableKeyword Actions;
  public readonly SqlKeyword Trigger;
  /// <summary>
  /// A Choice is a value, so null checks look at Triggers.Value. Copy treats a Choice whose Kind is
  /// 0, such as the default argument, as no replacement.
  /// </summary>
  public readonly Choice<SqlKeyword, TSqlNameSequence> Triggers;
  public const string NodeName = "EnableDisableTrigger";
  static readonly Nil InitToken;
  static TSqlEnableDisableTrigger.NodeFactory factory;
  const long uniqueKey = 639276723842069245L;

  [NotNull]
  public string CodeUnitCategory {
    get {
      return "TRIGGER";
    }
  }

  /// <summary>
  /// Only Keyword.Enable yields ElementKind.Enable; every other kind yields Disable. This reads
  /// Actions.Kind, so Actions must be set, and error nodes leave it null.
  /// </summary>
  public ElementKind GetElementKind() {
    if (Actions.Kind != Miberia.AnsiSql.AST.Keyword.Enable) {
      return ElementKind.Disable;
    }

    return ElementKind.Enable;
  }

  [ExcludeFromCodeCoverage]
  internal TSqlEnableDisableTrigger(SqlEnableDisableKeyword actions, SqlKeyword trigger, Choice<SqlKeyword, TSqlNameSequence> triggers) : this(MemberValidation(actions, trigger, triggers) ? actions : null, trigger, triggers, 0) {
  }

  [ExcludeFromCodeCoverage]
  static bool MemberValidation(SqlEnableDisableKeyword actions, SqlKeyword trigger, Choice<SqlKeyword, TSqlNameSequence> triggers) {
    // Checks in the order Actions, Trigger, Triggers and names only the first null found; for the
    // Choice, it is the held Value that is tested.
    string s = actions == null ? "Actions" : trigger == null ? "Trigger" : triggers.Value == null ? "Triggers" : null;

    if (s != null) {
      throw new System.ArgumentNullException(s, "TSqlEnableDisableTrigger must not contain null members.");
    }

    return true;
  }

  [ExcludeFromCodeCoverage]
  protected TSqlEnableDisableTrigger(SqlEnableDisableKeyword actions, SqlKeyword trigger, Choice<SqlKeyword, TSqlNameSequence> triggers, int __filler) : base(0) {
    _ = InitToken;
    Actions = actions;
    Trigger = trigger;
    Triggers = triggers;
  }

  [ExcludeFromCodeCoverage]
  internal TSqlEnableDisableTrigger(SqlEnableDisableKeyword actions, SqlKeyword trigger, Choice<SqlKeyword, TSqlNameSequence> triggers, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(actions, trigger, triggers) ? actions : null, trigger, triggers) {
  }

  [ExcludeFromCodeCoverage]
  protected TSqlEnableDisableTrigger(ref LocationInfo locationInfo, SqlEnableDisableKeyword actions, SqlKeyword trigger, Choice<SqlKeyword, TSqlNameSequence> triggers) : base(ref locationInfo, false) {
    _ = InitToken;
    Actions = actions;
    Trigger = trigger;
    Triggers = triggers;
  }

  [ExcludeFromCodeCoverage]
  protected TSqlEnableDisableTrigger(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    _ = InitToken;
  }

  [ExcludeFromCodeCoverage]
  protected internal TSqlEnableDisableTrigger(Sequence<PlainAtom> text) : base(text) {
    _ = InitToken;
  }

  [ExcludeFromCodeCoverage]
  protected internal TSqlEnableDisableTrigger(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    _ = InitToken;
  }

  [ExcludeFromCodeCoverage]
  protected TSqlEnableDisableTrigger(PlainAtom node) : base(node) {
    _ = InitToken;
  }

  [ExcludeFromCodeCoverage]
  protected override int AstType {
    get {
      return TSqlConstants.EnableDisableTrigger;
    }
  }

  [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot) {
    switch (index) {
      case 0: return slot.Fill(Actions);
      case 1: return slot.Fill(Trigger);
      case 2: return Triggers.Fill(ref slot);
    }

    throw new System.ArgumentException("Index out of bounds");
  }

  [ExcludeFromCodeCoverage]
  protected override int SlotCount {
    get {
      return 3;
    }
  }

  [ExcludeFromCodeCoverage]
  public static Factory<TSqlEnableDisableTrigger, Builder> Factory {
    get {
      return factory ?? (factory = new NodeFactory());
    }
  }

  [ExcludeFromCodeCoverage]
  public TSqlEnableDisableTrigger Copy(SqlEnableDisableKeyword actions = null, Choice<SqlKeyword, TSqlNameSequence> triggers = default, ICopyTrackerTokenSource trackerTokenSource = null) {
    return CopyEnableDisableTrigger(actions, triggers, trackerTokenSource);
  }

  [ExcludeFromCodeCoverage]
  protected virtual TSqlEnableDisableTrigger CopyEnableDisableTrigger(SqlEnableDisableKeyword actions, Choice<SqlKeyword, TSqlNameSequence> triggers, ICopyTrackerTokenSource trackerTokenSource) {
    // Null actions and a Kind-0 triggers both mean keep the current value. For example,
    // Copy(triggers: x) keeps Actions and Trigger and swaps in x.
    var result = TSqlEmit.Instance.CreateEnableDisableTrigger(actions == null ? Actions : actions, Trigger, triggers.Kind == 0 ? Triggers : triggers);
    TrackCopy(result, trackerTokenSource);
    return result;
  }

  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx) {
    // Applies ctx to each child in slot order and builds a new node from the results.
    return TSqlEmit.Instance.CreateEnableDisableTrigger(ctx.Apply(Actions), ctx.Apply(Trigger), ctx.Apply(Triggers));
  }

  [ExcludeFromCodeCoverage]
  [NotNull]
  public override LanguageServices Services {
    get {
      return TSqlLanguageServices.Instance;
    }
  }

  static TSqlEnableDisableTrigger() {
    InitToken = TSqlLanguageServices.InitToken;
  }

  [ExcludeFromCodeCoverage]
  class NodeFactory : Factory<TSqlEnableDisableTrigger, Builder> {
    protected override TSqlEnableDisableTrigger CreateErrorNode(ref LocationInfo location) {
      return new TSqlEnableDisableTrigger(ref location);
    }

    protected override TSqlEnableDisableTrigger CreateErrorNode(Sequence<PlainAtom> text) {
      return new TSqlEnableDisableTrigger(text);
    }

    public override Builder CreateBuilder(TSqlEnableDisableTrigger node) {
      return new TSqlEnableDisableTrigger.Builder(node);
    }
  }

  [ExcludeFromCodeCoverage]
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer : Compound.CompoundSerializer<TSqlEnableDisableTrigger> {
    public override long Key {
      get {
        return uniqueKey;
      }
    }

    /// <summary>
    /// The order must match CreateObject: Actions, then Trigger, then the Choice, which writes
    /// itself and is read back with Choice.Read.
    /// </summary>
    protected override void WriteChildren(TSqlEnableDisableTrigger node, SerializerContext ctx) {
      ctx.Write(node.Actions);
      ctx.Write(node.Trigger);
      node.Triggers.Serialize(ctx);
    }

    [return: SuppressMessage("Microsoft.Usage", "CA2241", Justification = "Generated code.")]
    protected override TSqlEnableDisableTrigger CreateObject(SerializerContext ctx) {
      return new TSqlEnableDisableTrigger((SqlEnableDisableKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Choice<SqlKeyword, TSqlNameSequence>.Read(ctx), 0);
    }
  }

  [ExcludeFromCodeCoverage]
  public class Builder : CompoundBuilder<TSqlEnableDisableTrigger> {
    SqlEnableDisableKeyword actions;
    Choice<SqlKeyword, TSqlNameSequence> triggers;
    /// <summary>
    /// Created lazily from triggers. Once it exists, its built value takes precedence over triggers
    /// in BuildImpl.
    /// </summary>
    ChoiceBuilder<SqlKeyword, TSqlNameSequence> triggersBuilder;

    public Builder(TSqlEnableDisableTrigger origin = null) : base(origin) {
      if (origin != null) {
        actions = origin.Actions;
        triggers = origin.Triggers;
      }
    }

    public override int TypeId {
      get {
        return TSqlConstants.EnableDisableTrigger;
      }
    }

    public SqlEnableDisableKeyword Actions {
      get {
        return actions;
      }

      set {
        if (Origin == null && value == null) {
          throw new ArgumentNullException("value", "Actions value can't be null.");
        }

        actions = value;
        SetModified();
      }
    }

    /// <summary>
    /// Created on first access from the current triggers. Edits made through it are picked up by
    /// BuildImpl.
    /// </summary>
    public ChoiceBuilder<SqlKeyword, TSqlNameSequence> TriggersBuilder {
      get {
        return triggersBuilder ?? (triggersBuilder = CreateChoiceBuilder(triggers));
      }
    }

    public Choice<SqlKeyword, TSqlNameSequence> Triggers {
      get {
        return triggers;
      }

      set {
        // Null is allowed only when an origin exists, since Copy then keeps the origin's Triggers
        // for a default Choice.
        if (Origin == null && value.Value == null) {
          throw new ArgumentNullException("value", "Triggers value can't be null.");
        }

        triggers = value;
        SetModified();

        // Assigning a Choice directly discards any pending builder, so edits made through an
        // earlier TriggersBuilder are dropped.
        triggersBuilder = null;
      }
    }

    [return: NotNull]
    protected override TSqlEnableDisableTrigger BuildImpl() {
      if (Origin != null) {
        var originNode = Origin;
        var newActions = actions;

        // The assignment inside the conditional stores the built Choice back into triggers, so the
        // Triggers property reflects it afterwards.
        var newTriggers = triggersBuilder == null ? triggers : triggers = triggersBuilder.Build();

        // Copy keeps the origin's Trigger and treats null actions or a default Choice as keeping
        // the origin's values.
        return originNode.Copy(newActions, newTriggers, CopyTrackerToken);
      }

      try {
        var emit = TSqlEmit.Instance;
        var newActions = actions;

        var newTriggers = triggersBuilder == null ? triggers : triggers = triggersBuilder.Build();

        // The emitter receives no Trigger keyword here, only actions, triggers and Comments.
        return emit.EnableDisableTrigger(newActions, newTriggers, Comments);
      }
      catch (ArgumentNullException ex) {
        // Converts the emitter's null-argument failure into the builder's missing-member
        // exception.
        throw GetMissingMemberException(ex);
      }
    }
  }
}
}
