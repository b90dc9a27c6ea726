/*
 * Represents a T-SQL DATA_COMPRESSION option as an immutable syntax-tree node. It holds the
 * DATA_COMPRESSION keyword, the equals operator, the compression keyword and an optional ON
 * PARTITIONS clause. The internal constructors check the three required members, while the
 * protected constructors used by deserialization and error handling assign fields without that
 * check. GetSlot and SlotCount expose the children in a fixed order, and the nested Serializer
 * writes and reads them in the same order. Copy and Replace rebuild the node through TSqlEmit, and
 * the nested Builder edits only the compression keyword and the partitions clause before copying
 * an origin node or asking TSqlEmit for a new one.
 */
namespace Miberia.Transact.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// Class inheriting from <see cref="TSqlCompound"/> and
    /// acting as a syntactic construct for the Data_Compression
    /// </summary>
    /// <example>
    /// The following example shows how to create a syntactic construct
    /// <code>
    /// AstNodesDOM_General_TSql130Parser_Operations_CreateIndexIndexOptions_DataCompression = 
    /// TSqlEmit.DataCompression(AstNodesDOM_General_TSql130Parser_Operations_CreateIndexIndexOptions_DataCompression, AstNodesDOM_General_TSql130Parser_Operations_CreateIndexIndexOptions_Equals, AstNodesDOM_General_TSql130Parser_Operations_CreateIndexIndexOptions_DataCompressionKeyword, AstNodesDOM_General_TSql130Parser_Operations_CreateIndexIndexOptions_OnPartitions);
    /// </code>
    /// <para type="grammar">
    /// Syntax:
    /// Data_Compression = { NONE | ROW | PAGE }    
    ///     [ ON PARTITIONS ( { &lt; partition_number_expression &gt; | &lt; range &gt; } [ , ...n ] ) ]  
    /// Arguments
    /// </para>
    /// </example>
    [ExcludeFromCodeCoverage]
    public class TSqlDataCompression : TSqlCompound
    {
        ///<summary>
        /// Node name associated with <see cref="TSqlDataCompression"/>
        ///</summary>
        public const string NodeName = "DataCompression";
        ///<summary>
        /// Member for data_Compression.
        ///</summary>
        public readonly TSqlKeyword Data_Compression;
        ///<summary>
        /// Member for equals.
        ///</summary>
        public readonly SqlOperator Equals;
        ///<summary>
        /// Member for keyword.
        ///</summary>
        public readonly TSqlDataCompressionKeyword Keyword;
        ///<summary>
        /// Member for onPartitions.
        ///</summary>
        public readonly Option<TSqlOnPartitions> OnPartitions;
        /// <summary>
        /// Initializes a new instance of <c>TSqlDataCompression</c>, validating that the required members are not null.
        /// </summary>
        internal TSqlDataCompression(TSqlKeyword data_Compression, SqlOperator equals, TSqlDataCompressionKeyword keyword, Option<TSqlOnPartitions> onPartitions) : this(MemberValidation(data_Compression, equals, keyword) ? data_Compression : default, equals, keyword, onPartitions, default(int))
        {
        }
        /// <summary>
        /// Checks members in declaration order and throws ArgumentNullException naming the first
        /// null one, so with both equals and keyword null the parameter name is Equals. Returning
        /// true lets the call sit in the conditional of a constructor initializer, so validation
        /// runs before the chained constructor assigns any field. OnPartitions is not checked
        /// because it is an Option.
        /// </summary>
        private static Boolean MemberValidation(TSqlKeyword data_Compression, SqlOperator equals, TSqlDataCompressionKeyword keyword)
        {
            string nullMember = null;
            if((data_Compression == null)) nullMember = "Data_Compression";
            else if((equals == null)) nullMember = "Equals";
            else if((keyword == null)) nullMember = "Keyword";
            if(nullMember != null) throw new ArgumentNullException(nullMember, "TSqlDataCompression must not contain null members.");
            return true;
        }
        /// <summary>
        /// Protected constructor to be used by Builder classes. This constructor bypass the reference tracking overhead.
        /// </summary>
        protected TSqlDataCompression(TSqlKeyword data_Compression, SqlOperator equals, TSqlDataCompressionKeyword keyword, Option<TSqlOnPartitions> onPartitions, int __filler) : base(default(int))
        {
            // Fields are stored exactly as given, with no null checks.
            this.Data_Compression = data_Compression;
            this.Equals = equals;
            this.Keyword = keyword;
            this.OnPartitions = onPartitions;
        }
        /// <summary>
        /// Runs the same MemberValidation as the first internal constructor, then keeps the source
        /// location through the location-based base constructor.
        /// </summary>
        internal TSqlDataCompression(TSqlKeyword data_Compression, SqlOperator equals, TSqlDataCompressionKeyword keyword, Option<TSqlOnPartitions> onPartitions, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(data_Compression, equals, keyword) ? data_Compression : default, equals, keyword, onPartitions)
        {
        }
        /// <summary>
        /// Passes false as the base's error flag, giving a well-formed node placed at locationInfo;
        /// the arguments are assigned unchecked.
        /// </summary>
        protected TSqlDataCompression(ref LocationInfo locationInfo, TSqlKeyword data_Compression, SqlOperator equals, TSqlDataCompressionKeyword keyword, Option<TSqlOnPartitions> onPartitions) : base(ref locationInfo, false)
        {
            this.Data_Compression = data_Compression;
            this.Equals = equals;
            this.Keyword = keyword;
            this.OnPartitions = onPartitions;
        }
        protected TSqlDataCompression(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Error node built from raw text, created by NodeFactory.CreateErrorNode; none of the
        /// members is assigned.
        /// </summary>
        protected internal TSqlDataCompression(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Error node at a location, passing true as the error flag and assigning no members;
        /// NodeFactory.CreateErrorNode uses it.
        /// </summary>
        protected internal TSqlDataCompression(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        protected TSqlDataCompression(PlainAtom node) : base(node)
        {
        }
        protected override int AstType
        {
            get
            {
                // Builder.TypeId returns the same constant, so a node and its builder report one
                // type id.
                return TSqlConstants.DataCompression;
            }
        }
        /// <summary>
        /// Maps a child index to a member in declaration order: 0 is the DATA_COMPRESSION keyword,
        /// 1 the equals operator, 2 the compression keyword and 3 the optional partitions clause.
        /// Any index outside 0 to 3 throws ArgumentException, so this switch and SlotCount must
        /// change together.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return slot.Fill((Atom)this.Data_Compression);
                case 1:
                    return slot.Fill((Atom)this.Equals);
                case 2:
                    return slot.Fill((Atom)this.Keyword);
                case 3:
                    // The Option fills the slot itself instead of being cast to Atom like the
                    // required members.
                    return this.OnPartitions.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }
        /// <summary>
        /// Returns the factory singleton associated with this AST Node type.
        /// </summary>
        public static Factory<TSqlDataCompression, Builder> Factory
        {
            get
            {
                // Creates the NodeFactory on first access and keeps it in the static field for
                // later calls.
                return TSqlDataCompression.factory ?? (TSqlDataCompression.factory = new NodeFactory());
            }
        }
        /// <summary>
        /// Creation of a copy of <see cref="TSqlDataCompression"/>
        /// </summary>
        public TSqlDataCompression Copy(TSqlDataCompressionKeyword keyword = default, Option<TSqlOnPartitions>? onPartitions = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // Null arguments mean keep this node's value: a null keyword keeps Keyword, and a null
            // onPartitions keeps OnPartitions, while any supplied Option replaces it. The object
            // cast makes the keyword test a reference comparison. Data_Compression and Equals are
            // always taken from this node.
            var copy = TSqlEmit.Instance.CreateDataCompression(this.Data_Compression, this.Equals, (object)keyword == null ? this.Keyword : keyword, onPartitions == null ? ((Option<TSqlOnPartitions>)this.OnPartitions) : onPartitions.Value);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to each of the four members and creates a new node from
            // the results, since the readonly fields cannot be changed in place.
            return TSqlEmit.Instance.CreateDataCompression(ctx.Apply(this.Data_Compression), ctx.Apply(this.Equals), ctx.Apply(this.Keyword), ctx.Apply(this.OnPartitions));
        }
        new private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key for this node type.
        /// </summary>
        const long uniqueKey = 639276723842166528L;
        /// <summary>
        /// Supplies error nodes, from a location or from raw text, and builders seeded with an
        /// existing node; reached through the static Factory property.
        /// </summary>
        private class NodeFactory : Factory<TSqlDataCompression, Builder>
        {
            protected override TSqlDataCompression CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlDataCompression(ref location);
            }
            protected override TSqlDataCompression CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlDataCompression(text);
            }
            public override Builder CreateBuilder(TSqlDataCompression node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// The serializer class for serialization and deserialization support of the TSqlDataCompression class
        /// </summary>        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlDataCompression>
        {
            public override long Key
            {
                get
                {
                    return TSqlDataCompression.uniqueKey;
                }
            }
            protected override void WriteChildren(TSqlDataCompression node, SerializerContext ctx)
            {
                // Writes the three required members and then the Option, in the order CreateObject
                // reads them back; reordering either side would hand children to the wrong
                // members.
                ctx.Write(node.Data_Compression);
                ctx.Write(node.Equals);
                ctx.Write(node.Keyword);
                node.OnPartitions.Serialize(ctx);
            }
            protected override TSqlDataCompression CreateObject(SerializerContext ctx)
            {
                // Reads the children in write order and builds through the unchecked filler
                // constructor, so deserialization skips MemberValidation.
                return new TSqlDataCompression((TSqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (TSqlDataCompressionKeyword)ctx.Read(), Option<TSqlOnPartitions>.Read(ctx), 0);
            }
        }
        /// <summary>
        /// Supports construction of <see cref="TSqlDataCompression"/> via <see cref="TSqlEmit"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlDataCompression>
        {
            /// <summary>
            /// Only the compression keyword and the partitions clause are editable here; the
            /// DATA_COMPRESSION keyword and the equals operator come from the origin on copy, and
            /// are not passed by BuildImpl when building fresh.
            /// </summary>
            TSqlDataCompressionKeyword keyword;
            BaseBuilder.Member<TSqlOnPartitions> onPartitions;
            /// <summary>
            /// Seeds the fields from origin so that BuildImpl's copy keeps the origin's values
            /// unless a setter changes them; onPartitions is copied only when the origin has a
            /// value.
            /// </summary>
            public Builder(TSqlDataCompression origin = default) : base(origin)
            {
                if((origin != null))
                {
                    this.keyword = origin.Keyword;
                    if(origin.OnPartitions.HasValue)
                    {
                        this.onPartitions.Value = origin.OnPartitions.Value;
                    }
                }
            }
            public override int TypeId
            {
                get
                {
                    return TSqlConstants.DataCompression;
                }
            }
            /// <summary>
            /// Gets or sets the constraint keyword (NONE, ROW, or PAGE) used during the DataCompression construction.
            /// </summary>
            public TSqlDataCompressionKeyword Keyword
            {
                get
                {
                    return this.keyword;
                }
                set
                {
                    // Null is refused only for a builder with no origin; with an origin, a null
                    // keyword reaches Copy, which then keeps the origin's keyword.
                    if((object)this.Origin == null && (object)value == null) throw new ArgumentNullException("value", "Keyword value can't be null.");
                    this.keyword = value;
                    this.SetModified();
                }
            }
            /// <summary>
            /// Gets or sets the ON PARTITIONS clause used during the DataCompression construction.
            /// </summary>
            public TSqlOnPartitions OnPartitions
            {
                get
                {
                    return this.onPartitions.Value;
                }
                set
                {
                    this.onPartitions.SetValue(value, this);
                }
            }
            public TBuilder GetOnPartitionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlOnPartitions where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The nested builder is tied to the onPartitions member by reference, and
                // BuildImpl builds it in preference to any stored value.
                return this.GetBuilder<TSqlOnPartitions, TNode, TBuilder>(factory,  ref this.onPartitions);
            }
            public TSqlOnPartitions.Builder  GetOnPartitionsBuilder()
            {
                return GetOnPartitionsBuilder(TSqlOnPartitions.Factory);
            }
            public void SetOnPartitionsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlOnPartitions
            {
                this.onPartitions.SetBuilder(builder, this);
            }
            public MemberProxy<TSqlOnPartitions> GetOnPartitionsSlot()
            {
                // The lambda returns a reference to the onPartitions field, so the proxy works on
                // this builder's member directly.
                return CreateMemberProxy<Builder, TSqlOnPartitions>(this, (builder)=>ref builder.onPartitions);
            }
            protected override TSqlDataCompression BuildImpl()
            {
                // A nested partitions builder, when present, is built and used instead of the
                // stored value. With an origin the result is a Copy carrying the copy tracker
                // token.
                if((this.Origin != null)) return this.Origin.Copy(keyword, this.onPartitions.Builder != null ? this.onPartitions.Builder.Build() : this.onPartitions.Value, this.CopyTrackerToken);
                try
                {
                    // Without an origin, TSqlEmit creates the node from the keyword, the
                    // partitions clause and the builder's comments.
                    return TSqlEmit.Instance.DataCompression(keyword, this.onPartitions.Builder != null ? this.onPartitions.Builder.Build() : this.onPartitions.Value, this.Comments);
                }
                catch(ArgumentNullException exception)
                {
                    // Rethrows the ArgumentNullException as the exception
                    // GetMissingMemberException returns for it.
                    throw this.GetMissingMemberException(exception);
                }
            }
        }
    }
}
