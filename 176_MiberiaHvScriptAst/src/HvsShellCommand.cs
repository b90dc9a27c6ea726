/*
 * Represents a shell command statement, a shell keyword followed by a literal, as an immutable AST
 * node. The public-facing constructors check that both members are non-null before chaining to
 * protected constructors that store them, while further protected constructors build error nodes
 * from a location or from raw text. The node exposes Command and Value as slots 0 and 1, and the
 * serializer writes and reads them in that same order. Copy and Replace produce new nodes through
 * HvsEmit, and the Builder either edits a copy of an origin node or builds a new node from
 * scratch.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Script.Ast
{
    /// <summary>
    /// Implementation for ShellCommand.
    /// 
    /// Grammar:<br/>
    /// ShellCommand → ShellCommandKeyword Literal
    /// </summary>
    public class HvsShellCommand : HvsCompound, ITopLevelElement
    {
        #region constructor
        /// <summary>
        /// Validation runs inside the constructor initializer, so a null member throws before the
        /// chained constructor runs; the conditional always yields command, because
        /// MemberValidation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal HvsShellCommand(HvsShellCommandKeyword command, HvsLiteral value)
            : this(MemberValidation(command, value) ? command : null, value, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(HvsShellCommandKeyword command, HvsLiteral value)
        {
            // Command is checked first, so when both members are null the exception names
            // "Command".
            var argName = command == null ? "Command" :
                      value == null ? "Value" : null;
            if (argName != null)
                throw new ArgumentNullException(argName, "HvsShellCommand must not contain null members.");
            return true;
        }
        #endregion
        #region protected constructors
        /// <summary>
        /// The unused int only separates this unchecked overload from the validating one; the
        /// serializer calls it to rebuild a node without validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvsShellCommand(HvsShellCommandKeyword command, HvsLiteral value, int __filler)
            : base(0)
        {
            Command = command;
            Value = value;
        }
        /// <summary>
        /// Same validation as the plain constructor, then the location-carrying constructor stores
        /// the members with the error flag false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal HvsShellCommand(HvsShellCommandKeyword command, HvsLiteral value, ref LocationInfo locationInfo)
       : this(ref locationInfo, MemberValidation(command, value) ? command : null, value) { }

        [ExcludeFromCodeCoverage]
        protected HvsShellCommand(ref LocationInfo locationInfo, HvsShellCommandKeyword command, HvsLiteral value)
            : base(ref locationInfo, false)
        {
            Command = command;
            Value = value;
        }

        /// <summary>
        /// Lets derived types choose the error flag themselves while leaving Command and Value
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvsShellCommand(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; both members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal HvsShellCommand(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location, with the error flag set and both members null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal HvsShellCommand(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected HvsShellCommand(PlainAtom node) : base(node)
        {
        }
        #endregion
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return HvsConstants.ShellCommand; } }

        #region members

        public readonly HvsShellCommandKeyword Command;
        public readonly HvsLiteral Value;
        #endregion

        #region children

        /// <summary>
        /// Slot order follows the grammar, Command then Value; any index other than 0 or 1 throws,
        /// which keeps it consistent with SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(Command);
            if (index == 1) return slot.Fill(Value);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        #endregion

        #region factory
        [ExcludeFromCodeCoverage]
        public static Factory<HvsShellCommand, Builder> Factory
        {
            // The factory is created on first access and cached in the static field.
            get { return factory ?? (factory = new Factory1171()); }
        }
        private static Factory1171 factory;

        [ExcludeFromCodeCoverage]
        private class Factory1171 : Factory<HvsShellCommand, Builder>
        {
            /// <summary>
            /// Both overloads create error nodes, so the parser can stand in a ShellCommand node
            /// where one could not be read.
            /// </summary>
            protected override HvsShellCommand CreateErrorNode(ref LocationInfo location)
            {
                return new HvsShellCommand(ref location);
            }

            protected override HvsShellCommand CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new HvsShellCommand(text);
            }

            public override Builder CreateBuilder(HvsShellCommand node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<HvsShellCommand>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The order here must match CreateObject, which reads Command first and then Value.
            /// </summary>
            protected override void WriteChildren(HvsShellCommand node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Command);
                ctx.Write(node.Value);
            }

            protected override HvsShellCommand CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the first Read becomes Command; the
                // unchecked constructor is used, so members read as null are not rejected.
                return new HvsShellCommand((HvsShellCommandKeyword)ctx.Read(), (HvsLiteral)ctx.Read(), 0);
            }
        }
        #endregion

        #region copy
        /// <summary>
        /// A null argument keeps the current member, so Copy(value: lit) keeps Command and replaces
        /// only Value; a member can't be cleared this way. TrackCopy then links the new node
        /// through the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public HvsShellCommand Copy(HvsShellCommandKeyword command = null, HvsLiteral value = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = HvsEmit.Instance.CreateShellCommand(command == null ? Command : command,
                      value == null ? Value : value);
            TrackCopy(node, trackerTokenSource);
            return node;
        }
        #endregion

        #region replace
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child passes through the replacer context, and a new node is always built from
            // the results.
            return HvsEmit.Instance.CreateShellCommand(ctx.Apply<HvsShellCommandKeyword>(Command), ctx.Apply<HvsLiteral>(Value));
        }
        #endregion

        public const string NodeName = "ShellCommand";

        #region builder

        /// <summary>
        /// Builder class for <see cref="HvsShellCommand"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<HvsShellCommand>
        {
            /// <summary>
            /// With an origin the builder starts from its members; without one both fields start
            /// null and must be set before building.
            /// </summary>
            public Builder(HvsShellCommand origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.command = origin.Command;
                    this.value = origin.Value;
                }
            }

            protected override HvsShellCommand BuildImpl()
            {
                // Editing an existing node goes through Copy, so any field still null falls back
                // to the origin's member.
                if (Origin != null)
                    return Origin.Copy(command, value, CopyTrackerToken);

                try
                {
                    // A member that was never set surfaces as ArgumentNullException from emission
                    // and is rethrown as a missing-member exception.
                    return HvsEmit.Instance.ShellCommand(command, value);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

            public override int TypeId { get { return HvsConstants.ShellCommand; } }

            // members
            private HvsShellCommandKeyword command;
            public HvsShellCommandKeyword Command
            {
                get { return command; }
                set
                {
                    // Null is refused only without an origin; with an origin a null field later
                    // means "keep the origin's member" in Copy.
                    if (Origin == null && value == null)
                        throw new ArgumentNullException(
                         "value",
                         "Command value can't be null.");
                    command = value;
                    SetModified();
                }
            }
            private HvsLiteral value;
            public HvsLiteral Value
            {
                get { return value; }
                set
                {
                    // Same rule as Command: null is allowed only when an origin supplies the
                    // member.
                    if (Origin == null && value == null)
                        throw new ArgumentNullException(
                         "value",
                         "Value value can't be null.");
                    this.value = value;
                    SetModified();
                }
            }
        }
        #endregion
        /// <summary>
        /// Returned as the serializer's Key and must be unique among serializer delegates.
        /// </summary>
        private const long uniqueKey = 638527522836472270L;
    }
}
