/*
 * Models a parenthesised, comma-separated list of opaque-format entries as a syntax-tree node, and
 * it can itself be used as an access-parameters option. Nodes are made through the constructors,
 * which reject null children, or through the nested Builder, which either copies an origin node or
 * asks OraEmit to make a new one. GetSlot, Replace and the Serializer all handle the children in
 * the same order: opening parenthesis, the format list, then the closing parenthesis. NodeFactory
 * supplies the error nodes and builders for the shared Factory.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Grammar:
    /// '(' &lt;opaque_format&gt; ... ')'
    /// 
    /// where '...' means list separated by commas.
    /// 
    /// It represents a partial list of https://docs.oracle.com/en/database/oracle/oracle-database/21/sutil/oracle-sql-loader.html#GUID-8D37E1F0-9AD3-474F-9EC2-A71B36FEC8B5.
    /// </summary>
    public class OraOpaqueFormatSpec : OraCompound, IOraAccessParametersOption
    {
        /// <summary>
        /// The three children in source order. They are readonly, so the node never changes after
        /// construction; a changed node comes from Copy, Replace or a Builder.
        /// </summary>
        public readonly SqlPunctuator Lpar;
        public readonly Sequence<IOraOpaqueFormat> OpaqueFormat;
        public readonly SqlPunctuator Rpar;

        public const string NodeName = "OpaqueFormatSpec";

        /// <summary>
        /// Made on first access to Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned by Serializer.Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723778577265L;

        /// <summary>
        /// Validation runs inside the constructor initializer, so it happens before the chained
        /// constructor assigns any field. MemberValidation either throws or returns true, so lpar
        /// always passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraOpaqueFormatSpec(SqlPunctuator lpar , Sequence<IOraOpaqueFormat>  opaqueFormat , SqlPunctuator rpar)
            : this(MemberValidation(lpar, opaqueFormat, rpar) ? lpar : default, opaqueFormat , rpar, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lpar, Sequence<IOraOpaqueFormat> opaqueFormat, SqlPunctuator rpar)
        {
            // The first null in the order Lpar, OpaqueFormat, Rpar is the one reported. For
            // example, with lpar and rpar both null, the exception names "Lpar".
            string missingMember = lpar is null ? "Lpar"
                : opaqueFormat is null ? "OpaqueFormat"
                : rpar is null ? "Rpar"
                : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "OraOpaqueFormatSpec must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int only keeps this signature apart from the internal three-argument one. It
        /// assigns the children without validation, and it is the constructor that
        /// Serializer.CreateObject calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraOpaqueFormatSpec(SqlPunctuator lpar, Sequence<IOraOpaqueFormat> opaqueFormat, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            Lpar = lpar;
            OpaqueFormat = opaqueFormat;
            Rpar = rpar;
        }

        /// <summary>
        /// Same null check as the three-argument constructor, but the source location is passed to
        /// the base and the node is not marked as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraOpaqueFormatSpec(SqlPunctuator lpar, Sequence<IOraOpaqueFormat> opaqueFormat, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lpar, opaqueFormat, rpar) ? lpar : null, opaqueFormat, rpar)
        { }

        [ExcludeFromCodeCoverage]
        protected OraOpaqueFormatSpec(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<IOraOpaqueFormat> opaqueFormat, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            Lpar = lpar;
            OpaqueFormat = opaqueFormat;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected OraOpaqueFormatSpec(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal OraOpaqueFormatSpec(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Builds an error node at a location: the base gets isError true, and no child field is
        /// set, so all three stay null. NodeFactory.CreateErrorNode uses this constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraOpaqueFormatSpec(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected OraOpaqueFormatSpec(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.OpaqueFormatSpec;

        /// <summary>
        /// Maps slot 0 to Lpar, slot 1 to the format list and slot 2 to Rpar, matching SlotCount of
        /// 3. The list fills the slot through its own Fill. Any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Lpar);
                case 1:
                    return OpaqueFormat.Fill(ref slot);
                case 2:
                    return slot.Fill(Rpar);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<OraOpaqueFormatSpec, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Keeps this node's parentheses and swaps only the list. Passing null keeps the current
        /// OpaqueFormat, so Copy() with no arguments gives an equal copy that TrackCopy links to
        /// this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraOpaqueFormatSpec Copy(Sequence<IOraOpaqueFormat> opaqueFormat = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraOpaqueFormatSpec copy = OraEmit.Instance.CreateOpaqueFormatSpec(Lpar, opaqueFormat ?? OpaqueFormat, Rpar);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Sends each child through the replacer context in slot order, then rebuilds the node from
        /// the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateOpaqueFormatSpec(
                ctx.Apply<SqlPunctuator>(Lpar),
                ctx.Apply<IOraOpaqueFormat>(OpaqueFormat),
                ctx.Apply<SqlPunctuator>(Rpar));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraOpaqueFormatSpec, Builder>
        {
            protected override OraOpaqueFormatSpec CreateErrorNode(ref LocationInfo location)
            {
                return new OraOpaqueFormatSpec(ref location);
            }

            protected override OraOpaqueFormatSpec CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraOpaqueFormatSpec(text);
            }

            public override Builder CreateBuilder(OraOpaqueFormatSpec node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute publishes this as an ISerializerDelegate, so a composition
        /// container can find it without a direct reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraOpaqueFormatSpec>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Write order must match the read order in CreateObject: Lpar, the sequence, then
            /// Rpar.
            /// </summary>
            protected override void WriteChildren(OraOpaqueFormatSpec node, SerializerContext ctx)
            {
                ctx.Write<SqlPunctuator>(node.Lpar);
                node.OpaqueFormat.Serialize(ctx);
                ctx.Write<SqlPunctuator>(node.Rpar);
            }

            protected override OraOpaqueFormatSpec CreateObject(SerializerContext ctx)
            {
                return new OraOpaqueFormatSpec(
                    (SqlPunctuator)ctx.Read(),
                    Sequence<IOraOpaqueFormat>.Read(ctx),
                    (SqlPunctuator)ctx.Read(),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraOpaqueFormatSpec>
        {
            /// <summary>
            /// The list is held either as a finished sequence or as a pending SequenceBuilder. When
            /// the builder exists, it takes precedence at build time.
            /// </summary>
            private Sequence<IOraOpaqueFormat> opaqueFormat;
            private SequenceBuilder<IOraOpaqueFormat> opaqueFormatBuilder;

            public Builder(OraOpaqueFormatSpec origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    opaqueFormat = origin.OpaqueFormat;
                }
            }

            public override int TypeId => OraConstants.OpaqueFormatSpec;

            /// <summary>
            /// Created on first use from the current sequence, so edits made through it start from
            /// the origin's list.
            /// </summary>
            public SequenceBuilder<IOraOpaqueFormat> OpaqueFormatBuilder =>
                opaqueFormatBuilder ?? (opaqueFormatBuilder = CreateSequenceBuilder<IOraOpaqueFormat>(opaqueFormat));

            public Sequence<IOraOpaqueFormat> OpaqueFormat
            {
                get => opaqueFormat;
                // Assigning a list drops any pending SequenceBuilder, so a later BuildImpl uses
                // this value rather than earlier builder edits.
                set
                {
                    opaqueFormat = value;
                    SetModified();
                    opaqueFormatBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, Copy keeps the origin's parentheses and uses the built or assigned
            /// list. Without one, OraEmit makes the node together with the builder's Comments, and
            /// a null-member ArgumentNullException is rethrown as the builder's missing-member
            /// exception.
            /// </summary>
            protected override OraOpaqueFormatSpec BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(opaqueFormatBuilder?.Build() ?? opaqueFormat, CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.OpaqueFormatSpec(opaqueFormatBuilder?.Build() ?? opaqueFormat, Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
