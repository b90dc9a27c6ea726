/*
 * Models a Spark SQL DELETE statement as a syntax-tree node: the ANSI delete members from the base
 * class plus an optional trailing SparkConcatStat. Nodes come from constructors that check the
 * DELETE keyword, from SparkEmit (used by Copy, Replace and the Builder), or from a stream through
 * the nested Serializer. Tree walkers reach the five members through GetSlot by index 0 to 4. The
 * mutable Builder holds the four optional members, each as a value or as a nested builder, and
 * BuildImpl either copies its origin node with them or emits a fresh statement.
 */
namespace Snowflake.CodeModeling.Spark.Sql.AST {
    using System;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Compound;
    using Miberia.AnsiSql.AST;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.Assessment.AssessmentMode;
    using Miberia.Assessment.AssessmentMode.Attributes;


    [Category("DML", true, false)][GrammarElement("DELETE", true, false)]public class SparkDeleteStatement : SqlDeleteStatement {
        /// <summary>
        /// Optional Spark-only member; it occupies slot 4, the final slot, and is the last value
        /// the Serializer writes and reads.
        /// </summary>
        [Last] public readonly Option<SparkConcatStat> Concat;

        /// <summary>
        /// MemberValidation runs while the arguments of the chained constructor are evaluated, so a
        /// null keyword throws before any base constructor runs; on success it returns true and the
        /// ternary passes delete through unchanged.
        /// </summary>
        internal SparkDeleteStatement(SqlKeyword delete, Option<SqlFromClause> fromClause, Option<SqlWhereClause> where, Option<SqlUsing> @using, Option<SparkConcatStat> concat) : this(MemberValidation(delete) ? delete : null, fromClause, where, @using, concat, 0) { }
        /// <summary>
        /// Only the keyword is checked, because the other members are Option values; a null keyword
        /// throws ArgumentNullException whose parameter name is "Delete".
        /// </summary>
        static bool MemberValidation(SqlKeyword delete) {
            var cause = delete == null ? "Delete" : null;
            if(cause != null) {
                throw new ArgumentNullException(cause, $"SparkDeleteStatement must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The trailing int exists only to give this overload a distinct signature from the
        /// validating internal one; it does no null check, and Serializer.CreateObject calls it
        /// with 0.
        /// </summary>
        protected SparkDeleteStatement(SqlKeyword delete, Option<SqlFromClause> fromClause, Option<SqlWhereClause> where, Option<SqlUsing> @using, Option<SparkConcatStat> concat, int __filler) : base(delete, fromClause, where, @using, 0) {
            // Reading the static InitToken ties every constructor to the static constructor, which
            // copies SparkLanguageServices.InitToken and so initializes that type before any node
            // exists.
            _ = InitToken;
            this.Concat = concat;
        }
        /// <summary>
        /// Same validation as the first internal constructor, but it also passes the source
        /// location by reference to the base constructor.
        /// </summary>
        internal SparkDeleteStatement(SqlKeyword delete, Option<SqlFromClause> fromClause, Option<SqlWhereClause> where, Option<SqlUsing> @using, Option<SparkConcatStat> concat, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(delete) ? delete : null, fromClause, where, @using, concat) { }
        protected SparkDeleteStatement(ref LocationInfo locationInfo, SqlKeyword delete, Option<SqlFromClause> fromClause, Option<SqlWhereClause> where, Option<SqlUsing> @using, Option<SparkConcatStat> concat) : base(ref locationInfo, delete, fromClause, where, @using) {
            _ = InitToken;
            this.Concat = concat;
        }
        /// <summary>
        /// Error-node constructors set no members, so Concat keeps its default value.
        /// </summary>
        protected SparkDeleteStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
            _ = InitToken;
        }
        protected internal SparkDeleteStatement(Sequence<PlainAtom> text) : base(text) {
            _ = InitToken;
        }

        /// <summary>
        /// Always passes isError as true; Factory1147.CreateErrorNode uses this overload and the
        /// one taking raw text.
        /// </summary>
        protected internal SparkDeleteStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
            _ = InitToken;
        }

        protected SparkDeleteStatement(PlainAtom node) : base(node) {
            _ = InitToken;
        }

        protected override int AstType => SparkConstants.DeleteStatement;

        /// <summary>
        /// Index order is Delete, FromClause, Where, Using, Concat and must match SlotCount; for
        /// example index 2 fills the slot from the Where option, whether or not it holds a clause.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot) {
            switch(index) {
                case 0:
                    return slot.Fill(this.Delete);
                case 1:
                    var fromClause = this.FromClause;
                    return fromClause.Fill(ref slot);
                case 2:
                    var where = this.Where;
                    return where.Fill(ref slot);
                case 3:
                    var @using = this.Using;
                    return @using.Fill(ref slot);
                case 4:
                    return this.Concat.Fill(ref slot);
                // Any index outside 0 to 4 throws instead of returning an empty slot.
                default:throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount => 5;

        /// <summary>
        /// The factory is created on first access and kept in the static field; later calls return
        /// the same instance.
        /// </summary>
        public new static Factory<SparkDeleteStatement, Builder> Factory => SparkDeleteStatement.factory ?? (SparkDeleteStatement.factory = new Factory1147());

        sealed class Factory1147 : Factory<SparkDeleteStatement, Builder> {
            protected override SparkDeleteStatement CreateErrorNode(ref LocationInfo location) => new SparkDeleteStatement(ref location);

            protected override SparkDeleteStatement CreateErrorNode(Sequence<PlainAtom> text) => new SparkDeleteStatement(text);

            public override Builder CreateBuilder(SparkDeleteStatement node) => new Builder(node);
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; Key tells the serialization layer which
        /// delegate reads a stored node of this type.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SparkDeleteStatement> {
            public override long Key => SparkDeleteStatement.uniqueKey;

            // As 062's SparkDeleteStatement.Serializer: the slots in CreateObject's read order.
            protected override void WriteChildren(SparkDeleteStatement node, SerializerContext ctx) {
                ctx.Write(node.Delete);
                node.FromClause.Serialize(ctx);
                node.Where.Serialize(ctx);
                node.Using.Serialize(ctx);
                node.Concat.Serialize(ctx);
            }

            /// <summary>
            /// Reads in the same order WriteChildren writes, and uses the non-validating
            /// constructor, so a stored null keyword is not rejected here.
            /// </summary>
            protected override SparkDeleteStatement CreateObject(SerializerContext ctx) => new SparkDeleteStatement((SqlKeyword)ctx.Read(), Option<SqlFromClause>.Read(ctx), Option<SqlWhereClause>.Read(ctx), Option<SqlUsing>.Read(ctx), Option<SparkConcatStat>.Read(ctx), 0);
        }

        public const string NodeName = "DeleteStatement";

        /// <summary>
        /// Holds no data of its own; its only use is to be read by each constructor.
        /// </summary>
        static readonly Nil InitToken;
        static SparkDeleteStatement.Factory1147 factory;
        const long uniqueKey = 638451615983435500L;

        /// <summary>
        /// Base-class copy hook: it passes null for fromClause and concat so both keep their
        /// current values, and the result stays a SparkDeleteStatement with its Concat.
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlDelete CopyDelete(Option<SqlWhereClause>? where, Option<SqlUsing>? @using, ICopyTrackerTokenSource trackerTokenSource) {
            var boxWhere = where;
            var boxUsing = @using;
            var boxTrackerTokenSource = trackerTokenSource;
            return this.Copy(null, boxWhere, boxUsing, null, boxTrackerTokenSource);
        }

        /// <summary>
        /// A null argument keeps the current member, while a supplied Option, even an empty one,
        /// replaces it; for example Copy(where: w) changes only Where. Delete is always taken from
        /// this node, and TrackCopy records the new node against the token source.
        /// </summary>
        public SparkDeleteStatement Copy(Option<SqlFromClause>? fromClause = null, Option<SqlWhereClause>? where = null, Option<SqlUsing>? @using = null, Option<SparkConcatStat>? concat = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var result = SparkEmit.Instance.CreateDeleteStatement(this.Delete, fromClause.HasValue ? fromClause.Value : this.FromClause, where.HasValue ? where.Value : this.Where, @using.HasValue ? @using.Value : this.Using, concat.HasValue ? concat.Value : this.Concat);
            base.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Each member, including the Delete keyword, passes through ctx.Apply before a new node is
        /// emitted, so replacements anywhere in the subtree are carried into the result.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx) {
            return SparkEmit.Instance.CreateDeleteStatement(ctx.Apply(this.Delete), ctx.Apply(this.FromClause), ctx.Apply(this.Where), ctx.Apply(this.Using), ctx.Apply(this.Concat));
        }
        public override LanguageServices Services => SparkLanguageServices.Instance;

        static SparkDeleteStatement() {
            // Runs once before the first use of the type, so InitToken is set before any
            // constructor reads it.
            InitToken = SparkLanguageServices.InitToken;
        }

        public new partial class Builder : CompoundBuilder<SparkDeleteStatement> {
            /// <summary>
            /// Each Member holds either a plain value or a nested builder for one optional member;
            /// the Delete keyword is not held here.
            /// </summary>
            Member<SqlFromClause> fromClause;

            Member<SqlWhereClause> @where;

            Member<SqlUsing> @using;

            Member<SparkConcatStat> concat;

            // As 062's SparkDeleteStatement.Builder: the constructor NodeFactory.CreateBuilder calls; it starts from the origin's members.
            public Builder(SparkDeleteStatement origin = null) : base(origin) {
                if (origin != null) {
                    // Only members that are present in the origin are copied, so absent ones stay
                    // unset in the builder.
                    if (origin.FromClause.HasValue) fromClause.Value = origin.FromClause.Value;
                    if (origin.Where.HasValue) @where.Value = origin.Where.Value;
                    if (origin.Using.HasValue) @using.Value = origin.Using.Value;
                    if (origin.Concat.HasValue) concat.Value = origin.Concat.Value;
                }
            }

            public override int TypeId => SparkConstants.DeleteStatement;

            public new SqlFromClause FromClause {
                get { return this.fromClause.Value; }
                set {
                    // SetValue receives the builder itself, so the member can record its owner
                    // when the value changes.
                    this.fromClause.SetValue(value, this);
                }
            }

            /// <summary>
            /// Returns a nested builder for the FROM clause, created through the given factory and
            /// stored by reference in the fromClause member, so later edits to it reach BuildImpl.
            /// </summary>
            public TBuilder GetFromClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlFromClause where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref fromClause);

            public new SqlFromClause.Builder GetFromClauseBuilder() => this.GetFromClauseBuilder(SqlFromClause.Factory);

            public void SetFromClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlFromClause => this.fromClause.SetBuilder(builder, this);

            /// <summary>
            /// The proxy reaches the field through a ref-returning lambda, so writes through it
            /// change this builder's member directly.
            /// </summary>
            public MemberProxy<SqlFromClause> GetFromClauseSlot() => CreateMemberProxy<Builder, SqlFromClause>(this, builder => ref builder.fromClause);

            public new SqlWhereClause Where {
                get { return this.@where.Value; }
                set {
                    this.@where.SetValue(value, this);
                }
            }

            public TBuilder GetWhereBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlWhereClause where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref where);

            public void SetWhereBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlWhereClause => this.where.SetBuilder(builder, this);

            public MemberProxy<SqlWhereClause> GetWhereSlot() => CreateMemberProxy<Builder, SqlWhereClause>(this, builder => ref builder.where);

            public new SqlUsing Using {
                get { return this.@using.Value; }
                set {
                    this.@using.SetValue(value, this);
                }
            }

            public TBuilder GetUsingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlUsing where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref @using);

            public new SqlUsing.Builder GetUsingBuilder() => this.GetUsingBuilder(SqlUsing.Factory);

            public void SetUsingBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlUsing => this.@using.SetBuilder(builder, this);

            public MemberProxy<SqlUsing> GetUsingSlot() => CreateMemberProxy<Builder, SqlUsing>(this, builder => ref builder.@using);

            public SparkConcatStat Concat {
                get { return this.concat.Value; }
                set {
                    this.concat.SetValue(value, this);
                }
            }

            public TBuilder GetConcatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SparkConcatStat where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref concat);

            public void SetConcatBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SparkConcatStat => this.concat.SetBuilder(builder, this);

            public MemberProxy<SparkConcatStat> GetConcatSlot() => CreateMemberProxy<Builder, SparkConcatStat>(this, builder => ref builder.concat);

            /// <summary>
            /// For each member a nested builder's Build() result takes precedence over the stored
            /// value.
            /// </summary>
            protected override SparkDeleteStatement BuildImpl() {
                if(this.Origin != null) {
                    // With an origin, the result is a copy of it, keeping its Delete keyword and
                    // tracked by CopyTrackerToken.
                    return this.Origin.Copy(fromClause.Builder?.Build() ?? fromClause.Value, where.Builder?.Build() ?? where.Value, @using.Builder?.Build() ?? @using.Value, concat.Builder?.Build() ?? concat.Value, this.CopyTrackerToken);
                }
                try {
                    // Without an origin, a new statement is emitted from the members and the
                    // builder's Comments.
                    return SparkEmit.Instance.DeleteStatement(fromClause.Builder?.Build() ?? fromClause.Value, where.Builder?.Build() ?? where.Value, @using.Builder?.Build() ?? @using.Value, concat.Builder?.Build() ?? concat.Value, this.Comments);
                }
                catch(ArgumentNullException e) {
                    // A null member rejected during emission is rethrown as the builder's
                    // missing-member exception built from the original one.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
