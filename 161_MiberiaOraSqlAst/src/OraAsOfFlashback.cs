/*
 * Represents a flashback clause as an immutable node with four children fixed at construction: two
 * keyword tokens, a keyword choosing SCN or timestamp, and an expression. The internal
 * constructors null-check every child and then hand off to protected constructors that only
 * assign; the serializer calls an unchecked protected form directly. GetSlot exposes the children
 * in the order Aas, Of, ScnOrTimestamp, Expression, and the serializer writes and reads them in
 * that same order. The nested Builder can change only ScnOrTimestamp and Expression. With an
 * origin node it builds through Copy, and otherwise through OraEmit.Instance.AsOfFlashback.
 */
using System;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Emit;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    #region OraAsOfFlashback

    public class OraAsOfFlashback : OraFlashbackQueryClause
    {
        public readonly SqlKeyword Aas;

        public readonly SqlKeyword Of;

        public readonly OraScnOrTimestampKeyword ScnOrTimestamp;

        public readonly SqlExpr Expression;

        #region NodeName related

        public const string NodeName = "AsOfFlashback";

        #endregion

        #region Constructors

        /// <summary>
        /// A constructor initializer cannot run statements, so validation is folded into the first
        /// argument. MemberValidation either throws or returns true, so the ternary always passes
        /// aas on. The trailing 0 selects the unchecked protected overload.
        /// </summary>
        internal OraAsOfFlashback(SqlKeyword aas, SqlKeyword of, OraScnOrTimestampKeyword scnOrTimestamp, SqlExpr expression) :
            this(
                    MemberValidation(aas, of, scnOrTimestamp, expression) ? aas : null,
                    of,
                    scnOrTimestamp,
                    expression, 0)
        {
        }

        /// <summary>
        /// Children are tested in declaration order and only the first null is reported. For
        /// example, with of and expression both null, the exception names "Of".
        /// </summary>
        private static bool MemberValidation(SqlKeyword aas, SqlKeyword of, OraScnOrTimestampKeyword scnOrTimestamp, SqlExpr expression)
        {
            string parName =
                           aas == null ? "Aas" :
                           of == null ? "Of" :
                           scnOrTimestamp == null ? "ScnOrTimestamp" :
                           expression == null ? "Expression" :
                           null;
            if (parName != null)
                throw new ArgumentNullException(parName, "OraAsOfFlashback must not contain null members.");
            return true;
        }

        /// <summary>
        /// __filler only gives this overload a signature distinct from the checked internal one. No
        /// null check happens here, so calls such as Serializer.CreateObject get no validation of
        /// the children they pass.
        /// </summary>
        protected OraAsOfFlashback(SqlKeyword aas, SqlKeyword of, OraScnOrTimestampKeyword scnOrTimestamp, SqlExpr expression, int __filler) :
            base(0)
        {
            this.Aas = aas;
            this.Of = of;
            this.ScnOrTimestamp = scnOrTimestamp;
            this.Expression = expression;
        }

        /// <summary>
        /// Uses the same validation trick as the plain overload. Moving the location to the front
        /// makes the call resolve to the protected location-taking constructor.
        /// </summary>
        internal OraAsOfFlashback(SqlKeyword aas, SqlKeyword of, OraScnOrTimestampKeyword scnOrTimestamp, SqlExpr expression, ref LocationInfo locationInfo) :
            this(
                    ref locationInfo,
                    MemberValidation(aas, of, scnOrTimestamp, expression) ? aas : null,
                    of,
                    scnOrTimestamp,
                    expression)
        {
        }

        /// <summary>
        /// Passes false to the base so the node is not flagged as an error.
        /// </summary>
        protected OraAsOfFlashback(ref LocationInfo locationInfo, SqlKeyword aas, SqlKeyword of, OraScnOrTimestampKeyword scnOrTimestamp, SqlExpr expression) :
            base(ref locationInfo, false)
        {
            this.Aas = aas;
            this.Of = of;
            this.ScnOrTimestamp = scnOrTimestamp;
            this.Expression = expression;
        }

        protected OraAsOfFlashback(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        protected internal OraAsOfFlashback(Sequence<PlainAtom> text) : base(text) { }

        #endregion

        #region Overrides & Interface Implementations

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode to build an error node at a location. It passes true
        /// for the error flag and leaves all four children null.
        /// </summary>
        protected internal OraAsOfFlashback(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        protected OraAsOfFlashback(PlainAtom node) : base(node) { }

        protected override int AstType { get { return OraConstants.AsOfFlashback; } }

        /// <summary>
        /// Indices 0 to 3 must stay aligned with SlotCount and with the Serializer's write and read
        /// order; any other index throws.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case  0:
                    return slot.Fill(Aas);
                case  1:
                    return slot.Fill(Of);
                case  2:
                    return slot.Fill(ScnOrTimestamp);
                case  3:
                    return slot.Fill(Expression);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount { get { return 4; } }

        #endregion

        #region Builder & Factory implementation

        private static Factory<OraAsOfFlashback, OraAsOfFlashback.Builder> factory;

        public static Factory<OraAsOfFlashback, OraAsOfFlashback.Builder> Factory
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        #endregion

        #region Polyfill

        /// <summary>
        /// A null argument means keep the current child, so Copy cannot clear a member, and Aas and
        /// Of are always carried over unchanged. TrackCopy then links the new node to this one
        /// through trackerTokenSource.
        /// </summary>
        public OraAsOfFlashback Copy(OraScnOrTimestampKeyword scnOrTimestamp = null, SqlExpr expression = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var r = OraEmit.Instance.CreateAsOfFlashback(Aas, Of, scnOrTimestamp == null ? ScnOrTimestamp : scnOrTimestamp, expression ?? Expression);
            TrackCopy(r, trackerTokenSource);
            return r;
        }

        #endregion

        /// <summary>
        /// Rebuilds the node with each child passed through ctx.Apply, in slot order.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateAsOfFlashback(
                                ctx.Apply(Aas),
                                ctx.Apply(Of),
                                ctx.Apply(ScnOrTimestamp),
                                ctx.Apply(Expression)
                           );
        }

        private class NodeFactory : Factory<OraAsOfFlashback, OraAsOfFlashback.Builder>
        {
            protected override OraAsOfFlashback CreateErrorNode(ref LocationInfo location)
            {
                return new OraAsOfFlashback(ref location);
            }

            protected override OraAsOfFlashback CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraAsOfFlashback(text);
            }

            public override Builder CreateBuilder(OraAsOfFlashback node)
            {
                return new OraAsOfFlashback.Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so this serializer can be found by
        /// composition.
        /// </summary>
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraAsOfFlashback>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraAsOfFlashback node, SerializerContext ctx)
            {
                ctx.Write(node.Aas);
                ctx.Write(node.Of);
                ctx.Write(node.ScnOrTimestamp);
                ctx.Write(node.Expression);
            }

            /// <summary>
            /// Reads the children in exactly the order WriteChildren wrote them. The trailing 0
            /// selects the protected constructor, which skips the null checks.
            /// </summary>
            protected override OraAsOfFlashback CreateObject(SerializerContext ctx)
            {
                return new OraAsOfFlashback(
                                (SqlKeyword)ctx.Read(),
                                (SqlKeyword)ctx.Read(),
                                (OraScnOrTimestampKeyword)ctx.Read(),
                                (SqlExpr)ctx.Read(), 0);
            }
        }

        public class Builder : CompoundBuilder<OraAsOfFlashback>
        {
            /// <summary>
            /// ScnOrTimestamp is held as a plain value. The expression uses a Member wrapper that
            /// can hold either a node or a nested builder for it.
            /// </summary>
            OraScnOrTimestampKeyword scnOrTimestamp;
            BaseBuilder.Member<SqlExpr> expression;

            public Builder(OraAsOfFlashback origin = null) : base(origin)
            {
                if (origin != null)
                {
                    scnOrTimestamp = origin.ScnOrTimestamp;
                    expression.Value = origin.Expression;
                }
            }

            public override int TypeId { get { return OraConstants.AsOfFlashback; } }

            #region ScnOrTimestamp

            public OraScnOrTimestampKeyword ScnOrTimestamp
            {
                get
                {
                    return scnOrTimestamp;
                }

                set
                {
                    // Null is rejected only for a builder with no origin. With an origin, a null
                    // value reaches Copy in BuildImpl, where it means keep the origin's
                    // ScnOrTimestamp.
                    if (Origin == null && value == null)
                        throw new ArgumentNullException("value", "ScnOrTimestamp value can't be null.");
                    scnOrTimestamp = value;
                    SetModified();
                }
            }

            #endregion
            #region Expression

            public SqlExpr Expression
            {
                get
                {
                    return expression.Value;
                }

                set
                {
                    // Unlike ScnOrTimestamp, a null expression is rejected even when an origin
                    // exists.
                    expression.SetValue(value ?? throw new ArgumentNullException("value", "Expression value can't be null."), this);
                }
            }

            public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref expression);
            }

            public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                expression.SetBuilder(builder, this);
            }

            /// <summary>
            /// The lambda returns the field by reference, so the proxy reads and writes this
            /// builder's own expression member rather than a copy.
            /// </summary>
            public MemberProxy<SqlExpr> GetExpressionSlot()
            {
                return CreateMemberProxy(this, b => ref b.expression);
            }

            #endregion

            protected override OraAsOfFlashback BuildImpl()
            {
                // With an origin, Copy fills in any member passed as null from the origin and
                // carries Aas and Of over. CopyTrackerToken links the result to the origin.
                if (Origin != null)
                    return Origin.Copy(scnOrTimestamp, expression.GetValue(), CopyTrackerToken);
                try
                {
                    // Without an origin, only the two editable members and Comments are passed. An
                    // ArgumentNullException for an unset member is turned into the builder's
                    // missing-member exception.
                    return OraEmit.Instance.AsOfFlashback(scnOrTimestamp, expression.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #region Serialization

        /// <summary>
        /// Returned as the Serializer's Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723780784343L;

        #endregion
    }

    #endregion
}
