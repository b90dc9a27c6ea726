/*
 * Models a syntax node with two children, a keyword and an on/off keyword, and provides the ways
 * to create, copy, serialize and rebuild it. The public constructors run MemberValidation while
 * chaining, so a null child throws before any field is set. The error-node constructors leave both
 * children null. Children are reached by position through GetSlot and SlotCount: 0 is the keyword,
 * 1 the on/off keyword. Copy, Replace and the Builder all make new nodes through SyEmit.Instance
 * and never change an existing one, because both child fields are readonly. The Builder goes
 * through Copy when it wraps an origin node, and through SyEmit.Escapes when it builds from
 * scratch.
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
    ///  Escapes ::= Escapes OnOffKeyword
    /// </summary>
    public class SyEscapes : SqlCompound, ISyScanOption
    {
        /// <summary>
        /// Slot 0 child. Because the field is readonly, the children of a constructed node can only
        /// change by making a new node through Copy, Replace or Builder.
        /// </summary>
        public readonly SyKeyword Escapes;
        /// <summary>
        /// Slot 1 child. The node keeps the whole keyword, while the Builder keeps only its Kind,
        /// cast to the OnOffKeyword enum.
        /// </summary>
        public readonly SqlOnOffKeyword OnOff;

        /// <summary>
        /// Name for SyEscapes nodes.
        /// </summary>
        public const string NodeName = "Escapes";

        /// <summary>
        /// Set from SyLanguageServices.InitToken during this type's static initialization. Each
        /// constructor either reads it through a discard or chains to one that does, so that
        /// initialization has run before any node exists.
        /// </summary>
        private static readonly Nil InitToken = SyLanguageServices.InitToken;

        /// <summary>
        ///  Normal constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SyEscapes(SyKeyword escapes, SqlOnOffKeyword onOff)
            : this(MemberValidation(escapes, onOff) ? escapes : null
                , onOff, 0)
        {
        }

        /// <summary>
        /// Called inside the argument list of the constructor chain, so the null checks finish
        /// before the chained constructor stores anything. It checks escapes first, then onOff, and
        /// throws ArgumentNullException naming the first null one; a null keyword is reported under
        /// NodeName ("Escapes"). It either returns true or throws, so the conditional at the call
        /// site always passes escapes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SyKeyword escapes, SqlOnOffKeyword onOff)
        {
            string memberName = escapes == null ? NodeName :
                                onOff == null ? "OnOff" :
                                null;
            if (memberName != null)
                throw new ArgumentNullException(memberName, "SyEscapes must not contain null members.");
            return true;
        }

        /// <summary>
            /// Filler overload constructor (to work around member initializer).
            /// </summary>
        [ExcludeFromCodeCoverage]
        protected SyEscapes(SyKeyword escapes, SqlOnOffKeyword onOff, int __filler)
            : base(0)
        {
            // This overload does no null checks. Serializer.CreateObject calls it directly with 0,
            // so deserialized nodes skip MemberValidation. The extra int only gives it a signature
            // distinct from the validating two-argument constructor.
            _ = InitToken;
            this.Escapes = escapes;
            this.OnOff = onOff;
        }

        /// <summary>
        /// Located form of the normal constructor: it validates the same way, then hands the
        /// location to the base with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SyEscapes(SyKeyword escapes, SqlOnOffKeyword onOff, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(escapes, onOff) ? escapes : null, onOff)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SyEscapes(ref LocationInfo locationInfo, SyKeyword escapes, SqlOnOffKeyword onOff)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Escapes = escapes;
            this.OnOff = onOff;
        }
        /// <summary>
        /// The error-style constructors from here on set no children, so Escapes and OnOff stay
        /// null; this one forwards isError as it is given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SyEscapes(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected internal SyEscapes(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Always passes true, marking an error node; NodeFactory.CreateErrorNode uses this
        /// overload and the text-sequence overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SyEscapes(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Wraps a single atom; both children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SyEscapes(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>Gets the ast type of the native or non-terminal symbol the node represents.</summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SyConstants.Escapes; } }

        /// <summary>Gets the child indexed by the given integer</summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The index order here must match Serializer and Replace. Any index other than 0 or 1,
            // negative ones included, throws ArgumentException, so callers must stay below
            // SlotCount (2).
            switch (index)
            {
                case 0: return slot.Fill(Escapes);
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

        /// <summary>Factory for "Escapes" nodes.</summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SyEscapes, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Connects the generic factory to this type. Error nodes come from the error constructors,
        /// and CreateBuilder makes the node the builder's origin, so building from that builder
        /// goes through Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SyEscapes, Builder>
        {
            /// <summary>Creates an error node instance from an existing location info.</summary>
            protected override SyEscapes CreateErrorNode(ref LocationInfo location)
            {
                return new SyEscapes(ref location);
            }
            /// <summary>Creates an error node instance from a text sequence.</summary>
            protected override SyEscapes CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SyEscapes(text);
            }

            /// <param name="node">Origin node for the builder.</param>
            /// <returns>Public builder for this node type.</returns>
            public override Builder CreateBuilder(SyEscapes node)
            {
                return new Builder(node);
            }
        }

        #endregion // Factory

        #region Serialization

        /// <summary>
        /// Returned by Serializer.Key. Each of the node types shown here uses a different constant.
        /// </summary>
        private const long uniqueKey = 639276723919666611L;

        /// <summary>
        /// The Export attribute from System.ComponentModel.Composition publishes this class as an
        /// ISerializerDelegate so a composition container can find it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SyEscapes>
        {
            public override long Key { get { return SyEscapes.uniqueKey; } }

            /// <summary>
            /// Writes Escapes and then OnOff. CreateObject reads and casts in the same order, so
            /// changing the order on only one side makes the casts fail.
            /// </summary>
            protected override void WriteChildren(SyEscapes node, SerializerContext ctx)
            {
                ctx.Write(node.Escapes);
                ctx.Write(node.OnOff);
            }

            protected override SyEscapes CreateObject(SerializerContext ctx)
            {
                // Goes through the filler constructor, so null children read back are not rejected
                // here.
                return new SyEscapes((SyKeyword)ctx.Read(), (SqlOnOffKeyword)ctx.Read(), 0);
            }
        }

        #endregion // Serialization

        #region Untyped Copy

        /// <summary>Copy the current node changing the given values, when provided.</summary>
        [ExcludeFromCodeCoverage]
        public SyEscapes Copy(OnOffKeyword? onOff = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The keyword is always taken from this node. The on/off child is rebuilt from the
            // enum through SqlEmit only when onOff has a value; otherwise the existing child is
            // reused. For example, Copy() keeps both children, and Copy(x) replaces only the
            // on/off keyword. The variable named builder holds the new node.
            var builder = SyEmit.Instance.CreateEscapes(
                  this.Escapes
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
            return SyEmit.Instance.CreateEscapes(
                  ctx.Apply(Escapes)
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
        /// Builder class for "Escapes" compound nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SyEscapes>
        {
            /// <summary>
            /// Stores only the enum value for the on/off child. No keyword field exists because
            /// both build paths supply the keyword themselves.
            /// </summary>
            private OnOffKeyword onOff;

            public Builder(SyEscapes origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Casts the Kind of the origin's on/off keyword to the enum. Without an origin
                    // the field keeps the enum's default value.
                    this.onOff = (OnOffKeyword)origin.OnOff.Kind;
                }
            }

            /// <summary>Id of the syntactic type the builder will produce.</summary>
            public override int TypeId { get { return SyConstants.Escapes; } }

            public OnOffKeyword OnOff
            {
                get { return onOff; }
                // Each assignment marks the builder as modified, even when the value does not
                // change.
                set { _ = Origin; this.onOff = value; SetModified(); }
            }

            /// <summary>Build the instance.</summary>
            protected override SyEscapes BuildImpl()
            {
                // With an origin, this.onOff converts to an OnOffKeyword? that always has a value.
                // Copy therefore always rebuilds the on/off keyword, even if OnOff was never set,
                // and keeps the origin's keyword. The builder's Comments are not passed on this
                // path.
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
                    return SyEmit.Instance.Escapes(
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
