/*
 * An immutable AST node for a named argument, holding a parameter name, an annotation operator and
 * an argument expression, all three required. It follows the same construction pattern as other
 * nodes: validating internal constructors, field-only protected constructors, and error-node
 * constructors that leave the members null. GetValue forwards to the expression when it can supply
 * a value. The Builder edits only the name and the expression. The annotation can only come from
 * an existing node through Copy. Without an origin, SqlEmit.NamedArgument receives just the name
 * and the expression.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST;


public class SqlNamedArgument : SqlArgumentBase, ISqlExpressionWithValue
{
    /// <summary>
    /// Reports the parameter name in its full-name format.
    /// </summary>
    public override string GetParameterName() => this.ParameterName.GetName(NameFormat.Fullname);
    public override SqlExpr GetExpr() => Expr;
    /// <summary>
    /// Forwards to the expression when it implements ISqlExpressionWithValue and otherwise returns
    /// an empty string. On an error node Expr is null, and since a null never matches the type
    /// pattern, the empty string is returned.
    /// </summary>
    public string GetValue()
    {
        if (Expr is ISqlExpressionWithValue singleValue) return singleValue.GetValue();
        return string.Empty;
    }
    public readonly SqlName ParameterName;
    public readonly SqlOperator NamedAnnotation;
    public readonly SqlExpr Expr;
    public const string NodeName = "NamedArgument";

    protected internal override Precedence Precedence => Precedence.Unary;

    /// <summary>
    /// All three members are validated in the this(...) argument list before any base constructor
    /// runs.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlNamedArgument(
        SqlName parameterName,
        SqlOperator namedAnnotation,
        SqlExpr expr
    ) : this(
            MemberValidation(parameterName, namedAnnotation, expr) ? parameterName : null,
            namedAnnotation,
            expr,
            0)
    { }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
            SqlName parameterName,
            SqlOperator namedAnnotation,
            SqlExpr expr
    )
    {
        // Members are checked in declaration order and only the first null is reported. For
        // example, with both the annotation and the expression null the message names
        // NamedAnnotation. A null expression is reported under SqlExpr.NodeName rather than the
        // field name.
        var memberName =
            parameterName == null ? nameof(ParameterName) :
            namedAnnotation == null ? nameof(NamedAnnotation) :
            expr == null ? SqlExpr.NodeName :
            null;
        if (memberName != null) throw new System.ArgumentNullException(memberName, $"{nameof(SqlNamedArgument)} must not contain null members.");
        return true;
    }

    /// <summary>
    /// The int parameter only separates this signature from the validating constructor. The
    /// serializer uses it, so deserialized nodes skip validation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlNamedArgument(
        SqlName parameterName,
        SqlOperator namedAnnotation,
        SqlExpr expr,
        int __filler
    ) : base(0)
    {
        this.ParameterName = parameterName;
        this.NamedAnnotation = namedAnnotation;
        this.Expr = expr;
    }
    [ExcludeFromCodeCoverage]
    internal SqlNamedArgument(
        SqlName parameterName,
        SqlOperator namedAnnotation,
        SqlExpr expr,
        ref Zenletia.Common.AST.LocationInfo locationInfo
    ) : this(
            ref locationInfo,
            MemberValidation(parameterName, namedAnnotation, expr) ? parameterName : null,
            namedAnnotation,
            expr)
    { }

    /// <summary>
    /// Passing false to the base marks a normal node carrying the given location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlNamedArgument(
        ref Zenletia.Common.AST.LocationInfo locationInfo,
        SqlName parameterName,
        SqlOperator namedAnnotation,
        SqlExpr expr
    ) : base(ref locationInfo, false)
    {
        this.ParameterName = parameterName;
        this.NamedAnnotation = namedAnnotation;
        this.Expr = expr;
    }

    /// <summary>
    /// Error-node constructors assign no members, leaving all three fields null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlNamedArgument(
        ref Zenletia.Common.AST.LocationInfo locationInfo,
        bool isError
    ) : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected internal SqlNamedArgument(Sequence<PlainAtom> text) : base(text) { }

    [ExcludeFromCodeCoverage]
    protected internal SqlNamedArgument(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected SqlNamedArgument(PlainAtom node) : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.NamedArgument;

    /// <summary>
    /// Slots 0, 1 and 2 are the parameter name, annotation and expression, matching SlotCount of 3.
    /// Other indexes throw ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        => index switch {
            0 => slot.Fill(this.ParameterName),
            1 => slot.Fill(this.NamedAnnotation),
            2 => slot.Fill(this.Expr),
            _ => throw new System.ArgumentException("Index out of bounds")
        };
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    [ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<SqlNamedArgument,Builder> Factory => factory ?? (factory=new NodeFactory());
    static private NodeFactory factory;
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<SqlNamedArgument,Builder> {
        protected override SqlNamedArgument CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) => new SqlNamedArgument(ref location);
        protected override SqlNamedArgument CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) => new SqlNamedArgument(text);
        public override Builder CreateBuilder(SqlNamedArgument node) => new Builder(node);
    }
    #pragma warning restore 0169
    /// <summary>
    /// Null arguments keep the current members. The annotation cannot be changed here and is always
    /// carried over from this node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlNamedArgument Copy(
        SqlName parameterName = null,
        SqlExpr expr = null,
        Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
    )
    {
        var result = SqlEmit.Instance.CreateNamedArgument(
            parameterName ?? this.ParameterName,
            this.NamedAnnotation,
            expr ?? this.Expr);
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    /// Unlike Copy, Replace lets the context substitute the annotation as well as the other two
    /// children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) =>
       SqlEmit.Instance.CreateNamedArgument(
            ctx.Apply(this.ParameterName),
            ctx.Apply(this.NamedAnnotation),
            ctx.Apply(this.Expr));
    private const long uniqueKey = 639276723486309300L;
    /// <summary>
    /// Writes and reads the three children in slot order. WriteChildren and CreateObject must stay
    /// in the same sequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlNamedArgument> {
        public override long Key => uniqueKey;
        protected override void WriteChildren(SqlNamedArgument node, Zenletia.Common.Serialization.SerializerContext ctx) {
            ctx.Write(node.ParameterName);
            ctx.Write(node.NamedAnnotation);
            ctx.Write(node.Expr);
        }
        protected override SqlNamedArgument CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            => new SqlNamedArgument(
                (SqlName)ctx.Read(),
                (SqlOperator)ctx.Read(),
                (SqlExpr)ctx.Read(),
                0);
    }

    [ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlNamedArgument>
    {
        /// <summary>
        /// Only the name and the expression are loaded from the origin. The annotation survives
        /// only because BuildImpl copies from the origin.
        /// </summary>
        public Builder(SqlNamedArgument origin = null) : base(origin)
        {
            if (origin != null)
            {
                this.parameterName.Value = origin.ParameterName;
                this.expr.Value = origin.Expr;
            }
        }

        public override int TypeId => SqlConstants.NamedArgument;
        // Field definitions:
        private Member<SqlName> parameterName;
        private Member<SqlExpr> expr;

        #region Get/Set
        public SqlName ParameterName
        {
            get => this.parameterName.Value;
            set => this.parameterName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "ParameterName value can't be null."), this);
        }
        public TBuilder GetParameterNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> where TNode : SqlName
            => ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.parameterName);
        public void SetParameterNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlName
            => this.parameterName.SetBuilder(builder, this);
        public MemberProxy<SqlName> GetParameterNameSlot()
            => CreateMemberProxy<Builder, SqlName>(this, static (Builder builder) => ref builder.parameterName);
        public SqlExpr Expr
        {
            get => this.expr.Value;
            // Both builder members are required, so null is rejected at assignment rather than at
            // build time.
            set => this.expr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Expr value can't be null."), this);
        }
        public TBuilder GetExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> where TNode : SqlExpr
            => ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.expr);
        public void SetExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlExpr
            => this.expr.SetBuilder(builder, this);
        public MemberProxy<SqlExpr> GetExprSlot()
            => CreateMemberProxy<Builder, SqlExpr>(this, static (Builder builder) => ref builder.expr);
        #endregion

        // Build method:
        protected override SqlNamedArgument BuildImpl()
        {
            // With an origin, Copy keeps the origin's annotation and applies the builder's name
            // and expression.
            if (Origin != null)
                return Origin.Copy(parameterName.GetValue(), expr.GetValue(), CopyTrackerToken);
            // Without an origin, a null required member from SqlEmit becomes the builder's
            // missing-member exception.
            try
            {
                return SqlEmit.Instance.NamedArgument(parameterName.GetValue(), expr.GetValue(), Comments);
            } catch (System.ArgumentNullException argumentNullException)
            {
                throw GetMissingMemberException(argumentNullException);
            }
        }
    }
}
