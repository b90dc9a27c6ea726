/*
 * Models a FIRST_VALUE or LAST_VALUE call as an immutable syntax-tree node with five children: the
 * name, the opening parenthesis, the argument expression, an optional null-treatment clause and
 * the closing parenthesis. The internal constructors check that the four required children are
 * non-null, then hand off to protected constructors that only assign fields. The error-node
 * constructors leave every child unset. Tree walkers read the children through GetSlot in the
 * fixed order 0 to 4, and the nested Serializer writes and reads them in that same order. Copy,
 * Replace and the nested Builder never mutate a node; each produces a new one through TdEmit.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using System.Diagnostics.CodeAnalysis;
using SqlPunctuator = Miberia.AnsiSql.AST.SqlPunctuator;
namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Represents a Teradata FIRST_VALUE or LAST_VALUE window function invocation
    /// with an optional `IGNORE/RESPECT NULLS` clause.
    /// </summary>
    public class TdFirstLastValueFunction: SqlExpr, IT12DataAst
    {
        public readonly SqlExpr Name;
        public readonly SqlPunctuator Lpar;
        public readonly SqlExpr Expression;
        /// <summary>
        /// The clause is held as an Option, so its absence needs no null. It is the only child that
        /// MemberValidation does not check.
        /// </summary>
        public readonly Option<SqlNullTreatment> NullTreatment;
        public readonly SqlPunctuator Rpar;
    
        public const string NodeName = "FirstLastValueFunction";
    
        /// <summary>
        /// Each constructor reads this field, which forces this class's static initializer to run
        /// before construction; that initializer reads TdLanguageServices.InitToken.
        /// </summary>
        private static readonly Nil InitToken = TdLanguageServices.InitToken;
    
        /// <summary>
        /// The call is closed off by its own parentheses, so it reports the highest precedence
        /// level, Primary.
        /// </summary>
        protected override Precedence Precedence
        {
            get
            {
                return Precedence.Primary;
            }
        }
    
        /// <summary>
        /// MemberValidation is called inside the constructor initializer so that the null checks
        /// run before the chained constructor. It throws on any null and otherwise returns true, so
        /// name passes through unchanged. The trailing 0 selects the protected overload that has
        /// __filler.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdFirstLastValueFunction(
                SqlExpr name,
                SqlPunctuator lpar,
                SqlExpr expression,
                Option<SqlNullTreatment> nullTreatment,
                SqlPunctuator rpar)
            : this(
                MemberValidation(name, lpar, expression, rpar) ? name : null,
                
                lpar,
                expression,
                nullTreatment,
                rpar, 0)
        {
        }
    
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr name, SqlPunctuator lpar, SqlExpr expression, SqlPunctuator rpar)
        {
            // Children are checked in the order Name, Lpar, Expression, Rpar, and only the first
            // null is reported. For example, if Lpar and Rpar are both null, the exception names
            // "Lpar".
            var parameterName = name is null ? "Name" : lpar is null ? "Lpar" : expression is null ? "Expression" : rpar is null ? "Rpar" : null;
            if (parameterName is not null)
            {
                throw new ArgumentNullException(parameterName, "TdFirstLastValueFunction must not contain null members.");
            }
            return true;
        }
    
        /// <summary>
        /// Assigns the children without validating them. Serializer.CreateObject reaches this
        /// constructor through the 0 filler, so deserialized nodes skip the null check. The
        /// __filler parameter exists only to give this overload a distinct signature.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdFirstLastValueFunction(
                SqlExpr name,
                SqlPunctuator lpar,
                SqlExpr expression,
                Option<SqlNullTreatment> nullTreatment,
                SqlPunctuator rpar, int __filler)
    :
            base(0)
        {
            _ = InitToken;
            Name = name;
            Lpar = lpar;
            Expression = expression;
            NullTreatment = nullTreatment;
            Rpar = rpar;
        }
    
        /// <summary>
        /// Applies the same validate-then-delegate pattern as the first constructor, but also takes
        /// the source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdFirstLastValueFunction(
                SqlExpr name,
                SqlPunctuator lpar,
                SqlExpr expression,
                Option<SqlNullTreatment> nullTreatment,
                SqlPunctuator rpar,
                ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(name, lpar, expression, rpar) ? name : null,
                lpar,
                expression,
                nullTreatment,
                rpar)
        {
        }
    
        /// <summary>
        /// The false passed to the base constructor is the flag that the constructor below passes
        /// as isError, so this overload creates a non-error node with its children assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdFirstLastValueFunction(
                ref LocationInfo locationInfo,
                SqlExpr name,
                SqlPunctuator lpar,
                SqlExpr expression,
                Option<SqlNullTreatment> nullTreatment,
                SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Name = name;
            Lpar = lpar;
            Expression = expression;
            NullTreatment = nullTreatment;
            Rpar = rpar;
        }
    
        /// <summary>
        /// Leaves every child at its default (null references and a default Option).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdFirstLastValueFunction(
            ref LocationInfo locationInfo,
            bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
    
        /// <summary>
        /// Builds an error node from raw text. NodeFactory uses this constructor for errors that
        /// have no location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdFirstLastValueFunction(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }
    
        /// <summary>
        /// Passes true as the error flag and assigns no children. NodeFactory uses it when an error
        /// node is needed at a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdFirstLastValueFunction(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
    
        [ExcludeFromCodeCoverage]
        protected TdFirstLastValueFunction(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }
    
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.FirstLastValueFunction;
            }
        }
    
        /// <summary>
        /// The slot order must match the constructor parameter order and Serializer.WriteChildren.
        /// Valid indexes run from 0 to SlotCount - 1, and any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Name);
                case 1:
                    return slot.Fill(Lpar);
                case 2:
                    return slot.Fill(Expression);
                case 3:
                    // The clause may be absent, so the Option fills the slot itself instead of the
                    // node passing a value to slot.Fill.
                    return NullTreatment.Fill(ref slot);
                case 4:
                    return slot.Fill(Rpar);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
    
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // This count must equal the number of cases handled in GetSlot.
                return 5;
            }
        }
    
        /// <summary>
        /// Serializer.Key returns this value to identify the node type, so it must not change.
        /// </summary>
        private const long uniqueKey = 639276723623616693L;
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdFirstLastValueFunction, TdFirstLastValueFunction.Builder>
    {
        protected override TdFirstLastValueFunction CreateErrorNode(ref LocationInfo location)
        {
            return new TdFirstLastValueFunction(ref location);
        }
    
        protected override TdFirstLastValueFunction CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdFirstLastValueFunction(text);
        }
    
        public override TdFirstLastValueFunction.Builder CreateBuilder(TdFirstLastValueFunction node)
        {
            return new TdFirstLastValueFunction.Builder(node);
        }
    }
    
        /// <summary>
        /// Created lazily on the first read of Factory.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        [ExportAttribute(typeof(ISerializerDelegate))]    
        internal class Serializer : CompoundSerializer<TdFirstLastValueFunction>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            /// <summary>
            /// The write order must match the read order in CreateObject. The Option serializes
            /// itself because the clause may be absent.
            /// </summary>
            protected override void WriteChildren(TdFirstLastValueFunction node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
                ctx.Write(node.Lpar);
                ctx.Write(node.Expression);
                node.NullTreatment.Serialize(ctx);
                ctx.Write(node.Rpar);
            }
    
            protected override TdFirstLastValueFunction CreateObject(SerializerContext ctx)
            {
                // Reads the children in slot order and uses the unvalidated protected constructor.
                return new TdFirstLastValueFunction((SqlExpr)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlExpr)ctx.Read(), Option<SqlNullTreatment>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public static Factory<TdFirstLastValueFunction, TdFirstLastValueFunction.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new TdFirstLastValueFunction.NodeFactory());
            }
        }
    
        /// <summary>
        /// A null argument keeps the current child. Because nullTreatment is a nullable Option,
        /// passing null keeps the clause, while passing an empty Option removes it. For example,
        /// Copy(expression: e) keeps Name, NullTreatment, Lpar and Rpar. The parentheses are always
        /// reused. TrackCopy links the result to this node through the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdFirstLastValueFunction Copy(
            SqlExpr name = null,
            SqlExpr expression = null,
            Option<SqlNullTreatment>? nullTreatment = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdEmit.Instance.CreateFirstLastValueFunction(
                name ?? Name,
                Lpar,
                expression ?? Expression,
                nullTreatment is null ? NullTreatment : nullTreatment.Value,
                Rpar);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
    
        /// <summary>
        /// Unlike Copy, every child, including the parentheses, goes through ctx.Apply, so a
        /// replacer can substitute any of them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateFirstLastValueFunction(
                ctx.Apply<SqlExpr>(Name),
                ctx.Apply<SqlPunctuator>(Lpar),
                ctx.Apply<SqlExpr>(Expression),
                ctx.Apply<SqlNullTreatment>(NullTreatment),
                ctx.Apply<SqlPunctuator>(Rpar));
        }
    
        /// <summary>
        /// Mutable counterpart of the node. It holds only the name, the expression and the null
        /// treatment. A build from an origin reuses the origin's parentheses, and a build without
        /// one gives TdEmit no punctuators.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdFirstLastValueFunction>
        {
            private BaseBuilder.Member<SqlExpr> name;
            private BaseBuilder.Member<SqlExpr> expression;
            private BaseBuilder.Member<SqlNullTreatment> nullTreatment;
            public Builder(TdFirstLastValueFunction origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    name.Value = origin.Name;
                    expression.Value = origin.Expression;
                    // The clause is copied only when present, so an origin without it leaves this
                    // member unset.
                    if (origin.NullTreatment.HasValue)
                    {
                        nullTreatment.Value = origin.NullTreatment.Value;
                    }
                }
            }
            public override int TypeId
            {
                get
                {
                    return TdConstants.FirstLastValueFunction;
                }
            }
            public SqlExpr Name
            {
                get
                {
                    return name.Value;
                }
                set
                {
                    // A null value is rejected at assignment, so a required member can never be
                    // explicitly cleared.
                    name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
                }
            }
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref name);
            }
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                name.SetBuilder(builder, this);
            }
            /// <summary>
            /// The accessor is created on the first GetNameSlot call and then shared by every
            /// builder instance.
            /// </summary>
            static BaseBuilder.MemberAccessor<SqlExpr, TdFirstLastValueFunction.Builder> nameAccessor;
            public MemberProxy<SqlExpr> GetNameSlot()
            {
                return CreateMemberProxy<TdFirstLastValueFunction.Builder, SqlExpr>(this, nameAccessor ?? (nameAccessor = new BaseBuilder.MemberAccessor<SqlExpr, TdFirstLastValueFunction.Builder>(builder => ref builder.name)));
            }
            public SqlExpr Expression
            {
                get
                {
                    return expression.Value;
                }
                set
                {
                    expression.SetValue(value ?? throw new ArgumentNullException("value", "Expression value can't be null."), this);
                }
            }
            public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expression);
            }
            public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                expression.SetBuilder(builder, this);
            }
            static BaseBuilder.MemberAccessor<SqlExpr, TdFirstLastValueFunction.Builder> expressionAccessor;
            public MemberProxy<SqlExpr> GetExpressionSlot()
            {
                return CreateMemberProxy<TdFirstLastValueFunction.Builder, SqlExpr>(this, expressionAccessor ?? (expressionAccessor = new BaseBuilder.MemberAccessor<SqlExpr, TdFirstLastValueFunction.Builder>(builder => ref builder.expression)));
            }
            /// <summary>
            /// Returns the stored value only, not any nested builder set through
            /// SetNullTreatmentBuilder.
            /// </summary>
            public SqlNullTreatment NullTreatment
            {
                get
                {
                    return nullTreatment.Value;
                }
                set
                {
                    nullTreatment.SetValue(value, this);
                }
            }
            public TBuilder GetNullTreatmentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlNullTreatment where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlNullTreatment, TNode, TBuilder>(factory, ref nullTreatment);
            }
            public void SetNullTreatmentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNullTreatment
            {
                nullTreatment.SetBuilder(builder, this);
            }
            static BaseBuilder.MemberAccessor<SqlNullTreatment, TdFirstLastValueFunction.Builder> nullTreatmentAccessor;
            public MemberProxy<SqlNullTreatment> GetNullTreatmentSlot()
            {
                return CreateMemberProxy<TdFirstLastValueFunction.Builder, SqlNullTreatment>(this, nullTreatmentAccessor ?? (nullTreatmentAccessor = new BaseBuilder.MemberAccessor<SqlNullTreatment, TdFirstLastValueFunction.Builder>(builder => ref builder.nullTreatment)));
            }
            /// <summary>
            /// If an origin exists, Copy keeps its parentheses and records the copy with
            /// CopyTrackerToken. Otherwise TdEmit builds a fresh node that carries the builder's
            /// Comments. In both paths a nested null-treatment builder takes precedence over a
            /// plain value.
            /// </summary>
            protected override TdFirstLastValueFunction BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(
                        name.GetValue(),
                        expression.GetValue(),
                        Option.New<SqlNullTreatment>(nullTreatment.Builder?.Build() ?? nullTreatment.Value),
                        CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.FirstLastValueFunction(
                        name.GetValue(),
                        expression.GetValue(),
                        nullTreatment.Builder?.Build() ?? nullTreatment.Value,
                        Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException raised for an unset required member is turned into
                    // the builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    
        /// <summary>
        /// Ties this node to the TdLanguageServices instance, the same class that supplies
        /// InitToken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return TdLanguageServices.Instance;
            }
        }
    }
}
