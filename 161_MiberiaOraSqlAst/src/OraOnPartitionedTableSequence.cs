/*
 * Models a parenthesised, comma-separated list of partitioned-table items as a node with read-only
 * fields: left parenthesis, item sequence and right parenthesis. The internal constructors reject
 * any null member through MemberValidation before the protected constructors assign the fields,
 * while the error and raw-text constructors serve NodeFactory. The three children appear in source
 * order through GetSlot and are serialized in that order. Copy, Replace and Builder create new
 * nodes through OraEmit. The Builder's items can be replaced as a whole or edited through a
 * sequence builder that is created on demand.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{

  public class OraOnPartitionedTableSequence : OraCompound
  {

    /// <summary>
    /// Opening punctuator, which Copy and the Builder keep from the existing node.
    /// </summary>
    public readonly SqlPunctuator Lpar;

    /// <summary>
    /// Items paired with their SqlComma separators; the only child that Copy lets a caller change.
    /// </summary>
    public readonly Sequence<OraOnPartitionedTableItem, SqlComma> Items;

    public readonly SqlPunctuator Rpar;

    public const string NodeName = "OnPartitionedTableSequence";

    private const long uniqueKey = 639276723779919637L;

    [ExcludeFromCodeCoverage]
    internal OraOnPartitionedTableSequence(SqlPunctuator lpar, Sequence<OraOnPartitionedTableItem, SqlComma> items, SqlPunctuator rpar) : this(MemberValidation(lpar, items, rpar) ? lpar : default, items, rpar, 0) { }

    [ExcludeFromCodeCoverage]
    static private bool MemberValidation(SqlPunctuator lpar, Sequence<OraOnPartitionedTableItem, SqlComma> items, SqlPunctuator rpar)
    {
      // Reports only the first null, checking in the order lpar, items, rpar.
      string __invalidMemberName = null;
      if (lpar == null) __invalidMemberName = nameof(Lpar);
      else if (items == null) __invalidMemberName = nameof(Items);
      else if (rpar == null) __invalidMemberName = nameof(Rpar);
      if (__invalidMemberName != null) throw new System.ArgumentNullException(__invalidMemberName, "OraOnPartitionedTableSequence must not contain null members.");
      return true;
    }

    [ExcludeFromCodeCoverage]
    protected OraOnPartitionedTableSequence(SqlPunctuator lpar, Sequence<OraOnPartitionedTableItem, SqlComma> items, SqlPunctuator rpar, int __filler) : base(0)
    {
      this.Lpar = lpar;
      this.Items = items;
      this.Rpar = rpar;
    }

    [ExcludeFromCodeCoverage]
    internal OraOnPartitionedTableSequence(SqlPunctuator lpar, Sequence<OraOnPartitionedTableItem, SqlComma> items, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, items, rpar) ? lpar : default, items, rpar) { }

    [ExcludeFromCodeCoverage]
    protected OraOnPartitionedTableSequence(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<OraOnPartitionedTableItem, SqlComma> items, SqlPunctuator rpar) : base(ref locationInfo, false)
    {
      this.Lpar = lpar;
      this.Items = items;
      this.Rpar = rpar;
    }

    [ExcludeFromCodeCoverage]
    protected OraOnPartitionedTableSequence(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    /// <summary>
    /// Error-node constructors for NodeFactory; all three children stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraOnPartitionedTableSequence(Sequence<PlainAtom> text) : base(text) { }

    [ExcludeFromCodeCoverage]
    protected internal OraOnPartitionedTableSequence(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected OraOnPartitionedTableSequence(PlainAtom node) : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return OraConstants.OnPartitionedTableSequence; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0:
          return slot.Fill(this.Lpar);
        case 1:
          return this.Items.Fill(ref slot);
        case 2:
          return slot.Fill(this.Rpar);
        default:
          throw new System.ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }
    /// <summary>
    /// Created on the first read of Factory and reused afterwards.
    /// </summary>
    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static Factory<OraOnPartitionedTableSequence, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    private class NodeFactory : Factory<OraOnPartitionedTableSequence, Builder>
    {

      [ExcludeFromCodeCoverage]
      protected override OraOnPartitionedTableSequence CreateErrorNode(ref LocationInfo location)
      {
        return new OraOnPartitionedTableSequence(ref location);
      }

      [ExcludeFromCodeCoverage]
      protected override OraOnPartitionedTableSequence CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OraOnPartitionedTableSequence(text);
      }

      [ExcludeFromCodeCoverage]
      public override Builder CreateBuilder(OraOnPartitionedTableSequence node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    public OraOnPartitionedTableSequence Copy(Sequence<OraOnPartitionedTableItem, SqlComma> items = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      OraOnPartitionedTableSequence ret = Miberia.Ora.Sql.Ast.OraEmit.Instance.CreateOnPartitionedTableSequence(this.Lpar, items ?? this.Items, this.Rpar);
      TrackCopy(ret, trackerTokenSource);
      return ret;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      return Miberia.Ora.Sql.Ast.OraEmit.Instance.CreateOnPartitionedTableSequence(ctx.Apply<Miberia.AnsiSql.AST.SqlPunctuator>(this.Lpar), ctx.Apply<OraOnPartitionedTableItem, Miberia.AnsiSql.AST.SqlComma>(this.Items), ctx.Apply<Miberia.AnsiSql.AST.SqlPunctuator>(this.Rpar));
    }

    [ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal class Serializer : CompoundSerializer<OraOnPartitionedTableSequence>
    {
      public override long Key { get { return uniqueKey; } }
      protected override void WriteChildren(OraOnPartitionedTableSequence node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        ctx.Write(node.Lpar);
        // The sequence serializes itself between the two punctuators, and CreateObject must read
        // back in this same order.
        node.Items.Serialize(ctx);
        ctx.Write(node.Rpar);
      }

      protected override OraOnPartitionedTableSequence CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      {
        return new OraOnPartitionedTableSequence((SqlPunctuator)ctx.Read(), Sequence<OraOnPartitionedTableItem, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraOnPartitionedTableSequence>
    {
      /// <summary>
      /// Keeps the origin's items directly, and no sequence builder exists until ItemsBuilder is
      /// first read.
      /// </summary>
      public Builder(OraOnPartitionedTableSequence origin = null) : base(origin)
      {
        if (origin != null)
        {
          this.items = origin.Items;
        }
      }

      public override int TypeId { get { return OraConstants.OnPartitionedTableSequence; } }
      /// <summary>
      /// Built from the current items on first access and cached. Setting Items discards it, so
      /// edits made through an earlier ItemsBuilder no longer reach the result.
      /// </summary>
      public SequenceBuilder<OraOnPartitionedTableItem, SqlComma> ItemsBuilder => itemsBuilder ?? (itemsBuilder = CreateSequenceBuilder(items));
      Sequence<OraOnPartitionedTableItem, SqlComma> items;
      SequenceBuilder<OraOnPartitionedTableItem, SqlComma> itemsBuilder;
      public Sequence<OraOnPartitionedTableItem, SqlComma> Items
      {
        get { return this.items; }
        set
        {
          this.items = value;
          // Clearing itemsBuilder after marking the builder modified makes BuildImpl use the new
          // value instead of an outdated sequence builder.
          SetModified();
          itemsBuilder = null;
        }
      }

      protected override OraOnPartitionedTableSequence BuildImpl()
      {
        if (this.Origin != null)
        {
          return this.Origin.Copy(
              items: ((BaseBuilder<Zenletia.Common.AST.Sequence<OraOnPartitionedTableItem, Miberia.AnsiSql.AST.SqlComma>>)this.itemsBuilder)?.Build() ?? this.items,
              trackerTokenSource: this.CopyTrackerToken
              );
        }
        else
        {
          try
          {
            return Miberia.Ora.Sql.Ast.OraEmit.Instance.OnPartitionedTableSequence(
                items: ((BaseBuilder<Zenletia.Common.AST.Sequence<OraOnPartitionedTableItem, Miberia.AnsiSql.AST.SqlComma>>)this.itemsBuilder)?.Build() ?? this.items,
                comments: this.Comments
                );
          }
          catch (System.ArgumentNullException ex)
          {
            throw this.GetMissingMemberException(ex);
          }
        }
      }
    }
  }
}
