/*
 * Defines the PostgreSQL table index definition node: a table name, an optional USING clause,
 * optional parentheses and a comma-separated list of index elements. Constructors store the
 * members, and a guard rejects a null table name or element list. GetSlot, the Serializer and
 * Replace all walk the members in one fixed order: TableName, Using, Lpar, ElementList, Rpar. Copy
 * rebuilds a node through PgEmit while keeping any member the caller does not override. The nested
 * Builder holds editable member state and turns it back into a node with BuildImpl, through Copy
 * when it started from an existing node.
 */
namespace Miberia.Pg.Sql.Ast
{
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Compound;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    public class PgTableIndexDefinition : SqlTableIndexDefinition, IPgAst
    {
        /// <summary>
        /// Using sits right after TableName, which matches its place as slot 1 in GetSlot and its
        /// write position in the Serializer.
        /// </summary>
        [After("TableName")]
        public readonly Option<PgUsing> Using;

        public const string NodeName = "TableIndexDefinition";

        /// <summary>
        /// The static constructor fills this from PgLanguageServices.InitToken; each instance
        /// constructor reads it, so node creation depends on that language-services type being
        /// initialized.
        /// </summary>
        private static readonly Nil InitToken;

        private static PgTableIndexDefinition.NodeFactory factory;

        /// <summary>
        /// The Serializer reports this constant as its Key, so it must stay the same for data that
        /// has already been written.
        /// </summary>
        private const long uniqueKey = 639276723731711520L;

        [ExcludeFromCodeCoverage]
        internal PgTableIndexDefinition(SqlName tableName, Option<PgUsing> @using, Option<SqlPunctuator> lpar, Sequence<SqlIndexElement, SqlComma> elementList, Option<SqlPunctuator> rpar)
            : this(PgTableIndexDefinition.MemberValidation(tableName, elementList) ? tableName : null, @using, lpar, elementList, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName tableName, Sequence<SqlIndexElement, SqlComma> elementList)
        {
            // TableName is checked first, so when both members are null the exception names
            // "TableName".
            string text = tableName == null ? "TableName" : elementList == null ? "ElementList" : null;
            if (text != null)
            {
                throw new ArgumentNullException(text, "PgTableIndexDefinition must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Skips MemberValidation; the Serializer's CreateObject builds nodes through this
        /// overload, so deserialized members are not null-checked here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgTableIndexDefinition(SqlName tableName, Option<PgUsing> @using, Option<SqlPunctuator> lpar, Sequence<SqlIndexElement, SqlComma> elementList, Option<SqlPunctuator> rpar, int __filler)
            : base(tableName, lpar, elementList, rpar, 0)
        {
            _ = PgTableIndexDefinition.InitToken;
            this.Using = @using;
        }

        [ExcludeFromCodeCoverage]
        internal PgTableIndexDefinition(SqlName tableName, Option<PgUsing> @using, Option<SqlPunctuator> lpar, Sequence<SqlIndexElement, SqlComma> elementList, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, PgTableIndexDefinition.MemberValidation(tableName, elementList) ? tableName : null, @using, lpar, elementList, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgTableIndexDefinition(ref LocationInfo locationInfo, SqlName tableName, Option<PgUsing> @using, Option<SqlPunctuator> lpar, Sequence<SqlIndexElement, SqlComma> elementList, Option<SqlPunctuator> rpar)
            : base(ref locationInfo, tableName, lpar, elementList, rpar)
        {
            _ = PgTableIndexDefinition.InitToken;
            this.Using = @using;
        }

        [ExcludeFromCodeCoverage]
        protected PgTableIndexDefinition(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = PgTableIndexDefinition.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgTableIndexDefinition(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = PgTableIndexDefinition.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgTableIndexDefinition(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = PgTableIndexDefinition.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgTableIndexDefinition(PlainAtom node)
            : base(node)
        {
            _ = PgTableIndexDefinition.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.TableIndexDefinition;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The indexes 0 to 4 must stay in step with SlotCount and with the order the
            // Serializer writes; any other index throws.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.TableName);
                case 1:
                    return this.Using.Fill(ref slot);
                case 2:
                    return this.Lpar.Fill(ref slot);
                case 3:
                    return this.ElementList.Fill(ref slot);
                case 4:
                    return this.Rpar.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        [ExcludeFromCodeCoverage]
        public static Factory<PgTableIndexDefinition, PgTableIndexDefinition.Builder> Factory => PgTableIndexDefinition.factory ?? (PgTableIndexDefinition.factory = new PgTableIndexDefinition.NodeFactory());

        [ExcludeFromCodeCoverage]
        public PgTableIndexDefinition Copy(SqlName tableName = null, Option<PgUsing>? @using = null, bool? lpar = null, Sequence<SqlIndexElement, SqlComma> elementList = null, bool? rpar = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Null arguments keep the current member. For lpar and rpar, true inserts the standard
            // punctuator, false gives Option.Empty and null keeps the existing value. Using is a
            // nullable Option, so passing an empty Option clears the clause while null keeps it.
            PgTableIndexDefinition pgTableIndexDefinition = PgEmit.Instance.CreateTableIndexDefinition(tableName ?? TableName, @using.HasValue ? @using.Value : this.Using, lpar.HasValue ? (lpar.Value ? ((SqlPunctuator)AnsiSql.AST.Punctuator.Lpar) : Option.Empty) : this.Lpar, elementList ?? ElementList, rpar.HasValue ? (rpar.Value ? ((SqlPunctuator)AnsiSql.AST.Punctuator.Rpar) : Option.Empty) : this.Rpar);
            TrackCopy(pgTableIndexDefinition, trackerTokenSource);
            return pgTableIndexDefinition;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every member goes through ctx.Apply, and the node is rebuilt in slot order from the
            // results.
            return PgEmit.Instance.CreateTableIndexDefinition(ctx.Apply<SqlName>(this.TableName), ctx.Apply<PgUsing>(this.Using), ctx.Apply<SqlPunctuator>(this.Lpar), ctx.Apply<SqlIndexElement, SqlComma>(this.ElementList), ctx.Apply<SqlPunctuator>(this.Rpar));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => PgLanguageServices.Instance;

        static PgTableIndexDefinition()
        {
            PgTableIndexDefinition.InitToken = PgLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgTableIndexDefinition, PgTableIndexDefinition.Builder>
        {
            protected override PgTableIndexDefinition CreateErrorNode(ref LocationInfo location)
            {
                return new PgTableIndexDefinition(ref location);
            }

            protected override PgTableIndexDefinition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgTableIndexDefinition(text);
            }

            public override PgTableIndexDefinition.Builder CreateBuilder(PgTableIndexDefinition node)
            {
                return new PgTableIndexDefinition.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgTableIndexDefinition>
        {
            public override long Key => PgTableIndexDefinition.uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject, or members would be read
            /// into the wrong positions.
            /// </summary>
            protected override void WriteChildren(PgTableIndexDefinition node, SerializerContext ctx)
            {
                ctx.Write<SqlName>(node.TableName);
                node.Using.Serialize(ctx);
                Option<SqlPunctuator> option;
                // The local option variable is reused for Lpar and then Rpar before each is
                // serialized.
                option = node.Lpar;
                option.Serialize(ctx);
                node.ElementList.Serialize(ctx);
                option = node.Rpar;
                option.Serialize(ctx);
            }

            protected override PgTableIndexDefinition CreateObject(SerializerContext ctx)
            {
                return new PgTableIndexDefinition((SqlName)ctx.Read(), Option<PgUsing>.Read(ctx), Option<SqlPunctuator>.Read(ctx), Sequence<SqlIndexElement, SqlComma>.Read(ctx), Option<SqlPunctuator>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgTableIndexDefinition>
        {
            private BaseBuilder.Member<SqlName> tableName;

            private BaseBuilder.Member<PgUsing> @using;

            private bool? lpar;

            private Sequence<SqlIndexElement, SqlComma> elementList;

            /// <summary>
            /// Created lazily by ElementListBuilder. When present, BuildImpl uses its result
            /// instead of elementList.
            /// </summary>
            private SequenceBuilder<SqlIndexElement, SqlComma> elementListBuilder;

            private bool? rpar;

            public Builder(PgTableIndexDefinition origin = null)
                : base(origin)
            {
                // Copies only the members that are present. When Lpar or Rpar exists the flag
                // becomes true; otherwise it stays null, which Copy reads as "keep the origin's
                // value".
                if (origin != null)
                {
                    tableName.Value = origin.TableName;
                    if (origin.Using.HasValue)
                    {
                        @using.Value = origin.Using.Value;
                    }
                    Option<SqlPunctuator> option;
                    option = origin.Lpar;
                    if (option.HasValue)
                    {
                        Builder builder = this;
                        option = origin.Lpar;
                        builder.lpar = option.HasValue;
                    }
                    elementList = origin.ElementList;
                    option = origin.Rpar;
                    if (option.HasValue)
                    {
                        Builder builder2 = this;
                        option = origin.Rpar;
                        builder2.rpar = option.HasValue;
                    }
                }
            }

            public override int TypeId => PgConstants.TableIndexDefinition;

            public SqlName TableName
            {
                get
                {
                    return tableName.Value;
                }
                set
                {
                    // Null is rejected here, while the Using setter accepts null because that
                    // clause is optional.
                    tableName.SetValue(value ?? throw new ArgumentNullException("value", "TableName value can't be null."), this);
                }
            }

            public TBuilder GetTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref tableName);
            }

            public void SetTableNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                tableName.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            public MemberProxy<SqlName> GetTableNameSlot()
            {
                return CreateMemberProxy(this, (Builder builder) => ref builder.tableName);
            }

            public PgUsing Using
            {
                get
                {
                    return @using.Value;
                }
                set
                {
                    @using.SetValue(value, this);
                }
            }

            public TBuilder GetUsingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PgUsing where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PgUsing, TNode, TBuilder>(factory, ref @using);
            }

            public void SetUsingBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PgUsing
            {
                @using.SetBuilder((IAstBuilder<PgUsing>)builder, this);
            }

            public MemberProxy<PgUsing> GetUsingSlot()
            {
                return CreateMemberProxy(this, (Builder builder) => ref builder.@using);
            }

            public bool? Lpar
            {
                get
                {
                    return lpar;
                }
                set
                {
                    lpar = value;
                    SetModified();
                }
            }

            /// <summary>
            /// Builds the sequence builder from the current elementList on first access. Later
            /// edits to elementList reset it through the ElementList setter.
            /// </summary>
            public SequenceBuilder<SqlIndexElement, SqlComma> ElementListBuilder => elementListBuilder ?? (elementListBuilder = CreateSequenceBuilder(elementList));

            public Sequence<SqlIndexElement, SqlComma> ElementList
            {
                get
                {
                    return elementList;
                }
                set
                {
                    elementList = value;
                    SetModified();
                    // Drops any sequence builder so that BuildImpl uses the newly assigned list
                    // rather than a builder made from the old one.
                    elementListBuilder = null;
                }
            }

            public bool? Rpar
            {
                get
                {
                    return rpar;
                }
                set
                {
                    rpar = value;
                    SetModified();
                }
            }

            protected override PgTableIndexDefinition BuildImpl()
            {
                // With an origin, the new node is made through Copy, so unset bool flags keep the
                // origin's punctuation and the copy is tracked with CopyTrackerToken.
                if (Origin != null)
                {
                    // A sub-builder, if one was requested, takes priority over the stored value
                    // for both Using and ElementList.
                    return base.Origin.Copy(tableName.GetValue(), Option.New(((IBuilder<PgUsing>)@using.Builder)?.Build() ?? @using.Value), lpar, ((BaseBuilder<Sequence<SqlIndexElement, SqlComma>>)elementListBuilder)?.Build() ?? elementList, rpar, CopyTrackerToken);
                }
                try
                {
                    return PgEmit.Instance.TableIndexDefinition(tableName.GetValue(), ((IBuilder<PgUsing>)@using.Builder)?.Build() ?? @using.Value, lpar, ((BaseBuilder<Sequence<SqlIndexElement, SqlComma>>)elementListBuilder)?.Build() ?? elementList, rpar, Comments);
                }
                catch (ArgumentNullException innerException)
                {
                    // A missing required member shows up as an ArgumentNullException from PgEmit
                    // and is rethrown as the builder's missing-member exception.
                    throw GetMissingMemberException(innerException);
                }
            }
        }
    }
}
