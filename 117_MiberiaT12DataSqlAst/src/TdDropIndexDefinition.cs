/*
 * Defines the syntax node for an INDEX keyword followed by either an index name or a sequence of
 * column names, the second child stored as a Choice holding one of the two. Nodes are never
 * changed in place: Copy, Replace and the nested Builder all create new nodes through TdEmit, and
 * the Builder can change only the choice. GetSlot, the Serializer and MemberValidation share the
 * same two-child order, while the Choice fills its own slot and serializes itself. NodeFactory
 * gives the shared AST code a way to make error nodes and builders for this type.
 */
using System;
using System.Linq;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// It is used when the Index definition is falling in the path ddlStatement->ddlAlterTableOption->indexDef->dropIndexDef
    /// This is not necessarily a Drop index statement appears in the code, for example when an alter table drop index is used
    /// </summary>
    public class TdDropIndexDefinition : TdIndexDefinition
    {
        public readonly SqlKeyword Index;
        public readonly Choice<SqlName, TdColumnNamesSequence> IndexDefintion;
    

        public const string NodeName = "DropIndexDefinition";

        /// <summary>
        /// The Serializer returns this as its Key, tying serialized data to this node type; it
        /// differs from the value used by the other node type in these files.
        /// </summary>
        private const long uniqueKey = 639276723624073669L;
    
        /// <summary>
        /// It is used when the Index definition is falling in the path ddlStatement->ddlAlterTableOption->indexDef->dropIndexDef
        /// This is not necessarily a Drop index statement appears in the code, for example when an alter table drop index is used
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdDropIndexDefinition(SqlKeyword index, Choice<SqlName, TdColumnNamesSequence> indexDefintion) : this(MemberValidation(index, indexDefintion) ? index : null, indexDefintion, 0)
        {
        }
    
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword index, Choice<SqlName, TdColumnNamesSequence> indexDefintion)
        {
            // The Choice is checked through its Value, not for null itself; Index is checked
            // first, so when both are missing the exception names Index.
            string missingMember = index == null ? "Index" : indexDefintion.Value == null ? "IndexDefintion" : null;
            if(missingMember!=null)
            {
                throw new ArgumentNullException(missingMember, "TdDropIndexDefinition must not contain null members.");
            }
            return true;
        }
    
        /// <summary>
        /// Assigns both children without validation; the Serializer's CreateObject rebuilds nodes
        /// through this constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDropIndexDefinition(SqlKeyword index, Choice<SqlName, TdColumnNamesSequence> indexDefintion, int __filler) : base(0)
        {
            this.Index = index;
            this.IndexDefintion = indexDefintion;      
        }
    
        /// <summary>
        /// It is used when the Index definition is falling in the path ddlStatement->ddlAlterTableOption->indexDef->dropIndexDef
        /// This is not necessarily a Drop index statement appears in the code, for example when an alter table drop index is used
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdDropIndexDefinition(SqlKeyword index, Choice<SqlName, TdColumnNamesSequence> indexDefintion, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(index, indexDefintion) ? index : null, indexDefintion)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected TdDropIndexDefinition(ref LocationInfo locationInfo, SqlKeyword index, Choice<SqlName, TdColumnNamesSequence> indexDefintion) : base(ref locationInfo, isError: false)
        {
            this.Index = index;
            this.IndexDefintion = indexDefintion;      
        }
    
        /// <summary>
        /// The remaining constructors build error or raw nodes through the base type and leave both
        /// child fields at their defaults; NodeFactory uses the Sequence and location-only forms.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDropIndexDefinition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected internal TdDropIndexDefinition(Sequence<PlainAtom> text) : base(text)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected internal TdDropIndexDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected TdDropIndexDefinition(PlainAtom node) : base(node)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get
            {
                return TdConstants.DropIndexDefinition;   
            }
        }
    
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0 : return slot.Fill(this.Index);
                // The Choice fills the slot itself with whichever alternative it holds, name or
                // column sequence, so SlotCount stays 2 either way.
                case 1 : return this.IndexDefintion.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
    
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;
    
        static Factory<TdDropIndexDefinition,Builder> factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdDropIndexDefinition,Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public TdDropIndexDefinition Copy(
            Choice<SqlName, TdColumnNamesSequence> indexDefintion = default(Choice<SqlName, TdColumnNamesSequence>), 
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A Choice whose Kind is 0 counts as not given and keeps the current definition; the
            // Index keyword is always reused. So Copy() rebuilds with both current children, while
            // passing a set choice swaps only the second child.
            var ret = TdEmit.Instance.CreateDropIndexDefinition(this.Index, indexDefintion.Kind == 0 ? this.IndexDefintion : indexDefintion);
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }
    
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children go through the replacer context, the Choice included, before a new
            // node is emitted.
            return TdEmit.Instance.CreateDropIndexDefinition(ctx.Apply(this.Index), ctx.Apply(this.IndexDefintion));
    
        }
        [ExcludeFromCodeCoverage]
        class NodeFactory : Zenletia.Common.AST.Factory<TdDropIndexDefinition, Builder>
        {
            protected override TdDropIndexDefinition CreateErrorNode(ref LocationInfo location)
            {
                return new TdDropIndexDefinition(ref location);
            }
            protected override TdDropIndexDefinition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdDropIndexDefinition(text);
            }
            public override Builder CreateBuilder(TdDropIndexDefinition node)
            {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdDropIndexDefinition>
        {
            public override long Key => uniqueKey;
    
            protected override void WriteChildren(TdDropIndexDefinition node, SerializerContext ctx)
            {
                ctx.Write(node.Index);
                // The keyword is written through the context and the Choice serializes itself;
                // CreateObject reads them back in the same order, keyword first, then Choice.Read.
                node.IndexDefintion.Serialize(ctx);
            }
    
            protected override TdDropIndexDefinition CreateObject(SerializerContext ctx)
            {
                return new TdDropIndexDefinition((SqlKeyword)ctx.Read(), Choice<SqlName, TdColumnNamesSequence>.Read(ctx), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<TdDropIndexDefinition>
        {
            /// <summary>
            /// The builder keeps the plain Choice and, only once it is asked for, a ChoiceBuilder
            /// over it; while that ChoiceBuilder exists it wins at build time.
            /// </summary>
            Choice<SqlName, TdColumnNamesSequence> indexDefintion;      
            ChoiceBuilder<SqlName, TdColumnNamesSequence> indexDefintionBuilder;
    
            public Builder(TdDropIndexDefinition origin = null) : base(origin)
            {
                if(origin != null)
                {
                    this.indexDefintion = origin.IndexDefintion;
                }
            }
    
            public override int TypeId {
                get {
                    return TdConstants.DropIndexDefinition;
                }
            }
    
            public ChoiceBuilder<SqlName, TdColumnNamesSequence> IndexDefintionBuilder {
                get {
                    // Created on first access from the choice's current value; edits then go
                    // through it until the IndexDefintion setter discards it.
                    return this.indexDefintionBuilder ?? (this.indexDefintionBuilder = CreateChoiceBuilder<SqlName, TdColumnNamesSequence>(this.indexDefintion));
                }
            }
    
            public Choice<SqlName, TdColumnNamesSequence> IndexDefintion {
                get 
                {
                    return this.indexDefintion;
                }
                set 
                {
                    // A choice with a null Value is refused only when there is no origin; with an
                    // origin it is stored as given.
                    if(Origin == null && value.Value == null)
                    {
                        throw new ArgumentNullException(nameof(value), "IndexDefintion value can't be null.");
                    }
                    this.indexDefintion = value;
                    SetModified();
                    // Dropping the ChoiceBuilder makes the value just set the one BuildImpl uses;
                    // a builder created earlier would otherwise take precedence over it.
                    this.indexDefintionBuilder = null;
                }
            }
            protected override TdDropIndexDefinition BuildImpl()
            {
                if(this.Origin != null)
                {
                    var orig = this.Origin;
                    // When a ChoiceBuilder exists, its result is also written back into
                    // indexDefintion, so the field matches what was built before Copy is called
                    // with the copy-tracking token.
                    var indexDefintionNode = this.indexDefintionBuilder != null ? this.indexDefintion = this.indexDefintionBuilder.Build() : this.indexDefintion;
                    return orig.Copy(indexDefintionNode, CopyTrackerToken);
                }
                try {
                    TdEmit ret = TdEmit.Instance;
                    // Without an origin, TdEmit receives only the choice and the comments; an
                    // ArgumentNullException from it is rethrown as this builder's missing-member
                    // error.
                    var indexDefintionNode = this.indexDefintionBuilder != null ? this.indexDefintion = this.indexDefintionBuilder.Build() : this.indexDefintion;
                    return ret.DropIndexDefinition(indexDefintionNode, this.Comments);
                }
                catch(ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
