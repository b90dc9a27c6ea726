/*
 * Models a T-SQL DEALLOCATE statement as a standalone, top-level tree node that stores its own
 * three children: the DEALLOCATE keyword, an optional GLOBAL keyword and the cursor name. Besides
 * the usual node contract, it reports itself as a cursor code unit for grouping and
 * classification. Validating constructors reject a null keyword or name, while the overloads
 * taking a trailing int skip that check for the deserializer. GetSlot, Copy, Replace and the
 * serializer share one child order, so any change to the children has to be applied to all of
 * them.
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
using SnowFlake.Common.Script.Ast;

namespace Miberia.Transact.Sql.Ast
{
    [GrammarElement("DEALLOCATE")]
    [Category("Statement - Cursors")]
    public partial class TSqlDeallocate : SqlStat, ISqlTopLevelStatement, IScriptTopLevelElement, ITSqlAst, ISqlCodeUnit, ISqlReferencingElement, ISqlNamedElement
    {
        /// <summary>
        /// Places this statement in the CURSORS code-unit group.
        /// </summary>
        public string CodeUnitCategory { get { return "CURSORS"; } }
        public ElementKind GetElementKind()
        {
            // Always reports Cursor, whatever the cursor name is.
            return ElementKind.Cursor;
        }
        /// <summary>
        /// Children are stored in slot order; all three stay unassigned in the error-node
        /// constructors.
        /// </summary>
        public readonly SqlKeyword Deallocate;

        public readonly Option<SqlKeyword> Global;

        public readonly SqlName CursorName;

        public const string NodeName = "Deallocate";
        private static TSqlDeallocate.NodeFactory factory;
        /// <summary>
        /// The nested Serializer returns this as its Key to tag TSqlDeallocate in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723842265593L;

        #region Initialization
        static readonly Nil InitToken;

        static TSqlDeallocate()
        {
            // Reading TSqlLanguageServices.InitToken makes that type run its static initialization
            // before any TSqlDeallocate is built.
            InitToken = TSqlLanguageServices.InitToken;
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlDeallocate"/> class.
        /// that always exists in the tree.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlDeallocate(
            SqlKeyword deallocate, Option<SqlKeyword> @global, SqlName cursorName) :
          this(
            MemberValidation(deallocate, cursorName) ? deallocate : null, @global, cursorName, 0)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword deallocate, SqlName cursorName)
        {
            var memberName = deallocate == null ? NodeName : (cursorName == null ? "CursorName" : null);
            if (memberName != null)
                throw new ArgumentNullException(memberName, "TSqlDeallocate must not contain null members.");
            return true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlDeallocate"/> class.
        /// with a specific set of children.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlDeallocate(
            SqlKeyword deallocate, Option<SqlKeyword> @global, SqlName cursorName, int __filler)
            : base(0)
        {
            // This overload performs no null check. Its trailing int only distinguishes it from
            // the validating constructor, and CreateObject relies on it.
            _ = InitToken;
            this.Deallocate = deallocate;
            this.Global = @global;
            this.CursorName = cursorName;
        }

        /// <summary>
        /// Runs the same validation as the first constructor and also keeps the source location.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlDeallocate(
            SqlKeyword deallocate,
            Option<SqlKeyword> @global,
            SqlName cursorName,
            ref LocationInfo locationInfo) :
          this(
            ref locationInfo,
            MemberValidation(deallocate, cursorName) ? deallocate : null, @global, cursorName)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlDeallocate(
          ref LocationInfo locationInfo,
          SqlKeyword deallocate, Option<SqlKeyword> @global, SqlName cursorName)
          : base(ref locationInfo, false)
        {
            // The base is called with a false flag, the same parameter the error constructor below
            // passes isError through, so this node is not marked as an error.
            _ = InitToken;
            this.Deallocate = deallocate;
            this.Global = @global;
            this.CursorName = cursorName;
        }


        #endregion

        #region Error Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlDeallocate"/> class
        /// representing a syntactical error.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlDeallocate(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
            // All three children keep their default values here; only the base records the error.
            _ = InitToken;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlDeallocate"/> class 
        /// representing an unrecognized syntactical structure.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlDeallocate(Sequence<PlainAtom> text)
          : base(text)
        {
            // Holds the unrecognized text as a sequence of plain atoms instead of typed children.
            _ = InitToken;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlDeallocate"/> class. 
        /// representing a missing syntactical element
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlDeallocate(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
            // A missing-element node goes through the same base error overload with the flag set
            // to true.
            _ = InitToken;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlDeallocate(PlainAtom node)
          : base(node)
        {
            _ = InitToken;
        }

        #endregion


        #region AST Overrides

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TSqlConstants.Deallocate; }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the keyword, 1 is the GLOBAL option (which fills the slot itself), and 2
            // is the cursor name. Any other index throws, including 3, the SlotCount.
            switch (index)
            {
                case 0: return slot.Fill(this.Deallocate);
                case 1: return this.Global.Fill(ref slot);
                case 2: return slot.Fill(this.CursorName);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // This count must stay equal to the number of cases handled in GetSlot.
            get { return 3; }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TSqlDeallocate, TSqlDeallocate.Builder> Factory
        {
            // The factory is built on the first access and reused afterwards.
            get { return factory ?? (factory = new TSqlDeallocate.NodeFactory()); }
        }
        #endregion


        #region Internal Copy() and Replace()

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlDeallocate Copy(bool? global = null, SqlName cursorName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // For global, null keeps this.Global, true creates an option holding the Global
            // keyword, and false gives an empty option. For example, Copy(true) on "DEALLOCATE c"
            // yields "DEALLOCATE GLOBAL c" with the same keyword and name. A null cursorName keeps
            // the current CursorName.
            TSqlDeallocate node = TSqlEmit.Instance.CreateDeallocate(
                this.Deallocate,
                global == null ? this.Global
                               : global.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Global : Option.Empty,
                cursorName ?? this.CursorName
                );
            // Records the copy against trackerTokenSource, which may be null.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to each child in slot order and creates a new node from what it
            // returns.
            return TSqlEmit.Instance.CreateDeallocate(
                ctx.Apply(this.Deallocate),
                ctx.Apply(this.Global),
                ctx.Apply(this.CursorName)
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
        private class NodeFactory : Factory<TSqlDeallocate, Builder>
        {
            protected override TSqlDeallocate CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlDeallocate(ref location);
            }

            protected override TSqlDeallocate CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlDeallocate(text);
            }

            public override Builder CreateBuilder(TSqlDeallocate node)
            {
                return new Builder(node);
            }
        }

        #endregion


        #region Serializer

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TSqlDeallocate>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TSqlDeallocate node, SerializerContext ctx)
            {
                // Children are written in slot order, and CreateObject reads them back in that
                // same order.
                ctx.Write(node.Deallocate);
                node.Global.Serialize(ctx);
                ctx.Write(node.CursorName);
            }

            protected override TSqlDeallocate CreateObject(SerializerContext ctx)
            {
                // Restores the children in written order through the unvalidated constructor.
                // Out-of-order data fails at the casts rather than at a null check.
                return new TSqlDeallocate(
                    (SqlKeyword)ctx.Read(),
                    Option<SqlKeyword>.Read(ctx),
                    (SqlName)ctx.Read(),
                    0
                    );
            }
        }

        #endregion
    }
}
