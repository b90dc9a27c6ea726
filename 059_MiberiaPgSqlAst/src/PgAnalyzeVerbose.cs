/*
 * An analyze option node with one keyword child, Verbose, which it exposes to generic tree code as
 * slot 0. The internal constructors reject a null Verbose, the error constructors build
 * placeholder nodes from a location or raw text, and the filler constructor skips the check for
 * deserialization. Copy, Replace and the Serializer rebuild the node from its Verbose child, while
 * the Builder copies an origin or asks PgEmit for a new node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Pg.Sql.Ast
{
    public class PgAnalyzeVerbose : PgCompound, IPgAnalyzeOption
    {
        public readonly PgKeyword Verbose;

        public const string NodeName = "AnalyzeVerbose";
        
        static NodeFactory factory = null;

        [ExcludeFromCodeCoverage]
        internal PgAnalyzeVerbose(PgKeyword verbose) : this((MemberValidation(verbose) ? verbose : null),0) { }

        /// <summary>
        /// Throws ArgumentNullException naming Verbose when it is null, otherwise returns true, so
        /// it can run inside a constructor-chain conditional; the null branch there is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgKeyword verbose)
        {
            string error = null;
            if(verbose == null) error = "Verbose" ;
            if(error != null) 
                throw new ArgumentNullException(error, "PgAnalyzeVerbose must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected PgAnalyzeVerbose(PgKeyword verbose,int __filler) : base(0)
        {
            this.Verbose = verbose;
        }

        [ExcludeFromCodeCoverage]
        internal PgAnalyzeVerbose(PgKeyword verbose, ref LocationInfo locationInfo) :
            this(ref locationInfo, (MemberValidation(verbose) ? verbose : null)) { }

        [ExcludeFromCodeCoverage]
        protected PgAnalyzeVerbose(ref LocationInfo locationInfo, PgKeyword verbose) : base(ref locationInfo, false)
        {
            this.Verbose = verbose;
        }

        [ExcludeFromCodeCoverage]
        protected PgAnalyzeVerbose(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal PgAnalyzeVerbose(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
            base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal PgAnalyzeVerbose(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected PgAnalyzeVerbose(PlainAtom node) : base(node) { }


        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PgConstants.AnalyzeVerbose; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill((Zenletia.Common.AST.Atom)this.Verbose);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgAnalyzeVerbose, PgAnalyzeVerbose.Builder>
        {
            protected override PgAnalyzeVerbose CreateErrorNode(ref LocationInfo location) { return new PgAnalyzeVerbose(ref location); }
            protected override PgAnalyzeVerbose CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) { return new PgAnalyzeVerbose(text); }
            public override PgAnalyzeVerbose.Builder CreateBuilder(PgAnalyzeVerbose node) { return new PgAnalyzeVerbose.Builder(node); }
        }
        /// <summary>
        /// Created on first read and cached in the static factory field; the NodeFactory makes
        /// error nodes from a location or text and wraps existing nodes in Builders.
        /// </summary>
        public new static Factory<PgAnalyzeVerbose, PgAnalyzeVerbose.Builder> Factory
        {
            [ExcludeFromCodeCoverage] get { return factory ?? (factory = new PgAnalyzeVerbose.NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public PgAnalyzeVerbose Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PgAnalyzeVerbose result = PgEmit.Instance.CreateAnalyzeVerbose(this.Verbose);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateAnalyzeVerbose(
                (ctx.Apply<PgKeyword>(Verbose))
            );
        }

        private const long uniqueKey = 639276723731545989L; 
        [ExportAttribute(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<PgAnalyzeVerbose>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes a single child; CreateObject below reads it back with one ctx.Read, so both
            /// sides must stay in step.
            /// </summary>
            protected override void WriteChildren (PgAnalyzeVerbose node, SerializerContext ctx)
            {
                ctx.Write<PgKeyword>(node.Verbose);
            }


            protected override PgAnalyzeVerbose CreateObject (SerializerContext ctx)
            {
                return new PgAnalyzeVerbose((PgKeyword)( ctx.Read ()),0); 
            }

        }        
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<PgAnalyzeVerbose>
        {
            public Builder(PgAnalyzeVerbose origin = null) : base (origin) {}
            public override int TypeId
            {
                get { return PgConstants.AnalyzeVerbose; }
            }
            /// <summary>
            /// With an origin, returns its copy under CopyTrackerToken; otherwise asks PgEmit for a
            /// node from the collected Comments and turns an ArgumentNullException into the
            /// exception from GetMissingMemberException.
            /// </summary>
            protected override PgAnalyzeVerbose BuildImpl () 
            {
                if (this.Origin != null) return Origin.Copy(this.CopyTrackerToken);
                try
                {
                    return PgEmit.Instance.AnalyzeVerbose(this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
