/*
 * Represents an out-of-line view constraint as an immutable syntax node made of an optional
 * constraint keyword, an optional name and a required body expression. Nodes are created by the
 * constructors here, by Copy and Replace (both go through SfEmit), by the nested Builder, or by
 * the nested Serializer when reading a stream. Slots, serialization and construction all use one
 * fixed member order: keyword, name, body. The validating constructors null-check only the body,
 * so the keyword and name may be empty.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class SfOutOfLineViewConstraint : SfCompound, ISqlViewSpecification
    {
        /// <summary>
        /// Empty when the source had no constraint keyword; Copy and the Builder treat it as
        /// present-or-absent rather than as a specific token.
        /// </summary>
        public readonly Option<SqlKeyword> Constraint;
        public readonly Option<SqlName> ConstraintName;

        /// <summary>
        /// Required member: the validating constructors and the Builder setter throw
        /// ArgumentNullException when it is null.
        /// </summary>
        public readonly SqlExpr ConstraintBody;

        public const string NodeName = "OutOfLineViewConstraint";

        #region ' Generated Code '
        /// <summary>
        /// Returns true so it can sit inside a ternary in a constructor initializer, which makes
        /// the null check run before the chained constructor assigns any field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr constraintBody)
        {
            var paramName = constraintBody == null ? "ConstraintBody" : null;
            if (paramName != null) throw new ArgumentNullException(paramName, "SfOutOfLineViewConstraint must not contain null members.");
            return true;
        }

        /// <summary>
        /// The trailing 0 selects the protected filler constructor below, and base(0) is used there
        /// instead of a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfOutOfLineViewConstraint(Option<SqlKeyword> constraint, Option<SqlName> constraintName, SqlExpr constraintBody) : this(MemberValidation(constraintBody) ? constraint : default, constraintName, constraintBody, 0) { }

        [ExcludeFromCodeCoverage]
        internal SfOutOfLineViewConstraint(Option<SqlKeyword> constraint, Option<SqlName> constraintName, SqlExpr constraintBody, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(constraintBody) ? constraint : default, constraintName, constraintBody) { }

        /// <summary>
        /// Assigns fields without validation; callers must check the body first, as the internal
        /// constructors do through MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfOutOfLineViewConstraint(Option<SqlKeyword> constraint, Option<SqlName> constraintName, SqlExpr constraintBody, int __filler) : base(0)
        {
            this.Constraint = constraint;
            this.ConstraintName = constraintName;
            this.ConstraintBody = constraintBody;
        }

        [ExcludeFromCodeCoverage]
        protected SfOutOfLineViewConstraint(ref LocationInfo locationInfo, Option<SqlKeyword> constraint, Option<SqlName> constraintName, SqlExpr constraintBody) : base(ref locationInfo, false)
        {
            this.Constraint = constraint;
            this.ConstraintName = constraintName;
            this.ConstraintBody = constraintBody;
        }

        /// <summary>
        /// This and the following constructors leave all three members unset and are used for error
        /// nodes built from a location or from raw atom text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfOutOfLineViewConstraint(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal SfOutOfLineViewConstraint(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal SfOutOfLineViewConstraint(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SfOutOfLineViewConstraint(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SfConstants.OutOfLineViewConstraint; } }

        /// <summary>
        /// Slot indexes follow member order and must stay in step with SlotCount (3); any other
        /// index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return Constraint.Fill(ref slot);
                case 1: return ConstraintName.Fill(ref slot);
                case 2: return slot.Fill(ConstraintBody);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Created on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SfOutOfLineViewConstraint, SfOutOfLineViewConstraint.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Each null argument keeps the current value; for constraint, true inserts the CONSTRAINT
        /// keyword and false removes it. For example, Copy(constraint: false) on a node with a
        /// keyword yields a node with an empty keyword but the same name and body.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfOutOfLineViewConstraint Copy(bool? constraint = null, Option<SqlName>? constraintName = null, SqlExpr constraintBody = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var __result__ = SfEmit.Instance.CreateOutOfLineViewConstraint(constraint.HasValue ? constraint.Value ? ((Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Constraint) : Option.Empty : this.Constraint, constraintName.HasValue ? constraintName.Value : this.ConstraintName, constraintBody ?? this.ConstraintBody);
            this.TrackCopy(__result__, trackerTokenSource);
            return __result__;
        }

        /// <summary>
        /// Applies the replacer to each member in slot order and builds a fresh node through
        /// SfEmit, so a replaced node runs the same creation path as Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateOutOfLineViewConstraint(ctx.Apply(this.Constraint), ctx.Apply(this.ConstraintName), ctx.Apply(this.ConstraintBody));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfOutOfLineViewConstraint, Builder>
        {
            [ExcludeFromCodeCoverage]
            protected override SfOutOfLineViewConstraint CreateErrorNode(ref LocationInfo location)
            {
                return new SfOutOfLineViewConstraint(ref location);
            }

            [ExcludeFromCodeCoverage]
            protected override SfOutOfLineViewConstraint CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfOutOfLineViewConstraint(text);
            }

            [ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(SfOutOfLineViewConstraint node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported so the serializer registry can find it; the order written by WriteChildren must
        /// match the order read by CreateObject.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SfOutOfLineViewConstraint>
        {
            [ExcludeFromCodeCoverage]
            public override long Key { get { return uniqueKey; } }

            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(SfOutOfLineViewConstraint node, SerializerContext ctx)
            {
                node.Constraint.Serialize(ctx);
                node.ConstraintName.Serialize(ctx);
                ctx.Write(node.ConstraintBody);
            }

            /// <summary>
            /// Reads keyword, name and body in the order WriteChildren wrote them and builds
            /// through the unvalidated filler constructor.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override SfOutOfLineViewConstraint CreateObject(SerializerContext ctx)
            {
                return new SfOutOfLineViewConstraint(Option<SqlKeyword>.Read(ctx), Option<SqlName>.Read(ctx), (SqlExpr)ctx.Read(), 0);
            }
        }

        private static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer Key; changing it changes how this node type is identified.
        /// </summary>
        private const long uniqueKey = 639276724022849642L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfOutOfLineViewConstraint>
        {
            /// <summary>
            /// Copies every member from origin; the keyword becomes true only when origin has one
            /// and stays null otherwise, so building later keeps origin's keyword unchanged.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public Builder(SfOutOfLineViewConstraint origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Constraint.HasValue) constraint = origin.Constraint.HasValue;
                    if (origin.ConstraintName.HasValue) constraintName.Value = origin.ConstraintName.Value;
                    constraintBody.Value = origin.ConstraintBody;
                }
            }

            [ExcludeFromCodeCoverage]
            public override int TypeId { get { return SfConstants.OutOfLineViewConstraint; } }

            /// <summary>
            /// Three states: null keeps the origin's keyword when building from an origin, true
            /// adds it and false drops it.
            /// </summary>
            private bool? constraint;
            public bool? Constraint
            {
                get { return this.constraint; }
                set { this.constraint = value; SetModified(); }
            }

            private Member<SqlName> constraintName;
            /// <summary>
            /// Unlike ConstraintBody, this setter has no null check, since the name is optional.
            /// </summary>
            public SqlName ConstraintName
            {
                get { return this.constraintName.Value; }
                set { this.constraintName.SetValue(value, this); }
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetConstraintNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.constraintName);
            }

            [ExcludeFromCodeCoverage]
            public void SetConstraintNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.constraintName.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlName> GetConstraintNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.constraintName);
            }

            private Member<SqlExpr> constraintBody;
            public SqlExpr ConstraintBody
            {
                get { return this.constraintBody.Value; }
                set { this.constraintBody.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ConstraintBody value can't be null."), this); }
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetConstraintBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.constraintBody);
            }

            [ExcludeFromCodeCoverage]
            public void SetConstraintBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.constraintBody.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlExpr> GetConstraintBodySlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.constraintBody);
            }

            /// <summary>
            /// Two paths: with an origin it calls Copy so that copy tracking applies; without one
            /// it builds a new node through SfEmit along with the builder's comments.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override SfOutOfLineViewConstraint BuildImpl()
            {
                // A name builder takes priority over a stored name value; the constraint flag is
                // passed as-is, so null keeps origin's keyword.
                if (Origin != null) return Origin.Copy(constraint, Option.New(constraintName.Builder?.Build() ?? constraintName.Value), constraintBody.GetValue(), CopyTrackerToken);
                try
                {
                    return SfEmit.Instance.OutOfLineViewConstraint(constraintBody.GetValue(), constraint, constraintName.Builder?.Build() ?? constraintName.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Turns a null-argument failure, such as an unset body, into the builder's
                    // missing-member error.
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
