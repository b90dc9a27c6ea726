using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
    /// <summary>
    /// Represents an <see cref="PyAtomElem">PyAtomElem</see> node of type AtomList.
    /// </summary>
    public class PyAtomList : PyAtomElem 
    {
        /// <summary>
        /// The only child of this node; the validating constructors reject null, but the
        /// deserializing and error-node constructors can leave it null.
        /// </summary>
        public readonly PyList List;
        /// <summary>
        /// Gets name of this node(<c>&quot;AtomList&quot;</c>).
        /// </summary>
        /// 
        public const string NodeName = "AtomList";

        /// <summary>
        /// Created lazily on first read of Factory; the check-then-assign there takes no lock, so
        /// two threads can each build a NodeFactory and the last write wins.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// This key uniquely identifies this AST node kind. Its purpose is to ensure that the Deserializer object can
        /// correctly recover the node type.
        /// </summary>
        private const long uniqueKey = 637822441420075909L;
        /// <summary>
        /// Initializes a new instance of  <see cref="PyAtomList">PyAtomList</see> that represents <c>&quot;AtomList&quot;</c> node.
        /// </summary>
        /// 
        [ExcludeFromCodeCoverage]
        internal PyAtomList(PyList list)
            
            : this(MemberValidation(list) ? list : default, 0)
        {
        }

        /// <summary>
        /// Runs inside the constructor initializer, so a null child throws before the base
        /// constructor or any field assignment runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyList list)
        {
            // The named-member pattern reports which member was null; with a single child the
            // message always names List.
            string nullMember = null;
            if (list == null)
            nullMember = nameof(List);
            // The parameter name given to the exception is the public field name "List", not the
            // constructor parameter name "list".
            if (nullMember != null)
            throw new ArgumentNullException(nullMember, "PyAtomList must not contain null members.");

            // The true result exists only so the call can sit in a conditional expression in a
            // constructor initializer; the false branch is never taken.
            return true;
        }

        /// <summary>
        /// Do not use. Nullifies unused constructor parameters for proper overload resolution.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyAtomList(PyList list, int __filler)
        
            : base(0)
        {
            // Stores the child as given, with no null check; both the serializer and the
            // validating constructor reach this constructor.
            List = list;
        }

        /// <summary>
        /// Initializes a new instance of  <see cref="PyAtomList">PyAtomList</see> that represents <c>&quot;AtomList&quot;</c> node.
        /// </summary>
        /// 

        [ExcludeFromCodeCoverage]
        internal PyAtomList(PyList list, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(list) ? list : null)
        {

        }
            /// <summary>
            /// Initializes a new instance of  <see cref="PyAtomList">PyAtomList</see> that represents the node <c>&quot;AtomList&quot;</c>
            /// with the specified source location service, which will determine the range of the specified list input string corresponding to this element.
            /// </summary>
            /// <param name="locationInfo">
            /// The location information service that will determine the range of the specified list input string corresponding to this element.
            /// </param>
            /// <param name="list">
            /// input string that will be checked for this element with a specific location.
            /// </param>
        [ExcludeFromCodeCoverage]
        protected PyAtomList(ref LocationInfo locationInfo, PyList list)
            : base(ref locationInfo, false)
        {
            // Reached from the location-aware constructor after validation, with isError passed as
            // false to the base.
            List = list;
        }
        /// <summary>
        /// Constructs a new INSTANCE.
        /// </summary>
        /// <returns>freshly built instance</returns>
        /// <param name="locationInfo">
        /// The location information service that will determine the range of the specified list input string corresponding to this element.
        /// </param>
        /// <param name="isError">
        /// input string that will be checked for this element if is a valid element or not
        /// </param>
        [ExcludeFromCodeCoverage]
        protected PyAtomList(ref LocationInfo locationInfo, bool isError)
               : base(ref locationInfo, isError) { }

        /// <summary>
        /// ExcludeFromCodeCoverage
        /// </summary>
        /// <param name="text"></param>
        [ExcludeFromCodeCoverage]
        protected internal PyAtomList(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Syntax error semantic constructor
        /// </summary>
        /// <param name="locationInfo">
        /// The location information service that will determine the range of the specified input string of the current element.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected internal PyAtomList(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }
        /// <summary>
        /// Initializes a new instance of <see cref="PyAtomList">PyAtomList</see> that represents the builder <c>&quot;AtomList&quot;</c>
        /// with element views injection for subsequent iterations.
        /// </summary>
        /// <param name="node">
        /// Receive an element of type <see cref="PlainAtom">PlainAtom</see>.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected PyAtomList(PlainAtom node) : base(node) { }

        /// <summary>
        /// Gets a value representing the type of this AST node in the grammar.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.AtomList; } }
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

            // SlotCount is 1, so index 0 is the only valid slot; any other index, negative
            // included, throws.
            if (index == 0)
                return slot.Fill(List);
            else
                throw new ArgumentException("Index out of bounds");
        }
        /// <summary>
        /// Gets <see cref="PyAtomElem">PyAtomElem</see> direct decendant count
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        /// <summary>
        ///  Represents a static object capable of creating <see cref="AstNode">AstNode</see> instances of type <see cref="PyAtomList">PyAtomList</see>.
        /// </summary>  
        /// 
        [ExcludeFromCodeCoverage]
        public static Factory<PyAtomList, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        /// <summary>
        /// Creates a deep copy of this <see cref="PyAtomList">PyAtomList</see>  object.
        /// </summary>
        /// <returns>
        /// A cloned <see cref="PyAtomList">PyAtomList</see>  object.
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
        public PyAtomList Copy(Option<PyStarNamedExprs>? starNamedExprs = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {

            // Copies the child first, passing on the substitution and the tracker, then wraps it
            // in a new node and records the copy so the tracker can map the original to the
            // result.
            var result = PyEmit.Instance.CreateAtomList(
                List.Copy(starNamedExprs, trackerTokenSource)); TrackCopy(result, trackerTokenSource); return result;
        }
        /// <summary>
        /// Represents the method to create a shallow copy of this node.
        /// </summary>
        /// <param name="ctx">
        /// A <see cref = "ReplacerContext">replacer context</see> object.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => PyEmit.Instance.CreateAtomList(ctx.Apply(List));
        /// <summary>
        /// Supplies error nodes and builders for this kind through the static Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyAtomList, Builder>
        {
            /// <summary>
            /// Creates a new <see cref="PyAtomList"> PyAtomList</see> object representing a syntax error
            /// with the specified content and status.
            /// </summary>
            /// <param name="location">A location information service that will determine the range corresponding to this error node.</param>
            [ExcludeFromCodeCoverage]
            protected override PyAtomList CreateErrorNode(ref LocationInfo location)
                => new PyAtomList(ref location);
            /// <summary>
            /// Create an error node with the specified text.
            /// </summary>
            /// <param name="text">Attributes and text of the error node to be created.</param>
            /// <returns></returns>
            [ExcludeFromCodeCoverage]
            protected override PyAtomList CreateErrorNode(Sequence<PlainAtom> text)
                => new PyAtomList(text);

            /// <summary>
            /// Creates a new builder that can be used to construct a new <see cref="PyAtomList"> PyAtomList</see> object 
            /// based on an existing builder.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(PyAtomList node) => new Builder(node);
        }
        /// <summary>
        /// Serializer delegate for the AST object <see cref="PyAtomList">PyAtomList</see>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyAtomList>
        {
            /// <summary>
            /// Returns a unique name for this Compound type in the grammar.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Write the contents of the child nodes of a Compound instance through a SerializerContext object.
            /// </summary>
            /// <param name="node">Accepts a <see cref="PyAtomList">PyAtomList</see> object.</param>
            /// <param name="ctx">The <see cref="SerializerContext">SerializerContext</see>.</param>    
            protected override void WriteChildren(PyAtomList node, SerializerContext ctx)
            {
                // Writes exactly one child; CreateObject must read the same single child in the
                // same order.
                ctx.Write(node.List);
            }
            /// <summary>
            /// Creates a new <see cref="PyAtomList">PyAtomList</see> instance using the contents from a SerializerContext.
            /// </summary>
            /// <param name="ctx">The <see cref="SerializerContext">SerializerContext</see>.</param>
            /// <returns>The created <see cref="PyAtomList">PyAtomList</see> instance.</returns>
            protected override PyAtomList CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, which skips the null check, so a serialized null
                // child comes back as a node whose List is null. The cast throws
                // InvalidCastException if the stream holds a different node kind at this position.
                var returnType = new PyAtomList((PyList)ctx.Read(), 0);
                // The node is built with base(0), so no location information is attached to a
                // deserialized node.
                return returnType;
            }
        }
        /// <summary>
        /// Represents a builder class capable of creating new <see cref = "PyAtomList"> PyAtomList</see> instances 
        /// backed by a valid AST node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyAtomList>
        {
            /// <summary>
            /// Holds either a finished child value or a child builder; BuildImpl prefers the
            /// builder when one is set.
            /// </summary>
            private Member<PyList> list;

            /// <summary>
            /// Initializes a new instance of <see cref="PyAtomList">PyAtomList</see> that represents the builder <c>&quot;AtomList&quot;</c>
            /// with element views injection for subsequent iterations.
            /// </summary>
            /// <param name="origin">
            /// Define a compound build to <see cref="PyAtomList">PyAtomList</see>.
            /// The default value for this optional parameter is null.
            /// </param>
            [ExcludeFromCodeCoverage]
            public Builder(PyAtomList origin = null) : base(origin)
            {
                // With no origin the member stays empty, and BuildImpl fails unless List or a
                // child builder is set first.
                if (origin != null)
                {
                    // Assigns Value directly rather than through the List setter, which skips the
                    // null check and the SetValue notification to this builder.
                    list.Value = origin.List;

                }
                
            }
            /// <summary>
            /// Returns a numeric value that identifies the type of this node as it is defined in the Miberia.Python.AST grammar.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public override int TypeId { get { return PyConstants.AtomList; } }

            /// <summary>
            /// Represents the <see cref="PyAtomList">PyAtomList</see>&apos;s semantic constructor used to create new 
            /// instances of <see cref="PyAtomElem">PyAtomElem</see>.
            /// by specifying the list
            /// </summary>
            /// /// <param name="list">
            /// <see cref="PyAtomList">PyAtomList</see> list.
            /// </param>
            [ExcludeFromCodeCoverage]
            public PyList List { get { return list.Value; } set { list.SetValue(value??throw new ArgumentNullException("value", "List value can't be null."),this); } }

            /// <summary>
            /// Returns the builder for the specified member corresponding to a node <see cref="Miberia.Python.AST.PyList">Miberia.Python.AST.PyList</see>.
            /// </summary>
            /// <param name="factory">
            /// The specified factory.
            /// </param>
            /// <returns>Returns a instance of <typeparamref name="TBuilder"/> type parameter.</returns>
            [ExcludeFromCodeCoverage]
            public TBuilder GetListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyList
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a child builder for the list member, through the ref field so the
                // member's stored state is updated in place.
                return ((IBaseBuilder)this).GetBuilder<PyList, TNode, TBuilder>(factory, ref list); ;
            }
            
            /// <summary>
            /// Assigns a specified builder for the conreate member <c>List</c>.
            /// </summary>
            /// <param name="builder">Builder for the specified member.</param>
            [ExcludeFromCodeCoverage]
            public void SetListBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyList
            {
                // After this call BuildImpl builds the child from this builder instead of using a
                // stored value.
                list.SetBuilder(builder, this);
            }
            /// <summary>
            /// Retrieves a proxy to manipulate a member of type Miberia.Python.AST.PyList, bypassing the pointer indirection, allowing to modify its content.
            /// </summary>
            /// <returns>Returns a proxy to manipulate a member of type Miberia.Python.AST.PyList.</returns>
            [ExcludeFromCodeCoverage]
            public MemberProxy<PyList> GetListSlot() => CreateMemberProxy<PyAtomList.Builder, PyList>(this, b => ref b.list);
            
            /// <summary>
            /// PyAtomList Method MakeElem
            /// </summary>
            /// <returns> Returns a new instance of <see cref="PyAtomList"> PyAtomList</see>
            /// This method shouldn't be called directly.
            /// </returns> 
            [ExcludeFromCodeCoverage]
            protected override PyAtomList BuildImpl()
            {
                // A null child surfaces as ArgumentNullException from the validating path and is
                // rethrown as a missing-member error.
                try
                {
                    // A pending child builder wins over a stored value; with neither present, null
                    // is passed on and reported by the catch below.
                    return PyEmit.Instance.AtomList(list.Builder?.Build() ?? list.Value);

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
