/*
 * Defines the trait-definition node: construction with a null check on Id, slot access by index,
 * copying and replacement through the SclEmit emitter, binary serialization and a mutable Builder.
 * The three members keep one order (Id, TypeParamClause, TraitTemplateOpt) in GetSlot, in the
 * serializer's write and read and in the emitter calls. Only Id is checked for null; both Option
 * members may be empty. A Builder with an origin node rebuilds through Copy; without one it asks
 * the emitter for a new node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

// The node members of SclTraitDef (SclTraitDef.cs holds its name helpers), written as the other
// nodes of this part are: a trait definition is an identifier with an optional type parameter
// clause and an optional trait template.
namespace Snowflake.SnowConvert.Scala.AST;

public partial class SclTraitDef
{
    public const string NodeName = "TraitDef";
    private const long uniqueKey = 637638515957462063;
    private static NodeFactory factory;

    /// <summary>
    /// MemberValidation runs inside the chained-constructor argument, so a null id throws before
    /// the base constructor runs; it returns true or throws, so the null branch of the conditional
    /// is never taken.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclTraitDef(SclIdent id, Option<SclTypeParamClause> typeParamClause, Option<SclTraitTemplateOpt> traitTemplateOpt)
        : this(MemberValidation(id) ? id : null, typeParamClause, traitTemplateOpt, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SclIdent id)
    {
        if (id == null)
            throw new System.ArgumentNullException("Id", "SclTraitDef must not contain null members.");
        return true;
    }

    /// <summary>
    /// Skips validation; the serializer's CreateObject uses it, so a null Id read from a stream is
    /// accepted.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclTraitDef(SclIdent id, Option<SclTypeParamClause> typeParamClause, Option<SclTraitTemplateOpt> traitTemplateOpt, int __filler) : base(0)
    {
        Id = id;
        TypeParamClause = typeParamClause;
        TraitTemplateOpt = traitTemplateOpt;
    }

    /// <summary>
    /// Unlike the first constructor, this one checks Id only after the base constructor has taken
    /// the location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclTraitDef(SclIdent id, Option<SclTypeParamClause> typeParamClause, Option<SclTraitTemplateOpt> traitTemplateOpt, ref LocationInfo locationInfo)
        : base(ref locationInfo, false)
    {
        MemberValidation(id);
        Id = id;
        TypeParamClause = typeParamClause;
        TraitTemplateOpt = traitTemplateOpt;
    }

    /// <summary>
    /// These two constructors build error nodes for NodeFactory; the location form passes true to
    /// the base where the member-carrying constructor passes false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SclTraitDef(Sequence<PlainAtom> text) : base(text) { }
    [ExcludeFromCodeCoverage]
    protected internal SclTraitDef(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType => SclConstants.TraitDef;

    /// <summary>
    /// Index 0 is Id, 1 the type parameter clause and 2 the template; this must agree with
    /// SlotCount (3) and with the serializer order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(Id);
            case 1: return TypeParamClause.Fill(ref slot);
            case 2: return TraitTemplateOpt.Fill(ref slot);
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    [ExcludeFromCodeCoverage]
    public static Factory<SclTraitDef, Builder> Factory => factory ??= new NodeFactory();

    /// <summary>
    /// Each null argument keeps the current value, so Copy(typeParamClause: x) keeps Id and
    /// TraitTemplateOpt; Id cannot be cleared this way because null falls back to Id.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclTraitDef Copy(SclIdent id = null, Option<SclTypeParamClause>? typeParamClause = null,
        Option<SclTraitTemplateOpt>? traitTemplateOpt = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var result = SclEmit.Instance.CreateTraitDef(id ?? Id, typeParamClause ?? TypeParamClause, traitTemplateOpt ?? TraitTemplateOpt);
        // Links the new node to this one through the optional tracker token source.
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        => SclEmit.Instance.CreateTraitDef(ctx.Apply(Id), ctx.Apply(TypeParamClause), ctx.Apply(TraitTemplateOpt));

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SclTraitDef, Builder>
    {
        protected override SclTraitDef CreateErrorNode(ref LocationInfo location) => new SclTraitDef(ref location);
        protected override SclTraitDef CreateErrorNode(Sequence<PlainAtom> text) => new SclTraitDef(text);
        public override Builder CreateBuilder(SclTraitDef node) => new Builder(node);
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SclTraitDef>
    {
        /// <summary>
        /// The serializer is found by this key; the TraitParents key is one higher, so each node
        /// type reads with its own serializer.
        /// </summary>
        public override long Key => uniqueKey;

        /// <summary>
        /// CreateObject reads the members back in this same order, so both methods must change
        /// together.
        /// </summary>
        protected override void WriteChildren(SclTraitDef node, SerializerContext ctx)
        {
            ctx.Write(node.Id);
            node.TypeParamClause.Serialize(ctx);
            node.TraitTemplateOpt.Serialize(ctx);
        }

        protected override SclTraitDef CreateObject(SerializerContext ctx)
            => new SclTraitDef((SclIdent)ctx.Read(), Option<SclTypeParamClause>.Read(ctx), Option<SclTraitTemplateOpt>.Read(ctx), 0);
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SclTraitDef>
    {
        private SclIdent id;
        private Member<SclTypeParamClause> typeParamClause;
        private Member<SclTraitTemplateOpt> traitTemplateOpt;

        /// <summary>
        /// Optional members are set only when the origin has a value, leaving absent options unset
        /// in the Member fields.
        /// </summary>
        public Builder(SclTraitDef origin = null) : base(origin)
        {
            if (origin != null)
            {
                id = origin.Id;
                if (origin.TypeParamClause.HasValue)
                    typeParamClause.Value = origin.TypeParamClause.Value;
                if (origin.TraitTemplateOpt.HasValue)
                    traitTemplateOpt.Value = origin.TraitTemplateOpt.Value;
            }
        }

        public override int TypeId => SclConstants.TraitDef;

        public SclIdent Id
        {
            get => id;
            set
            {
                // A null Id is refused only without an origin; with one, BuildImpl passes null to
                // Copy, which then keeps the origin's Id.
                if (Origin == null && value == null)
                    throw new System.ArgumentNullException(nameof(value), "Id value can't be null.");
                id = value;
                SetModified();
            }
        }

        public SclTypeParamClause TypeParamClause
        {
            get => typeParamClause.Value;
            set => typeParamClause.SetValue(value, this);
        }

        public SclTraitTemplateOpt TraitTemplateOpt
        {
            get => traitTemplateOpt.Value;
            set => traitTemplateOpt.SetValue(value, this);
        }

        protected override SclTraitDef BuildImpl()
        {
            // A nested builder's result wins over a stored value; with no nested builder the cast
            // gives null and the stored value is used.
            var clause = ((IBuilder<SclTypeParamClause>)typeParamClause.Builder)?.Build() ?? typeParamClause.Value;
            var template = ((IBuilder<SclTraitTemplateOpt>)traitTemplateOpt.Builder)?.Build() ?? traitTemplateOpt.Value;
            if (Origin != null)
                return Origin.Copy(id, Option.New(clause), Option.New(template), CopyTrackerToken);
            // Any ArgumentNullException raised while creating the node is rethrown as the
            // exception GetMissingMemberException returns.
            try
            {
                return SclEmit.Instance.TraitDef(id, clause, template);
            }
            catch (System.ArgumentNullException exc)
            {
                throw GetMissingMemberException(exc);
            }
        }
    }
}
