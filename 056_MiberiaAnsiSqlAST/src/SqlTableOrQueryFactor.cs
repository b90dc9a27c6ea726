/*
 * Represents a table factor whose source is a SqlName plus a sequence of table factor options, and
 * lets such nodes be created, copied, rewritten, serialized and built step by step. The internal
 * constructors check both children for null before chaining to protected constructors that only
 * assign them. Code outside the class creates nodes through SqlEmit.Instance or the nested
 * Builder, which reaches SqlEmit through Copy or directly. GetSlot exposes the children by
 * position, the name at 0 and the options at 1, and the nested Serializer writes and reads them in
 * that same order. Error nodes hold source text or a location instead of children, and NodeFactory
 * creates them.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Collections.Immutable;

namespace Miberia.AnsiSql.AST
{
	public class SqlTableOrQueryFactor : SqlTableOrQueryFactorBase, ISqlSingleTableReference, ISqlTableReference, ISqlCompound, ICompound, IAst, Zenletia.Common.Visitor.IVisitable<IAst>, ILocatable, ISql, ISqlNamedElement, ISqlReferencedElement
	{
		[Zenletia.Common.AST.Compound.First]
		public readonly SqlName TableOrQuery;

		public const string NodeName = "TableOrQueryFactor";

		private static NodeFactory factory;

		private const long uniqueKey = 639276723485856712L;

		/// <summary>
		/// Returns the same SqlName as GetName, since the node keeps no separate base-table member.
		/// </summary>
		public SqlName GetBaseTableName() => TableOrQuery;

		#region SqlNamedElement support
		public ISqlName GetName() => TableOrQuery;
		#endregion

		#region SqlNamedElement support
		/// <summary>
		/// Looks for a SqlAsCorrelationName among the options; when there is none, the
		/// null-conditional gives null, so a factor without an alias reports no alias.
		/// </summary>
		public ISqlName GetTableAlias() => GetOption<SqlAsCorrelationName>()?.CorrelationName.Value;
		#endregion

		/// <summary>
		/// MemberValidation runs inside the constructor initializer because no statement may come
		/// before the chained call; it either throws or returns true, so tableOrQuery passes
		/// through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlTableOrQueryFactor(SqlName tableOrQuery, Sequence<ISqlTableFactorOption> options)
			: this(MemberValidation(tableOrQuery, options) ? tableOrQuery : null, options, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlName tableOrQuery, Sequence<ISqlTableFactorOption> options)
		{
			// TableOrQuery is tested first, so when both arguments are null the exception names
			// TableOrQuery.
			string missing = tableOrQuery is null ? "TableOrQuery" : options is null ? "Options" : null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "SqlTableOrQueryFactor must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int parameter only makes this signature differ from the internal (SqlName, Sequence)
		/// constructor; this path assigns without validation, and the Serializer uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlTableOrQueryFactor(SqlName tableOrQuery, Sequence<ISqlTableFactorOption> options, int __filler)
			: base(options, 0)
		{
			TableOrQuery = tableOrQuery;
		}

		/// <summary>
		/// Validates like the two-argument constructor, but passes the location to the base so the
		/// node keeps its source position.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlTableOrQueryFactor(SqlName tableOrQuery, Sequence<ISqlTableFactorOption> options, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(tableOrQuery, options) ? tableOrQuery : null, options)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlTableOrQueryFactor(ref LocationInfo locationInfo, SqlName tableOrQuery, Sequence<ISqlTableFactorOption> options)
			: base(ref locationInfo, options)
		{
			TableOrQuery = tableOrQuery;
		}

		[ExcludeFromCodeCoverage]
		protected SqlTableOrQueryFactor(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlTableOrQueryFactor(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Always passes true for the error flag, so the result is an error node with no children;
		/// NodeFactory uses it for location-only errors.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlTableOrQueryFactor(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlTableOrQueryFactor(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.TableOrQueryFactor;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is the name and slot 1 the options, and any other index throws, so SlotCount
			// must stay 2 as long as these two branches exist.
			if (index == 0)
			{
				return slot.Fill((ICompound)TableOrQuery);
			}
			if (index == 1)
			{
				return Options.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		/// <summary>
		/// Created on first access and then reused from the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<SqlTableOrQueryFactor, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Passes null for tableOrQuery, which Copy treats as keeping the current name, so only the
		/// options can change through this base-level hook.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override SqlTableOrQueryFactorBase CopyTableOrQueryFactorBase(Sequence<ISqlTableFactorOption> options, ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(null, options, trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		protected override SqlTableFactor CopyTableFactor(Sequence<ISqlTableFactorOption> options, ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(null, options, trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		public SqlTableOrQueryFactor Copy(SqlName tableOrQuery = null, Sequence<ISqlTableFactorOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Each null argument falls back to this node's current value, so Copy(options:
			// newOptions) keeps TableOrQuery and replaces only the options; Copy therefore cannot
			// clear a member to null.
			SqlTableOrQueryFactor copy = SqlEmit.Instance.CreateTableOrQueryFactor(tableOrQuery ?? TableOrQuery, options ?? Options);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Builds a new node from ctx.Apply on each child instead of modifying this one.
			return SqlEmit.Instance.CreateTableOrQueryFactor(ctx.Apply<SqlName>(TableOrQuery), ctx.Apply<ISqlTableFactorOption>(Options));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<SqlTableOrQueryFactor, Builder>
		{
			protected override SqlTableOrQueryFactor CreateErrorNode(ref LocationInfo location)
			{
				return new SqlTableOrQueryFactor(ref location);
			}

			protected override SqlTableOrQueryFactor CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlTableOrQueryFactor(text);
			}

			public override Builder CreateBuilder(SqlTableOrQueryFactor node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlTableOrQueryFactor>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(SqlTableOrQueryFactor node, SerializerContext ctx)
			{
				ctx.Write<SqlName>(node.TableOrQuery);
				SequenceExt.Serialize<ISqlTableFactorOption>(node.Options, ctx);
			}

			protected override SqlTableOrQueryFactor CreateObject(SerializerContext ctx)
			{
				// Reads the name and then the options, the order WriteChildren writes them,
				// through the filler constructor, so no null check runs here.
				return new SqlTableOrQueryFactor((SqlName)ctx.Read(), Sequence<ISqlTableFactorOption>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlTableOrQueryFactor>
		{
			private BaseBuilder.Member<SqlName> tableOrQuery;
			private Sequence<ISqlTableFactorOption> options;
			private SequenceBuilder<ISqlTableFactorOption> optionsBuilder;

			public Builder(SqlTableOrQueryFactor origin = null)
				: base(origin)
			{
				// With an origin the builder starts from that node's members; without one both
				// stay unset until they are assigned.
				if (origin is not null)
				{
					tableOrQuery.Value = origin.TableOrQuery;
					options = origin.Options;
				}
			}

			public override int TypeId => SqlConstants.TableOrQueryFactor;

			public SqlName TableOrQuery
			{
				get => tableOrQuery.Value;
				set => tableOrQuery.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TableOrQuery value can't be null."), this);
			}

			public TBuilder GetTableOrQueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref tableOrQuery);
			}

			public void SetTableOrQueryBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				tableOrQuery.SetBuilder((IAstBuilder<SqlName>)builder, this);
			}

			public MemberProxy<SqlName> GetTableOrQuerySlot()
			{
				// The proxy works on this builder's own tableOrQuery field through a ref accessor,
				// so changes made through it reach BuildImpl.
				return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.tableOrQuery);
			}

			/// <summary>
			/// Created on first use from the current options; once it exists, its built result
			/// takes precedence over the options field in BuildImpl.
			/// </summary>
			public SequenceBuilder<ISqlTableFactorOption> OptionsBuilder => optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder<ISqlTableFactorOption>(options));

			public Sequence<ISqlTableFactorOption> Options
			{
				get => options;
				set
				{
					options = value;
					SetModified();
					// Dropping the sequence builder makes BuildImpl use the newly assigned
					// sequence instead of earlier edits made through OptionsBuilder.
					optionsBuilder = null;
				}
			}

			protected override SqlTableOrQueryFactor BuildImpl()
			{
				if (Origin is not null)
				{
					// With an origin the node comes from Copy, so a member still null falls back
					// to the origin's value instead of failing.
					return Origin.Copy(tableOrQuery.GetValue(), optionsBuilder?.Build() ?? options, CopyTrackerToken);
				}
				try
				{
					return SqlEmit.Instance.TableOrQueryFactor(tableOrQuery.GetValue(), optionsBuilder?.Build() ?? options);
				}
				catch (ArgumentNullException e)
				{
					// A null member reported by SqlEmit is rethrown through
					// GetMissingMemberException.
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
