using System;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Python.AST
{
    // PyTermFactor
    // 0 Factor
    public partial class PyTermFactor : PyTerm
    {

        /// <summary>
        /// The NodeName string for PyTermFactor type nodes.
        /// </summary>
        public const string NodeName = "TermFactor";

        /// <summary>
        /// The factory that creates reified nodes of type PyTermFactor.
        /// </summary>
        static Factory<PyTermFactor, PyTermFactor.Builder> factory;

        /// <summary>
        /// The unique key of PyTermFactor used by the serialization infrastructure.
        /// </summary>
        internal const long uniqueKey = 637811221715848951;

        /// <summary>
        /// Initializes an instance of PyTermFactor
        /// </summary>
        /// <param name='Factor'>
        /// Non-null instantiated PyFactorInstance.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyTermFactor(PyFactor factor)
            : this(MemberValidation(factor) ? factor : null, 0)
        {
        }

        /// <summary>
        /// Validates that all members are not null or empty.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(PyFactor factor)
        {
            // Only one member is checked, so the name passed to ArgumentNullException is always
            // "Factor" when it throws.
            string nullMemberName = factor == null ? "Factor" : null;
            if(nullMemberName != null) throw new ArgumentNullException(nullMemberName, "PyTermFactor must not contain null members.");
            // Returning true lets the public constructor call this inside its chained initializer,
            // so validation runs before the base constructor sees the factor.
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this signature from the validating one; it skips
        /// the null check, so the deserializer and other trusted paths use it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyTermFactor(PyFactor factor, int __filler)
            : base(factor, 0)
        {
        }

        /// <summary>
        /// Initializes an instance of PyTermFactor
        /// </summary>
        /// <param name='locationInfo'>
        /// Non-null location information for the node.
        /// </param>
        /// <param name='Factor'>
        /// Non-null instantiated PyFactorInstance.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyTermFactor(PyFactor factor, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(factor) ? factor : null)
        {
        }

        /// <summary>
        /// Parameter order is swapped against the internal overload so the two signatures differ;
        /// this one skips validation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyTermFactor(ref LocationInfo locationInfo, PyFactor factor)
            : base(ref locationInfo, factor)
        {
        }

        /// <summary>
        /// Paritially initializes an instance of PyTermFactor as an error node
        /// </summary>
        /// <param name='locationInfo'>
        /// Non-null location information for the node.
        /// </param>
        /// <param name='isError'>
        /// must have a true value
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyTermFactor(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Initializes a virtual instance of PyTermFactor
        /// </summary>
        /// <param name='text'>
        /// Text that the node represents
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal protected PyTermFactor(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Paritially initializes an instance of PyTermFactor as an error node
        /// </summary>
        /// <param name='locationInfo'>
        /// Non-null location information for the node.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal protected PyTermFactor(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Initializes a virtual instance of PyTermFactor
        /// </summary>
        /// <param name='leafNode'>
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyTermFactor(PlainAtom node) 
            : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Must match the TypeId reported by the Builder, since both return
            // PyConstants.TermFactor.
            get
            {
                return PyConstants.TermFactor;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the only valid index; it must stay consistent with SlotCount returning 1.
            if(index == 0) return slot.Fill(Factor);
            else throw new ArgumentException("Index out of bounds");
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Changing this count requires changing GetSlot and the serializer's child order
                // to match.
                return 1;
            }
        }
        // Factory

        /// <summary>
        /// Gets the factory singleton which provides methods to create or modify PyTermFactor instances using inheritance patterns.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<PyTermFactor, PyTermFactor.Builder> Factory
        {
            get
            {
                // Lazy creation without a lock; two threads racing here can each build a
                // NodeFactory, and the last assignment wins.
                if(factory == null) factory = new NodeFactory();
                return factory;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override PyTerm CopyTerm(PyFactor factor, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            // Called through the PyTerm base when only the factor changes; a null factor keeps the
            // current one.
            return this.Copy(factor, trackerTokenSource);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyTermFactor Copy(PyFactor factor = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means "keep the existing Factor", so Copy() with no arguments yields
            // an equal node with a new identity.
            var copy = PyEmit.Instance.CreateTermFactor(factor ?? Factor);
            // Records the copy against the original so that trackers passed in can map old nodes
            // to new ones.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each child goes through the replacer context before the node is rebuilt, so
            // replacements deeper in the tree are picked up.
            return PyEmit.Instance.CreateTermFactor(ctx.Apply<PyFactor>(Factor));
        }

        /// <summary>
        /// Node factory associated with PyTermFactor
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PyTermFactor, Builder>
        {

            /// <summary>
            /// Create an empty node with error flag set at the specified location.
            /// </summary>
            /// <param name="location">The location to use for the empty node.</param>
            protected override PyTermFactor CreateErrorNode(ref LocationInfo location)
            {
                // Produces an error node that has a location but no children.
                return new PyTermFactor(ref location);
            }

            /// <summary>
            /// Create an error node using the specified text.
            /// </summary>
            protected override PyTermFactor CreateErrorNode(Sequence<PlainAtom> text)
            {
                // Produces an error node that holds the raw text.
                return new PyTermFactor(text);
            }
            
            /// <summary>
            /// Factory method for a new builder that inherits an instance of PyTermFactor instance.
            /// </summary>
            /// <param name="origin">The origin instance of PyTermFactor.</param>
            /// <returns>A builder that inherits the origin node.</returns>
            public override PyTermFactor.Builder CreateBuilder(PyTermFactor node)
            {
                return new Builder(node);
            }
        }


        // Serializer
        /// <summary>
        /// Serialization delegate for instances of PyTermFactor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyTermFactor>
        {

            /// <summary>
            /// Gets the unique key of PyTermFactor used by the serialization infrastructure.
            /// </summary>
            public override long Key
            {
                get
                {
                    return PyTermFactor.uniqueKey;
                }
            }

            /// <summary>
            /// Write children of node PyTermFactor using the specified context.
            /// </summary>
            /// <param name='node'>
            /// The node to serialize.
            /// </param>
            /// <param name='ctx'>
            /// The serialization context.
            /// </param>
            protected override void WriteChildren(PyTermFactor node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject.
                ctx.Write<PyFactor>(node.Factor);
            }

            /// <summary>
            /// Create a partially initialized instance of PyTermFactor using the specified context.
            /// </summary>
            /// <param name='ctx'>
            /// The deserialization context.
            /// </param>
            protected override PyTermFactor CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, so a null read from the stream is not
                // rejected here.
                var obj = new PyTermFactor((PyFactor)ctx.Read(), 0);
                return obj;
            }
        }


        // Builder
        /// <summary>
        /// The builder of PyTermFactor  instances.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyTermFactor>
        {
            /// <summary>
            /// Create a new node builder, populate it with member values of the origin if present. Arrange to make a copy when the node is built.
            /// </summary>
            /// <param name="origin">The origin node or null, if a new instance is requested.</param>
            public Builder(PyTermFactor origin = null) : base(origin)
            {
                if(origin != null)
                {
                    // Prefills from the origin so that BuildImpl can copy it with only the changed
                    // members.
                    factor.Value = origin.Factor;
                }
            }
            public override int TypeId { get
            {
                return PyConstants.TermFactor;
            } }
            public PyFactor Factor
            {
                get
                {
                    return factor.Value;
                }
                set
                {
                    // Null is rejected at set time, so a missing factor surfaces here and not at
                    // build time.
                    factor.SetValue(value ?? throw new ArgumentNullException("value", "Factor value can't be null."), this);
                }
            }
            Member<PyFactor> factor;

            public TBuilder GetFactorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyFactor where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a nested builder for the factor slot, created through the given factory.
                return GetBuilder<PyFactor, TNode, TBuilder>(factory, ref factor);
            }
            public void SetFactorBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyFactor
            {
                factor.SetBuilder(builder, this);
            }

            public MemberProxy<PyFactor> GetFactorSlot()
            {
                 // The proxy gets at the member field by ref, so edits made through it land in
                 // this builder.
                 return CreateMemberProxy<PyTermFactor.Builder, PyFactor>(this, builder => ref builder.factor);
            }

            protected override PyTermFactor BuildImpl()
            {
                // With an origin the result is a copy that keeps copy tracking; with no origin it
                // is built fresh.
                if(this.Origin != null) return this.Origin.Copy(
                        factor.GetValue(), this.CopyTrackerToken);

                try
                {
                    return PyEmit.Instance.TermFactor(
                        factor.GetValue());
                }
                catch (ArgumentNullException e)
                {
                    // Turns a null-member failure from the emitter into the builder's
                    // missing-member error.
                    throw GetMissingMemberException(e);
                }
            }
        }
    } // end of class PyTermFactor
}
