/*
 * Defines the syntax-tree node for a hide clause, whose single child is the keyword Hide.
 * Validating constructors reject a null keyword, unchecked ones are used by the serializer, and
 * error constructors cover a location or raw text. Hide is the node's only slot, and Copy and
 * Replace produce new nodes through OrasEmit. The Builder has no settable member: with an origin
 * it copies that node, otherwise it asks OrasEmit for a hide clause built from the builder's
 * Comments.
 */
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Script.Ast;

#pragma warning disable 1634, 1691, 1572, 1573, 1591
#region Node Class
public class OrasHideClause : global::Miberia.Ora.Script.Ast.OrasAcceptOption {
  /// <summary>
  /// The node's only child; every consumer below reads it as slot 0.
  /// </summary>
  public readonly global::Miberia.Ora.Script.Ast.OrasKeyword Hide;
  public const string NodeName = "HideClause";
  static NodeFactory factory;
  /// <summary>
  /// Returned as the Key of the nested Serializer.
  /// </summary>
  private const long uniqueKey = 639276724017948631L;

  /// <summary>
  /// MemberValidation throws on null or returns true, so the default branch is never used; it only
  /// forces the check before the storing constructor runs.
  /// </summary>
  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  internal OrasHideClause(global::Miberia.Ora.Script.Ast.OrasKeyword hide)
    : this(MemberValidation(hide) ? hide : default(global::Miberia.Ora.Script.Ast.OrasKeyword), 0) {
  }

  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  static bool MemberValidation(global::Miberia.Ora.Script.Ast.OrasKeyword hide)
  {
    var nullMemberName = hide == null? "Hide" : null;
    if(nullMemberName != null) {
      throw new global::System.ArgumentNullException(nullMemberName, "OrasHideClause must not contain null members.");
    }
    return true;
  }

  /// <summary>
  /// Stores Hide without validation; the int parameter only picks this overload, and the
  /// serializer's CreateObject relies on it.
  /// </summary>
  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  protected OrasHideClause(global::Miberia.Ora.Script.Ast.OrasKeyword hide, int __filler) : base(0)
  {
    this.Hide = hide;
  }

  /// <summary>
  /// Validates, then keeps the location through the location-aware protected constructor.
  /// </summary>
  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  internal OrasHideClause(global::Miberia.Ora.Script.Ast.OrasKeyword hide, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(hide)? hide : default(global::Miberia.Ora.Script.Ast.OrasKeyword)) {
  }

  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  protected OrasHideClause(ref LocationInfo locationInfo, global::Miberia.Ora.Script.Ast.OrasKeyword hide) : base(ref locationInfo, false)
  {
    this.Hide = hide;
  }

  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  protected OrasHideClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
  {
  }

  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  protected internal OrasHideClause(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
    : base(text) {
  }

  /// <summary>
  /// Error-node constructor: isError is true and Hide stays null; NodeFactory creates error nodes
  /// from a location through it.
  /// </summary>
  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  protected internal OrasHideClause(ref LocationInfo locationInfo)
    : base(ref locationInfo, true) {
  }

  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  protected OrasHideClause(global::Zenletia.Common.AST.PlainAtom node)
    : base(node) {
  }

  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  protected override int AstType {
    get {
      return global::Miberia.Ora.Script.Ast.OrasConstants.HideClause;
    }
  }
  /// <summary>
  /// Index 0 fills the slot with Hide; any other index throws, in step with SlotCount of 1.
  /// </summary>
  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
  {
    if(index == 0) {
      return slot.Fill(Hide);
    }
    throw new System.ArgumentException("Index out of bounds");
  }

  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  protected override int SlotCount { get { return 1; } }
  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  public static Factory<OrasHideClause, Builder> Factory { get { return (factory == null? (factory = new NodeFactory()) : factory); }  }

  /// <summary>
  /// Hands the existing Hide keyword straight to CreateHideClause without calling a Copy on it,
  /// then records the copy through TrackCopy.
  /// </summary>
  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  public OrasHideClause Copy(ICopyTrackerTokenSource trackerTokenSource = null)
  {
    var result = global::Miberia.Ora.Script.Ast.OrasEmit.Instance.CreateHideClause(Hide);
    TrackCopy(result, trackerTokenSource);
    return result;
  }

  /// <summary>
  /// Returns a new node built from the replacement that ctx.Apply gives for Hide.
  /// </summary>
  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  protected override global::Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
  {
    return global::Miberia.Ora.Script.Ast.OrasEmit.Instance.CreateHideClause(
      ctx.Apply(Hide)
       );
  }

  #region Factory

  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  class NodeFactory : Factory<OrasHideClause, Builder> {
    protected override OrasHideClause CreateErrorNode(ref LocationInfo location) {
      return new OrasHideClause(ref location);
    }

    protected override OrasHideClause CreateErrorNode(Sequence<PlainAtom> text) {
      return new OrasHideClause(text);
    }

    public override Builder CreateBuilder(OrasHideClause node)
    {
      return new Builder(node);
    }
  }

  /// <summary>
  /// Exported for MEF discovery; it writes the one child and reads it back in the same order.
  /// </summary>
  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  [Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
  internal class Serializer : Compound.CompoundSerializer<OrasHideClause>
  {

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public override long Key { get { return uniqueKey; } }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected override void WriteChildren(OrasHideClause node, SerializerContext ctx)
    {
      ctx.Write(node.Hide);
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected override OrasHideClause CreateObject(SerializerContext ctx)
    {
      // Casts the single read child to OrasKeyword and uses the unchecked constructor.
      return new OrasHideClause((OrasKeyword)ctx.Read(), 0);
    }
  }

  #endregion

  /// <summary>
  /// Holds no field for Hide, so a builder without an origin cannot supply one from its own state.
  /// </summary>
  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
  public class Builder : CompoundBuilder<OrasHideClause> {

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public Builder(OrasHideClause origin = null) : base(origin)
    {
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public override int TypeId { get { return global::Miberia.Ora.Script.Ast.OrasConstants.HideClause; } }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected override OrasHideClause BuildImpl()
    {
      // With an origin, building is a tracked copy of that node through Copy and CopyTrackerToken.
      if(Origin != null) {
        var origin = Origin;
        return origin.Copy(CopyTrackerToken);
      }
      try {
      // Without an origin, Comments is the only value passed; an ArgumentNullException from
      // OrasEmit becomes the base class's missing-member exception.
      return global::Miberia.Ora.Script.Ast.OrasEmit.Instance.HideClause(
        Comments );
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
