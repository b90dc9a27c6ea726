/*
 * Represents one ALTER statement action: RENAME ATTRIBUTE old name TO new name, optionally
 * followed by a CASCADE or RESTRICT keyword. The node holds five required syntax children and one
 * optional one. The constructors either check those children for null or build error nodes that
 * carry only location or raw text. Slot access, serialization and replacement all visit the
 * children in the same source order. The nested Builder edits the two names and the
 * CASCADE/RESTRICT choice, then produces a new node through Copy or PgEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    public class PgRenameAttributeTo : PgCompound, ISqlAlterStatementAction
    {
        public readonly SqlKeyword Rename;
        public readonly SqlKeyword Attribute;
        public readonly SqlName OldName;
        public readonly SqlKeyword To;
        public readonly SqlName NewName;
        /// <summary>
        /// The only member that may be absent; an empty Option means neither CASCADE nor RESTRICT
        /// was written, and it is never null-checked.
        /// </summary>
        public readonly Option<SqlCascadeRestrictKeyword> CascadeOrRestrict;
        public const string NodeName = "RenameAttributeTo";
        #region Node's constructor

        /// <summary>
        /// Constructor-initializer arguments are evaluated before the chained constructor runs, so
        /// MemberValidation either throws or returns true, and rename passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgRenameAttributeTo(SqlKeyword rename, SqlKeyword attribute, SqlName oldName, SqlKeyword to, SqlName newName, Option<SqlCascadeRestrictKeyword> cascadeOrRestrict)
            : this(MemberValidation(rename, attribute, oldName, to, newName) ? rename : null, attribute, oldName, to, newName, cascadeOrRestrict, 0)
        {}

        /// <summary>
        /// Checks the members in source order and reports the first null one by name;
        /// CascadeOrRestrict is not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword rename, SqlKeyword attribute, SqlName oldName, SqlKeyword to, SqlName newName)
        {
            if (rename == null) throw new ArgumentNullException("Rename", "PgRenameAttributeTo must not contain null members.");
            if (attribute == null) throw new ArgumentNullException("Attribute", "PgRenameAttributeTo must not contain null members.");
            if (oldName == null) throw new ArgumentNullException("OldName", "PgRenameAttributeTo must not contain null members.");
            if (to == null) throw new ArgumentNullException("To", "PgRenameAttributeTo must not contain null members.");
            if (newName == null) throw new ArgumentNullException("NewName", "PgRenameAttributeTo must not contain null members.");
            return true;
        }

        /// <summary>
        /// The trailing int only gives this overload a distinct signature; it skips validation and
        /// is the overload the serializer uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgRenameAttributeTo(SqlKeyword rename, SqlKeyword attribute, SqlName oldName, SqlKeyword to, SqlName newName, Option<SqlCascadeRestrictKeyword> cascadeOrRestrict, int __filler)
            : base(default(int))
        {
            this.Rename = rename;
            this.Attribute = attribute;
            this.OldName = oldName;
            this.To = to;
            this.NewName = newName;
            this.CascadeOrRestrict = cascadeOrRestrict;
        }

        /// <summary>
        /// Same validation as the overload without location, but the node also records where it
        /// appears in the source text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgRenameAttributeTo(SqlKeyword rename, SqlKeyword attribute, SqlName oldName, SqlKeyword to, SqlName newName, Option<SqlCascadeRestrictKeyword> cascadeOrRestrict, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(rename, attribute, oldName, to, newName) ? rename : null, attribute, oldName, to, newName, cascadeOrRestrict)
        {}

        /// <summary>
        /// Passing false to the base marks this as a normal node, not an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgRenameAttributeTo(ref LocationInfo locationInfo, SqlKeyword rename, SqlKeyword attribute, SqlName oldName, SqlKeyword to, SqlName newName, Option<SqlCascadeRestrictKeyword> cascadeOrRestrict)
            : base(ref locationInfo, false)
        {
            this.Rename = rename;
            this.Attribute = attribute;
            this.OldName = oldName;
            this.To = to;
            this.NewName = newName;
            this.CascadeOrRestrict = cascadeOrRestrict;
        }


        [ExcludeFromCodeCoverage]
        protected PgRenameAttributeTo(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

        [ExcludeFromCodeCoverage]
        protected internal PgRenameAttributeTo(Sequence<PlainAtom> text) : base(text) {}

        /// <summary>
        /// Builds an error node, with isError true, whose members all stay null; the factory uses
        /// it for a failed parse at a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgRenameAttributeTo(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected PgRenameAttributeTo(PlainAtom node) : base(node) {}
        
        #endregion
    
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.RenameAttributeTo; } }

        #region Slots

        /// <summary>
        /// Indices follow source order 0 to 5 and must stay in step with SlotCount; index 5 lets
        /// the Option fill the slot, so it can be empty, and any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
        switch (index)
        {
            case 0: return slot.Fill(Rename);
            case 1: return slot.Fill(Attribute);
            case 2: return slot.Fill(OldName);
            case 3: return slot.Fill(To);
            case 4: return slot.Fill(NewName);
            case 5: return CascadeOrRestrict.Fill(ref slot);
            default: throw new System.ArgumentException("Index out of bounds");
        }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 6; } }
        #endregion
        #region Node's Factory
        
        /// <summary>
        /// Supplies error nodes for both failure forms and builders seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgRenameAttributeTo, Builder>
        {
            protected override PgRenameAttributeTo CreateErrorNode(ref LocationInfo location)
            {
                return new PgRenameAttributeTo(ref location);
            }

            protected override PgRenameAttributeTo CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgRenameAttributeTo(text);
            }

            public override Builder CreateBuilder(PgRenameAttributeTo node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Created on first access of Factory and then reused.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<PgRenameAttributeTo, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        /// <summary>
        /// A null argument keeps this node's current value, so Copy can replace names or set a new
        /// CASCADE/RESTRICT but cannot remove an existing one; for example, Copy(newName: x) keeps
        /// OldName, the keywords and the option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgRenameAttributeTo Copy(SqlName oldName = null, SqlName newName = null, CascadeRestrictKeyword? cascadeOrRestrict = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var res = PgEmit.Instance.CreateRenameAttributeTo(Rename, Attribute, oldName ?? OldName, To, newName ?? NewName, cascadeOrRestrict.HasValue ? (SqlCascadeRestrictKeyword)cascadeOrRestrict.Value : CascadeOrRestrict);

            // Records res as a copy of this node under the given tracker token source.
            TrackCopy(res, trackerTokenSource);
            return res;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Every child, the keywords included, goes through the replacer context, and the
            // results are re-emitted as a new node.
            return PgEmit.Instance.CreateRenameAttributeTo(ctx.Apply(Rename), ctx.Apply(Attribute), ctx.Apply(OldName), ctx.Apply(To), ctx.Apply(NewName), ctx.Apply(CascadeOrRestrict));
        }
        #endregion
        #region Node's serializer
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgRenameAttributeTo>
        {
            /// <summary>
            /// Identifies this serializer for PgRenameAttributeTo data; the constant must stay the
            /// same for written data to be read back.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must match the read order in CreateObject, since the children are
            /// read back by position.
            /// </summary>
            protected override void WriteChildren(PgRenameAttributeTo node, SerializerContext ctx)
            {
            ctx.Write(node.Rename);
            ctx.Write(node.Attribute);
            ctx.Write(node.OldName);
            ctx.Write(node.To);
            ctx.Write(node.NewName);
            node.CascadeOrRestrict.Serialize(ctx);
            }
            protected override PgRenameAttributeTo CreateObject(SerializerContext ctx)
            {
            // C# evaluates arguments left to right, so the five Read calls and then Option.Read
            // take the children in the order they were written. The filler overload skips null
            // validation.
            return new PgRenameAttributeTo((SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), (SqlName) ctx.Read(), (SqlKeyword) ctx.Read(), (SqlName) ctx.Read(), Option<SqlCascadeRestrictKeyword>.Read(ctx), 0);
            }
        }
        private const long uniqueKey = 639276723731519360;
        #endregion
        #region Node's Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgRenameAttributeTo>
        {
            /// <summary>
            /// A Member holds either a finished SqlName or a nested builder that produces one.
            /// </summary>
            private Member<SqlName> oldName;
            public SqlName OldName
            {
                get { return oldName.Value; }
                set
                {
                    // Null cannot be assigned, but a member never set stays null until BuildImpl.
                    if (value == null) throw new System.ArgumentNullException("value", "OldName value can't be null.");
                    oldName.SetValue(value, this);
                }
            }
            public TBuilder GetOldNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.oldName);
            }
            public void SetOldNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.oldName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetOldNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.oldName);
            }
            private Member<SqlName> newName;
            public SqlName NewName
            {
                get { return newName.Value; }
                set
                {
                    if (value == null) throw new System.ArgumentNullException("value", "NewName value can't be null.");
                    newName.SetValue(value, this);
                }
            }
            public TBuilder GetNewNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.newName);
            }
            public void SetNewNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.newName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetNewNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.newName);
            }
            /// <summary>
            /// Stores only the keyword kind, not a node; null means no CASCADE/RESTRICT in the
            /// result.
            /// </summary>
            private Nullable<CascadeRestrictKeyword> cascadeOrRestrict;
            public Nullable<CascadeRestrictKeyword> CascadeOrRestrict
            {
                get { return cascadeOrRestrict; }
                set
                {
                    cascadeOrRestrict = value;
                    SetModified();
                }
            }
            /// <summary>
            /// Only the names and the CASCADE/RESTRICT kind are copied; the RENAME, ATTRIBUTE and
            /// TO keyword nodes cannot be edited through the builder and come from Origin when
            /// building.
            /// </summary>
            public Builder(PgRenameAttributeTo origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.oldName.Value = origin.OldName;
                    this.newName.Value = origin.NewName;
                    if (origin.CascadeOrRestrict.HasValue)
                    {
                        // Keeps only the Kind of the origin's keyword node, converted to the
                        // nullable enum used by the builder.
                        this.cascadeOrRestrict = (Miberia.AnsiSql.AST.CascadeRestrictKeyword?)origin.CascadeOrRestrict.Value.Kind;
                    }
                }
            }

            protected override PgRenameAttributeTo BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, the build goes through Copy unless an existing CASCADE/RESTRICT
                    // was cleared. The keyword nodes of the origin
                    // are kept, and any member left unset falls back to the origin's value.
                    if (this.cascadeOrRestrict == null && Origin.CascadeOrRestrict.HasValue)
                    {
                        // Copy would treat the null kind as "keep the existing one", so the node
                        // is emitted directly with an empty Option. For example, an origin ending
                        // in CASCADE, with CascadeOrRestrict set to null, builds without it.
                        var res = PgEmit.Instance.CreateRenameAttributeTo(Origin.Rename, Origin.Attribute, this.oldName.GetValue() ?? Origin.OldName, Origin.To, this.newName.GetValue() ?? Origin.NewName, default(Option<SqlCascadeRestrictKeyword>));
                        // Tracked the same way Copy would track it, so both branches record the
                        // origin link.
                        Origin.TrackCopy(res, CopyTrackerToken);
                        return res;
                    }
                    // Unset names come through as null, which Copy reads as "keep the origin's
                    // value".
                    return Origin.Copy(this.oldName.GetValue(), this.newName.GetValue(), this.cascadeOrRestrict, CopyTrackerToken);
                }
        
                try
                {
                    // Without an origin, only the two names, the optional kind and the builder's
                    // comments are passed; the keyword nodes are not taken from the builder.
                    return PgEmit.Instance.RenameAttributeTo(oldName.GetValue(), newName.GetValue(), cascadeOrRestrict, Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // A name that was never set reaches PgEmit as null, and the resulting
                    // ArgumentNullException is turned into the builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }

            /// <summary>
            /// Same constant as AstType, which ties the builder to this node kind.
            /// </summary>
            public override int TypeId { get { return PgConstants.RenameAttributeTo; } }
            #endregion
        }
    }
}
