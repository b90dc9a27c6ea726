/*
 * Models a clause node holding With, Cookie and Into keyword children plus a required
 * VarbinaryVariable expression. Internal constructors check all four children for null before
 * handing them to protected constructors that store them, with the With keyword passed to the base
 * class. Traversal sees the four children through GetSlot in declaration order; Replace and Copy
 * rebuild the node through TSqlEmit, and the nested Serializer writes and reads the same four
 * children in that order. Its Builder exposes only VarbinaryVariable, so the keyword children of a
 * built node come from the origin when there is one, or from TSqlEmit.CookieInto otherwise.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.ComponentModel.Composition;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
namespace Miberia.Transact.Sql.Ast
{
    using Zenletia.Common.AST;
    public class TSqlCookieInto : TSqlContextSpecificationWithClause
    {
        public readonly TSqlKeyword Cookie;
        public readonly SqlKeyword Into;
        public readonly SqlExpr VarbinaryVariable;
        public const string NodeName = "CookieInto";
        [ExcludeFromCodeCoverage]
        internal TSqlCookieInto(SqlKeyword @with, TSqlKeyword cookie, SqlKeyword into, SqlExpr varbinaryVariable) : this(MemberValidation(@with, cookie, into, varbinaryVariable) ? @with : null, cookie, into, varbinaryVariable, 0)
        {
        }
        /// <summary>
        /// Checks With, Cookie, Into and VarbinaryVariable in that order and names only the first
        /// null one. For example, with both Cookie and Into null, the exception's parameter name is
        /// "Cookie".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @with, TSqlKeyword cookie, SqlKeyword into, SqlExpr varbinaryVariable)
        {
            string node = (null == @with ? "With" : (null == cookie ? "Cookie" : (null == into ? "Into" : (null == varbinaryVariable ? "VarbinaryVariable" : null))));
            if (null != node)
            {
                throw new System.ArgumentNullException(node, "TSqlCookieInto must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Unchecked constructor used by the serializer; the int only separates the overload. With
        /// is stored by the base constructor, and the rest are stored here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlCookieInto(SqlKeyword @with, TSqlKeyword cookie, SqlKeyword into, SqlExpr varbinaryVariable, int __filler) : base(@with, 0)
        {
            Cookie = cookie;
            Into = into;
            VarbinaryVariable = varbinaryVariable;
        }
        [ExcludeFromCodeCoverage]
        internal TSqlCookieInto(SqlKeyword @with, TSqlKeyword cookie, SqlKeyword into, SqlExpr varbinaryVariable, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@with, cookie, into, varbinaryVariable) ? @with : null, cookie, into, varbinaryVariable)
        {
        }
        /// <summary>
        /// Same storage as the unchecked form, plus a source location, with the error flag left
        /// false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlCookieInto(ref LocationInfo locationInfo, SqlKeyword @with, TSqlKeyword cookie, SqlKeyword into, SqlExpr varbinaryVariable) : base(ref locationInfo, @with)
        {
            Cookie = cookie;
            Into = into;
            VarbinaryVariable = varbinaryVariable;
        }
        [ExcludeFromCodeCoverage]
        protected TSqlCookieInto(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal TSqlCookieInto(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Error node built from a location only; every child stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlCookieInto(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TSqlCookieInto(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.CookieInto;
            }
        }
        /// <summary>
        /// Indexes 0 to 3 return With, Cookie, Into and VarbinaryVariable; anything else throws
        /// ArgumentException. This order must match SlotCount and the serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(With);
                case 1:
                    return slot.Fill(Cookie);
                case 2:
                    return slot.Fill(Into);
                case 3:
                    return slot.Fill(VarbinaryVariable);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }
        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlCookieInto, TSqlCookieInto.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        /// <summary>
        /// Satisfies the base Copy by copying with no replacement, so all four children are kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TSqlContextSpecificationWithClause CopyContextSpecificationWithClause(ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(null, trackerTokenSource);
        }
        /// <summary>
        /// Only VarbinaryVariable can be replaced, and a null argument keeps the current one. The
        /// three keywords are always taken from this node before TrackCopy registers the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlCookieInto Copy(SqlExpr varbinaryVariable = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TSqlCookieInto result = TSqlEmit.Instance.CreateCookieInto(With, Cookie, Into, varbinaryVariable ?? VarbinaryVariable);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Unlike Copy, every child, keywords included, passes through ctx.Apply.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateCookieInto(ctx.Apply<SqlKeyword>(With), ctx.Apply<TSqlKeyword>(Cookie), ctx.Apply<SqlKeyword>(Into), ctx.Apply<SqlExpr>(VarbinaryVariable));
        }
        /// <summary>
        /// Returned as Serializer.Key to identify this node type.
        /// </summary>
        private const long uniqueKey = 639276723842282561L;
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TSqlCookieInto>
        {
            public override long Key
            {
                get
                {
                    return TSqlCookieInto.uniqueKey;
                }
            }
            /// <summary>
            /// The write order With, Cookie, Into, VarbinaryVariable must match the reads in
            /// CreateObject, which go through the unchecked constructor.
            /// </summary>
            protected override void WriteChildren(TSqlCookieInto node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.With);
                ctx.Write<TSqlKeyword>(node.Cookie);
                ctx.Write<SqlKeyword>(node.Into);
                ctx.Write<SqlExpr>(node.VarbinaryVariable);
            }
            protected override TSqlCookieInto CreateObject(SerializerContext ctx)
            {
                return new TSqlCookieInto((SqlKeyword)ctx.Read(), (TSqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlCookieInto, TSqlCookieInto.Builder>
        {
            protected override TSqlCookieInto CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlCookieInto(ref location);
            }
            protected override TSqlCookieInto CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlCookieInto(text);
            }
            public override TSqlCookieInto.Builder CreateBuilder(TSqlCookieInto node)
            {
                return new TSqlCookieInto.Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlCookieInto>
        {
            /// <summary>
            /// The only member this builder tracks; the keyword children have no builder member.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<SqlExpr> varbinaryVariable;
            /// <summary>
            /// From an origin, only the variable is seeded; the origin itself supplies the keywords
            /// in BuildImpl.
            /// </summary>
            public Builder(TSqlCookieInto origin = null) : base(origin)
            {
                if (null != origin)
                {
                    varbinaryVariable.Value = origin.VarbinaryVariable;
                }
            }
            public override int TypeId
            {
                get
                {
                    return TSqlConstants.CookieInto;
                }
            }
            public SqlExpr VarbinaryVariable
            {
                get
                {
                    return varbinaryVariable.Value;
                }
                // Null is rejected here, matching the constructor check.
                set
                {
                    varbinaryVariable.SetValue(value ?? throw new System.ArgumentNullException("value", "VarbinaryVariable value can't be null."), this);
                }
            }
            public TBuilder GetVarbinaryVariableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlExpr where TBuilder: Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref varbinaryVariable);
            }
            public void SetVarbinaryVariableBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlExpr
            {
                varbinaryVariable.SetBuilder(builder, this);
            }
            /// <summary>
            /// Proxy over the varbinaryVariable field, reached through a ref-returning lambda.
            /// </summary>
            public MemberProxy<SqlExpr> GetVarbinaryVariableSlot()
            {
                return CreateMemberProxy<TSqlCookieInto.Builder, SqlExpr>(this, (TSqlCookieInto.Builder builder) => ref builder.varbinaryVariable);
            }
            /// <summary>
            /// With an origin, copies it so the origin's keywords are reused and only the variable
            /// changes. Without one, TSqlEmit.CookieInto receives the variable and Comments, and an
            /// ArgumentNullException is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override TSqlCookieInto BuildImpl()
            {
                if (null != Origin)
                {
                    return Origin.Copy(varbinaryVariable.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return TSqlEmit.Instance.CookieInto(varbinaryVariable.GetValue(), Comments);
                }
                catch (System.ArgumentNullException throwEx)
                {
                    throw GetMissingMemberException(throwEx);
                }
            }
        }
    }
}
