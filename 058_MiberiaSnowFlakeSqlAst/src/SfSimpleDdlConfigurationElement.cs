/*
 * Defines the Snowflake syntax-tree node for a single keyword = value configuration element: a
 * configuration keyword, the equals operator and a configuration value. Through its interfaces the
 * node also serves as a view specification and as a create-task option. Internal constructors
 * check all three children for null before storing them; protected constructors either store the
 * children directly or build error nodes. Copy, Replace and the nested Builder all produce new
 * nodes through SfEmit, and the serializer writes and reads the three children in slot order. The
 * Builder keeps the value in a Member that can hold either a finished node or a child builder, and
 * it exposes that member through builder and slot accessors.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Zenletia.Common;

namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfSimpleDdlConfigurationElement : SqlCompound, ISfDdlConfigurationElement, ISqlViewSpecification, ISfCreateTaskOption
    {
        public const string  NodeName = "SimpleDdlConfigurationElement";

        public readonly SfDdlConfigurationKeyword ConfigurationKeyword;
        public readonly SqlOperator Equal;
        public readonly SfDdlConfigurationValue Value;
        /// <summary>
        /// The static constructor fills this from SfLanguageServices.InitToken, so
        /// SfLanguageServices is initialized before any instance of this node exists.
        /// </summary>
        static readonly Nil InitToken;

        static SfSimpleDdlConfigurationElement()
        {
            InitToken = SfLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        internal SfSimpleDdlConfigurationElement(SfDdlConfigurationKeyword configurationKeyword, SqlOperator equal, SfDdlConfigurationValue value) : this(MemberValidation(configurationKeyword, equal, value) ? configurationKeyword : null, equal, value, 0) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SfDdlConfigurationKeyword configurationKeyword, SqlOperator equal, SfDdlConfigurationValue value)
        {
            string name = null;
            // Children are checked in declaration order and only the first null is reported. For
            // example, when Equal and Value are both null, the ParamName is Equal.
            if(configurationKeyword is null) name = "ConfigurationKeyword";
            else if(equal is null) name = "Equal";
            else if(value is null) name = "Value";

            if (!(name is null))
            {
                throw new ArgumentNullException(name, $"{nameof(SfSimpleDdlConfigurationElement)} must not contain null members.");
            }

            return true;
        }
 
   
        [ExcludeFromCodeCoverage]
        protected SfSimpleDdlConfigurationElement(SfDdlConfigurationKeyword configurationKeyword, SqlOperator equal, SfDdlConfigurationValue value, int __filler) : base(0)
        {
            _ = InitToken;
            this.ConfigurationKeyword = configurationKeyword;
            this.Equal = equal;
            this.Value = value;
        }
 
        [ExcludeFromCodeCoverage]
        internal SfSimpleDdlConfigurationElement(SfDdlConfigurationKeyword configurationKeyword, SqlOperator equal, SfDdlConfigurationValue value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(configurationKeyword, equal, value) ? configurationKeyword : null, equal, value) { }

        [ExcludeFromCodeCoverage]
        protected SfSimpleDdlConfigurationElement(ref LocationInfo locationInfo, SfDdlConfigurationKeyword configurationKeyword, SqlOperator equal, SfDdlConfigurationValue value) : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.ConfigurationKeyword = configurationKeyword;
            this.Equal = equal;
            this.Value = value;
        }

        [ExcludeFromCodeCoverage]
        protected SfSimpleDdlConfigurationElement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected internal SfSimpleDdlConfigurationElement(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected internal SfSimpleDdlConfigurationElement(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected SfSimpleDdlConfigurationElement(PlainAtom node) : base(node) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.SimpleDdlConfigurationElement;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The slot order (keyword, operator, value) matches SlotCount 3 and the order in which
            // the serializer writes the children.
            switch(index) {
                case 0: return slot.Fill(this.ConfigurationKeyword);
                case 1: return slot.Fill(this.Equal);
                case 2: return slot.Fill(this.Value);

                default: throw new ArgumentException("Index out of bounds");
            }
        }       
   
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<SfSimpleDdlConfigurationElement, Builder> Factory => factory ?? (factory = new NodeFactory());
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public SfSimpleDdlConfigurationElement Copy(SfDdlConfigurationKeyword configurationKeyword = null, SfDdlConfigurationValue value = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SfEmit.Instance.CreateSimpleDdlConfigurationElement(configurationKeyword is null ? this.ConfigurationKeyword : configurationKeyword, this.Equal, value ?? this.Value);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }


        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer is applied to all three children, including the operator, which Copy
            // never changes.
            return SfEmit.Instance.CreateSimpleDdlConfigurationElement(ctx.Apply(this.ConfigurationKeyword), ctx.Apply(this.Equal), ctx.Apply(this.Value));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return SfLanguageServices.Instance; } }


        // auxiliary nested classes

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SfSimpleDdlConfigurationElement, Builder>
        {
            protected override SfSimpleDdlConfigurationElement CreateErrorNode(ref LocationInfo location) {
                 return new SfSimpleDdlConfigurationElement(ref location);
            }
            protected override SfSimpleDdlConfigurationElement CreateErrorNode(Sequence<PlainAtom> text) {
                 return new SfSimpleDdlConfigurationElement(text);
            }
            public override Builder CreateBuilder(SfSimpleDdlConfigurationElement node)
            {
                return new Builder(node);
            }
        }
   
        // serialization

        const long uniqueKey = 639276724022673521L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfSimpleDdlConfigurationElement>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SfSimpleDdlConfigurationElement node, SerializerContext ctx)
            {
                // The write order here must match the read order in CreateObject: keyword, then
                // operator, then value.
                ctx.Write(node.ConfigurationKeyword);
                ctx.Write(node.Equal);
                ctx.Write(node.Value);
            }

            protected override SfSimpleDdlConfigurationElement CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three reads consume the children in
                // the order they were written.
                return new SfSimpleDdlConfigurationElement((SfDdlConfigurationKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SfDdlConfigurationValue)ctx.Read(), 0);
            }
        }
   
        // builder

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SfSimpleDdlConfigurationElement>
        {
            /// <summary>
            /// Shared by all builders and created on first use. It holds no per-builder state
            /// because AccessValue receives the builder as its argument.
            /// </summary>
            static MemberAccessor<SfDdlConfigurationValue, Builder> valueAccessor;

            SfDdlConfigurationKeyword configurationKeyword;
            /// <summary>
            /// Unlike the keyword, the value is a Member. It is filled with a node through SetValue
            /// or with a child builder through SetBuilder, and BuildImpl reads it through
            /// GetValue().
            /// </summary>
            Member<SfDdlConfigurationValue> value;

            public Builder(SfSimpleDdlConfigurationElement origin = null) : base(origin)
            {
                if(!(origin is null))
                {
                        this.configurationKeyword = origin.ConfigurationKeyword;
                        // The origin's keyword and value seed the builder. Equal is not held here;
                        // Copy in BuildImpl takes it from the origin.
                        this.value.Value = origin.Value;
                
                }
            }

            public override int TypeId => SfConstants.SimpleDdlConfigurationElement;
           
            #region Properties

            public SfDdlConfigurationKeyword ConfigurationKeyword
            {
                get => configurationKeyword;
                set {
                    // Null is refused only when there is no origin. With an origin, Copy keeps the
                    // origin's keyword while this field stays null.
                    if(this.Origin is null && value is null) {
                        throw new ArgumentNullException("value", "ConfigurationKeyword value can't be null.");
                    }
                    configurationKeyword = value;
                    this.SetModified();
                }
            }
   
            public SfDdlConfigurationValue Value
            {
                get => this.value.Value;
                set {
                    // Unlike the keyword, the value refuses null even when the builder has an
                    // origin.
                    this.value.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this);
                }
            }

            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SfDdlConfigurationValue
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
             {
                // Passes the value member by reference to GetBuilder, together with factory, for a
                // node type derived from SfDdlConfigurationValue.
                return ((IBaseBuilder)this).GetBuilder<SfDdlConfigurationValue, TNode, TBuilder>(factory, ref this.value);
             }

             public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SfDdlConfigurationValue
             {
                // Puts a child builder into the value member in place of a finished node.
                this.value.SetBuilder(builder, this);
             }

             public MemberProxy<SfDdlConfigurationValue> GetValueSlot()
             {
                 return CreateMemberProxy<Builder, SfDdlConfigurationValue>(this, valueAccessor ?? (valueAccessor = new MemberAccessor<SfDdlConfigurationValue, Builder>(AccessValue)));
             }

             static ref Member<SfDdlConfigurationValue> AccessValue(Builder builder)
             {
                 // Returning by ref lets the proxy act on the member stored inside this builder
                 // rather than on a copy of it.
                 return ref builder.value;
             }
   
            #endregion
         
   
            protected override SfSimpleDdlConfigurationElement BuildImpl()
            {
                if(!(Origin is null)) {
                    // With an origin the result is a copy: a null keyword keeps the origin's
                    // keyword, and Equal always comes from the origin.
                    return Origin.Copy(this.configurationKeyword,
                        this.value.GetValue(),
                        this.CopyTrackerToken);
                }

                try 
                {
                    // Without an origin no operator is passed; the builder's Comments go along
                    // with the keyword and the value.
                    return SfEmit.Instance
                        .SimpleDdlConfigurationElement(this.ConfigurationKeyword,
                        this.value.GetValue(),
                        this.Comments);
                }
                catch(ArgumentNullException x) 
                {
                    // Any ArgumentNullException raised while emitting is rethrown as the exception
                    // returned by GetMissingMemberException.
                    throw GetMissingMemberException(x);
                }
            }

        }

    }
}
