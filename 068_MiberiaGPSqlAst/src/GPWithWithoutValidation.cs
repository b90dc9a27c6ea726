/*
 * Represents a two-child AST node made of a GPWithWithoutKeyword child named Keyword and a
 * GPKeyword child named Validation, with factory, serializer, builder and copy support. The
 * internal constructors throw when either child is null, while the int and protected location
 * overloads assign directly. The Builder stores the keyword only as a WithWithoutKeyword kind, not
 * as a node. When rebuilding from an origin, it always makes a fresh keyword node from that kind
 * and takes Validation unchanged. Without an origin, GPEmit.Instance.WithWithoutValidation
 * receives only the kind and the comments.
 */
#pragma warning disable 1591

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using static Miberia.AnsiSql.AST.SqlEmit;
using static Miberia.Pg.Sql.Ast.PgEmit;
using static Miberia.Pg.Sql.Ast.PgLanguageServices;

namespace Miberia.GP.Sql.Ast
{
    /// <summary>
    /// Enacapsulates the AST representation of WithWithoutValidation
    /// </summary>
    public class GPWithWithoutValidation : GPCompound
    {
        /// <summary>
        /// WithWithoutValidation Keyword Member
        /// </summary>
        public readonly GPWithWithoutKeyword Keyword;
        /// <summary>
        /// WithWithoutValidation Validation Member
        /// </summary>
        public readonly GPKeyword Validation;

        /// <summary>
        /// Name of the WithWithoutValidation node.
        /// </summary>
        public const string NodeName = "WithWithoutValidation";

        /// <summary>
        /// The factory used to instantiate this node.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// The check runs in the argument list, before the chained constructor. The ': null' branch
        /// is unreachable, because MemberValidation returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal GPWithWithoutValidation(GPWithWithoutKeyword keyword, GPKeyword validation) : this(MemberValidation(keyword, validation) ? keyword : null, validation, 0) { }

        /// <summary>
        /// Keyword is checked before Validation, so when both are null the exception names Keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(GPWithWithoutKeyword keyword, GPKeyword validation)
        {
            var invalidMember =
                keyword == null ? nameof(Keyword) :
                validation == null ? nameof(Validation) : null;

            if (invalidMember != null)
            {
                throw new ArgumentNullException(invalidMember, $"GPWithWithoutValidation must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The int parameter only tells this unchecked overload apart from the validating internal
        /// one. The serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPWithWithoutValidation(GPWithWithoutKeyword keyword, GPKeyword validation, int __filler) : base(0)
        {
            Keyword = keyword;
            Validation = validation;
        }

        /// <summary>
        /// Validates like the two-argument constructor, then stores the location through the
        /// protected overload, which passes false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal GPWithWithoutValidation(GPWithWithoutKeyword keyword, GPKeyword validation, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keyword, validation) ? keyword : null, validation) {}
        [ExcludeFromCodeCoverage]
        protected GPWithWithoutValidation(ref LocationInfo locationInfo, GPWithWithoutKeyword keyword, GPKeyword validation) : base(ref locationInfo, false)
        {
            Keyword = keyword;
            Validation = validation;
        }
        
        [ExcludeFromCodeCoverage]
        protected GPWithWithoutValidation(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
        
        /// <summary>
        /// The error-node constructors assign neither child, so Keyword and Validation stay null on
        /// nodes made from raw text or from a location alone.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal GPWithWithoutValidation(Sequence<PlainAtom> text) : base(text) {}

        [ExcludeFromCodeCoverage]
        protected internal GPWithWithoutValidation(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
        
        [ExcludeFromCodeCoverage]
        protected GPWithWithoutValidation(PlainAtom node) : base(node) {}
        
        [ExcludeFromCodeCoverage]
        protected override int AstType => GPConstants.WithWithoutValidation;

        /// <summary>
        /// Index 0 gives Keyword and 1 gives Validation, matching SlotCount; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) => index switch
        {
            0 => slot.Fill(Keyword),
            1 => slot.Fill(Validation),
            _ => throw new ArgumentException("Index out of bounds"),
        };

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// The public node factory that produces the WithWithoutValidation ast node or its builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<GPWithWithoutValidation, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Factory that produces an instance of ast node: WithWithoutValidation or its builder using predefined production rules.
        /// </summary>
        class NodeFactory : Factory<GPWithWithoutValidation, Builder> {
            /// <summary>
            /// Error nodes reuse the location and text constructors. A builder from CreateBuilder
            /// is tied to the given node as its origin.
            /// </summary>
            protected override GPWithWithoutValidation CreateErrorNode(ref LocationInfo location) => new GPWithWithoutValidation(ref location);
            protected override GPWithWithoutValidation CreateErrorNode(Sequence<PlainAtom> text) => new GPWithWithoutValidation(text);
            public override Builder CreateBuilder(GPWithWithoutValidation node) => new Builder(node);
        }

        /// <summary>
        /// Serializer used by the seserializer plugin to write and read this node.
        /// </summary>
        [ExcludeFromCodeCoverage, Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<GPWithWithoutValidation>
        {
            /// <summary>
            /// Returns the constant uniqueKey declared below as this serializer's identifying key.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// Keyword is written before Validation, and CreateObject reads them back in that
            /// order, so both methods must change together.
            /// </summary>
            protected override void WriteChildren(GPWithWithoutValidation node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
                ctx.Write(node.Validation);
            }

            protected override GPWithWithoutValidation CreateObject(SerializerContext ctx)
            {
                // Goes through the int overload, so the children read back skip the null check; a
                // child of the wrong type fails its cast.
                return new GPWithWithoutValidation(
                    (GPWithWithoutKeyword)ctx.Read(),
                    (GPKeyword)ctx.Read(), 0
                );
            }
        }

        const long uniqueKey = 639276723828078782L;

        /// <summary>
        /// Builder class used to produce withwithoutvalidation ast nodes under a controlled step by step assembly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<GPWithWithoutValidation>
        {
            /// <summary>
            /// Holds the keyword kind, not a node. Validation has no builder member, so it comes
            /// from the origin or is left to GPEmit.
            /// </summary>
            WithWithoutKeyword keyword;

            public Builder(GPWithWithoutValidation origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Converts the origin keyword node's Kind into the WithWithoutKeyword value
                    // that the builder edits.
                    keyword = (WithWithoutKeyword)origin.Keyword.Kind;
                }
            }

            public override int TypeId => GPConstants.WithWithoutValidation;

            /// <summary>
            /// Gets or sets the value for the Keyword child of the WithWithoutValidation node under construction.
            /// </summary>
            /// <value>The builder for the Keyword child of the WithWithoutValidation node under construction.</value>
            public WithWithoutKeyword Keyword
            {
                get => keyword;
                // Every assignment marks the builder modified, even when the value is unchanged.
                // No null check is needed, unlike the node-valued members of other builders.
                set
                {
                    var origin = Origin;
                    keyword = value;
                    SetModified();
                }
            }

            protected override GPWithWithoutValidation BuildImpl()
            {
                // The keyword is passed as a nullable that always has a value. Copy therefore
                // always builds a new keyword node from the kind with default comments, while
                // Validation is kept from the origin.
                if (Origin != null) return Origin.Copy(keyword, CopyTrackerToken);
                try
                {
                    return GPEmit.Instance.WithWithoutValidation(keyword, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException raised while creating the node is rethrown as the
                    // builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }

        /// <summary>
        /// Produces a copy with all of the provided replaced children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public GPWithWithoutValidation Copy(WithWithoutKeyword? keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A supplied kind becomes a new keyword node with default comments; with no kind, the
            // existing Keyword node is reused. Validation is carried over in every case, so
            // Copy(k) replaces only the keyword.
            var newNode = GPEmit.Instance.CreateWithWithoutValidation(keyword.HasValue ? GPEmit.Instance.WithWithoutKeyword(keyword.Value, default(Comments)) : Keyword, Validation);
            // Ties the copy to this node through TrackCopy, using the given token source, before
            // it is returned.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        /// <summary>
        /// Both children pass through the replacer context, Keyword first and then Validation, and
        /// the results form the new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => GPEmit.Instance.CreateWithWithoutValidation(
            ctx.Apply(Keyword),
            ctx.Apply(Validation)
        );
    }
}
#pragma warning restore 1591
