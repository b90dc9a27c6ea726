/*
 * Defines an immutable syntax node whose single child is a sequence of GPExternalTableFormatOption
 * items. The validating constructors reject a null sequence, and the error constructors leave it
 * unset. The Builder edits the sequence either as a whole value or through a lazily made
 * SequenceBuilder. When the Builder started from an existing node, it copies that node instead of
 * emitting a fresh one. Serialization writes and reads the sequence with the Sequence helpers
 * under this type's own key.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.GP.Sql.Ast {
  using sng = SnowFlake.Common.Script.Ast;

public class GPFormatOptionsList : GPCompound {

    /// <summary>
    /// Only the constructors that take a sequence assign this, so error and text nodes keep it
    /// null.
    /// </summary>
    public readonly Zenletia.Common.AST.Sequence<GPExternalTableFormatOption> List;

    [ExcludeFromCodeCoverage]
    internal GPFormatOptionsList(Zenletia.Common.AST.Sequence<GPExternalTableFormatOption> list) : this(MemberValidation(list) ? list : null, 0) { }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(Zenletia.Common.AST.Sequence<GPExternalTableFormatOption> list) {
      string fw = null;
      if (list == null) fw = "List";
      if (fw != null) throw new ArgumentNullException(fw, "GPFormatOptionsList must not contain null members.");
      return true;
    }

    [ExcludeFromCodeCoverage]
    protected GPFormatOptionsList(Zenletia.Common.AST.Sequence<GPExternalTableFormatOption> list, int __filler) : base(0) {
      List = list;
    }

    [ExcludeFromCodeCoverage]
    internal GPFormatOptionsList(Zenletia.Common.AST.Sequence<GPExternalTableFormatOption> list, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(list) ? list : null) { }

    [ExcludeFromCodeCoverage]
    protected GPFormatOptionsList(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Sequence<GPExternalTableFormatOption> list) : base(ref locationInfo, false) {
      List = list;
    }

    [ExcludeFromCodeCoverage]
    protected GPFormatOptionsList(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }

    [ExcludeFromCodeCoverage]
    protected internal GPFormatOptionsList(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {
    }

    [ExcludeFromCodeCoverage]
    protected internal GPFormatOptionsList(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) {
    }

    [ExcludeFromCodeCoverage]
    protected GPFormatOptionsList(Zenletia.Common.AST.PlainAtom node) : base(node) {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => GPConstants.FormatOptionsList;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
      switch (index) {
        case 0: return List.Fill(ref slot);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    [ExcludeFromCodeCoverage]
    class NodeFactory : Zenletia.Common.AST.Factory<GPFormatOptionsList, Builder> {
      protected override GPFormatOptionsList CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
        return new GPFormatOptionsList(ref location);
      }

      protected override GPFormatOptionsList CreateErrorNode(Sequence<Zenletia.Common.AST.PlainAtom> text) {
        return new GPFormatOptionsList(text);
      }

      public override Builder CreateBuilder(GPFormatOptionsList node) {
        return new Builder(node);
      }
    }

    static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static Factory<GPFormatOptionsList, Builder> Factory => factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    public GPFormatOptionsList Copy(Sequence<GPExternalTableFormatOption> list = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      var n = GPEmit.Instance.CreateFormatOptionsList(list ?? this.List);
      TrackCopy(n, trackerTokenSource);
      return n;
    }

    public const string NodeName = "FormatOptionsList";

    [ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
      // The replacer context is applied to the whole sequence, and a new node is emitted from the
      // result.
      return GPEmit.Instance.CreateFormatOptionsList(ctx.Apply(this.List));
    }

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<GPFormatOptionsList> {
      public override long Key => uniqueKey;

      protected override void WriteChildren(GPFormatOptionsList node, Zenletia.Common.Serialization.SerializerContext ctx) {
        // This writes the sequence with SequenceExt.Serialize, which CreateObject mirrors by
        // calling Sequence.Read.
        Zenletia.Common.AST.SequenceExt.Serialize(node.List, ctx);
      }

      protected override GPFormatOptionsList CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
        return new GPFormatOptionsList(Zenletia.Common.AST.Sequence<GPExternalTableFormatOption>.Read(ctx), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<GPFormatOptionsList> {
      /// <summary>
      /// This is the whole-sequence value. Once listBuilder exists, it starts from this value and
      /// takes precedence in BuildImpl.
      /// </summary>
      Zenletia.Common.AST.Sequence<GPExternalTableFormatOption> list;
      Zenletia.Common.AST.SequenceBuilder<GPExternalTableFormatOption> listBuilder;

      public Builder(GPFormatOptionsList origin = null) : base(origin) {
        if (origin != null) {
          list = origin.List;
        }
      }

      public override int TypeId => GPConstants.FormatOptionsList;

      public Zenletia.Common.AST.SequenceBuilder<GPExternalTableFormatOption> ListBuilder =>
        listBuilder ?? (listBuilder = CreateSequenceBuilder(list));

      public Zenletia.Common.AST.Sequence<GPExternalTableFormatOption> List {
        get => list;
        set {
          list = value;
          SetModified();
          // Dropping the builder makes a later BuildImpl use the new value instead of any earlier
          // builder edits.
          listBuilder = null;
        }
      }

      protected override GPFormatOptionsList BuildImpl() {
        // A builder seeded from a node copies that node and passes CopyTrackerToken. For example,
        // an unchanged Builder(origin) has no listBuilder and list equal to origin.List, so it
        // returns a tracked copy with the same sequence.
        if (Origin != null) {
          return Origin.Copy(listBuilder?.Build() ?? list, CopyTrackerToken);
        }
        // Without an origin the node is emitted fresh, and any ArgumentNullException is rethrown
        // as a missing-member exception.
        try {
          return GPEmit.Instance.FormatOptionsList(listBuilder?.Build() ?? list);
        } catch (ArgumentNullException ex) {
          throw GetMissingMemberException(ex);
        }
      }
    }

    /// <summary>
    /// This is the key the Serializer reports, and it differs from the key used by GPFormatNames.
    /// </summary>
    const long uniqueKey = 639276723827940717L;
}

}
