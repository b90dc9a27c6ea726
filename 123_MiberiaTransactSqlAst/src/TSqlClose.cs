/*
 * Models a T-SQL CLOSE statement as an immutable tree node with three children in a fixed order:
 * the CLOSE keyword, an optional GLOBAL keyword and the close target. The keyword and the target
 * live in the base statement, and this class adds only Global. Validating constructors reject a
 * null keyword or target, while the overloads marked by a trailing int skip that check for the
 * deserializer. GetSlot, Copy, Replace and the serializer all walk the children in the same order,
 * so adding or moving a child means changing each of them together. The nested factory supplies
 * error nodes and builders.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Transact.Sql.Ast
{
    [GrammarElement("CLOSE")]
    [Category("Statement - Cursors")]
    public partial class TSqlClose : SqlCloseStatement, ITSqlAst
    {
        /// <summary>
        /// Empty when the statement has no GLOBAL keyword; it is stored here, while Close and Value
        /// are passed on to the base constructor.
        /// </summary>
        [After("Close")]
        public readonly Option<SqlKeyword> Global;
        public const string NodeName = "Close";
        private static TSqlClose.NodeFactory factory;
        /// <summary>
        /// The nested Serializer returns this as its Key to tag TSqlClose in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723842264392L;

        #region Initialization
        static readonly Nil InitToken;

        /// <summary>
        /// Reading TSqlLanguageServices.InitToken makes that type run its static initialization
        /// before any TSqlClose exists.
        /// </summary>
        static TSqlClose()
        {
            InitToken = TSqlLanguageServices.InitToken;
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlClose"/> class.
        /// that always exists in the tree.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlClose(
            SqlKeyword close, Option<SqlKeyword> @global, SqlCloseStatementValue value) :
          this(
            MemberValidation(close, value) ? close : null, @global, value, 0)
        {
        }

        /// <summary>
        /// This check runs inside the constructor chain before the base constructor does, and it
        /// returns true so it can sit in the ternary there. Close is tested first: with both
        /// arguments null the exception names "Close", and with only the value null it names
        /// "Value".
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword close, SqlCloseStatementValue value)
        {
            var memberName = close == null ? NodeName : (value == null ? "Value" : null);
            if (memberName != null)
                throw new ArgumentNullException(memberName, "TSqlClose must not contain null members.");
            return true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlClose"/> class.
        /// with a specific set of children.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlClose(SqlKeyword close, Option<SqlKeyword> @global, SqlCloseStatementValue value, int __filler)
            : base(close, value, 0)
        {
            // This overload skips MemberValidation. Its trailing int only selects it over the
            // validating constructor, and CreateObject uses it when rebuilding nodes from
            // serialized data.
            _ = InitToken;
            Global = @global;
        }

        /// <summary>
        /// Runs the same validation as the first constructor and also records the source location.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlClose(
            SqlKeyword close,
            Option<SqlKeyword> @global,
            SqlCloseStatementValue value,
            ref LocationInfo locationInfo) :
          this(
            ref locationInfo,
            MemberValidation(close, value) ? close : null, @global, value)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlClose(
          ref LocationInfo locationInfo,
          SqlKeyword close, Option<SqlKeyword> @global, SqlCloseStatementValue value)
          : base(ref locationInfo, close, value)
        {
            // This is the unvalidated location-carrying path, which the validating constructor
            // above reaches after MemberValidation has passed.
            _ = InitToken;
            Global = @global;
        }
        #endregion

        #region Error Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlClose"/> class
        /// representing a syntactical error.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlClose(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
            // Global is left at its default here; the base constructor records the error state.
            _ = InitToken;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlClose"/> class 
        /// representing an unrecognized syntactical structure.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlClose(Sequence<PlainAtom> text)
          : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlClose"/> class. 
        /// representing a missing syntactical element
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlClose(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
            // Missing-element nodes go through the same base error overload with the flag fixed to
            // true.
            _ = InitToken;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlClose(PlainAtom node)
          : base(node)
        {
            _ = InitToken;
        }

        #endregion


        #region AST Overrides

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TSqlConstants.Close; }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the CLOSE keyword, 1 is the GLOBAL option (which fills the slot itself),
            // and 2 is the value. Any other index throws, including 3, which equals SlotCount.
            switch (index)
            {
                case 0: return slot.Fill(this.Close);
                case 1: return this.Global.Fill(ref slot);
                case 2: return slot.Fill(this.Value);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // This count must match the cases handled in GetSlot.
            get { return 3; }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TSqlClose, TSqlClose.Builder> Factory
        {
            // The factory is created on the first read and the same instance is returned
            // afterwards.
            get { return factory ?? (factory = new TSqlClose.NodeFactory()); }
        }
        #endregion


        #region Internal Copy() and Replace()

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlClose Copy(bool? global = null, SqlCloseStatementValue value = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // For global, null keeps this.Global, true builds an option holding the Global
            // keyword, and false gives an empty option. For example, Copy(false) on "CLOSE GLOBAL
            // c" yields a node with the same CLOSE keyword and target but no GLOBAL. A null value
            // keeps the current Value.
            TSqlClose node = TSqlEmit.Instance.CreateClose(
                this.Close,
                global == null ? this.Global
                               : global.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Global : Option.Empty,
                value ?? this.Value
                );
            // Records the copy against trackerTokenSource, which may be null when the caller
            // passes no token source.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer over each child in slot order and builds a new node from the
            // results.
            return TSqlEmit.Instance.CreateClose(
                ctx.Apply(this.Close),
                ctx.Apply(this.Global),
                ctx.Apply(this.Value)
                );
        }

        #endregion


        #region Language Services

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return TSqlLanguageServices.Instance; }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlClose, Builder>
        {
            protected override TSqlClose CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlClose(ref location);
            }

            protected override TSqlClose CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlClose(text);
            }

            public override Builder CreateBuilder(TSqlClose node)
            {
                return new Builder(node);
            }
        }

        #endregion


        #region Serializer

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TSqlClose>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TSqlClose node, SerializerContext ctx)
            {
                // Children are written in slot order, and CreateObject must read them back in
                // exactly this sequence.
                ctx.Write(node.Close);
                node.Global.Serialize(ctx);
                ctx.Write(node.Value);
            }

            protected override TSqlClose CreateObject(SerializerContext ctx)
            {
                // Reads the children in written order and uses the unvalidated constructor, so
                // restored children are not null-checked. A stream read out of order fails at the
                // casts.
                return new TSqlClose(
                    (SqlKeyword)ctx.Read(),
                    Option<SqlKeyword>.Read(ctx),
                    (SqlCloseStatementValue)ctx.Read(),
                    0
                    );
            }
        }

        #endregion
    }
}
