/*
 * Models a cursor SET statement as an immutable syntax node with seven children: the Set keyword,
 * cursor name, equals operator, cursor properties, For keyword, an expression that is either a set
 * query or a name, and an optional updatability clause. The internal constructors null-check every
 * required child and then chain to protected constructors that only assign, while error-node
 * constructors leave the children unset. GetSlot, the Serializer and Replace all walk the children
 * in the same slot order 0 to 6. Copy and the nested Builder produce new nodes through TSqlEmit
 * rather than changing this one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using Sequence = Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom>;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;
using System.Collections.Concurrent;
using SnowFlake.Common.Script.Ast;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlSetCursor : TSqlSetStatement
    {
        [After("Set")]
        public readonly SqlName CursorName;
        public readonly SqlOperator Equal;
        public readonly SqlCursorProperties CursorProperties;
        public readonly SqlKeyword For;
        /// <summary>
        /// Holds either a SqlSetQuery or a SqlName; MemberValidation rejects a Choice whose Value
        /// is null, so a default Choice cannot reach the validating constructors.
        /// </summary>
        public readonly Choice<SqlSetQuery, SqlName> Expr;
        /// <summary>
        /// The only child left out of MemberValidation, so a node may have no updatability clause.
        /// </summary>
        public readonly Option<SqlUpdatabilityClause> UpdatabilityClause;
        
        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes set
        /// through unchanged; it only exists to run the check inside the constructor initializer
        /// before anything is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlSetCursor(SqlKeyword set, SqlName cursorName, SqlOperator equal, SqlCursorProperties cursorProperties, SqlKeyword @for, Choice<SqlSetQuery, SqlName> expr, Option<SqlUpdatabilityClause> updatabilityClause)
            : this(MemberValidation(set, cursorName, equal, cursorProperties, @for, expr) ? set : null, cursorName, equal, cursorProperties, @for, expr, updatabilityClause, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(SqlKeyword set, SqlName cursorName, SqlOperator equal, SqlCursorProperties cursorProperties, SqlKeyword @for, Choice<SqlSetQuery, SqlName> expr)
        {
            // Checks run in declaration order and only the first null is reported, e.g. with both
            // Equal and For null the exception names "Equal".
            var memberWithNull =
                set == null ? "Set" :
                cursorName == null ? "CursorName" :
                equal == null ? "Equal" :
                cursorProperties == null ? "CursorProperties" :
                @for == null ? "For" :
                expr.Value == null ? "Expr" :
                 null;
            if (memberWithNull != null)
                throw new ArgumentNullException(memberWithNull, "TSqlSetCursor must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// The trailing __filler argument separates this assign-only overload from the validating
        /// internal one with the same leading parameters; CreateObject in the Serializer uses it,
        /// so deserialized nodes skip the null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSetCursor(SqlKeyword set, SqlName cursorName, SqlOperator equal, SqlCursorProperties cursorProperties, SqlKeyword @for, Choice<SqlSetQuery, SqlName> expr, Option<SqlUpdatabilityClause> updatabilityClause, int __filler) : base(set, 0)
        {
            CursorName = cursorName;
            Equal = equal;
            CursorProperties = cursorProperties;
            For = @for;
            Expr = expr;
            UpdatabilityClause = updatabilityClause;
        }


        /// <summary>
        /// Same validate-then-chain pattern as the first constructor, but also passes the source
        /// location to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlSetCursor(SqlKeyword set, SqlName cursorName, SqlOperator equal, SqlCursorProperties cursorProperties, SqlKeyword @for, Choice<SqlSetQuery, SqlName> expr, Option<SqlUpdatabilityClause> updatabilityClause, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(set, cursorName, equal, cursorProperties, @for, expr) ? set : null, cursorName, equal, cursorProperties, @for, expr, updatabilityClause)
        {
        }

        /// <summary>
        /// Assigns without checking; callers are expected to have validated first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSetCursor(ref LocationInfo locationInfo, SqlKeyword set, SqlName cursorName, SqlOperator equal, SqlCursorProperties cursorProperties, SqlKeyword @for, Choice<SqlSetQuery, SqlName> expr, Option<SqlUpdatabilityClause> updatabilityClause) : base(ref locationInfo, set)
        {
            CursorName = cursorName;
            Equal = equal;
            CursorProperties = cursorProperties;
            For = @for;
            Expr = expr;
            UpdatabilityClause = updatabilityClause;
        }
        
        /// <summary>
        /// Error-node constructor: no children are assigned, so all child fields keep their default
        /// values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSetCursor(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; children stay unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlSetCursor(Sequence text) : base(text)
        {
        }

        /// <summary>
        /// Marks the node as an error by passing isError true; NodeFactory uses this for
        /// location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlSetCursor(ref LocationInfo locationInfo) : this(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlSetCursor(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.SetCursor;

        /// <summary>
        /// Maps each slot index to a child in source order; slots 5 and 6 let the Choice and the
        /// Option fill the slot themselves instead of handing over a node. Any index above 6
        /// throws, so the cases must stay in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Set);
                case 1: return slot.Fill(CursorName);
                case 2: return slot.Fill(Equal);
                case 3: return slot.Fill(CursorProperties);
                case 4: return slot.Fill(For);
                case 5: return Expr.Fill(ref slot);
                case 6: return UpdatabilityClause.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled by GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 7;

        public const string NodeName = "SetCursor";

        /// <summary>
        /// Created on first access to Factory and cached afterwards.
        /// </summary>
        static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key to identify this node type in serialized data.
        /// </summary>
        const long uniqueKey = 639276723842263048L;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlSetCursor, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlSetCursor, Builder>
        {
            /// <summary>
            /// Location-based error nodes go through the constructor that sets isError to true.
            /// </summary>
            protected override TSqlSetCursor CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlSetCursor(ref location);
            }
            
            protected override TSqlSetCursor CreateErrorNode(Sequence text)
            {
                return new TSqlSetCursor(text);
            }

            public override Builder CreateBuilder(TSqlSetCursor node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate so a composition container can discover it without a
        /// direct reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlSetCursor>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// Writes children in slot order; CreateObject reads them back in exactly this order,
            /// so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(TSqlSetCursor node, SerializerContext ctx)
            {
                ctx.Write(node.Set);
                ctx.Write(node.CursorName);
                ctx.Write(node.Equal);
                ctx.Write(node.CursorProperties);
                ctx.Write(node.For);
                node.Expr.Serialize(ctx);
                node.UpdatabilityClause.Serialize(ctx);
            }

            protected override TSqlSetCursor CreateObject(SerializerContext ctx)
            {
                // Uses the assign-only constructor, so a stream holding a null child yields a node
                // without raising ArgumentNullException.
                return new TSqlSetCursor((SqlKeyword) ctx.Read(), (SqlName) ctx.Read(), (SqlOperator) ctx.Read(), (SqlCursorProperties) ctx.Read(), (SqlKeyword) ctx.Read(), Choice<SqlSetQuery, SqlName>.Read(ctx), Option<SqlUpdatabilityClause>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        protected override TSqlSetStatement CopySetStatement(ICopyTrackerTokenSource trackerTokenSource)
        {
            ICopyTrackerTokenSource tokenSource = trackerTokenSource;
            return Copy(null, null, default(Choice<SqlSetQuery, SqlName>), default(Option<SqlUpdatabilityClause>?), tokenSource);
        }
        
        /// <summary>
        /// A null or default argument keeps this node's child; Set, Equal and For are always taken
        /// from this node. The clause is a nullable Option so that null means keep, while passing
        /// any Option value, even one holding no clause, replaces the current one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlSetCursor Copy(SqlName cursorName = null, SqlCursorProperties cursorProperties = null, Choice<SqlSetQuery, SqlName> expr = default(Choice<SqlSetQuery, SqlName>), Option<SqlUpdatabilityClause>? updatabilityClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A Choice whose Kind is None is the default value and therefore means keep the
            // existing Expr.
            var node = TSqlEmit.Instance.CreateSetCursor(Set, cursorName ?? CursorName, Equal, cursorProperties ?? CursorProperties, For, expr.Kind == ChoiceKind.None ? Expr : expr, updatabilityClause.HasValue ? (updatabilityClause.Value) : UpdatabilityClause);
            // Links the new node to this one through the tracker token source, when one is given.
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateSetCursor(ctx.Apply(Set), ctx.Apply(CursorName), ctx.Apply(Equal), ctx.Apply(CursorProperties), ctx.Apply(For), ctx.Apply(Expr), ctx.Apply(UpdatabilityClause));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlSetCursor>
        {
            /// <summary>
            /// With an origin, the members start from its children; the clause is copied only when
            /// present, otherwise the member stays unset. Set, Equal and For have no builder
            /// members and come from the origin or from TSqlEmit.
            /// </summary>
            public Builder(TSqlSetCursor origin = null) : base(origin)
            {
                if (origin == null)
                    return;
                cursorName.Value = origin.CursorName;
                cursorProperties.Value = origin.CursorProperties;
                expr = origin.Expr;
                if (origin.UpdatabilityClause.HasValue)
                    updatabilityClause.Value = origin.UpdatabilityClause.Value;
            }
            public override int TypeId => TSqlConstants.SetCursor;
            
            private Member<SqlName> cursorName;
            public SqlName CursorName
            {
                get => cursorName.Value;
                // Null is rejected at once; passing this lets the member record that the builder
                // was modified.
                set => cursorName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "CursorName value can't be null."), this);
            }

            public TBuilder GetCursorNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref cursorName);
            }
            
            public void SetCursorNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                cursorName.SetBuilder(builder, this);
            }
            public MemberProxy<SqlName> GetCursorNameSlot()
            {
                // The static lambda returns a reference to the field, so the proxy reads and
                // writes the builder's member in place.
                return CreateMemberProxy(this, static builder => ref builder.cursorName);
            }
            
            private Member<SqlCursorProperties> cursorProperties;
            public SqlCursorProperties CursorProperties
            {
                get => cursorProperties.Value;
                set => cursorProperties.SetValue(value ?? throw new ArgumentNullException(nameof(value), "CursorProperties value can't be null."), this);
            }

            public TBuilder GetCursorPropertiesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlCursorProperties where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref cursorProperties);
            }
            
            public SqlCursorProperties.Builder GetCursorPropertiesBuilder()
            {
                return GetCursorPropertiesBuilder<SqlCursorProperties, SqlCursorProperties.Builder>(SqlCursorProperties.Factory);
            }
            
            public void SetCursorPropertiesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCursorProperties
            {
                cursorProperties.SetBuilder(builder, this);
            }
            public MemberProxy<SqlCursorProperties> GetCursorPropertiesSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.cursorProperties);
            }
            
            /// <summary>
            /// exprBuilder is created lazily from the current expr; assigning Expr discards it so
            /// BuildImpl uses the assigned value rather than a stale sub-builder.
            /// </summary>
            private ChoiceBuilder<SqlSetQuery, SqlName> exprBuilder;
            private Choice<SqlSetQuery, SqlName> expr;
            public ChoiceBuilder<SqlSetQuery, SqlName> ExprBuilder => exprBuilder ?? (exprBuilder = CreateChoiceBuilder(expr));
            public Choice<SqlSetQuery, SqlName> Expr
            {
                get => expr;
                set
                {
                    // A null Expr is rejected only when there is no origin; with an origin,
                    // BuildImpl goes through Copy, where a default Choice keeps the origin's Expr.
                    if (Origin == null && value.Value == null)
                        throw new ArgumentNullException(nameof(value), "Expr value can't be null.");
                    expr = value;
                    SetModified();
                    exprBuilder = null;
                }
            }
            private Member<SqlUpdatabilityClause> updatabilityClause;
            public SqlUpdatabilityClause UpdatabilityClause
            {
                get => updatabilityClause.Value;
                // Accepts null, since the clause is optional.
                set => updatabilityClause.SetValue(value, this);
            }

            public TBuilder GetUpdatabilityClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlUpdatabilityClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref updatabilityClause);
            }
            
            public SqlUpdatabilityClause.Builder GetUpdatabilityClauseBuilder()
            {
                return GetUpdatabilityClauseBuilder<SqlUpdatabilityClause, SqlUpdatabilityClause.Builder>(SqlUpdatabilityClause.Factory);
            }
            
            public void SetUpdatabilityClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlUpdatabilityClause
            {
                updatabilityClause.SetBuilder(builder, this);
            }
            public MemberProxy<SqlUpdatabilityClause> GetUpdatabilityClauseSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.updatabilityClause);
            }

            protected override TSqlSetCursor BuildImpl()
            {
                // Wrapping the clause with Option.New always supplies a value to Copy, so the
                // builder's clause replaces the origin's. Building exprBuilder also stores the
                // result in expr, so later reads of Expr see it.
                if (Origin != null)
                    return Origin.Copy(cursorName.GetValue(), cursorProperties.Builder?.Build() ?? cursorProperties.Value, exprBuilder != null ? (expr = exprBuilder.Build()) : expr, Option.New(updatabilityClause.Builder?.Build() ?? updatabilityClause.Value), CopyTrackerToken);
                
                // For a new node, TSqlEmit.SetCursor takes only the name, expression, properties,
                // clause and comments. An ArgumentNullException from a missing required member is
                // rethrown through GetMissingMemberException.
                try
                {
                    return TSqlEmit.Instance.SetCursor(cursorName.GetValue(), exprBuilder != null ? (expr = exprBuilder.Build()) : expr, cursorProperties.Builder?.Build() ?? cursorProperties.Value, updatabilityClause.Builder?.Build() ?? updatabilityClause.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
