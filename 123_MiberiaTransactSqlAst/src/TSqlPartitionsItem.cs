/*
 * Represents a T-SQL partitions item as an immutable syntax-tree node: a required partition
 * expression, an optional keyword and an optional second expression. Public constructors check
 * that the required expression is present, while the protected overloads store the values as
 * given; the error-node constructors take only a location or raw text. Nodes are changed by making
 * new ones: Copy and Replace pass values to TSqlEmit.Instance, and the nested Builder collects
 * values and then calls either Copy or TSqlEmit. The nested Serializer writes the three children
 * in a fixed order and reads them back in that same order.
 */
namespace Miberia.Transact.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Collections.Immutable;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;

    public class TSqlPartitionsItem : TSqlCompound
    {
        /// <summary>
        /// Required child, fixed at construction; the public constructors reject null, and GetSlot
        /// exposes it as slot 0.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlExpr PartitionExpr;
        /// <summary>
        /// Optional keyword; Copy fills it only with Keyword.To or leaves it empty.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> To;
        /// <summary>
        /// Optional second expression, exposed as slot 2.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlExpr> PartitionExpr2;

        public const string NodeName = "PartitionsItem";

        private const long uniqueKey = 639276723842191422L;

        /// <summary>
        /// Validates before chaining: MemberValidation either throws or returns true, so the ":
        /// null" branch is never taken and PartitionExpr can never be stored as null on this path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlPartitionsItem(Miberia.AnsiSql.AST.SqlExpr partitionExpr, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> to, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlExpr> partitionExpr2)
            : this(MemberValidation(partitionExpr) ? partitionExpr : null, to, partitionExpr2, 0)
        {
        }

        /// <summary>
        /// Built as a bool so it can run inside a constructor initializer, where statements are not
        /// allowed; the parameter name is passed on so the exception names the missing member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlExpr partitionExpr)
        {
            string message = (null == partitionExpr) ? "PartitionExpr" : null;
            if (null != message)
            {
                throw new System.ArgumentNullException(message, "TSqlPartitionsItem must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The unused int parameter only gives this overload a different signature from the
        /// internal three-argument constructor, so it stores values without validation; the
        /// Serializer relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlPartitionsItem(Miberia.AnsiSql.AST.SqlExpr partitionExpr, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> to, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlExpr> partitionExpr2, int __filler)
            : base(0)
        {
            this.PartitionExpr = partitionExpr;
            this.To = to;
            this.PartitionExpr2 = partitionExpr2;
        }

        /// <summary>
        /// Same validation as the first constructor, but the location is passed by ref to the base,
        /// which is told the node is not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlPartitionsItem(Miberia.AnsiSql.AST.SqlExpr partitionExpr, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> to, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlExpr> partitionExpr2, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(partitionExpr) ? partitionExpr : null, to, partitionExpr2)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlPartitionsItem(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlExpr partitionExpr, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> to, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlExpr> partitionExpr2)
            : base(ref locationInfo, false)
        {
            this.PartitionExpr = partitionExpr;
            this.To = to;
            this.PartitionExpr2 = partitionExpr2;
        }

        /// <summary>
        /// Error and placeholder constructors leave all three fields at their defaults, so code
        /// that reads PartitionExpr on such a node may see null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlPartitionsItem(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlPartitionsItem(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passes true to the base, so a node built only from a location is flagged as an error;
        /// NodeFactory uses this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlPartitionsItem(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlPartitionsItem(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TSqlConstants.PartitionsItem; }
        }

        /// <summary>
        /// Maps indexes 0 to 2 to the children in declaration order, matching SlotCount; optional
        /// members fill the slot through their own Fill, and any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Zenletia.Common.AST.ICompound)this.PartitionExpr);
                case 1:
                    return this.To.Fill(ref slot);
                case 2:
                    return this.PartitionExpr2.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        /// <summary>
        /// Created on first access through Factory and then cached in this static field.
        /// </summary>
        private static NodeFactory factory = null;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlPartitionsItem, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlPartitionsItem, Builder>
        {
            protected override TSqlPartitionsItem CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TSqlPartitionsItem(ref location);
            }

            protected override TSqlPartitionsItem CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new TSqlPartitionsItem(text);
            }

            public override Builder CreateBuilder(TSqlPartitionsItem node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Any argument left at its default keeps this node's value. "to" is a three-way switch:
        /// true sets Keyword.To, false empties it, null keeps the current value. For example,
        /// Copy(to: false) on a node that has the keyword returns a node with the same expressions
        /// and no keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlPartitionsItem Copy(
Miberia.AnsiSql.AST.SqlExpr partitionExpr = null, bool? to = default, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlExpr>? partitionExpr2 = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TSqlPartitionsItem node = TSqlEmit.Instance.CreatePartitionsItem(
                (partitionExpr ?? this.PartitionExpr),
                (to != null) ? (to.Value ? (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)((Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.To):(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)(Zenletia.Common.AST.Option.Empty)):(this.To),
                (partitionExpr2 != null) ? partitionExpr2.Value : this.PartitionExpr2);
            // Links the new node to this one through the optional token source before returning
            // it.
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Runs the replacer context over each child in slot order and builds a fresh node from
            // the results.
            return TSqlEmit.Instance.CreatePartitionsItem(ctx.Apply(this.PartitionExpr), ctx.Apply(this.To), ctx.Apply(this.PartitionExpr2));
        }

        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TSqlPartitionsItem>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes the children in the same order that CreateObject reads them; changing either
            /// method alone would misalign the stream.
            /// </summary>
            protected override void WriteChildren(TSqlPartitionsItem node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.PartitionExpr);
                node.To.Serialize(ctx);
                node.PartitionExpr2.Serialize(ctx);
            }

            protected override TSqlPartitionsItem CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the unvalidated filler constructor, so a stream holding a null first child
                // produces a node without throwing.
                return new TSqlPartitionsItem((SqlExpr)ctx.Read(), Zenletia.Common.AST.Option<SqlKeyword>.Read(ctx), Zenletia.Common.AST.Option<SqlExpr>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<TSqlPartitionsItem>
        {
            /// <summary>
            /// Loads an existing node's values for editing. The keyword is kept only as a flag, and
            /// when the origin has no keyword "to" stays null, which Copy reads as "keep the
            /// origin's value".
            /// </summary>
            public Builder(TSqlPartitionsItem origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.partitionExpr.Value = origin.PartitionExpr;
                    if (origin.To.HasValue)
                    {
                        this.to = origin.To.HasValue;
                    }
                    if (origin.PartitionExpr2.HasValue)
                    {
                        this.partitionExpr2.Value = origin.PartitionExpr2.Value;
                    }
                }
            }

            public override int TypeId
            {
                get { return TSqlConstants.PartitionsItem; }
            }

            private Member<Miberia.AnsiSql.AST.SqlExpr> partitionExpr;
            public new Miberia.AnsiSql.AST.SqlExpr PartitionExpr
            {
                get { return this.partitionExpr.Value; }
                set
                {
                    // Rejects null at once, unlike PartitionExpr2, because this member is
                    // required.
                    this.partitionExpr.SetValue(value ?? throw new System.ArgumentNullException("value", "PartitionExpr value can't be null."), this);
                }
            }
            /// <summary>
            /// Gets a nested builder for the required expression through the base builder
            /// interface, working on the partitionExpr field by ref.
            /// </summary>
            public TBuilder GetPartitionExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref this.partitionExpr);
            }
            public void SetPartitionExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlExpr
            {
                this.partitionExpr.SetBuilder((IAstBuilder<Miberia.AnsiSql.AST.SqlExpr>)builder, this);
            }
            public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetPartitionExprSlot()
            {
                // The static lambda returns a ref to the field, so the proxy reads and writes the
                // builder's own storage.
                return CreateMemberProxy(this, static builder => ref builder.partitionExpr);
            }
            /// <summary>
            /// Null means unset; true and false are turned into a keyword or no keyword when the
            /// node is built.
            /// </summary>
            private bool? to;
            public new bool? To
            {
                get { return this.to; }
                set
                {
                    this.to = value;
                    this.SetModified();
                }
            }
            private Member<Miberia.AnsiSql.AST.SqlExpr> partitionExpr2;
            public new Miberia.AnsiSql.AST.SqlExpr PartitionExpr2
            {
                get { return this.partitionExpr2.Value; }
                set
                {
                    // Null is accepted because the member is optional.
                    this.partitionExpr2.SetValue(value, this);
                }
            }
            public TBuilder GetPartitionExpr2Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref this.partitionExpr2);
            }
            public void SetPartitionExpr2Builder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlExpr
            {
                this.partitionExpr2.SetBuilder((IAstBuilder<Miberia.AnsiSql.AST.SqlExpr>)builder, this);
            }
            public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetPartitionExpr2Slot()
            {
                return CreateMemberProxy(this, static builder => ref builder.partitionExpr2);
            }

            /// <summary>
            /// A nested builder, if one is set, takes priority over a stored value for the second
            /// expression. With an origin, the values go through Copy so that unchanged parts fall
            /// back to the origin and the copy is tracked; without one, a new node is made together
            /// with any collected comments.
            /// </summary>
            protected override TSqlPartitionsItem BuildImpl()
            {
                if (null != this.Origin)
                {
                    return this.Origin.Copy(
this.partitionExpr.GetValue(), this.to, Zenletia.Common.AST.Option.New(this.partitionExpr2.Builder?.Build() ?? this.partitionExpr2.Value),
                        CopyTrackerToken);
                }

                try
                {
                    return TSqlEmit.Instance.PartitionsItem(
                        this.partitionExpr.GetValue(), this.to, this.partitionExpr2.Builder?.Build() ?? this.partitionExpr2.Value,
                        this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // Turns the null-argument failure into this builder's missing-member
                    // exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
