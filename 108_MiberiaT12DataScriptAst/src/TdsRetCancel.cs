/*
 * Represents the BTEQ RETCANCEL setting as an immutable syntax node with four children: an
 * optional point operator, an optional set keyword, the required RETCANCEL keyword and an optional
 * on-or-off keyword. The internal constructors reject a null keyword and then chain into protected
 * constructors that store it, while the base class keeps the three optional parts. Serialization,
 * Copy and Replace call those protected overloads or TdsEmit directly. All of them, like GetSlot,
 * handle the children in the same order. The nested Builder records only whether each optional
 * part is present, and it builds either a copy of its origin node or a new node through TdsEmit.
 */
using System;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using CategoryAttribute = Miberia.Assessment.AssessmentMode.Attributes.CategoryAttribute;
using GrammarElementAttribute = Miberia.Assessment.AssessmentMode.Attributes.GrammarElementAttribute;

namespace Miberia.T12Data.Script.Ast
{
    [CategoryAttribute("BTEQ", true)]
    [GrammarElement("RETCANCEL")]
    public class TdsRetCancel : TdsStatWithOnOrOFF, ITdsScriptTopLevelStatement
    {
        /// <summary>
        /// MemberValidation also reports this name as the failing member when the RetCancel keyword
        /// is null.
        /// </summary>
        public const string NodeName = "RetCancel";

        /// <summary>
        /// The only required child, which sits at slot index 2. MemberValidation checks this member
        /// and no other.
        /// </summary>
        [After("Set")]
        public readonly TdsKeyword RetCancel;

        /// <summary>
        /// Throws ArgumentNullException when retCancel is null and otherwise returns true.
        /// Returning a bool lets the check sit inside a constructor-chaining argument, where
        /// statements are not allowed.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(TdsKeyword retCancel)
        {
            string failMember = null;
            if (retCancel == null)
                failMember = NodeName;
            if (failMember != null)
                throw new ArgumentNullException(failMember, "TdsRetCancel must not contain null members.");            
            return true;    
        }

        /// <summary>
        /// The ternary runs MemberValidation before the chained constructor executes. Because the
        /// check either throws or returns true, point always passes through unchanged, and the
        /// trailing 0 selects the unvalidated overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsRetCancel(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword retCancel, Option<TdsKeyword> onOrOff) : this(MemberValidation(retCancel) ? point : default, set, retCancel, onOrOff, 0) { }

        /// <summary>
        /// Does the same validation as the overload above, but forwards the source location by
        /// reference to the location-aware base constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsRetCancel(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword retCancel, Option<TdsKeyword> onOrOff, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(retCancel) ? point : default, set, retCancel, onOrOff) { }

        /// <summary>
        /// The __filler value is ignored. It only gives this overload a signature distinct from the
        /// internal one, so the serializer can build a node without running validation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsRetCancel(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword retCancel, Option<TdsKeyword> onOrOff, [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060")] int __filler)
            : base(point, set, onOrOff, 0)
        {
            this.RetCancel = retCancel;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsRetCancel(ref LocationInfo locationInfo, Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword retCancel, Option<TdsKeyword> onOrOff)
            : base(ref locationInfo, point, set, onOrOff)
        {
            this.RetCancel = retCancel;
        }

        /// <summary>
        /// This error constructor leaves RetCancel null, so the required-keyword rule does not hold
        /// for error nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsRetCancel(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsRetCancel(Sequence<PlainAtom> text)
            : base(text)
        {}

        /// <summary>
        /// Always marks the node as an error. NodeFactory.CreateErrorNode uses this overload when
        /// it has only a location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsRetCancel(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsRetCancel(PlainAtom node)
            : base(node)
         {}
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.RetCancel;

        /// <summary>
        /// Index order is point, set, keyword, on-or-off. It must match SlotCount and the
        /// serializer's write and read order. Optional members fill the slot through their Option,
        /// and the required keyword goes straight into slot.Fill.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return this.Point.Fill(ref slot);
                case 1:
                    return this.Set.Fill(ref slot);
                case 2:
                    return slot.Fill(this.RetCancel);
                case 3:
                    return this.OnOrOff.Fill(ref slot);
                // Any index outside 0 to 3 throws.
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        /// <summary>
        /// Only the three optional parts are editable, as nullable flags. The RetCancel keyword is
        /// not a builder member.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsRetCancel>
        {
            private bool? point;
            private bool? set;
            private bool? onOrOff;

            /// <summary>
            /// A flag is set only when the origin has that part, so present parts become true and
            /// absent ones stay null. For example, an origin with Set but no Point gives set = true
            /// and point = null.
            /// </summary>
            public Builder(TdsRetCancel origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Point.HasValue)
                        this.point = origin.Point.HasValue;
                    if (origin.Set.HasValue)
                        this.set = origin.Set.HasValue;
                    if (origin.OnOrOff.HasValue)
                        this.onOrOff = origin.OnOrOff.HasValue;
                }
            }

            public override int TypeId => TdsConstants.RetCancel;

            /// <summary>
            /// Each flag setter calls SetModified after storing the value. A null value here means
            /// "keep the origin's child" when the builder copies.
            /// </summary>
            public bool? Point
            {
                get { return this.point; }
                set
                {
                    this.point = value;
                    this.SetModified();
                }
            }

            public bool? Set
            {
                get { return this.set; }
                set
                {
                    this.set = value;
                    this.SetModified();
                }
            }


            public bool? OnOrOff
            {
                get { return this.onOrOff; }
                set
                {
                    this.onOrOff = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// When there is an origin, Copy interprets each flag. Without one, TdsEmit builds a
            /// new node, and an ArgumentNullException raised there is turned into the builder's
            /// missing-member exception.
            /// </summary>
            protected override TdsRetCancel BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(this.point, this.set, this.onOrOff, trackerTokenSource: this.CopyTrackerToken);
                try
                {
                     return TdsEmit.Instance.RetCancel(this.point, this.set, this.onOrOff, comments: this.Comments);
                }
                catch (ArgumentNullException ex)
                    {   throw this.GetMissingMemberException(ex); }
            }
        }

        #region Serializer

        /// <summary>
        /// Exported as an ISerializerDelegate. Key ties serialized data to this node type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsRetCancel>
        {
            /// <summary>The unique key for this class.</summary>
            public override Int64 Key => TdsRetCancel.uniqueKey;

            /// <summary>
            /// Writes the children in slot order. CreateObject reads them back in exactly this
            /// order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(TdsRetCancel node, SerializerContext ctx)
            {
                node.Point.Serialize(ctx);
                node.Set.Serialize(ctx);
                ctx.Write(node.RetCancel);
                node.OnOrOff.Serialize(ctx);
            }

            protected override TdsRetCancel CreateObject(SerializerContext ctx)
            {
                // Uses the filler overload, so a deserialized null keyword is not rejected here.
                return new TdsRetCancel(Option<TdsOperator>.Read(ctx), Option<TdsKeyword>.Read(ctx), (TdsKeyword)ctx.Read(), Option<TdsKeyword>.Read(ctx), 0);
            }
        }

        #endregion

        #region Factory class

        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsRetCancel, Builder>
        {
            protected override TdsRetCancel CreateErrorNode(ref LocationInfo location)
            {
                return new TdsRetCancel(ref location);
            }
            
            protected override TdsRetCancel CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsRetCancel(text);
            }

            public override Builder CreateBuilder(TdsRetCancel node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The NodeFactory is created on first access and reused after that through the static
        /// field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdsRetCancel, Builder> Factory => TdsRetCancel.factory ?? (TdsRetCancel.factory = new NodeFactory());

        #endregion

        private const Int64 uniqueKey = 639276723738718155L;            

        #region Copy methods
        
        /// <summary>
        /// The base-class copy hooks forward to Copy. Parameters they do not pass stay null, which
        /// keeps the existing children.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected override TdsStatWithOnOrOFF CopyStatWithOnOrOFF(bool? point = null, bool? set = null, bool? onOrOff = null, ICopyTrackerTokenSource trackerTokenSource = null)
            => Copy(point, set, onOrOff, trackerTokenSource: trackerTokenSource);

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected override TdsStatWithSet CopyStatWithSet(bool? point = null, bool? set = null, ICopyTrackerTokenSource trackerTokenSource = null)
            => Copy(point, set, trackerTokenSource: trackerTokenSource);

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected override TdsStatWithPoint CopyStatWithPoint(bool? point = null, ICopyTrackerTokenSource trackerTokenSource = null)
            => Copy(point, trackerTokenSource: trackerTokenSource);

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public TdsRetCancel Copy(bool? point = null, bool? set = null, bool? onOrOff = null, ICopyTrackerTokenSource trackerTokenSource = null)
{
    // For each flag, null keeps the current child, true inserts the standard token and false
    // stores Option.Empty. The RetCancel keyword is always reused. For example, Copy(set: false)
    // on a node that has Point and Set keeps Point and drops Set.
    var newNode = TdsEmit.Instance.CreateRetCancel(point.HasValue ? point.Value ? (TdsOperator)Operator.Point : Option.Empty : this.Point, set.HasValue ? set.Value ? (TdsKeyword)Keyword.Set : Option.Empty : this.Set, this.RetCancel, onOrOff.HasValue ? onOrOff.Value ? (TdsKeyword)Keyword.OnOrOff : Option.Empty : this.OnOrOff);
    // Passes the new node and the token source to TrackCopy before returning it.
    TrackCopy(newNode, trackerTokenSource);
    return newNode;
}

        #endregion

        /// <summary>
        /// Builds a new node from each child mapped through ctx.Apply, passing the children in slot
        /// order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateRetCancel(ctx.Apply(this.Point), ctx.Apply(this.Set), ctx.Apply(this.RetCancel), ctx.Apply(this.OnOrOff));
        }
    }
}
