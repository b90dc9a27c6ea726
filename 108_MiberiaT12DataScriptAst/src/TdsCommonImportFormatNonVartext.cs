/*
 * Models a Common Import Format specification for non-vartext formats as one format-values keyword
 * node, and exposes that keyword's Kind through ITdsFormatSpecification. Construction, slot
 * access, serialization and Replace all follow that single member. The internal constructors
 * reject null, while the int-tagged overload, used by the Serializer, skips the check. The nested
 * Builder keeps the format as a FormatValuesKeywords value instead of a node, and Copy or TdsEmit
 * turns that value back into a keyword node when building.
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
    /// Represents a Common Import Format specification for non-vartext formats, given by a
    /// format values keyword.
    /// </summary>
    public class TdsCommonImportFormatNonVartext : TdsCompound, ITdsFormatSpecification
    {
        /// <summary>
        /// The format values keyword of this specification.
        /// </summary>
        public readonly TdsFormatValuesKeywords ValueKeywords;

        /// <summary>
        /// Textual name of this node kind.
        /// </summary>
        public const string NodeName = "CommonImportFormatNonVartext";

        /// <summary>
        /// Value reported as the nested Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723738838851L;

        /// <summary>
        /// Reads Kind from the stored keyword node, so it depends on ValueKeywords having been
        /// assigned.
        /// </summary>
        public Keyword FormatSpecKeyword { get => ValueKeywords.Kind; }


        /// <summary>
        /// Validation runs in the argument list, so a null keyword throws before assignment. The 0
        /// selects the assigning overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsCommonImportFormatNonVartext(TdsFormatValuesKeywords valueKeywords)
            : this(
                  MemberValidation(valueKeywords) ? valueKeywords : default,
                  0)
        { }

        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(TdsFormatValuesKeywords valueKeywords)
        {
            // The ArgumentNullException names "ValueKeywords".
            var p = valueKeywords == null ? "ValueKeywords" : null;
            if (p != null)
                throw new System.ArgumentNullException(p, "TdsCommonImportFormatNonVartext must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected TdsCommonImportFormatNonVartext(TdsFormatValuesKeywords valueKeywords, int __filler)
            : base(0)
        {
            this.ValueKeywords = valueKeywords;
        }

        /// <summary>
        /// Location-carrying variant that validates, then passes false as isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsCommonImportFormatNonVartext(TdsFormatValuesKeywords valueKeywords, ref LocationInfo locationInfo)
            : this(
                  ref locationInfo,
                  MemberValidation(valueKeywords) ? valueKeywords : default)
        { }

        [ExcludeFromCodeCoverage]
        protected TdsCommonImportFormatNonVartext(ref LocationInfo locationInfo, TdsFormatValuesKeywords valueKeywords)
            : base(ref locationInfo, false)
        {
            this.ValueKeywords = valueKeywords;
        }

        [ExcludeFromCodeCoverage]
        protected TdsCommonImportFormatNonVartext(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal TdsCommonImportFormatNonVartext(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error node for a location: isError is true and ValueKeywords stays unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsCommonImportFormatNonVartext(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TdsCommonImportFormatNonVartext(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        override protected int AstType => TdsConstants.CommonImportFormatNonVartext;

        /// <summary>
        /// Index 0 is the only slot; any other index throws, which matches SlotCount 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        override protected int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(ValueKeywords);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        override protected int SlotCount => 1;

        static private NodeFactory factory;

        /// <summary>
        /// The factory is created on the first read and cached; `new` hides the base Factory with
        /// one typed to this node and its Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<TdsCommonImportFormatNonVartext, Builder> Factory =>
            factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsCommonImportFormatNonVartext, Builder>
        {
            protected override TdsCommonImportFormatNonVartext CreateErrorNode(ref LocationInfo location)
                => new TdsCommonImportFormatNonVartext(ref location);

            protected override TdsCommonImportFormatNonVartext CreateErrorNode(Sequence<PlainAtom> text)
                => new TdsCommonImportFormatNonVartext(text);

            public override Builder CreateBuilder(TdsCommonImportFormatNonVartext node) => new Builder(node);
        }

        /// <summary>
        /// Returns a copy of node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsCommonImportFormatNonVartext Copy(FormatValuesKeywords? valueKeywords = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // A valueKeywords without a value keeps this.ValueKeywords as it is. Otherwise
            // TdsEmit.FormatValuesKeywords makes a new keyword node from the value, so the copy
            // does not share the old keyword node.
            var __result = TdsEmit.Instance.CreateCommonImportFormatNonVartext(valueKeywords.HasValue ? (TdsEmit.Instance.FormatValuesKeywords(valueKeywords.Value)) : this.ValueKeywords);
            this.TrackCopy(__result, trackerTokenSource);
            return __result;
        }

        /// <summary>
        /// Used internally by the replacer functionality.
        /// </summary>
        [ExcludeFromCodeCoverage]
        override protected Compound Replace(ReplacerContext ctx)
        {
            // The keyword node goes through ctx.Apply before TdsEmit rebuilds the node.
            return TdsEmit.Instance.CreateCommonImportFormatNonVartext(ctx.Apply(ValueKeywords));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsCommonImportFormatNonVartext>
        {
            override public long Key => uniqueKey;

            override protected void WriteChildren(TdsCommonImportFormatNonVartext node, SerializerContext ctx)
            {
                // The one child written here is the first value read back in CreateObject.
                ctx.Write(node.ValueKeywords);
            }

            override protected TdsCommonImportFormatNonVartext CreateObject(SerializerContext ctx)
            {
                // The read result is cast to TdsFormatValuesKeywords, and the 0 argument skips
                // validation.
                return new TdsCommonImportFormatNonVartext((TdsFormatValuesKeywords) ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsCommonImportFormatNonVartext>
        {
            public Builder(TdsCommonImportFormatNonVartext origin = default) : base(origin)
            {
                if (origin != null)
                {
                    // The origin keyword's Kind is cast to FormatValuesKeywords, so the builder
                    // holds a plain value rather than the keyword node.
                    this.valueKeywords = (FormatValuesKeywords) origin.ValueKeywords.Kind;
                }
            }

            override public int TypeId { get { return TdsConstants.CommonImportFormatNonVartext; } }

            FormatValuesKeywords valueKeywords;
            public FormatValuesKeywords ValueKeywords
            {
                get
                {
                    return this.valueKeywords;
                }
                // Any value is accepted without a check, and each assignment marks the builder
                // modified.
                set
                {
                    this.valueKeywords = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, valueKeywords is passed to Copy as a present value, so the copy
            /// always gets a newly emitted keyword node, even when the value is unchanged. Without
            /// an origin, a new node is emitted with the builder's comments.
            /// </summary>
            override protected TdsCommonImportFormatNonVartext BuildImpl()
            {
                if (Origin != default)
                    return Origin.Copy(valueKeywords, CopyTrackerToken);
                try { return TdsEmit.Instance.CommonImportFormatNonVartext(valueKeywords, Comments); }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
    } // TdsCommonImportFormatNonVartext
} // end namespace Miberia.T12Data.Script.Ast
