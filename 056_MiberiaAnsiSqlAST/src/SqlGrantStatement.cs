/*
 * Represents a GRANT statement as a syntax-tree node. The node stores its own leading GRANT
 * keyword and passes the privileges, FROM/TO keyword, comma-separated role list and option
 * sequence to the base class. The internal constructors reject null members before handing off to
 * protected constructors, which do no checking. The serializer and the error-node factory call
 * those protected constructors directly. The five children are exposed as ordered slots, and the
 * serializer writes and reads them in that same order. Changes go through Builder, which either
 * copies an existing node through Copy or emits a new one through SqlEmit.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST {
	[Category("DCL", true, false)]
	[GrammarElement("GRANT", true, false)]
	public class SqlGrantStatement : SqlDataControlPrivileges, ISqlOutOfScopeTopLevelCodeUnit, IScriptLineageRelation {
		/// <summary>
		/// Leading keyword of the statement and the only child this class stores itself; the other
		/// four children live in the base class.
		/// </summary>
		[First()]
		public readonly SqlKeyword Grant;

		public const string NodeName = "GrantStatement";

		private static NodeFactory factory;

		/// <summary>
		/// Returned by Serializer.Key to identify this node type among the exported serializer
		/// delegates.
		/// </summary>
		private const long uniqueKey = 639276723485520488L;

		public string CodeUnitCategory {
			get {
				return "OUT OF SCOPE";
			}
		}

		public RelationKind RelationKind {
			get {
				return RelationKind.Grant;
			}
		}

		public ElementKind GetElementKind() {
			return ElementKind.Grant;
		}

		/// <summary>
		/// MemberValidation either throws or returns true, so grant is always passed through.
		/// Because it sits in the constructor initializer, the null check runs before any base
		/// constructor. The trailing 0 selects the unchecked protected overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlGrantStatement(SqlKeyword grant, ISqlPrivilegesBody privileges, SqlFromToKeyword fromTo, Sequence<ISqlDataControlRole, SqlComma> role, Sequence<ISqlDataControlStatementOption> options) : this(MemberValidation(grant, privileges, fromTo, role, options) ? grant : null, privileges, fromTo, role, options, 0) {
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword grant, ISqlPrivilegesBody privileges, SqlFromToKeyword fromTo, Sequence<ISqlDataControlRole, SqlComma> role, Sequence<ISqlDataControlStatementOption> options) {
			// The chained conditional names only the first null member in declaration order. For
			// example, if privileges and role are both null, the exception reports "Privileges".
			string missing = grant == null ? "Grant" : privileges == null ? "Privileges" : fromTo == null ? "FromTo" : role == null ? "Role" : options == null ? "Options" : null;
			if (missing != null) {
				throw new ArgumentNullException(missing, "SqlGrantStatement must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Performs no null check; Serializer.CreateObject uses it to rebuild nodes from stored
		/// data.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlGrantStatement(SqlKeyword grant, ISqlPrivilegesBody privileges, SqlFromToKeyword fromTo, Sequence<ISqlDataControlRole, SqlComma> role, Sequence<ISqlDataControlStatementOption> options, int __filler) : base(privileges, fromTo, role, options, 0) {
			Grant = grant;
		}

		/// <summary>
		/// Applies the same validation as the other internal constructor, then forwards the source
		/// location to the protected location-aware overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlGrantStatement(SqlKeyword grant, ISqlPrivilegesBody privileges, SqlFromToKeyword fromTo, Sequence<ISqlDataControlRole, SqlComma> role, Sequence<ISqlDataControlStatementOption> options, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(grant, privileges, fromTo, role, options) ? grant : null, privileges, fromTo, role, options) {
		}

		[ExcludeFromCodeCoverage]
		protected SqlGrantStatement(ref LocationInfo locationInfo, SqlKeyword grant, ISqlPrivilegesBody privileges, SqlFromToKeyword fromTo, Sequence<ISqlDataControlRole, SqlComma> role, Sequence<ISqlDataControlStatementOption> options) : base(ref locationInfo, privileges, fromTo, role, options) {
			Grant = grant;
		}

		/// <summary>
		/// Error-node constructors leave Grant unassigned, so it stays null on such nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlGrantStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
		}

		/// <summary>
		/// NodeFactory uses this to build an error node from raw text.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlGrantStatement(Sequence<PlainAtom> text) : base(text) {
		}

		/// <summary>
		/// NodeFactory uses this to build an error node at a location; it always passes isError as
		/// true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlGrantStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
		}

		[ExcludeFromCodeCoverage]
		protected SqlGrantStatement(PlainAtom node) : base(node) {
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get {
				return SqlConstants.GrantStatement;
			}
		}

		/// <summary>
		/// Slots follow source order: 0 is Grant, 1 is Privileges, 2 is FromTo, 3 is Role and 4 is
		/// Options. The two sequences fill the slot themselves. Any index outside 0 to 4 throws,
		/// which must stay consistent with SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
			case 0:
				return slot.Fill((Atom)Grant);
			case 1:
				return slot.Fill((ICompound)Privileges);
			case 2:
				return slot.Fill((Atom)FromTo);
			case 3:
				return Role.Fill(ref slot);
			case 4:
				return Options.Fill(ref slot);
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get {
				return 5;
			}
		}

		/// <summary>
		/// The factory is created on first access and then cached in the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SqlGrantStatement, Builder> Factory {
			get {
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// Routes a copy requested through the base class to Copy, so the result is still a
		/// SqlGrantStatement and keeps its Grant keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override SqlDataControlPrivileges CopyDataControlPrivileges(ISqlPrivilegesBody privileges, FromToKeyword? fromTo, Sequence<ISqlDataControlRole, SqlComma> role, Sequence<ISqlDataControlStatementOption> options, ICopyTrackerTokenSource trackerTokenSource) {
			return Copy(privileges, fromTo, role, options, trackerTokenSource);
		}

		/// <summary>
		/// A null argument keeps the current member, and Grant is always carried over unchanged. A
		/// given fromTo is only a keyword kind, so a new keyword with default comments is built
		/// from it. TrackCopy then links the new node to this one through the token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlGrantStatement Copy(ISqlPrivilegesBody privileges = null, FromToKeyword? fromTo = null, Sequence<ISqlDataControlRole, SqlComma> role = null, Sequence<ISqlDataControlStatementOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			SqlGrantStatement copy = SqlEmit.Instance.CreateGrantStatement(Grant, privileges ?? Privileges, !fromTo.HasValue ? FromTo : SqlEmit.Instance.FromToKeyword(fromTo.Value, default(Comments)), role ?? Role, options ?? Options);
			TrackCopy((Compound)copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Applies the replacer context to each of the five children and rebuilds the statement
		/// from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return SqlEmit.Instance.CreateGrantStatement(ctx.Apply<SqlKeyword>(Grant), ctx.Apply<ISqlPrivilegesBody>(Privileges), ctx.Apply<SqlFromToKeyword>(FromTo), ctx.Apply<ISqlDataControlRole, SqlComma>(Role), ctx.Apply<ISqlDataControlStatementOption>(Options));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlGrantStatement, Builder> {
			protected override SqlGrantStatement CreateErrorNode(ref LocationInfo location) {
				return new SqlGrantStatement(ref location);
			}

			protected override SqlGrantStatement CreateErrorNode(Sequence<PlainAtom> text) {
				return new SqlGrantStatement(text);
			}

			public override Builder CreateBuilder(SqlGrantStatement node) {
				return new Builder(node);
			}
		}

		/// <summary>
		/// WriteChildren and CreateObject must keep the same order: Grant, Privileges, FromTo,
		/// Role, Options. Reading uses the unchecked constructor, so null members in stored data
		/// are not rejected.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlGrantStatement> {
			public override long Key {
				get {
					return uniqueKey;
				}
			}

			protected override void WriteChildren(SqlGrantStatement node, SerializerContext ctx) {
				ctx.Write<SqlKeyword>(node.Grant);
				ctx.Write<ISqlPrivilegesBody>(node.Privileges);
				ctx.Write<SqlFromToKeyword>(node.FromTo);
				SequenceExt.Serialize<ISqlDataControlRole, SqlComma>(node.Role, ctx);
				SequenceExt.Serialize<ISqlDataControlStatementOption>(node.Options, ctx);
			}

			protected override SqlGrantStatement CreateObject(SerializerContext ctx) {
				return new SqlGrantStatement((SqlKeyword)ctx.Read(), (ISqlPrivilegesBody)ctx.Read(), (SqlFromToKeyword)ctx.Read(), Sequence<ISqlDataControlRole, SqlComma>.Read(ctx), Sequence<ISqlDataControlStatementOption>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// Privileges is held as a member that can carry either a value or a nested builder. FromTo
		/// is held only as its kind. Role and options are each held as a sequence together with an
		/// optional sequence builder. The builder has no Grant; a copy keeps the origin's keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlGrantStatement> {
			private BaseBuilder.Member<ISqlPrivilegesBody> privileges;
			private FromToKeyword fromTo;
			private Sequence<ISqlDataControlRole, SqlComma> role;
			private SequenceBuilder<ISqlDataControlRole, SqlComma> roleBuilder;
			private Sequence<ISqlDataControlStatementOption> options;
			private SequenceBuilder<ISqlDataControlStatementOption> optionsBuilder;

			public Builder(SqlGrantStatement origin = null) : base(origin) {
				if (origin != null) {
					privileges.Value = origin.Privileges;
					// Only the kind of the origin's FromTo keyword is kept, so its comments are
					// not carried into the builder.
					fromTo = (FromToKeyword)origin.FromTo.Kind;
					role = origin.Role;
					options = origin.Options;
				}
			}

			public override int TypeId {
				get {
					return SqlConstants.GrantStatement;
				}
			}

			public ISqlPrivilegesBody Privileges {
				get {
					return privileges.Value;
				}
				set {
					// Null is rejected as soon as it is assigned, not later at build time.
					privileges.SetValue(value ?? throw new ArgumentNullException("value", "Privileges value can't be null."), this);
				}
			}

			public TBuilder GetPrivilegesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISqlPrivilegesBody where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<ISqlPrivilegesBody, TNode, TBuilder>(factory, ref privileges);
			}

			public void SetPrivilegesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlPrivilegesBody {
				privileges.SetBuilder((IAstBuilder<ISqlPrivilegesBody>)builder, this);
			}

			public MemberProxy<ISqlPrivilegesBody> GetPrivilegesSlot() {
				return BaseBuilder.CreateMemberProxy<Builder, ISqlPrivilegesBody>(this, new BaseBuilder.MemberAccessor<ISqlPrivilegesBody, Builder>(builder => ref builder.privileges));
			}

			public FromToKeyword FromTo {
				get {
					return fromTo;
				}
				set {
					_ = Origin;
					fromTo = value;
					SetModified();
				}
			}

			public SequenceBuilder<ISqlDataControlRole, SqlComma> RoleBuilder {
				get {
					// The sequence builder is created lazily from the current role. Once it
					// exists, BuildImpl uses its result instead of the role field.
					return roleBuilder ?? (roleBuilder = CreateSequenceBuilder<ISqlDataControlRole, SqlComma>(role));
				}
			}

			public Sequence<ISqlDataControlRole, SqlComma> Role {
				get {
					return role;
				}
				set {
					role = value;
					SetModified();
					// Clearing the sequence builder prevents a stale builder from overriding the
					// newly assigned sequence at build time.
					roleBuilder = null;
				}
			}

			public SequenceBuilder<ISqlDataControlStatementOption> OptionsBuilder {
				get {
					return optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder<ISqlDataControlStatementOption>(options));
				}
			}

			public Sequence<ISqlDataControlStatementOption> Options {
				get {
					return options;
				}
				set {
					options = value;
					SetModified();
					// Clearing the sequence builder prevents a stale builder from overriding the
					// newly assigned sequence at build time.
					optionsBuilder = null;
				}
			}

			/// <summary>
			/// With an origin, the node is built through Copy so that Grant and copy tracking come
			/// from the origin. Without one, it is emitted from scratch with the builder's
			/// comments. An ArgumentNullException from the emitter is rethrown through
			/// GetMissingMemberException.
			/// </summary>
			protected override SqlGrantStatement BuildImpl() {
				if (Origin != null) {
					return Origin.Copy(privileges.GetValue(), fromTo, roleBuilder?.Build() ?? role, optionsBuilder?.Build() ?? options, CopyTrackerToken);
				}
				try {
					return SqlEmit.Instance.GrantStatement(privileges.GetValue(), fromTo, roleBuilder?.Build() ?? role, optionsBuilder?.Build() ?? options, Comments);
				} catch (ArgumentNullException ex) {
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
