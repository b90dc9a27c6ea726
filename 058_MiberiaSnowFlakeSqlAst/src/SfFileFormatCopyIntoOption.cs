/*
 * Defines the Snowflake COPY INTO option node made of a FILE_FORMAT keyword, an assignment
 * operator and a format given either as a format name or as an inline format. Public constructors
 * run MemberValidation before chaining, so a node built that way cannot have a null member. The
 * protected constructors skip that check and are used by the deserializer. GetSlot and the
 * Serializer expose the three members in one fixed order. The nested Builder edits only
 * FormatOption and produces its result through SfEmit.Instance, copying an origin node when one is
 * present.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using AST = Zenletia.Common.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfFileFormatCopyIntoOption : SfCopyIntoOption
    {
        /// <summary>
        /// FileFormat, Assign and FormatOption are set once by a constructor; a change goes through
        /// Copy or the Builder, which create a new node.
        /// </summary>
        public readonly SfKeyword FileFormat;
        public readonly SqlOperator Assign;
        public readonly Choice<SfFileFormatName, SfFileFormat> FormatOption;
        
        public const string NodeName = "FileFormatCopyIntoOption";
        
        [ExcludeFromCodeCoverage]
        internal SfFileFormatCopyIntoOption(SfKeyword fileFormat, SqlOperator assign, Choice<SfFileFormatName, SfFileFormat> formatOption)
            : this(MemberValidation(fileFormat, assign, formatOption) ? fileFormat : default, assign!, formatOption!, __filler: default)
        {
        }
        
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SfKeyword fileFormat, SqlOperator assign, Choice<SfFileFormatName, SfFileFormat> formatOption)
        {
            // Checks run in member order and only the first null is reported: with fileFormat and
            // assign both null, the exception names "FileFormat". For FormatOption, the Choice's
            // Value is tested rather than the Choice itself.
            var paramName = fileFormat == null ? "FileFormat" : assign == null ? "Assign" : formatOption.Value == null ? "FormatOption" : default;
            if (paramName != null) throw new ArgumentNullException(paramName, $"{nameof(SfFileFormatCopyIntoOption)} must not contain null members.");
            return true;
        }
        
        [ExcludeFromCodeCoverage]
        protected SfFileFormatCopyIntoOption(SfKeyword fileFormat, SqlOperator assign, Choice<SfFileFormatName, SfFileFormat> formatOption, int __filler) : base(0)
        {
            FileFormat = fileFormat;
            Assign = assign;
            FormatOption = formatOption;
        }
        
        [ExcludeFromCodeCoverage]
        internal SfFileFormatCopyIntoOption(SfKeyword fileFormat, SqlOperator assign, Choice<SfFileFormatName, SfFileFormat> formatOption, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(fileFormat, assign, formatOption) ? fileFormat : default, assign!, formatOption!)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SfFileFormatCopyIntoOption(ref LocationInfo locationInfo, SfKeyword fileFormat, SqlOperator assign, Choice<SfFileFormatName, SfFileFormat> formatOption) : base(ref locationInfo, false)
        {
            FileFormat = fileFormat;
            Assign = assign;
            FormatOption = formatOption;
        }
        
        [ExcludeFromCodeCoverage]
        protected SfFileFormatCopyIntoOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SfFileFormatCopyIntoOption(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SfFileFormatCopyIntoOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfFileFormatCopyIntoOption(PlainAtom node) : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.FileFormatCopyIntoOption;
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order 0, 1, 2 follows the member order and must agree with SlotCount and with
            // the Serializer's write order.
            switch (index)
            {
                case 0: return slot.Fill(FileFormat);
                case 1: return slot.Fill(Assign);
                case 2: return FormatOption.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        private static Factory<SfFileFormatCopyIntoOption, Builder>? factory;

        [ExcludeFromCodeCoverage]
        public static new Factory<SfFileFormatCopyIntoOption, Builder> Factory => factory ??= new Factory1000();
        
        [ExcludeFromCodeCoverage]
        private class Factory1000 : Factory<SfFileFormatCopyIntoOption, Builder>
        {
            protected override SfFileFormatCopyIntoOption CreateErrorNode(ref LocationInfo location) => new(ref location);
            
            protected override SfFileFormatCopyIntoOption CreateErrorNode(Sequence<PlainAtom> text) => new(text);
            
            public override Builder CreateBuilder(SfFileFormatCopyIntoOption node) => new(node);
        }
        
        [ExcludeFromCodeCoverage]
        public SfFileFormatCopyIntoOption Copy(Choice<SfFileFormatName, SfFileFormat> formatOption = default, ICopyTrackerTokenSource? trackerTokenSource = default)
        {
            // A default Choice, whose Kind is default, means no replacement was given, so the
            // current FormatOption is kept; FileFormat and Assign are always reused.
            var copy = SfEmit.Instance.CreateFileFormatCopyIntoOption(FileFormat, Assign, formatOption.Kind == default ? FormatOption : formatOption);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => SfEmit.Instance.CreateFileFormatCopyIntoOption(ctx.Apply(FileFormat), ctx.Apply(Assign), ctx.Apply(FormatOption));
        
        /// <summary>
        /// Returned as Serializer.Key, so it stays tied to this node type.
        /// </summary>
        private const long uniqueKey = 638012524899432502L;
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfFileFormatCopyIntoOption>
        {
            public override long Key => uniqueKey;
            
            protected override void WriteChildren(SfFileFormatCopyIntoOption node, SerializerContext ctx)
            {
                ctx.Write(node.FileFormat);
                ctx.Write(node.Assign);
                // CreateObject reads back in the same order, so the two methods must change
                // together.
                node.FormatOption.Serialize(ctx);
            }
            
            /// <summary>
            /// Passing 0 picks the non-validating constructor, so deserialized nodes are not
            /// null-checked.
            /// </summary>
            protected override SfFileFormatCopyIntoOption CreateObject(SerializerContext ctx) => new(
                (SfKeyword)ctx.Read(),
                (SqlOperator)ctx.Read(),
                Choice<SfFileFormatName, SfFileFormat>.Read(ctx),
                0
            );
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfFileFormatCopyIntoOption>
        {
            Choice<SfFileFormatName, SfFileFormat> formatOption;
            ChoiceBuilder<SfFileFormatName, SfFileFormat>? formatOptionBuilder;
            
            public Builder(SfFileFormatCopyIntoOption? origin = default)
                : base(origin)
            {
                if (origin != null)
                {
                    formatOption = origin.FormatOption;
                }
            }
            
            public override int TypeId => SfConstants.FileFormatCopyIntoOption;
            
            /// <summary>
            /// Created lazily from the current formatOption; the FormatOption setter discards it so
            /// that a value set directly wins over an older builder.
            /// </summary>
            public ChoiceBuilder<SfFileFormatName, SfFileFormat> FormatOptionBuilder => formatOptionBuilder ??= CreateChoiceBuilder(formatOption);
            
            public Choice<SfFileFormatName, SfFileFormat> FormatOption
            {
                get => formatOption;
                set
                {
                    // Null is rejected only when there is no origin.
                    if (Origin is null && value.Value is null) throw new ArgumentNullException(nameof(value), "FormatOption value can't be null.");
                    
                    formatOption = value;
                    SetModified();
                    formatOptionBuilder = null;
                }
            }
            
            protected override SfFileFormatCopyIntoOption BuildImpl()
            {
                if (Origin is not null)
                {
                    // When a nested builder exists, it is built first and its result is stored in
                    // formatOption before the copy is made.
                    return Origin.Copy((formatOptionBuilder is not null ? formatOption = formatOptionBuilder.Build() : formatOption), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        var kw = SfEmit.Instance;
                        // Only the format is supplied here along with Comments; an
                        // ArgumentNullException for a missing member is turned into the builder's
                        // missing-member error.
                        return kw.FileFormatCopyIntoOption((formatOptionBuilder is not null ? formatOption = formatOptionBuilder.Build() : formatOption), Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
