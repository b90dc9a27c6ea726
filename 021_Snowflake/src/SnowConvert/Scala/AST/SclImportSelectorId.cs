/*
 * Defines the syntax-tree node for an import selector made of a single identifier, with its
 * factory, serializer and builder. The internal constructors call MemberValidation so a null
 * identifier throws early. The serializer reads through the unvalidated filler constructor. The
 * node exposes one child slot, and Copy, Replace and the Builder all produce new nodes through
 * SclEmit rather than changing this one.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.Scala.AST {
  public class SclImportSelectorId : SclImportSelector {
    /// <summary>
    /// The only child. It is null on error, wildcard and atom-wrapper nodes, which never set it.
    /// </summary>
    public readonly SclIdent Id;

    public const string NodeName = "ImportSelectorId";

    static SclImportSelectorId.Factory6 factory;

    const long uniqueKey = 637656724756307534L;

    /// <summary>
    /// Uses the identifier's text as the node's name.
    /// </summary>
    public override string GetName() {
      return Id.Text;
    }

    ///<summary>Initializes a new instance of the <see cref="ImportSelectorId"/> class.</summary>
    [ExcludeFromCodeCoverage]
    internal SclImportSelectorId(SclIdent id) : this((SclImportSelectorId.MemberValidation(id) ? id : null), 0) {
    }

    /// <summary>
    /// Throws ArgumentNullException named "Id" when the identifier is null, and otherwise returns
    /// true, so the calling ternary always passes id through.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SclIdent id) {
      string text = (object.Equals(id, null) ? "Id" : null);
      if ((text != null)) {
        throw new ArgumentNullException(text, "SclImportSelectorId must not contain null members.");
      }
      return true;
    }

    /// <summary>Initializes a new instance of the <see cref="ImportSelectorId"/> class.</summary>
    [ExcludeFromCodeCoverage]
    protected SclImportSelectorId(SclIdent id, int __filler) : 
            base(0) {
      // Performs no validation; this constructor is used by Serializer.CreateObject.
      this.Id = id;
    }

    /// <summary>Initializes a new instance of the <see cref="ImportSelectorId"/> class.</summary>
    [ExcludeFromCodeCoverage]
    internal SclImportSelectorId(SclIdent id, ref LocationInfo locationInfo) : 
            this(ref locationInfo, (SclImportSelectorId.MemberValidation(id) ? id : null)) {
    }

    /// <summary>Initializes a new instance of the <see cref="ImportSelectorId"/> class.</summary>
    [ExcludeFromCodeCoverage]
    protected SclImportSelectorId(ref LocationInfo locationInfo, SclIdent id) : 
            base(ref locationInfo, false) {
      this.Id = id;
    }

    /// <summary>Initializes a new instance of the <see cref="ImportSelectorId"/> class.</summary>
    [ExcludeFromCodeCoverage]
    protected SclImportSelectorId(ref LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError) {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ImportSelectorId"/>
    /// class as a wildcard node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SclImportSelectorId(Sequence<PlainAtom> text) : 
            base(text) {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ImportSelectorId"/>
    /// class as a wildcard node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SclImportSelectorId(ref LocationInfo locationInfo) : 
            base(ref locationInfo, true) {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ImportSelectorId"/>
    /// class as a wrapper for an Atom.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclImportSelectorId(PlainAtom node) : 
            base(node) {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType {
      get {
        return SclConstants.ImportSelectorId;
      }
    }

    /// <summary>
    /// Only index 0, the identifier, is valid. Any other index throws, which matches a SlotCount of
    /// 1.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      if ((index == 0)) {
        return slot.Fill(this.Id);
      }
      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
      get {
        return 1;
      }
    }

    /// <summary>
    /// Creates the Factory6 instance on first access and reuses it afterwards.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SclImportSelectorId, SclImportSelectorId.Builder> Factory {
      get {
        if (object.Equals(SclImportSelectorId.factory, null)) {
          SclImportSelectorId.factory = new SclImportSelectorId.Factory6();
        }
        return SclImportSelectorId.factory;
      }
    }

    [ExcludeFromCodeCoverage]
    public SclImportSelectorId Copy(SclIdent id = default, ICopyTrackerTokenSource trackerTokenSource = default) {
      // A null id (the default) keeps the current Id, so Copy() with no arguments gives a new node
      // with the same identifier.
      SclImportSelectorId compound = SclEmit.Instance.CreateImportSelectorId((object.Equals(id, null) ? this.Id : id));
      this.TrackCopy(compound, trackerTokenSource);
      return compound;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      // Emits a new node from the context's replacement for the identifier.
      return SclEmit.Instance.CreateImportSelectorId(ctx.Apply<SclIdent>(this.Id));
    }

    /// <summary>Factory for ImportSelectorId.</summary>
    [ExcludeFromCodeCoverage]
    class Factory6 : Factory<SclImportSelectorId, SclImportSelectorId.Builder> {

      /// <summary>
      /// Builds error nodes from location or text only, without an identifier.
      /// </summary>
      protected override SclImportSelectorId CreateErrorNode(ref LocationInfo location) {
        return new SclImportSelectorId(ref location);
      }

      protected override SclImportSelectorId CreateErrorNode(Sequence<PlainAtom> text) {
        return new SclImportSelectorId(text);
      }

      public override SclImportSelectorId.Builder CreateBuilder(SclImportSelectorId node) {
        return new SclImportSelectorId.Builder(node);
      }
    }

    /// <summary>Serializes ImportSelectorId objects.</summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SclImportSelectorId> {
      public override long Key {
        get {
          return SclImportSelectorId.uniqueKey;
        }
      }

      /// <summary>
      /// Writes the one child; CreateObject reads it back in the same position.
      /// </summary>
      protected override void WriteChildren(SclImportSelectorId node, SerializerContext ctx) {
        ctx.Write(node.Id);
      }

      protected override SclImportSelectorId CreateObject(SerializerContext ctx) {
        return new SclImportSelectorId(((SclIdent)(ctx.Read())), 0);
      }
    }

    /// <summary>Builder for ImportSelectorId nodes.</summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SclImportSelectorId> {
      /// <summary>
      /// Starts with the origin's Id, or null when there is no origin.
      /// </summary>
      SclIdent id;

      /// <summary>Initializes a new instance of the Builder class.</summary>
      public Builder(SclImportSelectorId origin = null) : 
              base(origin) {
        if (!object.Equals(origin, null)) {
          this.id = origin.Id;
        }
      }

      public override int TypeId {
        get {
          return SclConstants.ImportSelectorId;
        }
      }

      /// <summary>Id member.</summary>
      public SclIdent Id {
        get {
          return this.id;
        }
        set {
          // Null is rejected only when there is no origin. With an origin, null reaches Copy,
          // which treats it as "keep the original Id".
          if ((object.Equals(this.Origin, null) && object.Equals(value, null))) {
            throw new ArgumentNullException("value", "Id value can\'t be null.");
          }
          this.id = value;
          // Marks the builder as changed after the value is stored.
          this.SetModified();
        }
      }

      /// <summary>Builds the node.</summary>
      protected override SclImportSelectorId BuildImpl() {
        if (!object.Equals(this.Origin, null)) {
          // With an origin, the result is a tracked copy; a null id keeps the origin's identifier.
          return this.Origin.Copy(this.id, this.CopyTrackerToken);
        }
        else {
          try {
            // Without an origin, a still-null id makes SclEmit throw, and the catch turns that
            // into the builder's missing-member exception.
            return SclEmit.Instance.ImportSelectorId(this.id);
          }
          catch (ArgumentNullException e) {
            throw this.GetMissingMemberException(e);
          }
        }
      }
    }
  }
}
