/*
 * Models a role option that extends PgWithRoleOption with a required UserPassword child, which
 * sits between the optional With keyword and the sequence of role options. The internal
 * constructors check the required members before any base constructor runs, while the protected
 * ones skip that check and are the ones the serializer uses. GetSlot, WriteChildren and
 * CreateObject all keep the same child order: With, UserPassword, RoleOption. Copy and Replace
 * build new nodes through RSEmit. The Builder either copies its origin with the changed values or
 * emits a fresh node.
 */
namespace Miberia.RS.Sql.Ast
{
	using System;
	using System.ComponentModel.Composition;
	using Zenletia.Common;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Visitor;
	
	using Miberia.AnsiSql.AST;
	using Miberia.Pg.Sql.Ast;

	public class RSWithRoleOption : PgWithRoleOption
	{
		public const string NodeName = "WithRoleOption";
		
		/// <summary>
		/// The static constructor copies RSLanguageServices.InitToken into this field, and every
		/// instance constructor reads it with a discard, so building any node first touches that
		/// RSLanguageServices member.
		/// </summary>
		private static readonly Nil InitToken;
		
		/// <summary>
		/// The attribute names the "With" member as the one this child follows, which matches
		/// UserPassword sitting at slot index 1, right after With.
		/// </summary>
		[Compound.After("With")]
		public readonly RSUserPasswordOption UserPassword;
		
		static RSWithRoleOption()
		{
			InitToken = RSLanguageServices.InitToken;
		}
		
		#region Constructors
		/// <summary>
		/// Ensures that no required member is null.
		/// </summary>
		private static bool MemberValidation(RSUserPasswordOption userPassword, Sequence<IPgRoleOption> roleOption)
		{
			// The chained conditional reports only the first null it finds, checking UserPassword
			// before RoleOption, so with both null the exception names "UserPassword". With is not
			// checked because it is an Option and may be empty.
			var missing = userPassword == null ? "UserPassword" : roleOption == null ? "RoleOption" : null;
			if (missing != null)
				throw new ArgumentNullException(missing, "RSWithRoleOption must not contain null members.");
			// Returning true lets the call sit inside the constructor-initializer ternary, which
			// then always passes `with` through; the only real effect of the call is the throw.
			return true;
		}
		
		/// <summary>
		/// Produces a node instance without performing any member validation.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal RSWithRoleOption(Option<SqlKeyword> with, RSUserPasswordOption userPassword, Sequence<IPgRoleOption> roleOption) : this(MemberValidation(userPassword, roleOption) ? with : default, userPassword, roleOption, 0) { }

		/// <summary>
		/// Same check as the overload above, then chains to the protected constructor that takes a
		/// location.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal RSWithRoleOption(Option<SqlKeyword> with, RSUserPasswordOption userPassword, Sequence<IPgRoleOption> roleOption, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(userPassword, roleOption) ? with : default, userPassword, roleOption) { }

		/// <summary>
		/// Skips validation, so a null UserPassword or RoleOption is stored as given. The base
		/// class keeps With and RoleOption, and this class stores only UserPassword.
		/// </summary>
		protected RSWithRoleOption(Option<SqlKeyword> with, RSUserPasswordOption userPassword, Sequence<IPgRoleOption> roleOption, int __filler) 
			: base(with, roleOption, 0)
		{ _ = InitToken;
			
			this.UserPassword = userPassword;
		}
		#endregion
		
		#region Constructors with location information
		/// <summary>
		/// Constructor for valid terms with location
		/// </summary>
		protected RSWithRoleOption(ref LocationInfo locationInfo, Option<SqlKeyword> with, RSUserPasswordOption userPassword, Sequence<IPgRoleOption> roleOption) : base(ref locationInfo, with, roleOption)
		{ _ = InitToken;
			
			this.UserPassword = userPassword;
		}
		
		/// <summary>
		/// Error constructor used by sub-classes
		/// </summary>
		protected RSWithRoleOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{ _ = InitToken;
		}
		
		#region LazyErrors
		/// <summary>
		/// Constructs a fake node created lazily with the given text.
		/// </summary>
		protected internal RSWithRoleOption(Sequence<PlainAtom> text) : base(text)
		{ _ = InitToken;
		}
		
		/// <summary>
		/// Constructs a fake node using the given location to derive its text.
		/// </summary>
		protected internal RSWithRoleOption(ref LocationInfo locationInfo) : base(ref locationInfo, isError : true)
		{ _ = InitToken;
		}
		
		/// <summary>
		/// Constructs a fake node to wrap a single terminal.
		/// </summary>
		protected RSWithRoleOption(PlainAtom node) : base(node)
		{ _ = InitToken;
		}
		#endregion
		#endregion
		
		#region Boilerplate
		/// <summary>
		/// Type id corresponding to RSWithRoleOption
		/// </summary>
		protected override int AstType { get { return RSConstants.WithRoleOption; } }
		
		/// <summary>
		/// Language services for this node
		/// </summary>
		public override LanguageServices Services { get { return RSLanguageServices.Instance; } }
		#endregion
		
		#region Slots
		/// <summary>
		/// Obtains the children on the given index
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			// With and RoleOption fill the slot through their own Option and Sequence wrappers,
			// while UserPassword is a single node; any index other than 0, 1 or 2 throws.
			switch(index)
			{
				case 0:
					return this.With.Fill(ref slot);
				case 1:
					return slot.Fill(this.UserPassword);
				case 2:
					return this.RoleOption.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
		
		/// <summary>
		/// Obtains the children count
		/// </summary>
		protected override int SlotCount { get { return 3; } }
		#endregion
		
		#region Factory
		/// <summary>
		/// Created on first access to Factory and cached afterwards.
		/// </summary>
		private static NodeFactory factory;
		
		/// <summary>
		/// Gets the node factory for RSWithRoleOption
		/// </summary>
		public static Factory<RSWithRoleOption, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		private class NodeFactory : Factory<RSWithRoleOption, Builder>
		{
			#region Methods
			/// <summary>
			/// Both error overloads use the lazy-error constructors; the location one marks the
			/// node as an error.
			/// </summary>
			protected override RSWithRoleOption CreateErrorNode(ref LocationInfo location)
			{
				return new RSWithRoleOption(ref location);
			}
			
			protected override RSWithRoleOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new RSWithRoleOption(text);
			}

			public override Builder CreateBuilder(RSWithRoleOption node)
			{
				return new Builder(node);
			}
			#endregion
		}
		#endregion
		
		#region Copier
		/// <summary>
		/// Creates a copy of this node with the given properties.
		/// Note that children are reused when omitted.
		/// </summary>
		public RSWithRoleOption Copy(bool? with = default,
			RSUserPasswordOption userPassword = default, Sequence<IPgRoleOption> roleOption = default, 
			ICopyTrackerTokenSource trackerTokenSource = default)
		{
			// A null `with` keeps the current With, true puts in the With keyword and false leaves
			// it empty. For example, Copy(with: false) on a node written with WITH keeps
			// UserPassword and RoleOption and drops only the keyword. A null userPassword or
			// roleOption keeps the existing child, so Copy cannot clear them.
			var copy = RSEmit.Instance.CreateWithRoleOption((with == null) ? this.With : (with == true) ? (Option<SqlKeyword>)(SqlKeyword)(AnsiSql.AST.Keyword.With) : (Option<SqlKeyword>)Option.Empty, (userPassword == null) ? this.UserPassword : userPassword, (roleOption == null) ? this.RoleOption : roleOption);
			TrackCopy(this, copy, trackerTokenSource);
			return copy;
		}
		
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child is passed through the replacer context and the node is rebuilt, so the
			// new node goes through RSEmit rather than a constructor.
			return RSEmit.Instance.CreateWithRoleOption(ctx.Apply(this.With), ctx.Apply(this.UserPassword), ctx.Apply(this.RoleOption));
		}
		#endregion
		
		#region Serializer
		/// <summary>
		/// Serializer for RSWithRoleOption
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<RSWithRoleOption>
		{
			#region Key
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}
			#endregion
			
			protected override void WriteChildren(RSWithRoleOption node, SerializerContext ctx)
			{
				// CreateObject reads the children back in this exact order, so both methods must
				// change together if the order changes.
				var with = (node.With); with.Serialize(ctx);
				ctx.Write(node.UserPassword);
				node.RoleOption.Serialize(ctx);
			}
			
			protected override RSWithRoleOption CreateObject(SerializerContext ctx)
			{
				// Uses the unvalidated overload (the trailing 0), so stored children are rebuilt
				// without the null check.
				return new RSWithRoleOption(
					Option<SqlKeyword>.Read(ctx),
					(RSUserPasswordOption)ctx.Read(),
					Sequence<IPgRoleOption>.Read(ctx),
					0);
			}
		}
		
		private const long uniqueKey = 639276723832954842;
		#endregion
		
		#region Builder
		/// <summary>
		/// Builder node for mutation friendly WithRoleOption
		/// </summary>
		public class Builder : CompoundBuilder<RSWithRoleOption>
		{
			public Builder(RSWithRoleOption origin = null) : base(origin)
			{

				if (origin != null)
				{
					// `with` is set only when the origin has the keyword; otherwise it stays null,
					// which Copy treats as keeping the origin's empty With.
					var option = origin.With;
					if (option.HasValue)
						this.with = option.HasValue;
					// Assigned straight to the member, not through the UserPassword property
					// setter with its SetValue call.
					this.userPassword.Value = origin.UserPassword;
					this.roleOption = origin.RoleOption;
				}
			}
			
			public override int TypeId
			{
				get
				{
					return RSConstants.WithRoleOption;
				}
			}
			
			private bool? with;
			public bool? With
			{
				get
				{
					return this.with;
				}
				
				set
				{
					this.with = value;
					this.SetModified();
				}
			}
			
			Member<RSUserPasswordOption> userPassword;

			public RSUserPasswordOption UserPassword
			{
				get
				{
					return this.userPassword.Value;
				}
				set
				{
					// Null is rejected even when the builder has an origin, so UserPassword cannot
					// be cleared through this property.
					this.userPassword.SetValue(value ?? throw new ArgumentNullException("value", "UserPassword value can't be null."), this);
				}
			}

			public B GetUserPasswordBuilder<N, B>(IBuilderFactory<N, B> factory)
				where N : RSUserPasswordOption
				where B : BaseBuilder, IAstBuilder<N>
			{
				return GetBuilder(factory, ref this.userPassword);
			}
			public RSUserPasswordOption.Builder GetUserPasswordBuilder()
			{
				return GetUserPasswordBuilder<RSUserPasswordOption, RSUserPasswordOption.Builder>(RSUserPasswordOption.Factory);
			}

			public void SetUserPasswordBuilder<N>(IAstBuilder<N> builder)
				where N : RSUserPasswordOption
			{
				this.userPassword.SetBuilder(builder, this);
			}

			public MemberProxy<RSUserPasswordOption> GetUserPasswordSlot()
			{
				// The proxy reaches the field by reference, so writes through it land in this
				// builder's member.
				return CreateMemberProxy(this, a => ref a.userPassword);
			}
			
			private SequenceBuilder<IPgRoleOption> roleOptionBuilder;
			public SequenceBuilder<IPgRoleOption> RoleOptionBuilder
			{
				get
				{
					// Created on first use from the current roleOption; once it exists, BuildImpl
					// takes its Build() result instead of the roleOption field.
					return roleOptionBuilder ?? (roleOptionBuilder = CreateSequenceBuilder(roleOption));
				}
			}

			Sequence<IPgRoleOption> roleOption;
			public Sequence<IPgRoleOption> RoleOption
			{
				get
				{
					return this.roleOption;
				}
				set
				{
					// Dropping the sequence builder makes BuildImpl use this new sequence instead
					// of edits made earlier through RoleOptionBuilder.
					this.roleOption = value;
					this.SetModified();
					this.roleOptionBuilder = null;
				}
			}
			
			protected override RSWithRoleOption BuildImpl()
			{
				if (this.Origin != null)
				{
					// Null builder values fall back to the origin's children inside Copy, so only
					// the members that were set change.
					return this.Origin.Copy(with: this.with, userPassword: this.userPassword.GetValue(), roleOption: this.roleOptionBuilder?.Build() ?? this.roleOption, trackerTokenSource: CopyTrackerToken);
				}

				try
				{
					// With no origin, RSEmit builds a new node and throws ArgumentNullException
					// when a required member such as UserPassword was never set.
					return RSEmit.Instance.WithRoleOption(
						userPassword: this.userPassword.GetValue(), 
						with: this.with,
						roleOption: this.roleOptionBuilder?.Build() ?? this.roleOption,
						comments: this.Comments);
				}
				catch (ArgumentNullException exception)
				{
					// The emitter's null-argument exception is turned into the builder's
					// missing-member exception.
					throw GetMissingMemberException(exception);
				}
			}
		}
		#endregion

	}
}
