/*
 * Represents a transform expression as a syntax tree node: a function name and argument list, plus
 * an optional first row format, an optional record writer, a required using-command, a second
 * optional row format and an optional record reader. Nodes come from constructors that check the
 * three required members, or from SparkEmit through Copy, Replace and the nested Builder.
 * Traversal, serialization and copying all handle the seven members in the same order: Name,
 * ArgumentList, FirstRowFormat, RecordWriter, UsingCommand, SecondRowFormat, RecordReader. The
 * nested Serializer writes and reads that sequence, and the nested Builder either edits a copy of
 * an origin node or emits a fresh one.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Miberia.Hv.Sql.Ast;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

namespace Miberia.Spark.Sql.Ast
{
    /// <summary>
    /// Name and ArgumentList are inherited from SqlFunctionExpr, so this class adds only the five
    /// trailing members, held in readonly fields set once by a constructor.
    /// </summary>
    public class SparkTransformFunctionExpr : SqlFunctionExpr, ISparkAst, IHvAst, ISparkCompound, IHvCompound
    {
        /// <summary>
        /// Each After attribute names the member before it, chaining the added members after
        /// ArgumentList in the same order GetSlot uses for indices 2 to 6.
        /// </summary>
        [After(nameof(SparkTransformFunctionExpr.ArgumentList))]
        public readonly Option<HvRowFormat> FirstRowFormat;
        [After(nameof(SparkTransformFunctionExpr.FirstRowFormat))]
        public readonly Option<HvRecordReaderWriterClass> RecordWriter;
        [After(nameof(SparkTransformFunctionExpr.RecordWriter))]
        public readonly SparkUsingCommandOrScript UsingCommand;
        [After(nameof(SparkTransformFunctionExpr.UsingCommand))]
        public readonly Option<HvRowFormat> SecondRowFormat;
        [After(nameof(SparkTransformFunctionExpr.SecondRowFormat))]
        public readonly Option<HvRecordReaderWriterClass> RecordReader;

        public const string NodeName = "TransformFunctionExpr";

        #region static node initialization

        /// <summary>
        /// Copying SparkLanguageServices.InitToken in the static constructor forces that type's
        /// static initialization before any node of this type exists; the instance constructors
        /// read this field so the static constructor has run by then.
        /// </summary>
        private static readonly Nil InitToken;

        static SparkTransformFunctionExpr()
        {
            InitToken = SparkLanguageServices.InitToken;
        }

        #endregion

        #region Constructors

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SparkTransformFunctionExpr(SqlExpr name, SqlArgumentList argumentList, Option<HvRowFormat> firstRowFormat, Option<HvRecordReaderWriterClass> recordWriter, SparkUsingCommandOrScript usingCommand, Option<HvRowFormat> secondRowFormat, Option<HvRecordReaderWriterClass> recordReader)
            : this
            (
                MemberValidation(name, argumentList, usingCommand) ? name : null
                , argumentList
                , firstRowFormat
                , recordWriter
                , usingCommand
                , secondRowFormat
                , recordReader
                , 0
            ) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr name, SqlArgumentList argumentList, SparkUsingCommandOrScript usingCommand)
        {
            string memberName = name == null ? nameof(Name) :
argumentList == null ? nameof(ArgumentList) :
usingCommand == null ? nameof(UsingCommand) :
 null;

            if (memberName != null)
            {
                throw new ArgumentNullException(memberName,
                    $"{nameof(SparkTransformFunctionExpr)} must not contain null members.");
            }
            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SparkTransformFunctionExpr(SqlExpr name, SqlArgumentList argumentList, Option<HvRowFormat> firstRowFormat, Option<HvRecordReaderWriterClass> recordWriter, SparkUsingCommandOrScript usingCommand, Option<HvRowFormat> secondRowFormat, Option<HvRecordReaderWriterClass> recordReader, int __filler)
            : base(name, argumentList, 0)
        {
            _ = InitToken;
            FirstRowFormat = firstRowFormat;
            RecordWriter = recordWriter;
            UsingCommand = usingCommand;
            SecondRowFormat = secondRowFormat;
            RecordReader = recordReader;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SparkTransformFunctionExpr(SqlExpr name, SqlArgumentList argumentList, Option<HvRowFormat> firstRowFormat, Option<HvRecordReaderWriterClass> recordWriter, SparkUsingCommandOrScript usingCommand, Option<HvRowFormat> secondRowFormat, Option<HvRecordReaderWriterClass> recordReader, ref LocationInfo locationInfo)
            : this(ref locationInfo
                , MemberValidation(name, argumentList, usingCommand) ? name : null
                , argumentList
                , firstRowFormat
                , recordWriter
                , usingCommand
                , secondRowFormat
                , recordReader
            ) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SparkTransformFunctionExpr(ref LocationInfo locationInfo, SqlExpr name, SqlArgumentList argumentList, Option<HvRowFormat> firstRowFormat, Option<HvRecordReaderWriterClass> recordWriter, SparkUsingCommandOrScript usingCommand, Option<HvRowFormat> secondRowFormat, Option<HvRecordReaderWriterClass> recordReader)
            : base(ref locationInfo, name, argumentList)
        {
            _ = InitToken;
            FirstRowFormat = firstRowFormat;
            RecordWriter = recordWriter;
            UsingCommand = usingCommand;
            SecondRowFormat = secondRowFormat;
            RecordReader = recordReader;
        }

        #endregion // Constructors

        #region Error Constructors

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SparkTransformFunctionExpr(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { _ = InitToken; }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SparkTransformFunctionExpr(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }

        /// <summary>
        /// Passes true for isError, so a node built from a location alone is always an error node;
        /// NodeFactory uses this for location-based error nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SparkTransformFunctionExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SparkTransformFunctionExpr(PlainAtom node) : base(node) { _ = InitToken; }

        #endregion // Error Constructors

        #region Slots

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SparkConstants.TransformFunctionExpr; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case  0: return slot.Fill((ICompound) Name);
                case  1: return slot.Fill((ICompound) ArgumentList);
                case  2: return FirstRowFormat.Fill(ref slot);
                case  3: return RecordWriter.Fill(ref slot);
                case  4: return slot.Fill((ICompound) UsingCommand);
                case  5: return SecondRowFormat.Fill(ref slot);
                case  6: return RecordReader.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 7; } }

        #endregion // Slots

        #region NodeFactory

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SparkTransformFunctionExpr, Builder>
        {
            protected override SparkTransformFunctionExpr CreateErrorNode(
                ref LocationInfo location)
            {
                return new SparkTransformFunctionExpr(ref location);
            }

            protected override SparkTransformFunctionExpr CreateErrorNode(
                Sequence<PlainAtom> text)
            {
                return new SparkTransformFunctionExpr(text);
            }

            public override Builder CreateBuilder(SparkTransformFunctionExpr node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SparkTransformFunctionExpr, Builder> Factory
        {
            // The factory is created lazily on first access and then reused through the static
            // field below.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        private static NodeFactory factory;

        #endregion

        #region Copy

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override SqlFunctionExpr CopyFunctionExpr(SqlExpr name, SqlArgumentList argumentList, ICopyTrackerTokenSource trackerTokenSource) => Copy(name: name, argumentList: argumentList, trackerTokenSource: trackerTokenSource);

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SparkTransformFunctionExpr Copy(
            SqlExpr name = null, SqlArgumentList argumentList = null, Option<HvRowFormat>? firstRowFormat = null, Option<HvRecordReaderWriterClass>? recordWriter = null, SparkUsingCommandOrScript usingCommand = null, Option<HvRowFormat>? secondRowFormat = null, Option<HvRecordReaderWriterClass>? recordReader = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The new node is emitted through SparkEmit rather than a constructor. TrackCopy then
            // records the copy against trackerTokenSource, and the Builder relies on this when it
            // passes its CopyTrackerToken.
            SparkTransformFunctionExpr copy = SparkEmit.Instance.CreateTransformFunctionExpr(name ?? Name, argumentList ?? ArgumentList, firstRowFormat.HasValue ? firstRowFormat.Value : FirstRowFormat, recordWriter.HasValue ? recordWriter.Value : RecordWriter, usingCommand ?? UsingCommand, secondRowFormat.HasValue ? secondRowFormat.Value : SecondRowFormat, recordReader.HasValue ? recordReader.Value : RecordReader);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => SparkEmit.Instance.CreateTransformFunctionExpr(ctx.Apply(this.Name), ctx.Apply(this.ArgumentList), ctx.Apply(this.FirstRowFormat), ctx.Apply(this.RecordWriter), ctx.Apply(this.UsingCommand), ctx.Apply(this.SecondRowFormat), ctx.Apply(this.RecordReader));

        #endregion Copy

        #region Serialization

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SparkTransformFunctionExpr>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(
                SparkTransformFunctionExpr node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
                ctx.Write(node.ArgumentList);
                node.FirstRowFormat.Serialize(ctx);
                node.RecordWriter.Serialize(ctx);
                ctx.Write(node.UsingCommand);
                node.SecondRowFormat.Serialize(ctx);
                node.RecordReader.Serialize(ctx);
            }

            protected override SparkTransformFunctionExpr CreateObject(SerializerContext ctx)
            {
                return new SparkTransformFunctionExpr((SqlExpr) ctx.Read(), (SqlArgumentList) ctx.Read(), Option<HvRowFormat>.Read(ctx), Option<HvRecordReaderWriterClass>.Read(ctx), (SparkUsingCommandOrScript) ctx.Read(), Option<HvRowFormat>.Read(ctx), Option<HvRecordReaderWriterClass>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Returned by Serializer.Key as this node type's identifier in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723765327222L;

        #endregion Serialization

        #region Builder

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkTransformFunctionExpr>
        {
            private BaseBuilder.Member<SqlExpr> name;
            private BaseBuilder.Member<SqlArgumentList> argumentList;
            private BaseBuilder.Member<HvRowFormat> firstRowFormat;
            private BaseBuilder.Member<HvRecordReaderWriterClass> recordWriter;
            private BaseBuilder.Member<SparkUsingCommandOrScript> usingCommand;
            private BaseBuilder.Member<HvRowFormat> secondRowFormat;
            private BaseBuilder.Member<HvRecordReaderWriterClass> recordReader;

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override int TypeId { get { return SparkConstants.TransformFunctionExpr; } }

            public SqlExpr Name
            {
                get { return name.Value; }
                // The required members (Name, ArgumentList, UsingCommand) reject null in their
                // setters, while the optional members' setters accept null.
                set { name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
            }

            /// <summary>
            /// Gets a nested builder of the caller's chosen node and builder types for Name through
            /// the shared GetBuilder helper, which works on the field by reference.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref name); }

            public void SetNameBuilder<TNode>(IAstBuilder< TNode > builder) where TNode: SqlExpr => name.SetBuilder(builder, this);

            /// <summary>
            /// The static lambda returns a reference to the builder's own field, so the proxy reads
            /// and writes the Member in place without capturing state; the other Get…Slot methods
            /// follow the same pattern.
            /// </summary>
            public MemberProxy< SqlExpr> GetNameSlot() => CreateMemberProxy(this, static (SparkTransformFunctionExpr.Builder builder) => ref builder.name);

            public SqlArgumentList ArgumentList
            {
                get { return argumentList.Value; }
                set { argumentList.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ArgumentList value can't be null."), this); }
            }

            public TBuilder GetArgumentListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlArgumentList where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref argumentList); }

            /// <summary>
            /// Convenience overload that uses SqlArgumentList's own factory, so callers need not
            /// supply type arguments.
            /// </summary>
            public SqlArgumentList.Builder GetArgumentListBuilder() => GetArgumentListBuilder(SqlArgumentList.Factory);

            public void SetArgumentListBuilder<TNode>(IAstBuilder< TNode > builder) where TNode: SqlArgumentList => argumentList.SetBuilder(builder, this);

            public MemberProxy< SqlArgumentList> GetArgumentListSlot() => CreateMemberProxy(this, static (SparkTransformFunctionExpr.Builder builder) => ref builder.argumentList);

            public HvRowFormat FirstRowFormat
            {
                get { return firstRowFormat.Value; }
                set { firstRowFormat.SetValue(value, this); }
            }

            public TBuilder GetFirstRowFormatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : HvRowFormat where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref firstRowFormat); }

            public void SetFirstRowFormatBuilder<TNode>(IAstBuilder< TNode > builder) where TNode: HvRowFormat => firstRowFormat.SetBuilder(builder, this);

            public MemberProxy< HvRowFormat> GetFirstRowFormatSlot() => CreateMemberProxy(this, static (SparkTransformFunctionExpr.Builder builder) => ref builder.firstRowFormat);

            public HvRecordReaderWriterClass RecordWriter
            {
                get { return recordWriter.Value; }
                set { recordWriter.SetValue(value, this); }
            }

            public TBuilder GetRecordWriterBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : HvRecordReaderWriterClass where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref recordWriter); }

            public void SetRecordWriterBuilder<TNode>(IAstBuilder< TNode > builder) where TNode: HvRecordReaderWriterClass => recordWriter.SetBuilder(builder, this);

            public MemberProxy< HvRecordReaderWriterClass> GetRecordWriterSlot() => CreateMemberProxy(this, static (SparkTransformFunctionExpr.Builder builder) => ref builder.recordWriter);

            public SparkUsingCommandOrScript UsingCommand
            {
                get { return usingCommand.Value; }
                set { usingCommand.SetValue(value ?? throw new ArgumentNullException(nameof(value), "UsingCommand value can't be null."), this); }
            }

            public TBuilder GetUsingCommandBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SparkUsingCommandOrScript where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref usingCommand); }

            public void SetUsingCommandBuilder<TNode>(IAstBuilder< TNode > builder) where TNode: SparkUsingCommandOrScript => usingCommand.SetBuilder(builder, this);

            public MemberProxy< SparkUsingCommandOrScript> GetUsingCommandSlot() => CreateMemberProxy(this, static (SparkTransformFunctionExpr.Builder builder) => ref builder.usingCommand);

            public HvRowFormat SecondRowFormat
            {
                get { return secondRowFormat.Value; }
                set { secondRowFormat.SetValue(value, this); }
            }

            public TBuilder GetSecondRowFormatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : HvRowFormat where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref secondRowFormat); }

            public void SetSecondRowFormatBuilder<TNode>(IAstBuilder< TNode > builder) where TNode: HvRowFormat => secondRowFormat.SetBuilder(builder, this);

            public MemberProxy< HvRowFormat> GetSecondRowFormatSlot() => CreateMemberProxy(this, static (SparkTransformFunctionExpr.Builder builder) => ref builder.secondRowFormat);

            public HvRecordReaderWriterClass RecordReader
            {
                get { return recordReader.Value; }
                set { recordReader.SetValue(value, this); }
            }

            public TBuilder GetRecordReaderBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : HvRecordReaderWriterClass where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref recordReader); }

            public void SetRecordReaderBuilder<TNode>(IAstBuilder< TNode > builder) where TNode: HvRecordReaderWriterClass => recordReader.SetBuilder(builder, this);

            public MemberProxy< HvRecordReaderWriterClass> GetRecordReaderSlot() => CreateMemberProxy(this, static (SparkTransformFunctionExpr.Builder builder) => ref builder.recordReader);

            /// <summary>
            /// With an origin, the Builder copies the required members unconditionally and the
            /// optional ones only when present, so an absent optional member stays at the Member's
            /// default.
            /// </summary>
            public Builder(SparkTransformFunctionExpr origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    name.Value = origin.Name;
                    argumentList.Value = origin.ArgumentList;
                    if (origin.FirstRowFormat.HasValue)
                    {
                        firstRowFormat.Value = origin.FirstRowFormat.Value;
                    }
                    if (origin.RecordWriter.HasValue)
                    {
                        recordWriter.Value = origin.RecordWriter.Value;
                    }
                    usingCommand.Value = origin.UsingCommand;
                    if (origin.SecondRowFormat.HasValue)
                    {
                        secondRowFormat.Value = origin.SecondRowFormat.Value;
                    }
                    if (origin.RecordReader.HasValue)
                    {
                        recordReader.Value = origin.RecordReader.Value;
                    }
                }
            }

            protected override SparkTransformFunctionExpr BuildImpl()
            {
                // With an origin, every member is passed to Copy. Name and usingCommand come from
                // GetValue, and a null there makes Copy keep the origin's value. Each optional
                // member is wrapped with Option.New, and because those nullable arguments are
                // never null, the optional members are always taken from the builder and never
                // kept from the origin.
                if (base.Origin != null)
                {
                    return base.Origin.Copy(name: name.GetValue(), argumentList: argumentList.Builder?.Build() ?? argumentList.Value, firstRowFormat: Option.New(firstRowFormat.Builder?.Build() ?? firstRowFormat.Value), recordWriter: Option.New(recordWriter.Builder?.Build() ?? recordWriter.Value), usingCommand: usingCommand.GetValue(), secondRowFormat: Option.New(secondRowFormat.Builder?.Build() ?? secondRowFormat.Value), recordReader: Option.New(recordReader.Builder?.Build() ?? recordReader.Value), trackerTokenSource: this.CopyTrackerToken);
                }
                // Without an origin, the node is emitted from the builder's members. Named
                // arguments are evaluated in the order written, so Name and UsingCommand are read
                // before the nested builders run. An ArgumentNullException from a missing required
                // member is converted by GetMissingMemberException.
                try
                {
                    return SparkEmit.Instance.TransformFunctionExpr(name: name.GetValue(), usingCommand: usingCommand.GetValue(), argumentList: argumentList.Builder?.Build() ?? argumentList.Value, firstRowFormat: firstRowFormat.Builder?.Build() ?? firstRowFormat.Value, recordWriter: recordWriter.Builder?.Build() ?? recordWriter.Value, secondRowFormat: secondRowFormat.Builder?.Build() ?? secondRowFormat.Value, recordReader: recordReader.Builder?.Build() ?? recordReader.Value);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        #endregion Builder

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return SparkLanguageServices.Instance; } }
    }
}
