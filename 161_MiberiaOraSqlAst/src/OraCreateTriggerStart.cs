/*
 * Represents the opening of an Oracle CREATE TRIGGER statement as an immutable node with five
 * children: Create, an optional OrReplace, an optional EditionableKeyword, Trigger and Name. The
 * public-facing constructors first check that Create, Trigger and Name are not null, then chain to
 * protected constructors that assign the two optional members, while the base class keeps the
 * other three. GetSlot, Replace and the serializer all handle the children in the same order, 0 to
 * 4. Copy and the nested Builder make new nodes through OraEmit, and NodeFactory makes error nodes
 * and builders.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// CreateTriggerStart node.
	/// <remarks>
	/// Snr definition: CreateTriggerStart: Create OrReplace? 'EDITIONABLE'? Trigger Name ;
	/// </remarks>
	/// </summary>
	public partial class OraCreateTriggerStart : SqlCreateTriggerStart, IOraAst
	{
		// ORIGINAL:  : Create OrReplace? EditionableKeyword? Trigger Name
		[After("Create")]
		public readonly Option<SqlOrReplace> OrReplace;

		/// <summary>
		/// The After attributes chain this member behind OrReplace, which itself follows Create,
		/// matching its place as slot 2 in GetSlot.
		/// </summary>
		[After("OrReplace")]
		public readonly Option<OraNonEditionableKeyword> EditionableKeyword;

		public new const string NodeName = "CreateTriggerStart";

		/// <summary>
		/// Assigned once by the static constructor, then read and discarded in every instance
		/// constructor.
		/// </summary>
		private static readonly Nil InitToken;

		/// <summary>
		/// Cached NodeFactory, created on the first read of the Factory property.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Returned as Serializer.Key.
		/// </summary>
		private const long uniqueKey = 639276723778953591L;

		/// <summary>
		/// Validation runs inside the chained argument list, so a null member throws before any
		/// base constructor runs. The ternary always yields create, because MemberValidation either
		/// returns true or throws. The trailing 0 picks the unvalidated protected overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraCreateTriggerStart(SqlKeyword create, Option<SqlOrReplace> orReplace, Option<OraNonEditionableKeyword> editionableKeyword, SqlKeyword trigger, SqlName name
		) : this(
			MemberValidation(create, trigger, name) ? create : null, orReplace, editionableKeyword, trigger, name, 0
		)
		{ }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword create, SqlKeyword trigger, SqlName name)
		{
			// Only the first null member is reported, checked in the order Create, Trigger, Name.
			// For example, if both trigger and name are null, the exception names "Trigger".
			string nullInvalid = 
				create == null ? "Create" :
				trigger == null ? "Trigger" :
				name == null ? "Name" : 
				null;
			if (nullInvalid != null) {
				throw new ArgumentNullException(nullInvalid, "OraCreateTriggerStart must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Does no null checks and is reached from the validated constructor and from
		/// Serializer.CreateObject. The unused int only keeps this signature apart from the
		/// internal one that has the same members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraCreateTriggerStart(SqlKeyword create, Option<SqlOrReplace> orReplace, Option<OraNonEditionableKeyword> editionableKeyword, SqlKeyword trigger, SqlName name, int __filler) : base(create, trigger, name, 0)
		{
			_ = InitToken;

			OrReplace = orReplace;
			EditionableKeyword = editionableKeyword;
		}

		/// <summary>
		/// Same validation as the plain constructor, but the location is passed on to the base
		/// class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraCreateTriggerStart(
			SqlKeyword create,
			Option<SqlOrReplace> orReplace,
			Option<OraNonEditionableKeyword> editionableKeyword,
			SqlKeyword trigger,
			SqlName name,
			ref LocationInfo locationInfo
		) : this(
			ref locationInfo,
			MemberValidation(create, trigger, name) ? create : null, orReplace, editionableKeyword, trigger, name)
		{ }

		[ExcludeFromCodeCoverage]
		protected OraCreateTriggerStart(ref LocationInfo locationInfo, SqlKeyword create, Option<SqlOrReplace> orReplace, Option<OraNonEditionableKeyword> editionableKeyword, SqlKeyword trigger, SqlName name) : base(ref locationInfo, create, trigger, name)
		{
			_ = InitToken;

			OrReplace = orReplace;
			EditionableKeyword = editionableKeyword;
		}

		/// <summary>
		/// Leaves OrReplace and EditionableKeyword at their defaults, because only the base state
		/// and the error flag are set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraCreateTriggerStart(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal OraCreateTriggerStart(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Always marks the node as an error. NodeFactory.CreateErrorNode uses this constructor for
		/// a location with no parsed members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraCreateTriggerStart(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected OraCreateTriggerStart(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.CreateTriggerStart;

		/// <summary>
		/// The index order here is what Replace and the serializer also follow. Indices outside 0
		/// to 4 throw.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index) {
				case 0: return slot.Fill(Create);
				case 1: return OrReplace.Fill(ref slot);
				case 2: return EditionableKeyword.Fill(ref slot);
				case 3: return slot.Fill(Trigger);
				case 4: return slot.Fill(Name);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must equal the number of cases handled by GetSlot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

		[ExcludeFromCodeCoverage]
		public new static Factory<OraCreateTriggerStart, Builder> Factory
		{
			get
			{
				// Makes the factory on the first call and returns the same instance after that.
				return factory != null ? factory : (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// Keeps every member except Name, which the base class asks to change, and passes the
		/// tracker source so the copy can be tracked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override SqlTriggerStart CopyTriggerStart(SqlName name, ICopyTrackerTokenSource trackerTokenSource) =>
			Copy(
				name: name,
				trackerTokenSource: trackerTokenSource);

		[ExcludeFromCodeCoverage]
		public OraCreateTriggerStart Copy(
			Option<SqlOrReplace>? orReplace = default,
			Option<OraNonEditionableKeyword>? editionableKeyword = default,
			SqlName name = null,
			ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			// A null argument keeps the current member, and Create and Trigger are always reused.
			// For example, Copy(name: n) gives the same keywords and options with only Name
			// replaced.
			var o = OraEmit.Instance.CreateCreateTriggerStart(Create, orReplace ?? OrReplace, editionableKeyword ?? EditionableKeyword, Trigger, (name != null) ? name : Name);
			TrackCopy(o, trackerTokenSource);
			return o;
		}

		/// <summary>
		/// Each child is passed through ctx.Apply in slot order, and a new node is emitted from the
		/// results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) =>
			OraEmit.Instance.CreateCreateTriggerStart(
				ctx.Apply(Create),
				ctx.Apply(OrReplace),
				ctx.Apply(EditionableKeyword),
				ctx.Apply(Trigger),
				ctx.Apply(Name));

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => OraLanguageServices.Instance;

		static OraCreateTriggerStart()
		{
			// Runs before any instance constructor, so InitToken is set by the time the
			// constructors read it.
			OraCreateTriggerStart.InitToken = OraLanguageServices.InitToken;
		}

		#region Nested types
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraCreateTriggerStart, Builder>
		{
			/// <summary>
			/// Error nodes made here get default optional members and no validation.
			/// </summary>
			protected override OraCreateTriggerStart CreateErrorNode(ref LocationInfo location)
				=> new OraCreateTriggerStart(ref location);
			protected override OraCreateTriggerStart CreateErrorNode(Sequence<PlainAtom> text)
				=> new OraCreateTriggerStart(text);
			public override Builder CreateBuilder(OraCreateTriggerStart node) => new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
#pragma warning disable 1591
		internal class Serializer : CompoundSerializer<OraCreateTriggerStart>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(OraCreateTriggerStart node, SerializerContext ctx)
			{
				// Written in slot order, the order CreateObject reads them back.
				ctx.Write<SqlKeyword>(node.Create);
				node.OrReplace.Serialize(ctx);
				node.EditionableKeyword.Serialize(ctx);
				ctx.Write<SqlKeyword>(node.Trigger);
				ctx.Write<SqlName>(node.Name);
			}

			/// <summary>
			/// Reads the children back in the order WriteChildren wrote them. It uses the filler
			/// constructor, so null checks are skipped.
			/// </summary>
			protected override OraCreateTriggerStart CreateObject(SerializerContext ctx)
			{
				return new OraCreateTriggerStart(
					(SqlKeyword)ctx.Read(),
					Option<SqlOrReplace>.Read(ctx),
					Option<OraNonEditionableKeyword>.Read(ctx),
					(SqlKeyword)ctx.Read(),
					(SqlName)ctx.Read(),
					0);
			}
		}
#pragma warning restore 1591

		/// <summary>
		/// Builder for the CreateTriggerStart node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new partial class Builder : CompoundBuilder<OraCreateTriggerStart>
		{
			/// <summary>
			/// A Member can hold either a value or a child builder. BuildImpl prefers the child
			/// builder's result when there is one.
			/// </summary>
			private Member<SqlOrReplace> orReplace;
			/// <summary>
			/// Kept as a plain field, so it has no child-builder support.
			/// </summary>
			private OraNonEditionableKeyword editionableKeyword;
			private Member<SqlName> name;

			public override int TypeId => OraConstants.CreateTriggerStart;
			public SqlOrReplace OrReplace
			{
				get { return orReplace.Value; }
				// The setter also passes this builder to the member.
				set { orReplace.SetValue(value, this); }
			}

			/// <summary>
			/// Gets the Builder for the OrReplace.
			/// </summary>
			/// <typeparam name="TNode">The type of the node.</typeparam>
			/// <typeparam name="TBuilder">The type of the builder.</typeparam>
			/// <param name="factory">The factory.</param>
			/// <returns></returns>
			public TBuilder GetOrReplaceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlOrReplace where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// The member is passed by reference so that a builder it creates is stored back in
				// it.
				return ((IBaseBuilder)this).GetBuilder(factory, ref orReplace);
			}

			/// <summary>
			/// Sets the builder for the node for the OrReplace.
			/// </summary>
			/// <typeparam name="TNode">The type of the node.</typeparam>
			/// <param name="builder">The builder.</param>
			public void SetOrReplaceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlOrReplace
			{
				orReplace.SetBuilder(builder, this);
			}

			/// <summary>
			/// Gets the OrReplace variable slot of the OrReplace.
			/// </summary>
			/// <returns></returns>
			public MemberProxy< SqlOrReplace> GetOrReplaceSlot() => 
				CreateMemberProxy<Builder, SqlOrReplace>(this, static (builder) => ref builder.orReplace);
			/// <summary>
			/// Unlike Name, a null value is accepted here.
			/// </summary>
			public OraNonEditionableKeyword EditionableKeyword
			{
				get { return editionableKeyword; }
				set {
					editionableKeyword = value;
					SetModified();
				}
			}
			/// <summary>
			/// Name must never be null, so the setter throws on null before storing it.
			/// </summary>
			public SqlName Name
			{
				get { return name.Value; }
				set { name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
			}

			/// <summary>
			/// Gets the Builder for the Name.
			/// </summary>
			/// <typeparam name="TNode">The type of the node.</typeparam>
			/// <typeparam name="TBuilder">The type of the builder.</typeparam>
			/// <param name="factory">The factory.</param>
			/// <returns></returns>
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref name);
			}

			/// <summary>
			/// Sets the builder for the node for the Name.
			/// </summary>
			/// <typeparam name="TNode">The type of the node.</typeparam>
			/// <param name="builder">The builder.</param>
			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				name.SetBuilder(builder, this);
			}

			/// <summary>
			/// Gets the Name variable slot of the Name.
			/// </summary>
			/// <returns></returns>
			public MemberProxy< SqlName> GetNameSlot() => 
				CreateMemberProxy<Builder, SqlName>(this, static (builder) => ref builder.name);

			/// <summary>
			/// When the builder wraps an existing node, it copies that node with only the three
			/// editable members changed and passes CopyTrackerToken. Otherwise it emits a fresh
			/// node from its members and comments.
			/// </summary>
			protected override OraCreateTriggerStart BuildImpl()
			{
				if (Origin != null) {
					return Origin.Copy(
						orReplace: orReplace.Builder?.Build() ?? orReplace.Value,
						editionableKeyword: editionableKeyword,
						name: name.GetValue(),
						trackerTokenSource: CopyTrackerToken);
				} else {
					try {
						return OraEmit.Instance.CreateTriggerStart(
							name: name.GetValue(),
							orReplace: orReplace.Builder?.Build() ?? orReplace.Value,
							editionableKeyword: editionableKeyword,
							comments: Comments);
					} catch (ArgumentNullException ex) {
						// An ArgumentNullException from the emitter, for example when Name was
						// never set, is rethrown as the builder's missing-member exception.
						throw GetMissingMemberException(ex);
					}
				}
			}
		}
		#endregion
	}
}
