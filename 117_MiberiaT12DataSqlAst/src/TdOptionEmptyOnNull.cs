/*
 * Holds an option made of the base's Option_ token, a dialect-specific TdKeyword Empty, and the
 * SQL keywords On and Null as a syntax-tree node. The internal constructors throw if any of the
 * four tokens is null. The protected constructors assign without checking and are what
 * deserialization uses. One child order (Option_, Empty, On, Null) is shared by GetSlot, the
 * serializer and Replace. Copies and replacements are produced through TdEmit, and builders come
 * from the Factory, which is created once on demand.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast {
    public class TdOptionEmptyOnNull : TdOptionOnNull {
        /// <summary>
        /// Unlike On and Null, this token is a TdKeyword, so the serializer casts it to that type
        /// on reading.
        /// </summary>
        public readonly TdKeyword Empty;
        public readonly SqlKeyword On;
        public readonly SqlKeyword Null;

        #region Builder

        public const string NodeName = "OptionEmptyOnNull";
        private static NodeFactory factory;
        /// <summary>
        /// Serializer.Key reports this value as the identifier of this node type's serialized form.
        /// </summary>
        private const long uniqueKey = 639276723623833376L;

        [ExcludeFromCodeCoverage]
        internal TdOptionEmptyOnNull(SqlKeyword option_, TdKeyword empty, SqlKeyword on, SqlKeyword @null)
            : this(MemberValidation(option_, empty, on, @null) ? option_ : null, empty, on, @null, 0) {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword option_, TdKeyword empty, SqlKeyword on, SqlKeyword @null) {
            // Reports the first null argument in the order Option_, Empty, On, Null. With empty
            // and @null both null, the exception names only "Empty".
            var _isTokenObject = option_ == null ? "Option_"
                : (empty == null ? "Empty"
                : (on == null ? "On"
                : (@null == null ? "Null"
                : null)));
            if (_isTokenObject != null) {
                throw new ArgumentNullException(_isTokenObject, "TdOptionEmptyOnNull must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected TdOptionEmptyOnNull(SqlKeyword option_, TdKeyword empty, SqlKeyword on, SqlKeyword @null, int __filler)
            : base(option_, 0) {
            Empty = empty;
            On = on;
            Null = @null;
        }

        [ExcludeFromCodeCoverage]
        internal TdOptionEmptyOnNull(SqlKeyword option_, TdKeyword empty, SqlKeyword on, SqlKeyword @null, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(option_, empty, on, @null) ? option_ : null, empty, on, @null) {
        }

        [ExcludeFromCodeCoverage]
        protected TdOptionEmptyOnNull(ref LocationInfo locationInfo, SqlKeyword option_, TdKeyword empty, SqlKeyword on, SqlKeyword @null)
            : base(ref locationInfo, option_) {
            Empty = empty;
            On = on;
            Null = @null;
        }

        [ExcludeFromCodeCoverage]
        protected TdOptionEmptyOnNull(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
        [ExcludeFromCodeCoverage]
        protected internal TdOptionEmptyOnNull(Sequence<PlainAtom> text) : base(text) {}
        /// <summary>
        /// Produces an error node at a location with isError set to true, so Empty, On and Null
        /// stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdOptionEmptyOnNull(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
        [ExcludeFromCodeCoverage]
        protected TdOptionEmptyOnNull(PlainAtom node) : base(node) {}

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.OptionEmptyOnNull; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Slot 1 holds the TdKeyword Empty. The 0 to 3 mapping must agree with SlotCount and
            // with the serializer order.
            switch (index) {
                case 0: return slot.Fill(Option_);
                case 1: return slot.Fill(Empty);
                case 2: return slot.Fill(On);
                case 3: return slot.Fill(Null);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        [ExcludeFromCodeCoverage]
        public static Factory<TdOptionEmptyOnNull, Builder> Factory {
            // Built on first use and cached in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdOptionEmptyOnNull, Builder> {
            protected override TdOptionEmptyOnNull CreateErrorNode(ref LocationInfo location) {
                return new TdOptionEmptyOnNull(ref location);
            }

            protected override TdOptionEmptyOnNull CreateErrorNode(Sequence<PlainAtom> text) {
                return new TdOptionEmptyOnNull(text);
            }

            public override Builder CreateBuilder(TdOptionEmptyOnNull node) {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdOptionEmptyOnNull> {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TdOptionEmptyOnNull node, SerializerContext ctx) {
                // The write order here fixes the read order in CreateObject.
                ctx.Write(node.Option_);
                ctx.Write(node.Empty);
                ctx.Write(node.On);
                ctx.Write(node.Null);
            }

            protected override TdOptionEmptyOnNull CreateObject(SerializerContext ctx) {
                // Arguments are evaluated left to right, so the second Read supplies Empty and
                // must be a TdKeyword, or the cast throws.
                return new TdOptionEmptyOnNull((SqlKeyword)ctx.Read(), (TdKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdOptionEmptyOnNull> {
            public Builder(TdOptionEmptyOnNull origin=null) : base(origin) {}

            public override int TypeId { get { return TdConstants.OptionEmptyOnNull; } }
        
            protected override TdOptionEmptyOnNull BuildImpl() {
                // With an origin, the builder returns a copy of that node tied to
                // CopyTrackerToken.
                if(Origin != null) {
                    return Origin.Copy(CopyTrackerToken);
                
                } else {
                    try {
                        // Without an origin, TdEmit builds the node from Comments. An
                        // ArgumentNullException is converted by GetMissingMemberException and
                        // rethrown.
                        return TdEmit.Instance.OptionEmptyOnNull(Comments);
                    } catch(ArgumentNullException e) {
                        throw GetMissingMemberException(e); 
                    }
                }
            }
        }
        #endregion // Builder

        [ExcludeFromCodeCoverage]
        protected override TdOptionOnNull CopyOptionOnNull(ICopyTrackerTokenSource trackerTokenSource) {
            // Satisfies the base type's copy hook by delegating to the typed Copy.
            return Copy(trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public TdOptionEmptyOnNull Copy(ICopyTrackerTokenSource trackerTokenSource=null) {
            // Hands the current four tokens to TdEmit and registers the result through TrackCopy.
            // The token source may be null.
            var node = TdEmit.Instance.CreateOptionEmptyOnNull(Option_, Empty, On, Null);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Applies ctx to every child, Empty included, and emits a fresh node from the results.
            return TdEmit.Instance.CreateOptionEmptyOnNull(ctx.Apply(Option_), ctx.Apply(Empty), ctx.Apply(On), ctx.Apply(Null));
        }
    }
}
