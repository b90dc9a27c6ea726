/*
 * Defines a syntax tree node whose one child is a starred-expression list, plus the code to
 * create, traverse, copy, rewrite, serialize and build it. The validating constructors check that
 * the child is non-null, then chain to protected constructors that store it. The other
 * constructors make error nodes from a location or raw text and leave the child unset. Copy,
 * Replace and the builder all produce new nodes through PyEmit.Instance instead of mutating this
 * one. The serializer writes the child and reads it back in the same order.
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
    /// This <see cref="Compound"/> represents an AnnotatedStars.
    /// </summary>
    public class PyAnnotatedStars : PyAnnotatedRhs
    {
        /// <summary>
        /// The name of this node type.
        /// </summary>
        public new const string NodeName = "AnnotatedStars";
        /// <summary>
        /// Backing field for Factory; it stays null until the property is first read.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// A read-only member which provides access to the <see cref="PyStarExprs"/> of this node.
        /// </summary>
        public readonly PyStarExprs StarExprs;

        #region Constructors

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always forwards
        /// starExprs itself, and the check runs before any constructor body stores the child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyAnnotatedStars(PyStarExprs starExprs)
            : this(MemberValidation(starExprs)?(starExprs):(null), 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException with the parameter name "StarExprs" when the argument is
        /// null; the bool result only lets the check run inside a constructor initializer
        /// expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyStarExprs starExprs)
        {
            var __paramName = (starExprs==null)?"StarExprs":null;
            if (__paramName != null)
                throw new ArgumentNullException(
                    __paramName,
                    "PyAnnotatedStars must not contain null members."
                    );
            return true;
        }

        /// <summary>
        /// The unused int only sets this overload apart from the validating one with the same child
        /// type; nothing is checked here, so the serializer reaches it with whatever value it read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyAnnotatedStars(PyStarExprs starExprs, int __filler)
            : base(0)
        {
            
            this.StarExprs = starExprs;
            
        }

        /// <summary>
        /// Runs the same validation, then chains to the location constructor, whose swapped
        /// parameter order gives it a distinct signature.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyAnnotatedStars(PyStarExprs starExprs, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(starExprs)?(starExprs):(null))
        {
        }

        /// <summary>
        /// Passes isError false, so this is a well-formed node that carries a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyAnnotatedStars(ref LocationInfo locationInfo, PyStarExprs starExprs)
            : base(ref locationInfo, false)
        {
            
            this.StarExprs = starExprs;
            
        }

        /// <summary>
        /// Lets derived types choose the error flag; StarExprs is never assigned here and stays
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyAnnotatedStars(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            
        }

        /// <summary>
        /// Error node built from raw text, reached through the factory's CreateErrorNode; StarExprs
        /// stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyAnnotatedStars(Sequence<PlainAtom> text)
            : base(text)
        {
            
        }

        /// <summary>
        /// Error node with only a location: isError is fixed to true and StarExprs stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyAnnotatedStars(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            
        }

        [ExcludeFromCodeCoverage]
        protected PyAnnotatedStars(PlainAtom node)
            : base(node)
        {
            
        }
        #endregion

        #region AST

        /// <summary>
        /// Returns the same constant as Builder.TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.AnnotatedStars; } }

        /// <summary>
        /// Index 0 is the only valid slot, which matches SlotCount of 1; for example, index 1 or -1
        /// throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(StarExprs);
            else throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        #endregion

        #region Factory

        /// <summary>
        /// Used to make error nodes from a location or from text, and to open a Builder that starts
        /// with an existing node's child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory
            : Factory<PyAnnotatedStars, Builder>
        {
            protected override PyAnnotatedStars CreateErrorNode(ref LocationInfo location)
            {
                return new PyAnnotatedStars(ref location);
            }

            protected override PyAnnotatedStars CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyAnnotatedStars(text);
            }

            public override PyAnnotatedStars.Builder CreateBuilder(PyAnnotatedStars node)
            {
                return new PyAnnotatedStars.Builder(node);
            }
        }

        /// <summary>
        /// Provides access to this node's factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<PyAnnotatedStars, Builder> Factory
        {
            // Creates the factory on first access and reuses that instance afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #endregion

        #region Copy

        /// <summary>
        /// Creates a copy of this node.
        /// </summary>
        /// <param name="starExprs">The StarExprs for the copy.</param>
        /// <param name="comma">Comma on the default separator for the copy.</param>
        [ExcludeFromCodeCoverage]
        public PyAnnotatedStars Copy(
            Sequence<PyStarExpr, PyComma> starExprs = default(Sequence<PyStarExpr, PyComma>),
            bool? comma = default(bool?),
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // StarExprs.Copy receives the replacement items, the comma choice and the tracker
            // source unchanged; this method only wraps the resulting list in a new node.
            var copy = PyEmit.Instance.CreateAnnotatedStars(StarExprs.Copy(
                starExprs,
                comma,
                trackerTokenSource
                ));
            // Records the copy against the given tracker token source, which defaults to null.
            TrackCopy(copy, trackerTokenSource);

            return copy;
        }
        #endregion

        #region Replacer

        /// <summary>
        /// Sends the child through the replacer context and wraps the result in a fresh node; the
        /// readonly field of this node is left as it was.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateAnnotatedStars(
                ctx.Apply(StarExprs)
                );
        }
        #endregion

        #region Serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyAnnotatedStars>
        {
            /// <summary>
            /// Constant returned by Key to identify this serializer among the exported serializer
            /// delegates.
            /// </summary>
            private const long uniqueKey = 637826004413952446;
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes exactly one child, and CreateObject reads exactly one back, so the two must
            /// stay in step.
            /// </summary>
            protected override void WriteChildren(PyAnnotatedStars node, SerializerContext ctx)
            {
                ctx.Write(node.StarExprs);
            }

            protected override PyAnnotatedStars CreateObject(SerializerContext ctx)
            {
                // Casts the value it read to PyStarExprs, so a value of another type throws
                // InvalidCastException; the filler constructor then stores it with no null check.
                var node = new PyAnnotatedStars((PyStarExprs)(ctx.Read()), 0);
                return node;
            }
        }
        #endregion
        [ExcludeFromCodeCoverage]
        public new class Builder
            : CompoundBuilder<PyAnnotatedStars>
        {
            /// <summary>
            /// With an origin, the member starts as that node's StarExprs; without one, it starts
            /// unset.
            /// </summary>
            public Builder(PyAnnotatedStars origin = null)
                : base(origin)
            {
                if ((object)origin != null)
                    starExprs.Value = origin.StarExprs;
            }

            public override int TypeId { get { return PyConstants.AnnotatedStars; } }

            
            /// <summary>
            /// Holds either a finished value or a nested builder; BuildImpl uses the builder when
            /// there is one.
            /// </summary>
            private Member<PyStarExprs> starExprs;
            public PyStarExprs StarExprs
            {
                get { return starExprs.Value; }
                // Null is rejected here, so an unset member can only come from never assigning it.
                set { starExprs.SetValue(value ?? throw new ArgumentNullException(nameof(value), "StarExprs value can't be null."), this); }
            }
            /// <summary>
            /// Uses the base GetBuilder on this member's field, with the caller's factory.
            /// </summary>
            public TBuilder GetStarExprsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyStarExprs
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref starExprs);
            }
            /// <summary>
            /// Overload that uses PyStarExprs.Factory.
            /// </summary>
            public PyStarExprs.Builder GetStarExprsBuilder()
            {
                return GetStarExprsBuilder(PyStarExprs.Factory);
            }
            public void SetStarExprsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyStarExprs
            {
                starExprs.SetBuilder(builder, this);
            }
            public MemberProxy<PyStarExprs> GetStarExprsSlot()
            {
                // The ref-returning lambda lets the proxy read and write this builder's own field.
                return CreateMemberProxy<Builder, PyStarExprs>(this, p => ref p.starExprs);
            }

            /// <summary>
            /// Builds the nested builder first if it is an IBuilder&lt;PyStarExprs&gt;, otherwise
            /// uses the stored value, and turns an ArgumentNullException into the base class's
            /// missing-member exception.
            /// </summary>
            protected override PyAnnotatedStars BuildImpl()
            {
                try
                {
                    return PyEmit.Instance.AnnotatedStars(
                        (starExprs.Builder as IBuilder<PyStarExprs>)?.Build() ?? starExprs.Value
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
