/*
 * Represents a JavaScript call expression as a node with read-only fields for the callee
 * expression and its argument list. Nodes are created in several ways: through internal
 * constructors that reject null members, through JSEmit when copying, replacing or building, or
 * from a location or raw text when a parse error has to be kept. Generic tree code sees the
 * children as two ordered slots, and the serializer writes and reads them in that same order. The
 * nested Builder collects members or child builders and turns them into a node, either as a copy
 * of an origin node or as a new one.
 */
using Zenletia.Common.AST;
#pragma warning disable

using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Zenletia.JavaScript.AST
{
    /// <summary>
    /// Generated from: ECMAScript JSCall rule
    /// </summary>
    public class JSCall : JSExpr
    {
        /// <summary>
        /// Node type name.
        /// </summary>
        public const string NodeName = "Call";

        /// <summary>
        /// Returned by the nested Serializer as its Key, so changing it changes the key under which
        /// this node type's serialized form is identified.
        /// </summary>
        private const long uniqueKey = 635931956084466207L;

        /// <summary>
        /// _Method member node.
        /// </summary>
        public readonly JSExpr Method;

        /// <summary>
        /// _Arguments member node.
        /// </summary>
        public readonly JSArgumentList Arguments;

        /// <summary>
        /// Places the call at the Primary precedence level, which other code compares against.
        /// </summary>
        public override Precedence Precedence => Precedence.Primary;

        #region Node members
        /// <summary>
        /// Constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal JSCall(JSExpr method, JSArgumentList arguments)
            : this(MemberValidation(method, arguments) ? method : null, arguments, 0)
        {
        }

        /// <summary>
        /// Called inside the this(...) argument list because a constructor initializer cannot run
        /// statements of its own. It never returns false: it either throws or returns true, so the
        /// ternary always passes method on unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(JSExpr method, JSArgumentList arguments)
        {
            // Names the first null member, checking Method before Arguments; for example, a call
            // with both members null reports Method.
            string paramName = method == null ? @"Method" : arguments == null ? @"Arguments" : null;

            if (paramName != null)
                throw new ArgumentNullException(paramName, $"{nameof(JSCall)} must not contain null members.");

            return true;
        }

        /// <summary>
        /// Main constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected JSCall(JSExpr method, JSArgumentList arguments, int __filler)
            : base(0)
        {
            // The unused int parameter only separates this overload from the validating internal
            // constructor with the same two members. This one assigns without checks, and the
            // serializer calls it directly, so nodes read from a stream skip validation.
            Method = method;
            Arguments = arguments;
        }
        #endregion
        #region Error support members
        /// <summary>
        /// Constructor for erroneous node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal JSCall(JSExpr method, JSArgumentList arguments, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(method, arguments) ? method : null, arguments)
        {
        }

        /// <summary>
        /// Prototype constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected JSCall(ref LocationInfo locationInfo, JSExpr method, JSArgumentList arguments)
            : base(ref locationInfo, false)
        {
            // Assigns the same way as the main constructor, but the base gets the location and is
            // marked as not erroneous; the internal location constructor validates before it
            // reaches here.
            Method = method;
            Arguments = arguments;
        }

        /// <summary>
        /// Main prototype constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected JSCall(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Erroneous list constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal JSCall(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Erroneous prototype list constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal JSCall(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Hands the atom only to the base class; no members are assigned, so Method and Arguments
        /// stay null on such a node, as they do for the other error constructors.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected JSCall(PlainAtom node)
            : base(node)
        {
        }
        #endregion
        #region Non-terminal members.
        /// <summary>
        /// Numeric type id for this node kind; Builder.TypeId returns the same constant, so built
        /// and parsed nodes report the same type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => JSConstants.Call;

        /// <summary>
        /// Maps slot 0 to Method and slot 1 to Arguments, matching SlotCount of 2; any other index
        /// throws ArgumentException instead of returning an empty slot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index is 0)
                return slot.Fill(Method);
            if (index is 1)
                return slot.Fill(Arguments);
            throw new ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;
        #endregion

        #region Factory support
        /// <summary>
        /// Created on the first read of Factory and reused by every later read.
        /// </summary>
        private static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<JSCall, JSCall.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        #endregion

        #region Primary operations support

        /// <summary>
        /// Builds a new call through JSEmit, taking each member left null from this node, so a
        /// member can be replaced but never cleared; for example, Copy(arguments: a) keeps Method
        /// and swaps in a. TrackCopy then receives the result together with the optional token
        /// source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new JSCall Copy(JSExpr method = null, JSArgumentList arguments = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = JSEmit.Instance.CreateCall(method ?? Method, arguments ?? Arguments);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        #endregion

        #region Replacement support
        /// <summary>
        /// Rebuilds the call with each child passed through the replacer context, Method first and
        /// then Arguments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => JSEmit.Instance.CreateCall(ctx.Apply<JSExpr>(Method), ctx.Apply<JSArgumentList>(Arguments));
        #endregion


        #region NodeFactory class

        /// <summary>
        /// Supplies the shared Factory property with error nodes, made from a location or from raw
        /// text, and with builders seeded from an existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<JSCall, JSCall.Builder>
        {
            #region Error support
            /// <summary>
            /// Creates error node
            /// </summary>
            protected override JSCall CreateErrorNode(ref LocationInfo location)
                => new JSCall(ref location);

            protected override JSCall CreateErrorNode(Sequence<PlainAtom> text)
                => new JSCall(text);

            #endregion 

            #region Builder

            /// <summary>
            /// Creates a builder from a node
            /// </summary>
            public override JSCall.Builder CreateBuilder(JSCall node) => new JSCall.Builder(node);
            #endregion
        }
        #endregion
        #region Serializer class

        /// <summary>
        /// Exported as a serializer delegate. WriteChildren and CreateObject must keep the same
        /// order, Method then Arguments, because CreateObject reads the values back by position.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<JSCall>
        {
            /// <summary>
            /// Serializer unique key
            /// </summary>
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            /// <summary>
            /// Writes children members of a node to a stream
            /// </summary>
            protected override void WriteChildren(JSCall node, SerializerContext ctx)
            {
                ctx.Write<JSExpr>(node.Method);
                ctx.Write<JSArgumentList>(node.Arguments);
            }

            /// <summary>
            /// Reads node from the a stream
            /// </summary>
            protected override JSCall CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the first Read yields Method and the
                // second yields Arguments; the filler overload stores them without null checks.
                var result = new JSCall((JSExpr)ctx.Read(), (JSArgumentList)ctx.Read(), 0);
                return result;
            }
        }
        #endregion

        #region Builder class

        /// <summary>
        /// Holds each member either as a value or as a nested child builder; BuildImpl produces the
        /// node from these.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JSCall>
        {
            Member<JSExpr> method;
            Member<JSArgumentList> arguments;

            /// <summary>
            /// Constructor.
            /// </summary>
            public Builder(JSCall origin = null)
                : base(origin)
            {
                // When editing an existing node, both members start from its values, so members
                // left untouched carry over.
                if (origin != null)
                {
                    method.Value = origin.Method;
                    arguments.Value = origin.Arguments;
                }
            }

            public override int TypeId => JSConstants.Call;

            public JSExpr Method
            {
                get => method.Value;
                // Null is rejected at once, so this setter cannot clear the callee.
                set => method.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"Method value can't be null."), this);
            }

            /// <summary>
            /// Passes the method member by reference to the base GetBuilder, so a child builder
            /// made by the factory can be stored in that member.
            /// </summary>
            public TBuilder GetMethodBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : JSExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                    GetBuilder<JSExpr, TNode, TBuilder>(factory, ref method);

            public void SetMethodBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : JSExpr =>
                    method.SetBuilder(builder, this);

            /// <summary>
            /// The lambda returns the field by reference, so the proxy reads and writes the
            /// builder's own member rather than a copy; static keeps it from capturing this.
            /// </summary>
            public MemberProxy<JSExpr> GetMethodSlot() =>
                CreateMemberProxy<Builder, JSExpr>(this, static (Builder builder) => ref builder.method);

            public JSArgumentList Arguments
            {
                get => arguments.Value;
                set => arguments.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"Arguments value can't be null."), this);
            }

            public TBuilder GetArgumentsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : JSArgumentList
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                    GetBuilder<JSArgumentList, TNode, TBuilder>(factory, ref arguments);

            public void SetArgumentsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : JSArgumentList =>
                    arguments.SetBuilder(builder, this);

            public MemberProxy<JSArgumentList> GetArgumentsSlot() =>
                CreateMemberProxy<Builder, JSArgumentList>(this, static (Builder builder) => ref builder.arguments);

            /// <summary>
            /// With an origin, the members go through Copy, where a null value keeps the origin's
            /// member. Without one, JSEmit.Call creates the node, and its ArgumentNullException for
            /// an unset member is turned into the builder's missing-member exception.
            /// </summary>
            protected override JSCall BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(method.GetValue(), arguments.GetValue(), CopyTrackerToken);
                try
                {
                    return JSEmit.Instance.Call(method.GetValue(), arguments.GetValue());
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

        }
        #endregion
    }
}
