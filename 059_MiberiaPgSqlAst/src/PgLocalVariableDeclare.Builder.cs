/*
 * Provides a mutable builder for PgLocalVariableDeclare nodes. The builder can start empty or be
 * seeded from an existing node. Callers set each child either as a finished node or through a
 * nested child builder, and BuildImpl then produces an immutable node. Every child except the
 * CONSTANT flag sits in a Member slot that keeps either a value or a builder; at build time a
 * builder, when present, wins over the stored value. Seeded builders rebuild through Origin.Copy,
 * which keeps copy tracking, while fresh builders go through PgEmit, whose null-argument failures
 * are reported as missing-member errors.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common.Tools;

namespace Miberia.Pg.Sql.Ast
{
	public partial class PgLocalVariableDeclare : SqlLocalVariableDeclare, IPgAst
	{
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgLocalVariableDeclare>
		{		
			/// <summary>
			/// Each Member holds either a plain value or a child builder for one child; SetValue
			/// and SetBuilder receive this builder, and BuildImpl builds the child builder when one
			/// is set, otherwise it uses the stored value.
			/// </summary>
			private Member<SqlNameList> variablesNames;
			/// <summary>
			/// CONSTANT is kept as a tri-state flag rather than as the node's keyword: null keeps
			/// the origin's keyword on Copy, true adds Keyword.Constant, false removes it.
			/// </summary>
			private bool? constant;
			private Member<SqlTypeAttribute> dataType;
			private Member<SqlCollate> collate;
			private Member<SqlNotNullClause> notNull;
			private Member<SqlLocalVariableAssignExpression> assignExpression;
			
			public Builder(PgLocalVariableDeclare origin = null) : base(origin)
			{
				// Seeding copies the origin's children, so a seeded builder that is built
				// unchanged reproduces the origin's values; optional children are copied only when
				// present, and absent ones leave the slot at its default.
				if (origin != null)
				{
					// Assigned straight to Value rather than through SetValue, so seeding does not
					// take the setter path that later edits use.
					variablesNames.Value = origin.VariablesNames;
					if (origin.Constant.HasValue)
					{
						// Only the presence of the keyword is kept: a node with CONSTANT seeds
						// true, and a node without it leaves the flag null.
						this.constant = origin.Constant.HasValue;
					}
					if (origin.DataType.HasValue)
					{
						dataType.Value = origin.DataType.Value;
					}
					if (origin.Collate.HasValue)
					{
						collate.Value = origin.Collate.Value;
					}
					if (origin.NotNull.HasValue)
					{
						notNull.Value = origin.NotNull.Value;
					}
					if (origin.AssignExpression.HasValue)
					{
						assignExpression.Value = origin.AssignExpression.Value;
					}
				}
			}
			
			public override int TypeId
			{
				get
				{
					return PgConstants.LocalVariableDeclare;
				}
			}
			
			public SqlNameList VariablesNames
			{
				get
				{
					return variablesNames.Value; 
				}
				set 
				{
					// The name list is required, so null is rejected here rather than at build
					// time; the optional children below accept null.
					variablesNames.SetValue(value ?? throw new ArgumentNullException("value", "VariablesNames value can't be null."), this);
				}
			}
			
			public TBuilder GetVariablesNamesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlNameList where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Passes the slot by ref, so the base GetBuilder can read the slot and replace its
				// stored builder or value in place.
				return ((IBaseBuilder)this).GetBuilder(factory, ref variablesNames);
			}
			
			public SqlNameList.Builder GetVariablesNamesBuilder()
			{
				return GetVariablesNamesBuilder(SqlNameList.Factory);
			}
			
			public void SetVariablesNamesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNameList
			{
				variablesNames.SetBuilder(builder, this);
			}
			
			
			public MemberProxy<SqlNameList> GetVariablesNamesSlot()
			{
				// The static lambda returns a ref to the field, letting the proxy read and write
				// this builder's slot without capturing any state.
				return CreateMemberProxy(this, static (Builder builder) => ref builder.variablesNames);
			}
			
			public bool? Constant
			{
				get
				{
					return constant; 
				}
				set 
				{
					constant = value;
					// Constant is a plain field rather than a Member, so the builder must be
					// marked modified by hand.
					SetModified();
				}
			}
			
			
			public SqlTypeAttribute DataType
			{
				get
				{
					return dataType.Value; 
				}
				set 
				{
					dataType.SetValue(value, this);
				}
			}
			
			public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlTypeAttribute where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref dataType);
			}
			
			
			public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlTypeAttribute
			{
				dataType.SetBuilder(builder, this);
			}
			
			
			public MemberProxy<SqlTypeAttribute> GetDataTypeSlot()
			{
				return CreateMemberProxy(this, static (Builder builder) => ref builder.dataType);
			}
			
			
			public SqlCollate Collate
			{
				get
				{
					return collate.Value; 
				}
				set 
				{
					collate.SetValue(value, this);
				}
			}
			
			public TBuilder GetCollateBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlCollate where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref collate);
			}
			
			
			public void SetCollateBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCollate
			{
				collate.SetBuilder(builder, this);
			}
			
			
			public MemberProxy<SqlCollate> GetCollateSlot()
			{
				return CreateMemberProxy(this, static (Builder builder) => ref builder.collate);
			}
			
			
			public SqlNotNullClause NotNull
			{
				get
				{
					return notNull.Value; 
				}
				set 
				{
					notNull.SetValue(value, this);
				}
			}
			
			public TBuilder GetNotNullBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlNotNullClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref notNull);
			}
			
			
			public void SetNotNullBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNotNullClause
			{
				notNull.SetBuilder(builder, this);
			}
			
			
			public MemberProxy<SqlNotNullClause> GetNotNullSlot()
			{
				return CreateMemberProxy(this, static (Builder builder) => ref builder.notNull);
			}
			
			
			public SqlLocalVariableAssignExpression AssignExpression
			{
				get
				{
					return assignExpression.Value; 
				}
				set 
				{
					assignExpression.SetValue(value, this);
				}
			}
			
			public TBuilder GetAssignExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlLocalVariableAssignExpression where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref assignExpression);
			}
			
			
			public void SetAssignExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLocalVariableAssignExpression
			{
				assignExpression.SetBuilder(builder, this);
			}
			
			
			public MemberProxy<SqlLocalVariableAssignExpression> GetAssignExpressionSlot()
			{
				return CreateMemberProxy(this, static (Builder builder) => ref builder.assignExpression);
			}
			
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Generated code")]
			protected override PgLocalVariableDeclare BuildImpl()
			{
				// With an origin, the node is rebuilt through Copy, which keeps the copy-tracking
				// token. Each optional child is wrapped with Option.New, so Copy always takes the
				// builder's slot rather than the origin's, while constant follows Copy's bool?
				// rules.
				if(this.Origin != null)
				{
					return this.Origin.Copy(variablesNames.Builder != null ? variablesNames.Builder.Build(): variablesNames.Value,
						constant,
						Option.New<SqlTypeAttribute>(dataType.Builder != null ? dataType.Builder.Build(): dataType.Value),
						Option.New<SqlCollate>(collate.Builder != null ? collate.Builder.Build(): collate.Value),
						Option.New<SqlNotNullClause>(notNull.Builder != null ? notNull.Builder.Build(): notNull.Value),
						Option.New<SqlLocalVariableAssignExpression>(assignExpression.Builder != null ? assignExpression.Builder.Build(): assignExpression.Value),
						CopyTrackerToken);
				}
				// Without an origin, the node is emitted fresh with the builder's comments; a
				// missing required child surfaces from PgEmit as ArgumentNullException and is
				// rethrown as the exception GetMissingMemberException builds from it.
				try		
				{
					return PgEmit.Instance.LocalVariableDeclare(variablesNames.Builder != null ? variablesNames.Builder.Build(): variablesNames.Value,
						constant,
						dataType.Builder != null ? dataType.Builder.Build(): dataType.Value,
						collate.Builder != null ? collate.Builder.Build(): collate.Value,
						notNull.Builder != null ? notNull.Builder.Build(): notNull.Value,
						assignExpression.Builder != null ? assignExpression.Builder.Build(): assignExpression.Value,
						base.Comments);
				} catch(ArgumentNullException ex){
					throw GetMissingMemberException(ex);
				}	
			}
		}
	}
}
