using System;
using System.Collections.Immutable;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;

namespace Miberia.Python.AST {
    /// <summary>
    /// AST node <c>Return</c>.
    /// Grammar rule: 
    /// <code>
    /// return: Keyword.RETURN [star_exprs]
    /// </code>
    /// </summary>
    public class PyReturn : PySmallStat {
        /// <summary>
        /// Field for child node <c>return</c> - corresponding to token <c>Keyword.RETURN</c>.
        /// </summary>
        public readonly PyKeyword Return;

        /// <summary>
        /// Field for child node <c>value</c>.
        /// </summary>
        public readonly Option<PyStarExprs> Value;

        /// <summary>
        /// Factory class for <see cref="PyReturn"/> nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyReturn, Builder> {
            
            /// <summary>
            /// Error node that keeps only the position of text that did not parse.
            /// </summary>
            protected override PyReturn CreateErrorNode(ref LocationInfo location) => new PyReturn(ref location);

            /// <summary>
            /// Error node that keeps the raw atoms of text that did not parse.
            /// </summary>
            protected override PyReturn CreateErrorNode(Sequence<PlainAtom> text) => new PyReturn(text);

            /// <summary>
            /// Each builder starts from the given node as its origin.
            /// </summary>
            public override Builder CreateBuilder(PyReturn node) => new Builder(node);
        }

        /// <summary>
        /// The PyEmitter interface needs a method to create objects of this factory for easy tree creation 
        /// using annonymous factory methods. 
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Constancts that holds the string value of the non-terminal node replacement.
        /// </summary>
        public const string NodeName = "Return";

        #region Constructors

        /// <summary>
        /// Basic constructor that can be used for all cases. It validates that no required member is <c>null</c>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyReturn(PyKeyword @return, Option<PyStarExprs> value) 
            : this(MemberValidation(@return) ? @return : default(PyKeyword), value, 0)
        {}

    /// <summary>
        /// Validates that no required member is <c>null</c>; otherwise an <see cref="ArgumentNullException"/> is thrown
        /// naming the missing member.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyKeyword @return)
        {
            // Only the keyword is required; the value is an Option, so an empty return passes the
            // check. The exception names the node type, "Return".
            string nullMember = (@return == null)? NodeName : null;
            // Thrown before the chained constructor runs, so no node with a null keyword is built
            // on this path.
            if (nullMember != null) throw new ArgumentNullException(nullMember, "PyReturn must not contain null members.");
            // Always true when reached; it only serves the conditional expression in the
            // initializer.
            return true;
        }

        /// <summary>
        /// Constructor for clone or copy nodes.
        /// It is always protected to allow the inheritance extensions. Also exclude the coverate
        /// because it is normal to not have anything to test here. It is also present in all node types.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyReturn(PyKeyword @return, Option<PyStarExprs> value, int __filler)
            : base(0)
        {
            // No null check on this path; callers must pass a keyword.
            Return = @return;
            Value = value;
        }

        /// <summary>
        /// Constructor for nodes that have origin position in the code.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyReturn(PyKeyword @return, Option<PyStarExprs> value, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@return) ? @return : default(PyKeyword), value)
        {}

        /// <summary>
        /// Constructor for nodes that have origin position in the code.
        /// It always protected to allow the inheritance extensions. Also exclude the coverate
        /// because it is normal to not have anything to test here. It is also present in all node types.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyReturn(ref LocationInfo locationInfo, PyKeyword @return, Option<PyStarExprs> value)
            : base(ref locationInfo, false)
        {
            Return = @return;
            Value = value;
        }

        /// <summary>
        /// Constructor for error nodes with position. Thus is an extension from standard error nodes, but includes
        /// the location information of the tokens that didn't belong into the parse tree.
        /// It is always <c>protected</c> to allow inheritance extensions.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyReturn(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {}

        /// <summary>
        /// Constructor for error nodes built from a sequence of <c>PlainAtom</c> elements.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyReturn(Sequence<PlainAtom> text) : base(text) {}

        /// <summary>
        /// Constructor for error nodes that only have a position.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyReturn(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

        /// <summary>
        /// Constructor for nodes created from a <c>PlainAtom</c>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyReturn(PlainAtom node) : base(node) {}

        #endregion

        #region members

        /// <summary>
        /// Returns the enumeration value <c>RuleSymbolType.Return</c> for this grammar symbol.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.Return; }}

        /// <summary>
        /// Method that can be used to fill a slot of the class from a consumer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Slot 1 is filled by the option itself, which may hold nothing for a bare return, in
            // line with SlotCount returning 2.
            if (index == 0) return slot.Fill(Return);
            else if (index == 1) return Value.Fill(ref slot);
            else throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Returns the number of slots for the asocciated RHS.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        #endregion

        #region Emit Interface

        /// <summary>
        /// The PyEmitter interface needs a method to create objects of this factory for easy tree creation
        /// using annonymous factory methods.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<PyReturn, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Method to create a new object from the existing one in a consistent and immutable way.
        /// The method will create a new instance of <c>PyReturn</c>. If any of the parameters changes, trackTree will
        /// construct the path for all the parent nodes, with the provided trackerToken.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyReturn Copy(
            Option<PyStarExprs>? value = null, 
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The parameter is a nullable Option, so null means keep the current value, while a
            // passed empty Option clears it.
            var result = PyEmit.Instance.CreateReturn(Return, value ?? Value
            );
            // Tracking runs after creation so parent paths can be rebuilt to the new node.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Method to create a new object from the existing one.
        /// It will replace the values if provided, keeping consistency.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateReturn(
            ctx.Apply(Return),
            ctx.Apply(Value));
        #endregion

        #region Builder

        /// <summary>
        /// Class for construction of <c>PyReturn</c> nodes from the builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyReturn> {
            /// <summary>
            /// Holds either a plain value or a child builder for the optional expression.
            /// </summary>
            private BaseBuilder.Member<PyStarExprs> value;

            /// <summary>
            /// Constructor for the migrate tree functionality and eventually
            /// for any transformation tools. The <c>origin</c> is the node to build on top of.
            /// </summary>
            public Builder(PyReturn origin = null) : base(origin) {
                if (origin != null) {
                    // An origin with no value leaves the member unset, so the built node also has
                    // no value unless one is set later.
                    if (origin.Value.HasValue) value.Value = origin.Value.Value;
                }
            }

            /// <summary>
            /// Returns the enumeration value for Return.
            /// </summary>
            public override int TypeId { get { return PyConstants.Return; }} 

            /// <summary>
            /// Gets or sets the <c>PyStarExprs</c> node of the <c>Value</c> child.
            /// </summary>
            public PyStarExprs Value {
                get { return value.Value; }
                // Goes through SetValue so the builder is marked as changed.
                set { this.value.SetValue(value, this); }
            }

            /// <summary>
            /// Gets the builder object for the <c>PyStarExprs</c> child node <c>Value</c>. If the node is modified, 
            /// the AST modified flag will be set. If the factory will create a new note the node will be initialized with
            /// the current value of the field.
            /// </summary>
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode:PyStarExprs where TBuilder:BaseBuilder, IAstBuilder<TNode> {
                // Passes the member by reference so the child builder it hands out is stored in
                // this builder and used at build time.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyStarExprs, TNode, TBuilder>(factory, ref value);
            }
            /// <summary>
            /// Gets the builder object for the <c>PyStarExprs</c> child node <c>Value</c> of type <c>PyStarExprs</c>.
            /// </summary>
            public PyStarExprs.Builder GetValueBuilder() { return this.GetValueBuilder(PyStarExprs.Factory); }

            /// <summary>
            /// Sets the <c>PyStarExprs</c> builder object for the <c>PyStarExprs</c> child node <c>Value</c>.
            /// </summary>
            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:PyStarExprs {
                // A builder set here takes priority over the plain value when the node is built.
                this.value.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the <c>MemberProxy<T></c> object for the <c>PyStarExprs</c> child node <c>Value</c>.
            /// </summary>
            public MemberProxy<PyStarExprs> GetValueSlot() {
                // The static lambda returns a reference to the field, so the proxy reads and
                // writes this builder's member directly.
                return CreateMemberProxy(this, static t=>ref t.value);
            }

            protected override PyReturn BuildImpl() {
                // A child builder's result wins over the plain value; the result is wrapped in an
                // Option, since Copy treats null as keep-current.
                if (Origin != null) return Origin.Copy(value:Option.New(value.Builder?.Build() ?? value.Value)
                    , trackerTokenSource: CopyTrackerToken
                );
                try {
                        // Without an origin the emitter supplies the keyword, so only the value
                        // and comments are passed.
                        return PyEmit.Instance.Return(value.Builder?.Build() ?? value.Value
                            , Comments);
                    }
                catch (ArgumentNullException e) {
                    // Reports a null member as a missing builder member.
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
        #region Serializer
        /// <summary>
        /// Serializer delegate for <c>PyReturn</c> nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyReturn> {
            /// <summary>
            /// Key that identifies this node type in serialized data.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(PyReturn node, SerializerContext ctx)
            {
                // Written first so CreateObject can read it first.
                ctx.Write(node.Return);
                // The option writes itself, so an absent value and a present one both round-trip
                // through Option.Read.
                node.Value.Serialize(ctx);
            }
            protected override PyReturn CreateObject(SerializerContext ctx) {
                        // Keyword is read before the optional value, matching the write order; the
                        // filler constructor means the keyword is not null-checked here.
                        var resultPyReturn = new PyReturn((PyKeyword)ctx.Read(),Option<PyStarExprs>.Read(ctx),0);
                        return resultPyReturn;
                    }
        }

        /// <summary>
        /// Unique key to identify serializations made based on PyReturn elements. This does not need to be changed as long as 
        /// the structure of the tree does not change and the serialization will still be compatible with the previous version.
        /// </summary>
        private const long uniqueKey = 636625024530329107L;
        #endregion
    }
}
