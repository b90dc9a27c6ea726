/*
 * Defines two Scala syntax-tree nodes: a parenthesized type list that names itself as a tuple
 * type, and an abstract type parameter holding an optional clause, optional lower and upper
 * bounds, and view and context bound sequences. The concrete node checks its three children for
 * null in its internal constructors and exposes them to generic traversal through numbered slots.
 * It is rebuilt through SclEmit when copied or replaced. A nested factory makes error nodes and
 * builders, a serializer writes and reads the children in Lpar, Types, Rpar order, and a builder
 * lets callers change only the Types child.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST;

/// <summary>
/// Node for a parenthesized, comma-separated list of types, with its opening and closing
/// punctuators kept as separate children.
/// </summary>
public class SclSimpleTypeTypes : SclSimpleType
{
    public readonly SclPunctuator Lpar;
    public readonly SclTypes Types;
    public readonly SclPunctuator Rpar;
    public const string NodeName = "SimpleTypeTypes";
    /// <summary>
    /// Created on first access of the Factory property and then reused by every caller.
    /// </summary>
    private static SimpleTypeTypesFactory factory;
    /// <summary>
    /// Returned as the serializer Key so stored nodes of this kind can be matched back to this
    /// serializer.
    /// </summary>
    private const long uniqueKey = 637641173609908736L;

    public override string GetName()
    {
        // Takes one name per element type, so the commas inside a generic element are not counted.
        // For example, "A,B,C" gives 3 parts and "Tuple3[A,B,C]".
        var names = Types.Types.Select(t => t.GetName()).ToArray();
        // An empty list gives a length of 0, so the result is "Tuple0[]".
        return $"Tuple{names.Length}" + $"[{string.Join(",", names)}]";
    }

    /// <summary>
    /// Validation runs inside the chained call, so a null child throws before any field is set; it
    /// returns true, so lpar is passed on unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclSimpleTypeTypes(SclPunctuator lpar, SclTypes types, SclPunctuator rpar)
        : this(MemberValidation(lpar, types, rpar) ? lpar : null, types, rpar, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SclPunctuator lpar, SclTypes types, SclPunctuator rpar)
    {
        // Reports only the first null member, checked in the order Lpar, Types, Rpar; with lpar
        // and rpar both null the name given is "Lpar".
        string missing = lpar is null ? "Lpar" : types is null ? "Types" : rpar is null ? "Rpar" : null;
        if (missing != null)
        {
            throw new ArgumentNullException(missing, "SclSimpleTypeTypes must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// The unused int only marks this overload as the one that skips validation; the serializer's
    /// CreateObject builds nodes through it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclSimpleTypeTypes(SclPunctuator lpar, SclTypes types, SclPunctuator rpar, int __filler)
        : base(0)
    {
        Lpar = lpar;
        Types = types;
        Rpar = rpar;
    }

    /// <summary>
    /// Same validation as the constructor without location, but it keeps the given source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclSimpleTypeTypes(SclPunctuator lpar, SclTypes types, SclPunctuator rpar, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(lpar, types, rpar) ? lpar : null, types, rpar)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SclSimpleTypeTypes(ref LocationInfo locationInfo, SclPunctuator lpar, SclTypes types, SclPunctuator rpar)
        : base(ref locationInfo, false)
    {
        Lpar = lpar;
        Types = types;
        Rpar = rpar;
    }

    /// <summary>
    /// Lets derived types choose whether a located node is marked as an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclSimpleTypeTypes(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Error node built from raw text, without parsed children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SclSimpleTypeTypes(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Passes true to the base, so the node is always an error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SclSimpleTypeTypes(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SclSimpleTypeTypes(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => SclConstants.SimpleTypeTypes;

    /// <summary>
    /// Slot order 0 to 2 matches the field order and the serializer order; the punctuators are
    /// filled as atoms and Types as a compound.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                return slot.Fill((Atom)Lpar);
            case 1:
                return slot.Fill((ICompound)Types);
            case 2:
                return slot.Fill((Atom)Rpar);
            // Any index outside 0 to 2, the range given by SlotCount, throws.
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    [ExcludeFromCodeCoverage]
    public static Factory<SclSimpleTypeTypes, Builder> Factory => factory ??= new SimpleTypeTypesFactory();

    /// <summary>
    /// Only Types can be replaced; both punctuators are reused, and a null types argument keeps the
    /// current list.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclSimpleTypeTypes Copy(SclTypes types = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copy = SclEmit.Instance.CreateSimpleTypeTypes(Lpar, types ?? Types, Rpar);
        // Records the link between this node and its copy, using the token source when one is
        // given.
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Runs the replacer context over each child in slot order and emits a new node from the
        // results.
        return SclEmit.Instance.CreateSimpleTypeTypes(ctx.Apply<SclPunctuator>(Lpar), ctx.Apply<SclTypes>(Types), ctx.Apply<SclPunctuator>(Rpar));
    }

    [ExcludeFromCodeCoverage]
    private class SimpleTypeTypesFactory : Factory<SclSimpleTypeTypes, Builder>
    {
        protected override SclSimpleTypeTypes CreateErrorNode(ref LocationInfo location)
        {
            return new SclSimpleTypeTypes(ref location);
        }

        protected override SclSimpleTypeTypes CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SclSimpleTypeTypes(text);
        }

        public override Builder CreateBuilder(SclSimpleTypeTypes node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SclSimpleTypeTypes>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(SclSimpleTypeTypes node, SerializerContext ctx)
        {
            ctx.Write<SclPunctuator>(node.Lpar);
            ctx.Write<SclTypes>(node.Types);
            ctx.Write<SclPunctuator>(node.Rpar);
        }

        protected override SclSimpleTypeTypes CreateObject(SerializerContext ctx)
        {
            // Reads the three children in the order WriteChildren wrote them and uses the
            // constructor that skips the null check.
            return new SclSimpleTypeTypes((SclPunctuator)ctx.Read(), (SclTypes)ctx.Read(), (SclPunctuator)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SclSimpleTypeTypes>
    {
        /// <summary>
        /// Static, so the accessor is created once and shared by all builders.
        /// </summary>
        private static BaseBuilder.MemberAccessor<SclTypes, Builder> typesAccessor;
        private BaseBuilder.Member<SclTypes> types;

        public Builder(SclSimpleTypeTypes origin = null)
            : base(origin)
        {
            if (origin is not null)
            {
                // Seeding from the origin lets BuildImpl fall back to the original Types when no
                // child builder is set.
                types.Value = origin.Types;
            }
        }

        public override int TypeId => SclConstants.SimpleTypeTypes;

        public SclTypes Types
        {
            get => types.Value;
            // Null is rejected here, so a set value is never null.
            set => types.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Types value can't be null."), this);
        }

        public TBuilder GetTypesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SclTypes
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // Passes the member by ref so the child builder it gets or creates is stored in this
            // builder's Types member.
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclTypes, TNode, TBuilder>(factory, ref types);
        }

        public SclTypes.Builder GetTypesBuilder()
        {
            return GetTypesBuilder<SclTypes, SclTypes.Builder>(SclTypes.Factory);
        }

        public void SetTypesBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SclTypes
        {
            types.SetBuilder((IAstBuilder<SclTypes>)builder, this);
        }

        /// <summary>
        /// Gives a proxy over the Types member, using the cached static accessor to reach the field
        /// by reference.
        /// </summary>
        public MemberProxy<SclTypes> GetTypesSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, SclTypes>(this,
                typesAccessor ??= new BaseBuilder.MemberAccessor<SclTypes, Builder>((Builder builder) => ref builder.types));
        }

        protected override SclSimpleTypeTypes BuildImpl()
        {
            if (Origin is not null)
            {
                // With an origin, the node is copied, and a child builder's result takes
                // precedence over the stored value.
                return Origin.Copy(((IBuilder<SclTypes>)types.Builder)?.Build() ?? types.Value, CopyTrackerToken);
            }
            try
            {
                // Without an origin, a new node is emitted from Types and the builder's comments;
                // a missing Types surfaces as an ArgumentNullException.
                return SclEmit.Instance.SimpleTypeTypes(((IBuilder<SclTypes>)types.Builder)?.Build() ?? types.Value, Comments);
            }
            catch (ArgumentNullException ex)
            {
                // Turns the null-argument failure into the builder's missing-member exception.
                throw GetMissingMemberException(ex);
            }
        }
    }
}

/// <summary>
/// Base for Scala type parameter nodes; it reads bound names, while each subclass supplies the copy
/// logic through CopyTypeParam.
/// </summary>
public abstract class SclTypeParam : SclCompound
{
    public readonly Option<SclTypeParamClause> TypeParamClause;
    public readonly Option<SclLowerType> LowerType;
    public readonly Option<SclUpperType> UpperType;
    public readonly Sequence<SclViewType> ViewTypes;
    public readonly Sequence<SclColonType> ColonTypes;
    public const string NodeName = "TypeParam";

    /// <summary>
    /// The Option arguments are nullable, so a subclass can tell an argument that was not passed
    /// (null) from one explicitly set to an empty Option.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected abstract SclTypeParam CopyTypeParam(Option<SclTypeParamClause>? typeParamClause, Option<SclLowerType>? lowerType, Option<SclUpperType>? upperType, Sequence<SclViewType> viewTypes, Sequence<SclColonType> colonTypes, ICopyTrackerTokenSource trackerTokenSource);

    /// <summary>
    /// Retrieves the type parameter name information
    /// </summary>
    public string GetLowerBoundTypesName()
    {
        // Yields null when there is no lower bound, since the Option's Value is then null.
        return LowerType.Value?.GetName();
    }
    /// <summary>
    /// Retrieves the type parameter name information
    /// </summary>
    public string GetUpperBoundTypeName()
    {
        // Yields null when there is no upper bound.
        return UpperType.Value?.GetName();
    }
    /// <summary>
    /// Retrieves the view type parameter names
    /// </summary>
    public string[] GetViewTypeNames()
    {
        // An empty ViewTypes sequence gives an empty array rather than null.
        return ViewTypes.Select(x => x.GetName()).ToArray();
    }
    /// <summary>
    /// Retrieves the colon type parameter names
    /// </summary>
    public string[] GetContextTypeNames()
    {
        // One name per context bound, in sequence order.
        return ColonTypes.Select(x => x.GetName()).ToArray();
    }

    /// <summary>
    /// Unvalidated constructor; the int only tells this overload apart from the others.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclTypeParam(Option<SclTypeParamClause> typeParamClause, Option<SclLowerType> lowerType, Option<SclUpperType> upperType, Sequence<SclViewType> viewTypes, Sequence<SclColonType> colonTypes, int __filler)
        : base(0)
    {
        TypeParamClause = typeParamClause;
        LowerType = lowerType;
        UpperType = upperType;
        ViewTypes = viewTypes;
        ColonTypes = colonTypes;
    }

    [ExcludeFromCodeCoverage]
    protected SclTypeParam(ref LocationInfo locationInfo, Option<SclTypeParamClause> typeParamClause, Option<SclLowerType> lowerType, Option<SclUpperType> upperType, Sequence<SclViewType> viewTypes, Sequence<SclColonType> colonTypes)
        : base(ref locationInfo, false)
    {
        TypeParamClause = typeParamClause;
        LowerType = lowerType;
        UpperType = upperType;
        ViewTypes = viewTypes;
        ColonTypes = colonTypes;
    }

    /// <summary>
    /// Lets derived types choose whether a located node is marked as an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclTypeParam(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SclTypeParam(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SclTypeParam(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SclTypeParam(PlainAtom node)
        : base(node)
    {
    }

    /// <summary>
    /// Hands every argument unchanged to the subclass's CopyTypeParam, so how nulls and defaults
    /// are read is left to each subclass.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclTypeParam Copy(Option<SclTypeParamClause>? typeParamClause = default, Option<SclLowerType>? lowerType = default, Option<SclUpperType>? upperType = default, Sequence<SclViewType> viewTypes = null, Sequence<SclColonType> colonTypes = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        return CopyTypeParam(typeParamClause, lowerType, upperType, viewTypes, colonTypes, trackerTokenSource);
    }
}
