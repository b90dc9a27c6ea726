/*
 * Represents the Spark `DBPROPERTIES` option of a create database or schema statement as an AST
 * node with two children, a `With` keyword and a `SparkDatabaseProperties` node. The internal
 * constructors check both members for null and then hand off to protected constructors that store
 * them, while the remaining protected constructors build error nodes from a location or raw text.
 * The node exposes its children through two numbered slots, and the serializer writes and reads
 * them in that same order. New instances come from the nested `Builder`, from `Copy` or from
 * `Replace`, which all go through `SparkEmit`.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Spark.Sql.Ast;

public class SparkWithDatabaseProperties // DBPROPERTIES ( DBPROPERTY_NAME [ DBPROPERTY_VALUE ] [, ...] )
    : SparkCompound, ISparkCreateDbSchemaOption
{
    public const string NodeName = "WithDatabaseProperties";

    public readonly SqlKeyword With;
    public readonly SparkDatabaseProperties DbProperties;

    /// <summary>
    /// MemberValidation runs inside the constructor initializer, so null members throw before any
    /// base constructor runs; it never returns false, so the conditional always passes `with` on,
    /// and the trailing 0 only selects the storing overload.
    /// </summary>
    [ExcludeFromCodeCoverage] // generated code
    internal SparkWithDatabaseProperties(SqlKeyword with, SparkDatabaseProperties dbProperties)
        : this(MemberValidation(with, dbProperties) ? with : null,
               dbProperties,
               0)
    {
    }

    [ExcludeFromCodeCoverage] // generated code
    private static bool MemberValidation(SqlKeyword with, SparkDatabaseProperties dbProperties)
    {
        // With is checked before DbProperties, so when both are null the exception names With.
        string? invalidMember = with == null ? nameof(With)
            : dbProperties == null ? nameof(DbProperties)
            : null;

        if (invalidMember != null)
        {
            throw new ArgumentNullException(invalidMember, "SparkWithDatabaseProperties must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// Does no null check, so callers such as the serializer's CreateObject reach it without
    /// validation; __filler exists only to tell this overload apart from the validating one.
    /// </summary>
    [ExcludeFromCodeCoverage] // generated code
    protected SparkWithDatabaseProperties(SqlKeyword with, SparkDatabaseProperties dbProperties, int __filler)
        : base(0)
    {
        With = with;
        DbProperties = dbProperties;
    }

    [ExcludeFromCodeCoverage] // generated code
    internal SparkWithDatabaseProperties(SqlKeyword with, SparkDatabaseProperties dbProperties, ref LocationInfo locationInfo)
        : this(ref locationInfo,
                MemberValidation(with, dbProperties) ? with : null,
               dbProperties)
    {
    }

    /// <summary>
    /// Passes false to the base constructor to mark the node as a normal, non-error node that
    /// carries its source location.
    /// </summary>
    [ExcludeFromCodeCoverage] // generated code
    protected SparkWithDatabaseProperties(ref LocationInfo locationInfo, SqlKeyword with, SparkDatabaseProperties dbProperties)
        : base(ref locationInfo, false)
    {
        With = with;
        DbProperties = dbProperties;
    }

    [ExcludeFromCodeCoverage] // generated code
    protected SparkWithDatabaseProperties(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage] // generated code
    protected internal SparkWithDatabaseProperties(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Passes true to the base constructor, which gives an error node with no children; the
    /// NodeFactory uses it for locations that failed to parse.
    /// </summary>
    [ExcludeFromCodeCoverage] // generated code
    protected internal SparkWithDatabaseProperties(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage] // generated code
    protected SparkWithDatabaseProperties(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage] // generated code
    protected override int AstType => SparkConstants.WithDatabaseProperties;

    [ExcludeFromCodeCoverage] // generated code
    protected override int GetSlot(
        int index,
        ref Slot slot)
    {
        // Slot 0 is With and slot 1 is DbProperties, matching SlotCount of 2 and the serializer's
        // write order; any other index, such as 2, throws.
        switch (index)
        {
            case 0:
                return slot.Fill((Atom)With);
            case 1:
                return slot.Fill((ICompound)DbProperties);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage] // generated code
    protected override int SlotCount => 2;

    // Node Factory

    private static Factory<SparkWithDatabaseProperties, Builder> factory;

    /// <summary>
    /// The factory is created on first access and the same instance is returned afterwards.
    /// </summary>
    [ExcludeFromCodeCoverage] // generated code
    public static Factory<SparkWithDatabaseProperties, Builder> Factory =>
        factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage] // generated code
    private class NodeFactory : Factory<SparkWithDatabaseProperties, Builder>
    {
        protected override SparkWithDatabaseProperties CreateErrorNode(ref LocationInfo location)
        {
            return new SparkWithDatabaseProperties(ref location);
        }

        protected override SparkWithDatabaseProperties CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SparkWithDatabaseProperties(text);
        }

        // Builder shortcuts

        public override Builder CreateBuilder(SparkWithDatabaseProperties node)
        {
            return new Builder(node);
        }
    }

    // Serializer

    private const long uniqueKey = 639276723765224989L;

    [ExcludeFromCodeCoverage] // generated code
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SparkWithDatabaseProperties>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// Children are written in slot order, and CreateObject reads them back in the same order,
        /// so changing one order without the other would swap the casts and fail.
        /// </summary>
        protected override void WriteChildren(SparkWithDatabaseProperties node, SerializerContext ctx)
        {
            ctx.Write(node.With);
            ctx.Write(node.DbProperties);
        }

        protected override SparkWithDatabaseProperties CreateObject(SerializerContext ctx)
        {
            return new SparkWithDatabaseProperties((SqlKeyword)ctx.Read(),
                (SparkDatabaseProperties)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage] // generated code
    public class Builder : CompoundBuilder<SparkWithDatabaseProperties>
    {
        /// <summary>
        /// Only DbProperties can be edited through the builder; With is taken unchanged from the
        /// origin node or supplied by SparkEmit.
        /// </summary>
        private BaseBuilder.Member<SparkDatabaseProperties> dbProperties;

        public Builder(SparkWithDatabaseProperties origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                dbProperties.Value = origin.DbProperties;
            }
        }

        public override int TypeId => SparkConstants.WithDatabaseProperties;

        public SparkDatabaseProperties DbProperties
        {
            get
            {
                return dbProperties.Value;
            }

            set
            {
                // A null value is rejected here rather than at build time; the builder is passed
                // to SetValue along with the value.
                dbProperties.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DbProperties value can't be null."), this);
            }
        }

        /// <summary>
        /// The member is passed by ref so that the child builder returned here is stored in
        /// dbProperties and used later by BuildImpl.
        /// </summary>
        public TBuilder GetDbPropertiesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SparkDatabaseProperties
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref dbProperties);
        }

        public SparkDatabaseProperties.Builder GetDbPropertiesBuilder()
        {
            return this.GetDbPropertiesBuilder(SparkDatabaseProperties.Factory);
        }

        public void SetDbPropertiesBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SparkDatabaseProperties
        {
            dbProperties.SetBuilder(builder, this);
        }

        public MemberProxy<SparkDatabaseProperties> GetDbPropertiesSlot()
        {
            // The static lambda returns a reference to the field, so the proxy reads and writes
            // the builder's own member rather than a copy.
            return CreateMemberProxy(this, static (builder) => ref builder.dbProperties);
        }

        /// <summary>
        /// A pending child builder takes precedence over a stored value. With an origin, the node
        /// is copied, keeping the origin's With keyword; without one, SparkEmit creates a new node
        /// with the builder's comments.
        /// </summary>
        protected override SparkWithDatabaseProperties BuildImpl()
        {
            if (Origin != null)
            {
                return Origin.Copy(
                     dbProperties.Builder?.Build() ?? dbProperties.Value,
                     CopyTrackerToken);
            }

            try
            {
                return SparkEmit.Instance.WithDatabaseProperties(
                     dbProperties.Builder?.Build() ?? dbProperties.Value,
                     Comments);
            }
             catch (ArgumentNullException exn)
            {
                // A null member surfaces from SparkEmit as ArgumentNullException and is converted
                // into the builder's missing-member exception.
                throw GetMissingMemberException(exn);
            }
        }
    }

    [ExcludeFromCodeCoverage] // generated code
    public SparkWithDatabaseProperties Copy(SparkDatabaseProperties dbProperties = null,
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A null argument keeps the current DbProperties, so Copy() with no arguments gives an
        // equal node; With is always carried over.
        var copy = SparkEmit.Instance.CreateWithDatabaseProperties(
            With,
            dbProperties ?? DbProperties);

        TrackCopy(copy, trackerTokenSource);

        return copy;
    }

    [ExcludeFromCodeCoverage] // generated code
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Each child is passed through the replacer context and a new node is built from the
        // results, in slot order.
        return SparkEmit.Instance.CreateWithDatabaseProperties(
            ctx.Apply(With),
            ctx.Apply(DbProperties));
    }
}
