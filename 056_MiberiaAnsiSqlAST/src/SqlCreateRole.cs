/*
 * Represents a parsed CREATE ROLE statement as an immutable AST node with four children: the
 * CREATE and ROLE keywords, the role name and a sequence of role options. It reports its code-unit
 * category as out of scope. The internal constructors reject null members before chaining to
 * protected constructors that only assign fields. Serialization, slot access and Replace all
 * follow the same member order. The nested Builder edits the role name and options and builds
 * either a tracked copy of its origin or a new node from SqlEmit.
 */
#pragma warning disable 1591

namespace Miberia.AnsiSql.AST
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;

	using Miberia.Assessment.AssessmentMode.Attributes;

	/// <summary> 
	/// CREATE ROLE statement
	/// </summary> 
	[CategoryAttribute("DDL", true, false)]
	[GrammarElementAttribute("CREATE ROLE", true, false)]
	public class SqlCreateRole : SqlDataDefinitionLanguage,
		ISqlOutOfScopeTopLevelCodeUnit
	{
		public string CodeUnitCategory
		{
			get => "OUT OF SCOPE";
		}

		/// <summary>
		/// The role name is the code-unit name; neither keyword is used.
		/// </summary>
		public ISqlName GetName() => this.RoleName;

		public ElementKind GetElementKind() => ElementKind.CreateRole;
		/// <summary>
		/// Null checks run while the constructor-initializer arguments are evaluated, so a bad
		/// member throws before any field is assigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlCreateRole(
			SqlKeyword create,
			SqlKeyword role,
			SqlName roleName,
			Sequence<ISqlCreateRoleOption> options):
			this(
				MemberValidation(create, role, roleName, options) ? create : null,
				role,
				roleName,
				options,
				0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(
			SqlKeyword create,
			SqlKeyword role,
			SqlName roleName,
			Sequence<ISqlCreateRoleOption> options)
		{
			// Only the first null member is named. For example, if role and options are both null,
			// the exception names Role.
			string memberName =
				create is null ? nameof(Create) :
				role is null ? nameof(Role) :
				roleName is null ? nameof(RoleName) :
				options is null ? nameof(Options) :
				null;

			if (memberName != null)
			{
				throw new ArgumentNullException(memberName, $"{nameof(SqlCreateRole)} must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// This constructor has no validation. The unused int only distinguishes it from the
		/// validating constructor and is used by the serializer when reading.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlCreateRole(
			SqlKeyword create,
			SqlKeyword role,
			SqlName roleName,
			Sequence<ISqlCreateRoleOption> options,
			int __filler) : base(0)
		{
			Create = create;
			Role = role;
			RoleName = roleName;
			Options = options;
		}

		/// <summary>
		/// Validates members like the location-free constructor and also keeps the source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlCreateRole(
			SqlKeyword create,
			SqlKeyword role,
			SqlName roleName,
			Sequence<ISqlCreateRoleOption> options,
			ref
			LocationInfo locationInfo):
			this(
				ref locationInfo,
				MemberValidation(create, role, roleName, options) ? create : null,
				role,
				roleName,
				options)
		{
		}

		/// <summary>
		/// The false argument is the base error flag, so the node is treated as well-formed.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlCreateRole(
			ref LocationInfo locationInfo,
			SqlKeyword create,
			SqlKeyword role,
			SqlName roleName,
			Sequence<ISqlCreateRoleOption> options) : base(ref locationInfo, false)
		{
			Create = create;
			Role = role;
			RoleName = roleName;
			Options = options;
		}

		[ExcludeFromCodeCoverage]
		protected SqlCreateRole(
			ref LocationInfo locationInfo,
			bool isError): base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlCreateRole(
			Sequence<PlainAtom> text): base(text)
		{
		}

		/// <summary>
		/// Error-node constructor: the error flag is true and all member fields stay at their
		/// defaults.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlCreateRole(
			ref LocationInfo locationInfo): base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlCreateRole(
			PlainAtom node): base(node)
		{
		}

		public readonly SqlKeyword Create;
		public readonly SqlKeyword Role;
		public readonly SqlName RoleName;
		public readonly Sequence<ISqlCreateRoleOption> Options;
		public const string NodeName = "CreateRole";

		[ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.CreateRole;
		/// <summary>
		/// Indexes 0 to 3 map to Create, Role, RoleName and Options in that order. Any other index
		/// throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(
			int index,
			ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Create);

				case 1:
					return slot.Fill(Role);

				case 2:
					return slot.Fill(RoleName);

				case 3:
					return Options.Fill(ref slot);

				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get => 4;
		}

		private static NodeFactory factory = null;
		[ExcludeFromCodeCoverage]
		public static Factory<SqlCreateRole, Builder> Factory
		{
			// The factory is created lazily on first read and then shared.
			get => factory ?? (factory = new NodeFactory());
		}

		/// <summary>
		/// Both keywords are always copied from this node. A null roleName or options keeps the
		/// current value, so Copy cannot set either one to null. The result is registered with
		/// TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlCreateRole Copy(
			SqlName roleName = null,
			Sequence<ISqlCreateRoleOption> options = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = SqlEmit.Instance.CreateCreateRole(
				create : this.Create,
				role : this.Role,
				roleName : roleName ??
				this.RoleName,
				options : options ??
				this.Options);

			this.TrackCopy(copy, trackerTokenSource);

			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(
			ReplacerContext ctx)
		{
			// Every child, keywords included, passes through ctx.Apply before the replacement node
			// is emitted.
			return SqlEmit.Instance.CreateCreateRole(
				create : ctx.Apply(this.Create),
				role : ctx.Apply(this.Role),
				roleName : ctx.Apply(this.RoleName),
				options : ctx.Apply(this.Options));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlCreateRole, Builder>
		{
			protected override SqlCreateRole CreateErrorNode(ref
				LocationInfo location)
			{
				return new SqlCreateRole(ref location);
			}

			protected override SqlCreateRole CreateErrorNode(
				Sequence<PlainAtom> text)
			{
				return new SqlCreateRole(text);
			}

			public override Builder CreateBuilder(
				SqlCreateRole node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SqlCreateRole>
		{
			public override long Key
			{
				get => uniqueKey;
			}

			/// <summary>
			/// The write order must mirror CreateObject: Create, Role, RoleName, then Options.
			/// </summary>
			protected override void WriteChildren(
				SqlCreateRole node,
				SerializerContext ctx)
			{
				ctx.Write(node.Create);
				ctx.Write(node.Role);
				ctx.Write(node.RoleName);
				node.Options.Serialize(ctx);
			}

			protected override SqlCreateRole
				CreateObject(SerializerContext ctx)
			{
				return new SqlCreateRole(
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(SqlName)ctx.Read(),
					Sequence<ISqlCreateRoleOption>.Read(ctx),
					0);
			}
		}

		private const long uniqueKey = 639276723486246159L;

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlCreateRole>
		{
			/// <summary>
			/// Only the role name and options are editable. The keywords come from the origin in
			/// BuildImpl, or from SqlEmit when there is no origin.
			/// </summary>
			public Builder(SqlCreateRole origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.roleName.Value = origin.RoleName;
					this.options = origin.Options;
				}
			}

			public override int TypeId { get => SqlConstants.CreateRole; }
			public SqlName RoleName
			{
				get => this.roleName.Value;
				set => this.roleName.SetValue(
					value ?? throw new ArgumentNullException(
						nameof(value),
						"RoleName value can't be null."),
					this);
			}

			public TBuilder GetRoleNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.roleName);
			}

			public void SetRoleNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				this.roleName.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetRoleNameSlot()
			{
				return CreateMemberProxy(
					this,
					m => ref m.roleName);
			}

			Member<SqlName> roleName;

			public SequenceBuilder<ISqlCreateRoleOption> OptionsBuilder
			{
				// The sequence builder is built from the options field on first use. After that,
				// its result wins over the field in BuildImpl.
				get => this.optionsBuilder ??
 (this.optionsBuilder = this.CreateSequenceBuilder(
					this.options));
			}

			public Sequence<ISqlCreateRoleOption> Options
			{
				get => this.options;

				// Resetting the cached builder keeps BuildImpl from rebuilding the previous
				// sequence instead of this one.
				set
				{
					this.options = value;
					SetModified();
					this.optionsBuilder = null;
				}
			}

			Sequence<ISqlCreateRoleOption> options;
			SequenceBuilder<ISqlCreateRoleOption> optionsBuilder;

			protected override
			SqlCreateRole BuildImpl()
			{
				// With an origin, the result is a tracked Copy, and the origin's keywords are
				// kept.
				if (this.Origin != null)
				{
					return this.Origin.Copy(
						this.roleName.GetValue(),
						this.optionsBuilder?.Build() ?? this.options,
						CopyTrackerToken);
				}
				else
				{
					try
					{
						return SqlEmit.Instance.CreateRole(
							roleName : this.roleName.GetValue(),
							options : this.optionsBuilder?.Build() ?? this.options,
							comments : Comments);
					}
					catch (ArgumentNullException e)
					{
						// A missing role name or options surfaces as ArgumentNullException from
						// SqlEmit. It is rethrown as the builder's missing-member exception.
						throw this.GetMissingMemberException(e);
					}
				}
			}
		}
	}
}
