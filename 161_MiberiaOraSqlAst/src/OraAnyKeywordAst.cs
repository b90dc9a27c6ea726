/*
 * Wraps a single SQL keyword token, the ANY keyword according to its token documentation, as a
 * standalone node. The internal constructors reject a null keyword before chaining to protected
 * constructors that store it. Error-node constructors store nothing. The keyword fills the only
 * slot and is the only value the Serializer writes and reads. The Builder has no settable members:
 * it either copies its origin or asks OraEmit to produce a fresh node carrying the builder's
 * comments.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    ///<summary>
    ///Ast: OraAnyKeywordAst
    ///Syntax: AnyKeywordAst : SqlKeyword
    ///Base Class: @OraCompound {@OraAnyKeywordAst}
    ///Inherits: @OraAnyKeywordAst
    ///Type ID: OraAnyKeywordAst
    ///Node Name: AnyKeywordAst
    /// </summary>
    public class OraAnyKeywordAst : OraCompound
    {

        ///<summary>
        ///Symbol Type: <see cref="Keyword"/>
        ///Token ID: Tok_any
        /// </summary>
        public readonly SqlKeyword Any;

        // This constructor is used during tree copy and node building.
        [ExcludeFromCodeCoverage]
        internal OraAnyKeywordAst(SqlKeyword any) : this(MemberValidation(any) ? any : null, default(int)) { }
        /// <summary>
        /// Returns true, or throws ArgumentNullException naming "Any". This lets it serve as the
        /// condition of the constructor ternary, whose null branch is never reached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword any)
        {
            {
                string paramName;
                if (null != (paramName = (null == any ? "Any" : null)))
                    throw new ArgumentNullException(paramName, "OraAnyKeywordAst must not contain null members.");
            }
            return true;

        }
        /// <summary>
        /// The int filler only separates this unvalidated overload from the validating one-argument
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAnyKeywordAst(SqlKeyword any, int __filler) : base(0)
        {
            Any = any;

        }

        /// <summary>
        /// Validates first, then records location through the non-error protected constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAnyKeywordAst(SqlKeyword any, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(any) ? any : null) { }
        [ExcludeFromCodeCoverage]
        protected OraAnyKeywordAst(ref LocationInfo locationInfo, SqlKeyword any) : base(ref locationInfo, isError: false)
        {
            Any = any;
        }


        [ExcludeFromCodeCoverage]
        protected OraAnyKeywordAst(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }


        [ExcludeFromCodeCoverage]
        protected internal OraAnyKeywordAst(Sequence<PlainAtom> text) : base(text)
        {
        }


        /// <summary>
        /// Error node with location only; Any stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAnyKeywordAst(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraAnyKeywordAst(PlainAtom node) : base(node)
        {
        }

        public const string NodeName = "AnyKeywordAst";


        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.AnyKeywordAst;
        /// <summary>
        /// The keyword is the single slot at index 0, matching SlotCount 1; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(Any);

            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraAnyKeywordAst, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Serves as the serializer Key that identifies this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723780781513L;






        [ExcludeFromCodeCoverage]
        public OraAnyKeywordAst Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Takes no member overrides because the only member is the fixed keyword; the same Any
            // instance is handed to the emitter.
            var clone = OraEmit.Instance.CreateAnyKeywordAst(Any);
            TrackCopy(clone, trackerTokenSource);
            return clone;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The keyword goes through the replacer context like any child.
            return OraEmit.Instance.CreateAnyKeywordAst(ctx.Apply(Any));
        }


        // Serializer

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<OraAnyKeywordAst>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(OraAnyKeywordAst node, SerializerContext ctx)
            {
                // Writes only the keyword; CreateObject reads exactly one value back.
                ctx.Write(node.Any);
            }

            protected override OraAnyKeywordAst CreateObject(SerializerContext ctx)
            {
                // ctx.Read returns an object. The cast throws InvalidCastException if the value at
                // this position is not a SqlKeyword, and the filler constructor skips the null
                // check.
                return new OraAnyKeywordAst(
                   (SqlKeyword)(object)ctx.Read(), default(int));
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraAnyKeywordAst>
        {
            /// <summary>
            /// There are no member fields to seed from origin; all state lives in the base builder.
            /// </summary>
            public Builder(OraAnyKeywordAst origin = null): base(origin)
            {
            }

            public override int TypeId => OraConstants.AnyKeywordAst;


            protected override OraAnyKeywordAst BuildImpl()
            {
                if (null != Origin)
                {
                    var origin = Origin;
                    // An origin is copied unchanged except for copy tracking.
                    return origin.Copy(CopyTrackerToken);
                }

                try
                {
                    // The emitter is given only the builder's Comments, so it supplies the keyword
                    // itself.
                    return OraEmit.Instance.AnyKeywordAst(Comments);
                }
                catch (ArgumentNullException ane)
                {
                    // Reports a null-member failure from the emitter as a missing-member error.
                    throw GetMissingMemberException(ane);
                }
            }
        }
        /// <summary>
        /// Error nodes are built from a location or raw text, and CreateBuilder makes the node the
        /// builder's origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraAnyKeywordAst, Builder>
        {
            protected override OraAnyKeywordAst CreateErrorNode(ref LocationInfo location)
            {
                return new OraAnyKeywordAst(ref location);
            }
            protected override OraAnyKeywordAst CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraAnyKeywordAst(text);
            }
            public override Builder CreateBuilder(OraAnyKeywordAst node)
            {
                return new Builder(node);
            }
        }
    }
}
