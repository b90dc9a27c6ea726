/*
 * Represents a parameter default clause as an immutable syntax node with two children: the Default
 * token, which is either an operator or a keyword, and the Expression it introduces. The internal
 * constructors run MemberValidation before chaining to protected constructors that store the
 * fields, while the serializer and the error constructors skip that check. Tree walkers reach the
 * children through GetSlot in the fixed order Default, then Expression, and the serializer uses
 * the same order. Changes go through Copy, Replace or the nested Builder, each of which emits a
 * new node through PgEmit instead of altering this one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast
{
#pragma warning disable CS1591

    /// <summary>
    /// <para>Terminal symbol kind name: ParameterDefaultExpr </para>
    /// <para>Backing class: PgParameterDefaultExpr </para>
    /// <para>Grammar/Supporting class: ParameterDefaultExpr </para>
    /// <para>Constructor arguments: Default, Expression</para>
    /// </summary>
    public class PgParameterDefaultExpr : PgCompound, ISqlParameterDefaultValue
    {
        public const string NodeName = "ParameterDefaultExpr";

        private const long uniqueKey = 639276723732107248L;

        private static NodeFactory factory = null;

        public readonly Choice<SqlOperator, SqlKeyword> Default;

        public readonly SqlExpr Expression;

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Choice<SqlOperator, SqlKeyword> @default, SqlExpr expression)
        {
            // Checks the members in declaration order and reports only the first null one; the
            // Choice is judged by its Value property, not by the Choice itself.
            string validationFailProperty =
                @default.Value == null ? nameof(Default) :
                (expression is null ? nameof(Expression)
                    : null);
            if (validationFailProperty != null)
            {
                throw new System.ArgumentNullException(validationFailProperty, nameof(PgParameterDefaultExpr) + " must not contain null members.");
            }
            // Returning true lets callers put this check inside a ternary in a constructor
            // initializer, so validation runs before the chained constructor stores anything; the
            // false branch is never taken because a failure throws.
            return true;
        }

        /// <summary>
        /// Creates a new instance of <see cref="PgParameterDefaultExpr"/>.
        /// </summary>
        /// <param name="default">Must not be null.</param>
        /// <param name="expression">Must not be null.</param>
        [ExcludeFromCodeCoverage]
        internal PgParameterDefaultExpr(Choice<SqlOperator, SqlKeyword> @default, SqlExpr expression) : this(MemberValidation(@default, expression) ? @default : default, expression, 0) { }

        /// <summary>
        /// Runs the same validation as the plain internal constructor, but the node also records
        /// the source location passed by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgParameterDefaultExpr(Choice<SqlOperator, SqlKeyword> @default, SqlExpr expression, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@default, expression) ? @default : default, expression) { }

        /// <summary>
        /// Stores the members without validation; the unused int only separates this overload from
        /// the validating one with the same leading parameters, and the serializer calls it
        /// directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgParameterDefaultExpr(Choice<SqlOperator, SqlKeyword> @default, SqlExpr expression, int __filler)
            : base(0)
        {
            Default = @default;
            Expression = expression;
        }

        /// <summary>
        /// Unvalidated counterpart of the located constructor; the false handed to the base is the
        /// isError flag, so the node is not marked as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgParameterDefaultExpr(ref LocationInfo locationInfo, Choice<SqlOperator, SqlKeyword> @default, SqlExpr expression)
            : base(ref locationInfo, false)
        {
            Default = @default;
            Expression = expression;
        }

        /// <summary>
        /// Assigns neither Default nor Expression, whatever isError says, so only the location
        /// reaches the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgParameterDefaultExpr(ref LocationInfo locationInfo, bool isError)
           : base(ref locationInfo, isError)
        {
           
        }

        /// <summary>
        /// Error node built from raw atoms; both members stay unassigned, so GetSlot, Copy and
        /// GetExpressionValue see them as they are.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgParameterDefaultExpr(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node that only carries a location; NodeFactory uses it for CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgParameterDefaultExpr(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {   
        }

        /// <summary>
        /// Creates a new instance of the backing class character incompatible node.
        /// </summary>
        /// <param name="node">Most represent the same node of the constructed type.</param>
        /// <exception cref="ArgumentException">If node character doesn't match the current type.</exception>
        [ExcludeFromCodeCoverage]
        protected PgParameterDefaultExpr(PlainAtom node)
            : base(node)
        {   
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.ParameterDefaultExpr; } }

        /// <summary>
        /// Index 0 is filled by the Choice itself, which puts in whichever of operator or keyword
        /// it holds; index 1 is the expression. Any other index throws, matching SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return Default.Fill(ref slot);
                case 1: return slot.Fill(Expression);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        [ExcludeFromCodeCoverage]
        public static Factory<PgParameterDefaultExpr, PgParameterDefaultExpr.Builder> Factory
        {
            // Created on first access and cached in the static field for later calls.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Creates a new instance of <see cref="PgParameterDefaultExpr"/> with the specified changes
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgParameterDefaultExpr Copy(Choice<SqlOperator, SqlKeyword> @default = default, SqlExpr expression = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A Choice whose Kind equals its default value stands for an argument that was not
            // given, and a null expression likewise keeps the current one; for example
            // Copy(expression: e) keeps Default and swaps only the expression.
            var newNode = PgEmit.Instance.CreateParameterDefaultExpr(@default.Kind == default ? Default : @default
                , expression ?? Expression
            );
            // Hands the new node and the optional token source to TrackCopy, so the copy is
            // recorded against this node.
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer context, and this method always emits a new
            // node, even when no child changed.
            return PgEmit.Instance.CreateParameterDefaultExpr(ctx.Apply(Default)
                , ctx.Apply(Expression)
            );
        }

        public SqlExpr GetExpressionValue()
        {
            return Expression;
        }

        /// <summary>
        /// Supplies error nodes and builders for the shared Factory base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgParameterDefaultExpr, PgParameterDefaultExpr.Builder>
        {
            protected override PgParameterDefaultExpr CreateErrorNode(ref LocationInfo location)
            {
                return new PgParameterDefaultExpr(ref location);
            }

            protected override PgParameterDefaultExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgParameterDefaultExpr(text);
            }

            public override PgParameterDefaultExpr.Builder CreateBuilder(PgParameterDefaultExpr node)
            {
                return new PgParameterDefaultExpr.Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as a serializer delegate; Key ties stored data to this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PgParameterDefaultExpr>
        {
            public override long Key { get { return PgParameterDefaultExpr.uniqueKey; } }

            protected override void WriteChildren(PgParameterDefaultExpr node, SerializerContext ctx)
            {
                // Default serializes itself, which keeps its operator-or-keyword kind, and the
                // expression follows; CreateObject must read in this same order.
                node.Default.Serialize(ctx);
                ctx.Write(node.Expression);
            }

            protected override PgParameterDefaultExpr CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, so a stored null member yields a node
                // without throwing.
                return new PgParameterDefaultExpr(Choice<SqlOperator, SqlKeyword>.Read(ctx), (SqlExpr)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Builder for instances of <see cref="PgParameterDefaultExpr"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgParameterDefaultExpr>
        {
            /// <summary>
            /// Default is held either as a value or through a choice builder; when defaultBuilder
            /// exists, its result wins at build time.
            /// </summary>
            private Choice<SqlOperator, SqlKeyword> @default;

            private ChoiceBuilder<SqlOperator, SqlKeyword> defaultBuilder;

            private Member<SqlExpr> expression;

            public Builder(PgParameterDefaultExpr origin = null) : base(origin)
            {
                if (origin != null)
                {
                    @default = origin.Default;
                    expression.Value = origin.Expression;
                }
            }

            public override int TypeId { get { return PgConstants.ParameterDefaultExpr; } }

            public ChoiceBuilder<SqlOperator, SqlKeyword> DefaultBuilder
            {
                // Created on first access from the current Default and kept until Default is set
                // again.
                get { return defaultBuilder ?? (defaultBuilder = CreateChoiceBuilder(@default)); }
            }

            public Choice<SqlOperator, SqlKeyword> Default
            {
                get { return @default; }
                set 
                { 
                    // Null is accepted only when editing an existing node; setting a value also
                    // drops any pending DefaultBuilder, so that builder cannot override the new
                    // value.
                    if (Origin == null && value.Value == null)
                        throw new ArgumentNullException(nameof(value), nameof(Default) + " value can't be null.");

                    @default = value; SetModified(); defaultBuilder = null; 
                }
            }

            public SqlExpr Expression
            {
                get { return expression.Value; }
                set { expression.SetValue(value ?? throw new ArgumentNullException(nameof(value), nameof(Expression) + " value can't be null."), this); }
            }

            /// <summary>
            /// The expression member can hold either a value or a nested builder; these helpers
            /// expose that builder and a proxy to the member field.
            /// </summary>
            public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref expression);
            public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr => expression.SetBuilder(builder);
            public MemberProxy<SqlExpr> GetExpressionSlot() => CreateMemberProxy<Builder, SqlExpr>(this, m => ref m.expression);

            protected override PgParameterDefaultExpr BuildImpl()
            {
                // With an origin the result is a copy, so untouched members keep the origin's
                // values; a built Default is also written back into @default.
                if (Origin != null)
                    return Origin.Copy(@default: defaultBuilder != null ? (@default = defaultBuilder.Build()) : @default
                        , expression: expression.GetValue(), trackerTokenSource: CopyTrackerToken
                    );

                // Without an origin, a member that was never set makes the emitter throw
                // ArgumentNullException, which is turned into the base builder's missing-member
                // exception.
                try
                {
                    return PgEmit.Instance.ParameterDefaultExpr(@default: defaultBuilder != null ? (@default = defaultBuilder.Build()) : @default
                        , expression: expression.GetValue()
                    );
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }

#pragma warning restore CS1591
}
