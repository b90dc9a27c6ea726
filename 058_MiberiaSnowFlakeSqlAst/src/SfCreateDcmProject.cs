/*
 * Defines a syntax-tree node, with readonly fields, for creating a DCM project: a Create keyword,
 * an optional OrReplace, a Dcm identifier, a Project keyword, a Name and a sequence of clauses.
 * The internal constructors reject null members and then pass them to protected constructors that
 * store the fields. GetSlot, the Serializer and Replace all visit the children in one fixed order,
 * Create first and Clauses last. The nested Builder collects edits to OrReplace, Dcm, Name and
 * Clauses. BuildImpl then either copies an origin node through Copy or creates a new node through
 * SfEmit.
 */
using System;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Emit;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.SnowFlake.Sql.Ast {
using Miberia.AnsiSql.AST;
	public class SfCreateDcmProject : SqlDataDefinitionLanguage { 
		public readonly SqlKeyword Create;
		public readonly Option<SqlOrReplace> OrReplace;
		public readonly SqlIdent Dcm;
		public readonly SfKeyword Project;
		public readonly SqlName Name;
		public readonly Sequence<SfDcmClause> Clauses;
		public const string NodeName = "CreateDcmProject";
		/// <summary>
		/// Assigned once by the static constructor from SfLanguageServices.InitToken and read by
		/// every instance constructor.
		/// </summary>
		private static readonly global::Zenletia.Common.Nil InitToken;
		 #region Constructors
		/// <summary>
		/// MemberValidation runs inside the constructor-chain argument, so a null member throws
		/// before any field is stored. On success it returns true, so create is passed through
		/// unchanged.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SfCreateDcmProject(SqlKeyword create, Option<SqlOrReplace> orReplace, SqlIdent dcm, SfKeyword project, SqlName name, Sequence<SfDcmClause> clauses) : this (MemberValidation(create, dcm, project, name, clauses)? create : null, orReplace, dcm, project, name, clauses, 0 ) {
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword create, SqlIdent dcm, SfKeyword project, SqlName name, Sequence<SfDcmClause> clauses) {
			// Only the first null member, in the order Create, Dcm, Project, Name, Clauses, is
			// reported. For example, with create set but both dcm and name null, n is "Dcm".
			// OrReplace is not checked here.
			var n = create is null ? "Create" : dcm is null ? "Dcm" : project is null ? "Project" : name is null ? "Name" : clauses is null ? "Clauses" : null;
			if (n != null)
				throw new System.ArgumentNullException(n, "SfCreateDcmProject must not contain null members.");
			return true;
		}
		/// <summary>
		/// Stores the members without calling MemberValidation; the int parameter only separates
		/// this signature from the internal one. The serializer's CreateObject builds nodes through
		/// this constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfCreateDcmProject(SqlKeyword create, Option<SqlOrReplace> orReplace, SqlIdent dcm, SfKeyword project, SqlName name, Sequence<SfDcmClause> clauses, int __filler) : base(0) {
			var init_dummy = InitToken;
			Create = create;
			OrReplace = orReplace;
			Dcm = dcm;
			Project = project;
			Name = name;
			Clauses = clauses;
		}
		/// <summary>
		/// Applies the same null check as the first constructor, but also passes the source
		/// location to the base and marks the node as not an error.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SfCreateDcmProject(SqlKeyword create, Option<SqlOrReplace> orReplace, SqlIdent dcm, SfKeyword project, SqlName name, Sequence<SfDcmClause> clauses, ref LocationInfo locationInfo) : this (ref locationInfo, MemberValidation(create, dcm, project, name, clauses)? create : null, orReplace, dcm, project, name, clauses) {
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfCreateDcmProject(ref LocationInfo locationInfo, SqlKeyword create, Option<SqlOrReplace> orReplace, SqlIdent dcm, SfKeyword project, SqlName name, Sequence<SfDcmClause> clauses) : base(ref locationInfo, isError: false) {
			var init_dummy = InitToken;
			Create = create;
			OrReplace = orReplace;
			Dcm = dcm;
			Project = project;
			Name = name;
			Clauses = clauses;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfCreateDcmProject(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError: isError) {
			var init_dummy = InitToken;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SfCreateDcmProject(Sequence<PlainAtom> text) : base(text) {
			var init_dummy = InitToken;
		}
		/// <summary>
		/// This constructor, like the text, PlainAtom and isError overloads, sets no members, so
		/// Create through Clauses stay null. NodeFactory.CreateErrorNode builds error nodes through
		/// this overload and the text one.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SfCreateDcmProject(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) {
			var init_dummy = InitToken;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfCreateDcmProject(PlainAtom node) : base(node) {
			var init_dummy = InitToken;
		}
		#endregion

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return SfConstants.CreateDcmProject; }
		}

		/// <summary>
		/// Slot indexes 0 to 5 follow the declaration order and must agree with SlotCount.
		/// OrReplace and Clauses fill the slot themselves because they are an option and a
		/// sequence. Any other index throws.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case 0: return slot.Fill(Create);
				case 1: return OrReplace.Fill(ref slot);
				case 2: return slot.Fill(Dcm);
				case 3: return slot.Fill(Project);
				case 4: return slot.Fill(Name);
				case 5: return Clauses.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get { return 6; }
		}

		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		static NodeFactory factory;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<SfCreateDcmProject, SfCreateDcmProject.Builder> Factory {
			get { return factory ?? (factory = new NodeFactory()); }
		}

		#region Conversions
		/// <summary>
		/// A null or absent argument keeps the current member. The nullable Option separates "not
		/// given" from a given value, so even an empty OrReplace can be passed in to replace the
		/// current one. Create and Project are always reused from this node. The new node is
		/// registered through TrackCopy.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public SfCreateDcmProject Copy(Option<SqlOrReplace>? orReplace = default(Option<SqlOrReplace>? ), SqlIdent dcm = null, SqlName name = null, Sequence<SfDcmClause> clauses = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			var r = SfEmit.Instance.CreateCreateDcmProject(Create, orReplace.HasValue ? orReplace.Value : OrReplace, dcm ?? Dcm, Project, name ?? Name, clauses ?? Clauses);
			TrackCopy(r, trackerTokenSource);
			return r;
		}
		#endregion

		#region Predicates and extractors
		/// <summary>
		/// Rebuilds the node with ctx.Apply run on every child, including Create and Project, which
		/// Copy never changes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => SfEmit.Instance.CreateCreateDcmProject(ctx.Apply(Create), ctx.Apply(OrReplace), ctx.Apply(Dcm), ctx.Apply(Project), ctx.Apply(Name), ctx.Apply(Clauses));
		#endregion

		#region AST Navigation
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services {
			get { return SfLanguageServices.Instance; }
		}
		#endregion

		static SfCreateDcmProject() {
			InitToken = SfLanguageServices.InitToken;
		}

		#region Factory
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		class NodeFactory : Factory<SfCreateDcmProject, SfCreateDcmProject.Builder> { 
			protected override SfCreateDcmProject CreateErrorNode(ref LocationInfo location) { 
				return new SfCreateDcmProject(ref location);
			}
			protected override SfCreateDcmProject CreateErrorNode(Sequence<PlainAtom> text) { 
				return new SfCreateDcmProject(text);
			}
			public override Builder CreateBuilder(SfCreateDcmProject node) {
				return new Builder(node);
			}
		}

		#endregion
		#region Serializer
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SfCreateDcmProject> {
			public override long Key {
				get { return uniqueKey; }
			}

			/// <summary>
			/// The write order must match the read order in CreateObject: Create, OrReplace, Dcm,
			/// Project, Name, Clauses.
			/// </summary>
			protected override void WriteChildren(SfCreateDcmProject node, SerializerContext ctx) {
				ctx.Write(node.Create);
				node.OrReplace.Serialize(ctx);
				ctx.Write(node.Dcm);
				ctx.Write(node.Project);
				ctx.Write(node.Name);
				SequenceExt.Serialize(node.Clauses, ctx);
			}

			/// <summary>
			/// Uses the filler constructor, so values read back skip the null check that the
			/// internal constructors perform.
			/// </summary>
			protected override SfCreateDcmProject CreateObject(SerializerContext ctx) {
				return new SfCreateDcmProject((SqlKeyword)ctx.Read(), Option<SqlOrReplace>.Read(ctx), (SqlIdent)ctx.Read(), (SfKeyword)ctx.Read(), (SqlName)ctx.Read(), Sequence<SfDcmClause>.Read(ctx), 0);
			}
		}
		/// <summary>
		/// Returned by Serializer.Key.
		/// </summary>
		const long uniqueKey = 639300328274162737L;
		#endregion

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfCreateDcmProject> {
			/// <summary>
			/// Create and Project are not held by the builder. With an origin, BuildImpl takes them
			/// from it through Copy. OrReplace is copied only when the origin has a value.
			/// </summary>
			public Builder(SfCreateDcmProject origin = null) : base(origin) { 
				if (origin != null) {
					if (origin.OrReplace.HasValue)
						this.orReplace.Value = origin.OrReplace.Value;
					this.dcm = origin.Dcm;
					this.name.Value = origin.Name;
					this.clauses = origin.Clauses;
					}
			}

			public override int TypeId {
				get { return SfConstants.CreateDcmProject; }
			}

			#region Properties
			Member<SqlOrReplace> orReplace;
			public SqlOrReplace OrReplace { 
				get {
					return orReplace.Value;
				}
				set {
					orReplace.SetValue(value, this);
				}
			}
			public TBuilder GetOrReplaceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
			
				where TNode : SqlOrReplace
			
				where TBuilder : BaseBuilder, IAstBuilder<TNode> 
			{
				return GetBuilder(factory, ref orReplace);
			}
			public void SetOrReplaceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlOrReplace {
				orReplace.SetBuilder(builder, this);
			}
			public MemberProxy<SqlOrReplace> GetOrReplaceSlot() {
				return CreateMemberProxy(this, m => ref m.orReplace);
			}
			SqlIdent dcm;
			public SqlIdent Dcm { 
				get {
					return dcm;
				}
				// A null Dcm is rejected only when there is no origin. With an origin, a null dcm
				// reaches Copy, where dcm ?? Dcm falls back to the origin's value.
				set {
					if (this.Origin is null && value is null)
						throw new System.ArgumentNullException("value", "Dcm value can't be null.");
					this.dcm = value;
					this.SetModified();
				}
			}
			Member<SqlName> name;
			public SqlName Name { 
				get {
					return name.Value;
				}
				set {
					// Unlike Dcm, Name rejects null whether or not there is an origin.
					name.SetValue(value ?? throw new System.ArgumentNullException("value", "Name value can't be null."), this);
				}
			}
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
			
				where TNode : SqlName
			
				where TBuilder : BaseBuilder, IAstBuilder<TNode> 
			{
				return GetBuilder(factory, ref name);
			}
			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
				name.SetBuilder(builder, this);
			}
			public MemberProxy<SqlName> GetNameSlot() {
				return CreateMemberProxy(this, m => ref m.name);
			}
			SequenceBuilder<SfDcmClause> clausesBuilder;
			/// <summary>
			/// Created on first use, seeded from the current clauses.
			/// </summary>
			public SequenceBuilder<SfDcmClause> ClausesBuilder {
				get { return clausesBuilder ?? (clausesBuilder = CreateSequenceBuilder(this.clauses)); }
			}
			Sequence<SfDcmClause> clauses;
			public Sequence<SfDcmClause> Clauses { 
				get {
					return clauses;
				}
				// Clearing clausesBuilder makes BuildImpl use this assigned sequence instead of a
				// sequence builder created earlier.
				set {
					this.clauses = value;
					this.SetModified();
					clausesBuilder = null;
				}
			}
			#endregion

			/// <summary>
			/// For each member, a nested builder wins over a plain value:
			/// orReplace.Builder?.Build() ?? orReplace.Value. With an origin, OrReplace is always
			/// wrapped in Option.New, so Copy sees it as given and does not fall back to the
			/// origin's value.
			/// </summary>
			protected override SfCreateDcmProject BuildImpl() {
				if(this.Origin != null) {
					return this.Origin.Copy(
						Option.New<SqlOrReplace>(this.orReplace.Builder?.Build() ?? this.orReplace.Value), 
						this.dcm, 
						this.name.GetValue(), 
						this.clausesBuilder?.Build() ?? this.clauses, 
						CopyTrackerToken
					);
				}
				// Without an origin, the SfEmit call receives its arguments in the order dcm,
				// name, orReplace, clauses, and also the builder's Comments. An
				// ArgumentNullException from it is turned into the builder's missing-member
				// exception.
				try {
					return SfEmit.Instance.CreateDcmProject(
						this.dcm, 
						this.name.GetValue(), 
						this.orReplace.Builder?.Build() ?? this.orReplace.Value, 
						this.clausesBuilder?.Build() ?? this.clauses, 
						Comments
					);
				} catch(ArgumentNullException e) {
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
}
