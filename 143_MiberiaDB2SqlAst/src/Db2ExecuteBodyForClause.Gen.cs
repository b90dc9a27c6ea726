/*
 * Represents a Db2 clause of an execute body as an immutable syntax node with three children: the
 * For keyword, an expression and the Rows keyword. It has the same construction paths as
 * Db2EncodingOption: validating constructors, an unchecked constructor used by the serializer,
 * Copy and Replace through Db2Emit, and a Builder that edits only the expression. Every instance
 * constructor reads the static InitToken, which the static constructor copies from
 * Db2LanguageServices. Services also reports Db2LanguageServices as the node's language services.
 * Children are exposed and serialized in the order For, Value, Rows.
 */
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast {
    [ExcludeFromCodeCoverage]
    public class Db2ExecuteBodyForClause : Miberia.AnsiSql.AST.SqlExecuteBodyOption {
        public const string NodeName = "ExecuteBodyForClause";
        public readonly Miberia.AnsiSql.AST.SqlKeyword For;
        public readonly Miberia.AnsiSql.AST.SqlExpr Value;
        public readonly Miberia.AnsiSql.AST.SqlKeyword Rows;

        /// <summary>
        /// MemberValidation returns true or throws, so For is always passed on; the call only
        /// forces the null checks ahead of the chained constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2ExecuteBodyForClause(Miberia.AnsiSql.AST.SqlKeyword For, Miberia.AnsiSql.AST.SqlExpr Value, Miberia.AnsiSql.AST.SqlKeyword Rows) : this(MemberValidation(For, Value, Rows) ? For : null, Value, Rows, 0) {}

        /// <summary>
        /// The checks run For, Value, Rows in that order, so the exception names the first null
        /// one; for example, with For set and both Value and Rows null, it reports Value.
        /// </summary>
        [ExcludeFromCodeCoverage] private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword For, Miberia.AnsiSql.AST.SqlExpr Value, Miberia.AnsiSql.AST.SqlKeyword Rows) {
             { var paramName = (For == null ? nameof(For) : null) ?? (Value == null ? nameof(Value) : null) ?? (Rows == null ? nameof(Rows) : null); if (paramName != null) throw new System.ArgumentNullException(paramName, "Db2ExecuteBodyForClause must not contain null members."); }
            return true;
        }

        /// <summary>
        /// Does no validation; the int only selects this overload, which the serializer uses. The
        /// InitToken read touches the static field that the static constructor fills from
        /// Db2LanguageServices.InitToken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ExecuteBodyForClause(Miberia.AnsiSql.AST.SqlKeyword For, Miberia.AnsiSql.AST.SqlExpr Value, Miberia.AnsiSql.AST.SqlKeyword Rows, int __filler) : base(0) {
            { var x = InitToken; }
            this.For = For;
            this.Value = Value;
            this.Rows = Rows;
        }

        /// <remarks>
        ///     Automatic range tracking constructor.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        internal Db2ExecuteBodyForClause(Miberia.AnsiSql.AST.SqlKeyword For, Miberia.AnsiSql.AST.SqlExpr Value, Miberia.AnsiSql.AST.SqlKeyword Rows, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(For, Value, Rows) ? For : null, Value, Rows) {}

        /// <remarks>
        ///     Manual range tracking constructor.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        protected Db2ExecuteBodyForClause(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword For, Miberia.AnsiSql.AST.SqlExpr Value, Miberia.AnsiSql.AST.SqlKeyword Rows) : base(ref locationInfo, false) {
            { var x = InitToken; }
            this.For = For;
            this.Value = Value;
            this.Rows = Rows;
        }

        /// <remarks>
        ///     Error constructor
        /// </remarks>
        [ExcludeFromCodeCoverage]
        protected Db2ExecuteBodyForClause(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
            { var x = InitToken; }
        }

        /// <remarks>
        ///     Parse constructor
        /// </remarks>
        [ExcludeFromCodeCoverage]
        protected internal Db2ExecuteBodyForClause(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {
            { var x = InitToken; }
        }

        /// <remarks>
        ///     Parse error constructor
        /// </remarks>
        [ExcludeFromCodeCoverage]
        protected internal Db2ExecuteBodyForClause(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) {
            { var x = InitToken; }
        }

        /// <remarks>
        ///     Copy constructor.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        protected Db2ExecuteBodyForClause(Zenletia.Common.AST.PlainAtom node) : base(node) {
            { var x = InitToken; }
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.ExecuteBodyForClause;

        /// <summary>
        /// Index 0 is For, 1 is Value and 2 is Rows, in line with a SlotCount of 3; any other index
        /// falls out of the switch and throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
            switch (index) {
                case 0: return slot.Fill(For);
                case 1: return slot.Fill(Value);
                case 2: return slot.Fill(Rows);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<Db2ExecuteBodyForClause, Builder> {
            protected override Db2ExecuteBodyForClause CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
                return new Db2ExecuteBodyForClause(ref location);
            }

            protected override Db2ExecuteBodyForClause CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
                return new Db2ExecuteBodyForClause(text);
            }

            public override Builder CreateBuilder(Db2ExecuteBodyForClause node) {
                return new Builder(node);
            }
        }

        private static Zenletia.Common.AST.Factory<Db2ExecuteBodyForClause, Builder> factory;

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<Db2ExecuteBodyForClause, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Only the expression can be replaced; For and Rows always come from this node, and a null
        /// argument keeps the current Value. TrackCopy then ties the copy to this node using the
        /// optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2ExecuteBodyForClause Copy(Miberia.AnsiSql.AST.SqlExpr value = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            var copy = Db2Emit.Instance.CreateExecuteBodyForClause(For, value ?? Value, Rows);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            // All three children are passed through the context and the node is rebuilt by
            // Db2Emit; this node's readonly fields stay unchanged.
            return Db2Emit.Instance.CreateExecuteBodyForClause(ctx.Apply(For), ctx.Apply(Value), ctx.Apply(Rows));
        }

        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services => Db2LanguageServices.Instance;

        /// <summary>
        /// Runs once, before the first instance is created or any static member is used, and copies
        /// the language services' token into InitToken.
        /// </summary>
        static Db2ExecuteBodyForClause() {
            InitToken = Db2LanguageServices.InitToken;
        }

        /// <summary>
        ///     Serializer for Db2ExecuteBodyForClause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Db2ExecuteBodyForClause> {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order For, Value, Rows must match the three reads in CreateObject.
            /// </summary>
            protected override void WriteChildren(Db2ExecuteBodyForClause node, Zenletia.Common.Serialization.SerializerContext ctx) {
                ctx.Write(node.For);
                ctx.Write(node.Value);
                ctx.Write(node.Rows);
            }

            /// <summary>
            /// Goes through the unchecked constructor, so the values read are cast but not
            /// null-checked.
            /// </summary>
            protected override Db2ExecuteBodyForClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
                return new Db2ExecuteBodyForClause(
                    (Miberia.AnsiSql.AST.SqlKeyword) ctx.Read(),
                    (Miberia.AnsiSql.AST.SqlExpr) ctx.Read(),
                    (Miberia.AnsiSql.AST.SqlKeyword) ctx.Read(),
                     0);
            }
        }
        private static readonly Zenletia.Common.Nil InitToken;
        private const long uniqueKey = 639276723740371944L;

        /// <summary>
        ///     Builder class for Db2ExecuteBodyForClause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<Db2ExecuteBodyForClause> {
            /// <summary>
            /// Seeding from an origin copies only the expression into the member.
            /// </summary>
            public Builder(Db2ExecuteBodyForClause origin = null) : base(origin) {
                if (origin != null) {
                    value.Value = origin.Value;
                }
            }

            public override int TypeId => Db2Constants.ExecuteBodyForClause;

            /// <summary>
            /// Can hold a finished expression or, through SetValueBuilder, a nested builder for
            /// one.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> value;

            public Miberia.AnsiSql.AST.SqlExpr Value { get => value.Value; set {
                    // Unlike Db2EncodingOption.Builder, null is refused here even when an origin
                    // exists; SetValue also receives this builder.
                    this.value.SetValue(value ?? throw new System.ArgumentNullException("value", "Value value can't be null."), this);
                }
            }

            /// <summary>
            /// Hands the member to GetBuilder by reference, so the builder the factory creates can
            /// be stored in this field in place.
            /// </summary>
            public TBuilder GetValueBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                return GetBuilder(factory, ref value);
            }

            public void SetValueBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr {
                value.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy reaches the member through a ref-returning lambda, so reads and writes
            /// through it act on this builder's field rather than on a copy.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetValueSlot() {
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlExpr>(this, (builder) => ref builder.value);
            }

            /// <summary>
            /// With an origin, builds a Copy from the current expression and copy-tracker token,
            /// and a null from GetValue makes Copy keep the origin's Value. Without an origin,
            /// Db2Emit receives only the expression and the comments; For and Rows are not passed.
            /// </summary>
            protected override Db2ExecuteBodyForClause BuildImpl() {
                if (Origin != null) {
                    return Origin.Copy(value: value.GetValue(), trackerTokenSource: CopyTrackerToken);
                }

                // An ArgumentNullException raised by Db2Emit is turned into the builder's
                // missing-member exception.
                try {
                    return Db2Emit.Instance.ExecuteBodyForClause(
                        value: value.GetValue(),
                        comments: this.Comments);
                } catch (System.ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
