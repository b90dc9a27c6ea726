using System;
using System.Collections.Immutable;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;

namespace Miberia.Python.AST {
    /// <summary>
    /// AST node <c>Pass</c>.
    /// Grammar rule: 
    /// <code>
    /// pass: Keyword.PASS
    /// </code>
    /// </summary>
    public class PyPass : PySmallStat {
        /// <summary>
        /// Field for child node <c>pass</c> - corresponding to token <c>Keyword.PASS</c>.
        /// </summary>
        public readonly PyKeyword Pass;

        /// <summary>
        /// Factory class for <see cref="PyPass"/> nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyPass, Builder> {
            
            /// <summary>
            /// Error node that keeps only the position of text that did not parse.
            /// </summary>
            protected override PyPass CreateErrorNode(ref LocationInfo location) => new PyPass(ref location);

            /// <summary>
            /// Error node that keeps the raw atoms of text that did not parse.
            /// </summary>
            protected override PyPass CreateErrorNode(Sequence<PlainAtom> text) => new PyPass(text);

            /// <summary>
            /// Each builder starts from the given node as its origin.
            /// </summary>
            public override Builder CreateBuilder(PyPass node) => new Builder(node);
        }

        /// <summary>
        /// The PyEmitter interface needs a method to create objects of this factory for easy tree creation 
        /// using annonymous factory methods. 
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Constancts that holds the string value of the non-terminal node replacement.
        /// </summary>
        public const string NodeName = "Pass";

        #region Constructors

        /// <summary>
        /// Basic constructor that can be used for all cases. It validates that no member is <c>null</c>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyPass(PyKeyword pass) 
            : this(MemberValidation(pass) ? pass : default(PyKeyword), 0)
        {}

    /// <summary>
        /// Validates that no member is <c>null</c>; otherwise an <see cref="ArgumentNullException"/> is thrown
        /// naming the missing member.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyKeyword pass)
        {
            // The exception names the node type, "Pass", as the missing member rather than the
            // field.
            string nullMember = (pass == null)? NodeName : null;
            // Thrown inside the constructor initializer argument, so the base constructor never
            // runs with a null keyword.
            if (nullMember != null) throw new ArgumentNullException(nullMember, "PyPass must not contain null members.");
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
        protected PyPass(PyKeyword pass, int __filler)
            : base(0)
        {
            // No null check on this path; callers must pass a keyword.
            Pass = pass;
            
        }

        /// <summary>
        /// Constructor for nodes that have origin position in the code.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyPass(PyKeyword pass, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(pass) ? pass : default(PyKeyword))
        {}

        /// <summary>
        /// Constructor for nodes that have origin position in the code.
        /// It always protected to allow the inheritance extensions. Also exclude the coverate
        /// because it is normal to not have anything to test here. It is also present in all node types.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyPass(ref LocationInfo locationInfo, PyKeyword pass)
            : base(ref locationInfo, false)
        {
            // Same store as the filler constructor, with the source location kept by the base.
            Pass = pass;
            
        }

        /// <summary>
        /// Constructor for error nodes with position. Thus is an extension from standard error nodes, but includes
        /// the location information of the tokens that didn't belong into the parse tree.
        /// It is always <c>protected</c> to allow inheritance extensions.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyPass(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {}

        /// <summary>
        /// Constructor for error nodes built from a sequence of <c>PlainAtom</c> elements.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyPass(Sequence<PlainAtom> text) : base(text) {}

        /// <summary>
        /// Constructor for error nodes that only have a position.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyPass(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

        /// <summary>
        /// Constructor for nodes created from a <c>PlainAtom</c>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyPass(PlainAtom node) : base(node) {}

        #endregion

        #region members

        /// <summary>
        /// Returns the enumeration value <c>RuleSymbolType.Pass</c> for this grammar symbol.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.Pass; }}

        /// <summary>
        /// Method that can be used to fill a slot of the class from a consumer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Only index 0 exists, in line with SlotCount returning 1.
            if (index == 0) return slot.Fill(Pass);
            else throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Returns the number of slots for the asocciated RHS.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        #endregion

        #region Emit Interface

        /// <summary>
        /// The PyEmitter interface needs a method to create objects of this factory for easy tree creation
        /// using annonymous factory methods.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<PyPass, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Method to create a new object from the existing one in a consistent and immutable way.
        /// The method will create a new instance of <c>PyPass</c>. If any of the parameters changes, trackTree will
        /// construct the path for all the parent nodes, with the provided trackerToken.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyPass Copy(
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The keyword is the only child and is not replaceable here, so the copy reuses it.
            var result = PyEmit.Instance.CreatePass(Pass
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
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreatePass(
            ctx.Apply(Pass));
        #endregion

        #region Builder

        /// <summary>
        /// Class for construction of <c>PyPass</c> nodes from the builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyPass> {
            /// <summary>
            /// Constructor for the migrate tree functionality and eventually
            /// for any transformation tools. The <c>origin</c> is the node to build on top of.
            /// </summary>
            public Builder(PyPass origin = null) : base(origin) {
                // Empty because the node has no editable child; the base builder still holds the
                // origin.
                if (origin != null) {
                }
            }

            /// <summary>
            /// Returns the enumeration value for Pass.
            /// </summary>
            public override int TypeId { get { return PyConstants.Pass; }} 

            protected override PyPass BuildImpl() {
                // With an origin the builder copies it, keeping the tracker token linked to the
                // source.
                if (Origin != null) return Origin.Copy(trackerTokenSource: CopyTrackerToken
                );
                try {
                        // Without an origin the emitter creates the keyword, so only comments are
                        // passed.
                        return PyEmit.Instance.Pass(Comments);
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
        /// Serializer delegate for <c>PyPass</c> nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyPass> {
            /// <summary>
            /// Key that identifies this node type in serialized data.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(PyPass node, SerializerContext ctx)
            {
                // One write to match the one read in CreateObject; changing the layout needs a new
                // uniqueKey.
                ctx.Write(node.Pass);
            }
            protected override PyPass CreateObject(SerializerContext ctx) {
                        // Uses the filler constructor, so the keyword read back is not passed
                        // through MemberValidation.
                        var resultPyPass = new PyPass((PyKeyword)ctx.Read(),0);
                        return resultPyPass;
                    }
        }

        /// <summary>
        /// Unique key to identify serializations made based on PyPass elements. This does not need to be changed as long as 
        /// the structure of the tree does not change and the serialization will still be compatible with the previous version.
        /// </summary>
        private const long uniqueKey = 637780317349213139L;
        #endregion
    }
}
