/*
 * Models a table partition description item whose single child is a segment attributes clause, as
 * a syntax tree node that is never changed after construction. Internal constructors null-check
 * the child and then chain to protected ones that only store it; other constructors create error
 * nodes from a location or from raw text. GetSlot and SlotCount expose the child to tree walks.
 * Copy and Replace rebuild the node through OraEmit. The nested Serializer writes the child and
 * reads it back, and the nested Builder assembles a new node from a value or a child builder.
 */
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;

namespace Miberia.Ora.Sql.Ast
{
	public class OraTablePartitionReadOnlyClauseItem : OraTablePartitionDescriptionItem
    {
        /// <summary>
        /// The node's only child. The validating constructors reject null, but the error
        /// constructors never assign this field, so it stays null on error nodes.
        /// </summary>
        public readonly OraReadOnlyClause    ReadOnlyClause;
        public const string         NodeName = "TablePartitionReadOnlyClauseItem";
        

        /// <summary>
        /// Cached NodeFactory, created the first time Factory is read.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// The value the nested Serializer returns as its Key.
        /// </summary>
        private const long uniqueKey = 639276723778932741L;
        

        /// <summary>
        /// MemberValidation either throws or returns true, so this conditional always passes
        /// readOnlyClause on. The 0 only selects the storing overload below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraTablePartitionReadOnlyClauseItem(OraReadOnlyClause readOnlyClause)
            : this((MemberValidation(readOnlyClause)) ? readOnlyClause : null, 0)
        {

        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraReadOnlyClause readOnlyClause)
        {
            string __MemberValidation = readOnlyClause == null ? "ReadOnlyClause" : null;
            if (__MemberValidation != null)
                throw new System.ArgumentNullException(__MemberValidation, "OraTablePartitionReadOnlyClauseItem must not contain null members.");
            return true;
        }


        [ExcludeFromCodeCoverage]
        protected OraTablePartitionReadOnlyClauseItem(OraReadOnlyClause readOnlyClause, int __filler) : base(0)
        {
            ReadOnlyClause    =    readOnlyClause;
            
        }


        /// <summary>
        /// Runs the same null check as the first constructor but also keeps the source location,
        /// then chains to the overload that passes isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal  OraTablePartitionReadOnlyClauseItem(OraReadOnlyClause readOnlyClause, ref LocationInfo locationInfo)
            : this(ref  locationInfo, (MemberValidation(readOnlyClause)) ?readOnlyClause:null)
        {

        }

        [ExcludeFromCodeCoverage]
        protected OraTablePartitionReadOnlyClauseItem(ref LocationInfo locationInfo, OraReadOnlyClause readOnlyClause) :
            base(ref locationInfo, false)
        {
            ReadOnlyClause    =    readOnlyClause;
            
        }

        /// <summary>
        /// Lets a subclass pass its own error flag to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTablePartitionReadOnlyClauseItem(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Used by NodeFactory to create an error node from raw text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraTablePartitionReadOnlyClauseItem(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Always passes true as the base error flag; NodeFactory uses it for error nodes that have
        /// only a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraTablePartitionReadOnlyClauseItem(ref LocationInfo locationInfo): base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraTablePartitionReadOnlyClauseItem(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.TablePartitionReadOnlyClauseItem;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(ReadOnlyClause);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// Creates the NodeFactory on first access and returns the cached instance after that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<OraTablePartitionReadOnlyClauseItem, Builder> Factory =>
            factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Copies the child by passing onlyOrWriteKeyword and the tracker source to
        /// ReadOnlyClause.Copy. It then wraps that copy in a new node through OraEmit and registers
        /// the result with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraTablePartitionReadOnlyClauseItem Copy(
            OraOnlyOrWriteKeyword onlyOrWriteKeyword = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateTablePartitionReadOnlyClauseItem(ReadOnlyClause.Copy(onlyOrWriteKeyword, trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }


        /// <summary>
        /// Builds a new node around whatever ctx.Apply returns for the single child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) =>
            OraEmit.Instance.CreateTablePartitionReadOnlyClauseItem(ctx.Apply(ReadOnlyClause));

        /// <summary>
        /// Supplies the generic Factory with error nodes and builders. Each CreateErrorNode
        /// overload maps to the matching error constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraTablePartitionReadOnlyClauseItem, Builder>
        {
            protected override OraTablePartitionReadOnlyClauseItem CreateErrorNode(ref LocationInfo location) =>
                new OraTablePartitionReadOnlyClauseItem(ref location);

            protected override OraTablePartitionReadOnlyClauseItem CreateErrorNode(Sequence<PlainAtom> text) =>
                new OraTablePartitionReadOnlyClauseItem(text);

            public override Builder CreateBuilder(OraTablePartitionReadOnlyClauseItem node) =>
                new Builder(node);
        }

        /// <summary>
        /// Exported for composition as an ISerializerDelegate. CreateObject reads back exactly one
        /// value and casts it to OraReadOnlyClause, so it must stay in step with the single write
        /// in WriteChildren.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraTablePartitionReadOnlyClauseItem>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(OraTablePartitionReadOnlyClauseItem node, SerializerContext ctx)
            {
                ctx.Write(node.ReadOnlyClause);
            }

            protected override OraTablePartitionReadOnlyClauseItem CreateObject(SerializerContext ctx) => new OraTablePartitionReadOnlyClauseItem((OraReadOnlyClause)ctx.Read(), 0);
            
        }

        /// <summary>
        /// Mutable builder for assembling or editing a node. When constructed from an existing
        /// node, it copies that node's child into its member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraTablePartitionReadOnlyClauseItem>
        {
            private Member<OraReadOnlyClause> readOnlyClause;

            public Builder(OraTablePartitionReadOnlyClauseItem origin = null) : base(origin)
            {
                if (origin != null)
                {
                    readOnlyClause.Value = origin.ReadOnlyClause;

                }
            }

            public override int TypeId => OraConstants.TablePartitionReadOnlyClauseItem;

            public OraReadOnlyClause ReadOnlyClause
            {
                get => readOnlyClause.Value;
                // A null value is rejected here with ArgumentNullException before it reaches the
                // member.
                set => readOnlyClause.SetValue(value ?? throw new System.ArgumentNullException(
                                nameof(value), $"ReadOnlyClause value can't be null."), this);
            }

            /// <summary>
            /// Gets a child builder from the given factory through the base GetBuilder, bound to
            /// the readOnlyClause member.
            /// </summary>
            public TBuilder GetReadOnlyClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraReadOnlyClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                GetBuilder(factory, ref readOnlyClause);

            public void SetReadOnlyClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraReadOnlyClause =>
                readOnlyClause.SetBuilder(builder, this);

            /// <summary>
            /// Returns a proxy bound by reference to the readOnlyClause field, so changes made
            /// through the proxy alter this builder's member.
            /// </summary>
            public MemberProxy<OraReadOnlyClause> GetReadOnlyClauseSlot() =>
                CreateMemberProxy(this, b => ref b.readOnlyClause);
                        
            /// <summary>
            /// Builds from readOnlyClause.GetValue(). Any ArgumentNullException raised during the
            /// call is replaced by the exception from GetMissingMemberException.
            /// </summary>
            protected override OraTablePartitionReadOnlyClauseItem BuildImpl()
            {
                try
                {
                    return OraEmit.Instance.TablePartitionReadOnlyClauseItem(
                        readOnlyClause.GetValue()
                        );
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
