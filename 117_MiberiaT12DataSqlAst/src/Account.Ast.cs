/*
 * Defines an immutable syntax-tree node for an account option made of three children: a keyword,
 * an equals operator and an account-name expression. The internal constructors run
 * MemberValidation, which throws on any null child, and then delegate to protected constructors
 * that only assign the fields. GetSlot exposes the children by fixed index 0 to 2, and the
 * serializer writes and reads them in that same order. New nodes come from Copy, Replace or the
 * nested Builder, and each of these hands the children to TdEmit.Instance to create the result.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    ///<summary>
    ///Ast node that represents the sql construct TdAccount.
    ///</summary>
    public class TdAccount: TdOption
    {
        #region Properties

        ///<summary>
        ///Ast node that represents the grammar construct Account.
        ///</summary>
        public readonly TdKeyword Account;

        ///<summary>
        ///Ast node that represents the grammar construct Equal.
        ///</summary>
        public readonly SqlOperator Equal;

        ///<summary>
        ///Ast node that represents the grammar construct AccountName.
        ///</summary>
        public readonly SqlExpr AccountName;

        #endregion Properties

        /// <summary>Factory to create instances of TdAccount</summary>
        private static NodeFactory factory;

        /// <summary>Factory to create instances of TdAccount</summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdAccount, Builder> Factory
        {
            // The factory is created on the first read of this property and the same instance is
            // returned after that.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #region Constructors

        /// <summary>Constructor to create instances of TdAccount</summary>
        /// <param name = "account">Must not be null</param>
        [ExcludeFromCodeCoverage]
        internal TdAccount(TdKeyword account, SqlOperator equal, SqlExpr accountName) : this(MemberValidation(account, equal, accountName) ? account : null, equal, accountName, 0)
        {
        }
            
        /// <summary>
        /// Checks the members in the order account, equal, accountName and throws
        /// ArgumentNullException naming the first null one. If both equal and accountName are null,
        /// the message names "Equal". A missing account is reported under NodeName, which is
        /// "Account". It returns true only so it can sit inside the constructor-chain expression;
        /// on failure it throws, so the null branch of the caller's ternary is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword account, SqlOperator equal, SqlExpr accountName)
        {
            // Stays null while every member is present, so the check below throws only when a
            // member is missing.
            string parameterName = null;
            
            if(account == null)
            {
                parameterName = NodeName;
            }
            else if(equal == null)
            {
                parameterName = "Equal";
            }
            else if(accountName == null)
            {
                parameterName = "AccountName";
            }
            
            if(!string.IsNullOrEmpty(parameterName))
            {
                throw new System.ArgumentNullException(parameterName, "TdAccount must not contain null members.");
            }
            
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this overload from the internal one with the
        /// same first three parameters. Callers reach it without validation, as the serializer
        /// does, and no location is recorded.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdAccount(TdKeyword account, SqlOperator equal, SqlExpr accountName, int __filler)
            :base(0)
        {
            Account = account;
            Equal = equal;
            AccountName = accountName;
        }

        /// <summary>
        /// Validates all three members before chaining to the location-aware constructor, so a node
        /// with a location never holds a null child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdAccount(TdKeyword account, SqlOperator equal, SqlExpr accountName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(account, equal, accountName) ? account : null, equal, accountName)
        {
        }
        /// <summary>
        /// Passing false as the error flag marks this as a well-formed node, unlike the error
        /// constructors below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdAccount(ref LocationInfo locationInfo, TdKeyword account, SqlOperator equal, SqlExpr accountName) : base(ref locationInfo, false)
        {
            Account = account;
            Equal = equal;
            AccountName = accountName;
        }
        [ExcludeFromCodeCoverage]
        protected TdAccount(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Builds an error node from raw text; Account, Equal and AccountName stay null here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdAccount(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Builds an error node for a location with the error flag set; the child fields are left
        /// null. NodeFactory.CreateErrorNode uses this constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdAccount(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TdAccount(PlainAtom node) : base(node)
        {
        }

        #endregion Constructors

        #region Properties From CompoundStatement

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Builder.TypeId returns the same constant, so the node and its builder report one
            // type.
            get { return TdConstants.Account; }
        }

        #endregion Properties From CompoundStatement

        #region Methods From CompoundStatement

        /// <summary>
        /// Maps index 0 to Account, 1 to Equal and 2 to AccountName, the same order the serializer
        /// uses. Any index outside 0 to 2 throws ArgumentException, which matches SlotCount of 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index) 
            {
                case 0: { return slot.Fill(Account); }
                case 1: { return slot.Fill(Equal); }
                case 2: { return slot.Fill(AccountName); }
                default:
                {
                    throw new System.ArgumentException("Index out of bounds");
                }
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases handled in GetSlot.
            get { return 3; }
        }

        #endregion Methods From CompoundStatement

        #region Copy

        /// <summary>
        /// Only AccountName can be replaced. A null argument keeps the current expression, so Copy
        /// cannot clear it. Account and Equal are reused from this node, and TrackCopy links the
        /// new node to this one through the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdAccount Copy(SqlExpr accountName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = TdEmit.Instance.CreateAccount(Account, Equal, accountName != null ? accountName : AccountName);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        #endregion Copy

        #region Replace
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through ctx.Apply before TdEmit.Instance creates a new node from the
            // results; this node itself is not changed.
            return TdEmit.Instance.CreateAccount(ctx.Apply(Account), ctx.Apply(Equal), ctx.Apply(AccountName));
        }
        #endregion Replace

        #region Nodes

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdAccount, Builder>
        {
            protected override TdAccount CreateErrorNode(ref LocationInfo location)
            {
                return new TdAccount(ref location);
            }

            protected override TdAccount CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdAccount(text);
            }

            public override Builder CreateBuilder(TdAccount node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Also serves as the parameter name in MemberValidation when the account keyword is null.
        /// </summary>
        public const string NodeName = "Account";
        /// <summary>
        /// Returned as the serializer's Key. The other node types in this document use different
        /// values.
        /// </summary>
        private const long uniqueKey = 639276723624161991L;

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate. It writes the three children in slot
        /// order and rebuilds the node through the constructor that skips validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<TdAccount>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(TdAccount node, SerializerContext ctx)
            {
                ctx.Write(node.Account);
                ctx.Write(node.Equal);
                ctx.Write(node.AccountName);
            }
            protected override TdAccount CreateObject(SerializerContext ctx)
            {
                // The reads must follow the order of WriteChildren; each value is cast to the type
                // it was written as.
                return new TdAccount((TdKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Only AccountName can be edited. With an origin, Build copies the origin and keeps its
        /// keyword and operator; without one, TdEmit.Instance.Account supplies the node from the
        /// name and the comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<TdAccount>
        {
            /// <summary>
            /// Holds either a plain value or a nested builder for the account name. Only the value
            /// is seeded from an origin.
            /// </summary>
            private Member<SqlExpr> accountName;

            public Builder(TdAccount origin = null) : base(origin)
            {
                if(origin != null)
                {
                     accountName.Value= origin.AccountName;
                }
            }

            public override int TypeId
            {
                get { return TdConstants.Account; }
            }

            public SqlExpr AccountName
            {
                get
                {
                    return accountName.Value;
                }
                set
                {
                    // Rejects null with ArgumentNullException, so the builder never holds a null
                    // value that was set explicitly.
                    accountName.SetValue(value ?? throw new ArgumentNullException("value", "AccountName value can't be null."), this);
                }
            }

            public TBuilder GetAccountNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a child builder that comes from the given factory and is tied to the
                // accountName member.
                return GetBuilder(factory, ref accountName);
            }

            public void SetAccountNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                accountName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetAccountNameSlot()
            {
                // The lambda returns the field by reference, so the proxy reads and writes the
                // builder's own member and not a copy.
                return CreateMemberProxy(this, (builder) => ref builder.accountName);
            }

            /// <summary>
            /// With an origin, the current name is passed to Copy; if it is null, Copy keeps the
            /// origin's name. Without an origin, an ArgumentNullException from node creation is
            /// turned into the builder's missing-member exception.
            /// </summary>
            protected override TdAccount BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy( accountName.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TdEmit.Instance.Account( accountName.GetValue(), Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }

        #endregion
    }
}
