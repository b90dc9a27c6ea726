/*
 * Defines the syntax-tree node for a prompt option, whose one child, Noprompt, is a Choice between
 * an OrasAcceptPromptClause and an OrasKeyword. Validation looks at the value inside the Choice
 * and rejects a null one, while unchecked constructors serve the serializer and error constructors
 * cover a location or raw text. Copy keeps the current child unless it is given a Choice whose
 * Kind is not the default. The Builder keeps both a Choice value and an optional ChoiceBuilder;
 * when the builder exists, BuildImpl builds it first and stores the result before creating the
 * node.
 */
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Script.Ast;

#pragma warning disable 1634, 1691, 1572, 1573, 1591
#region Node Class
public class OrasPromptOption : global::Miberia.Ora.Script.Ast.OrasAcceptOption {
  /// <summary>
  /// A two-way Choice rather than a single node type; slots, serialization and replacement all go
  /// through the Choice's own Fill, Serialize, Read and ctx.Apply helpers.
  /// </summary>
  public readonly global::Zenletia.Common.AST.Choice<global::Miberia.Ora.Script.Ast.OrasAcceptPromptClause,global::Miberia.Ora.Script.Ast.OrasKeyword> Noprompt;
  public const string NodeName = "PromptOption";
  static NodeFactory factory;
  /// <summary>
  /// Returned as the Key of the nested Serializer.
  /// </summary>
  private const long uniqueKey = 639276724017949712L;

  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  static bool MemberValidation(global::Zenletia.Common.AST.Choice<global::Miberia.Ora.Script.Ast.OrasAcceptPromptClause,global::Miberia.Ora.Script.Ast.OrasKeyword> noprompt)
  {
    // The check is on noprompt.Value, so a default Choice, whose Value is presumably null, fails
    // here with "Noprompt" as the parameter name.
    var nullMemberName = noprompt.Value == null? "Noprompt" : null;
    if(nullMemberName != null) {
      throw new global::System.ArgumentNullException(nullMemberName, "OrasPromptOption must not contain null members.");
    }
    return true;
  }

  /// <summary>
  /// Validation either throws or returns true, so the default in the conditional is never reached.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal OrasPromptOption(global::Zenletia.Common.AST.Choice<global::Miberia.Ora.Script.Ast.OrasAcceptPromptClause,global::Miberia.Ora.Script.Ast.OrasKeyword> noprompt) : this(MemberValidation(noprompt) ? noprompt : default, 0) { }

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal OrasPromptOption(global::Zenletia.Common.AST.Choice<global::Miberia.Ora.Script.Ast.OrasAcceptPromptClause,global::Miberia.Ora.Script.Ast.OrasKeyword> noprompt, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(noprompt) ? noprompt : default) { }

  /// <summary>
  /// Stores the Choice unchecked; the int parameter only selects this overload, and the
  /// serializer's CreateObject calls it.
  /// </summary>
  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  protected OrasPromptOption(global::Zenletia.Common.AST.Choice<global::Miberia.Ora.Script.Ast.OrasAcceptPromptClause,global::Miberia.Ora.Script.Ast.OrasKeyword> noprompt, int __filler) : base(0)
  {
    this.Noprompt = noprompt;
  }

  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  protected OrasPromptOption(ref LocationInfo locationInfo, global::Zenletia.Common.AST.Choice<global::Miberia.Ora.Script.Ast.OrasAcceptPromptClause,global::Miberia.Ora.Script.Ast.OrasKeyword> noprompt) : base(ref locationInfo, false)
  {
    this.Noprompt = noprompt;
  }

  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  protected OrasPromptOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
  {
  }

  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  protected internal OrasPromptOption(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
    : base(text) {
  }

  /// <summary>
  /// Error-node constructor: isError is true and Noprompt keeps its default value; NodeFactory
  /// builds error nodes from a location through it.
  /// </summary>
  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  protected internal OrasPromptOption(ref LocationInfo locationInfo)
    : base(ref locationInfo, true) {
  }

  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  protected OrasPromptOption(global::Zenletia.Common.AST.PlainAtom node)
    : base(node) {
  }

  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  protected override int AstType {
    get {
      return global::Miberia.Ora.Script.Ast.OrasConstants.PromptOption;
    }
  }
  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
  {
    // Case 0 lets the Choice fill the slot with whichever alternative it holds; any other index
    // throws, matching SlotCount of 1.
    switch(index) {
    case 0 : {
      return Noprompt.Fill(ref slot);
    }
    }
    throw new System.ArgumentException("Index out of bounds");
  }

  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  protected override int SlotCount { get { return 1; } }
  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  public static Factory<OrasPromptOption, Builder> Factory { get { return (factory == null? (factory = new NodeFactory()) : factory); }  }

  /// <summary>
  /// A default Choice means no override: the default parameter value makes Copy reuse the node's
  /// own Noprompt.
  /// </summary>
  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  public OrasPromptOption Copy(global::Zenletia.Common.AST.Choice<global::Miberia.Ora.Script.Ast.OrasAcceptPromptClause,global::Miberia.Ora.Script.Ast.OrasKeyword> noprompt = default(global::Zenletia.Common.AST.Choice<global::Miberia.Ora.Script.Ast.OrasAcceptPromptClause,global::Miberia.Ora.Script.Ast.OrasKeyword>), ICopyTrackerTokenSource trackerTokenSource = null)
  {
    // Example: Copy() leaves noprompt.Kind at its default, so CreatePromptOption receives
    // this.Noprompt; Copy(x) with a non-default x.Kind uses x instead.
    var result = global::Miberia.Ora.Script.Ast.OrasEmit.Instance.CreatePromptOption(
      noprompt.Kind != default(global::Zenletia.Common.AST.ChoiceKind)? noprompt : Noprompt);
    TrackCopy(result, trackerTokenSource);
    return result;
  }

  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  protected override global::Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
  {
    // The generic ctx.Apply overload takes both alternative types, so the replacement stays a
    // Choice of the same two kinds.
    return global::Miberia.Ora.Script.Ast.OrasEmit.Instance.CreatePromptOption(
      ctx.Apply<global::Miberia.Ora.Script.Ast.OrasAcceptPromptClause,global::Miberia.Ora.Script.Ast.OrasKeyword>(Noprompt)
       );
  }

  #region Factory

  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  class NodeFactory : Factory<OrasPromptOption, Builder> {
    protected override OrasPromptOption CreateErrorNode(ref LocationInfo location) {
      return new OrasPromptOption(ref location);
    }

    protected override OrasPromptOption CreateErrorNode(Sequence<PlainAtom> text) {
      return new OrasPromptOption(text);
    }

    public override Builder CreateBuilder(OrasPromptOption node)
    {
      return new Builder(node);
    }
  }

  /// <summary>
  /// Exported for MEF discovery; the Choice writes and reads itself, so WriteChildren and
  /// CreateObject must stay symmetric.
  /// </summary>
  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  [Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
  internal class Serializer : Compound.CompoundSerializer<OrasPromptOption>
  {

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public override long Key { get { return uniqueKey; } }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected override void WriteChildren(OrasPromptOption node, SerializerContext ctx)
    {
      node.Noprompt.Serialize(ctx);
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected override OrasPromptOption CreateObject(SerializerContext ctx)
    {
      return new OrasPromptOption(global::Zenletia.Common.AST.Choice<global::Miberia.Ora.Script.Ast.OrasAcceptPromptClause,global::Miberia.Ora.Script.Ast.OrasKeyword>.Read(ctx), 0);
    }
  }

  #endregion

  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  public class Builder : CompoundBuilder<OrasPromptOption> {
    /// <summary>
    /// The plain Choice value; seeded from the origin node and overwritten by the result of
    /// nopromptBuilder whenever BuildImpl runs with that builder present.
    /// </summary>
    private global::Zenletia.Common.AST.Choice<global::Miberia.Ora.Script.Ast.OrasAcceptPromptClause,global::Miberia.Ora.Script.Ast.OrasKeyword> noprompt;
    /// <summary>
    /// Created only on first access to NopromptBuilder, from the current noprompt; null means the
    /// plain value is used as is.
    /// </summary>
    private global::Zenletia.Common.AST.ChoiceBuilder<global::Miberia.Ora.Script.Ast.OrasAcceptPromptClause,global::Miberia.Ora.Script.Ast.OrasKeyword> nopromptBuilder;

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public Builder(OrasPromptOption origin = null) : base(origin)
    {
      if(origin != null) {
        noprompt = origin.Noprompt;
      }
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public override int TypeId { get { return global::Miberia.Ora.Script.Ast.OrasConstants.PromptOption; } }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public global::Zenletia.Common.AST.ChoiceBuilder<global::Miberia.Ora.Script.Ast.OrasAcceptPromptClause,global::Miberia.Ora.Script.Ast.OrasKeyword> NopromptBuilder
    {
      get {
        // Lazy creation means reading NopromptBuilder commits the builder to using it: from then
        // on BuildImpl takes the builder's output over noprompt.
        return nopromptBuilder ?? (nopromptBuilder = CreateChoiceBuilder(this.noprompt));
      }
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public global::Zenletia.Common.AST.Choice<global::Miberia.Ora.Script.Ast.OrasAcceptPromptClause,global::Miberia.Ora.Script.Ast.OrasKeyword> Noprompt
    {
      get {
        return noprompt;
      }
      set {
        // A null inner value is rejected only when there is no origin; with an origin it is
        // accepted and passed on to Copy at build time.
        if(Origin == null && value.Value == null) {
          throw new System.ArgumentNullException("value", "Noprompt value can't be null.");
        }
        noprompt = value;
        SetModified();
        // Dropping the child builder keeps a stale builder from overwriting the value just set
        // when BuildImpl runs.
        nopromptBuilder = null;
      }
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected override OrasPromptOption BuildImpl()
    {
      if(Origin != null) {
        var origin = Origin;
        // With an origin, the node is copied, taking the child builder's output when there is one;
        // a Choice with default Kind still falls back to the origin's Noprompt inside Copy.
        return origin.Copy(
          nopromptBuilder != null? (noprompt = nopromptBuilder.Build()) : noprompt,
          CopyTrackerToken);
      }
      try {
      // Without an origin, the same builder-or-value rule applies, and an ArgumentNullException
      // from OrasEmit is rethrown as the base class's missing-member exception.
      return global::Miberia.Ora.Script.Ast.OrasEmit.Instance.PromptOption(
        nopromptBuilder != null? (noprompt = nopromptBuilder.Build()) : noprompt );
      } catch(global::System.ArgumentNullException exc) {
        throw GetMissingMemberException(exc);
      }
    }
  }
}
#endregion


#region CustomCode End
#endregion
#pragma warning restore 1634, 1691, 1572, 1573, 1591
