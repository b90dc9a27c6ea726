/*
 * Represents a field definition as a syntax-tree node: a required name and data type, plus an
 * optional not-null clause and an optional default-expression assignment, all held in readonly
 * fields. The internal constructors reject a null name or type and then pass to protected
 * constructors that only store the members; other protected constructors make error nodes from a
 * location or from raw text. GetSlot exposes the four children in a fixed order, and the nested
 * Serializer writes and reads them in that same order. Copy and Replace never change this node;
 * they make new ones through OraEmit. The nested Builder gathers values or child builders and then
 * either copies its origin node or creates a new node.
 */
namespace Miberia.Ora.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    
    /// <summary>
    /// Node class for one field definition; it adds four child members to the OraCompound base and
    /// no other state.
    /// </summary>
    public class OraPlFieldDefinition : OraCompound
    {
        /// <summary>
        /// Required child; the validating constructors throw rather than store null here.
        /// </summary>
        public readonly SqlName Field;
        
        public readonly SqlTypeAttribute DataType;
        
        /// <summary>
        /// Optional child; an empty Option means the definition has no not-null clause.
        /// </summary>
        public readonly Option<SqlNotNullClause> NotNull;
        
        /// <summary>
        /// Optional child; an empty Option means no default expression was given.
        /// </summary>
        public readonly Option<OraPlDefaultExprAssign> DefaultExpression;
        
        public const string NodeName = "PlFieldDefinition";
        
        /// <summary>
        /// Shared factory, created on the first read of the Factory property and reused after that.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>
        /// Identifier that the Serializer returns from its Key property, so serialized data of this
        /// node type can be matched to this serializer.
        /// </summary>
        private const long uniqueKey = 639276723780571663L;
        
        /// <summary>
        /// Validation has to happen inside the argument list, because constructor chaining cannot
        /// run statements first; MemberValidation throws on null, so the conditional always passes
        /// field on. The trailing 0 only picks the overload that has the filler parameter.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal OraPlFieldDefinition(SqlName field, SqlTypeAttribute dataType, Option<SqlNotNullClause> notNull, Option<OraPlDefaultExprAssign> defaultExpression) : 
                this(((MemberValidation(field, dataType) == true) ? field : null), dataType, notNull, defaultExpression, 0)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(SqlName field, SqlTypeAttribute dataType)
        {
            // Field is checked first, so when both are null the exception names "Field".
            string nullParam = ((field == null) ? "Field" : ((dataType == null) ? "DataType" : null));
            if ((nullParam != null))
            {
                throw new ArgumentNullException(nullParam, "OraPlFieldDefinition must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Stores the members without validating them; the int parameter exists only to tell this
        /// signature apart from the validating one. The Serializer uses it when reading.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected OraPlFieldDefinition(SqlName field, SqlTypeAttribute dataType, Option<SqlNotNullClause> notNull, Option<OraPlDefaultExprAssign> defaultExpression, int __filler) : 
                base(0)
        {
            this.Field = field;
            this.DataType = dataType;
            this.NotNull = notNull;
            this.DefaultExpression = defaultExpression;
        }
        
        /// <summary>
        /// Same validation as the constructor above, but the location is passed on for the node's
        /// source position.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal OraPlFieldDefinition(SqlName field, SqlTypeAttribute dataType, Option<SqlNotNullClause> notNull, Option<OraPlDefaultExprAssign> defaultExpression, ref LocationInfo locationInfo) : 
                this(ref locationInfo, ((MemberValidation(field, dataType) == true) ? field : null), dataType, notNull, defaultExpression)
        {
        }
        
        /// <summary>
        /// False is given as the base error flag, so this makes a normal, non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected OraPlFieldDefinition(ref LocationInfo locationInfo, SqlName field, SqlTypeAttribute dataType, Option<SqlNotNullClause> notNull, Option<OraPlDefaultExprAssign> defaultExpression) : 
                base(ref locationInfo, false)
        {
            this.Field = field;
            this.DataType = dataType;
            this.NotNull = notNull;
            this.DefaultExpression = defaultExpression;
        }
        
        /// <summary>
        /// Leaves all four members at their defaults: null references and default Options.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected OraPlFieldDefinition(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Error node built from raw text; NodeFactory.CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal OraPlFieldDefinition(Sequence<PlainAtom> text) : 
                base(text)
        {
        }
        
        /// <summary>
        /// Passes true as the error flag; NodeFactory uses this for error nodes at a location.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal OraPlFieldDefinition(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected OraPlFieldDefinition(PlainAtom node) : 
                base(node)
        {
        }
        
        /// <summary>
        /// Type id of the node; Builder.TypeId returns the same constant.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return OraConstants.PlFieldDefinition;
            }
        }
        
        /// <summary>
        /// The slot index order (name, type, not-null, default) has to stay in step with SlotCount
        /// and with the order the Serializer writes; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Field);
                case 1:
                    return slot.Fill(this.DataType);
                case 2:
                    // Optional children fill the slot through their Option wrapper, not through
                    // slot.Fill directly.
                    return this.NotNull.Fill(ref slot);
                case 3:
                    return this.DefaultExpression.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }
        
        [ExcludeFromCodeCoverage()]
        public static Factory<OraPlFieldDefinition, Builder> Factory
        {
            get
            {
                // Lazy creation: the first access makes the NodeFactory and later accesses return
                // that same instance.
                if ((OraPlFieldDefinition.factory == null))
                {
                    OraPlFieldDefinition.factory = new NodeFactory();
                }
                return OraPlFieldDefinition.factory;
            }
        }
        
        /// <summary>
        /// A null argument keeps the current member. The Options are nullable so that leaving one
        /// out (null) differs from passing an empty Option, which clears the child. For example,
        /// Copy(notNull: an empty Option) gives a node with no not-null clause, while the name and
        /// type can be replaced but never cleared.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraPlFieldDefinition Copy(SqlName field = null, SqlTypeAttribute dataType = null, Option<SqlNotNullClause>? notNull = null, Option<OraPlDefaultExprAssign>? defaultExpression = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraPlFieldDefinition result = OraEmit.Instance.CreatePlFieldDefinition((field ?? this.Field), (dataType ?? this.DataType), (notNull.HasValue ? notNull.Value : this.NotNull), (defaultExpression.HasValue ? defaultExpression.Value : this.DefaultExpression));
            // Records that the result was copied from this node, using the token source when one
            // is given.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer context, and the results are put together into
            // a new node by the emitter.
            return OraEmit.Instance.CreatePlFieldDefinition(ctx.Apply(this.Field), ctx.Apply(this.DataType), ctx.Apply(this.NotNull), ctx.Apply(this.DefaultExpression));
        }
        
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<OraPlFieldDefinition, Builder>
        {
            /// <summary>
            /// Makes error nodes for the shared factory through the protected error constructors.
            /// </summary>
            protected override OraPlFieldDefinition CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlFieldDefinition(ref location);
            }
            
            protected override OraPlFieldDefinition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlFieldDefinition(text);
            }
            
            public override Builder CreateBuilder(OraPlFieldDefinition node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// The Export attribute makes this class available through MEF as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlFieldDefinition>
        {
            public override long Key
            {
                get
                {
                    return OraPlFieldDefinition.uniqueKey;
                }
            }
            
            /// <summary>
            /// The write order here has to match the read order in CreateObject exactly, or the
            /// members are read into the wrong places.
            /// </summary>
            protected override void WriteChildren(OraPlFieldDefinition node, SerializerContext ctx)
            {
                ctx.Write(node.Field);
                ctx.Write(node.DataType);
                node.NotNull.Serialize(ctx);
                node.DefaultExpression.Serialize(ctx);
            }
            
            protected override OraPlFieldDefinition CreateObject(SerializerContext ctx)
            {
                // Reads in the same order the members were written and uses the non-validating
                // constructor, so no null check is done on deserialized members.
                return new OraPlFieldDefinition(((SqlName)(ctx.Read())), ((SqlTypeAttribute)(ctx.Read())), Option<SqlNotNullClause>.Read(ctx), Option<OraPlDefaultExprAssign>.Read(ctx), 0);
            }
        }
        
        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<OraPlFieldDefinition>
        {
            private Member<SqlName> field;
            
            private Member<SqlTypeAttribute> dataType;
            
            private Member<SqlNotNullClause> notNull;
            
            private Member<OraPlDefaultExprAssign> defaultExpression;
            
            /// <summary>
            /// When an origin is given, the name and type are always copied, but an optional member
            /// is set only if the origin has it, so an absent clause stays unset.
            /// </summary>
            public Builder(OraPlFieldDefinition origin = null) : 
                    base(origin)
            {
                if ((origin != null))
                {
                    this.field.Value = origin.Field;
                    this.dataType.Value = origin.DataType;
                    if (origin.NotNull.HasValue)
                    {
                        this.notNull.Value = origin.NotNull.Value;
                    }
                    if (origin.DefaultExpression.HasValue)
                    {
                        this.defaultExpression.Value = origin.DefaultExpression.Value;
                    }
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return OraConstants.PlFieldDefinition;
                }
            }
            
            public SqlName Field
            {
                get
                {
                    return this.field.Value;
                }
                set
                {
                    // The throw expression rejects null before the member is changed; the setters
                    // for the optional members accept null.
                    this.field.SetValue(value ?? throw new ArgumentNullException("value", "Field value can\'t be null."), this);
                }
            }
            
            /// <summary>
            /// Returns a child builder for the name member, made through the given factory and
            /// stored in the member so BuildImpl can use its result.
            /// </summary>
            public TBuilder GetFieldBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : SqlName
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.field);
            }
            
            public void SetFieldBuilder<TNode>(IAstBuilder<TNode> builder)
                    where TNode : SqlName
            {
                this.field.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlName> GetFieldSlot()
            {
                // The static lambda returns a reference to the member field, so the proxy can read
                // and write this builder's slot directly.
                return BaseBuilder.CreateMemberProxy<OraPlFieldDefinition.Builder, SqlName>(this, static (OraPlFieldDefinition.Builder builder) => ref builder.field);
            }
            
            public SqlTypeAttribute DataType
            {
                get
                {
                    return this.dataType.Value;
                }
                set
                {
                    this.dataType.SetValue(value ?? throw new ArgumentNullException("value", "DataType value can\'t be null."), this);
                }
            }
            
            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : SqlTypeAttribute
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.dataType);
            }
            
            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                    where TNode : SqlTypeAttribute
            {
                this.dataType.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlTypeAttribute> GetDataTypeSlot()
            {
                return BaseBuilder.CreateMemberProxy<OraPlFieldDefinition.Builder, SqlTypeAttribute>(this, static (OraPlFieldDefinition.Builder builder) => ref builder.dataType);
            }
            
            public SqlNotNullClause NotNull
            {
                get
                {
                    return this.notNull.Value;
                }
                set
                {
                    // Null is accepted here and means no not-null clause.
                    this.notNull.SetValue(value, this);
                }
            }
            
            public TBuilder GetNotNullBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : SqlNotNullClause
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.notNull);
            }
            
            public void SetNotNullBuilder<TNode>(IAstBuilder<TNode> builder)
                    where TNode : SqlNotNullClause
            {
                this.notNull.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlNotNullClause> GetNotNullSlot()
            {
                return BaseBuilder.CreateMemberProxy<OraPlFieldDefinition.Builder, SqlNotNullClause>(this, static (OraPlFieldDefinition.Builder builder) => ref builder.notNull);
            }
            
            public OraPlDefaultExprAssign DefaultExpression
            {
                get
                {
                    return this.defaultExpression.Value;
                }
                set
                {
                    // Null is accepted here and means no default expression.
                    this.defaultExpression.SetValue(value, this);
                }
            }
            
            public TBuilder GetDefaultExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : OraPlDefaultExprAssign
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.defaultExpression);
            }
            
            public void SetDefaultExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
                    where TNode : OraPlDefaultExprAssign
            {
                this.defaultExpression.SetBuilder(builder, this);
            }
            
            public MemberProxy<OraPlDefaultExprAssign> GetDefaultExpressionSlot()
            {
                return BaseBuilder.CreateMemberProxy<OraPlFieldDefinition.Builder, OraPlDefaultExprAssign>(this, static (OraPlFieldDefinition.Builder builder) => ref builder.defaultExpression);
            }
            
            /// <summary>
            /// If there is an origin, the node is made by copying it, so the copy is tracked with
            /// this builder's token. Otherwise a new node is emitted. For each optional member, the
            /// result of its child builder is used when one is set, and the stored value is used
            /// when not.
            /// </summary>
            protected override OraPlFieldDefinition BuildImpl()
            {
                if ((this.Origin != null))
                {
                    // The optional results are wrapped with Option.New, because Copy needs
                    // nullable Options to tell a given value from one that was left out.
                    return this.Origin.Copy(this.field.GetValue(), this.dataType.GetValue(), Option.New((((IBuilder<SqlNotNullClause>)this.notNull.Builder)?.Build() ?? this.notNull.Value)), Option.New((((IBuilder<OraPlDefaultExprAssign>)this.defaultExpression.Builder)?.Build() ?? this.defaultExpression.Value)), this.CopyTrackerToken);
                }
                // A missing required member shows up as an ArgumentNullException from the emitter,
                // and it is turned into the builder's missing-member exception.
                try
                {
                    return OraEmit.Instance.PlFieldDefinition(this.field.GetValue(), this.dataType.GetValue(), (((IBuilder<SqlNotNullClause>)this.notNull.Builder)?.Build() ?? this.notNull.Value), (((IBuilder<OraPlDefaultExprAssign>)this.defaultExpression.Builder)?.Build() ?? this.defaultExpression.Value));
                }
                catch (ArgumentNullException anEx)
                {
                    throw this.GetMissingMemberException(anEx);
                }
            }
        }
    }
}
