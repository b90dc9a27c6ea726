/*
 * Represents a parsed DROP ROLE statement as a syntax-tree node. It adds a leading DROP keyword to
 * the optional EXTERNAL keyword, the ROLE keyword and the role name, which are passed to the
 * TdRoleBase base class. Internal constructors check that DROP, ROLE and the name are non-null,
 * while EXTERNAL may be empty. They then delegate to protected constructors, which assign the
 * fields. The four members appear as slots 0 to 3, are rebuilt through TdEmit by Copy and Replace,
 * and are serialized in slot order. The nested Builder exposes EXTERNAL as a nullable flag
 * alongside the name.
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
	[Category("DDL")]
	[GrammarElement("DROP ROLE")]
	public class TdDropRole : TdRoleBase
	{
		[First]
		public readonly SqlKeyword Drop;
		/// <summary>
		/// Validation runs inside the chained-constructor argument, so a null member throws before
		/// the base constructor or any assignment runs.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdDropRole(SqlKeyword drop, Option<SqlKeyword> external, SqlKeyword role, SqlName name)
			: this((MemberValidation(drop, role, name)) ? drop : null, external, role, name, 0) {
		}
		[ExcludeFromCodeCoverage]
		 private static bool MemberValidation(SqlKeyword drop, SqlKeyword role, SqlName name) {
			// External is not checked because it is an Option that may be empty; only the first
			// null among Drop, Role and Name is named, so with role and name both null the
			// exception names Role.
			string emptyMember = null;
			if (drop == null) emptyMember = "Drop";
			else if (role == null) emptyMember = "Role";
			else if (name == null) emptyMember = "Name";
			if (emptyMember != null)
				throw new ArgumentNullException(emptyMember, "TdDropRole must not contain null members.");
			return true;
		}
#pragma warning disable 0612, 0618
		/// <summary>
		/// Full initialize constructor
		/// </summary>
		[ExcludeFromCodeCoverage]
		 protected TdDropRole(SqlKeyword drop, Option<SqlKeyword> external, SqlKeyword role, SqlName name, int _filler)
		 : base(external, role, name, 0) {
			// No checks happen here; the serializer calls this overload, and the base receives
			// External, Role and Name.
			this.Drop = drop;
		}
		/// <summary>
		/// Full initialize constructor
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdDropRole(SqlKeyword drop, Option<SqlKeyword> external, SqlKeyword role, SqlName name, ref LocationInfo locationInfo)
			: this(ref locationInfo, (MemberValidation(drop, role, name)) ? drop : null, external, role, name) {
		}
		/// <summary>
		/// Full initialize constructor
		/// </summary>
		[ExcludeFromCodeCoverage]
		 protected TdDropRole(ref LocationInfo locationInfo, SqlKeyword drop, Option<SqlKeyword> external, SqlKeyword role, SqlName name)
		 : base(ref locationInfo, external, role, name) {
			// Same assignment as the filler overload, but the base also records the source
			// location.
			this.Drop = drop;
		}
#pragma warning restore 0612, 0618
		/// <summary>
		/// Initialize constructor for error nodes
		/// </summary>
		[ExcludeFromCodeCoverage]
		 protected TdDropRole(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
		}
		/// <summary>
		/// Initialize constructor for deserialization
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdDropRole(Sequence<PlainAtom> text)
		 : base(text) {
		}
		/// <summary>
		/// Initialize constructor for error nodes
		/// </summary>
		[ExcludeFromCodeCoverage]
		 protected internal TdDropRole(ref LocationInfo locationInfo) : base(ref locationInfo, true) { 
		 }
		[ExcludeFromCodeCoverage]
		protected TdDropRole(PlainAtom node)
		 : base(node)
		{
		}
#pragma warning restore 0612, 0618

		/// <summary>
		/// Node name for debugging
		/// </summary>
		public const string NodeName = "DropRole";

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{ 
			get
			{ 
				return TdConstants.DropRole; 
			} 
		}

		[ExcludeFromCodeCoverage]
		 protected override int GetSlot(int index, ref Slot slot) {
			// Slot order is Drop, External, Role, Name and must stay in step with SlotCount, which
			// is 4; any other index throws.
			switch (index)
			{
			case 0:
				return slot.Fill(Drop);
			case 1:
				// EXTERNAL is optional, so its Option fills the slot itself instead of going
				// through slot.Fill.
				return External.Fill(ref slot);
			case 2:
				return slot.Fill(Role);
			case 3:
				return slot.Fill(Name);
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{ 
			get { 
				return 4; 
			}
		}

		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<TdDropRole, TdDropRole.Builder> Factory
		{
			// Created on first access and reused afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdDropRole, TdDropRole.Builder>
		{
			protected override TdDropRole CreateErrorNode(ref LocationInfo location) {
				return new TdDropRole(ref location);
			}

			protected override TdDropRole CreateErrorNode(Sequence<PlainAtom> text) {
				return new TdDropRole(text);
			}

			public override TdDropRole.Builder CreateBuilder(TdDropRole node) {
				return new TdDropRole.Builder(node);
			}
		}

		/// <summary>
		/// This method is used to make a copy of a given node and all its children
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override TdRoleBase CopyRoleBase(
			bool? external,
			SqlName name,
			ICopyTrackerTokenSource trackerTokenSource)
		{
			// Lets TdRoleBase callers copy without knowing the concrete type; the arguments are
			// forwarded unchanged.
			return Copy(external, name, trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		public TdDropRole Copy(
			bool? external = default(bool?),
			SqlName name = default(SqlName),
			ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
		{
			// The external flag has three states: null keeps this node's External, true inserts
			// the EXTERNAL keyword, and false gives an empty Option. For example, Copy(external:
			// false) on a node that has EXTERNAL returns a node without it. A null name keeps the
			// current one.
			var result = TdEmit.Instance.CreateDropRole(
				this.Drop,
				external.HasValue ? external.Value ? (SqlKeyword)Miberia.AnsiSql.AST.Keyword.External : Option.Empty : this.External,
				this.Role,
				name ?? this.Name);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child, including the optional External, is passed through the replacer context
			// in slot order.
			return TdEmit.Instance.CreateDropRole(
				ctx.Apply<SqlKeyword>(this.Drop),
				ctx.Apply<SqlKeyword>(this.External),
				ctx.Apply<SqlKeyword>(this.Role),
				ctx.Apply<SqlName>(this.Name));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdDropRole>
		{
			public override long Key { get { return uniqueKey; } }
			private const long uniqueKey = 639276723624416147L;

			protected override void WriteChildren(TdDropRole node, SerializerContext ctx)
			{
				// This write order must match the read order in CreateObject.
				ctx.Write(node.Drop);
				// The optional keyword goes through the Option's own serialization and is read
				// back with Option<SqlKeyword>.Read.
				node.External.Serialize(ctx);
				ctx.Write(node.Role);
				ctx.Write(node.Name);
			}

			protected override TdDropRole CreateObject(SerializerContext ctx)
			{
				#pragma warning disable 0612, 0618
				// Arguments are evaluated left to right, so the Read calls follow the write order;
				// the filler overload skips MemberValidation.
				return new TdDropRole(
					(SqlKeyword)ctx.Read(),
					Option<SqlKeyword>.Read(ctx),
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
		public new class Builder : CompoundBuilder<TdDropRole>
		{
			/// <summary>
			/// Null means "keep the origin's value." The constructor sets it to true only when the
			/// origin has EXTERNAL. For an origin without EXTERNAL it stays null, so Copy keeps
			/// that origin's empty External.
			/// </summary>
			private bool? external;
			private BaseBuilder.Member<SqlName> name;

			public Builder(TdDropRole origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					if(origin.External.HasValue)
					{
						external = origin.External.HasValue;
					}
					name.Value = origin.Name;
				}
			}

			public override int TypeId 
			{ 
				get 
				{ 
					return TdConstants.DropRole; 
				} 
			}

			public bool? External { 
				get { return external; } 
				// Unlike Name, which records changes through its member's SetValue, this plain
				// field needs an explicit SetModified call.
				set { external = value; SetModified(); } 
			}

			public SqlName Name {
				get { return name.Value; }
				set {
					// Null is rejected when the property is set rather than at build time.
					this.name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
				}
			}

			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> => 
				((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);

			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName =>
				name.SetBuilder(builder, this);

			public MemberProxy<SqlName> GetNameSlot() =>
				CreateMemberProxy<TdDropRole.Builder, SqlName>(this, static builder => ref builder.name);

			protected override TdDropRole BuildImpl()
			{
				// With an origin, the builder copies it, so Drop and Role are reused and only
				// External and the name can differ.
				if (this.Origin != null)
					return this.Origin.Copy(
						external,
						name.GetValue(),
						CopyTrackerToken);

				try
				{
					// Without an origin, the name and the nullable flag go to TdEmit. An
					// ArgumentNullException raised there is converted into the builder's
					// missing-member exception.
					return TdEmit.Instance.DropRole(
						name.GetValue(),
						external,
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
