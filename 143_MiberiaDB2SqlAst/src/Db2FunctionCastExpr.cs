/*
 * Defines an immutable syntax-tree node for a DB2 cast-style expression with six children in fixed
 * order: FunctionName, Lpar, Expr, Aas, Datatype, Rpar. The internal constructors check that no
 * child is null and then chain to protected constructors that only assign fields. The other
 * protected constructors produce error nodes, which NodeFactory hands out. GetSlot, Serializer and
 * Replace all walk the children in the same index order, and Copy and Replace build new nodes
 * through Db2Emit.Instance. The nested Builder edits FunctionName, Expr and Datatype. Its
 * BuildImpl either copies its Origin node or emits a fresh node, which supplies the other three
 * children.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    public class Db2FunctionCastExpr : SqlExpr, IDb2Ast
    {
        /// <summary>
        /// Children are stored in slot order. GetSlot, Serializer.WriteChildren and CreateObject
        /// all rely on this sequence, so reordering these fields means updating all of them
        /// together.
        /// </summary>
        public readonly Db2TreatXmlcastKeyword FunctionName;
        public readonly SqlPunctuator Lpar;
        public readonly SqlExpr Expr;
        public readonly SqlKeyword Aas;
        public readonly SqlDataType Datatype;
        public readonly SqlPunctuator Rpar;
        public const string NodeName = "FunctionCastExpr";

        /// <summary>
        /// Set once by the static constructor from Db2LanguageServices.InitToken. Every instance
        /// constructor reads it into a discard, which has no effect on the node's own state.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Created on the first read of Factory and reused for every later read.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key, so this node type's serialized form is tied to this exact
        /// value.
        /// </summary>
        private const long uniqueKey = 639276723740542179L;

        protected override Precedence Precedence
        {
            get => Precedence.Primary;
        }

        static Db2FunctionCastExpr()
        {
            InitToken = Db2LanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        internal Db2FunctionCastExpr(Db2TreatXmlcastKeyword functionName, SqlPunctuator lpar, SqlExpr expr, SqlKeyword aas, SqlDataType datatype, SqlPunctuator rpar)
            : this(MemberValidation(functionName, lpar, expr, aas, datatype, rpar) ? functionName : null, lpar, expr, aas, datatype, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Db2TreatXmlcastKeyword functionName, SqlPunctuator lpar, SqlExpr expr, SqlKeyword aas, SqlDataType datatype, SqlPunctuator rpar)
        {
            // Members are checked in slot order, and the first null one is reported. For example,
            // if both lpar and datatype are null, the exception names "Lpar".
            string missingMember =
                functionName is null ? "FunctionName" :
                lpar is null ? "Lpar" :
                expr is null ? "Expr" :
                aas is null ? "Aas" :
                datatype is null ? "Datatype" :
                rpar is null ? "Rpar" :
                null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "Db2FunctionCastExpr must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected Db2FunctionCastExpr(Db2TreatXmlcastKeyword functionName, SqlPunctuator lpar, SqlExpr expr, SqlKeyword aas, SqlDataType datatype, SqlPunctuator rpar, int filler)
            : base(0)
        {
            _ = InitToken;
            FunctionName = functionName;
            Lpar = lpar;
            Expr = expr;
            Aas = aas;
            Datatype = datatype;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        internal Db2FunctionCastExpr(Db2TreatXmlcastKeyword functionName, SqlPunctuator lpar, SqlExpr expr, SqlKeyword aas, SqlDataType datatype, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(functionName, lpar, expr, aas, datatype, rpar) ? functionName : null, lpar, expr, aas, datatype, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2FunctionCastExpr(ref LocationInfo locationInfo, Db2TreatXmlcastKeyword functionName, SqlPunctuator lpar, SqlExpr expr, SqlKeyword aas, SqlDataType datatype, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            FunctionName = functionName;
            Lpar = lpar;
            Expr = expr;
            Aas = aas;
            Datatype = datatype;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected Db2FunctionCastExpr(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2FunctionCastExpr(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2FunctionCastExpr(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected Db2FunctionCastExpr(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get => Db2Constants.FunctionCastExpr;
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)FunctionName);
                case 1:
                    return slot.Fill((Atom)Lpar);
                case 2:
                    return slot.Fill((ICompound)Expr);
                case 3:
                    return slot.Fill((Atom)Aas);
                case 4:
                    return slot.Fill((ICompound)Datatype);
                case 5:
                    return slot.Fill((Atom)Rpar);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get => 6;
        }

        [ExcludeFromCodeCoverage]
        public static Factory<Db2FunctionCastExpr, Builder> Factory
        {
            get => factory ?? (factory = new NodeFactory());
        }

        [ExcludeFromCodeCoverage]
        public Db2FunctionCastExpr Copy(Db2TreatXmlcastKeyword functionName = null, SqlExpr expr = null, SqlDataType datatype = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Db2FunctionCastExpr copy = Db2Emit.Instance.CreateFunctionCastExpr(functionName is null ? FunctionName : functionName, Lpar, expr ?? Expr, Aas, datatype ?? Datatype, Rpar);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateFunctionCastExpr(
                ctx.Apply<Db2TreatXmlcastKeyword>(FunctionName),
                ctx.Apply<SqlPunctuator>(Lpar),
                ctx.Apply<SqlExpr>(Expr),
                ctx.Apply<SqlKeyword>(Aas),
                ctx.Apply<SqlDataType>(Datatype),
                ctx.Apply<SqlPunctuator>(Rpar));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get => Db2LanguageServices.Instance;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2FunctionCastExpr, Builder>
        {
            protected override Db2FunctionCastExpr CreateErrorNode(ref LocationInfo location)
            {
                return new Db2FunctionCastExpr(ref location);
            }

            protected override Db2FunctionCastExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2FunctionCastExpr(text);
            }

            public override Builder CreateBuilder(Db2FunctionCastExpr node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<Db2FunctionCastExpr>
        {
            public override long Key
            {
                get => uniqueKey;
            }

            protected override void WriteChildren(Db2FunctionCastExpr node, SerializerContext ctx)
            {
                ctx.Write<Db2TreatXmlcastKeyword>(node.FunctionName);
                ctx.Write<SqlPunctuator>(node.Lpar);
                ctx.Write<SqlExpr>(node.Expr);
                ctx.Write<SqlKeyword>(node.Aas);
                ctx.Write<SqlDataType>(node.Datatype);
                ctx.Write<SqlPunctuator>(node.Rpar);
            }

            protected override Db2FunctionCastExpr CreateObject(SerializerContext ctx)
            {
                return new Db2FunctionCastExpr(
                    (Db2TreatXmlcastKeyword)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    (SqlExpr)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlDataType)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2FunctionCastExpr>
        {
            /// <summary>
            /// These accessors are created lazily and shared by all Builder instances. Each wraps a
            /// static method that returns a ref to one builder's field.
            /// </summary>
            private static BaseBuilder.MemberAccessor<SqlExpr, Builder> exprAccessor;
            private static BaseBuilder.MemberAccessor<SqlDataType, Builder> datatypeAccessor;

            private Db2TreatXmlcastKeyword functionName;
            private BaseBuilder.Member<SqlExpr> expr;
            private BaseBuilder.Member<SqlDataType> datatype;

            /// <summary>
            /// With an origin, the editable members start out as the origin's values. Without one,
            /// they start empty, and BuildImpl will fail unless Expr and Datatype are set.
            /// </summary>
            public Builder(Db2FunctionCastExpr origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    functionName = origin.FunctionName;
                    expr.Value = origin.Expr;
                    datatype.Value = origin.Datatype;
                }
            }

            public override int TypeId
            {
                get => Db2Constants.FunctionCastExpr;
            }

            public Db2TreatXmlcastKeyword FunctionName
            {
                get => functionName;
                set
                {
                    // Null is accepted only when there is an Origin, because BuildImpl then passes
                    // it to Copy, where null means keep the origin's FunctionName.
                    if (Origin is null && value is null)
                    {
                        throw new ArgumentNullException("value", "FunctionName value can't be null.");
                    }
                    functionName = value;
                    SetModified();
                }
            }

            public SqlExpr Expr
            {
                get => expr.Value;
                // Null is rejected whether or not an Origin exists.
                set => expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this);
            }

            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Obtains, through the given factory, a child builder tied to the expr member, so
                // that building this node also builds the child.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                expr.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            public MemberProxy<SqlExpr> GetExprSlot()
            {
                // Wraps the expr member in a proxy that reads and writes it through the ref
                // returned by ExprMember.
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, exprAccessor ?? (exprAccessor = new BaseBuilder.MemberAccessor<SqlExpr, Builder>(ExprMember)));
            }

            public SqlDataType Datatype
            {
                get => datatype.Value;
                set => datatype.SetValue(value ?? throw new ArgumentNullException("value", "Datatype value can't be null."), this);
            }

            public TBuilder GetDatatypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDataType
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlDataType, TNode, TBuilder>(factory, ref datatype);
            }

            public void SetDatatypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlDataType
            {
                datatype.SetBuilder((IAstBuilder<SqlDataType>)builder, this);
            }

            public MemberProxy<SqlDataType> GetDatatypeSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlDataType>(this, datatypeAccessor ?? (datatypeAccessor = new BaseBuilder.MemberAccessor<SqlDataType, Builder>(DatatypeMember)));
            }

            protected override Db2FunctionCastExpr BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(functionName, expr.GetValue(), datatype.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return Db2Emit.Instance.FunctionCastExpr(functionName, expr.GetValue(), datatype.GetValue(), Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }

            /// <summary>
            /// Returns the field by reference so the shared accessor can update this builder's
            /// member in place instead of working on a copy of the struct.
            /// </summary>
            private static ref BaseBuilder.Member<SqlExpr> ExprMember(Builder builder)
            {
                return ref builder.expr;
            }

            private static ref BaseBuilder.Member<SqlDataType> DatatypeMember(Builder builder)
            {
                return ref builder.datatype;
            }
        }
    }
}
