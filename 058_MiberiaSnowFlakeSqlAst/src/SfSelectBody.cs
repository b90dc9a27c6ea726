/*
 * Represents a Snowflake SELECT body node made of three child sequences: start options,
 * comma-separated columns, and trailing clauses. It also offers typed lookups for the first
 * fetch-limit, QUALIFY or TOP clause among the trailing clauses. Public constructors reject a null
 * sequence before chaining to protected overloads, while the error and raw-text constructors build
 * placeholder nodes for the factory. Traversal reads the children through three numbered slots, in
 * the same order the serializer writes and reads them. The nested Builder either copies an
 * existing node with changed members or emits a new one through SfEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
	public class SfSelectBody : SqlSelectBody
	{
		public const string NodeName = "SelectBody";
		private static readonly Nil InitToken;
		private static NodeFactory factory;
		/// <summary>
		/// Returned as the Serializer's Key below to tag serialized nodes of this type.
		/// </summary>
		private const long uniqueKey = 639276724022956151L;

		/// <summary>
		/// Scans SelectBodyClauses on each access and returns the first SfFetchLimit, or null when
		/// there is none; any later fetch-limit clauses are ignored.
		/// </summary>
		public SfFetchLimit FetchLimitClause => SelectBodyClauses.FirstOrDefault(clause => clause is SfFetchLimit) as SfFetchLimit;
		public SqlQualify QualifyClause => SelectBodyClauses.FirstOrDefault(clause => clause is SqlQualify) as SqlQualify;
		/// <summary>
		/// Looks only in SelectBodyClauses, so a TOP held among StartOptions is not returned here,
		/// even though SfTop also implements the start-option interface.
		/// </summary>
		public SfTop TopClause => SelectBodyClauses.FirstOrDefault(clause => clause is SfTop) as SfTop;

		/// <summary>
		/// Validation runs inside the constructor initializer, so a null argument throws
		/// ArgumentNullException before the base constructor runs; the trailing 0 selects the
		/// protected overload instead of recursing into this one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfSelectBody(Sequence<ISqlSelectBodyStartOption> startOptions, Sequence<SqlExpr, SqlComma> columns, Sequence<SqlSelectBodyClause> selectBodyClauses)
			: this(MemberValidation(startOptions, columns, selectBodyClauses) ? startOptions : null, columns, selectBodyClauses, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Sequence<ISqlSelectBodyStartOption> startOptions, Sequence<SqlExpr, SqlComma> columns, Sequence<SqlSelectBodyClause> selectBodyClauses)
		{
			// Only the first null is reported, checked in the order StartOptions, Columns,
			// SelectBodyClauses; for example, if both columns and clauses are null, the exception
			// names Columns.
			string n = startOptions == null ? "StartOptions" : columns == null ? "Columns" : selectBodyClauses == null ? "SelectBodyClauses" : null;
			if (n != null)
			{
				throw new ArgumentNullException(n, "SfSelectBody must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The __filler parameter only tells this overload apart and performs no validation; the
		/// serializer also calls it, passing 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfSelectBody(Sequence<ISqlSelectBodyStartOption> startOptions, Sequence<SqlExpr, SqlComma> columns, Sequence<SqlSelectBodyClause> selectBodyClauses, int __filler)
			: base(startOptions, columns, selectBodyClauses, 0)
		{
			// Discarded read of InitToken, which the static constructor copies from
			// SfLanguageServices.InitToken.
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		internal SfSelectBody(Sequence<ISqlSelectBodyStartOption> startOptions, Sequence<SqlExpr, SqlComma> columns, Sequence<SqlSelectBodyClause> selectBodyClauses, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(startOptions, columns, selectBodyClauses) ? startOptions : null, columns, selectBodyClauses)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SfSelectBody(ref LocationInfo locationInfo, Sequence<ISqlSelectBodyStartOption> startOptions, Sequence<SqlExpr, SqlComma> columns, Sequence<SqlSelectBodyClause> selectBodyClauses)
			: base(ref locationInfo, startOptions, columns, selectBodyClauses)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected SfSelectBody(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal SfSelectBody(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Error-node constructor that passes isError true to the base with no children;
		/// NodeFactory uses it for location-based error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SfSelectBody(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected SfSelectBody(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		static SfSelectBody()
		{
			InitToken = SfLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => SfConstants.SelectBody;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order 0 StartOptions, 1 Columns, 2 SelectBodyClauses matches SlotCount 3
			// and the serializer order; any other index throws.
			switch (index)
			{
				case 0:
					return StartOptions.Fill(ref slot);
				case 1:
					return Columns.Fill(ref slot);
				case 2:
					return SelectBodyClauses.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		/// <summary>
		/// Created on first access and then cached in the static factory field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SfSelectBody, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		public SfSelectBody Copy(Sequence<ISqlSelectBodyStartOption> startOptions = null, Sequence<SqlExpr, SqlComma> columns = null, Sequence<SqlSelectBodyClause> selectBodyClauses = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Each null argument falls back to this node's current member, so calling Copy with no
			// arguments keeps all three sequences, and Copy cannot set a member to null.
			SfSelectBody n = SfEmit.Instance.CreateSelectBody(startOptions ?? StartOptions, columns ?? Columns, selectBodyClauses ?? SelectBodyClauses);
			TrackCopy(n, trackerTokenSource);
			return n;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Runs the replacer context over each child sequence and emits a new node from the
			// results.
			return SfEmit.Instance.CreateSelectBody(ctx.Apply<ISqlSelectBodyStartOption>(StartOptions), ctx.Apply<SqlExpr, SqlComma>(Columns), ctx.Apply<SqlSelectBodyClause>(SelectBodyClauses));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => SfLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfSelectBody, Builder>
		{
			protected override SfSelectBody CreateErrorNode(ref LocationInfo location)
			{
				return new SfSelectBody(ref location);
			}

			protected override SfSelectBody CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SfSelectBody(text);
			}

			public override Builder CreateBuilder(SfSelectBody node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SfSelectBody>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(SfSelectBody node, SerializerContext ctx)
			{
				// Writes the sequences in slot order; CreateObject reads them back in that same
				// order, so the two methods must change together.
				node.StartOptions.Serialize(ctx);
				node.Columns.Serialize(ctx);
				node.SelectBodyClauses.Serialize(ctx);
			}

			protected override SfSelectBody CreateObject(SerializerContext ctx)
			{
				// Uses the filler overload, which skips MemberValidation.
				return new SfSelectBody(Sequence<ISqlSelectBodyStartOption>.Read(ctx), Sequence<SqlExpr, SqlComma>.Read(ctx), Sequence<SqlSelectBodyClause>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfSelectBody>
		{
			private Sequence<ISqlSelectBodyStartOption> startOptions;
			private SequenceBuilder<ISqlSelectBodyStartOption> startOptionsBuilder;
			private Sequence<SqlExpr, SqlComma> columns;
			private SequenceBuilder<SqlExpr, SqlComma> columnsBuilder;
			private Sequence<SqlSelectBodyClause> selectBodyClauses;
			private SequenceBuilder<SqlSelectBodyClause> selectBodyClausesBuilder;

			/// <summary>
			/// When built from an existing node, the builder starts with that node's sequences;
			/// otherwise all three stay null until set.
			/// </summary>
			public Builder(SfSelectBody origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					startOptions = origin.StartOptions;
					columns = origin.Columns;
					selectBodyClauses = origin.SelectBodyClauses;
				}
			}

			public override int TypeId => SfConstants.SelectBody;

			/// <summary>
			/// Created lazily from the current sequence; once it exists, BuildImpl uses its built
			/// result in place of startOptions.
			/// </summary>
			public SequenceBuilder<ISqlSelectBodyStartOption> StartOptionsBuilder => startOptionsBuilder ?? (startOptionsBuilder = CreateSequenceBuilder<ISqlSelectBodyStartOption>(startOptions));

			public Sequence<ISqlSelectBodyStartOption> StartOptions
			{
				get => startOptions;
				set
				{
					startOptions = value;
					SetModified();
					// Dropping the cached builder lets the newly assigned sequence win in
					// BuildImpl; without this, an older builder would override it.
					startOptionsBuilder = null;
				}
			}

			public SequenceBuilder<SqlExpr, SqlComma> ColumnsBuilder => columnsBuilder ?? (columnsBuilder = CreateSequenceBuilder<SqlExpr, SqlComma>(columns));

			public Sequence<SqlExpr, SqlComma> Columns
			{
				get => columns;
				set
				{
					columns = value;
					SetModified();
					columnsBuilder = null;
				}
			}

			public SequenceBuilder<SqlSelectBodyClause> SelectBodyClausesBuilder => selectBodyClausesBuilder ?? (selectBodyClausesBuilder = CreateSequenceBuilder<SqlSelectBodyClause>(selectBodyClauses));

			public Sequence<SqlSelectBodyClause> SelectBodyClauses
			{
				get => selectBodyClauses;
				set
				{
					selectBodyClauses = value;
					SetModified();
					selectBodyClausesBuilder = null;
				}
			}

			protected override SfSelectBody BuildImpl()
			{
				// With an origin, Copy fills any still-null member from the origin. Without one,
				// nulls reach SfEmit, and the resulting ArgumentNullException is rethrown through
				// GetMissingMemberException.
				if (Origin != null)
				{
					return Origin.Copy(startOptionsBuilder?.Build() ?? startOptions, columnsBuilder?.Build() ?? columns, selectBodyClausesBuilder?.Build() ?? selectBodyClauses, CopyTrackerToken);
				}
				try
				{
					return SfEmit.Instance.SelectBody(startOptionsBuilder?.Build() ?? startOptions, columnsBuilder?.Build() ?? columns, selectBodyClausesBuilder?.Build() ?? selectBodyClauses);
				}
				catch (ArgumentNullException x)
				{
					throw GetMissingMemberException(x);
				}
			}
		}
	}
}
