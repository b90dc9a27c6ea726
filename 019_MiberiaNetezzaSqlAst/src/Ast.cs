/*
 * Defines two immutable syntax-tree node types, one pairing a keyword with a table name and one
 * holding two keywords and a typed child. Each node keeps its children in readonly fields and
 * exposes them to the generic tree code as numbered slots. The internal constructors reject null
 * children, and the protected ones, also used by deserialization and error recovery, skip that
 * check. Each nested Builder holds only the replaceable child and turns it into a node through
 * NzEmit, either by copying an origin node or by emitting a fresh one. Each Serializer writes the
 * children in slot order and reads them back in that same order.
 */
namespace Miberia.Netezza.Sql.Ast {
    using Zenletia.Common.AST;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Node made of a keyword and a table name. As a table reference its name is TableName, and it
    /// never has an alias.
    /// </summary>
    public class NzExternalTableSameas : NzCompound, global::Miberia.AnsiSql.AST.ISqlTableContentsSource, global::Miberia.AnsiSql.AST.ISqlCompound, ICompound, IAst, Zenletia.Common.Visitor.IVisitable<IAst>, ILocatable, global::Miberia.AnsiSql.AST.ISql, Miberia.AnsiSql.AST.ISqlTableReference, global::Miberia.AnsiSql.AST.ISqlNamedElement, global::Miberia.AnsiSql.AST.ISqlReferencedElement
    {
        public readonly NzKeyword Sameas;
        public readonly global::Miberia.AnsiSql.AST.SqlName TableName;
        public const string NodeName = "ExternalTableSameas";
        private static NodeFactory factory;
        /// <summary>
        /// Identifies this node type to the serializer. It must differ from every other node key
        /// and stay fixed so that stored trees can be read back.
        /// </summary>
        private const long uniqueKey = 639276723820751944L;

        public global::Miberia.AnsiSql.AST.ISqlName GetName() => this.TableName;
        /// <summary>
        /// Null because the node has no alias child.
        /// </summary>
        public global::Miberia.AnsiSql.AST.ISqlName GetTableAlias() => null;

        /// <summary>
        /// MemberValidation runs inside the constructor-chain argument, so a null child throws
        /// before any field is set. The ternary always yields sameas, because validation either
        /// returns true or throws. The trailing 0 only selects the non-validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal NzExternalTableSameas(NzKeyword sameas, global::Miberia.AnsiSql.AST.SqlName tableName)
            : this(MemberValidation(sameas, tableName) ? sameas : null, tableName, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(NzKeyword sameas, global::Miberia.AnsiSql.AST.SqlName tableName)
        {
            // Checks run in field order and only the first null is reported, so if both arguments
            // are null the exception names "Sameas".
            string missingMember = null;
            if (sameas == null)
                missingMember = "Sameas";
            else if (tableName == null)
                missingMember = "TableName";

            if (missingMember != null)
                throw new System.ArgumentNullException(missingMember, "NzExternalTableSameas must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns the children without checks. The serializer uses it to rebuild nodes whose
        /// children were already validated when first built.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected NzExternalTableSameas(NzKeyword sameas, global::Miberia.AnsiSql.AST.SqlName tableName, int __filler) : base(0)
        {
            Sameas = sameas;
            TableName = tableName;
        }

        [ExcludeFromCodeCoverage]
        internal NzExternalTableSameas(NzKeyword sameas, global::Miberia.AnsiSql.AST.SqlName tableName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(sameas, tableName) ? sameas : null, tableName)
        {
        }

        /// <summary>
        /// Passes isError false, which marks a well-formed node that has a source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected NzExternalTableSameas(ref LocationInfo locationInfo, NzKeyword sameas, global::Miberia.AnsiSql.AST.SqlName tableName)
            : base(ref locationInfo, false)
        {
            Sameas = sameas;
            TableName = tableName;
        }

        /// <summary>
        /// The error-node constructors leave both children null, so code that reads Sameas or
        /// TableName must allow for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected NzExternalTableSameas(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal NzExternalTableSameas(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Used by NodeFactory to create an error node at a location, with isError forced to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal NzExternalTableSameas(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected NzExternalTableSameas(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => NzConstants.ExternalTableSameas;

        /// <summary>
        /// Index 0 is the keyword and index 1 is the table name, matching SlotCount of 2. Any other
        /// index throws. The keyword is filled as an Atom and the name as an ICompound.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)Sameas);
                case 1:
                    return slot.Fill((ICompound)TableName);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// The factory is created on first access and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<NzExternalTableSameas, Builder> Factory
            => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Keeps the same keyword and swaps in tableName only when it is non-null. Passing null
        /// therefore copies the current name rather than clearing it. TrackCopy links the copy to
        /// this node through the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public NzExternalTableSameas Copy(global::Miberia.AnsiSql.AST.SqlName tableName = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            NzExternalTableSameas copy = NzEmit.Instance.CreateExternalTableSameas(Sameas, tableName ?? TableName);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node with each child passed through the replacer context, so substitutions
        /// anywhere below are picked up.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
            => NzEmit.Instance.CreateExternalTableSameas(ctx.Apply<NzKeyword>(Sameas), ctx.Apply<global::Miberia.AnsiSql.AST.SqlName>(TableName));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<NzExternalTableSameas, Builder>
        {
            protected override NzExternalTableSameas CreateErrorNode(ref LocationInfo location) => new NzExternalTableSameas(ref location);

            protected override NzExternalTableSameas CreateErrorNode(Sequence<PlainAtom> text) => new NzExternalTableSameas(text);

            public override Builder CreateBuilder(NzExternalTableSameas node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<NzExternalTableSameas>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order here must match the read order in CreateObject: keyword first, then
            /// table name.
            /// </summary>
            protected override void WriteChildren(NzExternalTableSameas node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<NzKeyword>(node.Sameas);
                ctx.Write<global::Miberia.AnsiSql.AST.SqlName>(node.TableName);
            }

            protected override NzExternalTableSameas CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                NzKeyword sameas = (NzKeyword)ctx.Read();
                global::Miberia.AnsiSql.AST.SqlName tableName = (global::Miberia.AnsiSql.AST.SqlName)ctx.Read();
                // Calls the non-validating constructor, so a stream holding nulls produces a node
                // with null children instead of throwing.
                return new NzExternalTableSameas(sameas, tableName, 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<NzExternalTableSameas>
        {
            /// <summary>
            /// Only the table name is editable. The keyword comes from the origin node when
            /// copying, or from NzEmit when building fresh.
            /// </summary>
            private BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlName> tableName;

            public Builder(NzExternalTableSameas origin = null) : base(origin)
            {
                // Seeds the member from the origin so that a builder with no edits rebuilds an
                // equal node.
                if (origin != null)
                    tableName.Value = origin.TableName;
            }

            public override int TypeId => NzConstants.ExternalTableSameas;

            public global::Miberia.AnsiSql.AST.SqlName TableName
            {
                get => tableName.Value;
                // Null is refused here, so a table name can only be left unset, never explicitly
                // cleared.
                set => tableName.SetValue(value ?? throw new System.ArgumentNullException("value", "TableName value can't be null."), this);
            }

            /// <summary>
            /// Returns a child builder for the table name through the shared member, so changes
            /// made through it show up in this builder's result.
            /// </summary>
            public TBuilder GetTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : global::Miberia.AnsiSql.AST.SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((BaseBuilder.IBaseBuilder)this).GetBuilder<global::Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref tableName);

            public void SetTableNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : global::Miberia.AnsiSql.AST.SqlName
                => tableName.SetBuilder((IAstBuilder<global::Miberia.AnsiSql.AST.SqlName>)builder, this);

            public MemberProxy<global::Miberia.AnsiSql.AST.SqlName> GetTableNameSlot()
                => BaseBuilder.CreateMemberProxy<Builder, global::Miberia.AnsiSql.AST.SqlName>(
                    this,
                    new BaseBuilder.MemberAccessor<global::Miberia.AnsiSql.AST.SqlName, Builder>(builder => ref builder.tableName));

            /// <summary>
            /// With an origin, the node is copied with the current name, which keeps the original
            /// keyword and tracks the copy. Without one, NzEmit creates a new node carrying the
            /// builder's comments. An ArgumentNullException from an unset name is turned into the
            /// base class's missing-member exception.
            /// </summary>
            protected override NzExternalTableSameas BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(tableName.GetValue(), CopyTrackerToken);

                try
                {
                    return NzEmit.Instance.ExternalTableSameas(tableName.GetValue(), Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    /// <summary>
    /// Node made of two keywords and a child implementing INzOrganizeOnType. It serves as a
    /// create-table option and DDL option.
    /// </summary>
    public class NzOrganizeOn : NzCompound, Miberia.AnsiSql.AST.ISqlCreateTableOption, global::Miberia.AnsiSql.AST.ISqlCreateTableProperty, Miberia.AnsiSql.AST.ISqlDdlOption, global::Miberia.AnsiSql.AST.ISqlCompound, ICompound, IAst, Zenletia.Common.Visitor.IVisitable<IAst>, ILocatable, global::Miberia.AnsiSql.AST.ISql
    {
        public readonly NzKeyword Organize;
        public readonly AnsiSql.AST.SqlKeyword On;
        public readonly INzOrganizeOnType Type;
        public const string NodeName = "OrganizeOn";
        private static NodeFactory factory;
        /// <summary>
        /// Serializer key for this node type. It must stay distinct from the other node keys.
        /// </summary>
        private const long uniqueKey = 639276723820753812L;

        [ExcludeFromCodeCoverage]
        internal NzOrganizeOn(NzKeyword organize, AnsiSql.AST.SqlKeyword on, INzOrganizeOnType type)
            : this(MemberValidation(organize, on, type) ? organize : null, on, type, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(NzKeyword organize, AnsiSql.AST.SqlKeyword on, INzOrganizeOnType type)
        {
            // Reports only the first null in the order Organize, On, Type. For example, if on and
            // type are both null, the exception names "On".
            string missingMember = null;
            if (organize == null)
                missingMember = "Organize";
            else if (on == null)
                missingMember = "On";
            else if (type == null)
                missingMember = "Type";

            if (missingMember != null)
                throw new System.ArgumentNullException(missingMember, "NzOrganizeOn must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns the children without validation. The serializer and the validating overloads
        /// reach it, the latter only after their checks pass.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected NzOrganizeOn(NzKeyword organize, AnsiSql.AST.SqlKeyword on, INzOrganizeOnType type, int __filler) : base(0)
        {
            Organize = organize;
            On = on;
            Type = type;
        }

        [ExcludeFromCodeCoverage]
        internal NzOrganizeOn(NzKeyword organize, AnsiSql.AST.SqlKeyword on, INzOrganizeOnType type, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(organize, on, type) ? organize : null, on, type)
        {
        }

        [ExcludeFromCodeCoverage]
        protected NzOrganizeOn(ref LocationInfo locationInfo, NzKeyword organize, AnsiSql.AST.SqlKeyword on, INzOrganizeOnType type)
            : base(ref locationInfo, false)
        {
            Organize = organize;
            On = on;
            Type = type;
        }

        /// <summary>
        /// Base constructor for error nodes. Here the children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected NzOrganizeOn(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal NzOrganizeOn(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal NzOrganizeOn(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected NzOrganizeOn(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => NzConstants.OrganizeOn;

        /// <summary>
        /// Slots 0 and 1 are the two keyword atoms and slot 2 is the Type compound, matching
        /// SlotCount of 3. Out-of-range indexes throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)Organize);
                case 1:
                    return slot.Fill((Atom)On);
                case 2:
                    return slot.Fill((ICompound)Type);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<NzOrganizeOn, Builder> Factory
            => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Reuses both keywords, and replaces Type only when a non-null value is given. Otherwise
        /// the current Type is kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public NzOrganizeOn Copy(INzOrganizeOnType type = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            NzOrganizeOn copy = NzEmit.Instance.CreateOrganizeOn(Organize, On, type ?? Type);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the replacer context to all three children, including both keywords, before
        /// re-creating the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
            => NzEmit.Instance.CreateOrganizeOn(ctx.Apply<NzKeyword>(Organize), ctx.Apply<AnsiSql.AST.SqlKeyword>(On), ctx.Apply<INzOrganizeOnType>(Type));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<NzOrganizeOn, Builder>
        {
            protected override NzOrganizeOn CreateErrorNode(ref LocationInfo location) => new NzOrganizeOn(ref location);

            protected override NzOrganizeOn CreateErrorNode(Sequence<PlainAtom> text) => new NzOrganizeOn(text);

            public override Builder CreateBuilder(NzOrganizeOn node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<NzOrganizeOn>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Order must match CreateObject: Organize, On, then Type.
            /// </summary>
            protected override void WriteChildren(NzOrganizeOn node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<NzKeyword>(node.Organize);
                ctx.Write<AnsiSql.AST.SqlKeyword>(node.On);
                ctx.Write<INzOrganizeOnType>(node.Type);
            }

            /// <summary>
            /// Reads the three children back in write order and builds the node without the null
            /// checks.
            /// </summary>
            protected override NzOrganizeOn CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                NzKeyword organize = (NzKeyword)ctx.Read();
                AnsiSql.AST.SqlKeyword on = (AnsiSql.AST.SqlKeyword)ctx.Read();
                INzOrganizeOnType type = (INzOrganizeOnType)ctx.Read();
                return new NzOrganizeOn(organize, on, type, 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<NzOrganizeOn>
        {
            /// <summary>
            /// The builder tracks only Type. Both keywords are supplied by the origin node or by
            /// NzEmit.
            /// </summary>
            private BaseBuilder.Member<INzOrganizeOnType> type;

            public Builder(NzOrganizeOn origin = null) : base(origin)
            {
                if (origin != null)
                    type.Value = origin.Type;
            }

            public override int TypeId => NzConstants.OrganizeOn;

            public INzOrganizeOnType Type
            {
                get => type.Value;
                // Throws on null, so Type can be replaced but not removed through this property.
                set => type.SetValue(value ?? throw new System.ArgumentNullException("value", "Type value can't be null."), this);
            }

            /// <summary>
            /// Gives a typed child builder bound to the type member. TNode is limited to reference
            /// types that implement INzOrganizeOnType.
            /// </summary>
            public TBuilder GetTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, INzOrganizeOnType
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((BaseBuilder.IBaseBuilder)this).GetBuilder<INzOrganizeOnType, TNode, TBuilder>(factory, ref type);

            public void SetTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : class, INzOrganizeOnType
                => type.SetBuilder((IAstBuilder<INzOrganizeOnType>)builder, this);

            /// <summary>
            /// Wraps the type member in a proxy through a ref accessor, so edits made through the
            /// proxy write to this builder's field.
            /// </summary>
            public MemberProxy<INzOrganizeOnType> GetTypeSlot()
                => BaseBuilder.CreateMemberProxy<Builder, INzOrganizeOnType>(
                    this,
                    new BaseBuilder.MemberAccessor<INzOrganizeOnType, Builder>(builder => ref builder.type));

            /// <summary>
            /// Copies the origin with the current Type when one exists, which keeps its keywords.
            /// Otherwise NzEmit creates a new node with the builder's comments. A missing Type
            /// surfaces as the missing-member exception instead of a raw ArgumentNullException.
            /// </summary>
            protected override NzOrganizeOn BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(type.GetValue(), CopyTrackerToken);

                try
                {
                    return NzEmit.Instance.OrganizeOn(type.GetValue(), Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
