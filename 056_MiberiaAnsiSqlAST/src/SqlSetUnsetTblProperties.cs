/*
 * A syntax node usable both as an alter-table action and as an alter-view option, holding two
 * required children: a set-or-unset keyword node and a table-properties node. The internal
 * constructors check that neither child is null before storing them, while the serializer path
 * stores what it reads directly. Copy, Replace and the nested Builder produce new nodes through
 * SqlEmit.Instance. GetSlot and Serializer expose the children in the fixed order SetUnset, then
 * TblProperties.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
namespace Miberia.AnsiSql.AST {
    public class SqlSetUnsetTblProperties : SqlAlterTableAction, ISqlAlterViewOption {
        public readonly SqlSetUnsetKeyword SetUnset;
        public readonly SqlTableProperties TblProperties;

        public const string NodeName = "SetUnsetTblProperties";

        [ExcludeFromCodeCoverage]
        internal SqlSetUnsetTblProperties( SqlSetUnsetKeyword setUnset, SqlTableProperties tblProperties) : this( MemberValidation(setUnset, tblProperties) ? setUnset : null, tblProperties, 0) {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlSetUnsetKeyword setUnset, SqlTableProperties tblProperties) {
            // SetUnset is checked first, so when both children are null the exception names
            // SetUnset.
            string argName = setUnset == null ? "SetUnset" :  tblProperties == null ? "TblProperties" : null;
            if (argName != null) {
                throw new ArgumentNullException(argName, "SqlSetUnsetTblProperties must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SqlSetUnsetTblProperties( SqlSetUnsetKeyword setUnset, SqlTableProperties tblProperties, int __filler) : base(0) {
            SetUnset = setUnset;
            TblProperties = tblProperties;

        }

        [ExcludeFromCodeCoverage]
        internal SqlSetUnsetTblProperties( SqlSetUnsetKeyword setUnset, SqlTableProperties tblProperties, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(setUnset, tblProperties) ? setUnset : null, tblProperties) {
        }

        [ExcludeFromCodeCoverage]
        protected SqlSetUnsetTblProperties(ref LocationInfo locationInfo,  SqlSetUnsetKeyword setUnset, SqlTableProperties tblProperties) : base(ref locationInfo, false) {
            SetUnset = setUnset;
            TblProperties = tblProperties;
        }

        [ExcludeFromCodeCoverage]
        protected SqlSetUnsetTblProperties(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlSetUnsetTblProperties(Sequence<PlainAtom> text) : base(text) {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlSetUnsetTblProperties(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }

        [ExcludeFromCodeCoverage]
        protected SqlSetUnsetTblProperties(PlainAtom node) : base(node) {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.SetUnsetTblProperties; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Index 0 is SetUnset and index 1 is TblProperties. SlotCount must stay 2, and any
            // other index throws ArgumentException.
            if (index == 0) return slot.Fill(SetUnset);
            if (index == 1) return slot.Fill(TblProperties);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Created on first access to Factory and then cached in this static field.
        /// </summary>
        private static Factory687 factory = null;
        [ExcludeFromCodeCoverage]
        public static Factory<SqlSetUnsetTblProperties, Builder> Factory {
          get { return factory ?? (factory = new Factory687()); }
        }

        [ExcludeFromCodeCoverage]
        public SqlSetUnsetTblProperties Copy(SqlSetUnsetKeyword setUnset = null, SqlTableProperties tblProperties = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            SqlSetUnsetTblProperties result = SqlEmit.Instance.CreateSetUnsetTblProperties(setUnset == null ? this.SetUnset : setUnset, tblProperties ?? this.TblProperties);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return SqlEmit.Instance.CreateSetUnsetTblProperties(ctx.Apply(this.SetUnset), ctx.Apply(this.TblProperties));
        }

        [ExcludeFromCodeCoverage]
        private class Factory687 : Factory<SqlSetUnsetTblProperties, Builder> {
            protected override SqlSetUnsetTblProperties CreateErrorNode(ref LocationInfo location) { return new SqlSetUnsetTblProperties(ref location); }
            protected override SqlSetUnsetTblProperties CreateErrorNode(Sequence<PlainAtom> text) { return new SqlSetUnsetTblProperties(text); }
            public override Builder CreateBuilder(SqlSetUnsetTblProperties node) { return new Builder(node); }
            public Factory687() : base() { }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlSetUnsetTblProperties> {
            public override long Key { get { return uniqueKey; } }
            private const long uniqueKey = 638526815410662150L;
            /// <summary>
            /// Writing SetUnset before TblProperties matches the two casts in CreateObject.
            /// Changing either order alone would make a cast fail on read.
            /// </summary>
            protected override void WriteChildren(SqlSetUnsetTblProperties node, SerializerContext ctx) {
                ctx.Write<SqlSetUnsetKeyword>(node.SetUnset);
                ctx.Write<SqlTableProperties>(node.TblProperties);
            }
            protected override SqlSetUnsetTblProperties CreateObject(SerializerContext ctx) {
                return new SqlSetUnsetTblProperties((SqlSetUnsetKeyword)ctx.Read(), (SqlTableProperties)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlSetUnsetTblProperties> {
            /// <summary>
            /// The keyword is held as a plain field with no nested-builder option, unlike
            /// tblProperties, which may hold either a node or a builder.
            /// </summary>
            private SqlSetUnsetKeyword setUnset;
            private BaseBuilder.Member<SqlTableProperties> tblProperties;

            public Builder(SqlSetUnsetTblProperties origin = null) : base(origin) {
              if (origin != null) {
                  this.setUnset = origin.SetUnset;
                  this.tblProperties.Value = origin.TblProperties;
              }
            }

            public override int TypeId {
                get { return SqlConstants.SetUnsetTblProperties; }
            }

            public SqlSetUnsetKeyword SetUnset {
              get { return this.setUnset; }
              // Null is refused only when the builder has no origin. With an origin, a null
              // setUnset reaches Origin.Copy, which then keeps the origin's keyword. SetModified
              // marks the builder as changed.
              set {
                if( Origin == null && value == null)
                    throw new ArgumentNullException("value", "SetUnset value can't be null.");
                this.setUnset = value;
                this.SetModified();
              }
            }

            public SqlTableProperties TblProperties {
                get { return this.tblProperties.Value; }
                set {
                    // Null is refused in every case, whether or not there is an origin.
                    this.tblProperties.SetValue(value ?? throw new ArgumentNullException("value",  "TblProperties value can't be null."), this);
                }
            }

            public TBuilder GetTblPropertiesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlTableProperties where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref tblProperties);
}

            public SqlTableProperties.Builder GetTblPropertiesBuilder() {
                // A shortcut that passes SqlTableProperties.Factory to get or create the nested
                // SqlTableProperties.Builder.
                return this.GetTblPropertiesBuilder<SqlTableProperties, SqlTableProperties.Builder>(SqlTableProperties.Factory);
}

            public void SetTblPropertiesBuilder<TNode>(IAstBuilder<TNode> builder)  where TNode : SqlTableProperties {
                this.tblProperties.SetBuilder(builder, this);
            }

            public MemberProxy<SqlTableProperties> GetTblPropertiesSlot() {
                return CreateMemberProxy(this, x => ref x.tblProperties);
            }

            protected override SqlSetUnsetTblProperties BuildImpl() {
              // With an origin, null members fall back to the origin's children inside Copy.
              // Otherwise SqlEmit builds from scratch, and its ArgumentNullException, for example
              // when SetUnset was never set, is rethrown as the builder's missing-member
              // exception.
              if (this.Origin != null) {
                return Origin.Copy(this.setUnset, this.tblProperties.Builder != null ? this.tblProperties.Builder.Build() : this.tblProperties.Value, CopyTrackerToken);
              } else {
                 try {
                    return SqlEmit.Instance.SetUnsetTblProperties(this.setUnset, this.tblProperties.Builder != null ? this.tblProperties.Builder.Build() : this.tblProperties.Value);
                } catch(ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
              }
            }
        }

    }

}
