/*
 * An immutable syntax-tree node that pairs two SqlName children, a column name and a pointer. Its
 * internal constructors reject null members, while the protected constructors build error nodes
 * from a location or raw text. The node exposes its children as slots 0 and 1, is copied or
 * rewritten through TSqlEmit, and round-trips through a serializer. A mutable Builder holds each
 * member separately and, when built, either copies an origin node or creates a new one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
	public class TSqlColumnPointer: TSqlCompound
	{
		public readonly SqlName ColumnName;
		public readonly SqlName Pointer;
		public const string NodeName = "ColumnPointer";
		/// <summary>
		/// Created on first read of Factory and reused afterwards.
		/// </summary>
		static NodeFactory factory;
		/// <summary>
		/// Identifies this node type to the serializer through Serializer.Key.
		/// </summary>
		const long uniqueKey = 639276723842459213L;
		
		/// <summary>
		/// MemberValidation either throws or returns true, so the conditional always passes
		/// columnName through unchanged; the trailing 0 selects the storing constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlColumnPointer(SqlName columnName, SqlName pointer) :
			this(MemberValidation(columnName, pointer)? columnName : null, pointer, 0)
		{}

#region Constructors
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlName columnName, SqlName pointer)
		{
			// ColumnName is checked first, so when both members are null the exception names
			// ColumnName.
			string name = columnName == null? "ColumnName": 
				pointer == null? "Pointer": null;
			if (name != null)
				throw new ArgumentNullException(name, "TSqlColumnPointer must not contain null members.");
			return true;
		}

		/// <summary>
		/// Stores the members without checking them; the unused int only separates this signature
		/// from the validating one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlColumnPointer(SqlName columnName, SqlName pointer, int __filler):
			base(0)
		{
			ColumnName = columnName;
			Pointer = pointer;

		}

		/// <summary>
		/// Validates like the two-argument overload, then records the source location with isError
		/// false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlColumnPointer(SqlName columnName, SqlName pointer, ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(columnName, pointer)? columnName : null, pointer)
		{}

		[ExcludeFromCodeCoverage]
		protected TSqlColumnPointer(ref LocationInfo locationInfo, SqlName columnName, SqlName pointer):
			base(ref locationInfo, false)
		{
			ColumnName = columnName;
			Pointer = pointer;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlColumnPointer(ref LocationInfo locationInfo, bool isError):
			base(ref locationInfo, isError)
		{}

		[ExcludeFromCodeCoverage]
		protected internal TSqlColumnPointer(Sequence<PlainAtom> text):
			base(text)
		{}

		/// <summary>
		/// Error node at a location: isError is true and both members stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlColumnPointer(ref LocationInfo locationInfo):
			base(ref locationInfo, true)
		{}

		[ExcludeFromCodeCoverage]
		protected TSqlColumnPointer(PlainAtom node):
			base(node)
		{}
#endregion

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TSqlConstants.ColumnPointer; }
		}
		
		/// <summary>
		/// Slot 0 is ColumnName and slot 1 is Pointer, matching SlotCount; any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
				return slot.Fill(ColumnName);
			if (index == 1)
				return slot.Fill(Pointer);
			
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		[ExcludeFromCodeCoverage]
		public new static Factory<TSqlColumnPointer, Builder> Factory
		{ get { return factory ?? (factory = new NodeFactory()); } }

#region Copy method
		/// <summary>
		/// A null argument keeps the current value, so Copy cannot clear a member; Copy(pointer:
		/// p), for example, keeps ColumnName and replaces Pointer. The new node is then passed to
		/// TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlColumnPointer Copy(
			SqlName columnName = null,
			SqlName pointer = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = TSqlEmit.Instance.CreateColumnPointer(columnName ?? ColumnName, pointer ?? Pointer);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TSqlEmit.Instance.CreateColumnPointer(ctx.Apply<SqlName>(ColumnName), ctx.Apply<SqlName>(Pointer));
		}
						
#endregion
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TSqlColumnPointer, Builder>
		{
			protected override TSqlColumnPointer CreateErrorNode(ref LocationInfo location)
			{ return new TSqlColumnPointer(ref location); }
			protected override TSqlColumnPointer CreateErrorNode(Sequence<PlainAtom> text)
			{ return new TSqlColumnPointer(text); }
			public override Builder CreateBuilder(TSqlColumnPointer node)
			{ return new Builder(node); }
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlColumnPointer>
		{
			public override long Key { get { return uniqueKey; } }
			
			/// <summary>
			/// CreateObject reads the children back in this same order, so the two methods must
			/// stay in step.
			/// </summary>
			protected override void WriteChildren(TSqlColumnPointer node, SerializerContext ctx)
			{
				ctx.Write(node.ColumnName);
				ctx.Write(node.Pointer);
			}

			/// <summary>
			/// C# evaluates the two reads left to right, giving ColumnName and then Pointer.
			/// </summary>
			protected override TSqlColumnPointer CreateObject(SerializerContext ctx)
			{
				return new TSqlColumnPointer(
					(SqlName)ctx.Read(),
					(SqlName)ctx.Read(),
					0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder: CompoundBuilder<TSqlColumnPointer>
		{
			/// <summary>
			/// With an origin, both members start from its values, and BuildImpl then builds
			/// through Copy.
			/// </summary>
			public Builder(TSqlColumnPointer origin = null) : 
				base(origin)
			{ 
				if (origin != null)
				{
					columnName.Value = origin.ColumnName;
					pointer.Value = origin.Pointer;

				}
			}
			
			public override int TypeId { get { return TSqlConstants.ColumnPointer; } }
			
			Member<SqlName> columnName;
			public SqlName ColumnName
			{
				get { return columnName.Value; }
				// The setter rejects null, so leaving the property unassigned is the only way to
				// keep the member empty.
				set { columnName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ColumnName value can't be null."), this); }
			}
			public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
					where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{ return GetBuilder(factory, ref columnName); }
			public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlName
			{ columnName.SetBuilder(builder, this); }
			public MemberProxy<SqlName> GetColumnNameSlot()
			{
				// The proxy reaches the columnName field by reference, so changes made through it
				// change this builder.
				return CreateMemberProxy(this, static (Builder builder) => ref builder.columnName);
			}

			Member<SqlName> pointer;
			public SqlName Pointer
			{
				get { return pointer.Value; }
				set { pointer.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Pointer value can't be null."), this); }
			}
			public TBuilder GetPointerBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
					where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{ return GetBuilder(factory, ref pointer); }
			public void SetPointerBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlName
			{ pointer.SetBuilder(builder, this); }
			public MemberProxy<SqlName> GetPointerSlot()
			{
				return CreateMemberProxy(this, static (Builder builder) => ref builder.pointer);
			}
			
			/// <summary>
			/// With an origin, any member whose value comes back null keeps the origin's value
			/// through Copy. Without an origin, an ArgumentNullException from TSqlEmit is turned
			/// into the builder's missing-member exception.
			/// </summary>
			protected override TSqlColumnPointer BuildImpl()
			{
				if (Origin != null) 
					return Origin.Copy(columnName.GetValue(), pointer.GetValue(), CopyTrackerToken);
				try
				{
					return TSqlEmit.Instance.ColumnPointer(columnName.GetValue(), pointer.GetValue());
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
