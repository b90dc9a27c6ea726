/*
 * Defines the syntax node for a COLUMNS keyword followed by a parenthesized name list, kept as
 * four read-only children: keyword, left parenthesis, list and right parenthesis. Nodes are never
 * changed in place: Copy, Replace and the nested Builder all create new nodes through TdEmit, and
 * the Builder exposes only the name list. GetSlot, the Serializer and MemberValidation all walk
 * the children in the same order, so adding or moving a child means changing each of them
 * together. The nested NodeFactory gives the shared AST code a way to make error nodes and
 * builders for this type.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// ColumnsPrimaryTimeIndex
    /// AST node of type: AST_IX_DEF
    /// </summary>
    public class TdColumnsPrimaryTimeIndex : TdCompound, ITdOptionPrimaryTimeIndex
    {
        public readonly SqlKeyword Columns;
        public readonly SqlPunctuator Lpar;
        public readonly SqlNameList ColumnsList;
        public readonly SqlPunctuator Rpar;
    

        public const string NodeName = "ColumnsPrimaryTimeIndex";

        /// <summary>
        /// The Serializer returns this as its Key, tying serialized data to this node type; the
        /// other node type in these files uses a different value.
        /// </summary>
        private const long uniqueKey = 639276723624072248L;
    
        /// <summary>
        /// ColumnsPrimaryTimeIndex constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdColumnsPrimaryTimeIndex(SqlKeyword columns, SqlPunctuator lpar, SqlNameList columnsList, SqlPunctuator rpar) : this(MemberValidation(columns, lpar, columnsList, rpar) ? columns : null, lpar, columnsList, rpar, 0)
        {
        }
    
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword columns, SqlPunctuator lpar, SqlNameList columnsList, SqlPunctuator rpar)
        {
            // Members are checked in child order and only the first null is named, so with both
            // lpar and rpar null the exception names Lpar.
            string missingMember = columns == null ? "Columns" : lpar == null ? "Lpar" : columnsList == null ? "ColumnsList" : rpar == null ? "Rpar" : null;
            if(missingMember!=null)
            {
                throw new ArgumentNullException(missingMember, "TdColumnsPrimaryTimeIndex must not contain null members.");
            }
            return true;
        }
    
        /// <summary>
        /// Assigns the children without validation; the Serializer's CreateObject rebuilds nodes
        /// through this constructor. The int parameter only gives it a distinct signature.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdColumnsPrimaryTimeIndex(SqlKeyword columns, SqlPunctuator lpar, SqlNameList columnsList, SqlPunctuator rpar, int __filler) : base(0)
        {
            this.Columns = columns;
            this.Lpar = lpar;
            this.ColumnsList = columnsList;
            this.Rpar = rpar;      
        }
    
        /// <summary>
        /// ColumnsPrimaryTimeIndex constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdColumnsPrimaryTimeIndex(SqlKeyword columns, SqlPunctuator lpar, SqlNameList columnsList, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(columns, lpar, columnsList, rpar) ? columns : null, lpar, columnsList, rpar)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected TdColumnsPrimaryTimeIndex(ref LocationInfo locationInfo, SqlKeyword columns, SqlPunctuator lpar, SqlNameList columnsList, SqlPunctuator rpar) : base(ref locationInfo, isError: false)
        {
            this.Columns = columns;
            this.Lpar = lpar;
            this.ColumnsList = columnsList;
            this.Rpar = rpar;      
        }
    
        /// <summary>
        /// The remaining constructors build error or raw nodes through the base type and leave all
        /// four child fields null; NodeFactory's CreateErrorNode overloads use the Sequence and
        /// location-only forms.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdColumnsPrimaryTimeIndex(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected internal TdColumnsPrimaryTimeIndex(Sequence<PlainAtom> text) : base(text)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected internal TdColumnsPrimaryTimeIndex(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected TdColumnsPrimaryTimeIndex(PlainAtom node) : base(node)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get
            {
                return TdConstants.ColumnsPrimaryTimeIndex;   
            }
        }
    
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes follow source order, 0 through 3, which is why SlotCount is 4; any
            // other index throws ArgumentException.
            switch(index)
            {
                case 0 : return slot.Fill(this.Columns);
                case 1 : return slot.Fill(this.Lpar);
                case 2 : return slot.Fill(this.ColumnsList);
                case 3 : return slot.Fill(this.Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
    
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;
    
        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        static Factory<TdColumnsPrimaryTimeIndex,Builder> factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdColumnsPrimaryTimeIndex,Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public TdColumnsPrimaryTimeIndex Copy(
            SqlNameList columnsList = null, 
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var ret = TdEmit.Instance.CreateColumnsPrimaryTimeIndex(this.Columns, this.Lpar, columnsList ?? this.ColumnsList, this.Rpar);
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }
    
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer context first, and a new node is emitted
            // from the four results.
            return TdEmit.Instance.CreateColumnsPrimaryTimeIndex(ctx.Apply(this.Columns), ctx.Apply(this.Lpar), ctx.Apply(this.ColumnsList), ctx.Apply(this.Rpar));
    
        }
        [ExcludeFromCodeCoverage]
        class NodeFactory : Zenletia.Common.AST.Factory<TdColumnsPrimaryTimeIndex, Builder>
        {
            protected override TdColumnsPrimaryTimeIndex CreateErrorNode(ref LocationInfo location)
            {
                return new TdColumnsPrimaryTimeIndex(ref location);
            }
            protected override TdColumnsPrimaryTimeIndex CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdColumnsPrimaryTimeIndex(text);
            }
            public override Builder CreateBuilder(TdColumnsPrimaryTimeIndex node)
            {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdColumnsPrimaryTimeIndex>
        {
            public override long Key => uniqueKey;
    
            protected override void WriteChildren(TdColumnsPrimaryTimeIndex node, SerializerContext ctx)
            {
                // Children are written in slot order; CreateObject reads them back in that same
                // order and casts each one, so the two methods must change together.
                ctx.Write(node.Columns);
                ctx.Write(node.Lpar);
                ctx.Write(node.ColumnsList);
                ctx.Write(node.Rpar);
            }
    
            protected override TdColumnsPrimaryTimeIndex CreateObject(SerializerContext ctx)
            {
                return new TdColumnsPrimaryTimeIndex((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlNameList)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<TdColumnsPrimaryTimeIndex>
        {
            /// <summary>
            /// Holds either a finished list or a nested builder for one; BuildImpl prefers the
            /// builder's result when one is set.
            /// </summary>
            BaseBuilder.Member<SqlNameList> columnsList;    
    
            public Builder(TdColumnsPrimaryTimeIndex origin = null) : base(origin)
            {
                // Starting from an existing node preloads its list, so a builder that changes
                // nothing rebuilds a node with the same children.
                if(origin != null)
                {
                    this.columnsList.Value = origin.ColumnsList;
                }
            }
    
            public override int TypeId {
                get {
                    return TdConstants.ColumnsPrimaryTimeIndex;
                }
            }
    
            public SqlNameList ColumnsList {
                get 
                {
                    return this.columnsList.Value;
                }
                set 
                {
                    // A null list is rejected at once rather than at build time.
                    this.columnsList.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ColumnsList value can't be null."), this);
                }
            }
            public TBuilder GetColumnsListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlNameList where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlNameList, TNode, TBuilder>(factory, ref this.columnsList);
            }
            public SqlNameList.Builder GetColumnsListBuilder()
            {
                return GetColumnsListBuilder<SqlNameList, SqlNameList.Builder>(SqlNameList.Factory);
            }
            public void SetColumnsListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNameList
            {
                this.columnsList.SetBuilder(builder, this);
            }
            public MemberProxy<SqlNameList> GetColumnsListSlot()
            {
                // The static lambda returns the columnsList field by reference, so writes through
                // the proxy land in this builder's own member.
                return CreateMemberProxy<Builder, SqlNameList>(this, static (builder) => ref builder.columnsList);
            }
            protected override TdColumnsPrimaryTimeIndex BuildImpl()
            {
                if(this.Origin != null)
                {
                    // With an origin, the result is a Copy of it carrying the builder's list and
                    // copy-tracking token; the builder's comments are used only on the path
                    // without an origin.
                    return this.Origin.Copy(this.columnsList.Builder?.Build() ?? this.columnsList.Value, CopyTrackerToken);
                }
                try {
                    TdEmit ret = TdEmit.Instance;
                    // Without an origin, TdEmit receives only the list and the comments; a missing
                    // list surfaces as ArgumentNullException, which GetMissingMemberException
                    // turns into this builder's own error.
                    return ret.ColumnsPrimaryTimeIndex(this.columnsList.Builder?.Build() ?? this.columnsList.Value, this.Comments);
                }
                catch(ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
