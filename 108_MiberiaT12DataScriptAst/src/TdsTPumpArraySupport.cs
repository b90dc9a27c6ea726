/*
 * Represents a TPUMP statement as a syntax-tree node pairing a TdsKeyword with a TdsOnOffKeywords
 * child. Internal constructors reject null children, while protected constructors assign without
 * checks or create error nodes that the lazily created NodeFactory hands out. Both children are
 * exposed as slots 0 and 1, are written and read back by the nested Serializer in that order, and
 * are rebuilt through TdsEmit.Instance by Copy and Replace. The nested Builder keeps only an
 * OnOffKeywords value. With an origin it copies the origin, keeping its keyword; otherwise it
 * creates a fresh node through TdsEmit, passing the builder's Comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// GP node 'TPumpArraySupport'
    /// </summary>
    public class TdsTPumpArraySupport : TdsCompound, ITPump
    {
        /// <summary>
        /// Slot 0; reused as is by Copy and set only by the non-error constructors.
        /// </summary>
        public readonly TdsKeyword ArraySupport;

        /// <summary>
        /// Slot 1; its Kind is what the Builder reads back as an OnOffKeywords value.
        /// </summary>
        public readonly TdsOnOffKeywords OnOff;

        public const string NodeName = "TPumpArraySupport";

        /// <summary>
        /// Both children are checked before chaining; the null branch of the conditional is never
        /// reached because validation throws first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTPumpArraySupport(TdsKeyword arraySupport, TdsOnOffKeywords onOff)
            : this(MemberValidation(arraySupport, onOff) ? arraySupport : null, onOff, 0)
        {
        }

        /// <summary>
        /// Checks in order and names the first null member: with both arguments null, the exception
        /// names "ArraySupport", not "OnOff".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdsKeyword arraySupport, TdsOnOffKeywords onOff)
        {
            var argumentName =
                arraySupport == null ? "ArraySupport" :
                onOff == null ? "OnOff" :
                null;
            if (argumentName != null)
            {
                throw new System.ArgumentNullException(argumentName, $"{nameof(TdsTPumpArraySupport)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns without validation; the int argument is not read and only selects this overload,
        /// which the Serializer uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTPumpArraySupport(TdsKeyword arraySupport, TdsOnOffKeywords onOff, int __filler)
            : base(0)
        {
            this.ArraySupport = arraySupport;
            this.OnOff = onOff;
        }

        [ExcludeFromCodeCoverage]
        internal TdsTPumpArraySupport(TdsKeyword arraySupport, TdsOnOffKeywords onOff, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(arraySupport, onOff) ? arraySupport : null, onOff)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTPumpArraySupport(ref LocationInfo locationInfo, TdsKeyword arraySupport, TdsOnOffKeywords onOff)
            : base(ref locationInfo, false)
        {
            this.ArraySupport = arraySupport;
            this.OnOff = onOff;
        }

        [ExcludeFromCodeCoverage]
        protected TdsTPumpArraySupport(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsTPumpArraySupport(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node: the base gets true, and both children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTPumpArraySupport(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {

        }

        [ExcludeFromCodeCoverage]
        protected TdsTPumpArraySupport(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.TPumpArraySupport; } }

        /// <summary>
        /// Index 0 is ArraySupport and 1 is OnOff, matching SlotCount of 2 and the Serializer's
        /// write order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(ArraySupport);
                case 1:
                    return slot.Fill(OnOff);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdsTPumpArraySupport, Builder> Factory
        {
            get
            {
                // The factory is created on first access and reused afterwards.
                return factory ?? (factory = new NodeFactory());
            }
        }
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdsTPumpArraySupport, Builder>
        {

            protected override TdsTPumpArraySupport CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTPumpArraySupport(ref location);
            }

            protected override TdsTPumpArraySupport CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTPumpArraySupport(text);
            }

            public override Builder CreateBuilder(TdsTPumpArraySupport node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// With onOff null, the existing OnOff node is reused; with a value, a new on/off node is
        /// built from it with default(Comments). ArraySupport is always reused. For example, Copy()
        /// yields a node with both original children, and Copy(x) replaces only the second.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTPumpArraySupport Copy(
                    System.Nullable<OnOffKeywords> onOff = default,
                    Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdsEmit.Instance.CreateTPumpArraySupport(this.ArraySupport, onOff.HasValue ? TdsEmit.Instance.OnOffKeywords(onOff.Value, default(Comments)) : this.OnOff);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // A new node is built from both children after ctx.Apply; this node is left unchanged.
            return TdsEmit.Instance.CreateTPumpArraySupport(ctx.Apply(this.ArraySupport), ctx.Apply(this.OnOff));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsTPumpArraySupport>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Write order defines read order: ArraySupport first, then OnOff.
            /// </summary>
            protected override void WriteChildren(TdsTPumpArraySupport node, SerializerContext ctx)
            {
                ctx.Write(node.ArraySupport);
                ctx.Write(node.OnOff);
            }

            protected override TdsTPumpArraySupport CreateObject(SerializerContext ctx)
            {
                // The two casts read in the order WriteChildren wrote, and go through the
                // unchecked constructor.
                return new TdsTPumpArraySupport((TdsKeyword)ctx.Read(), (TdsOnOffKeywords)ctx.Read(), 0);
            }
        }
        const long uniqueKey = 639276723739330570;

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TdsTPumpArraySupport>
        {
            public Builder(TdsTPumpArraySupport origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Reads origin.OnOff.Kind, so the origin must have its OnOff child set;
                    // ArraySupport is not copied into the builder because BuildImpl takes it from
                    // the origin.
                    this.onOff = (OnOffKeywords)origin.OnOff.Kind;
                }
            }

            public override int TypeId
            {
                get
                {
                    return TdsConstants.TPumpArraySupport;
                }
            }

            /// <summary>
            /// Without an origin, this starts at the enum's default value until the setter is used.
            /// </summary>
            OnOffKeywords onOff;
            public OnOffKeywords OnOff
            {
                get
                {
                    return this.onOff;
                }
                set
                {
                    this.onOff = value;
                    // SetModified is called on every assignment, even if the value is unchanged.
                    SetModified();
                }
            }

            protected override TdsTPumpArraySupport BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Copy always receives a value here, so the OnOff child is always rebuilt from
                    // the enum, while the keyword comes from the origin.
                    return this.Origin.Copy(this.onOff, this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, the node is built from the enum value and the
                        // builder's Comments alone; an ArgumentNullException from this call is
                        // turned into a missing-member exception.
                        return TdsEmit.Instance.TPumpArraySupport(this.onOff, this.Comments);
                    }
                    catch (System.ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
