namespace Miberia.AnsiSql.AST {
    
    
    public class SqlJsonTableBehavior : Miberia.AnsiSql.AST.SqlCompound {
        
        public readonly Miberia.AnsiSql.AST.SqlJsonTableBehaviorStart Start;

        public readonly Miberia.AnsiSql.AST.SqlKeyword On;

        public readonly Miberia.AnsiSql.AST.SqlEmptyErrorKeyword EndKeyword;

        public const string NodeName = "JsonTableBehavior";

        private static NodeFactory factory;

        private const long uniqueKey = 639276723485980920L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal SqlJsonTableBehavior(
                    Miberia.AnsiSql.AST.SqlJsonTableBehaviorStart start, 
                    Miberia.AnsiSql.AST.SqlKeyword on, 
                    Miberia.AnsiSql.AST.SqlEmptyErrorKeyword endKeyword) : 
                    this(
                        MemberValidation(start, on, endKeyword) ? start : null, 
                        on, 
                        endKeyword, 0) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation(
                    Miberia.AnsiSql.AST.SqlJsonTableBehaviorStart start, 
                    Miberia.AnsiSql.AST.SqlKeyword on, 
                    Miberia.AnsiSql.AST.SqlEmptyErrorKeyword endKeyword) {
            string missingMember = (start is null) ? "Start" 
                        : (on is null) ? "On" 
                        : (endKeyword is null) ? "EndKeyword" 
                        : null;
            if ((missingMember != null)) {
                throw new System.ArgumentNullException(missingMember, "SqlJsonTableBehavior must not contain null members.");
            }
            return true;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected SqlJsonTableBehavior(
                    Miberia.AnsiSql.AST.SqlJsonTableBehaviorStart start, 
                    Miberia.AnsiSql.AST.SqlKeyword on, 
                    Miberia.AnsiSql.AST.SqlEmptyErrorKeyword endKeyword, int __filler) : 
                    base(0) {
            this.Start = start;
            this.On = on;
            this.EndKeyword = endKeyword;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal SqlJsonTableBehavior(
                    Miberia.AnsiSql.AST.SqlJsonTableBehaviorStart start, 
                    Miberia.AnsiSql.AST.SqlKeyword on, 
                    Miberia.AnsiSql.AST.SqlEmptyErrorKeyword endKeyword, 
                    ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                    this(
                        ref locationInfo, 
                        MemberValidation(start, on, endKeyword) ? start : null, 
                        on, 
                        endKeyword) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected SqlJsonTableBehavior(
                    ref Zenletia.Common.AST.LocationInfo locationInfo, 
                    Miberia.AnsiSql.AST.SqlJsonTableBehaviorStart start, 
                    Miberia.AnsiSql.AST.SqlKeyword on, 
                    Miberia.AnsiSql.AST.SqlEmptyErrorKeyword endKeyword) : 
                    base(ref locationInfo, false) {
            this.Start = start;
            this.On = on;
            this.EndKeyword = endKeyword;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected SqlJsonTableBehavior(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal SqlJsonTableBehavior(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
                base(text) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal SqlJsonTableBehavior(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected SqlJsonTableBehavior(Zenletia.Common.AST.PlainAtom node) : 
                base(node) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType {
            get {
                return SqlConstants.JsonTableBehavior;
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
            switch (index) {
                case 0:
                    return slot.Fill(this.Start);
                case 1:
                    return slot.Fill(this.On);
                case 2:
                    return slot.Fill(this.EndKeyword);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int SlotCount {
            get {
                return 3;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public static Zenletia.Common.AST.Factory<SqlJsonTableBehavior, Builder> Factory {
            get {
                if ((factory == null)) {
                    factory = new NodeFactory();
                }
                return factory;
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public SqlJsonTableBehavior Copy(SqlJsonTableBehaviorStart? start = default, EmptyErrorKeyword? endKeyword = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            var result = SqlEmit.Instance.CreateJsonTableBehavior((start ?? this.Start), this.On, (endKeyword == null) ? this.EndKeyword : SqlEmit.Instance.EmptyErrorKeyword(endKeyword.Value));
            this.TrackCopy(result, trackerTokenSource); return result;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            return SqlEmit.Instance.CreateJsonTableBehavior(ctx.Apply<SqlJsonTableBehaviorStart>(this.Start), ctx.Apply<SqlKeyword>(this.On), ctx.Apply<SqlEmptyErrorKeyword>(this.EndKeyword));
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private class NodeFactory : Zenletia.Common.AST.Factory<SqlJsonTableBehavior, Builder> {
            protected override SqlJsonTableBehavior CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
                return new SqlJsonTableBehavior(ref location);
            }
            
            protected override SqlJsonTableBehavior CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
                return new SqlJsonTableBehavior(text);
            }
            
            public override Builder CreateBuilder(SqlJsonTableBehavior node) {
                return new Builder(node);
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlJsonTableBehavior> {
            public override long Key {
                get {
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(SqlJsonTableBehavior node, Zenletia.Common.Serialization.SerializerContext ctx) {
                ctx.Write(node.Start);
                ctx.Write(node.On);
                ctx.Write(node.EndKeyword);
            }
            
            protected override SqlJsonTableBehavior CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
                return new SqlJsonTableBehavior(((Miberia.AnsiSql.AST.SqlJsonTableBehaviorStart)(ctx.Read())), ((Miberia.AnsiSql.AST.SqlKeyword)(ctx.Read())), ((Miberia.AnsiSql.AST.SqlEmptyErrorKeyword)(ctx.Read())), 0);
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlJsonTableBehavior> {
            private Zenletia.Common.AST.BaseBuilder.Member<SqlJsonTableBehaviorStart> start;
            
            private Miberia.AnsiSql.AST.EmptyErrorKeyword endKeyword;
            
            public Builder(SqlJsonTableBehavior origin = null) : base(origin) {
                if ((origin != null)) {
                    this.start.Value = origin.Start;
                    this.endKeyword = ((Miberia.AnsiSql.AST.EmptyErrorKeyword)(origin.EndKeyword.Kind));
                }
            }
            
            public override int TypeId {
                get {
                    return SqlConstants.JsonTableBehavior;
                }
            }

            public Miberia.AnsiSql.AST.SqlJsonTableBehaviorStart Start {
                get {
                    return this.start.Value;
                }
                set {
                    this.start.SetValue(value ?? throw new System.ArgumentNullException("value", "Start value can't be null."), this);
                }
            }
            
            public TBuilder GetStartBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlJsonTableBehaviorStart where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlJsonTableBehaviorStart, TNode, TBuilder>(factory, ref this.start);
            }
            
            public void SetStartBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlJsonTableBehaviorStart {
                this.start.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<SqlJsonTableBehaviorStart> GetStartSlot() {
                return CreateMemberProxy<Builder, SqlJsonTableBehaviorStart>(this, static builder => ref builder.start);
            }

            public Miberia.AnsiSql.AST.EmptyErrorKeyword EndKeyword {
                get {
                    return this.endKeyword;
                }
                set {
                    _ = this.Origin;
                    this.endKeyword = value;
                    this.SetModified();
                }
            }

            protected override SqlJsonTableBehavior BuildImpl() {
                if ((this.Origin != null)) {
                    return this.Origin.Copy(this.start.GetValue(), this.endKeyword, this.CopyTrackerToken);
                }
                try {
                    return SqlEmit.Instance.JsonTableBehavior(this.start.GetValue(), this.endKeyword, this.Comments);
                }
                catch (System.ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
