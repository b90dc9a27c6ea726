/*
 * Represents an Oracle global partitioned index clause as an immutable node holding a GLOBAL
 * keyword and a choice between a range and a composite hash partition. Both members are required,
 * and validation runs inside the public constructors' initializers. OraEmit creates normal nodes,
 * the factory creates error nodes, and the serializer writes and reads the two children in the
 * same order. The nested Builder edits only the range-or-hash choice. With an origin it goes
 * through Copy, which always keeps the original keyword.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

#pragma warning disable 1591, 1573

namespace Miberia.Ora.Sql.Ast {
    using Miberia.AnsiSql.AST;
    public class OraGlobalPartitionedIndex : OraClause {
        public readonly SqlKeyword Global;
        public readonly Choice<OraGlobalPartitionedRange, OraCompositeHashPartition> RangeOrHash;
        public const string NodeName = "GlobalPartitionedIndex";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723778816129L;

        [ExcludeFromCodeCoverage]
        internal OraGlobalPartitionedIndex(SqlKeyword @global, Choice<OraGlobalPartitionedRange, OraCompositeHashPartition> rangeOrHash)
              : this(MemberValidation(@global, rangeOrHash) ? @global : null, rangeOrHash, 0) {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @global, Choice<OraGlobalPartitionedRange, OraCompositeHashPartition> rangeOrHash) {
            var invalidValuesNames =
                new string?[]
                {
                    @global == null ? "Global" : null,
                    rangeOrHash.Value == null ? "RangeOrHash" : null
                }
                .Where(n => n != null);
            if (invalidValuesNames.Any()) {
                throw new ArgumentNullException(invalidValuesNames.First(), "OraGlobalPartitionedIndex must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The __filler parameter only distinguishes this non-validating overload. The serializer
        /// uses it to rebuild nodes without a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraGlobalPartitionedIndex(
                SqlKeyword @global, 
                Choice<OraGlobalPartitionedRange, OraCompositeHashPartition> rangeOrHash, 
                int __filler)
              : base(0) {
            this.Global = @global;
            this.RangeOrHash = rangeOrHash;
        }

        [ExcludeFromCodeCoverage]
        internal OraGlobalPartitionedIndex(SqlKeyword @global, Choice<OraGlobalPartitionedRange, OraCompositeHashPartition> rangeOrHash, ref LocationInfo locationInfo)
              : this(ref locationInfo, MemberValidation(@global, rangeOrHash) ? @global : null, rangeOrHash) {
        }

        [ExcludeFromCodeCoverage]
        protected OraGlobalPartitionedIndex(
                ref LocationInfo locationInfo, 
                SqlKeyword @global, 
                Choice<OraGlobalPartitionedRange, OraCompositeHashPartition> rangeOrHash)
              : base(ref locationInfo, false) {
            this.Global = @global;
            this.RangeOrHash = rangeOrHash;
        }

        [ExcludeFromCodeCoverage]
        protected OraGlobalPartitionedIndex(ref LocationInfo locationInfo, bool isError)
              : base(ref locationInfo, isError) {            
        }

        [ExcludeFromCodeCoverage]
        protected internal OraGlobalPartitionedIndex(Sequence<PlainAtom> text)
              : base(text) {            
        }

        [ExcludeFromCodeCoverage]
        protected internal OraGlobalPartitionedIndex(ref LocationInfo locationInfo)
              : base(ref locationInfo, true) {            
        }

        [ExcludeFromCodeCoverage]
        protected OraGlobalPartitionedIndex(PlainAtom node) : base(node) {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.GlobalPartitionedIndex;        

        /// <summary>
        /// Slot 0 is the keyword and slot 1 the choice, matching SlotCount of 2. The choice fills
        /// the slot itself with whichever alternative it holds.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch(index) {
                case 0: 
                    return slot.Fill(Global);
                case 1: return RangeOrHash.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }  
        }        

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;        

        [ExcludeFromCodeCoverage]
        public static Factory<OraGlobalPartitionedIndex, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        public OraGlobalPartitionedIndex Copy(Choice<OraGlobalPartitionedRange, OraCompositeHashPartition> rangeOrHash = default, ICopyTrackerTokenSource trackerTokenSource = null) {
            // A default Choice, detected by its Kind, means keep the current RangeOrHash. Global
            // cannot be changed through Copy and is always carried over.
            OraGlobalPartitionedIndex copyVar = OraEmit.Instance.CreateGlobalPartitionedIndex(Global, rangeOrHash.Kind == default ? RangeOrHash : rangeOrHash);
            TrackCopy(copyVar, trackerTokenSource);
            return copyVar;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Both children pass through the replacer context before a new node is emitted.
            return OraEmit.Instance.CreateGlobalPartitionedIndex(ctx.Apply(Global), ctx.Apply(RangeOrHash));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraGlobalPartitionedIndex, Builder> {
            protected override OraGlobalPartitionedIndex CreateErrorNode(ref LocationInfo location) {
                return new OraGlobalPartitionedIndex(ref location);
            }

            protected override OraGlobalPartitionedIndex CreateErrorNode(Sequence<PlainAtom> text) {
                return new OraGlobalPartitionedIndex(text);
            }

            public override Builder CreateBuilder(OraGlobalPartitionedIndex node) {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraGlobalPartitionedIndex> {
            public override long Key => uniqueKey;

            protected override void WriteChildren(OraGlobalPartitionedIndex node, SerializerContext ctx) {
                // The keyword is written first and the choice second, which is the order
                // CreateObject reads them back.
                ctx.Write(node.Global);
                node.RangeOrHash.Serialize(ctx);
            }

            protected override OraGlobalPartitionedIndex CreateObject(SerializerContext ctx) {
                return new OraGlobalPartitionedIndex(
                    (SqlKeyword)ctx.Read(),
                    Choice<OraGlobalPartitionedRange, OraCompositeHashPartition>.Read(ctx),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraGlobalPartitionedIndex> {
            /// <summary>
            /// Holds the current choice value. rangeOrHashBuilder, when present, overrides it at
            /// build time.
            /// </summary>
            private Choice<OraGlobalPartitionedRange, OraCompositeHashPartition> rangeOrHash;            
            private ChoiceBuilder<OraGlobalPartitionedRange, OraCompositeHashPartition> rangeOrHashBuilder;

            public Builder(OraGlobalPartitionedIndex origin = null) : base(origin) {
                if (origin != null) {
                    rangeOrHash = origin.RangeOrHash;                    
                }
            }            

            public override int TypeId => OraConstants.GlobalPartitionedIndex;            

            /// <summary>
            /// Created on first access from the current choice, so edits made through it start from
            /// that value.
            /// </summary>
            public ChoiceBuilder<OraGlobalPartitionedRange, OraCompositeHashPartition> RangeOrHashBuilder => rangeOrHashBuilder ?? (rangeOrHashBuilder = CreateChoiceBuilder(rangeOrHash));

            public Choice<OraGlobalPartitionedRange, OraCompositeHashPartition> RangeOrHash {
                get {
                    return rangeOrHash;
                }

                set {
                    // Null is rejected only when no origin exists. Assigning a value discards any
                    // choice builder, so a stale builder cannot overwrite the new value during
                    // BuildImpl.
                    if ((base.Origin == null ) && (value.Value == null)){
                        throw new ArgumentNullException(nameof(value), "RangeOrHash value can't be null.");
                    }
                    rangeOrHash = value;
                    SetModified();
                    rangeOrHashBuilder = null;
                }
            }

            protected override OraGlobalPartitionedIndex BuildImpl() {
                if (Origin != null) {
                    // If a choice builder exists, its result is built and also stored back into
                    // rangeOrHash, so a later read of RangeOrHash sees the built value.
                    return Origin.Copy((rangeOrHashBuilder == null) ? rangeOrHash : rangeOrHash = rangeOrHashBuilder.Build(), CopyTrackerToken);
                }
                try {
                    // This new-node path passes only the choice and comments, because the builder
                    // has no member for the keyword.
                    return OraEmit.Instance.GlobalPartitionedIndex(                            
                             (rangeOrHashBuilder == null) ? rangeOrHash : rangeOrHash = rangeOrHashBuilder.Build(),
                            Comments);
                } catch (ArgumentNullException ex) {
                    // A null choice raised by validation surfaces as the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}

#pragma warning restore 1591, 1573
