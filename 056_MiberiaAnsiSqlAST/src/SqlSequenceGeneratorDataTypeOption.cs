/*
 * Defines an AST node for a sequence generator option that holds a keyword followed by a data
 * type, and it implements ISqlCommonSequenceGeneratorOption. The validating constructors reject a
 * null keyword or data type. The nested factory creates error nodes from a location or from text,
 * and the serializer recreates nodes through an unvalidated constructor. Copy and Replace both
 * return new nodes from SqlEmit.Instance. The Builder exposes only the data type: when it copies
 * an origin the keyword is reused, and when it builds without one no keyword is passed.
 */
namespace @Miberia.AnsiSql.AST
{
    using @Zenletia.Common.AST;
    using @Zenletia.Common.Serialization;
    using @Zenletia.Common.Tools;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    public class SqlSequenceGeneratorDataTypeOption : SqlCompound
                   , ISqlCommonSequenceGeneratorOption 
    {
        /// <summary>
        /// Keyword child held in slot 0. Copy reuses it unchanged, while Replace passes it through
        /// ctx.Apply.
        /// </summary>
        public readonly SqlKeyword Aas;
        public readonly SqlDataType DataType;
        public const string NodeName = "SequenceGeneratorDataTypeOption";

        /// <summary>
        /// MemberValidation runs in the initializer's argument list, so a null member throws before
        /// the chained constructor runs. Its true result then lets aas pass through.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlSequenceGeneratorDataTypeOption(SqlKeyword aas, SqlDataType dataType) : 
                this((MemberValidation(aas, dataType) ? aas : null), dataType, 0) {
        }
        
        /// <summary>
        /// Checks the members in order and names the first null one. If both are null, the
        /// exception names Aas; if only dataType is null, it names DataType.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword aas, SqlDataType dataType) {
            string paramName = (aas == null ? "Aas" : (dataType == null ? "DataType" : null));
            if ((paramName != null)) {
                throw new ArgumentNullException(paramName, ("SqlSequenceGeneratorDataTypeOption must not contain null members."));
            }
            return true;
        }
        
        /// <summary>
        /// Unvalidated constructor: the int parameter only selects this overload and its value is
        /// ignored. The serializer calls it directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorDataTypeOption(SqlKeyword aas, SqlDataType dataType, int __filler) : 
                base(0) {
            Aas = aas;
            DataType = dataType;
        }
        
        /// <summary>
        /// Validating variant that also records a source location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlSequenceGeneratorDataTypeOption(SqlKeyword aas, SqlDataType dataType, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                this(ref locationInfo, (MemberValidation(aas, dataType) ? aas : null), dataType) {
        }
        
        /// <summary>
        /// Chains with isError false to mark a well-formed node, then stores both members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorDataTypeOption(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword aas, SqlDataType dataType) : 
                this(ref locationInfo, false) {
            Aas = aas;
            DataType = dataType;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorDataTypeOption(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlSequenceGeneratorDataTypeOption(Sequence<PlainAtom> text) : 
                base(text) {
        }
        
        /// <summary>
        /// Builds an error node at a location: it chains with isError true and leaves both members
        /// null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlSequenceGeneratorDataTypeOption(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                this(ref locationInfo, true) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorDataTypeOption(PlainAtom node) : 
                base(node) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return SqlConstants.SequenceGeneratorDataTypeOption;
            }
        }
        
        /// <summary>
        /// Slots follow declaration order, with 0 as Aas and 1 as DataType. Index 2 or higher, or a
        /// negative index, throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            if ((index == 0)) {
                return slot.Fill(Aas);
            }
            if ((index == 1)) {
                return slot.Fill(DataType);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 2;
            }
        }
        
        /// <summary>
        /// Created on first access and cached in the static factory field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SqlSequenceGeneratorDataTypeOption, SqlSequenceGeneratorDataTypeOption.Builder> Factory {
            get {
                return (factory ?? (factory = new NodeFactory()));
            }
        }
        
        /// <summary>
        /// Only the data type can be swapped, and a null argument keeps the current one. Aas is
        /// always taken from this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlSequenceGeneratorDataTypeOption Copy(SqlDataType dataType = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            SqlSequenceGeneratorDataTypeOption retValue = SqlEmit.Instance.CreateSequenceGeneratorDataTypeOption(Aas, (dataType ?? DataType));
            TrackCopy(retValue, trackerTokenSource);
            return retValue;
        }
        
        /// <summary>
        /// Passes each child through ctx.Apply before building a new node, leaving this node
        /// unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return SqlEmit.Instance.CreateSequenceGeneratorDataTypeOption(ctx.Apply(Aas), ctx.Apply(DataType));
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlSequenceGeneratorDataTypeOption, SqlSequenceGeneratorDataTypeOption.Builder> {
            
            protected override SqlSequenceGeneratorDataTypeOption CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
                return new SqlSequenceGeneratorDataTypeOption(ref location);
            }
            
            protected override SqlSequenceGeneratorDataTypeOption CreateErrorNode(Sequence<PlainAtom> text) {
                return new SqlSequenceGeneratorDataTypeOption(text);
            }
            
            public override SqlSequenceGeneratorDataTypeOption.Builder CreateBuilder(SqlSequenceGeneratorDataTypeOption node) {
                return new SqlSequenceGeneratorDataTypeOption.Builder(node);
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlSequenceGeneratorDataTypeOption> {
            
            public override long Key {
                get {
                    return SqlSequenceGeneratorDataTypeOption.uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes Aas and then DataType. CreateObject reads them in the same order, because C#
            /// evaluates its two ctx.Read arguments left to right.
            /// </summary>
            protected override void WriteChildren(SqlSequenceGeneratorDataTypeOption node, SerializerContext ctx) {
                ctx.Write<SqlKeyword>(node.Aas);
                ctx.Write<SqlDataType>(node.DataType);
            }
            
            /// <summary>
            /// Skips MemberValidation, so null children read back are not rejected at this point.
            /// </summary>
            protected override SqlSequenceGeneratorDataTypeOption CreateObject(SerializerContext ctx) {
                return new SqlSequenceGeneratorDataTypeOption(((SqlKeyword)(ctx.Read())), ((SqlDataType)(ctx.Read())), 0);
            }
        }

        private static NodeFactory factory;

        private const long uniqueKey = 639276723486400751L;
        
        /// <summary>
        /// The builder covers only the data type; it has no member for the keyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlSequenceGeneratorDataTypeOption> {
            
            /// <summary>
            /// Shared across builders and created lazily. Its lambda returns a reference to a
            /// builder's dataType field so that GetDataTypeSlot's proxy can act on it.
            /// </summary>
            private static BaseBuilder.MemberAccessor<SqlDataType, SqlSequenceGeneratorDataTypeOption.Builder> dataTypeAccessor;
            
            private BaseBuilder.Member<SqlDataType> dataType;
            
            /// <summary>
            /// When given an origin, the builder starts from that node's data type.
            /// </summary>
            public Builder(SqlSequenceGeneratorDataTypeOption origin = null) : 
                    base(origin) {
                if ((origin != null)) {
                    this.dataType.Value = origin.DataType;
                }
            }
            
            public override int TypeId {
                get {
                    return SqlConstants.SequenceGeneratorDataTypeOption;
                }
            }
            
            public SqlDataType DataType {
                get {
                    return this.dataType.Value;
                }
                // Rejects null, so this property cannot clear the data type.
                set {
                    this.dataType.SetValue((value ?? throw new System.ArgumentNullException("value", "DataType value can\'t be null.")), this);
                }
            }
            
            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataType where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return this.GetBuilder<SqlDataType, TNode, TBuilder>(factory, ref this.dataType);
            }
            
            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType {
                this.dataType.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlDataType> GetDataTypeSlot() {
                return CreateMemberProxy(this, (dataTypeAccessor ?? (dataTypeAccessor = new BaseBuilder.MemberAccessor<SqlDataType, SqlSequenceGeneratorDataTypeOption.Builder>(builder => ref builder.dataType))));
            }
            
            /// <summary>
            /// With an origin, it copies that node, keeping its Aas and taking the data type and
            /// tracker token from the builder. Without one, SqlEmit builds the node from the data
            /// type and Comments, and any ArgumentNullException is rethrown as the exception that
            /// GetMissingMemberException returns.
            /// </summary>
            protected override SqlSequenceGeneratorDataTypeOption BuildImpl() {
                if ((Origin != null)) {
                    return Origin.Copy(this.dataType.GetValue(), CopyTrackerToken);
                }
                try {
                    return SqlEmit.Instance.SequenceGeneratorDataTypeOption(this.dataType.GetValue(), Comments);
                }
                catch (System.ArgumentNullException nre) {
                    throw GetMissingMemberException(nre);
                }
            }
        }
    }
}
