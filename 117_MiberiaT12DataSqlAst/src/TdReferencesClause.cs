/*
 * Represents a REFERENCES clause as an immutable syntax-tree node that holds a keyword and a name,
 * and supplies what creates, serializes, rebuilds and edits it. The validating constructors reject
 * null children. The unchecked constructor, which takes a filler integer, serves deserialization,
 * and the error constructors produce placeholder nodes for the factory. GetSlot exposes the two
 * children by index in the same order the serializer writes and reads them, so all three must stay
 * aligned. The nested Builder edits only the name, and BuildImpl either copies its origin node or
 * asks TdEmit for a new one.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using System.ComponentModel.Composition;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common;
    using Zenletia.Common.Tools;
    /// <summary>
    ///  TdReferencesClause
    /// </summary>
    public class TdReferencesClause : TdCompound, global::Miberia.AnsiSql.AST.ISqlRoutineCharacteristic
    {
        /// <summary>
        /// The new modifier hides the base type's NodeName constant with this node's own value.
        /// </summary>
        public new const string NodeName = "ReferencesClause";

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdReferencesClause(global::Miberia.AnsiSql.AST.SqlKeyword references, global::Miberia.AnsiSql.AST.SqlName referenceName) : this(MemberValidation(references, referenceName) ? references : null, referenceName, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlKeyword references, global::Miberia.AnsiSql.AST.SqlName referenceName)
        {
            var missing =
                references is null ? "References" :
                referenceName is null ? "ReferenceName" :
                null;

            if (missing is not null)
            {
                throw new global::System.ArgumentNullException(missing, "TdReferencesClause must not contain null members.");
            }

            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdReferencesClause(global::Miberia.AnsiSql.AST.SqlKeyword references, global::Miberia.AnsiSql.AST.SqlName referenceName, int __filler) : base(0)
        {
            this.References = references;
            this.ReferenceName = referenceName;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdReferencesClause(global::Miberia.AnsiSql.AST.SqlKeyword references, global::Miberia.AnsiSql.AST.SqlName referenceName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(references, referenceName) ? references : null, referenceName)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdReferencesClause(ref LocationInfo locationInfo,
                global::Miberia.AnsiSql.AST.SqlKeyword references, global::Miberia.AnsiSql.AST.SqlName referenceName) : base(ref locationInfo, false)
        {
            this.References = references;
            this.ReferenceName = referenceName;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdReferencesClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdReferencesClause(Sequence<PlainAtom> text) : base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdReferencesClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdReferencesClause(PlainAtom node) : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.ReferencesClause;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.References);
                case 1:
                    return slot.Fill(this.ReferenceName);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdReferencesClause, Builder> Factory => factory ?? (factory = new NodeFactory());

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdReferencesClause, Builder>
        {
            protected override TdReferencesClause CreateErrorNode(ref LocationInfo location)
            {
                return new TdReferencesClause(ref location);
            }

            protected override TdReferencesClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdReferencesClause(text);
            }

            public override Builder CreateBuilder(TdReferencesClause node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdReferencesClause>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes References, then ReferenceName; CreateObject reads them back in that order,
            /// so reordering one side without the other would cast the wrong child.
            /// </summary>
            protected override void WriteChildren(TdReferencesClause node, SerializerContext ctx)
            {
                ctx.Write(node.References);
                ctx.Write(node.ReferenceName);
            }

            protected override TdReferencesClause CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized children skip the null checks.
                return new TdReferencesClause((global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlName)ctx.Read(), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdReferencesClause>
        {
            /// <summary>
            /// Only the name is tracked as an editable member; the References keyword is not part
            /// of the builder.
            /// </summary>
            private BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlName> referenceName;

            public Builder(TdReferencesClause origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    this.referenceName.Value = origin.ReferenceName;
                }
            }

            public override int TypeId => TdConstants.ReferencesClause;

            public global::Miberia.AnsiSql.AST.SqlName ReferenceName
            {
                get => referenceName.Value;
                // Null is rejected at assignment rather than at build time.
                set => referenceName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "ReferenceName value can't be null."), this);
            }

            public TBuilder GetReferenceNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : global::Miberia.AnsiSql.AST.SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref referenceName);

            public void SetReferenceNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : global::Miberia.AnsiSql.AST.SqlName
                => referenceName.SetBuilder(builder, this);

            public MemberProxy<global::Miberia.AnsiSql.AST.SqlName> GetReferenceNameSlot() =>
                    BaseBuilder.CreateMemberProxy(this, static builder => ref builder.referenceName);

            /// <summary>
            /// With an origin, Copy keeps the origin's References keyword and swaps in the current
            /// name. Without one, TdEmit builds a new clause from the name and the builder's
            /// comments, and any ArgumentNullException from that call is rewrapped by
            /// GetMissingMemberException.
            /// </summary>
            protected override TdReferencesClause BuildImpl()
            {
                if (this.Origin is not null)
                {
                    return this.Origin.Copy(referenceName.GetValue(), CopyTrackerToken);
                }

                try
                {
                    return TdEmit.Instance.ReferencesClause(referenceName.GetValue(), Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        public readonly global::Miberia.AnsiSql.AST.SqlKeyword References;

        public readonly global::Miberia.AnsiSql.AST.SqlName ReferenceName;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdReferencesClause Copy(global::Miberia.AnsiSql.AST.SqlName referenceName = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // A null referenceName argument keeps the current name, so Copy cannot clear it;
            // References always carries over from this node.
            var result = TdEmit.Instance.CreateReferencesClause(this.References, referenceName ?? this.ReferenceName);
            // Links the new node to this one through the optional tracker token source.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            TdEmit.Instance.CreateReferencesClause(ctx.Apply(this.References), ctx.Apply(this.ReferenceName));

        /// <summary>
        /// The static initializer reads TdLanguageServices.InitToken, so that type is touched when
        /// this class's static fields are initialized.
        /// </summary>
        private static readonly Nil InitToken = TdLanguageServices.InitToken;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;

        private static NodeFactory factory;

        /// <summary>
        /// Key reported by Serializer for this node type.
        /// </summary>
        private const long uniqueKey = 639276723623466533L;
    }
}
