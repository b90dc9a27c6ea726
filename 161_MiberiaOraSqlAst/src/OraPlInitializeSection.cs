/*
 * Represents a PL/SQL initialization section as an immutable syntax-tree node with three children:
 * a BEGIN keyword, a sequence of statements and an optional exception-handler section. Nodes are
 * built in one of two ways. Internal constructors check that the required children are non-null,
 * while protected ones skip that check and are used for deserialization and error nodes. The
 * nested Serializer writes the three children in slot order and reads them back in that same
 * order. Copy, Replace and the nested Builder all create new nodes through OraEmit, and the
 * Builder either edits a copy of an origin node or assembles a fresh one.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST; 
using Miberia.Assessment.AssessmentMode;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Ora.Sql.Ast
{
	public class OraPlInitializeSection : OraCompound, IScriptTopLevelElement
	{
		#region Children
		public readonly SqlKeyword Begin;
		public readonly Sequence<Miberia.AnsiSql.AST.ISqlStatement> Statement;
		/// <summary>
		/// An empty Option means the section has no exception handler; it is the only child that
		/// may be absent.
		/// </summary>
		public readonly Option<SqlExceptionHandlerSection> ExceptionHandlerClause;

		#endregion
		public const string NodeName = "PlInitializeSection";

		/// <summary>
		/// Validates the required children first and then forwards to the unchecked overload; the
		/// trailing 0 only selects that overload and is never read.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPlInitializeSection(SqlKeyword begin,    Sequence<Miberia.AnsiSql.AST.ISqlStatement> statement, Option<SqlExceptionHandlerSection> exceptionHandlerClause)
		: this(MemberValidation(begin, statement) ? begin : null, statement, exceptionHandlerClause, 0) { }

		/// <summary>
		/// Checks Begin before Statement, so if both are null the exception names Begin. It returns
		/// true so it can sit inside a constructor-initializer conditional, which then always
		/// passes begin through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword begin, Sequence<Miberia.AnsiSql.AST.ISqlStatement> statement)
		{
			string missingMember =
				 begin == null ? "Begin" :
				 statement == null ? "Statement" :
				   null;
			if (missingMember != null)
				throw new ArgumentNullException(missingMember, "OraPlInitializeSection must not contain null members.");
			return true;
		}

		/// <summary>
		/// Assigns children without any null check; the serializer's CreateObject uses this
		/// overload, so deserialized data is not validated again.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPlInitializeSection(SqlKeyword begin,    Sequence<Miberia.AnsiSql.AST.ISqlStatement> statement, Option<SqlExceptionHandlerSection> exceptionHandlerClause, int __filler)
			: base(0)
		{
			this.Begin = begin;
			this.Statement = statement;
			this.ExceptionHandlerClause = exceptionHandlerClause;
		}

		/// <summary>
		/// Same validation as the first constructor, but it also records the source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPlInitializeSection(
				SqlKeyword begin,    Sequence<Miberia.AnsiSql.AST.ISqlStatement> statement, Option<SqlExceptionHandlerSection> exceptionHandlerClause, 
				ref LocationInfo locationInfo
		) : this(ref locationInfo, MemberValidation(begin, statement) ? begin : null, statement, exceptionHandlerClause)
		{ }

		[ExcludeFromCodeCoverage]
		protected OraPlInitializeSection(
				ref LocationInfo locationInfo,
				SqlKeyword begin,    Sequence<Miberia.AnsiSql.AST.ISqlStatement> statement, Option<SqlExceptionHandlerSection> exceptionHandlerClause
		) : base(ref locationInfo, false)
		{
			this.Begin = begin;
			this.Statement = statement;
			this.ExceptionHandlerClause = exceptionHandlerClause;
		}

		/// <summary>
		/// These overloads create error nodes from a location, from raw text or from a single atom,
		/// and leave every child field at its default.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPlInitializeSection(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal OraPlInitializeSection(Sequence<PlainAtom> text) : base(text) { }

		[ExcludeFromCodeCoverage]
		protected internal OraPlInitializeSection(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }

		[ExcludeFromCodeCoverage]
		protected OraPlInitializeSection(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.PlInitializeSection;

		/// <summary>
		/// Maps slot 0 to Begin, 1 to the statements and 2 to the optional handler; any other index
		/// throws, matching SlotCount of 3.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(Begin);
				case 1: return Statement.Fill(ref slot);
				case 2: return ExceptionHandlerClause.Fill(ref slot);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		/// <summary>
		/// Created on the first read of Factory and reused afterwards.
		/// </summary>
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<OraPlInitializeSection, OraPlInitializeSection.Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraPlInitializeSection, OraPlInitializeSection.Builder>
		{
			protected override OraPlInitializeSection CreateErrorNode(ref LocationInfo location)
				=> new OraPlInitializeSection(ref location);

			protected override OraPlInitializeSection CreateErrorNode(Sequence<PlainAtom> text)
				=> new OraPlInitializeSection(text);

			public override Builder CreateBuilder(OraPlInitializeSection node)
				=> new Builder(node);
		}

		/// <summary>
		/// Returned as the serializer's Key.
		/// </summary>
		private const long uniqueKey = 639276723780409562L;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraPlInitializeSection>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// CreateObject reads children positionally, so this write order must stay Begin,
			/// Statement, ExceptionHandlerClause.
			/// </summary>
			protected override void WriteChildren(OraPlInitializeSection node, SerializerContext ctx)
			{
				ctx.Write(node.Begin);
				node.Statement.Serialize(ctx);
				node.ExceptionHandlerClause.Serialize(ctx);
			}

			protected override OraPlInitializeSection CreateObject(SerializerContext ctx)
			{
				return new OraPlInitializeSection(
					(SqlKeyword)ctx.Read(),
					Sequence<Miberia.AnsiSql.AST.ISqlStatement>.Read(ctx),
					Option<SqlExceptionHandlerSection>.Read(ctx),
					0
				);
			}
		}

		/// <summary>
		/// A null statement keeps the current sequence. For the handler, a null nullable Option
		/// keeps the current handler, while a supplied Option, even an empty one, replaces it.
		/// Begin cannot be overridden.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraPlInitializeSection Copy(
				Sequence<Miberia.AnsiSql.AST.ISqlStatement> statement = null, Option<SqlExceptionHandlerSection>? exceptionHandlerClause = null,
				ICopyTrackerTokenSource trackerTokenSource = null
		) {
			var copy = OraEmit.Instance.CreatePlInitializeSection(Begin,
				statement ?? this.Statement,
				exceptionHandlerClause != null ? exceptionHandlerClause.Value : this.ExceptionHandlerClause
			);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Passes every child, Begin included, through the replacer context and rebuilds the node
		/// from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreatePlInitializeSection(
				ctx.Apply(Begin),
				ctx.Apply(Statement),
				ctx.Apply(ExceptionHandlerClause)
			);
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraPlInitializeSection>
		{

			/// <summary>
			/// Holds the plain statement sequence; if StatementBuilder has been created, its built
			/// result takes precedence over this value in BuildImpl.
			/// </summary>
			private Sequence<Miberia.AnsiSql.AST.ISqlStatement> statement;
			private SequenceBuilder<Miberia.AnsiSql.AST.ISqlStatement> statementBuilder;
			private Member<SqlExceptionHandlerSection> exceptionHandlerClause;
			public Builder(OraPlInitializeSection origin = null) : base(origin)
			{
				// Begin is not held by the builder; an origin's Begin carries over only through
				// Origin.Copy in BuildImpl.
				if (origin != null)
				{
								statement = origin.Statement;
								if (origin.ExceptionHandlerClause.HasValue) exceptionHandlerClause.Value = origin.ExceptionHandlerClause.Value;
				}
			}

			public override int TypeId => OraConstants.PlInitializeSection;


			public SequenceBuilder<Miberia.AnsiSql.AST.ISqlStatement> StatementBuilder
				=> statementBuilder ?? (statementBuilder = CreateSequenceBuilder(statement));

			/// <summary>
			/// Assigning a sequence discards any existing sequence builder, so earlier builder
			/// edits cannot override the new value at build time.
			/// </summary>
			public Sequence<Miberia.AnsiSql.AST.ISqlStatement> Statement{ get => statement; set {
				this.statement = value;
				SetModified();
				statementBuilder = null;
			}}

			public SqlExceptionHandlerSection ExceptionHandlerClause{ get => exceptionHandlerClause.Value; set {
				exceptionHandlerClause.SetValue(value, this);
			}}

			public TBuilder GetExceptionHandlerClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExceptionHandlerSection where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> GetBuilder(factory, ref this.exceptionHandlerClause);

			public SqlExceptionHandlerSection.Builder GetExceptionHandlerClauseBuilder()
				=> this.GetExceptionHandlerClauseBuilder(SqlExceptionHandlerSection.Factory);

			public void SetExceptionHandlerClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExceptionHandlerSection
				=> this.exceptionHandlerClause.SetBuilder(builder, this);

			public MemberProxy<SqlExceptionHandlerSection> GetExceptionHandlerClauseSlot()
				=> this.CreateMemberProxy(SqlExceptionHandlerClauseAccess);
			private static MemberAccessor<SqlExceptionHandlerSection, OraPlInitializeSection.Builder> SqlExceptionHandlerClauseAccess =
				new MemberAccessor<SqlExceptionHandlerSection, Builder>(builder => ref builder.exceptionHandlerClause);

			/// <summary>
			/// With an origin, the result is a copy that keeps the origin's Begin. Without one, it
			/// is a new node built from the statements, handler and Comments. For each child, a
			/// pending child builder wins over a stored value.
			/// </summary>
			protected override OraPlInitializeSection BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
				statementBuilder?.Build() ?? statement,
					Option.New<SqlExceptionHandlerSection>(exceptionHandlerClause.Builder?.Build() ?? exceptionHandlerClause.Value),
										CopyTrackerToken);
				}
				else
				{
					try
					{
						return OraEmit.Instance.PlInitializeSection(
statementBuilder?.Build() ?? statement,
							exceptionHandlerClause.Builder?.Build() ?? exceptionHandlerClause.Value, Comments);
					}
					catch(ArgumentNullException ex) {
						throw GetMissingMemberException(ex);
					}
				}
			}
		}
	}
}
