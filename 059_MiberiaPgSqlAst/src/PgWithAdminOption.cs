/*
 * Models the PostgreSQL WITH ADMIN OPTION clause as a node with three required keywords, usable
 * wherever a data control statement option is expected. Validating constructors reject a null in
 * any of the three, while the serializer and the error paths build nodes without that check. The
 * keywords are exposed as three ordered slots and rebuilt through PgEmit for Copy and Replace. A
 * keyed serializer writes and reads them in the same order. The Builder holds no children of its
 * own and either copies an origin or asks PgEmit for a fresh node.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
	[SuppressMessage ("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode", Justification = "Generated code.")]
	[SuppressMessage ("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
	[SuppressMessage ("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification = "Generated code.")]
	[SuppressMessage ("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", Justification = "Generated code.")]
	[SuppressMessage ("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "Generated code.")]
	[SuppressMessage ("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "uint", Justification = "Generated code.")]
	[SuppressMessage ("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "string", Justification = "Generated code.")]
	[SuppressMessage ("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "object", Justification = "Generated code.")]
	[SuppressMessage ("Microsoft.Usage", "CA2232:MarkWindowsFormsEntryPointsWithStaThread", Justification = "Generated code.")]
	[SuppressMessage ("Microsoft.Performance", "CA1819:PropertiesReturnArraysDeprecation", Justification = "Generated code.")]
	[SuppressMessage ("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", Justification = "Generated code.")]
	public class PgWithAdminOption : PgCompound,
		ISqlDataControlStatementOption,
		ISqlCompound,
		ICompound,
		IAst,
		IVisitable<IAst>,
		ILocatable, ISql
	{
		// All three keywords are set together by the member constructors and never reassigned;
		// error and text nodes leave them null.
		public readonly SqlKeyword With;
		public readonly SqlKeyword Admin;
		public readonly SqlKeyword Option_;
		public const string NodeName = "WithAdminOption";
		// Returned as the Serializer's Key, which tags this node type in serialized data.
		private const long uniqueKey = 639276723731836186L;


		// Constructors
		internal PgWithAdminOption(
			SqlKeyword @with,
			SqlKeyword admin,
			SqlKeyword option_)
			 : this(MemberValidation(@with, admin, option_) ? @with : null, admin, option_, 0)
		{
		}

		// Checks With, then Admin, then Option_, and names only the first null one; for (with,
		// null, null) the exception names Admin. Returns true so that the check fits inside the
		// this(...) call.
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			SqlKeyword @with, SqlKeyword admin,
			SqlKeyword option_)
		{
			var nullmember = @with is null ? nameof(With)
				: admin is null ? nameof(Admin)
				: option_ is null ? nameof(Option_)
				: null;
			if (nullmember != null) {
				throw new System.ArgumentNullException(nullmember, "PgWithAdminOption must not contain null members.");
			}
			return true;
		}

		// Assigns without validation and is used by the serializer's CreateObject; the int only
		// keeps its signature apart from the validating constructor.
		[ExcludeFromCodeCoverage]
		protected PgWithAdminOption(
			SqlKeyword @with, SqlKeyword admin,
			SqlKeyword option_, int __filler)
			 : base(0)
		{
			With = @with;
			Admin = admin;
			Option_ = option_;
		}

		[ExcludeFromCodeCoverage]
		internal PgWithAdminOption(
			SqlKeyword @with,
			SqlKeyword admin,
			SqlKeyword option_,
			ref LocationInfo locationInfo)
			 : this(ref locationInfo, MemberValidation(@with, admin, option_) ? @with : null, admin, option_)
		{
		}

		// Marks nodes made from their keywords as non-error, unlike the location-only constructor
		// below.
		[ExcludeFromCodeCoverage]
		protected PgWithAdminOption(ref LocationInfo locationInfo,
			SqlKeyword @with,
			SqlKeyword admin,
			SqlKeyword option_)
			 : base(ref locationInfo, false)
		{
			With = @with;
			Admin = admin;
			Option_ = option_;
		}

		// Leaves all three keywords null; the error state comes from the caller's flag.
		[ExcludeFromCodeCoverage]
		protected PgWithAdminOption(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		// Used by NodeFactory.CreateErrorNode to wrap raw text; the keyword fields stay null.
		[ExcludeFromCodeCoverage]
		protected internal PgWithAdminOption(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		// Always flags the node as an error; NodeFactory uses it when only a location is known.
		[ExcludeFromCodeCoverage]
		protected internal PgWithAdminOption(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PgWithAdminOption(PlainAtom node)
			: base(node)
		{
		}


		[ExcludeFromCodeCoverage]
		protected override int AstType => PgConstants.WithAdminOption;

		// Slot order is 0 With, 1 Admin, 2 Option_, matching SlotCount; any other index throws.
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index) {
#pragma warning disable AST0001
				case 0: return slot.Fill(With);
				case 1: return slot.Fill(Admin);
				case 2: return slot.Fill(Option_);
				default: throw new System.ArgumentException("Index out of bounds");
#pragma warning restore AST0001
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		private static NodeFactory factory;

		// Created on first access and then cached in factory.
		[ExcludeFromCodeCoverage]
		public static Factory<PgWithAdminOption, Builder> Factory =>
			factory ?? (factory = new NodeFactory());

		// Takes no child arguments because every keyword is fixed. The copy reuses the same three
		// keyword objects and is handed to TrackCopy with the optional token source.
		[ExcludeFromCodeCoverage]
		public PgWithAdminOption Copy(
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result =
				PgEmit.Instance.CreateWithAdminOption(
					With,
					Admin,
					Option_);
			TrackCopy(result, trackerTokenSource);
			return result;
		}


		// Passes each keyword through the replacer context in slot order and builds a new node
		// from the results.
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return PgEmit.Instance.CreateWithAdminOption(
				ctx.Apply(With),
				ctx.Apply(Admin),
				ctx.Apply(Option_));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgWithAdminOption>
		{
			public override long Key { get; } = uniqueKey;

			/// <summary>
			/// The write order With, Admin, Option_ must match the three reads in CreateObject.
			/// </summary>
			protected override void WriteChildren(PgWithAdminOption node, SerializerContext ctx)
			{
				ctx.Write(node.With);
				ctx.Write(node.Admin);
				ctx.Write(node.Option_);
			}

			/// <summary>
			/// Uses the filler constructor, so null keywords read back from the stream are not
			/// rejected.
			/// </summary>
			protected override PgWithAdminOption CreateObject(SerializerContext ctx)
			{
				return new PgWithAdminOption(
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					0);
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgWithAdminOption, Builder>
		{
			protected override PgWithAdminOption CreateErrorNode(ref LocationInfo location) {
				return new PgWithAdminOption(ref location);
			}

			protected override PgWithAdminOption CreateErrorNode(Sequence<PlainAtom> text) {
				return new PgWithAdminOption(text);
			}

			public override Builder CreateBuilder(PgWithAdminOption node) {
				return new Builder(node);
			}
		}

		// Has no member state because the keywords are fixed, so only the origin and the comments
		// affect the result.
		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<PgWithAdminOption>
		{
			public Builder(PgWithAdminOption origin = null) : base(origin) {
			}

			public override int TypeId => PgConstants.WithAdminOption;

			/// <summary>
			/// With an origin, returns its copy; otherwise PgEmit builds the node from the comments
			/// alone, and a missing member surfaces as GetMissingMemberException's exception.
			/// </summary>
			protected override PgWithAdminOption BuildImpl() {
				if (Origin is not null) {
					return Origin.Copy(
						CopyTrackerToken);
				} else {
					try {
						return PgEmit.Instance.WithAdminOption( Comments);
					} catch (System.ArgumentNullException ex) {
						throw GetMissingMemberException(ex);
					}
				}
			}
		}
	}
}
