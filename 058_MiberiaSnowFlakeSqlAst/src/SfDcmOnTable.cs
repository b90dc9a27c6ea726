using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
/// <summary>
/// <p>Grammar rule:</p>
/// <code>
/// DcmOnTable: '???';
/// </code>
/// <p>Textual representation of an instance of type <see cref="SfDcmOnTable"/>.</p>
/// </summary>
public class SfDcmOnTable: SfDcmClause
{
    /// <summary>
    /// On and Table are keywords fixed by the grammar; only Name can be replaced through Copy or
    /// the builder.
    /// </summary>
    public readonly SqlKeyword On;
    public readonly SqlKeyword Table;
    public readonly SqlName Name;

    public const string NodeName = "DcmOnTable";

    /// <summary>
    /// Validation runs inside the constructor chain, so a null member throws before any field is
    /// set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfDcmOnTable(
            SqlKeyword on,
            SqlKeyword table,
            SqlName name)
        : this(
            MemberValidation(on, table, name)? on: null,
            table,
            name,
            0
        )
    {}

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
        SqlKeyword on,
        SqlKeyword table,
        SqlName name)
    {
        // Members are checked in declaration order, so the exception names the first null one:
        // with On and Name both null it reports "On".
        var missingMemberName = on == null? "On": table == null? "Table": name == null? "Name": null;
        if(missingMemberName != null)
            throw new ArgumentNullException(missingMemberName, $"{nameof(SfDcmOnTable)} must not contain null members.");
        // Always true when it returns; the call exists only to run the check ahead of the chained
        // constructor.
        return true;
    }

    /// <summary>
    /// The unused int only separates this unvalidated overload from the public-facing one with the
    /// same members; the serializer uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfDcmOnTable(
            SqlKeyword on,
            SqlKeyword table,
            SqlName name,
            int __filler)
        : base(
            0)

    {
        this.On = on;
        this.Table = table;
        this.Name = name;
    }

    /// <summary>
    /// Same validation as the plain constructor, but the node also records its source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfDcmOnTable(
            SqlKeyword on,
            SqlKeyword table,
            SqlName name,
            ref LocationInfo locationInfo)
        : this(
            ref locationInfo,
            MemberValidation(on, table, name)? on: null,
            table,
            name)
    {}

    [ExcludeFromCodeCoverage]
    protected SfDcmOnTable(
            ref LocationInfo locationInfo,
            SqlKeyword on,
            SqlKeyword table,
            SqlName name)
        : base(
            ref locationInfo,
            false)
    {
        this.On = on;
        this.Table = table;
        this.Name = name;
    }

    /// <summary>
    /// The isError flag is passed straight to the base; the members stay null, so GetSlot and Copy
    /// cannot be relied on for error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfDcmOnTable(
            ref LocationInfo locationInfo,
            bool isError)
        : base(
            ref locationInfo,
            isError)
    {}

    [ExcludeFromCodeCoverage]
    protected internal SfDcmOnTable(Sequence<PlainAtom> text)
        : base(
            text)
    {}

    /// <summary>
    /// Error node built from a location alone; the base receives isError true and no members are
    /// set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SfDcmOnTable(ref LocationInfo locationInfo)
        : base(
            ref locationInfo,
            true)
    {}

    [ExcludeFromCodeCoverage]
    protected SfDcmOnTable(PlainAtom node): base(node)
    {}

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return SfConstants.DcmOnTable; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot order must match WriteChildren and CreateObject in the serializer: On, Table, Name.
        switch (index)
        {
            case 0: return slot.Fill(this.On);
            case 1: return slot.Fill(this.Table);
            case 2: return slot.Fill(this.Name);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }

    [ExcludeFromCodeCoverage]
    public static Factory<SfDcmOnTable, Builder> Factory
    {
        get
        {
            // Lazy creation without locking; two threads may each build a NodeFactory, which is
            // harmless because it holds no state.
            return factory ?? (factory = new NodeFactory());
        }
    }
    private static NodeFactory factory;

    /// <summary>
    /// Identifies this node type in serialized data, so changing it breaks reading previously
    /// written streams.
    /// </summary>
    private const long uniqueKey = 639300328274212215;


    /// <summary>
    /// Creates a copy of this <see cref="SfDcmOnTable"/> node where any non-null parameter
    /// replaces the corresponding original node's member in the new node.
    /// </summary>
    /// <remarks>The <see cref="Copy"/> method is intended to change individual or small sets of
    /// members or child nodes. See <see cref="Builder"/> and <see cref="IBuilder"/>
    /// for more comprehensive change procedures.</remarks>
    [ExcludeFromCodeCoverage]
    public SfDcmOnTable Copy(
            SqlName name = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Goes through SfEmit rather than the constructor, so member validation applies to the
        // copy.
        SfDcmOnTable result = SfEmit.Instance.CreateDcmOnTable(
            this.On,
            this.Table,
            name ?? this.Name
            );
        // Records the copy so trackers can map the original node to its replacement.
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    /// Creates a copy of this <see cref="SfDcmOnTable"/> node, replacing any node
    /// tracked by <paramref name="ctx"/> that is detected to be a child node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Every child is passed through the context, so a replaced keyword takes effect here even
        // though Copy cannot change it.
        return SfEmit.Instance.CreateDcmOnTable(
                ctx.Apply(this.On),
                ctx.Apply(this.Table),
                ctx.Apply(this.Name)
            );
    }


    [ExcludeFromCodeCoverage]
    private class NodeFactory: Factory<SfDcmOnTable, Builder>
    {


        protected override SfDcmOnTable CreateErrorNode(ref LocationInfo location)
        {
            return new SfDcmOnTable(
                ref location
                );
        }

        protected override SfDcmOnTable CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SfDcmOnTable(
                text
                );
        }

        public override Builder CreateBuilder(SfDcmOnTable node)
        {
            return new Builder(
                node
                );
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer: CompoundSerializer<SfDcmOnTable>
    {
        public override long Key { get { return uniqueKey; } }

        /// <summary>
        /// Write order is the read order in CreateObject; reordering either side corrupts
        /// deserialization.
        /// </summary>
        protected override void WriteChildren(SfDcmOnTable node, SerializerContext ctx)
        {
            ctx.Write(node.On);
            ctx.Write(node.Table);
            ctx.Write(node.Name);
        }

        protected override SfDcmOnTable CreateObject(SerializerContext ctx)
        {
            // Uses the filler constructor, so serialized nodes are rebuilt without null
            // validation.
            return new SfDcmOnTable(
                (SqlKeyword)ctx.Read(),
                (SqlKeyword)ctx.Read(),
                (SqlName)ctx.Read(),
                0
            );
        }

    }

    /// <summary>
    /// <p>Mutable builder of <see cref="SfDcmOnTable"/> nodes.</p>
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<SfDcmOnTable>
    {
        /// <summary>
        /// Only Name has a builder member; On and Table come from the origin or from SfEmit.
        /// </summary>
        private Member<SqlName> name;

        public Builder(SfDcmOnTable origin = null)
            : base(origin)
        {
            if(origin != null)
            {
                this.name.Value                           = origin.Name;
            }
        }

        /// <summary>
        /// The type of this builder.
        /// </summary>
        public override int TypeId { get { return SfConstants.DcmOnTable; } }

        /// <summary>
        /// <p>Getter and setter for <see cref="SfDcmOnTable.Name"/></p>
        /// </summary>
        public SqlName Name
        {
            get { return this.name.Value; }
            set
            {
                // Null is rejected at assignment so the failure points at the caller rather than
                // at Build time.
                this.name.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Name)} value can't be null."), this);
            }
        }

        /// <summary>
        /// Returns another sub-builder based on the current value of <see cref="Name"/>.
        /// </summary>
        public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref this.name);
        }
        /// <summary>
        /// Overrides the current value of <see cref="Name"/> with the result of <paramref name="builder"/>.
        /// </summary>
        public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
        {
            name.SetBuilder(builder, this);
        }
        /// <summary>
        /// Creates and returns a <see cref="MemberProxy{TNode}"/> for <see cref="Name"/>.
        /// </summary>
        public MemberProxy<SqlName> GetNameSlot()
        {
            return CreateMemberProxy(this, (Builder builder) => ref builder.name);
        }

        /// <summary>
        /// Builds a new member from the current state of this builder.
        /// </summary>
        protected override SfDcmOnTable BuildImpl()
        {
            // With an origin, building goes through Copy, keeping its On and Table and tracking
            // the copy.
            if(this.Origin != null)
            {
                return this.Origin.Copy(
                    this.name.GetValue(),
                    CopyTrackerToken
                    );
            }
            else
            {
                try
                {
                    // Without an origin, SfEmit supplies the keywords and attaches the builder's
                    // comments.
                    return SfEmit.Instance.DcmOnTable(
                        this.name.GetValue(),
                        Comments
                        );
                }
                catch(ArgumentNullException x)
                {
                    // Turns a null from SfEmit into an exception that names the builder member
                    // left unset.
                    throw GetMissingMemberException(x);
                }
            }
        }
    }

}
}
