namespace Snowflake.SnowConvert.Scala.AST
{
    using System;
    using System.Collections.Immutable;
    using Zenletia.Common.Tools;
    using Zenletia.Common.AST;

    /// <summary>
    /// Class that represents a class template definition.
    /// </summary>
    /// <remarks>
    /// Grammar:
    ///   TmplDef: (Case=&quot;case&quot;?) Class=(&quot;class&quot;) ClassDef=ClassDef
    /// </remarks>
    public class SclTmplDefClassDef : SclTmplDef
    {
        /// <summary>
        /// Optional token for &quot;case&quot;.
        /// </summary>
        public readonly Option<SclKeyword> Case;
        /// <summary>
        /// Required token for &quot;class&quot; keyword.
        /// </summary>
        public readonly SclKeyword Class;
        /// <summary>
        /// Required child node parsed by rule &lt;ClassDef&gt;.
        /// </summary>
        public readonly SclClassDef ClassDef;

        #region Constants

        /// <summary>
        /// Value of <see cref="Compound.KindId"/> for this class.
        /// </summary>
        public const string NodeName = "TmplDefClassDef";

        const long uniqueKey = 637638385171347844L;

        #endregion

        #region Construction

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SclKeyword @class, SclClassDef classDef)
        {
            var memberName = @class == null ? nameof(Class) : classDef == null ? nameof(ClassDef) : null;
            if (memberName != null)
                throw new ArgumentNullException(memberName, $"{nameof(SclTmplDefClassDef)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SclTmplDefClassDef"/> class with the specified field values.
        /// </summary>
        /// <param name="case">
        /// Optional node for <see cref="Case"/> field.
        /// </param>
        /// <param name="class">
        /// Required node for <see cref="Class"/> field.
        /// </param>
        /// <param name="classDef">
        /// Required node for <see cref="ClassDef"/> field.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclTmplDefClassDef(Option<SclKeyword> @case, SclKeyword @class, SclClassDef classDef, int __filler)
            : base(0)
        {
            Case = @case;
            Class = @class;
            ClassDef = classDef;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclTmplDefClassDef(Option<SclKeyword> @case, SclKeyword @class, SclClassDef classDef)
            : this(@case, MemberValidation(@class, classDef) ? @class : default, classDef, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclTmplDefClassDef(Option<SclKeyword> @case, SclKeyword @class, SclClassDef classDef, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, @case, MemberValidation(@class, classDef) ? @class : default, classDef)
        {
        }

        #endregion

        #region AST Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="SclTmplDefClassDef"/> class.
        /// </summary>
        /// <param name="locationInfo">
        /// The location in the tree for the node.
        /// </param>
        /// <param name="case">
        /// Optional node for <see cref="Case"/> field.
        /// </param>
        /// <param name="class">
        /// Required node for <see cref="Class"/> field.
        /// </param>
        /// <param name="classDef">
        /// Required node for <see cref="ClassDef"/> field.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclTmplDefClassDef(ref LocationInfo locationInfo, Option<SclKeyword> @case, SclKeyword @class, SclClassDef classDef) : base(ref locationInfo, false)
        {
            Case = @case;
            Class = @class;
            ClassDef = classDef;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SclTmplDefClassDef"/> class.
        /// </summary>
        /// <param name="locationInfo"></param>
        /// <param name="isError"></param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclTmplDefClassDef(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SclTmplDefClassDef"/> class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclTmplDefClassDef(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SclTmplDefClassDef"/> class to be an error node.
        /// </summary>
        /// <param name="locationInfo"></param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclTmplDefClassDef(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SclTmplDefClassDef"/> class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclTmplDefClassDef(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Gets the <see cref="Compound.KindId"/> value.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.TmplDefClassDef;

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
            1 => slot.Fill(Class),
            2 => slot.Fill(ClassDef),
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

        static Factory72 factory;

        /// <summary>
        /// Gets the node factory for this type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SclTmplDefClassDef, Builder> Factory => factory ?? (factory = new Factory72());

        #endregion

        #region Properties

        #region Members as string

        public override string GetName() => ClassDef.GetName();

        public override string[] GetNames() => ClassDef.GetNames();

        public override string GetTypeName() => ClassDef.GetTypeName();

        public override string[] GetParamTypes() => ClassDef.GetParamTypes();

        public override string[] GetTypeParamNames() => ClassDef.GetTypeParamNames();

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Create a copy of this node.
        /// </summary>
        /// <param name="case"></param>
        /// <param name="classDef"></param>
        /// <param name="trackerTokenSource">A WithCopyTracking token source used to track instances of Copy calls.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclTmplDefClassDef Copy(bool? @case = null, SclClassDef classDef = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = SclEmit.Instance.CreateTmplDefClassDef(@case.HasValue ? @case.Value ? (Option<SclKeyword>)(SclKeyword)Keyword.Case : (Option<SclKeyword>)Option.Empty : Case, Class, classDef ?? ClassDef);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateTmplDefClassDef(ctx.Apply((Option<SclKeyword>)Case), ctx.Apply((SclKeyword)Class), ctx.Apply((SclClassDef)ClassDef));
        }

        #endregion

        #region Auxiliary Types

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class Factory72 : Factory<SclTmplDefClassDef, Builder>
        {
            protected override SclTmplDefClassDef CreateErrorNode(ref LocationInfo location) => new SclTmplDefClassDef(ref location);
            protected override SclTmplDefClassDef CreateErrorNode(Sequence<PlainAtom> text) => new SclTmplDefClassDef(text);

            public override Builder CreateBuilder(SclTmplDefClassDef node) => new Builder(node);
        }

        /// <summary>
        /// Implements the CST serializer for this slot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclTmplDefClassDef>
        {
            public override long Key { get; } = SclTmplDefClassDef.uniqueKey;

            protected override void WriteChildren(SclTmplDefClassDef node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                node.Case.Serialize(ctx);
                ctx.Write(node.Class);
                ctx.Write(node.ClassDef);
            }

            protected override SclTmplDefClassDef CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) => new SclTmplDefClassDef(Option<SclKeyword>.Read(ctx), (SclKeyword)ctx.Read(), (SclClassDef)ctx.Read(), default);
        }

        #endregion

        #region Builder

        /// <summary>
        /// Represents a builder for constructing new instances of the <see cref="SclTmplDefClassDef"/> class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclTmplDefClassDef>
        {
            bool? case_;
            Member<SclClassDef> classDef;

            public Builder(SclTmplDefClassDef origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Case.HasValue)
                        case_ = true;
                    classDef.Value = origin.ClassDef;
                }
            }

            public override int TypeId => SclConstants.TmplDefClassDef;

            public bool? Case
            {
                get => case_;
                set { case_ = value; SetModified(); }
            }

            public SclClassDef ClassDef
            {
                get => classDef.Value;
                set => classDef.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ClassDef value can't be null."), this);
            }

            public TBuilder GetClassDefBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclClassDef
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SclClassDef, TNode, TBuilder>(factory, ref classDef);
            }
            public Snowflake.SnowConvert.Scala.AST.SclClassDef.Builder GetClassDefBuilder()
            {
                return GetClassDefBuilder<SclClassDef, SclClassDef.Builder>(SclClassDef.Factory);
            }
            public void SetClassDefBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclClassDef
            {
                classDef.SetBuilder(builder, this);
            }
            public MemberProxy<SclClassDef> GetClassDefSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.classDef);
            }

            protected override SclTmplDefClassDef BuildImpl()
            {
                if (Origin != null) {
                    return Origin.Copy(case_, classDef.GetValue(), CopyTrackerToken);
                }

                try {
                    return SclEmit.Instance.TmplDefClassDef(classDef.GetValue(), case_, Comments);
                }
                catch (ArgumentNullException exception) {
                    throw GetMissingMemberException(exception);
                }
            }
        }
        #endregion
    }
}
