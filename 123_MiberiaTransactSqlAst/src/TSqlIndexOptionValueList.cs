/*
 * Defines two T-SQL syntax tree nodes for index options. The first holds an option name, an equals
 * operator and a parenthesised, comma-separated list of expressions; the second wraps a single XML
 * compression clause. Each node checks its members in its internal constructors and exposes its
 * children in a fixed slot order for traversal. Each rebuilds itself through TSqlEmit for Copy and
 * Replace, and has a nested Builder for editing and a Serializer exported through MEF. For a node
 * to round-trip, its slot order, serializer write order and serializer read order must agree.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Index option written as a name, an equals operator and a parenthesised list of expressions.
    /// All five parts are readonly and are set once by a constructor.
    /// </summary>
    public class TSqlIndexOptionValueList : TSqlIndexOption
    {
        public readonly SqlName IndexOption;

        public readonly SqlOperator Equal;

        public readonly SqlPunctuator Lpar;

        /// <summary>
        /// Each comma between expressions is kept as its own SqlComma element, so the source
        /// punctuation survives copies and serialization.
        /// </summary>
        public readonly Sequence<SqlExpr, SqlComma> Values;

        public readonly SqlPunctuator Rpar;

        public new const string NodeName = "IndexOptionValueList";

        /// <summary>
        /// Cached on first access to Factory and shared by every instance.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.IndexOptionValueList;

        /// <summary>
        /// The validation call runs inside the constructor initializer, before any field is
        /// assigned. A null member therefore throws before a half-filled node exists. The ternary
        /// always yields indexOption, because MemberValidation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlIndexOptionValueList(SqlName indexOption, SqlOperator equal, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> values, SqlPunctuator rpar)
            : this(MemberValidation(indexOption, equal, lpar, values, rpar) ? indexOption : null, equal, lpar, values, rpar, 0)
        {
        }

        /// <summary>
        /// Checks members in declaration order and reports only the first null one. For example, if
        /// both lpar and rpar are null, the exception names "Lpar".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName indexOption, SqlOperator equal, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> values, SqlPunctuator rpar)
        {
            string name = ((indexOption == null) ? TSqlIndexOption.NodeName : ((equal == null) ? "Equal" : ((lpar == null) ? "Lpar" : ((values == null) ? "Values" : ((rpar == null) ? "Rpar" : null)))));
            if (name != null)
            {
                throw new ArgumentNullException(name, "TSqlIndexOptionValueList must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores members without validation. The int parameter is never read and only keeps this
        /// signature apart from the validating overload. The serializer uses this constructor to
        /// rebuild nodes whose members were already checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlIndexOptionValueList(SqlName indexOption, SqlOperator equal, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> values, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            IndexOption = indexOption;
            Equal = equal;
            Lpar = lpar;
            Values = values;
            Rpar = rpar;
        }

        /// <summary>
        /// Same null check as the other internal constructor, but also attaches source location
        /// information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlIndexOptionValueList(SqlName indexOption, SqlOperator equal, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> values, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(indexOption, equal, lpar, values, rpar) ? indexOption : null, equal, lpar, values, rpar)
        {
        }

        /// <summary>
        /// Unchecked counterpart of the located constructor, passing isError false so the node
        /// counts as a well-formed parse result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlIndexOptionValueList(ref LocationInfo locationInfo, SqlName indexOption, SqlOperator equal, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> values, SqlPunctuator rpar)
            : base(ref locationInfo, isError: false)
        {
            IndexOption = indexOption;
            Equal = equal;
            Lpar = lpar;
            Values = values;
            Rpar = rpar;
        }

        /// <summary>
        /// Leaves every member null; whether the node is an error is set by the caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlIndexOptionValueList(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text, with all members left null. NodeFactory uses it for text
        /// that could not be parsed into this shape.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlIndexOptionValueList(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Location-only error node: isError is fixed to true and no members are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlIndexOptionValueList(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlIndexOptionValueList(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Maps slot indexes 0 to 4 to the children in source order, matching SlotCount and the
        /// serializer order. Values fills the slot through the sequence's own Fill rather than
        /// slot.Fill. Any index outside 0 to 4 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(IndexOption);
                case 1:
                    return slot.Fill(Equal);
                case 2:
                    return slot.Fill(Lpar);
                case 3:
                    return Values.Fill(ref slot);
                case 4:
                    return slot.Fill(Rpar);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Lazily creates the shared NodeFactory. Builders and error nodes for this type come from
        /// this factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlIndexOptionValueList, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        /// <summary>
        /// A null argument means "keep the current value", so Copy cannot clear a member. Equal,
        /// Lpar and Rpar are always reused from this node. TrackCopy then records the new node
        /// against the optional tracker source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlIndexOptionValueList Copy(SqlName indexOption = null, Sequence<SqlExpr, SqlComma> values = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TSqlIndexOptionValueList tSqlIndexOptionValueList = TSqlEmit.Instance.CreateIndexOptionValueList(indexOption ?? IndexOption, Equal, Lpar, values ?? Values, Rpar);
            TrackCopy(tSqlIndexOptionValueList, trackerTokenSource);
            return tSqlIndexOptionValueList;
        }

        /// <summary>
        /// Passes each of the five children through the replacer context in slot order, then
        /// rebuilds the node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateIndexOptionValueList(ctx.Apply(IndexOption), ctx.Apply(Equal), ctx.Apply(Lpar), ctx.Apply(Values), ctx.Apply(Rpar));
        }

        /// <summary>
        /// Supplies both error-node forms, located and raw text, plus builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlIndexOptionValueList, Builder>
        {
            protected override TSqlIndexOptionValueList CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlIndexOptionValueList(ref location);
            }

            protected override TSqlIndexOptionValueList CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlIndexOptionValueList(text);
            }

            public override Builder CreateBuilder(TSqlIndexOptionValueList node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as ISerializerDelegate so MEF discovery can find it. Key returns the same value
        /// as uniqueKey, which links stored data to this node type, so it must not change.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlIndexOptionValueList>
        {
            private const long uniqueKey = 639283858058706583L;

            public override long Key => 639283858058706583L;

            /// <summary>
            /// Write order must match the read order in CreateObject: name, operator, open paren,
            /// value sequence, close paren.
            /// </summary>
            protected override void WriteChildren(TSqlIndexOptionValueList node, SerializerContext ctx)
            {
                ctx.Write(node.IndexOption);
                ctx.Write(node.Equal);
                ctx.Write(node.Lpar);
                node.Values.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override TSqlIndexOptionValueList CreateObject(SerializerContext ctx)
            {
                // Reads children in the same order they were written. It calls the unchecked
                // constructor, so nulls in the stream are not rejected here.
                return new TSqlIndexOptionValueList((SqlName)ctx.Read(), (SqlOperator)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<SqlExpr, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Mutable form of the node. Only the option name and the value list can be edited; the
        /// punctuation tokens come from the origin on Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlIndexOptionValueList>
        {
            /// <summary>
            /// The Member wrapper can hold either a node value or a child builder, which
            /// GetIndexOptionBuilder and SetIndexOptionBuilder use.
            /// </summary>
            private Member<SqlName> indexOption;

            private Sequence<SqlExpr, SqlComma> values;

            /// <summary>
            /// Created on demand by ValuesBuilder. When present, BuildImpl uses it in place of the
            /// plain values sequence.
            /// </summary>
            private SequenceBuilder<SqlExpr, SqlComma> valuesBuilder;

            public override int TypeId => TSqlConstants.IndexOptionValueList;

            public SqlName IndexOption
            {
                get
                {
                    return indexOption.Value;
                }
                set
                {
                    // Rejects null, so the option name cannot be cleared through this setter.
                    // SetValue also receives the builder so it can track the change.
                    indexOption.SetValue(value ?? throw new ArgumentNullException("value", "IndexOption value can't be null."), this);
                }
            }

            /// <summary>
            /// With an origin, the builder starts from that node's name and values. Without one,
            /// both start unset and must be supplied before BuildImpl.
            /// </summary>
            public Builder(TSqlIndexOptionValueList origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    indexOption.Value = origin.IndexOption;
                    values = origin.Values;
                }
            }

            /// <summary>
            /// Returns a child builder obtained through the given factory and bound to the
            /// indexOption member. Later edits to that child builder then feed into this builder's
            /// result.
            /// </summary>
            public TBuilder GetIndexOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref indexOption);
            }

            public void SetIndexOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                indexOption.SetBuilder(builder, this);
            }

            /// <summary>
            /// The ref-returning lambda lets the proxy read and write the indexOption field
            /// directly on this builder.
            /// </summary>
            public MemberProxy<SqlName> GetIndexOptionSlot()
            {
                return CreateMemberProxy(this, (Builder p) => ref p.indexOption);
            }

            /// <summary>
            /// The first access wraps the current values in a sequence builder and caches it until
            /// Values is set again.
            /// </summary>
            public SequenceBuilder<SqlExpr, SqlComma> ValuesBuilder => valuesBuilder ?? (valuesBuilder = CreateSequenceBuilder(values));

            public Sequence<SqlExpr, SqlComma> Values
            {
                get
                {
                    return values;
                }
                // Marks the builder modified and drops any cached sequence builder. Without the
                // reset, BuildImpl would prefer the stale builder's output over the newly set
                // sequence.
                set
                {
                    values = value;
                    SetModified();
                    valuesBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, the result is a Copy of that node, which keeps its punctuation
            /// tokens and copy tracking. Otherwise a new node is emitted from the name, the values
            /// and any collected comments. Edits made through ValuesBuilder take precedence over
            /// the Values property.
            /// </summary>
            protected override TSqlIndexOptionValueList BuildImpl()
            {
                if (base.Origin != null)
                {
                    return base.Origin.Copy(indexOption.GetValue(), valuesBuilder?.Build() ?? values, base.CopyTrackerToken);
                }
                try
                {
                    return TSqlEmit.Instance.IndexOptionValueList(indexOption.GetValue(), valuesBuilder?.Build() ?? values, base.Comments);
                }
                catch (ArgumentNullException exception)
                {
                    // Rethrows an ArgumentNullException from the emit path, such as one for an
                    // unset member, as the exception GetMissingMemberException produces.
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
    /// <summary>
    /// Index option node that wraps exactly one XML compression clause.
    /// </summary>
    public class TSqlIndexOptionXMLCompression : TSqlIndexOption
    {
        public readonly TSqlXMLCompression XMLCompression;

        public new const string NodeName = "IndexOptionXMLCompression";

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.IndexOptionXMLCompression;

        /// <summary>
        /// Validates before delegating to the unchecked constructor; the ternary always passes
        /// xMLCompression through, since validation returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlIndexOptionXMLCompression(TSqlXMLCompression xMLCompression)
            : this(MemberValidation(xMLCompression) ? xMLCompression : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlXMLCompression xMLCompression)
        {
            string name = ((xMLCompression == null) ? "XMLCompression" : null);
            if (name != null)
            {
                throw new ArgumentNullException(name, "TSqlIndexOptionXMLCompression must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter is never read; it only separates this unchecked overload, which the
        /// serializer calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlIndexOptionXMLCompression(TSqlXMLCompression xMLCompression, int __filler)
            : base(0)
        {
            XMLCompression = xMLCompression;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlIndexOptionXMLCompression(TSqlXMLCompression xMLCompression, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(xMLCompression) ? xMLCompression : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlIndexOptionXMLCompression(ref LocationInfo locationInfo, TSqlXMLCompression xMLCompression)
            : base(ref locationInfo, isError: false)
        {
            XMLCompression = xMLCompression;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlIndexOptionXMLCompression(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlIndexOptionXMLCompression(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlIndexOptionXMLCompression(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlIndexOptionXMLCompression(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Has exactly one slot, index 0. Any other index throws, consistent with SlotCount being
        /// 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(XMLCompression);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlIndexOptionXMLCompression, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// Copies the wrapped clause with the given onOff and onPartitions, passing the same
        /// tracker source. It then wraps the copy in a new node and records that node against the
        /// tracker source as well.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlIndexOptionXMLCompression Copy(OnOffKeyword? onOff = null, Option<TSqlOnPartitions>? onPartitions = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TSqlIndexOptionXMLCompression tSqlIndexOptionXMLCompression = TSqlEmit.Instance.CreateIndexOptionXMLCompression(XMLCompression.Copy(onOff, onPartitions, trackerTokenSource));
            TrackCopy(tSqlIndexOptionXMLCompression, trackerTokenSource);
            return tSqlIndexOptionXMLCompression;
        }

        /// <summary>
        /// Applies the replacer context to the single child and rebuilds the wrapper around the
        /// result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateIndexOptionXMLCompression(ctx.Apply(XMLCompression));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlIndexOptionXMLCompression, Builder>
        {
            protected override TSqlIndexOptionXMLCompression CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlIndexOptionXMLCompression(ref location);
            }

            protected override TSqlIndexOptionXMLCompression CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlIndexOptionXMLCompression(text);
            }

            public override Builder CreateBuilder(TSqlIndexOptionXMLCompression node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlIndexOptionXMLCompression>
        {
            /// <summary>
            /// Key returns the same value as this constant, which ties stored data to this node
            /// type.
            /// </summary>
            private const long uniqueKey = 639276723842179695L;

            public override long Key => 639276723842179695L;

            protected override void WriteChildren(TSqlIndexOptionXMLCompression node, SerializerContext ctx)
            {
                ctx.Write(node.XMLCompression);
            }

            protected override TSqlIndexOptionXMLCompression CreateObject(SerializerContext ctx)
            {
                // Reads the one child and builds through the unchecked constructor, mirroring
                // WriteChildren.
                return new TSqlIndexOptionXMLCompression((TSqlXMLCompression)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Unlike the value-list builder, BuildImpl here always emits a new node and does not copy
        /// from the origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlIndexOptionXMLCompression>
        {
            private Member<TSqlXMLCompression> xMLCompression;

            public override int TypeId => TSqlConstants.IndexOptionXMLCompression;

            public TSqlXMLCompression XMLCompression
            {
                get
                {
                    return xMLCompression.Value;
                }
                set
                {
                    // A null value throws at once, so the member can be left unset only by never
                    // assigning it.
                    xMLCompression.SetValue(value ?? throw new ArgumentNullException("value", "XMLCompression value can't be null."), this);
                }
            }

            /// <summary>
            /// With an origin, the builder starts from that node's XML compression clause.
            /// </summary>
            public Builder(TSqlIndexOptionXMLCompression origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    xMLCompression.Value = origin.XMLCompression;
                }
            }

            /// <summary>
            /// Binds a child builder from the given factory to the xMLCompression member, so that
            /// changes made through the child are included when this builder builds.
            /// </summary>
            public TBuilder GetXMLCompressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlXMLCompression where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref xMLCompression);
            }

            public void SetXMLCompressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlXMLCompression
            {
                xMLCompression.SetBuilder(builder, this);
            }

            public MemberProxy<TSqlXMLCompression> GetXMLCompressionSlot()
            {
                return CreateMemberProxy(this, (Builder p) => ref p.xMLCompression);
            }

            /// <summary>
            /// An unset member, or any other ArgumentNullException raised during emit, is rethrown
            /// as the exception GetMissingMemberException produces.
            /// </summary>
            protected override TSqlIndexOptionXMLCompression BuildImpl()
            {
                try
                {
                    return TSqlEmit.Instance.IndexOptionXMLCompression(xMLCompression.GetValue());
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
