/*
 * Represents one column change inside an ALTER TABLE statement as an immutable syntax node. It
 * holds an optional COLUMN keyword, the column name and the action to apply to that column. Nodes
 * come from three places: internal constructors that check the two required children, the
 * serializer, which restores them without checks, and error constructors that keep only a location
 * or raw text. The nested Builder collects members and produces a node either through SfEmit or,
 * when it started from an existing node, through Copy. The Serializer writes and reads the three
 * children in the same fixed order.
 */
namespace Miberia.SnowFlake.Sql.Ast
{
    using System;

    public class SfAlterColumnDefinitionElement :
        SfCompound
    {
        /// <summary>
        /// Optional because the COLUMN keyword may be absent in the source. It is the only child
        /// that MemberValidation does not check.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> Column;

        public readonly Miberia.AnsiSql.AST.SqlName ColumnName;

        public readonly Miberia.AnsiSql.AST.SqlAlterColumnAction AlterColumnAction;

        public const string NodeName = "AlterColumnDefinitionElement";

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// Returned as Serializer.Key, which ties serialized data to this node type.
        /// </summary>
        const long uniqueKey = 639276724022802886L;

        /// <summary>
        /// Throws ArgumentNullException naming the first null required member. ColumnName is
        /// checked before AlterColumnAction, so if both are null the message names ColumnName.
        /// Otherwise it returns true, which lets it be called inside a constructor initializer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(Miberia.AnsiSql.AST.SqlName columnName, Miberia.AnsiSql.AST.SqlAlterColumnAction alterColumnAction)
        {
            var memberName =
                columnName == null ? "ColumnName" :
                (alterColumnAction == null ? "AlterColumnAction" : null);

            if (memberName != null)
            {
                throw new System.ArgumentNullException(memberName, "SfAlterColumnDefinitionElement must not contain null members.");
            }

            return true;
        }
        /// <summary>
        /// Runs MemberValidation before chaining to the storing constructor. Because validation
        /// either returns true or throws, the conditional always forwards column unchanged and the
        /// default branch is never taken.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfAlterColumnDefinitionElement(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> column, Miberia.AnsiSql.AST.SqlName columnName, Miberia.AnsiSql.AST.SqlAlterColumnAction alterColumnAction) : this(MemberValidation(columnName, alterColumnAction) ? column : default, columnName, alterColumnAction, 0) { }

        /// <summary>
        /// Performs the same validation as the constructor above, but keeps the caller's source
        /// location and passes false so the node is not marked as an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfAlterColumnDefinitionElement(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> column, Miberia.AnsiSql.AST.SqlName columnName, Miberia.AnsiSql.AST.SqlAlterColumnAction alterColumnAction, ref global::Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(columnName, alterColumnAction) ? column : default, columnName, alterColumnAction) { }

        /// <summary>
        /// Stores the children without any checks; both the validating constructor and
        /// Serializer.CreateObject use it. The int argument only keeps its signature apart from the
        /// internal overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfAlterColumnDefinitionElement(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> column, Miberia.AnsiSql.AST.SqlName columnName, Miberia.AnsiSql.AST.SqlAlterColumnAction alterColumnAction, int __filler)
            : base(0)
        {
            this.Column = column;
            this.ColumnName = columnName;
            this.AlterColumnAction = alterColumnAction;
        }
        /// <summary>
        /// The location-carrying counterpart of the unchecked constructor; it tells the base that
        /// the node is not an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfAlterColumnDefinitionElement(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> column, Miberia.AnsiSql.AST.SqlName columnName, Miberia.AnsiSql.AST.SqlAlterColumnAction alterColumnAction)
            : base(ref locationInfo, false)
        {
            this.Column = column;
            this.ColumnName = columnName;
            this.AlterColumnAction = alterColumnAction;
        }
        /// <summary>
        /// This constructor and the three that follow it assign no members, so error nodes have a
        /// null ColumnName and a null AlterColumnAction.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfAlterColumnDefinitionElement(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfAlterColumnDefinitionElement(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }
        /// <summary>
        /// NodeFactory uses this to build an error node known only by its location; the base is
        /// always flagged as an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfAlterColumnDefinitionElement(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfAlterColumnDefinitionElement(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SfConstants.AlterColumnDefinitionElement; }
        }

        /// <summary>
        /// Exposes the children by position: 0 is the optional keyword, which fills the slot
        /// through the Option itself, 1 is the name and 2 is the action. Any other index throws, so
        /// SlotCount must stay at 3 to match these cases.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return this.Column.Fill(ref slot);
                case 1: return slot.Fill(this.ColumnName);
                case 2: return slot.Fill(this.AlterColumnAction);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Zenletia.Common.AST.Factory<SfAlterColumnDefinitionElement, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Each null argument keeps the current child. For column, true creates a COLUMN keyword,
        /// false removes it and null keeps this.Column. As a result, Copy cannot set the name or
        /// action to null. For example, Copy(column: false) returns a node with the same name and
        /// action but no keyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SfAlterColumnDefinitionElement Copy(bool? column = null, Miberia.AnsiSql.AST.SqlName columnName = null,
            Miberia.AnsiSql.AST.SqlAlterColumnAction alterColumnAction = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SfEmit.Instance.CreateAlterColumnDefinitionElement(column.HasValue ? (column.Value ? (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)(Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.Column : (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)Zenletia.Common.AST.Option.Empty) : this.Column, columnName ?? this.ColumnName, alterColumnAction ?? this.AlterColumnAction);
            // Records the new node as a copy of this one, using the given token source.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Builds a fresh node from the children after the replacer context has been applied to
        /// each of them, in slot order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateAlterColumnDefinitionElement(ctx.Apply(this.Column), ctx.Apply(this.ColumnName), ctx.Apply(this.AlterColumnAction));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Zenletia.Common.AST.Factory<SfAlterColumnDefinitionElement, Builder>
        {
            protected override SfAlterColumnDefinitionElement CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SfAlterColumnDefinitionElement(ref location);
            }

            protected override SfAlterColumnDefinitionElement CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SfAlterColumnDefinitionElement(text);
            }

            public override Builder CreateBuilder(SfAlterColumnDefinitionElement node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SfAlterColumnDefinitionElement>
        {
            public override long Key
            {
                get { return SfAlterColumnDefinitionElement.uniqueKey; }
            }

            /// <summary>
            /// Writes the children in slot order. CreateObject reads them back in the same order,
            /// so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(SfAlterColumnDefinitionElement node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                node.Column.Serialize(ctx);
                ctx.Write(node.ColumnName);
                ctx.Write(node.AlterColumnAction);
            }

            protected override SfAlterColumnDefinitionElement CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Goes through the unchecked constructor, so null children read from the stream
                // are not rejected at this point.
                return new SfAlterColumnDefinitionElement(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), (Miberia.AnsiSql.AST.SqlName)ctx.Read(), (Miberia.AnsiSql.AST.SqlAlterColumnAction)ctx.Read(), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<SfAlterColumnDefinitionElement>
        {
            /// <summary>
            /// Tracks only whether a COLUMN keyword is wanted: null means unspecified and true
            /// means present. The keyword object itself is created when the node is built.
            /// </summary>
            bool? column;

            Member<Miberia.AnsiSql.AST.SqlName> columnName;

            Member<Miberia.AnsiSql.AST.SqlAlterColumnAction> alterColumnAction;

            public Builder(SfAlterColumnDefinitionElement origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Stays null when the origin has no keyword, and Copy treats null as keeping
                    // the origin's empty option.
                    if (origin.Column.HasValue)
                        this.column = origin.Column.HasValue;
                    this.columnName.Value = origin.ColumnName;
                    this.alterColumnAction.Value = origin.AlterColumnAction;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SfConstants.AlterColumnDefinitionElement;
                }
            }

            /// <summary>
            /// A value of true or false overrides the origin's keyword when the node is built; null
            /// defers to the origin.
            /// </summary>
            public bool? Column
            {
                get { return this.column; }
                set
                {
                    this.column = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// Rejects null immediately with an ArgumentNullException.
            /// </summary>
            public Miberia.AnsiSql.AST.SqlName ColumnName
            {
                get { return this.columnName.Value; }
                set
                {
                    this.columnName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "ColumnName value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns a nested builder made by the given factory. It works on the columnName
            /// member, which BuildImpl reads through GetValue.
            /// </summary>
            public TBuilder GetColumnNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.columnName);
            }

            public void SetColumnNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName
            {
                this.columnName.SetBuilder(builder, this);
            }

            /// <summary>
            /// Wraps a ref accessor to columnName, so callers can read or replace this member
            /// through a proxy.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlName> GetColumnNameSlot()
            {
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlName>(this, new MemberAccessor<Miberia.AnsiSql.AST.SqlName, Builder>(m => ref m.columnName));
            }

            public Miberia.AnsiSql.AST.SqlAlterColumnAction AlterColumnAction
            {
                get { return this.alterColumnAction.Value; }
                set
                {
                    this.alterColumnAction.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "AlterColumnAction value can't be null."), this);
                }
            }

            public TBuilder GetAlterColumnActionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlAlterColumnAction where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.alterColumnAction);
            }

            public void SetAlterColumnActionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlAlterColumnAction
            {
                this.alterColumnAction.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlAlterColumnAction> GetAlterColumnActionSlot()
            {
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlAlterColumnAction>(this, new MemberAccessor<Miberia.AnsiSql.AST.SqlAlterColumnAction, Builder>(m => ref m.alterColumnAction));
            }

            /// <summary>
            /// With an origin, it builds through Copy, where a null column keeps the origin's
            /// keyword. Without an origin, it calls SfEmit with the name, the action, the keyword
            /// flag and the collected Comments, in that order. An ArgumentNullException from that
            /// call is turned into the builder's missing-member exception.
            /// </summary>
            protected override SfAlterColumnDefinitionElement BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(column, columnName.GetValue(), alterColumnAction.GetValue(), CopyTrackerToken);
                }

                try
                {
                    return SfEmit.Instance.AlterColumnDefinitionElement(columnName.GetValue(), alterColumnAction.GetValue(), column, Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
