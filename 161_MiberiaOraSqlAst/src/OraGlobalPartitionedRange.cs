using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Miberia.AnsiSql.AST;



namespace Miberia.Ora.Sql.Ast
{
    public class OraGlobalPartitionedRange : OraCompound
    {
        /// <summary>
        /// The partition by range clause.
        /// </summary>
        public readonly OraPartitionByRange PartitionByRange;

        /// <summary>
        /// The left parenthesis.
        /// </summary>
        public readonly SqlPunctuator Lpar;

        /// <summary>
        /// The index partitioning clauses, separated by commas.
        /// </summary>
        public readonly Sequence<OraIndexPartitioningClause,SqlComma> IndexPartitioningClauses;

        /// <summary>
        /// The right parenthesis.
        /// </summary>
        public readonly SqlPunctuator Rpar;

        /// <summary>
        /// Constructor for harvesting and for copying
        /// This constructor checks for null members and throws an exception if any are found. 
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraGlobalPartitionedRange(OraPartitionByRange partitionByRange,SqlPunctuator lpar,Sequence<OraIndexPartitioningClause,SqlComma> indexPartitioningClauses,SqlPunctuator rpar)
            :this(MemberValidation(partitionByRange,lpar,indexPartitioningClauses,rpar) ? partitionByRange : null,lpar,indexPartitioningClauses,rpar,0)
        {
         
        }

        /// <summary>
        /// Validates that none of the members is null
        /// </summary>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraPartitionByRange partitionByRange,SqlPunctuator lpar,Sequence<OraIndexPartitioningClause,SqlComma> indexPartitioningClauses,SqlPunctuator rpar)
        {
            
            // Only the first null member found is reported, checked in declaration order. For
            // example, if both Lpar and Rpar are null, the message names only "Lpar".
            var member = partitionByRange==null ? "PartitionByRange": lpar==null ? "Lpar": indexPartitioningClauses==null ? "IndexPartitioningClauses": rpar==null ? "Rpar" : null;
            if (member != null)
            {
                // The member name is passed as the parameter name of the exception.
                throw new System.ArgumentNullException(member,"OraGlobalPartitionedRange must not contain null members.");
            }
            // This either throws or returns true. The callers' ternary therefore always passes the
            // real partitionByRange on, and its null branch is never taken.
            return true; 
        }
    
        /// <summary>
        /// Constructor for internal use.  No checks performed. 
        /// NODE FACTORY
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraGlobalPartitionedRange(OraPartitionByRange partitionByRange, SqlPunctuator lpar, Sequence<OraIndexPartitioningClause,SqlComma> indexPartitioningClauses, SqlPunctuator rpar, int __filler)
            :base(0)
        {          
                             
            // No null checks are made here. Callers that need validation go through the internal
            // constructors that call MemberValidation.
            PartitionByRange = partitionByRange;
            Lpar = lpar;
            IndexPartitioningClauses = indexPartitioningClauses;
            Rpar = rpar;
        }
    
        /// <summary>
        /// Constructor for harvesting and for copying, with location info.
        /// This constructor checks for null member objects and throws an exception if any are found.
        /// <exception>Throws System.ArgumentException if any member objects are null.</exception> 
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraGlobalPartitionedRange(OraPartitionByRange partitionByRange,SqlPunctuator lpar,Sequence<OraIndexPartitioningClause,SqlComma> indexPartitioningClauses,SqlPunctuator rpar, ref LocationInfo locationInfo)
            :this(ref locationInfo,MemberValidation(partitionByRange,lpar,indexPartitioningClauses,rpar) ? partitionByRange : null,lpar,indexPartitioningClauses,rpar)
        {
         
        }


        
        /// <summary>
        /// Constructor for internal use.  No checks performed.
        /// NODE FACTORY
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraGlobalPartitionedRange(ref LocationInfo locationInfo, OraPartitionByRange partitionByRange,SqlPunctuator lpar,Sequence<OraIndexPartitioningClause,SqlComma> indexPartitioningClauses,SqlPunctuator rpar)
            :base(ref locationInfo,false)
        {
            
            // This has the same unchecked assignment as the constructor without location info, but
            // it keeps the given location and marks the node as not an error.
            PartitionByRange = partitionByRange;
            Lpar = lpar;
            IndexPartitioningClauses = indexPartitioningClauses;
            Rpar = rpar;
        }

        /// <summary>
        /// Constructor for copying, with location info. No checks are performed.
        /// NODE FACTORY
        /// </summary>
        /// <param name="locationInfo"></param>
        /// <param name="isError"></param>
        [ExcludeFromCodeCoverage]
        protected OraGlobalPartitionedRange(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Error constructor for harvesting
        /// NODE FACTORY
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraGlobalPartitionedRange(Sequence<PlainAtom> text):base(text){}

        /// <summary>
        /// Error constructor for emitting
        /// NODE FACTORY
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraGlobalPartitionedRange(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        /// <summary>
        /// Constructor for wrapping a plain node
        /// </summary>
        /// <param name="node">node to wrap</param>
        [ExcludeFromCodeCoverage]
        protected OraGlobalPartitionedRange(PlainAtom node):base(node){}

       
   
        /// <summary>
        /// The ast-type for the compound.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.GlobalPartitionedRange;

        /// <summary>
        /// Indexer for the children of the node.
        /// </summary>
        /// <param name="index">The index of the slot.</param> 
        /// <param name="slot">The slot in which the child is to be</param>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Doing this with switch instead with field index checking
            // in order for hot path optimization
            switch (index)
            {
                // Slot indexes 0 to 3 follow the textual order of the clause. SlotCount must stay
                // at 4 while four cases exist here.
                case 0: return slot.Fill(PartitionByRange);
                case 1: return slot.Fill(Lpar);
                // The sequence fills the slot itself rather than being passed as a single child.
                case 2: return IndexPartitioningClauses.Fill(ref slot);
                case 3: return slot.Fill(Rpar);
                default:
                    // Any index outside 0 to 3 throws instead of returning an empty slot.
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
          
        /// <summary>
        /// How many children a node has
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;
    

  
        /// <summary>
        /// The FactoryHolder
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// The unique serialization key for the node type
        /// </summary>
        private const long uniqueKey = 639276723778817875L;

        /// <summary>
        /// returns a factory of OraGlobalPartitionedRange
        /// </summary>
        /// <returns></returns>
        [ExcludeFromCodeCoverage]
        public static Factory<OraGlobalPartitionedRange,Builder> Factory
        {
            get
            {
                // The factory is created on first access and cached in the static field. There is
                // no locking around this check.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// The node name for the node.
        /// </summary>
        public const string NodeName = "GlobalPartitionedRange";

        /// <summary>
        /// Copies the replacing indicated children.
        /// </summary>
        /// <param name="partitionByRange">The value to replace this.PartitionByRange (or null to leave it unchanged).</param> 
        /// <param name="indexPartitioningClauses">The value to replace this.IndexPartitioningClauses (or <c>null</c> to leave it unchanged).</param>
        /// <param name="trackerTokenSource">Token to collect copied and tracked nodes, null if no traker has been initialized</param>
        [ExcludeFromCodeCoverage]
        public OraGlobalPartitionedRange Copy(OraPartitionByRange partitionByRange = null, Sequence<OraIndexPartitioningClause,SqlComma> indexPartitioningClauses = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {           
            // Lpar and Rpar are always taken from this node. Only the partition clause and the
            // sequence can be replaced, and a null argument means keep the current child.
            var result = OraEmit.Instance.CreateGlobalPartitionedRange(partitionByRange ?? PartitionByRange, Lpar, indexPartitioningClauses ?? IndexPartitioningClauses, Rpar                    );
            // The copy is registered with the tracker token so that copied nodes can be collected.
            // It receives null when no tracker is in use.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Copies and replaces
        /// </summary>
        /// <param name="ctx"></param>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
        
            // Unlike Copy, every child, including both parentheses, is passed through the replacer
            // context.
            return OraEmit.Instance.CreateGlobalPartitionedRange(ctx.Apply(PartitionByRange), ctx.Apply(Lpar), ctx.Apply(IndexPartitioningClauses), ctx.Apply(Rpar));
        }



        /// <summary>
        /// The NodeFactory class used by the framework
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory:Factory<OraGlobalPartitionedRange,Builder>
        {
            protected override OraGlobalPartitionedRange CreateErrorNode(ref LocationInfo location)
            { 
                // An error node with location info only. It has no children set.
                return new OraGlobalPartitionedRange(ref location); 
            }

            protected override OraGlobalPartitionedRange CreateErrorNode(Sequence<PlainAtom> text)
            {
                // An error node that keeps the raw atoms that could not be harvested.
                return new OraGlobalPartitionedRange(text); 
            }
            
            public override Builder CreateBuilder(OraGlobalPartitionedRange node)
            { 
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Serializer class. Used by framework to serialize and deserialize.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer:CompoundSerializer<OraGlobalPartitionedRange>
        {
           /// <summary>
            /// The unique .Net serialization identifier for the node type
           /// </summary>
           public override long Key
           { 
               get 
               {
                   // This key identifies the node type in serialized data, so changing uniqueKey
                   // makes earlier data unreadable as this type.
                   return uniqueKey; 
               } 
          } 
          
            protected override void WriteChildren(OraGlobalPartitionedRange node, SerializerContext ctx)
          {
              // The write order here must match the read order in CreateObject and the slot order
              // in GetSlot. The sequence writes itself rather than going through ctx.Write.
              ctx.Write(node.PartitionByRange);ctx.Write(node.Lpar);node.IndexPartitioningClauses.Serialize(ctx);ctx.Write(node.Rpar);
          }
          
            protected override OraGlobalPartitionedRange CreateObject(SerializerContext ctx)
          {
              // Reads the children in exactly the order WriteChildren writes them: partition
              // clause, left parenthesis, sequence, right parenthesis. Changing either method
              // alone breaks deserialization of stored data. This uses the unchecked constructor,
              // so null children coming back from the stream are not rejected here.
              return new OraGlobalPartitionedRange((OraPartitionByRange)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<OraIndexPartitioningClause,SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
          }
        }

        /// <summary>
        /// Builder 
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder:CompoundBuilder<OraGlobalPartitionedRange>
        {
            public Builder(OraGlobalPartitionedRange origin = null):base(origin)
            {
                if (origin != null)
                {
                    // Only the partition clause and the sequence are taken from the origin. The
                    // parentheses come back from Origin.Copy in BuildImpl.
                    partitionByRange.Value = origin.PartitionByRange;
                    // The sequence builder is not created here. It is made lazily from this value
                    // on first use.
                    indexPartitioningClauses = origin.IndexPartitioningClauses;
                }
            }          
            public override int TypeId => OraConstants.GlobalPartitionedRange;
            private Member<OraPartitionByRange> partitionByRange;
            public OraPartitionByRange PartitionByRange
            {
                get { return partitionByRange.Value; }
                // Null is rejected with ArgumentNullException. To clear the value through a
                // builder, use SetPartitionByRangeBuilder instead.
                set { this.partitionByRange.SetValue(value ?? throw new ArgumentNullException("value", "PartitionByRange value can't be null."),this); }
            }
            public TBuilder GetPartitionByRangeBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraPartitionByRange where TBuilder:BaseBuilder, IAstBuilder<TNode>
            {
               return this.GetBuilder(factory, ref partitionByRange);
            }
            public OraPartitionByRange.Builder GetPartitionByRangeBuilder()
            {
               return GetPartitionByRangeBuilder(OraPartitionByRange.Factory);
            }
            public void SetPartitionByRangeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraPartitionByRange
            {
                this.partitionByRange.SetBuilder(builder,this);
            }
            public MemberProxy<OraPartitionByRange> GetPartitionByRangeSlot()
            {
              return CreateMemberProxy(this, b => ref b.partitionByRange);
            }
            public SequenceBuilder<OraIndexPartitioningClause,SqlComma> IndexPartitioningClausesBuilder
            {
                get{
                    // The builder is created once from the sequence current at that moment. Later
                    // edits made through it win over the plain field in BuildImpl.
                    return indexPartitioningClausesBuilder ?? (indexPartitioningClausesBuilder = CreateSequenceBuilder(indexPartitioningClauses));
                }
            }
            private Sequence<OraIndexPartitioningClause,SqlComma> indexPartitioningClauses;
            private SequenceBuilder<OraIndexPartitioningClause,SqlComma> indexPartitioningClausesBuilder;
            public Sequence<OraIndexPartitioningClause,SqlComma> IndexPartitioningClauses
            {
                get
                {
                    return indexPartitioningClauses;
                }
                set
                {
                    // The cached builder is discarded so that the newly assigned sequence is the
                    // one used at build time. Edits made through the old builder are lost.
                    indexPartitioningClauses = value; SetModified(); indexPartitioningClausesBuilder = null;
                }
            }
            protected override OraGlobalPartitionedRange BuildImpl()
            {
                if (Origin != null)
                {
			        // A pending child builder takes precedence over the stored value. Building
			        // from an origin goes through Copy, so the origin's parentheses and copy
			        // tracking are preserved.
			        return Origin.Copy(partitionByRange.Builder?.Build() ?? partitionByRange.Value, indexPartitioningClausesBuilder?.Build() ?? indexPartitioningClauses, CopyTrackerToken);
                }
                else
                {
			        // With no origin, the emitter checks the members. A missing member surfaces as
			        // ArgumentNullException and is rethrown as the builder's missing-member
			        // exception.
			        try{ return OraEmit.Instance.GlobalPartitionedRange(partitionByRange.Builder?.Build() ?? partitionByRange.Value, indexPartitioningClausesBuilder?.Build() ?? indexPartitioningClauses, Comments); }
                    catch(ArgumentNullException e){throw GetMissingMemberException(e);}
                }
            }
        }

    }
}
