/*
 * Builds and carries a syntax-tree node for a help-macro statement: a Help keyword, a Macro
 * keyword and the macro's name. Nodes are immutable once built. The internal constructors validate
 * the children, while the protected ones store whatever they are given. Serialization writes the
 * three children in slot order and reads them back through the unvalidated constructor. Copy,
 * Replace and the Builder never modify a node; each produces a new one through TdEmit.Instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using TypedAst = Zenletia.Common.AST;
using Zenletia.Common.Tools;


namespace Miberia.T12Data.Sql.Ast
{
    using SnowFlake.Common.Script.Ast;
    
    public class TdHelpMacro : SqlStat, ISqlTopLevelStatement, IT12DataAst
    {
        #region Inner Members
        /// <summary>
        /// These readonly children are set only in a constructor. The validating constructors
        /// ensure all three are non-null. The error-node constructors leave them null.
        /// </summary>
        public readonly TdKeyword Help;
        public readonly TdKeyword Macro;
        public readonly SqlName MacroName;
        #endregion

        #region Node
        
        public const string NodeName = "HelpMacro";

        /// <summary>
        /// Set once by the static constructor from TdLanguageServices.InitToken. Each instance
        /// constructor reads it and discards the value.
        /// </summary>
        static readonly Nil InitToken;

        static TdHelpMacro()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// Validating entry point. MemberValidation runs inside the constructor-initializer
        /// argument, so it runs before the base constructor. It either throws or returns true, so
        /// help passes through unchanged and the null branch is never reached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdHelpMacro(TdKeyword help, TdKeyword macro, SqlName macroName)
        :
            this(MemberValidation(help, macro, macroName) ? help : null, macro, macroName, 0)
        {
        }
        
        /// <summary>
        /// Checks the members in declaration order and reports only the first null one. For
        /// example, with help set and both macro and macroName null, the exception's parameter name
        /// is "Macro". It returns a bool only so it can be used inside a constructor-initializer
        /// expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdKeyword help, TdKeyword macro, SqlName macroName)
        {
            var memberName =
                null == help ? "Help" :
                null == macro ? "Macro" :
                null == macroName ? "MacroName" :
                 null;
            if (null != memberName)
            {
                throw new ArgumentNullException(memberName, "TdHelpMacro must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unvalidated counterpart of the internal constructor. The extra int is what tells the two
        /// apart, since their node parameters are identical. Serializer.CreateObject passes 0 here,
        /// so deserialized children are stored without null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdHelpMacro(TdKeyword help, TdKeyword macro, SqlName macroName, int __filler)
        :
            base(0)
        {
            _ = InitToken;
            this.Help = help;
            this.Macro = macro;
            this.MacroName = macroName;
        }        

        [ExcludeFromCodeCoverage]
        internal TdHelpMacro(TdKeyword help, TdKeyword macro, SqlName macroName, ref LocationInfo locationInfo)
        :
            this(ref locationInfo, MemberValidation(help, macro, macroName) ? help : null, macro, macroName)
        {
        }

        /// <summary>
        /// Passes false as the base's error flag, so the result is a normal node that carries the
        /// given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdHelpMacro(ref LocationInfo locationInfo, TdKeyword help, TdKeyword macro, SqlName macroName)
        :
            base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Help = help;
            this.Macro = macro;
            this.MacroName = macroName;
        }

        [ExcludeFromCodeCoverage]
        protected TdHelpMacro(ref LocationInfo locationInfo, bool isError)
        :
            base(ref locationInfo, isError)
        {
            _ = InitToken;
        }        

        [ExcludeFromCodeCoverage]
        protected internal TdHelpMacro(Sequence<PlainAtom> text)
        :
            base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Passes true as the error flag, making this the error node NodeFactory returns for a
        /// location. All three children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdHelpMacro(ref LocationInfo locationInfo)
        :
            base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdHelpMacro(PlainAtom node)
        :
            base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.HelpMacro; } }

        /// <summary>
        /// Slots are ordered 0 Help, 1 Macro, 2 MacroName. This matches SlotCount and the order the
        /// Serializer writes. Any other index, including a negative one, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Help);
                case 1: return slot.Fill(this.Macro);
                case 2: return slot.Fill(this.MacroName);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        #endregion /Node

        #region Factory
        
        /// <summary>
        /// Both CreateErrorNode overloads yield nodes whose children are null. CreateBuilder seeds
        /// a Builder from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdHelpMacro, Builder>
        {
            protected override TdHelpMacro CreateErrorNode(ref LocationInfo location)
            {
                return new TdHelpMacro(ref location);
            }

            protected override TdHelpMacro CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdHelpMacro(text);
            }
            
            public override Builder CreateBuilder(TdHelpMacro node)
            {
                return new Builder(node);
            }
        }
        
        static TdHelpMacro.NodeFactory factory;

        /// <summary>
        /// The factory is created on the first read and cached in the static field, so later reads
        /// return that same instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static TypedAst.Factory<TdHelpMacro, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        #endregion

        #region Serializer
        
        /// <summary>
        /// Exported as an ISerializerDelegate and identified by uniqueKey. CreateObject reads
        /// children back in the order WriteChildren wrote them and casts each one. Reordering only
        /// one side would hand a SqlName to a TdKeyword cast and throw InvalidCastException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<TdHelpMacro>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TdHelpMacro node, SerializerContext ctx)
            {
                ctx.Write(node.Help);
                ctx.Write(node.Macro);
                ctx.Write(node.MacroName);
            }

            protected override TdHelpMacro CreateObject(SerializerContext ctx)
            {
                return new TdHelpMacro(
                            (TdKeyword)ctx.Read(),
                            (TdKeyword)ctx.Read(),
                            (SqlName)ctx.Read(),
                            0);
            }
        }        
        #endregion

        /// <summary>
        /// Returned by Serializer.Key. Each of the three node types here uses a different value.
        /// </summary>
        const long uniqueKey = 639276723624062042L;

        #region Emition Methods

        /// <summary>
        /// Only the macro name can be swapped. A null argument keeps the current name, and Help and
        /// Macro are always reused, so Copy() with no arguments gives a new node with the same
        /// children. The result goes through TrackCopy with the optional token source before it is
        /// returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdHelpMacro Copy(
                                SqlName macroName = null,
                                ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copyRes = TdEmit.Instance.CreateHelpMacro(
                                                            this.Help,
                                                            this.Macro,
                                                            macroName?? this.MacroName);
            this.TrackCopy(copyRes, trackerTokenSource);
            return copyRes;
        }

        /// <summary>
        /// Unlike Copy, every child, the keywords included, is passed through ctx.Apply before the
        /// node is rebuilt in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
           return TdEmit.Instance.CreateHelpMacro(
                                                    ctx.Apply(this.Help),
                                                    ctx.Apply(this.Macro),
                                                    ctx.Apply(this.MacroName));
        }
        #endregion

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TdLanguageServices.Instance; } }

        #region Builder
        
        /// <summary>
        /// Holds only the macro name. When an origin exists, Help and Macro come from it; otherwise
        /// TdEmit.Instance.HelpMacro receives just the name and the collected comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdHelpMacro>
        {
            private BaseBuilder.Member<SqlName> macroName;

            public Builder(TdHelpMacro origin = null) : base(origin)
            {
                if(origin != null)
                {
                	this.macroName.Value = origin.MacroName;
                }
            }

            public override int TypeId { get { return TdConstants.HelpMacro; } }
            
            public SqlName MacroName
            {
            	get { return this.macroName.Value; }
            	// Null is rejected, so this setter cannot clear a name once it is set.
            	set { this.macroName.SetValue(value ?? throw new ArgumentNullException("value", "MacroName value can't be null."), this); }
            }
            
            public TBuilder GetMacroNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.macroName);
            }

            public void SetMacroNameBuilder<TNode>(IAstBuilder<TNode> builder)
                            where TNode : SqlName
            {
                this.macroName.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlName> GetMacroNameSlot()
            {
                // The static lambda returns a reference to the field, so the proxy works on this
                // builder's member itself.
                return CreateMemberProxy(this, static builder => ref builder.macroName);
            }

            /// <summary>
            /// With an origin, building means copying it, which keeps its keywords and changes at
            /// most the name. Without one, the name goes to the emitter, and any
            /// ArgumentNullException it raises is rethrown as the builder's missing-member
            /// exception.
            /// </summary>
            protected override TdHelpMacro BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.macroName.GetValue(),
                                            this.CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.HelpMacro(
                                                    this.macroName.GetValue(),
                                                    this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
