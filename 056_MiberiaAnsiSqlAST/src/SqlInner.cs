/*
 * Models the INNER join type as a node whose only child is a keyword, built on SqlJoinType. A
 * validating internal constructor checks the keyword for null and hands it to a protected storing
 * constructor. The error constructors build placeholder nodes with no keyword. GetSlot and the
 * nested Serializer handle the single keyword. The nested Builder has no members, so it either
 * copies its origin or emits a fresh INNER node carrying the builder's comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Model;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Visitor;

    public class SqlInner : SqlJoinType
    {
        public readonly SqlKeyword Inner;

        public const string NodeName = "Inner";

        private static NodeFactory factory;

        private const long uniqueKey = 639276723485838421L;

        /// <summary>
        /// Gets the grammar element of the content
        /// </summary>
        public override string GetPartialGrammarElement(IElementsContext context)
        {
            // The result is fixed text that depends on neither the context nor the stored keyword.
            return "INNER";
        }

        [ExcludeFromCodeCoverage]
        internal SqlInner(SqlKeyword inner)
            : this(MemberValidation(inner) ? inner : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword inner)
        {
            // With only one member, a null keyword is the only case that throws, and the exception
            // names Inner.
            string missingMember = inner == null ? "Inner" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "SqlInner must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the keyword unchecked; the Serializer uses this overload, and __filler only keeps
        /// its signature distinct.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlInner(SqlKeyword inner, int __filler)
            : base(0)
        {
            Inner = inner;
        }

        [ExcludeFromCodeCoverage]
        internal SqlInner(SqlKeyword inner, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(inner) ? inner : null)
        {
        }

        /// <summary>
        /// Passes isError as false, whereas the location-only constructor below passes true and
        /// builds an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlInner(ref LocationInfo locationInfo, SqlKeyword inner)
            : base(ref locationInfo, false)
        {
            Inner = inner;
        }

        [ExcludeFromCodeCoverage]
        protected SqlInner(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node from raw text; Inner stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlInner(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlInner(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlInner(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.Inner;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the keyword as an atom, and any other index is rejected, which matches
            // SlotCount of 1.
            if (index == 0)
            {
                return slot.Fill((Atom)Inner);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlInner, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public SqlInner Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // There is nothing to vary, so the copy always reuses this node's keyword.
            SqlInner copy = SqlEmit.Instance.CreateInner(Inner);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The keyword goes through ctx.Apply, so a replacer can substitute it.
            return SqlEmit.Instance.CreateInner(ctx.Apply<SqlKeyword>(Inner));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlInner, Builder>
        {
            protected override SqlInner CreateErrorNode(ref LocationInfo location)
            {
                return new SqlInner(ref location);
            }

            protected override SqlInner CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlInner(text);
            }

            public override Builder CreateBuilder(SqlInner node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlInner>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlInner node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Inner);
            }

            protected override SqlInner CreateObject(SerializerContext ctx)
            {
                // Reads the single keyword back through the non-validating constructor.
                return new SqlInner((SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlInner>
        {
            /// <summary>
            /// The origin may be null, which leads BuildImpl to create a fresh node.
            /// </summary>
            public Builder(SqlInner origin = null)
                : base(origin)
            {
            }

            public override int TypeId => SqlConstants.Inner;

            /// <summary>
            /// With an origin, the node is produced by Copy; without one, SqlEmit.Inner builds a
            /// new node from Comments alone, since the builder holds no keyword.
            /// </summary>
            protected override SqlInner BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.Inner(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException is rethrown as the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
