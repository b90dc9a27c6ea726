// Added: the first commit uses this node class (RSEmit, the delegate provider, the parser and the
// matchers take it) but does not hold it; written from its callers, in the form of the other
// node classes of this part.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using static Zenletia.Common.AST.Compound;

namespace Miberia.RS.Sql.Ast
{
    /// <summary>
    /// A file format named by its type (PARQUET, TEXTFILE, ORC ...).
    /// </summary>
    public class RSDataFileTypeFormat : RSCompound, IRSDataFileFormat
    {
        /// <summary>
        /// The only child, slot 0. GetSlot, WriteChildren and CreateObject all refer to it, so it
        /// stays their single shared member.
        /// </summary>
        public readonly RSDataFileFormatKeyword FileFormat;

        public const string NodeName = "DataFileTypeFormat";

        private static readonly Nil InitToken;
        /// <summary>
        /// Reported as Key by the nested Serializer, which is exported as an ISerializerDelegate.
        /// </summary>
        private const long uniqueKey = 639276723711801389L;
        private static NodeFactory factory;

        /// <summary>
        /// Reading RSLanguageServices.InitToken makes the runtime initialize RSLanguageServices
        /// before any node of this type is constructed.
        /// </summary>
        static RSDataFileTypeFormat()
        {
            InitToken = RSLanguageServices.InitToken;
        }

        /// <summary>
        /// MemberValidation runs before the chained constructor. It throws ArgumentNullException
        /// with parameter name "FileFormat" on null; otherwise it returns true and fileFormat
        /// passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSDataFileTypeFormat(RSDataFileFormatKeyword fileFormat)
            : this(MemberValidation(fileFormat) ? fileFormat : default, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(RSDataFileFormatKeyword fileFormat)
        {
            string fieldName =
                fileFormat == null ? "FileFormat" :
                null;
            if (fieldName != null)
            {
                throw new ArgumentNullException(fieldName, "RSDataFileTypeFormat must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Non-validating overload, separated from the validating one only by __filler.
        /// Serializer.CreateObject uses it, so a deserialized keyword is stored without a null
        /// check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSDataFileTypeFormat(RSDataFileFormatKeyword fileFormat, int __filler)
            : base(0)
        {
            _ = InitToken;
            FileFormat = fileFormat;
        }

        /// <summary>
        /// Validating constructor that also records the source location, passed on by ref.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSDataFileTypeFormat(RSDataFileFormatKeyword fileFormat, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(fileFormat) ? fileFormat : default)
        {
        }

        [ExcludeFromCodeCoverage]
        protected RSDataFileTypeFormat(ref LocationInfo locationInfo, RSDataFileFormatKeyword fileFormat)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            FileFormat = fileFormat;
        }

        /// <summary>
        /// Error-node constructors, including the two below, never assign FileFormat, so it stays
        /// null on error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSDataFileTypeFormat(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal RSDataFileTypeFormat(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal RSDataFileTypeFormat(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected RSDataFileTypeFormat(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => RSConstants.DataFileTypeFormat;

        /// <summary>
        /// Only index 0 is valid, consistent with SlotCount of 1; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(FileFormat);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// Created lazily on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<RSDataFileTypeFormat, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null fileFormat keeps the current value, so Copy() with no arguments yields a node
        /// with the same keyword, linked by TrackCopy to the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public RSDataFileTypeFormat Copy(RSDataFileFormatKeyword fileFormat = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = RSEmit.Instance.CreateDataFileTypeFormat(fileFormat ?? FileFormat);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// The replacement node is built from ctx.Apply on the single FileFormat child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return RSEmit.Instance.CreateDataFileTypeFormat(ctx.Apply(FileFormat));
        }

        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<RSDataFileTypeFormat, Builder>
        {
            protected override RSDataFileTypeFormat CreateErrorNode(ref LocationInfo location) => new RSDataFileTypeFormat(ref location);

            protected override RSDataFileTypeFormat CreateErrorNode(Sequence<PlainAtom> text) => new RSDataFileTypeFormat(text);

            public override Builder CreateBuilder(RSDataFileTypeFormat node) => new Builder(node);
        }

        /// <summary>
        /// Writes the one child and reads it back in CreateObject, cast to RSDataFileFormatKeyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSDataFileTypeFormat>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(RSDataFileTypeFormat node, SerializerContext ctx)
            {
                ctx.Write(node.FileFormat);
            }

            protected override RSDataFileTypeFormat CreateObject(SerializerContext ctx)
            {
                return new RSDataFileTypeFormat((RSDataFileFormatKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSDataFileTypeFormat>
        {
            private Member<RSDataFileFormatKeyword> fileFormat;

            /// <summary>
            /// Preloads the origin's keyword, so building from an untouched builder reproduces the
            /// origin's value.
            /// </summary>
            public Builder(RSDataFileTypeFormat origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    fileFormat.Value = origin.FileFormat;
                }
            }

            public override int TypeId => RSConstants.DataFileTypeFormat;

            public RSDataFileFormatKeyword FileFormat
            {
                get => this.fileFormat.Value;
                // A null value throws at once; the member can only be left unset, not set to null.
                set => this.fileFormat.SetValue(value ?? throw new ArgumentNullException(nameof(value), "FileFormat value can't be null."), this);
            }

            public TBuilder GetFileFormatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : RSDataFileFormatKeyword
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.fileFormat);
            }

            public void SetFileFormatBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : RSDataFileFormatKeyword
            {
                this.fileFormat.SetBuilder(builder, this);
            }

            public MemberProxy<RSDataFileFormatKeyword> GetFileFormatSlot()
            {
                // The ref-returning static lambda lets the proxy read and write this builder's
                // fileFormat field directly.
                return CreateMemberProxy(this, static builder => ref builder.fileFormat);
            }

            /// <summary>
            /// With an Origin, the builder's value goes to Origin.Copy, whose ?? fallback keeps the
            /// origin's keyword when the builder yields null. Without an Origin,
            /// RSEmit.Instance.DataFileTypeFormat receives only the keyword. An
            /// ArgumentNullException from it is converted by GetMissingMemberException.
            /// </summary>
            protected override RSDataFileTypeFormat BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(fileFormat.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return RSEmit.Instance.DataFileTypeFormat(fileFormat.GetValue());
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
