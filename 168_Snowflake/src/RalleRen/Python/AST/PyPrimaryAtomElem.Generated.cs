/*
 * Defines a Python primary-expression node made of an optional await, a backslash option, an atom
 * element, a second backslash option and a sequence of tails. Await and tail are passed to the
 * base PyPrimary, and this class stores the other three. New nodes come from the validating
 * internal constructors, from Copy and Replace (both go through PyEmit.Instance), or from the
 * nested Builder, which either copies an origin node or asks PyEmit for a fresh one. GetSlot,
 * WriteChildren and CreateObject all handle the five children in the same order, so child
 * enumeration and serialization stay aligned only while these three agree.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// Await and Tail are not declared here; they belong to PyPrimary and reach it through the base
    /// constructors.
    /// </summary>
    public class PyPrimaryAtomElem
        : global::Snowflake.SnowConvert.Python.AST.PyPrimary
    {
        public const string NodeName = "PrimaryAtomElem";
        /// <summary>
        /// Hides the base class's factory field so this type caches its own factory, which stays
        /// null until the Factory property is first read.
        /// </summary>
        private static new global::Snowflake.SnowConvert.Python.AST.PyPrimaryAtomElem.Factory315 factory;
        /// <summary>
        /// Serializer.Key returns this value, so the serializer links this node type to it; it
        /// differs from the key used by PyPrimaryFuncCall.
        /// </summary>
        private const long uniqueKey = 638309936253177760;

        /// <summary>
        /// Concatenates the atom element's name with the base class's tail name, so it relies on
        /// AtomElem being set.
        /// </summary>
        public override string GetName()
        {
            return AtomElem.GetName() + GetTailName();
        }

        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(global::Snowflake.SnowConvert.Python.AST.PyAtomElem atomElem, global::Zenletia.Common.AST.Sequence<global::Snowflake.SnowConvert.Python.AST.PyTail> @tail)
        {
            if (atomElem is null)
                throw new global::System.ArgumentNullException("AtomElem", $"{nameof(PyPrimaryAtomElem)} must not contain null members.");
            if (@tail is null)
                throw new global::System.ArgumentNullException("Tail", $"{nameof(PyPrimaryAtomElem)} must not contain null members.");
            return true;
        }
        /// <summary>
        /// Empty when the backslash is absent; Copy and the Builder treat it only as present or
        /// absent and recreate it as Punctuator.BackSlash.
        /// </summary>
        public global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.Python.AST.PyPunctuator> BackSlash1;
        /// <summary>
        /// Required child, and unlike the backslash fields it is readonly, so a node with a
        /// different atom element must come from Copy, Replace or the Builder.
        /// </summary>
        public readonly global::Snowflake.SnowConvert.Python.AST.PyAtomElem AtomElem;
        public global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.Python.AST.PyPunctuator> BackSlash2;

        /// <summary>
        /// Throws ArgumentNullException for a null atom element or tail, then delegates to the
        /// protected filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyPrimaryAtomElem(global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.Python.AST.PyAwait> @await, global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.Python.AST.PyPunctuator> backSlash1, global::Snowflake.SnowConvert.Python.AST.PyAtomElem atomElem, global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.Python.AST.PyPunctuator> backSlash2, global::Zenletia.Common.AST.Sequence<global::Snowflake.SnowConvert.Python.AST.PyTail> @tail) : this(MemberValidation(atomElem, @tail) ? @await : default, backSlash1, atomElem, backSlash2, @tail, 0) { }

        /// <summary>
        /// Same validation, but chains to the location-aware constructor so the node keeps its
        /// source position.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyPrimaryAtomElem(global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.Python.AST.PyAwait> @await, global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.Python.AST.PyPunctuator> backSlash1, global::Snowflake.SnowConvert.Python.AST.PyAtomElem atomElem, global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.Python.AST.PyPunctuator> backSlash2, global::Zenletia.Common.AST.Sequence<global::Snowflake.SnowConvert.Python.AST.PyTail> @tail, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(atomElem, @tail) ? @await : default, backSlash1, atomElem, backSlash2, @tail) { }

        /// <summary>
        /// Performs no null checks. The int only separates this overload from the validating one
        /// with the same leading parameters and is not kept, because the base always receives 0.
        /// The serializer's CreateObject calls this constructor.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected PyPrimaryAtomElem(global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.Python.AST.PyAwait> @await, global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.Python.AST.PyPunctuator> backSlash1, global::Snowflake.SnowConvert.Python.AST.PyAtomElem atomElem, global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.Python.AST.PyPunctuator> backSlash2, global::Zenletia.Common.AST.Sequence<global::Snowflake.SnowConvert.Python.AST.PyTail> @tail, int __filler)
            : base(@await:@await, @tail:@tail, __filler:0)
        {
            this.BackSlash1 = backSlash1;
            this.AtomElem = atomElem;
            this.BackSlash2 = backSlash2;
        }

        /// <summary>
        /// Stores the same three members as the filler overload and forwards the location to the
        /// base, also without validation.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected PyPrimaryAtomElem(ref global::Zenletia.Common.AST.LocationInfo locationInfo, global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.Python.AST.PyAwait> @await, global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.Python.AST.PyPunctuator> backSlash1, global::Snowflake.SnowConvert.Python.AST.PyAtomElem atomElem, global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.Python.AST.PyPunctuator> backSlash2, global::Zenletia.Common.AST.Sequence<global::Snowflake.SnowConvert.Python.AST.PyTail> @tail)
            : base(locationInfo: ref locationInfo, @await: @await, @tail: @tail)
        {
            this.BackSlash1 = backSlash1;
            this.AtomElem = atomElem;
            this.BackSlash2 = backSlash2;
        }

        /// <summary>
        /// Leaves both backslash options and AtomElem at their defaults, and the caller's flag
        /// decides whether the node counts as an error.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected PyPrimaryAtomElem(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(locationInfo: ref locationInfo, isError: isError)
        {
        }

        /// <summary>
        /// Error node that keeps only raw text atoms; Factory315 uses it, and every member stays at
        /// its default.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal PyPrimaryAtomElem(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            : base(text:text)
        {
        }

        /// <summary>
        /// Always passes isError true; Factory315 uses it for nodes that are known only by
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal PyPrimaryAtomElem(ref global::Zenletia.Common.AST.LocationInfo locationInfo)
            : base(locationInfo: ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected PyPrimaryAtomElem(Zenletia.Common.AST.PlainAtom node)
            : base(node:node)
        {
        }

        /// <summary>
        /// Returns the same constant as Builder.TypeId, so the node and its builder report the same
        /// kind.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get { return global::Snowflake.SnowConvert.Python.AST.PyConstants.PrimaryAtomElem; }
        }

        /// <summary>
        /// Indices 0 to 4 match the serializer's order, with the atom element at index 2. Option
        /// and sequence members fill the slot themselves, while the required node goes through
        /// slot.Fill.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return this.Await.Fill(ref slot);
                case 1: return this.BackSlash1.Fill(ref slot);
                case 2: return slot.Fill(this.AtomElem);
                case 3: return this.BackSlash2.Fill(ref slot);
                case 4: return this.Tail.Fill(ref slot);
            }

            // Reached for any index outside 0 to 4, including negative ones.
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot, so adding a child means changing both.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get { return 5; }
        }

        /// <summary>
        /// The factory is created on first access and stored in the static field, and later reads
        /// return that stored instance.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public new static Zenletia.Common.AST.Factory<PyPrimaryAtomElem, Builder> Factory
        {
            get { return factory ??= new Factory315(); }
        }

        /// <summary>
        /// Passing null for both backslash flags and the atom element makes Copy keep this node's
        /// values, so only await and tail can change through this hook.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override global::Snowflake.SnowConvert.Python.AST.PyPrimary CopyPrimary(bool? @await, global::Zenletia.Common.AST.Sequence<global::Snowflake.SnowConvert.Python.AST.PyTail> @tail, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(@await: @await, backSlash1: null, atomElem: null, backSlash2: null, @tail: @tail, trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// Each bool? has three states: null keeps the current option, true creates a new one and
        /// false empties it. For example, Copy(backSlash2: false) returns a node that differs only
        /// in having an empty BackSlash2. A null atom element or tail keeps the current one, so
        /// passing null cannot clear the tail.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public PyPrimaryAtomElem Copy(bool? @await = default, bool? backSlash1 = default, global::Snowflake.SnowConvert.Python.AST.PyAtomElem atomElem = null, bool? backSlash2 = default, global::Zenletia.Common.AST.Sequence<global::Snowflake.SnowConvert.Python.AST.PyTail> @tail = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = global::Snowflake.SnowConvert.Python.AST.PyEmit.Instance.CreatePrimaryAtomElem(
                @await: @await.HasValue ? @await.Value ? (global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.Python.AST.PyAwait>)global::Snowflake.SnowConvert.Python.AST.PyEmit.Instance.Await() : global::Zenletia.Common.AST.Option.Empty : this.Await,
                backSlash1: backSlash1.HasValue ? backSlash1.Value ? (global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.Python.AST.PyPunctuator>)(global::Snowflake.SnowConvert.Python.AST.PyPunctuator)Punctuator.BackSlash : global::Zenletia.Common.AST.Option.Empty : this.BackSlash1,
                atomElem: atomElem ?? this.AtomElem,
                backSlash2: backSlash2.HasValue ? backSlash2.Value ? (global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.Python.AST.PyPunctuator>)(global::Snowflake.SnowConvert.Python.AST.PyPunctuator)Punctuator.BackSlash : global::Zenletia.Common.AST.Option.Empty : this.BackSlash2,
                @tail: @tail ?? this.Tail
            );
            // Records the copy against the caller's tracker token source; the Builder passes its
            // CopyTrackerToken here.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Passes each child through the replacer context in slot order and always returns a new
        /// node created by PyEmit.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return global::Snowflake.SnowConvert.Python.AST.PyEmit.Instance.CreatePrimaryAtomElem(
                @await: ctx.Apply(this.Await),
                backSlash1: ctx.Apply(this.BackSlash1),
                atomElem: ctx.Apply(this.AtomElem),
                backSlash2: ctx.Apply(this.BackSlash2),
                @tail: ctx.Apply(this.Tail)
            );
        }

        /// <summary>
        /// Creates error nodes from a location or from raw text, and creates builders seeded from
        /// an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private class Factory315 : Zenletia.Common.AST.Factory<PyPrimaryAtomElem, Builder>
        {
            protected override PyPrimaryAtomElem CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new PyPrimaryAtomElem(ref location);
            }

            protected override PyPrimaryAtomElem CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new PyPrimaryAtomElem(text);
            }

            public override Builder CreateBuilder(PyPrimaryAtomElem node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The MEF Export attribute registers this class under the ISerializerDelegate contract.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyPrimaryAtomElem>
        {
            public override long Key => global::Snowflake.SnowConvert.Python.AST.PyPrimaryAtomElem.uniqueKey;

            /// <summary>
            /// Writes the children in slot order, and CreateObject must read them back in exactly
            /// this order.
            /// </summary>
            protected override void WriteChildren(PyPrimaryAtomElem node, SerializerContext ctx)
            {
                node.Await.Serialize(ctx);
                node.BackSlash1.Serialize(ctx);
                ctx.Write(node.AtomElem);
                node.BackSlash2.Serialize(ctx);
                node.Tail.Serialize(ctx);
            }

            /// <summary>
            /// Reads back the fields that WriteChildren wrote and calls the filler constructor, so
            /// deserialized nodes bypass MemberValidation.
            /// </summary>
            protected override PyPrimaryAtomElem CreateObject(SerializerContext ctx)
            {
                return new PyPrimaryAtomElem(
                    global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.Python.AST.PyAwait>.Read(ctx),
                    global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.Python.AST.PyPunctuator>.Read(ctx),
                    (global::Snowflake.SnowConvert.Python.AST.PyAtomElem)ctx.Read(),
                    global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.Python.AST.PyPunctuator>.Read(ctx),
                    global::Zenletia.Common.AST.Sequence<global::Snowflake.SnowConvert.Python.AST.PyTail>.Read(ctx),
                    0
                );
            }
        }

        [ExcludeFromCodeCoverage()]
        public new class Builder
            : global::Zenletia.Common.AST.CompoundBuilder<global::Snowflake.SnowConvert.Python.AST.PyPrimaryAtomElem>
        {
            /// <summary>
            /// Null means unset; when there is an origin, BuildImpl's Copy then keeps the origin's
            /// await.
            /// </summary>
            private bool? @await;
            private bool? backSlash1;
            /// <summary>
            /// Holds either a finished atom element or a child builder, and GetValue resolves it
            /// when the node is built.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<global::Snowflake.SnowConvert.Python.AST.PyAtomElem> atomElem;
            private bool? backSlash2;
            private global::Zenletia.Common.AST.Sequence<global::Snowflake.SnowConvert.Python.AST.PyTail> @tail;
            private global::Zenletia.Common.AST.SequenceBuilder<global::Snowflake.SnowConvert.Python.AST.PyTail> tailBuilder;

            /// <summary>
            /// Sets flags to true only for tokens that are present. Absent ones stay null rather
            /// than false, which has the same result in Copy because the origin's empty option is
            /// kept.
            /// </summary>
            public Builder(global::Snowflake.SnowConvert.Python.AST.PyPrimaryAtomElem origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Await.HasValue) @await = true;
                    if (origin.BackSlash1.HasValue) backSlash1 = true;
                    atomElem.Value = origin.AtomElem;
                    if (origin.BackSlash2.HasValue) backSlash2 = true;
                    @tail = origin.Tail;
                }
            }

            public override int TypeId
            {
                get { return global::Snowflake.SnowConvert.Python.AST.PyConstants.PrimaryAtomElem; }
            }

            public bool? Await
            {
                get { return @await; }
                set
                {
                    @await = value;
                    SetModified();
                }
            }
            public bool? BackSlash1
            {
                get { return backSlash1; }
                set
                {
                    backSlash1 = value;
                    SetModified();
                }
            }
            public global::Snowflake.SnowConvert.Python.AST.PyAtomElem AtomElem
            {
                get { return this.atomElem.Value; }
                // Rejects null when assigned, so an atom element that was never set only causes a
                // failure at build time.
                set { this.atomElem.SetValue(value ?? throw new global::System.ArgumentNullException(nameof(value), $"{nameof(AtomElem)} value can't be null."), this); }
            }

            public TBuilder GetAtomElemBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : global::Snowflake.SnowConvert.Python.AST.PyAtomElem
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Hands the base GetBuilder a reference to the atomElem member, which ties the
                // builder from the factory to that member.
                return GetBuilder(factory, ref this.atomElem);
            }

            public void SetAtomElemBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : global::Snowflake.SnowConvert.Python.AST.PyAtomElem
            {
                this.atomElem.SetBuilder(builder, this);
            }

            public global::Zenletia.Common.AST.MemberProxy<global::Snowflake.SnowConvert.Python.AST.PyAtomElem> GetAtomElemSlot()
            {
                // The static lambda returns a ref to the atomElem field, so the proxy reads and
                // writes the member in place.
                return CreateMemberProxy(this, static builder => ref builder.atomElem);
            }
            public bool? BackSlash2
            {
                get { return backSlash2; }
                set
                {
                    backSlash2 = value;
                    SetModified();
                }
            }
            public global::Zenletia.Common.AST.SequenceBuilder<global::Snowflake.SnowConvert.Python.AST.PyTail> TailBuilder
            {
                get
                {
                    // The first read seeds a sequence builder from the current tail, and later
                    // reads return that same builder until Tail is assigned again.
                    return tailBuilder ??= CreateSequenceBuilder(@tail);
                }
            }
            public global::Zenletia.Common.AST.Sequence<global::Snowflake.SnowConvert.Python.AST.PyTail> Tail
            {
                get { return @tail; }
                set
                {
                    @tail = value;
                    SetModified();
                    // Discards the sequence builder so that BuildImpl uses the newly assigned
                    // sequence.
                    tailBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, builds by copying it, so unset flags and an untouched tail keep the
            /// origin's values. Without one, asks PyEmit for a fresh node and attaches the
            /// builder's comments.
            /// </summary>
            protected override global::Snowflake.SnowConvert.Python.AST.PyPrimaryAtomElem BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(
                        @await: @await,
                        backSlash1: backSlash1,
                        atomElem: atomElem.GetValue(),
                        backSlash2: backSlash2,
                        @tail: tailBuilder is null ? @tail : tailBuilder.Build(),
                        trackerTokenSource: CopyTrackerToken
                    );
                else
                    try
                    {
                        return global::Snowflake.SnowConvert.Python.AST.PyEmit.Instance.PrimaryAtomElem(
                            atomElem: atomElem.GetValue(),
                            @await:@await,
                            backSlash1:backSlash1,
                            backSlash2:backSlash2,
                            @tail:tailBuilder is null ? @tail : tailBuilder.Build(),
                            comments:Comments
                        );
                    }
                    catch (ArgumentNullException nullEx)
                    {
                        // Turns an ArgumentNullException raised while creating the node into the
                        // base builder's missing-member exception.
                        throw GetMissingMemberException(nullEx);
                    }
            }
        }
    }
}
