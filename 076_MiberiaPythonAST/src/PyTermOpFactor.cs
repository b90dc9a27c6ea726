using System;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Python.AST
{
    // PyTermOpFactor
    // 0 Factor
    // 1 Operator
    // 2 Term
    public partial class PyTermOpFactor : PyTerm
    {
        // operator property
        public readonly PyTermOperator Operator;
        // term property
        public readonly PyTerm Term;

        /// <summary>
        /// The NodeName string for PyTermOpFactor type nodes.
        /// </summary>
        public const string NodeName = "TermOpFactor";

        /// <summary>
        /// The factory that creates reified nodes of type PyTermOpFactor.
        /// </summary>
        static Factory<PyTermOpFactor, PyTermOpFactor.Builder> factory;

        /// <summary>
        /// The unique key of PyTermOpFactor used by the serialization infrastructure.
        /// </summary>
        internal const long uniqueKey = 637811221715858975;

        /// <summary>
        /// Initializes an instance of PyTermOpFactor
        /// </summary>
        /// <param name='Factor'>
        /// Non-null instantiated PyFactorInstance.
        /// </param>
        /// <param name='Operator'>
        /// Non-null instantiated PyTermOperatorInstance.
        /// </param>
        /// <param name='Term'>
        /// Non-null instantiated PyTermInstance.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyTermOpFactor(PyFactor factor, PyTermOperator @operator, PyTerm term)
            : this(MemberValidation(factor, @operator, term) ? factor : null, @operator, term, 0)
        {
        }

        /// <summary>
        /// Validates that all members are not null or empty.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(PyFactor factor, PyTermOperator @operator, PyTerm term)
        {
            // Members are checked in slot order, and only the first null one is named. A null term
            // is reported under PyTerm.NodeName, not under a literal member name.
            string nullMemberName = factor == null ? "Factor" : @operator == null ? "Operator" : term == null ? PyTerm.NodeName : null;
            if(nullMemberName != null) throw new ArgumentNullException(nullMemberName, "PyTermOpFactor must not contain null members.");
            // Returns true so the validation can run inside the constructor initializer.
            return true;
        }

        /// <summary>
        /// Non-validating constructor used by deserialization; the int parameter only disambiguates
        /// the signature.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyTermOpFactor(PyFactor factor, PyTermOperator @operator, PyTerm term, int __filler)
            : base(factor, 0)
        {
            // Factor is stored by the PyTerm base; Operator and Term are held here as readonly
            // fields.
            this.Operator = @operator;
            this.Term = term;
        }

        /// <summary>
        /// Initializes an instance of PyTermOpFactor
        /// </summary>
        /// <param name='locationInfo'>
        /// Non-null location information for the node.
        /// </param>
        /// <param name='Factor'>
        /// Non-null instantiated PyFactorInstance.
        /// </param>
        /// <param name='Operator'>
        /// Non-null instantiated PyTermOperatorInstance.
        /// </param>
        /// <param name='Term'>
        /// Non-null instantiated PyTermInstance.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyTermOpFactor(PyFactor factor, PyTermOperator @operator, PyTerm term, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(factor, @operator, term) ? factor : null, @operator, term)
        {
        }

        /// <summary>
        /// The reordered parameters keep this signature distinct from the validating internal
        /// overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyTermOpFactor(ref LocationInfo locationInfo, PyFactor factor, PyTermOperator @operator, PyTerm term)
            : base(ref locationInfo, factor)
        {
            this.Operator = @operator;
            this.Term = term;
        }

        /// <summary>
        /// Paritially initializes an instance of PyTermOpFactor as an error node
        /// </summary>
        /// <param name='locationInfo'>
        /// Non-null location information for the node.
        /// </param>
        /// <param name='isError'>
        /// must have a true value
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyTermOpFactor(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Initializes a virtual instance of PyTermOpFactor
        /// </summary>
        /// <param name='text'>
        /// Text that the node represents
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal protected PyTermOpFactor(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Paritially initializes an instance of PyTermOpFactor as an error node
        /// </summary>
        /// <param name='locationInfo'>
        /// Non-null location information for the node.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal protected PyTermOpFactor(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Initializes a virtual instance of PyTermOpFactor
        /// </summary>
        /// <param name='leafNode'>
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyTermOpFactor(PlainAtom node) 
            : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PyConstants.TermOpFactor;
            }
        }

        /// <summary>
        /// Slot order is Factor 0, Operator 1, Term 2; this must match SlotCount and the
        /// serializer's child order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return slot.Fill(Factor);
                case 1:
                    return slot.Fill(this.Operator);
                case 2:
                    return slot.Fill(Term);
                default: throw new ArgumentException("Index out of bounds");
            }
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must stay equal to the number of cases handled in GetSlot.
                return 3;
            }
        }
        // Factory

        /// <summary>
        /// Gets the factory singleton which provides methods to create or modify PyTermOpFactor instances using inheritance patterns.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<PyTermOpFactor, PyTermOpFactor.Builder> Factory
        {
            get
            {
                // Lazy creation with no locking; concurrent first calls may create more than one
                // factory.
                if(factory == null) factory = new NodeFactory();
                return factory;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override PyTerm CopyTerm(PyFactor factor, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            // Only the factor changes when called through PyTerm; the null operator and term keep
            // the current values.
            return this.Copy(factor, null, null, trackerTokenSource);
        }

        /// <summary>
        /// The operator is taken as a TermOperator enum value, not a node, so null means "keep
        /// this.Operator".
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyTermOpFactor Copy(PyFactor factor = null, TermOperator? @operator = null, PyTerm term = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A new operator node is emitted with default comments, so a replaced operator loses
            // the comments of the old one.
            var copy = PyEmit.Instance.CreateTermOpFactor(
                factor ?? Factor,
                @operator.HasValue ? PyEmit.Instance.TermOperator(@operator.Value, default(Comments)) : this.Operator,
                term ?? Term);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // All three children pass through the replacer before the node is rebuilt.
            return PyEmit.Instance.CreateTermOpFactor(
                ctx.Apply<PyFactor>(Factor),
                ctx.Apply<PyTermOperator>(this.Operator),
                ctx.Apply<PyTerm>(Term));
        }

        /// <summary>
        /// Node factory associated with PyTermOpFactor
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PyTermOpFactor, Builder>
        {

            /// <summary>
            /// Create an empty node with error flag set at the specified location.
            /// </summary>
            /// <param name="location">The location to use for the empty node.</param>
            protected override PyTermOpFactor CreateErrorNode(ref LocationInfo location)
            {
                return new PyTermOpFactor(ref location);
            }

            /// <summary>
            /// Create an error node using the specified text.
            /// </summary>
            protected override PyTermOpFactor CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyTermOpFactor(text);
            }
            
            /// <summary>
            /// Factory method for a new builder that inherits an instance of PyTermOpFactor instance.
            /// </summary>
            /// <param name="origin">The origin instance of PyTermOpFactor.</param>
            /// <returns>A builder that inherits the origin node.</returns>
            public override PyTermOpFactor.Builder CreateBuilder(PyTermOpFactor node)
            {
                return new Builder(node);
            }
        }


        // Serializer
        /// <summary>
        /// Serialization delegate for instances of PyTermOpFactor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyTermOpFactor>
        {

            /// <summary>
            /// Gets the unique key of PyTermOpFactor used by the serialization infrastructure.
            /// </summary>
            public override long Key
            {
                get
                {
                    return PyTermOpFactor.uniqueKey;
                }
            }

            /// <summary>
            /// Write children of node PyTermOpFactor using the specified context.
            /// </summary>
            /// <param name='node'>
            /// The node to serialize.
            /// </param>
            /// <param name='ctx'>
            /// The serialization context.
            /// </param>
            protected override void WriteChildren(PyTermOpFactor node, SerializerContext ctx)
            {
                // The write order Factor, Operator, Term must match the three reads in
                // CreateObject.
                ctx.Write<PyFactor>(node.Factor);
                ctx.Write<PyTermOperator>(node.Operator);
                ctx.Write<PyTerm>(node.Term);
            }

            /// <summary>
            /// Create a partially initialized instance of PyTermOpFactor using the specified context.
            /// </summary>
            /// <param name='ctx'>
            /// The deserialization context.
            /// </param>
            protected override PyTermOpFactor CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three reads happen in stream order;
                // this constructor skips null validation.
                var obj = new PyTermOpFactor((PyFactor)ctx.Read(), (PyTermOperator)ctx.Read(), (PyTerm)ctx.Read(), 0);
                return obj;
            }
        }


        // Builder
        /// <summary>
        /// The builder of PyTermOpFactor  instances.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyTermOpFactor>
        {
            /// <summary>
            /// Create a new node builder, populate it with member values of the origin if present. Arrange to make a copy when the node is built.
            /// </summary>
            /// <param name="origin">The origin node or null, if a new instance is requested.</param>
            public Builder(PyTermOpFactor origin = null) : base(origin)
            {
                if(origin != null)
                {
                    factor.Value = origin.Factor;
                    // The builder keeps only the operator kind as an enum, so the origin operator
                    // node's comments are not carried over to the result.
                    @operator = (TermOperator)origin.Operator.Kind;
                    term.Value = origin.Term;
                }
            }
            public override int TypeId { get
            {
                return PyConstants.TermOpFactor;
            } }
            public PyFactor Factor
            {
                get
                {
                    return factor.Value;
                }
                set
                {
                    factor.SetValue(value ?? throw new ArgumentNullException("value", "Factor value can't be null."), this);
                }
            }
            Member<PyFactor> factor;

            public TBuilder GetFactorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyFactor where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<PyFactor, TNode, TBuilder>(factory, ref factor);
            }
            public void SetFactorBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyFactor
            {
                factor.SetBuilder(builder, this);
            }

            public MemberProxy<PyFactor> GetFactorSlot()
            {
                 return CreateMemberProxy<PyTermOpFactor.Builder, PyFactor>(this, builder => ref builder.factor);
            }
            public TermOperator Operator
            {
                get
                {
                    return @operator;
                }
                set
                {
                    @operator = value;
                    // The operator is a plain enum field, not a Member, so the change has to be
                    // marked modified by hand.
                    this.SetModified();
                }
            }
            TermOperator @operator;
            public PyTerm Term
            {
                get
                {
                    return term.Value;
                }
                set
                {
                    term.SetValue(value ?? throw new ArgumentNullException("value", "Term value can't be null."), this);
                }
            }
            Member<PyTerm> term;

            public TBuilder GetTermBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyTerm where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<PyTerm, TNode, TBuilder>(factory, ref term);
            }
            public void SetTermBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyTerm
            {
                term.SetBuilder(builder, this);
            }

            public MemberProxy<PyTerm> GetTermSlot()
            {
                 return CreateMemberProxy<PyTermOpFactor.Builder, PyTerm>(this, builder => ref builder.term);
            }
            /// <summary>
            /// With an origin, the result is copied with the current members; the operator is
            /// always rebuilt as a new node with default comments.
            /// </summary>
            protected override PyTermOpFactor BuildImpl()
            {
                if(this.Origin != null) return this.Origin.Copy(
                        factor.GetValue(), 
                        @operator, 
                        term.GetValue(), 
                        this.CopyTrackerToken);

                try
                {
                    // A new node gets this builder's Comments; the origin path does not pass them
                    // on.
                    return PyEmit.Instance.TermOpFactor(
                        factor.GetValue(), 
                        @operator, 
                        term.GetValue(), 
                        this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Reports the missing member as a builder error instead of a bare null
                    // argument.
                    throw GetMissingMemberException(e);
                }
            }
        }
    } // end of class PyTermOpFactor
}
