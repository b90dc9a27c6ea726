/*
 * Represents the BTEQ LABEL statement as an immutable node with three children: an optional point
 * operator inherited from TdsStatWithPoint, the required LABEL keyword, and an optional
 * identifier. As a script IO visitable node, it calls MarkLabel on the visitor on entry and does
 * nothing on leave. Copy, Replace and the nested Builder make new nodes through TdsEmit.Instance
 * rather than changing this one. The Serializer stores the three children in slot order, and
 * NodeFactory yields error nodes and builders.
 */
namespace Miberia.T12Data.Script.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using SnowFlake.Common.Script.Ast;

    [Category("BTEQ", true, false)]
    [GrammarElement("LABEL", true, false)]
    public class TdsLabel : TdsStatWithPoint, IBteqAst, ITdsScriptTopLevelStatement, ITdsScriptIoVisitable {

        /// <summary>
        /// The required keyword; the only child that MemberValidation checks.
        /// </summary>
        public readonly TdsKeyword Label;
        public readonly Option<TdsIdent> LabelName;

        public const string NodeName = "Label";

        private static NodeFactory factory;

        private const long uniqueKey = 639276723738635876L;

        /// <summary>
        /// Entering a label reports it to the visitor through MarkLabel; Leave adds nothing.
        /// </summary>
        public void Accept(IScriptIoVisitor visitor)
        {
            visitor.MarkLabel();
        }

        public void Leave(IScriptIoVisitor visitor)
        {
        }

        /// <summary>
        /// Only the keyword is checked, because point and label name are Option values that may be
        /// empty. The exception's parameter name is the NodeName constant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword label)
        {
            if (label == null)
            {
                throw new ArgumentNullException(NodeName, $"{nameof(TdsLabel)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// A null keyword throws inside the initializer before base construction. Otherwise the
        /// conditional always yields point, because the validator returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsLabel(Option<TdsOperator> point, TdsKeyword label, Option<TdsIdent> labelName) : this(MemberValidation(label) ? point : default, label, labelName, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdsLabel(Option<TdsOperator> point, TdsKeyword label, Option<TdsIdent> labelName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(label) ? point : default, label, labelName) { }

        /// <summary>
        /// __filler only separates this unchecked overload from the validating one that has the
        /// same three parameters.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsLabel(Option<TdsOperator> point, TdsKeyword label, Option<TdsIdent> labelName, int __filler)
            : base(point, 0)
        {
            Label = label;
            LabelName = labelName;
        }

        [ExcludeFromCodeCoverage]
        protected TdsLabel(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword label, Option<TdsIdent> labelName)
            : base(ref locationInfo, point)
        {
            Label = label;
            LabelName = labelName;
        }

        [ExcludeFromCodeCoverage]
        protected TdsLabel(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsLabel(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsLabel(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsLabel(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdsConstants.Label;
            }
        }

        /// <summary>
        /// Slots follow source order: point, keyword, label name. The Option children fill the slot
        /// through their own Fill, and the count must match SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return Point.Fill(ref slot);
                case 1: return slot.Fill(Label);
                case 2: return LabelName.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdsLabel, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Lets code that knows only TdsStatWithPoint change the point; the label name is left
        /// null, so it is kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point: point, trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// Any argument left null keeps the current child. For point, true inserts Operator.Point
        /// and false gives an empty option. For example, Copy(point: false) on a node with a point
        /// and name x drops the point and keeps x. A non-null labelName replaces the name. The
        /// keyword is always reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsLabel Copy(bool? point = null, Option<TdsIdent>? labelName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdsEmit.Instance.CreateLabel(
                point: point == null ? Point : point == true ? Operator.Point : Option.Empty,
                Label,
                labelName: labelName == null ? LabelName : labelName.Value);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node in slot order from the context's result for each child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateLabel(
                ctx.Apply(Point),
                ctx.Apply(Label),
                ctx.Apply(LabelName)
                );
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsLabel, Builder>
        {
            protected override TdsLabel CreateErrorNode(ref LocationInfo location)
            {
                return new TdsLabel(ref location);
            }
            protected override TdsLabel CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsLabel(text);
            }
            public override Builder CreateBuilder(TdsLabel node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsLabel>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Optional children serialize themselves, so an empty option is recorded as well; the
            /// order here must match CreateObject.
            /// </summary>
            protected override void WriteChildren(TdsLabel node, SerializerContext ctx)
            {
                node.Point.Serialize(ctx);
                ctx.Write(node.Label);
                node.LabelName.Serialize(ctx);
            }

            /// <summary>
            /// Arguments evaluate left to right, so point, keyword and name are read in the order
            /// WriteChildren wrote them.
            /// </summary>
            protected override TdsLabel CreateObject(SerializerContext ctx)
            {
                return new TdsLabel(Option<TdsOperator>.Read(ctx), (TdsKeyword)ctx.Read(), Option<TdsIdent>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Holds only the optional parts; the keyword is reused from the origin on copy and is not
        /// passed to TdsEmit.Label otherwise.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsLabel>
        {
            private bool? point;
            private TdsIdent labelName;

            public Builder(TdsLabel origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // An origin with a point sets point to true. An origin without one leaves it
                    // null, which Copy treats as keep, giving the same result.
                    if (origin.Point.HasValue) { point = origin.Point.HasValue; }
                    if (origin.LabelName.HasValue)
                        labelName = origin.LabelName.Value;
                }
            }

            public override int TypeId
            {
                get
                {
                    return TdsConstants.Label;
                }
            }
            public bool? Point
            {
                get
                {
                    return point;
                }
                set
                {
                    point = value;
                    this.SetModified();
                }
            }
            public TdsIdent LabelName
            {
                get
                {
                    return labelName;
                }
                set
                {
                    labelName = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// With an origin, the builder's values are handed to Copy, so point still null keeps
            /// the origin's point.
            /// </summary>
            protected override TdsLabel BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        point: point,
                        labelName: labelName,
                        trackerTokenSource: CopyTrackerToken
                        );
                }

                try
                {
                    // Without an origin, the node is created from the flags, name and comments. An
                    // ArgumentNullException is converted by GetMissingMemberException.
                    return TdsEmit.Instance.Label(
                        point: point,
                        labelName: labelName,
                        comments: Comments
                        );
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
