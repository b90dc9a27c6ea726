// Added: PgsCommandOption (a psql meta-command line of a Pg script, e.g. \set or \connect) is used by the
// first commit (048's matcher processor, template reader and language services, 211 PgCommandOptionsReplacer)
// but not held by it; written on the pattern of its twin HvsCommandOption of 176_MiberiaHvScriptAst.
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;


namespace Miberia.Pg.Script.Ast
{
	/// <summary>
	/// A Pg script node with a single child, the Command literal, exposed as slot 0. Normal
	/// constructors reject a null Command, while the error-node constructors leave it unset.
	/// </summary>
	[Category("DATABASE CONSOLE COMMANDS", true, false)]
	[GrammarElement("COMMAND OPTION", true, false)]
    public class PgsCommandOption : PgsCompound, IPgsScriptStatement
    {
        
        
        /// <summary>
        /// This field is set only by the constructors that take a command. It stays null in nodes
        /// built by the error constructors.
        /// </summary>
        public readonly PgsLiteral Command;
        
        public const string NodeName = "CommandOption";

        private static NodeFactory factory;

        private const long uniqueKey = 639276723811124731L;
        
        /// <summary>
        /// Returns the category of the code unit (script element).
        /// </summary>
        public string CodeUnitCategory { get { return "SESSION / BATCH CONTROL"; } }
        public bool ExcludeFromLineage { get { return true; } }
        /// <summary>
        /// Returns the <see cref="ElementKind"/> of this element.
        /// </summary>
        public ElementKind GetElementKind()
        {
             return ElementKind.PgsqlCommandOption; 
        }

        /// <summary>
        /// MemberValidation either returns true or throws, so the conditional never passes null. A
        /// null command raises ArgumentNullException naming "Command" before the base constructor
        /// runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgsCommandOption(PgsLiteral command)
            : this(MemberValidation(command) ? command : null, 0)
        {
            
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgsLiteral command)
        {
            string name = command == null ? "Command" : null;
            if(name != null)
                throw new ArgumentNullException(name, "PgsCommandOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// Skips validation. The serializer uses it to rebuild a node from whatever child it reads.
        /// The int parameter only tells this overload apart from the internal one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgsCommandOption(PgsLiteral command, int __filler)
            : base(0)
        {
            Command = command;
        }

        /// <summary>
        /// The same validation as the other internal constructor, with the parameters in the
        /// opposite order to the protected overload it chains to.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgsCommandOption(PgsLiteral command, ref LocationInfo locationInfo) 
            : this(ref locationInfo, MemberValidation(command) ? command : null)
        {
            
        }

        [ExcludeFromCodeCoverage]
        protected PgsCommandOption(ref LocationInfo locationInfo, PgsLiteral command)
            : base(ref locationInfo, false)
        {
            Command = command;
        }

        /// <summary>
        /// Error constructors from here on never assign Command, so it stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgsCommandOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PgsCommandOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal PgsCommandOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected PgsCommandOption(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgsConstants.CommandOption; } }
        
        /// <summary>
        /// Only index 0 exists, matching SlotCount of 1. Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if(index == 0)
                return slot.Fill(Command);
            throw new ArgumentException("Index out of bounds");
        }
      
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary>
        /// The factory is created on first access and reused after that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PgsCommandOption, PgsCommandOption.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// A null argument means "keep the current child". For example, Copy() rebuilds the node
        /// with this.Command, so this method cannot produce a copy without a command.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgsCommandOption Copy(PgsLiteral command = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = PgsEmit.Instance.CreateCommandOption(command == null ? this.Command : command);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// The new node is built from the child after ctx.Apply has processed it, not from the
        /// original child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgsEmit.Instance.CreateCommandOption(
                ctx.Apply(this.Command));
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgsCommandOption, Builder>
        {
            protected override PgsCommandOption CreateErrorNode(ref LocationInfo location)
            {
                return new PgsCommandOption(ref location);
            }

            protected override PgsCommandOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgsCommandOption(text);
            }
            
            public override Builder CreateBuilder(PgsCommandOption node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PgsCommandOption>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes exactly one child. CreateObject must read it back in the same position, so
            /// the two methods have to change together.
            /// </summary>
            protected override void WriteChildren(PgsCommandOption node, SerializerContext ctx)
            {
                ctx.Write(node.Command);
            }

            /// <summary>
            /// Uses the filler constructor, so a null child read back from the stream is not
            /// rejected here.
            /// </summary>
            protected override PgsCommandOption CreateObject(SerializerContext ctx)
            {
                return new PgsCommandOption((PgsLiteral)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgsCommandOption>
        {
            /// <summary>
            /// A builder over an existing node starts with that node's command. Without an origin,
            /// command stays null until it is set.
            /// </summary>
            public Builder(PgsCommandOption origin = null) : base(origin)
            {
                if (origin != null)
                {
                    command = origin.Command;
                }
            }

            public override int TypeId { get { return PgsConstants.CommandOption; } }
            

            private PgsLiteral command;
            
            public PgsLiteral Command
            {
                get
                {
                    return command;
                }
                set
                {
                    // Null is rejected only when there is no origin. With an origin, a null value
                    // later makes Copy fall back to the origin's command.
                    if(Origin == null && value == null)
                        throw new ArgumentNullException("value","Command value can't be null.");
                    command = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, the node is rebuilt through Copy, which carries the copy-tracker
            /// token. Without one, a missing Command surfaces as ArgumentNullException from
            /// emission, which GetMissingMemberException converts.
            /// </summary>
            protected override PgsCommandOption BuildImpl()
            {
                if(Origin != null)
                    return Origin.Copy(Command, CopyTrackerToken);
                try
                {
                    return PgsEmit.Instance.CommandOption(this.Command);
                }
                catch(ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
