/*
 * Represents an alter-column action as an immutable syntax tree node with four slots. They hold a
 * required alter/modify keyword, an optional opening punctuator, a comma-separated sequence of
 * column definition elements and an optional closing punctuator. Nodes come from the validating
 * internal constructors, from SfEmit in Copy and Replace, or from the nested Builder. The Builder
 * keeps each optional punctuator as a nullable flag, and keeps the element list either as a plain
 * sequence or as a lazily created sequence builder. The Serializer writes the four members in slot
 * order, and CreateObject reads them back in that order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using System;
using System.Diagnostics.CodeAnalysis;
using Compound = Zenletia.Common.AST.ICompound;
using Factory = Zenletia.Common.AST.Factory<Miberia.SnowFlake.Sql.Ast.SfAlterColumnDefinition, Miberia.SnowFlake.Sql.Ast.SfAlterColumnDefinition.Builder>;

namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfAlterColumnDefinition : SfAlterTableAction
    {

        /// <summary>
        /// Required; MemberValidation rejects null here together with ColumnDefinitionElements.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlAlterModifyKeyword AlterModify;
        /// <summary>
        /// Optional. Lpar and Rpar are never validated, so each may be empty independently of the
        /// other.
        /// </summary>
        public readonly Option<Miberia.AnsiSql.AST.SqlPunctuator> Lpar;
        /// <summary>
        /// Required; only a null reference is rejected, and the contents of the sequence are not
        /// checked.
        /// </summary>
        public readonly Sequence<SfAlterColumnDefinitionElement, Miberia.AnsiSql.AST.SqlComma> ColumnDefinitionElements;
        public readonly Option<Miberia.AnsiSql.AST.SqlPunctuator> Rpar;

        public const string NodeName = "AlterColumnDefinition";

        private static NodeFactory factory;

        /// <summary>
        /// Returned by Serializer.Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276724022801208L;

        /// <summary>
        /// Validation runs while the chained constructor's arguments are evaluated, so a null
        /// required member throws before the base constructor runs. Because MemberValidation only
        /// returns true or throws, alterModify always passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfAlterColumnDefinition(Miberia.AnsiSql.AST.SqlAlterModifyKeyword alterModify, Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Sequence<SfAlterColumnDefinitionElement, Miberia.AnsiSql.AST.SqlComma> columnDefinitionElements, Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar)
          : this(MemberValidation(alterModify, columnDefinitionElements) ? alterModify : null, lpar, columnDefinitionElements, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlAlterModifyKeyword alterModify, Sequence<SfAlterColumnDefinitionElement, Miberia.AnsiSql.AST.SqlComma> columnDefinitionElements)
        {
            // AlterModify is checked before ColumnDefinitionElements, so only the first null one
            // is named. The two Option members are not checked.
            var memberName = alterModify == null ? "AlterModify" : columnDefinitionElements == null ? "ColumnDefinitionElements" : null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "SfAlterColumnDefinition must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns all four fields with no validation; the int parameter only separates its
        /// signature from the validating overload. The Serializer's CreateObject uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfAlterColumnDefinition(Miberia.AnsiSql.AST.SqlAlterModifyKeyword alterModify, Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Sequence<SfAlterColumnDefinitionElement, Miberia.AnsiSql.AST.SqlComma> columnDefinitionElements, Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar, int __filler)
          : base(0)
        {
            AlterModify = alterModify;
            Lpar = lpar;
            ColumnDefinitionElements = columnDefinitionElements;
            Rpar = rpar;
        }

        /// <summary>
        /// Validates like the first constructor but keeps the source location and passes isError
        /// false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfAlterColumnDefinition(Miberia.AnsiSql.AST.SqlAlterModifyKeyword alterModify, Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Sequence<SfAlterColumnDefinitionElement, Miberia.AnsiSql.AST.SqlComma> columnDefinitionElements, Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(alterModify, columnDefinitionElements) ? alterModify : null, lpar, columnDefinitionElements, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfAlterColumnDefinition(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlAlterModifyKeyword alterModify, Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Sequence<SfAlterColumnDefinitionElement, Miberia.AnsiSql.AST.SqlComma> columnDefinitionElements, Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar)
          : base(ref locationInfo, false)
        {
            AlterModify = alterModify;
            Lpar = lpar;
            ColumnDefinitionElements = columnDefinitionElements;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected SfAlterColumnDefinition(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SfAlterColumnDefinition(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// Error node with only a location: isError is true and every member field stays at its
        /// default; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfAlterColumnDefinition(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfAlterColumnDefinition(PlainAtom node)
          : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SfConstants.AlterColumnDefinition;
            }
        }

        /// <summary>
        /// Index 0 fills the keyword as an atom. Indexes 1 to 3 hand filling over to the Option and
        /// Sequence values themselves. Any index at or above SlotCount (4) throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)AlterModify);
                case 1:
                    return Lpar.Fill(ref slot);
                case 2:
                    return ColumnDefinitionElements.Fill(ref slot);
                case 3:
                    return Rpar.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Null arguments keep this node's values. For Lpar, true inserts a fresh punctuator cast
        /// from the fixed value 6 whatever the old Lpar was, and false empties it; Rpar works the
        /// same way with the value 7. For example, Copy(lpar: false) on a node with both Lpar and
        /// Rpar set gives a node with an empty Lpar and the original Rpar. TrackCopy then records
        /// the copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfAlterColumnDefinition Copy(Miberia.AnsiSql.AST.SqlAlterModifyKeyword alterModify = null, bool? lpar = null, Sequence<SfAlterColumnDefinitionElement, Miberia.AnsiSql.AST.SqlComma> columnDefinitionElements = null, bool? rpar = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SfEmit.Instance.CreateAlterColumnDefinition((alterModify == null ? AlterModify : alterModify), (lpar != null ? (lpar.Value ? ((Option<Miberia.AnsiSql.AST.SqlPunctuator>)(Miberia.AnsiSql.AST.SqlPunctuator)(Miberia.AnsiSql.AST.Punctuator)6) : Zenletia.Common.AST.Option.Empty) : Lpar), (columnDefinitionElements ?? ColumnDefinitionElements), (rpar != null ? (rpar.Value ? ((Option<Miberia.AnsiSql.AST.SqlPunctuator>)(Miberia.AnsiSql.AST.SqlPunctuator)(Miberia.AnsiSql.AST.Punctuator)7) : Zenletia.Common.AST.Option.Empty) : Rpar));

            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer context over each member, including both options and the separated
            // sequence, and rebuilds the node through SfEmit.
            return SfEmit.Instance.CreateAlterColumnDefinition(ctx.Apply<Miberia.AnsiSql.AST.SqlAlterModifyKeyword>(AlterModify), ctx.Apply<Miberia.AnsiSql.AST.SqlPunctuator>(Lpar), ctx.Apply<SfAlterColumnDefinitionElement, Miberia.AnsiSql.AST.SqlComma>(ColumnDefinitionElements), ctx.Apply<Miberia.AnsiSql.AST.SqlPunctuator>(Rpar));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory
        {
            protected override SfAlterColumnDefinition CreateErrorNode(ref LocationInfo location)
            {
                return new SfAlterColumnDefinition(ref location);
            }

            protected override SfAlterColumnDefinition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfAlterColumnDefinition(text);
            }

            public override Builder CreateBuilder(SfAlterColumnDefinition node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SfAlterColumnDefinition>
        {

            public override long Key
            {
                get { return SfAlterColumnDefinition.uniqueKey; }
            }

            /// <summary>
            /// Write order is keyword, Lpar, elements, Rpar; CreateObject must read them in exactly
            /// this order.
            /// </summary>
            protected override void WriteChildren(SfAlterColumnDefinition node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<Miberia.AnsiSql.AST.SqlAlterModifyKeyword>(node.AlterModify);
                node.Lpar.Serialize(ctx);
                node.ColumnDefinitionElements.Serialize<SfAlterColumnDefinitionElement, Miberia.AnsiSql.AST.SqlComma>(ctx);
                node.Rpar.Serialize(ctx);
            }

            protected override SfAlterColumnDefinition CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads the members in write order into the non-validating constructor, so null
                // members from the stream are not rejected here.
                return new SfAlterColumnDefinition(
                  (Miberia.AnsiSql.AST.SqlAlterModifyKeyword)ctx.Read(),
                  Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>.Read(ctx),
                  Sequence<SfAlterColumnDefinitionElement, Miberia.AnsiSql.AST.SqlComma>.Read(ctx),
                  Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Class for creating structured elements for SfAlterColumnDefinition instances.    /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfAlterColumnDefinition>
        {
            /// <summary>
            /// Gets or sets the AlterModify slot builder instance.    /// </summary>
            private Miberia.AnsiSql.AST.SqlAlterModifyKeyword alterModify;
            /// <summary>
            /// Gets or sets the Lpar slot builder instance.    /// </summary>
            private System.Nullable<bool> lpar;
            /// <summary>
            /// Gets or sets the ColumnDefinitionElements slot builder instance.    /// </summary>
            private Sequence<SfAlterColumnDefinitionElement, Miberia.AnsiSql.AST.SqlComma> columnDefinitionElements;
            /// <summary>
            /// Created lazily; whenever it exists, BuildImpl builds the elements from it and
            /// ignores the plain columnDefinitionElements field.
            /// </summary>
            private SequenceBuilder<SfAlterColumnDefinitionElement, Miberia.AnsiSql.AST.SqlComma> columnDefinitionElementsBuilder;
            /// <summary>
            /// Gets or sets the Rpar slot builder instance.    /// </summary>
            private System.Nullable<bool> rpar;

            /// <summary>
            /// Create a new builder instance optionally initialized from an existing AST node,
            /// if one is given.
            /// When an origin AST node is given, the newly created builder
            /// will initialize the values of its members to the ones stored in the node.
            /// Member modifications are tracked so that the new AST can be created by reusing
            /// the nodes of the old one.    /// </summary>
            public Builder(SfAlterColumnDefinition origin = null) : base(origin)
            {
                // A flag is set only when the origin's option has a value, and then it is always
                // true. An origin with an empty Lpar therefore leaves lpar null, and Copy keeps
                // that empty Lpar. An origin with Lpar present sets lpar to true, so Copy puts in
                // a newly cast punctuator in place of the original one.
                if (origin != null)
                {
                    this.alterModify = origin.AlterModify;
                    if (origin.Lpar.HasValue)
                        this.lpar = new System.Nullable<bool>(origin.Lpar.HasValue);
                    this.columnDefinitionElements = origin.ColumnDefinitionElements;
                    if (origin.Rpar.HasValue)
                        this.rpar = new System.Nullable<bool>(origin.Rpar.HasValue);
                }
            }

            public override int TypeId
            {
                get { return SfConstants.AlterColumnDefinition; }
            }

            /// <summary>
            /// Gets or sets the value of the AlterModify member builder.    /// </summary>

            public Miberia.AnsiSql.AST.SqlAlterModifyKeyword AlterModify
            {
                get
                {
                    return this.alterModify;
                }
                set
                {
                    // Null is accepted only when there is an origin, because Copy treats a null
                    // alterModify as keeping the origin's keyword. Without an origin, a null value
                    // is rejected here.
                    if (this.Origin == null && value == null)
                    {
                        throw new System.ArgumentNullException("value", "AlterModify value can't be null.");
                    }
                    this.alterModify = value;
                    this.SetModified();
                }
            }            /// <summary>
            /// Gets or sets the value of the Lpar member builder.    /// </summary>

            public System.Nullable<bool> Lpar
            {
                get
                {
                    return this.lpar;
                }
                // A null flag keeps the origin's Lpar when there is an origin, and is otherwise
                // passed on to SfEmit. True asks for a punctuator and false asks for none.
                set
                {
                    this.lpar = value;
                    this.SetModified();
                }
            }            /// <summary>
            /// Retrieves the builder instance of the ColumnDefinitionElements member.    /// </summary>

            public SequenceBuilder<SfAlterColumnDefinitionElement, Miberia.AnsiSql.AST.SqlComma> ColumnDefinitionElementsBuilder
            {
                get
                {
                    // Built on first access from whatever sequence is stored at that moment. From
                    // then on it takes precedence in BuildImpl.
                    return this.columnDefinitionElementsBuilder ?? (this.columnDefinitionElementsBuilder = this.CreateSequenceBuilder<SfAlterColumnDefinitionElement, Miberia.AnsiSql.AST.SqlComma>(this.columnDefinitionElements));
                }
            }            /// <summary>
            /// Gets or sets the value of the ColumnDefinitionElements member builder.    /// </summary>

            public Sequence<SfAlterColumnDefinitionElement, Miberia.AnsiSql.AST.SqlComma> ColumnDefinitionElements
            {
                get
                {
                    return this.columnDefinitionElements;
                }
                set
                {
                    this.columnDefinitionElements = value;
                    this.SetModified();
                    // The builder must be dropped because BuildImpl prefers it. Without this
                    // reset, a sequence set after ColumnDefinitionElementsBuilder had been read
                    // would be ignored at build time.
                    this.columnDefinitionElementsBuilder = null;
                }
            }            /// <summary>
            /// Gets or sets the value of the Rpar member builder.    /// </summary>

            public System.Nullable<bool> Rpar
            {
                get
                {
                    return this.rpar;
                }
                set
                {
                    this.rpar = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// The element list is the sequence builder's Build result if one exists, otherwise the
            /// stored sequence. With an origin, everything goes through Copy, where null members
            /// mean unchanged. Without one, SfEmit receives the raw flags and the comments, and an
            /// ArgumentNullException is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override SfAlterColumnDefinition BuildImpl()
            {
                if (this.Origin != null)
                {
                    return base.Origin.Copy(this.alterModify, this.lpar, ((SequenceBuilder<SfAlterColumnDefinitionElement, Miberia.AnsiSql.AST.SqlComma>)this.columnDefinitionElementsBuilder)?.Build() ?? this.columnDefinitionElements, this.rpar, this.CopyTrackerToken);
                }
                try
                {
                    return SfEmit.Instance.AlterColumnDefinition(this.alterModify, this.lpar, ((SequenceBuilder<SfAlterColumnDefinitionElement, Miberia.AnsiSql.AST.SqlComma>)this.columnDefinitionElementsBuilder)?.Build() ?? this.columnDefinitionElements, this.rpar, this.Comments);
                }
                catch (ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }
        }
    }
}
