/*
 * Represents a CANCEL statement node with a required keyword, a required process-id literal and an
 * optional message literal held as Option<SqlLiteral>. The internal constructors null-check Cancel
 * and ProcessId before chaining to protected constructors that only assign fields; Message is
 * never checked. Traversal sees three slots, and serialization writes the three children in slot
 * order. Copy, Replace and the nested Builder all make new nodes through RSEmit.Instance rather
 * than changing this one. Every instance reports ElementKind.CancelCommand and the code-unit
 * category OTHER.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.RS.Sql.Ast;

#pragma warning disable
namespace Miberia.RS.Sql.Ast
{
    [Category("Statement", true, false), GrammarElement("CANCEL COMMAND", true, false)]
    public class RSCancelCommand : SqlStat, IRSAst, ISqlTopLevelStatement
    {
        private static readonly Nil InitToken;

        static RSCancelCommand()
        {
            InitToken = RSLanguageServices.InitToken;
        }

        /// <summary>
        /// Validation runs in the initializer, before the base constructor. Message is passed
        /// through unchecked, so an empty Option is accepted.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSCancelCommand(RSKeyword cancel, SqlLiteral processId, Option<SqlLiteral> message)
            : this(MemberValidation(cancel, processId) ? cancel : default, processId, message, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(RSKeyword cancel, SqlLiteral processId)
        {
            // The first null member wins: if both Cancel and ProcessId are null, the exception
            // names Cancel.
            var paramName = 
                cancel == null ? "Cancel" :
                processId == null ? "ProcessId" :
                (string)null;

            if (paramName != null)
                throw new ArgumentNullException(paramName, "RSCancelCommand must not contain null members.");
            return true;
        }

        /// <summary>
        /// Returns the same value for every instance, error nodes included.
        /// </summary>
        public ElementKind GetElementKind()
        {
            return ElementKind.CancelCommand;
        }

        public string CodeUnitCategory { get; } = "OTHER";

        /// <summary>
        /// Assigns the children without checks; the int parameter only separates this signature
        /// from the validating overload, and the serializer passes 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSCancelCommand(RSKeyword cancel, SqlLiteral processId, Option<SqlLiteral> message, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.Cancel = cancel;
            this.ProcessId = processId;
            this.Message = message;
        }
        
        
        [ExcludeFromCodeCoverage]
        internal RSCancelCommand(RSKeyword cancel, SqlLiteral processId, Option<SqlLiteral> message, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(cancel, processId) ? cancel : default, processId, message)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected RSCancelCommand(ref LocationInfo locationInfo, RSKeyword cancel, SqlLiteral processId, Option<SqlLiteral> message)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Cancel = cancel;
            this.ProcessId = processId;
            this.Message = message;
        }
        
        [ExcludeFromCodeCoverage]
        protected RSCancelCommand(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected internal RSCancelCommand(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// NodeFactory uses this constructor for error nodes: it passes isError true, leaves Cancel
        /// and ProcessId null, and leaves Message at its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSCancelCommand(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected RSCancelCommand(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.CancelCommand; } }
        
        /// <summary>
        /// Slots 0 and 1 hold Cancel and ProcessId. Slot 2 hands the slot to Message.Fill, so the
        /// Option decides what an absent message contributes. Any other index throws, and SlotCount
        /// must match the number of cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
            case 0:
                return slot.Fill(this.Cancel);
            case 1:
                return slot.Fill(this.ProcessId);
            case 2:
                return this.Message.Fill(ref slot);
            default:
                throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        
        private static NodeFactory factory;
        
        [ExcludeFromCodeCoverage]
        public static Factory<RSCancelCommand, RSCancelCommand.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSCancelCommand, RSCancelCommand.Builder>
        {
            protected override RSCancelCommand CreateErrorNode(ref LocationInfo location)
            {
                return new RSCancelCommand(ref location);
            }
            
            protected override RSCancelCommand CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSCancelCommand(text);
            }

            public override RSCancelCommand.Builder CreateBuilder(RSCancelCommand node)
            {
                return new RSCancelCommand.Builder(node);
            }
        }

        
        /// <summary>
        /// ProcessId and Message can be replaced, but Cancel is always kept. A null processId keeps
        /// the current literal, and a null message keeps the current Option. An explicitly passed
        /// Option, even an empty one, replaces the current Option, because ?? only falls back on
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public RSCancelCommand Copy(SqlLiteral processId = default, Option<SqlLiteral>? message = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var copyOfThis = RSEmit.Instance.CreateCancelCommand(this.Cancel, processId == null ? this.ProcessId : processId, message ?? this.Message);
            this.TrackCopy(copyOfThis, trackerTokenSource);
            return copyOfThis;
        }
        
        /// <summary>
        /// Runs the replacer over all three children in slot order, the Option-wrapped message
        /// included, and builds a new statement from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return RSEmit.Instance.CreateCancelCommand(
                ctx.Apply(this.Cancel), 
                ctx.Apply(this.ProcessId), 
                ctx.Apply(this.Message));
        }

        /// <summary>
        /// The name of the node type.
        /// </summary>
        public const string NodeName = "CancelCommand";
        
        
        public readonly RSKeyword Cancel;
        
        
        public readonly SqlLiteral ProcessId;
        
        
        public readonly Option<SqlLiteral> Message;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<RSCancelCommand>
        {
            public override long Key { get { return uniqueKey; } }
            
            /// <summary>
            /// The order Cancel, ProcessId, Message must match CreateObject. The Option writes the
            /// message itself, and Option&lt;SqlLiteral&gt;.Read reads it back.
            /// </summary>
            protected override void WriteChildren(RSCancelCommand node, SerializerContext ctx)
            {
                ctx.Write(node.Cancel);
                ctx.Write(node.ProcessId);
                node.Message.Serialize(ctx);
            }
            
            protected override RSCancelCommand CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the reads follow the write order; the
                // unchecked constructor means no null check runs on deserialized children.
                return new RSCancelCommand((RSKeyword)ctx.Read(), (SqlLiteral)ctx.Read(), Option<SqlLiteral>.Read(ctx), 0);
            }
        }
        
        private const long uniqueKey = 639276723832968247L;

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return RSLanguageServices.Instance; } }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSCancelCommand>
        {
            /// <summary>
            /// Preloads ProcessId, and Message only when the origin has one, so the message field
            /// stays null for an origin without a message.
            /// </summary>
            public Builder(RSCancelCommand origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.processId = origin.ProcessId;
                    if (origin.Message.HasValue)
                        this.message = origin.Message.Value;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return RSConstants.CancelCommand;
                }
            }
            
            private SqlLiteral processId;
            
            public SqlLiteral ProcessId
            {
                get
                {
                    return this.processId;
                }
                set
                {
                    // A null value is rejected only without an origin; with an origin, null makes
                    // Copy keep the origin's ProcessId.
                    if (this.Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "ProcessId value can't be null.");
                    }
                    this.processId = value;
                    this.SetModified();
                }
            }
            
            private SqlLiteral message;
            
            /// <summary>
            /// There is no null check, because the message is optional and null is a normal value
            /// here.
            /// </summary>
            public SqlLiteral Message
            {
                get
                {
                    return this.message;
                }
                set
                {
                    this.message = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// With an origin, processId and message go to Copy, and message is converted to Copy's
            /// Option parameter type. Without an origin, RSEmit builds from the fields and
            /// comments, and any ArgumentNullException is rethrown as the exception from
            /// GetMissingMemberException.
            /// </summary>
            protected override RSCancelCommand BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.processId, this.message, this.CopyTrackerToken);
                }
                
                try
                {
                    return RSEmit.Instance.CancelCommand(this.processId, this.message, this.Comments);
                }
                catch (ArgumentNullException nullArg)
                {
                    throw GetMissingMemberException(nullArg);
                }
            }
        }
        
    }
}
