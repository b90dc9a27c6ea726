/*
 * Holds the Snowflake form of an SQL IF statement as a syntax-tree node: the base SQL if-statement
 * members plus an opening and a closing parenthesis around the condition. The internal
 * constructors check for null members first, then chain to protected constructors that hand the
 * shared members to the base class and keep the two parentheses here. GetSlot, Replace, the
 * Serializer and Copy all walk the same ten children in one fixed order: If, Lpar, condition,
 * Rpar, Then, statements, else-ifs, else, End_, If2. The nested Builder is a mutable editor for
 * condition, statements, else-ifs and else, and it produces a new node through Copy or SfEmit.
 */
#nullable disable
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

using static Miberia.SnowFlake.Sql.Ast.SfConstants;

namespace Miberia.SnowFlake.Sql.Ast
{
    public partial class SfIfStatement: SqlIfStatement, ISfCompound
    {
        /// <summary>
        /// Opening parenthesis of the condition, marked by Compound.After as the member that
        /// follows If.
        /// </summary>
        [Compound.After("If")]
        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// Closing parenthesis, marked as the member that follows the condition expression.
        /// </summary>
        [Compound.After("ConditionalExpression")]
        public readonly SqlPunctuator Rpar;

        public const string NodeName = "IfStatement";

        /// <summary>
        /// Filled once by the static constructor and read by every instance constructor.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Reads SfLanguageServices.InitToken the first time this type is initialized, so that
        /// class's static members are touched before any node is created.
        /// </summary>
        static SfIfStatement()
        {
            InitToken = SfLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        internal SfIfStatement(
            SqlKeyword @if,
            SqlPunctuator lpar,
            SqlExpr conditionalExpression,
            SqlPunctuator rpar,
            SqlKeyword then,
            Sequence<ISqlStatement> statements,
            Sequence<SqlElseIf> elseIf,
            Option<SqlElse> @else,
            SqlKeyword end_,
            SqlKeyword if2)
            : this(MemberValidation(@if, lpar, conditionalExpression, rpar, then, statements, elseIf, end_, if2) ? @if : null,
                lpar,
                conditionalExpression,
                rpar,
                then,
                statements,
                elseIf,
                @else,
                end_,
                if2,
                0)
        { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword @if,
            SqlPunctuator lpar,
            SqlExpr conditionalExpression,
            SqlPunctuator rpar,
            SqlKeyword then,
            Sequence<ISqlStatement> statements,
            Sequence<SqlElseIf> elseIf,
            SqlKeyword end_,
            SqlKeyword if2)
        {
            string memberName;
            if (@if == null)
            {
                memberName = "If";
            }
            else if (lpar == null)
            {
                memberName = "Lpar";
            }
            else if (conditionalExpression == null)
            {
                memberName = "ConditionalExpression";
            }
            else if (rpar == null)
            {
                memberName = "Rpar";
            }
            else if (then == null)
            {
                memberName = "Then";
            }
            else if (statements == null)
            {
                memberName = "Statements";
            }
            else if (elseIf == null)
            {
                memberName = "ElseIf";
            }
            else if (end_ == null)
            {
                memberName = "End_";
            }
            else
            {
                // Reaching this branch means every earlier member is set, so null here means
                // validation passed.
                memberName = ((if2 == null) ? "If2" : null);
            }
            string propertyName = memberName;
            if (propertyName != null)
            {
                // The member name goes into the exception's parameter name, and the builder can
                // turn that into a missing-member error.
                throw new ArgumentNullException(propertyName, "SfIfStatement must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Performs no null checks itself. The serializer calls it directly, and the validating
        /// constructors chain to it after checking. The base constructor gets every member except
        /// the two parentheses, which exist only in this subclass.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfIfStatement(SqlKeyword @if,
            SqlPunctuator lpar,
            SqlExpr conditionalExpression,
            SqlPunctuator rpar,
            SqlKeyword then,
            Sequence<ISqlStatement> statements,
            Sequence<SqlElseIf> elseIf,
            Option<SqlElse> @else,
            SqlKeyword end_,
            SqlKeyword if2,
            int __filler)
            : base(@if,
                conditionalExpression,
                then,
                statements,
                elseIf,
                @else,
                end_,
                if2,
                0)
        {
            // Reading the static field makes sure type initialization has completed before the
            // node is used.
            _ = InitToken;
            Lpar = lpar;
            Rpar = rpar;
        }

        /// <summary>
        /// Same validation as the other internal constructor, but source location information is
        /// passed by reference down to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfIfStatement(
            SqlKeyword @if,
            SqlPunctuator lpar,
            SqlExpr conditionalExpression,
            SqlPunctuator rpar,
            SqlKeyword then,
            Sequence<ISqlStatement> statements,
            Sequence<SqlElseIf> elseIf,
            Option<SqlElse> @else,
            SqlKeyword end_,
            SqlKeyword if2,
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@if, lpar, conditionalExpression, rpar, then, statements, elseIf, end_, if2) ? @if : null, 
                  lpar,
                  conditionalExpression,
                  rpar,
                  then,
                  statements,
                  elseIf,
                  @else,
                  end_,
                  if2)
        { }

        /// <summary>
        /// Location-aware counterpart of the filler constructor: it passes the shared members and
        /// the location to the base and stores the parentheses locally.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfIfStatement(
            ref LocationInfo locationInfo,
            SqlKeyword @if,
            SqlPunctuator lpar,
            SqlExpr conditionalExpression,
            SqlPunctuator rpar,
            SqlKeyword then,
            Sequence<ISqlStatement> statements,
            Sequence<SqlElseIf> elseIf,
            Option<SqlElse> @else,
            SqlKeyword end_,
            SqlKeyword if2)
            : base(ref locationInfo,
                @if,
                conditionalExpression,
                then,
                statements,
                elseIf,
                @else,
                end_,
                if2)
        {
            _ = InitToken;
            Lpar = lpar;
            Rpar = rpar;
        }

        /// <summary>
        /// Builds a node that carries only a location and an error flag. Lpar and Rpar stay null
        /// here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfIfStatement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { _ = InitToken; }

        /// <summary>
        /// Error node built from raw atom text. NodeFactory uses it when no structured members are
        /// available.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfIfStatement(Sequence<PlainAtom> text)
            : base(text) { _ = InitToken; }

        /// <summary>
        /// Shortcut for an error node at a location, with isError always true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfIfStatement(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true) { _ = InitToken; }

        /// <summary>
        /// Builds a node around a single PlainAtom through the base constructor. No members are
        /// set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfIfStatement(PlainAtom node)
            : base(node) { _ = InitToken; }

        /// <summary>
        /// IfStatement is the constant brought in from SfConstants through the using static
        /// directive.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => IfStatement;

        /// <summary>
        /// Maps child positions 0 to 9 in source order. For example, index 3 returns Rpar and index
        /// 10 throws. Sequence and option children fill the slot themselves. Keep this in step with
        /// SlotCount and with the serializer order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            return index switch
            {
                0 => slot.Fill(If),
                1 => slot.Fill(Lpar),
                2 => slot.Fill(ConditionalExpression),
                3 => slot.Fill(Rpar),
                4 => slot.Fill(Then),
                5 => Statements.Fill(ref slot),
                6 => ElseIf.Fill(ref slot),
                7 => Else.Fill(ref slot),
                8 => slot.Fill(End_),
                9 => slot.Fill(If2),
                _ => throw new ArgumentException("Index out of bounds"),
            };
        }

        /// <summary>
        /// Must equal the number of cases GetSlot handles before its default throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 10;

        /// <summary>
        /// Hides the base class Factory. The NodeFactory is created on first access and then reused
        /// from the cached field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<SfIfStatement, Builder> Factory => factory ?? (factory = new NodeFactory());
        private static NodeFactory factory;

        /// <summary>
        /// Lets base-class code copy the node while keeping the Snowflake type, so the parentheses
        /// survive the copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlBaseIf CopyBaseIf(
            SqlExpr conditionalExpression,
            Sequence<ISqlStatement> statements,
            Sequence<SqlElseIf> elseIf,
            Zenletia.Common.AST.Option<SqlElse>? @else,
            ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(conditionalExpression, statements, elseIf, @else, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public SfIfStatement Copy(
            SqlExpr? conditionalExpression = null,
            Sequence<ISqlStatement>? statements = null,
            Sequence<SqlElseIf>? elseIf = null,
            Option<SqlElse>? @else = null,
            ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var ifStatement = SfEmit.Instance.CreateIfStatement(If,
                Lpar,
                conditionalExpression ?? ConditionalExpression,
                Rpar,
                Then,
                statements ?? Statements,
                elseIf ?? ElseIf,
                @else.HasValue ? @else.Value : Else,
                End_,
                If2);
            // Records the link between the original and the copy, using the optional tracker token
            // source.
            TrackCopy(ifStatement, trackerTokenSource);
            return ifStatement;
        }

        /// <summary>
        /// Runs the replacer context over every child in slot order and builds a new node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateIfStatement(ctx.Apply(If),
                ctx.Apply(Lpar),
                ctx.Apply(ConditionalExpression),
                ctx.Apply(Rpar),
                ctx.Apply(Then),
                ctx.Apply(Statements),
                ctx.Apply(ElseIf),
                ctx.Apply(Else),
                ctx.Apply(End_),
                ctx.Apply(If2));
        }

        /// <summary>
        /// Ties this node to the Snowflake language services singleton.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => SfLanguageServices.Instance;

        /// <summary>
        /// Supplies the error-node and builder constructors that the generic Factory needs for this
        /// type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfIfStatement, Builder>
        {
            protected override SfIfStatement CreateErrorNode(ref LocationInfo location)
            {
                return new SfIfStatement(ref location);
            }

            protected override SfIfStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfIfStatement(text);
            }

            public override Builder CreateBuilder(SfIfStatement node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate so MEF composition can find this serializer.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SfIfStatement>
        {
            /// <summary>
            /// Key identifies this serializer and returns the fixed constant below.
            /// </summary>
            public override long Key { get; } = uniqueKey;
            private const long uniqueKey = 639276724023044400L;

            /// <summary>
            /// Writes children in the GetSlot order. CreateObject reads them back in exactly this
            /// order, so both methods must change together.
            /// </summary>
            protected override void WriteChildren(SfIfStatement node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.If);
                ctx.Write<SqlPunctuator>(node.Lpar);
                ctx.Write<SqlExpr>(node.ConditionalExpression);
                ctx.Write<SqlPunctuator>(node.Rpar);
                ctx.Write<SqlKeyword>(node.Then);
                node.Statements.Serialize(ctx);
                node.ElseIf.Serialize(ctx);
                node.Else.Serialize(ctx);
                ctx.Write<SqlKeyword>(node.End_);
                ctx.Write<SqlKeyword>(node.If2);
            }

            /// <summary>
            /// Reads children in write order and passes 0 to reach the filler constructor, so null
            /// checks are skipped during deserialization.
            /// </summary>
            protected override SfIfStatement CreateObject(SerializerContext ctx)
            {
                return new SfIfStatement(
                    (SqlKeyword)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    (SqlExpr)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    Sequence<ISqlStatement>.Read(ctx),
                    Sequence<SqlElseIf>.Read(ctx),
                    Option<SqlElse>.Read(ctx),
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        new public partial class Builder : CompoundBuilder<SfIfStatement>
        {

            /// <summary>
            /// Copies only the editable members from origin. Keywords and parentheses are not held
            /// in the builder; BuildImpl recovers them through Origin.Copy. The else member is set
            /// only when origin has one.
            /// </summary>
            public Builder(SfIfStatement origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    conditionalExpression.Value = origin.ConditionalExpression;
                    statements = origin.Statements;
                    elseIf = origin.ElseIf;
                    if (origin.Else.HasValue)
                        @else.Value = origin.Else.Value;
                }
            }

            public override int TypeId => IfStatement;

            private BaseBuilder.Member<SqlExpr> conditionalExpression;
            /// <summary>
            /// The setter throws on null, so a built node never gets a null condition through this
            /// property.
            /// </summary>
            public SqlExpr ConditionalExpression { get => conditionalExpression.Value; set => conditionalExpression.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ConditionalExpression value can't be null."), this); }
            public TBuilder GetConditionalExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref conditionalExpression);
            public void SetConditionalExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr => conditionalExpression.SetBuilder(builder, this);
            public MemberProxy<SqlExpr> GetConditionalExpressionSlot() => CreateMemberProxy(this, b => ref b.conditionalExpression);
            
            private Sequence<ISqlStatement> statements;
            private SequenceBuilder<ISqlStatement> statementsBuilder;
            /// <summary>
            /// Created lazily from the current statements the first time it is requested. BuildImpl
            /// prefers its result over the plain field.
            /// </summary>
            public SequenceBuilder<ISqlStatement> StatementsBuilder => statementsBuilder ?? (statementsBuilder = CreateSequenceBuilder(statements));
            /// <summary>
            /// Assigning a new sequence throws away any pending sequence builder, so earlier edits
            /// made through it can't override the new value.
            /// </summary>
            public Sequence<ISqlStatement> Statements { get => statements; set { statements = value; SetModified(); statementsBuilder = null; } }

            private Sequence<SqlElseIf> elseIf;
            private SequenceBuilder<SqlElseIf> elseIfBuilder;
            /// <summary>
            /// Works the same way as StatementsBuilder, but for the else-if sequence.
            /// </summary>
            public SequenceBuilder<SqlElseIf> ElseIfBuilder => elseIfBuilder ?? (elseIfBuilder = CreateSequenceBuilder(elseIf));
            public Sequence<SqlElseIf> ElseIf { get => elseIf; set { elseIf = value; SetModified(); elseIfBuilder = null; } }

            private BaseBuilder.Member<SqlElse> @else;
            /// <summary>
            /// Unlike the condition, this setter accepts null, because the else clause is optional.
            /// </summary>
            public SqlElse Else { get => @else.Value; set => @else.SetValue(value, this); }
            public TBuilder GetElseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlElse where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref @else);
            /// <summary>
            /// Shortcut that uses SqlElse's own factory to get a builder for the else clause.
            /// </summary>
            public SqlElse.Builder GetElseBuilder() => GetElseBuilder(SqlElse.Factory);
            public void SetElseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlElse => @else.SetBuilder(builder, this);
            public MemberProxy<SqlElse> GetElseSlot() => CreateMemberProxy(this, b => ref b.@else);
            

            /// <summary>
            /// A pending sub-builder wins over the stored value for every member. With an origin,
            /// Copy keeps the original keywords and parentheses, and the else result is wrapped in
            /// Option.New. Without an origin, SfEmit.IfStatement builds a fresh node from only the
            /// editable members and Comments.
            /// </summary>
            protected override SfIfStatement BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(conditionalExpression.GetValue(), statementsBuilder?.Build() ?? statements, elseIfBuilder?.Build() ?? elseIf,
                        Zenletia.Common.AST.Option.New(@else.Builder?.Build() ?? @else.Value), CopyTrackerToken);
                try
                {
                    return SfEmit.Instance.IfStatement(conditionalExpression.GetValue(), statementsBuilder?.Build() ?? statements, elseIfBuilder?.Build() ?? elseIf,
                        @else.Builder?.Build() ?? @else.Value, Comments);
                }
                catch (ArgumentNullException x)
                {
                    // Converts the null-member failure from SfEmit into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(x);
                }
            }
        }
    }

}
