/*
 * Represents a parsed DROP PROFILE statement as a syntax-tree node with readonly fields for the
 * DROP keyword, the PROFILE keyword and the profile name. Internal constructors validate all three
 * members and then delegate to protected constructors that only assign fields. The error-node and
 * deserialization constructors assign no members. The members are exposed to the tree framework as
 * slots 0 to 2, are rebuilt by Replace and Copy through TdEmit, and are written and read back in
 * the same order by the nested serializer. The nested Builder edits only the name, and it either
 * copies an origin node or asks TdEmit for a new node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
	using SqlName = Miberia.AnsiSql.AST.SqlName;
	using SqlKeyword = Miberia.AnsiSql.AST.SqlKeyword;
	using SqlDataDefinitionLanguage = Miberia.AnsiSql.AST.SqlDataDefinitionLanguage;
	[Category("DDL")]
	[GrammarElement("DROP PROFILE")]
	public class TdDropProfile : SqlDataDefinitionLanguage, IT12DataAst {
		/// <summary>
		/// Set only by the full constructors; on error and deserialization nodes these fields stay
		/// null because those constructors assign nothing.
		/// </summary>
		public readonly SqlKeyword Drop;
		public readonly SqlKeyword Profile;
		public readonly SqlName Name;

		/// <summary>
		/// Filled from TdLanguageServices by the static constructor, so the first use of this type
		/// also initializes TdLanguageServices; every instance constructor reads it.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken;

		static TdDropProfile() {
			InitToken = TdLanguageServices.InitToken;
		}

		/// <summary>
		/// Validation runs inside the chained-constructor argument, so a null member throws before
		/// any field is assigned; the ternary's null branch is never reached because
		/// MemberValidation either returns true or throws. The trailing 0 only selects the
		/// protected overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdDropProfile(SqlKeyword drop, SqlKeyword profile, SqlName name)
			: this((MemberValidation(drop, profile, name)) ? drop : null, profile, name, 0) {
		}
		[ExcludeFromCodeCoverage]
		 private static bool MemberValidation(SqlKeyword drop, SqlKeyword profile, SqlName name) {
			// Only the first null is reported, checked in Drop, Profile, Name order; with drop and
			// name both null, the exception names Drop.
			string emptyMember = null;
			if (drop == null) emptyMember = "Drop";
			else if (profile == null) emptyMember = "Profile";
			else if (name == null) emptyMember = "Name";
			if (emptyMember != null)
				throw new ArgumentNullException(emptyMember, "TdDropProfile must not contain null members.");
			return true;
		}
#pragma warning disable 0612, 0618
		/// <summary>
		/// Full initialize constructor
		/// </summary>
		[ExcludeFromCodeCoverage]
		 protected TdDropProfile(SqlKeyword drop, SqlKeyword profile, SqlName name, int _filler)
		 : base(0) {
			_ = InitToken;
			// No null checks happen here; the serializer calls this overload directly, so
			// deserialized nodes bypass MemberValidation.
			this.Drop = drop;
			this.Profile = profile;
			this.Name = name;
		}
		/// <summary>
		/// Full initialize constructor
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdDropProfile(SqlKeyword drop, SqlKeyword profile, SqlName name, ref LocationInfo locationInfo)
			: this(ref locationInfo, (MemberValidation(drop, profile, name)) ? drop : null, profile, name) {
		}
		/// <summary>
		/// Full initialize constructor
		/// </summary>
		[ExcludeFromCodeCoverage]
		 protected TdDropProfile(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword profile, SqlName name)
		 : base(ref locationInfo, false) {
			// Same assignments as the filler overload, but the base also records the source
			// location and is told this is not an error node.
			_ = InitToken;
			this.Drop = drop;
			this.Profile = profile;
			this.Name = name;
		}
#pragma warning restore 0612, 0618
		/// <summary>
		/// Initialize constructor for error nodes
		/// </summary>
		[ExcludeFromCodeCoverage]
		 protected TdDropProfile(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
			_ = InitToken;
		}
		/// <summary>
		/// Initialize constructor for deserialization
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdDropProfile(Sequence<PlainAtom> text)
		 : base(text) {
			_ = InitToken;
		}
		/// <summary>
		/// Initialize constructor for error nodes
		/// </summary>
		[ExcludeFromCodeCoverage]
		 protected internal TdDropProfile(ref LocationInfo locationInfo) : base(ref locationInfo, true) { 
			_ = InitToken;
		 }
		[ExcludeFromCodeCoverage]
		protected TdDropProfile(PlainAtom node)
		 : base(node)
		{
			_ = InitToken;
		}
#pragma warning restore 0612, 0618

		/// <summary>
		/// Node name for debugging
		/// </summary>
		public const string NodeName = "DropProfile";

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{ 
			get
			{ 
				return TdConstants.DropProfile; 
			} 
		}

		[ExcludeFromCodeCoverage]
		 protected override int GetSlot(int index, ref Slot slot) {
			// Slot indices follow the declaration order and must stay in step with SlotCount,
			// which is 3; any other index throws.
			switch (index)
			{
			case 0:
				return slot.Fill(Drop);
			case 1:
				return slot.Fill(Profile);
			case 2:
				return slot.Fill(Name);
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{ 
			get { 
				return 3; 
			}
		}

		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<TdDropProfile, TdDropProfile.Builder> Factory
		{
			// Created on first access and reused afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return TdLanguageServices.Instance; }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdDropProfile, TdDropProfile.Builder>
		{
			/// <summary>
			/// Both error-node paths produce a node whose Drop, Profile and Name are null.
			/// </summary>
			protected override TdDropProfile CreateErrorNode(ref LocationInfo location) {
				return new TdDropProfile(ref location);
			}

			protected override TdDropProfile CreateErrorNode(Sequence<PlainAtom> text) {
				return new TdDropProfile(text);
			}

			public override TdDropProfile.Builder CreateBuilder(TdDropProfile node) {
				return new TdDropProfile.Builder(node);
			}
		}

		/// <summary>
		/// This method is used to make a copy of a given node and all its children
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdDropProfile Copy(
			SqlName name = default(SqlName),
			ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
		{
			// Only the name can be replaced; a null argument keeps this node's name, and Drop and
			// Profile are always taken from this node.
			var result = TdEmit.Instance.CreateDropProfile(
				this.Drop,
				this.Profile,
				name ?? this.Name);
			// Links the new node to this one, using the optional token source.
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child is passed through the replacer context in slot order, and a new node is
			// created from the results.
			return TdEmit.Instance.CreateDropProfile(
				ctx.Apply<SqlKeyword>(this.Drop),
				ctx.Apply<SqlKeyword>(this.Profile),
				ctx.Apply<SqlName>(this.Name));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdDropProfile>
		{
			public override long Key { get { return uniqueKey; } }
			private const long uniqueKey = 639276723624414499L;

			/// <summary>
			/// This write order (Drop, Profile, Name) must match the read order in CreateObject.
			/// </summary>
			protected override void WriteChildren(TdDropProfile node, SerializerContext ctx)
			{
				ctx.Write(node.Drop);
				ctx.Write(node.Profile);
				ctx.Write(node.Name);
			}

			protected override TdDropProfile CreateObject(SerializerContext ctx)
			{
				#pragma warning disable 0612, 0618
				// C# evaluates arguments left to right, so the three Read calls consume values in
				// the order WriteChildren wrote them. The filler overload is used, so no null
				// check runs on deserialized members.
				return new TdDropProfile(
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(SqlName)ctx.Read(),
					0
				);
				#pragma warning restore 0612, 0618
			}
		}

		[ExcludeFromCodeCoverage]
		/// <summary>
		/// Creates a new Builder for this node
		/// </summary>
		public class Builder : CompoundBuilder<TdDropProfile>
		{
			/// <summary>
			/// Holds either a name value or a nested builder for it; Drop and Profile have no
			/// builder members and come from the origin or from TdEmit.
			/// </summary>
			private BaseBuilder.Member<SqlName> name;

			public Builder(TdDropProfile origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					name.Value = origin.Name;
				}
			}

			public override int TypeId 
			{ 
				get 
				{ 
					return TdConstants.DropProfile; 
				} 
			}

			public SqlName Name {
				get { return name.Value; }
				set {
					// Null is rejected when the property is set rather than later at build time.
					this.name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
				}
			}

			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> => 
				((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);

			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName =>
				name.SetBuilder(builder, this);

			public MemberProxy<SqlName> GetNameSlot() =>
				CreateMemberProxy<TdDropProfile.Builder, SqlName>(this, static builder => ref builder.name);

			protected override TdDropProfile BuildImpl()
			{
				// With an origin, the builder copies it, so Drop and Profile are reused and only
				// the name can differ.
				if (this.Origin != null)
					return this.Origin.Copy(
						name.GetValue(),
						CopyTrackerToken);

				try
				{
					// Without an origin, an ArgumentNullException raised while creating the node
					// is converted into the builder's missing-member exception.
					return TdEmit.Instance.DropProfile(
						name.GetValue(),
						Comments);
				}
				catch (System.ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}

		}
	}
}
