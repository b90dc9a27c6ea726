/*
 * Represents a mapping-table clause as an immutable syntax node with one child, a choice between
 * an OraMappingTable and an OraKeyword. The internal constructors check that the choice holds a
 * value, then chain to protected constructors that store it. The error constructors build
 * placeholder nodes from a location or a text sequence. The child is exposed through a single
 * slot, rebuilt by Copy and Replace through OraEmit, and written and read back by a nested
 * serializer. The nested Builder edits the choice directly or through a lazily created choice
 * builder, then either copies its origin node or emits a new one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Object")]
    [SuppressMessage("Microsoft.Reliability", "CA2002")]
    [SuppressMessage("Microsoft.Reliability", "CA2001")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    public class OraMappingTableClause : OraCompound
    {
        /// <summary>
        /// The node's only child. The storing constructors set it, and the error constructors leave
        /// it at its default.
        /// </summary>
        public readonly Choice<OraMappingTable, OraKeyword> MappingNoMapping;

        public const string NodeName = "MappingTableClause";

        #region Validations

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Choice<OraMappingTable, OraKeyword> mappingNoMapping)
        {
            String errName = null;
            if (mappingNoMapping.Value == null) errName = "MappingNoMapping";
            if (errName != null) throw new ArgumentNullException(errName, "OraMappingTableClause must not contain null members.");
            return true;
        }

        #endregion

        #region Protected Constructors

        [ExcludeFromCodeCoverage]
        internal OraMappingTableClause(Choice<OraMappingTable, OraKeyword> mappingNoMapping) : this(MemberValidation(mappingNoMapping) ? mappingNoMapping : default, 0) { }

        [ExcludeFromCodeCoverage]
        internal OraMappingTableClause(Choice<OraMappingTable, OraKeyword> mappingNoMapping, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(mappingNoMapping) ? mappingNoMapping : default) { }

        [ExcludeFromCodeCoverage]
        protected OraMappingTableClause(Choice<OraMappingTable, OraKeyword> mappingNoMapping, int __filler)
            : base(0)
        {
            this.MappingNoMapping = mappingNoMapping;
        }

        [ExcludeFromCodeCoverage]
        protected OraMappingTableClause(ref LocationInfo locationInfo, Choice<OraMappingTable, OraKeyword> mappingNoMapping)
            : base(ref locationInfo, false)
        {
            this.MappingNoMapping = mappingNoMapping;
        }

        [ExcludeFromCodeCoverage]
        protected OraMappingTableClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal OraMappingTableClause(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal OraMappingTableClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected OraMappingTableClause(PlainAtom node) : base(node) { }

        #endregion

        #region Properties

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.MappingTableClause; } }

        #endregion

        #region Slot
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Index 0 is the only valid slot and must stay in step with SlotCount; filling the
                // slot is handed to the choice itself.
                case 0: return MappingNoMapping.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        #endregion

        #region Node factory

        [ExcludeFromCodeCoverage]
        public static Factory<OraMappingTableClause, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        private static NodeFactory factory = null;

        class NodeFactory : Factory<OraMappingTableClause, Builder>
        {
            protected override OraMappingTableClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraMappingTableClause(ref location);
            }
            protected override OraMappingTableClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraMappingTableClause(text);
            }
            public override Builder CreateBuilder(OraMappingTableClause node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Compound

        [ExcludeFromCodeCoverage]
        public OraMappingTableClause Copy(Choice<OraMappingTable, OraKeyword> mappingNoMapping = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A choice with Kind 0 counts as not supplied, and the current child is reused; any
            // other choice replaces it. For example, Copy() keeps the same child, while
            // Copy(otherChoice) swaps it in.
            OraMappingTableClause newNode = OraEmit.Instance.CreateMappingTableClause(mappingNoMapping.Kind == 0 ? MappingNoMapping : mappingNoMapping);
            // Records the new node as a copy of this one through the optional tracker source.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer context may substitute the child; a new node is always emitted through
            // OraEmit.
            return OraEmit.Instance.CreateMappingTableClause(ctx.Apply<OraMappingTable, OraKeyword>(MappingNoMapping));
        }
        #endregion

        #region Serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraMappingTableClause>
        {
            /// <summary>
            /// Returned by Key to identify this serializer; the three serializers in this document
            /// each use a different constant.
            /// </summary>
            private const long uniqueKey = 639276723778759458;
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraMappingTableClause node, SerializerContext ctx)
            {
                // Writes the single child; CreateObject reads it back from the same position.
                node.MappingNoMapping.Serialize(ctx);
            }

            protected override OraMappingTableClause CreateObject(SerializerContext ctx)
            {
                // Goes through the unvalidated overload, so a deserialized node skips
                // MemberValidation.
                return new OraMappingTableClause(Choice<OraMappingTable, OraKeyword>.Read(ctx), 0);
            }
        }
        #endregion

        #region BuilderClass

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraMappingTableClause>
        {
            /// <summary>
            /// With an origin, its child is copied into the editable field; without one, the field
            /// starts at its default.
            /// </summary>
            public Builder(OraMappingTableClause origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.mappingNoMapping = origin.MappingNoMapping;
                }
            }

            public override int TypeId { get { return OraConstants.MappingTableClause; } }

            private Choice<OraMappingTable, OraKeyword> mappingNoMapping;
            private ChoiceBuilder<OraMappingTable, OraKeyword> mappingNoMappingBuilder;
            /// <summary>
            /// Created on first use from the current choice and cached until MappingNoMapping is
            /// set again.
            /// </summary>
            public ChoiceBuilder<OraMappingTable, OraKeyword> MappingNoMappingBuilder { get { return mappingNoMappingBuilder ?? (mappingNoMappingBuilder = CreateChoiceBuilder(this.mappingNoMapping)); } }
            public Choice<OraMappingTable, OraKeyword> MappingNoMapping { 
                get { return mappingNoMapping; } 
                set { 
                    // A null Value is rejected only when there is no origin node to fall back on.
                    if (this.Origin == null && value.Value == null) throw new ArgumentNullException("value", "MappingNoMapping value can't be null.");
                    mappingNoMapping = value;
                    // Marks the builder modified and drops any cached choice builder, so the value
                    // just set is the one that gets built.
                    this.SetModified(); mappingNoMappingBuilder = null;
                } 
            }
            protected override OraMappingTableClause BuildImpl()
            {
                if (Origin != null)
                {
                    // A cached choice builder wins over the plain field. Its result is also
                    // written back to the field before the origin is copied.
                    return Origin.Copy(
                        (mappingNoMapping = this.mappingNoMappingBuilder != null ? this.mappingNoMappingBuilder.Build() : this.mappingNoMapping),
                        CopyTrackerToken);
                }
                try
                {
                    // Without an origin, a new node is emitted from the same resolved choice.
                    return OraEmit.Instance.MappingTableClause(
                        (mappingNoMapping = this.mappingNoMappingBuilder != null ? this.mappingNoMappingBuilder.Build() : this.mappingNoMapping)
                        );
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from emission is turned into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
