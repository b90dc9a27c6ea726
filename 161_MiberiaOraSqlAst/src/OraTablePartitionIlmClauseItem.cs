/*
 * Builds and reshapes a syntax-tree node that holds one OraIlmClause child as a kind of
 * OraTablePartitionDescriptionItem. The internal constructors reject a null clause. Error nodes
 * created through NodeFactory from a location or from text leave it null. Walkers read the clause
 * at slot 0. Copy and Replace create new nodes through OraEmit. The nested Builder holds a clause
 * value or a clause builder and adds a shortcut that gets the builder from OraIlmClause.Factory.
 * The exported Serializer writes the clause and casts it back when reading.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    public class OraTablePartitionIlmClauseItem :
        OraTablePartitionDescriptionItem
    {
        /// <summary>
        /// The node's only child; it is null only on nodes from the error-node constructors.
        /// </summary>
        public readonly OraIlmClause IlmClause;

        public const string NodeName = "TablePartitionIlmClauseItem";

        /// <summary>
        /// Cached NodeFactory behind the static Factory property; it is created on first access and
        /// then reused.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// MemberValidation is evaluated in the this(...) argument list, so a null clause throws
        /// ArgumentNullException before the field is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraTablePartitionIlmClauseItem(OraIlmClause ilmClause)
            : this(
                  MemberValidation(ilmClause) ? ilmClause : null,
                  0)
        {

        }
        /// <summary>
        /// Throws when the clause is null, naming "IlmClause"; otherwise returns true so it can be
        /// used inside a constructor argument expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraIlmClause ilmClause)
        {
            string missingMemberName =
                ilmClause == null ? "IlmClause" :
                null;
            if (missingMemberName != null)
                throw new System.ArgumentNullException(missingMemberName, "OraTablePartitionIlmClauseItem must not contain null members.");
            return true;
        }
        /// <summary>
        /// The unused int parameter only separates this overload from the validating one. It stores
        /// the clause unchecked and is the constructor Serializer.CreateObject uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTablePartitionIlmClauseItem(OraIlmClause ilmClause, int __filler)
            : base(0)
        {
            this.IlmClause = ilmClause;
        }
        /// <summary>
        /// Validates like the one-argument internal constructor but keeps the caller's source
        /// location, with the error flag false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraTablePartitionIlmClauseItem(OraIlmClause ilmClause, ref LocationInfo locationInfo)
            : this(
                  ref locationInfo,
                  MemberValidation(ilmClause) ? ilmClause : null)
        {

        }
        [ExcludeFromCodeCoverage]
        protected OraTablePartitionIlmClauseItem(
            ref LocationInfo locationInfo,
            OraIlmClause ilmClause) : base(ref locationInfo, false)
        {
            this.IlmClause = ilmClause;
        }
        [ExcludeFromCodeCoverage]
        protected OraTablePartitionIlmClauseItem(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        {

        }
        [ExcludeFromCodeCoverage]
        protected internal OraTablePartitionIlmClauseItem(Sequence<PlainAtom> text) : base(text)
        {

        }
        /// <summary>
        /// Error-node constructor for NodeFactory: isError is true and IlmClause remains null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraTablePartitionIlmClauseItem(ref LocationInfo locationInfo) :
            base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraTablePartitionIlmClauseItem(PlainAtom node) :
            base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.TablePartitionIlmClauseItem;
            }
        }

        /// <summary>
        /// Only index 0 is valid, which matches SlotCount of 1. GetSlot(0, ref s) fills s with the
        /// clause, and any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if(index ==0)
                return slot.Fill(this.IlmClause);
            throw new System.ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }
        
        
        [ExcludeFromCodeCoverage]
        public static new Factory<OraTablePartitionIlmClauseItem, Builder> Factory
        {
            get
            {
                if (factory == null)
                    factory = new NodeFactory();
                return factory;
            }
        }

        /// <summary>
        /// Passes the choice argument and the tracker source to IlmClause.Copy. It wraps the result
        /// in a new node through OraEmit, then records that node with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraTablePartitionIlmClauseItem Copy(
            Choice<OraAddPolicyClause, OraDeleteOrEnableOrDisablePolicy, OraDeleteDisableEnableAllKeyword> indexIlmClauseChoice =default, ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var copy = OraEmit.Instance.CreateTablePartitionIlmClauseItem(
                IlmClause.Copy(indexIlmClauseChoice, trackerTokenSource)
            );
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Creates a new node around the replacer context's result for the clause; this node is not
        /// changed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateTablePartitionIlmClauseItem(
                ctx.Apply(this.IlmClause));
        }


        [ExcludeFromCodeCoverage]
        public class Builder :
            CompoundBuilder<OraTablePartitionIlmClauseItem>
        {
            /// <summary>
            /// Holds a finished clause or a clause builder, seeded from the origin node's clause
            /// when one is given.
            /// </summary>
            Member<OraIlmClause> ilmClause;

            public Builder(OraTablePartitionIlmClauseItem origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.ilmClause.Value = origin.IlmClause;
                }
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.TablePartitionIlmClauseItem;
                }
            }

            public OraIlmClause IlmClause
            {
                get
                {
                    return this.ilmClause.Value;
                }
                set
                {
                    // Assigning null throws at once, so a missing clause shows up only when
                    // nothing was ever set.
                    this.ilmClause.SetValue(value ?? throw new System.ArgumentNullException("value", "IlmClause value can't be null."),this);
                }
            }

            /// <summary>
            /// Delegates to the base GetBuilder with a reference to the member field, so the
            /// returned builder belongs to this slot.
            /// </summary>
            public TBuilder GetIlmClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraIlmClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return base.GetBuilder<OraIlmClause, TNode, TBuilder>
                (factory,ref this.ilmClause);
            }

            /// <summary>
            /// Same as the generic overload, but it uses OraIlmClause.Factory, so the result is
            /// typed as OraIlmClause.Builder.
            /// </summary>
            public OraIlmClause.Builder GetIlmClauseBuilder()
            {
                return this.GetIlmClauseBuilder(OraIlmClause.Factory);
            }

            public void SetIlmClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraIlmClause
            {
                this.ilmClause.SetBuilder(builder, this);
            }

            /// <summary>
            /// The ref-returning lambda lets the proxy work on this builder's own member field.
            /// </summary>
            public MemberProxy<OraIlmClause> GetIlmClauseSlot()
            {
                return CreateMemberProxy<Builder, OraIlmClause>(this,
                    _=>ref _.ilmClause);
            }

            /// <summary>
            /// An ArgumentNullException from the OraEmit call is rethrown through
            /// GetMissingMemberException, so callers get this builder's missing-member error.
            /// </summary>
            protected override OraTablePartitionIlmClauseItem BuildImpl()
            {
                try
                {
                    return OraEmit.Instance.TablePartitionIlmClauseItem(
                        this.ilmClause.GetValue());
                }
                catch (System.ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }

        
        /// <summary>
        /// Supplies the static Factory with error nodes and with builders that start from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraTablePartitionIlmClauseItem, Builder>
        {
            protected override OraTablePartitionIlmClauseItem CreateErrorNode(ref LocationInfo location)
            {
                return new OraTablePartitionIlmClauseItem(ref location);
            }

            protected override OraTablePartitionIlmClauseItem CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraTablePartitionIlmClauseItem(text);
            }

            public override Builder CreateBuilder(OraTablePartitionIlmClauseItem node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Fixed key returned by Serializer.Key for this node type.
        /// </summary>
        const long uniqueKey = 639276723778923829L;
        
        /// <summary>
        /// Exported as an ISerializerDelegate for composition. WriteChildren writes exactly one
        /// child, and CreateObject reads exactly one back, in the same order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer :
            Compound.CompoundSerializer<OraTablePartitionIlmClauseItem>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            protected override void WriteChildren(OraTablePartitionIlmClauseItem node, SerializerContext ctx)
            {
                ctx.Write (node.IlmClause);
            }
            /// <summary>
            /// Casts the value read back to OraIlmClause and uses the unvalidated constructor, so
            /// no null check happens here.
            /// </summary>
            protected override OraTablePartitionIlmClauseItem CreateObject(SerializerContext ctx)
            {
                return new OraTablePartitionIlmClauseItem(
                            (OraIlmClause)ctx.Read()
                         , 0);
            }
        }
    }
}
