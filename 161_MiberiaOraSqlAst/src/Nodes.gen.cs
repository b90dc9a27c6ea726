/*
 * Defines three syntax-tree node types for grant clauses, two with three keyword children and one
 * with two, each kept in readonly fields. The internal constructors check every child for null
 * before chaining to protected constructors that only store the fields and set the location.
 * GetSlot and SlotCount expose the children by fixed index, and that order matches how each nested
 * Serializer writes and reads them and how Copy and Replace pass them to OraEmit. Each type lazily
 * creates a NodeFactory that makes error nodes and Builders. A Builder either copies an origin
 * node or asks OraEmit to build a node from its comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Grant node with three keyword children: Redefine is an Oracle-specific keyword, while Any
    /// and Table use the shared AnsiSql keyword type. Children occupy slots 0, 1 and 2 in that
    /// order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    /// <summary>
    ///  Compound AST OraRedefineAnyTableGrant
    /// </summary>
    public class OraRedefineAnyTableGrant : OraCompound , Miberia.AnsiSql.AST.ISqlGrant
    {
        /// <summary>
        /// Slot 0. Set once by a constructor; null only on nodes built through the error, filler or
        /// unvalidated protected overloads.
        /// </summary>
        public readonly OraKeyword Redefine;

        public readonly Miberia.AnsiSql.AST.SqlKeyword Any;

        public readonly Miberia.AnsiSql.AST.SqlKeyword Table;

        public const string NodeName = "RedefineAnyTableGrant";

        /// <summary>
        /// Runs MemberValidation inside the chained call's argument list, so a null child throws
        /// before any base constructor runs. Validation either returns true or throws, so the
        /// ternary always passes redefine on. The trailing 0 selects the protected empty-location
        /// overload; without it, that overload would have the same parameter types as this one.
        /// </summary>
        internal OraRedefineAnyTableGrant(
            OraKeyword redefine , 
            Miberia.AnsiSql.AST.SqlKeyword any , 
            Miberia.AnsiSql.AST.SqlKeyword table
            )
            : this(
                (OraRedefineAnyTableGrant.MemberValidation(redefine, any, table))? redefine: null, 
                any, 
                table, 
                0
            )
        {
        }


        /// <summary>
        /// Finds the first null child in slot order and throws for it. For example, with redefine
        /// set and both any and table null, paramName becomes "Any" and Table is never reported.
        /// </summary>
        private static bool MemberValidation(
            OraKeyword redefine, 
            Miberia.AnsiSql.AST.SqlKeyword any, 
            Miberia.AnsiSql.AST.SqlKeyword table
            )
        {
            // The casts to object force a reference comparison, so any == operator the keyword
            // types define is bypassed.
            string paramName = 
                (object)redefine == null? "Redefine" : 
                (object)any == null? "Any" : 
                (object)table == null? "Table" : 
                null;

            // A non-null name means a child is missing. The exception carries that child's name as
            // its parameter name.
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, 
                  "OraRedefineAnyTableGrant must not contain null members.");
            }
            else
            {
                // This is the only normal return, which is why callers can use the result as an
                // always-true ternary condition.
                return true;
            }
        }

        /// <summary>
        /// Initializes a new OraRedefineAnyTableGrant node with an empty location. The constructor
        /// is protected to avoid a direct dependency from the concrete classes.
        /// </summary>
        protected OraRedefineAnyTableGrant(
            OraKeyword redefine, 
            Miberia.AnsiSql.AST.SqlKeyword any, 
            Miberia.AnsiSql.AST.SqlKeyword table, 
            int __filler)
            : base(0)
        {
            // Stores the children without checking them. Callers that reach this overload
            // directly, such as Serializer.CreateObject, get no null check.
            this.Redefine = redefine;
            this.Any = any;
            this.Table = table;

        }

        /// <summary>
        /// Located counterpart of the three-argument constructor: it validates the same way, then
        /// chains to the protected overload that takes the location first.
        /// </summary>
        internal OraRedefineAnyTableGrant(
            OraKeyword redefine, 
            Miberia.AnsiSql.AST.SqlKeyword any, 
            Miberia.AnsiSql.AST.SqlKeyword table, 
            ref LocationInfo locationInfo
            )
            : this(
              ref locationInfo, 
                (OraRedefineAnyTableGrant.MemberValidation(redefine, any, table))? redefine: null, 
                any, table
            )
        {
        }

        /// <summary>
        /// Initializes a new OraRedefineAnyTableGrant node with a location. The constructor
        /// is protected to avoid a direct dependency from the concrete classes.
        /// </summary>
        protected OraRedefineAnyTableGrant(
            ref LocationInfo locationInfo, 
            OraKeyword redefine, 
            Miberia.AnsiSql.AST.SqlKeyword any, 
            Miberia.AnsiSql.AST.SqlKeyword table)
            : base(ref locationInfo , false)
        {
            // The base was called with isError false, so this is a normal node with a location.
            // Like the filler overload, it assigns without checking.
            this.Redefine = redefine;
            this.Any = any;
            this.Table = table;

        }

        /// <summary>
        /// Initializes a new OraRedefineAnyTableGrant node with location and flag indicating it represents a error node. The constructor
        /// is protected to avoid a direct dependency from the concrete classes.
        /// </summary>
        protected OraRedefineAnyTableGrant(ref LocationInfo locationInfo , bool isError)
            : base(ref locationInfo , isError)
        {
        }

        /// <summary>
        /// Initializes a new OraRedefineAnyTableGrant error node.
        /// </summary>
        protected internal OraRedefineAnyTableGrant(Sequence<PlainAtom> text)
            : base(text)
        {

        }

        /// <summary>
        /// Initializes a new OraRedefineAnyTableGrant error node with a location.
        /// </summary>
        protected internal OraRedefineAnyTableGrant(ref LocationInfo locationInfo)
            : base(ref locationInfo , true)
        {
        }

        /// <summary>
        /// Initializes a new OraRedefineAnyTableGrant transparent identifier node.
        /// </summary>
        protected OraRedefineAnyTableGrant(PlainAtom node)
            : base(node)
        {
            
        }

        /// <summary>
        /// Node-kind id returned from the shared constants table. Builder.TypeId returns the same
        /// constant, which ties builders to this node kind.
        /// </summary>
        protected override int AstType { get { return OraConstants.RedefineAnyTableGrant; } }

        /// <summary>
        /// Maps index 0, 1 and 2 to Redefine, Any and Table and returns whatever slot.Fill yields.
        /// Any other index throws, so callers must stay below SlotCount.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Redefine);
                case 1: return slot.Fill(this.Any);
                case 2: return slot.Fill(this.Table);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases GetSlot handles. Adding a child means changing both.
        /// </summary>
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Cached factory instance, filled by the Factory getter on its first read.
        /// </summary>
        private static Factory<OraRedefineAnyTableGrant , Builder> factory;

        public static Factory<OraRedefineAnyTableGrant , Builder> Factory
        {
            get 
            {
                // The ?? with assignment creates the NodeFactory on first access and returns the
                // stored instance afterwards.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Creates a new OraRedefineAnyTableGrant node identical to this instance.
        /// </summary>
        public OraRedefineAnyTableGrant Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Builds the copy through the OraEmit factory method rather than a constructor,
            // passing the existing child references.
            OraRedefineAnyTableGrant copy = OraEmit.Instance.CreateRedefineAnyTableGrant(
                this.Redefine, 
                this.Any, 
                this.Table);

            // Records the link between this node and its copy through the token source. The
            // default null is passed on unchanged.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Creates a copy of the node calling the factory method associated with the compound
        /// on every node which was replaced.
        /// </summary>
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Runs each child through ctx.Apply, so replaced children come back substituted, then
            // builds a fresh node from the results through the same OraEmit method Copy uses.
            return OraEmit.Instance.CreateRedefineAnyTableGrant(
                ctx.Apply<OraKeyword>(this.Redefine), 
                ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.Any), 
                ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.Table)
                );
        }

        /// <summary>
        /// Per-type factory: error nodes come from the protected internal error constructors, and
        /// builders wrap the given node as their origin.
        /// </summary>
        private class NodeFactory : 
            Factory<OraRedefineAnyTableGrant, Builder>
        {
            protected override OraRedefineAnyTableGrant CreateErrorNode(ref LocationInfo location)
            {
                // A location-only error node: the base gets isError true and no children are set.
                return new OraRedefineAnyTableGrant(ref location);
            }

            protected override OraRedefineAnyTableGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                // An error node built from raw atom text. Its children stay null.
                return new OraRedefineAnyTableGrant(text);
            }

            public override Builder CreateBuilder(OraRedefineAnyTableGrant node)
            {
                // The given node becomes the Builder's Origin, so BuildImpl copies it instead of
                // emitting a new node.
                return new Builder(node);
            }
        }

        /// <summary>
        /// Returned as the Serializer's Key. Each node type here has its own value.
        /// </summary>
        private const long uniqueKey = 639276723779651138;


        /// <summary>
        /// The Export attribute registers this class with composition as an ISerializerDelegate, so
        /// it can be discovered without a direct reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraRedefineAnyTableGrant>
        {
            public override long Key { get { return OraRedefineAnyTableGrant.uniqueKey; } }

            /// <summary>
            /// Writes the children in slot order. CreateObject reads them back in exactly this
            /// order, so the two must change together.
            /// </summary>
            protected override void WriteChildren(OraRedefineAnyTableGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Redefine);
                ctx.Write(node.Any);
                ctx.Write(node.Table);
            }

            protected override OraRedefineAnyTableGrant CreateObject(SerializerContext ctx)
            {
                // Casts each read value to the field type in write order and uses the protected
                // filler constructor, which is reachable because this class is nested. The result
                // therefore has an empty location and no null validation.
                return new OraRedefineAnyTableGrant(
                    (OraKeyword)ctx.Read(), 
                    (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 
                    (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 
                    0);
            }
        }

        /// <summary>
        /// Builder for this node kind. Its constructor argument becomes Origin, and null means
        /// building from scratch.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraRedefineAnyTableGrant>
        {
            public Builder(OraRedefineAnyTableGrant origin = null)
                : base(origin)
            {
            }

            public override int TypeId { get { return OraConstants.RedefineAnyTableGrant; } }

            /// <summary>
            /// With an Origin, returns a copy tracked through CopyTrackerToken. Otherwise it emits
            /// a new node and turns a null-argument failure into the base class's missing-member
            /// exception.
            /// </summary>
            protected override OraRedefineAnyTableGrant BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(this.CopyTrackerToken);

                try
                {
                    // Only the builder's Comments are passed. The keyword children are not taken
                    // from the builder.
                    return OraEmit.Instance.RedefineAnyTableGrant(
                        this.Comments
                    );
                }
                catch (ArgumentNullException ex)
                {
                    throw base.GetMissingMemberException(ex);
                }
            }
        }
    }

    /// <summary>
    /// Grant node with two keyword children: Restricted in slot 0 and Session in slot 1.
    /// </summary>
    [ExcludeFromCodeCoverage]
    /// <summary>
    ///  Compound AST OraRestrictedSessionGrant
    /// </summary>
    public class OraRestrictedSessionGrant : OraCompound , Miberia.AnsiSql.AST.ISqlGrant
    {
        /// <summary>
        /// Oracle-specific keyword in slot 0. Session beside it uses the shared AnsiSql keyword
        /// type.
        /// </summary>
        public readonly OraKeyword Restricted;

        public readonly Miberia.AnsiSql.AST.SqlKeyword Session;

        public const string NodeName = "RestrictedSessionGrant";

        /// <summary>
        /// Validates both children inside the chained call's arguments, then forwards to the
        /// protected constructor. The trailing 0 keeps its signature distinct from this one.
        /// </summary>
        internal OraRestrictedSessionGrant(OraKeyword restricted , Miberia.AnsiSql.AST.SqlKeyword session)
            : this(
                (OraRestrictedSessionGrant.MemberValidation(restricted, session))? restricted: null, 
                session, 
                0
            )
        {
        }


        /// <summary>
        /// Reports the first null child in slot order. If both are null, only "Restricted" is
        /// named.
        /// </summary>
        private static bool MemberValidation(OraKeyword restricted, Miberia.AnsiSql.AST.SqlKeyword session)
        {
            // Reference comparisons through object casts, as in the other grant nodes.
            string paramName = 
                (object)restricted == null? "Restricted" : 
                (object)session == null? "Session" : 
                null;

            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, 
                  "OraRestrictedSessionGrant must not contain null members.");
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Initializes a new OraRestrictedSessionGrant node with an empty location. The constructor
        /// is protected to avoid a direct dependency from the concrete classes.
        /// </summary>
        protected OraRestrictedSessionGrant(OraKeyword restricted, Miberia.AnsiSql.AST.SqlKeyword session, int __filler)
            : base(0)
        {
            // Assigns without checks. The Serializer reaches this overload directly.
            this.Restricted = restricted;
            this.Session = session;

        }

        /// <summary>
        /// Located form: validates first, then chains to the overload that takes the location
        /// first.
        /// </summary>
        internal OraRestrictedSessionGrant(OraKeyword restricted, Miberia.AnsiSql.AST.SqlKeyword session, ref LocationInfo locationInfo)
            : this(ref locationInfo, (OraRestrictedSessionGrant.MemberValidation(restricted, session))? restricted: null, session)
        {
        }

        /// <summary>
        /// Initializes a new OraRestrictedSessionGrant node with a location. The constructor
        /// is protected to avoid a direct dependency from the concrete classes.
        /// </summary>
        protected OraRestrictedSessionGrant(
            ref LocationInfo locationInfo, OraKeyword restricted, Miberia.AnsiSql.AST.SqlKeyword session)
            : base(ref locationInfo , false)
        {
            // The base received isError false, so this node is a normal located node.
            this.Restricted = restricted;
            this.Session = session;

        }

        /// <summary>
        /// Initializes a new OraRestrictedSessionGrant node with location and flag indicating it represents a error node. The constructor
        /// is protected to avoid a direct dependency from the concrete classes.
        /// </summary>
        protected OraRestrictedSessionGrant(ref LocationInfo locationInfo , bool isError)
            : base(ref locationInfo , isError)
        {
        }

        /// <summary>
        /// Initializes a new OraRestrictedSessionGrant error node.
        /// </summary>
        protected internal OraRestrictedSessionGrant(Sequence<PlainAtom> text)
            : base(text)
        {

        }

        /// <summary>
        /// Initializes a new OraRestrictedSessionGrant error node with a location.
        /// </summary>
        protected internal OraRestrictedSessionGrant(ref LocationInfo locationInfo)
            : base(ref locationInfo , true)
        {
        }

        /// <summary>
        /// Initializes a new OraRestrictedSessionGrant transparent identifier node.
        /// </summary>
        protected OraRestrictedSessionGrant(PlainAtom node)
            : base(node)
        {
            
        }

        /// <summary>
        /// Same constant as Builder.TypeId in this class.
        /// </summary>
        protected override int AstType { get { return OraConstants.RestrictedSessionGrant; } }

        /// <summary>
        /// An if/else chain covering indexes 0 and 1. Every other index, including negatives,
        /// throws ArgumentException.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(this.Restricted);
            }
            else if (index == 1)
            {
                return slot.Fill(this.Session);
            }
            else
                throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must match the two indexes GetSlot accepts.
        /// </summary>
        protected override int SlotCount { get { return 2; } }

        private static Factory<OraRestrictedSessionGrant , Builder> factory;

        public static Factory<OraRestrictedSessionGrant , Builder> Factory
        {
            get 
            {
                // Created on the first read of Factory and reused afterwards.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Creates a new OraRestrictedSessionGrant node identical to this instance.
        /// </summary>
        public OraRestrictedSessionGrant Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Passes the current child references to OraEmit in slot order.
            OraRestrictedSessionGrant copy = OraEmit.Instance.CreateRestrictedSessionGrant(
                this.Restricted, 
                this.Session);

            // Links the copy to this node through the optional token source.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Creates a copy of the node calling the factory method associated with the compound
        /// on every node which was replaced.
        /// </summary>
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Applies the replacer context to each child before rebuilding through OraEmit.
            return OraEmit.Instance.CreateRestrictedSessionGrant(
                ctx.Apply<OraKeyword>(this.Restricted), 
                ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.Session)
                );
        }

        /// <summary>
        /// Error nodes and builders for this node kind.
        /// </summary>
        private class NodeFactory : 
            Factory<OraRestrictedSessionGrant, Builder>
        {
            protected override OraRestrictedSessionGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraRestrictedSessionGrant(ref location);
            }

            protected override OraRestrictedSessionGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraRestrictedSessionGrant(text);
            }

            public override Builder CreateBuilder(OraRestrictedSessionGrant node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Key the nested Serializer reports. It differs from the keys of the other two node types
        /// here.
        /// </summary>
        private const long uniqueKey = 639276723779653169;


        /// <summary>
        /// Exported for composition as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraRestrictedSessionGrant>
        {
            public override long Key { get { return OraRestrictedSessionGrant.uniqueKey; } }

            /// <summary>
            /// Writes Restricted then Session. CreateObject depends on that order.
            /// </summary>
            protected override void WriteChildren(OraRestrictedSessionGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Restricted);
                ctx.Write(node.Session);
            }

            protected override OraRestrictedSessionGrant CreateObject(SerializerContext ctx)
            {
                // Reads the two children in write order into the unvalidated filler constructor,
                // leaving the location empty.
                return new OraRestrictedSessionGrant(
                    (OraKeyword)ctx.Read(), 
                    (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraRestrictedSessionGrant>
        {
            public Builder(OraRestrictedSessionGrant origin = null)
                : base(origin)
            {
            }

            public override int TypeId { get { return OraConstants.RestrictedSessionGrant; } }

            /// <summary>
            /// Copies the Origin if one is set. Otherwise emits from Comments alone, converting
            /// ArgumentNullException into a missing-member exception.
            /// </summary>
            protected override OraRestrictedSessionGrant BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(this.CopyTrackerToken);

                try
                {
                    return OraEmit.Instance.RestrictedSessionGrant(
                        this.Comments
                    );
                }
                catch (ArgumentNullException ex)
                {
                    throw base.GetMissingMemberException(ex);
                }
            }
        }
    }

    /// <summary>
    /// Grant node with three keyword children: Select and Any use the shared AnsiSql keyword type,
    /// and Dictionary is Oracle-specific. They sit in slots 0, 1 and 2.
    /// </summary>
    [ExcludeFromCodeCoverage]
    /// <summary>
    ///  Compound AST OraSelectAnyDictionaryGrant
    /// </summary>
    public class OraSelectAnyDictionaryGrant : OraCompound , Miberia.AnsiSql.AST.ISqlGrant
    {
        /// <summary>
        /// Slot 0. The order of these three fields is the order used by GetSlot, the Serializer,
        /// Copy and Replace.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Select;

        public readonly Miberia.AnsiSql.AST.SqlKeyword Any;

        public readonly OraKeyword Dictionary;

        public const string NodeName = "SelectAnyDictionaryGrant";

        /// <summary>
        /// Validates all three children inside the chained call's arguments. The 0 picks the
        /// protected empty-location overload.
        /// </summary>
        internal OraSelectAnyDictionaryGrant(
            Miberia.AnsiSql.AST.SqlKeyword select , 
            Miberia.AnsiSql.AST.SqlKeyword any , 
            OraKeyword dictionary)
            : this(
                (OraSelectAnyDictionaryGrant.MemberValidation(select, any, dictionary))? select: null, 
                any, 
                dictionary, 
                0
            )
        {
        }


        /// <summary>
        /// Checks Select, then Any, then Dictionary. If only dictionary is null, paramName is
        /// "Dictionary".
        /// </summary>
        private static bool MemberValidation(
            Miberia.AnsiSql.AST.SqlKeyword select, 
            Miberia.AnsiSql.AST.SqlKeyword any, 
            OraKeyword dictionary)
        {
            // Unlike the other two grant nodes, these comparisons use == without object casts, so
            // any == operator defined by the keyword types takes part.
            string paramName =
                select == null? "Select" :
                any == null? "Any" :
                dictionary == null? "Dictionary" : 
                null;

            if (paramName != null)
            {
                // Throws for the first missing child, naming it as the parameter.
                throw new ArgumentNullException(paramName, 
                  "OraSelectAnyDictionaryGrant must not contain null members.");
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Initializes a new OraSelectAnyDictionaryGrant node with an empty location. The constructor
        /// is protected to avoid a direct dependency from the concrete classes.
        /// </summary>
        protected OraSelectAnyDictionaryGrant(
            Miberia.AnsiSql.AST.SqlKeyword select, 
            Miberia.AnsiSql.AST.SqlKeyword any, 
            OraKeyword dictionary, 
            int __filler)
            : base(0)
        {
            // Stores the children unchecked. This overload is used by Serializer.CreateObject.
            this.Select = select;
            this.Any = any;
            this.Dictionary = dictionary;

        }

        /// <summary>
        /// Located form: the same validation, then the location-first protected overload.
        /// </summary>
        internal OraSelectAnyDictionaryGrant(
            Miberia.AnsiSql.AST.SqlKeyword select, 
            Miberia.AnsiSql.AST.SqlKeyword any, 
            OraKeyword dictionary, 
            ref LocationInfo locationInfo
            )
            : this(
              ref locationInfo, 
                (OraSelectAnyDictionaryGrant.MemberValidation(select, any, dictionary))? select: null, 
                any, dictionary
            )
        {
        }

        /// <summary>
        /// Initializes a new OraSelectAnyDictionaryGrant node with a location. The constructor
        /// is protected to avoid a direct dependency from the concrete classes.
        /// </summary>
        protected OraSelectAnyDictionaryGrant(
            ref LocationInfo locationInfo, 
            Miberia.AnsiSql.AST.SqlKeyword select, 
            Miberia.AnsiSql.AST.SqlKeyword any, 
            OraKeyword dictionary)
            : base(ref locationInfo , false)
        {
            // The base was given isError false. The fields are assigned without checks.
            this.Select = select;
            this.Any = any;
            this.Dictionary = dictionary;

        }

        /// <summary>
        /// Initializes a new OraSelectAnyDictionaryGrant node with location and flag indicating it represents a error node. The constructor
        /// is protected to avoid a direct dependency from the concrete classes.
        /// </summary>
        protected OraSelectAnyDictionaryGrant(ref LocationInfo locationInfo , bool isError)
            : base(ref locationInfo , isError)
        {
        }

        /// <summary>
        /// Initializes a new OraSelectAnyDictionaryGrant error node.
        /// </summary>
        protected internal OraSelectAnyDictionaryGrant(Sequence<PlainAtom> text)
            : base(text)
        {

        }

        /// <summary>
        /// Initializes a new OraSelectAnyDictionaryGrant error node with a location.
        /// </summary>
        protected internal OraSelectAnyDictionaryGrant(ref LocationInfo locationInfo)
            : base(ref locationInfo , true)
        {
        }

        /// <summary>
        /// Initializes a new OraSelectAnyDictionaryGrant transparent identifier node.
        /// </summary>
        protected OraSelectAnyDictionaryGrant(PlainAtom node)
            : base(node)
        {
            
        }

        /// <summary>
        /// Matches Builder.TypeId for this type.
        /// </summary>
        protected override int AstType { get { return OraConstants.SelectAnyDictionaryGrant; } }

        /// <summary>
        /// Index 0 is Select, 1 is Any and 2 is Dictionary. Anything else throws ArgumentException.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Select);
                case 1: return slot.Fill(this.Any);
                case 2: return slot.Fill(this.Dictionary);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Keep equal to the number of GetSlot cases.
        /// </summary>
        protected override int SlotCount { get { return 3; } }

        private static Factory<OraSelectAnyDictionaryGrant , Builder> factory;

        public static Factory<OraSelectAnyDictionaryGrant , Builder> Factory
        {
            get 
            {
                // Factory instance created on first access and reused afterwards.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Creates a new OraSelectAnyDictionaryGrant node identical to this instance.
        /// </summary>
        public OraSelectAnyDictionaryGrant Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Rebuilds through OraEmit with the same child references, in slot order.
            OraSelectAnyDictionaryGrant copy = OraEmit.Instance.CreateSelectAnyDictionaryGrant(
                this.Select, 
                this.Any, 
                this.Dictionary);

            // Records the copy through the optional tracker token source.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Creates a copy of the node calling the factory method associated with the compound
        /// on every node which was replaced.
        /// </summary>
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each child goes through ctx.Apply before a new node is emitted, so replacements
            // anywhere below are picked up.
            return OraEmit.Instance.CreateSelectAnyDictionaryGrant(
                ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.Select), 
                ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.Any), 
                ctx.Apply<OraKeyword>(this.Dictionary)
                );
        }

        /// <summary>
        /// Produces error nodes through the protected internal constructors and builders seeded
        /// with an origin.
        /// </summary>
        private class NodeFactory : 
            Factory<OraSelectAnyDictionaryGrant, Builder>
        {
            protected override OraSelectAnyDictionaryGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraSelectAnyDictionaryGrant(ref location);
            }

            protected override OraSelectAnyDictionaryGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraSelectAnyDictionaryGrant(text);
            }

            public override Builder CreateBuilder(OraSelectAnyDictionaryGrant node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Serializer key for this node type, distinct from the two keys above.
        /// </summary>
        private const long uniqueKey = 639276723779655599;


        /// <summary>
        /// Exported through composition so the serializer can be found as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraSelectAnyDictionaryGrant>
        {
            public override long Key { get { return OraSelectAnyDictionaryGrant.uniqueKey; } }

            /// <summary>
            /// Writes Select, Any and Dictionary in that order. CreateObject reads them back in the
            /// same order.
            /// </summary>
            protected override void WriteChildren(OraSelectAnyDictionaryGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Select);
                ctx.Write(node.Any);
                ctx.Write(node.Dictionary);
            }

            protected override OraSelectAnyDictionaryGrant CreateObject(SerializerContext ctx)
            {
                // Casts the three read values in write order and builds through the filler
                // constructor, skipping validation and leaving the location empty.
                return new OraSelectAnyDictionaryGrant(
                    (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 
                    (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 
                    (OraKeyword)ctx.Read(), 
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraSelectAnyDictionaryGrant>
        {
            public Builder(OraSelectAnyDictionaryGrant origin = null)
                : base(origin)
            {
            }

            public override int TypeId { get { return OraConstants.SelectAnyDictionaryGrant; } }

            /// <summary>
            /// Copies the Origin when present. Otherwise it asks OraEmit for a node from Comments
            /// and rethrows a null-argument failure as a missing-member exception.
            /// </summary>
            protected override OraSelectAnyDictionaryGrant BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(this.CopyTrackerToken);

                try
                {
                    return OraEmit.Instance.SelectAnyDictionaryGrant(
                        this.Comments
                    );
                }
                catch (ArgumentNullException ex)
                {
                    throw base.GetMissingMemberException(ex);
                }
            }
        }
    }
}
