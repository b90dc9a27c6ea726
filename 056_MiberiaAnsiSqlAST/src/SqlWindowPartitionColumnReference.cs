using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;


namespace Miberia.AnsiSql.AST
{
	/// <summary>
	/// Represents a column reference inside of a window function PARTITION BY clause
	/// 
	/// Grammar: expression [ ,...n ]
	/// </summary>
	public class SqlWindowPartitionColumnReference : SqlExpr
	{
		public const string NodeName = "WindowPartitionColumnReference";

		public readonly SqlExpr Column;
		public readonly Option<SqlCollate> Collate;

		private static NodeFactory factory;

		protected internal override Precedence Precedence
		{
			get { return Precedence.Unary; }
		}

		/// <summary>
		/// Constructor that checks for null members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlWindowPartitionColumnReference(SqlExpr column, Option<SqlCollate> collate)
			: this(MemberValidation(column) ? column : null, collate, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static private bool MemberValidation(SqlExpr column)
		{
			var nullErrorMember = column == null ? "Column" : null;
			if (nullErrorMember != null)
			{
				throw new ArgumentNullException(nullErrorMember, "SqlWindowPartitionColumnReference must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected SqlWindowPartitionColumnReference(SqlExpr column, Option<SqlCollate> collate, int __filler)
			: base(0)
		{
			this.Column = column;
			this.Collate = collate;
		}

		[ExcludeFromCodeCoverage]
		internal SqlWindowPartitionColumnReference(SqlExpr column, Option<SqlCollate> collate, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(column) ? column : null, collate)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlWindowPartitionColumnReference(ref LocationInfo locationInfo, SqlExpr column, Option<SqlCollate> collate)
			: base(ref locationInfo, false)
		{
			this.Column = column;
			this.Collate = collate;
		}

		/// <summary>
		/// Leaves Column null and Collate at its default. The same holds for the other error and
		/// text constructors below.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlWindowPartitionColumnReference(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlWindowPartitionColumnReference(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlWindowPartitionColumnReference(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlWindowPartitionColumnReference(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return SqlConstants.WindowPartitionColumnReference; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is Column and slot 1 is Collate. Any index outside 0..1 throws.
			if (index == 0) return slot.Fill(Column);
			if (index == 1) return Collate.Fill(ref slot);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			// This must equal the number of indices GetSlot accepts.
			get { return 2; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<SqlWindowPartitionColumnReference, Builder> Factory 
		{
			// The factory is built on first access and then reused.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public SqlWindowPartitionColumnReference Copy(SqlExpr column = null, Option<SqlCollate>? collate = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null column keeps this node's Column, so Copy can never clear it. A null collate
			// keeps the current Collate, while passing an Option with no value replaces it. For
			// example, Copy(collate: someEmptyOption) drops the collation.
			var res = SqlEmit.Instance.CreateWindowPartitionColumnReference(column ?? this.Column, collate.HasValue ? collate.Value : this.Collate);
			// Records res as a copy of this node, using the given token source.
			this.TrackCopy(res, trackerTokenSource);
			return res;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateWindowPartitionColumnReference(
				ctx.Apply<SqlExpr>(this.Column),
				ctx.Apply<SqlCollate>(this.Collate));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlWindowPartitionColumnReference, SqlWindowPartitionColumnReference.Builder>
		{
			protected override SqlWindowPartitionColumnReference CreateErrorNode(ref LocationInfo location)
			{
				return new SqlWindowPartitionColumnReference(ref location);
			}

			protected override SqlWindowPartitionColumnReference CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlWindowPartitionColumnReference(text);
			}

			public override SqlWindowPartitionColumnReference.Builder CreateBuilder(SqlWindowPartitionColumnReference node)
			{
				return new SqlWindowPartitionColumnReference.Builder(node);
			}
		}

		/// <summary>
		/// This is the value Serializer.Key returns. Changing it changes the key this node's
		/// serializer reports.
		/// </summary>
		private const long uniqueKey = 639276723486604856;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlWindowPartitionColumnReference>
		{
			public override long Key
			{
				get { return SqlWindowPartitionColumnReference.uniqueKey; }
			}

			protected override void WriteChildren(SqlWindowPartitionColumnReference node, SerializerContext ctx)
			{
				// The write order must match CreateObject. Swapping these two lines breaks the
				// read.
				ctx.Write(node.Column);
				node.Collate.Serialize(ctx);
			}

			protected override SqlWindowPartitionColumnReference CreateObject(SerializerContext ctx)
			{
				// Reads in the same order WriteChildren writes: Column first, then Collate. It
				// calls the constructor with the extra int argument, so MemberValidation does not
				// run and a null Column read here is not rejected.
				return new SqlWindowPartitionColumnReference((SqlExpr)ctx.Read(), Option<SqlCollate>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlWindowPartitionColumnReference>
		{
			private BaseBuilder.Member<SqlExpr> column;
			private BaseBuilder.Member<SqlCollate> collate;

			/// <summary>
			/// Constructor for Builder
			/// </summary>
			/// <remarks>
			/// Setting <paramref name="origin"/> creates a new builder initialized 
			/// with the node's current values. 
			/// Otherwise, the builder will be initialized by default values.
			/// </remarks>
			public Builder(SqlWindowPartitionColumnReference origin = null) : base(origin)
			{
				if(origin != null)
				{
					this.column.Value = origin.Column;
					// An absent Collate leaves the builder member at its default value.
					if (origin.Collate.HasValue) this.collate.Value = origin.Collate.Value;
				}
			}

			public override int TypeId
			{
				get { return SqlConstants.WindowPartitionColumnReference; }
			}

			/// <summary>
			/// The value of the Column member of this node.
			/// </summary>
			/// <remarks>
			/// Can't be set to null.
			/// <exception cref="ArgumentNullException">
			/// Thrown when trying to set a null value.
			/// </exception>
			/// </remarks>
			public SqlExpr Column
			{
				get { return column.Value; }
				// The check happens before SetValue, so a rejected null leaves the member
				// unchanged.
				set { this.column.SetValue(value ?? throw new ArgumentNullException("value", "Column value can't be null."), this); }
			}

			/// <summary>
			/// Retrieves the builder for the member <see cref="Column"/>.
			/// </summary>
			/// <remarks>
			/// This method retrieves a builder for the current value of the <see cref="Column"/> member, 
			/// allowing its initialization, it can then
			/// be modified without affecting the original node or other builders. 
			/// If <typeparamref name="TNode"/> and <typeparamref name="TBuilder"/> represent a different 
			/// kind of member than the current stored member, 
			/// this method will throw an <see cref="InvalidCastException"/>.
			///
			/// You can test the member <see cref="Builder.Column"/> to establish 
			/// what kind of member is stored in the slot.
			/// </remarks>
			public TBuilder GetColumnBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// The member is passed by ref so GetBuilder can store the returned builder in it.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.column);
			}

			/// <summary>
			/// Sets a new builder for the member <see cref="Column"/>.
			/// </summary>
			/// <remarks>
			/// This method allows a builder to be set as a value of this member. 
			/// This is useful for instance when copying an
			/// existing node that might have been been created with a different version 
			/// of the metamodel.
			/// </remarks>
			public void SetColumnBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				this.column.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
			}

			/// <summary>
			/// Retrieves a proxy object that can be used to manipulate the 
			/// value of the <see cref="Column"/> member.
			/// </summary>
			/// <remarks>
			/// This method is useful if this member needs to be replaced 
			/// during tree visiting and rewriting.
			/// </remarks>
			public MemberProxy<SqlExpr> GetColumnSlot()
			{
				return CreateMemberProxy<Builder, SqlExpr>(this, m => ref m.column);
			}

			/// <summary>
			/// The value of the Collate member of this node.
			/// </summary>
			public SqlCollate Collate
			{
				get { return collate.Value; }
				// Unlike Column, null is accepted here.
				set { this.collate.SetValue(value, this); }
			}

			/// <summary>
			/// Retrieves the builder for the member <see cref="Collate"/>.
			/// </summary>
			/// <remarks>
			/// This method retrieves a builder for the current value of the <see cref="Collate"/> member, 
			/// allowing its initialization, it can then
			/// be modified without affecting the original node or other builders. 
			/// If <typeparamref name="TNode"/> and <typeparamref name="TBuilder"/> represent a different 
			/// kind of member than the current stored member, 
			/// this method will throw an <see cref="InvalidCastException"/>.
			///
			/// You can test the member <see cref="Builder.Collate"/> to establish 
			/// what kind of member is stored in the slot.
			/// </remarks>
			public TBuilder GetCollateBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlCollate
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlCollate, TNode, TBuilder>(factory, ref this.collate);
			}

			/// <summary>
			/// Sets a new builder for the member <see cref="Collate"/>.
			/// </summary>
			/// <remarks>
			/// This method allows a builder to be set as a value of this member. 
			/// This is useful for instance when copying an
			/// existing node that might have been been created with a different version 
			/// of the metamodel.
			/// </remarks>
			public void SetCollateBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCollate
			{
				this.collate.SetBuilder((IAstBuilder<SqlCollate>)builder, this);
			}

			/// <summary>
			/// Retrieves a proxy object that can be used to manipulate the 
			/// value of the <see cref="Collate"/> member.
			/// </summary>
			/// <remarks>
			/// This method is useful if this member needs to be replaced 
			/// during tree visiting and rewriting.
			/// </remarks>
			public MemberProxy<SqlCollate> GetCollateSlot()
			{
				return CreateMemberProxy<Builder, SqlCollate>(this, m => ref m.collate);
			}

			protected override SqlWindowPartitionColumnReference BuildImpl()
			{
				if(this.Origin != null)
				{
					// When an origin exists, the node is built through Copy. A null column value
					// then falls back to the origin's Column. A Collate builder that was set takes
					// precedence over the stored value.
					return this.Origin.Copy(
						column.GetValue(),
						Option.New(((IBuilder<Miberia.AnsiSql.AST.SqlCollate>)this.collate.Builder)?.Build() ?? this.collate.Value),
						CopyTrackerToken);
				}

				// Without an origin there is nothing to fall back on. A missing required member
				// surfaces as ArgumentNullException and is rethrown as the builder's
				// missing-member exception.
				try
				{
					return SqlEmit.Instance.WindowPartitionColumnReference(
						column.GetValue(),
						((IBuilder<Miberia.AnsiSql.AST.SqlCollate>)this.collate.Builder)?.Build() ?? this.collate.Value);
				}
				catch (ArgumentNullException ex)
				{
					// Only ArgumentNullException is translated this way. Other exceptions
					// propagate unchanged.
					throw this.GetMissingMemberException(ex);
				}
			}
		}
	}
}
