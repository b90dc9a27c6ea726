namespace Miberia.Pg.Sql.Ast
{
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Serialization;
	using System.ComponentModel.Composition;
	using Miberia.AnsiSql.AST;


	
	///<summary>
	///A node class for the "CopyCsvForceNotNull" SQL-AST node.
	///</summary>
	/// <remarks>
	/// This class was code generated. 
	/// </remarks>
	public class PgCopyCsvForceNotNull : PgCompound, IPgCopyCsvOption
	{
		#region Members
		
		public readonly SqlKeyword Force;
		
		public readonly SqlKeyword Not;
		
		public readonly SqlKeyword Null;
		
		public readonly SqlNameList ColumnList;
		#endregion


		public const string NodeName = "CopyCsvForceNotNull";
		#region Constructors

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgCopyCsvForceNotNull(SqlKeyword force, SqlKeyword @not, SqlKeyword @null, SqlNameList columnList)
			: this(MemberValidation(force, @not, @null, columnList) ? force : default(AnsiSql.AST.SqlKeyword), @not, @null, columnList, 0)
		{ }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword force, SqlKeyword @not, SqlKeyword @null, SqlNameList columnList)
		{
			// Checked in declaration order, so only the first null among Force, Not, Null and
			// ColumnList is named.
			var parameterName = force is null ? nameof(Force) 
				: @not is null ? nameof(Not) 
				: @null is null ? nameof(Null) 
				: columnList is null ? nameof(ColumnList) 
				: null;
			if (!(parameterName is null))
				throw new System.ArgumentNullException(parameterName, "PgCopyCsvForceNotNull must not contain null members.");
			return true;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgCopyCsvForceNotNull(SqlKeyword force, SqlKeyword @not, SqlKeyword @null, SqlNameList columnList, int __filler)
			: base(0)
		{
			this.Force = force;
			this.Not = @not;
			this.Null = @null;
			this.ColumnList = columnList;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgCopyCsvForceNotNull(SqlKeyword force, SqlKeyword @not, SqlKeyword @null, SqlNameList columnList, ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(force, @not, @null, columnList) ? force : default(AnsiSql.AST.SqlKeyword), @not, @null, columnList)
		{ }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgCopyCsvForceNotNull(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword force, SqlKeyword @not, SqlKeyword @null, SqlNameList columnList)
			: base(ref locationInfo, false)
		{
			this.Force = force;
			this.Not = @not;
			this.Null = @null;
			this.ColumnList = columnList;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgCopyCsvForceNotNull(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgCopyCsvForceNotNull(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			: base(text)
		{ }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgCopyCsvForceNotNull(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgCopyCsvForceNotNull(Zenletia.Common.AST.PlainAtom node)
			: base(node)
		{ }
		#endregion

		#region Properties

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return PgConstants.CopyCsvForceNotNull; } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			// The slot order Force, Not, Null, ColumnList has to match SlotCount 4 and the
			// serializer's write and read order.
			switch (index)
			{
				case 0:
					return slot.Fill(this.Force);
				case 1:
					return slot.Fill(this.Not);
				case 2:
					return slot.Fill(this.Null);
				case 3:
					return slot.Fill(this.ColumnList);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<PgCopyCsvForceNotNull, PgCopyCsvForceNotNull.Builder> Factory
		{
			// Lazy creation with no locking, so there may be more than one instance if threads
			// race. Each one behaves the same.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		private static NodeFactory factory;

		#endregion

		#region Copy Methods and Replacement

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgCopyCsvForceNotNull Copy(SqlNameList columnList = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Only ColumnList can be replaced. The FORCE NOT NULL keywords always come from this
			// node, and a null argument keeps the current list.
			var copy = PgEmit.Instance.CreateCopyCsvForceNotNull(this.Force, this.Not, this.Null, columnList ?? this.ColumnList);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx) => PgEmit.Instance.CreateCopyCsvForceNotNull(ctx.Apply(this.Force), ctx.Apply(this.Not), ctx.Apply(this.Null), ctx.Apply(this.ColumnList));
		#endregion

		#region Factory

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<PgCopyCsvForceNotNull, PgCopyCsvForceNotNull.Builder>
		{
			protected override PgCopyCsvForceNotNull CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) => new PgCopyCsvForceNotNull(ref location);
			protected override PgCopyCsvForceNotNull CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) => new PgCopyCsvForceNotNull(text);
			public override PgCopyCsvForceNotNull.Builder CreateBuilder(PgCopyCsvForceNotNull node) => new PgCopyCsvForceNotNull.Builder(node);
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PgCopyCsvForceNotNull>
		{
			/// <summary>
			/// The serializer is found by this constant, so changing it breaks reading data that
			/// was stored earlier.
			/// </summary>
			public override long Key => uniqueKey;
			protected override void WriteChildren(PgCopyCsvForceNotNull node, SerializerContext ctx)
			{
				ctx.Write(node.Force);
				ctx.Write(node.Not);
				ctx.Write(node.Null);
				ctx.Write(node.ColumnList);
			}
			/// <summary>
			/// C# evaluates arguments left to right, so the reads come in the same order as
			/// WriteChildren writes them.
			/// </summary>
			protected override PgCopyCsvForceNotNull CreateObject(SerializerContext ctx) => new PgCopyCsvForceNotNull((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlNameList)ctx.Read(), 0);
		}
		private const long uniqueKey = 639276723731595209L;
		#endregion
		#region Builder
		/// <summary>
		/// A builder class for the <see cref="PgCopyCsvForceNotNull">CopyCsvForceNotNull</see> SQL node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<PgCopyCsvForceNotNull>
		{
			public Builder(PgCopyCsvForceNotNull origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// Only the column list is held in the builder. The keywords stay on Origin and
					// are reused by Copy.
					this.columnList.Value = origin.ColumnList;
				}
			}
			
			public override int TypeId 
			{ 
				get { return PgConstants.CopyCsvForceNotNull; } 
			}

			
			//
			// ColumnList property accessors.
			//

			/// <summary>
			/// Gets or sets the "ColumnList" child. Returns the built node.
			/// </summary>
			public Miberia.AnsiSql.AST.SqlNameList ColumnList 
			{
				get 
				{
					return this.columnList.Value;
				}
				set 
				{
					this.columnList.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "ColumnList value can't be null."), this);
				}
			}
			/// <summary>
			/// Gets the builder for "ColumnList" child initialized with the 
			/// "ColumnList" node. This method always returns the same 
			/// <see cref="Zenletia.Common.AST.CompoundBuilder"/> object, if the 
			/// "ColumnList" child is not already a builder object.
			/// </summary>
			/// <remarks>
			/// This method assumes the concrete/actual type of the "ColumnList" 
			/// child is <typeparamref name="TBuilder">TBuilder (as Builder)</typeparamref> and throws InvalidCastException if the assumption 
			/// is wrong. You can specify any concrete node (the builder must 
			/// be derived from "Builder") as a parameters, otherwise (i.e. 
			/// interface nodes), call this method with no parameters and use 
			/// SetBuilder method.
			/// </remarks>
			/// <typeparam name="TNode"><see cref="Miberia.AnsiSql.AST.SqlNameList">SqlNameList</see>; the node's type.</typeparam>
			/// <typeparam name="TBuilder">The node's builder type.</typeparam>
			/// <param name="factory">The factory object is used to create builder objects if child is null.</param>
			/// <returns>"ColumnList" child as the specified builder.</returns>
			public TBuilder GetColumnListBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Miberia.AnsiSql.AST.SqlNameList
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref this.columnList);
			}

			/// <summary>
			/// Gets the builder for "ColumnList" child. If the child is a node, 
			/// then the node is converted to the builder.
			/// </summary>
			/// <returns>"ColumnList" child as <see cref="Miberia.AnsiSql.AST.SqlNameList.Builder">SqlNameList.Builder</see>.</returns>
			public Miberia.AnsiSql.AST.SqlNameList.Builder GetColumnListBuilder()
			{
				// Uses the SqlNameList factory, so a list that is still a node is turned into its
				// standard builder.
				return GetColumnListBuilder(Miberia.AnsiSql.AST.SqlNameList.Factory);
			}

			/// <summary>
			/// Sets the "ColumnList" child to the built node of the specified builder.
			/// </summary>
			/// <typeparam name="TNode"><see cref="Miberia.AnsiSql.AST.SqlNameList">SqlNameList</see>; the node's type.</typeparam>
			/// <param name="builder">The builder object to set.</param>
			public void SetColumnListBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : Miberia.AnsiSql.AST.SqlNameList
			{
				this.columnList.SetBuilder(builder, this);
			}
			/// <summary>
			/// Gets the child slot as a proxy to which enables to build, get, 
			/// or set the node regardless of which node type is preferred.
			/// </summary>
			public Zenletia.Common.AST.MemberProxy<SqlNameList> GetColumnListSlot()
			{
				return CreateMemberProxy<Builder, SqlNameList>(this, b => ref b.columnList);
			}
			private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlNameList>
				columnList;

			protected override PgCopyCsvForceNotNull BuildImpl()
			{
				if (Origin != default(PgCopyCsvForceNotNull))
					return Origin.Copy(((columnList.Builder as Zenletia.Common.AST.IBuilder<Miberia.AnsiSql.AST.SqlNameList>)?.Build()) ?? this.columnList.Value, CopyTrackerToken);
				try
				{
					return PgEmit.Instance.CopyCsvForceNotNull(((columnList.Builder as Zenletia.Common.AST.IBuilder<Miberia.AnsiSql.AST.SqlNameList>)?.Build()) ?? this.columnList.Value, this.Comments);
				}
				catch (System.ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
		#endregion
	}
}
