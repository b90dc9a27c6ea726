/*
 * Represents a profile value that is a single SqlName identifier, held in the readonly Id field
 * and exposed as the node's only child slot. The validating constructors reject a null Id before
 * chaining. The unvalidated __filler form is the one the serializer uses when it rebuilds a node
 * from a stream. Copy, Replace and the nested Builder all produce new nodes through
 * TdEmit.Instance, and the readonly Id is assigned only in constructors, so a node's Id does not
 * change after construction.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

[ExcludeFromCodeCoverage]
public class TdProfileIdent : TdProfileValue
{
    public const string NodeName = "ProfileIdent";

    public readonly SqlName Id;

    /// <summary>
    /// MemberValidation either throws or returns true, so the ternary always passes id through. Its
    /// purpose is to run the null check before the chained constructor call.
    /// </summary>
    internal TdProfileIdent(SqlName id) : this(MemberValidation(id) ? id : null, 0) { }
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlName id)
    {
        // The exception names the member Id. BuildImpl catches ArgumentNullException and hands it
        // to GetMissingMemberException.
        if (id == null) throw new ArgumentNullException("Id", "TdProfileIdent must not contain null members.");
        return true;
    }

    /// <summary>
    /// Skips validation. The int argument only distinguishes this overload from the validating one
    /// that takes the same SqlName parameter.
    /// </summary>
    protected TdProfileIdent(SqlName id, int __filler) : base(0)
    {
        Id = id;
    }

    internal TdProfileIdent(SqlName id, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(id) ? id : null) { }

    protected TdProfileIdent(ref LocationInfo locationInfo, SqlName id) : base(ref locationInfo, false)
    {
        Id = id;
    }

    protected TdProfileIdent(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
    [ExcludeFromCodeCoverage]
    protected internal TdProfileIdent(Sequence<PlainAtom> text) : base(text) { }
    [ExcludeFromCodeCoverage]
    protected internal TdProfileIdent(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected TdProfileIdent(PlainAtom node) : base(node) { }

    /* Class Node - Begin */

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.ProfileIdent;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Index 0 is the only valid slot, matching SlotCount of 1, and any other index throws
        // ArgumentException.
        if (index == 0) return slot.Fill(Id);
        throw new System.ArgumentException("Index out of bounds");
    }
    /* Class Node - End */

    /* AbstractAstNode - Begin */

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    /* AbstractAstNode - End */

    private static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static Factory<TdProfileIdent, Builder> Factory => factory ?? (factory = new NodeFactory());
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdProfileIdent, Builder>
    {
        protected override TdProfileIdent CreateErrorNode(ref LocationInfo location) => new TdProfileIdent(ref location);
        protected override TdProfileIdent CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text) => new TdProfileIdent(text);
        public override Builder CreateBuilder(TdProfileIdent node) => new Builder(node);
    }

    private const long uniqueKey = 639276723624433728L;

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TdProfileIdent>
    {
        public override long Key => uniqueKey;
        protected override void WriteChildren(TdProfileIdent node, SerializerContext ctx)
        {
            ctx.Write(node.Id);
        }

        /// <summary>
        /// Reads back the single child that WriteChildren wrote, casting it to SqlName. The read
        /// order must stay aligned with the write of Id.
        /// </summary>
        protected override TdProfileIdent CreateObject(SerializerContext ctx) => new TdProfileIdent((SqlName)ctx.Read(), 0);

    }

    [ExcludeFromCodeCoverage]
    public TdProfileIdent Copy(SqlName id = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A null id argument keeps this node's Id, so Copy() with no arguments gives a node with
        // the same Id, while Copy(other) swaps only the identifier.
        var node = TdEmit.Instance.CreateProfileIdent(id ?? this.Id);
        TrackCopy(node, trackerTokenSource);
        return node;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) => TdEmit.Instance.CreateProfileIdent(
        ctx.Apply(Id)
    );

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdProfileIdent>
    {
        public Builder(TdProfileIdent origin = null) : base(origin)
        {
            if (origin != null)
            {
                // Seeds the member from the origin so that a builder left unchanged rebuilds with
                // the origin's Id.
                this.id.Value = origin.Id;
            }

        }

        public override int TypeId => TdConstants.ProfileIdent;

        private BaseBuilder.Member<SqlName> id;
        public SqlName Id
        {
            get => this.id.Value;
            // Null is rejected here, so the identifier cannot be cleared through this property.
            set => this.id.SetValue(value ?? throw new ArgumentNullException("value", "Id value can't be null."), this);
        }
        public TBuilder GetIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlName
            where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref this.id);
        public void SetIdBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlName => this.id.SetBuilder(builder, this);
        public MemberProxy<SqlName> GetIdSlot() => CreateMemberProxy(this, builder => ref builder.id);


        protected override TdProfileIdent BuildImpl()
        {
            // With an origin, building goes through Copy, where a null value from the member falls
            // back to the origin's Id.
            if (Origin != null) return Origin.Copy(id.GetValue(), CopyTrackerToken);
            try
            {
                return TdEmit.Instance.ProfileIdent(
                    id: id.GetValue()
                );
            }
            catch (ArgumentNullException e)
            {
                // An ArgumentNullException from ProfileIdent is rethrown as the builder's
                // missing-member exception.
                throw GetMissingMemberException(e);
            }
        }
    }
}
