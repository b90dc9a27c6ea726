/*
 * Represents an out-of-line constraint wrapped as a table element. It holds a single
 * OraColumnOutOfLineConstraint child and exposes that child's table constraint through
 * ISqlWrappedTableConstraintElement. Nodes come from validating internal constructors, from the
 * Builder or from the Serializer, while the error-node constructors used by NodeFactory leave Item
 * unset. Tree walkers reach the child through GetSlot and SlotCount, and Copy and Replace rebuild
 * the node through OraEmit around a copied or replaced child. The Builder keeps the pending child
 * in a Member field that MemberAccessors exposes by reference for member proxies.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.AST.Option;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraOutOfLineConstraintProperty : SqlTableElement, ISqlWrappedTableConstraintElement
    {
        /// <summary>
        /// The only child: it is slot 0 in GetSlot and the one value the Serializer writes. It
        /// stays null on nodes made by the error-node constructors.
        /// </summary>
        public readonly OraColumnOutOfLineConstraint Item;

        public const string NodeName = "OutOfLineConstraintProperty";
        /// <summary>
        /// Identifies this node type to the serializer through Serializer.Key, so it must differ
        /// from every other node's key, and reading stored data needs the same value.
        /// </summary>
        private const long uniqueKey = 639276723778655099L;

        /// <summary>
        /// Unwraps Item.Constraint and then its TableConstraint, so it needs a node built with a
        /// non-null Item; on error nodes Item is null and the access throws NullReferenceException.
        /// </summary>
        public SqlTableConstraint GetWrappedTableConstraint()
        {
            return Item.Constraint.TableConstraint;
        }

        #region Initialization
        /// <summary>
        /// Reading this static field forces the class's static initializers to run, and with them
        /// OraLanguageServices.InitToken, before an instance is used; each constructor reads it
        /// into a throwaway local for that reason.
        /// </summary>
        static readonly global::Zenletia.Common.Nil InitToken = OraLanguageServices.InitToken;
        /// <summary>
        /// Created by the Factory getter on first access and reused afterwards.
        /// </summary>
        static NodeFactory factory;
        #region Construction

        /// <summary>
        /// Validation runs inside the constructor initializer, so a null item throws
        /// ArgumentNullException before the base constructor executes; MemberValidation only ever
        /// returns true, so the conditional always passes item through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraOutOfLineConstraintProperty(OraColumnOutOfLineConstraint  item)
            : this(MemberValidation(item) ? item : null, 0)
        {
            
        }

        /// <summary>
        /// Either returns true or throws; the exception names the member Item rather than the
        /// constructor parameter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(OraColumnOutOfLineConstraint  item)
        {
            string errorNode = item == null ? "Item" :null;
            
            if (errorNode != null)
            {
                throw new ArgumentNullException(errorNode, "OraOutOfLineConstraintProperty must not contain null members.");
            }
            
            return true;
        }

        
        /// <summary>
        /// The unused int only separates this unvalidated signature from the internal one; the
        /// Serializer calls it directly, so whatever value was read is stored without a null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraOutOfLineConstraintProperty(OraColumnOutOfLineConstraint  item, int __filler)
            : base(0)
        {
            var dummyForStaticInit = InitToken;
            Item = item;
        }

        /// <summary>
        /// Applies the same validation as the plain constructor, then forwards to the
        /// location-aware constructor, which passes isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraOutOfLineConstraintProperty(OraColumnOutOfLineConstraint  item, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(item) ? item : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraOutOfLineConstraintProperty(ref LocationInfo locationInfo, OraColumnOutOfLineConstraint  item)
            : base(ref locationInfo, false)
        {
            var dummyForStaticInit = InitToken;
            Item = item;
        }



        /// <summary>
        /// Passes the caller's isError flag to the base and assigns no Item.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraOutOfLineConstraintProperty(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            var dummyForStaticInit = InitToken;
        }

        /// <summary>
        /// Error node built from raw text atoms for NodeFactory; Item stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraOutOfLineConstraintProperty(Sequence<PlainAtom> text)
            : base(text)
        {
            var dummyForStaticInit = InitToken;
        }

        /// <summary>
        /// Error node at a source location: the base receives isError true and Item stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraOutOfLineConstraintProperty(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            var dummyForStaticInit = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraOutOfLineConstraintProperty(PlainAtom node)
            : base(node)
        {
            var dummyForStaticInit = InitToken;
        }
        #endregion
        #endregion
        #region Tree properties
        /// <summary>
        /// Same tag as Builder.TypeId, so a builder and the node it produces report the same id.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.OutOfLineConstraintProperty;
            }
        }

        /// <summary>
        /// Maps slot indexes to children: 0 is Item and any other index throws ArgumentException,
        /// so callers must stay below SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    {
                        
                        return slot.Fill(Item);
                    }
                

                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must match the cases GetSlot handles, which is one child here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }
        #endregion

        /// <summary>
        /// Creates the shared NodeFactory on first read and returns the cached one afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraOutOfLineConstraintProperty,Builder> Factory
        {
            
            get
            {
                return factory ?? (factory = new NodeFactory());
            }

        }
        /// <summary>
        /// Every argument is forwarded to Item.Copy to produce the new inner constraint; the result
        /// is wrapped in a new node through OraEmit and then passed with the token source to
        /// TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        #region overload for Copy
        public OraOutOfLineConstraintProperty Copy(Miberia.AnsiSql.AST.SqlTableConstraintDefinition constraint = default(Miberia.AnsiSql.AST.SqlTableConstraintDefinition), Option<OraConstraintState>? state = default(Option<OraConstraintState>?), Option<OraPrecheckOrNoPrecheckKeyword>? prechekOrNoPrecheck = default(Option<OraPrecheckOrNoPrecheckKeyword>?), ICopyTrackerTokenSource trackerTokenSource = null)
        {
           var newOne = OraEmit.Instance.CreateOutOfLineConstraintProperty(Item.Copy(constraint, state, prechekOrNoPrecheck, trackerTokenSource));
           TrackCopy(newOne, trackerTokenSource);
           return newOne;

        }

        /// <summary>
        /// Always creates a new node through OraEmit from the child as transformed by ctx.Apply.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateOutOfLineConstraintProperty(ctx.Apply(Item));
        }

        #endregion

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return OraLanguageServices.Instance; } }

        /// <summary>
        /// Error nodes come from the location and text constructors, which leave Item null;
        /// CreateBuilder seeds a Builder from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraOutOfLineConstraintProperty,Builder>
        {
            
            protected override OraOutOfLineConstraintProperty CreateErrorNode(ref LocationInfo location)
            {
                return new OraOutOfLineConstraintProperty(ref location);
            }

            protected override OraOutOfLineConstraintProperty CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraOutOfLineConstraintProperty(text);
            }

            public override Builder CreateBuilder(OraOutOfLineConstraintProperty node)
            {
                return new Builder(node);
            }
        }
    }
    partial class OraOutOfLineConstraintProperty
    {
        /// <summary>
        /// Exported as an ISerializerDelegate; Key ties it to uniqueKey, and CreateObject must read
        /// children in the order WriteChildren wrote them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraOutOfLineConstraintProperty>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Writes the single child, which is the one value CreateObject expects back.
            /// </summary>
            protected override void WriteChildren(OraOutOfLineConstraintProperty node, SerializerContext ctx)
            {
                ctx.Write(node.Item);
            }

            /// <summary>
            /// Casts the value read to OraColumnOutOfLineConstraint and uses the filler
            /// constructor, so no null check runs here.
            /// </summary>
            protected override OraOutOfLineConstraintProperty CreateObject(SerializerContext ctx)
            {
                
                return new OraOutOfLineConstraintProperty((OraColumnOutOfLineConstraint) ctx.Read(), 0);
            }
        }
        #region Builder Classes
        /// <summary>
        /// Mutable counterpart of the node: it holds the child in a Member field that accepts
        /// either a value or a nested builder, and it produces the node in BuildImpl.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraOutOfLineConstraintProperty>
        {
            /// <summary>
            /// When started from an existing node, the builder takes that node's Item, so it begins
            /// with the same child.
            /// </summary>
            public Builder(OraOutOfLineConstraintProperty origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    item.Value = origin.Item;
                }
            }
            public override int TypeId
            {
                get
                {
                    return OraConstants.OutOfLineConstraintProperty;
                }
            }

            #region Properties
            Member<OraColumnOutOfLineConstraint> item;
            
            public OraColumnOutOfLineConstraint Item
            {
                get
                {
                    return item.Value;
                }
                // A null value is rejected here when it is set, not only later in BuildImpl.
                set
                {
                    item.SetValue(value ??  throw new ArgumentNullException("value", "Item value can't be null.") , this);
                }
            }
            


            /// <summary>
            /// Obtains a child builder through the Member field, which is passed by ref so the
            /// field itself can be updated.
            /// </summary>
            public TBuilder GetItemBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraColumnOutOfLineConstraint
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref item);
            }

            /// <summary>
            /// Uses the default OraColumnOutOfLineConstraint factory.
            /// </summary>
            public OraColumnOutOfLineConstraint.Builder GetItemBuilder()
            {
                return GetItemBuilder((OraColumnOutOfLineConstraint.Factory));
            }

            public void SetItemBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraColumnOutOfLineConstraint
            {
                item.SetBuilder(builder, this);
            }

            /// <summary>
            /// Caches one MemberAccessor in a static field on first call, then wraps it in a proxy
            /// bound to this builder.
            /// </summary>
            public MemberProxy<OraColumnOutOfLineConstraint> GetItemSlot()
            {
                return CreateMemberProxy(this, MemberAccessors.ItemAccessor ?? (MemberAccessors.ItemAccessor = new MemberAccessor<OraColumnOutOfLineConstraint, OraOutOfLineConstraintProperty.Builder>(MemberAccessors.Instance.ItemMember)));
            }

            #endregion

            #region Build
            /// <summary>
            /// Any ArgumentNullException from OraEmit is rethrown as the result of
            /// GetMissingMemberException.
            /// </summary>
            protected override OraOutOfLineConstraintProperty BuildImpl()
            {
                try
                {
                    
                    return OraEmit.Instance.OutOfLineConstraintProperty(item.GetValue());
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
            #endregion



            #region  Token references
            /// <summary>
            /// Hands accessors a ref to a builder's private item field so that proxies can read and
            /// write it in place; Instance and ItemAccessor are shared by all builders.
            /// </summary>
            [Serializable]
            internal sealed class MemberAccessors
            {
                internal  static readonly OraOutOfLineConstraintProperty.Builder.MemberAccessors Instance = new OraOutOfLineConstraintProperty.Builder.MemberAccessors();
                internal  static MemberAccessor<OraColumnOutOfLineConstraint, OraOutOfLineConstraintProperty.Builder> ItemAccessor;
                internal ref Member<OraColumnOutOfLineConstraint> ItemMember(OraOutOfLineConstraintProperty.Builder builder)
                {
                    return ref builder.item;
                }
                
            }
            
            #endregion
        }
        #endregion
    }

}
