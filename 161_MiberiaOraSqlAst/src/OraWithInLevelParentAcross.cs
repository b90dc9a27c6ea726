/*
 * Models a node holding a Within keyword and a Clause that is a two-way Choice between a
 * level-parent keyword and an across-ancestor node. Validation treats the Choice as missing when
 * its Value is null. Slot access and serialization delegate the clause to the Choice's own Fill,
 * Serialize and Read methods. The builder stores the clause directly and can also hand out a
 * lazily created ChoiceBuilder. Assigning Clause discards that ChoiceBuilder, and building prefers
 * the ChoiceBuilder's result when one exists, writing it back into the stored clause.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;

namespace Miberia.Ora.Sql.Ast
{
    #region Mappings

    public class OraWithInLevelParentAcross : OraCompound
    {

        #region Members
        /// <summary>
        /// Keyword child in slot 0.
        /// </summary>
        public readonly SqlKeyword Within;

        /// <summary>
        /// Either alternative may be held; only Value is inspected for null.
        /// </summary>
        public readonly Choice<OraLevelParentKeyword, OraAcrossAncestor> Clause;

        public const string NodeName = "WithInLevelParentAcross";

        /// <summary>
        /// Throws before delegation if either child is missing; otherwise within passes through
        /// unchanged. The default int selects the filler overload.
        /// </summary>
        [UsedImplicitly, ExcludeFromCodeCoverage]
        internal OraWithInLevelParentAcross(SqlKeyword within, Choice<OraLevelParentKeyword, OraAcrossAncestor> clause)
           : this(MemberValidation(within, clause) ? within : default, clause, default)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword within, Choice<OraLevelParentKeyword, OraAcrossAncestor> clause)
        {
            // Within is checked before Clause, so a missing Within is reported first.
            var message =
                   within is null ? nameof(Within)
                 : clause.Value is null ? nameof(Clause)
                 : null;

            if (message != null)
            {
                throw new ArgumentNullException(message, $"{nameof(OraWithInLevelParentAcross)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns both children unchecked; the int is never read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraWithInLevelParentAcross(SqlKeyword within, Choice<OraLevelParentKeyword, OraAcrossAncestor> clause, int __filler)
            : base(0)
        {
            Within = within;
                        Clause = clause;
        }
        #endregion
        #region Construction, Destruction, Initialization, Allocation, Assignment, Disposal
#nullable disable
        /// <summary>
        /// Validating overload that also keeps the source location.
        /// </summary>
        [UsedImplicitly, ExcludeFromCodeCoverage]
        internal OraWithInLevelParentAcross(SqlKeyword within, Choice<OraLevelParentKeyword, OraAcrossAncestor> clause, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(within, clause) ? within : default, clause)
        {
        }
#nullable restore

        /// <summary>
        /// Passes default (false) as isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraWithInLevelParentAcross(ref LocationInfo locationInfo, SqlKeyword within, Choice<OraLevelParentKeyword, OraAcrossAncestor> clause)
            : base(ref locationInfo, default)
        {
            Within = within;
            Clause = clause;
        }

        /// <summary>
        /// Within stays null and Clause keeps its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraWithInLevelParentAcross(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraWithInLevelParentAcross(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always produces an error node; NodeFactory relies on this for location-based error
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraWithInLevelParentAcross(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraWithInLevelParentAcross(PlainAtom node)
            : base(node)
        {
        }
        #endregion
        #region Compound Impl
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.WithInLevelParentAcross;

        /// <summary>
        /// Slot 1 lets the Choice fill the slot itself with whichever alternative it holds.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) => index switch
        {
            0 => slot.Fill(Within),
            1 => Clause.Fill(ref slot),
            _ => throw new ArgumentException("Index out of bounds")
        };

        /// <summary>
        /// Must match the two valid indexes of GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;
        #endregion

        #region Factory

        /// <summary>
        /// Backing field for Factory, created on the first read of that property.
        /// </summary>
        static Factory<OraWithInLevelParentAcross, Builder> factory;

        [ExcludeFromCodeCoverage]
        sealed class NodeFactory : Factory<OraWithInLevelParentAcross, Builder>
        {
            protected override OraWithInLevelParentAcross CreateErrorNode(ref LocationInfo location) =>
                new OraWithInLevelParentAcross(ref location);

            protected override OraWithInLevelParentAcross CreateErrorNode(Sequence<PlainAtom> text) =>
                new OraWithInLevelParentAcross(text);

            public override Builder CreateBuilder(OraWithInLevelParentAcross node) =>
                new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OraWithInLevelParentAcross, Builder> Factory =>
            factory ?? (factory = new NodeFactory());
        #endregion

        #region Copying
        /// <summary>
        /// A clause whose Kind is 0 keeps the current Clause; any other Kind replaces it. Within is
        /// always reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraWithInLevelParentAcross Copy(Choice<OraLevelParentKeyword, OraAcrossAncestor> clause = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateWithInLevelParentAcross(Within, clause.Kind == 0 ? Clause : clause);
            TrackCopy(copy, trackerTokenSource);

            return copy;
        }

        /// <summary>
        /// Passes both children through the replacer context in slot order before building the new
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            OraEmit.Instance.CreateWithInLevelParentAcross(
                ctx.Apply(Within),
                ctx.Apply(Clause));

        #endregion

        #region Serialization
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraWithInLevelParentAcross>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The Choice writes itself after Within, and CreateObject reads it back with
            /// Choice.Read in the same order.
            /// </summary>
            protected override void WriteChildren(OraWithInLevelParentAcross node, SerializerContext ctx)
            {
                ctx.Write(node.Within);
                node.Clause.Serialize(ctx);
            }

            /// <summary>
            /// Goes through the filler constructor, so neither read value is validated.
            /// </summary>
            protected override OraWithInLevelParentAcross CreateObject(SerializerContext ctx) =>
                new OraWithInLevelParentAcross
                (
                    (SqlKeyword)ctx.Read(),
                    Choice<OraLevelParentKeyword, OraAcrossAncestor>.Read(ctx),
                    0
                );
        }

        const long uniqueKey = 639276723780132604L;
        #endregion

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraWithInLevelParentAcross>
        {
            #region Data
            /// <summary>
            /// Current clause value, used by BuildImpl when no ChoiceBuilder has been requested.
            /// </summary>
            Choice<OraLevelParentKeyword, OraAcrossAncestor> clause;
            /// <summary>
            /// Stays null until ClauseBuilder is first read, and is cleared whenever Clause is
            /// assigned.
            /// </summary>
            ChoiceBuilder<OraLevelParentKeyword, OraAcrossAncestor> clauseBuilder;
            #endregion

            #region Construction
            public Builder(OraWithInLevelParentAcross origin = null)
                : base(origin)
            {
                if (!(origin is null))
                {
                    // Seeds the clause from the origin so an unchanged builder copies it as is.
                    clause = origin.Clause;
                }
            }
            #endregion

            #region Type
            public override int TypeId => OraConstants.WithInLevelParentAcross;
            #endregion

            #region Accessors
            /// <summary>
            /// Created from the current clause on first access and then reused until Clause is set
            /// again.
            /// </summary>
            public ChoiceBuilder<OraLevelParentKeyword, OraAcrossAncestor> ClauseBuilder =>
                clauseBuilder ?? (clauseBuilder = CreateChoiceBuilder<OraLevelParentKeyword, OraAcrossAncestor>(clause));
            public Choice<OraLevelParentKeyword, OraAcrossAncestor> Clause
            {
                get => clause;
                set
                {
                    // A null Value is refused only when there is no Origin; builders that start
                    // from a node accept it.
                    if (Origin is null && value.Value is null)
                    {
                        throw new ArgumentNullException(nameof(value), $"{nameof(Clause)} value can't be null.");
                    }

                    clause = value;
                    SetModified();
                    // Dropping the ChoiceBuilder makes the assigned value win at build time over
                    // any earlier builder edits.
                    clauseBuilder = null;
                }
            }
            #endregion

            #region Build
            protected override OraWithInLevelParentAcross BuildImpl()
            {
                if (!(Origin is null))
                {
                    // If a ChoiceBuilder exists, its result is stored back into clause before the
                    // copy is made. The next build then sees the same value even without the
                    // builder.
                    return Origin.Copy(clauseBuilder is null ? clause : (clause = clauseBuilder.Build()), CopyTrackerToken);
                }

                try
                {
                    // Same clause selection as the copy path, but emits a new node with the
                    // comments. Missing children are reported through GetMissingMemberException.
                    return OraEmit.Instance.WithInLevelParentAcross(clauseBuilder is null ? clause : (clause = clauseBuilder.Build()), Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
            #endregion
        }
        #endregion
    }

    #endregion
}
