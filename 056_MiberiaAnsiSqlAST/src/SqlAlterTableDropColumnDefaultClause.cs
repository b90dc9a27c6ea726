/*
 * Represents the DROP DEFAULT action of an ALTER TABLE column alteration as a syntax tree node
 * that wraps one SqlAlterDropColumnDefaultClause child. The internal constructors check the child
 * for null, then chain to protected constructors that store it. The error-node constructors let
 * the nested NodeFactory build placeholder nodes from a location or from raw text. The child is
 * exposed to tree walkers through a single slot, and the exported Serializer writes it and reads
 * it back. Copy, Replace and the mutable Builder all produce new nodes through SqlEmit.Instance
 * rather than changing this one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
    /// <remarks>Matches grammar element: "DROP DEFAULT"</remarks>
    [GrammarElement("DROP DEFAULT", true, false)]
    [Category("DDL Content", true, false)]
    public class SqlAlterTableDropColumnDefaultClause: SqlAlterColumnAction
    {

        /// <summary>
        /// The only child. It is non-null on every node built through MemberValidation, but the
        /// error-node constructors never assign it, so it stays null there.
        /// </summary>
        public readonly SqlAlterDropColumnDefaultClause DropDefault;

        public const string NodeName = "AlterTableDropColumnDefaultClause";

        #region  Factory 

        /// <summary>
        /// Created on the first read of Factory and reused on every later read.
        /// </summary>
        static NodeFactory factory; 
        /// <summary>
        /// Returned by Serializer.Key; nothing else in this class reads it.
        /// </summary>
        const long uniqueKey = 639276723485089520;
        /// <summary>
        /// MemberValidation runs while the argument to the chained constructor is being evaluated,
        /// so a null child throws before any other constructor runs. The ": null" branch is never
        /// taken, because MemberValidation either throws or returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlAlterTableDropColumnDefaultClause(SqlAlterDropColumnDefaultClause dropDefault) 
            : this((MemberValidation(dropDefault))?dropDefault:null, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlAlterDropColumnDefaultClause dropDefault)
        {
            // Holds the member name only when the member is null, so the ArgumentNullException
            // reports "DropDefault" as its ParamName.
            string nullMember = (dropDefault==null)?"DropDefault":null;

            if(nullMember!=null)
                throw new System.ArgumentNullException(nullMember, "SqlAlterTableDropColumnDefaultClause must not contain null members.");

            return true;
        } 
        
        /// <summary>
        /// The unused int parameter only separates this unchecked overload from the internal one.
        /// The Serializer calls this overload directly with 0, so deserialized nodes skip the null
        /// check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAlterTableDropColumnDefaultClause(SqlAlterDropColumnDefaultClause dropDefault, int __filler) 
            : base(0)
        {
            this.DropDefault = dropDefault; 
        }

        /// <summary>
        /// Uses the same validation as the other internal constructor but keeps the source
        /// location. The target constructor takes its parameters in the opposite order; otherwise
        /// the two would have identical signatures.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlAlterTableDropColumnDefaultClause(SqlAlterDropColumnDefaultClause dropDefault, ref LocationInfo locationInfo) 
            : this(ref locationInfo, (MemberValidation(dropDefault))?dropDefault:null) 

        {
        }

        /// <summary>
        /// Passes false for the base class's error flag, so this builds a normal node at the given
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAlterTableDropColumnDefaultClause(ref LocationInfo locationInfo, SqlAlterDropColumnDefaultClause dropDefault) 
            :base(ref locationInfo, false)

        {
            this.DropDefault = dropDefault; 
        }

        [ExcludeFromCodeCoverage]
        protected SqlAlterTableDropColumnDefaultClause(ref LocationInfo locationInfo, bool isError) 
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlAlterTableDropColumnDefaultClause(Sequence<PlainAtom> text) 
            : base(text)
        {
        }

        /// <summary>
        /// Used by NodeFactory for an error node at a location; it passes true as the error flag
        /// and leaves DropDefault null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlAlterTableDropColumnDefaultClause(ref LocationInfo locationInfo) 
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlAlterTableDropColumnDefaultClause(PlainAtom node) 
            : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.AlterTableDropColumnDefaultClause; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the only valid index, which matches SlotCount of 1. The cast to ICompound
            // selects the Fill overload for compound children, and any other index throws.
            switch(index)
            {
                case 0: return slot.Fill((ICompound)DropDefault);
            }

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        [ExcludeFromCodeCoverage]
        public static Factory<SqlAlterTableDropColumnDefaultClause, Builder> Factory 
        { 
            get { return factory ?? (factory = new NodeFactory()); } 
        }

        [ExcludeFromCodeCoverage]
        public SqlAlterTableDropColumnDefaultClause Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The child is copied with the same tracker source before the new outer node is
            // tracked, so the copy does not share this node's child instance.
            var result = SqlEmit.Instance.CreateAlterTableDropColumnDefaultClause(DropDefault.Copy(trackerTokenSource));
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // ctx.Apply may hand back a substitute child. A new node is built unconditionally,
            // even when the child comes back unchanged.
            return SqlEmit.Instance.CreateAlterTableDropColumnDefaultClause(ctx.Apply(DropDefault));           
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlAlterTableDropColumnDefaultClause, Builder>
        {
            protected override SqlAlterTableDropColumnDefaultClause CreateErrorNode(ref LocationInfo location) 
            { 
                return new SqlAlterTableDropColumnDefaultClause(ref location); 
            }
            
            protected override SqlAlterTableDropColumnDefaultClause CreateErrorNode(Sequence<PlainAtom> text) 
            { 
                return new SqlAlterTableDropColumnDefaultClause(text);
            }

            public override Builder CreateBuilder(SqlAlterTableDropColumnDefaultClause node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Serialization

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: Compound.CompoundSerializer<SqlAlterTableDropColumnDefaultClause>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(SqlAlterTableDropColumnDefaultClause node, SerializerContext ctx)
            {
                ctx.Write(node.DropDefault);
            }

            protected override SqlAlterTableDropColumnDefaultClause CreateObject(SerializerContext ctx)
            {
                // Must mirror WriteChildren: it reads exactly one child and casts it back to the
                // clause type.
                return new SqlAlterTableDropColumnDefaultClause((SqlAlterDropColumnDefaultClause)ctx.Read(), 0);
            }  
        }

        #endregion
        
        #region Builder 
        
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<SqlAlterTableDropColumnDefaultClause>
        {

            /// <summary>
            /// Holds either a plain child value or a nested builder for it; BuildImpl checks the
            /// builder first.
            /// </summary>
            private Builder.Member<SqlAlterDropColumnDefaultClause> dropDefault;

            public Builder(SqlAlterTableDropColumnDefaultClause origin=null)
                : base(origin)
            {
                if(origin != null)
                {
                    dropDefault.Value = origin.DropDefault;

                }
            }

            public override int TypeId { get { return SqlConstants.AlterTableDropColumnDefaultClause; } }
            public SqlAlterDropColumnDefaultClause DropDefault 
            { 
                get { return dropDefault.Value; } 
                // Null is rejected here, so a child can only be cleared through the member itself,
                // not through this property.
                set { dropDefault.SetValue(value ?? throw new System.ArgumentNullException("value", "DropDefault value can't be null."), this); } 
            }

            public TBuilder GetDropDefaultBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlAlterDropColumnDefaultClause where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the member by reference so the base builder can update this field in
                // place.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlAlterDropColumnDefaultClause,TNode,TBuilder>(factory, ref dropDefault);
            }
            
            public void SetDropDefaultBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode: SqlAlterDropColumnDefaultClause
            {
                dropDefault.SetBuilder((Zenletia.Common.AST.IAstBuilder<SqlAlterDropColumnDefaultClause>)(builder), this);
            }

            public MemberProxy<SqlAlterDropColumnDefaultClause> GetDropDefaultSlot() 
            {
                // The ref-returning lambda gives the proxy the field itself rather than a snapshot
                // of it.
                return CreateMemberProxy<SqlAlterTableDropColumnDefaultClause.Builder, SqlAlterDropColumnDefaultClause>(this, (builder) => ref builder.dropDefault);
            }           

            protected override SqlAlterTableDropColumnDefaultClause BuildImpl() 
            { 
                try
                {
                    // A nested builder takes priority over the stored value. Any
                    // ArgumentNullException raised while building is rethrown as the exception
                    // returned by GetMissingMemberException.
                    return SqlEmit.Instance.AlterTableDropColumnDefaultClause((dropDefault.Builder)?.Build() ?? dropDefault.Value);
                }
                catch(ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion 

    }
}
