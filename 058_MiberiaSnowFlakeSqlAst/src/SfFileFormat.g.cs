 using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    /// <summary>
    /// This is a generated class representing a FileFormat node.
    /// </summary>
    public class SfFileFormat
        : SfCompound
    {
        #region Members

        public readonly SqlKeyword Type;
        public readonly SqlOperator Assign;
        public readonly SfFileTypeKeyword OptionType;
        public readonly Sequence<SqlNameExprValue> FormatTypeOptions;

        #endregion
        #region Constructors

        [ExcludeFromCodeCoverage]
        internal SfFileFormat(SqlKeyword type, SqlOperator assign, SfFileTypeKeyword optionType, Sequence<SqlNameExprValue> formatTypeOptions) : this(MemberValidation(type, assign, optionType, formatTypeOptions) ? type : null, assign, optionType, formatTypeOptions, 0) {}
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword type, SqlOperator assign, SfFileTypeKeyword optionType, Sequence<SqlNameExprValue> formatTypeOptions) {
            string nullName = type == null ? "Type" : assign == null ? "Assign" : optionType == null ? "OptionType" : formatTypeOptions == null ? "FormatTypeOptions" : null;
            if (nullName != null) throw new System.ArgumentNullException(nullName, "SfFileFormat must not contain null members.");
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected SfFileFormat(SqlKeyword type, SqlOperator assign, SfFileTypeKeyword optionType, Sequence<SqlNameExprValue> formatTypeOptions, int __filler) : base(0) {
            Type = type;
            Assign = assign;
            OptionType = optionType;
            FormatTypeOptions = formatTypeOptions;
        }

        [ExcludeFromCodeCoverage]
        internal SfFileFormat(SqlKeyword type, SqlOperator assign, SfFileTypeKeyword optionType, Sequence<SqlNameExprValue> formatTypeOptions, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(type, assign, optionType, formatTypeOptions) ? type : null, assign, optionType, formatTypeOptions) {}
        [ExcludeFromCodeCoverage]
        protected SfFileFormat(ref LocationInfo locationInfo, SqlKeyword type, SqlOperator assign, SfFileTypeKeyword optionType, Sequence<SqlNameExprValue> formatTypeOptions) : base(ref locationInfo, false) {
            Type = type;
            Assign = assign;
            OptionType = optionType;
            FormatTypeOptions = formatTypeOptions;
        }

        [ExcludeFromCodeCoverage]
        protected SfFileFormat(ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError) {}
        [ExcludeFromCodeCoverage]
        protected internal SfFileFormat(Sequence<PlainAtom> text) : base(text) {}
        [ExcludeFromCodeCoverage]
        protected internal SfFileFormat(ref LocationInfo locationInfo) : base (ref locationInfo, true) {}
        [ExcludeFromCodeCoverage]
        protected SfFileFormat(PlainAtom node) : base(node) {}

        #endregion

        #region Properties

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SfConstants.FileFormat; } }
        #endregion

        #region Methods

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0 : return slot.Fill(Type);
                case 1 : return slot.Fill(Assign);
                case 2 : return slot.Fill(OptionType);
                case 3 : return FormatTypeOptions.Fill(ref slot);
                default : throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        #endregion

        #region Factory

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfFileFormat, Builder> {
            #region Methods

            protected override SfFileFormat CreateErrorNode(ref LocationInfo location) { return new SfFileFormat(ref location); }
            protected override SfFileFormat CreateErrorNode(Sequence<PlainAtom> text) { return new SfFileFormat(text); }
            public override Builder CreateBuilder(SfFileFormat node) { return new Builder(node); }

            #endregion
        }
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SfFileFormat, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        #endregion
        #region Copy methods

        [ExcludeFromCodeCoverage]
        public SfFileFormat Copy(SfFileTypeKeyword optionType = null, Sequence<SqlNameExprValue> formatTypeOptions = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var res = SfEmit.Instance.CreateFileFormat(Type, Assign, (Object)optionType == null ? OptionType : optionType, formatTypeOptions ?? FormatTypeOptions);
            this.TrackCopy(res, trackerTokenSource);
            return res;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return SfEmit.Instance.CreateFileFormat(ctx.Apply(Type), ctx.Apply(Assign), ctx.Apply(OptionType), ctx.Apply(FormatTypeOptions));
        }
        #endregion

        #region Constants

        private const long uniqueKey = 639276724022648278L;
        public const string NodeName = "FileFormat";

        #endregion

        #region Serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SfFileFormat>
        {
            #region Properties

            public override long Key { get { return uniqueKey; } }

            #endregion

            #region Methods

            protected override void WriteChildren(SfFileFormat node, SerializerContext ctx) {
                ctx.Write(node.Type);
                ctx.Write(node.Assign);
                ctx.Write(node.OptionType);
                node.FormatTypeOptions.Serialize(ctx);
            }

            protected override SfFileFormat CreateObject(SerializerContext ctx) { return new SfFileFormat((SqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SfFileTypeKeyword)ctx.Read(), Sequence<SqlNameExprValue>.Read(ctx), 0); }

            #endregion
        }
        #endregion

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfFileFormat>
        {
            #region Properties
            private SfFileTypeKeyword optionType;

            private Sequence<SqlNameExprValue> formatTypeOptions;
            private SequenceBuilder<SqlNameExprValue> formatTypeOptionsBuilder;

            public override int TypeId { get { return SfConstants.FileFormat; } }
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public SfFileTypeKeyword OptionType { 
                get { return optionType;} 
                set {
                    if( Origin == null && value == null ) throw new System.ArgumentNullException("value", "OptionType value can't be null.");
                    this.optionType = value;
                    base.SetModified();
                }
            }
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public SequenceBuilder<SqlNameExprValue> FormatTypeOptionsBuilder { get { return formatTypeOptionsBuilder ?? (formatTypeOptionsBuilder = CreateSequenceBuilder<SqlNameExprValue>(formatTypeOptions)); } }
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public Sequence<SqlNameExprValue> FormatTypeOptions {
                get { return formatTypeOptions;}
                set {
                    this.formatTypeOptions = value;
                    this.SetModified();
                    this.formatTypeOptionsBuilder = null;
                }
            }
            #endregion
            #region Constructors

            public Builder(SfFileFormat origin = null) : base(origin) {
                if (origin != null) {
                    this.optionType = origin.OptionType;
                    this.formatTypeOptions = origin.FormatTypeOptions;
                }
            }

            #endregion

            #region Methods

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SfFileFormat BuildImpl() {
                if (Origin != null)
                    return Origin.Copy(optionType, formatTypeOptionsBuilder?.Build() ?? formatTypeOptions, this.CopyTrackerToken);
                try
                {
                    return SfEmit.Instance.FileFormat(optionType, formatTypeOptionsBuilder?.Build() ?? formatTypeOptions, Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }

            #endregion
        }
        #endregion
    }
}
