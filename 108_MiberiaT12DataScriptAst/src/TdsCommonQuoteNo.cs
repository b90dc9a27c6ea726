/*
 * Represents the CommonQuoteNo variant of TdsCommonQuoteOption as an immutable node whose only
 * child is the No keyword. The internal constructors reject a null keyword, while the serializer
 * constructs through an unvalidated overload. Copy, Replace and the Builder create new nodes
 * through TdsEmit.Instance, and since the keyword is the only child, none of them takes any member
 * to override.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// Ast node for symbol CommonQuoteNo
    /// </summary>
    public class TdsCommonQuoteNo : TdsCommonQuoteOption
    {
        public readonly TdsKeyword No;
        public const string NodeName = "CommonQuoteNo";

        /// <summary>
        /// MemberValidation throws or returns true, so no is passed on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsCommonQuoteNo(TdsKeyword no)
            : this (MemberValidation(no) ? no : null, 0)
        {
        }

        /// <summary>
        /// Returns true rather than void so it can be called inside the constructor initializers'
        /// conditional expressions; it throws ArgumentNullException naming No when the keyword is
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword no)
        {
            var name = no == null ? "No" : null;
            if (name != null)
            {
                throw new ArgumentNullException(name, "TdsCommonQuoteNo must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int argument only separates this unvalidated overload from the validating one;
        /// CreateObject calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsCommonQuoteNo(TdsKeyword no, int __filler)
            : base( 0)
        {
            No = no;
        }

        [ExcludeFromCodeCoverage]
        internal TdsCommonQuoteNo(TdsKeyword no, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(no) ? no : null)
        {
        }

        /// <summary>
        /// Passes false to the base, so a node built here with a keyword and a location is not an
        /// error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsCommonQuoteNo(ref LocationInfo locationInfo, TdsKeyword no)
            : base(ref locationInfo, false)
        {
            No = no;
        }

        /// <summary>
        /// Leaves No null; this overload serves the error-node paths.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsCommonQuoteNo(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsCommonQuoteNo(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Marks the node as an error by passing true; NodeFactory uses it to create error nodes at
        /// a source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsCommonQuoteNo(ref LocationInfo locationInfo)
            : this(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsCommonQuoteNo(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdsConstants.CommonQuoteNo; }
        }

        /// <summary>
        /// Only index 0 is valid, in line with a SlotCount of 1; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(No);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        #region Factory

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsCommonQuoteNo, Builder>
        {
            protected override TdsCommonQuoteNo CreateErrorNode(ref LocationInfo location)
            {
                return new TdsCommonQuoteNo( ref location);
            }
            protected override TdsCommonQuoteNo CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsCommonQuoteNo(text);
            }
            public override Builder CreateBuilder(TdsCommonQuoteNo node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The factory is created on the first read and reused for later reads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdsCommonQuoteNo, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        private static NodeFactory factory;
        #endregion

        /// <summary>
        /// Builds a new TdsCommonQuoteNo copying all the properties from the current node.
        /// Optionally allows to overwrite one or multiple properties.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsCommonQuoteNo Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // No is reused as it is, so the copy matches this node's content and differs only in
            // being a new instance passed to TrackCopy.
            TdsCommonQuoteNo node = TdsEmit.Instance.CreateCommonQuoteNo(
                No);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The keyword goes through the replacer context and a new node is emitted; this node
            // stays as it was.
            return TdsEmit.Instance.CreateCommonQuoteNo(
                ctx.Apply(No));
        }

        #region Serialization

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TdsCommonQuoteNo>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TdsCommonQuoteNo node, SerializerContext ctx)
            {
                // CreateObject reads this single child back and casts it to TdsKeyword.
                ctx.Write(node.No);
            }

            protected override TdsCommonQuoteNo CreateObject(SerializerContext ctx)
            {
                return new TdsCommonQuoteNo((TdsKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Returned by Serializer.Key to identify this serializer.
        /// </summary>
        private const long uniqueKey = 639276723738862172L;
        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsCommonQuoteNo>
        {
            /// <summary>
            /// Nothing is copied from the origin into builder state, since the node has no member
            /// to override; BuildImpl copies the origin as a whole.
            /// </summary>
            public Builder(TdsCommonQuoteNo origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get { return TdsConstants.CommonQuoteNo; }
            }

            /// <summary>
            /// With an origin, copies it along with the tracker token. Without one, it emits a node
            /// from the comments alone, passing no keyword. An ArgumentNullException from the
            /// emitter is replaced by the exception from GetMissingMemberException.
            /// </summary>
            protected override TdsCommonQuoteNo BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);
                try
                {
                    return TdsEmit.Instance.CommonQuoteNo(Comments);
                }
                catch (ArgumentNullException ane)
                {
                    throw GetMissingMemberException(ane);
                }
            }
        }
        #endregion
    }
}
