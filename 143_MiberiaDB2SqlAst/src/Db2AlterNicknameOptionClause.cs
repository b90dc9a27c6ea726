using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    /// Extends The Abstract Syntax Tree (ast) model for the SQL language.
    /// <para>AST nodes are objects that represent concepts found in SQL source
    /// code.</para>
    /// </summary>
    public class Db2AlterNicknameOptionClause : Db2Compound
    {
        #region Members containing node references

        /// <summary>
        /// Node member of type Db2Keyword. 
        /// </summary>
        public readonly Db2Keyword OPTIONS;

        /// <summary>
        /// Node member of type SqlPunctuator. 
        /// </summary>
        public readonly SqlPunctuator Lpar;

        /// <summary>
        /// Node member of type Sequence&lt;Db2AlterNicknameOption, SqlComma&gt;. 
        /// </summary>
        public readonly Sequence<Db2AlterNicknameOption, SqlComma> OptionActions;

        /// <summary>
        /// Node member of type SqlPunctuator. 
        /// </summary>
        public readonly SqlPunctuator Rpar;

        #endregion

        /// <summary>
        /// The name of the node.
        /// </summary>
        public const string NodeName = "AlterNicknameOptionClause";

        /// <summary>
        /// Created lazily the first time the Factory property is read.
        /// </summary>
        private static NodeFactory factory;

        #region Constructors

        /// <summary>
        ///  Constructor used for updates or internally generated nodes.
        /// </summary>
        /// <param name="oPTIONS">
        /// A non-null member
        /// </param>
        /// <param name="lpar">
        /// A non-null member
        /// </param>
        /// <param name="optionActions">
        /// A non-null member
        /// </param>
        /// <param name="rpar">
        /// A non-null member
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// Thrown if any parameter that cannot be null is null
        /// </exception>
        [ExcludeFromCodeCoverage]
        internal Db2AlterNicknameOptionClause(
            Db2Keyword oPTIONS, 
            SqlPunctuator lpar, 
            Sequence<Db2AlterNicknameOption, SqlComma> optionActions, 
            SqlPunctuator rpar) :
            this((MemberValidation(oPTIONS, lpar, optionActions, rpar) ? oPTIONS : null), lpar, optionActions, rpar, 0)
        { }

        /// <summary>
        /// A helper called by multiple constructors to ensure all non-nullable
        /// members are not null.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">Thrown if OPTIONS is null, Lpar is null, OptionActions is null, Rpar is null</exception>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            Db2Keyword oPTIONS, 
            SqlPunctuator lpar, 
            Sequence<Db2AlterNicknameOption, SqlComma> optionActions, 
            SqlPunctuator rpar)
        {
            // Only the first null member in declaration order is reported. For example, if both
            // lpar and rpar are null, the message names "Lpar".
            string s = oPTIONS == null ? "OPTIONS" : lpar == null ? "Lpar" : optionActions == null ? "OptionActions" : rpar == null ? "Rpar" : null;
            if (s != null)
		    {
                 // The member name is passed as the parameter name, so a Builder can tell which
                 // member was missing.
                 throw new System.ArgumentNullException(s, "Db2AlterNicknameOptionClause must not contain null members.");
            }
            // Always returns true when it returns at all. This lets the check run inside the
            // this(...) argument list before chaining, and the conditional then always yields
            // oPTIONS.
            return true;
        }

        /// <summary>
        /// Hidden constructor called by serializers.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">Thrown if OPTIONS is null, Lpar is null, OptionActions is null, Rpar is null</exception>
        [ExcludeFromCodeCoverage]
        protected Db2AlterNicknameOptionClause(Db2Keyword oPTIONS, SqlPunctuator lpar, Sequence<Db2AlterNicknameOption, SqlComma> optionActions, SqlPunctuator rpar, int __filler)
            : base(0)
    	{
            // This path does no null check. The serializer reads the members back as written, and
            // the unused int only selects this overload.
            OPTIONS = oPTIONS;
            Lpar = lpar;
            OptionActions = optionActions;
            Rpar = rpar;
        }

        /// <summary>
        ///  Constructor used for source code mapping.
        /// </summary>
        /// <param name="oPTIONS">
        /// A non-null member
        /// </param>
        /// <param name="lpar">
        /// A non-null member
        /// </param>
        /// <param name="optionActions">
        /// A non-null member
        /// </param>
        /// <param name="rpar">
        /// A non-null member
        /// </param>
        /// <param name="locationInfo">
        /// Contains location and comment information, should not be null.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// Thrown if any parameter that cannot be null is null
        /// </exception>
        [ExcludeFromCodeCoverage]
        internal Db2AlterNicknameOptionClause(
            Db2Keyword oPTIONS, 
            SqlPunctuator lpar, 
            Sequence<Db2AlterNicknameOption, SqlComma> optionActions, 
            SqlPunctuator rpar, 
            ref LocationInfo locationInfo) :
            this(ref locationInfo, (MemberValidation(oPTIONS, lpar, optionActions, rpar) ? oPTIONS : null), lpar, optionActions, rpar)
        { }

        /// <summary>
        ///  Constructor used for source code mapping.
        /// </summary>
        /// <param name="locationInfo">
        /// Contains location and comment information, should not be null.
        /// </param>
        /// <param name="oPTIONS">
        /// A non-null member
        /// </param>
        /// <param name="lpar">
        /// A non-null member
        /// </param>
        /// <param name="optionActions">
        /// A non-null member
        /// </param>
        /// <param name="rpar">
        /// A non-null member
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// Thrown if any parameter that cannot be null is null
        /// </exception>
        [ExcludeFromCodeCoverage]
        protected Db2AlterNicknameOptionClause(
            ref LocationInfo locationInfo, 
            Db2Keyword oPTIONS, 
            SqlPunctuator lpar, 
            Sequence<Db2AlterNicknameOption, SqlComma> optionActions, 
            SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            OPTIONS = oPTIONS;
            Lpar = lpar;
            OptionActions = optionActions;
            Rpar = rpar;
        }

        /// <summary>
        /// Protected constructor used for error nodes
        ///  <para>
        /// Type of error node (erroneous or missing)
        /// is determined by <c>isError</c>.
        /// if false: Missing node</para> 
        ///  <para>
        /// if true : Erroneous node
        /// (also known as Skipped nodes)</para>
        /// <para>
        /// This class represents atoms that are well-known in each language but that may
        /// not be present in certain source files. This class used to be used to create
        /// null placeholder objects for any node. Currently it is used only for lists.
        /// All nodes are now created in a single constructor to give the compiler an
        /// opurtunity to ensure all members are properly initialized.
        /// </para>
        /// </summary>
        /// <param name="locationInfo">
        /// Contains location and comment information, should not be null.
        /// </param>
        /// <param name="isError">
        /// A flag marking a missing node if false, or a skipped node if true
        /// </param>
        [ExcludeFromCodeCoverage]
        protected Db2AlterNicknameOptionClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        ///  Constructor used once to construct an array of unmatched text atoms
        /// </summary>
        /// <param name="text">
        /// Contains unmatched text.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected internal Db2AlterNicknameOptionClause(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        ///  Constructor used on rare occasions to construct an empty
        ///  error node
        /// </summary>
        /// <param name="locationInfo">
        /// Contains location and comment information, should not be null.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected internal Db2AlterNicknameOptionClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        /// <summary>
        ///  Constructor used to replace a node with an atom
        /// </summary>
        /// <param name="node">
        /// A single plain lexeme used to replace the current node
        /// </param>
        [ExcludeFromCodeCoverage]
        protected Db2AlterNicknameOptionClause(PlainAtom node) : base(node) { }

        #endregion

        #region Members required for implementing Compound

        /// <summary>
        /// The node's AstType member is used by the AST framework to record and
        /// verify all node types by supporting reporting features and lookup tables.
        /// </summary>
        [ExcludeFromCodeCoverage] /* Cannot be tested without cheating */
        protected override int AstType
        {
            get { return Db2Constants.AlterNicknameOptionClause; }
        }

        /// <summary>
        /// Called when computing slot allocation for parts of the node
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes follow member order, 0 to 3, which matches SlotCount and the write
            // order in WriteChildren.
            switch(index)
            {
            case 0:
                return slot.Fill(OPTIONS);
 
            case 1:
                return slot.Fill(Lpar);
 
            case 2:
                // The sequence fills the slot itself, because it can hold several options and
                // commas.
                return OptionActions.Fill(ref slot);
 
            case 3:
                return slot.Fill(Rpar);
                // Any index outside 0 to 3 is rejected, since SlotCount is 4.
                default:
                throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// The total number of slots used in this node
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases handled in GetSlot.
            get { return 4; }
        }

        #endregion

        #region Factory property for binding to the emitter

        /// <summary>
        /// Used by a central Db2Emitter to create instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2AlterNicknameOptionClause, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        #endregion

        #region CopyTo Methods
        /// <summary>
        /// Copies the node providing new values for specified members.
        /// </summary>
        /// <param name="optionActions">
        /// A non-null member
        /// </param>
        /// <param name="trackerTokenSource">
        /// A mutation event source for a deferred copy
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// Thrown if any parameter that cannot be null is null
        /// </exception>
        [ExcludeFromCodeCoverage]
        public Db2AlterNicknameOptionClause Copy(Sequence<Db2AlterNicknameOption, SqlComma> optionActions = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only OptionActions can be replaced. A null argument keeps the current list, and the
            // other three members are reused as they are.
            var origin = Db2Emit.Instance.CreateAlterNicknameOptionClause(OPTIONS, Lpar, optionActions ?? OptionActions, Rpar);
            // Links the copy to this node so that a deferred copy can be followed through
            // trackerTokenSource.
            TrackCopy(origin, trackerTokenSource);
            return origin;
        }

        /// <summary>
        /// Executes the replacement strategy
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer in slot order, and a new node is created
            // through the emitter, which validates the members again.
            return Db2Emit.Instance.CreateAlterNicknameOptionClause(
                ctx.Apply<Db2Keyword>(OPTIONS),
                ctx.Apply<SqlPunctuator>(Lpar),
                ctx.Apply<Db2AlterNicknameOption, SqlComma>(OptionActions),
                ctx.Apply<SqlPunctuator>(Rpar));
        }
        #endregion

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2AlterNicknameOptionClause, Builder>
        {
            protected override Db2AlterNicknameOptionClause CreateErrorNode(ref LocationInfo location)
            {
                return new Db2AlterNicknameOptionClause(ref location);
            }
            protected override Db2AlterNicknameOptionClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2AlterNicknameOptionClause(text);
            }
            public override Builder CreateBuilder(Db2AlterNicknameOptionClause node) { return new Builder(node); }
        }

        /// <summary>
        /// A helper to identify serialized nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2AlterNicknameOptionClause>
        {
            /// <summary>
            /// Key value used to store uniquely identifying information
            /// inside the node.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Needed to ensure proper ordering in the serialized stream
            /// </summary>
            protected override void WriteChildren(Db2AlterNicknameOptionClause node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject below: keyword, "(",
                // list, ")".
                ctx.Write(node.OPTIONS);
                ctx.Write(node.Lpar);
                node.OptionActions.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            /// <summary>
            /// Used to activate allocation of an empty instance
            /// </summary>
            /// <exception cref="System.ArgumentException"> thrown if an unexpected
            ///  slot is found in the serialized information.</exception> 
            protected override Db2AlterNicknameOptionClause CreateObject(SerializerContext ctx)
            {
                // The reads mirror WriteChildren exactly, and the trailing 0 selects the
                // constructor that does no validation.
                return new Db2AlterNicknameOptionClause(
                    (Db2Keyword)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    Sequence<Db2AlterNicknameOption, SqlComma>.Read(ctx),
                    (SqlPunctuator)ctx.Read()
                    , 0);
            }
        }
        /// <summary>
        /// Returned by Serializer.Key to identify this node type in serialized data. Keep it fixed
        /// and different from the keys of other node types.
        /// </summary>
        private const long uniqueKey = 639276723740038094;

        /// <summary>
        /// Supports building a new <c>Db2AlterNicknameOptionClause</c>. The node's
        /// members can be set by accessing members of this class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2AlterNicknameOptionClause>
        {
            /// <summary>
            /// Constructor for updating an existing node or for 
            /// creating one from scratch.
            /// </summary>
            /// <param name="origin">The reference to an immutable object
            /// that will be updated when the Build method is called.</param>
            public Builder(Db2AlterNicknameOptionClause origin = null) : base(origin)
            {
                if (origin != null)
                 {
                    // Starts from the existing list, so that building without changes reproduces
                    // the origin's options.
                    optionActions = origin.OptionActions;
                }
            }
            /// <summary>
            /// The type identifier of the node being built.
            /// </summary>
            public override int TypeId
            {
                [ExcludeFromCodeCoverage]
                get 
                {
                    return Db2Constants.AlterNicknameOptionClause;
                }
            }

            private Sequence<Db2AlterNicknameOption, SqlComma> optionActions = null;

             /// <summary>
            /// Used to build a sequence of objects.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public SequenceBuilder<Db2AlterNicknameOption, SqlComma> OptionActionsBuilder
            {
                get
                {
                    // Created on first use from the current optionActions. Once it exists, its
                    // content takes precedence in BuildImpl.
                    return optionActionsBuilder ?? (optionActionsBuilder = CreateSequenceBuilder(optionActions));
                }
            }

            private SequenceBuilder<Db2AlterNicknameOption, SqlComma> optionActionsBuilder = null;

            /// <summary>
            /// Sets value for OptionActions. This member
            /// does not accept null because it is not nullable in the
            /// node definition.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public Sequence<Db2AlterNicknameOption, SqlComma> OptionActions
            {
                get { return optionActions; }
                // Drops any sequence builder, so that its older content does not override the
                // value just assigned when building.
                set { optionActions = value; SetModified(); optionActionsBuilder = null; }
            }

            /// <summary>
            /// Builds a new instance of Db2AlterNicknameOptionClause. The builder
            /// is reset upon building, so make sure to set all values before
            /// building a new node.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override Db2AlterNicknameOptionClause BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, the node is copied. The sequence builder's result wins over
                    // the plain field, and the copy tracker token is passed on.
                    return Origin.Copy(optionActionsBuilder?.Build() ?? optionActions, CopyTrackerToken);
                }
                // Without an origin, only the options and comments are passed to the emitter, so a
                // null list surfaces as an ArgumentNullException.
                try
                {
                    // Force and build the subbuilders
                    return Db2Emit.Instance.AlterNicknameOptionClause(optionActionsBuilder?.Build() ?? optionActions, Comments);
                }
                catch (ArgumentNullException ane)	
                {
                    // Turns the null-argument failure into the framework's missing-member
                    // exception.
                    throw GetMissingMemberException(ane);
                }
            }
        }
    }
}
