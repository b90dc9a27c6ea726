namespace Miberia.Cal.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System.ComponentModel.Composition;
    using Miberia.AnsiSql.AST;
    
    /// <summary>
    ///   Non-terminal AST node for <c>JsonValueFunction</c>.
    /// </summary>
    public class CalJsonValueFunction : global::Miberia.AnsiSql.AST.SqlExpr, ICalAst
    {
        
        /// <summary>
        ///   The name of the node as it appears in the AST node type annotations.
        /// </summary>
        public new const string NodeName = "JsonValueFunction";
        
        private static readonly Zenletia.Common.Nil InitToken;
        
        private const long uniqueKey = 639276723716860727L;
        
        public readonly global::Miberia.Cal.Sql.Ast.CalKeyword Json_value;
        
        public readonly global::Miberia.AnsiSql.AST.SqlPunctuator Lpar;
        
        public readonly global::Miberia.AnsiSql.AST.SqlExpr JsonExpr;
        
        public readonly global::Miberia.AnsiSql.AST.SqlPunctuator Comma;
        
        public readonly global::Miberia.AnsiSql.AST.SqlExpr JsonPathExpr;
        
        public readonly global::Miberia.AnsiSql.AST.SqlKeyword Returning;
        
        public readonly global::Miberia.AnsiSql.AST.SqlDataType ReturnType;
        
        public readonly global::Miberia.AnsiSql.AST.SqlPunctuator Rpar;
        
        protected override Precedence Precedence
        {
            get
            {
                return Precedence.Unary;
            }
        }
        
        [ExcludeFromCodeCoverage()]
        internal CalJsonValueFunction(global::Miberia.Cal.Sql.Ast.CalKeyword json_value, global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Miberia.AnsiSql.AST.SqlExpr jsonExpr, global::Miberia.AnsiSql.AST.SqlPunctuator comma, global::Miberia.AnsiSql.AST.SqlExpr jsonPathExpr, global::Miberia.AnsiSql.AST.SqlKeyword returning, global::Miberia.AnsiSql.AST.SqlDataType returnType, global::Miberia.AnsiSql.AST.SqlPunctuator rpar) : 
                this(MemberValidation(json_value, lpar, jsonExpr, comma, jsonPathExpr, returning, returnType, rpar) ? json_value : null, lpar, jsonExpr, comma, jsonPathExpr, returning, returnType, rpar, 0)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(global::Miberia.Cal.Sql.Ast.CalKeyword json_value, global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Miberia.AnsiSql.AST.SqlExpr jsonExpr, global::Miberia.AnsiSql.AST.SqlPunctuator comma, global::Miberia.AnsiSql.AST.SqlExpr jsonPathExpr, global::Miberia.AnsiSql.AST.SqlKeyword returning, global::Miberia.AnsiSql.AST.SqlDataType returnType, global::Miberia.AnsiSql.AST.SqlPunctuator rpar)
        {
            var name = json_value == null? "Json_value" : 
                    lpar == null? "Lpar" : 
                    jsonExpr == null? "JsonExpr" : 
                    comma == null? "Comma" : 
                    jsonPathExpr == null? "JsonPathExpr" : 
                    returning == null? "Returning" : 
                    returnType == null? "ReturnType" : 
                    rpar == null? "Rpar" : 
                    null;
            if ((name != null))
            {
                throw new System.ArgumentNullException(name, "CalJsonValueFunction must not contain null members.");
            }
            return true;
        }
        
        [ExcludeFromCodeCoverage()]
        protected CalJsonValueFunction(global::Miberia.Cal.Sql.Ast.CalKeyword json_value, global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Miberia.AnsiSql.AST.SqlExpr jsonExpr, global::Miberia.AnsiSql.AST.SqlPunctuator comma, global::Miberia.AnsiSql.AST.SqlExpr jsonPathExpr, global::Miberia.AnsiSql.AST.SqlKeyword returning, global::Miberia.AnsiSql.AST.SqlDataType returnType, global::Miberia.AnsiSql.AST.SqlPunctuator rpar, int __filler) : 
                base(0)
        {
            _ = InitToken;
            this.Json_value = json_value;
            this.Lpar = lpar;
            this.JsonExpr = jsonExpr;
            this.Comma = comma;
            this.JsonPathExpr = jsonPathExpr;
            this.Returning = returning;
            this.ReturnType = returnType;
            this.Rpar = rpar;
        }
        
        [ExcludeFromCodeCoverage()]
        internal CalJsonValueFunction(global::Miberia.Cal.Sql.Ast.CalKeyword json_value, global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Miberia.AnsiSql.AST.SqlExpr jsonExpr, global::Miberia.AnsiSql.AST.SqlPunctuator comma, global::Miberia.AnsiSql.AST.SqlExpr jsonPathExpr, global::Miberia.AnsiSql.AST.SqlKeyword returning, global::Miberia.AnsiSql.AST.SqlDataType returnType, global::Miberia.AnsiSql.AST.SqlPunctuator rpar, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(json_value, lpar, jsonExpr, comma, jsonPathExpr, returning, returnType, rpar) ? json_value : null, lpar, jsonExpr, comma, jsonPathExpr, returning, returnType, rpar)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected CalJsonValueFunction(ref LocationInfo locationInfo, global::Miberia.Cal.Sql.Ast.CalKeyword json_value, global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Miberia.AnsiSql.AST.SqlExpr jsonExpr, global::Miberia.AnsiSql.AST.SqlPunctuator comma, global::Miberia.AnsiSql.AST.SqlExpr jsonPathExpr, global::Miberia.AnsiSql.AST.SqlKeyword returning, global::Miberia.AnsiSql.AST.SqlDataType returnType, global::Miberia.AnsiSql.AST.SqlPunctuator rpar) : 
                base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Json_value = json_value;
            this.Lpar = lpar;
            this.JsonExpr = jsonExpr;
            this.Comma = comma;
            this.JsonPathExpr = jsonPathExpr;
            this.Returning = returning;
            this.ReturnType = returnType;
            this.Rpar = rpar;
        }
        
        [ExcludeFromCodeCoverage()]
        protected CalJsonValueFunction(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage()]
        protected internal CalJsonValueFunction(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
                base(text)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage()]
        protected internal CalJsonValueFunction(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage()]
        protected CalJsonValueFunction(PlainAtom node) : 
                base(node)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return CalConstants.JsonValueFunction;
            }
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Json_value);
                case 1:
                    return slot.Fill(this.Lpar);
                case 2:
                    return slot.Fill(this.JsonExpr);
                case 3:
                    return slot.Fill(this.Comma);
                case 4:
                    return slot.Fill(this.JsonPathExpr);
                case 5:
                    return slot.Fill(this.Returning);
                case 6:
                    return slot.Fill(this.ReturnType);
                case 7:
                    return slot.Fill(this.Rpar);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                return 8;
            }
        }
        
        [ExcludeFromCodeCoverage()]
        class NodeFactory : Factory<CalJsonValueFunction, Builder>
        {

            protected override CalJsonValueFunction CreateErrorNode(ref LocationInfo location)
            {
                return new CalJsonValueFunction(ref location);
            }

            protected override CalJsonValueFunction CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new CalJsonValueFunction(text);
            }

            public override Builder CreateBuilder(CalJsonValueFunction node = null)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage()]
        public new static Factory<CalJsonValueFunction, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        
        /// <summary>
        ///   Returns a copy of this <see cref="CalJsonValueFunction"/> node with
        ///   possibly modified children.
        /// </summary>
        /// <param name="jsonExpr">
        ///   Allows to set a different value for the <see cref="
        ///   CalJsonValueFunction.JsonExpr"/> member. 
        /// </param>
        /// <param name="jsonPathExpr">
        ///   Allows to set a different value for the <see cref="
        ///   CalJsonValueFunction.JsonPathExpr"/> member. 
        /// </param>
        /// <param name="returnType">
        ///   Allows to set a different value for the <see cref="
        ///   CalJsonValueFunction.ReturnType"/> member. 
        /// </param>
        [ExcludeFromCodeCoverage()]
        public CalJsonValueFunction Copy(global::Miberia.AnsiSql.AST.SqlExpr jsonExpr = null, global::Miberia.AnsiSql.AST.SqlExpr jsonPathExpr = null, global::Miberia.AnsiSql.AST.SqlDataType returnType = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = CalEmit.Instance.CreateJsonValueFunction(this.Json_value, this.Lpar, jsonExpr ?? this.JsonExpr, this.Comma, jsonPathExpr ?? this.JsonPathExpr, this.Returning, returnType ?? this.ReturnType, this.Rpar);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            var newJson_value = ctx.Apply(this.Json_value);
            var newLpar = ctx.Apply(this.Lpar);
            var newJsonExpr = ctx.Apply(this.JsonExpr);
            var newComma = ctx.Apply(this.Comma);
            var newJsonPathExpr = ctx.Apply(this.JsonPathExpr);
            var newReturning = ctx.Apply(this.Returning);
            var newReturnType = ctx.Apply(this.ReturnType);
            var newRpar = ctx.Apply(this.Rpar);
            return CalEmit.Instance.CreateJsonValueFunction(newJson_value, newLpar, newJsonExpr, newComma, newJsonPathExpr, newReturning, newReturnType, newRpar);
        }
        
        /// <summary>
        ///   Obtains the language's singleton object that can provide
        ///   certain services.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get
            {
                return CalLanguageServices.Instance;
            }
        }
        
        private static CalJsonValueFunction.NodeFactory factory;
        
        static CalJsonValueFunction()
        {
            InitToken = CalLanguageServices.InitToken;
        }
        
        /// <summary>
        ///   Serializer for <see cref="CalJsonValueFunction"/> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<CalJsonValueFunction>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(CalJsonValueFunction node, SerializerContext ctx)
            {
                ctx.Write(node.Json_value);
                ctx.Write(node.Lpar);
                ctx.Write(node.JsonExpr);
                ctx.Write(node.Comma);
                ctx.Write(node.JsonPathExpr);
                ctx.Write(node.Returning);
                ctx.Write(node.ReturnType);
                ctx.Write(node.Rpar);
            }

            protected override CalJsonValueFunction CreateObject(SerializerContext ctx)
            {
                return new CalJsonValueFunction((global::Miberia.Cal.Sql.Ast.CalKeyword)(ctx.Read()), (global::Miberia.AnsiSql.AST.SqlPunctuator)(ctx.Read()), (global::Miberia.AnsiSql.AST.SqlExpr)(ctx.Read()), (global::Miberia.AnsiSql.AST.SqlPunctuator)(ctx.Read()), (global::Miberia.AnsiSql.AST.SqlExpr)(ctx.Read()), (global::Miberia.AnsiSql.AST.SqlKeyword)(ctx.Read()), (global::Miberia.AnsiSql.AST.SqlDataType)(ctx.Read()), (global::Miberia.AnsiSql.AST.SqlPunctuator)(ctx.Read()), 0);
            }
        }

        /// <summary>
        ///   Builder for <see cref="CalJsonValueFunction"/> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<CalJsonValueFunction>
        {
            
            public Builder(CalJsonValueFunction origin = null) : 
                    base(origin)
            {
                if ((origin != null))
                {
                    this.jsonExpr.Value = origin.JsonExpr;
                    this.jsonPathExpr.Value = origin.JsonPathExpr;
                    this.returnType.Value = origin.ReturnType;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return CalConstants.JsonValueFunction;
                }
            }
            
            private Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlExpr> jsonExpr;
            
            public global::Miberia.AnsiSql.AST.SqlExpr JsonExpr
            {
                get
                {
                    return this.jsonExpr.Value;
                }
                set
                {
                    this.jsonExpr.SetValue(value ?? throw new System.ArgumentNullException("value", "JsonExpr value can't be null."), this);
                }
            }
            
            public TBuilder GetJsonExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.jsonExpr);
            }
            
            public void SetJsonExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlExpr
            {
                this.jsonExpr.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlExpr> GetJsonExprSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.jsonExpr);
            }
            
            private Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlExpr> jsonPathExpr;
            
            public global::Miberia.AnsiSql.AST.SqlExpr JsonPathExpr
            {
                get
                {
                    return this.jsonPathExpr.Value;
                }
                set
                {
                    this.jsonPathExpr.SetValue(value ?? throw new System.ArgumentNullException("value", "JsonPathExpr value can't be null."), this);
                }
            }
            
            public TBuilder GetJsonPathExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.jsonPathExpr);
            }
            
            public void SetJsonPathExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlExpr
            {
                this.jsonPathExpr.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlExpr> GetJsonPathExprSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.jsonPathExpr);
            }
            
            private Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlDataType> returnType;
            
            public global::Miberia.AnsiSql.AST.SqlDataType ReturnType
            {
                get
                {
                    return this.returnType.Value;
                }
                set
                {
                    this.returnType.SetValue(value ?? throw new System.ArgumentNullException("value", "ReturnType value can't be null."), this);
                }
            }
            
            public TBuilder GetReturnTypeBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlDataType where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.returnType);
            }
            
            public void SetReturnTypeBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlDataType
            {
                this.returnType.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlDataType> GetReturnTypeSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.returnType);
            }
            
            
            protected override CalJsonValueFunction BuildImpl()
            {
                if ((this.Origin != null))
                {
                    return this.Origin.Copy(this.jsonExpr.GetValue(), this.jsonPathExpr.GetValue(), this.returnType.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    return CalEmit.Instance.JsonValueFunction(this.jsonExpr.GetValue(), this.jsonPathExpr.GetValue(), this.returnType.GetValue(), this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
