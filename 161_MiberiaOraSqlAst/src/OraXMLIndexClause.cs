/*
 * Defines the immutable node for an XML index clause: a required XMLIndex keyword plus an optional
 * Xdb keyword, Dot operator, local index clause, parallel clause and parameter clause. Internal
 * constructors check that XMLIndex is present before chaining to protected constructors that only
 * assign fields. The other constructors create error or text-backed nodes with no members. GetSlot
 * and SlotCount expose the six members in a fixed order that matches Copy, Replace and the
 * serializer.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast
{
    public partial class OraXMLIndexClause : OraCompound
    {
        public readonly Option<OraKeyword> Xdb;
        public readonly Option<SqlOperator> Dot;
        /// <summary>
        /// This is the only member that must be non-null; every other member is an Option and may
        /// be empty.
        /// </summary>
        public readonly OraKeyword XMLIndex;
        public readonly Option<OraLocalXMLIndexClause> LocalXMLIndexClause;
        public readonly Option<OraParallelClause> ParallelClause;
        public readonly Option<OraXMLIndexParameterClause> XMLIndexParameterClause;
        public const string NodeName = "XMLIndexClause";
        /// <summary>
        /// Created on the first access to Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723779110572L;
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation( OraKeyword xMLIndex)
        {
            // Yields the name of the first null required member, or null when all required members
            // are present.
            var paramName = 
                xMLIndex == null ? nameof(XMLIndex) :
                null;
            if (paramName != null)
            {
                // Throws instead of returning false, so callers never receive a false result.
                throw new ArgumentNullException(paramName, "OraXMLIndexClause must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// MemberValidation either returns true or throws, so xdb is always passed through
        /// unchanged. The conditional only makes the check run before chaining.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraXMLIndexClause(Option<OraKeyword> xdb, Option<SqlOperator> dot, OraKeyword xMLIndex, Option<OraLocalXMLIndexClause> localXMLIndexClause, Option<OraParallelClause> parallelClause, Option<OraXMLIndexParameterClause> xMLIndexParameterClause) : this(MemberValidation(xMLIndex) ? xdb : default, dot, xMLIndex, localXMLIndexClause, parallelClause, xMLIndexParameterClause, 0) { }

        [ExcludeFromCodeCoverage]
        internal OraXMLIndexClause(Option<OraKeyword> xdb, Option<SqlOperator> dot, OraKeyword xMLIndex, Option<OraLocalXMLIndexClause> localXMLIndexClause, Option<OraParallelClause> parallelClause, Option<OraXMLIndexParameterClause> xMLIndexParameterClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(xMLIndex) ? xdb : default, dot, xMLIndex, localXMLIndexClause, parallelClause, xMLIndexParameterClause) { }

        /// <summary>
        /// The unused __filler parameter only distinguishes this unvalidated overload from the
        /// internal one with the same member types.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraXMLIndexClause(Option<OraKeyword> xdb, Option<SqlOperator> dot, OraKeyword xMLIndex, Option<OraLocalXMLIndexClause> localXMLIndexClause, Option<OraParallelClause> parallelClause, Option<OraXMLIndexParameterClause> xMLIndexParameterClause, int __filler) : base(0)
        {
            this.Xdb = xdb;
            this.Dot = dot;
            this.XMLIndex = xMLIndex;
            this.LocalXMLIndexClause = localXMLIndexClause;
            this.ParallelClause = parallelClause;
            this.XMLIndexParameterClause = xMLIndexParameterClause;
        }
        [ExcludeFromCodeCoverage]
        protected OraXMLIndexClause(ref LocationInfo locationInfo, Option<OraKeyword> xdb, Option<SqlOperator> dot, OraKeyword xMLIndex, Option<OraLocalXMLIndexClause> localXMLIndexClause, Option<OraParallelClause> parallelClause, Option<OraXMLIndexParameterClause> xMLIndexParameterClause) : base(ref locationInfo, false)
        {
            this.Xdb = xdb;
            this.Dot = dot;
            this.XMLIndex = xMLIndex;
            this.LocalXMLIndexClause = localXMLIndexClause;
            this.ParallelClause = parallelClause;
            this.XMLIndexParameterClause = xMLIndexParameterClause;
        }
        [ExcludeFromCodeCoverage]
        protected OraXMLIndexClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal OraXMLIndexClause(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Builds an error node: locationInfo is passed with isError set to true, and all members
        /// stay at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraXMLIndexClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected OraXMLIndexClause(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override Int32 AstType { get { return OraConstants.XMLIndexClause; } }
        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            switch (index)
            {
                // Slot indices follow declaration order. Option members fill the slot themselves,
                // while the required keyword is filled as an Atom.
                case 0: return this.Xdb.Fill(ref slot);
                case 1: return this.Dot.Fill(ref slot);
                case 2: return slot.Fill((Atom)this.XMLIndex);
                case 3: return this.LocalXMLIndexClause.Fill(ref slot);
                case 4: return this.ParallelClause.Fill(ref slot);
                case 5: return this.XMLIndexParameterClause.Fill(ref slot);
                // Any index outside 0 to 5 throws, which matches SlotCount.
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount { get { return 6; } }
        [ExcludeFromCodeCoverage]
        public static Factory<OraXMLIndexClause, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
    }
}
