/*
 * Defines immutable syntax-tree nodes for a PARTITIONED BY clause and an abstract aggregation
 * base. DrPartitionedBy holds two required keywords and four optional parts. GetSlot, the
 * serializer's writer and its reader all use the same member order, so reordering one breaks the
 * others. Changes are made by copying: Copy takes tri-state flags for the optional keywords. The
 * nested Builder records those flags plus an expression or an expression builder, then produces a
 * node either as a copy of its origin or through DrEmit.Instance. DrAggregation stores an output
 * name and an optional field name and leaves copying to its subclasses.
 */
namespace Miberia.Druid.Sql.Ast {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using System.Linq;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    public class DrPartitionedBy : DrCompound  {
        // Constructors
        [ExcludeFromCodeCoverage]
        internal DrPartitionedBy(DrKeyword partitioned, Miberia.AnsiSql.AST.SqlKeyword by, Option<Miberia.AnsiSql.AST.SqlKeyword> all, Option<Miberia.AnsiSql.AST.SqlKeyword> time, Option<Miberia.AnsiSql.AST.SqlKeyword> day, Option<Miberia.AnsiSql.AST.SqlExpr> expr)
            : this(MemberValidation(partitioned, by) ? partitioned : null, by, all, time, day, expr, 0) { }
        [ExcludeFromCodeCoverage]
        private static Boolean MemberValidation(DrKeyword partitioned, Miberia.AnsiSql.AST.SqlKeyword @by) {
            // Checked in declaration order, so when both are null the exception names Partitioned.
            var unused = 
                partitioned == null  ? "Partitioned" :
                @by == null  ? "By" :
                null;
            if (unused != null) {
                throw new ArgumentNullException(unused, "DrPartitionedBy must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Filler overload: assigns all six members without validation; the serializer's
        /// CreateObject calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DrPartitionedBy(DrKeyword partitioned, Miberia.AnsiSql.AST.SqlKeyword @by, Option<Miberia.AnsiSql.AST.SqlKeyword> all, Option<Miberia.AnsiSql.AST.SqlKeyword> time, Option<Miberia.AnsiSql.AST.SqlKeyword> day, Option<Miberia.AnsiSql.AST.SqlExpr> expr, int __filler)
            : base(0) {
            this.Partitioned = partitioned;
            this.By = @by;
            this.All = all;
            this.Time = time;
            this.Day = day;
            this.Expr = expr;
        }
        
        [ExcludeFromCodeCoverage]
        internal DrPartitionedBy(DrKeyword partitioned, Miberia.AnsiSql.AST.SqlKeyword @by, Option<Miberia.AnsiSql.AST.SqlKeyword> all, Option<Miberia.AnsiSql.AST.SqlKeyword> time, Option<Miberia.AnsiSql.AST.SqlKeyword> day, Option<Miberia.AnsiSql.AST.SqlExpr> expr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(partitioned, @by) ? partitioned : null, @by, all, time, day, expr) { }
        
        [ExcludeFromCodeCoverage]
        protected DrPartitionedBy(ref LocationInfo locationInfo, DrKeyword partitioned, Miberia.AnsiSql.AST.SqlKeyword @by, Option<Miberia.AnsiSql.AST.SqlKeyword> all, Option<Miberia.AnsiSql.AST.SqlKeyword> time, Option<Miberia.AnsiSql.AST.SqlKeyword> day, Option<Miberia.AnsiSql.AST.SqlExpr> expr)
            : base(ref locationInfo, false) {
            this.Partitioned = partitioned;
            this.By = @by;
            this.All = all;
            this.Time = time;
            this.Day = day;
            this.Expr = expr;
        }
        
        /// <summary>
        /// Error-node constructors leave every member unassigned, so Partitioned and By are null on
        /// such nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DrPartitionedBy(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }
        
        [ExcludeFromCodeCoverage]
        protected internal DrPartitionedBy(Sequence<PlainAtom> text)
            : base(text) { }
        
        [ExcludeFromCodeCoverage]
        protected internal DrPartitionedBy(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }
        
        [ExcludeFromCodeCoverage]
        protected DrPartitionedBy(PlainAtom node)
            : base(node) { }
        
        // Properties
        [ExcludeFromCodeCoverage]
        protected override Int32 AstType {
            get {
                return DrConstants.PartitionedBy;
            }
        }
        public readonly DrKeyword Partitioned;
        public readonly Miberia.AnsiSql.AST.SqlKeyword By;
        public readonly Option<Miberia.AnsiSql.AST.SqlKeyword> All;
        /// <summary>
        /// True whenever the ALL keyword is present, regardless of TIME or DAY.
        /// </summary>
        public Boolean IsAllSentinel {
            get {
                return this.All.HasValue;
            }
        }
        public readonly Option<Miberia.AnsiSql.AST.SqlKeyword> Time;
        public readonly Option<Miberia.AnsiSql.AST.SqlKeyword> Day;
        public readonly Option<Miberia.AnsiSql.AST.SqlExpr> Expr;
        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot) {
            // Slot order 0 to 5 is Partitioned, By, All, Time, Day, Expr, and SlotCount must stay
            // 6. Required members fill the slot directly, while optional ones fill it through
            // their Option.
            switch (index) {
                case 0:
                    return slot.Fill(this.Partitioned);
                case 1:
                    return slot.Fill(this.By);
                case 2:
                    return this.All.Fill(ref slot);
                case 3:
                    return this.Time.Fill(ref slot);
                case 4:
                    return this.Day.Fill(ref slot);
                case 5:
                    return this.Expr.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount {
            get {
                return 6;
            }
        }
        
        /// <summary>
        /// Serialization token. Do not modify.
        /// </summary>
        public const String NodeName = "PartitionedBy";
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<DrPartitionedBy, Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        [ExcludeFromCodeCoverage]
        public DrPartitionedBy Copy(Boolean? all = default(Boolean?), Boolean? time = default(Boolean?), Boolean? day = default(Boolean?), Option<Miberia.AnsiSql.AST.SqlExpr>? expr = default(Option<Miberia.AnsiSql.AST.SqlExpr>?), ICopyTrackerTokenSource trackerTokenSource = null) {
            // Each flag is tri-state: null keeps the current keyword, true installs the shared
            // keyword constant, and false clears it. Partitioned and By are always carried over.
            // For example, Copy(all: false, day: true) on a node with ALL and TIME gives one with
            // TIME and DAY but no ALL. A null expr keeps Expr, while any supplied Option, even an
            // empty one, replaces it.
            DrPartitionedBy copy = DrEmit.Instance.CreatePartitionedBy(Partitioned, By, all.HasValue ? (all.Value ? (Option<Miberia.AnsiSql.AST.SqlKeyword>)(Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.All : Option.Empty) : this.All, time.HasValue ? (time.Value ? (Option<Miberia.AnsiSql.AST.SqlKeyword>)(Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.Time : Option.Empty) : this.Time, day.HasValue ? (day.Value ? (Option<Miberia.AnsiSql.AST.SqlKeyword>)(Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.Day : Option.Empty) : this.Day, expr.HasValue ? expr.Value : this.Expr);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Every member, the required keywords included, passes through the context, so a
            // replacement can reach any child.
            return DrEmit.Instance.CreatePartitionedBy(ctx.Apply(this.Partitioned), ctx.Apply(this.@By), ctx.Apply(this.@All), ctx.Apply(this.Time), ctx.Apply(this.Day), ctx.Apply(this.Expr));
        }
        
        // Nested types
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DrPartitionedBy, Builder> {
            protected override DrPartitionedBy CreateErrorNode(ref LocationInfo location) {
                return new DrPartitionedBy(ref location);
            }
            
            protected override DrPartitionedBy CreateErrorNode(Sequence<PlainAtom> text) {
                return new DrPartitionedBy(text);
            }
            
            public override Builder CreateBuilder(DrPartitionedBy node) {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DrPartitionedBy> {
            // Properties
            public override Int64 Key {
                get {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// The write order must match the read order in CreateObject and the constructor's
            /// parameter order.
            /// </summary>
            protected override void WriteChildren(DrPartitionedBy node, SerializerContext ctx) {
                ctx.Write(node.Partitioned);
                ctx.Write(node.@By);
                node.@All.Serialize(ctx);
                node.Time.Serialize(ctx);
                node.Day.Serialize(ctx);
                node.Expr.Serialize(ctx);
            }
            
            protected override DrPartitionedBy CreateObject(SerializerContext ctx) {
                // Reads back in the same order and uses the filler constructor, so no null check
                // runs on deserialized keywords.
                return new DrPartitionedBy((DrKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), Option<Miberia.AnsiSql.AST.SqlExpr>.Read(ctx), 0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DrPartitionedBy> {
            /// <summary>
            /// Null means not set; the constructor only ever stores true here, reflecting presence
            /// in the origin.
            /// </summary>
            private Nullable<Boolean> all;
            private Nullable<Boolean> time;
            private Nullable<Boolean> day;
            private Member<Miberia.AnsiSql.AST.SqlExpr> expr;
            
            // Constructors
            public Builder(DrPartitionedBy origin = null)
                : base(origin) {
                if (origin == null) {
                    return;
                }
                // Absent parts stay null rather than false; in BuildImpl with an origin, null
                // keeps the origin's value, which is absent anyway, so the result is the same.
                if (origin.All.HasValue) {
                    this.all = origin.All.HasValue;
                }
                if (origin.Time.HasValue) {
                    this.time = origin.Time.HasValue;
                }
                if (origin.Day.HasValue) {
                    this.day = origin.Day.HasValue;
                }
                if (origin.Expr.HasValue) {
                    // Only the expression value is copied; no nested builder is attached until
                    // GetExprBuilder or SetExprBuilder is used.
                    this.expr.Value = origin.Expr.Value;
                }
            }
            
            // Properties
            public override Int32 TypeId {
                get {
                    return DrConstants.PartitionedBy;
                }
            }
            public Nullable<Boolean> All {
                get {
                    return this.all;
                }
                set {
                    this.all = value;
                    this.SetModified();
                }
            }
            public Nullable<Boolean> Time {
                get {
                    return this.time;
                }
                set {
                    this.time = value;
                    this.SetModified();
                }
            }
            public Nullable<Boolean> Day {
                get {
                    return this.day;
                }
                set {
                    this.day = value;
                    this.SetModified();
                }
            }
            public Miberia.AnsiSql.AST.SqlExpr Expr {
                get {
                    return this.expr.Value;
                }
                set {
                    this.expr.SetValue(value, this);
                }
            }
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                // Passes expr by reference to the shared GetBuilder helper so the typed builder
                // can be recorded in it; BuildImpl then builds expr.Builder in preference to
                // expr.Value.
                return ((IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref this.expr);
            }
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlExpr {
                this.expr.SetBuilder(builder, this);
            }
            public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetExprSlot() {
                // The static lambda returns a reference to expr, so the proxy reads and writes
                // this builder's field directly without capturing any state.
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlExpr>(this, static (Builder builder) => ref builder.expr);
            }
                
            // Methods
            protected override DrPartitionedBy BuildImpl() {
                // A nested Expr builder, when present, is built and takes precedence over the
                // stored value. With an origin, the result goes through Copy, whose null flags
                // keep the origin's keywords. Otherwise DrEmit.Instance creates the node with the
                // builder's comments, and an ArgumentNullException is rethrown as a missing-member
                // error.
                if (this.Origin != null) {
                    return this.Origin.Copy(this.all, this.time, this.day, Option.New(((IBuilder<Miberia.AnsiSql.AST.SqlExpr>)this.expr.Builder)?.Build() ?? this.expr.Value), this.CopyTrackerToken);
                }
                else {
                    try {
                        return DrEmit.Instance.PartitionedBy(this.all, this.time, this.day, ((IBuilder<Miberia.AnsiSql.AST.SqlExpr>)this.expr.Builder)?.Build() ?? this.expr.Value, this.Comments);
                    }
                    catch (ArgumentNullException ex) {
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }
        }
        
        // Fields
        private const Int64 uniqueKey = 639276723716710059;
    }
    
    /// <summary>
    /// Abstract base for aggregation nodes: it stores OutputName and an optional FieldName and
    /// leaves copying to each subclass through CopyAggregation; unlike DrPartitionedBy, its
    /// constructors perform no null validation.
    /// </summary>
    public abstract class DrAggregation : DrCompound  {
        // Constructors
        [ExcludeFromCodeCoverage]
        protected abstract DrAggregation CopyAggregation(Miberia.AnsiSql.AST.SqlExpr outputName, Nullable<Option<Miberia.AnsiSql.AST.SqlExpr>> fieldName, ICopyTrackerTokenSource trackerTokenSource);
    
        [ExcludeFromCodeCoverage]
        protected DrAggregation(Miberia.AnsiSql.AST.SqlExpr outputName, Option<Miberia.AnsiSql.AST.SqlExpr> fieldName, int __filler)
            : base(0) {
            this.OutputName = outputName;
            this.FieldName = fieldName;
        }
        [ExcludeFromCodeCoverage]
        protected DrAggregation(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlExpr outputName, Option<Miberia.AnsiSql.AST.SqlExpr> fieldName)
            : base(ref locationInfo, false) {
            this.OutputName = outputName;
            this.FieldName = fieldName;
        }
        
        [ExcludeFromCodeCoverage]
        protected DrAggregation(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }
        
        [ExcludeFromCodeCoverage]
        protected DrAggregation(Sequence<PlainAtom> text)
            : base(text) { }
        
        [ExcludeFromCodeCoverage]
        protected DrAggregation(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }
        
        [ExcludeFromCodeCoverage]
        protected DrAggregation(PlainAtom node)
            : base(node) { }
        
        // Fields
        public readonly Miberia.AnsiSql.AST.SqlExpr OutputName;
        public readonly Option<Miberia.AnsiSql.AST.SqlExpr> FieldName;
        
        /// <summary>
        /// Serialization token. Do not modify.
        /// </summary>
        public const String NodeName = "Aggregation";
        
        // Methods
        [ExcludeFromCodeCoverage]
        public DrAggregation Copy(Miberia.AnsiSql.AST.SqlExpr outputName = null, Nullable<Option<Miberia.AnsiSql.AST.SqlExpr>> fieldName = default(Option<Miberia.AnsiSql.AST.SqlExpr>?), ICopyTrackerTokenSource trackerTokenSource = null) {
            // Forwards every argument unchanged, so the subclass's CopyAggregation decides how a
            // null outputName or a null fieldName is treated.
            return CopyAggregation(outputName, fieldName, trackerTokenSource);
        }
    }
}
