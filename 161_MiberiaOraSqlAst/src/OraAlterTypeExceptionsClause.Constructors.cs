/*
 * Constructs OraAlterTypeExceptionsClause nodes, which hold an optional Force keyword, the
 * Exceptions and Into keywords and a TableName, and defines their slots, factory, copy and replace
 * behaviour. Internal constructors check the three required members before chaining to protected
 * constructors that assign all four readonly fields. The int-filler overload skips that check, and
 * further overloads build error nodes with no members. Copy turns a bool? into the Force option
 * and rebuilds the node through OraEmit, while Replace applies a replacer context to every member.
 */
namespace Miberia.Ora.Sql.Ast
{
	using System.Diagnostics.CodeAnalysis;
	using System;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Miberia.AnsiSql.AST;
	using Zenletia.Common.Tools;

	[SuppressMessage("Microsoft.Style", "IDE0079", Justification = "CodeAnalysis do not like ordering directives.")]
	[SuppressMessage("Microsoft.Performance", "CA1822", Justification = "CodeAnalysis do not like AstType and SlotCount.")]
	public partial class OraAlterTypeExceptionsClause : SqlCompound
	{

		#region Static constructors

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword exceptions, SqlKeyword into, SqlName tableName)
		{
			// The first null among Exceptions, Into and TableName, in that order, names the
			// exception. Force is optional and is not checked.
			var parameterName = exceptions == null ? "Exceptions" : into == null ? "Into" : tableName == null ? "TableName" : null;
			if (parameterName != null)
			{
				throw new ArgumentNullException(parameterName, "OraAlterTypeExceptionsClause must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Validation sits in the chained argument because a this(...) call cannot follow
		/// statements. It either throws or returns true, so force passes through and the default
		/// branch is not reached.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraAlterTypeExceptionsClause(Option<SqlKeyword> force, OraKeyword exceptions, SqlKeyword into, SqlName tableName) : this(MemberValidation(exceptions, into, tableName) ? force : default, exceptions, into, tableName, 0) { }

		[ExcludeFromCodeCoverage]
		internal OraAlterTypeExceptionsClause(Option<SqlKeyword> force, OraKeyword exceptions, SqlKeyword into, SqlName tableName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(exceptions, into, tableName) ? force : default, exceptions, into, tableName) { }

		/// <summary>
		/// The int parameter only distinguishes this signature. Members are assigned without
		/// checks, and the serializer uses this overload when it rebuilds a node from stored
		/// values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraAlterTypeExceptionsClause(Option<SqlKeyword> force, OraKeyword exceptions, SqlKeyword into, SqlName tableName, int __filler)
			: base(0)
		{
			// Force static-ctor execution.
			_ = InitToken;

			Force = force;
			Exceptions = exceptions;
			Into = into;
			TableName = tableName;
		}

		[ExcludeFromCodeCoverage]
		protected OraAlterTypeExceptionsClause(ref LocationInfo locationInfo, Option<SqlKeyword> force, OraKeyword exceptions, SqlKeyword into, SqlName tableName)
			: base(ref locationInfo, false)
		{
			// Force static-ctor execution.
			_ = InitToken;

			Force = force;
			Exceptions = exceptions;
			Into = into;
			TableName = tableName;
		}

		[ExcludeFromCodeCoverage]
		protected OraAlterTypeExceptionsClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			// Force static-ctor execution.
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal OraAlterTypeExceptionsClause(Sequence<PlainAtom> text) : base(text)
		{
			// Force static-ctor execution.
			_ = InitToken;
		}

		/// <summary>
		/// Passing true to the base marks the node as an error node. NodeFactory's CreateErrorNode
		/// uses this overload, which leaves every member at its default.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraAlterTypeExceptionsClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			// Force static-ctor execution.
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected OraAlterTypeExceptionsClause(PlainAtom node) : base(node)
		{
			// Force static-ctor execution.
			_ = InitToken;
		}

		#endregion Static constructors

		#region AST definition

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.AlterTypeExceptionsClause; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slots 0 to 3 follow Force, Exceptions, Into and TableName in that order and must
			// stay in step with SlotCount. An empty Force fills through its Option.
			switch (index)
			{
				case 0:
					return Force.Fill(ref slot);
				case 1:
					return slot.Fill(Exceptions);
				case 2:
					return slot.Fill(Into);
				case 3:
					return slot.Fill(TableName);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 4; }
		}
		#endregion AST definition

		#region Static

		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<OraAlterTypeExceptionsClause, Builder> Factory
		{
			// The factory is created on first access and reused afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraAlterTypeExceptionsClause, Builder>
		{
			protected override OraAlterTypeExceptionsClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraAlterTypeExceptionsClause(ref location);
			}

			protected override OraAlterTypeExceptionsClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraAlterTypeExceptionsClause(text);
			}

			public override Builder CreateBuilder(OraAlterTypeExceptionsClause node)
			{
				return new Builder(node);
			}
		}

		#endregion Static

		#region Copy For Builder

		[ExcludeFromCodeCoverage]
		public OraAlterTypeExceptionsClause Copy(bool? force = null, SqlName tableName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A non-null force maps to the option: true gives the Force keyword, false gives an
			// empty Option, and null keeps the current Force. For example, Copy(force: false)
			// removes FORCE while keeping Exceptions, Into and TableName. A null tableName keeps
			// the current TableName.
			var result = OraEmit.Instance.CreateAlterTypeExceptionsClause(force != null ?
			                            (bool)force ? (SqlKeyword)AnsiSql.AST.Keyword.Force : (Option<SqlKeyword>)Option.Empty :
			                            Force, Exceptions,
			                            Into, tableName ?? TableName);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each member goes through ctx.Apply, so any replaced children produce a new node.
			return OraEmit.Instance.CreateAlterTypeExceptionsClause(ctx.Apply(Force),
			                      ctx.Apply(Exceptions),
			                      ctx.Apply(Into),
			                      ctx.Apply(TableName));
		}

		#endregion Copy For Builder

		#region Base

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return OraLanguageServices.Instance; }
		}

		#endregion Base
	}
}
