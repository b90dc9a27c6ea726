/*
 * Represents one Operator value as an atom of the Oracle SQL tree, derived from SqlAtom rather
 * than OraKeyword. SetKind writes the kind into a ushort field, which Kind, IntKind and SEquals
 * read, and SetKind can also return the operator's text from OperatorExt. Nodes come from the
 * explicit cast through OraEmit or from the internal constructors, and the MEF-exported Serializer
 * recreates empty ones. OperatorExt maps each Operator number to text through a two-entry array
 * that is checked when the class initializes.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// General AST element used to represent a single operator.
    /// </summary>
    public class OraOperator : SqlAtom
    {
        private static readonly Nil InitToken = OraLanguageServices.InitToken;
        /// <summary>
        /// Read by Kind, IntKind and SEquals; SetKind is the only code in this class that writes
        /// it, so it stays 0 until SetKind runs.
        /// </summary>
        private ushort kind;
        private const long uniqueKey = 639276723781021596L;
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        /// <summary>
        /// Constructor for serialization
        /// </summary>
        protected OraOperator()
        {
        }

        internal OraOperator(Operator kind, ref EmitMetadata md)
            : base((int)kind, ref md)
        {
        }

        internal OraOperator(string text,
            Operator kind, ref AtomMetadata md)
            : base(text, (int)kind, ref md)
        {
        }
        
        /// <summary>
        /// Explicit conversion to AST
        /// </summary>
        public static explicit operator OraOperator(
            Operator keyword)
        {
            // Declared explicit, so callers must write a cast; the node itself comes from the
            // OraEmit singleton.
            return (OraEmit.Instance).Operator(keyword);
        }


        #region Tracking methods associated with OraOperator
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.Operator; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; } 
        }

        [ExcludeFromCodeCoverage]
        public Operator Kind
        {
            get { return (Operator)kind; }              
        }

        [ExcludeFromCodeCoverage]
        protected override int IntKind
        {
            get { return kind; }
        }

        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            // In the default unchecked context the cast keeps only the low 16 bits, so a kind must
            // lie in 0 to 65535 to read back unchanged.
            kind = (ushort)value;
            // With getText false the caller gets null, and the only effect is the stored kind.
            if (!getText)
                return null;
            // Example: value 1 stores kind 1 and returns "EQUAL" from the OperatorExt table.
            return ((Operator)kind).ToText();
        }


        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            var kw = other as OraOperator;
            // Only kind is compared: two operator nodes for "**" are equal whatever their text or
            // metadata, and a null or non-OraOperator argument gives false.
            return kw != null && kw.kind == kind;
        }

        /// <summary>
        /// Serializer delegate.
        /// </summary>
        [ExportAttribute(typeof(ISerializerDelegate))]
        private class Serializer : Atom.Serializer<OraOperator>, ISerializerDelegate
        {
            protected override OraOperator CreateObject(SerializerContext ctx)
            {
                return new OraOperator();
            }

            public override long Key
            {
                get { return OraOperator.uniqueKey; }
            }
        }
        #endregion
    }
    
    #region Operator Extensions
    public static class OperatorExt
    {
        static readonly string[] Values;
        
        static OperatorExt()
        {
            Values = new string[]
						{
						"**",
						"EQUAL",
						
            };
            // Ties the table to two Operator entries; an exception thrown here surfaces as a
            // TypeInitializationException on the first use of OperatorExt.
            if (Values.Length != 2)
                throw new System.InvalidOperationException(@"Operator enumeration is out of sync.");
        }

        public static string ToText(this Operator keyword)
        {
            // Indexes by the enum number without checks: 0 gives "**", 1 gives "EQUAL", and any
            // other number throws IndexOutOfRangeException.
            return Values[(int)keyword];
        }

        public static string GetText(Operator kw)
        {
            string text = Values[(int)kw];
            // Adds a null test to the same lookup; an out-of-range number still throws at the
            // indexing above.
            if(text == null)
			{	
				throw new System.InvalidOperationException(@"Missing Operator");
			}
            return text;
        }

    }
    #endregion
}
