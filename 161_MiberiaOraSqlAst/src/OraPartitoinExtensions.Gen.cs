/*
 * Wraps one OraPartitionExtensionClause as an optional name-object field, with the same structure
 * as the other node in this document. Construction through the internal constructors validates the
 * child, and the filler constructor, used by the nested Serializer, does not. Error nodes from
 * NodeFactory carry only a location or text and leave Partition null. The nested Builder gathers
 * the child as a value or a builder and emits the node through OraEmit.Instance. Copy and Replace
 * produce new nodes, because the Partition field is readonly.
 */
namespace Miberia.Ora.Sql.Ast
{
    public class OraOptionalPartitionExtensionClause
        : OraNameObjectOptionalField
    {
        /// <summary>
        /// The sole child. It is unassigned (null) on error and atom nodes.
        /// </summary>
        public readonly OraPartitionExtensionClause Partition; 
        public const string NodeName = "OptionalPartitionExtensionClause";

        /// <summary>
        /// The null check happens in the initializer, so an ArgumentNullException naming
        /// "Partition" is thrown before the base constructor runs. The 0 argument selects the
        /// non-validating overload.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraOptionalPartitionExtensionClause(OraPartitionExtensionClause partition)
            : this(MemberValidation(partition ) ? partition  : null, 0)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraPartitionExtensionClause partition ) {
            string paramMissing =
                partition  == null ? "Partition" :
                null;

            if (paramMissing != null) { throw new global::System.ArgumentNullException(paramMissing, "OraOptionalPartitionExtensionClause must not contain null members."); }
            return true;
        }

        /// <summary>
        /// The int parameter serves only to make the signature unique. No validation happens here,
        /// so a null Partition from deserialized data is stored as is.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraOptionalPartitionExtensionClause(OraPartitionExtensionClause partition, int __filler) 
            : base(0)
        {
            this.Partition = partition;
        }
        
        /// <summary>
        /// The located variant reorders the parameters to reach the protected overload, and that
        /// overload passes isError = false to the base.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraOptionalPartitionExtensionClause(OraPartitionExtensionClause partition, ref global::Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(partition ) ? partition  : null)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraOptionalPartitionExtensionClause(ref global::Zenletia.Common.AST.LocationInfo locationInfo, OraPartitionExtensionClause partition) : base(ref locationInfo, false) 
        {
            this.Partition = partition;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraOptionalPartitionExtensionClause(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraOptionalPartitionExtensionClause(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) : base(text) { }
        /// <summary>
        /// Location-only error node, with isError = true. NodeFactory uses this constructor, and
        /// Partition stays null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraOptionalPartitionExtensionClause(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraOptionalPartitionExtensionClause(global::Zenletia.Common.AST.PlainAtom node) : base(node) { }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.OptionalPartitionExtensionClause;

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: { return slot.Fill(this.Partition); }
                default: { throw new global::System.ArgumentException("Index out of bounds"); }
            }
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// Populated on the first access of Factory and then reused.
        /// </summary>
        private static NodeFactory factory;
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static global::Zenletia.Common.AST.Factory<OraOptionalPartitionExtensionClause, Builder> Factory => factory ?? (factory = new NodeFactory());
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : global::Zenletia.Common.AST.Factory<OraOptionalPartitionExtensionClause, Builder>
        {
            protected override OraOptionalPartitionExtensionClause CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location) => new OraOptionalPartitionExtensionClause(ref location);
            protected override OraOptionalPartitionExtensionClause CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) => new OraOptionalPartitionExtensionClause(text);
            public override Builder CreateBuilder(OraOptionalPartitionExtensionClause node) => new Builder(node);
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.ExportAttribute(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<OraOptionalPartitionExtensionClause>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(OraOptionalPartitionExtensionClause node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Partition);
            }
            protected override OraOptionalPartitionExtensionClause CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new OraOptionalPartitionExtensionClause(
                    ((OraPartitionExtensionClause)(ctx.Read())),
                    0
                );
            }
        }
        /// <summary>
        /// Serves as this node type's serializer Key. It differs from the key of the other node in
        /// this document.
        /// </summary>
        const long uniqueKey = 639276723780831333;

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraOptionalPartitionExtensionClause Copy(OraPartitionSubpartitionKeyword partition = null, bool? @for = null, global::Miberia.AnsiSql.AST.SqlNameList partitions = null, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraOptionalPartitionExtensionClause tracker = OraEmit.Instance.CreateOptionalPartitionExtensionClause(this.Partition.Copy(partition, @for, partitions, trackerTokenSource));
            TrackCopy(tracker, trackerTokenSource);
            return tracker;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateOptionalPartitionExtensionClause(
                    ctx.Apply(this.Partition)
                );
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : global::Zenletia.Common.AST.CompoundBuilder<OraOptionalPartitionExtensionClause>
        {
            private global::Zenletia.Common.AST.BaseBuilder.Member<OraPartitionExtensionClause> partition;
    
            /// <summary>
            /// When origin is given, its Partition is preloaded as the member's value, which lets a
            /// builder start from an existing node.
            /// </summary>
            public Builder(OraOptionalPartitionExtensionClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.partition.Value = origin.Partition; 
                }
            }
    
            public override int TypeId => OraConstants.OptionalPartitionExtensionClause;
    
            public OraPartitionExtensionClause Partition
            {
                get { return this.partition.Value; }
                // Setting null throws immediately, with a message that names Partition.
                set { this.partition.SetValue(value ?? throw new global::System.ArgumentNullException(nameof(value), @"Partition value can't be null."), this); }
            }

            public TBuilder GetPartitionBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : OraPartitionExtensionClause where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
                => GetBuilder<OraPartitionExtensionClause, TNode, TBuilder>(factory, ref this.partition);

            /// <summary>
            /// A convenience overload that supplies OraPartitionExtensionClause.Factory as the
            /// child builder factory.
            /// </summary>
            public OraPartitionExtensionClause.Builder GetPartitionBuilder()
                => GetPartitionBuilder<OraPartitionExtensionClause, OraPartitionExtensionClause.Builder>(OraPartitionExtensionClause.Factory);

            public void SetPartitionBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : OraPartitionExtensionClause
                => this.partition.SetBuilder(builder, this);

            public global::Zenletia.Common.AST.MemberProxy<OraPartitionExtensionClause> GetPartitionSlot()
            {
                // The static ref-returning lambda gives the proxy direct access to the member
                // field inside this builder.
                return CreateMemberProxy(this, static builder => ref builder.partition);
            }

            /// <summary>
            /// The member's GetValue supplies the child to OraEmit. An ArgumentNullException raised
            /// during emission is rethrown as the missing-member exception from
            /// GetMissingMemberException.
            /// </summary>
            protected override OraOptionalPartitionExtensionClause BuildImpl()
            {
                try
                {
                    return OraEmit.Instance.OptionalPartitionExtensionClause(
                        this.partition.GetValue());
                }
                catch (global::System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
