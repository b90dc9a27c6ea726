/*
 * Represents a table constraint definition as an immutable syntax node with four child slots: an
 * optional time option expression plus the constraint name, table constraint and constraint
 * characteristics it inherits. Nodes come from the validating constructors, from Copy and Replace
 * (which go through TdEmit), from the mutable Builder, or from the Serializer. GetSlot,
 * WriteChildren and CreateObject all use the same order: name, time option, table constraint,
 * characteristics. A new member therefore has to be added to all three at the same position. The
 * static constructor ties this type's initialization to TdLanguageServices before any instance
 * exists.
 */
using System;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
namespace Miberia.T12Data.Sql.Ast
{
/// <summary>
/// Adds only TimeOptionExpression; the other three members come from SqlTableConstraintDefinition,
/// whose constructors receive and store them.
/// </summary>
public class TdTemporalTableConstraintDefinition : Miberia.AnsiSql.AST.SqlTableConstraintDefinition
    {
        /// <summary>
        /// Ordered directly after the inherited constraint name, which matches its index 1 in
        /// GetSlot. Being an Option it may be absent; only the two member-taking protected
        /// constructors assign it, so every error-node constructor leaves it at its default.
        /// </summary>
        [AfterAttribute("ConstraintNameDefinition")]
        public readonly global::Zenletia.Common.AST.Option<global::Miberia.T12Data.Sql.Ast.TdTimeOptionExpression> TimeOptionExpression;
        
        ///<summary>
        /// Fixed string of node TemporalTableConstraintDefinition
        ///</summary>
        public const string NodeName = "TemporalTableConstraintDefinition";
        
        /// <summary>
        /// Set once by the static constructor from TdLanguageServices.InitToken and read by every
        /// instance constructor through GC.KeepAlive.
        /// </summary>
        private static readonly global::Zenletia.Common.Nil InitToken;
        
        /// <summary>
        /// Rejects a null TableConstraint or ConstraintCharacteristics; the constraint name and
        /// time option are Option values and are not checked. It returns true so it can run inside
        /// a constructor initializer expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlTableConstraint tableConstraint, global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlConstraintCharacteristics> constraintCharacteristics)
        {
            // If both are null, only "TableConstraint" is reported, since the conditional stops at
            // the first match.
            var exception =  tableConstraint is null ? "TableConstraint":
    constraintCharacteristics is null ? "ConstraintCharacteristics":
            null;
            if(exception != null)
            throw new ArgumentNullException(exception, "TdTemporalTableConstraintDefinition must not contain null members.");
            
            // Reaching this point means both required members are present, so the ternaries in the
            // callers always take their true branch.
            return true;
        }
        
        /// <summary>
        /// The conditional forces MemberValidation to run inside the initializer, then always
        /// passes constraintNameDefinition through unchanged. The literal 0 selects the unvalidated
        /// protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdTemporalTableConstraintDefinition(Option<global::Miberia.AnsiSql.AST.SqlConstraintNameDefinition> constraintNameDefinition, Option<global::Miberia.T12Data.Sql.Ast.TdTimeOptionExpression> timeOptionExpression, global::Miberia.AnsiSql.AST.SqlTableConstraint tableConstraint, global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlConstraintCharacteristics> constraintCharacteristics) : this(MemberValidation(tableConstraint, constraintCharacteristics) ? constraintNameDefinition : default, timeOptionExpression, tableConstraint, constraintCharacteristics, 0) { }

        /// <summary>
        /// Same validation as the overload above, but it keeps the caller's source location by
        /// chaining to the ref LocationInfo constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdTemporalTableConstraintDefinition(Option<global::Miberia.AnsiSql.AST.SqlConstraintNameDefinition> constraintNameDefinition, Option<global::Miberia.T12Data.Sql.Ast.TdTimeOptionExpression> timeOptionExpression, global::Miberia.AnsiSql.AST.SqlTableConstraint tableConstraint, global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlConstraintCharacteristics> constraintCharacteristics, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(tableConstraint, constraintCharacteristics) ? constraintNameDefinition : default, timeOptionExpression, tableConstraint, constraintCharacteristics) { }

        /// <summary>
        /// Performs no null checks; the unused __filler only distinguishes this signature from the
        /// validating internal one. Serializer.CreateObject calls it directly, so deserialized
        /// nodes never pass through MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdTemporalTableConstraintDefinition(Option<global::Miberia.AnsiSql.AST.SqlConstraintNameDefinition> constraintNameDefinition, Option<global::Miberia.T12Data.Sql.Ast.TdTimeOptionExpression> timeOptionExpression, global::Miberia.AnsiSql.AST.SqlTableConstraint tableConstraint, global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlConstraintCharacteristics> constraintCharacteristics, int __filler)
            : base(constraintNameDefinition, tableConstraint, constraintCharacteristics, 0)
        {
            // GC.KeepAlive only marks InitToken as referenced. The explicit static constructor has
            // already run before any instance constructor, so this line adds no ordering of its
            // own.
            GC.KeepAlive(InitToken);
            // The base constructor has already stored the other three members; this assigns the
            // only field declared in this class.
            this.TimeOptionExpression = timeOptionExpression;
        }
        
        /// <summary>
        /// Location-carrying counterpart of the __filler constructor, likewise without null checks;
        /// the validating internal constructor that takes ref LocationInfo chains here after
        /// validating.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdTemporalTableConstraintDefinition(ref LocationInfo locationInfo, Option<global::Miberia.AnsiSql.AST.SqlConstraintNameDefinition> constraintNameDefinition, Option<global::Miberia.T12Data.Sql.Ast.TdTimeOptionExpression> timeOptionExpression, global::Miberia.AnsiSql.AST.SqlTableConstraint tableConstraint, global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlConstraintCharacteristics> constraintCharacteristics)
            : base(ref locationInfo, constraintNameDefinition, tableConstraint, constraintCharacteristics)
        {
            GC.KeepAlive(InitToken);
            this.TimeOptionExpression = timeOptionExpression;
        }
        
        /// <summary>
        /// Creates a node that passes isError to the base; no member declared here is assigned, so
        /// TimeOptionExpression keeps its default Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdTemporalTableConstraintDefinition(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            GC.KeepAlive(InitToken);
        }
        
        /// <summary>
        /// Error node built from a sequence of plain text atoms; NodeFactory.CreateErrorNode(text)
        /// calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdTemporalTableConstraintDefinition(global::Zenletia.Common.AST.Sequence<PlainAtom> text)
            : base(text)
        {
            GC.KeepAlive(InitToken);
        }
        
        /// <summary>
        /// Always passes isError as true; this is the form NodeFactory.CreateErrorNode(ref
        /// location) uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdTemporalTableConstraintDefinition(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            GC.KeepAlive(InitToken);
        }
        
        /// <summary>
        /// Wraps a single plain atom in the base; no member declared in this class is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdTemporalTableConstraintDefinition(PlainAtom node)
            : base(node)
        {
            GC.KeepAlive(InitToken);
        }
        
        /// <summary>
        /// Must equal Builder.TypeId, which returns the same TdConstants value, so a node and its
        /// builder report one type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return global::Miberia.T12Data.Sql.Ast.TdConstants.TemporalTableConstraintDefinition;
            }
        }
        
        /// <summary>
        /// Maps a child index to its member: 0 name, 1 time option, 2 table constraint, 3
        /// characteristics, which agrees with SlotCount of 4. For example, index 1 on a node with
        /// no time option delegates to the empty Option's Fill. Any index outside 0 to 3 throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return ConstraintNameDefinition.Fill(ref slot);
                case 1: return TimeOptionExpression.Fill(ref slot);
                // TableConstraint is a plain required reference, so the slot is filled directly
                // instead of through an Option or Sequence Fill.
                case 2: return slot.Fill(TableConstraint);
                case 3: return ConstraintCharacteristics.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 4; }
        }
        
        /// <summary>
        /// Cached on first read of Factory and not assigned anywhere else.
        /// </summary>
        private static NodeFactory factory;
        
        [ExcludeFromCodeCoverage]
        public static global::Zenletia.Common.AST.Factory<global::Miberia.T12Data.Sql.Ast.TdTemporalTableConstraintDefinition, global::Miberia.T12Data.Sql.Ast.TdTemporalTableConstraintDefinition.Builder> Factory
        {
            // The null-coalescing assignment creates a NodeFactory only when none is cached, and
            // returns the cached one afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        /// <summary>
        /// The nullable Option parameters separate "keep" from "set": null keeps the current value,
        /// while any explicit Option, even an empty one, replaces the member. The reference-typed
        /// parameters treat null as "keep", so Copy cannot remove TableConstraint or the
        /// characteristics.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public global::Miberia.T12Data.Sql.Ast.TdTemporalTableConstraintDefinition Copy(Option<global::Miberia.AnsiSql.AST.SqlConstraintNameDefinition>? constraintNameDefinition = null, Option<global::Miberia.T12Data.Sql.Ast.TdTimeOptionExpression>? timeOptionExpression = null, global::Miberia.AnsiSql.AST.SqlTableConstraint tableConstraint = null, global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlConstraintCharacteristics> constraintCharacteristics = null, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Each argument falls back to this node's own member when not supplied; the node
            // itself is created by TdEmit, not by a constructor in this class.
            var newNode = global::Miberia.T12Data.Sql.Ast.TdEmit.Instance.CreateTemporalTableConstraintDefinition(constraintNameDefinition.HasValue ? constraintNameDefinition.Value : ConstraintNameDefinition, timeOptionExpression.HasValue ? timeOptionExpression.Value : TimeOptionExpression, tableConstraint ?? TableConstraint, constraintCharacteristics ?? ConstraintCharacteristics);
            // Links the new node to this one through the optional tracker token source before it
            // is returned.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        /// <summary>
        /// Applies the replacer context to each child in slot order and rebuilds through TdEmit, so
        /// the result is a new node rather than a change to this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return global::Miberia.T12Data.Sql.Ast.TdEmit.Instance.CreateTemporalTableConstraintDefinition(ctx.Apply<global::Miberia.AnsiSql.AST.SqlConstraintNameDefinition>(ConstraintNameDefinition), ctx.Apply<global::Miberia.T12Data.Sql.Ast.TdTimeOptionExpression>(TimeOptionExpression), ctx.Apply<global::Miberia.AnsiSql.AST.SqlTableConstraint>(TableConstraint), ctx.Apply<global::Miberia.AnsiSql.AST.ISqlConstraintCharacteristics>(ConstraintCharacteristics));
        }
        
        /// <summary>
        /// Every node of this type reports the T12Data language services singleton.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override global::Zenletia.Common.AST.LanguageServices Services
        {
            get
            {
                return global::Miberia.T12Data.Sql.Ast.TdLanguageServices.Instance;
            }
        }
        
        /// <summary>
        /// Backs the public Factory property by supplying the two error-node forms and the Builder;
        /// each method only calls the matching constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : global::Zenletia.Common.AST.Factory<global::Miberia.T12Data.Sql.Ast.TdTemporalTableConstraintDefinition, global::Miberia.T12Data.Sql.Ast.TdTemporalTableConstraintDefinition.Builder>
        {
            protected override global::Miberia.T12Data.Sql.Ast.TdTemporalTableConstraintDefinition CreateErrorNode(ref LocationInfo location)
            {
                return new global::Miberia.T12Data.Sql.Ast.TdTemporalTableConstraintDefinition(ref location);
            }
            
            protected override global::Miberia.T12Data.Sql.Ast.TdTemporalTableConstraintDefinition CreateErrorNode(global::Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new global::Miberia.T12Data.Sql.Ast.TdTemporalTableConstraintDefinition(text);
            }
            
            public override global::Miberia.T12Data.Sql.Ast.TdTemporalTableConstraintDefinition.Builder CreateBuilder(global::Miberia.T12Data.Sql.Ast.TdTemporalTableConstraintDefinition node)
            {
                return new global::Miberia.T12Data.Sql.Ast.TdTemporalTableConstraintDefinition.Builder(node);
            }
        }
        
        /// <summary>
        /// Exported as an ISerializerDelegate for MEF composition. WriteChildren and CreateObject
        /// must keep the same child order, because CreateObject reads the values back by position.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<global::Miberia.T12Data.Sql.Ast.TdTemporalTableConstraintDefinition>
        {
            public override long Key
            {
                // Returns the class constant uniqueKey.
                get { return uniqueKey; }
            }
            
            protected override void WriteChildren(global::Miberia.T12Data.Sql.Ast.TdTemporalTableConstraintDefinition node, SerializerContext ctx)
            {
                node.ConstraintNameDefinition.Serialize(ctx);
                node.TimeOptionExpression.Serialize(ctx);
                // The required table constraint is written as a plain object; CreateObject reads
                // it back with ctx.Read() and a cast.
                ctx.Write<global::Miberia.AnsiSql.AST.SqlTableConstraint>(node.TableConstraint);
                node.ConstraintCharacteristics.Serialize(ctx);
            }
            
            protected override global::Miberia.T12Data.Sql.Ast.TdTemporalTableConstraintDefinition CreateObject(SerializerContext ctx)
            {
                // Builds through the __filler constructor, which skips MemberValidation.
                return new global::Miberia.T12Data.Sql.Ast.TdTemporalTableConstraintDefinition(Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlConstraintNameDefinition>.Read(ctx), Zenletia.Common.AST.Option<global::Miberia.T12Data.Sql.Ast.TdTimeOptionExpression>.Read(ctx), (global::Miberia.AnsiSql.AST.SqlTableConstraint)ctx.Read(), Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlConstraintCharacteristics>.Read(ctx), 0);
            }
        }
        
        /// <summary>
        /// Mutable counterpart used to edit a node: each member is held either as a value or as a
        /// nested builder, and BuildImpl combines them. Started from an origin it produces a copy
        /// of that origin; started empty it creates a fresh node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<global::Miberia.T12Data.Sql.Ast.TdTemporalTableConstraintDefinition>
        {
        /// <summary>
        /// Each Member field holds either a value or a nested builder for its child; the
        /// characteristics instead keep a plain sequence plus an optional sequence builder.
        /// </summary>
        private global::Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlConstraintNameDefinition> constraintNameDefinition;
            private global::Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.T12Data.Sql.Ast.TdTimeOptionExpression> timeOptionExpression;
            private global::Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlTableConstraint> tableConstraint;
            private global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlConstraintCharacteristics> constraintCharacteristics;
            private global::Zenletia.Common.AST.SequenceBuilder<global::Miberia.AnsiSql.AST.ISqlConstraintCharacteristics> constraintCharacteristicsBuilder;
            
            /// <summary>
            /// Seeds the fields from origin; optional members are copied only when present, so an
            /// absent one stays unset.
            /// </summary>
            public Builder(global::Miberia.T12Data.Sql.Ast.TdTemporalTableConstraintDefinition origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.ConstraintNameDefinition.HasValue) constraintNameDefinition.Value = origin.ConstraintNameDefinition.Value;
            if (origin.TimeOptionExpression.HasValue) timeOptionExpression.Value = origin.TimeOptionExpression.Value;
            // Required members are copied as they are, without passing through the TableConstraint
            // setter's null check.
            tableConstraint.Value = origin.TableConstraint;
            constraintCharacteristics = origin.ConstraintCharacteristics;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return global::Miberia.T12Data.Sql.Ast.TdConstants.TemporalTableConstraintDefinition;
                }
            }
            
            public global::Miberia.AnsiSql.AST.SqlConstraintNameDefinition ConstraintNameDefinition
            {
                get
                {
                    return constraintNameDefinition.Value;
                }
                
                set
                {
                    constraintNameDefinition.SetValue(value, this);
                }
            }
            
            /// <summary>
            /// Creates a nested builder for the constraint name with factory and stores it in the
            /// member field, so BuildImpl builds it later.
            /// </summary>
            public TBuilder GetConstraintNameDefinitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : global::Miberia.AnsiSql.AST.SqlConstraintNameDefinition
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<global::Miberia.AnsiSql.AST.SqlConstraintNameDefinition, TNode, TBuilder>(factory, ref constraintNameDefinition);
            }
            
            public void SetConstraintNameDefinitionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : global::Miberia.AnsiSql.AST.SqlConstraintNameDefinition
            {
                constraintNameDefinition.SetBuilder((IAstBuilder<global::Miberia.AnsiSql.AST.SqlConstraintNameDefinition>)builder, this);
            }
            
            public MemberProxy<global::Miberia.AnsiSql.AST.SqlConstraintNameDefinition> GetConstraintNameDefinitionSlot()
            {
                // The ref-returning lambda gives the proxy direct access to the field, so edits
                // through the proxy change this builder.
                return CreateMemberProxy(this, builder => ref builder.constraintNameDefinition);
            }
            
        public global::Miberia.T12Data.Sql.Ast.TdTimeOptionExpression TimeOptionExpression
            {
                get
                {
                    return timeOptionExpression.Value;
                }
                
                set
                {
                    timeOptionExpression.SetValue(value, this);
                }
            }
            
            public TBuilder GetTimeOptionExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : global::Miberia.T12Data.Sql.Ast.TdTimeOptionExpression
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<global::Miberia.T12Data.Sql.Ast.TdTimeOptionExpression, TNode, TBuilder>(factory, ref timeOptionExpression);
            }
            
            public void SetTimeOptionExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : global::Miberia.T12Data.Sql.Ast.TdTimeOptionExpression
            {
                timeOptionExpression.SetBuilder((IAstBuilder<global::Miberia.T12Data.Sql.Ast.TdTimeOptionExpression>)builder, this);
            }
            
            public MemberProxy<global::Miberia.T12Data.Sql.Ast.TdTimeOptionExpression> GetTimeOptionExpressionSlot()
            {
                return CreateMemberProxy(this, builder => ref builder.timeOptionExpression);
            }
            
        public global::Miberia.AnsiSql.AST.SqlTableConstraint TableConstraint
            {
                get
                {
                    return tableConstraint.Value;
                }
                
                set
                {
                    // Unlike the optional members' setters, this one rejects null with
                    // ArgumentNullException.
                    tableConstraint.SetValue(value ?? throw new ArgumentNullException("value", "TableConstraint value can't be null."), this);
                }
            }
            
            public TBuilder GetTableConstraintBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : global::Miberia.AnsiSql.AST.SqlTableConstraint
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<global::Miberia.AnsiSql.AST.SqlTableConstraint, TNode, TBuilder>(factory, ref tableConstraint);
            }
            
            public void SetTableConstraintBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : global::Miberia.AnsiSql.AST.SqlTableConstraint
            {
                tableConstraint.SetBuilder((IAstBuilder<global::Miberia.AnsiSql.AST.SqlTableConstraint>)builder, this);
            }
            
            public MemberProxy<global::Miberia.AnsiSql.AST.SqlTableConstraint> GetTableConstraintSlot()
            {
                return CreateMemberProxy(this, builder => ref builder.tableConstraint);
            }
            
            public global::Zenletia.Common.AST.SequenceBuilder<global::Miberia.AnsiSql.AST.ISqlConstraintCharacteristics> ConstraintCharacteristicsBuilder
            {
                get
                {
                    // Created on first access from the current sequence and cached until
                    // ConstraintCharacteristics is set again.
                    return constraintCharacteristicsBuilder ?? (constraintCharacteristicsBuilder = CreateSequenceBuilder(constraintCharacteristics));
                }
            }
            
            public global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlConstraintCharacteristics> ConstraintCharacteristics
            {
                get
                {
                    return constraintCharacteristics;
                }
                
                set
                {
                    // Replacing the sequence must discard the cached sequence builder; otherwise
                    // BuildImpl would prefer that stale builder's result over the new value.
                    constraintCharacteristics = value;
                    SetModified();
                    constraintCharacteristicsBuilder = null;
                }
            }
            
            /// <summary>
            /// With an origin, copies it, taking each member from its nested builder's Build result
            /// if one exists, else from the stored value. Without an origin, creates a new node
            /// through TdEmit, whose argument list puts the table constraint first. Only the second
            /// path is inside the try, so only its ArgumentNullException is converted.
            /// </summary>
            protected override global::Miberia.T12Data.Sql.Ast.TdTemporalTableConstraintDefinition BuildImpl()
            {
                if (Origin != null) return Origin.Copy(constraintNameDefinition: Zenletia.Common.AST.Option.New(((global::Zenletia.Common.AST.IBuilder<global::Miberia.AnsiSql.AST.SqlConstraintNameDefinition>)constraintNameDefinition.Builder)?.Build() ?? constraintNameDefinition.Value), timeOptionExpression: Zenletia.Common.AST.Option.New(((global::Zenletia.Common.AST.IBuilder<global::Miberia.T12Data.Sql.Ast.TdTimeOptionExpression>)timeOptionExpression.Builder)?.Build() ?? timeOptionExpression.Value), tableConstraint: tableConstraint.GetValue(), constraintCharacteristics: ((BaseBuilder<Sequence<ISqlConstraintCharacteristics>>)constraintCharacteristicsBuilder)?.Build() ?? constraintCharacteristics, trackerTokenSource: CopyTrackerToken);
                try
                {
                    // Any ArgumentNullException thrown by this call is replaced by the exception
                    // GetMissingMemberException returns.
                    return global::Miberia.T12Data.Sql.Ast.TdEmit.Instance.TemporalTableConstraintDefinition(tableConstraint.GetValue(), ((global::Zenletia.Common.AST.IBuilder<global::Miberia.AnsiSql.AST.SqlConstraintNameDefinition>)constraintNameDefinition.Builder)?.Build() ?? constraintNameDefinition.Value, ((global::Zenletia.Common.AST.IBuilder<global::Miberia.T12Data.Sql.Ast.TdTimeOptionExpression>)timeOptionExpression.Builder)?.Build() ?? timeOptionExpression.Value, ((BaseBuilder<Sequence<ISqlConstraintCharacteristics>>)constraintCharacteristicsBuilder)?.Build() ?? constraintCharacteristics);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    
    /// <summary>
    /// Runs once before the first instance or static member use. Reading
    /// TdLanguageServices.InitToken also runs TdLanguageServices' type initialization first.
    /// </summary>
    static TdTemporalTableConstraintDefinition()
        {
            InitToken = TdLanguageServices.InitToken;
        }
    
        /// <summary>
        /// Reported by Serializer.Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723624305838L;
    }
}
