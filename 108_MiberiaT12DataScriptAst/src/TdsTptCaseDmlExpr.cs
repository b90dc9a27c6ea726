/*
 * Holds one immutable CASE node whose branches are DML expressions: CASE, WHEN, a search
 * condition, THEN, an expression, an optional ELSE keyword with an optional else expression, and
 * END. The internal constructors check that the six required children are non-null; the two
 * optional members are not checked. GetSlot exposes the eight children as slots 0 to 7, in the
 * same order the Serializer writes and reads them. Builder edits only the search condition, the
 * main expression, the presence of ELSE and the else expression. It either copies an origin node,
 * keeping its keywords, or asks TdsEmit for a new node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using ArgumentNullException = System.ArgumentNullException;
using CultureInfo = System.Globalization.CultureInfo;
using Miberia.T12Data.Sql.Ast;


namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// Error nodes share this type and carry no children.
    /// </summary>
    public class TdsTptCaseDmlExpr : TdsExpr, ITptAst, IAst, Zenletia.Common.Visitor.IVisitable<IAst>, ILocatable
    {
        public readonly TdsKeyword Case;
        public readonly TdsKeyword When;
        /// <summary>
        /// The condition tested after WHEN; it is required, unlike the else branch.
        /// </summary>
        public readonly TdsExpr Searchcondition;
        public readonly TdsKeyword Then;
        public readonly TdsTptDmlExpression Expression;
        /// <summary>
        /// An empty option means the source had no ELSE keyword.
        /// </summary>
        public readonly Option<TdsKeyword> Else;
        /// <summary>
        /// Whether this is set is independent of Else; nothing here checks that the two agree.
        /// </summary>
        public readonly Option<
            TdsTptDmlExpression
        > ElseExpression;
        /// <summary>
        /// The trailing underscore keeps this name separate from the End keyword it stores.
        /// </summary>
        public readonly TdsKeyword End_;
        public const string NodeName = "TptCaseDmlExpr";
        private static NodeFactory factory;
        /// <summary>
        /// Holds the same number that Serializer.Key returns.
        /// </summary>
        private const long uniqueKey = 639276723739136604L;
    
        [ExcludeFromCodeCoverage]
        internal TdsTptCaseDmlExpr(
            TdsKeyword @case
            ,
            TdsKeyword when
            ,
            TdsExpr searchcondition
            ,
            TdsKeyword then
            ,
            TdsTptDmlExpression expression
            ,
            Option<TdsKeyword> @else
            ,
            Option<
                TdsTptDmlExpression
            > elseExpression
            ,
            TdsKeyword end_
        )
          : this((MemberValidation(@case,when,searchcondition,then,expression,end_)) ? @case : null, when, searchcondition, then, expression, @else, elseExpression, end_, 0)
        {
        }
    
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            TdsKeyword @case
            ,
            TdsKeyword when
            ,
            TdsExpr searchcondition
            ,
            TdsKeyword then
            ,
            TdsTptDmlExpression expression
            ,
            TdsKeyword end_
        )
        {
            string __nullMember = null;
            // Checks follow source order and only the first null is named: a node missing both
            // When and End_ reports When.
            if (@case == null) __nullMember = "Case";
            else if (when == null) __nullMember = "When";
            else if (searchcondition == null) __nullMember = "Searchcondition";
            else if (then == null) __nullMember = "Then";
            else if (expression == null) __nullMember = "Expression";
            else if (end_ == null) __nullMember = "End_";
            if (__nullMember != null)
                throw new System.ArgumentNullException(__nullMember, $"TdsTptCaseDmlExpr must not contain null members.");
            return true;
        }
    
        /// <summary>
        /// Stores everything without validation; the final int only tells this overload apart, and
        /// callers pass 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptCaseDmlExpr(
            TdsKeyword @case
            ,
            TdsKeyword when
            ,
            TdsExpr searchcondition
            ,
            TdsKeyword then
            ,
            TdsTptDmlExpression expression
            ,
            Option<TdsKeyword> @else
            ,
            Option<
                TdsTptDmlExpression
            > elseExpression
            ,
            TdsKeyword end_
            ,
            int __filler
        )
          : base(0)
        {
            Case = @case;
            When = when;
            Searchcondition = searchcondition;
            Then = then;
            Expression = expression;
            Else = @else;
            ElseExpression = elseExpression;
            End_ = end_;
        }
    
        [ExcludeFromCodeCoverage]
        internal TdsTptCaseDmlExpr(
            TdsKeyword @case
            ,
            TdsKeyword when
            ,
            TdsExpr searchcondition
            ,
            TdsKeyword then
            ,
            TdsTptDmlExpression expression
            ,
            Option<TdsKeyword> @else
            ,
            Option<
                TdsTptDmlExpression
            > elseExpression
            ,
            TdsKeyword end_
            ,
            ref LocationInfo locationInfo
        )
          : this(ref locationInfo, (MemberValidation(@case,when,searchcondition,then,expression,end_)) ? @case : null, when, searchcondition, then, expression, @else, elseExpression, end_)
        {
        }
    
        /// <summary>
        /// Passing false as isError marks this as a normal node with a source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptCaseDmlExpr(
            ref LocationInfo locationInfo
            ,
            TdsKeyword @case
            ,
            TdsKeyword when
            ,
            TdsExpr searchcondition
            ,
            TdsKeyword then
            ,
            TdsTptDmlExpression expression
            ,
            Option<TdsKeyword> @else
            ,
            Option<
                TdsTptDmlExpression
            > elseExpression
            ,
            TdsKeyword end_
        )
          : base(ref locationInfo, false)
        {
            Case = @case;
            When = when;
            Searchcondition = searchcondition;
            Then = then;
            Expression = expression;
            Else = @else;
            ElseExpression = elseExpression;
            End_ = end_;
        }
    
        [ExcludeFromCodeCoverage]
        protected TdsTptCaseDmlExpr(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected internal TdsTptCaseDmlExpr(Sequence<PlainAtom> text)
          : base(text)
        {
        }
    
        /// <summary>
        /// Builds an error node at a location, with every field left at its default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptCaseDmlExpr(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected TdsTptCaseDmlExpr(PlainAtom node)
          : base(node)
        {
        }
    
    
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdsConstants.TptCaseDmlExpr; }
        }
    
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Case);
                case 1: return slot.Fill(When);
                case 2: return slot.Fill(Searchcondition);
                case 3: return slot.Fill(Then);
                case 4: return slot.Fill(Expression);
                // The option fills the slot itself, so an absent ELSE still takes up index 5.
                case 5: return Else.Fill(ref slot);
                case 6: return ElseExpression.Fill(ref slot);
                case 7: return slot.Fill(End_);
            }
            // Any index outside 0 to 7 throws, which matches SlotCount.
            throw new ArgumentException("Index out of bounds");
        }
    
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 8; } }
    
        [ExcludeFromCodeCoverage]
        public static Factory<TdsTptCaseDmlExpr, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
    
        /// <summary>
        /// A null or absent argument means keep the current value; the keywords other than ELSE are
        /// always reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTptCaseDmlExpr Copy(
            TdsExpr searchcondition = null
            ,
            TdsTptDmlExpression expression = null
            ,
            bool? @else = default(bool?)
            ,
            Option<
                TdsTptDmlExpression
            >? elseExpression = default(Option<
                TdsTptDmlExpression
            >?), ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var newNode = TdsEmit.Instance.CreateTptCaseDmlExpr(
                Case
                , When
                , searchcondition ?? Searchcondition
                , Then
                , expression ?? Expression
                , (@else != null) ? (@else.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.Else : Option.Empty) : Else
                , (elseExpression.HasValue) ? elseExpression.Value : ElseExpression
                , End_
            );
            // Records the copy against the token source, if one is given, before the new node is
            // returned.
            TrackCopy(newNode, trackerTokenSource);return newNode;
        }
    
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, optional ones included, goes through the context before TdsEmit builds
            // the replacement.
            return TdsEmit.Instance.CreateTptCaseDmlExpr(
                ctx.Apply(Case), ctx.Apply(When), ctx.Apply(Searchcondition), ctx.Apply(Then), ctx.Apply(Expression), ctx.Apply(Else), ctx.Apply(ElseExpression), ctx.Apply(End_)
            );
        }
    
        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<TdsTptCaseDmlExpr, Builder>
        {
            protected override TdsTptCaseDmlExpr CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTptCaseDmlExpr(ref location);
            }
    
            protected override TdsTptCaseDmlExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTptCaseDmlExpr(text);
            }
    
            public override Builder CreateBuilder(TdsTptCaseDmlExpr node)
            {
                return new Builder(node);
            }
        }
    
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal sealed class Serializer : CompoundSerializer<TdsTptCaseDmlExpr>
        {
            public override long Key { get { return 639276723739136604L; } }
    
            protected override void WriteChildren(TdsTptCaseDmlExpr node, SerializerContext ctx)
            {
                // The order of these writes must match the reads in CreateObject, or values would
                // be read into the wrong children.
                ctx.Write(node.Case);
                ctx.Write(node.When);
                ctx.Write(node.Searchcondition);
                ctx.Write(node.Then);
                ctx.Write(node.Expression);
                // The options write themselves, so an absent member still takes up its place in
                // the stream.
                node.Else.Serialize(ctx);
                node.ElseExpression.Serialize(ctx);
                ctx.Write(node.End_);
            }
    
            protected override TdsTptCaseDmlExpr CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so a deserialized node skips the null check.
                return new TdsTptCaseDmlExpr(
                    (TdsKeyword)ctx.Read(),
                    (TdsKeyword)ctx.Read(),
                    (TdsExpr)ctx.Read(),
                    (TdsKeyword)ctx.Read(),
                    (TdsTptDmlExpression)ctx.Read(),
                    Option<TdsKeyword>.Read(ctx),
                    Option<TdsTptDmlExpression>.Read(ctx),
                    (TdsKeyword)ctx.Read()
                    , 0
                );
            }
        }
    
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsTptCaseDmlExpr>
        {
            public Builder(TdsTptCaseDmlExpr origin = null)
              : base(origin)
            {
                if (origin != null)
                {
                    // The required children are always copied from origin.
                    searchcondition.Value = origin.Searchcondition;
                    expression.Value = origin.Expression;
                    // @else is set to true only when origin has an ELSE. Otherwise it stays null,
                    // which Copy reads as keep, so an origin without ELSE keeps none.
                    if (origin.Else.HasValue) { @else = origin.Else.HasValue; }
                    if (origin.ElseExpression.HasValue) { elseExpression.Value = origin.ElseExpression.Value; }
                }
            }
    
            public override int TypeId { get { return TdsConstants.TptCaseDmlExpr; } }
    
            private Zenletia.Common.AST.BaseBuilder.Member<
                Miberia.T12Data.Script.Ast.TdsExpr
            > searchcondition;
            public Miberia.T12Data.Script.Ast.TdsExpr Searchcondition
            {
                get { return searchcondition.Value; }
                // A null value is rejected at once, even when an origin exists.
                set { searchcondition.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(Searchcondition)} value can't be null."), this); }
            }
            public TBuilder GetSearchconditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : Miberia.T12Data.Script.Ast.TdsExpr
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a sub-builder for the search condition, created through the given
                // factory and tied to this member.
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref searchcondition);
            }
            public void SetSearchconditionBuilder<TNode>(IAstBuilder<TNode> builder)
              where TNode : Miberia.T12Data.Script.Ast.TdsExpr
            {
                // Attaches a caller-made builder to this member in place of a plain value.
                searchcondition.SetBuilder(builder, this);
            }
            public MemberProxy<
                Miberia.T12Data.Script.Ast.TdsExpr
            > GetSearchconditionSlot()
            {
                // The ref-returning lambda lets the proxy read and change this builder's field
                // directly rather than a copy.
                return CreateMemberProxy(this, b => ref b.searchcondition);
            }
            private Zenletia.Common.AST.BaseBuilder.Member<
                Miberia.T12Data.Script.Ast.TdsTptDmlExpression
            > expression;
            public Miberia.T12Data.Script.Ast.TdsTptDmlExpression Expression
            {
                get { return expression.Value; }
                set { expression.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(Expression)} value can't be null."), this); }
            }
            public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : Miberia.T12Data.Script.Ast.TdsTptDmlExpression
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref expression);
            }
            public Miberia.T12Data.Script.Ast.TdsTptDmlExpression.Builder GetExpressionBuilder()
            {
                // A shortcut that uses the expression type's own factory.
                return GetExpressionBuilder<Miberia.T12Data.Script.Ast.TdsTptDmlExpression, Miberia.T12Data.Script.Ast.TdsTptDmlExpression.Builder>(Miberia.T12Data.Script.Ast.TdsTptDmlExpression.Factory);
            }
            public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
              where TNode : Miberia.T12Data.Script.Ast.TdsTptDmlExpression
            {
                expression.SetBuilder(builder, this);
            }
            public MemberProxy<
                Miberia.T12Data.Script.Ast.TdsTptDmlExpression
            > GetExpressionSlot()
            {
                return CreateMemberProxy(this, b => ref b.expression);
            }
            private bool? @else;
            public bool? Else
            {
                get { return @else; }
                // Unlike the member setters, this marks the builder modified directly and accepts
                // null, which restores keep-as-is.
                set { @else = value; SetModified(); }
            }
            private Zenletia.Common.AST.BaseBuilder.Member<
                Miberia.T12Data.Script.Ast.TdsTptDmlExpression
            > elseExpression;
            public Miberia.T12Data.Script.Ast.TdsTptDmlExpression ElseExpression
            {
                get { return elseExpression.Value; }
                // Null is accepted here, because the else branch is optional.
                set { elseExpression.SetValue(value, this); }
            }
            public TBuilder GetElseExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : Miberia.T12Data.Script.Ast.TdsTptDmlExpression
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref elseExpression);
            }
            public Miberia.T12Data.Script.Ast.TdsTptDmlExpression.Builder GetElseExpressionBuilder()
            {
                return GetElseExpressionBuilder<Miberia.T12Data.Script.Ast.TdsTptDmlExpression, Miberia.T12Data.Script.Ast.TdsTptDmlExpression.Builder>(Miberia.T12Data.Script.Ast.TdsTptDmlExpression.Factory);
            }
            public void SetElseExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
              where TNode : Miberia.T12Data.Script.Ast.TdsTptDmlExpression
            {
                elseExpression.SetBuilder(builder, this);
            }
            public MemberProxy<
                Miberia.T12Data.Script.Ast.TdsTptDmlExpression
            > GetElseExpressionSlot()
            {
                // Gives proxy access to the else expression in the same way as
                // GetSearchconditionSlot.
                return CreateMemberProxy(this, b => ref b.elseExpression);
            }
    
            protected override TdsTptCaseDmlExpr BuildImpl()
            {
                if (this.Origin != null)
                {
                    // If GetValue returns null for a required child, Copy keeps the origin's
                    // child.
                    return Origin.Copy(
                        searchcondition.GetValue(),
                        expression.GetValue(),
                        @else,
                        Zenletia.Common.AST.Option.New(elseExpression.Builder?.Build() ?? elseExpression.Value),
                        this.CopyTrackerToken
                    );
                }
                try
                {
                    // Without an origin, the builder supplies no keywords: only the two required
                    // children, the ELSE choice, the else expression and Comments are passed to
                    // TdsEmit.
                    return TdsEmit.Instance.TptCaseDmlExpr(
                        searchcondition.GetValue(),
                        expression.GetValue(),
                        @else,
                        elseExpression.Builder?.Build() ?? elseExpression.Value,
                        Comments
                    );
                }
                catch (ArgumentNullException exception)
                {
                    // A required child that was never set, such as Searchcondition, surfaces as an
                    // ArgumentNullException and is converted here into the builder's
                    // missing-member error.
                    throw this.GetMissingMemberException(exception);
                }
            }
        }
    }
}
