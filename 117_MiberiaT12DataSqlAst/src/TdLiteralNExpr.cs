/*
 * Defines an expression node that wraps a single TdLiteralN child and connects it to the shared
 * AST machinery. Internal constructors check the child for null and then chain to protected
 * constructors that assign the readonly field. Error-node constructors leave Literal unset. Child
 * access goes through one slot, and the serializer writes and reads exactly that child. Copy,
 * Replace and the nested Builder never change an existing node; each builds a new one through
 * TdEmit.Instance.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdLiteralNExpr : SqlExpr, IT12DataAst
    {
        public readonly TdLiteralN Literal;
        /// <summary>
        /// Hides the base InitToken. Because the static constructor copies
        /// TdLanguageServices.InitToken, TdLanguageServices is initialized before any instance of
        /// this type is created.
        /// </summary>
        static new readonly Nil InitToken;

        [ExcludeFromCodeCoverage]
        protected override global::Miberia.AnsiSql.AST.Precedence Precedence
        {
            get
            {
                // A literal is a single token, so it is reported at Atomic precedence rather than
                // at any operator level.
                return global::Miberia.AnsiSql.AST.Precedence.Atomic;
            }
        }

        public const string NodeName = "LiteralNExpr";

        static TdLiteralNExpr()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        internal TdLiteralNExpr(TdLiteralN literal) : this(MemberValidation(literal) ? literal : default, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdLiteralN literal)
        {
            // The member's name becomes the exception's parameter name, so callers can see which
            // child was missing.
            string missingMember = literal is null ? "Literal" : null;
            if (missingMember is not null)
            {
              throw new ArgumentNullException(missingMember, "TdLiteralNExpr must not contain null members.");
            }
            
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected TdLiteralNExpr(TdLiteralN literal, int __filler) : base(0)
        {
            _ = InitToken;
            Literal=literal;;
        }

        [ExcludeFromCodeCoverage]
        internal TdLiteralNExpr(TdLiteralN literal, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(literal) ? literal : default)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdLiteralNExpr(ref LocationInfo locationInfo, TdLiteralN literal) : base(ref locationInfo, false)
        {
            _ = InitToken;
            Literal=literal;;
        }

        /// <summary>
        /// Sets only the error flag; Literal keeps its default null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdLiteralNExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdLiteralNExpr(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
            ;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdLiteralNExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
            ;
        }

        [ExcludeFromCodeCoverage]
        protected TdLiteralNExpr(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // Must match Builder.TypeId, which returns the same TdConstants value.
                return TdConstants.LiteralNExpr;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the only valid index, matching SlotCount of 1. Index 1 or -1 throws
            // ArgumentException.
            if (index == 0) { return slot.Fill(Literal); }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static new Factory<TdLiteralNExpr, global::Miberia.T12Data.Sql.Ast.TdLiteralNExpr.Builder> Factory
        {
            get
            {
                // Created on first access and then cached in the static field.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdLiteralNExpr, global::Miberia.T12Data.Sql.Ast.TdLiteralNExpr.Builder>
        {
            protected override TdLiteralNExpr CreateErrorNode(ref LocationInfo location)
            {
                return new TdLiteralNExpr(ref location);
            }

            protected override TdLiteralNExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdLiteralNExpr(text);
            }

            public override global::Miberia.T12Data.Sql.Ast.TdLiteralNExpr.Builder CreateBuilder(TdLiteralNExpr node)
            {
                return new global::Miberia.T12Data.Sql.Ast.TdLiteralNExpr.Builder(node);
            }
        }

        /// <summary>
        /// Returned by Serializer.Key; it is the key this node type's serializer reports.
        /// </summary>
        private const long uniqueKey = 639276723623586006L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<TdLiteralNExpr>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(TdLiteralNExpr node, SerializerContext ctx)
            {
                // Writes only the one child, which is why CreateObject performs a single Read.
                ctx.Write(node.Literal);
            }

            protected override TdLiteralNExpr CreateObject(SerializerContext ctx)
            {
                // Reads in the same order as WriteChildren. The cast throws if the object read is
                // not a TdLiteralN.
                return new TdLiteralNExpr((TdLiteralN) ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public TdLiteralNExpr Copy(TdLiteralN? literal = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdLiteralNExpr result = TdEmit.Instance.CreateLiteralNExpr(literal ?? Literal);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer transforms the only child, and a new node is emitted around the result.
            return TdEmit.Instance.CreateLiteralNExpr(ctx.Apply(Literal));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return TdLanguageServices.Instance;
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<global::Miberia.T12Data.Sql.Ast.TdLiteralNExpr>
        {
            /// <summary>
            /// Seeded from the origin's Literal when an origin is given; otherwise null until the
            /// setter runs.
            /// </summary>
            private TdLiteralN literal;

            public Builder(TdLiteralNExpr? origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    literal = origin.Literal;
                }
            }

            public override int TypeId
            {
                get
                {
                    return global::Miberia.T12Data.Sql.Ast.TdConstants.LiteralNExpr;
                }
            }

            public TdLiteralN Literal
            {
                get
                {
                    return literal;
                }

                set
                {
                    // Null is rejected only when there is no Origin. With an Origin, null is
                    // stored and passed to Origin.Copy, which then keeps the origin's own Literal.
                    if (Origin is null && value is null)
                    {
                        throw new System.ArgumentNullException(nameof(value), "Literal value can't be null.");
                    }
                    
                    literal = value;
                    // Marks the builder as modified after every assignment, including assigning
                    // the same value again.
                    SetModified();
                }
            }

            protected override TdLiteralNExpr BuildImpl()
            {
                // With an origin, the build goes through Copy so the copy tracker token is
                // recorded.
                if (Origin is not null)
                {
                    return Origin.Copy(literal, CopyTrackerToken);
                }

                try
                {
                    // With no origin and no literal set, an ArgumentNullException raised here is
                    // turned into the builder's missing-member exception.
                    return TdEmit.Instance.LiteralNExpr(literal!);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
