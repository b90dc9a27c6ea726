/*
 * Models a TABLE data type node that pairs the TABLE keyword with a required SqlTableTypeOptions
 * child. The internal constructors reject null for either member before the protected constructors
 * assign them; the error-node constructors assign nothing. The two children appear as slots 0 and
 * 1, are serialized in that order, and are rebuilt through SqlEmit.Instance in Copy and Replace.
 * The node's name is derived from the keyword's kind. The nested Builder sets the options as a
 * value or as a child builder, then either copies its origin or emits a new node.
 */
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{

    [Category("Data Type")]
    [GrammarElement("TABLE")]
    public class SqlTableType : SqlDataType
    {
        public readonly SqlKeyword Table;
        /// <summary>
        /// Required child; unlike the STRUCT definition it is not wrapped in an Option, so every
        /// validated node has one.
        /// </summary>
        public readonly SqlTableTypeOptions Elements;

        public const string NodeName = "TableType";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723486555797L;
        override public SqlType Value => SqlType.Table;

        /// <summary>
        /// Yields exactly one name, the Name-format result of GetName.
        /// </summary>
        public override IEnumerable<string> Names { get { yield return GetName(NameFormat.Name); } }

        /// <summary>
        /// Ignores the requested format and returns the text form of the keyword's Kind, so the
        /// name follows the actual keyword rather than NodeName.
        /// </summary>
        public override string GetName(NameFormat format) => EnumValues.ToText(Table.Kind);

        [ExcludeFromCodeCoverage]
        internal SqlTableType(SqlKeyword table, SqlTableTypeOptions elements)
            : this(MemberValidation(table, elements) ? table : null, elements, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword table, SqlTableTypeOptions elements)
        {
            // Checks Table first, so when both members are null the exception names "Table".
            string missing = table is null ? "Table" : elements is null ? "Elements" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "SqlTableType must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only distinguishes this non-validating overload; the Serializer calls
        /// it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlTableType(SqlKeyword table, SqlTableTypeOptions elements, int __filler) : base(0)
        {
            Table = table;
            Elements = elements;
        }

        /// <summary>
        /// Validates both members, then passes location information to the base constructor with
        /// the error flag false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlTableType(SqlKeyword table, SqlTableTypeOptions elements, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(table, elements) ? table : null, elements)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlTableType(ref LocationInfo locationInfo, SqlKeyword table, SqlTableTypeOptions elements)
            : base(ref locationInfo, false)
        {
            Table = table;
            Elements = elements;
        }

        [ExcludeFromCodeCoverage]
        protected SqlTableType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlTableType(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor: it passes true as the error flag and leaves Table and Elements
        /// unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlTableType(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlTableType(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.TableType;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((Atom)Table);
            }
            if (index == 1)
            {
                // Elements is always present, so it fills the slot directly as a compound child.
                return slot.Fill((ICompound)Elements);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlTableType, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument keeps the current Elements, so Copy cannot clear the required member.
        /// The keyword is always reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlTableType Copy(SqlTableTypeOptions elements = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlTableType copy = SqlEmit.Instance.CreateTableType(Table, elements ?? Elements);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer context before the node is emitted again.
            return SqlEmit.Instance.CreateTableType(ctx.Apply<SqlKeyword>(Table), ctx.Apply<SqlTableTypeOptions>(Elements));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlTableType, Builder>
        {
            protected override SqlTableType CreateErrorNode(ref LocationInfo location)
            {
                return new SqlTableType(ref location);
            }

            protected override SqlTableType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlTableType(text);
            }

            public override Builder CreateBuilder(SqlTableType node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlTableType>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlTableType node, SerializerContext ctx)
            {
                ctx.Write(node.Table);
                // The keyword is written before the options, which is the order CreateObject reads
                // them back.
                ctx.Write(node.Elements);
            }

            protected override SqlTableType CreateObject(SerializerContext ctx)
            {
                // Both casts assume the stream holds a keyword followed by options; the filler
                // constructor skips null validation.
                return new SqlTableType((SqlKeyword)ctx.Read(), (SqlTableTypeOptions)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlTableType>
        {
            private BaseBuilder.Member<SqlTableTypeOptions> elements;

            public Builder(SqlTableType origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    // Copied unconditionally because an origin built through validation always has
                    // Elements.
                    elements.Value = origin.Elements;
                }
            }

            public override int TypeId => SqlConstants.TableType;

            public SqlTableTypeOptions Elements
            {
                get => elements.Value;
                // Rejects null at assignment time instead of waiting for BuildImpl to fail.
                set => elements.SetValue(value ?? throw new ArgumentNullException("value", "Elements value can't be null."), this);
            }

            public TBuilder GetElementsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlTableTypeOptions
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlTableTypeOptions, TNode, TBuilder>(factory, ref elements);
            }

            public void SetElementsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlTableTypeOptions
            {
                elements.SetBuilder((IAstBuilder<SqlTableTypeOptions>)builder, this);
            }

            public MemberProxy<SqlTableTypeOptions> GetElementsSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlTableTypeOptions>(this, builder => ref builder.elements);
            }

            protected override SqlTableType BuildImpl()
            {
                if (Origin is not null)
                {
                    // Only Elements comes from the builder; the origin's Table keyword is kept by
                    // Copy.
                    return Origin.Copy(elements.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // If Elements was never set, the ArgumentNullException from emission is turned
                    // into a missing-member exception that reports it.
                    return SqlEmit.Instance.TableType(elements.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
