/*
 * Represents a SET SERDE alter-table action as an immutable node. The node holds a SET keyword, a
 * SERDE keyword, a class-name literal and an optional WITH SERDE PROPERTIES child. Public
 * construction runs MemberValidation inside the constructor chain, so null required members are
 * rejected before the protected constructors assign fields; error-node constructors keep only a
 * location or raw text. GetSlot, SlotCount and the nested Serializer all walk the four children in
 * one fixed order and must be changed together. The nested Builder edits only the class name and
 * the properties: with an origin it goes through Copy, otherwise it asks SparkEmit for a new node.
 */
using System;

using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;

using System.Collections.Immutable;
using System.ComponentModel.Composition;

using Zenletia.Common;

using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.AnsiSql.AST;

using Miberia.Hv.Sql.Ast;

namespace Miberia.Spark.Sql.Ast
{

    [Category("DDL Content", true)]
    [GrammarElement("SET SERDE", true, false)]
    public class SparkSetSerde : SqlAlterTableAction, ISparkAst
    {
        public readonly SqlKeyword Set;
        public readonly SparkKeyword Serde;
        public readonly SqlLiteralExpr SerdeClassName;
        /// <summary>
        /// Optional child; GetSlot and the serializer hand it to the Option's own Fill and
        /// Serialize, so the empty case is settled there rather than by null checks in this class.
        /// </summary>
        public readonly Option<SparkWithSerdeProperties> WithSerdeProperties;

        public const string NodeName = "SetSerde";
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key, which the serialization framework uses to tell this node
        /// type apart, so it should stay unique and unchanged.
        /// </summary>
        private const long uniqueKey = 639276723765211886L;

        /// <summary>
        /// Copying SparkLanguageServices.InitToken here ensures that type is initialized before any
        /// instance of this class exists.
        /// </summary>
        static SparkSetSerde()
        {
            InitToken = SparkLanguageServices.InitToken;
        }

        /// <summary>
        /// The validation runs as part of the argument list passed to the chained constructor, so
        /// an ArgumentNullException is thrown before any field is set; the trailing 0 only selects
        /// the protected overload without location info.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkSetSerde(SqlKeyword set, SparkKeyword serde, SqlLiteralExpr serdeClassName, Option<SparkWithSerdeProperties> withSerdeProperties)
            : this(
                MemberValidation(set, serde, serdeClassName) ? set : null
                , serde
                , serdeClassName
                , withSerdeProperties
                , 0 
                )
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword set, SparkKeyword serde, SqlLiteralExpr serdeClassName)
        {
            // The members are checked in declaration order, so when Set and Serde are both null,
            // the exception names Set. WithSerdeProperties is not checked because it is an Option.
            var paramName =
                set is null ? "Set" :
                serde is null ? "Serde" :
                serdeClassName is null ? "SerdeClassName" :
                 null
            ;

            if (paramName != null)
                throw new ArgumentNullException(paramName, $"SparkSetSerde must not contain null members.");
            else
                return true;
        }

        /// <summary>
        /// __filler only separates this overload from the internal four-argument one; it assigns
        /// members without validation and is the one Serializer.CreateObject uses to rebuild a node
        /// from the values it reads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkSetSerde(SqlKeyword set, SparkKeyword serde, SqlLiteralExpr serdeClassName, Option<SparkWithSerdeProperties> withSerdeProperties, 
            int __filler)
            : base(0)
        {
            ReferenceEquals(InitToken, null);

            Set = set;
            Serde = serde;
            SerdeClassName = serdeClassName;
            WithSerdeProperties = withSerdeProperties;

        }

        /// <summary>
        /// Same validation as the first internal constructor, but the source position is also
        /// passed on through the ref LocationInfo.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkSetSerde(SqlKeyword set, SparkKeyword serde, SqlLiteralExpr serdeClassName, Option<SparkWithSerdeProperties> withSerdeProperties, ref LocationInfo locationInfo)
            : this(ref locationInfo
                , MemberValidation(set, serde, serdeClassName) ? set : null
                , serde
                , serdeClassName
                , withSerdeProperties
                )
        {
        }

        [ExcludeFromCodeCoverage]
        protected SparkSetSerde(ref LocationInfo locationInfo, SqlKeyword set, SparkKeyword serde, SqlLiteralExpr serdeClassName, Option<SparkWithSerdeProperties> withSerdeProperties)
            : base(ref locationInfo, isError: false)
        {
            ReferenceEquals(InitToken, null);

            Set = set;
            Serde = serde;
            SerdeClassName = serdeClassName;
            WithSerdeProperties = withSerdeProperties;

        }

        /// <summary>
        /// Error-node path: no members are assigned, so Set, Serde and SerdeClassName stay null and
        /// WithSerdeProperties keeps its default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkSetSerde(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError: isError)
        {
            ReferenceEquals(InitToken, null);
        }

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode for a text sequence; as with the location error
        /// node, no members are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkSetSerde(Sequence<PlainAtom> text)
            : base(text)
        {
            ReferenceEquals(InitToken, null);
        }

        [ExcludeFromCodeCoverage]
        protected internal SparkSetSerde(ref LocationInfo locationInfo)
            : this(ref locationInfo, isError: true)
        {
            ReferenceEquals(InitToken, null);
        }

        [ExcludeFromCodeCoverage]
        protected SparkSetSerde(PlainAtom node) : base(node)
        {
            ReferenceEquals(InitToken, null);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get => SparkConstants.SetSerde; }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The slot order is 0 Set, 1 Serde, 2 SerdeClassName, 3 WithSerdeProperties, which
            // matches SlotCount of 4 and the write order in WriteChildren; any other index throws
            // ArgumentException.
            switch(index)
            {
                case 0:
                    return slot.Fill(Set);
                case 1:
                    return slot.Fill(Serde);
                case 2:
                    return slot.Fill(SerdeClassName);
                case 3:
                    return WithSerdeProperties.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount{ get => 4; }

        /// <summary>
        /// The factory is created on first access and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SparkSetSerde, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Set and Serde cannot be replaced, and a null argument keeps the current value. For
        /// example, Copy(withSerdeProperties: p) keeps SerdeClassName and swaps only the
        /// properties. TrackCopy then links the result to this node through the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SparkSetSerde Copy(SqlLiteralExpr? serdeClassName = default, Option<SparkWithSerdeProperties>? withSerdeProperties = default, 
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var result = SparkEmit.Instance.CreateSetSerde(Set, Serde, serdeClassName ?? SerdeClassName, withSerdeProperties ?? WithSerdeProperties);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Unlike Copy, this passes every child, including both keywords, through ctx.Apply
            // before rebuilding through SparkEmit.
            return 
                SparkEmit.Instance.CreateSetSerde(ctx.Apply(Set), ctx.Apply(Serde), ctx.Apply(SerdeClassName), ctx.Apply(WithSerdeProperties));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get => SparkLanguageServices.Instance; }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SparkSetSerde, Builder>
        {
            protected override SparkSetSerde CreateErrorNode(ref LocationInfo location)
            {
                return new SparkSetSerde(ref location);
            }

            protected override SparkSetSerde CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkSetSerde(text);
            }

            public override Builder CreateBuilder(SparkSetSerde node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The class is exported as an ISerializerDelegate so the serialization framework can find
        /// it through composition.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SparkSetSerde>
        {
            public override long Key
            {
                get => uniqueKey;
            }

            protected override void WriteChildren(SparkSetSerde node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Set);
                ctx.Write(node.Serde);
                ctx.Write(node.SerdeClassName);
                node.WithSerdeProperties.Serialize(ctx);
            }

            protected override SparkSetSerde CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads are positional, in the order Set, Serde, SerdeClassName and then the
                // option, mirroring WriteChildren; the trailing 0 picks the unvalidated
                // constructor.
                return new SparkSetSerde((SqlKeyword)ctx.Read(), (SparkKeyword)ctx.Read(), (SqlLiteralExpr)ctx.Read(), 
                    Option<SparkWithSerdeProperties>.Read(ctx) 
                    , 0);
            }
        }

        /// <summary>
        /// The builder has no members for Set and Serde. A node built from an origin keeps the
        /// origin's keywords through Copy, and a new node gets them from SparkEmit.SetSerde.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkSetSerde>
        {
            private Member<SqlLiteralExpr> serdeClassName;
            private Member<SparkWithSerdeProperties> withSerdeProperties;

            [ExcludeFromCodeCoverage]
            public Builder(SparkSetSerde origin = null)
                : base(origin)
            {
                if (origin is object)
                {
                    this.serdeClassName.Value = origin.SerdeClassName;
                    // The properties are copied only when present; otherwise the member stays at
                    // its default.
                    if (origin.WithSerdeProperties.HasValue)
                        this.withSerdeProperties.Value = origin.WithSerdeProperties.Value;
                }
            }

            public override int TypeId => SparkConstants.SetSerde;

            #region Properties

            public SqlLiteralExpr SerdeClassName
            {
                get => this.serdeClassName.Value;
                // Null is rejected at once here, while the WithSerdeProperties setter has no such
                // check.
                set => this.serdeClassName.SetValue(value ?? throw new System.ArgumentNullException("value", "SerdeClassName value can't be null."), this);
            }

            public TBuilder GetSerdeClassNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlLiteralExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                    ((IBaseBuilder)this).GetBuilder(factory, ref this.serdeClassName);

            public void SetSerdeClassNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlLiteralExpr =>
                    this.serdeClassName.SetBuilder(builder, this);

            public MemberProxy<SqlLiteralExpr> GetSerdeClassNameSlot() => CreateMemberProxy(this, _x => ref _x.serdeClassName);

            public SparkWithSerdeProperties WithSerdeProperties
            {
                get => withSerdeProperties.Value;
                set => withSerdeProperties.SetValue(value, this);
            }

            public TBuilder GetWithSerdePropertiesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SparkWithSerdeProperties
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                    ((IBaseBuilder)this).GetBuilder(factory, ref this.withSerdeProperties);

            public SparkWithSerdeProperties.Builder GetWithSerdePropertiesBuilder() =>
                this.GetWithSerdePropertiesBuilder(SparkWithSerdeProperties.Factory);

            public void SetWithSerdePropertiesBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SparkWithSerdeProperties =>
                    this.withSerdeProperties.SetBuilder(builder, this);

            public MemberProxy<SparkWithSerdeProperties> GetWithSerdePropertiesSlot() => CreateMemberProxy(this, _x => ref _x.withSerdeProperties);

            #endregion

            protected override SparkSetSerde BuildImpl()
            {
                // A pending child builder takes precedence over a stored value, and its result is
                // wrapped with Option.New before being passed to Copy. Comments are only forwarded
                // on the no-origin path.
                if (Origin is object)
                    return Origin.Copy(serdeClassName.GetValue(), 
                        Option.New(this.withSerdeProperties.Builder?.Build() ?? this.withSerdeProperties.Value) , 
                         CopyTrackerToken);

                try
                {
                    return SparkEmit.Instance.SetSerde(this.serdeClassName.GetValue(), this.withSerdeProperties.Builder?.Build() ?? this.withSerdeProperties.Value
                         , Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // Any ArgumentNullException raised while creating a new node is rethrown as
                    // the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

}
