namespace Snowflake.SnowConvert.Scala.AST
{
    using System;
    using System.Collections.Immutable;
    using Zenletia.Common.Tools;
    using Zenletia.Common.AST;

    /// <summary>
    /// Class that represents a trait template definition.
    /// </summary>
    /// <remarks>
    /// Grammar:
    ///   TmplDef: Trait=&quot;trait&quot; TraitDef=TraitDef
    /// </remarks>
    public class SclTmplDefTraitDef : SclTmplDef
    {
        /// <summary>
        /// Required token for literal &quot;trait&quot;.
        /// </summary>
        public readonly SclKeyword Trait;
        /// <summary>
        /// Required child node parsed by rule &lt;TraitDef&gt;.
        /// </summary>
        public readonly SclTraitDef TraitDef;

        #region Constants

        /// <summary>
        /// Value of <see cref="Compound.KindId"/> for this class.
        /// </summary>
        public const string NodeName = "TmplDefTraitDef";

        const long uniqueKey = 637648950481489266L;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="SclTmplDefTraitDef"/> class with the specified field values.
        /// </summary>
        /// <param name="trait">
        /// Required node for <see cref="Trait"/> field.
        /// </param>
        /// <param name="traitDef">
        /// Required node for <see cref="TraitDef"/> field.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// Any of the parameters is <see langword="null"/>.
        /// </exception>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclTmplDefTraitDef(SclKeyword trait, SclTraitDef traitDef) : this(MemberValidation(trait, traitDef) ? trait : null, traitDef, default)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SclKeyword trait, SclTraitDef traitDef)
        {
            var memberName = trait == null ? nameof(Trait) : traitDef == null ? nameof(TraitDef) : null;
            if (memberName != null)
                throw new ArgumentNullException(memberName, $"{nameof(SclTmplDefTraitDef)} must not contain null members.");
            return true;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclTmplDefTraitDef(SclKeyword trait, SclTraitDef traitDef, int __filler)
            : base(0)
        {
            Trait = trait;
            TraitDef = traitDef;
        }

        #endregion

        #region AST Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="SclTmplDefTraitDef"/> class.
        /// </summary>
        /// <param name="locationInfo">
        /// The location in the tree for the node.
        /// </param>
        /// <param name="trait">
        /// Required node for <see cref="Trait"/> field.
        /// </param>
        /// <param name="traitDef">
        /// Required node for <see cref="TraitDef"/> field.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclTmplDefTraitDef(SclKeyword trait, SclTraitDef traitDef, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(trait, traitDef) ? trait : null, traitDef)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SclTmplDefTraitDef"/> class.
        /// </summary>
        /// <param name="locationInfo"></param>
        /// <param name="trait"></param>
        /// <param name="traitDef"></param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclTmplDefTraitDef(ref LocationInfo locationInfo, SclKeyword trait, SclTraitDef traitDef) : base(ref locationInfo, false)
        {
            Trait = trait;
            TraitDef = traitDef;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SclTmplDefTraitDef"/> class.
        /// </summary>
        /// <param name="locationInfo"></param>
        /// <param name="isError"></param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclTmplDefTraitDef(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SclTmplDefTraitDef"/> class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclTmplDefTraitDef(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SclTmplDefTraitDef"/> class to be an error node.
        /// </summary>
        /// <param name="locationInfo"></param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclTmplDefTraitDef(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SclTmplDefTraitDef"/> class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclTmplDefTraitDef(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Gets the <see cref="Compound.KindId"/> value.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.TmplDefTraitDef;

        /// <summary>
        /// Gets the slot corresponding to the specified <paramref name="index"/>.
        /// </summary>
        /// <param name="index">An integer between 0 (inclusive) and <see cref="SlotCount"/> (exclusive).</param>
        /// <param name="slot"></param>
        /// <returns>Position after the filled slot</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) => index switch
        {
            0 => slot.Fill(Trait),
            1 => slot.Fill(TraitDef),
            _ => throw new ArgumentException("Index out of bounds"),
        };

        /// <summary>
        /// Gets the number of slots this AST node contains.
        /// </summary>
        /// <remarks>
        /// This may be greater than the actual number of properties of this object.
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        #endregion

        #region Factory

        static Factory74 factory;

        /// <summary>
        /// Gets the node factory for this type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SclTmplDefTraitDef, Builder> Factory => factory ?? (factory = new Factory74());

        #endregion

        #region Properties

        #region Members as string

        public override string GetName() => TraitDef.GetName();

        public override string[] GetNames() => TraitDef.GetNames();

        public override string GetTypeName() => TraitDef.GetTypeName();

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Create a copy of this node.
        /// </summary>
        /// <param name="traitDef"></param>
        /// <param name="trackerTokenSource">A WithCopyTracking token source used to track instances of Copy calls.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclTmplDefTraitDef Copy(SclTraitDef traitDef = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = SclEmit.Instance.CreateTmplDefTraitDef(Trait, traitDef ?? TraitDef);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateTmplDefTraitDef(ctx.Apply((SclKeyword)Trait), ctx.Apply((SclTraitDef)TraitDef));
        }

        #endregion

        #region Auxiliary Types

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class Factory74 : Factory<SclTmplDefTraitDef, Builder>
        {
            protected override SclTmplDefTraitDef CreateErrorNode(ref LocationInfo location) => new SclTmplDefTraitDef(ref location);
            protected override SclTmplDefTraitDef CreateErrorNode(Sequence<PlainAtom> text) => new SclTmplDefTraitDef(text);

            public override Builder CreateBuilder(SclTmplDefTraitDef node) => new Builder(node);
        }

        /// <summary>
        /// Implements the CST serializer for this slot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclTmplDefTraitDef>
        {
            public override long Key { get; } = SclTmplDefTraitDef.uniqueKey;

            protected override void WriteChildren(SclTmplDefTraitDef node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Trait);
                ctx.Write(node.TraitDef);
            }

            protected override SclTmplDefTraitDef CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) => new SclTmplDefTraitDef((SclKeyword)ctx.Read(), (SclTraitDef)ctx.Read(), default);
        }

        #endregion

        #region Builder

        /// <summary>
        /// Represents a builder for constructing new instances of the <see cref="SclTmplDefTraitDef"/> class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclTmplDefTraitDef>
        {
            Member<SclTraitDef> traitDef;

            public Builder(SclTmplDefTraitDef origin = null) : base(origin)
            {
                if (origin != null)
                {
                    traitDef.Value = origin.TraitDef;
                }
            }

            public override int TypeId => SclConstants.TmplDefTraitDef;

            public SclTraitDef TraitDef
            {
                get => traitDef.Value;
                set => traitDef.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TraitDef value can't be null."), this);
            }

            public TBuilder GetTraitDefBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclTraitDef
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SclTraitDef, TNode, TBuilder>(factory, ref traitDef);
            }
            public void SetTraitDefBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclTraitDef
            {
                traitDef.SetBuilder(builder, this);
            }
            public MemberProxy<SclTraitDef> GetTraitDefSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.traitDef);
            }

            protected override SclTmplDefTraitDef BuildImpl()
            {
                if (Origin != null) {
                    return Origin.Copy(traitDef.GetValue(), CopyTrackerToken);
                }

                try {
                    return SclEmit.Instance.TmplDefTraitDef(traitDef.GetValue(), Comments);
                }
                catch (ArgumentNullException exception) {
                    throw GetMissingMemberException(exception);
                }
            }
        }
        #endregion
    }
}
