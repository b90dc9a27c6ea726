// Added: the first commit uses this node class (the parser builds it; the emitter, delegate provider, matchers
// and converter take it) but does not hold it; written from its callers, in the form of the other node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
	/// <summary>
	/// The body of a Teradata SELECT (start options, select list and clauses).
	/// </summary>
	public class TdSelectBody : SqlSelectBody, IT12DataAst
	{

		/// <summary>
		/// Hides the base NodeName. The children are StartOptions, Columns and SelectBodyClauses,
		/// all inherited from SqlSelectBody; this class declares no fields of its own.
		/// </summary>
		public new const string NodeName = "SelectBody";
		/// <summary>
		/// Every constructor reads this field, so this class's static initialization, including its
		/// access to TdLanguageServices, has run before a node is created.
		/// </summary>
		private static readonly Nil InitToken = TdLanguageServices.InitToken;
		private static NodeFactory factory;
		/// <summary>
		/// Used only as the Serializer's Key.
		/// </summary>
		private const long uniqueKey = 639276700912166230L;

		/// <summary>
		/// MemberValidation runs first and either returns true or throws, so startOptions is always
		/// passed on. Only null is rejected here, not an empty sequence.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdSelectBody(Sequence<ISqlSelectBodyStartOption> startOptions, Sequence<SqlExpr, SqlComma> columns, Sequence<SqlSelectBodyClause> selectBodyClauses) : this(MemberValidation(startOptions, columns, selectBodyClauses) ? startOptions : default, columns, selectBodyClauses, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		internal TdSelectBody(Sequence<ISqlSelectBodyStartOption> startOptions, Sequence<SqlExpr, SqlComma> columns, Sequence<SqlSelectBodyClause> selectBodyClauses, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(startOptions, columns, selectBodyClauses) ? startOptions : default, columns, selectBodyClauses)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Sequence<ISqlSelectBodyStartOption> startOptions, Sequence<SqlExpr, SqlComma> columns, Sequence<SqlSelectBodyClause> selectBodyClauses)
		{
			// Checks run in order, so with columns and selectBodyClauses both null, the exception
			// names Columns.
			string missingMember =
				startOptions == null ? "StartOptions" :
				columns == null ? "Columns" :
				selectBodyClauses == null ? "SelectBodyClauses" :
				null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "TdSelectBody must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Hands all three sequences to the SqlSelectBody constructor, which holds them.
		/// CreateObject calls this constructor, so deserialized nodes skip validation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdSelectBody(Sequence<ISqlSelectBodyStartOption> startOptions, Sequence<SqlExpr, SqlComma> columns, Sequence<SqlSelectBodyClause> selectBodyClauses, int __filler) : base(startOptions, columns, selectBodyClauses, 0)
		{
			_ = InitToken;

		}

		/// <summary>
		/// Location-aware form of the same pass-through, reached from the internal constructor only
		/// after validation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdSelectBody(ref LocationInfo locationInfo, Sequence<ISqlSelectBodyStartOption> startOptions, Sequence<SqlExpr, SqlComma> columns, Sequence<SqlSelectBodyClause> selectBodyClauses) : base(ref locationInfo, startOptions, columns, selectBodyClauses)
		{
			_ = InitToken;

		}

		/// <summary>
		/// The error constructors hold no sequences. NodeFactory uses the text form and the
		/// ref-location form, the latter with isError true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdSelectBody(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdSelectBody(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdSelectBody(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TdSelectBody(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.SelectBody;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slots 0–2 are the three sequences in source order, each filling the slot itself.
			// Other indexes throw, which matches SlotCount of 3.
			return index switch
			{
				0 => StartOptions.Fill(ref slot),
				1 => Columns.Fill(ref slot),
				2 => SelectBodyClauses.Fill(ref slot),
				_ => throw new ArgumentException("Index out of bounds"),
			};
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		public static Factory<TdSelectBody, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Null arguments keep the current sequences. For example, Copy(columns: c) keeps the start
		/// options and clauses and replaces only the select list. The result comes from TdEmit and
		/// is linked to this node by TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdSelectBody Copy(Sequence<ISqlSelectBodyStartOption> startOptions = null, Sequence<SqlExpr, SqlComma> columns = null, Sequence<SqlSelectBodyClause> selectBodyClauses = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdSelectBody copy = TdEmit.Instance.CreateSelectBody(startOptions ?? StartOptions, columns ?? Columns, selectBodyClauses ?? SelectBodyClauses);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer to each sequence and rebuilds the node through the emitter.
			return TdEmit.Instance.CreateSelectBody(ctx.Apply(StartOptions), ctx.Apply(Columns), ctx.Apply(SelectBodyClauses));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdSelectBody, Builder>
		{
			protected override TdSelectBody CreateErrorNode(ref LocationInfo location)
			{
				return new TdSelectBody(ref location);
			}

			protected override TdSelectBody CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdSelectBody(text);
			}

			public override Builder CreateBuilder(TdSelectBody node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate. The three sequences must be written and
		/// read in the same order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdSelectBody>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(TdSelectBody node, SerializerContext ctx)
			{
				node.StartOptions.Serialize(ctx);
				node.Columns.Serialize(ctx);
				node.SelectBodyClauses.Serialize(ctx);
			}

			protected override TdSelectBody CreateObject(SerializerContext ctx)
			{
				// Reads the sequences in the order they were written and passes them to the filler
				// constructor, which does not validate them.
				return new TdSelectBody(Sequence<ISqlSelectBodyStartOption>.Read(ctx), Sequence<SqlExpr, SqlComma>.Read(ctx), Sequence<SqlSelectBodyClause>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TdSelectBody>
		{
			/// <summary>
			/// All three members are plain fields with no child builders, only values.
			/// </summary>
			private Sequence<ISqlSelectBodyStartOption> startOptionsMember;
			private Sequence<SqlExpr, SqlComma> columnsMember;
			private Sequence<SqlSelectBodyClause> selectBodyClausesMember;

			public Builder(TdSelectBody origin = null) : base(origin)
			{
				// Seeded from the origin, so an untouched builder rebuilds the same sequences.
				if (origin != null)
				{
					startOptionsMember = origin.StartOptions;
					columnsMember = origin.Columns;
					selectBodyClausesMember = origin.SelectBodyClauses;
				}
			}

			public override int TypeId => TdConstants.SelectBody;

			public Sequence<ISqlSelectBodyStartOption> StartOptions
			{
				get => startOptionsMember;
				set
				{
					// Accepts null. With an origin, Copy then falls back to the origin's sequence;
					// without one, the emitter receives the null.
					startOptionsMember = value;
					SetModified();
				}
			}

			public Sequence<SqlExpr, SqlComma> Columns
			{
				get => columnsMember;
				set
				{
					columnsMember = value;
					SetModified();
				}
			}

			public Sequence<SqlSelectBodyClause> SelectBodyClauses
			{
				get => selectBodyClausesMember;
				set
				{
					selectBodyClausesMember = value;
					SetModified();
				}
			}

			protected override TdSelectBody BuildImpl()
			{
				try
				{
					// With an origin, Copy passes the tracker token and fills null members from
					// the origin. Without one, the members go to the emitter unchanged. An
					// ArgumentNullException from either path is rethrown through
					// GetMissingMemberException.
					if (Origin != null)
						return Origin.Copy(startOptionsMember, columnsMember, selectBodyClausesMember, CopyTrackerToken);
					return TdEmit.Instance.CreateSelectBody(startOptionsMember, columnsMember, selectBodyClausesMember);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
