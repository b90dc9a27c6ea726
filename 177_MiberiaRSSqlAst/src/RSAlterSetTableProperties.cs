/*
 * Models one ALTER TABLE action that holds four children in a fixed order: two SQL keywords, a
 * keyword from the RS dialect, and a parenthesized expression. The internal constructors
 * null-check every child before chaining to protected constructors that only assign fields, while
 * the remaining constructors create error nodes from a location or from raw text. The slot
 * methods, the serializer and Replace all walk the children in the order Set, Table, Properties,
 * Expr. The nested Builder lets only Expr be changed. Its build step either copies an existing
 * node with the new Expr or creates a fresh node through RSEmit.
 */
namespace Miberia.RS.Sql.Ast;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;


public class RSAlterSetTableProperties : SqlAlterTableAction, IRSAst
{
    /// <summary>
    /// Set from RSLanguageServices.InitToken by the static constructor; each instance constructor
    /// reads it through a discard, so RSLanguageServices is touched whenever a node of this type is
    /// made.
    /// </summary>
    static readonly Nil InitToken;

    static RSAlterSetTableProperties()
    {
        InitToken = RSLanguageServices.InitToken;
    }

    /// <summary>
    /// Validation runs inside the chained-constructor argument list so the checks happen before any
    /// field is assigned; MemberValidation either throws or returns true, so the ternary always
    /// passes set through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal RSAlterSetTableProperties(
        SqlKeyword set,
        SqlKeyword table,
        RSKeyword properties,
        SqlParenthesizedExpr expr)
        : this(
            MemberValidation(set, table, properties, expr) ? set : null!,
            table,
            properties,
            expr,
            0)
    {
    }

    /// <summary>
    /// Checks the children in the order Set, Table, Properties, Expr and throws
    /// ArgumentNullException for the first null one; it returns a bool only so that it can be used
    /// as an expression in a constructor initializer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(
        SqlKeyword set,
        SqlKeyword table,
        RSKeyword properties,
        SqlParenthesizedExpr expr)
    {
        if (set == null!)
            throw new ArgumentNullException(nameof(Set),
                $"{nameof(RSAlterSetTableProperties)} must not contain null members.");
        if (table == null!)
            throw new ArgumentNullException(nameof(Table),
                $"{nameof(RSAlterSetTableProperties)} must not contain null members.");
        if (properties == null!)
            throw new ArgumentNullException(nameof(Properties),
                $"{nameof(RSAlterSetTableProperties)} must not contain null members.");
        if (expr == null!)
            throw new ArgumentNullException(nameof(Expr),
                $"{nameof(RSAlterSetTableProperties)} must not contain null members.");
        return true;
    }

    /// <summary>
    /// Assigns the children with no null checks; the int parameter only tells this overload apart
    /// from the validating one, and its value is never read. Serializer.CreateObject calls it with
    /// 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected RSAlterSetTableProperties(
        SqlKeyword set,
        SqlKeyword table,
        RSKeyword properties,
        SqlParenthesizedExpr expr, int __filler)
        : base(0)
    {
        _ = InitToken;
        Set = set;
        Table = table;
        Properties = properties;
        Expr = expr;
    }

    /// <summary>
    /// Same validation as the first constructor, but the chained constructor also records the given
    /// source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal RSAlterSetTableProperties(
        SqlKeyword set,
        SqlKeyword table,
        RSKeyword properties,
        SqlParenthesizedExpr expr,
        ref LocationInfo locationInfo)
        : this(
            ref locationInfo,
            MemberValidation(set, table, properties, expr) ? set : null!,
            table, properties, expr)
    {
    }

    [ExcludeFromCodeCoverage]
    protected RSAlterSetTableProperties(ref LocationInfo locationInfo,
        SqlKeyword set,
        SqlKeyword table,
        RSKeyword properties,
        SqlParenthesizedExpr expr)
        : base(ref locationInfo, false)
    {
        _ = InitToken;
        Set = set;
        Table = table;
        Properties = properties;
        Expr = expr;
    }

    /// <summary>
    /// Leaves all four children null; whether the node counts as an error is up to the caller
    /// through isError.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected RSAlterSetTableProperties(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Builds a node from a text sequence without any children; NodeFactory uses it for error nodes
    /// made from text.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal RSAlterSetTableProperties(Sequence<PlainAtom> text)
        : base(text)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Always marks the node as an error and leaves the children unset; NodeFactory uses it for
    /// error nodes at a location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal RSAlterSetTableProperties(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected RSAlterSetTableProperties(PlainAtom node)
        : base(node)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => RSConstants.AlterSetTableProperties;

    /// <summary>
    /// Index 0 to 3 maps to Set, Table, Properties and Expr, which matches SlotCount and the
    /// serializer order; any other index throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(Set);
            case 1: return slot.Fill(Table);
            case 2: return slot.Fill(Properties);
            case 3: return slot.Fill(Expr);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 4;

    /// <summary>
    /// Creates the NodeFactory on first access and caches it in the static factory field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<RSAlterSetTableProperties, Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// Only Expr can be replaced, because the three keywords are always reused; passing null (the
    /// default) keeps the current Expr. The new node is then registered through TrackCopy with the
    /// given token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSAlterSetTableProperties Copy(
        SqlParenthesizedExpr expr = default,
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copy = RSEmit.Instance.CreateAlterSetTableProperties(Set, Table, Properties, expr ?? Expr);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Runs each of the four children through the context and rebuilds the node from the results,
    /// keeping the slot order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return RSEmit.Instance.CreateAlterSetTableProperties(ctx.Apply(Set), ctx.Apply(Table), ctx.Apply(Properties), ctx.Apply(Expr));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => RSLanguageServices.Instance;

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<RSAlterSetTableProperties, Builder>
    {
        protected override RSAlterSetTableProperties CreateErrorNode(ref LocationInfo location)
        {
            return new RSAlterSetTableProperties(ref location);
        }

        protected override RSAlterSetTableProperties CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new RSAlterSetTableProperties(text);
        }

        public override Builder CreateBuilder(RSAlterSetTableProperties node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Exported through MEF as an ISerializerDelegate and identified by the uniqueKey constant.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer
        : CompoundSerializer<RSAlterSetTableProperties>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// The write order must stay in step with CreateObject, which reads the children back
        /// positionally.
        /// </summary>
        protected override
        void WriteChildren(RSAlterSetTableProperties node, SerializerContext ctx)
        {
            ctx.Write(node.Set);
            ctx.Write(node.Table);
            ctx.Write(node.Properties);
            ctx.Write(node.Expr);
        }

        /// <summary>
        /// Reads and casts the children in write order and uses the non-validating constructor, so
        /// a stream that holds nulls produces a node with null members.
        /// </summary>
        protected override
        RSAlterSetTableProperties CreateObject(SerializerContext ctx)
        {
            return new RSAlterSetTableProperties(
                (SqlKeyword)ctx.Read(),
                (SqlKeyword)ctx.Read(),
                (RSKeyword)ctx.Read(),
                (SqlParenthesizedExpr)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<RSAlterSetTableProperties>
    {
        /// <summary>
        /// Holds either a direct value or a nested builder for Expr; at build time the nested
        /// builder takes precedence over the value.
        /// </summary>
        Member<SqlParenthesizedExpr> expr;

        /// <summary>
        /// When an origin is given, Expr starts as the origin's expression, so building with no
        /// changes copies the original.
        /// </summary>
        public Builder(RSAlterSetTableProperties origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                expr.Value = origin.Expr;
            }
        }

        public override int TypeId => RSConstants.AlterSetTableProperties;

        public SqlParenthesizedExpr Expr
        {
            get => expr.Value;
            set => expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Expr)} value can't be null."), this);
        }

        /// <summary>
        /// Gets or creates the nested builder stored in the expr member; once it exists, BuildImpl
        /// builds Expr from it instead of from expr.Value.
        /// </summary>
        public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlParenthesizedExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref expr);
        }

        public SqlParenthesizedExpr.Builder GetExprBuilder()
        {
            return GetExprBuilder(SqlParenthesizedExpr.Factory);
        }

        public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlParenthesizedExpr
        {
            // The cast is needed because the member stores builders typed to the base
            // SqlParenthesizedExpr.
            expr.SetBuilder((IAstBuilder<SqlParenthesizedExpr>)builder, this);
        }

        public MemberProxy<SqlParenthesizedExpr> GetExprSlot()
        {
            // The ref accessor lets the proxy read and write this builder's expr member directly.
            return CreateMemberProxy(this, new MemberAccessor<SqlParenthesizedExpr, Builder>(b => ref b.expr));
        }

        /// <summary>
        /// With an origin, the node is copied with the resulting Expr and the copy-tracking token.
        /// Without one, RSEmit creates the node with the builder's comments, and any
        /// ArgumentNullException, for example because Expr was never set, is turned into the
        /// missing-member exception.
        /// </summary>
        protected override RSAlterSetTableProperties BuildImpl()
        {
            if (Origin != null)
            {
                return Origin.Copy(expr.Builder?.Build() ?? expr.Value, CopyTrackerToken);
            }
            else
            {
                try
                {
                    return RSEmit.Instance.AlterSetTableProperties(expr.Builder?.Build() ?? expr.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    public new const string NodeName = "AlterSetTableProperties";

    public readonly SqlKeyword Set;
    public readonly SqlKeyword Table;
    public readonly RSKeyword Properties;
    public readonly SqlParenthesizedExpr Expr;
    /// <summary>
    /// Returned as Serializer.Key for this node type.
    /// </summary>
    const long uniqueKey = 639276723832724638L;
    static NodeFactory factory;
}
