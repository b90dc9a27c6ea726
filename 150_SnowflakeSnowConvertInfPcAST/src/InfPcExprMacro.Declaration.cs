using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Snowflake.Etl.AST;

namespace Snowflake.SnowConvert.InfPc.AST
{
    public partial class InfPcExprMacro 
    {
        #region Node Members
        /// <summary>
        /// Builds an error node over the given plain text, with no members set.
        /// </summary>
        protected internal InfPcExprMacro(Sequence<PlainAtom> text) : base(text) { }
        protected InfPcExprMacro(PlainAtom node) : base(node) { }
        /// <summary>
        /// Creates a new instance of the <see cref="InfPcExprMacro"/> class that represents a valid node, with the speficied parameters.
        /// </summary>
        /// <param name="name">Node instance of class <see cref="InfPcLiteral"/></param> 
        /// <param name="description">Node instance of class <see cref="InfPcLiteral"/></param> 
        /// <param name="objectVersion">Node instance of class <see cref="InfPcLiteral"/></param> 
        /// <param name="prototype">Node instance of class <see cref="InfPcLiteral"/></param> 
        /// <param name="expression">Node instance of class <see cref="InfPcLiteral"/></param> 
        /// <param name="macroType">Node instance of class <see cref="InfPcLiteral"/></param> 
        /// <param name="returnType">Node instance of class <see cref="InfPcLiteral"/></param> 
        /// <param name="versionNumber">Node instance of class <see cref="InfPcLiteral"/></param> 
        /// <param name="macroArguments">Node sequence of instances of class <see cref="InfPcMacroArgument"/></param> 
        /// <param name="macroDependencies">Node sequence of instances of class <see cref="InfPcNamedElement"/></param> 
        internal InfPcExprMacro(InfPcLiteral name, Option<InfPcLiteral> description, Option<InfPcLiteral> objectVersion, Option<InfPcLiteral> prototype, InfPcLiteral expression, Option<InfPcLiteral> macroType, Option<InfPcLiteral> returnType, Option<InfPcLiteral> versionNumber, Sequence<InfPcMacroArgument> macroArguments, Sequence<InfPcNamedElement> macroDependencies)
            :this(MemberValidation(name, expression, macroArguments, macroDependencies)? name: null, description, objectVersion, prototype, expression, macroType, returnType, versionNumber, macroArguments, macroDependencies, 0)
        {}
        /// <summary>
        /// Fails on the first null required member in the order Name, Expression, MacroArguments,
        /// MacroDependencies. It returns true only so it can run inside the constructor initializer
        /// before any field is set.
        /// </summary>
        private static bool MemberValidation(InfPcLiteral name, InfPcLiteral expression, Sequence<InfPcMacroArgument> macroArguments, Sequence<InfPcNamedElement> macroDependencies)
        {
            string parameterNameWhenIsNull = name == null
                 ? nameof(Name)
                     : expression == null
                    ? nameof(Expression)
                         : macroArguments == null
                        ? nameof(MacroArguments)
                             : macroDependencies == null
                            ? nameof(MacroDependencies)
                            : null
            ;
            if (parameterNameWhenIsNull != null)
            {
                throw new ArgumentNullException(parameterNameWhenIsNull, "InfPcExprMacro must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Constructor to be used only by the compiler, please use the Emit class.
        /// </summary>
        protected InfPcExprMacro(InfPcLiteral name, Option<InfPcLiteral> description, Option<InfPcLiteral> objectVersion, Option<InfPcLiteral> prototype, InfPcLiteral expression, Option<InfPcLiteral> macroType, Option<InfPcLiteral> returnType, Option<InfPcLiteral> versionNumber, Sequence<InfPcMacroArgument> macroArguments, Sequence<InfPcNamedElement> macroDependencies, int __filler)
            :base(0)
        {
            Name = name;
            Description = description;
            ObjectVersion = objectVersion;
            Prototype = prototype;
            Expression = expression;
            MacroType = macroType;
            ReturnType = returnType;
            VersionNumber = versionNumber;
            MacroArguments = macroArguments;
            MacroDependencies = macroDependencies;
        }
        internal InfPcExprMacro(InfPcLiteral name, Option<InfPcLiteral> description, Option<InfPcLiteral> objectVersion, Option<InfPcLiteral> prototype, InfPcLiteral expression, Option<InfPcLiteral> macroType, Option<InfPcLiteral> returnType, Option<InfPcLiteral> versionNumber, Sequence<InfPcMacroArgument> macroArguments, Sequence<InfPcNamedElement> macroDependencies, ref LocationInfo locationInfo)
            :this(ref locationInfo,MemberValidation(name, expression, macroArguments, macroDependencies)? name: null, description, objectVersion, prototype, expression, macroType, returnType, versionNumber, macroArguments, macroDependencies)
        {}

        /// <summary>
        /// Constructor to be used only by the compiler, please use the Emit class.
        /// </summary>
        protected InfPcExprMacro(ref LocationInfo locationInfo, InfPcLiteral name, Option<InfPcLiteral> description, Option<InfPcLiteral> objectVersion, Option<InfPcLiteral> prototype, InfPcLiteral expression, Option<InfPcLiteral> macroType, Option<InfPcLiteral> returnType, Option<InfPcLiteral> versionNumber, Sequence<InfPcMacroArgument> macroArguments, Sequence<InfPcNamedElement> macroDependencies) : base(ref locationInfo, false)
        {
            Name = name;
            Description = description;
            ObjectVersion = objectVersion;
            Prototype = prototype;
            Expression = expression;
            MacroType = macroType;
            ReturnType = returnType;
            VersionNumber = versionNumber;
            MacroArguments = macroArguments;
            MacroDependencies = macroDependencies;
        }

        /// <summary>
        /// Constructor for the error and missing nodes, please use the Create methods the <see cref="InfPcEmit"/> class.
        /// </summary>
        protected internal InfPcExprMacro(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        protected InfPcExprMacro(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        #endregion
        #region protected members of node
        /// <summary>
        /// Must match the TypeId the builder reports, so node and builder agree on the type.
        /// </summary>
        protected override int AstType => InfPcConstants.ExprMacro;

        /// <summary>
        /// Slot indices follow declaration order; required members fill directly, while optional
        /// and sequence members fill through their own helpers.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(Name);
                case 1: return Description.Fill(ref slot);
                case 2: return ObjectVersion.Fill(ref slot);
                case 3: return Prototype.Fill(ref slot);
                case 4: return slot.Fill(Expression);
                case 5: return MacroType.Fill(ref slot);
                case 6: return ReturnType.Fill(ref slot);
                case 7: return VersionNumber.Fill(ref slot);
                case 8: return MacroArguments.Fill(ref slot);
                case 9: return MacroDependencies.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// Must equal the number of cases in GetSlot.
        /// </summary>
        protected override int SlotCount => 10;
        #endregion


        #region Factory, copy and replace methods
        /// <summary>
        /// Returns the <see cref="Factory{T, B}"/> instance for the <see cref="InfPcExprMacro"/> class.
        /// </summary>
        public static Factory<InfPcExprMacro, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Copy this InfPcExprMacro instance replacing the specified members values.
        /// </summary>
        public InfPcExprMacro Copy(InfPcLiteral name = null, Option<InfPcLiteral>? description = default, Option<InfPcLiteral>? objectVersion = default, Option<InfPcLiteral>? prototype = default, InfPcLiteral expression = null, Option<InfPcLiteral>? macroType = default, Option<InfPcLiteral>? returnType = default, Option<InfPcLiteral>? versionNumber = default, Sequence<InfPcMacroArgument> macroArguments = null, Sequence<InfPcNamedElement> macroDependencies = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null or missing argument keeps the current member. For an optional member, passing
            // a present Option that holds no value clears it.
            var _result_ = InfPcEmit.Instance.CreateExprMacro(name: name ?? Name, description: description.HasValue ? description.Value : Description, objectVersion: objectVersion.HasValue ? objectVersion.Value : ObjectVersion, prototype: prototype.HasValue ? prototype.Value : Prototype, expression: expression ?? Expression, macroType: macroType.HasValue ? macroType.Value : MacroType, returnType: returnType.HasValue ? returnType.Value : ReturnType, versionNumber: versionNumber.HasValue ? versionNumber.Value : VersionNumber, macroArguments: macroArguments ?? MacroArguments, macroDependencies: macroDependencies ?? MacroDependencies);
            TrackCopy(_result_, trackerTokenSource);
            return _result_;
        }

        /// <summary>
        /// Copy this InfPcExprMacro instance applying the copy/replace behavior.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds through the emitter with each member passed through the replacer, so
            // substitutions inside children reach the new node.
            return InfPcEmit.Instance.CreateExprMacro(name: ctx.Apply(Name), description: ctx.Apply(Description), objectVersion: ctx.Apply(ObjectVersion), prototype: ctx.Apply(Prototype), expression: ctx.Apply(Expression), macroType: ctx.Apply(MacroType), returnType: ctx.Apply(ReturnType), versionNumber: ctx.Apply(VersionNumber), macroArguments: ctx.Apply(MacroArguments), macroDependencies: ctx.Apply(MacroDependencies));
        }
        #endregion
    }
}
