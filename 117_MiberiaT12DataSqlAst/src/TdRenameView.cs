/*
 * Models a RENAME VIEW statement as an immutable syntax node with five children: two keywords, the
 * old name, the AS or TO keyword and the new name. Public creation checks that every child is
 * non-null before storing it, while error-node and deserialization paths skip that check. GetSlot,
 * the Serializer and Replace all walk the children in the same fixed order, so any member added or
 * reordered must be changed in all three together. The nested Builder edits only the two names and
 * the AS/TO keyword; it either copies an existing node or asks TdEmit for a new one.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;

    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode.Attributes;

    
    using SnowFlake.Common.Script.Ast;
    
    /// <summary>
    /// [ * ] RENAME VIEW >name< [ AS | TO ] >new_name<
    /// </summary>
    [CategoryAttribute("DDL")]
    [GrammarElementAttribute("RENAME VIEW")]
    public class TdRenameView
        : SqlDataDefinitionLanguage
        , IT12DataAst
        , ISqlCodeUnit
    {
        /// <summary>
        /// Code unit category for this node; views are also reported through GetElementKind as
        /// ElementKind.RenameView.
        /// </summary>
        public string CodeUnitCategory => "VIEW";
        
        /// <summary>
        /// Children in source order; this order is the slot order (0 to 4) and the serialization
        /// order.
        /// </summary>
        public readonly SqlKeyword Rename;
        public readonly SqlKeyword View;
        public readonly SqlName OldName;
        public readonly TdAsOrToKeyword RenameAsTo;
        public readonly SqlName NewName; 
        public ElementKind GetElementKind() => ElementKind.RenameView;

        /// <summary>
        /// Each constructor reads this field so that the type's static initializer, which reads
        /// TdLanguageServices.InitToken, has run before any node exists.
        /// </summary>
        private static readonly Nil InitToken = TdLanguageServices.InitToken;
        /// <summary>
        /// Created on first access of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key, which tags this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723624249171L;

        /// <summary>
        /// MemberValidation runs inside the constructor initializer because no statement can run
        /// before the chained call; it returns true, so rename passes through unchanged or the call
        /// throws first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdRenameView(
            SqlKeyword rename,
            SqlKeyword view,
            SqlName oldName,
            TdAsOrToKeyword renameAsTo,
            SqlName newName)
            : this(MemberValidation(rename, view, oldName, renameAsTo, newName) ? rename : null, view, oldName, renameAsTo, newName, 0)
        {
        }

        /// <summary>
        /// Checks the members in declaration order and reports the first null one, so if both
        /// rename and view are null the exception names "Rename".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword rename,
            SqlKeyword view,
            SqlName oldName,
            TdAsOrToKeyword renameAsTo,
            SqlName newName)
        {
            string paramName =
                rename == null ? nameof(Rename) :
                view == null ? nameof(View) :
                oldName == null ? nameof(OldName) :
                renameAsTo == null ? nameof(RenameAsTo) :
                newName == null ? nameof(NewName) :
                null;
            if (paramName != null) throw new ArgumentNullException(paramName, "TdRenameView must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int only gives this signature a different shape from the validating internal
        /// constructor; it stores the children without any null check, as the Serializer needs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdRenameView(
            SqlKeyword rename,
            SqlKeyword view,
            SqlName oldName,
            TdAsOrToKeyword renameAsTo,
            SqlName newName,
            int __filler)
            : base(0)
        {
            _ = InitToken;
            this.Rename = rename;
            this.View = view;
            this.OldName = oldName;
            this.RenameAsTo = renameAsTo;
            this.NewName = newName;
        }

        /// <summary>
        /// Same validation as the plain internal constructor, but it also records the source
        /// location and marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdRenameView(
            SqlKeyword rename,
            SqlKeyword view,
            SqlName oldName,
            TdAsOrToKeyword renameAsTo,
            SqlName newName,
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(rename, view, oldName, renameAsTo, newName) ? rename : null, view, oldName, renameAsTo, newName)
        {
        }

        /// <summary>
        /// Validation has already run in the caller, so this only stores the location and the
        /// children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdRenameView(
            ref LocationInfo locationInfo,
            SqlKeyword rename,
            SqlKeyword view,
            SqlName oldName,
            TdAsOrToKeyword renameAsTo,
            SqlName newName)
            : base(ref locationInfo, isError: false)
        {
            _ = InitToken;
            this.Rename = rename;
            this.View = view;
            this.OldName = oldName;
            this.RenameAsTo = renameAsTo;
            this.NewName = newName;
        }

        /// <summary>
        /// These constructors make error nodes that keep all five children null; code that reads
        /// the fields of an error node must allow for that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdRenameView(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Used by NodeFactory for an error node built from raw text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdRenameView(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// The location-only form always passes isError true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdRenameView(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdRenameView(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.RenameView;
        /// <summary>
        /// Index 0 is Rename and index 4 is NewName; any index outside 0 to 4 throws, which matches
        /// SlotCount of 5.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Rename);
                case 1: return slot.Fill(this.View);
                case 2: return slot.Fill(this.OldName);
                case 3: return slot.Fill(this.RenameAsTo);
                case 4: return slot.Fill(this.NewName);
                default: throw new ArgumentException("Index out of bounds");
            };
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;
        
        [ExcludeFromCodeCoverage]
        public static Factory<TdRenameView, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Rename and View are always taken from this node; each other argument that is null keeps
        /// the current value, so Copy(newName: n) changes only NewName.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdRenameView Copy(SqlName oldName = null, TdAsOrToKeyword renameAsTo = null, SqlName newName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = TdEmit.Instance.CreateRenameView(this.Rename, this.View, oldName ?? this.OldName, renameAsTo == null ? this.RenameAsTo : renameAsTo, newName ?? this.NewName);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Each child is passed through the replacer context and the node is rebuilt with TdEmit,
        /// so the new node's children reflect any replacements made below it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateRenameView(
                ctx.Apply(this.Rename),
                ctx.Apply(this.View),
                ctx.Apply(this.OldName),
                ctx.Apply(this.RenameAsTo),
                ctx.Apply(this.NewName));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;

        public const string NodeName = "RenameView";

        /// <summary>
        /// Error nodes come from the location-only or text constructors; a builder made from a node
        /// starts from that node's values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdRenameView, Builder>
        {
            protected override TdRenameView CreateErrorNode(ref LocationInfo location) => new TdRenameView(ref location);
            protected override TdRenameView CreateErrorNode(Sequence<PlainAtom> text) => new TdRenameView(text);
            public override Builder CreateBuilder(TdRenameView node) => new Builder(node);
        }

        /// <summary>
        /// Reads must follow the exact order of the writes, because CreateObject casts each value
        /// by its position.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdRenameView>
        {
            public override long Key => uniqueKey;
            
            protected override void WriteChildren(TdRenameView node, SerializerContext ctx)
            {
                ctx.Write(node.Rename);
                ctx.Write(node.View);
                ctx.Write(node.OldName);
                ctx.Write(node.RenameAsTo);
                ctx.Write(node.NewName);
            }

            protected override TdRenameView CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so a null child read back from the stream is stored
                // without an exception.
                return new TdRenameView(
                    (SqlKeyword) ctx.Read(),
                    (SqlKeyword) ctx.Read(),
                    (SqlName) ctx.Read(),
                    (TdAsOrToKeyword) ctx.Read(),
                    (SqlName) ctx.Read(),
                    0);
            }
        }

        /// <summary>
        /// Tracks only OldName, RenameAsTo and NewName; the Rename and View keywords are taken from
        /// Origin when it exists, and TdEmit supplies the statement otherwise.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdRenameView>
        {
            private Member<SqlName> oldName;
            private TdAsOrToKeyword renameAsTo;
            private Member<SqlName> newName;

            /// <summary>
            /// When an origin is given its three editable members are preloaded, so a builder made
            /// from a node starts with that node's values.
            /// </summary>
            public Builder(TdRenameView origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.oldName.Value = origin.OldName;
                    this.renameAsTo = origin.RenameAsTo;
                    this.newName.Value = origin.NewName;
                }
            }

            public override int TypeId => TdConstants.RenameView;

            public SqlName OldName
            {
                get { return this.oldName.Value; }
                // Null is refused here; a member that was never set stays unset and is only caught
                // at build time.
                set { this.oldName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "OldName value can't be null."), this); }
            }

            public TBuilder GetOldNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder) this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.oldName);

            public void SetOldNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
                => this.oldName.SetBuilder(builder, this);
            public MemberProxy<SqlName> GetOldNameSlot()
                => CreateMemberProxy(this, (Builder builder) => ref builder.oldName);

            public TdAsOrToKeyword RenameAsTo
            {
                get { return this.renameAsTo; }
                set
                {
                    // Null is allowed only when editing an existing node, because Copy then keeps
                    // the origin's keyword; with no origin, null would leave the node without its
                    // AS/TO keyword.
                    if (Origin == null && value == null) throw new ArgumentNullException(nameof(value), "RenameAsTo value can't be null.");
                    this.renameAsTo = value;
                    SetModified();
                }
            }

            public SqlName NewName
            {
                get { return this.newName.Value; }
                set { this.newName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "NewName value can't be null."), this); }
            }

            public TBuilder GetNewNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder) this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.newName);

            public void SetNewNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
                => this.newName.SetBuilder(builder, this);
            public MemberProxy<SqlName> GetNewNameSlot()
                => CreateMemberProxy(this, (Builder builder) => ref builder.newName);

            /// <summary>
            /// With an origin the result is a copy carrying the copy-tracker token; without one,
            /// TdEmit builds a fresh statement that also carries the builder's comments.
            /// </summary>
            protected override TdRenameView BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Any of these values that is null falls back to the origin's value inside
                    // Copy.
                    return this.Origin.Copy(this.oldName.GetValue(), this.renameAsTo, this.newName.GetValue(), this.CopyTrackerToken);
                }

                try
                {
                    return TdEmit.Instance.RenameView(
                        this.oldName.GetValue(),
                        this.renameAsTo,
                        this.newName.GetValue(),
                        this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A null argument thrown during emission is turned into the builder's
                    // missing-member exception, so the caller learns which member was never set.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
