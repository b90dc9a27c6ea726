/*
 * Represents a logging-frequency variant made of three keywords: First, And and Last. Validated
 * constructors require all three to be non-null, while error constructors leave them null.
 * Traversal exposes them as slots 0, 1 and 2 in that order, and Copy and Replace rebuild the node
 * through TdEmit.Instance. The exported serializer writes and reads them in the same order under a
 * fixed key. The nested Builder copies an origin node or asks TdEmit for a new one.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using global::Miberia.AnsiSql.AST;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Serialization;

    public class TdLoggingFrecuencyFirstAndLast : TdLoggingFrecuency
    {
        /// <summary>
        /// The non-error constructors set the three keyword fields together; all three stay null in
        /// error nodes.
        /// </summary>
        public readonly global::Miberia.AnsiSql.AST.SqlKeyword First;
        public readonly global::Miberia.AnsiSql.AST.SqlKeyword And;
        public readonly global::Miberia.AnsiSql.AST.SqlKeyword Last;
        public const string NodeName = "LoggingFrecuencyFirstAndLast";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723623767018L;

        /// <summary>
        /// Validation runs in the initializer, before the base constructor. Only first goes through
        /// the ternary, but a true result means and and last were checked as well.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdLoggingFrecuencyFirstAndLast(global::Miberia.AnsiSql.AST.SqlKeyword first, global::Miberia.AnsiSql.AST.SqlKeyword @and, global::Miberia.AnsiSql.AST.SqlKeyword last) : this(MemberValidation(first, @and, last) ? first : null, @and, last, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlKeyword first, global::Miberia.AnsiSql.AST.SqlKeyword @and, global::Miberia.AnsiSql.AST.SqlKeyword last)
        {
            // The checks run First, And, Last, and the first null found wins. With and and last
            // both null, for example, the exception names "And", not "Last".
            string missing = first is null ? "First" : @and is null ? "And" : last is null ? "Last" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "TdLoggingFrecuencyFirstAndLast must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unvalidated form, used after MemberValidation and by Serializer.CreateObject; __filler
        /// only separates the signature.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdLoggingFrecuencyFirstAndLast(global::Miberia.AnsiSql.AST.SqlKeyword first, global::Miberia.AnsiSql.AST.SqlKeyword @and, global::Miberia.AnsiSql.AST.SqlKeyword last, int __filler) : base(0)
        {
            First = first;
            And = @and;
            Last = last;
        }
        /// <summary>
        /// Validated like the three-argument constructor, but it also records locationInfo and
        /// passes isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdLoggingFrecuencyFirstAndLast(global::Miberia.AnsiSql.AST.SqlKeyword first, global::Miberia.AnsiSql.AST.SqlKeyword @and, global::Miberia.AnsiSql.AST.SqlKeyword last, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(first, @and, last) ? first : null, @and, last) { }
        [ExcludeFromCodeCoverage]
        protected TdLoggingFrecuencyFirstAndLast(ref LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlKeyword first, global::Miberia.AnsiSql.AST.SqlKeyword @and, global::Miberia.AnsiSql.AST.SqlKeyword last) : base(ref locationInfo, false)
        {
            First = first;
            And = @and;
            Last = last;
        }
        [ExcludeFromCodeCoverage]
        protected TdLoggingFrecuencyFirstAndLast(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal TdLoggingFrecuencyFirstAndLast(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Error form: isError is true and all three fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdLoggingFrecuencyFirstAndLast(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected TdLoggingFrecuencyFirstAndLast(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.LoggingFrecuencyFirstAndLast;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order (0 First, 1 And, 2 Last) follows source order. A negative index or one of
            // 3 or more throws ArgumentException.
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)First);
                case 1:
                    return slot.Fill((Atom)And);
                case 2:
                    return slot.Fill((Atom)Last);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases GetSlot handles.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Created on first read and kept in the static field for later reads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TdLoggingFrecuencyFirstAndLast, Builder> Factory => factory ??= new NodeFactory();

        [ExcludeFromCodeCoverage]
        public TdLoggingFrecuencyFirstAndLast Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The copy reuses the same three keyword references, and TrackCopy records it with the
            // optional token source.
            TdLoggingFrecuencyFirstAndLast copy = TdEmit.Instance.CreateLoggingFrecuencyFirstAndLast(First, And, Last);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each keyword passes through ctx.Apply separately, and the results form a new node;
            // this node is left unchanged.
            return TdEmit.Instance.CreateLoggingFrecuencyFirstAndLast(
                ctx.Apply<global::Miberia.AnsiSql.AST.SqlKeyword>(First),
                ctx.Apply<global::Miberia.AnsiSql.AST.SqlKeyword>(And),
                ctx.Apply<global::Miberia.AnsiSql.AST.SqlKeyword>(Last));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TdLoggingFrecuencyFirstAndLast, Builder>
        {
            protected override TdLoggingFrecuencyFirstAndLast CreateErrorNode(ref LocationInfo location)
            {
                return new TdLoggingFrecuencyFirstAndLast(ref location);
            }
            protected override TdLoggingFrecuencyFirstAndLast CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdLoggingFrecuencyFirstAndLast(text);
            }
            public override Builder CreateBuilder(TdLoggingFrecuencyFirstAndLast node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdLoggingFrecuencyFirstAndLast>
        {
            public override long Key => TdLoggingFrecuencyFirstAndLast.uniqueKey;
            protected override void WriteChildren(TdLoggingFrecuencyFirstAndLast node, SerializerContext ctx)
            {
                // The write order First, And, Last must match the three reads in CreateObject,
                // because values are read back by position.
                ctx.Write(node.First);
                ctx.Write(node.And);
                ctx.Write(node.Last);
            }
            protected override TdLoggingFrecuencyFirstAndLast CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the first ctx.Read fills First, the
                // second And and the third Last. The filler constructor skips the null checks.
                return new TdLoggingFrecuencyFirstAndLast((global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdLoggingFrecuencyFirstAndLast>
        {
            public Builder(TdLoggingFrecuencyFirstAndLast origin = null) : base(origin) { }

            public override int TypeId => TdConstants.LoggingFrecuencyFirstAndLast;

            protected override TdLoggingFrecuencyFirstAndLast BuildImpl()
            {
                // An origin is copied with CopyTrackerToken. Otherwise
                // TdEmit.Instance.LoggingFrecuencyFirstAndLast builds the node from Comments, and
                // any ArgumentNullException it throws is rethrown via GetMissingMemberException.
                if (Origin is not null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.LoggingFrecuencyFirstAndLast(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
