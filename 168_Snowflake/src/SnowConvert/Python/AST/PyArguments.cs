/*
 * Models the argument list of a Python call: a required PyArgs child followed by an optional
 * trailing comma, both fixed once the node is constructed. Its name or names come straight from
 * that child. The two children are exposed through numbered slots and written by the exported
 * serializer in the same order they are read back. New versions come from Copy, Replace or the
 * nested Builder, which records the comma only as a flag and creates a fresh comma when one is
 * requested.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyArguments : PyCompound
    {
        /// <summary>
        /// Required child: null is rejected by the validating constructors and by the builder
        /// setter, so GetName and GetNames delegate to it unchecked.
        /// </summary>
        public readonly PyArgs Args;
        /// <summary>
        /// Empty when no trailing comma follows the arguments.
        /// </summary>
        public readonly Option<PyComma> Comma;

        public const string NodeName = "Arguments";

        public override String GetName()
        {
            return Args.GetName();
        }

        public override String[] GetNames()
        {
            return Args.GetNames();
        }

        #region Auto-generated
        /// <summary>
        /// Validating path: MemberValidation throws ArgumentNullException named "Args" for null and
        /// otherwise returns true, so args passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyArguments(PyArgs args, Option<PyComma> comma)
            : this(MemberValidation(args) ? args : null, comma, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static Boolean MemberValidation(PyArgs args)
        {
            {
                var paramName = args == null ? "Args" : null;
                if (paramName != null) throw new ArgumentNullException(paramName, "PyArguments must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused Int32 only separates this overload from the internal one; it stores members
        /// with no null check and is the serializer's way in.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyArguments(PyArgs args, Option<PyComma> comma, Int32 __filler)
            : base(0)
        {
            this.Args = args;
            this.Comma = comma;
        }

        [ExcludeFromCodeCoverage]
        internal PyArguments(PyArgs args, Option<PyComma> comma, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(args) ? args : null, comma)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyArguments(ref LocationInfo locationInfo, PyArgs args, Option<PyComma> comma)
            : base(ref locationInfo, false)
        {
            this.Args = args;
            this.Comma = comma;
        }

        [ExcludeFromCodeCoverage]
        protected PyArguments(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyArguments(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node carrying only a location: isError is true and Args stays null, so name
        /// lookups on it would hit a null child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyArguments(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyArguments(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 AstType => PyConstants.Arguments;



        /// <summary>
        /// Slot 0 holds Args and slot 1 holds Comma; any other index throws, so SlotCount must stay
        /// in step with this method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(this.Args);
            if (index == 1) return this.Comma.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount => 2;



        /// <summary>
        /// Created on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyArguments, PyArguments.Builder> Factory => factory ?? (factory = new Factory260());

        private static PyArguments.Factory260 factory;

        [ExcludeFromCodeCoverage]
        private class Factory260 : Factory<PyArguments, PyArguments.Builder>
        {
            protected override PyArguments CreateErrorNode(ref LocationInfo location)
            {
                return new PyArguments(ref location);
            }

            protected override PyArguments CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyArguments(text);
            }

            public override PyArguments.Builder CreateBuilder(PyArguments node)
            {
                return new PyArguments.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyArguments>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Order matters: CreateObject reads the PyArgs first and then the comma option.
            /// </summary>
            protected override void WriteChildren(PyArguments node, SerializerContext ctx)
            {
                ctx.Write(node.Args);
                node.Comma.Serialize(ctx);
            }

            protected override PyArguments CreateObject(SerializerContext ctx)
            {
                // Calls the filler overload, so deserialized nodes skip MemberValidation.
                return new PyArguments(((PyArgs)ctx.Read()), Option<PyComma>.Read(ctx), 0);
            }
        }

        private const long uniqueKey = 638309936253101160L;

        [ExcludeFromCodeCoverage]
        #region Builder
        public new class Builder : CompoundBuilder<PyArguments>
        {
            private BaseBuilder.Member<PyArgs> args;
            /// <summary>
            /// Null means unset; an origin with a comma sets this to true, and an origin without
            /// one leaves it null rather than false.
            /// </summary>
            private Boolean? comma;

            public Builder(PyArguments origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    args.Value = origin.Args;
                    if (origin.Comma.HasValue) comma = origin.Comma.HasValue;
                }
            }

            public override Int32 TypeId { get { return PyConstants.Arguments; } }

            public PyArgs Args { get { return args.Value; } set { args.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Args value can't be null."), this); } }

            public TBuilder GetArgsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyArgs
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyArgs, TNode, TBuilder>(factory, ref args);
            }

            public void SetArgsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyArgs
            {
                args.SetBuilder(builder, this);
            }

            public MemberProxy<PyArgs> GetArgsSlot()
            {
                return CreateMemberProxy<Builder, PyArgs>(this, b => ref b.args);
            }

            /// <summary>
            /// True asks for a comma on build, false drops it, and null keeps the origin's.
            /// </summary>
            public Boolean? Comma { get { return comma; } set { comma = value; SetModified(); } }


            /// <summary>
            /// With an origin, the result is a copy of it in which a null flag keeps the existing
            /// comma; otherwise PyEmit creates the node with the builder's comments, and a missing
            /// member's ArgumentNullException is rethrown through GetMissingMemberException.
            /// </summary>
            protected override PyArguments BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(args.GetValue(), comma, CopyTrackerToken);
                try
                {
                    return PyEmit.Instance.Arguments(args.GetValue(), comma, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion

        /// <summary>
        /// Unset arguments keep this node's values; comma true makes a fresh comma with default
        /// comments, false removes it. Example: Copy(comma: true) on a node without a comma returns
        /// the same Args followed by a new comma. The copy is then recorded by TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyArguments Copy(PyArgs args = null, Boolean? comma = default(Boolean?), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PyEmit.Instance.CreateArguments(args ?? this.Args, comma.HasValue ? (comma.Value ? (Option<PyComma>)PyEmit.Instance.Comma(default(Comments)) : Option.Empty) : this.Comma);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Returns a new node whose children are the context's results for Args and Comma.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateArguments(ctx.Apply(Args), ctx.Apply(Comma));
        }
        #endregion
    }
}
