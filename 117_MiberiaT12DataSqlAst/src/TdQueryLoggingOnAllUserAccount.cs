/*
 * Models a syntax-tree node made of an account keyword, an assignment operator, and a required
 * choice between an expression sequence and a literal expression. The internal constructors reject
 * any null member with ArgumentNullException before chaining to protected constructors that only
 * assign fields. Traversal slots and serialization both follow the order Account, Assign,
 * UserAccounts. Copy, Replace and the nested Builder rebuild nodes through TdEmit.Instance, and
 * only UserAccounts can be changed through Copy or the Builder.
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
    public class TdQueryLoggingOnAllUserAccount : TdCompound
    {
        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always forwards
        /// account unchanged once every member has passed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdQueryLoggingOnAllUserAccount(TdKeyword account, SqlOperator assign, Choice<TdExpressionSequence, SqlLiteralExpr> userAccounts) : this(MemberValidation(account, assign, userAccounts) ? account : null, assign, userAccounts, 0)
        {
        }
        /// <summary>
        /// Checks Account, then Assign, then UserAccounts, and names only the first missing one;
        /// for example, with Assign and UserAccounts both missing the exception names "Assign". A
        /// choice counts as missing when its Value is null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdKeyword @account, SqlOperator @assign, Choice<TdExpressionSequence, SqlLiteralExpr> @userAccounts)
        {
            string failingMemberName = null;
            if (@account == null)
                failingMemberName = "Account";
            else if (@assign == null)
                failingMemberName = "Assign";
            else if (@userAccounts.Value == null)
                failingMemberName = "UserAccounts";
            if (failingMemberName != null)
            {
                throw new ArgumentNullException(failingMemberName, "TdQueryLoggingOnAllUserAccount must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The int parameter only separates this overload from the validating one; no checks run
        /// here, and deserialization depends on that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdQueryLoggingOnAllUserAccount(TdKeyword @account, SqlOperator @assign, Choice<TdExpressionSequence, SqlLiteralExpr> @userAccounts, int __filler) : base(0)
        {
            this.Account = account;
            this.Assign = assign;
            this.UserAccounts = userAccounts;
        }
        [ExcludeFromCodeCoverage]
        internal TdQueryLoggingOnAllUserAccount(TdKeyword @account, SqlOperator @assign, Choice<TdExpressionSequence, SqlLiteralExpr> @userAccounts, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(account, assign, userAccounts) ? account : null, assign, userAccounts)
        {
        }
        /// <summary>
        /// Passes false as the error flag, so a node built from real members is never marked as an
        /// error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdQueryLoggingOnAllUserAccount(ref LocationInfo locationInfo, TdKeyword @account, SqlOperator @assign, Choice<TdExpressionSequence, SqlLiteralExpr> @userAccounts) : base(ref locationInfo, false)
        {
            this.Account = account;
            this.Assign = assign;
            this.UserAccounts = userAccounts;
        }
        /// <summary>
        /// Leaves all three child fields at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdQueryLoggingOnAllUserAccount(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Error-node form built from raw atom text and used by NodeFactory; the children stay at
        /// their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdQueryLoggingOnAllUserAccount(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Passes true as the error flag; NodeFactory uses this for error nodes at a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdQueryLoggingOnAllUserAccount(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TdQueryLoggingOnAllUserAccount(PlainAtom node) : base(node)
        {
        }
        /// <summary>
        /// Default on error nodes, like Assign and UserAccounts.
        /// </summary>
        public readonly TdKeyword Account;
        public readonly SqlOperator Assign;
        public readonly Choice<TdExpressionSequence, SqlLiteralExpr> UserAccounts;
        public const string NodeName = "QueryLoggingOnAllUserAccount";
        /// <summary>
        /// Must match Builder.TypeId, because both return the same constant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.QueryLoggingOnAllUserAccount;
            }

        }
        /// <summary>
        /// Index 0 is Account, 1 is Assign and 2 is UserAccounts; any other index throws, so this
        /// stays in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Account));
                case 1:
                    return slot.Fill((Assign));
                case 2:
                    return UserAccounts.Fill(ref slot);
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
        class NodeFactory : Zenletia.Common.AST.Factory<TdQueryLoggingOnAllUserAccount, TdQueryLoggingOnAllUserAccount.Builder>
        {
            protected override TdQueryLoggingOnAllUserAccount CreateErrorNode(ref LocationInfo location)
            {
                return new TdQueryLoggingOnAllUserAccount(ref location);
            }

            protected override TdQueryLoggingOnAllUserAccount CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdQueryLoggingOnAllUserAccount(text);
            }

            public override Builder CreateBuilder(TdQueryLoggingOnAllUserAccount node)
            {
                return new Builder(node);
            }

        }
        static Factory<TdQueryLoggingOnAllUserAccount, Builder> factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdQueryLoggingOnAllUserAccount, Builder> Factory
        {
            get
            {
                // Created on first access and then reused for later calls.
                return factory ?? (factory = new NodeFactory());
            }

        }
        /// <summary>
        /// Only UserAccounts can be overridden; a default Choice has Kind None and keeps the
        /// current value. Account and Assign always come from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdQueryLoggingOnAllUserAccount Copy(Choice<TdExpressionSequence, SqlLiteralExpr> userAccounts = default(Choice<TdExpressionSequence, SqlLiteralExpr>), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdEmit.Instance.CreateQueryLoggingOnAllUserAccount(Account, Assign, userAccounts.Kind == ChoiceKind.None ? UserAccounts : userAccounts);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Runs all three children through the replacer context and builds a fresh node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateQueryLoggingOnAllUserAccount(ctx.Apply<TdKeyword>(Account), ctx.Apply<AnsiSql.AST.SqlOperator>(Assign), ctx.Apply<TdExpressionSequence, AnsiSql.AST.SqlLiteralExpr>(UserAccounts));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdQueryLoggingOnAllUserAccount>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }

            }
            const long uniqueKey = 639276723623804613L;
            /// <summary>
            /// Writes Account, Assign and then UserAccounts; CreateObject reads them back in the
            /// same order.
            /// </summary>
            protected override void WriteChildren(TdQueryLoggingOnAllUserAccount @node, SerializerContext @ctx)
            {
                ctx.Write(@node.Account);
                ctx.Write(@node.Assign);
                node.UserAccounts.Serialize(ctx);
            }

            /// <summary>
            /// Uses the non-validating constructor, so the casts are the only check on the children
            /// read back.
            /// </summary>
            protected override TdQueryLoggingOnAllUserAccount CreateObject(SerializerContext @ctx)
            {
                return new TdQueryLoggingOnAllUserAccount((TdKeyword)ctx.Read(), (SqlOperator)ctx.Read(), Choice<TdExpressionSequence, AnsiSql.AST.SqlLiteralExpr>.Read(ctx), 0);
            }

        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdQueryLoggingOnAllUserAccount>
        {
            public override int TypeId
            {
                get
                {
                    return TdConstants.QueryLoggingOnAllUserAccount;
                }

            }
            /// <summary>
            /// Only UserAccounts is held by the builder, so Account and Assign cannot be edited
            /// through it.
            /// </summary>
            public Builder(TdQueryLoggingOnAllUserAccount origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.userAccounts = origin.UserAccounts;
                }

            }

            Choice<TdExpressionSequence, SqlLiteralExpr> userAccounts;
            /// <summary>
            /// Lazily created editor for the choice; when present, its output replaces the plain
            /// field at build time.
            /// </summary>
            ChoiceBuilder<TdExpressionSequence, SqlLiteralExpr> userAccountsBuilder;
            public ChoiceBuilder<TdExpressionSequence, SqlLiteralExpr> UserAccountsBuilder
            {
                get
                {
                    return userAccountsBuilder ?? (userAccountsBuilder = CreateChoiceBuilder<TdExpressionSequence, SqlLiteralExpr>(this.userAccounts));
                }

            }
            public Choice<TdExpressionSequence, SqlLiteralExpr> UserAccounts
            {
                get
                {
                    return this.userAccounts;
                }

                set
                {
                    // Null is rejected only without an origin; with an origin, a Choice of Kind
                    // None makes Copy keep the origin's value.
                    if (Origin == null && value.Value == null)
                    {
                        throw new ArgumentNullException("value", "UserAccounts value can't be null.");
                    }

                    this.userAccounts = value;
                    SetModified();
                    // Clears the cached choice builder so BuildImpl uses the value just assigned.
                    this.userAccountsBuilder = null;
                }

            }
            /// <summary>
            /// With an origin, builds the choice builder if present, stores its result in the
            /// field, and copies the origin with that value. Without an origin, it emits a new node
            /// from UserAccounts and the comments, and turns ArgumentNullException into a
            /// missing-member error.
            /// </summary>
            protected override TdQueryLoggingOnAllUserAccount BuildImpl()
            {
                if (Origin != null)
                {
                    var origin = Origin;
                    var aux = userAccountsBuilder != null ? (userAccounts = userAccountsBuilder.Build()) : userAccounts;
                    return origin.Copy(userAccounts: aux, trackerTokenSource: this.CopyTrackerToken);
                }

                try
                {
                    var emit = TdEmit.Instance;
                    var aux = userAccountsBuilder != null ? (userAccounts = userAccountsBuilder.Build()) : userAccounts;
                    return emit.QueryLoggingOnAllUserAccount(aux, comments: Comments);
                }
                catch (ArgumentNullException argumentNull)
                {
                    throw GetMissingMemberException(argumentNull);
                }
            }

        }
    }
}
