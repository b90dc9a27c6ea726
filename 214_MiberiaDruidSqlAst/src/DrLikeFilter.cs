/*
 * Represents a LIKE filter node with a required dimension expression, a required pattern
 * expression and an optional escape expression. Public constructors check the two required members
 * and then chain to protected constructors that only assign fields; the error-node and serializer
 * paths skip that check. GetSlot exposes the members by position, Copy and Replace rebuild the
 * node through DrEmit, and the Serializer writes and reads the members in one fixed order. The
 * nested Builder gathers members one by one, or as child builders, and BuildImpl either copies its
 * Origin or asks DrEmit for a fresh node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Ast = Miberia.Druid.Sql.Ast;
using Tools = Zenletia.Common.Tools;
namespace Miberia.Druid.Sql.Ast
{
	/// <summary>
	/// Slot order is Dimension, Pattern, Escape, which is not the order the fields are declared in;
	/// GetSlot, the Serializer and Replace all follow the slot order.
	/// </summary>
	public class DrLikeFilter : DrFilter
	{
		public const String NodeName = "LikeFilter";
		private static NodeFactory factory;
		#region Unique Key
		/// <summary>
		/// Returned as the Serializer's Key.
		/// </summary>
		private const long uniqueKey = 639278033880063972L;
		#endregion
		#region Slots
		public readonly global::Miberia.AnsiSql.AST.SqlExpr Dimension;		// Compound (pos. 0)
		public readonly global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlExpr> Escape;		// Compound (pos. 2)
		public readonly global::Miberia.AnsiSql.AST.SqlExpr Pattern;		// Compound (pos. 1)
		#endregion
		#region Constructors
		/// <summary>
		/// Throws ArgumentNullException when dimension or pattern is null; escape is a value-type
		/// Option and needs no check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal DrLikeFilter(global::Miberia.AnsiSql.AST.SqlExpr dimension, global::Miberia.AnsiSql.AST.SqlExpr pattern, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlExpr> escape)
		    : this(MemberValidation(dimension, pattern) ? dimension : null, pattern, escape, 0)
		{
		}
		/// <summary>
		/// Returns true or throws. It is called inside the constructor initializer because no
		/// statement can run before the chained this(...) call.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlExpr dimension, global::Miberia.AnsiSql.AST.SqlExpr pattern)
		{
		    // When both are null, Dimension is checked first, so the exception's parameter name is
		    // "Dimension".
		    string name = dimension == null ? "Dimension" : pattern == null ? "Pattern" : null;
		    if (name != null)
		    {
		         throw new ArgumentNullException(name, "DrLikeFilter must not contain null members.");
		    }
		    return true;
		}
		/// <summary>
		/// Assigns the fields with no null check. CreateObject uses it, so a deserialized node is
		/// not validated.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected DrLikeFilter(global::Miberia.AnsiSql.AST.SqlExpr dimension, global::Miberia.AnsiSql.AST.SqlExpr pattern, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlExpr> escape, int __filler)
		    : base(0)
		{
			Dimension = dimension;
			Pattern = pattern;
			Escape = escape;
		}
		/// <summary>
		/// Same validation as the location-free overload, but the node keeps its source location
		/// and is not marked as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal DrLikeFilter(
		    global::Miberia.AnsiSql.AST.SqlExpr dimension, global::Miberia.AnsiSql.AST.SqlExpr pattern, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlExpr> escape, 
		    ref global::Zenletia.Common.AST.LocationInfo locationInfo
		)
		    : this(ref locationInfo, MemberValidation(dimension, pattern) ? dimension : null, pattern, escape)
		{
		}
		[ExcludeFromCodeCoverage]
		protected DrLikeFilter(
		    ref global::Zenletia.Common.AST.LocationInfo locationInfo, 
		    global::Miberia.AnsiSql.AST.SqlExpr dimension, global::Miberia.AnsiSql.AST.SqlExpr pattern, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlExpr> escape
		)
			: base(ref locationInfo, false)
		{
			Dimension = dimension;
			Pattern = pattern;
			Escape = escape;
		}
		/// <summary>
		/// The error constructors below leave Dimension and Pattern null and Escape as
		/// default(Option), so code that reads slots must allow for that on error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected DrLikeFilter(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal DrLikeFilter(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
			: base(text)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal DrLikeFilter(ref global::Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected DrLikeFilter(global::Zenletia.Common.AST.PlainAtom node)
			: base(node)
		{
		}
		#endregion
		#region Properties
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return DrConstants.LikeFilter; }
		}
		/// <summary>
		/// Index 0 is Dimension, 1 is Pattern and 2 is Escape. Any other index throws, so index
		/// must be below SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
		{
		    switch (index)
		    {
		    case 0:
		        return slot.Fill(Dimension);
		    case 1:
		        return slot.Fill(Pattern);
		    case 2:
		        // Escape fills the slot itself, because it is an Option that may hold no
		        // expression.
		        return Escape.Fill(ref slot);
		    default:
		        throw new ArgumentException("Index out of bounds");
		    }
		}
		/// <summary>
		/// Must equal the number of cases that GetSlot handles.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 3; }
		}
		/// <summary>
		/// Created on first access and reused afterwards.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static global::Zenletia.Common.AST.Factory<DrLikeFilter, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		#endregion
		#region Methods
		/// <summary>
		/// A null dimension or pattern, or an escape with no HasValue, keeps the current member, so
		/// a null argument cannot clear anything. For example, Copy(pattern: p) keeps Dimension and
		/// Escape and swaps in p.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public DrLikeFilter Copy(global::Miberia.AnsiSql.AST.SqlExpr dimension = null, global::Miberia.AnsiSql.AST.SqlExpr pattern = null, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlExpr>? escape = default, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			DrLikeFilter newObject;
		    // The escape parameter is a nullable Option. Its default null means "unchanged", which
		    // is not the same as passing an empty Option.
		    newObject = DrEmit.Instance.CreateLikeFilter(dimension ?? Dimension, pattern ?? Pattern, escape.HasValue ? escape.Value : Escape);
		    TrackCopy(newObject, trackerTokenSource);
		    return newObject;
		}
		/// <summary>
		/// Applies the replacer context to each child in slot order and builds a new node from the
		/// results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
		{
		    return DrEmit.Instance.CreateLikeFilter(ctx.Apply(Dimension), ctx.Apply(Pattern), ctx.Apply(Escape));
		}
		#endregion
		#region NodeFactory
		/// <summary>
		/// Error nodes come from either a location or the raw atom text, and builders are seeded
		/// from an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		class NodeFactory : global::Zenletia.Common.AST.Factory<DrLikeFilter, Builder>
		{
			protected override DrLikeFilter CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
			{
			    return new DrLikeFilter(ref location);
			}
			protected override DrLikeFilter CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
			{
			    return new DrLikeFilter(text);
			}
			public override Builder CreateBuilder(DrLikeFilter node)
			{
			    return new Builder(node);
			}
		}
		#endregion
		#region Serializer
		[ExcludeFromCodeCoverage]
		[Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<DrLikeFilter>
		{
			public override long Key
			{
			    get { return uniqueKey; }
			}
			/// <summary>
			/// The write order here must match the read order in CreateObject; swapping them would
			/// pass the pattern as the dimension.
			/// </summary>
			protected override void WriteChildren(DrLikeFilter node, global::Zenletia.Common.Serialization.SerializerContext ctx)
			{
			    ctx.Write(node.Dimension);
			    ctx.Write(node.Pattern);
			    node.Escape.Serialize(ctx);
			}
			protected override DrLikeFilter CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
			{
			    // C# evaluates arguments left to right, so the three reads run in the same order
			    // as WriteChildren.
			    return new DrLikeFilter((global::Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlExpr>.Read(ctx), 0);
			}
		}
		#endregion
		#region Builder
		/// <summary>
		/// Holds each member either as a value or as a child builder; BuildImpl resolves them when
		/// it builds the node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : global::Zenletia.Common.AST.CompoundBuilder<DrLikeFilter>
		{
			private global::Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlExpr> dimension;
			private global::Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlExpr> pattern;
			private global::Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlExpr> escape;
			#region Constructor
			public Builder(DrLikeFilter origin = null) : base(origin)
			{
			    if (origin != null)
			    {
			        dimension.Value = origin.Dimension;
			        pattern.Value = origin.Pattern;
			        // The escape member is only set when the origin has one, so a missing escape
			        // stays unset in the builder.
			        if (origin.Escape.HasValue) escape.Value = origin.Escape.Value;
			    }
			}
			#endregion
			#region Properties
			public override int TypeId { get { return DrConstants.LikeFilter; } }
			#region Dimension
			public global::Miberia.AnsiSql.AST.SqlExpr Dimension
			{
			    get
			    {
			        return this.dimension.Value;
			    }
			    set
			    {
			        // A null value is rejected here before the member is changed.
			        this.dimension.SetValue(value ?? throw new ArgumentNullException("value", "Dimension value can't be null."), this);
			    }
			}
			public TBuilder GetDimensionBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlExpr where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
			{
			    return GetBuilder<global::Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref dimension);
			}
			public void SetDimensionBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlExpr
			{
			    this.dimension.SetBuilder(builder, this);
			}
			public global::Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlExpr>
			       GetDimensionSlot()
			{
			    return CreateMemberProxy(this, (b) => ref b.dimension);
			}
			#endregion
			#region Pattern
			public global::Miberia.AnsiSql.AST.SqlExpr Pattern
			{
			    get
			    {
			        return this.pattern.Value;
			    }
			    set
			    {
			        this.pattern.SetValue(value ?? throw new ArgumentNullException("value", "Pattern value can't be null."), this);
			    }
			}
			public TBuilder GetPatternBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlExpr where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
			{
			    return GetBuilder<global::Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref pattern);
			}
			public void SetPatternBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlExpr
			{
			    this.pattern.SetBuilder(builder, this);
			}
			public global::Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlExpr>
			       GetPatternSlot()
			{
			    return CreateMemberProxy(this, (b) => ref b.pattern);
			}
			#endregion
			#region Escape
			public global::Miberia.AnsiSql.AST.SqlExpr Escape
			{
			    get
			    {
			        return this.escape.Value;
			    }
			    set
			    {
			        // Unlike Dimension and Pattern, null is accepted here, because Escape is
			        // optional.
			        this.escape.SetValue(value, this);
			    }
			}
			public TBuilder GetEscapeBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlExpr where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
			{
			    return GetBuilder<global::Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref escape);
			}
			public void SetEscapeBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlExpr
			{
			    this.escape.SetBuilder(builder, this);
			}
			public global::Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlExpr>
			       GetEscapeSlot()
			{
			    return CreateMemberProxy(this, (b) => ref b.escape);
			}
			#endregion
			#endregion
			#region Methods
			/// <summary>
			/// Uses Copy when the builder started from an existing node, and otherwise emits a new
			/// node.
			/// </summary>
			protected override DrLikeFilter BuildImpl()
			{
			    if (Origin != null)
			    {
			        // A child builder for escape takes priority over a plain value. Because the
			        // escape argument is always supplied, the origin's Escape is always replaced
			        // by the builder's current escape, even when none was set.
			        return this.Origin.Copy(dimension.GetValue(), pattern.GetValue(), (global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlExpr>?)global::Zenletia.Common.AST.Option.New<global::Miberia.AnsiSql.AST.SqlExpr>(escape.Builder?.Build() ?? escape.Value), CopyTrackerToken);
			    }
			    try
			    {
			        return DrEmit.Instance.LikeFilter(dimension.GetValue(), pattern.GetValue(), escape.Builder?.Build() ?? escape.Value);
			    }
			    catch (ArgumentNullException arg)
			    {
			        // An ArgumentNullException from a missing member is turned into the builder's
			        // missing-member exception.
			        throw GetMissingMemberException(arg);
			    }
			}
			#endregion
		}
		#endregion
	}
}
