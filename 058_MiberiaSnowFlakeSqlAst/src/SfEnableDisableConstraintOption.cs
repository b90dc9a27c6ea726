/*
 * Represents an ENABLE or DISABLE constraint characteristic as an AST node with a single keyword
 * child. It can be used wherever a column definition option, an order-sensitive option or a
 * constraint characteristic is accepted. The internal constructors reject a null keyword, the
 * protected ones store it, and the error constructors leave it null. Copy, Replace and the Builder
 * create new nodes through SfEmit.Instance, and the nested serializer writes and reads the single
 * child. The class keeps no InitToken field and does not override Services.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast
{
    #region Nodes
    /// <summary>
    /// AST node for EnableDisableConstraintOption.
    /// </summary>
    /// <remarks>
    /// Grammar Production:
    /// <code>
    /// EnableDisableConstraintOption(enableDisable: SqlEnableDisableKeyword) {
    /// }
    /// </code>
    /// </remarks>
    [ExcludeFromCodeCoverage]
    public class SfEnableDisableConstraintOption: SfCompound, ISqlColumnDefinitionOption, ISqlOrderSensitiveOption, ISqlConstraintCharacteristics
    {
        /// <summary>
        /// Validation runs while the chained arguments are evaluated. A null keyword therefore
        /// throws an ArgumentNullException naming EnableDisable before base construction starts.
        /// </summary>
        internal SfEnableDisableConstraintOption(SqlEnableDisableKeyword enableDisable): this(SfEnableDisableConstraintOption.MemberValidation(enableDisable) ? enableDisable : null, filler: 0)
        {
        }

        private static bool MemberValidation(SqlEnableDisableKeyword enableDisable)
        {
            string nullMember = enableDisable == null ? nameof(EnableDisable) : null;
            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, "SfEnableDisableConstraintOption must not contain null members.");
            }
            return true;
        }
        
        /// <summary>Constructor for SfEnableDisableConstraintOption where all members are required.</summary>
        protected SfEnableDisableConstraintOption(SqlEnableDisableKeyword enableDisable, int filler): base(0)
        {
            // Stores the keyword without checking it. Callers that reach this constructor
            // directly, such as the serializer, must supply a non-null value.
            EnableDisable = enableDisable;
        }

        internal SfEnableDisableConstraintOption(SqlEnableDisableKeyword enableDisable, ref LocationInfo locationInfo): 
            this(ref locationInfo, SfEnableDisableConstraintOption.MemberValidation(enableDisable) ? enableDisable : null)
        {
        }
        
        /// <summary>
        /// Passes false to the base because this path always follows a successful validation.
        /// </summary>
        protected SfEnableDisableConstraintOption(ref LocationInfo locationInfo, SqlEnableDisableKeyword enableDisable): base(ref locationInfo, false)
        {
            EnableDisable = enableDisable;
        }

        /// <summary>Constructor for erroneous nodes.</summary>
        protected SfEnableDisableConstraintOption(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text, and EnableDisable stays null.
        /// </summary>
        protected internal SfEnableDisableConstraintOption(Sequence<PlainAtom> text): base(text)
        {
        }

        /// <summary>
        /// Passes true so the base records the node as erroneous. NodeFactory uses this constructor
        /// to create error nodes from a location.
        /// </summary>
        protected internal SfEnableDisableConstraintOption(ref LocationInfo locationInfo): base(ref locationInfo, true)
        {
        }

        protected SfEnableDisableConstraintOption(PlainAtom node): base(node)
        {
        }

        protected override int AstType => SfConstants.EnableDisableConstraintOption;
        /// <summary>
        /// Index 0 is the only valid slot, which matches SlotCount of 1. Any other index throws.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(EnableDisable);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount => 1;

        public const string NodeName = "EnableDisableConstraintOption";

        private static NodeFactory factory;

        /// <summary>
        /// The factory is created on first access and then cached in the static field.
        /// </summary>
        public static Zenletia.Common.AST.Factory<SfEnableDisableConstraintOption, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// The Serializer returns this constant as its Key.
        /// </summary>
        private const long uniqueKey = 639276724022824323L;

        /// <summary>
        /// Holds the ENABLE or DISABLE keyword. It is null only on error nodes, because the
        /// validating constructors reject null.
        /// </summary>
        public readonly SqlEnableDisableKeyword EnableDisable;

        private class NodeFactory: Zenletia.Common.AST.Factory<SfEnableDisableConstraintOption, Builder>
        {
            protected override SfEnableDisableConstraintOption CreateErrorNode(ref LocationInfo location)
            {
                return new SfEnableDisableConstraintOption(ref location);
            }

            protected override SfEnableDisableConstraintOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfEnableDisableConstraintOption(text);
            }
            
            public override Builder CreateBuilder(SfEnableDisableConstraintOption node)
            {
                return new Builder(node);
            }
        }

        /// <summary>Copy method.</summary>
        public SfEnableDisableConstraintOption Copy(SqlEnableDisableKeyword enableDisable = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current keyword. For example, Copy() rebuilds the node
            // with EnableDisable unchanged, while Copy(k) swaps in k.
            var result = SfEmit.Instance.CreateEnableDisableConstraintOption(enableDisable ?? EnableDisable);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Passes the keyword through the replacer context and builds a new node from the
            // result.
            return SfEmit.Instance.CreateEnableDisableConstraintOption(ctx.Apply<SqlEnableDisableKeyword>(EnableDisable));
        }

        #region Serialization

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal sealed class Serializer: CompoundSerializer<SfEnableDisableConstraintOption>
        {
            public override long Key => SfEnableDisableConstraintOption.uniqueKey;
            protected override void WriteChildren(SfEnableDisableConstraintOption node, SerializerContext ctx)
            {
                ctx.Write<SqlEnableDisableKeyword>(node.EnableDisable);
            }
            protected override SfEnableDisableConstraintOption CreateObject(SerializerContext ctx)
            {
                // Reads back the single child written by WriteChildren and stores it through the
                // filler constructor, which does not validate.
                return new SfEnableDisableConstraintOption((SqlEnableDisableKeyword)ctx.Read(), filler: 0);
            }
        }
        #endregion
        #endregion
        
        #region Builder

        public class Builder : CompoundBuilder<SfEnableDisableConstraintOption>
        {
            /// <summary>
            /// A plain field, not a member wrapper, so it holds only a finished keyword and no
            /// nested builder.
            /// </summary>
            private SqlEnableDisableKeyword enableDisable;

            public Builder(SfEnableDisableConstraintOption origin = null): base(origin)
            {
                if (origin != null)
                {
                    // Starts from the origin's keyword so that building without edits reproduces
                    // it.
                    enableDisable = origin.EnableDisable;
                }
            }

            public override int TypeId => SfConstants.EnableDisableConstraintOption;
            
            #region Members
            /// <summary>Gets or sets the EnableDisable.</summary>
            public SqlEnableDisableKeyword EnableDisable { 
                get { return enableDisable; }
                set
                {
                    // Null is allowed only when editing an existing node. Build then calls Copy
                    // with null, and Copy falls back to the origin's keyword through its
                    // null-coalescing step.
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "EnableDisable value can't be null.");
                    }
                    // SetModified marks the builder as changed after every assignment, even when
                    // the same value is assigned again.
                    enableDisable = value; SetModified();
                }
            }
            #endregion

            protected override SfEnableDisableConstraintOption BuildImpl()
            {
                if (Origin != null)
                {
                    // Because the field goes through Copy, a null value here keeps the origin's
                    // keyword.
                    return Origin.Copy(enableDisable: enableDisable, trackerTokenSource: CopyTrackerToken);
                }

                try
                {
                    // For a new node, a keyword that was never set is null at this point. If
                    // SfEmit rejects it with an ArgumentNullException, the catch below reports it
                    // as a missing member.
                    return SfEmit.Instance.EnableDisableConstraintOption(enableDisable);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
