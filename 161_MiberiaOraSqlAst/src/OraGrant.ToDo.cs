/*
 * Defines three parse-tree node classes for EXECUTE-style grants. Each node holds exactly three
 * keyword children: Execute, Any, and a third Oracle keyword (Indextype, Library or Operator). The
 * internal constructors reject null children before any field is set. GetSlot and SlotCount expose
 * the children by index, and each nested Serializer writes and reads them in that same order. New
 * nodes come from OraEmit.Instance in Copy, Replace and Builder.BuildImpl, while NodeFactory makes
 * error nodes and builders for the generic tree tooling.
 */
namespace Miberia.Ora.Sql.Ast
{
    using Miberia.AnsiSql.AST;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// The three children are readonly, so an existing node is never edited in place; a changed
    /// node is produced through Copy, Replace or the Builder.
    /// </summary>
    public class OraExecuteIndexTypeGrant : OraCompound, ISqlGrant
    {
        public readonly SqlKeyword Execute;
        public readonly SqlKeyword Any;
        public readonly OraKeyword Indextype;
        public const string NodeName = "ExecuteIndexTypeGrant";
        /// <summary>
        /// Holds the NodeFactory instance that the Factory property creates on first access and
        /// returns on every later access.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// MemberValidation runs as an argument of the chained this(...) call, so a null child
        /// throws before any base or field initialization happens. It either throws or returns
        /// true, so the conditional always forwards execute unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraExecuteIndexTypeGrant(SqlKeyword execute, SqlKeyword any, OraKeyword indextype)
            : this(MemberValidation(execute, any, indextype) ? execute : null, any, indextype, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword execute, SqlKeyword any, OraKeyword indextype)
        {
            string memberName =
                execute == null ? "Execute" :
                any == null ? "Any" :
                indextype == null ? "Indextype" :
                null;
            if (memberName != null) { throw new System.ArgumentNullException(memberName, "OraExecuteIndexTypeGrant must not contain null members."); }
            return true;
        }

        /// <summary>
        /// The unused int gives this overload a signature distinct from the internal three-argument
        /// one. That lets the Serializer assign fields directly without running MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraExecuteIndexTypeGrant(SqlKeyword execute, SqlKeyword any, OraKeyword indextype, int __filler)
            : base(0)
        {
            this.Execute = execute;
            this.Any = any;
            this.Indextype = indextype;
        }

        /// <summary>
        /// Same null check as the three-argument constructor, but the node also records where it
        /// came from through the location info passed by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraExecuteIndexTypeGrant(SqlKeyword execute, SqlKeyword any, OraKeyword indextype, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(execute, any, indextype) ? execute : null, any, indextype) { }

        /// <summary>
        /// Passes false for the flag that the location-only error constructor below sets to true,
        /// so nodes built here are ordinary nodes carrying these three children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraExecuteIndexTypeGrant(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword execute, SqlKeyword any, OraKeyword indextype)
            : base(ref locationInfo, false)
        {
            this.Execute = execute;
            this.Any = any;
            this.Indextype = indextype;
        }

        /// <summary>
        /// Leaves Execute, Any and Indextype null; the caller decides through isError whether the
        /// base treats the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraExecuteIndexTypeGrant(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// Used by NodeFactory to wrap raw text as an error node; all three children stay null, so
        /// code reading them must allow for that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraExecuteIndexTypeGrant(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) { }

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode(location): passes true as the error flag and sets no
        /// children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraExecuteIndexTypeGrant(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        /// <summary>
        /// Builds the node from a single atom; as with the other non-child constructors, the three
        /// fields remain null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraExecuteIndexTypeGrant(Zenletia.Common.AST.PlainAtom node) : base(node) { }

        /// <summary>
        /// Returns the same constant as Builder.TypeId; the two must stay equal for this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.ExecuteIndexTypeGrant; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Execute);
                case 1: return slot.Fill(this.Any);
                case 2: return slot.Fill(this.Indextype);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must match the number of cases GetSlot handles, so valid indices run from 0 through 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// The AST.Factory used to create or detect nodes of type OraExecuteIndexTypeGrant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<OraExecuteIndexTypeGrant, OraExecuteIndexTypeGrant.Builder> Factory
        { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Hands the base factory the two error constructors and a Builder seeded with an existing
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<OraExecuteIndexTypeGrant, OraExecuteIndexTypeGrant.Builder>
        {
            protected override OraExecuteIndexTypeGrant CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            { return new OraExecuteIndexTypeGrant(ref location); }
            protected override OraExecuteIndexTypeGrant CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            { return new OraExecuteIndexTypeGrant(text); }
            public override OraExecuteIndexTypeGrant.Builder CreateBuilder(OraExecuteIndexTypeGrant node)
            { return new OraExecuteIndexTypeGrant.Builder(node); }
        }

        /// <summary>
        /// Serialization key returned by Serializer.Key; each class here has its own value, so a
        /// stored record can be matched back to this node type.
        /// </summary>
        private const long uniqueKey = 639276723779577066;
        /// <summary>
        /// The MEF Export attribute publishes this class as an ISerializerDelegate, so a
        /// composition container can find it without a direct reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraExecuteIndexTypeGrant>
        {
            public override long Key { get { return OraExecuteIndexTypeGrant.uniqueKey; } }
            /// <summary>
            /// Writes the children in slot order; CreateObject must read them back in exactly this
            /// sequence.
            /// </summary>
            protected override void WriteChildren(OraExecuteIndexTypeGrant node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Execute);
                ctx.Write<SqlKeyword>(node.Any);
                ctx.Write<OraKeyword>(node.Indextype);
            }
            /// <summary>
            /// C# evaluates arguments left to right, so the three ctx.Read() calls yield Execute,
            /// Any, Indextype in the order written. The filler constructor skips the null check.
            /// </summary>
            protected override OraExecuteIndexTypeGrant CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            { return new OraExecuteIndexTypeGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0); }
        }

        /// <summary>
        /// The AST.INodeBuilder to create or modify nodes of type OraExecuteIndexTypeGrant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraExecuteIndexTypeGrant>
        {
            /// <summary>
            /// Constructs a new builder for the OraExecuteIndexTypeGrant node.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public Builder(OraExecuteIndexTypeGrant origin = null)
                : base(origin) { }

            /// <summary>
            /// Must equal AstType on the node.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public override int TypeId { get { return OraConstants.ExecuteIndexTypeGrant; } }

            [ExcludeFromCodeCoverage]
            protected override OraExecuteIndexTypeGrant BuildImpl()
            {
                if (Origin != null) { return Origin.Copy(CopyTrackerToken); }
                try
                {
                    return OraEmit.Instance.ExecuteIndexTypeGrant(Comments);
                }
                catch (System.ArgumentNullException argEndEx)
                {
                    throw GetMissingMemberException(argEndEx);
                }
            }
        }

        //auto generated
        /// <summary>
        /// Returns a modifiable copy of an OraExecuteIndexTypeGrant node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraExecuteIndexTypeGrant Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Creates the new node through OraEmit.Instance from the same three child references,
            // then records the copy through TrackCopy with the optional token source.
            var self = OraEmit.Instance.CreateExecuteIndexTypeGrant(this.Execute, this.Any, this.Indextype);
            TrackCopy(self, trackerTokenSource);
            return self;
        }

        /// <summary>
        /// Passes each child through ctx.Apply in slot order and builds a fresh node from the
        /// results; the current node is left unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
            => OraEmit.Instance.CreateExecuteIndexTypeGrant(ctx.Apply<SqlKeyword>(Execute), ctx.Apply<SqlKeyword>( Any), ctx.Apply<OraKeyword>( Indextype));
    }

    /// <summary>
    /// Same layout as OraExecuteIndexTypeGrant, with Library as the third child in slot 2.
    /// </summary>
    public class OraExecuteLibraryGrant : OraCompound, ISqlGrant
    {
        public readonly SqlKeyword Execute;
        public readonly SqlKeyword Any;
        public readonly OraKeyword Library;
        public const string NodeName = "ExecuteLibraryGrant";
        /// <summary>
        /// Cached NodeFactory, created on the first read of Factory.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Runs MemberValidation inside the chained call, so a null child throws before any field
        /// is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraExecuteLibraryGrant(SqlKeyword execute, SqlKeyword any, OraKeyword library)
            : this(MemberValidation(execute, any, library) ? execute : null, any, library, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword execute, SqlKeyword any, OraKeyword library)
        {
            string memberName =
                execute == null ? "Execute" :
                any == null ? "Any" :
                library == null ? "Library" :
                null;
            if (memberName != null) { throw new System.ArgumentNullException(memberName, "OraExecuteLibraryGrant must not contain null members."); }
            return true;
        }

        /// <summary>
        /// The int only separates this signature from the validating constructor; the Serializer
        /// uses it to set fields without checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraExecuteLibraryGrant(SqlKeyword execute, SqlKeyword any, OraKeyword library, int __filler)
            : base(0)
        {
            this.Execute = execute;
            this.Any = any;
            this.Library = library;
        }

        /// <summary>
        /// Validating constructor that also keeps the source location, passed by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraExecuteLibraryGrant(SqlKeyword execute, SqlKeyword any, OraKeyword library, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(execute, any, library) ? execute : null, any, library) { }

        /// <summary>
        /// Marks the node as not being an error by passing false to the base, in contrast with the
        /// location-only constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraExecuteLibraryGrant(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword execute, SqlKeyword any, OraKeyword library)
            : base(ref locationInfo, false)
        {
            this.Execute = execute;
            this.Any = any;
            this.Library = library;
        }

        /// <summary>
        /// Sets no children; the error state comes from the isError argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraExecuteLibraryGrant(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// Text-based error node used by NodeFactory; Execute, Any and Library stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraExecuteLibraryGrant(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error node at a location, used by NodeFactory.CreateErrorNode(location).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraExecuteLibraryGrant(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected OraExecuteLibraryGrant(Zenletia.Common.AST.PlainAtom node) : base(node) { }

        /// <summary>
        /// Kept equal to Builder.TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.ExecuteLibraryGrant; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Execute);
                case 1: return slot.Fill(this.Any);
                case 2: return slot.Fill(this.Library);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Three slots, matching the cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// The AST.Factory used to create or detect nodes of type OraExecuteLibraryGrant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<OraExecuteLibraryGrant, OraExecuteLibraryGrant.Builder> Factory
        { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<OraExecuteLibraryGrant, OraExecuteLibraryGrant.Builder>
        {
            protected override OraExecuteLibraryGrant CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            { return new OraExecuteLibraryGrant(ref location); }
            protected override OraExecuteLibraryGrant CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            { return new OraExecuteLibraryGrant(text); }
            public override OraExecuteLibraryGrant.Builder CreateBuilder(OraExecuteLibraryGrant node)
            { return new OraExecuteLibraryGrant.Builder(node); }
        }

        /// <summary>
        /// Key reported by this class's Serializer; it differs from the keys of the other two node
        /// classes.
        /// </summary>
        private const long uniqueKey = 639276723779579437;
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraExecuteLibraryGrant>
        {
            public override long Key { get { return OraExecuteLibraryGrant.uniqueKey; } }
            /// <summary>
            /// Write order Execute, Any, Library must mirror the reads in CreateObject.
            /// </summary>
            protected override void WriteChildren(OraExecuteLibraryGrant node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Execute);
                ctx.Write<SqlKeyword>(node.Any);
                ctx.Write<OraKeyword>(node.Library);
            }
            /// <summary>
            /// Left-to-right argument evaluation makes the reads line up with the writes; no null
            /// validation happens on this path.
            /// </summary>
            protected override OraExecuteLibraryGrant CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            { return new OraExecuteLibraryGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0); }
        }

        /// <summary>
        /// The AST.INodeBuilder to create or modify nodes of type OraExecuteLibraryGrant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraExecuteLibraryGrant>
        {
            /// <summary>
            /// Constructs a new builder for the OraExecuteLibraryGrant node.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public Builder(OraExecuteLibraryGrant origin = null)
                : base(origin) { }

            /// <summary>
            /// Must match the node's AstType.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public override int TypeId { get { return OraConstants.ExecuteLibraryGrant; } }

            [ExcludeFromCodeCoverage]
            protected override OraExecuteLibraryGrant BuildImpl()
            {
                if (Origin != null) { return Origin.Copy(CopyTrackerToken); }
                try
                {
                    return OraEmit.Instance.ExecuteLibraryGrant(Comments);
                }
                catch (System.ArgumentNullException argEndEx)
                {
                    throw GetMissingMemberException(argEndEx);
                }
            }
        }

        //auto generated
        /// <summary>
        /// Returns a modifiable copy of an OraExecuteLibraryGrant node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraExecuteLibraryGrant Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Builds the copy from the same child references through OraEmit.Instance, then passes
            // it to TrackCopy.
            var self = OraEmit.Instance.CreateExecuteLibraryGrant(this.Execute, this.Any, this.Library);
            TrackCopy(self, trackerTokenSource);
            return self;
        }

        /// <summary>
        /// Applies the replacer to each child in slot order and returns a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
            => OraEmit.Instance.CreateExecuteLibraryGrant(ctx.Apply<SqlKeyword>(Execute), ctx.Apply<SqlKeyword>( Any), ctx.Apply<OraKeyword>( Library));
    }

    public class OraExecuteOperatorGrant : OraCompound, ISqlGrant
    {
        public readonly SqlKeyword Execute;
        public readonly SqlKeyword Any;
        public readonly OraKeyword Operator;
        public const string NodeName = "ExecuteOperatorGrant";
        /// <summary>
        /// Cached NodeFactory behind the Factory property.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Validation runs before chaining, so a null child throws and no node is created.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraExecuteOperatorGrant(SqlKeyword execute, SqlKeyword any, OraKeyword @operator)
            : this(MemberValidation(execute, any, @operator) ? execute : null, any, @operator, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword execute, SqlKeyword any, OraKeyword @operator)
        {
            string memberName =
                execute == null ? "Execute" :
                any == null ? "Any" :
                @operator == null ? "Operator" :
                null;
            if (memberName != null) { throw new System.ArgumentNullException(memberName, "OraExecuteOperatorGrant must not contain null members."); }
            return true;
        }

        /// <summary>
        /// The filler int makes this signature distinct so the Serializer can bypass
        /// MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraExecuteOperatorGrant(SqlKeyword execute, SqlKeyword any, OraKeyword @operator, int __filler)
            : base(0)
        {
            this.Execute = execute;
            this.Any = any;
            this.Operator = @operator;
        }

        /// <summary>
        /// Validating constructor that also records the source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraExecuteOperatorGrant(SqlKeyword execute, SqlKeyword any, OraKeyword @operator, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(execute, any, @operator) ? execute : null, any, @operator) { }

        /// <summary>
        /// Passes false to the base to mark an ordinary, non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraExecuteOperatorGrant(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword execute, SqlKeyword any, OraKeyword @operator)
            : base(ref locationInfo, false)
        {
            this.Execute = execute;
            this.Any = any;
            this.Operator = @operator;
        }

        /// <summary>
        /// No children are set; the isError argument decides the error state.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraExecuteOperatorGrant(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// Error node built from raw text, used by NodeFactory; all three children are null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraExecuteOperatorGrant(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error node at a location; passes true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraExecuteOperatorGrant(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected OraExecuteOperatorGrant(Zenletia.Common.AST.PlainAtom node) : base(node) { }

        /// <summary>
        /// Kept equal to Builder.TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.ExecuteOperatorGrant; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Execute);
                case 1: return slot.Fill(this.Any);
                case 2: return slot.Fill(this.Operator);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must stay at 3 while GetSlot handles three indices.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// The AST.Factory used to create or detect nodes of type OraExecuteOperatorGrant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<OraExecuteOperatorGrant, OraExecuteOperatorGrant.Builder> Factory
        { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<OraExecuteOperatorGrant, OraExecuteOperatorGrant.Builder>
        {
            protected override OraExecuteOperatorGrant CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            { return new OraExecuteOperatorGrant(ref location); }
            protected override OraExecuteOperatorGrant CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            { return new OraExecuteOperatorGrant(text); }
            public override OraExecuteOperatorGrant.Builder CreateBuilder(OraExecuteOperatorGrant node)
            { return new OraExecuteOperatorGrant.Builder(node); }
        }

        /// <summary>
        /// This class's own serialization key, distinct from the two above.
        /// </summary>
        private const long uniqueKey = 639276723779581876;
        /// <summary>
        /// MEF export so the serializer can be discovered as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraExecuteOperatorGrant>
        {
            public override long Key { get { return OraExecuteOperatorGrant.uniqueKey; } }
            /// <summary>
            /// Writes in slot order; the reads in CreateObject depend on this sequence.
            /// </summary>
            protected override void WriteChildren(OraExecuteOperatorGrant node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Execute);
                ctx.Write<SqlKeyword>(node.Any);
                ctx.Write<OraKeyword>(node.Operator);
            }
            /// <summary>
            /// The arguments are evaluated left to right, so the reads return Execute, Any,
            /// Operator; the filler constructor performs no null check.
            /// </summary>
            protected override OraExecuteOperatorGrant CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            { return new OraExecuteOperatorGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0); }
        }

        /// <summary>
        /// The AST.INodeBuilder to create or modify nodes of type OraExecuteOperatorGrant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraExecuteOperatorGrant>
        {
            /// <summary>
            /// Constructs a new builder for the OraExecuteOperatorGrant node.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public Builder(OraExecuteOperatorGrant origin = null)
                : base(origin) { }

            /// <summary>
            /// Must equal AstType.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public override int TypeId { get { return OraConstants.ExecuteOperatorGrant; } }

            [ExcludeFromCodeCoverage]
            protected override OraExecuteOperatorGrant BuildImpl()
            {
                if (Origin != null) { return Origin.Copy(CopyTrackerToken); }
                try
                {
                    return OraEmit.Instance.ExecuteOperatorGrant(Comments);
                }
                catch (System.ArgumentNullException argEndEx)
                {
                    throw GetMissingMemberException(argEndEx);
                }
            }
        }

        //auto generated
        /// <summary>
        /// Returns a modifiable copy of an OraExecuteOperatorGrant node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraExecuteOperatorGrant Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Same child references, new node from OraEmit.Instance, recorded through TrackCopy.
            var self = OraEmit.Instance.CreateExecuteOperatorGrant(this.Execute, this.Any, this.Operator);
            TrackCopy(self, trackerTokenSource);
            return self;
        }

        /// <summary>
        /// Each child goes through ctx.Apply in slot order, and a new node is built from the three
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
            => OraEmit.Instance.CreateExecuteOperatorGrant(ctx.Apply<SqlKeyword>(Execute), ctx.Apply<SqlKeyword>( Any), ctx.Apply<OraKeyword>( Operator));
    }
}
