/*
 * Defines a Python primary-expression node in which a function call, rather than an atom, sits
 * between two optional backslash punctuators, with an optional await and a tail sequence handled
 * by the base PyPrimary. The internal constructors reject a null call or tail before storing
 * anything. Copy and Replace rebuild the node through PyEmit.Instance. The nested Builder gathers
 * flags, the call (directly or as a child builder) and the tail, then either copies its origin or
 * creates a new node. The five children follow one fixed order in GetSlot, WriteChildren and
 * CreateObject, and that order must match in all three.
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
    /// Only the two backslash options and the call are stored here; await and tail are kept by
    /// PyPrimary.
    /// </summary>
    public class PyPrimaryFuncCall
        : global::Snowflake.SnowConvert.Python.AST.PyPrimary
    {
        public const string NodeName = "PrimaryFuncCall";
        /// <summary>
        /// This field hides the base factory field, so this type caches its own Factory316, which
        /// is created on the first read of Factory.
        /// </summary>
        private static new global::Snowflake.SnowConvert.Python.AST.PyPrimaryFuncCall.Factory316 factory;
        /// <summary>
        /// Serializer.Key returns this value for this node type, and it differs from the
        /// PyPrimaryAtomElem key.
        /// </summary>
        private const long uniqueKey = 638309936253180070;

        /// <summary>
        /// The result is the call's own name followed by the base class's tail name, so it depends
        /// on FuncCall being non-null.
        /// </summary>
        public override string GetName()
        {
            return FuncCall.GetName() + GetTailName();
        }

        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(global::Snowflake.SnowConvert.Python.AST.PyFuncCall funcCall, global::Zenletia.Common.AST.Sequence<global::Snowflake.SnowConvert.Python.AST.PyTail> @tail)
        {
            if (funcCall is null)
                throw new global::System.ArgumentNullException("FuncCall", $"{nameof(PyPrimaryFuncCall)} must not contain null members.");
            if (@tail is null)
                throw new global::System.ArgumentNullException("Tail", $"{nameof(PyPrimaryFuncCall)} must not contain null members.");
            return true;
        }
        /// <summary>
        /// An empty option means there is no leading backslash. Copy and the Builder only track
        /// whether it is present, and they recreate it as Punctuator.BackSlash.
        /// </summary>
        public global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.Python.AST.PyPunctuator> BackSlash1;
        /// <summary>
        /// This required child is readonly, so replacing the call means producing a new node
        /// through Copy, Replace or the Builder.
        /// </summary>
        public readonly global::Snowflake.SnowConvert.Python.AST.PyFuncCall FuncCall;
        public global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.Python.AST.PyPunctuator> BackSlash2;

        /// <summary>
        /// Validates the call and tail, then delegates to the filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyPrimaryFuncCall(global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.Python.AST.PyAwait> @await, global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.Python.AST.PyPunctuator> backSlash1, global::Snowflake.SnowConvert.Python.AST.PyFuncCall funcCall, global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.Python.AST.PyPunctuator> backSlash2, global::Zenletia.Common.AST.Sequence<global::Snowflake.SnowConvert.Python.AST.PyTail> @tail) : this(MemberValidation(funcCall, @tail) ? @await : default, backSlash1, funcCall, backSlash2, @tail, 0) { }

        /// <summary>
        /// This overload validates like the one above but keeps the source location by chaining to
        /// the location-aware constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyPrimaryFuncCall(global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.Python.AST.PyAwait> @await, global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.Python.AST.PyPunctuator> backSlash1, global::Snowflake.SnowConvert.Python.AST.PyFuncCall funcCall, global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.Python.AST.PyPunctuator> backSlash2, global::Zenletia.Common.AST.Sequence<global::Snowflake.SnowConvert.Python.AST.PyTail> @tail, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(funcCall, @tail) ? @await : default, backSlash1, funcCall, backSlash2, @tail) { }

        /// <summary>
        /// This overload does no validation. The int parameter only sets this signature apart from
        /// the validating one and is otherwise ignored, since the base always receives 0.
        /// Deserialization goes through this constructor.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected PyPrimaryFuncCall(global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.Python.AST.PyAwait> @await, global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.Python.AST.PyPunctuator> backSlash1, global::Snowflake.SnowConvert.Python.AST.PyFuncCall funcCall, global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.Python.AST.PyPunctuator> backSlash2, global::Zenletia.Common.AST.Sequence<global::Snowflake.SnowConvert.Python.AST.PyTail> @tail, int __filler)
            : base(@await:@await, @tail:@tail, __filler:0)
        {
            this.BackSlash1 = backSlash1;
            this.FuncCall = funcCall;
            this.BackSlash2 = backSlash2;
        }

        /// <summary>
        /// It stores the three members and passes the location to the base, without null checks.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected PyPrimaryFuncCall(ref global::Zenletia.Common.AST.LocationInfo locationInfo, global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.Python.AST.PyAwait> @await, global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.Python.AST.PyPunctuator> backSlash1, global::Snowflake.SnowConvert.Python.AST.PyFuncCall funcCall, global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.Python.AST.PyPunctuator> backSlash2, global::Zenletia.Common.AST.Sequence<global::Snowflake.SnowConvert.Python.AST.PyTail> @tail)
            : base(locationInfo: ref locationInfo, @await: @await, @tail: @tail)
        {
            this.BackSlash1 = backSlash1;
            this.FuncCall = funcCall;
            this.BackSlash2 = backSlash2;
        }

        /// <summary>
        /// All three members stay at their defaults, and the isError flag is forwarded as given.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected PyPrimaryFuncCall(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(locationInfo: ref locationInfo, isError: isError)
        {
        }

        /// <summary>
        /// This error node carries only the raw text, and its members are left at their defaults.
        /// Factory316 uses it.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal PyPrimaryFuncCall(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            : base(text:text)
        {
        }

        /// <summary>
        /// This constructor always flags the node as an error. Factory316 uses it for nodes that
        /// are known only by position.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal PyPrimaryFuncCall(ref global::Zenletia.Common.AST.LocationInfo locationInfo)
            : base(locationInfo: ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected PyPrimaryFuncCall(Zenletia.Common.AST.PlainAtom node)
            : base(node:node)
        {
        }

        /// <summary>
        /// Matches Builder.TypeId, so the node and its builder identify the same kind.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get { return global::Snowflake.SnowConvert.Python.AST.PyConstants.PrimaryFuncCall; }
        }

        /// <summary>
        /// Slots run 0 to 4 in serializer order, with the call at index 2. Option and sequence
        /// members fill the slot themselves, while the call node is handed to slot.Fill.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return this.Await.Fill(ref slot);
                case 1: return this.BackSlash1.Fill(ref slot);
                case 2: return slot.Fill(this.FuncCall);
                case 3: return this.BackSlash2.Fill(ref slot);
                case 4: return this.Tail.Fill(ref slot);
            }

            // Any index outside 0 to 4 throws here.
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// This count must stay equal to the number of GetSlot cases.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get { return 5; }
        }

        /// <summary>
        /// The first read creates the factory, and every later read returns the same instance.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public new static Zenletia.Common.AST.Factory<PyPrimaryFuncCall, Builder> Factory
        {
            get { return factory ??= new Factory316(); }
        }

        /// <summary>
        /// Passing null for the backslash flags and the call keeps this node's values, so this base
        /// hook can only change await and tail.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override global::Snowflake.SnowConvert.Python.AST.PyPrimary CopyPrimary(bool? @await, global::Zenletia.Common.AST.Sequence<global::Snowflake.SnowConvert.Python.AST.PyTail> @tail, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(@await: @await, backSlash1: null, funcCall: null, backSlash2: null, @tail: @tail, trackerTokenSource: trackerTokenSource);
        }

        [ExcludeFromCodeCoverage()]
        public PyPrimaryFuncCall Copy(bool? @await = default, bool? backSlash1 = default, global::Snowflake.SnowConvert.Python.AST.PyFuncCall funcCall = null, bool? backSlash2 = default, global::Zenletia.Common.AST.Sequence<global::Snowflake.SnowConvert.Python.AST.PyTail> @tail = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = global::Snowflake.SnowConvert.Python.AST.PyEmit.Instance.CreatePrimaryFuncCall(
                @await: @await.HasValue ? @await.Value ? (global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.Python.AST.PyAwait>)global::Snowflake.SnowConvert.Python.AST.PyEmit.Instance.Await() : global::Zenletia.Common.AST.Option.Empty : this.Await,
                backSlash1: backSlash1.HasValue ? backSlash1.Value ? (global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.Python.AST.PyPunctuator>)(global::Snowflake.SnowConvert.Python.AST.PyPunctuator)Punctuator.BackSlash : global::Zenletia.Common.AST.Option.Empty : this.BackSlash1,
                funcCall: funcCall ?? this.FuncCall,
                backSlash2: backSlash2.HasValue ? backSlash2.Value ? (global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.Python.AST.PyPunctuator>)(global::Snowflake.SnowConvert.Python.AST.PyPunctuator)Punctuator.BackSlash : global::Zenletia.Common.AST.Option.Empty : this.BackSlash2,
                @tail: @tail ?? this.Tail
            );
            // Links the result to the caller's tracker token source; BuildImpl supplies
            // CopyTrackerToken.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer context to every child in slot order and builds a new node from the
        /// results through PyEmit.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return global::Snowflake.SnowConvert.Python.AST.PyEmit.Instance.CreatePrimaryFuncCall(
                @await: ctx.Apply(this.Await),
                backSlash1: ctx.Apply(this.BackSlash1),
                funcCall: ctx.Apply(this.FuncCall),
                backSlash2: ctx.Apply(this.BackSlash2),
                @tail: ctx.Apply(this.Tail)
            );
        }

        /// <summary>
        /// Produces error nodes from a location or raw text, and builders that start from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private class Factory316 : Zenletia.Common.AST.Factory<PyPrimaryFuncCall, Builder>
        {
            protected override PyPrimaryFuncCall CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new PyPrimaryFuncCall(ref location);
            }

            protected override PyPrimaryFuncCall CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new PyPrimaryFuncCall(text);
            }

            public override Builder CreateBuilder(PyPrimaryFuncCall node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The MEF Export attribute makes this serializer available under the ISerializerDelegate
        /// contract.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyPrimaryFuncCall>
        {
            public override long Key => global::Snowflake.SnowConvert.Python.AST.PyPrimaryFuncCall.uniqueKey;

            /// <summary>
            /// The write order here is the read order that CreateObject depends on.
            /// </summary>
            protected override void WriteChildren(PyPrimaryFuncCall node, SerializerContext ctx)
            {
                node.Await.Serialize(ctx);
                node.BackSlash1.Serialize(ctx);
                ctx.Write(node.FuncCall);
                node.BackSlash2.Serialize(ctx);
                node.Tail.Serialize(ctx);
            }

            /// <summary>
            /// Reads the five fields in the written order and uses the filler constructor, so a
            /// deserialized node is not checked by MemberValidation.
            /// </summary>
            protected override PyPrimaryFuncCall CreateObject(SerializerContext ctx)
            {
                return new PyPrimaryFuncCall(
                    global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.Python.AST.PyAwait>.Read(ctx),
                    global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.Python.AST.PyPunctuator>.Read(ctx),
                    (global::Snowflake.SnowConvert.Python.AST.PyFuncCall)ctx.Read(),
                    global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.Python.AST.PyPunctuator>.Read(ctx),
                    global::Zenletia.Common.AST.Sequence<global::Snowflake.SnowConvert.Python.AST.PyTail>.Read(ctx),
                    0
                );
            }
        }

        [ExcludeFromCodeCoverage()]
        public new class Builder
            : global::Zenletia.Common.AST.CompoundBuilder<global::Snowflake.SnowConvert.Python.AST.PyPrimaryFuncCall>
        {
            /// <summary>
            /// Null means not set. With an origin, BuildImpl's Copy then keeps whatever the origin
            /// has.
            /// </summary>
            private bool? @await;
            private bool? backSlash1;
            /// <summary>
            /// Holds either a finished call node or a child builder, and GetValue produces the call
            /// at build time.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<global::Snowflake.SnowConvert.Python.AST.PyFuncCall> funcCall;
            private bool? backSlash2;
            private global::Zenletia.Common.AST.Sequence<global::Snowflake.SnowConvert.Python.AST.PyTail> @tail;
            private global::Zenletia.Common.AST.SequenceBuilder<global::Snowflake.SnowConvert.Python.AST.PyTail> tailBuilder;

            /// <summary>
            /// Present tokens become true. Absent ones stay null instead of false, and Copy treats
            /// that the same way because it keeps the origin's empty option.
            /// </summary>
            public Builder(global::Snowflake.SnowConvert.Python.AST.PyPrimaryFuncCall origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Await.HasValue) @await = true;
                    if (origin.BackSlash1.HasValue) backSlash1 = true;
                    funcCall.Value = origin.FuncCall;
                    if (origin.BackSlash2.HasValue) backSlash2 = true;
                    @tail = origin.Tail;
                }
            }

            public override int TypeId
            {
                get { return global::Snowflake.SnowConvert.Python.AST.PyConstants.PrimaryFuncCall; }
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
            public global::Snowflake.SnowConvert.Python.AST.PyFuncCall FuncCall
            {
                get { return this.funcCall.Value; }
                // Null is refused at assignment, so a call that was never assigned is only noticed
                // when building.
                set { this.funcCall.SetValue(value ?? throw new global::System.ArgumentNullException(nameof(value), $"{nameof(FuncCall)} value can't be null."), this); }
            }

            public TBuilder GetFuncCallBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : global::Snowflake.SnowConvert.Python.AST.PyFuncCall
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Passes a reference to the funcCall member into the base GetBuilder, which binds
                // the factory's builder to that member.
                return GetBuilder(factory, ref this.funcCall);
            }

            /// <summary>
            /// Convenience overload that uses PyFuncCall's own factory, so callers need not name
            /// the node and builder types.
            /// </summary>
            public global::Snowflake.SnowConvert.Python.AST.PyFuncCall.Builder GetFuncCallBuilder()
            {
                return GetFuncCallBuilder(
                    global::Snowflake.SnowConvert.Python.AST.PyFuncCall.Factory
                );
            }

            public void SetFuncCallBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : global::Snowflake.SnowConvert.Python.AST.PyFuncCall
            {
                this.funcCall.SetBuilder(builder, this);
            }

            public global::Zenletia.Common.AST.MemberProxy<global::Snowflake.SnowConvert.Python.AST.PyFuncCall> GetFuncCallSlot()
            {
                // The static lambda hands back a ref to the funcCall field, letting the proxy work
                // on the member in place.
                return CreateMemberProxy(this, static builder => ref builder.funcCall);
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
                    // The first access builds a sequence builder from the current tail and keeps
                    // it for later accesses until Tail is set.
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
                    // Clearing the cached builder makes the assigned sequence the one that
                    // BuildImpl reads.
                    tailBuilder = null;
                }
            }

            /// <summary>
            /// When there is an origin, copies it, so unset flags and an untouched tail stay as
            /// they were. Otherwise asks PyEmit for a new node and attaches the builder's comments.
            /// </summary>
            protected override global::Snowflake.SnowConvert.Python.AST.PyPrimaryFuncCall BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(
                        @await: @await,
                        backSlash1: backSlash1,
                        funcCall: funcCall.GetValue(),
                        backSlash2: backSlash2,
                        @tail: tailBuilder is null ? @tail : tailBuilder.Build(),
                        trackerTokenSource: CopyTrackerToken
                    );
                else
                    try
                    {
                        return global::Snowflake.SnowConvert.Python.AST.PyEmit.Instance.PrimaryFuncCall(
                            funcCall: funcCall.GetValue(),
                            @await:@await,
                            backSlash1:backSlash1,
                            backSlash2:backSlash2,
                            @tail:tailBuilder is null ? @tail : tailBuilder.Build(),
                            comments:Comments
                        );
                    }
                    catch (ArgumentNullException nullEx)
                    {
                        // Rethrows an ArgumentNullException from node creation as the base
                        // builder's missing-member exception.
                        throw GetMissingMemberException(nullEx);
                    }
            }
        }
    }
}
