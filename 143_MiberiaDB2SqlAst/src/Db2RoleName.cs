// Added: the first commit uses this node class (Db2Emit.CreateRoleName, Db2Constants.RoleName, the delegate
// provider, the matchers and the parser take it) but does not hold it; written from its callers, in the form of the
// other generated node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	/// <summary>
	/// USER | GROUP | ROLE name: a grantee with the kind of authorization name it is.
	/// </summary>
	public class Db2RoleName : SqlRoleName, IDb2Ast
	{
		/// <summary>
		/// USER, GROUP or ROLE keyword that says what kind of authorization name the grantee is.
		/// The name itself is the RoleName member, which the SqlRoleName base holds.
		/// </summary>
		public readonly Db2UserGroupRoleKeyword Object;

		/// <summary>
		/// Hides the base class constant, so this node type reports its own name.
		/// </summary>
		public new const string NodeName = "RoleName";

		/// <summary>
		/// Static field whose initializer reads Db2LanguageServices.InitToken. The constructors
		/// read this field, so that initializer has run before any node exists.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken = Db2LanguageServices.InitToken;
		private static NodeFactory factory;
		/// <summary>
		/// Returned as the Key of the nested Serializer.
		/// </summary>
		private const long uniqueKey = 639276723799143032L;

		[ExcludeFromCodeCoverage]
		internal Db2RoleName(Db2UserGroupRoleKeyword @object, SqlName roleName)
			: this(MemberValidation(@object, roleName) ? @object : null, roleName, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2UserGroupRoleKeyword @object, SqlName roleName)
		{
			// Example: (null, null) names "Object", because the checks stop at the first null;
			// (keyword, null) names "RoleName".
			string missing =
				@object == null ? "Object" :
				roleName == null ? "RoleName" :
				null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "Db2RoleName must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Unchecked constructor that stores the members as given, nulls included. The checked
		/// constructor and the serializer both end here. The int filler only keeps its signature
		/// apart from the checked one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2RoleName(Db2UserGroupRoleKeyword @object, SqlName roleName, int __filler)
			: base(roleName, 0)
		{
			_ = InitToken;
			Object = @object;
		}

		/// <summary>
		/// Does the same check as the first internal constructor, then passes a source location to
		/// the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2RoleName(Db2UserGroupRoleKeyword @object, SqlName roleName, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@object, roleName) ? @object : null, roleName)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2RoleName(ref LocationInfo locationInfo, Db2UserGroupRoleKeyword @object, SqlName roleName)
			: base(ref locationInfo, roleName)
		{
			_ = InitToken;
			Object = @object;
		}

		[ExcludeFromCodeCoverage]
		protected Db2RoleName(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node built from raw atoms, with Object left null. NodeFactory's text overload of
		/// CreateErrorNode uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2RoleName(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error node at a location: passes isError true and leaves Object null. NodeFactory's
		/// location overload uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2RoleName(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2RoleName(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.RoleName;

		/// <summary>
		/// The node belongs to this dialect although its base class is an ANSI node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => Db2LanguageServices.Instance;

		/// <summary>
		/// Example: index 0 gives the keyword, index 1 the name stored in the base, and index 2
		/// throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 2.
			switch (index)
			{
				case 0:
					return slot.Fill(Object);
				case 1:
					return slot.Fill(RoleName);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		/// <summary>
		/// Created on the first read and cached in the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new static Factory<Db2RoleName, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new Db2RoleName Copy(Db2UserGroupRoleKeyword @object = null, SqlName roleName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Example: Copy(roleName: other) keeps the current Object and gives a node with the
			// new name. Null means "keep", so Copy can't clear a member.
			var copy = Db2Emit.Instance.CreateRoleName(@object ?? Object, roleName ?? RoleName);
			// Records the copy against the token source; BuildImpl passes its CopyTrackerToken
			// here.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child passes through the replacer context, and a new node is built from the
			// results instead of changing this one.
			return Db2Emit.Instance.CreateRoleName(ctx.Apply(Object), ctx.Apply(RoleName));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2RoleName, Builder>
		{
			protected override Db2RoleName CreateErrorNode(ref LocationInfo location)
			{
				return new Db2RoleName(ref location);
			}

			protected override Db2RoleName CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2RoleName(text);
			}

			public override Builder CreateBuilder(Db2RoleName node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal new class Serializer : CompoundSerializer<Db2RoleName>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(Db2RoleName node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.Object);
				ctx.Write(node.RoleName);
			}

			protected override Db2RoleName CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new Db2RoleName((Db2UserGroupRoleKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<Db2RoleName>
		{
			private Member<Db2UserGroupRoleKeyword> @object;
			private Member<SqlName> roleName;

			/// <summary>
			/// Seeds both members from the origin, so editing an existing node starts from its
			/// current values.
			/// </summary>
			public Builder(Db2RoleName origin = null) : base(origin)
			{
				if (origin != null)
				{
					@object.Value = origin.Object;
					roleName.Value = origin.RoleName;
				}
			}

			public override int TypeId => Db2Constants.RoleName;

			public Db2UserGroupRoleKeyword Object
			{
				get => @object.Value;
				// A null assignment is rejected here; a member that was never set is only found at
				// build time.
				set => @object.SetValue(value ?? throw new ArgumentNullException("value", "Object value can't be null."), this);
			}

			public TBuilder GetObjectBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Db2UserGroupRoleKeyword
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref @object);
			}

			public void SetObjectBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2UserGroupRoleKeyword
			{
				@object.SetBuilder(builder, this);
			}

			public MemberProxy<Db2UserGroupRoleKeyword> GetObjectSlot()
			{
				// The proxy reaches the field by reference, so writes through it change this
				// builder's member.
				return CreateMemberProxy(this, builder => ref builder.@object);
			}

			public SqlName RoleName
			{
				get => roleName.Value;
				set => roleName.SetValue(value ?? throw new ArgumentNullException("value", "RoleName value can't be null."), this);
			}

			public TBuilder GetRoleNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref roleName);
			}

			public void SetRoleNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				roleName.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetRoleNameSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.roleName);
			}

			protected override Db2RoleName BuildImpl()
			{
				// With an origin, a member that is still null falls back to the origin's value
				// through Copy's rule that null keeps the current value.
				if (Origin != null)
				{
					return Origin.Copy(@object.GetValue(), roleName.GetValue(), CopyTrackerToken);
				}
				try
				{
					// Example: RoleName set but Object never set. The ArgumentNullException from
					// the emitter is caught below, and GetMissingMemberException turns it into the
					// builder's missing-member error.
					return Db2Emit.Instance.RoleName(@object.GetValue(), roleName.GetValue());
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
