/*
 * Defines three immutable syntax-tree node kinds for Python source: a dotted call tail with
 * optional backslash tokens around the dot, a generator-expression tail, and an argument list
 * closed by a right parenthesis. Each kind follows one pattern: internal constructors run
 * MemberValidation on required children before delegating to a protected constructor that stores
 * them. GetSlot and SlotCount expose children in a fixed order, and Copy and Replace rebuild nodes
 * through PyEmit.Instance. A lazily created Factory makes error nodes and Builders, and a
 * Serializer writes children in the same order CreateObject reads them back. Builders collect
 * mutable member values and produce a node in BuildImpl, either by copying their origin node or by
 * emitting a fresh one.
 */
using Zenletia.Common.AST;
using System;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
namespace Snowflake.SnowConvert.Python.AST
{
    public partial class PyTailFuncCall : PyTail
    {
        /// <summary>
        /// The new modifier hides the base type's NodeName, so code reading the constant through
        /// the base type still sees the base value.
        /// </summary>
        public new const string NodeName = "TailFuncCall";
        /// <summary>
        /// Filled on first read of Factory; the null-coalescing assignment has no lock, so two
        /// first readers may each create a Factory524 and either one may end up stored.
        /// </summary>
        private static PyTailFuncCall.Factory524 factory;
        /// <summary>
        /// Empty when no backslash precedes the dot; it is slot 0 and the first child written by
        /// the serializer.
        /// </summary>
        public readonly Option<PyPunctuator> BackSlash1;
        /// <summary>
        /// Required: MemberValidation rejects null here, and Copy always reuses this token instead
        /// of accepting a replacement.
        /// </summary>
        public readonly PyPunctuator Dot;
        /// <summary>
        /// Empty when no backslash follows the dot; it is slot 2, between Dot and FuncCall.
        /// </summary>
        public readonly Option<PyPunctuator> BackSlash2;
        /// <summary>
        /// Required child that GetName and GetLine both delegate to.
        /// </summary>
        public readonly PyFuncCall FuncCall;
        /// <summary>
        /// Returned by Serializer.Key to tie serialized data to this node type; each of the three
        /// types here uses a different value.
        /// </summary>
        private const long uniqueKey = 638309936253398780L;
        /// <summary>
        /// The tail is named after the call it wraps, so a.b() style tails report the name of the
        /// call part.
        /// </summary>
        public override string GetName()
        {
            return FuncCall.GetName();
        }

        /// <summary>
        /// Line lookup also goes through the call, not the dot or backslash tokens.
        /// </summary>
        public override string GetLine(AstLocatorToken locator)
        {
            return FuncCall.GetLine(locator);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyPunctuator dot, PyFuncCall funcCall)
        {
            // Dot is checked first, so if both are null the exception names Dot. The optional
            // backslashes are not checked, since an Option may legitimately be empty.
            string memberName = dot == null ? "Dot" : funcCall == null ? "FuncCall" : null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "PyTailFuncCall must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The conditional only exists to run validation first; its default branch is unreachable
        /// because MemberValidation throws instead of returning false. The trailing 0 selects the
        /// location-free storing constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyTailFuncCall(Option<PyPunctuator> backSlash1, PyPunctuator dot, Option<PyPunctuator> backSlash2, PyFuncCall funcCall) : this(MemberValidation(dot, funcCall) ? backSlash1 : default, dot, backSlash2, funcCall, 0) { }

        /// <summary>
        /// Same validation step, but chains to the constructor that records source location and
        /// marks the node as not an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyTailFuncCall(Option<PyPunctuator> backSlash1, PyPunctuator dot, Option<PyPunctuator> backSlash2, PyFuncCall funcCall, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dot, funcCall) ? backSlash1 : default, dot, backSlash2, funcCall) { }

        /// <summary>
        /// The unused __filler parameter gives this constructor a signature distinct from the
        /// internal validating one with the same four members. Serializer.CreateObject uses it
        /// directly, skipping MemberValidation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyTailFuncCall(Option<PyPunctuator> backSlash1, PyPunctuator dot, Option<PyPunctuator> backSlash2, PyFuncCall funcCall, int __filler) : base(0)
        {
            BackSlash1 = backSlash1;
            Dot = dot;
            BackSlash2 = backSlash2;
            FuncCall = funcCall;
        }

        /// <summary>
        /// Passes isError false to the base, so nodes built here are treated as valid, located
        /// nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyTailFuncCall(ref LocationInfo locationInfo, Option<PyPunctuator> backSlash1, PyPunctuator dot, Option<PyPunctuator> backSlash2, PyFuncCall funcCall) : base(ref locationInfo, false)
        {
            BackSlash1 = backSlash1;
            Dot = dot;
            BackSlash2 = backSlash2;
            FuncCall = funcCall;
        }

        /// <summary>
        /// Leaves every member at its default: both Options default and Dot and FuncCall null.
        /// GetName and GetLine dereference FuncCall, so calling them on a node built this way
        /// throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyTailFuncCall(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text atoms; Factory524.CreateErrorNode(Sequence) uses it,
        /// and no members are set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyTailFuncCall(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Always flags the node as an error through the base constructor;
        /// Factory524.CreateErrorNode(ref LocationInfo) creates nodes with it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyTailFuncCall(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Wraps a plain atom without setting any member, so the same null-member caveat as the
        /// error constructors applies.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyTailFuncCall(PlainAtom node) : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // The same constant Builder.TypeId returns, so nodes and builders of this kind
                // share one type id.
                return PyConstants.TailFuncCall;
            }

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order is BackSlash1, Dot, BackSlash2, FuncCall; it matches the serializer's
            // write order and SlotCount.
            switch (index)
            {
                case 0:
                    // Optional members fill through their Option, so index 0 is still answered
                    // when no backslash is present.
                    return BackSlash1.Fill(ref slot);
                case 1:
                    return slot.Fill(Dot);
                case 2:
                    return BackSlash2.Fill(ref slot);
                case 3:
                    return slot.Fill(FuncCall);
                default:
                    // Any index outside 0 to 3 throws; callers must stay below SlotCount.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of switch cases in GetSlot; raising it without adding a
                // case makes traversal throw.
                return 4;
            }

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new static Factory<PyTailFuncCall, PyTailFuncCall.Builder> Factory
        {
            get
            {
                // Returns the shared Factory524, creating it on the first call.
                return factory ?? (factory = new PyTailFuncCall.Factory524());
            }
        }

        /// <summary>
        /// Each nullable flag works in three states: null keeps the current token, true puts a new
        /// backslash, false removes it. For example, Copy(backSlash2: false) on a node with
        /// backslashes on both sides keeps the first and drops the second. A null funcCall keeps
        /// FuncCall.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyTailFuncCall Copy(bool? backSlash1 = null, bool? backSlash2 = null, PyFuncCall funcCall = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Dot is never replaced here. Only the two backslashes and the call can differ in the
            // copy.
            var newNode = PyEmit.Instance.CreateTailFuncCall(backSlash1.HasValue ? (backSlash1.Value ? Punctuator.BackSlash : Option.Empty) : BackSlash1, Dot, backSlash2.HasValue ? (backSlash2.Value ? Punctuator.BackSlash : Option.Empty) : BackSlash2, funcCall ?? FuncCall);
            // Records the copy relationship through the optional token source before handing back
            // the new node.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child, including the optional tokens and Dot, passes through the replacer
            // context in slot order before a new node is emitted.
            return PyEmit.Instance.CreateTailFuncCall(ctx.Apply(BackSlash1), ctx.Apply(Dot), ctx.Apply(BackSlash2), ctx.Apply(FuncCall));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory524 : Factory<PyTailFuncCall, PyTailFuncCall.Builder>
        {
            /// <summary>
            /// Error node that keeps only the source location.
            /// </summary>
            protected override PyTailFuncCall CreateErrorNode(ref LocationInfo location)
            {
                return new PyTailFuncCall(ref location);
            }

            /// <summary>
            /// Error node built from unparsed text.
            /// </summary>
            protected override PyTailFuncCall CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyTailFuncCall(text);
            }

            /// <summary>
            /// A builder seeded from node, so an unmodified build copies it.
            /// </summary>
            public override PyTailFuncCall.Builder CreateBuilder(PyTailFuncCall node)
            {
                return new PyTailFuncCall.Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyTailFuncCall>
        {
            /// <summary>
            /// Key of this serializer delegate, exported through MEF so the serialization layer can
            /// discover it.
            /// </summary>
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Write order must stay identical to CreateObject's read order: Option, Dot, Option,
            /// FuncCall.
            /// </summary>
            protected override void WriteChildren(PyTailFuncCall node, SerializerContext ctx)
            {
                node.BackSlash1.Serialize(ctx);
                ctx.Write(node.Dot);
                node.BackSlash2.Serialize(ctx);
                ctx.Write(node.FuncCall);
            }

            protected override PyTailFuncCall CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the four reads consume the stream in
                // the order WriteChildren wrote it. The filler overload stores them without
                // location info or null checks.
                return new PyTailFuncCall(Option<PyPunctuator>.Read(ctx), (PyPunctuator)ctx.Read(), Option<PyPunctuator>.Read(ctx), (PyFuncCall)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Mutable counterpart of the node. Unset members stay null or empty until BuildImpl turns
        /// them into a node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public class Builder : CompoundBuilder<PyTailFuncCall>
        {
            /// <summary>
            /// Null means the builder leaves this backslash unchanged; true or false are passed to
            /// Copy as an explicit choice.
            /// </summary>
            private bool? backSlash1;
            /// <summary>
            /// Same three-state meaning as backSlash1, for the token after the dot.
            /// </summary>
            private bool? backSlash2;
            /// <summary>
            /// Holds either a finished PyFuncCall or a nested builder for one.
            /// </summary>
            private Member<PyFuncCall> funcCall;
            public Builder(PyTailFuncCall origin = null) : base(origin)
            {
                // With no origin all members stay unset, and BuildImpl must emit a new node from
                // them.
                if (origin != null)
                {
                    // The flag is only set when the origin has the token. Otherwise it stays null,
                    // which Copy treats as keeping the origin's empty value.
                    if (origin.BackSlash1.HasValue)
                    {
                        backSlash1 = origin.BackSlash1.HasValue;
                    }

                    if (origin.BackSlash2.HasValue)
                    {
                        backSlash2 = origin.BackSlash2.HasValue;
                    }

                    // Assigned straight to the member's Value rather than through the property
                    // setter that calls SetValue with this builder.
                    funcCall.Value = origin.FuncCall;
                }
            }

            public override int TypeId
            {
                get
                {
                    return PyConstants.TailFuncCall;
                }

            }

            public bool? BackSlash1
            {
                get
                {
                    return backSlash1;
                }

                // Any assignment, including null, marks the builder modified.
                set
                {
                    backSlash1 = value;
                    SetModified();
                }
            }

            public bool? BackSlash2
            {
                get
                {
                    return backSlash2;
                }

                set
                {
                    backSlash2 = value;
                    SetModified();
                }
            }

            public PyFuncCall FuncCall
            {
                get
                {
                    return funcCall.Value;
                }

                set
                {
                    // Null is rejected here; SetValue receives this builder along with the value.
                    funcCall.SetValue(value ?? throw new ArgumentNullException(nameof(value), "FuncCall value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns a nested builder for the call stored in the funcCall member, created through
            /// the given factory.
            /// </summary>
            public TBuilder GetFuncCallBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyFuncCall where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<PyFuncCall, TNode, TBuilder>(factory, ref funcCall);
            }

            public PyFuncCall.Builder GetFuncCallBuilder()
            {
                // Convenience overload that uses PyFuncCall's own factory.
                return GetFuncCallBuilder(PyFuncCall.Factory);
            }

            public void SetFuncCallBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyFuncCall
            {
                // Replaces the call member with a pending builder that is resolved when this
                // builder builds.
                funcCall.SetBuilder(builder, this);
            }

            public MemberProxy<PyFuncCall> GetFuncCallSlot()
            {
                // The ref-returning lambda lets the proxy read and write the funcCall field in
                // place rather than a copy of the struct.
                return CreateMemberProxy(this, t => ref t.funcCall);
            }

            protected override PyTailFuncCall BuildImpl()
            {
                // With an origin, building is a Copy. Null flags keep the origin's backslashes and
                // a null call keeps the origin's call.
                if (Origin != null)
                {
                    return Origin.Copy(BackSlash1, BackSlash2, funcCall.GetValue(), CopyTrackerToken);
                }

                try
                {
                    // Without an origin a fresh node is emitted, with the call first and the
                    // builder's comments attached. The emitter receives no Dot from the builder.
                    return PyEmit.Instance.TailFuncCall(funcCall.GetValue(), BackSlash1, BackSlash2, Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from the emitter is rethrown as the builder's
                    // missing-member exception, so callers see which member was never set.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}

namespace Snowflake.SnowConvert.Python.AST
{
    public partial class PyTailGenExp : PyTail
    {
        /// <summary>
        /// Node kind name, hiding the base constant as in the other node types.
        /// </summary>
        public new const string NodeName = "TailGenExp";
        /// <summary>
        /// Lazily created factory, unsynchronized like the other cached factories.
        /// </summary>
        private static PyTailGenExp.Factory525 factory;
        /// <summary>
        /// The sole, required child: a generator expression used as a tail.
        /// </summary>
        public readonly PyGenExp GenExp;
        /// <summary>
        /// Serializer key for this node type, distinct from the other two here.
        /// </summary>
        private const long uniqueKey = 638309936253399630L;
        public override string GetName()
        {
            // The tail is named after its generator expression; on an error node GenExp is null
            // and this throws.
            return GenExp.GetName();
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyTailGenExp(PyGenExp genExp) : this(MemberValidation(genExp) ? genExp : null, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyGenExp genExp)
        {
            // With a single required member, a null genExp always names GenExp in the exception.
            string memberName = genExp == null ? "GenExp" : null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "PyTailGenExp must not contain null members.");
            }
            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyTailGenExp(PyGenExp genExp, int __filler) : base(0)
        {
            GenExp = genExp;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyTailGenExp(PyGenExp genExp, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(genExp) ? genExp : null)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyTailGenExp(ref LocationInfo locationInfo, PyGenExp genExp) : base(ref locationInfo, false)
        {
            GenExp = genExp;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyTailGenExp(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyTailGenExp(Sequence<PlainAtom> text) : base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyTailGenExp(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyTailGenExp(PlainAtom node) : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PyConstants.TailGenExp;
            }

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only index 0 exists, matching SlotCount 1.
            if (index == 0)
            {
                return slot.Fill(GenExp);
            }

            // Any other index, including negative ones, throws.
            throw new ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new static Factory<PyTailGenExp, PyTailGenExp.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new PyTailGenExp.Factory525());
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyTailGenExp Copy(PyGenExp genExp = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // With no argument the copy wraps the same generator expression, so the result is
            // structurally identical.
            var newNode = PyEmit.Instance.CreateTailGenExp(genExp ?? GenExp);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds with the replacer's result for the only child.
            return PyEmit.Instance.CreateTailGenExp(ctx.Apply(GenExp));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory525 : Factory<PyTailGenExp, PyTailGenExp.Builder>
        {
            protected override PyTailGenExp CreateErrorNode(ref LocationInfo location)
            {
                return new PyTailGenExp(ref location);
            }

            protected override PyTailGenExp CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyTailGenExp(text);
            }

            public override PyTailGenExp.Builder CreateBuilder(PyTailGenExp node)
            {
                return new PyTailGenExp.Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyTailGenExp>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(PyTailGenExp node, SerializerContext ctx)
            {
                // Single child, read back by CreateObject with one Read.
                ctx.Write(node.GenExp);
            }

            protected override PyTailGenExp CreateObject(SerializerContext ctx)
            {
                // Casts the read child to PyGenExp; data holding another node type fails here with
                // an InvalidCastException.
                return new PyTailGenExp((PyGenExp)ctx.Read(), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public class Builder : CompoundBuilder<PyTailGenExp>
        {
            private Member<PyGenExp> genExp;
            public Builder(PyTailGenExp origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the member from the origin, so building an untouched builder copies
                    // the origin.
                    genExp.Value = origin.GenExp;
                }
            }

            public override int TypeId
            {
                get
                {
                    return PyConstants.TailGenExp;
                }

            }

            public PyGenExp GenExp
            {
                get
                {
                    return genExp.Value;
                }

                set
                {
                    // Null is rejected; the value is stored through SetValue with this builder.
                    genExp.SetValue(value ?? throw new ArgumentNullException(nameof(value), "GenExp value can't be null."), this);
                }
            }

            /// <summary>
            /// Gives a nested builder for the generator expression held in the genExp member.
            /// </summary>
            public TBuilder GetGenExpBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyGenExp where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<PyGenExp, TNode, TBuilder>(factory, ref genExp);
            }

            public void SetGenExpBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyGenExp
            {
                // Stores a pending builder in place of a finished child.
                genExp.SetBuilder(builder, this);
            }

            public MemberProxy<PyGenExp> GetGenExpSlot()
            {
                // Proxy over the genExp field through a ref-returning lambda.
                return CreateMemberProxy(this, t => ref t.genExp);
            }

            /// <summary>
            /// Copies the origin when present; otherwise emits a new tail and rewraps a
            /// null-argument failure as a missing-member exception.
            /// </summary>
            protected override PyTailGenExp BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(genExp.GetValue(), CopyTrackerToken);
                }

                try
                {
                    return PyEmit.Instance.TailGenExp(genExp.GetValue());
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}

namespace Snowflake.SnowConvert.Python.AST
{
    public partial class PyTestArguments : PyCompound
    {
        /// <summary>
        /// Node kind name for a parenthesised argument list ending in Rpar.
        /// </summary>
        public new const string NodeName = "TestArguments";
        private static PyTestArguments.Factory526 factory;
        /// <summary>
        /// Required argument list; slot 0 and the first child serialized.
        /// </summary>
        public readonly PyArguments Arguments;
        /// <summary>
        /// Required closing parenthesis; slot 1. Copy keeps it unchanged and the Builder exposes no
        /// member for it.
        /// </summary>
        public readonly PyPunctuator Rpar;
        private const long uniqueKey = 638309936253400560L;
        /// <summary>
        /// Always null: an argument list has no name of its own.
        /// </summary>
        public override string GetName()
        {
            return null;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyTestArguments(PyArguments arguments, PyPunctuator rpar) : this(MemberValidation(arguments, rpar) ? arguments : null, rpar, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyArguments arguments, PyPunctuator rpar)
        {
            // Arguments is checked before Rpar, so a node missing both reports Arguments.
            string memberName = arguments == null ? "Arguments" : rpar == null ? "Rpar" : null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "PyTestArguments must not contain null members.");
            }
            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyTestArguments(PyArguments arguments, PyPunctuator rpar, int __filler) : base(0)
        {
            Arguments = arguments;
            Rpar = rpar;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyTestArguments(PyArguments arguments, PyPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(arguments, rpar) ? arguments : null, rpar)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyTestArguments(ref LocationInfo locationInfo, PyArguments arguments, PyPunctuator rpar) : base(ref locationInfo, false)
        {
            Arguments = arguments;
            Rpar = rpar;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyTestArguments(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyTestArguments(Sequence<PlainAtom> text) : base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyTestArguments(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyTestArguments(PlainAtom node) : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PyConstants.TestArguments;
            }

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slots are Arguments then Rpar, the same order the serializer writes them.
            if (index == 0)
            {
                return slot.Fill(Arguments);
            }

            if (index == 1)
            {
                return slot.Fill(Rpar);
            }

            // Indices other than 0 and 1 throw.
            throw new ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new static Factory<PyTestArguments, PyTestArguments.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new PyTestArguments.Factory526());
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyTestArguments Copy(PyArguments arguments = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the existing list; Rpar is always carried over from this node.
            var newNode = PyEmit.Instance.CreateTestArguments(arguments ?? Arguments, Rpar);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children pass through the replacer, so Rpar can change here even though Copy
            // cannot change it.
            return PyEmit.Instance.CreateTestArguments(ctx.Apply(Arguments), ctx.Apply(Rpar));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory526 : Factory<PyTestArguments, PyTestArguments.Builder>
        {
            protected override PyTestArguments CreateErrorNode(ref LocationInfo location)
            {
                return new PyTestArguments(ref location);
            }

            protected override PyTestArguments CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyTestArguments(text);
            }

            public override PyTestArguments.Builder CreateBuilder(PyTestArguments node)
            {
                return new PyTestArguments.Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyTestArguments>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(PyTestArguments node, SerializerContext ctx)
            {
                // Arguments then Rpar, mirroring CreateObject's two reads.
                ctx.Write(node.Arguments);
                ctx.Write(node.Rpar);
            }

            protected override PyTestArguments CreateObject(SerializerContext ctx)
            {
                // Reads run left to right, so the first value read becomes Arguments and the
                // second becomes Rpar.
                return new PyTestArguments((PyArguments)ctx.Read(), (PyPunctuator)ctx.Read(), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public class Builder : CompoundBuilder<PyTestArguments>
        {
            private Member<PyArguments> arguments;
            public Builder(PyTestArguments origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Only the arguments are taken from the origin; Rpar comes back through Copy
                    // during BuildImpl.
                    arguments.Value = origin.Arguments;
                }
            }

            public override int TypeId
            {
                get
                {
                    return PyConstants.TestArguments;
                }

            }

            public PyArguments Arguments
            {
                get
                {
                    return arguments.Value;
                }

                set
                {
                    // Null is rejected here; unset Arguments surfaces later from BuildImpl.
                    arguments.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Arguments value can't be null."), this);
                }
            }

            public TBuilder GetArgumentsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyArguments where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Nested builder for the argument list held in the arguments member.
                return ((IBaseBuilder)this).GetBuilder<PyArguments, TNode, TBuilder>(factory, ref arguments);
            }

            public void SetArgumentsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyArguments
            {
                // Stores a pending argument-list builder in the arguments member.
                arguments.SetBuilder(builder, this);
            }

            public MemberProxy<PyArguments> GetArgumentsSlot()
            {
                // Proxy over the arguments field through a ref-returning lambda.
                return CreateMemberProxy(this, t => ref t.arguments);
            }

            protected override PyTestArguments BuildImpl()
            {
                // With an origin, the copy keeps the origin's Rpar and uses the builder's
                // arguments.
                if (Origin != null)
                {
                    return Origin.Copy(arguments.GetValue(), CopyTrackerToken);
                }

                try
                {
                    // Without an origin only the arguments and comments are passed; the emitter
                    // gets no Rpar from the builder.
                    return PyEmit.Instance.TestArguments(arguments.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A null-argument failure becomes the builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
