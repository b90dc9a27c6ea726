using Miberia.SnowFlake.Sql.Ast;

using Zenletia.Common.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.SnowFlake.Sql.Ast;

	public partial class SfDcmWhere : SfCompound
{
	/// <summary>
	/// Name of this node.
	/// </summary>
	public const string NodeName = "DcmWhere";
	
	/// <summary>
	/// Builds a <see cref="SfDcmWhere"/> node.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class Builder : Zenletia.Common.AST.CompoundBuilder<SfDcmWhere>
	{
		/// <summary>
		/// Initializes a new instance of the <c>Builder</c> class copying the
		/// of another <see cref="SfDcmWhere"/> node.
		/// </summary>
		/// <param name="origin">Compound object this builder is based on.</param>
		public Builder(SfDcmWhere origin = null)
			: base(origin)
		{
			if (origin != null)
			{
				// Assigns the member directly, so the Expr setter's null check does not apply to
				// the origin's value.
				expr.Value = origin.Expr;
			}
		}
	
		/// <inheritdoc/>
		public override int TypeId
		{
			get
			{
				return SfConstants.DcmWhere;
			}
		}
		
		private Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlExpr> expr;
		/// <summary>
		/// Gets or sets the <see cref="Expr"/> member of <see cref="SfDcmWhere"/> that this builder represents.
		/// </summary>
		/// <value>
		/// <see cref="Expr"/> member of <see cref="SfDcmWhere"/> that this builder represents.
		/// </value>
		public SqlExpr Expr
		{
			get 
			{
				return expr.Value;
			}
			set 
			{
				// Null is rejected even when the builder has an origin. Use the builder or slot
				// members to replace the expression instead.
				expr.SetValue(
					value ?? throw new ArgumentNullException("value", "Expr value can't be null."), 
					this
				);
			}
		}
		public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : SqlExpr
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return GetBuilder(factory, ref expr);
		}
		
		public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : SqlExpr
		{
			expr.SetBuilder(builder, this);
		}

		/// <example>
		/// This method allows for <b>fluents APIs</b> as it returns the new value of the member
		/// that it is changing. E.g.
		/// <code>
		/// myOtherContainer.Value = myContainer.GetExprSlot().MoveFirstChildToParent().Value;
		/// </code>
		/// </example>
		public Zenletia.Common.AST.MemberProxy
		<
			global::Miberia.AnsiSql.AST.SqlExpr
		> 
		GetExprSlot()
		{
			// The proxy accesses the expr field by reference, so edits through it land in this
			// builder.
			return CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.expr);
		}
		
		/// <inheritdoc/>
		protected override SfDcmWhere BuildImpl()
		{
			if (Origin != null)
			{
				// The Where keyword always comes from the origin; only the expression can change.
				return Origin.Copy(
					expr.GetValue() 
					, CopyTrackerToken
				);
			}

			try
			{
				// A null expression surfaces as a missing-member error rather than a raw
				// ArgumentNullException.
				return SfEmit.Instance.DcmWhere(
					expr.GetValue() 
					, Comments
				);
			}
			catch (ArgumentNullException ex)
			{
				throw GetMissingMemberException(ex);
			}
		}
	}
	
	/// <summary>
	/// Provides methods and properties that build and factories to construct a <see cref="SfDcmWhere"/> node.
	/// </summary>
	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<SfDcmWhere, Builder>
	{
		protected override SfDcmWhere CreateErrorNode(ref LocationInfo location)
		{
			return new SfDcmWhere(ref location);
		}

		protected override SfDcmWhere CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new SfDcmWhere(text);
		}
		
		public override Builder CreateBuilder(SfDcmWhere node)
		{
			return new Builder(node);
		}
	}

	/// <summary>
	/// Represents the singleton instance used to construct a <see cref="SfDcmWhere"/> node.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public static Factory<SfDcmWhere, Builder> Factory 
	{
		get
		{
			return factory ?? (factory = new NodeFactory());
		}
	}
	private static NodeFactory factory;

	/// <summary>
	/// Validation runs before chaining; it throws on any null, otherwise passes where through
	/// unchanged.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SfDcmWhere (
		SqlKeyword where, 
		SqlExpr expr
		) 
		: this 
		(
			MemberValidation
			(
				where, 
				expr
			)
			? where 
			: null,
			expr,
			0
		)
	{
	}

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation
	(
		SqlKeyword where, 
		SqlExpr expr
	) 
	{
		// Checked in declaration order: Where, then Expr.
		string message 
			// IMPORTANT: update with the member name when adding new params!
			= where == null ? "Where" 
			: expr == null ? "Expr" 

			: null;
		if (message != null)
		{
			throw new ArgumentNullException(message, "SfDcmWhere must not contain null members.");
		}
		return true;
	}
	
	/// <summary>
	/// The filler selects this overload; it does no validation, and the serializer relies on that.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected SfDcmWhere
	(
		SqlKeyword where, 
		SqlExpr expr,
		int __filler
		)
		: base(0)
	{
		this.Where = where;
		this.Expr = expr;
	}

	[ExcludeFromCodeCoverage]
	internal SfDcmWhere (
		SqlKeyword where, 
		SqlExpr expr, 
		ref LocationInfo locationInfo
		) 
		: this 
		(
			ref locationInfo, 
			MemberValidation
			(
				where, 
				expr
			)
			? where 
			: null,
			expr
		)
	{
	} 

	[ExcludeFromCodeCoverage]
	protected SfDcmWhere
	(
		ref LocationInfo locationInfo, 
		SqlKeyword where, 
		SqlExpr expr
		) 
		: base(ref locationInfo, false)
	{
		this.Where = where;
		this.Expr = expr;
	}

    [ExcludeFromCodeCoverage]
	protected SfDcmWhere(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal SfDcmWhere(Sequence<PlainAtom> text) : base(text)
	{
	}

    [ExcludeFromCodeCoverage]
	protected internal SfDcmWhere(ref LocationInfo locationInfo) : base(ref locationInfo, true)
	{
	}

    [ExcludeFromCodeCoverage]
	protected SfDcmWhere(PlainAtom node) : base(node)
	{
	}

	/// <inheritdoc/>
	[ExcludeFromCodeCoverage]
	protected override int AstType
	{
		get
		{
			return SfConstants.DcmWhere;
		}
	}

	/// <summary>
	/// Represents a where node.
	/// </summary>
	public readonly 
	SqlKeyword 
	Where;

	/// <summary>
	/// Represents a expr node.
	/// </summary>
	public readonly 
	SqlExpr 
	Expr;
	/// <inheritdoc/>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		switch (index)
		{
			// Keyword first, then the condition. Must agree with SlotCount and with the serializer
			// order.
			case 0: return slot.Fill(Where); 
			case 1: return slot.Fill(Expr); 

			default: throw new ArgumentException("Index out of bounds");
		}
	}

	/// <inheritdoc/>
	[ExcludeFromCodeCoverage]
	protected override int SlotCount
	{
		get
		{
			return 2;
		}
	}

	/// <summary>
	/// Creates a new node replacing some of the children of this one.
	/// </summary>
	/// <remarks>If a parameter is null, the current value should be kept.</remarks>
	/// <returns>A new copy of the current node.</returns>
	[ExcludeFromCodeCoverage]
	public SfDcmWhere Copy(
		  SqlExpr expr = null
		, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
	)
	{
		// The keyword token is reused; a null expr keeps the current condition.
		var result = SfEmit.Instance.CreateDcmWhere(
			Where,  
			expr ?? this.Expr
		);
		
		TrackCopy(result, trackerTokenSource);
		return result;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		return SfEmit.Instance.CreateDcmWhere(
			ctx.Apply
			<SqlKeyword>(
				Where
			),
			ctx.Apply
			<SqlExpr>(
				Expr
			)
		);
	}

	private const long uniqueKey = 639300328274257512L;

	[Export(typeof(ISerializerDelegate))]
	[ExcludeFromCodeCoverage]
	internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SfDcmWhere>
	{
		public override long Key
		{
			get { return SfDcmWhere.uniqueKey; }
		}

		protected override void WriteChildren(SfDcmWhere node, SerializerContext ctx)
		{
			ctx.Write(node.Where);
			// The explicit type argument writes the child as a SqlExpr. CreateObject reads it back
			// in the same position.
			ctx.Write<SqlExpr>(node.Expr);

		}

		protected override SfDcmWhere CreateObject(SerializerContext ctx)
		{
			// Reads in the same order as WriteChildren; the filler constructor skips null checks.
			return new SfDcmWhere(
				(SqlKeyword)ctx.Read(),
				(SqlExpr)ctx.Read(),
				0
			);
		}
	}

}
