/*
 * Represents a parenthesised call argument list: an Lpar punctuator, a comma-separated Sequence of
 * expressions and an Rpar punctuator. The internal constructors check that all three are non-null
 * before chaining to protected ones that just assign. The error, text and single-node constructors
 * go straight to the base. GetSlot exposes the three children by index, and Copy and Replace
 * rebuild through JSEmit.Instance. The Serializer writes and reads the children in one fixed
 * order, and the Builder edits only Arguments before producing a new node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Zenletia.JavaScript.AST
{
    public class JSArgList : JSArgumentList
    {
        #region Constructors and factory

        [ExcludeFromCodeCoverage]
        internal JSArgList(JSPunctuator lpar, Sequence<JSExpr, JSComma> arguments, JSPunctuator rpar)
           : this(MemberValidation(lpar, arguments, rpar) ? lpar : default(JSPunctuator), arguments, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(JSPunctuator lpar, Sequence<JSExpr, JSComma> arguments, JSPunctuator rpar)
        {
            // Checks Lpar, then Arguments, then Rpar, and reports only the first null. For
            // example, a non-null lpar with a null arguments gives an ArgumentNullException whose
            // parameter name is "Arguments".
            var nullMembers = lpar == null ? "Lpar" : arguments == null ? "Arguments" : rpar == null ? "Rpar" : default;
            if (nullMembers != null) throw new ArgumentNullException(nullMembers, "JSArgList must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected JSArgList(JSPunctuator lpar, Sequence<JSExpr, JSComma> arguments, JSPunctuator rpar, int __filler)
            : base(default(int))
        {
            Lpar = lpar;
            Arguments = arguments;
            Rpar = rpar;

        }

        [ExcludeFromCodeCoverage]
        internal JSArgList(JSPunctuator lpar, Sequence<JSExpr, JSComma> arguments, JSPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lpar, arguments, rpar) ? lpar : default(JSPunctuator), arguments, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected JSArgList(ref LocationInfo locationInfo, JSPunctuator lpar, Sequence<JSExpr, JSComma> arguments, JSPunctuator rpar)
            : base(ref locationInfo, false)
        {
            Lpar = lpar;
            Arguments = arguments;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected JSArgList(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal JSArgList(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Creates an error node: isError is passed as true, and Lpar, Arguments and Rpar are left
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal JSArgList(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected JSArgList(PlainAtom node)
            : base(node)
        {
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType { get => JSConstants.ArgList; }

        public readonly JSPunctuator Lpar;

        public readonly Sequence<JSExpr, JSComma> Arguments;

        public readonly JSPunctuator Rpar;

        public new const string NodeName = "ArgList";

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slots are ordered 0 Lpar, 1 Arguments, 2 Rpar, matching SlotCount of 3. The sequence
            // fills the slot itself, and any other index throws ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(Lpar);
                case 1: return Arguments.Fill(ref slot);
                case 2: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get => 3; }

        private static NodeFactory factory;
        private const long uniqueKey = 635931956083541222L;

        /// <summary>
        /// The factory is created on first read and then cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<JSArgList, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public JSArgList Copy(Sequence<JSExpr,JSComma> arguments = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var copy = JSEmit.Instance.CreateArgList(Lpar, arguments ?? Arguments, Rpar);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => JSEmit.Instance.CreateArgList
        (
            ctx.Apply(Lpar), 
            ctx.Apply(Arguments), 
            ctx.Apply(Rpar)
        );

        #region Node factory
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<JSArgList, Builder>
        {
            protected override JSArgList CreateErrorNode(ref LocationInfo location)
                => new JSArgList(ref location);

            protected override JSArgList CreateErrorNode(Sequence<PlainAtom> text)
                => new JSArgList(text);

            public override Builder CreateBuilder(JSArgList node)
                => new Builder(node);
        }
        #endregion

        [ExcludeFromCodeCoverage, Export(typeof(ISerializerDelegate))] internal new class Serializer : CompoundSerializer<JSArgList>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Children are written in the order CreateObject reads them back: Lpar, Arguments,
            /// Rpar. Changing one side without the other breaks round-tripping.
            /// </summary>
            protected override void WriteChildren(JSArgList node, SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                node.Arguments.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override JSArgList CreateObject(SerializerContext ctx)
            {
                // Uses the __filler constructor, which assigns the children it has read without
                // the null checks.
                var node = new JSArgList
                (
                    lpar: (JSPunctuator)ctx.Read(),
                    arguments: Sequence<JSExpr, JSComma>.Read(ctx),
                    rpar: (JSPunctuator)ctx.Read(),
                    __filler: 0
                );
                return node;
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JSArgList>
        {
            public Builder(JSArgList origin = null) : base(origin)
            {
                // Only Arguments is taken from the origin. Lpar and Rpar stay on the origin node
                // and are reused by Copy at build time.
                if (origin != null)
                {
                    arguments = origin.Arguments;
                }
            }

            public override int TypeId => JSConstants.ArgList;

            private Sequence<JSExpr, JSComma> arguments;

            SequenceBuilder<JSExpr, JSComma> argumentsBuilder;
            /// <summary>
            /// The sequence builder is created from the current arguments the first time it is
            /// requested.
            /// </summary>
            public SequenceBuilder<JSExpr, JSComma> ArgumentsBuilder => argumentsBuilder ?? (argumentsBuilder = CreateSequenceBuilder(arguments));

            /// <summary>
            /// Setting Arguments discards any sequence builder, so BuildImpl uses the new value
            /// instead of edits made through the old builder.
            /// </summary>
            public Sequence<JSExpr, JSComma> Arguments { get => arguments; set { arguments = value; SetModified(); argumentsBuilder = default(SequenceBuilder<JSExpr, JSComma>); } }

            protected override JSArgList BuildImpl()
            {
                // With an origin, the built sequence replaces the origin's arguments through Copy,
                // using the builder's CopyTrackerToken. If no sequence builder was requested, the
                // stored arguments are used instead. Without an origin, a fresh node is emitted
                // from the arguments and Comments.
                if (Origin != null) return Origin.Copy
                        (
                           argumentsBuilder?.Build() ?? arguments,
                           CopyTrackerToken
                        );
                else try
                {
                    return JSEmit
                           .Instance
                           .ArgList
                           (
                               argumentsBuilder?.Build() ?? arguments,
                               Comments
                           );
                }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
    }
}
