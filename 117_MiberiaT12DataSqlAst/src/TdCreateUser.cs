// Added: the first commit uses this node class (the parser builds it; the emitter, delegate provider, matchers
// and converter take it) but does not hold it; written from its callers, in the form of the other node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
	/// <summary>
	/// CREATE USER name [FROM database] AS PERMANENT = n, PASSWORD = p [, options].
	/// </summary>
	public class TdCreateUser : SqlDataDefinitionLanguage, IT12DataAst
	{
		/// <summary>
		/// The twelve members are stored in grammar order: CREATE, USER, name, optional FROM, AS,
		/// PERMANENT, then the commas, PASSWORD and the option groups. GetSlot, WriteChildren,
		/// CreateObject, Copy, Replace, the Builder constructor and BuildImpl all list them in this
		/// same order. Inserting or reordering a member therefore means changing every one of those
		/// places together. Create, User, UserName, Aas, Permanent and Password are the members
		/// MemberValidation refuses as null.
		/// </summary>
		public readonly SqlKeyword Create;
		public readonly SqlKeyword User;
		public readonly SqlName UserName;
		/// <summary>
		/// Optional parts are held as Option values. The Builder constructor copies one only when
		/// HasValue is true, and BuildImpl wraps the builder's value back with Option.New.
		/// </summary>
		public readonly Option<TdFromDatabase> FromDatabase;
		public readonly SqlKeyword Aas;
		public readonly TdPermanent Permanent;
		/// <summary>
		/// Each comma is optional on its own. Nothing in this class ties Comma to Password, or
		/// Comma1 and Comma2 to the option groups, so a node built here can hold an option group
		/// without its comma, or the reverse.
		/// </summary>
		public readonly Option<SqlPunctuator> Comma;
		public readonly TdPassword Password;
		public readonly Option<SqlPunctuator> Comma1;
		public readonly Option<TdCreateUserFirstOptions> FirstOptions;
		public readonly Option<SqlPunctuator> Comma2;
		public readonly Option<TdCreateUserLastOptions> LastOptions;
		public const string NodeName = "CreateUser";
		/// <summary>
		/// Every constructor reads this field and discards the value. That read guarantees the
		/// class's static initializers, and so the evaluation of TdLanguageServices.InitToken, have
		/// run before any instance is finished.
		/// </summary>
		private static readonly Nil InitToken = TdLanguageServices.InitToken;
		/// <summary>
		/// This field backs the Factory property. It is null until Factory is first read, and after
		/// that it holds the NodeFactory that later reads return.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Serializer.Key returns this value to identify this node type's serializer.
		/// </summary>
		private const long uniqueKey = 639276770309154134L;

		/// <summary>
		/// The call to MemberValidation sits inside the argument list of the chained constructor,
		/// so the null checks run before any field is assigned. MemberValidation either returns
		/// true or throws, so the default branch of the conditional is never taken. The call then
		/// lands on the unvalidated overload with __filler set to 0, which calls base(0).
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdCreateUser(SqlKeyword create, SqlKeyword user, SqlName userName, Option<TdFromDatabase> fromDatabase, SqlKeyword aas, TdPermanent permanent, Option<SqlPunctuator> comma, TdPassword password, Option<SqlPunctuator> comma1, Option<TdCreateUserFirstOptions> firstOptions, Option<SqlPunctuator> comma2, Option<TdCreateUserLastOptions> lastOptions) : this(MemberValidation(create, user, userName, aas, permanent, password) ? create : default, user, userName, fromDatabase, aas, permanent, comma, password, comma1, firstOptions, comma2, lastOptions, 0)
		{
		}

		/// <summary>
		/// This overload works like the one above but keeps the parse location. It chains to the
		/// ref LocationInfo constructor, which passes isError as false, so the result is a normal
		/// node that carries a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdCreateUser(SqlKeyword create, SqlKeyword user, SqlName userName, Option<TdFromDatabase> fromDatabase, SqlKeyword aas, TdPermanent permanent, Option<SqlPunctuator> comma, TdPassword password, Option<SqlPunctuator> comma1, Option<TdCreateUserFirstOptions> firstOptions, Option<SqlPunctuator> comma2, Option<TdCreateUserLastOptions> lastOptions, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(create, user, userName, aas, permanent, password) ? create : default, user, userName, fromDatabase, aas, permanent, comma, password, comma1, firstOptions, comma2, lastOptions)
		{
		}

		/// <summary>
		/// The checks run in member order, and the first null found names the exception. For
		/// example, if both user and aas are null, the conditional stops at "User" and the
		/// exception's ParamName is "User". Option members are not checked here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword create, SqlKeyword user, SqlName userName, SqlKeyword aas, TdPermanent permanent, TdPassword password)
		{
			string missingMember =
				create == null ? "Create" :
				user == null ? "User" :
				userName == null ? "UserName" :
				aas == null ? "Aas" :
				permanent == null ? "Permanent" :
				password == null ? "Password" :
				null;
			if (missingMember != null)
			{
				// BuildImpl catches this ArgumentNullException and rethrows the result of
				// GetMissingMemberException in its place.
				throw new ArgumentNullException(missingMember, "TdCreateUser must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The trailing int exists only so this signature differs from the validating internal
		/// constructor, which has the same twelve leading parameter types. This overload assigns
		/// its arguments without null checks, and Serializer.CreateObject uses it, so deserialized
		/// nodes skip MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdCreateUser(SqlKeyword create, SqlKeyword user, SqlName userName, Option<TdFromDatabase> fromDatabase, SqlKeyword aas, TdPermanent permanent, Option<SqlPunctuator> comma, TdPassword password, Option<SqlPunctuator> comma1, Option<TdCreateUserFirstOptions> firstOptions, Option<SqlPunctuator> comma2, Option<TdCreateUserLastOptions> lastOptions, int __filler) : base(0)
		{
			_ = InitToken;
			Create = create;
			User = user;
			UserName = userName;
			FromDatabase = fromDatabase;
			Aas = aas;
			Permanent = permanent;
			Comma = comma;
			Password = password;
			Comma1 = comma1;
			FirstOptions = firstOptions;
			Comma2 = comma2;
			LastOptions = lastOptions;
		}

		/// <summary>
		/// This constructor stores the members without validation and marks the node as not an
		/// error through base(ref locationInfo, false). The internal location-taking constructor
		/// reaches it only after MemberValidation has passed.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdCreateUser(ref LocationInfo locationInfo, SqlKeyword create, SqlKeyword user, SqlName userName, Option<TdFromDatabase> fromDatabase, SqlKeyword aas, TdPermanent permanent, Option<SqlPunctuator> comma, TdPassword password, Option<SqlPunctuator> comma1, Option<TdCreateUserFirstOptions> firstOptions, Option<SqlPunctuator> comma2, Option<TdCreateUserLastOptions> lastOptions) : base(ref locationInfo, false)
		{
			_ = InitToken;
			Create = create;
			User = user;
			UserName = userName;
			FromDatabase = fromDatabase;
			Aas = aas;
			Permanent = permanent;
			Comma = comma;
			Password = password;
			Comma1 = comma1;
			FirstOptions = firstOptions;
			Comma2 = comma2;
			LastOptions = lastOptions;
		}

		/// <summary>
		/// This constructor assigns no members. Reference fields stay null and each Option keeps
		/// its default value, whichever isError is passed.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdCreateUser(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		/// <summary>
		/// NodeFactory.CreateErrorNode(text) uses this overload for a node made from raw text. No
		/// members are assigned, so readers of Create and the other members get null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdCreateUser(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// NodeFactory.CreateErrorNode(ref location) uses this overload. It passes isError as true
		/// and leaves every member unassigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdCreateUser(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		/// <summary>
		/// This constructor wraps a single PlainAtom through the base class and leaves all twelve
		/// members unassigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdCreateUser(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		/// <summary>
		/// This is the same TdConstants value that Builder.TypeId returns, so a node and its
		/// builder report the same type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.CreateUser;

		/// <summary>
		/// Slot indexes follow field order, 0 for Create through 11 for LastOptions. Required
		/// members fill the slot directly, while Option members fill it through their own Fill. For
		/// example, index 3 on a node with no FROM clause goes through FromDatabase.Fill. Any index
		/// outside 0 to 11 throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			return index switch
			{
				0 => slot.Fill(Create),
				1 => slot.Fill(User),
				2 => slot.Fill(UserName),
				3 => FromDatabase.Fill(ref slot),
				4 => slot.Fill(Aas),
				5 => slot.Fill(Permanent),
				6 => Comma.Fill(ref slot),
				7 => slot.Fill(Password),
				8 => Comma1.Fill(ref slot),
				9 => FirstOptions.Fill(ref slot),
				10 => Comma2.Fill(ref slot),
				11 => LastOptions.Fill(ref slot),
				_ => throw new ArgumentException("Index out of bounds"),
			};
		}

		/// <summary>
		/// This count must equal the number of cases in GetSlot. Callers that walk indexes 0 to
		/// SlotCount-1 would otherwise hit the ArgumentException or miss a child.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 12;

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;

		/// <summary>
		/// The factory is created on the first read of this property and reused on every later
		/// read.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TdCreateUser, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A null argument means keep this node's current member. For an Option parameter, a
		/// non-null but empty Option replaces the member with an empty one, so optional parts can
		/// be removed this way. Required members can never be cleared through Copy. The new node
		/// comes from TdEmit.CreateCreateUser, not from a constructor here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdCreateUser Copy(SqlKeyword create = null, SqlKeyword user = null, SqlName userName = null, Option<TdFromDatabase>? fromDatabase = null, SqlKeyword aas = null, TdPermanent permanent = null, Option<SqlPunctuator>? comma = null, TdPassword password = null, Option<SqlPunctuator>? comma1 = null, Option<TdCreateUserFirstOptions>? firstOptions = null, Option<SqlPunctuator>? comma2 = null, Option<TdCreateUserLastOptions>? lastOptions = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdCreateUser copy = TdEmit.Instance.CreateCreateUser(create ?? Create, user ?? User, userName ?? UserName, fromDatabase ?? FromDatabase, aas ?? Aas, permanent ?? Permanent, comma ?? Comma, password ?? Password, comma1 ?? Comma1, firstOptions ?? FirstOptions, comma2 ?? Comma2, lastOptions ?? LastOptions);
			// TrackCopy gets the new node and the caller's token source, which is null by default.
			// BuildImpl passes its CopyTrackerToken at this point.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Each child, including each Option, goes through ctx.Apply in slot order, and the emitter
		/// then builds a new node from the results. Which members change is decided by the context,
		/// not here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateCreateUser(ctx.Apply(Create), ctx.Apply(User), ctx.Apply(UserName), ctx.Apply(FromDatabase), ctx.Apply(Aas), ctx.Apply(Permanent), ctx.Apply(Comma), ctx.Apply(Password), ctx.Apply(Comma1), ctx.Apply(FirstOptions), ctx.Apply(Comma2), ctx.Apply(LastOptions));
		}

		/// <summary>
		/// The shared factory behind the Factory property builds error nodes through the two error
		/// constructors. It also makes a Builder that is preloaded from an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdCreateUser, Builder>
		{
			protected override TdCreateUser CreateErrorNode(ref LocationInfo location)
			{
				return new TdCreateUser(ref location);
			}

			protected override TdCreateUser CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdCreateUser(text);
			}

			public override Builder CreateBuilder(TdCreateUser node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// The MEF Export attribute publishes this serializer as an ISerializerDelegate, so a
		/// composition container can find it without a direct reference. Key ties it to this node
		/// type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdCreateUser>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Required members go through ctx.Write and optional ones through Option.Serialize.
			/// This write order must match the read order in CreateObject exactly, or every member
			/// after the first mismatch is read into the wrong place.
			/// </summary>
			protected override void WriteChildren(TdCreateUser node, SerializerContext ctx)
			{
				ctx.Write(node.Create);
				ctx.Write(node.User);
				ctx.Write(node.UserName);
				node.FromDatabase.Serialize(ctx);
				ctx.Write(node.Aas);
				ctx.Write(node.Permanent);
				node.Comma.Serialize(ctx);
				ctx.Write(node.Password);
				node.Comma1.Serialize(ctx);
				node.FirstOptions.Serialize(ctx);
				node.Comma2.Serialize(ctx);
				node.LastOptions.Serialize(ctx);
			}

			protected override TdCreateUser CreateObject(SerializerContext ctx)
			{
				// The arguments are evaluated left to right, so the reads happen in the order the
				// members were written. The trailing 0 selects the unvalidated constructor, so a
				// null read into a required member is not rejected here.
				return new TdCreateUser((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), Option<TdFromDatabase>.Read(ctx), (SqlKeyword)ctx.Read(), (TdPermanent)ctx.Read(), Option<SqlPunctuator>.Read(ctx), (TdPassword)ctx.Read(), Option<SqlPunctuator>.Read(ctx), Option<TdCreateUserFirstOptions>.Read(ctx), Option<SqlPunctuator>.Read(ctx), Option<TdCreateUserLastOptions>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdCreateUser>
		{
			/// <summary>
			/// Each Member field holds either a plain value or a nested builder for that child.
			/// Required and optional members use the same Member type, and only the property
			/// setters differ.
			/// </summary>
			private BaseBuilder.Member<SqlKeyword> createMember;
			private BaseBuilder.Member<SqlKeyword> userMember;
			private BaseBuilder.Member<SqlName> userNameMember;
			private BaseBuilder.Member<TdFromDatabase> fromDatabaseMember;
			private BaseBuilder.Member<SqlKeyword> aasMember;
			private BaseBuilder.Member<TdPermanent> permanentMember;
			private BaseBuilder.Member<SqlPunctuator> commaMember;
			private BaseBuilder.Member<TdPassword> passwordMember;
			private BaseBuilder.Member<SqlPunctuator> comma1Member;
			private BaseBuilder.Member<TdCreateUserFirstOptions> firstOptionsMember;
			private BaseBuilder.Member<SqlPunctuator> comma2Member;
			private BaseBuilder.Member<TdCreateUserLastOptions> lastOptionsMember;

			/// <summary>
			/// With no origin, every member starts unset. With an origin, required members are
			/// copied directly, and optional ones are copied only when present, so an empty Option
			/// stays unset.
			/// </summary>
			public Builder(TdCreateUser origin = null) : base(origin)
			{
				if (origin != null)
				{
					createMember.Value = origin.Create;
					userMember.Value = origin.User;
					userNameMember.Value = origin.UserName;
					if (origin.FromDatabase.HasValue)
						fromDatabaseMember.Value = origin.FromDatabase.Value;
					aasMember.Value = origin.Aas;
					permanentMember.Value = origin.Permanent;
					if (origin.Comma.HasValue)
						commaMember.Value = origin.Comma.Value;
					passwordMember.Value = origin.Password;
					if (origin.Comma1.HasValue)
						comma1Member.Value = origin.Comma1.Value;
					if (origin.FirstOptions.HasValue)
						firstOptionsMember.Value = origin.FirstOptions.Value;
					if (origin.Comma2.HasValue)
						comma2Member.Value = origin.Comma2.Value;
					if (origin.LastOptions.HasValue)
						lastOptionsMember.Value = origin.LastOptions.Value;
				}
			}

			public override int TypeId => TdConstants.CreateUser;

			public SqlKeyword Create
			{
				get => createMember.Value;
				// Setters for required members throw on null. Setters for optional members, such
				// as FromDatabase, accept null, which BuildImpl turns into an empty Option.
				set => createMember.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Create value can't be null."), this);
			}

			/// <summary>
			/// The member is passed by ref so that whatever GetBuilder stores in it lands in this
			/// builder's own field. The other Get...Builder methods work the same way for their
			/// members.
			/// </summary>
			public TBuilder GetCreateBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlKeyword
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlKeyword, TNode, TBuilder>(factory, ref createMember);
			}

			public void SetCreateBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlKeyword
			{
				createMember.SetBuilder(builder, this);
			}

			public SqlKeyword User
			{
				get => userMember.Value;
				set => userMember.SetValue(value ?? throw new ArgumentNullException(nameof(value), "User value can't be null."), this);
			}

			public TBuilder GetUserBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlKeyword
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlKeyword, TNode, TBuilder>(factory, ref userMember);
			}

			public void SetUserBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlKeyword
			{
				userMember.SetBuilder(builder, this);
			}

			public SqlName UserName
			{
				get => userNameMember.Value;
				set => userNameMember.SetValue(value ?? throw new ArgumentNullException(nameof(value), "UserName value can't be null."), this);
			}

			public TBuilder GetUserNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref userNameMember);
			}

			public void SetUserNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				userNameMember.SetBuilder(builder, this);
			}

			public TdFromDatabase FromDatabase
			{
				get => fromDatabaseMember.Value;
				// This setter has no null check, so assigning null removes an optional part on the
				// next build.
				set => fromDatabaseMember.SetValue(value, this);
			}

			public TBuilder GetFromDatabaseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdFromDatabase
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdFromDatabase, TNode, TBuilder>(factory, ref fromDatabaseMember);
			}

			public void SetFromDatabaseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdFromDatabase
			{
				fromDatabaseMember.SetBuilder(builder, this);
			}

			public SqlKeyword Aas
			{
				get => aasMember.Value;
				set => aasMember.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Aas value can't be null."), this);
			}

			public TBuilder GetAasBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlKeyword
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlKeyword, TNode, TBuilder>(factory, ref aasMember);
			}

			public void SetAasBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlKeyword
			{
				aasMember.SetBuilder(builder, this);
			}

			public TdPermanent Permanent
			{
				get => permanentMember.Value;
				set => permanentMember.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Permanent value can't be null."), this);
			}

			public TBuilder GetPermanentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdPermanent
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdPermanent, TNode, TBuilder>(factory, ref permanentMember);
			}

			public void SetPermanentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdPermanent
			{
				permanentMember.SetBuilder(builder, this);
			}

			public SqlPunctuator Comma
			{
				get => commaMember.Value;
				set => commaMember.SetValue(value, this);
			}

			public TBuilder GetCommaBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlPunctuator
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlPunctuator, TNode, TBuilder>(factory, ref commaMember);
			}

			public void SetCommaBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlPunctuator
			{
				commaMember.SetBuilder(builder, this);
			}

			public TdPassword Password
			{
				get => passwordMember.Value;
				set => passwordMember.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Password value can't be null."), this);
			}

			public TBuilder GetPasswordBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdPassword
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdPassword, TNode, TBuilder>(factory, ref passwordMember);
			}

			public void SetPasswordBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdPassword
			{
				passwordMember.SetBuilder(builder, this);
			}

			public SqlPunctuator Comma1
			{
				get => comma1Member.Value;
				set => comma1Member.SetValue(value, this);
			}

			public TBuilder GetComma1Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlPunctuator
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlPunctuator, TNode, TBuilder>(factory, ref comma1Member);
			}

			public void SetComma1Builder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlPunctuator
			{
				comma1Member.SetBuilder(builder, this);
			}

			public TdCreateUserFirstOptions FirstOptions
			{
				get => firstOptionsMember.Value;
				set => firstOptionsMember.SetValue(value, this);
			}

			public TBuilder GetFirstOptionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdCreateUserFirstOptions
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdCreateUserFirstOptions, TNode, TBuilder>(factory, ref firstOptionsMember);
			}

			public void SetFirstOptionsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdCreateUserFirstOptions
			{
				firstOptionsMember.SetBuilder(builder, this);
			}

			public SqlPunctuator Comma2
			{
				get => comma2Member.Value;
				set => comma2Member.SetValue(value, this);
			}

			public TBuilder GetComma2Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlPunctuator
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlPunctuator, TNode, TBuilder>(factory, ref comma2Member);
			}

			public void SetComma2Builder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlPunctuator
			{
				comma2Member.SetBuilder(builder, this);
			}

			public TdCreateUserLastOptions LastOptions
			{
				get => lastOptionsMember.Value;
				set => lastOptionsMember.SetValue(value, this);
			}

			public TBuilder GetLastOptionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdCreateUserLastOptions
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdCreateUserLastOptions, TNode, TBuilder>(factory, ref lastOptionsMember);
			}

			public void SetLastOptionsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdCreateUserLastOptions
			{
				lastOptionsMember.SetBuilder(builder, this);
			}

			/// <summary>
			/// With an Origin, unset required members come back as null, and Copy's null-coalescing
			/// keeps the origin's values for them. Without an Origin, a null required member
			/// reaches MemberValidation through the emitter and throws. For example, a new Builder
			/// with only Create set fails, naming User.
			/// </summary>
			protected override TdCreateUser BuildImpl()
			{
				try
				{
					if (Origin != null)
						return Origin.Copy(createMember.GetValue(), userMember.GetValue(), userNameMember.GetValue(), Option.New(fromDatabaseMember.GetValue()), aasMember.GetValue(), permanentMember.GetValue(), Option.New(commaMember.GetValue()), passwordMember.GetValue(), Option.New(comma1Member.GetValue()), Option.New(firstOptionsMember.GetValue()), Option.New(comma2Member.GetValue()), Option.New(lastOptionsMember.GetValue()), CopyTrackerToken);
					return TdEmit.Instance.CreateCreateUser(createMember.GetValue(), userMember.GetValue(), userNameMember.GetValue(), Option.New(fromDatabaseMember.GetValue()), aasMember.GetValue(), permanentMember.GetValue(), Option.New(commaMember.GetValue()), passwordMember.GetValue(), Option.New(comma1Member.GetValue()), Option.New(firstOptionsMember.GetValue()), Option.New(comma2Member.GetValue()), Option.New(lastOptionsMember.GetValue()));
				}
				catch (ArgumentNullException exception)
				{
					// Every ArgumentNullException raised while building, whether from
					// MemberValidation or any other call in the try block, is rethrown as the
					// result of GetMissingMemberException.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
