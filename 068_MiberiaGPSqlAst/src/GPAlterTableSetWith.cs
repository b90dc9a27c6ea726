/*
 * Represents the Greenplum ALTER TABLE ... SET WITH action as an immutable AST node: a required
 * Set keyword plus two optional members, a PostgreSQL-style WITH clause and a GPDistributed
 * clause. The construction paths follow the same pattern as the SET ENCODING node. The internal
 * constructors null-check only Set. The filler-argument constructor skips the check and is used
 * when deserializing. The error constructors assign no members. Slots 0 to 2 and the Serializer
 * both follow the order Set, WithClause, Distributed. Copy and Replace rebuild through GPEmit. The
 * Builder keeps one member per optional part, and each can be set by value or through a child
 * builder.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using System;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Pg.Sql.Ast;

namespace Miberia.GP.Sql.Ast
{
    /// <summary>
    /// <h4>GreenplumSyntax</h4>
    ///
    /// <pre><code>ALTER TABLE [ ONLY ] <em>name</em> [ * ]
    ///     SET WITH ( REORGANIZE={ <tt>true</tt> | <tt>false</em> } ) [ DISTRIBUTED BY ({ <em>column_name</em> } [<tt>opclass</tt>] [, ... ] )
    ///                | DISTRIBUTED RANDOMLY</code></pre>
    /// </summary>
    /// <AUTOGENERATEIGNORE/>
    public class GPAlterTableSetWith : SqlAlterTableAction, IGPAst
    {
         /// <summary>
         /// Only Set is validated. The two Option arguments pass through unchecked, because an
         /// absent clause is a valid state.
         /// </summary>
         [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal GPAlterTableSetWith(
            SqlKeyword @set, 
            Option<Miberia.Pg.Sql.Ast.PgWithClause> withClause, 
            Option<GPDistributed> distributed)
            : this(MemberValidation(@set) ? @set : null, 
            withClause, 
            distributed, 
            0)
        { }

         [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword @set)
        {
            // With a single member checked, the name is either "Set" or null.
            var argName = 
                @set == null ? "Set" :               
                null;
            if (argName != null)
                throw new ArgumentNullException(argName, "GPAlterTableSetWith must not contain null members.");
            // Returning true lets the call sit in the ternary of a constructor initializer.
            // Because the method throws, the null branch of the ternary is never reached.
            return true;
        }
         /// <summary>
         /// Assigns members with no validation. __filler only separates this signature from the
         /// internal three-argument constructor. Serializer.CreateObject relies on it, so a stream
         /// entry with a null Set is not rejected here.
         /// </summary>
         [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected GPAlterTableSetWith(
            SqlKeyword @set, 
            Option<Miberia.Pg.Sql.Ast.PgWithClause> withClause, 
            Option<GPDistributed> distributed, 
            Int32 __filler)
            : base(0)
        {                                    
                        
            
            // Only reads the static field. The static constructor has already run, so
            // GPLanguageServices.InitToken has been read before this body executes.
            _ = InitToken;
            this.Set = @set;            
            this.WithClause = withClause;            
            this.Distributed = distributed;            
        }
        
         /// <summary>
         /// Same Set check as the other internal constructor, but the node keeps its source
         /// location.
         /// </summary>
         [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal GPAlterTableSetWith(SqlKeyword @set, Option<Miberia.Pg.Sql.Ast.PgWithClause> withClause, Option<GPDistributed> distributed, ref LocationInfo locationInfo)
            : this(ref locationInfo,  MemberValidation(@set) ? @set : null, 
            withClause, 
            distributed) {}

         /// <summary>
         /// A node with members is not an error, so the base error flag is false.
         /// </summary>
         [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected GPAlterTableSetWith(
            ref LocationInfo locationInfo, 
            SqlKeyword @set, 
            Option<Miberia.Pg.Sql.Ast.PgWithClause> withClause, 
            Option<GPDistributed> distributed)
            : base(ref locationInfo, false)
        {                                    
                        
            
            _ = InitToken;
            this.Set = @set;            
            this.WithClause = withClause;            
            this.Distributed = distributed;            
        }
        
         /// <summary>
         /// The caller chooses the error flag. No member is assigned, so Set stays null and both
         /// Options keep their default values.
         /// </summary>
         [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected GPAlterTableSetWith(ref LocationInfo locationInfo, Boolean isError)
            : base(ref locationInfo, isError)
        {
            
            _ = InitToken;
        }

         /// <summary>
         /// Builds an error node from raw atoms, used by NodeFactory.
         /// </summary>
         [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal GPAlterTableSetWith(Sequence<PlainAtom> text)
            : base(text)
        {
            
            _ = InitToken;
        }

         /// <summary>
         /// Builds an error node at a location, with the error flag true and no members assigned.
         /// </summary>
         [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal GPAlterTableSetWith(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            
            _ = InitToken;
        }

         [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected GPAlterTableSetWith(PlainAtom node)
            : base(node) 
        { 
            
            _ = InitToken;
        }

         [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Int32 AstType { get { return GPConstants.AlterTableSetWith; } }

        public const String NodeName = "AlterTableSetWith";

         [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {            
            // Index 0 is Set, 1 is WithClause and 2 is Distributed. Any other index throws, and
            // SlotCount must stay 3. Both optional members fill the slot through their Option,
            // which also covers the case where they are absent.
            switch (index)
            {
                case 0: return slot.Fill(Set);
                
                case 1: return WithClause.Fill(ref slot);
                
                case 2: return Distributed.Fill(ref slot);
                
                default: throw new ArgumentException("Index out of bounds");
            }
        }

         [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Int32 SlotCount { get { return 3; } }
        

        /// <summary>
        /// Turns error shapes into error nodes, and creates a Builder seeded from an existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<GPAlterTableSetWith, Builder>
        {
            protected override GPAlterTableSetWith CreateErrorNode(ref LocationInfo location)
            {
                return new GPAlterTableSetWith(ref location);
            }

            protected override GPAlterTableSetWith CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new GPAlterTableSetWith(text);
            }

            public override Builder CreateBuilder(GPAlterTableSetWith node) { return new Builder(node); }
        }

        private static NodeFactory factory;

         [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<GPAlterTableSetWith, Builder> Factory
        { 
            // Created on first access and then cached in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Found through MEF as an ISerializerDelegate. Key links stream entries to this type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<GPAlterTableSetWith>
        {
            public override Int64 Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must match the read order in CreateObject. Each Option serializes
            /// itself, including the case where it is absent.
            /// </summary>
            protected override void WriteChildren(GPAlterTableSetWith node, SerializerContext ctx)
            {
                ctx.Write(node.Set);                
                node.WithClause.Serialize(ctx);                
                node.Distributed.Serialize(ctx);                
            }

            protected override GPAlterTableSetWith CreateObject(SerializerContext ctx)
            {
                return new GPAlterTableSetWith(
                (SqlKeyword)ctx.Read(),                
                Option<Miberia.Pg.Sql.Ast.PgWithClause>.Read(ctx),                
                Option<GPDistributed>.Read(ctx),                
                0);
            }
        }

        /// <summary>
        /// Each optional argument is a nullable Option. null keeps the node's current member, while
        /// any supplied Option, even an empty one, replaces it. Example: Copy(distributed: empty
        /// Option) keeps the WITH clause and drops the DISTRIBUTED part. Set is always reused. The
        /// copy is registered through TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public GPAlterTableSetWith Copy(
            Option<Miberia.Pg.Sql.Ast.PgWithClause>? withClause = default,
            Option<GPDistributed>? distributed = default,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = GPEmit.Instance.CreateAlterTableSetWith(
                Set,
                withClause ?? WithClause, distributed ?? Distributed);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to every member in slot order and emits a new node.
            return GPEmit.Instance.CreateAlterTableSetWith(
                ctx.Apply(Set),
                ctx.Apply(WithClause),
                ctx.Apply(Distributed));
        }

        /// <summary>
        /// Returned by Serializer.Key to mark this node type's entries in a stream.
        /// </summary>
        private const Int64 uniqueKey = 639276723827840831L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<GPAlterTableSetWith>
        {            
            /// <summary>
            /// Given an origin, only the parts the origin has are copied into the builder members.
            /// A part the origin lacks stays unset.
            /// </summary>
            public Builder(GPAlterTableSetWith origin = null)
                :base(origin)
            {
                if (origin != null )
                {                    
                    if (origin.WithClause.HasValue)
                    {                        
                        withClause.Value = origin.WithClause.Value;
                    }                    
                    if (origin.Distributed.HasValue)
                    {                        
                        distributed.Value = origin.Distributed.Value;
                    }                                        
                }                
            }
            public override int TypeId { get { return GPConstants.AlterTableSetWith; } }
            
            /// <summary>
            /// The getter returns the stored value, not the output of a pending child builder. The
            /// setter accepts null, unlike the encoding setter of the SET ENCODING builder.
            /// </summary>
            public PgWithClause WithClause
            {
                get
                {
                    return withClause.Value;
                }

                set
                {
                    withClause.SetValue(value, this);
                }
            }            
            
            /// <summary>
            /// Gets or creates a child builder held in the withClause member. BuildImpl builds it
            /// in place of the stored value.
            /// </summary>
            public TBuilder GetWithClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PgWithClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref withClause);
            }            

            public Miberia.Pg.Sql.Ast.PgWithClause.Builder GetWithClauseBuilder()
            {
                return GetWithClauseBuilder(Miberia.Pg.Sql.Ast.PgWithClause.Factory);
            }
            
            public void SetWithClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PgWithClause
            {
                withClause.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy accesses the withClause field by ref, so it edits this builder's own
            /// member.
            /// </summary>
            public MemberProxy<PgWithClause> GetWithClauseSlot()
            {
                return CreateMemberProxy(this, b => ref b.withClause);
            }
            
            /// <summary>
            /// Works like WithClause, for the DISTRIBUTED part.
            /// </summary>
            public GPDistributed Distributed
            {
                get
                {
                    return distributed.Value;
                }

                set
                {
                    distributed.SetValue(value, this);
                }
            }            
            
            /// <summary>
            /// Gets or creates a child builder for the DISTRIBUTED part, held in the distributed
            /// member.
            /// </summary>
            public TBuilder GetDistributedBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : GPDistributed
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref distributed);
            }                        
            
            public void SetDistributedBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : GPDistributed
            {
                distributed.SetBuilder(builder, this);
            }

            /// <summary>
            /// The ref-based proxy edits this builder's distributed member directly.
            /// </summary>
            public MemberProxy<GPDistributed> GetDistributedSlot()
            {
                return CreateMemberProxy(this, b => ref b.distributed);
            }

            protected override GPAlterTableSetWith BuildImpl()
            {
                // With an origin, both parts are wrapped with Option.New and passed as non-null
                // nullable Options. On this path Copy never falls back to the origin's members,
                // and the builder's contents replace them. A child builder's result takes priority
                // over a stored value.
                if (Origin != null)
                {
                    return Origin.Copy(
                        Option.New<PgWithClause>(withClause.Builder?.Build() ?? withClause.Value),                
                        Option.New<GPDistributed>(distributed.Builder?.Build() ?? distributed.Value),                
                        CopyTrackerToken);
                }
                else
                {
                    // Without an origin, the values are passed unwrapped to GPEmit along with the
                    // builder's comments. Set is not passed, because the builder holds none. An
                    // ArgumentNullException from emission becomes the builder's missing-member
                    // exception.
                    try
                    {
                        return GPEmit.Instance.AlterTableSetWith(
                            withClause.Builder?.Build() ?? withClause.Value,                
                            distributed.Builder?.Build() ?? distributed.Value,                
                            Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }

            private Member<Miberia.Pg.Sql.Ast.PgWithClause> withClause;            
            private Member<GPDistributed> distributed;
        }        

        /// <summary>
        /// Set is required, while either clause may be absent through its Option.
        /// </summary>
        public readonly SqlKeyword Set;        
        public readonly Option<Miberia.Pg.Sql.Ast.PgWithClause> WithClause;        
        public readonly Option<GPDistributed> Distributed;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return GPLanguageServices.Instance; } }

         static readonly Zenletia.Common.Nil InitToken;         
static GPAlterTableSetWith()
{ 
  InitToken = GPLanguageServices.InitToken;
}
    }
}
