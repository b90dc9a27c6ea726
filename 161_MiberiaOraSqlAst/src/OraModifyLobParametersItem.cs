/*
 * Wraps exactly one OraLobParametersItem child as an OraModifyLOBParameterItem node. Validating
 * constructors reject a null child, a constructor with a filler argument assigns without checks,
 * and the error constructors leave the child null. GetSlot exposes the single child at index 0,
 * and Copy and Replace rebuild the node through OraEmit.Instance. The nested Serializer writes and
 * reads that one child, and the nested Builder edits it either directly or through a nested
 * builder.
 */
namespace Miberia.Ora.Sql.Ast
{
    public class OraModifyLobParametersItem : OraModifyLOBParameterItem
    {
        /// <summary>
        /// The only child; it fills slot 0 and is the single serialized value.
        /// </summary>
        public readonly OraLobParametersItem Item;
        public const string NodeName = "ModifyLobParametersItem";
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key; it differs from the key of OraModifyLOBStorageClause.
        /// </summary>
        private const long uniqueKey = 639276723778263468L;

        /// <summary>
        /// Validation runs inside the chained argument, so a null item throws before any field is
        /// assigned; the 0 selects the unchecked overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraModifyLobParametersItem(OraLobParametersItem item) :
            this(item = MemberValidation(item) ? item : null, 0)
        {
        }
        /// <summary>
        /// With a single member, a failure always names "Item"; the true result exists only so the
        /// call can sit in a conditional expression.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraLobParametersItem item)
        {
            string name = item == null ? "Item" : null;
            if (name != null)
            {
                throw new System.ArgumentNullException(name, "OraModifyLobParametersItem must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Unchecked assignment used by the deserializer; __filler only distinguishes the
        /// signature.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraModifyLobParametersItem(OraLobParametersItem item, int __filler) : base(0)
        {
            this.Item = item;
        }
        /// <summary>
        /// Validates first, then passes the location to the assigning overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraModifyLobParametersItem(OraLobParametersItem item, ref Zenletia.Common.AST.LocationInfo locationInfo) :
            this(ref locationInfo, item = MemberValidation(item) ? item : null)
        {
        }
        /// <summary>
        /// Passes false as the error flag, so the node is built as a normal node at this location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraModifyLobParametersItem(ref Zenletia.Common.AST.LocationInfo locationInfo, OraLobParametersItem item) : base(ref locationInfo, false)
        {
            this.Item = item;
        }
        //-------------------------------------
        //           ERROR NODES
        //-------------------------------------
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraModifyLobParametersItem(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Error node built from raw atoms; Item stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraModifyLobParametersItem(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) :
            
                base(text)
        {
        }
        /// <summary>
        /// Error node with only a position; it matches the (location, isError) overload with
        /// isError true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraModifyLobParametersItem(ref Zenletia.Common.AST.LocationInfo locationInfo) :
                base(ref locationInfo, true)
        {
        }
        /// <summary>
        /// Wraps a single atom through the base; Item stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraModifyLobParametersItem(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.ModifyLobParametersItem;
            }
        }
        /// <summary>
        /// Index 0 is the only valid slot and every other index throws, which matches a SlotCount
        /// of 1.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if (index == 0)
                return slot.Fill(this.Item);
            throw new System.ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Created on first access and cached in the static field for every later call.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<OraModifyLobParametersItem, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Passing null keeps the existing Item, so a call without arguments rebuilds the node with
        /// the same child. TrackCopy then records the copy against this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraModifyLobParametersItem Copy(OraLobParametersItem item = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var ret = OraEmit.Instance.CreateModifyLobParametersItem(item ?? this.Item);
            this.TrackCopy(ret, trackerTokenSource);
            return ret;
        }
        /// <summary>
        /// Applies the replacer context to the single child and rebuilds the node from the result.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateModifyLobParametersItem(ctx.Apply(this.Item));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<OraModifyLobParametersItem, Builder>
        {
            
            protected override OraModifyLobParametersItem CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new OraModifyLobParametersItem(ref location);
            }

            
            protected override OraModifyLobParametersItem CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new OraModifyLobParametersItem(text);
            }

            
            public override Builder CreateBuilder(OraModifyLobParametersItem node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Discovered through composition as a serializer delegate; Key marks stored data as
        /// belonging to this type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraModifyLobParametersItem>
        {
            
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes the one child; CreateObject reads exactly one value back.
            /// </summary>
            protected override void WriteChildren(OraModifyLobParametersItem node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<OraLobParametersItem>(node.Item);
            }
            
            /// <summary>
            /// Uses the unchecked filler constructor, so a null child read from the stream is not
            /// rejected here.
            /// </summary>
            protected override OraModifyLobParametersItem CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new OraModifyLobParametersItem(
                                (OraLobParametersItem)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Edits the single Item member. It has no overload of GetItemBuilder without type
        /// arguments, so callers must always supply the factory.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraModifyLobParametersItem>
        {
            private Zenletia.Common.AST.BaseBuilder.Member<OraLobParametersItem> item;
            /// <summary>
            /// Copies Item in from the origin so that an untouched builder reproduces it.
            /// </summary>
            public Builder(OraModifyLobParametersItem origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.item.Value = origin.Item;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return OraConstants.ModifyLobParametersItem;
                }
            }

            
            public OraLobParametersItem Item
            {
                get
                {
                    return this.item.Value;
                }
                set
                {
                    // Rejects null with an ArgumentNullException named "value".
                    this.item.SetValue(value ?? throw new System.ArgumentNullException("value", "Item value can't be null."), this);
                }
            }
            public TBuilder GetItemBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode: OraLobParametersItem where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Hands the item member by reference to the base GetBuilder, so the resulting
                // builder is kept in this builder's field.
                return this.GetBuilder<OraLobParametersItem, TNode, TBuilder>(factory, ref this.item);
            }
            public void SetItemBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode: OraLobParametersItem
            {
                this.item.SetBuilder(builder, this);
            }
            public Zenletia.Common.AST.MemberProxy<OraLobParametersItem> GetItemSlot()
            {
                // The ref-returning lambda binds the proxy to the item field itself rather than to
                // a copy.
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, OraLobParametersItem>(this, (Builder builder) => ref builder.item);
            }
            /// <summary>
            /// With an Origin, Copy keeps the origin's Item whenever GetValue yields null. Without
            /// an Origin, OraEmit builds the node with no Comments argument, and any
            /// ArgumentNullException it raises becomes the builder's missing-member exception.
            /// </summary>
            protected override OraModifyLobParametersItem BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.item.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.ModifyLobParametersItem(this.item.GetValue());
                }
                
                catch (System.ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
