/*
 * Represents a cost clause in the syntax tree: a node holding a cost keyword followed by a signed
 * numeric literal for the execution cost. Nodes come from validating constructors, from the
 * parser's error paths through the node factory, from the serializer, or from the Builder. Copy,
 * Replace and Builder all produce new nodes through the shared PgEmit instance rather than
 * changing an existing one. Slot access and serialization both visit the children in the same
 * fixed order, Cost then ExecutionCost, and readers rely on that order.
 */
namespace Miberia.Pg.Sql.Ast
{
    using System;
    using ExcludeFromCodeCoverage = System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute;
    
    /// <summary>
    /// The node can be used as a routine characteristic, a DDL option, and an option whose position
    /// among sibling options is significant.
    /// </summary>
    public class PgCostClause
    : Miberia.AnsiSql.AST.SqlCompound
    , Miberia.AnsiSql.AST.ISqlRoutineCharacteristic
    , Miberia.AnsiSql.AST.ISqlDdlOption
    , Miberia.AnsiSql.AST.ISqlOrderSensitiveOption
    {
        public readonly Miberia.AnsiSql.AST.SqlKeyword Cost;
        
        public readonly Miberia.AnsiSql.AST.SqlSignedNumericLiteral ExecutionCost;
        
        public const string NodeName = "CostClause";
        
        
        // This initialization token must be referenced to ensure correct order of construction in this assembly.
        private static readonly global::Zenletia.Common.Nil InitToken;
        
        private static NodeFactory factory = null;
        
        /// <summary>
        /// Identifies this node type in serialized data, so the Serializer's Key keeps existing
        /// serialized trees readable only while this value stays the same.
        /// </summary>
        private const long uniqueKey = 639276723731679678;
        
        /// <summary>
        /// The null check runs inside the chained constructor's argument list, so it throws before
        /// any base construction happens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCostClause(Miberia.AnsiSql.AST.SqlKeyword cost, Miberia.AnsiSql.AST.SqlSignedNumericLiteral executionCost)
                : this(PgCostClause.MemberValidation(cost, executionCost) ? cost : default(Miberia.AnsiSql.AST.SqlKeyword), executionCost, 0)
        {
        }
        /// <summary>
        /// Cost is checked first, so when both are null the exception names "Cost"; a true result
        /// only lets the conditional pass cost through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword cost, Miberia.AnsiSql.AST.SqlSignedNumericLiteral executionCost)
        {
            string badMember =
                cost == null ? "Cost" :
                executionCost == null ? "ExecutionCost" :
                null;
            if (badMember != null) {
                throw new ArgumentNullException(badMember, "PgCostClause must not contain null members.");
            }
            
            return true;
        }
        /// <summary>
        /// Skips null validation and passes no location. The Serializer uses this constructor, so
        /// deserialized nodes are not null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCostClause(Miberia.AnsiSql.AST.SqlKeyword cost, Miberia.AnsiSql.AST.SqlSignedNumericLiteral executionCost, int __filler)
                : base(0)
        {
            // Referencing to prevent the static constructor from being purged.
            _ = InitToken;
            this.Cost = cost;
            this.ExecutionCost = executionCost;
        }
        
        /// <summary>
        /// Validates like the two-argument constructor and also records where the clause appears in
        /// the source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCostClause(Miberia.AnsiSql.AST.SqlKeyword cost, Miberia.AnsiSql.AST.SqlSignedNumericLiteral executionCost, ref global::Zenletia.Common.AST.LocationInfo locationInfo)
                : this(ref locationInfo, MemberValidation(cost, executionCost) ? cost : null, executionCost)
        {
        }
        /// <summary>
        /// Passes false to the base so the node is not marked as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCostClause(ref global::Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword cost, Miberia.AnsiSql.AST.SqlSignedNumericLiteral executionCost)
                : base(ref locationInfo, false)
        {
            // Referencing to prevent the static constructor from being purged.
            _ = InitToken;
            this.Cost = cost;
            this.ExecutionCost = executionCost;
        }
        [ExcludeFromCodeCoverage]
        protected PgCostClause(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
                : base(ref locationInfo, isError)
        {
            // Referencing to prevent the static constructor from being purged.
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected internal PgCostClause(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
                : base(text)
        {
            // Referencing to prevent the static constructor from being purged.
            _ = InitToken;
        }
        /// <summary>
        /// Builds an error node at a location with no children, which is what the factory produces
        /// for a failed parse at that position.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgCostClause(ref global::Zenletia.Common.AST.LocationInfo locationInfo)
                : base(ref locationInfo, true)
        {
            // Referencing to prevent the static constructor from being purged.
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected PgCostClause(global::Zenletia.Common.AST.PlainAtom node)
                : base(node)
        {
            // Referencing to prevent the static constructor from being purged.
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return Miberia.Pg.Sql.Ast.PgConstants.CostClause;
            }
        }
        
        /// <summary>
        /// Index 0 is Cost and 1 is ExecutionCost, matching SlotCount of 2; any other index throws,
        /// so the two members must change together.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if ((index == 0)) {
                return slot.Fill(this.Cost);
            }
            if ((index == 1)) {
                return slot.Fill(this.ExecutionCost);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        
        /// <summary>
        /// The factory is created on first access and the same instance is returned afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static global::Zenletia.Common.AST.Factory<PgCostClause, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Supplies the error nodes and builders that the shared factory base class asks for.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : global::Zenletia.Common.AST.Factory<PgCostClause, Builder>
        {
            
            protected override PgCostClause CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
            {
                return new PgCostClause(ref location);
            }
            
            protected override PgCostClause CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            {
                return new PgCostClause(text);
            }
            
            public override Builder CreateBuilder(PgCostClause node)
            {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<PgCostClause>
        {
            
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// The write order must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(PgCostClause node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Cost);
                ctx.Write(node.ExecutionCost);
            }
            
            /// <summary>
            /// Reads Cost then ExecutionCost and casts each. It uses the unvalidated constructor,
            /// so null children read from the stream are kept as they are.
            /// </summary>
            protected override PgCostClause CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new PgCostClause((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlSignedNumericLiteral)ctx.Read(), 0);
            }
        }
        
        /// <summary>
        /// Each child is passed through the replacer context, and a new clause is emitted from the
        /// results, so the original node is left untouched.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return Miberia.Pg.Sql.Ast.PgEmit.Instance.CreateCostClause(ctx.Apply(this.Cost), ctx.Apply(this.ExecutionCost));
        }
        
        /// <summary>
        /// Only the execution cost can be swapped. Cost is always carried over, and a null argument
        /// keeps the current execution cost, so Copy() yields an equal new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCostClause Copy(
        Miberia.AnsiSql.AST.SqlSignedNumericLiteral executionCost = null
        , global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PgCostClause replacement = Miberia.Pg.Sql.Ast.PgEmit.Instance.CreateCostClause(this.Cost, executionCost ?? this.ExecutionCost);
            // Records the link between this node and its copy, using the optional token source.
            this.TrackCopy(replacement, trackerTokenSource);
            return replacement;
        }
        
        /// <summary>
        /// Exposes only the execution cost. The cost keyword is not a builder member, so a node
        /// built without an origin gets its keyword from PgEmit.CostClause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : global::Zenletia.Common.AST.CompoundBuilder<PgCostClause>
        {
            
            private global::Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlSignedNumericLiteral> executionCost;
            
            /// <summary>
            /// When editing an existing node, the member is seeded from it, so building without
            /// changes returns a copy with the same values.
            /// </summary>
            public Builder(PgCostClause origin = null)
                    : base(origin)
            {
                if ((origin != null)) {
                    this.executionCost.Value = origin.ExecutionCost;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return Miberia.Pg.Sql.Ast.PgConstants.CostClause;
                }
            }
            
            public Miberia.AnsiSql.AST.SqlSignedNumericLiteral ExecutionCost
            {
                get
                {
                    return this.executionCost.Value;
                }
                set
                {
                    // Null is rejected here so a missing value is caught at assignment rather than
                    // at build time.
                    this.executionCost.SetValue((value ?? throw new ArgumentNullException("value", "ExecutionCost value can't be null.")), this);
                }
            }
            
            /// <summary>
            /// Returns a child builder for the execution cost from the given factory, so the
            /// literal can be edited in place through that builder.
            /// </summary>
            public TBuilder GetExecutionCostBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : Miberia.AnsiSql.AST.SqlSignedNumericLiteral
                    where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder<Miberia.AnsiSql.AST.SqlSignedNumericLiteral, TNode, TBuilder>(factory, ref this.executionCost);
            }
            
            public void SetExecutionCostBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
                    where TNode : Miberia.AnsiSql.AST.SqlSignedNumericLiteral
            {
                this.executionCost.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The proxy reads and writes the executionCost member by reference, so changes through
            /// it affect this builder.
            /// </summary>
            public global::Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlSignedNumericLiteral> GetExecutionCostSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.executionCost);
            }
            
            protected override PgCostClause BuildImpl()
            {
                // With an origin, the node is copied, which keeps its Cost keyword and tracks the
                // copy using this builder's token.
                if ((base.Origin != null)) {
                    return this.Origin.Copy(this.executionCost.GetValue(), this.CopyTrackerToken);
                }
                else {
                    try {
                        // Without an origin, the clause is emitted fresh and the builder's
                        // comments are attached.
                        return Miberia.Pg.Sql.Ast.PgEmit.Instance.CostClause(this.executionCost.GetValue(), this.Comments);
                    }
                    catch (ArgumentNullException exception) {
                        throw this.GetMissingMemberException(exception);
                    }
                }
            }
        }
        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get
            {
                return PgLanguageServices.Instance;
            }
        }
        /// <summary>
        /// Copies the language services token, so loading this type first forces PgLanguageServices
        /// to initialize.
        /// </summary>
        static PgCostClause()
        {
            InitToken = PgLanguageServices.InitToken;
        }
        
        
    }
}
