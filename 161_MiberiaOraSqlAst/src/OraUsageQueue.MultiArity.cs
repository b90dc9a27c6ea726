/*
 * Supplies the factory, serializer and builder for the OraUsageQueue node, which holds a required
 * Usage keyword, an optional Queue keyword and an optional UsageName. NodeFactory makes error
 * nodes and builders, and the Serializer writes and reads the three children in one fixed order. A
 * builder made from an existing node turns that node's Queue into a nullable flag, copies its
 * UsageName, and builds through the node's Copy. A builder with no origin builds through
 * OraEmit.Instance.UsageQueue instead.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    public partial class OraUsageQueue : OraCompound
    {
        #region NodeExtension
        /// <summary>
        /// Error nodes come from the location-only and text-only constructors, which set no
        /// children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraUsageQueue, Builder>
        {
            protected override OraUsageQueue CreateErrorNode(ref LocationInfo location)
            {
                return new OraUsageQueue(ref location);
            }

            protected override OraUsageQueue CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraUsageQueue(text);
            }

            public override Builder CreateBuilder(OraUsageQueue node)
            {
                return new Builder(node);
            }
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<OraUsageQueue>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// Children are written as Usage, then Queue, then UsageName, and CreateObject reads
            /// them back in that order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(OraUsageQueue node, SerializerContext ctx)
            {
                ctx.Write(node.Usage);
                node.Queue.Serialize(ctx);
                node.UsageName.Serialize(ctx);
            }

            /// <summary>
            /// Uses the constructor with the trailing int, which assigns the fields without running
            /// MemberValidation.
            /// </summary>
            protected override OraUsageQueue CreateObject(SerializerContext ctx)
            {
                return new OraUsageQueue(
                    (SqlKeyword)ctx.Read(),
                    Option<SqlKeyword>.Read(ctx),
                    Option<SqlName>.Read(ctx),
                    0
                    );
            }
        }

        /// <summary>
        /// Generic builder for this node.
        /// <seealso cref="CompoundBuilder{T}"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraUsageQueue>
        {
            #region Builder Members
            /// <summary>
            /// Copy reads this flag as follows: null keeps the origin's Queue, true adds the Queue
            /// keyword, and false removes it.
            /// </summary>
            private Nullable<bool> queue;
            private Member<SqlName> usageName;

            public Builder(OraUsageQueue origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Queue.HasValue)
                    {
                        // This branch runs only when the keyword is present, so only true is
                        // stored here; an absent keyword leaves the flag null.
                        this.queue = origin.Queue.HasValue;
                    }
                    if (origin.UsageName.HasValue)
                    {
                        this.usageName.Value = origin.UsageName.Value;
                    }
                }
            }

            public override int TypeId
            {
                get { return OraConstants.UsageQueue; }
            }

            public Nullable<bool> Queue
            {
                get
                {
                    return this.queue;
                }

                set
                {
                    this.queue = value;
                    SetModified();
                }
            }

            public SqlName UsageName
            {
                get
                {
                    return this.usageName.Value;
                }

                set
                {
                    this.usageName.SetValue(value, this);
                }
            }

            public TBuilder GetUsageNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.usageName);
            }

            public void SetUsageNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.usageName.SetBuilder<TNode>(builder, this);
            }

            public MemberProxy<SqlName> GetUsageNameSlot()
            {
                // The ref-returning lambda lets the proxy read and write the usageName field in
                // place.
                return CreateMemberProxy<Builder, SqlName>(this, member => ref member.usageName);
            }

            protected override OraUsageQueue BuildImpl()
            {
                if (Origin != null)
                {
                    // UsageName is always passed as a filled Nullable, so Copy takes the builder's
                    // usageName, built from its nested builder when one is set, instead of the
                    // origin's. Usage is always kept from the origin.
                    return Origin.Copy(
                                       queue,
                                       Option.New<SqlName>(((IBuilder<SqlName>)usageName.Builder)?.Build() ?? usageName.Value),
                                        CopyTrackerToken
                                       );
                }
                try
                {
                    return OraEmit.Instance.UsageQueue(
                                                        queue,
                                                        ((IBuilder<SqlName>)usageName.Builder)?.Build() ?? usageName.Value,
                                                        Comments);
                }
                catch (ArgumentNullException exc)
                {
                    // A missing member reported by OraEmit as ArgumentNullException is rethrown in
                    // the builder's missing-member form.
                    throw GetMissingMemberException(exc);
                }
            }
            #endregion
        }
        #endregion
    }
}
