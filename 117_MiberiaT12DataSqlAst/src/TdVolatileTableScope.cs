/*
 * Represents the VOLATILE scope of a CREATE TABLE statement as an immutable syntax-tree node whose
 * only child is the Volatile keyword. The public constructors throw on a null keyword, while the
 * protected overloads store what they are given and also serve error and ditto nodes. Copy and
 * Replace rebuild the node through TdEmit, the exported serializer writes and reads the keyword,
 * and the nested Builder has no members of its own and produces its node from comments alone or by
 * copying an origin node.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using System.ComponentModel.Composition.Hosting;
    using System.Xml.Serialization;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using LanguageServices = Zenletia.Common.AST.LanguageServices;
    using ErrorAstType = Miberia.T12Data.Sql.Ast.TdConstants;
    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode.Attributes;

    /// <summary>
    /// Describes the specification of a VOLATILE TABLE scope table.
    /// Usage TD CREATE TABLE
    /// <code>
    /// CREATE ... VOLATILE TABLE ...
    /// </code>
    /// </summary>
    [GrammarElement("[CREATE TABLE] VOLATILE")]
    [Category("DDL Content")]
    public class TdVolatileTableScope : SqlTableScope, IT12DataAst
    {
        #region Construction

        /// <summary>
        /// Constructor for TdVolatileTableScope node
        /// </summary>
        /// <param name="volatile">Volatile table scope keywords.</param>
        /// <remarks>
        /// No parameter may be null.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        internal TdVolatileTableScope(SqlKeyword @volatile)
            : this(MemberValidation(@volatile) ? @volatile : null,
                               0)
        { }

        /// <summary>
        /// Returns true or throws ArgumentNullException naming Volatile, which lets the constructor
        /// initializers check the keyword before chaining.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(SqlKeyword @volatile)
        {
            var memberError =
                (@volatile == null) ? nameof(Volatile) :
                null;

            if (memberError != null)
            {
                throw new ArgumentNullException(memberError,
                                                "TdVolatileTableScope must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only tells this overload apart from the validating one; the serializer
        /// calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdVolatileTableScope(SqlKeyword @volatile, int __filler)
            : base(0)
        {
            // Reading InitToken makes sure the static constructor has copied
            // TdLanguageServices.InitToken before the node is set up.
            var initToken = InitToken;
            Volatile = @volatile;
        }

        /// <summary>
        /// Constructor for an invalid TdVolatileTableScope node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdVolatileTableScope(SqlKeyword @volatile, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@volatile) ? @volatile : null)
        { }

        /// <summary>
        /// Constructor for an invalid TdVolatileTableScope node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdVolatileTableScope(ref LocationInfo locationInfo, SqlKeyword @volatile)
            : base(ref locationInfo, false)
        {
            var initToken = InitToken;
            Volatile = @volatile;
        }

        /// <summary>
        /// Constructor for an invalid TdVolatileTableScope node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdVolatileTableScope(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            var initToken = InitToken;
        }

        /// <summary>
        /// Constructor for an invalid node (unknown content).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdVolatileTableScope(Sequence<PlainAtom> text)
            : base(text)
        {
            var initToken = InitToken;
        }

        /// <summary>
        /// Constructor for an ditto node (unknown but identical content).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdVolatileTableScope(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            var initToken = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdVolatileTableScope(PlainAtom node)
            : base(node)
        {
            var initToken = InitToken;
        }

        #endregion

        #region Overrides

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.VolatileTableScope;

        /// <summary>
        /// The only valid index is 0, which yields Volatile; any other index throws, matching
        /// SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Volatile);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        #endregion

        #region AST Factory

        /// <summary>
        /// Error nodes come from the ditto or raw-text constructors, which leave Volatile null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdVolatileTableScope, Builder>
        {
            protected override TdVolatileTableScope CreateErrorNode(ref LocationInfo location) => new TdVolatileTableScope(ref location);
            protected override TdVolatileTableScope CreateErrorNode(Sequence<PlainAtom> text) => new TdVolatileTableScope(text);
            public override Builder CreateBuilder(TdVolatileTableScope node) => new Builder(node);
        }

        private static NodeFactory factory;

        /// <summary>
        /// Creates the factory on first use and then reuses the cached instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdVolatileTableScope, Builder> Factory => factory ?? (factory = new NodeFactory());

        #endregion

        #region Copy

        /// <summary>
        /// Copy extension method for TdVolatileTableScope node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdVolatileTableScope Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The copy is emitted from this node's own keyword, then linked to it through the
            // optional tracker source.
            TdVolatileTableScope retVal = TdEmit.Instance.CreateVolatileTableScope(Volatile);
            TrackCopy(retVal, trackerTokenSource);
            return retVal;
        }

        #endregion

        #region Replacing
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The keyword is passed through the replacer context, so a replacement for it appears
            // in the new node.
            return TdEmit.Instance.CreateVolatileTableScope(ctx.Apply(Volatile));
        }
        #endregion

        #region Visitor services

        /// <summary>
        /// Retrieve dialect-specific services to traverse this ast.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;

        #endregion

        #region Serialization
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdVolatileTableScope>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the single child; CreateObject reads exactly one value back, so both sides
            /// must stay in step.
            /// </summary>
            protected override void WriteChildren(TdVolatileTableScope node, SerializerContext ctx)
            {
                ctx.Write(node.Volatile);
            }

            protected override TdVolatileTableScope CreateObject(SerializerContext ctx)
            {
                // Goes through the filler overload, so a keyword read from the stream is not
                // checked for null.
                return new TdVolatileTableScope((SqlKeyword)ctx.Read(), 0);
            }
        }
        #endregion

        #region Constants
        /// <summary>
        /// Node unique internal id.
        /// </summary>
        public const string NodeName = "VolatileTableScope";
        #endregion

        #region Properties

        /// <summary>
        /// Volatile table scope keywords.
        /// <see cref="SqlKeyword"/>
        /// <br/>Must not be null.
        /// </summary>
        public readonly SqlKeyword Volatile;

        #endregion

        #region Constructor forwarding
        private const long uniqueKey = 639276723624339832L;
        static private readonly Nil InitToken;
        /// <summary>
        /// Runs once before the first instance or static member use, so every constructor sees the
        /// shared init token.
        /// </summary>
        static TdVolatileTableScope()
        {
            InitToken = TdLanguageServices.InitToken;
        }
        #endregion

        #region BUILDER
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdVolatileTableScope>
        {
            /// <summary>
            /// Only the base class receives the origin, because the builder has no member values to
            /// copy from it.
            /// </summary>
            public Builder(TdVolatileTableScope origin = null)
                : base(origin)
            {
            }

            /// <summary>
            /// Type id.
            /// </summary>
            override public int TypeId => TdConstants.VolatileTableScope;

            /// <summary>
            /// Tries to build a TdVolatileTableScope node instance.
            /// </summary>
            /// <exception cref="Zenletia.Common.AST.MissingMemberException">Thrown when Volatile table scope keywords is missing.</exception>
            /// <returns>The built TdVolatileTableScope instance.</returns>
            protected override TdVolatileTableScope BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, building returns a fresh copy of it linked through the
                    // builder's tracker token.
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    // Without an origin, TdEmit creates the node from the builder's comments
                    // alone.
                    return TdEmit.Instance.VolatileTableScope(Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from emission is turned into a missing-member
                    // exception for the builder's caller.
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
