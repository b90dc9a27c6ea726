/*
 * Models the two-keyword DB2 clause COMPRESS OFF as an immutable syntax node that offers no
 * replaceable members in either Copy or its Builder. The internal constructors validate both
 * keywords before chaining to protected constructors that assign them, while serialization and the
 * error paths call the protected ones directly. Copy, Replace and the member-less Builder all
 * produce nodes through Db2Emit. Unlike Db2AlterTableAccessControl and
 * Db2ColumnAlterationSetInline, it derives from Db2Compound and has neither an InitToken read nor
 * a Services override.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    ///   <para>Db2CompressOff grammar element.</para>
    /// </summary>
    /// <remarks>Represents an element with the following grammar definition:<code language="none">
    /// COMPRESS OFF</code>
    /// </remarks>
    public class Db2CompressOff : Db2Compound
    {
        /// <summary>
        /// <para>The <see cref ="Db2Keyword"/> ast.</para>
        /// </summary>
        public readonly Db2Keyword COMPRESS;

        /// <summary>
        /// <para>The <see cref ="Miberia.AnsiSql.AST.SqlKeyword"/> ast.</para>
        /// </summary>
        public readonly SqlKeyword Off;

        /// <summary>
        /// <para>The <see cref ="System.String"/> ast.</para>
        /// </summary>
        public const string NodeName = "CompressOff";

        /// <summary>
        /// Validation runs inside the initializer, before either field is set. It throws on a null
        /// or returns true, so cOMPRESS passes through unchanged and the 0 selects the assigning
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2CompressOff(Db2Keyword cOMPRESS, SqlKeyword off)
            : this((MemberValidation(cOMPRESS, off) ? cOMPRESS : null), off, 0)
        {
        }

        /// <summary>
        /// A null COMPRESS is reported first; "Off" is named only when COMPRESS is present and off
        /// is null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Db2Keyword cOMPRESS, SqlKeyword off)
        {
            string name =
                cOMPRESS == null ? "COMPRESS" :
                off == null ? "Off" :
                null;
            if (name != null) throw new ArgumentNullException(name, "Db2CompressOff must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns both keywords without a null check. Serializer.CreateObject builds nodes through
        /// this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2CompressOff(Db2Keyword cOMPRESS, SqlKeyword off, int __filler)
            : base(0)
        {
            this.COMPRESS = cOMPRESS;
            this.Off = off;
        }

        [ExcludeFromCodeCoverage]
        internal Db2CompressOff(Db2Keyword cOMPRESS, SqlKeyword off, ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(cOMPRESS, off) ? cOMPRESS : null,
                off)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2CompressOff(ref LocationInfo locationInfo, Db2Keyword cOMPRESS, SqlKeyword off)
            : base(ref locationInfo, false)
        {
            this.COMPRESS = cOMPRESS;
            this.Off = off;
        }

        /// <summary>
        /// These four constructors leave both keywords null. NodeFactory uses the text and location
        /// forms to make error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2CompressOff(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2CompressOff(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2CompressOff(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2CompressOff(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return Db2Constants.CompressOff; }
        }

        /// <summary>
        /// Index 0 is COMPRESS and index 1 is Off, in step with SlotCount of 2; any other index
        /// throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(COMPRESS);
                case 1:
                    return slot.Fill(Off);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        static NodeFactory factory;

        /// <summary>
        /// Creates the NodeFactory on first read and stores it in the static field for later reads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2CompressOff, Db2CompressOff.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Takes no child arguments, so the result is built from this node's own COMPRESS and Off;
        /// only the tracker token source can vary.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2CompressOff Copy(
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = Db2Emit.Instance.CreateCompressOff(
                this.COMPRESS,
                this.Off);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Passes both keywords through ctx.Apply, so a replacement can substitute them even though
        /// Copy cannot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateCompressOff(
                ctx.Apply(this.COMPRESS),
                ctx.Apply(this.Off));
        }

        /// <summary>
        /// Serializer.Key returns this constant, which is distinct from the uniqueKey of
        /// Db2AlterTableAccessControl and Db2ColumnAlterationSetInline.
        /// </summary>
        const long uniqueKey = 639276723739935685L;

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<Db2CompressOff, Db2CompressOff.Builder>
        {
            protected override Db2CompressOff CreateErrorNode(ref LocationInfo location)
            {
                return new Db2CompressOff(ref location);
            }

            protected override Db2CompressOff CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2CompressOff(text);
            }

            public override Db2CompressOff.Builder CreateBuilder(Db2CompressOff node)
            {
                return new Db2CompressOff.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2CompressOff>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(Db2CompressOff node, SerializerContext ctx)
            {
                ctx.Write(node.COMPRESS);
                ctx.Write(node.Off);
            }

            /// <summary>
            /// Reads and casts the children in the order WriteChildren wrote them, COMPRESS then
            /// Off.
            /// </summary>
            protected override Db2CompressOff CreateObject(SerializerContext ctx)
            {
                return new Db2CompressOff(
                    (Db2Keyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    0
                    );
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2CompressOff>
        {
            /// <summary>
            /// The builder keeps no members of its own; an origin only decides which path BuildImpl
            /// takes.
            /// </summary>
            public Builder(Db2CompressOff origin = null) : base(origin) 
            {
            }
            /// <summary>
            /// Gets the type identifier of <see cref="Db2CompressOff"/> ast.
            /// </summary>
            public override int TypeId { get { return Db2Constants.CompressOff; } }

            /// <summary>
            /// With an origin, returns a Copy of it tracked with CopyTrackerToken. Without one,
            /// Db2Emit.Instance.CompressOff receives only the builder's Comments, and an
            /// ArgumentNullException from it is rethrown as the GetMissingMemberException result.
            /// </summary>
            protected override Db2CompressOff BuildImpl()
            {
                if (Origin != null)
                {
                    var result = Origin.Copy(
                        this.CopyTrackerToken);
                    return result;
                }
                else
                {
                    try
                    {
                        return Db2Emit.Instance.CompressOff(
                        Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
