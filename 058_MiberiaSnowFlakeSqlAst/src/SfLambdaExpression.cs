/*
 * Models a Snowflake lambda expression as an immutable syntax node. The node holds optional
 * parentheses, a comma-separated parameter sequence, an arrow punctuator and a body expression.
 * Internal constructors check the required members before chaining to protected constructors that
 * store the fields, while the error and raw-text constructors leave the members unassigned.
 * GetSlot exposes the five members in a fixed order, the nested Serializer writes and reads them
 * in that same order, and Copy and Replace rebuild the node through SfEmit. The nested Builder
 * holds editable member values and produces a node either by copying its origin or by calling the
 * emitter.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Ast = Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast {
    /// <summary>
    /// Represents a lambda expression (e.g. (p_closure STRING) -> p_closure).
    /// </summary>
    public partial class SfLambdaExpression : SqlExpr, ISfAst {

        /// <summary>
        /// Lpar and Rpar are Options, so a lambda may be written with or without parentheses, and
        /// MemberValidation never checks them.
        /// </summary>
        public readonly Option<SqlPunctuator> Lpar;
        public readonly Sequence<SqlExpr, SqlComma> Parameters;
        public readonly Option<SqlPunctuator> Rpar;
        public readonly SfPunctuator Arrow;
        public readonly SqlExpr Body;
        public const string NodeName = "LambdaExpression";
        /// <summary>
        /// Each constructor reads this field, which forces the class's static initializer (and so
        /// SfLanguageServices.InitToken) to run before any instance exists.
        /// </summary>
        static readonly Nil InitToken = SfLanguageServices.InitToken;
        static NodeFactory factory;
        const long uniqueKey = 639276724022904220L;
        
        protected override Precedence Precedence { get { return Precedence.Primary; } }
    /// <summary>
    /// Checks Parameters, Arrow and Body in that order and throws ArgumentNullException naming the
    /// first null one; for example, a null Arrow with non-null Parameters reports "Arrow". It
    /// returns true so that it can sit inside a constructor-initializer ternary.
    /// </summary>
    [ExcludeFromCodeCoverage]

        private static bool MemberValidation(Sequence<SqlExpr, SqlComma> parameters, SfPunctuator arrow, SqlExpr body)
        {
            string param;
            if (parameters == null)
                param = "Parameters";
            else if (arrow == null)
                param = "Arrow";
            else if (body == null)
                param = "Body";
            else param = null;
            if (param != null)
                throw new ArgumentNullException(param, "SfLambdaExpression must not contain null members.");
            return true;
        }
        /// <summary>
        /// MemberValidation either returns true or throws, so lpar is always passed through and
        /// default is never chosen. The trailing 0 selects the unchecked constructor that stores
        /// the fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfLambdaExpression(Option<SqlPunctuator> lpar, Sequence<SqlExpr, SqlComma> parameters, Option<SqlPunctuator> rpar, SfPunctuator arrow, SqlExpr body) : this(MemberValidation(parameters, arrow, body) ? lpar : default, parameters, rpar, arrow, body, 0) { }

        /// <summary>
        /// Runs the same check but keeps the caller's source location and marks the node as not
        /// being an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfLambdaExpression(Option<SqlPunctuator> lpar, Sequence<SqlExpr, SqlComma> parameters, Option<SqlPunctuator> rpar, SfPunctuator arrow, SqlExpr body, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(parameters, arrow, body) ? lpar : default, parameters, rpar, arrow, body) { }

        /// <summary>
        /// __filler only tells this overload apart from the validating one; this constructor does
        /// no null checks, so Serializer.CreateObject must read complete members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfLambdaExpression(Option<SqlPunctuator> lpar, Sequence<SqlExpr, SqlComma> parameters, Option<SqlPunctuator> rpar, SfPunctuator arrow, SqlExpr body, int __filler) : base(0) 
        {
            _ = InitToken;
            Lpar = lpar;
            Parameters = parameters;
            Rpar = rpar;
            Arrow = arrow;
            Body = body;
        }
        [ExcludeFromCodeCoverage]
        protected SfLambdaExpression(ref LocationInfo locationInfo, Option<SqlPunctuator> lpar, Sequence<SqlExpr, SqlComma> parameters, Option<SqlPunctuator> rpar, SfPunctuator arrow, SqlExpr body) : base(ref locationInfo, false)
        {
            _ = InitToken;
            Lpar = lpar;
            Parameters = parameters;
            Rpar = rpar;
            Arrow = arrow;
            Body = body;
        }
        /// <summary>
        /// The error constructors, this one and the three below, assign no members; the plain
        /// LocationInfo overload always passes isError as true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfLambdaExpression(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { 
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal SfLambdaExpression(Sequence<PlainAtom> text) : base(text)
        { 
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal SfLambdaExpression(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { 
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SfLambdaExpression(PlainAtom node) : base(node) 
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SfConstants.LambdaExpression; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slots 0 to 4 follow source order and must agree with SlotCount. The Option and
            // Sequence members fill the slot themselves, single nodes go through slot.Fill, and
            // any other index throws.
            switch (index)
            {
                case 0:
                    return Lpar.Fill(ref slot);
                case 1:
                    return Parameters.Fill(ref slot);
                case 2:
                    return Rpar.Fill(ref slot);
                case 3:
                    return slot.Fill(Arrow);
                case 4:
                    return slot.Fill(Body);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }

        /// <summary>
        /// Gets the factory to construct instances of this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SfLambdaExpression, Builder> Factory { get { return (factory ?? (factory = new NodeFactory())); } }
    
        /// <summary>
        /// Creates a copy of this node replacing the specified members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfLambdaExpression Copy(Boolean? lpar = default(Boolean?), Sequence<SqlExpr, SqlComma> parameters = default(Sequence<SqlExpr, SqlComma>), Boolean? rpar = default(Boolean?), SqlExpr body = default(SqlExpr), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current member. lpar and rpar are tri-state: true inserts
            // the ANSI Lpar or Rpar punctuator, and false empties the Option; for example,
            // Copy(rpar: false) gives the same lambda without its closing parenthesis. Arrow
            // cannot be replaced and is always carried over.
            var re = SfEmit.Instance.CreateLambdaExpression(((lpar.HasValue) ? (lpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)global::Miberia.AnsiSql.AST.Punctuator.Lpar : Option.Empty) : Lpar), (parameters ?? Parameters), ((rpar.HasValue) ? (rpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)global::Miberia.AnsiSql.AST.Punctuator.Rpar : Option.Empty) : Rpar), Arrow, (body ?? Body));
            TrackCopy(re, trackerTokenSource);
            return re;
        }

        [ExcludeFromCodeCoverage]
        protected override Ast::Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to all five members, parentheses included, and emits a
            // fresh node from the results.
            return SfEmit.Instance.CreateLambdaExpression(ctx.Apply(Lpar), ctx.Apply(Parameters), ctx.Apply(Rpar), ctx.Apply(Arrow), ctx.Apply(Body));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return SfLanguageServices.Instance; } }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfLambdaExpression, Builder>
        {
            protected override SfLambdaExpression CreateErrorNode(ref LocationInfo location) { return new SfLambdaExpression(ref location); }
            protected override SfLambdaExpression CreateErrorNode(Sequence<PlainAtom> text) { return new SfLambdaExpression(text); }

            public override Builder CreateBuilder(SfLambdaExpression node)
            {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfLambdaExpression>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// CreateObject reads the children back in exactly this order, so reordering either
            /// method breaks round-tripping of stored nodes.
            /// </summary>
            protected override void WriteChildren(SfLambdaExpression node, SerializerContext ctx)
            {
                node.Lpar.Serialize(ctx);
                node.Parameters.Serialize(ctx);
                node.Rpar.Serialize(ctx);
                ctx.Write(node.Arrow);
                ctx.Write(node.Body);
            }

            protected override SfLambdaExpression CreateObject(SerializerContext ctx)
            {
                return new SfLambdaExpression(Option<SqlPunctuator>.Read(ctx), Sequence<SqlExpr, SqlComma>.Read(ctx), Option<SqlPunctuator>.Read(ctx), (SfPunctuator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }
        
        /// <summary>
        /// Represents a lambda expression (e.g. (p_closure STRING) -> p_closure).
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfLambdaExpression>
        {
            /// <summary>
            /// A null lpar or rpar means "keep the origin's value" when building from an origin.
            /// Arrow has no builder field, so it can only come from the origin.
            /// </summary>
            Boolean? lpar;
            Sequence<SqlExpr, SqlComma> parameters;
            SequenceBuilder<SqlExpr, SqlComma> parametersBuilder;
            Boolean? rpar;
            BaseBuilder.Member<SqlExpr> body;

            public Builder(SfLambdaExpression origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // lpar becomes true only when the origin has a left parenthesis. An origin
                    // without one leaves lpar null, which Copy treats as keeping the empty Option.
                    if (origin.Lpar.HasValue)
                        lpar = (origin.Lpar.HasValue);
                    parameters = origin.Parameters;
                    if (origin.Rpar.HasValue)
                        rpar = (origin.Rpar.HasValue);
                    body.Value = origin.Body;
                }
            }
            
            public override Int32 TypeId { get { return SfConstants.LambdaExpression; } }

            public Boolean? Lpar {
                get {
                    return lpar;
                }
                set {
                    lpar = value;
                    SetModified();
                }
            }

            /// <summary>
            /// This builder is created on first access from the current parameters; once it exists,
            /// BuildImpl builds from it instead of the parameters field.
            /// </summary>
            public SequenceBuilder<SqlExpr, SqlComma> ParametersBuilder {
                get {
                    return parametersBuilder ?? (parametersBuilder = CreateSequenceBuilder(parameters));
                }
            }
            public Sequence<SqlExpr, SqlComma> Parameters {
                get {
                    return parameters;
                }
                set {
                    parameters = value;
                    SetModified();
                    // Dropping the cached builder makes BuildImpl use the newly assigned sequence
                    // instead of earlier edits made through ParametersBuilder.
                    parametersBuilder = null;
                }
            }

            public Boolean? Rpar {
                get {
                    return rpar;
                }
                set {
                    rpar = value;
                    SetModified();
                }
            }

            public SqlExpr Body {
                get {
                    return body.Value;
                }
                set {
                    // Null is rejected even when an origin exists, unlike Lpar, Rpar and
                    // Parameters.
                    body.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Body value can't be null."), this);
                }
            }

            public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref body);
            }

            public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                body.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetBodySlot()
            {
                // The static lambda returns a reference to the body field, so the proxy can read
                // and replace the member in place.
                return CreateMemberProxy(this, static (builder) => ref builder.body);
            }
            
            protected override SfLambdaExpression BuildImpl()
            {
                // Building from an origin is a Copy in which null fields fall back to the origin's
                // members, so only the edited parts change.
                if (Origin != null)
                    return Origin.Copy(lpar, parametersBuilder?.Build() ?? parameters, rpar, body.GetValue(), CopyTrackerToken);

                try
                {
                    // Without an origin, the emitter receives the members and the collected
                    // Comments, and any ArgumentNullException it throws is translated into the
                    // builder's missing-member exception.
                    return SfEmit.Instance.LambdaExpression(body.GetValue(), lpar, parametersBuilder?.Build() ?? parameters, rpar, Comments);
                }
                catch (ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }
        }
    }
}
