/*
 * Represents a T12Data UPDATE statement as a syntax-tree node. It extends the ANSI SQL update node
 * with two optional children: an isolated-loading clause after the update start and a FROM clause
 * after the target table. The six children keep one fixed order: start, isolated loading, target,
 * from, set clause, options. GetSlot, the serializer's write and read, Replace and Copy all rely
 * on that order, so a change to one must be made in all. Internal constructors check the required
 * members for null and then hand off to protected ones, which the nested Builder and serializer
 * also reach. GetCategory labels the statement by the extension of the file being converted.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.T12Data.Sql.Ast
{
	[GrammarElement("UPDATE", true, false)]
	public class TdUpdateStatement : SqlUpdateStatement, IT12DataAst, ITdIsolatedLoadingDml

	{
		/// <summary>
		/// Holds an empty Option when the statement has no isolated-loading clause;
		/// HasIsolatedLoadingClause tests exactly this.
		/// </summary>
		[After("UpdateStart")]
		public readonly Option<TdWithIsolatedLoading> WithIsolatedLoading;
		/// <summary>
		/// Holds an empty Option when there is no FROM clause; HasFromClause overrides the base
		/// answer from this field alone.
		/// </summary>
		[After("TargetTable")]
		public readonly Option<SqlFromClause> FromNode;

		public const string NodeName = "UpdateStatement";
		static readonly Nil InitToken = TdLanguageServices.InitToken;
		static NodeFactory factory;
		/// <summary>
		/// Returned as the nested Serializer's Key, so changing it changes the key that serializer
		/// reports.
		/// </summary>
		const long uniqueKey = 639276723623909699L;

		public override bool HasFromClause()
		{
			return FromNode.HasValue;
		}
		public bool HasIsolatedLoadingClause()
		{
			return WithIsolatedLoading.HasValue;
		}

		/// <summary>
		/// Matches the current conversion entry's file name against both suffixes, ignoring case,
		/// so "JOB.MLOAD" or "a.ml" gives "Multi Load" and "a.sql" gives "DML".
		/// </summary>
		public string GetCategory(IElementsContext elementsContext)
		{
			if (
				new[]
				{
					".ml",
					".mload"
				}.Any(
				(item) => elementsContext.CurrentDetailedConversionEntry.FileName.EndsWith(
					item,
					StringComparison.OrdinalIgnoreCase)))
			{
				return "Multi Load";
			}

			return "DML";
		}

		/// <summary>
		/// Validation runs inside the constructor initializer, so null members are rejected before
		/// the base constructor runs. The conditional always yields updateStart, since
		/// MemberValidation either returns true or throws. The trailing 0 only selects the
		/// protected overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdUpdateStatement(SqlUpdateStart updateStart, Option<TdWithIsolatedLoading> withIsolatedLoading, Sequence<ISqlUpdateTarget> targetTable, Option<SqlFromClause> fromNode, SqlUpdateSetClause setClause, Sequence<SqlUpdateOption> updateOptions)
			:
			this(
				MemberValidation(updateStart, targetTable, setClause, updateOptions)
				? updateStart : default, 
				withIsolatedLoading,
				targetTable,
				fromNode,
				setClause,
				updateOptions,
				0)
		{ }

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlUpdateStart updateStart, Sequence<ISqlUpdateTarget> targetTable, SqlUpdateSetClause setClause, Sequence<SqlUpdateOption> updateOptions)
		{
			// Reports the first null member in declaration order: with both targetTable and
			// setClause null, the exception names "TargetTable". The two Option members are not
			// checked here.
			var nullMember =
				updateStart == null ? "UpdateStart" :
				targetTable == null ? "TargetTable" :
				setClause == null ? "SetClause" :
				updateOptions == null ? "UpdateOptions" :
				default;
			if (nullMember != default)
			{
				throw new ArgumentNullException(nullMember, $"{nameof(TdUpdateStatement)} must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Performs no null checks; the validating internal constructor and the serializer's
		/// CreateObject both reach the base through here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdUpdateStatement(SqlUpdateStart updateStart, Option<TdWithIsolatedLoading> withIsolatedLoading, Sequence<ISqlUpdateTarget> targetTable, Option<SqlFromClause> fromNode, SqlUpdateSetClause setClause, Sequence<SqlUpdateOption> updateOptions, int __filler)
			: base(updateStart, targetTable, setClause, updateOptions, 0)
		{
			// Reading the static field makes sure this class's static initializer, and so
			// TdLanguageServices.InitToken, has run before the node is used.
			_ = InitToken;
			WithIsolatedLoading = withIsolatedLoading;
			FromNode = fromNode;

		}

		/// <summary>
		/// Same validation as the other internal constructor, but keeps the source location by
		/// passing it by reference to the located base constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdUpdateStatement(SqlUpdateStart updateStart, Option<TdWithIsolatedLoading> withIsolatedLoading, Sequence<ISqlUpdateTarget> targetTable, Option<SqlFromClause> fromNode, SqlUpdateSetClause setClause, Sequence<SqlUpdateOption> updateOptions, ref LocationInfo locationInfo)
			: 
			this(
				ref locationInfo,
				MemberValidation(updateStart, targetTable, setClause, updateOptions)
				? updateStart : default, 
				withIsolatedLoading, 
				targetTable,
				fromNode, 
				setClause, 
				updateOptions)
		{ }

		[ExcludeFromCodeCoverage]
		protected TdUpdateStatement(ref LocationInfo locationInfo, SqlUpdateStart updateStart, Option<TdWithIsolatedLoading> withIsolatedLoading, Sequence<ISqlUpdateTarget> targetTable, Option<SqlFromClause> fromNode, SqlUpdateSetClause setClause, Sequence<SqlUpdateOption> updateOptions)
			: base(ref locationInfo, updateStart, targetTable, setClause, updateOptions)
		{
			_ = InitToken;
			WithIsolatedLoading = withIsolatedLoading;
			FromNode = fromNode;
		}

		/// <summary>
		/// Builds an error node that carries only a location, with no children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdUpdateStatement(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ _ = InitToken; }
		/// <summary>
		/// Builds an error node from raw text atoms; NodeFactory uses this for unparsable text.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdUpdateStatement(Sequence<PlainAtom> text)
			: base(text)
		{ _ = InitToken; }

		/// <summary>
		/// Always marks the node as an error; NodeFactory's location-based CreateErrorNode uses
		/// this overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdUpdateStatement(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{ _ = InitToken; }
		[ExcludeFromCodeCoverage]
		protected TdUpdateStatement(PlainAtom node)
			: base(node)
		{ _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.UpdateStatement;

		/// <summary>
		/// Maps child indexes 0 to 5 to the members in grammar order. Option and Sequence members
		/// fill the slot themselves, so an absent clause still takes an index. Any other index
		/// throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(UpdateStart);
				case 1:
					return WithIsolatedLoading.Fill(ref slot);
				case 2:
					return TargetTable.Fill(ref slot);
				case 3:
					return FromNode.Fill(ref slot);
				case 4:
					return slot.Fill(SetClause);
				case 5:
					return UpdateOptions.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
 		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 6;

		/// <summary>
		/// The factory is created on first access and kept in the static field for later calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TdUpdateStatement, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// A null or default argument keeps this node's current value. The Option parameters are
		/// nullable, so passing an empty Option clears a clause while omitting it keeps the clause.
		/// Required members cannot be nulled this way because of the ?? fallbacks. TrackCopy links
		/// the new node to the tracker token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdUpdateStatement Copy(SqlUpdateStart updateStart = null, Option<TdWithIsolatedLoading>? withIsolatedLoading = default, Sequence<ISqlUpdateTarget> targetTable = null, Option<SqlFromClause>? fromNode = default, SqlUpdateSetClause setClause = null, Sequence<SqlUpdateOption> updateOptions = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = TdEmit.Instance.CreateUpdateStatement(updateStart ?? this.UpdateStart,
				withIsolatedLoading != null ?  withIsolatedLoading.Value : this.WithIsolatedLoading,
				targetTable ?? this.TargetTable,
				fromNode != null ? fromNode.Value : this.FromNode,
				setClause ?? this.SetClause,
				updateOptions ?? this.UpdateOptions
				);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Applies the replacer to every child in slot order and always emits a new node, even if
		/// nothing changed.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateUpdateStatement(ctx.Apply(this.UpdateStart), ctx.Apply(this.WithIsolatedLoading), ctx.Apply(this.TargetTable), ctx.Apply(this.FromNode), ctx.Apply(this.SetClause), ctx.Apply(this.UpdateOptions));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdUpdateStatement, Builder>
		{
			protected override TdUpdateStatement CreateErrorNode(ref LocationInfo location)
			{
				return new TdUpdateStatement(ref location);
			}

			protected override TdUpdateStatement CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdUpdateStatement(text);
			}

			public override Builder CreateBuilder(TdUpdateStatement node)
			{
				return new Builder(node);
			}
		}
		/// <summary>
		/// WriteChildren and CreateObject must read and write the same six members in the same
		/// order. Otherwise a deserialized node gets its children in the wrong members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdUpdateStatement>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(TdUpdateStatement node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.UpdateStart);
				node.WithIsolatedLoading.Serialize(ctx);
				node.TargetTable.Serialize(ctx);
				node.FromNode.Serialize(ctx);
				ctx.Write(node.SetClause);
				node.UpdateOptions.Serialize(ctx);
			}

			protected override TdUpdateStatement CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Uses the filler constructor, so a deserialized node is not re-validated for null
				// members.
				return new TdUpdateStatement((SqlUpdateStart)ctx.Read(), Option<TdWithIsolatedLoading>.Read(ctx), Sequence<ISqlUpdateTarget>.Read(ctx), Option<SqlFromClause>.Read(ctx), (SqlUpdateSetClause)ctx.Read(), Sequence<SqlUpdateOption>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// Member fields hold either a finished child or a child builder; each sequence has a plain
		/// Sequence plus a SequenceBuilder created only on demand.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TdUpdateStatement>
		{
			Member<SqlUpdateStart> updateStart;
			Member<TdWithIsolatedLoading> withIsolatedLoading;
			Sequence<ISqlUpdateTarget> targetTable;
			SequenceBuilder<ISqlUpdateTarget> targetTableBuilder;
			Member<SqlFromClause> fromNode;
			Member<SqlUpdateSetClause> setClause;
			Sequence<SqlUpdateOption> updateOptions;
			SequenceBuilder<SqlUpdateOption> updateOptionsBuilder;

			/// <summary>
			/// Without an origin every member starts unset. With one, Option members are copied
			/// only when present, so an absent clause stays unset rather than being stored as null.
			/// </summary>
			public Builder(TdUpdateStatement origin = null) : base(origin)
			{
				if (origin is object)
				{
					this.updateStart.Value = origin.UpdateStart;
					if (origin.WithIsolatedLoading.HasValue)
					{
						this.withIsolatedLoading.Value = origin.WithIsolatedLoading.Value;
					}
					this.targetTable = origin.TargetTable;
					if (origin.FromNode.HasValue)
					{
						this.fromNode.Value = origin.FromNode.Value;
					}
					this.setClause.Value = origin.SetClause;
					this.updateOptions = origin.UpdateOptions;
				}
			}

			public override int TypeId => TdConstants.UpdateStatement;

			public SqlUpdateStart UpdateStart
			{
				get { return this.updateStart.Value; }
				set
				{
					// UpdateStart is required, so null is refused here instead of failing later in
					// BuildImpl.
					this.updateStart.SetValue(value ?? throw new ArgumentNullException(nameof (value), $"{nameof (UpdateStart) } value can't be null."), this);
				}
			}

			public TBuilder GetUpdateStartBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlUpdateStart where TBuilder: BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.updateStart);
			}

			public void SetUpdateStartBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode: SqlUpdateStart
			{
				this.updateStart.SetBuilder((Zenletia.Common.AST.IAstBuilder<SqlUpdateStart>)builder, this);
			}

			public MemberProxy<SqlUpdateStart> GetUpdateStartSlot()
			{
			    return CreateMemberProxy<Builder, SqlUpdateStart>(this, static (builder) => ref builder.updateStart);
			}

			public TdWithIsolatedLoading WithIsolatedLoading
			{
				get { return this.withIsolatedLoading.Value; }
				// Unlike the required members, null is accepted here and means the clause is
				// absent.
				set { this.withIsolatedLoading.SetValue(value, this); }
			}

			public TBuilder GetWithIsolatedLoadingBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode: TdWithIsolatedLoading where TBuilder: BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.withIsolatedLoading);
			}

			public void SetWithIsolatedLoadingBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode: TdWithIsolatedLoading
			{
				this.withIsolatedLoading.SetBuilder((Zenletia.Common.AST.IAstBuilder<TdWithIsolatedLoading>)builder, this);
			}

			public MemberProxy<TdWithIsolatedLoading> GetWithIsolatedLoadingSlot()
			{
			    return CreateMemberProxy<Builder, TdWithIsolatedLoading>(this, static (builder) => ref builder.withIsolatedLoading);
			}

			public SequenceBuilder<ISqlUpdateTarget> TargetTableBuilder
			{
				// Created from the sequence as it stands on first access; after that, BuildImpl
				// uses this builder's result in place of targetTable.
				get { return this.targetTableBuilder ?? (this.targetTableBuilder = this.CreateSequenceBuilder(this.targetTable)); }
			}
			public Sequence<ISqlUpdateTarget> TargetTable
			{
				get { return this.targetTable; }
				// Dropping the builder makes the newly assigned sequence win, rather than earlier
				// edits made through TargetTableBuilder.
				set
				{
					this.targetTable = value;
					this.SetModified();
					this.targetTableBuilder = default;
				}
			}

			public SqlFromClause FromNode
			{
				get { return this.fromNode.Value; }
				set { this.fromNode.SetValue(value, this); }
			}

			public TBuilder GetFromNodeBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlFromClause where TBuilder: BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.fromNode);
			}
			public SqlFromClause.Builder GetFromNodeBuilder() => GetFromNodeBuilder<SqlFromClause, SqlFromClause.Builder>(SqlFromClause.Factory);

			public void SetFromNodeBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode: SqlFromClause
			{
				this.fromNode.SetBuilder((Zenletia.Common.AST.IAstBuilder<SqlFromClause>)builder, this);
			}

			public MemberProxy<SqlFromClause> GetFromNodeSlot()
			{
			    return CreateMemberProxy<Builder, SqlFromClause>(this, static (builder) => ref builder.fromNode);
			}

			public SqlUpdateSetClause SetClause
			{
				get { return this.setClause.Value; }
				set
				{
					this.setClause.SetValue(value ?? throw new ArgumentNullException(nameof (value), $"{nameof (SetClause) } value can't be null."), this);
				}
			}

			public TBuilder GetSetClauseBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlUpdateSetClause where TBuilder: BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.setClause);
			}
			public SqlUpdateSetClause.Builder GetSetClauseBuilder() => GetSetClauseBuilder<SqlUpdateSetClause, SqlUpdateSetClause.Builder>(SqlUpdateSetClause.Factory);

			public void SetSetClauseBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode: SqlUpdateSetClause
			{
				this.setClause.SetBuilder((Zenletia.Common.AST.IAstBuilder<SqlUpdateSetClause>)builder, this);
			}

			public MemberProxy<SqlUpdateSetClause> GetSetClauseSlot()
			{
			    return CreateMemberProxy<Builder, SqlUpdateSetClause>(this, static (builder) => ref builder.setClause);
			}

			public SequenceBuilder<SqlUpdateOption> UpdateOptionsBuilder
			{
				// Works like TargetTableBuilder: created lazily, and once it exists BuildImpl
				// builds from it rather than from updateOptions.
				get { return this.updateOptionsBuilder ?? (this.updateOptionsBuilder = this.CreateSequenceBuilder(this.updateOptions)); }
			}
			public Sequence<SqlUpdateOption> UpdateOptions
			{
				get { return this.updateOptions; }
				// Clearing the builder ensures BuildImpl returns the assigned value and not a
				// stale builder result.
				set
				{
					this.updateOptions = value;
					this.SetModified();
					this.updateOptionsBuilder = default;
				}
			}

			/// <summary>
			/// For each member, a child builder's Build result takes priority over the stored
			/// value. With an origin the result goes through Copy, which keeps the origin's value
			/// for anything still null and records the copy with CopyTrackerToken. Without one, a
			/// new node is emitted. A missing required member's ArgumentNullException is then
			/// turned into the builder's missing-member exception.
			/// </summary>
			protected override TdUpdateStatement BuildImpl()
			{
				if (this.Origin is object)
				{
					return this.Origin.Copy(this.updateStart.GetValue(), Option.New(((IBuilder<TdWithIsolatedLoading>)this.withIsolatedLoading.Builder)?.Build() ?? this.withIsolatedLoading.Value), this.targetTableBuilder?.Build() ?? this.targetTable, Option.New(((IBuilder<SqlFromClause>)this.fromNode.Builder)?.Build() ?? this.fromNode.Value), ((IBuilder<SqlUpdateSetClause>)this.setClause.Builder)?.Build() ?? this.setClause.Value, this.updateOptionsBuilder?.Build() ?? this.updateOptions, this.CopyTrackerToken);
				}
				try
				{
					return TdEmit.Instance.UpdateStatement(updateStart.GetValue(),
((IBuilder<TdWithIsolatedLoading>)this.withIsolatedLoading.Builder)?.Build() ?? this.withIsolatedLoading.Value,
this.targetTableBuilder?.Build() ?? this.targetTable,
((IBuilder<SqlFromClause>)this.fromNode.Builder)?.Build() ?? this.fromNode.Value,
((IBuilder<SqlUpdateSetClause>)this.setClause.Builder)?.Build() ?? this.setClause.Value,
this.updateOptionsBuilder?.Build() ?? this.updateOptions);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
