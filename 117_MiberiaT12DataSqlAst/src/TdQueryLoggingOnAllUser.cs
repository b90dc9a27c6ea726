/*
 * Models a syntax-tree node made of an ON keyword, a required choice between a keyword and a name,
 * and an optional nested account clause node. The internal constructors validate the required
 * members and throw ArgumentNullException when one is missing, then chain to protected
 * constructors that only assign fields. Generic traversal sees three slots in the order On,
 * AllOrUserName, Account, and the serializer writes and reads the children in that same order.
 * Copy and Replace rebuild nodes through TdEmit.Instance, and the nested Builder collects edits
 * and then either copies an origin node or emits a new one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
namespace Miberia.T12Data.Sql.Ast
{
    public class TdQueryLoggingOnAllUser : TdQueryLoggingOn
    {
        /// <summary>
        /// MemberValidation runs while the arguments to the chained constructor are evaluated, so
        /// it runs before any field is set; it either throws or returns true, which means the
        /// conditional always passes on through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdQueryLoggingOnAllUser(SqlKeyword on, Choice<SqlKeyword, SqlName> allOrUserName, Option<TdQueryLoggingOnAllUserAccount> account) : this(MemberValidation(on, allOrUserName) ? on : null, allOrUserName, account, 0)
        {
        }
        /// <summary>
        /// Checks On first and then AllOrUserName, so only the first missing member is named; with
        /// both null the exception's parameter name is "On". A choice counts as missing when its
        /// Value is null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword @on, Choice<SqlKeyword, SqlName> @allOrUserName)
        {
            string failingMemberName = null;
            if (@on == null)
                failingMemberName = "On";
            else if (@allOrUserName.Value == null)
                failingMemberName = "AllOrUserName";
            if (failingMemberName != null)
            {
                throw new ArgumentNullException(failingMemberName, "TdQueryLoggingOnAllUser must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The int parameter only separates this overload from the validating one that has the same
        /// leading parameters; it does no null checks, and the serializer relies on that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdQueryLoggingOnAllUser(SqlKeyword @on, Choice<SqlKeyword, SqlName> @allOrUserName, Option<TdQueryLoggingOnAllUserAccount> @account, int __filler) : base(on, 0)
        {
            this.AllOrUserName = allOrUserName;
            this.Account = account;
        }
        /// <summary>
        /// Same validation as the location-free overload, followed by the protected constructor
        /// that records the source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdQueryLoggingOnAllUser(SqlKeyword @on, Choice<SqlKeyword, SqlName> @allOrUserName, Option<TdQueryLoggingOnAllUserAccount> @account, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(on, allOrUserName) ? on : null, allOrUserName, account)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TdQueryLoggingOnAllUser(ref LocationInfo locationInfo, SqlKeyword @on, Choice<SqlKeyword, SqlName> @allOrUserName, Option<TdQueryLoggingOnAllUserAccount> @account) : base(ref locationInfo, on)
        {
            this.AllOrUserName = allOrUserName;
            this.Account = account;
        }
        /// <summary>
        /// Leaves both fields at their defaults and passes the error flag to the base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdQueryLoggingOnAllUser(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Error-node form built from raw atom text, reached through NodeFactory.CreateErrorNode;
        /// the child fields stay at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdQueryLoggingOnAllUser(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Passes true as the error flag, so this creates an error node at the given location;
        /// NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdQueryLoggingOnAllUser(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TdQueryLoggingOnAllUser(PlainAtom node) : base(node)
        {
        }
        /// <summary>
        /// Default on error nodes, because the error constructors never assign it.
        /// </summary>
        public readonly Choice<SqlKeyword, SqlName> AllOrUserName;
        public readonly Option<TdQueryLoggingOnAllUserAccount> Account;
        public const string NodeName = "QueryLoggingOnAllUser";
        /// <summary>
        /// Must match Builder.TypeId, because both return the same constant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.QueryLoggingOnAllUser;
            }

        }
        /// <summary>
        /// Index 0 is On, 1 is AllOrUserName and 2 is Account; Choice and Option fill the slot
        /// themselves. Any other index throws, so SlotCount must stay in step with these cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((On));
                case 1:
                    return AllOrUserName.Fill(ref slot);
                case 2:
                    return Account.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }

        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }

        }
        /// <summary>
        /// Supplies error nodes and builders for this node type to the shared factory machinery.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Zenletia.Common.AST.Factory<TdQueryLoggingOnAllUser, TdQueryLoggingOnAllUser.Builder>
        {
            protected override TdQueryLoggingOnAllUser CreateErrorNode(ref LocationInfo location)
            {
                return new TdQueryLoggingOnAllUser(ref location);
            }

            protected override TdQueryLoggingOnAllUser CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdQueryLoggingOnAllUser(text);
            }

            public override Builder CreateBuilder(TdQueryLoggingOnAllUser node)
            {
                return new Builder(node);
            }

        }
        static Factory<TdQueryLoggingOnAllUser, Builder> factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdQueryLoggingOnAllUser, Builder> Factory
        {
            get
            {
                // Created on first access and then reused for later calls.
                return factory ?? (factory = new NodeFactory());
            }

        }
        /// <summary>
        /// Routes the base-class copy hook to Copy with every override left at its default, so all
        /// children are kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdQueryLoggingOn CopyQueryLoggingOn(ICopyTrackerTokenSource trackerTokenSource)
        {
            var trackerTokenSourceAux = trackerTokenSource;
            return Copy(trackerTokenSource: trackerTokenSourceAux);
        }

        /// <summary>
        /// A default Choice has Kind None and keeps the current AllOrUserName. A null account keeps
        /// the current Account, while any supplied Option is used as is. On always comes from this
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdQueryLoggingOnAllUser Copy(Choice<SqlKeyword, SqlName> allOrUserName = default(Choice<SqlKeyword, SqlName>), Option<TdQueryLoggingOnAllUserAccount>? account = default(Option<TdQueryLoggingOnAllUserAccount>?), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdEmit.Instance.CreateQueryLoggingOnAllUser(On, allOrUserName.Kind == ChoiceKind.None ? AllOrUserName : allOrUserName, account != null ? account.Value : Account);
            // Records this node as the source of the copy, using the optional token source.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Runs each child through the replacer context and builds a fresh node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateQueryLoggingOnAllUser(ctx.Apply<SqlKeyword>(On), ctx.Apply<AnsiSql.AST.SqlKeyword, AnsiSql.AST.SqlName>(AllOrUserName), ctx.Apply<TdQueryLoggingOnAllUserAccount>(Account));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdQueryLoggingOnAllUser>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }

            }
            const long uniqueKey = 639276723623803346L;
            /// <summary>
            /// Writes On, then AllOrUserName, then Account; CreateObject must read them back in the
            /// same order.
            /// </summary>
            protected override void WriteChildren(TdQueryLoggingOnAllUser @node, SerializerContext @ctx)
            {
                ctx.Write(@node.On);
                node.AllOrUserName.Serialize(ctx);
                node.Account.Serialize(ctx);
            }

            /// <summary>
            /// Uses the non-validating constructor, so null children read from the stream are not
            /// rejected here.
            /// </summary>
            protected override TdQueryLoggingOnAllUser CreateObject(SerializerContext @ctx)
            {
                return new TdQueryLoggingOnAllUser((SqlKeyword)ctx.Read(), Choice<SqlKeyword, AnsiSql.AST.SqlName>.Read(ctx), Option<TdQueryLoggingOnAllUserAccount>.Read(ctx), 0);
            }

        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdQueryLoggingOnAllUser>
        {
            public override int TypeId
            {
                get
                {
                    return TdConstants.QueryLoggingOnAllUser;
                }

            }
            /// <summary>
            /// Only AllOrUserName and Account are held by the builder; the origin's Account is
            /// copied only when it has a value.
            /// </summary>
            public Builder(TdQueryLoggingOnAllUser origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.allOrUserName = origin.AllOrUserName;
                    if (origin.Account.HasValue)
                    {
                        this.account.Value = origin.Account.Value;
                    }

                }

            }

            Choice<SqlKeyword, SqlName> allOrUserName;
            /// <summary>
            /// Lazily created editor for the choice; while it exists, BuildImpl takes its output
            /// instead of the plain field.
            /// </summary>
            ChoiceBuilder<SqlKeyword, SqlName> allOrUserNameBuilder;
            public ChoiceBuilder<SqlKeyword, SqlName> AllOrUserNameBuilder
            {
                get
                {
                    return allOrUserNameBuilder ?? (allOrUserNameBuilder = CreateChoiceBuilder<SqlKeyword, SqlName>(this.allOrUserName));
                }

            }
            public Choice<SqlKeyword, SqlName> AllOrUserName
            {
                get
                {
                    return this.allOrUserName;
                }

                set
                {
                    // Null is rejected only when no origin exists; with an origin, a Choice of
                    // Kind None makes Copy keep the origin's value.
                    if (Origin == null && value.Value == null)
                    {
                        throw new ArgumentNullException("value", "AllOrUserName value can't be null.");
                    }

                    this.allOrUserName = value;
                    SetModified();
                    // Drops the cached choice builder so the value just assigned is not
                    // overwritten by stale builder output at build time.
                    this.allOrUserNameBuilder = null;
                }

            }
            /// <summary>
            /// Holds either a finished account node or a nested builder for one.
            /// </summary>
            Member<TdQueryLoggingOnAllUserAccount> account;
            public TdQueryLoggingOnAllUserAccount Account
            {
                get
                {
                    return account.Value;
                }

                set
                {
                    account.SetValue(value, this);
                }

            }
            public TBuilder GetAccountBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdQueryLoggingOnAllUserAccount where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns the account's nested builder of the requested type through the shared
                // base helper, working on the account member by reference.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdQueryLoggingOnAllUserAccount, TNode, TBuilder>(factory, ref this.account);
            }

            public TdQueryLoggingOnAllUserAccount.Builder GetAccountBuilder()
            {
                return GetAccountBuilder(TdQueryLoggingOnAllUserAccount.Factory);
            }

            public void SetAccountBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdQueryLoggingOnAllUserAccount
            {
                account.SetBuilder((IAstBuilder<TdQueryLoggingOnAllUserAccount>)builder, this);
            }

            public MemberProxy<TdQueryLoggingOnAllUserAccount> GetAccountSlot()
            {
                // The proxy reaches the account member by reference, so changes through it act on
                // this builder's own state.
                return CreateMemberProxy(this, (builder) => ref builder.account);
            }

            /// <summary>
            /// With an origin, builds the choice builder if one exists, stores the result back in
            /// the field, and then copies the origin. The account is always wrapped in a non-null
            /// Option, so Copy takes it from this builder rather than from the origin.
            /// </summary>
            protected override TdQueryLoggingOnAllUser BuildImpl()
            {
                if (Origin != null)
                {
                    var origin = Origin;
                    var aux = allOrUserNameBuilder != null ? (allOrUserName = allOrUserNameBuilder.Build()) : allOrUserName;
                    return origin.Copy(allOrUserName: aux, account: Option.New(account.Builder?.Build() ?? account.Value), trackerTokenSource: this.CopyTrackerToken);
                }

                // Without an origin, the node is emitted from the builder's values and comments. A
                // missing required member is reported as a missing-member error instead of a raw
                // ArgumentNullException.
                try
                {
                    var emit = TdEmit.Instance;
                    var aux = allOrUserNameBuilder != null ? (allOrUserName = allOrUserNameBuilder.Build()) : allOrUserName;
                    return emit.QueryLoggingOnAllUser(aux, account.Builder?.Build() ?? account.Value, comments: Comments);
                }
                catch (ArgumentNullException argumentNull)
                {
                    throw GetMissingMemberException(argumentNull);
                }
            }

        }
    }
}
