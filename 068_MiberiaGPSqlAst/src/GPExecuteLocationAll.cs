/*
 * An immutable syntax-tree node with a single SqlKeyword child, derived from the external-table
 * execute-location option base. Its internal constructors reject a null keyword before handing off
 * to protected ones, and the remaining protected constructors build error nodes from a location or
 * raw text with no child set. The child is exposed through one slot, and both Copy and Replace
 * produce new nodes through GPEmit. A serializer keyed by a fixed constant round-trips the node,
 * and a nested Builder either copies an existing node or asks GPEmit for a new one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.GP.Sql.Ast
{
    public class GPExecuteLocationAll : GPExternalTableExecuteLocationOption
    {
        /// <summary>
        /// The only child. It is non-null when the node is made through the validating
        /// constructors, and it stays null in every error-node constructor.
        /// </summary>
        public readonly SqlKeyword All;

        public const string NodeName = "ExecuteLocationAll";

        #region constructors

        /// <summary>
        /// The ternary always yields all, because MemberValidation either throws or returns true;
        /// it exists only so the check runs before the chained call.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal GPExecuteLocationAll(SqlKeyword all)
            :this(MemberValidation(all) ? all : null, 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException named "All" for a null keyword and otherwise returns true;
        /// it never returns false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword all)
        {
            if (all == null) throw new ArgumentNullException("All", "GPExecuteLocationAll must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter is never read; it only gives this unchecked overload a signature
        /// distinct from the validating one. The base receives 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPExecuteLocationAll(SqlKeyword all, int __filler)
        : base(0)
        {
            All = all;
        }

        /// <summary>
        /// Runs the same null check, then records a source location and passes false as the base
        /// error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal GPExecuteLocationAll(SqlKeyword all, ref LocationInfo locationInfo)
        :this(ref locationInfo, MemberValidation(all) ? all : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected GPExecuteLocationAll(ref LocationInfo locationInfo, SqlKeyword all)
            : base(ref locationInfo, false)
        {
            All = all;
        }

        /// <summary>
        /// Lets a derived type pick the error flag itself; All is left unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPExecuteLocationAll(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }
		
        /// <summary>
        /// Error form built from raw text, which NodeFactory uses; no keyword child is stored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal GPExecuteLocationAll(Sequence<PlainAtom> text)
            : base(text) { }
		
        /// <summary>
        /// Passes true as the error flag, giving the location-based error form that NodeFactory
        /// creates.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal GPExecuteLocationAll(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected GPExecuteLocationAll(PlainAtom node)
            : base(node) { }

        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return GPConstants.ExecuteLocationAll; }
        }

        /// <summary>
        /// Index 0 fills the slot with All; any other index throws, which matches SlotCount
        /// returning 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if(index == 0)
            {
			    return slot.Fill(All);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        /// <summary>
        /// Returned as the Serializer's Key, so it is the value the serializer uses to tell this
        /// node type apart.
        /// </summary>
        private const long uniqueKey = 639276723827917215L;
        private static NodeFactory factory;

        /// <summary>
        /// The NodeFactory is created on the first read and cached in factory for later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<GPExecuteLocationAll, Builder> Factory
        {
            get
            {
                if(factory == null)
                    factory = new NodeFactory();
                return factory;
            }
        }

        /// <summary>
        /// Rebuilds the node from the same keyword through GPEmit, then TrackCopy links the copy to
        /// this node using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public GPExecuteLocationAll Copy(
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = GPEmit.Instance.CreateExecuteLocationAll(All);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Runs the replacer over the child and builds the result through GPEmit instead of
        /// changing this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return GPEmit.Instance.CreateExecuteLocationAll(
                ctx.Apply(All)
            );
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<GPExecuteLocationAll, Builder>
        {
            protected override GPExecuteLocationAll CreateErrorNode(ref LocationInfo location)
            {
                return new GPExecuteLocationAll(ref location);
            }

            protected override GPExecuteLocationAll CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new GPExecuteLocationAll(text);
            }
			
            public override Builder CreateBuilder(GPExecuteLocationAll node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// WriteChildren and CreateObject must handle the child in the same order. CreateObject
        /// goes through the filler constructor, so the null check does not run when a node is read
        /// back.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<GPExecuteLocationAll>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

			protected override void WriteChildren(GPExecuteLocationAll node, SerializerContext ctx)
            {
                ctx.Write(node.All);
            }

            protected override GPExecuteLocationAll CreateObject(SerializerContext ctx)
            {
                return new GPExecuteLocationAll((SqlKeyword)ctx.Read(), 0);
            }
		}

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<GPExecuteLocationAll>
        {
            public Builder(GPExecuteLocationAll origin = null) : base(origin)  { }

            public override int TypeId
            {
                get
                {
                    return GPConstants.ExecuteLocationAll;
                }
            }

            /// <summary>
            /// With an Origin, the result is a copy of it carrying this builder's copy-tracker
            /// token. Otherwise GPEmit builds the node from Comments alone, and any
            /// ArgumentNullException it throws is rethrown as the builder's missing-member
            /// exception.
            /// </summary>
            protected override GPExecuteLocationAll BuildImpl()
            {
                if(Origin != null)
                    return Origin.Copy(CopyTrackerToken);
                try {
                    return GPEmit.Instance.ExecuteLocationAll(
                        Comments);
                }
                catch(ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
			
		}
    }
}
