/*
 * Models a syntax node with two children, a keyword and an on/off keyword, and provides the ways
 * to create, copy, serialize and rebuild it. The public constructors run MemberValidation while
 * chaining, so a null child throws before any field is set. The error-node constructors leave both
 * children null. GetSlot exposes the children by position: 0 is the keyword, 1 the on/off keyword.
 * Copy, Replace and the Builder all make new nodes through SyEmit.Instance; none of them changes
 * an existing node. The Builder keeps the on/off choice as an enum value and rebuilds the keyword
 * from it when it builds.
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
    ///  HexadecimalOnOff ::= Hexadecimal OnOffKeyword
    /// </summary>
    public class SyHexadecimalOnOff : SqlCompound, ISyScanOption
    {
        /// <summary>
        /// Slot 0 child, readonly; Copy and Replace keep or replace it, but the Builder never
        /// changes it.
        /// </summary>
        public readonly SyKeyword Hexadecimal;
        /// <summary>
        /// Slot 1 child. The node keeps the keyword, while the Builder keeps only its Kind as an
        /// OnOffKeyword enum value.
        /// </summary>
        public readonly SqlOnOffKeyword OnOff;

        /// <summary>
        /// Name for SyHexadecimalOnOff nodes.
        /// </summary>
        public const string NodeName = "HexadecimalOnOff";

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
        internal SyHexadecimalOnOff(SyKeyword hexadecimal, SqlOnOffKeyword onOff)
            : this(MemberValidation(hexadecimal, onOff) ? hexadecimal : null
                , onOff, 0)
        {
        }

        /// <summary>
        /// Called from the constructor-chain argument list, so it throws before any field is
        /// assigned. It checks hexadecimal first, then onOff, and names the first null member
        /// ("Hexadecimal" or "OnOff") in the ArgumentNullException. It either returns true or
        /// throws, so the conditional at the call site always passes hexadecimal through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SyKeyword hexadecimal, SqlOnOffKeyword onOff)
        {
            string memberName = hexadecimal == null ? "Hexadecimal" :
                                onOff == null ? "OnOff" :
                                null;
            if (memberName != null)
                throw new ArgumentNullException(memberName, "SyHexadecimalOnOff must not contain null members.");
            return true;
        }

        /// <summary>
            /// Filler overload constructor (to work around member initializer).
            /// </summary>
        [ExcludeFromCodeCoverage]
        protected SyHexadecimalOnOff(SyKeyword hexadecimal, SqlOnOffKeyword onOff, int __filler)
            : base(0)
        {
            // No validation happens in this overload. Serializer.CreateObject calls it directly
            // with 0, and the int only gives it a signature distinct from the validating
            // two-argument constructor.
            _ = InitToken;
            this.Hexadecimal = hexadecimal;
            this.OnOff = onOff;
        }

        /// <summary>
        /// Located form of the normal constructor: it validates, then hands the location to the
        /// base with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SyHexadecimalOnOff(SyKeyword hexadecimal, SqlOnOffKeyword onOff, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(hexadecimal, onOff) ? hexadecimal : null, onOff)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SyHexadecimalOnOff(ref LocationInfo locationInfo, SyKeyword hexadecimal, SqlOnOffKeyword onOff)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Hexadecimal = hexadecimal;
            this.OnOff = onOff;
        }
        /// <summary>
        /// From here on the constructors set no children, so Hexadecimal and OnOff stay null; this
        /// one forwards isError as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SyHexadecimalOnOff(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Error node built from a text sequence; NodeFactory uses it for the text form of
        /// CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SyHexadecimalOnOff(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Always passes true to mark an error node; NodeFactory uses it for location-based error
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SyHexadecimalOnOff(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Wraps a single atom; both children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SyHexadecimalOnOff(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>Gets the ast type of the native or non-terminal symbol the node represents.</summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SyConstants.HexadecimalOnOff; } }

        /// <summary>Gets the child indexed by the given integer</summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is Hexadecimal and index 1 is OnOff, the same order used by Serializer and
            // Replace. Any other index throws ArgumentException, so callers must stay below
            // SlotCount (2).
            switch (index)
            {
                case 0: return slot.Fill(Hexadecimal);
                case 1: return slot.Fill(OnOff);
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

        /// <summary>Factory for "HexadecimalOnOff" nodes.</summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SyHexadecimalOnOff, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Error nodes come from the error constructors. CreateBuilder makes the given node the
        /// builder's origin, so building that builder goes through Copy rather than
        /// SyEmit.HexadecimalOnOff.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SyHexadecimalOnOff, Builder>
        {
            /// <summary>Creates an error node instance from an existing location info.</summary>
            protected override SyHexadecimalOnOff CreateErrorNode(ref LocationInfo location)
            {
                return new SyHexadecimalOnOff(ref location);
            }
            /// <summary>Creates an error node instance from a text sequence.</summary>
            protected override SyHexadecimalOnOff CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SyHexadecimalOnOff(text);
            }

            /// <param name="node">Origin node for the builder.</param>
            /// <returns>Public builder for this node type.</returns>
            public override Builder CreateBuilder(SyHexadecimalOnOff node)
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
        private const long uniqueKey = 639276723919670006L;

        /// <summary>
        /// The Export attribute from System.ComponentModel.Composition publishes this class as an
        /// ISerializerDelegate so a composition container can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SyHexadecimalOnOff>
        {
            public override long Key { get { return SyHexadecimalOnOff.uniqueKey; } }

            /// <summary>
            /// Writes Hexadecimal and then OnOff. CreateObject reads in the same order and casts
            /// each value, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(SyHexadecimalOnOff node, SerializerContext ctx)
            {
                ctx.Write(node.Hexadecimal);
                ctx.Write(node.OnOff);
            }

            protected override SyHexadecimalOnOff CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so null children read back are not rejected here.
                return new SyHexadecimalOnOff((SyKeyword)ctx.Read(), (SqlOnOffKeyword)ctx.Read(), 0);
            }
        }

        #endregion // Serialization

        #region Untyped Copy

        /// <summary>Copy the current node changing the given values, when provided.</summary>
        [ExcludeFromCodeCoverage]
        public SyHexadecimalOnOff Copy(OnOffKeyword? onOff = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Hexadecimal is always reused. The on/off child is rebuilt from the enum through
            // SqlEmit only when onOff has a value, and otherwise shared with this node. For
            // example, Copy() reuses both children, and Copy(x) replaces only the on/off keyword.
            // The variable named builder holds the new node.
            var builder = SyEmit.Instance.CreateHexadecimalOnOff(
                  this.Hexadecimal
                , onOff.HasValue ? SqlEmit.Instance.OnOffKeyword(onOff.Value) : this.OnOff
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
            return SyEmit.Instance.CreateHexadecimalOnOff(
                  ctx.Apply(Hexadecimal)
                , ctx.Apply(OnOff)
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
        /// Builder class for "HexadecimalOnOff" compound nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SyHexadecimalOnOff>
        {
            /// <summary>
            /// Holds the enum value rather than the keyword node. The Hexadecimal child is not
            /// stored because both build paths supply it.
            /// </summary>
            private OnOffKeyword onOff;

            public Builder(SyHexadecimalOnOff origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Casts the Kind of the origin's on/off keyword to the enum. With no origin
                    // the field keeps the enum's default value.
                    this.onOff = (OnOffKeyword)origin.OnOff.Kind;
                }
            }

            /// <summary>Id of the syntactic type the builder will produce.</summary>
            public override int TypeId { get { return SyConstants.HexadecimalOnOff; } }

            public OnOffKeyword OnOff
            {
                get { return onOff; }
                // Each assignment marks the builder as modified, even when the value does not
                // change.
                set { _ = Origin; this.onOff = value; SetModified(); }
            }

            /// <summary>Build the instance.</summary>
            protected override SyHexadecimalOnOff BuildImpl()
            {
                // With an origin, this.onOff converts to an OnOffKeyword? that always has a value.
                // Copy therefore always rebuilds the on/off keyword from it, even if OnOff was
                // never assigned, and keeps the origin's Hexadecimal. The builder's Comments are
                // not passed here.
                if (Origin != null)
                {
                    return Origin.Copy(
                               this.onOff
                                                                                   , this.CopyTrackerToken
                        );
                }
                // Without an origin, SyEmit makes the node from the enum value and the builder's
                // Comments.
                try
                {
                    return SyEmit.Instance.HexadecimalOnOff(
                          this.onOff
                        , this.Comments
                        );

                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException raised while building is converted by
                    // GetMissingMemberException, and that result is thrown in its place.
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion // Builder
    }
}
