/*
 * Represents a parsed TRY_CAST-style expression as an immutable syntax node with six children: a
 * leading keyword, parentheses, the operand expression, an AS keyword and the target data type.
 * Internal constructors reject null children, while protected ones skip that check and also build
 * error nodes from a location or raw text. GetSlot, the Serializer and Replace all visit the
 * children in the same fixed order. Copy and the nested Builder create changed nodes through
 * TdEmit, reusing this node's tokens and letting callers swap only the operand and the data type.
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

    public class TdTryCast : SqlExpr, IT12DataAst
    {
        /// <summary>
        /// These readonly fields are set only by constructors; the error-node constructors leave
        /// all six null.
        /// </summary>
        public readonly TdKeyword TryCast;
        public readonly SqlPunctuator Lpar;
        public readonly SqlExpr Instring;
        public readonly SqlKeyword Aas;
        public readonly SqlDataType Type;
        public readonly SqlPunctuator Rpar;

        public const string NodeName = "TryCast";
        private static readonly Nil InitToken;
        /// <summary>
        /// Key reported by the nested Serializer to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723623645653L;

        protected override Precedence Precedence => Precedence.Primary;

        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so it executes before the
        /// chained constructor and the base constructor; it either throws or returns true, which
        /// passes tryCast through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdTryCast(
            TdKeyword tryCast,
            SqlPunctuator lpar,
            SqlExpr instring,
            SqlKeyword aas,
            SqlDataType type,
            SqlPunctuator rpar
        )
            : this((MemberValidation(tryCast, lpar, instring, aas, type, rpar) ? tryCast : null), lpar, instring, aas, type, rpar, 0)
        { }

        /// <summary>
        /// Checks the members in declared order and reports only the first null one; for example,
        /// if lpar and type are both null the exception names "Lpar", and a null tryCast is
        /// reported under NodeName.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            TdKeyword tryCast,
            SqlPunctuator lpar,
            SqlExpr instring,
            SqlKeyword aas,
            SqlDataType type,
            SqlPunctuator rpar
        ) {
            var missingMember = tryCast == null 
                ? TdTryCast.NodeName
                : (lpar == null 
                    ? "Lpar"
                    : (instring == null 
                        ? "Instring"
                        : (aas == null 
                            ? "Aas"
                            : (type == null 
                                ? "Type"
                                : (rpar == null 
                                    ? "Rpar"
                                    : null
                                    )))));
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "TdTryCast must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused __filler argument only gives this constructor a signature distinct from the
        /// validating one; it performs no null checks and is the path the Serializer uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdTryCast(
            TdKeyword tryCast,
            SqlPunctuator lpar,
            SqlExpr instring,
            SqlKeyword aas,
            SqlDataType type,
            SqlPunctuator rpar,
            int __filler
        )
            : base(0)
        {
            _ = InitToken;
            this.TryCast = tryCast;
            this.Lpar = lpar;
            this.Instring = instring;
            this.Aas = aas;
            this.Type = type;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Same validate-then-chain pattern as the first constructor, but keeps source location
        /// data for the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdTryCast(
            TdKeyword tryCast,
            SqlPunctuator lpar,
            SqlExpr instring,
            SqlKeyword aas,
            SqlDataType type,
            SqlPunctuator rpar,
            ref LocationInfo locationInfo
        )
            : this(ref locationInfo, (MemberValidation(tryCast, lpar, instring, aas, type, rpar) ? tryCast : null), lpar, instring, aas, type, rpar)
        { }

        /// <summary>
        /// Passing false to the base marks the node as a normal, non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdTryCast(
            ref LocationInfo locationInfo,
            TdKeyword tryCast,
            SqlPunctuator lpar,
            SqlExpr instring,
            SqlKeyword aas,
            SqlDataType type,
            SqlPunctuator rpar
        )
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.TryCast = tryCast;
            this.Lpar = lpar;
            this.Instring = instring;
            this.Aas = aas;
            this.Type = type;
            this.Rpar = rpar;
        }

        /// <summary>
        /// The caller chooses the error flag; all child fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdTryCast(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds an error node from raw text; NodeFactory uses this when it cannot form a proper
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdTryCast(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node known only by its location: the base receives isError true and the children
        /// stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdTryCast(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdTryCast(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.TryCast;

        /// <summary>
        /// Slot indexes follow the field order 0 to 5 and must agree with SlotCount; any other
        /// index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.TryCast);
                case 1:
                    return slot.Fill(this.Lpar);
                case 2:
                    return slot.Fill(this.Instring);
                case 3:
                    return slot.Fill(this.Aas);
                case 4:
                    return slot.Fill(this.Type);
                case 5:
                    return slot.Fill(this.Rpar);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 6;

        /// <summary>
        /// Supplies the generic factory with the two error-node constructors and with builders
        /// seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdTryCast, Builder>
        {
            protected override TdTryCast CreateErrorNode(ref LocationInfo location)
            {
                return new TdTryCast(ref location);
            }

            protected override TdTryCast CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdTryCast(text);
            }

            public override Builder CreateBuilder(TdTryCast node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;
        /// <summary>
        /// The factory is created on first access and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdTryCast, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdTryCast>
        {
            public override long Key => TdTryCast.uniqueKey;
    
            /// <summary>
            /// Write order must match the read order in CreateObject, because it reads the children
            /// back positionally and casts each to its field type.
            /// </summary>
            protected override void WriteChildren(TdTryCast node, SerializerContext ctx)
            {
                ctx.Write(node.TryCast);
                ctx.Write(node.Lpar);
                ctx.Write(node.Instring);
                ctx.Write(node.Aas);
                ctx.Write(node.Type);
                ctx.Write(node.Rpar);
            }
    
            /// <summary>
            /// Uses the __filler constructor, so deserialized children are not null-checked.
            /// </summary>
            protected override TdTryCast CreateObject(SerializerContext ctx)
            {
                return new TdTryCast(
                    (TdKeyword)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    (SqlExpr)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlDataType)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    __filler: 0
                );
            }
        }

        /// <summary>
        /// Only Instring and Type can be replaced; a null argument means keep the current value, so
        /// Copy can never clear a member. For example, Copy(type: t) keeps this.Instring and all
        /// four tokens and uses t as the new Type. TrackCopy then records the new node against this
        /// one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdTryCast Copy(SqlExpr instring = null, SqlDataType type = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var replacement = TdEmit.Instance.CreateTryCast(
                this.TryCast,
                this.Lpar,
                instring ?? this.Instring,
                this.Aas,
                type ?? this.Type,
                this.Rpar
            );
            this.TrackCopy(replacement, trackerTokenSource);
            return replacement;
        }

        /// <summary>
        /// Unlike Copy, every child, tokens included, goes through ctx.Apply before the node is
        /// rebuilt.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateTryCast(
                ctx.Apply(this.TryCast),
                ctx.Apply(this.Lpar),
                ctx.Apply(this.Instring),
                ctx.Apply(this.Aas),
                ctx.Apply(this.Type),
                ctx.Apply(this.Rpar)
            );
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;

        /// <summary>
        /// Fills the field that every constructor reads.
        /// </summary>
        static TdTryCast()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// Exposes only Instring and Type; the tokens come from the origin node or are supplied by
        /// TdEmit.TryCast when there is no origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdTryCast>
        {
            private Member<SqlExpr> instring;
            private Member<SqlDataType> type;

            /// <summary>
            /// Without an origin both members start unset and must be assigned before Build.
            /// </summary>
            public Builder(TdTryCast origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.instring.Value = origin.Instring;
                    this.type.Value = origin.Type;
                }
            }

            public override int TypeId => TdConstants.TryCast;

            public SqlExpr Instring
            {
                get => this.instring.Value;
                // Null is rejected here, so a member can only be unset by never assigning it.
                set => this.instring.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Instring value can't be null."), this);
            }

            /// <summary>
            /// Returns a nested builder for the operand, created through the given factory, so it
            /// can be edited in place before this builder builds.
            /// </summary>
            public TBuilder GetInstringBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                =>this.GetBuilder(factory, ref this.instring);

            public void SetInstringBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
                => this.instring.SetBuilder(builder, this);

            /// <summary>
            /// Gives a proxy bound to the instring member through a static ref-returning lambda,
            /// avoiding a captured closure.
            /// </summary>
            public MemberProxy<SqlExpr> GetInstringSlot()
                => CreateMemberProxy(this, static builder => ref builder.instring);

            public SqlDataType Type
            {
                get => this.type.Value;
                set => this.type.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Type value can't be null."), this);
            }

            public TBuilder GetTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDataType
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                =>this.GetBuilder(factory, ref this.type);

            public void SetTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlDataType
                => this.type.SetBuilder(builder, this);

            public MemberProxy<SqlDataType> GetTypeSlot()
                => CreateMemberProxy(this, static builder => ref builder.type);

            /// <summary>
            /// With an origin, builds through Copy so the original tokens and copy tracking are
            /// kept; without one, TdEmit.TryCast creates the node with this builder's Comments, and
            /// an ArgumentNullException raised for an unset member is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            protected override TdTryCast BuildImpl()
            {
                 if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        this.instring.GetValue(), 
                        this.type.GetValue(), 
                        this.CopyTrackerToken
                    );
                }
                else
                {
                    try
                    {
                        return TdEmit.Instance.TryCast(
                            this.instring.GetValue(),
                            this.type.GetValue(),
                            this.Comments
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
