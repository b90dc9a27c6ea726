/*
 * Represents an immutable syntax-tree node with a required sequence of
 * OraMappingPctthresholdPrefix items followed by an optional index-organized overflow clause. The
 * internal constructors null-check the sequence before delegating to protected constructors that
 * store both fields, while the serializer and the error-node paths skip that check. GetSlot,
 * Replace, Copy and the serializer share one member order: the sequence, then the overflow clause.
 * The nested Builder edits members individually and uses OraIndexOrgOverflowClause.Factory for
 * nested overflow builders. It finishes either with a fresh node from OraEmit or with a Copy of
 * its origin.
 */
namespace Miberia.Ora.Sql.Ast;

using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Linq;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Numerics;
using System.Diagnostics.Contracts;
using System.Collections.Immutable;

public class OraIndexOrgTableClause : OraCompound
{
    /// <summary>
    /// Required; the validating constructors throw ArgumentNullException naming this member when it
    /// is null.
    /// </summary>
    public readonly Sequence<OraMappingPctthresholdPrefix> IndexOrgTableSequence;
    /// <summary>
    /// Optional; empty when the clause has no overflow part.
    /// </summary>
    public readonly Option<OraIndexOrgOverflowClause> IndexOrgOverflowClause;

    public const string NodeName = "IndexOrgTableClause";

    /// <summary>
    /// The conditional never yields null, because MemberValidation returns true or throws. The
    /// trailing 0 picks the storing constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraIndexOrgTableClause(Sequence<OraMappingPctthresholdPrefix> indexOrgTableSequence, Option<OraIndexOrgOverflowClause> indexOrgOverflowClause) : this(MemberValidation(indexOrgTableSequence)? indexOrgTableSequence: null, indexOrgOverflowClause, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(Sequence<OraMappingPctthresholdPrefix> indexOrgTableSequence) =>
        indexOrgTableSequence is not null? true: throw new ArgumentNullException(nameof(IndexOrgTableSequence), "OraIndexOrgTableClause must not contain null members.");

    /// <summary>
    /// The int parameter only distinguishes this non-validating overload, which the serializer
    /// calls directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraIndexOrgTableClause(Sequence<OraMappingPctthresholdPrefix> indexOrgTableSequence, Option<OraIndexOrgOverflowClause> indexOrgOverflowClause, int __filler) : base(0)
    {
        IndexOrgTableSequence = indexOrgTableSequence;
        IndexOrgOverflowClause = indexOrgOverflowClause;
    }

    [ExcludeFromCodeCoverage]
    internal OraIndexOrgTableClause(Sequence<OraMappingPctthresholdPrefix> indexOrgTableSequence, Option<OraIndexOrgOverflowClause> indexOrgOverflowClause, ref LocationInfo locationInfo) :this(ref locationInfo, MemberValidation(indexOrgTableSequence)? indexOrgTableSequence: null, indexOrgOverflowClause)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraIndexOrgTableClause(ref LocationInfo locationInfo, Sequence<OraMappingPctthresholdPrefix> indexOrgTableSequence, Option<OraIndexOrgOverflowClause> indexOrgOverflowClause) : base(ref locationInfo, false)
    {
        IndexOrgTableSequence = indexOrgTableSequence;
        IndexOrgOverflowClause = indexOrgOverflowClause;
    }

    [ExcludeFromCodeCoverage]
    protected OraIndexOrgTableClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraIndexOrgTableClause(Sequence<PlainAtom> text) : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraIndexOrgTableClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => OraConstants.IndexOrgTableClause;

    /// <summary>
    /// Index 0 is the sequence and 1 is the optional overflow clause; any other index throws
    /// ArgumentException. SlotCount must match this mapping.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch(index)
        {
            case 0: return IndexOrgTableSequence.Fill(ref slot);
            case 1: return IndexOrgOverflowClause.Fill(ref slot);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    [ExcludeFromCodeCoverage]
    protected OraIndexOrgTableClause(PlainAtom node) : base(node)
    {
    }

    static Factory<OraIndexOrgTableClause, Builder>? factory;

    [ExcludeFromCodeCoverage]
    new public static Factory<OraIndexOrgTableClause, Builder> Factory => factory ??= new NodeFactory();

    /// <summary>
    /// Null arguments keep the current members. The overflow parameter is a nullable Option, so
    /// passing an empty option removes the overflow clause while passing null leaves it unchanged.
    /// TrackCopy links the copy back to this node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraIndexOrgTableClause Copy(Sequence<OraMappingPctthresholdPrefix>? indexOrgTableSequence = default, Option<OraIndexOrgOverflowClause>? indexOrgOverflowClause = default, ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        OraIndexOrgTableClause result = OraEmit.Instance.CreateIndexOrgTableClause(indexOrgTableSequence ?? this.IndexOrgTableSequence, indexOrgOverflowClause is not null ? indexOrgOverflowClause.Value : this.IndexOrgOverflowClause);
        this.TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    /// Both members go through ctx.Apply and a new node is emitted, leaving this one unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) =>
            OraEmit.Instance.CreateIndexOrgTableClause(ctx.Apply(IndexOrgTableSequence), ctx.Apply(IndexOrgOverflowClause));

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<OraIndexOrgTableClause, Builder>
    {
        protected override OraIndexOrgTableClause CreateErrorNode(ref LocationInfo location) =>
            new (ref location);

        protected override OraIndexOrgTableClause CreateErrorNode(Sequence<PlainAtom> text) =>
            new (text);

        public override Builder CreateBuilder(OraIndexOrgTableClause node) => new (node);
    }

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraIndexOrgTableClause>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// The order here must match CreateObject: the sequence first, then the option.
        /// </summary>
        protected override void WriteChildren(OraIndexOrgTableClause node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            node.IndexOrgTableSequence.Serialize(ctx);
            node.IndexOrgOverflowClause.Serialize(ctx);
        }

        /// <summary>
        /// Uses the trailing-0 overload, so the sequence read back is stored without the null
        /// check.
        /// </summary>
        protected override OraIndexOrgTableClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) =>
            new (
                Sequence<OraMappingPctthresholdPrefix>.Read(ctx),
                Option<OraIndexOrgOverflowClause>.Read(ctx), 0
            );
    }

    /// <summary>
    /// Serializer key for this node type; it differs from OraIndexOrgOverflowClause's key.
    /// </summary>
    const long uniqueKey = 639276723778721164;

    /// <summary>
    /// This class is derived from
    /// <see cref="Miberia.Ora.Sql.Ast.OraIndexOrgTableClause"/> and supports
    /// incremental creation using individual edits and copies.
    /// </summary>
    [ExcludeFromCodeCoverage]
    new public class Builder : CompoundBuilder<OraIndexOrgTableClause>
    {
        Sequence<OraMappingPctthresholdPrefix> indexOrgTableSequence = default;

        /// <summary>
        /// Cached sequence editor; BuildImpl prefers its built result over indexOrgTableSequence.
        /// </summary>
        SequenceBuilder<OraMappingPctthresholdPrefix>? indexOrgTableSequenceBuilder = default;

        /// <summary>
        /// Holds either a finished overflow clause node or a nested builder for one. It stays at
        /// default when the origin has no overflow clause.
        /// </summary>
        Member<OraIndexOrgOverflowClause> indexOrgOverflowClause = default;

        public Builder(OraIndexOrgTableClause? origin = null) : base(origin)
        {
            if (origin is not null)
            {
                // The sequence is copied directly; only the optional overflow clause needs the
                // HasValue check.
                this.indexOrgTableSequence = origin.IndexOrgTableSequence;
                if (origin.IndexOrgOverflowClause.HasValue)
                {
                    this.indexOrgOverflowClause.Value = origin.IndexOrgOverflowClause.Value;
                }
            }
        }

        override public int TypeId => OraConstants.IndexOrgTableClause;

        /// <summary>
        /// Gets a <see cref="Sequence{T}"/> builder created from the Sequence built or
        /// otherwise referenced by this builder.
        /// </summary>
        public SequenceBuilder<OraMappingPctthresholdPrefix> IndexOrgTableSequenceBuilder => 
            this.indexOrgTableSequenceBuilder ??= this.CreateSequenceBuilder(this.indexOrgTableSequence);

        public Sequence<OraMappingPctthresholdPrefix> IndexOrgTableSequence
        {
            get => this.indexOrgTableSequence;
            set 
            { 
                this.indexOrgTableSequence = value; 
                this.SetModified();
                // Clearing the cached builder keeps BuildImpl from overriding the new value with
                // the old builder's contents.
                this.indexOrgTableSequenceBuilder = null;
            }
        }

        public OraIndexOrgOverflowClause IndexOrgOverflowClause { get => this.indexOrgOverflowClause.Value; set => this.indexOrgOverflowClause.SetValue(value, this); }

        /// <inheritdoc cref="IBaseBuilder.GetBuilder{TXNode, TNode, TBuilder}"></inheritdoc>
        public TBuilder GetIndexOrgOverflowClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraIndexOrgOverflowClause where TBuilder : BaseBuilder, IAstBuilder<TNode> => 
            this.GetBuilder(factory, ref this.indexOrgOverflowClause);
        
        /// <summary>
        /// Gets a builder for the IndexOrgOverflowClause if it is compound.
        /// Returns <c>null</c> if IndexOrgOverflowClause is not a compound.
        /// </summary>
        /// <returns>A builder or <c>null</c></returns>
        public OraIndexOrgOverflowClause.Builder? GetIndexOrgOverflowClauseBuilder() =>
            this.GetIndexOrgOverflowClauseBuilder(OraIndexOrgOverflowClause.Factory);

        /// <inheritdoc cref="IBaseBuilder.SetBuilder{TNode}"></inheritdoc>
        public void SetIndexOrgOverflowClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraIndexOrgOverflowClause => 
            this.indexOrgOverflowClause.SetBuilder(builder, this);

        /// <inheritdoc cref="IBaseBuilder.CreateMemberProxy{TOwner, TMember}(MemberAccessor{TMember, TOwner})"></inheritdoc>
        public MemberProxy<OraIndexOrgOverflowClause> GetIndexOrgOverflowClauseSlot() =>
            BaseBuilder.CreateMemberProxy<Builder, OraIndexOrgOverflowClause>(this, static builder => ref builder.indexOrgOverflowClause);
        
        [ExcludeFromCodeCoverage]
        protected override OraIndexOrgTableClause BuildImpl() {
            #pragma warning disable CS8629 // Nullable member is null. We assume that the AST builder has null checks in the set accessors.

            // Taken when Origin is null as well as when it holds another type.
            if (this.Origin is not OraIndexOrgTableClause _)
            {
                try
                {
                    // A nested overflow-clause builder wins over a stored value. The ! only
                    // silences the nullable warning, so an unset overflow clause still reaches
                    // OraEmit as whatever the member holds.
                    return OraEmit.Instance.IndexOrgTableClause(this.indexOrgTableSequenceBuilder?.Build() ?? this.indexOrgTableSequence, this.indexOrgOverflowClause.Builder?.Build() ?? this.indexOrgOverflowClause.Value!);
                }
                catch (ArgumentNullException exc)
                {
                    // Rethrows a missing required member in the builder's own exception form.
                    throw GetMissingMemberException(exc);
                }
            }
            else
            {
                // Copy
                return this.Origin.Copy(this.indexOrgTableSequenceBuilder?.Build() ?? this.indexOrgTableSequence, Option.New(this.indexOrgOverflowClause.Builder?.Build() ?? this.indexOrgOverflowClause.Value), base.CopyTrackerToken);
            }

            #pragma warning restore CS8629
        }
    }
}
