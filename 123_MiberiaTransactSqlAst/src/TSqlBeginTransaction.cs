/*
 * Models a T-SQL BEGIN [DISTRIBUTED] TRANSACTION statement as an immutable syntax node that holds
 * the BEGIN keyword, the optional DISTRIBUTED, WITH and MARK keywords and an optional description,
 * while the transaction keyword and name live in the TSqlTransaction base. The node exposes its
 * seven members through an indexed slot protocol, a serializer and a reflective replace step, and
 * each of these walks the members in the same fixed order. New variants come from Copy, which
 * rebuilds the node through TSqlEmit while keeping any member not overridden. The nested Builder
 * holds editable state seeded from an origin node, and BuildImpl turns that state back into a node
 * through Copy or the emitter.
 */
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Describes the SQL <b>BEGIN TRANSACTION</b> and <b>BEGIN DISTRIBUTED TRANSACTION</b> statements in the T-SQL extension.
    /// </summary>
    [Category("Statement - Transaction", true, false)]
    public class TSqlBeginTransaction : TSqlTransaction, IDynamicGrammarElement, ISqlCodeUnit
    {
        /// <summary>
        /// Field <see cref="Begin"/>.
        /// </summary>
        [First]
        public readonly SqlKeyword Begin;

        /// <summary>
        /// Field <see cref="Distributed"/>.
        /// </summary>
        [After(nameof(Begin))]
        public readonly Option<TSqlKeyword> Distributed;

        /// <summary>
        /// Field <see cref="With"/>.
        /// </summary>
        [After(nameof(TransactionName))]
        public readonly Option<SqlKeyword> With;

        /// <summary>
        /// Field <see cref="Mark"/>.
        /// </summary>
        public readonly Option<TSqlKeyword> Mark;

        /// <summary>
        /// Field <see cref="Description"/>.
        /// </summary>
        public readonly Option<SqlExpr> Description;

        /// <summary>
        /// The unique name of this node.
        /// </summary>
        public const string NodeName = "BeginTransaction";

        /// <summary>
        /// Cached NodeFactory instance, created on first read of the Factory property.
        /// </summary>
        static NodeFactory factory;

        /// <inheritdoc/>
        public string GetGrammarElement(IElementsContext elementsContext)
        {
            // Whether DISTRIBUTED was parsed is the only thing that selects the grammar element
            // name, and GetElementKind makes the same choice.
            if (Distributed.HasValue)
            {
                return "BEGIN DISTRIBUTED TRANSACTION";
            }

            return "BEGIN TRANSACTION";
        }

        /// <inheritdoc/>
        public string CodeUnitCategory => "TRANSACTION";

        /// <inheritdoc/>
        public ElementKind GetElementKind() => Distributed.HasValue ? ElementKind.BeginDistributedTransaction : ElementKind.BeginTransaction;

        /// <summary>Constructor for TSqlBeginTransaction.</summary>
        [ExcludeFromCodeCoverage]
        internal TSqlBeginTransaction(SqlKeyword begin, Option<TSqlKeyword> distributed, Option<SqlWorkTransactionKeyword> transaction, Option<SqlName> transactionName, Option<SqlKeyword> @with, Option<TSqlKeyword> mark, Option<SqlExpr> description)
            : this(MemberValidation(begin)?begin:null, distributed, transaction, transactionName, @with, mark, description, 0)
        {
        }

        /// <summary>
        /// Runs inside the constructor initializer's argument list, because statements cannot run
        /// before chaining to another constructor. It returns true so that the ternary
        /// `MemberValidation(begin)?begin:null` passes begin through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword begin)
        {
            // Holds the name of the first null required member, and Begin is the only required
            // member here.
            string argumentNull = null;
            if (begin == null) argumentNull = nameof(Begin);
            // A null BEGIN keyword throws ArgumentNullException with parameter name "Begin". Every
            // optional member is an Option, so it is never checked.
            if (argumentNull != null)  throw new ArgumentNullException(argumentNull, "TSqlBeginTransaction must not contain null members.");

            return true;
        }

        /// <summary>
        /// The trailing int only separates this overload from the validating internal one with the
        /// same leading parameters. This overload performs no null check, and the serializer's
        /// CreateObject calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlBeginTransaction(SqlKeyword begin, Option<TSqlKeyword> distributed, Option<SqlWorkTransactionKeyword> transaction, Option<SqlName> transactionName, Option<SqlKeyword> @with, Option<TSqlKeyword> mark, Option<SqlExpr> description, int __filler): base(transaction, transactionName, 0)
        {
            this.Begin = begin;
            this.Distributed = distributed;
            this.With = @with;
            this.Mark = mark;
            this.Description = description;
        }

        /// <summary>
        /// Validates begin the same way as the plain internal constructor, then forwards the source
        /// location to the protected location-aware overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlBeginTransaction(SqlKeyword begin, Option<TSqlKeyword> distributed, Option<SqlWorkTransactionKeyword> transaction, Option<SqlName> transactionName, Option<SqlKeyword> @with, Option<TSqlKeyword> mark, Option<SqlExpr> description, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(begin)?begin:null, distributed, transaction, transactionName, @with, mark, description)
        {
        }

        /// <summary>
        /// Assigns the members that this class owns and leaves the transaction keyword and name to
        /// the base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlBeginTransaction(ref LocationInfo locationInfo, SqlKeyword begin, Option<TSqlKeyword> distributed, Option<SqlWorkTransactionKeyword> transaction, Option<SqlName> transactionName, Option<SqlKeyword> @with, Option<TSqlKeyword> mark, Option<SqlExpr> description): base(ref locationInfo, transaction, transactionName)
        {
            this.Begin = begin;
            this.Distributed = distributed;
            this.With = @with;
            this.Mark = mark;
            this.Description = description;
        }

        /// <summary>
        /// Builds a node whose members stay unset and whose error state comes from isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlBeginTransaction(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text rather than parsed members, and NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlBeginTransaction(Sequence<PlainAtom> text): base(text)
        {
        }

        /// <summary>
        /// Error node at a source location, with isError passed as true to the base. NodeFactory
        /// uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlBeginTransaction(ref LocationInfo locationInfo): base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Node wrapping a single PlainAtom, with no members assigned here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlBeginTransaction(PlainAtom node): base(node)
        {
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.BeginTransaction;

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices follow source order, from 0 for BEGIN through 6 for the description.
            // SlotCount is 7 to match, and the serializer writes in this same order.
            switch (index)
            {
                // Begin is not an Option, so it fills the slot directly, while each other member
                // fills the slot through its Option.
                case 0: return slot.Fill(Begin);
                case 1: return Distributed.Fill(ref slot);
                case 2: return Transaction.Fill(ref slot);
                case 3: return TransactionName.Fill(ref slot);
                case 4: return With.Fill(ref slot);
                case 5: return Mark.Fill(ref slot);
                case 6: return Description.Fill(ref slot);
            }

            // Any index outside 0 to 6, negative values included, ends up here.
            throw new ArgumentException("Index out of bounds");
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 7;

        /// <summary>
        /// Factory object to create <see cref="TSqlBeginTransaction"/>s.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlBeginTransaction, Builder> Factory
        {
            // The factory is created lazily once and then reused for every later read.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TSqlBeginTransaction, Builder>
        {
            /// <summary>
            /// Parser recovery uses this to get a placeholder node at a location with no valid
            /// members.
            /// </summary>
            protected override TSqlBeginTransaction CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlBeginTransaction(ref location);
            }

            /// <summary>
            /// Placeholder node for text that could not be parsed into members.
            /// </summary>
            protected override TSqlBeginTransaction CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlBeginTransaction(text);
            }

            /// <summary>
            /// Wraps an existing node so its members can be edited and rebuilt.
            /// </summary>
            public override Builder CreateBuilder(TSqlBeginTransaction node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Copies the compound with modified fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TSqlTransaction CopyTransaction(Option<SqlWorkTransactionKeyword>? transaction, Option<SqlName>? transactionName, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            // The base class calls this override when it copies with only its own two members
            // changed. Each null argument below tells Copy to keep this node's current value.
            var transactionLocal = transaction;
            var transactionNameLocal = transactionName;
            var trackerTokenSourceLocal = trackerTokenSource;
            // The null arguments keep DISTRIBUTED, WITH, MARK and the description as they are.
            return Copy(null, transactionLocal, transactionNameLocal, null, null, null, trackerTokenSourceLocal);
        }

        /// <summary>
        /// Copies the compound with modified fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlBeginTransaction Copy(bool? distributed = null, Option<SqlWorkTransactionKeyword>? transaction = null, Option<SqlName>? transactionName = null, bool? with = null, bool? mark = null, Option<SqlExpr>? description = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // For each bool? argument, null keeps the current keyword, true inserts the fixed
            // keyword and false clears it. For example, Copy(distributed: false) on a DISTRIBUTED
            // node leaves Distributed empty, so GetGrammarElement then returns "BEGIN
            // TRANSACTION". For each Option? argument, null keeps the current value, and any
            // supplied Option, even an empty one, replaces it. Begin is not a parameter and is
            // always carried over.
            var result = TSqlEmit.Instance.CreateBeginTransaction(this.Begin, distributed.HasValue?distributed.Value?(Option<TSqlKeyword>)(TSqlKeyword)Keyword.Distributed:Option.Empty:this.Distributed, transaction.HasValue?transaction.Value:this.Transaction, transactionName.HasValue?transactionName.Value:this.TransactionName, with.HasValue?with.Value?(Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.With:Option.Empty:this.With, mark.HasValue?mark.Value?(Option<TSqlKeyword>)(TSqlKeyword)Keyword.Mark:Option.Empty:this.Mark, description.HasValue?description.Value:this.Description);
            // Links the new node to this one through the tracker token source and runs before the
            // result is returned to the caller.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node after passing every member, BEGIN included, through the replacer
        /// context, in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            var localBegin = this.Begin;
            var localDistributed = this.Distributed;
            var localTransaction = this.Transaction;
            var localTransactionName = this.TransactionName;
            var localWith = this.With;
            var localMark = this.Mark;
            var localDescription = this.Description;
            // A new node is emitted each time, and it does not reuse this instance.
            return TSqlEmit.Instance.CreateBeginTransaction(ctx.Apply<SqlKeyword>(localBegin), ctx.Apply<TSqlKeyword>(localDistributed), ctx.Apply<SqlWorkTransactionKeyword>(localTransaction), ctx.Apply<SqlName>(localTransactionName), ctx.Apply<SqlKeyword>(localWith), ctx.Apply<TSqlKeyword>(localMark), ctx.Apply<SqlExpr>(localDescription));
        }

        /// <summary>
        /// The Serializer object for the <see cref="TSqlBeginTransaction"/> type.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer: CompoundSerializer<TSqlBeginTransaction>
        {
            /// <summary>
            /// Identifies this serializer's record type, and its value comes from the uniqueKey
            /// constant.
            /// </summary>
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order must match the read order in CreateObject exactly, or the members
            /// would be deserialized into the wrong fields.
            /// </summary>
            protected override void WriteChildren(TSqlBeginTransaction node, SerializerContext ctx)
            {
                // Begin is written as a bare node because it is always present, while every other
                // member writes its own Option framing.
                ctx.Write(node.Begin);
                node.Distributed.Serialize(ctx);
                node.Transaction.Serialize(ctx);
                node.TransactionName.Serialize(ctx);
                node.With.Serialize(ctx);
                node.Mark.Serialize(ctx);
                node.Description.Serialize(ctx);
            }

            /// <summary>
            /// Reads each member back in the order WriteChildren wrote it.
            /// </summary>
            protected override TSqlBeginTransaction CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so a deserialized node skips the null check on
                // Begin.
                return new TSqlBeginTransaction((SqlKeyword)ctx.Read(), Option<TSqlKeyword>.Read(ctx), Option<SqlWorkTransactionKeyword>.Read(ctx), Option<SqlName>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<TSqlKeyword>.Read(ctx), Option<SqlExpr>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Serialization key that the Serializer.Key property returns.
        /// </summary>
        const long uniqueKey = 639276723842448348L;

        /// <summary>
        /// The Builder class for the <see cref="TSqlBeginTransaction"/> type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<TSqlBeginTransaction>
        {
            /// <summary>Constructor for Builder.</summary>
            public Builder(TSqlBeginTransaction origin = null) : base(origin)
            {
                // Without an origin, every field stays unset, and BuildImpl then creates a fresh
                // node through the emitter instead of copying.
                if (origin != null)
                {
                    // Each keyword option becomes true only when it is present. A missing keyword
                    // leaves the field null, and null later means keep the origin's value.
                    if (origin.Distributed.HasValue)
                    {
                        this.distributed = origin.Distributed.HasValue;
                    }
                    if (origin.Transaction.HasValue)
                    {
                        this.transaction = origin.Transaction.Value;
                    }
                    if (origin.TransactionName.HasValue)
                    {
                        // The name is stored as a plain value with no nested builder, so
                        // GetTransactionNameBuilder decides whether editing needs one.
                        this.transactionName.Value = origin.TransactionName.Value;
                    }
                    if (origin.With.HasValue)
                    {
                        this.with = origin.With.HasValue;
                    }
                    if (origin.Mark.HasValue)
                    {
                        this.mark = origin.Mark.HasValue;
                    }
                    if (origin.Description.HasValue)
                    {
                        // The description is seeded the same way as the name, as a plain value in
                        // its Member holder.
                        this.description.Value = origin.Description.Value;
                    }
                }
            }

            /// <inheritdoc/>
            public override int TypeId => TSqlConstants.BeginTransaction;

            /// <summary>
            /// A null value means unset, while true or false is an explicit request to add or drop
            /// DISTRIBUTED when the node is built.
            /// </summary>
            bool? distributed;

            /// <summary>
            /// Property <see cref="Distributed"/> that gets or sets a <see cref="bool"/>.
            /// </summary>
            public bool? Distributed
            {
                get
                {
                    return this.distributed;
                }
                set
                {
                    this.distributed = value;
                    // Marks the builder as changed so that the edit is taken into account when the
                    // node is built.
                    SetModified();
                }
            }

            /// <summary>
            /// A null value means unset. When building from an origin, null keeps the origin's
            /// transaction keyword.
            /// </summary>
            SqlWorkTransactionKeyword transaction;

            /// <summary>
            /// Property <see cref="Transaction"/> that gets or sets a <see cref="SqlWorkTransactionKeyword"/>.
            /// </summary>
            public SqlWorkTransactionKeyword Transaction
            {
                get
                {
                    return this.transaction;
                }
                set
                {
                    this.transaction = value;
                    SetModified();
                }
            }

            /// <summary>
            /// Holds either a plain SqlName or a nested builder, and BuildImpl builds the nested
            /// builder in preference to the plain value.
            /// </summary>
            Member<SqlName> transactionName;

            /// <summary>
            /// Property <see cref="TransactionName"/> that gets or sets a <see cref="SqlName"/>.
            /// </summary>
            public SqlName TransactionName
            {
                get
                {
                    return this.transactionName.Value;
                }
                set
                {
                    // The Member holder handles the assignment itself, unlike the bool properties,
                    // which call SetModified directly.
                    this.transactionName.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gets the builder for the property <see cref="TransactionName"/>.
            /// </summary>
            public TBuilder GetTransactionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a nested builder for the name obtained through the given factory,
                // working on the field by reference so the builder's own holder is updated.
                return GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.transactionName);
            }

            /// <summary>
            /// Sets the builder for the property <see cref="TransactionName"/>.
            /// </summary>
            public void SetTransactionNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                // Replaces the name's nested builder, casting to the base node type that the
                // holder stores.
                this.transactionName.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            /// <summary>
            /// Gets the <see cref="MemberProxy{TNode}"/> for the property <see cref="TransactionName"/>.
            /// </summary>
            public MemberProxy<SqlName> GetTransactionNameSlot()
            {
                // The static lambda returns a reference to the field, so the proxy reads and
                // writes this builder's own holder and not a copy.
                return CreateMemberProxy(this, static builder => ref builder.transactionName);
            }

            /// <summary>
            /// A null value keeps the origin's WITH keyword, true adds it and false removes it.
            /// </summary>
            bool? with;

            /// <summary>
            /// Property <see cref="With"/> that gets or sets a <see cref="bool"/>.
            /// </summary>
            public bool? With
            {
                get
                {
                    return this.with;
                }
                set
                {
                    this.with = value;
                    SetModified();
                }
            }

            /// <summary>
            /// A null value keeps the origin's MARK keyword, true adds it and false removes it.
            /// </summary>
            bool? mark;

            /// <summary>
            /// Property <see cref="Mark"/> that gets or sets a <see cref="bool"/>.
            /// </summary>
            public bool? Mark
            {
                get
                {
                    return this.mark;
                }
                set
                {
                    this.mark = value;
                    SetModified();
                }
            }

            /// <summary>
            /// Holds either a plain description expression or a nested builder for one.
            /// </summary>
            Member<SqlExpr> description;

            /// <summary>
            /// Property <see cref="Description"/> that gets or sets a <see cref="SqlExpr"/>.
            /// </summary>
            public SqlExpr Description
            {
                get
                {
                    return this.description.Value;
                }
                set
                {
                    // Goes through the Member holder the same way as the TransactionName setter.
                    this.description.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gets the builder for the property <see cref="Description"/>.
            /// </summary>
            public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a nested builder for the description, obtained through the given factory
                // and stored in the description holder.
                return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.description);
            }

            /// <summary>
            /// Sets the builder for the property <see cref="Description"/>.
            /// </summary>
            public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                // Swaps in an externally created builder for the description.
                this.description.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            /// <summary>
            /// Gets the <see cref="MemberProxy{TNode}"/> for the property <see cref="Description"/>.
            /// </summary>
            public MemberProxy<SqlExpr> GetDescriptionSlot()
            {
                // Proxy bound by reference to the description holder.
                return CreateMemberProxy(this, static builder => ref builder.description);
            }

            /// <inheritdoc/>
            protected override TSqlBeginTransaction BuildImpl()
            {
                // With an origin, the node is rebuilt through Copy. Without one, a new statement
                // is emitted from the builder fields.
                if (Origin != null)
                {
                    // Transaction is passed as null when unset so that Copy keeps the origin's
                    // keyword. The name and description are always passed as values, so they
                    // replace the origin's members with whatever the builder holds.
                    return Origin.Copy(this.distributed, this.transaction==null?(Option<SqlWorkTransactionKeyword>?)null:(Option<SqlWorkTransactionKeyword>)this.transaction, (Option<SqlName>?)Option.New((this.transactionName.Builder?.Build()) ?? this.transactionName.Value), this.with, this.mark, (Option<SqlExpr>?)Option.New((this.description.Builder?.Build()) ?? this.description.Value), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Null bools and members are handed to the emitter as they are, together
                        // with the builder's Comments.
                        return TSqlEmit.Instance.BeginTransaction(this.distributed, this.transaction, (this.transactionName.Builder?.Build()) ?? this.transactionName.Value, this.with, this.mark, (this.description.Builder?.Build()) ?? this.description.Value, Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        // Turns the emitter's null-argument failure into the builder's
                        // missing-member exception.
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
