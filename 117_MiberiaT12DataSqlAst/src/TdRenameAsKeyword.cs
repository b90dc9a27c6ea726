/*
 * Represents the AS choice under TdRenameAsTo as an AST node whose single child, an SqlKeyword, is
 * held in the readonly field Aas and reported as slot 0. Unlike the RDIFF and LDIFF keyword nodes,
 * this class stores the child itself and passes only flags to its base. Nodes come from the
 * validating internal constructors, from Builder, or from the exported Serializer. Copy and
 * Replace emit new nodes through TdEmit.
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
    /// T12DataAS
    /// </summary>
    public class TdRenameAsKeyword : TdRenameAsTo
    {
        /// <summary>
        /// The name of the AST node.
        /// </summary>
        public new const string NodeName = "RenameAsKeyword";
        static NodeFactory factory;
        /// <summary>
        /// Serializer.Key returns this value; the TdRenameToKeyword serializer returns a different
        /// constant.
        /// </summary>
        const long uniqueKey = 639276723624244230L;

        /* #region Properties */

        /// <summary>
        /// Aas
        /// </summary>
        /// <value>
        /// A <see cref="SqlKeyword" />
        /// </value>
        public readonly SqlKeyword Aas;


        /* #endregion Properties */
        /* #region Constructors */

        /// <summary/>
        [ExcludeFromCodeCoverage]
        internal TdRenameAsKeyword(SqlKeyword aas) :
            this(MemberValidation(aas) ? aas : null, 0)
        { }

        /// <summary>
        /// Used as the ternary condition inside constructor initializers, so a null Aas throws
        /// before the base constructor runs. Otherwise it returns true and the argument passes
        /// through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword aas)
        {
            if (aas == null)
                throw new System.ArgumentNullException("Aas", "TdRenameAsKeyword must not contain null members.");

            return true;
        }

        /// <summary>
        /// The unused int makes this an unchecked overload distinct from the internal SqlKeyword
        /// constructor; the serializer uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdRenameAsKeyword(SqlKeyword aas, int __filler) :
            base(0)
        {
            Aas = aas;
        }

        // SerializerDelegator constructor
        /// <summary/>
        [ExcludeFromCodeCoverage]
        internal TdRenameAsKeyword(SqlKeyword aas, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(aas) ? aas : null)
        { }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected TdRenameAsKeyword(ref LocationInfo locationInfo, SqlKeyword aas) :
            base(ref locationInfo, false)
        {
            Aas = aas;
        }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected TdRenameAsKeyword(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        { }

        // Broken constructors

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected internal TdRenameAsKeyword(Sequence<PlainAtom> text) :
            base(text)
        { }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected internal TdRenameAsKeyword(ref LocationInfo locationInfo) :
            base(ref locationInfo, true)
        { }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected TdRenameAsKeyword(PlainAtom node) :
            base(node)
        { }

        /* #endregion Constructors */
        /* #region Methods */


        /* #region AST node methods */

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.RenameAsKeyword; }
        }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 yields Aas, matching SlotCount of 1. Any other index throws
            // ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(Aas);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        public static Factory<TdRenameAsKeyword, TdRenameAsKeyword.Builder> Factory
        {
            // The factory is built on the first read and then returned from the static field on
            // every later read.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdRenameAsKeyword, TdRenameAsKeyword.Builder>
        {
            /// <summary>
            /// Error nodes from a location take the isError-true base path, and Aas stays null.
            /// </summary>
            protected override TdRenameAsKeyword CreateErrorNode(ref LocationInfo location)
            {
                return new TdRenameAsKeyword(ref location);
            }

            protected override TdRenameAsKeyword CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdRenameAsKeyword(text);
            }

            public override TdRenameAsKeyword.Builder CreateBuilder(TdRenameAsKeyword node)
            {
                return new TdRenameAsKeyword.Builder(node);
            }
        }



        /// <summary/>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdRenameAsKeyword>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TdRenameAsKeyword node, SerializerContext ctx)
            {
                // Writes the single child that CreateObject reads back in the same order.
                ctx.Write(node.Aas);
            }

            protected override TdRenameAsKeyword CreateObject(SerializerContext ctx)
            {
                // The value read is cast to SqlKeyword, and this constructor applies no null
                // check.
                return new TdRenameAsKeyword((SqlKeyword)ctx.Read(), 0);
            }
        }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdRenameAsKeyword>
        {
            public Builder(TdRenameAsKeyword origin = null) :
                base(origin)
            { }

            public override int TypeId
            {
                get { return TdConstants.RenameAsKeyword; }
            }

            protected override TdRenameAsKeyword BuildImpl()
            {
                // A builder with an origin returns a tracked copy of it and ignores Comments.
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);

                try
                {
                    return TdEmit.Instance.RenameAsKeyword(Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from emission becomes the exception produced by
                    // GetMissingMemberException.
                    throw GetMissingMemberException(e);
                }
            }
        }
        /* #endregion AST node methods */



        /* #region Overridden methods */



        [ExcludeFromCodeCoverage]
        public TdRenameAsKeyword Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // TdEmit receives the current Aas reference, and no TdRenameAsTo-level copy hook
            // forwards here.
            var copy = TdEmit.Instance.CreateRenameAsKeyword(Aas);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Aas passes through the replacer context before the new node is emitted.
            return TdEmit.Instance.CreateRenameAsKeyword(ctx.Apply(Aas));
        }

        /* #endregion Overridden methods */
        /* #endregion Methods */
    }
}
