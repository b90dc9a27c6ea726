/*
 * Defines a label node whose only child is a SqlName, and serves as the base type for the other
 * label nodes. Internal constructors check for a null name and throw ArgumentNullException naming
 * it, then hand off to protected constructors that store the field. Error nodes come from location
 * or text constructors and carry no label. Copy and Replace never change a node in place; they ask
 * SqlEmit.Instance for a new one. The nested Builder does the same, either copying an origin node
 * or creating a fresh one, and the nested Serializer writes and reads the one child in a fixed
 * order.
 */
namespace Miberia.AnsiSql.AST
{
    using Zenletia.Common.AST;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    public class SqlBaseLabel : SqlCompound
    {
        /// <summary>
        /// Set once by a non-error constructor; the location-only, text and PlainAtom constructors
        /// leave it null.
        /// </summary>
        public readonly SqlName LabelName;
        public const string NodeName = "BaseLabel";
        /// <summary>
        /// Created on the first read of Factory and reused for every later read.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723485989671L;
        
        /// <summary>
        /// MemberValidation runs inside the this(...) argument, so a null label throws before any
        /// base constructor runs. The ": null" branch is never taken, because validation either
        /// returns true or throws. The trailing 0 selects the unchecked storing overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal SqlBaseLabel(SqlName labelName) : 
                this((MemberValidation(labelName)
                            ? labelName
                            : null), 
                    0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private static bool MemberValidation(SqlName labelName)
        {
            // Resolves to the name of the missing member or null; with a single child this is
            // either "LabelName" or null.
            string memberName = ((object.ReferenceEquals(((object)labelName), null) == true) ? "LabelName" : 
                    null);
            if ((memberName != null))
            {
                throw new System.ArgumentNullException(memberName, "SqlBaseLabel must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// __filler only sets this overload apart from the internal one with the same SqlName
        /// parameter. It does no checking, so Serializer.CreateObject and subclass constructors use
        /// it to store values exactly as given.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SqlBaseLabel(SqlName labelName, int __filler) : 
                base(0)
        {
            this.LabelName = labelName;
        }

        /// <summary>
        /// Same checks as the constructor without location. It forwards to the (ref LocationInfo,
        /// SqlName) overload, whose swapped parameter order is what sets the two apart.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal SqlBaseLabel(SqlName labelName, ref LocationInfo locationInfo) : 
                this(ref locationInfo, 
                    (MemberValidation(labelName)
                            ? labelName
                            : null))
        {
        }

        /// <summary>
        /// Passes false for the flag that the location-only error constructor passes as true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SqlBaseLabel(ref LocationInfo locationInfo, SqlName labelName) : 
                base(ref locationInfo, false)
        {
            this.LabelName = labelName;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SqlBaseLabel(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Used by NodeFactory to build an error node from raw text; LabelName remains null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal SqlBaseLabel(Sequence<PlainAtom> text) : 
                base(text)
        {
        }

        /// <summary>
        /// Used by NodeFactory for an error node at a location; true is passed as the error flag
        /// and no label is stored.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal SqlBaseLabel(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SqlBaseLabel(PlainAtom node) : 
                base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int AstType
        {
            get
            {
                // Builder.TypeId returns the same constant, so the two must stay in step.
                return SqlConstants.BaseLabel;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indexes must match SlotCount: 1 allows only index 0, and any other index throws
            // ArgumentException.
            switch (index)
            {
                case 0:
                    return slot.Fill(LabelName);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public static Factory<SqlBaseLabel, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public SqlBaseLabel Copy(SqlName labelName = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Goes through the virtual CopyBaseLabel so that a subclass reached through a
            // SqlBaseLabel reference returns a copy of its own type.
            return CopyBaseLabel(labelName, trackerTokenSource);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected virtual SqlBaseLabel CopyBaseLabel(SqlName labelName, ICopyTrackerTokenSource trackerTokenSource)
        {
            var node = SqlEmit.Instance.CreateBaseLabel(
                labelName ?? this.LabelName);
            // Registers the new node with the tracker token source before it is returned.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each child goes through ctx.Apply and the result becomes a new node; this node is
            // left unchanged.
            return SqlEmit.Instance.CreateBaseLabel(
                ctx.Apply(this.LabelName));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private class NodeFactory : Factory<SqlBaseLabel, Builder>
        {
            /// <summary>
            /// Both overrides return nodes built by the error constructors, so LabelName is null on
            /// them.
            /// </summary>
            protected override SqlBaseLabel CreateErrorNode(ref LocationInfo location)  // Protected
            {
                return new SqlBaseLabel(ref location);
            }

            protected override SqlBaseLabel CreateErrorNode(Sequence<PlainAtom> text)  // Protected
            {
                return new SqlBaseLabel(text);
            }

            public override Builder CreateBuilder(SqlBaseLabel node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlBaseLabel>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(SqlBaseLabel node, SerializerContext ctx)
            {
                ctx.Write(node.LabelName);
            }

            protected override SqlBaseLabel CreateObject(SerializerContext ctx)
            {
                // Uses the __filler overload, so a deserialized node skips the null check.
                return new SqlBaseLabel((SqlName)ctx.Read(), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlBaseLabel>
        {
            /// <summary>
            /// Holds either a plain SqlName value or a nested builder for one.
            /// </summary>
            BaseBuilder.Member<SqlName> labelName;

            public Builder(SqlBaseLabel origin = default) : 
                    base(origin)
            {
                // Without an origin the member starts empty, and BuildImpl reports it as missing
                // if it is never set.
                if (object.ReferenceEquals(origin, null) == false)
                {
                    labelName.Value = origin.LabelName;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.BaseLabel;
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
                    // A null value throws here, before SetValue is called.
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
                // The ref-returning lambda gives the proxy direct access to this builder's field
                // instead of a copy of it.
                return CreateMemberProxy<Builder, SqlName>(this, (Builder builder) => ref builder.labelName);
            }

            protected override SqlBaseLabel BuildImpl()
            {
                // With an origin, the result is a copy of that node that takes the builder's
                // current name and copy tracker token.
                if (object.ReferenceEquals(Origin, null) == false)
                {
                    return Origin.Copy(
                        this.labelName.GetValue(), this.CopyTrackerToken);
                }

                try
                {
                    return SqlEmit.Instance.
                            BaseLabel(
                                labelName.GetValue());
                }
                catch (System.ArgumentNullException e)
                {
                    // An ArgumentNullException from SqlEmit is turned into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
