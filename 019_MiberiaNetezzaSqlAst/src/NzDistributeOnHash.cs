/*
 * Defines a syntax-tree node with two children: an optional hash keyword, held in an Option that
 * may be empty, and a required column-name list. The node can stand as an INzDistributeOnType. The
 * internal constructors null-check only the column list and take the Option as given. GetSlot, the
 * serializer and Replace visit the children in the order Hash, HashColumns. Copy and the Builder
 * express the keyword as a three-state bool?: null keeps the current keyword, true uses the Hash
 * keyword, and false drops it.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using Miberia.Pg.Sql.Ast;

namespace Miberia.Netezza.Sql.Ast
{
    public class NzDistributeOnHash
    : NzCompound, INzDistributeOnType, INzCompound, IPgCompound
    {
        /// <summary>
        /// Slot 0. An empty Option means the node carries no hash keyword, which the constructors
        /// allow.
        /// </summary>
        public readonly Option<SqlKeyword> Hash;
        /// <summary>
        /// Slot 1, and the only member that MemberValidation checks.
        /// </summary>
        public readonly SqlColumnNameList HashColumns;

        public const string NodeName = "DistributeOnHash";
        private const long uniqueKey = 639276723820744836L;

        /// <summary>
        /// Throws ArgumentNullException naming HashColumns when the list is null. Otherwise it
        /// returns true, so it can run inside a constructor initializer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Critical Code Smell", "S4581:Use a different method to create a new instance of 'NzDistributeOnHash', this default constructor will be marked as obsolete.", Justification = "Generated code")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlColumnNameList hashColumns)
        {
            if (hashColumns == null)
            {
                throw new ArgumentNullException(nameof(HashColumns), "NzDistributeOnHash must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Validates the column list, then passes both values to the unchecked filler overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal NzDistributeOnHash(Option<SqlKeyword> hash, SqlColumnNameList hashColumns)
        : this(hash, MemberValidation(hashColumns) ? hashColumns : default, 0)
        {
        }

        /// <summary>
        /// Applies the same check, then records the source location through the non-error base
        /// constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal NzDistributeOnHash(Option<SqlKeyword> hash, SqlColumnNameList hashColumns, ref LocationInfo locationInfo)
        : this(ref locationInfo, hash, MemberValidation(hashColumns) ? hashColumns : default)
        {
        }

        /// <summary>
        /// Stores both values unchecked. The serializer creates nodes through this overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected NzDistributeOnHash(Option<SqlKeyword> hash, SqlColumnNameList hashColumns, int filler)
        : base(0)
        {
            this.Hash = hash;
            this.HashColumns = hashColumns;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected NzDistributeOnHash(ref LocationInfo locationInfo, Option<SqlKeyword> hash, SqlColumnNameList hashColumns)
        : base(ref locationInfo, false)
        {
            this.Hash = hash;
            this.HashColumns = hashColumns;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected NzDistributeOnHash(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {}

        /// <summary>
        /// Initializes the nodes texts.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal NzDistributeOnHash(Sequence<PlainAtom> text)
        : base(text)
        {}

        /// <summary>
        /// Error node used by NodeFactory: isError is forced to true and neither child is set, so
        /// HashColumns stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal NzDistributeOnHash(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
        {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected NzDistributeOnHash(PlainAtom node)
        : base(node)
        {}

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1199:Nested code blocks should not be used", Justification = "Generated code")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Minor Code Smell", "S104:Files should not have too many lines of code", Justification = "Generated code")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return NzConstants.DistributeOnHash; } }

        /// <summary>
        /// Slot 0 is filled by the Option itself, which handles the case where the keyword is
        /// absent. Slot 1 holds the column list, and SlotCount is 2 to match.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                  return this.Hash.Fill(ref slot);
                case 1:
                  return slot.Fill(HashColumns);
            }

            throw new ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Gets the factory of this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<NzDistributeOnHash, Builder> Factory
        {
            // Created on first access and cached in the static field for later reads.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        private static NodeFactory factory = null;

        /// <summary>
        /// Creates a copy instance, sharing its child nodes, but not its own properties.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public NzDistributeOnHash Copy(bool? hash = null, SqlColumnNameList hashColumns = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null hash keeps this.Hash, true puts in Keyword.Hash, and false gives
            // Option.Empty; a null hashColumns keeps the current list. For example, Copy(false)
            // keeps the columns and drops the keyword, while Copy(true) on a node that already has
            // one swaps in Keyword.Hash.
            var copy = NzEmit.Instance.CreateDistributeOnHash(hash == null ? this.Hash : hash.Value ? (SqlKeyword)AnsiSql.AST.Keyword.Hash : Option.Empty, hashColumns ?? this.HashColumns);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Runs the replacer over the keyword Option and then the column list, in slot order.
            return NzEmit.Instance.CreateDistributeOnHash(ctx.Apply<SqlKeyword>(this.Hash), ctx.Apply<SqlColumnNameList>(this.HashColumns));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory
        : Factory<NzDistributeOnHash, Builder>
        {
            protected override NzDistributeOnHash CreateErrorNode(ref LocationInfo location)
            {
                return new NzDistributeOnHash(ref location);
            }

            protected override NzDistributeOnHash CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new NzDistributeOnHash(text);
            }

            /// <summary>
            /// Creates a new builder, that is initialized with the given node.
            /// </summary>
            public override Builder CreateBuilder(NzDistributeOnHash node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The serializer of the node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
        : CompoundSerializer<NzDistributeOnHash>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The Option writes itself, including the empty case, before the list is written.
            /// CreateObject reads back in the same order.
            /// </summary>
            protected override void WriteChildren(NzDistributeOnHash node, SerializerContext ctx)
            {
                node.Hash.Serialize(ctx);
                ctx.Write(node.HashColumns);
            }

            protected override NzDistributeOnHash CreateObject(SerializerContext ctx)
            {
                // Uses the filler overload, so a null column list read from the data is not
                // rejected.
                return new NzDistributeOnHash
                       (
                        hash: Option<SqlKeyword>.Read(ctx)
                       ,
                        hashColumns: (SqlColumnNameList)ctx.Read()
                       ,
                        filler: 0
                       );
            }
        }

        /// <summary>
        /// The builder of this node.
        /// It has all components writable and can produce a new node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder
        : CompoundBuilder<NzDistributeOnHash>
        {
            /// <summary>
            /// Three-state flag passed to Copy or NzEmit. It stays null until an origin with the
            /// keyword or the Hash setter sets it.
            /// </summary>
            private bool? hash;
            private Member<SqlColumnNameList> hashColumns;

            public Builder(NzDistributeOnHash origin = null)
            : base(origin)
            {
                if (origin != null)
                {
                    // Only an origin that has the keyword sets the flag, and sets it to true. An
                    // origin without one leaves it null rather than false, and Copy treats null as
                    // keeping the empty Option.
                    if (origin.Hash.HasValue)
                    {
                        this.hash = origin.Hash.HasValue;
                    }

                    this.hashColumns.Value = origin.HashColumns;
                }
            }

            [System.Diagnostics.CodeAnalysis.SuppressMessage("Minor Code Smell", "S2325:Make 'TypeId' a static method.", Justification = "Generated code")]
            public override int TypeId
            {
                get
                {
                    return NzConstants.DistributeOnHash;
                }
            }
    
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design","CA1309:UseOrdinalStringComparison", Justification="Generated code")]
            public bool? Hash
            {
                get { return this.hash; }
                // Accepts null, which for an origin-based build means the keyword is left as it
                // is, and marks the builder modified.
                set { this.hash = value; this.SetModified(); }
            }

            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design","CA1309:UseOrdinalStringComparison", Justification="Generated code")]
            public SqlColumnNameList HashColumns
            {
                get { return this.hashColumns.Value; }
                // Rejects null with ArgumentNullException before the value reaches SetValue.
                set { this.hashColumns.SetValue(value ?? throw new ArgumentNullException(nameof(value), "HashColumns value can't be null."), this); }
            }

            /// <summary>
            /// Creates a nested builder for the column list with the given factory and ties it to
            /// the hashColumns member.
            /// </summary>
            public TBuilder GetHashColumnsBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
            where TNode : SqlColumnNameList
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.hashColumns);
            }

            /// <summary>
            /// Convenience overload that uses SqlColumnNameList's own factory.
            /// </summary>
            public SqlColumnNameList.Builder GetHashColumnsBuilder()
            {
                return this.GetHashColumnsBuilder(SqlColumnNameList.Factory);
            }

            public void SetHashColumnsBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlColumnNameList
            {
                this.hashColumns.SetBuilder(builder, this);
            }

            public MemberProxy<SqlColumnNameList> GetHashColumnsSlot()
            {
                return CreateMemberProxy<Builder, SqlColumnNameList>(this, _ => ref _.hashColumns);
            }

            /// <summary>
            /// In both branches, a nested column-list builder, if attached, is built and takes
            /// precedence over the stored list.
            /// </summary>
            protected override NzDistributeOnHash BuildImpl()
            {
                if (Origin != null)
                {
                    // With the flag still null and no nested builder, the copy keeps the origin's
                    // keyword and takes the stored list, which starts as the origin's.
                    return Origin.Copy(this.hash, this.hashColumns.Builder?.Build() ?? this.hashColumns.Value, this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, NzEmit gets the flag, the list and the comments. An
                        // ArgumentNullException it throws becomes a missing-member exception.
                        return NzEmit.Instance.DistributeOnHash(this.hash, this.hashColumns.Builder?.Build() ?? this.hashColumns.Value, this.Comments);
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
