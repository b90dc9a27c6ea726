/*
 * Models a SET SERDE action of an ALTER TABLE statement as an immutable syntax-tree node. It holds
 * the SET and SERDE keywords, a literal class name and an optional WITH SERDE PROPERTIES child.
 * The validating internal constructors reject null required children, while the Serializer
 * rebuilds nodes through an unchecked overload in the same order it wrote them. Factory1111 hands
 * out error nodes and Builders. A Builder can change only the class name and the properties
 * clause, and its BuildImpl either routes through Copy on an existing node or asks SparkEmit for a
 * new one.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    [CategoryAttribute("DDL Content")]
    [GrammarElementAttribute("SET SERDE")]
    public class SparkSetSerde : SqlAlterTableAction, ISparkAst
    {
        #region Members

        /// <summary>
        /// Set, Serde and SerdeClassName are required: every constructor that runs MemberValidation
        /// rejects null for them. WithSerdeProperties is an Option and may be empty.
        /// </summary>
        public readonly SqlKeyword Set;
        public readonly SparkKeyword Serde;
        public readonly SqlLiteralExpr SerdeClassName;
        public readonly Option<SparkWithSerdeProperties> WithSerdeProperties;

        public const string NodeName = "SetSerde";

        /// <summary>
        /// Copied from SparkLanguageServices.InitToken in the static constructor. Reading that
        /// static field makes SparkLanguageServices initialize before this type is used.
        /// </summary>
        static readonly Nil InitToken;

        #endregion

        #region Init

        static SparkSetSerde()
        {
            InitToken = SparkLanguageServices.InitToken;
        }

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, before chaining. It either
        /// throws or returns true, so the conditional always passes set through. The trailing 0
        /// selects the protected overload, which only assigns fields.
        /// </summary>
        internal SparkSetSerde(SqlKeyword set, SparkKeyword serde, SqlLiteralExpr serdeClassName, Option<SparkWithSerdeProperties> withSerdeProperties)
            : this(MemberValidation(set, serde, serdeClassName) ? set : default,
            serde, serdeClassName, withSerdeProperties, 0)
        {
        }

        /// <summary>
        /// Reports the first null member, checked in the order Set, Serde, SerdeClassName. For
        /// example, if both serde and serdeClassName are null, the exception names Serde.
        /// WithSerdeProperties is never checked.
        /// </summary>
        static bool MemberValidation(SqlKeyword set, SparkKeyword serde, SqlLiteralExpr serdeClassName)
        {
            string nullMember = set == null ? nameof(Set) : serde == null ? nameof(Serde) : serdeClassName == null ? nameof(SerdeClassName) : null;
            if (nullMember != null)
                throw new ArgumentNullException(nullMember, "SparkSetSerde must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns fields with no null checks; __filler only gives this overload a signature
        /// distinct from the internal one. Serializer.CreateObject calls it directly, so
        /// deserialized nodes skip validation.
        /// </summary>
        protected SparkSetSerde(SqlKeyword set, SparkKeyword serde, SqlLiteralExpr serdeClassName, Option<SparkWithSerdeProperties> withSerdeProperties, int __filler)
            : base(0)
        {
            _ = InitToken;
            Set = set;
            Serde = serde;
            SerdeClassName = serdeClassName;
            WithSerdeProperties = withSerdeProperties;
        }

        /// <summary>
        /// Runs the same validation as the first internal constructor, but also keeps the source
        /// location and passes isError false to the base.
        /// </summary>
        internal SparkSetSerde(SqlKeyword set, SparkKeyword serde, SqlLiteralExpr serdeClassName, Option<SparkWithSerdeProperties> withSerdeProperties, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(set, serde, serdeClassName) ? set : null, serde, serdeClassName, withSerdeProperties)
        {
        }

        protected SparkSetSerde(ref LocationInfo locationInfo, SqlKeyword set, SparkKeyword serde, SqlLiteralExpr serdeClassName, Option<SparkWithSerdeProperties> withSerdeProperties)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Set = set;
            Serde = serde;
            SerdeClassName = serdeClassName;
            WithSerdeProperties = withSerdeProperties;
        }

        /// <summary>
        /// The error-node constructors leave all four child fields unassigned.
        /// </summary>
        protected SparkSetSerde(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        protected internal SparkSetSerde(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Called by Factory1111.CreateErrorNode for location-only input; it passes isError true.
        /// </summary>
        protected internal SparkSetSerde(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        protected SparkSetSerde(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        #endregion

        #region Compound

        protected override int AstType => SparkConstants.SetSerde;

        /// <summary>
        /// Maps child indexes 0 to 3 in declaration order, the same order WriteChildren uses. Any
        /// other index throws ArgumentException. Slot 3 is filled through the Option itself rather
        /// than through slot.Fill.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Set);
                case 1: return slot.Fill(Serde);
                case 2: return slot.Fill(SerdeClassName);
                case 3: return WithSerdeProperties.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must match the number of cases in GetSlot.
        /// </summary>
        protected override int SlotCount => 4;

        #endregion

        #region Factory

        /// <summary>
        /// Created on the first access of Factory and cached here.
        /// </summary>
        static Factory1111 factory;

        public static Factory<SparkSetSerde, Builder> Factory => factory
            ?? (factory = new Factory1111());

        /// <summary>
        /// Builds error nodes from either a location or raw text, and wraps an existing node in a
        /// Builder for editing.
        /// </summary>
        class Factory1111 : Factory<SparkSetSerde, Builder>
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

        #endregion

        #region Serialization

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate. Key returns uniqueKey, the value that
        /// identifies this serializer.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SparkSetSerde>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order Set, Serde, SerdeClassName, WithSerdeProperties must match the read
            /// order in CreateObject.
            /// </summary>
            protected override void WriteChildren(SparkSetSerde node, SerializerContext ctx)
            {
                ctx.Write(node.Set);
                ctx.Write(node.Serde);
                ctx.Write(node.SerdeClassName);
                node.WithSerdeProperties.Serialize(ctx);
            }

            protected override SparkSetSerde CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three ctx.Read calls and
                // Option.Read consume values in write order. The filler overload means no null
                // check happens here.
                return new SparkSetSerde((SqlKeyword)ctx.Read(), (SparkKeyword)ctx.Read(), (SqlLiteralExpr)ctx.Read(), Option<SparkWithSerdeProperties>.Read(ctx), 0);
            }
        }

        const long uniqueKey = 618352227033610103;

        #endregion

        /// <summary>
        /// A null serdeClassName or withSerdeProperties keeps the current value, so Copy cannot
        /// clear the class name. Any Option that is passed, even one without a value, replaces
        /// WithSerdeProperties. Set and Serde always come from this node, and TrackCopy registers
        /// the copy with the token source.
        /// </summary>
        public new SparkSetSerde Copy(
            SqlLiteralExpr serdeClassName = null,
            Option<SparkWithSerdeProperties>? withSerdeProperties = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SparkSetSerde copy = SparkEmit.Instance.CreateSetSerde(
                Set,
                Serde,
                serdeClassName ?? SerdeClassName,
                withSerdeProperties ?? WithSerdeProperties);

            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies ctx to each of the four children and creates a fresh node through SparkEmit, so
        /// a replacement anywhere beneath this node yields a new parent.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SparkEmit.Instance.CreateSetSerde(ctx.Apply(Set), ctx.Apply(Serde), ctx.Apply(SerdeClassName), ctx.Apply(WithSerdeProperties));
        }

        public override LanguageServices Services => SparkLanguageServices.Instance;

        #region Builder

        /// <summary>
        /// Only SerdeClassName and WithSerdeProperties can be edited. Each Member stores a node
        /// value and may also hold a child builder, which BuildImpl prefers.
        /// </summary>
        public new class Builder : CompoundBuilder<SparkSetSerde>
        {
            /// <summary>
            /// Created lazily on the first slot request and shared by all Builder instances.
            /// </summary>
            static MemberAccessor<SqlLiteralExpr, Builder> serdeClassNameAccessor;
            static MemberAccessor<SparkWithSerdeProperties, Builder> withSerdePropertiesAccessor;

            Member<SqlLiteralExpr> serdeClassName;
            Member<SparkWithSerdeProperties> withSerdeProperties;

            public Builder(SparkSetSerde origin = null)
                : base(origin)
            {
                // WithSerdeProperties is loaded only when the origin's Option has a value;
                // otherwise the member stays empty.
                if (origin != null)
                {
                    serdeClassName.Value = origin.SerdeClassName;
                    if (origin.WithSerdeProperties.HasValue)
                        withSerdeProperties.Value = origin.WithSerdeProperties.Value;
                }
            }

            public override int TypeId => SparkConstants.SetSerde;

            #region Properties

            public SqlLiteralExpr SerdeClassName
            {
                get => serdeClassName.Value;
                // Null is rejected, so the class name can be replaced but not removed through the
                // builder.
                set
                {
                    serdeClassName.SetValue(
                        value ?? throw new ArgumentNullException(nameof(value), "SerdeClassName value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets a child builder from the given factory via GetBuilder on the serdeClassName
            /// member. BuildImpl later builds the class name from that child builder.
            /// </summary>
            public TBuilder GetSerdeClassNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlLiteralExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlLiteralExpr, TNode, TBuilder>(factory, ref serdeClassName);
            }

            public void SetSerdeClassNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlLiteralExpr
            {
                serdeClassName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlLiteralExpr> GetSerdeClassNameSlot()
            {
                // The ref-returning lambda lets the proxy read and write this builder's
                // serdeClassName field directly.
                return CreateMemberProxy(this, serdeClassNameAccessor ?? (serdeClassNameAccessor = new MemberAccessor<SqlLiteralExpr, Builder>(v => ref v.serdeClassName)));
            }

            public SparkWithSerdeProperties WithSerdeProperties
            {
                get => withSerdeProperties.Value;
                // Unlike SerdeClassName, null is accepted here, since the properties clause is
                // optional.
                set
                {
                    withSerdeProperties.SetValue(value, this);
                }
            }

            public TBuilder GetWithSerdePropertiesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SparkWithSerdeProperties
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SparkWithSerdeProperties, TNode, TBuilder>(factory, ref withSerdeProperties);
            }

            public SparkWithSerdeProperties.Builder GetWithSerdePropertiesBuilder()
            {
                return GetWithSerdePropertiesBuilder<SparkWithSerdeProperties, SparkWithSerdeProperties.Builder>(SparkWithSerdeProperties.Factory);
            }

            public void SetWithSerdePropertiesBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SparkWithSerdeProperties
            {
                withSerdeProperties.SetBuilder(builder, this);
            }

            public MemberProxy<SparkWithSerdeProperties> GetWithSerdePropertiesSlot()
            {
                return CreateMemberProxy(this, withSerdePropertiesAccessor ?? (withSerdePropertiesAccessor = new MemberAccessor<SparkWithSerdeProperties, Builder>(v => ref v.withSerdeProperties)));
            }

            #endregion

            /// <summary>
            /// For each member, a child builder's result takes precedence over the stored Value.
            /// With an origin, the node is produced by Copy, so a null class name keeps the
            /// origin's. Without an origin, SparkEmit.SetSerde creates the node; an
            /// ArgumentNullException from it is turned into the builder's missing-member exception.
            /// </summary>
            protected override SparkSetSerde BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        serdeClassName.GetValue(),
                        (Option<SparkWithSerdeProperties>)((withSerdeProperties.Builder?.Build()) ?? withSerdeProperties.Value),
                        CopyTrackerToken);
                }

                try
                {
                    return SparkEmit.Instance.SetSerde(
                        serdeClassName.GetValue(),
                        (withSerdeProperties.Builder?.Build()) ?? withSerdeProperties.Value,
                        Comments);
                }
                catch (ArgumentNullException anex)
                {
                    throw GetMissingMemberException(anex);
                }
            }
        }

        #endregion
    }
}
