/*
 * Represents a column option built from a keyword with an optional not-null clause, as an
 * immutable syntax-tree node that can be used where column definition options are expected.
 * Construction, slot access, copying, replacement and serialization follow the same pattern:
 * public constructors reject a missing keyword, protected ones store values as given, and error
 * constructors take only a location or text. The keyword cannot be changed after construction:
 * neither Copy nor the Builder lets a caller supply it. The Builder holds only the optional clause
 * and hands it to Copy or to TSqlEmit.
 */
namespace Miberia.Transact.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Collections.Immutable;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;

    public class TSqlPersistedColumnOption : TSqlCompound, Miberia.AnsiSql.AST.ISqlColumnDefinitionOption, Miberia.AnsiSql.AST.ISqlCompound, Zenletia.Common.AST.ICompound, Zenletia.Common.AST.IAst, Zenletia.Common.Visitor.IVisitable<Zenletia.Common.AST.IAst>, Zenletia.Common.AST.ILocatable, Miberia.AnsiSql.AST.ISql, Miberia.AnsiSql.AST.ISqlOrderSensitiveOption
    {
        /// <summary>
        /// Required keyword; the public constructors reject null, and Copy always carries it over
        /// unchanged.
        /// </summary>
        public readonly TSqlKeyword Persisted;
        /// <summary>
        /// Optional clause; when empty, GetSlot still reports two slots and slot 1 is filled
        /// through the clause's own Fill.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlNotNullClause> NotNullClause;

        public const string NodeName = "PersistedColumnOption";

        private const long uniqueKey = 639276723842192527L;

        /// <summary>
        /// Validation runs inside the initializer; MemberValidation throws on null, so the null
        /// branch of the conditional is never reached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlPersistedColumnOption(TSqlKeyword persisted, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlNotNullClause> notNullClause)
            : this(MemberValidation(persisted) ? persisted : null, notNullClause, 0)
        {
        }

        /// <summary>
        /// Returns true or throws, with the member name as the parameter name, so it can be used as
        /// an expression in constructor chaining.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlKeyword persisted)
        {
            string message = (null == persisted) ? "Persisted" : null;
            if (null != message)
            {
                throw new System.ArgumentNullException(message, "TSqlPersistedColumnOption must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The unused int separates this unvalidated overload from the internal two-argument
        /// constructor; deserialization goes through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlPersistedColumnOption(TSqlKeyword persisted, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlNotNullClause> notNullClause, int __filler)
            : base(0)
        {
            this.Persisted = persisted;
            this.NotNullClause = notNullClause;
        }

        /// <summary>
        /// Validated overload that also records a source location, passed by ref and marked as not
        /// an error in the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlPersistedColumnOption(TSqlKeyword persisted, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlNotNullClause> notNullClause, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(persisted) ? persisted : null, notNullClause)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlPersistedColumnOption(ref Zenletia.Common.AST.LocationInfo locationInfo, TSqlKeyword persisted, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlNotNullClause> notNullClause)
            : base(ref locationInfo, false)
        {
            this.Persisted = persisted;
            this.NotNullClause = notNullClause;
        }

        /// <summary>
        /// Error and placeholder overloads set neither field, so Persisted may be null on such
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlPersistedColumnOption(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlPersistedColumnOption(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Marks the node as an error by passing true to the base; NodeFactory creates error nodes
        /// through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlPersistedColumnOption(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlPersistedColumnOption(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TSqlConstants.PersistedColumnOption; }
        }

        /// <summary>
        /// Slot 0 is the keyword and slot 1 the optional clause, matching SlotCount of 2; any other
        /// index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Persisted);
                case 1:
                    return this.NotNullClause.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        /// <summary>
        /// Filled lazily by the Factory getter and reused after that.
        /// </summary>
        private static NodeFactory factory = null;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlPersistedColumnOption, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlPersistedColumnOption, Builder>
        {
            protected override TSqlPersistedColumnOption CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TSqlPersistedColumnOption(ref location);
            }

            protected override TSqlPersistedColumnOption CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new TSqlPersistedColumnOption(text);
            }

            public override Builder CreateBuilder(TSqlPersistedColumnOption node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Only the clause can be replaced: a null argument keeps the current clause, while a
        /// supplied Option, including an empty one, replaces it. For example, Copy(Option.Empty)
        /// drops the clause and keeps the keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlPersistedColumnOption Copy(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlNotNullClause>? notNullClause = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TSqlPersistedColumnOption node = TSqlEmit.Instance.CreatePersistedColumnOption(
                this.Persisted,
                (notNullClause != null) ? notNullClause.Value : this.NotNullClause);
            // Records the copy against the token source, which may be null.
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Applies the replacer to both children, the keyword included, even though Copy cannot
            // change the keyword.
            return TSqlEmit.Instance.CreatePersistedColumnOption(ctx.Apply(this.Persisted), ctx.Apply(this.NotNullClause));
        }

        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TSqlPersistedColumnOption>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order of keyword then clause must stay in step with CreateObject.
            /// </summary>
            protected override void WriteChildren(TSqlPersistedColumnOption node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Persisted);
                node.NotNullClause.Serialize(ctx);
            }

            protected override TSqlPersistedColumnOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads the children back in the order written and skips null validation by
                // calling the filler constructor.
                return new TSqlPersistedColumnOption((TSqlKeyword)ctx.Read(), Zenletia.Common.AST.Option<SqlNotNullClause>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<TSqlPersistedColumnOption>
        {
            /// <summary>
            /// Only the clause is loaded from the origin; the keyword stays with the origin node
            /// and reaches the result through Copy.
            /// </summary>
            public Builder(TSqlPersistedColumnOption origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.NotNullClause.HasValue)
                    {
                        this.notNullClause.Value = origin.NotNullClause.Value;
                    }
                }
            }

            public override int TypeId
            {
                get { return TSqlConstants.PersistedColumnOption; }
            }

            private Member<Miberia.AnsiSql.AST.SqlNotNullClause> notNullClause;
            public new Miberia.AnsiSql.AST.SqlNotNullClause NotNullClause
            {
                get { return this.notNullClause.Value; }
                set
                {
                    // Null is allowed because the clause is optional.
                    this.notNullClause.SetValue(value, this);
                }
            }
            /// <summary>
            /// Gets a nested builder for the clause, working on the notNullClause field by ref.
            /// </summary>
            public TBuilder GetNotNullClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlNotNullClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlNotNullClause, TNode, TBuilder>(factory, ref this.notNullClause);
            }
            public void SetNotNullClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlNotNullClause
            {
                this.notNullClause.SetBuilder((IAstBuilder<Miberia.AnsiSql.AST.SqlNotNullClause>)builder, this);
            }
            public MemberProxy<Miberia.AnsiSql.AST.SqlNotNullClause> GetNotNullClauseSlot()
            {
                // The static lambda returns a ref to the field, so edits through the proxy reach
                // this builder.
                return CreateMemberProxy(this, static builder => ref builder.notNullClause);
            }

            /// <summary>
            /// A nested clause builder takes priority over a stored value. With an origin, the
            /// result is wrapped in an Option and passed to Copy, so the origin's keyword is kept.
            /// Without an origin, no keyword is passed here, and only the clause and the collected
            /// comments are handed to TSqlEmit.
            /// </summary>
            protected override TSqlPersistedColumnOption BuildImpl()
            {
                if (null != this.Origin)
                {
                    return this.Origin.Copy(Zenletia.Common.AST.Option.New(this.notNullClause.Builder?.Build() ?? this.notNullClause.Value),
                        CopyTrackerToken);
                }

                try
                {
                    return TSqlEmit.Instance.PersistedColumnOption(
                        this.notNullClause.Builder?.Build() ?? this.notNullClause.Value,
                        this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // Turns a null-argument failure during creation into this builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
