/*
 * Represents the XMLTYPE storage clause as a syntax tree node whose single member is a choice
 * between an object-or-file storage form and a store-all-varrays form. The internal constructors
 * reject a choice whose selected value is null, while the serializer and error-node paths use
 * overloads that skip that check. GetSlot exposes the choice as slot 0. Copy and Replace make new
 * nodes through the emitter. The nested Builder edits the choice either directly or through a
 * choice builder that it creates on first use.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
 
namespace Miberia.Ora.Sql.Ast
{
    public class OraXMLTypeStorage : OraCompound
    {
        /// <summary>
        /// Has a non-null Value whenever the node is built through the internal constructors.
        /// </summary>
        public readonly Choice<OraStoreAsObjectOrFile, OraStoreAllVarrays>     StoreOptions;

        public const string NodeName = "XMLTypeStorage";
        private static OraXMLTypeStorage.NodeFactory factory;

        private const long uniqueKey = 639276723778422507L;

        /// <summary>
        /// Only the selected Value is checked, and a null there throws with the member name
        /// StoreOptions.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Choice<OraStoreAsObjectOrFile, OraStoreAllVarrays>     storeOptions)
        {
            string memberName = storeOptions.Value == null ? "StoreOptions" : null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "OraXMLTypeStorage must not contain null members.");
            }
            
            return true;
        }

        /// <summary>
        /// Validation runs inside the initializer and returns true when it does not throw, so
        /// default is never passed on. The 0 routes to the constructor that does not validate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraXMLTypeStorage(Choice<OraStoreAsObjectOrFile, OraStoreAllVarrays>     storeOptions) : this(MemberValidation(storeOptions) ? storeOptions : default, 0) { }

        [ExcludeFromCodeCoverage]
        internal OraXMLTypeStorage(Choice<OraStoreAsObjectOrFile, OraStoreAllVarrays>     storeOptions, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(storeOptions) ? storeOptions : default) { }

        /// <summary>
        /// Assigns the member without validation; the deserializer calls this overload directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraXMLTypeStorage(Choice<OraStoreAsObjectOrFile, OraStoreAllVarrays>     storeOptions, int __filler)
            : base(0)
        {
            this.StoreOptions = storeOptions;


        }




        [ExcludeFromCodeCoverage]
        protected OraXMLTypeStorage(ref     LocationInfo     locationInfo, Choice<OraStoreAsObjectOrFile, OraStoreAllVarrays>     storeOptions)
            : base(ref     locationInfo, false)
        {
            this.StoreOptions = storeOptions;


        }

        /// <summary>
        /// Error-node constructors like this one leave StoreOptions unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraXMLTypeStorage(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraXMLTypeStorage(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraXMLTypeStorage(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraXMLTypeStorage(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.XMLTypeStorage;

        /// <summary>
        /// Only index 0 is valid, which matches the SlotCount of 1; the choice fills the slot
        /// itself.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref     Slot     slot)
        {
            switch (index)
            {
                case 0:
                    return StoreOptions.Fill(ref slot);


                default:
                    throw new ArgumentException("Index out of bounds");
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


        [ExcludeFromCodeCoverage]
        public static Factory<OraXMLTypeStorage, OraXMLTypeStorage.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new OraXMLTypeStorage.NodeFactory());
            }
        }


        /// <summary>
        /// A choice whose Kind is None keeps the current value, and any other choice replaces it.
        /// The new node is then registered with the tracker source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraXMLTypeStorage Copy(Choice<OraStoreAsObjectOrFile, OraStoreAllVarrays>     storeOptions = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateXMLTypeStorage(
                                storeOptions.Kind == ChoiceKind.None          ? 
                                    this.StoreOptions :
                                    storeOptions);
            TrackCopy(result, trackerTokenSource);
            return result;

        }

        /// <summary>
        /// The context maps the choice to its possibly replaced alternative, and a new node is
        /// emitted from the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateXMLTypeStorage(ctx.Apply(this.StoreOptions));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraXMLTypeStorage, OraXMLTypeStorage.Builder>
        {
            protected override OraXMLTypeStorage CreateErrorNode(ref LocationInfo location)
            {
                return new OraXMLTypeStorage(ref location);
            }

            protected override OraXMLTypeStorage CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraXMLTypeStorage(text);
            }
            
            public override OraXMLTypeStorage.Builder CreateBuilder(OraXMLTypeStorage node)
            {
                return new OraXMLTypeStorage.Builder(node);
            }
        }


        /// <summary>
        /// Exported through MEF so the serialization framework can find it; Key ties stream entries
        /// to this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraXMLTypeStorage>
        {
            public override long Key => OraXMLTypeStorage.uniqueKey;

            /// <summary>
            /// Only the single choice is written, and CreateObject reads it back with the matching
            /// Choice helper.
            /// </summary>
            protected override void WriteChildren(OraXMLTypeStorage node, SerializerContext ctx)
            {
                node.StoreOptions.Serialize(ctx);
            }

            protected override OraXMLTypeStorage CreateObject(SerializerContext ctx)
            {
                return new OraXMLTypeStorage(
                Choice<OraStoreAsObjectOrFile, OraStoreAllVarrays>.Read(ctx),
                0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraXMLTypeStorage>
        {
            /// <summary>
            /// Holds the current choice; a non-null storeOptionsBuilder overrides it at build time.
            /// </summary>
            private Choice<OraStoreAsObjectOrFile, OraStoreAllVarrays> storeOptions;


            private ChoiceBuilder<OraStoreAsObjectOrFile, OraStoreAllVarrays> storeOptionsBuilder;
            public Builder(OraXMLTypeStorage origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.storeOptions = origin.StoreOptions;



                }
            }

            public override int TypeId => OraConstants.XMLTypeStorage;



            /// <summary>
            /// Created on first access from the current choice and reused until StoreOptions is set
            /// again.
            /// </summary>
            public ChoiceBuilder<OraStoreAsObjectOrFile, OraStoreAllVarrays>     StoreOptionsBuilder
            {
                get
                {
                    return storeOptionsBuilder ?? (storeOptionsBuilder = CreateChoiceBuilder(this.storeOptions));
                }
            }
            public Choice<OraStoreAsObjectOrFile, OraStoreAllVarrays>     StoreOptions
            {
                get
                {
                    return storeOptions;
                }
                set
                {
                    // A null selection is refused only when there is no origin; with an origin it
                    // is accepted and passed on to Copy.
                    if (this.Origin == null && value.Value == null)
                    {
                        throw new ArgumentNullException("value", "StoreOptions value can't be null.");
                    }
                    this.storeOptions = value;
                    SetModified();
                    // Dropping the builder stops an older builder from overwriting the value that
                    // was just set.
                    storeOptionsBuilder = null;
                }
            }
            /// <summary>
            /// When a choice builder exists, its result is also written back into storeOptions, so
            /// later reads of StoreOptions see the built value. Without an origin, a fresh node is
            /// emitted and a null-argument failure is reported as a missing member.
            /// </summary>
            protected override OraXMLTypeStorage BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                            storeOptionsBuilder != null   ?  storeOptions = storeOptionsBuilder.Build() : storeOptions,
                            CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.XMLTypeStorage(
                            storeOptionsBuilder != null   ?  storeOptions = storeOptionsBuilder.Build() : storeOptions);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

    }
}
