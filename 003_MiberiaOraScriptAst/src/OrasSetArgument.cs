using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Script.Ast
{
    //*** Grammar:
    // setArgument
    //	: SET (SQLPLUSPREFIX | 'SQLPLUSPREFIX')?
    //	  setOption (SEMI)?
    //	;

    //setOption
    //    : ( 'A' ('R' ('R' 'A' 'Y'? 'S' 'I' 'Z' 'E'? | 'R')?)?
    //      | 'AUTO' ('C' ('O' 'M' 'M' 'I' 'T')?)? | AUTOP ('R' (('I' 'N' 'T')? | LONG)?)? | AUTOR ('E' ('S' ('I' 'N' 'C')?)?)? | 'AUT' ('O' 'T' 'R' ('A' 'C'?)?)?
    //      | 'BATCH' 'S' 'I' 'Z' 'E'?
    //      | 'BIND' ('V' 'A' 'R' ('I' 'A' 'B' ('L' 'E' 'S'?)?)?)?
    //      | BL ('O' 'C' 'K' 'T' 'E' 'R' 'M' ('I' 'N' 'A' 'T' ('O' 'R')?)?)? | 'BLO'
    //      | CC ('O' 'M' 'P' 'A' 'T' 'I' 'B' 'I' 'L' 'I' 'T' 'Y')? | 'CM' 'D' 'S' ('E' 'P'? | ('E' 'P'? 'A'? 'R' 'A' 'T' 'O' 'R')?)?
    //      | 'COL' ('O' 'N')?
    //      | 'COLINV' ('I' 'S' 'I' 'B' 'L' 'E')?
    //      | COM ('P' ('A' ('T' ('I' ('B' 'I' 'L' ('I' 'T' 'Y')?)?)?)?)?)?
    //      | CON ('C' ('A' ('T' ('E' ('N' ('A' 'T' 'E')?)?)?)?)? | 'CUR' 'S' 'O' 'R'? | 'TROL'?)?
    //      | COPYC ('O' 'M' 'M' 'I' 'T')?
    //      | 'COPYT' 'Y' 'P' 'E' 'C' 'H' 'E' 'C' 'K'?
    //      | 'D' ('E' ('C' ('I' ('M' ('A' 'L' ('S')?)?)?)?)? | 'A' ('T' ('A' ('B' ('A' ('S' ('E')?)?)?)?)?)?)?
    //      | 'DOC' ('O' 'P' 'T')?
    //      | ECHO
    //      | ED ('E' ('D' ('I' ('T' '_' ('C' ('O' 'M' 'M' 'A' 'N' 'D' 'S'?)?)?)?)?)?)?
    //      | 'EMB' ('E' 'D' ('D' 'E' 'D')?)?
    //      | ESCAPE ('CHAR' 'S' ('C' ('H' ('A' ('R' ('S')?)?)?)?)?)?
    //      | 'ESC' ('A' ('P' ('E' ('C' 'H' 'A' 'R' 'S' 'C'?)?)?)?)?
    //      | 'ESCAPE' | 'ESC' | 'ESCAPECHAR'
    //      | 'ESCAPECHARS'
    //      | 'ESCAPECHARSC' | 'ESCAPECHARSC' 'H' ('A' ('R' ('S' ('C' ('H' ('A' ('R')?)?)?)?)?)?)?
    //      | 'ESCAPEC' ('H' ('A' ('R' ('S' ('C' ('H' ('A' ('R')?)?)?)?)?)?)?)?
    //      | 'ESCAPECS' ('C' ('H' ('A' ('R' ('S' ('C' ('H' ('A' ('R')?)?)?)?)?)?)?)?)?
    //      | ESCAPECSC ('H' ('A' ('R' ('S' ('C' ('H' ('A' ('R')?)?)?)?)?)?)?)?
    //      | ESCAPECSCH ('A' ('R' ('S' ('C' ('H' ('A' ('R')?)?)?)?)?)?)?
    //      | 'ECHO'
    //      | ED ('I' ('T' ('F' ('I' 'L' 'E')?)?)?)?
    //      | EMBED ('D' 'E' 'D'?)?
    //      | 'ESC' 'A' 'P' 'E' 'C' ('H' ('A' ('R' ('S')?)?)?)?
    //      | EX ('P' ('L' ('A' ('I' ('N' ('S')?)?)?)?)?)?
    //      | FEED (B ('A' ('C' ('K' ('W' ('A' ('R' ('D' 'S'?)?)?)?)?)?)?)?)?
    //      | FLAGGER
    //      | FLATTEN
    //      | FLU ('S' ('H' ('T' ('R' ('I' ('G' ('G' ('E' ('R')?)?)?)?)?)?)?)?)?
    //      | 'FOLD_A' ('F' ('T' ('E' ('R')?)?)?)?
    //      | 'FOLD_B' ('E' ('F' ('O' ('R' ('E')?)?)?)?)?
    //      | 'FOLLOWING_PRED' ('I' 'C' ('A' 'T' ('E' ('S')?)?)?)?
    //      | ('FORMAT' 'F'?) | 'FORM' ('A' ('T')?)?
    //      | UNDERSCORE
    //      | 'HEA' ('D' ('I' ('N' ('G' ('F' ('I' ('L' 'E')?)?)?)?)?)?)?
    //      | 'HI' ('S' ('T' ('F' ('I' ('L' 'E')?)?)?)?)?
    //      | 'INS' 'T' ('A' ('N' ('C' ('E' 'S'?)?)?)?)?
    //      | 'JOBS'
    //      | JSON ('P' ('R' ('E' ('T' ('T' ('Y' '_' 'P' ('R' ('I' ('N' 'T')?)?)?)?)?)?)?)?)?
    //      | LIN ('E' ('S' ('I' 'Z' 'E')?)?)?
    //      | LOB ('O' 'F' 'F' 'S' 'E' 'T')?
    //      | LOGSOURCE
    //      | LONG
    //      | LONGC ('H' 'K' ('S' ('I' 'Z' 'E')?)?)?
    //      | 'LONGCH' ('U' ('N' ('K' ('S' ('I' ('Z' ('E')?)?)?)?)?)?)?
    //      | LO ('O' ('P' ('B' ('A' ('C' ('K' 'S'?)?)?)?)?)?)?
    //      | MARK ('U' ('P')?)?
    //      | 'MAXD' ('A' ('T' 'A')?)?
    //      | MULTIPLETAB ('L' ('E')?)?
    //      | NEL ('L' ('U' ('P' ('R' ('I' ('N' ('T')?)?)?)?)?)?)?
    //      | NEW_V ('A' ('L' ('U' 'E')?)?)?
    //      | 'NEWP' ('A' ('G' ('E')?)?)?
    //      | NULL
    //      | 'NUMF' ('O' ('R' ('M' 'A' 'T')?)?)?
    //      | NUM ('W' ('I' ('D' ('T' 'H')?)?)?)?
    //      | N ('U' ('M' ('B' ('E' ('R' ('F' ('O' ('R' ('M' 'A' 'T')?)?)?)?)?)?)?)?)?
    //      | 'ORA' ('C' ('L' ('E' ('R' 'R' 'O' 'R')?)?)?)?
    //      | PAGES
    //      | PAGES ('I' ('Z' 'E')? )?
    //      | PAU ('S' ('E' 'S'?)?)?
    //      | PDBS
    //      | SERVEROUTPUT
    //      | SHIFT ('I' ('N' ('O' ('U' ('T' ('P' ('U' ('T')?)?)?)?)?)?)?)?
    //      | 'SHOW' ('M' ('O' ('D' ('E')?)?)?)?
    //      | SIZE
    //      | SPA ('C' ('E')?)?
    //      | SQL ('B' 'L' ('A' ('N' ('K' ('L' ('I' ('N' ('E' 'S'?)?)?)?)?)?)?)?)?)?
    //      | SQL ('C' ('O' ('N' ('T' ('I' ('N' ('U' ('E')?)?)?)?)?)?)?)?)?
    //      | SQL ('N' ('O' ('T' ('F' ('O' ('U' 'N' 'D')?)?)?)?)?)?
    //      | SQL ('P' ('R' ('E' ('F' 'I' 'X')?)?)?)?
    //      | SQLT ('E' ('R' ('M' 'I' 'N' ('A' ('T' ('O' ('R')?)?)?)?)?)?)?
    //      | SQLT ('E' ('R' ('M' 'I' 'N' ('A' ('T' ('E' 'R' 'S'?)?)?)?)?)?)?
    //      | SQLT ('E' ('R' ('M' '_' ('O' ('U' ('T' ('P' ('U' ('T')?)?)?)?)?)?)?)?)?)?
    //      | 'STA' ('R' ('T' ('U' ('P')?)?)?)?
    //      | 'SUF' ('F' ('I' ('X')?)?)?
    //      | TAB ('L' ('E')?)?
    //      | 'TERM' ('O' ('U' ('T')?)?)?
    //      | 'TI' ('M' ('E' ('/' ('T' ('I' ('M' ('I' ('N' ('G' ('S'?)?)?)?)?)?)?)?)?)?)?)?
    //      | 'TIM' ('E' 'S' 'T' 'A' 'M' 'P' !'2')?
    //      | TIME ('Z' ('O' ('N' ('E' ('S' ('E' ('R' ('V' ('E' ('R' ('O' ('U' ('T' ('P' ('U' ('T')?)?)?)?)?)?)?)?)?)?)?)?)?)?)?)?)?)?)?)?
    //      | TRI ('M' ('S' 'P' ('O' ('O' ('L')?)?)?)?)?
    //      | TRIMOUT
    //      | UND ('E' ('R' ('L' ('I' 'N' 'E')?)?)?)?
    //      | VER ('I' ('F' ('Y')?)?)?
    //      | VI ('S' ('I' ('B' ('L' ('E')?)?)?)?)?
    //      | XQUERY OLD_PARSER
    //      | 'XQUERYOLDP' ('A' ('R' ('S' ('E' 'R')?)?)?)?
    //      | XQP('A' ('R' 'S')?)?
    //      ) ~(SEMI)*
    //    ;

    [Category("SQL*Plus", true, false)]
    public class OrasSetArgument : OrasCompound, IDynamicGrammarElement
    {
        /// <summary>
        /// Required: every constructor path that takes members runs MemberValidation on it, so a
        /// validly built node never holds null here. Error nodes skip this and leave it null.
        /// </summary>
        public readonly OrasLiteralExpr VariableName;
        /// <summary>
        /// Everything after the option name, kept as raw text; None when the SET has only an option
        /// name.
        /// </summary>
        public readonly Option<OrasTextArgument> VariableValue;

        /// <summary>
        /// Gets the grammar element of this element in ORACLESQLPLUS
        /// by mapping the keyword as a function of the first token
        /// of the setArgument.
        /// </summary>
        public string GetGrammarElement(IElementsContext elementsContext)
        {
            // The grammar element is keyed by the option name as written, upper-cased, so "set
            // serveroutput on" and "SET SERVEROUTPUT ON" report as the same element "SET
            // SERVEROUTPUT". Abbreviated spellings stay distinct, since no expansion is done here.
            return $"SET {VariableName.Name.Text.ToUpperInvariant()}";
        }

        public const string NodeName = "SetArgument";

        //**** generated code ****//

        #region OrasSetArgument generated code

        private static NodeFactory factory;
        /// <summary>
        /// Serialization key for this node type; the serializer reads it to pick this class when
        /// reading back, so it must stay unique and unchanged or stored trees stop loading.
        /// </summary>
        private const long uniqueKey = 639276724018033754L;
        [ExcludeFromCodeCoverage]
        internal OrasSetArgument(
            	OrasLiteralExpr variableName,
            	Option<OrasTextArgument> variableValue
            )
            : this(MemberValidation(variableName) ? variableName : null, variableValue, 0)
        {
        }

        /// <summary>
        /// Runs inside the constructor initializer, before any field is set, so a null name throws
        /// ArgumentNullException instead of producing a half-built node. The boolean return only
        /// lets it sit in the ternary.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(OrasLiteralExpr variableName)
        {
            if (variableName == null) throw new ArgumentNullException("VariableName", "OrasSetArgument must not contain null members.");
            return true;
        }        [ExcludeFromCodeCoverage]
        protected OrasSetArgument(
            	OrasLiteralExpr variableName,
            	Option<OrasTextArgument> variableValue, int __filler) : base(0)
        {

            // The int parameter only separates this overload from the validating one; it is never
            // read. The serializer calls this form directly, so read-back data is not checked
            // again.
            VariableName = variableName;
            VariableValue = variableValue;
        }

        [ExcludeFromCodeCoverage]
        internal OrasSetArgument(
            	OrasLiteralExpr variableName,
            	Option<OrasTextArgument> variableValue, ref LocationInfo locationInfo)
            : this(ref locationInfo,
                MemberValidation(variableName) ? variableName : null,
                variableValue
            )
        {
        }

        [ExcludeFromCodeCoverage]
        protected OrasSetArgument(ref LocationInfo locationInfo,
            	OrasLiteralExpr variableName,
            	Option<OrasTextArgument> variableValue)
        : base(ref locationInfo, false)
        {

            VariableName = variableName;
            VariableValue = variableValue;
        }

        [ExcludeFromCodeCoverage]
        protected OrasSetArgument(ref LocationInfo locationInfo, bool isError)
                : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OrasSetArgument(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal OrasSetArgument(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected OrasSetArgument(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OrasConstants.SetArgument;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order is 0 = name, 1 = value and must match the write order in WriteChildren
            // and SlotCount of 2.
            switch (index)
            {
                case 0: return slot.Fill(VariableName);
                case 1: return VariableValue.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Gets the node factory for OrasSetArgument
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<OrasSetArgument, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public OrasSetArgument Copy(
            	OrasLiteralExpr variableName = default(OrasLiteralExpr),
            	Option<OrasTextArgument>? variableValue = default(Option<OrasTextArgument>?), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            // Copy goes back through the emitter, so the result is a new node and this one is left
            // unchanged. A null argument keeps the current member; for the value, passing a None
            // Option clears it, while leaving the argument null keeps it.
            var res = OrasEmit.Instance.CreateSetArgument(
                                variableName ?? VariableName,
                                                    variableValue ?? VariableValue
                              );
            // Records the copy against the token source so later passes can relate the new node to
            // this one.
            TrackCopy(res, trackerTokenSource);
            return res;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OrasEmit.Instance.CreateSetArgument(ctx.Apply(VariableName), ctx.Apply(VariableValue));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OrasSetArgument, Builder>
        {
            protected override OrasSetArgument CreateErrorNode(ref LocationInfo location)
            {
                return new OrasSetArgument(ref location);
            }

            protected override OrasSetArgument CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OrasSetArgument(text);
            }

            public override Builder CreateBuilder(OrasSetArgument node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OrasSetArgument>
        {
            public override long Key => OrasSetArgument.uniqueKey;

            protected override void WriteChildren(OrasSetArgument node, SerializerContext ctx)
            {
                // Write order is the read order in CreateObject; changing one without the other
                // corrupts stored trees.
                ctx.Write(node.VariableName);
                node.VariableValue.Serialize(ctx);
            }

            protected override OrasSetArgument CreateObject(SerializerContext ctx)
            {
                return new OrasSetArgument(
                                                    (OrasLiteralExpr)ctx.Read(),
                                                                        Option<OrasTextArgument>.Read(ctx),
                0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OrasSetArgument>
        {
            Member<OrasLiteralExpr> variableName;
            OrasTextArgument variableValue;

            public Builder(OrasSetArgument origin = default(OrasSetArgument)) : base(origin)
            {
                if (origin != null)
                {
                    variableName.Value = origin.VariableName;
                    // A None value leaves the builder field null, and BuildImpl then passes null
                    // back to mean "no value".
                    if (origin.VariableValue.HasValue) variableValue = origin.VariableValue.Value;
                }
            }

            public override int TypeId => OrasConstants.SetArgument;

            public OrasLiteralExpr VariableName
            {
                get { return variableName.Value; }
                // The name is required, so null is rejected here already, not only at build time.
                set { variableName.SetValue(value ?? throw new ArgumentNullException("value", "VariableName value can't be null."), this); }
            }

            public TBuilder GetVariableNameBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OrasLiteralExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<OrasLiteralExpr, TNode, TBuilder>(factory, ref variableName);
            }

            public void SetVariableNameBuilder<TNode>(IAstBuilder<TNode> builder) 
                where TNode : OrasLiteralExpr
            {
                variableName.SetBuilder(builder, this);
            }

            public MemberProxy<OrasLiteralExpr> GetVariableNameSlot()
            {
                return CreateMemberProxy(this, _ => ref _.variableName);
            }

            public OrasTextArgument VariableValue
            {
                get { return variableValue; }
                set
                {
                    variableValue = value;
                    SetModified();
                }
            }

            protected override OrasSetArgument BuildImpl()
            {
                // A builder started from an existing node copies it so copy tracking is kept; a
                // fresh builder emits a new node.
                if (Origin != null)
                    return Origin.Copy(variableName.GetValue(), variableValue, CopyTrackerToken);

                try
                {
                    return OrasEmit.Instance.SetArgument(
                        variableName.GetValue(), variableValue
                    );
                }
                catch (ArgumentNullException e)
                {
                    // A null required member surfaces from the emitter as ArgumentNullException
                    // and is turned into the builder's missing-member error.
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion

    }
}
