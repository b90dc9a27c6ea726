/*
 * Represents a logging-frequency variant that holds one keyword, Last. Validated constructors
 * reject a null keyword, and error constructors leave Last null. Traversal sees Last as the node's
 * single slot, and Copy and Replace rebuild the node through TdEmit.Instance. The exported
 * ISerializerDelegate serializer stores the keyword under its own key. The nested Builder copies
 * an origin node or requests a new one from TdEmit.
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

    public class TdLoggingFrecuencyLast : TdLoggingFrecuency
    {
        /// <summary>
        /// Null only in nodes made by the error constructors, which never assign it.
        /// </summary>
        public readonly global::Miberia.AnsiSql.AST.SqlKeyword Last;
        public const string NodeName = "LoggingFrecuencyLast";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723623767960L;

        /// <summary>
        /// Calling MemberValidation in the initializer makes a null last throw
        /// ArgumentNullException before the base constructor runs. Otherwise last passes through
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdLoggingFrecuencyLast(global::Miberia.AnsiSql.AST.SqlKeyword last) : this(MemberValidation(last) ? last : null, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlKeyword last)
        {
            // Never returns false: it either throws with parameter name "Last" or returns true.
            string missing = last is null ? "Last" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "TdLoggingFrecuencyLast must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Skips validation. It is reached after MemberValidation and from Serializer.CreateObject,
        /// and __filler serves only to separate signatures.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdLoggingFrecuencyLast(global::Miberia.AnsiSql.AST.SqlKeyword last, int __filler) : base(0)
        {
            Last = last;
        }
        /// <summary>
        /// Validated form that carries a location and passes isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdLoggingFrecuencyLast(global::Miberia.AnsiSql.AST.SqlKeyword last, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(last) ? last : null) { }
        [ExcludeFromCodeCoverage]
        protected TdLoggingFrecuencyLast(ref LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlKeyword last) : base(ref locationInfo, false)
        {
            Last = last;
        }
        [ExcludeFromCodeCoverage]
        protected TdLoggingFrecuencyLast(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal TdLoggingFrecuencyLast(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Error form for NodeFactory: isError is true and Last is never set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdLoggingFrecuencyLast(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected TdLoggingFrecuencyLast(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.LoggingFrecuencyLast;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 yields Last, and every other index throws ArgumentException, in line with
            // SlotCount of 1.
            if (index == 0)
            {
                return slot.Fill((Atom)Last);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// The factory is created on first access and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TdLoggingFrecuencyLast, Builder> Factory => factory ??= new NodeFactory();

        [ExcludeFromCodeCoverage]
        public TdLoggingFrecuencyLast Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Reuses the Last reference for the copy, then registers the copy through TrackCopy
            // with the optional token source.
            TdLoggingFrecuencyLast copy = TdEmit.Instance.CreateLoggingFrecuencyLast(Last);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Returns a new node built from the result of ctx.Apply for Last, because the readonly
            // field rules out editing this one.
            return TdEmit.Instance.CreateLoggingFrecuencyLast(ctx.Apply<global::Miberia.AnsiSql.AST.SqlKeyword>(Last));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TdLoggingFrecuencyLast, Builder>
        {
            protected override TdLoggingFrecuencyLast CreateErrorNode(ref LocationInfo location)
            {
                return new TdLoggingFrecuencyLast(ref location);
            }
            protected override TdLoggingFrecuencyLast CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdLoggingFrecuencyLast(text);
            }
            public override Builder CreateBuilder(TdLoggingFrecuencyLast node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdLoggingFrecuencyLast>
        {
            public override long Key => TdLoggingFrecuencyLast.uniqueKey;
            /// <summary>
            /// The single write must stay paired with the single ctx.Read in CreateObject.
            /// </summary>
            protected override void WriteChildren(TdLoggingFrecuencyLast node, SerializerContext ctx)
            {
                ctx.Write(node.Last);
            }
            protected override TdLoggingFrecuencyLast CreateObject(SerializerContext ctx)
            {
                // The filler constructor is used, so whatever ctx.Read returns, including null, is
                // stored unchecked.
                return new TdLoggingFrecuencyLast((global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdLoggingFrecuencyLast>
        {
            public Builder(TdLoggingFrecuencyLast origin = null) : base(origin) { }

            public override int TypeId => TdConstants.LoggingFrecuencyLast;

            protected override TdLoggingFrecuencyLast BuildImpl()
            {
                // With an origin, this returns its copy tagged with CopyTrackerToken. Otherwise
                // TdEmit.Instance.LoggingFrecuencyLast builds the node from Comments, and any
                // ArgumentNullException is turned into the exception from
                // GetMissingMemberException.
                if (Origin is not null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.LoggingFrecuencyLast(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
