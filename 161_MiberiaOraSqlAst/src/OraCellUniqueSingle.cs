/*
 * Represents a unique mode made of two keywords as an immutable syntax node, and implements
 * IOraCellUniqueMode so it can fill the Mode child of OraCellUniqueOption. It follows the same
 * pattern: a lazily created factory for error nodes and builders, a Serializer that writes Single
 * then Reference and reads them back in that order, and Copy and Replace methods that rebuild the
 * node through OraEmit. Because both children are fixed keywords, its Builder exposes no settable
 * members. The Builder either copies its origin or creates a node from Comments alone.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using static Miberia.Ora.Sql.Ast.OraConstants;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Make a class for the following grammar:
    /// <code>
    ///    cell_unique_single_option: _
    ///      Kw_single_ _
    ///      Kw_reference_
    /// </code>
    /// </summary>
    public class OraCellUniqueSingle : OraCompound ,IOraCellUniqueMode
    {
        public readonly OraKeyword Single;
        public readonly OraKeyword Reference;

        public const string NodeName = "CellUniqueSingle";

        private static NodeFactory? factory = null;

        /// <summary>
        /// Serves as this node type's serializer Key; it must differ from the key of
        /// OraCellUniqueOption, which it does.
        /// </summary>
        private const long uniqueKey = 639276723780659595L;

        /// <summary>
        ///  This gets a method that instances of Ast builders for CellUniqueSingle
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraCellUniqueSingle, OraCellUniqueSingle.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraCellUniqueSingle, OraCellUniqueSingle.Builder>
        {
            protected override OraCellUniqueSingle CreateErrorNode(ref LocationInfo location)
            {
                return new OraCellUniqueSingle(ref location);
            }

            protected override OraCellUniqueSingle CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraCellUniqueSingle(text);
            }

            public override OraCellUniqueSingle.Builder CreateBuilder(OraCellUniqueSingle node)
            {
                return new OraCellUniqueSingle.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraCellUniqueSingle>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(OraCellUniqueSingle node, SerializerContext ctx)
            {
                // Single is written before Reference, and CreateObject casts the values it reads
                // in that same order.
                ctx.Write(node.Single);
                ctx.Write(node.Reference);
            }

            protected override OraCellUniqueSingle CreateObject(SerializerContext ctx)
            {
                OraKeyword single = (OraKeyword)ctx.Read()!;
                OraKeyword reference = (OraKeyword)ctx.Read()!;
                // Uses the filler constructor, which assigns both keywords without
                // MemberValidation and without a location.
                return new OraCellUniqueSingle( single, reference,0);
            }
        }

        /// <summary>
        /// Returns a copy of this node
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraCellUniqueSingle Copy(ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            // Copy takes no member arguments, since neither keyword can be replaced; it reuses
            // both existing instances.
            var copy = OraEmit.Instance
                        .CreateCellUniqueSingle(
                            Single,
                            Reference);
            TrackCopy(copy,trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both keywords pass through the replacer context, so a rewrite can substitute either
            // one.
            return OraEmit.Instance
                        .CreateCellUniqueSingle(
                            ctx.Apply(Single),
                            ctx.Apply(Reference));
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword single, OraKeyword reference)
        {
            // Single is checked first, so when both are null the exception names "Single".
            var invalidMember = single == null ? "Single" : reference == null ? "Reference" : null;
            if( invalidMember != null )
            {
                throw new ArgumentNullException(invalidMember,$"{nameof(OraCellUniqueSingle)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always forwards
        /// single unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCellUniqueSingle(OraKeyword single,OraKeyword reference) : 
                this(MemberValidation(single, reference) ? single : null,reference ,0) {}

        /// <summary>
        /// The int argument only separates this overload from the two-argument internal
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCellUniqueSingle(OraKeyword single,OraKeyword reference, int __filler) : 
            base(0)
        {
            Single = single;
            Reference = reference;
        }

        [ExcludeFromCodeCoverage]
        internal OraCellUniqueSingle(OraKeyword single,OraKeyword reference,ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(single, reference) ? single : null,reference) { }

        /// <summary>
        /// Passes isError false to the base, marking a valid node that has a source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCellUniqueSingle(ref LocationInfo locationInfo,OraKeyword single,OraKeyword reference) : 
            base( ref locationInfo, false)
        {
            Single = single;
            Reference = reference;
        }

        [ExcludeFromCodeCoverage]
        protected OraCellUniqueSingle(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraCellUniqueSingle(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Initializes a new node instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraCellUniqueSingle(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraCellUniqueSingle(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return CellUniqueSingle; 
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is Single and index 1 is Reference, which matches SlotCount 2; any other
            // index throws.
            if (index == 0) return slot.Fill(Single);
            if (index == 1) return slot.Fill(Reference);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraCellUniqueSingle>
        {
            /// <summary>
            /// There is no member state to copy from the origin; the base stores it for BuildImpl.
            /// </summary>
            public Builder(OraCellUniqueSingle? origin = null) : base(origin)
            {
            }

            public override int TypeId => CellUniqueSingle;

            #region build methods

            protected override OraCellUniqueSingle BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, the result is a plain copy that keeps both keywords and
                    // records the tracker token.
                    return Origin.Copy( CopyTrackerToken);
                }
                try
                {
                    // Only Comments is passed here, so this call supplies both keywords itself.
                    return OraEmit.Instance.CellUniqueSingle(
                        Comments);
                }
                catch (ArgumentNullException exc)
                {
                    // An ArgumentNullException raised during creation is turned into a
                    // missing-member error, as in the other builder.
                    throw GetMissingMemberException(exc);
                }
            }

            #endregion
        }
    }
}
