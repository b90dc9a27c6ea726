/*
 * Defines an immutable syntax-tree node that wraps one SQL expression used as a cell assignment
 * element, together with its factory, serializer and builder. Nodes come from validating internal
 * constructors that reject a null expression, or from error-node constructors that carry only a
 * location or raw text. The node shows its one child to the generic tree walker as slot 0, and
 * Copy and Replace rebuild it through OraEmit. The nested Builder collects an expression and
 * either copies an origin node or emits a new one.
 */
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	[ExcludeFromCodeCoverage]
	public class OraCellAssignmentElementExpr : OraCompound, IOraCellAssignmentElement
	{
		/// <summary>
		/// The only child; every location, text or atom constructor leaves it null.
		/// </summary>
		public readonly SqlExpr Expr;
		
		public const string NodeName = "CellAssignmentElementExpr";
		
		private const long uniqueKey = 639276723780653791L;
		
		/// <summary>
		/// MemberValidation runs inside the initializer, before chaining, so a null expr throws
		/// ArgumentNullException naming Expr instead of producing a node with a null child.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraCellAssignmentElementExpr(SqlExpr expr)
			: this(MemberValidation(expr) ? expr : null, 0)
		{
		}
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlExpr expr)
		{
			string __missingMember = null;
			__missingMember = expr == null ? "Expr" : __missingMember;
			if (__missingMember != null)
				throw new ArgumentNullException(__missingMember, "OraCellAssignmentElementExpr must not contain null members.");
			return true;
		}
		
		#pragma warning disable 169,1591
		/// <summary>
		/// Overload that does not validate; the unused int only keeps its signature apart from the
		/// validating constructor, and the serializer passes 0 when reading a node back.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraCellAssignmentElementExpr(SqlExpr expr, int __filler)
			: base(0)
		{
			Expr = expr;
		}
		#pragma warning restore 169,1591
		
		/// <summary>
		/// Validates like the constructor above but keeps the source location; the protected target
		/// takes its parameters in swapped order so the two signatures differ.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraCellAssignmentElementExpr(SqlExpr expr, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(expr) ? expr : null)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected OraCellAssignmentElementExpr(ref LocationInfo locationInfo, SqlExpr expr)
			: base(ref locationInfo, false)
		{
			Expr = expr;
		}
		
		/// <summary>
		/// isError lets a subclass record a location and choose the error flag; Expr is not set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraCellAssignmentElementExpr(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{}
		
		[ExcludeFromCodeCoverage]
		protected internal OraCellAssignmentElementExpr(Sequence<PlainAtom> text)
			: base(text) { }
		
		/// <summary>
		/// Error-node form used by the factory: isError is fixed to true and Expr is never set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraCellAssignmentElementExpr(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {}
		
		[ExcludeFromCodeCoverage]
		protected OraCellAssignmentElementExpr(PlainAtom node)
			: base(node) { }
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.CellAssignmentElementExpr; } }
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is the only child, which matches SlotCount of 1; any other index throws.
			if (index == 0)
				return slot.Fill(Expr);
			throw new ArgumentException("Index out of bounds");
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }
		
		static NodeFactory factory;
		
		/// <summary>
		/// The factory is created on first access and then reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static new Factory<OraCellAssignmentElementExpr, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraCellAssignmentElementExpr, Builder>
		{
			protected override OraCellAssignmentElementExpr CreateErrorNode(ref LocationInfo location)
			{
				return new OraCellAssignmentElementExpr(ref location);
			}
			
			protected override OraCellAssignmentElementExpr CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraCellAssignmentElementExpr(text);
			}
			
			public override Builder CreateBuilder(OraCellAssignmentElementExpr node)
			{
				return new Builder(node);
			}
		}
		
		/// <summary>
		/// A null expr keeps the current child, so Copy() alone yields a node with the same Expr,
		/// and a non-null expr replaces it. The new node is then handed to TrackCopy with the token
		/// source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraCellAssignmentElementExpr Copy(SqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var r_ = OraEmit.Instance.CreateCellAssignmentElementExpr(expr ?? this.Expr);
			TrackCopy(r_, trackerTokenSource);
			return r_;
		}
		
		/// <summary>
		/// Applies the replacer context to the child and rebuilds the node around the result.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateCellAssignmentElementExpr(ctx.Apply(Expr));
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraCellAssignmentElementExpr>
		{
			public override long Key { get { return uniqueKey; } }
			
			/// <summary>
			/// Writes exactly one child, and CreateObject reads that one value back.
			/// </summary>
			protected override void WriteChildren(OraCellAssignmentElementExpr node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Expr);
			}
			
			protected override OraCellAssignmentElementExpr CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Calls the int-filler constructor, which does not run MemberValidation.
				return new OraCellAssignmentElementExpr((SqlExpr) ctx.Read(), 0);
			}
		}
				
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<OraCellAssignmentElementExpr>
		{
			/// <summary>
			/// When editing an existing node, the builder starts from that node's expression; with
			/// no origin, Expr stays unset until it is assigned.
			/// </summary>
			public Builder(OraCellAssignmentElementExpr origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					expr.Value = origin.Expr;
				}
			}
			public override int TypeId { get { return OraConstants.CellAssignmentElementExpr; } }
			
			public SqlExpr Expr
			{
				get { return this.expr.Value; }
				// Null is rejected here, so Expr can only be unset if it was never assigned.
				set { this.expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this); }
			}
			
			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref expr);
			}
			
			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				this.expr.SetBuilder(builder, this);
			}
			
			public MemberProxy<SqlExpr> GetExprSlot()
			{
				// The accessor is static, shared by all builders and created on first use; its
				// lambda returns a reference to the expr field of the builder it is given.
				return CreateMemberProxy(this, exprAccessor ?? (exprAccessor = new MemberAccessor<SqlExpr, Builder>(bld => ref bld.expr)));
			}
			
			private Member<SqlExpr> expr;
			private static MemberAccessor<SqlExpr, Builder> exprAccessor;
		
			/// <summary>
			/// With an origin, the origin is copied using the builder's current value; otherwise a
			/// new node is emitted, and an ArgumentNullException from a missing Expr becomes the
			/// base class's missing-member exception.
			/// </summary>
			protected override OraCellAssignmentElementExpr BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(this.expr.GetValue(), this.CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.CellAssignmentElementExpr(expr.GetValue());
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
			
		}
	}
}
