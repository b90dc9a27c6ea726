/*
 * Mutable builder for Db2DeleteStatement nodes. It starts empty or from an existing node, and
 * callers set each clause either as a finished node or as a nested child builder. BuildImpl then
 * turns the builder back into an immutable node. Each optional clause lives in a Member field that
 * holds a value and possibly a builder, while the update options live in a Sequence plus a lazily
 * made SequenceBuilder. At build time a child builder's output is preferred over the stored value,
 * and the presence of an origin decides whether the node is copied or emitted anew.
 */
using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	partial class Db2DeleteStatement
	{
		#region Builder class

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		public partial class Builder : CompoundBuilder<Db2DeleteStatement>
		{
			/// <summary>
			/// With no origin, every member stays at its default and BuildImpl emits a new node;
			/// with an origin, the members start from that node's clauses and BuildImpl copies it.
			/// </summary>
			public Builder(Db2DeleteStatement origin = null) : base(origin)
			{
				if (origin != null)
				{
					// Only clauses the origin actually holds are copied, so an absent clause
					// leaves the member at its default.
					if (origin.FromClause.HasValue) fromClause.Value = origin.FromClause.Value;
					if (origin.CorrelationClause.HasValue) correlationClause.Value = origin.CorrelationClause.Value;
					if (origin.IncludeColumns.HasValue) includeColumns.Value = origin.IncludeColumns.Value;
					if (origin.AssignmentClause.HasValue) assignmentClause.Value = origin.AssignmentClause.Value;
					if (origin.Where.HasValue) where.Value = origin.Where.Value;
					// The sequence is taken as it is, with no HasValue test, because it is a
					// Sequence and not an Option.
					updateOptions = origin.UpdateOptions;
					if (origin.Using.HasValue) @using.Value = origin.Using.Value;
				}
			}

			/// <summary>
			/// Returns the same constant as the node's AstType, so builder and node report the same
			/// type id.
			/// </summary>
			public override int TypeId => Db2Constants.DeleteStatement;

			#region FromClause
			/// <summary>
			/// Holds the FROM clause either as a plain value or as a child builder obtained through
			/// the accessors below; every optional clause repeats this pattern.
			/// </summary>
			private Member<SqlFromClause> fromClause;

			public SqlFromClause FromClause
			{
				get => fromClause.Value;
				set => fromClause.SetValue(value, this);
			}

			public TBuilder GetFromClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlFromClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// The field is passed by reference, so whatever GetBuilder stores lands in this
				// builder's own Member and not in a copy of it.
				return GetBuilder(factory, ref this.fromClause);
			}

			public SqlFromClause.Builder GetFromClauseBuilder()
			{
				// Convenience overload that uses the default SqlFromClause factory and its builder
				// type.
				return GetFromClauseBuilder(SqlFromClause.Factory);
			}

			public void SetFromClauseBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlFromClause
			{
				fromClause.SetBuilder(builder, this);
			}

			public MemberProxy<SqlFromClause> GetFromClauseSlot()
			{
				// The static lambda returns a reference to the field, so the proxy reads and
				// writes this builder's member without a capturing closure.
				return CreateMemberProxy(this, static arg => ref arg.fromClause);
			}

			#endregion
			#region CorrelationClause
			private Member<SqlAsCorrelationName> correlationClause;

			public SqlAsCorrelationName CorrelationClause
			{
				get => correlationClause.Value;
				set => correlationClause.SetValue(value, this);
			}

			public TBuilder GetCorrelationClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlAsCorrelationName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.correlationClause);
			}

			public void SetCorrelationClauseBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlAsCorrelationName
			{
				correlationClause.SetBuilder(builder, this);
			}

			public MemberProxy<SqlAsCorrelationName> GetCorrelationClauseSlot()
			{
				return CreateMemberProxy(this, static arg => ref arg.correlationClause);
			}

			#endregion
			#region IncludeColumns
			private Member<Db2IncludeColumns> includeColumns;

			public Db2IncludeColumns IncludeColumns
			{
				get => includeColumns.Value;
				set => includeColumns.SetValue(value, this);
			}

			public TBuilder GetIncludeColumnsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Db2IncludeColumns
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.includeColumns);
			}

			public Db2IncludeColumns.Builder GetIncludeColumnsBuilder()
			{
				return GetIncludeColumnsBuilder(Db2IncludeColumns.Factory);
			}

			public void SetIncludeColumnsBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : Db2IncludeColumns
			{
				includeColumns.SetBuilder(builder, this);
			}

			public MemberProxy<Db2IncludeColumns> GetIncludeColumnsSlot()
			{
				return CreateMemberProxy(this, static arg => ref arg.includeColumns);
			}

			#endregion
			#region AssignmentClause
			private Member<SqlUpdateSetClause> assignmentClause;

			public SqlUpdateSetClause AssignmentClause
			{
				get => assignmentClause.Value;
				set => assignmentClause.SetValue(value, this);
			}

			public TBuilder GetAssignmentClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlUpdateSetClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.assignmentClause);
			}

			public SqlUpdateSetClause.Builder GetAssignmentClauseBuilder()
			{
				return GetAssignmentClauseBuilder(SqlUpdateSetClause.Factory);
			}

			public void SetAssignmentClauseBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlUpdateSetClause
			{
				assignmentClause.SetBuilder(builder, this);
			}

			public MemberProxy<SqlUpdateSetClause> GetAssignmentClauseSlot()
			{
				return CreateMemberProxy(this, static arg => ref arg.assignmentClause);
			}

			#endregion
			#region Where
			private Member<SqlWhereClause> where;

			public SqlWhereClause Where
			{
				get => where.Value;
				set => where.SetValue(value, this);
			}

			public TBuilder GetWhereBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlWhereClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.where);
			}

			public void SetWhereBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlWhereClause
			{
				where.SetBuilder(builder, this);
			}

			public MemberProxy<SqlWhereClause> GetWhereSlot()
			{
				return CreateMemberProxy(this, static arg => ref arg.where);
			}

			#endregion
			#region UpdateOptions
			private Sequence<SqlUpdateOption> updateOptions;
			private SequenceBuilder<SqlUpdateOption> updateOptionsBuilder;
			/// <summary>
			/// Created only on first access, from the sequence current at that moment; once it
			/// exists, BuildImpl builds from it and no longer looks at updateOptions.
			/// </summary>
			public SequenceBuilder<SqlUpdateOption> UpdateOptionsBuilder => updateOptionsBuilder ?? (updateOptionsBuilder = CreateSequenceBuilder(updateOptions));

			public Sequence<SqlUpdateOption> UpdateOptions
			{
				get => updateOptions;
				// Dropping the cached builder makes the next UpdateOptionsBuilder access start
				// from the new sequence, and stops BuildImpl from using edits made to the old one;
				// SetModified is called directly because this field is not a Member.
				set { updateOptions = value; SetModified(); updateOptionsBuilder = null; }
			}
			#endregion
			#region Using
			private Member<SqlUsing> @using;

			public SqlUsing Using
			{
				get => @using.Value;
				set => @using.SetValue(value, this);
			}

			public TBuilder GetUsingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlUsing
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.@using);
			}

			public SqlUsing.Builder GetUsingBuilder()
			{
				return GetUsingBuilder(SqlUsing.Factory);
			}

			public void SetUsingBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlUsing
			{
				@using.SetBuilder(builder, this);
			}

			public MemberProxy<SqlUsing> GetUsingSlot()
			{
				return CreateMemberProxy(this, static arg => ref arg.@using);
			}

			#endregion
			protected override Db2DeleteStatement BuildImpl()
			{
				// An origin means this builder is editing an existing node: Copy keeps that node's
				// Delete keyword and records the copy through CopyTrackerToken.
				if (Origin != null)
				{
					// Every member is wrapped in Option.New, so Copy replaces all of them with the
					// builder's state; for each, if the Member holds a builder its Build() result
					// is used, otherwise its Value, and likewise updateOptionsBuilder before
					// updateOptions.
					return Origin.Copy(Option.New(fromClause.Builder?.Build() ?? fromClause.Value), Option.New(correlationClause.Builder?.Build() ?? correlationClause.Value), Option.New(includeColumns.Builder?.Build() ?? includeColumns.Value), Option.New(assignmentClause.Builder?.Build() ?? assignmentClause.Value), Option.New(where.Builder?.Build() ?? where.Value), updateOptionsBuilder?.Build() ?? updateOptions, Option.New(@using.Builder?.Build() ?? @using.Value), CopyTrackerToken);
				}

				try
				{
					// Without an origin a fresh node is emitted from the same member choices, with
					// the builder's Comments attached.
					return Db2Emit.Instance.DeleteStatement(fromClause.Builder?.Build() ?? fromClause.Value, correlationClause.Builder?.Build() ?? correlationClause.Value, includeColumns.Builder?.Build() ?? includeColumns.Value, assignmentClause.Builder?.Build() ?? assignmentClause.Value, where.Builder?.Build() ?? where.Value, updateOptionsBuilder?.Build() ?? updateOptions, @using.Builder?.Build() ?? @using.Value, this.Comments);
				}
				catch (ArgumentNullException ex)
				{
					// Any ArgumentNullException raised while emitting is handed to
					// GetMissingMemberException, and that method's result is thrown instead.
					throw GetMissingMemberException(ex);
				}
			}
		}
		#endregion Builder class
	}
}
