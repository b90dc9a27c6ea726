using System;
using System.Collections.Immutable;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;

namespace Miberia.Python.AST {
    /// <summary>
    /// AST node <c>MigrationNote</c>.
    /// Grammar rule: 
    /// <code>
    /// migration_note: Keyword.MIGRATIONNOTE
    /// </code>
    /// </summary>
    public class PyMigrationNote : PySmallStat {
        /// <summary>
        /// Field for child node <c>migrationnote</c> - corresponding to token <c>Keyword.MIGRATIONNOTE</c>.
        /// </summary>
        public readonly PyKeyword Migrationnote;

        /// <summary>
        /// Factory class for <see cref="PyMigrationNote"/> nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyMigrationNote, Builder> {
            
            /// <summary>
            /// Error node that keeps only the position of text that did not parse.
            /// </summary>
            protected override PyMigrationNote CreateErrorNode(ref LocationInfo location) => new PyMigrationNote(ref location);

            /// <summary>
            /// Error node that keeps the raw atoms of text that did not parse.
            /// </summary>
            protected override PyMigrationNote CreateErrorNode(Sequence<PlainAtom> text) => new PyMigrationNote(text);

            /// <summary>
            /// Each builder starts from the given node as its origin.
            /// </summary>
            public override Builder CreateBuilder(PyMigrationNote node) => new Builder(node);
        }

        /// <summary>
        /// The PyEmitter interface needs a method to create objects of this factory for easy tree creation 
        /// using annonymous factory methods. 
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Constancts that holds the string value of the non-terminal node replacement.
        /// </summary>
        public const string NodeName = "MigrationNote";

        #region Constructors

        /// <summary>
        /// Basic constructor that can be used for all cases. It validates that no member is <c>null</c>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyMigrationNote(PyKeyword migrationnote) 
            : this(MemberValidation(migrationnote) ? migrationnote : default(PyKeyword), 0)
        {}

    /// <summary>
        /// Validates that no member is <c>null</c>; otherwise an <see cref="ArgumentNullException"/> is thrown
        /// naming the missing member.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyKeyword migrationnote)
        {
            // Names the field as "Migrationnote", so the ArgumentNullException parameter name
            // matches the public field a caller forgot to set.
            string nullMember = (migrationnote == null)? "Migrationnote" : null;
            // Throwing here, inside the argument of the chained constructor call, stops
            // construction before the base constructor runs, so no half-built node exists.
            if (nullMember != null) throw new ArgumentNullException(nullMember, "PyMigrationNote must not contain null members.");
            // Returns true only so the check can sit inside a conditional expression in a
            // constructor initializer; the false branch is never taken.
            return true;
        }

        /// <summary>
        /// Constructor for clone or copy nodes.
        /// It is always protected to allow the inheritance extensions. Also exclude the coverate
        /// because it is normal to not have anything to test here. It is also present in all node types.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyMigrationNote(PyKeyword migrationnote, int __filler)
            : base(0)
        {
            // The filler constructor stores the keyword as given, with no null check, so callers
            // of this path must pass a keyword they already hold.
            Migrationnote = migrationnote;
            
        }

        /// <summary>
        /// Constructor for nodes that have origin position in the code.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyMigrationNote(PyKeyword migrationnote, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(migrationnote) ? migrationnote : default(PyKeyword))
        {}

        /// <summary>
        /// Constructor for nodes that have origin position in the code.
        /// It always protected to allow the inheritance extensions. Also exclude the coverate
        /// because it is normal to not have anything to test here. It is also present in all node types.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyMigrationNote(ref LocationInfo locationInfo, PyKeyword migrationnote)
            : base(ref locationInfo, false)
        {
            // Same store as the copy constructor, but this one keeps the source location passed to
            // the base.
            Migrationnote = migrationnote;
            
        }

        /// <summary>
        /// Constructor for error nodes with position. Thus is an extension from standard error nodes, but includes
        /// the location information of the tokens that didn't belong into the parse tree.
        /// It is always <c>protected</c> to allow inheritance extensions.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyMigrationNote(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {}

        /// <summary>
        /// Constructor for error nodes built from a sequence of <c>PlainAtom</c> elements.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyMigrationNote(Sequence<PlainAtom> text) : base(text) {}

        /// <summary>
        /// Constructor for error nodes that only have a position.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyMigrationNote(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

        /// <summary>
        /// Constructor for nodes created from a <c>PlainAtom</c>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyMigrationNote(PlainAtom node) : base(node) {}

        #endregion

        #region members

        /// <summary>
        /// Returns the enumeration value <c>RuleSymbolType.MigrationNote</c> for this grammar symbol.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.MigrationNote; }}

        /// <summary>
        /// Method that can be used to fill a slot of the class from a consumer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // There is exactly one slot, the keyword, so any index other than 0 is rejected, in
            // line with SlotCount returning 1.
            if (index == 0) return slot.Fill(Migrationnote);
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
        public static Factory<PyMigrationNote, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Method to create a new object from the existing one in a consistent and immutable way.
        /// The method will create a new instance of <c>PyMigrationNote</c>. If any of the parameters changes, trackTree will
        /// construct the path for all the parent nodes, with the provided trackerToken.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyMigrationNote Copy(
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The keyword is the only child and cannot be replaced here, so a copy always carries
            // the same keyword instance as the source.
            var result = PyEmit.Instance.CreateMigrationNote(Migrationnote
            );
            // Tracking must run after the new node exists so parent paths can be rebuilt to point
            // at it.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Method to create a new object from the existing one.
        /// It will replace the values if provided, keeping consistency.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateMigrationNote(
            ctx.Apply(Migrationnote));
        #endregion

        #region Builder

        /// <summary>
        /// Class for construction of <c>PyMigrationNote</c> nodes from the builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyMigrationNote> {
            /// <summary>
            /// Constructor for the migrate tree functionality and eventually
            /// for any transformation tools. The <c>origin</c> is the node to build on top of.
            /// </summary>
            public Builder(PyMigrationNote origin = null) : base(origin) {
                // This block is empty because the node has no editable child; the origin is still
                // kept by the base builder.
                if (origin != null) {
                }
            }

            /// <summary>
            /// Returns the enumeration value for MigrationNote.
            /// </summary>
            public override int TypeId { get { return PyConstants.MigrationNote; }} 

            protected override PyMigrationNote BuildImpl() {
                // With an origin, the builder copies it instead of creating a fresh node, which
                // keeps the tracker token linked to the source.
                if (Origin != null) return Origin.Copy(trackerTokenSource: CopyTrackerToken
                );
                try {
                        // Without an origin, the emitter supplies the keyword itself, so only the
                        // comments collected by the builder are passed.
                        return PyEmit.Instance.MigrationNote(Comments);
                    }
                catch (ArgumentNullException e) {
                    // Turns a null-member failure into the builder's own missing-member error so
                    // the caller sees which member was not set.
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
        #region Serializer
        /// <summary>
        /// Serializer delegate for <c>PyMigrationNote</c> nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyMigrationNote> {
            /// <summary>
            /// Key that identifies this node type in serialized data.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(PyMigrationNote node, SerializerContext ctx)
            {
                // The single write here must match the single read in CreateObject; a change to
                // one side needs the same change to the other and a new uniqueKey.
                ctx.Write(node.Migrationnote);
            }
            protected override PyMigrationNote CreateObject(SerializerContext ctx) {
                        // Reading goes through the constructor that takes the filler int, so the
                        // read-back keyword is not passed through MemberValidation on this path.
                        var resultPyMigrationNote = new PyMigrationNote((PyKeyword)ctx.Read(),0);
                        return resultPyMigrationNote;
                    }
        }

        /// <summary>
        /// Unique key to identify serializations made based on PyMigrationNote elements. This does not need to be changed as long as 
        /// the structure of the tree does not change and the serialization will still be compatible with the previous version.
        /// </summary>
        private const long uniqueKey = 636625024530289109L;
        #endregion
    }
}
