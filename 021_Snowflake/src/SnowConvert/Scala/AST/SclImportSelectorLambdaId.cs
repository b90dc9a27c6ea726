/*
 * Defines the syntax-tree node for an import selector that maps one identifier to another through
 * a right-arrow operator, such as a => b. It comes with a factory, serializer and builder. The
 * internal constructors check all three children through MemberValidation, while the serializer's
 * filler constructor does not. GetSlot, WriteChildren and CreateObject all use the order Id,
 * RightArrow, Id2. The Builder and Copy allow only the two identifiers to change; the arrow
 * operator always comes from the existing node.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.Scala.AST {
  public class SclImportSelectorLambdaId : SclImportSelector {
    /// <summary>
    /// The left identifier, at slot 0. Error, wildcard and atom-wrapper nodes leave all three
    /// children null.
    /// </summary>
    public readonly SclIdent Id;

    /// <summary>
    /// The operator token between the identifiers. GetName does not use it; it writes a literal
    /// arrow instead.
    /// </summary>
    public readonly SclOperator RightArrow;

    public readonly SclIdent Id2;

    public const string NodeName = "ImportSelectorLambdaId";

    static SclImportSelectorLambdaId.Factory7 factory;

    const long uniqueKey = 637659261460450178L;

    /// <summary>
    /// Joins the two identifier texts with a fixed "=&gt;". For example, Id "a" and Id2 "b" give
    /// "a=&gt;b", whatever text RightArrow holds.
    /// </summary>
    public override string GetName() {
      return ((Id.Text + "=>") 
                  + Id2.Text);
    }

    ///<summary>Initializes a new instance of the <see cref="ImportSelectorLambdaId"/> class.</summary>
    [ExcludeFromCodeCoverage]
    internal SclImportSelectorLambdaId(SclIdent id, SclOperator rightArrow, SclIdent id2) : 
            this((SclImportSelectorLambdaId.MemberValidation(id, rightArrow, id2) ? id : null), rightArrow, id2, 0) {
    }

    /// <summary>
    /// Checks Id, then RightArrow, then Id2, and reports only the first null one. For example, if
    /// both RightArrow and Id2 are null, the exception names "RightArrow". It returns true
    /// otherwise.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SclIdent id, SclOperator rightArrow, SclIdent id2) {
      string text = (object.Equals(id, null) ? "Id" : (object.Equals(rightArrow, null) ? "RightArrow" : (object.Equals(id2, null) ? "Id2" : null)));
      if ((text != null)) {
        throw new ArgumentNullException(text, "SclImportSelectorLambdaId must not contain null members.");
      }
      return true;
    }

    /// <summary>Initializes a new instance of the <see cref="ImportSelectorLambdaId"/> class.</summary>
    [ExcludeFromCodeCoverage]
    protected SclImportSelectorLambdaId(SclIdent id, SclOperator rightArrow, SclIdent id2, int __filler) : 
            base(0) {
      // Assigns all three children with no null check; Serializer.CreateObject relies on this
      // constructor.
      this.Id = id;
      this.RightArrow = rightArrow;
      this.Id2 = id2;
    }

    /// <summary>Initializes a new instance of the <see cref="ImportSelectorLambdaId"/> class.</summary>
    [ExcludeFromCodeCoverage]
    internal SclImportSelectorLambdaId(SclIdent id, SclOperator rightArrow, SclIdent id2, ref LocationInfo locationInfo) : 
            this(ref locationInfo, (SclImportSelectorLambdaId.MemberValidation(id, rightArrow, id2) ? id : null), rightArrow, id2) {
    }

    /// <summary>Initializes a new instance of the <see cref="ImportSelectorLambdaId"/> class.</summary>
    [ExcludeFromCodeCoverage]
    protected SclImportSelectorLambdaId(ref LocationInfo locationInfo, SclIdent id, SclOperator rightArrow, SclIdent id2) : 
            base(ref locationInfo, false) {
      this.Id = id;
      this.RightArrow = rightArrow;
      this.Id2 = id2;
    }

    /// <summary>Initializes a new instance of the <see cref="ImportSelectorLambdaId"/> class.</summary>
    [ExcludeFromCodeCoverage]
    protected SclImportSelectorLambdaId(ref LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError) {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ImportSelectorLambdaId"/>
    /// class as a wildcard node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SclImportSelectorLambdaId(Sequence<PlainAtom> text) : 
            base(text) {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ImportSelectorLambdaId"/>
    /// class as a wildcard node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SclImportSelectorLambdaId(ref LocationInfo locationInfo) : 
            base(ref locationInfo, true) {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ImportSelectorLambdaId"/>
    /// class as a wrapper for an Atom.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclImportSelectorLambdaId(PlainAtom node) : 
            base(node) {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType {
      get {
        return SclConstants.ImportSelectorLambdaId;
      }
    }

    /// <summary>
    /// Slots 0, 1 and 2 are Id, RightArrow and Id2. Any other index throws, in line with SlotCount
    /// 3.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      if ((index == 0)) {
        return slot.Fill(this.Id);
      }
      if ((index == 1)) {
        return slot.Fill(this.RightArrow);
      }
      if ((index == 2)) {
        return slot.Fill(this.Id2);
      }
      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
      get {
        return 3;
      }
    }

    /// <summary>
    /// Creates the Factory7 instance on first access and reuses it afterwards.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SclImportSelectorLambdaId, SclImportSelectorLambdaId.Builder> Factory {
      get {
        if (object.Equals(SclImportSelectorLambdaId.factory, null)) {
          SclImportSelectorLambdaId.factory = new SclImportSelectorLambdaId.Factory7();
        }
        return SclImportSelectorLambdaId.factory;
      }
    }

    [ExcludeFromCodeCoverage]
    public SclImportSelectorLambdaId Copy(SclIdent id = default, SclIdent id2 = default, ICopyTrackerTokenSource trackerTokenSource = default) {
      // Each null argument keeps the current identifier. RightArrow cannot be changed through Copy
      // and is always taken from this node.
      SclImportSelectorLambdaId compound = SclEmit.Instance.CreateImportSelectorLambdaId((object.Equals(id, null) ? this.Id : id), this.RightArrow, (object.Equals(id2, null) ? this.Id2 : id2));
      this.TrackCopy(compound, trackerTokenSource);
      return compound;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      // Unlike Copy, Replace runs the context over the arrow as well as both identifiers.
      return SclEmit.Instance.CreateImportSelectorLambdaId(ctx.Apply<SclIdent>(this.Id), ctx.Apply<SclOperator>(this.RightArrow), ctx.Apply<SclIdent>(this.Id2));
    }

    /// <summary>Factory for ImportSelectorLambdaId.</summary>
    [ExcludeFromCodeCoverage]
    class Factory7 : Factory<SclImportSelectorLambdaId, SclImportSelectorLambdaId.Builder> {

      /// <summary>
      /// Produces error nodes with no children, from location or text.
      /// </summary>
      protected override SclImportSelectorLambdaId CreateErrorNode(ref LocationInfo location) {
        return new SclImportSelectorLambdaId(ref location);
      }

      protected override SclImportSelectorLambdaId CreateErrorNode(Sequence<PlainAtom> text) {
        return new SclImportSelectorLambdaId(text);
      }

      public override SclImportSelectorLambdaId.Builder CreateBuilder(SclImportSelectorLambdaId node) {
        return new SclImportSelectorLambdaId.Builder(node);
      }
    }

    /// <summary>Serializes ImportSelectorLambdaId objects.</summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SclImportSelectorLambdaId> {
      public override long Key {
        get {
          return SclImportSelectorLambdaId.uniqueKey;
        }
      }

      /// <summary>
      /// Writes the children in slot order; CreateObject reads them back in this same order.
      /// </summary>
      protected override void WriteChildren(SclImportSelectorLambdaId node, SerializerContext ctx) {
        ctx.Write(node.Id);
        ctx.Write(node.RightArrow);
        ctx.Write(node.Id2);
      }

      protected override SclImportSelectorLambdaId CreateObject(SerializerContext ctx) {
        // Casts each value read to its child type and skips validation through the filler
        // constructor.
        return new SclImportSelectorLambdaId(((SclIdent)(ctx.Read())), ((SclOperator)(ctx.Read())), ((SclIdent)(ctx.Read())), 0);
      }
    }

    /// <summary>Builder for ImportSelectorLambdaId nodes.</summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SclImportSelectorLambdaId> {
      /// <summary>
      /// The builder keeps only the two identifiers; it holds no field for the arrow.
      /// </summary>
      SclIdent id;

      SclIdent id2;

      /// <summary>Initializes a new instance of the Builder class.</summary>
      public Builder(SclImportSelectorLambdaId origin = null) : 
              base(origin) {
        if (!object.Equals(origin, null)) {
          this.id = origin.Id;
          this.id2 = origin.Id2;
        }
      }

      public override int TypeId {
        get {
          return SclConstants.ImportSelectorLambdaId;
        }
      }

      /// <summary>Id member.</summary>
      public SclIdent Id {
        get {
          return this.id;
        }
        set {
          // Null is rejected only when there is no origin. With an origin, null passes on to Copy,
          // which keeps the origin's Id.
          if ((object.Equals(this.Origin, null) && object.Equals(value, null))) {
            throw new ArgumentNullException("value", "Id value can\'t be null.");
          }
          this.id = value;
          this.SetModified();
        }
      }

      /// <summary>Id2 member.</summary>
      public SclIdent Id2 {
        get {
          return this.id2;
        }
        set {
          // Follows the same rule as the Id setter: null is allowed only when an origin can supply
          // the value.
          if ((object.Equals(this.Origin, null) && object.Equals(value, null))) {
            throw new ArgumentNullException("value", "Id2 value can\'t be null.");
          }
          this.id2 = value;
          this.SetModified();
        }
      }

      /// <summary>Builds the node.</summary>
      protected override SclImportSelectorLambdaId BuildImpl() {
        if (!object.Equals(this.Origin, null)) {
          // With an origin, the result is a tracked copy that keeps the origin's arrow and any
          // identifier left null.
          return this.Origin.Copy(this.id, this.id2, this.CopyTrackerToken);
        }
        else {
          try {
            // Without an origin, only the identifiers and comments are passed; a null identifier
            // makes SclEmit throw, and the catch rethrows it as the builder's missing-member
            // exception.
            return SclEmit.Instance.ImportSelectorLambdaId(this.id, this.id2, this.Comments);
          }
          catch (ArgumentNullException e) {
            throw this.GetMissingMemberException(e);
          }
        }
      }
    }
  }
}
