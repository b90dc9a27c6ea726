/*
 * Holds the mutable builder for a DB2 array data type node. It keeps each member either as a
 * finished node or as a nested builder, and it can start from an existing node. BuildImpl then
 * produces the immutable node. When an origin exists, the node is rebuilt through the origin's
 * Copy. Otherwise a new node is emitted through Db2Emit.
 */
using Zenletia.Common.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	/// <summary>
	/// Represents a Array type: <br/>
	/// ArrayDataType: DataType <strong>ARRAY</strong> <strong>[</strong> Expr <strong>]</strong>
	/// | DataType2 <strong>ARRAY</strong> /* PostgreSQL */
	/// | DataType2 <strong>ARRAY[</strong> Expr <strong>]</strong> /* PostgreSQL */
	/// </summary>
	public partial class Db2ArrayDataType
	{
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2ArrayDataType>
		{
			/// <summary>
			/// Each slot holds a stored value or a nested builder, and BuildImpl prefers the nested
			/// builder's Build result over the stored value.
			/// </summary>
			private Member<SqlDataType> dataType;
			private Member<SqlExpr> expr;
			private Member<SqlDataType> dataType2;

		    /// <summary>
		    /// When origin is given, its values seed the slots. The optional Expr and DataType2 are
		    /// copied only when present, so an absent option leaves its slot empty and BuildImpl
		    /// passes null for it.
		    /// </summary>
		    public Builder(Db2ArrayDataType origin = null) : base(origin)
		    { 
		    	if (origin != null)
		    	{
					dataType.Value = origin.DataType;
					if (origin.Expr.HasValue)
		    			expr.Value = origin.Expr.Value;
					if (origin.DataType2.HasValue)
		    			dataType2.Value = origin.DataType2.Value;
				}
			}

		    public override int TypeId { get { return Db2Constants.ArrayDataType; } }

			public SqlDataType DataType
			{
				get { return dataType.Value; }
				set
				{
					// DataType is the only required member, so null is rejected here at assignment
					// instead of surfacing later at build time; Expr and DataType2 accept null.
					dataType.SetValue(
						value ?? throw new ArgumentNullException(nameof(value), "DataType value can't be null."), 
						this
					);
				}
			}
			public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlDataType where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlDataType, TNode, TBuilder>(factory, ref dataType);
			}
			public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlDataType
			{
				dataType.SetBuilder(builder, this);
			}

			public MemberProxy<SqlDataType> GetDataTypeSlot()
			{
				return CreateMemberProxy(this, (Builder builder) => ref builder.dataType);
			}

			public SqlExpr Expr
			{
				get { return expr.Value; }
				set
				{
					expr.SetValue(value, this);
				}
			}
			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expr);
			}
			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				expr.SetBuilder(builder, this);
			}

			public MemberProxy<SqlExpr> GetExprSlot()
			{
				return CreateMemberProxy(this, (Builder builder) => ref builder.expr);
			}

			public SqlDataType DataType2
			{
				get { return dataType2.Value; }
				set
				{
					dataType2.SetValue(value, this);
				}
			}
			public TBuilder GetDataType2Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlDataType where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlDataType, TNode, TBuilder>(factory, ref dataType2);
			}
			public void SetDataType2Builder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlDataType
			{
				dataType2.SetBuilder(builder, this);
			}

			public MemberProxy<SqlDataType> GetDataType2Slot()
			{
				return CreateMemberProxy(this, (Builder builder) => ref builder.dataType2);
			}

			protected override Db2ArrayDataType BuildImpl()
			{
				// Through Copy, the origin's ARRAY keyword and brackets are kept and the copy is
				// tracked via CopyTrackerToken. Each optional member is wrapped in Option.New, so
				// Copy always gets a non-null argument and takes the builder's value rather than
				// falling back to the origin's.
				if (Origin != null)
					return Origin.Copy(
						dataType: dataType.GetValue(),
						expr: Option.New<SqlExpr>(expr.Builder?.Build() ?? expr.Value),
						dataType2: Option.New<SqlDataType>(dataType2.Builder?.Build() ?? dataType2.Value),
						trackerTokenSource: this.CopyTrackerToken);

				try
				{
					return Db2Emit.Instance.ArrayDataType(
						dataType: dataType.GetValue(),
						expr: expr.Builder?.Build() ?? expr.Value,
						dataType2: dataType2.Builder?.Build() ?? dataType2.Value,
						comments: Comments);
				}
				catch (ArgumentNullException e)
				{
					// Db2Emit raises ArgumentNullException when a required member is missing, and
					// it is turned into the builder's missing-member exception.
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
