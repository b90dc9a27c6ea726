/*
 * Represents a database-link authentication clause as a syntax-tree node with four required
 * children held in readonly fields: an Authenticated keyword, a By keyword, a user-name expression
 * and an identified-by-password clause. Internal constructors reject null children, while the
 * protected constructors assign without checks and serve deserialization and error nodes. The node
 * exposes its children through four ordered slots, copies and replaces itself through OraEmit, and
 * round-trips through a MEF-exported serializer that writes and reads the children in one fixed
 * order. The nested Builder edits only the user name and password clause, either copying an origin
 * node or emitting a new one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    public class OraDbLinkAuthenticationClause : OraCompound
    {
        /// <summary>
        /// Each child is set once by a constructor; in error nodes built by the location-only or
        /// text constructors all four stay null.
        /// </summary>
        public readonly OraKeyword Authenticated;
        public readonly SqlKeyword By;
        public readonly SqlExpr UserName;
        public readonly OraIdentifiedByPasswordClause IdentifiedByPassword;



        public const string NodeName = "DbLinkAuthenticationClause";
        /// <summary>
        /// Created by the Factory property on first access and reused afterwards.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// Returned as the Key of the nested Serializer, tying serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723780007270;

        /// <summary>
        /// The conditional only exists to call MemberValidation inside the constructor initializer;
        /// since that method either throws or returns true, the null branch is never taken and the
        /// members pass unchanged to the unvalidated constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDbLinkAuthenticationClause(OraKeyword authenticated, SqlKeyword by, SqlExpr userName, OraIdentifiedByPasswordClause identifiedByPassword)
            : this((MemberValidation(authenticated, by, userName, identifiedByPassword)) ? authenticated : null, by, userName, identifiedByPassword, 0)
        { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(OraKeyword authenticated, SqlKeyword by, SqlExpr userName, OraIdentifiedByPasswordClause identifiedByPassword)
        {
            // Members are checked in declaration order and only the first null one is named, e.g.
            // with By and UserName both null the exception names By.
            var paramName = authenticated == null ? "Authenticated" : by == null ? "By" : userName == null ? "UserName" : identifiedByPassword == null ? "IdentifiedByPassword" : null;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "OraDbLinkAuthenticationClause must not contain null members.");
            }

            return true; ;
        }

        /// <summary>
        /// Assigns members without validation; the int parameter only tells this overload apart
        /// from the validating one, and the Serializer calls it, so deserialized nodes skip the
        /// null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDbLinkAuthenticationClause(OraKeyword authenticated, SqlKeyword by, SqlExpr userName, OraIdentifiedByPasswordClause identifiedByPassword, int __filler)
            : base(0)
        {

            this.Authenticated = authenticated;
            this.By = by;
            this.UserName = userName;
            this.IdentifiedByPassword = identifiedByPassword;
        }

        /// <summary>
        /// Same validation step as the first internal constructor, but the node keeps the given
        /// source location instead of passing 0 to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDbLinkAuthenticationClause(OraKeyword authenticated, SqlKeyword by, SqlExpr userName, OraIdentifiedByPasswordClause identifiedByPassword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(authenticated, by, userName, identifiedByPassword) ? authenticated : null, by, userName, identifiedByPassword)
        { }

        /// <summary>
        /// Passes false as isError, so a node built with members and a location is a normal node,
        /// unlike the location-only constructor below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDbLinkAuthenticationClause(ref LocationInfo locationInfo, OraKeyword authenticated, SqlKeyword by, SqlExpr userName, OraIdentifiedByPasswordClause identifiedByPassword)
            : base(ref locationInfo, false)
        {

            this.Authenticated = authenticated;
            this.By = by;
            this.UserName = userName;
            this.IdentifiedByPassword = identifiedByPassword;
        }

        [ExcludeFromCodeCoverage]
        protected OraDbLinkAuthenticationClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error node built from raw text, used by NodeFactory.CreateErrorNode; all four members
        /// remain null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraDbLinkAuthenticationClause(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Error node for a source location: passes true as isError and assigns no members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraDbLinkAuthenticationClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected OraDbLinkAuthenticationClause(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.DbLinkAuthenticationClause;
            }
        }

        /// <summary>
        /// Slot indices follow declaration order and must stay in step with SlotCount; any index
        /// outside 0 to 3 throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Authenticated);
                case 1:
                    return slot.Fill(By);
                case 2:
                    return slot.Fill(UserName);
                case 3:
                    return slot.Fill(IdentifiedByPassword);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OraDbLinkAuthenticationClause, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Only UserName and IdentifiedByPassword can be replaced, and a null argument means keep
        /// the current value, so Copy can never clear a member; Authenticated and By are always
        /// reused. The new node comes from OraEmit and is then passed to TrackCopy with the
        /// optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraDbLinkAuthenticationClause Copy(SqlExpr userName = null, OraIdentifiedByPasswordClause identifiedByPassword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var composite = OraEmit.Instance.CreateDbLinkAuthenticationClause(this.Authenticated, this.By, userName ?? this.UserName, identifiedByPassword ?? this.IdentifiedByPassword/*use current*/);
            TrackCopy(composite, trackerTokenSource);

            return composite;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, keywords included, passes through the replacer context, and a new node
            // is emitted instead of this one being changed.
            return OraEmit.Instance.CreateDbLinkAuthenticationClause(ctx.Apply(this.Authenticated), ctx.Apply(this.By), ctx.Apply(this.UserName), ctx.Apply(this.IdentifiedByPassword));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraDbLinkAuthenticationClause, Builder>
        {
            protected override OraDbLinkAuthenticationClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraDbLinkAuthenticationClause(ref location);
            }

            protected override OraDbLinkAuthenticationClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraDbLinkAuthenticationClause(text);
            }

            public override Builder CreateBuilder(OraDbLinkAuthenticationClause node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraDbLinkAuthenticationClause>
        {
            public override long Key
            {
                get
                {
                    return OraDbLinkAuthenticationClause.uniqueKey;
                }
            }

            /// <summary>
            /// The write order here must match the read order in CreateObject, or members would be
            /// read into the wrong positions and the casts there would fail.
            /// </summary>
            protected override void WriteChildren(OraDbLinkAuthenticationClause node, SerializerContext ctx)
            {
                ctx.Write(node.Authenticated);
                ctx.Write(node.By);
                ctx.Write(node.UserName);
                ctx.Write(node.IdentifiedByPassword);
            }

            protected override OraDbLinkAuthenticationClause CreateObject(SerializerContext ctx)
            {
                // Reads the four children in the order WriteChildren wrote them and uses the
                // unvalidated constructor, so null members from the stream are accepted.
                return new OraDbLinkAuthenticationClause((OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(),
                (SqlExpr)ctx.Read(),
                (OraIdentifiedByPasswordClause)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraDbLinkAuthenticationClause>
        {
            /// <summary>
            /// With an origin the builder starts from the origin's two editable members;
            /// Authenticated and By have no builder members and are reused from the origin by Copy
            /// or not passed at all when there is no origin.
            /// </summary>
            public Builder(OraDbLinkAuthenticationClause origin = null)
                : base(origin)
            {
                if (origin != null)
                {

                    this.userName.Value = origin.UserName;
                    this.identifiedByPassword.Value = origin.IdentifiedByPassword;
                }
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.DbLinkAuthenticationClause;
                }
            }




            Member<SqlExpr> userName;

            public SqlExpr UserName
            {
                get
                {
                    return this.userName.Value;
                }

                set
                {
                    // The throw expression runs before SetValue, so a null assignment throws and
                    // leaves the member unchanged.
                    this.userName.SetValue(value ?? throw new ArgumentNullException("value", "UserName value can't be null."), this);
                }
            }

            public TBuilder GetUserNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.userName);
            }

            public void SetUserNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                this.userName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetUserNameSlot()
            {
                // The ref-returning lambda lets the proxy reach the userName field by reference.
                return CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.userName);
            }
            Member<OraIdentifiedByPasswordClause> identifiedByPassword;

            public OraIdentifiedByPasswordClause IdentifiedByPassword
            {
                get
                {
                    return this.identifiedByPassword.Value;
                }

                set
                {
                    this.identifiedByPassword.SetValue(value ?? throw new ArgumentNullException("value", "IdentifiedByPassword value can't be null."), this);
                }
            }

            public TBuilder GetIdentifiedByPasswordBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraIdentifiedByPasswordClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.identifiedByPassword);
            }

            /// <summary>
            /// Convenience overload that supplies the clause's own Factory to get a nested builder
            /// for the password clause.
            /// </summary>
            public OraIdentifiedByPasswordClause.Builder GetIdentifiedByPasswordBuilder()
            {
                return this.GetIdentifiedByPasswordBuilder<OraIdentifiedByPasswordClause, OraIdentifiedByPasswordClause.Builder>(OraIdentifiedByPasswordClause.Factory);
            }

            public void SetIdentifiedByPasswordBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraIdentifiedByPasswordClause
            {
                this.identifiedByPassword.SetBuilder(builder, this);
            }

            public MemberProxy<OraIdentifiedByPasswordClause> GetIdentifiedByPasswordSlot()
            {
                return CreateMemberProxy<Builder, OraIdentifiedByPasswordClause>(this, builder => ref builder.identifiedByPassword);
            }


            protected override OraDbLinkAuthenticationClause BuildImpl()
            {
                // With an origin, Copy turns a null value into keep the origin's member; without
                // one, OraEmit receives the values and the builder's comments as they stand.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.userName.GetValue(), this.identifiedByPassword.GetValue(), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return OraEmit.Instance.DbLinkAuthenticationClause(this.userName.GetValue(), this.identifiedByPassword.GetValue(), this.Comments);
                    }

                    catch (ArgumentNullException ex)
                    {
                        // An ArgumentNullException for a missing member is converted by
                        // GetMissingMemberException and rethrown.
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
