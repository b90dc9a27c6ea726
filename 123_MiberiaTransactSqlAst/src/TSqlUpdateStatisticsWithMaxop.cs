using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.BaseBuilder;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Definition for the with maxop option of the UPDATE STATISTICS command
    /// </summary>
    public class TSqlUpdateStatisticsWithMaxop : TSqlUpdateStatisticsWithOptions
    {
        /// <summary>
        /// Node name.
        /// </summary>
        public new const string NodeName = "UpdateStatisticsWithMaxop";

        /// <summary>
        /// Key that ties serialized data to this node type. It must stay unique among the exported
        /// serializers and must not change, or data written earlier can no longer be matched to
        /// this type when read back.
        /// </summary>
        private const long uniqueKey = 639276723842684292L;

        #region Factories

        /// <summary>
        /// Created on the first access to Factory and then reused for every later call.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// Factory class to create instances of <see cref="TSqlUpdateStatisticsWithMaxop"> and the associated builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<TSqlUpdateStatisticsWithMaxop, TSqlUpdateStatisticsWithMaxop.Builder> Factory { get { if (factory == null) factory = new NodeFactory(); return factory; } }

        /// <summary>
        /// Makes error nodes and builders for this type. The generic factory base calls it when it
        /// must stand in for a clause that did not parse, or when it must open a builder on an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlUpdateStatisticsWithMaxop, TSqlUpdateStatisticsWithMaxop.Builder>
        {
            /// <summary>
            /// An error node has no Maxdop, Equal or Expr values, even though those members are
            /// required on nodes that parsed.
            /// </summary>
            protected override TSqlUpdateStatisticsWithMaxop CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlUpdateStatisticsWithMaxop(ref location);
            }

            protected override TSqlUpdateStatisticsWithMaxop CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlUpdateStatisticsWithMaxop(text);
            }

            public override Builder CreateBuilder(TSqlUpdateStatisticsWithMaxop node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Member validation

        /// <summary>
        /// Maxdop, the equals operator and the expression are all required. The first one that is
        /// null is named in the exception, checked in declaration order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TSqlKeyword maxdop, SqlOperator equal, SqlExpr expr)
        {
            string missing = null;
            if (maxdop == null) missing = nameof(Maxdop);
            else if (equal == null) missing = nameof(Equal);
            else if (expr == null) missing = nameof(Expr);

            if (missing != null)
                throw new ArgumentNullException(missing, "TSqlUpdateStatisticsWithMaxop must not contain null members.");

            return true;
        }

        #endregion

        #region Member fields

        /// <summary>
        /// Maxdop, Equal and Expr hold the parts of the option in the order they appear in the
        /// source: the keyword, the "=" operator, and the value expression.
        /// </summary>
        public readonly TSqlKeyword Maxdop;
        public readonly SqlOperator Equal;
        public readonly SqlExpr Expr;

        #endregion

        #region constructors

        /// <summary>
        /// The trailing int only keeps this signature apart from the other constructors. The
        /// serializer passes 0, and the value is never read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlUpdateStatisticsWithMaxop(Option<SqlPunctuator> comma, TSqlKeyword maxdop, SqlOperator equal, SqlExpr expr) : this(comma, maxdop, equal, expr, 0) { }

        [ExcludeFromCodeCoverage]
        internal TSqlUpdateStatisticsWithMaxop(Option<SqlPunctuator> comma, TSqlKeyword maxdop, SqlOperator equal, SqlExpr expr, ref LocationInfo locationInfo) : this(ref locationInfo, comma, maxdop, equal, expr) { }

        [ExcludeFromCodeCoverage]
        protected TSqlUpdateStatisticsWithMaxop(Option<SqlPunctuator> comma, TSqlKeyword maxdop, SqlOperator equal, SqlExpr expr, int __filler) : base(comma, 0)
        {
            Maxdop = maxdop;
            Equal = equal;
            Expr = expr;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlUpdateStatisticsWithMaxop(ref LocationInfo locationInfo, Option<SqlPunctuator> comma, TSqlKeyword maxdop, SqlOperator equal, SqlExpr expr) : base(ref locationInfo, comma)
        {
            Maxdop = maxdop;
            Equal = equal;
            Expr = expr;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlUpdateStatisticsWithMaxop(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlUpdateStatisticsWithMaxop(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlUpdateStatisticsWithMaxop(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlUpdateStatisticsWithMaxop(PlainAtom node) : base(node)
        {
        }

        #endregion

        #region Node implementation

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.UpdateStatisticsWithMaxop;

        /// <summary>
        /// Slot order follows the order of the source tokens: comma, keyword, "=", and then the
        /// expression. It must match SlotCount and the serializer order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return Comma.Fill(ref slot);
                case 1: return slot.Fill(Maxdop);
                case 2: return slot.Fill(Equal);
                case 3: return slot.Fill(Expr);

                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot: 4.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        #endregion

        #region Compound implementation

        /// <summary>
        /// Lets the base type change the leading comma without knowing the concrete option type.
        /// The keyword, the operator and the expression are kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TSqlUpdateStatisticsWithOptions CopyUpdateStatisticsWithOptions(bool? comma, ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(comma: comma, trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// Builds a new version of <see cref="TSqlUpdateStatisticsWithMaxop"/> copying the state of this instance and replacing the provided members values
        /// </summary>
        /// <returns>Returns a new version of <see cref="TSqlUpdateStatisticsWithMaxop"/>.</returns>
        [ExcludeFromCodeCoverage]
        public TSqlUpdateStatisticsWithMaxop Copy(bool? comma = null, SqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only the comma and the expression can be changed here. The Maxdop keyword and the
            // "=" token always come from this node. A null expr keeps the current expression, and
            // comma follows the usual rule of null to keep, true to insert and false to remove.
            TSqlUpdateStatisticsWithMaxop result =
                TSqlEmit.Instance.CreateUpdateStatisticsWithMaxop(
                    comma: comma == null ? this.Comma : comma == true ? (SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Comma : Option.Empty,
                    maxdop: Maxdop,
                    equal: Equal,
                    expr: expr ?? this.Expr
                    );
            // Records the copy against the tracker token, so the new node can later be linked back
            // to this one.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        #endregion

        #region Replace Implementation
        /// <summary>
        /// Unlike Copy, rewriting can replace every child, including the keyword and the operator
        /// tokens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateUpdateStatisticsWithMaxop(
                    comma: ctx.Apply(this.Comma),
                    maxdop: ctx.Apply(Maxdop),
                    equal: ctx.Apply(Equal),
                    expr: ctx.Apply(Expr)
                    );
        }
        #endregion
        #region Serializer

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlUpdateStatisticsWithMaxop>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Children are written in slot order. CreateObject must read them back in exactly the
            /// same order.
            /// </summary>
            protected override void WriteChildren(TSqlUpdateStatisticsWithMaxop node, SerializerContext ctx)
            {
                node.Comma.Serialize(ctx);
                ctx.Write(node.Maxdop);
                ctx.Write(node.Equal);
                ctx.Write(node.Expr);
            }

            protected override TSqlUpdateStatisticsWithMaxop CreateObject(SerializerContext ctx)
            {
                // The casts assume that the stream holds the values in the order written by
                // WriteChildren: keyword, operator, expression.
                return new TSqlUpdateStatisticsWithMaxop(Option<SqlPunctuator>.Read(ctx), (TSqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }

        #endregion

        #region Builder

        /// <summary>
        /// Builder to create instances of <see cref="TSqlUpdateStatisticsWithMaxop"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlUpdateStatisticsWithMaxop>
        {
            /// <summary>
            /// When an origin is given, the builder starts from the origin's comma and expression.
            /// BuildImpl then copies the origin with those values.
            /// </summary>
            public Builder(TSqlUpdateStatisticsWithMaxop origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // The comma is recorded only when the origin has one. Otherwise the field
                    // stays null, which tells Copy to keep the origin's comma.
                    if (origin.Comma.HasValue)
                        comma = origin.Comma.HasValue;
                    expr.Value = origin.Expr;
                }
            }

            /// <summary>
            /// Returns the AST type of the node built by this builder.
            /// </summary>
            public override int TypeId => TSqlConstants.UpdateStatisticsWithMaxop;

            bool? comma;
            /// <summary>
            /// If true, a comma will be included in the unparsed result when generating <see cref="TSqlUpdateStatisticsWithMaxop"> nodes. Use false to avoid its inclusion. If Null, it will depend on the context (<see cref="AssessmentMode"/>, comments or formatting mode) to determine whether to use one or the other.
            /// </summary>
            public bool? Comma
            {
                get { return comma; }
                set { comma = value; SetModified(); }
            }
            /// <summary>
            /// The expression can be held either as a finished value or as a nested builder.
            /// GetValue resolves whichever one was supplied.
            /// </summary>
            Member<SqlExpr> expr;

            /// <summary>
            /// Gets the argument <c>expr</c> which value is the Expression as <see cref="SqlExpr"/>.
            /// <para/>
            /// If its value is the default value, use <see cref="GetExprBuilder{TNode, TBuilder}(IBuilderFactory{TNode, TBuilder})"/> to initialize it first.
            /// </summary>
            /// <exception cref="InvalidOperationException">Thrown when trying to get the value in non-prototype builders.</exception>
            public SqlExpr Expr
            {
                get { return expr.Value; }
                // Null is rejected here, because Expr is a required member of the node.
                set { expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this); }
            }

            /// <summary>
            /// Gets a TBuilder instance for the argument <c>expr</c> in this builder. If the Factory parameter is null, 
            /// will attempt to get a Builder with default parameters. The builder object returned
            /// by this method can be used to change, then the result is used when the <see cref="Expr"/> argument 
            /// is getted. It can return a default instance or a previously assigned one through <see cref="SetExprBuilder{TNode}(IAstBuilder{TNode})"/>.
            /// <para/>
            /// The call to this method assigns the default builder for the Expr argument. 
            /// Calling this method repetidly will not override the builder each time.
            /// <returns>Returns the builder instance associated with this argument for this builder.</returns>
            /// </summary>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Repeated calls return the same builder for this member instead of making a new
                // one each time.
                return GetBuilder(factory, ref expr);
            }

            /// <summary>
            /// Assigns a new builder instance for the member <c>expr</c>. The builder object returned by the <see cref="GetExprBuilder"/>
            /// method is overwriten by invoking this method. The assigned builder instance will be used
            /// to embed a SqlExpr in the Expr property when <see cref="Build"/> is invoked or the parent builder is building, whichever
            /// invokes the builder first. This builder will be invalidated and sealed after that time, causing calling <see cref="SetExprBuilder{TNode}(IAstBuilder{TNode})"/>
            /// or <see cref="GetExprBuilder{TNode, TBuilder}(IBuilderFactory{TNode, TBuilder})"/> to fail.
            /// <para/>
            /// Only call this method when you need a custom builder. Try to avoid calling both
            /// this method and <see cref="GetExprBuilder"/>.
            /// </summary>
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                // Replaces any builder that was obtained earlier through GetExprBuilder.
                expr.SetBuilder(builder, this);
            }
            /// <summary>
            /// Gets an auxiliary setter slot for the builder argument <c>expr</c>. Use this method
            /// to set the value of this argument in the parent builder to a builder.
            /// </summary>
            public MemberProxy<SqlExpr> GetExprSlot()
            {
                // The proxy lets a parent builder fill in this member by reference.
                return CreateMemberProxy(this, m => ref m.expr);
            }
            /// <summary>
            /// Builds an instance of <see cref="TSqlUpdateStatisticsWithMaxop"/> with the values provided to the setter properties of this builder.
            /// </summary>
            /// <returns>An instance of <see cref="TSqlUpdateStatisticsWithMaxop"/>.</returns>
            /// <exception cref="ArgumentNullException">Thrown when a non-optional property has not been assigned.</exception>
            protected override TSqlUpdateStatisticsWithMaxop BuildImpl()
            {
                // When there is an origin, only the comma and the expression are passed on. Copy
                // keeps the origin's keyword and "=" token.
                if (Origin != null)
                {
                    return Origin.Copy(comma: comma, expr: expr.GetValue(), trackerTokenSource: CopyTrackerToken);
                }
                else try
                {
                    // Without an origin, the emitter creates the keyword and operator tokens
                    // itself, so only the expression has to be supplied.
                    return TSqlEmit.Instance.UpdateStatisticsWithMaxop(expr.GetValue(), comma, comments: Comments);
                }
                catch (ArgumentNullException missing)
                {
                    // Turns the emitter's null-argument error, such as a missing expression, into
                    // the builder's own error that names the missing member.
                    throw GetMissingMemberException(missing);
                }
            }
        }
        #endregion
    }
}
