using System;
using System.Collections.Immutable;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;

namespace Miberia.Python.AST {
    /// <summary>
    /// AST node <c>NonLocalStat</c>.
    /// Grammar rule: 
    /// <code>
    /// nonlocal_stat: Keyword.NONLOCAL names (',' names)*
    /// </code>
    /// </summary>
    public class PyNonLocalStat : PySmallStat {
        /// <summary>
        /// Field for child node <c>nonlocal</c> - corresponding to token <c>Keyword.NONLOCAL</c>.
        /// </summary>
        public readonly PyKeyword Nonlocal;

        /// <summary>
        /// Field for child node <c>names</c>.
        /// </summary>
        public readonly Sequence<PyName,PyComma> Names;

        /// <summary>
        /// Factory class for <see cref="PyNonLocalStat"/> nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyNonLocalStat, Builder> {
            
            /// <summary>
            /// Error node that keeps only the position of text that did not parse.
            /// </summary>
            protected override PyNonLocalStat CreateErrorNode(ref LocationInfo location) => new PyNonLocalStat(ref location);

            /// <summary>
            /// Error node that keeps the raw atoms of text that did not parse.
            /// </summary>
            protected override PyNonLocalStat CreateErrorNode(Sequence<PlainAtom> text) => new PyNonLocalStat(text);

            /// <summary>
            /// Each builder starts from the given node as its origin.
            /// </summary>
            public override Builder CreateBuilder(PyNonLocalStat node) => new Builder(node);
        }

        /// <summary>
        /// The PyEmitter interface needs a method to create objects of this factory for easy tree creation 
        /// using annonymous factory methods. 
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Constancts that holds the string value of the non-terminal node replacement.
        /// </summary>
        public const string NodeName = "NonLocalStat";

        #region Constructors

        /// <summary>
        /// Basic constructor that can be used for all cases. It validates that no member is <c>null</c>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyNonLocalStat(PyKeyword nonlocal, Sequence<PyName, PyComma> names) 
            : this(MemberValidation(nonlocal, names) ? nonlocal : default(PyKeyword), names, 0)
        {}

    /// <summary>
        /// Validates that no member is <c>null</c>; otherwise an <see cref="ArgumentNullException"/> is thrown
        /// naming the missing member.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyKeyword nonlocal, Sequence<PyName, PyComma> names)
        {
            // Checks keyword before names, so when both are null the exception names only
            // "Nonlocal".
            string nullMember = (nonlocal == null)? "Nonlocal" : (names == null)? "Names" : null;
            // Thrown before the chained constructor runs, so a node with a null keyword or null
            // names list is never built on this path.
            if (nullMember != null) throw new ArgumentNullException(nullMember, "PyNonLocalStat must not contain null members.");
            // The return value only lets the check sit inside a conditional expression; it is
            // always true when reached.
            return true;
        }

        /// <summary>
        /// Constructor for clone or copy nodes.
        /// It is always protected to allow the inheritance extensions. Also exclude the coverate
        /// because it is normal to not have anything to test here. It is also present in all node types.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyNonLocalStat(PyKeyword nonlocal, Sequence<PyName, PyComma> names, int __filler)
            : base(0)
        {
            // The filler constructor skips the null check, so the serializer and other callers of
            // it must pass non-null parts.
            Nonlocal = nonlocal;
            // The sequence is stored as given; immutability of the node relies on the sequence not
            // being changed afterwards.
            Names = names;
        }

        /// <summary>
        /// Constructor for nodes that have origin position in the code.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyNonLocalStat(PyKeyword nonlocal, Sequence<PyName, PyComma> names, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(nonlocal, names) ? nonlocal : default(PyKeyword), names)
        {}

        /// <summary>
        /// Constructor for nodes that have origin position in the code.
        /// It always protected to allow the inheritance extensions. Also exclude the coverate
        /// because it is normal to not have anything to test here. It is also present in all node types.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyNonLocalStat(ref LocationInfo locationInfo, PyKeyword nonlocal, Sequence<PyName, PyComma> names)
            : base(ref locationInfo, false)
        {
            // Same stores as the filler constructor, plus the source location handed to the base.
            Nonlocal = nonlocal;
            Names = names;
        }

        /// <summary>
        /// Constructor for error nodes with position. Thus is an extension from standard error nodes, but includes
        /// the location information of the tokens that didn't belong into the parse tree.
        /// It is always <c>protected</c> to allow inheritance extensions.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyNonLocalStat(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {}

        /// <summary>
        /// Constructor for error nodes built from a sequence of <c>PlainAtom</c> elements.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyNonLocalStat(Sequence<PlainAtom> text) : base(text) {}

        /// <summary>
        /// Constructor for error nodes that only have a position.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyNonLocalStat(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

        /// <summary>
        /// Constructor for nodes created from a <c>PlainAtom</c>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyNonLocalStat(PlainAtom node) : base(node) {}

        #endregion

        #region members

        /// <summary>
        /// Returns the enumeration value <c>RuleSymbolType.NonLocalStat</c> for this grammar symbol.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.NonLocalStat; }}

        /// <summary>
        /// Method that can be used to fill a slot of the class from a consumer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Slot 1 is filled by the sequence itself, so names and their separating commas come
            // out as one slot, in line with SlotCount returning 2.
            if (index == 0) return slot.Fill(Nonlocal);
            else if (index == 1) return Names.Fill(ref slot);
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
        public static Factory<PyNonLocalStat, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Method to create a new object from the existing one in a consistent and immutable way.
        /// The method will create a new instance of <c>PyNonLocalStat</c>. If any of the parameters changes, trackTree will
        /// construct the path for all the parent nodes, with the provided trackerToken.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyNonLocalStat Copy(
            Sequence<PyName, PyComma> names = null, 
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only the names can be replaced; the keyword is always carried over from this node.
            var result = PyEmit.Instance.CreateNonLocalStat(Nonlocal,
                names ?? Names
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
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateNonLocalStat(
            ctx.Apply(Nonlocal),
            ctx.Apply(Names));
        #endregion

        #region Builder

        /// <summary>
        /// Class for construction of <c>PyNonLocalStat</c> nodes from the builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyNonLocalStat> {
            /// <summary>
            /// Constructor for the migrate tree functionality and eventually
            /// for any transformation tools. The <c>origin</c> is the node to build on top of.
            /// </summary>
            public Builder(PyNonLocalStat origin = null) : base(origin) {
                if (origin != null) {
                    // Starting from the origin's names lets a builder that never touches Names
                    // rebuild the same list.
                    names = origin.Names;
                }
            }

            /// <summary>
            /// Returns the enumeration value for NonLocalStat.
            /// </summary>
            public override int TypeId { get { return PyConstants.NonLocalStat; }} 

            /// <summary>
            /// Returns the SequenceBuilder object for (',' names)*
            /// </summary>
            public SequenceBuilder<PyName, PyComma> NamesBuilder {
                // The sequence builder is made lazily from the current names, so it reflects any
                // value set through Names before first use.
                get { return namesBuilder ?? (namesBuilder = CreateSequenceBuilder<PyName, PyComma>(names)); } 
            }
            private Sequence<PyName, PyComma> names;
            private SequenceBuilder<PyName, PyComma> namesBuilder;

            /// <summary>
            /// Gets/sets the <c>Sequence<PyName, PyComma></c> node of the <c>names</c> builder member.
            /// </summary>
            public Sequence<PyName, PyComma> Names {
                get { return names; }
                set {
                    // Setting a whole new list replaces any edits held by the sequence builder.
                    names = value;
                    // Marks the builder as changed so the rebuilt node is not taken for an
                    // unchanged one.
                    SetModified();
                    // Dropping the sequence builder makes BuildImpl use the newly set list instead
                    // of stale edits.
                    namesBuilder = null;
                }
            }

            protected override PyNonLocalStat BuildImpl() {
                // With an origin, edits from the sequence builder win over the plain names field,
                // and the copy keeps the tracker token.
                if (Origin != null) return Origin.Copy(
                    names:namesBuilder?.Build() ?? names
                    , trackerTokenSource: CopyTrackerToken
                );
                try {
                        // Without an origin, names must have been set; a null list ends in the
                        // ArgumentNullException caught below.
                        return PyEmit.Instance.NonLocalStat(namesBuilder?.Build() ?? names
                            , Comments);
                    }
                catch (ArgumentNullException e) {
                    // Reports the null member as a missing builder member rather than a raw
                    // argument error.
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
        #region Serializer
        /// <summary>
        /// Serializer delegate for <c>PyNonLocalStat</c> nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyNonLocalStat> {
            /// <summary>
            /// Key that identifies this node type in serialized data.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(PyNonLocalStat node, SerializerContext ctx)
            {
                // Written first so CreateObject can read it first.
                ctx.Write(node.Nonlocal);
                // The names sequence writes itself, commas included, so it must follow the keyword
                // to match the read order.
                node.Names.Serialize(ctx);
            }
            protected override PyNonLocalStat CreateObject(SerializerContext ctx) {
                        // Arguments are read left to right, keyword first and names second, which
                        // is the order WriteChildren writes them; swapping them would misread the
                        // stream.
                        var resultPyNonLocalStat = new PyNonLocalStat((PyKeyword)ctx.Read(),Sequence<PyName, PyComma>.Read(ctx),0);
                        return resultPyNonLocalStat;
                    }
        }

        /// <summary>
        /// Unique key to identify serializations made based on PyNonLocalStat elements. This does not need to be changed as long as 
        /// the structure of the tree does not change and the serialization will still be compatible with the previous version.
        /// </summary>
        private const long uniqueKey = 637780317032591535L;
        #endregion
    }
}
