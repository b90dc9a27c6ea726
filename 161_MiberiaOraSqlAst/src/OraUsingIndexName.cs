/*
 * Represents a named index after USING INDEX as a syntax-tree element with one required name, one
 * concrete form of OraUsingIndexElement. Checked construction goes through OraEmit,
 * deserialization uses the filler constructor without checks, and error nodes leave the name null.
 * The builder holds the name either directly or as a nested builder. When it builds, it either
 * copies an origin node or emits a new one.
 */
namespace Miberia.Ora.Sql.Ast;

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

public class OraUsingIndexName : OraUsingIndexElement
{
    /// <summary>
    /// Required child; it is null only on error nodes.
    /// </summary>
    public readonly SqlName IndexName;

    public const string NodeName = "UsingIndexName";

    private static NodeFactory factory;

    private const long uniqueKey = 639276723778377631L;

    // Factory method: OraEmit.CreateUsingIndexName
    [ExcludeFromCodeCoverage]
    internal OraUsingIndexName(SqlName indexName)
        : this(MemberValidation(indexName) ? indexName : null, 0)
    {
    }

    /// <summary>
    /// Throws ArgumentNullException naming "IndexName" when the name is null and otherwise returns
    /// true, so the calling conditional always passes the argument on.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlName indexName)
    {
        var memberName = indexName is null ? "IndexName" : null;

        if (memberName is not null)
        {
            throw new ArgumentNullException(memberName, "OraUsingIndexName must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// Entry point for the serializer; the int only selects the overload, and no check runs.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraUsingIndexName(SqlName indexName, int __filler)
        : base(0)
    {
        IndexName = indexName;
    }

    // Factory method: OraEmit.CreateUsingIndexName
    [ExcludeFromCodeCoverage]
    internal OraUsingIndexName(SqlName indexName, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(indexName) ? indexName : null)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraUsingIndexName(ref LocationInfo locationInfo, SqlName indexName)
        : base(ref locationInfo, false)
    {
        IndexName = indexName;
    }

    /// <summary>
    /// Passes the error flag on to the base; IndexName stays unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraUsingIndexName(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraUsingIndexName(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraUsingIndexName(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraUsingIndexName(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => OraConstants.UsingIndexName;

    /// <summary>
    /// Only slot 0 exists and other indices throw, which matches SlotCount of 1.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        if (index == 0)
        {
            return slot.Fill(IndexName);
        }

        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    [ExcludeFromCodeCoverage]
    public static Factory<OraUsingIndexName, Builder> Factory => factory ??= new NodeFactory();

    /// <summary>
    /// Passing null keeps the current name: Copy() reuses IndexName, and Copy(other) puts other in
    /// its place. The copy is then recorded through TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraUsingIndexName Copy(SqlName indexName = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copy = OraEmit.Instance.CreateUsingIndexName(indexName ?? IndexName);
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// The name goes through ctx.Apply before a new node is emitted.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return OraEmit.Instance.CreateUsingIndexName(ctx.Apply<SqlName>(IndexName));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraUsingIndexName, Builder>
    {
        protected override OraUsingIndexName CreateErrorNode(ref LocationInfo location)
        {
            return new OraUsingIndexName(ref location);
        }

        protected override OraUsingIndexName CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new OraUsingIndexName(text);
        }

        public override Builder CreateBuilder(OraUsingIndexName node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraUsingIndexName>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// Single child; CreateObject casts what it reads back to SqlName, so what is written here
        /// must fit that cast.
        /// </summary>
        protected override void WriteChildren(OraUsingIndexName node, SerializerContext ctx)
        {
            ctx.Write(node.IndexName);
        }

        protected override OraUsingIndexName CreateObject(SerializerContext ctx)
        {
            return new OraUsingIndexName((SqlName)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraUsingIndexName>
    {
        /// <summary>
        /// Holds the name as a direct value or a child builder; it is taken from the origin when
        /// there is one.
        /// </summary>
        private Member<SqlName> indexName;

        public Builder(OraUsingIndexName origin = null)
            : base(origin)
        {
            if (origin is not null)
            {
                indexName.Value = origin.IndexName;
            }
        }

        public override int TypeId => OraConstants.UsingIndexName;

        public SqlName IndexName
        {
            get => indexName.Value;

            // Rejects null here, so this setter cannot clear the name.
            set => indexName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "IndexName value can't be null."), this);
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

        public MemberProxy<SqlName> GetIndexNameSlot() =>
            CreateMemberProxy(this, static builder => ref builder.indexName);

        /// <summary>
        /// With an origin, a null from GetValue falls back to the origin's name inside Copy.
        /// Without one, the name goes to OraEmit.UsingIndexName, and an ArgumentNullException from
        /// that call is rethrown as the builder's missing-member exception.
        /// </summary>
        protected override OraUsingIndexName BuildImpl()
        {
            if (Origin is not null)
            {
                return Origin.Copy(indexName.GetValue(), CopyTrackerToken);
            }

            try
            {
                return OraEmit.Instance.UsingIndexName(indexName.GetValue());
            }
            catch (ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
}
