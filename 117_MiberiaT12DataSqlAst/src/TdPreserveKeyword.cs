/*
 * Represents a syntax-tree node that holds a single SqlKeyword, and routes construction, child
 * access, copying, rewriting, serialization and building through that one member. The normal
 * constructors check the keyword for null before chaining to the protected constructors that store
 * it. The error constructors store nothing and pass only a location or text up to the base.
 * GetSlot and SlotCount expose the keyword as the only child, and Copy and Replace both rebuild
 * through TdEmit.Instance.CreatePreserveKeyword. The nested Serializer writes and reads that same
 * child, and the nested Builder either copies an origin node or asks TdEmit for a new one.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdPreserveKeyword : TdPreserveOrStrip
    {
        /// <summary>
        /// The only child, assigned once by a constructor; error nodes never assign it, so there it
        /// stays null.
        /// </summary>
        public readonly SqlKeyword Preserve;

        public new const string NodeName = "PreserveKeyword";

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        private const long uniqueKey = 639276723623655368L;
        /// <summary>
        /// MemberValidation either throws or returns true, so the null branch of the conditional is
        /// never taken; the conditional only lets the check run inside the constructor initializer,
        /// before the chained constructor stores the value.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdPreserveKeyword(SqlKeyword preserve)
          : this(MemberValidation(preserve) ? preserve : null, 0)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword preserve)
        {
            // Maps a null argument to the member name reported in the exception, or to null when
            // nothing is missing.
            var name1 = preserve is null ? "Preserve" : null;
            if (name1 is not null)
                throw new ArgumentNullException(name1, "TdPreserveKeyword must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the keyword without any check; the unused int only tells this overload apart, and
        /// the Serializer calls it to rebuild nodes from stored data.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdPreserveKeyword(SqlKeyword preserve, int __filler)
        : base(0)
        {
            Preserve = preserve;
        }

        /// <summary>
        /// Runs the same null check as the plain constructor, then keeps the source location
        /// through the base call with isError false.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdPreserveKeyword(SqlKeyword preserve, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(preserve) ? preserve : null)
        {
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdPreserveKeyword(ref LocationInfo locationInfo, SqlKeyword preserve)
        : base(ref locationInfo, false)
        {
            Preserve = preserve;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdPreserveKeyword(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdPreserveKeyword(Sequence<PlainAtom> text)
        : base(text)
        {
        }
        /// <summary>
        /// Error node: stores no keyword and marks the base as an error with isError true.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdPreserveKeyword(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdPreserveKeyword(PlainAtom node)
        : base(node)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.PreserveKeyword;
            }
        }

        /// <summary>
        /// Index 0 is the only valid slot; any other index, including a negative one, throws.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(Preserve);
            throw new ArgumentException("Index out of bounds");
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdPreserveKeyword, Builder> Factory
        {
            get
            {
                if (factory == null)
                    factory = new NodeFactory();
                return factory;
            }
        }

        /// <summary>
        /// Builds a fresh node through TdEmit from the same keyword, then records the copy with
        /// TrackCopy using the optional token source.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new TdPreserveKeyword Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdPreserveKeyword instance = TdEmit.Instance.CreatePreserveKeyword(Preserve);
            TrackCopy(instance, trackerTokenSource);
            return instance;
        }

        /// <summary>
        /// Rebuilds the node from whatever the replacer context returns for the keyword.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreatePreserveKeyword(ctx.Apply(Preserve));
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdPreserveKeyword, Builder>
        {
            protected override TdPreserveKeyword CreateErrorNode(ref LocationInfo location)
            {
                return new TdPreserveKeyword(ref location);
            }

            protected override TdPreserveKeyword CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdPreserveKeyword(text);
            }

            public override Builder CreateBuilder(TdPreserveKeyword node)
            {
                return new Builder(node);
            }
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdPreserveKeyword>
        {
            public override long Key
            {
                get
                {
                    return TdPreserveKeyword.uniqueKey;
                }
            }

            /// <summary>
            /// Writes the single child; CreateObject must read back exactly this many values in the
            /// same order.
            /// </summary>
            protected override void WriteChildren(TdPreserveKeyword node, SerializerContext ctx)
            {
                ctx.Write(node.Preserve);
            }

            protected override TdPreserveKeyword CreateObject(SerializerContext ctx)
            {
                // Casts the value read to SqlKeyword and uses the unchecked constructor, so a null
                // read here is stored as it is.
                return new TdPreserveKeyword((SqlKeyword) ctx.Read(), 0);
            }
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdPreserveKeyword>
        {
            public Builder(TdPreserveKeyword origin = null)
              : base(origin)
            {
            }

            public override int TypeId
            {
                get
                {
                    return TdConstants.PreserveKeyword;
                }
            }

            /// <summary>
            /// With an origin, the result is a copy tagged with the builder's copy tracker token.
            /// Otherwise TdEmit makes the node from Comments alone, and any ArgumentNullException
            /// it raises is rethrown as the exception GetMissingMemberException returns.
            /// </summary>
            protected override TdPreserveKeyword BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);
                try
                {
                    return TdEmit.Instance.PreserveKeyword(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
