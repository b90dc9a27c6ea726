using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;
using Miberia.RS;

namespace Miberia.RS.Sql.Ast
{
	#region Node Class

	/// <summary>
	/// Syntax tree node for the FOR part of a pivot clause, holding the FOR keyword and the pivot
	/// column. Instances are immutable; changes go through Copy, Replace or the Builder.
	/// </summary>
	[SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1201:Elements should appear in the correct order", Justification = "Generated code")]
	[SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1124:Do not use regions", Justification = "Generated code")]
	public class RSPivotingForClause : RSCompound, IRSAst
	{
		#region Members

		///<summary>Returns the For member</summary>
		public readonly Miberia.AnsiSql.AST.SqlKeyword For;

		///<summary>Returns the Column member</summary>
		public readonly Miberia.AnsiSql.AST.SqlName Column;

		///<summary>Name of the syntax tree node</summary>
		public const string NodeName = "PivotingForClause";

		#endregion

		#region Construction

		/// <summary>
		/// Constructor for class <see cref="RSPivotingForClause"/> instances
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSPivotingForClause(Miberia.AnsiSql.AST.SqlKeyword @for, Miberia.AnsiSql.AST.SqlName column)
			: this(MemberValidation(@for, column) ? @for : null, column, 0)
		{ }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword @for, Miberia.AnsiSql.AST.SqlName column)
		{
			// Only the first null member is reported, checked in declaration order; For is checked
			// before Column.
			string invalidValue = @for is null ? "For" : column is null ? "Column" : null;
			if (invalidValue != null) throw new System.ArgumentNullException(invalidValue, $"{nameof(RSPivotingForClause)} must not contain null members.");
			return true;
		}

		/// <summary>
		/// Constructor for class <see cref="RSPivotingForClause"/> instances
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected RSPivotingForClause(Miberia.AnsiSql.AST.SqlKeyword @for, Miberia.AnsiSql.AST.SqlName column, int __filler)
			: base(0)
		{
			// No null check on this path, because the serializer and the validating constructors
			// call it directly.
			this.For = @for;
			this.Column = column;
		}

		/// <summary>
		/// Constructor for class <see cref="RSPivotingForClause"/> instances
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSPivotingForClause(Miberia.AnsiSql.AST.SqlKeyword @for, Miberia.AnsiSql.AST.SqlName column, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@for, column) ? @for : null, column)
		{ }

		/// <summary>
		/// Constructor for class <see cref="RSPivotingForClause"/> instances
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected RSPivotingForClause(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword @for, Miberia.AnsiSql.AST.SqlName column)
			: base(ref locationInfo, false)
		{
			this.For = @for;
			this.Column = column;
		}

		/// <summary>
		/// Constructor for class <see cref="RSPivotingForClause"/> instances
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected RSPivotingForClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ }

		/// <summary>
		/// Constructor for class <see cref="RSPivotingForClause"/> instances
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal RSPivotingForClause(Sequence<PlainAtom> text)
			: base(text)
		{ }

		/// <summary>
		/// Constructor for class <see cref="RSPivotingForClause"/> instances
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal RSPivotingForClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }

		/// <summary>
		/// Constructor for class <see cref="RSPivotingForClause"/> instances
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected RSPivotingForClause(PlainAtom node)
			: base(node)
		{ }

		#endregion

		#region Infrastructure for AST

		///<summary>Gets a unique identifier for the syntax tree node <see cref = "RSPivotingForClause" /></summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return RSConstants.PivotingForClause; } }

		/// <summary>
		/// Slot order must match the member order used by WriteChildren and CreateObject, with For
		/// first and Column second.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.For);
				case 1: return slot.Fill(this.Column);
				// SlotCount is 2, so any index outside 0 and 1 is a caller error.
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		///<summary>Gets the number of non null fields of the tree node.</summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		#endregion

		#region Node Factory

		/// <summary>
		/// The factory is created lazily without locking. A race can create two factories, which
		/// only matters if factory identity is relied on.
		/// </summary>
		private static NodeFactory factory;

		///<summary>Gets a factory that allows creating syntax tree nodes for the target language.</summary>
		[ExcludeFromCodeCoverage]
		public static Factory<RSPivotingForClause, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// Error nodes built here skip member validation, so For and Column may be null on them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<RSPivotingForClause, Builder>
		{
			protected override RSPivotingForClause CreateErrorNode(ref LocationInfo location)
			{
				return new RSPivotingForClause(ref location);
			}

			protected override RSPivotingForClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new RSPivotingForClause(text);
			}

			public override Builder CreateBuilder(RSPivotingForClause node)
			{
				return new Builder(node);
			}
		}

		#endregion

		#region Copy Imp
		/// <summary>
		/// Virtual Constructor
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSPivotingForClause Copy(Miberia.AnsiSql.AST.SqlName column = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The FOR keyword is always reused from this node. Only the column can be replaced,
			// and a null argument keeps the current column.
			var copy = RSEmit.Instance.CreatePivotingForClause(For, column ?? this.Column);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		#endregion

		#region Replace

		/// <summary>
		/// Every member passes through the replacer context, so any child, including the keyword,
		/// can be swapped.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return RSEmit.Instance.CreatePivotingForClause(ctx.Apply(this.For), ctx.Apply(this.Column));
		}
		#endregion

		#region Serialization

		/// <summary>
		/// This key identifies the node type in serialized data. Changing it breaks reading data
		/// already written.
		/// </summary>
		private const long uniqueKey = 639276723832925389L;

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate, so it is discovered by composition and
		/// not registered by hand.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<RSPivotingForClause>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(RSPivotingForClause node, SerializerContext ctx)
			{
				ctx.Write(node.For);
				ctx.Write(node.Column);
			}

			/// <summary>
			/// Here an instance of <see cref="RSPivotingForClause"/> is created after reading all children
			/// </summary>
			protected override RSPivotingForClause CreateObject(SerializerContext ctx)
			{
				// Reads must follow the same order as WriteChildren. The filler overload skips the
				// null check, so malformed input yields null members instead of throwing here.
				return new RSPivotingForClause((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlName)ctx.Read(), 0);
			}
		}
		#endregion

		#region Builder

		/// <summary>
		/// Provides a convenient way to create <see cref="RSPivotingForClause"/> instances
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<RSPivotingForClause>
		{
			#region Members

			/// <summary>
			/// The builder tracks only Column. The FOR keyword is not editable and is taken from
			/// the origin or supplied by RSEmit.
			/// </summary>
			private Member<Miberia.AnsiSql.AST.SqlName> column;

			#endregion

			#region Constructors

			/// <summary>
			/// Implements the pattern MakeMutable to create the object <see cref="RSPivotingForClause"/>
			/// </summary>
			public Builder(RSPivotingForClause origin = null)
				: base(origin)
			{
				// Without an origin, Column stays unset until assigned, and BuildImpl then reports
				// it as a missing member.
				if (origin != null)
				{
					this.column.Value = origin.Column;
				}
			}
			#endregion

			#region Infrastructure helper methods

			/// <inheritdoc/>
			public override int TypeId { get { return RSConstants.PivotingForClause; } }
			#endregion

			#region Members Proxy properties

			///<summary>Gets a value for the member Column</summary>
			public Miberia.AnsiSql.AST.SqlName Column
			{
				get { return this.column.Value; }
				// Null is rejected when set, so an unset column is the only way to reach a
				// missing-member error.
				set { this.column.SetValue(value is null ? throw new System.ArgumentNullException(nameof(value), "Column value can't be null.") : value, this); }
			}

			/// <summary>
			/// Gets the builder for the member <see cref="RSPivotingForClause.Column"/>
			/// </summary>
			public TBuilder GetColumnBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Miberia.AnsiSql.AST.SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> ((IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref this.column);

			/// <summary>
			/// Sets a builder for the member <see cref="RSPivotingForClause.Column"/>
			/// </summary>
			public void SetColumnBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : Miberia.AnsiSql.AST.SqlName
				=> this.column.SetBuilder(builder, this);

			/// <summary>
			/// Gets the proxy of the member <see cref="RSPivotingForClause.Column"/>
			/// </summary>
			public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetColumnSlot()
				=> CreateMemberProxy(this, static builder => ref builder.column);
			#endregion

			#region Create imp

			/// <inheritdoc/>
			protected override RSPivotingForClause BuildImpl()
			{
				// With an origin, building copies it, keeping its keyword and tracking the copy
				// through the builder's token.
				if (this.Origin != null)
				{
					return this.Origin.Copy(
						column.GetValue(),
						this.CopyTrackerToken);
				}
				try
				{
					return RSEmit.Instance.PivotingForClause(
						column.GetValue(),
						this.Comments);
				}
				catch (System.ArgumentNullException e)
				{
					// Turns the null-member exception from RSEmit into the builder's
					// missing-member error.
					throw this.GetMissingMemberException(e);
				}
			}
			#endregion
		}
		#endregion
	}
	#endregion
}
