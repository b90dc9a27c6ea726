/*
 * Defines a syntax tree node whose only child is a yield expression, with constructors, slot
 * traversal, an error-node factory, copying, replacement, serialization and a builder. The
 * validating constructors reject a null child before chaining to the constructors that store it;
 * the error-node constructors leave the child unset. Copy puts in a new child only when one is
 * passed. The builder goes through Copy whenever it was opened on an existing node and uses
 * PyEmit.Instance otherwise. The serializer writes the child and reads it back through the
 * constructor that skips validation.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using static Miberia.Python.AST.PyConstants;

namespace Miberia.Python.AST
{
    /// <summary> 
    /// This <see cref="Compound"/> represents an AnnotatedYield.
    /// </summary>
    public class PyAnnotatedYield : PyAnnotatedRhs
    {
        /// <summary>
        /// The name of this node type.
        /// </summary>
        public new const string NodeName = "AnnotatedYield";
        /// <summary>
        /// Backing field for Factory; it stays null until the property is first read.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// A read-only member which provides access to the <see cref="YieldExpr"/> of this node.
        /// </summary>
        public readonly PyYieldExpr YieldExpr;

        #region Constructors

        /// <summary>
        /// Because MemberValidation returns true or throws, yieldExpr always reaches the storing
        /// constructor unchanged once it is known to be non-null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyAnnotatedYield(PyYieldExpr yieldExpr)
            : this(MemberValidation(yieldExpr)?(yieldExpr):(null), 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException with the parameter name "YieldExpr" for a null child; the
        /// bool return only lets the check sit inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyYieldExpr yieldExpr)
        {
            var __paramName = (yieldExpr==null)?"YieldExpr":null;
            if (__paramName != null)
                throw new ArgumentNullException(
                    __paramName,
                    "PyAnnotatedYield must not contain null members."
                    );
            return true;
        }

        /// <summary>
        /// The int parameter is ignored and only tells this overload apart from the validating one;
        /// no null check happens here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyAnnotatedYield(PyYieldExpr yieldExpr, int __filler)
            : base(0)
        {
            
            this.YieldExpr = yieldExpr;
            
        }

        /// <summary>
        /// Validates, then chains to the overload with location first, and that order is what tells
        /// the two signatures apart.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyAnnotatedYield(PyYieldExpr yieldExpr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(yieldExpr)?(yieldExpr):(null))
        {
        }

        /// <summary>
        /// Passes isError false to the base, marking a valid node that has a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyAnnotatedYield(ref LocationInfo locationInfo, PyYieldExpr yieldExpr)
            : base(ref locationInfo, false)
        {
            
            this.YieldExpr = yieldExpr;
            
        }

        /// <summary>
        /// Derived types choose the error flag; the child is left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyAnnotatedYield(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            
        }

        /// <summary>
        /// Text-based error node created by the factory; YieldExpr stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyAnnotatedYield(Sequence<PlainAtom> text)
            : base(text)
        {
            
        }

        /// <summary>
        /// Location-only error node: isError is always true and no child is stored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyAnnotatedYield(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            
        }

        [ExcludeFromCodeCoverage]
        protected PyAnnotatedYield(PlainAtom node)
            : base(node)
        {
            
        }
        #endregion

        #region AST

        /// <summary>
        /// Returns the same constant as Builder.TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.AnnotatedYield; } }

        /// <summary>
        /// Only index 0 exists, in line with SlotCount of 1; any other index, such as 1, throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(YieldExpr);
            else throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        #endregion

        #region Factory

        /// <summary>
        /// Supplies error nodes from a location or from text, and builders that start from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory
            : Factory<PyAnnotatedYield, Builder>
        {
            protected override PyAnnotatedYield CreateErrorNode(ref LocationInfo location)
            {
                return new PyAnnotatedYield(ref location);
            }

            protected override PyAnnotatedYield CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyAnnotatedYield(text);
            }

            public override PyAnnotatedYield.Builder CreateBuilder(PyAnnotatedYield node)
            {
                return new PyAnnotatedYield.Builder(node);
            }
        }

        /// <summary>
        /// Provides access to this node's factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<PyAnnotatedYield, Builder> Factory
        {
            // Creates the factory on first access and reuses that instance afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #endregion

        #region Copy

        /// <summary>
        /// Creates a copy of this node.
        /// </summary>
        /// <param name="yieldExpr">The YieldExpr for the copy.</param>
        [ExcludeFromCodeCoverage]
        public PyAnnotatedYield Copy(
            PyYieldExpr yieldExpr = default(PyYieldExpr),
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current child: Copy() gives a node with this node's
            // YieldExpr, while Copy(other) gives a node with other.
            var copy = PyEmit.Instance.CreateAnnotatedYield(
                ((null!=yieldExpr)?(yieldExpr):(YieldExpr))
                );
            // Records the copy against the tracker token source, which may be null.
            TrackCopy(copy, trackerTokenSource);

            return copy;
        }
        #endregion

        #region Replacer

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Wraps the child as returned by the replacer context in a fresh node; this node's
            // readonly field is not changed.
            return PyEmit.Instance.CreateAnnotatedYield(
                ctx.Apply(YieldExpr)
                );
        }
        #endregion

        #region Serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyAnnotatedYield>
        {
            /// <summary>
            /// Constant returned by Key to identify this serializer among the exported delegates.
            /// </summary>
            private const long uniqueKey = 637826004413962490;
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes exactly the one child that CreateObject reads back, so the two must change
            /// together.
            /// </summary>
            protected override void WriteChildren(PyAnnotatedYield node, SerializerContext ctx)
            {
                ctx.Write(node.YieldExpr);
            }

            protected override PyAnnotatedYield CreateObject(SerializerContext ctx)
            {
                // The cast throws InvalidCastException for a value that is not a PyYieldExpr; the
                // filler constructor then stores it without validation.
                var node = new PyAnnotatedYield((PyYieldExpr)(ctx.Read()), 0);
                return node;
            }
        }
        #endregion
        [ExcludeFromCodeCoverage]
        public new class Builder
            : CompoundBuilder<PyAnnotatedYield>
        {
            /// <summary>
            /// When an origin is given, the member starts as that node's YieldExpr, and BuildImpl
            /// later copies from that origin.
            /// </summary>
            public Builder(PyAnnotatedYield origin = null)
                : base(origin)
            {
                if ((object)origin != null)
                    yieldExpr.Value = origin.YieldExpr;
            }

            public override int TypeId { get { return PyConstants.AnnotatedYield; } }

            
            /// <summary>
            /// Holds either a finished value or a nested builder for the child.
            /// </summary>
            private Member<PyYieldExpr> yieldExpr;
            public PyYieldExpr YieldExpr
            {
                get { return yieldExpr.Value; }
                // Null is refused, so this setter can never clear the member.
                set { yieldExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "YieldExpr value can't be null."), this); }
            }
            /// <summary>
            /// Uses the base GetBuilder on this member's field, with the caller's factory.
            /// </summary>
            public TBuilder GetYieldExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyYieldExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref yieldExpr);
            }
            public void SetYieldExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyYieldExpr
            {
                yieldExpr.SetBuilder(builder, this);
            }
            public MemberProxy<PyYieldExpr> GetYieldExprSlot()
            {
                // The ref-returning lambda lets the proxy read and write this builder's own field.
                return CreateMemberProxy<Builder, PyYieldExpr>(this, p => ref p.yieldExpr);
            }

            protected override PyAnnotatedYield BuildImpl()
            {
                // If GetValue returns null here, Copy keeps the origin's YieldExpr; this path also
                // skips the exception translation below.
                if (this.Origin != null) return Origin.Copy(
                    yieldExpr.GetValue(),
                    CopyTrackerToken
                    );
                    
                // Only builders with no origin get here, and an ArgumentNullException from the
                // emitter is rethrown as the base class's missing-member exception.
                try
                {
                    return PyEmit.Instance.AnnotatedYield(
                        yieldExpr.GetValue()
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
