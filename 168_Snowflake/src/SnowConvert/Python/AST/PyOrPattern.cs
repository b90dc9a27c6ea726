/*
 * Models a pattern made of closed patterns separated by pipe tokens as an immutable syntax-tree
 * node whose only child slot is that sequence. The validating constructors reject a null sequence
 * before the base constructor runs, while the serializer and the error paths use overloads that
 * skip the check. Copy, Replace and the Builder never alter a node: they create new ones through
 * PyEmit, and Copy also links the result to its source through TrackCopy. The nested Builder holds
 * either a plain sequence or a sequence builder, and BuildImpl uses the builder's output when one
 * exists.
 */
namespace Snowflake.SnowConvert.Python.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;

    /// <summary>
    /// Represents an OrPattern node
    /// </summary>
    public class PyOrPattern : PyCompound
    {
        /// <summary>
        /// The node name
        /// </summary>
        public const string NodeName = "OrPattern";
        /// <summary>
        /// The closed patterns with their separating pipe tokens between them; it stays null on
        /// nodes made through the error constructors.
        /// </summary>
        public readonly Sequence<PyClosedPattern, PyPipe> ClosedPatterns;
        private static Factory407 factory;
        private const long uniqueKey = 638309936253273880L;
        /// <summary>
        /// Returns the main token of the expression
        /// </summary>
        public override string GetName()
        {
            // Names the node after its first closed pattern; the null-conditional yields null when
            // that first element is null.
            return ClosedPatterns.First()?.GetName();
        }

        /// <summary>
        /// Creates an OrPattern node
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyOrPattern(Sequence<PyClosedPattern, PyPipe> closedPatterns)
            : this(MemberValidation(closedPatterns) ? closedPatterns : null, 0)
        {
        }

        /// <summary>
        /// Called inside the constructor initializer, so a null sequence fails before any base
        /// construction; it either throws an ArgumentNullException naming ClosedPatterns or returns
        /// true, so the callers' null branch is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<PyClosedPattern, PyPipe> closedPatterns)
        {
            var missingMember = closedPatterns == null ? "ClosedPatterns" :
                null;
            if (missingMember != null) throw new ArgumentNullException(missingMember, "PyOrPattern must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int only sets this overload apart from the validating one with the same
        /// sequence parameter; the serializer calls it and so skips the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyOrPattern(Sequence<PyClosedPattern, PyPipe> closedPatterns, int __filler)
            : base(0)
        {
            this.ClosedPatterns = closedPatterns;
        }

        [ExcludeFromCodeCoverage]
        internal PyOrPattern(Sequence<PyClosedPattern, PyPipe> closedPatterns, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(closedPatterns) ? closedPatterns : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyOrPattern(ref LocationInfo locationInfo, Sequence<PyClosedPattern, PyPipe> closedPatterns)
            : base(ref locationInfo, false)
        {
            this.ClosedPatterns = closedPatterns;
        }

        /// <summary>
        /// Error-node constructors leave ClosedPatterns unset; the location-only overload passes
        /// true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyOrPattern(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyOrPattern(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyOrPattern(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyOrPattern(PlainAtom node)
            : base(node)
        {
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PyConstants.OrPattern; }
        }

        /// <summary>
        /// Slot 0 is the only slot, in step with SlotCount; the sequence fills the slot itself, and
        /// any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return ClosedPatterns.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        /// <summary>
        /// Built on first access and cached in the static field, so later reads return that same
        /// factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyOrPattern, Builder> Factory
        {
            get { return factory ?? (factory = new Factory407()); }
        }

        [ExcludeFromCodeCoverage]
        private class Factory407 : Factory<PyOrPattern, Builder>
        {
            protected override PyOrPattern CreateErrorNode(ref LocationInfo location)
            {
                return new PyOrPattern(ref location);
            }

            protected override PyOrPattern CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyOrPattern(text);
            }

            public override Builder CreateBuilder(PyOrPattern node)
            {
                return new Builder(node);
            }

        }

        /// <summary>
        /// A null argument keeps this node's sequence, so Copy cannot clear it; the new node is
        /// tied to this one through TrackCopy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyOrPattern Copy(
          Sequence<PyClosedPattern, PyPipe> closedPatterns = null,
          ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var copy = PyEmit.Instance.CreateOrPattern(closedPatterns ?? this.ClosedPatterns);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node from the children after the context has transformed them; unlike Copy,
        /// it makes no TrackCopy call.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            var result = PyEmit.Instance.CreateOrPattern(
              ctx.Apply(this.ClosedPatterns));
            return result;
        }

        /// <summary>
        /// Exported as ISerializerDelegate so a composition container can find it; Key tags this
        /// node type in the stream, and CreateObject reads back what WriteChildren wrote.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyOrPattern>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(PyOrPattern node, SerializerContext ctx)
            {
                node.ClosedPatterns.Serialize(ctx);
            }

            protected override PyOrPattern CreateObject(SerializerContext ctx)
            {
                return new PyOrPattern(Sequence<PyClosedPattern, PyPipe>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Starting from an origin copies its sequence, so a builder left untouched reproduces that
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyOrPattern>
        {
            public Builder(PyOrPattern origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    closedPatterns = origin.ClosedPatterns;
                }
            }

            public override int TypeId
            {
                get { return PyConstants.OrPattern; }
            }

            private Sequence<PyClosedPattern, PyPipe> closedPatterns;
            private SequenceBuilder<PyClosedPattern, PyPipe> closedPatternsBuilder;

            /// <summary>
            /// Created lazily from the current sequence; once it exists, BuildImpl takes its output
            /// instead of the plain field.
            /// </summary>
            public SequenceBuilder<PyClosedPattern, PyPipe> ClosedPatternsBuilder
            {
                get
                {
                    return this.closedPatternsBuilder ??
                          (this.closedPatternsBuilder =
                              CreateSequenceBuilder(this.closedPatterns));
                }
            }

            public Sequence<PyClosedPattern, PyPipe> ClosedPatterns
            {
                get { return closedPatterns; }
                // Setting a value marks the builder modified and drops any sequence builder, so
                // stale builder contents cannot override the new value at build time.
                set
                {
                    closedPatterns = value;
                    SetModified();
                    this.closedPatternsBuilder = null;
                }
            }

            /// <summary>
            /// With an origin the result comes from Copy, so it is tracked and a null sequence
            /// falls back to the origin's; without one, an ArgumentNullException raised during
            /// creation is rethrown through GetMissingMemberException.
            /// </summary>
            protected override PyOrPattern BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                      (this.closedPatternsBuilder?.Build()) ?? closedPatterns,
                      this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        var result = PyEmit.Instance.OrPattern(
                          (this.closedPatternsBuilder?.Build()) ?? closedPatterns);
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
