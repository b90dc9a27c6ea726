/*
 * Models a syntax node with two children, a keyword and a TextBcp keyword, and provides the ways
 * to create, copy, serialize and rebuild it. The public constructors run MemberValidation while
 * chaining, so a null child throws before any field is set. The error-node constructors leave both
 * children null. GetSlot exposes the children by position: 0 is the keyword, 1 the TextBcp
 * keyword. Copy, Replace and the Builder make new nodes through SyEmit.Instance and never change
 * an existing one. The Builder keeps the TextBcp child as a node reference and uses null to mean
 * "keep the origin's child" when it copies.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Sybase.Sql.Ast
{
    /// <summary>
    ///  Format ::= Format TextBcpKeyword
    /// </summary>
    public class SyFormat : SqlCompound, ISyScanOption
    {
        /// <summary>
        /// Slot 0 child, readonly; it is always taken from the existing node by Copy and is not
        /// exposed by the Builder.
        /// </summary>
        public readonly SqlKeyword Format;
        /// <summary>
        /// Slot 1 child. It is the only child Copy and the Builder allow to change.
        /// </summary>
        public readonly SyTextBcpKeyword TextBcp;

        /// <summary>
        /// Name for SyFormat nodes.
        /// </summary>
        public const string NodeName = "Format";

        /// <summary>
        /// Set from SyLanguageServices.InitToken during this type's static initialization. Each
        /// constructor either reads it through a discard or chains to one that does, so that
        /// initialization has run before any node is built.
        /// </summary>
        private static readonly Nil InitToken = SyLanguageServices.InitToken;

        /// <summary>
        ///  Normal constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SyFormat(SqlKeyword format, SyTextBcpKeyword textBcp)
            : this(MemberValidation(format, textBcp) ? format : null
                , textBcp, 0)
        {
        }

        /// <summary>
        /// Runs inside the argument list of the constructor chain, so its checks finish before
        /// anything is stored. It checks format first, then textBcp, and throws
        /// ArgumentNullException naming the first null one; a null format is reported under
        /// NodeName ("Format"). It either returns true or throws, so format always passes through
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword format, SyTextBcpKeyword textBcp)
        {
            string memberName = format == null ? NodeName :
                                textBcp == null ? "TextBcp" :
                                null;
            if (memberName != null)
                throw new ArgumentNullException(memberName, "SyFormat must not contain null members.");
            return true;
        }

        /// <summary>
            /// Filler overload constructor (to work around member initializer).
            /// </summary>
        [ExcludeFromCodeCoverage]
        protected SyFormat(SqlKeyword format, SyTextBcpKeyword textBcp, int __filler)
            : base(0)
        {
            // This overload skips MemberValidation and is the one Serializer.CreateObject calls
            // with 0. The int parameter only separates its signature from the validating
            // two-argument constructor.
            _ = InitToken;
            this.Format = format;
            this.TextBcp = textBcp;
        }

        /// <summary>
        /// Located form of the normal constructor: it validates the same way, then hands the
        /// location to the base with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SyFormat(SqlKeyword format, SyTextBcpKeyword textBcp, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(format, textBcp) ? format : null, textBcp)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SyFormat(ref LocationInfo locationInfo, SqlKeyword format, SyTextBcpKeyword textBcp)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Format = format;
            this.TextBcp = textBcp;
        }
        /// <summary>
        /// This and the constructors below set no children, so Format and TextBcp stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SyFormat(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected internal SyFormat(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Always passes true to mark an error node; NodeFactory uses it for location-based error
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SyFormat(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Wraps a single atom; both children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SyFormat(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>Gets the ast type of the native or non-terminal symbol the node represents.</summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SyConstants.Format; } }

        /// <summary>Gets the child indexed by the given integer</summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is Format and index 1 is TextBcp, the same order used by Serializer and
            // Replace. Any other index, negative ones included, throws ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(Format);
                case 1: return slot.Fill(TextBcp);
            }
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>Gets the number of children the node has.</summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        #region Factory

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>Factory for "Format" nodes.</summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SyFormat, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Error nodes come from the error constructors. CreateBuilder makes the given node the
        /// builder's origin, so BuildImpl later goes through Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SyFormat, Builder>
        {
            /// <summary>Creates an error node instance from an existing location info.</summary>
            protected override SyFormat CreateErrorNode(ref LocationInfo location)
            {
                return new SyFormat(ref location);
            }
            /// <summary>Creates an error node instance from a text sequence.</summary>
            protected override SyFormat CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SyFormat(text);
            }

            /// <param name="node">Origin node for the builder.</param>
            /// <returns>Public builder for this node type.</returns>
            public override Builder CreateBuilder(SyFormat node)
            {
                return new Builder(node);
            }
        }

        #endregion // Factory

        #region Serialization

        /// <summary>
        /// Returned by Serializer.Key; it differs from the constants used by the other node types
        /// shown.
        /// </summary>
        private const long uniqueKey = 639276723919668351L;

        /// <summary>
        /// The Export attribute from System.ComponentModel.Composition publishes this class as an
        /// ISerializerDelegate so a composition container can find it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SyFormat>
        {
            public override long Key { get { return SyFormat.uniqueKey; } }

            /// <summary>
            /// The write order, Format then TextBcp, must match the read-and-cast order in
            /// CreateObject; otherwise the casts fail.
            /// </summary>
            protected override void WriteChildren(SyFormat node, SerializerContext ctx)
            {
                ctx.Write(node.Format);
                ctx.Write(node.TextBcp);
            }

            protected override SyFormat CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so null children read back are not rejected.
                return new SyFormat((SqlKeyword)ctx.Read(), (SyTextBcpKeyword)ctx.Read(), 0);
            }
        }

        #endregion // Serialization

        #region Untyped Copy

        /// <summary>Copy the current node changing the given values, when provided.</summary>
        [ExcludeFromCodeCoverage]
        public SyFormat Copy(SyTextBcpKeyword textBcp = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Because TextBcp is a reference, null means "keep the current child". Copy() and
            // Copy(null) both reuse this node's TextBcp, and Copy(k) puts k in its place. Format
            // is always reused. The variable named builder holds the new node.
            var builder = SyEmit.Instance.CreateFormat(
                  this.Format
                , textBcp != null ? textBcp : this.TextBcp
                );

            // Registers the new node with trackerTokenSource, which defaults to null, before
            // returning it.
            TrackCopy(builder, trackerTokenSource);
            return builder;
        }

        #endregion // Untyped Copy

        #region Replace

        /// <summary>Replace the node substituting their children as indicated by the replacer.</summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes each child through the replacer context and makes a new node from the
            // results; this node is not modified.
            return SyEmit.Instance.CreateFormat(
                  ctx.Apply(Format)
                , ctx.Apply(TextBcp)
                );
        }

        #endregion // Replace

        /// <summary>Gets the language services of the node.</summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return SyLanguageServices.Instance; } }

        #region VisitorMethods

        #endregion // VisitorMethods

        #region Builder



        /// <summary>
        /// Builder class for "Format" compound nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SyFormat>
        {
            /// <summary>
            /// Holds the TextBcp node itself. Format is not stored because Copy reuses the
            /// origin's, and SyEmit.Format is called without one.
            /// </summary>
            private SyTextBcpKeyword textBcp;

            public Builder(SyFormat origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // The reference is shared with the origin, not copied.
                    this.textBcp = origin.TextBcp;
                }
            }

            /// <summary>Id of the syntactic type the builder will produce.</summary>
            public override int TypeId { get { return SyConstants.Format; } }

            public SyTextBcpKeyword TextBcp
            {
                get { return textBcp; }
                set
                {
                    // Null is rejected only when there is no origin. With an origin, null is
                    // accepted and later makes Copy keep the origin's TextBcp. For example, new
                    // Builder(node) { TextBcp = null } builds a node with node.TextBcp. Each
                    // accepted assignment marks the builder as modified.
                    if (Origin == null && value == null)
                        throw new ArgumentNullException("value", "TextBcp value can't be null.");
                    this.textBcp = value; SetModified();
                }
            }

            /// <summary>Build the instance.</summary>
            protected override SyFormat BuildImpl()
            {
                // With an origin, the stored textBcp, which may be null, goes to Copy along with
                // the tracker token. The builder's Comments are not passed on this path.
                if (Origin != null)
                {
                    return Origin.Copy(
                                   this.textBcp                                                                                                , this.CopyTrackerToken
                        );
                }
                try
                {
                    // Without an origin, SyEmit makes the node from textBcp and the builder's
                    // Comments. If TextBcp was never set it is still null here.
                    return SyEmit.Instance.Format(
                          this.textBcp
                        , this.Comments
                        );

                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from building, such as an unset TextBcp, is
                    // converted by GetMissingMemberException, and that result is thrown in its
                    // place.
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion // Builder
    }
}
