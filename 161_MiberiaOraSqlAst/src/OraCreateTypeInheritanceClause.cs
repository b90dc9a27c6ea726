/*
 * Represents a CREATE TYPE inheritance clause node: an optional NOT keyword followed by a required
 * OraOverridingOrFinalOrInstantiableKeyword. The internal constructors forward straight to
 * field-assigning ones, with or without a source location, and error nodes come from the
 * location-only or text constructors. Edits go through the nested Builder, whose BuildImpl calls
 * Copy when it starts from an origin and OraEmit otherwise. GetSlot exposes NOT as slot 0 and the
 * keyword as slot 1, and the Serializer writes and reads them in that order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast {
  public class OraCreateTypeInheritanceClause: OraCompound {
    public readonly Option<SqlKeyword> Not;
    public readonly OraOverridingOrFinalOrInstantiableKeyword OverridingOrFinalOrInstantiable;
    public const string NodeName = "CreateTypeInheritanceClause";

    static NodeFactory factory;

    /// <summary>
    /// Identifies this node type to the serializer through Serializer.Key.
    /// </summary>
    const long uniqueKey = 639276723779003593L;

    [ExcludeFromCodeCoverage]
    static private bool MemberValidation(OraOverridingOrFinalOrInstantiableKeyword overridingOrFinalOrInstantiable) {
      var memberName = overridingOrFinalOrInstantiable == null? "OverridingOrFinalOrInstantiable": null;
      if (memberName != null) throw new System.ArgumentNullException(memberName, "OraCreateTypeInheritanceClause must not contain null members.");
      return true;
    }
    [ExcludeFromCodeCoverage]
    internal OraCreateTypeInheritanceClause(Option<SqlKeyword> not, OraOverridingOrFinalOrInstantiableKeyword overridingOrFinalOrInstantiable) : this(not, overridingOrFinalOrInstantiable, 0) { }

    /// <summary>
    /// Keeps the source location and passes isError false to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraCreateTypeInheritanceClause(Option<SqlKeyword> not, OraOverridingOrFinalOrInstantiableKeyword overridingOrFinalOrInstantiable, ref LocationInfo locationInfo) : this(ref locationInfo, not, overridingOrFinalOrInstantiable) { }

    /// <summary>
    /// The int parameter only sets this signature apart from the internal two-argument constructor,
    /// and the serializer calls it with 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraCreateTypeInheritanceClause(Option<SqlKeyword> not, OraOverridingOrFinalOrInstantiableKeyword overridingOrFinalOrInstantiable, int filler_): base(0){
      this.Not = not;
      OverridingOrFinalOrInstantiable = overridingOrFinalOrInstantiable;
    }

    [ExcludeFromCodeCoverage]
    protected OraCreateTypeInheritanceClause(ref LocationInfo locationInfo, Option<SqlKeyword> not, OraOverridingOrFinalOrInstantiableKeyword overridingOrFinalOrInstantiable): base(
    ref locationInfo, false) {
      this.Not = not;
      OverridingOrFinalOrInstantiable = overridingOrFinalOrInstantiable;
    }
    [ExcludeFromCodeCoverage]
    protected OraCreateTypeInheritanceClause(ref LocationInfo locationInfo, bool isError): base(
    ref locationInfo, isError){
    }
    [ExcludeFromCodeCoverage]
    protected internal OraCreateTypeInheritanceClause(Sequence<PlainAtom> text): base(text){
    }
    /// <summary>
    /// Always flags the node as an error; NodeFactory uses it for location-only error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraCreateTypeInheritanceClause(ref LocationInfo locationInfo): base(ref locationInfo, true){
    }
    [ExcludeFromCodeCoverage]
    protected OraCreateTypeInheritanceClause(PlainAtom node): base(node){
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType {
      get { return OraConstants.CreateTypeInheritanceClause; }
    }

    /// <summary>
    /// Slot 0 is filled by the option itself, and slot 1 by passing the keyword node to the slot.
    /// Any other index throws, and SlotCount must stay at 2 to match.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
        case 0: return Not.Fill(ref slot);
        case 1: return slot.Fill(OverridingOrFinalOrInstantiable);
        default: throw new System.ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
      get { return 2; }
    }

    [ExcludeFromCodeCoverage]
    public static new Factory<OraCreateTypeInheritanceClause, Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// A null not keeps this.Not, true inserts the shared NOT keyword, and false empties it. A null
    /// keyword keeps the current one. For example, Copy(not: false) on a clause with NOT yields one
    /// without NOT that has the same keyword node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraCreateTypeInheritanceClause Copy(bool? not = null, OraOverridingOrFinalOrInstantiableKeyword overridingOrFinalOrInstantiable = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      var res = OraEmit.Instance.CreateCreateTypeInheritanceClause(not.HasValue? (not.Value? (Option<SqlKeyword>)AnsiSql.AST.Keyword.Not: Option.Empty): this.Not, overridingOrFinalOrInstantiable ?? this.OverridingOrFinalOrInstantiable);
      this.TrackCopy(res, trackerTokenSource);
      return res;
    }

    /// <summary>
    /// Builds a replacement from the context's results for both children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      return OraEmit.Instance.CreateCreateTypeInheritanceClause(ctx.Apply(this.Not), ctx.Apply(this.OverridingOrFinalOrInstantiable));
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer: CompoundSerializer<OraCreateTypeInheritanceClause> {
      public override long Key => uniqueKey;

      /// <summary>
      /// The keyword is written as an object through ctx.Write rather than as an option.
      /// CreateObject reads both values in the same order and casts the second back.
      /// </summary>
      protected override void WriteChildren(OraCreateTypeInheritanceClause node, SerializerContext ctx) {
        node.Not.Serialize(ctx);
        ctx.Write((OraOverridingOrFinalOrInstantiableKeyword)node.OverridingOrFinalOrInstantiable);
      }

      protected override OraCreateTypeInheritanceClause CreateObject(SerializerContext ctx) {
        return new OraCreateTypeInheritanceClause(Option<SqlKeyword>.Read(ctx), (OraOverridingOrFinalOrInstantiableKeyword)ctx.Read(), 0);
      }
    }
    [ExcludeFromCodeCoverage]
    class NodeFactory: Factory<OraCreateTypeInheritanceClause, Builder> {
      protected override OraCreateTypeInheritanceClause CreateErrorNode(ref LocationInfo location) {
        return new OraCreateTypeInheritanceClause(ref location);
      }

      protected override OraCreateTypeInheritanceClause CreateErrorNode(Sequence<PlainAtom> text) {
        return new OraCreateTypeInheritanceClause(text);
      }

      public override Builder CreateBuilder(OraCreateTypeInheritanceClause node) {
        return new Builder(node);
      }
    }
    /// <summary>
    /// Holds NOT as a three-state bool?, matching Copy's parameter, and holds the keyword directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public new class Builder: CompoundBuilder<OraCreateTypeInheritanceClause> {
      bool? not;
      OraOverridingOrFinalOrInstantiableKeyword overridingOrFinalOrInstantiable;

      /// <summary>
      /// An origin with NOT sets not to true. Without NOT, not stays null, so Copy keeps the
      /// origin's empty option.
      /// </summary>
      public Builder(OraCreateTypeInheritanceClause origin = null): base(origin) {
        if (origin != null) {
          if (origin.Not.HasValue) not = origin.Not.HasValue;
          overridingOrFinalOrInstantiable = origin.OverridingOrFinalOrInstantiable;
        }
      }

      public override int TypeId {
        get { return OraConstants.CreateTypeInheritanceClause; }
      }

      public bool? Not {
        get { return this.not; }
        set {
          this.not = value;
          SetModified();
        }
      }

      public OraOverridingOrFinalOrInstantiableKeyword OverridingOrFinalOrInstantiable {
        get { return this.overridingOrFinalOrInstantiable; }
        // Null is refused only for a new clause. With an origin, null is allowed because Copy then
        // falls back to the origin's keyword.
        set {
          if (this.Origin == null && value == null) throw new System.ArgumentNullException("value", "OverridingOrFinalOrInstantiable value can't be null.");
          this.overridingOrFinalOrInstantiable = value;
          SetModified();
        }
      }

      protected override OraCreateTypeInheritanceClause BuildImpl() {
        // Copies the origin with the three-state NOT and the keyword, carrying the copy tracker
        // token.
        if (this.Origin != null) return this.Origin.Copy(this.not, this.overridingOrFinalOrInstantiable, this.CopyTrackerToken);

        // Without an origin, OraEmit creates the clause. Any ArgumentNullException it throws is
        // rethrown as the builder's missing-member exception.
        try {
          return OraEmit.Instance.CreateTypeInheritanceClause(this.overridingOrFinalOrInstantiable, this.not, this.Comments);
        } catch (System.ArgumentNullException e) {
          throw this.GetMissingMemberException(e);
        }
      }
    }
  }
}
