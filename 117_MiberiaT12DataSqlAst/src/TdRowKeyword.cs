/*
 * Defines a keyword node derived from TdColumnOrRowKeyword, whose single SqlKeyword child is
 * passed to and stored by the base class and exposed again here as Row. Internal constructors
 * validate the keyword before chaining, and the protected ones hand it to the base without checks.
 * The node exposes the keyword as slot 0. Its Copy is also returned by both base-level copy hooks,
 * and Replace rebuilds it through TdEmit. The exported Serializer writes and reads the one
 * keyword. The nested Builder has no settable members: it either copies its origin or creates a
 * node from the builder's Comments alone.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdRowKeyword : TdColumnOrRowKeyword
    {
        /// <summary>
        /// Alias of the base class's Keyword; this class has no separate field for it.
        /// </summary>
        public Miberia.AnsiSql.AST.SqlKeyword Row {
            get { return Keyword; }
        }
        public const string NodeName = "RowKeyword";
        /// <summary>
        /// Filled on first access by the Factory getter and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key to identify this node type's serializer.
        /// </summary>
        private const long uniqueKey = 639276723624257773L;
        /// <summary>
        /// A null keyword throws inside the constructor-chain argument, before the base constructor
        /// runs; the 0 only picks the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage ] internal TdRowKeyword (Miberia.AnsiSql.AST.SqlKeyword keyword) : this(MemberValidation(keyword) ? keyword : null , 0) {}
        [ExcludeFromCodeCoverage ] private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword keyword)
        {
            // Only one member can be missing, so the exception always names Keyword.
            String missingMember = 	keyword == null ? "Keyword" : null	;
            if (null != missingMember)
            {
                throw new ArgumentNullException(missingMember, "TdRowKeyword must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Passes the keyword to the base without validation; the Serializer's CreateObject relies
        /// on this overload.
        /// </summary>
        [ExcludeFromCodeCoverage ] protected TdRowKeyword (Miberia.AnsiSql.AST.SqlKeyword keyword, int __filler) : base(keyword, 0)
        {


        }
        [ExcludeFromCodeCoverage ] internal TdRowKeyword (Miberia.AnsiSql.AST.SqlKeyword keyword, ref LocationInfo locationInfo) : this(ref locationInfo, 	MemberValidation(keyword) ? keyword : null	) {}
        [ExcludeFromCodeCoverage ] protected TdRowKeyword (ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword keyword) : base(ref locationInfo, keyword)
        {


        }
        /// <summary>
        /// Error node: no keyword is passed to the base.
        /// </summary>
        [ExcludeFromCodeCoverage ] protected TdRowKeyword (ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {

        }
        [ExcludeFromCodeCoverage ] protected internal TdRowKeyword(Sequence<PlainAtom> text) : base(text)
        {
        }
        [ExcludeFromCodeCoverage ] protected internal TdRowKeyword(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage ] protected TdRowKeyword(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage ] protected override int AstType
        {
            get { return TdConstants.RowKeyword; }
        }
        [ExcludeFromCodeCoverage ] protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the keyword, matching SlotCount of 1; other indexes throw.
            if (index == 0) return slot.Fill(Keyword);
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage ] protected override int SlotCount
        {
            get { return 1; }
        }
        [ExcludeFromCodeCoverage ] 
        public static new Factory<TdRowKeyword, Builder> Factory 
        {
            get { return factory != null ? factory : (factory = new NodeFactory()); }
        }
        /// <summary>
        /// Both base-level copy hooks go through Copy, so copying through either base type yields a
        /// TdRowKeyword.
        /// </summary>
        [ExcludeFromCodeCoverage ] protected override TdColumnOrRowKeyword CopyColumnOrRowKeyword(ICopyTrackerTokenSource trackerTokenSource) {
            return Copy(trackerTokenSource);
        }

        [ExcludeFromCodeCoverage ] protected override TdColumnRowSystemKeyword CopyColumnRowSystemKeyword(ICopyTrackerTokenSource trackerTokenSource) {
            return Copy(trackerTokenSource);
        }

        /// <summary>
        /// Takes no member arguments because there is nothing to change: the copy reuses the same
        /// Keyword and is then registered through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage ] public TdRowKeyword Copy(	ICopyTrackerTokenSource trackerTokenSource = null) {
            var result = TdEmit.Instance.CreateRowKeyword(Keyword);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage ] protected override Compound Replace (ReplacerContext ctx) {
            // Rebuilds the node from the replacer's result for the keyword.
            return TdEmit.Instance.CreateRowKeyword( 
              ctx.Apply(Keyword));
        }
        [ExcludeFromCodeCoverage ] private class NodeFactory : Factory<TdRowKeyword, Builder>
        {
            protected override TdRowKeyword CreateErrorNode(ref LocationInfo location) 
            {
                return new TdRowKeyword(ref location);
            }
            protected override TdRowKeyword CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdRowKeyword(text);
            }

            public override Builder CreateBuilder(TdRowKeyword node)
            {
                return new Builder(node);
            }

        }
        [ExcludeFromCodeCoverage ] [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdRowKeyword> {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(TdRowKeyword node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
            }
            protected override TdRowKeyword CreateObject(SerializerContext ctx)
            {
                // Casts the read value back to SqlKeyword and uses the unvalidated constructor.
                return new TdRowKeyword((Miberia.AnsiSql.AST.SqlKeyword) ctx.Read(), 0);
            }

        }
        [ExcludeFromCodeCoverage ]
        public new class Builder : CompoundBuilder<TdRowKeyword>
        {
            /// <summary>
            /// Copies no state from the origin, since the builder has no members of its own to
            /// preset.
            /// </summary>
            public Builder(TdRowKeyword origin = null) : base(origin) 
            { 
            }


            public override int TypeId { get { return TdConstants.RowKeyword; } }
            protected override TdRowKeyword BuildImpl() 
            {
                if (Origin != null) {
                    // With an origin, building is a plain copy carrying the builder's copy-tracker
                    // token.
                    return Origin.Copy(CopyTrackerToken); }
                try 
                {
                    // Without an origin only Comments is passed, so no keyword value comes from
                    // the builder.
                    return TdEmit.Instance.RowKeyword(Comments);
                }                
                catch(ArgumentNullException e)
                {
                    // Rethrows any ArgumentNullException from creation as the exception
                    // GetMissingMemberException builds.
                    throw GetMissingMemberException(e);
                }
            }

        }
    }
}
