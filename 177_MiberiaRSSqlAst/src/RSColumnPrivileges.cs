using System;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

/// <summary>
/// 
///// EBNF Source:
/////
//// <column privileges> ::= { ALL [ PRIVILEGES ] | SELECT } 
////                          ( <column_name_list> )
/// 
/// </summary>
namespace Miberia.RS.Sql.Ast {
#if !UseVisitor
    using IVisitor = Object;
#endif
    
    public class RSColumnPrivileges : RSCompound, global::Miberia.AnsiSql.AST.ISqlObjectPrivileges {
        public readonly Choice<SqlAllPrivileges, SqlKeyword> AllOrSelect;
        public readonly SqlColumnNameList ColumnList;

        #region Member Validation

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static Boolean MemberValidation(Choice<SqlAllPrivileges, SqlKeyword> allOrSelect, SqlColumnNameList columnList) {
            String paramName = null;
            if (allOrSelect.Value == null) paramName = "AllOrSelect"; else if (columnList == null) paramName = "ColumnList";
            if (paramName != null) throw new ArgumentNullException(paramName, "RSColumnPrivileges must not contain null members.");
            return true;
        }

        #endregion

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal RSColumnPrivileges(Choice<SqlAllPrivileges, SqlKeyword> allOrSelect, SqlColumnNameList columnList) : this(allOrSelect, columnList, 0) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal RSColumnPrivileges(Choice<SqlAllPrivileges, SqlKeyword> allOrSelect, SqlColumnNameList columnList, ref LocationInfo locationInfo) : this(ref locationInfo, allOrSelect, columnList) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSColumnPrivileges(Choice<SqlAllPrivileges, SqlKeyword> allOrSelect, SqlColumnNameList columnList, int __filler) : base(0) {
            this.AllOrSelect = allOrSelect;
            this.ColumnList = columnList;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSColumnPrivileges(ref LocationInfo locationInfo, Choice<SqlAllPrivileges, SqlKeyword> allOrSelect, SqlColumnNameList columnList) : base(ref locationInfo, false) {
            this.AllOrSelect = allOrSelect;
            this.ColumnList = columnList;
        }

        ///<remarks>Exposed for use by the Acceptor</remarks>	
        ///<devdoc>
        ///  This is a special internal constructor use to created error nodes.
        ///</devdoc>  
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSColumnPrivileges(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo, isError) { }

        ///<remarks>Exposed for use by the Acceptor</remarks>	
        ///<devdoc>
        ///  This is a special protected/internal constructor for use
        ///  by the parser only.
        ///</devdoc>        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal RSColumnPrivileges(Sequence<PlainAtom> text) : base(text) { }

        ///<summary> For Generated use Only</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal RSColumnPrivileges(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSColumnPrivileges(PlainAtom node) : base(node) { }

        #region Members

        public const string NodeName = "ColumnPrivileges";

        private static NodeFactory factory = null;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSColumnPrivileges> {
            private Choice<SqlAllPrivileges, SqlKeyword> allOrSelect;
            private ChoiceBuilder<SqlAllPrivileges, SqlKeyword> allOrSelectBuilder;
            private Member<SqlColumnNameList> columnList;

            public Builder(global::Miberia.RS.Sql.Ast.RSColumnPrivileges origin = null)
                : base(origin) {
                if (origin != null) {
                    this.allOrSelect = origin.AllOrSelect;
                    this.columnList.Value = origin.ColumnList;
                }
            }

            public override int TypeId => RSConstants.ColumnPrivileges;

            public ChoiceBuilder<SqlAllPrivileges, SqlKeyword> AllOrSelectBuilder {
                get {
                    return allOrSelectBuilder ?? (allOrSelectBuilder = CreateChoiceBuilder(allOrSelect));
                }
            }

            public Choice<SqlAllPrivileges, SqlKeyword> AllOrSelect {
                get {
                    return allOrSelect;
                }
                set {
                    if (this.Origin == null && value.Value == null)
                        throw new ArgumentNullException("value", "AllOrSelect value can't be null.");
                    this.allOrSelect = value;
                    this.SetModified();
                    allOrSelectBuilder = null;
                }
            }

            public SqlColumnNameList ColumnList {
                get {
                    return this.columnList.Value;
                }
                set {
                    this.columnList.SetValue(value ?? throw new ArgumentNullException("value", "ColumnList value can't be null."), this);
                }
            }

            public TBuilder GetColumnListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlColumnNameList where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder<SqlColumnNameList, TNode, TBuilder>(factory, ref columnList);
            }

            public global::Miberia.AnsiSql.AST.SqlColumnNameList.Builder GetColumnListBuilder() {
                return GetColumnListBuilder(global::Miberia.AnsiSql.AST.SqlColumnNameList.Factory);
            }

            public void SetColumnListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlColumnNameList {
                this.columnList.SetBuilder(builder, this);
            }

            public MemberProxy<SqlColumnNameList> GetColumnListSlot() {
                return BaseBuilder.CreateMemberProxy(this, static builder => ref builder.columnList);
            }

            protected override global::Miberia.RS.Sql.Ast.RSColumnPrivileges BuildImpl() {
                if (this.Origin != null) {
                    global::Miberia.RS.Sql.Ast.RSColumnPrivileges origin = Origin;
                    var allOrSelectValue = (allOrSelectBuilder != null) ? (allOrSelect = allOrSelectBuilder.Build()) : allOrSelect;
                    return origin.Copy(allOrSelectValue, columnList.Builder?.Build() ?? columnList.Value, CopyTrackerToken);
                }
                try {
                    return RSEmit.Instance.ColumnPrivileges((allOrSelectBuilder != null) ? (allOrSelect = allOrSelectBuilder.Build()) : allOrSelect, columnList.Builder?.Build() ?? columnList.Value);
                } catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => RSConstants.ColumnPrivileges;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot) {
            unchecked {
                if (index == 0) return this.AllOrSelect.Fill(ref slot);
                if (index == 1) return slot.Fill(ColumnList);
                throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Int32 SlotCount { get { unchecked { return 2; } } }

        #endregion

        #region Factory
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<RSColumnPrivileges, Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSColumnPrivileges, Builder> {
            protected override RSColumnPrivileges CreateErrorNode(ref LocationInfo location) {
                return new RSColumnPrivileges(ref location);
            }

            protected override RSColumnPrivileges CreateErrorNode(Sequence<PlainAtom> text) {
                return new RSColumnPrivileges(text);
            }

            public override Builder CreateBuilder(RSColumnPrivileges node) {
                return new Builder(node);
            }
        }
        #endregion

#if !Composites
        ///<summary>Serializes an instance of RSColumnPrivileges</summary>
        ///<remarks>Meant to be called by generated code.</remarks>
        #region Serializer
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSColumnPrivileges> {
            public override long Key => uniqueKey;

            protected override void WriteChildren(RSColumnPrivileges node, SerializerContext ctx) {
                node.AllOrSelect.Serialize(ctx);
                ctx.Write<SqlColumnNameList>(node.ColumnList);
            }

            protected override RSColumnPrivileges CreateObject(SerializerContext ctx) {
                return new RSColumnPrivileges(Choice<SqlAllPrivileges, SqlKeyword>.Read(ctx), (SqlColumnNameList)ctx.Read(), 0);
            }
        }

        const long uniqueKey = 639276723832881622;
        #endregion
#endif
        #region Copy
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public RSColumnPrivileges Copy(Choice<SqlAllPrivileges, SqlKeyword> allOrSelect = default, SqlColumnNameList columnList = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            RSColumnPrivileges outNode = RSEmit.Instance.CreateColumnPrivileges(allOrSelect.Kind == 0 ? AllOrSelect : allOrSelect, columnList ?? this.ColumnList); TrackCopy(outNode, trackerTokenSource);
            return outNode;
        }
        #endregion

        #region Replace
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return RSEmit.Instance.CreateColumnPrivileges(ctx.Apply<global::Miberia.AnsiSql.AST.SqlAllPrivileges, global::Miberia.AnsiSql.AST.SqlKeyword>(AllOrSelect), ctx.Apply<global::Miberia.AnsiSql.AST.SqlColumnNameList>(ColumnList));
        }
        #endregion
    }
}
