#pragma warning disable 1591
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;


using Miberia.AnsiSql.AST;

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Transact.Sql.Ast
{
    using AnsiSql = Miberia.AnsiSql.AST;
    /// <summary>
    /// TSql AST class TSqlColumnEncryptedOption.
    /// </summary>
    public class TSqlColumnEncryptedOption : TSqlCompound, ISqlColumnDefinitionOption, ISqlOrderSensitiveOption
    {
        /// <summary>
        /// The value of the Encrypted slot.
        /// </summary>
        public readonly TSqlKeyword Encrypted;

        /// <summary>
        /// The value of the With slot.
        /// </summary>
        public readonly AnsiSql.SqlKeyword With;

        /// <summary>
        /// The value of the Lpar slot.
        /// </summary>
        public readonly AnsiSql.SqlPunctuator Lpar;

        /// <summary>
        /// The value of the ColumnEquals slot.
        /// </summary>
        public readonly TSqlKeywordEqualsExpr ColumnEquals;

        /// <summary>
        /// The value of the Comma slot.
        /// </summary>
        public readonly AnsiSql.SqlPunctuator Comma;

        /// <summary>
        /// The value of the EncryptionEquals slot.
        /// </summary>
        public readonly TSqlEncryptionTypeEquals EncryptionEquals;

        /// <summary>
        /// The value of the Comma2 slot.
        /// </summary>
        public readonly AnsiSql.SqlPunctuator Comma2;

        /// <summary>
        /// The value of the AlgorithmEquals slot.
        /// </summary>
        public readonly TSqlKeywordEqualsExpr AlgorithmEquals;

        /// <summary>
        /// The value of the Rpar slot.
        /// </summary>
        public readonly AnsiSql.SqlPunctuator Rpar;

        /// <summary>
        /// The node type name, as it appears in XML representations.
        /// </summary>
        public const string NodeName = "ColumnEncryptedOption";
    

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlColumnEncryptedOption"/> class.
        /// </summary>
        /// <param name="encrypted"> The value for the <see cref="Encrypted"/> slot. </param>
        /// <param name="with"> The value for the <see cref="With"/> slot. </param>
        /// <param name="lpar"> The value for the <see cref="Lpar"/> slot. </param>
        /// <param name="columnEquals"> The value for the <see cref="ColumnEquals"/> slot. </param>
        /// <param name="comma"> The value for the <see cref="Comma"/> slot. </param>
        /// <param name="encryptionEquals"> The value for the <see cref="EncryptionEquals"/> slot. </param>
        /// <param name="comma2"> The value for the <see cref="Comma2"/> slot. </param>
        /// <param name="algorithmEquals"> The value for the <see cref="AlgorithmEquals"/> slot. </param>
        /// <param name="rpar"> The value for the <see cref="Rpar"/> slot. </param>
        [ExcludeFromCodeCoverage]
        internal TSqlColumnEncryptedOption(TSqlKeyword encrypted, AnsiSql.SqlKeyword with, AnsiSql.SqlPunctuator lpar, TSqlKeywordEqualsExpr columnEquals, AnsiSql.SqlPunctuator comma, TSqlEncryptionTypeEquals encryptionEquals, AnsiSql.SqlPunctuator comma2, TSqlKeywordEqualsExpr algorithmEquals, AnsiSql.SqlPunctuator rpar)
            : this(MemberValidation(encrypted, with, lpar, columnEquals, comma, encryptionEquals, comma2, algorithmEquals, rpar) ? encrypted : default(TSqlKeyword), with, lpar, columnEquals, comma, encryptionEquals, comma2, algorithmEquals, rpar, 0)
        {
        }
    
        /// <summary>
        /// Checks all nine children for null and throws ArgumentNullException naming the first
        /// missing slot. The checks run in slot order, from Encrypted through Rpar. The
        /// constructors call it inside a conditional only so that it runs before the chained
        /// constructor. It never returns false, so the default(TSqlKeyword) branch in those calls
        /// is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlKeyword encrypted, AnsiSql.SqlKeyword with, AnsiSql.SqlPunctuator lpar, TSqlKeywordEqualsExpr columnEquals, AnsiSql.SqlPunctuator comma, TSqlEncryptionTypeEquals encryptionEquals, AnsiSql.SqlPunctuator comma2, TSqlKeywordEqualsExpr algorithmEquals, AnsiSql.SqlPunctuator rpar)
        {
            if (encrypted == null)
            {
                throw new System.ArgumentNullException("Encrypted", "TSqlColumnEncryptedOption must not contain null members.");
            }
            if (with == null)
            {
                throw new System.ArgumentNullException("With", "TSqlColumnEncryptedOption must not contain null members.");
            }
            if (lpar == null)
            {
                throw new System.ArgumentNullException("Lpar", "TSqlColumnEncryptedOption must not contain null members.");
            }
            if (columnEquals == null)
            {
                throw new System.ArgumentNullException("ColumnEquals", "TSqlColumnEncryptedOption must not contain null members.");
            }
            if (comma == null)
            {
                throw new System.ArgumentNullException("Comma", "TSqlColumnEncryptedOption must not contain null members.");
            }
            if (encryptionEquals == null)
            {
                throw new System.ArgumentNullException("EncryptionEquals", "TSqlColumnEncryptedOption must not contain null members.");
            }
            if (comma2 == null)
            {
                throw new System.ArgumentNullException("Comma2", "TSqlColumnEncryptedOption must not contain null members.");
            }
            if (algorithmEquals == null)
            {
                throw new System.ArgumentNullException("AlgorithmEquals", "TSqlColumnEncryptedOption must not contain null members.");
            }
            if (rpar == null)
            {
                throw new System.ArgumentNullException("Rpar", "TSqlColumnEncryptedOption must not contain null members.");
            }
            return true;
        }

#pragma warning restore 1591
        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlColumnEncryptedOption"/> class.
        /// </summary>
        /// <param name="encrypted"> The value for the <see cref="Encrypted"/> slot. </param>
        /// <param name="with"> The value for the <see cref="With"/> slot. </param>
        /// <param name="lpar"> The value for the <see cref="Lpar"/> slot. </param>
        /// <param name="columnEquals"> The value for the <see cref="ColumnEquals"/> slot. </param>
        /// <param name="comma"> The value for the <see cref="Comma"/> slot. </param>
        /// <param name="encryptionEquals"> The value for the <see cref="EncryptionEquals"/> slot. </param>
        /// <param name="comma2"> The value for the <see cref="Comma2"/> slot. </param>
        /// <param name="algorithmEquals"> The value for the <see cref="AlgorithmEquals"/> slot. </param>
        /// <param name="rpar"> The value for the <see cref="Rpar"/> slot. </param>
        /// <param name="__filler"> Argument used to distinguish this constructor from the external constructor.</param>
        [ExcludeFromCodeCoverage]
        protected TSqlColumnEncryptedOption(TSqlKeyword encrypted, AnsiSql.SqlKeyword with, AnsiSql.SqlPunctuator lpar, TSqlKeywordEqualsExpr columnEquals, AnsiSql.SqlPunctuator comma, TSqlEncryptionTypeEquals encryptionEquals, AnsiSql.SqlPunctuator comma2, TSqlKeywordEqualsExpr algorithmEquals, AnsiSql.SqlPunctuator rpar, int __filler)
            : base(0)
        {
            // Stores the children without any checks. Only the validated constructors and the
            // serializer reach this constructor, through the int overload.
            this.Encrypted = encrypted;
            this.With = with;
            this.Lpar = lpar;
            this.ColumnEquals = columnEquals;
            this.Comma = comma;
            this.EncryptionEquals = encryptionEquals;
            this.Comma2 = comma2;
            this.AlgorithmEquals = algorithmEquals;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlColumnEncryptedOption"/> class.
        /// </summary>
        /// <param name="encrypted"> The value for the <see cref="Encrypted"/> slot. </param>
        /// <param name="with"> The value for the <see cref="With"/> slot. </param>
        /// <param name="lpar"> The value for the <see cref="Lpar"/> slot. </param>
        /// <param name="columnEquals"> The value for the <see cref="ColumnEquals"/> slot. </param>
        /// <param name="comma"> The value for the <see cref="Comma"/> slot. </param>
        /// <param name="encryptionEquals"> The value for the <see cref="EncryptionEquals"/> slot. </param>
        /// <param name="comma2"> The value for the <see cref="Comma2"/> slot. </param>
        /// <param name="algorithmEquals"> The value for the <see cref="AlgorithmEquals"/> slot. </param>
        /// <param name="rpar"> The value for the <see cref="Rpar"/> slot. </param>
        /// <param name="locationInfo"> The location information for this node.</param>
        [ExcludeFromCodeCoverage]
        internal TSqlColumnEncryptedOption(TSqlKeyword encrypted, AnsiSql.SqlKeyword with, AnsiSql.SqlPunctuator lpar, TSqlKeywordEqualsExpr columnEquals, AnsiSql.SqlPunctuator comma, TSqlEncryptionTypeEquals encryptionEquals, AnsiSql.SqlPunctuator comma2, TSqlKeywordEqualsExpr algorithmEquals, AnsiSql.SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(encrypted, with, lpar, columnEquals, comma, encryptionEquals, comma2, algorithmEquals, rpar) ? encrypted : default(TSqlKeyword), with, lpar, columnEquals, comma, encryptionEquals, comma2, algorithmEquals, rpar)
        {
        }
    
        /// <summary> 
        /// Initializes a new instance of the <see cref="TSqlColumnEncryptedOption"/> class.
        /// </summary>
        /// <param name="encrypted"> The value for the <see cref="Encrypted"/> slot. </param>
        /// <param name="with"> The value for the <see cref="With"/> slot. </param>
        /// <param name="lpar"> The value for the <see cref="Lpar"/> slot. </param>
        /// <param name="columnEquals"> The value for the <see cref="ColumnEquals"/> slot. </param>
        /// <param name="comma"> The value for the <see cref="Comma"/> slot. </param>
        /// <param name="encryptionEquals"> The value for the <see cref="EncryptionEquals"/> slot. </param>
        /// <param name="comma2"> The value for the <see cref="Comma2"/> slot. </param>
        /// <param name="algorithmEquals"> The value for the <see cref="AlgorithmEquals"/> slot. </param>
        /// <param name="rpar"> The value for the <see cref="Rpar"/> slot. </param>
        /// <param name="locationInfo"> The location information for this node.</param>
        [ExcludeFromCodeCoverage]
        protected TSqlColumnEncryptedOption(ref LocationInfo locationInfo, TSqlKeyword encrypted, AnsiSql.SqlKeyword with, AnsiSql.SqlPunctuator lpar, TSqlKeywordEqualsExpr columnEquals, AnsiSql.SqlPunctuator comma, TSqlEncryptionTypeEquals encryptionEquals, AnsiSql.SqlPunctuator comma2, TSqlKeywordEqualsExpr algorithmEquals, AnsiSql.SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            // Stores the children together with the location info, again without checks. The
            // internal location constructor validates the children before it chains here.
            this.Encrypted = encrypted;
            this.With = with;
            this.Lpar = lpar;
            this.ColumnEquals = columnEquals;
            this.Comma = comma;
            this.EncryptionEquals = encryptionEquals;
            this.Comma2 = comma2;
            this.AlgorithmEquals = algorithmEquals;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Initializes an instance of the <see cref="TSqlColumnEncryptedOption"/> class with location information only.
        /// </summary>
        /// <param name="locationInfo"> The location information for this node.</param>
        /// <param name="isError"> Forces the node to be created as an error node.</param>
        [ExcludeFromCodeCoverage]
        protected TSqlColumnEncryptedOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }


        /// <summary>
        /// Initializes an error instance of the <see cref="TSqlColumnEncryptedOption"/> class.
        /// </summary>
        /// <param name="text">The text of this error node.</param>
        [ExcludeFromCodeCoverage]
        protected internal TSqlColumnEncryptedOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Initializes an error instance of the <see cref="TSqlColumnEncryptedOption"/> class.
        /// </summary>
        /// <param name="locationInfo">The location information for this node.</param>
        [ExcludeFromCodeCoverage]
        protected internal TSqlColumnEncryptedOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

#pragma warning disable 1591
        /// <summary>
        /// Initializes a new instance of a subclass of <see cref="TSqlColumnEncryptedOption"/>
        /// </summary>
        /// <param name="node">The plain atomic AST from which an error node will be created</param>
        [ExcludeFromCodeCoverage]
        protected TSqlColumnEncryptedOption(PlainAtom node)
            : base(node)
        {
        }

        #region Structural properties

        /// <summary>
        /// Get the value that identifies this AST node type.
        /// <seealso cref="IAst.AstType"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // The type id must match the Builder's TypeId, which returns the same constant.
            get { return TSqlConstants.ColumnEncryptedOption; }
        }

        /// <summary>
        /// Get the slot value associated with the index passed. This method is only of interest
        /// to internal visitors.
        /// </summary>
        /// <param name="index">Index of the child.</param>
        /// <param name="slot">Reference to a known Slot struct to use when returning
        /// the child reference. Such reference must only be used internally and should not be 
        /// stored persistently since this instance may be modified and reused during the visit process.</param>
        /// <returns>Child AST node at the index position.</returns>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The indexes 0 through 8 follow the written order of the clause, and SlotCount must
            // stay at 9 to match. Any other index throws ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(this.Encrypted);
                case 1: return slot.Fill(this.With);
                case 2: return slot.Fill(this.Lpar);
                case 3: return slot.Fill(this.ColumnEquals);
                case 4: return slot.Fill(this.Comma);
                case 5: return slot.Fill(this.EncryptionEquals);
                case 6: return slot.Fill(this.Comma2);
                case 7: return slot.Fill(this.AlgorithmEquals);
                case 8: return slot.Fill(this.Rpar);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Gets the number of children slots of this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // This count must equal the number of cases in GetSlot.
            get { return 9; }
        }

        #endregion


        #region Methods

        /// <summary>
        /// Obtains a factory instance that can be used to create and modify 
        /// <see cref="TSqlColumnEncryptedOption"/> instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlColumnEncryptedOption, Builder> Factory
        {
            // Creates the factory lazily on first use. There is no locking, so two threads could
            // each create one. The factory holds no state, so either instance works the same.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Obtains a new <see cref="TSqlColumnEncryptedOption"/> with certain modifications. 
        /// This node and all its children are unchanged.
        /// </summary>
        /// <param name="columnEquals"> A new value for the <see cref="ColumnEquals"/> slot.</param>
        /// <param name="encryptionEquals"> A new value for the <see cref="EncryptionEquals"/> slot.</param>
        /// <param name="algorithmEquals"> A new value for the <see cref="AlgorithmEquals"/> slot.</param>
        /// <param name="trackerTokenSource"> Optional copy tracker token source to track node's translation.</param>
        /// <returns>The new <see cref="TSqlColumnEncryptedOption"/> node. </returns>
        [ExcludeFromCodeCoverage]
        public TSqlColumnEncryptedOption Copy(TSqlKeywordEqualsExpr columnEquals = default(TSqlKeywordEqualsExpr), TSqlEncryptionTypeEquals encryptionEquals = default(TSqlEncryptionTypeEquals), TSqlKeywordEqualsExpr algorithmEquals = default(TSqlKeywordEqualsExpr), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps this node's current child, so Copy() with no arguments gives
            // an equal copy. Passing null can never clear a slot. Only the three value slots can
            // change; the keywords and punctuation are always reused from this node. The new node
            // is created through TSqlEmit, so it goes through the null-checked constructor path.
            var newNode = TSqlEmit.Instance.CreateColumnEncryptedOption(this.Encrypted, this.With, this.Lpar, columnEquals ?? this.ColumnEquals, this.Comma, encryptionEquals ?? this.EncryptionEquals, this.Comma2, algorithmEquals ?? this.AlgorithmEquals, this.Rpar);
            // Records the copy with the optional tracker source so the new node's translation can
            // be traced back to this one.
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Replace handler that will fix all the references to the new children passed and return
        /// a new node snippet to be placed at the parent. This method is intended for internal use only.
        /// </summary>
        /// <param name="ctx">Short lived context.</param>
        /// <returns>New <see cref="Compound"/> node.</returns>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to every child in slot order and builds a new node from
            // the results. The keywords and punctuation go through ctx.Apply as well, so they can
            // be replaced too.
            return TSqlEmit.Instance.CreateColumnEncryptedOption(ctx.Apply(this.Encrypted), ctx.Apply(this.With), ctx.Apply(this.Lpar), ctx.Apply(this.ColumnEquals), ctx.Apply(this.Comma), ctx.Apply(this.EncryptionEquals), ctx.Apply(this.Comma2), ctx.Apply(this.AlgorithmEquals), ctx.Apply(this.Rpar));
        }
        #endregion

        #region Factory
        /// <summary>
        /// The factory is held here and created on first access through the Factory property.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlColumnEncryptedOption, Builder>
        {
            /// <summary>
            /// Creates an error node.
            /// </summary>
            /// <param name="text">The text of the error node.</param>
            /// <returns>A new error node.</returns>
            protected override TSqlColumnEncryptedOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                // Creates an error node from raw text, which has no children.
                return new TSqlColumnEncryptedOption(text);
            }
    
            /// <summary>
            /// Creates an error node.
            /// </summary>
            /// <param name="location">The location of the error node.</param>
            /// <returns>A new error node.</returns>
            protected override TSqlColumnEncryptedOption CreateErrorNode(ref LocationInfo location)
            {
                // Creates an error node from location info only.
                return new TSqlColumnEncryptedOption(ref location);
            }
    
            /// <summary>
            /// Creates a builder based on an existing node.
            /// </summary>
            /// <param name="node">The original node.</param>
            /// <returns>A builder containing a copy of the original node data .</returns>
            public override Builder CreateBuilder(TSqlColumnEncryptedOption node)
            {
                // The builder starts as a copy of the given node's three editable slots.
                return new Builder(node);
            }
        }
        #endregion


        /// <summary>
        /// The Export attribute lets the Managed Extensibility Framework find this serializer as an
        /// ISerializerDelegate. Without it, this node type would have no serializer that
        /// composition can discover.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlColumnEncryptedOption>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes all nine children in slot order, the same order GetSlot uses. CreateObject
            /// reads them back in this exact sequence, so adding, removing or reordering a child
            /// must change both methods together. Stored data written under the old layout would no
            /// longer read back correctly.
            /// </summary>
            protected override void WriteChildren(TSqlColumnEncryptedOption node, SerializerContext ctx)
            {
                ctx.Write(node.Encrypted);
                ctx.Write(node.With);
                ctx.Write(node.Lpar);
                ctx.Write(node.ColumnEquals);
                ctx.Write(node.Comma);
                ctx.Write(node.EncryptionEquals);
                ctx.Write(node.Comma2);
                ctx.Write(node.AlgorithmEquals);
                ctx.Write(node.Rpar);
            }

            protected override TSqlColumnEncryptedOption CreateObject(SerializerContext ctx)
            {
                // Passes the trailing 0 to pick the protected constructor, which stores the nine
                // children without the null checks of the internal ones. A serialized node
                // therefore comes back exactly as it was written, including any null child. The
                // nine reads must match the order and types that WriteChildren writes, or a cast
                // fails or a child lands in the wrong slot.
                return new TSqlColumnEncryptedOption((TSqlKeyword)ctx.Read(), (AnsiSql::SqlKeyword)ctx.Read(), (AnsiSql::SqlPunctuator)ctx.Read(), (TSqlKeywordEqualsExpr)ctx.Read(), (AnsiSql::SqlPunctuator)ctx.Read(), (TSqlEncryptionTypeEquals)ctx.Read(), (AnsiSql::SqlPunctuator)ctx.Read(), (TSqlKeywordEqualsExpr)ctx.Read(), (AnsiSql::SqlPunctuator)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// This is the Key the serializer reports for this node type. Changing it would break
        /// reading any data that was serialized under the current value.
        /// </summary>
        private const long uniqueKey = 639276723842160989L;

        /// <summary>
        /// Implementation of the builder for TSqlColumnEncryptedOption elements.
        /// This is an internal implementation class that shouldn't be referenced directly.
        /// To create a builder, use the factory class at TSqlColumnEncryptedOption.Factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlColumnEncryptedOption>
        {
            #region Attributes
            /// <summary>
            /// Only these three slots can be edited through the builder. The keywords and
            /// punctuation come from the origin node or from TSqlEmit.
            /// </summary>
            private Member<TSqlKeywordEqualsExpr> columnEquals;
            private Member<TSqlEncryptionTypeEquals> encryptionEquals;
            private Member<TSqlKeywordEqualsExpr> algorithmEquals;
            private static MemberAccessor<TSqlKeywordEqualsExpr, Builder> columnEqualsAccessor;
            private static MemberAccessor<TSqlEncryptionTypeEquals, Builder> encryptionEqualsAccessor;
            private static MemberAccessor<TSqlKeywordEqualsExpr, Builder> algorithmEqualsAccessor;
            #endregion
    
            #region Constructors

            /// <summary>
            /// Initializes a new instance of the builder based on <paramref name="origin"/>.
            /// </summary>
            /// <param name="origin">The original <see cref="TSqlColumnEncryptedOption"/> node to copy data from.</param>
            public Builder(TSqlColumnEncryptedOption origin = default(TSqlColumnEncryptedOption))
                : base(origin)
            {
                // A builder with no origin starts with all three slots empty. BuildImpl then needs
                // all three to be set before it can build a node.
                if (origin != null)
                {
                    this.columnEquals.Value = origin.ColumnEquals;
                    this.encryptionEquals.Value = origin.EncryptionEquals;
                    this.algorithmEquals.Value = origin.AlgorithmEquals;
                }
            }
            #endregion
    
            #region Properties
            /// <summary>
            /// Obtains the AST type identifier value for the nodes build by this builder.
            /// <seealso cref="IAst.AstType"/>
            /// </summary>
            [ExcludeFromCodeCoverage]
            public override int TypeId
            {
                get { return TSqlConstants.ColumnEncryptedOption; }
            }

            /// <summary>
            /// Gets or sets the value for the <see cref="ColumnEquals"/> slot in this builder.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public TSqlKeywordEqualsExpr ColumnEquals
            {
                get { return this.columnEquals.Value; }
                set 
                { 
                    // Setting a slot to null is rejected at once. To keep an origin's child, leave
                    // the slot unset instead of assigning null.
                    columnEquals.SetValue(value ?? throw new System.ArgumentNullException("value", "ColumnEquals value can't be null."), this);
                }
            }


            /// <summary>
            /// Returns the ColumnEquals builder instance. If the builder is not set, it simply creates it using the provided factory.
            /// </summary>
            /// <typeparam name="TNode">Type of the ColumnEquals node, must be a strict subclass of TSqlKeywordEqualsExpr</typeparam>
            /// <typeparam name="TBuilder">Type of the columnEquals builder.</typeparam>
            /// <param name="factory">Factory instance to create the builder instances if necessary</param>
            /// <returns>The child builder instance, or null if the child doesn't exist yet and factory is null.</returns>
            [ExcludeFromCodeCoverage]
            public TBuilder GetColumnEqualsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: TSqlKeywordEqualsExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns the existing child builder, or creates one with the factory. It returns
                // null when there is no child yet and no factory was given.
                return GetBuilder(factory, ref this.columnEquals);
            }

            /// <summary>
            /// Sets the value of the ColumnEquals slot using a builder of the corresponding type to provide the replacement node.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public void SetColumnEqualsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: TSqlKeywordEqualsExpr
            {
                // The given builder supplies this slot's node when the builder is built.
                this.columnEquals.SetBuilder(builder, this);
            }

            /// <summary>
            /// Obtains a MemberProxy instance providing access to the ColumnEquals slot in the builder instance.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public MemberProxy<TSqlKeywordEqualsExpr> GetColumnEqualsSlot()
            {
                // Creates the shared static accessor lazily. It returns the field by reference, so
                // the proxy reads and writes this builder's slot directly.
                return CreateMemberProxy<Builder, TSqlKeywordEqualsExpr>(this, columnEqualsAccessor ?? (columnEqualsAccessor = new MemberAccessor<TSqlKeywordEqualsExpr, Builder>(builder => ref builder.columnEquals)));
            }

            /// <summary>
            /// Gets or sets the value for the <see cref="EncryptionEquals"/> slot in this builder.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public TSqlEncryptionTypeEquals EncryptionEquals
            {
                get { return this.encryptionEquals.Value; }
                set 
                { 
                    // Rejects null in the same way as the ColumnEquals setter.
                    encryptionEquals.SetValue(value ?? throw new System.ArgumentNullException("value", "EncryptionEquals value can't be null."), this);
                }
            }


            /// <summary>
            /// Returns the EncryptionEquals builder instance. If the builder is not set, it simply creates it using the provided factory.
            /// </summary>
            /// <typeparam name="TNode">Type of the EncryptionEquals node, must be a strict subclass of TSqlEncryptionTypeEquals</typeparam>
            /// <typeparam name="TBuilder">Type of the encryptionEquals builder.</typeparam>
            /// <param name="factory">Factory instance to create the builder instances if necessary</param>
            /// <returns>The child builder instance, or null if the child doesn't exist yet and factory is null.</returns>
            [ExcludeFromCodeCoverage]
            public TBuilder GetEncryptionEqualsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: TSqlEncryptionTypeEquals
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Behaves the same as GetColumnEqualsBuilder.
                return GetBuilder(factory, ref this.encryptionEquals);
            }

            /// <summary>
            /// Sets the value of the EncryptionEquals slot using a builder of the corresponding type to provide the replacement node.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public void SetEncryptionEqualsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: TSqlEncryptionTypeEquals
            {
                // The given builder supplies this slot's node when the builder is built.
                this.encryptionEquals.SetBuilder(builder, this);
            }

            /// <summary>
            /// Obtains a MemberProxy instance providing access to the EncryptionEquals slot in the builder instance.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public MemberProxy<TSqlEncryptionTypeEquals> GetEncryptionEqualsSlot()
            {
                // Uses the same lazy, by-reference accessor pattern as GetColumnEqualsSlot.
                return CreateMemberProxy<Builder, TSqlEncryptionTypeEquals>(this, encryptionEqualsAccessor ?? (encryptionEqualsAccessor = new MemberAccessor<TSqlEncryptionTypeEquals, Builder>(builder => ref builder.encryptionEquals)));
            }

            /// <summary>
            /// Gets or sets the value for the <see cref="AlgorithmEquals"/> slot in this builder.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public TSqlKeywordEqualsExpr AlgorithmEquals
            {
                get { return this.algorithmEquals.Value; }
                set 
                { 
                    // Rejects null in the same way as the ColumnEquals setter.
                    algorithmEquals.SetValue(value ?? throw new System.ArgumentNullException("value", "AlgorithmEquals value can't be null."), this);
                }
            }


            /// <summary>
            /// Returns the AlgorithmEquals builder instance. If the builder is not set, it simply creates it using the provided factory.
            /// </summary>
            /// <typeparam name="TNode">Type of the AlgorithmEquals node, must be a strict subclass of TSqlKeywordEqualsExpr</typeparam>
            /// <typeparam name="TBuilder">Type of the algorithmEquals builder.</typeparam>
            /// <param name="factory">Factory instance to create the builder instances if necessary</param>
            /// <returns>The child builder instance, or null if the child doesn't exist yet and factory is null.</returns>
            [ExcludeFromCodeCoverage]
            public TBuilder GetAlgorithmEqualsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: TSqlKeywordEqualsExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Behaves the same as GetColumnEqualsBuilder.
                return GetBuilder(factory, ref this.algorithmEquals);
            }

            /// <summary>
            /// Sets the value of the AlgorithmEquals slot using a builder of the corresponding type to provide the replacement node.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public void SetAlgorithmEqualsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: TSqlKeywordEqualsExpr
            {
                // The given builder supplies this slot's node when the builder is built.
                this.algorithmEquals.SetBuilder(builder, this);
            }

            /// <summary>
            /// Obtains a MemberProxy instance providing access to the AlgorithmEquals slot in the builder instance.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public MemberProxy<TSqlKeywordEqualsExpr> GetAlgorithmEqualsSlot()
            {
                // Uses the same lazy, by-reference accessor pattern as GetColumnEqualsSlot.
                return CreateMemberProxy<Builder, TSqlKeywordEqualsExpr>(this, algorithmEqualsAccessor ?? (algorithmEqualsAccessor = new MemberAccessor<TSqlKeywordEqualsExpr, Builder>(builder => ref builder.algorithmEquals)));
            }

            #endregion

            #region Methods

            /// <summary>
            /// Realizes a new <see cref="TSqlColumnEncryptedOption"/> node based on the current state of this
            /// builder.   
            /// </summary>
            /// <returns>The AST element built.</returns>
            protected override TSqlColumnEncryptedOption BuildImpl()
            {
                if (this.Origin != null)
                {
                    // An origin-based builder copies the origin node. A slot whose GetValue is
                    // null falls back to the origin's child through the null-coalescing in Copy.
                    // The punctuation and keywords always come from the origin, and
                    // CopyTrackerToken links the new node to it.
                    return Origin.Copy(this.columnEquals.GetValue(), this.encryptionEquals.GetValue(), this.algorithmEquals.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, TSqlEmit builds the fixed keywords and punctuation itself
                    // from the three values and the builder's Comments. Any of the three slots
                    // left unset surfaces here as an ArgumentNullException.
                    return TSqlEmit.Instance.ColumnEncryptedOption(this.columnEquals.GetValue(), this.encryptionEquals.GetValue(), this.algorithmEquals.GetValue(), Comments);
                }
                catch(System.ArgumentNullException ex)
                {
                    // Turns the null-argument failure into the builder's missing-member exception,
                    // so the caller learns which slot was never set.
                    throw GetMissingMemberException(ex);
                }
            }
            #endregion
        }
    }
}
