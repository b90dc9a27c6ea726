/*
 * Represents a query-logging MODE or QUERY_LOGGING setting as an immutable node with a keyword and
 * a numeric assignment, both required. Nodes come from the checked constructors, from Copy and
 * Replace, which rebuild through TdEmit.Instance, or from the nested Builder. The Builder either
 * copies an origin node or emits a new one with its comments. GetSlot exposes Mode and
 * AssignNumber at positions 0 and 1, and the Serializer writes and reads them in the same order.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Syntax: {MODE | QUERY_LOGGING}[=] n
    /// </summary>
    public class TdQueryLoggingMode : TdCompound
    {
        /// <summary>
        /// The set [{MODE | QUERY_LOGGING}] of node's members.
        /// </summary>
        public readonly TdKeyword Mode;
        /// <summary>
        /// The set [n] of node's members.
        /// </summary>
        public readonly TdAssignNumber AssignNumber;
        
        public const string NodeName = "QueryLoggingMode";
        /// <summary>
        /// Built lazily by the Factory getter and reused after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Validation runs in the argument list, before the base constructor; because
        /// MemberValidation returns true or throws, mode is always passed through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdQueryLoggingMode(TdKeyword mode, TdAssignNumber assignNumber) : this(MemberValidation(mode, assignNumber) ? mode : default, assignNumber, 0) { }
        /// <summary>
        /// Checks Mode first, so if both members are null only "Mode" is named in the exception.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword mode, TdAssignNumber assignNumber)
        {
            var missingMemberName =
                mode == null ? "Mode" :
                assignNumber == null ? "AssignNumber" :
                null;
            if (missingMemberName != null)
                throw new ArgumentNullException(missingMemberName, $"{nameof(TdQueryLoggingMode)} must not contain null members.");
            return true;
        }
        /// <summary>
        /// The int parameter only separates this overload from the others; it stores the members
        /// without checks and is what CreateObject calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdQueryLoggingMode(TdKeyword mode, TdAssignNumber assignNumber, int __filler) : base(0)
        {
            this.Mode = mode;
            this.AssignNumber = assignNumber;
        }
        /// <summary>
        /// Validates like the unlocated overload, then records the location on a node not marked as
        /// an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdQueryLoggingMode(TdKeyword mode, TdAssignNumber assignNumber, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(mode, assignNumber) ? mode : default, assignNumber) { }
        [ExcludeFromCodeCoverage]
        protected TdQueryLoggingMode(ref LocationInfo locationInfo, TdKeyword mode, TdAssignNumber assignNumber) : base(ref locationInfo, false)
        {
            this.Mode = mode;
            this.AssignNumber = assignNumber;
        }
        /// <summary>
        /// The error and raw-text constructors set neither member, so Mode and AssignNumber stay
        /// null on those nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdQueryLoggingMode(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal TdQueryLoggingMode(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal TdQueryLoggingMode(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected TdQueryLoggingMode(PlainAtom node) : base(node) { }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.QueryLoggingMode; } }
        /// <summary>
        /// Index 0 is Mode and index 1 is AssignNumber; any other index throws, which matches the
        /// SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Mode);
                case 1: return slot.Fill(AssignNumber);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        [ExcludeFromCodeCoverage]
        public static new Factory<TdQueryLoggingMode, Builder> Factory
        {
            get
            {
                if (factory == null)
                    factory = new NodeFactory();
                return factory;
            }
        }
        /// <summary>
        /// Only AssignNumber can be changed: null keeps the current value, and Mode is always
        /// carried over.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdQueryLoggingMode Copy(TdAssignNumber assignNumber = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdEmit.Instance.CreateQueryLoggingMode(Mode, (assignNumber ?? AssignNumber));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to both members and emits a new node from the results.
            return TdEmit.Instance.CreateQueryLoggingMode(ctx.Apply(Mode), ctx.Apply(AssignNumber));
        }
        /// <summary>
        /// Gives the generic Factory this type's error-node constructors and its builder
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdQueryLoggingMode, Builder>
        {
            protected override TdQueryLoggingMode CreateErrorNode(ref LocationInfo location)
            {
                return new TdQueryLoggingMode(ref location);
            }
            protected override TdQueryLoggingMode CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdQueryLoggingMode(text);
            }
            public override Builder CreateBuilder(TdQueryLoggingMode node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Builds TdQueryLoggingMode nodes, and serves as a base class for other builders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdQueryLoggingMode>
        {
            /// <summary>
            /// An origin node preloads AssignNumber; Mode is not a builder member, so it comes from
            /// the origin or from TdEmit.
            /// </summary>
            public Builder(TdQueryLoggingMode origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.assignNumber.Value = origin.AssignNumber;
                }
            }
            public override int TypeId { get { return TdConstants.QueryLoggingMode; } }
            private Member<TdAssignNumber> assignNumber;
            public TdAssignNumber AssignNumber
            {
                get { return this.assignNumber.Value; }
                // Null is rejected here, at assignment, rather than when the node is built.
                set { this.assignNumber.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(AssignNumber)} value can't be null."), this); }
            }
            public TBuilder GetAssignNumberBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdAssignNumber where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return GetBuilder(factory, ref this.assignNumber); }
            public void SetAssignNumberBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdAssignNumber
            { assignNumber.SetBuilder(builder, this); }
            public MemberProxy<TdAssignNumber> GetAssignNumberSlot() { return CreateMemberProxy(this, b => ref b.assignNumber); }
            /// <summary>
            /// With an origin, the build is a Copy that takes the builder's AssignNumber and its
            /// copy-tracking token. Without one, a new node is emitted with the collected comments,
            /// and an ArgumentNullException is turned into the missing-member exception from
            /// GetMissingMemberException.
            /// </summary>
            protected override TdQueryLoggingMode BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(
                        assignNumber.GetValue(), CopyTrackerToken);
                try
                {
                    return TdEmit.Instance.QueryLoggingMode(
                        assignNumber.GetValue(), Comments);
                }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
        /// <summary>
        /// This class defines how to serialize 'TdQueryLoggingMode' nodes.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdQueryLoggingMode>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Writes Mode, then AssignNumber; CreateObject reads them back in the same order.
            /// </summary>
            protected override void WriteChildren(TdQueryLoggingMode node, SerializerContext ctx)
            {
                ctx.Write(node.Mode);
                ctx.Write(node.AssignNumber);
            }
            protected override TdQueryLoggingMode CreateObject(SerializerContext ctx)
            {
                // Goes through the filler constructor, so the members read back are not
                // null-checked and no location is set.
                return new TdQueryLoggingMode((TdKeyword)ctx.Read(), (TdAssignNumber)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Serves as this node's serializer Key.
        /// </summary>
        const long uniqueKey = 639276723623801643;
    }
}
