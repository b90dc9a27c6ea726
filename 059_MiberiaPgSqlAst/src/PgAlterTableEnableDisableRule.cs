/*
 * Syntax-tree node with read-only fields for an enable/disable keyword, an optional
 * replica-or-always keyword, a rule keyword and a rule name, plus the constructors, slot access,
 * copying, replacement, serialization and builder that the tree framework calls. Internal
 * constructors null-check the required members and then chain to protected constructors that only
 * assign them, while error-node constructors leave them unset. Slot order 0–3 and the serializer's
 * write and read order list the children the same way, so all three must change together. New
 * versions come from Copy or the Builder, which create a fresh node through PgEmit.Instance.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    public class PgAlterTableEnableDisableRule : PgEnableDisableReplicaAlways
    {
        /// <summary>
        /// Cached instance behind the Factory property, created on its first read.
        /// </summary>
        private static NodeFactory factory;
        public const string NodeName = "AlterTableEnableDisableRule";
        public readonly PgKeyword Rule;
        public readonly SqlName RuleName;
        /// <summary>
        /// Returned as the serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723731456079L;

        /// <summary>
        /// MemberValidation runs inside the chained-constructor argument, so it throws before the
        /// base constructor runs; it returns true or throws, so the conditional always passes
        /// enableDisable on, and the trailing 0 selects the overload that only assigns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAlterTableEnableDisableRule(SqlEnableDisableKeyword enableDisable, Option<PgReplicaAlwaysKeyword> replicaAlways, PgKeyword rule, SqlName ruleName)
            : this(MemberValidation(enableDisable, rule, ruleName) ? enableDisable : null, replicaAlways, rule, ruleName, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlEnableDisableKeyword enableDisable, PgKeyword rule, SqlName ruleName)
        {
            // Checks in the order EnableDisable, Rule, RuleName and reports only the first null;
            // with rule and ruleName both null the ParamName is "Rule". replicaAlways is an Option
            // and is not checked.
            var memberName = enableDisable is null ? "EnableDisable" : rule is null ? "Rule" : ruleName is null ? "RuleName" : null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, @"PgAlterTableEnableDisableRule must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Does no null checks; the int parameter only keeps this signature apart from the internal
        /// one, and Serializer.CreateObject calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAlterTableEnableDisableRule(SqlEnableDisableKeyword enableDisable, Option<PgReplicaAlwaysKeyword> replicaAlways, PgKeyword rule, SqlName ruleName, int __filler)
            : base(enableDisable, replicaAlways, 0)
        {
            Rule = rule;
            RuleName = ruleName;
        }

        /// <summary>
        /// Same validation as the constructor above, but passes the location info through by
        /// reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAlterTableEnableDisableRule(SqlEnableDisableKeyword enableDisable, Option<PgReplicaAlwaysKeyword> replicaAlways, PgKeyword rule, SqlName ruleName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(enableDisable, rule, ruleName) ? enableDisable : null, replicaAlways, rule, ruleName)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgAlterTableEnableDisableRule(ref LocationInfo locationInfo, SqlEnableDisableKeyword enableDisable, Option<PgReplicaAlwaysKeyword> replicaAlways, PgKeyword rule, SqlName ruleName)
            : base(ref locationInfo, enableDisable, replicaAlways)
        {
            Rule = rule;
            RuleName = ruleName;
        }

        /// <summary>
        /// Error-node constructor; Rule and RuleName stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAlterTableEnableDisableRule(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text, used by NodeFactory.CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgAlterTableEnableDisableRule(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Passes true as isError; NodeFactory.CreateErrorNode uses it for a location-only error
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgAlterTableEnableDisableRule(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgAlterTableEnableDisableRule(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.AlterTableEnableDisableRule;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Children in fixed order; index 1 defers to the Option's own Fill so an absent
            // replica/always keyword is handled there. Any index outside 0–3 throws, matching
            // SlotCount.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.EnableDisable);
                case 1:
                    return this.ReplicaAlways.Fill(ref slot);
                case 2:
                    return slot.Fill(this.Rule);
                case 3:
                    return slot.Fill(this.RuleName);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        /// <summary>
        /// Hides the base class Factory so callers get a factory typed to this node and its
        /// Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<PgAlterTableEnableDisableRule, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Passes null for ruleName so Copy keeps the current RuleName; the Rule keyword is always
        /// carried over.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override PgEnableDisableReplicaAlways CopyEnableDisableReplicaAlways(SqlEnableDisableKeyword enableDisable, ReplicaAlwaysKeyword? replicaAlways, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(enableDisable, replicaAlways, null, trackerTokenSource);
        }

        /// <summary>
        /// Null or valueless arguments keep the current member, so Copy(ruleName: x) returns a node
        /// with the same keywords and only the name changed. Rule cannot be replaced here, and a
        /// replica/always keyword that is present cannot be cleared, because a null replicaAlways
        /// falls back to this.ReplicaAlways.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAlterTableEnableDisableRule Copy(SqlEnableDisableKeyword enableDisable = null, ReplicaAlwaysKeyword? replicaAlways = default(ReplicaAlwaysKeyword?), SqlName ruleName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PgEmit.Instance.CreateAlterTableEnableDisableRule(
                enableDisable == null ? this.EnableDisable : enableDisable,
                replicaAlways.HasValue ? (PgReplicaAlwaysKeyword)replicaAlways.Value : this.ReplicaAlways,
                this.Rule,
                ruleName ?? this.RuleName
            );
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the context to each child in slot order and always builds a new node from
            // the results.
            return PgEmit.Instance.CreateAlterTableEnableDisableRule(
                ctx.Apply<SqlEnableDisableKeyword>(this.EnableDisable),
        ctx.Apply<PgReplicaAlwaysKeyword>(this.ReplicaAlways),
        ctx.Apply<PgKeyword>(this.Rule),
        ctx.Apply<SqlName>(this.RuleName)
    );
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgAlterTableEnableDisableRule, Builder>
        {
            protected override PgAlterTableEnableDisableRule CreateErrorNode(ref LocationInfo location)
            {
                return new PgAlterTableEnableDisableRule(ref location);
            }

            protected override PgAlterTableEnableDisableRule CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgAlterTableEnableDisableRule(text);
            }

            public override Builder CreateBuilder(PgAlterTableEnableDisableRule node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgAlterTableEnableDisableRule>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PgAlterTableEnableDisableRule node, SerializerContext ctx)
            {
                // Order must match the reads in CreateObject: EnableDisable, ReplicaAlways, Rule,
                // RuleName.
                ctx.Write(node.EnableDisable);
                node.ReplicaAlways.Serialize(ctx);
                ctx.Write(node.Rule);
                ctx.Write(node.RuleName);
            }

            protected override PgAlterTableEnableDisableRule CreateObject(SerializerContext ctx)
            {
                // Uses the filler overload, so deserialized members are assigned without null
                // checks.
                return new PgAlterTableEnableDisableRule(
        (SqlEnableDisableKeyword)ctx.Read(),
        Option<PgReplicaAlwaysKeyword>.Read(ctx),
        (PgKeyword)ctx.Read(),
        (SqlName)ctx.Read(),
        0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PgAlterTableEnableDisableRule>
        {
            /// <summary>
            /// Seeds the builder from origin; replicaAlways is set only when the origin has one and
            /// is stored as its Kind. The Rule keyword is not copied into the builder; BuildImpl
            /// keeps it through Origin.Copy.
            /// </summary>
            public Builder(PgAlterTableEnableDisableRule origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.enableDisable = origin.EnableDisable;
        
                    if (origin.ReplicaAlways.HasValue)
                    {
                        this.replicaAlways = (ReplicaAlwaysKeyword)origin.ReplicaAlways.Value.Kind;
                    }
        ruleName.Value = origin.RuleName;
                }
            }

            public override int TypeId => PgConstants.AlterTableEnableDisableRule;

            private SqlEnableDisableKeyword enableDisable;
            public SqlEnableDisableKeyword EnableDisable
            {
                get { return enableDisable; }
                set
                {
                    // Null is accepted when an origin exists, because Copy reads a null
                    // enableDisable as keep the origin's value.
                    if (Origin == null && value == null)
                        throw new ArgumentNullException(nameof(value), @"EnableDisable value can't be null.");
                    enableDisable = value;
                    SetModified();
                }
            }

            private ReplicaAlwaysKeyword? replicaAlways;
            public ReplicaAlwaysKeyword? ReplicaAlways
            {
                get { return replicaAlways; }
                set
                {
                    replicaAlways = value;
                    SetModified();
                }
            }
            /// <summary>
            /// Holds either a value or a nested builder set through SetRuleNameBuilder; BuildImpl
            /// reads it with GetValue.
            /// </summary>
            private Member<SqlName> ruleName;
            public SqlName RuleName
            {
                get => ruleName.Value;
                // Unlike EnableDisable, null is rejected even when the builder has an origin.
                set => ruleName.SetValue(value ?? throw new ArgumentNullException(nameof(value), @"RuleName value can't be null."), this);
            }

            public TBuilder GetRuleNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlName, TNode, TBuilder>(factory, ref ruleName);
            }

            public void SetRuleNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                ruleName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetRuleNameSlot()
            {
                return CreateMemberProxy(this, b => ref b.ruleName);
            }

            protected override PgAlterTableEnableDisableRule BuildImpl()
            {
                // Members left null or without a value keep the origin's values through Copy.
                if (Origin != null)
                    return Origin.Copy(this.enableDisable, this.replicaAlways, ruleName.GetValue(), CopyTrackerToken);
                try
                {
                    // Without an origin the node comes from PgEmit with arguments in a different
                    // order from the constructors, no Rule keyword, and the builder's Comments. A
                    // null required member surfaces as ArgumentNullException and is rethrown
                    // through GetMissingMemberException.
                    return PgEmit.Instance.AlterTableEnableDisableRule(
            this.enableDisable,
            ruleName.GetValue(),
            this.ReplicaAlways,
            Comments
        );
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
