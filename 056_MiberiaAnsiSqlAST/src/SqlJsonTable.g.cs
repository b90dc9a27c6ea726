namespace Miberia.AnsiSql.AST {
    
    
    [Miberia.Assessment.AssessmentMode.Attributes.GrammarElementAttribute("JSON_TABLE", true, false)]
    [Miberia.Assessment.AssessmentMode.Attributes.CategoryAttribute("Functions & Expressions", true, false)]
    public class SqlJsonTable : Miberia.AnsiSql.AST.SqlTableFactor {
        
        [Zenletia.Common.AST.Compound.FirstAttribute()]
        public readonly Miberia.AnsiSql.AST.SqlKeyword Json_Table;

        [Zenletia.Common.AST.Compound.AfterAttribute("Json_Table")]
        public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;

        [Zenletia.Common.AST.Compound.AfterAttribute("Lpar")]
        public readonly Miberia.AnsiSql.AST.SqlJsonAPICommonSyntax APICommonSyntax;

        [Zenletia.Common.AST.Compound.AfterAttribute("APICommonSyntax")]
        public readonly Miberia.AnsiSql.AST.SqlJsonTableColumnsContainer ColumnsContainer;

        [Zenletia.Common.AST.Compound.AfterAttribute("ColumnsContainer")]
        public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;

        public const string NodeName = "JsonTable";

        private static NodeFactory factory;

        private const long uniqueKey = 639276723485979634L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal SqlJsonTable(
                    Miberia.AnsiSql.AST.SqlKeyword json_Table, 
                    Miberia.AnsiSql.AST.SqlPunctuator lpar, 
                    Miberia.AnsiSql.AST.SqlJsonAPICommonSyntax aPICommonSyntax, 
                    Miberia.AnsiSql.AST.SqlJsonTableColumnsContainer columnsContainer, 
                    Miberia.AnsiSql.AST.SqlPunctuator rpar, 
                    Zenletia.Common.AST.Sequence<ISqlTableFactorOption> options) : 
                    this(
                        MemberValidation(json_Table, lpar, aPICommonSyntax, columnsContainer, rpar, options) ? json_Table : null, 
                        lpar, 
                        aPICommonSyntax, 
                        columnsContainer, 
                        rpar, 
                        options, 0) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation(
                    Miberia.AnsiSql.AST.SqlKeyword json_Table, 
                    Miberia.AnsiSql.AST.SqlPunctuator lpar, 
                    Miberia.AnsiSql.AST.SqlJsonAPICommonSyntax aPICommonSyntax, 
                    Miberia.AnsiSql.AST.SqlJsonTableColumnsContainer columnsContainer, 
                    Miberia.AnsiSql.AST.SqlPunctuator rpar, 
                    Zenletia.Common.AST.Sequence<ISqlTableFactorOption> options) {
            string missingMember = (json_Table is null) ? "Json_Table" 
                        : (lpar is null) ? "Lpar" 
                        : (aPICommonSyntax is null) ? "APICommonSyntax" 
                        : (columnsContainer is null) ? "ColumnsContainer" 
                        : (rpar is null) ? "Rpar" 
                        : (options is null) ? "Options" 
                        : null;
            if ((missingMember != null)) {
                throw new System.ArgumentNullException(missingMember, "SqlJsonTable must not contain null members.");
            }
            return true;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected SqlJsonTable(
                    Miberia.AnsiSql.AST.SqlKeyword json_Table, 
                    Miberia.AnsiSql.AST.SqlPunctuator lpar, 
                    Miberia.AnsiSql.AST.SqlJsonAPICommonSyntax aPICommonSyntax, 
                    Miberia.AnsiSql.AST.SqlJsonTableColumnsContainer columnsContainer, 
                    Miberia.AnsiSql.AST.SqlPunctuator rpar, 
                    Zenletia.Common.AST.Sequence<ISqlTableFactorOption> options, int __filler) : 
                    base(options, 0) {
            this.Json_Table = json_Table;
            this.Lpar = lpar;
            this.APICommonSyntax = aPICommonSyntax;
            this.ColumnsContainer = columnsContainer;
            this.Rpar = rpar;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal SqlJsonTable(
                    Miberia.AnsiSql.AST.SqlKeyword json_Table, 
                    Miberia.AnsiSql.AST.SqlPunctuator lpar, 
                    Miberia.AnsiSql.AST.SqlJsonAPICommonSyntax aPICommonSyntax, 
                    Miberia.AnsiSql.AST.SqlJsonTableColumnsContainer columnsContainer, 
                    Miberia.AnsiSql.AST.SqlPunctuator rpar, 
                    Zenletia.Common.AST.Sequence<ISqlTableFactorOption> options, 
                    ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                    this(
                        ref locationInfo, 
                        MemberValidation(json_Table, lpar, aPICommonSyntax, columnsContainer, rpar, options) ? json_Table : null, 
                        lpar, 
                        aPICommonSyntax, 
                        columnsContainer, 
                        rpar, 
                        options) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected SqlJsonTable(
                    ref Zenletia.Common.AST.LocationInfo locationInfo, 
                    Miberia.AnsiSql.AST.SqlKeyword json_Table, 
                    Miberia.AnsiSql.AST.SqlPunctuator lpar, 
                    Miberia.AnsiSql.AST.SqlJsonAPICommonSyntax aPICommonSyntax, 
                    Miberia.AnsiSql.AST.SqlJsonTableColumnsContainer columnsContainer, 
                    Miberia.AnsiSql.AST.SqlPunctuator rpar, 
                    Zenletia.Common.AST.Sequence<ISqlTableFactorOption> options) : 
                    base(ref locationInfo, options) {
            this.Json_Table = json_Table;
            this.Lpar = lpar;
            this.APICommonSyntax = aPICommonSyntax;
            this.ColumnsContainer = columnsContainer;
            this.Rpar = rpar;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected SqlJsonTable(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal SqlJsonTable(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
                base(text) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal SqlJsonTable(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected SqlJsonTable(Zenletia.Common.AST.PlainAtom node) : 
                base(node) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType {
            get {
                return SqlConstants.JsonTable;
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
            switch (index) {
                case 0:
                    return slot.Fill(this.Json_Table);
                case 1:
                    return slot.Fill(this.Lpar);
                case 2:
                    return slot.Fill(this.APICommonSyntax);
                case 3:
                    return slot.Fill(this.ColumnsContainer);
                case 4:
                    return slot.Fill(this.Rpar);
                case 5:
                    return this.Options.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int SlotCount {
            get {
                return 6;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public static Zenletia.Common.AST.Factory<SqlJsonTable, Builder> Factory {
            get {
                if ((factory == null)) {
                    factory = new NodeFactory();
                }
                return factory;
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Miberia.AnsiSql.AST.SqlTableFactor CopyTableFactor(Zenletia.Common.AST.Sequence<ISqlTableFactorOption> options, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource) {
            return this.Copy(null, null, options, trackerTokenSource);
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public SqlJsonTable Copy(SqlJsonAPICommonSyntax? aPICommonSyntax = default, SqlJsonTableColumnsContainer? columnsContainer = default, Zenletia.Common.AST.Sequence<ISqlTableFactorOption> options = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            var result = SqlEmit.Instance.CreateJsonTable(this.Json_Table, this.Lpar, (aPICommonSyntax ?? this.APICommonSyntax), (columnsContainer ?? this.ColumnsContainer), this.Rpar, (options ?? this.Options));
            this.TrackCopy(result, trackerTokenSource); return result;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            return SqlEmit.Instance.CreateJsonTable(ctx.Apply<SqlKeyword>(this.Json_Table), ctx.Apply<SqlPunctuator>(this.Lpar), ctx.Apply<SqlJsonAPICommonSyntax>(this.APICommonSyntax), ctx.Apply<SqlJsonTableColumnsContainer>(this.ColumnsContainer), ctx.Apply<SqlPunctuator>(this.Rpar), ctx.Apply<ISqlTableFactorOption>(this.Options));
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private class NodeFactory : Zenletia.Common.AST.Factory<SqlJsonTable, Builder> {
            protected override SqlJsonTable CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
                return new SqlJsonTable(ref location);
            }
            
            protected override SqlJsonTable CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
                return new SqlJsonTable(text);
            }
            
            public override Builder CreateBuilder(SqlJsonTable node) {
                return new Builder(node);
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlJsonTable> {
            public override long Key {
                get {
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(SqlJsonTable node, Zenletia.Common.Serialization.SerializerContext ctx) {
                ctx.Write(node.Json_Table);
                ctx.Write(node.Lpar);
                ctx.Write(node.APICommonSyntax);
                ctx.Write(node.ColumnsContainer);
                ctx.Write(node.Rpar);
                node.Options.Serialize(ctx);
            }
            
            protected override SqlJsonTable CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
                return new SqlJsonTable(((Miberia.AnsiSql.AST.SqlKeyword)(ctx.Read())), ((Miberia.AnsiSql.AST.SqlPunctuator)(ctx.Read())), ((Miberia.AnsiSql.AST.SqlJsonAPICommonSyntax)(ctx.Read())), ((Miberia.AnsiSql.AST.SqlJsonTableColumnsContainer)(ctx.Read())), ((Miberia.AnsiSql.AST.SqlPunctuator)(ctx.Read())), Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlTableFactorOption>.Read(ctx), 0);
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlJsonTable> {
            private Zenletia.Common.AST.BaseBuilder.Member<SqlJsonAPICommonSyntax> aPICommonSyntax;
            
            private Zenletia.Common.AST.BaseBuilder.Member<SqlJsonTableColumnsContainer> columnsContainer;
            
            private Zenletia.Common.AST.Sequence<ISqlTableFactorOption> options;
            
            private Zenletia.Common.AST.SequenceBuilder<ISqlTableFactorOption> optionsBuilder;
            
            public Builder(SqlJsonTable origin = null) : 
                    base(origin) {
                if ((origin != null)) {
                    this.aPICommonSyntax.Value = origin.APICommonSyntax;
                    this.columnsContainer.Value = origin.ColumnsContainer;
                    this.options = origin.Options;
                }
            }
            
            public override int TypeId {
                get {
                    return SqlConstants.JsonTable;
                }
            }

            public Miberia.AnsiSql.AST.SqlJsonAPICommonSyntax APICommonSyntax {
                get {
                    return this.aPICommonSyntax.Value;
                }
                set {
                    this.aPICommonSyntax.SetValue(value ?? throw new System.ArgumentNullException("value", "APICommonSyntax value can't be null."), this);
                }
            }
            
            public TBuilder GetAPICommonSyntaxBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlJsonAPICommonSyntax where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlJsonAPICommonSyntax, TNode, TBuilder>(factory, ref this.aPICommonSyntax);
            }
            
            public void SetAPICommonSyntaxBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlJsonAPICommonSyntax {
                this.aPICommonSyntax.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<SqlJsonAPICommonSyntax> GetAPICommonSyntaxSlot() {
                return CreateMemberProxy<Builder, SqlJsonAPICommonSyntax>(this, static builder => ref builder.aPICommonSyntax);
            }

            public Miberia.AnsiSql.AST.SqlJsonTableColumnsContainer ColumnsContainer {
                get {
                    return this.columnsContainer.Value;
                }
                set {
                    this.columnsContainer.SetValue(value ?? throw new System.ArgumentNullException("value", "ColumnsContainer value can't be null."), this);
                }
            }
            
            public TBuilder GetColumnsContainerBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlJsonTableColumnsContainer where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlJsonTableColumnsContainer, TNode, TBuilder>(factory, ref this.columnsContainer);
            }
            
            public void SetColumnsContainerBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlJsonTableColumnsContainer {
                this.columnsContainer.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<SqlJsonTableColumnsContainer> GetColumnsContainerSlot() {
                return CreateMemberProxy<Builder, SqlJsonTableColumnsContainer>(this, static builder => ref builder.columnsContainer);
            }

            public Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.ISqlTableFactorOption> OptionsBuilder {
                get {
                    return (this.optionsBuilder ?? (this.optionsBuilder = this.CreateSequenceBuilder(this.options)));
                }
            }
            
            public Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlTableFactorOption> Options {
                get {
                    return this.options;
                }
                set {
                    this.options = value;
                    this.SetModified();
                    this.optionsBuilder = null;
                }
            }

            protected override SqlJsonTable BuildImpl() {
                if ((this.Origin != null)) {
                    return this.Origin.Copy(this.aPICommonSyntax.GetValue(), this.columnsContainer.GetValue(), this.optionsBuilder?.Build() ?? this.options, this.CopyTrackerToken);
                }
                try {
                    return SqlEmit.Instance.JsonTable(this.aPICommonSyntax.GetValue(), this.columnsContainer.GetValue(), this.optionsBuilder?.Build() ?? this.options, this.Comments);
                }
                catch (System.ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
