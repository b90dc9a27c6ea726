/*
 * Represents an ALTER VIEW statement as an immutable syntax-tree node holding the ALTER and VIEW
 * keywords, an optional IfExists part, the view name and one alter option. Nodes are built through
 * SqlEmit and validated in the internal constructors. Tree walkers see them as five ordered slots,
 * and they are rewritten through Copy, Replace or the nested Builder. The Serializer writes the
 * children in slot order and reads them back in that same order through the unvalidated protected
 * constructor. Error nodes made by NodeFactory carry only a location or raw text and leave the
 * member fields unassigned.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    [GrammarElement("ALTER VIEW")]
    [Category("DDL")]
    public class SqlAlterViewStatement : SqlAlterStatement, ISqlCodeUnit
    {
        public readonly SqlKeyword Alter;
        public readonly SqlKeyword View;
        /// <summary>
        /// Held as an Option, so an absent clause is an empty Option rather than a null field; it
        /// is the only member MemberValidation does not check.
        /// </summary>
        public readonly Option<SqlIfNotExists> IfExists;
        public readonly SqlName ViewName;
        public readonly ISqlAlterViewOption AlterViewOption;

        public const string NodeName = "AlterViewStatement";
        /// <summary>
        /// Created on the first read of Factory and cached here for every later read.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the nested Serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723485145744;

        /// <summary>
        /// Virtual, so a derived statement type can report a different category.
        /// </summary>
        public virtual string CodeUnitCategory => "VIEW";

        public override ElementKind GetElementKind()
        {
            return ElementKind.AlterView;
        }

        #region Constructors
        /// <summary>
        /// Validation runs inside the this(...) argument list, so it happens before any field is
        /// assigned; MemberValidation either throws or returns true, so the conditional always
        /// passes alter through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlAlterViewStatement(SqlKeyword alter, SqlKeyword view, Option<SqlIfNotExists> ifExists, SqlName viewName, ISqlAlterViewOption alterViewOption)
            : this(MemberValidation(alter, view, viewName, alterViewOption) ? alter : null, view, ifExists, viewName, alterViewOption, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword alter, SqlKeyword view, SqlName viewName, ISqlAlterViewOption alterViewOption)
        {
            // Names only the first null member, checked in the order Alter, View, ViewName,
            // AlterViewOption; for example, with both view and viewName null the exception names
            // "View".
            string missingMember = alter is null ? "Alter"
                : view is null ? "View"
                : viewName is null ? "ViewName"
                : alterViewOption is null ? "AlterViewOption"
                : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "SqlAlterViewStatement must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The __filler argument only gives this overload a signature distinct from the internal
        /// five-argument one; it assigns the members without validation and is the constructor the
        /// Serializer calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAlterViewStatement(SqlKeyword alter, SqlKeyword view, Option<SqlIfNotExists> ifExists, SqlName viewName, ISqlAlterViewOption alterViewOption, int __filler)
            : base(0)
        {
            Alter = alter;
            View = view;
            IfExists = ifExists;
            ViewName = viewName;
            AlterViewOption = alterViewOption;
        }

        /// <summary>
        /// Same validation as the first constructor, but it also records the source location and
        /// passes isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlAlterViewStatement(SqlKeyword alter, SqlKeyword view, Option<SqlIfNotExists> ifExists, SqlName viewName, ISqlAlterViewOption alterViewOption, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(alter, view, viewName, alterViewOption) ? alter : null, view, ifExists, viewName, alterViewOption)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlAlterViewStatement(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword view, Option<SqlIfNotExists> ifExists, SqlName viewName, ISqlAlterViewOption alterViewOption)
            : base(ref locationInfo, false)
        {
            Alter = alter;
            View = view;
            IfExists = ifExists;
            ViewName = viewName;
            AlterViewOption = alterViewOption;
        }

        /// <summary>
        /// Error-node constructors leave all five members unassigned; the overload taking only a
        /// location passes isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAlterViewStatement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Used by NodeFactory when an error node has to be built from raw atom text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlAlterViewStatement(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlAlterViewStatement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlAlterViewStatement(PlainAtom node)
            : base(node)
        {
        }
        #endregion

        #region AstType
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.AlterViewStatement; } }
        #endregion

        #region Slots
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order 0 to 4 must match SlotCount and the Serializer's write and read order;
            // IfExists fills the slot through its Option rather than being passed as a node.
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)Alter);
                case 1:
                    return slot.Fill((Atom)View);
                case 2:
                    return IfExists.Fill(ref slot);
                case 3:
                    return slot.Fill((ICompound)ViewName);
                case 4:
                    return slot.Fill((ICompound)AlterViewOption);
                default:
                    // Any index outside 0 to 4 throws.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }
        #endregion

        #region Factory and copy
        [ExcludeFromCodeCoverage]
        public static Factory<SqlAlterViewStatement, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null argument keeps the current value, so Copy cannot clear a member, and Alter and
        /// View are always taken from this node. ifExists is a nullable Option, so null means keep
        /// while an explicit empty Option replaces a present one. For example, Copy(viewName: n)
        /// gives a node with n and the original IfExists and AlterViewOption.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlAlterViewStatement Copy(Option<SqlIfNotExists>? ifExists = null, SqlName viewName = null, ISqlAlterViewOption alterViewOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlAlterViewStatement copy = SqlEmit.Instance.CreateAlterViewStatement(Alter, View, ifExists ?? IfExists, viewName ?? ViewName, alterViewOption ?? AlterViewOption);
            // Links the new node to this one, using the optional token source.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child passes through the replacer context, and the results are rebuilt into a
            // new node by SqlEmit.
            return SqlEmit.Instance.CreateAlterViewStatement(
                ctx.Apply<SqlKeyword>(Alter),
                ctx.Apply<SqlKeyword>(View),
                ctx.Apply<SqlIfNotExists>(IfExists),
                ctx.Apply<SqlName>(ViewName),
                ctx.Apply<ISqlAlterViewOption>(AlterViewOption));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlAlterViewStatement, Builder>
        {
            protected override SqlAlterViewStatement CreateErrorNode(ref LocationInfo location)
            {
                return new SqlAlterViewStatement(ref location);
            }

            protected override SqlAlterViewStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlAlterViewStatement(text);
            }

            public override Builder CreateBuilder(SqlAlterViewStatement node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Serialization
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlAlterViewStatement>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must mirror the read order in CreateObject, or the children are
            /// restored into the wrong members.
            /// </summary>
            protected override void WriteChildren(SqlAlterViewStatement node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Alter);
                ctx.Write<SqlKeyword>(node.View);
                node.IfExists.Serialize(ctx);
                ctx.Write<SqlName>(node.ViewName);
                ctx.Write<ISqlAlterViewOption>(node.AlterViewOption);
            }

            protected override SqlAlterViewStatement CreateObject(SerializerContext ctx)
            {
                // The trailing 0 selects the protected constructor, so deserialized nodes skip
                // MemberValidation.
                return new SqlAlterViewStatement(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    Option<SqlIfNotExists>.Read(ctx),
                    (SqlName)ctx.Read(),
                    (ISqlAlterViewOption)ctx.Read(),
                    0);
            }
        }
        #endregion

        #region Builder
        /// <summary>
        /// Keeps only IfExists, ViewName and AlterViewOption; the ALTER and VIEW keywords come from
        /// Origin when the builder has one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlAlterViewStatement>
        {
            private BaseBuilder.Member<SqlIfNotExists> ifExists;
            private BaseBuilder.Member<SqlName> viewName;
            private BaseBuilder.Member<ISqlAlterViewOption> alterViewOption;

            public Builder(SqlAlterViewStatement origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    // An empty IfExists on the origin leaves the builder member unset.
                    if (origin.IfExists.HasValue)
                    {
                        ifExists.Value = origin.IfExists.Value;
                    }
                    viewName.Value = origin.ViewName;
                    alterViewOption.Value = origin.AlterViewOption;
                }
            }

            public override int TypeId { get { return SqlConstants.AlterViewStatement; } }

            public SqlIfNotExists IfExists
            {
                get { return ifExists.Value; }
                // Unlike the ViewName and AlterViewOption setters, this setter accepts null.
                set { ifExists.SetValue(value, this); }
            }

            public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlIfNotExists
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlIfNotExists, TNode, TBuilder>(factory, ref ifExists);
            }

            public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlIfNotExists
            {
                ifExists.SetBuilder((IAstBuilder<SqlIfNotExists>)builder, this);
            }

            public MemberProxy<SqlIfNotExists> GetIfExistsSlot()
            {
                // The ref-returning lambda lets the proxy read and write the builder's field
                // itself.
                return CreateMemberProxy<Builder, SqlIfNotExists>(this, builder => ref builder.ifExists);
            }

            public SqlName ViewName
            {
                get { return viewName.Value; }
                set { viewName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ViewName value can't be null."), this); }
            }

            public TBuilder GetViewNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref viewName);
            }

            public void SetViewNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                viewName.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            public MemberProxy<SqlName> GetViewNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.viewName);
            }

            public ISqlAlterViewOption AlterViewOption
            {
                get { return alterViewOption.Value; }
                set { alterViewOption.SetValue(value ?? throw new ArgumentNullException(nameof(value), "AlterViewOption value can't be null."), this); }
            }

            public TBuilder GetAlterViewOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, ISqlAlterViewOption
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<ISqlAlterViewOption, TNode, TBuilder>(factory, ref alterViewOption);
            }

            public void SetAlterViewOptionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : class, ISqlAlterViewOption
            {
                alterViewOption.SetBuilder((IAstBuilder<ISqlAlterViewOption>)builder, this);
            }

            public MemberProxy<ISqlAlterViewOption> GetAlterViewOptionSlot()
            {
                return CreateMemberProxy<Builder, ISqlAlterViewOption>(this, builder => ref builder.alterViewOption);
            }

            /// <summary>
            /// A child builder takes precedence over a plain value: its Build() result is used, and
            /// ifExists.Value only when there is no builder or Build() returns null.
            /// </summary>
            protected override SqlAlterViewStatement BuildImpl()
            {
                if (Origin is not null)
                {
                    // With an origin, the node comes from Copy, so it keeps the origin's keywords
                    // and Comments is not passed on this path.
                    return Origin.Copy(
                        Option.New<SqlIfNotExists>(((IBuilder<SqlIfNotExists>)ifExists.Builder)?.Build() ?? ifExists.Value),
                        viewName.GetValue(),
                        alterViewOption.GetValue(),
                        CopyTrackerToken);
                }
                // Without an origin, SqlEmit builds the node, and an ArgumentNullException it
                // throws for a missing member is converted by GetMissingMemberException.
                try
                {
                    return SqlEmit.Instance.AlterViewStatement(
                        viewName.GetValue(),
                        alterViewOption.GetValue(),
                        ((IBuilder<SqlIfNotExists>)ifExists.Builder)?.Build() ?? ifExists.Value,
                        Comments);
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
