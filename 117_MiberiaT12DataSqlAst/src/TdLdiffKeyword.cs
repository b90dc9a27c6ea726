/*
 * Represents the LDIFF keyword as an AST node with one TdKeyword child, which Keyword and Ldiff
 * expose and which is the node's only slot. Nodes come from internal constructors that reject a
 * null keyword, from the nested Builder, or from the exported Serializer, which writes the keyword
 * and reads it back. Copy and Replace both rebuild the node through TdEmit: Copy passes the same
 * keyword, and Replace passes the keyword after the replacer context has been applied.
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
    /// LDIFF
    /// </summary>
    public class TdLdiffKeyword : TdRdiffLdiffKeyword
    {
        /// <summary>
        /// The name of the AST node.
        /// </summary>
        public new const string NodeName = "LdiffKeyword";
        static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key; the TdRdiffKeyword serializer returns a different constant.
        /// </summary>
        const long uniqueKey = 639276723624242823L;

        /* #region Properties */

        /// <summary>
        /// Keyword LDIFF
        /// </summary>
        /// <value>
        /// A <see cref="TdKeyword" />
        /// </value>
        public TdKeyword Ldiff { get { return Keyword; } }


        /* #endregion Properties */
        /* #region Constructors */

        /// <summary/>
        [ExcludeFromCodeCoverage]
        internal TdLdiffKeyword(TdKeyword keyword) :
            this(MemberValidation(keyword) ? keyword : null, 0)
        { }

        /// <summary>
        /// Called as the condition of a ternary in the constructor initializers, so the null check
        /// runs before any base constructor. It either throws or returns true, so the ternary
        /// always passes the argument through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdKeyword keyword)
        {
            if (keyword == null)
                throw new System.ArgumentNullException("Keyword", "TdLdiffKeyword must not contain null members.");

            return true;
        }

        /// <summary>
        /// The unused int only keeps this overload apart from the validating internal one. It skips
        /// the null check, and Serializer.CreateObject uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdLdiffKeyword(TdKeyword keyword, int __filler) :
            base(keyword, 0)
        { }

        // SerializerDelegator constructor
        /// <summary/>
        [ExcludeFromCodeCoverage]
        internal TdLdiffKeyword(TdKeyword keyword, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(keyword) ? keyword : null)
        { }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected TdLdiffKeyword(ref LocationInfo locationInfo, TdKeyword keyword) :
            base(ref locationInfo, keyword)
        { }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected TdLdiffKeyword(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        { }

        // Broken constructors

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected internal TdLdiffKeyword(Sequence<PlainAtom> text) :
            base(text)
        { }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected internal TdLdiffKeyword(ref LocationInfo locationInfo) :
            base(ref locationInfo, true)
        { }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected TdLdiffKeyword(PlainAtom node) :
            base(node)
        { }

        /* #endregion Constructors */
        /* #region Methods */


        /* #region AST node methods */

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.LdiffKeyword; }
        }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the keyword, and SlotCount is 1, so any index other than 0 reaches the
            // ArgumentException.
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
        public static Factory<TdLdiffKeyword, TdLdiffKeyword.Builder> Factory
        {
            // Created on first access and cached in the static field, so later reads return the
            // same factory.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdLdiffKeyword, TdLdiffKeyword.Builder>
        {
            /// <summary>
            /// Error nodes built from a location use the constructor that passes isError true, and
            /// no keyword is set.
            /// </summary>
            protected override TdLdiffKeyword CreateErrorNode(ref LocationInfo location)
            {
                return new TdLdiffKeyword(ref location);
            }

            protected override TdLdiffKeyword CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdLdiffKeyword(text);
            }

            public override TdLdiffKeyword.Builder CreateBuilder(TdLdiffKeyword node)
            {
                return new TdLdiffKeyword.Builder(node);
            }
        }



        /// <summary/>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdLdiffKeyword>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TdLdiffKeyword node, SerializerContext ctx)
            {
                // Writes exactly one child, which CreateObject reads back in the same position.
                ctx.Write(node.Keyword);
            }

            protected override TdLdiffKeyword CreateObject(SerializerContext ctx)
            {
                // The value read is cast to TdKeyword, so a different type at this position throws
                // InvalidCastException.
                return new TdLdiffKeyword((TdKeyword)ctx.Read(), 0);
            }
        }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdLdiffKeyword>
        {
            public Builder(TdLdiffKeyword origin = null) :
                base(origin)
            { }

            public override int TypeId
            {
                get { return TdConstants.LdiffKeyword; }
            }

            protected override TdLdiffKeyword BuildImpl()
            {
                // When the builder was given an origin node, the result is that node's Copy
                // tracked with CopyTrackerToken, and Comments are not used.
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);

                try
                {
                    return TdEmit.Instance.LdiffKeyword(Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Any ArgumentNullException from emission is rethrown as the exception that
                    // GetMissingMemberException builds from it.
                    throw GetMissingMemberException(e);
                }
            }
        }
        /* #endregion AST node methods */



        /* #region Overridden methods */




        [ExcludeFromCodeCoverage]
        protected override TdRdiffLdiffKeyword CopyRdiffLdiffKeyword(ICopyTrackerTokenSource trackerTokenSource)
        {
            // Lets callers holding the base TdRdiffLdiffKeyword type get a copy of the concrete
            // node.
            return Copy(trackerTokenSource);
        }
        [ExcludeFromCodeCoverage]
        public TdLdiffKeyword Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdEmit.Instance.CreateLdiffKeyword(Keyword);
            // Records the new node as a copy of this one through the optional token source, which
            // defaults to null.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateLdiffKeyword(ctx.Apply(Keyword));
        }

        /* #endregion Overridden methods */
        /* #endregion Methods */
    }
}
