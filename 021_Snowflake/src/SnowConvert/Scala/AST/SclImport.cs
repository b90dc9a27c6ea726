/*
 * Immutable AST node for an import: an import keyword followed by a comma-separated sequence of
 * import expressions. Public constructors reject null members before the base constructor runs,
 * while filler, error and text constructors skip that check. GetSlot exposes the keyword as slot 0
 * and lets the sequence fill slot 1. A lazily created factory, Copy and Replace produce new nodes
 * through the SclEmit singleton. An exported serializer writes and reads the keyword and then the
 * sequence, in the same order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Scala.AST;
using ComponentModel = System.ComponentModel;
using Zenletia.Common.Serialization;
using Key = System.Int64;

namespace Snowflake.SnowConvert.Scala.AST
{
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Generated file")]
    public partial class SclImport : SclCompound
    {
        #region Base members
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Generated field")]
        public readonly SclKeyword Import;
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Generated field")]
        public readonly Sequence<SclImportExpr, SclComma> ImportExprs;

        /// <summary>
        /// MemberValidation returns true or throws, so import is always passed on. The check runs
        /// in the initializer, ahead of the base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclImport(SclKeyword import, Sequence<SclImportExpr, SclComma> importExprs)
            : this(MemberValidation(import, importExprs) ? import : null, importExprs, 0)
        { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SclKeyword import, Sequence<SclImportExpr, SclComma> importExprs)
        {
            // The keyword is checked first; for example, with both members null, the exception
            // names Import.
            string memberName = import == null ? nameof(Import) : importExprs == null ? nameof(ImportExprs) : null;
            if (memberName != null) throw new ArgumentNullException(memberName, "SclImport must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int filler only sets this overload apart from the validating one; the serializer
        /// uses it to skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclImport(SclKeyword import, Sequence<SclImportExpr, SclComma> importExprs, int __filler)
            : base(0)
        {
            this.Import = import;
            this.ImportExprs = importExprs;
        }

        /// <summary>
        /// Validating variant that also records source location and builds a non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclImport(SclKeyword import, Sequence<SclImportExpr, SclComma> importExprs, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(import, importExprs) ? import : null, importExprs)
        { }

        [ExcludeFromCodeCoverage]
        protected SclImport(ref LocationInfo locationInfo, SclKeyword import, Sequence<SclImportExpr, SclComma> importExprs)
            : base(ref locationInfo, false)
        {
            this.Import = import;
            this.ImportExprs = importExprs;
        }

        [ExcludeFromCodeCoverage]
        protected SclImport(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal SclImport(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal SclImport(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SclImport(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.Import; } }
        /// <summary>
        /// Slot 1 is filled by the sequence itself rather than by slot.Fill, so the sequence
        /// decides how its items and commas are written into the slot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Import);
                case 1: return this.ImportExprs.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Built on first access and then reused from this static field.
        /// </summary>
        static Factory20 factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<SclImport, Builder> Factory { get { return factory ?? (factory = new Factory20()); } }
        /// <summary>
        /// A null sequence argument keeps the current expressions, and the Import keyword is always
        /// reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclImport Copy(Sequence<SclImportExpr, SclComma> importExprs = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SclEmit.Instance.CreateImport(Import, importExprs ?? ImportExprs);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// The generic Apply overload is used so the replacer context acts on the sequence of
        /// expressions and commas, not just on a single node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => SclEmit.Instance.CreateImport(ctx.Apply(this.Import), ctx.Apply<SclImportExpr, SclComma>(this.ImportExprs));

        [ExcludeFromCodeCoverage]
        class Factory20 : Factory<SclImport, Builder>
        {
            [ExcludeFromCodeCoverage]
            protected override SclImport CreateErrorNode(ref LocationInfo location)
                => new SclImport(ref location);

            [ExcludeFromCodeCoverage]
            protected override SclImport CreateErrorNode(Sequence<PlainAtom> text)
                => new SclImport(text);

            [ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(SclImport node) => new Builder(node);
        }
        #endregion

        #region Serialization
        public const System.String NodeName = "Import";
        /// <summary>
        /// Key by which the serialization framework picks this serializer; it must not collide with
        /// other node types.
        /// </summary>
        const Key uniqueKey = 637649685766786905L;
        [ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : Compound.CompoundSerializer<SclImport>
        {
            [ExcludeFromCodeCoverage]
            public override Key Key { get { return uniqueKey; } }
            /// <summary>
            /// The keyword is written first and the sequence serializes itself; CreateObject must
            /// read them back in that same order.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(SclImport node, SerializerContext ctx)
            {
                ctx.Write(node.Import);
                node.ImportExprs.Serialize(ctx);
            }

            /// <summary>
            /// Deserialized nodes go through the filler constructor, so their members are not
            /// null-checked.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override SclImport CreateObject(SerializerContext ctx)
                => new SclImport((SclKeyword)ctx.Read(), Sequence<SclImportExpr, SclComma>.Read(ctx), 0);
        }
        #endregion
    }
}
