/*
 * Models a starred capture pattern as a compound node with two required children: a star operator
 * and a capture pattern. The node takes its name from the capture pattern. The validating
 * constructors reject a null value for either child, while the int-tagged constructor used by
 * deserialization stores them as given. Walkers reach the children as slots 0 and 1. Copy and
 * Replace create new nodes through PyEmit.Instance. The nested Builder edits only the capture
 * pattern; the star comes from the origin node or is left to the emitter.
 */
using System;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyStarCapturePattern : PyStarPattern
    {
        public readonly PyOperator Star;
        public readonly PyCapturePattern CapturePattern;

        public const string NodeName = "StarCapturePattern";

        /// <summary>
        /// Returns the capture pattern's own name.
        /// </summary>
        public override string GetName()
        {
            return CapturePattern.GetName();
        }

        #region auto-generated

        #region constructor
        [ExcludeFromCodeCoverage]
        internal PyStarCapturePattern(PyOperator star, PyCapturePattern capturePattern) : this(MemberValidation(star, capturePattern) ? star : null, capturePattern, 0)
        {
        }

        /// <summary>
        /// Star is checked before capturePattern, so when both are null the exception names Star.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PyOperator star, PyCapturePattern capturePattern)
        {
            string name =
                star == null ? nameof(Star) :
                capturePattern == null ? nameof(CapturePattern) :
                null;

            if (name != null)
                throw new ArgumentNullException(name, "PyStarCapturePattern must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only selects this overload; it skips validation and is the one the
        /// serializer calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyStarCapturePattern(PyOperator star, PyCapturePattern capturePattern, int __filler) : base(0)
        {
            this.Star = star;
            this.CapturePattern = capturePattern;
        }

        [ExcludeFromCodeCoverage]
        internal PyStarCapturePattern(PyOperator star, PyCapturePattern capturePattern, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(star, capturePattern) ? star : null, capturePattern)
        {
        }

        /// <summary>
        /// Passes isError false to mark a real node, unlike the dummy constructor, which passes
        /// true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyStarCapturePattern(ref LocationInfo locationInfo, PyOperator star, PyCapturePattern capturePattern) : base(ref locationInfo, false)
        {
            this.Star = star;
            this.CapturePattern = capturePattern;
        }

        #region Null location constructors
        [ExcludeFromCodeCoverage]
        protected PyStarCapturePattern(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Creates an error node from parsed text. Used by the grammar.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyStarCapturePattern(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Creates a dummy node to permit incomplete definitions.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyStarCapturePattern(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyStarCapturePattern(PlainAtom node) : base(node)
        {
        }
        #endregion
        #endregion

        #region IAst implementation
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PyConstants.StarCapturePattern; }
        }

        /// <summary>
        /// The slot order is fixed: slot 0 is Star and slot 1 is CapturePattern, matching SlotCount
        /// of 2, and any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(Star);
            if (index == 1) return slot.Fill(CapturePattern);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }
        #endregion

        #region IFactoryCreator implementation
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        static Factory414 factory;
        [ExcludeFromCodeCoverage]
        private class Factory414 : Factory<PyStarCapturePattern, PyStarCapturePattern.Builder>
        {
            protected override PyStarCapturePattern CreateErrorNode(ref LocationInfo location)
            {
                return new PyStarCapturePattern(ref location);
            }

            protected override PyStarCapturePattern CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyStarCapturePattern(text);
            }

            #region BuilderFactory

            public override Builder CreateBuilder(PyStarCapturePattern node)
            {
                return new Builder(node);
            }
            #endregion
        }

        [ExcludeFromCodeCoverage]
        public static Factory<PyStarCapturePattern, Builder> Factory
        {
            get { return factory ?? (factory = new Factory414()); }
        }
        #endregion

        #region Copy methods
        /// <summary>
        /// Only the capture pattern can be swapped. Star is always reused, and a null argument
        /// keeps the current CapturePattern. For example, Copy(p) gives a node with this Star and
        /// p, while Copy() duplicates both children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyStarCapturePattern Copy(PyCapturePattern capturePattern = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PyEmit.Instance.CreateStarCapturePattern(Star, capturePattern ?? CapturePattern);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Unlike Copy, Replace lets ctx substitute both children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateStarCapturePattern(ctx.Apply(Star), ctx.Apply(CapturePattern));
        }
        #endregion

        #region Serialization
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyStarCapturePattern>
        {
            /// <summary>
            /// Key reports this fixed constant, distinct from the other serializer keys shown here.
            /// </summary>
            const long uniqueKey = 638309936253281480L;

            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Star is written first and CapturePattern second, and CreateObject reads in that same
            /// order; reversing either side would hand each cast the other child.
            /// </summary>
            protected override void WriteChildren(PyStarCapturePattern node, SerializerContext ctx)
            {
                ctx.Write(node.Star);
                ctx.Write(node.CapturePattern);
            }

            protected override PyStarCapturePattern CreateObject(SerializerContext ctx)
            {
                // Deserialization goes through the unchecked int-tagged constructor.
                return new PyStarCapturePattern((PyOperator)ctx.Read(), (PyCapturePattern)ctx.Read(), 0);
            }
        }
        #endregion

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyStarCapturePattern>
        {
            /// <summary>
            /// The only member this builder holds; it can be set with a node through CapturePattern
            /// or with a builder through SetCapturePatternBuilder, and there is no member for Star.
            /// </summary>
            BaseBuilder.Member<PyCapturePattern> capturePattern;

            public Builder(PyStarCapturePattern origin = null) : base(origin)
            {

                if (origin != null)
                {
                    // The origin's pattern is assigned through Value directly, not through the
                    // null-checking setter, so this builder is not passed to SetValue here.
                    capturePattern.Value = origin.CapturePattern;
                }
            }

            public override int TypeId
            {
                get { return PyConstants.StarCapturePattern; }
            }

            public PyCapturePattern CapturePattern
            {
                get { return capturePattern.Value; }
                // Null is rejected with ArgumentNullException; otherwise the node is stored
                // through SetValue together with this builder.
                set { capturePattern.SetValue(value ?? throw new ArgumentNullException(nameof(value), "CapturePattern value can't be null."), this); }
            }

            /// <summary>
            /// Returns a nested builder for the capture pattern from the generic GetBuilder,
            /// passing the member by ref so GetBuilder can change the stored member itself.
            /// </summary>
            public TBuilder GetCapturePatternBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyCapturePattern
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyCapturePattern, TNode, TBuilder>(factory, ref capturePattern);
            }

            public void SetCapturePatternBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyCapturePattern
            {
                // Accepts a builder for any PyCapturePattern subtype and stores it as a builder of
                // the base type.
                capturePattern.SetBuilder((IAstBuilder<PyCapturePattern>)builder, this);
            }

            /// <summary>
            /// The ref-returning lambda binds the proxy to the capturePattern field itself rather
            /// than to a copy of its value.
            /// </summary>
            public MemberProxy<PyCapturePattern> GetCapturePatternSlot()
            {
                return CreateMemberProxy(this, (@this) => ref @this.capturePattern);
            }

            /// <summary>
            /// With an origin, this copies it with the current capture pattern and keeps its Star;
            /// otherwise PyEmit.Instance.StarCapturePattern builds a node from the capture pattern
            /// and Comments, and an ArgumentNullException becomes the builder's missing-member
            /// exception.
            /// </summary>
            protected override PyStarCapturePattern BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(capturePattern.GetValue(), CopyTrackerToken);
                }

                try
                {
                    return PyEmit.Instance.StarCapturePattern(capturePattern.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion

        #endregion
    }
}
