/*
 * Defines an immutable syntax-tree node with a required keyword node, an optional directory and an
 * optional file-name expression, exposed as slots 0, 1 and 2 in that order. The internal
 * constructors check that the keyword is not null and then chain to the protected constructors
 * that store the members. The error-node constructors keep only a location or text. The nested
 * Serializer writes and reads the children in keyword, directory, file-name order. The nested
 * Builder collects edits and, when built, either copies its origin or emits a new node through
 * OraEmit.Instance, which Copy and Replace also use.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    public class OraEtOutputFilesOption : OraCompound
    {
        /// <summary>
        /// This member is required, and both validating constructors throw ArgumentNullException
        /// when it is null; the error-node constructors leave it unassigned.
        /// </summary>
        public readonly OraBadDiscardLogfileKeyword Keyword;
        /// <summary>
        /// Directory and FileName are optional, so absence is expressed through Option rather than
        /// a null check, and they are never validated.
        /// </summary>
        public readonly Option<OraNameColon> Directory;
        public readonly Option<SqlExpr> FileName;
        public const string NodeName = @"EtOutputFilesOption";
        private static Factory<OraEtOutputFilesOption, Builder> factory;
        /// <summary>
        /// Serializer.Key returns this value to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723778491443;
        [ExcludeFromCodeCoverage]
        internal OraEtOutputFilesOption(OraBadDiscardLogfileKeyword keyword, Option<OraNameColon> directory, Option<SqlExpr> fileName) : this(MemberValidation(@keyword) ? @keyword : default(OraBadDiscardLogfileKeyword), directory, fileName, 0) { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraBadDiscardLogfileKeyword @keyword)
        {
            var nullName = (@keyword == null) ? "Keyword" : null;
            if (nullName != null) throw new System.ArgumentNullException(nullName, "OraEtOutputFilesOption must not contain null members.");
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected OraEtOutputFilesOption(OraBadDiscardLogfileKeyword keyword, Option<OraNameColon> directory, Option<SqlExpr> fileName, int __filler) : base(0)
        {
            this.Keyword = keyword;
            this.Directory = directory;
            this.FileName = fileName;
        }
        [ExcludeFromCodeCoverage]
        internal OraEtOutputFilesOption(OraBadDiscardLogfileKeyword keyword, Option<OraNameColon> directory, Option<SqlExpr> fileName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@keyword) ? @keyword : default(OraBadDiscardLogfileKeyword), directory, fileName) { }
        [ExcludeFromCodeCoverage]
        protected OraEtOutputFilesOption(ref LocationInfo locationInfo, OraBadDiscardLogfileKeyword keyword, Option<OraNameColon> directory, Option<SqlExpr> fileName) : base(ref locationInfo, false)
        {
            this.Keyword = keyword;
            this.Directory = directory;
            this.FileName = fileName;
        }
        [ExcludeFromCodeCoverage]
        protected OraEtOutputFilesOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal OraEtOutputFilesOption(Sequence<PlainAtom> @text) : base(@text) { }
        [ExcludeFromCodeCoverage]
        protected internal OraEtOutputFilesOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected OraEtOutputFilesOption(PlainAtom node) : base(node) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.EtOutputFilesOption; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Keyword);
                case 1: return this.Directory.Fill(ref slot);
                case 2: return this.FileName.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        [ExcludeFromCodeCoverage]
        public static Factory<OraEtOutputFilesOption, Builder> Factory
        {
            // The factory is created on first access and cached in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        [ExcludeFromCodeCoverage]
        public OraEtOutputFilesOption Copy(OraBadDiscardLogfileKeyword keyword = null, Option<OraNameColon>? directory = null, Option<SqlExpr>? fileName = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateEtOutputFilesOption(((keyword == null ? this.Keyword : keyword)), (directory.HasValue ? directory.Value : this.Directory), (fileName.HasValue ? fileName.Value : this.FileName));
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // The replacer context is applied to each member separately, and a new node is emitted
            // from the results.
            return OraEmit.Instance.CreateEtOutputFilesOption((ctx.Apply(this.Keyword)), (ctx.Apply(this.Directory)), (ctx.Apply(this.FileName)));
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraEtOutputFilesOption, Builder>
        {
            protected override OraEtOutputFilesOption CreateErrorNode(ref LocationInfo location) { return new OraEtOutputFilesOption(ref location); }
            protected override OraEtOutputFilesOption CreateErrorNode(Sequence<PlainAtom> @text) { return new OraEtOutputFilesOption(@text); }
            public override Builder CreateBuilder(OraEtOutputFilesOption node) { return new Builder(node); }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraEtOutputFilesOption>
        {
            public override long Key { get { return OraEtOutputFilesOption.uniqueKey; } }
            protected override void WriteChildren(OraEtOutputFilesOption node, SerializerContext ctx)
            {
                // The keyword is written first and the two options follow; CreateObject reads them
                // back in this same order.
                ctx.Write(node.Keyword);
                node.Directory.Serialize(ctx);
                node.FileName.Serialize(ctx);
            }
            protected override OraEtOutputFilesOption CreateObject(SerializerContext ctx)
            {
                // The stream is read as keyword, directory, file name, mirroring WriteChildren.
                return new OraEtOutputFilesOption((OraBadDiscardLogfileKeyword)ctx.Read(), Option<OraNameColon>.Read(ctx), Option<SqlExpr>.Read(ctx), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraEtOutputFilesOption>
        {
            /// <summary>
            /// The keyword is held directly, while directory and fileName are Member wrappers that
            /// can hold either a finished value or a child builder.
            /// </summary>
            OraBadDiscardLogfileKeyword keyword;
            Member<OraNameColon> directory;
            Member<SqlExpr> fileName;
            public Builder(OraEtOutputFilesOption origin = null) : base(origin)
            {
                // A builder without an origin starts with a null keyword and no optional values;
                // only the options present on the origin are copied in.
                if (origin == null) return;
                keyword = origin.Keyword;
                if (origin.Directory.HasValue) this.directory.Value = origin.Directory.Value;
                if (origin.FileName.HasValue) this.fileName.Value = origin.FileName.Value;
            }
            public override int TypeId { get { return OraConstants.EtOutputFilesOption; } }
            public OraBadDiscardLogfileKeyword Keyword
            {
                get { return this.keyword; }
                set
                {
                    // Null is rejected only when there is no origin. With an origin, a null
                    // keyword is accepted, and BuildImpl then passes null to Copy, which keeps the
                    // origin's keyword.
                    if ((this.Origin == null && value == null)) throw new System.ArgumentNullException("value", "Keyword value can't be null.");
                    this.keyword = value;
                    this.SetModified();
                }
            }
            public OraNameColon Directory
            {
                get { return this.directory.Value; }
                set { this.directory.SetValue(value, this); }
            }
            /// <summary>
            /// The builder obtained from the factory is stored in the directory member, so later
            /// edits made to it are picked up by BuildImpl.
            /// </summary>
            public TBuilder GetDirectoryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraNameColon where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref this.directory); }
            public OraNameColon.Builder GetDirectoryBuilder() { return GetDirectoryBuilder(OraNameColon.Factory); }
            public void SetDirectoryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraNameColon { this.directory.SetBuilder(builder, this); }
            /// <summary>
            /// The static lambda returns a reference to the directory field of the builder it
            /// receives, so the proxy reads and writes that member in place.
            /// </summary>
            public MemberProxy<OraNameColon> GetDirectorySlot() { return CreateMemberProxy(this, static b => ref b.directory); }
            public SqlExpr FileName
            {
                get { return this.fileName.Value; }
                set { this.fileName.SetValue(value, this); }
            }
            public TBuilder GetFileNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref this.fileName); }
            public void SetFileNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr { this.fileName.SetBuilder(builder, this); }
            public MemberProxy<SqlExpr> GetFileNameSlot() { return CreateMemberProxy(this, static b => ref b.fileName); }
            protected override OraEtOutputFilesOption BuildImpl()
            {
                if ((this.Origin != null))
                {
                    // For each option, a child builder's output takes priority over the stored
                    // value, and the result is wrapped with Option.New before being passed to
                    // Copy.
                    return this.Origin.Copy(keyword, Option.New(this.directory.Builder?.Build() ?? this.directory.Value), Option.New(this.fileName.Builder?.Build() ?? this.fileName.Value), CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.EtOutputFilesOption(this.keyword, this.directory.Builder?.Build() ?? this.directory.Value, this.fileName.Builder?.Build() ?? this.fileName.Value);
                }
                catch (System.ArgumentNullException ex)
                {
                    // An ArgumentNullException from the emitter is turned into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
