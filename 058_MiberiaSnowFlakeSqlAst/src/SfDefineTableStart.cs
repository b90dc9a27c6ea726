/*
 * Represents the opening of a Snowflake create-table statement as an immutable syntax-tree node
 * holding a define keyword, an optional table scope and a table keyword. The internal constructors
 * check that both keywords are present before storing the three members. GetSlot exposes those
 * members as slots 0 to 2, and the nested Serializer writes and reads them in that same order.
 * Copy, Replace and the nested Builder emit new nodes through SfEmit instead of changing this one,
 * and the Builder can change only the table scope. Error nodes come from NodeFactory, built from a
 * location or raw text, and leave the members unset.
 */
namespace Miberia.SnowFlake.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    
    using Miberia.AnsiSql.AST;

    public class SfDefineTableStart : SfCompound, ISqlCreateTableStart
    {
        /// <summary>
        /// No slot of this node holds an OR REPLACE clause, so callers going through
        /// ISqlCreateTableStart always get null here and must handle it.
        /// </summary>
        public Miberia.AnsiSql.AST.SqlOrReplace GetOrReplace()
        {
            return null;
        }
        
        /// <summary>
        /// Also null, because the only members are Define, TableScope and Table.
        /// </summary>
        public Miberia.AnsiSql.AST.SqlIfNotExists GetIfNotExists()
        {
            return null;
        }
        /// <summary>
        /// MemberValidation runs inside the constructor chain before any field is set. It either
        /// throws or returns true, so the conditional always forwards define unchanged. The
        /// trailing 0 selects the protected overload below, whose signature would otherwise clash
        /// with this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDefineTableStart( 
               global::Miberia.SnowFlake.Sql.Ast.SfKeyword define
              ,Option<global::Miberia.AnsiSql.AST.SqlTableScope> tableScope
              , global::Miberia.AnsiSql.AST.SqlKeyword table) : 
            this(MemberValidation(define, table)? define:null, 
                 tableScope, table, 0)
        {            
        }
        
        /// <summary>
        /// Checks Define before Table, so when both are null the exception names Define. TableScope
        /// is not checked: Option is a struct (Copy wraps it in Nullable), and an absent scope is
        /// an empty option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation( 
               global::Miberia.SnowFlake.Sql.Ast.SfKeyword define
               , global::Miberia.AnsiSql.AST.SqlKeyword table)
        {
            var argumentNullName = define == null ? "Define" : table == null ? "Table" : null;
            if(argumentNullName != null)
            {
                throw new System.ArgumentNullException(argumentNullName, "SfDefineTableStart must not contain null members.");
            }
            return true;
        }       
        
        /// <summary>
        /// Stores the members without validation; __filler exists only to tell this overload apart
        /// from the validating one. Serializer.CreateObject calls this constructor, so deserialized
        /// nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDefineTableStart(
               global::Miberia.SnowFlake.Sql.Ast.SfKeyword define
              ,Option<global::Miberia.AnsiSql.AST.SqlTableScope> tableScope
              , global::Miberia.AnsiSql.AST.SqlKeyword table
              , int __filler) : 
            base(0)
        {            
                    
            
            //this.Define should only be set through here
            this.Define = define;                  
            this.TableScope = tableScope;                  
            //this.Table should only be set through here
            this.Table = table;                  
        }
        [ExcludeFromCodeCoverage]
        internal SfDefineTableStart(
               global::Miberia.SnowFlake.Sql.Ast.SfKeyword define
              ,Option<global::Miberia.AnsiSql.AST.SqlTableScope> tableScope
              , global::Miberia.AnsiSql.AST.SqlKeyword table
              , ref LocationInfo locationInfo) : 
            this(ref locationInfo, MemberValidation(define, table)? define:null, tableScope, table)
        {            
        }
        /// <summary>
        /// Passing false as isError to the base marks a well-formed node, unlike the error-node
        /// constructors below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDefineTableStart(ref LocationInfo locationInfo
              ,global::Miberia.SnowFlake.Sql.Ast.SfKeyword define
              ,Option<global::Miberia.AnsiSql.AST.SqlTableScope> tableScope
              , global::Miberia.AnsiSql.AST.SqlKeyword table) : 
            base(ref locationInfo, false)
        {            
            //this.Define should only be set through here
            this.Define = define;                  
            this.TableScope = tableScope;                  
            //this.Table should only be set through here
            this.Table = table;                  
        }
        /// <summary>
        /// Sets no members, so Define and Table stay null whatever isError is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDefineTableStart(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {            
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SfDefineTableStart(Sequence<PlainAtom> text) : base(text)
        {            
        }
        /// <summary>
        /// Always an error node (isError true); NodeFactory uses this constructor for located error
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDefineTableStart(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {            
        }
        [ExcludeFromCodeCoverage]
        protected SfDefineTableStart(PlainAtom node) : base(node)
        {            
        }
        /// <summary>
        /// Builder.TypeId returns the same constant, so nodes and builders report one type code.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SfConstants.DefineTableStart; }
        }
        /// <summary>
        /// Maps indexes in the fixed order Define, TableScope, Table, the same order the serializer
        /// uses. At index 1 the option fills the slot itself, whether or not it holds a scope. Any
        /// index outside 0 to 2 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {            
            switch (index)
            {                
                case 0:                    
                    return slot.Fill(this.Define);                                        
                case 1:                    
                    return this.TableScope.Fill(ref slot);                                        
                case 2:                    
                    return slot.Fill(this.Table);                                        
                default: 
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// Must equal the number of indexes GetSlot accepts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get {
                return 3;
            }
        }                       
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SfDefineTableStart, SfDefineTableStart.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        /// <summary>
        /// Define and Table always come from this node. tableScope is wrapped in Nullable so that
        /// omitting it (no value) keeps the current scope, while passing an empty Option explicitly
        /// clears it. TrackCopy then links the copy to this node through the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDefineTableStart Copy(
              System.Nullable<Option<global::Miberia.AnsiSql.AST.SqlTableScope>> tableScope = default
             , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SfEmit.Instance.CreateDefineTableStart(Define, tableScope.HasValue?tableScope.Value:TableScope, Table);
            base.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        /// <summary>
        /// Runs the replacer over each of the three members and emits a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateDefineTableStart(ctx.Apply( Define), ctx.Apply( TableScope), ctx.Apply( Table));
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfDefineTableStart, SfDefineTableStart.Builder>
        {
            
            
            protected override SfDefineTableStart CreateErrorNode(ref LocationInfo location)
            {
                return new SfDefineTableStart(ref location);
            }                        
                        
            protected override SfDefineTableStart CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfDefineTableStart(text);
            }
            public override SfDefineTableStart.Builder CreateBuilder(SfDefineTableStart node)
            {
                return new SfDefineTableStart.Builder(node);
            }
        }
        
        public const string NodeName = "DefineTableStart";
        /// <summary>
        /// Returned by Serializer.Key to identify this node type in serialized data.
        /// </summary>
        const long uniqueKey = 639314067891487979L;
        
        /// <summary>
        /// The Export attribute lets a composition container discover this serializer as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SfDefineTableStart>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            
            /// <summary>
            /// CreateObject must read the members back in exactly this order: Define, TableScope,
            /// Table.
            /// </summary>
            protected override void WriteChildren(SfDefineTableStart node, SerializerContext ctx)
            {
                ctx.Write(node.Define);                
                node.TableScope.Serialize(ctx);                
                ctx.Write(node.Table);                
            }
            
            protected override SfDefineTableStart CreateObject(SerializerContext ctx)
            {
                return new SfDefineTableStart(
                      (global::Miberia.SnowFlake.Sql.Ast.SfKeyword)ctx.Read()
                      ,Option<global::Miberia.AnsiSql.AST.SqlTableScope>.Read(ctx)
                      , (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 0
                );
            }
        }
        
        /// <summary>
        /// Set only in constructors. The validating paths guarantee Define and Table are non-null;
        /// error-node constructors leave them null.
        /// </summary>
        public readonly global::Miberia.SnowFlake.Sql.Ast.SfKeyword Define;
        public readonly Option<global::Miberia.AnsiSql.AST.SqlTableScope> TableScope;
        public readonly global::Miberia.AnsiSql.AST.SqlKeyword Table;
        
        /// <summary>
        /// Only TableScope is editable. Without an origin, the emitter receives just the scope and
        /// the comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SfDefineTableStart>
        {                        
            /// <summary>
            /// Static, so it is created once by GetTableScopeSlot and shared by every Builder; its
            /// lambda returns a ref to each builder's own tableScope field.
            /// </summary>
            private static BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlTableScope, Builder> tableScopeTBuilderMemberAccessor;
            Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlTableScope> tableScope;
            /// <summary>
            /// Copies the origin's scope only when it holds one, so an empty option leaves the
            /// member unset.
            /// </summary>
            public Builder(SfDefineTableStart origin = null)
                : base(origin)
            {
                if (origin != null) 
                { 
                    if(origin.TableScope.HasValue)
                    {
                        tableScope.Value = origin.TableScope.Value;
                    }                    
                }
            }
            public override int TypeId { get { return SfConstants.DefineTableStart; } }
            public new global::Miberia.AnsiSql.AST.SqlTableScope TableScope
            {
                 get { return tableScope.Value; }
                 set { tableScope.SetValue(value, this); }
            }            
            /// <summary>
            /// Gets the node Builder for the TableScope property,  
            /// executing the Factory function if it doesn't exist.
            /// </summary>                        
            public TBuilder GetTableScopeBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
              where TNode : global::Miberia.AnsiSql.AST.SqlTableScope
              where TBuilder :global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
            {                              
                  return GetBuilder(factory, ref tableScope);
            }            
            /// <summary>
            /// Sets <see cref="TableScope"/> using a Builder.
            /// </summary>            
            public void SetTableScopeBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : global::Miberia.AnsiSql.AST.SqlTableScope 
            {                  
                tableScope.SetBuilder(builder, this);
            }
            /// <summary>
            /// Creates a Builder that refers to the TableScope member.
            /// </summary>
            public MemberProxy<global::Miberia.AnsiSql.AST.SqlTableScope>GetTableScopeSlot()
            {
                return CreateMemberProxy(this, 
                       tableScopeTBuilderMemberAccessor ?? 
                          (tableScopeTBuilderMemberAccessor = new BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlTableScope, Builder>(
                             static builder => ref builder.tableScope)));
            }                    
            /// <summary>
            /// With an origin, Copy always receives a scope, so the origin's scope is replaced by
            /// the nested builder's result or, failing that, by the stored value. Without an
            /// origin, an ArgumentNullException from the emitter is rethrown as the base's
            /// missing-member exception.
            /// </summary>
            protected override SfDefineTableStart BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                               tableScope: Option.New(tableScope.Builder?.Build() ?? tableScope.Value) 
                              ,trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    return SfEmit.Instance.DefineTableStart(tableScope.Builder?.Build() ?? tableScope.Value, Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }        
    }
}
