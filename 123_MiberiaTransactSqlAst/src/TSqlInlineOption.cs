/*
 * Represents a T-SQL INLINE = ON/OFF option as an immutable syntax-tree node holding three child
 * tokens: the INLINE keyword, the equals operator and an on/off keyword. Internal constructors
 * check that no child is null and then pass the children to protected constructors that store
 * them; other constructors build error nodes from a location or raw text. Tree walkers read
 * children through GetSlot in the order 0 to 2, and the serializer writes and reads them in that
 * same order. Builder, Copy and Replace never change a node: they produce new ones through
 * TSqlEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.Diagnostics.Contracts;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
#pragma warning disable 1591
#pragma warning disable 1573
#pragma warning disable 1572
#pragma warning disable 1570
#pragma warning disable 1570

    public class TSqlInlineOption: SqlCompound, ISqlRoutineCharacteristic, ISqlDdlOption, ISqlOrderSensitiveOption, ITSqlAst
    {
        /// <summary>
        /// First child, slot 0; holds the INLINE keyword token.
        /// </summary>
        public readonly SqlKeyword Inline;

        /// <summary>
        /// Second child, slot 1; holds the operator token between keyword and value.
        /// </summary>
        public readonly SqlOperator Equal;

        /// <summary>
        /// Third child, slot 2; the only member that Copy and the Builder can replace.
        /// </summary>
        public readonly SqlOnOffKeyword Keyword;

        public const String NodeName = "InlineOption";

        /// <summary>
        /// Set once by the static constructor from TSqlLanguageServices, then read in every
        /// constructor that does not chain to another in this class.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Stays null until the Factory property is first read.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723842138566L;

        [ExcludeFromCodeCoverage()]
        [ContractVerification(false)]
        internal TSqlInlineOption(SqlKeyword inline, SqlOperator equal, SqlOnOffKeyword keyword):this(MemberValidation(inline, equal, keyword) ? inline : null, equal, keyword, 0)
        {
        }

        [ExcludeFromCodeCoverage()]
        [ContractVerification(false)]
        [ContractArgumentValidator()]
        private static bool MemberValidation(SqlKeyword inline, SqlOperator equal, SqlOnOffKeyword keyword)
        {
            // Checks run in order Inline, Equal, Keyword, so only the first null is named: if both
            // equal and keyword are null, the exception names "Equal".
            string __contract_paramname =
            inline == null ? "Inline" :
            equal == null ? "Equal" :
            keyword == null ? "Keyword" :
            null;
            if (__contract_paramname != null)
            {
                throw new ArgumentNullException(__contract_paramname, "TSqlInlineOption must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the children without checking them; the trailing int only gives this overload a
        /// signature distinct from the public one, and the deserializer passes 0.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [ContractVerification(false)]
        protected TSqlInlineOption(SqlKeyword inline, SqlOperator equal, SqlOnOffKeyword keyword, int __filler):base(0)
        {
            _ = InitToken;
            this.Inline = inline;
            this.Equal = equal;
            this.Keyword = keyword;
        }

        /// <summary>
        /// Same null check as the other internal constructor, but the node also records the given
        /// source location.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [ContractVerification(false)]
        internal TSqlInlineOption(SqlKeyword inline, SqlOperator equal, SqlOnOffKeyword keyword, ref LocationInfo locationInfo):this(ref locationInfo, MemberValidation(inline, equal, keyword) ? inline : null, equal, keyword)
        {
        }

        [ExcludeFromCodeCoverage()]
        [ContractVerification(false)]
        protected TSqlInlineOption(ref LocationInfo locationInfo, SqlKeyword inline, SqlOperator equal, SqlOnOffKeyword keyword):base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Inline = inline;
            this.Equal = equal;
            this.Keyword = keyword;
        }

        [ExcludeFromCodeCoverage()]
        [ContractVerification(false)]
        protected TSqlInlineOption(ref LocationInfo locationInfo, Boolean isError):base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage()]
        [ContractVerification(false)]
        protected internal TSqlInlineOption(Sequence<PlainAtom> text):base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage()]
        [ContractVerification(false)]
        protected internal TSqlInlineOption(ref LocationInfo locationInfo):base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage()]
        [ContractVerification(false)]
        protected TSqlInlineOption(PlainAtom node):base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage()]
        [ContractVerification(false)]
        protected override int AstType
        {
            get
            {
                // Must equal the Builder's TypeId so built nodes and their builders report the
                // same kind.
                return TSqlConstants.InlineOption;
            }
        }

        [ExcludeFromCodeCoverage()]
        [ContractVerification(false)]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes follow source order and must agree with SlotCount and with the
            // serializer's write order; index 3 or a negative index throws.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Inline);
                case 1:
                    return slot.Fill(this.Equal);
                case 2:
                    return slot.Fill(this.Keyword);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage()]
        [ContractVerification(false)]
        protected override int SlotCount
        {
            get
            {
                // Matches the three cases in GetSlot.
                return 3;
            }
        }

        ///<summary>
        /// The factory used for create nodes of type TSqlInlineOption.
        ///</summary>
        [ExcludeFromCodeCoverage()]
        [ContractVerification(false)]
        public static Factory<TSqlInlineOption, Builder> Factory
        {
            get
            {
                // Creates the NodeFactory on first use and returns the same instance afterwards.
                return TSqlInlineOption.factory ?? (TSqlInlineOption.factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage()]
        [ContractVerification(false)]
        private class NodeFactory: Factory<TSqlInlineOption, Builder>
        {
            /// <summary>
            /// Error nodes built here carry only a location and no children.
            /// </summary>
            protected override TSqlInlineOption CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlInlineOption(ref location);
            }

            protected override TSqlInlineOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlInlineOption(text);
            }

            public override Builder CreateBuilder(TSqlInlineOption node)
            {
                return new Builder(node);
            }
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage()]
        [ContractVerification(false)]
        internal class Serializer: CompoundSerializer<TSqlInlineOption>
        {
            public override long Key
            {
                get
                {
                    return TSqlInlineOption.uniqueKey;
                }
            }

            protected override void WriteChildren(TSqlInlineOption node, SerializerContext ctx)
            {
                // Order here must mirror the Read calls in CreateObject, or tokens would be cast
                // to the wrong types when read back.
                ctx.Write(node.Inline);
                ctx.Write(node.Equal);
                ctx.Write(node.Keyword);
            }

            protected override TSqlInlineOption CreateObject(SerializerContext ctx)
            {
                // Reads children in written order and uses the filler constructor, so no null
                // check runs on deserialized children.
                return new TSqlInlineOption((SqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlOnOffKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage()]
        [ContractVerification(false)]
        public new class Builder: CompoundBuilder<TSqlInlineOption>
        {
            /// <summary>
            /// Keeps only the enum value, not a token; tokens are recreated when the node is built.
            /// </summary>
            private OnOffKeyword keyword;

            ///<summary>
            ///Builder for TSqlInlineOption
            ///</summary>
            public Builder(TSqlInlineOption origin = null):base(origin)
            {
                if (origin != null)
                {
                    // Copies the existing node's on/off choice by casting its token Kind to the
                    // enum.
                    this.keyword = (OnOffKeyword)origin.Keyword.Kind;
                }
            }

            public override int TypeId
            {
                get
                {
                    return TSqlConstants.InlineOption;
                }
            }

            public OnOffKeyword Keyword
            {
                get
                {
                    return this.keyword;
                }
                set
                {
                    _ = this.Origin;
                    this.keyword = value;
                    // Marks the builder as changed so a later build reflects the new value.
                    this.SetModified();
                }
            }

            protected override TSqlInlineOption BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Reuses the original INLINE and operator tokens and replaces only the on/off
                    // value.
                    return this.Origin.Copy(keyword: this.keyword, trackerTokenSource: this.CopyTrackerToken);
                }
                try
                {
                    // With no origin, emits a fresh node from the enum and any collected comments;
                    // a missing member's ArgumentNullException is turned into the base's
                    // missing-member exception.
                    return TSqlEmit.Instance.InlineOption(keyword: this.keyword, comments: this.Comments);
                }
                catch (ArgumentNullException exn)
                {
                    throw GetMissingMemberException(exn);
                }
            }
        }

        ///<summary>
        /// Creates a copy of this node, optionally replacing member "Keyword".
        ///</summary>
        ///<param name="keyword">The new value for member "Keyword", or null to keep the current one.</param>
        ///<param name="trackerTokenSource">The source used to track the copy.</param>
        ///<returns>
        ///Returns a new instance of TSqlInlineOption.
        ///</returns>
        [ExcludeFromCodeCoverage()]
        [ContractVerification(false)]
        public TSqlInlineOption Copy(OnOffKeyword? keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null keyword keeps the current token; otherwise a new on/off token is made, e.g.
            // Copy(OnOffKeyword.Off) leaves Inline and Equal and swaps the value.
            TSqlInlineOption copy = TSqlEmit.Instance.CreateInlineOption(Inline, Equal, keyword != null ? Miberia.AnsiSql.AST.SqlEmit.Instance.OnOffKeyword(keyword.Value) : this.Keyword);
            // Links the copy to its source through the given tracker token source, which may be
            // null.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage()]
        [ContractVerification(false)]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to each child in slot order and assembles a new node from the
            // results.
            return TSqlEmit.Instance.CreateInlineOption(ctx.Apply(this.Inline), ctx.Apply(this.Equal), ctx.Apply(this.Keyword));
        }

        ///<summary>
        ///Returns an instance of the TSql language services.
        ///</summary>
        ///<returns>
        ///Returns the instance of the TSqlLanguageServices singleton.
        ///</returns>
        [ExcludeFromCodeCoverage()]
        [ContractVerification(false)]
        public override LanguageServices Services
        {
            get
            {
                // Ties this node to the T-SQL services singleton rather than the ANSI SQL base
                // services.
                return TSqlLanguageServices.Instance;
            }
        }

        static TSqlInlineOption()
        {
            // Runs once before first use of the class, so constructors see the assigned token.
            InitToken = TSqlLanguageServices.InitToken;
        }
    }
#pragma warning restore 1591
#pragma warning restore 1573
#pragma warning restore 1572
#pragma warning restore 1570
#pragma warning restore 1570
}
