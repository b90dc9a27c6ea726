using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlCreateSchema
    {
        public readonly SqlKeyword Create;
        public readonly SqlKeyword Schema;
        public readonly Option<SqlIfNotExists> IfNotExists;
        public readonly SqlSchemaNameClause Name;
        public readonly Sequence<ISqlDdlOption> Options;

        [ExcludeFromCodeCoverage]
        internal SqlCreateSchema(
            SqlKeyword create
            , SqlKeyword schema
            , Option<SqlIfNotExists> ifNotExists
            , SqlSchemaNameClause name
            , Sequence<ISqlDdlOption> options
        ) : this(MemberValidation(create, schema, name, options) ? create : default(SqlKeyword), schema, ifNotExists, name, options, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static Boolean MemberValidation(
            SqlKeyword create
            , SqlKeyword schema
            , SqlSchemaNameClause name
            , Sequence<ISqlDdlOption> options
        )
        {
            string errorNode = create is null ? "Create" : schema is null ? "Schema" : name is null ? "Name" : options is null ? "Options" : null;
            if (errorNode != null)
            {
                throw new ArgumentNullException(errorNode, "SqlCreateSchema must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SqlCreateSchema(
            SqlKeyword create
            , SqlKeyword schema
            , Option<SqlIfNotExists> ifNotExists
            , SqlSchemaNameClause name
            , Sequence<ISqlDdlOption> options
            , int __filler
        ) : base(0)
        {
            Create = create;
            Schema = schema;
            IfNotExists = ifNotExists;
            Name = name;
            Options = options;
        }

        [ExcludeFromCodeCoverage]
        internal SqlCreateSchema(
            SqlKeyword create
            , SqlKeyword schema
            , Option<SqlIfNotExists> ifNotExists
            , SqlSchemaNameClause name
            , Sequence<ISqlDdlOption> options
            , ref LocationInfo locationInfo
        ) : this(ref locationInfo, MemberValidation(create, schema, name, options) ? create : default(SqlKeyword), schema, ifNotExists, name, options)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCreateSchema(
            ref LocationInfo locationInfo
            , SqlKeyword create
            , SqlKeyword schema
            , Option<SqlIfNotExists> ifNotExists
            , SqlSchemaNameClause name
            , Sequence<ISqlDdlOption> options
        ) : base(ref locationInfo, false)
        {
            Create = create;
            Schema = schema;
            IfNotExists = ifNotExists;
            Name = name;
            Options = options;
        }

        [ExcludeFromCodeCoverage]
        protected SqlCreateSchema(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlCreateSchema(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlCreateSchema(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Constructor used to convert AST from 
        /// Zenletia.Common.AST.PlainText to Miberia.AnsiSql.AST
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCreateSchema(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
            return;
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.CreateSchema;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Create);
                case 1: return slot.Fill(Schema);
                case 2: return IfNotExists.Fill(ref slot);
                case 3: return slot.Fill(Name);
                case 4: return Options.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }            
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        /// <summary>
        /// A node factory provides set of methods to allocate new instances of the given node,
        /// to create new error nodes, and to give access to the object builders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlCreateSchema, SqlCreateSchema.Builder> Factory { get => factory ?? (factory = new NodeFactory()); }
        static NodeFactory factory;
        
        /// <summary>
        /// Produces a copy of this node with the requested modifications.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCreateSchema Copy(
            Option<SqlIfNotExists>? ifNotExists = null
            , SqlSchemaNameClause name = null
            , Sequence<ISqlDdlOption> options = null
            , ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var result = SqlEmit.Instance.CreateCreateSchema(
                this.Create
                , this.Schema
                , ifNotExists.HasValue ? ifNotExists.Value : this.IfNotExists
                , name ?? this.Name
                , options ?? Options
            );
            base.TrackCopy(result, trackerTokenSource);
            return result;
        }    

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateCreateSchema(
                ctx.Apply(this.Create)
                , ctx.Apply(this.Schema)
                , ctx.Apply(this.IfNotExists)
                , ctx.Apply(this.Name)
                , ctx.Apply(this.Options)
            );
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SqlCreateSchema, SqlCreateSchema.Builder>
        {
            protected override SqlCreateSchema CreateErrorNode(ref LocationInfo location)
            {
                return new SqlCreateSchema(ref location);
            }

            protected override SqlCreateSchema CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new SqlCreateSchema(text);
            }

            public override SqlCreateSchema.Builder CreateBuilder(SqlCreateSchema node)
            {
                return new SqlCreateSchema.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlCreateSchema>
        {
            public override long Key => SqlCreateSchema.uniqueKey;
        
            protected override void WriteChildren(SqlCreateSchema node, SerializerContext ctx)
            {
                ctx.Write(node.Create);
                ctx.Write(node.Schema);
                node.IfNotExists.Serialize(ctx);
                ctx.Write(node.Name);
                node.Options.Serialize(ctx);
            }

            protected override SqlCreateSchema CreateObject(SerializerContext ctx)
            {
                return new SqlCreateSchema(
                    (SqlKeyword)ctx.Read()
                    , (SqlKeyword)ctx.Read()
                    , Zenletia.Common.AST.Option<SqlIfNotExists>.Read(ctx)
                    , (SqlSchemaNameClause)ctx.Read()
                    , Zenletia.Common.AST.Sequence<ISqlDdlOption>.Read(ctx)
                    , 0
                );
            }
        }

        const long uniqueKey = 639276723486247573L;

        /// <summary>
        /// A <b>builder</b> allows constructing <b>immutable</b> objects using a fluent interface,
        /// including the creation of modified objects.
        /// <para>
        /// To get a builder, call <see cref="SqlCreateSchema.ToBuilder"/>
        /// or <see cref="SqlCreateSchema.CreateBuilder"/> to create a new one.
        /// When configured as desired, builders are converted into (immutable)
        /// nodes by calling <see cref="Builder.Build"/>.
        /// </para>
        /// <para>
        /// A builder is a context-aware navigator of nodes, reflecting in its members
        /// the context sensitive navigation options.
        /// Slots holding a token or simple value,
        /// such as <see cref="SqlCreateSchema.Create"/>,
        /// may be read and updated through the builder by using the property of the same name.
        /// Slots holding optional values, such as <see cref="SqlCreateSchema.IfNotExists"/>,
        /// may be updated by setting the value property; the value can be retrieved from within
        /// the builder through the member <c>Value</c>.
        /// For instance, <c><i>builder</i>.<see cref="SqlCreateSchema.IfNotExists"/>.Value</c>.
        /// Compound nodes may be substituted by assigning nodes to the same property.
        /// That is: assigning an immutable node to the member of the immutable
        /// builder allows updating the given compound node with the instance assigned.
        /// </para>
        /// <para>
        /// To facilitate the task of updating deep trees of compound nodes,
        /// all nodes that are considered components of a parent (those generated via the node generator)
        /// publish a method called GetMemberBuilder, where <c>Member</c> is the name of the member for the
        /// field (e.g., <c>GetEndifLabelPragmaBuilder</c> for <c>EndifLabelPragma</c>).
        /// This method returns a builder of the corresponding AST node member with a property
        /// <c>Parent</c> that reflects the parent builder.
        /// When the child node has been fully constructed via its builder, the change may be propagated to
        /// the parent node by accessing the property <c>Parent</c> and setting its value (the property will
        /// be initialized correctly).
        /// </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlCreateSchema>
        {
            public Builder(SqlCreateSchema origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.IfNotExists.HasValue)
                    {
                        this.ifNotExists.Value = origin.IfNotExists.Value;
                    }
                    this.name.Value = origin.Name;
                    this.options = origin.Options;
                }
            }

            public override int TypeId => SqlConstants.CreateSchema;

            Member<SqlIfNotExists> ifNotExists;
            /// <summary>
            /// Assigns or retrieves the value of the slot 'IfNotExists' of type <see cref="SqlIfNotExists"/>
            /// to/from the parent child of type <see cref="SqlCreateSchema"/>.
            /// </summary>
            /// <remarks>
            /// This slot is optional and could be <b>null</b>.
            /// </remarks>
            public SqlIfNotExists IfNotExists
            {
                get => ifNotExists.Value;
                set => ifNotExists.SetValue(value, this);
            }

            /// <summary>
            /// Retrieves the builder associated to the member <see cref="IfNotExists"/> of type <see cref="SqlIfNotExists"/>
            /// belonging to the parent node of type <see cref="SqlCreateSchema"/>.
            /// </summary>
            /// <remarks>
            /// This slot is optional and could be <b>null</b>.
            /// If the member doesn't have an associated builder, 
            /// one is created using the factory provided as argument and associated
            /// with the parent child.
            /// Use this method to update nodes of type <see cref="SqlIfNotExists"/>.
            /// Changes to the nodes are reflected to the parent node when the child
            /// builder is built (once the child builder is built, retrieving its value
            /// will yield the resulting immutable node).
            /// </remarks>
            public TBuilder GetIfNotExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlIfNotExists
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return base.GetBuilder<SqlIfNotExists, TNode, TBuilder>(factory, ref ifNotExists);
            }

            public void SetIfNotExistsBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlIfNotExists
            {
                ifNotExists.SetBuilder(builder, this);
            }

            public MemberProxy<SqlIfNotExists> GetIfNotExistsSlot()
            {
                return CreateMemberProxy<Builder, SqlIfNotExists>(this, (ector) => ref ector.ifNotExists);
            }

            Member<SqlSchemaNameClause> name;
            /// <summary>
            /// Assigns or retrieves the value of the slot 'Name'
            /// of type <see cref="SqlSchemaNameClause"/>
            /// to/from the parent child of type <see cref="SqlCreateSchema"/>.
            /// </summary>
            public SqlSchemaNameClause Name
            {
                get => name.Value;
                set => name.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Name value can't be null."), this);
            }

            /// <summary>
            /// Retrieves the builder associated to the member <see cref="Name"/> of type <see cref="SqlSchemaNameClause"/>
            /// belonging to the parent node of type <see cref="SqlCreateSchema"/>.
            /// </summary>
            /// <remarks>
            /// If the member doesn't have an associated builder, 
            /// one is created using the factory provided as argument and associated
            /// with the parent child.
            /// Use this method to update nodes of type <see cref="SqlSchemaNameClause"/>.
            /// Changes to the nodes are reflected to the parent node when the child
            /// builder is built (once the child builder is built, retrieving its value
            /// will yield the resulting immutable node).
            /// </remarks>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlSchemaNameClause
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return base.GetBuilder<SqlSchemaNameClause, TNode, TBuilder>(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlSchemaNameClause
            {
                name.SetBuilder(builder, this);
            }

            public MemberProxy<SqlSchemaNameClause> GetNameSlot()
            {
                return CreateMemberProxy<Builder, SqlSchemaNameClause>(this, (ector) => ref ector.name);
            }

            Zenletia.Common.AST.Sequence<ISqlDdlOption> options;
            Zenletia.Common.AST.SequenceBuilder<ISqlDdlOption> optionsBuilder;
            /// <summary>
            /// Retrieves the builder for accessing the sequence 'Options' of type <see cref="ISqlDdlOption"/>
            /// from the parent node of type <see cref="SqlCreateSchema"/>
            /// If builder doesn't exits one is created associated to the parent node.
            /// Nodes may be modified by using this builder (e.g., adding or removing elements,
            /// including <c>null</c> values), but all changes will take effect only after
            /// building (i.e. converting into an immutable node by calling any of the <c>Build</c>
            /// methods) of this builder.
            /// </summary>
            public Zenletia.Common.AST.SequenceBuilder<ISqlDdlOption> OptionsBuilder
            {
                get => optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder<ISqlDdlOption>(options));
            }

            public Zenletia.Common.AST.Sequence<ISqlDdlOption> Options
            {
                get => options;
                set
                {
                    options = value;
                    SetModified();
                    optionsBuilder = null;
                }
            }

            /// <summary>
            /// Creates a new instance of type <see cref="SqlCreateSchema"/>
            /// from the current state of the current builder.
            /// </summary>
            /// <remarks>
            /// This method invokes <see cref="SqlCreateSchema.Copy"/> if this builder is originated
            /// from a node, and invokes static method <see cref="SqlEmitContext.CreateSchema"/> otherwise.
            /// </remarks>
            protected override SqlCreateSchema BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        Zenletia.Common.AST.Option.New<SqlIfNotExists>(ifNotExists.Builder?.Build() ?? ifNotExists.Value), 
                        name.Builder?.Build() ?? name.Value, 
                        optionsBuilder?.Build() ?? options
                        ,CopyTrackerToken
                    );
                }
                else
                {
                    try
                    {
                        return SqlEmit.Instance.CreateSchema(
                            ifNotExists.Builder?.Build() ?? ifNotExists.Value, 
                            name.Builder?.Build() ?? name.Value, 
                            optionsBuilder?.Build() ?? options
                            ,Comments
                        );
                    }
                    catch (System.ArgumentNullException argument)
                    {
                        throw GetMissingMemberException(argument);
                    }
                }
            }
        }
    }
}
