/*
 * Defines an immutable syntax-tree node for a group query hint with two children, a hash-or-order
 * keyword and a group keyword. Internal constructors null-check both children and then delegate to
 * protected ones. Error constructors build placeholder nodes from a location or from raw text.
 * Children are exposed by position through GetSlot, rebuilt through TSqlEmit by Copy and Replace,
 * and written and read in a fixed order by the exported Serializer. The nested Builder edits only
 * the keyword and makes a new node either by copying its origin or by calling TSqlEmit.
 */
using System;

using System.Diagnostics.CodeAnalysis;
using Serialization = Zenletia.Common.Serialization;

namespace Miberia.Transact.Sql.Ast
{
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    public class TSqlGroupHint : TSqlQueryHint
    {
        /// <summary>
        /// Hides the base Keyword with a more specific type and occupies slot 0.
        /// </summary>
        public new readonly TSqlHashOrderKeyword Keyword;
        public readonly SqlKeyword Group;

        public new const string NodeName = "GroupHint";
        /// <summary>
        /// Cached NodeFactory, created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the Serializer key; each hint class in these files uses a different value.
        /// </summary>
        private const Int64 uniqueKey = 639276723842331386;

        /// <summary>
        /// MemberValidation runs inside the argument list because C# cannot run statements before
        /// chaining to another constructor. It either throws or returns true, so the ternary just
        /// passes keyword through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlGroupHint(TSqlHashOrderKeyword keyword, SqlKeyword group)
            : this(MemberValidation(keyword, group) ? keyword : default, group, 0) {}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlHashOrderKeyword keyword, SqlKeyword group)
        {
            // Keyword is tested before Group, so when both are null the exception names Keyword.
            string nullMemberName = keyword == null ? nameof(Keyword)
                                  : group == null ? nameof(Group) : null;
            if (nullMemberName != null)
            {
                throw new ArgumentNullException(nullMemberName,
                     $"{nameof(TSqlGroupHint)} must not contain null members.");
            }
            
            return true;
        }

        /// <summary>
        /// The unused __filler argument only makes this overload distinct from the validating one;
        /// it skips the null checks and is the constructor the Serializer calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlGroupHint(TSqlHashOrderKeyword keyword, SqlKeyword group, int __filler) : base(0)
        {
            Keyword = keyword;
            this.Group = group;
        }

        /// <summary>
        /// Validated like the plain constructor, but it also records a source location and passes
        /// false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlGroupHint(TSqlHashOrderKeyword keyword, SqlKeyword group, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(keyword, group) ? keyword : default, group) {}

        [ExcludeFromCodeCoverage]
        protected TSqlGroupHint(ref LocationInfo locationInfo, TSqlHashOrderKeyword keyword, SqlKeyword group)
        :
            base(ref locationInfo, false)
        {
            Keyword = keyword;
            this.Group = group;
        }
        
        /// <summary>
        /// Error-node constructors leave Keyword and Group null; NodeFactory uses the location-only
        /// and text overloads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlGroupHint(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
        
        [ExcludeFromCodeCoverage]
        protected internal TSqlGroupHint(Sequence<PlainAtom> text) : base(text) {}
        
        [ExcludeFromCodeCoverage]
        protected internal TSqlGroupHint(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
        
        [ExcludeFromCodeCoverage]
        protected TSqlGroupHint(PlainAtom node) : base(node) {}

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.GroupHint;

        /// <summary>
        /// Index 0 is Keyword and 1 is Group, matching SlotCount; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(Keyword);
            }
            if (index == 1)
            {
                return slot.Fill(Group);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public new static Factory<TSqlGroupHint, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null keyword keeps the current Keyword, and Group is always reused, so Copy() with no
        /// arguments rebuilds the node with the same children. TrackCopy then registers the new
        /// node with trackerTokenSource.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlGroupHint Copy
        (
            TSqlHashOrderKeyword keyword = null
            ,ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var node = TSqlEmit.Instance.CreateGroupHint(keyword ?? this.Keyword,Group);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Passes each child through the replacer context in slot order and builds a new hint from
        /// the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => TSqlEmit.Instance.CreateGroupHint(ctx.Apply(Keyword),ctx.Apply(Group));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlGroupHint,Builder>
        {
            protected override TSqlGroupHint CreateErrorNode(ref LocationInfo location) => new TSqlGroupHint(ref location);
            
            protected override TSqlGroupHint CreateErrorNode(Sequence<PlainAtom> text) => new TSqlGroupHint(text);

            public override Builder CreateBuilder(TSqlGroupHint node) => new Builder(node);

        }

        /// <summary>
        /// Exported through System.ComponentModel.Composition as a serializer delegate, so it can
        /// be discovered by composition.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlGroupHint>
        {
            public override Int64 Key => uniqueKey;

            /// <summary>
            /// Writes Keyword and then Group; CreateObject reads them back in that same order, so
            /// both sides must change together.
            /// </summary>
            protected override void WriteChildren(TSqlGroupHint node,Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
                ctx.Write(node.Group);
            }

            protected override TSqlGroupHint CreateObject(Serialization.SerializerContext ctx)
                => new TSqlGroupHint((TSqlHashOrderKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TSqlGroupHint>
        {
            private TSqlHashOrderKeyword keyword;

            /// <summary>
            /// Only Keyword is taken from the origin; Group is never stored in this builder.
            /// </summary>
            public Builder(TSqlGroupHint origin = null) : base(origin)
            {    
                if (origin != null)
                {
                    this.keyword = origin.Keyword;
                }
            }

            public override int TypeId => TSqlConstants.GroupHint;

            public TSqlHashOrderKeyword Keyword {
                get => this.keyword;
                set
                {
                    // Null is rejected only when there is no origin. With an origin, a null
                    // keyword reaches Copy, which falls back to the origin's Keyword.
                    if (this.Origin == null && value == null)
                    {
                        throw new System.ArgumentNullException(nameof(value),
                                                        $"{nameof(Keyword)} value can't be null.");
                    }
                    this.keyword = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// With an origin, the node is built by Copy with CopyTrackerToken; otherwise
            /// TSqlEmit.GroupHint receives only the keyword and Comments.
            /// </summary>
            protected override TSqlGroupHint BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy
                    (
                        keyword
                        ,trackerTokenSource: CopyTrackerToken
                    );
                }
                try
                {
                    return TSqlEmit.Instance.GroupHint
                    (
                        keyword
                        ,comments: Comments
                    );
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from TSqlEmit is turned into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
