namespace Snowflake.SnowConvert.Scala.AST
{
    using System;
    using System.Collections.Immutable;
    using Zenletia.Common.Tools;
    using Zenletia.Common.AST;

    /// <summary>
    /// Class that represents an object template definition.
    /// </summary>
    /// <remarks>
    /// Grammar:
    ///   TmplDef: (Case=&quot;case&quot;?) Object=(&quot;object&quot;) ObjectDef=ObjectDef
    /// </remarks>
    public class SclTmplDefObjectDef : SclTmplDef
    {
        /// <summary>
        /// Optional token for &quot;case&quot;.
        /// </summary>
        public readonly Option<SclKeyword> Case;
        /// <summary>
        /// Required token for &quot;object&quot; keyword.
        /// </summary>
        public readonly SclKeyword Object;
        /// <summary>
        /// Required child node parsed by rule &lt;ObjectDef&gt;.
        /// </summary>
        public readonly SclObjectDef ObjectDef;

        #region Constants

        /// <summary>
        /// Value of <see cref="Compound.KindId"/> for this class.
        /// </summary>
        public const string NodeName = "TmplDefObjectDef";

        const long uniqueKey = 637638469747643783L;

        #endregion

        #region Construction

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SclKeyword @object, SclObjectDef objectDef)
        {
            var memberName = @object == null ? nameof(Object) : objectDef == null ? nameof(ObjectDef) : null;
            if (memberName != null)
                throw new ArgumentNullException(memberName, $"{nameof(SclTmplDefObjectDef)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SclTmplDefObjectDef"/> class with the specified field values.
        /// </summary>
        /// <param name="case">
        /// Optional node for <see cref="Case"/> field.
        /// </param>
        /// <param name="object">
        /// Required node for <see cref="Object"/> field.
        /// </param>
        /// <param name="objectDef">
        /// Required node for <see cref="ObjectDef"/> field.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclTmplDefObjectDef(Option<SclKeyword> @case, SclKeyword @object, SclObjectDef objectDef, int __filler)
            : base(0)
        {
            Case = @case;
            Object = @object;
            ObjectDef = objectDef;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclTmplDefObjectDef(Option<SclKeyword> @case, SclKeyword @object, SclObjectDef objectDef)
            : this(@case, MemberValidation(@object, objectDef) ? @object : default, objectDef, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclTmplDefObjectDef(Option<SclKeyword> @case, SclKeyword @object, SclObjectDef objectDef, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, @case, MemberValidation(@object, objectDef) ? @object : default, objectDef)
        {
        }

        #endregion

        #region AST Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="SclTmplDefObjectDef"/> class.
        /// </summary>
        /// <param name="locationInfo">
        /// The location in the tree for the node.
        /// </param>
        /// <param name="case">
        /// Optional node for <see cref="Case"/> field.
        /// </param>
        /// <param name="object">
        /// Required node for <see cref="Object"/> field.
        /// </param>
        /// <param name="objectDef">
        /// Required node for <see cref="ObjectDef"/> field.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclTmplDefObjectDef(ref LocationInfo locationInfo, Option<SclKeyword> @case, SclKeyword @object, SclObjectDef objectDef) : base(ref locationInfo, false)
        {
            Case = @case;
            Object = @object;
            ObjectDef = objectDef;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SclTmplDefObjectDef"/> class.
        /// </summary>
        /// <param name="locationInfo"></param>
        /// <param name="isError"></param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclTmplDefObjectDef(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SclTmplDefObjectDef"/> class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclTmplDefObjectDef(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SclTmplDefObjectDef"/> class to be an error node.
        /// </summary>
        /// <param name="locationInfo"></param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclTmplDefObjectDef(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SclTmplDefObjectDef"/> class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclTmplDefObjectDef(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Gets the <see cref="Compound.KindId"/> value.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.TmplDefObjectDef;

        /// <summary>
        /// Gets the slot corresponding to the specified <paramref name="index"/>.
        /// </summary>
        /// <param name="index">An integer between 0 (inclusive) and <see cref="SlotCount"/> (exclusive).</param>
        /// <param name="slot"></param>
        /// <returns>Position after the filled slot</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) => index switch
        {
            0 => Case.Fill(ref slot),
            1 => slot.Fill(Object),
            2 => slot.Fill(ObjectDef),
            _ => throw new ArgumentException("Index out of bounds"),
        };

        /// <summary>
        /// Gets the number of slots this AST node contains.
        /// </summary>
        /// <remarks>
        /// This may be greater than the actual number of properties of this object.
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        #endregion

        #region Factory

        static Factory73 factory;

        /// <summary>
        /// Gets the node factory for this type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SclTmplDefObjectDef, Builder> Factory => factory ?? (factory = new Factory73());

        #endregion

        #region Properties

        #region Members as string

        public override string GetName() => ObjectDef.GetName();

        public override string[] GetNames() => new string[] { GetName() };

        public override string GetTypeName() => null;

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Create a copy of this node.
        /// </summary>
        /// <param name="case"></param>
        /// <param name="objectDef"></param>
        /// <param name="trackerTokenSource">A WithCopyTracking token source used to track instances of Copy calls.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclTmplDefObjectDef Copy(bool? @case = null, SclObjectDef objectDef = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = SclEmit.Instance.CreateTmplDefObjectDef(@case.HasValue ? @case.Value ? (Option<SclKeyword>)(SclKeyword)Keyword.Case : (Option<SclKeyword>)Option.Empty : Case, Object, objectDef ?? ObjectDef);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateTmplDefObjectDef(ctx.Apply((Option<SclKeyword>)Case), ctx.Apply((SclKeyword)Object), ctx.Apply((SclObjectDef)ObjectDef));
        }

        #endregion

        #region Auxiliary Types

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class Factory73 : Factory<SclTmplDefObjectDef, Builder>
        {
            protected override SclTmplDefObjectDef CreateErrorNode(ref LocationInfo location) => new SclTmplDefObjectDef(ref location);
            protected override SclTmplDefObjectDef CreateErrorNode(Sequence<PlainAtom> text) => new SclTmplDefObjectDef(text);

            public override Builder CreateBuilder(SclTmplDefObjectDef node) => new Builder(node);
        }

        /// <summary>
        /// Implements the CST serializer for this slot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclTmplDefObjectDef>
        {
            public override long Key { get; } = SclTmplDefObjectDef.uniqueKey;

            protected override void WriteChildren(SclTmplDefObjectDef node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                node.Case.Serialize(ctx);
                ctx.Write(node.Object);
                ctx.Write(node.ObjectDef);
            }

            protected override SclTmplDefObjectDef CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) => new SclTmplDefObjectDef(Option<SclKeyword>.Read(ctx), (SclKeyword)ctx.Read(), (SclObjectDef)ctx.Read(), default);
        }

        #endregion

        #region Builder

        /// <summary>
        /// Represents a builder for constructing new instances of the <see cref="SclTmplDefObjectDef"/> class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclTmplDefObjectDef>
        {
            bool? case_;
            Member<SclObjectDef> objectDef;

            public Builder(SclTmplDefObjectDef origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Case.HasValue)
                        case_ = true;
                    objectDef.Value = origin.ObjectDef;
                }
            }

            public override int TypeId => SclConstants.TmplDefObjectDef;

            public bool? Case
            {
                get => case_;
                set { case_ = value; SetModified(); }
            }

            public SclObjectDef ObjectDef
            {
                get => objectDef.Value;
                set => objectDef.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ObjectDef value can't be null."), this);
            }

            public TBuilder GetObjectDefBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclObjectDef
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SclObjectDef, TNode, TBuilder>(factory, ref objectDef);
            }
            public void SetObjectDefBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclObjectDef
            {
                objectDef.SetBuilder(builder, this);
            }
            public MemberProxy<SclObjectDef> GetObjectDefSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.objectDef);
            }

            protected override SclTmplDefObjectDef BuildImpl()
            {
                if (Origin != null) {
                    return Origin.Copy(case_, objectDef.GetValue(), CopyTrackerToken);
                }

                try {
                    return SclEmit.Instance.TmplDefObjectDef(objectDef.GetValue(), case_, Comments);
                }
                catch (ArgumentNullException exception) {
                    throw GetMissingMemberException(exception);
                }
            }
        }
        #endregion
    }
}
