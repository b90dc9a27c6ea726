/*
 * Holds a syntax-tree node with three read-only children: two SQL keywords followed by an
 * HvRowFormatOption. Because it implements the create-table option, create-table property and DDL
 * option interfaces, it can be used wherever those are expected. Every constructor reads
 * InitToken, and Services returns HvLanguageServices.Instance. Validation, error nodes, slot
 * access, serialization, Copy, Replace and the Builder all keep the Row, Format, RowFormatOption
 * order and build new nodes through HvEmit.Instance. The builder accepts only the row format
 * option.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Hv.Sql.Ast
{
    [Category("DDL Content", true, false)]
    [GrammarElement("ROW FORMAT", true, false)]
    public partial class HvRowFormat:SqlCompound, ISqlCreateTableOption, ISqlCreateTableProperty, ISqlDdlOption, IHvAst
    {
        public readonly SqlKeyword Row;
        public readonly SqlKeyword Format;
        public readonly HvRowFormatOption RowFormatOption;
        public new const string NodeName = "RowFormat";
        /// <summary>
        /// Each constructor discards a read of this field, which guarantees that its initializer,
        /// and with it the read of HvLanguageServices.InitToken, has run before any node exists.
        /// </summary>
        static readonly Nil InitToken = HvLanguageServices.InitToken;
        /// <summary>
        /// MemberValidation runs in the initializer, so any null member throws
        /// ArgumentNullException before the base constructor is reached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal HvRowFormat(SqlKeyword row, SqlKeyword format, HvRowFormatOption rowFormatOption)
            : this(MemberValidation(row, format, rowFormatOption) ? row : null, 	 format, 	 rowFormatOption, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword row, SqlKeyword format, HvRowFormatOption rowFormatOption)
        {
            // Only the first null member is reported; with row and format both null, the name is
            // "Row".
            var memberError =  row == null ?"Row":	 format == null ?"Format":	 rowFormatOption == null ?"RowFormatOption":             null;
            if (memberError != null)
                throw new ArgumentNullException(memberError, "HvRowFormat must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// The int only distinguishes this overload. It skips the null checks and is what the
        /// serializer calls when rebuilding a node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvRowFormat(SqlKeyword row, SqlKeyword format, HvRowFormatOption rowFormatOption, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.Row = row;
            this.Format = format;
            this.RowFormatOption = rowFormatOption;
        }
    
        [ExcludeFromCodeCoverage]
        internal HvRowFormat(SqlKeyword row, SqlKeyword format, HvRowFormatOption rowFormatOption, ref LocationInfo locationInfo)
            : this(ref locationInfo,  MemberValidation(row, format, rowFormatOption) ? row : null, 	 format, 	 rowFormatOption)
        {
        }
    
        /// <summary>
        /// Stores the members like the overload above but hands the base the source location and
        /// false, where the location-only error constructor passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvRowFormat(ref LocationInfo locationInfo, SqlKeyword row, SqlKeyword format, HvRowFormatOption rowFormatOption)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Row = row;
            this.Format = format;
            this.RowFormatOption = rowFormatOption;
        }
    
        /// <summary>
        /// Lets a derived type choose the flag passed to the base itself; no members are stored, so
        /// all three stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvRowFormat(ref LocationInfo locationInfo, bool isError)
    	    : base(ref locationInfo, isError)
    	{
            _ = InitToken;
    	}
    	
        [ExcludeFromCodeCoverage]
        protected internal HvRowFormat(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }
    	
        /// <summary>
        /// NodeFactory error nodes come from here and from the text constructor above; the members
        /// stay null in both cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal HvRowFormat(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
    	
        [ExcludeFromCodeCoverage]
        protected HvRowFormat(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return HvConstants.RowFormat; } }
    	
        /// <summary>
        /// Index 0 is Row, 1 is Format and 2 is RowFormatOption, in line with SlotCount of 3; an
        /// index of 3 or more, or a negative one, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill( Row );
                case 1: return slot.Fill( Format );
                case 2: return slot.Fill( RowFormatOption );
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Filled lazily on the first read of Factory and reused on later reads.
        /// </summary>
        static Factory<HvRowFormat, Builder> factory;
        [ExcludeFromCodeCoverage]
        public static Factory<HvRowFormat, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<HvRowFormat, Builder>
        {
            protected override HvRowFormat CreateErrorNode(ref LocationInfo location)
            {
                return new HvRowFormat(ref location);
            }
            
            protected override HvRowFormat CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new HvRowFormat(text);
            }
            
            public override HvRowFormat.Builder CreateBuilder(HvRowFormat node)
            {
                return new HvRowFormat.Builder(node);
            }
        }

        private const long uniqueKey = 639276723729446417L;   

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<HvRowFormat>
        {
            public override long Key
            {
                get
                {
                    return HvRowFormat.uniqueKey;
                }
            }
    
            /// <summary>
            /// The children must be written in the same order that CreateObject reads them back;
            /// the casts there assume that order and fail if it changes.
            /// </summary>
            protected override void WriteChildren(HvRowFormat node, SerializerContext ctx)
            {
                ctx.Write(node.Row);
                ctx.Write(node.Format);
                ctx.Write(node.RowFormatOption);
            }
    
            protected override HvRowFormat CreateObject(SerializerContext ctx)
            {
                return new HvRowFormat((SqlKeyword)ctx.Read(), 	 (SqlKeyword)ctx.Read(), 	 (HvRowFormatOption)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Row and Format are always reused from this node. Passing null keeps the current
        /// RowFormatOption, so Copy can replace the option but never remove it. The result goes to
        /// TrackCopy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public HvRowFormat Copy( HvRowFormatOption rowFormatOption = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null )
        {
            var result = HvEmit.Instance.CreateRowFormat(Row, 	 Format, 	 rowFormatOption ?? RowFormatOption);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Each child is mapped through ctx.Apply with its declared type, and a new node is built
        /// from the mapped values while this node is left unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return HvEmit.Instance.CreateRowFormat(ctx.Apply<SqlKeyword>(Row), 	 ctx.Apply<SqlKeyword>(Format), 	 ctx.Apply<HvRowFormatOption>(RowFormatOption));
        }
    
        
        /// <summary>
        /// Returns HvLanguageServices.Instance rather than a value taken from the base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return HvLanguageServices.Instance; }
        }
    
    
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<HvRowFormat>
        {
            /// <summary>
            /// This is the only member the builder holds; the keywords come from Origin or from
            /// HvEmit.Instance.RowFormat.
            /// </summary>
            private Member<HvRowFormatOption> rowFormatOption;

            public Builder(HvRowFormat origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    rowFormatOption.Value = origin.RowFormatOption;
                }
            }
        
            public override int TypeId { get { return HvConstants.RowFormat; } }
        
            public HvRowFormatOption RowFormatOption
            {
                get { return rowFormatOption.Value; }
                // A null value throws ArgumentNullException before SetValue runs, so the stored
                // option is never replaced by null here.
                set { rowFormatOption.SetValue(value ?? throw new ArgumentNullException("value", "RowFormatOption value can't be null."), this); }
            }

            /// <summary>
            /// The member field is passed by reference, so GetBuilder works on the builder's own
            /// storage for the option.
            /// </summary>
            public TBuilder GetRowFormatOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : HvRowFormatOption
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref rowFormatOption);
            }
            public void SetRowFormatOptionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : HvRowFormatOption
            {
                rowFormatOption.SetBuilder(builder, this);
            }

            /// <summary>
            /// The lambda returns a reference to the field, so the proxy reads and writes this
            /// builder's member directly.
            /// </summary>
            public MemberProxy<HvRowFormatOption> GetRowFormatOptionSlot()
            {
                return CreateMemberProxy(this, member => ref member.rowFormatOption);
            }
    		
            /// <summary>
            /// With an Origin, the result is Origin.Copy with the builder's option and
            /// CopyTrackerToken. Otherwise HvEmit.Instance.RowFormat builds from the option and
            /// Comments, and an ArgumentNullException from that call is rethrown as the exception
            /// GetMissingMemberException returns.
            /// </summary>
            protected override HvRowFormat BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(
                        rowFormatOption.GetValue(),
                        CopyTrackerToken);
    		
                try
                {
                    return HvEmit.Instance.RowFormat(
                        rowFormatOption.GetValue(),
                        Comments);
                } 
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
