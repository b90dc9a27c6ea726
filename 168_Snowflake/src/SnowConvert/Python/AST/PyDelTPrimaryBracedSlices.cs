/*
 * Represents a node holding exactly one PyTPrimaryBracedSlices child, which sits in slot 0 for
 * generic tree code. The internal constructors run MemberValidation inside the constructor
 * initializer, so a null child throws before any field is set. The serializer uses the protected
 * overloads directly, and so do the error-node factories. Copy, Replace and the Builder never
 * change an existing node; each creates a new one through PyEmit. The Builder keeps the child as a
 * member that can hold either a value or a nested builder until BuildImpl produces the node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// Definition of the Python node DelTPrimaryBracedSlices.
    /// Children: TPrimaryBSlices 
    /// Decisions:
    /// Others:
    /// </summary>
    [RulePascalCase]
    public class PyDelTPrimaryBracedSlices : PyDelTarget
    {
        /// <summary>
        /// The only child; it is readonly, so edits produce a new node through Copy, Replace or a
        /// Builder instead of changing this one.
        /// </summary>
        public readonly PyTPrimaryBracedSlices TPrimaryBSlices;

        public const string NodeName = "DelTPrimaryBracedSlices";

        /// <summary>
        /// Created on the first read of Factory and reused for every later call.
        /// </summary>
        private static Factory275 factory;
        /// <summary>
        /// Returned by Serializer.Key to tag this node type when serializing; each node type here
        /// carries its own value, such as StarredExpr's.
        /// </summary>
        private const long uniqueKey = 638309936253121250L;

        public override string GetName()
        {
            // The node reports whatever name its child reports.
            return TPrimaryBSlices.GetName();
        }

        /// <summary>
        /// Validation sits in the initializer because C# allows no statements before chaining to
        /// this(...). The ternary's default branch is never taken, since MemberValidation either
        /// throws or returns true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyDelTPrimaryBracedSlices(PyTPrimaryBracedSlices tPrimaryBSlices) : this(MemberValidation(tPrimaryBSlices) ? tPrimaryBSlices : default, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyTPrimaryBracedSlices tPrimaryBSlices)
        {
            // A null child raises ArgumentNullException naming the TPrimaryBSlices member.
            if (tPrimaryBSlices == null) {
                throw new ArgumentNullException("TPrimaryBSlices", "PyDelTPrimaryBracedSlices must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int only separates this overload from the validating internal one with the
        /// same first argument. It skips validation and sets no location info.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDelTPrimaryBracedSlices(PyTPrimaryBracedSlices tPrimaryBSlices, int __filler) // This order of arguments is used by the factory
            : base(0)
        {
            TPrimaryBSlices = tPrimaryBSlices;
        }

        /// <summary>
        /// This constructor must not be called directly as it may change from one version to another.
        /// You must instantiate this node using the <see cref="PyEmit"/> class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyDelTPrimaryBracedSlices(PyTPrimaryBracedSlices tPrimaryBSlices, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(tPrimaryBSlices) ? tPrimaryBSlices : default)
        {
        }

        /// <summary>
        /// Used once a location is known; passes false as the base's error flag, whereas the
        /// location-only overload below passes true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDelTPrimaryBracedSlices(ref LocationInfo locationInfo, PyTPrimaryBracedSlices tPrimaryBSlices)
            : base(ref locationInfo, false)
        {
            TPrimaryBSlices = tPrimaryBSlices;
        }

        /// <summary>
        /// Lets the caller choose the error flag while leaving the child null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDelTPrimaryBracedSlices(ref LocationInfo locationInfo, bool isError) : base(ref  locationInfo, isError) { }

        /// <summary>
        /// Called by Factory275.CreateErrorNode for the raw-text form; the child stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyDelTPrimaryBracedSlices(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Called by Factory275.CreateErrorNode for a location; passes true as the error flag and
        /// leaves the child null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyDelTPrimaryBracedSlices(ref LocationInfo locationInfo) : base(ref  locationInfo, true) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDelTPrimaryBracedSlices(PlainAtom node) : base(node) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Same constant as Builder.TypeId, so a builder and the node it builds report the same
            // type id.
            get { return PyConstants.DelTPrimaryBracedSlices; }
        }

        /// <summary>
        /// Returns the i-th slot of this node. Fills the given slot accordingly.
        /// <remarks>Used internally by Zenletia.Common.AST classes.</remarks>
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only valid one, matching a SlotCount of 1; any other index throws
            // ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(TPrimaryBSlices);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Returns the number of slots on this node.
        /// <remarks>Used internally by Zenletia.Common.AST classes.</remarks>
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary>
        /// Gets the type that provides factory services for this node.
        /// <remarks>Used by Zenletia.Common.AST.Factory classes.</remarks>
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<PyDelTPrimaryBracedSlices, Builder> Factory
        {
            get { return factory ?? (factory = new Factory275()); }
        }

        /// <summary>
        /// tPrimary and bracedSlices are not applied here but passed on to the child's own Copy,
        /// and the copied child is wrapped in a new node. TrackCopy then records the new node
        /// against the token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyDelTPrimaryBracedSlices Copy(PyTPrimary tPrimary = null, PyBracedSlices bracedSlices = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newCopy = (PyEmit.Instance.CreateDelTPrimaryBracedSlices(
                            this.TPrimaryBSlices.Copy(
                                tPrimary,
                                bracedSlices,
                                trackerTokenSource)));
            TrackCopy(newCopy, trackerTokenSource);
            return newCopy;
        }

        /// <summary>
        /// Gets a clone of this instance replacing the given node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Creates a new node from the child after ctx.Apply has processed it, so a replacement
            // beneath the child appears in the result while this node stays unchanged.
            return PyEmit.Instance.CreateDelTPrimaryBracedSlices(
                ctx.Apply(this.TPrimaryBSlices));
        }

        //------------------------------------------------------------
        // Class factory
        //------------------------------------------------------------

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory275 : Zenletia.Common.AST.Factory<PyDelTPrimaryBracedSlices, PyDelTPrimaryBracedSlices.Builder> //This node child of its Language node
        {
            protected override PyDelTPrimaryBracedSlices CreateErrorNode(ref LocationInfo location)
            {
                return new PyDelTPrimaryBracedSlices(ref location);
            }

            protected override PyDelTPrimaryBracedSlices CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyDelTPrimaryBracedSlices(text);
            }

            /// <summary>
            /// Starts a builder preloaded with the given node's child.
            /// </summary>
            public override Builder CreateBuilder(PyDelTPrimaryBracedSlices node)
            {
                return new Builder(node);
            }
        }

        //------------------------------------------------------------
        // Serialization
        //------------------------------------------------------------
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyDelTPrimaryBracedSlices>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(PyDelTPrimaryBracedSlices node, SerializerContext ctx)
            {
                // Writes the single child; CreateObject reads it back in the same position.
                ctx.Write(node.TPrimaryBSlices);
            }

            protected override PyDelTPrimaryBracedSlices CreateObject(SerializerContext ctx)
            {
                // Goes through the filler constructor, so a deserialized node receives the read
                // child without MemberValidation and without location info.
                return new PyDelTPrimaryBracedSlices((PyTPrimaryBracedSlices)ctx.Read(), 0);
            }
        }

        //------------------------------------------------------------
        // Builder
        //------------------------------------------------------------
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<PyDelTPrimaryBracedSlices>
        {
            /// <summary>
            /// Holds either a ready child or a nested builder for it, filled from the origin or by
            /// the members below.
            /// </summary>
            private BaseBuilder.Member<PyTPrimaryBracedSlices> tPrimaryBSlices;

            public Builder(PyDelTPrimaryBracedSlices origin = null) : base(origin)
            {
                if (origin != null) {
                    // Preloads the child so an unchanged builder rebuilds the same content.
                    tPrimaryBSlices.Value = origin.TPrimaryBSlices;
                }
            }

            public override int TypeId
            {
                get { return PyConstants.DelTPrimaryBracedSlices; }
            }

            public PyTPrimaryBracedSlices TPrimaryBSlices
            {
                get { return tPrimaryBSlices.Value; }
                // Null is refused at once with ArgumentNullException; SetValue also receives this
                // builder.
                set { tPrimaryBSlices.SetValue(value ?? throw new ArgumentNullException("value", "TPrimaryBSlices value can't be null."), this); }
            }

            public TBuilder GetTPrimaryBSlicesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyTPrimaryBracedSlices where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                // Obtains a builder for the child from the given factory through GetBuilder, so
                // the nested node can be edited before this one is built.
                return GetBuilder(factory, ref tPrimaryBSlices);
            }

            public PyTPrimaryBracedSlices.Builder GetTPrimaryBSlicesBuilder()
            {
                return GetTPrimaryBSlicesBuilder(PyTPrimaryBracedSlices.Factory);
            }

            public void SetTPrimaryBSlicesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyTPrimaryBracedSlices
            {
                tPrimaryBSlices.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<PyTPrimaryBracedSlices> GetTPrimaryBSlicesSlot()
            {
                // The static lambda returns the field by reference, so the proxy reads and writes
                // this builder's member itself rather than a copy.
                return CreateMemberProxy<PyDelTPrimaryBracedSlices.Builder, PyTPrimaryBracedSlices>(this, static builder => ref builder.tPrimaryBSlices);
            }

            protected override PyDelTPrimaryBracedSlices BuildImpl()
            {
                try {
                    // Unlike the StarredExpr builder, this always creates a new node through
                    // PyEmit, even when an origin exists, and passes no comments.
                    return PyEmit.Instance.DelTPrimaryBracedSlices(tPrimaryBSlices.GetValue());
                }
                catch (ArgumentNullException ane) {
                    // An ArgumentNullException thrown while reading the member or creating the
                    // node is rethrown as the builder's missing-member exception.
                    throw GetMissingMemberException(ane);
                }
            }
        }
    }
}
