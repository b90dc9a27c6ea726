/*
 * Represents a table factor whose source is a general SqlExpr plus a sequence of table factor
 * options, and lets such nodes be created, copied, rewritten, serialized and built step by step.
 * The internal constructors reject null children before chaining to protected constructors that
 * only assign. Code outside the class creates nodes through SqlEmit.Instance or the nested
 * Builder. Children are exposed by position, the expression at slot 0 and the options at slot 1,
 * and the Serializer writes and reads them in that order. NodeFactory creates error nodes that
 * hold source text or a location.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using System.Collections.Immutable;

namespace Miberia.AnsiSql.AST
{
	public class SqlTableOrQueryFactorExpression : SqlTableOrQueryFactorBase
	{
		[Zenletia.Common.AST.Compound.First]
		public readonly SqlExpr TableOrQuery;

		public const string NodeName = "TableOrQueryFactorExpression";

		private static NodeFactory factory;

		private const long uniqueKey = 639276723485858160L;

		/// <summary>
		/// Validation happens in the constructor initializer because no statement can come before
		/// the chained call; MemberValidation throws or returns true, leaving tableOrQuery
		/// unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlTableOrQueryFactorExpression(SqlExpr tableOrQuery, Sequence<ISqlTableFactorOption> options)
			: this(MemberValidation(tableOrQuery, options) ? tableOrQuery : null, options, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlExpr tableOrQuery, Sequence<ISqlTableFactorOption> options)
		{
			// The expression is checked before the options, so when both are null the exception
			// names TableOrQuery.
			string missing = tableOrQuery is null ? "TableOrQuery" : options is null ? "Options" : null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "SqlTableOrQueryFactorExpression must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int parameter only separates this unvalidated constructor from the internal one with
		/// the same two parameters; deserialization goes through it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlTableOrQueryFactorExpression(SqlExpr tableOrQuery, Sequence<ISqlTableFactorOption> options, int __filler)
			: base(options, 0)
		{
			TableOrQuery = tableOrQuery;
		}

		/// <summary>
		/// Validates like the two-argument constructor and also passes the location to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlTableOrQueryFactorExpression(SqlExpr tableOrQuery, Sequence<ISqlTableFactorOption> options, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(tableOrQuery, options) ? tableOrQuery : null, options)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlTableOrQueryFactorExpression(ref LocationInfo locationInfo, SqlExpr tableOrQuery, Sequence<ISqlTableFactorOption> options)
			: base(ref locationInfo, options)
		{
			TableOrQuery = tableOrQuery;
		}

		[ExcludeFromCodeCoverage]
		protected SqlTableOrQueryFactorExpression(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlTableOrQueryFactorExpression(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Passes true for the error flag, so this creates a childless error node; NodeFactory uses
		/// it for location-only errors.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlTableOrQueryFactorExpression(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlTableOrQueryFactorExpression(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.TableOrQueryFactorExpression;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is the expression and slot 1 the options; other indexes throw, which must
			// stay consistent with SlotCount returning 2.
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
		/// Created on first access and cached in the static field afterwards.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<SqlTableOrQueryFactorExpression, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Passing null for tableOrQuery keeps the current expression, so this base-level hook can
		/// only replace the options.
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
		public SqlTableOrQueryFactorExpression Copy(SqlExpr tableOrQuery = null, Sequence<ISqlTableFactorOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps this node's current value, so Copy(tableOrQuery: newExpr)
			// keeps the options and swaps only the expression; no member can be cleared through
			// Copy.
			SqlTableOrQueryFactorExpression copy = SqlEmit.Instance.CreateTableOrQueryFactorExpression(tableOrQuery ?? TableOrQuery, options ?? Options);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Returns a new node built from each child after ctx.Apply.
			return SqlEmit.Instance.CreateTableOrQueryFactorExpression(ctx.Apply<SqlExpr>(TableOrQuery), ctx.Apply<ISqlTableFactorOption>(Options));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<SqlTableOrQueryFactorExpression, Builder>
		{
			protected override SqlTableOrQueryFactorExpression CreateErrorNode(ref LocationInfo location)
			{
				return new SqlTableOrQueryFactorExpression(ref location);
			}

			protected override SqlTableOrQueryFactorExpression CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlTableOrQueryFactorExpression(text);
			}

			public override Builder CreateBuilder(SqlTableOrQueryFactorExpression node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlTableOrQueryFactorExpression>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(SqlTableOrQueryFactorExpression node, SerializerContext ctx)
			{
				ctx.Write<SqlExpr>(node.TableOrQuery);
				SequenceExt.Serialize<ISqlTableFactorOption>(node.Options, ctx);
			}

			protected override SqlTableOrQueryFactorExpression CreateObject(SerializerContext ctx)
			{
				// Reads in the order WriteChildren writes, expression then options, and uses the
				// filler constructor, which skips MemberValidation.
				return new SqlTableOrQueryFactorExpression((SqlExpr)ctx.Read(), Sequence<ISqlTableFactorOption>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlTableOrQueryFactorExpression>
		{
			private BaseBuilder.Member<SqlExpr> tableOrQuery;
			private Sequence<ISqlTableFactorOption> options;
			private SequenceBuilder<ISqlTableFactorOption> optionsBuilder;

			public Builder(SqlTableOrQueryFactorExpression origin = null)
				: base(origin)
			{
				// Copies the origin's members so that unchanged ones survive into BuildImpl.
				if (origin is not null)
				{
					tableOrQuery.Value = origin.TableOrQuery;
					options = origin.Options;
				}
			}

			public override int TypeId => SqlConstants.TableOrQueryFactorExpression;

			public SqlExpr TableOrQuery
			{
				get => tableOrQuery.Value;
				// Rejects null so that a member once assigned cannot be unset through this
				// property.
				set => tableOrQuery.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TableOrQuery value can't be null."), this);
			}

			public TBuilder GetTableOrQueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref tableOrQuery);
			}

			public void SetTableOrQueryBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				tableOrQuery.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
			}

			public MemberProxy<SqlExpr> GetTableOrQuerySlot()
			{
				// The ref accessor ties the proxy to this builder's field, so assignments through
				// the proxy affect the built node.
				return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.tableOrQuery);
			}

			/// <summary>
			/// Created on first use from the current options; once it exists, its Build result is
			/// used instead of the options field.
			/// </summary>
			public SequenceBuilder<ISqlTableFactorOption> OptionsBuilder => optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder<ISqlTableFactorOption>(options));

			public Sequence<ISqlTableFactorOption> Options
			{
				get => options;
				set
				{
					options = value;
					SetModified();
					// Clears the sequence builder so that its older edits no longer override the
					// sequence just assigned.
					optionsBuilder = null;
				}
			}

			protected override SqlTableOrQueryFactorExpression BuildImpl()
			{
				if (Origin is not null)
				{
					// Copy falls back to the origin for any member still null, so only the members
					// that were set change.
					return Origin.Copy(tableOrQuery.GetValue(), optionsBuilder?.Build() ?? options, CopyTrackerToken);
				}
				try
				{
					return SqlEmit.Instance.TableOrQueryFactorExpression(tableOrQuery.GetValue(), optionsBuilder?.Build() ?? options);
				}
				catch (ArgumentNullException e)
				{
					// SqlEmit's null-argument failure is turned into the builder's missing-member
					// exception.
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
