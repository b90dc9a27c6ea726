/*
 * Defines four syntax-tree node types for SQL grant forms, each holding one or two SqlKeyword
 * children and implementing ISqlGrant. Nodes come from validated internal constructors that reject
 * null children, from unvalidated constructors that the Serializer uses when reading stored nodes,
 * or from error constructors that carry only a location, raw text or a PlainAtom. The base
 * SqlCompound reaches the children by slot index, the Serializer writes and reads them in that
 * same order, and Copy, Replace and each nested Builder create new nodes through SqlEmit.Instance.
 * The four classes repeat one pattern member for member.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Grant node holding the single keyword Index; Copy, Replace and the Builder all produce new
    /// instances through SqlEmit.Instance rather than calling these constructors directly.
    /// </summary>
    public class SqlIndexGrant : SqlCompound, ISqlGrant
    {
        /// <summary>
        /// Sole child; stays null in nodes made by the error, text or PlainAtom constructors, which
        /// never assign it.
        /// </summary>
        public readonly SqlKeyword Index;

        /// <summary>
        /// Public name for the node kind, separate from the integer AstType.
        /// </summary>
        public const string NodeName = "IndexGrant";

        /// <summary>
        /// Validating entry point: the ternary exists so MemberValidation can run inside the
        /// constructor initializer, before base(0) is reached; MemberValidation either returns true
        /// or throws, so the null branch is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlIndexGrant(SqlKeyword index) : 
                this(MemberValidation(index) ? index : null, 0) { }

        /// <summary>
        /// Throws ArgumentNullException naming the first null child, otherwise returns true; the
        /// bool result is what lets it be called as an expression in constructor initializers.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword index)
        {
            string argName =
                index == null ? "Index" :
                null;
            
            if (argName != null)
            {
                throw new System.ArgumentNullException(argName, "SqlIndexGrant must not contain null members.");
            }
            
            return true;
        }
        
        /// <summary>
        /// Unvalidated constructor used by the validating overload and by Serializer.CreateObject;
        /// the int parameter only separates its signature from the internal one, and the base is
        /// called without a LocationInfo.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlIndexGrant(SqlKeyword index, int __filler) :
            base(0)
        {
            this.Index = index;
        }

        /// <summary>
        /// Validating overload that also records the source location; the parameters are reordered
        /// in the chained call, which selects the protected location constructor below instead of
        /// this one again.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlIndexGrant(SqlKeyword index, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(index) ? index : null)
        { }

        /// <summary>
        /// Non-error node at a known location: passes isError false to the base and stores the
        /// child without checking it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected  SqlIndexGrant(ref LocationInfo locationInfo, SqlKeyword index) :
            base(ref locationInfo, false)
        {
            this.Index = index;
        }

        /// <summary>
        /// Location-only constructor with an explicit error flag; Index is left null whichever flag
        /// is given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlIndexGrant( ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Error node built from raw text atoms; NodeFactory.CreateErrorNode uses it for text
        /// input.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlIndexGrant(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Shorthand for an error node at a location: it passes isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlIndexGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        /// <summary>
        /// Wraps an existing PlainAtom; no child is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlIndexGrant(PlainAtom node) : base(node) { }

        /// <summary>
        /// Type id reported to the base class; Builder.TypeId returns the same constant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.IndexGrant; } }

        /// <summary>
        /// Maps slot indexes to children for the base class: 0 yields Index, and any other index,
        /// such as 1 or -1, throws ArgumentException. Must stay consistent with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(Index);
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary>
        /// Created on first access and reused on every later access.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlIndexGrant, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        static NodeFactory factory;

        /// <summary>
        /// Supplies the generic factory with the two error-node shapes and with a Builder seeded
        /// from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlIndexGrant, Builder>
        {
            protected override SqlIndexGrant CreateErrorNode(ref LocationInfo location)
            {
                return new SqlIndexGrant(ref location);
            }

            protected override SqlIndexGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlIndexGrant(text);
            }

            public override Builder CreateBuilder(SqlIndexGrant node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so a composition container can discover
        /// it without explicit registration.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlIndexGrant>
        {
            /// <summary>
            /// Identifies this node type's serialized form by the uniqueKey constant below.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes children in slot order; CreateObject must read them back in exactly this
            /// order.
            /// </summary>
            protected override void WriteChildren(SqlIndexGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Index);
            }

            /// <summary>
            /// Rebuilds through the unvalidated filler constructor, so MemberValidation is not run
            /// and no LocationInfo is restored.
            /// </summary>
            protected override SqlIndexGrant CreateObject(SerializerContext ctx)
            {
                return new SqlIndexGrant(
                    (SqlKeyword)ctx.Read(),
                    0);
            }
        }

        /// <summary>
        /// Serializer key for this type; each of the four classes here uses a different value.
        /// </summary>
        const long uniqueKey = 639276723485914053L;

        /// <summary>
        /// Creates a new node through SqlEmit.Instance.CreateIndexGrant, passing the current child
        /// as is, then links it to this node through TrackCopy; trackerTokenSource may be left
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlIndexGrant Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
         
            var result = SqlEmit.Instance.CreateIndexGrant(
                this.Index);
            this.TrackCopy(result, trackerTokenSource);
            return result; }

        /// <summary>
        /// Lets the replacer context map the child and then creates a fresh node from the result,
        /// since Index is readonly and this instance cannot be altered.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateIndexGrant(
                ctx.Apply(Index));
        }

        /// <summary>
        /// Builder for this node: with an Origin it copies, otherwise it asks
        /// SqlEmit.Instance.IndexGrant for a node from the collected Comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlIndexGrant>
        {
            public Builder(SqlIndexGrant origin = null) : base(origin) { }

            public override int TypeId { get { return SqlConstants.IndexGrant; } }

            protected override SqlIndexGrant BuildImpl()
            {
                // Copy path: CopyTrackerToken lets Copy link the result back to the origin through
                // TrackCopy.
                if (this.Origin != null)
                    return this.Origin.Copy(this.CopyTrackerToken);

                // SqlEmit.Instance.IndexGrant receives only the Comments; any
                // ArgumentNullException it raises is turned into the builder's missing-member
                // exception.
                try
                {
                    return SqlEmit.Instance.IndexGrant(
                        this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
    /// <summary>
    /// Same single-keyword shape as SqlIndexGrant, with Insert as the child and its own AstType,
    /// serializer key and SqlEmit methods.
    /// </summary>
    public class SqlInsertGrant : SqlCompound, ISqlGrant
    {
        public readonly SqlKeyword Insert;

        public const string NodeName = "InsertGrant";

        /// <summary>
        /// Passing null throws ArgumentNullException with parameter name "Insert" before any base
        /// constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlInsertGrant(SqlKeyword insert) : 
                this(MemberValidation(insert) ? insert : null, 0) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword insert)
        {
            string argName =
                insert == null ? "Insert" :
                null;
            
            if (argName != null)
            {
                throw new System.ArgumentNullException(argName, "SqlInsertGrant must not contain null members.");
            }
            
            return true;
        }
        
        /// <summary>
        /// Skips validation; reached from the validating constructor after the check and directly
        /// from Serializer.CreateObject.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlInsertGrant(SqlKeyword insert, int __filler) :
            base(0)
        {
            this.Insert = insert;
        }

        /// <summary>
        /// Location-aware validating path; swapping the parameter order in the chained call selects
        /// the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlInsertGrant(SqlKeyword insert, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(insert) ? insert : null)
        { }

        [ExcludeFromCodeCoverage]
        protected  SqlInsertGrant(ref LocationInfo locationInfo, SqlKeyword insert) :
            base(ref locationInfo, false)
        {
            this.Insert = insert;
        }

        [ExcludeFromCodeCoverage]
        protected SqlInsertGrant( ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlInsertGrant(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error node at a location; Insert remains null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlInsertGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlInsertGrant(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.InsertGrant; } }

        /// <summary>
        /// Only slot 0 exists, so SlotCount returns 1 and index 1 already throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(Insert);
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary>
        /// Shared NodeFactory, created on first access.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlInsertGrant, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlInsertGrant, Builder>
        {
            protected override SqlInsertGrant CreateErrorNode(ref LocationInfo location)
            {
                return new SqlInsertGrant(ref location);
            }

            protected override SqlInsertGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlInsertGrant(text);
            }

            public override Builder CreateBuilder(SqlInsertGrant node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlInsertGrant>
        {
            /// <summary>
            /// Serializer key for this type; the value differs from the other three classes here.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SqlInsertGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Insert);
            }

            /// <summary>
            /// Reads one SqlKeyword and bypasses MemberValidation through the filler constructor.
            /// </summary>
            protected override SqlInsertGrant CreateObject(SerializerContext ctx)
            {
                return new SqlInsertGrant(
                    (SqlKeyword)ctx.Read(),
                    0);
            }
        }

        const long uniqueKey = 639276723485915020L;

        [ExcludeFromCodeCoverage]
        public SqlInsertGrant Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
         
            // New node from the same Insert child; TrackCopy then records the link to this source
            // node.
            var result = SqlEmit.Instance.CreateInsertGrant(
                this.Insert);
            this.TrackCopy(result, trackerTokenSource);
            return result; }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // The child passes through ctx.Apply before the node is recreated through SqlEmit.
            return SqlEmit.Instance.CreateInsertGrant(
                ctx.Apply(Insert));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlInsertGrant>
        {
            public Builder(SqlInsertGrant origin = null) : base(origin) { }

            public override int TypeId { get { return SqlConstants.InsertGrant; } }

            protected override SqlInsertGrant BuildImpl()
            {
                // Origin comes from NodeFactory.CreateBuilder or from the public constructor's
                // argument; when present the builder copies it.
                if (this.Origin != null)
                    return this.Origin.Copy(this.CopyTrackerToken);

                try
                {
                    // Without an origin only Comments are handed over, and null-argument failures
                    // become missing-member exceptions.
                    return SqlEmit.Instance.InsertGrant(
                        this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
    /// <summary>
    /// Two-keyword grant node, Truncate followed by Table; this order fixes the slot indexes, the
    /// serialization order and the argument order in every constructor and SqlEmit call.
    /// </summary>
    public class SqlTruncateGrant : SqlCompound, ISqlGrant
    {
        /// <summary>
        /// First child, slot 0.
        /// </summary>
        public readonly SqlKeyword Truncate;
        /// <summary>
        /// Second child, slot 1.
        /// </summary>
        public readonly SqlKeyword Table;

        public const string NodeName = "TruncateGrant";

        /// <summary>
        /// Both children are validated before chaining; only truncate goes through the ternary,
        /// because MemberValidation has already checked table as well.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlTruncateGrant(SqlKeyword truncate, SqlKeyword table) : 
                this(MemberValidation(truncate, table) ? truncate : null, table, 0) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword truncate, SqlKeyword table)
        {
            // First null wins: if both are null the exception names "Truncate", and "Table" is
            // reported only when Truncate is non-null and Table is null.
            string argName =
                truncate == null ? "Truncate" :
                table == null ? "Table" :
                null;
            
            if (argName != null)
            {
                throw new System.ArgumentNullException(argName, "SqlTruncateGrant must not contain null members.");
            }
            
            return true;
        }
        
        /// <summary>
        /// Unvalidated two-child constructor used after validation and by the Serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlTruncateGrant(SqlKeyword truncate, SqlKeyword table, int __filler) :
            base(0)
        {
            this.Truncate = truncate;
            this.Table = table;
        }

        /// <summary>
        /// Location-aware validating overload; the arguments are reordered to locationInfo,
        /// truncate, table to reach the protected constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlTruncateGrant(SqlKeyword truncate, SqlKeyword table, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(truncate, table) ? truncate : null, table)
        { }

        [ExcludeFromCodeCoverage]
        protected  SqlTruncateGrant(ref LocationInfo locationInfo, SqlKeyword truncate, SqlKeyword table) :
            base(ref locationInfo, false)
        {
            this.Truncate = truncate;
            this.Table = table;
        }

        /// <summary>
        /// Error flag passed through; both children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlTruncateGrant( ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlTruncateGrant(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlTruncateGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlTruncateGrant(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.TruncateGrant; } }

        /// <summary>
        /// Index 0 gives Truncate, 1 gives Table, and 2 or any negative index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(Truncate);
            if (index == 1) return slot.Fill(Table);
            throw new System.ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Two slots, matching GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        [ExcludeFromCodeCoverage]
        public static Factory<SqlTruncateGrant, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlTruncateGrant, Builder>
        {
            protected override SqlTruncateGrant CreateErrorNode(ref LocationInfo location)
            {
                return new SqlTruncateGrant(ref location);
            }

            protected override SqlTruncateGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlTruncateGrant(text);
            }

            public override Builder CreateBuilder(SqlTruncateGrant node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlTruncateGrant>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes Truncate then Table; CreateObject relies on this order.
            /// </summary>
            protected override void WriteChildren(SqlTruncateGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Truncate);
                ctx.Write(node.Table);
            }

            /// <summary>
            /// C# evaluates the two Read calls left to right, so the first value read becomes
            /// Truncate and the second Table, mirroring WriteChildren.
            /// </summary>
            protected override SqlTruncateGrant CreateObject(SerializerContext ctx)
            {
                return new SqlTruncateGrant(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    0);
            }
        }

        /// <summary>
        /// Serializer key for this two-child type, distinct from the single-child grants' keys.
        /// </summary>
        const long uniqueKey = 639276723485916027L;

        [ExcludeFromCodeCoverage]
        public SqlTruncateGrant Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
         
            // Copies with both current children in their declared order.
            var result = SqlEmit.Instance.CreateTruncateGrant(
                this.Truncate,
                this.Table);
            this.TrackCopy(result, trackerTokenSource);
            return result; }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each child is mapped separately through the replacer, Truncate before Table.
            return SqlEmit.Instance.CreateTruncateGrant(
                ctx.Apply(Truncate),
                ctx.Apply(Table));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlTruncateGrant>
        {
            public Builder(SqlTruncateGrant origin = null) : base(origin) { }

            public override int TypeId { get { return SqlConstants.TruncateGrant; } }

            protected override SqlTruncateGrant BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(this.CopyTrackerToken);

                try
                {
                    // As in the other builders, only Comments are passed to SqlEmit; a missing
                    // argument surfaces as the builder's missing-member exception.
                    return SqlEmit.Instance.TruncateGrant(
                        this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
    /// <summary>
    /// Single-keyword grant node for Procedure, built the same way as SqlIndexGrant and
    /// SqlInsertGrant.
    /// </summary>
    public class SqlProcedureGrant : SqlCompound, ISqlGrant
    {
        public readonly SqlKeyword Procedure;

        public const string NodeName = "ProcedureGrant";

        /// <summary>
        /// Throws when procedure is null, reporting the parameter name "Procedure".
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlProcedureGrant(SqlKeyword procedure) : 
                this(MemberValidation(procedure) ? procedure : null, 0) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword procedure)
        {
            string argName =
                procedure == null ? "Procedure" :
                null;
            
            if (argName != null)
            {
                throw new System.ArgumentNullException(argName, "SqlProcedureGrant must not contain null members.");
            }
            
            return true;
        }
        
        /// <summary>
        /// Unvalidated path shared by the validating constructor and deserialization.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlProcedureGrant(SqlKeyword procedure, int __filler) :
            base(0)
        {
            this.Procedure = procedure;
        }

        [ExcludeFromCodeCoverage]
        internal SqlProcedureGrant(SqlKeyword procedure, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(procedure) ? procedure : null)
        { }

        [ExcludeFromCodeCoverage]
        protected  SqlProcedureGrant(ref LocationInfo locationInfo, SqlKeyword procedure) :
            base(ref locationInfo, false)
        {
            this.Procedure = procedure;
        }

        [ExcludeFromCodeCoverage]
        protected SqlProcedureGrant( ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlProcedureGrant(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error constructor at a location; Procedure stays null and isError is true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlProcedureGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlProcedureGrant(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.ProcedureGrant; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 only; any other index throws ArgumentException.
            if (index == 0) return slot.Fill(Procedure);
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary>
        /// Factory shared by all callers once first created.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlProcedureGrant, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlProcedureGrant, Builder>
        {
            protected override SqlProcedureGrant CreateErrorNode(ref LocationInfo location)
            {
                return new SqlProcedureGrant(ref location);
            }

            protected override SqlProcedureGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlProcedureGrant(text);
            }

            public override Builder CreateBuilder(SqlProcedureGrant node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlProcedureGrant>
        {
            /// <summary>
            /// Key for this type's serialized form, taken from uniqueKey.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SqlProcedureGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Procedure);
            }

            protected override SqlProcedureGrant CreateObject(SerializerContext ctx)
            {
                // Reads one keyword and restores the node without a location.
                return new SqlProcedureGrant(
                    (SqlKeyword)ctx.Read(),
                    0);
            }
        }

        const long uniqueKey = 639276723485917026L;

        [ExcludeFromCodeCoverage]
        public SqlProcedureGrant Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
         
            // New ProcedureGrant with the existing child, recorded as a copy through TrackCopy.
            var result = SqlEmit.Instance.CreateProcedureGrant(
                this.Procedure);
            this.TrackCopy(result, trackerTokenSource);
            return result; }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // The child is mapped by the replacer context before the node is recreated.
            return SqlEmit.Instance.CreateProcedureGrant(
                ctx.Apply(Procedure));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlProcedureGrant>
        {
            public Builder(SqlProcedureGrant origin = null) : base(origin) { }

            public override int TypeId { get { return SqlConstants.ProcedureGrant; } }

            /// <summary>
            /// Copies Origin when it is set; otherwise builds from Comments through
            /// SqlEmit.Instance.ProcedureGrant and rethrows null-argument errors as missing-member
            /// exceptions.
            /// </summary>
            protected override SqlProcedureGrant BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(this.CopyTrackerToken);

                try
                {
                    return SqlEmit.Instance.ProcedureGrant(
                        this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
