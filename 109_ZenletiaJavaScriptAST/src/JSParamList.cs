/*
 * Represents a parenthesized JavaScript parameter list as a compound node of three slots: left
 * punctuator, comma-separated IJSParameter sequence, and right punctuator. The validating
 * constructors reject any null member before chaining, while the filler constructors used by
 * deserialization do not. Copy and the Builder can change only the parameter sequence and always
 * keep the existing parentheses. The serializer writes and reads the three members in slot order.
 */
using System;

namespace Zenletia.JavaScript.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Serialization;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;

    public class JSParamList : JSCompound
    {
        public readonly JSPunctuator Lpar;
        /// <summary>
        /// A sequence whose elements are parameters and whose separators are JSComma atoms, filled
        /// into slot 1 as one member.
        /// </summary>
        public readonly Sequence<IJSParameter, JSComma> Params;
        public readonly JSPunctuator Rpar;

        public const string NodeName = "ParamList";

        /// <summary>
        /// Created on the first read of Factory and then reused.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>Creates a new node with the specified members.</summary>
        /// <exception cref="System.ArgumentNullException">Some member is null.</exception>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal JSParamList(JSPunctuator lpar, Sequence<IJSParameter, JSComma> @params, JSPunctuator rpar)
          : this(MemberValidation(lpar, @params, rpar) ? lpar : null, @params, rpar, 0) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(JSPunctuator lpar, Sequence<IJSParameter, JSComma> @params, JSPunctuator rpar)
        {
            var __named = lpar == null ? "Lpar" : @params == null ? "Params" : rpar == null ? "Rpar" : null;
            if (__named != null) throw new System.ArgumentNullException(__named, "JSParamList must not contain null members.");
            return true;
        }

        /// <summary>
        /// The trailing int only separates this signature from the validating one, so no null check
        /// happens here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSParamList(JSPunctuator lpar, Sequence<IJSParameter, JSComma> @params, JSPunctuator rpar, int __filler) : base(0)
        {
            this.Lpar = lpar;
            this.Params = @params;
            this.Rpar = rpar;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        internal JSParamList(JSPunctuator lpar, Sequence<IJSParameter, JSComma> @params, JSPunctuator rpar, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(lpar, @params, rpar) ? lpar : null, @params, rpar) { }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected JSParamList(ref LocationInfo locationInfo, JSPunctuator lpar, Sequence<IJSParameter, JSComma> @params, JSPunctuator rpar) : base(ref locationInfo, false)
        {
            this.Lpar = lpar;
            this.Params = @params;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Error constructors leave all three members null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSParamList(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal JSParamList(Sequence<PlainAtom> text) : base(text)
        { }

        [ExcludeFromCodeCoverage]
        protected internal JSParamList(ref LocationInfo locationInfo)
          : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected JSParamList(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return JSConstants.ParamList; } }

        /// <summary>
        /// Slot 1 is filled by the sequence itself rather than by slot.Fill, so it can supply its
        /// elements and separators. Indexes outside 0 to 2 throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Lpar);
                case 1: return Params.Fill(ref slot);
                case 2: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>Invariant and non-nullable factory for the type</summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<JSParamList, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Only the parameter sequence can be replaced; null keeps the current one. Lpar and Rpar
        /// are always reused from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public JSParamList Copy(
          Sequence<IJSParameter, JSComma> @params = null,
          ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var result = JSEmit.Instance.CreateParamList(this.Lpar, @params ?? this.Params, this.Rpar);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>Returns a copy of self with the replacer applied to each member.</summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
          => JSEmit.Instance.CreateParamList(ctx.Apply(this.Lpar), ctx.Apply(this.Params), ctx.Apply(this.Rpar));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<JSParamList, Builder>
        {
            protected override JSParamList CreateErrorNode(ref LocationInfo location) => new JSParamList(ref location);

            protected override JSParamList CreateErrorNode(Sequence<PlainAtom> text) => new JSParamList(text);

            /// <summary>Creates a builder in "edit" mode for the specified node.</summary>
            public override Builder CreateBuilder(JSParamList node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<JSParamList>
        {
            private const long uniqueKey = 635931956087134003L;

            /// <inheritdoc/>
            public override long Key { get { return uniqueKey; } }

            /// <inheritdoc/>
            protected override void WriteChildren(JSParamList node, SerializerContext ctx)
            {
                // Order is Lpar, Params, Rpar, and CreateObject must read in exactly this order.
                ctx.Write(node.Lpar);
                node.Params.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            /// <inheritdoc/>
            protected override JSParamList CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, which keeps the reads in the order they
                // were written.
                var result = new JSParamList((JSPunctuator)ctx.Read(), Sequence<IJSParameter, JSComma>.Read(ctx), (JSPunctuator)ctx.Read(), 0);
                return result;
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<JSParamList>
        {
            /// <summary>
            /// The builder holds either a plain sequence or a sequence builder. Once the sequence
            /// builder exists, Build uses its result instead of the plain sequence.
            /// </summary>
            private Sequence<IJSParameter, JSComma> @params;
            private SequenceBuilder<IJSParameter, JSComma> paramsBuilder;

            public Builder(JSParamList origin = null)
              : base(origin)
            {
                if (origin != null)
                {
                    this.@params = origin.Params;
                }
            }

            public override int TypeId { get { return JSConstants.ParamList; } }

            public SequenceBuilder<IJSParameter, JSComma> ParamsBuilder { get { return paramsBuilder ?? (paramsBuilder = CreateSequenceBuilder(@params)); } }

            public Sequence<IJSParameter, JSComma> Params
            {
                get
                {
                    return @params;
                }
                set
                {
                    // Assigning a sequence drops any sequence builder, so the new value is what
                    // gets built.
                    @params = value;
                    SetModified();
                    paramsBuilder = null;
                }
            }

            /// <inheritdoc/>
            protected override JSParamList BuildImpl()
            {
                // A new builder passes only the parameters and Comments to JSEmit, because the
                // builder holds no parentheses; a null-argument failure becomes a missing-member
                // exception. An edit builder copies its origin, keeping its parentheses.
                if (base.Origin == null)
                {
                    try
                    {
                        return JSEmit.Instance.ParamList((paramsBuilder?.Build() ?? @params), Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
                else return Origin.Copy(paramsBuilder?.Build() ?? @params, CopyTrackerToken);
            }
        }
    }
}
