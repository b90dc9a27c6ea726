using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.SnowFlake.Sql.Ast
{
    using Miberia.AnsiSql.AST;
    using System.ComponentModel.Composition;
    using Atom = Zenletia.Common.AST.Atom;

    /// <summary>
    /// An auto-increment column option: a required keyword, an optional parenthesized start/step
    /// expression and an optional ordering. Only the keyword is validated, and the two Option
    /// members may be empty.
    /// </summary>
    public class SfAutoincrementColumnOption : SqlCompound, ISqlIdentityColumnOption, ISqlColumnDefinitionOption
    {
        #region Constants

        /// <summary>
        /// Node name registered with the parser
        /// </summary>
        public const string NodeName = "AutoincrementColumnOption";

        /// <summary>
        /// Unique key used by the serializer.
        /// </summary>
        private const long uniqueKey = 639276724022814600L;
        #endregion


        #region SlotIndex


        /// <summary>
        /// Enumeration with the indices of the children.
        /// This indices must be recompile on any AST change.
        /// </summary>
        private enum SlotIndex
        {

            /// <summary>
            /// Slot order here must match GetSlot, WriteChildren and CreateObject. Reordering
            /// breaks visitors and existing serialized data.
            /// </summary>
            Autoincrement = 0,
            /// <summary>
            /// Index of node Expr.
            /// </summary>
            Expr,
            /// <summary>
            /// Index of node OrderOption.
            /// </summary>
            OrderOption
        }
        #endregion


        #region Fields & Properties

        /// <summary>
        /// The node Autoincrement.
        /// </summary>
        public readonly SfKeyword Autoincrement;

        /// <summary>
        /// The token used as Init token.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;

        /// <summary>
        /// The node Expr.
        /// </summary>
        public readonly Option<SqlParenthesizedExpr> Expr;

        /// <summary>
        /// The node OrderOption.
        /// </summary>
        public readonly Option<SqlOrderIdentityOption> OrderOption;

        /// <summary>
        /// The factory instance of this node type.
        /// </summary>
        private static NodeFactory factory;
        #endregion


        /// <summary>
        /// Initializes the static members of the SfAutoincrementColumnOption class.
        /// </summary>
        static SfAutoincrementColumnOption()
        {
            // This copies the shared language-services token once per type load.
            InitToken = SfLanguageServices.InitToken;
        }

        /// <summary>
        /// Initializes a new instance of the SfAutoincrementColumnOption class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfAutoincrementColumnOption(SfKeyword autoincrement, Option<SqlParenthesizedExpr> expr, Option<SqlOrderIdentityOption> orderOption)
            : this(MemberValidation(autoincrement) ? autoincrement : default, expr, orderOption, 0)
        {
        }

        /// <summary>
        /// Validates the construction members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SfKeyword autoincrement)
        {
            // Only the keyword is checked. Empty Expr or OrderOption values are valid, and they
            // stand for the omitted start/step and ordering.
            var paramName = autoincrement == null
                ? "Autoincrement" : null;
            if (paramName != null) throw new System.ArgumentNullException(paramName, "SfAutoincrementColumnOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// Initializes a new instance of the SfAutoincrementColumnOption class.
        /// </summary>

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfAutoincrementColumnOption(SfKeyword autoincrement, Option<SqlParenthesizedExpr> expr, Option<SqlOrderIdentityOption> orderOption, int __filler)
            : base(0) // Compound
        {
            // Reading the static field in every constructor makes sure the static constructor, and
            // with it SfLanguageServices.InitToken, has run before any instance exists.
            _ = InitToken;

            // This constructor does not validate. Deserialization uses it, so a null keyword in a
            // stream is not rejected here.
            Autoincrement = autoincrement;

            Expr = expr;
            OrderOption = orderOption;
        }

        /// <summary>
        /// Initializes a new instance of the SfAutoincrementColumnOption class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfAutoincrementColumnOption(SfKeyword autoincrement, Option<SqlParenthesizedExpr> expr, Option<SqlOrderIdentityOption> orderOption, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(autoincrement) ? autoincrement : default, expr, orderOption)
        {
        }

        /// <summary>
        /// Initializes a new instance of the SfAutoincrementColumnOption class.
        /// </summary>

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfAutoincrementColumnOption(ref LocationInfo locationInfo, SfKeyword autoincrement, Option<SqlParenthesizedExpr> expr, Option<SqlOrderIdentityOption> orderOption)
            : base(ref locationInfo, false) // Compound
        {
            // This is the same static-initialization guarantee as in the other constructors, on
            // the location-carrying path.
            _ = InitToken;

            Autoincrement = autoincrement;

            Expr = expr;
            OrderOption = orderOption;
        }

        /// <summary>
        /// Initializes a new instance of the SfAutoincrementColumnOption class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfAutoincrementColumnOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            // Error and text nodes also force static initialization, even though they hold no
            // children.
            _ = InitToken;
        }

        /// <summary>
        /// Creates a node with the text from tokens. The parameters of the constructor represents a sequence of tokens.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfAutoincrementColumnOption(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Creates a error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfAutoincrementColumnOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }


        /// <summary>
        /// Initializes a new instance of the SfAutoincrementColumnOption class as a clone of the node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfAutoincrementColumnOption(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        #region INode Implementation

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // This must stay equal to the builder's TypeId.
                return SfConstants.AutoincrementColumnOption;
            }
        }

        /// <summary>
        /// Gets the Slot defined by index.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {

                // The optional slots fill through Option, so an empty Expr or OrderOption gives an
                // empty slot rather than throwing. The slot count stays 3 either way.
                case (int)SlotIndex.Autoincrement: return slot.Fill(Autoincrement);

                case (int)SlotIndex.Expr: return Expr.Fill(ref slot);
                case (int)SlotIndex.OrderOption: return OrderOption.Fill(ref slot);
                // Indices outside 0..2 throw.
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// The number of children of the node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Initialize the Factory for create an AST of this type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SfAutoincrementColumnOption, Builder> Factory
        {
            get
            {
                // This lazy creation is unsynchronized. A race only creates an equivalent extra
                // factory.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Creates new node from this.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SfAutoincrementColumnOption Copy(Option<SqlParenthesizedExpr>? expr = default, Option<SqlOrderIdentityOption>? orderOption = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null nullable means "keep the current value". To clear an optional member, pass a
            // non-null Option that holds no value. The keyword is never replaced by Copy.
            SfAutoincrementColumnOption newNode = SfEmit.Instance.CreateAutoincrementColumnOption(Autoincrement, (expr != null) ? (Option<SqlParenthesizedExpr>)expr : Expr, (orderOption != null) ? (Option<SqlOrderIdentityOption>)orderOption : OrderOption);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Replace a subset of this node using the node creator.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The typed Apply calls keep an empty Option empty and map only a present child.
            return SfEmit.Instance.CreateAutoincrementColumnOption(ctx.Apply(this.Autoincrement), ctx.Apply<SqlParenthesizedExpr>(this.Expr), ctx.Apply<SqlOrderIdentityOption>(this.OrderOption));
        }
        #endregion


        /// <summary>
        /// Gets the language services of this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return SfLanguageServices.Instance; } }

        /// <summary>
        /// The Factory of this class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfAutoincrementColumnOption, Builder>
        {
            /// <summary>
            /// Creates a empty node at the specified location with errors from the parser.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SfAutoincrementColumnOption CreateErrorNode(ref LocationInfo location)
            {
                // This is an error node with no children. Autoincrement stays null and the Options
                // stay at their default.
                return new SfAutoincrementColumnOption(ref location);
            }

            /// <summary>
            /// Creates a node with the text from a list of atoms that represents only the text of the node.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SfAutoincrementColumnOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfAutoincrementColumnOption(text);
            }

            /// <summary>
            /// Creates the builder of this node.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(SfAutoincrementColumnOption node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Serializer to handle the deserialization of SfAutoincrementColumnOption.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfAutoincrementColumnOption>
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override long Key
            {
                // This key tags the type in serialized streams. Changing it makes existing data
                // unreadable.
                get { return uniqueKey; }
            }

            /// <summary>
            /// Write children to SfAutoincrementColumnOption.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override void WriteChildren(SfAutoincrementColumnOption node, SerializerContext ctx)
            {

                ctx.Write<SfKeyword>(node.Autoincrement);

                // Each Option writes its own presence marker. Reading it back needs the
                // Option<T>.Read calls in the same order.
                node.Expr.Serialize(ctx);
                node.OrderOption.Serialize(ctx);
            }

            /// <summary>
            /// Creates SfAutoincrementColumnOption and reads the children from the stream.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SfAutoincrementColumnOption CreateObject(SerializerContext ctx)
            {
                // The filler selects the non-validating constructor, so read values are taken as
                // they are.
                return new SfAutoincrementColumnOption(
                    (SfKeyword)ctx.Read(),

                    Option<SqlParenthesizedExpr>.Read(ctx),
                    Option<SqlOrderIdentityOption>.Read(ctx),
                    0
                );
            }
        }

        /// <summary>
        /// The builder of the SfAutoincrementColumnOption.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfAutoincrementColumnOption>
        {
            /// <summary>
            /// There is no keyword member: a new node gets it from the emitter, and a copy keeps
            /// the origin's keyword.
            /// </summary>
            private Member<SqlParenthesizedExpr> expr;
            private Member<SqlOrderIdentityOption> orderOption;
            /// <summary>
            /// Initializes the node's builder.
            /// </summary>
            public Builder(SfAutoincrementColumnOption origin = null)
                : base(origin)
            {
                if (origin != null)
                {


                    // Only present values are loaded, so an absent optional leaves its Member
                    // unset and it builds as empty.
                    if (origin.Expr.HasValue)
                    {
                        expr.Value = origin.Expr.Value;
                    }

                    if (origin.OrderOption.HasValue)
                    {
                        orderOption.Value = origin.OrderOption.Value;
                    }
                }
            }

            /// <summary>
            /// Gets the node type building.
            /// </summary>
            public override int TypeId
            {
                get
                {
                    return SfConstants.AutoincrementColumnOption;
                }
            }


            /// <summary>
            /// Gets or sets the Expr of the node being build.
            /// </summary>
            public SqlParenthesizedExpr Expr
            {
                [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
                get
                {
                    return expr.Value;
                }
                [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
                set
                {
                    // A null is accepted here because the member is optional. At build time a null
                    // becomes an absent Option.
                    expr.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gets the builder of the Expr used when the node is being build.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlParenthesizedExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref expr);
            }

            /// <summary>
            /// Gets the builder of the Expr used when the node is being build.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public SqlParenthesizedExpr.Builder GetExprBuilder()
            {
                // This is a shortcut that uses the default parenthesized-expression factory.
                return GetExprBuilder<SqlParenthesizedExpr, SqlParenthesizedExpr.Builder>(SqlParenthesizedExpr.Factory);
            }

            /// <summary>
            /// Sets the builder of the SqlParenthesizedExpr used when the node is being build.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlParenthesizedExpr
            {
                expr.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the slot used to build the Expr of the node being build.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public MemberProxy<SqlParenthesizedExpr> GetExprSlot()
            {
                return CreateMemberProxy<Builder, SqlParenthesizedExpr>(this, x => ref x.expr);
            }

            /// <summary>
            /// Gets or sets the OrderOption of the node being build.
            /// </summary>
            public SqlOrderIdentityOption OrderOption
            {
                [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
                get
                {
                    return orderOption.Value;
                }
                [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
                set
                {
                    orderOption.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gets the builder of the OrderOption used when the node is being build.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public TBuilder GetOrderOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlOrderIdentityOption
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref orderOption);
            }

            /// <summary>
            /// Sets the builder of the SqlOrderIdentityOption used when the node is being build.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public void SetOrderOptionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlOrderIdentityOption
            {
                orderOption.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the slot used to build the OrderOption of the node being build.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public MemberProxy<SqlOrderIdentityOption> GetOrderOptionSlot()
            {
                return CreateMemberProxy<Builder, SqlOrderIdentityOption>(this, x => ref x.orderOption);
            }



            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SfAutoincrementColumnOption BuildImpl()
            {
                if (Origin != null)
                {
                    // A nested builder, when there is one, takes precedence over a stored value.
                    // Both are wrapped in a non-null Option, so Copy replaces both members. An
                    // unset member therefore clears the origin's value instead of keeping it.
                    return Origin.Copy(Option.New(expr.Builder?.Build() ?? expr.Value), Option.New(orderOption.Builder?.Build() ?? orderOption.Value), CopyTrackerToken);
                }

                // A null here comes from the emitter's member checks, presumably for the keyword
                // it supplies. It is turned into the builder's missing-member exception.
                try
                {
                    return SfEmit.Instance.AutoincrementColumnOption(expr.Builder?.Build() ?? expr.Value, orderOption.Builder?.Build() ?? orderOption.Value, Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
