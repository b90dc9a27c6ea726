/*
 * Wraps a single SclUnit child in an immutable compound node of the Scala syntax tree. It also
 * carries a nested Builder for edits, a Serializer for persistence and a private NodeFactory for
 * error nodes. The internal constructors check that the unit is non-null and then forward to
 * protected constructors that take either an extra int or a source location. The Serializer calls
 * the unvalidated int overload directly. Tree walkers reach the child through GetSlot and
 * SlotCount, while Copy and Replace build a fresh node through SclEmit.Instance instead of
 * changing this one.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Scala;

// DO NOT MODIFY THIS FILE by hand: It was generated with the ASTree2 tool
namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclNotebook : SclCompound
    {
        // Children
        public readonly SclUnit Unit;

        public const string NodeName = "Notebook";

        /// <summary>
        /// Cached NodeFactory, created by the Factory getter on first access and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Value returned by Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 638124899229689365;

        /// <summary>
        /// MemberValidation runs before the chained call and throws ArgumentNullException on a null
        /// unit, so the ternary never yields null. A null Unit can only arrive through the
        /// protected or error constructors.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        /// <summary>
        /// Create a new instance of SclNotebook that represents a valid snowscala program.
        /// </summary>
        internal SclNotebook(SclUnit unit) : this(MemberValidation(unit) ? unit : null, 0)
        {

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclUnit unit)
        {
            // Names the offending member so the exception's parameter name reads "Unit".
            var nullMember = unit == null ? "Unit" : null;

            if(nullMember != null) {
                throw new System.ArgumentNullException(nullMember, "SclNotebook must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The int parameter is never read. It only separates this unvalidated overload from the
        /// validated one with the same SclUnit signature, and base(0) gets no location info.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclNotebook(SclUnit unit, int __filler) : base(0)
        {
            this.Unit = unit;
        }

        /// <summary>
        /// Same validation as the first constructor, but the node keeps the given source location
        /// and is passed to the base as a non-error node (false).
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclNotebook(SclUnit unit, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(unit) ? unit : null)
        {

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclNotebook(ref LocationInfo locationInfo, SclUnit unit) : base(ref locationInfo, false)
        {
            this.Unit = unit;
        }

        /// <summary>
        /// The error-node constructors leave Unit null. NodeFactory uses the LocationInfo-only
        /// form, which passes true as the error flag, and the text form.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclNotebook(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclNotebook(Sequence<PlainAtom> text) : base(text) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclNotebook(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclNotebook(PlainAtom node) : base(node) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.Notebook; } }

        /// <summary>
        /// Slot 0 is the only child. Valid indexes run from 0 to SlotCount - 1 and must stay in
        /// step with SlotCount; any other index throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index) {
                case 0: return slot.Fill(Unit);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SclNotebook, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Every argument is handed unchanged to Unit.Copy, and CreateNotebook wraps the copied
        /// unit in a new notebook, leaving this node as it was. TrackCopy then receives the new
        /// node and the token source, which may be null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclNotebook Copy(
                                Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclPackage, Snowflake.SnowConvert.Scala.AST.SclSemi> packages = default,
                                Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclPunctuator> newLine = default,
                                Zenletia.Common.AST.Option<SclTopStatSeq>? definitions = default,
                                Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SclEmit.Instance.CreateNotebook(this.Unit.Copy(packages, newLine, definitions, trackerTokenSource));
            TrackCopy(result, trackerTokenSource);
            return result;
        }


        /// <summary>
        /// ctx.Apply maps the Unit child and a new notebook is built from the result.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateNotebook(ctx.Apply(this.Unit));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SclNotebook, Builder>
        {
            protected override SclNotebook CreateErrorNode(ref LocationInfo location)
            {
                return new SclNotebook(ref location);
            }

            protected override SclNotebook CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclNotebook(text);
            }

            public override Builder CreateBuilder(SclNotebook node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through System.ComponentModel.Composition as an ISerializerDelegate.
        /// WriteChildren and CreateObject must agree on the order of children, which here is the
        /// single Unit.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclNotebook>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SclNotebook node, Zenletia.Common.Serialization.SerializerContext ctx) {
                ctx.Write(node.Unit);
            }

            protected override SclNotebook CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
                // Uses the int-filler constructor, so reading back skips MemberValidation.
                return new SclNotebook((SclUnit)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Mutable counterpart of the node. Member&lt;SclUnit&gt; can hold either a finished
        /// SclUnit or a nested builder for one, and BuildImpl prefers the builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclNotebook>
        {
            private Member<SclUnit> unit;

            /// <summary>
            /// Seeds Unit from the origin so edits start from the existing node.
            /// </summary>
            public Builder(SclNotebook origin = null) : base(origin)
            {
                if(origin != null) {
                    this.unit.Value = origin.Unit;
                }
            }

            public override int TypeId
            {
                get { return SclConstants.Notebook; }
            }

            public SclUnit Unit
            {
                get { return this.unit.Value; }
                set {
                    // Null is refused before SetValue, which also receives this builder.
                    this.unit.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Unit value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets a builder for Unit from the given factory through the IBaseBuilder interface.
            /// The member is passed by ref so the result can be stored in this builder's own field.
            /// </summary>
            public TBuilder GetUnitBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclUnit
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {

                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclUnit, TNode, TBuilder>(factory, ref this.unit);
            }

            public SclUnit.Builder GetUnitBuilder()
            {
                // Shortcut that uses SclUnit's own factory and builder type.
                return GetUnitBuilder<SclUnit, SclUnit.Builder>(SclUnit.Factory);
            }

            public void SetUnitBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclUnit
            {
                this.unit.SetBuilder((IAstBuilder<SclUnit>)builder, this);
            }

            public MemberProxy<SclUnit> GetUnitSlot()
            {
                // Member is a struct, so the ref-returning lambda lets the proxy reach this
                // builder's own field rather than a copy of it.
                return CreateMemberProxy(this, (builder => ref builder.unit));
            }

            /// <summary>
            /// Builds a new node even when an origin was given, taking the nested Unit builder's
            /// result if there is one and the stored Unit otherwise. An ArgumentNullException from
            /// creation, such as for a missing Unit, is rethrown through GetMissingMemberException.
            /// </summary>
            protected override SclNotebook BuildImpl()
            {
                try {

                    return SclEmit.Instance.Notebook(
                        ((IBuilder<SclUnit>)this.unit.Builder)?.Build() ?? this.unit.Value
                    );
                }
                catch (System.ArgumentNullException exc){
                    throw GetMissingMemberException(exc);
                }
            }
        }

    }
}
