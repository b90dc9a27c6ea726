/*
 * Defines a syntax-tree node with an optional PyAsync marker, the For and In keywords, a
 * PyAtomElem, one PyDisjunction, and a Sequence of PyDisjunction items typed with PyIfKeyword. The
 * internal constructors check that every required member is non-null, then chain to protected
 * constructors that assign the readonly fields; the serializer and the error-node paths skip that
 * check. GetSlot, WriteChildren and CreateObject all walk the six members in the same order, so
 * that order must stay aligned across them. New variants come from Copy, Replace or the nested
 * Builder, which all go back through PyEmit instead of changing fields.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Python.AST
{
    public class PyForIfClause : PyCompound
    {
        /// <summary>
        /// An empty Option means no async marker; this is the only member that MemberValidation
        /// does not check.
        /// </summary>
        public readonly Option<PyAsync> Async;
        public readonly PyKeyword For;
        public readonly PyAtomElem AtomElem;
        public readonly PyKeyword In;
        public readonly PyDisjunction Disjunction;
        /// <summary>
        /// Validation rejects only a null sequence, so an empty sequence passes.
        /// </summary>
        public readonly Sequence<PyDisjunction, PyIfKeyword> Disjunctions;
        public const string NodeName = "ForIfClause";
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key to identify this node type's serializer.
        /// </summary>
        private const long uniqueKey = 637813936077184839L;
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyKeyword @for, PyAtomElem atomElem, PyKeyword @in, PyDisjunction disjunction, Sequence<PyDisjunction, PyIfKeyword> disjunctions)
        {
            string nullArgument = null;
            if (@for == null)
            {
                nullArgument = "For";
            }
            else if (atomElem == null)
            {
                nullArgument = "AtomElem";
            }
            else if (@in == null)
            {
                nullArgument = "In";
            }
            else if (disjunction == null)
            {
                nullArgument = "Disjunction";
            }
            else if (disjunctions == null)
            {
                nullArgument = "Disjunctions";
            }
            if (nullArgument != null)
            {
                throw new System.ArgumentNullException(nullArgument, "PyForIfClause must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The ternary always yields async, because MemberValidation either returns true or throws;
        /// it only forces the check to run before the assigning constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyForIfClause(Option<PyAsync> async, PyKeyword @for, PyAtomElem atomElem, PyKeyword @in, PyDisjunction disjunction, Sequence<PyDisjunction, PyIfKeyword> disjunctions) : this(MemberValidation(@for, atomElem, @in, disjunction, disjunctions) ? async : default, @for, atomElem, @in, disjunction, disjunctions, 0) { }

        /// <summary>
        /// Same validation as above; the location-aware constructor it forwards to passes isError
        /// false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyForIfClause(Option<PyAsync> async, PyKeyword @for, PyAtomElem atomElem, PyKeyword @in, PyDisjunction disjunction, Sequence<PyDisjunction, PyIfKeyword> disjunctions, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@for, atomElem, @in, disjunction, disjunctions) ? async : default, @for, atomElem, @in, disjunction, disjunctions) { }

        /// <summary>
        /// The trailing int only separates this unchecked overload from the validating one;
        /// CreateObject calls it directly, so deserialized nodes skip the null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyForIfClause(Option<PyAsync> async, PyKeyword @for, PyAtomElem atomElem, PyKeyword @in, PyDisjunction disjunction, Sequence<PyDisjunction, PyIfKeyword> disjunctions, int __filler) : base(0)
        {
            Async = async;
            For = @for;
            AtomElem = atomElem;
            In = @in;
            Disjunction = disjunction;
            Disjunctions = disjunctions;
        }
        [ExcludeFromCodeCoverage]
        protected PyForIfClause(ref LocationInfo locationInfo, Option<PyAsync> async, PyKeyword @for, PyAtomElem atomElem, PyKeyword @in, PyDisjunction disjunction, Sequence<PyDisjunction, PyIfKeyword> disjunctions) : base(ref locationInfo, false)
        {
            Async = async;
            For = @for;
            AtomElem = atomElem;
            In = @in;
            Disjunction = disjunction;
            Disjunctions = disjunctions;
        }
        /// <summary>
        /// This constructor and the three after it assign no members, so every field keeps its
        /// default; NodeFactory uses the location and text forms for error nodes, and the
        /// location-only form passes isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyForIfClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal PyForIfClause(Sequence<PlainAtom> text) : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal PyForIfClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected PyForIfClause(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.ForIfClause;
        /// <summary>
        /// Index 0..5 follows the same member order as WriteChildren, and SlotCount must stay 6 to
        /// match; the Option and Sequence members fill the slot themselves, and any other index
        /// throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) => index switch
        {
            0 => Async.Fill(ref slot),
            1 => slot.Fill(For),
            2 => slot.Fill(AtomElem),
            3 => slot.Fill(In),
            4 => slot.Fill(Disjunction),
            5 => Disjunctions.Fill(ref slot),
            _ => throw new System.ArgumentException("Index out of bounds"),
        };
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 6;
        /// <summary>
        /// The factory is created on first access and cached in the static field for later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyForIfClause, PyForIfClause.Builder> Factory => factory ?? (factory = new NodeFactory());
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyForIfClause, PyForIfClause.Builder>
        {
            protected override PyForIfClause CreateErrorNode(ref LocationInfo location) => new PyForIfClause(ref location);

            protected override PyForIfClause CreateErrorNode(Sequence<PlainAtom> text) => new PyForIfClause(text);

            public override PyForIfClause.Builder CreateBuilder(PyForIfClause node) => new Builder(node);
        }

        /// <summary>
        /// Exported as ISerializerDelegate so MEF composition can discover it alongside the other
        /// node serializers.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyForIfClause>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject, because each ctx.Read()
            /// takes the next value in sequence; swapping two writes would make the casts there
            /// fail or pick the wrong member.
            /// </summary>
            protected override void WriteChildren(PyForIfClause node, SerializerContext ctx)
            {
                node.Async.Serialize(ctx);
                ctx.Write(node.For);
                ctx.Write(node.AtomElem);
                ctx.Write(node.In);
                ctx.Write(node.Disjunction);
                node.Disjunctions.Serialize(ctx);
            }
            protected override PyForIfClause CreateObject(SerializerContext ctx)
            {
                // Uses the unchecked __filler constructor, so no null validation runs and no
                // location info is attached.
                PyForIfClause node = new PyForIfClause(Option<PyAsync>.Read(ctx), (PyKeyword)ctx.Read(), (PyAtomElem)ctx.Read(), (PyKeyword)ctx.Read(), (PyDisjunction)ctx.Read(), Sequence<PyDisjunction, PyIfKeyword>.Read(ctx),0);
                return node;
            }
        }

        /// <summary>
        /// For and In are always reused from this node. For async, null keeps the current Async,
        /// true creates a fresh marker via PyEmit.Instance.Async(), and false gives Option.Empty.
        /// Any other null argument keeps the existing member, and TrackCopy then links the result
        /// to this node using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyForIfClause Copy(bool? async = null, PyAtomElem atomElem = null, PyDisjunction disjunction = null, Sequence<PyDisjunction, PyIfKeyword> disjunctions = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var res = PyEmit.Instance.CreateForIfClause(async == null ? Async : async.Value ? (Option<PyAsync>)PyEmit.Instance.Async() : Option.Empty, For, atomElem ?? AtomElem, In, disjunction ?? Disjunction, disjunctions ?? Disjunctions);
            TrackCopy(res, trackerTokenSource);
            return res;
        }
        /// <summary>
        /// Unlike Copy, every member, including For and In, passes through ctx.Apply before PyEmit
        /// rebuilds the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateForIfClause(ctx.Apply(Async), ctx.Apply(For), ctx.Apply(AtomElem), ctx.Apply(In), ctx.Apply(Disjunction), ctx.Apply(Disjunctions));

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyForIfClause>
        {
            /// <summary>
            /// Tri-state like Copy's parameter: null means "leave as is", so an unchanged builder
            /// keeps the origin's Async.
            /// </summary>
            private bool? async;
            private BaseBuilder.Member<PyAtomElem> atomElem;
            private BaseBuilder.Member<PyDisjunction> disjunction;
            private Sequence<PyDisjunction, PyIfKeyword> disjunctions;
            /// <summary>
            /// Created lazily from disjunctions by DisjunctionsBuilder; while it exists, BuildImpl
            /// prefers its result over the stored sequence.
            /// </summary>
            private SequenceBuilder<PyDisjunction, PyIfKeyword> disjunctionsBuilder;

            public Builder(PyForIfClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // When the origin has a marker, async becomes true; otherwise it stays null,
                    // which Copy treats as keeping the origin's empty Async.
                    if (origin.Async.HasValue)
                        async = origin.Async.HasValue;
                    atomElem.Value = origin.AtomElem;
                    disjunction.Value = origin.Disjunction;
                    disjunctions = origin.Disjunctions;
                }
            }

            public override int TypeId => PyConstants.ForIfClause;
            public bool? Async
            {
                get => async;
                set
                {
                    async = value;
                    SetModified();
                }
            }
            public PyAtomElem AtomElem
            {
                get => atomElem.Value;
                // Required member: null is rejected at assignment time, not at build time.
                set => atomElem.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "AtomElem value can't be null."), this);
            }
            public TBuilder GetAtomElemBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyAtomElem
                where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref atomElem);
            public void SetAtomElemBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyAtomElem => atomElem.SetBuilder(builder, this);
            public MemberProxy<PyAtomElem> GetAtomElemSlot() => CreateMemberProxy(this, a => ref a.atomElem);
            public PyDisjunction Disjunction
            {
                get => disjunction.Value;
                set => disjunction.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Disjunction value can't be null."), this);
            }
            public TBuilder GetDisjunctionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyDisjunction
                where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref disjunction);

            public PyDisjunction.Builder GetDisjunctionBuilder() => GetDisjunctionBuilder(PyDisjunction.Factory);
            public void SetDisjunctionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyDisjunction => disjunction.SetBuilder(builder, this);
            public MemberProxy<PyDisjunction> GetDisjunctionSlot() => CreateMemberProxy(this, a => ref a.disjunction);
            public SequenceBuilder<PyDisjunction, PyIfKeyword> DisjunctionsBuilder => disjunctionsBuilder ?? (disjunctionsBuilder = CreateSequenceBuilder(disjunctions));
            public Sequence<PyDisjunction, PyIfKeyword> Disjunctions
            {
                get => disjunctions;
                // Clearing disjunctionsBuilder makes BuildImpl use the newly assigned sequence
                // instead of a builder created from the old one.
                set
                {
                    disjunctions = value;
                    SetModified();
                    disjunctionsBuilder = null;
                }
            }

            /// <summary>
            /// With an Origin, the build goes through Copy, so For and In carry over from the
            /// origin, and a pending sub-builder wins over a stored value. Without an Origin,
            /// PyEmit.Instance.ForIfClause receives the members plus Comments, and an
            /// ArgumentNullException for a missing member is rethrown as
            /// GetMissingMemberException's result.
            /// </summary>
            protected override PyForIfClause BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(async, atomElem.GetValue(), disjunction.Builder?.Build()??disjunction.Value, disjunctionsBuilder?.Build()??disjunctions, CopyTrackerToken);
                try
                {
                    return PyEmit.Instance.ForIfClause(atomElem.GetValue(), async, disjunction.Builder?.Build()??disjunction.Value, disjunctionsBuilder?.Build()??disjunctions, Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
