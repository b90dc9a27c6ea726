/*
 * Defines an AST node that wraps one boolean value expression as a search condition, and provides
 * ways to create, copy, rebuild, serialize and edit it through a builder. The validating
 * constructors reject a null expression. The serializer uses an unvalidated constructor instead,
 * and the nested factory makes error nodes from a location or from text. The member is readonly,
 * so Copy and Replace return new nodes from SqlEmit.Instance instead of changing this one. The
 * Builder keeps a mutable copy of the member, and when it builds it either copies its origin node
 * or asks SqlEmit for a new node.
 */
namespace @Miberia.AnsiSql.AST
{
    using @Zenletia.Common.AST;
    using @Zenletia.Common.Serialization;
    using @Zenletia.Common.Tools;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    public class SqlSearchCondition : SqlCompound
    {
        /// <summary>
        /// This is the node's only child. Because it is readonly, changing it means producing a new
        /// node through Copy, Replace or the Builder.
        /// </summary>
        public readonly SqlExpr BooleanValueExpression;
        
        public const string NodeName = "SearchCondition";

        /// <summary>
        /// MemberValidation runs inside the constructor-initializer argument, so a null expression
        /// throws before the chained constructor runs. Because it returns true, the expression is
        /// then passed through unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlSearchCondition(SqlExpr booleanValueExpression) : 
                this((MemberValidation(booleanValueExpression) ? booleanValueExpression : null), 0) {
        }
        
        /// <summary>
        /// Returns true so that it can sit inside a conditional in a constructor initializer; for a
        /// null expression it throws ArgumentNullException naming BooleanValueExpression instead.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr booleanValueExpression) {
            string paramName = (booleanValueExpression == null ? "BooleanValueExpression" : null);
            if ((paramName != null)) {
                throw new ArgumentNullException(paramName, ("SqlSearchCondition must not contain null members."));
            }
            return true;
        }
        
        /// <summary>
        /// Unvalidated constructor: the int parameter only selects this overload over the
        /// validating one, and its value is ignored. The serializer calls it directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlSearchCondition(SqlExpr booleanValueExpression, int __filler) : 
                base(0) {
            BooleanValueExpression = booleanValueExpression;
        }
        
        /// <summary>
        /// Validating variant that also records a source location; the check runs in the argument
        /// list before the chained constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlSearchCondition(SqlExpr booleanValueExpression, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                this(ref locationInfo, (MemberValidation(booleanValueExpression) ? booleanValueExpression : null)) {
        }
        
        /// <summary>
        /// Passes isError false to the location constructor to mark a well-formed node, then stores
        /// the expression.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlSearchCondition(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlExpr booleanValueExpression) : 
                this(ref locationInfo, false) {
            BooleanValueExpression = booleanValueExpression;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlSearchCondition(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError) {
        }
        
        /// <summary>
        /// The nested factory uses this constructor to make an error node from a sequence of text
        /// atoms.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlSearchCondition(Sequence<PlainAtom> text) : 
                base(text) {
        }
        
        /// <summary>
        /// Builds an error node at a location: it chains with isError true and leaves
        /// BooleanValueExpression null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlSearchCondition(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                this(ref locationInfo, true) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlSearchCondition(PlainAtom node) : 
                base(node) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return SqlConstants.SearchCondition;
            }
        }
        
        /// <summary>
        /// Slot 0 is the only child, which matches SlotCount of 1; any other index, for example 1,
        /// throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            if ((index == 0)) {
                return slot.Fill(BooleanValueExpression);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 1;
            }
        }
        
        /// <summary>
        /// The factory is created on first access and cached in the static factory field, so later
        /// reads return the same instance.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SqlSearchCondition, SqlSearchCondition.Builder> Factory {
            get {
                return (factory ?? (factory = new NodeFactory()));
            }
        }
        
        /// <summary>
        /// A null argument keeps the current expression, so Copy() with no arguments gives a node
        /// with the same child, while a non-null argument replaces it. The new node and the
        /// optional token source are then handed to TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlSearchCondition Copy(SqlExpr booleanValueExpression = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            SqlSearchCondition retValue = SqlEmit.Instance.CreateSearchCondition((booleanValueExpression ?? BooleanValueExpression));
            TrackCopy(retValue, trackerTokenSource);
            return retValue;
        }
        
        /// <summary>
        /// Passes the child through ctx.Apply and builds a new node from the result; this node is
        /// left unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return SqlEmit.Instance.CreateSearchCondition(ctx.Apply(BooleanValueExpression));
        }
        
        /// <summary>
        /// Supplies error nodes from a location or from text, and wraps an existing node in a
        /// Builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlSearchCondition, SqlSearchCondition.Builder> {
            
            protected override SqlSearchCondition CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
                return new SqlSearchCondition(ref location);
            }
            
            protected override SqlSearchCondition CreateErrorNode(Sequence<PlainAtom> text) {
                return new SqlSearchCondition(text);
            }
            
            public override SqlSearchCondition.Builder CreateBuilder(SqlSearchCondition node) {
                return new SqlSearchCondition.Builder(node);
            }
        }
        
        /// <summary>
        /// Exported through MEF as ISerializerDelegate so that composition can discover it; Key
        /// returns the value that identifies this node type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlSearchCondition> {
            
            public override long Key {
                get {
                    return SqlSearchCondition.uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes the single child, and CreateObject reads it back in the same position.
            /// </summary>
            protected override void WriteChildren(SqlSearchCondition node, SerializerContext ctx) {
                ctx.Write<SqlExpr>(node.BooleanValueExpression);
            }
            
            /// <summary>
            /// Uses the unvalidated constructor, so a null read back is stored without raising an
            /// exception.
            /// </summary>
            protected override SqlSearchCondition CreateObject(SerializerContext ctx) {
                return new SqlSearchCondition(((SqlExpr)(ctx.Read())), 0);
            }
        }

        private static NodeFactory factory;

        private const long uniqueKey = 639276723486399637L;
        
        /// <summary>
        /// Mutable counterpart of the node. Its member can be set directly, through a child builder
        /// or through a slot proxy, and it then builds an immutable node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlSearchCondition> {
            
            /// <summary>
            /// Shared across all builders and created the first time GetBooleanValueExpressionSlot
            /// runs. Its lambda returns a reference to a builder's member field, so the proxy acts
            /// on that particular builder.
            /// </summary>
            private static BaseBuilder.MemberAccessor<SqlExpr, SqlSearchCondition.Builder> booleanValueExpressionAccessor;
            
            private BaseBuilder.Member<SqlExpr> booleanValueExpression;
            
            /// <summary>
            /// When given an origin, the builder starts from that node's expression; otherwise the
            /// member stays unset until it is assigned.
            /// </summary>
            public Builder(SqlSearchCondition origin = null) : 
                    base(origin) {
                if ((origin != null)) {
                    this.booleanValueExpression.Value = origin.BooleanValueExpression;
                }
            }
            
            public override int TypeId {
                get {
                    return SqlConstants.SearchCondition;
                }
            }
            
            public SqlExpr BooleanValueExpression {
                get {
                    return this.booleanValueExpression.Value;
                }
                // Null is rejected with ArgumentNullException, so this setter cannot clear the
                // member.
                set {
                    this.booleanValueExpression.SetValue((value ?? throw new System.ArgumentNullException("value", "BooleanValueExpression value can\'t be null.")), this);
                }
            }
            
            public TBuilder GetBooleanValueExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return this.GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.booleanValueExpression);
            }
            
            public void SetBooleanValueExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr {
                this.booleanValueExpression.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlExpr> GetBooleanValueExpressionSlot() {
                return CreateMemberProxy(this, (booleanValueExpressionAccessor ?? (booleanValueExpressionAccessor = new BaseBuilder.MemberAccessor<SqlExpr, SqlSearchCondition.Builder>(builder => ref builder.booleanValueExpression))));
            }
            
            /// <summary>
            /// With an origin, the result is a copy of it that carries the builder's current value
            /// and CopyTrackerToken. Without one, SqlEmit creates a new node, and any
            /// ArgumentNullException is rethrown as the exception that GetMissingMemberException
            /// returns.
            /// </summary>
            protected override SqlSearchCondition BuildImpl() {
                if ((Origin != null)) {
                    return Origin.Copy(this.booleanValueExpression.GetValue(), CopyTrackerToken);
                }
                try {
                    return SqlEmit.Instance.SearchCondition(this.booleanValueExpression.GetValue());
                }
                catch (System.ArgumentNullException nre) {
                    throw GetMissingMemberException(nre);
                }
            }
        }
    }
}
