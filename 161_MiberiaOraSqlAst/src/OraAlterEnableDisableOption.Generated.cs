/*
 * Defines an immutable syntax-tree node that holds one required enable/disable keyword and can
 * serve as an alter-statement action. The validating constructors run MemberValidation, which
 * throws ArgumentNullException for a null keyword, and then forward to protected constructors that
 * store the value. The error-node constructors take a location or raw text instead and store no
 * keyword. The node exposes the keyword as its single slot and rebuilds itself through OraEmit in
 * Copy and Replace. A MEF-exported Serializer round-trips it, and the nested Builder edits the
 * keyword and then builds a node, either by copying an origin node or by creating a fresh one.
 */
namespace Miberia.Ora.Sql.Ast
{
    using global::Zenletia.Common.AST;
    using global::Zenletia.Common.Serialization;
    using global::Zenletia.Common.Tools;
    using global::Zenletia.Common.Visitor;
    using global::Miberia.AnsiSql.AST;
    using System.ComponentModel.Composition;
    using Zenletia.Common;
    using SC = global::System.Collections;
    using SCG = global::System.Collections.Generic;
    /// <summary>
    /// Represents the AlterEnableDisableOption node.
    /// </summary>
    public class OraAlterEnableDisableOption : SqlCompound, ISqlAlterStatementAction
    {
        /// <summary>
        /// Represents the name of OraAlterEnableDisableOption node.
        /// </summary>
        public const string NodeName = "AlterEnableDisableOption";
        /// <summary>
        /// Represents the EnableDisableKeyword member.
        /// </summary>
        public readonly SqlEnableDisableKeyword EnableDisableKeyword;
        /// <summary>
        /// Copied once from OraLanguageServices.InitToken in the static constructor; every instance
        /// constructor reads it into a discard and never uses its value.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Created on the first read of Factory and reused on every later read.
        /// </summary>
        private static NodeFactory factory;
        #region Constructors

        static OraAlterEnableDisableOption()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        /// <summary>
        /// MemberValidation throws before anything is stored, so the ternary's default branch is
        /// never reached; the trailing default argument selects the overload that takes the unused
        /// int parameter.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraAlterEnableDisableOption(SqlEnableDisableKeyword enableDisableKeyword)
          : this(MemberValidation(enableDisableKeyword) ? enableDisableKeyword : default, default)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlEnableDisableKeyword enableDisableKeyword)
        {
            // Records the member's name so the exception's ParamName reads "EnableDisableKeyword";
            // with a single member this amounts to a plain null check.
            var nullMember = enableDisableKeyword is null ? "EnableDisableKeyword" : null;
            if(nullMember != null)
                throw new global::System.ArgumentNullException(nullMember, "OraAlterEnableDisableOption must not contain null members.");
            // Returns true only so the check can sit inside the constructor-initializer ternary.
            return true;
        }

        /// <summary>
        /// Stores the keyword without validation and is used by both the validating constructor and
        /// the Serializer; the int parameter is never read (IDE0060 is suppressed) and only gives
        /// this overload a distinct signature.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        #pragma warning disable IDE0060
        protected OraAlterEnableDisableOption(SqlEnableDisableKeyword enableDisableKeyword, int __filler)
          : base(0)
        {
            _ = InitToken;
            EnableDisableKeyword = enableDisableKeyword;
        }

        /// <summary>
        /// Validates the keyword like the constructor above, but keeps the caller's LocationInfo by
        /// forwarding to the location-first constructor, which passes isError false to the base.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraAlterEnableDisableOption(SqlEnableDisableKeyword enableDisableKeyword, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(enableDisableKeyword) ? enableDisableKeyword : default)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraAlterEnableDisableOption(ref LocationInfo locationInfo, SqlEnableDisableKeyword enableDisableKeyword)
          : base(ref locationInfo, false)
        {
            _ = InitToken;
            EnableDisableKeyword = enableDisableKeyword;
        }

        /// <summary>
        /// This constructor assigns no member, so EnableDisableKeyword stays null whatever isError
        /// is.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        #pragma warning restore IDE0060
        protected OraAlterEnableDisableOption(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node made from raw text atoms; the keyword stays null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraAlterEnableDisableOption(Sequence<PlainAtom> text)
          : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node at a location: it passes isError true to the base and is what
        /// NodeFactory.CreateErrorNode returns.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraAlterEnableDisableOption(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraAlterEnableDisableOption(PlainAtom node)
          : base(node)
        {
            _ = InitToken;
        }

        #endregion
        #region Public members

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType =>
            OraConstants.AlterEnableDisableOption;

        /// <summary>
        /// Index 0 is the only valid slot, matching SlotCount 1; index 1 or any other value throws
        /// ArgumentException.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if(index == 0) return slot.Fill(EnableDisableKeyword);
            throw new System.ArgumentException("Index out of bounds");
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount =>
            1;

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraAlterEnableDisableOption, Builder> Factory =>
            factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument, which is the default, keeps the current keyword; the object cast makes
        /// the test a reference null check. The new node is built through
        /// OraEmit.Instance.CreateAlterEnableDisableOption and then passed to TrackCopy with the
        /// optional token source.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraAlterEnableDisableOption Copy(SqlEnableDisableKeyword enableDisableKeyword = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var result = OraEmit.Instance.CreateAlterEnableDisableOption((object)enableDisableKeyword == null ? EnableDisableKeyword : enableDisableKeyword);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node with the replacer applied to the keyword; unlike Copy, this path does
        /// not call TrackCopy.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateAlterEnableDisableOption(ctx.Apply(EnableDisableKeyword));
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services =>
            OraLanguageServices.Instance;

        #endregion
        #region Factory

        /// <summary>
        /// Backs the Factory property: its error-node paths use the location and text constructors,
        /// which leave the keyword null, and its builders start from the given node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraAlterEnableDisableOption, Builder>
        {
            protected override OraAlterEnableDisableOption CreateErrorNode(ref LocationInfo location)
            {
                return new OraAlterEnableDisableOption(ref location);
            }

            protected override OraAlterEnableDisableOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraAlterEnableDisableOption(text);
            }

            public override Builder CreateBuilder(OraAlterEnableDisableOption node)
            {
                return new Builder(node);
            }
        }
        #endregion

        /// <summary>
        /// Exported to MEF as an ISerializerDelegate and picked out by Key; WriteChildren and
        /// CreateObject must stay in step, here both handle the single keyword.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraAlterEnableDisableOption>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(OraAlterEnableDisableOption node, SerializerContext ctx)
            {
                ctx.Write(node.EnableDisableKeyword);
            }

            protected override OraAlterEnableDisableOption CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated constructor, so whatever ctx.Read returns is cast and
                // stored without the null check.
                return new OraAlterEnableDisableOption(
                    (SqlEnableDisableKeyword)ctx.Read(),
                    0
                );
            }
        }
        /// <summary>
        /// Constant returned as the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723778300686L;

        #region Builder

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraAlterEnableDisableOption>
        {
            /// <summary>
            /// With an origin, the keyword starts as the origin's; without one it starts null and
            /// must be set before Build.
            /// </summary>
            public Builder(OraAlterEnableDisableOption origin = null)
              : base(origin)
            {
                if(origin != null)
                {
                    this.enableDisableKeyword = origin.EnableDisableKeyword;
                }
            }

            public override int TypeId =>
                OraConstants.AlterEnableDisableOption;

            public SqlEnableDisableKeyword EnableDisableKeyword
            {
                get
                {
                    return this.enableDisableKeyword;
                }
                set
                {
                    // Null is refused only when there is no origin; with an origin, a null keyword
                    // is accepted and makes Copy keep the origin's keyword.
                    if(Origin == null && value == null)
                        throw new System.ArgumentNullException(nameof(value), "EnableDisableKeyword value can't be null.");
                    this.enableDisableKeyword = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, the builder produces a copy via Copy and passes CopyTrackerToken so
            /// the copy is tracked. Otherwise it calls OraEmit.Instance.AlterEnableDisableOption
            /// and turns any ArgumentNullException into the builder's missing-member exception.
            /// </summary>
            protected override OraAlterEnableDisableOption BuildImpl()
            {
                if (Origin != null)
                    return this.Origin.Copy(this.enableDisableKeyword, CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.AlterEnableDisableOption(this.enableDisableKeyword);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }

            SqlEnableDisableKeyword enableDisableKeyword;
        }
        #endregion
    }
}
