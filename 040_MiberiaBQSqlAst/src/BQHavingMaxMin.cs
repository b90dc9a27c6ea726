/*
 * Defines an immutable BigQuery SQL syntax-tree node for a HAVING MAX or HAVING MIN clause. It
 * holds the HAVING keyword, the MAX/MIN keyword and an expression as three ordered child slots.
 * Internal constructors check every child for null before chaining to protected constructors that
 * only store fields, while the error, text and atom constructors build placeholder nodes for the
 * shared factory. The nested serializer writes and reads the children in slot order, and Copy and
 * Replace rebuild the node through BQEmit. The nested Builder edits the max/min keyword and the
 * expression, then builds either a tracked copy of its origin or a fresh node.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.BQ.Sql.Ast
{
    #region BQHavingMaxMin Node definition

    [ExcludeFromCodeCoverage]
    public class BQHavingMaxMin : SqlCompound, IBQAst, IAst, ISqlPostArgument
    {
        /// <summary>
        /// Child slot 0; the Builder has no member for it, so Copy and builds from an origin carry
        /// it over unchanged.
        /// </summary>
        public readonly SqlKeyword Having;
        public readonly BQMaxMinKeyword MaxOrMin;
        public readonly SqlExpr Expr;
        public const string NodeName = "HavingMaxMin";


        /// <summary>
        /// MemberValidation either throws or returns true, so the ternary always forwards having
        /// and exists only to run the check before the chained constructor; the trailing 0 selects
        /// the non-validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQHavingMaxMin(
            SqlKeyword having,
            BQMaxMinKeyword maxOrMin,
            SqlExpr expr)
            : this(MemberValidation(having, maxOrMin, expr)?having:null, maxOrMin, expr, 0)
        {
        }

        /// <summary>
        /// Reports the first null member in the order Having, MaxOrMin, Expr as the parameter name;
        /// for example, a null MaxOrMin together with a null Expr reports only MaxOrMin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword having,
            BQMaxMinKeyword maxOrMin,
            SqlExpr expr)
        {
            var parameterName = having == null
                ? "Having"
                : maxOrMin == null
                    ? "MaxOrMin"
                    : expr == null
                        ? "Expr"
                        : null;
            if (parameterName != null)
            {
                throw new System.ArgumentNullException(parameterName, $"BQHavingMaxMin must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the values without checks; the serializer calls it directly, and the unused int
        /// only keeps its signature apart from the internal three-argument constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
protected BQHavingMaxMin(SqlKeyword having, BQMaxMinKeyword maxOrMin, SqlExpr expr, int __filler)
            : base(0)
        {
            // Reading the static field makes sure the class's static initializer, and with it
            // BQLanguageServices.InitToken, has been evaluated before the node exists; all six
            // constructors begin with this read.
            _ = InitToken;
            this.Having = having;
            this.MaxOrMin = maxOrMin;
            this.Expr = expr;
        }

        /// <summary>
        /// Applies the same null check as the three-argument form, but also records the source
        /// location and passes false to the base as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQHavingMaxMin(
            SqlKeyword having,
            BQMaxMinKeyword maxOrMin,
            SqlExpr expr,
            ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(having, maxOrMin, expr) ? having : null), maxOrMin, expr)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected BQHavingMaxMin(
            ref LocationInfo locationInfo,
  SqlKeyword having,
  BQMaxMinKeyword maxOrMin,
  SqlExpr expr)
          : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Having = having;
            this.MaxOrMin = maxOrMin;
            this.Expr = expr;
        }

        /// <summary>
        /// Leaves all three children null and forwards isError to the base; NodeFactory uses the
        /// location-only overload instead, which passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
 protected BQHavingMaxMin(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds an error node backed by raw text for NodeFactory's text overload; no field is
        /// assigned, so Having, MaxOrMin and Expr stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal BQHavingMaxMin(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal BQHavingMaxMin(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected BQHavingMaxMin(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        private static readonly Nil InitToken = BQLanguageServices.InitToken;

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return BQConstants.HavingMaxMin;
            }
        }

        /// <summary>
        /// Maps indexes 0, 1 and 2 to Having, MaxOrMin and Expr. This order must agree with
        /// SlotCount and with the serializer's write and read order, and any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Having);
                case 1: return slot.Fill(MaxOrMin);
                case 2: return slot.Fill(Expr);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        /// <summary>
        /// Created lazily on first access and then reused by later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<BQHavingMaxMin, Builder> Factory
        {
            get
            {
                if (factory == null)
                {
                    factory = new NodeFactory();
                }
                return factory;
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<BQHavingMaxMin, Builder>
        {
            protected override BQHavingMaxMin CreateErrorNode(ref LocationInfo location)
            {
                return new BQHavingMaxMin(ref location);
            }

            protected override BQHavingMaxMin CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new BQHavingMaxMin(text);
            }

            public override Builder CreateBuilder(BQHavingMaxMin node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; Key returns the constant uniqueKey for
        /// this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<BQHavingMaxMin>
        {
            public override long Key { get { return uniqueKey; } }

            #region Transform code constants
            private const long uniqueKey = 639276723730136854L;
            #endregion

            protected override void WriteChildren(BQHavingMaxMin node, SerializerContext ctx)
            {
ctx.Write(node.Having);
ctx.Write(node.MaxOrMin);
ctx.Write(node.Expr);
            }

            /// <summary>
            /// Reads the children in the same order WriteChildren wrote them and uses the
            /// non-validating constructor, so null children read from the stream are not rejected
            /// here.
            /// </summary>
            protected override BQHavingMaxMin CreateObject(SerializerContext ctx)
            {
                return new BQHavingMaxMin(

(SqlKeyword)ctx.Read(), (BQMaxMinKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// A null argument means keep the current value, so Copy cannot clear a child. Having is
        /// always taken from this node, and TrackCopy links the copy to this node through the
        /// optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public BQHavingMaxMin Copy(BQMaxMinKeyword maxOrMin = null, SqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = BQEmit.Instance.CreateHavingMaxMin(this.Having, maxOrMin == null ? this.MaxOrMin : maxOrMin, expr == null ? this.Expr : expr);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Passes each child through the replacer context in slot order and builds a new node from
        /// the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return BQEmit.Instance.CreateHavingMaxMin(
ctx.Apply(this.Having),
ctx.Apply(this.MaxOrMin),
ctx.Apply(this.Expr)
);
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return BQLanguageServices.Instance; } }

        /// <summary>
        /// Mutable counterpart of the node; it is seeded from an origin node when one is given, its
        /// setters call SetModified, and BuildImpl turns its state into a node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<BQHavingMaxMin>
        {

            public Builder(BQHavingMaxMin origin = null)
                : base(origin)
            {
                if (origin != null)
                {
this.maxOrMin = origin.MaxOrMin;
this.expr.Value = origin.Expr;
                }
            }

            public override int TypeId
            {
                get { return BQConstants.HavingMaxMin; }
            }

            private BQMaxMinKeyword maxOrMin;
            public BQMaxMinKeyword MaxOrMin
            {
                get { return this.maxOrMin; }
                // Null is refused only when there is no origin; with an origin, a null passed on
                // to Copy means keep the origin's keyword.
                set
                {
if (this.Origin == null && value == null)
{
throw new System.ArgumentNullException(nameof(value), "MaxOrMin value can't be null.");
}
                    this.maxOrMin = value;
                    this.SetModified();
                }
            }

            private BaseBuilder.Member<SqlExpr> expr;
            public SqlExpr Expr
            {
                get { return this.expr.Value; }
                // Null is always refused; SetValue is given this builder along with the value.
                set
                {
                    this.expr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Expr value can't be null."), this);
                }
            }

            /// <summary>
            /// Creates a nested expression builder through the given factory and holds it in the
            /// expr member by reference.
            /// </summary>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                where TNode : SqlExpr
            {
                return GetBuilder<SqlExpr, TNode, TBuilder>(factory,
                    ref this.expr
                );
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode: SqlExpr
            {
                this.expr.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetExprSlot()
            {
                return CreateMemberProxy(this, builder => ref builder.expr);
            }

            /// <summary>
            /// With an origin, copies it using the edited keyword and expression and keeps its
            /// Having. Otherwise it asks BQEmit for a new node from maxOrMin, the expression and
            /// the builder's Comments, and turns an ArgumentNullException into the exception
            /// returned by GetMissingMemberException.
            /// </summary>
            protected override BQHavingMaxMin BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
this.maxOrMin,
this.expr.GetValue(),
this.CopyTrackerToken
                    );
                }

                try
                {
                      return BQEmit.Instance.HavingMaxMin(
this.maxOrMin,
this.expr.GetValue(),
Comments
                       );
                }
                catch (System.ArgumentNullException argNullEx)
                {
                    throw GetMissingMemberException(argNullEx);
                }
            }
        }

    }

    #endregion BQHavingMaxMin Node definition
}
