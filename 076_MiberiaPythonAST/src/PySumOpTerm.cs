namespace Miberia.Python.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;

    /// <summary>
    /// Represents a PySumOpTerm in te PyAST.
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402", Justification = "Generated code.")]
    [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313", Justification = "Generated code.")]
    [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1307", Justification = "Generated code.")]
    public class PySumOpTerm : PySum
    {
        /// <summary>
        /// The node type name.
        /// </summary>
        public const string NodeName = "SumOpTerm";

        private const long uniqueKey = 637811221715828968L;

        private static NodeFactory factory;

        /// <summary>
        /// The Operator member.
        /// </summary>
        public readonly PySumOperator Operator;

        /// <summary>
        /// The Sum member.
        /// </summary>
        public readonly PySum Sum;

        [ExcludeFromCodeCoverage]
        internal PySumOpTerm(PyTerm term, PySumOperator @operator, PySum sum)
            : this(MemberValidation(term, @operator, sum) ? term : null, @operator, sum, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyTerm term, PySumOperator @operator, PySum sum)
        {
            string memberName = term == null ? "Term" : @operator == null ? "Operator" : sum == null ? "Sum" : null;

            if (memberName != null)
            {
                throw new System.ArgumentNullException(memberName, "PySumOpTerm must not contain null members.");
            }

            return true;
        }

        [ExcludeFromCodeCoverage]
        protected PySumOpTerm(PyTerm term, PySumOperator @operator, PySum sum, int __filler)
            : base(term, 0)
        {
            this.Operator = @operator;
            this.Sum = sum;
        }

        [ExcludeFromCodeCoverage]
        internal PySumOpTerm(PyTerm term, PySumOperator @operator, PySum sum, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(term, @operator, sum) ? term : null, @operator, sum)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PySumOpTerm(ref LocationInfo locationInfo, PyTerm term, PySumOperator @operator, PySum sum)
            : base(ref locationInfo, term)
        {
            this.Operator = @operator;
            this.Sum = sum;
        }

        [ExcludeFromCodeCoverage]
        protected PySumOpTerm(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PySumOpTerm(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PySumOpTerm(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PySumOpTerm(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PyConstants.SumOpTerm; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Term);
                case 1:
                    return slot.Fill(this.Operator);
                case 2:
                    return slot.Fill(this.Sum);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        /// <summary>
        /// A factory object that creates a node of this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PySumOpTerm, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        protected override PySum CopySum(
            PyTerm term,
            ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(
                term: term,
                trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// Creates a copy of this instance with the specified members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PySumOpTerm Copy(
            PyTerm term = null,
            SumOperator? @operator = null,
            PySum sum = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PySumOpTerm copy = PyEmit.Instance.CreateSumOpTerm(
                term ?? this.Term,
                // N.B. the location info is preserved if the copy was not modified.
                !@operator.HasValue ? this.Operator : PyEmit.Instance.SumOperator(@operator.Value),
                sum ?? this.Sum);

            this.TrackCopy(copy, trackerTokenSource);

            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateSumOpTerm(
                ctx.Apply(this.Term),
                ctx.Apply(this.Operator),
                ctx.Apply(this.Sum));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PySumOpTerm, Builder>
        {
            protected override PySumOpTerm CreateErrorNode(ref LocationInfo location)
            {
                return new PySumOpTerm(ref location);
            }

            protected override PySumOpTerm CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PySumOpTerm(text);
            }

            public override Builder CreateBuilder(PySumOpTerm node)
            {
                return new Builder(node);
            }
        }

#if !SILVERLIGHT && !WINDOWS_PHONE && !WINDOWS_STORE && !WINDOWS_PHONE_APP

        /// <summary>
        /// Provides serialization services for the PySumOpTerm type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PySumOpTerm>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(PySumOpTerm node, SerializerContext ctx)
            {
                ctx.Write<PyTerm>(node.Term);
                ctx.Write<PySumOperator>(node.Operator);
                ctx.Write<PySum>(node.Sum);
            }

            protected override PySumOpTerm CreateObject(SerializerContext ctx)
            {
                return new PySumOpTerm((PyTerm)ctx.Read(), (PySumOperator)ctx.Read(), (PySum)ctx.Read(), 0);
            }
        }

#endif

        /// <summary>
        /// Provides the building API for the PySumOpTerm type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PySumOpTerm>
        {
            private Member<PyTerm> term;
            private SumOperator @operator;
            private Member<PySum> sum;

            public Builder(PySumOpTerm origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.term.Value = origin.Term;
                    if (origin.Operator != null)
                        this.@operator = (SumOperator)origin.Operator.Kind;
                    this.sum.Value = origin.Sum;
                }
            }

            /// <summary>
            /// Gets the type of the node this builder builds.
            /// </summary>
            public override int TypeId
            {
                get { return PyConstants.SumOpTerm; }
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
                return CreateMemberProxy<PySumOpTerm.Builder, PyTerm>(
                    this, m => ref m.term);
            }

            /// <summary>
            /// Gets or sets the Operator member.
            /// </summary>
            public SumOperator Operator
            {
                get { return this.@operator; }
                set
                {
                    // Validate not null for reference types.
                    if (this.Origin != null && value == null)
                    {
                        throw new ArgumentNullException(nameof(value), $"{nameof(Operator)} value can't be null.");
                    }

                    this.@operator = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// Gets or sets the Sum member.
            /// </summary>
            public PySum Sum
            {
                get { return this.sum.Value; }
                set { this.sum.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Sum)} value can't be null."), this); }
            }

            /// <summary>
            /// The Sum as a factory-created builder.
            /// </summary>
            /// <typeparam name="TNode">The type of node this builder will build.</typeparam>
            /// <typeparam name="TBuilder">The type of builder.</typeparam>
            /// <param name="factory">The factory that will be used to create the builder.</param>
            /// <returns>The builder instance.</returns>
            public TBuilder GetSumBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PySum
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<PySum, TNode, TBuilder>(factory, ref this.sum);
            }

            /// <summary>
            /// Sets the member value as a builder.
            /// </summary>
            /// <param name="builder">The builder that will be used to create the Sum value.</param>
            public void SetSumBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PySum
            {
                this.sum.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the Sum slot.
            /// </summary>
            /// <returns>A <see cref="MemberProxy{T}" /> instance.</returns>
            public MemberProxy<PySum> GetSumSlot()
            {
                return CreateMemberProxy<PySumOpTerm.Builder, PySum>(
                    this, m => ref m.sum);
            }

            protected override PySumOpTerm BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        term: this.term.GetValue(),
                        @operator: this.Origin.Operator != null && this.@operator == (SumOperator)this.Origin.Operator.Kind ? null : this.@operator,
                        sum: this.sum.GetValue(),
                        trackerTokenSource: this.CopyTrackerToken);
                }

                try
                {
                    return PyEmit.Instance.SumOpTerm(
                        term: this.term.GetValue(),
                        @operator: this.@operator,
                        sum: this.sum.GetValue(),
                        comments: this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
