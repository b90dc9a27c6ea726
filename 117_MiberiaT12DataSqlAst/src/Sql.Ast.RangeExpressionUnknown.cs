/*
 * Defines the syntax-tree node for a range expression made of a single required UNKNOWN keyword,
 * with factory, copy, replacement, serializer and builder support. It derives from
 * TdAbstractRangeExpression, so it can be used wherever that base range type is expected.
 * Constructors that take the keyword validate it through MemberValidation, except the int-filler
 * overload that the serializer uses. The keyword is the only child and sits in slot 0. Copy,
 * Replace and the Builder create new nodes through TdEmit.Instance.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using TdNode = Miberia.T12Data.Sql.Ast.TdRangeExpressionUnknown;
using TdBuilder = Zenletia.Common.AST.IAstBuilder<Miberia.T12Data.Sql.Ast.TdRangeExpressionUnknown>;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdRangeExpressionUnknown : TdAbstractRangeExpression
    {
#pragma warning disable CA1802
        /// <summary>
        /// The new modifier hides the inherited NodeName with this node's own name.
        /// </summary>
        public new const string NodeName = "RangeExpressionUnknown";
#pragma warning restore CA1802
        
        /// <summary>
        /// Gets the required  UNKNOWN token.
        /// </summary>
        public readonly SqlKeyword Unknown;
        
        /// <summary>
        /// Validating constructor: a null keyword throws ArgumentNullException naming Unknown;
        /// otherwise the keyword passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdRangeExpressionUnknown(SqlKeyword unknown): this(MemberValidation(unknown) ? unknown : null, 0) { }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword unknown)
        {
            string paramName = null;
            if (unknown == null) paramName = "Unknown";
            if (paramName != null) throw new ArgumentNullException(paramName, @"TdRangeExpressionUnknown must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// Non-validating constructor. The int only separates it from the validating overload, and
        /// the serializer relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdRangeExpressionUnknown(SqlKeyword unknown, int __filler): base(0)
        {
#pragma warning disable S2589, S2590
            this.Unknown = unknown;
#pragma warning restore S2589, S2590
        }
        
        [ExcludeFromCodeCoverage]
        internal TdRangeExpressionUnknown(SqlKeyword unknown, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(unknown) ? unknown : null) { }
        
        /// <summary>
        /// Passes isError false to the base, marking a node built from a real keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdRangeExpressionUnknown(ref LocationInfo locationInfo, SqlKeyword unknown): base(ref locationInfo, false)
        {
#pragma warning disable S2589, S2590
            this.Unknown = unknown;
#pragma warning restore S2589, S2590
        }
        
        /// <summary>
        /// These constructors leave Unknown null; NodeFactory uses the text and location forms for
        /// error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdRangeExpressionUnknown(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal TdRangeExpressionUnknown(Sequence<PlainAtom> text): base(text)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal TdRangeExpressionUnknown(ref LocationInfo locationInfo): base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected TdRangeExpressionUnknown(PlainAtom node): base(node)
        {
        }

        #region Base Members Overriden

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.RangeExpressionUnknown; }
        }

        /// <summary>
        /// Slot 0 is the keyword; any other index throws ArgumentException, matching SlotCount of
        /// 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
				case 0: return slot.Fill(Unknown);

                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        #endregion

        #region Static Construction Members

        /// <summary>
        /// Supplies the generic Factory with error nodes and with builders seeded from an existing
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdRangeExpressionUnknown, TdRangeExpressionUnknown.Builder>
        {
            protected override TdRangeExpressionUnknown CreateErrorNode(ref LocationInfo location)
            {
                return new TdRangeExpressionUnknown(ref location);
            }
            protected override TdRangeExpressionUnknown CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdRangeExpressionUnknown(text);
            }

            public override Builder CreateBuilder(TdRangeExpressionUnknown node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static TdRangeExpressionUnknown.NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdRangeExpressionUnknown, TdRangeExpressionUnknown.Builder> Factory { get { return factory ?? (factory = new TdRangeExpressionUnknown.NodeFactory()); } }
        #endregion
        
        #region Copy
        
        /// <summary>
        /// Returned as the serializer's Key for this node type.
        /// </summary>
        const long uniqueKey = 639276723623382492;

        /// <summary>Creates a copy of this node using the Td emitter and copy tokens. On the copy operation all tokens related to this node will also be created and tracked.</summary>
        [ExcludeFromCodeCoverage]
        public TdRangeExpressionUnknown Copy
        (
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // Takes no member arguments; the copy is emitted from this node's own Unknown and then
            // tracked.
            var copy = TdEmit.Instance.CreateRangeExpressionUnknown(this.Unknown);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        #endregion Copy

        #region Replacement

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds through the emitter with the keyword mapped by ctx.Apply.
            return TdEmit.Instance.CreateRangeExpressionUnknown
            (
                ctx.Apply(this.Unknown)
            );
        }

        #endregion

        #region Serialization

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdRangeExpressionUnknown>
        {
            public override long Key { get { return TdRangeExpressionUnknown.uniqueKey; } }

            /// <summary>
            /// The single child written here is the one CreateObject reads back.
            /// </summary>
            protected override void WriteChildren(TdRangeExpressionUnknown node, SerializerContext ctx)
            {
                ctx.Write(node.Unknown);
            }

            /// <summary>
            /// Uses the filler constructor, so a null keyword read from the stream is not rejected.
            /// </summary>
            protected override TdRangeExpressionUnknown CreateObject(SerializerContext ctx)
            {
                return new TdRangeExpressionUnknown
                (
                (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                0);
            }
        }

        #endregion

        #region Base Properties

        #endregion Base Properties

        #region Builder

        /// <summary>Defines the helper class to create new TdRangeExpressionUnknown instances.</summary>
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<TdRangeExpressionUnknown>
        {
            /// <summary>
            /// Holds no member slots, so an origin needs no seeding beyond the base.
            /// </summary>
            public Builder(TdRangeExpressionUnknown origin = null): base(origin)
            {
            }
            public override int TypeId { get { return TdConstants.RangeExpressionUnknown; } }
            
            /// <summary>
            /// With an origin, the builder returns a tracked Copy. Otherwise it emits a new node,
            /// passing the builder's Comments as the only argument, and an ArgumentNullException is
            /// rethrown through GetMissingMemberException.
            /// </summary>
            protected override TdRangeExpressionUnknown BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.RangeExpressionUnknown(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        #endregion

    }
}
