/*
 * Represents one parsed relationship clause as an immutable syntax node with eleven children in
 * source order: a name, the Aas keyword, a left alias with a parenthesised left column, the
 * References keyword, and a right alias with a parenthesised right column. The internal
 * constructors check every child for null before storing it. The protected constructors store
 * children without checks and are reached by the serializer and by error-node creation. GetSlot
 * and SlotCount expose the children by index, and the nested Serializer writes and reads them in
 * that same order. The Builder edits only the five name children and rebuilds through Copy or
 * SfEmit.
 */
#region Using Directives

using System;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

#endregion

namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfDcmSemanticRelationship : SfCompound
    {
        /// <summary>
        /// Children are readonly and set once by a constructor, so a changed node comes from Copy,
        /// Replace or the Builder rather than from mutation.
        /// </summary>
        public readonly SqlName Name;
        public readonly SqlKeyword Aas;
        public readonly SqlName LeftAlias;
        public readonly SqlPunctuator Lpar;
        public readonly SqlName LeftColumn;
        public readonly SqlPunctuator Rpar;
        public readonly SqlKeyword References;
        public readonly SqlName RightAlias;
        public readonly SqlPunctuator Lpar2;
        public readonly SqlName RightColumn;
        public readonly SqlPunctuator Rpar2;

        /// <summary>
        /// Created on the first read of the Factory property and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the serializer's Key, tying serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639301963484108410L;

        /// <summary>
        /// MemberValidation runs inside the constructor-chain arguments, so a null child throws
        /// before any field is stored. Because it returns true on success, the conditional always
        /// forwards name unchanged. The trailing 0 selects the unvalidated overload below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDcmSemanticRelationship(SqlName name, SqlKeyword aas, SqlName leftAlias, SqlPunctuator lpar, SqlName leftColumn, SqlPunctuator rpar, SqlKeyword references, SqlName rightAlias, SqlPunctuator lpar2, SqlName rightColumn, SqlPunctuator rpar2)
            : this(MemberValidation(name, aas, leftAlias, lpar, leftColumn, rpar, references, rightAlias, lpar2, rightColumn, rpar2) ? name : null, aas, leftAlias, lpar, leftColumn, rpar, references, rightAlias, lpar2, rightColumn, rpar2, 0) { }

        /// <summary>
        /// Stores children without null checks. The int parameter is unused and only separates this
        /// signature from the validating one. Serializer.CreateObject calls this overload directly,
        /// so deserialized nodes do not pass through MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDcmSemanticRelationship(SqlName name, SqlKeyword aas, SqlName leftAlias, SqlPunctuator lpar, SqlName leftColumn, SqlPunctuator rpar, SqlKeyword references, SqlName rightAlias, SqlPunctuator lpar2, SqlName rightColumn, SqlPunctuator rpar2, int __filler) : base(0)
        {
			this.Name = name;
			this.Aas = aas;
			this.LeftAlias = leftAlias;
			this.Lpar = lpar;
			this.LeftColumn = leftColumn;
			this.Rpar = rpar;
			this.References = references;
			this.RightAlias = rightAlias;
			this.Lpar2 = lpar2;
			this.RightColumn = rightColumn;
			this.Rpar2 = rpar2;
        }

        /// <summary>
        /// Checks children in declaration order and reports only the first null one. For example,
        /// if both LeftAlias and RightColumn are null, the exception's parameter name is
        /// "LeftAlias". It returns true otherwise, which lets callers use it as a condition inside
        /// a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName name, SqlKeyword aas, SqlName leftAlias, SqlPunctuator lpar, SqlName leftColumn, SqlPunctuator rpar, SqlKeyword references, SqlName rightAlias, SqlPunctuator lpar2, SqlName rightColumn, SqlPunctuator rpar2) {
            string param = name == null ? nameof(Name) : aas == null ? nameof(Aas) : leftAlias == null ? nameof(LeftAlias) : lpar == null ? nameof(Lpar) : leftColumn == null ? nameof(LeftColumn) : rpar == null ? nameof(Rpar) : references == null ? nameof(References) : rightAlias == null ? nameof(RightAlias) : lpar2 == null ? nameof(Lpar2) : rightColumn == null ? nameof(RightColumn) : rpar2 == null ? nameof(Rpar2) : null;
            if (param != null) throw new System.ArgumentNullException(param, "SfDcmSemanticRelationship must not contain null members.");
            return true;
        }

        /// <summary>
        /// Performs the same validation as the first internal constructor and also records the
        /// source location passed by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDcmSemanticRelationship(SqlName name, SqlKeyword aas, SqlName leftAlias, SqlPunctuator lpar, SqlName leftColumn, SqlPunctuator rpar, SqlKeyword references, SqlName rightAlias, SqlPunctuator lpar2, SqlName rightColumn, SqlPunctuator rpar2, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(name, aas, leftAlias, lpar, leftColumn, rpar, references, rightAlias, lpar2, rightColumn, rpar2) ? name : null, aas, leftAlias, lpar, leftColumn, rpar, references, rightAlias, lpar2, rightColumn, rpar2) { }

        /// <summary>
        /// Unvalidated counterpart that stores the location and children. The false argument marks
        /// the node as not being an error node, matching the isError parameter of the constructor
        /// below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDcmSemanticRelationship(ref LocationInfo locationInfo, SqlName name, SqlKeyword aas, SqlName leftAlias, SqlPunctuator lpar, SqlName leftColumn, SqlPunctuator rpar, SqlKeyword references, SqlName rightAlias, SqlPunctuator lpar2, SqlName rightColumn, SqlPunctuator rpar2) : base(ref locationInfo, false)
        {
			this.Name = name;
			this.Aas = aas;
			this.LeftAlias = leftAlias;
			this.Lpar = lpar;
			this.LeftColumn = leftColumn;
			this.Rpar = rpar;
			this.References = references;
			this.RightAlias = rightAlias;
			this.Lpar2 = lpar2;
			this.RightColumn = rightColumn;
			this.Rpar2 = rpar2;
        }

        /// <summary>
        /// Sets only the location and an explicit error flag, so every child field stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDcmSemanticRelationship(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Error-node constructor that NodeFactory uses when only raw text is available; no
        /// children are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDcmSemanticRelationship(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error-node constructor that NodeFactory uses for a location-only failure; it passes true
        /// as the error flag and leaves the children null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDcmSemanticRelationship(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SfDcmSemanticRelationship(PlainAtom node) : base(node) { }

        /// <summary>
        /// Reports the same type tag as Builder.TypeId, so a node and its builder identify as the
        /// same kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
				return SfConstants.DcmSemanticRelationship;
            }
        }

        /// <summary>
        /// Maps indexes 0 to 10 onto the children in field order, which is also the serializer's
        /// order. For example, index 4 yields LeftColumn and index 8 yields Lpar2. The result is
        /// whatever slot.Fill returns for that child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0:
                    return slot.Fill(Name);
                case 1:
                    return slot.Fill(Aas);
                case 2:
                    return slot.Fill(LeftAlias);
                case 3:
                    return slot.Fill(Lpar);
                case 4:
                    return slot.Fill(LeftColumn);
                case 5:
                    return slot.Fill(Rpar);
                case 6:
                    return slot.Fill(References);
                case 7:
                    return slot.Fill(RightAlias);
                case 8:
                    return slot.Fill(Lpar2);
                case 9:
                    return slot.Fill(RightColumn);
                case 10:
                    return slot.Fill(Rpar2);
                // Any index outside 0 to 10, including a negative one, ends here.
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases GetSlot handles, so adding a child means updating both,
        /// together with the serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get { return 11; }
        }

        /// <summary>
        /// Gives the generic Factory machinery its error nodes and builders by routing to the
        /// protected internal error constructors and to Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfDcmSemanticRelationship, Builder> {
            protected override SfDcmSemanticRelationship CreateErrorNode(ref LocationInfo location) { return new SfDcmSemanticRelationship(ref location); }
            protected override SfDcmSemanticRelationship CreateErrorNode(Sequence<PlainAtom> text) { return new SfDcmSemanticRelationship(text); }
            public override Builder CreateBuilder(SfDcmSemanticRelationship node) { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SfDcmSemanticRelationship, Builder> Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        public const string NodeName = "DcmSemanticRelationship";

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so composition finds it by that contract
        /// type instead of by a direct reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfDcmSemanticRelationship> {

            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes all eleven children, keywords and punctuators included, in slot order.
            /// CreateObject reads them back in exactly this sequence, so reordering either side
            /// breaks round trips.
            /// </summary>
            protected override void WriteChildren(SfDcmSemanticRelationship node, SerializerContext ctx) {
                ctx.Write(node.Name);
                ctx.Write(node.Aas);
                ctx.Write(node.LeftAlias);
                ctx.Write(node.Lpar);
                ctx.Write(node.LeftColumn);
                ctx.Write(node.Rpar);
                ctx.Write(node.References);
                ctx.Write(node.RightAlias);
                ctx.Write(node.Lpar2);
                ctx.Write(node.RightColumn);
                ctx.Write(node.Rpar2);
            }

            /// <summary>
            /// Reads eleven values and casts each one to the type expected at its position. A
            /// stream with a different layout fails at the first mismatching cast. This uses the
            /// filler constructor, so MemberValidation is not run on the children read here.
            /// </summary>
            protected override SfDcmSemanticRelationship CreateObject(SerializerContext ctx) {
                return new SfDcmSemanticRelationship((SqlName)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }

        }

        /// <summary>
        /// Mutable editor that exposes only the five name children. The Aas and References keywords
        /// and the four punctuators are not editable; they come from the origin node through Copy
        /// or are supplied by SfEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfDcmSemanticRelationship> {
            /// <summary>
            /// With an origin, seeds the five name members from it. Without one, the members start
            /// unset until assigned.
            /// </summary>
            public Builder(SfDcmSemanticRelationship origin = null) : base(origin) {
                if (origin != null) {
                    this.name.Value = origin.Name;
                    this.leftAlias.Value = origin.LeftAlias;
                    this.leftColumn.Value = origin.LeftColumn;
                    this.rightAlias.Value = origin.RightAlias;
                    this.rightColumn.Value = origin.RightColumn;
                }
            }

            public override int TypeId {
                get {
                    return SfConstants.DcmSemanticRelationship;
                }
            }

            /// <summary>
            /// The setter rejects null before storing through SetValue, which also receives this
            /// builder. LeftAlias, LeftColumn, RightAlias and RightColumn below follow the same
            /// pattern on their own fields.
            /// </summary>
            public SqlName Name {
                get { return this.name.Value; }
                set {
                    if (value == null) throw new ArgumentNullException("value", "Name value can't be null.");
                    this.name.SetValue(value, this);
                }
            }

            /// <summary>
            /// Creates or retrieves a nested builder of the requested type through the given
            /// factory. The name field is passed by reference, so GetBuilder works on this
            /// builder's own storage.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.name);

            /// <summary>
            /// Installs an existing builder for Name in place of a finished value.
            /// </summary>
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
                => this.name.SetBuilder(builder, this);

            /// <summary>
            /// The static lambda returns the name field by reference, so the proxy reaches this
            /// builder's storage instead of a copy of it.
            /// </summary>
            public MemberProxy<SqlName> GetNameSlot()
                => CreateMemberProxy(this, static builder => ref builder.name);

            /// <summary>
            /// Holds either a value or a nested builder for Name, which BuildImpl resolves through
            /// GetValue.
            /// </summary>
            private BaseBuilder.Member<SqlName> name;

            public SqlName LeftAlias {
                get { return this.leftAlias.Value; }
                set {
                    if (value == null) throw new ArgumentNullException("value", "LeftAlias value can't be null.");
                    this.leftAlias.SetValue(value, this);
                }
            }

            public TBuilder GetLeftAliasBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.leftAlias);

            public void SetLeftAliasBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
                => this.leftAlias.SetBuilder(builder, this);

            public MemberProxy<SqlName> GetLeftAliasSlot()
                => CreateMemberProxy(this, static builder => ref builder.leftAlias);

            private BaseBuilder.Member<SqlName> leftAlias;

            public SqlName LeftColumn {
                get { return this.leftColumn.Value; }
                set {
                    if (value == null) throw new ArgumentNullException("value", "LeftColumn value can't be null.");
                    this.leftColumn.SetValue(value, this);
                }
            }

            public TBuilder GetLeftColumnBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.leftColumn);

            public void SetLeftColumnBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
                => this.leftColumn.SetBuilder(builder, this);

            public MemberProxy<SqlName> GetLeftColumnSlot()
                => CreateMemberProxy(this, static builder => ref builder.leftColumn);

            private BaseBuilder.Member<SqlName> leftColumn;

            public SqlName RightAlias {
                get { return this.rightAlias.Value; }
                set {
                    if (value == null) throw new ArgumentNullException("value", "RightAlias value can't be null.");
                    this.rightAlias.SetValue(value, this);
                }
            }

            public TBuilder GetRightAliasBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.rightAlias);

            public void SetRightAliasBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
                => this.rightAlias.SetBuilder(builder, this);

            public MemberProxy<SqlName> GetRightAliasSlot()
                => CreateMemberProxy(this, static builder => ref builder.rightAlias);

            private BaseBuilder.Member<SqlName> rightAlias;

            public SqlName RightColumn {
                get { return this.rightColumn.Value; }
                set {
                    if (value == null) throw new ArgumentNullException("value", "RightColumn value can't be null.");
                    this.rightColumn.SetValue(value, this);
                }
            }

            public TBuilder GetRightColumnBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.rightColumn);

            public void SetRightColumnBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
                => this.rightColumn.SetBuilder(builder, this);

            public MemberProxy<SqlName> GetRightColumnSlot()
                => CreateMemberProxy(this, static builder => ref builder.rightColumn);

            private BaseBuilder.Member<SqlName> rightColumn;

            /// <summary>
            /// With an origin, Copy keeps the origin's keywords and punctuators, substitutes the
            /// resolved names, and passes CopyTrackerToken so the new node is tracked. Without an
            /// origin, SfEmit builds a fresh node from the five names plus the collected Comments.
            /// </summary>
            protected override SfDcmSemanticRelationship BuildImpl() {
                if (Origin != null) return Origin.Copy(name.GetValue(), leftAlias.GetValue(), leftColumn.GetValue(), rightAlias.GetValue(), rightColumn.GetValue(), CopyTrackerToken);
                try {
                    return SfEmit.Instance.DcmSemanticRelationship(name.GetValue(), leftAlias.GetValue(), leftColumn.GetValue(), rightAlias.GetValue(), rightColumn.GetValue(), Comments);
                } catch (ArgumentNullException x) {
                    throw this.GetMissingMemberException(x);
                }
            }
        }

        /// <summary>
        /// Each null argument means "keep the current child". For example, Copy(leftColumn: x)
        /// changes only LeftColumn, and for the same reason Copy cannot set a child to null. Aas,
        /// References and the four punctuators are always carried over unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDcmSemanticRelationship Copy(SqlName name = null, SqlName leftAlias = null, SqlName leftColumn = null, SqlName rightAlias = null, SqlName rightColumn = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            SfDcmSemanticRelationship copy = SfEmit.Instance.CreateDcmSemanticRelationship(name ?? Name, Aas, leftAlias ?? LeftAlias, Lpar, leftColumn ?? LeftColumn, Rpar, References, rightAlias ?? RightAlias, Lpar2, rightColumn ?? RightColumn, Rpar2);
            // Records the copy relationship, using the optional token source.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Passes every child, keywords and punctuators included, through ctx.Apply and creates a
        /// new node from the results. Unlike Copy, this lets all eleven positions change.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return SfEmit.Instance.CreateDcmSemanticRelationship(ctx.Apply(this.Name), ctx.Apply(this.Aas), ctx.Apply(this.LeftAlias), ctx.Apply(this.Lpar), ctx.Apply(this.LeftColumn), ctx.Apply(this.Rpar), ctx.Apply(this.References), ctx.Apply(this.RightAlias), ctx.Apply(this.Lpar2), ctx.Apply(this.RightColumn), ctx.Apply(this.Rpar2));
        }
    }
}
