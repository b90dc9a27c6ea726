/*
 * Models a Snowflake OFFSET clause as an immutable AST node with two children: the OFFSET keyword
 * and the row-count expression. The internal constructors run MemberValidation before handing off
 * to protected constructors that only assign fields; the serializer uses the unchecked filler
 * overload instead. Changes go through Builder, which either copies an origin node via Copy or
 * emits a new one through SfEmit, while Replace rebuilds the node with a replacer applied to each
 * child. Error nodes come from the cached NodeFactory, built from a location or from raw text.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
	public class SfOffset : SfCompound
	{
		#region Members
		public readonly SqlKeyword Offset;

		public readonly SqlExpr RowCount;
		#endregion Members
		
		public const string NodeName = "Offset";
		
		#region Constructors

		/// <summary>
		/// MemberValidation runs inside the constructor initializer, so null members are rejected
		/// before any base constructor runs; it returns true or throws, so the ternary never
		/// actually passes null on.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfOffset(
			SqlKeyword offset, 
			SqlExpr rowCount)
			: this(
				MemberValidation(offset, rowCount) ? offset : null, 
				rowCount, 
				0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			SqlKeyword offset, 
			SqlExpr rowCount)
		{
			// Offset is checked first, so when both members are null the exception names "Offset"
			// rather than "RowCount".
			string name;
			if (offset == null)
				name = SfOffset.NodeName;
			else if (rowCount == null)
				name = "RowCount";
			else
				return true;

			throw new ArgumentNullException(name, "SfOffset must not contain null members.");
		}

		/// <summary>
		/// The unused __filler argument only separates this unchecked overload from the validating
		/// internal one with the same two members; CreateObject relies on it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfOffset(
			SqlKeyword offset, 
			SqlExpr rowCount,
			int __filler) : base(0)
		{
			Offset = offset;
			RowCount = rowCount;
		}

		[ExcludeFromCodeCoverage]
		internal SfOffset(
			SqlKeyword offset, 
			SqlExpr rowCount, 
			ref LocationInfo locationInfo)
			: this(
				ref locationInfo, 
				MemberValidation(offset, rowCount) ? offset : null, 
				rowCount)
		{			
		}

		[ExcludeFromCodeCoverage]
		protected SfOffset(
			ref LocationInfo locationInfo, 
			SqlKeyword offset, 
			SqlExpr rowCount)
			: base(ref locationInfo, isError: false)
		{
			Offset = offset;
			RowCount = rowCount;
		}

		[ExcludeFromCodeCoverage]
		protected SfOffset(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SfOffset(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Builds an error node, passing isError true with no children assigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SfOffset(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SfOffset(PlainAtom node)
			: base(node)
		{
		}
		#endregion Constructors

		#region Overridden Methods
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return SfConstants.Offset; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(
			int index,
			ref Slot slot)
		{
			// Slot 0 is Offset and slot 1 is RowCount, which matches SlotCount of 2; any other
			// index throws.
			if (index == 0)
				return slot.Fill(Offset);
			if (index == 1)
				return slot.Fill(RowCount);

			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}
		#endregion Overridden Methods

		#region Factory Code

		[ExcludeFromCodeCoverage]
		public new static Factory<SfOffset, SfOffset.Builder> Factory
		{
			// The factory is created on first access and then reused from the static field.
			get { return SfOffset.factory ?? (SfOffset.factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfOffset, SfOffset.Builder>
		{
			protected override SfOffset CreateErrorNode(ref LocationInfo location)
			{
				return new SfOffset(ref location);
			}

			protected override SfOffset CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SfOffset(text);
			}

			public override SfOffset.Builder CreateBuilder(
				SfOffset node)
			{
				return new SfOffset.Builder(node);
			}
		}

		private static SfOffset.NodeFactory factory = null;
		#endregion Factory Code
		
		#region Helpers

		/// <summary>
		/// Only the row count can be swapped, and a null argument keeps the current one. For
		/// example, Copy() yields a node with the same Offset and RowCount, and Copy(expr) keeps
		/// Offset but uses expr; the result is registered through TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SfOffset Copy(
			SqlExpr rowCount = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var n = SfEmit.Instance.CreateOffset(
				this.Offset, 
				rowCount ?? this.RowCount);
			base.TrackCopy(n, trackerTokenSource);
			return n;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(
			ReplacerContext ctx)
		{
			return SfEmit.Instance.CreateOffset(
				ctx.Apply(this.Offset),
				ctx.Apply(this.RowCount));
		}
		#endregion Helpers

		#region Serializer
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SfOffset>
		{
			public override long Key
			{
				get { return SfOffset.uniqueKey; }
			}

			protected override void WriteChildren(SfOffset node, SerializerContext ctx)
			{
				// Children are written Offset then RowCount, and CreateObject reads them back in
				// that same order, so the two methods must change together.
				ctx.Write(node.Offset);
				ctx.Write(node.RowCount);
			}

			protected override SfOffset CreateObject(SerializerContext ctx)
			{
				return new SfOffset(
					(SqlKeyword)ctx.Read(), 
					(SqlExpr)ctx.Read(),
					0);
			}
		}

		/// <summary>
		/// Returned by Serializer.Key to tag this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276724022952126L;
		#endregion Serializer

		#region Builder Class

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<SfOffset>
		{
			/// <summary>
			/// The builder tracks only the row count; a freshly built node gets its keyword from
			/// SfEmit.Offset, and an origin's keyword carries over through Copy.
			/// </summary>
			private BaseBuilder.Member<SqlExpr> rowCount;

			#region Constructors
			public Builder(SfOffset origin = null)
			: base(origin)
			{
				if (origin != null)
				{
					this.rowCount.Value = origin.RowCount;
				}
			}
			#endregion Constructors

			#region Overridden Methods

			public override int TypeId { get { return SfConstants.Offset; } }

			#endregion Overridden Methods
			
			public SqlExpr RowCount {
		  		get { return rowCount.Value; }
		  		set { 
					// A throw expression rejects null before SetValue is called, so the member is
					// left unchanged.
					rowCount.SetValue(
						value != null ? value : throw new ArgumentNullException("value", "RowCount value can't be null."), 
						this);
				}
			}
			public TBuilder GetRowCountBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode: SqlExpr
              where TBuilder: BaseBuilder, IAstBuilder<TNode> {
			    return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.rowCount);
			}

			public void SetRowCountBuilder<TNode>(IAstBuilder<TNode> builder)
			  where TNode: SqlExpr {
			    this.rowCount.SetBuilder(builder, this);
			}

			public MemberProxy<SqlExpr> GetRowCountSlot() {
				// The ref-returning lambda gives the proxy direct access to this builder's
				// rowCount field, not to a copy of it.
				return BaseBuilder.CreateMemberProxy(this, (Builder builder) => ref builder.rowCount);
			}

			#region Build
			/// <summary>
			/// With an origin the node is copied, so its keyword is kept. Otherwise a new node is
			/// emitted with the builder's comments, and an ArgumentNullException, such as one
			/// caused by a RowCount that was never set, is rethrown as a missing-member exception.
			/// </summary>
			protected override SfOffset BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(
						this.rowCount.GetValue(),
						this.CopyTrackerToken);
				}

				try
				{
					return SfEmit.Instance.Offset(
						this.rowCount.GetValue(),
						this.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw this.GetMissingMemberException(ex);
				}
			}
			#endregion Build
		}
		#endregion Builder Class
	}
}
