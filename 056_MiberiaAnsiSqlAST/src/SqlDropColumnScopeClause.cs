/*
 * Represents a column action made of DROP and SCOPE keyword atoms followed by a drop-behavior
 * child, as a syntax tree node with three slots. The internal constructors reject null members and
 * then chain to protected constructors that assign them. The error-node constructors used by
 * NodeFactory leave all three members unset. The Serializer writes and reads the members in slot
 * order, and Copy, Replace and the Builder all create new nodes through SqlEmit.Instance. Copy and
 * the Builder can substitute only DropBehavior; the keywords are carried over from an origin or
 * left to SqlEmit.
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

    public class SqlDropColumnScopeClause: SqlAlterColumnAction
    {

        /// <summary>
        /// Keyword atom for DROP; null only on error nodes.
        /// </summary>
        public readonly SqlKeyword Drop;

        public readonly SqlKeyword Scope;

        /// <summary>
        /// Compound child, filled through the ICompound overload of Fill, unlike the two keyword
        /// atoms.
        /// </summary>
        public readonly SqlDropBehavior DropBehavior;

        public const string NodeName = "DropColumnScopeClause";

        #region  Factory 

        static NodeFactory factory; 
        /// <summary>
        /// Returned by Serializer.Key; nothing else in this class reads it.
        /// </summary>
        const long uniqueKey = 639276723485093863;
        /// <summary>
        /// MemberValidation runs as part of argument evaluation, so a null member throws before the
        /// storing constructor runs. Because MemberValidation never returns false, the ": null"
        /// branch is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDropColumnScopeClause(SqlKeyword drop, SqlKeyword scope, SqlDropBehavior dropBehavior) 
            : this((MemberValidation(drop, scope, dropBehavior))?drop:null, scope, dropBehavior, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop, SqlKeyword scope, SqlDropBehavior dropBehavior)
        {
            // The checks run in field order and report the first null. For example, if both drop
            // and scope are null, the ParamName is "Drop"; if only dropBehavior is null, it is
            // "DropBehavior".
            string nullMember = (drop==null)?"Drop":(scope==null)?"Scope":(dropBehavior==null)?"DropBehavior":null;

            if(nullMember!=null)
                throw new System.ArgumentNullException(nullMember, "SqlDropColumnScopeClause must not contain null members.");

            return true;
        } 
        
        /// <summary>
        /// The filler int separates this unchecked overload from the internal one. CreateObject
        /// calls it with 0, bypassing validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDropColumnScopeClause(SqlKeyword drop, SqlKeyword scope, SqlDropBehavior dropBehavior, int __filler) 
            : base(0)
        {
            this.Drop = drop; 
            this.Scope = scope; 
            this.DropBehavior = dropBehavior; 
        }

        [ExcludeFromCodeCoverage]
        internal SqlDropColumnScopeClause(SqlKeyword drop, SqlKeyword scope, SqlDropBehavior dropBehavior, ref LocationInfo locationInfo) 
            : this(ref locationInfo, (MemberValidation(drop, scope, dropBehavior))?drop:null, scope, dropBehavior) 

        {
        }

        /// <summary>
        /// The parameters are reordered relative to the internal overload so the two signatures
        /// differ; false marks a normal node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDropColumnScopeClause(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword scope, SqlDropBehavior dropBehavior) 
            :base(ref locationInfo, false)

        {
            this.Drop = drop; 
            this.Scope = scope; 
            this.DropBehavior = dropBehavior; 
        }

        [ExcludeFromCodeCoverage]
        protected SqlDropColumnScopeClause(ref LocationInfo locationInfo, bool isError) 
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlDropColumnScopeClause(Sequence<PlainAtom> text) 
            : base(text)
        {
        }

        /// <summary>
        /// Used by NodeFactory to create an error node at a location, with no members assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlDropColumnScopeClause(ref LocationInfo locationInfo) 
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDropColumnScopeClause(PlainAtom node) 
            : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.DropColumnScopeClause; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slots 0 and 1 are keyword atoms filled through the Atom overload, and slot 2 is the
            // compound DropBehavior. Any index outside 0 to 2 throws.
            switch(index)
            {
                case 0: return slot.Fill((Atom)Drop);
                case 1: return slot.Fill((Atom)Scope);
                case 2: return slot.Fill((ICompound)DropBehavior);
            }

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        [ExcludeFromCodeCoverage]
        public static Factory<SqlDropColumnScopeClause, Builder> Factory 
        { 
            get { return factory ?? (factory = new NodeFactory()); } 
        }

        /// <summary>
        /// A null dropBehavior keeps this node's own value. For example, Copy() reuses
        /// DropBehavior, while Copy(other) substitutes other. Drop and Scope are passed on directly
        /// in both cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlDropColumnScopeClause Copy(SqlDropBehavior dropBehavior=null,ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateDropColumnScopeClause(Drop, Scope, dropBehavior ?? this.DropBehavior);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each of the three members goes through ctx.Apply separately before a new node is
            // built.
            return SqlEmit.Instance.CreateDropColumnScopeClause(ctx.Apply(Drop), ctx.Apply(Scope), ctx.Apply(DropBehavior));           
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlDropColumnScopeClause, Builder>
        {
            protected override SqlDropColumnScopeClause CreateErrorNode(ref LocationInfo location) 
            { 
                return new SqlDropColumnScopeClause(ref location); 
            }
            
            protected override SqlDropColumnScopeClause CreateErrorNode(Sequence<PlainAtom> text) 
            { 
                return new SqlDropColumnScopeClause(text);
            }

            public override Builder CreateBuilder(SqlDropColumnScopeClause node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Serialization

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: Compound.CompoundSerializer<SqlDropColumnScopeClause>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(SqlDropColumnScopeClause node, SerializerContext ctx)
            {
                ctx.Write(node.Drop);
                ctx.Write(node.Scope);
                ctx.Write(node.DropBehavior);
            }

            protected override SqlDropColumnScopeClause CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the reads yield Drop, Scope and
                // DropBehavior in the order WriteChildren wrote them.
                return new SqlDropColumnScopeClause((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlDropBehavior)ctx.Read(), 0);
            }  
        }

        #endregion
        
        #region Builder 
        
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<SqlDropColumnScopeClause>
        {

            /// <summary>
            /// The only builder member. The keywords have no builder state.
            /// </summary>
            private Builder.Member<SqlDropBehavior> dropBehavior;

            public Builder(SqlDropColumnScopeClause origin=null)
                : base(origin)
            {
                if(origin != null)
                {
                    // Seeds the member from the origin, so an unmodified builder reproduces the
                    // origin's behavior.
                    dropBehavior.Value = origin.DropBehavior;

                }
            }

            public override int TypeId { get { return SqlConstants.DropColumnScopeClause; } }
            public SqlDropBehavior DropBehavior 
            { 
                get { return dropBehavior.Value; } 
                // The setter rejects null; a missing value is reported only at build time.
                set { dropBehavior.SetValue(value ?? throw new System.ArgumentNullException("value", "DropBehavior value can't be null."), this); } 
            }

            public TBuilder GetDropBehaviorBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlDropBehavior where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the member by reference so the base builder can update this field in
                // place.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlDropBehavior,TNode,TBuilder>(factory, ref dropBehavior);
            }
            
            public void SetDropBehaviorBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode: SqlDropBehavior
            {
                dropBehavior.SetBuilder((Zenletia.Common.AST.IAstBuilder<SqlDropBehavior>)(builder), this);
            }

            public MemberProxy<SqlDropBehavior> GetDropBehaviorSlot() 
            {
                // The ref-returning lambda lets the proxy work on this builder's field rather than
                // on a snapshot of it.
                return CreateMemberProxy<SqlDropColumnScopeClause.Builder, SqlDropBehavior>(this, (builder) => ref builder.dropBehavior);
            }           

            protected override SqlDropColumnScopeClause BuildImpl() 
            { 
                if(Origin != null)
                {
                    // The current member value goes to Origin.Copy. If GetValue yields null, Copy
                    // falls back to the origin's DropBehavior, and the origin's Drop and Scope
                    // keywords are kept in every case.
                    return Origin.Copy(dropBehavior.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, only the behavior and Comments are passed and no keywords
                    // come from the builder. Any ArgumentNullException is rethrown through
                    // GetMissingMemberException.
                    return SqlEmit.Instance.DropColumnScopeClause(dropBehavior.GetValue(), Comments);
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
