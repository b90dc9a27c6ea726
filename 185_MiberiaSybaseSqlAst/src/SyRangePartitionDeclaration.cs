/*
 * Models a range partition declaration in a Sybase SQL syntax tree. It holds a partition name, the
 * VALUES keyword, an operator, a parenthesised constant expression and an optional in-dbspace
 * clause. The public-facing constructors reject null required members, and the error constructors
 * build placeholder nodes from a location or from raw text. The seven children are exposed as
 * ordered slots, and the serializer writes and reads them in that same order. Copy and Replace
 * rebuild nodes through SyEmit, and Builder edits only the name, constant and dbspace, reusing the
 * remaining tokens from its origin node when it has one.
 */
namespace Miberia.Sybase.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Factory = Zenletia.Common.AST.Factory<SyRangePartitionDeclaration, SyRangePartitionDeclaration.Builder>;
    using SerializerContext = Zenletia.Common.Serialization.SerializerContext;

    /// <summary>In Sybase ASE, each range within a partitioned table is associated with a particular segment on which the range's data will be stored. When data matches a portion of the range, it will be stored on the segment it is associated with. </summary>
    public class SyRangePartitionDeclaration : SyCompound
    {
        /// <summary><see cref="Miberia.AnsiSql.AST.SqlName" /> PartitionName: The Partition Name</summary>
        public readonly global::Miberia.AnsiSql.AST.SqlName PartitionName;
        /// <summary><see cref="Miberia.AnsiSql.AST.SqlKeyword" /> Values: 'VALUES'</summary>
        public readonly global::Miberia.AnsiSql.AST.SqlKeyword Values;
        /// <summary><see cref="Miberia.AnsiSql.AST.SqlOperator" /> LtEquals: '=&lt;'</summary>
        public readonly global::Miberia.AnsiSql.AST.SqlOperator LtEquals;
        /// <summary><see cref="Miberia.AnsiSql.AST.SqlPunctuator" /> Lpar: '('</summary>
        public readonly global::Miberia.AnsiSql.AST.SqlPunctuator Lpar;
        /// <summary><see cref="Miberia.AnsiSql.AST.SqlExpr" /> Constant: The Constant Value</summary>
        public readonly global::Miberia.AnsiSql.AST.SqlExpr Constant;
        /// <summary><see cref="Miberia.AnsiSql.AST.SqlPunctuator" /> Rpar: ')'</summary>
        public readonly global::Miberia.AnsiSql.AST.SqlPunctuator Rpar;
        /// <summary><see cref="SyInDbSpace" /> InDbSpace? Can be null</summary>
        public readonly Option<global::Miberia.Sybase.Sql.Ast.SyInDbSpace> InDbSpace;
        /// <summary>The <c>RangePartitionDeclaration</c> node name.</summary>
        public new const string NodeName = "RangePartitionDeclaration";
        /// <summary>
        /// Created on the first read of the Factory property and cached here afterwards.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723919645987L;
        /// <summary>
        /// Runs MemberValidation before delegating, and that call either throws or returns true, so
        /// partitionName is always passed on unchanged. The trailing 0 selects the protected
        /// overload that has the __filler parameter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SyRangePartitionDeclaration(global::Miberia.AnsiSql.AST.SqlName partitionName, global::Miberia.AnsiSql.AST.SqlKeyword values, global::Miberia.AnsiSql.AST.SqlOperator ltEquals, global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Miberia.AnsiSql.AST.SqlExpr constant, global::Miberia.AnsiSql.AST.SqlPunctuator rpar, Option<global::Miberia.Sybase.Sql.Ast.SyInDbSpace> inDbSpace) : this(MemberValidation(partitionName, values, ltEquals, lpar, constant, rpar) ? partitionName : default, values, ltEquals, lpar, constant, rpar, inDbSpace, 0) { }

        /// <summary>
        /// Checks only the six required members, because InDbSpace is an Option and may be empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlName partitionName, global::Miberia.AnsiSql.AST.SqlKeyword values, global::Miberia.AnsiSql.AST.SqlOperator ltEquals, global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Miberia.AnsiSql.AST.SqlExpr constant, global::Miberia.AnsiSql.AST.SqlPunctuator rpar)
        {
            // Only the first null member in declaration order is reported. For example, if both
            // values and rpar are null, the exception names "Values".
            var missingMember = partitionName == default ? "PartitionName" : values == default ? "Values" : ltEquals == default ? "LtEquals" : lpar == default ? "Lpar" : constant == default ? "Constant" : rpar == default ? "Rpar" : null;
            // The missing member's name becomes the exception's parameter name.
            if (missingMember != default) throw new global::System.ArgumentNullException(missingMember, "SyRangePartitionDeclaration must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns the fields without any null check. The validating internal constructor and the
        /// serializer's CreateObject both reach this overload, and __filler exists only to give it
        /// a distinct signature.
        /// </summary>
        [ExcludeFromCodeCoverage] protected SyRangePartitionDeclaration(global::Miberia.AnsiSql.AST.SqlName partitionName, global::Miberia.AnsiSql.AST.SqlKeyword values, global::Miberia.AnsiSql.AST.SqlOperator ltEquals, global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Miberia.AnsiSql.AST.SqlExpr constant, global::Miberia.AnsiSql.AST.SqlPunctuator rpar, Option<global::Miberia.Sybase.Sql.Ast.SyInDbSpace> inDbSpace, int __filler) : base(0)
        {
            this.PartitionName = partitionName;
            this.Values = values;
            this.LtEquals = ltEquals;
            this.Lpar = lpar;
            this.Constant = constant;
            this.Rpar = rpar;
            this.InDbSpace = inDbSpace;
        }

        /// <summary>
        /// Performs the same validation as the other internal constructor, but also keeps the
        /// source location by delegating to the protected location-based overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SyRangePartitionDeclaration(global::Miberia.AnsiSql.AST.SqlName partitionName, global::Miberia.AnsiSql.AST.SqlKeyword values, global::Miberia.AnsiSql.AST.SqlOperator ltEquals, global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Miberia.AnsiSql.AST.SqlExpr constant, global::Miberia.AnsiSql.AST.SqlPunctuator rpar, Option<global::Miberia.Sybase.Sql.Ast.SyInDbSpace> inDbSpace, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(partitionName, values, ltEquals, lpar, constant, rpar) ? partitionName : default, values, ltEquals, lpar, constant, rpar, inDbSpace) { }

        /// <summary>
        /// Passes false as the error flag, so a node built with real members is not marked as an
        /// error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SyRangePartitionDeclaration(ref LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlName partitionName, global::Miberia.AnsiSql.AST.SqlKeyword values, global::Miberia.AnsiSql.AST.SqlOperator ltEquals, global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Miberia.AnsiSql.AST.SqlExpr constant, global::Miberia.AnsiSql.AST.SqlPunctuator rpar, Option<global::Miberia.Sybase.Sql.Ast.SyInDbSpace> inDbSpace) : base(ref locationInfo, false)
        {
            this.PartitionName = partitionName;
            this.Values = values;
            this.LtEquals = ltEquals;
            this.Lpar = lpar;
            this.Constant = constant;
            this.Rpar = rpar;
            this.InDbSpace = inDbSpace;
        }

        /// <summary>
        /// Leaves every member field at its default, and the caller decides whether the node counts
        /// as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SyRangePartitionDeclaration(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text and is used by NodeFactory.CreateErrorNode(text).
        /// None of the member fields are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SyRangePartitionDeclaration(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Builds an error node at a location, always passing true as the error flag.
        /// NodeFactory.CreateErrorNode(location) uses this, and the member fields stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SyRangePartitionDeclaration(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        /// <summary>
        /// Wraps a single PlainAtom and sets none of the member fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SyRangePartitionDeclaration(PlainAtom node) : base(node) { }

        /// <summary>
        /// Uses the same constant as Builder.TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => SyConstants.RangePartitionDeclaration;

        /// <summary>
        /// Slot indices follow the field order, and this order must stay aligned with
        /// WriteChildren. Index 6 delegates to the Option, which fills the slot whether or not a
        /// clause is present. Any index outside 0 to 6 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) => index switch
        {
            0 => slot.Fill(this.PartitionName),
            1 => slot.Fill(this.Values),
            2 => slot.Fill(this.LtEquals),
            3 => slot.Fill(this.Lpar),
            4 => slot.Fill(this.Constant),
            5 => slot.Fill(this.Rpar),
            6 => this.InDbSpace.Fill(ref slot),
            _ => throw new ArgumentException("Index out of bounds"),
        };

        /// <summary>
        /// Must equal the number of indices GetSlot handles, which is 0 through 6.
        /// </summary>
        [ExcludeFromCodeCoverage] protected override int SlotCount => 7;

        /// <summary>
        /// Lazily creates the shared NodeFactory on first use.
        /// </summary>
        [ExcludeFromCodeCoverage] public static Factory Factory { get => factory ?? (factory = new NodeFactory()); }

        /// <summary>
        /// Only the name, constant and dbspace can be overridden, and a null argument keeps the
        /// current value. For inDbSpace, null keeps the existing clause, while passing an Option
        /// with no value replaces it and so drops the clause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SyRangePartitionDeclaration Copy(global::Miberia.AnsiSql.AST.SqlName partitionName = default, global::Miberia.AnsiSql.AST.SqlExpr constant = default, Option<global::Miberia.Sybase.Sql.Ast.SyInDbSpace>? inDbSpace = null, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // The VALUES, operator and parenthesis tokens are always taken from this node.
            var __result = global::Miberia.Sybase.Sql.Ast.SyEmit.Instance.CreateRangePartitionDeclaration(partitionName ?? this.PartitionName, this.Values, this.LtEquals, this.Lpar, constant ?? this.Constant, this.Rpar, inDbSpace ?? this.InDbSpace);
            // Registers the new node with the given tracker token source so the copy can be
            // tracked back to this node.
            TrackCopy(__result, trackerTokenSource);
            return __result;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to all seven members, including the fixed tokens and
            // the optional dbspace, and then rebuilds the node through SyEmit.
            return global::Miberia.Sybase.Sql.Ast.SyEmit.Instance.CreateRangePartitionDeclaration(ctx.Apply(this.PartitionName), ctx.Apply(this.Values), ctx.Apply(this.LtEquals), ctx.Apply(this.Lpar), ctx.Apply(this.Constant), ctx.Apply(this.Rpar), ctx.Apply(this.InDbSpace));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory
        {
            /// <summary>
            /// Error node anchored at a source location.
            /// </summary>
            protected override SyRangePartitionDeclaration CreateErrorNode(ref LocationInfo location) => new SyRangePartitionDeclaration(ref location);

            /// <summary>
            /// Error node built from unparsed text.
            /// </summary>
            protected override SyRangePartitionDeclaration CreateErrorNode(Sequence<PlainAtom> text) => new SyRangePartitionDeclaration(text);

            /// <summary>
            /// The node becomes the builder's origin, so the builder starts with that node's
            /// members.
            /// </summary>
            public override Builder CreateBuilder(SyRangePartitionDeclaration node) => new Builder(node);
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so that composition can find this
        /// serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SyRangePartitionDeclaration>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order here must match the read order in CreateObject exactly.
            /// </summary>
            protected override void WriteChildren(SyRangePartitionDeclaration node, SerializerContext ctx)
            {
                ctx.Write(node.PartitionName);
                ctx.Write(node.Values);
                ctx.Write(node.LtEquals);
                ctx.Write(node.Lpar);
                ctx.Write(node.Constant);
                ctx.Write(node.Rpar);
                // The Option serializes itself, so an absent clause is recorded as well.
                node.InDbSpace.Serialize(ctx);
            }

            /// <summary>
            /// Reads the members in the write order and uses the non-validating constructor, so
            /// null members are not checked when a node is deserialized.
            /// </summary>
            protected override SyRangePartitionDeclaration CreateObject(SerializerContext ctx) => new SyRangePartitionDeclaration((global::Miberia.AnsiSql.AST.SqlName)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlOperator)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), Option<global::Miberia.Sybase.Sql.Ast.SyInDbSpace>.Read(ctx), 0);
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SyRangePartitionDeclaration>
        {
            /// <summary>
            /// The builder stores only the three editable members. The keyword, operator and
            /// parentheses come from the origin node, or are left to SyEmit when there is no
            /// origin.
            /// </summary>
            private Member<global::Miberia.AnsiSql.AST.SqlName> partitionName;

            /// <summary>
            /// Has no access modifier, so it is private like the other member fields.
            /// </summary>
            Member<global::Miberia.AnsiSql.AST.SqlExpr> constant;

            private Member<SyInDbSpace> inDbSpace;

            /// <summary>
            /// Copies the origin's members. InDbSpace is copied only when the origin has a clause,
            /// so otherwise that member stays unset.
            /// </summary>
            public Builder(SyRangePartitionDeclaration origin = default) : base(origin)
            {
                if (origin != default)
                {
                    this.partitionName.Value = origin.PartitionName;
                    this.constant.Value = origin.Constant;
                    if (origin.InDbSpace.HasValue) this.inDbSpace.Value = origin.InDbSpace.Value;
                }
            }

            /// <summary>
            /// Matches the node's AstType.
            /// </summary>
            public override int TypeId => SyConstants.RangePartitionDeclaration;

            /// <summary>Remarks: #: The Partition Name</summary>
            public global::Miberia.AnsiSql.AST.SqlName PartitionName { get => this.partitionName.Value; set => this.partitionName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "PartitionName value can't be null."), this); }
            /// <summary>
            /// Returns a nested builder for the partition name, stored in the same member as any
            /// direct value.
            /// </summary>
            public TBuilder GetPartitionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.partitionName);
            }

            /// <summary>
            /// Assigns a nested builder for the name in place of a direct value.
            /// </summary>
            public void SetPartitionNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlName => this.partitionName.SetBuilder(builder, this);
            /// <summary>
            /// Exposes the partitionName member by reference through a proxy.
            /// </summary>
            public MemberProxy<global::Miberia.AnsiSql.AST.SqlName> GetPartitionNameSlot() => CreateMemberProxy(this, (builder) => ref builder.partitionName);

            /// <summary>Remarks: @@ -&gt; This is the threshold that defines the range of allowable values since the previous partition/range. As with parts of the range specification, it does not need to be given as a literal; an expression providing a valid value is sufficient.</summary>
            public global::Miberia.AnsiSql.AST.SqlExpr Constant { get => this.constant.Value; set => this.constant.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Constant value can't be null."), this); }
            /// <summary>
            /// Returns a nested builder for the constant expression, stored in the constant member.
            /// </summary>
            public TBuilder GetConstantBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.constant);
            }

            /// <summary>
            /// Assigns a nested builder for the constant in place of a direct value.
            /// </summary>
            public void SetConstantBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlExpr => this.constant.SetBuilder(builder, this);
            /// <summary>
            /// Exposes the constant member by reference through a proxy.
            /// </summary>
            public MemberProxy<global::Miberia.AnsiSql.AST.SqlExpr> GetConstantSlot() => CreateMemberProxy(this, (builder) => ref builder.constant);

            /// <summary>Remarks: &amp;&amp; &lt;&amp;$$&amp;&gt;optional:&lt;&lt;in-dbspace-clause&gt;&gt;</summary>
            public SyInDbSpace InDbSpace { get => this.inDbSpace.Value; set => this.inDbSpace.SetValue(value, this); }
            /// <summary>
            /// Returns a nested builder for the dbspace clause, stored in the inDbSpace member.
            /// </summary>
            public TBuilder GetInDbSpaceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SyInDbSpace where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.inDbSpace);
            }

            /// <summary>
            /// Assigns a nested builder for the dbspace clause.
            /// </summary>
            public void SetInDbSpaceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SyInDbSpace => this.inDbSpace.SetBuilder(builder, this);
            /// <summary>
            /// Exposes the inDbSpace member by reference through a proxy.
            /// </summary>
            public MemberProxy<SyInDbSpace> GetInDbSpaceSlot() => CreateMemberProxy(this, (builder) => ref builder.inDbSpace);
            /// <summary>
            /// A nested dbspace builder, when one is present, takes precedence over a directly set
            /// value. When the builder has an origin, it copies that node so the origin's tokens
            /// are reused, and passes its copy tracker token along.
            /// </summary>
            protected override SyRangePartitionDeclaration BuildImpl()
            {
                if (this.Origin != default) return this.Origin.Copy(this.partitionName.GetValue(), this.constant.GetValue(), Option.New(this.inDbSpace.Builder?.Build() ?? this.inDbSpace.Value), this.CopyTrackerToken);
                // Without an origin, only the three members and the comments go to SyEmit. An
                // ArgumentNullException, such as one for a missing name or constant, is turned
                // into the builder's missing-member exception.
                try { return global::Miberia.Sybase.Sql.Ast.SyEmit.Instance.RangePartitionDeclaration(this.partitionName.GetValue(), this.constant.GetValue(), this.inDbSpace.Builder?.Build() ?? this.inDbSpace.Value, this.Comments); }
                catch (ArgumentNullException e) { throw this.GetMissingMemberException(e); }
            }
        }
    }
}
