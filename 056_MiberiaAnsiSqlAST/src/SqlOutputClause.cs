/*
 * Models an OUTPUT clause: the OUTPUT keyword, a comma-separated list of expressions, and an
 * optional INTO keyword, target expression and column name list. Only the keyword and the
 * expression list are required. The optional parts are held as Option values and written in a
 * fixed order by GetSlot, the serializer and Replace. A Builder holds editable copies of these
 * parts. When built from an existing node it calls Copy, which replaces only what differs;
 * otherwise it asks SqlEmit to create a new clause.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using ToolsSequence = Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma>;

namespace Miberia.AnsiSql.AST
{
	[CategoryAttribute("Query", true, false)]
	[GrammarElementAttribute("OUTPUT", true, false)]
	public class SqlOutputClause : SqlCompound
	{
		public readonly SqlKeyword Output;
		/// <summary>
		/// Each expression in this list is separated by a SqlComma token.
		/// </summary>
		public readonly Sequence<SqlExpr, SqlComma> ColumnList;
		public readonly Option<SqlKeyword> Into;
		public readonly Option<SqlExpr> TableVariable;
		public readonly Option<SqlColumnNameList> ColumnNameList;
		public const string NodeName = "OutputClause";
		private static NodeFactory factory;
		const long uniqueKey = 639276723486057716;

		/// <summary>
		/// Only Output and ColumnList are checked for null. The three optional members are passed
		/// through as given.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlOutputClause(SqlKeyword output, ToolsSequence columnList, Option<SqlKeyword> into, Option<SqlExpr> tableVariable, Option<SqlColumnNameList> columnNameList)
			: this(MemberValidation(output, columnList) ? output : null, columnList, into, tableVariable, columnNameList, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword output, ToolsSequence columnList)
		{
			var failedArgument = output == null ? "Output" : columnList == null ? "ColumnList" : null;
			if (failedArgument != null)
				throw new ArgumentNullException(failedArgument, "SqlOutputClause must not contain null members.");
			return true;
		}

		/// <summary>
		/// The int overload skips validation; the serializer rebuilds nodes through it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlOutputClause(SqlKeyword output, ToolsSequence columnList, Option<SqlKeyword> into, Option<SqlExpr> tableVariable, Option<SqlColumnNameList> columnNameList, int __filler)
			: base(0)
		{
			this.Output = output;
			this.ColumnList = columnList;
			this.Into = into;
			this.TableVariable = tableVariable;
			this.ColumnNameList = columnNameList;
		}

		[ExcludeFromCodeCoverage]
		internal SqlOutputClause(SqlKeyword output, ToolsSequence columnList, Option<SqlKeyword> into, Option<SqlExpr> tableVariable, Option<SqlColumnNameList> columnNameList, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(output, columnList) ? output : null, columnList, into, tableVariable, columnNameList)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlOutputClause(ref LocationInfo locationInfo, SqlKeyword output, ToolsSequence columnList, Option<SqlKeyword> into, Option<SqlExpr> tableVariable, Option<SqlColumnNameList> columnNameList)
			: base(ref locationInfo, false)
		{
			this.Output = output;
			this.ColumnList = columnList;
			this.Into = into;
			this.TableVariable = tableVariable;
			this.ColumnNameList = columnNameList;
		}

		[ExcludeFromCodeCoverage]
		protected SqlOutputClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlOutputClause(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlOutputClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlOutputClause(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.OutputClause; } }
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Output);
				case 1: return ColumnList.Fill(ref slot);
				case 2: return Into.Fill(ref slot);
				case 3: return TableVariable.Fill(ref slot);
				case 4: return ColumnNameList.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 5; } }

		[ExcludeFromCodeCoverage]
		public static Factory<SqlOutputClause, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Every argument uses null to mean "keep the current value". For into, true adds the INTO
		/// keyword and false removes it. For tableVariable and columnNameList, a non-null Option
		/// replaces the member, and an empty Option drops it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlOutputClause Copy(
			  ToolsSequence columnList = null
			, bool? into = default(bool?)
			, Option<SqlExpr>? tableVariable = null
			, Option<SqlColumnNameList>? columnNameList = null
			, ICopyTrackerTokenSource trackerTokenSource = null )
		{
			// The OUTPUT keyword itself cannot be changed through Copy; it is always reused.
			var result = SqlEmit.Instance.CreateOutputClause(
				  Output
				, columnList ?? ColumnList
				, into == null ? Into : (into.Value ? Keyword.Into : Option.Empty )
				, tableVariable == null ? TableVariable : tableVariable.Value
				, columnNameList == null ? ColumnNameList : columnNameList.Value
				);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child, including the empty options, goes through the replacer before the new
			// clause is created.
			return SqlEmit.Instance.CreateOutputClause(
				  ctx.Apply(Output)
				, ctx.Apply(ColumnList)
				, ctx.Apply(Into)
				, ctx.Apply(TableVariable)
				, ctx.Apply(ColumnNameList)
				);
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlOutputClause, Builder>
		{
			protected override SqlOutputClause CreateErrorNode(ref LocationInfo location)
			{
				return new SqlOutputClause(ref location);
			}
			protected override SqlOutputClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlOutputClause(text);
			}
			public override Builder CreateBuilder(SqlOutputClause node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlOutputClause>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(SqlOutputClause node, SerializerContext ctx)
			{
				ctx.Write(node.Output);
				// The sequence and options serialize themselves. CreateObject reads them back with
				// the matching Read calls in this same order.
				node.ColumnList.Serialize(ctx);
				node.Into.Serialize(ctx);
				node.TableVariable.Serialize(ctx);
				node.ColumnNameList.Serialize(ctx);
			}

			protected override SqlOutputClause CreateObject(SerializerContext ctx)
			{
				return new SqlOutputClause(
					  (SqlKeyword)ctx.Read()
					, Sequence<SqlExpr, SqlComma>.Read(ctx)
					, Option<SqlKeyword>.Read(ctx)
					, Option<SqlExpr>.Read(ctx)
					, Option<SqlColumnNameList>.Read(ctx)
					, 0
					);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlOutputClause>
		{
			/// <summary>
			/// Holds the raw list until ColumnListBuilder is first requested. After that, the
			/// builder's result takes precedence when building.
			/// </summary>
			ToolsSequence columnList;
			SequenceBuilder<SqlExpr, SqlComma> columnListBuilder;
			/// <summary>
			/// A null value means the INTO keyword was not set through this builder.
			/// </summary>
			bool? into;
			BaseBuilder.Member<SqlExpr> tableVariable;
			BaseBuilder.Member<SqlColumnNameList> columnNameList;

			public Builder(SqlOutputClause origin = null)
				: base(origin)
			{
				if(origin != null)
				{
					this.columnList = origin.ColumnList;
					// into is set to true only when the origin has INTO. Otherwise it stays null,
					// which Copy treats as keeping the origin's empty INTO.
					if(origin.Into.HasValue)
						this.into = origin.Into.HasValue;
					if(origin.TableVariable.HasValue)
						this.tableVariable.Value = origin.TableVariable.Value;
					if(origin.ColumnNameList.HasValue)
						this.columnNameList.Value = origin.ColumnNameList.Value;
				}
			}

			public override int TypeId
			{
				get { return SqlConstants.OutputClause; }
			}

			public SequenceBuilder<SqlExpr, SqlComma> ColumnListBuilder
			{
				get
				{
					// The sequence builder is created lazily from the current list, so editing
					// through it is optional.
					return columnListBuilder ?? (columnListBuilder = CreateSequenceBuilder(columnList));
				}
			}

			public ToolsSequence ColumnList
			{
				get { return columnList; }
				set
				{
					columnList = value;
					SetModified();
					// Clearing the sequence builder makes sure the newly assigned list, not stale
					// edits, is what BuildImpl uses.
					columnListBuilder = null;
				}
			}

			public bool? Into
			{
				get { return into; }
				set
				{
					into = value;
					SetModified();
				}
			}

			public SqlExpr TableVariable
			{
				get { return tableVariable.Value; }
				set { tableVariable.SetValue(value, this); }
			}

			public TBuilder GetTableVariableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref tableVariable);
			}

			public void SetTableVariableBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				tableVariable.SetBuilder(builder, this);
			}

			public MemberProxy<SqlExpr> GetTableVariableSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.tableVariable);
			}

			public SqlColumnNameList ColumnNameList
			{
				get { return columnNameList.Value; }
				set { columnNameList.SetValue(value, this); }
			}

			public TBuilder GetColumnNameListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlColumnNameList where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref columnNameList);
			}

			/// <summary>
			/// Convenience overload that uses SqlColumnNameList's own factory.
			/// </summary>
			public SqlColumnNameList.Builder GetColumnNameListBuilder()
			{
				return GetColumnNameListBuilder<SqlColumnNameList, SqlColumnNameList.Builder>(SqlColumnNameList.Factory);
			}

			public void SetColumnNameListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlColumnNameList
			{
				columnNameList.SetBuilder(builder, this);
			}

			public MemberProxy<SqlColumnNameList> GetColumnNameListSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.columnNameList);
			}

			protected override SqlOutputClause BuildImpl()
			{
				// Both optional members are wrapped as non-null Options, so Copy always replaces
				// them with the builder's values. These values start from the origin, so parts
				// left untouched carry over.
				if(Origin != null)
					return Origin.Copy(
						  columnListBuilder?.Build() ?? columnList
						, into
						, Option.New(tableVariable.Builder?.Build() ?? tableVariable.Value)
						, Option.New(columnNameList.Builder?.Build() ?? columnNameList.Value)
						, CopyTrackerToken
						);

				try
				{
					// Each member prefers its nested builder's result over the stored value.
					return SqlEmit.Instance.OutputClause(
						  columnListBuilder?.Build() ?? columnList
						, into
						, tableVariable.Builder?.Build() ?? tableVariable.Value
						, columnNameList.Builder?.Build() ?? columnNameList.Value
						, Comments
						);
				}
				catch (NullReferenceException e) { throw GetMissingMemberException(e); }
				catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
			}
		}
	}
}
