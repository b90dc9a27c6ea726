/*
 * Holds a five-token option node: the base's Option_, a TdKeyword Nil, and the SQL keywords On, No
 * and Content. Construction through the internal constructors fails with ArgumentNullException if
 * any token is missing. Deserialization goes through a protected constructor that assigns without
 * checking. The five children keep a single order, Option_, Nil, On, No, Content, across GetSlot,
 * SlotCount, the serializer and Replace, and a change to one must be carried to the rest. Node
 * creation for copies, replacements and builders is routed through TdEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast {
    public class TdOptionNilOnNoContent : TdOptionOnNull {
        /// <summary>
        /// Nil is the only TdKeyword member; the other three are SqlKeyword.
        /// </summary>
        public readonly TdKeyword Nil;
        public readonly SqlKeyword On;
        public readonly SqlKeyword No;
        /// <summary>
        /// Error-node constructors do not assign Nil, On, No or Content, so all four are null on
        /// error nodes.
        /// </summary>
        public readonly SqlKeyword Content;

        #region Builder

        public const string NodeName = "OptionNilOnNoContent";
        private static NodeFactory factory;
        /// <summary>
        /// Serves as Serializer.Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723623834695L;

        [ExcludeFromCodeCoverage]
        internal TdOptionNilOnNoContent(SqlKeyword option_, TdKeyword nil, SqlKeyword on, SqlKeyword no, SqlKeyword content)
            : this(MemberValidation(option_, nil, on, no, content) ? option_ : null, nil, on, no, content, 0) {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword option_, TdKeyword nil, SqlKeyword on, SqlKeyword no, SqlKeyword content) {
            // Checks the five arguments in parameter order and names the first null one. If only
            // no and content are null, the exception names "No".
            var _isTokenObject = option_ == null ? "Option_"
                : (nil == null ? "Nil"
                : (on == null ? "On"
                : (no == null ? "No"
                : (content == null ? "Content"
                : null))));
            if (_isTokenObject != null) {
                throw new ArgumentNullException(_isTokenObject, "TdOptionNilOnNoContent must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected TdOptionNilOnNoContent(SqlKeyword option_, TdKeyword nil, SqlKeyword on, SqlKeyword no, SqlKeyword content, int __filler)
            : base(option_, 0) {
            Nil = nil;
            On = on;
            No = no;
            Content = content;
        }

        [ExcludeFromCodeCoverage]
        internal TdOptionNilOnNoContent(SqlKeyword option_, TdKeyword nil, SqlKeyword on, SqlKeyword no, SqlKeyword content, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(option_, nil, on, no, content) ? option_ : null, nil, on, no, content) {
        }

        [ExcludeFromCodeCoverage]
        protected TdOptionNilOnNoContent(ref LocationInfo locationInfo, SqlKeyword option_, TdKeyword nil, SqlKeyword on, SqlKeyword no, SqlKeyword content)
            : base(ref locationInfo, option_) {
            Nil = nil;
            On = on;
            No = no;
            Content = content;
        }

        [ExcludeFromCodeCoverage]
        protected TdOptionNilOnNoContent(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
        [ExcludeFromCodeCoverage]
        protected internal TdOptionNilOnNoContent(Sequence<PlainAtom> text) : base(text) {}
        /// <summary>
        /// Creates an error node at a location by passing true for isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdOptionNilOnNoContent(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
        [ExcludeFromCodeCoverage]
        protected TdOptionNilOnNoContent(PlainAtom node) : base(node) {}

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.OptionNilOnNoContent; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Five slots, 0 to 4, hence SlotCount 5. Any index outside that range throws
            // ArgumentException.
            switch (index) {
                case 0: return slot.Fill(Option_);
                case 1: return slot.Fill(Nil);
                case 2: return slot.Fill(On);
                case 3: return slot.Fill(No);
                case 4: return slot.Fill(Content);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }

        [ExcludeFromCodeCoverage]
        public static Factory<TdOptionNilOnNoContent, Builder> Factory {
            // Lazily creates the factory once and returns the cached instance on later calls.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdOptionNilOnNoContent, Builder> {
            protected override TdOptionNilOnNoContent CreateErrorNode(ref LocationInfo location) {
                return new TdOptionNilOnNoContent(ref location);
            }

            protected override TdOptionNilOnNoContent CreateErrorNode(Sequence<PlainAtom> text) {
                return new TdOptionNilOnNoContent(text);
            }

            public override Builder CreateBuilder(TdOptionNilOnNoContent node) {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdOptionNilOnNoContent> {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TdOptionNilOnNoContent node, SerializerContext ctx) {
                // Writes Option_, Nil, On, No, Content, the order CreateObject depends on.
                ctx.Write(node.Option_);
                ctx.Write(node.Nil);
                ctx.Write(node.On);
                ctx.Write(node.No);
                ctx.Write(node.Content);
            }

            protected override TdOptionNilOnNoContent CreateObject(SerializerContext ctx) {
                // The five Read calls run left to right, matching the write order. The second
                // value must be a TdKeyword, and the others SqlKeyword.
                return new TdOptionNilOnNoContent((SqlKeyword)ctx.Read(), (TdKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdOptionNilOnNoContent> {
            public Builder(TdOptionNilOnNoContent origin=null) : base(origin) {}

            public override int TypeId { get { return TdConstants.OptionNilOnNoContent; } }
        
            protected override TdOptionNilOnNoContent BuildImpl() {
                // Building from an origin returns a tracked copy of that origin.
                if(Origin != null) {
                    return Origin.Copy(CopyTrackerToken);
                
                } else {
                    try {
                        // Otherwise TdEmit creates the node from Comments. A missing member shows
                        // up as ArgumentNullException and is rethrown as the builder's
                        // missing-member exception.
                        return TdEmit.Instance.OptionNilOnNoContent(Comments);
                    } catch(ArgumentNullException e) {
                        throw GetMissingMemberException(e); 
                    }
                }
            }
        }
        #endregion // Builder

        [ExcludeFromCodeCoverage]
        protected override TdOptionOnNull CopyOptionOnNull(ICopyTrackerTokenSource trackerTokenSource) {
            // Gives the base's copy hook a result of the base type by delegating to Copy.
            return Copy(trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public TdOptionNilOnNoContent Copy(ICopyTrackerTokenSource trackerTokenSource=null) {
            // Creates the node from this node's five current tokens, then records it through
            // TrackCopy against the optional source.
            var node = TdEmit.Instance.CreateOptionNilOnNoContent(Option_, Nil, On, No, Content);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Passes all five children through ctx.Apply in slot order and emits a new node from
            // the results.
            return TdEmit.Instance.CreateOptionNilOnNoContent(ctx.Apply(Option_), ctx.Apply(Nil), ctx.Apply(On), ctx.Apply(No), ctx.Apply(Content));
        }
    }
}
