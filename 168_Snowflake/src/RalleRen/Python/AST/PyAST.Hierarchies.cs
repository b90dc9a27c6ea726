/*
 * Defines the Python AST nodes for an entry made of a key pattern, a colon punctuator and a value
 * pattern, plus the abstract base that every such key derives from. The node's fields are
 * readonly, so changes go through Copy, Replace or the nested Builder, and each of these creates
 * its result through PyEmit.Instance. Generic tree walkers see the three children through numbered
 * slots. The serializer writes and reads them in that same order. The lazily created factory
 * produces error nodes from a location or from raw text, and wraps existing nodes in builders.
 */
namespace Snowflake.SnowConvert.Python.AST
{
    using System;
    using Zenletia.Common.AST;
    using AST = Zenletia.Common.AST;
    using Serialization = Zenletia.Common.Serialization;

    /// <summary>
    /// Adds no members of its own and only forwards each constructor form to PyCompound, so
    /// concrete key nodes decide what a key holds.
    /// </summary>
    public abstract class PyKeyPattern : PyCompound
    {
        public const string NodeName = "KeyPattern";

        /// <summary>
        /// The int parameter is never read; it only gives this overload a distinct signature, and
        /// derived classes chain to it from their unvalidated member constructors.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyKeyPattern(int __filler)
            : base(0)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyKeyPattern(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Text and atom forms build a node from raw source atoms, the way the factories build
        /// error nodes from text.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyKeyPattern(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// This single-argument location form always marks the node as an error by passing isError
        /// as true.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyKeyPattern(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyKeyPattern(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }
    }

    public class PyKeyValuePattern : PyCompound
    {
        /// <summary>
        /// The internal constructors reject null members, but the error-node constructors leave all
        /// three fields null.
        /// </summary>
        public readonly PyKeyPattern KeyPattern;
        public readonly PyPunctuator Colon;
        public readonly PyPattern Pattern;

        public const string NodeName = "KeyValuePattern";

        /// <summary>
        /// Stays null until the Factory property is first read, then holds the shared instance.
        /// </summary>
        private static Factory<PyKeyValuePattern, Builder> factory;

        /// <summary>
        /// Serializer.Key returns this value to match serialized data to this node type, so
        /// changing it stops data written with the current value from resolving here.
        /// </summary>
        private const long uniqueKey = 638309936253264630L;

        public override string GetName()
        {
            // The entry takes its name from its key; an error node whose KeyPattern is null gets
            // null.
            return this.KeyPattern?.GetName();
        }

        /// <summary>
        /// Validation runs inside the constructor initializer, so a null member throws before the
        /// storing constructor runs; the ternary always yields keyPattern because MemberValidation
        /// either returns true or throws.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyKeyValuePattern(PyKeyPattern keyPattern, PyPunctuator colon, PyPattern pattern)
            : this(
                MemberValidation(keyPattern, colon, pattern) ? keyPattern : default,
                colon,
                pattern,
                0)
        {
            return;
        }

        /// <summary>
        /// Members are checked in declaration order and only the first null one is reported; for
        /// example, a null Colon together with a null Pattern throws with the parameter name Colon.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            PyKeyPattern keyPattern,
            PyPunctuator colon,
            PyPattern pattern)
        {
            string nullMemberName = null;
            if (keyPattern == null) nullMemberName = "KeyPattern";
            else if (colon == null) nullMemberName = "Colon";
            else if (pattern == null) nullMemberName = "Pattern";
            if (nullMemberName != null)
            {
                throw new ArgumentNullException(nullMemberName, "PyKeyValuePattern must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Stores the members with no null check; Serializer.CreateObject reaches this constructor,
        /// so children read back from serialized data are stored exactly as read.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyKeyValuePattern(
                PyKeyPattern keyPattern,
                PyPunctuator colon,
                PyPattern pattern,
                int __filler)
            : base(0)
        {
            this.KeyPattern = keyPattern;
            this.Colon = colon;
            this.Pattern = pattern;
        }

        /// <summary>
        /// Runs the same validation as the location-less constructor, then records the source
        /// location and passes isError as false.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyKeyValuePattern(PyKeyPattern keyPattern, PyPunctuator colon, PyPattern pattern, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(keyPattern, colon, pattern) ? keyPattern : default,
                colon,
                pattern)
        {
            return;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyKeyValuePattern(ref Zenletia.Common.AST.LocationInfo locationInfo, PyKeyPattern keyPattern, PyPunctuator colon, PyPattern pattern)
            : base(ref locationInfo, false)
        {
            this.KeyPattern = keyPattern;
            this.Colon = colon;
            this.Pattern = pattern;
        }

        /// <summary>
        /// Leaves every member null and takes the error flag from the caller.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyKeyValuePattern(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyKeyValuePattern(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Builds an error node at a location with all members null; Factory398 creates error nodes
        /// through it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyKeyValuePattern(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyKeyValuePattern(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Builder.TypeId returns the same constant, which keeps a node and its builder matched.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PyConstants.KeyValuePattern; }
        }

        /// <summary>
        /// Indexes 0, 1 and 2 map to KeyPattern, Colon and Pattern; any other index throws, so
        /// callers must stay below SlotCount.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.KeyPattern);
                case 1: return slot.Fill(this.Colon);
                case 2: return slot.Fill(this.Pattern);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        /// <summary>
        /// The ?? assignment creates the factory on the first access and returns the cached
        /// instance on later reads.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<PyKeyValuePattern, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory398());
            }
        }

        /// <summary>
        /// A null argument keeps this node's child, and Colon is always reused because it cannot be
        /// overridden; the result is then registered through TrackCopy with the optional token
        /// source.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyKeyValuePattern Copy(PyKeyPattern keyPattern = null, PyPattern pattern = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PyEmit.Instance.CreateKeyValuePattern(keyPattern ?? this.KeyPattern, this.Colon, pattern ?? this.Pattern);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Passes every child, Colon included, through the replacer context and rebuilds the node,
        /// so Replace can swap the colon even though Copy cannot.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateKeyValuePattern(
                ctx.Apply<PyKeyPattern>(this.KeyPattern),
                ctx.Apply<PyPunctuator>(this.Colon),
                ctx.Apply<PyPattern>(this.Pattern));
        }

        /// <summary>
        /// Creates error nodes from a location or from raw text, and wraps an existing node in a
        /// Builder seeded from that node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory398 : Zenletia.Common.AST.Factory<PyKeyValuePattern, Builder>
        {
            protected override PyKeyValuePattern CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new PyKeyValuePattern(ref location);
            }

            protected override PyKeyValuePattern CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new PyKeyValuePattern(text);
            }

            public override Builder CreateBuilder(PyKeyValuePattern node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// MEF exports this class as a serializer delegate, and serialized data is matched to it
        /// through uniqueKey.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Serialization.ISerializerDelegate))]
        internal class Serializer : AST.Compound.CompoundSerializer<PyKeyValuePattern>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order must match the read order in CreateObject: KeyPattern, then Colon,
            /// then Pattern.
            /// </summary>
            protected override void WriteChildren(PyKeyValuePattern node, Serialization.SerializerContext ctx)
            {
                ctx.Write(node.KeyPattern);
                ctx.Write(node.Colon);
                ctx.Write(node.Pattern);
            }

            protected override PyKeyValuePattern CreateObject(Serialization.SerializerContext ctx)
            {
                // Reads the children in the order they were written and uses the filler
                // constructor, so no null check runs and no location is set.
                return new PyKeyValuePattern(
                    (PyKeyPattern) ctx.Read(),
                    (PyPunctuator) ctx.Read(),
                    (PyPattern) ctx.Read(),
                    0);
            }
        }

        /// <summary>
        /// Stages KeyPattern and Pattern only; the builder has no Colon member.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<PyKeyValuePattern>
        {
            /// <summary>
            /// When an origin is given, both members start from the origin's children, so any
            /// member left untouched carries over when the builder is built.
            /// </summary>
            public Builder(PyKeyValuePattern origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.keyPattern.Value = origin.KeyPattern;
                    this.pattern.Value = origin.Pattern;
                }
            }

            public override int TypeId
            {
                get { return PyConstants.KeyValuePattern; }
            }

            /// <summary>
            /// Holds either a direct value or a child builder for the key.
            /// </summary>
            private AST.BaseBuilder.Member<PyKeyPattern> keyPattern;

            /// <summary>
            /// Setting null throws; SetKeyPatternBuilder supplies the key through a child builder
            /// instead.
            /// </summary>
            public PyKeyPattern KeyPattern
            {
                get { return this.keyPattern.Value; }
                set { this.keyPattern.SetValue(value ?? throw new ArgumentNullException("value", "KeyPattern value can't be null."), this); }
            }

            /// <summary>
            /// Always needs an explicit factory, because no overload supplies a default one for the
            /// key.
            /// </summary>
            public TBuilder GetKeyPatternBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : PyKeyPattern where TBuilder : AST.BaseBuilder, AST.IAstBuilder<TNode>
            {
                return ((AST.BaseBuilder.IBaseBuilder) this).GetBuilder(factory, ref this.keyPattern);
            }

            public void SetKeyPatternBuilder<TNode>(AST.IAstBuilder<TNode> builder) where TNode : PyKeyPattern
            {
                this.keyPattern.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy reaches the keyPattern field through a static ref-returning lambda, so
            /// writes made through the proxy land in this builder's own member.
            /// </summary>
            public AST.MemberProxy<PyKeyPattern> GetKeyPatternSlot()
            {
                return CreateMemberProxy<Builder, PyKeyPattern>(this, static b => ref b.keyPattern);
            }
            private AST.BaseBuilder.Member<PyPattern> pattern;

            public PyPattern Pattern
            {
                get { return this.pattern.Value; }
                set { this.pattern.SetValue(value ?? throw new ArgumentNullException("value", "Pattern value can't be null."), this); }
            }

            public TBuilder GetPatternBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : PyPattern where TBuilder : AST.BaseBuilder, AST.IAstBuilder<TNode>
            {
                return ((AST.BaseBuilder.IBaseBuilder) this).GetBuilder(factory, ref this.pattern);
            }

            /// <summary>
            /// Uses PyPattern.Factory as the default factory.
            /// </summary>
            public PyPattern.Builder GetPatternBuilder()
            {
                return this.GetPatternBuilder(PyPattern.Factory);
            }

            public void SetPatternBuilder<TNode>(AST.IAstBuilder<TNode> builder) where TNode : PyPattern
            {
                this.pattern.SetBuilder(builder, this);
            }

            public AST.MemberProxy<PyPattern> GetPatternSlot()
            {
                return CreateMemberProxy<Builder, PyPattern>(this, static b => ref b.pattern);
            }

            /// <summary>
            /// With an origin, the node is built through Copy, where a null from either member
            /// falls back to the origin's child and Colon is taken from the origin; for Pattern, a
            /// child builder that has been set is built and wins over the stored value.
            /// </summary>
            protected override PyKeyValuePattern BuildImpl()
            {
                if (Origin != null)
                {
                    return this.Origin.Copy(
                        this.keyPattern.GetValue(),
                        ((AST.IBuilder<PyPattern>)this.pattern.Builder)?.Build() ?? this.pattern.Value,
                        this.CopyTrackerToken);
                }
                else
                {
                    // Without an origin, PyEmit.Instance.KeyValuePattern builds the node from the
                    // two members plus Comments and takes no colon argument; an
                    // ArgumentNullException from that call is rethrown as the builder's
                    // missing-member exception.
                    try
                    {
                        return PyEmit.Instance.KeyValuePattern(
                            this.keyPattern.GetValue(),
                            ((AST.IBuilder<PyPattern>)this.pattern.Builder)?.Build() ?? this.pattern.Value, Comments);
                    }
                    catch (ArgumentNullException ane)
                    {
                        throw this.GetMissingMemberException(ane);
                    }
                }
            }
        }
    }
}
