/*
 * Models a DB2 table function call in a syntax tree: a function name, an opening punctuator, a
 * comma-separated argument sequence and a closing punctuator. The public-facing constructors run
 * MemberValidation first, then chain to protected constructors that only assign the readonly
 * fields. The error and text constructors skip that validation and leave the members unset.
 * GetSlot and SlotCount expose the four members in source order, and the nested Serializer writes
 * and reads them in that same order. Because the fields are readonly, Copy, Replace and the
 * Builder produce new nodes instead of changing this one.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;


namespace Miberia.DB2.Sql.Ast
{
    public class Db2TableFunctionExpr : Db2Compound
    {
        public readonly SqlName FunctionName;
        public readonly SqlPunctuator Lpar;
        public readonly Sequence<SqlExpr, SqlComma> Expr;
        public readonly SqlPunctuator Rpar;

        public const string NodeName = "TableFunctionExpr";

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlName functionName, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> expr, SqlPunctuator rpar)
        {
            // Members are tested in declaration order, so only the first null one is named; with
            // lpar and rpar both null, the exception reports Lpar.
            var nameOfNull =
                functionName == null ? nameof(FunctionName) :
                lpar == null ? nameof(Lpar) :
                expr == null ? nameof(Expr) :
                rpar == null ? nameof(Rpar) :
                null;
            if (nameOfNull != null)  throw new System.ArgumentNullException(nameOfNull, "Db2TableFunctionExpr must not contain null members.");
            return true;
        }

        /// <summary>
        /// A statement cannot run before a this(...) call, so validation sits inside the argument
        /// expression. It either throws or returns true, which means functionName always passes
        /// through unchanged. The trailing 0 only selects the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2TableFunctionExpr(SqlName functionName, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> expr, SqlPunctuator rpar) : this(MemberValidation(functionName, lpar, expr, rpar) ? functionName : null, lpar, expr, rpar, 0) { }
        [ExcludeFromCodeCoverage]
        protected Db2TableFunctionExpr(SqlName functionName, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> expr, SqlPunctuator rpar, int __filler) : base(0)
        {
            this.FunctionName = functionName;
            this.Lpar = lpar;
            this.Expr = expr;
            this.Rpar = rpar;
        }
        /// <summary>
        /// Uses the same validation-in-argument technique, but chains to the overload that records
        /// location information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2TableFunctionExpr(SqlName functionName, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> expr, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(functionName, lpar, expr, rpar) ? functionName : null, lpar, expr, rpar) { }
        [ExcludeFromCodeCoverage]
        protected Db2TableFunctionExpr(ref LocationInfo locationInfo, SqlName functionName, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> expr, SqlPunctuator rpar) : base(ref locationInfo, false)
        {
            this.FunctionName = functionName;
            this.Lpar = lpar;
            this.Expr = expr;
            this.Rpar = rpar;
        }
        [ExcludeFromCodeCoverage]
        protected Db2TableFunctionExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
        /// <summary>
        /// Creates an error node from raw text atoms without validation;
        /// NodeFactory.CreateErrorNode relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2TableFunctionExpr(Sequence<PlainAtom> text) : base(text) {}
        /// <summary>
        /// Creates an error node at a location, passing true for isError, with all four members
        /// left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2TableFunctionExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
        [ExcludeFromCodeCoverage]
        protected Db2TableFunctionExpr(PlainAtom node) : base(node) {}


        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.TableFunctionExpr;
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(FunctionName);
                case 1: return slot.Fill(Lpar);
                // The argument list is a sequence, so it fills the slot itself instead of going
                // through slot.Fill.
                case 2: return Expr.Fill(ref slot);
                case 3: return slot.Fill(Rpar);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;


        static NodeFactory factory;
        const long uniqueKey = 639276723740486398L;
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<Db2TableFunctionExpr, Builder>
        {
            protected override  Db2TableFunctionExpr CreateErrorNode(ref LocationInfo location) => new Db2TableFunctionExpr(ref location);
            protected override  Db2TableFunctionExpr CreateErrorNode(Sequence<PlainAtom> text) => new Db2TableFunctionExpr(text);
            public override  Builder CreateBuilder(Db2TableFunctionExpr node) => new Builder(node);
        }
        [ExcludeFromCodeCoverage]
        public static Factory<Db2TableFunctionExpr, Builder> Factory => factory ?? (factory = new NodeFactory());
        [ExcludeFromCodeCoverage]
        public Db2TableFunctionExpr Copy(SqlName functionName = null, Sequence<SqlExpr, SqlComma> expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Lpar and Rpar are always taken from this node. A null argument means "keep the
            // current value", so Copy can never clear a member, only replace it.
            var mem = Db2Emit.Instance.CreateTableFunctionExpr(functionName ?? this.FunctionName, Lpar, expr ?? this.Expr, Rpar);
            TrackCopy(mem, trackerTokenSource);
            return mem;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Builds a new node from whatever ctx.Apply returns for each member, in slot order.
            return Db2Emit.Instance.CreateTableFunctionExpr(
                ctx.Apply(FunctionName),
                ctx.Apply(Lpar),
                ctx.Apply(Expr),
                ctx.Apply(Rpar));
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2TableFunctionExpr>
        {
            /// <summary>
            /// The serializer is matched to this node type through uniqueKey.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(Db2TableFunctionExpr node, SerializerContext ctx)
            {
                ctx.Write(node.FunctionName);
                ctx.Write(node.Lpar);
                node.Expr.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override Db2TableFunctionExpr CreateObject(SerializerContext ctx){
                    // Reads the members in exactly the order WriteChildren wrote them. Passing 0
                    // selects the protected constructor, so deserialization does not run
                    // MemberValidation.
                    return new Db2TableFunctionExpr
                    (
                        (SqlName)ctx.Read(),
                        (SqlPunctuator)ctx.Read(),
                        Sequence<SqlExpr, SqlComma>.Read(ctx),
                        (SqlPunctuator)ctx.Read(),
                        0
                    );
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2TableFunctionExpr>
        {
            Member<SqlName> functionName;
            /// <summary>
            /// The argument list is held either as a plain sequence or as a builder made from it.
            /// When the builder exists, BuildImpl uses its result instead of expr.
            /// </summary>
            Sequence<SqlExpr, SqlComma> expr; SequenceBuilder<SqlExpr, SqlComma> exprBuilder;

            public Builder(Db2TableFunctionExpr origin = null) : base(origin)
            {
                if (origin != null)
                {
                    functionName.Value = origin.FunctionName;
                    // Only the name and arguments are loaded; the parentheses come from Origin
                    // later, when BuildImpl calls Copy.
                    expr = origin.Expr;
                }
            }

            public override int TypeId => Db2Constants.TableFunctionExpr;

            public SqlName FunctionName
            {
                get => functionName.Value;
                // A null name is rejected at assignment, instead of surfacing later at build time.
                set => functionName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(FunctionName)} value can't be null."), this);
            }

            public TBuilder GetFunctionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref functionName);

            public void SetFunctionNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
                => functionName.SetBuilder(builder, this);

            public MemberProxy<SqlName> GetFunctionNameSlot()
            {
                return CreateMemberProxy(this, m => ref m.functionName);
            }

            public SequenceBuilder<SqlExpr, SqlComma> ExprBuilder
                => exprBuilder ?? (exprBuilder = CreateSequenceBuilder(expr));

            public Sequence<SqlExpr, SqlComma> Expr
            {
                get => expr;
                // Dropping exprBuilder makes BuildImpl use the newly assigned sequence rather than
                // a builder made from the old one.
                set { expr = value; SetModified(); exprBuilder = null; }
            }

            protected override Db2TableFunctionExpr BuildImpl()
            {
                // With an origin, Copy keeps the origin's parentheses and records the copy through
                // the tracker token.
                if (Origin != null) return Origin.Copy(functionName.GetValue(), exprBuilder?.Build() ?? expr, this.CopyTrackerToken);
                try
                {
                    // Without an origin, only the name, the arguments and the builder's comments
                    // go to the emitter.
                    return Db2Emit.Instance.TableFunctionExpr(functionName.GetValue(), exprBuilder?.Build() ?? expr, this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // A missing member surfaces from the emitter as ArgumentNullException, which
                    // is converted to the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }

        }
    }
}
