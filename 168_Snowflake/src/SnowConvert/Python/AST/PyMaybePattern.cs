/*
 * Represents a single pattern wrapped as a maybe-star pattern node in the Python syntax tree, with
 * one required PyPattern child. The public creation paths validate that child and throw
 * ArgumentNullException when it is null. The serializer instead rebuilds nodes through the
 * unvalidated filler constructor. Generic tree walks see the child through slot 0, copying and
 * replacement rebuild the node through PyEmit, and the nested Builder assembles it step by step
 * before emitting it through PyEmit as well.
 */
using Zenletia.Common.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyMaybePattern : PyMaybeStarPattern
    {
        public readonly PyPattern Pattern;
        
        public const string NodeName = "MaybePattern";
        public override string GetName()
        {
            // Takes its name from the wrapped pattern, and yields null instead of throwing when
            // Pattern is null, as it is on error nodes built by the location-only or text
            // constructors.
            return Pattern?.GetName();
        }
        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null pattern throws
        /// before any base constructor runs; the trailing 0 only selects the filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyMaybePattern(
            PyPattern pattern)
            : this(MemberValidation(pattern) ? pattern : default!, 0) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(
            PyPattern pattern)
        {
            // Picks the name of the first null member, or null if none, so the exception's
            // ParamName tells the caller which member was missing.
            string? memberName =    
                pattern is null ? "Pattern" :
                null;
            if (memberName is not null) throw new ArgumentNullException(memberName, "PyMaybePattern must not contain null members.");
            return true;
        }

        /// <summary>
        /// Sets no location (base(0)) and does no null check; the serializer's CreateObject uses
        /// this overload to rebuild nodes from stored children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyMaybePattern(
            PyPattern pattern,
            int __filler)
            : base(0)
        {
            
            Pattern = pattern;
        }

        [ExcludeFromCodeCoverage]
        internal PyMaybePattern(
            PyPattern pattern,
            ref LocationInfo locationInfo)
            :this(ref locationInfo, MemberValidation(pattern) ? pattern : default!)  { }

        /// <summary>
        /// Passes false as isError, which marks a well-formed node that carries a source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyMaybePattern(
            ref LocationInfo locationInfo,
            PyPattern pattern)
            : base(ref locationInfo, false)
        {
            
            Pattern = pattern;
        }

        [ExcludeFromCodeCoverage]
        protected PyMaybePattern(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal PyMaybePattern(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Error-node constructor: it passes true as isError and leaves Pattern null; Factory384
        /// uses it for CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyMaybePattern(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected PyMaybePattern(PlainAtom node)
            : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.MaybePattern; } }

        

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Slot 0 is the only child, so SlotCount must stay at 1 to match, and any other
                // index throws ArgumentException.
                case 0: return slot.Fill(Pattern);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        private static Factory<PyMaybePattern, Builder> factory;
        [ExcludeFromCodeCoverage]
        public static Factory<PyMaybePattern, Builder> Factory { get { return factory ?? (factory = new Factory384()); } }
        [ExcludeFromCodeCoverage]
        private class Factory384 : Factory<PyMaybePattern, Builder>
        {
            protected override PyMaybePattern CreateErrorNode(ref LocationInfo location) { return new PyMaybePattern(ref location); }
            protected override PyMaybePattern CreateErrorNode(Sequence<PlainAtom> text) { return new PyMaybePattern(text); }
            public sealed override Builder CreateBuilder(PyMaybePattern node) { return new Builder(node); }
        }

        /// <summary>
        /// Pattern itself is not replaced here: the replacement arguments are forwarded to
        /// Pattern.Copy, the copied pattern is wrapped in a new node, and TrackCopy then registers
        /// that node with the optional tracker token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyMaybePattern Copy(PyOrPattern orPattern = null, Option<PyAsPatternCaptureTarget>? asPatternCaptureTarget = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PyEmit.Instance.CreateMaybePattern(
                Pattern.Copy(orPattern, asPatternCaptureTarget, trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from the context's version of the child; Apply decides whether
            // Pattern is kept or substituted.
            return PyEmit.Instance.CreateMaybePattern(
                ctx.Apply(Pattern));
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyMaybePattern>
        {
            const long uniqueKey = 638309936253250390L;
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The children written here are read back in the same order by CreateObject, so the
            /// two methods must change together.
            /// </summary>
            protected override void WriteChildren(PyMaybePattern node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Pattern);
            }

            protected override PyMaybePattern CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new PyMaybePattern(
                    (PyPattern)ctx.Read(),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyMaybePattern>
        {
            /// <summary>
            /// When editing an existing node, the builder seeds its pattern member from that node,
            /// so it starts out matching it.
            /// </summary>
            public Builder(PyMaybePattern origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    pattern.Value = origin.Pattern;
                }
            }

            public override int TypeId { get { return PyConstants.MaybePattern; } }

            #region Pattern
            Member<PyPattern> pattern;
            public PyPattern Pattern
            {
                get { return pattern.Value; }
                // Null is rejected on assignment; a missing pattern is reported at build time only
                // when neither a value nor a child builder was supplied.
                set { pattern.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Pattern value can't be null."), this); }
            }

            public TBuilder GetPatternBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyPattern
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref pattern);
            }
            public PyPattern.Builder GetPatternBuilder()
            {
                return GetPatternBuilder(PyPattern.Factory);
            }

            public void SetPatternBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyPattern
            {
                pattern.SetBuilder(builder, this);
            }

            public MemberProxy<PyPattern> GetPatternSlot()
            {
                return CreateMemberProxy(this, new MemberAccessor<PyPattern, Builder>(b => ref b.pattern));
            }
            #endregion

            protected override PyMaybePattern BuildImpl()
            {
                try
                {
                    // A pending child builder takes priority over a stored value. The origin node
                    // is not passed on, and an ArgumentNullException raised while emitting is
                    // turned into a missing-member error.
                    return PyEmit.Instance
                        .MaybePattern(
                            pattern.Builder?.Build() ?? pattern.Value);
                }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
    }
}
