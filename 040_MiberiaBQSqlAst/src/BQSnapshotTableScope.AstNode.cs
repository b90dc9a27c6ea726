/*
 * Defines a table-scope syntax node whose only child is the BQKeyword stored as Snapshot. The
 * internal constructors check the keyword for null and then delegate to the storing constructors,
 * while the error constructors leave it null. The keyword is exposed as slot 0, written and read
 * by the nested Serializer, and passed to BQEmit by Copy and Replace. The Builder has no member
 * accessors: it copies its origin node when there is one, and otherwise emits a node from the
 * builder's Comments.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.BQ.Sql.Ast
{
    public partial class BQSnapshotTableScope : SqlTableScope
    {
        /// <summary>
        /// Null on error nodes, because only the constructors that take a keyword assign it.
        /// </summary>
        public readonly BQKeyword Snapshot;
        public const string NodeName = "SnapshotTableScope";

        /// <summary>
        /// A null keyword throws ArgumentNullException before the base constructor runs; the 0 only
        /// picks the storing overload.
        /// </summary>
        internal BQSnapshotTableScope(BQKeyword snapshot)
            : this(MemberValidation(snapshot) ? snapshot : null, 0)
        {
        }

        /// <summary>
        /// Throws on null and otherwise returns true, so the callers' conditional always passes the
        /// keyword through.
        /// </summary>
        private static bool MemberValidation(BQKeyword snapshot)
        {
            if (snapshot == null) {
                throw new ArgumentNullException("Snapshot", "BQSnapshotTableScope must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores without checking; the Serializer uses this path.
        /// </summary>
        protected BQSnapshotTableScope(BQKeyword snapshot, int __filler) : base(0)
        {
            _ = InitToken;
            Snapshot = snapshot;
        }

        /// <summary>
        /// Same check as above but keeps the location; the swapped argument order resolves to the
        /// protected storing constructor.
        /// </summary>
        internal BQSnapshotTableScope(BQKeyword snapshot, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(snapshot) ? snapshot : null)
        {
        }

        protected BQSnapshotTableScope(ref LocationInfo locationInfo, BQKeyword snapshot) : base(ref locationInfo, false)
        {
            _ = InitToken;
            Snapshot = snapshot;
        }

        protected BQSnapshotTableScope(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        protected internal BQSnapshotTableScope(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always passes true as isError; NodeFactory creates location-based error nodes with this.
        /// </summary>
        protected internal BQSnapshotTableScope(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        protected BQSnapshotTableScope(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        protected override int AstType { get { return BQConstants.SnapshotTableScope; } }

        /// <summary>
        /// Only index 0 is valid, which matches a SlotCount of 1; any other index throws
        /// ArgumentException.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(Snapshot);
            throw new ArgumentException("Index out of bounds");
        }

        protected override int SlotCount { get { return 1; } }

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        public static new Factory<BQSnapshotTableScope, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        private class NodeFactory : Factory<BQSnapshotTableScope, Builder>
        {
            protected override BQSnapshotTableScope CreateErrorNode(ref LocationInfo location)
            {
                return new BQSnapshotTableScope(ref location);
            }

            protected override BQSnapshotTableScope CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new BQSnapshotTableScope(text);
            }

            public override Builder CreateBuilder(BQSnapshotTableScope node)
            {
                return new Builder(node);
            }
        }

        private static readonly Zenletia.Common.Nil InitToken;

        #region Copy

        /// <summary>
        /// Hands Snapshot to BQEmit as it is, with no Copy call on the child, then registers the
        /// new node through TrackCopy.
        /// </summary>
        public BQSnapshotTableScope Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = BQEmit.Instance.CreateSnapshotTableScope(Snapshot);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// The new node wraps whatever ctx.Apply returns for the keyword.
        /// </summary>
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return BQEmit.Instance.CreateSnapshotTableScope(ctx.Apply(Snapshot));
        }

        #endregion

        public override LanguageServices Services { get { return BQLanguageServices.Instance; } }

    #region Serializer

        /// <summary>
        /// MEF-exported serializer delegate identified by the constant uniqueKey.
        /// </summary>
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<BQSnapshotTableScope>
        {
            public override long Key {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(BQSnapshotTableScope node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Snapshot);
            }

            protected override BQSnapshotTableScope CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads the keyword back through the unchecked constructor, so no null validation
                // runs.
                return new BQSnapshotTableScope((BQKeyword)ctx.Read(), 0);
            }
        }

        #endregion

        const long uniqueKey = 639276723730046979;

        /// <summary>
        /// Sets InitToken from the language services before first use of the type.
        /// </summary>
        static BQSnapshotTableScope()
        {
            InitToken = BQLanguageServices.InitToken;
        }

    #region Builder

        /// <summary>
        /// Builder class for constructing BQSnapshotTableScope.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<BQSnapshotTableScope>
        {
            /// <summary>
            /// There is no member to seed, so an origin is only kept by the base.
            /// </summary>
            public Builder(BQSnapshotTableScope origin = null) : base(origin)
            {
            }

            public override int TypeId { get { return BQConstants.SnapshotTableScope; } }

            /// <summary>
            /// With an origin set, the builder returns a tracked copy of it using CopyTrackerToken;
            /// only a builder without an origin emits a new node.
            /// </summary>
            protected override BQSnapshotTableScope BuildImpl()
            {
                if (Origin != null) {
                    return Origin.Copy(CopyTrackerToken);
                }

                try
                {
                    // BQEmit receives only the builder's Comments here, and any
                    // ArgumentNullException is rethrown as a missing-member exception.
                    return BQEmit.Instance.SnapshotTableScope(Comments);
                }
                catch (ArgumentNullException cause)
                {
                    throw GetMissingMemberException(cause);
                }
            }
        }

        #endregion
    }
}
