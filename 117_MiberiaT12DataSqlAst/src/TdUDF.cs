/*
 * Represents a function call expression paired with a returns clause, where the clause may be
 * either of two clause types held in a Choice value. Internal constructors reject a null function
 * or a choice with no value, while protected constructors skip the check and also produce error
 * nodes. Slot access, serialization and Replace treat the node as two children in a fixed order,
 * with the Choice handling its own slot filling and serialization. The nested Builder edits the
 * function through a member slot and the returns clause either directly or through a lazily
 * created choice builder, then builds through Copy or TdEmit.
 */
using System.CodeDom.Compiler;

namespace Miberia.T12Data.Sql.Ast
{
    using Tools;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Miberia.AnsiSql.AST;

    public class TdUDF : SqlExpr, IT12DataAst
    {
        public readonly SqlFunctionExpr Function;
        /// <summary>
        /// Choice value holding one of two clause types; an empty choice has a null Value.
        /// </summary>
        public readonly Choice<TdReturnsStyleClause, SqlReturnsClause> Returns;

        public const string NodeName = "UDF";
        private static readonly Nil InitToken;
        /// <summary>
        /// Key the nested Serializer reports for this node type.
        /// </summary>
        private const long uniqueKey = 639276723623646716L;

        protected override Precedence Precedence => Precedence.Primary;

        /// <summary>
        /// Validation runs in the chained constructor's argument list, so bad input throws before
        /// any base construction; on success function passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdUDF(
            SqlFunctionExpr function,
            Choice<TdReturnsStyleClause, SqlReturnsClause> returns
        )
            : this((MemberValidation(function, returns) ? function : null), returns, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlFunctionExpr function,
            Choice<TdReturnsStyleClause, SqlReturnsClause> returns
        ) {
            // A null function is reported first; only then is an empty returns choice reported.
            var missingMember = function == null 
                ? "Function"
                : (returns.Value == null 
                    ? "Returns"
                    : null);
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "TdUDF must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The __filler argument only separates this unchecked constructor from the validating
        /// overload; the Serializer reaches it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdUDF(
            SqlFunctionExpr function,
            Choice<TdReturnsStyleClause, SqlReturnsClause> returns,
            int __filler
        )
            : base(0)
        {
            _ = InitToken;
            this.Function = function;
            this.Returns = returns;
        }

        [ExcludeFromCodeCoverage]
        internal TdUDF(
            SqlFunctionExpr function,
            Choice<TdReturnsStyleClause, SqlReturnsClause> returns,
            ref LocationInfo locationInfo
        )
            : this(ref locationInfo, (MemberValidation(function, returns) ? function : null), returns)
        { }

        /// <summary>
        /// Non-error node with location data; the validating overload above is the checked way in.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdUDF(
            ref LocationInfo locationInfo,
            SqlFunctionExpr function,
            Choice<TdReturnsStyleClause, SqlReturnsClause> returns
        )
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Function = function;
            this.Returns = returns;
        }

        /// <summary>
        /// Error node whose flag is chosen by the caller; Function stays null and Returns stays
        /// default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdUDF(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdUDF(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdUDF(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdUDF(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.UDF;

        /// <summary>
        /// Slot 1 is filled by the Choice itself, which depends on which alternative it holds;
        /// indexes other than 0 and 1 throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Function);
                case 1:
                    return this.Returns.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Provides error nodes and builders for the generic Factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdUDF, Builder>
        {
            protected override TdUDF CreateErrorNode(ref LocationInfo location)
            {
                return new TdUDF(ref location);
            }

            protected override TdUDF CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdUDF(text);
            }

            public override Builder CreateBuilder(TdUDF node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdUDF, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdUDF>
        {
            public override long Key => TdUDF.uniqueKey;
    
            /// <summary>
            /// The Choice serializes itself after the function, and CreateObject reads in the same
            /// order with Choice.Read.
            /// </summary>
            protected override void WriteChildren(TdUDF node, SerializerContext ctx)
            {
                ctx.Write(node.Function);
                node.Returns.Serialize(ctx);
            }
    
            protected override TdUDF CreateObject(SerializerContext ctx)
            {
                return new TdUDF(
                    (SqlFunctionExpr)ctx.Read(),
                    Choice<TdReturnsStyleClause, SqlReturnsClause>.Read(ctx),
                    __filler: 0
                );
            }
        }

        /// <summary>
        /// A null function or a default Choice (Kind 0) means keep the current value; for example
        /// Copy(function: f) keeps this.Returns. TrackCopy links the new node to this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdUDF Copy(SqlFunctionExpr function = null, Choice<TdReturnsStyleClause, SqlReturnsClause> returns = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var replacement = TdEmit.Instance.CreateUDF(
                function ?? this.Function,
                (returns.Kind == 0 
                    ? this.Returns
                    : returns)
            );
            this.TrackCopy(replacement, trackerTokenSource);
            return replacement;
        }

        /// <summary>
        /// Both the function and the whole Choice pass through ctx.Apply before rebuilding.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateUDF(
                ctx.Apply(this.Function),
                ctx.Apply(this.Returns)
            );
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;

        static TdUDF()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdUDF>
        {
            private Member<SqlFunctionExpr> function;
            /// <summary>
            /// Holds the chosen clause directly; returnsBuilder, when present, takes precedence at
            /// build time.
            /// </summary>
            private Choice<TdReturnsStyleClause, SqlReturnsClause> returns;
            private ChoiceBuilder<TdReturnsStyleClause, SqlReturnsClause> returnsBuilder;

            /// <summary>
            /// The origin's Returns is stored as is, without creating a choice builder.
            /// </summary>
            public Builder(TdUDF origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.function.Value = origin.Function;
                    this.returns = origin.Returns;
                }
            }

            public override int TypeId => TdConstants.UDF;

            public SqlFunctionExpr Function
            {
                get => this.function.Value;
                set => this.function.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Function value can't be null."), this);
            }

            public TBuilder GetFunctionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlFunctionExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                =>this.GetBuilder(factory, ref this.function);

            /// <summary>
            /// Shorthand that uses SqlFunctionExpr's own factory for the nested builder.
            /// </summary>
            public SqlFunctionExpr.Builder GetFunctionBuilder()
                => GetFunctionBuilder(SqlFunctionExpr.Factory);

            public void SetFunctionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlFunctionExpr
                => this.function.SetBuilder(builder, this);

            public MemberProxy<SqlFunctionExpr> GetFunctionSlot()
                => CreateMemberProxy(this, static builder => ref builder.function);

            /// <summary>
            /// Created on first access from the current returns value; later edits go through this
            /// builder until Returns is assigned again.
            /// </summary>
            public ChoiceBuilder<TdReturnsStyleClause, SqlReturnsClause> ReturnsBuilder
                => this.returnsBuilder ?? (this.returnsBuilder = this.CreateChoiceBuilder<TdReturnsStyleClause, SqlReturnsClause>(this.returns));

            public Choice<TdReturnsStyleClause, SqlReturnsClause> Returns
            {
                get => this.returns;
                // An empty choice is accepted only when there is an origin, in which case Copy
                // keeps the origin's clause if the choice's Kind is 0. Assigning discards any
                // choice builder so the new value is not overwritten at build time.
                set
                {
                    if (this.Origin == null && value.Value == null)
                    {
                        throw new ArgumentNullException(nameof(value), "Returns value can't be null.");
                    }
                    this.returns = value;
                    this.SetModified();
                    this.returnsBuilder = null;
                }
            }

            /// <summary>
            /// If a choice builder exists, its result is built, stored back into returns and used;
            /// otherwise the stored choice is used. With an origin the node is made by Copy;
            /// without one TdEmit.UDF creates it and an ArgumentNullException for an unset member
            /// is rethrown through GetMissingMemberException.
            /// </summary>
            protected override TdUDF BuildImpl()
            {
                 if (this.Origin != null)
                {
                    var origin = this.Origin;
                    var __function = this.function.GetValue();
                    var __returns = (this.returnsBuilder != null
                            ? this.returns = this.returnsBuilder.Build()
                            : this.returns);
                    return origin.Copy(
                        __function,
                        __returns, 
                        this.CopyTrackerToken
                    );
                }
                else
                {
                    try
                    {
                        return TdEmit.Instance.UDF(
                            this.function.GetValue(),
                            (this.returnsBuilder != null
                                ? this.returns = this.returnsBuilder.Build()
                                : this.returns)
                        );
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw this.GetMissingMemberException(ex);
                    }
                }
                
            }
        }
    }
}
