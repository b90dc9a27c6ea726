/*
 * Defines the Oracle syntax-tree node for a wrapped package body heading: the inherited CREATE,
 * optional OR, optional REPLACE, optional editionable keyword, PACKAGE and name, plus its own BODY
 * keyword. Nodes come from validating constructors, from the lazily created factory, or from the
 * nested Builder. A built node exposes its seven children through numbered slots for generic
 * traversal. Copy and Replace rebuild nodes through OraEmit. The serializer writes the children in
 * slot order, and CreateObject reads them back in that same order.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Model;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	using TSubSq = Sequence<PlainAtom>;
	using TUnary = PlainAtom;

	
	/// <summary>
	/// This class represents the wrapped package body heading
	/// </summary>
	public class OraWrappedPackageBodyHeading : OraWrappedPackageHeading
	{
		/// <summary>
		/// Set only by the constructors that take a body keyword; the error-node constructors leave
		/// it null.
		/// </summary>
		[After("Package")]
		public readonly OraKeyword Body;
		
		public override string GetPartialGrammarElement(IElementsContext context) {
			return "CREATE PACKAGE BODY";
		}
		
		public override ElementKind GetElementKind() {
			return ElementKind.CreatePackageBody;
		}
		
		public const string NodeName = "WrappedPackageBodyHeading";
		
		/// <summary>
		/// MemberValidation runs inside the argument list, so a null member throws before any base
		/// constructor runs. It returns true, so create passes through unchanged, and the trailing
		/// 0 picks the protected, unvalidated overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraWrappedPackageBodyHeading (SqlKeyword create, Option<SqlOperator> or, Option<SqlKeyword> rEPLACE, Option<OraNonEditionableKeyword> editionableKeyword, OraKeyword package, OraKeyword body, SqlName name) :
			this(MemberValidation(create, package, body, name)? create : null, @or, rEPLACE, editionableKeyword, package, body, name, 0) {
		}
		/// <summary>
		/// Checks Create, Package, Body and Name in that order and reports only the first null one
		/// as the parameter name. For example, with package and name both null the exception names
		/// "Package". The optional members are never checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword create, OraKeyword package, OraKeyword body, SqlName name) {
			string argErr;
			if ((create == null)) {
				argErr = "Create";
			}
			else {
				if ((package == null)) {
					argErr = "Package";
				}
				else {
					if ((body == null)) {
						argErr = "Body";
					}
					else {
						if ((name == null)) {
							argErr = "Name";
						}
						else {
							argErr = null;
						}
					}
				}
			}
			if ((argErr != null)) {
				throw new ArgumentNullException(argErr, "OraWrappedPackageBodyHeading must not contain null members.");
			}
			return true;
		}
		
		/// <summary>
		/// The unused int only separates this unvalidated overload from the validating internal one
		/// with the same leading parameters.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraWrappedPackageBodyHeading (SqlKeyword create, Option<SqlOperator> or, Option<SqlKeyword> rEPLACE, Option<OraNonEditionableKeyword> editionableKeyword, OraKeyword package, OraKeyword body, SqlName name, int __filler) :
			base(create, @or, rEPLACE, editionableKeyword, package, name, 0) {
			this.Body =
			body;
		}
		
		/// <summary>
		/// Same validation as the other internal constructor, but it keeps the caller's source
		/// location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraWrappedPackageBodyHeading (SqlKeyword create, Option<SqlOperator> or, Option<SqlKeyword> rEPLACE, Option<OraNonEditionableKeyword> editionableKeyword, OraKeyword package, OraKeyword body, SqlName name, ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(create, package, body, name)? create : null, @or, rEPLACE, editionableKeyword, package, body, name) {
		}
		
		[ExcludeFromCodeCoverage]
		protected OraWrappedPackageBodyHeading (ref LocationInfo locationInfo, SqlKeyword create, Option<SqlOperator> or, Option<SqlKeyword> rEPLACE, Option<OraNonEditionableKeyword> editionableKeyword, OraKeyword package, OraKeyword body, SqlName name) :
			base(ref locationInfo, create, @or, rEPLACE, editionableKeyword, package, name) {
			this.Body =
			body;
		}
		
		[ExcludeFromCodeCoverage]
		protected OraWrappedPackageBodyHeading (ref LocationInfo locationInfo, bool isError) :
			base(ref locationInfo, isError) {
		}
		
		/// <summary>
		/// Builds an error node from raw text; NodeFactory uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraWrappedPackageBodyHeading (TSubSq text) :
			base(text) {
		}
		
		/// <summary>
		/// Location-only error node; it passes isError as true to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraWrappedPackageBodyHeading (ref LocationInfo locationInfo) :
			base(ref locationInfo, true) {
		}
		
		[ExcludeFromCodeCoverage]
		protected OraWrappedPackageBodyHeading (TUnary node) :
			base(node) {
		}
		
		
		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get {
				return OraConstants.WrappedPackageBodyHeading;
			}
		}
		
		/// <summary>
		/// Index order 0 to 6 matches the serializer's write order. The optional members fill the
		/// slot through their Option, and any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			if ((index == 0)) {
				return slot.Fill(Create);
			}
			if ((index == 1)) {
				return this.Or.Fill(ref slot);
			}
			if ((index == 2)) {
				return this.REPLACE.Fill(ref slot);
			}
			if ((index == 3)) {
				return this.EditionableKeyword.Fill(ref slot);
			}
			if ((index == 4)) {
				return slot.Fill(Package);
			}
			if ((index == 5)) {
				return slot.Fill(Body);
			}
			if ((index == 6)) {
				return slot.Fill(Name);
			}
			throw new ArgumentException("Index out of bounds");
		}
		
		/// <summary>
		/// Must equal the number of indexes GetSlot accepts.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get {
				return 7;
			}
		}
		
		/// <summary>
		/// Created on first read of Factory with a plain null check, without locking.
		/// </summary>
		private static NodeFactory factory;
		
		[ExcludeFromCodeCoverage]
		public static Factory<OraWrappedPackageBodyHeading, Builder> Factory {
			get {
				if ((factory == null)) {
					factory = new NodeFactory();
				}
				return factory;
			}
		}
		
		/// <summary>
		/// Both base-typed copy hooks forward to Copy, so copying through the base type still keeps
		/// Body.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override OraWrappedPackageHeading CopyWrappedPackageHeading(bool? @or, bool? rEPLACE, Option<OraNonEditionableKeyword>? editionableKeyword, SqlName name, ICopyTrackerTokenSource trackerTokenSource) {
			return Copy(@or, rEPLACE, editionableKeyword, name, trackerTokenSource);
		}
		
		[ExcludeFromCodeCoverage]
		protected override OraCreateWrappedElement CopyCreateWrappedElement(bool? @or, bool? rEPLACE, Option<OraNonEditionableKeyword>? editionableKeyword, SqlName name, ICopyTrackerTokenSource trackerTokenSource) {
			return Copy(@or, rEPLACE, editionableKeyword, name, trackerTokenSource);
		}
		
		/// <summary>
		/// Each nullable flag is three-way: true adds the keyword, false removes it, null keeps
		/// this node's value. For example, or = false and rEPLACE = null give an empty Or and the
		/// current REPLACE. Create, Package and Body are taken from this node, and Name is replaced
		/// only when non-null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraWrappedPackageBodyHeading Copy(bool? @or = default(bool?), bool? rEPLACE = default(bool?), Option<OraNonEditionableKeyword>? editionableKeyword = default(Option<OraNonEditionableKeyword>?), SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			OraWrappedPackageBodyHeading copyNode;
			Option<SqlOperator> @and;
			if ((@or.HasValue && @or.Value)) {
				@and = AnsiSql.AST.Operator.Or;
			}
			else {
				if ((@or.HasValue && @or.Value == false)) {
					@and = Option.Empty;
				}
				else {
					@and = this.Or;
				}
			}
			Option<SqlKeyword> tmp;
			if ((rEPLACE.HasValue && rEPLACE.Value)) {
				tmp = Keyword.REPLACE;
			}
			else {
				if ((rEPLACE.HasValue && rEPLACE.Value == false)) {
					tmp = Option.Empty;
				}
				else {
					tmp = this.REPLACE;
				}
			}
			copyNode = OraEmit.Instance.CreateWrappedPackageBodyHeading(this.Create, @and, tmp, (editionableKeyword.HasValue? editionableKeyword.Value : this.EditionableKeyword), this.Package, this.Body, (name ?? this.Name));
			// Links the new node to this one for the given tracker source after emission.
			TrackCopy(copyNode, trackerTokenSource);
			return copyNode;
		}
		
		/// <summary>
		/// Applies the replacer to all seven members in slot order and emits a fresh node from the
		/// results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return OraEmit.Instance.CreateWrappedPackageBodyHeading(ctx.Apply(Create), ctx.Apply(Or), ctx.Apply(REPLACE), ctx.Apply(EditionableKeyword), ctx.Apply(Package), ctx.Apply(Body), ctx.Apply(Name));
		}
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraWrappedPackageBodyHeading, Builder> {
			
			/// <summary>
			/// Error nodes made by the factory go through the location and text constructors, which
			/// leave Body null.
			/// </summary>
			protected override OraWrappedPackageBodyHeading CreateErrorNode(ref LocationInfo location) {
				return new OraWrappedPackageBodyHeading(ref location);
			}
			
			protected override OraWrappedPackageBodyHeading CreateErrorNode(TSubSq text) {
				return new OraWrappedPackageBodyHeading(text);
			}
			
			public override Builder CreateBuilder(OraWrappedPackageBodyHeading node) {
				return new Builder(node);
			}
		}
		
		/// <summary>
		/// Returned as the serializer's Key.
		/// </summary>
		private const long uniqueKey = 639276723780912737;
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraWrappedPackageBodyHeading> {
			public override long Key {
				get {
					return uniqueKey;
				}
			}
			
			/// <summary>
			/// This write order must match the read order in CreateObject; reordering either side
			/// would shift every later child.
			/// </summary>
			protected override void WriteChildren(OraWrappedPackageBodyHeading node, SerializerContext ctx) {
				ctx.Write<SqlKeyword>(node.Create);
				node.Or.Serialize(ctx);
				node.REPLACE.Serialize(ctx);
				node.EditionableKeyword.Serialize(ctx);
				ctx.Write<OraKeyword>(node.Package);
				ctx.Write<OraKeyword>(node.Body);
				ctx.Write<SqlName>(node.Name);
			}
			
			protected override OraWrappedPackageBodyHeading CreateObject(SerializerContext ctx) {
				// Uses the filler overload, so deserialized nodes skip the null checks.
				return new OraWrappedPackageBodyHeading(((SqlKeyword)(ctx.Read())), Option<SqlOperator>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<OraNonEditionableKeyword>.Read(ctx), ((OraKeyword)(ctx.Read())), ((OraKeyword)(ctx.Read())), ((SqlName)(ctx.Read())), 0);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraWrappedPackageBodyHeading> {
			/// <summary>
			/// Null means unset. Setting the flag to true or false lets Copy add or remove the
			/// keyword.
			/// </summary>
			private bool? or;
			
			private bool? rEPLACE;
			
			private OraNonEditionableKeyword editionableKeyword;
			
			private Member<SqlName> name;
			
			/// <summary>
			/// With an origin, or and rEPLACE become true only when the origin has that keyword,
			/// and otherwise stay null. The editionable keyword is copied only when present, and
			/// name is always copied.
			/// </summary>
			public Builder(OraWrappedPackageBodyHeading origin = null) :
				base(origin) {
				if ((origin != null)) {
					if (origin.Or.HasValue) {
						this.or = origin.Or.HasValue;
					}
					if (origin.REPLACE.HasValue) {
						this.rEPLACE = origin.REPLACE.HasValue;
					}
					if (origin.EditionableKeyword.HasValue) {
						this.editionableKeyword = origin.EditionableKeyword.Value;
					}
					this.name.Value = origin.Name;
				}
			}
			
			public override int TypeId {
				get {
					return OraConstants.WrappedPackageBodyHeading;
				}
			}
			
			public bool? Or {
				get {
					return this.or;
				}
				set {
					this.or = value;
					this.SetModified();
				}
			}
			
			public bool? REPLACE {
				get {
					return this.rEPLACE;
				}
				set {
					this.rEPLACE = value;
					this.SetModified();
				}
			}
			
			public OraNonEditionableKeyword EditionableKeyword {
				get {
					return this.editionableKeyword;
				}
				set {
					this.editionableKeyword = value;
					this.SetModified();
				}
			}
			
			public SqlName Name {
				get {
					return this.name.Value;
				}
				set {
					// Name is required, so null is rejected here rather than at build time.
					if ((value == null)) {
						throw new ArgumentNullException("value", "Name value can\'t be null.");
					}
					this.name.SetValue(value, this);
				}
			}

			/// <summary>
			/// Returns a child builder for Name made by the given factory, so the name can be built
			/// in place.
			/// </summary>
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
			}

			/// <summary>
			/// Attaches an existing builder as the source of Name.
			/// </summary>
			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
				name.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetNameSlot() {
				// The static accessor is created on first use and shared by all builders.
				return CreateMemberProxy<Builder, SqlName>(this, ((accessor ?? (accessor = new MemberAccessor<SqlName, Builder>(b => ref b.name)))));
			}

			/// <summary>
			/// With an origin, builds through Copy, so Create, Package and Body stay as they were
			/// and the flags keep their three-way meaning. Without an origin, emits a new node from
			/// the name and flags, and turns an ArgumentNullException into the builder's
			/// missing-member exception.
			/// </summary>
			protected override OraWrappedPackageBodyHeading BuildImpl() {
				if ((this.Origin != null)) {
					return this.Origin.Copy(or, rEPLACE, new Option<OraNonEditionableKeyword>?(editionableKeyword), name.GetValue(), base.CopyTrackerToken);
				}
				try {
					return OraEmit.Instance.WrappedPackageBodyHeading(name.GetValue(), or, rEPLACE, editionableKeyword, base.Comments);
				}
				catch (ArgumentNullException e) {
					throw base.GetMissingMemberException(e);
				}
			}

			/// <summary>
			/// Cached ref accessor to the name field, used by GetNameSlot.
			/// </summary>
			private static MemberAccessor<SqlName, Builder> accessor;
		}
	}
}
