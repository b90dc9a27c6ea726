/*
 * Defines an immutable syntax-tree node for an ALTER TABLE action with two children: an
 * enable/disable keyword and a keyword node. It also supplies what the tree framework expects:
 * slot access for traversal, copying with substitution, child replacement, a factory for error
 * nodes, a serializer and a mutable builder. The internal constructors validate both children and
 * throw ArgumentNullException before the unchecked protected constructors assign them. Copy,
 * Replace and Builder.BuildImpl build new nodes through TSqlEmit.Instance rather than changing
 * this one. Only Actions can be substituted; Copy reuses Filetable_Namespace from the source node.
 */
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
public class TSqlEnableDisableFileTableNamespaceAction : SqlAlterTableAction {
  public readonly SqlEnableDisableKeyword Actions;
  public readonly TSqlKeyword Filetable_Namespace;
  public const string NodeName = "EnableDisableFileTableNamespaceAction";
  /// <summary>
  /// Set by the static constructor from TSqlLanguageServices.InitToken; each instance constructor
  /// reads it into a discard, so this static value is touched whenever a node is created.
  /// </summary>
  static readonly Nil InitToken;
  /// <summary>
  /// Created on the first read of the Factory property.
  /// </summary>
  static TSqlEnableDisableFileTableNamespaceAction.NodeFactory factory;
  /// <summary>
  /// Returned by Serializer.Key to identify this node type in serialized data.
  /// </summary>
  const long uniqueKey = 639276723842067951L;

  [ExcludeFromCodeCoverage]
  internal TSqlEnableDisableFileTableNamespaceAction(SqlEnableDisableKeyword actions, TSqlKeyword filetable_Namespace) : this(MemberValidation(actions, filetable_Namespace) ? actions : null, filetable_Namespace, 0) {
  }

  [ExcludeFromCodeCoverage]
  static bool MemberValidation(SqlEnableDisableKeyword actions, TSqlKeyword filetable_Namespace) {
    // Reports only the first null in declaration order: if both arguments are null, the exception
    // names Actions.
    string s = actions == null ? "Actions" : filetable_Namespace == null ? "Filetable_Namespace" : null;

    if (s != null) {
      throw new System.ArgumentNullException(s, "TSqlEnableDisableFileTableNamespaceAction must not contain null members.");
    }

    return true;
  }

  [ExcludeFromCodeCoverage]
  protected TSqlEnableDisableFileTableNamespaceAction(SqlEnableDisableKeyword actions, TSqlKeyword filetable_Namespace, int __filler) : base(0) {
    _ = InitToken;
    Actions = actions;
    Filetable_Namespace = filetable_Namespace;
  }

  [ExcludeFromCodeCoverage]
  internal TSqlEnableDisableFileTableNamespaceAction(SqlEnableDisableKeyword actions, TSqlKeyword filetable_Namespace, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(actions, filetable_Namespace) ? actions : null, filetable_Namespace) {
  }

  [ExcludeFromCodeCoverage]
  protected TSqlEnableDisableFileTableNamespaceAction(ref LocationInfo locationInfo, SqlEnableDisableKeyword actions, TSqlKeyword filetable_Namespace) : base(ref locationInfo, false) {
    _ = InitToken;
    Actions = actions;
    Filetable_Namespace = filetable_Namespace;
  }

  [ExcludeFromCodeCoverage]
  protected TSqlEnableDisableFileTableNamespaceAction(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    _ = InitToken;
  }

  [ExcludeFromCodeCoverage]
  protected internal TSqlEnableDisableFileTableNamespaceAction(Sequence<PlainAtom> text) : base(text) {
    _ = InitToken;
  }

  [ExcludeFromCodeCoverage]
  protected internal TSqlEnableDisableFileTableNamespaceAction(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    _ = InitToken;
  }

  [ExcludeFromCodeCoverage]
  protected TSqlEnableDisableFileTableNamespaceAction(PlainAtom node) : base(node) {
    _ = InitToken;
  }

  [ExcludeFromCodeCoverage]
  protected override int AstType {
    get {
      return TSqlConstants.EnableDisableFileTableNamespaceAction;
    }
  }

  [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot) {
    switch (index) {
      case 0: return slot.Fill(Actions);
      case 1: return slot.Fill(Filetable_Namespace);
    }

    throw new System.ArgumentException("Index out of bounds");
  }

  [ExcludeFromCodeCoverage]
  protected override int SlotCount {
    get {
      return 2;
    }
  }

  [ExcludeFromCodeCoverage]
  public static Factory<TSqlEnableDisableFileTableNamespaceAction, Builder> Factory {
    get {
      return factory ?? (factory = new NodeFactory());
    }
  }

  [ExcludeFromCodeCoverage]
  public TSqlEnableDisableFileTableNamespaceAction Copy(SqlEnableDisableKeyword actions = null, ICopyTrackerTokenSource trackerTokenSource = null) {
    var result = TSqlEmit.Instance.CreateEnableDisableFileTableNamespaceAction(actions == null ? Actions : actions, Filetable_Namespace);
    TrackCopy(result, trackerTokenSource);
    return result;
  }

  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx) {
    // Runs ctx.Apply on each child in slot order and builds a new node from the results.
    return TSqlEmit.Instance.CreateEnableDisableFileTableNamespaceAction(ctx.Apply(Actions), ctx.Apply(Filetable_Namespace));
  }

  [ExcludeFromCodeCoverage]
  [NotNull]
  public override LanguageServices Services {
    get {
      return TSqlLanguageServices.Instance;
    }
  }

  static TSqlEnableDisableFileTableNamespaceAction() {
    InitToken = TSqlLanguageServices.InitToken;
  }

  [ExcludeFromCodeCoverage]
  class NodeFactory : Factory<TSqlEnableDisableFileTableNamespaceAction, Builder> {
    protected override TSqlEnableDisableFileTableNamespaceAction CreateErrorNode(ref LocationInfo location) {
      return new TSqlEnableDisableFileTableNamespaceAction(ref location);
    }

    protected override TSqlEnableDisableFileTableNamespaceAction CreateErrorNode(Sequence<PlainAtom> text) {
      return new TSqlEnableDisableFileTableNamespaceAction(text);
    }

    public override Builder CreateBuilder(TSqlEnableDisableFileTableNamespaceAction node) {
      return new TSqlEnableDisableFileTableNamespaceAction.Builder(node);
    }
  }

  [ExcludeFromCodeCoverage]
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer : Compound.CompoundSerializer<TSqlEnableDisableFileTableNamespaceAction> {
    public override long Key {
      get {
        return uniqueKey;
      }
    }

    /// <summary>
    /// The write order must match the read order in CreateObject: Actions first, then
    /// Filetable_Namespace.
    /// </summary>
    protected override void WriteChildren(TSqlEnableDisableFileTableNamespaceAction node, SerializerContext ctx) {
      ctx.Write(node.Actions);
      ctx.Write(node.Filetable_Namespace);
    }

    [return: SuppressMessage("Microsoft.Usage", "CA2241", Justification = "Generated code.")]
    protected override TSqlEnableDisableFileTableNamespaceAction CreateObject(SerializerContext ctx) {
      return new TSqlEnableDisableFileTableNamespaceAction((SqlEnableDisableKeyword)ctx.Read(), (TSqlKeyword)ctx.Read(), 0);
    }
  }

  [ExcludeFromCodeCoverage]
  public class Builder : CompoundBuilder<TSqlEnableDisableFileTableNamespaceAction> {
    SqlEnableDisableKeyword actions;

    /// <summary>
    /// With an origin, actions starts from its Actions. Without one, it starts null and must be set
    /// before building.
    /// </summary>
    public Builder(TSqlEnableDisableFileTableNamespaceAction origin = null) : base(origin) {
      if (origin != null) {
        actions = origin.Actions;
      }
    }

    public override int TypeId {
      get {
        return TSqlConstants.EnableDisableFileTableNamespaceAction;
      }
    }

    public SqlEnableDisableKeyword Actions {
      get {
        return actions;
      }

      set {
        // Null is allowed only when editing an existing node, where Copy treats null as keeping
        // the origin's value.
        if (Origin == null && value == null) {
          throw new ArgumentNullException("value", "Actions value can't be null.");
        }

        actions = value;
        SetModified();
      }
    }

    [return: NotNull]
    protected override TSqlEnableDisableFileTableNamespaceAction BuildImpl() {
      if (Origin != null) {
        return Origin.Copy(actions, CopyTrackerToken);
      }

      try {
        return TSqlEmit.Instance.EnableDisableFileTableNamespaceAction(actions, Comments);
      }
      catch (ArgumentNullException ex) {
        throw GetMissingMemberException(ex);
      }
    }
  }
}
}
