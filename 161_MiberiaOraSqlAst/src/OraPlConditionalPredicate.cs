/*
 * Holds an immutable syntax-tree node made of a required keyword followed by an optional left
 * parenthesis, literal and right parenthesis. The public constructors check the keyword for null
 * before storing the members. The serializer rebuilds nodes through an overload that skips that
 * check. Tree walkers see the four members as numbered slots. New variants come from Copy, Replace
 * or the nested Builder, and all of them create the node through OraEmit. A Builder made from an
 * existing node delegates to Copy, so only the members it changed differ from that origin.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    public class OraPlConditionalPredicate : SqlExpr, IOraAst
    {
        /// <summary>
        /// Required member: both validating constructors reject null here and name "Keyword" in the
        /// exception.
        /// </summary>
        public readonly OraInsertingDeletingUpdatingKeyword Keyword;
        /// <summary>
        /// Optional members. An empty Option means the token is absent, which Copy and the Builder
        /// express as false or null.
        /// </summary>
        public readonly Option<SqlPunctuator> Lpar;
        public readonly Option<SqlLiteral> Literal;
        public readonly Option<SqlPunctuator> Rpar;
        public const string NodeName = "PlConditionalPredicate";
        /// <summary>
        /// Set once by the static constructor from OraLanguageServices.InitToken and read by every
        /// instance constructor.
        /// </summary>
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Returned by the nested Serializer as its Key.
        /// </summary>
        private const long uniqueKey = 639276723780374073L;

        protected override Precedence Precedence => Precedence.Primary;

        [ExcludeFromCodeCoverage]
        internal OraPlConditionalPredicate(OraInsertingDeletingUpdatingKeyword keyword, Option<SqlPunctuator> lpar, Option<SqlLiteral> literal, Option<SqlPunctuator> rpar) : this(MemberValidation(keyword) ? keyword : null, lpar, literal, rpar, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraInsertingDeletingUpdatingKeyword keyword)
        {
            var __g__ = keyword == null ? "Keyword" : null;
            if (__g__ != null)
            {
                throw new System.ArgumentNullException(__g__, "OraPlConditionalPredicate must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected OraPlConditionalPredicate(OraInsertingDeletingUpdatingKeyword keyword, Option<SqlPunctuator> lpar, Option<SqlLiteral> literal, Option<SqlPunctuator> rpar, int __filler) : base(0)
        {
            _ = InitToken;
            this.Keyword = keyword;
            this.Lpar = lpar;
            this.Literal = literal;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        internal OraPlConditionalPredicate(OraInsertingDeletingUpdatingKeyword keyword, Option<SqlPunctuator> lpar, Option<SqlLiteral> literal, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keyword) ? keyword : null, lpar, literal, rpar) { }

        [ExcludeFromCodeCoverage]
        protected OraPlConditionalPredicate(ref LocationInfo locationInfo, OraInsertingDeletingUpdatingKeyword keyword, Option<SqlPunctuator> lpar, Option<SqlLiteral> literal, Option<SqlPunctuator> rpar) : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Keyword = keyword;
            this.Lpar = lpar;
            this.Literal = literal;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected OraPlConditionalPredicate(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal OraPlConditionalPredicate(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode for a location. It passes true as the base error
        /// flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlConditionalPredicate(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraPlConditionalPredicate(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.PlConditionalPredicate;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    {
                        return slot.Fill(this.Keyword);
                    }

                case 1:
                    {
                        return this.Lpar.Fill(ref slot);
                    }

                case 2:
                    {
                        return this.Literal.Fill(ref slot);
                    }

                case 3:
                    {
                        return this.Rpar.Fill(ref slot);
                    }

                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        [ExcludeFromCodeCoverage]
        public static Factory<OraPlConditionalPredicate, OraPlConditionalPredicate.Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public OraPlConditionalPredicate Copy(OraInsertingDeletingUpdatingKeyword keyword = null, bool? lpar = default, Option<SqlLiteral>? literal = default, bool? rpar = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var __r__ = OraEmit.Instance.CreatePlConditionalPredicate((object)keyword == null ? this.Keyword : keyword, lpar.HasValue ? lpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)AnsiSql.AST.Punctuator.Lpar : (Option<SqlPunctuator>)Option.Empty : this.Lpar, literal.HasValue ? literal.Value : this.Literal, rpar.HasValue ? rpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)AnsiSql.AST.Punctuator.Rpar : (Option<SqlPunctuator>)Option.Empty : this.Rpar);
            this.TrackCopy(__r__, trackerTokenSource);
            return __r__;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreatePlConditionalPredicate(ctx.Apply(this.Keyword), ctx.Apply(this.Lpar), ctx.Apply(this.Literal), ctx.Apply(this.Rpar));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;

        static OraPlConditionalPredicate()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlConditionalPredicate, OraPlConditionalPredicate.Builder>
        {
            protected override OraPlConditionalPredicate CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlConditionalPredicate(ref location);
            }

            protected override OraPlConditionalPredicate CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlConditionalPredicate(text);
            }

            public override OraPlConditionalPredicate.Builder CreateBuilder(OraPlConditionalPredicate node)
            {
                return new OraPlConditionalPredicate.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlConditionalPredicate>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(OraPlConditionalPredicate node, SerializerContext ctx)
            {
                ctx.Write<OraInsertingDeletingUpdatingKeyword>(node.Keyword);
                node.Lpar.Serialize(ctx);
                node.Literal.Serialize(ctx);
                node.Rpar.Serialize(ctx);
            }

            protected override OraPlConditionalPredicate CreateObject(SerializerContext ctx)
            {
                return new OraPlConditionalPredicate((OraInsertingDeletingUpdatingKeyword)ctx.Read(), Option<SqlPunctuator>.Read(ctx), Option<SqlLiteral>.Read(ctx), Option<SqlPunctuator>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlConditionalPredicate>
        {
            private OraInsertingDeletingUpdatingKeyword keyword;
            private bool? lpar;
            private SqlLiteral literal;
            private bool? rpar;

            /// <summary>
            /// Copying from an origin sets lpar and rpar to true only when the origin has that
            /// token. Absent tokens leave them null, which means "keep the origin's" at build time.
            /// An absent literal leaves the field null.
            /// </summary>
            public Builder(OraPlConditionalPredicate origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.keyword = origin.Keyword;
                    if (origin.Lpar.HasValue)
                    {
                        this.lpar = new Nullable<bool>(origin.Lpar.HasValue);
                    }
                    if (origin.Literal.HasValue)
                    {
                        this.literal = origin.Literal.Value;
                    }
                    if (origin.Rpar.HasValue)
                    {
                        this.rpar = new Nullable<bool>(origin.Rpar.HasValue);
                    }
                }
            }

            public override int TypeId => OraConstants.PlConditionalPredicate;


            public OraInsertingDeletingUpdatingKeyword Keyword
            {
                get
                {
                    return this.keyword;
                }
                set
                {
                    // Null is refused only for a fresh builder. With an origin, a null keyword
                    // reaches Copy as null, which keeps the origin's keyword.
                    if (this.Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "Keyword value can't be null.");
                    }
                    this.keyword = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// Null keeps the origin's value, true requests the punctuator and false removes it.
            /// </summary>
            public bool? Lpar
            {
                get
                {
                    return this.lpar;
                }
                set
                {
                    this.lpar = value;
                    this.SetModified();
                }
            }

            public SqlLiteral Literal
            {
                get
                {
                    return this.literal;
                }
                set
                {
                    this.literal = value;
                    this.SetModified();
                }
            }

            public bool? Rpar
            {
                get
                {
                    return this.rpar;
                }
                set
                {
                    this.rpar = value;
                    this.SetModified();
                }
            }

            protected override OraPlConditionalPredicate BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(keyword, lpar, new Option<SqlLiteral>?(literal), rpar, this.CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.PlConditionalPredicate(keyword, lpar, literal, rpar, this.Comments);
                }
                catch (ArgumentNullException missingMember)
                {
                    throw this.GetMissingMemberException(missingMember);
                }
            }
        }
    }
}
