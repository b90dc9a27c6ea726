/*
 * Defines three T-SQL syntax tree nodes: a RECOMPILE option and a SCHEMABINDING option that each
 * hold one keyword, and a WITH option that holds a keyword plus a comma-separated sequence of
 * routine characteristics. That sequence can contain the first two nodes, since both implement
 * ISqlRoutineCharacteristic. Each node checks for null children in its internal constructors,
 * shows its children to the base SqlCompound through GetSlot and SlotCount, and keeps them in
 * readonly fields, so Copy and Replace both build new nodes through TSqlEmit.Instance. A lazily
 * created NodeFactory supplies error nodes and builders, the nested Builder produces new or copied
 * nodes, and the nested Serializer, exported for composition, writes children in slot order and
 * reads them back in that order. Each static constructor reads TSqlLanguageServices.InitToken, so
 * that type is initialized before any node is built.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Node for a lone RECOMPILE keyword. Because it implements ISqlRoutineCharacteristic, it can
    /// be an element of TSqlWithProcedureOption.ProcedureOption further down.
    /// </summary>
    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "<Pending>")]
    [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification = "<Pending>")]
    [SuppressMessage("Design", "S4136:All members of 'partial' type have the same access modifier", Justification = "<Pending>")]
    [SuppressMessage("Design", "S3427:Method overloads with default parameter values shouldn't overlap", Justification = "<Pending>")]
    public class TSqlRecompileOption : SqlCompound, ISqlRoutineCharacteristic, ISqlDdlOption, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql, ISqlOrderSensitiveOption, ITSqlAst
    {
        /// <summary>
        /// The only child, held in slot 0. It is readonly, so a different keyword means a new node
        /// built through Copy, Replace or Builder. The error-node constructors leave it null.
        /// </summary>
        public readonly TSqlKeyword Recompile;
        public const string NodeName = "RecompileOption";
        /// <summary>
        /// Set once by the static constructor from TSqlLanguageServices.InitToken; every instance
        /// constructor loads it and discards the value.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Backing field for the Factory property; it stays null until that property is first read,
        /// then holds the NodeFactory it created.
        /// </summary>
        private static TSqlRecompileOption.NodeFactory factory = null;
        /// <summary>
        /// Serializer.Key returns this constant, so the key the serializer reports for this node
        /// type comes only from here.
        /// </summary>
        const long uniqueKey = 639276723842154387L;
        /// <summary>
        /// Checked construction without a location. MemberValidation runs inside the constructor
        /// initializer and either returns true or throws, so the conditional always yields
        /// recompile; the default branch is never reached. The value then goes to the unchecked
        /// protected constructor. Example: passing null throws ArgumentNullException whose
        /// parameter name is "Recompile", and no node is created.
        /// </summary>
        [SuppressMessage("Maintainability", "CA1502:Avoid excessive complexity")]
        [ExcludeFromCodeCoverage]
        internal TSqlRecompileOption(TSqlKeyword recompile)
        : this((MemberValidation(recompile)
        ? recompile
        : default(TSqlKeyword)), 0) { }
        /// <summary>
        /// Returns true only when no member is null, which lets it sit in a constructor-initializer
        /// condition. Otherwise it throws, naming the null member, so callers learn which child was
        /// missing.
        /// </summary>
        [SuppressMessage("Major Code Smell", "S907:\"goto\" statement should not be used")]
        [SuppressMessage("Complexity", "S3776:Cognitive Complexity of methods should not be too high")]
        [SuppressMessage("Major Bug", "S2589:\"Nullable\" only part of the expression... should be evaluated")]
        [SuppressMessage("Major Code Smell", "S104:Files should not have too many lines of code")]
        [SuppressMessage("Design", "MA0018:Do not declare static members on generic types", Justification = "By design")]
        [SuppressMessage("Performance", "CA1819:Properties should not return arrays", Justification = "By design.")]
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlKeyword recompile)
        {
            // The switch maps null to the member's name and any non-null keyword to null, meaning
            // there is nothing to report.
            string memberName = recompile switch { null => "Recompile", _ => null };
            if (memberName != null) throw new ArgumentNullException(memberName, "TSqlRecompileOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unchecked constructor. The int parameter only separates this signature from the internal
        /// one with the same member list, and base(0) attaches no location. Serializer.CreateObject
        /// calls it directly, so deserialized nodes do not pass through MemberValidation.
        /// </summary>
        [SuppressMessage("Major Bug", "S3887:Mutable, non-public fields should not be \"readonly\"", Justification = "Children should be deep-copied.")]
        [SuppressMessage("Maintainability", "CA1502:Avoid excessive complexity")]
        [ExcludeFromCodeCoverage]
        protected TSqlRecompileOption(TSqlKeyword recompile, int __filler)
        : base(0)
        {
            _ = TSqlRecompileOption.InitToken;
            this.Recompile = recompile;
        }

        /// <summary>
        /// Checked construction with a source location. It validates the same way as the
        /// constructor above, then calls the location overload of the protected constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlRecompileOption(TSqlKeyword recompile, ref LocationInfo locationInfo)
        : this(ref locationInfo, (MemberValidation(recompile)
        ? recompile
        : default(TSqlKeyword))) { }

        /// <summary>
        /// Stores the member and passes the location to SqlCompound with isError false, so a node
        /// built here is not flagged as an error.
        /// </summary>
        [SuppressMessage("Design", "MA0051:Method is too long", Justification = "<Pending>")]
        [SuppressMessage("Major Bug", "S3887:Mutable, non-public fields should not be \"readonly\"", Justification = "Children should be deep-copied.")]
        [ExcludeFromCodeCoverage]
        protected TSqlRecompileOption(ref LocationInfo locationInfo, TSqlKeyword recompile)
        : base(ref locationInfo, false)
        {
            _ = TSqlRecompileOption.InitToken;
            this.Recompile = recompile;
        }

        /// <summary>
        /// Error-node constructor with a caller-chosen error flag; Recompile stays null whichever
        /// flag is passed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlRecompileOption(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
            _ = TSqlRecompileOption.InitToken;
        }

        /// <summary>
        /// Error node built from raw atoms through the base class; Recompile stays null.
        /// NodeFactory.CreateErrorNode(Sequence&lt;PlainAtom&gt;) calls this.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlRecompileOption(Sequence<PlainAtom> text)
        : base(text)
        {
            _ = TSqlRecompileOption.InitToken;
        }

        /// <summary>
        /// Passes isError true, so this constructor always yields an error node with Recompile
        /// null; NodeFactory.CreateErrorNode(ref LocationInfo) uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlRecompileOption(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
            _ = TSqlRecompileOption.InitToken;
        }

        /// <summary>
        /// Builds the node from a single PlainAtom through the base class; no member field is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlRecompileOption(PlainAtom node)
        : base(node)
        {
            _ = TSqlRecompileOption.InitToken;
        }

        /// <summary>
        /// Type code from TSqlConstants for the base class. Builder.TypeId returns the same
        /// constant.
        /// </summary>
        [SuppressMessage("Major Bug", "S2365:Properties should not make collection or array copies", Justification = "<Pending>")]
        [SuppressMessage("Minor Code Smell", "S2292:Trivial properties should be auto-implemented", Justification = "<Ported>")]
        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.RecompileOption;

        /// <summary>
        /// Child access by index for the base class. Index 0 fills the slot with Recompile and
        /// returns what Fill returns. Any other index, including a negative one, throws
        /// ArgumentException, so valid indices run from 0 to SlotCount - 1.
        /// </summary>
        [SuppressMessage("Maintainability", "CA1502:Avoid excessive complexity")]
        [SuppressMessage("Minor Code Smell", "S1066:Merge this if statement with the enclosing one", Justification = "<Ported>")]
        [SuppressMessage("Minor Code Smell", "S2292:Trivial properties should be auto-implemented", Justification = "<Ported>")]
        [SuppressMessage("Design", "MA0051:Method is too long", Justification = "<Pending>")]
        [SuppressMessage("Major Code Smell", "S1121:Assignments should not be made from within sub-expressions", Justification = "<Pending>")]
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(this.Recompile);
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Equals the number of indices GetSlot accepts; adding a child means raising this and
        /// adding a branch there.
        /// </summary>
        [SuppressMessage("Minor Code Smell", "S2292:Trivial properties should be auto-implemented", Justification = "<Ported>")]
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// Creates the NodeFactory on first access and reuses it after that. The new modifier hides
        /// the base class member of the same name with one typed to this node and its Builder.
        /// </summary>
        [SuppressMessage("Major Bug", "S2365:Properties should not make collection or array copies", Justification = "<Pending>")]
        [SuppressMessage("Design", "Ast:Incomplete Ast Builder member list", Justification = "<Pending>")]
        [SuppressMessage("Design", "Ast:Incomplete Ast Serializer member list", Justification = "<Pending>")]
        [SuppressMessage("Minor Code Smell", "S2292:Trivial properties should be auto-implemented", Justification = "<Ported>")]
        [SuppressMessage("Design", "MA0051:Method is too long", Justification = "<Pending>")]
        [ExcludeFromCodeCoverage]
        public static new Factory<TSqlRecompileOption, TSqlRecompileOption.Builder> Factory => factory ??= new TSqlRecompileOption.NodeFactory();

        /// <summary>
        /// Builds a fresh node from the current keyword through TSqlEmit.Instance. TrackCopy then
        /// records the clone against this node, passing on the optional token source, which is null
        /// by default.
        /// </summary>
        [SuppressMessage("Design", "MA0051:Method is too long", Justification = "<Pending>")]
        [ExcludeFromCodeCoverage]
        public TSqlRecompileOption Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var clone = TSqlEmit.Instance.CreateRecompileOption(this.Recompile);
            this.TrackCopy(clone, trackerTokenSource);
            return clone;
        }

        /// <summary>
        /// Applies the context to the child first, then emits a new node from the result, so this
        /// node is left unchanged. Callers get it back as the base Compound type.
        /// </summary>
        [SuppressMessage("Major Bug", "S3517:BaseClass.Replace() should not be called from descendant object nodes.", Justification = "<Ported>")]
        [SuppressMessage("Minor Code Smell", "S1764:Identical expressions should not be used on both sides of a binary operator", Justification = "<Ported>")]
        [SuppressMessage("Major Bug", "S3447:Caller and parameter types should match.", Justification = "<Pending>")]
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            var @new = ctx.Apply<TSqlKeyword>(this.Recompile);
            return TSqlEmit.Instance.CreateRecompileOption(@new);
        }

        /// <summary>
        /// Every node of this type answers with the single T-SQL language services instance.
        /// </summary>
        [SuppressMessage("Major Bug", "S3515:Null should not be returned from this \"Services\" member.", Justification = "<Pending>")]
        [SuppressMessage("Minor Code Smell", "S2292:Trivial properties should be auto-implemented", Justification = "<Pending>")]
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TSqlLanguageServices.Instance;

        /// <summary>
        /// Reading TSqlLanguageServices.InitToken makes the runtime initialize TSqlLanguageServices
        /// before any member of this type runs; the value is kept in InitToken.
        /// </summary>
        [SuppressMessage("Design", "MA0051:Method is too long", Justification = "<Pending>")]
        static TSqlRecompileOption()
        {
            InitToken = TSqlLanguageServices.InitToken;
        }

        /// <summary>
        /// Handed out only through the static Factory property. Both CreateErrorNode overloads
        /// return nodes whose Recompile is null.
        /// </summary>
        [SuppressMessage("Design", "MA0051:Method is too long", Justification = "<Pending>")]
        [SuppressMessage("Performance", "CA1812:Internal class that is apparently never instantiated", Justification = "<Pending>")]
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlRecompileOption, TSqlRecompileOption.Builder>
        {
            [SuppressMessage("Performance", "CA1822:Member does not access instance data and can be marked as static", Justification = "<Pending>")]
            protected override TSqlRecompileOption CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlRecompileOption(ref location);
            }

            [SuppressMessage("Performance", "CA1822:Member does not access instance data and can be marked as static", Justification = "<Pending>")]
            protected override TSqlRecompileOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlRecompileOption(text);
            }

            /// <summary>
            /// The node becomes the builder's origin, so building without changes yields a tracked
            /// copy of it.
            /// </summary>
            [SuppressMessage("Design", "MA0051:Method is too long", Justification = "<Pending>")]
            public override Builder CreateBuilder(TSqlRecompileOption node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as ISerializerDelegate so a MEF composition container can discover it. It
        /// writes the one child and reads it back in the same order.
        /// </summary>
        [SuppressMessage("Design", "MA0051:Method is too long", Justification = "<Pending>")]
        [SuppressMessage("Minor Code Smell", "S2292:Trivial properties should be auto-implemented", Justification = "<Pending>")]
        [SuppressMessage("Major Code Smell", "S4487:Unread \"private\" fields should be removed")]
        [SuppressMessage("Design", "S3400:Methods should not return constants", Justification = "<Pending>")]
        [SuppressMessage("Performance", "CA1812:Internal class that is apparently never instantiated", Justification = "<Pending>")]
        [SuppressMessage("Performance", "CA1822:Member does not access instance data and can be marked as static", Justification = "<Pending>")]
        [SuppressMessage("Maintainability", "CA1501:Avoid excessive inheritance")]
        [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase")]
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlRecompileOption>
        {
            public override long Key
            {
                get
                {
                    return TSqlRecompileOption.uniqueKey;
                }
            }

            protected override void WriteChildren(TSqlRecompileOption node, SerializerContext ctx)
            {
                ctx.Write(node.Recompile);
            }

            /// <summary>
            /// Reads the child written by WriteChildren and casts it to TSqlKeyword; a value of
            /// another type raises InvalidCastException here.
            /// </summary>
            protected override TSqlRecompileOption CreateObject(SerializerContext ctx)
            {
                return new TSqlRecompileOption((TSqlKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Produces TSqlRecompileOption nodes, either as copies of an origin or from scratch.
        /// </summary>
        [SuppressMessage("Performance", "CA1815:Override equals and operator equals on value types", Justification = "<Pending>")]
        [SuppressMessage("Major Code Smell", "S1206:\"Equals(Object)\" and \"GetHashCode()\" should be overridden in pairs", Justification = "<Pending>")]
        [SuppressMessage("Minor Code Smell", "S1200:Classes should not be coupled to too many other classes (Single Responsibility Principle)", Justification = "<Pending>")]
        [SuppressMessage("Design", "S3427:Method overloads with default parameter values shouldn't overlap", Justification = "<Pending>")]
        [SuppressMessage("Design", "Ast:Incomplete Ast Class list", Justification = "<Pending>")]
        [SuppressMessage("Design", "Ast:Incomplete Ast Serializer member list", Justification = "<Pending>")]
        [SuppressMessage("Design", "MA0051:Method is too long", Justification = "<Pending>")]
        [SuppressMessage("Minor Code Smell", "S2292:Trivial properties should be auto-implemented", Justification = "<Ported>")]
        [SuppressMessage("Maintainability", "CA1501:Avoid excessive inheritance")]
        [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase")]
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlRecompileOption>
        {
            /// <summary>
            /// Passing a node makes BuildImpl copy it; leaving origin null makes BuildImpl create a
            /// new node.
            /// </summary>
            public Builder(TSqlRecompileOption origin = null)
            : base(origin) { }

            public override int TypeId => TSqlConstants.RecompileOption;

            /// <summary>
            /// With an origin, returns its Copy tagged with the builder's CopyTrackerToken. Without
            /// one, it asks TSqlEmit.Instance for a node, passing only the collected comments. An
            /// ArgumentNullException from that call is turned into the builder's missing-member
            /// exception, so a missing child is reported in the builder's terms.
            /// </summary>
            [SuppressMessage("Maintainability", "CA1502:Avoid excessive complexity", Justification = "<Pending>")]
            protected override TSqlRecompileOption BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(trackerTokenSource: this.CopyTrackerToken);
                try
                {
                    return TSqlEmit.Instance.RecompileOption(comments: this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Node for a lone SCHEMABINDING keyword, with the same shape as TSqlRecompileOption above. It
    /// also implements ISqlRoutineCharacteristic, so it can be listed inside a WITH procedure
    /// option.
    /// </summary>
    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "<Pending>")]
    [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification = "<Pending>")]
    [SuppressMessage("Design", "S4136:All members of 'partial' type have the same access modifier", Justification = "<Pending>")]
    [SuppressMessage("Design", "S3427:Method overloads with default parameter values shouldn't overlap", Justification = "<Pending>")]
    public class TSqlSchemaBindingOption : SqlCompound, ISqlRoutineCharacteristic, ISqlDdlOption, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql, ISqlOrderSensitiveOption, ITSqlAst
    {
        /// <summary>
        /// Sole child at slot 0, null only in nodes made by the error-node constructors.
        /// </summary>
        public readonly TSqlKeyword Schemabinding;
        public const string NodeName = "SchemaBindingOption";
        private static readonly Nil InitToken;
        /// <summary>
        /// Null until Factory is first read; after that it keeps the NodeFactory it created.
        /// </summary>
        private static TSqlSchemaBindingOption.NodeFactory factory = null;
        /// <summary>
        /// The serializer's key for this node type, read by Serializer.Key.
        /// </summary>
        const long uniqueKey = 639276723842155428L;
        /// <summary>
        /// Validating entry point with no location: MemberValidation throws before the chained
        /// constructor runs if schemabinding is null, so no half-built node exists.
        /// </summary>
        [SuppressMessage("Maintainability", "CA1502:Avoid excessive complexity")]
        [ExcludeFromCodeCoverage]
        internal TSqlSchemaBindingOption(TSqlKeyword schemabinding)
        : this((MemberValidation(schemabinding)
        ? schemabinding
        : default(TSqlKeyword)), 0) { }
        /// <summary>
        /// Example: null gives ArgumentNullException with parameter name "Schemabinding"; any
        /// keyword gives true.
        /// </summary>
        [SuppressMessage("Major Code Smell", "S907:\"goto\" statement should not be used")]
        [SuppressMessage("Complexity", "S3776:Cognitive Complexity of methods should not be too high")]
        [SuppressMessage("Major Bug", "S2589:\"Nullable\" only part of the expression... should be evaluated")]
        [SuppressMessage("Major Code Smell", "S104:Files should not have too many lines of code")]
        [SuppressMessage("Design", "MA0018:Do not declare static members on generic types", Justification = "By design")]
        [SuppressMessage("Performance", "CA1819:Properties should not return arrays", Justification = "By design.")]
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlKeyword schemabinding)
        {
            string memberName = schemabinding switch { null => "Schemabinding", _ => null };
            if (memberName != null) throw new ArgumentNullException(memberName, "TSqlSchemaBindingOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// Constructor that skips validation; the trailing int exists only to give it a distinct
        /// signature. The serializer relies on it.
        /// </summary>
        [SuppressMessage("Major Bug", "S3887:Mutable, non-public fields should not be \"readonly\"", Justification = "Children should be deep-copied.")]
        [SuppressMessage("Maintainability", "CA1502:Avoid excessive complexity")]
        [ExcludeFromCodeCoverage]
        protected TSqlSchemaBindingOption(TSqlKeyword schemabinding, int __filler)
        : base(0)
        {
            _ = TSqlSchemaBindingOption.InitToken;
            this.Schemabinding = schemabinding;
        }

        /// <summary>
        /// Validating entry point that also records where the node came from in the source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlSchemaBindingOption(TSqlKeyword schemabinding, ref LocationInfo locationInfo)
        : this(ref locationInfo, (MemberValidation(schemabinding)
        ? schemabinding
        : default(TSqlKeyword))) { }

        /// <summary>
        /// Marks the node as not in error by passing false to the base constructor along with the
        /// location.
        /// </summary>
        [SuppressMessage("Design", "MA0051:Method is too long", Justification = "<Pending>")]
        [SuppressMessage("Major Bug", "S3887:Mutable, non-public fields should not be \"readonly\"", Justification = "Children should be deep-copied.")]
        [ExcludeFromCodeCoverage]
        protected TSqlSchemaBindingOption(ref LocationInfo locationInfo, TSqlKeyword schemabinding)
        : base(ref locationInfo, false)
        {
            _ = TSqlSchemaBindingOption.InitToken;
            this.Schemabinding = schemabinding;
        }

        /// <summary>
        /// Leaves Schemabinding null and lets the caller set the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSchemaBindingOption(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
            _ = TSqlSchemaBindingOption.InitToken;
        }

        /// <summary>
        /// Error node from unparsed atoms; its member stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlSchemaBindingOption(Sequence<PlainAtom> text)
        : base(text)
        {
            _ = TSqlSchemaBindingOption.InitToken;
        }

        /// <summary>
        /// Always an error node, because true is hard-wired into the base call.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlSchemaBindingOption(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
            _ = TSqlSchemaBindingOption.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlSchemaBindingOption(PlainAtom node)
        : base(node)
        {
            _ = TSqlSchemaBindingOption.InitToken;
        }

        /// <summary>
        /// Same constant that Builder.TypeId reports.
        /// </summary>
        [SuppressMessage("Major Bug", "S2365:Properties should not make collection or array copies", Justification = "<Pending>")]
        [SuppressMessage("Minor Code Smell", "S2292:Trivial properties should be auto-implemented", Justification = "<Ported>")]
        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.SchemaBindingOption;

        /// <summary>
        /// Only index 0 is valid and it yields Schemabinding; every other index throws
        /// ArgumentException.
        /// </summary>
        [SuppressMessage("Maintainability", "CA1502:Avoid excessive complexity")]
        [SuppressMessage("Minor Code Smell", "S1066:Merge this if statement with the enclosing one", Justification = "<Ported>")]
        [SuppressMessage("Minor Code Smell", "S2292:Trivial properties should be auto-implemented", Justification = "<Ported>")]
        [SuppressMessage("Design", "MA0051:Method is too long", Justification = "<Pending>")]
        [SuppressMessage("Major Code Smell", "S1121:Assignments should not be made from within sub-expressions", Justification = "<Pending>")]
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(this.Schemabinding);
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Equals the count of indices GetSlot accepts.
        /// </summary>
        [SuppressMessage("Minor Code Smell", "S2292:Trivial properties should be auto-implemented", Justification = "<Ported>")]
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// Created on first read and reused after that; the hiding property is typed to this node
        /// and its Builder.
        /// </summary>
        [SuppressMessage("Major Bug", "S2365:Properties should not make collection or array copies", Justification = "<Pending>")]
        [SuppressMessage("Design", "Ast:Incomplete Ast Builder member list", Justification = "<Pending>")]
        [SuppressMessage("Design", "Ast:Incomplete Ast Serializer member list", Justification = "<Pending>")]
        [SuppressMessage("Minor Code Smell", "S2292:Trivial properties should be auto-implemented", Justification = "<Ported>")]
        [SuppressMessage("Design", "MA0051:Method is too long", Justification = "<Pending>")]
        [ExcludeFromCodeCoverage]
        public static new Factory<TSqlSchemaBindingOption, TSqlSchemaBindingOption.Builder> Factory => factory ??= new TSqlSchemaBindingOption.NodeFactory();

        /// <summary>
        /// Emits a new node holding the same Schemabinding object and registers it as a copy
        /// through TrackCopy.
        /// </summary>
        [SuppressMessage("Design", "MA0051:Method is too long", Justification = "<Pending>")]
        [ExcludeFromCodeCoverage]
        public TSqlSchemaBindingOption Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var clone = TSqlEmit.Instance.CreateSchemaBindingOption(this.Schemabinding);
            this.TrackCopy(clone, trackerTokenSource);
            return clone;
        }

        /// <summary>
        /// The rewritten keyword from the context goes into a newly emitted node; the current node
        /// keeps its original child.
        /// </summary>
        [SuppressMessage("Major Bug", "S3517:BaseClass.Replace() should not be called from descendant object nodes.", Justification = "<Ported>")]
        [SuppressMessage("Minor Code Smell", "S1764:Identical expressions should not be used on both sides of a binary operator", Justification = "<Ported>")]
        [SuppressMessage("Major Bug", "S3447:Caller and parameter types should match.", Justification = "<Pending>")]
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            var @new = ctx.Apply<TSqlKeyword>(this.Schemabinding);
            return TSqlEmit.Instance.CreateSchemaBindingOption(@new);
        }

        [SuppressMessage("Major Bug", "S3515:Null should not be returned from this \"Services\" member.", Justification = "<Pending>")]
        [SuppressMessage("Minor Code Smell", "S2292:Trivial properties should be auto-implemented", Justification = "<Pending>")]
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TSqlLanguageServices.Instance;

        /// <summary>
        /// Touching TSqlLanguageServices.InitToken forces that type's static initialization first.
        /// </summary>
        [SuppressMessage("Design", "MA0051:Method is too long", Justification = "<Pending>")]
        static TSqlSchemaBindingOption()
        {
            InitToken = TSqlLanguageServices.InitToken;
        }

        /// <summary>
        /// Error nodes from this factory never carry a Schemabinding keyword.
        /// </summary>
        [SuppressMessage("Design", "MA0051:Method is too long", Justification = "<Pending>")]
        [SuppressMessage("Performance", "CA1812:Internal class that is apparently never instantiated", Justification = "<Pending>")]
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlSchemaBindingOption, TSqlSchemaBindingOption.Builder>
        {
            [SuppressMessage("Performance", "CA1822:Member does not access instance data and can be marked as static", Justification = "<Pending>")]
            protected override TSqlSchemaBindingOption CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlSchemaBindingOption(ref location);
            }

            [SuppressMessage("Performance", "CA1822:Member does not access instance data and can be marked as static", Justification = "<Pending>")]
            protected override TSqlSchemaBindingOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlSchemaBindingOption(text);
            }

            [SuppressMessage("Design", "MA0051:Method is too long", Justification = "<Pending>")]
            public override Builder CreateBuilder(TSqlSchemaBindingOption node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Discovered through MEF as an ISerializerDelegate; the write and read order both cover
        /// the single child.
        /// </summary>
        [SuppressMessage("Design", "MA0051:Method is too long", Justification = "<Pending>")]
        [SuppressMessage("Minor Code Smell", "S2292:Trivial properties should be auto-implemented", Justification = "<Pending>")]
        [SuppressMessage("Major Code Smell", "S4487:Unread \"private\" fields should be removed")]
        [SuppressMessage("Design", "S3400:Methods should not return constants", Justification = "<Pending>")]
        [SuppressMessage("Performance", "CA1812:Internal class that is apparently never instantiated", Justification = "<Pending>")]
        [SuppressMessage("Performance", "CA1822:Member does not access instance data and can be marked as static", Justification = "<Pending>")]
        [SuppressMessage("Maintainability", "CA1501:Avoid excessive inheritance")]
        [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase")]
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlSchemaBindingOption>
        {
            public override long Key
            {
                get
                {
                    return TSqlSchemaBindingOption.uniqueKey;
                }
            }

            protected override void WriteChildren(TSqlSchemaBindingOption node, SerializerContext ctx)
            {
                ctx.Write(node.Schemabinding);
            }

            /// <summary>
            /// A non-keyword value read from the context fails the cast; the result has no location
            /// attached.
            /// </summary>
            protected override TSqlSchemaBindingOption CreateObject(SerializerContext ctx)
            {
                return new TSqlSchemaBindingOption((TSqlKeyword)ctx.Read(), 0);
            }
        }

        [SuppressMessage("Performance", "CA1815:Override equals and operator equals on value types", Justification = "<Pending>")]
        [SuppressMessage("Major Code Smell", "S1206:\"Equals(Object)\" and \"GetHashCode()\" should be overridden in pairs", Justification = "<Pending>")]
        [SuppressMessage("Minor Code Smell", "S1200:Classes should not be coupled to too many other classes (Single Responsibility Principle)", Justification = "<Pending>")]
        [SuppressMessage("Design", "S3427:Method overloads with default parameter values shouldn't overlap", Justification = "<Pending>")]
        [SuppressMessage("Design", "Ast:Incomplete Ast Class list", Justification = "<Pending>")]
        [SuppressMessage("Design", "Ast:Incomplete Ast Serializer member list", Justification = "<Pending>")]
        [SuppressMessage("Design", "MA0051:Method is too long", Justification = "<Pending>")]
        [SuppressMessage("Minor Code Smell", "S2292:Trivial properties should be auto-implemented", Justification = "<Ported>")]
        [SuppressMessage("Maintainability", "CA1501:Avoid excessive inheritance")]
        [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase")]
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlSchemaBindingOption>
        {
            /// <summary>
            /// A non-null origin makes BuildImpl return a copy of it.
            /// </summary>
            public Builder(TSqlSchemaBindingOption origin = null)
            : base(origin) { }

            public override int TypeId => TSqlConstants.SchemaBindingOption;

            /// <summary>
            /// Origin present: tracked copy. Otherwise: a new node from TSqlEmit.Instance given the
            /// comments, with a missing-member exception in place of any ArgumentNullException.
            /// </summary>
            [SuppressMessage("Maintainability", "CA1502:Avoid excessive complexity", Justification = "<Pending>")]
            protected override TSqlSchemaBindingOption BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(trackerTokenSource: this.CopyTrackerToken);
                try
                {
                    return TSqlEmit.Instance.SchemaBindingOption(comments: this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// WITH clause for a procedure: the WITH keyword followed by a comma-separated list of routine
    /// characteristics, such as the two nodes above. It additionally implements ISqlTriggerClause.
    /// </summary>
    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "<Pending>")]
    [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification = "<Pending>")]
    [SuppressMessage("Design", "S4136:All members of 'partial' type have the same access modifier", Justification = "<Pending>")]
    [SuppressMessage("Design", "S3427:Method overloads with default parameter values shouldn't overlap", Justification = "<Pending>")]
    public class TSqlWithProcedureOption : SqlCompound, ISqlRoutineCharacteristic, ISqlDdlOption, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql, ISqlOrderSensitiveOption, ITSqlAst, ISqlTriggerClause
    {
        /// <summary>
        /// Slot 0. Unlike ProcedureOption, Copy and Builder keep it unchanged.
        /// </summary>
        public readonly SqlKeyword With;
        /// <summary>
        /// Slot 1: the options together with their comma separators.
        /// </summary>
        public readonly Sequence<ISqlRoutineCharacteristic, SqlComma> ProcedureOption;
        public const string NodeName = "WithProcedureOption";
        private static readonly Nil InitToken;
        private static TSqlWithProcedureOption.NodeFactory factory = null;
        /// <summary>
        /// Serializer.Key returns this constant for this node type.
        /// </summary>
        const long uniqueKey = 639276723842156625L;
        /// <summary>
        /// Validating constructor. MemberValidation checks both members before the unchecked
        /// constructor stores them, and throws on the first null.
        /// </summary>
        [SuppressMessage("Maintainability", "CA1502:Avoid excessive complexity")]
        [ExcludeFromCodeCoverage]
        internal TSqlWithProcedureOption(SqlKeyword with, Sequence<ISqlRoutineCharacteristic, SqlComma> procedureOption)
        : this((MemberValidation(with, procedureOption)
        ? with
        : default(SqlKeyword)), procedureOption, 0) { }
        /// <summary>
        /// With is checked before procedureOption. Example: (null, list) and (null, null) both
        /// report "With"; (keyword, null) reports "ProcedureOption"; only when both are set does it
        /// return true.
        /// </summary>
        [SuppressMessage("Major Code Smell", "S907:\"goto\" statement should not be used")]
        [SuppressMessage("Complexity", "S3776:Cognitive Complexity of methods should not be too high")]
        [SuppressMessage("Major Bug", "S2589:\"Nullable\" only part of the expression... should be evaluated")]
        [SuppressMessage("Major Code Smell", "S104:Files should not have too many lines of code")]
        [SuppressMessage("Design", "MA0018:Do not declare static members on generic types", Justification = "By design")]
        [SuppressMessage("Performance", "CA1819:Properties should not return arrays", Justification = "By design.")]
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword with, Sequence<ISqlRoutineCharacteristic, SqlComma> procedureOption)
        {
            // The outer switch tests with first; the inner one on procedureOption runs only when
            // with is non-null.
            string memberName = with switch { null => "With", _ => procedureOption switch { null => "ProcedureOption", _ => null } };
            if (memberName != null) throw new ArgumentNullException(memberName, "TSqlWithProcedureOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores both members without checks and without a location; the int parameter only
        /// separates this signature from the checked one. Serializer.CreateObject uses it.
        /// </summary>
        [SuppressMessage("Major Bug", "S3887:Mutable, non-public fields should not be \"readonly\"", Justification = "Children should be deep-copied.")]
        [SuppressMessage("Maintainability", "CA1502:Avoid excessive complexity")]
        [ExcludeFromCodeCoverage]
        protected TSqlWithProcedureOption(SqlKeyword with, Sequence<ISqlRoutineCharacteristic, SqlComma> procedureOption, int __filler)
        : base(0)
        {
            _ = TSqlWithProcedureOption.InitToken;
            this.With = with;
            this.ProcedureOption = procedureOption;
        }

        /// <summary>
        /// Validating constructor with a location; both members must be non-null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlWithProcedureOption(SqlKeyword with, Sequence<ISqlRoutineCharacteristic, SqlComma> procedureOption, ref LocationInfo locationInfo)
        : this(ref locationInfo, (MemberValidation(with, procedureOption)
        ? with
        : default(SqlKeyword)), procedureOption) { }

        /// <summary>
        /// Stores both members and passes isError false with the location, so the node is not
        /// flagged as an error.
        /// </summary>
        [SuppressMessage("Design", "MA0051:Method is too long", Justification = "<Pending>")]
        [SuppressMessage("Major Bug", "S3887:Mutable, non-public fields should not be \"readonly\"", Justification = "Children should be deep-copied.")]
        [ExcludeFromCodeCoverage]
        protected TSqlWithProcedureOption(ref LocationInfo locationInfo, SqlKeyword with, Sequence<ISqlRoutineCharacteristic, SqlComma> procedureOption)
        : base(ref locationInfo, false)
        {
            _ = TSqlWithProcedureOption.InitToken;
            this.With = with;
            this.ProcedureOption = procedureOption;
        }

        /// <summary>
        /// Both members stay null; the error flag comes from the caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlWithProcedureOption(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
            _ = TSqlWithProcedureOption.InitToken;
        }

        /// <summary>
        /// Error node from raw atoms; With and ProcedureOption stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlWithProcedureOption(Sequence<PlainAtom> text)
        : base(text)
        {
            _ = TSqlWithProcedureOption.InitToken;
        }

        /// <summary>
        /// Always an error node with both members null, since true is passed to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlWithProcedureOption(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
            _ = TSqlWithProcedureOption.InitToken;
        }

        /// <summary>
        /// Node built from one PlainAtom through the base class, with no member fields set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlWithProcedureOption(PlainAtom node)
        : base(node)
        {
            _ = TSqlWithProcedureOption.InitToken;
        }

        /// <summary>
        /// Builder.TypeId reports the same TSqlConstants value.
        /// </summary>
        [SuppressMessage("Major Bug", "S2365:Properties should not make collection or array copies", Justification = "<Pending>")]
        [SuppressMessage("Minor Code Smell", "S2292:Trivial properties should be auto-implemented", Justification = "<Ported>")]
        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.WithProcedureOption;

        /// <summary>
        /// Index 0 fills the slot with the keyword. Index 1 lets the sequence fill the slot itself,
        /// so the base class reaches the options and separators through that sequence. Any other
        /// index throws ArgumentException.
        /// </summary>
        [SuppressMessage("Maintainability", "CA1502:Avoid excessive complexity")]
        [SuppressMessage("Minor Code Smell", "S1066:Merge this if statement with the enclosing one", Justification = "<Ported>")]
        [SuppressMessage("Minor Code Smell", "S2292:Trivial properties should be auto-implemented", Justification = "<Ported>")]
        [SuppressMessage("Design", "MA0051:Method is too long", Justification = "<Pending>")]
        [SuppressMessage("Major Code Smell", "S1121:Assignments should not be made from within sub-expressions", Justification = "<Pending>")]
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(this.With);
            if (index == 1) return this.ProcedureOption.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Two children, matching indices 0 and 1 in GetSlot.
        /// </summary>
        [SuppressMessage("Minor Code Smell", "S2292:Trivial properties should be auto-implemented", Justification = "<Ported>")]
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Lazily created NodeFactory for this node type, cached in factory after the first read.
        /// </summary>
        [SuppressMessage("Major Bug", "S2365:Properties should not make collection or array copies", Justification = "<Pending>")]
        [SuppressMessage("Design", "Ast:Incomplete Ast Builder member list", Justification = "<Pending>")]
        [SuppressMessage("Design", "Ast:Incomplete Ast Serializer member list", Justification = "<Pending>")]
        [SuppressMessage("Minor Code Smell", "S2292:Trivial properties should be auto-implemented", Justification = "<Ported>")]
        [SuppressMessage("Design", "MA0051:Method is too long", Justification = "<Pending>")]
        [ExcludeFromCodeCoverage]
        public static new Factory<TSqlWithProcedureOption, TSqlWithProcedureOption.Builder> Factory => factory ??= new TSqlWithProcedureOption.NodeFactory();

        /// <summary>
        /// The optional argument replaces only the option list; With is always taken from this
        /// node. Example: Copy() passes null, so the clone gets this.ProcedureOption; Copy(list)
        /// gives a clone holding list. TrackCopy then records the clone against this node.
        /// </summary>
        [SuppressMessage("Design", "MA0051:Method is too long", Justification = "<Pending>")]
        [ExcludeFromCodeCoverage]
        public TSqlWithProcedureOption Copy(Sequence<ISqlRoutineCharacteristic, SqlComma> procedureOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var clone = TSqlEmit.Instance.CreateWithProcedureOption(this.With, procedureOption ?? this.ProcedureOption);
            this.TrackCopy(clone, trackerTokenSource);
            return clone;
        }

        /// <summary>
        /// Each child goes through the context separately: the keyword as SqlKeyword, and the list
        /// through the two-type Apply overload for a sequence with separators. Both results feed
        /// one newly emitted node.
        /// </summary>
        [SuppressMessage("Major Bug", "S3517:BaseClass.Replace() should not be called from descendant object nodes.", Justification = "<Ported>")]
        [SuppressMessage("Minor Code Smell", "S1764:Identical expressions should not be used on both sides of a binary operator", Justification = "<Ported>")]
        [SuppressMessage("Major Bug", "S3447:Caller and parameter types should match.", Justification = "<Pending>")]
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            var @new = ctx.Apply<SqlKeyword>(this.With);
            var new2 = ctx.Apply<ISqlRoutineCharacteristic, SqlComma>(this.ProcedureOption);
            return TSqlEmit.Instance.CreateWithProcedureOption(@new, new2);
        }

        [SuppressMessage("Major Bug", "S3515:Null should not be returned from this \"Services\" member.", Justification = "<Pending>")]
        [SuppressMessage("Minor Code Smell", "S2292:Trivial properties should be auto-implemented", Justification = "<Pending>")]
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TSqlLanguageServices.Instance;

        /// <summary>
        /// Initializes TSqlLanguageServices before this type is used and keeps its token in
        /// InitToken.
        /// </summary>
        [SuppressMessage("Design", "MA0051:Method is too long", Justification = "<Pending>")]
        static TSqlWithProcedureOption()
        {
            InitToken = TSqlLanguageServices.InitToken;
        }

        /// <summary>
        /// Factory returned by Factory; its error nodes carry neither member.
        /// </summary>
        [SuppressMessage("Design", "MA0051:Method is too long", Justification = "<Pending>")]
        [SuppressMessage("Performance", "CA1812:Internal class that is apparently never instantiated", Justification = "<Pending>")]
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlWithProcedureOption, TSqlWithProcedureOption.Builder>
        {
            [SuppressMessage("Performance", "CA1822:Member does not access instance data and can be marked as static", Justification = "<Pending>")]
            protected override TSqlWithProcedureOption CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlWithProcedureOption(ref location);
            }

            [SuppressMessage("Performance", "CA1822:Member does not access instance data and can be marked as static", Justification = "<Pending>")]
            protected override TSqlWithProcedureOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlWithProcedureOption(text);
            }

            /// <summary>
            /// The builder starts from this node, including its current option list.
            /// </summary>
            [SuppressMessage("Design", "MA0051:Method is too long", Justification = "<Pending>")]
            public override Builder CreateBuilder(TSqlWithProcedureOption node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported to MEF as ISerializerDelegate. Children are written in slot order, and
        /// CreateObject reads them back in that same order.
        /// </summary>
        [SuppressMessage("Design", "MA0051:Method is too long", Justification = "<Pending>")]
        [SuppressMessage("Minor Code Smell", "S2292:Trivial properties should be auto-implemented", Justification = "<Pending>")]
        [SuppressMessage("Major Code Smell", "S4487:Unread \"private\" fields should be removed")]
        [SuppressMessage("Design", "S3400:Methods should not return constants", Justification = "<Pending>")]
        [SuppressMessage("Performance", "CA1812:Internal class that is apparently never instantiated", Justification = "<Pending>")]
        [SuppressMessage("Performance", "CA1822:Member does not access instance data and can be marked as static", Justification = "<Pending>")]
        [SuppressMessage("Maintainability", "CA1501:Avoid excessive inheritance")]
        [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase")]
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlWithProcedureOption>
        {
            public override long Key
            {
                get
                {
                    return TSqlWithProcedureOption.uniqueKey;
                }
            }

            /// <summary>
            /// The keyword goes through the context, then the sequence serializes itself;
            /// CreateObject relies on this order.
            /// </summary>
            protected override void WriteChildren(TSqlWithProcedureOption node, SerializerContext ctx)
            {
                ctx.Write(node.With);
                node.ProcedureOption.Serialize(ctx);
            }

            /// <summary>
            /// Reads the keyword, then the sequence through Sequence.Read, mirroring WriteChildren.
            /// This goes through the unchecked constructor, so neither member is checked for null.
            /// </summary>
            protected override TSqlWithProcedureOption CreateObject(SerializerContext ctx)
            {
                return new TSqlWithProcedureOption((SqlKeyword)ctx.Read(), Sequence<ISqlRoutineCharacteristic, SqlComma>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Collects a new option list for a TSqlWithProcedureOption; the keyword cannot be set
        /// here.
        /// </summary>
        [SuppressMessage("Performance", "CA1815:Override equals and operator equals on value types", Justification = "<Pending>")]
        [SuppressMessage("Major Code Smell", "S1206:\"Equals(Object)\" and \"GetHashCode()\" should be overridden in pairs", Justification = "<Pending>")]
        [SuppressMessage("Minor Code Smell", "S1200:Classes should not be coupled to too many other classes (Single Responsibility Principle)", Justification = "<Pending>")]
        [SuppressMessage("Design", "S3427:Method overloads with default parameter values shouldn't overlap", Justification = "<Pending>")]
        [SuppressMessage("Design", "Ast:Incomplete Ast Class list", Justification = "<Pending>")]
        [SuppressMessage("Design", "Ast:Incomplete Ast Serializer member list", Justification = "<Pending>")]
        [SuppressMessage("Design", "MA0051:Method is too long", Justification = "<Pending>")]
        [SuppressMessage("Minor Code Smell", "S2292:Trivial properties should be auto-implemented", Justification = "<Ported>")]
        [SuppressMessage("Maintainability", "CA1501:Avoid excessive inheritance")]
        [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase")]
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlWithProcedureOption>
        {
            /// <summary>
            /// Raw option list, taken from the origin or set through ProcedureOption.
            /// </summary>
            private Sequence<ISqlRoutineCharacteristic, SqlComma> procedureOption;
            /// <summary>
            /// Created on first read of ProcedureOptionBuilder. When present, BuildImpl prefers its
            /// output over procedureOption.
            /// </summary>
            private SequenceBuilder<ISqlRoutineCharacteristic, SqlComma> procedureOptionBuilder;
            /// <summary>
            /// Seeds procedureOption from the origin, so ProcedureOptionBuilder starts from the
            /// origin's existing options.
            /// </summary>
            public Builder(TSqlWithProcedureOption origin = null)
            : base(origin)
            {
                if (origin != null)
                {
                    this.procedureOption = origin.ProcedureOption;
                }
            }

            public override int TypeId => TSqlConstants.WithProcedureOption;

            /// <summary>
            /// Created on first access from the list held at that moment. Later reads return the
            /// same builder until the ProcedureOption setter clears it.
            /// </summary>
            [SuppressMessage("Design", "MA0051:Method is too long", Justification = "<Pending>")]
            public SequenceBuilder<ISqlRoutineCharacteristic, SqlComma> ProcedureOptionBuilder
            {
                get
                {
                    return this.procedureOptionBuilder ??= this.CreateSequenceBuilder<ISqlRoutineCharacteristic, SqlComma>(this.procedureOption);
                }
            }

            public Sequence<ISqlRoutineCharacteristic, SqlComma> ProcedureOption
            {
                get
                {
                    return this.procedureOption;
                }

                // Assigning a list marks the builder modified and drops any sequence builder.
                // Example: after editing ProcedureOptionBuilder, setting ProcedureOption to a list
                // s makes BuildImpl use s and discard those edits.
                set
                {
                    this.procedureOption = value;
                    this.SetModified();
                    this.procedureOptionBuilder = null;
                }
            }

            /// <summary>
            /// The list used is the sequence builder's output when one exists, else the raw field.
            /// With an origin, that list goes into a tracked Copy, so the origin's With is kept.
            /// Without one, TSqlEmit.Instance builds the node from the list and comments, and an
            /// ArgumentNullException, such as for a list never supplied, becomes the builder's
            /// missing-member exception.
            /// </summary>
            [SuppressMessage("Maintainability", "CA1502:Avoid excessive complexity", Justification = "<Pending>")]
            protected override TSqlWithProcedureOption BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(procedureOption: this.procedureOptionBuilder?.Build() ?? this.procedureOption, trackerTokenSource: this.CopyTrackerToken);
                try
                {
                    return TSqlEmit.Instance.WithProcedureOption(procedureOption: this.procedureOptionBuilder?.Build() ?? this.procedureOption, comments: this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
