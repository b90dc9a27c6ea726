/*
 * Defines syntax-tree nodes for JSON array access. An access node holds an optional double-dot
 * operator and a required bracketed array step. That step holds a left bracket, an element and a
 * right bracket, and the element type is an abstract base. Both concrete nodes check their members
 * for null in their internal constructors, expose their children through numbered slots, build
 * copies and replacements through TdEmit, and serialize their children in a fixed order that
 * CreateObject reads back in the same order. Their builders hold editable members, and BuildImpl
 * either copies the origin node with the changed members or creates a new node through TdEmit.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Access node whose Array child is required and whose DoubleDot operator may be absent.
    /// </summary>
    public class TdJsonArrayAccess : TdJsonAccess
    {
        /// <summary>
        /// Holds an empty Option when the double-dot operator is absent; the builder exposes this
        /// only as a nullable bool.
        /// </summary>
        public readonly Option<SqlOperator> DoubleDot;
        public readonly TdJsonArrayStep Array;
        public const string NodeName = "JsonArrayAccess";
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to tag this node type when serializing.
        /// </summary>
        private const long uniqueKey = 639276723623718193L;

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdJsonArrayStep array)
        {
            string missing = array is null ? "Array" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "TdJsonArrayAccess must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Validates Array, then chains to the unvalidated filler constructor; the trailing 0 only
        /// selects that overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdJsonArrayAccess(Option<SqlOperator> doubleDot, TdJsonArrayStep array) : this(MemberValidation(array) ? doubleDot : default, array, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdJsonArrayAccess(Option<SqlOperator> doubleDot, TdJsonArrayStep array, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(array) ? doubleDot : default, array) { }

        [ExcludeFromCodeCoverage]
        protected TdJsonArrayAccess(Option<SqlOperator> doubleDot, TdJsonArrayStep array, int __filler) : base(0)
        {
            DoubleDot = doubleDot;
            Array = array;
        }

        [ExcludeFromCodeCoverage]
        protected TdJsonArrayAccess(ref LocationInfo locationInfo, Option<SqlOperator> doubleDot, TdJsonArrayStep array) : base(ref locationInfo, false)
        {
            DoubleDot = doubleDot;
            Array = array;
        }

        /// <summary>
        /// Sets neither member, so DoubleDot keeps its default and Array stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdJsonArrayAccess(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdJsonArrayAccess(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passes isError true; NodeFactory.CreateErrorNode uses this overload and the text
        /// overload to build error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdJsonArrayAccess(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdJsonArrayAccess(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.JsonArrayAccess;

        /// <summary>
        /// Slot 0 is DoubleDot, filled through the Option so it can be empty, and slot 1 is Array.
        /// Any other index throws, so SlotCount has to stay at the number of indexes handled here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return DoubleDot.Fill(ref slot);
            }
            if (index == 1)
            {
                return slot.Fill((ICompound)Array);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<TdJsonArrayAccess, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null doubleDot keeps the current operator, true sets Operator.DoubleDot and false
        /// clears it. For example, Copy(false) on a node that has the operator returns a node with
        /// an empty DoubleDot and the same Array. A null array keeps the current step, and
        /// TrackCopy then links the new node to the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdJsonArrayAccess Copy(bool? doubleDot = null, TdJsonArrayStep array = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Option<SqlOperator> newDoubleDot = doubleDot.HasValue
                ? (doubleDot.Value ? (Option<SqlOperator>)(SqlOperator)global::Miberia.AnsiSql.AST.Operator.DoubleDot : (Option<SqlOperator>)Option.Empty)
                : DoubleDot;
            TdJsonArrayAccess copy = TdEmit.Instance.CreateJsonArrayAccess(newDoubleDot, array ?? Array);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes each child through the replacer context and rebuilds the node through TdEmit,
            // so any replacement is checked the same way as a newly created node.
            return TdEmit.Instance.CreateJsonArrayAccess(ctx.Apply<SqlOperator>(DoubleDot), ctx.Apply<TdJsonArrayStep>(Array));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdJsonArrayAccess, Builder>
        {
            protected override TdJsonArrayAccess CreateErrorNode(ref LocationInfo location)
            {
                return new TdJsonArrayAccess(ref location);
            }

            protected override TdJsonArrayAccess CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdJsonArrayAccess(text);
            }

            public override Builder CreateBuilder(TdJsonArrayAccess node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdJsonArrayAccess>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes DoubleDot and then Array; CreateObject reads them in that same order, so the
            /// two methods must change together.
            /// </summary>
            protected override void WriteChildren(TdJsonArrayAccess node, SerializerContext ctx)
            {
                node.DoubleDot.Serialize(ctx);
                ctx.Write<TdJsonArrayStep>(node.Array);
            }

            protected override TdJsonArrayAccess CreateObject(SerializerContext ctx)
            {
                // Reads the Option first and the step second, then builds the node through the
                // unvalidated filler constructor.
                return new TdJsonArrayAccess(Option<SqlOperator>.Read(ctx), (TdJsonArrayStep)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdJsonArrayAccess>
        {
            /// <summary>
            /// Shared by all builders and created on the first GetArraySlot call.
            /// </summary>
            private static BaseBuilder.MemberAccessor<TdJsonArrayStep, Builder> arrayAccessor;
            /// <summary>
            /// Null means the operator was not set. The constructor sets true only when the origin
            /// has the operator, so an origin without the operator leaves this null rather than
            /// false.
            /// </summary>
            private bool? doubleDot;
            private BaseBuilder.Member<TdJsonArrayStep> array;

            public Builder(TdJsonArrayAccess origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    if (origin.DoubleDot.HasValue)
                    {
                        doubleDot = true;
                    }
                    // Seeds the member from the origin so that BuildImpl can pass it back to Copy
                    // unchanged.
                    array.Value = origin.Array;
                }
            }

            public override int TypeId => TdConstants.JsonArrayAccess;

            public bool? DoubleDot
            {
                get => doubleDot;
                set
                {
                    doubleDot = value;
                    SetModified();
                }
            }

            public TdJsonArrayStep Array
            {
                get => array.Value;
                // Rejects null when the value is set, not later when the node is built.
                set => array.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Array value can't be null."), this);
            }

            /// <summary>
            /// Hands the array member to GetBuilder by ref, so the child builder that is returned
            /// stays attached to this builder's own field.
            /// </summary>
            public TBuilder GetArrayBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdJsonArrayStep
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdJsonArrayStep, TNode, TBuilder>(factory, ref array);
            }

            public void SetArrayBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdJsonArrayStep
            {
                array.SetBuilder((IAstBuilder<TdJsonArrayStep>)builder, this);
            }

            /// <summary>
            /// The accessor returns the member by ref, so the proxy reads and writes the array
            /// field of the builder passed to it.
            /// </summary>
            public MemberProxy<TdJsonArrayStep> GetArraySlot()
            {
                return CreateMemberProxy<Builder, TdJsonArrayStep>(this, arrayAccessor ?? (arrayAccessor = new BaseBuilder.MemberAccessor<TdJsonArrayStep, Builder>(GetArrayMember)));
            }

            private static ref BaseBuilder.Member<TdJsonArrayStep> GetArrayMember(Builder builder)
            {
                return ref builder.array;
            }

            protected override TdJsonArrayAccess BuildImpl()
            {
                if (Origin is not null)
                {
                    // Passes null to Copy when the flag agrees with the origin, which keeps the
                    // origin's operator. With an origin lacking the operator, both null and false
                    // compare equal to false, or stay null, so the operator stays absent, and true
                    // adds it. With an origin that has the operator, false clears it.
                    return Origin.Copy(doubleDot == Origin.DoubleDot.HasValue ? null : doubleDot, array.GetValue(), CopyTrackerToken);
                }
                // Without an origin, TdEmit builds a new node from the members and Comments; an
                // ArgumentNullException for a missing member becomes the builder's missing-member
                // exception.
                try
                {
                    return TdEmit.Instance.JsonArrayAccess(array.GetValue(), doubleDot, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }

    /// <summary>
    /// Bracketed array step; both brackets and StepElement are required.
    /// </summary>
    public class TdJsonArrayStep : TdCompound
    {
        public readonly SqlPunctuator Lbracket;
        public readonly TdJsonArrayStepElement StepElement;
        public readonly SqlPunctuator Rbracket;
        public const string NodeName = "JsonArrayStep";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723623719371L;

        /// <summary>
        /// Validates all three members before chaining; the ternary on lbracket only makes the
        /// check run first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdJsonArrayStep(SqlPunctuator lbracket, TdJsonArrayStepElement stepElement, SqlPunctuator rbracket)
            : this(MemberValidation(lbracket, stepElement, rbracket) ? lbracket : null, stepElement, rbracket, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lbracket, TdJsonArrayStepElement stepElement, SqlPunctuator rbracket)
        {
            // Checks the members in declaration order and reports the first null one as the
            // parameter name; for example, if both stepElement and rbracket are null the name is
            // "StepElement".
            string missing = lbracket is null ? "Lbracket"
                : stepElement is null ? "StepElement"
                : rbracket is null ? "Rbracket"
                : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "TdJsonArrayStep must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Does no validation; the serializer's CreateObject calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdJsonArrayStep(SqlPunctuator lbracket, TdJsonArrayStepElement stepElement, SqlPunctuator rbracket, int __filler) : base(0)
        {
            Lbracket = lbracket;
            StepElement = stepElement;
            Rbracket = rbracket;
        }

        [ExcludeFromCodeCoverage]
        internal TdJsonArrayStep(SqlPunctuator lbracket, TdJsonArrayStepElement stepElement, SqlPunctuator rbracket, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lbracket, stepElement, rbracket) ? lbracket : null, stepElement, rbracket)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdJsonArrayStep(ref LocationInfo locationInfo, SqlPunctuator lbracket, TdJsonArrayStepElement stepElement, SqlPunctuator rbracket) : base(ref locationInfo, false)
        {
            Lbracket = lbracket;
            StepElement = stepElement;
            Rbracket = rbracket;
        }

        [ExcludeFromCodeCoverage]
        protected TdJsonArrayStep(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdJsonArrayStep(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdJsonArrayStep(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdJsonArrayStep(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.JsonArrayStep;

        /// <summary>
        /// Slots follow source order: left bracket, element, right bracket. SlotCount must remain 3
        /// to match.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)Lbracket);
                case 1:
                    return slot.Fill((ICompound)StepElement);
                case 2:
                    return slot.Fill((Atom)Rbracket);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<TdJsonArrayStep, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Keeps the original brackets; only the element can be replaced, and null keeps the
        /// current one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdJsonArrayStep Copy(TdJsonArrayStepElement stepElement = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdJsonArrayStep copy = TdEmit.Instance.CreateJsonArrayStep(Lbracket, stepElement ?? StepElement, Rbracket);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, brackets included, goes through the replacer context before TdEmit
            // rebuilds the node.
            return TdEmit.Instance.CreateJsonArrayStep(ctx.Apply<SqlPunctuator>(Lbracket), ctx.Apply<TdJsonArrayStepElement>(StepElement), ctx.Apply<SqlPunctuator>(Rbracket));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdJsonArrayStep, Builder>
        {
            protected override TdJsonArrayStep CreateErrorNode(ref LocationInfo location)
            {
                return new TdJsonArrayStep(ref location);
            }

            protected override TdJsonArrayStep CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdJsonArrayStep(text);
            }

            public override Builder CreateBuilder(TdJsonArrayStep node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdJsonArrayStep>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the bracket, element and bracket order that CreateObject reads back.
            /// </summary>
            protected override void WriteChildren(TdJsonArrayStep node, SerializerContext ctx)
            {
                ctx.Write<SqlPunctuator>(node.Lbracket);
                ctx.Write<TdJsonArrayStepElement>(node.StepElement);
                ctx.Write<SqlPunctuator>(node.Rbracket);
            }

            protected override TdJsonArrayStep CreateObject(SerializerContext ctx)
            {
                return new TdJsonArrayStep((SqlPunctuator)ctx.Read(), (TdJsonArrayStepElement)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdJsonArrayStep>
        {
            /// <summary>
            /// Shared by all builders and created on the first GetStepElementSlot call.
            /// </summary>
            private static BaseBuilder.MemberAccessor<TdJsonArrayStepElement, Builder> stepElementAccessor;
            /// <summary>
            /// Only the element can be edited; the brackets come from the origin through Copy, or
            /// from TdEmit when there is no origin.
            /// </summary>
            private BaseBuilder.Member<TdJsonArrayStepElement> stepElement;

            public Builder(TdJsonArrayStep origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    stepElement.Value = origin.StepElement;
                }
            }

            public override int TypeId => TdConstants.JsonArrayStep;

            public TdJsonArrayStepElement StepElement
            {
                get => stepElement.Value;
                // Rejects null when the value is set, not when the node is built.
                set => stepElement.SetValue(value ?? throw new ArgumentNullException(nameof(value), "StepElement value can't be null."), this);
            }

            public TBuilder GetStepElementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdJsonArrayStepElement
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the member by ref so that the returned child builder stays tied to this
                // builder's field.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdJsonArrayStepElement, TNode, TBuilder>(factory, ref stepElement);
            }

            public void SetStepElementBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdJsonArrayStepElement
            {
                stepElement.SetBuilder((IAstBuilder<TdJsonArrayStepElement>)builder, this);
            }

            public MemberProxy<TdJsonArrayStepElement> GetStepElementSlot()
            {
                return CreateMemberProxy<Builder, TdJsonArrayStepElement>(this, stepElementAccessor ?? (stepElementAccessor = new BaseBuilder.MemberAccessor<TdJsonArrayStepElement, Builder>(GetStepElementMember)));
            }

            private static ref BaseBuilder.Member<TdJsonArrayStepElement> GetStepElementMember(Builder builder)
            {
                return ref builder.stepElement;
            }

            protected override TdJsonArrayStep BuildImpl()
            {
                if (Origin is not null)
                {
                    // Copies the origin with the current element, keeping the origin's brackets.
                    return Origin.Copy(stepElement.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, TdEmit creates the node from the element and Comments; a
                    // missing element surfaces as the builder's missing-member exception.
                    return TdEmit.Instance.JsonArrayStep(stepElement.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }

    /// <summary>
    /// Abstract base for the kinds of element that can sit inside an array step. It declares no
    /// members or slots of its own and only provides the constructor forms that the concrete nodes
    /// chain to.
    /// </summary>
    public abstract class TdJsonArrayStepElement : TdCompound
    {
        public const string NodeName = "JsonArrayStepElement";

        [ExcludeFromCodeCoverage]
        protected TdJsonArrayStepElement(int __filler) : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdJsonArrayStepElement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdJsonArrayStepElement(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passes isError true, matching the error-node constructors of the concrete nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdJsonArrayStepElement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdJsonArrayStepElement(PlainAtom node) : base(node)
        {
        }
    }
}
