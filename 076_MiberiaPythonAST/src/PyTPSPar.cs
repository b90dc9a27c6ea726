/*
 * Represents a parenthesized primary suffix: a required left and right punctuator around an
 * optional argument list. Only the punctuators are null-checked, because Arguments is an Option
 * that may be empty. Traversal, serialization and replacement all handle the three members in the
 * order Lpar, Arguments, Rpar. The Builder exposes only the arguments. When it started from an
 * existing node, it builds through Copy and so keeps that node's punctuators; otherwise it asks
 * the emitter for a fresh node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;

namespace Miberia.Python.AST
{
    #region PyTPSPar

    public class PyTPSPar : PyTPrimarySuffix
    {
        public readonly PyPunctuator Lpar;
        /// <summary>
        /// Optional member. An empty Option means the parentheses hold no arguments.
        /// </summary>
        public readonly Option<PyArguments> Arguments;
        public readonly PyPunctuator Rpar;
        public const string NodeName = "TPSPar";
        static NodeFactory factory;

        /// <summary>
        /// Returned by Serializer.Key as this node type's serializer key.
        /// </summary>
        const long uniqueKey = 637818994579761005L;

        /// <summary>
        /// MemberValidation throws or returns true, so lpar always passes through. Arguments is not
        /// checked because an empty Option is allowed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyTPSPar(PyPunctuator lpar, Option<PyArguments> arguments, PyPunctuator rpar) : this(MemberValidation(lpar, rpar) ? lpar : null, arguments, rpar, 0) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PyPunctuator lpar, PyPunctuator rpar)
        {
            // Lpar is tested first. With both null, the exception names "Lpar"; with only rpar
            // null, it names "Rpar".
            string nullMemberName = lpar == null ? "Lpar" : rpar == null ? "Rpar" : null;
            if (nullMemberName != null)
                throw new ArgumentNullException(nullMemberName, "PyTPSPar must not contain null members.");
            return true;
        }

        /// <summary>
        /// No validation. CreateObject uses this overload, so stream contents are stored directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyTPSPar(PyPunctuator lpar, Option<PyArguments> arguments, PyPunctuator rpar, int __filler) : base(0)
        {
            this.Lpar = lpar;
            this.Arguments = arguments;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        internal PyTPSPar(PyPunctuator lpar, Option<PyArguments> arguments, PyPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, rpar) ? lpar : null, arguments, rpar) { }

        /// <summary>
        /// Passes isError false, giving a normal node; the location-only overload passes true
        /// instead.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyTPSPar(ref LocationInfo locationInfo, PyPunctuator lpar, Option<PyArguments> arguments, PyPunctuator rpar) : base(ref locationInfo, false)
        {
            this.Lpar = lpar;
            this.Arguments = arguments;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected PyTPSPar(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal PyTPSPar(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal PyTPSPar(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected PyTPSPar(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.TPSPar;
        /// <summary>
        /// Slot 1 delegates to the Option's Fill, so an absent argument list is handled by the
        /// Option rather than by this switch. Slots 0 and 2 are the punctuators, and indexes
        /// outside 0 to 2 throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Lpar);
                case 1: return Arguments.Fill(ref slot);
                case 2: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Created lazily on first access and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyTPSPar, Builder> Factory => factory ?? (factory = new NodeFactory());
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyTPSPar, Builder>
        {
            protected override PyTPSPar CreateErrorNode(ref LocationInfo location) => new PyTPSPar(ref location, true);
            protected override PyTPSPar CreateErrorNode(Sequence<PlainAtom> text) => new PyTPSPar(text);
            public override Builder CreateBuilder(PyTPSPar node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        public PyTPSPar Copy(Option<PyArguments>? arguments = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PyEmit.Instance.CreateTPSPar(Lpar, arguments ?? Arguments, Rpar);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the replacer to each member, including the Option, and rebuilds through the
        /// emitter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            PyEmit.Instance.CreateTPSPar(ctx.Apply(Lpar), ctx.Apply(Arguments), ctx.Apply(Rpar));

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyTPSPar>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Arguments is written through the Option's own Serialize between the two punctuators.
            /// CreateObject must read in the same order: punctuator, Option, punctuator.
            /// </summary>
            protected override void WriteChildren(PyTPSPar node, SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                node.Arguments.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override PyTPSPar CreateObject(SerializerContext ctx)
            {
                var result =
                    new PyTPSPar((PyPunctuator)ctx.Read(),Option<PyArguments>.Read(ctx), (PyPunctuator)ctx.Read(), 0);
                return result;
            }
        }
        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyTPSPar>
        {
            Member<PyArguments> arguments;

            /// <summary>
            /// Only a present argument list is copied from the origin. If the origin has none, the
            /// member stays unset and the Arguments getter returns that unset value.
            /// </summary>
            public Builder(PyTPSPar origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Arguments.HasValue) this.arguments.Value = origin.Arguments.Value;
                }
            }

            public override int TypeId => PyConstants.TPSPar;
            
            /// <summary>
            /// Unlike the required members of sibling builders, this setter accepts null, since the
            /// argument list is optional.
            /// </summary>
            public PyArguments Arguments { get => arguments.Value; set => arguments.SetValue(value, this); }

            public TBuilder GetArgumentsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyArguments where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref arguments);
            
            public void SetArgumentsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyArguments => arguments.SetBuilder<PyArguments>(builder, this);            

            public MemberProxy<PyArguments> GetArgumentsSlot() => CreateMemberProxy(this, static b => ref b.arguments);

            /// <summary>
            /// A nested arguments builder takes precedence: its Build() result is used, and
            /// arguments.Value is the fallback when there is none. With an origin, Copy reuses the
            /// origin's punctuators and the copy tracker token. Without one, the emitter receives
            /// the arguments and the builder's Comments, and an ArgumentNullException is rethrown
            /// as the missing-member exception.
            /// </summary>
            protected override PyTPSPar BuildImpl()
            {
                if (Origin != null) return Origin.Copy(Option.New<PyArguments>(((IBuilder<PyArguments>)arguments.Builder)?.Build() ?? arguments.Value), CopyTrackerToken);
                else {
				try { return PyEmit.Instance.TPSPar(((IBuilder<PyArguments>)arguments.Builder)?.Build() ?? arguments.Value, Comments); }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
				}
            }
        }

        #endregion


    }

    #endregion
}
