/*
 * Models one parse-tree node that wraps a single declaration-item child. It also carries the
 * support code around that node: validating and non-validating constructors, slot access for
 * generic traversal, copy and replace through OraEmit, keyed serialization and a mutable Builder.
 * The internal constructors run MemberValidation first and then chain to protected constructors
 * that only assign. The serializer and the error-node paths call the non-validating constructors
 * directly. The Builder either copies an existing node through Copy or asks OraEmit for a new one,
 * turning a missing-child ArgumentNullException into its own missing-member exception.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Zenletia.Common;

namespace Miberia.Ora.Sql.Ast
{
    public class OraPlItemMemberError : SqlCompound, ISqlDeclarationItem, ISqlTopLevelStatement, IOraAst
    {
        /// <summary>
        /// Set at most once, in a constructor, and exposed as slot 0. It stays null on nodes made
        /// by the error, text and atom constructors, which never assign it.
        /// </summary>
        public readonly ISqlDeclarationItem PlItemList;

        /// <summary>
        /// MemberValidation either throws or returns true, so the ternary always passes plItemList
        /// unchanged to the assigning constructor, and a null child fails before any base
        /// construction.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlItemMemberError(ISqlDeclarationItem plItemList)
            : this(MemberValidation(plItemList) ? plItemList : null, 0)
        {
        }

        /// <summary>
        /// Returns true or throws ArgumentNullException with the member name as ParamName; with a
        /// single member that name can only be PlItemList.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(ISqlDeclarationItem plItemList)
        {
            var missingMemberName =
                plItemList == null ? "PlItemList" :
                null;
            if (missingMemberName != null)
            {
                throw new ArgumentNullException(missingMemberName, "OraPlItemMemberError must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns without validating, which lets the serializer rebuild a node from whatever it
        /// reads. The int parameter only keeps this signature apart from the internal one with the
        /// same member list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlItemMemberError(ISqlDeclarationItem plItemList, int __filler)
            : base(0)
        {
            // Touching the static InitToken makes its initializer, and so the read of
            // OraLanguageServices.InitToken, run no later than the first construction; the value
            // is discarded.
            _ = InitToken;
            this.PlItemList = plItemList;
        }

        /// <summary>
        /// Same validation as the location-less overload, but the node keeps its source location
        /// and the base is told isError is false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlItemMemberError(ISqlDeclarationItem plItemList, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(plItemList) ? plItemList : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlItemMemberError(ref LocationInfo locationInfo, ISqlDeclarationItem plItemList)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.PlItemList = plItemList;
        }

        /// <summary>
        /// Passes isError through to the base; PlItemList is left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlItemMemberError(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Used by NodeFactory for text-based error nodes; PlItemList is left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlItemMemberError(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always marks the node as an error (isError true); NodeFactory uses it for location-based
        /// error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlItemMemberError(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraPlItemMemberError(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        public const string NodeName = "PlItemMemberError";

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.PlItemMemberError;
            }
        }

        /// <summary>
        /// Index 0 is the only valid slot, matching SlotCount of 1; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.PlItemList);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        private static NodeFactory factory;

        /// <summary>
        /// Created on first access and cached in the static field, so later calls return the same
        /// factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraPlItemMemberError, OraPlItemMemberError.Builder> Factory
        {
            get
            {
                if (factory == null)
                {
                    factory = new NodeFactory();
                }
                return factory;
            }
        }

        /// <summary>
        /// A null plItemList falls back to the current child, so Copy cannot clear it. The new node
        /// comes from OraEmit and is then linked to this one through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlItemMemberError Copy(ISqlDeclarationItem plItemList = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var clone = OraEmit.Instance.CreatePlItemMemberError(plItemList ?? this.PlItemList);
            base.TrackCopy(clone, trackerTokenSource);
            return clone;
        }

        /// <summary>
        /// Rebuilds the node with its child passed through the replacer context, so a replaced
        /// child yields a new node rather than a change to this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreatePlItemMemberError(ctx.Apply(this.PlItemList));
        }

        private static readonly Nil InitToken = OraLanguageServices.InitToken;

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return OraLanguageServices.Instance;
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlItemMemberError, OraPlItemMemberError.Builder>
        {
            protected override OraPlItemMemberError CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlItemMemberError(ref location);
            }

            protected override OraPlItemMemberError CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlItemMemberError(text);
            }

            public override OraPlItemMemberError.Builder CreateBuilder(OraPlItemMemberError node)
            {
                return new OraPlItemMemberError.Builder(node);
            }
        }

        /// <summary>
        /// Returned by Serializer.Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723780563597;

        /// <summary>
        /// Exported for MEF discovery as an ISerializerDelegate. It writes the one child and reads
        /// it back with the non-validating constructor, so a null read from the stream is not
        /// rejected here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlItemMemberError>
        {
            public override long Key
            {
                get
                {
                    return OraPlItemMemberError.uniqueKey;
                }
            }

            protected override void WriteChildren(OraPlItemMemberError node, SerializerContext ctx)
            {
                ctx.Write<ISqlDeclarationItem>(node.PlItemList);
            }

            protected override OraPlItemMemberError CreateObject(SerializerContext ctx)
            {
                return new OraPlItemMemberError((ISqlDeclarationItem)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// The child lives in a Member that can hold either a plain value or a nested builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlItemMemberError>
        {
            private Member<ISqlDeclarationItem> plItemList;

            /// <summary>
            /// With an origin, the child is preloaded so an untouched builder reproduces the
            /// origin's value.
            /// </summary>
            public Builder(OraPlItemMemberError origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.plItemList.Value = origin.PlItemList;
                }
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.PlItemMemberError;
                }
            }

            public ISqlDeclarationItem PlItemList
            {
                get
                {
                    return this.plItemList.Value;
                }
                set
                {
                    // Rejects null at assignment time instead of deferring the failure to
                    // BuildImpl.
                    this.plItemList.SetValue(value ?? throw new ArgumentNullException("value", "PlItemList value can't be null."), this);
                }
            }

            public TBuilder GetPlItemListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, ISqlDeclarationItem
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.plItemList);
            }

            public void SetPlItemListBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : class, ISqlDeclarationItem
            {
                this.plItemList.SetBuilder(builder, this);
            }

            public MemberProxy<ISqlDeclarationItem> GetPlItemListSlot()
            {
                return CreateMemberProxy<Builder, ISqlDeclarationItem>(this, _ => ref _.plItemList);
            }

            /// <summary>
            /// With an origin, Copy is used, so the result is tracked as a copy and a null value
            /// keeps the origin's child. Without one, OraEmit builds the node, and a null child
            /// surfaces as the builder's missing-member exception.
            /// </summary>
            protected override OraPlItemMemberError BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.plItemList.GetValue(), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return OraEmit.Instance.PlItemMemberError(this.plItemList.GetValue());
                    }
                    catch (ArgumentNullException exception)
                    {
                        throw this.GetMissingMemberException(exception);
                    }
                }
            }
        }
    }
}
