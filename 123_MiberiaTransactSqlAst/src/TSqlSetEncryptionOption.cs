/*
 * Represents a T-SQL option node made of two child tokens, an encryption keyword and an
 * encryption-option keyword, and provides creation, copying, rewriting, serialization and editing
 * for it. The internal constructors check for null members, and the serializer rebuilds through an
 * unchecked protected constructor. Generic tree code reads the children through GetSlot and
 * SlotCount, which use the same order the serializer writes and reads. The Builder exposes only
 * the option keyword: Encryption comes from an origin node, or is not passed at all when TSqlEmit
 * builds a node from scratch.
 */
#pragma warning disable 1591

namespace Miberia.Transact.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    
    using Zenletia.Common.AST;
    using Atom = Zenletia.Common.AST.Atom;
    using PlainAtom = Zenletia.Common.AST.PlainAtom;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    
    using Miberia.AnsiSql.AST;

    
    public class TSqlSetEncryptionOption :
        TSqlCompound,
        ITSqlOptionSpec
    {
        public readonly TSqlKeyword Encryption;
        public readonly TSqlEncryptionOptionKeyword Keyword;
        
        public const String NodeName = "SetEncryptionOption";

        static NodeFactory factory;

        /// <summary>
        /// MemberValidation runs inside the constructor chain, so a null member throws before the
        /// base constructor runs. The conditional always yields encryption, because validation
        /// either returns true or throws.
        /// </summary>
        internal TSqlSetEncryptionOption(TSqlKeyword encryption, TSqlEncryptionOptionKeyword keyword) :
            this(MemberValidation(encryption, keyword) ? encryption : default(TSqlKeyword), keyword, 0)
        {
        }

        /// <summary>
        /// Checks members in declaration order and reports only the first null one. If both are
        /// null, the exception's parameter name is "Encryption".
        /// </summary>
        private static bool MemberValidation(TSqlKeyword encryption, TSqlEncryptionOptionKeyword keyword)
        {
            var missing = (encryption == null) ? "Encryption" :
                          (keyword == null) ? "Keyword" :
                          null;

            if (missing != null)
            {
                throw new ArgumentNullException(missing, "TSqlSetEncryptionOption must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns members without validation. The unused int only gives this overload a different
        /// signature from the checking one, which lets Serializer.CreateObject rebuild nodes
        /// without re-checking them.
        /// </summary>
        protected TSqlSetEncryptionOption(TSqlKeyword encryption, TSqlEncryptionOptionKeyword keyword, int __filler) : base(0)
        {
            this.Encryption = encryption;
            this.Keyword = keyword;

        }

        internal TSqlSetEncryptionOption(TSqlKeyword encryption, TSqlEncryptionOptionKeyword keyword, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(encryption, keyword) ? encryption : default(TSqlKeyword), keyword)
        {
        }

        /// <summary>
        /// Location-carrying form of the unchecked constructor. It passes false, so the node is not
        /// marked as an error.
        /// </summary>
        protected TSqlSetEncryptionOption(ref LocationInfo locationInfo, TSqlKeyword encryption, TSqlEncryptionOptionKeyword keyword) : base(ref locationInfo, false)
        {
            this.Encryption = encryption;
            this.Keyword = keyword;

        }

        protected TSqlSetEncryptionOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        protected internal TSqlSetEncryptionOption(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor used by NodeFactory, with isError true. Encryption and Keyword
        /// stay null here.
        /// </summary>
        protected internal TSqlSetEncryptionOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        protected TSqlSetEncryptionOption(PlainAtom node) : base(node)
        {
        }

        protected override int AstType
        {
            get { return TSqlConstants.SetEncryptionOption; }
        }

        /// <summary>
        /// Index 0 is Encryption and index 1 is Keyword. Any other index throws, so SlotCount must
        /// stay in step with these cases.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Encryption);
                case 1:
                    return slot.Fill(Keyword);

                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount
        {
            get { return 2; }
        }

        /// <summary>
        /// Creates the NodeFactory on first access and reuses it afterwards.
        /// </summary>
        public static Factory<TSqlSetEncryptionOption, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null keyword means keep the current one, so Copy() with no arguments reproduces both
        /// children. Encryption is always taken from this node.
        /// </summary>
        public TSqlSetEncryptionOption Copy(TSqlEncryptionOptionKeyword keyword = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var retVal = TSqlEmit.Instance.CreateSetEncryptionOption(this.Encryption, (keyword == null) ? this.Keyword : keyword);
            TrackCopy(retVal, trackerTokenSource);
            return retVal;
        }

        /// <summary>
        /// Passes each child through the replacer separately, in slot order, and rebuilds the node
        /// through TSqlEmit from the results.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateSetEncryptionOption(
                ctx.Apply(this.Encryption), 
                ctx.Apply(this.Keyword));
        }

        /// <summary>
        /// Returned as Serializer.Key to identify this node type in serialized data.
        /// </summary>
        const long uniqueKey = 639276723841978898;

        class NodeFactory : Factory<TSqlSetEncryptionOption, Builder>
        {
            protected override TSqlSetEncryptionOption CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlSetEncryptionOption(ref location);
            }

            protected override TSqlSetEncryptionOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlSetEncryptionOption(text);
            }

            public override Builder CreateBuilder(TSqlSetEncryptionOption node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate. WriteChildren and CreateObject must keep
        /// the same order, Encryption then Keyword, or the casts in CreateObject would receive the
        /// wrong child.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlSetEncryptionOption>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TSqlSetEncryptionOption node, SerializerContext ctx)
            {
                ctx.Write(node.Encryption);
                ctx.Write(node.Keyword);
            }

            protected override TSqlSetEncryptionOption CreateObject(SerializerContext ctx)
            {
                return new TSqlSetEncryptionOption(
                    (TSqlKeyword)ctx.Read(),
                    (TSqlEncryptionOptionKeyword)ctx.Read(), 
                    0);
            }
        }

        public class Builder : CompoundBuilder<TSqlSetEncryptionOption>
        {
            private TSqlEncryptionOptionKeyword keyword;
            
            public Builder(TSqlSetEncryptionOption origin = null)
              : base(origin)
            {
                if (origin != null)
                {
                    this.keyword = origin.Keyword;
                }
            }

            public override int TypeId
            {
                get
                {
                    return TSqlConstants.SetEncryptionOption;
                }
            }

            public TSqlEncryptionOptionKeyword Keyword
            {
                get { return keyword; }
                // Null is rejected only when there is no origin. With an origin, a null keyword
                // reaches Copy, which keeps the origin's Keyword.
                set
                {
                    if (this.Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "Keyword value can't be null.");
                    }
                    this.keyword = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// With an origin, the result is a copy that carries the builder's keyword. Otherwise
            /// TSqlEmit builds a node from the keyword and the collected Comments. Its
            /// ArgumentNullException, for example when Keyword was never set, is turned into the
            /// builder's missing-member exception.
            /// </summary>
            protected override TSqlSetEncryptionOption BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(keyword: this.keyword, trackerTokenSource: CopyTrackerToken);
                }
        	
                try
                {
                    return TSqlEmit.Instance.SetEncryptionOption(this.keyword, Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }

        }
    }
}
