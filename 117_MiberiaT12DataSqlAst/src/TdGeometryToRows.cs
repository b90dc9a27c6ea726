/*
 * Represents a GEOMETRYTOROWS expression as an immutable syntax-tree node with seven children: the
 * keyword, both parentheses, an optional ON expression, optional USING name/values, a required AS
 * clause and an optional column name list. The internal constructors validate the required members
 * and then hand off to protected constructors that only assign fields, while the error
 * constructors leave every child unassigned. GetSlot exposes the children by index in one fixed
 * order, and Serializer writes and reads them in that same order. The nested Builder keeps the
 * four editable members and rebuilds a node either by copying an origin node or through TdEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
	[Category("Functions & Expressions", true, false)]
	[GrammarElement("GEOMETRYTOROWS", true, false)]
	public class TdGeometryToRows : SqlExpr, IT12DataAst
	{
		public readonly TdKeyword GeometryToRows;
		public readonly SqlPunctuator Lpar;

		/// <summary>
		/// Option-wrapped, so a missing ON expression is a valid state and is never null-checked by
		/// MemberValidation.
		/// </summary>
		public readonly Option<TdOnExpression> OnExpression;

		public readonly Option<TdUsingNameValues> UsingNameValues;

		public readonly SqlPunctuator Rpar;
		/// <summary>
		/// Unlike the column name list, the AS clause is required, and MemberValidation rejects it
		/// when null.
		/// </summary>
		public readonly SqlAsClause AsClause;

		public readonly Option<SqlColumnNameList> ColumnNameList;

		/// <summary>
		/// Used as the parameter name in the ArgumentNullException when the keyword is null.
		/// </summary>
		public const string NodeName = "GeometryToRows";

		/// <summary>
		/// Copied from TdLanguageServices in the static constructor, so that type is accessed
		/// before any node of this class is built.
		/// </summary>
		private static readonly Nil InitToken;
		/// <summary>
		/// Created on the first read of Factory and reused afterwards.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Serializer.Key returns this value to identify this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723623619716L;

		protected override Precedence Precedence => Precedence.Primary;

		static TdGeometryToRows()
		{
			InitToken = TdLanguageServices.InitToken;
		}

		/// <summary>
		/// MemberValidation runs inside the this(...) argument list, so it throws before any field
		/// is set. It returns true or throws, so the conditional always passes geometryToRows
		/// through. The trailing 0 selects the protected overload with the __filler parameter.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdGeometryToRows(
			TdKeyword geometryToRows,
			SqlPunctuator lpar,
			Option<TdOnExpression> onExpression,
			Option<TdUsingNameValues> usingNameValues,
			SqlPunctuator rpar,
			SqlAsClause asClause,
			Option<SqlColumnNameList> columnNameList)
			: this(
				MemberValidation(geometryToRows, lpar, rpar, asClause) ? geometryToRows : null,
				lpar,
				onExpression,
				usingNameValues,
				rpar,
				asClause,
				columnNameList,
				0
			)
		{ }

		/// <summary>
		/// Checks run in the order keyword, Lpar, Rpar, AsClause, and only the first null is
		/// reported. For example, if both parentheses are null, the exception names "Lpar".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			TdKeyword geometryToRows,
			SqlPunctuator lpar,
			SqlPunctuator rpar,
			SqlAsClause asClause)
		{
			var nullMember = geometryToRows == null ? NodeName
				: lpar == null ? "Lpar"
				: rpar == null ? "Rpar"
				: asClause == null ? "AsClause"
				: null;
			if (nullMember != null)
			{
				throw new System.ArgumentNullException(nullMember, "TdGeometryToRows must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Performs no null validation. Serializer.CreateObject uses this overload, so deserialized
		/// nodes skip the checks.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdGeometryToRows(
			TdKeyword geometryToRows,
			SqlPunctuator lpar,
			Option<TdOnExpression> onExpression,
			Option<TdUsingNameValues> usingNameValues,
			SqlPunctuator rpar,
			SqlAsClause asClause,
			Option<SqlColumnNameList> columnNameList,
			int __filler)
			: base(0)
		{
			var nullToken = InitToken;
			this.GeometryToRows = geometryToRows;
			this.Lpar = lpar;
			this.OnExpression = onExpression;
			this.UsingNameValues = usingNameValues;
			this.Rpar = rpar;
			this.AsClause = asClause;
			this.ColumnNameList = columnNameList;
		}

		[ExcludeFromCodeCoverage]
		internal TdGeometryToRows(
			TdKeyword geometryToRows,
			SqlPunctuator lpar,
			Option<TdOnExpression> onExpression,
			Option<TdUsingNameValues> usingNameValues,
			SqlPunctuator rpar,
			SqlAsClause asClause,
			Option<SqlColumnNameList> columnNameList,
			ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(geometryToRows, lpar, rpar, asClause) ? geometryToRows : null,
				lpar,
				onExpression,
				usingNameValues,
				rpar,
				asClause,
				columnNameList
			)
		{ }

		/// <summary>
		/// Passing false to the base marks the node as not an error, in contrast to the
		/// locationInfo-only overload, which passes true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdGeometryToRows(
			ref LocationInfo locationInfo,
			TdKeyword geometryToRows,
			SqlPunctuator lpar,
			Option<TdOnExpression> onExpression,
			Option<TdUsingNameValues> usingNameValues,
			SqlPunctuator rpar,
			SqlAsClause asClause,
			Option<SqlColumnNameList> columnNameList)
			: base(ref locationInfo, false)
		{
			var nullToken = InitToken;
			this.GeometryToRows = geometryToRows;
			this.Lpar = lpar;
			this.OnExpression = onExpression;
			this.UsingNameValues = usingNameValues;
			this.Rpar = rpar;
			this.AsClause = asClause;
			this.ColumnNameList = columnNameList;
		}

		[ExcludeFromCodeCoverage]
		protected TdGeometryToRows(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			var nullToken = InitToken;
		}

		/// <summary>
		/// Builds an error node from raw text for NodeFactory.CreateErrorNode, leaving the children
		/// unassigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdGeometryToRows(Sequence<PlainAtom> text)
			: base(text)
		{
			var nullToken = InitToken;
		}

		/// <summary>
		/// Builds an error node for NodeFactory.CreateErrorNode, and all child fields stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdGeometryToRows(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			var nullToken = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TdGeometryToRows(PlainAtom node)
			: base(node)
		{
			var nullToken = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.GeometryToRows;

		/// <summary>
		/// Indices 0 to 6 match SlotCount 7 and follow the same order as Serializer.WriteChildren.
		/// Optional members fill the slot through Option.Fill, and any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(GeometryToRows);
				case 1: return slot.Fill(Lpar);
				case 2: return OnExpression.Fill(ref slot);
				case 3: return UsingNameValues.Fill(ref slot);
				case 4: return slot.Fill(Rpar);
				case 5: return slot.Fill(AsClause);
				case 6: return ColumnNameList.Fill(ref slot);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 7;

		[ExcludeFromCodeCoverage]
		public static Factory<TdGeometryToRows, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A null argument keeps the current member. Passing an Option that has no value replaces
		/// the member with that empty Option, which clears it. The AS clause cannot be cleared
		/// because null keeps the existing one. The keyword and both parentheses are always reused
		/// from this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdGeometryToRows Copy(
			Option<TdOnExpression>? onExpression = null,
			Option<TdUsingNameValues>? usingNameValues = null,
			SqlAsClause asClause = null,
			Option<SqlColumnNameList>? columnNameList = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = TdEmit.Instance.CreateGeometryToRows(
				GeometryToRows,
				Lpar,
				onExpression ?? OnExpression,
				usingNameValues ?? UsingNameValues,
				Rpar,
				asClause ?? AsClause,
				columnNameList ?? ColumnNameList
			);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Unlike Copy, every child is passed through the replacer, including the keyword and the
		/// punctuation, and the node is rebuilt from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateGeometryToRows(
				ctx.Apply(GeometryToRows),
				ctx.Apply(Lpar),
				ctx.Apply(OnExpression),
				ctx.Apply(UsingNameValues),
				ctx.Apply(Rpar),
				ctx.Apply(AsClause),
				ctx.Apply(ColumnNameList)
			);
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;

		/// <summary>
		/// Error nodes come either from a location or from raw text, and builders are seeded from
		/// an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdGeometryToRows, Builder>
		{
			protected override TdGeometryToRows CreateErrorNode(ref LocationInfo location)
			{
				return new TdGeometryToRows(ref location);
			}

			protected override TdGeometryToRows CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdGeometryToRows(text);
			}

			public override Builder CreateBuilder(TdGeometryToRows node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported as an ISerializerDelegate so it can be discovered through composition, and
		/// matched by its Key.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdGeometryToRows>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// The write order must stay identical to the read order in CreateObject, otherwise
			/// children would deserialize into the wrong positions.
			/// </summary>
			protected override void WriteChildren(TdGeometryToRows node, SerializerContext ctx)
			{
				ctx.Write(node.GeometryToRows);
				ctx.Write(node.Lpar);
				node.OnExpression.Serialize(ctx);
				node.UsingNameValues.Serialize(ctx);
				ctx.Write(node.Rpar);
				ctx.Write(node.AsClause);
				node.ColumnNameList.Serialize(ctx);
			}

			/// <summary>
			/// Reads the children in the same sequence that WriteChildren wrote them. It uses the
			/// unvalidated constructor, so null children are not rejected here.
			/// </summary>
			protected override TdGeometryToRows CreateObject(SerializerContext ctx)
			{
				return new TdGeometryToRows(
					(TdKeyword)ctx.Read(),
					(SqlPunctuator)ctx.Read(),
					Option<TdOnExpression>.Read(ctx),
					Option<TdUsingNameValues>.Read(ctx),
					(SqlPunctuator)ctx.Read(),
					(SqlAsClause)ctx.Read(),
					Option<SqlColumnNameList>.Read(ctx),
					0
				);
			}
		}

		/// <summary>
		/// Holds only the four editable members. The keyword and parentheses come from the origin
		/// node or are produced by TdEmit when there is no origin.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdGeometryToRows>
		{
			private BaseBuilder.Member<TdOnExpression> onExpression;
			private BaseBuilder.Member<TdUsingNameValues> usingNameValues;
			private BaseBuilder.Member<SqlAsClause> asClause;
			private BaseBuilder.Member<SqlColumnNameList> columnNameList;

			/// <summary>
			/// Optional members are copied only when present. The AS clause is always copied
			/// because it is required on the node.
			/// </summary>
			public Builder(TdGeometryToRows origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					if (origin.OnExpression.HasValue)
					{
						this.onExpression.Value = origin.OnExpression.Value;
					}
					if (origin.UsingNameValues.HasValue)
					{
						this.usingNameValues.Value = origin.UsingNameValues.Value;
					}
					this.asClause.Value = origin.AsClause;
					if (origin.ColumnNameList.HasValue)
					{
						this.columnNameList.Value = origin.ColumnNameList.Value;
					}
				}
			}

			[ExcludeFromCodeCoverage]
			public override int TypeId => TdConstants.GeometryToRows;

			public TdOnExpression OnExpression
			{
				get => this.onExpression.Value;
				set => this.onExpression.SetValue(value, this);
			}

			public TBuilder GetOnExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdOnExpression
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> ((IBaseBuilder)this).GetBuilder(factory, ref this.onExpression);

			public void SetOnExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdOnExpression
				=> this.onExpression.SetBuilder(builder, this);

			public MemberProxy<TdOnExpression> GetOnExpressionSlot()
				=> CreateMemberProxy(this, static b => ref b.onExpression);

			public TdUsingNameValues UsingNameValues
			{
				get => this.usingNameValues.Value;
				set => this.usingNameValues.SetValue(value, this);
			}

			public TBuilder GetUsingNameValuesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdUsingNameValues
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> ((IBaseBuilder)this).GetBuilder(factory, ref this.usingNameValues);

			public TdUsingNameValues.Builder GetUsingNameValuesBuilder()
				=> this.GetUsingNameValuesBuilder(TdUsingNameValues.Factory);

			public void SetUsingNameValuesBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdUsingNameValues
				=> this.usingNameValues.SetBuilder(builder, this);

			public MemberProxy<TdUsingNameValues> GetUsingNameValuesSlot()
				=> CreateMemberProxy(this, static b => ref b.usingNameValues);

			public SqlAsClause AsClause
			{
				get => this.asClause.Value;
				// Rejects null immediately, which keeps the required AS clause from being cleared
				// through the builder.
				set => this.asClause.SetValue(value ?? throw new ArgumentNullException("value", "AsClause value can't be null."), this);
			}

			public TBuilder GetAsClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlAsClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> ((IBaseBuilder)this).GetBuilder(factory, ref this.asClause);

			public void SetAsClauseBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlAsClause
				=> this.asClause.SetBuilder(builder, this);

			public MemberProxy<SqlAsClause> GetAsClauseSlot()
				=> CreateMemberProxy(this, static b => ref b.asClause);

			public SqlColumnNameList ColumnNameList
			{
				get => this.columnNameList.Value;
				set => this.columnNameList.SetValue(value, this);
			}

			public TBuilder GetColumnNameListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlColumnNameList
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> ((IBaseBuilder)this).GetBuilder(factory, ref this.columnNameList);

			public SqlColumnNameList.Builder GetColumnNameListBuilder()
				=> this.GetColumnNameListBuilder(SqlColumnNameList.Factory);

			public void SetColumnNameListBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlColumnNameList
				=> this.columnNameList.SetBuilder(builder, this);

			public MemberProxy<SqlColumnNameList> GetColumnNameListSlot()
				=> CreateMemberProxy(this, static b => ref b.columnNameList);

			/// <summary>
			/// For each member, a nested builder's Build result takes priority over the plain
			/// value. With an origin node, the result goes through Copy, so tokens and copy
			/// tracking carry over. Without one, TdEmit creates a new node, which is the only path
			/// that passes Comments.
			/// </summary>
			protected override TdGeometryToRows BuildImpl()
			{
				if (this.Origin != null)
				{
					return Origin.Copy(
						Option.New(this.onExpression.Builder?.Build() ?? this.onExpression.Value),
						Option.New(this.usingNameValues.Builder?.Build() ?? this.usingNameValues.Value),
						this.asClause.GetValue(),
						Option.New(this.columnNameList.Builder?.Build() ?? this.columnNameList.Value),
						this.CopyTrackerToken
					);
				}
				// Note that TdEmit.GeometryToRows takes the AS clause first, unlike the field
				// order.
				try
				{
					return TdEmit.Instance.GeometryToRows(
						this.asClause.GetValue(),
						this.onExpression.Builder?.Build() ?? this.onExpression.Value,
						this.usingNameValues.Builder?.Build() ?? this.usingNameValues.Value,
						this.columnNameList.Builder?.Build() ?? this.columnNameList.Value,
						this.Comments
					);
				}
				catch (System.ArgumentNullException e)
				{
					// Converts a null-argument failure from TdEmit into the builder's
					// missing-member exception.
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
}
