/*
 * Represents the NESTED [PATH] part of a JSON table column list as an immutable syntax-tree node
 * with five children: the NESTED keyword, an optional PATH keyword, a path expression, an optional
 * AS name and a further columns clause. The validating constructors null-check the three required
 * children before chaining to protected constructors that only assign fields, while the error-node
 * constructors leave every child unset. GetSlot, Replace and the serializer all use the same child
 * order, so a change to one must be mirrored in the others. The nested Builder edits a node's
 * children and turns them back into a node through Copy or the emitter.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Node encompassing everything nested after the NESTED keyword.
    /// </summary>
    public class SqlJsonTableNestedColumns : SqlJsonTableColumnDefinition
    {
        /// <summary>
        /// Keyword token for NESTED/NESTED PATH keywords.
        /// </summary>
        public readonly SqlKeyword Nested;

        /// <summary>
        /// Path keyword. Can be empty.
        /// </summary>
        public readonly Option<SqlKeyword> Path;

        /// <summary>
        /// String literal expression
        /// </summary>
        public readonly SqlExpr PathSpecification;

        /// <summary>
        /// AS clause for defining a name for nested column definitions.
        /// </summary>
        public readonly Option<SqlAsClause> NestedPathName;

        /// <summary>
        /// Identifies the further columns.
        /// </summary>
        public readonly SqlJsonTableColumnsClause ColumnsClause;

        public const string NodeName = "JsonTableNestedColumns";

        /// <summary>
        /// Validation runs inside the argument list of the chained call, so it happens before any
        /// field is set. The ternary always yields nested, because MemberValidation either returns
        /// true or throws. The trailing default selects the overload that takes an int filler.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlJsonTableNestedColumns(SqlKeyword nested, Option<SqlKeyword> path, SqlExpr pathSpecification, Option<SqlAsClause> nestedPathName, SqlJsonTableColumnsClause columnsClause) : this(MemberValidation(nested, pathSpecification, columnsClause) ? nested : default, path, pathSpecification, nestedPathName, columnsClause, default)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword nested, SqlExpr pathSpecification, SqlJsonTableColumnsClause columnsClause)
        {
            // Checks run in the order Nested, PathSpecification, ColumnsClause, and only the first
            // null is reported: with both PathSpecification and ColumnsClause null, the parameter
            // name is PathSpecification. Path and NestedPathName are Option values and are not
            // checked. The casts to object force a reference comparison, so no == overload on the
            // node types is used.
            string memberNameValidation = (object)nested == null ? nameof(Nested) : (object)pathSpecification == null ? nameof(PathSpecification) : (object)columnsClause == null ? nameof(ColumnsClause) : null;
            if (memberNameValidation != null)
            {
                throw new System.ArgumentNullException(memberNameValidation, $"SqlJsonTableNestedColumns must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns the fields without location info and without checks. The unused int parameter
        /// only keeps this signature distinct from the validating five-argument constructor, which
        /// lets the deserializer build nodes without the null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlJsonTableNestedColumns(SqlKeyword nested, Option<SqlKeyword> path, SqlExpr pathSpecification, Option<SqlAsClause> nestedPathName, SqlJsonTableColumnsClause columnsClause, int __filler) : base(0)
        {
            this.Nested = nested;
            this.Path = path;
            this.PathSpecification = pathSpecification;
            this.NestedPathName = nestedPathName;
            this.ColumnsClause = columnsClause;
        }

        /// <summary>
        /// Location-aware counterpart of the validating constructor: it checks the same three
        /// members, then hands the location on to the protected constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlJsonTableNestedColumns(SqlKeyword nested, Option<SqlKeyword> path, SqlExpr pathSpecification, Option<SqlAsClause> nestedPathName, SqlJsonTableColumnsClause columnsClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(nested, pathSpecification, columnsClause) ? nested : default, path, pathSpecification, nestedPathName, columnsClause)
        {
        }

        /// <summary>
        /// Passes false as the error flag, so the node counts as a valid node that carries a
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlJsonTableNestedColumns(ref LocationInfo locationInfo, SqlKeyword nested, Option<SqlKeyword> path, SqlExpr pathSpecification, Option<SqlAsClause> nestedPathName, SqlJsonTableColumnsClause columnsClause) : base(ref locationInfo, false)
        {
            this.Nested = nested;
            this.Path = path;
            this.PathSpecification = pathSpecification;
            this.NestedPathName = nestedPathName;
            this.ColumnsClause = columnsClause;
        }

        [ExcludeFromCodeCoverage]
        protected SqlJsonTableNestedColumns(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlJsonTableNestedColumns(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Used by NodeFactory for error nodes: true marks the node as an error, and all five
        /// children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlJsonTableNestedColumns(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlJsonTableNestedColumns(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.JsonTableNestedColumns; } }

        /// <summary>
        /// Exposes the children by position for generic traversal: 0 Nested, 1 Path, 2
        /// PathSpecification, 3 NestedPathName, 4 ColumnsClause. The Option members fill the slot
        /// through their own Fill method. Any index outside 0 to 4 throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Nested);
                case 1: return Path.Fill(ref slot);
                case 2: return slot.Fill(PathSpecification);
                case 3: return NestedPathName.Fill(ref slot);
                case 4: return slot.Fill(ColumnsClause);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot; a larger value would make traversal reach the
        /// exception.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }

        /// <summary>
        /// Cached factory instance, created on the first access to Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Error nodes come from the location and text error constructors, and builders come from
        /// Builder seeded with the given node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SqlJsonTableNestedColumns, Builder>
        {
            protected override SqlJsonTableNestedColumns CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) { return new SqlJsonTableNestedColumns(ref location); }

            protected override SqlJsonTableNestedColumns CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) { return new SqlJsonTableNestedColumns(text); }

            public override SqlJsonTableNestedColumns.Builder CreateBuilder(SqlJsonTableNestedColumns node) { return new SqlJsonTableNestedColumns.Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlJsonTableNestedColumns, Builder> Factory
        {
            get { return factory == null ? factory = new NodeFactory() : factory; }
        }

        /// <summary>
        /// Returns a changed copy in which a null argument keeps the current child. The path flag
        /// has three states: null keeps Path as it is, true sets a newly made PATH keyword even
        /// when one already exists, and false removes it. nestedPathName is a nullable Option, so a
        /// non-null empty option removes the AS clause while null keeps it. Nested cannot be
        /// changed. The copy is built by the emitter and then registered through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlJsonTableNestedColumns Copy(bool? path = default, SqlExpr pathSpecification = default, Option<SqlAsClause>? nestedPathName = default, SqlJsonTableColumnsClause columnsClause = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var res = SqlEmit.Instance.CreateJsonTableNestedColumns(Nested, path == null ? Path : (bool)path ? (Option<SqlKeyword>)(SqlKeyword)Keyword.Path : Option.Empty, pathSpecification ?? PathSpecification, nestedPathName == null ? NestedPathName : (Option<SqlAsClause>)nestedPathName, columnsClause ?? ColumnsClause);
            TrackCopy(res, trackerTokenSource);
            return res;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Passes every child, optional ones included, through the replacer context in slot
            // order and builds a new node from the results.
            return SqlEmit.Instance.CreateJsonTableNestedColumns(ctx.Apply<SqlKeyword>(Nested), ctx.Apply<SqlKeyword>(Path), ctx.Apply<SqlExpr>(PathSpecification), ctx.Apply<SqlAsClause>(NestedPathName), ctx.Apply<SqlJsonTableColumnsClause>(ColumnsClause));
        }

        /// <summary>
        /// The Export attribute lets MEF composition discover this class as an ISerializerDelegate.
        /// Key returns the constant declared at the end of the class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlJsonTableNestedColumns>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the children in slot order, and the options serialize themselves.
            /// CreateObject must read them back in exactly this order.
            /// </summary>
            protected override void WriteChildren(SqlJsonTableNestedColumns node, SerializerContext ctx)
            {
                ctx.Write(node.Nested);
                node.Path.Serialize(ctx);
                ctx.Write(node.PathSpecification);
                node.NestedPathName.Serialize(ctx);
                ctx.Write(node.ColumnsClause);
            }

            protected override SqlJsonTableNestedColumns CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so the required-member null checks do not run on
                // deserialized data.
                return new SqlJsonTableNestedColumns((SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), (SqlExpr)ctx.Read(), Option<SqlAsClause>.Read(ctx), (SqlJsonTableColumnsClause)ctx.Read(), default);
            }
            private const long uniqueKey = 639276723485957044;
        }

        /// <summary>
        /// Builder for SqlJsonTableNestedColumns
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlJsonTableNestedColumns>
        {
            /// <summary>
            /// Seeds the builder from an existing node. path becomes true when the origin has a
            /// PATH keyword; otherwise it stays null, which Copy reads as "keep as is", so an
            /// absent keyword stays absent. NestedPathName is copied only when present, and Nested
            /// is not held by the builder.
            /// </summary>
            public Builder(SqlJsonTableNestedColumns origin = default) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Path.HasValue)
                    {
                        this.path = new bool?(origin.Path.HasValue);
                    }
                    this.pathSpecification.Value = origin.PathSpecification;
                    if (origin.NestedPathName.HasValue)
                    {
                        this.nestedPathName.Value = origin.NestedPathName.Value;
                    }
                    this.columnsClause.Value = origin.ColumnsClause;
                }
            }

            public override int TypeId { get { return SqlConstants.JsonTableNestedColumns; } }

            private bool? path;

            public bool? Path
            {
                get { return this.path; }
                // path is a plain field rather than a Member, so the change is reported to the
                // builder explicitly here.
                set { this.path = value; SetModified(); }
            }

            private Zenletia.Common.AST.BaseBuilder.Member<SqlExpr> pathSpecification;

            public SqlExpr PathSpecification
            {
                get { return this.pathSpecification.Value; }
                // Null is refused because PathSpecification is a required child; NestedPathName
                // below accepts null because it is optional.
                set { this.pathSpecification.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"PathSpecification value can't be null."), this); }
            }

            public TBuilder GetPathSpecificationBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Works on the member by reference, so any child builder obtained from the factory
                // is stored in this builder's own field.
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.pathSpecification);
            }

            public void SetPathSpecificationBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                pathSpecification.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<SqlExpr> GetPathSpecificationSlot()
            {
                // The proxy reaches the member through a ref-returning lambda, so it reads and
                // writes this builder's field directly.
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.pathSpecification);
            }

            private Zenletia.Common.AST.BaseBuilder.Member<SqlAsClause> nestedPathName;

            public SqlAsClause NestedPathName
            {
                get { return this.nestedPathName.Value; }
                set { this.nestedPathName.SetValue(value, this); }
            }

            public TBuilder GetNestedPathNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlAsClause
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlAsClause, TNode, TBuilder>(factory, ref this.nestedPathName);
            }

            public void SetNestedPathNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlAsClause
            {
                nestedPathName.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<SqlAsClause> GetNestedPathNameSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, SqlAsClause>(this, builder => ref builder.nestedPathName);
            }

            private Zenletia.Common.AST.BaseBuilder.Member<SqlJsonTableColumnsClause> columnsClause;

            public SqlJsonTableColumnsClause ColumnsClause
            {
                get { return this.columnsClause.Value; }
                set { this.columnsClause.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"ColumnsClause value can't be null."), this); }
            }

            public TBuilder GetColumnsClauseBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlJsonTableColumnsClause
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlJsonTableColumnsClause, TNode, TBuilder>(factory, ref this.columnsClause);
            }

            /// <summary>
            /// Gets the builder for the member ColumnsClause
            /// </summary>
            public SqlJsonTableColumnsClause.Builder GetColumnsClauseBuilder()
            {
                // Shortcut that uses the columns clause's own Factory and Builder types.
                return GetColumnsClauseBuilder<SqlJsonTableColumnsClause, SqlJsonTableColumnsClause.Builder>(SqlJsonTableColumnsClause.Factory);
            }

            public void SetColumnsClauseBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlJsonTableColumnsClause
            {
                columnsClause.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<SqlJsonTableColumnsClause> GetColumnsClauseSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, SqlJsonTableColumnsClause>(this, builder => ref builder.columnsClause);
            }

            /// <summary>
            /// With an origin, the node is built through Copy. A child builder's Build result wins
            /// over the stored value, and when both are null the argument is null, so Copy keeps
            /// the origin's child. NestedPathName is always passed as a non-null option, so it
            /// always comes from the builder's state and never falls back to the origin.
            /// </summary>
            protected override SqlJsonTableNestedColumns BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(path, pathSpecification.GetValue(), new Option<SqlAsClause>?(Option.New(nestedPathName.Builder?.Build() ?? nestedPathName.Value)), columnsClause.Builder?.Build() ?? columnsClause.Value, CopyTrackerToken);
                // Without an origin, the emitter makes a new node that carries the builder's
                // comments. A missing required member surfaces as ArgumentNullException and is
                // rethrown as the exception from GetMissingMemberException.
                try
                {
                    return SqlEmit.Instance.JsonTableNestedColumns(pathSpecification.GetValue(), path, nestedPathName.Builder?.Build() ?? nestedPathName.Value, columnsClause.Builder?.Build() ?? columnsClause.Value, Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
