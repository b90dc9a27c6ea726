/*
 * Represents an augmented assignment node with three required children: a single target, the
 * operator node and the right-hand side. It supports building, copying, rewriting and serializing
 * that node. Validated construction goes through the internal constructors, which check for null
 * children before the protected constructors store them; the serializer and the error paths use
 * other constructors that skip that check. Builder collects children as values or as nested
 * builders, and BuildImpl either copies an origin node or calls PyEmit. GetSlot, WriteChildren,
 * CreateObject and Replace all visit the children in the same order: SingleTarget, AugAssign,
 * Annotated.
 */
namespace Miberia.Python.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;

    using System.Diagnostics.CodeAnalysis;

    [ExcludeFromCodeCoverage]
    public class PyAssignAugAssign: PyAssignment
    {
        #region Node Members

        /// <summary>
        /// Slot 0. Together with slots 1 and 2 below, these fields are assigned only by the
        /// constructors that take children, so they remain null on error nodes built from a
        /// location, text or atom.
        /// </summary>
        public readonly PySingleTarget SingleTarget;
        public readonly PyAugAssign AugAssign;
        public readonly PyAnnotatedRhs Annotated;

        #endregion

        #region Internal Constructors

        /// <summary>
        /// MemberValidation runs while the argument list is evaluated, so a null child throws
        /// before any chained constructor body executes. Because it returns true whenever it
        /// returns, the conditional always passes singleTarget through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyAssignAugAssign(PySingleTarget singleTarget, PyAugAssign augAssign, PyAnnotatedRhs annotated):
            this(MemberValidation(singleTarget, augAssign, annotated) ? singleTarget : default, augAssign, annotated, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PySingleTarget singleTarget, PyAugAssign augAssign, PyAnnotatedRhs annotated)
        {
            // Checks the children in field order and reports only the first null one, so if both
            // AugAssign and Annotated are null, the exception names AugAssign.
            var __missingMember =
                singleTarget is null ? "SingleTarget" :
                augAssign is null ? "AugAssign" :
                annotated is null ? "Annotated" :
                default(string);

            if (__missingMember is not null)
                throw new ArgumentNullException(
                    __missingMember,
                    "PyAssignAugAssign must not contain null members.");

            return true;
        }

        #pragma warning disable IDE1006 // Bypass filler parameter
        /// <summary>
        /// The unused int gives this overload a signature distinct from the validating internal
        /// constructor that takes the same three children. It stores the children without any null
        /// check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyAssignAugAssign(
            PySingleTarget        singleTarget,
            PyAugAssign        augAssign,
            PyAnnotatedRhs        annotated,
            int __filler) : base(0)
        {
            this.SingleTarget = singleTarget;
            this.AugAssign = augAssign;
            this.Annotated = annotated;
        }

        #pragma warning restore IDE1006

        #endregion
        #region Protected Constructors

        /// <summary>
        /// Applies the same null check as the location-free overload, then forwards to the
        /// protected constructor that records the location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyAssignAugAssign(PySingleTarget singleTarget, PyAugAssign augAssign, PyAnnotatedRhs annotated, ref LocationInfo locationInfo):
            this(ref locationInfo, MemberValidation(singleTarget, augAssign, annotated) ? singleTarget : default, augAssign, annotated)
        {
        }

        /// <summary>
        /// Passes isError false, which marks a node whose children were supplied.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyAssignAugAssign(ref LocationInfo locationInfo, PySingleTarget singleTarget, PyAugAssign augAssign, PyAnnotatedRhs annotated):
            base(ref locationInfo, false)
        {
            this.SingleTarget = singleTarget;
            this.AugAssign = augAssign;
            this.Annotated = annotated;
        }

        /// <summary>
        /// Lets derived types choose the error flag while leaving all three children null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyAssignAugAssign(ref LocationInfo locationInfo, bool isError):
            base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text; NodeFactory.CreateErrorNode uses this for text
        /// input.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyAssignAugAssign(Sequence<PlainAtom> text)
            :base(text)
        {
        }

        /// <summary>
        /// Builds an error node for a location alone: isError is forced to true and the children
        /// stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyAssignAugAssign(ref LocationInfo locationInfo)
            :base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Builds a node that wraps a single atom; the three children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyAssignAugAssign(PlainAtom node)
            :base(node)
        {
        }

        #endregion

        #region Overriden Members

        /// <summary>
        /// Returns the same constant as Builder.TypeId, so a node and its builder report one type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PyConstants.AssignAugAssign;
            }
        }

        /// <summary>
        /// Indices 0 to 2 map to the children in field order, which matches SlotCount of 3; any
        /// other index, including a negative one, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.SingleTarget);
                case 1: return slot.Fill(this.AugAssign);
                case 2: return slot.Fill(this.Annotated);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        #endregion

        #region Factory

        public const string NodeName = "AssignAugAssign";

        /// <summary>
        /// Creates the NodeFactory on first access and returns that same instance on later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyAssignAugAssign, Builder> Factory
        {
            get
            {
                return PyAssignAugAssign.factory ??
                    (PyAssignAugAssign.factory = new NodeFactory());
            }
        }

        private static NodeFactory factory;

        #endregion

        #region Copy

        /// <summary>
        /// A null argument means keep this node's child, so Copy cannot set a child to null. The
        /// new node comes from PyEmit.Instance.CreateAssignAugAssign and is then passed to
        /// TrackCopy with the optional token source. For example, Copy(annotated: rhs) yields a
        /// node with this node's SingleTarget and AugAssign and the new rhs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyAssignAugAssign Copy(PySingleTarget singleTarget = null, PyAugAssign augAssign = null, PyAnnotatedRhs annotated = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PyEmit.Instance.CreateAssignAugAssign(singleTarget ?? this.SingleTarget, augAssign ?? this.AugAssign, annotated ?? this.Annotated);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node from the result of applying the context to each child, in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateAssignAugAssign(
                ctx.Apply(SingleTarget),
                ctx.Apply(AugAssign),
                ctx.Apply(Annotated));
        }

        #endregion

        /// <summary>
        /// Supplies error nodes to the base Factory and wraps existing nodes in a Builder for
        /// editing.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyAssignAugAssign, Builder>
        {
            #region Create Error Node methods

            protected override PyAssignAugAssign CreateErrorNode(ref LocationInfo location)
            {
                return new PyAssignAugAssign(ref location);
            }

            protected override PyAssignAugAssign CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyAssignAugAssign(text);
            }

            #endregion

            public override Builder CreateBuilder(PyAssignAugAssign node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The export registers this class with MEF as an ISerializerDelegate so composition can
        /// discover it; Key ties it to this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<PyAssignAugAssign>
        {
            public override long Key
            {
                get { return PyAssignAugAssign.uniqueKey; }
            }

            /// <summary>
            /// The write order must match the read order in CreateObject, because the children are
            /// read back by position.
            /// </summary>
            protected override void WriteChildren(PyAssignAugAssign node, SerializerContext ctx)
            {
                ctx.Write(node.SingleTarget);
                ctx.Write(node.AugAssign);
                ctx.Write(node.Annotated);
            }

            /// <summary>
            /// Reads the children in the order WriteChildren wrote them and calls the filler
            /// constructor, so MemberValidation does not run on load.
            /// </summary>
            protected override PyAssignAugAssign CreateObject(SerializerContext ctx)
            {
                var ret = new 
                    PyAssignAugAssign(
                        singleTarget: (PySingleTarget)ctx.Read(),
                        augAssign: (PyAugAssign)ctx.Read(),
                        annotated: (PyAnnotatedRhs)ctx.Read(),
                        __filler: 0);
                return ret;
            }
        }

        /// <summary>
        /// Returned as Serializer.Key for this node type.
        /// </summary>
        private const long uniqueKey = 637828686666914454L;
        #region Builder

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<PyAssignAugAssign>
        {
            /// <summary>
            /// With an origin, each member is seeded from the matching child, so members left
            /// unchanged carry through BuildImpl. Without an origin, the members keep their
            /// defaults.
            /// </summary>
            public Builder(PyAssignAugAssign origin = null)
                :base(origin)
            {
                if (origin is not null)
                {
                    this.singleTarget.Value = origin.SingleTarget;
                    this.augAssign.Value = origin.AugAssign;
                    this.annotated.Value = origin.Annotated;
                }
            }

            private Member<PySingleTarget> singleTarget;
            private Member<PyAugAssign> augAssign;
            private Member<PyAnnotatedRhs> annotated;

            public override int TypeId
            {
                get
                {
                    return PyConstants.AssignAugAssign;
                }
            }

            /// <summary>
            /// Setting null throws ArgumentNullException rather than clearing the member; SetValue
            /// also receives this builder.
            /// </summary>
            public PySingleTarget SingleTarget
            {
                get
                {
                    return this.singleTarget.Value;
                }
                set
                {
                    this.singleTarget.SetValue(value ?? throw new ArgumentNullException("value", "SingleTarget value can't be null."), this);
                }
            }

            ///<summary>
            /// Returns the current value or builder of the SingleTarget member.
            /// If the value is null, the factory function is called in order to build it.
            ///</summary>
            public TBuilder GetSingleTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: PySingleTarget
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the field by reference so that GetBuilder can update the member in place
                // when the factory supplies a new builder.
                return 
                    this.GetBuilder(factory, ref this.singleTarget);
            }

            public void SetSingleTargetBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: PySingleTarget
            {
                this.singleTarget.SetBuilder(builder, this);
            }

            /// <summary>
            /// The lambda returns a ref to the field, so the proxy reads and writes this builder's
            /// member directly rather than a copy of it.
            /// </summary>
            public MemberProxy<PySingleTarget> GetSingleTargetSlot()
            {
                return CreateMemberProxy<Builder, PySingleTarget>(this, builder => ref builder.singleTarget);
            }

            public PyAugAssign AugAssign
            {
                get
                {
                    return this.augAssign.Value;
                }
                set
                {
                    this.augAssign.SetValue(value ?? throw new ArgumentNullException("value", "AugAssign value can't be null."), this);
                }
            }

            ///<summary>
            /// Returns the current value or builder of the AugAssign member.
            /// If the value is null, the factory function is called in order to build it.
            ///</summary>
            public TBuilder GetAugAssignBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: PyAugAssign
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return 
                    this.GetBuilder(factory, ref this.augAssign);
            }

            public void SetAugAssignBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: PyAugAssign
            {
                this.augAssign.SetBuilder(builder, this);
            }

            public MemberProxy<PyAugAssign> GetAugAssignSlot()
            {
                return CreateMemberProxy<Builder, PyAugAssign>(this, builder => ref builder.augAssign);
            }

            public PyAnnotatedRhs Annotated
            {
                get
                {
                    return this.annotated.Value;
                }
                set
                {
                    this.annotated.SetValue(value ?? throw new ArgumentNullException("value", "Annotated value can't be null."), this);
                }
            }

            ///<summary>
            /// Returns the current value or builder of the Annotated member.
            /// If the value is null, the factory function is called in order to build it.
            ///</summary>
            public TBuilder GetAnnotatedBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: PyAnnotatedRhs
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return 
                    this.GetBuilder(factory, ref this.annotated);
            }

            public void SetAnnotatedBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: PyAnnotatedRhs
            {
                this.annotated.SetBuilder(builder, this);
            }

            public MemberProxy<PyAnnotatedRhs> GetAnnotatedSlot()
            {
                return CreateMemberProxy<Builder, PyAnnotatedRhs>(this, builder => ref builder.annotated);
            }

            /// <summary>
            /// With an origin, Copy receives each member's GetValue(), and any null value falls
            /// back to the origin's child inside Copy. Without an origin,
            /// PyEmit.Instance.AssignAugAssign builds the node, and an ArgumentNullException for a
            /// missing child is rethrown through GetMissingMemberException.
            /// </summary>
            protected override PyAssignAugAssign BuildImpl()
            {
                if (this.Origin is not null)
                    return this.Origin.Copy(
                        this.singleTarget.GetValue(),
                        this.augAssign.GetValue(),
                        this.annotated.GetValue(),
                        this.CopyTrackerToken);
                else
                    try
                    {
                        return PyEmit.Instance.AssignAugAssign(this.singleTarget.GetValue(),this.augAssign.GetValue(),this.annotated.GetValue());
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw this.GetMissingMemberException(ex);
                    }
            }
        }

        #endregion

        #endregion
    }
}
