/*
 * Models a routine-type node in the SQL syntax tree. It holds an optional leading keyword, kept in
 * an Option, and a required routine keyword, exposed to the tree machinery as two slots in that
 * order. The internal constructors check only the routine keyword for null, while the protected
 * overloads store both values unchecked for the serializer and for error nodes. Copy, Replace and
 * the builder produce new nodes through SqlEmit. A builder with an origin goes through Copy, so a
 * null routine type there keeps the origin's value.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    public class SqlRoutineType : SqlCompound
    {
        /// <summary>
        /// Optional child; an empty Option means no leading keyword. The builder takes it over from
        /// an origin only when HasValue is true.
        /// </summary>
        public readonly Option<SqlInstanceStaticConstructorKeyword> Keyword;
        /// <summary>
        /// Required child. It stays null only on error, text and PlainAtom nodes, whose
        /// constructors never assign it.
        /// </summary>
        public readonly SqlRoutineKeyword RoutineType;

        public const string NodeName = "RoutineType";

        private static NodeFactory factory;
        
        #region SqlRoutineType Constructor

        /// <summary>
        /// Only routineType is checked, and the exception's parameter name is NodeName, that is
        /// "RoutineType". The keyword is an Option and is never rejected. The method either throws
        /// or returns true, so the callers' default branch never runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation (
            SqlRoutineKeyword routineType
        ) {
            var argumentNullExceptionMemberName = 
                (routineType == null) ? NodeName :
                null;

            if (!(argumentNullExceptionMemberName is null)) {
                throw new ArgumentNullException(argumentNullExceptionMemberName, "SqlRoutineType must not contain null members.");
            }
            
            return true;
        }

        /// <summary>
        /// Validation runs inside the initializer, before the chained constructor and its base
        /// call.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlRoutineType(Option<SqlInstanceStaticConstructorKeyword> keyword, SqlRoutineKeyword routineType) : this(MemberValidation(routineType) ? keyword : default, routineType, 0) { }

        [ExcludeFromCodeCoverage]
        internal SqlRoutineType(Option<SqlInstanceStaticConstructorKeyword> keyword, SqlRoutineKeyword routineType, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(routineType) ? keyword : default, routineType) { }

        /// <summary>
        /// Stores both values unchecked. The ignored int only separates this overload from the
        /// internal one that takes the same first two parameters.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected
        SqlRoutineType (
            Option<SqlInstanceStaticConstructorKeyword> keyword, 
            SqlRoutineKeyword routineType,
            int __filler
        ) : base(0)
        {
            Keyword = keyword;
            RoutineType = routineType;
        }
        #endregion
        #region SqlRoutineType Constructor Location

        /// <summary>
        /// The location comes first so this signature differs from the internal location overload;
        /// false marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected
        SqlRoutineType (
            ref LocationInfo locationInfo,
            Option<SqlInstanceStaticConstructorKeyword> keyword, 
            SqlRoutineKeyword routineType
        ) : base(ref locationInfo, false)
        {
            Keyword = keyword;
            RoutineType = routineType;
        }
        #endregion

        /// <summary>
        /// Passes the error flag through and assigns neither member, so Keyword holds
        /// default(Option&lt;SqlInstanceStaticConstructorKeyword&gt;) and RoutineType stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected
        SqlRoutineType (
            ref LocationInfo locationInfo,
            bool isError
        ) : base(ref locationInfo, isError)
        {
        }

        #region SqlRoutineType Constructor Text

        [ExcludeFromCodeCoverage]
        protected internal
        SqlRoutineType (
            Sequence<PlainAtom> text
        ) : base(text) { }

        #endregion
        
        #region SqlRoutineType Constructor Error without members

        /// <summary>
        /// Location-only error node with the error flag set to true; the factory's location-based
        /// CreateErrorNode calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal
        SqlRoutineType (
            ref LocationInfo locationInfo
        ) : base(ref locationInfo, true) { }
        #endregion

        #region SqlRoutineType Constructor PlainAtom

        [ExcludeFromCodeCoverage]
        protected
        SqlRoutineType (
            PlainAtom node
        ) : base(node)
        {
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get { return SqlConstants.RoutineType; }
        }

        /// <summary>
        /// Slot 0 is filled by the Option itself through Keyword.Fill, which receives the slot by
        /// reference, and slot 1 holds RoutineType. Any other index throws ArgumentException, in
        /// line with a SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot (int index, ref Slot slot)
        {
            switch (index) {
                case 0: return Keyword.Fill(ref slot);
                case 1: return slot.Fill(RoutineType);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlRoutineType, Builder>
        {                 
            protected override SqlRoutineType CreateErrorNode(ref LocationInfo location)
            {
                return new SqlRoutineType(ref location);
            }

            protected override SqlRoutineType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlRoutineType(text);
            }

            public override Builder CreateBuilder(SqlRoutineType node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Created on the first read and cached in the static factory field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlRoutineType, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        #region Copy with modifications
        private const long uniqueKey = 639276723485550445L;

        /// <summary>
        /// Null arguments keep the current values. Because keyword is a nullable Option, passing an
        /// Option with no value replaces Keyword with that empty Option, while passing null keeps
        /// it. For example, Copy(routineType: k) keeps Keyword and swaps only the routine keyword.
        /// Children are not copied; the existing objects are reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlRoutineType Copy(Option<SqlInstanceStaticConstructorKeyword>? keyword = null, SqlRoutineKeyword routineType = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateRoutineType(keyword.HasValue ? keyword.Value : Keyword, routineType == null ? RoutineType : routineType);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion

        #region Replace

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children are passed through ctx.Apply before the new node is built.
            return SqlEmit.Instance.CreateRoutineType(ctx.Apply(Keyword), ctx.Apply(RoutineType));
        }

        #endregion

        #region Serializer

        /// <summary>
        /// Writes the Option first through its own Serialize, then the routine keyword.
        /// CreateObject reads them back in the same order with Option.Read and ctx.Read, then calls
        /// the unchecked constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlRoutineType>
        {
            public override long Key {
                get { return uniqueKey; }
            }
            
            protected override void WriteChildren(SqlRoutineType node, SerializerContext ctx)
            {
                node.Keyword.Serialize(ctx);
                ctx.Write(node.RoutineType);
            }

            protected override SqlRoutineType CreateObject(SerializerContext ctx)
            {
                return new SqlRoutineType(
                    (Option<SqlInstanceStaticConstructorKeyword>) Option<SqlInstanceStaticConstructorKeyword>.Read(ctx)
                    , (SqlRoutineKeyword) ctx.Read()
                    , __filler: 0);
            }
        }
        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlRoutineType> {

            /// <summary>
            /// Takes the origin's keyword only when it is present, otherwise the field stays null;
            /// RoutineType is always taken over directly.
            /// </summary>
            public Builder(SqlRoutineType origin = null) : base(origin)
            {
                if (!(origin is null))
                {
                    if (origin.Keyword.HasValue) keyword = origin.Keyword.Value;
                    routineType = origin.RoutineType;
                }
            }

            public override int TypeId { 
                get { return SqlConstants.RoutineType; }
            }

            /// <summary>
            /// Stored as a plain reference rather than an Option. The setter accepts null and
            /// always marks the builder modified.
            /// </summary>
            SqlInstanceStaticConstructorKeyword keyword;
            public SqlInstanceStaticConstructorKeyword Keyword
            {                
                get { return keyword; }
                set { keyword = value; SetModified(); }
            }

            SqlRoutineKeyword routineType;
            /// <summary>
            /// Null is rejected only when the builder has no origin. With an origin, a null is
            /// accepted and BuildImpl passes it to Copy, where null means the origin's routine
            /// keyword is kept.
            /// </summary>
            public SqlRoutineKeyword RoutineType
            {                
                get { return routineType; }
                set { 
                    if (Origin is null && value is null) {
                        throw new ArgumentNullException("value", "RoutineType value can't be null.");
                    }
                    routineType = value; 
                    SetModified(); 
                }
            }


            /// <summary>
            /// With an origin, the result is a copy carrying the builder's keyword, routine type
            /// and CopyTrackerToken. Without one, SqlEmit builds a fresh node, and an
            /// ArgumentNullException for a missing member is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            protected override SqlRoutineType BuildImpl()
            {
                if (!(Origin is null))
                {
                    return Origin.Copy(keyword: keyword, routineType: routineType, trackerTokenSource: CopyTrackerToken);
                }
                
                
                try
                {            
                    return SqlEmit.Instance.RoutineType(routineType, keyword: keyword);
                }
                catch (ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }
        }
        #endregion
    } // SqlRoutineType
} // Miberia.AnsiSql.AST
