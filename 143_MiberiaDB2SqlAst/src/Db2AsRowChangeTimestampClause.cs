/*
 * Represents a parsed DB2 generated-column clause of nine keyword tokens as an immutable
 * syntax-tree node, with the tokens held as members in source order. Nodes come from validating
 * internal constructors, from unchecked protected constructors used by deserialization, or from
 * error constructors that leave every member null. Tree walkers reach the children through GetSlot
 * by index 0 to 8 in field order, and the nested Serializer writes and reads them in that same
 * order. Copy, Replace and Builder never mutate a node; they create a new one through
 * Db2Emit.Instance.
 */
namespace Miberia.DB2.Sql.Ast
{
    public class Db2AsRowChangeTimestampClause : Miberia.AnsiSql.AST.SqlGeneratedClauseValue, IDb2Ast
    {
        /// <summary>
        /// The nine readonly keyword fields hold the clause's tokens in the order they appear in
        /// the text. GetSlot, WriteChildren and CreateObject all depend on this same order. Only
        /// CHANGE is a Db2Keyword; the other eight are SqlKeyword.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword For;
        public readonly Miberia.AnsiSql.AST.SqlKeyword Each;
        public readonly Miberia.AnsiSql.AST.SqlKeyword Row;
        public readonly Miberia.AnsiSql.AST.SqlKeyword On;
        public readonly Miberia.AnsiSql.AST.SqlKeyword Update;
        public readonly Miberia.AnsiSql.AST.SqlKeyword Aas;
        public readonly Miberia.AnsiSql.AST.SqlKeyword Row2;
        public readonly Miberia.DB2.Sql.Ast.Db2Keyword CHANGE;
        public readonly Miberia.AnsiSql.AST.SqlKeyword Timestamp;

        public const string NodeName = "AsRowChangeTimestampClause";

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2AsRowChangeTimestampClause(Miberia.AnsiSql.AST.SqlKeyword @for, Miberia.AnsiSql.AST.SqlKeyword each, Miberia.AnsiSql.AST.SqlKeyword row, Miberia.AnsiSql.AST.SqlKeyword on, Miberia.AnsiSql.AST.SqlKeyword update, Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlKeyword row2, Miberia.DB2.Sql.Ast.Db2Keyword cHANGE, Miberia.AnsiSql.AST.SqlKeyword timestamp) : this(MemberValidation(@for, each, row, on, update, aas, row2, cHANGE, timestamp) ? @for : null, each, row, on, update, aas, row2, cHANGE, timestamp, 0)
        {
        }

        /// <summary>
        /// Tests the members in declaration order and reports only the first null one. For example,
        /// if each and row are both null, the chain stops at "Each" and the ArgumentNullException
        /// carries that name. It never returns false.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword @for, Miberia.AnsiSql.AST.SqlKeyword each, Miberia.AnsiSql.AST.SqlKeyword row, Miberia.AnsiSql.AST.SqlKeyword on, Miberia.AnsiSql.AST.SqlKeyword update, Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlKeyword row2, Miberia.DB2.Sql.Ast.Db2Keyword cHANGE, Miberia.AnsiSql.AST.SqlKeyword timestamp)
        {

            global::System.String argName = @for == null ? "For" : each == null ? "Each" : row == null ? "Row" : on == null ? "On" : update == null ? "Update" : aas == null ? "Aas" : row2 == null ? "Row2" : cHANGE == null ? "CHANGE" : timestamp == null ? "Timestamp" : null;
            if (argName != null)
                throw new global::System.ArgumentNullException(argName, "Db2AsRowChangeTimestampClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns the members without any null check; the deserializer's CreateObject calls it
        /// directly. The trailing int only keeps this signature apart from the internal
        /// nine-argument validating constructor, and zero is passed to the base constructor.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2AsRowChangeTimestampClause(Miberia.AnsiSql.AST.SqlKeyword @for, Miberia.AnsiSql.AST.SqlKeyword each, Miberia.AnsiSql.AST.SqlKeyword row, Miberia.AnsiSql.AST.SqlKeyword on, Miberia.AnsiSql.AST.SqlKeyword update, Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlKeyword row2, Miberia.DB2.Sql.Ast.Db2Keyword cHANGE, Miberia.AnsiSql.AST.SqlKeyword timestamp, int __filler) : base(0)
        {
            // Reading the static InitToken field makes sure this class's static initialization,
            // which reads Db2LanguageServices.InitToken, has finished before any member is set.
            // The discard keeps the read without storing the value.
            _ = global::Miberia.DB2.Sql.Ast.Db2AsRowChangeTimestampClause.InitToken;
            this.For = @for;
            this.Each = each;
            this.Row = row;
            this.On = on;
            this.Update = update;
            this.Aas = aas;
            this.Row2 = row2;
            this.CHANGE = cHANGE;
            this.Timestamp = timestamp;
        }

        /// <summary>
        /// Validating variant that also takes a source location. Like the location-free version, it
        /// runs MemberValidation inside the argument list and then forwards to the protected
        /// location constructor.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2AsRowChangeTimestampClause(Miberia.AnsiSql.AST.SqlKeyword @for, Miberia.AnsiSql.AST.SqlKeyword each, Miberia.AnsiSql.AST.SqlKeyword row, Miberia.AnsiSql.AST.SqlKeyword on, Miberia.AnsiSql.AST.SqlKeyword update, Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlKeyword row2, Miberia.DB2.Sql.Ast.Db2Keyword cHANGE, Miberia.AnsiSql.AST.SqlKeyword timestamp, ref global::Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@for, each, row, on, update, aas, row2, cHANGE, timestamp) ? @for : null, each, row, on, update, aas, row2, cHANGE, timestamp)
        {
        }

        /// <summary>
        /// Passes false as the base error flag, so a node built here counts as well-formed even
        /// though its members are assigned unchecked.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2AsRowChangeTimestampClause(ref global::Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword @for, Miberia.AnsiSql.AST.SqlKeyword each, Miberia.AnsiSql.AST.SqlKeyword row, Miberia.AnsiSql.AST.SqlKeyword on, Miberia.AnsiSql.AST.SqlKeyword update, Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlKeyword row2, Miberia.DB2.Sql.Ast.Db2Keyword cHANGE, Miberia.AnsiSql.AST.SqlKeyword timestamp) : base(ref locationInfo, false)
        {
            _ = global::Miberia.DB2.Sql.Ast.Db2AsRowChangeTimestampClause.InitToken;
            this.For = @for;
            this.Each = each;
            this.Row = row;
            this.On = on;
            this.Update = update;
            this.Aas = aas;
            this.Row2 = row2;
            this.CHANGE = cHANGE;
            this.Timestamp = timestamp;
        }

        /// <summary>
        /// Leaves every keyword member null and lets the caller choose the error flag.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2AsRowChangeTimestampClause(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = global::Miberia.DB2.Sql.Ast.Db2AsRowChangeTimestampClause.InitToken;
        }

        /// <summary>
        /// Builds a node from raw atom text with all members null. NodeFactory uses it to create
        /// error nodes from text.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2AsRowChangeTimestampClause(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
            _ = global::Miberia.DB2.Sql.Ast.Db2AsRowChangeTimestampClause.InitToken;
        }

        /// <summary>
        /// Error node at a location: the base receives true as the error flag and the members stay
        /// null. Code that reads For or any other member of such a node must therefore expect null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2AsRowChangeTimestampClause(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = global::Miberia.DB2.Sql.Ast.Db2AsRowChangeTimestampClause.InitToken;
        }

        /// <summary>
        /// Wraps a single plain atom and leaves all members null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2AsRowChangeTimestampClause(global::Zenletia.Common.AST.PlainAtom node) : base(node)
        {
            _ = global::Miberia.DB2.Sql.Ast.Db2AsRowChangeTimestampClause.InitToken;
        }

        /// <summary>
        /// Returns the same Db2Constants value as Builder.TypeId, and the two must stay equal.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return global::Miberia.DB2.Sql.Ast.Db2Constants.AsRowChangeTimestampClause;
            }
        }

        /// <summary>
        /// Maps child positions to members, with 0 for For and 8 for Timestamp, in field order. Any
        /// other index, negative ones included, throws ArgumentException. On error nodes, Fill
        /// receives null members.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.For);
                case 1:
                    return slot.Fill(this.Each);
                case 2:
                    return slot.Fill(this.Row);
                case 3:
                    return slot.Fill(this.On);
                case 4:
                    return slot.Fill(this.Update);
                case 5:
                    return slot.Fill(this.Aas);
                case 6:
                    return slot.Fill(this.Row2);
                case 7:
                    return slot.Fill(this.CHANGE);
                case 8:
                    return slot.Fill(this.Timestamp);
                default:
                    throw new global::System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot, so adding a member means updating both.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 9;
            }
        }

        /// <summary>
        /// Cached factory, created the first time Factory is read.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Creates the NodeFactory on the first read and returns the cached instance on every later
        /// read.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static global::Zenletia.Common.AST.Factory<Db2AsRowChangeTimestampClause, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Builds the new node through Db2Emit.Instance from this node's current member references.
        /// TrackCopy then links the original and the copy using the optional token source, which
        /// defaults to null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2AsRowChangeTimestampClause Copy(global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = Db2Emit.Instance.CreateAsRowChangeTimestampClause(this.For, this.Each, this.Row, this.On, this.Update, this.Aas, this.Row2, this.CHANGE, this.Timestamp);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies ctx to each member in slot order and builds a fresh node from the results
        /// through Db2Emit.Instance. This node is left as it was.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateAsRowChangeTimestampClause(ctx.Apply(this.For), ctx.Apply(this.Each), ctx.Apply(this.Row), ctx.Apply(this.On), ctx.Apply(this.Update), ctx.Apply(this.Aas), ctx.Apply(this.Row2), ctx.Apply(this.CHANGE), ctx.Apply(this.Timestamp));
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override global::Zenletia.Common.AST.LanguageServices Services
        {
            get
            {
                return Miberia.DB2.Sql.Ast.Db2LanguageServices.Instance;
            }
        }

        /// <summary>
        /// Set from Db2LanguageServices.InitToken during static initialization; every constructor
        /// reads it.
        /// </summary>
        private readonly static global::Zenletia.Common.Nil InitToken = global::Miberia.DB2.Sql.Ast.Db2LanguageServices.InitToken;

        /// <summary>
        /// Both CreateErrorNode overloads use the error constructors, so the nodes they make have
        /// null members. CreateBuilder makes the given node the builder's origin.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : global::Zenletia.Common.AST.Factory<Db2AsRowChangeTimestampClause, Builder>
        {
            protected override Db2AsRowChangeTimestampClause CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
            {
                return new Db2AsRowChangeTimestampClause(ref location);
            }
            protected override Db2AsRowChangeTimestampClause CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            {
                return new Db2AsRowChangeTimestampClause(text);
            }
            public override Builder CreateBuilder(Db2AsRowChangeTimestampClause node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The MEF Export attribute lets a composition container find this class as an
        /// ISerializerDelegate.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.ExportAttribute(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<Db2AsRowChangeTimestampClause>
        {
            /// <summary>
            /// Identifies this node type by the class's uniqueKey constant. The other clause class
            /// in this document uses a different constant.
            /// </summary>
            public override global::System.Int64 Key
            {
                get
                {
                    return global::Miberia.DB2.Sql.Ast.Db2AsRowChangeTimestampClause.uniqueKey;
                }
            }

            /// <summary>
            /// Writes the nine members in slot order. CreateObject reads them back by position, so
            /// the two sequences must match exactly.
            /// </summary>
            protected override void WriteChildren(Db2AsRowChangeTimestampClause node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.For);
                ctx.Write(node.Each);
                ctx.Write(node.Row);
                ctx.Write(node.On);
                ctx.Write(node.Update);
                ctx.Write(node.Aas);
                ctx.Write(node.Row2);
                ctx.Write(node.CHANGE);
                ctx.Write(node.Timestamp);
            }

            /// <summary>
            /// C# evaluates arguments from left to right, so each ctx.Read() takes the next value
            /// in the order WriteChildren wrote it. The casts must follow the field types. Because
            /// the unchecked constructor is used, a null value read back is not rejected here.
            /// </summary>
            protected override Db2AsRowChangeTimestampClause CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new Db2AsRowChangeTimestampClause((global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (global::Miberia.DB2.Sql.Ast.Db2Keyword)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// With an origin, building returns a copy of that node; without one, Db2Emit creates a new
        /// node from the accumulated Comments.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : global::Zenletia.Common.AST.CompoundBuilder<Db2AsRowChangeTimestampClause>
        {
            public Builder(Db2AsRowChangeTimestampClause origin = null) : base(origin)
            {
            }
            public override global::System.Int32 TypeId
            {
                get
                {
                    return global::Miberia.DB2.Sql.Ast.Db2Constants.AsRowChangeTimestampClause;
                }
            }

            /// <summary>
            /// The origin path skips Db2Emit entirely. On the other path, an ArgumentNullException
            /// raised while creating the node is replaced by the exception that
            /// GetMissingMemberException returns.
            /// </summary>
            protected override Db2AsRowChangeTimestampClause BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(CopyTrackerToken);
                try
                {
                    return Db2Emit.Instance.AsRowChangeTimestampClause(Comments);
                }
                catch (global::System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        /// <summary>
        /// Serialization key returned by Serializer.Key.
        /// </summary>
        const long uniqueKey = 639276723740082202;
    }
}
