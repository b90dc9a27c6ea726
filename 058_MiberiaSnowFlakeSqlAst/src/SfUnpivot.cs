using System;

using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
	///<summary>
	/// Represents SfUnpivot.
	///</summary>
	///<remarks>
	/// The node <see cref="SfUnpivot" />" uses the factory <see cref="SfEmit.Unpivot" />" to build new objects.
	///</remarks>
	public class SfUnpivot : SqlFromElement, ISfAst
	{
		public readonly SqlFromElement RelatedQuery;

		public readonly SfKeyword Unpivot;

		public readonly SqlPunctuator Lpar;

		public readonly SqlName ValueColumn;

		public readonly SqlKeyword For;

		public readonly SqlName NameColumn;

		public readonly SqlKeyword In;

		public readonly SqlColumnNameList ColumnNamesList;

		public readonly SqlPunctuator Rpar;

		public const string NodeName = "Unpivot";

		private static readonly Nil InitToken;

		static SfUnpivot()
		{
			InitToken = SfLanguageServices.InitToken;
		}

		/// <param name = "relatedQuery">SqlFromElement must not be null.</param>
		/// <param name = "unpivot">SfKeyword must not be null.</param>
		/// <param name = "lpar">SqlPunctuator must not be null.</param>
		/// <param name = "valueColumn">SqlName must not be null.</param>
		/// <param name = "for">SqlKeyword must not be null.</param>
		/// <param name = "nameColumn">SqlName must not be null.</param>
		/// <param name = "in">SqlKeyword must not be null.</param>
		/// <param name = "columnNamesList">SqlColumnNameList must not be null.</param>
		/// <param name = "rpar">SqlPunctuator must not be null.</param>
		/// <exception cref = "ArgumentNullException">
		/// The exception is thrown if a value of argument 'relatedQuery','unpivot','lpar','valueColumn','for','nameColumn','in','columnNamesList' or 'rpar' is null.
		/// </exception>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SfUnpivot(SqlFromElement relatedQuery, SfKeyword unpivot, SqlPunctuator lpar, SqlName valueColumn, SqlKeyword @for, SqlName nameColumn, SqlKeyword @in, SqlColumnNameList columnNamesList, SqlPunctuator rpar)
			: this(MemberValidation(relatedQuery, unpivot, lpar, valueColumn, @for, nameColumn, @in, columnNamesList, rpar) ? relatedQuery : null, unpivot, lpar, valueColumn, @for, nameColumn, @in, columnNamesList, rpar, 0)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static private bool MemberValidation(SqlFromElement relatedQuery, SfKeyword unpivot, SqlPunctuator lpar, SqlName valueColumn, SqlKeyword @for, SqlName nameColumn, SqlKeyword @in, SqlColumnNameList columnNamesList, SqlPunctuator rpar)
		{
			// The first null argument in declaration order is reported. A null unpivot keyword is
			// reported as NodeName, not "Unpivot".
			var parameterName =
				relatedQuery == null ? "RelatedQuery" :
				unpivot == null ? NodeName :
				lpar == null ? "Lpar" :
				valueColumn == null ? "ValueColumn" :
				@for == null ? "For" :
				nameColumn == null ? "NameColumn" :
				@in == null ? "In" :
				columnNamesList == null ? "ColumnNamesList" :
				rpar == null ? "Rpar" :
				null;
			if (parameterName != null)
			{
				throw new ArgumentNullException(parameterName, "SfUnpivot must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int parameter only tells this overload apart from the validating one. It assigns
		/// members without any null checks, so it is used by the serializer, which reads members
		/// back from a stream.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfUnpivot(SqlFromElement relatedQuery, SfKeyword unpivot, SqlPunctuator lpar, SqlName valueColumn, SqlKeyword @for, SqlName nameColumn, SqlKeyword @in, SqlColumnNameList columnNamesList, SqlPunctuator rpar, int __filler)
			: base(0)
		{
			// This touches the static token so the static constructor, and with it
			// SfLanguageServices, has run before any instance exists.
			GC.KeepAlive(InitToken);

			this.RelatedQuery = relatedQuery;

			this.Unpivot = unpivot;

			this.Lpar = lpar;

			this.ValueColumn = valueColumn;

			this.For = @for;

			this.NameColumn = nameColumn;

			this.In = @in;

			this.ColumnNamesList = columnNamesList;

			this.Rpar = rpar;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SfUnpivot(SqlFromElement relatedQuery, SfKeyword unpivot, SqlPunctuator lpar, SqlName valueColumn, SqlKeyword @for, SqlName nameColumn, SqlKeyword @in, SqlColumnNameList columnNamesList, SqlPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(relatedQuery, unpivot, lpar, valueColumn, @for, nameColumn, @in, columnNamesList, rpar) ? relatedQuery : null, unpivot, lpar, valueColumn, @for, nameColumn, @in, columnNamesList, rpar)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfUnpivot(ref LocationInfo locationInfo, SqlFromElement relatedQuery, SfKeyword unpivot, SqlPunctuator lpar, SqlName valueColumn, SqlKeyword @for, SqlName nameColumn, SqlKeyword @in, SqlColumnNameList columnNamesList, SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
			GC.KeepAlive(InitToken);

			this.RelatedQuery = relatedQuery;

			this.Unpivot = unpivot;

			this.Lpar = lpar;

			this.ValueColumn = valueColumn;

			this.For = @for;

			this.NameColumn = nameColumn;

			this.In = @in;

			this.ColumnNamesList = columnNamesList;

			this.Rpar = rpar;
		}

		/// <summary>
		/// Initializes a new instance of the class <see cref="SfUnpivot"/>.
		/// </summary>
		/// <param name="locationInfo">Must be a valid <see cref="T:Zenletia.Common.AST.LocationInfo"/> value.</param>
		/// <param name="isError">Must be a valid bool value.</param>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfUnpivot(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			GC.KeepAlive(InitToken);
		}

		/// <summary>
		/// This builds an error node from raw text. Its members stay null.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SfUnpivot(Sequence<PlainAtom> text)
			: base(text)
		{
			GC.KeepAlive(InitToken);
		}

		/// <summary>
		/// Creates a new instance of the class <see cref="SfUnpivot"/>.
		/// </summary>
		/// <remarks>
		/// An error node represents a valid AST item that can't be represented by a specific AST node. 
		/// </remarks>
		/// <param name="locationInfo">Must be a valid <see cref="T:Zenletia.Common.AST.LocationInfo"/> value.</param>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SfUnpivot(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			GC.KeepAlive(InitToken);
		}

		/// <summary>
		/// Creates a new instance of the class <see cref="SfUnpivot"/>.
		/// </summary>
		/// <param name="node">Must not be null. Must be a valid <see cref="T:Zenletia.Common.AST.PlainAtom"/> value.</param>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfUnpivot(PlainAtom node)
			: base(node)
		{
			GC.KeepAlive(InitToken);
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return SfConstants.Unpivot;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot indexes follow source order, 0 to 8: query, UNPIVOT, '(', value column, FOR,
			// name column, IN, column list, ')'. This order must stay in step with SlotCount,
			// Replace, WriteChildren and CreateObject.
			switch (index)
			{
				case 0:
					return slot.Fill(this.RelatedQuery);

				case 1:
					return slot.Fill(this.Unpivot);

				case 2:
					return slot.Fill(this.Lpar);

				case 3:
					return slot.Fill(this.ValueColumn);

				case 4:
					return slot.Fill(this.For);

				case 5:
					return slot.Fill(this.NameColumn);

				case 6:
					return slot.Fill(this.In);

				case 7:
					return slot.Fill(this.ColumnNamesList);

				case 8:
					return slot.Fill(this.Rpar);
			}
			// Valid indexes are 0 to SlotCount - 1. Any other index throws.
			throw new ArgumentException("Index out of bounds");
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 9;
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfUnpivot, Builder>
		{
			protected override SfUnpivot CreateErrorNode(ref LocationInfo location)
			{
				return new SfUnpivot(ref location);
			}

			protected override SfUnpivot CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SfUnpivot(text);
			}

			public override Builder CreateBuilder(SfUnpivot node)
			{
				return new Builder(node);
			}
		}

		static private NodeFactory factory;

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<SfUnpivot, Builder> Factory
		{
			get
			{
				// The factory is created lazily without a lock. Concurrent first calls can each
				// create one, and the last assignment is kept.
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// Provides a mechanism to return a copy of a node with some members replaced.
		/// </summary>
		/// <param name="relatedQuery">
		/// A value for the current node. Must be a valid <see cref="T:Miberia.AnsiSql.AST.SqlFromElement"/> value.
		/// Defaults to the value of the property <see cref="RelatedQuery"/>.
		/// </param>
		/// <param name="valueColumn">
		/// A value for the current node. Must be a valid <see cref="T:Miberia.AnsiSql.AST.SqlName"/> value.
		/// Defaults to the value of the property <see cref="ValueColumn"/>.
		/// </param>
		/// <param name="nameColumn">
		/// A value for the current node. Must be a valid <see cref="T:Miberia.AnsiSql.AST.SqlName"/> value.
		/// Defaults to the value of the property <see cref="NameColumn"/>.
		/// </param>
		/// <param name="columnNamesList">
		/// A value for the current node. Must be a valid <see cref="T:Miberia.AnsiSql.AST.SqlColumnNameList"/> value.
		/// Defaults to the value of the property <see cref="ColumnNamesList"/>.
		/// </param>
		/// <param name="trackerTokenSource">
		/// An optional <see cref="T:Zenletia.Common.Tools.ICopyTrackerTokenSource" /> used to hook up the original
		/// node to the copy
		/// </param>
		/// <returns>A new instance of <see cref="T:SfUnpivot"/> class.</returns>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public SfUnpivot Copy(SqlFromElement relatedQuery = null, SqlName valueColumn = null, SqlName nameColumn = null, SqlColumnNameList columnNamesList = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SfEmit.Instance.CreateUnpivot(relatedQuery ?? this.RelatedQuery, this.Unpivot, this.Lpar, valueColumn ?? this.ValueColumn, this.For, nameColumn ?? this.NameColumn, this.In, columnNamesList ?? this.ColumnNamesList, this.Rpar);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child, keywords and punctuators included, goes through the replacer. The
			// result is built through the validating factory method, so a replacement that yields
			// null throws.
			return SfEmit.Instance.CreateUnpivot(ctx.Apply(this.RelatedQuery)
				, ctx.Apply(this.Unpivot)
				, ctx.Apply(this.Lpar)
				, ctx.Apply(this.ValueColumn)
				, ctx.Apply(this.For)
				, ctx.Apply(this.NameColumn)
				, ctx.Apply(this.In)
				, ctx.Apply(this.ColumnNamesList)
				, ctx.Apply(this.Rpar)
			);
		}



		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services => SfLanguageServices.Instance;

		/// <summary>
		/// This key identifies the node type in serialized data. Changing it makes data written
		/// earlier unreadable for this type.
		/// </summary>
		private const long uniqueKey = 639276724023079632L;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SfUnpivot>
		{
			public override long Key => SfUnpivot.uniqueKey;

			protected override void WriteChildren(SfUnpivot node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject exactly, because
				// reading is purely positional.
				ctx.Write<SqlFromElement>(node.RelatedQuery);
				ctx.Write<SfKeyword>(node.Unpivot);
				ctx.Write<SqlPunctuator>(node.Lpar);
				ctx.Write<SqlName>(node.ValueColumn);
				ctx.Write<SqlKeyword>(node.For);
				ctx.Write<SqlName>(node.NameColumn);
				ctx.Write<SqlKeyword>(node.In);
				ctx.Write<SqlColumnNameList>(node.ColumnNamesList);
				ctx.Write<SqlPunctuator>(node.Rpar);
			}

			protected override SfUnpivot CreateObject(SerializerContext ctx)
			{
				// Members are read back in the same order they were written. An unexpected child
				// type fails at the cast with an InvalidCastException.
				return new SfUnpivot(
					(SqlFromElement)ctx.Read()
					, (SfKeyword)ctx.Read()
					, (SqlPunctuator)ctx.Read()
					, (SqlName)ctx.Read()
					, (SqlKeyword)ctx.Read()
					, (SqlName)ctx.Read()
					, (SqlKeyword)ctx.Read()
					, (SqlColumnNameList)ctx.Read()
					, (SqlPunctuator)ctx.Read()
					, 0
				);
			}
		}
		/// <summary>
		/// Implements a builder for the node <see cref="SfUnpivot" />.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfUnpivot>
		{
			public Builder(SfUnpivot origin = null)
				: base(origin)
			{
				// Only the four operand members are preloaded from the origin. Keywords and
				// punctuators are never held by the builder.
				if (origin != null)
				{
					relatedQuery.Value = origin.RelatedQuery;
					valueColumn.Value = origin.ValueColumn;
					nameColumn.Value = origin.NameColumn;
					columnNamesList.Value = origin.ColumnNamesList;
				}
			}

			public override int TypeId => SfConstants.Unpivot;

			Member<SqlFromElement> relatedQuery;

			/// <summary>
			/// Null is rejected here. A member is cleared by leaving it unset, not by assigning
			/// null.
			/// </summary>
			public SqlFromElement RelatedQuery { get => this.relatedQuery.Value; set => this.relatedQuery.SetValue(value ?? throw new ArgumentNullException(nameof(value), "RelatedQuery value can't be null."), this); }

			public TBuilder GetRelatedQueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlFromElement where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.relatedQuery);

			public void SetRelatedQueryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlFromElement => this.relatedQuery.SetBuilder(builder, this);

			public MemberProxy<SqlFromElement> GetRelatedQuerySlot() => CreateMemberProxy(this, (Builder builder) => ref builder.relatedQuery);

			Member<SqlName> valueColumn;

			public SqlName ValueColumn { get => this.valueColumn.Value; set => this.valueColumn.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ValueColumn value can't be null."), this); }

			public TBuilder GetValueColumnBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.valueColumn);

			public void SetValueColumnBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName => this.valueColumn.SetBuilder(builder, this);

			public MemberProxy<SqlName> GetValueColumnSlot() => CreateMemberProxy(this, (Builder builder) => ref builder.valueColumn);

			Member<SqlName> nameColumn;

			public SqlName NameColumn { get => this.nameColumn.Value; set => this.nameColumn.SetValue(value ?? throw new ArgumentNullException(nameof(value), "NameColumn value can't be null."), this); }

			public TBuilder GetNameColumnBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.nameColumn);

			public void SetNameColumnBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName => this.nameColumn.SetBuilder(builder, this);

			public MemberProxy<SqlName> GetNameColumnSlot() => CreateMemberProxy(this, (Builder builder) => ref builder.nameColumn);

			Member<SqlColumnNameList> columnNamesList;

			public SqlColumnNameList ColumnNamesList { get => this.columnNamesList.Value; set => this.columnNamesList.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ColumnNamesList value can't be null."), this); }

			public TBuilder GetColumnNamesListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlColumnNameList where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.columnNamesList);

			/// <summary>
			/// This shortcut uses the default SqlColumnNameList factory. The generic overload
			/// accepts other node and builder types.
			/// </summary>
			public SqlColumnNameList.Builder GetColumnNamesListBuilder() => this.GetColumnNamesListBuilder(SqlColumnNameList.Factory);

			public void SetColumnNamesListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlColumnNameList => this.columnNamesList.SetBuilder(builder, this);

			public MemberProxy<SqlColumnNameList> GetColumnNamesListSlot() => CreateMemberProxy(this, (Builder builder) => ref builder.columnNamesList);

			protected override SfUnpivot BuildImpl()
			{
				if (this.Origin != null)
				{
					// With an origin the build is a copy, so members left unset keep the origin's
					// values. A pending list builder takes precedence over a list value set
					// directly.
					return this.Origin.Copy(this.relatedQuery.GetValue(), this.valueColumn.GetValue(), this.nameColumn.GetValue(), this.columnNamesList.Builder?.Build() ?? this.columnNamesList.Value, CopyTrackerToken);
				}
				try
				{
					// Without an origin every member must have been set. The ArgumentNullException
					// from the factory is turned into a missing-member error that names the unset
					// part.
					return SfEmit.Instance.Unpivot(this.relatedQuery.GetValue(), this.valueColumn.GetValue(), this.nameColumn.GetValue(), this.columnNamesList.Builder?.Build() ?? this.columnNamesList.Value, Comments);
				}
				catch (ArgumentNullException x) { throw GetMissingMemberException(x); }
			}
		}
	}
}
