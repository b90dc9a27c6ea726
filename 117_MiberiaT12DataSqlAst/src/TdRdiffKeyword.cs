/*
 * Represents the RDIFF keyword as an AST node that wraps one TdKeyword, exposed as Keyword and
 * Rdiff and reported as slot 0. Outside code creates nodes through the null-checking internal
 * constructors, through Builder (which copies an origin or has TdEmit emit a node from comments),
 * or through the MEF-exported Serializer, which stores and restores the single keyword. Copy and
 * Replace rebuild the node with TdEmit, passing the keyword unchanged or after the replacer
 * context has been applied.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// RDIFF
    /// </summary>
    public class TdRdiffKeyword : TdRdiffLdiffKeyword
    {
        /// <summary>
        /// The name of the AST node.
        /// </summary>
        public new const string NodeName = "RdiffKeyword";
        /// <summary>
        /// Cached NodeFactory instance, filled on the first read of Factory.
        /// </summary>
        static NodeFactory factory;
        /// <summary>
        /// Serializer.Key returns this constant; the TdLdiffKeyword serializer uses a different
        /// one.
        /// </summary>
        const long uniqueKey = 639276723624241938L;

        /* #region Properties */

        /// <summary>
        /// Keyword RDIFF
        /// </summary>
        /// <value>
        /// A <see cref="TdKeyword" />
        /// </value>
        public TdKeyword Rdiff { get { return Keyword; } }


        /* #endregion Properties */
        /* #region Constructors */

        /// <summary/>
        [ExcludeFromCodeCoverage]
        internal TdRdiffKeyword(TdKeyword keyword) :
            this(MemberValidation(keyword) ? keyword : null, 0)
        { }

        /// <summary>
        /// Runs inside constructor initializers, where statements are not allowed, so a null
        /// keyword throws before the base constructor runs. Because it returns true or throws, the
        /// argument always passes through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdKeyword keyword)
        {
            if (keyword == null)
                throw new System.ArgumentNullException("Keyword", "TdRdiffKeyword must not contain null members.");

            return true;
        }

        /// <summary>
        /// The filler parameter separates this unchecked overload from the validating internal
        /// constructor that takes the same TdKeyword. The serializer calls this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdRdiffKeyword(TdKeyword keyword, int __filler) :
            base(keyword, 0)
        { }

        // SerializerDelegator constructor
        /// <summary/>
        [ExcludeFromCodeCoverage]
        internal TdRdiffKeyword(TdKeyword keyword, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(keyword) ? keyword : null)
        { }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected TdRdiffKeyword(ref LocationInfo locationInfo, TdKeyword keyword) :
            base(ref locationInfo, keyword)
        { }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected TdRdiffKeyword(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        { }

        // Broken constructors

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected internal TdRdiffKeyword(Sequence<PlainAtom> text) :
            base(text)
        { }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected internal TdRdiffKeyword(ref LocationInfo locationInfo) :
            base(ref locationInfo, true)
        { }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected TdRdiffKeyword(PlainAtom node) :
            base(node)
        { }

        /* #endregion Constructors */
        /* #region Methods */


        /* #region AST node methods */

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Matches the TypeId that Builder returns.
            get { return TdConstants.RdiffKeyword; }
        }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only index 0, the keyword, is valid, which agrees with SlotCount of 1. Other indexes
            // throw.
            switch (index)
            {
                case 0: return slot.Fill(Keyword);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        public static Factory<TdRdiffKeyword, TdRdiffKeyword.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdRdiffKeyword, TdRdiffKeyword.Builder>
        {
            /// <summary>
            /// A location-based error node goes through the constructor that passes isError true,
            /// so it carries no keyword.
            /// </summary>
            protected override TdRdiffKeyword CreateErrorNode(ref LocationInfo location)
            {
                return new TdRdiffKeyword(ref location);
            }

            protected override TdRdiffKeyword CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdRdiffKeyword(text);
            }

            public override TdRdiffKeyword.Builder CreateBuilder(TdRdiffKeyword node)
            {
                return new TdRdiffKeyword.Builder(node);
            }
        }



        /// <summary/>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdRdiffKeyword>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// One child is written here, and CreateObject must read exactly that one value back.
            /// </summary>
            protected override void WriteChildren(TdRdiffKeyword node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
            }

            protected override TdRdiffKeyword CreateObject(SerializerContext ctx)
            {
                // The value read is cast to TdKeyword, so any other type in the stream here raises
                // InvalidCastException.
                return new TdRdiffKeyword((TdKeyword)ctx.Read(), 0);
            }
        }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdRdiffKeyword>
        {
            public Builder(TdRdiffKeyword origin = null) :
                base(origin)
            { }

            public override int TypeId
            {
                get { return TdConstants.RdiffKeyword; }
            }

            /// <summary>
            /// Copying the origin takes priority over emitting. Without an origin, TdEmit builds
            /// the node from the builder's Comments.
            /// </summary>
            protected override TdRdiffKeyword BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);

                try
                {
                    return TdEmit.Instance.RdiffKeyword(Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from TdEmit is replaced by the exception that
                    // GetMissingMemberException returns for it.
                    throw GetMissingMemberException(e);
                }
            }
        }
        /* #endregion AST node methods */



        /* #region Overridden methods */




        [ExcludeFromCodeCoverage]
        protected override TdRdiffLdiffKeyword CopyRdiffLdiffKeyword(ICopyTrackerTokenSource trackerTokenSource)
        {
            // The base-typed copy hook forwards to the typed Copy, so base-level copying yields a
            // TdRdiffKeyword.
            return Copy(trackerTokenSource);
        }
        [ExcludeFromCodeCoverage]
        public TdRdiffKeyword Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The current Keyword reference is handed to TdEmit, and this method does not copy it.
            var copy = TdEmit.Instance.CreateRdiffKeyword(Keyword);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The keyword passes through ctx.Apply first, and a new node is emitted around
            // whatever it returns.
            return TdEmit.Instance.CreateRdiffKeyword(ctx.Apply(Keyword));
        }

        /* #endregion Overridden methods */
        /* #endregion Methods */
    }
}
