/*
 * Represents the trigger clause that executes a procedure or function as an immutable AST node
 * with three children: the EXECUTE keyword, the PROCEDURE or FUNCTION keyword and the call
 * expression. The internal constructors reject null members before handing off to protected
 * constructors that only store them, while the error constructors produce nodes whose members stay
 * null. Copy, Replace and the Builder create new nodes through PgEmit.Instance. Only the
 * expression can be supplied through Copy or the Builder. The nested Serializer writes and reads
 * the children in the same order that GetSlot exposes them.
 */
namespace Miberia.Pg.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Compound;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// PostgreSQL trigger <c>EXECUTE [PROCEDURE | FUNCTION] expression</c>.
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Not applicable for this partial base class.")]
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Not applicable for this kind of data.")]
    public partial class PgTriggerExecuteFunction
    {
        /// <summary>The <c>EXECUTE</c> keyword.</summary>
        public readonly SqlKeyword Execute;

        /// <summary>The <c>PROCEDURE</c> or <c>FUNCTION</c> keyword.</summary>
        public readonly SqlKeyword Function;

        /// <summary>The function call expression.</summary>
        public readonly SqlExpr Expr;
    }

    /// <summary>
    /// Partial base class: <c>PgTriggerExecuteFunction</c>.
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Not applicable for this kind of nested classes.")]
    [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "AST already documented.")]
    public partial class PgTriggerExecuteFunction : SqlTriggeredStatement
    {
        /// <summary>Unique name.</summary>
        public const string NodeName = "TriggerExecuteFunction";

        /// <summary>
        /// Returned by the nested Serializer as its Key, which ties serialized data to this node
        /// type.
        /// </summary>
        private const long uniqueKey = 639276723732142181L;

        /// <summary>
        /// Initialising this field reads PgLanguageServices.InitToken. Every constructor touches
        /// the field so that this read has happened before any instance exists.
        /// </summary>
        private static readonly Nil initToken = PgLanguageServices.InitToken;

        /// <summary>
        /// Cached instance behind the Factory property; it stays null until the property is first
        /// read.
        /// </summary>
        private static NodeFactory factory;

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        internal PgTriggerExecuteFunction(
            SqlKeyword execute,
            SqlKeyword function,
            SqlExpr expr)
            : this(
                MemberValidation(execute, function, expr) ? execute : null,
                function,
                expr,
                0)
        {
        }

        /// <summary>
        /// Runs inside constructor initializers, where no statements are allowed, so it either
        /// throws or returns true. The ternary that calls it therefore always forwards the EXECUTE
        /// keyword unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword execute,
            SqlKeyword function,
            SqlExpr expr)
        {
            // Checks members in parameter order and names only the first null one. For example,
            // non-null execute and function with a null expr yield the name Expr.
            string nullParam = execute is null ? nameof(Execute) :
                               function is null ? nameof(Function) :
                               expr is null ? nameof(Expr) :
                               null;

            if (nullParam != null)
            {
                throw new ArgumentNullException(nullParam, "PgTriggerExecuteFunction must not contain null members.");
            }

            return true;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected PgTriggerExecuteFunction(
            SqlKeyword execute,
            SqlKeyword function,
            SqlExpr expr,
            int __filler)
            : base(0)
        {
            // Unvalidated constructor: the int parameter only separates it from the validated
            // internal constructor with the same node types. No members are passed to base(0), so
            // all three are stored here. The serializer calls it directly.
            _ = initToken;
            this.Execute = execute;
            this.Function = function;
            this.Expr = expr;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        internal PgTriggerExecuteFunction(
            SqlKeyword execute,
            SqlKeyword function,
            SqlExpr expr,
            ref LocationInfo locationInfo)
            : this(
                  ref locationInfo,
                  MemberValidation(execute, function, expr) ? execute : null,
                  function,
                  expr)
        {
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected PgTriggerExecuteFunction(
            ref LocationInfo locationInfo,
            SqlKeyword execute,
            SqlKeyword function,
            SqlExpr expr)
            : base(
                  ref locationInfo,
                  false)
        {
            // Passes isError false to the base, marking this as a regular node with a source
            // location, unlike the error constructor below it.
            _ = initToken;
            this.Execute = execute;
            this.Function = function;
            this.Expr = expr;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected PgTriggerExecuteFunction(
            ref LocationInfo locationInfo,
            bool isError)
            : base(ref locationInfo, isError)
        {
            // Error-node constructor. None of the three members is assigned, so all of them stay
            // null.
            _ = initToken;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected internal PgTriggerExecuteFunction(Sequence<PlainAtom> text)
            : base(text)
        {
            // Builds an error node from raw text; the three members stay null.
            _ = initToken;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected internal PgTriggerExecuteFunction(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            // Always passes isError true to the base; NodeFactory.CreateErrorNode uses this
            // constructor for location-based error nodes.
            _ = initToken;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected PgTriggerExecuteFunction(PlainAtom node)
            : base(node)
        {
            // Wraps a single plain atom; none of this class's members are set.
            _ = initToken;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.TriggerExecuteFunction;

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order follows the source text: 0 is EXECUTE, 1 is PROCEDURE or FUNCTION and 2
            // is the expression. SlotCount and the serializer depend on this order.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Execute);
                case 1:
                    return slot.Fill(this.Function);
                case 2:
                    return slot.Fill(this.Expr);
                default:
                    // Any index outside 0 to 2 is rejected.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// The AST Factory for type TriggerExecuteFunction.
        /// </summary>
        /// <returns>A factory able to create ast nodes promising a particular targeting language.</returns>
        [ExcludeFromCodeCoverage]
        public static Factory<PgTriggerExecuteFunction, Builder> Factory
        {
            get
            {
                // Creates the NodeFactory on first access and returns the cached one afterwards.
                return PgTriggerExecuteFunction.factory ?? (PgTriggerExecuteFunction.factory = new NodeFactory());
            }
        }

        /// <summary>Copy an instance with the possibility to change any node before the creation of the new instance.</summary>
        /// <param name="expr">Optional replacement for the <c>Expr</c> node.</param>
        /// <param name="trackerTokenSource">Optional tracker token source used to track <c>Copy</c> call.</param>
        /// <returns>A new instance of the same node type with changes provided as parameters.</returns>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Not applicable for this kind of nested classes.")]
        [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Producer parameters already documented.", Scope = "member", Target = "Miberia.Pg.Sql.Ast.PgTriggerExecuteFunction.Copy(Miberia.AnsiSql.AST.SqlExpr,Zenletia.Common.Tools.ICopyTrackerTokenSource)~Miberia.Pg.Sql.Ast.PgTriggerExecuteFunction")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1406:DebugAssertMustProvideMessageText", Justification = "Easier to read with compact asserts.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Considered not necessary for this small nested class.")]
        [SuppressMessage("Naming", "CA1720: Identifier 'item' contains type name", Justification = "Since 'item' could be many things, including a type, it is preferred to other options.")]
        [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:PropertySummaryDocumentationMustMatchAccessors", Justification = "Documentation properly generated for this property.")]
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Local calls used for easier to read code.", Scope = "member", Target = "Miberia.Pg.Sql.Ast.PgTriggerExecuteFunction.Copy(Miberia.AnsiSql.AST.SqlExpr,Zenletia.Common.Tools.ICopyTrackerTokenSource)~Miberia.Pg.Sql.Ast.PgTriggerExecuteFunction")]
        [SuppressMessage("Ambiguity", "CA1061: Do not hide base class methods by signature only", Justification = "This type is used as a Factory argument instead of verbose delegates.")]
        [ExcludeFromCodeCoverage]
        public PgTriggerExecuteFunction Copy(SqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Both keywords are always reused from this node, and a null expr keeps the current
            // expression. Copy(x) therefore changes only the call expression, and no member can be
            // cleared this way.
            PgTriggerExecuteFunction copy = PgEmit.Instance.CreateTriggerExecuteFunction(
                  this.Execute,
                  this.Function,
                  expr ?? this.Expr);
            // Records the link between this node and its copy through the optional tracker token
            // source.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, including both keywords, goes through the replacer, so unlike Copy a
            // replacement can change the keywords as well.
            return PgEmit.Instance.CreateTriggerExecuteFunction(
                  ctx.Apply(this.Execute),
                  ctx.Apply(this.Function),
                  ctx.Apply(this.Expr));
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            // Every instance reports the same PostgreSQL language services singleton.
            get { return PgLanguageServices.Instance; }
        }

        /// <summary>
        /// Supplies error nodes and builders for the public Factory property.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Considered not necessary for this small nested class.")]
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgTriggerExecuteFunction, Builder>
        {
            /// <inheritdoc/>
            protected override PgTriggerExecuteFunction CreateErrorNode(ref LocationInfo location)
            {
                return new PgTriggerExecuteFunction(ref location);
            }

            /// <inheritdoc/>
            protected override PgTriggerExecuteFunction CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgTriggerExecuteFunction(text);
            }

            /// <inheritdoc/>
            public override Builder CreateBuilder(PgTriggerExecuteFunction node)
            {
                // Builders created here carry the node as their origin, so building them goes
                // through Copy.
                return new Builder(node);
            }
        }

        /// <summary>
        /// Node Serializer.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Considered not necessary for this small nested class.")]
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgTriggerExecuteFunction>
        {
            /// <inheritdoc/>
            public override long Key => PgTriggerExecuteFunction.uniqueKey;

            /// <inheritdoc/>
            protected override void WriteChildren(PgTriggerExecuteFunction node, SerializerContext ctx)
            {
                // Written in the same order CreateObject reads them. Changing one side without the
                // other would put each keyword or the expression into the wrong member.
                ctx.Write(node.Execute);
                ctx.Write(node.Function);
                ctx.Write(node.Expr);
            }

            /// <summary>
            /// Create a node.
            /// </summary>
            /// <param name="ctx">The seriailization context.</param>
            /// <returns>The node created.</returns>
            protected override PgTriggerExecuteFunction CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so children read from the stream bypass
                // MemberValidation.
                return new PgTriggerExecuteFunction(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlExpr)ctx.Read(),
                    0);
            }
        }

        /// <summary>
        /// An AST Builder.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Considered not necessary for this small nested class.")]
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgTriggerExecuteFunction>
        {
            /// <summary>
            /// Wrapper member that can hold either a finished expression or a child builder for it.
            /// It is the only member this builder tracks.
            /// </summary>
            private BaseBuilder.Member<SqlExpr> expr;

            /// <inheritdoc/>
            public Builder(PgTriggerExecuteFunction origin = null)
                : base(origin)
            {
                // Only the expression is seeded from the origin; without an origin it starts empty
                // and must be set before building.
                if (origin != null)
                {
                    this.expr.Value = origin.Expr;
                }
            }

            /// <inheritdoc/>
            public override int TypeId => PgConstants.TriggerExecuteFunction;

            /// <summary>
            /// Gets or sets the Expr.
            /// </summary>
            public SqlExpr Expr
            {
                get { return this.expr.Value; }
                // Null is always rejected, even when the builder has an origin.
                set { this.expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this); }
            }

            /// <summary>
            /// Gets an initialized builder of type TBuilder by <paramref name="factory"/>.
            /// The Expr member is initialized if there is no an instance assigned to it.
            /// </summary>
            /// <param name="factory">The TBuilder type factory.</param>
            /// <returns>An Ast builder initialized with no origin.</returns>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode : SqlExpr
               where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
               // Passes a reference to the member storage so the child builder created or found by
               // the base stays in this builder's field.
               return this.GetBuilder(factory, ref this.expr);
            }

            /// <summary>
            /// Assigns an existing builder to the Expr member to be fully built later on, if not otherwise provided.
            /// </summary>
            /// <typeparam name="TNode">The node type.</typeparam>
            /// <param name="builder">The builder.</param>
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
               where TNode : SqlExpr
            {
               // The given builder is kept in the member storage in place of a finished
               // expression.
               this.expr.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets an proxy for the <see cref="Expr"/> member to access its value just as a normal member.
            /// </summary>
            /// <returns>A proxy member.</returns>
            [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:PropertySummaryDocumentationMustMatchAccessors", Justification = "Documentation properly generated for this property.")]
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Considered not necessary for this small nested class.")]
            [SuppressMessage("Naming", "CA1720: Identifier 'item' contains type name", Justification = "Since 'item' could be many things, including a type, it is preferred to other options.")]
            [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Local calls used for easier to read code.")]
            [SuppressMessage("Ambiguity", "CA1061: Do not hide base class methods by signature only", Justification = "This type is used as a Factory argument instead of verbose delegates.")]
            public MemberProxy<SqlExpr> GetExprSlot()
            {
                // The ref-returning lambda lets the proxy read and write this builder's field
                // directly rather than a copy of it.
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.expr);
            }

            /// <inheritdoc/>
            protected override PgTriggerExecuteFunction BuildImpl()
            {
                // With an origin, the result is a tracked copy whose keywords come from the
                // origin; an empty expression member keeps the origin's expression.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.expr.GetValue(), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, only the expression and the builder's comments are
                        // passed to the emitter.
                        return PgEmit.Instance.TriggerExecuteFunction(this.expr.GetValue(), this.Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        // A null expression reported by the emitter is converted into the
                        // builder's missing-member exception.
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
