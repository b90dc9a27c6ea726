/*
 * Defines four syntax-tree nodes for SQL grant privileges. Each node holds exactly one keyword:
 * references, select, table or trigger. All four classes follow the same pattern. Validating
 * constructors reject a null keyword, while protected constructors build nodes without that check,
 * or build error nodes from a location or from raw text. The tree machinery reads the child
 * through GetSlot and SlotCount and rebuilds it through Replace and Copy via SqlEmit, and a nested
 * NodeFactory makes error nodes and builders. A nested MEF-exported Serializer writes the keyword
 * as the only child and reads it back in the same order, under a per-class constant key.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Grant node whose only child is the References keyword. It implements ISqlGrant, so it can be
    /// handled wherever that interface is expected.
    /// </summary>
    public class SqlReferencesGrant : SqlCompound, ISqlGrant 
    {
        /// <summary>
        /// The single child, exposed as slot 0. It is readonly, so Replace and Copy build a new
        /// node instead of changing this one.
        /// </summary>
        public readonly SqlKeyword References;

        public const string NodeName = "ReferencesGrant";
        /// <summary>
        /// Cached factory, created by the Factory property on first access and reused afterwards.
        /// </summary>
        private static SqlReferencesGrant.NodeFactory factory;
        /// <summary>
        /// Returned by the nested Serializer as its Key. Changing this value changes the key
        /// reported for serialized ReferencesGrant nodes.
        /// </summary>
        private const long uniqueKey = 639276723485918080L;

        
        
        /// <summary>
        /// Validating entry point. MemberValidation runs inside the constructor initializer, before
        /// the base constructor, so a null keyword throws ArgumentNullException before any node
        /// state exists. The conditional never yields null, because validation either throws or
        /// returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlReferencesGrant(SqlKeyword @references)
            : this(MemberValidation(@references) ? @references : null, 0)
        {
        }

        /// <summary>
        /// Returns true only so that it can sit inside a conditional expression in constructor
        /// initializers. For a null argument it throws ArgumentNullException with the parameter
        /// name "References".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword @references)
        {
            string name = @references == null ? "References" : null;
            if (name != null)
                throw new ArgumentNullException(name, "SqlReferencesGrant must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unchecked constructor; the unused int parameter only gives it a signature distinct from
        /// the one-argument internal constructor. Serializer.CreateObject calls it, so deserialized
        /// nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlReferencesGrant(SqlKeyword @references, int __filler)
        : base(0)
        {
            this.References = @references;
        }

        

        /// <summary>
        /// Applies the same null check, then forwards to the overload that takes its arguments in
        /// reverse order; that overload carries the location into the base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlReferencesGrant(SqlKeyword @references, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@references) ? @references : null)
        {
        }

        /// <summary>
        /// Passes false for the base flag, which the (ref LocationInfo, bool) overload forwards as
        /// isError, so this builds a regular node at the given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlReferencesGrant(ref LocationInfo locationInfo, SqlKeyword @references)
            : base(ref locationInfo, false)
        {
            this.References = @references;
        }

        /// <summary>
        /// Lets a derived class choose the error flag itself; References is left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlReferencesGrant(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Builds a node from raw text with References left null; NodeFactory uses this for its
        /// text-based error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlReferencesGrant(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Passes true for the base flag, making this the located error form.
        /// NodeFactory.CreateErrorNode(ref LocationInfo) calls it, and References stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlReferencesGrant(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Wraps an existing PlainAtom through the base constructor without setting References.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlReferencesGrant(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Returns the same constant as Builder.TypeId, so a node and its builder report the same
        /// kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.ReferencesGrant;
            }
        }

        /// <summary>
        /// Maps a slot index to its child: index 0 gives the References keyword, and any other
        /// index, for example 1, throws ArgumentException. The result is whatever Slot.Fill
        /// returns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.References);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        
        /// <summary>
        /// Must agree with the cases in GetSlot; with one child, the only valid index is 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Creates the NodeFactory lazily, and the static field makes later callers share that one
        /// instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlReferencesGrant, Builder> Factory
        {
            get
            {
                return factory != null ? factory : factory = new NodeFactory();
            }
        }

        /// <summary>
        /// Makes a new node through SqlEmit from the same keyword reference, then records the
        /// original-to-copy link through TrackCopy. The token source defaults to null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlReferencesGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newGrant = SqlEmit.Instance.CreateReferencesGrant(this.References);
            this.TrackCopy(newGrant, trackerTokenSource);
            return newGrant;
        }

        /// <summary>
        /// Passes the child through ctx.Apply and builds a new grant from the result, leaving this
        /// node unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
             return SqlEmit.Instance.CreateReferencesGrant(
                     ctx.Apply( this.References));
        }
        /// <summary>
        /// Builds instances of SqlReferencesGrant
        /// </summary>
        [ExcludeFromCodeCoverage]
        
        
        class NodeFactory : Factory<SqlReferencesGrant, Builder> 
        {
            /// <summary>
            /// Error node for a location, carrying no keyword.
            /// </summary>
            protected override SqlReferencesGrant CreateErrorNode(ref LocationInfo location)
            {
                return new SqlReferencesGrant(ref location);
            }

            /// <summary>
            /// Error node for raw text, also without a keyword.
            /// </summary>
            protected override SqlReferencesGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlReferencesGrant(text);
            }

            /// <summary>
            /// The given node becomes the builder's Origin, which BuildImpl later copies.
            /// </summary>
            public override Builder CreateBuilder(SqlReferencesGrant node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Serialize and deserialize instances of SqlReferencesGrant
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlReferencesGrant> 
        {
            public override long Key 
            { 
                get 
                {
                    return SqlReferencesGrant.uniqueKey;
                }
            }

            /// <summary>
            /// Writes the keyword as the only child. CreateObject must read children in the same
            /// order and number.
            /// </summary>
            protected override void WriteChildren(SqlReferencesGrant node, SerializerContext ctx)
            {
                ctx.Write(node.References);
            }

            /// <summary>
            /// Reads back the single child and casts it to SqlKeyword; a value of another type
            /// throws InvalidCastException. It uses the unchecked constructor, so no null
            /// validation happens here.
            /// </summary>
            protected override SqlReferencesGrant CreateObject(SerializerContext ctx)
            {
                return new SqlReferencesGrant((SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlReferencesGrant>
        { 
            public Builder(SqlReferencesGrant origin = null)
                : base(origin)
            {
            }

            
            public override int TypeId
            {
                get
                {
                    return SqlConstants.ReferencesGrant;
                }
            }

            /// <summary>
            /// When an Origin is set, returns a copy of it tracked with the builder's token.
            /// Otherwise it calls SqlEmit.ReferencesGrant with only the builder's comments, and
            /// GetMissingMemberException turns an ArgumentNullException from that call into the
            /// builder's missing-member error.
            /// </summary>
            protected override SqlReferencesGrant BuildImpl()
            {
                if (Origin != null)
                    return this.Origin.Copy(this.CopyTrackerToken);
                try
                {
                    return SqlEmit.Instance.ReferencesGrant(
                     this.Comments);
                    
                }
                catch(ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    /// <summary>
    /// Same layout as SqlReferencesGrant, with the Select keyword as its single child.
    /// </summary>
    public class SqlSelectGrant : SqlCompound, ISqlGrant 
    {
        /// <summary>
        /// Slot 0 and the only serialized child; it cannot change after construction.
        /// </summary>
        public readonly SqlKeyword Select;

        public const string NodeName = "SelectGrant";
        /// <summary>
        /// Filled lazily by the Factory property.
        /// </summary>
        private static SqlSelectGrant.NodeFactory factory;
        /// <summary>
        /// Key reported by the nested Serializer for select grants.
        /// </summary>
        private const long uniqueKey = 639276723485919058L;

        
        
        /// <summary>
        /// Validation runs in the initializer, so a null keyword throws before the base constructor
        /// runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlSelectGrant(SqlKeyword @select)
            : this(MemberValidation(@select) ? @select : null, 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException named "Select" for null, and otherwise returns true for use
        /// in the conditional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword @select)
        {
            string name = @select == null ? "Select" : null;
            if (name != null)
                throw new ArgumentNullException(name, "SqlSelectGrant must not contain null members.");
            return true;
        }

        /// <summary>
        /// Skips validation; the int only separates this overload. Deserialization uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSelectGrant(SqlKeyword @select, int __filler)
        : base(0)
        {
            this.Select = @select;
        }

        

        [ExcludeFromCodeCoverage]
        internal SqlSelectGrant(SqlKeyword @select, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@select) ? @select : null)
        {
        }

        /// <summary>
        /// Passing false for the base flag marks a non-error node at the location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSelectGrant(ref LocationInfo locationInfo, SqlKeyword @select)
            : base(ref locationInfo, false)
        {
            this.Select = @select;
        }

        [ExcludeFromCodeCoverage]
        protected SqlSelectGrant(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SqlSelectGrant(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Passing true for the base flag gives a located error node with no Select keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlSelectGrant(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlSelectGrant(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.SelectGrant;
            }
        }

        /// <summary>
        /// Index 0 yields Select and any other index throws ArgumentException, in line with a
        /// SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Select);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SqlSelectGrant, Builder> Factory
        {
            get
            {
                return factory != null ? factory : factory = new NodeFactory();
            }
        }

        /// <summary>
        /// Builds a new node via SqlEmit from the same keyword, then links the original and the
        /// copy through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlSelectGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newGrant = SqlEmit.Instance.CreateSelectGrant(this.Select);
            this.TrackCopy(newGrant, trackerTokenSource);
            return newGrant;
        }

        /// <summary>
        /// Applies the replacer to the keyword and builds a new node from the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
             return SqlEmit.Instance.CreateSelectGrant(
                     ctx.Apply( this.Select));
        }
        /// <summary>
        /// Builds instances of SqlSelectGrant
        /// </summary>
        [ExcludeFromCodeCoverage]
        
        
        class NodeFactory : Factory<SqlSelectGrant, Builder> 
        {
            protected override SqlSelectGrant CreateErrorNode(ref LocationInfo location)
            {
                return new SqlSelectGrant(ref location);
            }

            protected override SqlSelectGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlSelectGrant(text);
            }

            /// <summary>
            /// The node becomes the builder's Origin, which BuildImpl copies.
            /// </summary>
            public override Builder CreateBuilder(SqlSelectGrant node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Serialize and deserialize instances of SqlSelectGrant
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlSelectGrant> 
        {
            public override long Key 
            { 
                get 
                {
                    return SqlSelectGrant.uniqueKey;
                }
            }

            /// <summary>
            /// The order written here is the order read in CreateObject; both handle exactly one
            /// child.
            /// </summary>
            protected override void WriteChildren(SqlSelectGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Select);
            }

            /// <summary>
            /// Casts the child to SqlKeyword and builds the node through the unchecked constructor.
            /// </summary>
            protected override SqlSelectGrant CreateObject(SerializerContext ctx)
            {
                return new SqlSelectGrant((SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlSelectGrant>
        { 
            public Builder(SqlSelectGrant origin = null)
                : base(origin)
            {
            }

            
            public override int TypeId
            {
                get
                {
                    return SqlConstants.SelectGrant;
                }
            }

            /// <summary>
            /// Copies Origin when it is present. Otherwise SqlEmit.SelectGrant receives the
            /// comments, and a missing argument surfaces as the builder's missing-member exception.
            /// </summary>
            protected override SqlSelectGrant BuildImpl()
            {
                if (Origin != null)
                    return this.Origin.Copy(this.CopyTrackerToken);
                try
                {
                    return SqlEmit.Instance.SelectGrant(
                     this.Comments);
                    
                }
                catch(ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    /// <summary>
    /// Grant node for the Table keyword, built the same way as the other grant classes here.
    /// </summary>
    public class SqlTableGrant : SqlCompound, ISqlGrant 
    {
        public readonly SqlKeyword Table;

        public const string NodeName = "TableGrant";
        private static SqlTableGrant.NodeFactory factory;
        /// <summary>
        /// Serializer key for table grants.
        /// </summary>
        private const long uniqueKey = 639276723485920023L;

        
        
        [ExcludeFromCodeCoverage]
        internal SqlTableGrant(SqlKeyword @table)
            : this(MemberValidation(@table) ? @table : null, 0)
        {
        }

        /// <summary>
        /// Null check that reports the parameter name "Table".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword @table)
        {
            string name = @table == null ? "Table" : null;
            if (name != null)
                throw new ArgumentNullException(name, "SqlTableGrant must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unchecked constructor used by CreateObject; the int only distinguishes the signature.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlTableGrant(SqlKeyword @table, int __filler)
        : base(0)
        {
            this.Table = @table;
        }

        

        /// <summary>
        /// Validates the keyword, then forwards with the location first to the non-error located
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlTableGrant(SqlKeyword @table, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@table) ? @table : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlTableGrant(ref LocationInfo locationInfo, SqlKeyword @table)
            : base(ref locationInfo, false)
        {
            this.Table = @table;
        }

        [ExcludeFromCodeCoverage]
        protected SqlTableGrant(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SqlTableGrant(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error form for a location; Table stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlTableGrant(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlTableGrant(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.TableGrant;
            }
        }

        /// <summary>
        /// Slot 0 is Table; an index such as 2 or -1 throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Table);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SqlTableGrant, Builder> Factory
        {
            get
            {
                return factory != null ? factory : factory = new NodeFactory();
            }
        }

        /// <summary>
        /// Makes a new node via SqlEmit that refers to the same Table keyword, then records the
        /// copy with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlTableGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newGrant = SqlEmit.Instance.CreateTableGrant(this.Table);
            this.TrackCopy(newGrant, trackerTokenSource);
            return newGrant;
        }

        /// <summary>
        /// Produces a new node from the replaced keyword instead of altering this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
             return SqlEmit.Instance.CreateTableGrant(
                     ctx.Apply( this.Table));
        }
        /// <summary>
        /// Builds instances of SqlTableGrant
        /// </summary>
        [ExcludeFromCodeCoverage]
        
        
        class NodeFactory : Factory<SqlTableGrant, Builder> 
        {
            protected override SqlTableGrant CreateErrorNode(ref LocationInfo location)
            {
                return new SqlTableGrant(ref location);
            }

            protected override SqlTableGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlTableGrant(text);
            }

            public override Builder CreateBuilder(SqlTableGrant node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Serialize and deserialize instances of SqlTableGrant
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlTableGrant> 
        {
            public override long Key 
            { 
                get 
                {
                    return SqlTableGrant.uniqueKey;
                }
            }

            /// <summary>
            /// Writes one child; CreateObject reads exactly one back.
            /// </summary>
            protected override void WriteChildren(SqlTableGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Table);
            }

            /// <summary>
            /// Casts the read value to SqlKeyword and skips null validation by using the filler
            /// constructor.
            /// </summary>
            protected override SqlTableGrant CreateObject(SerializerContext ctx)
            {
                return new SqlTableGrant((SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlTableGrant>
        { 
            public Builder(SqlTableGrant origin = null)
                : base(origin)
            {
            }

            
            public override int TypeId
            {
                get
                {
                    return SqlConstants.TableGrant;
                }
            }

            /// <summary>
            /// Copies Origin if it is set. Otherwise SqlEmit.TableGrant is called with the
            /// comments, and an ArgumentNullException is rethrown as a missing-member exception.
            /// </summary>
            protected override SqlTableGrant BuildImpl()
            {
                if (Origin != null)
                    return this.Origin.Copy(this.CopyTrackerToken);
                try
                {
                    return SqlEmit.Instance.TableGrant(
                     this.Comments);
                    
                }
                catch(ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    /// <summary>
    /// Grant node for the Trigger keyword, following the same pattern as the classes above.
    /// </summary>
    public class SqlTriggerGrant : SqlCompound, ISqlGrant 
    {
        public readonly SqlKeyword Trigger;

        public const string NodeName = "TriggerGrant";
        private static SqlTriggerGrant.NodeFactory factory;
        /// <summary>
        /// Serializer key for trigger grants.
        /// </summary>
        private const long uniqueKey = 639276723485920991L;

        
        
        [ExcludeFromCodeCoverage]
        internal SqlTriggerGrant(SqlKeyword @trigger)
            : this(MemberValidation(@trigger) ? @trigger : null, 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException named "Trigger" when the keyword is null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword @trigger)
        {
            string name = @trigger == null ? "Trigger" : null;
            if (name != null)
                throw new ArgumentNullException(name, "SqlTriggerGrant must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unchecked constructor reached from Serializer.CreateObject.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlTriggerGrant(SqlKeyword @trigger, int __filler)
        : base(0)
        {
            this.Trigger = @trigger;
        }

        

        [ExcludeFromCodeCoverage]
        internal SqlTriggerGrant(SqlKeyword @trigger, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@trigger) ? @trigger : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlTriggerGrant(ref LocationInfo locationInfo, SqlKeyword @trigger)
            : base(ref locationInfo, false)
        {
            this.Trigger = @trigger;
        }

        [ExcludeFromCodeCoverage]
        protected SqlTriggerGrant(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SqlTriggerGrant(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Located error node without a Trigger keyword, because the base flag is true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlTriggerGrant(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlTriggerGrant(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.TriggerGrant;
            }
        }

        /// <summary>
        /// Index 0 returns Trigger and all other indexes throw, consistent with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Trigger);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SqlTriggerGrant, Builder> Factory
        {
            get
            {
                return factory != null ? factory : factory = new NodeFactory();
            }
        }

        /// <summary>
        /// Creates a new node through SqlEmit from the same keyword and links it to this node via
        /// TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlTriggerGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newGrant = SqlEmit.Instance.CreateTriggerGrant(this.Trigger);
            this.TrackCopy(newGrant, trackerTokenSource);
            return newGrant;
        }

        /// <summary>
        /// Rebuilds the grant around the replaced keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
             return SqlEmit.Instance.CreateTriggerGrant(
                     ctx.Apply( this.Trigger));
        }
        /// <summary>
        /// Builds instances of SqlTriggerGrant
        /// </summary>
        [ExcludeFromCodeCoverage]
        
        
        class NodeFactory : Factory<SqlTriggerGrant, Builder> 
        {
            protected override SqlTriggerGrant CreateErrorNode(ref LocationInfo location)
            {
                return new SqlTriggerGrant(ref location);
            }

            protected override SqlTriggerGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlTriggerGrant(text);
            }

            public override Builder CreateBuilder(SqlTriggerGrant node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Serialize and deserialize instances of SqlTriggerGrant
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlTriggerGrant> 
        {
            public override long Key 
            { 
                get 
                {
                    return SqlTriggerGrant.uniqueKey;
                }
            }

            /// <summary>
            /// The one child written here must match the single Read in CreateObject.
            /// </summary>
            protected override void WriteChildren(SqlTriggerGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Trigger);
            }

            /// <summary>
            /// Casts to SqlKeyword and builds the node without validation.
            /// </summary>
            protected override SqlTriggerGrant CreateObject(SerializerContext ctx)
            {
                return new SqlTriggerGrant((SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlTriggerGrant>
        { 
            public Builder(SqlTriggerGrant origin = null)
                : base(origin)
            {
            }

            
            public override int TypeId
            {
                get
                {
                    return SqlConstants.TriggerGrant;
                }
            }

            /// <summary>
            /// Copies the Origin if it exists. Otherwise it builds through SqlEmit.TriggerGrant
            /// with the comments, and turns an ArgumentNullException into the builder's
            /// missing-member error.
            /// </summary>
            protected override SqlTriggerGrant BuildImpl()
            {
                if (Origin != null)
                    return this.Origin.Copy(this.CopyTrackerToken);
                try
                {
                    return SqlEmit.Instance.TriggerGrant(
                     this.Comments);
                    
                }
                catch(ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
