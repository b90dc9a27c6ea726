/*
 * A Spark SQL syntax-tree node for a LATERAL VIEW clause that adds an OUTER keyword to the Hive
 * node's lateral, view, expression, table alias and column list members. Nodes come from
 * validating constructors, from error and virtual constructors, from the serializer, from Copy and
 * Replace through SparkEmit, or from the nested Builder. The six children keep one order, Lateral,
 * View, Outer, Expr, TableAlias, Columns, which GetSlot, WriteChildren and CreateObject all
 * follow. Every instance constructor reads InitToken, so the Spark language services are set up
 * before any node of this type exists.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Hv.Sql.Ast;

namespace Miberia.Spark.Sql.Ast
{
    /// <summary>
    /// Represents a LATERAL VIEW clause in Spark SQL (extends Hive LateralView)
    /// </summary>
    [GrammarElement("LATERAL VIEW", true, false)]
    [Category("DDL Content", true, false)]
    public class SparkLateralView : HvLateralView, ISparkAst
    {
        /// <summary>
        /// The OUTER keyword
        /// </summary>
        [After("View")]
        public readonly SqlKeyword Outer;

        /// <summary>
        /// NodeName used for serialization
        /// </summary>
        public new const string NodeName = "LateralView";

        /// <summary>
        /// Token forcing initialization of the language services
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Serialization key of this node type
        /// </summary>
        private const long uniqueKey = 639276723765276735L;

        /// <summary>
        /// Copying the language services token here ties this type's static initialization to
        /// SparkLanguageServices, so that class's statics are initialized as soon as this one is.
        /// </summary>
        static SparkLateralView()
        {
            // Reading the static field makes the runtime initialize SparkLanguageServices first.
            InitToken = SparkLanguageServices.InitToken;
        }

        /// <summary>
        /// Creates a new SparkLateralView node
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SparkLateralView(SqlKeyword lateral, SqlKeyword view, SqlKeyword outer, SqlExpr expr,
            Option<SqlName> tableAlias, Sequence<SqlAsClause, SqlComma> columns)
            : this(MemberValidation(lateral, view, outer, expr, columns) ? lateral : null, view, outer, expr,
                  tableAlias, columns, 0)
        {
        }

        /// <summary>
        /// Checks node's members after construction
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword lateral, SqlKeyword view, SqlKeyword outer, SqlExpr expr,
            Sequence<SqlAsClause, SqlComma> columns)
        {
            // The chain reports only the first null member, in the order lateral, view, outer,
            // expr, columns; if both view and expr are null, the exception names View. The table
            // alias is an Option, so it takes no null check here.
            var paramName = lateral == null ? nameof(Lateral) :
                view == null ? nameof(View) :
                outer == null ? nameof(Outer) :
                expr == null ? nameof(Expr) :
                columns == null ? nameof(Columns) : null;

            // Validation runs inside the constructor initializer, before the base constructor, so
            // an invalid node is never partly built.
            if (paramName != null)
                throw new ArgumentNullException(paramName, "SparkLateralView must not contain null members.");

            // The result is always true when it returns, which lets the caller use it in a
            // conditional expression that passes lateral through unchanged.
            return true;
        }

        /// <summary>
        /// Initializes members of this instance
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SparkLateralView(SqlKeyword lateral, SqlKeyword view, SqlKeyword outer, SqlExpr expr,
            Option<SqlName> tableAlias, Sequence<SqlAsClause, SqlComma> columns, int __filler)
            : base(lateral, view, expr, tableAlias, columns, 0)
        {
            // The discard only touches the static field, which forces the static constructor to
            // run before the node is used.
            _ = InitToken;
            // Outer is not passed to the Hive base, so this class stores it itself; the int
            // parameter only tells this overload apart and skips MemberValidation, as the
            // serializer's CreateObject relies on.
            Outer = outer;
        }

        /// <summary>
        /// Initializes members of this instance and sets locationInfo
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SparkLateralView(SqlKeyword lateral, SqlKeyword view, SqlKeyword outer, SqlExpr expr,
            Option<SqlName> tableAlias, Sequence<SqlAsClause, SqlComma> columns, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lateral, view, outer, expr, columns) ? lateral : null,
                  view, outer, expr, tableAlias, columns)
        {
        }

        /// <summary>
        /// Initializes members of this instance and sets locationInfo
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SparkLateralView(ref LocationInfo locationInfo, SqlKeyword lateral, SqlKeyword view, SqlKeyword outer,
            SqlExpr expr, Option<SqlName> tableAlias, Sequence<SqlAsClause, SqlComma> columns)
            : base(ref locationInfo, lateral, view, expr, tableAlias, columns)
        {
            // The same static touch as in the other constructors; this overload also carries the
            // location info through to the base.
            _ = InitToken;
            Outer = outer;
        }

        /// <summary>
        /// Creates a node with errors based off existing node
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SparkLateralView(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            // Error nodes built here never assign Outer, so it stays null on them.
            _ = InitToken;
        }

        /// <summary>
        /// Parse method
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SparkLateralView(Sequence<PlainAtom> text)
            : base(text)
        {
            // Nodes made from raw text leave Outer unassigned, so it is null.
            _ = InitToken;
        }

        /// <summary>
        /// Used to create "virtual" nodes
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SparkLateralView(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            // Passes true as the error flag to the base, so virtual nodes are built as error
            // nodes.
            _ = InitToken;
        }

        /// <summary>
        /// Initializes members of this instance based off existing node
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SparkLateralView(PlainAtom node)
            : base(node)
        {
            // Outer is not copied from the given node by this constructor and stays null.
            _ = InitToken;
        }

        /// <summary>
        /// Returns type id of a node
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // The Builder's TypeId returns the same constant, so a builder and the node it builds
            // report one type id.
            get { return SparkConstants.LateralView; }
        }

        /// <summary>
        /// Populates <paramref name="slot"/> with child at specified <paramref name="index"/>
        /// </summary>
        /// <param name="index">Child index</param>
        /// <param name="slot">MemberListSlot to populate</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The indices must agree with SlotCount, 6, and with the serializer's order; Outer
            // sits at index 2, between View and Expr, as the After attribute on the field also
            // places it.
            switch (index)
            {
                case 0: return slot.Fill(Lateral);
                case 1: return slot.Fill(View);
                case 2: return slot.Fill(Outer);
                case 3: return slot.Fill(Expr);
                // The alias and column list fill the slot through their own Fill methods, as they
                // are an Option and a Sequence rather than single nodes.
                case 4: return TableAlias.Fill(ref slot);
                case 5: return Columns.Fill(ref slot);
                // Any index outside 0 to 5, negatives included, throws.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Gets number of children
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Has to be raised together with GetSlot if a child is ever added.
            get { return 6; }
        }

        /// <summary>
        /// Factory creating error nodes and builders
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private new class NodeFactory : Factory<SparkLateralView, Builder>
        {
            /// <summary>
            /// Error nodes made from a location go through the virtual-node constructor, which sets
            /// the error flag.
            /// </summary>
            protected override SparkLateralView CreateErrorNode(ref LocationInfo location)
            {
                return new SparkLateralView(ref location);
            }

            /// <summary>
            /// Error nodes made from unparsed text keep that text through the parse constructor.
            /// </summary>
            protected override SparkLateralView CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkLateralView(text);
            }

            /// <summary>
            /// Builders made by the factory start from the given node, so BuildImpl takes its Copy
            /// path.
            /// </summary>
            public override Builder CreateBuilder(SparkLateralView node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Static field - Node factory
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Gets the factory
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<SparkLateralView, Builder> Factory
        {
            // The factory is created on first access and then reused for later reads.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Used only by serializer
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<SparkLateralView>
        {
            /// <summary>
            /// This fixed key is what identifies the node type in serialized data, so it has to
            /// stay the same for earlier data to be read back.
            /// </summary>
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Members are written in slot order; CreateObject reads them back in exactly this
            /// order, so changing one side alone would mismatch every later member.
            /// </summary>
            protected override void WriteChildren(SparkLateralView node, SerializerContext ctx)
            {
                ctx.Write(node.Lateral);
                ctx.Write(node.View);
                ctx.Write(node.Outer);
                ctx.Write(node.Expr);
                node.TableAlias.Serialize(ctx);
                node.Columns.Serialize(ctx);
            }

            /// <summary>
            /// Uses the unvalidated constructor (the trailing 0), so deserialized nodes skip the
            /// null checks.
            /// </summary>
            protected override SparkLateralView CreateObject(SerializerContext ctx)
            {
                return new SparkLateralView(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlExpr)ctx.Read(),
                    Option<SqlName>.Read(ctx),
                    Sequence<SqlAsClause, SqlComma>.Read(ctx),
                    0);
            }
        }

        /// <summary>
        /// Returns new copy of this node with specified members
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new SparkLateralView Copy(
            SqlExpr expr = null,
            Option<SqlName>? tableAlias = null,
            Sequence<SqlAsClause, SqlComma> columns = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Lateral, View and Outer are always kept from this node; a null argument keeps the
            // current value. Because tableAlias is a nullable Option, passing null keeps the
            // alias, while passing an empty Option replaces it with that empty Option.
            var result = SparkEmit.Instance.CreateLateralView(
                Lateral,
                View,
                this.Outer,
                expr ?? this.Expr,
                tableAlias.HasValue ? tableAlias.Value : this.TableAlias,
                columns ?? this.Columns);
            // Records the new node as a copy of this one through the optional token source, then
            // returns it.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies replacer to a node and children generating new copy of the node
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, keywords included, goes through the replacer, so a replacer can swap
            // the OUTER keyword as well.
            return SparkEmit.Instance.CreateLateralView(
                ctx.Apply(Lateral),
                ctx.Apply(View),
                ctx.Apply(Outer),
                ctx.Apply(Expr),
                ctx.Apply(TableAlias),
                ctx.Apply(Columns));
        }

        /// <summary>
        /// Returns services object for this node
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return SparkLanguageServices.Instance; }
        }

        /// <summary>
        /// builder class
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SparkLateralView>
        {
            /// <summary>
            /// The builder holds only the editable members; the keywords come from Origin or from
            /// SparkEmit.LateralView when building.
            /// </summary>
            Member<SqlExpr> expr;
            Member<SqlName> tableAlias;
            Sequence<SqlAsClause, SqlComma> columns;
            SequenceBuilder<SqlAsClause, SqlComma> columnsBuilder;

            /// <summary>
            /// With an origin, its expression, alias and columns are copied in; an alias is stored
            /// only when the origin's Option has a value, so an absent alias stays unset.
            /// </summary>
            public Builder(SparkLateralView origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.expr.Value = origin.Expr;
                    if (origin.TableAlias.HasValue)
                        this.tableAlias.Value = origin.TableAlias.Value;
                    columns = origin.Columns;
                }
            }

            public override int TypeId
            {
                get { return SparkConstants.LateralView; }
            }

            public new SqlExpr Expr
            {
                get { return this.expr.Value; }
                set
                {
                    // Expr is required, so null is rejected here; the TableAlias setter accepts
                    // null.
                    if (value == null)
                        throw new ArgumentNullException("value", "Expr value can't be null.");
                    this.expr.SetValue(value, this);
                }
            }

            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Works on the expr field by reference, so the sub-builder is stored in the
                // builder's own member.
                return ((IBaseBuilder)this).GetBuilder(factory, ref expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                expr.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetExprSlot()
            {
                // The delegate returns the field by reference, so the proxy reads and writes the
                // builder's own storage rather than a copy.
                return CreateMemberProxy(this, delegate (Builder builder) { return ref builder.expr; });
            }

            public new SqlName TableAlias
            {
                get { return this.tableAlias.Value; }
                set
                {
                    // The alias is optional, so no null check is made.
                    this.tableAlias.SetValue(value, this);
                }
            }

            public TBuilder GetTableAliasBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref tableAlias);
            }

            public void SetTableAliasBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                tableAlias.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetTableAliasSlot()
            {
                return CreateMemberProxy(this, delegate (Builder builder) { return ref builder.tableAlias; });
            }

            public SequenceBuilder<SqlAsClause, SqlComma> ColumnsBuilder
            {
                // The sequence builder is created on first access from the current columns and
                // kept until Columns is set again.
                get { return columnsBuilder ?? (columnsBuilder = CreateSequenceBuilder(columns)); }
            }

            public new Sequence<SqlAsClause, SqlComma> Columns
            {
                get { return this.columns; }
                set
                {
                    this.columns = value;
                    SetModified();
                    // Dropping the sequence builder makes the newly assigned sequence the one
                    // BuildImpl uses.
                    this.columnsBuilder = null;
                }
            }

            /// <summary>
            /// For each member a pending sub-builder's result wins over a plain stored value; for
            /// example, after ColumnsBuilder is read, its built sequence is used instead of the
            /// columns field.
            /// </summary>
            protected override SparkLateralView BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, the node is rebuilt through Copy, so its keywords are kept
                    // and the copy is tracked with CopyTrackerToken.
                    return Origin.Copy(
                        expr.GetValue(),
                        Option.New(((IBuilder<SqlName>)tableAlias.Builder)?.Build() ?? tableAlias.Value),
                        ((BaseBuilder<Sequence<SqlAsClause, SqlComma>>)columnsBuilder)?.Build() ?? columns,
                        CopyTrackerToken);
                }
                // With no origin, the node is emitted from scratch along with the builder's
                // comments.
                try
                {
                    return SparkEmit.Instance.LateralView(
                        expr.GetValue(),
                        ((IBuilder<SqlName>)tableAlias.Builder)?.Build() ?? tableAlias.Value,
                        ((BaseBuilder<Sequence<SqlAsClause, SqlComma>>)columnsBuilder)?.Build() ?? columns,
                        Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from the emit call is turned into the exception
                    // GetMissingMemberException gives for it.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
