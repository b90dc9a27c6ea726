/*
 * Defines an immutable syntax-tree node for a table-alteration action made of a partition keyword,
 * a parenthesized expression and a set-location clause, along with its factory, serializer and
 * builder. The validating constructors check all three children for null before storing them,
 * while the error constructors store none. GetSlot, the serializer and Replace all handle the
 * children in the order partition, expression, set-location. The builder tracks only the
 * expression and the set-location child, each of which can be held as a finished node or as a
 * nested builder; the partition keyword comes either from the origin node during a copy or from
 * RSEmit when building fresh.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.RS.Sql.Ast
{
    using Zenletia.Common.Tools;

    public class RSAlterPartitionSetLocation : SqlAlterTableAction, IRSAst
    {
        public readonly SqlKeyword Partition;
        public readonly SqlParenthesizedExpr Expr;
        public readonly RSAlterSetLocation SetLocation;

        #region prevent default constructor creation

        /// <summary>
        /// MemberValidation runs as part of the chained-constructor argument, so a null child
        /// throws before the protected constructor assigns anything; the conditional always
        /// evaluates to partition when it returns.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal RSAlterPartitionSetLocation(SqlKeyword partition, SqlParenthesizedExpr expr, RSAlterSetLocation setLocation) :
            this(MemberValidation(partition, expr, setLocation) ? partition : null, expr, setLocation, __filler: 0)
        {

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword partition, SqlParenthesizedExpr expr, RSAlterSetLocation setLocation)
        {
            // Only the first null child in declaration order is reported: if both expr and
            // setLocation are null, the exception names Expr.
            string memberName = partition == null ? "Partition" : expr == null ? "Expr" : setLocation == null ? "SetLocation" : null;

            if (memberName != null)
            {
                throw new System.ArgumentNullException(memberName, "RSAlterPartitionSetLocation must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The validating constructor and the deserializer share this constructor; the unused
        /// __filler argument only keeps its signature distinct from the internal three-argument
        /// constructor, and no validation happens here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSAlterPartitionSetLocation(SqlKeyword partition, SqlParenthesizedExpr expr, RSAlterSetLocation setLocation, int __filler) :
        base(0)
        {
            // Reading the static token ties each constructor to the static constructor, which
            // copies RSLanguageServices.InitToken.
            _ = InitToken;
            this.Partition = partition;
            this.Expr = expr;
            this.SetLocation = setLocation;
        }

        #endregion

        #region prevent default constructor creation

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal RSAlterPartitionSetLocation(SqlKeyword partition, SqlParenthesizedExpr expr, RSAlterSetLocation setLocation, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(partition, expr, setLocation) ? partition : null, expr, setLocation)
        {

        }

        /// <summary>
        /// Passing false to the base marks this located node as a normal node, not an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSAlterPartitionSetLocation(ref LocationInfo locationInfo, SqlKeyword partition, SqlParenthesizedExpr expr, RSAlterSetLocation setLocation) : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Partition = partition;
            this.Expr = expr;
            this.SetLocation = setLocation;
        }

        /// <summary>
        /// Error-path constructors never assign Partition, Expr or SetLocation, so those fields are
        /// null on such nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSAlterPartitionSetLocation(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal RSAlterPartitionSetLocation(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        #endregion

        #region prevent default constructor creation

        /// <summary>
        /// NodeFactory uses this overload to make an error node at a location, with isError forced
        /// to true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal RSAlterPartitionSetLocation(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSAlterPartitionSetLocation(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        #endregion

        public const string NodeName = "AlterPartitionSetLocation";

        private static readonly Zenletia.Common.Nil InitToken;

        private static NodeFactory factory;

        /// <summary>
        /// Serializer.Key returns this value to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723832715210L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return RSConstants.AlterPartitionSetLocation;
            }
        }

        /// <summary>
        /// Slot indices 0, 1 and 2 map to partition, expression and set-location and must stay
        /// consistent with SlotCount; an index outside that range throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Partition);
                case 1:
                    return slot.Fill(Expr);
                case 2:
                    return slot.Fill(SetLocation);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<RSAlterPartitionSetLocation, Builder> Factory
        {
            get
            {
                // The factory is built lazily on first access and reused afterwards.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<RSAlterPartitionSetLocation, Builder>
        {
            protected override RSAlterPartitionSetLocation CreateErrorNode(ref LocationInfo location)
            {
                return new RSAlterPartitionSetLocation(ref location);
            }
            protected override RSAlterPartitionSetLocation CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new RSAlterPartitionSetLocation(text);
            }
            public override Builder CreateBuilder(RSAlterPartitionSetLocation node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Partition is always reused from this node, and passing null for expr or setLocation
        /// keeps the existing child. For example, Copy(expr: e) gives a node with this Partition, e
        /// and this SetLocation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public RSAlterPartitionSetLocation Copy(SqlParenthesizedExpr expr = null, RSAlterSetLocation setLocation = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = RSEmit.Instance.CreateAlterPartitionSetLocation(this.Partition, expr ?? this.Expr, setLocation ?? this.SetLocation);
            // The result is registered as a copy of this node through the optional tracker token
            // source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer and the node is rebuilt by RSEmit from the
            // replaced children.
            return RSEmit.Instance.CreateAlterPartitionSetLocation(
                ctx.Apply(this.Partition), 
                ctx.Apply(this.Expr), 
                ctx.Apply(this.SetLocation)
            );
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get
            {
                return RSLanguageServices.Instance;
            }
        }

        static RSAlterPartitionSetLocation()
        {
            InitToken = RSLanguageServices.InitToken;
        }

        /// <summary>
        /// The MEF Export attribute makes this serializer discoverable as an ISerializerDelegate.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<RSAlterPartitionSetLocation>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(RSAlterPartitionSetLocation node, SerializerContext ctx)
            {
                // Children are written in slot order, and CreateObject must read them back in this
                // same order.
                ctx.Write(node.Partition);
ctx.Write(node.Expr);
ctx.Write(node.SetLocation);
            }

            protected override RSAlterPartitionSetLocation CreateObject(SerializerContext ctx)
            {
                // Deserialized children go through the __filler constructor, so they are cast to
                // their expected types but not checked for null.
                return new RSAlterPartitionSetLocation(
                    (SqlKeyword)ctx.Read(),
(SqlParenthesizedExpr)ctx.Read(),
(RSAlterSetLocation)ctx.Read(),
                    __filler: 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<RSAlterPartitionSetLocation>
        {
            /// <summary>
            /// Each member slot can hold either a finished node or a nested builder for that child.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<SqlParenthesizedExpr> expr;
            private Zenletia.Common.AST.BaseBuilder.Member<RSAlterSetLocation> setLocation;

            public Builder(RSAlterPartitionSetLocation origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Only the expression and set-location children are copied from the origin;
                    // the partition keyword stays on the origin and is reused by Copy.
                    this.expr.Value = origin.Expr;
this.setLocation.Value = origin.SetLocation;
                }
            }

            public override int TypeId
            {
                get
                {
                    return RSConstants.AlterPartitionSetLocation;
                }
            }

public SqlParenthesizedExpr Expr
            {
                get
                {
                    return expr.Value;
                }
                set
                {
                    // Null is rejected at the setter, so an unset child can only come from never
                    // assigning it.
                    expr.SetValue(value ?? throw new System.ArgumentNullException("value", "Expr value can't be null."), this);
                }
            }

public TBuilder GetExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlParenthesizedExpr
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // The shared base helper takes the member by reference, so it can store the nested
                // builder it returns.
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlParenthesizedExpr, TNode, TBuilder>(factory, ref this.expr);
            }
            /// <summary>
            /// This convenience overload supplies SqlParenthesizedExpr.Factory, so callers get the
            /// default expression builder without naming the generic types.
            /// </summary>
            public SqlParenthesizedExpr.Builder GetExprBuilder() { return GetExprBuilder(SqlParenthesizedExpr.Factory); }

            public void SetExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : SqlParenthesizedExpr
            {
                this.expr.SetBuilder(builder, this);
            }
            public Zenletia.Common.AST.MemberProxy<SqlParenthesizedExpr> GetExprSlot()
            {
                // The static lambda hands the proxy a reference to the expr field without
                // capturing anything.
                return CreateMemberProxy(this, static (builder) => ref builder.expr);
            }
public RSAlterSetLocation SetLocation
            {
                get
                {
                    return setLocation.Value;
                }
                set
                {
                    // The same null rule applies here as for Expr.
                    setLocation.SetValue(value ?? throw new System.ArgumentNullException("value", "SetLocation value can't be null."), this);
                }
            }

public TBuilder GetSetLocationBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : RSAlterSetLocation
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<RSAlterSetLocation, TNode, TBuilder>(factory, ref this.setLocation);
            }

            public void SetSetLocationBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : RSAlterSetLocation
            {
                this.setLocation.SetBuilder(builder, this);
            }
            public Zenletia.Common.AST.MemberProxy<RSAlterSetLocation> GetSetLocationSlot()
            {
                // The proxy reaches setLocation by reference through a non-capturing static
                // lambda.
                return CreateMemberProxy(this, static (builder) => ref builder.setLocation);
            }
            protected override RSAlterPartitionSetLocation BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, the build is a Copy: a nested expression builder, if
                    // present, is built and takes precedence over the stored expression, and the
                    // set-location child is resolved through GetValue.
                    return Origin.Copy(this.expr.Builder?.Build() ?? this.expr.Value, this.setLocation.GetValue(), CopyTrackerToken);
                }

                try
                {
                    // Without an origin, the emitter takes the set-location child before the
                    // expression, which is the reverse of the slot order, together with the
                    // builder's comments; the partition keyword is not passed from here.
                    return RSEmit.Instance.AlterPartitionSetLocation(
                        this.setLocation.GetValue(),
                        this.expr.Builder?.Build() ?? this.expr.Value,
                        Comments
                    );
                }
                catch (System.ArgumentNullException e)
                {
                    // A null-argument failure from the emitter, such as from an unset child, is
                    // rethrown as the base builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
