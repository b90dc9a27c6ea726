/*
 * Represents a routine characteristic as an immutable AST node made of an optional Dynamic
 * keyword, Result and Sets keywords and a MaximumReturnedResultSet literal. The internal
 * constructors reject null Result, Sets or MaximumReturnedResultSet and then chain to protected
 * constructors that only assign. Traversal exposes the four children as slots 0 to 3 in
 * declaration order, which is the same order that Replace and the Serializer use. Copy and Builder
 * share a convention in which a null argument means keep the origin's value, and both create the
 * new node through SqlEmit.Instance.
 */
using System.ComponentModel.Composition;
using System;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
	#region class SqlDynamicResultSetRoutineCharacteristic

    public class SqlDynamicResultSetRoutineCharacteristic
         : SqlCompound, ISqlRoutineCharacteristic, ISqlDdlOption, ISqlOrderSensitiveOption
    {
        /// <summary>
        /// Dynamic is an Option, so being absent is a valid state and MemberValidation never checks
        /// it.
        /// </summary>
        public readonly Option<SqlKeyword> Dynamic;
        public readonly SqlKeyword Result;
        public readonly SqlKeyword Sets;
        public readonly SqlLiteral MaximumReturnedResultSet;
        /// <summary>
        /// The name used to idetify nodes of this type.
        /// </summary>
        public const string NodeName = "DynamicResultSetRoutineCharacteristic";

        private const long uniqueKey = 639276723486266334;

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation
		(
            SqlKeyword result
            , SqlKeyword sets
            , SqlLiteral maximumReturnedResultSet)
        {
            // Checks run in order and report only the first null. For example, with Result set and
            // both Sets and MaximumReturnedResultSet null, the exception names Sets.
            var __unknownMember = 
                result == null? "Result":
                sets == null? "Sets":
                maximumReturnedResultSet == null? "MaximumReturnedResultSet":
                null;
			
            if (__unknownMember != null)
            {
                throw new ArgumentNullException(__unknownMember, 
                    "SqlDynamicResultSetRoutineCharacteristic must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The conditional on validation only gates the dynamic argument; the other three members
        /// are passed through as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDynamicResultSetRoutineCharacteristic(Option<SqlKeyword> dynamic, SqlKeyword result, SqlKeyword sets, SqlLiteral maximumReturnedResultSet) : this(MemberValidation(result, sets, maximumReturnedResultSet) ? dynamic : default, result, sets, maximumReturnedResultSet, 0) { }

        [ExcludeFromCodeCoverage]
        internal SqlDynamicResultSetRoutineCharacteristic(Option<SqlKeyword> dynamic, SqlKeyword result, SqlKeyword sets, SqlLiteral maximumReturnedResultSet, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(result, sets, maximumReturnedResultSet) ? dynamic : default, result, sets, maximumReturnedResultSet) { }

        /// <summary>
        /// Assigns without validation; the serializer uses this overload with a filler of 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDynamicResultSetRoutineCharacteristic(Option<SqlKeyword> dynamic,
            SqlKeyword result
            , SqlKeyword sets
            , SqlLiteral maximumReturnedResultSet,
            int __filler) : base(0)
        {
            this.Dynamic = dynamic;
            this.Result = result;
            this.Sets = sets;
            this.MaximumReturnedResultSet = maximumReturnedResultSet;
        }

        [ExcludeFromCodeCoverage]
        protected SqlDynamicResultSetRoutineCharacteristic(
            ref LocationInfo locationInfo,
            Option<SqlKeyword> dynamic,
            SqlKeyword result
            , SqlKeyword sets
            , SqlLiteral maximumReturnedResultSet) : base(ref locationInfo, false)
        {
            this.Dynamic = dynamic;
            this.Result = result;
            this.Sets = sets;
            this.MaximumReturnedResultSet = maximumReturnedResultSet;
		}

        /// <summary>
        /// Error constructors leave every member at its default, so Dynamic holds a default Option
        /// and the other three are null.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected SqlDynamicResultSetRoutineCharacteristic(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
		{
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlDynamicResultSetRoutineCharacteristic(Sequence<PlainAtom> text) : base(text)
		{
		}

        [ExcludeFromCodeCoverage]
        protected internal SqlDynamicResultSetRoutineCharacteristic(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
		{
		}

        [ExcludeFromCodeCoverage]
        protected SqlDynamicResultSetRoutineCharacteristic(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.DynamicResultSetRoutineCharacteristic;
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    // Slot 0 is filled by the Option itself, which handles the absent-keyword
                    // case; the slot count stays 4 either way.
                    return this.Dynamic.Fill(ref slot);
                case 1:
                    return slot.Fill(this.Result);
                case 2:
                    return slot.Fill(this.Sets);
                case 3:
                    return slot.Fill(this.MaximumReturnedResultSet);
                default:
                    // Indexes outside 0 to 3 throw, which matches SlotCount.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
        public static Factory<SqlDynamicResultSetRoutineCharacteristic, Builder> Factory
        {
            get
            {
                // The factory is created on first access and then reused.
                return SqlDynamicResultSetRoutineCharacteristic.factory
                ?? (SqlDynamicResultSetRoutineCharacteristic.factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        public SqlDynamicResultSetRoutineCharacteristic Copy(
            bool? @dynamic = default
            , SqlLiteral maximumReturnedResultSet = default
            , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The nullable bool gives three cases. Null keeps this.Dynamic, true supplies
            // Keyword.Dynamic and false supplies an empty Option. For example, Copy(false) on a
            // node that has Dynamic yields a node without it, while Copy() keeps it. A null
            // literal likewise keeps the current one, and Result and Sets are always carried over.
            var newNode = SqlEmit.Instance.CreateDynamicResultSetRoutineCharacteristic(@dynamic.HasValue ? @dynamic.Value ? Keyword.Dynamic : Option.Empty : this.Dynamic
        , this.Result
        , this.Sets
        , maximumReturnedResultSet == null ? this.MaximumReturnedResultSet : maximumReturnedResultSet
        );
            // Links the new node to this one through the optional token source.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, including the optional keyword, passes through the replacer context
            // before the node is rebuilt.
            return SqlEmit.Instance.CreateDynamicResultSetRoutineCharacteristic(
                ctx.Apply(this.Dynamic)
        , ctx.Apply(this.Result)
        , ctx.Apply(this.Sets)
        , ctx.Apply(this.MaximumReturnedResultSet)
        );
        }

		[ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlDynamicResultSetRoutineCharacteristic, Builder>
        {
            protected override SqlDynamicResultSetRoutineCharacteristic CreateErrorNode(ref LocationInfo location)
            {
                return new SqlDynamicResultSetRoutineCharacteristic(ref location);
            }

            protected override SqlDynamicResultSetRoutineCharacteristic CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlDynamicResultSetRoutineCharacteristic(text);
            }
        
            public override Builder CreateBuilder(SqlDynamicResultSetRoutineCharacteristic node) 
            {
                return new Builder(node);
            }
        }

		[ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlDynamicResultSetRoutineCharacteristic>
        {
            public override long Key { get { return SqlDynamicResultSetRoutineCharacteristic.uniqueKey; } }

            protected override void WriteChildren(SqlDynamicResultSetRoutineCharacteristic node,
                SerializerContext ctx)
            {
                // The write order Dynamic, Result, Sets, MaximumReturnedResultSet must match the
                // read order in CreateObject.
                node.Dynamic.Serialize(ctx);
                ctx.Write(node.Result);
                ctx.Write(node.Sets);
                ctx.Write(node.MaximumReturnedResultSet);
            }

            protected override SqlDynamicResultSetRoutineCharacteristic CreateObject(SerializerContext ctx)
            {
                // Read calls are evaluated left to right, so the arguments consume the stream in
                // the order WriteChildren produced.
                return new SqlDynamicResultSetRoutineCharacteristic(
                Option<SqlKeyword>.Read(ctx)
        ,(SqlKeyword)ctx.Read()
        ,(SqlKeyword)ctx.Read()
        ,(SqlLiteral)ctx.Read()
        , 0);
            }

        }

		[ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlDynamicResultSetRoutineCharacteristic>
        {
            /// <summary>
            /// Null means unchanged when the builder has an origin; both fields are handed to Copy,
            /// which treats null as keep.
            /// </summary>
            bool? dynamic;
            SqlLiteral maximumReturnedResultSet
;

            public Builder(SqlDynamicResultSetRoutineCharacteristic origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // A present keyword sets dynamic to true, but an absent one leaves it null
                    // rather than false. Both cases make Copy keep the origin's value.
                    if (origin.Dynamic.HasValue)
                    {
                        dynamic = true;
                    }
                    this.maximumReturnedResultSet = origin.MaximumReturnedResultSet;
                }
            }

            public override int TypeId => SqlConstants.DynamicResultSetRoutineCharacteristic;

			public bool? Dynamic
                {
                    get { return dynamic; }
                    set
                    {
                        dynamic = value;
                        // Marks the builder as changed after the new value is stored.
                        SetModified();
                    }
                }
        
			public SqlLiteral MaximumReturnedResultSet
                {
                    get
                    {
                        return maximumReturnedResultSet;
                    }
                    set
                    {
                        // Null is rejected only when there is no origin; with an origin, null is
                        // accepted and makes Copy keep the origin's literal.
                        if (Origin == null)
                        {
                            if(value==null)
                                throw new ArgumentNullException(nameof(value), "MaximumReturnedResultSet value can't be null.");
                        }
                        maximumReturnedResultSet = value;
                        SetModified();
                    }
                }
                protected override SqlDynamicResultSetRoutineCharacteristic BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, building is a Copy that carries the builder's overrides and
                    // copy-tracking token.
                    return Origin.Copy(
                    dynamic,
                    maximumReturnedResultSet, 
                    CopyTrackerToken);
                }
                try {
                    // Without an origin the literal, the nullable dynamic flag and the comments go
                    // to SqlEmit. The literal is null here only if it was never set, and an
                    // ArgumentNullException from this call is turned into a missing-member error.
                    return SqlEmit.Instance.DynamicResultSetRoutineCharacteristic(
                    maximumReturnedResultSet,

                    this.dynamic
,
                    Comments);
                    }
                catch (ArgumentNullException __unknownParam)
                {
                    throw this.GetMissingMemberException(__unknownParam);
                }
            }
        }

	}
    #endregion

}
