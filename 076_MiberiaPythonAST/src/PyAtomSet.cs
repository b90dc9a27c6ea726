using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
    /// <summary>
    /// Represents an <see cref="PyAtomElem">PyAtomElem</see> node of type <see cref="PyAtomSet">PyAtomSet</see>.
    /// </summary>
    public class PyAtomSet : PyAtomElem 
    {
        /// <summary>
        /// The only child of this node; the validating constructors reject null, but the
        /// deserializing and error-node constructors can leave it null.
        /// </summary>
        public readonly PySet Set;
        /// <summary>
        /// Gets name of this node(<c>&quot;AtomSet&quot;</c>).
        /// </summary>
        /// 
        public const string NodeName = "AtomSet";

        /// <summary>
        /// Created lazily on first read of Factory; the check-then-assign there takes no lock, so
        /// concurrent first reads can build more than one NodeFactory.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// This key uniquely identifies this AST node kind. Its purpose is to ensure that the Deserializer object can
        /// correctly recover the node type.
        /// </summary>
        private const long uniqueKey = 637819019212097663L;
        /// <summary>
        /// Initializes a new instance of  <see cref="PyAtomSet">PyAtomSet</see> that represents <c>&quot;AtomSet&quot;</c> node.
        /// </summary>
        /// 
        [ExcludeFromCodeCoverage]
        internal PyAtomSet(PySet set)
            
            : this(MemberValidation(set) ? set : default, 0)
        {
        }

        /// <summary>
        /// Runs inside the constructor initializer, so a null child throws before the base
        /// constructor or any field assignment runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PySet set)
        {
            // With a single child, the only name this can ever report is Set.
            string nullMember = null;
            if (set == null)
            nullMember = nameof(Set);
            // The parameter name given to the exception is the public field name "Set", not the
            // constructor parameter name.
            if (nullMember != null)
            throw new ArgumentNullException(nullMember, "PyAtomSet must not contain null members.");

            // The true result exists only so the call can sit in a conditional expression in a
            // constructor initializer.
            return true;
        }

        /// <summary>
        /// Do not use. Nullifies unused constructor parameters for proper overload resolution.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyAtomSet(PySet set, int __filler)
        
            : base(0)
        {
            // Stores the child as given, with no null check; both the serializer and the
            // validating constructor reach this constructor.
            Set = set;
        }

        /// <summary>
        /// Initializes a new instance of  <see cref="PyAtomSet">PyAtomSet</see> that represents <c>&quot;AtomSet&quot;</c> node.
        /// </summary>
        /// 

        [ExcludeFromCodeCoverage]
        internal PyAtomSet(PySet set, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(set) ? set : null)
        {

        }
            /// <summary>
            /// Initializes a new instance of  <see cref="PyAtomSet">PyAtomSet</see> that represents the node <c>&quot;AtomSet&quot;</c>
            /// with the specified source location service, which will determine the range of the specified set input string corresponding to this element.
            /// </summary>
            /// <param name="locationInfo">
            /// The location information service that will determine the range of the specified set input string corresponding to this element.
            /// </param>
            /// <param name="set">
            /// input string that will be checked for this element with a specific location.
            /// </param>
        [ExcludeFromCodeCoverage]
        protected PyAtomSet(ref LocationInfo locationInfo, PySet set)
            : base(ref locationInfo, false)
        {
            // Reached from the location-aware constructor after validation, with isError passed as
            // false to the base.
            Set = set;
        }
        /// <summary>
        /// Constructs a new INSTANCE.
        /// </summary>
        /// <returns>freshly built instance</returns>
        /// <param name="locationInfo">
        /// The location information service that will determine the range of the specified set input string corresponding to this element.
        /// </param>
        /// <param name="isError">
        /// input string that will be checked for this element if is a valid element or not
        /// </param>
        [ExcludeFromCodeCoverage]
        protected PyAtomSet(ref LocationInfo locationInfo, bool isError)
               : base(ref locationInfo, isError) { }

        /// <summary>
        /// ExcludeFromCodeCoverage
        /// </summary>
        /// <param name="text"></param>
        [ExcludeFromCodeCoverage]
        protected internal PyAtomSet(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Syntax error semantic constructor
        /// </summary>
        /// <param name="locationInfo">
        /// The location information service that will determine the range of the specified input string of the current element.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected internal PyAtomSet(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }
        /// <summary>
        /// Initializes a new instance of <see cref="PyAtomSet">PyAtomSet</see> that represents the builder <c>&quot;AtomSet&quot;</c>
        /// with element views injection for subsequent iterations.
        /// </summary>
        /// <param name="node">
        /// Receive an element of type <see cref="PlainAtom">PlainAtom</see>.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected PyAtomSet(PlainAtom node) : base(node) { }

        /// <summary>
        /// Gets a value representing the type of this AST node in the grammar.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.AtomSet; } }
        /// <summary>
        /// Retrieves the <see cref="PyAtomElem">PyAtomElem</see> child at the specified index in this node.
        /// </summary>
        /// <param name="index">
        /// A zero-based integer that specifies the position of the <see cref="PyAtomElem">PyAtomElem</see> node to be retrieved. 
        /// </param>
        /// <param name="slot">
        /// Brings the <see cref="PyAtomElem">PyAtomElem</see> object at the specified index in its <see cref="Slot">Slot</see> representation.
        /// </param>
        /// <returns>The number of created <see cref="PyAtomElem">PyAtomElem</see> objects. Zero if current node can't be decomposed.</returns>
        /// <exception cref="System.ArgumentException">If index parameter is out of bounds.</exception>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {

            // SlotCount is 1, so index 0 is the only valid slot; any other index throws.
            if (index == 0)
                return slot.Fill(Set);
            else
                throw new ArgumentException("Index out of bounds");
        }
        /// <summary>
        /// Gets <see cref="PyAtomElem">PyAtomElem</see> direct decendant count
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        /// <summary>
        ///  Represents a static object capable of creating <see cref="AstNode">AstNode</see> instances of type <see cref="PyAtomSet">PyAtomSet</see>.
        /// </summary>  
        /// 
        [ExcludeFromCodeCoverage]
        public static Factory<PyAtomSet, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        /// <summary>
        /// Creates a deep copy of this <see cref="PyAtomSet">PyAtomSet</see>  object.
        /// </summary>
        /// <returns>
        /// A cloned <see cref="PyAtomSet">PyAtomSet</see>  object.
        /// </returns>
        /// <param name="starNamedExprs">
        /// The starNamedExprs parameter receive instance of type <see cref="PyStarNamedExprs">PyStarNamedExprs</see>. 
        /// Substitute this element for a transmited parameter
        /// </param>
        /// <param name="trackerTokenSource">
        /// Provides a way to replace elements, add elements or eliminate unnecessary elements during copy model.
        /// See <see cref="CopyTrackerTokenSource">CopyTrackerTokenSource</see> class for more details
        /// </param>
        [ExcludeFromCodeCoverage]
        public PyAtomSet Copy(PyStarNamedExprs starNamedExprs = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {

            // Copies the child first, passing on the optional substitute, then wraps it in a new
            // node and records the copy with the tracker.
            var result = PyEmit.Instance.CreateAtomSet(
                Set.Copy(starNamedExprs, trackerTokenSource)); TrackCopy(result, trackerTokenSource); return result;
        }
        /// <summary>
        /// Represents the method to create a shallow copy of this node.
        /// </summary>
        /// <param name="ctx">
        /// A <see cref = "ReplacerContext">replacer context</see> object.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => PyEmit.Instance.CreateAtomSet(ctx.Apply(Set));
        /// <summary>
        /// Supplies error nodes and builders for this kind through the static Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyAtomSet, Builder>
        {
            /// <summary>
            /// Creates a new <see cref="PyAtomSet"> PyAtomSet</see> object representing a syntax error
            /// with the specified content and status.
            /// </summary>
            /// <param name="location">A location information service that will determine the range corresponding to this error node.</param>
            [ExcludeFromCodeCoverage]
            protected override PyAtomSet CreateErrorNode(ref LocationInfo location)
                => new PyAtomSet(ref location);
            /// <summary>
            /// Create an error node with the specified text.
            /// </summary>
            /// <param name="text">Attributes and text of the error node to be created.</param>
            /// <returns></returns>
            [ExcludeFromCodeCoverage]
            protected override PyAtomSet CreateErrorNode(Sequence<PlainAtom> text)
                => new PyAtomSet(text);

            /// <summary>
            /// Creates a new builder that can be used to construct a new <see cref="PyAtomSet"> PyAtomSet</see> object 
            /// based on an existing builder.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(PyAtomSet node) => new Builder(node);
        }
        /// <summary>
        /// Serializer delegate for the AST object <see cref="PyAtomSet">PyAtomSet</see>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyAtomSet>
        {
            /// <summary>
            /// Returns a unique name for this Compound type in the grammar.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Write the contents of the child nodes of a Compound instance through a SerializerContext object.
            /// </summary>
            /// <param name="node">Accepts a <see cref="PyAtomSet">PyAtomSet</see> object.</param>
            /// <param name="ctx">The <see cref="SerializerContext">SerializerContext</see>.</param>    
            protected override void WriteChildren(PyAtomSet node, SerializerContext ctx)
            {
                // Writes exactly one child; CreateObject must read back the same single child in
                // the same order.
                ctx.Write(node.Set);
            }
            /// <summary>
            /// Creates a new <see cref="PyAtomSet">PyAtomSet</see> instance using the contents from a SerializerContext.
            /// </summary>
            /// <param name="ctx">The <see cref="SerializerContext">SerializerContext</see>.</param>
            /// <returns>The created <see cref="PyAtomSet">PyAtomSet</see> instance.</returns>
            protected override PyAtomSet CreateObject(SerializerContext ctx)
            {
                // The filler constructor skips the null check, so a null child read from the
                // stream is kept as null. The cast throws InvalidCastException if the stream holds
                // a different node kind at this position.
                var returnType = new PyAtomSet((PySet)ctx.Read(), 0);
                // The node is built with base(0), so no location information is attached to a
                // deserialized node.
                return returnType;
            }
        }
        /// <summary>
        /// Represents a builder class capable of creating new <see cref = "PyAtomSet"> PyAtomSet</see> instances 
        /// backed by a valid AST node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyAtomSet>
        {
            /// <summary>
            /// The @ prefix lets the field be named after the set keyword. It holds either a
            /// finished child value or a child builder, and the builder wins in BuildImpl.
            /// </summary>
            private Member<PySet> @set;

            /// <summary>
            /// Initializes a new instance of <see cref="PyAtomSet">PyAtomSet</see> that represents the builder <c>&quot;AtomSet&quot;</c>
            /// with element views injection for subsequent iterations.
            /// </summary>
            /// <param name="origin">
            /// Define a compound build to <see cref="PyAtomSet">PyAtomSet</see>.
            /// The default value for this optional parameter is null.
            /// </param>
            [ExcludeFromCodeCoverage]
            public Builder(PyAtomSet origin = null) : base(origin)
            {
                // With no origin the member stays empty, and BuildImpl fails unless Set or a child
                // builder is set first.
                if (origin != null)
                {
                    // Direct assignment bypasses the Set setter's null check and SetValue
                    // notification.
                    set.Value = origin.Set;

                }
                
            }
            /// <summary>
            /// Returns a numeric value that identifies the type of this node as it is defined in the Miberia.Python.AST grammar.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public override int TypeId { get { return PyConstants.AtomSet; } }

            /// <summary>
            /// Represents the <see cref="PyAtomSet">PyAtomSet</see>&apos;s semantic constructor used to create new 
            /// instances of <see cref="PyAtomElem">PyAtomElem</see>.
            /// by specifying the set
            /// </summary>
            /// /// <param name="set">
            /// <see cref="PyAtomSet">PyAtomSet</see> set.
            /// </param>
            [ExcludeFromCodeCoverage]
            public PySet Set { get { return @set.Value; } set { @set.SetValue(value??throw new ArgumentNullException("value", "Set value can't be null."),this); } }

            /// <summary>
            /// Returns the builder for the specified member corresponding to a node <see cref="Miberia.Python.AST.PySet">Miberia.Python.AST.PySet</see>.
            /// </summary>
            /// <param name="factory">
            /// The specified factory.
            /// </param>
            /// <returns>Returns a instance of <typeparamref name="TBuilder"/> type parameter.</returns>
            [ExcludeFromCodeCoverage]
            public TBuilder GetSetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PySet
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a child builder for the member, updating the member's stored state in
                // place through the ref field.
                return ((IBaseBuilder)this).GetBuilder<PySet, TNode, TBuilder>(factory, ref @set); ;
            }
            /// <summary>
            /// Returns a new builder for the specified member corresponding to a node <see cref="Miberia.Python.AST.PySet">Miberia.Python.AST.PySet</see>.
            /// </summary>
            /// <returns>Returns a new builder for the specified member corresponding to a node <see cref="Miberia.Python.AST.PySet">Miberia.Python.AST.PySet</see>.</returns>
            [ExcludeFromCodeCoverage]
            public PySet.Builder GetSetBuilder()
                => GetSetBuilder<PySet, PySet.Builder>(PySet.Factory);
            
            /// <summary>
            /// Assigns a specified builder for the conreate member <c>Set</c>.
            /// </summary>
            /// <param name="builder">Builder for the specified member.</param>
            [ExcludeFromCodeCoverage]
            public void SetSetBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PySet
            {
                // After this call BuildImpl builds the child from this builder instead of using a
                // stored value.
                @set.SetBuilder(builder, this);
            }
            /// <summary>
            /// Retrieves a proxy to manipulate a member of type Miberia.Python.AST.PySet, bypassing the pointer indirection, allowing to modify its content.
            /// </summary>
            /// <returns>Returns a proxy to manipulate a member of type Miberia.Python.AST.PySet.</returns>
            [ExcludeFromCodeCoverage]
            public MemberProxy<PySet> GetSetSlot() => CreateMemberProxy<PyAtomSet.Builder, PySet>(this, b => ref b.@set);
            
            /// <summary>
            /// PyAtomSet Method MakeElem
            /// </summary>
            /// <returns> Returns a new instance of <see cref="PyAtomSet"> PyAtomSet</see>
            /// This method shouldn't be called directly.
            /// </returns> 
            [ExcludeFromCodeCoverage]
            protected override PyAtomSet BuildImpl()
            {
                // A null child surfaces as ArgumentNullException and is rethrown as a
                // missing-member error.
                try
                {
                    // A pending child builder wins over a stored value; with neither present, null
                    // is passed on and reported by the catch below.
                    return PyEmit.Instance.AtomSet(@set.Builder?.Build() ?? @set.Value);

                }
                catch (ArgumentNullException ex)
                {
                    // Turns the null-argument failure into this builder's missing-member exception
                    // so callers see which member was never set.
                    throw GetMissingMemberException(ex);
                }
                
            }
        }
    }
}
