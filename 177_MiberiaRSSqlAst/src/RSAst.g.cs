using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.RS.Sql.Ast
{
    
    /// <summary>
    /// <para> Represents a RS model binding property. </para>
    /// </summary>
    /// <remarks>
    /// <para> grammar rule: <c>model_binding_property : ( ( model_binding_property_name /*name*/ (':') model_binding_property_value /*value*/ ) ) ; </c></para>
    /// <para> Instances of this class can be constructed using one of the following:</para>
    /// <see cref="Miberia.RS.Sql.Ast.RSEmit.ModelBindingProperty"/>
    /// <see cref="Miberia.RS.Sql.Ast.RSEmit.CreateModelBindingProperty"/>
    /// </remarks>
    public class RSModelBindingProperty : RSCompound
    {
        /// <summary>
        /// <para> Represents the name of a property. </para>
        /// <para> grammar rule: <c>model_binding_property : (model_binding_property_name /*name*/ ':' model_binding_property_value);</c></para>
        /// </summary>
        public readonly SqlName Name;
        /// <summary>
        /// <para> This member belongs to the definition of the node "RSModelBindingProperty".</para>
        /// <para> grammar rule: <c>model_binding_property : (model_binding_property_name (':' /*colon*/) model_binding_property_value);</c></para>
        /// </summary>
        public readonly SqlPunctuator Colon;
        /// <summary>
        /// <para> Represents the value of a property. </para>
        /// <para> grammar rule: <c>model_binding_property : (model_binding_property_name ':' model_binding_property_value);</c></para>
        /// </summary>
        public readonly SqlExpr Value;

        /// <summary>
        /// <para> The string representation of this node type: "ModelBindingProperty". </para>
        /// </summary>
        public const string NodeName = "ModelBindingProperty";

        [ExcludeFromCodeCoverage]
        internal RSModelBindingProperty(SqlName name, SqlPunctuator colon, SqlExpr value)
        :
        this(MemberValidation(name, colon, value)? name: null, colon, value, 0)
        // ReSharper disable once NotAccessedVariable
        // ReSharper disable once RedundantArgumentName
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName name, SqlPunctuator colon, SqlExpr value) {
            string nullMemberName = (name == null)? "Name" : (colon == null)? "Colon" : (value == null)? "Value" : (string)null;
            if(nullMemberName != null)
                throw new ArgumentNullException(nullMemberName, "RSModelBindingProperty must not contain null members.");
            
            return true;
        }

        [ExcludeFromCodeCoverage]
        // ReSharper disable once UnusedParameter.Local
        // ReSharper disable once RedundantArgumentName
        // ReSharper disable once NotAccessedVariable
        protected RSModelBindingProperty(SqlName name, SqlPunctuator colon, SqlExpr value, int __filler)
        :base(0)
        {
            Name = name;
            Colon = colon;
            Value = value;
        }

        [ExcludeFromCodeCoverage]
        internal RSModelBindingProperty(SqlName name, SqlPunctuator colon, SqlExpr value, ref LocationInfo locationInfo)
        :
        this(ref locationInfo, MemberValidation(name, colon, value)? name: null, colon, value)
        // ReSharper disable once NotAccessedVariable
        // ReSharper disable once RedundantArgumentName
        {
        }

        [ExcludeFromCodeCoverage]
        protected RSModelBindingProperty(ref LocationInfo locationInfo, SqlName name, SqlPunctuator colon, SqlExpr value)
        :base(ref locationInfo, false)
        {
            Name = name;
            Colon = colon;
            Value = value;
        }

        [ExcludeFromCodeCoverage]
        protected RSModelBindingProperty(ref LocationInfo locationInfo, bool isError)
        :
        base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal RSModelBindingProperty(Sequence<PlainAtom> text)
        :
        base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal RSModelBindingProperty(ref LocationInfo locationInfo)
        :
        base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected RSModelBindingProperty(PlainAtom node)
        :
        base(node)
        {
        }

        /// <summary>
        /// <para> Returns the type of of the AST node, as an id. </para>
        /// <para> grammar rule: <c>model_binding_property : ( ( model_binding_property_name /*name*/ (':') model_binding_property_value /*value*/ ) ) ; </c></para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.ModelBindingProperty; } } 
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill((ICompound)Name);
                case 1: return slot.Fill((Atom)Colon);
                case 2: return slot.Fill((ICompound)Value);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSModelBindingProperty, Builder>
        {
            protected override RSModelBindingProperty CreateErrorNode(ref LocationInfo location)
            {
                return new RSModelBindingProperty(ref location);
            }

            protected override RSModelBindingProperty CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSModelBindingProperty(text);
            }

            public override Builder CreateBuilder(RSModelBindingProperty node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<RSModelBindingProperty, Builder> Factory { get {
            return factory ?? (factory = new NodeFactory());
        } }

        /// <summary>
        /// <para> Copies the current node, replacing the provided members, reporting the paired relationships to the given tracker. </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public RSModelBindingProperty Copy(SqlName name = null, SqlExpr value = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            RSModelBindingProperty result =RSEmit.Instance.CreateModelBindingProperty(name ?? Name, Colon, value ?? Value);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        const long uniqueKey = 639276723832804946;

        [ExcludeFromCodeCoverage]
        [ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSModelBindingProperty>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(RSModelBindingProperty node, SerializerContext ctx)
            {
                ctx.Write(node.Name); // SqlName
                ctx.Write(node.Colon); // SqlPunctuator
                ctx.Write(node.Value); // SqlExpr
            }
            protected override RSModelBindingProperty CreateObject(SerializerContext ctx)
            {
                return new RSModelBindingProperty((SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return RSEmit.Instance.CreateModelBindingProperty(ctx.Apply(Name), ctx.Apply(Colon), ctx.Apply(Value));

        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSModelBindingProperty>
        {
            private BaseBuilder.Member<SqlName> name;
            private BaseBuilder.Member<SqlExpr> value;

            public Builder(RSModelBindingProperty origin = null)
            :
            base(origin)
            {
                if(origin != null)
                {
                    name.Value = origin.Name;
                    value.Value = origin.Value;
                }
            }

            public override int TypeId { get { return RSConstants.ModelBindingProperty; } }

            public SqlName Name
            {
                get { return name.Value; }
                set { name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                name.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.name);
            }

            public SqlExpr Value
            {
                get { return value.Value; }
                set { this.value.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this); }
            }

            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref value);
            }

            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                value.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            public MemberProxy<SqlExpr> GetValueSlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.value);
            }

            protected override RSModelBindingProperty BuildImpl()
            {
                if(Origin != null)
                    return Origin.Copy(name.GetValue(), value.GetValue(), CopyTrackerToken);
                try
                {
                    return RSEmit.Instance.ModelBindingProperty(name.GetValue(), value.GetValue(), Comments);
                }
                catch(ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
    
    /// <summary>
    /// <para> Represents the body of a model binding. </para>
    /// </summary>
    /// <remarks>
    /// <para> grammar rule: <c>model_binding_routine_body : ( '$$' /*double_dollar_sign*/ '{' /*lbrace*/ (model_binding_property, (',' /*comma*/))* /*properties*/ '}' /*rbrace*/ '$$' /*double_dollar_sign2*/ ) ; </c></para>
    /// <para> Instances of this class can be constructed using one of the following:</para>
    /// <see cref="Miberia.RS.Sql.Ast.RSEmit.ModelBindingRoutineBody"/>
    /// <see cref="Miberia.RS.Sql.Ast.RSEmit.CreateModelBindingRoutineBody"/>
    /// </remarks>
    public class RSModelBindingRoutineBody : SqlRoutineBodyOptions
    {
        /// <summary>
        /// <para> This member belongs to the definition of the node "RSModelBindingRoutineBody".</para>
        /// <para> grammar rule: <c>model_binding_routine_body : ('$$' /*doubleDollarSign*/ '{' '}' '$$') ;</c></para>
        /// </summary>
        public readonly SqlPunctuator DoubleDollarSign;
        /// <summary>
        /// <para> This member belongs to the definition of the node "RSModelBindingRoutineBody".</para>
        /// <para> grammar rule: <c>model_binding_routine_body : ('$$' '{' /*lbrace*/ '}' '$$') ;</c></para>
        /// </summary>
        public readonly SqlPunctuator Lbrace;
        /// <summary>
        /// <para> Represents all properties in this model binding block. </para>
        /// <para> grammar rule: <c>model_binding_routine_body : ('$$' '{' (model_binding_property, (',' /*comma*/))* /*properties*/ '}' '$$');</c></para>
        /// </summary>
        public readonly Sequence<RSModelBindingProperty, SqlComma> Properties;
        /// <summary>
        /// <para> This member belongs to the definition of the node "RSModelBindingRoutineBody".</para>
        /// <para> grammar rule: <c>model_binding_routine_body : ('$$' '{' '}' /*rbrace*/ '$$');</c></para>
        /// </summary>
        public readonly SqlPunctuator Rbrace;
        /// <summary>
        /// <para> This member belongs to the definition of the node "RSModelBindingRoutineBody".</para>
        /// <para> grammar rule: <c>model_binding_routine_body : ('$$' '{' '}' '$$' /*doubleDollarSign2*/) ;</c></para>
        /// </summary>
        public readonly SqlPunctuator DoubleDollarSign2;

        /// <summary>
        /// <para> The string representation of this node type: "ModelBindingRoutineBody". </para>
        /// </summary>
        public const string NodeName = "ModelBindingRoutineBody";
        private static readonly Nil InitToken = RSLanguageServices.InitToken;
        [ExcludeFromCodeCoverage]
        internal RSModelBindingRoutineBody(SqlPunctuator doubleDollarSign, SqlPunctuator lbrace, Sequence<RSModelBindingProperty, SqlComma> properties, SqlPunctuator rbrace, SqlPunctuator doubleDollarSign2)
        :
        this(MemberValidation(doubleDollarSign, lbrace, properties, rbrace, doubleDollarSign2)? doubleDollarSign: null, lbrace, properties, rbrace, doubleDollarSign2, 0)
        // ReSharper disable once NotAccessedVariable
        // ReSharper disable once RedundantArgumentName
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator doubleDollarSign, SqlPunctuator lbrace, Sequence<RSModelBindingProperty, SqlComma> properties, SqlPunctuator rbrace, SqlPunctuator doubleDollarSign2) {
            string nullMemberName = (doubleDollarSign == null)? "DoubleDollarSign" : (lbrace == null)? "Lbrace" : (properties == null)? "Properties" : (rbrace == null)? "Rbrace" : (doubleDollarSign2 == null)? "DoubleDollarSign2" : (string)null;
            if(nullMemberName != null)
                throw new ArgumentNullException(nullMemberName, "RSModelBindingRoutineBody must not contain null members.");
            
            return true;
        }

        [ExcludeFromCodeCoverage]
        // ReSharper disable once UnusedParameter.Local
        // ReSharper disable once RedundantArgumentName
        // ReSharper disable once NotAccessedVariable
        protected RSModelBindingRoutineBody(SqlPunctuator doubleDollarSign, SqlPunctuator lbrace, Sequence<RSModelBindingProperty, SqlComma> properties, SqlPunctuator rbrace, SqlPunctuator doubleDollarSign2, int __filler)
        :base(0)
        {
            _ = InitToken;
            DoubleDollarSign = doubleDollarSign;
            Lbrace = lbrace;
            Properties = properties;
            Rbrace = rbrace;
            DoubleDollarSign2 = doubleDollarSign2;
        }

        [ExcludeFromCodeCoverage]
        internal RSModelBindingRoutineBody(SqlPunctuator doubleDollarSign, SqlPunctuator lbrace, Sequence<RSModelBindingProperty, SqlComma> properties, SqlPunctuator rbrace, SqlPunctuator doubleDollarSign2, ref LocationInfo locationInfo)
        :
        this(ref locationInfo, MemberValidation(doubleDollarSign, lbrace, properties, rbrace, doubleDollarSign2)? doubleDollarSign: null, lbrace, properties, rbrace, doubleDollarSign2)
        // ReSharper disable once NotAccessedVariable
        // ReSharper disable once RedundantArgumentName
        {
        }

        [ExcludeFromCodeCoverage]
        protected RSModelBindingRoutineBody(ref LocationInfo locationInfo, SqlPunctuator doubleDollarSign, SqlPunctuator lbrace, Sequence<RSModelBindingProperty, SqlComma> properties, SqlPunctuator rbrace, SqlPunctuator doubleDollarSign2)
        :base(ref locationInfo, false)
        {
            _ = InitToken;
            DoubleDollarSign = doubleDollarSign;
            Lbrace = lbrace;
            Properties = properties;
            Rbrace = rbrace;
            DoubleDollarSign2 = doubleDollarSign2;
        }

        [ExcludeFromCodeCoverage]
        protected RSModelBindingRoutineBody(ref LocationInfo locationInfo, bool isError)
        :
        base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal RSModelBindingRoutineBody(Sequence<PlainAtom> text)
        :
        base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal RSModelBindingRoutineBody(ref LocationInfo locationInfo)
        :
        base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected RSModelBindingRoutineBody(PlainAtom node)
        :
        base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// <para> Returns the type of of the AST node, as an id. </para>
        /// <para> grammar rule: <c>model_binding_routine_body : ( '$$' /*double_dollar_sign*/ '{' /*lbrace*/ (model_binding_property, (',' /*comma*/))* /*properties*/ '}' /*rbrace*/ '$$' /*double_dollar_sign2*/ ) ; </c></para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.ModelBindingRoutineBody; } } 
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill((Atom)DoubleDollarSign);
                case 1: return slot.Fill((Atom)Lbrace);
                case 2: return Properties.Fill(ref slot);
                case 3: return slot.Fill((Atom)Rbrace);
                case 4: return slot.Fill((Atom)DoubleDollarSign2);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSModelBindingRoutineBody, Builder>
        {
            protected override RSModelBindingRoutineBody CreateErrorNode(ref LocationInfo location)
            {
                return new RSModelBindingRoutineBody(ref location);
            }

            protected override RSModelBindingRoutineBody CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSModelBindingRoutineBody(text);
            }

            public override Builder CreateBuilder(RSModelBindingRoutineBody node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<RSModelBindingRoutineBody, Builder> Factory { get {
            return factory ?? (factory = new NodeFactory());
        } }

        /// <summary>
        /// <para> Copies the current node, replacing the provided members, reporting the paired relationships to the given tracker. </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public RSModelBindingRoutineBody Copy(Sequence<RSModelBindingProperty, SqlComma> properties = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            RSModelBindingRoutineBody result =RSEmit.Instance.CreateModelBindingRoutineBody(DoubleDollarSign, Lbrace, properties ?? Properties, Rbrace, DoubleDollarSign2);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        const long uniqueKey = 639276723832807378;

        [ExcludeFromCodeCoverage]
        [ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSModelBindingRoutineBody>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(RSModelBindingRoutineBody node, SerializerContext ctx)
            {
                ctx.Write(node.DoubleDollarSign); // SqlPunctuator
                ctx.Write(node.Lbrace); // SqlPunctuator
                node.Properties.Serialize(ctx); // Sequence<RSModelBindingProperty, SqlComma>
                ctx.Write(node.Rbrace); // SqlPunctuator
                ctx.Write(node.DoubleDollarSign2); // SqlPunctuator
            }
            protected override RSModelBindingRoutineBody CreateObject(SerializerContext ctx)
            {
                return new RSModelBindingRoutineBody((SqlPunctuator)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<RSModelBindingProperty, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return RSEmit.Instance.CreateModelBindingRoutineBody(ctx.Apply(DoubleDollarSign), ctx.Apply(Lbrace), ctx.Apply(Properties), ctx.Apply(Rbrace), ctx.Apply(DoubleDollarSign2));
        }

        /// <summary>
        /// <para>Returns the rs language services object used by this node. </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return RSLanguageServices.Instance; } }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSModelBindingRoutineBody>
        {
            private Sequence<RSModelBindingProperty, SqlComma> properties;
            private SequenceBuilder<RSModelBindingProperty, SqlComma> propertiesBuilder;

            public Builder(RSModelBindingRoutineBody origin = null)
            :
            base(origin)
            {
                if(origin != null)
                {
                    properties = origin.Properties;
                }
            }

            public override int TypeId { get { return RSConstants.ModelBindingRoutineBody; } }

            public SequenceBuilder<RSModelBindingProperty, SqlComma> PropertiesBuilder
            {
                get { return propertiesBuilder ?? (propertiesBuilder = CreateSequenceBuilder<RSModelBindingProperty, SqlComma>(properties)); }
            }

            public Sequence<RSModelBindingProperty, SqlComma> Properties
            {
                get { return properties; }
                set
                {
                    properties = value;
                    SetModified();
                    propertiesBuilder = null;
                }
            }

            protected override RSModelBindingRoutineBody BuildImpl()
            {
                if(Origin != null)
                    return Origin.Copy(((BaseBuilder<Sequence<RSModelBindingProperty, SqlComma>>)propertiesBuilder)?.Build() ?? properties, CopyTrackerToken);
                try
                {
                    return RSEmit.Instance.ModelBindingRoutineBody(((BaseBuilder<Sequence<RSModelBindingProperty, SqlComma>>)propertiesBuilder)?.Build() ?? properties, Comments);
                }
                catch(ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
