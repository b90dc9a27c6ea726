/*
 * Defines a label written as a name between two punctuators, DoubleLT before and DoubleGT after,
 * derived from SqlBaseLabel, which stores the name. Internal constructors check DoubleLT,
 * LabelName and DoubleGT in that order and throw ArgumentNullException for the first null. They
 * then chain to protected constructors that pass the name to the base class and store the two
 * punctuators here. Slots, serialization, Copy and Replace all use the same three-part order. The
 * nested Builder tracks only the name: with an origin it copies that node and keeps both
 * punctuators, and without one it passes the name and Comments to SqlEmit.
 */
namespace Miberia.AnsiSql.AST
{
    using Zenletia.Common.AST;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    public class SqlLabelTagged : SqlBaseLabel
    {
        /// <summary>
        /// The attribute arguments name the same order that GetSlot and the serializer use:
        /// DoubleLT, then the inherited LabelName, then DoubleGT.
        /// </summary>
        [Compound.First]
        public readonly SqlPunctuator DoubleLT;

        [Compound.After("LabelName")]
        public readonly SqlPunctuator DoubleGT;
        /// <summary>
        /// Both punctuator fields are set together by the non-error constructors and left null by
        /// the error ones.
        /// </summary>
        public const string NodeName = "LabelTagged";
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723485992087L;
        
        /// <summary>
        /// Validation of all three members runs within the this(...) argument; the ternary only
        /// decides which value goes in the first position. The trailing 0 picks the unchecked
        /// storing overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal SqlLabelTagged(SqlPunctuator doubleLT, SqlName labelName, SqlPunctuator doubleGT) : 
                this((MemberValidation(doubleLT, labelName, doubleGT)
                            ? doubleLT
                            : null), labelName, doubleGT, 
                    0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private static bool MemberValidation(SqlPunctuator doubleLT, SqlName labelName, SqlPunctuator doubleGT)
        {
            // The first null in the order DoubleLT, LabelName, DoubleGT decides the name. For
            // example, with the name and DoubleGT both null the result is "LabelName", and
            // "DoubleGT" appears only when the other two are present.
            string memberName = ((object.ReferenceEquals(((object)doubleLT), null) == true) ? "DoubleLT" : 
                    ((object.ReferenceEquals(((object)labelName)
                            , null) == true)
                            ? "LabelName"
                            : (object.ReferenceEquals(((object)doubleGT)
                            , null) == true)
                            ? "DoubleGT"
                            : null));
            if ((memberName != null))
            {
                throw new System.ArgumentNullException(memberName, "SqlLabelTagged must not contain null members.");
            }
            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SqlLabelTagged(SqlPunctuator doubleLT, SqlName labelName, SqlPunctuator doubleGT, int __filler) : 
                base(labelName, 0)
        {
            this.DoubleLT = doubleLT;
            this.DoubleGT = doubleGT;
        }

        /// <summary>
        /// Same checks as the constructor without location. It reaches the overload with
        /// locationInfo first, whose parameter order sets it apart from this one.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal SqlLabelTagged(SqlPunctuator doubleLT, SqlName labelName, SqlPunctuator doubleGT, ref LocationInfo locationInfo) : 
                this(ref locationInfo, 
                    (MemberValidation(doubleLT, labelName, doubleGT)
                        ? doubleLT
                        : null), labelName, 
                    doubleGT)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SqlLabelTagged(ref LocationInfo locationInfo, SqlPunctuator doubleLT, SqlName labelName, SqlPunctuator doubleGT) : 
                base(ref locationInfo, labelName)
        {
            this.DoubleLT = doubleLT;
            this.DoubleGT = doubleGT;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SqlLabelTagged(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal SqlLabelTagged(Sequence<PlainAtom> text) : 
                base(text)
        {
        }

        /// <summary>
        /// Error node at a location: true is the error flag, and all three children remain null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal SqlLabelTagged(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SqlLabelTagged(PlainAtom node) : 
                base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int AstType
        {
            get
            {
                // Builder.TypeId returns the same constant.
                return SqlConstants.LabelTagged;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes follow source order, 0 opener, 1 name, 2 closer. SlotCount 3 must agree
            // with these cases, and any other index throws ArgumentException.
            switch (index)
            {
                case 0:
                    return slot.Fill(DoubleLT);
                case 1:
                    return slot.Fill(LabelName);
                case 2:
                    return slot.Fill(DoubleGT);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public static Factory<SqlLabelTagged, Builder> Factory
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
        public SqlLabelTagged Copy(SqlName labelName = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Both punctuators are always taken from this node; only the name can be replaced, and
            // a null argument keeps the current one.
            var node = SqlEmit.Instance.CreateLabelTagged(
                this.DoubleLT, labelName ?? this.LabelName, this.DoubleGT);
            // Registers the copy with the tracker token source.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // All three children go through ctx.Apply in slot order before a new node is built.
            return SqlEmit.Instance.CreateLabelTagged(
                ctx.Apply(this.DoubleLT), ctx.Apply(this.LabelName), ctx.Apply(this.DoubleGT));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private class NodeFactory : Factory<SqlLabelTagged, Builder>
        {
            /// <summary>
            /// Nodes from both overrides have all three children null.
            /// </summary>
            protected override SqlLabelTagged CreateErrorNode(ref LocationInfo location)  // Protected
            {
                return new SqlLabelTagged(ref location);
            }

            protected override SqlLabelTagged CreateErrorNode(Sequence<PlainAtom> text )  // Protected
            {
                return new SqlLabelTagged(text);
            }

            public override Builder CreateBuilder(SqlLabelTagged node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlLabelTagged>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(SqlLabelTagged node, SerializerContext ctx)
            {
                // Writes opener, name and closer; CreateObject casts the three reads in exactly
                // that order.
                ctx.Write(node.DoubleLT);
                ctx.Write(node.LabelName);
                ctx.Write(node.DoubleGT);
            }

            protected override SqlLabelTagged CreateObject(SerializerContext ctx)
            {
                // A different read order would put values in the wrong fields or fail the casts.
                // The __filler overload skips the null check.
                return new SqlLabelTagged((SqlPunctuator)ctx.Read(), (SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlLabelTagged>
        {
            /// <summary>
            /// The only member tracked; the builder has no fields for DoubleLT or DoubleGT.
            /// </summary>
            BaseBuilder.Member<SqlName> labelName;

            public Builder(SqlLabelTagged origin = default) : 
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
                    return SqlConstants.LabelTagged;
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
                // The ref lambda gives the proxy direct access to this builder's field.
                return CreateMemberProxy<Builder, SqlName>(this, (Builder builder) => ref builder.labelName);
            }

            protected override SqlLabelTagged BuildImpl()
            {
                // With an origin, Copy keeps its DoubleLT and DoubleGT and replaces only the name,
                // passing along the builder's copy tracker token.
                if (object.ReferenceEquals(Origin, null) == false)
                {
                    return Origin.Copy(
                        this.labelName.GetValue(), this.CopyTrackerToken);
                }

                try
                {
                    // Without an origin, only the name and Comments reach SqlEmit; an
                    // ArgumentNullException is converted into the builder's missing-member
                    // exception.
                    return SqlEmit.Instance.
                            LabelTagged(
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
