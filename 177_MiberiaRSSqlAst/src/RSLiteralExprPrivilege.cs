/*
 * Models a comma-separated list of SQL expressions used as a privilege, as an immutable node with
 * a single Sequence member. Internal constructors reject a null sequence and then delegate to
 * protected constructors that only assign it; error-node constructors leave it null. The whole
 * sequence fills the node's only slot, and it is serialized through its own Serialize and Read
 * methods. The Builder takes either a whole replacement sequence or edits made through a lazily
 * created SequenceBuilder, and the SequenceBuilder's result wins when building.
 */
#pragma warning disable CS0160
#pragma warning disable CS1591

using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.RS.Sql.Ast
{
    /// <summary>
    /// Object representation of Snowflake sql expansion for:&lt;br/&gt;
    /// LITERAL_EXPR_PRIVILEGE := $List(EXPR, Text(','))
    /// </summary>
    public class RSLiteralExprPrivilege : RSCompound
        , ISqlObjectNamePrivileges
    {
        /// <summary>
        /// The first part of the LITERAL_EXPR_PRIVILEGE expansion.&lt;br/&gt;
        /// This member expands into: EXPR
        /// </summary>
        public readonly Sequence<SqlExpr, SqlComma> Expression; // Derived = false

        #region Internal Members
        public const string NodeName = "LiteralExprPrivilege";

        /// <summary>
        /// Validates and then chains to the filler overload. The ternary always forwards
        /// expression, because MemberValidation either throws or returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSLiteralExprPrivilege(Sequence<SqlExpr, SqlComma> expression)
          : this(MemberValidation(expression) ? expression : null, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<SqlExpr, SqlComma> expression)
        {
            // Only null is rejected; an empty sequence passes this check.
            var argNull = expression == null ? "Expression" : null;
            if (argNull != null) throw new ArgumentNullException(argNull, "RSLiteralExprPrivilege must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int only separates this overload from the validating one, so no null check runs
        /// here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSLiteralExprPrivilege(Sequence<SqlExpr, SqlComma> expression, int __filler)
          : base(0)
        {
            Expression = expression;
        }

        [ExcludeFromCodeCoverage]
        internal RSLiteralExprPrivilege(Sequence<SqlExpr, SqlComma> expression, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(expression) ? expression : null)
        { }

        /// <summary>
        /// Assigns the sequence after the base records the location with the error flag set to
        /// false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSLiteralExprPrivilege(ref LocationInfo locationInfo, Sequence<SqlExpr, SqlComma> expression)
          : base(ref locationInfo, false)
        {
            Expression = expression;
        }

        [ExcludeFromCodeCoverage]
        protected RSLiteralExprPrivilege(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal RSLiteralExprPrivilege(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Passes true as the error flag; Expression keeps its null default in this error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSLiteralExprPrivilege(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected RSLiteralExprPrivilege(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.LiteralExprPrivilege; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // The whole list sits behind index 0, and the sequence fills the slot itself. Any
                // other index throws, which matches SlotCount returning 1.
                case 0: return Expression.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        private static Factory<RSLiteralExprPrivilege, Builder> factory;
        /// <summary>
        /// Created on first access and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<RSLiteralExprPrivilege, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSLiteralExprPrivilege, Builder>
        {
            protected override RSLiteralExprPrivilege CreateErrorNode(ref LocationInfo location) { return new RSLiteralExprPrivilege(ref location); }
            protected override RSLiteralExprPrivilege CreateErrorNode(Sequence<PlainAtom> text) { return new RSLiteralExprPrivilege(text); }
            public override Builder CreateBuilder(RSLiteralExprPrivilege node) { return new Builder(node); }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so composition can find it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSLiteralExprPrivilege>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// The sequence writes itself, and CreateObject reads it back through the matching
            /// Sequence Read method.
            /// </summary>
            protected override void WriteChildren(RSLiteralExprPrivilege node, SerializerContext ctx) { node.Expression.Serialize(ctx); }
            /// <summary>
            /// Uses the filler constructor, so a sequence read back is not null-checked.
            /// </summary>
            protected override RSLiteralExprPrivilege CreateObject(SerializerContext ctx) { return new RSLiteralExprPrivilege(Sequence<SqlExpr, SqlComma>.Read(ctx), 0); }
        }

        /// <summary>
        /// Constant reported by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723832861526L;
        #endregion Internal Members

        #region Copy Members
        [ExcludeFromCodeCoverage]
        public RSLiteralExprPrivilege Copy(Sequence<SqlExpr, SqlComma> expression = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current sequence through ??, so Copy() reproduces the node
            // unchanged.
            var copy = RSEmit.Instance.CreateLiteralExprPrivilege(expression ?? Expression);
            TrackCopy(copy, trackerTokenSource);

            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies ctx to the sequence and builds a new node from the result.
            return RSEmit.Instance.CreateLiteralExprPrivilege(ctx.Apply(Expression));
        }
        #endregion Copy Members

        #region Builder Class
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSLiteralExprPrivilege>
        {
            /// <summary>
            /// Whole-sequence value, seeded from the origin in the constructor.
            /// </summary>
            private Sequence<SqlExpr, SqlComma> expression;
            /// <summary>
            /// Stays null until ExpressionBuilder is first read. Once it is set, its Build result
            /// replaces the expression field when building.
            /// </summary>
            private SequenceBuilder<SqlExpr, SqlComma> expressionBuilder;

            public Builder(RSLiteralExprPrivilege origin = null) : base(origin)
            {
                if (origin != null) this.expression = origin.Expression;
            }

            public override int TypeId { get { return RSConstants.LiteralExprPrivilege; } }

            /// <summary>
            /// Created on first read from the current expression, so edits start from the origin's
            /// list or from any sequence assigned earlier.
            /// </summary>
            public SequenceBuilder<SqlExpr, SqlComma> ExpressionBuilder { get { return expressionBuilder != null ? expressionBuilder : (expressionBuilder = base.CreateSequenceBuilder<SqlExpr, SqlComma>(expression)); } }
            /// <summary>
            /// Setting a sequence discards the SequenceBuilder, so edits made earlier cannot
            /// override the newly assigned value. There is no null check here.
            /// </summary>
            public Sequence<SqlExpr, SqlComma> Expression { get { return expression; } set { expression = value; base.SetModified(); expressionBuilder = null; } }

            protected override RSLiteralExprPrivilege BuildImpl()
            {
                // Prefers the SequenceBuilder's result. If both it and expression are null, Copy
                // falls back to the origin's Expression.
                if (Origin != null) return Origin.Copy(expressionBuilder != null ? expressionBuilder.Build() : expression, CopyTrackerToken);
                // Without an origin only the expression list is passed. A null list leads to an
                // ArgumentNullException, which is rethrown through GetMissingMemberException.
                try { return RSEmit.Instance.LiteralExprPrivilege(expressionBuilder != null ? expressionBuilder.Build() : expression); }
                catch (ArgumentNullException ianx) { throw GetMissingMemberException(ianx); }
            }
        } // class Builder : CompoundBuilder<RSLiteralExprPrivilege>
        #endregion Builder Class
    } // public class RSLiteralExprPrivilege : RSCompound, ...
} // namespace Miberia.RS.Sql.Ast
