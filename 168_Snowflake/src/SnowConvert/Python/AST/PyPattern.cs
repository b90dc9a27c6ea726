/*
 * Models a pattern made of a required or-pattern and an optional capture target as an immutable
 * syntax-tree node with two child slots. The validating constructors reject a null or-pattern but
 * accept an empty capture target, and the serializer and error paths bypass that check. Copy,
 * Replace and the Builder produce new nodes through PyEmit, and Copy links its result to the
 * source with TrackCopy. The nested Builder stores each child in a member that holds either a
 * finished node or a sub-builder, and BuildImpl builds any sub-builder before it creates the node.
 */
namespace Snowflake.SnowConvert.Python.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Represents a Pattern node
    /// </summary>
    public class PyPattern : PyPatterns
    {
        /// <summary>
        /// The node name
        /// </summary>
        public const string NodeName = "Pattern";
        /// <summary>
        /// The required child; it stays null only on nodes made through the error constructors.
        /// </summary>
        public readonly PyOrPattern OrPattern;
        /// <summary>
        /// The optional capture target, held in an Option so that its absence is a valid state.
        /// </summary>
        public readonly Option<PyAsPatternCaptureTarget> AsPatternCaptureTarget;
        private static Factory408 factory;
        private const long uniqueKey = 638309936253274850L;
        /// <summary>
        /// Returns the main token of the expression
        /// </summary>
        public override string GetName()
        {
            // Delegates to the or-pattern, so it needs OrPattern to be set and does not apply to
            // error nodes.
            return OrPattern.GetName();
        }

        /// <summary>
        /// Creates a Pattern node
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyPattern(PyOrPattern orPattern, Option<PyAsPatternCaptureTarget> asPatternCaptureTarget)
            : this(MemberValidation(orPattern) ? orPattern : null, asPatternCaptureTarget, 0)
        {
        }

        /// <summary>
        /// Only OrPattern is checked, since the capture target is an Option; the method either
        /// throws an ArgumentNullException naming OrPattern or returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyOrPattern orPattern)
        {
            var missingMember = orPattern == null ? "OrPattern" :
                null;
            if (missingMember != null) throw new ArgumentNullException(missingMember, "PyPattern must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int sets this unvalidated overload apart from the validating one; the
        /// serializer's CreateObject calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyPattern(PyOrPattern orPattern, Option<PyAsPatternCaptureTarget> asPatternCaptureTarget, int __filler)
            : base(0)
        {
            this.OrPattern = orPattern;
            this.AsPatternCaptureTarget = asPatternCaptureTarget;
        }

        [ExcludeFromCodeCoverage]
        internal PyPattern(PyOrPattern orPattern, Option<PyAsPatternCaptureTarget> asPatternCaptureTarget, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(orPattern) ? orPattern : null, asPatternCaptureTarget)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyPattern(ref LocationInfo locationInfo, PyOrPattern orPattern, Option<PyAsPatternCaptureTarget> asPatternCaptureTarget)
            : base(ref locationInfo, false)
        {
            this.OrPattern = orPattern;
            this.AsPatternCaptureTarget = asPatternCaptureTarget;
        }

        /// <summary>
        /// Error-node constructors leave both children unset; the location-only overload passes
        /// true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyPattern(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyPattern(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyPattern(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyPattern(PlainAtom node)
            : base(node)
        {
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PyConstants.Pattern; }
        }

        /// <summary>
        /// Slot 0 holds the or-pattern and slot 1 the optional capture target, in step with a
        /// SlotCount of 2; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(this.OrPattern);
            if (index == 1) return AsPatternCaptureTarget.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        /// <summary>
        /// Built on first access and cached in the static field for later reads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyPattern, Builder> Factory
        {
            get { return factory ?? (factory = new Factory408()); }
        }

        [ExcludeFromCodeCoverage]
        private class Factory408 : Factory<PyPattern, Builder>
        {
            protected override PyPattern CreateErrorNode(ref LocationInfo location)
            {
                return new PyPattern(ref location);
            }

            protected override PyPattern CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyPattern(text);
            }

            public override Builder CreateBuilder(PyPattern node)
            {
                return new Builder(node);
            }

        }

        /// <summary>
        /// The nullable Option keeps "not given" apart from a given value: null keeps this node's
        /// capture target, and any Option passed replaces it. A null orPattern likewise keeps the
        /// current one, so Copy(orPattern: p) swaps only the or-pattern and keeps the capture
        /// target.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyPattern Copy(
          PyOrPattern orPattern = null,
          Option<PyAsPatternCaptureTarget>? asPatternCaptureTarget = null,
          ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var copy = PyEmit.Instance.CreatePattern(orPattern ?? this.OrPattern, asPatternCaptureTarget.HasValue ? asPatternCaptureTarget.Value : this.AsPatternCaptureTarget);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds from the children after the context has applied to them, the optional one
        /// included; no TrackCopy call is made.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            var result = PyEmit.Instance.CreatePattern(
              ctx.Apply(this.OrPattern), ctx.Apply(this.AsPatternCaptureTarget));
            return result;
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyPattern>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes the or-pattern first and the Option second; CreateObject reads them back in
            /// that order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(PyPattern node, SerializerContext ctx)
            {
                ctx.Write(node.OrPattern);
                node.AsPatternCaptureTarget.Serialize(ctx);
            }

            protected override PyPattern CreateObject(SerializerContext ctx)
            {
                return new PyPattern((PyOrPattern)ctx.Read(), Option<PyAsPatternCaptureTarget>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyPattern>
        {
            /// <summary>
            /// Copies the origin's or-pattern, but sets the capture target only when the origin has
            /// one; otherwise that member stays empty.
            /// </summary>
            public Builder(PyPattern origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    orPattern.Value = origin.OrPattern;
                    if (origin.AsPatternCaptureTarget.HasValue)
                    {
                        asPatternCaptureTarget.Value = origin.AsPatternCaptureTarget.Value;
                    }
                }
            }

            public override int TypeId
            {
                get { return PyConstants.Pattern; }
            }

            /// <summary>
            /// Holds either a finished or-pattern or a sub-builder for one; BuildImpl prefers the
            /// sub-builder.
            /// </summary>
            private BaseBuilder.Member<PyOrPattern> orPattern;

            public PyOrPattern OrPattern
            {
                get { return this.orPattern.Value; }
                set
                {
                    // Null is rejected here, so the or-pattern cannot be cleared by assignment,
                    // while the capture target setter below accepts null.
                    this.orPattern.SetValue(value ?? throw new ArgumentNullException("value", "OrPattern value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets this member's sub-builder through GetBuilder with the given factory; BuildImpl
            /// then builds it in place of the stored value.
            /// </summary>
            public TBuilder GetOrPatternBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyOrPattern
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.orPattern);
            }

            public PyOrPattern.Builder GetOrPatternBuilder()
            {
                return GetOrPatternBuilder<PyOrPattern, PyOrPattern.Builder>(PyOrPattern.Factory);
            }

            /// <summary>
            /// Attaches an outside builder as this member's source, so its output is used at build
            /// time.
            /// </summary>
            public void SetOrPatternBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyOrPattern
            {
                this.orPattern.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gives read and write access to the member through a ref accessor instead of a copy
            /// of the member.
            /// </summary>
            public MemberProxy<PyOrPattern> GetOrPatternSlot()
            {
                return CreateMemberProxy<Builder, PyOrPattern>(this, member => ref member.orPattern);
            }

            private BaseBuilder.Member<PyAsPatternCaptureTarget> asPatternCaptureTarget;

            public PyAsPatternCaptureTarget AsPatternCaptureTarget
            {
                get { return this.asPatternCaptureTarget.Value; }
                set
                {
                    this.asPatternCaptureTarget.SetValue(value, this);
                }
            }

            public TBuilder GetAsPatternCaptureTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyAsPatternCaptureTarget
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.asPatternCaptureTarget);
            }

            public void SetAsPatternCaptureTargetBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyAsPatternCaptureTarget
            {
                this.asPatternCaptureTarget.SetBuilder(builder, this);
            }

            public MemberProxy<PyAsPatternCaptureTarget> GetAsPatternCaptureTargetSlot()
            {
                return CreateMemberProxy<Builder, PyAsPatternCaptureTarget>(this, member => ref member.asPatternCaptureTarget);
            }

            /// <summary>
            /// For each child, a sub-builder's output wins over the stored value. With an origin
            /// the node comes from Copy and is tracked; without one, an ArgumentNullException is
            /// rethrown through GetMissingMemberException.
            /// </summary>
            protected override PyPattern BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                      this.orPattern.Builder?.Build() ?? orPattern.Value,
                      this.asPatternCaptureTarget.Builder?.Build() ?? asPatternCaptureTarget.Value,
                      this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        var result = PyEmit.Instance.Pattern(
                          this.orPattern.Builder?.Build() ?? orPattern.Value,
                          this.asPatternCaptureTarget.Builder?.Build() ?? asPatternCaptureTarget.Value);
                        return result;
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
