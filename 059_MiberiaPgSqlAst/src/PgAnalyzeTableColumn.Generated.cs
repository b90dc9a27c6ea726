/*
 * Defines the syntax-tree node for one ANALYZE target: a required table name and an optional list
 * of column names. It follows the same pattern as the statement node. Validating constructors
 * reject a null name, and slots 0 and 1 expose the name and the optional list. Copy and Replace
 * create new nodes through PgEmit.Instance, the nested Serializer writes and reads children in
 * slot order, and the Builder keeps each member in a BaseBuilder.Member so it can hold either a
 * value or a child builder.
 */
namespace Miberia.Pg.Sql.Ast {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    
    
    public class PgAnalyzeTableColumn : PgCompound, IPgAnalyzeTableColumn {
        
        public readonly SqlName Name;
        
        /// <summary>
        /// Wrapped in Option, so an absent column list is a valid state rather than a null
        /// reference; only Name is validated.
        /// </summary>
        public readonly Option<SqlColumnNameList> ColumnNameList;
        
        public const string NodeName = "AnalyzeTableColumn";
        
        private static NodeFactory factory;
        
        private const long uniqueKey = 639276723731544251L;
        
        [ExcludeFromCodeCoverage()]
        internal PgAnalyzeTableColumn(SqlName name, Option<SqlColumnNameList> columnNameList) : 
                this(MemberValidation(name) ? name : null, columnNameList, 0) {
        }
        
        /// <summary>
        /// Only Name is checked; the column list is optional and is never rejected here.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(SqlName name) {
            string member = name == null ? "Name" : null;
            if ((member != null)) {
                throw new ArgumentNullException(member, "PgAnalyzeTableColumn must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Stores the arguments without validation; Serializer.CreateObject uses this path.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected PgAnalyzeTableColumn(SqlName name, Option<SqlColumnNameList> columnNameList, int __filler) : 
                base(0) {
            this.Name = name;
            this.ColumnNameList = columnNameList;
        }
        
        [ExcludeFromCodeCoverage()]
        internal PgAnalyzeTableColumn(SqlName name, Option<SqlColumnNameList> columnNameList, ref LocationInfo locationInfo) : 
                this(ref locationInfo, (MemberValidation(name) ? name : default(SqlName)), columnNameList) {
        }
        
        [ExcludeFromCodeCoverage()]
        protected PgAnalyzeTableColumn(ref LocationInfo locationInfo, SqlName name, Option<SqlColumnNameList> columnNameList) : 
                base(ref locationInfo, false) {
            this.Name = name;
            this.ColumnNameList = columnNameList;
        }
        
        [ExcludeFromCodeCoverage()]
        protected PgAnalyzeTableColumn(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError) {
        }
        
        /// <summary>
        /// Text-based error node; NodeFactory uses it when only raw text is available.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal PgAnalyzeTableColumn(Sequence<PlainAtom> text) : 
                base(text) {
        }
        
        [ExcludeFromCodeCoverage()]
        protected internal PgAnalyzeTableColumn(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true) {
        }
        
        [ExcludeFromCodeCoverage()]
        protected PgAnalyzeTableColumn(PlainAtom node) : 
                base(node) {
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int AstType {
            get {
                return PgConstants.AnalyzeTableColumn;
            }
        }
        
        /// <summary>
        /// Slot order must stay in step with SlotCount (2) and with the Serializer's write order.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0:
                    return slot.Fill(this.Name);
                case 1:
                    // The Option fills the slot itself, which lets it handle the case where no
                    // list is present.
                    return this.ColumnNameList.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount {
            get {
                return 2;
            }
        }
        
        [ExcludeFromCodeCoverage()]
        public static Factory<PgAnalyzeTableColumn, Builder> Factory {
            get {
                return (factory ?? (factory = new NodeFactory()));
            }
        }
        
        [ExcludeFromCodeCoverage()]
        public PgAnalyzeTableColumn Copy(SqlName name = null, System.Nullable<Option<SqlColumnNameList>> columnNameList = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            // Name falls back to this node's name when null, so Copy can never clear the name.
            PgAnalyzeTableColumn copy = PgEmit.Instance.CreateAnalyzeTableColumn((name ?? this.Name), (columnNameList.HasValue ? columnNameList.Value : this.ColumnNameList));
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx) {
            // Applies the replacer context to the name and to the optional list, then emits a new
            // node.
            return PgEmit.Instance.CreateAnalyzeTableColumn(ctx.Apply(this.Name), ctx.Apply(this.ColumnNameList));
        }
        
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<PgAnalyzeTableColumn, Builder> {
            
            protected override PgAnalyzeTableColumn CreateErrorNode(ref LocationInfo location) {
                return new PgAnalyzeTableColumn(ref location);
            }
            
            protected override PgAnalyzeTableColumn CreateErrorNode(Sequence<PlainAtom> text) {
                return new PgAnalyzeTableColumn(text);
            }
            
            public override Builder CreateBuilder(PgAnalyzeTableColumn node) {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage()]
        [ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgAnalyzeTableColumn> {
            
            public override long Key {
                get {
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(PgAnalyzeTableColumn node, SerializerContext ctx) {
                ctx.Write(node.Name);
                // The Option serializes its own presence, and Option.Read in CreateObject reads it
                // back in the same position.
                node.ColumnNameList.Serialize(ctx);
            }
            
            protected override PgAnalyzeTableColumn CreateObject(SerializerContext ctx) {
                return new PgAnalyzeTableColumn((SqlName)(ctx.Read()), Option<SqlColumnNameList>.Read(ctx), 0);
            }
        }
        
        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<PgAnalyzeTableColumn> {
            
            /// <summary>
            /// Each Member holds either a plain value or a child builder. BuildImpl prefers the
            /// builder for the column list.
            /// </summary>
            private BaseBuilder.Member<SqlName> name;
            
            private BaseBuilder.Member<SqlColumnNameList> columnNameList;
            
            public Builder(PgAnalyzeTableColumn origin = null) : 
                    base(origin) {
                if ((origin != null)) {
                    this.name.Value = origin.Name;
                    // The column list is copied only when the origin has one, so an origin without
                    // a list leaves the member unset.
                    if (origin.ColumnNameList.HasValue) {
                        this.columnNameList.Value = origin.ColumnNameList.Value;
                    }
                }
            }
            
            public override int TypeId {
                get {
                    return PgConstants.AnalyzeTableColumn;
                }
            }
            
            public SqlName Name {
                get {
                    return this.name.Value;
                }
                set {
                    // Unlike the statement builder, this setter rejects null even when an origin
                    // exists.
                    this.name.SetValue((value ?? throw new ArgumentNullException("value", "Name value can\'t be null.")), this);
                }
            }
            
            /// <summary>
            /// Links a child builder for the name to this builder, using the supplied factory.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref this.name);
            }
            
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
                this.name.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlName> GetNameSlot() {
                // The ref-returning lambda gives the proxy direct access to the builder's own name
                // field rather than to a copy of it.
                return CreateMemberProxy<Builder, SqlName>(this, (Builder builder) => ref builder.name);
            }
            
            public SqlColumnNameList ColumnNameList {
                get {
                    return this.columnNameList.Value;
                }
                set {
                    // Null is accepted because the list is optional.
                    this.columnNameList.SetValue(value, this);
                }
            }
            
            public TBuilder GetColumnNameListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlColumnNameList where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref this.columnNameList);
            }
            
            /// <summary>
            /// Convenience overload that uses SqlColumnNameList's own factory.
            /// </summary>
            public SqlColumnNameList.Builder GetColumnNameListBuilder() {
                return this.GetColumnNameListBuilder(SqlColumnNameList.Factory);
            }
            
            public void SetColumnNameListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlColumnNameList {
                this.columnNameList.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlColumnNameList> GetColumnNameListSlot() {
                return CreateMemberProxy<Builder, SqlColumnNameList>(this, (Builder builder) => ref builder.columnNameList);
            }
            
            protected override PgAnalyzeTableColumn BuildImpl() {
                // With an origin, whatever the builder holds for the column list, whether a built
                // child or a plain value, is wrapped with Option.New and passed to Copy, which
                // uses that wrapped value in place of the origin's list.
                if ((this.Origin != null)) {
                    return this.Origin.Copy(this.name.GetValue(), Option.New((this.columnNameList.Builder?.Build() ?? this.columnNameList.Value)), this.CopyTrackerToken);
                }
                try {
                    // Without an origin the raw column list value is passed on. A missing name
                    // surfaces as ArgumentNullException, which is converted below.
                    return PgEmit.Instance.AnalyzeTableColumn(this.name.GetValue(), (this.columnNameList.Builder?.Build() ?? this.columnNameList.Value));
                }
                catch (ArgumentNullException e) {
                    // Reports which member was missing in the builder's own terms.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
