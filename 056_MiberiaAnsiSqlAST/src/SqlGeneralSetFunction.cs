/*
 * Represents an SQL set-function call as an immutable syntax-tree node with four children in a
 * fixed order: opening parenthesis, optional set quantifier, value expression and closing
 * parenthesis. That order is shared by slot indexing, serialization and replacement, so they must
 * change together. New nodes come from SqlEmit, either directly or through Copy, Replace or the
 * nested Builder. Error nodes from the factory carry only location or raw text and leave every
 * child unset.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST {
    [Category( "Functions & Expressions" ), GrammarElement( "AVG" )]
    public class SqlGeneralSetFunction : SqlExpr {
        /// <summary>
        /// Lpar, ValueExpression and Rpar are checked for null by the validating constructors;
        /// SetQuantifier is an Option and may be empty.
        /// </summary>
        public readonly SqlPunctuator Lpar;
        public readonly Option<SqlSetQuantifier> SetQuantifier;
        public readonly SqlExpr ValueExpression;
        public readonly SqlPunctuator Rpar;

        protected internal override Precedence Precedence {
            get { return Precedence.Atomic; }
        }

        public const string NodeName = "GeneralSetFunction";

        [ExcludeFromCodeCoverage]
        internal SqlGeneralSetFunction(SqlPunctuator lpar, Option<SqlSetQuantifier> setQuantifier, SqlExpr valueExpression, SqlPunctuator rpar)
            : this(MemberValidation(lpar, valueExpression, rpar) ? lpar : null, setQuantifier, valueExpression, rpar, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lpar, SqlExpr valueExpression, SqlPunctuator rpar) {
            // Members are checked in a fixed order and only the first null is reported. For
            // example, if both lpar and rpar are null, the exception names "Lpar".
            var paramName =
                lpar == null ? "Lpar" :
                valueExpression == null ? "ValueExpression" :
                rpar == null ? "Rpar" : null; if (paramName != null) {
                throw new ArgumentNullException(paramName, "SqlGeneralSetFunction must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SqlGeneralSetFunction(SqlPunctuator lpar, Option<SqlSetQuantifier> setQuantifier, SqlExpr valueExpression, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            this.Lpar = lpar;
            this.SetQuantifier = setQuantifier;
            this.ValueExpression = valueExpression;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        internal SqlGeneralSetFunction(SqlPunctuator lpar, Option<SqlSetQuantifier> setQuantifier, SqlExpr valueExpression, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(
              ref locationInfo,
              MemberValidation(lpar, valueExpression, rpar) ? lpar : null, setQuantifier, valueExpression, rpar
            )
        { }

        [ExcludeFromCodeCoverage]
        protected SqlGeneralSetFunction(ref LocationInfo locationInfo, SqlPunctuator lpar, Option<SqlSetQuantifier> setQuantifier, SqlExpr valueExpression, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            this.Lpar = lpar;
            this.SetQuantifier = setQuantifier;
            this.ValueExpression = valueExpression;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected SqlGeneralSetFunction(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal SqlGeneralSetFunction(Sequence<PlainAtom> text)
            : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlGeneralSetFunction(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlGeneralSetFunction(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get { return SqlConstants.GeneralSetFunction; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Indexes 0 to 3 follow the child order and match SlotCount. Any other index,
            // including a negative one, throws.
            switch (index) {
            case 0: {
                    return slot.Fill(this.Lpar);
                }

            case 1: {
                    // The Option fills the slot itself, so an absent quantifier is handled there
                    // rather than by slot.Fill.
                    return this.SetQuantifier.Fill(ref slot);
                }

            case 2: {
                    return slot.Fill(this.ValueExpression);
                }

            case 3: {
                    return slot.Fill(this.Rpar);
                }

            default: {
                    throw new ArgumentException("Index out of bounds");
                }
            }

        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get { return 4; }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlGeneralSetFunction> {
            /// <summary>
            /// The key returned here identifies this serializer. The Export attribute lets MEF
            /// composition discover the serializer as an ISerializerDelegate.
            /// </summary>
            public override long Key {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlGeneralSetFunction node, SerializerContext ctx) {
                // The write order here must match the read order in CreateObject, or children
                // would be deserialized into the wrong fields.
                ctx.Write(node.Lpar);
                node.SetQuantifier.Serialize(ctx);
                ctx.Write(node.ValueExpression);
                ctx.Write(node.Rpar);
            }

            protected override SqlGeneralSetFunction CreateObject(SerializerContext ctx) {
                // The C# evaluation order of arguments makes the reads run left to right, matching
                // WriteChildren. The filler overload skips null validation.
                return new SqlGeneralSetFunction((SqlPunctuator)ctx.Read(), Option<SqlSetQuantifier>.Read(ctx), (SqlExpr)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }
        }   
        private const long uniqueKey = 639276723485745107L;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlGeneralSetFunction, Builder> Factory {
            // The factory is created on first access and cached in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlGeneralSetFunction, Builder> {
            protected override SqlGeneralSetFunction CreateErrorNode(ref LocationInfo location) {
                return new SqlGeneralSetFunction(ref location);
            }

            protected override SqlGeneralSetFunction CreateErrorNode(Sequence<PlainAtom> text) {
                return new SqlGeneralSetFunction(text);
            }

            public override Builder CreateBuilder(SqlGeneralSetFunction node) {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public new SqlGeneralSetFunction Copy(Option<SqlSetQuantifier>? setQuantifier = null, SqlExpr valueExpression = null, ICopyTrackerTokenSource trackerTokenSource = null){
            // A null setQuantifier keeps the current quantifier, while an Option with no value
            // removes it from the copy. A null valueExpression keeps the current expression.
            return this.CopyGeneralSetFunction(setQuantifier, valueExpression, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected virtual SqlGeneralSetFunction CopyGeneralSetFunction(Option<SqlSetQuantifier>? setQuantifier, SqlExpr valueExpression, ICopyTrackerTokenSource trackerTokenSource){
            // Lpar and Rpar always come from this node, since Copy has no parameters for them.
            SqlGeneralSetFunction node = SqlEmit.Instance.CreateGeneralSetFunction(this.Lpar, setQuantifier.HasValue ? setQuantifier.Value : this.SetQuantifier, valueExpression ?? this.ValueExpression, this.Rpar);
            // Records the new node as a copy of this one, using the given token source.
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Every child, including both punctuators, passes through the replacer context before
            // a new node is built from the results.
            return SqlEmit.Instance.CreateGeneralSetFunction(ctx.Apply<SqlPunctuator>(this.Lpar), ctx.Apply<SqlSetQuantifier>(this.SetQuantifier), ctx.Apply<SqlExpr>(this.ValueExpression), ctx.Apply<SqlPunctuator>(this.Rpar));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlGeneralSetFunction> {
            public Builder(SqlGeneralSetFunction origin = null)
                : base(origin) {
                // With an origin, only the quantifier and the value expression are loaded into
                // members. The punctuators come back later through Origin.Copy in BuildImpl. An
                // absent quantifier leaves the member untouched.
                if (origin != null) {
                    if (origin.SetQuantifier.HasValue) {
                        this.setQuantifier.Value = origin.SetQuantifier.Value;
                    }
                    this.valueExpression.Value = origin.ValueExpression;
                }
            }

            public override int TypeId {
                get { return SqlConstants.GeneralSetFunction; }
            }

            private Member<SqlSetQuantifier> setQuantifier;
            public SqlSetQuantifier SetQuantifier {
                get { return this.setQuantifier.Value; }
                // Unlike ValueExpression, this setter does not reject null.
                set { this.setQuantifier.SetValue(value, this); }
            }

            ///<summary>
            ///Initializes and retrieves the corresponding <see cref="global::Miberia.AnsiSql.AST.SqlSetQuantifier.Builder"/>.
            /// </summary>
            public TBuilder GetSetQuantifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : SqlSetQuantifier
                    where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                // Creates or returns the child builder held in the quantifier member through the
                // given factory. BuildImpl then prefers that builder's result over a directly set
                // value.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.setQuantifier);
            }

            ///<summary>
            /// Initializes a member builder using a provided builder. The builder will be parented, and cannot be used elsewhere.
            /// </summary>
            public void SetSetQuantifierBuilder<TNode>(IAstBuilder<TNode> builder)
                    where TNode : SqlSetQuantifier {
                this.setQuantifier.SetBuilder((IAstBuilder<SqlSetQuantifier>)builder, this);
            }

            ///<summary>
            ///Returns the <see cref="global::Miberia.AnsiSql.AST.SqlSetQuantifier"/> value without setting it to the builder.
            ///If it is setted, then it will gets the value from previous values otherwise from the original value.  
            /// </summary>
            public MemberProxy<SqlSetQuantifier> GetSetQuantifierSlot() {
                return CreateMemberProxy<Builder, SqlSetQuantifier>(
                    this,
                    builder => ref builder.setQuantifier
                );
            }

            private Member<SqlExpr> valueExpression;
            public SqlExpr ValueExpression {
                get { return this.valueExpression.Value; }
                // Null is rejected here so that a missing expression surfaces at assignment
                // instead of at build time.
                set { this.valueExpression.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ValueExpression value can't be null."), this); }
            }

            ///<summary>
            ///Initializes and retrieves the corresponding <see cref="global::Miberia.AnsiSql.AST.SqlExpr.Builder"/>.
            /// </summary>
            public TBuilder GetValueExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : SqlExpr
                    where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.valueExpression);
            }

            ///<summary>
            /// Initializes a member builder using a provided builder. The builder will be parented, and cannot be used elsewhere.
            /// </summary>
            public void SetValueExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
                    where TNode : SqlExpr {
                this.valueExpression.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            ///<summary>
            ///Returns the <see cref="global::Miberia.AnsiSql.AST.SqlExpr"/> value without setting it to the builder.
            ///If it is setted, then it will gets the value from previous values otherwise from the original value.  
            /// </summary>
            public MemberProxy<SqlExpr> GetValueExpressionSlot() {
                // The proxy reaches the member through a ref-returning lambda, so reads see the
                // builder's current field, not a snapshot.
                return CreateMemberProxy<Builder, SqlExpr>(
                    this,
                    builder => ref builder.valueExpression
                );
            }

            protected override SqlGeneralSetFunction BuildImpl() {
                // With an origin, the node is rebuilt through Copy. A quantifier child builder, if
                // present, is built first and wins over the stored value; if it returns null, the
                // stored value is used. The origin's copy-tracker token is passed along.
                if (this.Origin != null) {
                    return this.Origin.Copy(Option.New(((IBuilder<SqlSetQuantifier>)setQuantifier.Builder)?.Build() ?? setQuantifier.Value), valueExpression.GetValue(), this.CopyTrackerToken);
                }
                try {
                    // Without an origin, SqlEmit receives the value expression first and the
                    // quantifier second, which differs from the field order, along with the
                    // builder's comments.
                    return SqlEmit.Instance.GeneralSetFunction(valueExpression.GetValue(), ((IBuilder<SqlSetQuantifier>)setQuantifier.Builder)?.Build() ?? setQuantifier.Value, this.Comments);
                }
                catch (ArgumentNullException e) { throw this.GetMissingMemberException(e); }
            }
        }
    }
}
