/*
 * Defines an immutable syntax-tree node with two keyword children and a row format option, usable
 * as a create-table option or property and as an external-table option. The internal constructors
 * reject null children before anything is stored, while the protected overloads used by the
 * serializer and error paths store values as given. GetSlot, the serializer's write and read, and
 * Replace all use the same child order: Row, Format, RowFormatOption. Those must change together.
 * New nodes come from RSEmit, either directly, through Copy, or through the nested Builder, whose
 * only settable member is the option.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using System;

namespace Miberia.RS.Sql.Ast
{   
    public class RSRowFormat
        : RSCompound
        , ISqlCreateTableOption
        , ISqlCreateTableProperty
        , IRSExternalTableOption
    {
        
        /// <summary>
        /// Like Format and RowFormatOption, this stays null on nodes made by the isError, text or
        /// PlainAtom constructors, because none of them assigns it.
        /// </summary>
        public readonly SqlKeyword Row;
        
        public readonly SqlKeyword Format;
        
        public readonly RSRowFormatOption RowFormatOption;
        
        //-----------------------------------------------------
        // Initialization
        //-----------------------------------------------------
        
        [ExcludeFromCodeCoverage]
        internal RSRowFormat(SqlKeyword row, SqlKeyword format, RSRowFormatOption rowFormatOption) : this(MemberValidation(row, format, rowFormatOption) ? row : null, format, rowFormatOption, 0)
        {
        }
        
        /// <summary>
        /// It is called inside the constructor-chaining argument, so it runs before the protected
        /// constructor stores anything. Whenever it returns, it returns true, which lets the
        /// ternary pass row through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword row, SqlKeyword format, RSRowFormatOption rowFormatOption)
        {
            // The members are checked in the order Row, Format, RowFormatOption, and only the
            // first null one is named. For example, with row set but format and rowFormatOption
            // both null, the exception's ParamName is "Format".
            var @null = row == null ? "Row" : format == null ? "Format" : rowFormatOption == null ? "RowFormatOption" : null;
            if(@null != null)
            {
                throw new ArgumentNullException(@null, "RSRowFormat must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// This overload stores the values with no null check, and the trailing int only makes it
        /// distinct from the internal three-argument overload. A call with three arguments resolves
        /// to the internal validating constructor, so a caller such as the serializer passes an
        /// explicit 0 to reach this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSRowFormat(SqlKeyword row, SqlKeyword format, RSRowFormatOption rowFormatOption, int __filler = 0) : base(0)
        {
            this.Row = row;
            this.Format = format;
            this.RowFormatOption = rowFormatOption;
        }
        
        /// <summary>
        /// It runs the same validation as the location-free internal constructor, then forwards to
        /// the protected location overload with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSRowFormat(SqlKeyword row, SqlKeyword format, RSRowFormatOption rowFormatOption, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(row, format, rowFormatOption) ? row : null, format, rowFormatOption)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected RSRowFormat(ref LocationInfo locationInfo, SqlKeyword row, SqlKeyword format, RSRowFormatOption rowFormatOption) : base(ref locationInfo, false)
        {
            this.Row = row;
            this.Format = format;
            this.RowFormatOption = rowFormatOption;
        }
        
        /// <summary>
        /// All three members stay null, and the isError flag goes straight to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSRowFormat(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// NodeFactory uses this to build an error node from raw text, and it assigns no members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSRowFormat(Sequence<PlainAtom> text) : base(text)
        {
        }
        
        /// <summary>
        /// NodeFactory uses this to make an error node at a location: it passes isError true and
        /// assigns no members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSRowFormat(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected RSRowFormat(PlainAtom node) : base(node)
        {
        }
        
        //-----------------------------------------------------
        // Implementation
        //-----------------------------------------------------
        
        public const string NodeName = "RowFormat";
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return RSConstants.RowFormat;
            }
        }
        
        /// <summary>
        /// Children are exposed by position 0 to 2, in the same order the serializer writes them.
        /// Any other index, negative or at or above SlotCount, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                {
                    return slot.Fill(this.Row);
                }
                case 1:
                {
                    return slot.Fill(this.Format);
                }
                case 2:
                {
                    return slot.Fill(this.RowFormatOption);
                }
                default:
                {
                    throw new ArgumentException("Index out of bounds");
                }
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }
        
        private static NodeFactory factory = null;
        
        [ExcludeFromCodeCoverage]
        public static Factory<RSRowFormat, RSRowFormat.Builder> Factory
        {
            get
            {
                // The factory is created on first access and reused for every later read.
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// The node is rebuilt through RSEmit rather than cloned. Row and Format always come from
        /// this node, and a null rowFormatOption argument keeps the current option, so this method
        /// cannot clear it. The result and the token source are then passed to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public RSRowFormat Copy(RSRowFormatOption rowFormatOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = RSEmit.Instance.CreateRowFormat(
                Row,
                Format,
                rowFormatOption ?? RowFormatOption);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSRowFormat, RSRowFormat.Builder>
        {
            protected override RSRowFormat CreateErrorNode(ref LocationInfo location)
            {
                return new RSRowFormat(ref location);
            }
            
            protected override RSRowFormat CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSRowFormat(text);
            }
            
            public override RSRowFormat.Builder CreateBuilder(RSRowFormat node)
            {
                return new RSRowFormat.Builder(node);
            }
        }
        
        private const long uniqueKey = 639276723832816567L;
        
        /// <summary>
        /// The Export attribute from System.ComponentModel.Composition makes this serializer
        /// discoverable as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSRowFormat>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(RSRowFormat node, SerializerContext ctx)
            {
                ctx.Write(node.Row);
                ctx.Write(node.Format);
                ctx.Write(node.RowFormatOption);
            }
            
            /// <summary>
            /// The children are read back in the order WriteChildren wrote them, and C# evaluates
            /// arguments left to right, so the first Read yields Row. The explicit 0 selects the
            /// non-validating constructor, so a null child read here is stored as null rather than
            /// throwing.
            /// </summary>
            protected override RSRowFormat CreateObject(SerializerContext ctx)
            {
                return new RSRowFormat((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (RSRowFormatOption)ctx.Read(), 0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer context is applied to each of the three children separately, and the
            // results go to RSEmit to build the node.
            return RSEmit.Instance.CreateRowFormat(ctx.Apply(Row), ctx.Apply(Format), ctx.Apply(RowFormatOption));
        }
        
        /// <summary>
        /// Only RowFormatOption is editable here; the builder holds no Row or Format.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSRowFormat>
        {
            private Member<RSRowFormatOption> rowFormatOption;
            
            /// <summary>
            /// The option is seeded from the origin, so a build without changes reuses the same
            /// value. A null origin leaves the member unset until the setter or a builder fills it.
            /// </summary>
            public Builder(RSRowFormat origin = null) : base(origin)
            {
                if(origin != null)
                {
                    rowFormatOption.Value = origin.RowFormatOption;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return RSConstants.RowFormat;
                }
            }
            
            public RSRowFormatOption RowFormatOption
            {
                get
                {
                    return rowFormatOption.Value;
                }
                set
                {
                    // A null value is rejected at set time with ArgumentNullException rather than
                    // at BuildImpl.
                    rowFormatOption.SetValue(value ?? throw new ArgumentNullException("value", "RowFormatOption value can't be null."), this);
                }
            }
            
            public TBuilder GetRowFormatOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : RSRowFormatOption where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref rowFormatOption);
            }
            
            public void SetRowFormatOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : RSRowFormatOption
            {
                rowFormatOption.SetBuilder(builder, this);
            }
            public MemberProxy<RSRowFormatOption> GetRowFormatOptionSlot()
            {
                // The static lambda returns a reference to the field itself, so the proxy reads
                // and writes this builder's member rather than a copy.
                return CreateMemberProxy(this, static builder => ref builder.rowFormatOption);
            }
            
            /// <summary>
            /// With an origin, Copy keeps the origin's Row and Format and takes the builder's
            /// option value plus CopyTrackerToken. Without an origin, RSEmit.RowFormat builds the
            /// node from the option and Comments.
            /// </summary>
            protected override RSRowFormat BuildImpl()
            {
                if(Origin != null)
                {
                    return Origin.Copy(rowFormatOption.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return RSEmit.Instance.RowFormat(rowFormatOption.GetValue(), Comments);
                }
                catch(ArgumentNullException ex)
                {
                    // Any ArgumentNullException raised while building is rethrown as the exception
                    // from GetMissingMemberException.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
