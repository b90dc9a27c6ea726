/*
 * Models a PostgreSQL AS table column definition node with two required children, an alias and a
 * table element list, and covers its construction, child access by index, copying, rewriting,
 * serialization and step-by-step building. The validating internal constructors run
 * MemberValidation and then delegate to protected constructors that only store the fields. The
 * remaining protected constructors serve error nodes and deserialization. Both fields are
 * readonly, so Copy, Replace and the Builder each produce a new node through PgEmit.Instance
 * instead of changing this one. The nested Serializer writes the children and reads them back in
 * one fixed order.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    // Represents an AS Table Column Definition
    //
    // <PostgreSql As Table Column Definition>.
    public partial class PgAsColumnDefinition : PgCompound, ISqlTableFactorOption
    {

        /// <summary>
        /// First child, slot 0, and first in serialized order. It stays null on error nodes, whose
        /// constructors never assign it.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlAsCorrelationName AsAndAliasName;

        /// <summary>
        /// Second child, slot 1, and second in serialized order. It follows the same null rule as
        /// AsAndAliasName.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlTableElementList TableElementList;
        public const string NodeName = "AsColumnDefinition";
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723732203332L;

        /// <summary>
        /// MemberValidation runs while the arguments are evaluated, so a null child throws before
        /// the chained constructor runs. The ternary always yields asAndAliasName, because
        /// validation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAsColumnDefinition(Miberia.AnsiSql.AST.SqlAsCorrelationName asAndAliasName, Miberia.AnsiSql.AST.SqlTableElementList tableElementList) : this(MemberValidation(asAndAliasName, tableElementList) ? asAndAliasName : null, tableElementList, 0)
        {
        }

        /// <summary>
        /// Checks the alias first and then the list, so only the first null is reported: with both
        /// null, the exception names AsAndAliasName. It returns true only so that it can be used
        /// inside a constructor-chaining expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlAsCorrelationName asAndAliasName, Miberia.AnsiSql.AST.SqlTableElementList tableElementList)
        {
            string nullParam = null;
            if (asAndAliasName == null) nullParam = "AsAndAliasName";
            else if (tableElementList == null) nullParam = "TableElementList";
            if (nullParam != null) throw new System.ArgumentNullException(nullParam, "PgAsColumnDefinition must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the children as given, with no null check. The int parameter is ignored and only
        /// separates this overload from the validating two-argument one; CreateObject uses this
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAsColumnDefinition(Miberia.AnsiSql.AST.SqlAsCorrelationName asAndAliasName, Miberia.AnsiSql.AST.SqlTableElementList tableElementList, int __filler) : base(0)
        {
            this.AsAndAliasName = asAndAliasName;
            this.TableElementList = tableElementList;
        }

        /// <summary>
        /// Validates like the two-argument constructor, but keeps the given source location and
        /// passes false as the error flag to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAsColumnDefinition(Miberia.AnsiSql.AST.SqlAsCorrelationName asAndAliasName, Miberia.AnsiSql.AST.SqlTableElementList tableElementList, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(asAndAliasName, tableElementList) ? asAndAliasName : null, tableElementList)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgAsColumnDefinition(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlAsCorrelationName asAndAliasName, Miberia.AnsiSql.AST.SqlTableElementList tableElementList) : base(ref locationInfo, false)
        {
            this.AsAndAliasName = asAndAliasName;
            this.TableElementList = tableElementList;
        }

        /// <summary>
        /// Takes a location and an explicit error flag, and leaves both children null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAsColumnDefinition(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text atoms; NodeFactory.CreateErrorNode uses this
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgAsColumnDefinition(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Builds an error node at a location by passing true as the error flag; both children stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgAsColumnDefinition(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgAsColumnDefinition(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// This value matches Builder.TypeId, since both come from PgConstants.AsColumnDefinition.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PgConstants.AsColumnDefinition;
            }
        }

        /// <summary>
        /// Index 0 fills the slot with AsAndAliasName, index 1 with TableElementList, and any other
        /// index throws. The value of slot.Fill is returned, and the index range must agree with
        /// SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(this.AsAndAliasName);
            }
            if (index == 1)
            {
                return slot.Fill(this.TableElementList);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// Creates the NodeFactory on first access; it supplies error nodes and builders for this
        /// type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<PgAsColumnDefinition, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Each null argument falls back to the current field, so passing only tableElementList
        /// keeps the existing alias, and Copy can never clear a member. The new node comes from
        /// PgEmit.Instance and is then handed to TrackCopy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAsColumnDefinition Copy(Miberia.AnsiSql.AST.SqlAsCorrelationName asAndAliasName = null, Miberia.AnsiSql.AST.SqlTableElementList tableElementList = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PgAsColumnDefinition copy = PgEmit.Instance.CreateAsColumnDefinition(asAndAliasName ?? AsAndAliasName, tableElementList ?? TableElementList);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Passes each child through the context in slot order and builds a new node from the
        /// results; this node is left unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateAsColumnDefinition(ctx.Apply<Miberia.AnsiSql.AST.SqlAsCorrelationName>(AsAndAliasName), ctx.Apply<Miberia.AnsiSql.AST.SqlTableElementList>(TableElementList));
        }

        /// <summary>
        /// Produces error nodes from a location or from raw text, and wraps an existing node in a
        /// Builder for editing.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgAsColumnDefinition, Builder>
        {
            protected override PgAsColumnDefinition CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new PgAsColumnDefinition(ref location);
            }

            protected override PgAsColumnDefinition CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new PgAsColumnDefinition(text);
            }

            public override Builder CreateBuilder(PgAsColumnDefinition node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate through MEF so that composition can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgAsColumnDefinition>
        {
            public override long Key
            {
                get
                {
                    return PgAsColumnDefinition.uniqueKey;
                }
            }

            /// <summary>
            /// Writes the alias first and then the element list. CreateObject reads in this same
            /// order, so changing either side alone would cast the wrong child.
            /// </summary>
            protected override void WriteChildren(PgAsColumnDefinition node, SerializerContext ctx)
            {
                ctx.Write<Miberia.AnsiSql.AST.SqlAsCorrelationName>(node.AsAndAliasName);
                ctx.Write<Miberia.AnsiSql.AST.SqlTableElementList>(node.TableElementList);
            }

            /// <summary>
            /// Reads both children and builds through the int-overload constructor, which stores
            /// them as read without MemberValidation.
            /// </summary>
            protected override PgAsColumnDefinition CreateObject(SerializerContext ctx)
            {
                return new PgAsColumnDefinition(
                    (Miberia.AnsiSql.AST.SqlAsCorrelationName)ctx.Read(), 
                    (Miberia.AnsiSql.AST.SqlTableElementList)ctx.Read(), 
                    0);
            }
        }

        // end nested serializer
    }

    #region PgAsColumnDefinition Builder

    public partial class PgAsColumnDefinition : PgCompound, ISqlTableFactorOption
    {
        /// <summary>
        /// Each member holds either a finished child value or a nested builder, and BuildImpl
        /// builds any nested builder in place of the stored value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgAsColumnDefinition>
        {
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlAsCorrelationName> asAndAliasName;
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlTableElementList> tableElementList;

            /// <summary>
            /// With an origin, both members start from the origin's children, so members left
            /// untouched carry over. Without an origin, both start empty.
            /// </summary>
            public Builder(PgAsColumnDefinition origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.asAndAliasName.Value = origin.AsAndAliasName;
                    this.tableElementList.Value = origin.TableElementList;
                }
            }

            public override int TypeId
            {
                get
                {
                    return PgConstants.AsColumnDefinition;
                }
            }

            public Miberia.AnsiSql.AST.SqlAsCorrelationName AsAndAliasName
            {
                get
                {
                    return this.asAndAliasName.Value;
                }
                // Null is rejected at assignment, so this setter can never leave the alias unset.
                set
                {
                    this.asAndAliasName.SetValue(value ?? throw new System.ArgumentNullException("value", "AsAndAliasName value can't be null."), this);
                }
            }

            /// <summary>
            /// Obtains a nested builder from the given factory through GetBuilder on the member.
            /// Once a builder is attached, BuildImpl builds it and ignores Value.
            /// </summary>
            public TBuilder GetAsAndAliasNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : Miberia.AnsiSql.AST.SqlAsCorrelationName
            {
                return this.GetBuilder(factory, ref this.asAndAliasName);
            }

            public void SetAsAndAliasNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlAsCorrelationName
            {
                this.asAndAliasName.SetBuilder((IAstBuilder<Miberia.AnsiSql.AST.SqlAsCorrelationName>)builder, this);
            }

            /// <summary>
            /// The proxy reaches the member field itself through a ref-returning lambda, so changes
            /// made through it affect this builder.
            /// </summary>
            public MemberProxy<Miberia.AnsiSql.AST.SqlAsCorrelationName> GetAsAndAliasNameSlot()
            {
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlAsCorrelationName>(this, (builder => ref builder.asAndAliasName));
            }

            public Miberia.AnsiSql.AST.SqlTableElementList TableElementList
            {
                get
                {
                    return this.tableElementList.Value;
                }
                set
                {
                    this.tableElementList.SetValue(value ?? throw new System.ArgumentNullException("value", "TableElementList value can't be null."), this);
                }
            }

            public TBuilder GetTableElementListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : Miberia.AnsiSql.AST.SqlTableElementList
            {
                return this.GetBuilder(factory, ref this.tableElementList);
            }

            /// <summary>
            /// Uses SqlTableElementList's own Factory.
            /// </summary>
            public Miberia.AnsiSql.AST.SqlTableElementList.Builder GetTableElementListBuilder()
            {
                return this.GetTableElementListBuilder(Miberia.AnsiSql.AST.SqlTableElementList.Factory);
            }

            public void SetTableElementListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlTableElementList
            {
                this.tableElementList.SetBuilder((IAstBuilder<Miberia.AnsiSql.AST.SqlTableElementList>)builder, this);
            }

            public MemberProxy<Miberia.AnsiSql.AST.SqlTableElementList> GetTableElementListSlot()
            {
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlTableElementList>(this, (builder => ref builder.tableElementList));
            }

            protected override PgAsColumnDefinition BuildImpl()
            {
                // With an origin, the node is built through Origin.Copy, where any member still
                // null keeps the origin's child. Exceptions on this path are not caught.
                if (Origin != null)
                    return Origin.Copy(
                        asAndAliasName: asAndAliasName.Builder != null ? asAndAliasName.Builder.Build() : asAndAliasName.Value, 
                        tableElementList: tableElementList.Builder != null ? tableElementList.Builder.Build() : tableElementList.Value, 
                        trackerTokenSource: CopyTrackerToken);

                // Without an origin, any ArgumentNullException from
                // PgEmit.Instance.AsColumnDefinition is replaced by the exception that
                // GetMissingMemberException returns.
                try
                {
                    return PgEmit.Instance.AsColumnDefinition(
                        asAndAliasName: asAndAliasName.Builder != null ? asAndAliasName.Builder.Build() : asAndAliasName.Value, 
                        tableElementList: tableElementList.Builder != null ? tableElementList.Builder.Build() : tableElementList.Value);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
