/*
 * Represents a syntax-tree node for a "generated as identity" clause value, with two keyword
 * children and an optional sequence-generator options child. The internal constructors check both
 * keywords for null before chaining to protected constructors that only assign fields. Fields are
 * readonly, so Copy, Replace and Builder each produce a new node through SqlEmit.Instance. GetSlot
 * exposes the children in the order Aas, Identity, CommonSequence, and Serializer writes and reads
 * them in that same order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST;

public class SqlGeneratedAsIdentity
    : SqlGeneratedClauseValue
{
    public const string NodeName = "GeneratedAsIdentity";
    public readonly SqlKeyword Aas;
    public readonly SqlKeyword Identity;
    public readonly Option<SqlCommonSequenceGeneratorOptions> CommonSequence;

    /// <summary>
    /// MemberValidation runs inside the chained-constructor arguments, so it throws before any
    /// field is set. The conditional never actually yields null, because validation either returns
    /// true or throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlGeneratedAsIdentity(
        SqlKeyword aas,
        SqlKeyword identity,
        Option<SqlCommonSequenceGeneratorOptions> commonSequence
    )
        : this(MemberValidation(aas, identity) ? aas : null, identity, commonSequence, 0) { }

    /// <summary>
    /// Aas is checked before Identity, so when both are null the exception names Aas.
    /// CommonSequence is not checked because it is an Option and may hold no value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword aas, SqlKeyword identity) =>
        aas == null ? throw new ArgumentNullException("Aas", $"SqlGeneratedAsIdentity must not contain null members.")
        : identity == null ? throw new ArgumentNullException("Identity", $"SqlGeneratedAsIdentity must not contain null members.")
        : true;

    /// <summary>
    /// __filler only makes this signature differ from the validating internal constructor. No null
    /// check happens here, and Serializer.CreateObject uses this overload to rebuild a node from
    /// the values it reads.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlGeneratedAsIdentity(
        SqlKeyword aas,
        SqlKeyword identity,
        Option<SqlCommonSequenceGeneratorOptions> commonSequence,
        int __filler
    )
        : base(0)
    {
        Aas = aas;
        Identity = identity;
        CommonSequence = commonSequence;
    }

    /// <summary>
    /// Validates the same way as the constructor above and also records the source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlGeneratedAsIdentity(
        SqlKeyword aas,
        SqlKeyword identity,
        Option<SqlCommonSequenceGeneratorOptions> commonSequence,
        ref LocationInfo locationInfo
    )
        : this(ref locationInfo, MemberValidation(aas, identity) ? aas : null, identity, commonSequence) { }

    /// <summary>
    /// Taking the location first keeps this signature apart from the public-facing overload.
    /// Passing false to the base marks the node as not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlGeneratedAsIdentity(
        ref LocationInfo locationInfo,
        SqlKeyword aas,
        SqlKeyword identity,
        Option<SqlCommonSequenceGeneratorOptions> commonSequence
    )
        : base(ref locationInfo, false)
    {
        Aas = aas;
        Identity = identity;
        CommonSequence = commonSequence;
    }

    [ExcludeFromCodeCoverage]
    protected SqlGeneratedAsIdentity(
        ref LocationInfo locationInfo,
        bool isError
    )
        : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected internal SqlGeneratedAsIdentity(Sequence<PlainAtom> text)
        : base(text) { }

    /// <summary>
    /// Passing true to the base marks this as an error node. NodeFactory uses it to create error
    /// nodes from a location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlGeneratedAsIdentity(ref LocationInfo locationInfo)
        : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected SqlGeneratedAsIdentity(PlainAtom node)
        : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.GeneratedAsIdentity;

    /// <summary>
    /// Index 2 delegates to the Option's own Fill, so an empty CommonSequence is handled there. Any
    /// index outside 0..2 throws, which matches SlotCount of 3.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) =>
        index switch
        {
            0 => slot.Fill(Aas),
            1 => slot.Fill(Identity),
            2 => CommonSequence.Fill(ref slot),
            _ => throw new System.ArgumentException("Index out of bounds"),
        };

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    private static NodeFactory factory;

    /// <summary>
    /// The factory is created on first access and then cached in the static field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SqlGeneratedAsIdentity, Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// A null argument keeps the current CommonSequence. Passing any Option, including one with no
    /// value, replaces it. Aas and Identity are always reused from this node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlGeneratedAsIdentity Copy(
        Option<SqlCommonSequenceGeneratorOptions>? commonSequence = null,
        Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = null
    )
    {
        var result = SqlEmit.Instance.CreateGeneratedAsIdentity(
            Aas,
            Identity,
            commonSequence != null ? commonSequence.Value : CommonSequence
        );
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    /// Each child goes through ctx.Apply, and a new node is built from the results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) =>
        SqlEmit.Instance.CreateGeneratedAsIdentity(
            ctx.Apply(Aas),
            ctx.Apply(Identity),
            ctx.Apply(CommonSequence)
        );

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlGeneratedAsIdentity, Builder>
    {
        protected override SqlGeneratedAsIdentity CreateErrorNode(
            ref LocationInfo location
        ) =>
            new(ref location);

        protected override SqlGeneratedAsIdentity CreateErrorNode(
            Sequence<PlainAtom> text
        ) =>
            new(text);

        public override Builder CreateBuilder(SqlGeneratedAsIdentity node) =>
            new(node);
    }

    /// <summary>
    /// Exported for composition as an ISerializerDelegate. WriteChildren and CreateObject must keep
    /// the same child order, or reads will cast the wrong values.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Reliability", "CA2007:Consider calling ConfigureAwait on the await", Justification = "Generated code")]
    internal class
        Serializer : Compound.CompoundSerializer<SqlGeneratedAsIdentity>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(
            SqlGeneratedAsIdentity node,
            SerializerContext ctx
        )
        {
            ctx.Write(node.Aas);
            ctx.Write(node.Identity);
            node.CommonSequence.Serialize(ctx);
        }

        /// <summary>
        /// C# evaluates arguments left to right, so the first Read yields Aas and the second yields
        /// Identity. The trailing 0 selects the non-validating constructor.
        /// </summary>
        protected override SqlGeneratedAsIdentity CreateObject(
            SerializerContext ctx
        ) =>
            new(
                (SqlKeyword)ctx.Read(),
                (SqlKeyword)ctx.Read(),
                Option<SqlCommonSequenceGeneratorOptions>.Read(ctx),
                0
            );
    }

    private const long uniqueKey = 639276723485251998;

    /// <summary>
    /// Only CommonSequence can be edited. Aas and Identity come from Origin or from SqlEmit.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class
        Builder : CompoundBuilder<SqlGeneratedAsIdentity>
    {
        private Member<SqlCommonSequenceGeneratorOptions>
            commonSequence;

        public Builder(SqlGeneratedAsIdentity? origin = null)
            : base(origin)
        {
            // CommonSequence is copied only when the origin's Option has a value. Otherwise the
            // member keeps its default.
            if (origin != null)
            {
                if (origin.CommonSequence.HasValue)
                {
                    commonSequence.Value = origin.CommonSequence.Value;
                }
            }
        }

        public override int TypeId => SqlConstants.GeneratedAsIdentity;

        public SqlCommonSequenceGeneratorOptions? CommonSequence
        {
            get => commonSequence.Value;
            set => commonSequence.SetValue(value, this);
        }

        public TBuilder
            GetCommonSequenceBuilder<
                TNode,
                TBuilder
            >(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlCommonSequenceGeneratorOptions
            where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
            GetBuilder(factory, ref commonSequence);

        public SqlCommonSequenceGeneratorOptions.Builder
            GetCommonSequenceBuilder()
        {
            return GetCommonSequenceBuilder(
                SqlCommonSequenceGeneratorOptions.Factory
            );
        }

        public void SetCommonSequenceBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlCommonSequenceGeneratorOptions =>
            commonSequence.SetBuilder(builder, this);

        public MemberProxy<SqlCommonSequenceGeneratorOptions>
            GetCommonSequenceSlot() =>
            CreateMemberProxy<Builder, SqlCommonSequenceGeneratorOptions>(
                this,
                static builder => ref builder.commonSequence
            );

        /// <summary>
        /// A nested builder takes priority over a stored value. With an Origin, the result is
        /// always wrapped in Option.New and passed to Copy, so CommonSequence is always replaced.
        /// Without an Origin, only the options and Comments go to SqlEmit, and any
        /// ArgumentNullException is turned into a missing-member exception.
        /// </summary>
        protected override SqlGeneratedAsIdentity BuildImpl()
        {
            if (Origin != null)
            {
                return Origin.Copy(
                    Option.New(commonSequence.Builder?.Build()
                               ?? commonSequence.Value),
                    CopyTrackerToken
                );
            }

            try
            {
                return SqlEmit.Instance.GeneratedAsIdentity(
                    commonSequence.Builder?.Build() ?? commonSequence.Value,
                    Comments
                );
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}
