/*
 * Defines a syntax-tree node for an external table's ON clause, made of an ON keyword and a table
 * name, held in readonly fields. The public constructors validate both members and then chain to
 * protected ones that only assign the fields; the error-node constructors leave both fields null.
 * GetSlot exposes the two children in a fixed order for generic traversal. Copy, Replace and
 * Builder.BuildImpl create new instances through NzEmit instead of calling constructors directly.
 * The serializer writes and reads the children in that same order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Netezza.Sql.Ast {

    public class NzExternalTableOnClause : NzCompound, ISqlTableContentsSource, ISqlCompound {

        #region Constants
        public const string NodeName = "ExternalTableOnClause";

        /// <summary>
        /// Serializer.Key returns this value, which ties serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723820748077L;

        #endregion Constants

        #region Members

        public readonly SqlKeyword On;

        public readonly SqlName TableName;

        #endregion Members

        /// Inicializa una nueva instancia de <see cref="NzExternalTableOnClause"/>.
        #region Constructors

        [ExcludeFromCodeCoverage]
        internal NzExternalTableOnClause(SqlKeyword on, SqlName tableName)
            : this(MemberValidation(on, tableName) ? on : null, tableName, 0) {
        }

        /// <summary>
        /// Runs inside the constructor initializer, so a null member is rejected before the base
        /// constructor runs. It either throws or returns true, so the ternary in the caller always
        /// passes on through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword on, SqlName tableName) {
            // The first null member in declaration order is reported: when both are null, the
            // exception names On.
            string paramName =
                on == null ? "On" :
                tableName == null ? "TableName" :
                null;

            if (paramName != null)
                throw new ArgumentNullException(paramName, "NzExternalTableOnClause must not contain null members.");

            return true;
        }

        /// <summary>
        /// Does no validation; the unused int parameter only keeps this signature apart from the
        /// validating overload. Serializer.CreateObject calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected NzExternalTableOnClause(SqlKeyword on, SqlName tableName, int __filler)
            : base(0) {
            this.On = on;
            this.TableName = tableName;
        }

        /// <summary>
        /// Validating counterpart that also carries source location. The protected target puts the
        /// ref parameter first so the two signatures stay distinct.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal NzExternalTableOnClause(SqlKeyword on, SqlName tableName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(on, tableName) ? on : null, tableName) {
        }

        [ExcludeFromCodeCoverage]
        protected NzExternalTableOnClause(ref LocationInfo locationInfo, SqlKeyword on, SqlName tableName)
            : base(ref locationInfo) {
            this.On = on;
            this.TableName = tableName;
        }

        [ExcludeFromCodeCoverage]
        protected NzExternalTableOnClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal NzExternalTableOnClause(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Passes true as the base's isError flag and assigns no members, so On and TableName stay
        /// null on error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal NzExternalTableOnClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected NzExternalTableOnClause(PlainAtom node) : base(node) { }
        #endregion Constructors

        #region Compound

        [ExcludeFromCodeCoverage]
        protected override int AstType => NzConstants.ExternalTableOnClause;

        /// <summary>
        /// Slot indices must match SlotCount and the write order in WriteChildren. Index 0 is On
        /// and index 1 is TableName; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(On);
                case 1: return slot.Fill(TableName);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        #endregion // Compound

        #region Creation

        private static NodeFactory factory;

        /// <summary>
        /// The factory is created on first access and reused afterwards; it builds error nodes and
        /// builders for this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<NzExternalTableOnClause, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<NzExternalTableOnClause, Builder> {
            protected override NzExternalTableOnClause CreateErrorNode(ref LocationInfo location) => new NzExternalTableOnClause(ref location);
            protected override NzExternalTableOnClause CreateErrorNode(Sequence<PlainAtom> text) => new NzExternalTableOnClause(text);
            public override Builder CreateBuilder(NzExternalTableOnClause node) => new Builder(node);
        }

        #endregion Creation

        #region Copy

        /// <summary>
        /// Only the table name can be replaced; On is always reused. A null argument keeps the
        /// current TableName, so Copy() with no arguments rebuilds an equal node and records it
        /// through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public NzExternalTableOnClause Copy(SqlName tableName = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            NzExternalTableOnClause clone = NzEmit.Instance.CreateExternalTableOnClause(
                On,
                tableName ?? TableName
            );
            TrackCopy(clone, trackerTokenSource);
            return clone;
        }

        /// <summary>
        /// Each child passes through the replacer context in slot order, and the results form a new
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => NzEmit.Instance.CreateExternalTableOnClause(
                ctx.Apply(On),
                ctx.Apply(TableName)
        );

        #endregion Copy

        #region Serialization
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<NzExternalTableOnClause> {

            public override long Key => uniqueKey;

            /// <summary>
            /// CreateObject reads the children back in this exact order, so the two methods must
            /// change together.
            /// </summary>
            protected override void WriteChildren(NzExternalTableOnClause node, SerializerContext ctx) {
                ctx.Write(node.On);
                ctx.Write(node.TableName);
            }

            protected override NzExternalTableOnClause CreateObject(SerializerContext ctx) =>
                new NzExternalTableOnClause(
                ((SqlKeyword)ctx.Read()),
                ((SqlName)ctx.Read()),
                0
            );
        }
        #endregion Serialization

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<NzExternalTableOnClause> {

            /// <summary>
            /// Only TableName is copied from the origin. On has no builder member: it is reused
            /// from the origin in Copy, and on the fresh path NzEmit.ExternalTableOnClause receives
            /// only the table name and comments.
            /// </summary>
            public Builder(NzExternalTableOnClause origin = null)
                : base(origin) {
                if (origin != null) {
                    tableName.Value = origin.TableName;
                }
            }

            public override int TypeId => NzConstants.ExternalTableOnClause;

            private Member<SqlName> tableName;

            public SqlName TableName {
                get => tableName.Value;
                // Null is rejected here, so a table name that has been set can't be cleared
                // through this property.
                set => tableName.SetValue(value ?? throw new ArgumentNullException("value", "TableName value can't be null."), this);
            }

            /// <summary>
            /// Returns a nested builder bound to the tableName member, so edits to the name go
            /// through that builder.
            /// </summary>
            public new TBuilder GetTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                GetBuilder(factory, ref tableName);

            public void SetTableNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName =>
                tableName.SetBuilder(builder, this);

            public new MemberProxy<SqlName> GetTableNameSlot() => CreateMemberProxy(this, (builder) => ref builder.tableName);

            /// <summary>
            /// With an origin, the node is built through Copy and this builder's Comments are not
            /// passed on. Without one, a missing table name surfaces as an ArgumentNullException,
            /// which is converted into the builder's missing-member error.
            /// </summary>
            protected override NzExternalTableOnClause BuildImpl() {
                if (Origin != null) {
                    return Origin.Copy(
                        tableName.GetValue(),
                        CopyTrackerToken);
                }
                else {
                    try {
                        return NzEmit.Instance.ExternalTableOnClause(
                            tableName.GetValue(),
                            this.Comments);
                    }
                    catch (ArgumentNullException ex) {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
        #endregion Builder
    }
}
