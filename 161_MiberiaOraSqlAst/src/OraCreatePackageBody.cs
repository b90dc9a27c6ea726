/*
 * Models a CREATE PACKAGE BODY statement, as its GrammarElement attribute names it, as a
 * syntax-tree node with five children: package start, property clauses, the IS/AS keyword,
 * declaration items and block end. Nodes come from validating constructors, the OraEmit factory,
 * the Builder or the Serializer, and NodeFactory makes error nodes. GetSlot,
 * Serializer.WriteChildren and Serializer.CreateObject all use the same child order. Copy and
 * Replace build new nodes through OraEmit. A Builder with an origin builds by copying that origin,
 * so members left null keep the origin's values.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Files the node under DDL and binds it to the CREATE PACKAGE BODY grammar element.
    /// </summary>
    [Category("DDL", true, false)]
    [GrammarElement("CREATE PACKAGE BODY", true, false)]
    public class OraCreatePackageBody: OraCreatePackage
    {
        public const string NodeName = "CreatePackageBody";
        /// <summary>
        /// Holds the factory once the Factory property first creates it.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Serializer.Key returns this value to identify this node type's serialized form.
        /// </summary>
        private const long uniqueKey = 639276723778477526L;

        /// <summary>
        /// Validating entry point. MemberValidation throws on the first null member, so the
        /// conditional can only pass packageStart through. The trailing 0 then selects the
        /// non-validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreatePackageBody(IOraCreatePackageStart packageStart, Sequence<IOraPropertyClause> packageProperties, OraIsAsKeyword isAsKeyword, Sequence<ISqlDeclarationItem> packageContent, OraCreatePackageBlockEnd packageBlockEnd)
            : this(MemberValidation(packageStart, packageProperties, isAsKeyword, packageContent, packageBlockEnd) ? packageStart : null, packageProperties, isAsKeyword, packageContent, packageBlockEnd, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(IOraCreatePackageStart packageStart, Sequence<IOraPropertyClause> packageProperties, OraIsAsKeyword isAsKeyword, Sequence<ISqlDeclarationItem> packageContent, OraCreatePackageBlockEnd packageBlockEnd)
        {
            // Members are checked in declaration order and only the first null is reported. If
            // isAsKeyword and packageContent are both null, the exception names IsAsKeyword.
            var memberName = packageStart == null ? "PackageStart" : packageProperties == null ? "PackageProperties" : isAsKeyword == null ? "IsAsKeyword" : packageContent == null ? "PackageContent" : packageBlockEnd == null ? "PackageBlockEnd" : null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "OraCreatePackageBody must not contain null members.");
            }
            // Returning a bool lets the check run inside a constructor-initializer expression.
            return true;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraCreatePackageBody, OraCreatePackageBody.Builder>
        {
            /// <summary>
            /// Error node that carries only a source location.
            /// </summary>
            protected override OraCreatePackageBody CreateErrorNode(ref LocationInfo location)
            {
                return new OraCreatePackageBody(ref location);
            }
            /// <summary>
            /// Error node built from raw text atoms.
            /// </summary>
            protected override OraCreatePackageBody CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraCreatePackageBody(text);
            }
            public override OraCreatePackageBody.Builder CreateBuilder(OraCreatePackageBody node)
            {
                return new OraCreatePackageBody.Builder(node);
            }
        }

        /// <summary>
        /// Non-validating overload. The extra int only makes its parameter list differ from the
        /// internal five-argument constructor. Serializer.CreateObject uses it, so deserialized
        /// nodes bypass MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreatePackageBody(IOraCreatePackageStart packageStart, Sequence<IOraPropertyClause> packageProperties, OraIsAsKeyword isAsKeyword, Sequence<ISqlDeclarationItem> packageContent, OraCreatePackageBlockEnd packageBlockEnd, int __filler): base(packageStart, packageProperties, isAsKeyword, packageContent, packageBlockEnd, 0)
        { }

        /// <summary>
        /// Same validation as the first constructor, but the node also keeps a source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreatePackageBody(IOraCreatePackageStart packageStart, Sequence<IOraPropertyClause> packageProperties, OraIsAsKeyword isAsKeyword, Sequence<ISqlDeclarationItem> packageContent, OraCreatePackageBlockEnd packageBlockEnd, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(packageStart, packageProperties, isAsKeyword, packageContent, packageBlockEnd) ? packageStart : null, packageProperties, isAsKeyword, packageContent, packageBlockEnd)
        { }

        [ExcludeFromCodeCoverage]
        protected OraCreatePackageBody(ref LocationInfo locationInfo, IOraCreatePackageStart packageStart, Sequence<IOraPropertyClause> packageProperties, OraIsAsKeyword isAsKeyword, Sequence<ISqlDeclarationItem> packageContent, OraCreatePackageBlockEnd packageBlockEnd): base(ref locationInfo, packageStart, packageProperties, isAsKeyword, packageContent, packageBlockEnd)
        { }

        /// <summary>
        /// Passes the caller's error flag straight to the base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreatePackageBody(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal OraCreatePackageBody(Sequence<PlainAtom> text): base(text)
        { }

        /// <summary>
        /// Always marks the node as an error, which is how NodeFactory builds location-only error
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraCreatePackageBody(ref LocationInfo locationInfo): base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected OraCreatePackageBody(PlainAtom node): base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Same constant that Builder.TypeId reports, so nodes and builders agree on their
            // type.
            get { return OraConstants.CreatePackageBody; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes follow child order: 0 start, 1 properties, 2 IS/AS keyword, 3 content,
            // 4 block end.
            switch (index)
            {
                case 0:
                    return slot.Fill(PackageStart);
                case 1:
                    // Sequence children fill the slot through the sequence itself rather than as
                    // one child.
                    return PackageProperties.Fill(ref slot);
                case 2:
                    return slot.Fill(IsAsKeyword);
                case 3:
                    return PackageContent.Fill(ref slot);
                case 4:
                    return slot.Fill(PackageBlockEnd);
                // Any index outside 0 to 4 is rejected, in line with SlotCount.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must match the number of cases GetSlot handles.
            get { return 5; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OraCreatePackageBody, Builder> Factory
        {
            // Created on first access and kept in the static field afterwards.
            get { return (factory ?? (factory = new NodeFactory())); }
        }

        [ExcludeFromCodeCoverage]
        protected override OraCreatePackage CopyCreatePackage(IOraCreatePackageStart packageStart, Sequence<IOraPropertyClause> packageProperties, OraIsAsKeyword isAsKeyword, Sequence<ISqlDeclarationItem> packageContent, OraCreatePackageBlockEnd packageBlockEnd, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Lets base-class copying of a package node produce this body type through the typed
            // Copy.
            return Copy(packageStart, packageProperties, isAsKeyword, packageContent, packageBlockEnd, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public OraCreatePackageBody Copy(IOraCreatePackageStart packageStart = null, Sequence<IOraPropertyClause> packageProperties = null, OraIsAsKeyword isAsKeyword = null, Sequence<ISqlDeclarationItem> packageContent = null, OraCreatePackageBlockEnd packageBlockEnd = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Each null argument keeps the current child, so Copy cannot clear a member.
            // Copy(isAsKeyword: k) returns a node with k and the same other four children.
            var node = OraEmit.Instance.CreateCreatePackageBody(
                packageStart ?? PackageStart,
                packageProperties ?? PackageProperties,
                isAsKeyword ?? IsAsKeyword,
                packageContent ?? PackageContent,
                packageBlockEnd ?? PackageBlockEnd);
            // Hands the new node and the token source to TrackCopy; the token source is null
            // unless the caller supplies one.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer over each child in slot order and emits a new node from the
            // results.
            return OraEmit.Instance.CreateCreatePackageBody(ctx.Apply(PackageStart), ctx.Apply(PackageProperties), ctx.Apply(IsAsKeyword), ctx.Apply(PackageContent), ctx.Apply(PackageBlockEnd));
        }

        /// <summary>
        /// Exported as an ISerializerDelegate so composition can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraCreatePackageBody>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(OraCreatePackageBody node, SerializerContext ctx)
            {
                // This write order must match the read order in CreateObject, or children would be
                // cast to the wrong types.
                ctx.Write(node.PackageStart);
                node.PackageProperties.Serialize(ctx);
                ctx.Write(node.IsAsKeyword);
                node.PackageContent.Serialize(ctx);
                ctx.Write(node.PackageBlockEnd);
            }

            protected override OraCreatePackageBody CreateObject(SerializerContext ctx)
            {
                // Reads children in write order and uses the 0-filler constructor, so no null
                // validation happens here.
                return new OraCreatePackageBody((IOraCreatePackageStart)ctx.Read(), Sequence<IOraPropertyClause>.Read(ctx), (OraIsAsKeyword)ctx.Read(), Sequence<ISqlDeclarationItem>.Read(ctx), (OraCreatePackageBlockEnd)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        new public class Builder : CompoundBuilder<OraCreatePackageBody>
        {
            /// <summary>
            /// With an origin, the builder starts from that node's children. Without one, every
            /// member starts empty.
            /// </summary>
            public Builder(OraCreatePackageBody origin = null): base(origin)
            {
                if (origin != null)
                {
                    // Start and block end go into Member wrappers, which can hold either a value
                    // or a nested builder.
                    this.packageStart.Value = origin.PackageStart;
                    this.packageProperties = origin.PackageProperties;
                    this.isAsKeyword = origin.IsAsKeyword;
                    this.packageContent = origin.PackageContent;
                    this.packageBlockEnd.Value = origin.PackageBlockEnd;
                }
            }

            public override int TypeId
            {
                get { return OraConstants.CreatePackageBody; }
            }

            private Member<IOraCreatePackageStart> packageStart;
            public IOraCreatePackageStart PackageStart
            {
                get { return this.packageStart.Value; }
                // The throw expression rejects null before SetValue is reached.
                set { this.packageStart.SetValue(value ?? throw new ArgumentNullException("value", "PackageStart value can't be null."), this); }
            }
            public TBuilder GetPackageStartBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, IOraCreatePackageStart
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the member by ref so GetBuilder can store a nested builder in the field
                // itself.
                return GetBuilder(factory, ref packageStart);
            }
            public void SetPackageStartBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : class, IOraCreatePackageStart
            {
                packageStart.SetBuilder(builder, this);
            }
            public MemberProxy<IOraCreatePackageStart> GetPackageStartSlot()
            {
                // The static lambda returns a ref to the field, so the proxy reads and writes the
                // builder's member in place.
                return CreateMemberProxy(this, static (builder) => ref builder.packageStart);
            }

            private SequenceBuilder<IOraPropertyClause> packagePropertiesBuilder;
            public SequenceBuilder<IOraPropertyClause> PackagePropertiesBuilder
            {
                // Created lazily from the current sequence. In BuildImpl its result takes priority
                // over the plain sequence.
                get { return packagePropertiesBuilder ?? (packagePropertiesBuilder = CreateSequenceBuilder(packageProperties)); }
            }
            private Sequence<IOraPropertyClause> packageProperties;
            public Sequence<IOraPropertyClause> PackageProperties
            {
                get { return packageProperties; }
                // Dropping the builder makes BuildImpl use the newly assigned sequence, discarding
                // edits made through the old builder.
                set { packageProperties = value; SetModified(); packagePropertiesBuilder = null; }
            }

            private OraIsAsKeyword isAsKeyword;
            public OraIsAsKeyword IsAsKeyword
            {
                get { return isAsKeyword; }
                set
                {
                    // Null is accepted only when an origin exists, because Copy then keeps the
                    // origin's keyword. Without an origin, null would leave the node without the
                    // keyword.
                    if (Origin == null && value == null) throw new ArgumentNullException("value", "IsAsKeyword value can't be null.");
                    isAsKeyword = value; SetModified();
                }
            }

            private SequenceBuilder<ISqlDeclarationItem> packageContentBuilder;
            public SequenceBuilder<ISqlDeclarationItem> PackageContentBuilder
            {
                get { return packageContentBuilder ?? (packageContentBuilder = CreateSequenceBuilder(packageContent)); }
            }
            private Sequence<ISqlDeclarationItem> packageContent;
            public Sequence<ISqlDeclarationItem> PackageContent
            {
                get { return packageContent; }
                // As with properties, assigning a sequence discards any pending sequence-builder
                // edits.
                set { packageContent = value; SetModified(); packageContentBuilder = null; }
            }

            private Member<OraCreatePackageBlockEnd> packageBlockEnd;
            public OraCreatePackageBlockEnd PackageBlockEnd
            {
                get { return this.packageBlockEnd.Value; }
                // Same null rejection as PackageStart.
                set { this.packageBlockEnd.SetValue(value ?? throw new ArgumentNullException("value", "PackageBlockEnd value can't be null."), this); }
            }
            public TBuilder GetPackageBlockEndBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraCreatePackageBlockEnd
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref packageBlockEnd);
            }
            public void SetPackageBlockEndBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraCreatePackageBlockEnd
            {
                packageBlockEnd.SetBuilder(builder, this);
            }
            public MemberProxy<OraCreatePackageBlockEnd> GetPackageBlockEndSlot()
            {
                // Same ref-returning pattern as GetPackageStartSlot.
                return CreateMemberProxy(this, static (builder) => ref builder.packageBlockEnd);
            }

            protected override OraCreatePackageBody BuildImpl()
            {
                // Copying from the origin means any member still null falls back to the origin's
                // child.
                if (Origin != null)
                {
                    // A nested block-end builder, if set, wins over the stored value; the same
                    // holds for the sequence builders.
                    return Origin.Copy(
                        packageStart.GetValue(),
                        packagePropertiesBuilder?.Build() ?? packageProperties,
                        isAsKeyword,
                        packageContentBuilder?.Build() ?? packageContent,
                        packageBlockEnd.Builder?.Build() ?? packageBlockEnd.Value,
                        CopyTrackerToken);
                }
                try
                {
                    // CreatePackageBody takes isAsKeyword before packageProperties, unlike
                    // CreateCreatePackageBody, so the argument order here differs from Copy.
                    return OraEmit.Instance.CreatePackageBody(packageStart.GetValue(),
                        isAsKeyword,
                        packagePropertiesBuilder?.Build() ?? packageProperties,
                        packageContentBuilder?.Build() ?? packageContent,
                        packageBlockEnd.Builder?.Build() ?? packageBlockEnd.Value);
                }
                catch (ArgumentNullException ex)
                {
                    // Converts a null-member failure into the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
        /// <summary>
        /// Category text reported for this node's code unit.
        /// </summary>
        public override string CodeUnitCategory => "PACKAGE BODY";
        /// <summary>
        /// Element kind matching the CreatePackageBody type constant.
        /// </summary>
        public override ElementKind GetElementKind() => ElementKind.CreatePackageBody;
    }
}
