/*
 * Defines the T-SQL SELECT body node, which holds three sequences: start options, comma-separated
 * columns, and the clauses that follow the column list. On top of the ANSI base, it adds lookup of
 * the first FOR clause and the first OPTION clause, and ties the node to the T-SQL language
 * services. Every constructor reads a static field taken from TSqlLanguageServices, so that static
 * value is in place before any instance exists. Validating constructors, the Serializer, Copy,
 * Replace and the Builder all move the three sequences in the same order. New instances are
 * produced through TSqlEmit.Instance.
 */
using System;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
	public class TSqlSelectBody: SqlSelectBody, ITSqlAst
	{
		public const string NodeName = "SelectBody";

		/// <summary>
		/// Returns the first FOR clause among the body clauses, or null when there is none. Any
		/// later FOR clauses are ignored.
		/// </summary>
		public TSqlForClause ForClause => SelectBodyClauses.FirstOrDefault(clause => clause is TSqlForClause) as TSqlForClause;

		/// <summary>
		/// Applies the same first-match rule to OPTION clauses, returning null when there is none.
		/// </summary>
		public TSqlOptionClause OptionClause => SelectBodyClauses.FirstOrDefault(clause => clause is TSqlOptionClause) as TSqlOptionClause;

		/// <summary>
		/// Reading this field in each constructor guarantees that the class's static initializer,
		/// and with it the read of TSqlLanguageServices.InitToken, has run.
		/// </summary>
		private static readonly Nil InitToken = TSqlLanguageServices.InitToken;

#region Constructors

		[ExcludeFromCodeCoverage]
		internal TSqlSelectBody(
			Sequence<ISqlSelectBodyStartOption> startOptions,
			Sequence<SqlExpr, SqlComma> columns,
			Sequence<SqlSelectBodyClause> selectBodyClauses
		):
			this(MemberValidation(startOptions, columns, selectBodyClauses) ? startOptions : null, columns, selectBodyClauses, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			Sequence<ISqlSelectBodyStartOption> startOptions,
			Sequence<SqlExpr, SqlComma> columns,
			Sequence<SqlSelectBodyClause> selectBodyClauses
		)
		{
			// The checks run in member order and only the first null is reported. For example, if
			// both columns and selectBodyClauses are null, the error names "Columns".
			var argumentName = 
				startOptions == null ? "StartOptions" :
				columns == null ? "Columns" :
				selectBodyClauses == null ? "SelectBodyClauses" :
				null;
			if( argumentName != null ) { throw new System.ArgumentNullException(argumentName, "TSqlSelectBody must not contain null members." ); }
			return true;
		}

		/// <summary>
		/// Skips validation; the serializer's CreateObject calls this constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlSelectBody(
			Sequence<ISqlSelectBodyStartOption> startOptions,
			Sequence<SqlExpr, SqlComma> columns,
			Sequence<SqlSelectBodyClause> selectBodyClauses,
			int __filler
		):
			base(startOptions, columns, selectBodyClauses, 0)
		{
			var _ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		internal TSqlSelectBody(
			Sequence<ISqlSelectBodyStartOption> startOptions,
			Sequence<SqlExpr, SqlComma> columns,
			Sequence<SqlSelectBodyClause> selectBodyClauses,
			ref LocationInfo locationInfo
		):
			this(ref locationInfo, MemberValidation(startOptions, columns, selectBodyClauses) ? startOptions : null, columns, selectBodyClauses)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlSelectBody(
			ref LocationInfo locationInfo,
			Sequence<ISqlSelectBodyStartOption> startOptions,
			Sequence<SqlExpr, SqlComma> columns,
			Sequence<SqlSelectBodyClause> selectBodyClauses
		):
			base(ref locationInfo, startOptions, columns, selectBodyClauses)
		{
			var _ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlSelectBody(
			ref LocationInfo locationInfo,
			bool isError
		):
			base(ref locationInfo, isError)
		{
			var _ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlSelectBody(
			Sequence<PlainAtom> text
		):
			base(text)
		{
			var _ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlSelectBody(
			ref LocationInfo locationInfo
		):
			base(ref locationInfo, true)
		{
			var _ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlSelectBody(
			PlainAtom node
		):
			base(node)
		{
			var _ = InitToken;
		}
#endregion

#region Children Access

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.SelectBody; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot( int index, ref Slot slot ) { switch( index ) {
			case 0: return StartOptions.Fill(ref slot);
			case 1: return Columns.Fill(ref slot);
			case 2: return SelectBodyClauses.Fill(ref slot);
			default: throw new ArgumentException( "Index out of bounds" ); } }

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }
#endregion
#region Factory

		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public new static Factory<TSqlSelectBody, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<TSqlSelectBody, Builder>
		{
			protected override TSqlSelectBody CreateErrorNode(ref LocationInfo location) { return new TSqlSelectBody(ref location); }
			protected override TSqlSelectBody CreateErrorNode(Sequence<PlainAtom> text) { return new TSqlSelectBody(text); }
			public override Builder CreateBuilder( TSqlSelectBody node ) { return new Builder( node ); }
		}
#endregion
#region Copy

		[ExcludeFromCodeCoverage]
		public TSqlSelectBody Copy(
			Sequence<ISqlSelectBodyStartOption> startOptions = null, 
			Sequence<SqlExpr, SqlComma> columns = null, 
			Sequence<SqlSelectBodyClause> selectBodyClauses = null,
			ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			// Each null argument keeps the current sequence. For example, Copy(columns: c) keeps
			// StartOptions and SelectBodyClauses and replaces only the columns.
			var result = TSqlEmit.Instance.CreateSelectBody(startOptions ?? StartOptions, columns ?? Columns, selectBodyClauses ?? SelectBodyClauses );
			TrackCopy( result, trackerTokenSource );
			return result;
		}
#endregion
	#region Replace

	[ExcludeFromCodeCoverage]
	protected override Compound Replace( ReplacerContext ctx ) { return TSqlEmit.Instance.CreateSelectBody( ctx.Apply(StartOptions), ctx.Apply(Columns), ctx.Apply(SelectBodyClauses)); }
	#endregion

	[ExcludeFromCodeCoverage]
	public override LanguageServices Services => TSqlLanguageServices.Instance;

#region Serializer

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlSelectBody>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// This key identifies the serializer and must differ from the key of every other node
			/// serializer.
			/// </summary>
			const long uniqueKey = 0x08DF2ACB15CFBF74L;

			protected override void WriteChildren( TSqlSelectBody node, SerializerContext ctx)
			{
				// CreateObject reads the sequences back in this same order.
				node.StartOptions.Serialize(ctx);
				node.Columns.Serialize(ctx);
				node.SelectBodyClauses.Serialize(ctx);
			}

			protected override TSqlSelectBody CreateObject( SerializerContext ctx)
			{
				return new TSqlSelectBody(
					Sequence<ISqlSelectBodyStartOption>.Read(ctx),
					Sequence<SqlExpr, SqlComma>.Read(ctx),
					Sequence<SqlSelectBodyClause>.Read(ctx),
					0
				);
			}
		}
#endregion
#region Builder
		[ExcludeFromCodeCoverage]
		public new class Builder: CompoundBuilder<TSqlSelectBody>
		{
			/// <summary>
			/// An origin's sequences are copied into the plain fields; sequence builders are
			/// created later, and only on demand.
			/// </summary>
			public Builder(TSqlSelectBody origin=null): base(origin)
			{
				if( origin != null )
				{
					startOptions = origin.StartOptions;
					columns = origin.Columns;
					selectBodyClauses = origin.SelectBodyClauses;
				}
			}

			public override int TypeId { get { return TSqlConstants.SelectBody; } }


			/// <summary>
			/// Each member pairs a plain sequence with a lazily created SequenceBuilder; once the
			/// builder exists, its output takes precedence at build time.
			/// </summary>
			SequenceBuilder<ISqlSelectBodyStartOption> startOptionsBuilder;
			Sequence<ISqlSelectBodyStartOption> startOptions;
			public SequenceBuilder<ISqlSelectBodyStartOption> StartOptionsBuilder
			{
				// On first access, the builder is seeded from the current sequence. Later changes
				// made through it are then used in place of the plain field.
				get { return startOptionsBuilder = startOptionsBuilder ?? CreateSequenceBuilder(startOptions); }
			} 

			public Sequence<ISqlSelectBodyStartOption> StartOptions
			{
				get { return startOptions; }
				set 
				{
					startOptions = value;
					SetModified();
					// Discarding the builder ensures that the newly assigned sequence is the one
					// used at build time.
					startOptionsBuilder = null;
				}
			}
			SequenceBuilder<SqlExpr, SqlComma> columnsBuilder;
			Sequence<SqlExpr, SqlComma> columns;
			public SequenceBuilder<SqlExpr, SqlComma> ColumnsBuilder
			{
				// The builder is seeded from the current columns and reused on later accesses.
				get { return columnsBuilder = columnsBuilder ?? CreateSequenceBuilder(columns); }
			} 

			public Sequence<SqlExpr, SqlComma> Columns
			{
				get { return columns; }
				set 
				{
					columns = value;
					SetModified();
					// Dropping the builder makes BuildImpl use the assigned columns.
					columnsBuilder = null;
				}
			}
			SequenceBuilder<SqlSelectBodyClause> selectBodyClausesBuilder;
			Sequence<SqlSelectBodyClause> selectBodyClauses;
			public SequenceBuilder<SqlSelectBodyClause> SelectBodyClausesBuilder
			{
				// The builder is seeded from the current clauses and reused on later accesses.
				get { return selectBodyClausesBuilder = selectBodyClausesBuilder ?? CreateSequenceBuilder(selectBodyClauses); }
			} 

			public Sequence<SqlSelectBodyClause> SelectBodyClauses
			{
				get { return selectBodyClauses; }
				set 
				{
					selectBodyClauses = value;
					SetModified();
					// Dropping the builder makes BuildImpl use the assigned clauses.
					selectBodyClausesBuilder = null;
				}
			}
			protected override TSqlSelectBody BuildImpl()
			{
				// With an origin, Copy receives each sequence. A null sequence falls back to the
				// origin's value, because Copy treats null as "keep".
				if( Origin != null ) { return Origin.Copy(startOptionsBuilder?.Build() ?? startOptions, columnsBuilder?.Build() ?? columns, selectBodyClausesBuilder?.Build() ?? selectBodyClauses, CopyTrackerToken); }
				// Without an origin, a null member ends up as an ArgumentNullException, which is
				// rethrown as a missing-member error naming the builder's member.
				try { return TSqlEmit.Instance.SelectBody(startOptionsBuilder?.Build() ?? startOptions, columnsBuilder?.Build() ?? columns, selectBodyClausesBuilder?.Build() ?? selectBodyClauses); }
				catch( ArgumentNullException ex ) { throw GetMissingMemberException(ex); }
			}
		}
#endregion
	}
}
