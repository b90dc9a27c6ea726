/*
 * Represents a hash partitioning clause as an immutable syntax-tree node with four children: a
 * keyword, an opening parenthesis, a comma-separated sequence of partition key names and a closing
 * parenthesis. The internal constructors reject any null child before delegating to protected
 * constructors that store the children, and the other protected constructors create error nodes
 * from a location, raw text or a single atom. GetSlot and SlotCount expose the children by
 * position 0 to 3, and the nested serializer writes and reads them in that same order. Copy,
 * Replace and the Builder never change a node; they make new ones through SyEmit. Copy and a
 * Builder seeded from a node can replace only the key sequence and reuse that node's keyword and
 * parentheses.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Sybase.Sql.Ast
{

    /// <summary>
    /// Hash Partitioning Scheme 
    /// </summary> 
    public class SyHashPartitioningScheme :
        SyCompound,
        ISyPartitionSpecification,
        ISqlCompound 
    {
        /// <summary>
        /// Hash Keyword Node
        /// </summary>
        public readonly SqlKeyword Hash;
        /// <summary>
        /// LPar Punctuator Node
        /// </summary>
        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// sql name node
        /// </summary>
        public readonly Sequence<SqlName, SqlComma> PartitionKeys;
        /// <summary>
        /// RPar Punctuator Node
        /// </summary>
        public readonly SqlPunctuator Rpar;
        /// <summary>
        /// The name of the node used to represent SyCompound
        /// </summary>
        public const string NodeName = "HashPartitioningScheme";
        /// <summary>
        /// Cached factory instance, null until the Factory property first creates it.
        /// </summary>
        private static NodeFactory factory = null;

        /// <summary>
        /// The unique key for this class
        /// </summary>
        private const long uniqueKey = 639276723919631650L;


        #region Constructors

        /// <summary>
        /// Creates a new instance of the type <see cref="SyHashPartitioningScheme"/> representing sqlcode.
        /// </summary>
        /// <param name="hash">Hash Keyword Node</param>
        /// <param name="lpar">LPar Punctuator Node</param>
        /// <param name="partitionKeys">sql name node</param>
        /// <param name="rpar">RPar Punctuator Node</param>

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        internal SyHashPartitioningScheme(SqlKeyword hash, SqlPunctuator lpar, Sequence<SqlName, SqlComma> partitionKeys, SqlPunctuator rpar)
            : this(MemberValidation(hash, lpar, partitionKeys, rpar) ? hash : null, lpar, partitionKeys, rpar, 0)
        {
        }

        /// <summary>
        /// Checks the children in declaration order and names only the first null one, so with lpar
        /// and rpar both null the exception names "Lpar". It returns true so it can run inside a
        /// constructor initializer, where the conditional then passes hash through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword hash, SqlPunctuator lpar, Sequence<SqlName, SqlComma> partitionKeys, SqlPunctuator rpar)
        {
            string __paramName =
                hash is null ? "Hash" :
                lpar is null ? "Lpar" :
                partitionKeys is null ? "PartitionKeys" :
                rpar is null ? "Rpar" :
                null;
            if (__paramName != null)
                throw new System.ArgumentNullException(__paramName, "SyHashPartitioningScheme must not contain null members.");
            return true;
        }
        /// <summary>
        /// Stores the children without validation; the unused int parameter only separates this
        /// signature from the internal four-argument constructor. The validated constructor and the
        /// serializer both use it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected SyHashPartitioningScheme(SqlKeyword hash, SqlPunctuator lpar, Sequence<SqlName, SqlComma> partitionKeys, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            this.Hash = hash;
            this.Lpar = lpar;
            this.PartitionKeys = partitionKeys;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Creates a new instance of the type <see cref="SyHashPartitioningScheme"/> representing sqlcode.
        /// </summary>
        /// <param name="hash">Hash Keyword Node</param>
        /// <param name="lpar">LPar Punctuator Node</param>
        /// <param name="partitionKeys">sql name node</param>
        /// <param name="rpar">RPar Punctuator Node</param>
        /// <param name="locationInfo">Location information for the node</param>
        [ExcludeFromCodeCoverage]
        internal SyHashPartitioningScheme(SqlKeyword hash, SqlPunctuator lpar, Sequence<SqlName, SqlComma> partitionKeys, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(hash, lpar, partitionKeys, rpar) ? hash : null, lpar, partitionKeys, rpar)
        {
        }

        /// <summary>
        /// Counterpart that carries a location and passes false as the base error flag, marking a
        /// normal node. Putting the location first keeps its signature apart from the internal
        /// overload that takes the location last.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected SyHashPartitioningScheme(ref LocationInfo locationInfo, SqlKeyword hash, SqlPunctuator lpar, Sequence<SqlName, SqlComma> partitionKeys, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            this.Hash = hash;
            this.Lpar = lpar;
            this.PartitionKeys = partitionKeys;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Creates a new instance of the type <see cref="SyHashPartitioningScheme"/>, 
        /// representing an error node.
        /// </summary>
        /// <param name="locationInfo">Location information for the node</param>
        /// <param name="isError">Parameter used to diferentiate this constructor from other
        /// contructors with the same types of parameters.</param>
        [ExcludeFromCodeCoverage]
        protected SyHashPartitioningScheme(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Error node built from raw text atoms; the four readonly children are never assigned and
        /// stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SyHashPartitioningScheme(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: passes true as the base error flag, and all children stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SyHashPartitioningScheme(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Wraps a single atom; the children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SyHashPartitioningScheme(PlainAtom node)
            : base(node) { }

        #endregion

        #region Fields

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SyConstants.HashPartitioningScheme; }
        }

        /// <summary>
        /// Positions must agree with SlotCount and with the serializer order: 0 keyword, 1 opening
        /// parenthesis, 2 key sequence, 3 closing parenthesis. The sequence fills the slot itself
        /// rather than going through slot.Fill, and any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Hash);
                case 1: return slot.Fill(this.Lpar);
                case 2: return this.PartitionKeys.Fill(ref slot);
                case 3: return slot.Fill(this.Rpar);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        #endregion

        #region Public Properties.

        /// <summary>
        /// Factory meant for creation of unitary <see cref="SyHashPartitioningScheme"/> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<SyHashPartitioningScheme, Builder> Factory
        {
            // Creates the NodeFactory on first access and returns the cached one afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #endregion

        #region Public Methods

        #region Copy Methods
        /// <summary>
        /// Emits a new node that reuses this node's keyword and parentheses and takes partitionKeys
        /// only when it is non-null, so a null argument keeps the current sequence. The copy and
        /// the optional token source are then handed to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SyHashPartitioningScheme Copy(Sequence<SqlName, SqlComma> partitionKeys = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SyHashPartitioningScheme copy = SyEmit.Instance.CreateHashPartitioningScheme(Hash, Lpar, partitionKeys ?? PartitionKeys, Rpar);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        #endregion

        #region Replace Methods
        /// <summary>
        /// Applies the replacer context to each child in slot order and emits a new node from the
        /// results, leaving this node as it was.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SyEmit.Instance.CreateHashPartitioningScheme(ctx.Apply(this.Hash), ctx.Apply(this.Lpar), ctx.Apply(this.PartitionKeys), ctx.Apply(this.Rpar));
        }
        #endregion

        #endregion

        #region NodeFactory
        /// <summary>
        /// Provides error nodes from a location or raw text, and builders seeded from an existing
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SyHashPartitioningScheme, Builder>
        {
            protected override SyHashPartitioningScheme CreateErrorNode(ref LocationInfo location)
            {
                return new SyHashPartitioningScheme(ref location);
            }

            protected override SyHashPartitioningScheme CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SyHashPartitioningScheme(text);
            }

            public override Builder CreateBuilder(SyHashPartitioningScheme node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Serializer
        /// <summary>
        /// Exported as a serializer delegate and identified by the class's unique key.
        /// WriteChildren and CreateObject must keep the same order of keyword, parenthesis,
        /// sequence and parenthesis, or a read node would take its children from the wrong
        /// positions.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SyHashPartitioningScheme>
        {
            public override long Key { get { return SyHashPartitioningScheme.uniqueKey; } }
            protected override void WriteChildren(SyHashPartitioningScheme node, SerializerContext ctx)
            {
                        ctx.Write(node.Hash);
                        ctx.Write(node.Lpar);
                        node.PartitionKeys.Serialize(ctx);
                        ctx.Write(node.Rpar);
            }
            protected override SyHashPartitioningScheme CreateObject(SerializerContext ctx)
            {
                // Rebuilds through the unvalidated constructor, so MemberValidation does not run
                // on values read back from the stream.
                return new SyHashPartitioningScheme((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<SqlName, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }
        #endregion

        #region Builder
        /// <summary>
        /// Mutable builder that exposes only the key sequence; the keyword and parentheses cannot
        /// be set here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SyHashPartitioningScheme>
        {
            /// <summary>
            /// Holds a plain sequence and a lazily created sequence builder. When the sequence
            /// builder exists, BuildImpl uses its result instead of partitionKeys.
            /// </summary>
            Sequence<SqlName, SqlComma> partitionKeys;
            SequenceBuilder<SqlName, SqlComma> partitionKeysBuilder;

            public Builder(SyHashPartitioningScheme origin = null)
            : base(origin)
            {
                if (origin != null)
                {
                    this.partitionKeys = origin.PartitionKeys;
                }
            }


            public override int TypeId
            {
                get { return SyConstants.HashPartitioningScheme; }
            }
            /// <summary>
            /// Created on first access from the current partitionKeys, then reused until
            /// PartitionKeys is assigned again.
            /// </summary>
            public SequenceBuilder<SqlName, SqlComma> PartitionKeysBuilder
            {
                get
                {
                    return this.partitionKeysBuilder ?? (this.partitionKeysBuilder = this.CreateSequenceBuilder(this.partitionKeys));
                }
            }

            public Sequence<SqlName, SqlComma> PartitionKeys
            {
                get { return this.partitionKeys; }
                // Assigning marks the builder modified and discards any sequence builder, so edits
                // made earlier through PartitionKeysBuilder are replaced by the new value.
                set
                {
                    this.partitionKeys = value;
                    this.SetModified();
                    this.partitionKeysBuilder = null;
                }
            }
            /// <summary>
            /// With an origin, copies it and keeps its keyword and parentheses. Without one, emits
            /// a fresh node from the keys and the collected comments. Only that second path is
            /// inside the try, so only an ArgumentNullException from emitting is converted by
            /// GetMissingMemberException.
            /// </summary>
            protected override SyHashPartitioningScheme BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(this.partitionKeysBuilder?.Build() ?? this.partitionKeys, CopyTrackerToken);
                try
                {
                    return SyEmit.Instance.HashPartitioningScheme(this.partitionKeysBuilder?.Build() ?? this.partitionKeys, Comments);
                }
                catch (System.ArgumentNullException exc)
                {
                    throw GetMissingMemberException(exc);
                }
            }
        }
        #endregion
    }
}
