/*
 * Represents a syntax-tree node holding exactly one PyStarAtom child, with the same services as
 * its sibling variants: validated construction, indexed slot access, copying, replacement,
 * serialization and a Builder. Internal constructors null-check the child, while the serializer
 * and the error paths store or skip it without checks. It differs in two places. Copy reuses the
 * given or existing atom instead of copying it through the child. A Builder created from an
 * existing node rebuilds through Copy, so the result is tracked as a copy; without an origin it
 * builds through PyEmit.
 */
#nullable enable

using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

 
namespace Snowflake.SnowConvert.Python.AST
{
    public class PyTWSAStar : PyTargetWithStarAtom
    {
        /// <summary>
        /// Assigned only by the non-error constructors; error nodes leave it unset.
        /// </summary>
        public readonly PyStarAtom StarAtom;
        public override string GetName()
        {
            return StarAtom.GetName();
        }
        public const string NodeName = "TWSAStar";
        /// <summary>
        /// The validation call sits in the constructor-initializer argument, so a null atom throws
        /// ArgumentNullException before any base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyTWSAStar(PyStarAtom starAtom) : this((MemberValidation(starAtom) ? starAtom : null), 0)
        {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyStarAtom starAtom)
        {
            string? missing = starAtom == null ? "StarAtom" : null;
            if (missing != null)
                throw new System.ArgumentNullException(missing, "PyTWSAStar must not contain null members.");
            return true;
        }
        /// <summary>
        /// The int parameter only selects this overload; the serializer calls it, so deserialized
        /// nodes bypass the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyTWSAStar(PyStarAtom starAtom, int __filler) : base(0)
        {
            this.StarAtom = starAtom;
        }
        /// <summary>
        /// Validates like the constructor above but keeps the source location, passing isError as
        /// false to mark a normal node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyTWSAStar(PyStarAtom starAtom, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(starAtom) ? starAtom : null))
        {
        }
        [ExcludeFromCodeCoverage]
        protected PyTWSAStar(ref LocationInfo locationInfo, PyStarAtom starAtom) : base(ref locationInfo, false)
        {
            this.StarAtom = starAtom;
        }
        //Error constructor
        [ExcludeFromCodeCoverage]
        protected PyTWSAStar(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        /* Constructor for error nodes*/
        [ExcludeFromCodeCoverage]
        protected internal PyTWSAStar(Sequence<PlainAtom> text) : base(text) { }
        /* Error node with just location information.*/
        [ExcludeFromCodeCoverage]
        protected internal PyTWSAStar(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected PyTWSAStar(PlainAtom node) : base(node) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.TWSAStar;
        /// <summary>
        /// Only index 0 is valid and returns the atom; any other index throws ArgumentException,
        /// matching SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(StarAtom);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        /// <summary>
        /// Tags this node type in serialized data through Serializer.Key and must differ from the
        /// other node types' keys.
        /// </summary>
        private const long uniqueKey = 638309936253162390L;

        private static Factory304 factory;
        /// <summary>
        /// Created lazily on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyTWSAStar, PyTWSAStar.Builder> Factory => factory ?? (factory = new Factory304());
        [ExcludeFromCodeCoverage]
        private class Factory304 : Factory<PyTWSAStar, PyTWSAStar.Builder>
        {
            protected override PyTWSAStar CreateErrorNode(ref LocationInfo location) { return new PyTWSAStar(ref location); }
            protected override PyTWSAStar CreateErrorNode(Sequence<PlainAtom> text) { return new PyTWSAStar(text); }

            public override Builder CreateBuilder(PyTWSAStar node) { return new Builder(node); }
        }
        /// <summary>
        /// No Copy call is made on the child: the given starAtom is used, or the current StarAtom
        /// when the argument is null. The new node comes from CreateTWSAStar and is registered with
        /// TrackCopy under the given token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyTWSAStar Copy(PyStarAtom starAtom = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyTWSAStar copy = PyEmit.Instance.CreateTWSAStar(starAtom ?? StarAtom);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateTWSAStar(ctx.Apply(StarAtom));
        }
        /// <summary>
        /// Exported as an ISerializerDelegate so MEF composition can find it; it writes and reads
        /// the single child in the same order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyTWSAStar>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PyTWSAStar node, SerializerContext ctx)
            {
                ctx.Write(node.StarAtom);
            }
            protected override PyTWSAStar CreateObject(SerializerContext ctx)
            {
                return new PyTWSAStar((PyStarAtom)ctx.Read(), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyTWSAStar>
        {
            private Member<PyStarAtom> starAtom;
            /// <summary>
            /// Preloads the member from the origin node, so building an unchanged builder
            /// reproduces the origin's atom.
            /// </summary>
            public Builder(PyTWSAStar origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.starAtom.Value = origin.StarAtom;
                }
            }
            public override int TypeId => PyConstants.TWSAStar;

            public PyStarAtom StarAtom
            {
                get => this.starAtom.Value;
                // Null is refused here, so the member is either unset or holds an atom.
                set
                {
                    this.starAtom.SetValue(value ?? throw new System.ArgumentNullException("value", "StarAtom value can't be null."), this);
                }
            }
            public TBuilder GetStarAtomBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyStarAtom where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref starAtom);
            public void SetStarAtomBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyStarAtom => starAtom.SetBuilder(builder, this);
            /// <summary>
            /// The static lambda returns the field by reference, so the proxy edits this builder's
            /// member in place.
            /// </summary>
            public MemberProxy<PyStarAtom> GetStarAtomSlot() => CreateMemberProxy<Builder, PyStarAtom>(this, static builder => ref builder.starAtom);
            /// <summary>
            /// With an origin, the build goes through Origin.Copy, passing the current atom and the
            /// builder's CopyTrackerToken, so the new node is tracked against the origin. Only
            /// builders without an origin reach PyEmit, where an ArgumentNullException from a
            /// missing atom is rewrapped by GetMissingMemberException.
            /// </summary>
            protected override PyTWSAStar BuildImpl()
            {
                if(Origin != null)
                {
                    return Origin.Copy(starAtom: starAtom.GetValue(), trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    return PyEmit.Instance.TWSAStar(starAtom.GetValue());
                }
                catch(ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
