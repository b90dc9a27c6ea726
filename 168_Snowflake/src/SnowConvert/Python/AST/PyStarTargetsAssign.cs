/*
 * Represents a star-targets assignment prefix, a target list followed by `=`, as an immutable
 * syntax-tree node. It has four children in a fixed order: the targets, an optional backslash, the
 * assignment operator and a second optional backslash. Slot access, serialization and
 * deserialization all follow that order, so they must stay in step. Name queries go to the targets
 * child. The nested `Builder` can hold the targets either as a finished node or as a nested
 * builder, while the backslashes are tri-state flags. Both `Copy` and `BuildImpl` create the
 * result through `PyEmit.Instance`.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;


namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// The readonly child fields follow source order, and `GetSlot`, `WriteChildren` and
    /// `CreateObject` depend on it.
    /// </summary>
    public class PyStarTargetsAssign : PyCompound
    {
        /// <summary>Readonly property <c>StarTargets</c> contains a compound instance representing the property StarTargets .</summary>
        public readonly PyStarTargets StarTargets;

        /// <summary>Readonly property <c>BackSlash1</c> contains an Option of Punctuator representing the \ punctuator in the BackSlash1 property.</summary>
        public readonly Option<PyPunctuator> BackSlash1;

        /// <summary>Readonly property <c>Assign</c> contains an atom instance representing the ASSIGN operator.</summary>
        public readonly PyOperator Assign;

        /// <summary>Readonly property <c>BackSlash2</c> contains an Option of Punctuator representing the \ punctuator in the BackSlash2 property.</summary>
        public readonly Option<PyPunctuator> BackSlash2;
        
        /// <summary>Nodename for the AST printing. NodeName = <c>"StarTargetsAssign"</c>.</summary>
        public const string NodeName = "StarTargetsAssign";

        /// <inheritdoc />
        public override string GetName()
        {
            // Takes its name from the target list rather than from the operator or punctuation.
            return this.StarTargets.GetName();
        }

        /// <inheritdoc />
        public override string[] GetNames()
        {
            // Returns whatever set of names the target list reports, for example the several names
            // in `a, b = ...`.
            return this.StarTargets.GetNames();
        }

        /// <summary>
        /// Constructor-initializer arguments run before the chained constructor, so
        /// `MemberValidation` throws for a null member before any field is set. Since it otherwise
        /// returns true, `starTargets` always passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        #pragma warning disable
        internal  PyStarTargetsAssign(PyStarTargets starTargets, Option<PyPunctuator> backSlash1, PyOperator assign, Option<PyPunctuator> backSlash2) : this(MemberValidation(starTargets, assign) ? starTargets : default, backSlash1, assign, backSlash2, 0) {}
        /// <summary>
        /// Checks `StarTargets` first and `Assign` second, and names only the first null member in
        /// the exception.
        /// </summary>
        [ExcludeFromCodeCoverage]
        #pragma warning disable
        private static bool MemberValidation(PyStarTargets starTargets, PyOperator assign) { string name = null == starTargets ? "StarTargets" : null == assign ? "Assign" : null; if (name is object) throw new ArgumentNullException(name, "PyStarTargetsAssign must not contain null members."); return true; }
        /// <summary>
        /// The `int` parameter only separates this overload and skips validation. The serializer
        /// relies on that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        #pragma warning disable
        protected PyStarTargetsAssign(PyStarTargets starTargets, Option<PyPunctuator> backSlash1, PyOperator assign, Option<PyPunctuator> backSlash2, int __filler) : base(0)
        {
            this.StarTargets = starTargets;
            this.BackSlash1 = backSlash1;
            this.Assign = assign;
            this.BackSlash2 = backSlash2;
        }


        /// <summary>
        /// Validates like the other internal constructor but keeps source location information and
        /// marks the node as a non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        #pragma warning disable
        internal PyStarTargetsAssign(PyStarTargets starTargets, Option<PyPunctuator> backSlash1, PyOperator assign, Option<PyPunctuator> backSlash2, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(starTargets, assign) ? starTargets : default, backSlash1, assign, backSlash2)
        {
        }

        /// <exclude />
        /// <preliminary />
        [ExcludeFromCodeCoverage]
        #pragma warning disable
        protected PyStarTargetsAssign(ref LocationInfo locationInfo, PyStarTargets starTargets, Option<PyPunctuator> backSlash1, PyOperator assign, Option<PyPunctuator> backSlash2) : base(ref locationInfo, isError: false)
        {
            this.StarTargets = starTargets;
            this.BackSlash1 = backSlash1;
            this.Assign = assign;
            this.BackSlash2 = backSlash2;
        }

        /// <exclude />
        /// <preliminary />
        [ExcludeFromCodeCoverage]
        #pragma warning disable
        protected PyStarTargetsAssign(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Builds an error node from raw text, so the child fields stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        #pragma warning disable
        protected internal PyStarTargetsAssign(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <exclude />
        /// <preliminary />
        [ExcludeFromCodeCoverage]
        #pragma warning disable
        protected internal PyStarTargetsAssign(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true )
        {
        }

        /// <exclude />
        /// <preliminary />
        [ExcludeFromCodeCoverage]
        #pragma warning disable
        protected PyStarTargetsAssign(PlainAtom node) : base(node) {}

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        #pragma warning disable
        protected override int AstType
        {
            get
            {
                return PyConstants.StarTargetsAssign;
            }
        }

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        #pragma warning disable
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the target list, 1 and 3 are the optional backslashes and 2 is the `=`
            // operator.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.StarTargets);
                case 1:
                    return this.BackSlash1.Fill(ref slot);
                case 2:
                    return slot.Fill(this.Assign);
                case 3:
                    return this.BackSlash2.Fill(ref slot);
            }

            // Indexes outside 0 to 3 throw, which matches `SlotCount`.
            throw new ArgumentException("Index out of bounds");
        }

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        #pragma warning disable
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }

        /// <summary>Gets the <see cref="Factory{TAstNode, TBuilder}"/> for <see cref="PyStarTargetsAssign"/> nodes.</summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyStarTargetsAssign, Builder> Factory
        {
            get
            {
                // The factory is created once on first use and cached in the static field below.
                return factory ?? (factory = new Factory484());
            }
        }
        private static Factory484 factory = null;

        /// <summary>Creates a copy of this <see cref="PyStarTargetsAssign"/> instance.</summary>
        [ExcludeFromCodeCoverage]
        public  PyStarTargetsAssign Copy(PyStarTargets starTargets = null, bool? backSlash1 = default, bool? backSlash2 = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // A null `starTargets` keeps the current list. Each `bool?` flag keeps the option when
            // null, adds a backslash when true and removes it when false. For example,
            // `Copy(backSlash2: true)` gives a node with the same targets and `=` but a backslash
            // after the operator. `Assign` is always reused, because `Copy` has no parameter for
            // it.
            PyStarTargetsAssign result = PyEmit.Instance.CreateStarTargetsAssign((starTargets ?? this.StarTargets), backSlash1.HasValue ? (backSlash1.Value ? (Option<PyPunctuator>)(PyPunctuator)Punctuator.BackSlash : Option.Empty) : this.BackSlash1, this.Assign, backSlash2.HasValue ? (backSlash2.Value ? (Option<PyPunctuator>)(PyPunctuator)Punctuator.BackSlash : Option.Empty) : this.BackSlash2);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <preliminary />
        /// <exclude />
        [ExcludeFromCodeCoverage]
        #pragma warning disable
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to each child and rebuilds the node in constructor
            // order.
            return PyEmit.Instance.CreateStarTargetsAssign(ctx.Apply(this.StarTargets), ctx.Apply(this.BackSlash1), ctx.Apply(this.Assign), ctx.Apply(this.BackSlash2));
        }

        [ExcludeFromCodeCoverage]
        #pragma warning disable
        private class Factory484 : Factory<PyStarTargetsAssign, Builder>
        {
            protected override PyStarTargetsAssign CreateErrorNode(ref LocationInfo location)
            {
                return new PyStarTargetsAssign(ref location);
            }

            protected override PyStarTargetsAssign CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyStarTargetsAssign(text);
            }

            /// <inheritdoc />
            public override Builder CreateBuilder(PyStarTargetsAssign node)
            {
                return new Builder(node);
            }
        }

        /// <summary>MEF export class for serializing <see cref="PyStarTargetsAssign"/>.</summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<PyStarTargetsAssign>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Children are written as node, option, operator, option. `CreateObject` must read
            /// them back in the same sequence.
            /// </summary>
            protected override void WriteChildren(PyStarTargetsAssign node, SerializerContext ctx)
            {
                ctx.Write(node.StarTargets);
                node.BackSlash1.Serialize(ctx);
                ctx.Write(node.Assign);
                node.BackSlash2.Serialize(ctx);
            }

            protected override PyStarTargetsAssign CreateObject(SerializerContext ctx)
            {
                // Reads in write order through the non-validating constructor, so null children
                // from the stream are not rejected at this point.
                return new PyStarTargetsAssign((PyStarTargets)ctx.Read(), Option<PyPunctuator>.Read(ctx), (PyOperator)ctx.Read(), Option<PyPunctuator>.Read(ctx), 0);
            }
        }

        /// <summary>Implements the Builder pattern for <see cref="PyStarTargetsAssign"/>.</summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyStarTargetsAssign>
        {
            /// <summary>
            /// A member wrapper that can hold either a finished `PyStarTargets` node or a builder
            /// for one.
            /// </summary>
            private BaseBuilder.Member<PyStarTargets> starTargets;
            private bool? backSlash1;
            private bool? backSlash2;

            /// <summary>Initializes an instance of Builder.</summary>
            public Builder(PyStarTargetsAssign origin = default) : base(origin)
            {
                // When copying from an origin, the targets are always stored. Each backslash flag
                // is set only when the origin has that backslash, and otherwise stays null,
                // meaning unchanged.
                if ((origin) is object)
                {
                    this.starTargets.Value = origin.StarTargets;
                    if ((origin.BackSlash1.HasValue))
                    {
                        this.backSlash1 = origin.BackSlash1.HasValue;
                    }

                    if ((origin.BackSlash2.HasValue))
                    {
                        this.backSlash2 = origin.BackSlash2.HasValue;
                    }
                }
            }

            /// <inheritdoc />
            public override int TypeId
            {
                get
                {
                    return PyConstants.StarTargetsAssign;
                }
            }

            /// <inheritdoc cref="PyStarTargetsAssign.StarTargets" />
            public PyStarTargets StarTargets
            {
                get
                {
                    return this.starTargets.Value;
                }

                set
                {
                    // Rejects null whether or not an origin exists, unlike the flags, which accept
                    // null to mean unchanged.
                    this.starTargets.SetValue(value ?? throw new ArgumentNullException(nameof(value), "StarTargets value can't be null."), this);
                }
            }


            /// <inheritdoc />
            /// <exclude />
            public TBuilder GetStarTargetsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyStarTargets where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a builder of the requested type for the targets member, using the given
                // factory and this builder's member slot.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyStarTargets, TNode, TBuilder>(factory, ref this.starTargets);
            }

            /// <inheritdoc />
            /// <exclude />
            public void SetStarTargetsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyStarTargets
            {
                // Stores a nested builder as the targets member in place of a finished node.
                this.starTargets.SetBuilder(builder, this);
            }

            /// <inheritdoc />
            public MemberProxy<PyStarTargets> GetStarTargetsSlot()
            {
                // The static lambda returns the member by reference, so the proxy reads and writes
                // the builder's own field rather than a copy.
                return BaseBuilder.CreateMemberProxy(this, static builder => ref builder.starTargets);
            }
            
            /// <inheritdoc cref="PyStarTargetsAssign.BackSlash1" />
            public bool? BackSlash1
            {
                get
                {
                    return this.backSlash1;
                }

                set
                {
                    this.backSlash1 = value;
                    // Records the change after storing the tri-state flag.
                    this.SetModified();
                }
            }

            /// <summary>Property <c>BackSlash2</c> contanis a boolean for the Punctuator node representing \ in the PyStarTargetsAssign.BackSlash2 property.</summary>
            public bool? BackSlash2
            {
                get
                {
                    return this.backSlash2;
                }

                set
                {
                    this.backSlash2 = value;
                    this.SetModified();
                }
            }

            /// <summary>Builds the matching <see cref="PyStarTargetsAssign"/> instance.</summary>
            protected override PyStarTargetsAssign BuildImpl()
            {
                if ((this.Origin is object))
                {
                    // With an origin, builder values override the origin's members through `Copy`,
                    // and null flags keep the origin's backslashes.
                    return this.Origin.Copy(this.starTargets.GetValue(), this.backSlash1, this.backSlash2, this.CopyTrackerToken);
                }


                try
                {
                    // Without an origin, the targets, flags and collected comments go to the
                    // emitter. `Assign` is not passed here.
                    return PyEmit.Instance.StarTargetsAssign(this.starTargets.GetValue(), this.backSlash1, this.backSlash2, this.Comments);
                }
                catch (ArgumentNullException anex)
                {
                    // Converts a null-member failure, such as targets that were never set, into
                    // the builder's missing-member exception.
                    throw this.GetMissingMemberException(anex);
                }
            }
        }

        private const long uniqueKey = 638309936253355760L;
    }
}
