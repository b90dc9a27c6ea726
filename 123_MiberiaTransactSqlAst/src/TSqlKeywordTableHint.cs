/*
 * Models a single keyword table hint as an immutable syntax-tree node holding one
 * TSqlTableHintKeyword child. Validating internal constructors reject a null keyword, protected
 * ones store it as given, and the remaining constructors produce error nodes without a keyword.
 * The node exposes the keyword through a single slot and makes copies and replacements through the
 * shared TSqlEmit instance. A MEF-exported serializer writes it and reads it back. The nested
 * Builder edits the keyword and either copies its origin or asks the emitter for a new node.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// The <see cref="TSqlKeywordTableHint"/> class implements the <see cref="TSqlTableHint"/> node.
    /// </summary>
    public class TSqlKeywordTableHint : TSqlTableHint
    {
        /// <summary>
        /// Null only on nodes from the error and text constructors, which never assign it.
        /// </summary>
        public readonly TSqlTableHintKeyword Hint;
        public const string NodeName = "KeywordTableHint";
        private static TSqlKeywordTableHint.NodeFactory factory;

        /// <summary>
        /// Returned as this node's serializer Key.
        /// </summary>
        private const long uniqueKey = 639276723842692041L;

        [ExcludeFromCodeCoverage]
        internal TSqlKeywordTableHint(TSqlTableHintKeyword hint) : this(MemberValidation(hint) ? hint : default, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlTableHintKeyword hint)
        {
            var argumentNullException = hint == null ? "Hint" : null;
            if (argumentNullException != null)
                throw new ArgumentNullException(argumentNullException, "TSqlKeywordTableHint must not contain null members.");
            return true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlKeywordTableHint"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlKeywordTableHint(TSqlTableHintKeyword hint, int __filler)
            : base(0)
        {
            // Stores the keyword without checking it; the serializer and subclasses reach this
            // overload through the otherwise unused __filler argument.
            this.Hint = hint;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlKeywordTableHint"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlKeywordTableHint(TSqlTableHintKeyword hint, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(hint) ? hint : default) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlKeywordTableHint"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlKeywordTableHint(ref LocationInfo locationInfo, TSqlTableHintKeyword hint)
            : base(ref locationInfo, false)
        {
            // Chosen by the validating location constructor through its swapped parameter order;
            // passes isError false.
            this.Hint = hint;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlKeywordTableHint(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        internal protected TSqlKeywordTableHint(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Location-only error node: isError is always true and Hint stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal protected TSqlKeywordTableHint(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlKeywordTableHint(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.KeywordTableHint;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                // Unlike a sequence child, the single keyword is placed into the slot by the slot
                // itself; indexes other than 0 throw ArgumentException.
                case 0: return slot.Fill(Hint);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static new Factory<TSqlKeywordTableHint, Builder> Factory => factory ?? (factory = new TSqlKeywordTableHint.NodeFactory());

        [ExcludeFromCodeCoverage]
        public TSqlKeywordTableHint Copy(TSqlTableHintKeyword hint = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Passing null, the default, keeps the existing Hint, so Copy() duplicates the node
            // and Copy(k) swaps in k. Either way the copy is handed to TrackCopy before it is
            // returned.
            var copy = TSqlEmit.Instance.CreateKeywordTableHint(hint != null ? hint : Hint);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Builds the replacement from the result of ctx.Apply on the keyword, without tracking
            // the copy.
            return TSqlEmit.Instance.CreateKeywordTableHint(ctx.Apply(Hint));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlKeywordTableHint, Builder>
        {
            protected override TSqlKeywordTableHint CreateErrorNode(ref LocationInfo location) { return new TSqlKeywordTableHint(ref location); }
            protected override TSqlKeywordTableHint CreateErrorNode(Sequence<PlainAtom> text) { return new TSqlKeywordTableHint(text); }
            public override Builder CreateBuilder(TSqlKeywordTableHint node) { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TSqlKeywordTableHint>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TSqlKeywordTableHint node, SerializerContext ctx)
            {
                ctx.Write(node.Hint);
            }

            protected override TSqlKeywordTableHint CreateObject(SerializerContext ctx)
            {
                // The cast throws InvalidCastException if the next value read is not a
                // TSqlTableHintKeyword. The node is built through the filler constructor, so no
                // null check runs.
                return new TSqlKeywordTableHint((TSqlTableHintKeyword) ctx.Read(), __filler: 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TSqlKeywordTableHint>
        {
            private TSqlTableHintKeyword hint;

            public Builder(TSqlKeywordTableHint origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.hint = origin.Hint;
                }
            }

            public override int TypeId => TSqlConstants.KeywordTableHint;

            public TSqlTableHintKeyword Hint
            {
                get => hint;
                set
                {
                    // Null is refused only for a builder without an origin. With an origin, a null
                    // Hint reaches Copy in BuildImpl and falls back to the origin's keyword:
                    // setting Hint = null on a builder for node N builds a copy of N with N's
                    // Hint.
                    if (Origin == null && value == null)
                        throw new ArgumentNullException("value", "Hint value can't be null.");
                    hint = value;
                    SetModified();
                }
            }

            protected override TSqlKeywordTableHint BuildImpl()
            {
                // With an origin, the result is always a tracked copy of it rather than a fresh
                // node.
                if (this.Origin != null)
                    return Origin.Copy(hint, CopyTrackerToken);
                try
                {
                    // Any ArgumentNullException from the emitter is replaced by the exception
                    // GetMissingMemberException builds from it.
                    return TSqlEmit.Instance.KeywordTableHint(hint);
                }
                catch (ArgumentNullException ane)
                {
                    throw GetMissingMemberException(ane);
                }
            }
        }
    }
}
