using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;
namespace Miberia.Hv.Sql.Ast
{
    /// <summary>Instances of this class represent nodes of type HvLateralView.</summary>
    public partial class HvLateralView : SqlSelectBodyClause, IHvAst
    {
        [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses",
            Justification="Class instantiated by factory, special factory usage pattern is not always recognized.")]
        private class NodeFactory : Factory<HvLateralView, HvLateralView.Builder>
        {
            protected override HvLateralView CreateErrorNode(ref LocationInfo location)
            {
                return new HvLateralView(ref location);
            }
        
            protected override HvLateralView CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new HvLateralView(text);
            }
            public override HvLateralView.Builder CreateBuilder(HvLateralView node)
            {
                return new HvLateralView.Builder(node);
            }
        }
        private static NodeFactory factory;
        /// <summary>
        /// This key identifies the type in serialized streams. Changing it breaks reading data
        /// written earlier, and it must be unique among exported serializers.
        /// </summary>
        private const long uniqueKey = 639276723729532109L;

        protected override int AstType
        {
            get { return HvConstants.LateralView; }
        }

        /// <summary>
        /// The slot order 0..4 must match SlotCount, WriteChildren, CreateObject and the Replace
        /// argument order.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill((Atom)this.Lateral);
                case 1: return slot.Fill((Atom)this.View);
                case 2: return slot.Fill((ICompound)this.Expr);
                // Optional and sequence members fill the slot themselves, so an empty alias can
                // still be reported in slot 3.
                case 3: return this.TableAlias.Fill(ref slot);
                case 4: return this.Columns.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount
        {
            get { return 5; }
        }

        public static Factory<HvLateralView, HvLateralView.Builder> Factory
        {
            // This creates the factory lazily without a lock. Two threads racing here may each
            // create one, and the last one assigned is kept.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// This method is meant for Atom types, classes whose immutable instances contains only references to immutable Atoms.
        /// As such, it is equivalent to the <see cref="Replace(ReplacerContext)">Replace&lt;IAst&gt;()</see> method but avoids its overhead.
        /// If it is ever called on non-Atom types it behaves exactly like <see cref="Replace(ReplacerContext)"/>.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            Justification="Should never pass null")]
        public HvLateralView Copy(SqlExpr expr = null, System.Nullable<Option<SqlName>> tableAlias = default, Sequence<SqlAsClause, SqlComma> columns = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null expr or columns, or a tableAlias without a value, means "keep the current
            // one". Because tableAlias is a nullable Option, passing an empty Option clears the
            // alias, while passing nothing keeps it.
            HvLateralView result = HvEmit.Instance.CreateLateralView(this.Lateral, this.View, expr ?? this.Expr, tableAlias.HasValue ? tableAlias.Value : this.TableAlias, columns ?? this.Columns);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Instances of this class are immutable and thus will never be replaced, except on a builder context.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Replace rebuilds through the non-validating Create method, in the same member order
            // as the slots.
            return HvEmit.Instance.CreateLateralView(ctx.Apply(this.Lateral), ctx.Apply(this.View), ctx.Apply(this.Expr), ctx.Apply(this.TableAlias), ctx.Apply(this.Columns));
        }

        public override LanguageServices Services
        {
            get { return HvLanguageServices.Instance; }
        }

        [SuppressMessage("Microsoft.Design", "CA1064:ExceptionsShouldBePublic", Justification = "Nested serializer class")]
        [SuppressMessage("Microsoft.Usage", "CA1834:UseStringBuilderAsArgument", Justification = "Generated code")]
        [Export(typeof(ISerializerDelegate))]
        [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses",
            Justification="Class instantiated by factory, special factory usage pattern is not always recognized.")]
        internal class Serializer : CompoundSerializer<HvLateralView>
        {
            public override long Key { get { return uniqueKey; } }
        
            protected override void WriteChildren(HvLateralView node, SerializerContext ctx)
            {
                // The write order is fixed: Lateral, View, Expr, TableAlias, Columns. CreateObject
                // reads them back in the same order.
                ctx.Write(node.Lateral);
                ctx.Write(node.View);
                ctx.Write(node.Expr);
                node.TableAlias.Serialize(ctx);
                node.Columns.Serialize(ctx);
            }
        
            protected override HvLateralView CreateObject(SerializerContext ctx)
            {
                // This uses the __filler constructor, so deserialized nodes skip the null checks.
                // C# evaluates the arguments left to right, which keeps the reads in order.
                return new HvLateralView((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), Option<SqlName>.Read(ctx), Sequence<SqlAsClause, SqlComma>.Read(ctx), 0);
            }
        }
        /// <summary>
        /// Instances of this class are created to construct new nodes or to adapt existing nodes.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Generated code")]
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations", Justification = "Generated code")]
        public class Builder : CompoundBuilder<HvLateralView>
        {
            public Builder(HvLateralView origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // The keywords are not copied into the builder. BuildImpl keeps them from
                    // Origin, and a builder without an origin has the emitter create them.
                    this.expr.Value = origin.Expr;
                    // An empty alias leaves the member unset, so Build turns it back into an empty
                    // Option.
                    if (origin.TableAlias.HasValue) { this.tableAlias.Value = origin.TableAlias.Value; }
                    this.columns = origin.Columns;
                }
            }
        
            public override int TypeId { get { return HvConstants.LateralView; } }
        
            BaseBuilder.Member<SqlExpr> expr;
            public SqlExpr Expr
            {
                get { return this.expr.Value; }
                // Null is rejected here, although the member starts unset on a builder without an
                // origin. In that case the null check only happens when LateralView is built.
                set { this.expr.SetValue(value ?? throw new System.ArgumentNullException("value", "Expr value can't be null."), this); }
            }
        
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.expr.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetExprSlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, static (Builder builder) => ref builder.expr);
            }

            [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "We do not care if user replaces builder with null")]
            BaseBuilder.Member<SqlName> tableAlias;
            public SqlName TableAlias
            {
                get { return this.tableAlias.Value; }
                set { this.tableAlias.SetValue(value, this); }
            }
        
            public TBuilder GetTableAliasBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.tableAlias);
            }

            public void SetTableAliasBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.tableAlias.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetTableAliasSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, static (Builder builder) => ref builder.tableAlias);
            }

            Sequence<SqlAsClause, SqlComma> columns;
            SequenceBuilder<SqlAsClause, SqlComma> columnsBuilder;
            public SequenceBuilder<SqlAsClause, SqlComma> ColumnsBuilder
            {
                // The sequence builder is made on first access from the current columns. Setting
                // Columns throws it away, so the edits made through it are lost.
                get { return this.columnsBuilder ?? (this.columnsBuilder = this.CreateSequenceBuilder(this.columns)); }
            }
            public Sequence<SqlAsClause, SqlComma> Columns
            {
                get { return this.columns; }
                set { this.columns = value; SetModified(); this.columnsBuilder = null; }
            }
            protected override HvLateralView BuildImpl()
            {
                if (this.Origin != null)
                {
                    // A null from tableAlias becomes an Option, which replaces the origin's alias.
                    // An alias cleared on the builder is therefore dropped, not kept.
                    return this.Origin.Copy(this.expr.GetValue(), Option.New(this.tableAlias.Builder?.Build() ?? this.tableAlias.Value), this.columnsBuilder?.Build() ?? this.columns, this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Missing required members show up as ArgumentNullException from the
                        // emitter, which is turned into a missing-member error for the builder.
                        return HvEmit.Instance.LateralView(this.expr.GetValue(), this.tableAlias.Builder?.Build() ?? this.tableAlias.Value, this.columnsBuilder?.Build() ?? this.columns, this.Comments);
                    }
                    catch (System.ArgumentNullException ex)
                    {
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }
        }
    }

    /// <summary>Instances of this class represent nodes of type HvLeftSemiOrAntiJoin.</summary>
    public partial class HvLeftSemiOrAntiJoin : SqlJoinType
    {
        [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses",
            Justification="Class instantiated by factory, special factory usage pattern is not always recognized.")]
        private class NodeFactory : Factory<HvLeftSemiOrAntiJoin, HvLeftSemiOrAntiJoin.Builder>
        {
            protected override HvLeftSemiOrAntiJoin CreateErrorNode(ref LocationInfo location)
            {
                return new HvLeftSemiOrAntiJoin(ref location);
            }
        
            protected override HvLeftSemiOrAntiJoin CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new HvLeftSemiOrAntiJoin(text);
            }
            public override HvLeftSemiOrAntiJoin.Builder CreateBuilder(HvLeftSemiOrAntiJoin node)
            {
                return new HvLeftSemiOrAntiJoin.Builder(node);
            }
        }
        private static NodeFactory factory;
        /// <summary>
        /// This is the stream identity of this node type. It must stay stable and must differ from
        /// HvLateralView's key.
        /// </summary>
        private const long uniqueKey = 639276723729533456L;

        protected override int AstType
        {
            get { return HvConstants.LeftSemiOrAntiJoin; }
        }

        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the optional LEFT keyword and slot 1 is SemiAnti; SlotCount is 2.
            if (index == 0) { return this.Left.Fill(ref slot); }
            if (index == 1) { return slot.Fill((Atom)this.SemiAnti); }
            throw new System.ArgumentException("Index out of bounds");
        }

        protected override int SlotCount
        {
            get { return 2; }
        }

        public static Factory<HvLeftSemiOrAntiJoin, HvLeftSemiOrAntiJoin.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// This method is meant for Atom types, classes whose immutable instances contains only references to immutable Atoms.
        /// As such, it is equivalent to the <see cref="Replace(ReplacerContext)">Replace&lt;IAst&gt;()</see> method but avoids its overhead.
        /// If it is ever called on non-Atom types it behaves exactly like <see cref="Replace(ReplacerContext)"/>.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            Justification="Should never pass null")]
        public HvLeftSemiOrAntiJoin Copy(bool? left = default, HvSemiAntiKeyword semiAnti = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // left true makes a new LEFT keyword, false makes an empty Option, and null keeps
            // this.Left. So a copy drops the original keyword token when a flag is given.
            HvLeftSemiOrAntiJoin result = HvEmit.Instance.CreateLeftSemiOrAntiJoin(left.HasValue ? left.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Left : Option.Empty : this.Left, semiAnti ?? this.SemiAnti);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Instances of this class are immutable and thus will never be replaced, except on a builder context.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return HvEmit.Instance.CreateLeftSemiOrAntiJoin(ctx.Apply(this.Left), ctx.Apply(this.SemiAnti));
        }

        public override LanguageServices Services
        {
            get { return HvLanguageServices.Instance; }
        }

        [SuppressMessage("Microsoft.Design", "CA1064:ExceptionsShouldBePublic", Justification = "Nested serializer class")]
        [SuppressMessage("Microsoft.Usage", "CA1834:UseStringBuilderAsArgument", Justification = "Generated code")]
        [Export(typeof(ISerializerDelegate))]
        [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses",
            Justification="Class instantiated by factory, special factory usage pattern is not always recognized.")]
        internal class Serializer : CompoundSerializer<HvLeftSemiOrAntiJoin>
        {
            public override long Key { get { return uniqueKey; } }
        
            protected override void WriteChildren(HvLeftSemiOrAntiJoin node, SerializerContext ctx)
            {
                // Left is written before SemiAnti; CreateObject must read them back in that order.
                node.Left.Serialize(ctx);
                ctx.Write(node.SemiAnti);
            }
        
            protected override HvLeftSemiOrAntiJoin CreateObject(SerializerContext ctx)
            {
                return new HvLeftSemiOrAntiJoin(Option<SqlKeyword>.Read(ctx), (HvSemiAntiKeyword)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Instances of this class are created to construct new nodes or to adapt existing nodes.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Generated code")]
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations", Justification = "Generated code")]
        public class Builder : CompoundBuilder<HvLeftSemiOrAntiJoin>
        {
            public Builder(HvLeftSemiOrAntiJoin origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // This stores true only when LEFT is present, so an origin without LEFT leaves
                    // the flag null, which means "keep". Copy then keeps the empty Left.
                    if (origin.Left.HasValue) { this.left = origin.Left.HasValue; }
                    this.semiAnti = origin.SemiAnti;
                }
            }
        
            public override int TypeId { get { return HvConstants.LeftSemiOrAntiJoin; } }
        
            System.Nullable<bool> left;
            public System.Nullable<bool> Left
            {
                get { return this.left; }
                set { this.left = value; SetModified(); }
            }
            [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "We do not care if user replaces builder with null")]
            HvSemiAntiKeyword semiAnti;
            public HvSemiAntiKeyword SemiAnti
            {
                get { return this.semiAnti; }
                // Null is allowed once there is an origin, because Copy then falls back to the
                // origin's SemiAnti.
                set { if (this.Origin == null && value == null) { throw new System.ArgumentNullException("value", "SemiAnti value can't be null."); } this.semiAnti = value; SetModified(); }
            }
            protected override HvLeftSemiOrAntiJoin BuildImpl()
            {
                if (this.Origin != null)
                {
                    // The nullable flag goes straight to Copy, where null keeps the origin's Left.
                    return this.Origin.Copy(this.left, this.semiAnti, this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // The argument order is SemiAnti first, then the left flag, unlike the
                        // member order. A null SemiAnti comes back here as a missing-member error.
                        return HvEmit.Instance.LeftSemiOrAntiJoin(this.semiAnti, this.left, this.Comments);
                    }
                    catch (System.ArgumentNullException ex)
                    {
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
