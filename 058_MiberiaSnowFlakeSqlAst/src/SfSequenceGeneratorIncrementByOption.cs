/*
 * Represents the Snowflake form of a sequence's INCREMENT [BY] [=] value clause as an immutable
 * AST node that extends the ANSI node with an optional assign operator. Its four children have a
 * fixed order (Increment, By, Assign, GeneratorIncrement), and GetSlot, the serializer and Replace
 * all follow that order. Public construction goes through internal constructors that reject a null
 * Increment or GeneratorIncrement, then through protected constructors that hand the shared
 * children to the base class. The nested Builder keeps By and Assign as nullable presence flags
 * plus a GeneratorIncrement member, and produces nodes either by copying its origin or by calling
 * SfEmit. Copy and Replace also build new nodes through SfEmit instead of changing the existing
 * one.
 */
using System;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;

namespace Miberia.SnowFlake.Sql.Ast;

public class SfSequenceGeneratorIncrementByOption : SqlSequenceGeneratorIncrementByOption
{
    #region Node components

    /// <summary>
    /// Placed after By in the component order; it is empty when the clause has no operator, and
    /// Copy turns a true flag into Operator.Equal.
    /// </summary>
    [After(nameof(By))]
    public readonly Option<SqlOperator> Assign;
    #endregion

    public const string NodeName = @"SequenceGeneratorIncrementByOption";

    #region Initialization

    /// <summary>
    /// Every constructor reads this field, so the class's static initialization, which reads
    /// SfLanguageServices.InitToken, runs before any node is built.
    /// </summary>
    static readonly Nil InitToken = SfLanguageServices.InitToken;
    #endregion

    #region Constructors

    [ExcludeFromCodeCoverage]
    internal SfSequenceGeneratorIncrementByOption(SqlKeyword increment, Option<SqlKeyword> by, Option<SqlOperator> assign, SqlSequenceGeneratorIncrement generatorIncrement)
        : this(MemberValidation(increment, generatorIncrement) ? increment : null, by, assign, generatorIncrement, 0) { }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword increment, SqlSequenceGeneratorIncrement generatorIncrement)
    {
          // The first null found wins, so if both are null the exception names Increment. By and
          // Assign are not checked because an empty Option is valid.
          string? paramName = increment == null ? @"Increment" :
            generatorIncrement == null ? @"GeneratorIncrement" : null;
        if (paramName != null)
            throw new ArgumentNullException(paramName, $@"{nameof(SfSequenceGeneratorIncrementByOption)} must not contain null members.");
        return true;
    }

    [ExcludeFromCodeCoverage]
    protected SfSequenceGeneratorIncrementByOption(SqlKeyword increment, Option<SqlKeyword> by, Option<SqlOperator> assign, SqlSequenceGeneratorIncrement generatorIncrement, int __filler)
        : base(increment, by, generatorIncrement, 0)
    {
        _ = InitToken;
        Assign = assign;
    }

    [ExcludeFromCodeCoverage]
    internal SfSequenceGeneratorIncrementByOption(SqlKeyword increment, Option<SqlKeyword> by, Option<SqlOperator> assign, SqlSequenceGeneratorIncrement generatorIncrement, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(increment, generatorIncrement) ? increment : null, by, assign, generatorIncrement) { }

    [ExcludeFromCodeCoverage]
    protected SfSequenceGeneratorIncrementByOption(ref LocationInfo locationInfo, SqlKeyword increment, Option<SqlKeyword> by, Option<SqlOperator> assign, SqlSequenceGeneratorIncrement generatorIncrement)
        : base(ref locationInfo, increment, by, generatorIncrement)
    {
        _ = InitToken;
        Assign = assign;
    }

    [ExcludeFromCodeCoverage]
    protected SfSequenceGeneratorIncrementByOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) => _ = InitToken;

    [ExcludeFromCodeCoverage]
    protected internal SfSequenceGeneratorIncrementByOption(Sequence<PlainAtom> text) : base(text) => _ = InitToken;

    /// <summary>
    /// Passes isError as true; NodeFactory uses this overload for error nodes created from a
    /// location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SfSequenceGeneratorIncrementByOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) => _ = InitToken;

    [ExcludeFromCodeCoverage]
    protected SfSequenceGeneratorIncrementByOption(PlainAtom node) : base(node) => _ = InitToken;
    #endregion

    #region Compound properties

    [ExcludeFromCodeCoverage]
    protected override int AstType =>
        SfConstants.SequenceGeneratorIncrementByOption;

    /// <summary>
    /// Index 0 to 3 map to the children in source order, and the optional By and Assign fill the
    /// slot through Option.Fill. Any other index throws, so this switch, SlotCount and the
    /// serializer order must change together.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) =>
        index switch
        {
            0 => slot.Fill(Increment),
            1 => By.Fill(ref slot),
            2 => Assign.Fill(ref slot),
            3 => slot.Fill(GeneratorIncrement),

            _ => throw new ArgumentException(@"Index out of bounds"),
        };

    [ExcludeFromCodeCoverage]
    protected override int SlotCount =>
        4;
    #endregion

    #region Factory

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<SfSequenceGeneratorIncrementByOption, Builder>
    {
        protected override SfSequenceGeneratorIncrementByOption CreateErrorNode(ref LocationInfo location) =>
            new(ref location);

        protected override SfSequenceGeneratorIncrementByOption CreateErrorNode(Sequence<PlainAtom> text) =>
            new(text);

        public override Builder CreateBuilder(SfSequenceGeneratorIncrementByOption node) =>
            new(node);
    }

    /// <summary>
    /// Created lazily on first access and then reused.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SfSequenceGeneratorIncrementByOption, Builder> Factory =>
        factory ??= new NodeFactory();
    static NodeFactory? factory;
    #endregion

    #region Compound serializer

    /// <summary>
    /// Returned as the serializer's Key, which identifies this node type in serialized data.
    /// </summary>
    const long uniqueKey = 639276724022791918L;

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SfSequenceGeneratorIncrementByOption>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// The write order (Increment, By, Assign, GeneratorIncrement) must match the read order in
        /// CreateObject, or the children would be read back into the wrong members.
        /// </summary>
        protected override void WriteChildren(SfSequenceGeneratorIncrementByOption node, SerializerContext ctx)
        {
            ctx.Write(node.Increment);
            node.By.Serialize(ctx);
            node.Assign.Serialize(ctx);
            ctx.Write(node.GeneratorIncrement);
        }

        protected override SfSequenceGeneratorIncrementByOption CreateObject(SerializerContext ctx) =>
            new((SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlOperator>.Read(ctx), (SqlSequenceGeneratorIncrement)ctx.Read(), 0);
    }
    #endregion

    #region Builder

    /// <summary>OnChange builder for node type <see cref="SfSequenceGeneratorIncrementByOption"/>.</summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SfSequenceGeneratorIncrementByOption>
    {
        #region Children builders

        Member<SqlSequenceGeneratorIncrement> generatorIncrement;
        #endregion

        #region Constructor

        public Builder(SfSequenceGeneratorIncrementByOption? origin = null) : base(origin)
        {
            if (origin != null)
            {
                // Only presence is recorded: a present By or Assign becomes true, and an absent
                // one stays null, which Copy reads as keeping the origin's value.
                if (origin.By.HasValue)
                    by = origin.By.HasValue;
                if (origin.Assign.HasValue)
                    assign = origin.Assign.HasValue;
                // Seeds the child member from the origin so that BuildImpl and Copy start from the
                // existing GeneratorIncrement.
                generatorIncrement.Value = origin.GeneratorIncrement;
            }
        }
        #endregion

        #region Builder Properties

        public override int TypeId =>
            SfConstants.SequenceGeneratorIncrementByOption;

        bool? by;
        public bool? By
        {
            get => by;
            set { by = value; SetModified(); }
        }

        bool? assign;
        public bool? Assign
        {
            get => assign;
            set { assign = value; SetModified(); }
        }

        public SqlSequenceGeneratorIncrement GeneratorIncrement
        {
            get => generatorIncrement.Value;
            // Null is rejected at once, so GeneratorIncrement can only become unset when no value
            // was ever given.
            set => generatorIncrement.SetValue(value ?? throw new ArgumentNullException(nameof(value), $@"{nameof(GeneratorIncrement)} value can't be null."), this);
        }
        #endregion

        #region Builder methods

        public TBuilder GetGeneratorIncrementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlSequenceGeneratorIncrement where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
            this.GetBuilder<SqlSequenceGeneratorIncrement, TNode, TBuilder>(factory, ref generatorIncrement);

        public void SetGeneratorIncrementBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSequenceGeneratorIncrement =>
            generatorIncrement.SetBuilder(builder, this);

        public MemberProxy<SqlSequenceGeneratorIncrement> GetGeneratorIncrementSlot() =>
            CreateMemberProxy(this, (builder)=>  ref builder.generatorIncrement);
        #endregion

        #region Build methods

        protected override SfSequenceGeneratorIncrementByOption BuildImpl()
        {
            // With an origin, the result is a copy in which null flags keep the origin's By and
            // Assign and the origin's Increment is reused.
            if (Origin != null)
                return Origin.Copy(
                    by: by,
                    assign: assign,
                    generatorIncrement: generatorIncrement.GetValue(),
                    trackerTokenSource: CopyTrackerToken
                    );

            // Without an origin the node is emitted fresh; if a required member was never set, the
            // ArgumentNullException from emission is turned into the builder's missing-member
            // exception.
            try
            {
                return SfEmit.Instance.SequenceGeneratorIncrementByOption(
                    generatorIncrement: generatorIncrement.GetValue(),
                    by: by,
                    assign: assign,
                    comments: Comments
                    );
            }
            catch (ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
        #endregion
    }
    #endregion

    #region Node properties

    [ExcludeFromCodeCoverage]
    public SfSequenceGeneratorIncrementByOption Copy(bool? by = null, bool? assign = null, SqlSequenceGeneratorIncrement? generatorIncrement = null, ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        // Example traces: Copy(by: false) produces an empty By, Copy(assign: true) produces
        // Operator.Equal, and Copy() with no arguments reuses every child; Increment is carried
        // over in every case.
        var result = SfEmit.Instance.CreateSequenceGeneratorIncrementByOption(
            increment: this.Increment,
            by: by is null ? this.By : (by.Value ? (SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.By : Option<SqlKeyword>.Empty),
            assign: assign is null ? this.Assign : (assign.Value ? (SqlOperator)global::Miberia.AnsiSql.AST.Operator.Equal: Option<SqlOperator>.Empty),
            generatorIncrement: generatorIncrement ?? this.GeneratorIncrement
            );
        // Links the new node to the tracker token source, if one is given, so that the copy can be
        // traced back.
        TrackCopy(result, trackerTokenSource);
        return result;
    }
    #endregion

    #region Node methods
    /// <summary>
    /// Passes each child, including the optional ones, through ctx.Apply and emits a new node from
    /// the results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) =>
        SfEmit.Instance.CreateSequenceGeneratorIncrementByOption(
            increment: ctx.Apply(Increment),
            by: ctx.Apply(By),
            assign: ctx.Apply(Assign),
            generatorIncrement: ctx.Apply(GeneratorIncrement)
            );
    #endregion

    #region Language Services

    /// <summary>
    /// Ties the node to the Snowflake language services rather than the ANSI ones.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => SfLanguageServices.Instance;
    #endregion
}
