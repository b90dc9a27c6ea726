// PyExprs.cs
// <Generated>
using System;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Collections = System.Collections;
using Immutable = System.Collections.Immutable;
using Zenletia.Common.AST;
namespace Miberia.Python.AST
{
    /// <summary>Interface-concrete node for PyExprs.</summary>
    public class PyExprs : PyCompound
    {
        /// <summary>
        /// The whole expression list lives in this one sequence, so the node has a single slot and
        /// the items and commas inside it are reached through the sequence rather than as separate
        /// slots.
        /// </summary>
        public readonly Sequence<PyExpr, PyComma> Exprs;
        public const string NodeName = "Exprs";
        /// <summary>Child list adhoc constructor.  This is the user-side constructor.  Throws ArgumentNullException when one or more children are  null, or a specific diagnostic when a child is the wrong type.</summary>
        [ExcludeFromCodeCoverage]
        internal PyExprs(Sequence<PyExpr, PyComma> exprs
            ) : this(MemberValidation(exprs)  ? exprs: null, 0) {}

        /// <summary>
        /// Runs inside the constructor initializer, so it must throw before any field is assigned;
        /// returning true lets it sit in a conditional that always passes the argument through
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool  MemberValidation(Sequence<PyExpr, PyComma> exprs)
        {
            // A null sequence is reported under the node name rather than a member name, because
            // the sequence is the only member.
            string missingChild =
                exprs == null ? NodeName :
                null;
            if (missingChild != null)
                throw new ArgumentNullException(missingChild, "PyExprs must not contain null members.");
            return true;
        }

        /// <summary>Child List tool constructor.  Assumes the tool has already calculated the correct filler</summary>
        [ExcludeFromCodeCoverage]
        protected PyExprs(
                Sequence<PyExpr, PyComma> exprs,
                int __filler
            ) : base(0)
        {
            // No validation happens here; callers such as the serializer and the public
            // constructors are expected to have checked the sequence already.
            this.Exprs = exprs;
        }

        /// <summary>Token/Error constructor.  LocationInfo instance is unowned.  Throws ArgumentNullException when one or more children are  null, or a specific diagnostic when a child is the wrong type.  Also checks to see that the sequence does not have more than one child in case the provided sequence is neither a scalar nor a list of one.</summary>
        [ExcludeFromCodeCoverage]
        internal PyExprs(Sequence<PyExpr, PyComma> exprs
            ,ref LocationInfo locationInfo
            ) : this(ref locationInfo, MemberValidation(exprs)  ? exprs: null)
        {
        }

        /// <summary>Token constructor.  Provides null values for all owned children.  Checks to see that the input list has at most one child to preserve the lexer/parser optimization that produces lists only when more than one child is present.</summary>
        [ExcludeFromCodeCoverage]
        protected PyExprs(
            ref LocationInfo locationInfo
            , Sequence<PyExpr, PyComma> exprs
            ) : base(ref locationInfo, false)
        {
            // Stores the sequence as given; the null check happened in the calling internal
            // constructor.
            this.Exprs = exprs;
        }

        /// <summary>Error constructor: Provide a minimal dignostics diagnostics  inside the error node, even null. This should not be used to supress diagnostics.</summary>
        [ExcludeFromCodeCoverage]
        protected PyExprs(ref LocationInfo locationInfo, bool isError
            ) : base(ref locationInfo, isError)
        {
        }

        /// <summary>Text-sequence constructor.</summary>
        [ExcludeFromCodeCoverage]
        protected internal PyExprs(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>Serializer constructor.</summary>
        [ExcludeFromCodeCoverage]
        protected internal PyExprs(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>Shifting constructor.</summary>
        [ExcludeFromCodeCoverage]
        protected PyExprs(PlainAtom node) : base(node)
        {
        }


        /// <summary>Type identifier, which can be cast to PyConstants enums.</summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.Exprs;} }

        /// <summary>Returns one of the children, where the order is the order  listed within the interface.  This method throws an  ArgumentException when the index is not in range.</summary>
        /// <param name="index">Index of Child between 0 and Children.Count</param>
        /// <returns>The appropriate child</returns>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // The sequence fills the slot itself, unlike single-child nodes that pass the
                // child to the slot.
                case 0: return Exprs.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must match the cases in GetSlot: index 0 is valid and anything else throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        private static NodeFactory factory = null;
        [ExcludeFromCodeCoverage]
        public static Factory<PyExprs, PyExprs.Builder> Factory
        {
            // Created lazily on first access without locking, so two threads racing here may each
            // build a factory; the last assignment wins.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public PyExprs Copy(
            Sequence<PyExpr, PyComma> exprs = null
            , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current sequence, so there is no way to pass null through
            // Copy to clear the list.
            var newOne = PyEmit.Instance.CreateExprs(exprs ?? Exprs);
            // Records the link from this node to its copy after creation, so the copy is fully
            // formed before it is tracked.
            this.TrackCopy(newOne, trackerTokenSource);
            return newOne;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateExprs(ctx.Apply(Exprs));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyExprs, PyExprs.Builder>
        {

            /// <summary>
            /// Error nodes go through the serializer constructor, which marks the base as an error.
            /// </summary>
            protected override PyExprs CreateErrorNode(ref LocationInfo location) => new PyExprs(ref location);

            protected override PyExprs CreateErrorNode(Sequence<PlainAtom> text) => new PyExprs(text);

            public override PyExprs.Builder CreateBuilder(PyExprs node) => new PyExprs.Builder(node);
        }

        /// <summary>
        /// Identifies this node type in serialized data; changing it stops previously written data
        /// from being read back as this type.
        /// </summary>
        private const long uniqueKey = 637837352701390577L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyExprs>
        {
            public override long Key { get { return PyExprs.uniqueKey; } }

            protected override void WriteChildren(PyExprs node, SerializerContext ctx)
            {
                // Must write the same shape that Sequence.Read consumes in CreateObject, or
                // deserialization falls out of step.
                SequenceExt.Serialize<PyExpr, PyComma>(node.Exprs, ctx);
            }

            protected override PyExprs CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, which skips the null check, so a null sequence read
                // from the stream is stored as it is.
                var result = new PyExprs(Sequence<PyExpr, PyComma>.Read(ctx), 0);
                return result;
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyExprs>
        {
            public Builder(PyExprs origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Starts from the origin's sequence so an unchanged builder rebuilds an equal
                    // list.
                    this.exprs = origin.Exprs;
                }
            }

            public override int TypeId => PyConstants.Exprs;

            private Sequence<PyExpr, PyComma> exprs;
            private SequenceBuilder<PyExpr, PyComma> exprsBuilder;

            /// <summary>
            /// Created lazily from the current sequence; once created, its result wins over the
            /// plain field in BuildImpl.
            /// </summary>
            public SequenceBuilder<PyExpr, PyComma> ExprsBuilder { get => exprsBuilder ?? (exprsBuilder = CreateSequenceBuilder(exprs)); }
            /// <summary>
            /// Setting the sequence drops any pending sequence builder, so edits made through an
            /// earlier builder are discarded.
            /// </summary>
            public Sequence<PyExpr, PyComma> Exprs { get => exprs; set { exprs = value; SetModified(); exprsBuilder = null; } }

            protected override PyExprs BuildImpl()
            {
                // With an origin the result is a tracked copy; without one it is a fresh node, and
                // a missing sequence surfaces as a missing-member error.
                if (this.Origin != null)
                    return this.Origin.Copy(exprsBuilder?.Build() ?? exprs, this.CopyTrackerToken);
                else
                    try
                    {
                        return PyEmit.Instance.Exprs(exprsBuilder?.Build() ?? exprs);
                    }
                    catch (ArgumentNullException e)
                    {
                        // Turns the raw null-argument error into the builder's own missing-member
                        // report.
                        throw this.GetMissingMemberException(e);
                    }
            }
        }
    }
}
// </Generated>
