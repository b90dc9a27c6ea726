/*
 * Represents the ADD REPLICA / DROP REPLICA schema-alter action as an immutable syntax node with
 * four children: the add-or-drop keyword, the replica keyword, the replica name and optional
 * options. New nodes come from BQEmit or from the nested Builder, which either copies its origin
 * through Copy or emits a fresh node. The serializer writes the children in slot order and reads
 * them back through an unvalidated protected constructor. NodeFactory supplies error nodes and
 * builders. Copy and Replace both produce new nodes through BQEmit instead of changing fields.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.BQ.Sql.Ast;

/// <remarks>
/// ADD REPLICA is bigquery ddl extension:
/// https://cloud.google.com/bigquery/docs/data-replication#data_replication_ddl
///
/// DROP REPLICA is bigquery ddl extension:
/// https://cloud.google.com/bigquery/docs/data-replication#data_replication_ddl_1
/// </remarks>
public class BQAddOrDropReplica : BQCompound, IBQAlterSchemaAction
{
    public readonly BQAddOrDropKeyword Keyword;
    public readonly BQKeyword Replica;
    public readonly SqlName ReplicaName;
    /// <summary>
    /// May be empty; GetSlot and the serializer hand the Option itself the slot or context instead
    /// of filling a plain child.
    /// </summary>
    public readonly Option<BQOptions> Options;

    /// <summary>
    /// Returned as the serializer's Key, which ties serialized data to this node type.
    /// </summary>
    private const long uniqueKey = 639276723729878296L;

    /// <summary>
    /// Serialization specific constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal BQAddOrDropReplica(
        BQAddOrDropKeyword keyword,
        BQKeyword replica,
        SqlName replicaName,
        Option<BQOptions> options)
        : this( // Call protected constructor to bypass argument validations.
            MemberValidation(keyword, replica, replicaName) ? keyword : null,
            replica,
            replicaName,
            options,
            0)
    {
    }

    /// <summary>
    /// Validates the node members.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
        BQAddOrDropKeyword keyword,
        BQKeyword replica,
        SqlName replicaName)
    {
        // Reports only the first null member in declaration order: with keyword and replica both
        // null, the exception names Keyword. Options is not checked because an empty Option is
        // valid.
        var nullMember = keyword is null ? nameof(Keyword)
            : replica is null ? nameof(Replica)
            : replicaName is null ? nameof(ReplicaName)
            : null;

        if (nullMember is not null)
        {
            throw new System.ArgumentNullException(nullMember, $"{nameof(BQAddOrDropReplica)} must not contain null members.");
        }

        // Callers use this result in a ternary so validation runs before chaining to an
        // unvalidated constructor; the method either returns true or throws, so the null branch is
        // never taken.
        return true;
    }

    /// <summary>
    /// Protected constructor that by-passes members validation and that should be used by serialization.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected BQAddOrDropReplica(
        BQAddOrDropKeyword keyword,
        BQKeyword replica,
        SqlName replicaName,
        Option<BQOptions> options,
        int __filler)
        : base(0)
    {
        // Assigned without checks; the trailing int only separates this overload from the
        // validating one with the same four leading parameters.
        Keyword = keyword;
        Replica = replica;
        ReplicaName = replicaName;
        Options = options;
    }

    /// <summary>
    /// Serialization specific constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal BQAddOrDropReplica(
        BQAddOrDropKeyword keyword,
        BQKeyword replica,
        SqlName replicaName,
        Option<BQOptions> options,
        ref LocationInfo locationInfo)
        : this( // Call protected constructor to bypass argument validation.
            ref locationInfo,
            MemberValidation(keyword, replica, replicaName) ? keyword : null, replica,
            replicaName,
            options)
    {
    }

    /// <summary>
    /// Protected constructor that by-passes members validation for derived classes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected BQAddOrDropReplica(
        ref LocationInfo locationInfo,
        BQAddOrDropKeyword keyword,
        BQKeyword replica,
        SqlName replicaName,
        Option<BQOptions> options)
        : base(ref locationInfo, false)
    {
        // Same assignments as the other unvalidated constructor, but the base also receives the
        // location and false as its isError argument.
        Keyword = keyword;
        Replica = replica;
        ReplicaName = replicaName;
        Options = options;
    }

    /// <summary>
    /// Protected constructor to by-pass members validation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected BQAddOrDropReplica(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {}

    /// <summary>
    /// Creates an error node with the given text.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal BQAddOrDropReplica(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Creates an error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal BQAddOrDropReplica(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    /// <summary>
    /// Wraps a single atom; the member fields keep their default values.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected BQAddOrDropReplica(PlainAtom node)
        : base(node)
    {
    }

    /// <summary>
    /// Name of the node
    /// </summary>
    public const string NodeName = "AddOrDropReplica";

    /// <summary>
    /// Must stay equal to Builder.TypeId, which returns the same constant.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType => BQConstants.AddOrDropReplica;

    /// <summary>
    /// Indexes follow field declaration order, which is also the order WriteChildren uses. Any
    /// index outside 0 to 3 throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(Keyword);
            case 1: return slot.Fill(Replica);
            case 2: return slot.Fill(ReplicaName);
            case 3: return Options.Fill(ref slot);
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }

    /// <summary>
    /// Must match the number of cases GetSlot handles.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 4;

    /// <summary>
    /// Created on the first read of Factory and reused afterwards.
    /// </summary>
    private static NodeFactory factory;

    /// <summary>
    /// Provides factory functionality on the node to create an instance or builder. ///
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<BQAddOrDropReplica, Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// A null argument keeps this node's value, so Copy cannot clear a member, and Replica is
    /// always carried over. Options is a nullable Option so that null means keep, while passing an
    /// empty Option replaces the current options. TrackCopy then records the copy against the given
    /// token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public BQAddOrDropReplica Copy(
        BQAddOrDropKeyword keyword = null,
        SqlName replicaName = null,
        Option<BQOptions>? options = null,
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copy = BQEmit.Instance.CreateAddOrDropReplica(
            keyword ?? Keyword,
            Replica,
            replicaName ?? ReplicaName,
            options ?? Options);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Unlike Copy, every child, including the Replica keyword, goes through the context before the
    /// node is rebuilt.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return BQEmit.Instance.CreateAddOrDropReplica(
            ctx.Apply(Keyword),
            ctx.Apply(Replica),
            ctx.Apply(ReplicaName),
            ctx.Apply(Options));
    }

    /// <summary>
    /// Error nodes use the protected-internal error constructors; CreateBuilder seeds a Builder
    /// from an existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<BQAddOrDropReplica, Builder>
    {
        protected override BQAddOrDropReplica CreateErrorNode(ref LocationInfo location)
        {
            return new BQAddOrDropReplica(ref location);
        }

        protected override BQAddOrDropReplica CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new BQAddOrDropReplica(text);
        }

        public override Builder CreateBuilder(BQAddOrDropReplica node) => new Builder(node);
    }

    /// <summary>
    /// Exported for composition as an ISerializerDelegate. The write order in WriteChildren and the
    /// read order in CreateObject must stay identical.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<BQAddOrDropReplica>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(BQAddOrDropReplica node, SerializerContext ctx)
        {
            ctx.Write(node.Keyword);
            ctx.Write(node.Replica);
            ctx.Write(node.ReplicaName);
            node.Options.Serialize(ctx);
        }

        protected override BQAddOrDropReplica CreateObject(SerializerContext ctx)
        {
            // Reads in the order WriteChildren wrote and uses the constructor without validation,
            // so a stored node with null members still loads.
            return new BQAddOrDropReplica((BQAddOrDropKeyword)ctx.Read(), (BQKeyword)ctx.Read(), (SqlName)ctx.Read(), Option<BQOptions>.Read(ctx), 0);
        }
    }

    /// <summary>
    /// Provides construction services for <see cref="BQAddOrDropReplica"/> type.
    ///
    /// This class is supposed to be used for the creation
    /// of new <see cref="BQAddOrDropReplica"/> nodes.
    /// </summary>
    /// <example>
    /// Create node instance passing required data:
    /// <code>
    /// var instance = builder.Build();
    /// </code>
    /// </example>
    /// <remarks>
    /// A <see cref="Factory{T,TBuilder}.RawBuild" /> access to build raw instances ignoring children context.
    ///
    /// To make use of this type, the consumer should always call <see cref="CreateBuilder()" />
    /// or <see cref="Factory{T,TBuilder}.RawBuild" /> first.
    /// </remarks>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<BQAddOrDropReplica>
    {
        /// <summary>
        /// Copies the origin's keyword, name and options. The builder holds no Replica member: Copy
        /// takes it from the origin, and BQEmit is not given one for a new node.
        /// </summary>
        public Builder(BQAddOrDropReplica origin = null)
            : base(origin)
        {
            if (origin is not null)
            {
                keyword = origin.Keyword;
                replicaName.Value = origin.ReplicaName;
                // An empty Option leaves options unset.
                if (origin.Options.HasValue)
                    options.Value = origin.Options.Value;
            }
        }

        public override int TypeId => BQConstants.AddOrDropReplica;

        private BQAddOrDropKeyword keyword;
        public BQAddOrDropKeyword Keyword
        {
            get => keyword;
            set
            {
                // Null is allowed only when there is an origin, because Copy then treats a null
                // keyword as keep the origin's keyword.
                if (Origin is null && value is null)
                    throw new System.ArgumentNullException(nameof(value), "Keyword value can't be null.");

                keyword = value;
                SetModified();
            }
        }

        private Member<SqlName> replicaName;
        public SqlName ReplicaName
        {
            get => replicaName.Value;
            // Unlike Keyword, null is rejected even when there is an origin.
            set => replicaName.SetValue(
                value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(ReplicaName)} value can't be null."), this);
        }
        public TBuilder GetReplicaNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : AnsiSql.AST.SqlName
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref replicaName);
        }
        public void SetReplicaNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : AnsiSql.AST.SqlName
        {
            replicaName.SetBuilder(builder, this);
        }
        public MemberProxy<SqlName> GetReplicaNameSlot()
        {
            // The local accessor returns the field by ref, so the proxy works on this builder's
            // own member instead of a copy.
            return CreateMemberProxy<Builder, SqlName>(this, MemberAccessor);
            ref Member<SqlName> MemberAccessor(Builder builder) => ref builder.replicaName;
        }

        private Member<BQOptions> options;
        public BQOptions Options
        {
            get => options.Value;
            // Null is accepted because options are optional.
            set => options.SetValue(value, this);
        }
        public TBuilder GetOptionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : BQOptions
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref options);
        }
        public BQOptions.Builder GetOptionsBuilder()
        {
            return GetOptionsBuilder(BQOptions.Factory);
        }
        public void SetOptionsBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : BQOptions
        {
            options.SetBuilder(builder, this);
        }
        public MemberProxy<BQOptions> GetOptionsSlot()
        {
            return CreateMemberProxy<Builder, BQOptions>(this, MemberAccessor);
            ref Member<BQOptions> MemberAccessor(Builder builder) => ref builder.options;
        }

        protected override BQAddOrDropReplica BuildImpl()
        {
            // Case where there's an origin and no need to build a new instance.
            if (Origin is not null)
            {
                // A nested options builder, if set, takes precedence over a plain value. The
                // result is always a non-null Option, so the origin's options are replaced rather
                // than kept.
                return Origin.Copy(keyword: keyword, replicaName: replicaName.GetValue(), options: Option.New(options.Builder?.Build() ?? options.Value), trackerTokenSource: CopyTrackerToken);
            }

            // With no origin, BQEmit must receive every required member.
            try
            {
                return BQEmit.Instance.AddOrDropReplica(keyword: keyword, replicaName: replicaName.GetValue(), options: options.Builder?.Build() ?? options.Value, comments: Comments);
            }
            catch (System.ArgumentNullException e)
            {
                // A missing required member reaches here as ArgumentNullException and is rethrown
                // as the builder's missing-member exception.
                throw GetMissingMemberException(e);
            }
        }
    }
}
