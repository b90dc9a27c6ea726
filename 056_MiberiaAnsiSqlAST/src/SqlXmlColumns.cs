/*
 * Represents one XML table function's COLUMNS part in the SQL syntax tree: a keyword token
 * followed by a comma-separated list of column elements. New nodes come from SqlEmit, called by
 * Copy, Replace and the nested Builder. The Serializer writes the two children and rebuilds the
 * node through the constructor that skips null checks. GetSlot and SlotCount expose the children
 * by position for generic tree walking. Error nodes made by the NodeFactory carry only a location
 * or raw text and leave both fields null.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.AST
{
    public class SqlXmlColumns : SqlXmlTableFunctionOptions, ISqlPostArgument
    {
        /// <summary>
        /// The token that opens the clause; it is non-null on every node built through the
        /// validating constructors.
        /// </summary>
        public readonly SqlKeyword Columns;
        /// <summary>
        /// Column elements separated by comma tokens; MemberValidation rejects a null list but
        /// accepts any contents.
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<SqlXmlColumnElement,SqlComma> ColumnList;
        public const string NodeName = "XmlColumns";
        private static SqlXmlColumns.NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key to tag this node type in serialized data, so existing output
        /// depends on the value staying the same.
        /// </summary>
        private const long uniqueKey = 639276723485870715L;
        [ExcludeFromCodeCoverage]
        internal SqlXmlColumns( SqlKeyword columns,  Zenletia.Common.AST.Sequence<SqlXmlColumnElement,SqlComma> columnList) : this((MemberValidation(columns,columnList)?columns:null),columnList,0) {}
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation( SqlKeyword columns, Zenletia.Common.AST.Sequence<SqlXmlColumnElement,SqlComma> columnList) {
            {
                // The first null member is reported: with both null the exception names "Columns",
                // since it is tested before "ColumnList".
                var message_ = columns == null? "Columns" : columnList == null? "ColumnList" : null;
                if (message_ != null) throw new System.ArgumentNullException(message_, "SqlXmlColumns must not contain null members.");
            } 
            return true;
        }
        
        [ExcludeFromCodeCoverage]
        protected SqlXmlColumns( SqlKeyword columns,  Zenletia.Common.AST.Sequence<SqlXmlColumnElement,SqlComma> columnList, int __filler) : base(0){
            this.Columns = columns;
            this.ColumnList = columnList;
        }
        
        /// <summary>
        /// Runs the same null checks as the first internal constructor and also records the source
        /// location, through the non-error location constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlXmlColumns( SqlKeyword columns,  Zenletia.Common.AST.Sequence<SqlXmlColumnElement,SqlComma> columnList, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(columns,columnList)?columns:null), columnList) {}
        
        [ExcludeFromCodeCoverage]
        protected SqlXmlColumns( ref Zenletia.Common.AST.LocationInfo locationInfo,  SqlKeyword columns,  Zenletia.Common.AST.Sequence<SqlXmlColumnElement,SqlComma> columnList) : base(ref locationInfo, false){
            this.Columns = columns;
            this.ColumnList = columnList;
        }
        
        [ExcludeFromCodeCoverage]
        protected SqlXmlColumns( ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError){}
        
        [ExcludeFromCodeCoverage]
        protected internal SqlXmlColumns( Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text){}
        
        [ExcludeFromCodeCoverage]
        protected internal SqlXmlColumns( ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true){}
        
        [ExcludeFromCodeCoverage]
        protected SqlXmlColumns(Zenletia.Common.AST.PlainAtom node) : base(node){}
        
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return  SqlConstants.XmlColumns;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
            switch(index){
                case 0:
                    return slot.Fill(this.Columns);
                case 1:
                    return this.ColumnList.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 2;
            }
        }
        
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlXmlColumns, SqlXmlColumns.Builder> Factory {
            get {
                // The factory is created on first access and cached in the static field for later
                // calls.
                return factory != null? factory : (factory = new SqlXmlColumns.NodeFactory());
            }
        }
        
        [ExcludeFromCodeCoverage]
        public SqlXmlColumns Copy(Zenletia.Common.AST.Sequence<SqlXmlColumnElement,SqlComma> columnList = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var copy_ = SqlEmit.Instance.CreateXmlColumns(this.Columns, columnList ?? this.ColumnList);
            TrackCopy(copy_, trackerTokenSource);
            return copy_;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx) {
            // Each child goes through ctx.Apply, and SqlEmit builds a new node from the results;
            // the readonly fields of this node are never changed.
            return SqlEmit.Instance.CreateXmlColumns(ctx.Apply<SqlKeyword>(this.Columns),ctx.Apply<SqlXmlColumnElement,SqlComma>(this.ColumnList));
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SqlXmlColumns, SqlXmlColumns.Builder> {
            protected override SqlXmlColumns CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
                return new SqlXmlColumns(ref location);
            }
            
            protected override SqlXmlColumns CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
                return new SqlXmlColumns(text);
            }
            
            public override SqlXmlColumns.Builder CreateBuilder(SqlXmlColumns node) {
                return new SqlXmlColumns.Builder(node);
            }
        }
        
        /// <summary>
        /// The Export attribute lets a MEF container discover this serializer as an
        /// ISerializerDelegate.
        /// </summary>
        [Export(typeof (ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : Compound.CompoundSerializer<SqlXmlColumns> {
            public override long Key {
                get {
                    return  SqlXmlColumns.uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes the keyword and then the list; CreateObject reads them back in the same
            /// order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(SqlXmlColumns node, SerializerContext ctx) {
                ctx.Write(node.Columns);
                node.ColumnList.Serialize(ctx);
            }
            
            protected override SqlXmlColumns CreateObject(SerializerContext ctx) {
                return new SqlXmlColumns((SqlKeyword)ctx.Read(),Zenletia.Common.AST.Sequence<SqlXmlColumnElement,SqlComma>.Read(ctx), 0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlXmlColumns> {
            private Zenletia.Common.AST.Sequence<SqlXmlColumnElement,SqlComma> columnList;
            private Zenletia.Common.AST.SequenceBuilder<SqlXmlColumnElement,SqlComma> columnListBuilder;
            /// <summary>
            /// Only the list is taken from the origin; the keyword stays on the origin and Copy
            /// reuses it in BuildImpl.
            /// </summary>
            public Builder(SqlXmlColumns origin = null) : base(origin){
                if(origin != null){
                    this.columnList = origin.ColumnList;
                }
            }
            
            public override int TypeId {
                get {
                    return SqlConstants.XmlColumns;
                }
            }
            
            public Zenletia.Common.AST.SequenceBuilder<SqlXmlColumnElement,SqlComma> ColumnListBuilder {
                get {
                    // Created on first access from whatever list is current then; later edits go
                    // through this builder until ColumnList is assigned again.
                    return this.columnListBuilder != null? this.columnListBuilder : ( this.columnListBuilder = CreateSequenceBuilder(this.columnList));
                }
            }
            
            public Zenletia.Common.AST.Sequence<SqlXmlColumnElement,SqlComma> ColumnList {
                get {
                    return this.columnList;
                }
                // Assigning a list drops any pending sequence builder. Edits made through
                // ColumnListBuilder before this point are discarded, and BuildImpl uses the new
                // list.
                set {
                    this.columnList = value;
                    SetModified();
                    this.columnListBuilder = null;
                }
            }
            
            protected override SqlXmlColumns BuildImpl() {
                // With an origin the result is a copy that keeps the origin's keyword. Without
                // one, SqlEmit.XmlColumns builds a node from the list and the builder's comments.
                if(this.Origin != null) {
                    return  Origin.Copy(this.columnListBuilder == null? columnList : columnListBuilder.Build(),CopyTrackerToken);
                }
                try {
                    return SqlEmit.Instance.XmlColumns(this.columnListBuilder == null? columnList : columnListBuilder.Build(), this.Comments);
                }
                catch (System.ArgumentNullException exception_) {
                    // An ArgumentNullException from SqlEmit is turned into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(exception_);
                }
            }
        }
    }
}
