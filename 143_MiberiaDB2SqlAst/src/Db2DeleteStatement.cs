/*
 * Immutable DB2 DELETE statement node. It extends the ANSI SqlDeleteStatement, which keeps the
 * Delete keyword, FROM, WHERE and USING, and adds a correlation clause, include columns, an
 * assignment clause and a sequence of update options. Valid nodes come from the internal
 * constructors, which check the required members; error nodes come from the location and text
 * constructors. Copy and Replace produce new nodes through Db2Emit. GetSlot exposes the eight
 * members in a fixed order, and the serializer and Replace follow that same order.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;

using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast
{
	public partial class Db2DeleteStatement : SqlDeleteStatement, IDb2Ast
	{
		public const string NodeName = "DeleteStatement";

		[After("FromClause")]
		public readonly Option<SqlAsCorrelationName> CorrelationClause;

		public readonly Option<Db2IncludeColumns> IncludeColumns;

		public readonly Option<SqlUpdateSetClause> AssignmentClause;

		[After("Where")]
		public readonly Sequence<SqlUpdateOption> UpdateOptions;

		/// <summary>
		/// Read by every constructor, so this static field, and with it
		/// Db2LanguageServices.InitToken, is initialized before any instance exists.
		/// </summary>
		static readonly Nil InitToken = Db2LanguageServices.InitToken;

		/// <summary>
		/// Key that Serializer.Key returns for this node type.
		/// </summary>
		private const long uniqueKey = 639276723740361388L;

		#region Class Factory
		[ExcludeFromCodeCoverage]
		private class NodeFactory :
			Factory<Db2DeleteStatement, Builder>
		{
			/// <summary>
			/// Error nodes carry a location or raw text instead of members; both overloads go to
			/// the matching error constructors.
			/// </summary>
			protected override Db2DeleteStatement CreateErrorNode(ref LocationInfo location)
			{
				return new Db2DeleteStatement(ref location);
			}

			protected override Db2DeleteStatement CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2DeleteStatement(text);
			}

			public override Builder CreateBuilder(Db2DeleteStatement node)
			{
				return new Builder(node);
			}
		}

		private static NodeFactory factory;
		#endregion

		#region Constructors
		/// <summary>
		/// Entry point for valid nodes. MemberValidation either returns true or throws, so the
		/// ternary always passes delete on and exists only to run the checks before chaining to the
		/// filler constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2DeleteStatement(
			SqlKeyword delete,
			Option<SqlFromClause> fromClause,
			Option<SqlAsCorrelationName> correlationClause,
			Option<Db2IncludeColumns> includeColumns,
			Option<SqlUpdateSetClause> assignmentClause,
			Option<SqlWhereClause> where,
			Sequence<SqlUpdateOption> updateOptions,
			Option<SqlUsing> @using
		)
			: this(MemberValidation(delete, updateOptions) ? delete : default, fromClause, correlationClause, includeColumns, assignmentClause, where, updateOptions, @using, 0)
		{ }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword delete, Sequence<SqlUpdateOption> updateOptions)
		{
			// Only Delete and UpdateOptions are checked, because the clause members are Option
			// structs and cannot be null.
			const string msg = "Db2DeleteStatement must not contain null members.";
			if (delete is null) throw new ArgumentNullException("Delete", msg);
			if (updateOptions is null) throw new ArgumentNullException("UpdateOptions", msg);
			return true;
		}

		/// <summary>
		/// The int filler only separates this unchecked constructor from the validating one with
		/// the same members; the base receives the four ANSI members, and the DB2 members are
		/// assigned here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2DeleteStatement(
			SqlKeyword delete,
			Option<SqlFromClause> fromClause,
			Option<SqlAsCorrelationName> correlationClause,
			Option<Db2IncludeColumns> includeColumns,
			Option<SqlUpdateSetClause> assignmentClause,
			Option<SqlWhereClause> where,
			Sequence<SqlUpdateOption> updateOptions,
			Option<SqlUsing> @using,
			int __filler
		)
			: base
			(
			delete,
			fromClause,
			where,
			@using,
			0
			)
		{
			_ = InitToken;
			this.CorrelationClause = correlationClause;
			this.IncludeColumns = includeColumns;
			this.AssignmentClause = assignmentClause;
			this.UpdateOptions = updateOptions;

		}

		/// <summary>
		/// Performs the same checks as the validating constructor above, then forwards the location
		/// to the protected constructor that takes it first.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2DeleteStatement(
			SqlKeyword delete,
			Option<SqlFromClause> fromClause,
			Option<SqlAsCorrelationName> correlationClause,
			Option<Db2IncludeColumns> includeColumns,
			Option<SqlUpdateSetClause> assignmentClause,
			Option<SqlWhereClause> where,
			Sequence<SqlUpdateOption> updateOptions,
			Option<SqlUsing> @using,
			ref LocationInfo locationInfo)
			: this
			(
			ref locationInfo,
			MemberValidation(delete, updateOptions) ? delete : default,
			fromClause, correlationClause, includeColumns, assignmentClause, where, updateOptions, @using
			)
		{ }

		[ExcludeFromCodeCoverage]		
		protected Db2DeleteStatement(
			ref LocationInfo locationInfo,
			SqlKeyword delete,
			Option<SqlFromClause> fromClause,
			Option<SqlAsCorrelationName> correlationClause,
			Option<Db2IncludeColumns> includeColumns,
			Option<SqlUpdateSetClause> assignmentClause,
			Option<SqlWhereClause> where,
			Sequence<SqlUpdateOption> updateOptions,
			Option<SqlUsing> @using
		)
			: base
			(
			ref locationInfo,
			delete,
			fromClause,
			where,
			@using
			)
		{
			_ = InitToken;
			this.CorrelationClause = correlationClause;
			this.IncludeColumns = includeColumns;
			this.AssignmentClause = assignmentClause;
			this.UpdateOptions = updateOptions;

		}

		/// <summary>
		/// Builds an error node whose DB2 members are never assigned and so keep their default
		/// values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2DeleteStatement(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError: isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2DeleteStatement(Sequence<PlainAtom> text)
			: base(text: text)
		{
			_ = InitToken;
		}

		// Error LocationInfo Constructor
		[ExcludeFromCodeCoverage]
		protected internal Db2DeleteStatement(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
			_ = InitToken;
		}

		// Copy Constructor
		[ExcludeFromCodeCoverage]
		protected Db2DeleteStatement(PlainAtom node) : base(node: node)
		{ _ = InitToken; }

		#endregion

		#region Node overrides

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return Db2Constants.DeleteStatement; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot order is 0 Delete, 1 FromClause, 2 CorrelationClause, 3 IncludeColumns, 4
			// AssignmentClause, 5 Where, 6 UpdateOptions and 7 Using; it matches the serializer
			// and Replace and must stay in step with SlotCount.
			switch (index)
			{
				case 0: return slot.Fill(Delete);
				case 1: return FromClause.Fill(ref slot);
				case 2: return CorrelationClause.Fill(ref slot);
				case 3: return IncludeColumns.Fill(ref slot);
				case 4: return AssignmentClause.Fill(ref slot);
				case 5: return Where.Fill(ref slot);
				case 6: return UpdateOptions.Fill(ref slot);
				case 7: return Using.Fill(ref slot);
			}
			// Any index outside 0 to 7 ends here; for example, GetSlot(8) throws.
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 8; }
		}

		[ExcludeFromCodeCoverage]
		public static new Factory<Db2DeleteStatement, Builder> Factory
		{
			// Created on first access and reused afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		protected override SqlDelete CopyDelete(Option<SqlWhereClause>? where, Option<SqlUsing>? @using, ICopyTrackerTokenSource trackerTokenSource)
		{
			// Answers the base class's copy request by changing only Where and Using; the default
			// arguments make Copy keep every other member, so the result is still a
			// Db2DeleteStatement.
			return Copy(default, default, default, default, @where, default, @using, trackerTokenSource);
		}

		#region Copy method
		/// <summary>
		/// Detailed copy of Db2DeleteStatement object.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2DeleteStatement Copy(Option<SqlFromClause>? fromClause = default,
			Option<SqlAsCorrelationName>? correlationClause = default,
			Option<Db2IncludeColumns>? includeColumns = default,
			Option<SqlUpdateSetClause>? assignmentClause = default,
			Option<SqlWhereClause>? where = default,
			Sequence<SqlUpdateOption> updateOptions = default,
			Option<SqlUsing>? @using = default,
			ICopyTrackerTokenSource trackerTokenSource = default

		)
		{
			// A null nullable argument keeps the current member, while a supplied Option replaces
			// it even if it holds no value, so Copy(where: Option.New(w)) swaps only WHERE; Delete
			// is always kept.
			var newNode = Db2Emit.Instance.CreateDeleteStatement(
				Delete,
				fromClause is null ? FromClause : fromClause.Value,
				correlationClause is null ? CorrelationClause : correlationClause.Value,
				includeColumns is null ? IncludeColumns : includeColumns.Value,
				assignmentClause is null ? AssignmentClause : assignmentClause.Value,
				where is null ? Where : where.Value,
				updateOptions ?? UpdateOptions,
				@using is null ? Using : @using.Value
			);
			// Records the copy against trackerTokenSource before the new node is returned.
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}
		#endregion

		#region Visitor & Friends
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// All eight members, Delete included, pass through the replacer context in slot order,
			// and a new node is emitted from the results.
			return Db2Emit.Instance.CreateDeleteStatement
			(
				ctx.Apply(Delete),
				ctx.Apply(FromClause),
				ctx.Apply(CorrelationClause),
				ctx.Apply(IncludeColumns),
				ctx.Apply(AssignmentClause),
				ctx.Apply(Where),
				ctx.Apply(UpdateOptions),
				ctx.Apply(Using)
			);
		}
		#endregion Visitor & Friends
		#endregion Node overrides

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			// Returns the shared Db2LanguageServices instance.
			get { return Db2LanguageServices.Instance; }
		}

	}
}
