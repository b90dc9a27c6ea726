/*
 * Represents a DB2 generated-column clause made of four keyword tokens as an immutable syntax-tree
 * node, built the same way as the other clause node in this document. Internal constructors reject
 * null members before any assignment, while the protected constructors assign them unchecked or
 * leave them null for error nodes. Children are exposed through GetSlot at indexes 0 to 3 in field
 * order, and the Serializer writes and reads them in that order. Copies and replacements are new
 * nodes made through Db2Emit.Instance.
 */
namespace Miberia.DB2.Sql.Ast
{
    public class Db2AsRowTransactionStartIdClause : Miberia.AnsiSql.AST.SqlGeneratedClauseValue, IDb2Ast
    {
        /// <summary>
        /// Aas, Transaction, Startt and ID hold the tokens in source order. ID is the only
        /// Db2Keyword; the others are SqlKeyword.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Aas;
        public readonly Miberia.AnsiSql.AST.SqlKeyword Transaction;
        public readonly Miberia.AnsiSql.AST.SqlKeyword Startt;
        public readonly Miberia.DB2.Sql.Ast.Db2Keyword ID;

        public const string NodeName = "AsRowTransactionStartIdClause";

        /// <summary>
        /// MemberValidation either throws or returns true, so aas always passes through the
        /// conditional. Running it in the chained argument list means the check happens before any
        /// field is assigned.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2AsRowTransactionStartIdClause(Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlKeyword transaction, Miberia.AnsiSql.AST.SqlKeyword startt, Miberia.DB2.Sql.Ast.Db2Keyword iD) : this(MemberValidation(aas, transaction, startt, iD) ? aas : null, transaction, startt, iD, 0)
        {
        }

        /// <summary>
        /// Checks Aas, Transaction, Startt and ID in turn and names only the first null one. For
        /// example, with transaction and startt both null, the exception names "Transaction".
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlKeyword transaction, Miberia.AnsiSql.AST.SqlKeyword startt, Miberia.DB2.Sql.Ast.Db2Keyword iD)
        {

            global::System.String argName = aas == null ? "Aas" : transaction == null ? "Transaction" : startt == null ? "Startt" : iD == null ? "ID" : null;
            if (argName != null)
                throw new global::System.ArgumentNullException(argName, "Db2AsRowTransactionStartIdClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unchecked constructor used by CreateObject. The extra int only separates this signature
        /// from the internal four-argument constructor, and zero is passed to the base.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2AsRowTransactionStartIdClause(Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlKeyword transaction, Miberia.AnsiSql.AST.SqlKeyword startt, Miberia.DB2.Sql.Ast.Db2Keyword iD, int __filler) : base(0)
        {
            // Reading InitToken makes sure the static initialization that reads
            // Db2LanguageServices.InitToken has finished before the members are set.
            _ = global::Miberia.DB2.Sql.Ast.Db2AsRowTransactionStartIdClause.InitToken;
            this.Aas = aas;
            this.Transaction = transaction;
            this.Startt = startt;
            this.ID = iD;
        }

        /// <summary>
        /// Validates like the location-free constructor, then forwards to the protected location
        /// constructor.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2AsRowTransactionStartIdClause(Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlKeyword transaction, Miberia.AnsiSql.AST.SqlKeyword startt, Miberia.DB2.Sql.Ast.Db2Keyword iD, ref global::Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(aas, transaction, startt, iD) ? aas : null, transaction, startt, iD)
        {
        }

        /// <summary>
        /// Passes false as the base error flag and assigns the members without checks.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2AsRowTransactionStartIdClause(ref global::Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlKeyword transaction, Miberia.AnsiSql.AST.SqlKeyword startt, Miberia.DB2.Sql.Ast.Db2Keyword iD) : base(ref locationInfo, false)
        {
            _ = global::Miberia.DB2.Sql.Ast.Db2AsRowTransactionStartIdClause.InitToken;
            this.Aas = aas;
            this.Transaction = transaction;
            this.Startt = startt;
            this.ID = iD;
        }

        /// <summary>
        /// Members stay null, and the caller decides the error flag.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2AsRowTransactionStartIdClause(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = global::Miberia.DB2.Sql.Ast.Db2AsRowTransactionStartIdClause.InitToken;
        }

        /// <summary>
        /// Text-based node with null members, used by NodeFactory for error nodes created from
        /// text.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2AsRowTransactionStartIdClause(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
            _ = global::Miberia.DB2.Sql.Ast.Db2AsRowTransactionStartIdClause.InitToken;
        }

        /// <summary>
        /// Marks the node as an error through the base flag true. All four members stay null, so
        /// readers must allow for null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2AsRowTransactionStartIdClause(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = global::Miberia.DB2.Sql.Ast.Db2AsRowTransactionStartIdClause.InitToken;
        }

        /// <summary>
        /// Wraps one plain atom; the members stay null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2AsRowTransactionStartIdClause(global::Zenletia.Common.AST.PlainAtom node) : base(node)
        {
            _ = global::Miberia.DB2.Sql.Ast.Db2AsRowTransactionStartIdClause.InitToken;
        }

        /// <summary>
        /// Must match Builder.TypeId, which returns the same Db2Constants value.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return global::Miberia.DB2.Sql.Ast.Db2Constants.AsRowTransactionStartIdClause;
            }
        }

        /// <summary>
        /// Index 0 is Aas, 1 Transaction, 2 Startt and 3 ID. Any other index throws
        /// ArgumentException.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Aas);
                case 1:
                    return slot.Fill(this.Transaction);
                case 2:
                    return slot.Fill(this.Startt);
                case 3:
                    return slot.Fill(this.ID);
                default:
                    throw new global::System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Kept equal to the four GetSlot cases.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }

        private static NodeFactory factory;

        /// <summary>
        /// Creates the factory on the first read and returns the cached instance afterwards.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static global::Zenletia.Common.AST.Factory<Db2AsRowTransactionStartIdClause, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Builds the copy from the existing member references through Db2Emit.Instance, then
        /// records the original-to-copy link with TrackCopy.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2AsRowTransactionStartIdClause Copy(global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = Db2Emit.Instance.CreateAsRowTransactionStartIdClause(this.Aas, this.Transaction, this.Startt, this.ID);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies ctx to the four members in slot order and returns a new node made from the
        /// results.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateAsRowTransactionStartIdClause(ctx.Apply(this.Aas), ctx.Apply(this.Transaction), ctx.Apply(this.Startt), ctx.Apply(this.ID));
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override global::Zenletia.Common.AST.LanguageServices Services
        {
            get
            {
                return Miberia.DB2.Sql.Ast.Db2LanguageServices.Instance;
            }
        }

        private readonly static global::Zenletia.Common.Nil InitToken = global::Miberia.DB2.Sql.Ast.Db2LanguageServices.InitToken;

        /// <summary>
        /// Error nodes come from the error constructors, so their members are null. CreateBuilder
        /// makes the given node the builder's origin.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : global::Zenletia.Common.AST.Factory<Db2AsRowTransactionStartIdClause, Builder>
        {
            protected override Db2AsRowTransactionStartIdClause CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
            {
                return new Db2AsRowTransactionStartIdClause(ref location);
            }
            protected override Db2AsRowTransactionStartIdClause CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            {
                return new Db2AsRowTransactionStartIdClause(text);
            }
            public override Builder CreateBuilder(Db2AsRowTransactionStartIdClause node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The MEF Export attribute lets a composition container find this class as a serializer
        /// delegate.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.ExportAttribute(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<Db2AsRowTransactionStartIdClause>
        {
            public override global::System.Int64 Key
            {
                get
                {
                    return global::Miberia.DB2.Sql.Ast.Db2AsRowTransactionStartIdClause.uniqueKey;
                }
            }

            /// <summary>
            /// The write order must match the positional reads in CreateObject.
            /// </summary>
            protected override void WriteChildren(Db2AsRowTransactionStartIdClause node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Aas);
                ctx.Write(node.Transaction);
                ctx.Write(node.Startt);
                ctx.Write(node.ID);
            }

            /// <summary>
            /// The Read calls run left to right in argument order, matching WriteChildren. The
            /// unchecked constructor means a null value read back is accepted as is.
            /// </summary>
            protected override Db2AsRowTransactionStartIdClause CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new Db2AsRowTransactionStartIdClause((global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (global::Miberia.DB2.Sql.Ast.Db2Keyword)ctx.Read(), 0);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : global::Zenletia.Common.AST.CompoundBuilder<Db2AsRowTransactionStartIdClause>
        {
            public Builder(Db2AsRowTransactionStartIdClause origin = null) : base(origin)
            {
            }
            public override global::System.Int32 TypeId
            {
                get
                {
                    return global::Miberia.DB2.Sql.Ast.Db2Constants.AsRowTransactionStartIdClause;
                }
            }

            /// <summary>
            /// Copies the origin when one is set. Otherwise it creates the node from Comments and
            /// turns any ArgumentNullException into the exception that GetMissingMemberException
            /// returns.
            /// </summary>
            protected override Db2AsRowTransactionStartIdClause BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(CopyTrackerToken);
                try
                {
                    return Db2Emit.Instance.AsRowTransactionStartIdClause(Comments);
                }
                catch (global::System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        /// <summary>
        /// Serialization key returned by Serializer.Key; it differs from the other clause class's
        /// key.
        /// </summary>
        const long uniqueKey = 639276723740083930;
    }
}
