/*
 * Represents a version suffix such as "(_BM)" as an immutable syntax-tree node with two children:
 * a version keyword and a version expression. Public constructors validate that neither child is
 * null, while the protected overloads store whatever they receive and also build error and ditto
 * nodes. The node lists its children through the slot methods, rebuilds itself through TdEmit when
 * copied or replaced, and is written and read by an exported serializer in
 * Version-then-VersionChar order. The nested Builder tracks only the expression child; when it
 * starts from an existing node, that node's Version keyword is kept.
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

    /// <summary>
    /// Describes a version suffice. <br/>e.g. "(_BM)".
    /// </summary>
    public class TdVersionChar : SqlCompound, ISqlPostArgument
    {
        #region Construction

        /// <summary>
        /// Constructor for TdVersionChar node
        /// </summary>
        /// <param name="version">Version keyword.</param>
        /// <param name="versionChar">Version construction.</param>
        /// <remarks>
        /// No parameter may be null.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        internal TdVersionChar(SqlKeyword version, SqlExpr versionChar)
            : this(MemberValidation(version, versionChar) ? version : null,
                               versionChar,
                               0)
        { }

        /// <summary>
        /// Returns true or throws, so constructors can call it inside a ternary in their
        /// initializer and reject null children before the chained constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(SqlKeyword version, SqlExpr versionChar)
        {
            // The first null child found decides the reported parameter name, so a null version is
            // reported even when versionChar is also null.
            var memberError =
                (version == null) ? nameof(Version) :
                (versionChar == null) ? NodeName :
                null;

            if (memberError != null)
            {
                throw new ArgumentNullException(memberError,
                                                "TdVersionChar must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int only separates this overload from the public one, so the serializer can
        /// build a node without MemberValidation running a second time.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdVersionChar(SqlKeyword version, SqlExpr versionChar, int __filler)
            : base(0)
        {
            // Reading InitToken makes sure the static constructor, which pulls
            // TdLanguageServices.InitToken, has run before any field is set.
            var initToken = InitToken;
            Version = version;
            VersionChar = versionChar;
        }

        /// <summary>
        /// Constructor for an invalid TdVersionChar node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdVersionChar(SqlKeyword version, SqlExpr versionChar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(version, versionChar) ? version : null, versionChar)
        { }

        /// <summary>
        /// Constructor for an invalid TdVersionChar node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdVersionChar(ref LocationInfo locationInfo, SqlKeyword version, SqlExpr versionChar)
            : base(ref locationInfo, false)
        {
            var initToken = InitToken;
            Version = version;
            VersionChar = versionChar;
        }

        /// <summary>
        /// Constructor for an invalid TdVersionChar node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdVersionChar(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            var initToken = InitToken;
        }

        /// <summary>
        /// Constructor for an invalid node (unknown content).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdVersionChar(Sequence<PlainAtom> text)
            : base(text)
        {
            var initToken = InitToken;
        }

        /// <summary>
        /// Constructor for an ditto node (unknown but identical content).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdVersionChar(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            var initToken = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdVersionChar(PlainAtom node)
            : base(node)
        {
            var initToken = InitToken;
        }

        #endregion

        #region Overrides

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.VersionChar;

        /// <summary>
        /// Index 0 yields Version and index 1 yields VersionChar, which matches SlotCount of 2; any
        /// other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Version);
                case 1: return slot.Fill(VersionChar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        #endregion

        #region AST Factory

        /// <summary>
        /// Error nodes made by the factory come from the location-only (ditto) or raw-text
        /// constructors, so both children stay null in them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdVersionChar, Builder>
        {
            protected override TdVersionChar CreateErrorNode(ref LocationInfo location) => new TdVersionChar(ref location);
            protected override TdVersionChar CreateErrorNode(Sequence<PlainAtom> text) => new TdVersionChar(text);
            public override Builder CreateBuilder(TdVersionChar node) => new Builder(node);
        }

        private static NodeFactory factory;

        /// <summary>
        /// The factory is created on first access and cached in the static field for later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdVersionChar, Builder> Factory => factory ?? (factory = new NodeFactory());

        #endregion

        #region Copy

        /// <summary>
        /// Copy extension method for TdVersionChar node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdVersionChar Copy(SqlExpr versionChar = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A passed versionChar replaces the current expression, while Version is always
            // carried over from this node; null means keep the existing VersionChar.
            TdVersionChar retVal = TdEmit.Instance.CreateVersionChar(Version, versionChar ?? VersionChar);
            // Links the new node to this one through the optional tracker source so the copy can
            // be traced back to its source.
            TrackCopy(retVal, trackerTokenSource);
            return retVal;
        }

        #endregion

        #region Replacing
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer context before a new node is emitted, so
            // replacements anywhere in the subtree are picked up.
            return TdEmit.Instance.CreateVersionChar(ctx.Apply(Version),
                                                     ctx.Apply(VersionChar));
        }
        #endregion

        #region Visitor services

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;

        #endregion

        #region Serialization
        /// <summary>
        /// The export makes this serializer discoverable as an ISerializerDelegate; Key ties stored
        /// data to this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdVersionChar>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order here must match the read order in CreateObject, which reads Version
            /// first and then VersionChar.
            /// </summary>
            protected override void WriteChildren(TdVersionChar node, SerializerContext ctx)
            {
                ctx.Write(node.Version);
                ctx.Write(node.VersionChar);
            }

            protected override TdVersionChar CreateObject(SerializerContext ctx)
            {
                // Uses the filler overload, so children read back from the stream are stored
                // without the null check.
                return new TdVersionChar((SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }
        #endregion

        #region Constants
        /// <summary>
        /// Node unique internal id.
        /// </summary>
        public const string NodeName = "VersionChar";
        #endregion

        #region Properties

        /// <summary>
        /// Version keyword.
        /// <see cref="SqlKeyword"/>
        /// <br/>Must not be null.
        /// </summary>
        public readonly SqlKeyword Version;

        /// <summary>
        /// Version construction.
        /// <see cref="SqlExpr"/>
        /// <br/>Must not be null.
        /// </summary>
        public readonly SqlExpr VersionChar;

        #endregion

        #region Constructor forwarding
        private const long uniqueKey = 639276723624338872L;
        /// <summary>
        /// Filled once by the static constructor and read by every instance constructor.
        /// </summary>
        static private readonly Nil InitToken;
        static TdVersionChar()
        {
            InitToken = TdLanguageServices.InitToken;
        }
        #endregion

        #region BUILDER
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdVersionChar>
        {
            /// <summary>
            /// Holds either a value or a child builder for the expression; the Version keyword has
            /// no builder member.
            /// </summary>
            private Member<SqlExpr> versionChar;

            public Builder(TdVersionChar origin = null)
                : base(origin)
            {
                // Starting from an existing node seeds the expression member with that node's
                // VersionChar.
                if (origin != null)
                {
                    versionChar.Value = origin.VersionChar;
                }
            }

            /// <summary>
            /// Type id.
            /// </summary>
            override public int TypeId => TdConstants.VersionChar;

            /// <summary>
            /// Version construction.
            /// <see cref="SqlExpr"/>
            /// <br/>Member must not be set to null.
            /// </summary>
            public SqlExpr VersionChar
            {
                get { return versionChar.Value; }
                // Null is rejected at once with ArgumentNullException rather than being left for
                // the build step.
                set { versionChar.SetValue(value ?? throw new ArgumentNullException(nameof(value), "VersionChar value can't be null."), this); }
            }

            /// <summary>
            /// Gets a builder of type TBuilder in order to construct Version construction. Use 'SetVersionCharBuilder' to set the member's value.
            /// </summary>
            public TBuilder GetVersionCharBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> 
            {
                // Gets or creates a child builder for the member, so the expression can be built
                // in place.
                return GetBuilder(factory, ref versionChar);
            }

            /// <summary>
            /// Sets the Version construction member's value, using the specified builder.
            /// </summary>
            public void SetVersionCharBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                versionChar.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a <see cref="MemberProxy{TNode}"/>(aka updatable reference) to the Version construction member, to allow updating the value on the current and ancestor builders.
            /// </summary>
            public MemberProxy<SqlExpr> GetVersionCharSlot()
            {
                // The accessor is built on first call and cached in a static field shared by every
                // Builder instance.
                return CreateMemberProxy(this, Builder.GetVersionCharSlots ?? (GetVersionCharSlots = new MemberAccessor<SqlExpr, Builder>(b => ref b.versionChar)));
            }


            /// <summary>
            /// Tries to build a TdVersionChar node instance.
            /// </summary>
            /// <exception cref="Zenletia.Common.AST.MissingMemberException">Thrown when Version construction is missing.</exception>
            /// <returns>The built TdVersionChar instance.</returns>
            protected override TdVersionChar BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, the result is a copy that keeps the origin's Version and
                    // takes the builder's current expression.
                    return Origin.Copy(versionChar.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, TdEmit builds the node from the expression and the
                    // builder's comments.
                    return TdEmit.Instance.VersionChar(versionChar.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A null argument during emission is reported as a missing member instead of a
                    // bare ArgumentNullException.
                    throw GetMissingMemberException(e);
                }
            }

            private static MemberAccessor<SqlExpr, Builder> GetVersionCharSlots;
        }
        #endregion
    }
}
