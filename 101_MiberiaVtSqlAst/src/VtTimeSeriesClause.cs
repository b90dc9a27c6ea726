/*
 * Defines an immutable syntax-tree node for a time-series clause in a select body. It holds a
 * keyword, a column name, an Aas keyword, a literal, an OVER expression and an optional ORDER BY.
 * New nodes come from VtEmit, which Copy, Replace and the nested Builder all call, while the
 * internal constructors reject null required members before storing them. GetSlot exposes the
 * children by position, and the Serializer writes and reads them back in that same order. The six
 * positions must therefore stay aligned across GetSlot, WriteChildren and CreateObject.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast
{
	/// <summary>
	/// Represents a VtTimeSeriesClause node.
	/// </summary>
	public class VtTimeSeriesClause : SqlSelectBodyClause, IVtAst
	{
		/// <summary>
		/// Represents the type of node as a string.
		/// </summary>
		public const string NodeName = @"TimeSeriesClause";

		#region Members

		/// <summary>
		/// MemberValidation requires Timeseries through OverClause to be non-null; OrderBy is an
		/// Option and may be empty.
		/// </summary>
		public readonly VtKeyword Timeseries;

		public readonly SqlName ColumnName;

		public readonly SqlKeyword Aas;

		public readonly SqlLiteral TimeSpect;

		public readonly SqlOverExpression OverClause;

		public readonly Option<SqlOrderBy> OrderBy;

		#endregion

		#region Static Initialization

		/// <summary>
		/// Every constructor reads this field, which ties building an instance to this type's
		/// static initialization of VtLanguageServices.InitToken.
		/// </summary>
		static readonly Nil InitToken = VtLanguageServices.InitToken;

		#endregion

		#region Node Base

		/// <summary>
		/// MemberValidation runs inside the argument list, so a null required member throws before
		/// the storing constructor executes. It returns true, which makes the ternary pass
		/// timeseries through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal VtTimeSeriesClause(VtKeyword timeseries, SqlName columnName, SqlKeyword aas, SqlLiteral timeSpect, SqlOverExpression overClause, Option<SqlOrderBy> orderBy)
			: this(MemberValidation(timeseries, columnName, aas, timeSpect, overClause) ? timeseries : null, columnName, aas, timeSpect, overClause, orderBy, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(VtKeyword timeseries, SqlName columnName, SqlKeyword aas, SqlLiteral timeSpect, SqlOverExpression overClause)
		{
			// Members are checked in declaration order and only the first null is reported. For
			// example, a null aas and a null overClause throw ArgumentNullException naming Aas.
			// OrderBy is not checked because an empty Option is allowed.
			var memberName = timeseries == null
				? nameof(Timeseries)
				: columnName == null
					? nameof(ColumnName)
					: aas == null
						? nameof(Aas)
						: timeSpect == null
							? nameof(TimeSpect)
							: overClause == null
								? nameof(OverClause)
								: null;
			if (memberName != null)
				throw new ArgumentNullException(memberName, "VtTimeSeriesClause must not contain null members.");

			return true;
		}

		/// <summary>
		/// This storing constructor does no validation. The trailing int only selects this
		/// overload, and the serializer passes 0 for it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected VtTimeSeriesClause(VtKeyword timeseries, SqlName columnName, SqlKeyword aas, SqlLiteral timeSpect, SqlOverExpression overClause, Option<SqlOrderBy> orderBy, int __filler)
			: base(0 /*InitSlotCount*/) { _ = InitToken; // protects this constructor from being marked beforefieldinit, DO NOT REMOVE
			Timeseries = timeseries; 
			ColumnName = columnName; 
			Aas = aas; 
			TimeSpect = timeSpect; 
			OverClause = overClause; 
			OrderBy = orderBy; 
		}

		/// <summary>
		/// Runs the same validation as the constructor above, then delegates to the storing
		/// constructor that takes a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal VtTimeSeriesClause(VtKeyword timeseries, SqlName columnName, SqlKeyword aas, SqlLiteral timeSpect, SqlOverExpression overClause, Option<SqlOrderBy> orderBy, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(timeseries, columnName, aas, timeSpect, overClause) ? timeseries : null, columnName, aas, timeSpect, overClause, orderBy) { }

		[ExcludeFromCodeCoverage]
		protected VtTimeSeriesClause(ref LocationInfo locationInfo, VtKeyword timeseries, SqlName columnName, SqlKeyword aas, SqlLiteral timeSpect, SqlOverExpression overClause, Option<SqlOrderBy> orderBy)
			: base(ref locationInfo, false) { _ = InitToken; // protects this constructor from being marked beforefieldinit, DO NOT REMOVE
			Timeseries = timeseries; 
			ColumnName = columnName; 
			Aas = aas; 
			TimeSpect = timeSpect; 
			OverClause = overClause; 
			OrderBy = orderBy; 
		}

		[ExcludeFromCodeCoverage]
		protected VtTimeSeriesClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; } // protects this constructor from being marked beforefieldinit, DO NOT REMOVE

		[ExcludeFromCodeCoverage]
		protected internal VtTimeSeriesClause(Sequence<PlainAtom> text) : base(text) { _ = InitToken; } // protects this constructor from being marked beforefieldinit, DO NOT REMOVE

		/// <summary>
		/// Error-node constructor that NodeFactory.CreateErrorNode(ref LocationInfo) uses. It fixes
		/// isError to true and assigns no members; the Sequence&lt;PlainAtom&gt; overload backs the
		/// other CreateErrorNode.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal VtTimeSeriesClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected VtTimeSeriesClause(PlainAtom node) : base(node) { _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected override int AstType => VtConstants.TimeSeriesClause;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot order 0 to 5 must match SlotCount and the Serializer's write order. Index 5 is
			// filled through the Option itself, so an empty ORDER BY is handled there rather than
			// by slot.Fill.
			switch (index)
			{
				case 0: return slot.Fill(Timeseries);
				case 1: return slot.Fill(ColumnName);
				case 2: return slot.Fill(Aas);
				case 3: return slot.Fill(TimeSpect);
				case 4: return slot.Fill(OverClause);
				case 5: return OrderBy.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 6;
		#endregion

		#region Node Factory

		/// <summary>
		/// Class to create VtTimeSeriesClause ast instances.
		/// </summary>
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<VtTimeSeriesClause, VtTimeSeriesClause.Builder>
		{
			/// <summary>
			/// This method is invoked when create an error node is required.
			/// </summary>
			protected override VtTimeSeriesClause CreateErrorNode(ref LocationInfo location)
			{
				return new VtTimeSeriesClause(ref location);
			}

			/// <summary>
			/// This method is invoked when create an error node is required.
			/// </summary>
			protected override VtTimeSeriesClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new VtTimeSeriesClause(text);
			}

			/// <summary>
			/// Creates a Builder instance containing the initial information of the given node.
			/// </summary>
			public override VtTimeSeriesClause.Builder CreateBuilder(VtTimeSeriesClause node)
			{
				return new VtTimeSeriesClause.Builder(node);
			}
		}

		#endregion

		#region Node Factory Property

		/// <summary>
		/// Created on the first access to Factory and cached for later calls.
		/// </summary>
		static NodeFactory factory;

		/// <summary>
		/// Gets the factory instance to create VtTimeSeriesClause.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<VtTimeSeriesClause, VtTimeSeriesClause.Builder> Factory => factory ?? (factory = new NodeFactory());
		#endregion

		#region Typed Accessors
		/// <summary>
		/// Returns a node with updated members using corresponding parameter values.
		/// </summary>
		/// <remarks>
		/// Just those members receiving a non null value are replaced.
		/// </remarks>
		/// <param name="columnName">Value that will be assigned to member ColumnName.</param>
		/// <param name="timeSpect">Value that will be assigned to member TimeSpect.</param>
		/// <param name="overClause">Value that will be assigned to member OverClause.</param>
		/// <param name="orderBy">Value that will be assigned to member OrderBy.</param>
		/// <param name="trackerTokenSource">Tracker tokens sources that should track the copy operation.</param>
		[ExcludeFromCodeCoverage]
		public VtTimeSeriesClause Copy(SqlName columnName = null, SqlLiteral timeSpect = null, SqlOverExpression overClause = null, Option<SqlOrderBy>? orderBy = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current member, and Timeseries and Aas are always taken
			// from this node. Because orderBy is a nullable Option, passing an empty Option clears
			// ORDER BY while passing null keeps it.
			var result = VtEmit.Instance.CreateTimeSeriesClause(Timeseries, columnName ?? ColumnName, Aas, timeSpect ?? TimeSpect, overClause ?? OverClause, orderBy != null ? orderBy.Value : OrderBy);
			// Hands the new node and the given token source to TrackCopy before returning it.
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		#endregion
		#region Node Recreation

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds the node with every member, including Timeseries, Aas and the optional
			// OrderBy, passed through the replacer context.
			return VtEmit.Instance.CreateTimeSeriesClause(
					ctx.Apply(Timeseries),
					ctx.Apply(ColumnName),
					ctx.Apply(Aas),
					ctx.Apply(TimeSpect),
					ctx.Apply(OverClause),
					ctx.Apply(OrderBy)
				);
		}
		#endregion
		#region Node Language Services

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => VtLanguageServices.Instance;
		#endregion
		#region Node Serializer

		/// <summary>
		/// Exported as an ISerializerDelegate through MEF so that composition can discover this
		/// serializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<VtTimeSeriesClause>
		{
			/// <summary>
			/// Gets a unique key that can be used to identify de node type.
			/// </summary>
			public override long Key => uniqueKey;

			protected override void WriteChildren(VtTimeSeriesClause node, SerializerContext ctx)
			{
				ctx.Write(node.Timeseries);
				ctx.Write(node.ColumnName);
				ctx.Write(node.Aas);
				ctx.Write(node.TimeSpect);
				ctx.Write(node.OverClause);
				node.OrderBy.Serialize(ctx);
			}

			protected override VtTimeSeriesClause CreateObject(SerializerContext ctx)
			{
				// Reads the members in the exact order WriteChildren wrote them. It uses the
				// non-validating constructor, so nulls read from the stream are not rejected here.
				return new VtTimeSeriesClause((VtKeyword)ctx.Read(), (SqlName)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlLiteral)ctx.Read(), (SqlOverExpression)ctx.Read(), Option<SqlOrderBy>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// Serializer.Key returns this value to identify the node type in serialized data.
		/// </summary>
		const long uniqueKey = 639276723730754693L;
		#endregion

		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<VtTimeSeriesClause>
		{
			public Builder(VtTimeSeriesClause origin = null)
				: base(origin)
			{
				// An empty builder leaves every member unset. The builder has no fields for
				// Timeseries or Aas.
				if (origin == null) 
					return;
				columnName.Value = origin.ColumnName;
				timeSpect = origin.TimeSpect;
				overClause.Value = origin.OverClause;
				// orderBy stays unset when the origin has no ORDER BY.
				if (origin.OrderBy.HasValue)
					orderBy.Value = origin.OrderBy.Value;
			}

			public override int TypeId => VtConstants.TimeSeriesClause;

			/// <summary>
			/// The Member wrapper lets ColumnName hold either a node or a nested builder, and the
			/// setter rejects null.
			/// </summary>
			Member<SqlName> columnName;
			public SqlName ColumnName
			{
				get => columnName.Value;
				set => columnName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ColumnName value can't be null."), this);
			}

			#region ColumnName Builder

			/// <summary>
			/// Gets or creates a nested builder for ColumnName through the given factory and keeps
			/// it in the columnName member.
			/// </summary>
			public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref columnName);

			public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
				=> columnName.SetBuilder(builder, this);

			public MemberProxy<SqlName> GetColumnNameSlot() => CreateMemberProxy(this, r => ref r.columnName);

			#endregion

			/// <summary>
			/// TimeSpect is a plain field rather than a Member, so it has no sub-builder or slot
			/// proxy.
			/// </summary>
			SqlLiteral timeSpect;
			public SqlLiteral TimeSpect
			{
				get => timeSpect;
				set
				{
					// Null is accepted only when editing an origin, and Copy then keeps the
					// origin's literal. For example, a builder over node N with TimeSpect set to
					// null builds a copy whose TimeSpect is N.TimeSpect.
					if (Origin == null && value == null)
						throw new ArgumentNullException(nameof(value), "TimeSpect value can't be null.");
					timeSpect = value;
					SetModified();
				}
			}

			Member<SqlOverExpression> overClause;
			public SqlOverExpression OverClause
			{
				get => overClause.Value;
				set => overClause.SetValue(value ?? throw new ArgumentNullException(nameof(value), "OverClause value can't be null."), this);
			}

			#region OverClause Builder

			public TBuilder GetOverClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlOverExpression where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> ((IBaseBuilder)this).GetBuilder<SqlOverExpression, TNode, TBuilder>(factory, ref overClause);

			public void SetOverClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlOverExpression
				=> overClause.SetBuilder(builder, this);

			public MemberProxy<SqlOverExpression> GetOverClauseSlot() => CreateMemberProxy(this, r => ref r.overClause);

			#endregion

			Member<SqlOrderBy> orderBy;
			public SqlOrderBy OrderBy
			{
				get => orderBy.Value;
				// Unlike the other setters, this one accepts null because ORDER BY is optional.
				set => orderBy.SetValue(value, this);
			}

			#region OrderBy Builder

			public TBuilder GetOrderByBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlOrderBy where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> ((IBaseBuilder)this).GetBuilder<SqlOrderBy, TNode, TBuilder>(factory, ref orderBy);

			/// <summary>
			/// Convenience overload that uses SqlOrderBy.Factory to create the nested builder.
			/// </summary>
			public SqlOrderBy.Builder GetOrderByBuilder()
				=> GetOrderByBuilder(SqlOrderBy.Factory);

			public void SetOrderByBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlOrderBy
				=> orderBy.SetBuilder(builder, this);

			public MemberProxy<SqlOrderBy> GetOrderBySlot() => CreateMemberProxy(this, r => ref r.orderBy);

			#endregion

			protected override VtTimeSeriesClause BuildImpl()
			{
				// With an origin, changes are applied through Copy, so Timeseries and Aas come
				// from the origin. A pending OrderBy builder is built and takes precedence over a
				// value set directly.
				if (Origin != null)
					return Origin.Copy(
					columnName.GetValue(),
					timeSpect,
					overClause.GetValue(),
					Option.New<SqlOrderBy>(orderBy.Builder?.Build() ?? orderBy.Value),
					CopyTrackerToken
				);
				// Without an origin, any ArgumentNullException raised while building is turned
				// into the builder's missing-member exception.
				try
				{
					return VtEmit.Instance.TimeSeriesClause(
						columnName.GetValue(),
						timeSpect,
						overClause.GetValue(),
						orderBy.Builder?.Build() ?? orderBy.Value,
						Comments
					);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}

		#endregion
	}
}
