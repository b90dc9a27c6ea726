/*
 * Defines an immutable syntax-tree node for a DATEFORM statement that holds a keyword and a
 * date-form keyword, on top of a TdsStatWithPoint base that carries an optional point operator.
 * The validating internal constructors chain to protected constructors that set the fields, while
 * deserialization uses the unvalidated filler overload. GetSlot exposes the point, the keyword and
 * the date-form keyword as slots 0 to 2, and the Serializer writes and reads them in that same
 * order. The nested Builder edits the point as a nullable flag and the date-form keyword, copying
 * an origin node when it has one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
namespace Miberia.T12Data.Script.Ast
{

    /// <summary>
    /// The attributes place the node under the multi-load category and bind it to the DATEFORM
    /// grammar element.
    /// </summary>
    [Miberia.Assessment.AssessmentMode.Attributes.Category("Multi Load")]
    [Miberia.Assessment.AssessmentMode.Attributes.GrammarElement("DATEFORM", true, false)]
    public class TdsMLDateForm : TdsStatWithPoint, IMLoadAst
    {
        public readonly TdsKeyword DateForm;
        /// <summary>
        /// Child slot 2; the validating constructors refuse a null here.
        /// </summary>
        public readonly TdsMLDateFormKeyword IntegerDateOrAnsidate;
        public new const string NodeName = "MLDateForm";

        //
        // Factory methods
        //

        private static NodeFactory factory;

        /// <summary>
        /// dateForm is checked before integerDateOrAnsidate, so with both null the exception names
        /// DateForm; point is never checked and may be empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation( TdsKeyword dateForm
            , TdsMLDateFormKeyword integerDateOrAnsidate)
        {
            string param_name = dateForm == null ? "DateForm"
              : integerDateOrAnsidate == null ? "IntegerDateOrAnsidate"
              : null;
            if (param_name != null)
                throw new ArgumentNullException(param_name
                    , "TdsMLDateForm must not contain null members.");

            return true;
        }

        /// <summary>
        /// Validation runs inside the chained call's argument list, before the base constructor;
        /// because it returns true or throws, point is always passed on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsMLDateForm(Option<TdsOperator> point, TdsKeyword dateForm, TdsMLDateFormKeyword integerDateOrAnsidate) : this(MemberValidation(dateForm, integerDateOrAnsidate) ? point : default, dateForm, integerDateOrAnsidate, 0) { }

        /// <summary>
        /// Same validation, but keeps the supplied source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsMLDateForm(Option<TdsOperator> point, TdsKeyword dateForm, TdsMLDateFormKeyword integerDateOrAnsidate, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dateForm, integerDateOrAnsidate) ? point : default, dateForm, integerDateOrAnsidate) { }

        /// <summary>
        /// Unvalidated constructor; the int parameter only separates the overload, and the
        /// Serializer uses it, so deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLDateForm(Option<TdsOperator> point, TdsKeyword dateForm
            , TdsMLDateFormKeyword integerDateOrAnsidate, int __filler)
            : base(point, 0)
        {
            this.DateForm = dateForm;
            this.IntegerDateOrAnsidate = integerDateOrAnsidate;
        }

        /// <summary>
        /// Hands point to the base, where it is later read back as Point.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLDateForm(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword dateForm, TdsMLDateFormKeyword integerDateOrAnsidate)
            : base(ref locationInfo, point)
        {
            this.DateForm = dateForm;
            this.IntegerDateOrAnsidate = integerDateOrAnsidate;
        }

        [ExcludeFromCodeCoverage]
        protected TdsMLDateForm(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsMLDateForm(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor used by NodeFactory; it always sets isError and leaves both
        /// keywords null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsMLDateForm(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsMLDateForm(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.MLDateForm; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is filled by the Point option itself, slots 1 and 2 by the keywords as Atoms,
            // and any other index throws; SlotCount must stay at 3 to match.
            switch(index)
            {
                case 0:
                    return Point.Fill(ref slot);
                    case 1:
                    return slot.Fill((Atom) this.DateForm);
                    case 2:
                    return slot.Fill((Atom) this.IntegerDateOrAnsidate);
                    default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        [ExcludeFromCodeCoverage]
        public new static Factory<TdsMLDateForm, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Fulfils the base copy hook by changing only the point and keeping both keywords.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point, trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// A null point keeps the current Point, true builds a new point operator and false yields
        /// Option.Empty. For example, Copy(false) on a node with a point gives the same keywords
        /// with no point. A null keyword keeps the current one, and DateForm is always reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsMLDateForm Copy(bool? point = default,
                        TdsMLDateFormKeyword integerDateOrAnsidate = default,
              Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var copy = TdsEmit.Instance.CreateMLDateForm(point.HasValue ? point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : Option.Empty : Point, DateForm, integerDateOrAnsidate ?? IntegerDateOrAnsidate);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Rebuilds from the context's replacement of each child, in slot order.
            return TdsEmit.Instance.CreateMLDateForm(ctx.Apply(Point), ctx.Apply(DateForm), ctx.Apply(IntegerDateOrAnsidate));
        }

        [ExcludeFromCodeCoverage]
            private class NodeFactory : Factory<TdsMLDateForm, Builder>
        {
            protected override TdsMLDateForm CreateErrorNode(ref LocationInfo location)
            {
                return new TdsMLDateForm(ref location);
            }

            protected override TdsMLDateForm CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsMLDateForm(text);
            }

            public override Builder CreateBuilder(TdsMLDateForm node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsMLDateForm>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The Point option serializes itself ahead of both keywords; CreateObject reads in
            /// this same order.
            /// </summary>
            protected override void WriteChildren(TdsMLDateForm node, SerializerContext ctx)
            {
                node.Point.Serialize(ctx);
                ctx.Write(node.DateForm);
                ctx.Write(node.IntegerDateOrAnsidate);
            }

            protected override TdsMLDateForm CreateObject(SerializerContext ctx)
            {
                // Reads the point, then both keywords, and calls the filler constructor, so no
                // null check is made.
                return new TdsMLDateForm(Option<TdsOperator>.Read(ctx), (TdsKeyword)ctx.Read(), (TdsMLDateFormKeyword)ctx.Read(), 0);
            }
        }

        private const long uniqueKey = 639276723738992393L;

        /// <summary>
        /// Mutable editor that tracks the point as a nullable flag plus the date-form keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsMLDateForm>
        {
            /// <summary>
            /// Copies the origin's date-form keyword, and sets point to true only when the origin
            /// has a point; otherwise point stays null, which Copy treats as keeping the origin's
            /// Point.
            /// </summary>
            public Builder(TdsMLDateForm origin = null)
                : base(origin)
            {
                if (Origin != null)
                {
                    if(Origin.Point.HasValue)
                        this.point = Origin.Point.HasValue;
                    this.integerDateOrAnsidate = Origin.IntegerDateOrAnsidate;
                }
            }

            public override int TypeId { get { return TdsConstants.MLDateForm; } }

            /// <summary>
            /// When copying an origin, null leaves the point as it is, while true or false forces
            /// it on or off.
            /// </summary>
            public bool? Point
            {
                get
                {
                    return point;
                }

                set
                {
                    point = value;
                    SetModified();
                }
            }
            bool? point;

            public TdsMLDateFormKeyword IntegerDateOrAnsidate
            {
                get
                {
                    return integerDateOrAnsidate;
                }

                set
                {
                    // Null is refused only for a new builder; with an origin, a null makes
                    // BuildImpl keep the origin's keyword.
                    if (Origin == null && value == null)
                        throw new System.ArgumentNullException("value", "IntegerDateOrAnsidate value can't be null.");
                    integerDateOrAnsidate = value;
                    SetModified();
                }
            }
            TdsMLDateFormKeyword integerDateOrAnsidate;

            protected override TdsMLDateForm BuildImpl()
            {
                // With an origin, the nullable point and keyword go to Copy, so unset values keep
                // the origin's.
                if (Origin != null)
                    return Origin.Copy(point,  integerDateOrAnsidate , CopyTrackerToken);

                try
                {
                    // Without an origin, the node is emitted from the keyword and point, and a
                    // null-argument failure becomes the builder's missing-member exception.
                    return TdsEmit.Instance.MLDateForm(integerDateOrAnsidate, point, Comments);
                }
                catch (ArgumentNullException param_exception)
                {
                    throw GetMissingMemberException(param_exception);
                }
            }
        }
    }
}
