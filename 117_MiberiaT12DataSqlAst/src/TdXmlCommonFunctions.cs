/*
 * Models one parsed SQL call as an immutable syntax-tree node: a function keyword, a left
 * parenthesis, an optional keyword, comma-separated expressions, an optional returning clause and
 * a right parenthesis. The public constructors validate the required members and then chain to
 * protected constructors that only assign fields. The error-node constructors leave every member
 * unset. Tree walkers read children by index through GetSlot, and the serializer writes and reads
 * them back. All three use the same order 0–5, so they must change together. Edits never mutate a
 * node: Copy, Replace and the nested Builder each produce a new node through TdEmit.Instance.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using ComponentModel = System.ComponentModel;
using Diagnostics = System.Diagnostics;
using Dynamic = System.Dynamic;
using IO = System.IO;
using Resources = System.Resources;
using Runtime = System.Runtime;
using Linq = System.Linq;
using Text = System.Text;
using Threading = System.Threading;


namespace Miberia.T12Data.Sql.Ast
{
    using AnsiSql = Miberia.AnsiSql.AST;
    /// <summary>
    /// Deriving from SqlExpr lets this node sit wherever an expression is accepted. Its Primary
    /// precedence marks it as a self-contained operand, because the call carries its own
    /// parentheses.
    /// </summary>
    public class TdXmlCommonFunctions: AnsiSql.SqlExpr, IT12DataAst
    {
        /// <summary>
        /// Declared with new because it hides the base class constant of the same name.
        /// </summary>
        new public const string NodeName = "XmlCommonFunctions";

        public readonly TdXmlCommonFunctionsKeywords FunctionName;
        /// <summary>
        /// Lpar and Rpar are required, while Name and Returning are optional.
        /// </summary>
        public readonly AnsiSql.SqlPunctuator Lpar;
        public readonly Option<AnsiSql.SqlKeyword> Name;
        /// <summary>
        /// Holds the argument expressions together with the commas that separate them.
        /// </summary>
        public readonly Sequence<AnsiSql.SqlExpr, AnsiSql.SqlComma> Expr;
        public readonly Option<AnsiSql.SqlReturning> Returning;
        public readonly AnsiSql.SqlPunctuator Rpar;

        /// <summary>
        /// Assigned from TdLanguageServices in the static constructor. Reading it in each
        /// constructor forces that type initializer to run before any instance exists.
        /// </summary>
        static readonly Zenletia.Common.Nil InitToken;
        /// <summary>
        /// Returned as Serializer.Key, so it ties stored data to this node type.
        /// </summary>
        const long uniqueKey = 639276723623658383L;

        override protected AnsiSql.Precedence Precedence { get { return AnsiSql.Precedence.Primary; } }

        /// <summary>
        /// MemberValidation runs inside the chained argument list, so bad input throws before any
        /// base constructor runs. The ternary always yields functionName, because validation either
        /// returns true or throws. The trailing 0 selects the protected overload that does no
        /// checks.
        /// </summary>
        [Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdXmlCommonFunctions(TdXmlCommonFunctionsKeywords functionName, AnsiSql.SqlPunctuator lpar, Option<AnsiSql.SqlKeyword> name, Sequence<AnsiSql.SqlExpr, AnsiSql.SqlComma> expr, Option<AnsiSql.SqlReturning> returning, AnsiSql.SqlPunctuator rpar): this((MemberValidation(functionName, lpar, expr, rpar)) ? functionName : null, lpar, name, expr, returning, rpar, 0)
        {}

        [Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(TdXmlCommonFunctionsKeywords functionName, AnsiSql.SqlPunctuator lpar, Sequence<AnsiSql.SqlExpr, AnsiSql.SqlComma> expr, AnsiSql.SqlPunctuator rpar)
        {
            // Reports the first null required member in field order. For example, if both lpar and
            // rpar are null the name is "Lpar". Name and Returning are Option values, a value type
            // as the nullable Option parameter of Copy shows, so they are not null-checked here.
            string name =
                functionName == null ? "FunctionName" :
                lpar == null ? "Lpar" :
                expr == null ? "Expr" :
                rpar == null ? "Rpar" : null;
            if (name != null)
            {
                throw new System.ArgumentNullException(name, "TdXmlCommonFunctions must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// This constructor skips validation. The serializer uses it to rebuild nodes, and the
        /// __filler parameter exists only to tell it apart from the validating overload.
        /// </summary>
        [Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdXmlCommonFunctions(TdXmlCommonFunctionsKeywords functionName, AnsiSql.SqlPunctuator lpar, Option<AnsiSql.SqlKeyword> name, Sequence<AnsiSql.SqlExpr, AnsiSql.SqlComma> expr, Option<AnsiSql.SqlReturning> returning, AnsiSql.SqlPunctuator rpar, int __filler): base(0)
        {
            _ = InitToken;
            this.FunctionName = functionName;
            this.Lpar = lpar;
            this.Name = name;
            this.Expr = expr;
            this.Returning = returning;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Works like the first public constructor, but also records source location information.
        /// </summary>
        [Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdXmlCommonFunctions(TdXmlCommonFunctionsKeywords functionName, AnsiSql.SqlPunctuator lpar, Option<AnsiSql.SqlKeyword> name, Sequence<AnsiSql.SqlExpr, AnsiSql.SqlComma> expr, Option<AnsiSql.SqlReturning> returning, AnsiSql.SqlPunctuator rpar, ref LocationInfo locationInfo): this(ref locationInfo, (MemberValidation(functionName, lpar, expr, rpar)) ? functionName : null, lpar, name, expr, returning, rpar)
        {}

        [Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdXmlCommonFunctions(ref LocationInfo locationInfo, TdXmlCommonFunctionsKeywords functionName, AnsiSql.SqlPunctuator lpar, Option<AnsiSql.SqlKeyword> name, Sequence<AnsiSql.SqlExpr, AnsiSql.SqlComma> expr, Option<AnsiSql.SqlReturning> returning, AnsiSql.SqlPunctuator rpar): base(ref locationInfo, false)
        {
            _ = InitToken;
            this.FunctionName = functionName;
            this.Lpar = lpar;
            this.Name = name;
            this.Expr = expr;
            this.Returning = returning;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Sets only the error flag and location, and leaves every member at its default.
        /// </summary>
        [Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdXmlCommonFunctions(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds an error node from raw text, which is used when parsing could not produce
        /// members.
        /// </summary>
        [Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdXmlCommonFunctions(Sequence<PlainAtom> text): base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always marks the node as an error and is used by NodeFactory.CreateErrorNode.
        /// </summary>
        [Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdXmlCommonFunctions(ref LocationInfo locationInfo): base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdXmlCommonFunctions(PlainAtom node): base(node)
        {
            _ = InitToken;
        }

        [Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        override protected int AstType
        {
            get
            {
                // Same constant as Builder.TypeId, so a node and its builder report one type.
                return TdConstants.XmlCommonFunctions;
            }
        }

        [Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        override protected int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: // FunctionName
                    return slot.Fill(this.FunctionName);
                case 1: // Lpar
                    return slot.Fill(this.Lpar);
                case 2: // Name
                {
                    return this.Name.Fill(ref slot);
                }
                case 3: // Expr
                {
                    return this.Expr.Fill(ref slot);
                }
                case 4: // Returning
                {
                    return this.Returning.Fill(ref slot);
                }
                case 5: // Rpar
                    return slot.Fill(this.Rpar);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        override protected int SlotCount
        {
            get
            {
                // Must equal the number of cases handled in GetSlot.
                return 6;
            }
        }

        /// <summary>
        /// Created on first access of Factory and cached in this field afterwards.
        /// </summary>
        new static NodeFactory factory;
        [Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdXmlCommonFunctions, TdXmlCommonFunctions.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// A null argument keeps the current member. A functionName value creates a fresh keyword
        /// token with default comments, so comments on the old keyword are dropped. For name, true
        /// inserts the Name keyword and false removes it. Lpar and Rpar are always reused. For
        /// example, Copy(name: false) returns a node without the optional keyword and otherwise
        /// unchanged.
        /// </summary>
        [Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdXmlCommonFunctions Copy(XmlCommonFunctionsKeywords? functionName = null, bool? name = null, Sequence<AnsiSql.SqlExpr, AnsiSql.SqlComma> expr = null, Option<AnsiSql.SqlReturning>? returning = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdXmlCommonFunctions result = TdEmit.Instance.CreateXmlCommonFunctions(
                !functionName.HasValue ? this.FunctionName : TdEmit.Instance.XmlCommonFunctionsKeywords(functionName.Value, default(Comments)),
                this.Lpar,
                name.HasValue ? (name.Value ? (Option<AnsiSql.SqlKeyword>)(AnsiSql.SqlKeyword)AnsiSql.Keyword.Name : (Option<AnsiSql.SqlKeyword>)Option.Empty) : this.Name,
                expr ?? this.Expr,
                returning.HasValue ? returning.Value : this.Returning,
                this.Rpar);
            // Records the link between this node and its copy, using the given token source.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        override protected Compound Replace(ReplacerContext ctx)
        {
            // Passes every child through the replacer in slot order and rebuilds the node from the
            // results.
            return TdEmit.Instance.CreateXmlCommonFunctions(ctx.Apply<TdXmlCommonFunctionsKeywords>(this.FunctionName), ctx.Apply<AnsiSql.SqlPunctuator>(this.Lpar), ctx.Apply<AnsiSql.SqlKeyword>(this.Name), ctx.Apply<AnsiSql.SqlExpr, AnsiSql.SqlComma>(this.Expr), ctx.Apply<AnsiSql.SqlReturning>(this.Returning), ctx.Apply<AnsiSql.SqlPunctuator>(this.Rpar));
        }

        [Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return TdLanguageServices.Instance;
            }
        }

        static TdXmlCommonFunctions()
        {
            // Reading TdLanguageServices.InitToken triggers that type's static initialization
            // first.
            InitToken = TdLanguageServices.InitToken;
        }

        [Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new private class NodeFactory: Factory<TdXmlCommonFunctions, TdXmlCommonFunctions.Builder>
        {
            override protected TdXmlCommonFunctions CreateErrorNode(ref LocationInfo location)
            {
                return new TdXmlCommonFunctions(ref location);
            }

            override protected TdXmlCommonFunctions CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdXmlCommonFunctions(text);
            }

            public override TdXmlCommonFunctions.Builder CreateBuilder(TdXmlCommonFunctions node)
            {
                return new TdXmlCommonFunctions.Builder(node);
            }
        }

        [Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        new internal class Serializer: CompoundSerializer<TdXmlCommonFunctions>
        {
            override public long Key
            {
                get
                {
                    return TdXmlCommonFunctions.uniqueKey;
                }
            }
            override protected void WriteChildren(TdXmlCommonFunctions node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject. Optional and sequence
                // members serialize themselves.
                ctx.Write(node.FunctionName);
                ctx.Write(node.Lpar);
                node.Name.Serialize(ctx);
                node.Expr.Serialize(ctx);
                node.Returning.Serialize(ctx);
                ctx.Write(node.Rpar);
            }
            override protected TdXmlCommonFunctions CreateObject(SerializerContext ctx)
            {
                // Calls the non-validating constructor, so stored data is rebuilt exactly as
                // written, without null checks.
                return new TdXmlCommonFunctions((TdXmlCommonFunctionsKeywords)ctx.Read(), (AnsiSql.SqlPunctuator)ctx.Read(), Option<AnsiSql.SqlKeyword>.Read(ctx), Sequence<AnsiSql.SqlExpr, AnsiSql.SqlComma>.Read(ctx), Option<AnsiSql.SqlReturning>.Read(ctx), (AnsiSql.SqlPunctuator)ctx.Read(), 0);
            }
        }

        [Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public class Builder: CompoundBuilder<TdXmlCommonFunctions>
        {
            XmlCommonFunctionsKeywords functionName;
            bool? name;
            Sequence<AnsiSql.SqlExpr, AnsiSql.SqlComma> expr;
            SequenceBuilder<AnsiSql.SqlExpr, AnsiSql.SqlComma> exprBuilder;
            Member<AnsiSql.SqlReturning> returning;

            public Builder(TdXmlCommonFunctions origin = null): base(origin)
            {
                if (origin != null)
                {
                    // Stores the keyword's kind instead of the token, so BuildImpl always emits a
                    // fresh keyword token.
                    this.functionName = (XmlCommonFunctionsKeywords)origin.FunctionName.Kind;
                    // name stays null when the origin lacks the keyword. Copy then keeps the
                    // origin's empty Name.
                    if (origin.Name.HasValue)
                    {
                        this.name = origin.Name.HasValue;
                    }
                    this.expr = origin.Expr;
                    if (origin.Returning.HasValue)
                    {
                        this.returning.Value = origin.Returning.Value;
                    }
                }
            }

            override public int TypeId
            {
                get
                {
                    return TdConstants.XmlCommonFunctions;
                }
            }

            new public XmlCommonFunctionsKeywords FunctionName
            {
                get { return this.functionName; }
                set { this.functionName = value; SetModified(); }
            }

            new public bool? Name
            {
                get { return this.name; }
                set { this.name = value; SetModified(); }
            }

            new public SequenceBuilder<AnsiSql.SqlExpr, AnsiSql.SqlComma> ExprBuilder
            {
                get
                {
                    // Built from the current expr on first access. Once it exists, BuildImpl
                    // prefers it over expr.
                    return exprBuilder ?? (exprBuilder = CreateSequenceBuilder<AnsiSql.SqlExpr, AnsiSql.SqlComma>(this.expr));
                }
            }

            new public Sequence<AnsiSql.SqlExpr, AnsiSql.SqlComma> Expr
            {
                get { return this.expr; }
                // Discarding the builder makes sure the assigned sequence is what BuildImpl uses.
                set { this.expr = value; SetModified(); this.exprBuilder = null; }
            }

            new public AnsiSql.SqlReturning Returning
            {
                get { return this.returning.Value; }
                set { this.returning.SetValue(value, this); }
            }

            new public TBuilder GetReturningBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: AnsiSql.SqlReturning where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a nested builder for Returning from the given factory, using the
                // returning member.
                return this.GetBuilder(factory, ref this.returning);
            }
            new public void SetReturningBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: AnsiSql.SqlReturning
            {
                this.returning.SetBuilder(builder, this);
            }
            new public MemberProxy<AnsiSql.SqlReturning> GetReturningSlot()
            {
                // Gives a proxy over the returning member through a ref accessor, so callers can
                // edit it in place.
                return CreateMemberProxy<Builder, AnsiSql.SqlReturning>(this, builder => ref builder.returning);
            }

            override protected TdXmlCommonFunctions BuildImpl()
            {
                // With an origin, the builder delegates to Copy, so Lpar and Rpar are reused from
                // the origin. functionName always has a value here, so the keyword is always
                // regenerated.
                if (Origin != null)
                {
                    return Origin.Copy(this.functionName, this.name, this.exprBuilder != null ? this.exprBuilder.Build() : this.expr, Option.New(this.returning.Builder != null ? this.returning.Builder.Build() : this.returning.Value), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, a new node is emitted with the builder's comments. A
                    // missing required member surfaces as ArgumentNullException from validation.
                    return TdEmit.Instance.XmlCommonFunctions(this.functionName, this.name, this.exprBuilder != null ? this.exprBuilder.Build() : this.expr, this.returning.Builder != null ? this.returning.Builder.Build() : this.returning.Value, this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // Converts the null-argument error into the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
