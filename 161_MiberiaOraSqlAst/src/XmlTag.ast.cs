/*
 * Defines a syntax node with a keyword in slot 0 and a literal in slot 1, along with its
 * constructors, slot access, copy, rewrite, serialization and Builder. The validating constructors
 * require both members and name the first one that is missing. The protected constructors store
 * the members without checking them, and the error-node constructors leave both null. The Builder
 * keeps the literal in a plain field and calls SetModified on every assignment. It accepts null
 * once an origin exists, because Copy then falls back to the origin's Literal.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>OraXmlTag = XMLTag :&lt; <i>null</i> &gt;, SqlLiteral</summary>
    public class OraXmlTag : OraCompound
    {
        /// <summary>
        /// This is the keyword in slot 0. Copy carries it over unchanged, and the Builder does not
        /// expose it.
        /// </summary>
        public readonly OraKeyword XMLTag;
        /// <summary>
        /// This is the literal in slot 1. Unlike the compound children of the other nodes, it goes
        /// into Slot.Fill as an Atom.
        /// </summary>
        public readonly AnsiSql.AST.SqlLiteral Literal;
        public const string NodeName = "XmlTag";
        private static NodeFactory factory;
        /// <summary>
        /// This value is returned as Serializer.Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723778584949L;

        /// <summary>
        /// MemberValidation throws before anything is stored. The conditional only lets the check
        /// run inside the this(...) chain.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraXmlTag(OraKeyword xmlTag, AnsiSql.AST.SqlLiteral literal) : this(MemberValidation(xmlTag, literal) ? xmlTag : null, literal, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword xmlTag, AnsiSql.AST.SqlLiteral literal)
        {
            // XMLTag is checked before Literal. When both are null, the exception names "XMLTag".
            string missing = xmlTag is null ? "XMLTag" : literal is null ? "Literal" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "OraXmlTag must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter only makes this signature differ from the validating one. This
        /// constructor stores the members without checking them, and the serializer calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraXmlTag(OraKeyword xmlTag, AnsiSql.AST.SqlLiteral literal, int __filler) : base(0)
        {
            XMLTag = xmlTag;
            Literal = literal;
        }

        [ExcludeFromCodeCoverage]
        internal OraXmlTag(OraKeyword xmlTag, AnsiSql.AST.SqlLiteral literal, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(xmlTag, literal) ? xmlTag : null, literal)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraXmlTag(ref LocationInfo locationInfo, OraKeyword xmlTag, AnsiSql.AST.SqlLiteral literal) : base(ref locationInfo, false)
        {
            XMLTag = xmlTag;
            Literal = literal;
        }

        /// <summary>
        /// This constructor and the ones below leave XMLTag and Literal null, for nodes that are
        /// flagged as errors or built from raw text or a plain atom.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraXmlTag(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraXmlTag(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraXmlTag(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraXmlTag(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.XmlTag;

        /// <summary>
        /// Both slots are filled as atoms. Any index other than 0 or 1 throws ArgumentException,
        /// matching SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((Atom)XMLTag);
            }
            if (index == 1)
            {
                return slot.Fill((Atom)Literal);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public new static Zenletia.Common.AST.Factory<OraXmlTag, OraXmlTag.Builder> Factory
                                                                => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null literal keeps the current Literal, so Copy() rebuilds both members and Copy(lit)
        /// changes only the literal.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraXmlTag Copy(AnsiSql.AST.SqlLiteral literal = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraXmlTag copy = OraEmit.Instance.CreateXmlTag(XMLTag, literal ?? Literal);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children go through ctx.Apply, so a replacement can change the keyword, which
            // Copy cannot.
            return OraEmit.Instance.CreateXmlTag(ctx.Apply<OraKeyword>(XMLTag), ctx.Apply<AnsiSql.AST.SqlLiteral>(Literal));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<OraXmlTag, OraXmlTag.Builder>
        {
            protected override OraXmlTag CreateErrorNode(ref LocationInfo location)
            {
                return new OraXmlTag(ref location);
            }

            protected override OraXmlTag CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraXmlTag(text);
            }

            public override OraXmlTag.Builder CreateBuilder(OraXmlTag node)
            {
                return new OraXmlTag.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraXmlTag>
        {
            public override long Key => OraXmlTag.uniqueKey;

            protected override void WriteChildren(OraXmlTag node, SerializerContext ctx)
            {
                ctx.Write<OraKeyword>(node.XMLTag);
                ctx.Write<AnsiSql.AST.SqlLiteral>(node.Literal);
            }

            protected override OraXmlTag CreateObject(SerializerContext ctx)
            {
                // The arguments are evaluated left to right, so the keyword is read first and the
                // literal second, matching WriteChildren.
                return new OraXmlTag((OraKeyword)ctx.Read(), (AnsiSql.AST.SqlLiteral)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraXmlTag>
        {
            /// <summary>
            /// This is a plain field rather than a builder member, so there is no nested builder or
            /// slot proxy for the literal.
            /// </summary>
            private AnsiSql.AST.SqlLiteral literal;

            /// <summary>
            /// When an origin is given, the field is seeded from it, so an unchanged builder
            /// rebuilds the same literal.
            /// </summary>
            public Builder(OraXmlTag origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    literal = origin.Literal;
                }
            }

            public override int TypeId => OraConstants.XmlTag;

            public AnsiSql.AST.SqlLiteral Literal
            {
                get => literal;
                set
                {
                    // Null is refused only when there is no origin. With an origin, null means
                    // keeping the origin's Literal, because Copy substitutes it.
                    if (Origin is null && value is null)
                    {
                        throw new ArgumentNullException(nameof(value), "Literal value can't be null.");
                    }
                    literal = value;
                    // SetModified runs on every assignment, even when the new value equals the old
                    // one.
                    SetModified();
                }
            }

            protected override OraXmlTag BuildImpl()
            {
                if (Origin is not null)
                {
                    // With an origin, the build goes through Copy, which keeps the keyword and
                    // uses the origin's Literal when the field is null.
                    return Origin.Copy(literal, CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the emitter gets the literal and the Comments. An
                    // ArgumentNullException for a missing literal becomes the builder's
                    // missing-member exception.
                    return OraEmit.Instance.XmlTag(literal, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
