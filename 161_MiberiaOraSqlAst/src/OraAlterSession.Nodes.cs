/*
 * Defines the AST node for a parallel option of an ALTER SESSION statement. The node holds an
 * enable/disable/force keyword, a Parallel keyword, a DML/DDL/query keyword and two optional
 * parts. Nodes are built through validating internal constructors and rebuilt by Copy, Replace or
 * the nested Builder through OraEmit. The nested Serializer reads and writes them. GetSlot exposes
 * the five members by index in the same order the Serializer writes them, and error nodes keep
 * only a location or raw text and set none of the members.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Abstract base for ALTER SESSION option nodes; it only forwards its constructor forms to
    /// OraCompound.
    /// </summary>
    public abstract class OraAlterSessionOption : OraCompound
    {
        public const string NodeName = "AlterSessionOption";

        [ExcludeFromCodeCoverage]
        protected OraAlterSessionOption(int __filler) : base(0) { }

        [ExcludeFromCodeCoverage]
        protected OraAlterSessionOption(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected OraAlterSessionOption(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Builds an error node at the given location; it always passes true for the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterSessionOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected OraAlterSessionOption(PlainAtom node) : base(node) { }
    }
    public class OraAlterSessionParallel : OraAlterSessionOption
    {
        public readonly OraEnableDisableForceKeyword EnableDisableForceKeyword;
        public readonly SqlKeyword Parallel;
        public readonly OraDmlDdlQueryKeyword DmlDdlQueryKeyword;
        /// <summary>
        /// Parallel2 and Number are optional parts; an empty Option means the part is absent.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<SqlKeyword> Parallel2;
        public readonly Zenletia.Common.AST.Option<SqlLiteral> Number;
        public const string NodeName = "AlterSessionParallel";

        private static OraAlterSessionParallel.NodeFactory factory;

        /// <summary>
        /// Returned by the Serializer as its Key, which ties serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723778179021L;

        /// <summary>
        /// Runs MemberValidation inside the argument list, so a null required member throws before
        /// the base constructor runs. Because validation returns true, the first argument passes
        /// through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterSessionParallel(OraEnableDisableForceKeyword enableDisableForceKeyword, SqlKeyword parallel, OraDmlDdlQueryKeyword dmlDdlQueryKeyword, Zenletia.Common.AST.Option<SqlKeyword> parallel2, Zenletia.Common.AST.Option<SqlLiteral> number) : this((MemberValidation(enableDisableForceKeyword, parallel, dmlDdlQueryKeyword) ? enableDisableForceKeyword : null), parallel, dmlDdlQueryKeyword, parallel2, number, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraEnableDisableForceKeyword enableDisableForceKeyword, SqlKeyword parallel, OraDmlDdlQueryKeyword dmlDdlQueryKeyword)
        {
            // Picks the first null among the three required members in field order, so with both
            // Parallel and DmlDdlQueryKeyword null the exception names Parallel. Parallel2 and
            // Number are Options and are not checked.
            string argName = ((enableDisableForceKeyword == null) ? ("EnableDisableForceKeyword") : ((parallel == null) ? ("Parallel") : ((dmlDdlQueryKeyword == null) ? ("DmlDdlQueryKeyword") : (null))));
            if (argName != null)
            {
                throw new System.ArgumentNullException(argName, ("OraAlterSessionParallel must not contain null members."));
            }
            return true;
        }

        /// <summary>
        /// Assigns members with no validation; the serializer's CreateObject uses this path, so
        /// values read from a stream are stored as they are.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterSessionParallel(OraEnableDisableForceKeyword enableDisableForceKeyword, SqlKeyword parallel, OraDmlDdlQueryKeyword dmlDdlQueryKeyword, Zenletia.Common.AST.Option<SqlKeyword> parallel2, Zenletia.Common.AST.Option<SqlLiteral> number, int __filler) : base(0)
        {
            EnableDisableForceKeyword = enableDisableForceKeyword;
            Parallel = parallel;
            DmlDdlQueryKeyword = dmlDdlQueryKeyword;
            Parallel2 = parallel2;
            Number = number;
        }

        /// <summary>
        /// Same validation as the other internal constructor, but it records the given location on
        /// a non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterSessionParallel(OraEnableDisableForceKeyword enableDisableForceKeyword, SqlKeyword parallel, OraDmlDdlQueryKeyword dmlDdlQueryKeyword, Zenletia.Common.AST.Option<SqlKeyword> parallel2, Zenletia.Common.AST.Option<SqlLiteral> number, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(enableDisableForceKeyword, parallel, dmlDdlQueryKeyword) ? enableDisableForceKeyword : null), parallel, dmlDdlQueryKeyword, parallel2, number) { }

        [ExcludeFromCodeCoverage]
        protected OraAlterSessionParallel(ref LocationInfo locationInfo, OraEnableDisableForceKeyword enableDisableForceKeyword, SqlKeyword parallel, OraDmlDdlQueryKeyword dmlDdlQueryKeyword, Zenletia.Common.AST.Option<SqlKeyword> parallel2, Zenletia.Common.AST.Option<SqlLiteral> number) : base(ref locationInfo, false)
        {
            EnableDisableForceKeyword = enableDisableForceKeyword;
            Parallel = parallel;
            DmlDdlQueryKeyword = dmlDdlQueryKeyword;
            Parallel2 = parallel2;
            Number = number;
        }

        [ExcludeFromCodeCoverage]
        protected OraAlterSessionParallel(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        internal protected OraAlterSessionParallel(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        internal protected OraAlterSessionParallel(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected OraAlterSessionParallel(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.AlterSessionParallel;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order 0 to 4 follows the field order and must agree with SlotCount. Option
            // members fill the slot through their own Fill method, and any other index throws.
            switch (index)
            {
                case 0:
                    return slot.Fill(EnableDisableForceKeyword);
                case 1:
                    return slot.Fill(Parallel);
                case 2:
                    return slot.Fill(DmlDdlQueryKeyword);
                case 3:
                    return Parallel2.Fill(ref slot);
                case 4:
                    return Number.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        /// <summary>
        /// Created on first access and cached in the static field; the factory makes error nodes
        /// and builders for this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<OraAlterSessionParallel, OraAlterSessionParallel.Builder> Factory => factory ?? (factory = (new OraAlterSessionParallel.NodeFactory()));

        [ExcludeFromCodeCoverage]
        public OraAlterSessionParallel Copy(OraEnableDisableForceKeyword enableDisableForceKeyword = null, OraDmlDdlQueryKeyword dmlDdlQueryKeyword = null, bool? parallel2 = null, Option<SqlLiteral>? number = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Null arguments keep this node's values. For parallel2, true stores a Parallel
            // keyword, false stores an empty option and null keeps Parallel2. A given number
            // replaces Number even when it is empty, and Parallel itself is always copied
            // unchanged.
            OraAlterSessionParallel copy = OraEmit.Instance.CreateAlterSessionParallel(enableDisableForceKeyword == null ? EnableDisableForceKeyword : enableDisableForceKeyword, Parallel, dmlDdlQueryKeyword == null ? DmlDdlQueryKeyword : dmlDdlQueryKeyword, parallel2.HasValue ? parallel2.Value ? (Zenletia.Common.AST.Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Parallel : Zenletia.Common.AST.Option.Empty : Parallel2, number.HasValue ? number.Value : Number);

            // Links the copy to this node through the tracker token source, which may be null.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Passes every member, Parallel included, through the replacer context and emits a fresh
        /// node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance.CreateAlterSessionParallel(
            ctx.Apply(EnableDisableForceKeyword),
            ctx.Apply(Parallel),
            ctx.Apply(DmlDdlQueryKeyword),
            ctx.Apply(Parallel2),
            ctx.Apply(Number)
        );

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraAlterSessionParallel, OraAlterSessionParallel.Builder>
        {
            /// <summary>
            /// Error nodes are built from a location or from raw text, through the constructors
            /// that set none of the members.
            /// </summary>
            protected override OraAlterSessionParallel CreateErrorNode(ref LocationInfo location) => new OraAlterSessionParallel(ref location);

            protected override OraAlterSessionParallel CreateErrorNode(Sequence<PlainAtom> text) => new OraAlterSessionParallel(text);

            public override Builder CreateBuilder(OraAlterSessionParallel node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraAlterSessionParallel>
        {
            override public long Key => uniqueKey;

            /// <summary>
            /// Write order here must match the read order in CreateObject: the three required
            /// members first, then the two options.
            /// </summary>
            override protected void WriteChildren(OraAlterSessionParallel node, SerializerContext ctx)
            {
                ctx.Write(node.EnableDisableForceKeyword);
                ctx.Write(node.Parallel);
                ctx.Write(node.DmlDdlQueryKeyword);
                node.Parallel2.Serialize(ctx);
                node.Number.Serialize(ctx);
            }

            /// <summary>
            /// Uses the unvalidated filler constructor, so null members read from the stream are
            /// accepted.
            /// </summary>
            override protected OraAlterSessionParallel CreateObject(SerializerContext ctx) => new OraAlterSessionParallel((OraEnableDisableForceKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraDmlDdlQueryKeyword)ctx.Read(), Zenletia.Common.AST.Option<SqlKeyword>.Read(ctx), Zenletia.Common.AST.Option<SqlLiteral>.Read(ctx), 0);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraAlterSessionParallel>
        {
            private OraEnableDisableForceKeyword enableDisableForceKeyword;
            private OraDmlDdlQueryKeyword dmlDdlQueryKeyword;
            private bool? parallel2 = null;
            private SqlLiteral number = null;

            public Builder(OraAlterSessionParallel origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.enableDisableForceKeyword = origin.EnableDisableForceKeyword;
                    this.dmlDdlQueryKeyword = origin.DmlDdlQueryKeyword;
                    // parallel2 becomes true only when Origin has a Parallel2 keyword. Otherwise
                    // it stays null, which Copy reads as keeping the existing empty option.
                    if (origin.Parallel2.HasValue) { this.parallel2 = origin.Parallel2.HasValue; }
                    if (origin.Number.HasValue) { this.number = origin.Number.Value; }
                }
            }
            public override int TypeId => OraConstants.AlterSessionParallel;

            public OraEnableDisableForceKeyword EnableDisableForceKeyword
            {
                get => enableDisableForceKeyword;
                set
                {
                    // Null is rejected only without an Origin; with one, null means keep Origin's
                    // value, because Copy treats a null argument that way.
                    if (this.Origin == null && value == null)
                    {
                        throw new System.ArgumentNullException(nameof(value), ("EnableDisableForceKeyword value can't be null."));
                    }
                    enableDisableForceKeyword = value;
                    SetModified();
                }
            }
            public OraDmlDdlQueryKeyword DmlDdlQueryKeyword
            {
                get => dmlDdlQueryKeyword;
                set
                {
                    if (this.Origin == null && value == null)
                    {
                        throw new System.ArgumentNullException(nameof(value), ("DmlDdlQueryKeyword value can't be null."));
                    }
                    dmlDdlQueryKeyword = value;
                    SetModified();
                }
            }
            public bool? Parallel2
            {
                get => parallel2;
                set
                {
                    // Unlike the required members, null is allowed here. When building from
                    // Origin, false clears the keyword and null keeps Origin's setting.
                    parallel2 = value;
                    SetModified();
                }
            }

            public SqlLiteral Number
            {
                get => number;
                set
                {
                    number = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an Origin, the build is a Copy that carries the copy-tracker token. Without
            /// one, OraEmit creates the node with the collected Comments, and a missing required
            /// member surfaces as an ArgumentNullException that is turned into the builder's
            /// missing-member exception.
            /// </summary>
            protected override OraAlterSessionParallel BuildImpl()
            {
                if (this.Origin != null)
                {
                    return Origin.Copy(enableDisableForceKeyword, dmlDdlQueryKeyword, parallel2, number, CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.AlterSessionParallel(enableDisableForceKeyword, dmlDdlQueryKeyword, parallel2, number, Comments);
                }
                catch (ArgumentNullException exc)
                {
                    throw GetMissingMemberException(exc);
                }
            }
        }
    }
}
