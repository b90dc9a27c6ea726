/*
 * Models a PostgreSQL DEALLOCATE statement node that extends the ANSI SqlDeallocatePrepared with
 * an optional ALL keyword. The public constructors reject a null DEALLOCATE keyword, while the
 * serializer and the error paths use constructors that skip that check. The node exposes its four
 * children as ordered slots and rebuilds itself through PgEmit for Copy and Replace. It
 * round-trips through a keyed serializer whose write order and read order must match. The nested
 * Builder holds PREPARE and ALL as on/off flags plus a name member, and turns them back into a
 * node either by copying an origin or by calling PgEmit.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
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
	public class PgDeallocatePrepared : SqlDeallocatePrepared
	{
		/// <summary>
		/// Optional ALL keyword; an empty option means the statement has no ALL. It is slot 3 and
		/// the last serialized child.
		/// </summary>
		public readonly Option<SqlKeyword> All;
		public const string NodeName = "DeallocatePrepared";
		/// <summary>
		/// Each constructor reads this field so that its initializer, which reads
		/// PgLanguageServices.InitToken, has run before the node is used.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken = PgLanguageServices.InitToken;
		/// <summary>
		/// Returned as the Serializer's Key, which tags this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723731838668L;


		// Constructors
		internal PgDeallocatePrepared(
			SqlKeyword deallocate, Option<SqlKeyword> prepare,
			 Option<SqlName> name, Option<SqlKeyword> all)
			 : this(MemberValidation(deallocate)? deallocate :null, prepare, name, all, 0)
		{
		}

		/// <summary>
		/// Returns true only so it can sit inside the constructor's this(...) call, which runs
		/// before any constructor body; a null DEALLOCATE keyword throws ArgumentNullException
		/// naming Deallocate instead.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword deallocate)
		{
			var nullmember = deallocate is null ? nameof(Deallocate) 
				 : null;
			if (nullmember != null) {
				throw new System.ArgumentNullException(nullmember, "PgDeallocatePrepared must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Skips null validation and is used by the serializer's CreateObject; the unused int only
		/// keeps its signature apart from the validating constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgDeallocatePrepared(
			SqlKeyword deallocate, Option<SqlKeyword> prepare,
			 Option<SqlName> name, Option<SqlKeyword> all, int __filler)
			 : base(deallocate, prepare, name, 0) {
			_ = InitToken;
			All = all;
		}

		/// <summary>
		/// Validating variant that also passes a source location to the base node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgDeallocatePrepared(SqlKeyword deallocate, Option<SqlKeyword> prepare,
			 Option<SqlName> name, Option<SqlKeyword> all, ref LocationInfo locationInfo)
			 : this(ref locationInfo,  MemberValidation(deallocate)? deallocate :null, prepare, name,  all)
		{
		}

		/// <summary>
		/// Non-validating counterpart that the location constructor above delegates to once
		/// deallocate has been checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgDeallocatePrepared(ref LocationInfo locationInfo,
			 SqlKeyword deallocate,
			Option<SqlKeyword> prepare, Option<SqlName> name, Option<SqlKeyword> all)
			 : base(ref locationInfo, deallocate, prepare, name)
		{
			_ = InitToken;
			All = all;
		}

		/// <summary>
		/// Sets no children, and the error state comes from the caller's flag; All is left
		/// unassigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgDeallocatePrepared(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Used by NodeFactory.CreateErrorNode to wrap raw text instead of children; All is left
		/// unassigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PgDeallocatePrepared(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Always flags the node as an error; NodeFactory uses it when only a location is known.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PgDeallocatePrepared(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected PgDeallocatePrepared(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}


		[ExcludeFromCodeCoverage]
		protected override int AstType => PgConstants.DeallocatePrepared;

		/// <summary>
		/// Maps a child index to a slot in source order: 0 DEALLOCATE, 1 PREPARE, 2 name, 3 ALL.
		/// Optional children fill through their Option's Fill, and any index outside 0 to 3 throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index) {
#pragma warning disable AST0001
				case 0: return slot.Fill(Deallocate);
				case 1:
					var prepare = Prepare;
					return prepare.Fill(ref slot);
				case 2:
					var name = Name;
					return name.Fill(ref slot);
				case 3: return All.Fill(ref slot);
				default: throw new System.ArgumentException("Index out of bounds");
#pragma warning restore AST0001
			}
		}

		/// <summary>
		/// Must equal the number of cases GetSlot handles.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;

		private static NodeFactory factory;

		/// <summary>
		/// Created on first access and cached in factory afterwards.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<PgDeallocatePrepared, Builder> Factory =>
			factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A nullable argument left null keeps the current child. For the flags, true puts in the
		/// keyword and false clears it, so Copy(all: false) on DEALLOCATE ALL gives a node without
		/// ALL while Prepare and Name stay as they were. Deallocate is always carried over
		/// unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgDeallocatePrepared Copy(
			bool? prepare = default,
			Option<SqlName>? name = default,
			bool? all = default,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result =
				PgEmit.Instance.CreateDeallocatePrepared(
					Deallocate, 
					prepare.HasValue ? prepare.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Prepare : Option<SqlKeyword>.Empty : this.Prepare,
					name ?? this.Name,
					all.HasValue ? all.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.All : Option<SqlKeyword>.Empty : this.All);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Rebuilds the node with each child passed through the replacer context, in slot order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return PgEmit.Instance.CreateDeallocatePrepared(
				ctx.Apply(Deallocate),
				ctx.Apply(Prepare),
				ctx.Apply(Name),
				ctx.Apply(All));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => PgLanguageServices.Instance;

		/// <summary>
		/// Exported for MEF composition as an ISerializerDelegate, so it is discovered by export
		/// type rather than by direct reference.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgDeallocatePrepared>
		{
			public override long Key { get; } = uniqueKey;

			/// <summary>
			/// Writes Deallocate, Prepare, Name and All in that order; CreateObject reads them back
			/// in the same order, so the two methods must change together.
			/// </summary>
			protected override void WriteChildren(PgDeallocatePrepared node, SerializerContext ctx)
			{
				ctx.Write(node.Deallocate);
				var prepare = node.Prepare;
				prepare.Serialize(ctx);
				var name = node.Name;
				name.Serialize(ctx);
				node.All.Serialize(ctx);
			}

			/// <summary>
			/// Uses the non-validating filler constructor, so a null keyword read from the stream
			/// is not rejected here.
			/// </summary>
			protected override PgDeallocatePrepared CreateObject(SerializerContext ctx)
			{
				return new PgDeallocatePrepared(
					(SqlKeyword)ctx.Read(),
					Option<SqlKeyword>.Read(ctx),
					Option<SqlName>.Read(ctx),
					Option<SqlKeyword>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// Supplies error nodes and builders for the public Factory property.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgDeallocatePrepared, Builder>
		{
			protected override PgDeallocatePrepared CreateErrorNode(ref LocationInfo location) {
				return new PgDeallocatePrepared(ref location);
			}

			protected override PgDeallocatePrepared CreateErrorNode(Sequence<PlainAtom> text) {
				return new PgDeallocatePrepared(text);
			}

			public override Builder CreateBuilder(PgDeallocatePrepared node) {
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<PgDeallocatePrepared>
		{
			/// <summary>
			/// PREPARE and ALL are kept as flags, not keywords; null means unset, which Copy treats
			/// as keeping the origin's value.
			/// </summary>
			private bool? prepare;
			private Member<SqlName> name;
			private bool? all;
			/// <summary>
			/// Copies only what the origin has: a present PREPARE or ALL becomes true and a present
			/// name is stored, while absent ones stay null rather than false.
			/// </summary>
			public Builder(PgDeallocatePrepared origin = null) : base(origin) {
				if (origin is not null) {
					if (origin.Prepare.HasValue) { prepare = origin.Prepare.HasValue; }
					if (origin.Name.HasValue) { name.Value = origin.Name.Value; }
					if (origin.All.HasValue) { all = origin.All.HasValue; }
				}

			}

			public override int TypeId => PgConstants.DeallocatePrepared;

			public bool? Prepare
			{
				get => prepare;
				set
				{
					prepare = value;
					
					// Marks the builder as changed after any assignment, including one that sets
					// the same value.
					SetModified();
				}
			}

			public SqlName Name 
			{
			get => name.Value;
			set { name.SetValue(value, this); }
			}

			/// <summary>
			/// Returns a child builder for the name through the shared member; BuildImpl prefers
			/// that builder's result over the stored Name.
			/// </summary>
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder(factory, ref name);
			}
			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
				name.SetBuilder(builder, this);
			}
			
			public Zenletia.Common.AST.MemberProxy<SqlName> GetNameSlot() {
				return CreateMemberProxy(this, m => ref m.name);
			}

			public bool? All
			{
				get => all;
				set
				{
					all = value;
					
					SetModified();
				}
			}

			/// <summary>
			/// With an origin, copies it: null flags keep the origin's keywords, while the name is
			/// always passed, built from the child builder if one is set and taken from the stored
			/// value otherwise. Without an origin, PgEmit creates the node from the flags, the name
			/// and the comments.
			/// </summary>
			protected override PgDeallocatePrepared BuildImpl() {
				if (Origin is not null) {
					return Origin.Copy(
						prepare,
						Option.New(name.Builder?.Build() ?? name.Value),
						all,
						CopyTrackerToken);
				} else {
					try {
						return PgEmit.Instance.DeallocatePrepared(prepare, name.Builder?.Build() ?? name.Value, all, Comments);
					} catch (System.ArgumentNullException ex) {
						// Rethrows through GetMissingMemberException, so the caller gets that
						// method's exception rather than the raw ArgumentNullException.
						throw GetMissingMemberException(ex);
					}
				}
			}
		}
	}
}
