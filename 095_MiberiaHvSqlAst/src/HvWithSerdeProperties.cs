/*
 * Represents a parsed WITH SERDEPROPERTIES clause as an immutable syntax node with three required
 * children: the With keyword, the Serdeproperties keyword and a parenthesized Properties
 * expression. The internal constructors null-check all three before the field-setting constructors
 * run, and the others build error nodes for NodeFactory. GetSlot and the Serializer both walk the
 * children in declaration order. Only Properties can be changed, through Copy or the nested
 * Builder. The Builder holds either a finished expression or a nested builder for it, and it
 * builds the nested builder first.
 */
namespace Miberia.Hv.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using Miberia.AnsiSql.AST;
    using System.ComponentModel.Composition;

    [GrammarElement("SERDE PROPERTIES")]
    [Category("DDL Content")]
    public class HvWithSerdeProperties : HvCompound
    {
        public readonly SqlKeyword With;

        public readonly HvKeyword Serdeproperties;

        public readonly SqlParenthesizedExpr Properties;

        /// <summary>
        /// Validation runs inside the argument list of the chained call, so it throws before any
        /// field is set. Because it only returns true, all three arguments pass through unchanged,
        /// and the null-forgiving operators only silence nullable warnings.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal HvWithSerdeProperties([AllowNull] SqlKeyword with, [AllowNull] HvKeyword serdeproperties, [AllowNull] SqlParenthesizedExpr properties) : this(MemberValidation(with, serdeproperties, properties) ? with! : null!, serdeproperties!, properties!, 0)
        {
        }

        /// <summary>
        /// The checks run in declaration order, so when several members are null the exception
        /// names the first one, starting with With.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation([NotNull] SqlKeyword? with, [NotNull] HvKeyword? serdeproperties, [NotNull] SqlParenthesizedExpr? properties)
        {
            if (with is null)
            {
                throw new ArgumentNullException("With", $"{nameof(HvWithSerdeProperties)} must not contain null members.");
            }
            if (serdeproperties is null)
            {
                throw new ArgumentNullException("Serdeproperties", $"{nameof(HvWithSerdeProperties)} must not contain null members.");
            }
            if (properties is null)
            {
                throw new ArgumentNullException("Properties", $"{nameof(HvWithSerdeProperties)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only gives this unchecked constructor a signature different from the
        /// validating internal one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvWithSerdeProperties(SqlKeyword with, HvKeyword serdeproperties, SqlParenthesizedExpr properties, int __filler) : base(0)
        {
            this.With = with;
            this.Serdeproperties = serdeproperties;
            this.Properties = properties;
        }

        [ExcludeFromCodeCoverage]
        internal HvWithSerdeProperties([AllowNull] SqlKeyword with, [AllowNull] HvKeyword serdeproperties, [AllowNull] SqlParenthesizedExpr properties, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(with, serdeproperties, properties) ? with! : null!, serdeproperties!, properties!)
        {
        }

        /// <summary>
        /// isError false marks a well-formed node that carries a location, unlike the location-only
        /// constructor that NodeFactory uses for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvWithSerdeProperties(ref LocationInfo locationInfo, SqlKeyword with, HvKeyword serdeproperties, SqlParenthesizedExpr properties) : base(ref locationInfo, false)
        {
            this.With = with;
            this.Serdeproperties = serdeproperties;
            this.Properties = properties;
        }

        [ExcludeFromCodeCoverage]
        protected HvWithSerdeProperties(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal HvWithSerdeProperties(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal HvWithSerdeProperties(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected HvWithSerdeProperties(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => HvConstants.WithSerdeProperties;

        /// <summary>
        /// Slots 0, 1 and 2 are With, Serdeproperties and Properties. Any other index throws, so
        /// SlotCount must stay equal to the number of cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(With);
                case 1:
                    return slot.Fill(Serdeproperties);
                case 2:
                    return slot.Fill(Properties);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        public const string NodeName = "WithSerdeProperties";

        private static NodeFactory? factory;

        [ExcludeFromCodeCoverage]
        public static Factory<HvWithSerdeProperties, Builder> Factory => HvWithSerdeProperties.factory ?? (HvWithSerdeProperties.factory = new NodeFactory());

        /// <summary>
        /// Returned as Serializer.Key to tag serialized nodes of this type.
        /// </summary>
        private const long uniqueKey = 639276723729375254L;

        /// <summary>
        /// Both keywords are always reused, and a null properties argument keeps the current
        /// expression. So Copy() duplicates the node, and Copy(p) swaps in p while keeping With and
        /// Serdeproperties.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public HvWithSerdeProperties Copy(SqlParenthesizedExpr? properties = null, ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var result = HvEmit.Instance.CreateWithSerdeProperties(With, Serdeproperties, properties ?? Properties);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, keywords included, goes through the replacer context, so the emitted
            // node reflects replacements anywhere beneath it.
            return HvEmit.Instance.CreateWithSerdeProperties(ctx.Apply(With), ctx.Apply(Serdeproperties), ctx.Apply(Properties));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<HvWithSerdeProperties, Builder>
        {
            protected override HvWithSerdeProperties CreateErrorNode(ref LocationInfo location)
            {
                return new HvWithSerdeProperties(ref location);
            }

            protected override HvWithSerdeProperties CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new HvWithSerdeProperties(text);
            }

            public override Builder CreateBuilder(HvWithSerdeProperties node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<HvWithSerdeProperties>
        {
            public override long Key => HvWithSerdeProperties.uniqueKey;

            /// <summary>
            /// CreateObject reads With, Serdeproperties and Properties back positionally in exactly
            /// this order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(HvWithSerdeProperties node, SerializerContext ctx)
            {
                ctx.Write(node.With);
                ctx.Write(node.Serdeproperties);
                ctx.Write(node.Properties);
            }

            protected override HvWithSerdeProperties CreateObject(SerializerContext ctx)
            {
                return new HvWithSerdeProperties((SqlKeyword)ctx.Read()!, (HvKeyword)ctx.Read()!, (SqlParenthesizedExpr)ctx.Read()!, 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<HvWithSerdeProperties>
        {
            /// <summary>
            /// Holds either a finished expression or a nested builder for one, and the constructor
            /// seeds the value from the origin when one is given.
            /// </summary>
            Zenletia.Common.AST.BaseBuilder.Member<SqlParenthesizedExpr> properties;

            public Builder(HvWithSerdeProperties? origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    this.properties.Value = origin.Properties;
                }
            }

            public override int TypeId => HvConstants.WithSerdeProperties;

            public SqlParenthesizedExpr Properties
            {
                get => properties.Value;
                // Null is rejected, so Properties cannot be cleared through this setter.
                set => properties.SetValue(value ?? throw new ArgumentNullException($"{nameof(value)}", "Properties value can't be null."), this);
            }

            /// <summary>
            /// Returns a nested builder obtained from GetBuilder on the properties member. When
            /// that member holds a builder, BuildImpl builds it instead of using the stored value.
            /// </summary>
            public TBuilder GetPropertiesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlParenthesizedExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref properties);
            }

            public SqlParenthesizedExpr.Builder GetPropertiesBuilder()
            {
                return this.GetPropertiesBuilder(SqlParenthesizedExpr.Factory);
            }

            public void SetPropertiesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlParenthesizedExpr
            {
                properties.SetBuilder(builder, this);
            }

            /// <summary>
            /// The static lambda returns the field by reference, so the proxy reads and writes this
            /// builder's own properties member.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<SqlParenthesizedExpr> GetPropertiesSlot() => CreateMemberProxy(this, static builder => ref builder.properties);

            /// <summary>
            /// A nested builder, if present, is built first, and its result wins over the stored
            /// value. With an origin, only Properties changes on the copy. Without one,
            /// HvEmit.WithSerdeProperties gets just the expression and Comments, and any
            /// ArgumentNullException it throws is rethrown through GetMissingMemberException.
            /// </summary>
            protected override HvWithSerdeProperties BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(properties.Builder?.Build() ?? properties.Value, CopyTrackerToken);
                }
                try
                {
                    return HvEmit.Instance.WithSerdeProperties(properties.Builder?.Build() ?? properties.Value, Comments);
                }
                catch (ArgumentNullException exc)
                {
                    throw GetMissingMemberException(exc);
                }
            }
        }
    }
}
