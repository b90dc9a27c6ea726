/*
 * PgDropIndex is an immutable syntax-tree node for a PostgreSQL DROP INDEX statement, adding
 * optional CONCURRENTLY, IF EXISTS and CASCADE/RESTRICT parts to the ANSI base node. Constructors
 * check the required members and store the three optional ones. GetSlot, Replace and the
 * Serializer all walk the six children in one order: Drop, Index, Concurrently, IfExists,
 * IndexNames, CascadeOrRestrict. Copy and Replace build new nodes through PgEmit. The nested
 * Builder gathers edits, then either copies its origin node or creates a new node through
 * PgEmit.DropIndex.
 */
using System.CodeDom.Compiler;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    [CategoryAttribute("DDL", true, false), GrammarElementAttribute("DROP INDEX", true, false)]
	public class PgDropIndex : SqlDropIndex
	{
		/// <summary>
		/// The After attributes give the same order as slots 2 to 5 in GetSlot.
		/// </summary>
		[After("Index")]
		public readonly Option<PgKeyword> Concurrently;
		[After("Concurrently")]
		public readonly Option<SqlIfNotExists> IfExists;
		[After("IndexNames")]
		public readonly Option<SqlCascadeRestrictKeyword> CascadeOrRestrict;

		public const string NodeName = "DropIndex";

		private static readonly Nil InitToken;
		/// <summary>
		/// MemberValidation runs inside the this(...) argument list, so the null check happens
		/// before the protected constructor and the base constructor run. The trailing 0 picks the
		/// overload with __filler.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgDropIndex(SqlKeyword drop, SqlKeyword index, Option<PgKeyword> concurrently, Option<SqlIfNotExists> ifExists, Sequence<SqlIndexOnObject, SqlComma> indexNames, Option<SqlCascadeRestrictKeyword> cascadeOrRestrict)
			: this(MemberValidation(drop, index, indexNames) ? drop : null , index, concurrently, ifExists, indexNames, cascadeOrRestrict, 0)
		{}
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword drop, SqlKeyword index, Sequence<SqlIndexOnObject, SqlComma> indexNames)
		{
			// The checks run in order Drop, Index, IndexNames, so only the first missing member is
			// named. For example, a non-null drop with a null index reports "Index".
			string ArgumentNull_ParameterName = drop == null ? "Drop" : index == null ? "Index" : indexNames == null ? "IndexNames"  : null;
			if(ArgumentNull_ParameterName != null) {
				throw new System.ArgumentNullException(ArgumentNull_ParameterName, "PgDropIndex must not contain null members.");
			}
			// Failures throw rather than return false, so the caller's ternary always passes drop
			// through.
			return true;
		}
/// <summary>
/// Does no null checks of its own. The Serializer calls this overload directly with 0, so
/// deserialized nodes skip MemberValidation.
/// </summary>
[ExcludeFromCodeCoverage]
		protected PgDropIndex(SqlKeyword drop, SqlKeyword index, Option<PgKeyword> concurrently, Option<SqlIfNotExists> ifExists, Sequence<SqlIndexOnObject, SqlComma> indexNames, Option<SqlCascadeRestrictKeyword> cascadeOrRestrict, int __filler)
			: base(drop, index, indexNames, 0)
		{
			_ = InitToken;
			Concurrently = concurrently;
			IfExists = ifExists;
			CascadeOrRestrict = cascadeOrRestrict;
		}
		/// <summary>
		/// Location-aware twin of the first internal constructor, with the same validation.
		/// locationInfo moves to the front to reach the matching protected overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgDropIndex(SqlKeyword drop, SqlKeyword index, Option<PgKeyword> concurrently, Option<SqlIfNotExists> ifExists, Sequence<SqlIndexOnObject, SqlComma> indexNames, Option<SqlCascadeRestrictKeyword> cascadeOrRestrict, ref LocationInfo locationInfo)
			: this(
					ref locationInfo, MemberValidation(drop, index, indexNames) ? drop : null, index, concurrently, ifExists, indexNames, cascadeOrRestrict
			) {}
		[ExcludeFromCodeCoverage]
		protected PgDropIndex(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword index, Option<PgKeyword> concurrently, Option<SqlIfNotExists> ifExists, Sequence<SqlIndexOnObject, SqlComma> indexNames, Option<SqlCascadeRestrictKeyword> cascadeOrRestrict)
			: base(ref locationInfo, drop, index, indexNames)
		{
			_ = InitToken;
			Concurrently = concurrently;
			IfExists = ifExists;
			CascadeOrRestrict = cascadeOrRestrict;
		}
		/// <summary>
		/// Error-node constructors only set up the base and leave the three optional fields at
		/// their default values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgDropIndex(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected internal PgDropIndex(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}
		/// <summary>
		/// Always passes isError as true. NodeFactory uses this constructor for error nodes made
		/// from a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PgDropIndex(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected PgDropIndex(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected override int AstType
   		{
			get { return PgConstants.DropIndex; }
		}
		/// <summary>
		/// Maps a child index to its member. For example, index 3 fills the slot from IfExists, and
		/// any index outside 0 to 5 throws. Option and Sequence members fill the slot themselves,
		/// even when empty.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0:
					return slot.Fill((Atom) Drop);
				case 1:
					return slot.Fill((Atom) Index);
				case 2:
					return Concurrently.Fill(ref slot);
				case 3:
					return IfExists.Fill(ref slot);
				case 4:
					return IndexNames.Fill(ref slot);
				case 5:
					return CascadeOrRestrict.Fill(ref slot);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			// Must equal the number of cases GetSlot handles.
			get { return 6; }
		}
		[ExcludeFromCodeCoverage]
		public static new Factory<PgDropIndex, Builder> Factory
		{
			// The factory is created on first access and reused afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		private static NodeFactory factory;

		/// <summary>
		/// Serializer.Key returns this constant for this node type.
		/// </summary>
		private const long uniqueKey = 639276723732045419L;

		/// <summary>
		/// Any null argument keeps the current value. concurrently true adds Keyword.Concurrently
		/// and false removes it. A null cascadeOrRestrict cannot clear the clause, which is why
		/// BuildImpl has a separate path for that case. Drop and Index are always carried over
		/// unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgDropIndex Copy(bool? concurrently = null, Option<SqlIfNotExists>? ifExists = null, Sequence<SqlIndexOnObject, SqlComma> indexNames = null, CascadeRestrictKeyword? cascadeOrRestrict = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			Option<PgKeyword> newConcurrently = concurrently.HasValue
				? (concurrently.Value ? (Option<PgKeyword>)(PgKeyword)Keyword.Concurrently : (Option<PgKeyword>)Option.Empty)
				: Concurrently;
			Option<SqlCascadeRestrictKeyword> newCascadeOrRestrict = cascadeOrRestrict.HasValue
				? (Option<SqlCascadeRestrictKeyword>)(SqlCascadeRestrictKeyword)cascadeOrRestrict.Value
				: CascadeOrRestrict;
			// ifExists is a nullable Option. Passing an empty Option therefore clears IF EXISTS,
			// while passing null keeps it.
			PgDropIndex copy = PgEmit.Instance.CreateDropIndex(Drop, Index, newConcurrently, ifExists.HasValue ? ifExists.Value : IfExists, indexNames ?? IndexNames, newCascadeOrRestrict);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer to every child in slot order and rebuilds the node, so any
			// child may be swapped.
			return PgEmit.Instance.CreateDropIndex(
				ctx.Apply<SqlKeyword>(Drop),
				ctx.Apply<SqlKeyword>(Index),
				ctx.Apply<PgKeyword>(Concurrently),
				ctx.Apply<SqlIfNotExists>(IfExists),
				ctx.Apply<SqlIndexOnObject, SqlComma>(IndexNames),
				ctx.Apply<SqlCascadeRestrictKeyword>(CascadeOrRestrict));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return PgLanguageServices.Instance; }
		}

		/// <summary>
		/// Sets InitToken from PgLanguageServices. Each instance constructor reads InitToken.
		/// </summary>
		static PgDropIndex()
		{
			InitToken = PgLanguageServices.InitToken;
		}
		/// <summary>
		/// Error nodes come from either a location or a raw text sequence. Builders wrap an
		/// existing node as their origin.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgDropIndex, Builder>
		{
			protected override PgDropIndex CreateErrorNode(ref LocationInfo location) { return new PgDropIndex(ref location); }
			protected override PgDropIndex CreateErrorNode(Sequence<PlainAtom> text) { return new PgDropIndex(text); }
			public override Builder CreateBuilder(PgDropIndex node) { return new Builder(node); }
		}
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgDropIndex>
		{
			public override long Key
   			{
				get { return uniqueKey; }
			}
			/// <summary>
			/// The write order must match the read order in CreateObject exactly. Options and the
			/// sequence serialize themselves.
			/// </summary>
			protected override void WriteChildren(PgDropIndex node, SerializerContext ctx)
			{
				ctx.Write(node.Drop);
				ctx.Write(node.Index);
				node.Concurrently.Serialize(ctx);
				node.IfExists.Serialize(ctx);
				node.IndexNames.Serialize(ctx);
				node.CascadeOrRestrict.Serialize(ctx);
			}
			/// <summary>
			/// Reads the children in the order WriteChildren wrote them.
			/// </summary>
			protected override PgDropIndex CreateObject(SerializerContext ctx)
			{
				return new PgDropIndex(
					(SqlKeyword) ctx.Read(),
					(SqlKeyword) ctx.Read(),
					Option<PgKeyword>.Read(ctx),
					Option<SqlIfNotExists>.Read(ctx),
					Sequence<SqlIndexOnObject, SqlComma>.Read(ctx),
					Option<SqlCascadeRestrictKeyword>.Read(ctx)
					, 0
				);
			}
		}
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<PgDropIndex>
		{
			/// <summary>
			/// A static cache created on first use of GetIfExistsSlot and shared by every Builder.
			/// </summary>
			private static BaseBuilder.MemberAccessor<SqlIfNotExists, Builder> ifExistsAccessor;

			private bool? concurrently;
			private BaseBuilder.Member<SqlIfNotExists> ifExists;
			private Sequence<SqlIndexOnObject, SqlComma> indexNames;
			private SequenceBuilder<SqlIndexOnObject, SqlComma> indexNamesBuilder;
			private CascadeRestrictKeyword? cascadeOrRestrict;

			/// <summary>
			/// Copies the origin's state into the builder's fields. concurrently becomes true only
			/// when the origin has the keyword. Otherwise it stays null, which Copy treats as
			/// "keep", giving the same result.
			/// </summary>
			public Builder(PgDropIndex origin = null) : base(origin)
			{
				if(origin != null) {
					if(origin.Concurrently.HasValue) {
						this.concurrently = origin.Concurrently.HasValue;
					}

					if(origin.IfExists.HasValue) {
						this.ifExists.Value = origin.IfExists.Value;
					}

					this.indexNames = origin.IndexNames;
					if(origin.CascadeOrRestrict.HasValue) {
						// Stores the keyword's Kind so the value can be edited as a plain nullable
						// enum.
						this.cascadeOrRestrict = (Miberia.AnsiSql.AST.CascadeRestrictKeyword?)origin.CascadeOrRestrict.Value.Kind;
					}
				}
			}

			public override int TypeId
			{
				get { return PgConstants.DropIndex; }
			}

			public bool? Concurrently
			{
				get { return concurrently; }
				set
				{
					concurrently = value;
					// SetModified marks the builder as changed, as every setter here does.
					base.SetModified();
				}
			}

			public SqlIfNotExists IfExists
			{
				get { return ifExists.Value; }
				set { ifExists.SetValue(value, this); }
			}

			/// <summary>
			/// The child builder is stored in ifExists. BuildImpl prefers the child builder's built
			/// result over ifExists.Value.
			/// </summary>
			public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlIfNotExists
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlIfNotExists, TNode, TBuilder>(factory, ref ifExists);
			}
			public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists
			{
				ifExists.SetBuilder(builder, this);
			}
			public MemberProxy<SqlIfNotExists> GetIfExistsSlot()
			{
				return CreateMemberProxy<Builder, SqlIfNotExists>(this, ifExistsAccessor ?? (ifExistsAccessor = new BaseBuilder.MemberAccessor<SqlIfNotExists, Builder>(builder => ref builder.ifExists)));
			}

			public SequenceBuilder<SqlIndexOnObject, SqlComma> IndexNamesBuilder
			{
				// Created from the current indexNames on first access. When present, BuildImpl
				// builds from it instead of indexNames.
				get { return indexNamesBuilder ?? (indexNamesBuilder = CreateSequenceBuilder(indexNames)); }
			}

			public Sequence<SqlIndexOnObject, SqlComma> IndexNames
			{
				get { return indexNames; }
				set
				{
					indexNames = value;
					base.SetModified();
					// Drops the old sequence builder so it cannot override the newly assigned
					// sequence in BuildImpl.
					indexNamesBuilder = null;
				}
			}

			public CascadeRestrictKeyword? CascadeOrRestrict
			{
				get { return cascadeOrRestrict; }
				set
				{
					cascadeOrRestrict = value;
					base.SetModified();
				}
			}
			/// <summary>
			/// With an origin, edits are merged through Copy. Without one, a fresh node is built
			/// from the builder's fields.
			/// </summary>
			protected override PgDropIndex BuildImpl()
			{
				if(base.Origin != null) {
					// Copy keeps CASCADE/RESTRICT when given null, so a cleared clause is emitted directly.
					if (cascadeOrRestrict == null && base.Origin.CascadeOrRestrict.HasValue) {
						// c merges the other edited members and still carries the origin's clause.
						// res is then rebuilt with an empty CASCADE/RESTRICT, and only res is
						// tracked with the builder's token.
						var c = base.Origin.Copy(concurrently, Option.New(ifExists.Builder?.Build() ?? ifExists.Value), indexNamesBuilder?.Build() ?? indexNames);
						var res = PgEmit.Instance.CreateDropIndex(c.Drop, c.Index, c.Concurrently, c.IfExists, c.IndexNames, Option.Empty);
						base.Origin.TrackCopy(res, base.CopyTrackerToken);
						return res;
					}
					return base.Origin.Copy(concurrently, Option.New(ifExists.Builder?.Build() ?? ifExists.Value), indexNamesBuilder?.Build() ?? indexNames, cascadeOrRestrict, base.CopyTrackerToken);
				}
				else {
					try
					{
						// An ArgumentNullException from PgEmit.DropIndex becomes the exception
						// built by GetMissingMemberException. The builder's comments are passed
						// into the new node.
						return PgEmit.Instance.DropIndex(concurrently, ifExists.Builder?.Build() ?? ifExists.Value, indexNamesBuilder?.Build() ?? indexNames, cascadeOrRestrict, base.Comments);
					}
					catch(System.ArgumentNullException e)
					{
						throw GetMissingMemberException(e);
					}
				}
			}
		}
	}
}
