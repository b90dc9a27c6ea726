/*
 * Represents a PostgreSQL slice clause as an immutable AST node holding a keyword and a literal
 * number, together with the parts the shared AST framework expects: validating and error-node
 * constructors, a lazily created factory, slot access, serialization, copy, replace and a builder.
 * Callers normally go through the internal constructors, which check both members for null before
 * storing them. The serializer instead calls the protected filler constructor, which skips that
 * check. Copy, Replace and the builder never change an existing node; each produces a new one
 * through PgEmit.Instance. Of the two members, the builder can change only Number.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Miberia.AnsiSql;

namespace Miberia.Pg.Sql.Ast {
    public class PgSliceClause : SqlCompound, ISqlRoutineCharacteristic, ISqlDdlOption, ISqlOrderSensitiveOption {
        public readonly PgKeyword Slice;
        
        public readonly SqlLiteralExpr Number;

        public const string NodeName = "SliceClause";

        /// <summary>
        /// Every constructor reads this field. That guarantees this type's static initializer, and
        /// with it the read of PgLanguageServices.InitToken, has run before any node exists.
        /// </summary>
        private static readonly Nil InitToken = PgLanguageServices.InitToken;

        #region Constructors

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgKeyword slice, SqlLiteralExpr number) {
            string memberName = slice == null ? "Slice" : number == null ? "Number" : null;
            if (memberName != null) {
                throw new ArgumentNullException(memberName, "PgSliceClause must not contain null members.");
            }
            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PgSliceClause(PgKeyword slice, SqlLiteralExpr number) : this(MemberValidation(slice, number) ? slice : null, number, 0) {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgSliceClause(PgKeyword slice, SqlLiteralExpr number, int __filler): base(0) {
            _ = InitToken;
            Slice = slice;
            Number = number;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PgSliceClause(PgKeyword slice, SqlLiteralExpr number, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(slice, number) ? slice : null, number) {
        }
 
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgSliceClause(ref LocationInfo locationInfo, PgKeyword slice, SqlLiteralExpr number) : base(ref locationInfo, false) {
            _ = InitToken;
            Slice = slice;
            Number = number;
        }
 
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgSliceClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
            _ = InitToken;
        }
 
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgSliceClause(Sequence<PlainAtom> text) : base(text) {
            _ = InitToken;
        }
 
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgSliceClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
            _ = InitToken;
        }
 
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgSliceClause(PlainAtom node) : base(node) {
            _ = InitToken;
        }
        #endregion

        #region Factory

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<PgSliceClause, Builder> Factory => factory ?? (factory = new NodeFactory());
        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgSliceClause, Builder> {
            protected override PgSliceClause CreateErrorNode(ref LocationInfo location) { return new PgSliceClause(ref location); }

            protected override PgSliceClause CreateErrorNode(Sequence<PlainAtom> text) { return new PgSliceClause(text); }

            public override Builder CreateBuilder(PgSliceClause node) { return new Builder(node); }
        }
        #endregion

        #region AstNode Properties

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.SliceClause;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(Slice);
                case 1: return slot.Fill(Number);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;
        #endregion

        #region Serializer

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgSliceClause> {
            public override long Key => uniqueKey;
            private const long uniqueKey = 639276723731855364;

            /// <summary>
            /// Writes Slice and then Number. CreateObject reads them back in that same order, so
            /// the two methods must change together.
            /// </summary>
            protected override void WriteChildren(PgSliceClause node, SerializerContext ctx) {
                ctx.Write(node.Slice);
                ctx.Write(node.Number);
            }

            protected override PgSliceClause CreateObject(SerializerContext ctx) {
                // The casts expect the stream to hold a PgKeyword followed by a SqlLiteralExpr.
                // The filler constructor applies no null validation.
                return new PgSliceClause((PgKeyword)ctx.Read(), (SqlLiteralExpr)ctx.Read(), 0);
            }
        }
        #endregion

        #region AST Copy/Replace / CreateNextNode

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PgSliceClause Copy(SqlLiteralExpr number = default, ICopyTrackerTokenSource trackerTokenSource = null) {
            var result = PgEmit.Instance.CreateSliceClause(
                this.Slice,
                number ?? this.Number
                );
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return PgEmit.Instance.CreateSliceClause(
                ctx.Apply(this.Slice),
                ctx.Apply(this.Number)
            );
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services => PgLanguageServices.Instance;

        #region Builder

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgSliceClause> {
            /// <summary>
            /// Only Number is tracked here, and the builder has no member for Slice.
            /// </summary>
            private BaseBuilder.Member<SqlLiteralExpr> number;

            public Builder(PgSliceClause origin = default) : base(origin) {
                if (origin != null) {
                    // Seeds the member from the origin, so an unedited builder reproduces the
                    // origin's Number.
                    number.Value = origin.Number;
                }
            }
            public override int TypeId => PgConstants.SliceClause;

            public SqlLiteralExpr Number {
                get => number.Value;
                set => number.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Number value can't be null."), this);
            }

            public TBuilder GetNumberBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlLiteralExpr where TBuilder: BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref number);

            public void SetNumberBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlLiteralExpr => number.SetBuilder(builder, this);

            public MemberProxy<SqlLiteralExpr> GetNumberSlot() => CreateMemberProxy(this, static builder => ref builder.number);
            protected override PgSliceClause BuildImpl() {
                // With an origin, the node is built through Copy, which keeps the origin's Slice
                // and receives CopyTrackerToken as its tracker source.
                if (Origin != null) {
                    return Origin.Copy(number.GetValue(), CopyTrackerToken);
                }

                try {
                    // Without an origin, only the number and the collected Comments are passed,
                    // and SliceClause takes no keyword argument. An ArgumentNullException thrown
                    // here is turned into the builder's missing-member exception.
                    return PgEmit.Instance.SliceClause(number.GetValue(), Comments);
                }
                catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
