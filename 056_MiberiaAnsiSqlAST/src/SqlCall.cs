/*
 * Represents a CALL statement node holding a CALL keyword and a routine invocation, both required,
 * and labels it as DML code, a call relation and a context-only coverage element. The internal
 * constructors validate both members, and the protected constructors assign them. GetSlot and the
 * serializer both order the children as CALL and then the invocation. The builder holds the
 * invocation either as a value or as a child builder. When built, it either copies its origin node
 * or asks SqlEmit for a fresh node.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using System.Diagnostics.CodeAnalysis;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using SnowFlake.Common.Script.Ast;

    using RelationKind = SnowFlake.Common.Script.Ast.RelationKind;
    [Category("DML")]
    [GrammarElement("CALL")]
    public class SqlCall : SqlQuery, ISqlCodeUnit, IScriptLineageRelation, ISqlCoverableElement {
        public readonly SqlKeyword Call;
        public readonly SqlRoutineInvocation RoutineInvocation;

        public const string NodeName = "Call";

        /// <summary>
        /// These members return fixed values that classify every CALL node the same way for code
        /// units, lineage relations, element kinds and coverage.
        /// </summary>
        public string CodeUnitCategory => "DML";

        public RelationKind RelationKind => RelationKind.Call;

        public ElementKind GetElementKind() {
            return ElementKind.Call;
        }

        public CoverageKind? CoverageKind => AST.CoverageKind.CALL;

        public CoverageTraits CoverageTraits => AST.CoverageTraits.ContextOnly;

        /// <summary>
        /// MemberValidation either throws or returns true, so call passes through unchanged once
        /// both members are known to be non-null. The 0 selects the assigning overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCall(SqlKeyword call, SqlRoutineInvocation routineInvocation)
            : this(MemberValidation(call, routineInvocation) ? call : null, routineInvocation, 0) {}

        /// <summary>
        /// Checks the keyword before the invocation and reports only the first null one, naming the
        /// keyword with NodeName.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword call, SqlRoutineInvocation routineInvocation) {
            var culprit = (call == null)
                ? NodeName
                : (routineInvocation == null)
                    ? "RoutineInvocation"
                    : null;
            if (culprit != null)
                throw new System.ArgumentNullException(
                    culprit, "SqlCall must not contain null members.");

            return true;
        }

        /// <summary>
        /// Assigns both members with no check. The int only separates this overload, and
        /// deserialization calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCall(SqlKeyword call, SqlRoutineInvocation routineInvocation, int __filler)
            : base(0) {
            this.Call = call;
            this.RoutineInvocation = routineInvocation;
        }

        /// <summary>
        /// Validates like the location-free constructor, then passes the location to the base
        /// through the assigning overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCall(SqlKeyword call, SqlRoutineInvocation routineInvocation, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(call, routineInvocation) ? call : null, routineInvocation) {}

        [ExcludeFromCodeCoverage]
        protected SqlCall(ref LocationInfo locationInfo, SqlKeyword call, SqlRoutineInvocation routineInvocation)
            : base(ref locationInfo) {
            this.Call = call;
            this.RoutineInvocation = routineInvocation;
        }

        /// <summary>
        /// Error-node constructors leave Call and RoutineInvocation unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCall(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {}

        [ExcludeFromCodeCoverage]
        protected internal SqlCall(Sequence<PlainAtom> text)
            : base(text) {}
            
        [ExcludeFromCodeCoverage]
        protected internal SqlCall(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected SqlCall(PlainAtom node)
            : base(node) {}

        [ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.Call; } }

        /// <summary>
        /// Slot 0 is the CALL keyword and slot 1 is the invocation, matching SlotCount of 2. Any
        /// other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(this.Call);
                case 1: return slot.Fill(this.RoutineInvocation);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

        private static NodeFactory factory;
        /// <summary>
        /// Created on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlCall, SqlCall.Builder> Factory { get {
            return factory ?? (factory = new NodeFactory());
        } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlCall, SqlCall.Builder>
        {
            protected override SqlCall CreateErrorNode(ref LocationInfo location)
            {
                return new SqlCall(ref location);
            }
            protected override SqlCall CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlCall(text);
            }

            public override SqlCall.Builder CreateBuilder(SqlCall node) {
                return new SqlCall.Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate. CreateObject reads the keyword and then
        /// the invocation, mirroring WriteChildren. It uses the non-validating constructor, so
        /// nulls are not checked here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlCall>
        {
            public override long Key { get { return 639276723485201303; } }
            protected override void WriteChildren(SqlCall node, SerializerContext ctx)
            {
                ctx.Write(node.Call);
                ctx.Write(node.RoutineInvocation);
            }

            protected override SqlCall CreateObject(SerializerContext ctx)
            {
                return new SqlCall(
                    (SqlKeyword)ctx.Read(),
                    (SqlRoutineInvocation)ctx.Read(),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlCall>
        {
            /// <summary>
            /// Only the invocation is taken from the origin, since the CALL keyword itself comes
            /// back through Copy at build time.
            /// </summary>
            public Builder(SqlCall origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.routineInvocation.Value = origin.RoutineInvocation;
                }
            }

            public override int TypeId { get { 
                return SqlConstants.Call;
            } }

            /// <summary>
            /// Holds either a plain value or an attached child builder for the invocation.
            /// </summary>
            private BaseBuilder.Member<SqlRoutineInvocation> routineInvocation;
            public SqlRoutineInvocation RoutineInvocation {
                get { return this.routineInvocation.Value; }
                // Unlike optional members, this setter rejects null at once with an
                // ArgumentNullException.
                set { this.routineInvocation.SetValue(value ?? throw new ArgumentNullException("value", "RoutineInvocation value can't be null."), (BaseBuilder)this); }
            }
            /// <summary>
            /// Returns a child builder created through the given factory and tied to the invocation
            /// member, so later edits flow into this builder.
            /// </summary>
            public TBuilder GetRoutineInvocationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlRoutineInvocation where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return
                    this.GetBuilder(factory,
                            ref this.routineInvocation);
            }
            /// <summary>
            /// Attaches an existing builder as the invocation source. The cast assumes that a
            /// builder of a derived node type can stand in for the base type.
            /// </summary>
            public void SetRoutineInvocationBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlRoutineInvocation
            {
                this.routineInvocation.SetBuilder(
                        (IAstBuilder<SqlRoutineInvocation>)builder,
                        (BaseBuilder)this);
            }
            /// <summary>
            /// The static ref lambda lets the proxy read and write the member field in place
            /// without capturing this builder.
            /// </summary>
            public MemberProxy<SqlRoutineInvocation> GetRoutineInvocationSlot()
            {
                return BaseBuilder.CreateMemberProxy(this, static builder => ref builder.routineInvocation);
            }

            /// <summary>
            /// With an origin, the result is a copy that keeps its CALL keyword and takes the
            /// member's current value. Without one, SqlEmit creates the node and missing members
            /// surface as the builder's missing-member exception.
            /// </summary>
            protected override SqlCall BuildImpl()
            {
                if (this.Origin != null) return this.Origin.Copy(
                    this.routineInvocation.GetValue(),
                    this.CopyTrackerToken);

                try
                {
                    return SqlEmit.Instance.Call(
                        this.routineInvocation.GetValue(),
                        this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }

        /// <summary>
        /// Passing null keeps the current invocation, so the invocation can be replaced through
        /// Copy but never cleared. The CALL keyword is always reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCall Copy(
            SqlRoutineInvocation routineInvocation = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SqlEmit.Instance.CreateCall(
                this.Call,
                routineInvocation ?? this.RoutineInvocation);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
        }

        /// <summary>
        /// Rebuilds the node from the replacer's result for the keyword and the invocation, in slot
        /// order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateCall(
                ctx.Apply(this.Call),
                ctx.Apply(this.RoutineInvocation));
        }
    }
}
