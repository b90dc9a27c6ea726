using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
    /// <summary>
    ///Represents an <see cref="PyAtomElem">PyAtomElem</see> node of type <see cref="PyAtomListComp">PyAtomListComp</see>.
    /// </summary>
    public class PyAtomListComp : PyAtomElem 
    {
        /// <summary>
        /// The only child of this node; the validating constructors reject null, but the
        /// deserializing and error-node constructors can leave it null.
        /// </summary>
        public readonly PyListComp ListComp;
        /// <summary>
        /// Gets name of this node(<c>&quot;AtomListComp&quot;</c>).
        /// </summary>
        /// 
        public const string NodeName = "AtomListComp";

        /// <summary>
        /// Created lazily on first read of Factory; the check-then-assign there takes no lock, so
        /// two threads can each build a NodeFactory and the last write wins.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// This key uniquely identifies this AST node kind. Its purpose is to ensure that the Deserializer object can
        /// correctly recover the node type.
        /// </summary>
        private const long uniqueKey = 637822446990565782L;
        /// <summary>
        /// Initializes a new instance of  <see cref="PyAtomListComp">PyAtomListComp</see> that represents <c>&quot;AtomListComp&quot;</c> node.
        /// </summary>
        /// 
        [ExcludeFromCodeCoverage]
        internal PyAtomListComp(PyListComp listComp)
            
            : this(MemberValidation(listComp) ? listComp : default, 0)
        {
        }

        /// <summary>
        /// Runs inside the constructor initializer, so a null child throws before the base
        /// constructor or any field assignment runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyListComp listComp)
        {
            // With a single child, the only name this can ever report is ListComp.
            string nullMember = null;
            if (listComp == null)
            nullMember = nameof(ListComp);
            // The parameter name given to the exception is the public field name "ListComp", not
            // the constructor parameter name.
            if (nullMember != null)
            throw new ArgumentNullException(nullMember, "PyAtomListComp must not contain null members.");

            // The true result exists only so the call can sit in a conditional expression in a
            // constructor initializer.
            return true;
        }

        /// <summary>
        /// Do not use. Nullifies unused constructor parameters for proper overload resolution.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyAtomListComp(PyListComp listComp, int __filler)
        
            : base(0)
        {
            // Stores the child as given, with no null check; both the serializer and the
            // validating constructor reach this constructor.
            ListComp = listComp;
        }

        /// <summary>
        /// Initializes a new instance of  <see cref="PyAtomListComp">PyAtomListComp</see> that represents <c>&quot;AtomListComp&quot;</c> node.
        /// </summary>
        /// 

        [ExcludeFromCodeCoverage]
        internal PyAtomListComp(PyListComp listComp, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(listComp) ? listComp : null)
        {

        }
        /// <summary>
        /// Location-aware constructor for a valid node; the base receives isError false. The child
        /// arrives here already validated.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyAtomListComp(ref LocationInfo locationInfo, PyListComp listComp)
            : base(ref locationInfo, false)
        {
            // Written only in constructors, because the field is readonly.
            ListComp = listComp;
        }
        /// <summary>
        /// Lets the caller choose the error flag; the other location constructors fix it to true or
        /// false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyAtomListComp(ref LocationInfo locationInfo, bool isError)
               : base(ref locationInfo, isError) { }

        /// <summary>
        /// ExcludeFromCodeCoverage
        /// </summary>
        /// <param name="text"></param>
        [ExcludeFromCodeCoverage]
        protected internal PyAtomListComp(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Syntax error semantic constructor
        /// </summary>
        /// <param name="locationInfo">
        /// The location information service that will determine the range of the specified input string of the current element.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected internal PyAtomListComp(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }
        /// <summary>
        /// Initializes a new instance of <see cref="PyAtomListComp">PyAtomListComp</see> that represents the builder <c>&quot;AtomListComp&quot;</c>
        /// with element views injection for subsequent iterations.
        /// </summary>
        /// <param name="node">
        /// Receive an element of type <see cref="PlainAtom">PlainAtom</see>.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected PyAtomListComp(PlainAtom node) : base(node) { }

        /// <summary>
        /// Gets a value representing the type of this AST node in the grammar.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.AtomListComp; } }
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
                return slot.Fill(ListComp);
            else
                throw new ArgumentException("Index out of bounds");
        }
        /// <summary>
        /// Gets <see cref="PyAtomElem">PyAtomElem</see> direct decendant count
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        /// <summary>
        ///  Represents a static object capable of creating <see cref="AstNode">AstNode</see> instances of type <see cref="PyAtomListComp">PyAtomListComp</see>.
        /// </summary>  
        /// 
        [ExcludeFromCodeCoverage]
        public static Factory<PyAtomListComp, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        /// <summary>
        /// Creates a deep copy of this <see cref="PyAtomListComp">PyAtomListComp</see>  object.
        /// </summary>
        /// <returns>
        /// A cloned <see cref="PyAtomListComp">PyAtomListComp</see>  object.
        /// </returns>
        /// <param name="namedExpr">
        /// The namedExpr parameter receive instance of type <see cref="PyNamedExpr">PyNamedExpr</see>. 
        /// </param>
        /// <param name="forIfClauses">
        /// The forIfClauses parameter receive instance of type <see cref="PyForIfClauses">PyForIfClauses</see>. 
        /// </param>
        /// <param name="trackerTokenSource">
        /// Provides a way to replace elements, add elements or eliminate unnecessary elements during copy model.
        /// See <see cref="CopyTrackerTokenSource">CopyTrackerTokenSource</see> class for more details
        /// </param>
        [ExcludeFromCodeCoverage]
        public PyAtomListComp Copy(PyNamedExpr namedExpr = null, PyForIfClauses forIfClauses = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {

            // The copy carries the optional substitutes down to the child, then wraps it in a new
            // node and registers it with the tracker.
            var result = PyEmit.Instance.CreateAtomListComp(
                ListComp.Copy(namedExpr, forIfClauses, trackerTokenSource)); TrackCopy(result, trackerTokenSource); return result;
        }
        /// <summary>
        /// Represents the method to create a shallow copy of this node.
        /// </summary>
        /// <param name="ctx">
        /// A <see cref = "ReplacerContext">replacer context</see> object.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => PyEmit.Instance.CreateAtomListComp(ctx.Apply(ListComp));
        /// <summary>
        /// Supplies error nodes and builders for this kind through the static Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyAtomListComp, Builder>
        {
            /// <summary>
            /// Creates a new <see cref="PyAtomListComp"> PyAtomListComp</see> object representing a syntax error
            /// with the specified content and status.
            /// </summary>
            /// <param name="location">A location information service that will determine the range corresponding to this error node.</param>
            [ExcludeFromCodeCoverage]
            protected override PyAtomListComp CreateErrorNode(ref LocationInfo location)
                => new PyAtomListComp(ref location);
            /// <summary>
            /// Create an error node with the specified text.
            /// </summary>
            /// <param name="text">Attributes and text of the error node to be created.</param>
            /// <returns></returns>
            [ExcludeFromCodeCoverage]
            protected override PyAtomListComp CreateErrorNode(Sequence<PlainAtom> text)
                => new PyAtomListComp(text);

            /// <summary>
            /// Creates a new builder that can be used to construct a new <see cref="PyAtomListComp"> PyAtomListComp</see> object 
            /// based on an existing builder.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(PyAtomListComp node) => new Builder(node);
        }
        /// <summary>
        /// Serializer delegate for the AST object <see cref="PyAtomListComp">PyAtomListComp</see>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyAtomListComp>
        {
            /// <summary>
            /// Returns a unique name for this Compound type in the grammar.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Write the contents of the child nodes of a Compound instance through a SerializerContext object.
            /// </summary>
            /// <param name="node">Accepts a <see cref="PyAtomListComp">PyAtomListComp</see> object.</param>
            /// <param name="ctx">The <see cref="SerializerContext">SerializerContext</see>.</param>    
            protected override void WriteChildren(PyAtomListComp node, SerializerContext ctx)
            {
                // Writes exactly one child; CreateObject must read back the same single child.
                ctx.Write(node.ListComp);
            }
            /// <summary>
            /// Creates a new <see cref="PyAtomListComp">PyAtomListComp</see> instance using the contents from a SerializerContext.
            /// </summary>
            /// <param name="ctx">The <see cref="SerializerContext">SerializerContext</see>.</param>
            /// <returns>The created <see cref="PyAtomListComp">PyAtomListComp</see> instance.</returns>
            protected override PyAtomListComp CreateObject(SerializerContext ctx)
            {
                // The filler constructor skips the null check, so a null child read from the
                // stream is kept as null. The cast throws if the stream holds a different node
                // kind at this position.
                var returnType = new PyAtomListComp((PyListComp)ctx.Read(), 0);
                // The node is built with base(0), so no location information is attached to a
                // deserialized node.
                return returnType;
            }
        }
        /// <summary>
        /// Represents a builder class capable of creating new <see cref = "PyAtomListComp"> PyAtomListComp</see> instances 
        /// backed by a valid AST node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyAtomListComp>
        {
            /// <summary>
            /// Holds either a finished child value or a child builder, resolved through GetValue
            /// when the node is built.
            /// </summary>
            private Member<PyListComp> listComp;

            /// <summary>
            /// Initializes a new instance of <see cref="PyAtomListComp">PyAtomListComp</see> that represents the builder <c>&quot;AtomListComp&quot;</c>
            /// with element views injection for subsequent iterations.
            /// </summary>
            /// <param name="origin">
            /// Define a compound build to <see cref="PyAtomListComp">PyAtomListComp</see>.
            /// The default value for this optional parameter is null.
            /// </param>
            [ExcludeFromCodeCoverage]
            public Builder(PyAtomListComp origin = null) : base(origin)
            {
                // With no origin the member stays empty, and building fails as a missing member
                // until it is set.
                if (origin != null)
                {
                    // Direct assignment bypasses the ListComp setter's null check and SetValue
                    // notification.
                    listComp.Value = origin.ListComp;

                }
                
            }
            /// <summary>
            /// Returns a numeric value that identifies the type of this node as it is defined in the Miberia.Python.AST grammar.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public override int TypeId { get { return PyConstants.AtomListComp; } }

            /// <summary>
            /// Represents the <see cref="PyAtomListComp">PyAtomListComp</see>&apos;s semantic constructor used to create new 
            /// instances of <see cref="PyAtomElem">PyAtomElem</see>.
            /// by specifying the listComp
            /// </summary>
            /// /// <param name="listComp">
            /// <see cref="PyAtomListComp">PyAtomListComp</see> listcomp.
            /// </param>
            [ExcludeFromCodeCoverage]
            public PyListComp ListComp { get { return listComp.Value; } set { listComp.SetValue(value??throw new ArgumentNullException("value", "ListComp value can't be null."),this); } }

            /// <summary>
            /// Returns the builder for the specified member corresponding to a node <see cref="Miberia.Python.AST.PyListComp">Miberia.Python.AST.PyListComp</see>.
            /// </summary>
            /// <param name="factory">
            /// The specified factory.
            /// </param>
            /// <returns>Returns a instance of <typeparamref name="TBuilder"/> type parameter.</returns>
            [ExcludeFromCodeCoverage]
            public TBuilder GetListCompBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyListComp
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a child builder for the member, updating the member's stored state in
                // place through the ref field.
                return ((IBaseBuilder)this).GetBuilder<PyListComp, TNode, TBuilder>(factory, ref listComp); ;
            }
            /// <summary>
            /// Returns a new builder for the specified member corresponding to a node <see cref="Miberia.Python.AST.PyListComp">Miberia.Python.AST.PyListComp</see>.
            /// </summary>
            /// <returns>Returns a new builder for the specified member corresponding to a node <see cref="Miberia.Python.AST.PyListComp">Miberia.Python.AST.PyListComp</see>.</returns>
            [ExcludeFromCodeCoverage]
            public PyListComp.Builder GetListCompBuilder()
                => GetListCompBuilder<PyListComp, PyListComp.Builder>(PyListComp.Factory);
            
            /// <summary>
            /// Assigns a specified builder for the conreate member <c>ListComp</c>.
            /// </summary>
            /// <param name="builder">Builder for the specified member.</param>
            [ExcludeFromCodeCoverage]
            public void SetListCompBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyListComp
            {
                // Replaces the stored child state with this builder; its result is used when the
                // node is built.
                listComp.SetBuilder(builder, this);
            }
            /// <summary>
            /// Retrieves a proxy to manipulate a member of type Miberia.Python.AST.PyListComp, bypassing the pointer indirection, allowing to modify its content.
            /// </summary>
            /// <returns>Returns a proxy to manipulate a member of type Miberia.Python.AST.PyListComp.</returns>
            [ExcludeFromCodeCoverage]
            public MemberProxy<PyListComp> GetListCompSlot() => CreateMemberProxy<PyAtomListComp.Builder, PyListComp>(this, b => ref b.listComp);
            
            /// <summary>
            /// PyAtomListComp Method MakeElem
            /// </summary>
            /// <returns> Returns a new instance of <see cref="PyAtomListComp"> PyAtomListComp</see>
            /// This method shouldn't be called directly.
            /// </returns> 
            [ExcludeFromCodeCoverage]
            protected override PyAtomListComp BuildImpl()
            {
                // A null child surfaces as ArgumentNullException and is rethrown as a
                // missing-member error.
                try
                {
                    // Unlike AtomList and AtomSet, this resolves the child through the member's
                    // GetValue rather than checking the builder first and falling back to Value.
                    return PyEmit.Instance.AtomListComp(listComp.GetValue());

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
