/*
 * Defines the syntax-tree node for an attribute alias option, which holds exactly one child, an
 * OrasAliasClause named Alias. The internal constructors reject a null Alias before chaining to
 * protected constructors that store it, and further constructors build error nodes from a location
 * or raw text. The node exposes Alias as its single slot, can be deep-copied or rebuilt through
 * OrasEmit, and round-trips through a MEF-exported serializer. The nested Builder collects an
 * Alias, as a value or as a child builder, and turns a missing member into the base class's
 * missing-member exception.
 */
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Script.Ast;

#pragma warning disable 1634, 1691, 1572, 1573, 1591
#region Node Class
public class OrasAttributeAliasOption : global::Miberia.Ora.Script.Ast.OrasAttributeOption {
  /// <summary>
  /// The node's only child; GetSlot, Copy, Replace, the serializer and the Builder all read or
  /// write this one field.
  /// </summary>
  public readonly global::Miberia.Ora.Script.Ast.OrasAliasClause Alias;
  public const string NodeName = "AttributeAliasOption";
  static NodeFactory factory;
  /// <summary>
  /// Returned as the Key of the nested Serializer.
  /// </summary>
  private const long uniqueKey = 639276724017950872L;

  /// <summary>
  /// MemberValidation either throws or returns true, so the default branch of the conditional is
  /// never taken; the call only makes the null check run before chaining to the storing
  /// constructor.
  /// </summary>
  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  internal OrasAttributeAliasOption(global::Miberia.Ora.Script.Ast.OrasAliasClause @alias)
    : this(MemberValidation(@alias) ? @alias : default(global::Miberia.Ora.Script.Ast.OrasAliasClause), 0) {
  }

  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  static bool MemberValidation(global::Miberia.Ora.Script.Ast.OrasAliasClause @alias)
  {
    // Null Alias gives "Alias" as the parameter name of the ArgumentNullException below; any other
    // value leaves the name null and validation passes.
    var nullMemberName = @alias == null? "Alias" : null;
    if(nullMemberName != null) {
      throw new global::System.ArgumentNullException(nullMemberName, "OrasAttributeAliasOption must not contain null members.");
    }
    return true;
  }

  /// <summary>
  /// The int parameter only separates this overload from the validating one; it stores Alias
  /// unchecked, so the serializer's CreateObject, which calls it, does not reject a null read back
  /// from the stream.
  /// </summary>
  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  protected OrasAttributeAliasOption(global::Miberia.Ora.Script.Ast.OrasAliasClause @alias, int __filler) : base(0)
  {
    this.Alias = @alias;
  }

  /// <summary>
  /// Same validation as the plain internal constructor, but keeps the source location through the
  /// location-aware protected constructor.
  /// </summary>
  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  internal OrasAttributeAliasOption(global::Miberia.Ora.Script.Ast.OrasAliasClause @alias, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(@alias)? @alias : default(global::Miberia.Ora.Script.Ast.OrasAliasClause)) {
  }

  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  protected OrasAttributeAliasOption(ref LocationInfo locationInfo, global::Miberia.Ora.Script.Ast.OrasAliasClause @alias) : base(ref locationInfo, false)
  {
    this.Alias = @alias;
  }

  /// <summary>
  /// Sets no Alias; the error flag is passed through to the base class unchanged.
  /// </summary>
  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  protected OrasAttributeAliasOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
  {
  }

  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  protected internal OrasAttributeAliasOption(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
    : base(text) {
  }

  /// <summary>
  /// Error-node constructor: passes isError true to the base, leaving Alias null; NodeFactory uses
  /// it for error nodes built from a location.
  /// </summary>
  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  protected internal OrasAttributeAliasOption(ref LocationInfo locationInfo)
    : base(ref locationInfo, true) {
  }

  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  protected OrasAttributeAliasOption(global::Zenletia.Common.AST.PlainAtom node)
    : base(node) {
  }

  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  protected override int AstType {
    get {
      return global::Miberia.Ora.Script.Ast.OrasConstants.AttributeAliasOption;
    }
  }
  /// <summary>
  /// Slot 0 is Alias; every other index throws, matching SlotCount of 1.
  /// </summary>
  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
  {
    if(index == 0) {
      return slot.Fill(Alias);
    }
    throw new System.ArgumentException("Index out of bounds");
  }

  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  protected override int SlotCount { get { return 1; } }
  /// <summary>
  /// The NodeFactory is created on first access and reused afterwards.
  /// </summary>
  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  public static Factory<OrasAttributeAliasOption, Builder> Factory { get { return (factory == null? (factory = new NodeFactory()) : factory); }  }

  /// <summary>
  /// Unlike the keyword-only nodes, the child is itself copied: text and the tracker source are
  /// passed on to Alias.Copy, then the new node is registered with TrackCopy.
  /// </summary>
  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  public OrasAttributeAliasOption Copy(global::Miberia.Ora.Script.Ast.OrasLiteralExpr text = null, ICopyTrackerTokenSource trackerTokenSource = null)
  {
    var result = global::Miberia.Ora.Script.Ast.OrasEmit.Instance.CreateAttributeAliasOption(
      Alias.Copy(text, trackerTokenSource));
    TrackCopy(result, trackerTokenSource);
    return result;
  }

  /// <summary>
  /// Builds a new node from whatever ctx.Apply returns for Alias, rather than altering this node,
  /// since Alias is readonly.
  /// </summary>
  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  protected override global::Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
  {
    return global::Miberia.Ora.Script.Ast.OrasEmit.Instance.CreateAttributeAliasOption(
      ctx.Apply(Alias)
       );
  }

  #region Factory

  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  class NodeFactory : Factory<OrasAttributeAliasOption, Builder> {
    protected override OrasAttributeAliasOption CreateErrorNode(ref LocationInfo location) {
      return new OrasAttributeAliasOption(ref location);
    }

    protected override OrasAttributeAliasOption CreateErrorNode(Sequence<PlainAtom> text) {
      return new OrasAttributeAliasOption(text);
    }

    public override Builder CreateBuilder(OrasAttributeAliasOption node)
    {
      return new Builder(node);
    }
  }

  /// <summary>
  /// Exported as an ISerializerDelegate so a MEF container can discover it; WriteChildren and
  /// CreateObject must handle the same single child in the same order.
  /// </summary>
  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  [Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
  internal class Serializer : Compound.CompoundSerializer<OrasAttributeAliasOption>
  {

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public override long Key { get { return uniqueKey; } }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected override void WriteChildren(OrasAttributeAliasOption node, SerializerContext ctx)
    {
      ctx.Write(node.Alias);
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected override OrasAttributeAliasOption CreateObject(SerializerContext ctx)
    {
      // Reads back the one child written by WriteChildren and casts it to OrasAliasClause; a
      // different type in the stream fails the cast.
      return new OrasAttributeAliasOption((OrasAliasClause)ctx.Read(), 0);
    }
  }

  #endregion

  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  public class Builder : CompoundBuilder<OrasAttributeAliasOption> {
    /// <summary>
    /// Holds either a finished Alias value or a child builder for it; seeded from the origin node
    /// when one is given.
    /// </summary>
    private global::Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.Ora.Script.Ast.OrasAliasClause> @alias;

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public Builder(OrasAttributeAliasOption origin = null) : base(origin)
    {
      if(origin != null) {
        this.@alias.Value = origin.Alias;
      }
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public override int TypeId { get { return global::Miberia.Ora.Script.Ast.OrasConstants.AttributeAliasOption; } }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public global::Miberia.Ora.Script.Ast.OrasAliasClause Alias 
    {
      get {
        return this.@alias.Value;
      }
      set {
        // Null is rejected at once; SetValue also receives the builder itself.
        this.@alias.SetValue(value ?? throw new System.ArgumentNullException("value", "Alias value can't be null."), this);
      }
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public TBuilder GetAliasBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where TNode : global::Miberia.Ora.Script.Ast.OrasAliasClause
      where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
      // Returns a builder for the Alias slot through the base GetBuilder, passing the field by ref
      // so the base can store what it creates.
      return ((BaseBuilder.IBaseBuilder)this).GetBuilder<global::Miberia.Ora.Script.Ast.OrasAliasClause, TNode, TBuilder>(factory, ref this.@alias);
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public void SetAliasBuilder<TNode>(IAstBuilder<TNode> builder)
      where TNode : global::Miberia.Ora.Script.Ast.OrasAliasClause
    {
      // Attaches an existing child builder to the Alias slot in place of a plain value.
      this.@alias.SetBuilder(builder, this);
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public MemberProxy<OrasAliasClause> GetAliasSlot()
    {
      // The static lambda returns a ref to the field, so the proxy reads and writes the builder's
      // own Alias slot, not a copy.
      return CreateMemberProxy(this, static builder => ref builder.@alias);
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected override OrasAttributeAliasOption BuildImpl()
    {
      try {
      // GetValue resolves the Alias slot; an ArgumentNullException from it or from OrasEmit, such
      // as when no Alias was set, is turned into the base class's missing-member exception.
      return global::Miberia.Ora.Script.Ast.OrasEmit.Instance.AttributeAliasOption(
        @alias.GetValue() );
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
