/*
 * Represents an ALTER PACKAGE statement as an immutable syntax-tree node with four children: the
 * ALTER and PACKAGE keywords, the package name and an alter action. The internal constructors
 * check that no child is null and then chain to protected constructors that only store the
 * children. The error constructors build nodes from a location or from raw text and leave the
 * children unset. GetSlot exposes the children by index in source order, and the nested Serializer
 * writes and reads them in that same order. Copy, Replace and the Builder all produce new nodes
 * through OraEmit rather than changing this one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    [GrammarElement("ALTER PACKAGE", true, false)]
    [Category("DDL", true, false)]
    public class OraAlterPackage : SqlAlterStatement, ISqlCodeUnit
    {
        public string CodeUnitCategory => "PACKAGE";

        public ElementKind GetElementKind() => AnsiSql.AST.ElementKind.AlterPackage;

        public readonly SqlKeyword Alter;
        public readonly OraKeyword Package;
        public readonly SqlName PackageName;
        public readonly ISqlAlterStatementAction Action;

        public const string NodeName = "AlterPackage";
        private static readonly Nil InitToken = OraLanguageServices.InitToken;

        [ExcludeFromCodeCoverage]
        internal OraAlterPackage(SqlKeyword alter, OraKeyword package, SqlName packageName, ISqlAlterStatementAction action)
            : this(MemberValidation(alter, package, packageName, action) ? alter : default, package, packageName, action, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword alter, OraKeyword package, SqlName packageName, ISqlAlterStatementAction action)
        {
            // Members are tested in declaration order, so only the first null is named. For
            // example, if both package and action are null, the exception reports Package.
            var missing =
                alter == null ? nameof(Alter) :
                package == null ? nameof(Package) :
                packageName == null ? nameof(PackageName) :
                action == null ? nameof(Action) :
                null;
            if (missing != null) throw new ArgumentNullException(missing, $"{nameof(OraAlterPackage)} must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected OraAlterPackage(SqlKeyword alter, OraKeyword package, SqlName packageName, ISqlAlterStatementAction action, int __filler)
            : base(0)
        {
            // Reading the static field guarantees that its initializer, which reads
            // OraLanguageServices.InitToken, has run before the node is used.
            _ = InitToken;
            Alter = alter;
            Package = package;
            PackageName = packageName;
            Action = action;
        }

        [ExcludeFromCodeCoverage]
        internal OraAlterPackage(SqlKeyword alter, OraKeyword package, SqlName packageName, ISqlAlterStatementAction action, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(alter, package, packageName, action) ? alter : default, package, packageName, action) { }

        [ExcludeFromCodeCoverage]
        protected OraAlterPackage(ref LocationInfo locationInfo, SqlKeyword alter, OraKeyword package, SqlName packageName, ISqlAlterStatementAction action)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Alter = alter;
            Package = package;
            PackageName = packageName;
            Action = action;
        }

        /// <summary>
        /// Constructs an error node. The children stay null, and isError is passed through to the
        /// base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterPackage(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal OraAlterPackage(Sequence<PlainAtom> text) : base(text) => _ = InitToken;

        [ExcludeFromCodeCoverage]
        protected internal OraAlterPackage(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraAlterPackage(PlainAtom node) : base(node) => _ = InitToken;

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.AlterPackage;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill((Atom)Alter);
                case 1: return slot.Fill((Atom)Package);
                case 2: return slot.Fill((ICompound)PackageName);
                case 3: return slot.Fill((ICompound)Action);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        [ExcludeFromCodeCoverage]
        public static Factory<OraAlterPackage, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public OraAlterPackage Copy(SqlName packageName = null, ISqlAlterStatementAction action = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateAlterPackage(Alter, Package, packageName ?? PackageName, action ?? Action);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance.CreateAlterPackage(ctx.Apply(Alter), ctx.Apply(Package), ctx.Apply(PackageName), ctx.Apply(Action));

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;

        /// <summary>
        /// Identifies this node type in serialized data; the Serializer returns this value as its
        /// Key.
        /// </summary>
        private const long uniqueKey = 639276723778324086L;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraAlterPackage, Builder>
        {
            protected override OraAlterPackage CreateErrorNode(ref LocationInfo location)
            {
                return new OraAlterPackage(ref location);
            }

            protected override OraAlterPackage CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraAlterPackage(text);
            }

            public override Builder CreateBuilder(OraAlterPackage node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraAlterPackage>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(OraAlterPackage node, SerializerContext ctx)
            {
                // The write order here must match the read order in CreateObject, because the
                // children are stored without names.
                ctx.Write(node.Alter);
                ctx.Write(node.Package);
                ctx.Write(node.PackageName);
                ctx.Write(node.Action);
            }

            protected override OraAlterPackage CreateObject(SerializerContext ctx)
            {
                // Reads the children in the order they were written. It uses the overload that
                // stores them without the null check.
                return new OraAlterPackage((SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), (SqlName)ctx.Read(), (ISqlAlterStatementAction)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraAlterPackage>
        {
            /// <summary>
            /// Only the package name and the action can be edited. The keywords come from the
            /// origin when BuildImpl copies it, and from OraEmit otherwise.
            /// </summary>
            public Builder(OraAlterPackage origin = null) : base(origin)
            {
                if (origin != null)
                {
                    packageName.Value = origin.PackageName;
                    action.Value = origin.Action;
                }
            }

            public override int TypeId => OraConstants.AlterPackage;

            private Member<SqlName> packageName;

            public SqlName PackageName
            {
                get { return packageName.Value; }
                // The setters reject null. In Copy, by contrast, a null parameter means "keep the
                // existing value".
                set { packageName.SetValue(value ?? throw new ArgumentNullException("value", "PackageName value can't be null."), this); }
            }

            public TBuilder GetPackageNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref packageName);

            public void SetPackageNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
                => packageName.SetBuilder(builder, this);

            /// <summary>
            /// Returns a proxy bound by reference to the packageName member, so edits made through
            /// the proxy change this builder.
            /// </summary>
            public MemberProxy<SqlName> GetPackageNameSlot() => CreateMemberProxy(this, b => ref b.packageName);

            private Member<ISqlAlterStatementAction> action;

            public ISqlAlterStatementAction Action
            {
                get { return action.Value; }
                set { action.SetValue(value ?? throw new ArgumentNullException("value", "Action value can't be null."), this); }
            }

            public TBuilder GetActionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISqlAlterStatementAction where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref action);

            public void SetActionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlAlterStatementAction
                => action.SetBuilder(builder, this);

            /// <summary>
            /// Returns a proxy bound by reference to the action member, in the same way as the
            /// package name slot.
            /// </summary>
            public MemberProxy<ISqlAlterStatementAction> GetActionSlot() => CreateMemberProxy(this, b => ref b.action);

            protected override OraAlterPackage BuildImpl()
            {
                // When an origin exists, the result is a copy of it with the current member
                // values. Any member left null falls back to the origin's value, and the copy is
                // tracked with the builder's token.
                if (Origin != null)
                    return Origin.Copy(packageName.GetValue(), action.GetValue(), CopyTrackerToken);

                try
                {
                    // Without an origin, OraEmit creates a new node from the two members and the
                    // builder's comments. An ArgumentNullException raised for an unset member is
                    // converted by GetMissingMemberException.
                    return OraEmit.Instance.AlterPackage(packageName.GetValue(), action.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
