/*
 * Represents the ON condition of a join as an immutable syntax node with two children, the ON
 * keyword and the condition expression. The internal constructors null-check both children and
 * then chain to protected constructors that only assign fields, while the error constructors keep
 * a location or raw text and no children. Slot access, serialization and Replace all visit the
 * children in the same order, On then Condition. The nested Builder edits only the condition and
 * either copies an origin node or asks SqlEmit for a new one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST {
    [Category("Query", true, false)]
    [GrammarElement("ON", true, false)]
    public class SqlOnCondition : SqlJoinSpecification, ISqlRowLocatorExcludeScope {
        /// <summary>
        /// Child in slot 0. The builder cannot change it, so Copy always reuses this keyword node.
        /// </summary>
        public readonly SqlKeyword On;
        public readonly SqlExpr Condition;

        public const string NodeName = "OnCondition";

        /// <summary>
        /// A constructor initializer cannot run statements, so the null check runs inside the
        /// conditional argument. It either returns true or throws, so on is passed through
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlOnCondition(SqlKeyword on, SqlExpr condition)
        : this(MemberValidation(on, condition) ? on : null, condition, 0) {
        }

        /// <summary>
        /// Only the first null child is reported, and On is checked before Condition. With both
        /// null the exception names On; with only condition null it names Condition.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword on, SqlExpr condition) {
            string nullMember = on == null ? nameof(On) : condition == null ? nameof(Condition) : null;
            if (nullMember != null) {
                throw new ArgumentNullException(nullMember, nameof(SqlOnCondition) + " must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only separates this overload from the validating one. This overload
        /// skips the null check, and it is the one the serializer calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlOnCondition(SqlKeyword on, SqlExpr condition, int __filler)
        : base(0) {
            On = on;
            Condition = condition;
        }

        /// <summary>
        /// Runs the same null check as the location-free constructor, then records the source
        /// location passed by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlOnCondition(SqlKeyword on, SqlExpr condition, ref LocationInfo locationInfo) 
        : this(ref locationInfo, MemberValidation(on, condition) ? on : null, condition) {
        }

        [ExcludeFromCodeCoverage]
        protected SqlOnCondition(ref LocationInfo locationInfo, SqlKeyword on, SqlExpr condition) 
        : base(ref locationInfo, false) {
            On = on;
            Condition = condition;
        }

        /// <summary>
        /// Creates a node with the given error flag and no children, so On and Condition stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlOnCondition(ref LocationInfo locationInfo, bool isError) 
        :
            base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlOnCondition(Sequence<PlainAtom> text)
        :
            base(text)
        {
        }

        /// <summary>
        /// A node built from a location alone is always flagged as an error; the factory uses this
        /// constructor for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlOnCondition(ref LocationInfo locationInfo)
        : 
            base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlOnCondition(PlainAtom node) : base(node) {}
        
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.OnCondition;

        /// <summary>
        /// Index 0 returns On and index 1 returns Condition. Any other index throws, which keeps
        /// this in step with SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            if (index == 0) {
                return slot.Fill(On);
            }
            if (index == 1) {
                return slot.Fill(Condition);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        private const long uniqueKey = 639276723485848264L;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlOnCondition, Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlOnCondition, Builder> {
            protected override SqlOnCondition CreateErrorNode(ref LocationInfo location) {
                return new SqlOnCondition(ref location);
            }

            protected override SqlOnCondition CreateErrorNode(Sequence<PlainAtom> text) {
                return new SqlOnCondition(text);
            }

            public override Builder CreateBuilder(SqlOnCondition node) {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as a serializer delegate and identified by uniqueKey.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlOnCondition> {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SqlOnCondition node, SerializerContext ctx) {
                ctx.Write(node.On);
                ctx.Write(node.Condition);
            }

            /// <summary>
            /// Children must be read in the order WriteChildren wrote them, On then Condition;
            /// changing one order without the other breaks round trips.
            /// </summary>
            protected override SqlOnCondition CreateObject(SerializerContext ctx) {
                return new SqlOnCondition(((SqlKeyword)(ctx.Read()!)), ((SqlExpr)(ctx.Read()!)), 0);
            }
        }

        /// <summary>
        /// A null condition keeps the current one, so Copy() with no arguments produces a new node
        /// with the same children. TrackCopy then links the result to the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlOnCondition Copy(
            SqlExpr condition = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        ) {
            SqlOnCondition result = 
                SqlEmit.Instance.CreateOnCondition(
On, 
condition ?? this.Condition);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Passes each child through the replacer context and emits a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return SqlEmit.Instance.CreateOnCondition(
                ctx.Apply<SqlKeyword>(On),
                ctx.Apply<SqlExpr>(Condition));
        }
        /// <summary>
        /// Holds only the condition, because the keyword is not an editable member of this builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlOnCondition> {
            private Member<SqlExpr> condition = new Member<SqlExpr>();
            public Builder(SqlOnCondition origin = null)
                : base(origin) {
                if (origin != null) {
                    condition.Value = origin.Condition;
                }
            }

            public override int TypeId => SqlConstants.OnCondition;

            public SqlExpr Condition {
                get {
                    return condition.Value;
                }
                set {
                    // Null is rejected here, so the condition cannot be cleared through this
                    // property.
                    condition.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Condition value can't be null."), this);
                }
            }

            public TBuilder GetConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref condition);
            }
            public void SetConditionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr {
                condition.SetBuilder(builder, this);
            }
            public MemberProxy<SqlExpr> GetConditionSlot() {
                return CreateMemberProxy<Builder, SqlExpr>(this, static builder => ref builder.condition);
            }
            /// <summary>
            /// With an origin, the node is rebuilt by copying it with the current condition.
            /// Otherwise SqlEmit builds a fresh node with the builder's comments, and any
            /// ArgumentNullException it raises becomes the builder's missing-member exception.
            /// </summary>
            protected override SqlOnCondition BuildImpl() {
                if (Origin != null) {
                    return Origin.Copy(condition.GetValue(), CopyTrackerToken);
                }
                try {
                    return SqlEmit.Instance.OnCondition(condition.GetValue(), Comments);
                }
                catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
