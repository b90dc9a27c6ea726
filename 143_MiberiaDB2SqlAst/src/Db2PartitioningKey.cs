/*
 * Represents the Db2 PARTITIONING KEY distribution as an immutable node with exactly two keyword
 * children, PARTITIONING then Key. The internal constructors reject a null for either child. The
 * serializer writes the children in that order and reads them back through the filler constructor
 * without checks, and GetSlot exposes them as slots 0 and 1. Copy and Replace emit new nodes
 * through Db2Emit. The Builder has no members to change: it either copies an existing node or asks
 * Db2Emit for a new one with comments.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    public class Db2PartitioningKey : Db2Distribution
    {
        public readonly Db2Keyword PARTITIONING;
        public readonly SqlKeyword Key;

        public const string NodeName = "PartitioningKey";

        /// <summary>
        /// Identifies this node type in serialized data through Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723740179159L;

        private static Db2PartitioningKey.NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<Db2PartitioningKey, Db2PartitioningKey.Builder> Factory => factory ??= new NodeFactory();

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2PartitioningKey, Db2PartitioningKey.Builder>
        {
            /// <summary>
            /// Error nodes leave PARTITIONING and Key at their defaults.
            /// </summary>
            protected override Db2PartitioningKey CreateErrorNode(ref LocationInfo location) => new Db2PartitioningKey(ref location);

            protected override Db2PartitioningKey CreateErrorNode(Sequence<PlainAtom> text) => new Db2PartitioningKey(text);

            public override Db2PartitioningKey.Builder CreateBuilder(Db2PartitioningKey node) => new Db2PartitioningKey.Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2PartitioningKey>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The order must match CreateObject: PARTITIONING, then Key.
            /// </summary>
            protected override void WriteChildren(Db2PartitioningKey node, SerializerContext ctx)
            {
                ctx.Write<Db2Keyword>(node.PARTITIONING);
                ctx.Write<SqlKeyword>(node.Key);
            }

            /// <summary>
            /// The trailing 0 picks the filler constructor, so no null checks run on data that is
            /// read back.
            /// </summary>
            protected override Db2PartitioningKey CreateObject(SerializerContext ctx) => new(
                (Db2Keyword)ctx.Read(),
                (SqlKeyword)ctx.Read(),
                0);
        }

        [ExcludeFromCodeCoverage]
        public Db2PartitioningKey Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var t = Db2Emit.Instance.CreatePartitioningKey(PARTITIONING, Key);
            TrackCopy(t, trackerTokenSource);
            return t;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => Db2Emit.Instance.CreatePartitioningKey(ctx.Apply(PARTITIONING), ctx.Apply(Key));

        // Eclipse Formatter Tag OFF
        #region Copy Ctors

        [ExcludeFromCodeCoverage]
        internal Db2PartitioningKey(Db2Keyword pARTITIONING, SqlKeyword key)
            : this(MemberValidation(pARTITIONING, key) ? pARTITIONING : default, key, 0)
        { }

        /// <summary>
        /// Throws ArgumentNullException naming PARTITIONING if it is null, otherwise Key if that is
        /// null. It returns true so it can run inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Db2Keyword pARTITIONING, SqlKeyword key)
        {
            var p = pARTITIONING == null ? "PARTITIONING" : key == null ? "Key" : default(string);
            if (p != null) throw new ArgumentNullException(p, "Db2PartitioningKey must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns the children as given with no checks; the int only selects this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2PartitioningKey(Db2Keyword pARTITIONING, SqlKeyword key, int __filler)
            : base(default(int))
        {
            PARTITIONING = pARTITIONING;
            Key = key;
        }

        [ExcludeFromCodeCoverage]
        internal Db2PartitioningKey(Db2Keyword pARTITIONING, SqlKeyword key, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(pARTITIONING, key) ? pARTITIONING : default, key)
        { }

        /// <summary>
        /// Keeps the source location and marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2PartitioningKey(ref LocationInfo locationInfo, Db2Keyword pARTITIONING, SqlKeyword key)
            : base (ref locationInfo, false)
        {
            PARTITIONING = pARTITIONING;
            Key = key;
        }

        /// <summary>
        /// Sets only the location and error flag; both children keep their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2PartitioningKey(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        #endregion Copy Ctors

        #region Error Ctors

        [ExcludeFromCodeCoverage]
        protected internal Db2PartitioningKey(Sequence<PlainAtom> text)
            : base(text)
        { }

        [ExcludeFromCodeCoverage]
        protected internal Db2PartitioningKey(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        #endregion Error Ctors

        #region Wild Card Ctors

        [ExcludeFromCodeCoverage]
        protected Db2PartitioningKey(PlainAtom node) : base(node) { }

        #endregion Wild Card Ctors

        // Eclipse Formatter Tag ON

        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.PartitioningKey;

        /// <summary>
        /// Index 0 is PARTITIONING and index 1 is Key; any other index throws ArgumentException, so
        /// SlotCount must stay 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(PARTITIONING);
                case 1: return slot.Fill(Key);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2PartitioningKey>
        {
            public Builder(Db2PartitioningKey origin = null)
                : base(origin) { }

            public override int TypeId => Db2Constants.PartitioningKey;

            protected override Db2PartitioningKey BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }

                try
                {
                    // Only Comments is passed, so this builder never chooses the keywords. Any
                    // ArgumentNullException raised while emitting is rethrown through
                    // GetMissingMemberException.
                    return Db2Emit.Instance.PartitioningKey(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
