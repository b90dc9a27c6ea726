namespace Miberia.Python.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Represents a PySumTerm in te PyAST.
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402", Justification = "Generated code.")]
    [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313", Justification = "Generated code.")]
    [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1307", Justification = "Generated code.")]
    public class PySumTerm : PySum
    {
        /// <summary>
        /// The node type name.
        /// </summary>
        public const string NodeName = "SumTerm";

        private const long uniqueKey = 637811221715838964L;

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        internal PySumTerm(PyTerm term)
            : this(MemberValidation(term) ? term : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyTerm term)
        {
            string memberName = term == null ? "Term" : null;

            if (memberName != null)
            {
                throw new System.ArgumentNullException(memberName, "PySumTerm must not contain null members.");
            }

            return true;
        }

        [ExcludeFromCodeCoverage]
        protected PySumTerm(PyTerm term, int __filler)
            : base(term, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        internal PySumTerm(PyTerm term, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(term) ? term : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PySumTerm(ref LocationInfo locationInfo, PyTerm term)
            : base(ref locationInfo, term)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PySumTerm(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PySumTerm(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PySumTerm(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PySumTerm(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PyConstants.SumTerm; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Term);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        /// <summary>
        /// A factory object that creates a node of this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PySumTerm, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        protected override PySum CopySum(
            PyTerm term,
            ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(term, trackerTokenSource);
        }

        /// <summary>
        /// Creates a copy of this instance with the specified members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PySumTerm Copy(PyTerm term = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PySumTerm copy = PyEmit.Instance.CreateSumTerm(term ?? this.Term);

            this.TrackCopy(copy, trackerTokenSource);

            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateSumTerm(
                ctx.Apply(this.Term));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PySumTerm, Builder>
        {
            protected override PySumTerm CreateErrorNode(ref LocationInfo location)
            {
                return new PySumTerm(ref location);
            }

            protected override PySumTerm CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PySumTerm(text);
            }

            public override Builder CreateBuilder(PySumTerm node)
            {
                return new Builder(node);
            }
        }

#if !SILVERLIGHT && !WINDOWS_PHONE && !WINDOWS_STORE && !WINDOWS_PHONE_APP

        /// <summary>
        /// Provides serialization services for the PySumTerm type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PySumTerm>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(PySumTerm node, SerializerContext ctx)
            {
                ctx.Write<PyTerm>(node.Term);
            }

            protected override PySumTerm CreateObject(SerializerContext ctx)
            {
                return new PySumTerm((PyTerm)ctx.Read(), 0);
            }
        }

#endif

        /// <summary>
        /// Provides the building API for the PySumTerm type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PySumTerm>
        {
            private Member<PyTerm> term;

            public Builder(PySumTerm origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.term.Value = origin.Term;
                }
            }

            /// <summary>
            /// Gets the type of the node this builder builds.
            /// </summary>
            public override int TypeId
            {
                get { return PyConstants.SumTerm; }
            }

            /// <summary>
            /// Gets or sets the Term member.
            /// </summary>
            public PyTerm Term
            {
                get { return this.term.Value; }
                set { this.term.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Term)} value can't be null."), this); }
            }

            /// <summary>
            /// The Term as a factory-created builder.
            /// </summary>
            /// <typeparam name="TNode">The type of node this builder will build.</typeparam>
            /// <typeparam name="TBuilder">The type of builder.</typeparam>
            /// <param name="factory">The factory that will be used to create the builder.</param>
            /// <returns>The builder instance.</returns>
            public TBuilder GetTermBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyTerm
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<PyTerm, TNode, TBuilder>(factory, ref this.term);
            }

            /// <summary>
            /// Sets the member value as a builder.
            /// </summary>
            /// <param name="builder">The builder that will be used to create the Term value.</param>
            public void SetTermBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyTerm
            {
                this.term.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the Term slot.
            /// </summary>
            /// <returns>A <see cref="MemberProxy{T}" /> instance.</returns>
            public MemberProxy<PyTerm> GetTermSlot()
            {
                return CreateMemberProxy<PySumTerm.Builder, PyTerm>(
                    this, m => ref m.term);
            }

            protected override PySumTerm BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        term: this.term.GetValue(),
                        trackerTokenSource: this.CopyTrackerToken);
                }

                try
                {
                    return PyEmit.Instance.SumTerm(
                        term: this.term.GetValue());
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
