// =============================================================================
// Zenletia.GLL.TSQL
//
// ExecuteStringBody
//   : Lpar Argument+ Rpar Aas? (Login | User)? ExecuteOptions*
// =============================================================================

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;


namespace Miberia.Transact.Sql.Ast
{
    public class TSqlExecuteStringBody
        : SqlExecuteBody
        , ISqlDynamicSqlPart
    {
        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// Holds the parenthesized items; the code below handles an empty sequence even though the
        /// grammar requires one or more.
        /// </summary>
        public readonly Sequence<TSqlExecuteArg> Argument;
        public readonly SqlPunctuator Rpar;
        /// <summary>
        /// Aas and LoginOrUser are Option wrappers that MemberValidation never checks; an absent
        /// keyword or clause is an empty Option.
        /// </summary>
        public readonly Option<SqlKeyword> Aas;
        public readonly Option<TSqlKeywordEqualsExpr> LoginOrUser;

        public const string NodeName = "ExecuteStringBody";

        static readonly Nil InitToken;
        static NodeFactory factory;
        /// <summary>
        /// Returned as the nested Serializer's Key, the value that identifies this node type among
        /// the exported serializer delegates.
        /// </summary>
        const long uniqueKey = 639276723842294939L;

        static TSqlExecuteStringBody()
        {
            // Reading TSqlLanguageServices.InitToken here triggers that type's static
            // initialization. Because the static constructor runs before the first instance
            // constructor, that initialization has happened before any node of this type exists.
            InitToken = TSqlLanguageServices.InitToken;
        }

        /// <summary>
        /// Only the first argument is treated as the dynamic SQL text. With arguments [a, b] this
        /// returns a.GetExpr(); with an empty sequence it returns null rather than throwing.
        /// </summary>
        ISqlDynamicSqlExpr ISqlDynamicSqlPart.GetDynamicSqlExpression()
            => Argument.Count > 0 ? Argument[0].GetExpr() : null;

        /// <summary>
        /// This form carries no parameter bindings, so callers get an empty sequence, never null.
        /// </summary>
        IEnumerable<DynamicSqlParameterBinding> ISqlDynamicSqlPart.GetParameterBindings()
            => Array.Empty<DynamicSqlParameterBinding>();

        #region Constructor
        /// <summary>
        /// MemberValidation runs inside the chained call, so a null required member throws before
        /// any field is assigned. Its true result just lets lpar pass through unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlExecuteStringBody(SqlPunctuator lpar, Sequence<TSqlExecuteArg> argument, SqlPunctuator rpar, Option<SqlKeyword> aas, Option<TSqlKeywordEqualsExpr> loginOrUser, Sequence<SqlExecuteBodyOption> executeOptions)
        : this(MemberValidation(lpar, argument, rpar, executeOptions) ? lpar : default, argument, rpar, aas, loginOrUser, executeOptions, 0) { }

        /// <summary>
        /// Checks the required members in declaration order and reports only the first null one;
        /// with both argument and rpar null, the exception names Argument. It throws instead of
        /// returning false, so its bool result is always true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlPunctuator lpar, Sequence<TSqlExecuteArg> argument, SqlPunctuator rpar, Sequence<SqlExecuteBodyOption> executeOptions)
        {
            var message =
                lpar == null ? nameof(Lpar) :
                argument == null ? nameof(Argument) :
                rpar == null ? nameof(Rpar) :
                executeOptions == null ? nameof(ExecuteOptions) : null;
            return message != null ? throw new ArgumentNullException(message, $"{nameof(TSqlExecuteStringBody)} must not contain null members.") : true;
        }

        /// <summary>
        /// Unvalidated path: the trailing filler int only sets this overload apart from the
        /// validating one. The Serializer uses it to rebuild nodes from stored data without null
        /// checks.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlExecuteStringBody(SqlPunctuator lpar, Sequence<TSqlExecuteArg> argument, SqlPunctuator rpar, Option<SqlKeyword> aas, Option<TSqlKeywordEqualsExpr> loginOrUser, Sequence<SqlExecuteBodyOption> executeOptions, int __filler)
            : base(executeOptions, 0)
        {
            _ = InitToken;
            this.Lpar = lpar;
            this.Argument = argument;
            this.Rpar = rpar;
            this.Aas = aas;
            this.LoginOrUser = loginOrUser;
        }

        /// <summary>
        /// Same validation as the first constructor, but the source location is passed to the base
        /// instead of the default.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlExecuteStringBody(SqlPunctuator lpar, Sequence<TSqlExecuteArg> argument, SqlPunctuator rpar, Option<SqlKeyword> aas, Option<TSqlKeywordEqualsExpr> loginOrUser, Sequence<SqlExecuteBodyOption> executeOptions, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lpar, argument, rpar, executeOptions) ? lpar : default, argument, rpar, aas, loginOrUser, executeOptions) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlExecuteStringBody(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<TSqlExecuteArg> argument, SqlPunctuator rpar, Option<SqlKeyword> aas, Option<TSqlKeywordEqualsExpr> loginOrUser, Sequence<SqlExecuteBodyOption> executeOptions)
            : base(ref locationInfo, executeOptions)
        {
            _ = InitToken;
            this.Lpar = lpar;
            this.Argument = argument;
            this.Rpar = rpar;
            this.Aas = aas;
            this.LoginOrUser = loginOrUser;
        }

        /// <summary>
        /// Error-node constructor: Lpar, Argument, Rpar, Aas and LoginOrUser are left unassigned,
        /// so code reading an error node must not assume the grammar's required parts exist.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlExecuteStringBody(ref LocationInfo locationInfo, bool  isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary> An error node constructor used for collecting erroneous tokens. </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlExecuteStringBody(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary> An error node constructor used for collecting errors. </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlExecuteStringBody(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Wraps a single plain atom; this node's own members are left unassigned here too.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlExecuteStringBody(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        #endregion

        /// <summary>
        /// Must equal Builder.TypeId below; both read TSqlConstants.ExecuteStringBody.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.ExecuteStringBody; } }

        /// <summary>
        /// Exposes children in grammar order: 0 Lpar, 1 Argument, 2 Rpar, 3 Aas, 4 LoginOrUser, 5
        /// ExecuteOptions. Any other index, negative or 6 and above, throws ArgumentException. This
        /// order must stay in step with SlotCount, WriteChildren and Replace.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Lpar);
                case 1: return this.Argument.Fill(ref slot);
                case 2: return slot.Fill(this.Rpar);
                case 3: return this.Aas.Fill(ref slot);
                case 4: return this.LoginOrUser.Fill(ref slot);
                case 5: return this.ExecuteOptions.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must match the number of cases in GetSlot; a larger value would make slot walkers hit
        /// the ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 6; } }

        /// <summary>
        /// Created on first access, then cached in the static factory field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TSqlExecuteStringBody, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Supplies error nodes through the location and token-text error constructors, and
        /// builders seeded from an existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TSqlExecuteStringBody, Builder>
        {
            protected override TSqlExecuteStringBody CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlExecuteStringBody(ref location);
            }

            protected override TSqlExecuteStringBody CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlExecuteStringBody(text);
            }

            public override Builder CreateBuilder(TSqlExecuteStringBody node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate through MEF composition, so it is found by export
        /// rather than referenced directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlExecuteStringBody>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the six children in slot order; CreateObject reads them back in exactly this
            /// order, so both must change together.
            /// </summary>
            protected override void WriteChildren(TSqlExecuteStringBody node, SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                node.Argument.Serialize(ctx);
                ctx.Write(node.Rpar);
                node.Aas.Serialize(ctx);
                node.LoginOrUser.Serialize(ctx);
                node.ExecuteOptions.Serialize(ctx);
            }

            protected override TSqlExecuteStringBody CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so stored data is not re-validated for null
                // members.
                return new TSqlExecuteStringBody((SqlPunctuator)ctx.Read(), Sequence<TSqlExecuteArg>.Read(ctx), (SqlPunctuator)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<TSqlKeywordEqualsExpr>.Read(ctx), Sequence<SqlExecuteBodyOption>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Mutable counterpart used to edit a node: it starts from an origin node or from nothing
        /// and produces a new node in BuildImpl.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlExecuteStringBody>
        {
            Sequence<TSqlExecuteArg> argument;
            /// <summary>
            /// Tri-state: true adds AS, false removes it, and null keeps whatever the origin had,
            /// as Copy interprets it.
            /// </summary>
            bool ? aas;
            BaseBuilder.Member<TSqlKeywordEqualsExpr> loginOrUser;
            Sequence<SqlExecuteBodyOption> executeOptions;

            public Builder(TSqlExecuteStringBody origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.argument = origin.Argument;
                    // Only a present AS is recorded, as true. An origin without it leaves aas null
                    // rather than false, which Copy treats as keep-as-is, giving the same empty
                    // result.
                    if (origin.Aas.HasValue) this.aas = origin.Aas.HasValue;
                    if (origin.LoginOrUser.HasValue) this.loginOrUser.Value = origin.LoginOrUser.Value;
                    this.executeOptions = origin.ExecuteOptions;
                }
            }

            public override int TypeId { get { return TSqlConstants.ExecuteStringBody; } }

            SequenceBuilder<TSqlExecuteArg> argumentBuilder;

            /// <summary>
            /// Created lazily from the current argument sequence; once it exists, BuildImpl builds
            /// from it and ignores the plain field.
            /// </summary>
            public SequenceBuilder<TSqlExecuteArg> ArgumentBuilder
            {
                get { return this.argumentBuilder ?? (this.argumentBuilder = this.CreateSequenceBuilder(this.argument)); }
            }

            public Sequence<TSqlExecuteArg> Argument
            {
                get { return this.argument; }
                set
                {
                    // Dropping the cached builder makes BuildImpl use this new sequence instead of
                    // a stale builder's contents.
                    this.argument = value;
                    this.SetModified();
                    this.argumentBuilder = null;
                }
            }

            public bool ? Aas
            {
                get { return this.aas; }
                set { this.aas = value; this.SetModified(); }
            }

            /// <summary>
            /// The value may be a plain node or come from a nested builder; BuildImpl prefers the
            /// nested builder when one is set.
            /// </summary>
            public TSqlKeywordEqualsExpr LoginOrUser
            {
                get { return this.loginOrUser.Value; }
                set { this.loginOrUser.SetValue(value, this); }
            }

            public TBuilder GetLoginOrUserBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TSqlKeywordEqualsExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.loginOrUser);
            }

            public void SetLoginOrUserBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : TSqlKeywordEqualsExpr
            {
                this.loginOrUser.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a proxy bound to the loginOrUser field by reference, so writes through it
            /// land in this builder's field.
            /// </summary>
            public MemberProxy<TSqlKeywordEqualsExpr> GetLoginOrUserSlot()
            {
                return CreateMemberProxy<Builder, TSqlKeywordEqualsExpr>(this, (Builder builder) => ref builder.loginOrUser);
            }

            SequenceBuilder<SqlExecuteBodyOption> executeOptionsBuilder;

            public SequenceBuilder<SqlExecuteBodyOption> ExecuteOptionsBuilder
            {
                get { return this.executeOptionsBuilder ?? (this.executeOptionsBuilder = this.CreateSequenceBuilder(this.executeOptions)); }
            }

            public Sequence<SqlExecuteBodyOption> ExecuteOptions
            {
                get { return this.executeOptions; }
                set
                {
                    this.executeOptions = value;
                    this.SetModified();
                    this.executeOptionsBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, edits are applied through Copy, which keeps the origin's
            /// parentheses. Without one, a fresh node is emitted carrying the builder's comments.
            /// In both cases a pending sub-builder is built first and takes precedence over the
            /// stored value.
            /// </summary>
            protected override TSqlExecuteStringBody BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        argument: this.argumentBuilder?.Build() ?? this.argument,
                        aas: this.aas,
                        loginOrUser: Option.New(this.loginOrUser.Builder?.Build() ?? this.loginOrUser.Value),
                        executeOptions: this.executeOptionsBuilder?.Build() ?? this.executeOptions,
                        trackerTokenSource: this.CopyTrackerToken);
                }
                try
                {
                    return TSqlEmit.Instance.ExecuteStringBody(
                        argument: this.argumentBuilder?.Build() ?? this.argument,
                        aas: this.aas,
                        loginOrUser: this.loginOrUser.Builder?.Build() ?? this.loginOrUser.Value,
                        executeOptions: this.executeOptionsBuilder?.Build() ?? this.executeOptions,
                        comments: this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A missing required member surfaces as the builder's own exception, built
                    // from the ArgumentNullException.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }

        #region Copy
        /// <summary>
        /// Base-class hook for changing only the execute options; every other member is carried
        /// over unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override SqlExecuteBody CopyExecuteBody(Sequence<SqlExecuteBodyOption> executeOptions, ICopyTrackerTokenSource trackerTokenSource)
            => Copy(executeOptions: executeOptions, trackerTokenSource: trackerTokenSource);

        /// <summary> Produces an incremental change to this node. </summary>
        /// <returns> A new <see cref="TSqlExecuteStringBody"/> node or this instance if no changes were made. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlExecuteStringBody Copy(Sequence<TSqlExecuteArg> argument = null, bool ? aas = null, Option<TSqlKeywordEqualsExpr>? loginOrUser = null, Sequence<SqlExecuteBodyOption> executeOptions = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Null parameters keep the current value. aas is tri-state: true gives the Aas
            // keyword, false gives an empty Option, and null keeps this.Aas. loginOrUser is a
            // nullable Option, so passing an empty Option removes the clause while passing null
            // keeps it. For example, Copy(aas: false) on a node written with AS yields the same
            // node without AS.
            var newNode = TSqlEmit.Instance.CreateExecuteStringBody(
                this.Lpar,
                argument ?? this.Argument,
                this.Rpar,
                aas.HasValue ? aas.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Aas : Option.Empty : this.Aas,
                loginOrUser.HasValue ? loginOrUser.Value : this.LoginOrUser,
                executeOptions ?? this.ExecuteOptions);
            // Records the copy relation against the given token source, which may be null.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        #endregion

        #region Replace
        /// <summary>
        /// Runs the replacer over every child in slot order and rebuilds through the emitter, so
        /// Lpar and Rpar can change here, unlike in Copy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            TSqlEmit.Instance.CreateExecuteStringBody(
                ctx.Apply(this.Lpar),
                ctx.Apply(this.Argument),
                ctx.Apply(this.Rpar),
                ctx.Apply(this.Aas),
                ctx.Apply(this.LoginOrUser),
                ctx.Apply(this.ExecuteOptions));
        #endregion

        #region Services
        /// <summary> Gets an object that provides loader, emitter and visitor services to this AST node. </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }
        #endregion
    }
}
