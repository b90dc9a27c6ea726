/*
 * Holds a four-keyword option (the base's Option_ plus Absent, On and Null) as a syntax-tree node
 * with read-only token fields. The internal constructors reject null tokens before storing them.
 * The protected constructors store tokens without checking, and the serializer rebuilds nodes
 * through one of them. Children are exposed in one fixed order through GetSlot, the serializer and
 * Replace, so all three must stay aligned. New nodes come from TdEmit, either directly through
 * Copy and Replace or through the Builder that the lazily created Factory hands out.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast {
    public class TdOptionAbsentOnNull : TdOptionOnNull {
        /// <summary>
        /// Set only by the constructors that take tokens; the error-node constructors leave these
        /// three fields null.
        /// </summary>
        public readonly SqlKeyword Absent;
        public readonly SqlKeyword On;
        public readonly SqlKeyword Null;

        #region Builder

        public const string NodeName = "OptionAbsentOnNull";
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key to tag this node type's serialized form.
        /// </summary>
        private const long uniqueKey = 639276723623832101L;

        [ExcludeFromCodeCoverage]
        internal TdOptionAbsentOnNull(SqlKeyword option_, SqlKeyword absent, SqlKeyword on, SqlKeyword @null)
            : this(MemberValidation(option_, absent, on, @null) ? option_ : null, absent, on, @null, 0) {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword option_, SqlKeyword absent, SqlKeyword on, SqlKeyword @null) {
            // Yields the name of the first null argument in parameter order. If absent and on are
            // both null, the exception names only "Absent".
            var _isTokenObject = option_ == null ? "Option_"
                : (absent == null ? "Absent"
                : (on == null ? "On"
                : (@null == null ? "Null"
                : null)));
            if (_isTokenObject != null) {
                throw new ArgumentNullException(_isTokenObject, "TdOptionAbsentOnNull must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected TdOptionAbsentOnNull(SqlKeyword option_, SqlKeyword absent, SqlKeyword on, SqlKeyword @null, int __filler)
            : base(option_, 0) {
            Absent = absent;
            On = on;
            Null = @null;
        }

        [ExcludeFromCodeCoverage]
        internal TdOptionAbsentOnNull(SqlKeyword option_, SqlKeyword absent, SqlKeyword on, SqlKeyword @null, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(option_, absent, on, @null) ? option_ : null, absent, on, @null) {
        }

        [ExcludeFromCodeCoverage]
        protected TdOptionAbsentOnNull(ref LocationInfo locationInfo, SqlKeyword option_, SqlKeyword absent, SqlKeyword on, SqlKeyword @null)
            : base(ref locationInfo, option_) {
            Absent = absent;
            On = on;
            Null = @null;
        }

        [ExcludeFromCodeCoverage]
        protected TdOptionAbsentOnNull(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
        [ExcludeFromCodeCoverage]
        protected internal TdOptionAbsentOnNull(Sequence<PlainAtom> text) : base(text) {}
        /// <summary>
        /// Builds an error node at a location by passing true as the base's isError flag; no tokens
        /// are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdOptionAbsentOnNull(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
        [ExcludeFromCodeCoverage]
        protected TdOptionAbsentOnNull(PlainAtom node) : base(node) {}

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.OptionAbsentOnNull; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Index order 0 to 3 matches SlotCount, the serializer's write order and Replace.
            // Adding or reordering a member means changing all of them.
            switch (index) {
                case 0: return slot.Fill(Option_);
                case 1: return slot.Fill(Absent);
                case 2: return slot.Fill(On);
                case 3: return slot.Fill(Null);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        [ExcludeFromCodeCoverage]
        public static Factory<TdOptionAbsentOnNull, Builder> Factory {
            // The factory is created on first access and reused afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdOptionAbsentOnNull, Builder> {
            protected override TdOptionAbsentOnNull CreateErrorNode(ref LocationInfo location) {
                return new TdOptionAbsentOnNull(ref location);
            }

            protected override TdOptionAbsentOnNull CreateErrorNode(Sequence<PlainAtom> text) {
                return new TdOptionAbsentOnNull(text);
            }

            public override Builder CreateBuilder(TdOptionAbsentOnNull node) {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdOptionAbsentOnNull> {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the four tokens in slot order, and CreateObject reads them back in that same
            /// order.
            /// </summary>
            protected override void WriteChildren(TdOptionAbsentOnNull node, SerializerContext ctx) {
                ctx.Write(node.Option_);
                ctx.Write(node.Absent);
                ctx.Write(node.On);
                ctx.Write(node.Null);
            }

            protected override TdOptionAbsentOnNull CreateObject(SerializerContext ctx) {
                // C# evaluates arguments left to right, so the four Read calls return Option_,
                // Absent, On and Null in the order WriteChildren wrote them.
                return new TdOptionAbsentOnNull((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdOptionAbsentOnNull> {
            public Builder(TdOptionAbsentOnNull origin=null) : base(origin) {}

            public override int TypeId { get { return TdConstants.OptionAbsentOnNull; } }
        
            protected override TdOptionAbsentOnNull BuildImpl() {
                // A builder made from an existing node yields a copy of that node, tracked with
                // the builder's copy tracker token.
                if(Origin != null) {
                    return Origin.Copy(CopyTrackerToken);
                
                } else {
                    try {
                        // With no origin, the node is emitted from the builder's Comments. An
                        // ArgumentNullException raised while doing so is turned into the builder's
                        // missing-member exception.
                        return TdEmit.Instance.OptionAbsentOnNull(Comments);
                    } catch(ArgumentNullException e) {
                        throw GetMissingMemberException(e); 
                    }
                }
            }
        }
        #endregion // Builder

        [ExcludeFromCodeCoverage]
        protected override TdOptionOnNull CopyOptionOnNull(ICopyTrackerTokenSource trackerTokenSource) {
            // Lets code that holds a TdOptionOnNull copy this node without knowing its concrete
            // type.
            return Copy(trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public TdOptionAbsentOnNull Copy(ICopyTrackerTokenSource trackerTokenSource=null) {
            // Passes this node's current tokens to TdEmit. TrackCopy then records the new node
            // against the optional token source.
            var node = TdEmit.Instance.CreateOptionAbsentOnNull(Option_, Absent, On, Null);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Each child goes through ctx.Apply before a new node is created, and this node's
            // fields are left as they are.
            return TdEmit.Instance.CreateOptionAbsentOnNull(ctx.Apply(Option_), ctx.Apply(Absent), ctx.Apply(On), ctx.Apply(Null));
        }
    }
}
