/*
 * Defines an immutable syntax-tree node for an identity column option. It adds an optional order
 * option to the identity keyword and optional parenthesized expression that the base class holds.
 * Nodes come from four paths: the validating internal constructors, the Serializer, the error-node
 * factory, or the nested Builder. The Builder either copies its origin through Copy with new
 * members or creates a fresh node through SfEmit. Slot access, Replace and serialization all walk
 * the children in one order: identity, expr, order option.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using static Miberia.AnsiSql.AST.SqlConstants;

namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfIdentityColumnOption : SqlIdentityColumnOption
    {

		/// <summary>
		/// Set only by the two member-taking constructors; the error, text and PlainAtom
		/// constructors leave it at its default.
		/// </summary>
		public readonly Option<SqlOrderIdentityOption> OrderOption;

		public const string NodeName = "IdentityColumnOption";

		private static readonly Nil InitToken;

		private static NodeFactory factory;

		/// <summary>
		/// Returned as the Serializer's Key, so serialized data written for this node type is
		/// tagged with it.
		/// </summary>
		private const long uniqueKey = 639276724022827433L;

		/// <summary>
		/// MemberValidation runs in the constructor initializer, so a null identity throws
		/// ArgumentNullException before the base constructor runs. The ternary always passes
		/// identity on, because validation either returns true or throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfIdentityColumnOption(SqlKeyword identity, Option<SqlParenthesizedExpr> expr, Option<SqlOrderIdentityOption> orderOption)
		    : this(MemberValidation(identity) ? identity : null, expr, orderOption, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword identity)
		{
		    // Only the identity keyword is checked here; expr and orderOption are Option values
		    // and are never tested for null.
		    string argsName = null;
		    if (identity == null)
		    {
		        argsName = "Identity";
		    }
		    // If one arg is wrong, raise the exception
		    if (argsName != null)
		    {
		        throw new ArgumentNullException(argsName, $"{nameof(SfIdentityColumnOption)} must not contain null members.");
		    }
		    return true;
		} 

		/// <summary>
		/// The __filler argument only keeps this overload apart from the internal one with the same
		/// first three parameters. It skips validation, and the Serializer's CreateObject calls it
		/// directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfIdentityColumnOption(SqlKeyword identity, Option<SqlParenthesizedExpr> expr, Option<SqlOrderIdentityOption> orderOption, int __filler)
		    : base(identity, expr, 0)
		{
		    // The base class stores identity and expr; this class stores only the order option.
		    _ = InitToken; OrderOption = orderOption; 
		}

		/// <summary>
		/// Same validation as the first constructor, then it chains to the overload that passes the
		/// location to the base class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfIdentityColumnOption(SqlKeyword identity, Option<SqlParenthesizedExpr> expr, Option<SqlOrderIdentityOption> orderOption, ref LocationInfo locationInfo)
		    : this(ref locationInfo, MemberValidation(identity) ? identity : null, expr, orderOption)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SfIdentityColumnOption(ref LocationInfo locationInfo, SqlKeyword identity, Option<SqlParenthesizedExpr> expr, Option<SqlOrderIdentityOption> orderOption)
		    : base(ref locationInfo, identity, expr)
		{
		    _ = InitToken; OrderOption = orderOption; 
		}

		[ExcludeFromCodeCoverage]
		protected SfIdentityColumnOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected internal SfIdentityColumnOption(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }

		/// <summary>
		/// Always builds an error node; NodeFactory.CreateErrorNode uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SfIdentityColumnOption(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected SfIdentityColumnOption(PlainAtom node)
		    : base(node)
		{
		    _ = InitToken; 
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType 
		{ 
		    get { return SfConstants.IdentityColumnOption; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
		    // The indexes match SlotCount (3) and the serializer's order. Index 0 fills the
		    // keyword directly, while indexes 1 and 2 are Options that fill themselves; any other
		    // index throws.
		    switch (index)
		    {
		        case 0:
		            return slot.Fill(Identity);
		        case 1:
		            return Expr.Fill(ref slot);
		        case 2:
		            return OrderOption.Fill(ref slot);

		        default:
		            throw new ArgumentException("Index out of bounds");
		    }
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount 
		{ 
		    get { return 3; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<SfIdentityColumnOption, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		[ExcludeFromCodeCoverage]
		public SfIdentityColumnOption Copy(Option<SqlParenthesizedExpr>? expr = null, Option<SqlOrderIdentityOption>? orderOption = null,
		                                 ICopyTrackerTokenSource trackerTokenSource = null)
		{
		    // A null argument keeps the current member, while a passed Option, even an empty one,
		    // replaces it. For example, Copy(orderOption: x) keeps Identity and Expr and takes x.
		    // Identity is always carried over unchanged.
		    var result = SfEmit.Instance.CreateIdentityColumnOption(
		        identity: Identity, 
		        expr: (expr != null) ? expr.Value : Expr, 
		        orderOption: (orderOption != null) ? orderOption.Value : OrderOption
		    );
		    TrackCopy(result, trackerTokenSource);
		    return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
		{
		    // Each child goes through the context in slot order, and a new node is built from the
		    // results.
		    return SfEmit.Instance.CreateIdentityColumnOption(
		        ctx.Apply<SqlKeyword>(node: Identity), 
		        ctx.Apply(Expr), 
		        ctx.Apply(OrderOption)				
		    );
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return SfLanguageServices.Instance; } }

		static SfIdentityColumnOption()
		{
		    InitToken = SfLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfIdentityColumnOption, Builder>
		{
		    protected override SfIdentityColumnOption CreateErrorNode(ref LocationInfo location)
		    {
		        return new SfIdentityColumnOption(ref location);
		    }

		    protected override SfIdentityColumnOption CreateErrorNode(Sequence<PlainAtom> text)
		    {
		        return new SfIdentityColumnOption(text);
		    }

		    public override Builder CreateBuilder(SfIdentityColumnOption node)
		    {
		        return new Builder(node);
		    }
		}		

		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : Compound.CompoundSerializer<SfIdentityColumnOption>
		{
		    public override long Key { get { return uniqueKey; } }

		    /// <summary>
		    /// This write order must match the read order in CreateObject, or children would be
		    /// read back into the wrong members.
		    /// </summary>
		    protected override void WriteChildren(SfIdentityColumnOption node, SerializerContext ctx)
		    {
		        ctx.Write(node: node.Identity);
		        node.Expr.Serialize(ctx);
		        node.OrderOption.Serialize(ctx);
		    }

		    protected override SfIdentityColumnOption CreateObject(SerializerContext ctx)
		    {
		        // Reads identity, expr, then order option, and uses the unvalidated __filler
		        // overload.
		        return new SfIdentityColumnOption(
		            identity: (SqlKeyword)ctx.Read(),
		            expr: Option<SqlParenthesizedExpr>.Read(ctx),
		            orderOption: Option<SqlOrderIdentityOption>.Read(ctx),
		            __filler: 0
		        );
		    }
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfIdentityColumnOption>
		{
		    private BaseBuilder.Member<SqlParenthesizedExpr> expr;
		    private BaseBuilder.Member<SqlOrderIdentityOption> orderOption;

		    /// <summary>
		    /// Copies only the Options that hold a value from the origin; the identity keyword is
		    /// not kept in the builder.
		    /// </summary>
		    public Builder(SfIdentityColumnOption origin = null) : base(origin)
		    {
		        if (origin != null)
		        {
		            if (origin.Expr.HasValue)
		            {
		                expr.Value = origin.Expr.Value;
		            }
		            if (origin.OrderOption.HasValue)
		            {
		                orderOption.Value = origin.OrderOption.Value;
		            }
		        }
		    }

		    public override int TypeId
		    {
		        get { return SfConstants.IdentityColumnOption; }
		    }

		    public SqlParenthesizedExpr Expr
		    {
				get { return expr.Value; }
				set { expr.SetValue(value, this); }
			}
			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
				where TNode : SqlParenthesizedExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{ 
				// Hands the expr member by reference so that GetBuilder can store the child
				// builder in it.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref expr);
			}
			
			public SqlParenthesizedExpr.Builder GetExprBuilder() 
			{ 
				return GetExprBuilder<SqlParenthesizedExpr, SqlParenthesizedExpr.Builder>(factory: SqlParenthesizedExpr.Factory);
			}
			
			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlParenthesizedExpr
			{
			    expr.SetBuilder(builder, this);
			}

			public MemberProxy<SqlParenthesizedExpr> GetExprSlot()
			{
				return CreateMemberProxy(this, b => ref b.expr);
			}
		    public SqlOrderIdentityOption OrderOption
		    {
				get { return orderOption.Value; }
				set { orderOption.SetValue(value, this); }
			}
			public TBuilder GetOrderOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
				where TNode : SqlOrderIdentityOption
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{ 
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref orderOption);
			}
			
			
			public void SetOrderOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlOrderIdentityOption
			{
			    orderOption.SetBuilder(builder, this);
			}

			public MemberProxy<SqlOrderIdentityOption> GetOrderOptionSlot()
			{
				return CreateMemberProxy(this, b => ref b.orderOption);
			}
		    /// <summary>
		    /// With an origin, the node is rebuilt by Copy; without one, a new node is emitted from
		    /// the members and comments. In the second case an ArgumentNullException from SfEmit is
		    /// turned into a missing-member exception.
		    /// </summary>
		    protected override SfIdentityColumnOption BuildImpl()
		    {
		        if (this.Origin != null)
		        {
		            return this.Origin.Copy(
		                expr: Option.New(expr.Builder?.Build() ?? expr.Value),
		                orderOption: Option.New(orderOption.Builder?.Build() ?? orderOption.Value),
		                trackerTokenSource: CopyTrackerToken);
		        }

		        try {
		            return SfEmit.Instance.IdentityColumnOption(
		                expr: expr.Builder?.Build() ?? expr.Value,
		                orderOption: orderOption.Builder?.Build() ?? orderOption.Value,
		                comments: Comments
		            );
		        } catch (ArgumentNullException e) {
		            throw GetMissingMemberException(e);
		        }
		    }
		}
    }
}
