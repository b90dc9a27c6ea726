/*
 * Models a syntax tree node made of three fixed keyword children, With, Empty and Table, and the
 * framework plumbing around it. The internal constructors reject a null child before any base
 * constructor runs, while the protected ones assign without checks or create error nodes for
 * NodeFactory. GetSlot, SlotCount and the Serializer all use the order With, Empty, Table. Copy
 * and Replace rebuild through Db2Emit.Instance. The Builder has no editable members, so it can
 * only reproduce an origin or ask the emitter for a new node with comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.DB2.Sql.Ast {
  public class Db2WithEmptyTable : Db2Compound {
    public readonly Miberia.AnsiSql.AST.SqlKeyword With;
    public readonly Miberia.AnsiSql.AST.SqlKeyword Empty;
    public readonly Miberia.AnsiSql.AST.SqlKeyword Table;
    public const string NodeName = "WithEmptyTable";
    /// <summary>
    /// Serves as Serializer.Key to tag this node type in serialized data, so it must differ from
    /// every other node type's key.
    /// </summary>
    private const long uniqueKey = 639276723740510129L;
    [ExcludeFromCodeCoverage()]
    internal Db2WithEmptyTable(Miberia.AnsiSql.AST.SqlKeyword @with, Miberia.AnsiSql.AST.SqlKeyword empty, Miberia.AnsiSql.AST.SqlKeyword table) : this(Db2WithEmptyTable.MemberValidation(@with, empty, table) ? @with : null, empty, table, 0) {
    }

    [ExcludeFromCodeCoverage()]
    private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword @with, Miberia.AnsiSql.AST.SqlKeyword empty, Miberia.AnsiSql.AST.SqlKeyword table) {
      {
        // Names the first null in the order With, Empty, Table; for example, if Empty and Table
        // are both null, it reports "Empty".
        string param = (@with == null ? "With" : (empty == null ? "Empty" : (table == null ? "Table" : null)));
        if ((param != null)) {
          throw new System.ArgumentNullException(param, "Db2WithEmptyTable must not contain null members.");
        }

      }

      return true;
    }

    /// <summary>
    /// __filler only separates this unchecked overload from the validating one. The serializer
    /// calls it, so deserialized nodes are not null-checked.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected Db2WithEmptyTable(Miberia.AnsiSql.AST.SqlKeyword @with, Miberia.AnsiSql.AST.SqlKeyword empty, Miberia.AnsiSql.AST.SqlKeyword table, int __filler) : 
            base(0) {
      this.With = @with;
      this.Empty = empty;
      this.Table = table;
    }

    /// <summary>
    /// Same validation as the first constructor, then it keeps a source location through the
    /// non-error base constructor.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    internal Db2WithEmptyTable(Miberia.AnsiSql.AST.SqlKeyword @with, Miberia.AnsiSql.AST.SqlKeyword empty, Miberia.AnsiSql.AST.SqlKeyword table, ref LocationInfo locationInfo) : this(ref locationInfo, Db2WithEmptyTable.MemberValidation(@with, empty, table) ? @with : null, empty, table) {
    }

    [ExcludeFromCodeCoverage()]
    protected Db2WithEmptyTable(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword @with, Miberia.AnsiSql.AST.SqlKeyword empty, Miberia.AnsiSql.AST.SqlKeyword table) : 
            base(ref locationInfo, false) {
      this.With = @with;
      this.Empty = empty;
      this.Table = table;
    }

    [ExcludeFromCodeCoverage()]
    protected Db2WithEmptyTable(ref LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError) {
    }

    /// <summary>
    /// Error node built from text by NodeFactory; the three keyword fields stay null.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected internal Db2WithEmptyTable(Zenletia.Common.AST.Sequence<PlainAtom> text) : 
            base(text) {
    }

    /// <summary>
    /// Error node from a location alone, always marked as an error with no children assigned.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected internal Db2WithEmptyTable(ref LocationInfo locationInfo) : 
            base(ref locationInfo, true) {
    }

    [ExcludeFromCodeCoverage()]
    protected Db2WithEmptyTable(PlainAtom node) : 
            base(node) {
    }

    [ExcludeFromCodeCoverage()]
    protected override int AstType {
      get {
        return Db2Constants.WithEmptyTable;
      }
    }

    /// <summary>
    /// Slots 0, 1 and 2 map to With, Empty and Table, which must agree with SlotCount of 3 and the
    /// serializer's order. Any index that no case matches falls out of the switch and throws.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
        case 0:
          return slot.Fill(this.With);
        case 1:
          return slot.Fill(this.Empty);
        case 2:
          return slot.Fill(this.Table);
      }

      throw new System.ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage()]
    protected override int SlotCount {
      get {
        return 3;
      }
    }

    private static Factory<Db2WithEmptyTable, Db2WithEmptyTable.Builder> factory;

    /// <summary>
    /// Lazily creates the NodeFactory once and returns the cached instance on later calls.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    public static Factory<Db2WithEmptyTable, Db2WithEmptyTable.Builder> Factory {
      get {
        if ((factory == null)) {
          factory = new NodeFactory();
        }

        return factory;
      }
    }

    /// <summary>
    /// Nothing can be swapped: all three keywords are reused from this node, and the only input is
    /// the optional token source that TrackCopy uses to link the copy to this node.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    public Db2WithEmptyTable Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
      Db2WithEmptyTable copy__ = Db2Emit.Instance.CreateWithEmptyTable(this.With, this.Empty, this.Table);
      this.@TrackCopy(copy__, trackerTokenSource);
      return copy__;
    }

    [ExcludeFromCodeCoverage()]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
      return Db2Emit.Instance.CreateWithEmptyTable(ctx.Apply(this.With), ctx.Apply(this.Empty), ctx.Apply(this.Table));
    }

    [ExcludeFromCodeCoverage()]
    private class NodeFactory : Factory<Db2WithEmptyTable, Db2WithEmptyTable.Builder> {
      protected override Db2WithEmptyTable CreateErrorNode(ref LocationInfo location) {
        return new Db2WithEmptyTable(ref location);
      }

      protected override Db2WithEmptyTable CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text) {
        return new Db2WithEmptyTable(text);
      }

      public override Db2WithEmptyTable.Builder CreateBuilder(Db2WithEmptyTable node) {
        return new Db2WithEmptyTable.Builder(node);
      }
    }

    [ExcludeFromCodeCoverage()]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<Db2WithEmptyTable> {
      public override long Key {
        get {
          return Db2WithEmptyTable.uniqueKey;
        }
      }

      /// <summary>
      /// The write order With, Empty, Table must match the three left-to-right Read calls in
      /// CreateObject, or the keywords would land in the wrong fields.
      /// </summary>
      protected override void WriteChildren(Db2WithEmptyTable node, SerializerContext ctx) {
        ctx.Write(node.With);
        ctx.Write(node.Empty);
        ctx.Write(node.Table);
      }

      protected override Db2WithEmptyTable CreateObject(SerializerContext ctx) {
        return new Db2WithEmptyTable(((Miberia.AnsiSql.AST.SqlKeyword)(ctx.Read())), ((Miberia.AnsiSql.AST.SqlKeyword)(ctx.Read())), ((Miberia.AnsiSql.AST.SqlKeyword)(ctx.Read())), 0);
      }
    }

    [ExcludeFromCodeCoverage()]
    public class Builder : CompoundBuilder<Db2WithEmptyTable> {
      public Builder(Db2WithEmptyTable origin = null) : 
              base(origin) {
      }

      public override int TypeId {
        get {
          return Db2Constants.WithEmptyTable;
        }
      }

      /// <summary>
      /// With an origin, it simply copies it under the builder's tracker token. Otherwise the
      /// emitter builds the node from comments alone, and an ArgumentNullException is rethrown as
      /// the builder's missing-member exception.
      /// </summary>
      protected override Db2WithEmptyTable BuildImpl() {
        if ((this.Origin != null)) {
          return this.@Origin.Copy(this.@CopyTrackerToken);
        }

        try {
          return Db2Emit.Instance.WithEmptyTable(this.@Comments);
        }
        catch (System.ArgumentNullException ex) {
          throw this.@GetMissingMemberException(ex);
        }
      }
    }
  }
}
