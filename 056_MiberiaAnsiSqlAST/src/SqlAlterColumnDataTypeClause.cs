/*
 * Models an alter-column data-type clause as an immutable AST node. It holds the optional SET and
 * DATA keywords, the required TYPE keyword and the target data type. Internal constructors reject
 * a null TYPE keyword or data type, then chain to protected constructors that only assign fields.
 * The serializer and the error factory call those protected constructors directly. GetSlot lists
 * the four children in grammar order, and the nested serializer writes and reads them in that same
 * order. The Builder edits the optional keywords and the data type, and BuildImpl produces a new
 * node through Copy or SqlEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// SqlAlterColumnDataTypeClause
    /// :	SET? DATA? TYPE dataType
    /// ;
    /// </summary>
    [CategoryAttribute("DDL Content")]
    [GrammarElementAttribute("SET DATATYPE")]
    public class SqlAlterColumnDataTypeClause: SqlAlterColumnAction {
        /// <summary>
        /// Empty when the clause was written without SET; it is slot 0 and the first child
        /// serialized.
        /// </summary>
        public readonly Option<SqlKeyword> Set;
        public readonly Option<SqlKeyword> Data;
        /// <summary>
        /// Required keyword with no Builder setting, so a rebuild from an origin keeps this same
        /// instance through Copy.
        /// </summary>
        public readonly SqlKeyword Type;
        public readonly SqlDataType DataType;

        public const string NodeName = "AlterColumnDataTypeClause";

        [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword type, SqlDataType dataType)
        {
            var  __memberValidationResult = type == null? "Type": dataType == null? "DataType": null;
            if (__memberValidationResult != null) {
                throw new ArgumentNullException(__memberValidationResult, "SqlAlterColumnDataTypeClause must not contain null members.");
            }
            return true;
        }


        [ExcludeFromCodeCoverage]
        internal SqlAlterColumnDataTypeClause(Option<SqlKeyword> set, Option<SqlKeyword> data, SqlKeyword type, SqlDataType dataType) : this(MemberValidation(type, dataType) ? set : default, data, type, dataType, 0) { }

        [ExcludeFromCodeCoverage]
        internal SqlAlterColumnDataTypeClause(Option<SqlKeyword> set, Option<SqlKeyword> data, SqlKeyword type, SqlDataType dataType, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(type, dataType) ? set : default, data, type, dataType) { }

        [ExcludeFromCodeCoverage]
        protected SqlAlterColumnDataTypeClause(Option<SqlKeyword> set, Option<SqlKeyword> data, SqlKeyword type, SqlDataType dataType, int __filler):base(0) {
            this.Set = set;
            this.Data = data;
            this.Type = type;
            this.DataType = dataType;
        }

        [ExcludeFromCodeCoverage]
        protected SqlAlterColumnDataTypeClause(ref LocationInfo locationInfo, Option<SqlKeyword> set, Option<SqlKeyword> data, SqlKeyword type, SqlDataType dataType):base(ref locationInfo, false){
            this.Set = set;
            this.Data = data;
            this.Type = type;
            this.DataType = dataType;
        }

        [ExcludeFromCodeCoverage]
        protected SqlAlterColumnDataTypeClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
        {

        }

        [ExcludeFromCodeCoverage]
        protected internal SqlAlterColumnDataTypeClause(Sequence<PlainAtom> text): base(text) 
        {

        }


        [ExcludeFromCodeCoverage]
        protected internal SqlAlterColumnDataTypeClause(ref LocationInfo locationInfo): base(ref locationInfo, true) 
        {

        }


        [ExcludeFromCodeCoverage]
        protected SqlAlterColumnDataTypeClause(PlainAtom node):base(node) {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.AlterColumnDataTypeClause; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Indices 0 to 3 follow grammar order SET, DATA, TYPE, data type and must agree with
            // SlotCount; the two optional members fill the slot through their own Option.Fill.
            switch (index) {
                case 0: return this.Set.Fill(ref slot);
                case 1: return this.Data.Fill(ref slot);
                case 2: return slot.Fill(this.Type);
                case 3: return slot.Fill(this.DataType);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        [ExcludeFromCodeCoverage]
        public static Factory<SqlAlterColumnDataTypeClause, Builder> Factory { 
            // The factory is created on first access and reused after that.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
        class NodeFactory: Factory<SqlAlterColumnDataTypeClause, Builder> { 
            protected override SqlAlterColumnDataTypeClause CreateErrorNode(ref LocationInfo location) {
                return new SqlAlterColumnDataTypeClause(ref location);
            }

            protected override SqlAlterColumnDataTypeClause CreateErrorNode(Sequence<PlainAtom> text) {
                return new SqlAlterColumnDataTypeClause(text);
            }

            public override Builder CreateBuilder(SqlAlterColumnDataTypeClause node) { 
                return new Builder(node);
            }
        }

        const long uniqueKey = 639276723485081754L;
        /// <summary>
        /// Exported for composition as an ISerializerDelegate and identified by Key.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
        internal class Serializer: CompoundSerializer<SqlAlterColumnDataTypeClause> {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The order Set, Data, Type, DataType must match the reads in CreateObject; reordering
            /// one side alone would misassign the children when a node is read back.
            /// </summary>
            protected override void WriteChildren(SqlAlterColumnDataTypeClause node, SerializerContext ctx){
                node.Set.Serialize(ctx);
                node.Data.Serialize(ctx);
                ctx.Write(node.Type);
                ctx.Write(node.DataType);
            }

            protected override SqlAlterColumnDataTypeClause CreateObject(SerializerContext ctx){
                // Goes through the unvalidated constructor, so deserialized members get no null
                // check.
                return new SqlAlterColumnDataTypeClause(
                    Option<SqlKeyword>.Read(ctx),
                    Option<SqlKeyword>.Read(ctx),
                    (SqlKeyword)ctx.Read(),
                    (SqlDataType)ctx.Read(),
                    0
                );
            }
        }

        /// <summary>
        /// Builder class for SqlAlterColumnDataTypeClause
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlAlterColumnDataTypeClause> {
            /// <summary>
            /// Three states for use in Copy: null keeps the node's current keyword, true inserts
            /// the keyword, false removes it; the constructor only ever stores true, so an origin
            /// without SET leaves null.
            /// </summary>
            bool? set;
            bool? data;
            Member<SqlDataType> dataType;

            public Builder(SqlAlterColumnDataTypeClause origin = null) : base(origin) {
                if (origin != null) {
                    if (origin.Set.HasValue) {
                        // HasValue is already known to be true here, so this always stores true.
                        set = origin.Set.HasValue;
                    }

                    if (origin.Data.HasValue) {
                        data = origin.Data.HasValue;
                    }

                    dataType.Value = origin.DataType;
                }
            }

            public override int TypeId { get { return SqlConstants.AlterColumnDataTypeClause; } }

            public bool? Set {
                 get { return set; }
                 set { 
                     this.set = value;
                     SetModified();
                }
            }

            public bool? Data {
                 get { return data; }
                 set { 
                     this.data = value;
                     SetModified();
                }
            }

            public SqlDataType DataType {
                 get { return dataType.Value; }
                 set { 
                     // A null data type is rejected here at once, not later at build time.
                     this.dataType.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DataType value can't be null."), this);
                }
            }


            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataType where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder<SqlDataType, TNode, TBuilder>(factory, ref this.dataType);
            }

            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlDataType {
                this.dataType.SetBuilder(builder, this);
            }

            public MemberProxy<SqlDataType> GetDataTypeSlot() {
                return CreateMemberProxy(this, builder => ref builder.dataType);
            }

            protected override SqlAlterColumnDataTypeClause BuildImpl() {
                // With an origin, set and data go to Copy: null keeps the origin's keyword, true
                // puts in Keyword.Set or Keyword.Data. Type always comes from the origin.
                if (this.Origin != null) {
                    return this.Origin.Copy(set, data, dataType.GetValue(), CopyTrackerToken);
                }
                
                try
                {
                    // The TYPE keyword is not supplied by this builder; any ArgumentNullException
                    // raised while emitting is rewrapped by GetMissingMemberException.
                    return SqlEmit.Instance.AlterColumnDataTypeClause(dataType.GetValue(), set, data, Comments
);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        /// <summary>
        /// Copies the current SqlAlterColumnDataTypeClause instance replacing members with the provided values and registering the copy with the source tracker.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlAlterColumnDataTypeClause Copy(bool? set = default, bool? data = default, SqlDataType dataType = default, ICopyTrackerTokenSource trackerTokenSource = null) {
            // Each bool? picks one of three cases. For a node written SET DATA TYPE INT, Copy(set:
            // false) yields DATA TYPE INT, Copy(set: true) puts in Keyword.Set, and null keeps the
            // current Set. A null dataType keeps DataType, and Type always carries over.
            var newNode = SqlEmit.Instance.CreateAlterColumnDataTypeClause(set.HasValue? set.Value? (SqlKeyword)Keyword.Set : Option.Empty : this.Set, data.HasValue? data.Value? (SqlKeyword)Keyword.Data : Option.Empty : this.Data, this.Type, dataType ?? this.DataType);
            // Registration happens after creation, so the tracked node is the one returned.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Applies the replacer to each of the four children and rebuilds the clause from the
            // results in grammar order.
            return SqlEmit.Instance.CreateAlterColumnDataTypeClause(ctx.Apply(this.Set), ctx.Apply(this.Data), ctx.Apply(this.Type), ctx.Apply(this.DataType));
        }
    }
}
