using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    /// Immutable node holding a single SUMMARY keyword as its only child.
    /// </summary>
    public class Db2Summary : SqlTableScope, IDb2Ast
    {
        #region Members
        /// <summary>
        /// Gets the node at the associated AST member.
        /// </summary>
        public readonly Db2Keyword SUMMARY;
        #endregion

        /// <summary>A constant value that identifies the Db2Summary node type.</summary>
        public const string NodeName = "Summary";

        #region Private members
#pragma warning disable 414
        /// <summary>
        /// Causes initialization of type static members when necessary.
        /// </summary>
        private static readonly Nil InitToken = Db2LanguageServices.InitToken;
#pragma warning restore 414

        /// <summary>
        /// Used to cache a reference to factory object for node creation.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>A constant value that uniquely identifies Db2Summary.</summary>
        private const long uniqueKey = 639276723740244402;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor used to create new immutable nodes (internal usage).
        /// </summary>
        /// <remarks>
        /// This constructor perform the member validation and then passes the provided values to the
        /// 'real' constructor bellow.
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2Summary(Db2Keyword sUMMARY)
            : this(MemberValidation(sUMMARY) ? sUMMARY : null, 0)
        { }

        /// <summary>
        /// Method used only in debug mode for validation of new members. Similar to data annotations but more flexible.
        /// </summary>
        /// <returns>If parameters are correct?</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static Boolean MemberValidation(Db2Keyword sUMMARY)
        {
            // The only member is required, so a null keyword always throws.
            String error =
                sUMMARY == null ? "SUMMARY" : null;
            // Throws rather than returning false, so the conditional in the calling constructors
            // always passes the keyword through.
            if (error != null)
                throw new ArgumentNullException(error, "Db2Summary must not contain null members.");
            return true;
        }

        /// <summary>
        /// Constructor used to create immutable nodes from valid data (internal usage).
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2Summary(
            Db2Keyword sUMMARY,
            int __filler)
            : base(0)
        {
            // Forces static initialization of the language services type; this path skips
            // validation and is used by deserialization.
            _ = InitToken;
            this.SUMMARY = sUMMARY;
        }

        /// <summary>
        /// Constructor used to create new immutable nodes (internal usage).
        /// </summary>
        /// <remarks>
        /// This constructor perform the member validation and then passes the provided values to the
        /// 'real' constructor bellow.
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2Summary(Db2Keyword sUMMARY, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(sUMMARY) ? sUMMARY : null)
        {
        }

        /// <summary>
        /// Constructor used to create new immutable nodes (internal usage).
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2Summary(
            ref LocationInfo locationInfo,
            Db2Keyword sUMMARY)
            : base(ref locationInfo, false)
        {
            // Reached after MemberValidation in the internal overload, so SUMMARY is non-null on
            // that path.
            _ = InitToken;
            this.SUMMARY = sUMMARY;
        }

        /// <summary>
        /// Constructor used to create error nodes (internal usage).
        /// </summary>
        /// <param name="locationInfo">Location information about this node.</param>
        /// <param name="isError">Flag to ensure correct overload resolution.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2Summary(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            // Error nodes leave SUMMARY null.
            _ = InitToken;
        }

        /// <summary>
        /// Constructor used to create error nodes (internal usage).
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2Summary(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Constructor for the default error node (internal usage).
        /// </summary>
        /// <param name="locationInfo">Location information about this node.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2Summary(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Constructor for an special error node created from an atom (internal usage).
        /// </summary>
        /// <param name="node">Exising child node.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2Summary(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        #endregion

        #region AST
        /// <summary>
        /// An integer that identifies the node type. Useful when we work with trees of nodes of different types.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Int32 AstType { get { return Db2Constants.Summary; } }

        /// <summary>
        /// Gets the child node (or null) at the specified index.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            switch (index)
            {
                // Slot 0 is the only child, matching SlotCount of 1.
                case 0: return slot.Fill(this.SUMMARY);
                default:
                    // Any index other than 0 throws.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>Get the child node count.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected override Int32 SlotCount { get { return 1; } }
        #endregion

        #region Factory
        /// <summary>Gets the AST factory object.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<Db2Summary, Builder> Factory
        {
            // Lazily creates the factory; concurrent first access may create more than one
            // instance.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Override implementation for copy method of Db2Summary.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2Summary Copy(
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // No member can be replaced, so a copy always reuses the same keyword.
            Db2Summary r = Db2Emit.Instance.CreateSummary(
                this.SUMMARY);
            // Records the copy against the source node when a tracker token source is given.
            base.TrackCopy(r, trackerTokenSource);
            return r;
        }

        /// <summary>
        /// Node replacement implementation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // The keyword passes through the replacer so a substituted keyword yields a new node.
            return Db2Emit.Instance.CreateSummary(
                ctx.Apply<Db2Keyword>(this.SUMMARY));
        }
        #endregion

        #region Language services
        /// <summary>Gets the associated language services object.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }
        #endregion

        #region Factory Class
        /// <summary>
        /// AST node factory class for Db2Summary.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2Summary, Builder>
        {
            /// <summary>
            /// Factory method used by derived classes to create a new error instances with the specified parameters.
            /// </summary>
            /// <param name="location">Location for the new instance.</param>
            /// <returns>A new instance of an error node.</returns>
            protected override Db2Summary CreateErrorNode(ref LocationInfo location)
            {
                // Error node created from a location only, with SUMMARY unset.
                return new Db2Summary(ref location);
            }

            /// <summary>
            /// Factory method used by derived classes to create a new error instances with the specified parameters.
            /// </summary>
            /// <param name="text">Transformed child node.</param>
            /// <returns>A new instance of an error node.</returns>
            protected override Db2Summary CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2Summary(text);
            }

            /// <summary>
            /// Factory method to create a builder object from an existing node.
            /// </summary>
            /// <param name="node">The origin node object.</param>
            /// <returns>A new instance of a builder.</returns>
            public override Builder CreateBuilder(Db2Summary node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Serializer
        /// <summary>
        /// Serializer delegate for Db2Summary.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2Summary>
        {
            /// <summary>
            /// Gets a constant value that uniquely identifies a concrete serializer.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Method that wirte the fields of a concrete node.
            /// </summary>
            protected override void WriteChildren(Db2Summary node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The single field is written, and read back in CreateObject, in the same
                // position.
                ctx.Write(node.SUMMARY);
            }

            /// <summary>
            /// Method that creates a new instance of the node read from deserializerContext.
            /// </summary>
            protected override Db2Summary CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The trailing 0 selects the unvalidated constructor, so the node is rebuilt
                // without a null check.
                return new Db2Summary(
                    (Db2Keyword)ctx.Read(),
                    0);
            }
        }
        #endregion

        #region Builder class
        /// <summary>
        /// Node builder for Db2Summary.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2Summary>
        {
            #region Constructors
            /// <summary>
            /// The builder exposes no members, so it only copies an origin or creates a new node.
            /// </summary>
            public Builder(Db2Summary origin = null)
                : base(origin)
            {
            }
            #endregion

            /// <summary>
            /// An integer that identifies the node type. Useful when we work with trees of nodes of different types.
            /// </summary>
            public override int TypeId { get { return Db2Constants.Summary; } }

            #region AST Methods
            /// <summary>
            /// Implementation of build method for Db2Summary.
            /// </summary>
            protected override Db2Summary BuildImpl()
            {
                // With an origin, Build is a plain copy carrying the tracker token.
                if (this.Origin != null)
                    return Origin.Copy(CopyTrackerToken);
                // Without an origin the emitter creates the node, and a missing member becomes
                // ArgumentNullException.
                try
                {
                    return Db2Emit.Instance.Summary(
Comments
);
                }
                catch (ArgumentNullException ex)
                {
                    // Converts the null-argument failure into the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(ex);
                }
            }
            #endregion
        }
        #endregion
    }
}
