#nullable enable
#pragma warning disable

using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Immutable TdNormalizeOption node class.
    /// </summary>
    public class TdNormalizeOption : SqlTableElement, IT12DataAst
    {
        /// <summary>
        /// Normalize node.
        /// </summary>
        public readonly SqlKeyword Normalize;
        /// <summary>
        /// AllBut field.
        /// </summary>
        public readonly Option<TdNormalizeAllBut> AllBut;
        /// <summary>
        /// On node.
        /// </summary>
        public readonly SqlKeyword On;
        /// <summary>
        /// NormalizeColumn field.
        /// </summary>
        public readonly SqlName NormalizeColumn;
        /// <summary>
        /// OnOverlaps field.
        /// </summary>
        public readonly Option<TdOnOverlapsValues> OnOverlaps;

        /// <summary>
        /// The <see cref="Zenletia.Common.AST.AstNode.NodeName"/> value for this node class.
        /// </summary>
        public const string NodeName = "NormalizeOption";

        /// <summary>
        /// The unique ID for this node class.
        /// </summary>
        private const long uniqueKey = 639276723624149776;

        private static readonly Nil InitToken = TdLanguageServices.InitToken;

        /// <summary>
        /// Creates a <see cref="TdNormalizeOption"/> node instance.
        /// </summary>
        /// <param name="normalize"/>
        /// <param name="allBut"/>
        /// <param name="on"/>
        /// <param name="normalizeColumn"/>
        /// <param name="onOverlaps"/>
        /// <returns>The new node instance.</returns>
        [ExcludeFromCodeCoverage]
        internal TdNormalizeOption(SqlKeyword normalize, Option<TdNormalizeAllBut> allBut, SqlKeyword on,
            SqlName normalizeColumn, Option<TdOnOverlapsValues> onOverlaps)
            : this(MemberValidation(normalize, on, normalizeColumn) ? normalize : null!, allBut, on,
                  normalizeColumn, onOverlaps, 0)
        {
        }

        /// <summary>
        /// Returns true or throws, never false. This lets it sit inside a constructor initializer
        /// ahead of the chained this(...) call, so a null member fails before any field is
        /// assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword normalize, SqlKeyword on,
            SqlName normalizeColumn)
        {
            // Members are checked in declaration order and only the first null one is reported, so
            // a call with both Normalize and On null names only "Normalize".
            string? paramName = normalize is null ? "Normalize"
                : on is null ? "On"
                : normalizeColumn is null ? "NormalizeColumn"
                : null;
            if (paramName is not null)
            {
                throw new ArgumentNullException(paramName, "TdNormalizeOption must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Constructs a TdNormalizeOption node instance.
        /// </summary>
        /// <param name="normalize"></param>
        /// <param name="allBut"></param>
        /// <param name="on"></param>
        /// <param name="normalizeColumn"></param>
        /// <param name="onOverlaps"></param>
        /// <param name="__filler">a dummy value used to distinguish this overload from the public one</param>
        [ExcludeFromCodeCoverage]
        protected TdNormalizeOption(SqlKeyword normalize, Option<TdNormalizeAllBut> allBut, SqlKeyword on, SqlName normalizeColumn, Option<TdOnOverlapsValues> onOverlaps, int __filler) : base(0)
        {
            // Reading InitToken forces the static field initializer to run, so TdLanguageServices
            // is set up before any node of this type exists.
            _ = InitToken;
            Normalize = normalize;
            AllBut = allBut;
            On = on;
            NormalizeColumn = normalizeColumn;
            OnOverlaps = onOverlaps;
        }

        /// <summary>
        /// Creates a <see cref="TdNormalizeOption"/> node instance.
        /// </summary>
        /// <param name="normalize"/>
        /// <param name="allBut"/>
        /// <param name="on"/>
        /// <param name="normalizeColumn"/>
        /// <param name="onOverlaps"/>
        /// <param name="locationInfo"></param>
        [ExcludeFromCodeCoverage]
        internal TdNormalizeOption(SqlKeyword normalize, Option<TdNormalizeAllBut> allBut, SqlKeyword on,
            SqlName normalizeColumn, Option<TdOnOverlapsValues> onOverlaps, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(normalize, on, normalizeColumn) ? normalize : null!, allBut, on,
                  normalizeColumn, onOverlaps)
        {
        }

        /// <summary>
        /// Constructs a TdNormalizeOption node instance.
        /// </summary>
        /// <param name="locationInfo"></param>
        /// <param name="normalize"></param>
        /// <param name="allBut"></param>
        /// <param name="on"></param>
        /// <param name="normalizeColumn"></param>
        /// <param name="onOverlaps"></param>
        [ExcludeFromCodeCoverage]
        protected TdNormalizeOption(ref LocationInfo locationInfo, SqlKeyword normalize, Option<TdNormalizeAllBut> allBut, SqlKeyword on, SqlName normalizeColumn, Option<TdOnOverlapsValues> onOverlaps) : base(ref locationInfo, false)
        {
            _ = InitToken;
            Normalize = normalize;
            AllBut = allBut;
            On = on;
            NormalizeColumn = normalizeColumn;
            OnOverlaps = onOverlaps;
        }

        /// <summary>
        /// Constructs a TdNormalizeOption node instance.
        /// </summary>
        /// <param name="locationInfo"></param>
        /// <param name="isError"></param>
        [ExcludeFromCodeCoverage]
        protected TdNormalizeOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Constructs a TdNormalizeOption node instance.
        /// </summary>
        /// <param name="text"></param>
        [ExcludeFromCodeCoverage]
        protected internal TdNormalizeOption(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Constructs a TdNormalizeOption node instance.
        /// </summary>
        /// <param name="locationInfo"></param>
        [ExcludeFromCodeCoverage]
        protected internal TdNormalizeOption(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Constructs a TdNormalizeOption node instance.
        /// </summary>
        /// <param name="node"></param>
        [ExcludeFromCodeCoverage]
        protected TdNormalizeOption(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get => TdConstants.NormalizeOption; }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes follow the field declaration order, 0 to 4. They must agree with
            // SlotCount and with the child order used by Replace and the serializer.
            switch (index)
            {
                case 0: 
                    return slot.Fill(Normalize);
                case 1: 
                    // Option members fill the slot through the Option itself, so an absent AllBut
                    // or OnOverlaps is handled there rather than by passing null to slot.Fill.
                    return AllBut.Fill(ref slot);
                case 2: 
                    return slot.Fill(On);
                case 3: 
                    return slot.Fill(NormalizeColumn);
                case 4: 
                    return OnOverlaps.Fill(ref slot);
                default: 
                    // Valid indexes are 0 to 4, per SlotCount.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get => 5; }

        /// <summary>
        /// The node factory.
        /// </summary>
        private static NodeFactory? factory;

        /// <summary>
        /// Gets the node factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<TdNormalizeOption, TdNormalizeOption.Builder> Factory
        {
            // Lazy creation without a lock. Two threads may each build a NodeFactory and one is
            // dropped, so the factory must hold no state that matters.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Creates a copy of this node.
        /// </summary>
        /// <param name="allBut"/>
        /// <param name="normalizeColumn"/>
        /// <param name="onOverlaps"/>
        /// <param name="trackerTokenSource">Copy tracker token source, if applicable.</param>
        /// <returns>A copy of this node.</returns>
        [ExcludeFromCodeCoverage]
        public TdNormalizeOption Copy(
            Option<TdNormalizeAllBut>? allBut = default(Option<TdNormalizeAllBut>?),
            SqlName normalizeColumn = null!,
            Option<TdOnOverlapsValues>? onOverlaps = default(Option<TdOnOverlapsValues>?),
            ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            // Normalize and On are always taken from this node. Only AllBut, NormalizeColumn and
            // OnOverlaps can be overridden. A null Option argument means "keep the current value",
            // while an Option holding no value clears the member.
            var node = TdEmit.Instance.CreateNormalizeOption(
                Normalize,
                allBut.HasValue ? allBut.Value : AllBut,
                On,
                normalizeColumn ?? NormalizeColumn,
                onOverlaps.HasValue ? onOverlaps.Value : OnOverlaps);
            // Records the copy with the tracker so later passes can relate the new node to this
            // one. With a null token source, whether anything is recorded is up to TrackCopy.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        // replace methods

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each child is rewritten through the context and a new node is emitted, so unchanged
            // children are still wrapped in a fresh TdNormalizeOption.
            return TdEmit.Instance.CreateNormalizeOption(
                ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(Normalize),
                ctx.Apply<TdNormalizeAllBut>(AllBut),
                ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(On),
                ctx.Apply<Miberia.AnsiSql.AST.SqlName>(NormalizeColumn),
                ctx.Apply<TdOnOverlapsValues>(OnOverlaps));
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get => TdLanguageServices.Instance; }

        /// <summary>
        /// Node factory for TdNormalizeOption objects.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdNormalizeOption, TdNormalizeOption.Builder>
        {
            /// <inheritdoc/>
            protected override TdNormalizeOption CreateErrorNode(ref LocationInfo location)
            {
                // Error nodes leave every member unset, so Normalize, On and NormalizeColumn may
                // be null on them despite the null checks elsewhere.
                return new TdNormalizeOption(ref location);
            }

            /// <inheritdoc/>
            protected override TdNormalizeOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdNormalizeOption(text);
            }

            /// <inheritdoc/>
            public override TdNormalizeOption.Builder CreateBuilder(TdNormalizeOption node)
            {
                return new TdNormalizeOption.Builder(node);
            }
        }

        /// <summary>
        /// Specialized node serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdNormalizeOption>
        {
            /// <inheritdoc/>
            public override long Key { get { return TdNormalizeOption.uniqueKey; } }

            /// <inheritdoc/>
            protected override void WriteChildren(TdNormalizeOption node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The write order here is the stream format and must stay in step with
                // CreateObject below. Option members write through their own Serialize so that an
                // absent value can be told apart on read.
                ctx.Write<SqlKeyword>(node.Normalize);
                node.AllBut.Serialize(ctx);
                ctx.Write<SqlKeyword>(node.On);
                ctx.Write<SqlName>(node.NormalizeColumn);
                node.OnOverlaps.Serialize(ctx);
            }

            /// <inheritdoc/>
            protected override TdNormalizeOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads must follow the exact order of WriteChildren: keyword, optional AllBut,
                // keyword, name, optional OnOverlaps. Reordering either side corrupts every stored
                // node. This goes through the protected overload, so MemberValidation does not run
                // on loaded data.
                return new TdNormalizeOption(
                    (SqlKeyword)ctx.Read(),
                    Option<TdNormalizeAllBut>.Read(ctx),
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    Option<TdOnOverlapsValues>.Read(ctx),
                    0);
            }
        }

        /// <summary>
        /// Node builder for TdNormalizeOption objects.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdNormalizeOption>
        {
            private Member<TdNormalizeAllBut> allBut;
            private Member<SqlName> normalizeColumn;
            private Member<TdOnOverlapsValues> onOverlaps;

            /// <inheritdoc/>
            public Builder(TdNormalizeOption? origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    // Only present options are copied, so the builder's Member stays unset for
                    // absent AllBut or OnOverlaps rather than holding a null value.
                    if (origin.AllBut.HasValue) { this.allBut.Value = origin.AllBut.Value; }
                    // NormalizeColumn is required, so it is copied without a presence check.
                    this.normalizeColumn.Value = origin.NormalizeColumn;
                    if (origin.OnOverlaps.HasValue) { this.onOverlaps.Value = origin.OnOverlaps.Value; }
                }
            }

            /// <inheritdoc/>
            public override int TypeId => TdConstants.NormalizeOption;

            /// <summary>
            /// AllBut field.
            /// </summary>
            public TdNormalizeAllBut AllBut
            {
                get { return this.allBut.Value; }
                set { this.allBut.SetValue(value, this); }
            }

            /// <summary>
            /// Assigns a new AllBut builder for the AllBut field.
            /// </summary>
            /// <typeparam name="TNode">AllBut field type.</typeparam>
            /// <typeparam name="TBuilder">Builder node type.</typeparam>
            /// <param name="factory">AllBut field builder factory.</param>
            /// <returns>The new builder instance.</returns>
            /// <remarks>The current value is replaced.</remarks>
            public TBuilder GetAllButBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdNormalizeAllBut
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Installs a child builder in place of any current AllBut value. That builder's
                // result is used in BuildImpl ahead of the stored value.
                return this.GetBuilder<TdNormalizeAllBut, TNode, TBuilder>(factory, ref this.allBut);
            }
            
            /// <summary>
            /// Assigns a new AllBut builder to the AllBut field.
            /// </summary>
            /// <returns>The new builder instance.</returns>
            /// <remarks>
            /// The current value is replaced.
            /// Uses the standard factory for the TdNormalizeAllBut node type.
            /// </remarks>
            public TdNormalizeAllBut.Builder GetAllButBuilder()
            {
                return this.GetAllButBuilder(TdNormalizeAllBut.Factory);
            }
            
            /// <summary>
            /// Chooses a member replacement for the AllBut field.
            /// </summary>
            /// <typeparam name="TNode">AllBut field type.</typeparam>
            /// <param name="builder">Builder instance.</param>
            /// <remarks>The current value or builder is replaced.</remarks>
            public void SetAllButBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : TdNormalizeAllBut
            {
                // Replaces the stored value or builder with the given builder. BuildImpl builds it
                // when this builder is built.
                this.allBut.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Gets a relocation proxy for the AllBut field.
            /// </summary>
            /// <returns>The new member proxy instance.</returns>
            /// <remarks>The node and builder fields share the same proxy instance.</remarks>
            public MemberProxy<TdNormalizeAllBut> GetAllButSlot()
            {
                // The static lambda returns a ref to the field, so the proxy reads and writes the
                // builder's live member rather than a copy.
                return CreateMemberProxy(this, static (builder) => ref builder.allBut);
            }

            /// <summary>
            /// NormalizeColumn field.
            /// </summary>
            public SqlName NormalizeColumn
            {
                get { return this.normalizeColumn.Value; }
                // The builder rejects null here because NormalizeColumn is required. AllBut and
                // OnOverlaps accept null because they are optional.
                set { this.normalizeColumn.SetValue(value ?? throw new ArgumentNullException(nameof(value), "NormalizeColumn value can't be null."), this);}
            }

            /// <summary>
            /// Assigns a new NormalizeColumn builder for the NormalizeColumn field.
            /// </summary>
            /// <typeparam name="TNode">NormalizeColumn field type.</typeparam>
            /// <typeparam name="TBuilder">Builder node type.</typeparam>
            /// <param name="factory">NormalizeColumn field builder factory.</param>
            /// <returns>The new builder instance.</returns>
            /// <remarks>The current value is replaced.</remarks>
            public TBuilder GetNormalizeColumnBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.normalizeColumn);
            }
            
            /// <summary>
            /// Chooses a member replacement for the NormalizeColumn field.
            /// </summary>
            /// <typeparam name="TNode">NormalizeColumn field type.</typeparam>
            /// <param name="builder">Builder instance.</param>
            /// <remarks>The current value or builder is replaced.</remarks>
            public void SetNormalizeColumnBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.normalizeColumn.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Gets a relocation proxy for the NormalizeColumn field.
            /// </summary>
            /// <returns>The new member proxy instance.</returns>
            /// <remarks>The node and builder fields share the same proxy instance.</remarks>
            public MemberProxy<SqlName> GetNormalizeColumnSlot()
            {
                return CreateMemberProxy(this, static (builder) => ref builder.normalizeColumn);
            }

            /// <summary>
            /// OnOverlaps field.
            /// </summary>
            public TdOnOverlapsValues OnOverlaps
            {
                get { return this.onOverlaps.Value; }
                set { this.onOverlaps.SetValue(value, this); }
            }

            /// <summary>
            /// Assigns a new OnOverlaps builder for the OnOverlaps field.
            /// </summary>
            /// <typeparam name="TNode">OnOverlaps field type.</typeparam>
            /// <typeparam name="TBuilder">Builder node type.</typeparam>
            /// <param name="factory">OnOverlaps field builder factory.</param>
            /// <returns>The new builder instance.</returns>
            /// <remarks>The current value is replaced.</remarks>
            public TBuilder GetOnOverlapsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdOnOverlapsValues
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder<TdOnOverlapsValues, TNode, TBuilder>(factory, ref this.onOverlaps);
            }
            
            /// <summary>
            /// Chooses a member replacement for the OnOverlaps field.
            /// </summary>
            /// <typeparam name="TNode">OnOverlaps field type.</typeparam>
            /// <param name="builder">Builder instance.</param>
            /// <remarks>The current value or builder is replaced.</remarks>
            public void SetOnOverlapsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : TdOnOverlapsValues
            {
                this.onOverlaps.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Gets a relocation proxy for the OnOverlaps field.
            /// </summary>
            /// <returns>The new member proxy instance.</returns>
            /// <remarks>The node and builder fields share the same proxy instance.</remarks>
            public MemberProxy<TdOnOverlapsValues> GetOnOverlapsSlot()
            {
                return CreateMemberProxy(this, static (builder) => ref builder.onOverlaps);
            }

            // builder building & copying methods

            /// <inheritdoc/>
            protected override TdNormalizeOption BuildImpl()
            {
                // When built from an existing node, the result goes through Copy, so Normalize and
                // On and copy tracking come from the origin. Without an origin, a fresh node is
                // emitted and Comments are attached.
                if (this.Origin is not null)
                {
                    // Option.New wraps the value, possibly null, so that Copy sees a non-null
                    // Option? and takes it instead of the origin's value. This lets a builder
                    // clear an optional member.
                    return this.Origin.Copy(
                        Option.New(this.allBut.Builder?.Build() ?? this.allBut.Value),
                        this.normalizeColumn.GetValue(),
                        Option.New(this.onOverlaps.Builder?.Build() ?? this.onOverlaps.Value),
                        trackerTokenSource: this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // TdEmit supplies Normalize and On itself. Only the column and the two
                        // optional parts come from the builder, with nested builders built first
                        // and taking precedence over stored values.
                        return TdEmit.Instance.NormalizeOption(
                            this.normalizeColumn.GetValue(),
                            this.allBut.Builder?.Build() ?? this.allBut.Value,
                            this.onOverlaps.Builder?.Build() ?? this.onOverlaps.Value,
                            Comments);
                    }
                    catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
                }
            }
        }
    }
}
