/*
 * Defines a label made of a name followed by a colon punctuator, derived from SqlBaseLabel, which
 * stores the name. Internal constructors check the name first and then the colon, throwing
 * ArgumentNullException for the first one that is null. They then chain to protected constructors
 * that pass the name to the base class and store Colon here. The node exposes two slots in source
 * order, name then colon. Copy and Replace build new nodes through SqlEmit.Instance, and the
 * serializer keeps that same order. The nested Builder tracks only the label name: with an origin
 * it copies that node and keeps the origin's colon, and without one it passes the name and the
 * builder's Comments to SqlEmit.
 */
namespace Miberia.AnsiSql.AST
{
    using Zenletia.Common.AST;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    public class SqlLabelNameColon : SqlBaseLabel
    {
        /// <summary>
        /// Set by the non-error constructors and left null by the error ones.
        /// </summary>
        public readonly SqlPunctuator Colon;
        public const string NodeName = "LabelNameColon";
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723485990804L;
        
        /// <summary>
        /// Validation runs within the this(...) argument, so either null member throws before
        /// anything is stored. The 0 selects the unchecked storing overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal SqlLabelNameColon(SqlName labelName, SqlPunctuator colon) : 
                this((MemberValidation(labelName, colon)
                            ? labelName
                            : null), colon, 
                    0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private static bool MemberValidation(SqlName labelName, SqlPunctuator colon)
        {
            // The nested conditional reports the first null member in declaration order. For
            // example, when both are null the result is "LabelName", and "Colon" only appears when
            // the name is present.
            string memberName = ((object.ReferenceEquals(((object)labelName), null) == true) ? "LabelName" : 
                    ((object.ReferenceEquals(((object)colon)
                            , null) == true)
                            ? "Colon"
                            : null));
            if ((memberName != null))
            {
                throw new System.ArgumentNullException(memberName, "SqlLabelNameColon must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Chains to the base class's unchecked __filler constructor, so the name is not validated
        /// a second time. The serializer relies on this overload to store values as read.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SqlLabelNameColon(SqlName labelName, SqlPunctuator colon, int __filler) : 
                base(labelName, 0)
        {
            this.Colon = colon;
        }

        /// <summary>
        /// Same checks as the constructor without location. It reaches the overload that takes
        /// locationInfo first, whose parameter order sets it apart from this one.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal SqlLabelNameColon(SqlName labelName, SqlPunctuator colon, ref LocationInfo locationInfo) : 
                this(ref locationInfo, 
                    (MemberValidation(labelName, colon)
                        ? labelName
                        : null), 
                    colon)
        {
        }

        /// <summary>
        /// Passes the name to the base class's location constructor, which stores LabelName, and
        /// then sets Colon here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SqlLabelNameColon(ref LocationInfo locationInfo, SqlName labelName, SqlPunctuator colon) : 
                base(ref locationInfo, labelName)
        {
            this.Colon = colon;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SqlLabelNameColon(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal SqlLabelNameColon(Sequence<PlainAtom> text) : 
                base(text)
        {
        }

        /// <summary>
        /// Error node at a location: true is passed as the error flag, and both LabelName and Colon
        /// stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal SqlLabelNameColon(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SqlLabelNameColon(PlainAtom node) : 
                base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int AstType
        {
            get
            {
                // Builder.TypeId returns the same constant.
                return SqlConstants.LabelNameColon;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the inherited name and slot 1 the colon, which matches source order.
            // SlotCount 2 must agree with these cases.
            switch (index)
            {
                case 0:
                    return slot.Fill(LabelName);
                case 1:
                    return slot.Fill(Colon);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public static Factory<SqlLabelNameColon, Builder> Factory
        {
            get
            {
                // Created on first use and reused afterwards.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override SqlBaseLabel CopyBaseLabel(SqlName labelName, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(labelName, trackerTokenSource);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public SqlLabelNameColon Copy(SqlName labelName = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The colon is always taken from this node, and a null labelName keeps the current
            // name.
            var node = SqlEmit.Instance.CreateLabelNameColon(
                labelName ?? this.LabelName, 
                this.Colon);
            // Registers the copy with the tracker token source.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Both children pass through ctx.Apply, and a new node is built from the results.
            return SqlEmit.Instance.CreateLabelNameColon(
                ctx.Apply(this.LabelName), 
                ctx.Apply(this.Colon));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private class NodeFactory : Factory<SqlLabelNameColon, Builder>
        {
            /// <summary>
            /// Nodes from both overrides have null LabelName and Colon.
            /// </summary>
            protected override SqlLabelNameColon CreateErrorNode(ref LocationInfo location)  // Protected
            {
                return new SqlLabelNameColon(ref location);
            }

            protected override SqlLabelNameColon CreateErrorNode(Sequence<PlainAtom> text )  // Protected
            {
                return new SqlLabelNameColon(text);
            }

            public override Builder CreateBuilder(SqlLabelNameColon node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlLabelNameColon>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(SqlLabelNameColon node, SerializerContext ctx)
            {
                // Writes the name and then the colon; CreateObject reads them back in that order.
                ctx.Write(node.LabelName);
                ctx.Write(node.Colon);
            }

            protected override SqlLabelNameColon CreateObject(SerializerContext ctx)
            {
                // The read order must match WriteChildren. The __filler overload stores the values
                // without a null check.
                return new SqlLabelNameColon((SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlLabelNameColon>
        {
            /// <summary>
            /// The only member tracked; the builder has no field for the colon.
            /// </summary>
            BaseBuilder.Member<SqlName> labelName;

            public Builder(SqlLabelNameColon origin = default) : 
                    base(origin)
            {
                // With an origin, the name is seeded from it; otherwise it starts empty.
                if (object.ReferenceEquals(origin, null) == false)
                {
                    labelName.Value = origin.LabelName;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.LabelNameColon;
                }
            }

            public SqlName LabelName
            {
                get
                {
                    return labelName.Value;
                }
                set
                {
                    // A null value throws before SetValue runs.
                    labelName.SetValue(value
                                ?? throw new System.ArgumentNullException("value", "LabelName value can't be null.")
                        , this);
                }
            }

            public TBuilder GetLabelNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : SqlName
                        where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlName, TNode, TBuilder>(factory, ref labelName);
            }

            public void SetLabelNameBuilder<TNode>(IAstBuilder<TNode> builder)
                        where TNode : SqlName
            {
                labelName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetLabelNameSlot()
            {
                // The ref lambda lets the proxy read and write this builder's field directly.
                return CreateMemberProxy<Builder, SqlName>(this, (Builder builder) => ref builder.labelName);
            }

            protected override SqlLabelNameColon BuildImpl()
            {
                // With an origin, Copy carries over its Colon and replaces only the name.
                if (object.ReferenceEquals(Origin, null) == false)
                {
                    return Origin.Copy(
                        this.labelName.GetValue(), this.CopyTrackerToken);
                }

                try
                {
                    // Without an origin, SqlEmit receives the name and the builder's Comments; a
                    // missing name surfaces as the exception from GetMissingMemberException.
                    return SqlEmit.Instance.
                            LabelNameColon(
                                labelName.GetValue(), this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
