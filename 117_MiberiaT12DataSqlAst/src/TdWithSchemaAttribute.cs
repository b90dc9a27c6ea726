/*
 * Models a data-type attribute made of two keyword members followed by a schema name, with no
 * child list passed to its base class. The internal constructors validate all three members with
 * MemberValidation before chaining to protected constructors that simply store them, while
 * error-node constructors built by NodeFactory leave them null. The three members appear as slots
 * 0 to 2 and are serialized in that order. New nodes come from TdEmit.Instance through Copy,
 * Replace and Builder.BuildImpl, and the Builder can edit only the schema name.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
#pragma warning disable
namespace Miberia.T12Data.Sql.Ast
{
    public class TdWithSchemaAttribute:TdDataTypeAttribute
    {
        //Sequence of members declaration
        public readonly SqlKeyword @With;
        /// <summary>
        /// Like With, set only by constructors and null on error nodes.
        /// </summary>
        public readonly SqlKeyword @Schema;
        /// <summary>
        /// The only member Copy and the Builder can replace.
        /// </summary>
        public readonly SqlName SchemaName;
        //end of members declaration
        public const string NodeName = "WithSchemaAttribute";
        static NodeFactory factory=null;
        /// <summary>
        /// Identifies this node type to its Serializer.
        /// </summary>
        private const long uniqueKey = 639276723623561432L;
        /// <summary>
        /// The null check runs inside the this(...) argument list, before the base constructor; the
        /// trailing 0 selects the storing overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdWithSchemaAttribute(SqlKeyword @with, SqlKeyword schema, SqlName @schemaName)
        :this(
            MemberValidation(@with, schema, schemaName) ? @with :null
           ,schema,@schemaName,0
        )
        {
        }
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword @with, SqlKeyword schema, SqlName schemaName)
        {
            string msg = null;
            // Stops at the first null in member order, so a null With is reported even if the
            // others are also null.
            if((object)@with==null) msg = "With";else if((object)schema==null) msg = "Schema";else if((object)schemaName==null) msg = "SchemaName";
            if(msg!=null) throw new ArgumentNullException(msg, "TdWithSchemaAttribute must not contain null members.");
            return true;
        }
        /// <summary>
        /// Unvalidated storing constructor, used by Serializer.CreateObject; base(0) passes no
        /// child members up.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdWithSchemaAttribute(SqlKeyword @with, SqlKeyword schema, SqlName @schemaName
        , int __filler):base(0)
        {
            @With = @with;
            @Schema = schema;
            @SchemaName = schemaName;
        }
        [ExcludeFromCodeCoverage]
        internal TdWithSchemaAttribute(SqlKeyword @with, SqlKeyword schema, SqlName @schemaName
        , ref LocationInfo locationInfo)
        :this(ref locationInfo
           ,MemberValidation(@with, schema, schemaName) ? @with :null
           ,schema,@schemaName)
        {
        }
        /// <summary>
        /// Passes isError false, since members were validated by the caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdWithSchemaAttribute(ref LocationInfo locationInfo
        , SqlKeyword @with, SqlKeyword schema, SqlName @schemaName)
        :base(ref locationInfo,false)
        {
            @With = @with;
            @Schema = schema;
            @SchemaName = schemaName;
        }
        /// <summary>
        /// Error-node path where all three members remain null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdWithSchemaAttribute(ref LocationInfo locationInfo, bool isError):
        base(ref locationInfo,isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal TdWithSchemaAttribute(Sequence<PlainAtom> text):
        base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal TdWithSchemaAttribute(ref LocationInfo locationInfo):
        base(ref locationInfo,true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TdWithSchemaAttribute(PlainAtom node):
        base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.WithSchemaAttribute;
            }
        }
        /// <summary>
        /// Slot indexes follow member order; anything outside 0 to 2 throws, in step with
        /// SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:return slot.Fill(@With);
                case 1:return slot.Fill(@Schema);
                case 2:return slot.Fill(@SchemaName);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return  (3);
            }
        }
        [ExcludeFromCodeCoverage]
        public static Factory<TdWithSchemaAttribute,TdWithSchemaAttribute.Builder> Factory
        {
            get
            {
                return factory??(factory=new NodeFactory());
            }
        }
        /// <summary>
        /// A null schemaName keeps the current name, so a copy always has one; both keywords are
        /// reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdWithSchemaAttribute Copy(SqlName @schemaName = null,Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdEmit.Instance.CreateWithSchemaAttribute(@With, @Schema, @schemaName??@SchemaName);
            TrackCopy(copy,trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override global::Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Every member is run through the replacer context, so rewriting rules may swap the
            // keywords too.
            return TdEmit.Instance.CreateWithSchemaAttribute(ctx.Apply(@With), ctx.Apply(@Schema), ctx.Apply(@SchemaName));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : global::Zenletia.Common.AST.Factory<TdWithSchemaAttribute,TdWithSchemaAttribute.Builder>
        {
            protected override TdWithSchemaAttribute CreateErrorNode(ref LocationInfo location)
            {
                return new TdWithSchemaAttribute(ref location);
            }
            protected override TdWithSchemaAttribute CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdWithSchemaAttribute(text);
            }
            public override TdWithSchemaAttribute.Builder CreateBuilder(TdWithSchemaAttribute node)
            {
                return new TdWithSchemaAttribute.Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate ))]
        internal class Serializer: CompoundSerializer<TdWithSchemaAttribute>
        {
            override public long Key
            {
                get { return uniqueKey; }
            }
            /// <summary>
            /// Write order here must match the reads in CreateObject.
            /// </summary>
            protected override void WriteChildren(TdWithSchemaAttribute node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<SqlKeyword >(node.With);
                ctx.Write<SqlKeyword >(node.Schema);
                ctx.Write<SqlName >(node.SchemaName);
            }
            protected override TdWithSchemaAttribute CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Casts assume the stream holds a keyword, keyword and name in that order, and the
                // filler constructor skips revalidation.
                return new TdWithSchemaAttribute((SqlKeyword)ctx.Read()
                , (SqlKeyword)ctx.Read()
                , (SqlName)ctx.Read()
                , 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public new class Builder:CompoundBuilder<TdWithSchemaAttribute>
        {
            /// <summary>
            /// Holds either a value or a nested builder for the schema name.
            /// </summary>
            Member<SqlName>schemaName;
            public Builder(TdWithSchemaAttribute origin = null):base(origin)
            {
                if(origin!=null)
                {
                // Seeding from the origin lets BuildImpl copy the node unchanged when nothing is
                // edited.
                schemaName.Value = origin.SchemaName;
                }
            }
            public override int TypeId
            {
                get
                {
                    return TdConstants.WithSchemaAttribute;
                }
            }
            public SqlName SchemaName
            {
                get
                {
                    return schemaName.Value;
                }
                set
                {
                    // Null is rejected here, so the name can be cleared only by never setting it
                    // on a builder without an origin.
                    schemaName.SetValue(value??throw new ArgumentNullException("value", "SchemaName value can't be null."), this);
                }
            }
            public TBuilder GetSchemaNameBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder>factory) where TNode:SqlName where TBuilder:BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a nested builder for the name, created through the given factory from
                // the member's state.
                return GetBuilder(factory, ref schemaName); 
            }
            public void SetSchemaNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:SqlName
            {
                schemaName.SetBuilder(builder, this); 
            }
            public MemberProxy<SqlName> GetSchemaNameSlot()
            {
                // The static lambda returns a ref to the field, so the proxy reads and writes the
                // builder's own member.
                return CreateMemberProxy(this, static builder => ref builder.schemaName); 
            }

            protected override TdWithSchemaAttribute BuildImpl()
            {
                if(Origin!=null)
                {
                    // With an origin the keywords are reused; GetValue resolves a nested builder
                    // if one was set.
                    return Origin.Copy(schemaName.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // Without an origin the emitter creates the keywords, and a null-argument
                    // failure becomes a missing-member error.
                    return TdEmit.Instance.WithSchemaAttribute(schemaName.GetValue(), Comments);
                }
                catch(ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
#pragma warning restore
