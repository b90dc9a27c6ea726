/*
 * Represents a T-SQL ALTER SCHEMA ... TRANSFER statement as an immutable syntax node with six
 * ordered children: three keywords, two names and an optional entity type. The public constructors
 * and MemberValidation reject null children before the protected constructors store them. GetSlot,
 * Replace, Copy and the serializer all walk those children in the same order. The nested Builder
 * edits only the schema name, entity type and securable name, then produces a node through Copy or
 * TSqlEmit. The serializer writes the children and reads them back in that order through the
 * unvalidated constructor.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// A complete statement that changes the schema of a securable.
    /// </summary>
    public class TSqlAlterSchemaTransfer : SqlDataDefinitionLanguage, ITSqlAst
    {
        /// <summary>
        /// Every child except EntityType must be non-null in a node built through the validating
        /// constructors; EntityType is an Option because the entity-type clause may be absent.
        /// </summary>
        public readonly SqlKeyword Alter;
        public readonly SqlKeyword Schema;
        public readonly SqlName SchemaName;
        public readonly TSqlKeyword Transfer;
        public readonly Option<TSqlTransferEntityType> EntityType;
        public readonly SqlName SecurableName;
        public const string NodeName = "AlterSchemaTransfer"; 

        #region Constructors

        /// <summary>
        /// Validation runs inside the chained-constructor argument list, so it finishes before any
        /// field is assigned. It throws or yields true, so alter is always passed on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlAlterSchemaTransfer(SqlKeyword alter, SqlKeyword schema, SqlName schemaName, TSqlKeyword transfer, Option<TSqlTransferEntityType> entityType, SqlName securableName) 
            : this(MemberValidation(alter, schema, schemaName, transfer, securableName) ? alter : default, schema, schemaName, transfer, entityType, securableName, 0)
                    {
                    }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword alter, SqlKeyword schema, SqlName schemaName, TSqlKeyword transfer, SqlName securableName) 
        {
            // Checks run in declaration order, so only the first null is reported: with both alter
            // and schema null, the exception's parameter name is "Alter". EntityType is not
            // checked because an empty Option is valid.
            string error = (
                alter == null ? nameof(Alter) :
                schema == null ? nameof(Schema) :
                schemaName == null ? nameof(SchemaName) :
                transfer == null ? nameof(Transfer) :
                securableName == null ? nameof(SecurableName) :
                /*otherwise*/ default(string));

            if (error != null) {
                throw new ArgumentNullException(error, "TSqlAlterSchemaTransfer must not contain null members.");
            }

            else {
                return true;
            }
        }

        /// <summary>
        /// The unused int parameter separates this overload from the validating one with the same
        /// leading parameters. This constructor performs no null checks, so callers such as the
        /// serializer must supply complete children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAlterSchemaTransfer(SqlKeyword alter, SqlKeyword schema, SqlName schemaName, TSqlKeyword transfer, Option<TSqlTransferEntityType> entityType, SqlName securableName, 
            int __filler) : 
			base(0)
        {
            // Reading the static field ensures this class's static initializers, including the
            // read of TSqlLanguageServices.InitToken, have run before the instance is used. The
            // other constructors repeat this for the same reason.
            _ = InitToken;
            Alter = alter;
            Schema = schema;
            SchemaName = schemaName;
            Transfer = transfer;
            EntityType = entityType;
            SecurableName = securableName;
        }

        /// <summary>
        /// Same validation as the first constructor, but the node also carries source location
        /// information passed by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlAlterSchemaTransfer(SqlKeyword alter, SqlKeyword schema, SqlName schemaName, TSqlKeyword transfer, Option<TSqlTransferEntityType> entityType, SqlName securableName, ref LocationInfo locationInfo) 
            : this(ref locationInfo, MemberValidation(alter, schema, schemaName, transfer, securableName) ? alter : default, schema, schemaName, transfer, entityType, securableName)
                    {
                    }

        [ExcludeFromCodeCoverage]
        protected TSqlAlterSchemaTransfer(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword schema, SqlName schemaName, TSqlKeyword transfer, Option<TSqlTransferEntityType> entityType, SqlName securableName) : base(ref locationInfo, false)
        {
            _ = InitToken;
            Alter = alter;
            Schema = schema;
            SchemaName = schemaName;
            Transfer = transfer;
            EntityType = entityType;
            SecurableName = securableName;
        }

        /// <summary>
        /// Builds a childless node whose error state is chosen by the caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAlterSchemaTransfer(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds an error node from raw text; NodeFactory uses it when a statement cannot be
        /// parsed into children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlAlterSchemaTransfer(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Location-only overload that always marks the node as an error; NodeFactory uses it for
        /// error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlAlterSchemaTransfer(
                             ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlAlterSchemaTransfer(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get { return TSqlConstants.AlterSchemaTransfer; }
        }

        /// <summary>
        /// Index order must match SlotCount, WriteChildren and CreateObject. The optional entity
        /// type fills the slot itself, so an empty Option can be handled without a null child. Any
        /// index outside 0 to 5 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index) {
                case 0: return slot.Fill(Alter);
                case 1: return slot.Fill(Schema);
                case 2: return slot.Fill(SchemaName);
                case 3: return slot.Fill(Transfer);
                case 4: return EntityType.Fill(ref slot);
                case 5: return slot.Fill(SecurableName);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get { return 6; }
        }

        #region Factory

        /// <summary>
        /// Created on first access through Factory and cached for later calls.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlAlterSchemaTransfer, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlAlterSchemaTransfer, Builder>
        {
            protected override TSqlAlterSchemaTransfer CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlAlterSchemaTransfer(ref location);
            }

            protected override TSqlAlterSchemaTransfer CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlAlterSchemaTransfer(text);
            }

            public override Builder CreateBuilder(TSqlAlterSchemaTransfer node)
            {
                return new Builder(node);
            }
        }

        #endregion

        /// <summary>
        /// A null or default argument keeps this node's value, while a supplied Option replaces the
        /// entity type even when it is empty. Alter, Schema and Transfer are always reused from
        /// this node. The new node goes through TSqlEmit, which also validates it, and is then
        /// registered with the copy tracker.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlAlterSchemaTransfer Copy
            (SqlName schemaName = default, 
             Option<TSqlTransferEntityType>? entityType = default, 
             SqlName securableName = default, 
             ICopyTrackerTokenSource trackerTokenSource = default)
        {
            TSqlAlterSchemaTransfer node
                = TSqlEmit.Instance.CreateAlterSchemaTransfer(Alter, Schema, schemaName ?? SchemaName, Transfer, entityType ?? EntityType, securableName ?? SecurableName);
            TrackCopy(node, trackerTokenSource);

            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) 
        {
            // Each of the six children is passed through the replacer context in slot order, and a
            // new node is emitted from the results.
            return TSqlEmit.Instance.CreateAlterSchemaTransfer(ctx.Apply(Alter), ctx.Apply(Schema), ctx.Apply(SchemaName), ctx.Apply(Transfer), ctx.Apply(EntityType), ctx.Apply(SecurableName));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services {
            get { return TSqlLanguageServices.Instance; }
        }

        #region Builder
        
        /// <summary>
        /// Represents a builder for objects of type <see cref="TSqlAlterSchemaTransfer"/>
        /// </summary>
        /// <remarks>
        ///     <para>
        ///     Builders provide a mean to construct AST nodes outside a regular tree
        ///     context (where instances are always immutable). Once a builder was
        ///     correctly initialized, its value can be "Build"-ed in order to create a
        ///     new instance of <see cref="TSqlAlterSchemaTransfer"/>.</para>
        ///     <para>
        ///     Builders initialized from an exising <see cref="TSqlAlterSchemaTransfer"/> keep
        ///     a link to that instance and can reuse that instance when creating a new
        ///     one in order to avoid some allocations. This is the case of 
        ///     "persistent builders" which implements structural sharing with the
        ///     original tree.</para>
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlAlterSchemaTransfer>
        {
            /// <summary>
            /// Copies only the three editable members from the origin; the entity type is set only
            /// when the origin has one, so an empty Option leaves that member unset.
            /// </summary>
            public Builder(TSqlAlterSchemaTransfer origin = default) : base(origin)
            {
                if (origin != default(TSqlAlterSchemaTransfer)) unchecked 
                    {
                        schemaName.Value = origin.SchemaName;
                        if (origin.EntityType.HasValue) entityType.Value = origin.EntityType.Value;
                        securableName.Value = origin.SecurableName;
                    }
            }

            public override int TypeId {
                get { return TSqlConstants.AlterSchemaTransfer; }
            }

            Member<SqlName> schemaName;
            public SqlName SchemaName
            {
                get { return schemaName.Value; }
                // Rejects null at assignment time, so a missing name surfaces here rather than at
                // build time.
                set { unchecked { schemaName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SchemaName value can't be null."), this); } }
            }

            public TBuilder GetSchemaNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a nested builder for the schema name stored in the same member slot.
                // BuildImpl reads it back through GetValue.
                return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref schemaName);
            }

            public void SetSchemaNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                schemaName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetSchemaNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.schemaName);
            }

            /// <summary>
            /// Unlike the two names, this setter performs no null check, because the clause is
            /// optional.
            /// </summary>
            Member<TSqlTransferEntityType> entityType;
            public TSqlTransferEntityType EntityType
            {
                get { return entityType.Value; }
                set { entityType.SetValue(value, this); }
            }

            public TBuilder GetEntityTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlTransferEntityType
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<TSqlTransferEntityType, TNode, TBuilder>(factory, ref entityType);
            }

            public void SetEntityTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TSqlTransferEntityType
            {
                entityType.SetBuilder(builder, this);
            }

            public MemberProxy<TSqlTransferEntityType> GetEntityTypeSlot()
            {
                return CreateMemberProxy<Builder, TSqlTransferEntityType>(this, builder => ref builder.entityType);
            }

            Member<SqlName> securableName;
            public SqlName SecurableName
            {
                get { return securableName.Value; }
                set { unchecked { securableName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SecurableName value can't be null."), this); } }
            }

            public TBuilder GetSecurableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref securableName);
            }

            public void SetSecurableNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                securableName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetSecurableNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.securableName);
            }

            /// <summary>
            /// With an origin, the build delegates to Copy, so unchanged members reuse the origin's
            /// keywords. The entity type comes from a nested builder if one is attached, otherwise
            /// from the stored value, and is wrapped in a new Option.
            /// </summary>
            protected override TSqlAlterSchemaTransfer BuildImpl()
            {
                if (Origin != default) {
                    return Origin.Copy(schemaName.GetValue(), Option.New(((IBuilder<TSqlTransferEntityType>)entityType.Builder)?.Build() ?? entityType.Value), securableName.GetValue(), this.CopyTrackerToken);
                }
                else {
                    try {
                        // Without an origin, the emit call creates the keywords itself. Its
                        // arguments are ordered schema name, securable name, entity type, which
                        // differs from the slot order.
                        return TSqlEmit.Instance.AlterSchemaTransfer(
                                                schemaName.GetValue(), securableName.GetValue(), ((IBuilder<TSqlTransferEntityType>)entityType.Builder)?.Build() ?? entityType.Value,
                                                    this.Comments);
                    }
                    catch (ArgumentNullException e) {
                        // Translates the emitter's null-argument failure into the builder's
                        // missing-member exception.
                        throw this.GetMissingMemberException(e);
                    }
                }
            }
        }
#endregion
                
        #region Serializer

        /// <summary>
        /// Exported as an ISerializerDelegate so a composition container can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlAlterSchemaTransfer>
        {
            public override long Key {
                // Returns the class constant that identifies this node type's serializer.
                get { unchecked { return uniqueKey; } }
            }

            protected override void WriteChildren(TSqlAlterSchemaTransfer node, SerializerContext ctx)
            {
                // Write order must match the read order in CreateObject and the slot order in
                // GetSlot. Reordering either side would make read data land in the wrong children.
                ctx.Write(node.Alter);
                ctx.Write(node.Schema);
                ctx.Write(node.SchemaName);
                ctx.Write(node.Transfer);
                node.EntityType.Serialize(ctx);
                ctx.Write(node.SecurableName);
            }

            protected override TSqlAlterSchemaTransfer CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized children are cast but not
                // null-checked. A cast throws if the stream holds the wrong node type at a
                // position.
                return new TSqlAlterSchemaTransfer(
                                (SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), (SqlName) ctx.Read(), 
                                (TSqlKeyword) ctx.Read(), Option<TSqlTransferEntityType>.Read(ctx), (SqlName) ctx.Read(), 
                                    0);
            }
        }

        #endregion

        /// <summary>
        /// Serializer key for this node type; it must stay unique among exported serializers.
        /// </summary>
        const long uniqueKey = 639283858058097287L;
        static readonly Nil InitToken = TSqlLanguageServices.InitToken;
   }
}
