/*
 * Defines an immutable syntax-tree node for a table action, derived from SqlAlterTableAction, with
 * two required children, EnableDisable and RowLevel. The internal constructors reject null
 * children before chaining to protected constructors that only store them, while the serializer
 * and the error paths use the unchecked or error constructors. GetSlot, the Serializer, Replace
 * and Copy all use the order EnableDisable then RowLevel. The nested Builder holds EnableDisable
 * as a plain field and RowLevel as a Member slot that can also carry a child builder, and on build
 * it either copies an origin node or asks PgEmit for a new one.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Pg.Sql.Ast
{
    public partial class PgAlterTableEnableDisableRowLevel : SqlAlterTableAction, IPgAst
    {
        public const string NodeName = "AlterTableEnableDisableRowLevel";

        /// <summary>
        /// Reported by the nested Serializer as its Key, which ties serialized records to this node
        /// type.
        /// </summary>
        private const long uniqueKey = 639276723731453357L;

        /// <summary>
        /// Both members are required, and the validating constructors throw ArgumentNullException
        /// if either is null.
        /// </summary>
        public readonly SqlEnableDisableKeyword EnableDisable;
        public readonly PgRowLevelSecurity RowLevel;

        #region Static initializer

        /// <summary>
        /// Copied from PgLanguageServices.InitToken in the static constructor so that type is
        /// initialized before this class is used; each instance constructor touches it with a
        /// discard.
        /// </summary>
        private static readonly Nil InitToken;
        static PgAlterTableEnableDisableRowLevel()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, before any field is stored,
        /// and since it returns true or throws, enableDisable is passed on unchanged.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PgAlterTableEnableDisableRowLevel(SqlEnableDisableKeyword enableDisable, PgRowLevelSecurity rowLevel)
            : this(MemberValidation(enableDisable, rowLevel) ? enableDisable : null, rowLevel, 0)
        {
        }
        /// <summary>
        /// EnableDisable is tested first, so when both arguments are null the exception names
        /// EnableDisable.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlEnableDisableKeyword enableDisable, PgRowLevelSecurity rowLevel)
        {
            string __ArgumentName = ((enableDisable == null) ? "EnableDisable" : (rowLevel == null) ? "RowLevel" : null);
            if (__ArgumentName != null)
            {
                throw new global::System.ArgumentNullException((__ArgumentName), "PgAlterTableEnableDisableRowLevel must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Stores the members without checks. The int parameter only separates this constructor
        /// from the validating one, and the Serializer reaches it with 0, so deserialized nodes are
        /// not null-checked.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgAlterTableEnableDisableRowLevel(SqlEnableDisableKeyword enableDisable, PgRowLevelSecurity rowLevel, int __filler)
            : base(0)
        {
            _ = InitToken;
            EnableDisable = enableDisable;
            RowLevel = rowLevel;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PgAlterTableEnableDisableRowLevel(SqlEnableDisableKeyword enableDisable, PgRowLevelSecurity rowLevel, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(enableDisable, rowLevel) ? enableDisable : null, rowLevel)
        {
        }
        /// <summary>
        /// Passes isError as false, so a node built here with its members is a regular node, unlike
        /// the location-only constructor below, which passes true.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgAlterTableEnableDisableRowLevel(ref LocationInfo locationInfo, SqlEnableDisableKeyword enableDisable, PgRowLevelSecurity rowLevel)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            EnableDisable = enableDisable;
            RowLevel = rowLevel;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgAlterTableEnableDisableRowLevel(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgAlterTableEnableDisableRowLevel(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgAlterTableEnableDisableRowLevel(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgAlterTableEnableDisableRowLevel(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        #endregion

        #region Properties

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get => PgConstants.AlterTableEnableDisableRowLevel; }
        /// <summary>
        /// Slot 0 is EnableDisable and slot 1 is RowLevel; any other index throws, and SlotCount is
        /// 2 to match.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            return index switch
            {
                0 => slot.Fill(EnableDisable),
                1 => slot.Fill(RowLevel),
                _ => throw new ArgumentException("Index out of bounds")
            };
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        #endregion

        #region Factory

        /// <summary>
        /// Hands generic code error nodes built from a location or from raw text, and builders
        /// seeded from an existing node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgAlterTableEnableDisableRowLevel, Builder>
        {
            protected override PgAlterTableEnableDisableRowLevel CreateErrorNode(ref LocationInfo location)
            {
                return new PgAlterTableEnableDisableRowLevel(ref location);
            }

            protected override PgAlterTableEnableDisableRowLevel CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgAlterTableEnableDisableRowLevel(text);
            }

            public override Builder CreateBuilder(PgAlterTableEnableDisableRowLevel node)
            {
                return new Builder(node);
            }
        }

        private static Factory<PgAlterTableEnableDisableRowLevel, Builder> factory;
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<PgAlterTableEnableDisableRowLevel, Builder> Factory
        {
            // Created on first access and reused afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// The MEF Export attribute publishes this serializer as an ISerializerDelegate.
        /// CreateObject reads the children in the order WriteChildren wrote them, and the casts
        /// assume that order.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgAlterTableEnableDisableRowLevel>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(PgAlterTableEnableDisableRowLevel node, SerializerContext ctx)
            {
                ctx.Write(node.EnableDisable);
                ctx.Write(node.RowLevel);
            }

            protected override PgAlterTableEnableDisableRowLevel CreateObject(SerializerContext ctx)
            {
                return new PgAlterTableEnableDisableRowLevel((SqlEnableDisableKeyword)ctx.Read(), (PgRowLevelSecurity)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// A null argument means keep the current value, so Copy never replaces a member with null.
        /// For example, Copy(rowLevel: r) gives a node with this node's EnableDisable and r, and
        /// the result is passed to TrackCopy with the token source.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PgAlterTableEnableDisableRowLevel Copy(SqlEnableDisableKeyword enableDisable = null, PgRowLevelSecurity rowLevel = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PgAlterTableEnableDisableRowLevel node = PgEmit.Instance.CreateAlterTableEnableDisableRowLevel(((enableDisable == null) ? EnableDisable : enableDisable), (rowLevel ?? RowLevel));

            TrackCopy(node, trackerTokenSource);
            return node;
        }
        /// <summary>
        /// Rebuilds the node from each child after ctx.Apply, in the same order as GetSlot.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateAlterTableEnableDisableRowLevel(ctx.Apply(EnableDisable), ctx.Apply(RowLevel));

        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services { get => PgLanguageServices.Instance; }

        #endregion

        #region Builder

        /// <summary>
        /// Mutable counterpart of the node, seeded from the origin's two members when one is given.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PgAlterTableEnableDisableRowLevel>
        {
            private SqlEnableDisableKeyword enableDisable;
            private Member<PgRowLevelSecurity> rowLevel;
            public Builder(PgAlterTableEnableDisableRowLevel origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    enableDisable = origin.EnableDisable;
                    rowLevel.Value = origin.RowLevel;
                }
            }
            public override int TypeId { get { return PgConstants.AlterTableEnableDisableRowLevel; } }
            public SqlEnableDisableKeyword EnableDisable
            {
                get { return enableDisable; }

                // Null is rejected only when there is no origin. With an origin, a null is kept
                // and BuildImpl hands it to Copy, which falls back to the origin's value: a
                // builder from node N with EnableDisable set to null builds a node carrying
                // N.EnableDisable.
                set
                {
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException(nameof(value), "EnableDisable value can't be null.");
                    }
                    enableDisable = value;
                    SetModified();
                }
            }
            public PgRowLevelSecurity RowLevel
            {
                get { return rowLevel.Value; }

                // Null is rejected whether or not there is an origin.
                set { rowLevel.SetValue(value ?? throw new ArgumentNullException(nameof(value), "RowLevel value can't be null."), this); }
            }
            public TBuilder GetRowLevelBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: PgRowLevelSecurity where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<PgRowLevelSecurity, TNode, TBuilder>(factory, ref rowLevel);
            }
            public void SetRowLevelBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PgRowLevelSecurity
            {
                rowLevel.SetBuilder((IAstBuilder<PgRowLevelSecurity>)builder, this);
            }
            public MemberProxy<PgRowLevelSecurity> GetRowLevelSlot()
            {
                // The static lambda returns a ref to the field, so the proxy reads and writes this
                // builder's rowLevel directly without capturing anything.
                return CreateMemberProxy<Builder, PgRowLevelSecurity>(this, static builder => ref builder.rowLevel);
            }
            /// <summary>
            /// With an origin, the result is a Copy that takes the builder's EnableDisable and
            /// RowLevel, and a pending child builder takes precedence over a stored RowLevel.
            /// Without an origin, PgEmit builds a new node, and an ArgumentNullException from that
            /// call is rethrown through GetMissingMemberException.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override PgAlterTableEnableDisableRowLevel BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(enableDisable, (rowLevel.Builder?.Build() ?? rowLevel.Value), CopyTrackerToken);
                }
                try
                {
                    return PgEmit.Instance.AlterTableEnableDisableRowLevel(enableDisable, (rowLevel.Builder?.Build() ?? rowLevel.Value));
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
