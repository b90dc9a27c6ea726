/*
 * Holds one parsed match clause body as an immutable syntax node with seven children in a fixed
 * order: opening punctuator, optional window partition, order-by, define-event, pattern, match
 * rule and closing punctuator. The public-facing constructors reject null for the six required
 * children, while other constructors build error nodes from a location or raw text and leave the
 * children unset. GetSlot and SlotCount expose the children by index, and the nested Serializer
 * writes them and reads them back in that same order, so all three orderings must stay aligned.
 * Copy and Replace never mutate a node; they emit a new one through
 * VtEmit.Instance.CreateMatchClauseBody. The nested Builder keeps either a value or a child
 * builder for each editable member, and its BuildImpl copies from an origin node when there is one
 * or emits a fresh node otherwise.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Vt.Sql.Ast
{
    /// <summary>
    /// Every child is a readonly field, so a node never changes after construction, and edits go
    /// through Copy, Replace or Builder.
    /// </summary>
    public class VtMatchClauseBody : VtCompound
    {
        
        
        /// <summary>
        /// Required opening punctuator. Neither Copy nor Builder can change it: Copy reuses this
        /// value and only Replace can substitute it.
        /// </summary>
        public readonly global::Miberia.AnsiSql.AST.SqlPunctuator Lpar;
        
        
        /// <summary>
        /// The only optional child. MemberValidation does not check it, and an absent partition is
        /// represented by the Option rather than by null.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlWindowPartitionClause> Partition;
        
        
        /// <summary>
        /// Required. MemberValidation reports "OrderBy" when it is null.
        /// </summary>
        public readonly global::Miberia.AnsiSql.AST.SqlOrderBy OrderBy;
        
        
        /// <summary>
        /// Required. It is checked after OrderBy and before Pattern.
        /// </summary>
        public readonly Miberia.Vt.Sql.Ast.VtDefineEvent DefineEvent;
        
        
        /// <summary>
        /// Required. It is slot 4 and the fifth value written by the serializer.
        /// </summary>
        public readonly Miberia.Vt.Sql.Ast.VtPatternClause Pattern;
        
        
        /// <summary>
        /// Required. It is checked after Pattern.
        /// </summary>
        public readonly Miberia.Vt.Sql.Ast.VtMatchRule MatchRule;

        /// <summary>
        /// Required closing punctuator. Like Lpar, it is carried over unchanged by Copy and by the
        /// Builder's origin path.
        /// </summary>
        public readonly global::Miberia.AnsiSql.AST.SqlPunctuator Rpar;
        
        /// <summary>
        /// Node name as a compile-time constant.
        /// </summary>
        public const string NodeName = "MatchClauseBody";
        
        /// <summary>
        /// Created on the first read of the Factory property and cached here for later reads.
        /// </summary>
        private static VtMatchClauseBody.NodeFactory factory;

        /// <summary>
        /// Returned as the Serializer's Key. If this value changes, the key no longer matches data
        /// that was serialized with the old one.
        /// </summary>
        private const long uniqueKey = 639276723730747028L;

        /// <summary>
        /// Runs MemberValidation inside the constructor-initializer argument so the null check
        /// happens before any field is assigned. The conditional never yields null, because
        /// MemberValidation either returns true or throws. The trailing 0 selects the unvalidated
        /// overload that takes the int parameter.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal VtMatchClauseBody(global::Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlWindowPartitionClause> partition, global::Miberia.AnsiSql.AST.SqlOrderBy orderBy, Miberia.Vt.Sql.Ast.VtDefineEvent defineEvent, Miberia.Vt.Sql.Ast.VtPatternClause pattern, Miberia.Vt.Sql.Ast.VtMatchRule matchRule, global::Miberia.AnsiSql.AST.SqlPunctuator rpar) : 
                this(MemberValidation(lpar, orderBy, defineEvent, pattern, matchRule, rpar) ? lpar : null, partition, orderBy, defineEvent, pattern, matchRule, rpar, 0)
        {
        }
        
        /// <summary>
        /// Only the first null argument is reported, in declaration order: if both orderBy and
        /// pattern are null, the exception names "OrderBy". Partition is not a parameter because it
        /// is optional.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Miberia.AnsiSql.AST.SqlOrderBy orderBy, Miberia.Vt.Sql.Ast.VtDefineEvent defineEvent, Miberia.Vt.Sql.Ast.VtPatternClause pattern, Miberia.Vt.Sql.Ast.VtMatchRule matchRule, global::Miberia.AnsiSql.AST.SqlPunctuator rpar)
        {
            // The nested conditional evaluates to null only when all six references are non-null.
            string argumentName = (lpar == null ? "Lpar" : (orderBy == null ? "OrderBy" : (defineEvent == null ? "DefineEvent" : (pattern == null ? "Pattern" : (matchRule == null ? "MatchRule" : (rpar == null ? "Rpar" : null))))));
            if ((argumentName != null))
            {
                throw new System.ArgumentNullException(argumentName, "VtMatchClauseBody must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns the fields without any null check. Both the validating internal constructor and
        /// Serializer.CreateObject reach this overload. The unused int parameter exists only to
        /// give it a distinct signature.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected VtMatchClauseBody(global::Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlWindowPartitionClause> partition, global::Miberia.AnsiSql.AST.SqlOrderBy orderBy, Miberia.Vt.Sql.Ast.VtDefineEvent defineEvent, Miberia.Vt.Sql.Ast.VtPatternClause pattern, Miberia.Vt.Sql.Ast.VtMatchRule matchRule, global::Miberia.AnsiSql.AST.SqlPunctuator rpar, int __filler) : 
                base(0)
        {
            // Assignments follow slot order; no field depends on another.
            this.Lpar = lpar;
            this.Partition = partition;
            this.OrderBy = orderBy;
            this.DefineEvent = defineEvent;
            this.Pattern = pattern;
            this.MatchRule = matchRule;
            this.Rpar = rpar;
        }
        
        /// <summary>
        /// Same validation as the other internal constructor, but it keeps source location. Moving
        /// locationInfo to the front of the chained call selects the protected location-aware
        /// overload.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal VtMatchClauseBody(global::Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlWindowPartitionClause> partition, global::Miberia.AnsiSql.AST.SqlOrderBy orderBy, Miberia.Vt.Sql.Ast.VtDefineEvent defineEvent, Miberia.Vt.Sql.Ast.VtPatternClause pattern, Miberia.Vt.Sql.Ast.VtMatchRule matchRule, global::Miberia.AnsiSql.AST.SqlPunctuator rpar, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(lpar, orderBy, defineEvent, pattern, matchRule, rpar) ? lpar : null, partition, orderBy, defineEvent, pattern, matchRule, rpar)
        {
        }

        /// <summary>
        /// Passes false as the error flag to the base, the same position where the error-node
        /// constructor passes isError, so nodes built here are not error nodes.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected VtMatchClauseBody(ref Zenletia.Common.AST.LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlWindowPartitionClause> partition, global::Miberia.AnsiSql.AST.SqlOrderBy orderBy, Miberia.Vt.Sql.Ast.VtDefineEvent defineEvent, Miberia.Vt.Sql.Ast.VtPatternClause pattern, Miberia.Vt.Sql.Ast.VtMatchRule matchRule, global::Miberia.AnsiSql.AST.SqlPunctuator rpar) : 
                base(ref locationInfo, false)
        {
            this.Lpar = lpar;
            this.Partition = partition;
            this.OrderBy = orderBy;
            this.DefineEvent = defineEvent;
            this.Pattern = pattern;
            this.MatchRule = matchRule;
            this.Rpar = rpar;
        }
        
        /// <summary>
        /// Produces a node with all child fields left at their defaults and the caller's error
        /// flag.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected VtMatchClauseBody(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode(text). All child fields stay null, and Partition
        /// stays the default Option.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal VtMatchClauseBody(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
                base(text)
        {
        }
        
        /// <summary>
        /// Used by NodeFactory.CreateErrorNode(location). It passes true as the error flag and sets
        /// no children.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal VtMatchClauseBody(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        /// <summary>
        /// Wraps a single atom through the base constructor and sets no children.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected VtMatchClauseBody(Zenletia.Common.AST.PlainAtom node) : 
                base(node)
        {
        }

        /// <summary>
        /// Returns the same constant as Builder.TypeId, which ties a builder to the node type it
        /// produces.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int AstType
        {
            get
            {
                return VtConstants.MatchClauseBody;
            }
        }

        /// <summary>
        /// Maps indexes 0 to 6 to the children in declaration order. Partition fills the slot
        /// through its Option, so an absent partition is handled there. The result is whatever Fill
        /// returns.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Lpar);
                case 1:
                    return this.Partition.Fill(ref slot);
                case 2:
                    return slot.Fill(this.OrderBy);
                case 3:
                    return slot.Fill(this.DefineEvent);
                case 4:
                    return slot.Fill(this.Pattern);
                case 5:
                    return slot.Fill(this.MatchRule);
                case 6:
                    return slot.Fill(this.Rpar);
                // Any index outside 0 to 6 throws, including negative ones.
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot. Adding a child means changing both, plus the
        /// serializer.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int SlotCount
        {
            get
            {
                return 7;
            }
        }

        /// <summary>
        /// Lazily creates the NodeFactory on first access and returns the cached instance after
        /// that.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public static Zenletia.Common.AST.Factory<Miberia.Vt.Sql.Ast.VtMatchClauseBody, Miberia.Vt.Sql.Ast.VtMatchClauseBody.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new VtMatchClauseBody.NodeFactory());
            }
        }
        
        /// <summary>
        /// A null argument means "keep the current child". Partition is a Nullable Option, so
        /// passing an Option without a value removes the partition, while passing null keeps it.
        /// For example, Copy(pattern: p) gives a node equal to this one except that Pattern is p.
        /// Lpar and Rpar cannot be changed here.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public Miberia.Vt.Sql.Ast.VtMatchClauseBody Copy(System.Nullable<Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlWindowPartitionClause>> partition = null, global::Miberia.AnsiSql.AST.SqlOrderBy orderBy = null, Miberia.Vt.Sql.Ast.VtDefineEvent defineEvent = null, Miberia.Vt.Sql.Ast.VtPatternClause pattern = null, Miberia.Vt.Sql.Ast.VtMatchRule matchRule = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Goes through the emitter rather than a constructor, so whatever the emitter does for
            // new nodes also applies to copies.
            Miberia.Vt.Sql.Ast.VtMatchClauseBody result = Miberia.Vt.Sql.Ast.VtEmit.Instance.CreateMatchClauseBody(this.Lpar, (partition == null ? this.Partition : partition.Value), (orderBy == null ? this.OrderBy : orderBy), (defineEvent == null ? this.DefineEvent : defineEvent), (pattern == null ? this.Pattern : pattern), (matchRule == null ? this.MatchRule : matchRule), this.Rpar);
            // Records the new node as a copy of this one, using the caller's tracker token source
            // (null by default).
            base.TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        /// <summary>
        /// Passes every child, including both punctuators, through the context in slot order, then
        /// emits a new node from the results.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return Miberia.Vt.Sql.Ast.VtEmit.Instance.CreateMatchClauseBody(ctx.Apply(this.Lpar), ctx.Apply(this.Partition), ctx.Apply(this.OrderBy), ctx.Apply(this.DefineEvent), ctx.Apply(this.Pattern), ctx.Apply(this.MatchRule), ctx.Apply(this.Rpar));
        }

        /// <summary>
        /// Supplies the base factory with the two error-node forms and with builders seeded from an
        /// existing node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private class NodeFactory : Zenletia.Common.AST.Factory<Miberia.Vt.Sql.Ast.VtMatchClauseBody, VtMatchClauseBody.Builder>
        {
            
            /// <summary>
            /// Builds an error node from a location via the protected constructor that sets the
            /// error flag to true.
            /// </summary>
            protected override VtMatchClauseBody CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new VtMatchClauseBody(ref location);
            }
            
            /// <summary>
            /// Builds an error node from raw text.
            /// </summary>
            protected override VtMatchClauseBody CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new VtMatchClauseBody(text);
            }

            /// <summary>
            /// The returned builder copies the node's editable children in its constructor.
            /// </summary>
            public override VtMatchClauseBody.Builder CreateBuilder(VtMatchClauseBody node)
            {
                return new VtMatchClauseBody.Builder(node);
            }
        }
        
        /// <summary>
        /// The Export attribute registers this class as an ISerializerDelegate so composition can
        /// discover it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        [global::System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Miberia.Vt.Sql.Ast.VtMatchClauseBody>
        {

            /// <summary>
            /// Identifies this node type in serialized data.
            /// </summary>
            public override long Key
            {
                get
                {
                    return VtMatchClauseBody.uniqueKey;
                }
            }

            /// <summary>
            /// Write order must match the read order in CreateObject exactly. Partition writes
            /// itself through the Option so its presence is encoded.
            /// </summary>
            protected override void WriteChildren(Miberia.Vt.Sql.Ast.VtMatchClauseBody node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                node.Partition.Serialize(ctx);
                ctx.Write(node.OrderBy);
                ctx.Write(node.DefineEvent);
                ctx.Write(node.Pattern);
                ctx.Write(node.MatchRule);
                ctx.Write(node.Rpar);
            }

            /// <summary>
            /// Reads the children back in write order and uses the unvalidated constructor, so a
            /// stream with null children produces a node without raising ArgumentNullException. A
            /// value of the wrong type makes its cast throw.
            /// </summary>
            protected override Miberia.Vt.Sql.Ast.VtMatchClauseBody CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new VtMatchClauseBody(((global::Miberia.AnsiSql.AST.SqlPunctuator)(ctx.Read())), Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlWindowPartitionClause>.Read(ctx), ((global::Miberia.AnsiSql.AST.SqlOrderBy)(ctx.Read())), ((Miberia.Vt.Sql.Ast.VtDefineEvent)(ctx.Read())), ((Miberia.Vt.Sql.Ast.VtPatternClause)(ctx.Read())), ((Miberia.Vt.Sql.Ast.VtMatchRule)(ctx.Read())), ((global::Miberia.AnsiSql.AST.SqlPunctuator)(ctx.Read())), 0);
            }
        }
        
        /// <summary>
        /// Mutable staging area for a VtMatchClauseBody. Each editable child is held either as a
        /// value or as a child builder, and the builder wins when BuildImpl runs.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<Miberia.Vt.Sql.Ast.VtMatchClauseBody>
        {
            /// <summary>
            /// Seeds the members from origin. Partition is copied only when present, so the member
            /// stays empty otherwise. Lpar and Rpar are not stored, because the origin path of
            /// BuildImpl takes them from origin through Copy.
            /// </summary>
            public Builder(Miberia.Vt.Sql.Ast.VtMatchClauseBody origin = null) : 
                    base(origin)
            {
                if ((origin != null))
                {
                    if (origin.Partition.HasValue)
                    {
                        this.partition.Value = origin.Partition.Value;
                    }
                    this.orderBy.Value = origin.OrderBy;
                    this.defineEvent.Value = origin.DefineEvent;
                    this.pattern.Value = origin.Pattern;
                    this.matchRule.Value = origin.MatchRule;
                }
            }
            
            /// <summary>
            /// Matches the node's AstType.
            /// </summary>
            public override int TypeId
            {
                get
                {
                    return VtConstants.MatchClauseBody;
                }
            }
            
            /// <summary>
            /// Unlike the other members, this one accepts null through its property setter.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlWindowPartitionClause> partition;
            
            /// <summary>
            /// The setter does not check for null, which matches the optional Partition on the
            /// node.
            /// </summary>
            public global::Miberia.AnsiSql.AST.SqlWindowPartitionClause Partition
            {
                get
                {
                    return this.partition.Value;
                }
                set
                {
                    this.partition.SetValue(value, this);
                }
            }
            
            /// <summary>
            /// Gets or creates a child builder for the partition through the base GetBuilder,
            /// working on this member by reference.
            /// </summary>
            public TBuilder GetPartitionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : global::Miberia.AnsiSql.AST.SqlWindowPartitionClause
                        where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.partition);
            }
            
            /// <summary>
            /// Convenience overload that uses the partition node type's own Factory.
            /// </summary>
            public Miberia.AnsiSql.AST.SqlWindowPartitionClause.Builder GetPartitionBuilder()
            {
                return this.GetPartitionBuilder(Miberia.AnsiSql.AST.SqlWindowPartitionClause.Factory);
            }
            
            /// <summary>
            /// Replaces the partition's stored builder. The cast widens the builder to the member's
            /// declared node type.
            /// </summary>
            public void SetPartitionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                    where TNode : global::Miberia.AnsiSql.AST.SqlWindowPartitionClause
            {
                this.partition.SetBuilder((Zenletia.Common.AST.IAstBuilder<global::Miberia.AnsiSql.AST.SqlWindowPartitionClause>)(builder), this);
            }
            
            /// <summary>
            /// The ref-returning lambda gives the proxy access to the field itself rather than to a
            /// copy of it.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlWindowPartitionClause> GetPartitionSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Miberia.Vt.Sql.Ast.VtMatchClauseBody.Builder, Miberia.AnsiSql.AST.SqlWindowPartitionClause>(this, (builder) => ref builder.partition);
            }
            
            /// <summary>
            /// Required member. Its setter rejects null.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlOrderBy> orderBy;
            
            public global::Miberia.AnsiSql.AST.SqlOrderBy OrderBy
            {
                get
                {
                    return this.orderBy.Value;
                }
                set
                {
                    // Throws before SetValue, so a rejected null leaves the member unchanged.
                    this.orderBy.SetValue((value ?? throw new System.ArgumentNullException("value", "OrderBy value can't be null.")), this);
                }
            }
            
            /// <summary>
            /// Same pattern as GetPartitionBuilder, for the order-by member.
            /// </summary>
            public TBuilder GetOrderByBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : global::Miberia.AnsiSql.AST.SqlOrderBy
                        where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.orderBy);
            }
            
            /// <summary>
            /// Uses the order-by node type's own Factory.
            /// </summary>
            public Miberia.AnsiSql.AST.SqlOrderBy.Builder GetOrderByBuilder()
            {
                return this.GetOrderByBuilder(Miberia.AnsiSql.AST.SqlOrderBy.Factory);
            }
            
            /// <summary>
            /// Casts the builder to the member's declared type before storing it.
            /// </summary>
            public void SetOrderByBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                    where TNode : global::Miberia.AnsiSql.AST.SqlOrderBy
            {
                this.orderBy.SetBuilder((Zenletia.Common.AST.IAstBuilder<global::Miberia.AnsiSql.AST.SqlOrderBy>)(builder), this);
            }
            
            /// <summary>
            /// Proxy reaches the orderBy field by reference.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlOrderBy> GetOrderBySlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Miberia.Vt.Sql.Ast.VtMatchClauseBody.Builder, Miberia.AnsiSql.AST.SqlOrderBy>(this, (builder) => ref builder.orderBy);
            }
            
            /// <summary>
            /// Required member. Its setter rejects null.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.Vt.Sql.Ast.VtDefineEvent> defineEvent;
            
            public Miberia.Vt.Sql.Ast.VtDefineEvent DefineEvent
            {
                get
                {
                    return this.defineEvent.Value;
                }
                set
                {
                    // Throws before SetValue, so a rejected null leaves the member unchanged.
                    this.defineEvent.SetValue((value ?? throw new System.ArgumentNullException("value", "DefineEvent value can't be null.")), this);
                }
            }
            
            /// <summary>
            /// Gets or creates a child builder for the define-event member.
            /// </summary>
            public TBuilder GetDefineEventBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : Miberia.Vt.Sql.Ast.VtDefineEvent
                        where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.defineEvent);
            }
            
            /// <summary>
            /// Uses VtDefineEvent.Factory.
            /// </summary>
            public Miberia.Vt.Sql.Ast.VtDefineEvent.Builder GetDefineEventBuilder()
            {
                return this.GetDefineEventBuilder(Miberia.Vt.Sql.Ast.VtDefineEvent.Factory);
            }
            
            /// <summary>
            /// Stores a child builder for the define-event member after widening its type.
            /// </summary>
            public void SetDefineEventBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                    where TNode : Miberia.Vt.Sql.Ast.VtDefineEvent
            {
                this.defineEvent.SetBuilder((Zenletia.Common.AST.IAstBuilder<Miberia.Vt.Sql.Ast.VtDefineEvent>)(builder), this);
            }
            
            /// <summary>
            /// Proxy reaches the defineEvent field by reference.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<Miberia.Vt.Sql.Ast.VtDefineEvent> GetDefineEventSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Miberia.Vt.Sql.Ast.VtMatchClauseBody.Builder, Miberia.Vt.Sql.Ast.VtDefineEvent>(this, (builder) => ref builder.defineEvent);
            }
            
            /// <summary>
            /// Required member. BuildImpl reads it through GetValue rather than through its builder
            /// directly.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.Vt.Sql.Ast.VtPatternClause> pattern;

            public Miberia.Vt.Sql.Ast.VtPatternClause Pattern
            {
                get
                {
                    return this.pattern.Value;
                }
                set
                {
                    // Throws before SetValue, so a rejected null leaves the member unchanged.
                    this.pattern.SetValue((value ?? throw new System.ArgumentNullException("value", "Pattern value can't be null.")), this);
                }
            }
            
            /// <summary>
            /// Gets or creates a child builder for the pattern member.
            /// </summary>
            public TBuilder GetPatternBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : Miberia.Vt.Sql.Ast.VtPatternClause
                        where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.pattern);
            }
            
            /// <summary>
            /// Uses VtPatternClause.Factory.
            /// </summary>
            public Miberia.Vt.Sql.Ast.VtPatternClause.Builder GetPatternBuilder()
            {
                return this.GetPatternBuilder(Miberia.Vt.Sql.Ast.VtPatternClause.Factory);
            }
            
            /// <summary>
            /// Stores a child builder for the pattern member after widening its type.
            /// </summary>
            public void SetPatternBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                    where TNode : Miberia.Vt.Sql.Ast.VtPatternClause
            {
                this.pattern.SetBuilder((Zenletia.Common.AST.IAstBuilder<Miberia.Vt.Sql.Ast.VtPatternClause>)(builder), this);
            }
            
            /// <summary>
            /// Proxy reaches the pattern field by reference.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<Miberia.Vt.Sql.Ast.VtPatternClause> GetPatternSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Miberia.Vt.Sql.Ast.VtMatchClauseBody.Builder, Miberia.Vt.Sql.Ast.VtPatternClause>(this, (builder) => ref builder.pattern);
            }
            
            /// <summary>
            /// Required member, also read through GetValue in BuildImpl.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.Vt.Sql.Ast.VtMatchRule> matchRule;

            public Miberia.Vt.Sql.Ast.VtMatchRule MatchRule
            {
                get
                {
                    return this.matchRule.Value;
                }
                set
                {
                    // Throws before SetValue, so a rejected null leaves the member unchanged.
                    this.matchRule.SetValue((value ?? throw new System.ArgumentNullException("value", "MatchRule value can't be null.")), this);
                }
            }
            
            /// <summary>
            /// Gets or creates a child builder for the match-rule member.
            /// </summary>
            public TBuilder GetMatchRuleBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : Miberia.Vt.Sql.Ast.VtMatchRule
                        where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.matchRule);
            }
            
            /// <summary>
            /// Stores a child builder for the match-rule member after widening its type.
            /// </summary>
            public void SetMatchRuleBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                    where TNode : Miberia.Vt.Sql.Ast.VtMatchRule
            {
                this.matchRule.SetBuilder((Zenletia.Common.AST.IAstBuilder<Miberia.Vt.Sql.Ast.VtMatchRule>)(builder), this);
            }
            
            /// <summary>
            /// Proxy reaches the matchRule field by reference.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<Miberia.Vt.Sql.Ast.VtMatchRule> GetMatchRuleSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Miberia.Vt.Sql.Ast.VtMatchClauseBody.Builder, Miberia.Vt.Sql.Ast.VtMatchRule>(this, (builder) => ref builder.matchRule);
            }
            
            /// <summary>
            /// For partition, orderBy and defineEvent, a stored child builder is built and its
            /// result wins; the stored value is used only when there is no builder. Pattern and
            /// matchRule come from GetValue.
            /// </summary>
            protected override Miberia.Vt.Sql.Ast.VtMatchClauseBody BuildImpl()
            {
                // With an origin, the result is a Copy of it, so Lpar and Rpar come from origin.
                // The partition is always passed wrapped in Option.New, which means Copy uses it
                // instead of keeping origin's partition.
                if ((this.Origin != null))
                {
                    // CopyTrackerToken is passed on so the result is tracked as a copy of origin.
                    return this.Origin.Copy(Zenletia.Common.AST.Option.New(((Zenletia.Common.AST.IBuilder<global::Miberia.AnsiSql.AST.SqlWindowPartitionClause>)(this.partition.Builder))?.Build() ?? this.partition.Value),
                                ((Zenletia.Common.AST.IBuilder<global::Miberia.AnsiSql.AST.SqlOrderBy>)(this.orderBy.Builder))?.Build() ?? this.orderBy.Value, 
                                ((Zenletia.Common.AST.IBuilder<Miberia.Vt.Sql.Ast.VtDefineEvent>)(this.defineEvent.Builder))?.Build() ?? this.defineEvent.Value, 
                                this.pattern.GetValue(), 
                                this.matchRule.GetValue(), 
                                this.CopyTrackerToken);
                }
                else
                {
                    // Without an origin, the node is emitted fresh. The emitter takes pattern and
                    // matchRule first, then partition, orderBy and defineEvent, followed by the
                    // builder's Comments; this differs from the constructor order.
                    try
                    {
                        return Miberia.Vt.Sql.Ast.VtEmit.Instance.MatchClauseBody(
                                                                        this.pattern.GetValue(), 
                                                                        this.matchRule.GetValue(), 
                                                                        ((Zenletia.Common.AST.IBuilder<global::Miberia.AnsiSql.AST.SqlWindowPartitionClause>)(this.partition.Builder))?.Build() ?? this.partition.Value, 
                                                                        ((Zenletia.Common.AST.IBuilder<global::Miberia.AnsiSql.AST.SqlOrderBy>)(this.orderBy.Builder))?.Build() ?? this.orderBy.Value, 
                                                                        ((Zenletia.Common.AST.IBuilder<Miberia.Vt.Sql.Ast.VtDefineEvent>)(this.defineEvent.Builder))?.Build() ?? this.defineEvent.Value, 
                                                                        this.Comments);

                    }
                    catch (System.ArgumentNullException ex)
                    {
                        // An ArgumentNullException raised while building is rethrown as the base
                        // class's missing-member exception for this builder.
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
