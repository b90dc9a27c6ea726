/*
 * Builds and holds the PostgreSQL ATTACH PARTITION action of ALTER TABLE as a syntax node with two
 * keywords, an optional partition name and a required FOR VALUES or DEFAULT clause. A node can
 * come from the validating constructors, from Copy and Replace (both go through PgEmit), from the
 * serializer, from the error constructors reached through the static Factory, or from the nested
 * Builder. The Builder either copies an origin node or asks PgEmit for a new one. WriteChildren
 * and CreateObject must keep the same child order, Attach, Partition, PartitionName and Value,
 * which GetSlot also uses.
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
// AST : PgAlterTableAttachPartition
//
// Nodos para el lenguaje Postgresql.
//
// Generado autom&aacute;ticamente
//////////////////////////////////////////////

namespace Miberia.Pg.Sql.Ast
{
  /// <summary>
  /// Node syntax: Attach Partition PartitionName{,1} Value; 
  /// </summary>
  public class PgAlterTableAttachPartition
    : SqlAlterTableAttachPartition
    , IPgAst
  {
    /// <summary>
    /// The clause that follows the partition name. The validating constructors reject null here,
    /// while the error constructors never set it and leave it null.
    /// </summary>
    public readonly PgForValuesOrDefault Value;

    /// <summary>
    /// Copied once from PgLanguageServices in the static constructor. The instance constructors
    /// read it and throw the value away.
    /// </summary>
    private static readonly Zenletia.Common.Nil InitToken;

    /// <summary>
    /// Reading PgLanguageServices.InitToken here makes that class initialize before the first node
    /// of this type exists.
    /// </summary>
    static PgAlterTableAttachPartition()
    {
      InitToken = PgLanguageServices.InitToken;
    }

    /// <summary>
    /// Validation runs inside the constructor initializer because no statement may come before the
    /// chained call. MemberValidation either throws or returns true, so attach is always passed on
    /// unchanged. PartitionName is optional and is not checked.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgAlterTableAttachPartition (SqlKeyword attach, SqlKeyword partition, Option<SqlName> partitionName, PgForValuesOrDefault value)
      : this (MemberValidation(attach, partition, value) ? attach : default, partition, partitionName, value, default)
    { 
    }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword attach, SqlKeyword partition, PgForValuesOrDefault value)
    {
        // Only the first null member is reported, in the order Attach, Partition, Value. For
        // example, a null partition together with a null value gives the parameter name Partition.
        var missingMember = attach == null ? "Attach" 
        : partition == null ? "Partition" 
        : value == null ? "Value" : default;

      if(missingMember != default)
        throw new ArgumentNullException(missingMember, $"{nameof(PgAlterTableAttachPartition)} must not contain null members.");

      return true;
    }

    /// <summary>
    /// The int parameter only selects this overload. It skips validation and passes no location, so
    /// the serializer can rebuild a node from its stored children as they are.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PgAlterTableAttachPartition(SqlKeyword attach, SqlKeyword partition, Option<SqlName> partitionName, PgForValuesOrDefault value, int __filler)
      : base(attach, partition, partitionName, default)
     {
       _ = InitToken;
        Value = value;
    }

    /// <summary>
    /// Factory node
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgAlterTableAttachPartition(SqlKeyword attach, SqlKeyword partition, Option<SqlName> partitionName, PgForValuesOrDefault value, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(attach, partition, value) ? attach : default, partition, partitionName, value)
    {
    }

    /// <summary>
    /// Serializer ctor
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Style", "IDE0060:Se quitó un parámetro no usado", Justification = "Sirve para diferenciar nodos con error")]
    protected PgAlterTableAttachPartition(ref LocationInfo locationInfo, SqlKeyword attach, SqlKeyword partition, Option<SqlName> partitionName, PgForValuesOrDefault value)
      : base(ref locationInfo, attach, partition, partitionName)
     {
       _ = InitToken;
        Value = value;
     }

    /// <summary>
    /// Error ctor
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PgAlterTableAttachPartition (ref LocationInfo locationInfo, bool isError)
      : base (ref locationInfo, isError)
    {
       _ = InitToken;
    }

    /// <summary>
    /// Factory ErrorNode
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Style", "IDE0060:Se quitó un parámetro no usado", Justification = "Sirve para diferenciar nodos con error")]
    protected internal PgAlterTableAttachPartition(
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
    protected internal PgAlterTableAttachPartition(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
       _ = InitToken;
    }

    /// <summary>
    /// Factory for ast with errors
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PgAlterTableAttachPartition(PlainAtom node)
      : base(node)
    {
       _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => PgConstants.AlterTableAttachPartition;

    /// <summary>
    /// Exposes the children by position for generic traversal. Valid indices run from 0 to
    /// SlotCount - 1, here 0 to 3.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch(index)
      {
        case 0:
          return slot.Fill(Attach);
        case 1:
          return slot.Fill(Partition);
        case 2:
          // The optional name fills the slot through its Option rather than through slot.Fill, so
          // the Option handles the case where no name is present.
          return PartitionName.Fill(ref slot);
        case 3:
          return slot.Fill(Value);
      }

      // Any index outside 0 to 3, such as 4 or -1, reaches this throw.
      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 4;

    /// <summary>
    /// Created on first access and kept in the static field below. It supplies the error nodes and
    /// the builders for this type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<PgAlterTableAttachPartition, PgAlterTableAttachPartition.Builder> Factory => factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PgAlterTableAttachPartition, PgAlterTableAttachPartition.Builder>
    {
      /// <summary>
      /// Error nodes are made from a location or from raw text, never from children.
      /// </summary>
      protected override PgAlterTableAttachPartition CreateErrorNode(ref LocationInfo location)
      {
        return new PgAlterTableAttachPartition(ref location);
      }

      protected override PgAlterTableAttachPartition CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new PgAlterTableAttachPartition(text);
      }

      public override Builder CreateBuilder(PgAlterTableAttachPartition node)
      {
        return new Builder(node);
      }
    }

    private static NodeFactory factory;

    public const string NodeName = "AlterTableAttachPartition";

    /// <param name="partitionName">Option of type SqlName. If not provided it will have the same value as the origin.</param>
    [ExcludeFromCodeCoverage]
    public PgAlterTableAttachPartition Copy(Option<SqlName>? partitionName = default, PgForValuesOrDefault value = default, ICopyTrackerTokenSource trackerTokenSource = default)
    {
      // A null partitionName keeps the current name, but any supplied Option replaces it, even one
      // that holds no name. A null value keeps Value. The keywords always come from this node, and
      // the copy goes to TrackCopy along with the optional token source.
      var copy = PgEmit.Instance.CreateAlterTableAttachPartition(Attach, Partition, partitionName != null ? partitionName.Value : PartitionName, value ?? Value);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Every child, the Option included, goes through the replacer context before PgEmit builds
      // the new node from the results.
      return PgEmit.Instance.CreateAlterTableAttachPartition(
        ctx.Apply(Attach),
        ctx.Apply(Partition),
        ctx.Apply(PartitionName),
        ctx.Apply(Value));
    }

    /// <summary>
    /// Implementaci&oacute;n de la Serializaci&oacute;n/Deserializaci&oacute;n
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PgAlterTableAttachPartition>
    {
      public override long Key => uniqueKey;

      protected override void WriteChildren(PgAlterTableAttachPartition node, SerializerContext ctx)
      {
        ctx.Write(node.Attach);
        ctx.Write(node.Partition);
        node.PartitionName.Serialize(ctx);
        ctx.Write(node.Value);
      }

      /// <summary>
      /// The casts read the children back in the order WriteChildren wrote them, which relies on C#
      /// evaluating arguments left to right. The trailing default selects the constructor that
      /// skips validation.
      /// </summary>
      protected override PgAlterTableAttachPartition CreateObject(SerializerContext ctx)
      {
        return new PgAlterTableAttachPartition((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlName>.Read(ctx), (PgForValuesOrDefault)ctx.Read(), default);
      }
    }

    private const long uniqueKey = 639276723731446922L;

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => PgLanguageServices.Instance;

    #region Builder

    /// <summary>
    /// Builder para nodos del tipo PgAlterTableAttachPartition
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PgAlterTableAttachPartition>
    {
      public Builder(PgAlterTableAttachPartition origin = default)
        : base(origin)
      {
        if(origin != default)
        {
          // The name is copied only when the origin has one. For an origin without a partition
          // name, the member stays unset.
          if(origin.PartitionName.HasValue)
            this.partitionName.Value = origin.PartitionName.Value;
          this.value.Value = origin.Value;
        }
      }

      public override int TypeId => PgConstants.AlterTableAttachPartition;

      private Member<SqlName> partitionName;

      public SqlName PartitionName
      {
        get => partitionName.Value;
        // Unlike Value, the name may be set to null, since the node lets it be absent.
        set => partitionName.SetValue(value, this);
      }

      public TBuilder GetPartitionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlName
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref partitionName);
      }

      public void SetPartitionNameBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlName
      {
        partitionName.SetBuilder(builder, this);
      }

      /// <summary>
      /// The static lambda returns a reference to the builder's own field, so the proxy reads and
      /// writes the member in place.
      /// </summary>
      public MemberProxy<SqlName> GetPartitionNameSlot()
      {
        return CreateMemberProxy(this, [SuppressMessage("Style", "IDE0060:Se quitó un parámetro no usado", Justification = "Generic Constraint")]
        static (Builder builder) => ref builder.partitionName);
      }

      private Member<PgForValuesOrDefault> value;

      public PgForValuesOrDefault Value
      {
        get => value.Value;
        // Value is required, so null is rejected as soon as it is assigned rather than when the
        // node is built.
        set => this.value.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Value)} value can't be null."), this);
      }

      public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : PgForValuesOrDefault
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref value);
      }

      public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : PgForValuesOrDefault
      {
        value.SetBuilder(builder, this);
      }

      public MemberProxy<PgForValuesOrDefault> GetValueSlot()
      {
        return CreateMemberProxy(this, [SuppressMessage("Style", "IDE0060:Se quitó un parámetro no usado", Justification = "Generic Constraint")]
        static (Builder builder) => ref builder.value);
      }

      protected override PgAlterTableAttachPartition BuildImpl()
      {
        // With an origin, building goes through Copy. A child builder for the name takes
        // precedence over a plain value. Because the result is always wrapped with Option.New, it
        // replaces the origin's name.
        if (Origin != default)
          return Origin.Copy(Option.New(partitionName.Builder?.Build() ?? partitionName.Value), value.GetValue(), CopyTrackerToken);

        try
        {
          // Without an origin, no keywords are passed, only the value, the name and Comments. An
          // ArgumentNullException from this call is rethrown through GetMissingMemberException.
          return PgEmit.Instance.AlterTableAttachPartition(value.GetValue(), partitionName.Builder?.Build() ?? partitionName.Value, Comments);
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
