/*
 * Represents a start option that carries a single temp-or-temporary keyword node. Constructors,
 * Copy, Replace, GetSlot and the Serializer all handle that one keyword. The Builder differs from
 * the node: it stores only the keyword's kind as an enum value. It then rebuilds a keyword node
 * from that value when it builds.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
    [Category("DDL Content", true, false)]
    [GrammarElement("TEMPORARY", true, false)]
    public partial class SqlTemporaryStartOption : SqlStartOption
    {
        /// <summary>
        /// Keyword node that is the option's only child, exposed at slot 0.
        /// </summary>
        public readonly SqlTempOrTemporaryKeyword TempTemporary;

        public const string NodeName = "TemporaryStartOption";

        private static NodeFactory factory;

        private const long uniqueKey = 639276723486422212L;

        /// <summary>
        /// Validation runs in the this(...) argument list, so a null keyword throws before the base
        /// constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlTemporaryStartOption(SqlTempOrTemporaryKeyword tempTemporary)
            : this(MemberValidation(tempTemporary) ? tempTemporary : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlTempOrTemporaryKeyword tempTemporary)
        {
            string memberName = tempTemporary is null ? "TempTemporary" : null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "SqlTemporaryStartOption must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Skips validation; Serializer.CreateObject builds nodes through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlTemporaryStartOption(SqlTempOrTemporaryKeyword tempTemporary, int __filler)
            : base(0)
        {
            TempTemporary = tempTemporary;
        }

        [ExcludeFromCodeCoverage]
        internal SqlTemporaryStartOption(SqlTempOrTemporaryKeyword tempTemporary, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(tempTemporary) ? tempTemporary : null)
        {
        }

        /// <summary>
        /// Passes isError as false to the base class, while the location-only constructor below
        /// passes true to make an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlTemporaryStartOption(ref LocationInfo locationInfo, SqlTempOrTemporaryKeyword tempTemporary)
            : base(ref locationInfo, false)
        {
            TempTemporary = tempTemporary;
        }

        [ExcludeFromCodeCoverage]
        protected SqlTemporaryStartOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlTemporaryStartOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlTemporaryStartOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlTemporaryStartOption(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.TemporaryStartOption; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                // The keyword is a leaf, so it fills the slot as an Atom rather than a compound.
                return slot.Fill((Atom)TempTemporary);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SqlTemporaryStartOption, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public SqlTemporaryStartOption Copy(TempOrTemporaryKeyword? tempTemporary = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // With no value, the existing keyword node is reused; with a value, a new keyword node
            // is created with default comments, so comments on the old keyword are not carried
            // over.
            SqlTemporaryStartOption copy = SqlEmit.Instance.CreateTemporaryStartOption(!tempTemporary.HasValue ? TempTemporary : SqlEmit.Instance.TempOrTemporaryKeyword(tempTemporary.Value, default(Comments)));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The single child goes through ctx.Apply and a new option node is always built.
            return SqlEmit.Instance.CreateTemporaryStartOption(ctx.Apply<SqlTempOrTemporaryKeyword>(TempTemporary));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlTemporaryStartOption, Builder>
        {
            protected override SqlTemporaryStartOption CreateErrorNode(ref LocationInfo location)
            {
                return new SqlTemporaryStartOption(ref location);
            }

            protected override SqlTemporaryStartOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlTemporaryStartOption(text);
            }

            public override Builder CreateBuilder(SqlTemporaryStartOption node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlTemporaryStartOption>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlTemporaryStartOption node, SerializerContext ctx)
            {
                // A single child is written; CreateObject reads it back in the same position.
                ctx.Write<SqlTempOrTemporaryKeyword>(node.TempTemporary);
            }

            protected override SqlTemporaryStartOption CreateObject(SerializerContext ctx)
            {
                return new SqlTemporaryStartOption((SqlTempOrTemporaryKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlTemporaryStartOption>
        {
            /// <summary>
            /// Holds only the keyword kind; without an origin it starts at the enum's default
            /// value.
            /// </summary>
            private TempOrTemporaryKeyword tempTemporary;

            public Builder(SqlTemporaryStartOption origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    // Converts the origin keyword's Kind back to the enum so the builder can edit
                    // it.
                    tempTemporary = (TempOrTemporaryKeyword)origin.TempTemporary.Kind;
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.TemporaryStartOption; }
            }

            public TempOrTemporaryKeyword TempTemporary
            {
                get { return tempTemporary; }
                set
                {
                    tempTemporary = value;
                    SetModified();
                }
            }

            protected override SqlTemporaryStartOption BuildImpl()
            {
                if (Origin is not null)
                {
                    // The kind is always passed as a value, so building from an origin always
                    // creates a new keyword node with default comments, even when the kind is
                    // unchanged.
                    return Origin.Copy(tempTemporary, CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the builder's own Comments are attached, and an
                    // ArgumentNullException from the emitter becomes a missing-member exception.
                    return SqlEmit.Instance.TemporaryStartOption(tempTemporary, Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
