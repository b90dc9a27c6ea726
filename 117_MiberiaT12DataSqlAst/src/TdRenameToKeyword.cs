/*
 * Represents the TO choice under TdRenameAsTo as an AST node holding one SqlKeyword in the
 * readonly field To, its only slot. The class stores the child itself, and its base receives only
 * a filler or an error flag. Construction goes through validating internal constructors, through
 * Builder (which copies an origin or emits from comments), or through the MEF-exported Serializer.
 * Copy and Replace produce new nodes through TdEmit.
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
    /// T12DataTO
    /// </summary>
    public class TdRenameToKeyword : TdRenameAsTo
    {
        /// <summary>
        /// The name of the AST node.
        /// </summary>
        public new const string NodeName = "RenameToKeyword";
        static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key; TdRenameAsKeyword's serializer returns a different constant.
        /// </summary>
        const long uniqueKey = 639276723624245083L;

        /* #region Properties */

        /// <summary>
        /// To
        /// </summary>
        /// <value>
        /// A <see cref="SqlKeyword" />
        /// </value>
        public readonly SqlKeyword To;


        /* #endregion Properties */
        /* #region Constructors */

        /// <summary/>
        [ExcludeFromCodeCoverage]
        internal TdRenameToKeyword(SqlKeyword to) :
            this(MemberValidation(to) ? to : null, 0)
        { }

        /// <summary>
        /// Evaluated within the constructor initializer ternary, so a null To throws before the
        /// base constructor is invoked. A non-null To is passed through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword to)
        {
            if (to == null)
                throw new System.ArgumentNullException("To", "TdRenameToKeyword must not contain null members.");

            return true;
        }

        /// <summary>
        /// The filler int distinguishes this overload, which does no null check, from the
        /// validating internal constructor. CreateObject calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdRenameToKeyword(SqlKeyword to, int __filler) :
            base(0)
        {
            To = to;
        }

        // SerializerDelegator constructor
        /// <summary/>
        [ExcludeFromCodeCoverage]
        internal TdRenameToKeyword(SqlKeyword to, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(to) ? to : null)
        { }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected TdRenameToKeyword(ref LocationInfo locationInfo, SqlKeyword to) :
            base(ref locationInfo, false)
        {
            To = to;
        }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected TdRenameToKeyword(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        { }

        // Broken constructors

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected internal TdRenameToKeyword(Sequence<PlainAtom> text) :
            base(text)
        { }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected internal TdRenameToKeyword(ref LocationInfo locationInfo) :
            base(ref locationInfo, true)
        { }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected TdRenameToKeyword(PlainAtom node) :
            base(node)
        { }

        /* #endregion Constructors */
        /* #region Methods */


        /* #region AST node methods */

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.RenameToKeyword; }
        }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only index 0 is valid and returns To, in line with SlotCount being 1.
            switch (index)
            {
                case 0: return slot.Fill(To);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        public static Factory<TdRenameToKeyword, TdRenameToKeyword.Builder> Factory
        {
            // The factory is built once on first access and cached in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdRenameToKeyword, TdRenameToKeyword.Builder>
        {
            /// <summary>
            /// Location-based error nodes use the isError-true path, and To is not assigned.
            /// </summary>
            protected override TdRenameToKeyword CreateErrorNode(ref LocationInfo location)
            {
                return new TdRenameToKeyword(ref location);
            }

            protected override TdRenameToKeyword CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdRenameToKeyword(text);
            }

            public override TdRenameToKeyword.Builder CreateBuilder(TdRenameToKeyword node)
            {
                return new TdRenameToKeyword.Builder(node);
            }
        }



        /// <summary/>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdRenameToKeyword>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TdRenameToKeyword node, SerializerContext ctx)
            {
                // Exactly one child is written; CreateObject reads that one value back.
                ctx.Write(node.To);
            }

            protected override TdRenameToKeyword CreateObject(SerializerContext ctx)
            {
                // Casting the value read to SqlKeyword throws InvalidCastException if the stream
                // holds another type here.
                return new TdRenameToKeyword((SqlKeyword)ctx.Read(), 0);
            }
        }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdRenameToKeyword>
        {
            public Builder(TdRenameToKeyword origin = null) :
                base(origin)
            { }

            public override int TypeId
            {
                get { return TdConstants.RenameToKeyword; }
            }

            protected override TdRenameToKeyword BuildImpl()
            {
                // An origin node wins over emitting: its Copy is returned with the builder's
                // tracker token.
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);

                try
                {
                    return TdEmit.Instance.RenameToKeyword(Comments);
                }
                catch (ArgumentNullException e)
                {
                    // TdEmit's ArgumentNullException is exchanged for the exception that
                    // GetMissingMemberException returns.
                    throw GetMissingMemberException(e);
                }
            }
        }
        /* #endregion AST node methods */



        /* #region Overridden methods */



        [ExcludeFromCodeCoverage]
        public TdRenameToKeyword Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The same To reference goes to TdEmit; TrackCopy then links the new node to this one.
            var copy = TdEmit.Instance.CreateRenameToKeyword(To);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // To is mapped through ctx.Apply, and a fresh node is emitted around the result.
            return TdEmit.Instance.CreateRenameToKeyword(ctx.Apply(To));
        }

        /* #endregion Overridden methods */
        /* #endregion Methods */
    }
}
