/*
 * Defines two immutable syntax-tree nodes for a PostgreSQL grammar: a parenthesized,
 * comma-separated list of aggregate options, and an ORDER BY keyword pair followed by
 * comma-separated aggregate arguments. Each node checks its members for null in its internal
 * constructors and exposes its children by position through GetSlot. Its serializer writes and
 * reads the children in that same slot order. New instances come from Copy, Replace or a mutable
 * Builder, and all of these route through PgEmit.Instance. A Builder edits only the sequence
 * member and keeps the surrounding tokens either from its origin node or from the PgEmit factory.
 */
#pragma warning disable
using System;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql;

namespace Miberia.Pg.Sql.Ast 
{
    /// <summary>
    /// Node for "( option, option, ... )": Lpar and Rpar are the punctuator tokens around the list
    /// and AggregateOption is the list itself; all three are readonly and set only by constructors.
    /// </summary>
    public class PgAggregateOptionClause 
    : PgCompound
    {
        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// Commas are stored as separator items of the sequence, so the clause's text can be
        /// rebuilt from its children alone.
        /// </summary>
        public readonly Sequence<IPgAggregateOption, SqlComma> AggregateOption;
        public readonly SqlPunctuator Rpar;

        public const string NodeName = "AggregateOptionClause";
        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        static NodeFactory factory = null;
        /// <summary>
        /// Serializer.Key returns this value so that written nodes can be matched to this type when
        /// they are read back.
        /// </summary>
        const long uniqueKey = 639276723731667824;
    
        /// <summary>
        /// Validation runs inside the constructor-chain argument because it must happen before
        /// delegating; the ternary always yields lpar, since MemberValidation either throws or
        /// returns true, and the trailing 0 selects the unchecked overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAggregateOptionClause(SqlPunctuator lpar, Sequence<IPgAggregateOption, SqlComma> aggregateOption, SqlPunctuator rpar)
        : this(MemberValidation(lpar, aggregateOption, rpar) ? lpar : null, aggregateOption, rpar, 0) {}

        /// <summary>
        /// Checks Lpar, then AggregateOption, then Rpar and reports only the first null; with both
        /// lpar and rpar null, the exception names "Lpar".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlPunctuator lpar, Sequence<IPgAggregateOption, SqlComma> aggregateOption, SqlPunctuator rpar)
        {
            var paramName = lpar == null ? "Lpar" : aggregateOption == null ? "AggregateOption" : rpar == null ? "Rpar" : null;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "PgAggregateOptionClause must not contain null members.");
            }
            return true;
        }
    
        /// <summary>
        /// Unchecked overload: the __filler argument only makes its signature distinct, and
        /// Serializer.CreateObject uses it to build nodes without the null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAggregateOptionClause(SqlPunctuator lpar, Sequence<IPgAggregateOption, SqlComma> aggregateOption, SqlPunctuator rpar, int __filler)
        : base(0)
        {
            Lpar = lpar;
            AggregateOption = aggregateOption;
            Rpar = rpar;
        }
    
        /// <summary>
        /// Same null checks as the first constructor, but it records source location, and the base
        /// call passes isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAggregateOptionClause(SqlPunctuator lpar, Sequence<IPgAggregateOption, SqlComma> aggregateOption, SqlPunctuator rpar, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(lpar, aggregateOption, rpar) ? lpar : null, aggregateOption, rpar) {}

        [ExcludeFromCodeCoverage]
        protected PgAggregateOptionClause(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<IPgAggregateOption, SqlComma> aggregateOption, SqlPunctuator rpar)
        : base(ref locationInfo, false)
        {
            Lpar = lpar;
            AggregateOption = aggregateOption;
            Rpar = rpar;
        }
    
        /// <summary>
        /// The constructors from here to the end of the list create error nodes or text-backed
        /// nodes, in which the three fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAggregateOptionClause(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) {}
    
        [ExcludeFromCodeCoverage]
        protected internal PgAggregateOptionClause(Sequence<PlainAtom> text)
        : base(text) {}
    
        /// <summary>
        /// NodeFactory calls this overload to build error nodes for a location; the base receives
        /// isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgAggregateOptionClause(ref LocationInfo locationInfo)
        : base(ref locationInfo, true) {}
    
        [ExcludeFromCodeCoverage]
        protected PgAggregateOptionClause(PlainAtom node)
        : base(node) {}

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.AggregateOptionClause;

        /// <summary>
        /// Slot order matches field and serialization order; the sequence fills the slot itself,
        /// and any index outside 0 to 2 throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Lpar);
                case 1: return AggregateOption.Fill(ref slot);
                case 2: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
    
        /// <summary>
        /// Must agree with the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
    
        [ExcludeFromCodeCoverage]
        public static Factory<PgAggregateOptionClause, Builder> Factory => 
        factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Only the sequence can be swapped; passing null keeps the current one, so Copy() gives a
        /// new node with the same children. Lpar and Rpar are reused as they are, and TrackCopy
        /// links the result to this node through the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAggregateOptionClause Copy(Sequence<IPgAggregateOption, SqlComma> aggregateOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PgEmit.Instance.CreateAggregateOptionClause(Lpar, aggregateOption ?? AggregateOption, Rpar);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Passes each of the three children through the replacer context and builds a fresh node
        /// from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
        PgEmit.Instance.CreateAggregateOptionClause(ctx.Apply(Lpar), ctx.Apply(AggregateOption), ctx.Apply(Rpar));

        /// <summary>
        /// Gives the generic Factory a way to make error nodes from a location or from raw text,
        /// and to open a Builder on an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PgAggregateOptionClause, Builder>
        {
            protected override PgAggregateOptionClause CreateErrorNode(ref LocationInfo location) =>
                new PgAggregateOptionClause(ref location);
            protected override PgAggregateOptionClause CreateErrorNode(Sequence<PlainAtom> text) =>
                new PgAggregateOptionClause(text);

            public override Builder CreateBuilder(PgAggregateOptionClause node) => new Builder(node);
        }

        #region Serialization -- generated code

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PgAggregateOptionClause>
        {
            public override long Key => PgAggregateOptionClause.uniqueKey;

            protected override void WriteChildren(PgAggregateOptionClause node, SerializerContext ctx)
            {
    			ctx.Write(node.Lpar);
				node.AggregateOption.Serialize(ctx);
				ctx.Write(node.Rpar);
            }

            /// <summary>
            /// Reads back Lpar, the sequence and Rpar in the order they were written, and uses the
            /// unchecked constructor.
            /// </summary>
            protected override PgAggregateOptionClause CreateObject(SerializerContext ctx)
            {
                return new PgAggregateOptionClause(
					(SqlPunctuator)ctx.Read(),
					Sequence<IPgAggregateOption, SqlComma>.Read(ctx),
					(SqlPunctuator)ctx.Read(), 0);
            }
        }
        #endregion

    
        /// <summary>
        /// Holds only the option sequence; the parentheses come from Origin when editing an
        /// existing node, or from the PgEmit factory otherwise.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgAggregateOptionClause>
        {
            Sequence<IPgAggregateOption, SqlComma> aggregateOption;
            /// <summary>
            /// Created lazily from the current sequence; once it exists, BuildImpl uses its output
            /// in place of the aggregateOption field.
            /// </summary>
            SequenceBuilder<IPgAggregateOption, SqlComma> aggregateOptionBuilder = null;

            public Builder(PgAggregateOptionClause origin = null)
            : base(origin)
            {
                if (origin != null)
                {
                    aggregateOption = origin.AggregateOption;
                }
            }

            public override int TypeId => PgConstants.AggregateOptionClause;

            public SequenceBuilder<IPgAggregateOption, SqlComma> AggregateOptionBuilder => 
            aggregateOptionBuilder ?? (aggregateOptionBuilder = CreateSequenceBuilder(aggregateOption));
            public Sequence<IPgAggregateOption, SqlComma> AggregateOption
            {
                get => aggregateOption;
                // Clears the sequence builder so that the assigned value is the one BuildImpl
                // uses.
                set
                {
                    aggregateOption = value;
                    SetModified();
                    aggregateOptionBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, the node is copied; a null sequence then falls back to the origin's
            /// sequence inside Copy. Without an origin, PgEmit builds the clause from the sequence
            /// and the collected Comments, and an ArgumentNullException is turned into the
            /// builder's missing-member error.
            /// </summary>
            protected override PgAggregateOptionClause BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(aggregateOptionBuilder?.Build() ?? aggregateOption, CopyTrackerToken);
                }
                try
                {
                    return PgEmit.Instance.AggregateOptionClause(
                        aggregateOptionBuilder?.Build() ?? aggregateOption,
                        Comments
                    );
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}

namespace Miberia.Pg.Sql.Ast 
{
    /// <summary>
    /// Node for "ORDER BY arg, arg, ...": the two keyword tokens are followed by the argument
    /// sequence, and its construction, copy, serialization and building follow the same pattern as
    /// the option clause.
    /// </summary>
    public class PgAggregateOrderBy 
    : PgCompound
    {
        public readonly SqlKeyword Order;
        public readonly SqlKeyword By;
        public readonly Sequence<PgAggregateArgument, SqlComma> Argument;

        public const string NodeName = "AggregateOrderBy";
        static NodeFactory factory = null;
        const long uniqueKey = 639276723731669728;
    
        [ExcludeFromCodeCoverage]
        internal PgAggregateOrderBy(SqlKeyword order, SqlKeyword by, Sequence<PgAggregateArgument, SqlComma> argument)
        : this(MemberValidation(order, by, argument) ? order : null, by, argument, 0) {}

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword order, SqlKeyword by, Sequence<PgAggregateArgument, SqlComma> argument)
        {
            // The null checks run in the order Order, By, Argument, and only the first null found
            // is named.
            var paramName = order == null ? "Order" : by == null ? "By" : argument == null ? "Argument" : null;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "PgAggregateOrderBy must not contain null members.");
            }
            return true;
        }
    
        /// <summary>
        /// Unchecked overload used by the serializer; the 0 passed from the validating constructor
        /// selects it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAggregateOrderBy(SqlKeyword order, SqlKeyword by, Sequence<PgAggregateArgument, SqlComma> argument, int __filler)
        : base(0)
        {
            Order = order;
            By = by;
            Argument = argument;
        }
    
        [ExcludeFromCodeCoverage]
        internal PgAggregateOrderBy(SqlKeyword order, SqlKeyword by, Sequence<PgAggregateArgument, SqlComma> argument, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(order, by, argument) ? order : null, by, argument) {}

        [ExcludeFromCodeCoverage]
        protected PgAggregateOrderBy(ref LocationInfo locationInfo, SqlKeyword order, SqlKeyword by, Sequence<PgAggregateArgument, SqlComma> argument)
        : base(ref locationInfo, false)
        {
            Order = order;
            By = by;
            Argument = argument;
        }
    
        [ExcludeFromCodeCoverage]
        protected PgAggregateOrderBy(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) {}
    
        [ExcludeFromCodeCoverage]
        protected internal PgAggregateOrderBy(Sequence<PlainAtom> text)
        : base(text) {}
    
        [ExcludeFromCodeCoverage]
        protected internal PgAggregateOrderBy(ref LocationInfo locationInfo)
        : base(ref locationInfo, true) {}
    
        [ExcludeFromCodeCoverage]
        protected PgAggregateOrderBy(PlainAtom node)
        : base(node) {}

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.AggregateOrderBy;

        /// <summary>
        /// The keywords occupy slots 0 and 1 and the argument sequence slot 2; indexes outside that
        /// range throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Order);
                case 1: return slot.Fill(By);
                case 2: return Argument.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
    
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
    
        [ExcludeFromCodeCoverage]
        public static Factory<PgAggregateOrderBy, Builder> Factory => 
        factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Order and By are reused; a null argument keeps the existing sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAggregateOrderBy Copy(Sequence<PgAggregateArgument, SqlComma> argument = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PgEmit.Instance.CreateAggregateOrderBy(Order, By, argument ?? Argument);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
        PgEmit.Instance.CreateAggregateOrderBy(ctx.Apply(Order), ctx.Apply(By), ctx.Apply(Argument));

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PgAggregateOrderBy, Builder>
        {
            protected override PgAggregateOrderBy CreateErrorNode(ref LocationInfo location) =>
                new PgAggregateOrderBy(ref location);
            protected override PgAggregateOrderBy CreateErrorNode(Sequence<PlainAtom> text) =>
                new PgAggregateOrderBy(text);

            public override Builder CreateBuilder(PgAggregateOrderBy node) => new Builder(node);
        }

        #region Serialization -- generated code

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PgAggregateOrderBy>
        {
            public override long Key => PgAggregateOrderBy.uniqueKey;

            /// <summary>
            /// The order of the writes here fixes the order of the reads in CreateObject below.
            /// </summary>
            protected override void WriteChildren(PgAggregateOrderBy node, SerializerContext ctx)
            {
    			ctx.Write(node.Order);
				ctx.Write(node.By);
				node.Argument.Serialize(ctx);
            }

            /// <summary>
            /// Reads the two keywords and then the sequence, matching WriteChildren, and skips the
            /// null checks.
            /// </summary>
            protected override PgAggregateOrderBy CreateObject(SerializerContext ctx)
            {
                return new PgAggregateOrderBy(
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					Sequence<PgAggregateArgument, SqlComma>.Read(ctx), 0);
            }
        }
        #endregion

    
        /// <summary>
        /// Exposes only the argument sequence; the keywords are taken from the origin or supplied
        /// by the PgEmit factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgAggregateOrderBy>
        {
            Sequence<PgAggregateArgument, SqlComma> argument;
            SequenceBuilder<PgAggregateArgument, SqlComma> argumentBuilder = null;

            public Builder(PgAggregateOrderBy origin = null)
            : base(origin)
            {
                if (origin != null)
                {
                    argument = origin.Argument;
                }
            }

            public override int TypeId => PgConstants.AggregateOrderBy;

            public SequenceBuilder<PgAggregateArgument, SqlComma> ArgumentBuilder => 
            argumentBuilder ?? (argumentBuilder = CreateSequenceBuilder(argument));
            public Sequence<PgAggregateArgument, SqlComma> Argument
            {
                get => argument;
                set
                {
                    argument = value;
                    SetModified();
                    argumentBuilder = null;
                }
            }

            /// <summary>
            /// Prefers the sequence builder's result over the stored field. It copies the origin
            /// when there is one, and otherwise calls PgEmit, which turns a missing argument into
            /// the builder's missing-member error.
            /// </summary>
            protected override PgAggregateOrderBy BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(argumentBuilder?.Build() ?? argument, CopyTrackerToken);
                }
                try
                {
                    return PgEmit.Instance.AggregateOrderBy(
                        argumentBuilder?.Build() ?? argument,
                        Comments
                    );
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
