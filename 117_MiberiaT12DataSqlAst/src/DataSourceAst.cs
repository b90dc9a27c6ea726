/*
 * Defines two syntax-tree nodes for logging-limit conditions, both derived from
 * TdQueryLoggingLimitCondition, which carries an optional leading And keyword. Each node keeps its
 * children in readonly fields and exposes them through a fixed slot order. The same order is used
 * by the exported serializer, the Replace rebuild and the constructors. Each node also has a
 * lazily created factory for error nodes and builders, and a Copy method that swaps selected
 * members and records the copy. Its mutable Builder either copies an origin node with the edited
 * members or emits a fresh node through TdEmit.
 */
using Zenletia.Common.AST;
using System;
using System.Collections.Concurrent;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    #region Compounds

    /// <summary>
    /// LoggingLimitSqlText
    /// </summary>
    public class TdLoggingLimitSqlText : TdQueryLoggingLimitCondition
    {
        /// <summary>
        /// Required keyword token in slot 1. Copy has no parameter for it and always carries it
        /// over, so only Replace can substitute it. Error-node constructors leave it unassigned.
        /// </summary>
        public readonly TdKeyword SqlText;
        /// <summary>
        /// Optional assignment in slot 2. Copy replaces it only when the argument has a value, so
        /// passing an empty option clears it and omitting the argument keeps it.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<TdAssignNumber> AssignNumber;
        public const string NodeName = "LoggingLimitSqlText";

        #region Node Factory

        /// <summary>
        /// Stays null until Factory is first read; after that the same instance is reused.
        /// </summary>
        private static NodeFactory? factory = null;

        /// <summary>
        /// Provides a <see cref="TdLoggingLimitSqlText"/> node factory.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdLoggingLimitSqlText, Builder> Factory
        {
            get
            {
                // Creates the factory on first access and caches it in the static field.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Builds error nodes from either a source location or raw text, and wraps an existing node
        /// in a Builder so it can be edited.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdLoggingLimitSqlText, Builder>
        {
            protected override TdLoggingLimitSqlText CreateErrorNode(ref LocationInfo location)
            {
                return new TdLoggingLimitSqlText(ref location);
            }

            protected override TdLoggingLimitSqlText CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdLoggingLimitSqlText(text);
            }

            public override Builder CreateBuilder(TdLoggingLimitSqlText node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Serializer

        /// <summary>
        /// Reported as the serializer's Key below.
        /// </summary>
        private const long uniqueKey = 639276723623749892;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdLoggingLimitSqlText>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the children in slot order. CreateObject reads them back in exactly this
            /// order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(TdLoggingLimitSqlText node, SerializerContext ctx)
            {
                node.And.Serialize(ctx);
                ctx.Write(node.SqlText);
                node.AssignNumber.Serialize(ctx);
            }

            protected override TdLoggingLimitSqlText CreateObject(SerializerContext ctx)
            {
                // Uses the overload with the trailing int, passing 0, so the node is rebuilt from
                // its children without location information.
                return new TdLoggingLimitSqlText(Option<SqlKeyword>.Read(ctx), (TdKeyword)ctx.Read(), Option<TdAssignNumber>.Read(ctx), 0);
            }
        }

        #endregion

        #region MemberValidation

        /// <summary>
        /// Only SqlText is checked because AssignNumber and And are optional. It throws with the
        /// member's name when SqlText is null and returns true otherwise.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword sqlText)
        {
            var paramName = sqlText is null ? "SqlText" : null;
            if (paramName is not null)
                throw new ArgumentNullException(paramName, "TdLoggingLimitSqlText must not contain null members.");

            return true;
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Forwards to the overload with the trailing int, passing 0.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdLoggingLimitSqlText(Option<SqlKeyword> and, TdKeyword sqlText, Zenletia.Common.AST.Option<TdAssignNumber> assignNumber) : this(and, sqlText, assignNumber, 0) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdLoggingLimitSqlText(Option<SqlKeyword> and, TdKeyword sqlText, Zenletia.Common.AST.Option<TdAssignNumber> assignNumber, ref LocationInfo locationInfo) : this(ref locationInfo, and, sqlText, assignNumber) { }

        /// <summary>
        /// The trailing int only separates this overload from the ref LocationInfo one, and its
        /// value is never read. The base receives the And option with 0.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdLoggingLimitSqlText(Option<SqlKeyword> and, TdKeyword sqlText, Zenletia.Common.AST.Option<TdAssignNumber> assignNumber, int __filler): 
            base(and, 0)
        {
            this.SqlText = sqlText;
            this.AssignNumber = assignNumber;
        }

        /// <summary>
        /// Same as the overload above, but keeps the node's source location by passing it to the
        /// base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdLoggingLimitSqlText(ref LocationInfo locationInfo, Option<SqlKeyword> and, TdKeyword sqlText, Zenletia.Common.AST.Option<TdAssignNumber> assignNumber): 
            base(ref locationInfo, and)
        {
            this.SqlText = sqlText;
            this.AssignNumber = assignNumber;
        }

        /// <summary>
        /// Lets the caller choose the error flag. The member fields keep their default values.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdLoggingLimitSqlText(ref LocationInfo locationInfo, bool isError): 
            base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text, used by the factory when the text could not be parsed
        /// into members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdLoggingLimitSqlText(Sequence<PlainAtom> text): base(text)
        {
        }

        /// <summary>
        /// Always marks the node as an error by passing true to the base. The members stay at their
        /// defaults.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdLoggingLimitSqlText(ref LocationInfo locationInfo): base(ref locationInfo, true)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdLoggingLimitSqlText(PlainAtom node) : base(node)
        {
        }

        #endregion

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Same identifier that the Builder reports as TypeId.
            get { return TdConstants.LoggingLimitSqlText; }
        }

        /// <summary>
        /// Maps index 0 to And, 1 to SqlText and 2 to AssignNumber, the order used by the
        /// constructors and the serializer. Optional members fill the slot through their option.
        /// Any other index throws, so this switch and SlotCount must change together.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return this.And.Fill(ref slot);
                case 1: return slot.Fill(this.SqlText);
                case 2: return this.AssignNumber.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        /// <summary>
        /// Base-class copy hook, which can only change And. It forwards to Copy with every other
        /// member kept.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override TdQueryLoggingLimitCondition CopyQueryLoggingLimitCondition(bool? and, ICopyTrackerTokenSource? trackerTokenSource)
        {
            return this.Copy(and: and, trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// Uses a tri-state and: null keeps the current And, true sets the And keyword and false
        /// removes it. For example, Copy(and: false) on a node with AND yields the same SqlText and
        /// AssignNumber without AND. TrackCopy then links the new node to this one through the
        /// token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdLoggingLimitSqlText Copy(bool? and = null, Zenletia.Common.AST.Option<TdAssignNumber>? assignNumber = null, ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var newNode = TdEmit.Instance.CreateLoggingLimitSqlText(and.HasValue ? (and.Value ? global::Miberia.AnsiSql.AST.Keyword.And : Option<SqlKeyword>.Empty) : this.And, this.SqlText, assignNumber.HasValue ? assignNumber.Value : this.AssignNumber);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes every member through ctx.Apply in slot order and emits a new node from the
            // results.
            return TdEmit.Instance.CreateLoggingLimitSqlText(ctx.Apply(this.And), ctx.Apply(this.SqlText), ctx.Apply(this.AssignNumber));
        }

        /// <summary>
        /// Mutable editor. With an origin, only the members set here differ in the built node;
        /// without one, all members come from the builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdLoggingLimitSqlText>
        {
            /// <summary>
            /// Null means "not set", which makes Copy keep the origin's And.
            /// </summary>
            private bool? and;
            /// <summary>
            /// Holds either a plain value or a nested builder for AssignNumber.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<TdAssignNumber> assignNumber;

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public Builder(TdLoggingLimitSqlText? origin = null): base(origin)
            {
                if (origin is not null)
                {
                    // Becomes true only when the origin has And; otherwise it stays null, and the
                    // built copy keeps the origin's value unchanged.
                    if (origin.And.HasValue)
                        this.@and = origin.And.HasValue;
                    if (origin.AssignNumber.HasValue)
                        this.assignNumber.Value = origin.AssignNumber.Value;
                }
            }

            public override int TypeId
            {
                get { return TdConstants.LoggingLimitSqlText; }
            }

            /// <summary>
            /// Each setter calls SetModified so the builder records that it has been edited.
            /// </summary>
            public bool? And { get => this.and; set { this.and = value; SetModified(); } }
            public TdAssignNumber AssignNumber { get => this.assignNumber.Value; set { this.assignNumber.SetValue(value, this); } }
            /// <summary>
            /// Gets or creates a nested builder for AssignNumber from the given factory and stores
            /// it in the member, so edits made through it are picked up at build time.
            /// </summary>
            public TBuilder GetAssignNumberBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdAssignNumber
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => this.GetBuilder<TdAssignNumber, TNode, TBuilder>(factory, ref this.assignNumber);
            public void SetAssignNumberBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdAssignNumber
                => this.assignNumber.SetBuilder(builder, this);
            /// <summary>
            /// Returns a proxy over the assignNumber member, reached by reference.
            /// </summary>
            public MemberProxy<TdAssignNumber> GetAssignNumberSlot()
            {
                return CreateMemberProxy(this, _ => ref _.assignNumber);
            }

            /// <summary>
            /// A nested builder's result takes precedence over the stored value, so edits made
            /// through GetAssignNumberBuilder win over the AssignNumber setter.
            /// </summary>
            protected override TdLoggingLimitSqlText BuildImpl()
            {
                if (Origin is not null)
                {
                    // Wraps the chosen value in an option and copies the origin. SqlText is always
                    // taken from the origin.
                    return Origin.Copy(this.and, Option.New(this.assignNumber.Builder?.Build() ?? assignNumber.Value), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, the node is emitted from And, the assignment and the
                        // builder's Comments.
                        return TdEmit.Instance.LoggingLimitSqlText(this.and, this.assignNumber.Builder?.Build() ?? assignNumber.Value, Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        // A null required member surfaces as ArgumentNullException, which is
                        // converted into the builder's missing-member exception.
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }

    /// <summary>
    /// LoggingLimitSummary
    /// </summary>
    public class TdLoggingLimitSummary : TdQueryLoggingLimitCondition
    {
        /// <summary>
        /// Summary and Assign are carried over by Copy unchanged; only Replace can substitute them.
        /// </summary>
        public readonly TdKeyword Summary;
        public readonly SqlOperator Assign;
        /// <summary>
        /// Number1 through Number3, separated by Comma1 and Comma2, fill slots 3 to 7 and are all
        /// required.
        /// </summary>
        public readonly SqlLiteral Number1;
        public readonly SqlPunctuator Comma1;
        public readonly SqlLiteral Number2;
        public readonly SqlPunctuator Comma2;
        public readonly SqlLiteral Number3;
        /// <summary>
        /// Optional units keyword in the last slot, 8.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<TdIOUnitsKeyword> Units;
        public const string NodeName = "LoggingLimitSummary";

        #region Node Factory

        /// <summary>
        /// Stays null until Factory is first read.
        /// </summary>
        private static NodeFactory? factory = null;

        /// <summary>
        /// Provides a <see cref="TdLoggingLimitSummary"/> node factory.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdLoggingLimitSummary, Builder> Factory
        {
            get
            {
                // Creates the factory on first access and returns the cached one afterwards.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Same role as in the node above: error nodes from a location or raw text, and builders
        /// wrapping an existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdLoggingLimitSummary, Builder>
        {
            protected override TdLoggingLimitSummary CreateErrorNode(ref LocationInfo location)
            {
                return new TdLoggingLimitSummary(ref location);
            }

            protected override TdLoggingLimitSummary CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdLoggingLimitSummary(text);
            }

            public override Builder CreateBuilder(TdLoggingLimitSummary node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Serializer

        /// <summary>
        /// Reported as the serializer's Key below.
        /// </summary>
        private const long uniqueKey = 639276723623751654;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdLoggingLimitSummary>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes all nine children in slot order. Reordering here without changing
            /// CreateObject would break reading.
            /// </summary>
            protected override void WriteChildren(TdLoggingLimitSummary node, SerializerContext ctx)
            {
                node.And.Serialize(ctx);
                ctx.Write(node.Summary);
                ctx.Write(node.Assign);
                ctx.Write(node.Number1);
                ctx.Write(node.Comma1);
                ctx.Write(node.Number2);
                ctx.Write(node.Comma2);
                ctx.Write(node.Number3);
                node.Units.Serialize(ctx);
            }

            protected override TdLoggingLimitSummary CreateObject(SerializerContext ctx)
            {
                // Reads the children back in write order and casts each to its member type, so a
                // mismatched order fails at the cast.
                return new TdLoggingLimitSummary(Option<SqlKeyword>.Read(ctx), (TdKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlLiteral)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlLiteral)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlLiteral)ctx.Read(), Option<TdIOUnitsKeyword>.Read(ctx), 0);
            }
        }

        #endregion

        #region MemberValidation

        /// <summary>
        /// Checks the required members in declaration order and names the first null one. For
        /// example, with summary set, assign null and number1 null, "Assign" is reported. Units and
        /// And are optional and are not checked.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword summary, SqlOperator assign, SqlLiteral number1, SqlPunctuator comma1, SqlLiteral number2, SqlPunctuator comma2, SqlLiteral number3)
        {
            var paramName = summary is null ? "Summary" : assign is null ? "Assign" : number1 is null ? "Number1" : comma1 is null ? "Comma1" : number2 is null ? "Number2" : comma2 is null ? "Comma2" : number3 is null ? "Number3" : null;
            if (paramName is not null)
                throw new ArgumentNullException(paramName, "TdLoggingLimitSummary must not contain null members.");

            return true;
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Forwards to the overload with the trailing int, passing 0.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdLoggingLimitSummary(Option<SqlKeyword> and, TdKeyword summary, SqlOperator assign, SqlLiteral number1, SqlPunctuator comma1, SqlLiteral number2, SqlPunctuator comma2, SqlLiteral number3, Zenletia.Common.AST.Option<TdIOUnitsKeyword> units) : this(and, summary, assign, number1, comma1, number2, comma2, number3, units, 0) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdLoggingLimitSummary(Option<SqlKeyword> and, TdKeyword summary, SqlOperator assign, SqlLiteral number1, SqlPunctuator comma1, SqlLiteral number2, SqlPunctuator comma2, SqlLiteral number3, Zenletia.Common.AST.Option<TdIOUnitsKeyword> units, ref LocationInfo locationInfo) : this(ref locationInfo, and, summary, assign, number1, comma1, number2, comma2, number3, units) { }

        /// <summary>
        /// The trailing int only distinguishes this overload, and its value is not read.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdLoggingLimitSummary(Option<SqlKeyword> and, TdKeyword summary, SqlOperator assign, SqlLiteral number1, SqlPunctuator comma1, SqlLiteral number2, SqlPunctuator comma2, SqlLiteral number3, Zenletia.Common.AST.Option<TdIOUnitsKeyword> units, int __filler): 
            base(and, 0)
        {
            this.Summary = summary;
            this.Assign = assign;
            this.Number1 = number1;
            this.Comma1 = comma1;
            this.Number2 = number2;
            this.Comma2 = comma2;
            this.Number3 = number3;
            this.Units = units;
        }

        /// <summary>
        /// Same as the overload above, but keeps the source location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdLoggingLimitSummary(ref LocationInfo locationInfo, Option<SqlKeyword> and, TdKeyword summary, SqlOperator assign, SqlLiteral number1, SqlPunctuator comma1, SqlLiteral number2, SqlPunctuator comma2, SqlLiteral number3, Zenletia.Common.AST.Option<TdIOUnitsKeyword> units): 
            base(ref locationInfo, and)
        {
            this.Summary = summary;
            this.Assign = assign;
            this.Number1 = number1;
            this.Comma1 = comma1;
            this.Number2 = number2;
            this.Comma2 = comma2;
            this.Number3 = number3;
            this.Units = units;
        }

        /// <summary>
        /// Error node whose members remain at their defaults.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdLoggingLimitSummary(ref LocationInfo locationInfo, bool isError): 
            base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdLoggingLimitSummary(Sequence<PlainAtom> text): base(text)
        {
        }

        /// <summary>
        /// Always passes true to the base as the error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdLoggingLimitSummary(ref LocationInfo locationInfo): base(ref locationInfo, true)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdLoggingLimitSummary(PlainAtom node) : base(node)
        {
        }

        #endregion

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Same identifier that the Builder reports as TypeId.
            get { return TdConstants.LoggingLimitSummary; }
        }

        /// <summary>
        /// Indices 0 to 8 follow the constructor order, from And through Units. Any other index
        /// throws, so this switch must stay in step with SlotCount.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return this.And.Fill(ref slot);
                case 1: return slot.Fill(this.Summary);
                case 2: return slot.Fill(this.Assign);
                case 3: return slot.Fill(this.Number1);
                case 4: return slot.Fill(this.Comma1);
                case 5: return slot.Fill(this.Number2);
                case 6: return slot.Fill(this.Comma2);
                case 7: return slot.Fill(this.Number3);
                case 8: return this.Units.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 9; }
        }

        /// <summary>
        /// Base-class copy hook, which can only change And. It forwards to Copy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override TdQueryLoggingLimitCondition CopyQueryLoggingLimitCondition(bool? and, ICopyTrackerTokenSource? trackerTokenSource)
        {
            return this.Copy(and: and, trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// A null number keeps the current literal, and a units value is cast to TdIOUnitsKeyword.
        /// And follows the same tri-state rule as in the node above. Summary, Assign and both
        /// commas are always carried over.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdLoggingLimitSummary Copy(bool? and = null, SqlLiteral? number1 = null, SqlLiteral? number2 = null, SqlLiteral? number3 = null, IOUnitsKeyword? units = null, ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var newNode = TdEmit.Instance.CreateLoggingLimitSummary(and.HasValue ? (and.Value ? global::Miberia.AnsiSql.AST.Keyword.And : Option<SqlKeyword>.Empty) : this.And, this.Summary, this.Assign, number1 == null ? this.Number1 : number1, this.Comma1, number2 == null ? this.Number2 : number2, this.Comma2, number3 == null ? this.Number3 : number3, units.HasValue ? (TdIOUnitsKeyword)units.Value : this.Units);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes every member through ctx.Apply in slot order and emits a new node from the
            // results.
            return TdEmit.Instance.CreateLoggingLimitSummary(ctx.Apply(this.And), ctx.Apply(this.Summary), ctx.Apply(this.Assign), ctx.Apply(this.Number1), ctx.Apply(this.Comma1), ctx.Apply(this.Number2), ctx.Apply(this.Comma2), ctx.Apply(this.Number3), ctx.Apply(this.Units));
        }

        /// <summary>
        /// Editor exposing only the members Copy can change: And, the three numbers and Units.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdLoggingLimitSummary>
        {
            private bool? and;
            /// <summary>
            /// The numbers are copied straight from the origin, so a builder made from a node
            /// starts with its literals.
            /// </summary>
            private SqlLiteral number1;
            private SqlLiteral number2;
            private SqlLiteral number3;
            /// <summary>
            /// Stores the units as a plain enum value taken from the origin keyword's Kind, not as
            /// the keyword node.
            /// </summary>
            private IOUnitsKeyword? units;

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public Builder(TdLoggingLimitSummary? origin = null): base(origin)
            {
                if (origin is not null)
                {
                    // Becomes true only when the origin has And; otherwise it stays null so the
                    // copy keeps the origin's value.
                    if (origin.And.HasValue)
                        this.@and = origin.And.HasValue;
                    this.number1 = origin.Number1;
                    this.number2 = origin.Number2;
                    this.number3 = origin.Number3;
                    if (origin.Units.HasValue)
                        this.units = (IOUnitsKeyword)origin.Units.Value.Kind;
                }
            }

            public override int TypeId
            {
                get { return TdConstants.LoggingLimitSummary; }
            }

            public bool? And { get => this.and; set { this.and = value; SetModified(); } }
            /// <summary>
            /// Null is rejected only when there is no origin. With an origin, null is accepted
            /// because Copy treats a null number as "keep the origin's literal".
            /// </summary>
            public SqlLiteral Number1 { get => this.number1; set { if (Origin is null && value is null) throw new ArgumentNullException("value", "Number1 value can't be null."); this.number1 = value; SetModified(); } }
            public SqlLiteral Number2 { get => this.number2; set { if (Origin is null && value is null) throw new ArgumentNullException("value", "Number2 value can't be null."); this.number2 = value; SetModified(); } }
            public SqlLiteral Number3 { get => this.number3; set { if (Origin is null && value is null) throw new ArgumentNullException("value", "Number3 value can't be null."); this.number3 = value; SetModified(); } }
            public IOUnitsKeyword? Units { get => this.units; set { this.units = value; SetModified(); } }

            /// <summary>
            /// Copies the origin with the edited members, or otherwise emits a fresh node.
            /// </summary>
            protected override TdLoggingLimitSummary BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(this.and, this.number1, this.number2, this.number3, this.units, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // This emit method takes the numbers first, then And, Units and Comments,
                        // which is a different order from the constructors.
                        return TdEmit.Instance.LoggingLimitSummary(this.number1, this.number2, this.number3, this.and, this.units, Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        // A missing required number surfaces as ArgumentNullException and is
                        // rethrown as the builder's missing-member exception.
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }

    #endregion
}
