/*
 * Represents a SQL OVERLAY call, `OVERLAY(text PLACING substring FROM start [FOR ...] [USING
 * ...])`, as an immutable syntax-tree node. It keeps every keyword, punctuator and operand in
 * readonly fields. Slot access, replacement and serialization all walk the ten members in the same
 * source order, so those three sequences must stay aligned. The nested Builder edits the operands
 * and produces a new node in one of two ways: it copies an origin node, or it asks SqlEmit for a
 * fresh node. Accept lowers the node to a generic "OVERLAY" call for expression visitors.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Snowflake.SnowConvert.Testbed.Contracts;
namespace Miberia.AnsiSql.AST
{
	[Category("Functions & Expressions")]
    [GrammarElement("OVERLAY")]
    public class SqlOverlayFunction: SqlStringValueFunctionExpr
	{
        /// <summary>
        /// The validating internal constructors require every token and operand field to be
        /// non-null, except the two optional clauses. Error-node constructors leave all fields
        /// unset.
        /// </summary>
        public readonly SqlKeyword Overlay;
        public readonly SqlPunctuator Lpar;
        public readonly SqlExpr Text;
        public readonly SqlKeyword Placing;
        public readonly SqlExpr SubString;
        public readonly SqlKeyword From;
        public readonly SqlExpr StartPosition;
        /// <summary>
        /// The FOR and USING parts are optional and wrapped in Option. Only the FOR clause's
        /// expression ever reaches a visitor through Accept.
        /// </summary>
        public readonly Option<SqlForExprPostArgument> ForClause;
        public readonly Option<SqlOverlayUsingExpression> UsingClause;
        public readonly SqlPunctuator Rpar;

        public const string NodeName = "OverlayFunction";

        /// <summary>
        /// This field is created on the first read of the Factory property and reused after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// The serializer returns this value as its Key.
        /// </summary>
        private const long uniqueKey = 639276723485777251L;

        /// <summary>Gets a value indicating whether this instance is a value call.</summary>
        public override bool IsValueCall => true;

        /// <summary>
        /// Arguments are collected in source order: Text, SubString, StartPosition, then the FOR
        /// expression if there is one. For example, OVERLAY(a PLACING b FROM 3 FOR 2) becomes
        /// Call("OVERLAY", [a, b, 3, 2]), and without FOR it is a three-argument call. The USING
        /// clause is never passed on.
        /// </summary>
        public override ValueNode Accept(IValueExpressionVisitor visitor)
        {
            var arguments = new List<SqlExpr> { Text, SubString, StartPosition };
            // Both checks are needed: the Option must be present, and its Expr must be non-null. A
            // FOR clause without an expression adds no fourth argument.
            if (ForClause.HasValue && ForClause.Value.Expr != null) {
                arguments.Add(ForClause.Value.Expr);
            }
            return visitor.Call("OVERLAY", arguments);
        }

        /// <summary>
        /// This precedence is reported to code that decides on parenthesization, and the node
        /// counts as a unary-level expression.
        /// </summary>
        protected internal override Precedence Precedence => Precedence.Unary;

        /// <summary>
        /// Validation runs inside the constructor chain, before any field is assigned.
        /// MemberValidation either returns true or throws, so the ternary always passes `overlay`
        /// through. The trailing 0 only selects the non-validating overload below.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlOverlayFunction(SqlKeyword overlay, SqlPunctuator lpar, SqlExpr text, SqlKeyword placing, SqlExpr subString, SqlKeyword from, SqlExpr startPosition, Option<SqlForExprPostArgument> forClause, Option<SqlOverlayUsingExpression> usingClause, SqlPunctuator rpar)
            : this(MemberValidation(overlay, lpar, text, placing, subString, from, startPosition, rpar) ? overlay : null, lpar, text, placing, subString, from, startPosition, forClause, usingClause, rpar, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword overlay, SqlPunctuator lpar, SqlExpr text, SqlKeyword placing, SqlExpr subString, SqlKeyword from, SqlExpr startPosition, SqlPunctuator rpar)
        {
            // The conditional chain finds the first null member in declaration order. If both
            // `text` and `rpar` are null, the exception names "Text". The Option-typed clauses are
            // not checked.
            string memberName = overlay is null ? "Overlay" :
                lpar is null ? "Lpar" :
                text is null ? "Text" :
                placing is null ? "Placing" :
                subString is null ? "SubString" :
                from is null ? "From" :
                startPosition is null ? "StartPosition" :
                rpar is null ? "Rpar" :
                null;
            // A non-null name means some required member was missing. The exception carries that
            // member's name as its parameter name.
            if (memberName != null) {
                throw new System.ArgumentNullException(memberName, "SqlOverlayFunction must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// This constructor does not validate. The serializer calls it directly, so deserialized
        /// nodes skip the null check. The `__filler` parameter exists only to make this signature
        /// distinct from the internal one.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlOverlayFunction(SqlKeyword overlay, SqlPunctuator lpar, SqlExpr text, SqlKeyword placing, SqlExpr subString, SqlKeyword from, SqlExpr startPosition, Option<SqlForExprPostArgument> forClause, Option<SqlOverlayUsingExpression> usingClause, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            Overlay = overlay;
            Lpar = lpar;
            Text = text;
            Placing = placing;
            SubString = subString;
            From = from;
            StartPosition = startPosition;
            ForClause = forClause;
            UsingClause = usingClause;
            Rpar = rpar;
        }

        /// <summary>
        /// This is the same validating path as the first internal constructor, but it also passes
        /// source location information to the base class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlOverlayFunction(SqlKeyword overlay, SqlPunctuator lpar, SqlExpr text, SqlKeyword placing, SqlExpr subString, SqlKeyword from, SqlExpr startPosition, Option<SqlForExprPostArgument> forClause, Option<SqlOverlayUsingExpression> usingClause, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(overlay, lpar, text, placing, subString, from, startPosition, rpar) ? overlay : null, lpar, text, placing, subString, from, startPosition, forClause, usingClause, rpar)
        {
        }

        /// <summary>
        /// Passing false to the base constructor marks the node as a regular node rather than an
        /// error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlOverlayFunction(ref LocationInfo locationInfo, SqlKeyword overlay, SqlPunctuator lpar, SqlExpr text, SqlKeyword placing, SqlExpr subString, SqlKeyword from, SqlExpr startPosition, Option<SqlForExprPostArgument> forClause, Option<SqlOverlayUsingExpression> usingClause, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            Overlay = overlay;
            Lpar = lpar;
            Text = text;
            Placing = placing;
            SubString = subString;
            From = from;
            StartPosition = startPosition;
            ForClause = forClause;
            UsingClause = usingClause;
            Rpar = rpar;
        }

        /// <summary>
        /// This constructor sets the error flag from the caller, and all member fields stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlOverlayFunction(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {}

        /// <summary>Initializes a new instance compound error node.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlOverlayFunction(Sequence<PlainAtom> text)
            : base(text) {}

        /// <summary>
        /// This is the location-only error constructor; it always passes true as the error flag.
        /// NodeFactory.CreateErrorNode uses it, and the resulting node has no members set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlOverlayFunction(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {}

        /// <summary>Initializes a new instance compound error node.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlOverlayFunction(PlainAtom node)
            : base(node) {}

        /// <summary>
        /// This value matches the Builder's TypeId, so nodes and builders of this kind share one
        /// type constant.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.OverlayFunction;

        /// <summary>
        /// Slot indexes 0–9 follow the field order. Slots 7 and 8 delegate to Option.Fill so that
        /// an absent clause is handled by the Option itself. Any other index throws
        /// ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Overlay);
                case 1: return slot.Fill(Lpar);
                case 2: return slot.Fill(Text);
                case 3: return slot.Fill(Placing);
                case 4: return slot.Fill(SubString);
                case 5: return slot.Fill(From);
                case 6: return slot.Fill(StartPosition);
                case 7: return ForClause.Fill(ref slot);
                case 8: return UsingClause.Fill(ref slot);
                case 9: return slot.Fill(Rpar);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// This count must stay equal to the number of cases in GetSlot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 10;

        /// <summary>Gets a factory instance for the current AST type.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SqlOverlayFunction, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>Clones this instance.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlOverlayFunction Copy(SqlExpr text = null, SqlExpr subString = null, SqlExpr startPosition = null, Option<SqlForExprPostArgument>? forClause = null, Option<SqlOverlayUsingExpression>? usingClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current value. For the Option parameters, null means
            // "keep", while passing an Option value, even an empty one, replaces the clause. All
            // keyword and punctuator tokens are always reused from this instance.
            var copy = SqlEmit.Instance.CreateOverlayFunction(Overlay, Lpar, text ?? Text, Placing, subString ?? SubString, From, startPosition ?? StartPosition, forClause ?? ForClause, usingClause ?? UsingClause, Rpar);
            // This registers the new node with the tracking source, when one is given, so the copy
            // can be related back to this node.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// The replacer context is applied to every member, tokens included, in slot order. The
        /// rebuilt node is created through the same factory method that Copy uses.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => SqlEmit.Instance.CreateOverlayFunction(ctx.Apply(Overlay), ctx.Apply(Lpar), ctx.Apply(Text), ctx.Apply(Placing), ctx.Apply(SubString), ctx.Apply(From), ctx.Apply(StartPosition), ctx.Apply(ForClause), ctx.Apply(UsingClause), ctx.Apply(Rpar));

        /// <summary>
        /// This factory supplies error nodes and builders for the lazily created static Factory
        /// property.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlOverlayFunction, Builder>
        {
            /// <summary>
            /// The resulting error node carries only a location and has none of the OVERLAY
            /// members.
            /// </summary>
            protected override SqlOverlayFunction CreateErrorNode(ref LocationInfo location)
                => new SqlOverlayFunction(ref location);

            /// <summary>Creates an error node that contains the given text as its constituents.</summary>
            protected override SqlOverlayFunction CreateErrorNode(Sequence<PlainAtom> text)
                => new SqlOverlayFunction(text);

            /// <summary>
            /// The new builder is seeded from the given node, so later edits start from that node's
            /// operands.
            /// </summary>
            public override Builder CreateBuilder(SqlOverlayFunction node)
                => new Builder(node);
        }

        /// <summary>
        /// The class is exported as an ISerializerDelegate so that a composition container can
        /// discover it alongside other node serializers.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlOverlayFunction>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must exactly match the read order in CreateObject. The optional
            /// clauses serialize themselves through Option, so an absent clause is written as such.
            /// </summary>
            protected override void WriteChildren(SqlOverlayFunction node, SerializerContext ctx)
            {
                ctx.Write(node.Overlay);
                ctx.Write(node.Lpar);
                ctx.Write(node.Text);
                ctx.Write(node.Placing);
                ctx.Write(node.SubString);
                ctx.Write(node.From);
                ctx.Write(node.StartPosition);
                node.ForClause.Serialize(ctx);
                node.UsingClause.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            /// <summary>
            /// The reads consume values in WriteChildren order. They go through the non-validating
            /// constructor, so a null member read from the stream is not rejected here. A value of
            /// the wrong type fails at the cast.
            /// </summary>
            protected override SqlOverlayFunction CreateObject(SerializerContext ctx)
            {
                return new SqlOverlayFunction((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlExpr)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), Option<SqlForExprPostArgument>.Read(ctx), Option<SqlOverlayUsingExpression>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlOverlayFunction>
        {
            /// <summary>
            /// Only the operand and clause members are editable. Tokens come either from Origin
            /// through Copy or from SqlEmit when building from scratch.
            /// </summary>
            private Member<SqlExpr> text;
            private Member<SqlExpr> subString;
            private Member<SqlExpr> startPosition;
            private Member<SqlForExprPostArgument> forClause;
            private Member<SqlOverlayUsingExpression> usingClause;

            /// <summary>
            /// When an origin is given, its three operands are copied. The optional clauses are set
            /// only when present, and otherwise stay in their default, unset state.
            /// </summary>
            public Builder(SqlOverlayFunction origin = null)
                : base(origin) {
                if (!(origin is null)) {
                    this.text.Value = origin.Text;
                    this.subString.Value = origin.SubString;
                    this.startPosition.Value = origin.StartPosition;
                    if (origin.ForClause.HasValue) {
                        forClause.Value = origin.ForClause.Value;
                    }
                    if (origin.UsingClause.HasValue) {
                        usingClause.Value = origin.UsingClause.Value;
                    }
                }
            }

            public override int TypeId => SqlConstants.OverlayFunction;

            public SqlExpr Text {
                get => text.Value;
                // A required operand cannot be set to null; the setter throws immediately rather
                // than waiting for the build.
                set => text.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Text value can't be null."), this);
            }

            /// <summary>
            /// This returns a nested builder for the Text member, created through the given
            /// factory, so Text can be edited in place before the outer build.
            /// </summary>
            public TBuilder GetTextBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref text);
            }

            public void SetTextBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : SqlExpr {
                // This installs an existing builder for Text. Its output is used in place of a
                // plain value when this builder runs.
                text.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            /// <summary>
            /// The proxy binds to the field by reference, so changes made through it affect this
            /// builder's `text` member directly.
            /// </summary>
            public MemberProxy<SqlExpr> GetTextSlot()
                => CreateMemberProxy(this, b => ref b.text);

            public SqlExpr SubString {
                get => subString.Value;
                set => subString.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SubString value can't be null."), this);
            }

            public TBuilder GetSubStringBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref subString);
            }

            public void SetSubStringBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : SqlExpr {
                subString.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            public MemberProxy<SqlExpr> GetSubStringSlot()
                => CreateMemberProxy(this, b => ref b.subString);

            public SqlExpr StartPosition {
                get => startPosition.Value;
                set => startPosition.SetValue(value ?? throw new ArgumentNullException(nameof(value), "StartPosition value can't be null."), this);
            }

            public TBuilder GetStartPositionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref startPosition);
            }

            public void SetStartPositionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : SqlExpr {
                startPosition.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            public MemberProxy<SqlExpr> GetStartPositionSlot()
                => CreateMemberProxy(this, b => ref b.startPosition);

            public SqlForExprPostArgument ForClause {
                get => forClause.Value;
                // Unlike the required operands, this setter accepts null, because the FOR clause
                // is optional.
                set => forClause.SetValue(value, this);
            }

            public TBuilder GetForClauseBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlForExprPostArgument
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((IBaseBuilder)this).GetBuilder<SqlForExprPostArgument, TNode, TBuilder>(factory, ref forClause);
            }

            public void SetForClauseBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : SqlForExprPostArgument {
                forClause.SetBuilder((IAstBuilder<SqlForExprPostArgument>)builder, this);
            }

            public MemberProxy<SqlForExprPostArgument> GetForClauseSlot()
                => CreateMemberProxy(this, b => ref b.forClause);

            public SqlOverlayUsingExpression UsingClause {
                get => usingClause.Value;
                // Null is accepted here too, because the USING clause is optional.
                set => usingClause.SetValue(value, this);
            }

            public TBuilder GetUsingClauseBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlOverlayUsingExpression
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((IBaseBuilder)this).GetBuilder<SqlOverlayUsingExpression, TNode, TBuilder>(factory, ref usingClause);
            }

            public void SetUsingClauseBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : SqlOverlayUsingExpression {
                usingClause.SetBuilder((IAstBuilder<SqlOverlayUsingExpression>)builder, this);
            }

            public MemberProxy<SqlOverlayUsingExpression> GetUsingClauseSlot()
                => CreateMemberProxy(this, b => ref b.usingClause);

            /// <summary>
            /// BuildImpl takes one of two paths. With an Origin, it copies that node and keeps its
            /// tokens. Without one, it creates a fresh node through SqlEmit.
            /// </summary>
            protected override SqlOverlayFunction BuildImpl()
            {
                if (Origin != null) {
                    // For each optional clause, a nested builder's result takes precedence over
                    // the stored value before it is wrapped in an Option. The copy is then linked
                    // to this builder's tracking token.
                    return Origin.Copy(text.GetValue(), subString.GetValue(), startPosition.GetValue(), Option.New(forClause.Builder?.Build() ?? forClause.Value), Option.New(usingClause.Builder?.Build() ?? usingClause.Value), trackerTokenSource: this.CopyTrackerToken);
                }
                else {
                    try {
                        // This path also carries the builder's Comments into the new node. If a
                        // required operand such as Text was never set, the ArgumentNullException
                        // from SqlEmit is turned into a missing-member exception by
                        // GetMissingMemberException.
                        return SqlEmit.Instance.OverlayFunction(text.GetValue(), subString.GetValue(), startPosition.GetValue(), forClause.Builder?.Build() ?? forClause.Value, usingClause.Builder?.Build() ?? usingClause.Value, Comments);
                    }
                    catch (ArgumentNullException eNull) {
                        throw GetMissingMemberException(eNull);
                    }
                }
            }
        }
    }
}
