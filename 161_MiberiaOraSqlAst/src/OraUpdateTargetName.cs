/*
 * Represents the target of an Oracle UPDATE as an immutable syntax-tree node. It holds the table
 * name and optional alias from the ANSI base node, plus an optional part that is either a database
 * link or a partition clause. The three children have a fixed slot order (name, partition-or-link,
 * alias), and the Serializer writes and reads them in that same order. Copy, Replace and the
 * nested Builder never change a node; they create new ones through OraEmit. The internal
 * constructors reject a null name, while the serializer rebuilds nodes through an unchecked
 * constructor.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraUpdateTargetName: SqlUpdateTargetName
    {    
        
        /// <summary>
        /// Placed after NameTarget, matching its slot 1 position after the name's slot 0 in
        /// GetSlot.
        /// </summary>
        [AfterAttribute(@"NameTarget")]
        public readonly Option<OraArrobaDblinkOrPartition> PartitionOrDblink;
        
        public new const string NodeName = "UpdateTargetName";
        
        private static readonly Nil InitToken;
        
        private static NodeFactory factory;
        
        /// <summary>
        /// Exposed as the Serializer's Key, which ties serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723780851241L;
        
        public override bool SkipChildrenOnLineage
        {
            get { return true; }
        }

        /// <summary>
        /// Extracts the partition extension clause when the target uses
        /// <c>PARTITION (&lt;partition-name&gt;)</c> syntax, otherwise null.
        /// </summary>
        public (OraPartitionExtensionClause Partition, ISqlName Table, ISqlName Alias)?
            GetPartitionTarget()
        {
            // No partition-or-link part at all, so there is nothing to extract.
            if (!PartitionOrDblink.HasValue)
                return null;
            var choice = PartitionOrDblink.Value.ArrobaDblinkOrPartition;
            // Value2 is the partition extension clause; when the choice holds the other
            // alternative, the method also returns null.
            if (!choice.HasValue2)
                return null;
            // Pairs the clause with the base node's table name and alias, so a caller gets all
            // three in one call.
            return (choice.Value2,
                    GetName(),
                    GetTableAlias());
        }        
        
        /// <summary>
        /// MemberValidation either throws ArgumentNullException for a null name or returns true, so
        /// the ternary passes nameTarget through whenever it continues.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraUpdateTargetName(SqlName nameTarget, Option<OraArrobaDblinkOrPartition> partitionOrDblink, Option<SqlAsCorrelationName> asCorrelationName) : this(MemberValidation(nameTarget) ? nameTarget : null, partitionOrDblink, asCorrelationName, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName nameTarget)
        {
            // Names the missing member so the exception's parameter name points at NameTarget.
            String missingMemberName = nameTarget == null ? "NameTarget" : null;
            if (missingMemberName != null)
                throw new System.ArgumentNullException(missingMemberName, "OraUpdateTargetName must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// Performs no null check; the trailing int exists only to tell this overload apart from
        /// the validating one, and the Serializer uses it when rebuilding nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraUpdateTargetName(SqlName nameTarget, Option<OraArrobaDblinkOrPartition> partitionOrDblink, Option<SqlAsCorrelationName> asCorrelationName, int __filler) : base(nameTarget, asCorrelationName, 0)
        {      
            // Reads InitToken, which the static constructor copies from OraLanguageServices.
            var init = InitToken;
            this.PartitionOrDblink = partitionOrDblink;
        }

        /// <summary>
        /// Same name check as the other internal constructor, but it also passes source location
        /// info down to the base node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraUpdateTargetName(SqlName nameTarget, Option<OraArrobaDblinkOrPartition> partitionOrDblink, Option<SqlAsCorrelationName> asCorrelationName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(nameTarget) ? nameTarget : null, partitionOrDblink, asCorrelationName)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected OraUpdateTargetName(ref LocationInfo locationInfo, SqlName nameTarget, Option<OraArrobaDblinkOrPartition> partitionOrDblink, Option<SqlAsCorrelationName> asCorrelationName) : base(ref locationInfo, nameTarget, asCorrelationName)
        {      
            var init = InitToken;
            this.PartitionOrDblink = partitionOrDblink;
        }

        /// <summary>
        /// Location-only constructor that forwards the error flag; PartitionOrDblink is not
        /// assigned here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraUpdateTargetName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {      
            var init = InitToken;
        }    
        
        /// <summary>
        /// Builds an error node from raw text; NodeFactory.CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraUpdateTargetName(Sequence<PlainAtom> text) : base(text)
        {      
            var init = InitToken;
        }       
        
        /// <summary>
        /// Passes true as the base's error flag, so the result is an error node at the given
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraUpdateTargetName(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {      
            var init = InitToken;
        } 
        
        [ExcludeFromCodeCoverage]
        protected OraUpdateTargetName(PlainAtom node) : base(node)
        {
            var init = InitToken;
        }               

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.UpdateTargetName;
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {    
            // Indexes must agree with SlotCount (3) and with the Serializer's write order; any
            // other index throws ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(this.NameTarget);
                case 1: return this.PartitionOrDblink.Fill(ref slot);
                case 2: 
                    // Copies the base property into a local before filling the slot from it.
                    Option<SqlAsCorrelationName> AsCorrelationName = this.AsCorrelationName;
                    return AsCorrelationName.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;   
        
        /// <summary> Singleton factory of OraUpdateTargetName nodes. </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<OraUpdateTargetName, OraUpdateTargetName.Builder> Factory => OraUpdateTargetName.factory ?? (OraUpdateTargetName.factory = new NodeFactory());
        
        [ExcludeFromCodeCoverage]              
        protected override SqlUpdateTarget CopyUpdateTarget(Option<SqlAsCorrelationName>? asCorrelationName, ICopyTrackerTokenSource trackerTokenSource)
        {    
            // Passes null for the name and the partition-or-link, so Copy keeps this node's own
            // values and only the alias may change.
            Option<SqlAsCorrelationName>? AsCorrelationName = asCorrelationName;
            ICopyTrackerTokenSource copyTrackerTokenSource = trackerTokenSource;
            return this.Copy(null, null, AsCorrelationName, copyTrackerTokenSource);
        }
        
        [ExcludeFromCodeCoverage]
        public new OraUpdateTargetName Copy(SqlName nameTarget = null, Option<OraArrobaDblinkOrPartition>? partitionOrDblink = null, Option<SqlAsCorrelationName>? asCorrelationName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current child. For the Option parameters, a non-null
            // nullable that wraps an empty Option clears the child, so passing null and passing an
            // empty Option give different results.
            OraUpdateTargetName newNode = OraEmit.Instance.CreateUpdateTargetName(nameTarget ?? this.NameTarget, partitionOrDblink.HasValue ? partitionOrDblink.Value : this.PartitionOrDblink, asCorrelationName.HasValue ? asCorrelationName.Value : this.AsCorrelationName);
            // Records the new node against this one with the given token, so copy tracking can
            // relate the two.
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }                
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer context over each child in slot order and builds a fresh node from
            // the results.
            return OraEmit.Instance.CreateUpdateTargetName(ctx.Apply(NameTarget), ctx.Apply(PartitionOrDblink), ctx.Apply(AsCorrelationName));
        }
        
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;                        
        
        static OraUpdateTargetName()
        {
            // Fills InitToken before any constructor reads it.
            InitToken = OraLanguageServices.InitToken;
        }
        
        [ExcludeFromCodeCoverage]        
        private class NodeFactory: Factory<OraUpdateTargetName, OraUpdateTargetName.Builder>
        {
            
            protected override OraUpdateTargetName CreateErrorNode(ref LocationInfo location)
            {
                // Error node for a source location, produced through the location-only
                // constructor.
                return new OraUpdateTargetName(ref location);
            }
            
            protected override OraUpdateTargetName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraUpdateTargetName(text);
            }
            
            public override Builder CreateBuilder(OraUpdateTargetName node)
            {
                // Wraps an existing node in a Builder whose Origin is that node; BuildImpl then
                // copies it.
                return new Builder(node);
            }
        }                
            
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<OraUpdateTargetName>
        {
            
            public override long Key => OraUpdateTargetName.uniqueKey;

            
            protected override void WriteChildren(OraUpdateTargetName node, SerializerContext ctx)
            {
            	// Written in slot order, the order CreateObject reads them back.
            	ctx.Write<SqlName>(node.NameTarget);
            	// Each Option writes itself, so Option<T>.Read in CreateObject can restore it,
            	// including when it is empty.
            	node.PartitionOrDblink.Serialize(ctx);
            	node.AsCorrelationName.Serialize(ctx);
            }

            protected override OraUpdateTargetName CreateObject(SerializerContext ctx)
            {      
                // Reads in the same order as WriteChildren and calls the unchecked constructor, so
                // a null name read back is not rejected here.
                return new OraUpdateTargetName((SqlName)ctx.Read(), Option<OraArrobaDblinkOrPartition>.Read(ctx), Option<SqlAsCorrelationName>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new partial class Builder: CompoundBuilder<OraUpdateTargetName>
        {
            private Member<SqlName> nameTarget;
            
            private Member<OraArrobaDblinkOrPartition> partitionOrDblink;
            
            private Member<SqlAsCorrelationName> asCorrelationName;
            
            public override int TypeId => OraConstants.UpdateTargetName;
        
            /// <summary>
            /// Only the name is required: this setter throws on null, while the other two setters
            /// accept null.
            /// </summary>
            public SqlName NameTarget { get => this.nameTarget.Value; set => this.nameTarget.SetValue(value ?? throw new System.ArgumentNullException("value", "NameTarget value can't be null."), this); }

            
            public TBuilder GetNameTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the nameTarget member by reference, so the child builder obtained through
                // factory is kept in this builder's own field.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.nameTarget);
            }
            
            public void SetNameTargetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlName
            {
                this.nameTarget.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlName> GetNameTargetSlot()
            {
                // The lambda returns the field by reference, so the proxy reads and writes this
                // builder's member rather than a copy.
                return BaseBuilder.CreateMemberProxy(this, r => ref r.nameTarget);
            }
            
            public OraArrobaDblinkOrPartition PartitionOrDblink { get => this.partitionOrDblink.Value; set => this.partitionOrDblink.SetValue(value, this); }

            
            public TBuilder GetPartitionOrDblinkBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: OraArrobaDblinkOrPartition where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraArrobaDblinkOrPartition, TNode, TBuilder>(factory, ref this.partitionOrDblink);
            }
            
            public OraArrobaDblinkOrPartition.Builder GetPartitionOrDblinkBuilder()
            {
                    // Shortcut that uses the default OraArrobaDblinkOrPartition factory and
                    // builder type.
                    return this.GetPartitionOrDblinkBuilder<OraArrobaDblinkOrPartition, OraArrobaDblinkOrPartition.Builder>(OraArrobaDblinkOrPartition.Factory);
            }
            
            public void SetPartitionOrDblinkBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: OraArrobaDblinkOrPartition
            {
                this.partitionOrDblink.SetBuilder(builder, this);
            }
            
            public MemberProxy<OraArrobaDblinkOrPartition> GetPartitionOrDblinkSlot()
            {
                return BaseBuilder.CreateMemberProxy(this, r => ref r.partitionOrDblink);
            }
            
            public SqlAsCorrelationName AsCorrelationName { get => this.asCorrelationName.Value; set => this.asCorrelationName.SetValue(value, this); }

            
            public TBuilder GetAsCorrelationNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlAsCorrelationName where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlAsCorrelationName, TNode, TBuilder>(factory, ref this.asCorrelationName);
            }
            
            public void SetAsCorrelationNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlAsCorrelationName
            {
                this.asCorrelationName.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlAsCorrelationName> GetAsCorrelationNameSlot()
            {
                return BaseBuilder.CreateMemberProxy(this, r => ref r.asCorrelationName);
            }
            
            protected override OraUpdateTargetName BuildImpl()
            {
                // When the builder was made from an existing node, it copies that node. For each
                // child, a child builder's result wins over a plain value. If nameTarget yields
                // null, Copy's null-coalescing keeps the origin's name.
                if (this.Origin != null)
                    return this.Origin.Copy(this.nameTarget.GetValue(), Option.New<OraArrobaDblinkOrPartition>(this.partitionOrDblink.Builder?.Build() ?? this.partitionOrDblink.Value), Option.New<SqlAsCorrelationName>(this.asCorrelationName.Builder?.Build() ?? this.asCorrelationName.Value), this.CopyTrackerToken);
                try 
                {
                    // Otherwise a new node is created, with the same preference of a child builder
                    // over a plain value for each child.
                    return OraEmit.Instance.UpdateTargetName(this.nameTarget.GetValue(), this.partitionOrDblink.Builder?.Build() ?? this.partitionOrDblink.Value, this.asCorrelationName.Builder?.Build() ?? this.asCorrelationName.Value);                 
                }
                catch(System.ArgumentNullException ex)
                {
                    // Turns a null-argument failure from node creation into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }   
    }
}
