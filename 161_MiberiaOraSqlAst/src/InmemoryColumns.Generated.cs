/*
 * Defines an immutable node for a parenthesized, comma-separated list of names. It holds an
 * opening punctuator, a Sequence of SqlName items separated by SqlComma, and a closing punctuator,
 * and all three are required. It uses the same arrangement as OraInmemoryColumItem: validating
 * internal constructors, unchecked protected ones used by the serializer, and error-node
 * constructors called by NodeFactory. Copy, Replace and Builder build new nodes through
 * OraEmit.Instance. GetSlot exposes the children in the order Lpar, Columns, Rpar.
 */
namespace Miberia.Ora.Sql.Ast
{
  #pragma warning disable 1591

  public class OraInmemoryColumns : OraCompound
  {
    public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;
    public readonly Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> Columns;
    public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;

    public const string NodeName = "InmemoryColumns";

    /// <summary>
    /// MemberValidation runs before any field is set and returns true or throws, so the null branch
    /// of the conditional is never taken.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraInmemoryColumns(Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> columns, Miberia.AnsiSql.AST.SqlPunctuator rpar) : this(MemberValidation(lpar, columns, rpar) ? lpar : null, columns, rpar, 0)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> columns, Miberia.AnsiSql.AST.SqlPunctuator rpar)
    {
      if (lpar is null) throw new System.ArgumentNullException("Lpar", "OraInmemoryColumns must not contain null members.");
      // Sequence is a reference type here (Copy defaults it to null and uses ??), so unlike the
      // Option in OraInmemoryColumItem it must be checked. Checks run in the order lpar, columns,
      // rpar, and the first null found is reported.
      if (columns is null) throw new System.ArgumentNullException("Columns", "OraInmemoryColumns must not contain null members.");
      if (rpar is null) throw new System.ArgumentNullException("Rpar", "OraInmemoryColumns must not contain null members.");
      return true;
    }
    
    /// <summary>
    /// Used by Serializer.CreateObject; __filler only gives this overload a distinct signature.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraInmemoryColumns(Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> columns, Miberia.AnsiSql.AST.SqlPunctuator rpar, int __filler) : base(0)
    {
      this.Lpar = lpar;
      this.Columns = columns;
      this.Rpar = rpar;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraInmemoryColumns(Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> columns, Miberia.AnsiSql.AST.SqlPunctuator rpar, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, columns, rpar) ? lpar : null, columns, rpar)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraInmemoryColumns(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> columns, Miberia.AnsiSql.AST.SqlPunctuator rpar) : base(ref locationInfo, false)
    {
      this.Lpar = lpar;
      this.Columns = columns;
      this.Rpar = rpar;
    }

    /// <summary>
    /// Leaves all three fields at their defaults for error nodes.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraInmemoryColumns(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal OraInmemoryColumns(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal OraInmemoryColumns(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraInmemoryColumns(Zenletia.Common.AST.PlainAtom node) : base(node) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType {
      get { return OraConstants.InmemoryColumns; }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
      switch (index) {
        case 0: return slot.Fill(this.Lpar);
        // The sequence fills the slot itself. Indexes outside 0 to 2 throw, which matches
        // SlotCount of 3.
        case 1: return this.Columns.Fill(ref slot);
        case 2: return slot.Fill(this.Rpar);
        default: throw new System.ArgumentException("Index out of bounds");
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount {
      get { return 3; }
    }

    private static NodeFactory factory;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<OraInmemoryColumns, OraInmemoryColumns.Builder> Factory {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// Returned as Serializer.Key to tag this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276723778729163L;

    /// <summary>
    /// Only the names can be replaced. Lpar and Rpar are always carried over from this node, and a
    /// null columns argument keeps the current sequence.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraInmemoryColumns Copy(Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> columns = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var result = OraEmit.Instance.CreateInmemoryColumns(this.Lpar, (columns ?? this.Columns), this.Rpar);
      this.TrackCopy(result, trackerTokenSource);
      return result;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      // Each of the three children passes through the replacer before the node is rebuilt.
      return OraEmit.Instance.CreateInmemoryColumns(ctx.Apply(this.Lpar),
                                                      ctx.Apply(this.Columns),
                                                              ctx.Apply(this.Rpar));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<OraInmemoryColumns, OraInmemoryColumns.Builder>
    {
      protected override OraInmemoryColumns CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
      {
        return new OraInmemoryColumns(ref location);
      }

      protected override OraInmemoryColumns CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
      {
        return new OraInmemoryColumns(text);
      }

      public override OraInmemoryColumns.Builder CreateBuilder(OraInmemoryColumns node)
      {
        return new OraInmemoryColumns.Builder(node);
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraInmemoryColumns>
    {
      public override long Key { get { return uniqueKey; } }

      protected override void WriteChildren(OraInmemoryColumns node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        ctx.Write(node.Lpar);
        // The sequence is written between the two punctuators. CreateObject reads in the same
        // order, using the unchecked overload.
        Zenletia.Common.AST.SequenceExt.Serialize<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma>(node.Columns, ctx);
        ctx.Write(node.Rpar);
      }

      protected override OraInmemoryColumns CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      {
        return new OraInmemoryColumns((Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma>.Read(ctx), (Miberia.AnsiSql.AST.SqlPunctuator) ctx.Read(), 0);
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<OraInmemoryColumns>
    {
      /// <summary>
      /// Holds the current sequence value. columnsBuilder is created from it only when
      /// ColumnsBuilder is first read.
      /// </summary>
      private Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> columns;
      private Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> columnsBuilder;

      /// <summary>
      /// Only the names are taken from the origin; the builder does not store the punctuators.
      /// </summary>
      public Builder(OraInmemoryColumns origin = null) : base(origin)
      {
        if (origin != null) {
          this.columns = origin.Columns;
        }
      }

      public override int TypeId {
        get { return OraConstants.InmemoryColumns; }
      }

      public Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> ColumnsBuilder {
        // Created lazily from the current sequence, so edits made through ColumnsBuilder start
        // from the existing names.
        get { return this.columnsBuilder ?? (this.columnsBuilder = this.CreateSequenceBuilder(this.columns)); }
      }

      public Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> Columns {
        get { return this.columns; }
        // Assigning a sequence marks the builder modified and discards any sequence builder, so a
        // later Build uses this value rather than stale edits.
        set {
          this.columns = value;
          this.SetModified();
          this.columnsBuilder = null;
        }
      }

      /// <summary>
      /// When an origin exists, Build copies it, keeping the origin's punctuators, and pending
      /// sequence-builder edits take precedence over the stored value. Without an origin, the
      /// sequence and the builder's Comments go to OraEmit.Instance.InmemoryColumns. An
      /// ArgumentNullException from that call is turned into a missing-member error.
      /// </summary>
      protected override OraInmemoryColumns BuildImpl()
      {
        if (this.Origin != null)
          return this.Origin.Copy(this.columnsBuilder?.Build() ?? this.columns, this.CopyTrackerToken);
        try {  return OraEmit.Instance.InmemoryColumns(this.columnsBuilder?.Build() ?? this.columns, this.Comments);
        }
        catch (System.ArgumentNullException e) { throw this.GetMissingMemberException(e); }
      }
    }
  }
#pragma warning restore 1591
}
