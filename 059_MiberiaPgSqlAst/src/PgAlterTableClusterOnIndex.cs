/*
 * Builds and holds the PostgreSQL CLUSTER ON action of ALTER TABLE as a syntax node with two
 * keywords and a required index name, and the validating constructors reject a null in any of
 * them. A node can come from those constructors, from Copy and Replace (both go through PgEmit),
 * from the serializer, from the error constructors reached through the static Factory, or from the
 * nested Builder. The Builder either copies an origin node or asks PgEmit for a new one. GetSlot,
 * WriteChildren and CreateObject all use the child order Cluster, On, IndexName.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.CodeDom.Compiler;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;


//////////////////////////////////////////////
// AST : PgAlterTableClusterOnIndex
//
// Nodos para el lenguaje Postgresql.
//
// Generado autom&aacute;ticamente
//////////////////////////////////////////////

namespace Miberia.Pg.Sql.Ast
{
  /// <summary>
  /// Node syntax: Cluster On IndexName;
  /// </summary>
  public class PgAlterTableClusterOnIndex
    : SqlAlterTableAction
    , IPgAst
  {
    /// <summary>
    /// Only the constructors that take children set these three fields. The error constructors
    /// leave them null.
    /// </summary>
    public readonly SqlKeyword Cluster;

    public readonly SqlKeyword On;

    public readonly SqlName IndexName;

    private static readonly Zenletia.Common.Nil InitToken;

    static PgAlterTableClusterOnIndex()
    {
      InitToken = PgLanguageServices.InitToken;
    }

    /// <summary>
    /// MemberValidation runs in the initializer because the chained call must come first. It throws
    /// or returns true, so cluster is passed on unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgAlterTableClusterOnIndex (SqlKeyword cluster, SqlKeyword on, SqlName indexName)
      : this (MemberValidation(cluster, on, indexName) ? cluster : default, on, indexName, default)
    { 
    }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword cluster, SqlKeyword on, SqlName indexName)
    {
        // The first null is named in the order Cluster, On, IndexName. For example, with on and
        // indexName both null, the parameter name is On.
        var missingMember = cluster == null ? "Cluster" 
        : on == null ? "On" 
        : indexName == null ? "IndexName" : default;

      if(missingMember != default)
        throw new ArgumentNullException(missingMember, $"{nameof(PgAlterTableClusterOnIndex)} must not contain null members.");

      return true;
    }

    /// <summary>
    /// The int parameter only selects this overload. It skips validation and takes no location,
    /// which lets the serializer rebuild a node exactly from its stored children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PgAlterTableClusterOnIndex(SqlKeyword cluster, SqlKeyword on, SqlName indexName, int __filler)
      : base(0)
     {
       _ = InitToken;
        Cluster = cluster;
        On = on;
        IndexName = indexName;
    }

    /// <summary>
    /// Factory node
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgAlterTableClusterOnIndex(SqlKeyword cluster, SqlKeyword on, SqlName indexName, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(cluster, on, indexName) ? cluster : default, on, indexName)
    {
    }

    /// <summary>
    /// Serializer ctor
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Style", "IDE0060:Se quitó un parámetro no usado", Justification = "Sirve para diferenciar nodos con error")]
    protected PgAlterTableClusterOnIndex(ref LocationInfo locationInfo, SqlKeyword cluster, SqlKeyword on, SqlName indexName)
      : base(ref locationInfo, false)
     {
       _ = InitToken;
        Cluster = cluster;
        On = on;
        IndexName = indexName;
     }

    /// <summary>
    /// Error ctor
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PgAlterTableClusterOnIndex (ref LocationInfo locationInfo, bool isError)
      : base (ref locationInfo, isError)
    {
       _ = InitToken;
    }

    /// <summary>
    /// Factory ErrorNode
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Style", "IDE0060:Se quitó un parámetro no usado", Justification = "Sirve para diferenciar nodos con error")]
    protected internal PgAlterTableClusterOnIndex(
      Sequence<PlainAtom> text)
      : base(text)
    {
       _ = InitToken;
    }

    /// <summary>
    /// Factory ErrorNode
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Style", "IDE0060:Se quitó un parámetro no usado", Justification = "Sirve para diferenciar nodos con error")]
    protected internal PgAlterTableClusterOnIndex(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
       _ = InitToken;
    }

    /// <summary>
    /// Factory for ast with errors
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PgAlterTableClusterOnIndex(PlainAtom node)
      : base(node)
    {
       _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => PgConstants.AlterTableClusterOnIndex;

    /// <summary>
    /// Indices 0 to 2 map to Cluster, On and IndexName, matching a SlotCount of 3. Any other index,
    /// such as 3, falls through to the ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch(index)
      {
        case 0:
          return slot.Fill(Cluster);
        case 1:
          return slot.Fill(On);
        case 2:
          return slot.Fill(IndexName);
      }

      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    /// <summary>
    /// Created on first access and cached in the static field below. It makes the error nodes and
    /// builders for this type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<PgAlterTableClusterOnIndex, PgAlterTableClusterOnIndex.Builder> Factory => factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PgAlterTableClusterOnIndex, PgAlterTableClusterOnIndex.Builder>
    {
      /// <summary>
      /// Error nodes are built from a location or from raw text, so their keyword and name fields
      /// stay null.
      /// </summary>
      protected override PgAlterTableClusterOnIndex CreateErrorNode(ref LocationInfo location)
      {
        return new PgAlterTableClusterOnIndex(ref location);
      }

      protected override PgAlterTableClusterOnIndex CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new PgAlterTableClusterOnIndex(text);
      }

      public override Builder CreateBuilder(PgAlterTableClusterOnIndex node)
      {
        return new Builder(node);
      }
    }

    private static NodeFactory factory;

    public const string NodeName = "AlterTableClusterOnIndex";

    [ExcludeFromCodeCoverage]
    public PgAlterTableClusterOnIndex Copy(SqlName indexName = default, ICopyTrackerTokenSource trackerTokenSource = default)
    {
      // Only the index name can change. Null keeps the current one, the keywords are always
      // reused, and the copy goes to TrackCopy along with the optional token source.
      var copy = PgEmit.Instance.CreateAlterTableClusterOnIndex(Cluster, On, indexName ?? IndexName);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Each child passes through the replacer context, and PgEmit builds the replacement node
      // from the results.
      return PgEmit.Instance.CreateAlterTableClusterOnIndex(
        ctx.Apply(Cluster),
        ctx.Apply(On),
        ctx.Apply(IndexName));
    }

    /// <summary>
    /// Implementaci&oacute;n de la Serializaci&oacute;n/Deserializaci&oacute;n
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PgAlterTableClusterOnIndex>
    {
      public override long Key => uniqueKey;

      protected override void WriteChildren(PgAlterTableClusterOnIndex node, SerializerContext ctx)
      {
        ctx.Write(node.Cluster);
        ctx.Write(node.On);
        ctx.Write(node.IndexName);
      }

      protected override PgAlterTableClusterOnIndex CreateObject(SerializerContext ctx)
      {
        // Children are read in the order WriteChildren wrote them, since C# evaluates arguments
        // left to right. The trailing default selects the constructor that skips validation.
        return new PgAlterTableClusterOnIndex((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), default);
      }
    }

    private const long uniqueKey = 639276723731448933L;

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => PgLanguageServices.Instance;

    #region Builder

    /// <summary>
    /// Builder para nodos del tipo PgAlterTableClusterOnIndex
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PgAlterTableClusterOnIndex>
    {
      /// <summary>
      /// Only the index name is copied from an origin. The keywords are not builder members, and
      /// the origin path of BuildImpl takes them from the origin itself.
      /// </summary>
      public Builder(PgAlterTableClusterOnIndex origin = default)
        : base(origin)
      {
        if(origin != default)
          this.indexName.Value = origin.IndexName;
      }

      public override int TypeId => PgConstants.AlterTableClusterOnIndex;

      private Member<SqlName> indexName;

      public SqlName IndexName
      {
        get => indexName.Value;
        // IndexName is required, so null is rejected at assignment rather than at build time.
        set => indexName.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(IndexName)} value can't be null."), this);
      }

      public TBuilder GetIndexNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlName
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref indexName);
      }

      public void SetIndexNameBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlName
      {
        indexName.SetBuilder(builder, this);
      }

      /// <summary>
      /// The static lambda returns a reference to the builder's field, so the proxy works on the
      /// member in place.
      /// </summary>
      public MemberProxy<SqlName> GetIndexNameSlot()
      {
        return CreateMemberProxy(this, [SuppressMessage("Style", "IDE0060:Se quitó un parámetro no usado", Justification = "Generic Constraint")]
        static (Builder builder) => ref builder.indexName);
      }

      protected override PgAlterTableClusterOnIndex BuildImpl()
      {
        // With an origin, building becomes a Copy that carries the name from GetValue and the
        // builder's copy tracker token.
        if (Origin != default)
          return Origin.Copy(indexName.GetValue(), CopyTrackerToken);

        try
        {
          // Without an origin, only the name and Comments are passed. An ArgumentNullException
          // from this call is rethrown through GetMissingMemberException.
          return PgEmit.Instance.AlterTableClusterOnIndex(indexName.GetValue(), Comments);
        }
        catch(ArgumentNullException auxEx)
        {
          throw GetMissingMemberException(auxEx);
        }
      }
    }
    #endregion
  }
}
