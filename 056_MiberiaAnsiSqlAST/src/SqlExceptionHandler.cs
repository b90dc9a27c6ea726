/*
 * Represents one WHEN … THEN handler clause as a syntax node with readonly fields: an optional
 * WHEN keyword, a comma-separated list of exception conditions, an optional THEN keyword and the
 * statements to run. The two internal constructors reject a null condition list or statement list,
 * while the serializer rebuilds nodes through the unvalidated filler constructor. Slot access,
 * serialization and Replace all walk the four children in one fixed order. The nested Builder
 * collects edits and turns them into either a copy of its origin node or a fresh node made through
 * SqlEmit.
 */
using System.Linq;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public class SqlExceptionHandler : SqlCompound, IScopeDefining
    {
        public readonly Option<SqlKeyword> When;
        public readonly Sequence<SqlExceptionCondition, SqlComma> Condition;
        public readonly Option<SqlKeyword> Then;
        public readonly Sequence<ISqlStatement> Statements;

        public const string NodeName = "ExceptionHandler";

        /// <summary>
        /// Claims this handler as the scope only for a node that is directly one of its Statements,
        /// compared by reference; a node among the conditions, or anything else, gets null.
        /// </summary>
        public (CoverageKind, ICompound)? GetScope(ICompound childBelow)
        {
            if (!Statements.Any(statement => statement == childBelow))
            {
                return null;
            }

            return (CoverageKind.EXCEPTION_HANDLER, this);
        }

        #region AST Implementation
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723486158024L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<SqlExceptionCondition, SqlComma> condition, Sequence<ISqlStatement> statements)
        {

            var member_error = condition is null ? "Condition" : statements is null ? "Statements" : null;
            if (member_error != null)
                throw new System.ArgumentNullException(member_error, "SqlExceptionHandler must not contain null members.");
            return true;
        }

        /// <summary>
        /// Validates before any field is set, then forwards to the filler constructor; e.g. a null
        /// statements list throws naming Statements.
        /// </summary>
        internal SqlExceptionHandler(Option<SqlKeyword> when, Sequence<SqlExceptionCondition, SqlComma> condition, Option<SqlKeyword> then, Sequence<ISqlStatement> statements) : this(MemberValidation(condition, statements) ? when : default, condition, then, statements, 0) { }

        /// <summary>
        /// Same validation, but forwards the given location to the location-aware constructor.
        /// </summary>
        internal SqlExceptionHandler(Option<SqlKeyword> when, Sequence<SqlExceptionCondition, SqlComma> condition, Option<SqlKeyword> then, Sequence<ISqlStatement> statements, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(condition, statements) ? when : default, condition, then, statements) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlExceptionHandler(Option<SqlKeyword> when, Sequence<SqlExceptionCondition, SqlComma> condition, Option<SqlKeyword> then, Sequence<ISqlStatement> statements, int __filler) : base(0)
        {
            this.When = when;
            this.Condition = condition;
            this.Then = then;
            this.Statements = statements;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlExceptionHandler(ref LocationInfo locationInfo, Option<SqlKeyword> when, Sequence<SqlExceptionCondition, SqlComma> condition, Option<SqlKeyword> then, Sequence<ISqlStatement> statements) : base(ref locationInfo, isError: false)
        {
            this.When = when;
            this.Condition = condition;
            this.Then = then;
            this.Statements = statements;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlExceptionHandler(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlExceptionHandler(Sequence<PlainAtom> text) : base(text)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlExceptionHandler(ref LocationInfo locationInfo) : this(ref locationInfo, isError: true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlExceptionHandler(PlainAtom node): base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.ExceptionHandler;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return When.Fill(ref slot);
                case 1: return Condition.Fill(ref slot);
                case 2: return Then.Fill(ref slot);
                case 3: return Statements.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlExceptionHandler, Builder> Factory => factory ?? (factory = new NodeFactory());

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlExceptionHandler Copy(bool? when = default, Sequence<SqlExceptionCondition, SqlComma> condition = null, bool? then = default, Sequence<ISqlStatement> statements = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var sqlExceptionHandler = SqlEmit.Instance.CreateExceptionHandler(when != null ? when.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.When : (Option<SqlKeyword>)Option.Empty : this.When, condition is null ? this.Condition : condition, then != null ? then.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.Then : (Option<SqlKeyword>)Option.Empty : this.Then, statements is null ? this.Statements : statements);
            TrackCopy(sqlExceptionHandler, trackerTokenSource);
            return sqlExceptionHandler;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Rebuilds the node from each child after the context has been applied to it, in slot
            // order.
            return SqlEmit.Instance.CreateExceptionHandler(ctx.Apply(this.When), ctx.Apply(this.Condition), ctx.Apply(this.Then), ctx.Apply(this.Statements));
        }

        #region Factory
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory: Zenletia.Common.AST.Factory<SqlExceptionHandler, Builder>
        {
            protected override SqlExceptionHandler CreateErrorNode(ref LocationInfo location)
            {
                return new SqlExceptionHandler(ref location);
            }
            protected override SqlExceptionHandler CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlExceptionHandler(text);
            }
            public override Builder CreateBuilder(SqlExceptionHandler node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlExceptionHandler>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// Writes children in slot order; CreateObject must read them back in exactly this
            /// order.
            /// </summary>
            protected override void WriteChildren(SqlExceptionHandler node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                node.When.Serialize(ctx);
                node.Condition.Serialize(ctx);
                node.Then.Serialize(ctx);
                node.Statements.Serialize(ctx);
            }
            protected override SqlExceptionHandler CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Goes through the filler constructor, so nothing read back is checked for null
                // here.
                return new SqlExceptionHandler(Option<SqlKeyword>.Read(ctx), Sequence<SqlExceptionCondition, SqlComma>.Read(ctx), Option<SqlKeyword>.Read(ctx), Sequence<ISqlStatement>.Read(ctx), 0);
            }
        }
        #endregion
        #endregion
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlExceptionHandler>
        {
            #region Fields
            /// <summary>
            /// when and then are true to have the keyword, false to drop it, or null to keep
            /// Origin's value when copying.
            /// </summary>
            private bool? when;
            private Sequence<SqlExceptionCondition, SqlComma> condition;
            private Zenletia.Common.AST.SequenceBuilder<SqlExceptionCondition, SqlComma> conditionBuilder;
            private bool? then;
            private Sequence<ISqlStatement> statements;
            private Zenletia.Common.AST.SequenceBuilder<ISqlStatement> statementsBuilder;
            #endregion
            /// <summary>
            /// Only a present keyword is recorded, as true; an absent one stays null, which Copy
            /// treats as keep, giving the same empty result.
            /// </summary>
            public Builder(Miberia.AnsiSql.AST.SqlExceptionHandler origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.When.HasValue)
                        this.when = origin.When.HasValue;
                    this.condition = origin.Condition;
                    if (origin.Then.HasValue)
                        this.then = origin.Then.HasValue;
                    this.statements = origin.Statements;
                }
            }

            public override int TypeId => SqlConstants.ExceptionHandler;

            #region Properties

            #region When
            public bool? When
            {
                get => when;
                set
                {
                    when = value;
                    SetModified();
                }
            }
            #endregion
            #region Condition
            /// <summary>
            /// Created lazily from the current condition list; once it exists, BuildImpl uses its
            /// output instead of the condition field.
            /// </summary>
            public Zenletia.Common.AST.SequenceBuilder<SqlExceptionCondition, SqlComma> ConditionBuilder => conditionBuilder ?? (conditionBuilder = CreateSequenceBuilder<SqlExceptionCondition, SqlComma>(condition));
            public Sequence<SqlExceptionCondition, SqlComma> Condition
            {
                get => condition;
                set
                {
                    condition = value;
                    SetModified();
                    // Dropping the builder lets the newly set list win; a surviving builder would
                    // otherwise override it in BuildImpl.
                    conditionBuilder = null; // Invalidate the builder
                }
            }
            #endregion
            #region Then
            public bool? Then
            {
                get => then;
                set
                {
                    then = value;
                    SetModified();
                }
            }
            #endregion
            #region Statements
            /// <summary>
            /// Same lazy pattern as ConditionBuilder, seeded from the current statements.
            /// </summary>
            public Zenletia.Common.AST.SequenceBuilder<ISqlStatement> StatementsBuilder => statementsBuilder ?? (statementsBuilder = CreateSequenceBuilder<ISqlStatement>(statements));
            public Sequence<ISqlStatement> Statements
            {
                get => statements;
                set
                {
                    statements = value;
                    SetModified();
                    // Same reason as for Condition: stale builder edits would otherwise replace
                    // the list just set.
                    statementsBuilder = null; // Invalidate the builder
                }
            }
            #endregion
            #endregion

            /// <summary>
            /// With an origin, null flags and lists fall back to the origin's values through Copy.
            /// Without one, SqlEmit builds the node with the collected comments, and a null list
            /// surfaces as ArgumentNullException, which is rethrown as the missing-member
            /// exception.
            /// </summary>
            protected override SqlExceptionHandler BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(when, conditionBuilder?.Build() ?? condition, then, statementsBuilder?.Build() ?? statements, CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.ExceptionHandler(when, conditionBuilder?.Build() ?? condition, then, statementsBuilder?.Build() ?? statements, Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

}
