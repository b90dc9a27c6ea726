/*
 * Models a display clause of the Common Import Format as an immutable syntax node. It holds the
 * required 'display' and 'errors' keywords, an optional 'efile' keyword and an optional ddname
 * identifier. The internal constructors check the two required members before chaining to
 * protected constructors that only assign fields. The same four members, in the same order, drive
 * GetSlot, Replace and the Serializer's write and read. The nested Builder records edits as a
 * tri-state flag and an identifier, and produces a node either by copying its origin or by
 * emitting a new one through TdsEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Text;

namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// Represents a Common Import Format display clause.
    /// </summary>
    public class TdsCommonImportFormatDisplay : TdsCommonImportFormatValues
    {
        /// <summary>
        /// A reference to the 'display' keyword.
        /// </summary>
        public readonly TdsKeyword Display;
        /// <summary>
        /// A reference to the 'errors' keyword.
        /// </summary>
        public readonly TdsKeyword Errors;
        /// <summary>
        /// A reference to the 'efile' keyword.
        /// </summary>
        public readonly Option<TdsKeyword> Efile;
        /// <summary>
        /// A reference to the optional ddname identifier.
        /// </summary>
        public readonly Option<TdsIdent> Ddname;

        /// <summary>
        /// Textual name of this node kind.
        /// </summary>
        public const string NodeName = "CommonImportFormatDisplay";

        /// <summary>
        /// Value reported as the nested Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723738836344L;

        /// <summary>
        /// MemberValidation runs inside the argument list, so a null Display or Errors throws
        /// before any field is assigned; when it passes, the ternary always yields display. The
        /// trailing 0 selects the protected overload that assigns the fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsCommonImportFormatDisplay(TdsKeyword display, TdsKeyword errors, Option<TdsKeyword> efile, Option<TdsIdent> ddname)
            : this(
                  MemberValidation(display, errors) ? display : default,
                  errors,
                  efile,
                  ddname,
                  0)
        { }

        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(TdsKeyword display, TdsKeyword errors)
        {
            // Display is checked before Errors, so when both are null the exception names
            // "Display". Efile and Ddname are not checked at all.
            var p = display == null ? "Display" : errors == null ? "Errors" : null;
            if (p != null)
                throw new System.ArgumentNullException(p, "TdsCommonImportFormatDisplay must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns the fields without validation. The unused int parameter gives this overload a
        /// signature distinct from the internal four-argument constructor, and the Serializer calls
        /// it directly, so deserialized nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsCommonImportFormatDisplay(TdsKeyword display, TdsKeyword errors, Option<TdsKeyword> efile, Option<TdsIdent> ddname, int __filler)
            : base(0)
        {
            this.Display = display;
            this.Errors = errors;
            this.Efile = efile;
            this.Ddname = ddname;
        }

        /// <summary>
        /// Location-carrying counterpart of the first constructor: it validates the same way, then
        /// chains to the overload that passes false as isError to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsCommonImportFormatDisplay(TdsKeyword display, TdsKeyword errors, Option<TdsKeyword> efile, Option<TdsIdent> ddname, ref LocationInfo locationInfo)
            : this(
                  ref locationInfo,
                  MemberValidation(display, errors) ? display : default,
                  errors,
                  efile,
                  ddname)
        { }

        [ExcludeFromCodeCoverage]
        protected TdsCommonImportFormatDisplay(ref LocationInfo locationInfo, TdsKeyword display, TdsKeyword errors, Option<TdsKeyword> efile, Option<TdsIdent> ddname)
            : base(ref locationInfo, false)
        {
            this.Display = display;
            this.Errors = errors;
            this.Efile = efile;
            this.Ddname = ddname;
        }

        [ExcludeFromCodeCoverage]
        protected TdsCommonImportFormatDisplay(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal TdsCommonImportFormatDisplay(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error node for a location: isError is true and none of the four members is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsCommonImportFormatDisplay(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TdsCommonImportFormatDisplay(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        override protected int AstType => TdsConstants.CommonImportFormatDisplay;

        /// <summary>
        /// Slot indices follow field order: 0 Display, 1 Errors, 2 Efile, 3 Ddname, with the
        /// optional members filling the slot through their own Fill. Any other index throws, so
        /// SlotCount must stay 4.
        /// </summary>
        [ExcludeFromCodeCoverage]
        override protected int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Display);
                case 1: return slot.Fill(Errors);
                case 2: return Efile.Fill(ref slot);
                case 3: return Ddname.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        override protected int SlotCount => 4;

        /// <summary>
        /// Cache for the factory, created on the first read of Factory and reused afterwards.
        /// </summary>
        static private NodeFactory factory;

        /// <summary>
        /// Hides the base Factory with one typed to this node and its Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<TdsCommonImportFormatDisplay, Builder> Factory =>
            factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Error nodes are made from a location or from raw text, and CreateBuilder makes the given
        /// node the Builder's origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsCommonImportFormatDisplay, Builder>
        {
            protected override TdsCommonImportFormatDisplay CreateErrorNode(ref LocationInfo location)
                => new TdsCommonImportFormatDisplay(ref location);

            protected override TdsCommonImportFormatDisplay CreateErrorNode(Sequence<PlainAtom> text)
                => new TdsCommonImportFormatDisplay(text);

            public override Builder CreateBuilder(TdsCommonImportFormatDisplay node) => new Builder(node);
        }

        /// <summary>
        /// Returns a copy of node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsCommonImportFormatDisplay Copy(bool? efile = default, Option<TdsIdent>? ddname = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // efile is tri-state: null keeps this.Efile, true puts the Efile keyword in, and false
            // leaves it empty. For example, Copy(efile: false) on a node that has 'efile' returns
            // a node without it. A ddname without a value keeps the current Ddname, and Display
            // and Errors are passed through as they are.
            var __result = TdsEmit.Instance.CreateCommonImportFormatDisplay(Display, Errors, efile.HasValue ? (efile.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.Efile : (Option<TdsKeyword>)Option.Empty) : this.Efile, ddname.HasValue ? ddname.Value : this.Ddname);
            // Links this node to the new copy through the given token source.
            this.TrackCopy(__result, trackerTokenSource);
            return __result;
        }

        /// <summary>
        /// Used internally by the replacer functionality.
        /// </summary>
        [ExcludeFromCodeCoverage]
        override protected Compound Replace(ReplacerContext ctx)
        {
            // Each member goes through ctx.Apply, and TdsEmit builds the result from the four
            // outcomes.
            return TdsEmit.Instance.CreateCommonImportFormatDisplay(ctx.Apply(Display), ctx.Apply(Errors), ctx.Apply(Efile), ctx.Apply(Ddname));
        }

        /// <summary>
        /// The MEF Export attribute publishes this serializer as an ISerializerDelegate so
        /// composition can find it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsCommonImportFormatDisplay>
        {
            override public long Key => uniqueKey;

            override protected void WriteChildren(TdsCommonImportFormatDisplay node, SerializerContext ctx)
            {
                // The write order Display, Errors, Efile, Ddname must match the read order in
                // CreateObject.
                ctx.Write(node.Display);
                ctx.Write(node.Errors);
                node.Efile.Serialize(ctx);
                node.Ddname.Serialize(ctx);
            }

            override protected TdsCommonImportFormatDisplay CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the four reads consume values in the
                // order WriteChildren wrote them. The trailing 0 selects the constructor that does
                // no validation.
                return new TdsCommonImportFormatDisplay((TdsKeyword) ctx.Read(), (TdsKeyword) ctx.Read(), Option<TdsKeyword>.Read(ctx), Option<TdsIdent>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsCommonImportFormatDisplay>
        {
            /// <summary>
            /// Only members that are present are taken over. An origin without 'efile' leaves efile
            /// null, so Copy keeps the origin's empty Efile. Display and Errors are not held by the
            /// builder at all.
            /// </summary>
            public Builder(TdsCommonImportFormatDisplay origin = default) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Efile.HasValue) this.efile = origin.Efile.HasValue;
                    if (origin.Ddname.HasValue) this.ddname = origin.Ddname.Value;
                }
            }

            override public int TypeId { get { return TdsConstants.CommonImportFormatDisplay; } }

            bool? efile;
            /// <summary>
            /// Setting either property marks the builder modified through SetModified.
            /// </summary>
            public bool? Efile { get { return efile; } set { efile = value; SetModified(); } }

            TdsIdent ddname;
            public TdsIdent Ddname { get { return ddname; } set { ddname = value; SetModified(); } }

            /// <summary>
            /// With an origin, the builder's values are applied as a Copy of it. Without one, a new
            /// node is emitted together with the builder's comments, and an ArgumentNullException
            /// is turned into the builder's missing-member exception.
            /// </summary>
            override protected TdsCommonImportFormatDisplay BuildImpl()
            {
                if (Origin != default)
                    return Origin.Copy(efile, (Option<TdsIdent>)ddname, CopyTrackerToken);
                try { return TdsEmit.Instance.CommonImportFormatDisplay(efile, ddname, Comments); }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
    } // TdsCommonImportFormatDisplay
} // end namespace Miberia.T12Data.Script.Ast
