/*
 * Models a CONTINUE clause as a syntax tree node with a required keyword and an optional commit,
 * rollback or none argument. The internal constructors validate the keyword and then store both
 * fields through protected constructors. The other constructors produce error nodes for
 * NodeFactory. GetSlot exposes the keyword at index 0 and the argument at index 1. Serializer
 * writes and reads them in that order. Unlike option children elsewhere, the builder keeps the
 * argument in a plain field rather than a builder member.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Script.Ast
{
    public class OrasContinueClause: OrasCompound
    {
        /// <summary>
        /// Required; a null keyword makes the validating constructors throw.
        /// </summary>
        public readonly OrasKeyword Continue;
        /// <summary>
        /// Empty when the clause has no argument.
        /// </summary>
        public readonly Option<OrasCommitRollbackNone> ContinueArgument;
        public const string NodeName = "ContinueClause";
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to tag serialized data as this node type.
        /// </summary>
        private const long uniqueKey = 639276724018015567L;

        [ExcludeFromCodeCoverage]
        internal OrasContinueClause(OrasKeyword @continue, Option<OrasCommitRollbackNone> continueArgument)
            : this(MemberValidation(@continue) ? @continue : null, continueArgument, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OrasKeyword @continue)
        {
            // Holds the exception's parameter name; "Continue" is the only member checked.
            string missing = @continue == null ? "Continue" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "OrasContinueClause must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int only distinguishes this overload. It skips validation, and deserialization and
        /// the validating constructor both use it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasContinueClause(OrasKeyword @continue, Option<OrasCommitRollbackNone> continueArgument, int __filler)
            : base(0)
        {
            Continue = @continue;
            ContinueArgument = continueArgument;
        }

        [ExcludeFromCodeCoverage]
        internal OrasContinueClause(OrasKeyword @continue, Option<OrasCommitRollbackNone> continueArgument, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@continue) ? @continue : null, continueArgument)
        {
        }

        /// <summary>
        /// Stores the fields with location data and isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasContinueClause(ref LocationInfo locationInfo, OrasKeyword @continue, Option<OrasCommitRollbackNone> continueArgument)
            : base(ref locationInfo, false)
        {
            Continue = @continue;
            ContinueArgument = continueArgument;
        }

        [ExcludeFromCodeCoverage]
        protected OrasContinueClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Raw-text error node used by NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasContinueClause(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Location error node with isError true, used by NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasContinueClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OrasContinueClause(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OrasConstants.ContinueClause; }
        }

        /// <summary>
        /// Index 0 is the keyword, index 1 the argument via Option.Fill; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((Atom)Continue);
            }
            if (index == 1)
            {
                return ContinueArgument.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must match the two indices GetSlot accepts.
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OrasContinueClause, Builder> Factory
        {
            // Created on first access and then cached in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public OrasContinueClause Copy(Option<OrasCommitRollbackNone>? continueArgument = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Null keeps ContinueArgument, a non-null Option replaces it, and an empty Option
            // clears it; the keyword is always reused.
            OrasContinueClause copy = OrasEmit.Instance.CreateContinueClause(Continue, continueArgument.HasValue ? continueArgument.Value : ContinueArgument);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes both children through ctx.Apply and rebuilds the node from the results.
            return OrasEmit.Instance.CreateContinueClause(ctx.Apply<OrasKeyword>(Continue), ctx.Apply<OrasCommitRollbackNone>(ContinueArgument));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OrasContinueClause, Builder>
        {
            protected override OrasContinueClause CreateErrorNode(ref LocationInfo location)
            {
                return new OrasContinueClause(ref location);
            }

            protected override OrasContinueClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OrasContinueClause(text);
            }

            public override Builder CreateBuilder(OrasContinueClause node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OrasContinueClause>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(OrasContinueClause node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject.
                ctx.Write<OrasKeyword>(node.Continue);
                node.ContinueArgument.Serialize(ctx);
            }

            protected override OrasContinueClause CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so a null keyword read back is not rejected here.
                return new OrasContinueClause((OrasKeyword)ctx.Read(), Option<OrasCommitRollbackNone>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OrasContinueClause>
        {
            /// <summary>
            /// A plain field rather than a builder member, so no child builder can be attached for
            /// the argument.
            /// </summary>
            private OrasCommitRollbackNone continueArgument;

            public Builder(OrasContinueClause origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // An empty origin argument leaves the field null.
                    if (origin.ContinueArgument.HasValue)
                    {
                        continueArgument = origin.ContinueArgument.Value;
                    }
                }
            }

            public override int TypeId
            {
                get { return OrasConstants.ContinueClause; }
            }

            public OrasCommitRollbackNone ContinueArgument
            {
                get { return continueArgument; }
                set
                {
                    continueArgument = value;
                    // The setter marks the builder modified so that a later build reflects the
                    // change.
                    SetModified();
                }
            }

            protected override OrasContinueClause BuildImpl()
            {
                if (Origin != null)
                {
                    // Converts the field, which may be null, to an Option and copies the origin
                    // with it, keeping the origin's keyword.
                    return Origin.Copy((Option<OrasCommitRollbackNone>)continueArgument, CopyTrackerToken);
                }
                try
                {
                    // A fresh build passes only the argument and Comments; the keyword is not held
                    // by the builder.
                    return OrasEmit.Instance.ContinueClause(continueArgument, Comments);
                }
                catch (ArgumentNullException exception)
                {
                    // Turns a null-argument failure into the base class's missing-member
                    // exception.
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
