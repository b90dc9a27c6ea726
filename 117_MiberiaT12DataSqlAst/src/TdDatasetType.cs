/*
 * Models the DATASET data type as an immutable syntax node with five child slots: the dataset
 * keyword, an optional length, an optional inline length, a required storage format and an
 * optional character set. Nodes come from validating constructors, from the nested Builder, from
 * Copy or Replace (both go through TdEmit.Instance), or from the Serializer. Slot indexes,
 * serializer write order and deserialization read order all follow the same member order, so they
 * must be changed together. Error nodes made through NodeFactory leave every member unset.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

using Miberia.T12Data.Sql.Ast;
using Zenletia.Common.Serialization;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.T12Data.Sql.Ast
{
    [GrammarElement("DATASET", true, false)]
    [Category("Data Type", true, false)]
    public class TdDatasetType : SqlDataType
    {
        public const string NodeName = "DatasetType";

        /// <summary>
        /// Dataset and StorageFormat are required and are checked for null by the internal
        /// constructors; the three Option members may be absent.
        /// </summary>
        public readonly TdKeyword Dataset;
        public readonly Option<SqlDataTypeSize> Length;
        public readonly Option<TdInLineLength> InLineLength;
        public readonly TdStorageFormat StorageFormat;
        public readonly Option<TdAbstractCharacterDataType> CharacterSet;

        public override SqlType Value => (SqlType)TdType.Dataset;

        /// <summary>
        /// Yields exactly one name, so the data type always reports a single spelling.
        /// </summary>
        public override IEnumerable<string> Names{ get
        {
            yield return GetName(NameFormat.Name);
        }}

        /// <summary>
        /// Ignores format and returns the text of the Dataset keyword's kind, so every NameFormat
        /// gives the same string.
        /// </summary>
        public override string GetName(NameFormat format)
        {
            return KeywordExt.ToText(Dataset.Kind);
        }

        /// <summary>
        /// Runs MemberValidation inside the constructor initializer, so a null member throws before
        /// any field is assigned; the chained call adds the trailing 0 to reach the unvalidated
        /// protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdDatasetType(
            TdKeyword dataset,
            Option<SqlDataTypeSize> length,
            Option<TdInLineLength> inLineLength,
            TdStorageFormat storageFormat,
            Option<TdAbstractCharacterDataType> characterSet)
            : this(
                MemberValidation(dataset,storageFormat)? dataset: null,
                length,
                inLineLength,
                storageFormat,
                characterSet,
                0)
        {
        }
        
        /// <summary>
        /// Returns true or throws, so it can sit inside a conditional in a constructor initializer.
        /// Dataset is checked first: if both arguments are null, the exception names "Dataset", not
        /// "StorageFormat".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword dataset, TdStorageFormat storageFormat)
        {
            string param = dataset == null ? "Dataset" : (storageFormat == null ? "StorageFormat" : null);
            if (param != null)
                throw new ArgumentNullException(param, "TdDatasetType must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// Without the unused __filler argument, this constructor would have the same signature as
        /// the internal five-argument one. It does no validation, which is why the Serializer uses
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDatasetType(
            TdKeyword dataset,
            Option<SqlDataTypeSize> length,
            Option<TdInLineLength> inLineLength,
            TdStorageFormat storageFormat,
            Option<TdAbstractCharacterDataType> characterSet,
            int __filler)
            : base(0)
        {
            // Reads the static InitToken field, so the static constructor's copy from
            // TdLanguageServices happens before any node is built.
            _ = InitToken;
            this.Dataset = dataset;
            this.Length = length;
            this.InLineLength = inLineLength;
            this.StorageFormat = storageFormat;
            this.CharacterSet = characterSet;
        }

        /// <summary>
        /// Same validation as the other internal constructor, but it keeps the source location by
        /// chaining to the protected location-taking overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdDatasetType(
            TdKeyword dataset,
            Option<SqlDataTypeSize> length,
            Option<TdInLineLength> inLineLength,
            TdStorageFormat storageFormat,
            Option<TdAbstractCharacterDataType> characterSet,
            ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(dataset, storageFormat)? dataset: null,
                length,
                inLineLength,
                storageFormat,
                characterSet)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdDatasetType(ref LocationInfo locationInfo,
            TdKeyword dataset,
            Option<SqlDataTypeSize> length,
            Option<TdInLineLength> inLineLength,
            TdStorageFormat storageFormat,
            Option<TdAbstractCharacterDataType> characterSet)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Dataset = dataset;
            this.Length = length;
            this.InLineLength = inLineLength;
            this.StorageFormat = storageFormat;
            this.CharacterSet = characterSet;
        }

        /// <summary>
        /// Leaves all members unassigned; whether the node counts as an error depends on isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDatasetType(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Used by NodeFactory to build an error node from raw text; the members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdDatasetType(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Used by NodeFactory for location-based error nodes; it always passes isError: true to
        /// the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdDatasetType(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdDatasetType(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.DatasetType;

        /// <summary>
        /// Maps slot index to child in declaration order: 0 Dataset, 1 Length, 2 InLineLength, 3
        /// StorageFormat, 4 CharacterSet. Option members fill the slot through their own Fill. Any
        /// index outside 0..4 throws, in line with SlotCount being 5.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Dataset);
                case 1: return this.Length.Fill(ref slot);
                case 2: return this.InLineLength.Fill(ref slot);
                case 3: return slot.Fill(this.StorageFormat);
                case 4: return this.CharacterSet.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<TdDatasetType, Builder>
        {
            protected override TdDatasetType CreateErrorNode(ref LocationInfo location)
            {
                return new TdDatasetType(ref location);
            }

            protected override TdDatasetType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdDatasetType(text);
            }

            public override Builder CreateBuilder(TdDatasetType node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Set on the first read of Factory and reused on every later read.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TdDatasetType, Builder> Factory => factory ?? (factory = new TdDatasetType.NodeFactory());
        
        /// <summary>
        /// A null argument means "keep the current value": for example, Copy(storageFormat: f)
        /// keeps Length, InLineLength and CharacterSet and replaces only the storage format.
        /// Dataset cannot be changed here and is always carried over. The new node is then passed
        /// to TrackCopy together with trackerTokenSource.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdDatasetType Copy(
            Option<SqlDataTypeSize>? length = null,
            Option<TdInLineLength>? inLineLength = null,
            TdStorageFormat storageFormat = null,
            Option<TdAbstractCharacterDataType>? characterSet = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdEmit.Instance.CreateDatasetType(
                this.Dataset,
                length ?? Length,
                inLineLength ?? InLineLength,
                storageFormat ?? StorageFormat,
                characterSet ?? CharacterSet);

            base.TrackCopy(result, trackerTokenSource);

            return result;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes every child, including the Dataset keyword, through ctx.Apply and rebuilds
            // the node from the results via TdEmit.
            return TdEmit.Instance.CreateDatasetType(

                ctx.Apply(Dataset),
                ctx.Apply(Length),
                ctx.Apply(InLineLength),
                ctx.Apply(StorageFormat),
                ctx.Apply(CharacterSet)
                );
        }


        /// <summary>
        /// Exported as an ISerializerDelegate so it can be discovered through composition; Key ties
        /// serialized data to this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdDatasetType>
        {
            public override long Key => TdDatasetType.uniqueKey;

            /// <summary>
            /// Write order here must match the read order in CreateObject, or the fields will be
            /// read into the wrong members.
            /// </summary>
            protected override void WriteChildren(TdDatasetType node, SerializerContext ctx)
            {
                ctx.Write(node.Dataset);
                node.Length.Serialize(ctx);
                node.InLineLength.Serialize(ctx);
                ctx.Write(node.StorageFormat);
                node.CharacterSet.Serialize(ctx);
            }
            
            /// <summary>
            /// Uses the filler constructor, so deserialized nodes skip MemberValidation and keep
            /// whatever null members were stored.
            /// </summary>
            protected override TdDatasetType CreateObject(SerializerContext ctx)
            {
                return new TdDatasetType(
                    (TdKeyword)ctx.Read(),
                    Option<SqlDataTypeSize>.Read(ctx),
                    Option<TdInLineLength>.Read(ctx),
                    (TdStorageFormat)ctx.Read(),
                    Option<TdAbstractCharacterDataType>.Read(ctx),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<TdDatasetType>
        {
            /// <summary>
            /// Copies only the Option members that have values; StorageFormat is copied
            /// unconditionally because a valid origin always has one.
            /// </summary>
            public Builder(TdDatasetType origin = null):base(origin)
            {
                if (origin != null)
                {
                    if (origin.Length.HasValue)
                    {
                        length.Value = origin.Length.Value;
                    }
                    if (origin.InLineLength.HasValue)
                    {
                        inLineLength.Value = origin.InLineLength.Value;
                    }
                    storageFormat.Value = origin.StorageFormat;
                    if (origin.CharacterSet.HasValue)
                    {
                        characterSet.Value = origin.CharacterSet.Value;
                    }
                }
            }

            public override int TypeId => TdConstants.DatasetType;

            private Member<SqlDataTypeSize> length;
            
            public SqlDataTypeSize Length
            {
                get => length.Value;
                set => length.SetValue(value, this);
            }
            public TBuilder GetLengthBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: SqlDataTypeSize
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref length);
            public void SetLengthBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: SqlDataTypeSize
                => length.SetBuilder(builder, this);
            public MemberProxy<SqlDataTypeSize> GetLengthSlot()
                => CreateMemberProxy(this, b => ref b.length);

            private Member<TdInLineLength> inLineLength;
            
            public TdInLineLength InLineLength
            {
                get => inLineLength.Value;
                set => inLineLength.SetValue(value, this);
            }
            public TBuilder GetInLineLengthBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: TdInLineLength
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref inLineLength);
            public void SetInLineLengthBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: TdInLineLength
                => inLineLength.SetBuilder(builder, this);
            public MemberProxy<TdInLineLength> GetInLineLengthSlot()
                => CreateMemberProxy(this, b => ref b.inLineLength);

            private Member<TdStorageFormat> storageFormat;
            
            public TdStorageFormat StorageFormat
            {
                get => storageFormat.Value;
                // Unlike the other setters, this one rejects null, matching the rule that a built
                // node needs a storage format.
                set => storageFormat.SetValue(value ?? throw new ArgumentNullException(nameof(value), "StorageFormat value can't be null."), this);
            }
            public TBuilder GetStorageFormatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: TdStorageFormat
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref storageFormat);
            public void SetStorageFormatBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: TdStorageFormat
                => storageFormat.SetBuilder(builder, this);
            public MemberProxy<TdStorageFormat> GetStorageFormatSlot()
                => CreateMemberProxy(this, b => ref b.storageFormat);

            private Member<TdAbstractCharacterDataType> characterSet;
            
            public TdAbstractCharacterDataType CharacterSet
            {
                get => characterSet.Value;
                set => characterSet.SetValue(value, this);
            }
            public TBuilder GetCharacterSetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: TdAbstractCharacterDataType
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref characterSet);
            public void SetCharacterSetBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: TdAbstractCharacterDataType
                => characterSet.SetBuilder(builder, this);
            public MemberProxy<TdAbstractCharacterDataType> GetCharacterSetSlot()
                => CreateMemberProxy(this, b => ref b.characterSet);

            /// <summary>
            /// For each member, a nested builder, if one is set, wins over the plain value. With an
            /// origin, the result is an Origin.Copy, so the origin's Dataset keyword is kept.
            /// Without an origin, TdEmit.DatasetType builds the node and receives the builder's
            /// Comments.
            /// </summary>
            protected override TdDatasetType BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        Option.New(length.Builder?.Build() ?? length.Value),
                        Option.New(inLineLength.Builder?.Build() ?? inLineLength.Value),
                        storageFormat.Builder?.Build() ?? storageFormat.Value,
                        Option.New(characterSet.Builder?.Build() ?? characterSet.Value),
                        CopyTrackerToken);
                }

                try
                {
                    return TdEmit.Instance.DatasetType(
                        length.Builder?.Build() ?? length.Value,
                        inLineLength.Builder?.Build() ?? inLineLength.Value,
                        storageFormat.Builder?.Build() ?? storageFormat.Value,
                        characterSet.Builder?.Build() ?? characterSet.Value,
                        Comments);
                }
                catch(ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;

        /// <summary>
        /// Reading TdLanguageServices.InitToken here makes that class initialize when this type is
        /// first used.
        /// </summary>
        static TdDatasetType()
        {
            InitToken = TdLanguageServices.InitToken;
        }
        private static readonly Nil InitToken;
        private const long uniqueKey = 639276723624382162L;
    }
}
