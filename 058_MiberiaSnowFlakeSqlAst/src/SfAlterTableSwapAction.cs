/*
 * Represents the SWAP WITH action of a Snowflake ALTER TABLE statement as a node with three
 * required children: the SWAP keyword, the WITH keyword and the other table's name. Nodes are
 * created through SfEmit by Copy, Replace and the nested Builder. The validating internal
 * constructors reject any null child before the protected constructors store them. GetSlot and the
 * nested Serializer both use the order Swap, With, OtherTableName. Copy and the Builder can change
 * only OtherTableName, while Replace can also replace the keywords.
 */
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class SfAlterTableSwapAction : SfAlterTableAction
    {
        /// <summary>
        /// All three fields are required, and MemberValidation rejects null for each of them on the
        /// validating paths.
        /// </summary>
        public readonly SfKeyword Swap;
        public readonly Miberia.AnsiSql.AST.SqlKeyword With;
        public readonly Miberia.AnsiSql.AST.SqlName OtherTableName;
        /// <summary>
        /// Only the other table name can be replaced, and passing null keeps the current one.
        /// Calling Copy() with no arguments gives a new node with the same children that is still
        /// tracked as a copy.
        /// </summary>
        public SfAlterTableSwapAction Copy(Miberia.AnsiSql.AST.SqlName otherTableName = null,
                                           ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SfAlterTableSwapAction n = SfEmit.Instance.CreateAlterTableSwapAction(swap: this.Swap,
                                                                                  with: this.With,
                                                                                  otherTableName: otherTableName ?? this.OtherTableName);
            this.TrackCopy(n, trackerTokenSource);
            return n;
        }

        /// <summary>
        /// Runs MemberValidation inside the initializer. It returns true or throws, so swap passes
        /// on unchanged. The 0 selects the storage overload.
        /// </summary>
        internal SfAlterTableSwapAction(SfKeyword swap,
                                        Miberia.AnsiSql.AST.SqlKeyword with,
                                        Miberia.AnsiSql.AST.SqlName otherTableName)
            : this(MemberValidation(swap, with, otherTableName) ? swap : null, with, otherTableName, 0)
        {
        }

        /// <summary>
        /// Reports the first null child in the order Swap, With, OtherTableName. For example, if
        /// with and otherTableName are both null, the exception names With.
        /// </summary>
        static private bool MemberValidation(SfKeyword swap, Miberia.AnsiSql.AST.SqlKeyword with, Miberia.AnsiSql.AST.SqlName otherTableName)
        {
            String memberName = swap == null ? nameof(Swap) :
                                with == null ? nameof(With) :
                                otherTableName == null ? nameof(OtherTableName) :
                                null;
            if (memberName != null) throw new ArgumentNullException(memberName, "SfAlterTableSwapAction must not contain null members.");
            return true;
        }

        /// <summary>
        /// Storage constructor without location or validation, called directly by the Serializer.
        /// The int only separates its signature from the validating one.
        /// </summary>
        protected SfAlterTableSwapAction(SfKeyword swap,
                                         Miberia.AnsiSql.AST.SqlKeyword with,
                                         Miberia.AnsiSql.AST.SqlName otherTableName,
                                         int __filler)
            : base(0)

        {


          this.Swap = swap;

          this.With = with;

          this.OtherTableName = otherTableName;
        }

        internal SfAlterTableSwapAction(SfKeyword swap,
                                        Miberia.AnsiSql.AST.SqlKeyword with,
                                        Miberia.AnsiSql.AST.SqlName otherTableName,
                                        ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(swap, with, otherTableName) ? swap : null, with, otherTableName)
        {
        }

        /// <summary>
        /// Passes false to the base, marking the node as not an error, and then stores all three
        /// children.
        /// </summary>
        protected SfAlterTableSwapAction(ref LocationInfo locationInfo,
                                         SfKeyword swap,
                                         Miberia.AnsiSql.AST.SqlKeyword with,
                                         Miberia.AnsiSql.AST.SqlName otherTableName)
            : base(ref locationInfo, false)
        {


          this.Swap = swap;

          this.With = with;

          this.OtherTableName = otherTableName;
        }

        /// <summary>
        /// None of the error constructors assign children, so Swap, With and OtherTableName stay
        /// null on error nodes.
        /// </summary>
        protected SfAlterTableSwapAction(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {



        }

        protected internal SfAlterTableSwapAction(Sequence<PlainAtom> text)
            : base(text)
        {



        }

        /// <summary>
        /// Forces the error flag to true. NodeFactory uses this overload for location-only error
        /// nodes.
        /// </summary>
        protected internal SfAlterTableSwapAction(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {


        }

        protected SfAlterTableSwapAction(PlainAtom node)
            : base(node)
        {



        }



        protected override int AstType
        {
            get { return SfConstants.AlterTableSwapAction; }
        }
        /// <summary>
        /// Slots follow source order: 0 Swap, 1 With, 2 OtherTableName. Other indexes throw, and
        /// SlotCount must stay at 3 to match.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Swap);
                case 1:
                    return slot.Fill(this.With);
                case 2:
                    return slot.Fill(this.OtherTableName);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        protected override int SlotCount { get { return 3; } }
        public static Factory<SfAlterTableSwapAction, SfAlterTableSwapAction.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        public const string NodeName = "AlterTableSwapAction";
        static NodeFactory factory = null;
        private class NodeFactory: Factory<SfAlterTableSwapAction, SfAlterTableSwapAction.Builder>
        {
          protected override SfAlterTableSwapAction CreateErrorNode(ref LocationInfo location)
          {
            return new SfAlterTableSwapAction(ref location);
          }
          protected override SfAlterTableSwapAction CreateErrorNode(Sequence<PlainAtom> text)
          {
            return new SfAlterTableSwapAction(text);
          }
          public override SfAlterTableSwapAction.Builder CreateBuilder(SfAlterTableSwapAction node)
          {
            return new SfAlterTableSwapAction.Builder(node);
          }
        }
        /// <summary>
        /// Passes each child through ctx.Apply and emits a new action from the results. Unlike
        /// Copy, this path can also replace the SWAP and WITH keywords.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateAlterTableSwapAction(swap: ctx.Apply(this.Swap),
                                                              with: ctx.Apply(this.With),
                                                              otherTableName: ctx.Apply(this.OtherTableName));

        }

        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized data.
        /// </summary>
        const long uniqueKey = 639276724022810626L;

        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfAlterTableSwapAction>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// The write order here must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(SfAlterTableSwapAction node, SerializerContext ctx)
            {
                ctx.Write(node.Swap);
                ctx.Write(node.With);
                ctx.Write(node.OtherTableName);
            }
            protected override SfAlterTableSwapAction CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the three reads follow the write
                // order. The 0 selects the non-validating constructor.
                return new SfAlterTableSwapAction((SfKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlName)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Builder that holds only the other table name. SWAP and WITH come from Origin when
        /// copying and are not passed when building from scratch.
        /// </summary>
        public class Builder : CompoundBuilder<SfAlterTableSwapAction>
        {
            public Builder(SfAlterTableSwapAction origin = null)
              : base(origin)
            {
                if (origin != null)
                {
					this.otherTableName.Value = origin.OtherTableName;
				}
			}
            public override int TypeId { get { return SfConstants.AlterTableSwapAction; } }
            /// <summary>
            /// The setter throws ArgumentNullException on null, in line with MemberValidation
            /// treating OtherTableName as required.
            /// </summary>
            public Miberia.AnsiSql.AST.SqlName OtherTableName { get { return this.otherTableName.Value; } set { this.otherTableName.SetValue(value ?? throw new ArgumentNullException("value", "OtherTableName value can't be null."), this); } }
            public TBuilder GetOtherTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> { return this.GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref this.otherTableName); }
            public void SetOtherTableNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName { this.otherTableName.SetBuilder(builder, this); }
            public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetOtherTableNameSlot() { return BaseBuilder.CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlName>(this, b => ref b.otherTableName); }
            private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> otherTableName;

            /// <summary>
            /// With an Origin, copies it using the member's GetValue result. Without one, emits a
            /// new action with the builder's comments and turns an ArgumentNullException into the
            /// builder's missing-member exception.
            /// </summary>
            protected override SfAlterTableSwapAction BuildImpl()
            {
                if (this.Origin != null) return this.Origin.Copy(otherTableName: this.otherTableName.GetValue(),
                                                                 trackerTokenSource: this.CopyTrackerToken);

                try
                {
					return SfEmit.Instance.AlterTableSwapAction(otherTableName: this.otherTableName.GetValue(),
					                                            comments: this.Comments);
                }
                catch (ArgumentNullException ae)
                {
                    throw this.GetMissingMemberException(ae);
                }
            }
        }
    }
} // end of root namespace
