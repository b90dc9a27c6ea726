/*
 * Models an Oracle XMLType-with-storage clause as an immutable syntax-tree node holding an XMLType
 * keyword and a storage subtree. The internal constructors validate both members for null and then
 * chain to protected constructors that store them; error constructors leave both unset. Copy,
 * Replace and the Builder all create nodes through OraEmit. The Builder keeps the storage member
 * in a Member wrapper, so it can hold either a finished node or a nested builder. The nested
 * Serializer writes and reads the keyword and then the storage, in that order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraXmlTypeWithStorage : OraCompound
    {
        /// <summary>
        /// Created on the first read of the Factory property and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Serializer.Key returns this number to tag this node type in serialized output, so no
        /// other node type may share it.
        /// </summary>
        private const long uniqueKey = 639276723778945491L;
        public const string NodeName = "XmlTypeWithStorage";
        public readonly OraKeyword XMLType;
        public readonly OraXMLTypeStorage XmlTypeStorage;

        /// <summary>
        /// MemberValidation throws when either argument is null and returns true otherwise, so
        /// xMLType reaches the protected constructor unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraXmlTypeWithStorage(OraKeyword xMLType, OraXMLTypeStorage xmlTypeStorage)
            : this(MemberValidation(xMLType, xmlTypeStorage) ? xMLType : null, xmlTypeStorage, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword xMLType, OraXMLTypeStorage xmlTypeStorage)
        {
            // When both arguments are null, only "XMLType" is reported, because it is checked
            // first.
            string failedCheckName = xMLType == null ? "XMLType" : xmlTypeStorage == null ? "XmlTypeStorage" : null;
            if (failedCheckName != null)
            {
                throw new ArgumentNullException(failedCheckName, "OraXmlTypeWithStorage must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter exists only to tell this overload apart. No null check runs here;
        /// Serializer.CreateObject relies on that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraXmlTypeWithStorage(OraKeyword xMLType, OraXMLTypeStorage xmlTypeStorage, int __filler)
            : base(0)
        {
            this.XMLType = xMLType;
            this.XmlTypeStorage = xmlTypeStorage;
        }

        [ExcludeFromCodeCoverage]
        internal OraXmlTypeWithStorage(OraKeyword xMLType, OraXMLTypeStorage xmlTypeStorage, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(xMLType, xmlTypeStorage) ? xMLType : null, xmlTypeStorage)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraXmlTypeWithStorage(ref LocationInfo locationInfo, OraKeyword xMLType, OraXMLTypeStorage xmlTypeStorage)
            : base(ref locationInfo, false)
        {
            this.XMLType = xMLType;
            this.XmlTypeStorage = xmlTypeStorage;
        }

        [ExcludeFromCodeCoverage]
        protected OraXmlTypeWithStorage(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraXmlTypeWithStorage(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Builds an error node: the base gets true as the error flag, and XMLType and
        /// XmlTypeStorage stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraXmlTypeWithStorage(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraXmlTypeWithStorage(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.XmlTypeWithStorage;
            }
        }

        /// <summary>
        /// Slot 0 holds the keyword, cast to Atom, and slot 1 holds the storage, cast to ICompound
        /// because it is a subtree. Indexes outside 0 and 1 throw, in line with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: 
                    return slot.Fill((Atom)this.XMLType);
                case 1: 
                    return slot.Fill((ICompound)this.XmlTypeStorage);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OraXmlTypeWithStorage, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// The XMLType keyword is always copied from this node. A null storage argument keeps the
        /// current storage, so Copy() duplicates the node as it stands.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraXmlTypeWithStorage Copy(OraXMLTypeStorage xmlTypeStorage = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraXmlTypeWithStorage result = OraEmit.Instance.CreateXmlTypeWithStorage(this.XMLType, xmlTypeStorage ?? this.XmlTypeStorage);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer, and a new node is built from whatever it
            // returns.
            return OraEmit.Instance.CreateXmlTypeWithStorage(ctx.Apply(this.XMLType), ctx.Apply(this.XmlTypeStorage));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraXmlTypeWithStorage, Builder>
        {
            protected override OraXmlTypeWithStorage CreateErrorNode(ref LocationInfo location)
            {
                return new OraXmlTypeWithStorage(ref location);
            }

            protected override OraXmlTypeWithStorage CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraXmlTypeWithStorage(text);
            }

            public override Builder CreateBuilder(OraXmlTypeWithStorage node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate so that MEF composition can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraXmlTypeWithStorage>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// The keyword is written before the storage, and CreateObject reads them back in that
            /// same order.
            /// </summary>
            protected override void WriteChildren(OraXmlTypeWithStorage node, SerializerContext ctx)
            {
                ctx.Write(node.XMLType);
                ctx.Write(node.XmlTypeStorage);
            }

            protected override OraXmlTypeWithStorage CreateObject(SerializerContext ctx)
            {
                // Rebuilds the node through the filler constructor, which skips null validation.
                return new OraXmlTypeWithStorage((OraKeyword)ctx.Read(), (OraXMLTypeStorage)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraXmlTypeWithStorage>
        {
            /// <summary>
            /// A Member wrapper rather than a plain field, so that the slot can hold a node or a
            /// nested builder, which is set through SetXmlTypeStorageBuilder or
            /// GetXmlTypeStorageBuilder.
            /// </summary>
            private Member<OraXMLTypeStorage> xmlTypeStorage;

            public Builder(OraXmlTypeWithStorage origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.xmlTypeStorage.Value = origin.XmlTypeStorage;
                }
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.XmlTypeWithStorage;
                }
            }

            public OraXMLTypeStorage XmlTypeStorage
            {
                get
                {
                    return this.xmlTypeStorage.Value;
                }

                set
                {
                    // Unlike a builder with an Origin in similar nodes, this setter refuses null
                    // in every case, and it passes this builder to the member.
                    this.xmlTypeStorage.SetValue(value ?? throw new ArgumentNullException("value", "XmlTypeStorage value can't be null."), this);
                }
            }

            public TBuilder GetXmlTypeStorageBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraXMLTypeStorage
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Works on the member field by reference, so the builder returned is the one this
                // node will later build from.
                return this.GetBuilder(factory, ref this.xmlTypeStorage);
            }

            public OraXMLTypeStorage.Builder GetXmlTypeStorageBuilder()
            {
                // Shortcut that uses the storage node's own Factory as the builder factory.
                return this.GetXmlTypeStorageBuilder(OraXMLTypeStorage.Factory);
            }

            public void SetXmlTypeStorageBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraXMLTypeStorage
            {
                this.xmlTypeStorage.SetBuilder(builder, this);
            }

            public MemberProxy<OraXMLTypeStorage> GetXmlTypeStorageSlot()
            {
                // The ref-returning lambda lets the proxy read and write the builder's own
                // xmlTypeStorage field, not a copy of it.
                return CreateMemberProxy<Builder, OraXMLTypeStorage>(this, m => ref m.xmlTypeStorage);
            }

            /// <summary>
            /// The storage always comes from the builder. The XMLType keyword comes from Origin
            /// when there is one, and otherwise from whatever OraEmit uses.
            /// </summary>
            protected override OraXmlTypeWithStorage BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(this.xmlTypeStorage.GetValue(), CopyTrackerToken);
                }

                try
                {
                    return OraEmit.Instance.XmlTypeWithStorage(this.xmlTypeStorage.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Reports the null argument from OraEmit as the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
