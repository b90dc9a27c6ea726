/*
 * Represents an immutable syntax node with a required user-name expression, a required password
 * clause and an optional database-link authentication clause. Nodes come from the validating
 * constructors, from Copy and Replace (which go through OraEmit), or from the nested Builder,
 * which either copies an origin node or asks OraEmit for a new one. Generic tree code sees the
 * three children as slots 0 to 2, and the Serializer writes and reads them in that same order.
 * Error nodes made by NodeFactory carry only a location or text and assign none of the three
 * fields.
 */
using System;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;


namespace Miberia.Ora.Sql.Ast {
    // Non terminal type nodes.

    public class OraIdentifiedByClause : OraCompound {
        /// <summary>
        /// Required member; the validating constructors check it first, before any other member.
        /// </summary>
        public readonly SqlExpr UserName;
        public readonly OraIdentifiedByPasswordClause IdentifiedByPassword;
        /// <summary>
        /// Optional child; the Option's own Fill and Serialize handle the absent case in slot 2 and
        /// in the stream.
        /// </summary>
        public readonly Option<OraDbLinkAuthenticationClause> DbLinkAuthentication;

        /// <summary>
        /// Validation runs inside the constructor initializer, so a null member throws before the
        /// base constructor runs. MemberValidation can only return true or throw, so the
        /// conditional always passes userName on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraIdentifiedByClause(
            SqlExpr userName,
            OraIdentifiedByPasswordClause identifiedByPassword,
            Option<OraDbLinkAuthenticationClause> dbLinkAuthentication)
        : this(
            MemberValidation(userName, identifiedByPassword)
                ? userName : null,
            identifiedByPassword,
            dbLinkAuthentication,
            0) {
        }

        /// <summary>
        /// Checks members in declaration order and reports only the first null one; for example,
        /// with both null the ArgumentNullException names UserName. DbLinkAuthentication is not
        /// checked, since it is optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlExpr userName,
            OraIdentifiedByPasswordClause identifiedByPassword)
        {
            var memberName = userName == null ? "UserName"
                : identifiedByPassword == null ? "IdentifiedByPassword"
                : null;
            if (memberName != null) {
                throw new ArgumentNullException(memberName, "OraIdentifiedByClause must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int only selects this overload, which assigns the members without validation;
        /// the Serializer calls it with 0 when it rebuilds nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraIdentifiedByClause(
            SqlExpr userName,
            OraIdentifiedByPasswordClause identifiedByPassword,
            Option<OraDbLinkAuthenticationClause> dbLinkAuthentication,
            int __filler)
        : base(0) {

            this.UserName = userName;
            this.IdentifiedByPassword = identifiedByPassword;
            this.DbLinkAuthentication = dbLinkAuthentication;
        }

        /// <summary>
        /// Applies the same validation as the first constructor, but the node also records its
        /// source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraIdentifiedByClause(
            SqlExpr userName,
            OraIdentifiedByPasswordClause identifiedByPassword,
            Option<OraDbLinkAuthenticationClause> dbLinkAuthentication,
            ref LocationInfo locationInfo)
        : this(
            ref locationInfo,
            MemberValidation(userName, identifiedByPassword) ? userName : null,
            identifiedByPassword,
            dbLinkAuthentication) {
        }

        /// <summary>
        /// Location-aware counterpart of the unvalidated constructor; passing false marks the node
        /// as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraIdentifiedByClause(
            ref LocationInfo locationInfo,
            SqlExpr userName,
            OraIdentifiedByPasswordClause identifiedByPassword,
            Option<OraDbLinkAuthenticationClause> dbLinkAuthentication)
        : base(ref locationInfo, false) {
            this.UserName = userName;
            this.IdentifiedByPassword = identifiedByPassword;
            this.DbLinkAuthentication = dbLinkAuthentication;
        }

        [ExcludeFromCodeCoverage]
        protected OraIdentifiedByClause(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal OraIdentifiedByClause(Sequence<PlainAtom> text)
        : base(text) { }

        /// <summary>
        /// NodeFactory uses this for error nodes: it passes true as the error flag and assigns no
        /// member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraIdentifiedByClause(ref LocationInfo locationInfo)
        : base(ref locationInfo, true) {
        }

        [ExcludeFromCodeCoverage]
        protected OraIdentifiedByClause(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get { return OraConstants.IdentifiedByClause; }
        }

        /// <summary>
        /// Maps indices to children in field order, which is also the serializer order; any index
        /// outside 0 to 2 throws, matching SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(this.UserName);
                case 1: return slot.Fill(this.IdentifiedByPassword);
                // Delegates to the Option, so the absent case is handled by the Option rather than
                // by slot.Fill.
                case 2: return this.DbLinkAuthentication.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get { return 3; }
        }

        public const string NodeName = "IdentifiedByClause";

        /// <summary>
        /// Created on the first access to Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraIdentifiedByClause, Builder> Factory { get {
            if (factory == null) { factory = new NodeFactory(); }
            return factory; } }

        /// <summary>
        /// A null argument keeps the current child. The optional clause arrives as a nullable
        /// Option, so null means keep, while any supplied Option, including an empty one, replaces
        /// the current value; this is how a copy can drop the clause. The result is built through
        /// OraEmit and then registered with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraIdentifiedByClause Copy(
            SqlExpr userName = null,
            OraIdentifiedByPasswordClause identifiedByPassword = null,
            Option<OraDbLinkAuthenticationClause>? dbLinkAuthentication = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var r = OraEmit.Instance.CreateIdentifiedByClause(
                userName ?? this.UserName,
                identifiedByPassword ?? this.IdentifiedByPassword,
                dbLinkAuthentication.HasValue ? dbLinkAuthentication.Value : this.DbLinkAuthentication
            );
            this.TrackCopy(r, trackerTokenSource);
            return r;
        }

        /// <summary>
        /// Builds a new node through OraEmit from the three children as mapped by ctx.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateIdentifiedByClause(
                ctx.Apply(this.UserName),
                ctx.Apply(this.IdentifiedByPassword),
                ctx.Apply(this.DbLinkAuthentication)
            );
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraIdentifiedByClause, Builder> {

            protected override OraIdentifiedByClause CreateErrorNode(
                ref LocationInfo location)
            {
                return new OraIdentifiedByClause(ref location);
            }

            protected override OraIdentifiedByClause CreateErrorNode(
                Sequence<PlainAtom> text)
            {
                return new OraIdentifiedByClause(text);
            }

            public override Builder CreateBuilder(OraIdentifiedByClause node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported so that composition can discover it as an ISerializerDelegate; Key identifies
        /// this node type to the serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraIdentifiedByClause> {

            public override long Key {
                get { return uniqueKey; }
            }

            /// <summary>
            /// This order must match CreateObject: user name, then password clause, then the
            /// Option, which writes itself.
            /// </summary>
            protected override void WriteChildren(OraIdentifiedByClause node, SerializerContext ctx) {
                ctx.Write(node.UserName);
                ctx.Write(node.IdentifiedByPassword);
                node.DbLinkAuthentication.Serialize(ctx);
            }

            /// <summary>
            /// Reads values back in write order and passes them to the non-validating constructor,
            /// so no null check runs on what was read.
            /// </summary>
            protected override OraIdentifiedByClause CreateObject(SerializerContext ctx) {
                return new OraIdentifiedByClause(
                    (SqlExpr) ctx.Read(),
                    (OraIdentifiedByPasswordClause) ctx.Read(),
                    Option<OraDbLinkAuthenticationClause>.Read(ctx),
                    0
                );
            }
        }

        /// <summary>
        /// Returned by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723780149947L;

        /// <summary>
        /// Mutable counterpart of the node. Each member can hold a value or a nested builder, and
        /// BuildImpl turns them into a node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraIdentifiedByClause> {

            BaseBuilder.Member<SqlExpr> userName;
            public SqlExpr UserName {
                get { return userName.Value; }
                set {
                    // Rejects null at assignment time, so a missing user name is reported where
                    // the property is set.
                    userName.SetValue(value ?? throw new ArgumentNullException("value", "UserName value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns a builder for the user name that is created through the given factory and
            /// kept in the member's slot.
            /// </summary>
            public TBuilder GetUserNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : global::Miberia.AnsiSql.AST.SqlExpr
            where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref userName);
            }

            public void SetUserNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : global::Miberia.AnsiSql.AST.SqlExpr {
                userName.SetBuilder(builder, this);
            }

            public MemberProxy<global::Miberia.AnsiSql.AST.SqlExpr> GetUserNameSlot() {
                return CreateMemberProxy(this, UserName__accessor);
            }

            /// <summary>
            /// Gives CreateMemberProxy by-reference access to the private member field, so that a
            /// proxy can read and write it.
            /// </summary>
            static MemberAccessor<SqlExpr, Builder> UserName__accessor = new MemberAccessor<SqlExpr, Builder>((builder) => ref builder.userName);

            BaseBuilder.Member<OraIdentifiedByPasswordClause> identifiedByPassword;
            public OraIdentifiedByPasswordClause IdentifiedByPassword {
                get { return identifiedByPassword.Value; }
                set {
                    identifiedByPassword.SetValue(value ?? throw new ArgumentNullException("value", "IdentifiedByPassword value can't be null."), this);
                }
            }

            public TBuilder GetIdentifiedByPasswordBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : global::Miberia.Ora.Sql.Ast.OraIdentifiedByPasswordClause
            where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref identifiedByPassword);
            }

            public OraIdentifiedByPasswordClause.Builder GetIdentifiedByPasswordBuilder() {
                return GetIdentifiedByPasswordBuilder<OraIdentifiedByPasswordClause, OraIdentifiedByPasswordClause.Builder>(OraIdentifiedByPasswordClause.Factory);
            }

            public void SetIdentifiedByPasswordBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : global::Miberia.Ora.Sql.Ast.OraIdentifiedByPasswordClause {
                identifiedByPassword.SetBuilder(builder, this);
            }

            public MemberProxy<global::Miberia.Ora.Sql.Ast.OraIdentifiedByPasswordClause> GetIdentifiedByPasswordSlot() {
                return CreateMemberProxy(this, IdentifiedByPassword__accessor);
            }

            static MemberAccessor<OraIdentifiedByPasswordClause, Builder> IdentifiedByPassword__accessor = new MemberAccessor<OraIdentifiedByPasswordClause, Builder>((builder) => ref builder.identifiedByPassword);

            BaseBuilder.Member<OraDbLinkAuthenticationClause> dbLinkAuthentication;
            public OraDbLinkAuthenticationClause DbLinkAuthentication {
                get { return dbLinkAuthentication.Value; }
                set {
                    // Unlike the two required members, null is accepted here, because the clause
                    // is optional.
                    dbLinkAuthentication.SetValue(value, this);
                }
            }

            public TBuilder GetDbLinkAuthenticationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : global::Miberia.Ora.Sql.Ast.OraDbLinkAuthenticationClause
            where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref dbLinkAuthentication);
            }

            public OraDbLinkAuthenticationClause.Builder GetDbLinkAuthenticationBuilder() {
                return GetDbLinkAuthenticationBuilder<OraDbLinkAuthenticationClause, OraDbLinkAuthenticationClause.Builder>(OraDbLinkAuthenticationClause.Factory);
            }

            public void SetDbLinkAuthenticationBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : global::Miberia.Ora.Sql.Ast.OraDbLinkAuthenticationClause {
                dbLinkAuthentication.SetBuilder(builder, this);
            }

            public MemberProxy<global::Miberia.Ora.Sql.Ast.OraDbLinkAuthenticationClause> GetDbLinkAuthenticationSlot() {
                return CreateMemberProxy(this, DbLinkAuthentication__accessor);
            }

            static MemberAccessor<OraDbLinkAuthenticationClause, Builder> DbLinkAuthentication__accessor = new MemberAccessor<OraDbLinkAuthenticationClause, Builder>((builder) => ref builder.dbLinkAuthentication);

            /// <summary>
            /// With an origin, the builder starts from the origin's values; the optional clause is
            /// copied only when present, so an absent clause leaves the member unset.
            /// </summary>
            public Builder(OraIdentifiedByClause origin = null)
            : base(origin) {

                if (origin != null) {
                    this.userName.Value = origin.UserName;
                    this.identifiedByPassword.Value = origin.IdentifiedByPassword;
                    if (origin.DbLinkAuthentication.HasValue) {
                        this.dbLinkAuthentication.Value = origin.DbLinkAuthentication.Value;
                    }
                }
            }

            public override int TypeId {
                get { return OraConstants.IdentifiedByClause; }
            }

            /// <summary>
            /// With an origin, the node is built through Copy, and a null from GetValue makes Copy
            /// keep the origin's child. The optional clause is always passed as a present Option,
            /// so it always replaces the origin's. It comes from the nested builder if one was set,
            /// otherwise from the stored value. Without an origin, OraEmit validates the members,
            /// and its ArgumentNullException becomes the base builder's missing-member exception.
            /// </summary>
            protected override OraIdentifiedByClause BuildImpl() {
                if (Origin != null) {
                    return Origin.Copy(
                        userName: userName.GetValue(),
                        identifiedByPassword: identifiedByPassword.GetValue(),
                        dbLinkAuthentication: Option.New(dbLinkAuthentication.Builder?.Build() ?? dbLinkAuthentication.Value),
                        trackerTokenSource: CopyTrackerToken
                    );
                }
                try {
                    return OraEmit.Instance.IdentifiedByClause(
                        userName: userName.GetValue(),
                        identifiedByPassword: identifiedByPassword.GetValue(),
                        dbLinkAuthentication: dbLinkAuthentication.Builder?.Build() ?? dbLinkAuthentication.Value
                    );
                }
                catch (ArgumentNullException e) {
                    throw base.GetMissingMemberException(e);
                }
            }
        }
    }
} // namespace Miberia.Ora.Sql.Ast
