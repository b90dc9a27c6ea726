/*
 * Models a comma-separated list of patterns as an immutable syntax-tree node whose only child slot
 * is that sequence. The validating constructors refuse a null sequence before the base constructor
 * runs, while the serializer and the error paths use overloads that skip the check. Copy, Replace
 * and the Builder create new nodes through PyEmit rather than changing one, and Copy ties the
 * result to its source with TrackCopy. The nested Builder keeps a plain sequence or a lazily made
 * sequence builder, and BuildImpl takes the builder's output first.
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
    /// Represents a PositionalPatterns node
    /// </summary>
    public class PyPositionalPatterns : PyCompound
    {
        /// <summary>
        /// The node name
        /// </summary>
        public const string NodeName = "PositionalPatterns";
        /// <summary>
        /// The patterns with the commas between them; null only on nodes made through the error
        /// constructors.
        /// </summary>
        public readonly Sequence<PyPattern, PyComma> Patterns;
        private static Factory409 factory;
        private const long uniqueKey = 638309936253275930L;
        /// <summary>
        /// Returns the main token of the expression
        /// </summary>
        public override string GetName()
        {
            // FirstOrDefault gives null for an empty list, and the null-conditional then returns
            // null instead of a name.
            return Patterns.FirstOrDefault()?.GetName();
        }

        /// <summary>
        /// Creates a PositionalPatterns node
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyPositionalPatterns(Sequence<PyPattern, PyComma> patterns)
            : this(MemberValidation(patterns) ? patterns : null, 0)
        {
        }

        /// <summary>
        /// Either throws an ArgumentNullException naming Patterns or returns true, so callers' null
        /// branch never runs; an empty but non-null sequence passes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<PyPattern, PyComma> patterns)
        {
            var missingMember = patterns == null ? "Patterns" :
                null;
            if (missingMember != null) throw new ArgumentNullException(missingMember, "PyPositionalPatterns must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int separates this unvalidated overload from the validating one;
        /// deserialization goes through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyPositionalPatterns(Sequence<PyPattern, PyComma> patterns, int __filler)
            : base(0)
        {
            this.Patterns = patterns;
        }

        [ExcludeFromCodeCoverage]
        internal PyPositionalPatterns(Sequence<PyPattern, PyComma> patterns, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(patterns) ? patterns : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyPositionalPatterns(ref LocationInfo locationInfo, Sequence<PyPattern, PyComma> patterns)
            : base(ref locationInfo, false)
        {
            this.Patterns = patterns;
        }

        /// <summary>
        /// Error-node constructors leave Patterns unset; the location-only overload passes true as
        /// the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyPositionalPatterns(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyPositionalPatterns(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyPositionalPatterns(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyPositionalPatterns(PlainAtom node)
            : base(node)
        {
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PyConstants.PositionalPatterns; }
        }

        /// <summary>
        /// One slot, index 0, filled by the sequence itself; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return Patterns.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        /// <summary>
        /// Built lazily on first read and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyPositionalPatterns, Builder> Factory
        {
            get { return factory ?? (factory = new Factory409()); }
        }

        [ExcludeFromCodeCoverage]
        private class Factory409 : Factory<PyPositionalPatterns, Builder>
        {
            protected override PyPositionalPatterns CreateErrorNode(ref LocationInfo location)
            {
                return new PyPositionalPatterns(ref location);
            }

            protected override PyPositionalPatterns CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyPositionalPatterns(text);
            }

            public override Builder CreateBuilder(PyPositionalPatterns node)
            {
                return new Builder(node);
            }

        }

        /// <summary>
        /// A null patterns argument keeps this node's list, so the list cannot be cleared through
        /// Copy; TrackCopy records the copy against the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyPositionalPatterns Copy(
          Sequence<PyPattern, PyComma> patterns = null,
          ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var copy = PyEmit.Instance.CreatePositionalPatterns(patterns ?? this.Patterns);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Creates the node from the children the context transformed, without recording a copy
        /// link.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            var result = PyEmit.Instance.CreatePositionalPatterns(
              ctx.Apply(this.Patterns));
            return result;
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyPositionalPatterns>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// CreateObject reads back exactly the sequence written here, through the unvalidated
            /// constructor.
            /// </summary>
            protected override void WriteChildren(PyPositionalPatterns node, SerializerContext ctx)
            {
                node.Patterns.Serialize(ctx);
            }

            protected override PyPositionalPatterns CreateObject(SerializerContext ctx)
            {
                return new PyPositionalPatterns(Sequence<PyPattern, PyComma>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyPositionalPatterns>
        {
            /// <summary>
            /// Starting from a node copies its list, so building without changes gives an equal
            /// node.
            /// </summary>
            public Builder(PyPositionalPatterns origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    patterns = origin.Patterns;
                }
            }

            public override int TypeId
            {
                get { return PyConstants.PositionalPatterns; }
            }

            private Sequence<PyPattern, PyComma> patterns;
            private SequenceBuilder<PyPattern, PyComma> patternsBuilder;

            /// <summary>
            /// Made on first access from the current list; from then on BuildImpl uses its output
            /// instead of the field.
            /// </summary>
            public SequenceBuilder<PyPattern, PyComma> PatternsBuilder
            {
                get
                {
                    return this.patternsBuilder ??
                          (this.patternsBuilder =
                              CreateSequenceBuilder(this.patterns));
                }
            }

            public Sequence<PyPattern, PyComma> Patterns
            {
                get { return patterns; }
                // Setting a value discards any existing sequence builder, so that builder cannot
                // override the new list at build time, and marks the builder modified.
                set
                {
                    patterns = value;
                    SetModified();
                    this.patternsBuilder = null;
                }
            }

            /// <summary>
            /// With an origin it goes through Copy, so a null list falls back to the origin's and
            /// the copy is tracked; otherwise an ArgumentNullException is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            protected override PyPositionalPatterns BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                      (this.patternsBuilder?.Build()) ?? patterns,
                      this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        var result = PyEmit.Instance.PositionalPatterns(
                          (this.patternsBuilder?.Build()) ?? patterns);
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
