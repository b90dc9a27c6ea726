/*
 * Models a Python function call as an immutable tree node holding a name, an optional backslash,
 * the two parentheses, optional arguments and a sequence of backslashes. The internal constructors
 * check the required members and then chain to protected constructors that only assign fields,
 * while the error and text constructors build placeholder nodes for the nested factory. GetSlot
 * exposes the six members by index for generic traversal, Copy and Replace rebuild a node through
 * PyEmit, and the Serializer writes and reads the members in one fixed order. The Builder gathers
 * edits and produces a node with Copy when it started from an existing node, or with PyEmit when
 * it did not.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyFuncCall : PyCompound
    {
        /// <summary>
        /// Hides the base NodeName so this type reports its own node kind.
        /// </summary>
        public new const string NodeName = "FuncCall";

        /// <summary>
        /// Created on the first read of Factory and then reused for every later read.
        /// </summary>
        private static Factory520 factory;

        /// <summary>
        /// Identifies this node type to the serializer; the Serializer returns it as its Key.
        /// </summary>
        private const long uniqueKey = 638309936253394380L;

        public override string GetName()
        {
            return Name.GetName();
        }

        /// <summary>
        /// Validation runs inside the constructor initializer, so a missing member throws before
        /// any field is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyFuncCall(PyName name, Option<PyPunctuator> backSlash, PyPunctuator lpar, Option<PyArguments> arguments, PyPunctuator rpar, Sequence<PyPunctuator> backSlashes)
            : this(MemberValidation(name, lpar, rpar, backSlashes) ? name : null, backSlash, lpar, arguments, rpar, backSlashes, 0)
        {
        }

        /// <summary>
        /// The ternary chain reports only the first null member, checked in the order Name, Lpar,
        /// Rpar, BackSlashes. BackSlash and Arguments are Option values and are not checked.
        /// Returning true lets the call sit inside a constructor initializer, where the ternary
        /// then always passes name through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyName name, PyPunctuator lpar, PyPunctuator rpar, Sequence<PyPunctuator> backSlashes)
        {
            var __target = name == null    ? "Name"   :lpar == null    ? "Lpar"   :rpar == null    ? "Rpar"   :backSlashes == null    ? "BackSlashes"   : string.Empty;
            if (__target != string.Empty)
            {
                throw new ArgumentNullException(__target, "PyFuncCall must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter gives this constructor a signature distinct from the validating
        /// internal one, so the serializer can call it directly without running validation again.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyFuncCall(PyName name, Option<PyPunctuator> backSlash, PyPunctuator lpar, Option<PyArguments> arguments, PyPunctuator rpar, Sequence<PyPunctuator> backSlashes, int __filler)
            : base(0)
        {
            Name = name;
            BackSlash = backSlash;
            Lpar = lpar;
            Arguments = arguments;
            Rpar = rpar;
            BackSlashes = backSlashes;
        }
        [ExcludeFromCodeCoverage]
        internal PyFuncCall(PyName name, Option<PyPunctuator> backSlash, PyPunctuator lpar, Option<PyArguments> arguments, PyPunctuator rpar, Sequence<PyPunctuator> backSlashes, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(name, lpar, rpar, backSlashes) ? name : null, backSlash, lpar, arguments, rpar, backSlashes)
        {
        }

        /// <summary>
        /// Receives location information by reference and creates a node that is not an error node,
        /// because false is passed as isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyFuncCall(ref LocationInfo locationInfo, PyName name, Option<PyPunctuator> backSlash, PyPunctuator lpar, Option<PyArguments> arguments, PyPunctuator rpar, Sequence<PyPunctuator> backSlashes)
            : base(ref locationInfo, false)
        {
            Name = name;
            BackSlash = backSlash;
            Lpar = lpar;
            Arguments = arguments;
            Rpar = rpar;
            BackSlashes = backSlashes;
        }

        /// <summary>
        /// Leaves every member field at its default, so derived error nodes must not rely on Name
        /// or Lpar being set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyFuncCall(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            
        }

        /// <summary>
        /// Builds a node from raw atoms; the factory uses it for error nodes created from source
        /// text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyFuncCall(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always marks the node as an error by passing true to the base; Factory520 calls it for
        /// location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyFuncCall(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyFuncCall(PlainAtom node)
            : base(node)
        {
            
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.FuncCall;

        /// <summary>
        /// Indices 0 to 5 follow the declaration order of the members and match SlotCount. Option
        /// and Sequence members fill the slot themselves, so an absent value is handled by those
        /// types. Any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Name);
                case 1: return BackSlash.Fill(ref slot);
                case 2: return slot.Fill(Lpar);
                case 3: return Arguments.Fill(ref slot);
                case 4: return slot.Fill(Rpar);
                case 5: return BackSlashes.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 6;

        public readonly PyName Name;
        public readonly Option<PyPunctuator> BackSlash;
        public readonly PyPunctuator Lpar;
        public readonly Option<PyArguments> Arguments;
        public readonly PyPunctuator Rpar;
        public readonly Sequence<PyPunctuator> BackSlashes;

        /// <summary>
        /// Returns the shared Factory520 instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyFuncCall, Builder> Factory { get { return factory ??= new Factory520(); } }

        /// <summary>
        /// A null argument keeps the current member. The nullable bool maps true to a fresh
        /// BackSlash punctuator, false to an empty option and null to the existing value; for
        /// example, Copy(backSlash: false) gives the same call without its backslash. Lpar and Rpar
        /// are always carried over unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyFuncCall
        Copy(PyName name = null, bool? backSlash = null, Option<PyArguments>? arguments = null, Sequence<PyPunctuator> backSlashes = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var __result = PyEmit.Instance.CreateFuncCall(
                name is object ? name : Name, backSlash.HasValue ? backSlash.Value ? (Option<PyPunctuator>)(PyPunctuator)Punctuator.BackSlash : Option.Empty : BackSlash, Lpar, arguments.HasValue ? arguments.Value : Arguments, Rpar, backSlashes is object ? backSlashes : BackSlashes)
            ;
            // Records the new node as a copy of this one, using the token source when one is
            // given.
            TrackCopy(__result, trackerTokenSource);
            return __result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the context to each of the six members in slot order and builds a new call
            // from the results.
            return PyEmit.Instance.CreateFuncCall(
            ctx.Apply(Name),
            ctx.Apply(BackSlash),
            ctx.Apply(Lpar),
            ctx.Apply(Arguments),
            ctx.Apply(Rpar),
            ctx.Apply(BackSlashes));
        }

        /// <summary>
        /// Gives the generic factory its error-node constructors and a way to wrap an existing node
        /// in a Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory520 : Factory<PyFuncCall, Builder>
        {
            protected override PyFuncCall CreateErrorNode(ref LocationInfo location)
            {
                return new PyFuncCall(ref location);
            }

            protected override PyFuncCall CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyFuncCall(text);
            }

            public override Builder CreateBuilder(PyFuncCall node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute lets a composition container find this serializer through the
        /// ISerializerDelegate contract.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyFuncCall>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject, or the members would be
            /// read back into the wrong fields.
            /// </summary>
            protected override void WriteChildren(PyFuncCall node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
                node.BackSlash.Serialize(ctx);
                ctx.Write(node.Lpar);
                node.Arguments.Serialize(ctx);
                ctx.Write(node.Rpar);
                node.BackSlashes.Serialize(ctx);
            }

            protected override PyFuncCall CreateObject(SerializerContext ctx)
            {
                // Calls the protected filler constructor, so the restored members skip null
                // validation.
                return new PyFuncCall(
                (PyName)ctx.Read(),
                Option<PyPunctuator>.Read(ctx),
                (PyPunctuator)ctx.Read(),
                Option<PyArguments>.Read(ctx),
                (PyPunctuator)ctx.Read(),
                Sequence<PyPunctuator>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyFuncCall>
        {
            private PyName name;
            /// <summary>
            /// Stores only whether a backslash is present; Copy turns true back into a punctuator
            /// when the node is built.
            /// </summary>
            private bool? backSlash;
            private Member<PyArguments> arguments;
            private Sequence<PyPunctuator> backSlashes;
            private SequenceBuilder<PyPunctuator> backSlashesBuilder;

            public Builder(PyFuncCall origin = null) : base(origin)
            {
                if (origin is object)
                {
                    name = origin.Name;
                    // When the origin has a backslash this sets true; otherwise the field stays
                    // null, which Copy treats as keeping the origin's value.
                    if (origin.BackSlash.HasValue)
                        backSlash = origin.BackSlash.HasValue;
                    if (origin.Arguments.HasValue)
                        arguments.Value = origin.Arguments.Value;
                    backSlashes = origin.BackSlashes;
                }
            }

            public override int TypeId => PyConstants.FuncCall;

            public PyName Name { 
                get { return name; } 
                set
                { 
                    // Null is refused only when there is no origin. With an origin, a null name
                    // makes Copy keep the origin's Name.
                    if (Origin is null && value is null)
                        throw new ArgumentNullException("value", "Name value can't be null.");
                    name = value;
                    SetModified();
                }
            }
            public bool? BackSlash {
                get { return backSlash; }
                set
                {                    backSlash = value;
                    SetModified();
                }
            }
            public PyArguments Arguments {
                get { return this.arguments.Value; }
                set { this.arguments.SetValue(value, this); }
            }
            public TBuilder GetArgumentsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyArguments where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder<PyArguments, TNode, TBuilder>(factory, ref arguments);
            }
            public void SetArgumentsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyArguments {
                arguments.SetBuilder(builder, this);
            }
            /// <summary>
            /// Returns a proxy bound to the arguments field by reference, so changes through it
            /// reach this builder.
            /// </summary>
            public MemberProxy<PyArguments> GetArgumentsSlot()
            {
                return CreateMemberProxy<Builder, PyArguments>(this, builder => ref builder.arguments);
            }
            /// <summary>
            /// Created lazily from the current backSlashes sequence; once it exists, BuildImpl uses
            /// its result in place of the field.
            /// </summary>
            public SequenceBuilder<PyPunctuator> BackSlashesBuilder { get { return backSlashesBuilder ??= CreateSequenceBuilder(backSlashes);}}
            public Sequence<PyPunctuator> BackSlashes {
                get { return backSlashes; } 
                set
                { 
                    backSlashes = value;
                    SetModified();
                    // Drops any existing sequence builder so the assigned sequence is not
                    // overridden when the node is built.
                    backSlashesBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, the collected values go through Copy, so members left unset keep the
            /// origin's values. Without an origin, the node is made from the builder values, with a
            /// nested arguments builder taking precedence over a directly set value, and the
            /// builder's comments are passed along.
            /// </summary>
            protected override PyFuncCall BuildImpl()
            {
                if (Origin is object)
                {
                    return Origin.Copy(
                    name, backSlash, arguments.GetValue(), backSlashesBuilder?.Build() ?? backSlashes, CopyTrackerToken);
                }
                try
                {
                    return PyEmit.Instance.FuncCall(
                    name, backSlash, (((IBuilder<PyArguments>)arguments.Builder)?.Build() ?? arguments.Value), backSlashesBuilder?.Build() ?? backSlashes, Comments);
                }
                catch (ArgumentNullException __ex)
                {
                    // Turns a null-member failure from PyEmit into the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(__ex);
                }
            }
        }
    }
}
