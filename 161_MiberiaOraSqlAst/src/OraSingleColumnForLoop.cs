/*
 * Defines an immutable syntax-tree node that holds a for keyword, a dimension column name and a
 * single-column value, and it can serve as a cell assignment element. The internal constructors
 * null-check all three members before chaining to protected constructors that store them, while
 * the error constructors build placeholder nodes from a location or from text. Slot access,
 * serialization, Copy and Replace all handle the children in the order For, DimensionColumn,
 * Value. The nested Builder tracks DimensionColumn and Value through BaseBuilder.Member fields
 * that can hold either a node or a nested builder, and BuildImpl either copies an origin node or
 * emits a new one through OraEmit.Instance.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	public class OraSingleColumnForLoop : OraCompound, IOraCellAssignmentElement
	{
		public readonly SqlKeyword For;
		public readonly SqlName DimensionColumn;
		public readonly IOraSingleColumnValue Value;

		public const String NodeName = "SingleColumnForLoop";
		static NodeFactory factory;
		const long uniqueKey = 639276723780682148L;
		[ExcludeFromCodeCoverage]
		internal OraSingleColumnForLoop(SqlKeyword @for, SqlName dimensionColumn, IOraSingleColumnValue value)
			: this(MemberValidation(@for, dimensionColumn, value) ? @for : null, dimensionColumn, value, 0)
		{
		}
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword @for, SqlName dimensionColumn, IOraSingleColumnValue value)
		{
			string err;
			if(@for == null) {
				err = "For";
			} else if(dimensionColumn == null) {
				err = "DimensionColumn";
			} else if(value == null) {
				err = "Value";
			} else {
				return true;
			}
			throw new ArgumentNullException(err, "OraSingleColumnForLoop must not contain null members.");
		}
		/// <summary>
		/// The unused int separates this unvalidated overload from the validating internal
		/// constructor that takes the same three members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraSingleColumnForLoop(SqlKeyword @for, SqlName dimensionColumn, IOraSingleColumnValue value, int __filler)
			: base(0)
		{
			this.For = @for;
			this.DimensionColumn = dimensionColumn;
			this.Value = value;
		}
		/// <summary>
		/// Validates the members first, then stores them with the given location as a non-error
		/// node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraSingleColumnForLoop(SqlKeyword @for, SqlName dimensionColumn, IOraSingleColumnValue value, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@for, dimensionColumn, value) ? @for : null, dimensionColumn, value)
		{
		}
		[ExcludeFromCodeCoverage]
		protected OraSingleColumnForLoop(ref LocationInfo locationInfo, SqlKeyword @for, SqlName dimensionColumn, IOraSingleColumnValue value)
			: base(ref locationInfo, false)
		{
			this.For = @for;
			this.DimensionColumn = dimensionColumn;
			this.Value = value;
		}
		[ExcludeFromCodeCoverage]
		protected OraSingleColumnForLoop(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal OraSingleColumnForLoop(Sequence<PlainAtom> text)
			: base(text)
		{
		}
		/// <summary>
		/// Passes isError as true; NodeFactory uses this constructor for location-based error
		/// nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraSingleColumnForLoop(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected OraSingleColumnForLoop(PlainAtom node)
			: base(node)
		{
		}
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.SingleColumnForLoop;
			}
		}
		/// <summary>
		/// Index 0 is For, 1 is DimensionColumn and 2 is Value, which agrees with SlotCount; any
		/// other index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index) {
				case 0:
					return slot.Fill(For);
				case 1:
					return slot.Fill(DimensionColumn);
				case 2:
					return slot.Fill(Value);
			}
			throw new ArgumentException("Index out of bounds");
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 3;
			}
		}
		[ExcludeFromCodeCoverage]
		public static Factory<OraSingleColumnForLoop, OraSingleColumnForLoop.Builder> Factory
		{
			get
			{
				// The factory is created lazily and reused on later calls.
				return factory ?? (factory = new NodeFactory());
			}
		}
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraSingleColumnForLoop>
		{
			public override long Key { get { return OraSingleColumnForLoop.uniqueKey; } }
			/// <summary>
			/// The write order must mirror the read order in CreateObject, or the children would be
			/// cast to the wrong types.
			/// </summary>
			protected override void WriteChildren(OraSingleColumnForLoop node, SerializerContext ctx)
			{
				ctx.Write(node.For);
				ctx.Write(node.DimensionColumn);
				ctx.Write(node.Value);
			}
			protected override OraSingleColumnForLoop CreateObject(SerializerContext ctx)
			{
				// Deserialization goes through the filler constructor and so bypasses
				// MemberValidation.
				return new OraSingleColumnForLoop((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), (IOraSingleColumnValue)ctx.Read(), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public OraSingleColumnForLoop Copy(SqlName dimensionColumn = null, IOraSingleColumnValue value = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Null arguments fall back to this node's own children through ??, so Copy cannot
			// clear a member; For is always kept.
			var node = OraEmit.Instance.CreateSingleColumnForLoop ( this.For, dimensionColumn ?? this.DimensionColumn, value ?? this.Value);
			this.TrackCopy(node, trackerTokenSource);
			return node;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child, For included, is passed through ctx.Apply before the replacement node
			// is emitted.
			return OraEmit.Instance.CreateSingleColumnForLoop(ctx.Apply(For), ctx.Apply(DimensionColumn), ctx.Apply(Value));
		}
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraSingleColumnForLoop, OraSingleColumnForLoop.Builder>
		{
			protected override OraSingleColumnForLoop CreateErrorNode(ref LocationInfo location)
			{
				return new OraSingleColumnForLoop(ref location);
			}
			protected override OraSingleColumnForLoop CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraSingleColumnForLoop(text);
			}
			public override OraSingleColumnForLoop.Builder CreateBuilder(OraSingleColumnForLoop node)
			{
				return new OraSingleColumnForLoop.Builder(node);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraSingleColumnForLoop>
		{
			/// <summary>
			/// Member wrappers hold either a concrete node or a nested builder for the child; For
			/// is not tracked here.
			/// </summary>
			BaseBuilder.Member<SqlName> dimensionColumn;
			BaseBuilder.Member<IOraSingleColumnValue> value;
			public Builder(OraSingleColumnForLoop origin = null)
				: base(origin)
			{
				// Seeds both members from the origin so that unchanged members carry over when
				// Build copies it.
				if(origin != null) {
					this.dimensionColumn.Value = origin.DimensionColumn;
					this.value.Value = origin.Value;
				}
			}
			public override int TypeId
			{
				get
				{
					return OraConstants.SingleColumnForLoop;
				}
			}
			public SqlName DimensionColumn
			{
				get {
					return this.dimensionColumn.Value;
				}
				set
				{
					// Unlike a builder with an optional origin check, this setter rejects null
					// whether or not an origin exists.
					this.dimensionColumn.SetValue(value ?? throw new ArgumentNullException("value", "DimensionColumn value can't be null."), this);
				}
			}
			/// <summary>
			/// Returns a typed builder for the dimension column, created through the factory and
			/// kept in the member slot passed by ref.
			/// </summary>
			public TBuilder GetDimensionColumnBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)					where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.dimensionColumn);
			}
			/// <summary>
			/// Stores a nested builder in place of a concrete node, and the builder itself is
			/// passed so the member can relate back to it.
			/// </summary>
			public void SetDimensionColumnBuilder<TNode>(IAstBuilder<TNode> builder)					where TNode : SqlName
			{
				this.dimensionColumn.SetBuilder(builder, this);
			}
			/// <summary>
			/// The ref-returning lambda lets the proxy read and write the builder's own
			/// dimensionColumn field rather than a copy of it.
			/// </summary>
			public MemberProxy<SqlName> GetDimensionColumnSlot()
			{
				return CreateMemberProxy(this, (builder) => ref builder.dimensionColumn);
			}
			public IOraSingleColumnValue Value
			{
				get {
					return this.value.Value;
				}
				set
				{
					this.value.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this);
				}
			}
			public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)					where TNode : class, IOraSingleColumnValue where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.value);
			}
			public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)					where TNode : class, IOraSingleColumnValue
			{
				this.value.SetBuilder(builder, this);
			}
			/// <summary>
			/// Same by-reference proxy pattern, applied to the value member.
			/// </summary>
			public MemberProxy<IOraSingleColumnValue> GetValueSlot()
			{
				return CreateMemberProxy(this, (builder) => ref builder.value);
			}
			protected override OraSingleColumnForLoop BuildImpl()
			{
				if(this.Origin != null) {
					// With an origin, each member's GetValue result goes to Copy, where a null
					// result keeps the origin's child.
					return this.Origin.Copy ( this.dimensionColumn.GetValue(), this.value.GetValue(), this.CopyTrackerToken);
				}
				try {
					// Without an origin, the node is emitted from both members and the comments,
					// and a null-member ArgumentNullException is turned into the builder's
					// missing-member exception.
					return OraEmit.Instance.SingleColumnForLoop( dimensionColumn.GetValue(), value.GetValue(), this.Comments);
				} catch(ArgumentNullException exception) {
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
