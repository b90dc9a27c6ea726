/*
 * Models a Scala pattern-variable definition as a definition node with one child, an SclPatVarDef.
 * GetName, GetNames and GetTypeName forward to that child. Construction follows the same pattern
 * as the other definition nodes: internal constructors null-check the child, while a filler
 * constructor stores it unchecked for deserialization. The static factory supplies error nodes and
 * builders. Copy and Replace go through SclEmit, and the builder edits the single child.
 */
using Zenletia.Common.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclDefPatVarDef : SclDef
    {
        /// <summary>
        /// The only child, at slot 0; all name and type answers come from it.
        /// </summary>
        public readonly SclPatVarDef PatVarDef;

        public const string NodeName = "DefPatVarDef";

        public override string GetName()
        {
            return PatVarDef.GetName();
        }

        public override string[] GetNames()
        {
            return PatVarDef.GetNames();
        }

        public override string GetTypeName()
        {
            return PatVarDef.GetTypeName();
        }

        /// <summary>
        /// MemberValidation runs in the initializer and throws on null, otherwise returns true, so
        /// patVarDef is forwarded unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclDefPatVarDef(SclPatVarDef patVarDef) :
            this(MemberValidation(patVarDef) ? patVarDef : null, 0)
        { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclPatVarDef patVarDef)
        {
            // With a single child, a null patVarDef is reported as PatVarDef.
            var paramName = 
                patVarDef == null ? nameof(PatVarDef) :
            null;
            if (paramName != null) { throw new ArgumentNullException(paramName, $"{nameof(SclDefPatVarDef)} must not contain null members."); }
            return true;
        }

        /// <summary>
        /// Unchecked constructor. The int argument only separates it from the single-argument
        /// internal overload; the serializer uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclDefPatVarDef(SclPatVarDef patVarDef, int __filler) : base(0)
        {
            this.PatVarDef = patVarDef;
        }
        /// <summary>
        /// Validates, then keeps the source location through the protected constructor, which
        /// passes isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclDefPatVarDef(SclPatVarDef patVarDef, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(patVarDef) ? patVarDef : null)
        { }

        [ExcludeFromCodeCoverage]
        protected SclDefPatVarDef(ref LocationInfo locationInfo, SclPatVarDef patVarDef) : base(ref locationInfo, false)
        {
            this.PatVarDef = patVarDef;
        }

        /// <summary>
        /// Location plus explicit error flag; PatVarDef remains null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclDefPatVarDef(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error constructors for Factory36. The location form always marks an error, and neither
        /// sets PatVarDef.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclDefPatVarDef(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal SclDefPatVarDef(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected SclDefPatVarDef(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.DefPatVarDef; } }

        /// <summary>
        /// Only index 0 is valid and yields PatVarDef, matching SlotCount of 1. Any other index
        /// throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) { return slot.Fill(this.PatVarDef); }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary>
        /// Factory36 maps both error inputs to the error constructors and wraps an existing node in
        /// a Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory36 : Factory<SclDefPatVarDef, Builder>
        {
            protected override SclDefPatVarDef CreateErrorNode(ref LocationInfo location)
            {
                return new SclDefPatVarDef(ref location);
            }

            protected override SclDefPatVarDef CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclDefPatVarDef(text);
            }

            public override SclDefPatVarDef.Builder CreateBuilder(SclDefPatVarDef node)
            {
                return new Builder(node);
            }
        }

        private static Factory36 factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SclDefPatVarDef, Builder> Factory
        {
            // Created lazily on first read, then returned from the static field.
            get { return factory ?? (factory = new Factory36()); }
        }

        /// <summary>
        /// A null argument keeps the current PatVarDef. The new node goes to TrackCopy with the
        /// optional token source before it is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclDefPatVarDef Copy(SclPatVarDef patVarDef = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = SclEmit.Instance.CreateDefPatVarDef(
                patVarDef: patVarDef ?? PatVarDef);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        private const long uniqueKey = 637660379309293649;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclDefPatVarDef>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Writes the single child; CreateObject reads exactly one value back and casts it to
            /// SclPatVarDef.
            /// </summary>
            protected override void WriteChildren(SclDefPatVarDef node, SerializerContext ctx)
            {
                ctx.Write(node.PatVarDef);
            }
            /// <summary>
            /// The trailing 0 selects the filler constructor, so no null check happens on read.
            /// </summary>
            protected override SclDefPatVarDef CreateObject(SerializerContext ctx)
            {
                return new SclDefPatVarDef(
                patVarDef: (SclPatVarDef)ctx.Read(),
                0);
            }
        }

        /// <summary>
        /// Applies the replacer context to the one child and emits a new node from the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateDefPatVarDef(
                patVarDef: ctx.Apply(PatVarDef));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SclDefPatVarDef>
        {
            /// <summary>
            /// Starts the member from the origin's PatVarDef when an origin is given.
            /// </summary>
            public Builder(SclDefPatVarDef origin = null) : base(origin) { if (origin != null) { patVarDef.Value = origin.PatVarDef; } }
            public override int TypeId { get { return SclConstants.DefPatVarDef; } }
            Member<SclPatVarDef> patVarDef;
            /// <summary>
            /// Null assignments throw ArgumentNullException, so the member can only be replaced,
            /// not cleared.
            /// </summary>
            public SclPatVarDef PatVarDef { get { return patVarDef.Value; } set { patVarDef.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(PatVarDef)} value can't be null."), this); } }
            /// <summary>
            /// GetPatVarDefBuilder creates a child builder through the given factory,
            /// SetPatVarDefBuilder attaches one directly, and GetPatVarDefSlot exposes the member
            /// by reference.
            /// </summary>
            public TBuilder GetPatVarDefBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclPatVarDef where TBuilder : BaseBuilder, IAstBuilder<TNode> { return this.GetBuilder(factory, ref patVarDef); }
            public void SetPatVarDefBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclPatVarDef { patVarDef.SetBuilder(builder, this); }
            public MemberProxy<SclPatVarDef> GetPatVarDefSlot() { return CreateMemberProxy<Builder, SclPatVarDef>(this, (Builder builder) => ref builder.patVarDef); }

            /// <summary>
            ///      Builds <see cref="SclDefPatVarDef"/>
            /// </summary>
            protected override SclDefPatVarDef BuildImpl()
            {
                // With an origin, building means Origin.Copy with the current child and the
                // builder's CopyTrackerToken.
                if (Origin != null) { return Origin.Copy(patVarDef.GetValue(), CopyTrackerToken); }
                try
                {
                    // Without an origin, a fresh node is emitted from the child alone, with no
                    // Comments argument. A missing child's ArgumentNullException is rethrown
                    // through GetMissingMemberException.
                    return SclEmit.Instance.DefPatVarDef(
                        patVarDef: patVarDef.GetValue()
                    );
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

}
