/*
 * Holds one T-SQL CREATE USER statement as an immutable syntax-tree node: two keywords and a user
 * name that must be present, plus four optional clauses. The internal constructors check the
 * required members for null and then hand off to protected constructors that only assign fields,
 * while the error and text constructors leave the members unassigned. Tree walkers read children
 * through GetSlot by index 0 to 6, and the Serializer writes and reads them in that same order.
 * The nested Builder gathers edits and builds either through Copy on an existing node or through
 * TSqlEmit for a new one.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

#pragma warning disable 1591
namespace Miberia.Transact.Sql.Ast {

	/// <summary>
	/// Children are kept in a fixed order: Create, User, UserName, then the four optional clauses.
	/// GetSlot, SlotCount, the Serializer, Replace and Copy all depend on that order and must
	/// change together.
	/// </summary>
	public class TSqlCreateUser : SqlDataDefinitionLanguage, ITSqlAst {

		public readonly SqlKeyword Create;
		
		public readonly SqlKeyword User;
		
		public readonly SqlName UserName;
		
		/// <summary>
		/// An absent clause is an Option with no value rather than null, so GetSlot and the
		/// Serializer hand the work to the Option itself.
		/// </summary>
		public readonly Option<TSqlForOrFromLogin> ForOrFromLogin;
		
		public readonly Option<TSqlExternalProvider> ExternalProvider;
		
		public readonly Option<TSqlWithoutLogin> WithoutLogin;
		
		public readonly Option<TSqlWithLimitedOptions> WithLimitedOptionsList;

		public const string NodeName = "CreateUser";
		/// <summary>
		/// Set once by the static constructor from TSqlLanguageServices.InitToken; each instance
		/// constructor reads it into a discard.
		/// </summary>
		private static readonly Nil InitToken;
		/// <summary>
		/// Created on the first read of the Factory property and reused after that.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// The validation call sits inside the constructor initializer, so a null required member
		/// throws before any field is assigned. MemberValidation either returns true or throws, so
		/// the conditional always passes create through. The trailing 0 selects the overload with
		/// the filler parameter.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlCreateUser(SqlKeyword create, SqlKeyword user, SqlName userName, Option<TSqlForOrFromLogin> forOrFromLogin, Option<TSqlExternalProvider> externalProvider, Option<TSqlWithoutLogin> withoutLogin, Option<TSqlWithLimitedOptions> withLimitedOptionsList)
			: this(MemberValidation(create, user, userName)? create : null, user, userName, forOrFromLogin, externalProvider, withoutLogin, withLimitedOptionsList, 0) {
		}
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword create, SqlKeyword user, SqlName userName) {
			// Only the first null in the order Create, User, UserName is named. For example, if
			// create is set but user and userName are both null, the exception reports "User".
			var invalid = create == null? "Create" : user == null? "User" : userName == null? "UserName" : null;
			if(invalid != null) throw new ArgumentNullException(invalid, "TSqlCreateUser must not contain null members.");
			return true;
		}

		/// <summary>
		/// __filler only tells this overload apart from the internal one with the same leading
		/// parameters. It does no validation, so every caller must supply non-null required members
		/// itself.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlCreateUser(SqlKeyword create, SqlKeyword user, SqlName userName, Option<TSqlForOrFromLogin> forOrFromLogin, Option<TSqlExternalProvider> externalProvider, Option<TSqlWithoutLogin> withoutLogin, Option<TSqlWithLimitedOptions> withLimitedOptionsList, int __filler)
			: base(0) {
			_ = InitToken;
			this.Create = create;
			this.User = user;
			this.UserName = userName;
			this.ForOrFromLogin = forOrFromLogin;
			this.ExternalProvider = externalProvider;
			this.WithoutLogin = withoutLogin;
			this.WithLimitedOptionsList = withLimitedOptionsList;
		}
		
		/// <summary>
		/// Same null check as the other internal constructor. This path also carries source
		/// location, and the base constructor is told the node is not an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlCreateUser(SqlKeyword create, SqlKeyword user, SqlName userName, Option<TSqlForOrFromLogin> forOrFromLogin, Option<TSqlExternalProvider> externalProvider, Option<TSqlWithoutLogin> withoutLogin, Option<TSqlWithLimitedOptions> withLimitedOptionsList, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(create, user, userName)? create : null, user, userName, forOrFromLogin, externalProvider, withoutLogin, withLimitedOptionsList) {
		}
		
		[ExcludeFromCodeCoverage]
		protected TSqlCreateUser(ref LocationInfo locationInfo, SqlKeyword create, SqlKeyword user, SqlName userName, Option<TSqlForOrFromLogin> forOrFromLogin, Option<TSqlExternalProvider> externalProvider, Option<TSqlWithoutLogin> withoutLogin, Option<TSqlWithLimitedOptions> withLimitedOptionsList)
			: base(ref locationInfo, false) {
			_ = InitToken;
			this.Create = create;
			this.User = user;
			this.UserName = userName;
			this.ForOrFromLogin = forOrFromLogin;
			this.ExternalProvider = externalProvider;
			this.WithoutLogin = withoutLogin;
			this.WithLimitedOptionsList = withLimitedOptionsList;
		}
		
		/// <summary>
		/// Builds a node with a location and a caller-chosen error flag; no member fields are
		/// assigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlCreateUser(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {
			_ = InitToken;
		}
		
		/// <summary>
		/// Error node made from raw text only; the member fields keep their default values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlCreateUser(Sequence<PlainAtom> text)
			: base(text) {
			_ = InitToken;
		}

		/// <summary>
		/// Used by NodeFactory.CreateErrorNode: passes true as the error flag to the base and
		/// leaves all members unassigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlCreateUser(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {
			_ = InitToken;
		}

		/// <summary>
		/// Builds the node from a single PlainAtom through the base class; no member fields are
		/// assigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlCreateUser(PlainAtom node)
			: base(node) {
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return TSqlConstants.CreateUser; }
		}

		/// <summary>
		/// The three required members are filled straight into the slot. The optional ones fill it
		/// through Option.Fill, which decides how an absent clause is shown. Any index outside 0 to
		/// 6, including a negative one, reaches the default branch and throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch(index) {
			case 0: return slot.Fill(this.Create);
			case 1: return slot.Fill(this.User);
			case 2: return slot.Fill(this.UserName);
			case 3: return this.ForOrFromLogin.Fill(ref slot);
			case 4: return this.ExternalProvider.Fill(ref slot);
			case 5: return this.WithoutLogin.Fill(ref slot);
			case 6: return this.WithLimitedOptionsList.Fill(ref slot);
			default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			// Must equal the number of cases in GetSlot, which are indexes 0 through 6.
			get { return 7; }
		}
		
		/// <summary>
		/// Supplies error nodes, from a location or from raw text, and builders that start from an
		/// existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlCreateUser, Builder> {
			protected override TSqlCreateUser CreateErrorNode(ref LocationInfo location) { return new TSqlCreateUser(ref location); }
			
			protected override TSqlCreateUser CreateErrorNode(Sequence<PlainAtom> text) { return new TSqlCreateUser(text); }
			
			public override Builder CreateBuilder(TSqlCreateUser node) { return new Builder(node); }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<TSqlCreateUser, Builder> Factory {
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlCreateUser> {
			/// <summary>
			/// Returned by Key to identify this serializer among the exported ISerializerDelegate
			/// parts.
			/// </summary>
			const long uniqueKey = 639276723842242535L;

			public override long Key {
				get { return uniqueKey; }
			}
			
			/// <summary>
			/// The write order must match the read order in CreateObject exactly, since the values
			/// are read back by position.
			/// </summary>
			protected override void WriteChildren(TSqlCreateUser node, Zenletia.Common.Serialization.SerializerContext ctx) {
				ctx.Write(node.Create);
				ctx.Write(node.User);
				ctx.Write(node.UserName);
				node.ForOrFromLogin.Serialize(ctx);
				node.ExternalProvider.Serialize(ctx);
				node.WithoutLogin.Serialize(ctx);
				node.WithLimitedOptionsList.Serialize(ctx);
			}
			
			protected override TSqlCreateUser CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
				// C# evaluates arguments from left to right, so the reads happen in the order
				// WriteChildren wrote them. The filler overload is used, so deserialized members
				// skip the null check.
				return new TSqlCreateUser((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), Option<TSqlForOrFromLogin>.Read(ctx), Option<TSqlExternalProvider>.Read(ctx), Option<TSqlWithoutLogin>.Read(ctx), Option<TSqlWithLimitedOptions>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TSqlCreateUser> {
			/// <summary>
			/// Copies UserName and every optional clause that has a value from the origin. Create
			/// and User are not kept by the builder; Copy reuses the origin's own keywords.
			/// </summary>
			public Builder(TSqlCreateUser origin = null) : base(origin) {
				if(origin != null) {
					this.userName.Value = origin.UserName;
					if(origin.ForOrFromLogin.HasValue) this.forOrFromLogin.Value = origin.ForOrFromLogin.Value;
					if(origin.ExternalProvider.HasValue) this.externalProvider.Value = origin.ExternalProvider.Value;
					if(origin.WithoutLogin.HasValue) this.withoutLogin.Value = origin.WithoutLogin.Value;
					if(origin.WithLimitedOptionsList.HasValue) this.withLimitedOptionsList.Value = origin.WithLimitedOptionsList.Value;
				}
			}
			
			public override int TypeId {
				get { return TSqlConstants.CreateUser; }
			}

			Member<SqlName> userName;
			public SqlName UserName {
				get { return this.userName.Value; }
				// Null is refused here. Without an origin, UserName stays unset until it is
				// assigned, and BuildImpl then reports it as missing.
				set { this.userName.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(UserName)} value can't be null."), this); }
			}

			public TBuilder GetUserNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder(factory, ref this.userName);
			}

			public void SetUserNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
				this.userName.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetUserNameSlot() {
				// The static lambda returns a ref to the field, so the proxy reads and writes the
				// builder's own Member storage rather than a copy.
				return CreateMemberProxy(this, static builder => ref builder.userName);
			}
			
			Member<TSqlForOrFromLogin> forOrFromLogin;
			public TSqlForOrFromLogin ForOrFromLogin {
				get { return this.forOrFromLogin.Value; }
				set { this.forOrFromLogin.SetValue(value, this); }
			}

			public TBuilder GetForOrFromLoginBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TSqlForOrFromLogin
				where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder(factory, ref this.forOrFromLogin);
			}

			public void SetForOrFromLoginBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlForOrFromLogin {
				this.forOrFromLogin.SetBuilder(builder, this);
			}

			public MemberProxy<TSqlForOrFromLogin> GetForOrFromLoginSlot() {
				return CreateMemberProxy(this, static builder => ref builder.forOrFromLogin);
			}
			
			Member<TSqlExternalProvider> externalProvider;
			public TSqlExternalProvider ExternalProvider {
				get { return this.externalProvider.Value; }
				set { this.externalProvider.SetValue(value, this); }
			}

			public TBuilder GetExternalProviderBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TSqlExternalProvider
				where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder(factory, ref this.externalProvider);
			}

			public void SetExternalProviderBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlExternalProvider {
				this.externalProvider.SetBuilder(builder, this);
			}

			public MemberProxy<TSqlExternalProvider> GetExternalProviderSlot() {
				return CreateMemberProxy(this, static builder => ref builder.externalProvider);
			}
			
			Member<TSqlWithoutLogin> withoutLogin;
			public TSqlWithoutLogin WithoutLogin {
				get { return this.withoutLogin.Value; }
				set { this.withoutLogin.SetValue(value, this); }
			}

			public TBuilder GetWithoutLoginBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TSqlWithoutLogin
				where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder(factory, ref this.withoutLogin);
			}

			public void SetWithoutLoginBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlWithoutLogin {
				this.withoutLogin.SetBuilder(builder, this);
			}

			public MemberProxy<TSqlWithoutLogin> GetWithoutLoginSlot() {
				return CreateMemberProxy(this, static builder => ref builder.withoutLogin);
			}
			
			Member<TSqlWithLimitedOptions> withLimitedOptionsList;
			public TSqlWithLimitedOptions WithLimitedOptionsList {
				get { return this.withLimitedOptionsList.Value; }
				set { this.withLimitedOptionsList.SetValue(value, this); }
			}

			public TBuilder GetWithLimitedOptionsListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TSqlWithLimitedOptions
				where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder(factory, ref this.withLimitedOptionsList);
			}

			/// <summary>
			/// Shortcut that uses TSqlWithLimitedOptions.Factory so the caller need not pass a
			/// factory. It is the only optional member with such an overload.
			/// </summary>
			public TSqlWithLimitedOptions.Builder GetWithLimitedOptionsListBuilder() {
				return GetWithLimitedOptionsListBuilder<TSqlWithLimitedOptions, TSqlWithLimitedOptions.Builder>(TSqlWithLimitedOptions.Factory);
			}

			public void SetWithLimitedOptionsListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlWithLimitedOptions {
				this.withLimitedOptionsList.SetBuilder(builder, this);
			}

			public MemberProxy<TSqlWithLimitedOptions> GetWithLimitedOptionsListSlot() {
				return CreateMemberProxy(this, static builder => ref builder.withLimitedOptionsList);
			}
			
			/// <summary>
			/// For each optional member, a nested builder, if one is set, takes priority and its
			/// Build result is used. Otherwise the stored Value is used. For example, after
			/// SetWithoutLoginBuilder(b), the output of b.Build() replaces any WithoutLogin value
			/// set earlier.
			/// </summary>
			protected override TSqlCreateUser BuildImpl() {
				// With an origin, the node is rebuilt through Copy, which keeps the origin's
				// Create and User keywords and passes CopyTrackerToken for copy tracking.
				if(this.Origin != null) {
					return Origin.Copy(
						userName: this.userName.GetValue(),
						forOrFromLogin: Option.New((this.forOrFromLogin.Builder as IBuilder<TSqlForOrFromLogin>)?.Build() ?? forOrFromLogin.Value),
						externalProvider: Option.New((this.externalProvider.Builder as IBuilder<TSqlExternalProvider>)?.Build() ?? externalProvider.Value),
						withoutLogin: Option.New((this.withoutLogin.Builder as IBuilder<TSqlWithoutLogin>)?.Build() ?? withoutLogin.Value),
						withLimitedOptionsList: Option.New((this.withLimitedOptionsList.Builder as IBuilder<TSqlWithLimitedOptions>)?.Build() ?? withLimitedOptionsList.Value),
						trackerTokenSource: this.CopyTrackerToken);
				} else {
					// Without an origin, TSqlEmit creates a fresh node and attaches the builder's
					// Comments. An ArgumentNullException from it, such as when UserName was never
					// set, is turned into the builder's missing-member exception.
					try {
						return TSqlEmit.Instance.CreateUser(this.userName.GetValue(),
							forOrFromLogin: (this.forOrFromLogin.Builder as IBuilder<TSqlForOrFromLogin>)?.Build() ?? forOrFromLogin.Value,
							externalProvider: (this.externalProvider.Builder as IBuilder<TSqlExternalProvider>)?.Build() ?? externalProvider.Value,
							withoutLogin: (this.withoutLogin.Builder as IBuilder<TSqlWithoutLogin>)?.Build() ?? withoutLogin.Value,
							withLimitedOptionsList: (this.withLimitedOptionsList.Builder as IBuilder<TSqlWithLimitedOptions>)?.Build() ?? withLimitedOptionsList.Value, comments: Comments);
					} catch(ArgumentNullException e) {
						throw GetMissingMemberException(e);
					}
				}
			}
		}

		/// <summary>
		/// A null argument keeps the current member. The optional clauses take Option? so that
		/// leaving one out keeps the clause, while passing any Option, even one without a value,
		/// replaces it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new TSqlCreateUser Copy(
				SqlName userName = null,
				Option<TSqlForOrFromLogin>? forOrFromLogin = null,
				Option<TSqlExternalProvider>? externalProvider = null,
				Option<TSqlWithoutLogin>? withoutLogin = null,
				Option<TSqlWithLimitedOptions>? withLimitedOptionsList = null,
				ICopyTrackerTokenSource trackerTokenSource = null) {
			// The result is built from this node's own Create and User keywords; only UserName and
			// the optional clauses can be replaced.
			var result = TSqlEmit.Instance.CreateCreateUser(
				this.Create,
				this.User,
				userName ?? this.UserName,
				forOrFromLogin.HasValue? forOrFromLogin.Value : this.ForOrFromLogin,
				externalProvider.HasValue? externalProvider.Value : this.ExternalProvider,
				withoutLogin.HasValue? withoutLogin.Value : this.WithoutLogin,
				withLimitedOptionsList.HasValue? withLimitedOptionsList.Value : this.WithLimitedOptionsList);
			// Uses trackerTokenSource to record that result was copied from this node.
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			// Runs each child through ctx.Apply in slot order and builds a new node from the
			// results.
			return TSqlEmit.Instance.CreateCreateUser(
				ctx.Apply(this.Create),
				ctx.Apply(this.User),
				ctx.Apply(this.UserName),
				ctx.Apply(this.ForOrFromLogin),
				ctx.Apply(this.ExternalProvider),
				ctx.Apply(this.WithoutLogin),
				ctx.Apply(this.WithLimitedOptionsList));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services {
			// Every instance reports TSqlLanguageServices.Instance as its language services.
			get { return TSqlLanguageServices.Instance; }
		}		

		/// <summary>
		/// Runs before the first instance is created or any static member is used, so InitToken is
		/// set before any constructor reads it.
		/// </summary>
		static TSqlCreateUser() {
			InitToken = TSqlLanguageServices.InitToken;
		}
	}
}
