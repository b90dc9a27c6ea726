/*
 * Defines the syntax-tree node for an identifier embedded in an interpolated string: a literal
 * text value followed by an identifier, held in read-only fields and exposed to tree walkers as
 * two ordered slots. The internal constructors reject null children, while the serializer and
 * error-recovery paths use constructors that skip the check. Copies and replacements go through
 * SclEmit.Instance. The nested Builder stores plain fields in which null means "keep the origin's
 * value" when it edits an existing node.
 */
using System;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Scala.AST
{
    // Element: InterpolatedId
    /**!
     <summary>
      Represents a node for 'InterpolatedId' construction.
     </summary>
     <remarks>
       Production:  IPStringText- Id
     </remarks>
    !**/
    [ExcludeFromCodeCoverage]
    public class SclInterpolatedId:SclInterpolationItem
    {
        /// <summary>
        /// Name of the grammar element this node stands for.
        /// </summary>
        public const string NodeName = @"InterpolatedId";
        // Class members.
        public readonly SclLiteralValue IPStringText;
        /// <summary>
        /// Both children are required by the validating constructors, and GetLiteralExpression
        /// reads the Text of each.
        /// </summary>
        public readonly SclIdent Id;

        /// <summary>
        /// Concatenates the two texts with nothing between them: IPStringText.Text "abc" and
        /// Id.Text "x" give "abcx". On an error node whose fields are null this throws.
        /// </summary>
        public override string GetLiteralExpression()
        {
            return IPStringText.Text + Id.Text;
        }
    
        #region Constructors
    
        /// <summary>
        /// Validation runs in the initializer and either throws or returns true, so iPStringText is
        /// always forwarded unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclInterpolatedId(SclLiteralValue iPStringText, SclIdent id)
            :this(MemberValidation(iPStringText, id)? iPStringText : default(SclLiteralValue), id, 0)
        {}
    
        /// <summary>
        /// Reports only the first null child in source order: with both null, the exception names
        /// "IPStringText".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SclLiteralValue iPStringText, SclIdent id)
        {
            var nullParameter = default(string);
            if(iPStringText == null) nullParameter = "IPStringText";
            else if(id == null) nullParameter = "Id";
            if(nullParameter != null) throw new System.ArgumentNullException(nullParameter, "SclInterpolatedId must not contain null members.");
            return true;
        }
    
        /// <summary>
        /// Assigns without checks; the int parameter only separates this overload from the
        /// validating one and is what the serializer calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclInterpolatedId(SclLiteralValue iPStringText, SclIdent id, int __filler)
            :base(0)
            
        {
            IPStringText = iPStringText;
            Id = id;
        }
    
        #endregion // Constructors
    
        #region Factory methods
    
        /// <summary>
        /// Validating constructor that also attaches source location information and marks the node
        /// as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclInterpolatedId(SclLiteralValue iPStringText, SclIdent id, ref LocationInfo locationInfo)
            :this(ref locationInfo, MemberValidation(iPStringText, id)? iPStringText : default(SclLiteralValue), id)
        {}
    
        [ExcludeFromCodeCoverage]
        protected SclInterpolatedId(ref LocationInfo locationInfo, SclLiteralValue iPStringText, SclIdent id)
            :base(ref locationInfo, false)
        {
            IPStringText = iPStringText;
            Id = id;
        }
    
        /// <summary>
        /// Leaves both children null and lets the caller choose the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclInterpolatedId(ref LocationInfo locationInfo, bool isError)
            :base(ref locationInfo, isError)
        {}
    
        #endregion
    
        #region Error recovery constructors
    
        /// <summary>
        /// Error-recovery node built from raw text, with both children null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclInterpolatedId(Sequence<PlainAtom> text)
            :base(text)
        {}
    
        // This constructor is used for error reporting:
        [ExcludeFromCodeCoverage]
        protected internal SclInterpolatedId(ref LocationInfo locationInfo)
            :base(ref locationInfo, true)
        {}
    
        // This constructor is used by InplaceParser().GrabNode()
        [ExcludeFromCodeCoverage]
        protected SclInterpolatedId(PlainAtom node)
            : base(node)
        {}
    
        #endregion
    
        #region Explicit AST node contract implementation
    
        /// <summary>
        /// Type identifier for this node; the Builder's TypeId returns the same constant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SclConstants.InterpolatedId; }
        }


        /// <summary>
        /// Slot 0 is the text, slot 1 the identifier; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(IPStringText);
                case 1: return slot.Fill(Id);
            }
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must match the two cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        #endregion
        // Instance creation and other static AST operations.
        #region AST Factory

        private static Factory184 factory;
        /// <summary>
        /// Lazily created on first access and kept in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SclInterpolatedId, SclInterpolatedId.Builder> Factory
        { get { return factory ?? (factory = new Factory184()); } }

        /// <summary>
        /// Maps the factory's error and builder requests onto the error-recovery constructors and
        /// the Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory184:Factory<SclInterpolatedId, SclInterpolatedId.Builder>
        {
            protected override SclInterpolatedId CreateErrorNode(ref LocationInfo location)
            {
                return new SclInterpolatedId(ref location);
            }

            protected override SclInterpolatedId CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclInterpolatedId(text);
            }

            public override SclInterpolatedId.Builder CreateBuilder(SclInterpolatedId node)
            {
                return new SclInterpolatedId.Builder(node);
            }
        }

        /// <summary>
        /// Each null argument keeps the current child: Copy(id: other) keeps IPStringText and swaps
        /// the identifier, and Copy() duplicates both.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclInterpolatedId Copy(SclLiteralValue iPStringText = null, SclIdent id = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SclInterpolatedId copy = SclEmit.Instance.CreateInterpolatedId(iPStringText ?? IPStringText, id ?? Id);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        #endregion

        #region Replace members implementation
        /// <summary>
        /// Applies the replacer to both children and emits a fresh node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateInterpolatedId(ctx.Apply(this.IPStringText), ctx.Apply(this.Id));
        }
        #endregion //Replace members implementation

        /// <summary>
        /// Serialization key returned by Serializer.Key, which links serialized data to this node
        /// type.
        /// </summary>
        internal static readonly long uniqueKey = 637907246795161686L;

        // This serializer is automatically registered using Reflection
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SclInterpolatedId>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// The write order here must match the read order in CreateObject: text first, then
            /// identifier.
            /// </summary>
            protected override void WriteChildren(SclInterpolatedId node, SerializerContext ctx)
            {
                ctx.Write(node.IPStringText);
                ctx.Write(node.Id);
            }

            /// <summary>
            /// Uses the non-validating constructor, so nulls in the serialized data pass through
            /// unchecked.
            /// </summary>
            protected override SclInterpolatedId CreateObject(SerializerContext ctx)
            {
                return new SclInterpolatedId(
                    (SclLiteralValue)ctx.Read(),
                    (SclIdent)ctx.Read(),
                    0);
            }
        }

        /// <summary>
        /// Unlike builders with nested member builders, this one keeps finished child nodes in
        /// plain fields and marks itself modified on each set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder:CompoundBuilder<SclInterpolatedId>
        {
            // Backing members.
            SclLiteralValue iPStringText;
            SclIdent id;
            /// <summary>
            /// Seeding from the origin means an unedited builder produces a copy with the same two
            /// children.
            /// </summary>
            public Builder(SclInterpolatedId origin = null)
                : base(origin)
            {
                if(origin != null)
                {
                    iPStringText = origin.IPStringText;
                    id = origin.Id;
                }
            }

            public override int TypeId { get { return SclConstants.InterpolatedId; } }

            #region IPStringText accessors.

            public SclLiteralValue IPStringText
            {
                get { return iPStringText; }
                // Null is refused only when there is no origin. With an origin, null is allowed
                // and BuildImpl passes it to Copy, which falls back to the origin's text.
                set
                {
                    if(this.Origin == null && value == null) throw new ArgumentNullException("value", "IPStringText value can't be null.");
                    iPStringText = value;
                    SetModified();
                }

            }
            #endregion // IPStringText accessors.

            #region Id accessors.

            public SclIdent Id
            {
                get { return id; }
                // Same rule as IPStringText: setting null on a builder with an origin makes the
                // built copy keep the origin's Id.
                set
                {
                    if(this.Origin == null && value == null) throw new ArgumentNullException("value", "Id value can't be null.");
                    id = value;
                    SetModified();
                }

            }
            #endregion // Id accessors.


            /// <summary>
            /// With an origin, the node is rebuilt through Copy; otherwise it is emitted from the
            /// two fields without the builder's Comments. A missing-member ArgumentNullException is
            /// rethrown as the builder's missing-member exception.
            /// </summary>
            protected override SclInterpolatedId BuildImpl()
            {
                if (this.Origin != null) return this.Origin.Copy(iPStringText, id, this.CopyTrackerToken);
                try
                {
                    return SclEmit.Instance.InterpolatedId(
                        this.iPStringText,
                        this.id);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
    // class SclInterpolatedId
}
