/*
 * Defines three syntax-tree nodes for grant clauses, each holding exactly three keyword members in
 * a fixed order: exempt/access/policy, exempt/redaction/policy and flashback/any/table. The
 * internal constructors run MemberValidation inside the constructor initializer, throwing
 * ArgumentNullException for the first null member, and then delegate to protected constructors
 * that assign the readonly fields. A filler-int overload lets deserialization build a node without
 * that check. GetSlot, Serializer.WriteChildren and Serializer.CreateObject all use the same
 * member order, so a stored node reads back into the same fields, while Copy, Replace and each
 * Builder create new instances through OraEmit.Instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Grant node whose members are, in slot order, Exempt, Access and Policy. Exempt is the only
    /// member typed OraKeyword; the other two are SqlKeyword, and the serializer's casts depend on
    /// that split.
    /// </summary>
    public class OraExemptAccessPolicyGrant : OraCompound, ISqlGrant
    {
        public const string NodeName = "ExemptAccessPolicyGrant";

        public readonly OraKeyword Exempt;

        public readonly SqlKeyword Access;

        public readonly SqlKeyword Policy;

        /// <summary>
        /// Null until the Factory property is first read; after that every read for this class
        /// returns the same instance.
        /// </summary>
        private static NodeFactory factory = null;

        /// <summary>
        /// Returned by Serializer.Key. The three classes in this file each use a different value,
        /// so their stored nodes can be told apart.
        /// </summary>
        private const long uniqueKey = 639276723779584414L;

        /// <summary>
        /// Validating constructor. The check has to run in the initializer, before the protected
        /// constructor assigns fields, so it is written as a ternary. That ternary always yields
        /// exempt, because MemberValidation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]

        internal OraExemptAccessPolicyGrant(OraKeyword exempt, SqlKeyword access, SqlKeyword policy)
        
            : this(MemberValidation(exempt, access, policy) ? exempt : null, access, policy, 0)
        
        {
        }

        /// <summary>
        /// Checks the members in the order Exempt, Access, Policy and reports only the first null
        /// one. For example, with exempt set and both access and policy null, the exception names
        /// "Access". Returning a bool lets the call sit inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword exempt, SqlKeyword access, SqlKeyword policy)
        {
            var argumentNull = exempt == null ? "Exempt" : (access == null ? "Access" : (policy == null ? "Policy" : null));
            if (argumentNull != null)
            throw new ArgumentNullException(argumentNull, "OraExemptAccessPolicyGrant must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns the fields without any null check. The unused int only separates this signature
        /// from the three-argument internal constructor. Serializer.CreateObject calls it directly,
        /// so deserialized members do not pass through MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraExemptAccessPolicyGrant(OraKeyword exempt, SqlKeyword access, SqlKeyword policy, int __filler)
        
            : base(0)
        
        {
            Exempt = exempt;
            Access = access;
            Policy = policy;
        }

        /// <summary>
        /// Same validation as the three-argument constructor, but it keeps the caller's source
        /// location, passing it by ref to the base with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraExemptAccessPolicyGrant(OraKeyword exempt, SqlKeyword access, SqlKeyword policy, ref LocationInfo locationInfo)
        
            : this(ref locationInfo, MemberValidation(exempt, access, policy) ? exempt : null, access, policy)
        
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraExemptAccessPolicyGrant(ref LocationInfo locationInfo, OraKeyword exempt, SqlKeyword access, SqlKeyword policy)
        
            : base(ref locationInfo, false)
        
        {
            Exempt = exempt;
            Access = access;
            Policy = policy;
        }

        /// <summary>
        /// Lets a derived type choose the error flag itself. The members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraExemptAccessPolicyGrant(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Used by NodeFactory's text overload of CreateErrorNode. Exempt, Access and Policy are
        /// left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraExemptAccessPolicyGrant(Sequence<PlainAtom> text)
        : base(text)
        {
        }

        /// <summary>
        /// Error node built from a location alone: the base receives isError true and all three
        /// members stay null. NodeFactory's location overload returns this.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraExemptAccessPolicyGrant(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraExemptAccessPolicyGrant(PlainAtom node)
        : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.ExemptAccessPolicyGrant;
            }
        }

        /// <summary>
        /// Maps slot index 0 to Exempt, 1 to Access and 2 to Policy. Any other index throws
        /// ArgumentException, so this switch and SlotCount must change together.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                return slot.Fill(Exempt);
                case 1:
                return slot.Fill(Access);
                case 2:
                return slot.Fill(Policy);
                default:
                throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// Creates the NodeFactory on the first read and caches it in the static field for every
        /// later read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraExemptAccessPolicyGrant, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Builds a new node from the same member instances through OraEmit rather than cloning
        /// them, then registers it with TrackCopy. trackerTokenSource may be left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraExemptAccessPolicyGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateExemptAccessPolicyGrant
            (Exempt, Access, Policy);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Passes each member through ctx.Apply in slot order and builds a fresh node from the
        /// results. The receiver itself is unchanged, since its fields are readonly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateExemptAccessPolicyGrant(ctx.Apply(Exempt), ctx.Apply(Access)
            , ctx.Apply(Policy));
        }

        /// <summary>
        /// Supplies error nodes from either a location or text, and supplies builders seeded with
        /// an existing node as their origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraExemptAccessPolicyGrant, Builder>
        {
            protected override OraExemptAccessPolicyGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraExemptAccessPolicyGrant(ref location);
            }

            protected override OraExemptAccessPolicyGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraExemptAccessPolicyGrant(text);
            }

            public override Builder CreateBuilder(OraExemptAccessPolicyGrant node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so a composition container can discover
        /// it. Key links stored data to this class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<OraExemptAccessPolicyGrant>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// The write order must match the read order in CreateObject, because reads are
            /// positional and each result is cast to its field's type. Swapping Exempt and Access
            /// here would send a SqlKeyword into the OraKeyword cast.
            /// </summary>
            protected override void WriteChildren(OraExemptAccessPolicyGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Exempt);
                ctx.Write(node.Access);
                ctx.Write(node.Policy);
            }

            /// <summary>
            /// C# evaluates the three Read calls left to right, so they fill Exempt, Access and
            /// Policy in the order WriteChildren wrote them. The filler 0 selects the
            /// non-validating constructor.
            /// </summary>
            protected override OraExemptAccessPolicyGrant CreateObject(SerializerContext ctx)
            {
                return new OraExemptAccessPolicyGrant((OraKeyword) ctx.Read(), 
                (SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Builds this node either as a copy of an origin node or fresh from the builder's
        /// collected comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraExemptAccessPolicyGrant>
        {
            public Builder(OraExemptAccessPolicyGrant origin = null) : base(origin)
            {
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.ExemptAccessPolicyGrant;
                }
            }

            /// <summary>
            /// With an origin, returns a copy of it made with the builder's tracker token.
            /// Otherwise it builds from Comments through OraEmit, and any ArgumentNullException
            /// raised there is rethrown as the exception GetMissingMemberException makes from it.
            /// </summary>
            protected override OraExemptAccessPolicyGrant BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                
                try
                {
                    return OraEmit.Instance.ExemptAccessPolicyGrant(Comments);
                }
                catch(ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    /// <summary>
    /// Same layout as the access-policy grant, except that both Exempt and Redaction are OraKeyword
    /// and only Policy is SqlKeyword. Its serializer therefore casts differently in the second
    /// position.
    /// </summary>
    public class OraExemptRedactionPolicyGrant : OraCompound, ISqlGrant
    {
        public const string NodeName = "ExemptRedactionPolicyGrant";

        public readonly OraKeyword Exempt;

        public readonly OraKeyword Redaction;

        public readonly SqlKeyword Policy;

        private static NodeFactory factory = null;

        /// <summary>
        /// Serializer key for this class; it differs from the keys of the other two grants in this
        /// file.
        /// </summary>
        private const long uniqueKey = 639276723779587097L;

        /// <summary>
        /// Validates before delegating to the filler constructor. A null member throws, so the node
        /// is never built.
        /// </summary>
        [ExcludeFromCodeCoverage]

        internal OraExemptRedactionPolicyGrant(OraKeyword exempt, OraKeyword redaction, SqlKeyword policy)
        
            : this(MemberValidation(exempt, redaction, policy) ? exempt : null, redaction, policy, 0)
        
        {
        }

        /// <summary>
        /// With exempt and redaction set but policy null, the exception names "Policy". With all
        /// three null, only "Exempt" is reported.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword exempt, OraKeyword redaction, SqlKeyword policy)
        {
            var argumentNull = exempt == null ? "Exempt" : (redaction == null ? "Redaction" : (policy == null ? "Policy" : null));
            if (argumentNull != null)
            throw new ArgumentNullException(argumentNull, "OraExemptRedactionPolicyGrant must not contain null members.");
            return true;
        }

        /// <summary>
        /// Skips MemberValidation. The int exists only to make this overload distinct, and the
        /// serializer relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraExemptRedactionPolicyGrant(OraKeyword exempt, OraKeyword redaction, SqlKeyword policy, int __filler)
        
            : base(0)
        
        {
            Exempt = exempt;
            Redaction = redaction;
            Policy = policy;
        }

        [ExcludeFromCodeCoverage]
        internal OraExemptRedactionPolicyGrant(OraKeyword exempt, OraKeyword redaction, SqlKeyword policy, ref LocationInfo locationInfo)
        
            : this(ref locationInfo, MemberValidation(exempt, redaction, policy) ? exempt : null, redaction, policy)
        
        {
        }

        /// <summary>
        /// Stores the members with the given location and isError false. Callers reach it only
        /// after validation through the location-taking internal constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraExemptRedactionPolicyGrant(ref LocationInfo locationInfo, OraKeyword exempt, OraKeyword redaction, SqlKeyword policy)
        
            : base(ref locationInfo, false)
        
        {
            Exempt = exempt;
            Redaction = redaction;
            Policy = policy;
        }

        [ExcludeFromCodeCoverage]
        protected OraExemptRedactionPolicyGrant(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraExemptRedactionPolicyGrant(Sequence<PlainAtom> text)
        : base(text)
        {
        }

        /// <summary>
        /// Error node from a location: isError true and all members null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraExemptRedactionPolicyGrant(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraExemptRedactionPolicyGrant(PlainAtom node)
        : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.ExemptRedactionPolicyGrant;
            }
        }

        /// <summary>
        /// Slot order is Exempt, Redaction, Policy, the same order WriteChildren uses. Indexes
        /// outside 0..2 throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                return slot.Fill(Exempt);
                case 1:
                return slot.Fill(Redaction);
                case 2:
                return slot.Fill(Policy);
                default:
                throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// Lazily creates and caches this class's own NodeFactory; it is not shared with the other
        /// grants.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraExemptRedactionPolicyGrant, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Rebuilds through OraEmit using the existing member objects, then tracks the copy against
        /// the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraExemptRedactionPolicyGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateExemptRedactionPolicyGrant
            (Exempt, Redaction, Policy);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each member is replaced independently through ctx.Apply, and a new node is assembled
        /// from the three results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateExemptRedactionPolicyGrant(ctx.Apply(Exempt), ctx.Apply(Redaction)
            , ctx.Apply(Policy));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraExemptRedactionPolicyGrant, Builder>
        {
            protected override OraExemptRedactionPolicyGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraExemptRedactionPolicyGrant(ref location);
            }

            protected override OraExemptRedactionPolicyGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraExemptRedactionPolicyGrant(text);
            }

            public override Builder CreateBuilder(OraExemptRedactionPolicyGrant node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<OraExemptRedactionPolicyGrant>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Writes Exempt, Redaction, Policy; CreateObject must read them back in exactly this
            /// order.
            /// </summary>
            protected override void WriteChildren(OraExemptRedactionPolicyGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Exempt);
                ctx.Write(node.Redaction);
                ctx.Write(node.Policy);
            }

            /// <summary>
            /// The second Read is cast to OraKeyword here, unlike the access-policy serializer. If
            /// a field's type changes, the matching cast has to change with it.
            /// </summary>
            protected override OraExemptRedactionPolicyGrant CreateObject(SerializerContext ctx)
            {
                return new OraExemptRedactionPolicyGrant((OraKeyword) ctx.Read(), 
                (OraKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraExemptRedactionPolicyGrant>
        {
            public Builder(OraExemptRedactionPolicyGrant origin = null) : base(origin)
            {
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.ExemptRedactionPolicyGrant;
                }
            }

            /// <summary>
            /// Copies the origin when one is set. Otherwise an ArgumentNullException from OraEmit
            /// is converted through GetMissingMemberException.
            /// </summary>
            protected override OraExemptRedactionPolicyGrant BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                
                try
                {
                    return OraEmit.Instance.ExemptRedactionPolicyGrant(Comments);
                }
                catch(ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    /// <summary>
    /// Grant node whose members, in slot order, are Flashback, Any and Table. Flashback is
    /// OraKeyword and the other two are SqlKeyword.
    /// </summary>
    public class OraFlashbackAnyTableGrant : OraCompound, ISqlGrant
    {
        public const string NodeName = "FlashbackAnyTableGrant";

        public readonly OraKeyword Flashback;

        public readonly SqlKeyword Any;

        public readonly SqlKeyword Table;

        private static NodeFactory factory = null;

        /// <summary>
        /// Serializer key for this class; it is distinct from the two keys above.
        /// </summary>
        private const long uniqueKey = 639276723779589879L;

        /// <summary>
        /// The ternary always passes flashback once MemberValidation returns, because any null
        /// member throws first.
        /// </summary>
        [ExcludeFromCodeCoverage]

        internal OraFlashbackAnyTableGrant(OraKeyword flashback, SqlKeyword any, SqlKeyword table)
        
            : this(MemberValidation(flashback, any, table) ? flashback : null, any, table, 0)
        
        {
        }

        /// <summary>
        /// Checks Flashback, then Any, then Table. For example, flashback and any set with table
        /// null throws naming "Table"; all three set returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword flashback, SqlKeyword any, SqlKeyword table)
        {
            var argumentNull = flashback == null ? "Flashback" : (any == null ? "Any" : (table == null ? "Table" : null));
            if (argumentNull != null)
            throw new ArgumentNullException(argumentNull, "OraFlashbackAnyTableGrant must not contain null members.");
            return true;
        }

        /// <summary>
        /// Non-validating assignment. The filler 0 in Serializer.CreateObject selects this
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraFlashbackAnyTableGrant(OraKeyword flashback, SqlKeyword any, SqlKeyword table, int __filler)
        
            : base(0)
        
        {
            Flashback = flashback;
            Any = any;
            Table = table;
        }

        /// <summary>
        /// Validates, then keeps the source location by passing it by ref down to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraFlashbackAnyTableGrant(OraKeyword flashback, SqlKeyword any, SqlKeyword table, ref LocationInfo locationInfo)
        
            : this(ref locationInfo, MemberValidation(flashback, any, table) ? flashback : null, any, table)
        
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraFlashbackAnyTableGrant(ref LocationInfo locationInfo, OraKeyword flashback, SqlKeyword any, SqlKeyword table)
        
            : base(ref locationInfo, false)
        
        {
            Flashback = flashback;
            Any = any;
            Table = table;
        }

        [ExcludeFromCodeCoverage]
        protected OraFlashbackAnyTableGrant(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraFlashbackAnyTableGrant(Sequence<PlainAtom> text)
        : base(text)
        {
        }

        /// <summary>
        /// Error node from a location with isError true. Flashback, Any and Table are left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraFlashbackAnyTableGrant(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraFlashbackAnyTableGrant(PlainAtom node)
        : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.FlashbackAnyTableGrant;
            }
        }

        /// <summary>
        /// Index 0 is Flashback, 1 is Any and 2 is Table. Anything else throws, which matches
        /// SlotCount of 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                return slot.Fill(Flashback);
                case 1:
                return slot.Fill(Any);
                case 2:
                return slot.Fill(Table);
                default:
                throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// Created on first access and reused afterwards through the static factory field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraFlashbackAnyTableGrant, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Shares the member instances with the new node and records the copy through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraFlashbackAnyTableGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateFlashbackAnyTableGrant
            (Flashback, Any, Table);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds from the Apply result for each member in slot order; the original node is left
        /// as it was.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateFlashbackAnyTableGrant(ctx.Apply(Flashback), ctx.Apply(Any)
            , ctx.Apply(Table));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraFlashbackAnyTableGrant, Builder>
        {
            protected override OraFlashbackAnyTableGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraFlashbackAnyTableGrant(ref location);
            }

            protected override OraFlashbackAnyTableGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraFlashbackAnyTableGrant(text);
            }

            public override Builder CreateBuilder(OraFlashbackAnyTableGrant node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<OraFlashbackAnyTableGrant>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Order must stay Flashback, Any, Table so the positional reads and casts in
            /// CreateObject line up.
            /// </summary>
            protected override void WriteChildren(OraFlashbackAnyTableGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Flashback);
                ctx.Write(node.Any);
                ctx.Write(node.Table);
            }

            protected override OraFlashbackAnyTableGrant CreateObject(SerializerContext ctx)
            {
                return new OraFlashbackAnyTableGrant((OraKeyword) ctx.Read(), 
                (SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraFlashbackAnyTableGrant>
        {
            public Builder(OraFlashbackAnyTableGrant origin = null) : base(origin)
            {
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.FlashbackAnyTableGrant;
                }
            }

            /// <summary>
            /// Returns a copy of Origin when set. Otherwise it builds from Comments and rethrows an
            /// ArgumentNullException as the missing-member exception.
            /// </summary>
            protected override OraFlashbackAnyTableGrant BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                
                try
                {
                    return OraEmit.Instance.FlashbackAnyTableGrant(Comments);
                }
                catch(ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
