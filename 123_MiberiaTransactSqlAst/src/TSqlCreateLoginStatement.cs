/*
 * Models a T-SQL CREATE LOGIN statement as an immutable syntax-tree node. It holds the CREATE and
 * LOGIN keywords, the login name, and optional WITH and external-provider clauses. The internal
 * constructors check the three required members and then delegate to protected constructors that
 * only store fields, while the error constructors build a node from a location or raw text with no
 * members set. Children are exposed by position through GetSlot in the same order the serializer
 * writes them and reads them back. Copy, Replace and the nested Builder never change an existing
 * node; each produces a new one through TSqlEmit.Instance.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common;
using blg = Zenletia.Common.AST;

namespace Miberia.Transact.Sql.Ast
{
    [Category("DDL", true, false)]
    [GrammarElement("CREATE LOGIN", true, false)]
    public class TSqlCreateLoginStatement : SqlDataDefinitionLanguage, ITSqlAst, ISqlOutOfScopeTopLevelCodeUnit, IScriptTopLevelElement
    {
        /// <summary>
        /// Create, Login and LoginName are required and checked for null on the validating paths,
        /// while the two Option fields may be empty.
        /// </summary>
        public readonly SqlKeyword Create;
        public readonly TSqlKeyword Login;
        public readonly SqlName LoginName;
        public readonly Option<TSqlWithAlterLoginOption> WithOption;
        public readonly Option<TSqlExternalProvider> ExternalProvider;

        public string CodeUnitCategory
            => "OUT OF SCOPE";

        /// <summary>
        /// The statement is named by the login it creates, so name lookups see the login name
        /// rather than a keyword.
        /// </summary>
        public ISqlName GetName()
            => this.LoginName;

        public ElementKind GetElementKind()
            => ElementKind.CreateLogin;

        [ExcludeFromCodeCoverage]
        internal TSqlCreateLoginStatement(SqlKeyword create, TSqlKeyword login, SqlName loginName, Option<TSqlWithAlterLoginOption> withOption, Option<TSqlExternalProvider> externalProvider)
            : this(MemberValidation(create, login, loginName) ? create : null, login, loginName, withOption, externalProvider, 0)
        { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword create, TSqlKeyword login, SqlName loginName)
        {
            // Members are tested in the order Create, Login, LoginName, and only the first null is
            // reported: if both login and loginName are null, the exception names "Login". The
            // Option members are structs (Copy takes them as nullable), so they cannot be null and
            // are not checked.
            string member =
                create == null ? "Create" :
                login == null ? "Login" :
                loginName == null ? "LoginName" : null;
            if (member != null)
                throw new ArgumentNullException(member, $"{nameof(TSqlCreateLoginStatement)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the arguments without any null check; Serializer.CreateObject calls this overload
        /// directly, so deserialized nodes skip validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlCreateLoginStatement(SqlKeyword create, TSqlKeyword login, SqlName loginName, Option<TSqlWithAlterLoginOption> withOption, Option<TSqlExternalProvider> externalProvider, int __filler) //int parameter prevents infinite recursion since public constructor is delegating to this one
            : base(0)
        {
            // Reading the static InitToken makes sure its initializer, which reads
            // TSqlLanguageServices.InitToken, has run before any instance exists; the discard
            // keeps the read while ignoring the value.
            _ = InitToken;
            this.Create = create;
            this.Login = login;
            this.LoginName = loginName;
            this.WithOption = withOption;
            this.ExternalProvider = externalProvider;
        }

        /// <summary>
        /// Same validation step as the location-free constructor, with the source location passed
        /// on to the protected overload, which takes the ref parameter first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlCreateLoginStatement(SqlKeyword create, TSqlKeyword login, SqlName loginName, Option<TSqlWithAlterLoginOption> withOption, Option<TSqlExternalProvider> externalProvider, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(create, login, loginName) ? create : null, login, loginName, withOption, externalProvider)
        { }

        [ExcludeFromCodeCoverage]
        protected TSqlCreateLoginStatement(ref LocationInfo locationInfo, SqlKeyword create, TSqlKeyword login, SqlName loginName, Option<TSqlWithAlterLoginOption> withOption, Option<TSqlExternalProvider> externalProvider)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Create = create;
            this.Login = login;
            this.LoginName = loginName;
            this.WithOption = withOption;
            this.ExternalProvider = externalProvider;
        }
        /// <summary>
        /// Creates a node whose error flag is set by the caller; all five members stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlCreateLoginStatement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Used by NodeFactory to build an error node from raw atom text; all five members stay
        /// unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlCreateLoginStatement(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Used by NodeFactory for an error node at a location; isError is always true and all five
        /// members stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlCreateLoginStatement(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlCreateLoginStatement(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        public const string NodeName = "CreateLoginStatement";

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.CreateLoginStatement;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indices 0 to 4 follow the field order and match SlotCount of 5, so index 5 or a
            // negative index throws. Option slots fill through the Option's own Fill method.
            switch (index)
            {
                case 0: return slot.Fill(Create);
                case 1: return slot.Fill(Login);
                case 2: return slot.Fill(LoginName);
                case 3: return WithOption.Fill(ref slot);
                case 4: return ExternalProvider.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlCreateLoginStatement, Builder>
        {
            protected override TSqlCreateLoginStatement CreateErrorNode(ref LocationInfo location)
                => new TSqlCreateLoginStatement(ref location);

            protected override TSqlCreateLoginStatement CreateErrorNode(Sequence<PlainAtom> text)
                => new TSqlCreateLoginStatement(text);

            public override Builder CreateBuilder(TSqlCreateLoginStatement node)
                => new Builder(node);
        }

        /// <summary>
        /// Created on the first read of Factory and then reused; it supplies error nodes and
        /// builders for this type.
        /// </summary>
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlCreateLoginStatement, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public TSqlCreateLoginStatement Copy(SqlName loginName = null, Option<TSqlWithAlterLoginOption>? withOption = null, Option<TSqlExternalProvider>? externalProvider = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = TSqlEmit.Instance.CreateCreateLoginStatement(Create, Login, loginName ?? LoginName, withOption ?? WithOption, externalProvider ?? ExternalProvider);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => TSqlEmit.Instance.CreateCreateLoginStatement(ctx.Apply(Create), ctx.Apply(Login), ctx.Apply(LoginName), ctx.Apply(WithOption), ctx.Apply(ExternalProvider));

       [ExcludeFromCodeCoverage]
        public override LanguageServices Services
            => TSqlLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlCreateLoginStatement>
        {
            public override long Key
                => uniqueKey;

            /// <summary>
            /// Writes must stay in the same order as the reads in CreateObject; changing one
            /// without the other breaks the round trip.
            /// </summary>
            protected override void WriteChildren(TSqlCreateLoginStatement node, SerializerContext ctx)
            {
                ctx.Write(node.Create);
                ctx.Write(node.Login);
                ctx.Write(node.LoginName);
                node.WithOption.Serialize(ctx);
                node.ExternalProvider.Serialize(ctx);
            }

            /// <summary>
            /// Uses the constructor with the extra int, so deserialized members are not checked for
            /// null.
            /// </summary>
            protected override TSqlCreateLoginStatement CreateObject(SerializerContext ctx)
                => new TSqlCreateLoginStatement((SqlKeyword)ctx.Read(), (TSqlKeyword)ctx.Read(), (SqlName)ctx.Read(), Option<TSqlWithAlterLoginOption>.Read(ctx), Option<TSqlExternalProvider>.Read(ctx), 0);
        }

        /// <summary>
        /// Returned by Serializer.Key to identify this node type.
        /// </summary>
        const long uniqueKey = 639276723842143280L;

        private readonly static Nil InitToken = TSqlLanguageServices.InitToken;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlCreateLoginStatement>
        {
            /// <summary>
            /// Copies LoginName from the origin, and each optional clause only when it is present;
            /// Create and Login are not held by the builder.
            /// </summary>
            public Builder(TSqlCreateLoginStatement origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.loginName.Value = origin.LoginName;
                    if (origin.WithOption.HasValue)
                    {
                        this.withOption.Value = origin.WithOption.Value;
                    }
                    if (origin.ExternalProvider.HasValue)
                    {
                        this.externalProvider.Value = origin.ExternalProvider.Value;
                    }
                }
            }

            public override int TypeId => TSqlConstants.CreateLoginStatement;

            private blg.BaseBuilder.Member<SqlName> loginName;

            public SqlName LoginName
            {
                get => this.loginName.Value;
                // Null is rejected here, so the login name cannot be cleared through the builder,
                // while WithOption and ExternalProvider accept null.
                set => this.loginName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "LoginName value can't be null."), this);
            }

            public TBuilder GetLoginNameBuilder<TNode, TBuilder>(blg.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : blg.BaseBuilder, blg.IAstBuilder<TNode>
                    => ((blg.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.loginName);

            public void SetLoginNameBuilder<TNode>(blg.IAstBuilder<TNode> builder)
                where TNode : SqlName
                    => this.loginName.SetBuilder(builder, this);

            /// <summary>
            /// The static lambda returns a ref to the field, so the proxy can read and write the
            /// member without capturing this builder.
            /// </summary>
            public blg.MemberProxy<SqlName> GetLoginNameSlot()
                => CreateMemberProxy(this, static builder => ref builder.loginName);

            private blg.BaseBuilder.Member<TSqlWithAlterLoginOption> withOption;

            public TSqlWithAlterLoginOption WithOption
            {
                get => this.withOption.Value;
                set => this.withOption.SetValue(value, this);
            }

            public TBuilder GetWithOptionBuilder<TNode, TBuilder>(blg.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlWithAlterLoginOption
                where TBuilder : blg.BaseBuilder, blg.IAstBuilder<TNode>
                    => ((blg.BaseBuilder.IBaseBuilder)this).GetBuilder<TSqlWithAlterLoginOption, TNode, TBuilder>(factory, ref this.withOption);

            /// <summary>
            /// Convenience overload that uses TSqlWithAlterLoginOption's own factory to create the
            /// sub-builder.
            /// </summary>
            public TSqlWithAlterLoginOption.Builder
                GetWithOptionBuilder()
                    => this.GetWithOptionBuilder<TSqlWithAlterLoginOption, TSqlWithAlterLoginOption.Builder>(TSqlWithAlterLoginOption.Factory);

            public void SetWithOptionBuilder<TNode>(blg.IAstBuilder<TNode> builder)
                where TNode : TSqlWithAlterLoginOption
                    => this.withOption.SetBuilder(builder, this);

            public blg.MemberProxy<TSqlWithAlterLoginOption> GetWithOptionSlot()
                => CreateMemberProxy(this, static builder => ref builder.withOption);

            private blg.BaseBuilder.Member<TSqlExternalProvider> externalProvider;

            public TSqlExternalProvider ExternalProvider
            {
                get => this.externalProvider.Value;
                set => this.externalProvider.SetValue(value, this);
            }

            public TBuilder GetExternalProviderBuilder<TNode, TBuilder>(blg.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlExternalProvider
                where TBuilder : blg.BaseBuilder, blg.IAstBuilder<TNode>
                    => ((blg.BaseBuilder.IBaseBuilder)this).GetBuilder<TSqlExternalProvider, TNode, TBuilder>(factory, ref this.externalProvider);

            public void SetExternalProviderBuilder<TNode>(blg.IAstBuilder<TNode> builder)
                where TNode : TSqlExternalProvider
                    => this.externalProvider.SetBuilder(builder, this);

            public blg.MemberProxy<TSqlExternalProvider> GetExternalProviderSlot()
                => CreateMemberProxy(this, static builder => ref builder.externalProvider);

            /// <summary>
            /// For an optional clause, a sub-builder set on the member takes priority: its Build
            /// result is used, and the stored value is used only when there is no sub-builder.
            /// </summary>
            protected override TSqlCreateLoginStatement BuildImpl()
            {
                // With an origin, the result is a tracked Copy that keeps the origin's keywords.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.loginName.GetValue(), Option.New(((IBuilder<TSqlWithAlterLoginOption>)this.withOption.Builder)?.Build() ?? this.withOption.Value), Option.New(((IBuilder<TSqlExternalProvider>)this.externalProvider.Builder)?.Build() ?? this.externalProvider.Value), this.CopyTrackerToken);
                }
                // Without an origin, a missing required member surfaces as ArgumentNullException,
                // which is turned into the builder's missing-member exception; for example, this
                // happens when LoginName was never set.
                try
                {
                    // The builder's comments are passed through to the new node.
                    return TSqlEmit.Instance.CreateLoginStatement(this.loginName.GetValue(), (((IBuilder<TSqlWithAlterLoginOption>)this.withOption.Builder)?.Build() ?? this.withOption.Value), (((IBuilder<TSqlExternalProvider>)this.externalProvider.Builder)?.Build() ?? this.externalProvider.Value), this.Comments);
                }
                catch (ArgumentNullException e) { throw this.GetMissingMemberException(e); }
            }
        }

    }
}
#pragma warning restore
