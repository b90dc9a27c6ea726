/*
 * An immutable AST node made of a required SQL name, an optional equals operator and an optional
 * value expression, usable wherever the listed option and characteristic interfaces are expected.
 * The internal constructors check that the name is non-null and then hand off to protected
 * constructors that only assign fields. The serializer uses the filler constructor, which skips
 * that check. GetSlot exposes the children in the order name, equal, value for generic traversal.
 * Copy and Replace rebuild the node through SqlEmit. The nested Builder gathers mutable values and
 * produces a node either by copying its origin or by emitting a new one.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST;

public class SqlNameExprValue : SqlCompound, ISqlCreateTableOption, ISqlCreateTableProperty, ISqlColumnDefinitionOption, ISqlOrderSensitiveOption, ISqlDdlOption, ISqlViewSpecification, ISqlRoutineCharacteristic, ISqlCreateSchemaOption
{
    /// <summary>
    /// Derived from the name's full form, so two nodes whose names print the same full name share a
    /// key.
    /// </summary>
    public string Key => Name.GetName(NameFormat.Fullname);
    public OptionPriority GetOutputPriority() => OptionPriority.Lowest;

    public readonly SqlName Name;
    /// <summary>
    /// An empty Option means no equals operator is held. Copy and the Builder reduce this to a
    /// yes/no flag rather than an arbitrary operator.
    /// </summary>
    public readonly Zenletia.Common.AST.Option<SqlOperator> Equal;
    public readonly Zenletia.Common.AST.Option<SqlExpr> Value;
    public const string NodeName = "NameExprValue";

    /// <summary>
    /// Validation runs inside the this(...) argument list, so a null name throws
    /// ArgumentNullException before any base constructor runs. The ternary only passes the name
    /// through.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlNameExprValue(
        SqlName name,
        Zenletia.Common.AST.Option<SqlOperator> equal,
        Zenletia.Common.AST.Option<SqlExpr> value
    ) : this(
            MemberValidation(name) ? name : null,
            equal,
            value,
            0)
    { }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlName name)
    {
        // Only Name is checked, because Equal and Value are optional members. The parameter name
        // reported is "Name".
        var memberName =
            name == null ? nameof(Name) :
            null;
        if (memberName != null) throw new System.ArgumentNullException(memberName, $"{nameof(SqlNameExprValue)} must not contain null members.");
        return true;
    }

    /// <summary>
    /// The unused int parameter only gives this constructor a signature distinct from the
    /// validating one. Nothing here is checked.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlNameExprValue(
        SqlName name,
        Zenletia.Common.AST.Option<SqlOperator> equal,
        Zenletia.Common.AST.Option<SqlExpr> value,
        int __filler
    ) : base(0)
    {
        this.Name = name;
        this.Equal = equal;
        this.Value = value;
    }
    [ExcludeFromCodeCoverage]
    internal SqlNameExprValue(
        SqlName name,
        Zenletia.Common.AST.Option<SqlOperator> equal,
        Zenletia.Common.AST.Option<SqlExpr> value,
        ref Zenletia.Common.AST.LocationInfo locationInfo
    ) : this(
            ref locationInfo,
            MemberValidation(name) ? name : null,
            equal,
            value)
    { }

    /// <summary>
    /// Passing false to the base marks the node as a normal, non-error node at the given location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlNameExprValue(
        ref Zenletia.Common.AST.LocationInfo locationInfo,
        SqlName name,
        Zenletia.Common.AST.Option<SqlOperator> equal,
        Zenletia.Common.AST.Option<SqlExpr> value
    ) : base(ref locationInfo, false)
    {
        this.Name = name;
        this.Equal = equal;
        this.Value = value;
    }

    /// <summary>
    /// Error-node constructors leave Name null and the options at their defaults, so code reading
    /// members of an error node must expect that.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlNameExprValue(
        ref Zenletia.Common.AST.LocationInfo locationInfo,
        bool isError
    ) : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected internal SqlNameExprValue(Sequence<PlainAtom> text) : base(text) { }

    [ExcludeFromCodeCoverage]
    protected internal SqlNameExprValue(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected SqlNameExprValue(PlainAtom node) : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.NameExprValue;

    /// <summary>
    /// Index 0 is the name, 1 the equals option and 2 the value option, matching SlotCount of 3.
    /// Any other index throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        => index switch {
            0 => slot.Fill(this.Name),
            1 => this.Equal.Fill(ref slot),
            2 => this.Value.Fill(ref slot),
            _ => throw new System.ArgumentException("Index out of bounds")
        };
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    /// <summary>
    /// The factory is created on first access and then reused. Its error-node methods call the
    /// error constructors, and its builder method wraps an existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<SqlNameExprValue,Builder> Factory => factory ?? (factory=new NodeFactory());
    static private NodeFactory factory;
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<SqlNameExprValue,Builder> {
        protected override SqlNameExprValue CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) => new SqlNameExprValue(ref location);
        protected override SqlNameExprValue CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) => new SqlNameExprValue(text);
        public override Builder CreateBuilder(SqlNameExprValue node) => new Builder(node);
    }
    #pragma warning restore 0169
    /// <summary>
    /// A null argument keeps the current member. For equal, null keeps the current operator, true
    /// sets Operator.Equal and false clears it. For value, any supplied Option replaces the current
    /// one, so passing an empty Option removes the value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlNameExprValue Copy(
        SqlName name = null,
        bool? equal = null,
        Zenletia.Common.AST.Option<SqlExpr>? value = null,
        Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
    )
    {
        var result = SqlEmit.Instance.CreateNameExprValue(
            name ?? this.Name,
            equal.HasValue ? equal.Value ? (Zenletia.Common.AST.Option<SqlOperator>)Operator.Equal : Zenletia.Common.AST.Option.Empty : this.Equal,
            value.HasValue ? value.Value : this.Value);
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    /// Each child is passed through the context in slot order, and a new node is emitted from the
    /// results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) =>
        SqlEmit.Instance.CreateNameExprValue(
            ctx.Apply(this.Name),
            ctx.Apply(this.Equal),
            ctx.Apply(this.Value));
    private const long uniqueKey = 639276723486310583L;
    /// <summary>
    /// Exported as an ISerializerDelegate. WriteChildren writes name, equal, value in that order,
    /// and CreateObject reads them back in the same order, so the two must change together.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlNameExprValue> {
        public override long Key => uniqueKey;
        protected override void WriteChildren(SqlNameExprValue node, Zenletia.Common.Serialization.SerializerContext ctx) {
            ctx.Write(node.Name);
            node.Equal.Serialize(ctx);
            node.Value.Serialize(ctx);
        }
        protected override SqlNameExprValue CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            => new SqlNameExprValue(
                (SqlName)ctx.Read(),
                Zenletia.Common.AST.Option<SqlOperator>.Read(ctx),
                Zenletia.Common.AST.Option<SqlExpr>.Read(ctx),
                0);
    }

    [ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlNameExprValue>
    {
        /// <summary>
        /// The equal flag is set to true only when the origin holds an operator. Otherwise it stays
        /// null, which Copy treats as "keep the origin's operator". The value is copied only when
        /// present.
        /// </summary>
        public Builder(SqlNameExprValue origin = null) : base(origin)
        {
            if (origin != null)
            {
                this.name.Value = origin.Name;
                if (origin.Equal.HasValue)
                    this.equal = origin.Equal.HasValue;
                if (origin.Value.HasValue)
                    this.value.Value = origin.Value.Value;
            }
        }

        public override int TypeId => SqlConstants.NameExprValue;
        // Field definitions:
        private Member<SqlName> name;
        /// <summary>
        /// A three-state flag: null keeps whatever the origin has, true requests the operator and
        /// false requests none.
        /// </summary>
        private bool? equal;
        private Member<SqlExpr> value;

        #region Get/Set
        public SqlName Name
        {
            get => this.name.Value;
            // Name is required, so null is rejected here rather than at build time.
            set => this.name.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Name value can't be null."), this);
        }
        public TBuilder GetNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> where TNode : SqlName
            => ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.name);
        public void SetNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlName
            => this.name.SetBuilder(builder, this);
        public MemberProxy<SqlName> GetNameSlot()
            => CreateMemberProxy<Builder, SqlName>(this, static (Builder builder) => ref builder.name);
        public bool? Equal
        {
            get => this.equal;
            set { this.equal = value; this.SetModified(); }
        }
        public SqlExpr Value
        {
            get => this.value.Value;
            // Unlike Name, the value may be set to null, because the node's value is optional.
            set => this.value.SetValue(value, this);
        }
        public TBuilder GetValueBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> where TNode : SqlExpr
            => ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.value);
        public void SetValueBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlExpr
            => this.value.SetBuilder(builder, this);
        public MemberProxy<SqlExpr> GetValueSlot()
            => CreateMemberProxy<Builder, SqlExpr>(this, static (Builder builder) => ref builder.value);
        #endregion

        // Build method:
        protected override SqlNameExprValue BuildImpl()
        {
            // With an origin, the value is always passed wrapped in an Option. A nested builder is
            // built first if one is set. Copy therefore takes the builder's value rather than
            // keeping the origin's.
            if (Origin != null)
                return Origin.Copy(name.GetValue(), this.equal, Zenletia.Common.AST.Option.New<SqlExpr>(value.Builder?.Build() ?? value.Value), CopyTrackerToken);
            // Without an origin, a missing required member surfaces from SqlEmit as
            // ArgumentNullException and is converted into the builder's missing-member exception.
            try
            {
                return SqlEmit.Instance.NameExprValue(name.GetValue(), this.equal, value.Builder?.Build() ?? value.Value, Comments);
            } catch (System.ArgumentNullException argumentNullException)
            {
                throw GetMissingMemberException(argumentNullException);
            }
        }
    }
}
