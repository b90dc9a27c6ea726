/*
 * Represents the encryption type option as an immutable syntax-tree node of three required
 * members: the encryption type keyword, the equals operator and a
 * TSqlRandomizedDeterministicKeyword. The internal constructors check that none is null, while the
 * protected filler constructor used by deserialization assigns them unchecked. GetSlot and
 * SlotCount expose the children in a fixed order that the nested Serializer also writes and reads.
 * Copy and Replace build new nodes through TSqlEmit, and the nested Builder edits only the
 * keyword, copying from an origin node when there is one and otherwise asking TSqlEmit for a new
 * node.
 */
namespace Miberia.Transact.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// Class inheriting from <see cref="TSqlCompound"/> and
    /// acting as a syntactic construct for the Encryption_Type_Equals
    /// </summary>
    /// <example>
    /// The following example shows how to create a syntactic construct
    /// <code>
    /// AstNodesDOM_General_TSql130Parser_Operations_CreateIndexIndexOptions_EncryptionTypeEquals = 
    /// TSqlEmit.EncryptionTypeEquals(AstNodesDOM_General_TSql130Parser_Operations_CreateIndexIndexOptions_Encryption_Type, AstNodesDOM_General_TSql130Parser_Operations_CreateIndexIndexOptions_Equals, AstNodesDOM_General_TSql130Parser_Operations_CreateIndexIndexOptions_RandomizedDeterministicKeyword);
    /// </code>
    /// <para type="grammar">
    /// Syntax:
    /// Encryption_Type = { RANDOMIZED | DETERMINISTIC }    
    /// Arguments
    /// </para>
    /// </example>
    [ExcludeFromCodeCoverage]
    public class TSqlEncryptionTypeEquals : TSqlCompound
    {
        ///<summary>
        /// Node name associated with <see cref="TSqlEncryptionTypeEquals"/>
        ///</summary>
        public const string NodeName = "EncryptionTypeEquals";
        ///<summary>
        /// Member for encryption_Type.
        ///</summary>
        public readonly TSqlKeyword Encryption_Type;
        ///<summary>
        /// Member for equal.
        ///</summary>
        public readonly SqlOperator Equal;
        ///<summary>
        /// Member for keyword.
        ///</summary>
        public readonly TSqlRandomizedDeterministicKeyword Keyword;
        /// <summary>
        /// Initializes a new instance of <c>TSqlEncryptionTypeEquals</c>, validating that the required members are not null.
        /// </summary>
        internal TSqlEncryptionTypeEquals(TSqlKeyword encryption_Type, SqlOperator equal, TSqlRandomizedDeterministicKeyword keyword) : this(MemberValidation(encryption_Type, equal, keyword) ? encryption_Type : default, equal, keyword, default(int))
        {
        }
        /// <summary>
        /// Checks members in order and throws ArgumentNullException naming the first null one; if
        /// encryption_Type and keyword are both null, the parameter name is Encryption_Type.
        /// Returning true lets the call sit in the conditional of a constructor initializer, so
        /// validation runs before the chained constructor assigns fields.
        /// </summary>
        private static Boolean MemberValidation(TSqlKeyword encryption_Type, SqlOperator equal, TSqlRandomizedDeterministicKeyword keyword)
        {
            string nullMember = null;
            if((encryption_Type == null)) nullMember = "Encryption_Type";
            else if((equal == null)) nullMember = "Equal";
            else if((keyword == null)) nullMember = "Keyword";
            if(nullMember != null) throw new ArgumentNullException(nullMember, "TSqlEncryptionTypeEquals must not contain null members.");
            return true;
        }
        /// <summary>
        /// Protected constructor to be used by Builder classes. This constructor bypass the reference tracking overhead.
        /// </summary>
        protected TSqlEncryptionTypeEquals(TSqlKeyword encryption_Type, SqlOperator equal, TSqlRandomizedDeterministicKeyword keyword, int __filler) : base(default(int))
        {
            // Assigns without checks; the Serializer's CreateObject passes 0 as the filler to
            // reach this constructor.
            this.Encryption_Type = encryption_Type;
            this.Equal = equal;
            this.Keyword = keyword;
        }
        /// <summary>
        /// Validates like the first internal constructor and also keeps the source location.
        /// </summary>
        internal TSqlEncryptionTypeEquals(TSqlKeyword encryption_Type, SqlOperator equal, TSqlRandomizedDeterministicKeyword keyword, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(encryption_Type, equal, keyword) ? encryption_Type : default, equal, keyword)
        {
        }
        /// <summary>
        /// False is the base's error flag, so this gives a well-formed node with a source location.
        /// </summary>
        protected TSqlEncryptionTypeEquals(ref LocationInfo locationInfo, TSqlKeyword encryption_Type, SqlOperator equal, TSqlRandomizedDeterministicKeyword keyword) : base(ref locationInfo, false)
        {
            this.Encryption_Type = encryption_Type;
            this.Equal = equal;
            this.Keyword = keyword;
        }
        protected TSqlEncryptionTypeEquals(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Error node from raw text, created by NodeFactory; its members are never assigned.
        /// </summary>
        protected internal TSqlEncryptionTypeEquals(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Error node at a location, flagged with true; NodeFactory.CreateErrorNode uses it.
        /// </summary>
        protected internal TSqlEncryptionTypeEquals(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        protected TSqlEncryptionTypeEquals(PlainAtom node) : base(node)
        {
        }
        protected override int AstType
        {
            get
            {
                // Builder.TypeId returns the same constant.
                return TSqlConstants.EncryptionTypeEquals;
            }
        }
        /// <summary>
        /// Index 0 is the encryption type keyword, 1 the equals operator and 2 the keyword; any
        /// other index throws ArgumentException, matching the SlotCount of 3.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return slot.Fill((Atom)this.Encryption_Type);
                case 1:
                    return slot.Fill((Atom)this.Equal);
                case 2:
                    return slot.Fill((Atom)this.Keyword);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }
        /// <summary>
        /// Returns the factory singleton associated with this AST Node type.
        /// </summary>
        public static Factory<TSqlEncryptionTypeEquals, Builder> Factory
        {
            get
            {
                // Created on first access and kept in the static field for later calls.
                return TSqlEncryptionTypeEquals.factory ?? (TSqlEncryptionTypeEquals.factory = new NodeFactory());
            }
        }
        /// <summary>
        /// Creation of a copy of <see cref="TSqlEncryptionTypeEquals"/>
        /// </summary>
        public TSqlEncryptionTypeEquals Copy(TSqlRandomizedDeterministicKeyword keyword = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // A null keyword keeps this node's Keyword, and the encryption type keyword and
            // operator are always reused. This test uses == without an object cast, so any ==
            // overload on the keyword type applies.
            var copy = TSqlEmit.Instance.CreateEncryptionTypeEquals(this.Encryption_Type, this.Equal, keyword == null ? this.Keyword : keyword);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to each member and creates a new node from the results,
            // because the fields are readonly.
            return TSqlEmit.Instance.CreateEncryptionTypeEquals(ctx.Apply(this.Encryption_Type), ctx.Apply(this.Equal), ctx.Apply(this.Keyword));
        }
        new private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key for this node type.
        /// </summary>
        const long uniqueKey = 639276723842167766L;
        /// <summary>
        /// Supplies error nodes, from a location or raw text, and builders seeded from an existing
        /// node, for the static Factory property.
        /// </summary>
        private class NodeFactory : Factory<TSqlEncryptionTypeEquals, Builder>
        {
            protected override TSqlEncryptionTypeEquals CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlEncryptionTypeEquals(ref location);
            }
            protected override TSqlEncryptionTypeEquals CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlEncryptionTypeEquals(text);
            }
            public override Builder CreateBuilder(TSqlEncryptionTypeEquals node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// The serializer class for serialization and deserialization support of the TSqlEncryptionTypeEquals class
        /// </summary>        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlEncryptionTypeEquals>
        {
            public override long Key
            {
                get
                {
                    return TSqlEncryptionTypeEquals.uniqueKey;
                }
            }
            protected override void WriteChildren(TSqlEncryptionTypeEquals node, SerializerContext ctx)
            {
                // Write order must match the read order in CreateObject, or children would be
                // assigned to the wrong members.
                ctx.Write(node.Encryption_Type);
                ctx.Write(node.Equal);
                ctx.Write(node.Keyword);
            }
            protected override TSqlEncryptionTypeEquals CreateObject(SerializerContext ctx)
            {
                // Reads members in write order and builds through the unchecked filler
                // constructor, so deserialization skips MemberValidation.
                return new TSqlEncryptionTypeEquals((TSqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (TSqlRandomizedDeterministicKeyword)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Supports construction of <see cref="TSqlEncryptionTypeEquals"/> via <see cref="TSqlEmit"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlEncryptionTypeEquals>
        {
            /// <summary>
            /// The keyword is the only editable member; the other two come from the origin on copy,
            /// and BuildImpl does not pass them when building fresh.
            /// </summary>
            TSqlRandomizedDeterministicKeyword keyword;
            public Builder(TSqlEncryptionTypeEquals origin = default) : base(origin)
            {
                if((origin != null))
                {
                    // Copying the origin's keyword means building with no changes reproduces the
                    // origin's keyword.
                    this.keyword = origin.Keyword;
                }
            }
            public override int TypeId
            {
                get
                {
                    return TSqlConstants.EncryptionTypeEquals;
                }
            }
            /// <summary>
            /// Gets or sets the constraint keyword (Randomized or Deterministic) used during the EncryptionTypeEquals construction.
            /// </summary>
            public TSqlRandomizedDeterministicKeyword Keyword
            {
                get
                {
                    return this.keyword;
                }
                set
                {
                    // Null is refused only without an origin; with one, a null keyword passed to
                    // Copy keeps the origin's keyword.
                    if((object)this.Origin == null && (object)value == null) throw new ArgumentNullException("value", "Keyword value can't be null.");
                    this.keyword = value;
                    this.SetModified();
                }
            }
            protected override TSqlEncryptionTypeEquals BuildImpl()
            {
                // With an origin, returns Copy with the current keyword and the copy tracker
                // token.
                if(((object)this.Origin != null)) return this.Origin.Copy(keyword, this.CopyTrackerToken);
                try
                {
                    // Without an origin, TSqlEmit builds a new node from the keyword and the
                    // builder's comments.
                    return TSqlEmit.Instance.EncryptionTypeEquals(keyword, this.Comments);
                }
                catch(ArgumentNullException exception)
                {
                    // Rethrows the ArgumentNullException as the exception
                    // GetMissingMemberException returns for it.
                    throw this.GetMissingMemberException(exception);
                }
            }
        }
    }
}
