/*
 * Represents an immutable syntax-tree node with three children: an optional starting physical
 * property, a required sequence of SQL clauses, and an optional build clause. The nested Builder
 * either edits an existing node, producing a copy through Copy, or assembles a new node through
 * OraEmit; for each member, a child builder takes precedence over a stored value. NodeFactory
 * hands out builders and error nodes, and the static Factory property creates it lazily.
 * Serializer writes the three children in slot order and reads them back in the same order. Copy
 * and Replace rebuild the node from current or transformed children.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraPhysicalAndMaterializedViewProperties : OraCompound
    {
        public const string NodeName = "PhysicalAndMaterializedViewProperties";

        public readonly Option<OraStartingPhysicalProperty> PhysicalPropertiesStart;

        public readonly Sequence<SqlClause> Properties;

        public readonly Option<OraBuildClause> BuildClause;

        [ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<OraPhysicalAndMaterializedViewProperties>
        {
            private BaseBuilder.Member<OraStartingPhysicalProperty> physicalPropertiesStart;

            private Sequence<SqlClause> properties;

            private SequenceBuilder<SqlClause> propertiesBuilder;

            private BaseBuilder.Member<OraBuildClause> buildClause;

            public Builder(OraPhysicalAndMaterializedViewProperties origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    // An empty Option in the origin leaves the member at its default, so the
                    // builder treats it as unset rather than holding an empty value.
                    if (origin.PhysicalPropertiesStart.HasValue)
                    {
                        physicalPropertiesStart.Value = origin.PhysicalPropertiesStart.Value;
                    }

                    // The origin's sequence is kept as is, and no sequence builder is created
                    // here; PropertiesBuilder creates one later, on demand, from this value.
                    properties = origin.Properties;

                    if (origin.BuildClause.HasValue)
                    {
                        buildClause.Value = origin.BuildClause.Value;
                    }
                }
            }

            public override int TypeId => OraConstants.PhysicalAndMaterializedViewProperties;

            public OraStartingPhysicalProperty PhysicalPropertiesStart
            {
                get => physicalPropertiesStart.Value;
                set => physicalPropertiesStart.SetValue(value, this);
            }

            public TBuilder GetPhysicalPropertiesStartBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraStartingPhysicalProperty where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref physicalPropertiesStart);
            }

            public void SetPhysicalPropertiesStartBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraStartingPhysicalProperty
            {
                physicalPropertiesStart.SetBuilder(builder, this);
            }

            public MemberProxy<OraStartingPhysicalProperty> GetPhysicalPropertiesStartSlot()
            {
                return CreateMemberProxy<Builder, OraStartingPhysicalProperty>(this, static builder =>
                    ref builder.physicalPropertiesStart);
            }

            public SequenceBuilder<SqlClause> PropertiesBuilder
            {
                // Created on first access from whatever properties holds at that moment; once it
                // exists, BuildImpl uses its Build result and ignores Properties.
                get => propertiesBuilder ??= CreateSequenceBuilder(properties);
            }

            public Sequence<SqlClause> Properties
            {
                get => properties;
                set
                {
                    properties = value;
                    SetModified();
                    // Dropping the sequence builder makes the newly assigned sequence win in
                    // BuildImpl; otherwise edits made through an older PropertiesBuilder would
                    // override it.
                    propertiesBuilder = null;
                }
            }

            public OraBuildClause BuildClause
            {
                get => buildClause.Value;
                set => buildClause.SetValue(value, this);
            }

            public TBuilder GetBuildClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraBuildClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref buildClause);
            }

            public void SetBuildClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraBuildClause
            {
                buildClause.SetBuilder(builder, this);
            }

            public MemberProxy<OraBuildClause> GetBuildClauseSlot()
            {
                return CreateMemberProxy<Builder, OraBuildClause>(this, static builder => ref builder.buildClause);
            }

            /// <summary>
            /// Each argument prefers the member's child builder, if one was set or requested, over
            /// its stored value. For example, after GetBuildClauseBuilder the build clause comes
            /// from that builder's Build, even if BuildClause was assigned earlier.
            /// </summary>
            protected override OraPhysicalAndMaterializedViewProperties BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(
                        physicalPropertiesStart.Builder?.Build() ?? physicalPropertiesStart.Value,
                        propertiesBuilder?.Build() ?? Properties,
                        buildClause.Builder?.Build() ?? buildClause.Value,
                        CopyTrackerToken
                    );
                }

                // With no origin, a required member that is still missing makes OraEmit throw
                // ArgumentNullException, which is rethrown as the builder's missing-member
                // exception.
                try
                {
                    return OraEmit.Instance.PhysicalAndMaterializedViewProperties(
                        physicalPropertiesStart.Builder?.Build() ?? physicalPropertiesStart.Value,
                        propertiesBuilder?.Build() ?? Properties,
                        buildClause.Builder?.Build() ?? buildClause.Value
                    );
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPhysicalAndMaterializedViewProperties, Builder>
        {
            protected override OraPhysicalAndMaterializedViewProperties CreateErrorNode(
                ref LocationInfo location)
            {
                return new OraPhysicalAndMaterializedViewProperties(ref location);
            }

            protected override OraPhysicalAndMaterializedViewProperties
                CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPhysicalAndMaterializedViewProperties(text);
            }

            public override Builder CreateBuilder(OraPhysicalAndMaterializedViewProperties node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// MemberValidation runs inside the argument list so the null check happens before the
        /// chained constructor; it either throws or returns true, so physicalPropertiesStart is
        /// passed through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPhysicalAndMaterializedViewProperties(
            Option<OraStartingPhysicalProperty> physicalPropertiesStart,
            Sequence<SqlClause> properties,
            Option<OraBuildClause> buildClause
        )
            : this(
                MemberValidation(properties) ? physicalPropertiesStart : default,
                properties,
                buildClause,
                0
            )
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<SqlClause> properties)
        {
            // Only properties is checked, because the two Option members may legitimately be
            // empty.
            if (properties is null)
            {
                throw new ArgumentNullException(nameof(Properties),
                    $"{nameof(OraPhysicalAndMaterializedViewProperties)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The unused int parameter separates this unvalidated constructor from the internal
        /// validating one with the same three members; Serializer.CreateObject uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPhysicalAndMaterializedViewProperties(
            Option<OraStartingPhysicalProperty> physicalPropertiesStart,
            Sequence<SqlClause> properties,
            Option<OraBuildClause> buildClause,
            int __filler
        )
            : base(0)
        {
            PhysicalPropertiesStart = physicalPropertiesStart;
            Properties = properties;
            BuildClause = buildClause;
        }

        [ExcludeFromCodeCoverage]
        internal OraPhysicalAndMaterializedViewProperties(
            Option<OraStartingPhysicalProperty> physicalPropertiesStart,
            Sequence<SqlClause> properties,
            Option<OraBuildClause> buildClause,
            ref LocationInfo locationInfo
        )
            : this(
                ref locationInfo,
                MemberValidation(properties) ? physicalPropertiesStart : default,
                properties,
                buildClause
            )
        { }

        /// <summary>
        /// Passes false as the error flag, so a node built from parsed members is marked as not
        /// being an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPhysicalAndMaterializedViewProperties(
            ref LocationInfo locationInfo,
            Option<OraStartingPhysicalProperty> physicalPropertiesStart,
            Sequence<SqlClause> properties,
            Option<OraBuildClause> buildClause
        )
            : base(ref locationInfo, false)
        {
            PhysicalPropertiesStart = physicalPropertiesStart;
            Properties = properties;
            BuildClause = buildClause;
        }

        /// <summary>
        /// Lets a derived type choose the error flag itself, unlike the internal location-only
        /// constructor, which always passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPhysicalAndMaterializedViewProperties(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal OraPhysicalAndMaterializedViewProperties(Sequence<PlainAtom> text) : base(text)
        { }

        /// <summary>
        /// Used by NodeFactory for error nodes created at a source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPhysicalAndMaterializedViewProperties(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected OraPhysicalAndMaterializedViewProperties(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.PhysicalAndMaterializedViewProperties;

        /// <summary>
        /// Slot indices 0, 1 and 2 follow the member order used by the serializer and by Copy; any
        /// other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            return index switch
            {
                0 => PhysicalPropertiesStart.Fill(ref slot),
                1 => Properties.Fill(ref slot),
                2 => BuildClause.Fill(ref slot),
                _ => throw new ArgumentException("Index out of bounds"),
            };
        }

        /// <summary>
        /// Must equal the number of cases GetSlot handles.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<OraPhysicalAndMaterializedViewProperties, Builder> Factory
            => factory ??= new();

        /// <summary>
        /// Returned as the Serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723778468447;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPhysicalAndMaterializedViewProperties>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(OraPhysicalAndMaterializedViewProperties node,
                SerializerContext ctx)
            {
                // The order here must match the order of the Read calls in CreateObject, or the
                // children would be read into the wrong members.
                node.PhysicalPropertiesStart.Serialize(ctx);
                node.Properties.Serialize(ctx);
                node.BuildClause.Serialize(ctx);
            }

            protected override OraPhysicalAndMaterializedViewProperties CreateObject(
                SerializerContext ctx)
            {
                // Uses the unvalidated constructor, so a stream holding a null sequence produces a
                // node without throwing.
                return new OraPhysicalAndMaterializedViewProperties(
                    Option<OraStartingPhysicalProperty>.Read(ctx),
                    Sequence<SqlClause>.Read(ctx),
                    Option<OraBuildClause>.Read(ctx),
                    0
                );
            }
        }

        /// <summary>
        /// Creates a new instance of this node, using the same values as this
        /// instance. The arguments can be used to override any of the current
        /// instance’s properties.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPhysicalAndMaterializedViewProperties Copy(
            Option<OraStartingPhysicalProperty>? physicalPropertiesStart = null,
            Sequence<SqlClause> properties = null,
            Option<OraBuildClause>? buildClause = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Each null argument keeps the current value. Because the Option parameters are
            // nullable, a caller can pass an empty Option to clear that member, while properties,
            // a reference, can only be replaced, never cleared. TrackCopy then links the result to
            // the token source.
            var result = OraEmit.Instance.CreatePhysicalAndMaterializedViewProperties(
                physicalPropertiesStart ?? PhysicalPropertiesStart,
                properties ?? Properties,
                buildClause ?? BuildClause
            );

            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer context, and the node is rebuilt from the
            // results, keeping the slot order.
            return OraEmit.Instance.CreatePhysicalAndMaterializedViewProperties(
                ctx.Apply(PhysicalPropertiesStart),
ctx.Apply(Properties),
                ctx.Apply(BuildClause));
        }
    }
}
